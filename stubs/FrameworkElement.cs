// Stand-in for Silverlight's System.Windows.FrameworkElement and a Panel to build a visual tree
// with; it holds only what the library and its callers use, and draws nothing.
using System.Collections.Generic;

namespace System.Windows
{
    public class FrameworkElement
    {
        public string Name { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public IList<FrameworkElement> Children { get; } = new List<FrameworkElement>();
    }
}
