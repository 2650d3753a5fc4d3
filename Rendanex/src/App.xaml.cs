/*
 * Shows any unhandled exception from the UI dispatcher, the application domain or unobserved tasks
 * in a message box, and starts library initialization once WPF startup has run.
 */
using Rendanex.Models;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Rendanex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Runs after base startup has finished, so the application is set up before
            // AhuListModel.StartLibInit is called.
            AhuListModel.StartLibInit();
        }

        public App()
        {
            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // Registered in the constructor so every handler is in place before startup and before
            // any window exists.
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            MessageBox.Show(string.Format("TaskScheduler_UnobservedTaskException has occured:\n{0}.", e.Exception));
            // Marking the exception observed stops the runtime from treating the task fault as
            // unhandled.
            e.SetObserved();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // This event cannot mark the exception handled, so the process may still end after the
            // message.
            MessageBox.Show(string.Format("CurrentDomain_UnhandledException has occured:\n{0}.", (Exception)e.ExceptionObject));
        }

        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(string.Format("Dispatcher_UnhandledException has occured:\n{0}.", e.Exception));
            // Setting Handled keeps the dispatcher running instead of ending the application.
            e.Handled = true;
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(string.Format("Current_DispatcherUnhandledException has occured:\n{0}.", e.Exception));
            e.Handled = true;
        }
    }
}
