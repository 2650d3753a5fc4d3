using Rendanex.Models;
using Rendanex.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Rendanex.Views
{
    /// <summary>
    /// Interaction logic for AhuListView.xaml
    /// </summary>
    public partial class AhuListView : UserControl
    {
        /// <summary>
        /// Static so other views and classes reach the unit list; each new AhuListView replaces it.
        /// </summary>
        public static AhuListViewModel dataContext;

        public AhuListView()
        {
            dataContext = new AhuListViewModel();
            DataContext = dataContext;
            InitializeComponent();
        }

        /// <summary>
        /// Calculates the selected unit and opens the project details, as loading a file does.
        /// </summary>
        private async void Forward_Click(object sender, RoutedEventArgs e)
        {
            dataContext.IsCalculating = true;
            try
            {
                await AhuCalculationDataModel.CalculateAhuAsync(dataContext.SelectedAhu.AhuID);
                MainWindow.dataContext.TabControlViewModel.DataVisible = true;
                MainWindow.dataContext.TabControlViewModel.DataSelected = true;
            }
            finally
            {
                dataContext.IsCalculating = false;
            }
        }
    }
}
