/*
 * Declares the carrier attribute names as string constants whose values equal their own names, and
 * adds them to the base attribute name list through Names. FACarrier.UpdateCarrierAttrByService
 * compares incoming AttributeID text against these values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    public class CarrierATTRIBUTE : ATTRIBUTE
    {
        public const string Capacity = "Capacity";
        public const string CarrierIDStatus = "CarrierIDStatus";
        public const string CarrierAccessingStatus = "CarrierAccessingStatus";
        public const string ContentMap = "ContentMap";
        public const string LocationID = "LocationID";
        public const string SlotMap = "SlotMap";
        public const string SlotMapStatus = "SlotMapStatus";
        public const string SubstrateCount = "SubstrateCount";
        public const string Usage = "Usage";

        public override List<string> Names
        {
            get
            {
                List<string> list = base.Names;
                // Inserting at list.Count appends after the base names, so the base entries stay
                // first and these follow in declaration order.
                list.InsertRange(list.Count, new string[]
                {
                Capacity,
                CarrierIDStatus,
                CarrierAccessingStatus,
                ContentMap,
                LocationID,
                SlotMap,
                SlotMapStatus,
                SubstrateCount,
                Usage
                });
                return list;
            }
        }
    }
}
