namespace MIDEVO.Framework.FA.Core.FAControl
{
    /// <summary>
    /// Processing state of the equipment as reported to the host.
    /// </summary>
    public enum FAProcessingState : int
    {
        /// <summary>
        /// Zero is the default for an unset value, so an uninitialized field reads as Unknown.
        /// </summary>
        Unknown = 0,
        Idle = 1,
        Setup = 2,
        Ready = 3,
        Executing = 4,
        Pause = 5,
    }
}
