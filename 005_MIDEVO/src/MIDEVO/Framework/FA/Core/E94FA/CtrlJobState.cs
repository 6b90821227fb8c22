namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.ComponentModel;

    /// <summary>
    /// Indicates the state of the current Control Job.
    /// </summary>
    [Description("Indicates the state of the current Control Job.")]
    public enum CtrlJobState
    {
        /// <summary>
        /// The Control Job is waiting in the queue.
        /// </summary>
        Queued = 0,

        /// <summary>
        /// The Control Job has been selected.
        /// </summary>
        Selected = 1,

        /// <summary>
        /// The Control Job is waiting for a start command.
        /// </summary>
        WaitingForStart = 2,

        /// <summary>
        /// The Control Job is executing.
        /// </summary>
        Executing = 3,

        /// <summary>
        /// The Control Job is paused.
        /// </summary>
        Paused = 4,

        /// <summary>
        /// The Control Job has completed.
        /// </summary>
        Completed = 5,

        /// <summary>
        /// No state.
        /// </summary>
        Nostate = 6,

        /// <summary>
        /// Unknown state.
        /// </summary>
        Unknown = 7
    }
}
