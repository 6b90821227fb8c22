/*
 * Holds one settable string, lable, with no other state or behaviour.
 */
namespace MIDEVO.Framework.UI.Core.TrayCoating
{
    public class InspectCleanViewModel : Torrozo.Core.UI.MVVM.ViewModelBase
    {
        public string lable { get; set; }

        public InspectCleanViewModel()
        {
            
        }
    }
}
