/*
 * Backs the settings window. A chosen language is stored in the application settings and in the
 * ini file beside the executable, then applied. The reserve and overflow values pick one of six
 * explanatory images, and a registration code is passed to Registration. Application settings are
 * saved on OK and when the window closes.
 */
using Rendanex.Classes;
using Rendanex.Properties;
using Rendanex.ViewModels;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Rendanex.Views
{
    public partial class Settings
    {
        public Settings()
        {
            InitializeComponent();
            DataContext = new LanguageViewModel();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedLanguage = (sender as ComboBox).SelectedItem.ToString();
            // "lt" is stored as English; any other selection is stored as its own text.
            Properties.Settings.Default.Language = selectedLanguage == "lt" ? "English" : selectedLanguage;

            IniFile ini = new IniFile(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Properties.Settings.Default.ConfigIniFileName));
            ini.IniWriteValue("Settings", "Language", Properties.Settings.Default.Language);
            // ChangeLanguage runs on a pool thread after the new value is written to the ini file.
            Task.Run(() => MainWindow.ChangeLanguage());
        }

        private void SetImageSource()
        {
            int reserve;
            int overflow;

            // While the text boxes exist, their text is used; otherwise the saved settings are.
            // Text that fails to parse leaves the value at 0.
            if (textBoxOverflow != null)
            {
                int.TryParse(textBoxReserve.Text, out reserve);
                int.TryParse(textBoxOverflow.Text, out overflow);
            }
            else
            {
                reserve = Properties.Settings.Default.Reserve;
                overflow = Properties.Settings.Default.Overflow;
            }

            BitmapImage bitmapSource = new BitmapImage();

            string file = "";

            bitmapSource.BeginInit();

            // The sign of reserve, and whether overflow is below or equal to 100, choose the
            // image; for example, reserve 5 with overflow 100 gives PRZO. Overflow above 100
            // matches no case, so the bitmap is finished without a source.
            if (reserve < 0 && overflow < 100)
                file = "NRPO";
            else if (reserve < 0 && overflow == 100)
                file = "NRZO";

            if (reserve == 0 && overflow < 100)
                file = "ZRPO";
            else if (reserve == 0 && overflow == 100)
                file = "ZRZO";

            if (reserve > 0 && overflow < 100)
                file = "PRPO";
            else if (reserve > 0 && overflow == 100)
                file = "PRZO";

            if (file != "")
                bitmapSource.UriSource = new Uri("pack://application:,,,/Rendanex;component/Resources/Images/" + file + ".png");

            bitmapSource.EndInit();

            // The image control may not exist yet when a value change fires while the markup is
            // still loading.
            if (paaiskinimas != null)
                paaiskinimas.Source = bitmapSource;
        }

        private void Paaiskinimas_Loaded(object sender, RoutedEventArgs e)
        {
            SetImageSource();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Each text change refreshes the explanatory image.
        /// </summary>
        private void IntegerUpDown_ValueChanged(object sender, TextChangedEventArgs e)
        {
            SetImageSource();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.Save();
            Close();
        }

        private void Registration_Click(object sender, RoutedEventArgs e)
        {
            Registration checkRegistration = new Registration();
            checkRegistration.CheckRegistrationOnServer(TextBoxRegistrationCode.Text, true);
        }
    }
}
