using Rendanex.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Rendanex.Views
{
    /// <summary>
    /// Interaction logic for CoolerView.xaml
    /// </summary>
    public partial class CoolerView : UserControl
    {
        /// <summary>
        /// Static so other views and the calculation read the cooler inputs; each new CoolerView
        /// replaces it.
        /// </summary>
        public static CoolerViewModel dataContext;

        public CoolerView()
        {
            dataContext = new CoolerViewModel();
            DataContext = dataContext;
            InitializeComponent();
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.dataContext.TabControlViewModel.MainParametersSelected = true;
        }

        /// <summary>
        /// The cooler tab leads to the heater tab, whose Back_Click returns here.
        /// </summary>
        private void Forward_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.dataContext.TabControlViewModel.HeaterVisible = true;
            MainWindow.dataContext.TabControlViewModel.HeaterSelected = true;
        }
    }
}
