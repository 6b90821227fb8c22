/*
 * Holds the ObjID and ObjType attribute key names; Names returns a new list of both on each call.
 */
using System.Collections.Generic;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    public class ATTRIBUTE
    {
         public const string ObjID = "ObjID";
        public const string ObjType = "ObjType";

        public virtual List<string> Names
        {
            get { return new List<string> { ObjID, ObjType }; }
        }

    }
}
