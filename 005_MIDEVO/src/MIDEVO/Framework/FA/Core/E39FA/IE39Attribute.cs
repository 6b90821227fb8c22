namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// Attribute class owned by Object.
    /// </summary>
    [System.ComponentModel.Description("Indicates an E39 Attribute")]
    public interface IE39Attribute
    {
        /// <summary>
        /// get Attribute Name
        /// </summary>
        [System.ComponentModel.Description("The attribute's name.")]
        string Name { get;  }

        /// <summary>
        /// get Attribute Value
        /// </summary>
        [System.ComponentModel.Description("The attribute's value.")]
        object Value { get; }

    }
}
