/*
 * Serializable record of one wafer's Guid together with its source and destination, each given as
 * an integer location and a slot number. Every field is a DataMember with a public setter, and the
 * only constructor takes all five values.
 */
using Torrozo.Core.Common;
using Torrozo.Core.RT.Tolerance;
using Torrozo.Core.UI.ControlDataContext;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.Routine;
using System;
using System.Runtime.Serialization;
using Torrozo.Core.RT.DBCore;
using System.Xml.Serialization;
using Venus_Core;

namespace Torrozo.Core.Common
{
    /// <summary>
    /// wafer 信息
    /// </summary>
    [Serializable]
    [DataContract]
    public class DulicatedWaferInfo
    {
        [DataMember]
        public Guid waferId { get; set; }
        [DataMember]
        public int source { get; set; }

        [DataMember]
        public int sourceSlot { get; set; }

        [DataMember]
        public int destination { get; set; }

        [DataMember]
        public int destSlot { get; set; }

        /// <summary>
        /// Parameters map in order: Source to source, SrcSlot to sourceSlot, Destination to
        /// destination and DestSlot to destSlot.
        /// </summary>
        public DulicatedWaferInfo(Guid id, int Source, int SrcSlot, int Destination, int DestSlot)
        {
            waferId = id;
            source = Source;
            sourceSlot = SrcSlot;
            destination = Destination;
            destSlot = DestSlot;
        }


    }


}
