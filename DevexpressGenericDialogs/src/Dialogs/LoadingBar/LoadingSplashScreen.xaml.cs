/*
 * Code-behind for the splash content control; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace DevexpressGenericDialogs.Dialogs.LoadingBar
{
    public partial class LoadingSplashScreen : UserControl
    {
        public LoadingSplashScreen()
        {
            InitializeComponent();
        }
    }
}
