/*
 * Reads and writes key values in one INI file through the Win32 private profile functions. The
 * path is fixed at construction but stays a public field. All reads go through one private call
 * that returns an empty string for a missing key. The typed readers parse that string and fall
 * back to the type's default value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rendanex.Classes
{
    class IniFile
    {

        public string path;

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern Int64 WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        private string IniReadValue(string Section, string Key)
        {
            // The 255-character buffer caps how much of a value can be read; longer values come
            // back cut short.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }

        public string IniReadValueString(string Section, string Key)
        {
            return IniReadValue(Section, Key);
        }

        public int IniReadValueInt(string Section, string Key)
        {
            int _i;
            // The TryParse result is ignored, so a missing, empty or malformed value yields 0.
            int.TryParse(IniReadValue(Section, Key), out _i);
            return _i;
        }

        public bool IniReadValueBool(string Section, string Key)
        {
            bool _i;
            // bool.TryParse accepts only "true" or "false" (in any case); something like "1" gives
            // false.
            bool.TryParse(IniReadValue(Section, Key), out _i);
            return _i;
        }

        public double IniReadValueDouble(string Section, string Key)
        {
            double _i;
            // Parsing uses the current culture, so whether "1.5" or "1,5" reads correctly depends
            // on the system settings; a failed parse gives 0.
            double.TryParse(IniReadValue(Section, Key), out _i);
            return _i;
        }
    }
}
