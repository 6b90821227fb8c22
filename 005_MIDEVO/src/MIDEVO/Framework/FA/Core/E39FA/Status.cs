using System.ComponentModel;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// This struct shares its name with E40FA.Status, so files that import both namespaces must
    /// qualify it.
    /// </summary>
    [Description("Error information.")]
    public struct Status
    {
        /// <summary>
        /// numerical error code.
        /// </summary>
        [Description("A numerical error code.")]
        public ErrorCode ErrorCode;

        /// <summary>
        /// error text in printable character string format.
        /// </summary>
        [Description("Human readable error description.")]
        public string ErrorText;
    }
}
