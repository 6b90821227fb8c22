/*
 * Settable property bag describing one wafer type, with no logic of its own. Each string property
 * starts as null and each bool as false until a caller assigns it.
 */
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Common;
using Torrozo.Common.Util;

namespace Torrozo.Core.Common
{
    public class WaferTypeInfo
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        public bool AccFilmThick { get; set; }

        public string AlternativeWaferType { get; set; }

        public bool IsReturnWafer { get; set; }

        public string ReturnWaferType { get; set; }

        public string ShowColor { get; set; }

        public bool CanProcessContinuously { get; set; }

        public bool IsDummy { get; set; }
    }
}
