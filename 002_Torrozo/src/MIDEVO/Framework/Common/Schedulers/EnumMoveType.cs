namespace MIDEVO.Framework.Common.Schedulers
{
    /// <summary>
    /// static move instruction type
    /// </summary>
    // 动作
    public enum EnumMoveType
    {
        /// <summary>
        /// Place is 0, Pick 1 and Move 2. Reordering changes these numbers.
        /// </summary>
        Place,

        Pick,

        Move,
    }
}
