using System.Windows;

namespace Rendanex.Views
{
    /// <summary>
    /// Interaction logic for Dialog.xaml
    /// </summary>
    public partial class Dialog : Window
    {
        /// <summary>
        /// Shows its Tag as the message; the OK button closes it.
        /// </summary>
        public Dialog()
        {
            InitializeComponent();
        }
    }
}
