// Stands in for WPF's PresentationCore under Mono, which has no WPF. It holds only
// System.Windows.Visibility, the type of RecipeFileNode.IsVisiable, so that the RT can load and
// serialize RecipeFileNode (the parameter service's file nodes). On Windows the real
// PresentationCore is found first in the GAC.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed,
    }
}
