/*
 * Declares an abstract subtype of PumpBase that adds no members, only a protected parameterless
 * constructor for derived classes.
 */
using Torrozo.Common.Util;
using MIDEVO.Framework.Common.Communications;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.Device.Bases;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.Utilities;

namespace MIDEVO.Framework.Common.Device.Bases
{
    public abstract class TurboPump : PumpBase
    {
        protected TurboPump() { }
    }
}
