namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// CtrlJob Call Back defination.
    /// </summary>
    public interface IE94CtrJobCallBack
    {
        /// <summary>
        /// Inform a Control Job will created.
        /// </summary>
        /// <param name="job">The Control Job will created.</param>
        /// <returns>Error code.</returns>
        [Description("Inform: a Control Job will created.")]
        int InformCtrlJobCreate(IE94ControlJob job);

        /// <summary>
        /// Inform a Control Job has been stopped/aborted.
        /// </summary>
        /// <param name="job">The Control Job ID has been stopped.</param>
        /// <param name="state">The state of the Control Job.</param>
        [Description("Inform: a Control Job has been stopped.")]
        void InformCtrlJobStateChange(IE94ControlJob job, CtrlJobState state);

        /// <summary>
        /// Inform a Control Job has been put to the head of queue.
        /// </summary>
        /// <param name="job">The Control Job ID.</param>
        [Description("Inform: a Control Job has been put to the head of queue.")]
        void InformCtrlJobHOQ(IE94ControlJob job);

        /// <summary>
        /// Inform The PRJob ID which are in the state of queue.
        /// </summary>
        /// <param name="jobs">Job ID sequence.</param>
        [Description("Inform: a list of Control Jobs which are in the state of queue.")]
        void InformCtrlJobInQueued(LinkedList<string> jobs);
    }
}
