using Torrozo.Common.Util;
using MIDEVO.Framework.Common.Communications;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.DataCenter;
using MIDEVO.Framework.Common.Device.Bases;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.IOCore;
using MIDEVO.Framework.Common.OperationCenter;
using MIDEVO.Framework.Common.Utilities;
using SicModbusCfg.Plugins;

namespace MIDEVO.Framework.Common.Device.Bases
{
    /// <summary>
    /// Abstract base for turbo pumps; it adds nothing to PumpBase beyond the type itself.
    /// </summary>
    public abstract class TurboPump : PumpBase
    {
        protected TurboPump() { }
    }
}
