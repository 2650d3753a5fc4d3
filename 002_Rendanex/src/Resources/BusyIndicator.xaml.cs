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
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The stopwatch runs only while the control is visible; hiding it stops the count and
            // the next showing restarts from zero.
            if (Visibility == Visibility.Visible)
            {
                if (!stopWatch.IsRunning)
                    stopWatch.Restart();

                // Seconds are not zero-padded, so 65 s shows as "1:5"; minutes wrap past an hour.
                textBlock_Seconds.Text = stopWatch.Elapsed.Minutes.ToString() + ":" + stopWatch.Elapsed.Seconds.ToString();
            }
            else
                stopWatch.Stop();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribed on every Loaded, so a control loaded twice gets a duplicate handler and
            // ticks twice per second.
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimer.Start();
        }
    }
}
