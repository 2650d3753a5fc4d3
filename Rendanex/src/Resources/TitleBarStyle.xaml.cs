/*
 * Click handlers for a window's title-bar template. Each handler casts the clicked Button's
 * TemplatedParent to Window, so the buttons must sit inside a Window's control template. The
 * static dataContext holds a TitleBarViewModel that other code can reach without a reference to
 * this dictionary.
 */
using Rendanex.ViewModels;
using Rendanex.Views;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Rendanex.Resources
{
    public partial class TitleBarStyle : ResourceDictionary
    {
        public static TitleBarViewModel dataContext;
        public TitleBarStyle()
        {
            // A new view model replaces the static one each time this dictionary is constructed,
            // before InitializeComponent loads the markup.
            dataContext = new TitleBarViewModel();
            InitializeComponent();
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            ((Window)((Button)sender).TemplatedParent).Close();
        }

        private void MaximizeRestoreClick(object sender, RoutedEventArgs e)
        {
            var window = ((Window)((Button)sender).TemplatedParent);

            // Only Normal goes to Maximized; a Maximized or Minimized window goes back to Normal.
            if (window.WindowState == WindowState.Normal)
                window.WindowState = WindowState.Maximized;
            else
                window.WindowState = WindowState.Normal;
        }

        private void MinimizeClick(object sender, RoutedEventArgs e)
        {
            ((Window)((Button)sender).TemplatedParent).WindowState = WindowState.Minimized;
        }

        private void OpenSettingsWindow(object sender, RoutedEventArgs e)
        {
            // Settings here is the settings window type from Rendanex.Views, not
            // Properties.Settings; ShowDialog blocks until it closes.
            var settingsWindow = new Settings();
            settingsWindow.ShowDialog();
        }

        private void SaveFileClick(object sender, RoutedEventArgs e)
        {
        }

        private void OpenFileClick(object sender, RoutedEventArgs e)
        {
        }
    }
}
