using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.UI.MVVM
{
    /// <summary>
    /// Base of the screens' view models: raises PropertyChanged through NotifiableItem.
    /// </summary>
    public class ViewModelBase : NotifiableItem
    {
    }
}
