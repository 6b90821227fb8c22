namespace MIDEVO.Framework.FA.Core.E87FA
{
    /// <summary>
    /// Manditory.The state of whether the load port and carrier have been associated or not
    /// </summary>
    public enum LP_CAR_AssociationState
    {
        /// <summary>
        /// No State.The state of whether the load port and carrier have been associated or not
        /// </summary>
        NO_STATE = 0,

        /// <summary>
        /// Not Associated.The state of whether the load port and carrier have been associated or not
        /// </summary>
        NOT_ASSOCAITED = 1,

        /// <summary>
        /// Associated.The state of whether the load port and carrier have been associated or not
        /// </summary>
        ASSOCIATED = 2
    }
}
