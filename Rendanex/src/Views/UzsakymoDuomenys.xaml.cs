using System.Windows;
using System.Windows.Controls;

namespace Rendanex.Views
{
    /// <summary>
    /// Interaction logic for UzsakymoDuomenys.xaml
    /// </summary>
    public partial class UzsakymoDuomenys : UserControl
    {
        /// <summary>
        /// Only shows the order data form; it has no logic of its own.
        /// </summary>
        public UzsakymoDuomenys()
        {
            InitializeComponent();
        }

    }

}
