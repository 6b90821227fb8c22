/*
 * Declares control-job states, command and operation codes, error information and rule name/value
 * pairs, with no behaviour.
 */
using System;
using MIDEVO.Framework.FA.Core.CommonTypes;
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E94FA
{
    [Description("Indicates the state of the current Control Job.")]
    public enum CtrlJobState
    { 
        Queued,
        Selected, 
        WaitingForStart,
        Executing,
        Paused,
        Completed,
        Nostate,
        Unknown
    }

	public enum ControlJobState
    {
        /// <summary>
        /// NONE is -1, so QUEUED is 0; a default-initialized ControlJobState therefore reads
        /// QUEUED, not NONE.
        /// </summary>
        NONE = -1,
        QUEUED,
        SELECTED,
        WAITING_FOR_START,
        EXECUTING,
        PAUSED,
        COMPLETED
    }

    [Description("The error info, the parameter may be null or excluded on a SUCCESS.")]
    public struct ErrorInfo
    {
        public ErrorCode ErrorCode;
        public string ErrorText;
    }

    public enum CrtlJobCMD
    {
        /// <summary>
        /// Starting at 1 makes each command equal to the matching CJOperation value: CJStart and
        /// START are both 1, and CJHOQ and HOQ are both 8. CREAT (0) has no matching command.
        /// </summary>
        CJStart = 1,
        CJPause,
        CJResume,
        CJCancel,
        CJDeselect,
        CJStop,
        CJAbort,
        CJHOQ
    }

    public enum CJOperation
    {
        CREAT,
        START,
        PAUSE,
        RESUME,
        CANCEL,
        DESELECT,
        STOP,
        ABORT,
        HOQ
    }

    public enum Action
    {
        SAVEJOBS,
        REMOVEJOBS
    }

    public struct ControlRule
    {
        public string RuleName;
        public object RuleValue;
    }
}
