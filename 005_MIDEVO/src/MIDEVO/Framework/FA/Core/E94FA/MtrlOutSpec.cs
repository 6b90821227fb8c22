namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.ComponentModel;

    /// <summary>
    /// The source to detination material map after processing.
    /// </summary>
    [Description("Maps material from source to destination after processing.")]
    public struct MtrlOutSpec
    {
        /// <summary>
        /// Gets the carrier id of the destination in the material map relation.
        /// </summary>
        public string DestinationCarrierID;

        /// <summary>
        /// Gets the slots of destination in the material map relation.
        /// Optional.Manditory.List of the locations for the processed materials after processing.Index List CarrierID and Slots定义位置mapping表 
        /// </summary>
        public int[] DestinationSlots;

        /// <summary>
        /// Gets the carrier id of the source in the material map relation.
        /// </summary>
        public string SourceCarrierID;

        /// <summary>
        /// Gets the slots of the source in the material map relation.
        /// Optional List of the locations for the raw materials to be processed.
        /// </summary>
        public int[] SourceSlots;
    }
}
