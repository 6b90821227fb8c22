/*
 * Lists the acknowledgement codes for an object action request, and each member's Description
 * attribute states its meaning.
 */
using System.ComponentModel;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    [Description("Status of action request.")]
    public enum ObjectActionAcknowledgement
    {
        /// <summary>
        /// OK is 0, so default(ObjectActionAcknowledgement) reads as success.
        /// </summary>
        [Description("Action was performed successfully.")]
        OK,
        [Description("Action does not exist.")]
        NonExist,
        [Description("Cannot perform now - try later ")]
        TryLater,
        [Description("Action will be performed and notification sent later. ")]
        ExecuteLater,
        [Description("Action is prohibited.")]
        Denied,
        [Description("Target object unknown.")]
        ObjUnknown

    }
}
