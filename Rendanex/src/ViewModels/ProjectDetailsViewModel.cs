/*
 * Bindable state for a project-details form. Most properties store a value and raise
 * PropertyChanged, but a few reach outside the instance. WorkedOut writes through to the user
 * settings and saves them on each assignment, and the constructor seeds it from those settings.
 * UnitModel and EcoButtonIsEnabled ignore the value assigned and recompute from other objects
 * (ReportData, the AHU list view's selected unit, and the SelectUnitData held by the static
 * ProjectDetailsView.dataContext), so assigning them acts as a refresh.
 */
using AKompakt;
using AKompakt.Actions;
using AKompakt.Enums;
using AKompakt.Helpers;
using AKompakt.Properties;
using AKompakt.Resources;
using AKompakt.Structures;
using Rendanex.Classes;
using Rendanex.Helpers;
using Rendanex.Properties;
using Rendanex.Views;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Rendanex.ViewModels
{
    public class ProjectDetailsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These data objects are plain auto-properties; assigning them raises no PropertyChanged.
        /// </summary>
        internal SelectUnitData SelectUnitData { get; set; }
        internal CalculationUnitData CalculationUnitData { get; set; }
        internal EuroData ReportData { get; set; }
        internal AhuDataFromSearch SearchData { get; set; }

        string _reportLanguage;
        public string ReportLanguage
        {
            get { return _reportLanguage; }
            set
            {
                _reportLanguage = value;
                OnPropertyChanged("ReportLanguage");
            }
        }

        DateTime _date;
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        byte _orderInquiryOfferNo;
        /// <summary>
        /// A byte, so the offer number runs from 0 to 255.
        /// </summary>
        public byte OrderInquiryOfferNo
        {
            get { return _orderInquiryOfferNo; }
            set
            {
                _orderInquiryOfferNo = value;
                OnPropertyChanged("OrderInquiryOfferNo");
            }
        }

        string _number;
        public string Number
        {
            get { return _number; }
            set
            {
                _number = value;
                OnPropertyChanged("Number");
            }
        }

        string _customer;
        public string Customer
        {
            get { return _customer; }
            set
            {
                _customer = value;
                OnPropertyChanged("Customer");
            }
        }

        string _project;
        public string Project
        {
            get { return _project; }
            set
            {
                _project = value;
                OnPropertyChanged("Project");
            }
        }

        string _workingPlace;
        public string WorkingPlace
        {
            get { return _workingPlace; }
            set
            {
                _workingPlace = value;
                OnPropertyChanged("WorkingPlace");
            }
        }

        string _workedOut;
        public string WorkedOut
        {
            get { return _workedOut; }
            set
            {
                _workedOut = value;
                // The getter is read back, so the value just stored in the field is what gets
                // persisted; Save runs on every assignment, including the one the constructor
                // makes.
                Properties.Settings.Default.WorkedOut = WorkedOut;
                Properties.Settings.Default.Save();
                OnPropertyChanged("WorkedOut");
            }
        }

        string _unitModel;
        public string UnitModel
        {
            get { return _unitModel; }
            set
            {
                // The assigned value is discarded. When ReportData is present its AhuCode is used;
                // otherwise AhuListView.dataContext.SelectedAhu.AhuCode is read, which needs that
                // static context and a selected AHU to be non-null.
                _unitModel = ReportData == null ? AhuListView.dataContext.SelectedAhu.AhuCode : ReportData.AhuCode;
                OnPropertyChanged("UnitModel");
            }
        }

        bool _ecoButtonIsEnabled;
        public bool EcoButtonIsEnabled
        {
            get { return _ecoButtonIsEnabled; }
            set
            {
                // Reads the SelectUnitData of the static ProjectDetailsView.dataContext, which may
                // be a different instance from this one; while that is null the flag keeps its old
                // value and no change is raised.
                if (ProjectDetailsView.dataContext.SelectUnitData != null)
                {
                    // True only for class BI units whose type is not AST; & evaluates both sides
                    // but on bools gives the same result as &&.
                    _ecoButtonIsEnabled = ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.BI & ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuType != AhuType.AST;
                    OnPropertyChanged("EcoButtonIsEnabled");
                }
            }
        }

        string _notes;
        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                OnPropertyChanged("Notes");
            }
        }

        bool _isSearching;
        public bool IsSearching
        {
            get { return _isSearching; }
            set
            {
                _isSearching = value;
                OnPropertyChanged("IsSearching");
            }
        }

        protected ObservableCollection<string> _languageList;
        public ObservableCollection<string> LanguageList
        {
            get { return _languageList; }
            set
            {
                // Only a different collection instance raises the change; reassigning the same one
                // is silent.
                if (_languageList != value)
                {
                    _languageList = value;
                    OnPropertyChanged("LanguageList");
                }
            }
        }

        public ProjectDetailsViewModel()
        {
            // Going through the setter writes the loaded value straight back to settings and
            // saves, before LanguageList is filled.
            WorkedOut = Properties.Settings.Default.WorkedOut;
            LanguageList = LanguageCollection.GetLanguageCollection();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Each setter passes its name explicitly, so CallerMemberName only fills in when the
            // argument is left out; with no subscribers nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
