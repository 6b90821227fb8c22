namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.ComponentModel;

    /// <summary>
    /// List of the location for the processed materials after processing.
    ///     *Index MtrlOutSpec定义mapping表 
    /// </summary>
    [Description("Specifies Carrier Substrate Locations where processed materialwill be placed based in Material Status.")]
    public struct MtrlOutByStatus
    {
        /// <summary>
        /// Gets the carrier id of the destination in the material map relation.
        /// </summary>
        public string CarrierID;

        /// <summary>
        /// Gets the Material Status of substrate.
        /// Optional.Manditory.The status of the substrate after completion of all the process jobs associated with this control job, for example, “Successful”,“failed”, “partial” processing.
        /// </summary>
        [Description("Gets the Material Status of substrate.")]
        public int MaterialStatus;

        /// <summary>
        /// Gets the slots where materials could be put.
        /// Optional.Manditory.List of the locations for the processed materials after processing.Index List CarrierID and Slots定义位置mapping表 
        /// </summary>
        public int[] Slots;
    }
}
