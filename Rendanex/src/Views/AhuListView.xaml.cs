using AKompakt.Structures;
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
        /// Hands the view model only real selections it does not hold yet: a new search's list can
        /// clear the ListBox's selection, and the one-way binding then shows the unit the search selected.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((sender as ListBox).SelectedItem is AhuDataFromSearch ahu && ahu != dataContext.SelectedAhu)
                dataContext.SelectedAhu = ahu;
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
