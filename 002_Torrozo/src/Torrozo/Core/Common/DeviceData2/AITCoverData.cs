/*
 * Holds one module's device snapshot as plain state: a Module label, many boolean input and output
 * flags, and several double analog readings, each kept in a private field behind a public
 * property. Every setter first writes its field and then calls the inherited NotifyChanged with
 * that property's own name, so each write produces one notification. No property reads or changes
 * another, so values can be written in any order and any combination is stored as given. The type
 * is marked as a data contract, serialized through its DataMember properties, and also
 * Serializable, which field-based serializers handle through the private fields.
 */
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// 功能说明：二级数据集，存储CoverData数据
    /// </summary>
    [DataContract, Serializable]
    public class AITCoverData : NotifiableItem, IDeviceData
    {
        #region DI

        #region Input Drops
        /// <summary>
        /// Module is the only string member. It starts null, and the setter accepts any value,
        /// including null or empty, with no check before notifying "Module".
        /// </summary>
        [DataMember]
        public string Module { get { return _module; } set { _module = value; this.NotifyChanged("Module"); } }

        /// <summary>
        /// Each boolean property below has the same shape. The getter returns its private field,
        /// and the setter assigns the field and calls NotifyChanged with a string that must match
        /// the property name exactly, because a listener keyed on the name would otherwise miss the
        /// change.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G1R_Close_ValveStarted
        {
            // The backing field is a bool, so this reads false until the first assignment. A
            // freshly built instance therefore reports every flag as false.
            get { return _DiGrindingCover_G1R_Close_ValveStarted; }
            // The field is written before NotifyChanged, so a handler that reads the property back
            // during the notification sees the new value rather than the old one.
            set { _DiGrindingCover_G1R_Close_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G1R_Close_ValveStarted"); }
        }
        /// <summary>
        /// The Open flag is held apart from the Close flag of the same cover side. Nothing here
        /// keeps them exclusive, so both true or both false are stored as written.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G1R_Open_ValveStarted
        {
            get { return _DiGrindingCover_G1R_Open_ValveStarted; }
            // No old-versus-new comparison is made. Assigning true to a flag that is already true
            // still calls NotifyChanged, so a writer that resends unchanged values causes one
            // notification per write.
            set { _DiGrindingCover_G1R_Open_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G1R_Open_ValveStarted"); }
        }
        /// <summary>
        /// The L side of a cover group mirrors the R side with its own Close and Open flags.
        /// Writing one side never touches the other side's fields.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G1L_Close_ValveStarted
        {
            get { return _DiGrindingCover_G1L_Close_ValveStarted; }
            set { _DiGrindingCover_G1L_Close_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G1L_Close_ValveStarted"); }
        }

        /// <summary>
        /// DataMember has no Name here, so the data-contract member name is the property name.
        /// Renaming this property changes the serialized element, and data written under the old
        /// name would no longer map onto it.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G1L_Open_ValveStarted
        {
            get { return _DiGrindingCover_G1L_Open_ValveStarted; }
            set { _DiGrindingCover_G1L_Open_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G1L_Open_ValveStarted"); }
        }
        /// <summary>
        /// Group G3 repeats the G1 layout: Close and Open for R and for L, each with its own field
        /// declared in the Field region in the same order.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G3R_Close_ValveStarted
        {
            get { return _DiGrindingCover_G3R_Close_ValveStarted; }
            set { _DiGrindingCover_G3R_Close_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G3R_Close_ValveStarted"); }
        }

        /// <summary>
        /// As with G1R, this Open flag and the matching Close flag are two independent stored
        /// values, not two states of one field.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G3R_Open_ValveStarted
        {
            get { return _DiGrindingCover_G3R_Open_ValveStarted; }
            set { _DiGrindingCover_G3R_Open_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G3R_Open_ValveStarted"); }
        }
        /// <summary>
        /// Writing this property raises exactly one notification, named
        /// DiGrindingCover_G3L_Close_ValveStarted. No other property is refreshed by it.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G3L_Close_ValveStarted
        {
            get { return _DiGrindingCover_G3L_Close_ValveStarted; }
            set { _DiGrindingCover_G3L_Close_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G3L_Close_ValveStarted"); }
        }

        /// <summary>
        /// Data-contract deserialization assigns through this setter, so it also raises the
        /// notification. Field-based serialization restores _DiGrindingCover_G3L_Open_ValveStarted
        /// directly, without running the setter.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G3L_Open_ValveStarted
        {
            get { return _DiGrindingCover_G3L_Open_ValveStarted; }
            set { _DiGrindingCover_G3L_Open_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G3L_Open_ValveStarted"); }
        }
        /// <summary>
        /// Group G4 follows the same Close/Open pattern as G1 and G3, with the R pair first and
        /// then the L pair.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G4R_Close_ValveStarted
        {
            get { return _DiGrindingCover_G4R_Close_ValveStarted; }
            set { _DiGrindingCover_G4R_Close_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G4R_Close_ValveStarted"); }
        }

        [DataMember]
        public bool DiGrindingCover_G4R_Open_ValveStarted
        {
            get { return _DiGrindingCover_G4R_Open_ValveStarted; }
            set { _DiGrindingCover_G4R_Open_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G4R_Open_ValveStarted"); }
        }
        /// <summary>
        /// Like every flag here, this accepts the new value unconditionally. No interlock between
        /// Open and Close values is enforced in this class.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G4L_Close_ValveStarted
        {
            get { return _DiGrindingCover_G4L_Close_ValveStarted; }
            set { _DiGrindingCover_G4L_Close_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G4L_Close_ValveStarted"); }
        }

        [DataMember]
        public bool DiGrindingCover_G4L_Open_ValveStarted
        {
            get { return _DiGrindingCover_G4L_Open_ValveStarted; }
            set { _DiGrindingCover_G4L_Open_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G4L_Open_ValveStarted"); }
        }
        /// <summary>
        /// The AT_Closed_Pos flags form their own block, one per cover side across G1, G3, G4 and
        /// G6. They are separate from the Close and Open flags above, so setting a Close flag does
        /// not set this one.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G1R_AT_Closed_Pos
        {
            get { return _DiGrindingCover_G1R_AT_Closed_Pos; }
            set { _DiGrindingCover_G1R_AT_Closed_Pos = value; this.NotifyChanged("DiGrindingCover_G1R_AT_Closed_Pos"); }
        }
        [DataMember]
        public bool DiGrindingCover_G1L_AT_Closed_Pos
        {
            get { return _DiGrindingCover_G1L_AT_Closed_Pos; }
            set { _DiGrindingCover_G1L_AT_Closed_Pos = value; this.NotifyChanged("DiGrindingCover_G1L_AT_Closed_Pos"); }
        }
        [DataMember]
        public bool DiGrindingCover_G3R_AT_Closed_Pos
        {
            get { return _DiGrindingCover_G3R_AT_Closed_Pos; }
            set { _DiGrindingCover_G3R_AT_Closed_Pos = value; this.NotifyChanged("DiGrindingCover_G3R_AT_Closed_Pos"); }
        }
        /// <summary>
        /// Each closed-position flag has its own field. For example, G3L true and G3R false are
        /// stored exactly that way, with no combined per-group value.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G3L_AT_Closed_Pos
        {
            get { return _DiGrindingCover_G3L_AT_Closed_Pos; }
            set { _DiGrindingCover_G3L_AT_Closed_Pos = value; this.NotifyChanged("DiGrindingCover_G3L_AT_Closed_Pos"); }
        }
        [DataMember]
        public bool DiGrindingCover_G4R_AT_Closed_Pos
        {
            get { return _DiGrindingCover_G4R_AT_Closed_Pos; }
            set { _DiGrindingCover_G4R_AT_Closed_Pos = value; this.NotifyChanged("DiGrindingCover_G4R_AT_Closed_Pos"); }
        }
        [DataMember]
        public bool DiGrindingCover_G4L_AT_Closed_Pos
        {
            get { return _DiGrindingCover_G4L_AT_Closed_Pos; }
            set { _DiGrindingCover_G4L_AT_Closed_Pos = value; this.NotifyChanged("DiGrindingCover_G4L_AT_Closed_Pos"); }
        }
        /// <summary>
        /// The G6 closed-position flags sit here, while the G6 Close and Open flags are declared
        /// further down, after the Output Drops header. Where a member is declared does not change
        /// its data-contract name.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G6R_AT_Closed_Pos
        {
            get { return _DiGrindingCover_G6R_AT_Closed_Pos; }
            set { _DiGrindingCover_G6R_AT_Closed_Pos = value; this.NotifyChanged("DiGrindingCover_G6R_AT_Closed_Pos"); }
        }
        [DataMember]
        public bool DiGrindingCover_G6L_AT_Closed_Pos
        {
            get { return _DiGrindingCover_G6L_AT_Closed_Pos; }
            set { _DiGrindingCover_G6L_AT_Closed_Pos = value; this.NotifyChanged("DiGrindingCover_G6L_AT_Closed_Pos"); }
        }
        /// <summary>
        /// 修磨机构盖板风扇报警1
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Fan_Alarm1
        {
            // The four grinding-box fan alarms are separate booleans. The class offers no combined
            // alarm value, so a check for any fan alarm must read all four.
            get { return _DiFC_GrindingBox_Fan_Alarm1; }
            set { _DiFC_GrindingBox_Fan_Alarm1 = value; this.NotifyChanged("DiFC_GrindingBox_Fan_Alarm1"); }
        }
        /// <summary>
        /// 修磨机构盖板风扇报警2
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Fan_Alarm2
        {
            get { return _DiFC_GrindingBox_Fan_Alarm2; }
            set { _DiFC_GrindingBox_Fan_Alarm2 = value; this.NotifyChanged("DiFC_GrindingBox_Fan_Alarm2"); }
        }
        /// <summary>
        /// 修磨机构盖板风扇报警3
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Fan_Alarm3
        {
            get { return _DiFC_GrindingBox_Fan_Alarm3; }
            set { _DiFC_GrindingBox_Fan_Alarm3 = value; this.NotifyChanged("DiFC_GrindingBox_Fan_Alarm3"); }
        }
        /// <summary>
        /// 修磨机构盖板风扇报警4
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Fan_Alarm4
        {
            // Alarm4 closes the numbered fan set. Its notification name carries the digit, so a
            // listener filtering by name can tell the four alarms apart.
            get { return _DiFC_GrindingBox_Fan_Alarm4; }
            set { _DiFC_GrindingBox_Fan_Alarm4 = value; this.NotifyChanged("DiFC_GrindingBox_Fan_Alarm4"); }
        }
        /// <summary>
        /// 真空泵水流传感器
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Vacuum_Pump_Water_Flow_Sensor
        {
            // The vacuum pump sensor and state flags are stored raw as booleans. The class does
            // not interpret which value means a fault.
            get { return _DiFC_GrindingBox_Vacuum_Pump_Water_Flow_Sensor; }
            set { _DiFC_GrindingBox_Vacuum_Pump_Water_Flow_Sensor = value; this.NotifyChanged("DiFC_GrindingBox_Vacuum_Pump_Water_Flow_Sensor"); }
        }
        /// <summary>
        /// 真空泵水温传感器
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Vacuum_Pump_Water_TC_Sensor
        {
            // This is declared as a bool like the flow sensor beside it, so only an on/off state
            // is kept here, not a temperature value.
            get { return _DiFC_GrindingBox_Vacuum_Pump_Water_TC_Sensor; }
            set { _DiFC_GrindingBox_Vacuum_Pump_Water_TC_Sensor = value; this.NotifyChanged("DiFC_GrindingBox_Vacuum_Pump_Water_TC_Sensor"); }
        }
        /// <summary>
        /// 真空泵运行中
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Vacuum_Pump_Running
        {
            // Running is only what the last write set. No other member derives it or is derived
            // from it.
            get { return _DiFC_GrindingBox_Vacuum_Pump_Running; }
            set { _DiFC_GrindingBox_Vacuum_Pump_Running = value; this.NotifyChanged("DiFC_GrindingBox_Vacuum_Pump_Running"); }
        }
        /// <summary>
        /// 真空泵过负荷
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Vacuum_Pump_OverLoad
        {
            // Stored independently of Running, so running and overloaded can both be true at once;
            // that state is not rejected.
            get { return _DiFC_GrindingBox_Vacuum_Pump_OverLoad; }
            set { _DiFC_GrindingBox_Vacuum_Pump_OverLoad = value; this.NotifyChanged("DiFC_GrindingBox_Vacuum_Pump_OverLoad"); }
        }
        /// <summary>
        /// 真空泵漏液传感器
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Vacuum_Pump_Leakage
        {
            // The pump leakage flag is separate from the receiving-plate and clean-box leak flags.
            // The class does not aggregate leak signals from different places.
            get { return _DiFC_GrindingBox_Vacuum_Pump_Leakage; }
            set { _DiFC_GrindingBox_Vacuum_Pump_Leakage = value; this.NotifyChanged("DiFC_GrindingBox_Vacuum_Pump_Leakage"); }
        }
        /// <summary>
        /// 接水盘漏液传感器
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_Receiving_plate_leak_sensor
        {
            // This uses the DiGrindingCover prefix rather than the DiFC prefix of its neighbours,
            // and its notification string copies that exact spelling.
            get { return _DiGrindingCover_Receiving_plate_leak_sensor; }
            set { _DiGrindingCover_Receiving_plate_leak_sensor = value; this.NotifyChanged("DiGrindingCover_Receiving_plate_leak_sensor"); }
        }
        /// <summary>
        /// UPS警报信号
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_UPS_ALARM
        {
            // The UPS alarm is a plain bool that holds the last written value and clears when
            // false is written.
            get { return _DiFC_GrindingBox_UPS_ALARM; }
            set { _DiFC_GrindingBox_UPS_ALARM = value; this.NotifyChanged("DiFC_GrindingBox_UPS_ALARM"); }
        }
        /// <summary>
        /// INIT开关状态
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_INIT_Btn
        {
            // The button state is kept as last written. No latching or edge detection is done, so
            // a reader sees only the most recent value, not whether a press happened between
            // reads.
            get { return _DiFC_GrindingBox_INIT_Btn; }
            set { _DiFC_GrindingBox_INIT_Btn = value; this.NotifyChanged("DiFC_GrindingBox_INIT_Btn"); }
        }
        /// <summary>
        /// STOP开关状态
        /// </summary>
        [DataMember]
        public bool DiFC_GrindingBox_Stop_Btn
        {
            // The stop button flag is stored the same way as the INIT button: a raw state with no
            // latching.
            get { return _DiFC_GrindingBox_Stop_Btn; }
            set { _DiFC_GrindingBox_Stop_Btn = value; this.NotifyChanged("DiFC_GrindingBox_Stop_Btn"); }
        }
        /// <summary>
        /// 清洗盖板12漏液传感器(1)
        /// </summary>
        [DataMember]
        public bool DiFC_CleanBox_Leak_Sensor1
        {
            // The three clean-box leak sensors are numbered 1 to 3 in both the property names and
            // the fields, and each notifies under its own numbered name.
            get { return _DiFC_CleanBox_Leak_Sensor1; }
            set { _DiFC_CleanBox_Leak_Sensor1 = value; this.NotifyChanged("DiFC_CleanBox_Leak_Sensor1"); }
        }
        /// <summary>
        /// 清洗盖板12漏液传感器(2)
        /// </summary>
        [DataMember]
        public bool DiFC_CleanBox_Leak_Sensor2
        {
            get { return _DiFC_CleanBox_Leak_Sensor2; }
            set { _DiFC_CleanBox_Leak_Sensor2 = value; this.NotifyChanged("DiFC_CleanBox_Leak_Sensor2"); }
        }
        /// <summary>
        /// 清洗盖板12漏液传感器(3)
        /// </summary>
        [DataMember]
        public bool DiFC_CleanBox_Leak_Sensor3
        {
            get { return _DiFC_CleanBox_Leak_Sensor3; }
            set { _DiFC_CleanBox_Leak_Sensor3 = value; this.NotifyChanged("DiFC_CleanBox_Leak_Sensor3"); }
        }
        /// <summary>
        /// 清洗盖板12风扇报警(1)
        /// </summary>
        [DataMember]
        public bool DiFC_CleanBox_Fun_Alarm1
        {
            // The property, field and notification string all use the spelling Fun_Alarm, so
            // listeners must match that spelling rather than Fan.
            get { return _DiFC_CleanBox_Fun_Alarm1; }
            set { _DiFC_CleanBox_Fun_Alarm1 = value; this.NotifyChanged("DiFC_CleanBox_Fun_Alarm1"); }
        }
        /// <summary>
        /// 清洗盖板12风扇报警(2)
        /// </summary>
        [DataMember]
        public bool DiFC_CleanBox_Fun_Alarm2
        {
            get { return _DiFC_CleanBox_Fun_Alarm2; }
            set { _DiFC_CleanBox_Fun_Alarm2 = value; this.NotifyChanged("DiFC_CleanBox_Fun_Alarm2"); }
        }
        /// <summary>
        /// 清洗盖板FFU报警
        /// </summary>
        [DataMember]
        public bool DiFC_CleanBox_FFU_Alarm
        {
            // The FFU alarm is a single flag, independent of the two numbered clean-box fan alarms
            // above it.
            get { return _DiFC_CleanBox_FFU_Alarm; }
            set { _DiFC_CleanBox_FFU_Alarm = value; this.NotifyChanged("DiFC_CleanBox_FFU_Alarm"); }
        }

        /// <summary>
        /// 研磨浆料漏液检测
        /// </summary>
        [DataMember]
        public bool DiFC_Z4Box_CMP_Slurry_leak_sensor
        {
            // The Z4Box members start here. They have their own slurry leak flag, separate from
            // the grinding and clean-box leak flags.
            get { return _DiFC_Z4Box_CMP_Slurry_leak_sensor; }
            set { _DiFC_Z4Box_CMP_Slurry_leak_sensor = value; this.NotifyChanged("DiFC_Z4Box_CMP_Slurry_leak_sensor"); }
        }
        /// <summary>
        /// 研磨液盖板风扇报警1
        /// </summary>
        [DataMember]
        public bool DiFC_Z4Box_Fun_Alarm1
        {
            // The Z4Box fan alarms use the Fun spelling like the clean-box ones, which matters to
            // any name-based listener.
            get { return _DiFC_Z4Box_Fun_Alarm1; }
            set { _DiFC_Z4Box_Fun_Alarm1 = value; this.NotifyChanged("DiFC_Z4Box_Fun_Alarm1"); }
        }
        /// <summary>
        /// 研磨液盖板风扇报警2
        /// </summary>
        [DataMember]
        public bool DiFC_Z4Box_Fun_Alarm2
        {
            get { return _DiFC_Z4Box_Fun_Alarm2; }
            set { _DiFC_Z4Box_Fun_Alarm2 = value; this.NotifyChanged("DiFC_Z4Box_Fun_Alarm2"); }
        }
        #endregion

        #region Output Drops
        [DataMember]
        public bool DiFC_GrindingBox_VacuumPump_MotorStarted
        {
            // MotorStarted and MotorStoped are two separate flags, not one state, so both may be
            // true or both false. The class does not reconcile them.
            get { return _DiFC_GrindingBox_VacuumPump_MotorStarted; }
            set { _DiFC_GrindingBox_VacuumPump_MotorStarted = value; this.NotifyChanged("DiFC_GrindingBox_VacuumPump_MotorStarted"); }
        }
        [DataMember]
        public bool DiFC_GrindingBox_VacuumPump_MotorStoped
        {
            // The spelling Stoped is shared by the property, the field and the notification
            // string, and all three must change together if renamed.
            get { return _DiFC_GrindingBox_VacuumPump_MotorStoped; }
            set { _DiFC_GrindingBox_VacuumPump_MotorStoped = value; this.NotifyChanged("DiFC_GrindingBox_VacuumPump_MotorStoped"); }
        }
        [DataMember]
        public bool DiFC_GrindingBox_VacuumPump_Water_OnValve_Started
        {
            // The water valve has separate On and Off started flags, which are likewise not kept
            // mutually exclusive.
            get { return _DiFC_GrindingBox_VacuumPump_Water_OnValve_Started; }
            set { _DiFC_GrindingBox_VacuumPump_Water_OnValve_Started = value; this.NotifyChanged("DiFC_GrindingBox_VacuumPump_Water_OnValve_Started"); }
        }
        [DataMember]
        public bool DiFC_GrindingBox_VacuumPump_Waterzz_OffValveStarted
        {
            // The spelling Waterzz appears in the property, the field and the notification string
            // alike. All three must stay in step if the name is ever changed.
            get { return _DiFC_GrindingBox_VacuumPump_Waterzz_OffValveStarted; }
            set { _DiFC_GrindingBox_VacuumPump_Waterzz_OffValveStarted = value; this.NotifyChanged("DiFC_GrindingBox_VacuumPump_Waterzz_OffValveStarted"); }
        }
        [DataMember]
        public bool DiFC_CleanBox_Clean_N2_Total_OnValve_Started
        {
            // Two N2 total On flags exist with near-identical names: this one has an underscore
            // before Started and a later one does not. Each has its own field and its own contract
            // member, so a write to one leaves the other unchanged.
            get { return _DiFC_CleanBox_Clean_N2_Total_OnValve_Started; }
            set { _DiFC_CleanBox_Clean_N2_Total_OnValve_Started = value; this.NotifyChanged("DiFC_CleanBox_Clean_N2_Total_OnValve_Started"); }
        }
        [DataMember]
        public bool DiFC_CleanBox_Clean_N2_Total_OffValve_Started
        {
            // This Off flag pairs with the underscored On flag above. It is separate from the
            // non-underscored Off flag declared further down.
            get { return _DiFC_CleanBox_Clean_N2_Total_OffValve_Started; }
            set { _DiFC_CleanBox_Clean_N2_Total_OffValve_Started = value; this.NotifyChanged("DiFC_CleanBox_Clean_N2_Total_OffValve_Started"); }
        }
        [DataMember]
        public bool DiFC_CleanBox_Brush1_N2_DIW_Switch_OnValveStarted
        {
            // Brush1's N2/DIW switch has On and Off started flags stored independently.
            get { return _DiFC_CleanBox_Brush1_N2_DIW_Switch_OnValveStarted; }
            set { _DiFC_CleanBox_Brush1_N2_DIW_Switch_OnValveStarted = value; this.NotifyChanged("DiFC_CleanBox_Brush1_N2_DIW_Switch_OnValveStarted"); }
        }
        [DataMember]
        public bool DiFC_CleanBox_Brush1_N2_DIW_Switch_OffValveStarted
        {
            get { return _DiFC_CleanBox_Brush1_N2_DIW_Switch_OffValveStarted; }
            set { _DiFC_CleanBox_Brush1_N2_DIW_Switch_OffValveStarted = value; this.NotifyChanged("DiFC_CleanBox_Brush1_N2_DIW_Switch_OffValveStarted"); }
        }
        [DataMember]
        public bool DiFC_CleanBox_Clean_N2_Total_OnValveStarted
        {
            // This is the second of the two similar N2 total On flags. Data-contract serialization
            // does not use declaration order unless an Order is set, so moving these declarations
            // does not reorder serialized output.
            get { return _DiFC_CleanBox_Clean_N2_Total_OnValveStarted; }
            set { _DiFC_CleanBox_Clean_N2_Total_OnValveStarted = value; this.NotifyChanged("DiFC_CleanBox_Clean_N2_Total_OnValveStarted"); }
        }
        [DataMember]
        public bool DiFC_CleanBox_Clean_N2_Total_OffValveStarted
        {
            get { return _DiFC_CleanBox_Clean_N2_Total_OffValveStarted; }
            set { _DiFC_CleanBox_Clean_N2_Total_OffValveStarted = value; this.NotifyChanged("DiFC_CleanBox_Clean_N2_Total_OffValveStarted"); }
        }

        /// <summary>
        /// The grinding-air sub-air switch has On and Off started flags with no coupling between
        /// them.
        /// </summary>
        [DataMember]
        public bool DiFC_GrindBox_GrindingAir_SubAir_Switch_OnValveStarted
        {
            get { return _DiFC_GrindBox_GrindingAir_SubAir_Switch_OnValveStarted; }
            set { _DiFC_GrindBox_GrindingAir_SubAir_Switch_OnValveStarted = value; this.NotifyChanged("DiFC_GrindBox_GrindingAir_SubAir_Switch_OnValveStarted"); }
        }
        [DataMember]
        public bool DiFC_GrindBox_GrindingAir_SubAir_Switch_OffValveStarted
        {
            get { return _DiFC_GrindBox_GrindingAir_SubAir_Switch_OffValveStarted; }
            set { _DiFC_GrindBox_GrindingAir_SubAir_Switch_OffValveStarted = value; this.NotifyChanged("DiFC_GrindBox_GrindingAir_SubAir_Switch_OffValveStarted"); }
        }
        /// <summary>
        /// The On and Off names here are spelled differently, OnStarted and Off_Started, and each
        /// notification string copies its own property's spelling exactly.
        /// </summary>
        [DataMember]
        public bool DiFC_GrindBox_MainWater_SubWater_Switch_OnStarted
        {
            get { return _DiFC_GrindBox_MainWater_SubWater_Switch_OnStarted; }
            set { _DiFC_GrindBox_MainWater_SubWater_Switch_OnStarted = value; this.NotifyChanged("DiFC_GrindBox_MainWater_SubWater_Switch_OnStarted"); }
        }
        [DataMember]
        public bool DiFC_GrindBox_MainWater_SubWater_Switch_Off_Started
        {
            get { return _DiFC_GrindBox_MainWater_SubWater_Switch_Off_Started; }
            set { _DiFC_GrindBox_MainWater_SubWater_Switch_Off_Started = value; this.NotifyChanged("DiFC_GrindBox_MainWater_SubWater_Switch_Off_Started"); }
        }
        /// <summary>
        /// The circulating-water valve has On and Off started flags, each a plain stored bool.
        /// </summary>
        [DataMember]
        public bool DiFC_GrindBox_Main_CirculatingWater_ValveOn_Started
        {
            get { return _DiFC_GrindBox_Main_CirculatingWater_ValveOn_Started; }
            set { _DiFC_GrindBox_Main_CirculatingWater_ValveOn_Started = value; this.NotifyChanged("DiFC_GrindBox_Main_CirculatingWater_ValveOn_Started"); }
        }
        [DataMember]
        public bool DiFC_GrindBox_Main_CirculatingWater_ValveOff_Started
        {
            get { return _DiFC_GrindBox_Main_CirculatingWater_ValveOff_Started; }
            set { _DiFC_GrindBox_Main_CirculatingWater_ValveOff_Started = value; this.NotifyChanged("DiFC_GrindBox_Main_CirculatingWater_ValveOff_Started"); }
        }
        /// <summary>
        /// The spelling Zozzle is used as it stands in the property, the field and the notification
        /// string.
        /// </summary>
        [DataMember]
        public bool DiFC_GrindBox_WheelCoolingAndZozzle_ValveOn_ValveStarted
        {
            get { return _DiFC_GrindBox_WheelCoolingAndZozzle_ValveOn_ValveStarted; }
            set { _DiFC_GrindBox_WheelCoolingAndZozzle_ValveOn_ValveStarted = value; this.NotifyChanged("DiFC_GrindBox_WheelCoolingAndZozzle_ValveOn_ValveStarted"); }
        }
        [DataMember]
        public bool DiFC_GrindBox_WheelCoolingAndZozzle_ValveOff_ValveStarted
        {
            get { return _DiFC_GrindBox_WheelCoolingAndZozzle_ValveOff_ValveStarted; }
            set { _DiFC_GrindBox_WheelCoolingAndZozzle_ValveOff_ValveStarted = value; this.NotifyChanged("DiFC_GrindBox_WheelCoolingAndZozzle_ValveOff_ValveStarted"); }
        }
        /// <summary>
        /// The clean-box DIW total-water valve has On and Off started flags, which are independent
        /// like the other valve pairs.
        /// </summary>
        [DataMember]
        public bool DiFC_CleanBox_DIW_TotalWater_OnValveStarted
        {
            get { return _DiFC_CleanBox_DIW_TotalWater_OnValveStarted; }
            set { _DiFC_CleanBox_DIW_TotalWater_OnValveStarted = value; this.NotifyChanged("DiFC_CleanBox_DIW_TotalWater_OnValveStarted"); }
        }
        [DataMember]
        public bool DiFC_CleanBox_DIW_TotalWater_OffValveStarted
        {
            get { return _DiFC_CleanBox_DIW_TotalWater_OffValveStarted; }
            set { _DiFC_CleanBox_DIW_TotalWater_OffValveStarted = value; this.NotifyChanged("DiFC_CleanBox_DIW_TotalWater_OffValveStarted"); }
        }

        /// <summary>
        /// The G6 Close and Open started flags complete the cover set begun with G1 to G4 near the
        /// top. Their fields are likewise declared after the others, at the end of that group.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G6L_Close_ValveStarted
        {
            get { return _DiGrindingCover_G6L_Close_ValveStarted; }
            set { _DiGrindingCover_G6L_Close_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G6L_Close_ValveStarted"); }
        }
        [DataMember]
        public bool DiGrindingCover_G6L_Open_ValveStarted
        {
            get { return _DiGrindingCover_G6L_Open_ValveStarted; }
            set { _DiGrindingCover_G6L_Open_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G6L_Open_ValveStarted"); }
        }
        /// <summary>
        /// G6R follows G6L here, whereas the earlier groups list R first. This is only declaration
        /// order and affects neither storage nor serialization names.
        /// </summary>
        [DataMember]
        public bool DiGrindingCover_G6R_Close_ValveStarted
        {
            get { return _DiGrindingCover_G6R_Close_ValveStarted; }
            set { _DiGrindingCover_G6R_Close_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G6R_Close_ValveStarted"); }
        }
        [DataMember]
        public bool DiGrindingCover_G6R_Open_ValveStarted
        {
            get { return _DiGrindingCover_G6R_Open_ValveStarted; }
            set { _DiGrindingCover_G6R_Open_ValveStarted = value; this.NotifyChanged("DiGrindingCover_G6R_Open_ValveStarted"); }
        }

        // output drops
        [DataMember]
        public bool DoGrindingCover_G1R_Close_Valve
        {
            // The Do-prefixed cover flags mirror the names of the Di cover flags but use separate
            // fields with a lowercase _do prefix. Writing a Do flag never updates its Di
            // counterpart.
            get { return _doGrindingCover_G1R_Close_Valve; }
            set { _doGrindingCover_G1R_Close_Valve = value; this.NotifyChanged("DoGrindingCover_G1R_Close_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G1R_Open_Valve
        {
            // The Open and Close values for the same side are separate fields, so both can be set
            // at once. Deciding what that means is not done in this class.
            get { return _doGrindingCover_G1R_Open_Valve; }
            set { _doGrindingCover_G1R_Open_Valve = value; this.NotifyChanged("DoGrindingCover_G1R_Open_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G1L_Close_Valve
        {
            get { return _doGrindingCover_G1L_Close_Valve; }
            set { _doGrindingCover_G1L_Close_Valve = value; this.NotifyChanged("DoGrindingCover_G1L_Close_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G1L_Open_Valve
        {
            get { return _doGrindingCover_G1L_Open_Valve; }
            set { _doGrindingCover_G1L_Open_Valve = value; this.NotifyChanged("DoGrindingCover_G1L_Open_Valve"); }
        }

        [DataMember]
        public bool DoGrindingCover_G3R_Close_Valve
        {
            // The G3 command flags repeat the G1 block for the R and L sides, each notifying under
            // its own exact name.
            get { return _doGrindingCover_G3R_Close_Valve; }
            set { _doGrindingCover_G3R_Close_Valve = value; this.NotifyChanged("DoGrindingCover_G3R_Close_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G3R_Open_Valve
        {
            get { return _doGrindingCover_G3R_Open_Valve; }
            set { _doGrindingCover_G3R_Open_Valve = value; this.NotifyChanged("DoGrindingCover_G3R_Open_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G3L_Close_Valve
        {
            get { return _doGrindingCover_G3L_Close_Valve; }
            set { _doGrindingCover_G3L_Close_Valve = value; this.NotifyChanged("DoGrindingCover_G3L_Close_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G3L_Open_Valve
        {
            get { return _doGrindingCover_G3L_Open_Valve; }
            set { _doGrindingCover_G3L_Open_Valve = value; this.NotifyChanged("DoGrindingCover_G3L_Open_Valve"); }
        }

        [DataMember]
        public bool DoGrindingCover_G4R_Close_Valve
        {
            // The G4 command flags follow the same pattern. A write here changes only
            // _doGrindingCover_G4R_Close_Valve.
            get { return _doGrindingCover_G4R_Close_Valve; }
            set { _doGrindingCover_G4R_Close_Valve = value; this.NotifyChanged("DoGrindingCover_G4R_Close_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G4R_Open_Valve
        {
            get { return _doGrindingCover_G4R_Open_Valve; }
            set { _doGrindingCover_G4R_Open_Valve = value; this.NotifyChanged("DoGrindingCover_G4R_Open_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G4L_Close_Valve
        {
            get { return _doGrindingCover_G4L_Close_Valve; }
            set { _doGrindingCover_G4L_Close_Valve = value; this.NotifyChanged("DoGrindingCover_G4L_Close_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G4L_Open_Valve
        {
            get { return _doGrindingCover_G4L_Open_Valve; }
            set { _doGrindingCover_G4L_Open_Valve = value; this.NotifyChanged("DoGrindingCover_G4L_Open_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G6R_Close_Valve
        {
            // The G6 command flags list R before L, the reverse of the G6 started flags above.
            // Only declaration order differs.
            get { return _doGrindingCover_G6R_Close_Valve; }
            set { _doGrindingCover_G6R_Close_Valve = value; this.NotifyChanged("DoGrindingCover_G6R_Close_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G6R_Open_Valve
        {
            get { return _doGrindingCover_G6R_Open_Valve; }
            set { _doGrindingCover_G6R_Open_Valve = value; this.NotifyChanged("DoGrindingCover_G6R_Open_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G6L_Close_Valve
        {
            get { return _doGrindingCover_G6L_Close_Valve; }
            set { _doGrindingCover_G6L_Close_Valve = value; this.NotifyChanged("DoGrindingCover_G6L_Close_Valve"); }
        }
        [DataMember]
        public bool DoGrindingCover_G6L_Open_Valve
        {
            get { return _doGrindingCover_G6L_Open_Valve; }
            set { _doGrindingCover_G6L_Open_Valve = value; this.NotifyChanged("DoGrindingCover_G6L_Open_Valve"); }
        }
        // output drops
        [DataMember]
        public bool DoFC_GrindBox_VacuumPump_MotorStart
        {
            // Start and Stop are separate command flags, so the class can hold both set at once.
            // Nothing here decides which one applies.
            get { return _doFC_GrindBox_VacuumPump_MotorStart; }
            set { _doFC_GrindBox_VacuumPump_MotorStart = value; this.NotifyChanged("DoFC_GrindBox_VacuumPump_MotorStart"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_VacuumPump_MotorStop
        {
            get { return _doFC_GrindBox_VacuumPump_MotorStop; }
            set { _doFC_GrindBox_VacuumPump_MotorStop = value; this.NotifyChanged("DoFC_GrindBox_VacuumPump_MotorStop"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_VacuumPump_WaterValveOn
        {
            // The pump water valve commands have On and Off split into two flags, as with the
            // motor.
            get { return _doFC_GrindBox_VacuumPump_WaterValveOn; }
            set { _doFC_GrindBox_VacuumPump_WaterValveOn = value; this.NotifyChanged("DoFC_GrindBox_VacuumPump_WaterValveOn"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_VacuumPump_WaterValveOff
        {
            get { return _doFC_GrindBox_VacuumPump_WaterValveOff; }
            set { _doFC_GrindBox_VacuumPump_WaterValveOff = value; this.NotifyChanged("DoFC_GrindBox_VacuumPump_WaterValveOff"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_Light_Red
        {
            // The tower light colours and the buzzer are independent flags. Any mix, for example
            // red and green both true, is stored as written.
            get { return _doFC_GrindBox_Light_Red; }
            set { _doFC_GrindBox_Light_Red = value; this.NotifyChanged("DoFC_GrindBox_Light_Red"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_Light_Yellow
        {
            get { return _doFC_GrindBox_Light_Yellow; }
            set { _doFC_GrindBox_Light_Yellow = value; this.NotifyChanged("DoFC_GrindBox_Light_Yellow"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_Light_Green
        {
            get { return _doFC_GrindBox_Light_Green; }
            set { _doFC_GrindBox_Light_Green = value; this.NotifyChanged("DoFC_GrindBox_Light_Green"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_Light_Bizzer
        {
            // The name Bizzer is used as it stands in the property, the field and the notification
            // string.
            get { return _doFC_GrindBox_Light_Bizzer; }
            set { _doFC_GrindBox_Light_Bizzer = value; this.NotifyChanged("DoFC_GrindBox_Light_Bizzer"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_Initial_Btn_Light
        {
            // The button lamp flags are separate from the button state inputs. Writing a lamp flag
            // does not change DiFC_GrindingBox_INIT_Btn or DiFC_GrindingBox_Stop_Btn.
            get { return _doFC_GrindBox_Initial_Btn_Light; }
            set { _doFC_GrindBox_Initial_Btn_Light = value; this.NotifyChanged("DoFC_GrindBox_Initial_Btn_Light"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_Stop_Light
        {
            get { return _doFC_GrindBox_Stop_Light; }
            set { _doFC_GrindBox_Stop_Light = value; this.NotifyChanged("DoFC_GrindBox_Stop_Light"); }
        }
        [DataMember]
        public bool DoFC_CleanBox_Clean_N2_Total_OnValve
        {
            // The N2 total command pair uses the OnValve and OffValve names. Nothing links it by
            // value to either of the two similarly named started flags.
            get { return _doFC_CleanBox_Clean_N2_Total_OnValve; }
            set { _doFC_CleanBox_Clean_N2_Total_OnValve = value; this.NotifyChanged("DoFC_CleanBox_Clean_N2_Total_OnValve"); }
        }
        [DataMember]
        public bool DoFC_CleanBox_Clean_N2_Total_OffValve
        {
            get { return _doFC_CleanBox_Clean_N2_Total_OffValve; }
            set { _doFC_CleanBox_Clean_N2_Total_OffValve = value; this.NotifyChanged("DoFC_CleanBox_Clean_N2_Total_OffValve"); }
        }
        [DataMember]
        public bool DoFC_CleanBox_Brush1_N2_DIW_OnSwitchValve
        {
            // The Brush1 switch-valve commands are split into On and Off flags, each with its own
            // field.
            get { return _doFC_CleanBox_Brush1_N2_DIW_OnSwitchValve; }
            set { _doFC_CleanBox_Brush1_N2_DIW_OnSwitchValve = value; this.NotifyChanged("DoFC_CleanBox_Brush1_N2_DIW_OnSwitchValve"); }
        }
        [DataMember]
        public bool DoFC_CleanBox_Brush1_N2_DIW_OffSwitchValve
        {
            get { return _doFC_CleanBox_Brush1_N2_DIW_OffSwitchValve; }
            set { _doFC_CleanBox_Brush1_N2_DIW_OffSwitchValve = value; this.NotifyChanged("DoFC_CleanBox_Brush1_N2_DIW_OffSwitchValve"); }
        }
        [DataMember]
        public bool DoFC_CleanBox_Brush2_N2_DIW_OnSwitchValve
        {
            // The Brush2 command flags use the same On/Off split as Brush1 and are independent of
            // them.
            get { return _doFC_CleanBox_Brush2_N2_DIW_OnSwitchValve; }
            set { _doFC_CleanBox_Brush2_N2_DIW_OnSwitchValve = value; this.NotifyChanged("DoFC_CleanBox_Brush2_N2_DIW_OnSwitchValve"); }
        }
        [DataMember]
        public bool DoFC_CleanBox_Brush2_N2_DIW_OffSwitchValve
        {
            get { return _doFC_CleanBox_Brush2_N2_DIW_OffSwitchValve; }
            set { _doFC_CleanBox_Brush2_N2_DIW_OffSwitchValve = value; this.NotifyChanged("DoFC_CleanBox_Brush2_N2_DIW_OffSwitchValve"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_GrindingAir_SubAir_Switch_OnValve
        {
            // The grinding-air sub-air switch commands are stored separately from the matching
            // started flags above. No write copies between them.
            get { return _doFC_GrindBox_GrindingAir_SubAir_Switch_OnValve; }
            set { _doFC_GrindBox_GrindingAir_SubAir_Switch_OnValve = value; this.NotifyChanged("DoFC_GrindBox_GrindingAir_SubAir_Switch_OnValve"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_GrindingAir_SubAir_Switch_OffValve
        {
            get { return _doFC_GrindBox_GrindingAir_SubAir_Switch_OffValve; }
            set { _doFC_GrindBox_GrindingAir_SubAir_Switch_OffValve = value; this.NotifyChanged("DoFC_GrindBox_GrindingAir_SubAir_Switch_OffValve"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_MainWater_OnValve
        {
            // Command and started names need not match. This flag is MainWater_OnValve, while the
            // nearby started flag is MainWater_SubWater_Switch_OnStarted, and no code here relates
            // them.
            get { return _doFC_GrindBox_MainWater_OnValve; }
            set { _doFC_GrindBox_MainWater_OnValve = value; this.NotifyChanged("DoFC_GrindBox_MainWater_OnValve"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_MainWater_OffValve
        {
            get { return _doFC_GrindBox_MainWater_OffValve; }
            set { _doFC_GrindBox_MainWater_OffValve = value; this.NotifyChanged("DoFC_GrindBox_MainWater_OffValve"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_Main_CirculatingWater_ValveOn
        {
            // The circulating-water commands are a separate On and Off pair of stored bools.
            get { return _doFC_GrindBox_Main_CirculatingWater_ValveOn; }
            set { _doFC_GrindBox_Main_CirculatingWater_ValveOn = value; this.NotifyChanged("DoFC_GrindBox_Main_CirculatingWater_ValveOn"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_Main_CirculatingWater_ValveOff
        {
            get { return _doFC_GrindBox_Main_CirculatingWater_ValveOff; }
            set { _doFC_GrindBox_Main_CirculatingWater_ValveOff = value; this.NotifyChanged("DoFC_GrindBox_Main_CirculatingWater_ValveOff"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_WheelCoolingAndZozzle_ValveOn
        {
            // The Zozzle spelling is repeated for the command pair, in the property, the field and
            // the notification string.
            get { return _doFC_GrindBox_WheelCoolingAndZozzle_ValveOn; }
            set { _doFC_GrindBox_WheelCoolingAndZozzle_ValveOn = value; this.NotifyChanged("DoFC_GrindBox_WheelCoolingAndZozzle_ValveOn"); }
        }
        [DataMember]
        public bool DoFC_GrindBox_WheelCoolingAndZozzle_ValveOff
        {
            get { return _doFC_GrindBox_WheelCoolingAndZozzle_ValveOff; }
            set { _doFC_GrindBox_WheelCoolingAndZozzle_ValveOff = value; this.NotifyChanged("DoFC_GrindBox_WheelCoolingAndZozzle_ValveOff"); }
        }
        [DataMember]
        public bool DoFC_CleanBox_DIW_TotalWater_OnValve
        {
            // The DIW total-water commands complete the output flags, each with its own field.
            get { return _doFC_CleanBox_DIW_TotalWater_OnValve; }
            set { _doFC_CleanBox_DIW_TotalWater_OnValve = value; this.NotifyChanged("DoFC_CleanBox_DIW_TotalWater_OnValve"); }
        }
        [DataMember]
        public bool DoFC_CleanBox_DIW_TotalWater_OffValve
        {
            get { return _doFC_CleanBox_DIW_TotalWater_OffValve; }
            set { _doFC_CleanBox_DIW_TotalWater_OffValve = value; this.NotifyChanged("DoFC_CleanBox_DIW_TotalWater_OffValve"); }
        }

        [DataMember]
        public bool DiFC_System_Emergency_Stop_Alarm
        {
            // The emergency-stop alarm is stored like the other flags: a plain bool with no
            // latching, so clearing it is just another assignment that notifies again.
            get { return _DiFC_System_Emergency_Stop_Alarm; }
            set { _DiFC_System_Emergency_Stop_Alarm = value; this.NotifyChanged("DiFC_System_Emergency_Stop_Alarm"); }
        }

        #endregion

        #endregion

        #region AI
        /// <summary>
        /// 修磨机构盖板主管道空压压力读取
        /// </summary>
        [DataMember]
        public double AiMain_Air_PresureGet
        {
            // Analog values are doubles that read back exactly as stored. No scaling, unit
            // conversion or range check is applied, so 0.45 written here reads back as 0.45, and
            // negative, infinite or NaN values are accepted too.
            get { return _AiMain_Air_Presure; }
            // The notification string carries the Get suffix of the property name, not the field
            // name _AiMain_Air_Presure, so listeners keyed on the property name receive it.
            set { _AiMain_Air_Presure = value; this.NotifyChanged("AiMain_Air_PresureGet"); }
        }
        /// <summary>
        /// 修磨机构盖板副管道空压压力读取
        /// </summary>
        [DataMember]
        public double AiSUB_Air_PresureGet
        {
            // The sub-air reading has the same Get-suffixed name in both its data contract and its
            // notification.
            get { return _AiSUB_Air_Presure; }
            set { _AiSUB_Air_Presure = value; this.NotifyChanged("AiSUB_Air_PresureGet"); }
        }
        /// <summary>
        /// 修磨机构盖板总气调压压力读取
        /// </summary>
        [DataMember]
        public double AiAdjust_Air_PressureGet
        {
            // This member is spelled Pressure, while the two above are spelled Presure. Each
            // string matches its own property exactly.
            get { return _AiAdjust_Air_Pressure; }
            set { _AiAdjust_Air_Pressure = value; this.NotifyChanged("AiAdjust_Air_PressureGet"); }
        }

        /// <summary>
        /// 修磨总用水压力传感器
        /// </summary>
        [DataMember]
        public double AiTotal_Water_PressureGet
        {
            // This starts at 0.0 like every double field, so a reading of zero cannot tell an
            // unset value from a real zero.
            get { return _AiTotal_Water_Pressure; }
            set { _AiTotal_Water_Pressure = value; this.NotifyChanged("AiTotal_Water_PressureGet"); }
        }
        /// <summary>
        /// 主真空管道压力读取
        /// </summary>
        [DataMember]
        public double AiMain_Vacumm_PressureGet
        {
            // No sign convention is imposed. Whatever sign the writer uses is stored unchanged.
            get { return _AiMain_Vacumm_Pressure; }
            set { _AiMain_Vacumm_Pressure = value; this.NotifyChanged("AiMain_Vacumm_PressureGet"); }
        }
        /// <summary>
        /// 清洗盖板FC配管主空气压力计
        /// </summary>
        [DataMember]
        public double AiCleanBox_FC_Main_AirPressureGet
        {
            // The clean-box analog readings are kept apart from the grinding-box ones by name
            // only. Storage and notification work the same way for both.
            get { return _AiCleanBox_FC_Main_AirPressure; }
            set { _AiCleanBox_FC_Main_AirPressure = value; this.NotifyChanged("AiCleanBox_FC_Main_AirPressureGet"); }
        }
        /// <summary>
        /// 清洗盖板FC配管DIW总管路压力
        /// </summary>
        [DataMember]
        public double AiCleanBox_FC_DIW_TotalPressureGet
        {
            // The DIW total pressure is a separate double. Nothing compares it with
            // AiTotal_Water_PressureGet.
            get { return _AiCleanBox_FC_DIW_TotalPressure; }
            set { _AiCleanBox_FC_DIW_TotalPressure = value; this.NotifyChanged("AiCleanBox_FC_DIW_TotalPressureGet"); }
        }
        /// <summary>
        /// 清洗盖板FC配管主N2压力计
        /// </summary>
        [DataMember]
        public double AiCleanBox_FC_Main_N2PressureGet
        {
            // The N2 pressure is stored raw and notifies under the name
            // AiCleanBox_FC_Main_N2PressureGet.
            get { return _AiCleanBox_FC_Main_N2Pressure; }
            set { _AiCleanBox_FC_Main_N2Pressure = value; this.NotifyChanged("AiCleanBox_FC_Main_N2PressureGet"); }
        }
        /// <summary>
        /// 研磨液盖板Ct排气管压力
        /// </summary>
        [DataMember]
        public double AiFC_GrindingBoxDuctBox_PressureGet
        {
            // This is the last analog value. Like the others, every assignment notifies, even when
            // the value is unchanged.
            get { return _AiFC_GrindingBoxDuctBox_Pressure; }
            set { _AiFC_GrindingBoxDuctBox_Pressure = value; this.NotifyChanged("AiFC_GrindingBoxDuctBox_PressureGet"); }
        }
        #endregion

        #region Field

        /// <summary>
        /// _module is the only reference-type field, so it is the only one whose default is null
        /// rather than false or 0.0.
        /// </summary>
        private string _module;
        /// <summary>
        /// These are the backing fields for the properties above. With the Serializable attribute,
        /// field-based serializers write and read these private fields, so renaming one changes
        /// that format even if the property name stays the same.
        /// </summary>
        private bool _DiGrindingCover_G1R_Close_ValveStarted;
        private bool _DiGrindingCover_G1R_Open_ValveStarted;
        private bool _DiGrindingCover_G1L_Close_ValveStarted;
        private bool _DiGrindingCover_G1L_Open_ValveStarted;
        private bool _DiGrindingCover_G3R_Close_ValveStarted;
        private bool _DiGrindingCover_G3R_Open_ValveStarted;
        private bool _DiGrindingCover_G3L_Close_ValveStarted;
        private bool _DiGrindingCover_G3L_Open_ValveStarted;
        private bool _DiGrindingCover_G4R_Close_ValveStarted;
        private bool _DiGrindingCover_G4R_Open_ValveStarted;
        private bool _DiGrindingCover_G4L_Close_ValveStarted;
        private bool _DiGrindingCover_G4L_Open_ValveStarted;
        private bool _DiGrindingCover_G1R_AT_Closed_Pos;
        private bool _DiGrindingCover_G1L_AT_Closed_Pos;
        private bool _DiGrindingCover_G3R_AT_Closed_Pos;
        private bool _DiGrindingCover_G3L_AT_Closed_Pos;
        private bool _DiGrindingCover_G4R_AT_Closed_Pos;
        private bool _DiGrindingCover_G4L_AT_Closed_Pos;
        private bool _DiGrindingCover_G6R_AT_Closed_Pos;
        private bool _DiGrindingCover_G6L_AT_Closed_Pos;
        /// <summary>
        /// The fan alarm fields follow the same numbering as their properties.
        /// </summary>
        private bool _DiFC_GrindingBox_Fan_Alarm1;
        private bool _DiFC_GrindingBox_Fan_Alarm2;
        private bool _DiFC_GrindingBox_Fan_Alarm3;
        private bool _DiFC_GrindingBox_Fan_Alarm4;
        private bool _DiFC_GrindingBox_Vacuum_Pump_Water_Flow_Sensor;
        private bool _DiFC_GrindingBox_Vacuum_Pump_Water_TC_Sensor;
        private bool _DiFC_GrindingBox_Vacuum_Pump_Running;
        private bool _DiFC_GrindingBox_Vacuum_Pump_OverLoad;
        private bool _DiFC_GrindingBox_Vacuum_Pump_Leakage;
        private bool _DiGrindingCover_Receiving_plate_leak_sensor;
        private bool _DiFC_GrindingBox_UPS_ALARM;
        private bool _DiFC_GrindingBox_INIT_Btn;
        private bool _DiFC_GrindingBox_Stop_Btn;
        private bool _DiFC_CleanBox_Leak_Sensor1;
        private bool _DiFC_CleanBox_Leak_Sensor2;
        private bool _DiFC_CleanBox_Leak_Sensor3;
        private bool _DiFC_CleanBox_Fun_Alarm1;
        private bool _DiFC_CleanBox_Fun_Alarm2;
        private bool _DiFC_CleanBox_FFU_Alarm;

        /// <summary>
        /// The Z4Box fields are grouped together, in the same order as their properties.
        /// </summary>
        private bool _DiFC_Z4Box_CMP_Slurry_leak_sensor;
        private bool _DiFC_Z4Box_Fun_Alarm1;
        private bool _DiFC_Z4Box_Fun_Alarm2;

        /// <summary>
        /// The fields for the started flags declared under the Output Drops header begin here. They
        /// default to false like the rest.
        /// </summary>
        private bool _DiFC_GrindingBox_VacuumPump_MotorStarted;
        private bool _DiFC_GrindingBox_VacuumPump_MotorStoped;
        private bool _DiFC_GrindingBox_VacuumPump_Water_OnValve_Started;
        private bool _DiFC_GrindingBox_VacuumPump_Waterzz_OffValveStarted;
        private bool _DiFC_CleanBox_Clean_N2_Total_OnValve_Started;
        private bool _DiFC_CleanBox_Clean_N2_Total_OffValve_Started;
        private bool _DiFC_CleanBox_Brush1_N2_DIW_Switch_OnValveStarted;
        private bool _DiFC_CleanBox_Brush1_N2_DIW_Switch_OffValveStarted;
        private bool _DiFC_CleanBox_Clean_N2_Total_OnValveStarted;
        private bool _DiFC_CleanBox_Clean_N2_Total_OffValveStarted;
        private bool _DiFC_GrindBox_GrindingAir_SubAir_Switch_OnValveStarted;
        private bool _DiFC_GrindBox_GrindingAir_SubAir_Switch_OffValveStarted;
        private bool _DiFC_GrindBox_MainWater_SubWater_Switch_OnStarted;
        private bool _DiFC_GrindBox_MainWater_SubWater_Switch_Off_Started;
        private bool _DiFC_GrindBox_Main_CirculatingWater_ValveOn_Started;
        private bool _DiFC_GrindBox_Main_CirculatingWater_ValveOff_Started;
        private bool _DiFC_GrindBox_WheelCoolingAndZozzle_ValveOn_ValveStarted;
        private bool _DiFC_GrindBox_WheelCoolingAndZozzle_ValveOff_ValveStarted;
        private bool _DiFC_CleanBox_DIW_TotalWater_OnValveStarted;
        private bool _DiFC_CleanBox_DIW_TotalWater_OffValveStarted;

        /// <summary>
        /// The G6 started-flag fields sit apart from the G1 to G4 fields, matching where their
        /// properties are declared.
        /// </summary>
        private bool _DiGrindingCover_G6L_Close_ValveStarted;
        private bool _DiGrindingCover_G6L_Open_ValveStarted;
        private bool _DiGrindingCover_G6R_Close_ValveStarted;
        private bool _DiGrindingCover_G6R_Open_ValveStarted;

        // output drops
        private bool _doGrindingCover_G1R_Close_Valve;
        /// <summary>
        /// The command fields use a lowercase _do prefix, unlike the _Di input fields. This is a
        /// naming difference only.
        /// </summary>
        private bool _doGrindingCover_G1R_Open_Valve;
        private bool _doGrindingCover_G1L_Close_Valve;
        private bool _doGrindingCover_G1L_Open_Valve;

        private bool _doGrindingCover_G3R_Close_Valve;
        private bool _doGrindingCover_G3R_Open_Valve;
        private bool _doGrindingCover_G3L_Close_Valve;
        private bool _doGrindingCover_G3L_Open_Valve;

        private bool _doGrindingCover_G4R_Close_Valve;
        private bool _doGrindingCover_G4R_Open_Valve;
        private bool _doGrindingCover_G4L_Close_Valve;
        private bool _doGrindingCover_G4L_Open_Valve;

        private bool _doGrindingCover_G6R_Close_Valve;
        private bool _doGrindingCover_G6R_Open_Valve;
        private bool _doGrindingCover_G6L_Close_Valve;
        private bool _doGrindingCover_G6L_Open_Valve;
        // output drops
        private bool _doFC_GrindBox_VacuumPump_MotorStart;
        /// <summary>
        /// The remaining command fields follow, one per Do property, each defaulting to false.
        /// </summary>
        private bool _doFC_GrindBox_VacuumPump_MotorStop;
        private bool _doFC_GrindBox_VacuumPump_WaterValveOn;
        private bool _doFC_GrindBox_VacuumPump_WaterValveOff;
        private bool _doFC_GrindBox_Light_Red;
        private bool _doFC_GrindBox_Light_Yellow;
        private bool _doFC_GrindBox_Light_Green;
        private bool _doFC_GrindBox_Light_Bizzer;
        private bool _doFC_GrindBox_Initial_Btn_Light;
        private bool _doFC_GrindBox_Stop_Light;
        private bool _doFC_CleanBox_Clean_N2_Total_OnValve;
        private bool _doFC_CleanBox_Clean_N2_Total_OffValve;
        private bool _doFC_CleanBox_Brush1_N2_DIW_OnSwitchValve;
        private bool _doFC_CleanBox_Brush1_N2_DIW_OffSwitchValve;
        private bool _doFC_CleanBox_Brush2_N2_DIW_OnSwitchValve;
        private bool _doFC_CleanBox_Brush2_N2_DIW_OffSwitchValve;
        private bool _doFC_GrindBox_GrindingAir_SubAir_Switch_OnValve;
        private bool _doFC_GrindBox_GrindingAir_SubAir_Switch_OffValve;
        private bool _doFC_GrindBox_MainWater_OnValve;
        private bool _doFC_GrindBox_MainWater_OffValve;
        private bool _doFC_GrindBox_Main_CirculatingWater_ValveOn;
        private bool _doFC_GrindBox_Main_CirculatingWater_ValveOff;
        private bool _doFC_GrindBox_WheelCoolingAndZozzle_ValveOn;
        private bool _doFC_GrindBox_WheelCoolingAndZozzle_ValveOff;
        private bool _doFC_CleanBox_DIW_TotalWater_OnValve;
        private bool _doFC_CleanBox_DIW_TotalWater_OffValve;

        /// <summary>
        /// The emergency-stop field is declared after the command fields but backs a Di-named
        /// property.
        /// </summary>
        private bool _DiFC_System_Emergency_Stop_Alarm;

        /// <summary>
        /// The analog backing fields drop the Get suffix used by their properties. All start at
        /// 0.0.
        /// </summary>
        private double _AiMain_Air_Presure;
        private double _AiSUB_Air_Presure;
        private double _AiAdjust_Air_Pressure;
        private double _AiTotal_Water_Pressure;
        private double _AiMain_Vacumm_Pressure;
        private double _AiCleanBox_FC_Main_AirPressure;
        private double _AiCleanBox_FC_DIW_TotalPressure;
        private double _AiCleanBox_FC_Main_N2Pressure;
        private double _AiFC_GrindingBoxDuctBox_Pressure;
        #endregion

        public void Update(IDeviceData data)
        {

        }
    }
}
