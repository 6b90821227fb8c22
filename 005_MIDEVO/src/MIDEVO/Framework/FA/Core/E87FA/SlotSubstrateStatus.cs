namespace MIDEVO.Framework.FA.Core.E87FA
{
    /// <summary>
    /// Status of an individual slot.
    /// </summary>
    public enum SlotSubstrateStatus
    {
        /// <summary>
        /// 0 : Slot has not been previously assigned.
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// 1 : Slot is verified and does not contain a substrate.
        /// </summary>
        EMPTY = 1,

        /// <summary>
        /// 2 : Slot is verified and contains a substrate.
        /// </summary>
        NOT_EMPTY = 2,

        /// <summary>
        /// 3 : Mapping done
        /// </summary>
        CORRECT_OCCUPIED = 3,

        /// <summary>
        ///  Equipment detected more than one substrate in the slot
        /// </summary>
        DOUBLE_SLOTTED = 4,

        /// <summary>
        /// Equipment detected a misaligned substrate
        /// </summary>
        CROSS_SLOTED = 5
    }
}
