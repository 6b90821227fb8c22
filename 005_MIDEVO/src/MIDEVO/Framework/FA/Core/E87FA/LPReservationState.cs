namespace MIDEVO.Framework.FA.Core.E87FA
{
    /// <summary>
    /// Manditory.State of whether the load port has been reserved or not
    /// </summary>
    public enum LPReservationState
    {
        /// <summary>
        /// Not Reserved.State of whether the load port has been reserved or not
        /// </summary>
        NOT_RESERVED = 0,

        /// <summary>
        /// Reserved.State of whether the load port has been reserved or not
        /// </summary>
        RESERVED = 1
    }
}
