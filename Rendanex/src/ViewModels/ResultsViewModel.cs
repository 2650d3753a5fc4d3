/*
 * Holds the data behind a results view and a fixed document sequence. Only ResultsDocument raises
 * PropertyChanged, so a binding picks up a newly assigned document, while the three data objects
 * are stored without any notification.
 */
using AKompakt.Structures;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Documents;

namespace Rendanex.ViewModels
{
    public class ResultsViewModel : INotifyPropertyChanged
    {
        SelectUnitData _selectUnitData;
        internal SelectUnitData SelectUnitData
        {
            get { return _selectUnitData; }
            set { _selectUnitData = value; }
        }

        CalculationUnitData _calculationUnitData;
        internal CalculationUnitData CalculationUnitData
        {
            get { return _calculationUnitData; }
            set { _calculationUnitData = value; }
        }

        EuroData _reportData;
        internal EuroData ReportData
        {
            get { return _reportData; }
            set { _reportData = value; }
        }

        FixedDocumentSequence _resultsDocument;
        internal FixedDocumentSequence ResultsDocument
        {
            get { return _resultsDocument; }
            set
            {
                // Notifies on every assignment, including null or the same sequence, so a bound
                // viewer re-reads it each time.
                _resultsDocument = value;
                OnPropertyChanged("ResultsDocument");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
