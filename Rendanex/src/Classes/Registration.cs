/*
 * Keeps the program's registration state by posting the registration code, volume serial and
 * assembly version to a server and caching the outcome in a five-line config.dat beside the
 * executable. Every line of that file is encoded by EncryptDecrypt keyed with the volume serial
 * from GetSerialNumber. CheckRegistrationLocal reads the file at start-up, counts runs per day,
 * and hands over to CheckRegistrationOnServer when the next-check date has passed or the daily run
 * count exceeds the limit. Both paths set RegistrationCode and IsRegistered in the application
 * settings, the latter through CheckServerResponse.
 */
using Rendanex.Views;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Management;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows;

namespace Rendanex.Classes
{
    class Registration
    {
        /// <summary>
        /// The quoted slashes are literal, so the stored date keeps '/' whatever the culture's date
        /// separator is.
        /// </summary>
        private const string FORMATO_SABLONAS = "yyyy'/'MM'/'dd";
        private const string DAT_FAILO_PAVADINIMAS = "config.dat";
        /// <summary>
        /// Maximum runs in one day before a server check is forced; also written as the run count
        /// when the server could not be reached.
        /// </summary>
        private const byte PROGRAMOS_PALEIDIMO_LIMITAS = 20;
        /// <summary>
        /// Lines of config.dat in order: registration code, server response, last run date, next
        /// server check date, runs today.
        /// </summary>
        private const byte DAT_FILE_LENGTH = 5;
        /// <summary>
        /// Knopkė REGISTRUOTIS ...
        /// </summary>
        public void CheckRegistrationOnServer(string registrationCode, bool showMessage)
        {
            // Stays empty if the request throws, which selects the offline branch when the file is
            // written below.
            var response = "";
            var serialNumber = GetSerialNumber();
            Properties.Settings.Default.RegistrationCode = registrationCode;//statistikai
            try
            {
                using (WebClient wb = new WebClient())
                {
                    var key = new NameValueCollection
                        {
                            { "kodas",  EncryptDecrypt(registrationCode, "") },
                            { "vartotojoId", EncryptDecrypt(serialNumber, "") },
                            { "versija", EncryptDecrypt(Assembly.GetExecutingAssembly().GetName().Version.ToString(), "VERSION-KEY-PLACEHOLDER") }
                        };
                    var app = "https://updates.example/Update/Verso/Registracija.php";
                    var response1 = wb.UploadValues(app, (NameValueCollection)key);
                    string responsebody = Encoding.Default.GetString(response1);
                    // The reply is decoded with the serial as key, so it must have been encoded
                    // with this machine's serial.
                    response = EncryptDecrypt(responsebody, serialNumber, false);
                    if (showMessage)
                    {
                        Dialog messageBox = new Dialog();
                        // CheckServerResponse also rejects the value "LT-0-0-0-1", since its
                        // second part is "0".
                        if (response == "false" || response == "LT-0-0-0-1")
                        {
                            messageBox.Tag = "Wrong registration code!";
                        }
                        else if (response == "" || response.Contains("<br "))
                        {
                            messageBox.Tag = "No internet connection or remote server is off!";
                        }
                        else
                        {
                            var parts = response.Split('-');
                            // A five-part reply such as "LT-0-0-0-1" sets Region from its first
                            // part.
                            if (parts.Length == 5)
                                Properties.Settings.Default.Region = parts[0];
                            messageBox.Tag = "You have successfully registered!";
                        }
                        messageBox.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                if (showMessage)
                {
                    var messageBox = new Dialog();
                    messageBox.Tag = "No internet connection or remote server is off!";
                    messageBox.ShowDialog();
                }
            }
            // The file is rewritten whether or not the request succeeded.
            var lines = new string[DAT_FILE_LENGTH];
            lines[0] = EncryptDecrypt(registrationCode, serialNumber);
            if (response == "")
            {
                response = "LT-0-0-0-1";
                lines[1] = EncryptDecrypt(response, serialNumber);
                // Dating both days ten years back makes the next CheckRegistrationLocal see an
                // overdue check and call the server again.
                lines[2] = lines[3] = EncryptDecrypt(DateTime.Today.AddYears(-10).ToString(FORMATO_SABLONAS), serialNumber);
                lines[4] = EncryptDecrypt(PROGRAMOS_PALEIDIMO_LIMITAS.ToString(), serialNumber);
                Properties.Settings.Default.IsRegistered = false;
            }
            else
            {
                Properties.Settings.Default.IsRegistered = CheckServerResponse(response);
                lines[1] = EncryptDecrypt(response, serialNumber);
                // After a successful reply the next server check falls ten days later and today's
                // run count starts blank.
                lines[2] = EncryptDecrypt(DateTime.Today.ToString(FORMATO_SABLONAS), serialNumber);
                lines[3] = EncryptDecrypt(DateTime.Today.AddDays(10).ToString(FORMATO_SABLONAS), serialNumber);
                lines[4] = EncryptDecrypt("", serialNumber);
            }
            File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + DAT_FAILO_PAVADINIMAS, lines, Encoding.UTF8);
        }


        public void CheckRegistrationLocal()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + DAT_FAILO_PAVADINIMAS;
            if (File.Exists(path))
            {
                var serialNumber = GetSerialNumber();
                var lines = File.ReadAllLines(path, Encoding.UTF8);
                // A missing file or one with a different line count leaves the settings unchanged.
                if (lines.Length == DAT_FILE_LENGTH)
                {
                    var registrationCode = EncryptDecrypt(lines[0], serialNumber, false);
                    var adminDbResponse = EncryptDecrypt(lines[1], serialNumber, false);
                    // A failed parse leaves DateTime.MinValue; a blank run count parses as 0.
                    DateTime.TryParse(EncryptDecrypt(lines[2], serialNumber, false), out DateTime lastRunDate);
                    DateTime.TryParse(EncryptDecrypt(lines[3], serialNumber, false), out DateTime nextStatsUploadDate);
                    byte.TryParse(EncryptDecrypt(lines[4], serialNumber, false), out byte lastPartnerStatsUploadDate);

                    Properties.Settings.Default.RegistrationCode = registrationCode;
                    Properties.Settings.Default.IsRegistered = CheckServerResponse(adminDbResponse);

                    DateTime d = DateTime.Today;
                    // Several runs on the same day only raise the counter; a new day resets the
                    // date and the counter.
                    if (lastRunDate == d)
                    {
                        lastPartnerStatsUploadDate++;
                        lines[4] = EncryptDecrypt(lastPartnerStatsUploadDate.ToString(), serialNumber);
                    }
                    else if (lastRunDate < d)
                    {
                        lines[2] = EncryptDecrypt(d.ToString(FORMATO_SABLONAS), serialNumber);
                        lines[4] = EncryptDecrypt("", serialNumber);
                    }
                    else if (lastRunDate > d)
                    {
                        lines[2] = EncryptDecrypt(d.ToString(FORMATO_SABLONAS), serialNumber);
                        Properties.Settings.Default.IsRegistered = false;
                    }
                    // For example, a twenty-first run on one day or a check date of yesterday
                    // triggers the server call, which rewrites the file itself, hence the return.
                    if (nextStatsUploadDate < d || lastPartnerStatsUploadDate > PROGRAMOS_PALEIDIMO_LIMITAS)
                    {
                        CheckRegistrationOnServer(registrationCode, false);
                        return;
                    }
                    File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + DAT_FAILO_PAVADINIMAS, lines, Encoding.UTF8);
                }
            }
        }


        private string GetSerialNumber()
        {
            string serialNumber = "0";
            try
            {
                // Finds the volume whose Name equals the root of the current directory, for
                // example "C:\\".
                var clas = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Volume");
                var diskLetter = System.IO.Path.GetPathRoot(Environment.CurrentDirectory);
                foreach (ManagementObject diskData in clas.Get())
                {
                    if (diskLetter == diskData["Name"].ToString())
                    {
                        serialNumber = diskData["SerialNumber"].ToString();
                        break;
                    }
                }
            }
            catch (Exception) { }
            // The decimal serial is written in hex, e.g. 305419896 becomes "12345678"; with no
            // match or a WMI error it stays "0".
            return Convert.ToInt64(serialNumber).ToString("X");
        }


        /// <summary>
        /// Užšifruoja arba iššifruoja
        /// </summary>
        /// <param name="inputText">Tekstas užšifravimui arba iššifravimui</param>
        /// <param name="keyText">Raktas - bet koks kitas tekstas</param>
        /// <param name="uzsifruoti">Byla uzsifruojama, true - uzsifruoti tekstavsa, false - issifruoti</param>
        private string EncryptDecrypt(string inputText, string keyText, bool uzsifruoti = true)
        {
            String newString = "";
            byte j = 0;
            inputText = inputText.Trim();
            // Each character is shifted by its key character minus '9', cycling through the key;
            // decoding subtracts the same amount. With key ':' the input 'A' encodes to 'B', while
            // key '9' leaves it unchanged.
            for (int i = 0; i <= inputText.Length - 1; i++)
            {
                if (uzsifruoti)
                    newString += ((char)(inputText[i] + keyText[j] - '9')).ToString();
                else
                    newString += ((char)(inputText[i] - keyText[j] + '9')).ToString();
                j++;
                if (j > keyText.Length - 1) j = 0;
            }
            return newString;
        }

        /// <summary>
        /// Patikrina ar atsakymas iš programos serverio teigiamas (registracija ar statistikos atnaujinimas vyko sėkmingai)
        /// </summary>
        /// <param name="text">Serverio atsakymas</param>
        private bool CheckServerResponse(string text)
        {
            // A positive response has five dash-separated parts with none of the second, third and
            // fourth equal to "0".
            var parts = text.Split('-');
            if (parts.Length != 5) return false;
            if (parts[1] == "0" || parts[2] == "0" || parts[3] == "0") return false;
            return true;
        }
    }
}
