/*
 * Carries a module's open and close flags for four L-prefixed and two R-prefixed doors as a
 * serializable object. It holds Di-prefixed valve-started and closed-position bools, then
 * Do-prefixed valve bools. All members are DataMember auto-properties, so serialization copies
 * them as stored, and the setters raise nothing through NotifiableItem.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Only DataMember properties enter the data contract, each under its property name in
    /// alphabetical order. Renaming one therefore stops earlier serialized data from filling it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITCleanCoverData : NotifiableItem, IDeviceData
    {
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// The Close and Open flags for one door are separate bools, and nothing keeps them
        /// exclusive, so both may be true at once.
        /// </summary>
        [DataMember]
        public bool DiLDoor1_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiLDoor1_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiLDoor2_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiLDoor2_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiLDoor3_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiLDoor3_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiLDoor4_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiLDoor4_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiRDoor1_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiRDoor1_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiRDoor2_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiRDoor2_Open_ValveStarted { get; set; }
        /// <summary>
        /// Each of the six doors has a Closed_Pos flag that is separate from its valve flags, and
        /// the class never derives one from the other.
        /// </summary>
        [DataMember]
        public bool DiLDoor1_Closed_Pos { get; set; }
        [DataMember]
        public bool DiLDoor2_Closed_Pos { get; set; }
        [DataMember]
        public bool DiLDoor3_Closed_Pos { get; set; }
        [DataMember]
        public bool DiLDoor4_Closed_Pos { get; set; }
        [DataMember]
        public bool DiRDoor1_Closed_Pos { get; set; }
        [DataMember]
        public bool DiRDoor2_Closed_Pos { get; set; }

        /// <summary>
        /// The Do-prefixed valve flags mirror the Di ones by name only. Changing one here does not
        /// update any Di-prefixed or Closed_Pos value.
        /// </summary>
        [DataMember]
        public bool DoLDoor1_Close_Valve { get; set; }
        [DataMember]
        public bool DoLDoor1_Open_Valve { get; set; }
        [DataMember]
        public bool DoLDoor2_Close_Valve { get; set; }
        [DataMember]
        public bool DoLDoor2_Open_Valve { get; set; }
        [DataMember]
        public bool DoLDoor3_Close_Valve { get; set; }
        [DataMember]
        public bool DoLDoor3_Open_Valve { get; set; }
        [DataMember]
        public bool DoLDoor4_Close_Valve { get; set; }
        [DataMember]
        public bool DoLDoor4_Open_Valve { get; set; }
        [DataMember]
        public bool DoRDoor1_Close_Valve { get; set; }
        [DataMember]
        public bool DoRDoor1_Open_Valve { get; set; }
        [DataMember]
        public bool DoRDoor2_Close_Valve { get; set; }
        [DataMember]
        public bool DoRDoor2_Open_Valve { get; set; }

        public void Update(IDeviceData data)
        {
        }
    }
}
