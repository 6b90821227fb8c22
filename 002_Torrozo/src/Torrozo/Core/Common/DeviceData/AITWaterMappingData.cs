/*
 * A serializable record of one slot's mapping result: its result text, the detected and base
 * readings, their difference and a thickness. Nothing here works out Diff from Detect and Base;
 * every value is stored as the caller sets it.
 */
using Torrozo.Core.RT.Device;
using System;
using Torrozo.Core.RT.IOCore;

using MIDEVO.Framework.Common.CommonData;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    [Serializable]
    [DataContract]
    public class AITWaterMappingData : MIDEVO.Framework.Common.CommonData.NotifiableItem, IDeviceData
    {
        [DataMember]
        public string Result { get; set; }
        [DataMember]
        public int Slot { get; set; }
        [DataMember]

        public float Detect { get; set; }
        [DataMember]

        public float Base { get; set; }
        [DataMember]
        public float Diff { get; set; }
        [DataMember]

        public float Thickness { get; set; }

        public AITWaterMappingData()
        {
        }

        public void Update(IDeviceData data)
        {
        }
    }
}
