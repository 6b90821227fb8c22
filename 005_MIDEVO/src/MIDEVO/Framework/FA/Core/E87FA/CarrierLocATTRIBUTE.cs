/*
 * Adds one attribute name, PartitionID, to the end of the list returned by base.Names, so the base
 * names stay first and keep their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    public class CarrierLocATTRIBUTE : ATTRIBUTE
    {
        public const string PartitionID = "PartitionID";

        public override List<string> Names
        {
            get
            {
                List<string> list = base.Names;
                list.InsertRange(list.Count, new string[] 
            {          
                PartitionID
            });
                return list;
            }
        }
    }

}
