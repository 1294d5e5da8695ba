// Stand-in for DevExpress.Xpf.Core (DevExpress WPF controls are commercial and not served here):
// only the types and members that the dialogs library uses, as plain WPF classes.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window
    {
        /// <summary>
        /// ShowIcon only stores a value here; unlike DevExpress's DXWindow, it does not show or
        /// hide the window's icon.
        /// </summary>
        public bool ShowIcon { get; set; }
    }

    public enum DialogButtons
    {
        None,
        Ok
    }

    public class DXDialog : DXWindow
    {
        /// <summary>
        /// Buttons is only stored and no buttons are added to the window, whereas DevExpress's
        /// DXDialog shows the buttons it names.
        /// </summary>
        public DialogButtons Buttons { get; set; }

        public DXDialog()
        {
        }

        public DXDialog(string title, DialogButtons buttons)
        {
            Title = title;
            Buttons = buttons;
        }
    }

    public class SimpleButton : Button
    {
    }

    public static class FrameworkElementExtensions
    {
        /// <summary>
        /// The size the element asks for when nothing limits it.
        /// </summary>
        public static Size GetSize(this FrameworkElement element)
        {
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return element.DesiredSize;
        }
    }

    public class SplashScreenViewModel : INotifyPropertyChanged
    {
        object _state;
        double _progress;
        double _maxProgress = 100;
        bool _isIndeterminate = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public object State { get => _state; set { _state = value; RaisePropertyChanged(() => State); } }

        /// <summary>
        /// A given progress makes the bar determinate.
        /// </summary>
        public double Progress { get => _progress; set { _progress = value; RaisePropertyChanged(() => Progress); IsIndeterminate = false; } }

        public double MaxProgress { get => _maxProgress; set { _maxProgress = value; RaisePropertyChanged(() => MaxProgress); } }

        public bool IsIndeterminate { get => _isIndeterminate; set { _isIndeterminate = value; RaisePropertyChanged(() => IsIndeterminate); } }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)expression.Body).Member.Name));
        }
    }

    /// <summary>
    /// Shows one splash window at a time on the calling thread.
    /// </summary>
    public static class DXSplashScreen
    {
        static Window _window;

        public static bool IsActive => _window != null;

        public static void Show(Func<object, Window> windowCreator, Func<object, object> splashScreenCreator, object windowCreatorParameter, object splashScreenCreatorParameter)
        {
            var window = windowCreator(windowCreatorParameter);
            window.Content = splashScreenCreator(splashScreenCreatorParameter);
            window.Closed += (sender, args) => { if (_window == window) _window = null; };
            _window = window;
            window.Show();
        }

        public static void SetState(object state)
        {
            ViewModel.State = state;
        }

        public static void Progress(double value, double maxValue = 100)
        {
            ViewModel.MaxProgress = maxValue;
            ViewModel.Progress = value;
        }

        public static void Close()
        {
            _window?.Close();
        }

        static SplashScreenViewModel ViewModel => (SplashScreenViewModel)((FrameworkElement)_window.Content).DataContext;
    }
}
