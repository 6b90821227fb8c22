/*
 * Pairs an error code with explanatory text; a default instance has null errorText.
 */
using MIDEVO.Framework.FA.Core.CommonTypes;
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E90FA
{
    [Description("Reports any errors found.")]
    public struct ErrorStatus
    {
        public ErrorCode errorCode;
        public string errorText;
    } 

}
