/*
 * Declares the attribute-change callback; the new values are passed by reference, so the callee
 * may replace them.
 */
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    //Callback functions from IM
    public interface IE39Callbacks
    {
        [Description("Inform that an attribute of the object has been changed.")]
        int InformAttrChange(ObjectType  objectType, ref IE39Attribute[] newValues);

    }
}
