namespace MIDEVO.Framework.FA.Core.E87FA
{
    /// <summary>
    /// UnclampMethod Enum.
    /// </summary>
    public enum UnclampMethod
    {
        /// <summary>
        /// Carrier Unclamp
        /// </summary>
        Release = 0,

        /// <summary>
        /// Holds until arrival signal
        /// </summary>
        HoldUntilArrival = 1
    }
}
