using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    /// <summary>
    /// Represents the attributes of the associated object instance
    /// </summary>
    [Description("Qualifying relationship between the qualifying value and the matching attribute of object instances.")]
    public enum AttrReln
    {
        /// <summary>
        /// Values are implicit from 0 in declaration order, so callers that send the numeric
        /// relation depend on this order.
        /// </summary>
        EqualTo,
        NotEqualTo,
        LessThan,
        LessThanOrEqualTo,
        GreaterThan,
        GreaterThanorEqualTo,
        Present,
        Absent,
        Contained,
        NotContained
    }
}
