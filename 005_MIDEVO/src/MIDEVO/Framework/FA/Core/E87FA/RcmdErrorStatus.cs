namespace MIDEVO.Framework.FA.Core.E87FA
{
    using MIDEVO.Framework.FA.Core.CommonTypes;

    /// <summary>
    /// When ExecCmdppExec receives a remote command, it is sent to the Task Manager to be executed.
    /// When the Task Manager determines whether the Remote Command can be executed, an error Status Byte in this structure is sent to ExecCmdppExec.
    /// </summary>
    public struct RcmdErrorStatus
    {
        /// <summary>
        /// Manditory.The remote command status.
        /// </summary>
        public RcmdErrorCode errorCode;

        /// <summary>
        /// The error message if one is available.Contains a description of the error if the Status Byte does not equate to the value 0 from the Remote Command Status Byte table.
        /// </summary>
        public string errorText;
    }
}
