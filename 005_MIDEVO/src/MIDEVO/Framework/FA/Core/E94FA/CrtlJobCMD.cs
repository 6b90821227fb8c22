namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// The job commands.
    /// </summary>
    public enum CrtlJobCMD
    {
        /// <summary>
        /// Starts the Control Job.
        /// </summary>
        CJStart = 1,

        /// <summary>
        /// Pauses the Control Job.
        /// </summary>
        CJPause = 2,

        /// <summary>
        /// Resumes a paused Control Job.
        /// </summary>
        CJResume = 3,

        /// <summary>
        /// Removes the Control Job from the queue.
        /// </summary>
        CJCancel = 4,

        /// <summary>
        /// Deselects the Control Job.
        /// </summary>
        CJDeselect = 5,

        /// <summary>
        /// Stops the Control Job.
        /// </summary>
        CJStop = 6,

        /// <summary>
        /// Aborts the Control Job.
        /// </summary>
        CJAbort = 7,

        /// <summary>
        /// Moves the Control Job to the head of the queue.
        /// </summary>
        CJHOQ = 8
    }
}
