/*
 * Gives the E94 control job messages short names that can be posted as plain ints. Each value is
 * the enum member cast to int, so a renumbered enum carries through after rebuilding.
 */
namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// The control job requests, as the messages of E94_ControlJobStateMachine.ControlJobMsg.
    /// </summary>
    public static class MessageName
    {
        /// <summary>
        /// Being const, these values are copied into every assembly that uses them, so a change to
        /// the enum needs those assemblies rebuilt too.
        /// </summary>
        public const int OBJECT_SELECTED = (int)E94_ControlJobStateMachine.ControlJobMsg.ProcessResourceReady;
        public const int DESELECTED = (int)E94_ControlJobStateMachine.ControlJobMsg.DeSelectedRequest;
        public const int ALL_MATERIAL_ARRIVED = (int)E94_ControlJobStateMachine.ControlJobMsg.MaterialArrived;
        /// <summary>
        /// WAITING_FOR_START and PREPARED are the Selected substates' messages, not requests from
        /// the host.
        /// </summary>
        public const int WAITING_FOR_START = (int)E94_ControlJobStateMachine.ControlJobMsg.Selected_WFS;
        public const int PREPARED = (int)E94_ControlJobStateMachine.ControlJobMsg.Selected_Executing;
        public const int START = (int)E94_ControlJobStateMachine.ControlJobMsg.StartJobRequest;
        public const int PAUSE = (int)E94_ControlJobStateMachine.ControlJobMsg.PauseJobRequest;
        public const int RESUME = (int)E94_ControlJobStateMachine.ControlJobMsg.ResumeJobRequest;
        public const int COMPLETED = (int)E94_ControlJobStateMachine.ControlJobMsg.ProcessCompleted;
        public const int CANCEL = (int)E94_ControlJobStateMachine.ControlJobMsg.CancelJobRequest;
        /// <summary>
        /// STOP and ABORT post different messages, so a stop and an abort can be told apart by the
        /// state machine.
        /// </summary>
        public const int STOP = (int)E94_ControlJobStateMachine.ControlJobMsg.StopJobRequest;
        public const int ABORT = (int)E94_ControlJobStateMachine.ControlJobMsg.AbortJobRequest;
    }
}
