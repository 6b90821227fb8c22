/*
 * Carries an error code and text; by default, errorCode is No_error and errorText is null.
 */
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E40FA
{
    [Description("Reports any errors found.")]
    public struct Status
    {
        public ErrorCode errorCode;
        public string errorText;
    }
}
