using System.Collections.Generic;
using System.ComponentModel;
using MIDEVO.Framework.FA.Core.CommonTypes;

namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary> Interface definition of SECS E94 status report call back. </summary>
    public interface IE94Callbacks
    {
        /// <summary>
        /// Inform: a Control Job will created.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job will created.")]
        int InformCtrlJobCreate(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been stopped.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been stopped.")]
        void InformCtrlJobStop(IControlJob job, CtrlJobState fromState);

        /// <summary>
        /// Inform: a Control Job is waiting for start.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job is waiting for start.")]
        int InformCtrlJobWait(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been cancelled.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been cancelled.")]
        void InformCtrlJobCancelled(IControlJob job);

        /// <summary>
        /// Inform: a Process Job has been done.
        /// </summary>
        [DescriptionAttribute("Inform: a Process Job has been done.")]
        void InformCtrlJobDone(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been resumed.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been resumed.")]
        int InformCtrlJobResume(IControlJob job);


        /// <summary>
        /// Inform: a Control Job has been paused.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been paused.")]
        int InformCtrlJobPause(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been chosen.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been chosen.")]
        CJSelectionState InformCtrlJobChosen(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been aborted.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been aborted.")]
        void InformCtrlJobAbort(IControlJob job, CtrlJobState fromState);

        /// <summary>
        /// Inform: a Control Job is in processing.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job is in processing.")]
        int InformCtrlJobProcess(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been selected.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been selected.")]
        void InformCtrlJobSelected(IControlJob job);


        /// <summary>
        /// Inform: a Control Job has been de-selected.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been de-selected.")]
        void InformCtrlJobDeSelected(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been deleted.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been deleted.")]
        int InformCtrlJobDelete(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been started.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been started.")]
        int InformCtrlJobStart(IControlJob job);

        /// <summary>
        /// Inform: a Control Job has been put to the head of queue.
        /// </summary>
        [DescriptionAttribute("Inform: a Control Job has been put to the head of queue.")]
        void InformCtrlJobHOQ(IControlJob job);

        /// <summary>
        /// Inform: a list of Control Jobs which are in the state of queue.
        /// </summary>
        [DescriptionAttribute("Inform: a list of Control Jobs which are in the state of queue.")]
        void InformCtrlJobInQueued(LinkedList<string> jobs);
    }
}
