using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Rendanex.Resources
{
    public partial class BusyIndicator : UserControl
    {
        DispatcherTimer dispatcherTimer = new DispatcherTimer();
        System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();

        public BusyIndicator()
        {
            InitializeComponent();
            Unloaded += (sender, e) => dispatcherTimer.Stop();
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The stopwatch runs only while the control is visible; hiding it stops the count and
            // the next showing restarts from zero.
            if (Visibility == Visibility.Visible)
            {
                if (!stopWatch.IsRunning)
                    stopWatch.Restart();

                // Minutes count on past an hour and seconds take two digits, so 65 s shows as "1:05".
                textBlock_Seconds.Text = ((int)stopWatch.Elapsed.TotalMinutes).ToString() + ":" + stopWatch.Elapsed.Seconds.ToString("00");
            }
            else
                stopWatch.Stop();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removed first, so a control loaded again keeps a single handler; the timer stopped on
            // Unloaded starts again here.
            dispatcherTimer.Tick -= new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimer.Start();
        }
    }
}
