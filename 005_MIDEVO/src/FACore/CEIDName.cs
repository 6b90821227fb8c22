/*
 * Holds only const strings, so each value is copied into the code that uses it at compile time,
 * and a changed value reaches another assembly only after that assembly is rebuilt.
 */
namespace FACore
{
    /// <summary>
    /// Names of the process job (PJ_) and control job (CJ_) collection events; each value equals
    /// its field name.
    /// </summary>
    public static class CEIDName
    {
        public const string PJ_CREATED = "PJ_CREATED";
        public const string PJ_SETTINGUP = "PJ_SETTINGUP";
        public const string PJ_WAITINGFORSTART = "PJ_WAITINGFORSTART";
        /// <summary>
        /// The numeric suffix is the only difference between PJ_PROCESSING_4 and PJ_PROCESSING_5,
        /// so they are distinct event names and a caller must pick one; the STOPPING, ABORTING and
        /// CJ_EXECUTING groups work the same way.
        /// </summary>
        public const string PJ_PROCESSING_4 = "PJ_PROCESSING_4";
        public const string PJ_PROCESSING_5 = "PJ_PROCESSING_5";
        public const string PJ_PRCOMPLETED = "PJ_PRCOMPLETED";
        public const string PJ_COMPLETED = "PJ_COMPLETED";
        public const string PJ_PAUSING = "PJ_PAUSING";
        public const string PJ_PAUSED = "PJ_PAUSED";
        public const string PJ_RESUMED = "PJ_RESUMED";
        public const string PJ_STOPPING_11 = "PJ_STOPPING_11";
        public const string PJ_STOPPING_12 = "PJ_STOPPING_12";
        public const string PJ_ABORTING_13 = "PJ_ABORTING_13";
        public const string PJ_ABORTING_14 = "PJ_ABORTING_14";
        public const string PJ_ABORTING_15 = "PJ_ABORTING_15";
        public const string PJ_ABORTED = "PJ_ABORTED";
        public const string PJ_STOPPED = "PJ_STOPPED";
        public const string PJ_CANCELED = "PJ_CANCELED";
        /// <summary>
        /// The CJ_ group starts here; no CJ_ value matches a PJ_ value since each carries its own
        /// prefix.
        /// </summary>
        public const string CJ_CREATED = "CJ_CREATED";
        public const string CJ_CANCELED = "CJ_CANCELED";
        public const string CJ_SELECTED = "CJ_SELECTED";
        public const string CJ_DESELECT = "CJ_DESELECT";
        public const string CJ_EXECUTING_5 = "CJ_EXECUTING_5";
        public const string CJ_WAITINGFORSTART = "CJ_WAITINGFORSTART";
        public const string CJ_EXECUTING_7 = "CJ_EXECUTING_7";
        public const string CJ_PAUSED = "CJ_PAUSED";
        public const string CJ_RESUMED = "CJ_RESUMED";
        public const string CJ_COMPLETED = "CJ_COMPLETED";
        public const string CJ_STOPPED = "CJ_STOPPED";
        public const string CJ_ABORTED = "CJ_ABORTED";
        public const string CJ_DELETED = "CJ_DELETED";
    }
}
