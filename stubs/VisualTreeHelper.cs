// Stand-in for Silverlight's System.Windows.Media.VisualTreeHelper: walks the Children of the
// stand-in Panel; any other element has no children.
using System.Windows.Controls;

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(FrameworkElement reference)
        {
            var panel = reference as Panel;
            return panel == null ? 0 : panel.Children.Count;
        }

        public static FrameworkElement GetChild(FrameworkElement reference, int childIndex)
        {
            return ((Panel)reference).Children[childIndex];
        }
    }
}
