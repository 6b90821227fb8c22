/*
 * Holds one snapshot of a module's signals as public auto-properties. The bool members carry Di
 * and Do flags for an R axis, a Y axis and several ON/OFF pairs, and the double members carry Ai
 * and Ao values such as pressures, axis readings, setpoints and taught Y coordinates. The class
 * carries both [DataContract] and [Serializable], and every property is marked [DataMember], so
 * one instance can pass through DataContractSerializer or through binary serialization of its
 * backing fields. The setters only store values and nothing links one member to another, so any
 * pairing between members is kept by the code that fills and reads the object.
 */
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;


namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// Under [DataContract], DataContractSerializer writes only members that carry [DataMember]. A
    /// new property without that attribute silently drops out of that format, while binary
    /// serialization under [Serializable] still includes its backing field.
    /// </summary>
    [DataContract]
    [Serializable]
    public class AITCTData : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is the only string member and nothing here checks it. It stays null until set,
        /// and the auto-property setter only stores the value without calling anything in the base
        /// class.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        #region DiPM
        //Absolute X轴正负限位传感器1、2
        [DataMember]
        public bool DiCT_R_Limit_Sensor1 { get; set; }

        /// <summary>
        /// Every bool in this class defaults to false, so a new instance reads as no flag set until
        /// some code assigns them. The two R limit flags are separate members, and each must be
        /// checked on its own.
        /// </summary>
        [DataMember]
        public bool DiCT_R_Limit_Sensor2 { get; set; }


        //Absolute Y轴正限位传感器
        [DataMember]
        public bool DiCT_Y_Positive_Limit_Sensor { get; set; }

        //Absolute Y轴原点传感器
        [DataMember]
        public bool DiCT_Y_Home_Sensor { get; set; }


        //Absolute Y轴负限位传感器
        [DataMember]
        public bool DiCT_Y_Negative_Limit_Sensor { get; set; }

        #endregion 
        #region DoPM

        /// <summary>
        /// This alarm flag is a plain bool like the sensor flags. Setting it changes no other
        /// member, so any reaction to the alarm happens outside this class.
        /// </summary>
        [DataMember]
        public bool DiCT_Water_Curtain_Flow_ALRM { get; set; }
        #endregion
        //CT标定位
        [DataMember]
        public bool DiCT_R_AT_TEACHPOS  { get; set; }

        //CT回零完成位
        [DataMember]
        public bool DiCT_R_HOME_CPLT { get; set; }

        //CT初始化完成位
        [DataMember]
        public bool DiCT_R_INIT_CPLT { get; set; }

        //CT模块反方向移动
        [DataMember]
        public bool DiCT_R_DIR_BKWD { get; set; }

        //CT模块正方向移动
        [DataMember]
        public bool DiCT_R_DIR_FRWD { get; set; }

        //CT伺服未使能
        [DataMember]
        public bool DiCT_R_DISABLED { get; set; }

        //CT伺服使能
        [DataMember]
        public bool DiCT_R_ENABLED { get; set; }

        //CT伺服移动中
        [DataMember]
        public bool DiCT_R_MOVING { get; set; }

        //CT反方向限位
        [DataMember]
        public bool DiCT_R_NEG_LIMIT { get; set; }

        //CT正方向限位
        [DataMember]
        public bool DiCT_R_POS_LIMIT { get; set; }

        //CT标定位
        [DataMember]
        public bool DiCT_Y_AT_TEACHPOS  { get; set; }

        //CT回零完成位
        [DataMember]
        public bool DiCT_Y_HOME_CPLT { get; set; }

        //CT初始化完成位
        [DataMember]
        public bool DiCT_Y_INIT_CPLT { get; set; }

        //CT模块反方向移动
        [DataMember]
        public bool DiCT_Y_DIR_BKWD { get; set; }

        //CT模块正方向移动
        [DataMember]
        public bool DiCT_Y_DIR_FRWD { get; set; }

        //CT伺服未使能
        [DataMember]
        public bool DiCT_Y_DISABLED { get; set; }

        //CT伺服使能
        [DataMember]
        public bool DiCT_Y_ENABLED { get; set; }

        //CT伺服移动中
        [DataMember]
        public bool DiCT_Y_MOVING { get; set; }

        //CT反方向限位
        [DataMember]
        public bool DiCT_Y_NEG_LIMIT { get; set; }

        //CT正方向限位
        [DataMember]
        public bool DiCT_Y_POS_LIMIT { get; set; }
        /// <summary>
        /// Y轴传感器信号
        /// </summary>
        [DataMember]
        public bool DiCT_Y_AT_Getwafer_POS { get; set; }

        /// <summary>
        /// Each DiCT_Y_AT_*_POS flag (Getwafer, NSD, CCD, NCS, CCS_INIT, SUBTClean and CTClean
        /// start and stop, Cut) has a matching AoCT_Y_*_POS_Teach value further down. The flag and
        /// the coordinate are independent, so nothing here ties the flag to the Y position actually
        /// equalling that coordinate.
        /// </summary>
        [DataMember]
        public bool DiCT_Y_AT_NSD_POS { get; set; }

        [DataMember]
        public bool DiCT_Y_AT_CCD_POS { get; set; }

        [DataMember]
        public bool DiCT_Y_AT_NCS_POS { get; set; }

        /// <summary>
        /// The CCS_INIT flag pairs with AoCT_Y_CCS_INIT_POS_Teach, not with AoCT_Y_CCS_Offset. The
        /// offset has no flag of its own.
        /// </summary>
        [DataMember]
        public bool DiCT_Y_AT_CCS_INIT_POS { get; set; }

        [DataMember]
        public bool DiCT_Y_AT_SUBTClean_START_POS { get; set; }

        [DataMember]
        public bool DiCT_Y_AT_SUBTClean_STOP_POS { get; set; }

        [DataMember]
        public bool DiCT_Y_AT_CTClean_START_POS { get; set; }

        [DataMember]
        public bool DiCT_Y_AT_CTClean_STOP_POS { get; set; }

        [DataMember]
        public bool DiCT_Y_AT_Cut_POS { get; set; }

        /// <summary>
        /// Each *_ValveON member has a separate *_ValveOFF partner, seven pairs in all. No setter
        /// clears its partner, so both members of a pair can be true at once, and readers must
        /// decide which one counts.
        /// </summary>
        [DataMember]
        public bool DoCT_Water_Curtain_ValveON { get; set; }

        [DataMember]
        public bool DoCT_Water_Curtain_ValveOFF { get; set; }

        [DataMember]
        public bool DoCT_Vac_ValveON { get; set; }

        [DataMember]
        public bool DoCT_Vac_ValveOFF { get; set; }

        /// <summary>
        /// The wafer vacuum pair is distinct from the plain vacuum pair above. Each has its own
        /// pressure reading, AiCT_Wafer_VAC_PressureGET and AiCT_VAC_PressureGET.
        /// </summary>
        [DataMember]
        public bool DoCT_Wafer_Vac_ValveON { get; set; }

        [DataMember]
        public bool DoCT_Wafer_Vac_ValveOFF { get; set; }

        [DataMember]
        public bool DoCT_VacBreak_ValveON { get; set; }

        [DataMember]
        public bool DoCT_VacBreak_ValveOFF { get; set; }

        [DataMember]
        public bool DoCT_Wafer_VacBreak_ValveON { get; set; }

        [DataMember]
        public bool DoCT_Wafer_VacBreak_ValveOFF { get; set; }

        /// <summary>
        /// The lift-up pair has a pressure reading, AiCT_Lift_Up_PressureGET. The air-curtain and
        /// water-curtain pairs have none in this class.
        /// </summary>
        [DataMember]
        public bool DoCT_Lift_Up_ValveON { get; set; }

        [DataMember]
        public bool DoCT_Lift_Up_ValveOFF { get; set; }

        [DataMember]
        public bool DoCT_Air_Curtain_ValveON { get; set; }

        /// <summary>
        /// This is the last ON/OFF pair. The R and Y command flags that follow use one bool per
        /// action instead, for example DoCT_Y_STOP alongside DoCT_Y_VEL_FRWD.
        /// </summary>
        [DataMember]
        public bool DoCT_Air_Curtain_ValveOFF { get; set; }

        //CT移动到标定位
        [DataMember]
        public bool DoCT_R_TO_TEACHPOS { get; set; }

        //CT模块复位
        [DataMember]
        public bool DoCT_R_ALRM_RESET { get; set; }

        //CT模块伺服关闭
        [DataMember]
        public bool DoCT_R_DISABLE { get; set; }

        //CT模块伺服开启
        [DataMember]
        public bool DoCT_R_ENABLE { get; set; }

        //CT回零控制
        [DataMember]
        public bool DoCT_R_HOME_START { get; set; }

        //CT初始化控制
        [DataMember]
        public bool DoCT_R_INIT_START { get; set; }

        //CT模块向负向移动
        [DataMember]
        public bool DoCT_R_VEL_BKWD { get; set; }

        //CT模块向正向移动
        [DataMember]
        public bool DoCT_R_VEL_FRWD { get; set; }

        //CT模块停止
        [DataMember]
        public bool DoCT_R_STOP { get; set; }

        //CT模块向负向微动
        [DataMember]
        public bool DoCT_R_JOG_BKWD { get; set; }

        //CT模块向正向微动
        [DataMember]
        public bool DoCT_R_JOG_FRWD { get; set; }

        //CT移动到标定位
        [DataMember]
        public bool DoCT_Y_TO_TEACHPOS { get; set; }

        //CT模块复位
        [DataMember]
        public bool DoCT_Y_ALRM_RESET { get; set; }

        //CT模块伺服关闭
        [DataMember]
        public bool DoCT_Y_DISABLE { get; set; }

        //CT模块伺服开启
        [DataMember]
        public bool DoCT_Y_ENABLE { get; set; }

        //CT回零控制
        [DataMember]
        public bool DoCT_Y_HOME_START { get; set; }

        //CT初始化控制
        [DataMember]
        public bool DoCT_Y_INIT_START { get; set; }

        //CT模块向负向移动
        [DataMember]
        public bool DoCT_Y_VEL_BKWD { get; set; }

        //CT模块向正向移动
        [DataMember]
        public bool DoCT_Y_VEL_FRWD { get; set; }

        //CT模块停止
        [DataMember]
        public bool DoCT_Y_STOP { get; set; }

        //CT模块向负向微动
        [DataMember]
        public bool DoCT_Y_JOG_BKWD { get; set; }

        //CT模块向正向微动
        [DataMember]
        public bool DoCT_Y_JOG_FRWD { get; set; }
        /// <summary>
        /// CT 移动到指令位置
        /// </summary>
        [DataMember]
        public bool DoCT_Y_Move_TO_TargetPOS { get; set; }


        /// <summary>
        /// Pressure readings are doubles with no unit or range enforced. Their default of 0.0 looks
        /// the same as a measured zero, so an unset reading cannot be told apart from a real one.
        /// </summary>
        [DataMember]
        public double AiCT_Lift_Up_PressureGET { get; set; }

        /// <summary>
        /// This reading pairs by name with the DoCT_Vac_ValveON/OFF members. The class does not
        /// compute it from them.
        /// </summary>
        [DataMember]
        public double AiCT_VAC_PressureGET { get; set; }

        /// <summary>
        /// This reading pairs by name with the DoCT_Wafer_Vac_ValveON/OFF members and is stored
        /// independently of them.
        /// </summary>
        [DataMember]
        public double AiCT_Wafer_VAC_PressureGET { get; set; }

        //CT存放报警码
        [DataMember]
        public double AiCT_R_ALRM_CODE { get; set; }

        //CT存放错误码
        [DataMember]
        public double AiCT_R_ERROR_CODE { get; set; }

        //CT存放实际位置码
        [DataMember]
        public double AiCT_R_POS { get; set; }

        //CT存放实际转矩码
        [DataMember]
        public double AiCT_R_TRQ { get; set; }

        //CT存放实际速度码
        [DataMember]
        public double AiCT_R_VEL { get; set; }

        //CT存放报警码
        [DataMember]
        public double AiCT_Y_ALRM_CODE { get; set; }

        //CT存放错误码
        [DataMember]
        public double AiCT_Y_ERROR_CODE { get; set; }

        //CT存放实际位置码
        [DataMember]
        public double AiCT_Y_POS { get; set; }

        //CT存放实际转矩码
        [DataMember]
        public double AiCT_Y_TRQ { get; set; }

        //CT存放实际速度码
        [DataMember]
        public double AiCT_Y_VEL { get; set; }

        //CT模块X轴伺服运动加速度
        [DataMember]
        public double AoCT_R_ACC_SET { get; set; }

        //CT模块X轴伺服运动减速度
        [DataMember]
        public double AoCT_R_DEC_SET { get; set; }

        //CT模块X轴伺服运动绝对位置
        [DataMember]
        public double AoCT_R_POS_SET { get; set; }

        //CT模块X轴伺服运动速度
        [DataMember]
        public double AoCT_R_VEL_SET { get; set; }

        //CT模块X伺服旋转绝对距离
        [DataMember]
        public double AoCT_R_JOG_DISTANCE_SET { get; set; }

        //CT模块Y轴伺服运动加速度
        [DataMember]
        public double AoCT_Y_ACC_SET { get; set; }

        //CT模块Y轴伺服运动减速度
        [DataMember]
        public double AoCT_Y_DEC_SET { get; set; }

        //CT模块Y轴伺服运动绝对位置
        [DataMember]
        public double AoCT_Y_POS_SET { get; set; }

        //CT模块Y轴伺服运动速度
        [DataMember]
        public double AoCT_Y_VEL_SET { get; set; }

        //CT模块Y伺服旋转绝对距离
        [DataMember]
        public double AoCT_Y_JOG_DISTANCE_SET { get; set; }
        /// <summary>
        /// CT平台指定位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_TargetPOS_SET { get; set; }
        /// <summary>
        /// Y轴取片位示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_Getwafer_POS_Teach  { get; set; }

        /// <summary>
        /// Each *_POS_Teach value is followed by a *_VEL_Teach value of the same name, and both are
        /// stored independently. For example, Getwafer POS set to 120.0 with VEL left at its
        /// default 0.0 is carried exactly so, because nothing here requires a nonzero velocity.
        /// </summary>
        [DataMember]
        public double AoCT_Y_Getwafer_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴 NSD 位置示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_NSD_POS_Teach { get; set; }

        [DataMember]
        public double AoCT_Y_NSD_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴 CCD位置示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_CCD_POS_Teach { get; set; }

        /// <summary>
        /// CCD has both a taught POS/VEL pair and the separate AoCT_Y_Testcut_Offset below. The
        /// offset is not added to this value anywhere in this class.
        /// </summary>
        [DataMember]
        public double AoCT_Y_CCD_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴 NCS 位置示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_NCS_POS_Teach { get; set; }

        [DataMember]
        public double AoCT_Y_NCS_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴CCS 初始化的位置示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_CCS_INIT_POS_Teach { get; set; }

        /// <summary>
        /// CCS_INIT's taught pair is likewise separate from AoCT_Y_CCS_Offset. Any combination of
        /// the two is done by callers.
        /// </summary>
        [DataMember]
        public double AoCT_Y_CCS_INIT_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴的基座清洗起点的位置示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_SUBTClean_START_POS_Teach { get; set; }

        [DataMember]
        public double AoCT_Y_SUBTClean_START_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴的基座清洗终点的位置示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_SUBTClean_STOP_POS_Teach { get; set; }

        /// <summary>
        /// The SUBTClean start and stop points each keep their own velocity. A move between them
        /// therefore reads four values: both POS and both VEL.
        /// </summary>
        [DataMember]
        public double AoCT_Y_SUBTClean_STOP_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴的CT清洗起点的位置示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_CTClean_START_POS_Teach { get; set; }

        [DataMember]
        public double AoCT_Y_CTClean_START_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴的CT清洗终点的位置示教坐标位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_CTClean_STOP_POS_Teach { get; set; }

        /// <summary>
        /// The CTClean stop velocity, like its start velocity, is a plain double that any caller
        /// can overwrite.
        /// </summary>
        [DataMember]
        public double AoCT_Y_CTClean_STOP_VEL_Teach { get; set; }
        /// <summary>
        /// Y轴切换与CCD位置
        /// </summary>
        [DataMember]
        public double AoCT_Y_Cut_POS_Teach { get; set; }

        [DataMember]
        public double AoCT_Y_Cut_VEL_Teach { get; set; }

        /// <summary>
        /// WaferClean is the only taught point in this class without a matching DiCT_Y_AT_*_POS
        /// flag.
        /// </summary>
        [DataMember]
        public double AoCT_Y_WaferClean_POS_Teach { get; set; }

        /// <summary>
        /// This is the last POS/VEL pair. Only the two offset doubles follow it.
        /// </summary>
        [DataMember]
        public double AoCT_Y_WaferClean_VEL_Teach { get; set; }

        /// <summary>
        /// Y轴切换到CCD的偏移
        /// </summary>
        [DataMember]
        public double AoCT_Y_Testcut_Offset { get; set; }
        /// <summary>
        /// Y轴切换到CSS的偏移
        /// </summary>
        [DataMember]
        public double AoCT_Y_CCS_Offset { get; set; }

        /// <summary>
        /// Required by IDeviceData. The parameter is typed as the interface, so callers may pass
        /// any IDeviceData implementation, such as AITEFEMData.
        /// </summary>
        public void Update(IDeviceData data)
        {
        }
    }
}
