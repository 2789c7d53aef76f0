/*
 * Finds the first FrameworkElement below root that matches a predicate, searching at most depth
 * levels down.
 */
using System;
using System.Windows;
using System.Windows.Media;


public class WpfHelper
{
    public static FrameworkElement FindVisualChild(FrameworkElement root, Predicate<FrameworkElement> predicate, int depth)
    {
        // depth 0 ends the search, and depth 1 tests only the direct children.
        if (depth == 0)
            return null;
        var count = VisualTreeHelper.GetChildrenCount(root);
        // All direct children are tested before any is searched into, so a match one level down
        // wins over a deeper one in an earlier branch; deeper levels are then searched child by
        // child.
        for (var i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(root, i) as FrameworkElement;
            if (child != null && predicate(child))
                return child;
        }
        for (var i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(root, i) as FrameworkElement;
            // Children that are not FrameworkElements are skipped together with their subtrees.
            if (child != null)
            {
                var res = FindVisualChild(child, predicate, depth - 1);
                if (res != null)
                    return res;
            }
        }
        return null;
    }

}
