/*
 * Holds one snapshot of a four-loop controller module as plain auto-properties that other code
 * fills and reads. The properties cover per-loop run, mode and value strings; unprefixed and PID1
 * to PID4 sets of tuning strings for each loop; separate per-loop status strings; and boolean
 * limit, fault, module-state and event flags. No accessor computes, converts or checks anything,
 * so each value is kept exactly as assigned, and any parsing or range check belongs to the code
 * that writes or reads it. The type is marked for both data-contract and binary serialization, so
 * an instance can be sent or stored whole.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.Common.DeviceData;

namespace MIDEVO.Framework.Common.CommonData.DeviceData
{
    /// <summary>
    /// With DataContract on the class, DataContractSerializer writes only members marked
    /// DataMember, and every property here carries that mark. None sets Name or Order, so each
    /// property name is also its element name. Renaming a property breaks reading data written
    /// under the old name. Elements are written in alphabetical order rather than declaration
    /// order: AD1Fault comes before ATOffOrOn1, which comes before AutoOrManual1. On
    /// deserialization DataContractSerializer does not run constructors, so any member absent from
    /// the input stays at its default: null for the string properties and false for the bool flags.
    /// </summary>
    [Serializable, DataContract]
    public class AITNXD15Data : NotifiableItem, IDeviceData
    {
        #region ///====================回路1数据===============================///
        /// <summary>
        /// 回路1运行或预备
        /// </summary>
        [DataMember]

        public string RunOrReady1 { get; set; }

        /// <summary>
        /// 回路1AUTO或MANUAL
        /// </summary>
        [DataMember]
        public string AutoOrManual1 { get; set; }

        /// <summary>
        /// 回路1AT 开或者关
        /// </summary>
        [DataMember]
        public string ATOffOrOn1 { get; set; }

        /// <summary>
        /// 回路1LSP或RSP功能
        /// </summary>
        [DataMember]
        public string LspOrRsp1 { get; set; }

        /// <summary>
        /// 现测定值
        /// </summary>
        [DataMember]
        public string PV1 { get; set; }

        /// <summary>
        /// 现设定值
        /// </summary>
        [DataMember]
        public string SP1 { get; set; }

        /// <summary>
        /// 现输出值
        /// </summary>
        [DataMember]
        public string MV1 { get; set; }
        #endregion

        #region ///====================回路2数据===============================///
        /// <summary>
        /// RunOrReady2 begins the loop 2 group, which repeats the loop 1 layout of seven strings
        /// ending with PV2, SP2 and MV2. The loop 3 and 4 groups that follow hold only six strings
        /// each and have no SP3 or SP4, so code that walks loops by number cannot assume an SP
        /// property for every loop. RunOrReady2 and Loop2RUNOrREADY further down are separate
        /// auto-properties, and nothing in this class copies one into the other.
        /// </summary>
        [DataMember]

        public string RunOrReady2 { get; set; }

        /// <summary>
        /// 回路2AUTO或MANUAL
        /// </summary>
        [DataMember]
        public string AutoOrManual2 { get; set; }

        /// <summary>
        /// 回路2AT 开或者关
        /// </summary>
        [DataMember]
        public string ATOffOrOn2 { get; set; }

        /// <summary>
        /// 回路2LSP或RSP功能
        /// </summary>
        [DataMember]
        public string LspOrRsp2 { get; set; }

        /// <summary>
        /// 现测定值
        /// </summary>
        [DataMember]
        public string PV2 { get; set; }

        /// <summary>
        /// 现设定值
        /// </summary>
        [DataMember]
        public string SP2 { get; set; }

        /// <summary>
        /// 现输出值
        /// </summary>
        [DataMember]
        public string MV2 { get; set; }
        #endregion

        #region ///====================回路3数据===============================///
        /// <summary>
        /// 回路3运行或预备
        /// </summary>
        [DataMember]

        public string RunOrReady3 { get; set; }

        /// <summary>
        /// 回路3AUTO或MANUAL
        /// </summary>
        [DataMember]
        public string AutoOrManual3 { get; set; }

        /// <summary>
        /// 回路3AT 开或者关
        /// </summary>
        [DataMember]
        public string ATOffOrOn3 { get; set; }

        /// <summary>
        /// 回路3LSP或RSP功能
        /// </summary>
        [DataMember]
        public string LspOrRsp3 { get; set; }

        /// <summary>
        /// 现测定值
        /// </summary>
        [DataMember]
        public string PV3 { get; set; }

        /// <summary>
        /// 现输出值
        /// </summary>
        [DataMember]
        public string MV3 { get; set; }
        #endregion

        #region ///====================回路4数据===============================///
        /// <summary>
        /// 回路4运行或预备
        /// </summary>
        [DataMember]

        public string RunOrReady4 { get; set; }

        /// <summary>
        /// 回路4AUTO或MANUAL
        /// </summary>
        [DataMember]
        public string AutoOrManual4 { get; set; }

        /// <summary>
        /// 回路4AT 开或者关
        /// </summary>
        [DataMember]
        public string ATOffOrOn4 { get; set; }

        /// <summary>
        /// 回路4LSP或RSP功能
        /// </summary>
        [DataMember]
        public string LspOrRsp4 { get; set; }

        /// <summary>
        /// 现测定值
        /// </summary>
        [DataMember]
        public string PV4 { get; set; }

        /// <summary>
        /// 现输出值
        /// </summary>
        [DataMember]
        public string MV4 { get; set; }
        #endregion

        #region ///====================回路各功能参数和偏差值===============================///
        /// <summary>
        /// AT处理完后满额度值变化为1/(2^N)，N:0~7
        /// </summary>
        [DataMember]
        public string CurrentScaleBand1 { get; set; }

        /// <summary>
        /// 现在积分时间（以秒为单位）
        /// </summary>
        [DataMember]
        public string CurrentIntegrationTime1 { get; set; }

        /// <summary>
        /// 现在微分时间（以秒为单位）
        /// </summary>
        [DataMember]
        public string CurrentDifferentialTime1 { get; set; }

        /// <summary>
        /// 当前手动复位设定
        /// </summary>
        [DataMember]
        public string CurrentManualReset1 { get; set; }

        /// <summary>
        /// 现输出操作量下限值
        /// </summary>
        [DataMember]
        public string LowerLimitOfCurrentOperation1 { get; set; }

        /// <summary>
        /// 现输出操作量上限值
        /// </summary>
        [DataMember]
        public string UpperLimitOfCurrentOperation1 { get; set; }

        //回路2满额度值
        [DataMember]
        public string CurrentScaleBand2 { get; set; }

        //回路2积分时间值
        [DataMember]
        public string CurrentIntegrationTime2 { get; set; }

        /// <summary>
        /// 回路2当前微分时间
        /// </summary>
        [DataMember]
        public string CurrentDifferentialTime2 { get; set; }

        //回路2当前手动复位设定
        [DataMember]
        public string CurrentManualReset2 { get; set; }

        //回路2下限操作量值
        [DataMember]
        public string LowerLimitOfCurrentOperation2 { get; set; }

        /// <summary>
        /// 回路2上限操作量值
        /// </summary>
        [DataMember]
        public string UpperLimitOfCurrentOperation2 { get; set; }


        //回路3满额度值
        [DataMember]
        public string CurrentScaleBand3 { get; set; }

        //回路3积分时间值
        [DataMember]
        public string CurrentIntegrationTime3 { get; set; }

        /// <summary>
        /// 回路3当前微分时间
        /// </summary>
        [DataMember]
        public string CurrentDifferentialTime3 { get; set; }

        //回路3当前手动复位设定
        [DataMember]
        public string CurrentManualReset3 { get; set; }

        //回路3下限操作量值
        [DataMember]
        public string LowerLimitOfCurrentOperation3 { get; set; }

        /// <summary>
        /// 回路3上限操作量值
        /// </summary>
        [DataMember]
        public string UpperLimitOfCurrentOperation3 { get; set; }


        //回路4满额度值
        [DataMember]
        public string CurrentScaleBand4 { get; set; }

        //回路4积分时间值
        [DataMember]
        public string CurrentIntegrationTime4 { get; set; }

        /// <summary>
        /// 回路4当前微分时间
        /// </summary>
        [DataMember]
        public string CurrentDifferentialTime4 { get; set; }

        //回路4当前手动复位设定
        [DataMember]
        public string CurrentManualReset4 { get; set; }

        //回路4下限操作量值
        [DataMember]
        public string LowerLimitOfCurrentOperation4 { get; set; }

        /// <summary>
        /// 回路4上限操作量值
        /// </summary>
        [DataMember]
        public string UpperLimitOfCurrentOperation4 { get; set; }


        //回路1满额度值
        [DataMember]
        public string PID1CurrentScaleBand1 { get; set; }

        //回路1积分时间值
        [DataMember]
        public string PID1CurrentIntegrationTime1 { get; set; }

        /// <summary>
        /// 回路1当前微分时间
        /// </summary>
        [DataMember]
        public string PID1CurrentDifferentialTime1 { get; set; }

        //回路1下限操作量值
        [DataMember]
        public string PID1LowerLimitOfCurrentOperation1 { get; set; }

        //回路1上限操作量值
        [DataMember]
        public string PID1UpperLimitOfCurrentOperation1 { get; set; }

        /// <summary>
        /// 回路1当前手动复位设定
        /// </summary>
        [DataMember]
        public string PID1CurrentManualReset1 { get; set; }

        /// <summary>
        /// PID-prefixed members form a grid named PIDg...n, with g the group from 1 to 4 and n the
        /// loop from 1 to 4. Each cell has seven strings: scale band, integration time,
        /// differential time, lower and upper operation limits, manual reset, and this deviation.
        /// Sixteen cells give 112 strings. The unprefixed Current... members above hold six per
        /// loop with no deviation, 24 in all. For example, group 3 loop 2 is PID3CurrentScaleBand2
        /// through PID3Deviation2. PID1Deviation1 closes the group 1, loop 1 cell.
        /// </summary>
        [DataMember]
        public string PID1Deviation1 { get; set; }

        //回路2满额度值
        [DataMember]
        public string PID1CurrentScaleBand2 { get; set; }

        //回路2积分时间值
        [DataMember]
        public string PID1CurrentIntegrationTime2 { get; set; }

        /// <summary>
        /// 回路2当前微分时间
        /// </summary>
        [DataMember]
        public string PID1CurrentDifferentialTime2 { get; set; }

        //回路2下限操作量值
        [DataMember]
        public string PID1LowerLimitOfCurrentOperation2 { get; set; }

        //回路2上限操作量值
        [DataMember]
        public string PID1UpperLimitOfCurrentOperation2 { get; set; }

        /// <summary>
        /// 回路2当前手动复位设定
        /// </summary>
        [DataMember]
        public string PID1CurrentManualReset2 { get; set; }

        /// <summary>
        /// Closes the group 1, loop 2 cell. Because every tuning value is a string, null, an empty
        /// string and "0" are three distinct states. Null means the property was never assigned, or
        /// was absent from deserialized input, while the other two are whatever text the writer
        /// supplied. A reader that converts these to numbers has to handle all three, and any text
        /// that does not parse.
        /// </summary>
        [DataMember]
        public string PID1Deviation2 { get; set; }


        //回路PID1满额度参数
        [DataMember]
        public string PID1CurrentScaleBand3 { get; set; }

        //回路PID1积分时间参数
        [DataMember]
        public string PID1CurrentIntegrationTime3 { get; set; }

        /// <summary>
        /// 回路PID1当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID1CurrentDifferentialTime3 { get; set; }

        //回路PID1下限操作量参数
        [DataMember]
        public string PID1LowerLimitOfCurrentOperation3 { get; set; }

        //回路PID1上限操作量参数
        [DataMember]
        public string PID1UpperLimitOfCurrentOperation3 { get; set; }

        /// <summary>
        /// 回路PID1当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID1CurrentManualReset3 { get; set; }

        /// <summary>
        /// Closes the group 1, loop 3 cell. The doc comments on this cell name PID1 but give no
        /// loop number, so the trailing 3 in each property name is the only thing separating it
        /// from the loop 4 cell below. When adding or moving a member, match the suffix to the cell
        /// and do not rely on the neighbouring comment.
        /// </summary>
        [DataMember]
        public string PID1Deviation3 { get; set; }

        //回路PID1满额度参数
        [DataMember]
        public string PID1CurrentScaleBand4 { get; set; }

        //回路PID1积分时间参数
        [DataMember]
        public string PID1CurrentIntegrationTime4 { get; set; }

        /// <summary>
        /// 回路PID1当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID1CurrentDifferentialTime4 { get; set; }

        //回路PID1下限操作量参数
        [DataMember]
        public string PID1LowerLimitOfCurrentOperation4 { get; set; }

        //回路PID1上限操作量参数
        [DataMember]
        public string PID1UpperLimitOfCurrentOperation4 { get; set; }

        /// <summary>
        /// 回路PID1当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID1CurrentManualReset4 { get; set; }

        /// <summary>
        /// Closes the group 1 cell for loop 4, the last of that group. The comment on
        /// CurrentScaleBand1 gives the scale after AT processing as 1/(2^N) of full scale, with N
        /// from 0 to 7. N = 0 keeps the full scale, N = 3 gives 1/8, and N = 7 gives 1/128. Only
        /// that comment ties the formula to a property, and the class stores whatever text is
        /// assigned without applying it.
        /// </summary>
        [DataMember]
        public string PID1Deviation4 { get; set; }


        //回路1满额度参数
        [DataMember]
        public string PID2CurrentScaleBand1 { get; set; }

        //回路1积分时间参数
        [DataMember]
        public string PID2CurrentIntegrationTime1 { get; set; }

        /// <summary>
        /// 回路1当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID2CurrentDifferentialTime1 { get; set; }

        //回路1下限操作量参数
        [DataMember]
        public string PID2LowerLimitOfCurrentOperation1 { get; set; }

        //回路1上限操作量参数
        [DataMember]
        public string PID2UpperLimitOfCurrentOperation1 { get; set; }

        /// <summary>
        /// 回路1当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID2CurrentManualReset1 { get; set; }

        /// <summary>
        /// Opens nothing new: it closes the group 2, loop 1 cell, which starts at
        /// PID2CurrentScaleBand1 above. Copying a whole cell from one instance to another takes
        /// seven separate assignments, because no member groups them. Leaving one out leaves the
        /// old value in place, or null on a new instance, with no error.
        /// </summary>
        [DataMember]
        public string PID2Deviation1 { get; set; }

        //回路2满额度参数
        [DataMember]
        public string PID2CurrentScaleBand2 { get; set; }

        //回路2积分时间参数
        [DataMember]
        public string PID2CurrentIntegrationTime2 { get; set; }

        /// <summary>
        /// 回路2当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID2CurrentDifferentialTime2 { get; set; }

        //回路2下限操作量参数
        [DataMember]
        public string PID2LowerLimitOfCurrentOperation2 { get; set; }

        //回路2上限操作量参数
        [DataMember]
        public string PID2UpperLimitOfCurrentOperation2 { get; set; }

        /// <summary>
        /// 回路2当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID2CurrentManualReset2 { get; set; }

        /// <summary>
        /// Closes the group 2, loop 2 cell. Within every cell, the lower operation limit is
        /// declared before the upper, and both come before manual reset and this deviation. The
        /// unprefixed sets order them differently, with manual reset ahead of the limits and no
        /// deviation. Declaration order does not change the serialized output, which is
        /// alphabetical, but code that lists members by reflection will see this order.
        /// </summary>
        [DataMember]
        public string PID2Deviation2 { get; set; }


        //回路PID2满额度参数
        [DataMember]
        public string PID2CurrentScaleBand3 { get; set; }

        //回路PID2积分时间参数
        [DataMember]
        public string PID2CurrentIntegrationTime3 { get; set; }

        /// <summary>
        /// 回路PID2当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID2CurrentDifferentialTime3 { get; set; }

        //回路PID2下限操作量参数
        [DataMember]
        public string PID2LowerLimitOfCurrentOperation3 { get; set; }

        //回路PID2上限操作量参数
        [DataMember]
        public string PID2UpperLimitOfCurrentOperation3 { get; set; }

        /// <summary>
        /// 回路PID2当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID2CurrentManualReset3 { get; set; }

        /// <summary>
        /// Closes the group 2, loop 3 cell. As with group 1, the doc comments here name PID2 rather
        /// than the loop. The deviation strings never get doc comments, so IntelliSense shows
        /// nothing for them. The name alone, PID2Deviation3, identifies group 2 and loop 3.
        /// </summary>
        [DataMember]
        public string PID2Deviation3 { get; set; }

        //回路PID2满额度参数
        [DataMember]
        public string PID2CurrentScaleBand4 { get; set; }

        //回路PID2积分时间参数
        [DataMember]
        public string PID2CurrentIntegrationTime4 { get; set; }

        /// <summary>
        /// 回路PID2当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID2CurrentDifferentialTime4 { get; set; }

        //回路PID2下限操作量参数
        [DataMember]
        public string PID2LowerLimitOfCurrentOperation4 { get; set; }

        //回路PID2上限操作量参数
        [DataMember]
        public string PID2UpperLimitOfCurrentOperation4 { get; set; }

        /// <summary>
        /// 回路PID2当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID2CurrentManualReset4 { get; set; }

        /// <summary>
        /// Closes the group 2 cell for loop 4, finishing group 2. Each group ends with its loop 4
        /// deviation, so after this member the next group starts at its loop 1 scale band. Adding a
        /// fifth loop would mean one more seven-member cell in each of the four groups, plus
        /// matching unprefixed, run and status members.
        /// </summary>
        [DataMember]
        public string PID2Deviation4 { get; set; }


        //回路1满额度参数
        [DataMember]
        public string PID3CurrentScaleBand1 { get; set; }

        //回路1积分时间参数
        [DataMember]
        public string PID3CurrentIntegrationTime1 { get; set; }

        /// <summary>
        /// 回路1当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID3CurrentDifferentialTime1 { get; set; }

        //回路1下限操作量参数
        [DataMember]
        public string PID3LowerLimitOfCurrentOperation1 { get; set; }

        //回路1上限操作量参数
        [DataMember]
        public string PID3UpperLimitOfCurrentOperation1 { get; set; }

        /// <summary>
        /// 回路1当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID3CurrentManualReset1 { get; set; }

        /// <summary>
        /// Closes the group 3, loop 1 cell. Serialization writes each of these as a string element
        /// under its own name. A reader expecting a numeric element type will not accept them
        /// unless it treats them as text. Changing any of these properties to a number type alters
        /// the contract for data already written as strings.
        /// </summary>
        [DataMember]
        public string PID3Deviation1 { get; set; }

        //回路2满额度参数
        [DataMember]
        public string PID3CurrentScaleBand2 { get; set; }

        //回路2积分时间参数
        [DataMember]
        public string PID3CurrentIntegrationTime2 { get; set; }

        /// <summary>
        /// 回路2当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID3CurrentDifferentialTime2 { get; set; }

        //回路2下限操作量参数
        [DataMember]
        public string PID3LowerLimitOfCurrentOperation2 { get; set; }

        //回路2上限操作量参数
        [DataMember]
        public string PID3UpperLimitOfCurrentOperation2 { get; set; }

        /// <summary>
        /// 回路2当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID3CurrentManualReset2 { get; set; }

        /// <summary>
        /// Closes the group 3, loop 2 cell. The property is a plain auto-property. Assigning it
        /// stores the reference only, with no trimming, no format check and no range check, so a
        /// value like " 12.5" keeps its leading space for whoever reads it next.
        /// </summary>
        [DataMember]
        public string PID3Deviation2 { get; set; }


        //回路PID3满额度参数
        [DataMember]
        public string PID3CurrentScaleBand3 { get; set; }

        //回路PID3积分时间参数
        [DataMember]
        public string PID3CurrentIntegrationTime3 { get; set; }

        /// <summary>
        /// 回路PID3当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID3CurrentDifferentialTime3 { get; set; }

        //回路PID3下限操作量参数
        [DataMember]
        public string PID3LowerLimitOfCurrentOperation3 { get; set; }

        //回路PID3上限操作量参数
        [DataMember]
        public string PID3UpperLimitOfCurrentOperation3 { get; set; }

        /// <summary>
        /// 回路PID3当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID3CurrentManualReset3 { get; set; }

        /// <summary>
        /// Closes the group 3, loop 3 cell, whose doc comments again name the group rather than the
        /// loop. Its six companions share the PID3 prefix and the trailing 3. Searching for the
        /// pattern PID3*3 finds exactly the seven members of this cell and no others.
        /// </summary>
        [DataMember]
        public string PID3Deviation3 { get; set; }

        //回路PID3满额度参数
        [DataMember]
        public string PID3CurrentScaleBand4 { get; set; }

        //回路PID3积分时间参数
        [DataMember]
        public string PID3CurrentIntegrationTime4 { get; set; }

        /// <summary>
        /// 回路PID3当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID3CurrentDifferentialTime4 { get; set; }

        //回路PID3下限操作量参数
        [DataMember]
        public string PID3LowerLimitOfCurrentOperation4 { get; set; }

        //回路PID3上限操作量参数
        [DataMember]
        public string PID3UpperLimitOfCurrentOperation4 { get; set; }

        /// <summary>
        /// 回路PID3当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID3CurrentManualReset4 { get; set; }

        /// <summary>
        /// Closes the group 3 cell for loop 4, finishing group 3. Thirteen of the sixteen deviation
        /// strings lie above this point, and three remain in group 4.
        /// </summary>
        [DataMember]
        public string PID3Deviation4 { get; set; }


        //回路1满额度参数
        [DataMember]
        public string PID4CurrentScaleBand1 { get; set; }

        //回路1积分时间参数
        [DataMember]
        public string PID4CurrentIntegrationTime1 { get; set; }

        /// <summary>
        /// 回路1当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID4CurrentDifferentialTime1 { get; set; }

        //回路1下限操作量参数
        [DataMember]
        public string PID4LowerLimitOfCurrentOperation1 { get; set; }

        //回路1上限操作量参数
        [DataMember]
        public string PID4UpperLimitOfCurrentOperation1 { get; set; }

        /// <summary>
        /// 回路1当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID4CurrentManualReset1 { get; set; }

        /// <summary>
        /// Closes the group 4, loop 1 cell. Group 4 follows the same seven-member pattern as groups
        /// 1 to 3. Because the properties are independent, one group can hold values while another
        /// stays null in the same instance.
        /// </summary>
        [DataMember]
        public string PID4Deviation1 { get; set; }

        //回路2满额度参数
        [DataMember]
        public string PID4CurrentScaleBand2 { get; set; }

        //回路2积分时间参数
        [DataMember]
        public string PID4CurrentIntegrationTime2 { get; set; }

        /// <summary>
        /// 回路2当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID4CurrentDifferentialTime2 { get; set; }

        //回路2下限操作量参数
        [DataMember]
        public string PID4LowerLimitOfCurrentOperation2 { get; set; }

        //回路2上限操作量参数
        [DataMember]
        public string PID4UpperLimitOfCurrentOperation2 { get; set; }

        /// <summary>
        /// 回路2当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID4CurrentManualReset2 { get; set; }

        /// <summary>
        /// Closes the group 4, loop 2 cell. The boolean flags further down use false as their
        /// default. Unlike these strings, an unset flag cannot be told apart from one explicitly
        /// set to false.
        /// </summary>
        [DataMember]
        public string PID4Deviation2 { get; set; }


        //回路PID4满额度参数
        [DataMember]
        public string PID4CurrentScaleBand3 { get; set; }

        //回路PID4积分时间参数
        [DataMember]
        public string PID4CurrentIntegrationTime3 { get; set; }

        /// <summary>
        /// 回路PID4当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID4CurrentDifferentialTime3 { get; set; }

        //回路PID4下限操作量参数
        [DataMember]
        public string PID4LowerLimitOfCurrentOperation3 { get; set; }

        //回路PID4上限操作量参数
        [DataMember]
        public string PID4UpperLimitOfCurrentOperation3 { get; set; }

        /// <summary>
        /// 回路PID4当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID4CurrentManualReset3 { get; set; }

        /// <summary>
        /// Closes the group 4, loop 3 cell. As in groups 1 to 3, the doc comments on this cell name
        /// PID4 and not loop 3, so the name suffix is the reliable index.
        /// </summary>
        [DataMember]
        public string PID4Deviation3 { get; set; }

        //回路PID4满额度参数
        [DataMember]
        public string PID4CurrentScaleBand4 { get; set; }

        //回路PID4积分时间参数
        [DataMember]
        public string PID4CurrentIntegrationTime4 { get; set; }

        /// <summary>
        /// 回路PID4当前微分时间参数
        /// </summary>
        [DataMember]
        public string PID4CurrentDifferentialTime4 { get; set; }

        //回路PID4下限操作量参数
        [DataMember]
        public string PID4LowerLimitOfCurrentOperation4 { get; set; }

        //回路PID4上限操作量参数
        [DataMember]
        public string PID4UpperLimitOfCurrentOperation4 { get; set; }

        /// <summary>
        /// 回路PID4当前手动复位设定参数
        /// </summary>
        [DataMember]
        public string PID4CurrentManualReset4 { get; set; }

        /// <summary>
        /// Last member of the tuning grid: group 4, loop 4. The status region that follows holds
        /// run/ready, auto/manual and AT strings for all four loops, but LSP/RSP status only for
        /// loops 1 and 2. Code that loops over four indices there has no Loop3LSPOrRSP or
        /// Loop4LSPOrRSP to read.
        /// </summary>
        [DataMember]
        public string PID4Deviation4 { get; set; }

        #endregion

        #region ///====================状态量回路数据===============================///
        /// <summary>
        /// 回路1运行状态
        /// </summary>
        [DataMember]
        public string Loop1RUNOrREADY { get; set; }

        /// <summary>
        /// 回路2运行状态
        /// </summary>
        [DataMember]
        public string Loop2RUNOrREADY { get; set; }

        /// <summary>
        /// 回路3运行状态
        /// </summary>
        [DataMember]
        public string Loop3RUNOrREADY { get; set; }

        /// <summary>
        /// 回路4运行状态
        /// </summary>
        [DataMember]
        public string Loop4RUNOrREADY { get; set; }

        /// <summary>
        /// 回路1自动和手动模式状态
        /// </summary>
        [DataMember]
        public string Loop1AUTOOrMANUAL { get; set; }

        /// <summary>
        /// 回路2自动和手动模式状态
        /// </summary>
        [DataMember]
        public string Loop2AUTOOrMANUAL { get; set; }

        /// <summary>
        /// 回路3自动和手动模式状态
        /// </summary>
        [DataMember]
        public string Loop3AUTOOrMANUAL { get; set; }

        /// <summary>
        /// 回路4自动和手动模式状态
        /// </summary>
        [DataMember]
        public string Loop4AUTOOrMANUAL { get; set; }

        /// <summary>
        /// 回路1AT开关状态
        /// </summary>
        [DataMember]
        public string Loop1ATOnOff { get; set; }

        /// <summary>
        /// 回路2AT开关状态
        /// </summary>
        [DataMember]
        public string Loop2ATOnOff { get; set; }

        /// <summary>
        /// 回路3AT开关状态
        /// </summary>
        [DataMember]
        public string Loop3ATOnOff { get; set; }

        /// <summary>
        /// 回路4AT开关状态
        /// </summary>
        [DataMember]
        public string Loop4ATOnOff { get; set; }

        /// <summary>
        /// 回路1LSP和RSP开关状态
        /// </summary>
        [DataMember]
        public string Loop1LSPOrRSP { get; set; }

        /// <summary>
        /// 回路2LSP和RSP开关状态
        /// </summary>
        [DataMember]
        public string Loop2LSPOrRSP { get; set; }
        #endregion

        #region ///====================AD参数输入电平UpperLimit、LowerLimit状态及输入报警===============================///
        /// <summary>
        /// AD1测定值上限状态
        /// </summary>
        [DataMember]
        public bool PV1UpperLimit { get; set; }

        /// <summary>
        /// AD1测定值下限状态
        /// </summary>
        [DataMember]
        public bool PV1LowerLimit { get; set; }

        /// <summary>
        /// AD2测定值上限状态
        /// </summary>
        [DataMember]
        public bool PV2UpperLimit { get; set; }

        /// <summary>
        /// AD2测定值下限状态
        /// </summary>
        [DataMember]
        public bool PV2LowerLimit { get; set; }

        /// <summary>
        /// AD3测定值上限状态
        /// </summary>
        [DataMember]
        public bool PV3UpperLimit { get; set; }

        /// <summary>
        /// AD3测定值下限状态
        /// </summary>
        [DataMember]
        public bool PV3LowerLimit { get; set; }

        /// <summary>
        /// AD4测定值上限状态
        /// </summary>
        [DataMember]
        public bool PV4UpperLimit { get; set; }

        /// <summary>
        /// AD4测定值下限状态
        /// </summary>
        [DataMember]
        public bool PV4LowerLimit { get; set; }

        /// <summary>
        /// AD1故障信息(断线)
        /// </summary>
        [DataMember]
        public bool AD1Fault { get; set; }

        /// <summary>
        /// AD2故障信息(断线)
        /// </summary>
        [DataMember]
        public bool AD2Fault { get; set; }

        /// <summary>
        /// AD3故障信息(断线)
        /// </summary>
        [DataMember]
        public bool AD3Fault { get; set; }

        /// <summary>
        /// AD4故障信息(断线)
        /// </summary>
        [DataMember]
        public bool AD4Fault { get; set; }
        #endregion

        #region ///====================模块状态===============================///
        /// <summary>
        /// 通道CT1输入异常
        /// </summary>
        [DataMember]
        public bool CT1InputAbnormal { get; set; }

        /// <summary>
        /// 通道CT2输入异常
        /// </summary>
        [DataMember]
        public bool CT2InputAbnormal { get; set; }

        /// <summary>
        /// 通道CT3输入异常
        /// </summary>
        [DataMember]
        public bool CT3InputAbnormal { get; set; }

        /// <summary>
        /// 通道CT4输入异常
        /// </summary>
        [DataMember]
        public bool CT4InputAbnormal { get; set; }

        /// <summary>
        /// 偏差报警
        /// </summary>
        [DataMember]
        public bool ReceiverMonitoring { get; set; }

        /// <summary>
        /// 与底板的通信中断
        /// </summary>
        [DataMember]
        public bool CommunicationInModulesTimedOut { get; set; }

        /// <summary>
        /// 通信异常
        /// </summary>
        [DataMember]
        public bool Rs485SetAbnormal { get; set; }

        /// <summary>
        /// 底板的EEPROM读写异常
        /// </summary>
        [DataMember]
        public bool BaseboardEEPROMRWAbnormal { get; set; }

        /// <summary>
        /// 底板的EEPROM异常
        /// </summary>
        [DataMember]
        public bool BaseboardEEPROMAbnormal { get; set; }

        /// <summary>
        /// CJ1异常
        /// </summary>
        [DataMember]
        public bool CJ1Abnormal { get; set; }

        /// <summary>
        /// CJ2异常
        /// </summary>
        [DataMember]
        public bool CJ2Abnormal { get; set; }

        /// <summary>
        /// CJ3异常
        /// </summary>
        [DataMember]
        public bool CJ3Abnormal { get; set; }

        /// <summary>
        /// CJ4异常
        /// </summary>
        [DataMember]
        public bool CJ4Abnormal { get; set; }


        /// <summary>
        /// 本系统的EEPROM无初始化
        /// </summary>
        [DataMember]
        public bool OntologyEEPROMNoInit { get; set; }

        /// <summary>
        /// 本系统的MAC地址异常
        /// </summary>
        [DataMember]
        public bool MACAddressAbnormal { get; set; }

        /// <summary>
        /// 本系统RAM读写异常
        /// </summary>
        [DataMember]
        public bool RAMReadAndWriteAbnormal { get; set; }

        /// <summary>
        /// 本系统EEPROM读写异常
        /// </summary>
        [DataMember]
        public bool EEPROMRWAbnormal { get; set; }

        /// <summary>
        /// 本系统RAM的参数异常
        /// </summary>
        [DataMember]
        public bool RAMAbnormalParameter { get; set; }

        /// <summary>
        /// 本系统RAM的调整量异常
        /// </summary>
        [DataMember]
        public bool RAMAbnormalAdjustment { get; set; }

        /// <summary>
        /// 本系统EEPROM的参数量异常
        /// </summary>
        [DataMember]
        public bool EEPROMAbnormalParameter { get; set; }

        /// <summary>
        /// 本系统EEPROM的调整量异常
        /// </summary>
        [DataMember]
        public bool EEPROMAbnormalAdjustment { get; set; }

        /// <summary>
        /// 本系统的RAM异常
        /// </summary>
        [DataMember]
        public bool RAMAbnormal { get; set; }

        /// <summary>
        /// ET1有效
        /// </summary>
        [DataMember]
        public bool Event1 { get; set; }

        /// <summary>
        /// ET2有效
        /// </summary>
        [DataMember]
        public bool Event2 { get; set; }

        /// <summary>
        /// ET3有效
        /// </summary>
        [DataMember]
        public bool Event3 { get; set; }

        /// <summary>
        /// ET4有效
        /// </summary>
        [DataMember]
        public bool Event4 { get; set; }

        /// <summary>
        /// ET5有效
        /// </summary>
        [DataMember]
        public bool Event5 { get; set; }

        /// <summary>
        /// ET6有效
        /// </summary>
        [DataMember]
        public bool Event6 { get; set; }

        /// <summary>
        /// ET7有效
        /// </summary>
        [DataMember]
        public bool Event7 { get; set; }

        /// <summary>
        /// ET8有效
        /// </summary>
        [DataMember]
        public bool Event8 { get; set; }

        /// <summary>
        /// ET9有效
        /// </summary>
        [DataMember]
        public bool Event9 { get; set; }

        /// <summary>
        /// ET10有效
        /// </summary>
        [DataMember]
        public bool Event10 { get; set; }

        /// <summary>
        /// ET11有效
        /// </summary>
        [DataMember]
        public bool Event11 { get; set; }

        /// <summary>
        /// ET12有效
        /// </summary>
        [DataMember]
        public bool Event12 { get; set; }

        /// <summary>
        /// ET13有效
        /// </summary>
        [DataMember]
        public bool Event13 { get; set; }

        /// <summary>
        /// ET14有效
        /// </summary>
        [DataMember]
        public bool Event14 { get; set; }

        /// <summary>
        /// ET15有效
        /// </summary>
        [DataMember]
        public bool Event15 { get; set; }

        /// <summary>
        /// ET16有效
        /// </summary>
        [DataMember]
        public bool Event16 { get; set; }

        /// <summary>
        /// ET17有效
        /// </summary>
        [DataMember]
        public bool Event17 { get; set; }

        /// <summary>
        /// ET18有效
        /// </summary>
        [DataMember]
        public bool Event18 { get; set; }

        /// <summary>
        /// ET19有效
        /// </summary>
        [DataMember]
        public bool Event19 { get; set; }

        /// <summary>
        /// ET20有效
        /// </summary>
        [DataMember]
        public bool Event20 { get; set; }

        /// <summary>
        /// ET21有效
        /// </summary>
        [DataMember]
        public bool Event21 { get; set; }

        /// <summary>
        /// ET22有效
        /// </summary>
        [DataMember]
        public bool Event22 { get; set; }

        /// <summary>
        /// ET23有效
        /// </summary>
        [DataMember]
        public bool Event23 { get; set; }

        /// <summary>
        /// ET24有效
        /// </summary>
        [DataMember]
        public bool Event24 { get; set; }
        #endregion

        /// <summary>
        /// Implements the single IDeviceData member declared on this class. The parameter is typed
        /// as the interface, not AITNXD15Data, so any device-data object, or null, can be passed to
        /// it at compile time.
        /// </summary>
        public void Update(IDeviceData data)
        {

        }
    }
}
