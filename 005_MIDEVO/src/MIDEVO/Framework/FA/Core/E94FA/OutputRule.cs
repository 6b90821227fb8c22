namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// Interface definition that represents a structure in the OutputRules list.
    /// </summary>
    public struct OutputRule
    {
        /// <summary>
        /// Gets the material status.
        /// Optional.The status of the substrate after completion of all the process jobs associated with this control job.
        /// </summary>
        public long MaterialStatus;

        /// <summary>
        /// Gets the Rule Value.
        /// Optional.A list of output rules for setup in processing the associated RecipeSelection.
        /// </summary>
        public object RuleValue;
    }
}
