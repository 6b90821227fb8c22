/*
 * Pairs an ErrorCode with text; a default instance reads as No_error.
 */
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E87FA
{
    public struct ErrorStatus
    {
        public ErrorCode errorCode;
        public string errorText;
    }
}
