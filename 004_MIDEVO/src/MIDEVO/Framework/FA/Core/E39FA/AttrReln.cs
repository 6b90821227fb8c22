/*
 * Lists comparison relations, EqualTo through NotContained with explicit values 0 to 9, relating a
 * qualifying value to an object attribute.
 */
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    [Description("Qualifying relationship between the qualifying value and the matching attribute of object instances.")]
    public enum AttrReln
    {
        EqualTo = 0,
        NotEqualTo = 1,
        LessThan = 2,
        LessThanOrEqualTo = 3,
        GreaterThan = 4,
        GreaterThanorEqualTo = 5,
        Present = 6,
        Absent = 7,
        Contained = 8,
        NotContained = 9
    }
}
