/*
 * Exposes the list of language names for binding, filled once in the constructor from
 * LanguageCollection.GetLanguageCollection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Rendanex.Helpers;

namespace Rendanex.ViewModels
{
    public class LanguageViewModel : INotifyPropertyChanged
    {
        public LanguageViewModel()
        {
            LanguageList = LanguageCollection.GetLanguageCollection();
        }
        protected ObservableCollection<string> _languageList;
        public ObservableCollection<string> LanguageList
        {
            get { return _languageList; }
            // Assigning the same collection instance raises nothing; only a different reference is
            // stored and announced, while changes inside the collection are reported by
            // ObservableCollection itself.
            set { if (_languageList != value) { _languageList = value; OnPropertyChanged(); } }
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
