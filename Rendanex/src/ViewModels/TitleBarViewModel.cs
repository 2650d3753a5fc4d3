/*
 * A single bindable flag for the title bar's save button; TitleBarStyle keeps a static instance
 * and replaces it each time that dictionary is constructed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Rendanex.ViewModels
{
    public class TitleBarViewModel : INotifyPropertyChanged
    {
        bool _buttonSaveEnabled;
        public bool ButtonSaveEnabled
        {
            get { return _buttonSaveEnabled; }
            set
            {
                // Notifies even when the value is unchanged.
                _buttonSaveEnabled = value;
                OnPropertyChanged("ButtonSaveEnabled");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
