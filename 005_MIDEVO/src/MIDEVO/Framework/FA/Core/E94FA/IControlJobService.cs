namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.ComponentModel;

    /// <summary>
    /// The interface of the Control Job Management.
    /// </summary>
    public interface IControlJobService
    {
        /// <summary>
        /// To start a ControlJob.
        /// </summary>
        /// <param name="CtrlJobID">Indicate which job</param>
        /// <param name="Status">Success or failure</param>
        [Description("To start a ControlJob.")]
        void CJStart([Description("Indicate which job")] string CtrlJobID, [Description("Success or failure")] out Status Status);

        /// <summary>
        /// To request a ControlJob to pause.
        /// </summary>
        /// <param name="CtrlJobID">Indicate which job</param>
        /// <param name="Status">Success or failure</param>
        [Description("To request a ControlJob to pause.")]
        void CJPause([Description("Indicate which job")] string CtrlJobID, [Description("Success or failure")] out Status Status);

        /// <summary>
        /// To request a PAUSED ControlJob to go to the EXECUTING state.
        /// </summary>
        /// <param name="CtrlJobID">Indicate which job</param>
        /// <param name="Status">Success or failure</param>
        [Description("To request a PAUSED ControlJob to go to the EXECUTING state.")]
        void CJResume([Description("Indicate which job")] string CtrlJobID, [Description("Success or failure")] out Status Status);

        /// <summary>
        /// To request a ControlJob to be removed from the queue.
        /// </summary>
        /// <param name="CtrlJobID">Indicate which job</param>
        /// <param name="Action">=TRUE: The Process Jobs remain after this Job is deleted; otherwise,  the Process Jobs are deleted.</param>
        /// <param name="Status">Success or failure</param>
        [Description("To request a ControlJob to be removed from the queue.")]
        void CJCancel([Description("Indicate which job")] string CtrlJobID, Action Action, [Description("Success or failure")] out Status Status);

        /// <summary>
        /// To request a ControlJob to be deselected; it will no longer be the next job to run.
        /// </summary>
        /// <param name="CtrlJobID">Indicate which job</param>
        /// <param name="Status">Success or failure</param>
        [Description("To request a ControlJob to be deselected; it will no longer be the next job to run.")]
        void CJDeselect([Description("Indicate which job")] string CtrlJobID, [Description("Success or failure")] out Status Status);

        /// <summary>
        /// To request a ControlJob to stop. Used to discontinue a job without risk to the material.
        /// </summary>
        /// <param name="CtrlJobID">Indicate which job</param>
        /// <param name="Action">Successful to save the job or otherwise</param>
        /// <param name="Status">Success or failure</param>
        [Description("To request a ControlJob to stop. Used to discontinue a job without risk to the material.")]
        void CJStop([Description("Indicate which job")] string CtrlJobID, Action Action, [Description("Success or failure")] out Status Status);

        /// <summary>
        /// To request a ControlJob to abort. Used to discontinue a job on equipment that may be malfunctioning.
        /// Material is at risk when this command is issued.
        /// </summary>
        /// <param name="CtrlJobID">Indicate which job</param>
        /// <param name="Action">Successful to save the job or otherwise</param>
        /// <param name="Status">Success or failure</param>
        [Description("To request a ControlJob to abort. Used to discontinue a job on equipment that may be malfunctioning. Material is at risk when this command is issued.")]
        void CJAbort([Description("Indicate which job")] string CtrlJobID, Action Action, [Description("Success or failure")] out Status Status);

        /// <summary>
        /// To request a particular ControlJob to be set as the next control job to be SELECT’ed.
        /// </summary>
        /// <param name="CtrlJobID">Indicate which job</param>
        /// <param name="Status">Success or failure</param>
        [Description("To request a particular ControlJob to be set as the next control job to be SELECT’ed.")]
        void CJHOQ([Description("Indicate which job")] string CtrlJobID, [Description("Success or failure")] out Status Status);
    }
}
