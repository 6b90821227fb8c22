/*
 * Holds one snapshot of a module's signal values as a flat set of public properties, which any
 * code can read or assign with no checks. The values are digital inputs, digital outputs, analog
 * inputs and analog outputs, tagged by the Module string. For each of the four axis groups (Arm,
 * Brush, Clamp, Oscillate) the same signal set repeats under a different infix. There is no
 * ordering between members and no rule across them. Update ignores its argument, so values change
 * only through the property setters.
 */
using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// DataContractSerializer writes only members marked [DataMember], and here every property has
    /// it. A property added without the attribute would silently be left out of the serialized
    /// data. No Name is given on any DataMember, so each property name is also its wire name.
    /// Renaming a property changes the contract that the other side must match.
    /// </summary>
    [DataContract]
    [Serializable]
    public class AITBacksideBrushData : NotifiableItem, IDeviceData
    {
        #region DI
        /// <summary>
        /// Names which module the snapshot belongs to. It is the only reference-type member, so it
        /// starts as null, while every flag starts false and every analog value starts at 0 until
        /// assigned.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// The flags from here up to the DO region are inputs reported by the equipment. Each is a
        /// plain auto-property that is set independently, with no defaulting or validation.
        /// </summary>
        [DataMember]
        public bool DiBB_Brush_DIW_Flow_ALRM { get; set; }
        [DataMember]
        public bool DiBB_Wafer_Left_Clamp_Closed { get; set; }
        /// <summary>
        /// Opened and Closed are separate properties for each clamp side. Nothing here keeps them
        /// exclusive, so both can be true or both false at once, and readers must decide how to
        /// treat such combinations.
        /// </summary>
        [DataMember]
        public bool DiBB_Wafer_Left_Clamp_Opened { get; set; }
        [DataMember]
        public bool DiBB_Wafer_Right_Clamp_Closed { get; set; }
        [DataMember]
        public bool DiBB_Wafer_Right_Clamp_Opened { get; set; }
        [DataMember]
        public bool DiBB_Brush_AT_UpPOS { get; set; }
        [DataMember]
        public bool DiBB_Brush_AT_DownPOS { get; set; }
        [DataMember]
        public bool DiBB_Brush_Rotation_counting { get; set; }
        /// <summary>
        /// The four numbered inspect flags are independent booleans. No property combines them, so
        /// any aggregate such as "all four set" has to be computed by the reader.
        /// </summary>
        [DataMember]
        public bool DiBB_Rotation_Synchro_inspect_1 { get; set; }
        [DataMember]
        public bool DiBB_Rotation_Synchro_inspect_2 { get; set; }
        [DataMember]
        public bool DiBB_Rotation_Synchro_inspect_3 { get; set; }
        [DataMember]
        public bool DiBB_Rotation_Synchro_inspect_4 { get; set; }
        [DataMember]
        public bool DiBB_Wafer_Exists { get; set; }
        [DataMember]
        public bool DiBB_Chamber_Full_ALRM { get; set; }
        [DataMember]
        public bool DiBB_Parge_CDA_Flow_ALRM { get; set; }
        #region Arm
        /// <summary>
        /// The Arm region's ten status flags (teach position, home, init, direction, enable state,
        /// moving, limits) are repeated under the B, C and OF infixes below. A change to one axis
        /// group's signal set should be mirrored in the others to keep the groups alike.
        /// </summary>
        [DataMember]
        public bool DiBC_A_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiBC_A_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiBC_A_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiBC_A_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiBC_A_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiBC_A_DISABLED { get; set; }
        [DataMember]
        public bool DiBC_A_ENABLED { get; set; }
        [DataMember]
        public bool DiBC_A_MOVING { get; set; }
        [DataMember]
        public bool DiBC_A_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiBC_A_POS_LIMIT { get; set; }
        #endregion
        #region Brush
        /// <summary>
        /// Same ten status flags as the A group, for the B infix.
        /// </summary>
        [DataMember]
        public bool DiBC_B_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiBC_B_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiBC_B_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiBC_B_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiBC_B_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiBC_B_DISABLED { get; set; }
        [DataMember]
        public bool DiBC_B_ENABLED { get; set; }
        [DataMember]
        public bool DiBC_B_MOVING { get; set; }
        [DataMember]
        public bool DiBC_B_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiBC_B_POS_LIMIT { get; set; }
        #endregion
        #region Clamp
        /// <summary>
        /// Same ten status flags as the A group, for the C infix.
        /// </summary>
        [DataMember]
        public bool DiBC_C_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiBC_C_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiBC_C_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiBC_C_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiBC_C_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiBC_C_DISABLED { get; set; }
        [DataMember]
        public bool DiBC_C_ENABLED { get; set; }
        [DataMember]
        public bool DiBC_C_MOVING { get; set; }
        [DataMember]
        public bool DiBC_C_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiBC_C_POS_LIMIT { get; set; }
        #endregion
        #region Oscillate
        /// <summary>
        /// Same ten status flags as the A group, for the OF infix.
        /// </summary>
        [DataMember]
        public bool DiBC_OF_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiBC_OF_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiBC_OF_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiBC_OF_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiBC_OF_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiBC_OF_DISABLED { get; set; }
        [DataMember]
        public bool DiBC_OF_ENABLED { get; set; }
        [DataMember]
        public bool DiBC_OF_MOVING { get; set; }
        [DataMember]
        public bool DiBC_OF_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiBC_OF_POS_LIMIT { get; set; }
        #endregion
        #region Axis
        /// <summary>
        /// The two coupling flags pair B and C each with A. No flag couples OF to A. They are the
        /// input side of the coupling commands in the DO region.
        /// </summary>
        [DataMember]
        public bool DiBC_B_A_Coupled { get; set; }
        [DataMember]
        public bool DiBC_C_A_Coupled { get; set; }
        #endregion
        #endregion
        #region DO
        /// <summary>
        /// Outputs come as separate ON/OFF or Open/Close properties rather than one boolean per
        /// actuator. Setting one member of a pair does not clear the other, so a writer has to
        /// manage both.
        /// </summary>
        [DataMember]
        public bool DoBB_Air_ValveON { get; set; }
        [DataMember]
        public bool DoBB_Air_ValveOFF { get; set; }
        [DataMember]
        public bool DoBB_Brush_DIW_ValveON { get; set; }
        [DataMember]
        public bool DoBB_Brush_DIW_ValveOFF { get; set; }
        [DataMember]
        public bool DoBB_Brush_Up { get; set; }
        [DataMember]
        public bool DoBB_Brush_Down { get; set; }
        /// <summary>
        /// The clamp outputs are numbered 1 and 2, while the matching inputs above are named Left
        /// and Right. Nothing in this type maps one naming onto the other.
        /// </summary>
        [DataMember]
        public bool DoBB_Wafer_Clamp1_Open { get; set; }
        [DataMember]
        public bool DoBB_Wafer_Clamp1_Close { get; set; }
        [DataMember]
        public bool DoBB_Wafer_Clamp2_Open { get; set; }
        [DataMember]
        public bool DoBB_Wafer_Clamp2_Close { get; set; }
        #region Arm
        /// <summary>
        /// The Arm region holds eleven command flags. These include separate VEL and JOG pairs for
        /// each direction, plus STOP and ALRM_RESET, and the same eleven repeat for B, C and OF.
        /// </summary>
        [DataMember]
        public bool DoBC_A_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoBC_A_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoBC_A_DISABLE { get; set; }
        [DataMember]
        public bool DoBC_A_ENABLE { get; set; }
        [DataMember]
        public bool DoBC_A_HOME_START { get; set; }
        [DataMember]
        public bool DoBC_A_INIT_START { get; set; }
        /// <summary>
        /// The VEL direction flags sit next to the JOG flags. The matching speed and step values
        /// are VEL_SET and JOG_DISTANCE_SET in the AO region of the same axis group.
        /// </summary>
        [DataMember]
        public bool DoBC_A_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoBC_A_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoBC_A_STOP { get; set; }
        [DataMember]
        public bool DoBC_A_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoBC_A_JOG_FRWD { get; set; }
        #endregion
        #region Brush
        /// <summary>
        /// Same eleven commands as the A group, for the B infix.
        /// </summary>
        [DataMember]
        public bool DoBC_B_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoBC_B_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoBC_B_DISABLE { get; set; }
        [DataMember]
        public bool DoBC_B_ENABLE { get; set; }
        [DataMember]
        public bool DoBC_B_HOME_START { get; set; }
        [DataMember]
        public bool DoBC_B_INIT_START { get; set; }
        [DataMember]
        public bool DoBC_B_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoBC_B_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoBC_B_STOP { get; set; }
        [DataMember]
        public bool DoBC_B_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoBC_B_JOG_FRWD { get; set; }
        #endregion
        #region Clamp
        /// <summary>
        /// Same eleven commands as the A group, for the C infix.
        /// </summary>
        [DataMember]
        public bool DoBC_C_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoBC_C_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoBC_C_DISABLE { get; set; }
        [DataMember]
        public bool DoBC_C_ENABLE { get; set; }
        [DataMember]
        public bool DoBC_C_HOME_START { get; set; }
        [DataMember]
        public bool DoBC_C_INIT_START { get; set; }
        [DataMember]
        public bool DoBC_C_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoBC_C_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoBC_C_STOP { get; set; }
        [DataMember]
        public bool DoBC_C_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoBC_C_JOG_FRWD { get; set; }
        #endregion
        #region Oscillate
        /// <summary>
        /// Same eleven commands as the A group, for the OF infix.
        /// </summary>
        [DataMember]
        public bool DoBC_OF_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoBC_OF_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoBC_OF_DISABLE { get; set; }
        [DataMember]
        public bool DoBC_OF_ENABLE { get; set; }
        [DataMember]
        public bool DoBC_OF_HOME_START { get; set; }
        [DataMember]
        public bool DoBC_OF_INIT_START { get; set; }
        [DataMember]
        public bool DoBC_OF_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoBC_OF_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoBC_OF_STOP { get; set; }
        [DataMember]
        public bool DoBC_OF_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoBC_OF_JOG_FRWD { get; set; }
        #endregion
        #region Axis Couple
        /// <summary>
        /// Each coupling gets an in and an out command, and both can be true together. Only B–A and
        /// C–A exist, matching the two Coupled inputs.
        /// </summary>
        [DataMember]
        public bool DoBC_B_A_Couplin { get; set; }
        [DataMember]
        public bool DoBC_B_A_Couplout { get; set; }
        [DataMember]
        public bool DoBC_C_A_Couplin { get; set; }
        [DataMember]
        public bool DoBC_C_A_Couplout { get; set; }
        #endregion
        #endregion
        #region AI
        #region Arm
        /// <summary>
        /// Every analog input is a double, including the ALRM_CODE and ERROR_CODE members. A
        /// consumer that compares them with integer codes has to convert them, and a default of 0
        /// cannot be told apart from a reported 0.
        /// </summary>
        [DataMember]
        public double AiBC_A_ALRM_CODE { get; set; }
        [DataMember]
        public double AiBC_A_ERROR_CODE { get; set; }
        /// <summary>
        /// Each axis group reports the same five values: alarm code, error code, position, torque
        /// and velocity.
        /// </summary>
        [DataMember]
        public double AiBC_A_POS { get; set; }
        [DataMember]
        public double AiBC_A_TRQ { get; set; }
        [DataMember]
        public double AiBC_A_VEL { get; set; }
        #endregion
        #region Brush
        [DataMember]
        public double AiBC_B_ALRM_CODE { get; set; }
        [DataMember]
        public double AiBC_B_ERROR_CODE { get; set; }
        [DataMember]
        public double AiBC_B_POS { get; set; }
        [DataMember]
        public double AiBC_B_TRQ { get; set; }
        [DataMember]
        public double AiBC_B_VEL { get; set; }
        #endregion
        #region Clamp
        [DataMember]
        public double AiBC_C_ALRM_CODE { get; set; }
        [DataMember]
        public double AiBC_C_ERROR_CODE { get; set; }
        [DataMember]
        public double AiBC_C_POS { get; set; }
        [DataMember]
        public double AiBC_C_TRQ { get; set; }
        [DataMember]
        public double AiBC_C_VEL { get; set; }
        #endregion
        #region Oscillate
        [DataMember]
        public double AiBC_OF_ALRM_CODE { get; set; }
        [DataMember]
        public double AiBC_OF_ERROR_CODE { get; set; }
        [DataMember]
        public double AiBC_OF_POS { get; set; }
        [DataMember]
        public double AiBC_OF_TRQ { get; set; }
        [DataMember]
        public double AiBC_OF_VEL { get; set; }
        #endregion
        #endregion
        #region AO
        #region Arm
        /// <summary>
        /// The analog outputs hold setpoints for each axis group: acceleration, deceleration,
        /// target position, velocity and jog distance. None of them are range-checked here.
        /// </summary>
        [DataMember]
        public double AoBC_A_ACC_SET { get; set; }
        [DataMember]
        public double AoBC_A_DEC_SET { get; set; }
        [DataMember]
        public double AoBC_A_POS_SET { get; set; }
        [DataMember]
        public double AoBC_A_VEL_SET { get; set; }
        /// <summary>
        /// JOG_DISTANCE_SET is the only analog output tied to a JOG command. POS_SET sits alongside
        /// the TO_TEACHPOS and VEL commands in the same axis group.
        /// </summary>
        [DataMember]
        public double AoBC_A_JOG_DISTANCE_SET { get; set; }
        #endregion
        #region Brush
        [DataMember]
        public double AoBC_B_ACC_SET { get; set; }
        [DataMember]
        public double AoBC_B_DEC_SET { get; set; }
        [DataMember]
        public double AoBC_B_POS_SET { get; set; }
        [DataMember]
        public double AoBC_B_VEL_SET { get; set; }
        [DataMember]
        public double AoBC_B_JOG_DISTANCE_SET { get; set; }
        #endregion
        #region Clamp
        [DataMember]
        public double AoBC_C_ACC_SET { get; set; }
        [DataMember]
        public double AoBC_C_DEC_SET { get; set; }
        [DataMember]
        public double AoBC_C_POS_SET { get; set; }
        [DataMember]
        public double AoBC_C_VEL_SET { get; set; }
        [DataMember]
        public double AoBC_C_JOG_DISTANCE_SET { get; set; }
        #endregion
        #region Oscillate
        [DataMember]
        public double AoBC_OF_ACC_SET { get; set; }
        [DataMember]
        public double AoBC_OF_DEC_SET { get; set; }
        [DataMember]
        public double AoBC_OF_POS_SET { get; set; }
        [DataMember]
        public double AoBC_OF_VEL_SET { get; set; }
        [DataMember]
        public double AoBC_OF_JOG_DISTANCE_SET { get; set; }
        #endregion
        #endregion

        /// <summary>
        /// The IDeviceData member returns at once without reading data. Calling it leaves every
        /// property as it was, whatever the argument, including null.
        /// </summary>
        public void Update(IDeviceData data)
        {
            return;
        }
    }
}
