namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// The actions perform on the Control Job Cancel or Abort.
    /// </summary>
    public enum Action
    {
        /// <summary>
        /// 0 means that the Process Jobs should continue to exist after the Control Job completes.
        /// </summary>
        SAVEJOBS = 0,

        /// <summary>
        /// 1 means that the Process Jobs should no longer exist after the Control Job completes.
        /// </summary>
        REMOVEJOBS = 1
    }
}
