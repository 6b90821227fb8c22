namespace MIDEVO.Framework.FA.Core.E87FA
{
    using System.ComponentModel;

    /// <summary>
    /// Manditory.Acknowledgement of RemoteCommand.
    /// </summary>
    [Description("Acknowledgement of RemoteCommand.")]
    public enum RcmdAcknowledge
    {
        /// <summary>
        /// 0 : Ok, Returned if command completed successfully.Acknowledgement of RemoteCommand.
        /// </summary>
        Ok_All_Normal = 0,

        /// <summary>
        /// 1 : Invalid Command, Returned if HOST sends an undefined remote command.Acknowledgement of RemoteCommand.
        /// </summary>
        Invalid_command = 1,

        /// <summary>
        /// 2 : Cannot Do Now, Returned if the state of the EQUIPMENT prevents the command from being executed. Note: This status byte is not applicable to commands that manipulate a process jobs state model (e.g. PAUSE, RESUME, ABORT, or STOP)Acknowledgement of RemoteCommand.
        /// </summary>
        Cannot_perform_now = 2,

        /// <summary>
        /// 3 : Invalid Data or Argument, Returned if CPName(s) not found or the value(s) are out of range.
        ///     *Hold all intermediate and parameter related results in the 'remote command calls' issued to the EQUIPMENTAcknowledgement of RemoteCommand.
        /// </summary>
        Invalid_data_or_argument = 3,

        /// <summary>
        /// 4 : Acknowledge request will be performed with completion signaled later by an Event.Acknowledgement of RemoteCommand.
        /// </summary>
        Acknowledge_request_will_be_performed_with_completion_signaled_later_by_an_event = 4,

        /// <summary>
        /// 5 : Rejected, Already in Requested State, Equipment rejects Start if already active, Pause if already paused, Resume if already resumed, etc.Acknowledgement of RemoteCommand.
        /// </summary>
        Rejected_invalid_state = 5,

        /// <summary>
        /// 6 : Command does not conform to SML format or contains invalid parameters (with respect to data type, not range)Acknowledgement of RemoteCommand.
        /// </summary>
        Message_Incorrect = 6,

        /// <summary>
        /// Command Failed
        /// </summary>
        Command_Failed = 8,

        /// <summary>
        /// 9 : Command was rejected because there was no connection to the specified destination module.Acknowledgement of RemoteCommand.
        /// </summary>
        No_Connection = 9,

        /// <summary>
        /// 10 : Command was rejected because there was a memory error.Acknowledgement of RemoteCommand.
        /// </summary>
        Memory_Error = 10,

        /// <summary>
        /// 12 : The command was in wrong state.Acknowledgement of RemoteCommand.
        /// </summary>
        Wrong_State = 12,

        /// <summary>
        /// General System Error
        /// </summary>
        Genaral_System_Error = 48,

        /// <summary>
        /// Invalid Control State
        /// </summary>
        Invalid_Control_State = 64
    }
}
