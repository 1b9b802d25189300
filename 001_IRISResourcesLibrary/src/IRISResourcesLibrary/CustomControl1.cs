/*
 * A WPF control whose static constructor makes its default style be found by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace IRISResourcesLibrary
{
    public class CustomControl1 : Control
    {
        static CustomControl1()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomControl1), new FrameworkPropertyMetadata(typeof(CustomControl1)));
        }
    }
}
