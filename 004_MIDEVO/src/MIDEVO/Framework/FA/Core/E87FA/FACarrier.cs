/*
 * Holds one carrier's E87 attributes as settable properties, with defaults for a carrier not yet
 * identified or mapped: ID not read, slot map not read, not accessed, and capacity and substrate
 * count both 25. Strings start empty and lists start as new empty lists, so no property starts
 * null. ContentMap pairs a lot ID with a substrate ID for Content_Map.
 */
using System;
using System.Collections.Generic;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    public class FACarrier
    {
        public bool CarrierCancelled { get; set; }

        public string ObjectType { get; set; } = "carrier";

        public string ObjID { get; set; } = string.Empty;

        public UInt32 Capacity { get; set; } = 25;

        public FACore.E87FA.CarrierIDStatus CarrierID_Satus { get; set; } = FACore.E87FA.CarrierIDStatus.ID_NOT_READ;

        public FACore.E87FA.CarrierAccessingStatus Carrier_ACCESS_Status { get; set; } = FACore.E87FA.CarrierAccessingStatus.NOT_ACCESSED;

        public List<ContentMap> Content_Map { get; set; } = new List<ContentMap>();

        public string Location_ID { get; set; }= string.Empty;

        public List<FACore.E87FA.SlotSubstrateStatus> SlotMap { get; set; } = new List<FACore.E87FA.SlotSubstrateStatus>();

        public FACore.E87FA.SlotMapStatus SlotMap_Status { get; set; } = FACore.E87FA.SlotMapStatus.SLOT_MAP_NOT_READ;

        public UInt32 Substrate_Count { get; set; } = 25;

        public string Usage { get; set; } = string.Empty;
    }

    /// <summary>
    /// A default ContentMap has both IDs null; the constructor sets both.
    /// </summary>
    public struct ContentMap
    {
        public ContentMap(string LID, string SID)
        {
            LotID = LID;
            SubstrateID = SID;
        }
        public string LotID;
        public string SubstrateID;

    }


}
