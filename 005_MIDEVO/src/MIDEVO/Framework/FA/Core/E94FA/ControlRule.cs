namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// Interface definition that represents a structure in the ControlRules list.
    /// Optional.A list of control rules for setup in processing the associated RecipeSelection.
    /// </summary>
    public struct ControlRule
    {
        /// <summary>
        /// The RuleName of ControlRule
        /// </summary>
        public string RuleName;

        /// <summary>
        /// The RuleValue of ControlRule
        /// </summary>
        public object RuleValue;
    }
}
