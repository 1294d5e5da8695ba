/*
 * Opens, updates and closes one DevExpress splash-screen loading bar through static calls. Show
 * opens a new splash window hosting a LoadingSplashScreen bound to a LoadingSplashScreenViewModel,
 * or, if a splash is already active, passes the text and percentage to ChangeText. SetStatus maps
 * a LoadingBarStatus onto Show or Hide. The splash window can be dragged: MouseDown stores the
 * cursor offset from the window's top-left corner in two static fields, and MouseMove reads that
 * offset, so a drag relies on MouseDown having run first. Closed unhooks all three handlers.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using DevexpressGenericDialogs.Dialogs.LoadingBar;
using DevexpressGenericDialogs.Model;
using DevExpress.Mvvm.Native;

namespace DevexpressGenericDialogs.Dialogs
{
    public static class DevexpressLoadingBar
    {
        /// <summary>
        /// Cursor offset from the window's top-left corner. It is set on a left press and read on
        /// every drag move, and being static it is shared by all splash windows.
        /// </summary>
        private static Point _relativeMousePosition;
        /// <summary>
        /// Window position at the last left press; it is used only to work out the offset.
        /// </summary>
        private static Point _formPosition;

        public static void Show(string text, int? percentage = null, bool topMost = false, Window owner = null, params LoadingBarButton[] buttons)
        {
            try
            {
                // While a splash is active, only its text and progress change; topMost and buttons
                // are not applied.
                if (DXSplashScreen.IsActive)
                {
                    ChangeText(text, percentage);
                }
                else
                {
                    // The first lambda builds the host window and the second builds its content.
                    DXSplashScreen.Show(x =>
                    {
                        var window = new Window
                        {
                            ShowActivated = false,
                            WindowStyle = WindowStyle.None,
                            ResizeMode = ResizeMode.NoResize,
                            AllowsTransparency = true,
                            Background = new SolidColorBrush(Colors.Transparent),
                            ShowInTaskbar = false,
                            Topmost = true,
                            SizeToContent = SizeToContent.WidthAndHeight,
                            WindowStartupLocation = WindowStartupLocation.CenterScreen
                        };
                        WindowFadeAnimationBehavior.SetEnableAnimation(window, true);

                        // The initializer sets Topmost to true, and this line replaces it with the
                        // caller's value.
                        window.Topmost = topMost;

                        // Drags the dx splash, but it takes performance
                        window.MouseMove += Window_MouseMove;
                        window.MouseDown += Window_MouseDown;

                        // Removing the handlers on close leaves the window with none of these
                        // subscriptions.
                        window.Closed += Window_Closed;

                        return window;
                    }, x =>
                    {
                        var loadingBar = new LoadingSplashScreenViewModel
                        {
                            State = text
                        };

                        // Because buttons is a params array, it is null only when null is passed
                        // explicitly.
                        if (buttons != null && buttons.Any())
                            buttons.ForEach(y => loadingBar.AddButton(y));

                        if (percentage != null)
                        {
                            // The percentage is read against a fixed maximum of 100, so 40 shows
                            // 40 of 100. Without a percentage, the view model keeps its own
                            // progress defaults.
                            loadingBar.Progress = Convert.ToDouble(percentage);
                            loadingBar.MaxProgress = 100;
                        }


                        return new LoadingSplashScreen
                        {
                            DataContext = loadingBar
                        };
                    }, null, null);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Unlike ChangeText, this always sets progress.
        /// </summary>
        public static void ChangeStatus(string text, int percentage)
        {
            DXSplashScreen.SetState(text);
            DXSplashScreen.Progress(Convert.ToDouble(percentage), 100);
        }

        public static void ChangeText(string text, int? percentage = null)
        {
            DXSplashScreen.SetState(text);
            // A null percentage leaves the current progress as it is.
            if (percentage != null)
            {
                DXSplashScreen.Progress(Convert.ToDouble(percentage), 100);
            }
        }

        public static void Hide()
        {
            try
            {
                // With no active splash, Hide does nothing.
                if (DXSplashScreen.IsActive)
                {
                    DXSplashScreen.Close();
                }
            }
            catch
            {
                // ignored
            }
        }

        public static void SetStatus(LoadingBarStatus barStatus, Window owner = null)
        {
            if (!barStatus.Show)
            {
                Hide();
            }
            else
            {
                // A TopMost that is not true, null included, gives false.
                Show(barStatus.DisplayedText, barStatus.Percentage, barStatus.TopMost == true, owner, barStatus.LoadingBarButtons);
            }
        }

        static void Window_Closed(object sender, EventArgs e)
        {
            (sender as Window).MouseMove -= Window_MouseMove;
            (sender as Window).MouseDown -= Window_MouseDown;
            (sender as Window).Closed -= Window_Closed;
        }

        static void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a drag; other buttons are left unhandled.
            if (e.ChangedButton == MouseButton.Left)
            {
                var window = sender as Window;
                // ge the current position of the window in the screen
                _formPosition.X = window.Left;
                _formPosition.Y = window.Top;
                // calculate the relative position of the mouse in the screen
                // (as if the window had its upper-left corner at 0, 0)
                _relativeMousePosition.X = System.Windows.Forms.Cursor.Position.X - _formPosition.X;
                // Example: window at (100, 50) and cursor at (130, 60) give an offset of (30, 10).
                _relativeMousePosition.Y = System.Windows.Forms.Cursor.Position.Y - _formPosition.Y;
                // Mark the event as handled already
                // No other object should try to process it
                e.Handled = true;
            }
        }

        static void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // Check if the left mouse button is pressed
            // if so, drag the window with the mouse

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Window window = sender as Window;
                // Continuing the example, moving the cursor to (200, 90) places the window at Left
                // 170, Top 80.
                window.Left = System.Windows.Forms.Cursor.Position.X - _relativeMousePosition.X;
                window.Top = System.Windows.Forms.Cursor.Position.Y - _relativeMousePosition.Y;
                e.Handled = true;
            }
        }
    }
}
