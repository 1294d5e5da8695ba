/*
 * View model for the splash content. It extends the DevExpress SplashScreenViewModel with a
 * collection of WPF buttons built from LoadingBarButton descriptions. The constructor creates the
 * empty collection that AddButton appends to, so AddButton needs Buttons to be non-null.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Mvvm.Native;
using DevexpressGenericDialogs.Model;

namespace DevexpressGenericDialogs.Dialogs.LoadingBar
{
    public class LoadingSplashScreenViewModel : SplashScreenViewModel
    {
        private ObservableCollection<Button> _buttons;

        public ObservableCollection<Button> Buttons
        {
            get => _buttons;
            set
            {
                _buttons = value;
                // Raising the change lets bindings pick up a replaced collection; buttons added to
                // the same collection notify through ObservableCollection.
                RaisePropertyChanged(() => Buttons);
            }
        }

        public void AddButton(LoadingBarButton button)
        {
            var buttonObject = new Button
            {
                Content = button.ButtonText ?? "Cancel",
                HorizontalAlignment = HorizontalAlignment.Center,
                Visibility = button.Visible ? Visibility.Visible : Visibility.Collapsed
            };


            // The click handler is attached only when OnClick is set, so a button without one does
            // nothing when clicked.
            if (button.OnClick != null)
            {
                buttonObject.Click += (sender, args) => { button.OnClick(); };
            }

            Buttons.Add(buttonObject);
        }

        public LoadingSplashScreenViewModel()
        {
            Buttons = new ObservableCollection<Button>();
        }
    }
}
