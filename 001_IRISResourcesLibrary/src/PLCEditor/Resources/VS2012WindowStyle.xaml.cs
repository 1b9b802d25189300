/*
 * Code-behind for a resource dictionary that styles a custom window chrome. Template elements call
 * these handlers, which find the owning Window through ForWindowFromTemplate and then move,
 * resize, minimize, maximize or close it, or open its system menu. Resizing and the system menu
 * work by sending Win32 WM_SYSCOMMAND messages to the window handle, while moving uses WPF's
 * DragMove.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Runtime.InteropServices;
using PLCEditor.Resources;

namespace PLCEditor.Resources
{
    public partial class VS2012WindowStyle : ResourceDictionary
    {
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_SIZE       = 0xF000;
        private const int SC_KEYMENU    = 0xF100;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// DragSize adds each value to SC_SIZE to pick the edge or corner being dragged; for
        /// example, SouthEast 8 gives 0xF008.
        /// </summary>
        public enum SizingAction
        {
            North = 3,
            South = 6,
            East = 2,
            West = 1,
            NorthEast = 5,
            NorthWest = 4,
            SouthEast = 8,
            SouthWest = 7,
        }

        private void OnSizeSouth(object sender, MouseButtonEventArgs e)
        {
            OnSize(sender, SizingAction.South);
        }

        private void OnSizeNorth(object sender, MouseButtonEventArgs e)
        {
            OnSize(sender, SizingAction.North);
        }

        private void OnSizeEast(object sender, MouseButtonEventArgs e)
        {
            OnSize(sender, SizingAction.East);
        }

        private void OnSizeWest(object sender, MouseButtonEventArgs e)
        {
            OnSize(sender, SizingAction.West);
        }

        private void OnSizeNorthWest(object sender, MouseButtonEventArgs e)
        {
            OnSize(sender, SizingAction.NorthWest);
        }

        private void OnSizeNorthEast(object sender, MouseButtonEventArgs e)
        {
            OnSize(sender, SizingAction.NorthEast);
        }

        private void OnSizeSouthEast(object sender, MouseButtonEventArgs e)
        {
            OnSize(sender, SizingAction.SouthEast);
        }

        private void OnSizeSouthWest(object sender, MouseButtonEventArgs e)
        {
            OnSize(sender, SizingAction.SouthWest);
        }

        private void OnSize(object sender, SizingAction action)
        {
            // Resizing starts only while the left button is down and the window is in the Normal
            // state, so maximized or minimized windows are left alone.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                sender.ForWindowFromTemplate((Window w) =>
                {
                    if (w.WindowState == WindowState.Normal)
                    {
                        DragSize(w.GetWindowHandle(), action);
                    }
                });
            }
        }

        private void IconMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            sender.ForWindowFromTemplate((Window w) =>
            {
                // SC_KEYMENU with a space character as lParam opens the window's system menu, as
                // Alt+Space does; SettingsButtonClick does the same.
                SendMessage(w.GetWindowHandle(), WM_SYSCOMMAND, (IntPtr)SC_KEYMENU, (IntPtr)' ');
            });
        }

        private void SettingsButtonClick(object sender, RoutedEventArgs e)
        {
            sender.ForWindowFromTemplate((Window w) =>
            {
                SendMessage(w.GetWindowHandle(), WM_SYSCOMMAND, (IntPtr)SC_KEYMENU, (IntPtr)' ');
            });
        }


        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            sender.ForWindowFromTemplate((Window w) =>
            {
                w.Close();
            });
        }

        private void MinButtonClick(object sender, RoutedEventArgs e)
        {
            sender.ForWindowFromTemplate((Window w) =>
            {
                w.WindowState = WindowState.Minimized;
            });
        }

        private void MaxButtonClick(object sender, RoutedEventArgs e)
        {
            sender.ForWindowFromTemplate((Window w) =>
            {                
                w.WindowState = w.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            });
        }

        private void TitleBarMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles maximize instead of dragging.
            if (e.ClickCount > 1)
            {
                MaxButtonClick(sender, e);
                return;
            }

            // DragMove is only called with the left button pressed, which it requires.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                sender.ForWindowFromTemplate((Window w) =>
                {
                    w.DragMove();
                });
            }
        }

        private void TitleBarMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                sender.ForWindowFromTemplate((Window w) =>
                {
                    // Dragging a maximized title bar first restores the window and positions it so
                    // the cursor keeps roughly its relative place along the width.
                    if (w.WindowState == WindowState.Maximized)
                    {
                        w.BeginInit();

                        const double margin = 40; // controls the distance to border on x-position, increasing means the left border is closer to the mouse cursor after re-size

                        var pos = e.MouseDevice.GetPosition(w);
                        // Math.Max keeps each distance at least margin, so the ratio never divides
                        // by zero. Example with margin 40: a maximized width of 1920 gives 1840
                        // and a restored width of 800 gives 720, so a cursor at x 1000 yields Left
                        // = 960 * (1 - 720/1840), about 584.
                        var xDistancePre = Math.Max(w.ActualWidth - 2 * margin, margin);
                        w.WindowState = WindowState.Normal;

                        var xDistancePost = Math.Max(w.ActualWidth - 2 * margin, margin);


                        w.Left = (pos.X - margin) * (1 - (xDistancePost / xDistancePre));

                        w.Top = -7;

                        w.EndInit();

                        // DragMove then continues the drag in the restored state.
                        w.DragMove();
                    }
                });
            }
        }

        private void DragSize(IntPtr handle, SizingAction sizingAction)
        {
            // SC_SIZE plus the edge code starts the system sizing loop; SendMessage returns only
            // when that loop ends.
            SendMessage(handle, WM_SYSCOMMAND, (IntPtr)(SC_SIZE + (int)sizingAction), IntPtr.Zero);
            // A button-up is sent afterwards so the window sees the press that began the resize as
            // released.
            SendMessage(handle, 0x0202/*WM_LBUTTONUP*/,IntPtr.Zero, IntPtr.Zero);
        }
    }
}
