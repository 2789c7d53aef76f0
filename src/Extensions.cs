/*
 * Extension helpers: a linear IndexOf over any sequence and a lookup by name in the visual tree.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;


/// <summary>
/// Extensions for Silverlight
/// </summary>
public static class Extensions
{
    public static int IndexOf<T>(this IEnumerable<T> enumerable, T item)
    {
        int index = 0;
        foreach (var current in enumerable)
        {
            // object.Equals handles null on either side; the first match wins, and -1 means no
            // match.
            if (object.Equals(current, item))
                return index;
            index++;
        }
        return -1;
    }

    public static FrameworkElement FindVisualChild(this FrameworkElement root, string name)
    {
        // Searches up to 256 levels below root; root itself is never tested.
        return WpfHelper.FindVisualChild(root, x => x.Name == name, 256);
    }
}
