using MIDEVO.Framework.Common.CommonData;

namespace Talrolor.Core
{
    /// <summary>
    /// Base of bindable classes: the same change notification as NotifiableItem.
    /// </summary>
    public class BindableBase : NotifiableItem
    {
    }
}
