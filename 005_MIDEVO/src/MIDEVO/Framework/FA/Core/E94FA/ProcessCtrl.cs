namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System.ComponentModel;

    /// <summary>
    /// Interface definition that represents a structure in the ProcessingCtrlSpec.
    /// </summary>
    [Description("Interface definition that represents a structure in the ProcessingCtrlSpec.")]
    public struct ProcessCtrl
    {
        /// <summary>
        /// Gets the process job id.
        /// </summary>
        [Description("Gets the process job ID.")]
        public string PRJobID;

        /// <summary>
        /// Gets the list of control rules to be used with the associated RecipeSelection.
        /// </summary>
        [Description("Gets the control rules.")]
        public ControlRule[] ControlRules;

        /// <summary>
        /// Gets the list of output rules to be used with the associated RecipeSelection.
        /// Optional A list of output rules for setup in processing the associated RecipeSelection
        /// </summary>
        [Description("Gets the output rules.")]
        public OutputRule[] OutputRules;
    }
}
