/*
 * Helpers that locate the Window hosting a UI element, run an action on it, and read its native
 * handle.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;

namespace PLCEditor.Resources
{
    internal static class LocalExtensions
    {
        public static void ForWindowFromChild(this object childDependencyObject, System.Action<Window> action)
        {
            DependencyObject parent = childDependencyObject as DependencyObject;

            while (parent != null)
            {
                // The search starts at the parent, so the element itself is never matched; the
                // action runs only for the nearest Window ancestor, and not at all if none exists.
                parent = VisualTreeHelper.GetParent(parent);

                if (parent is Window window)
                {
                    action.Invoke(window);
                    return;
                }
            }
        }

        public static void ForWindowFromTemplate(this object templateFrameworkElement, System.Action<Window> action)
        {
            // Для полноэкранного режима включим регулировку размеров
            Window parent = (templateFrameworkElement as FrameworkElement).TemplatedParent as Window;
           
            // Only elements inside a Window's own control template reach here; the size caps are
            // set before every action.
            if (parent != null)
            {
                parent.MaxWidth = SystemParameters.MaximizedPrimaryScreenWidth;
                parent.MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight;

                action.Invoke(parent);
            }
        }

        public static IntPtr GetWindowHandle(this Window window)
        {
            return new WindowInteropHelper(window).Handle;
        }
    }
}
