/*
 * Groups the application's view models into one object and reports the product version read from
 * the running assembly's file version information.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace Rendanex.ViewModels
{
    public class RendanexDataContext
    {
        public string Version
        {
            get
            {
                // The file version resource is read again on every get; ProductVersion can be null
                // when the file carries no version resource.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return fileVersionInfo.ProductVersion;
            }
        }
        /// <summary>
        /// This class never assigns these properties and raises no change notification, so
        /// replacing a view model is not announced to bindings.
        /// </summary>
        public TabControlViewModel TabControlViewModel { get; set; }
        public TypeSelectionViewModel TypeSelectionViewModel { get; set; }
        public MainParametersViewModel MainParametersViewModel { get; set; }
        public AccessoriesViewModel AccessoriesViewModel { get; set; }
        public HeaterViewModel HeaterViewModel { get; set; }
        public HeatPumpViewModel HeatPumpViewModel { get; set; }
        public CoolerViewModel CoolerViewModel { get; set; }
        public AhuListViewModel AhuListViewModel { get; set; }
        public ProjectDetailsViewModel ProjectDetailsViewModel { get; set; }
    }
}
