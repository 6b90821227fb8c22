/*
 * Carries the state of an APC valve/pressure controller between processes as a data contract:
 * static setup (names, units, full-scale values, type), live feedback and setpoints, mode codes,
 * and tables held as strings. The integer mode fields hold APCModeControl values, and two
 * read-only properties turn them into display labels on each read. Under DataContract, only
 * members marked [DataMember] are serialized, so the two text properties are never sent and are
 * recomputed from the mode codes on the receiving side.
 */
using Torrozo.Core.RT.Device;
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    [Serializable]
    [DataContract]
    public class AITAPCData : MIDEVO.Framework.Common.CommonData.NotifiableItem, IDeviceData
    {
        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string DeviceSchematicId { get; set; }

        [DataMember]
        public string UnitPosition { get; set; }

        [DataMember]
        public string UnitPressure { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public double MaxValuePosition { get; set; }

        [DataMember]
        public double MaxValuePressure { get; set; }

        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Holds an APCModeControl value stored as int, so any integer is accepted;
        /// TextModeFeedback turns it into a label.
        /// </summary>
        [DataMember]
        public int ModeFeedback { get; set; }


        [DataMember]
        public int ModeSetPoint { get; set; }

        /// <summary>
        /// Maps ModeSetPoint to a label by comparing it with eight APCModeControl members; any
        /// other value falls through to "Idle". For example, a ModeSetPoint equal to
        /// (int)APCModeControl.Hold gives "Hold".
        /// </summary>
        public string TextModeSetPoint
        {
            get
            {
                switch (ModeSetPoint)
                {
                    case (int)APCModeControl.PresetValve:
                        return "Valve Angle";
                    case (int)APCModeControl.Press1:
                        return "Press";
                    case (int)APCModeControl.Press2:
                        return "Press2";
                    case (int)APCModeControl.FullOpenValve:
                        return "Full Open";
                    case (int)APCModeControl.FullCloseValve:
                        return "Full Close";
                    case (int)APCModeControl.SlowVac:
                        return "Slow Vac";
                    case (int)APCModeControl.Hold:
                        return "Hold";
                    case (int)APCModeControl.Homing:
                        return "Homing";
                }
                return "Idle";
            }
        }

        /// <summary>
        /// Uses the same table as TextModeSetPoint but reads ModeFeedback; a new APCModeControl
        /// member must be added to both switches, or it shows as "Idle" in one of them.
        /// </summary>
        public string TextModeFeedback
        {
            get
            {
                switch (ModeFeedback)
                {
                    case (int)APCModeControl.PresetValve:
                        return "Valve Angle";
                    case (int)APCModeControl.Press1:
                        return "Press";
                    case (int)APCModeControl.Press2:
                        return "Press2";
                    case (int)APCModeControl.FullOpenValve:
                        return "Full Open";
                    case (int)APCModeControl.FullCloseValve:
                        return "Full Close";
                    case (int)APCModeControl.SlowVac:
                        return "Slow Vac";
                    case (int)APCModeControl.Hold:
                        return "Hold";
                    case (int)APCModeControl.Homing:
                        return "Homing";
                }
                return "Idle";
            }
        }

        /// <summary>
        /// Feedback and setpoint values are stored as given; nothing here clamps them to
        /// MaxValuePosition or MaxValuePressure.
        /// </summary>
        [DataMember]
        public float PositionFeedback { get; set; }

        [DataMember]
        public float PressureFeedback { get; set; }

        [DataMember]
        public float Pressure1Feedback { get; set; }

        [DataMember]
        public float Pressure2Feedback { get; set; }

        [DataMember]
        public float PressureSetPoint { get; set; }

        [DataMember]
        public float PositionSetPoint { get; set; }

        [DataMember]
        public float SlowRateSetPoint { get; set; }

        [DataMember]
        public float SlowTargetPressureSetPoint { get; set; }

        [DataMember]
        public int State { get; set; }

        [DataMember]
        public int HomingStatus { get; set; }

        [DataMember]
        public int SelectedControllerFeedback { get; set; }

        [DataMember]
        public int SelectedControllerSetPoint { get; set; }

        [DataMember]
        public string PIDTable { get; set; }

        [DataMember]
        public string AlarmWatchTable { get; set; }

        [DataMember]
        public float SetPoint { get; set; }

        [DataMember]
        public string CommandSetPoint { get; set; }

        [DataMember]
        public string LowPressWaitSetPoint { get; set; }

        [DataMember]
        public string HardError { get; set; }

        [DataMember]
        public string HomeStatusDisplay { get; set; }

        /// <summary>
        /// Sets the defaults: position in "%" up to 100 and pressure in "mTorr" up to 1000.
        /// DataContractSerializer does not run constructors, so a deserialized instance gets these
        /// values only if they were sent.
        /// </summary>
        public AITAPCData()
        {
            DisplayName = "Undefined";
            UnitPosition = "%";
            UnitPressure = "mTorr";
            Type = "TV";
            MaxValuePosition = 100;
            MaxValuePressure = 1000;
        }

        public void Update(IDeviceData data)
        {
        }
    }
}
