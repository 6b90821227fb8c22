namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.ComponentModel;
    using MIDEVO.Framework.FA.Core.CommonTypes;

    /// <summary>
    /// The error info, the parameter may be null or excluded on a SUCCESS.
    /// </summary>
    [Description("The error info, the parameter may be null or excluded on a SUCCESS.")]
    public struct ErrorInfo
    {
        /// <summary>
        /// Optional.Manditory.The ErrorCode of ErrorInfo
        /// </summary>
        public ErrorCode ErrorCode;

        /// <summary>
        /// The ErrorText of ErrorInfo
        /// </summary>
        public string ErrorText;
    }
}
