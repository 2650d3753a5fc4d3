/*
 * Code-behind for a window style dictionary; its close handler closes the Window whose control
 * template holds the clicked Button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Rendanex.Resources
{
    public partial class WindowStyle : ResourceDictionary
    {
        public WindowStyle()
        {
            InitializeComponent();
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            ((Window)((Button)sender).TemplatedParent).Close();
        }
    }
}
