/*
 * Reads and writes keys of an INI file through the Win32 private-profile functions in kernel32.
 * The file path is stored once by the constructor or by SetFileName, and every later read or write
 * passes that stored path to the native call. Reads return a caller-supplied default when the call
 * yields no text.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SELVILOR.Printer.Components {
    public class IniFile {
        public string IniFileFullPath;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFile(string sIniFileName) {
            SetFileName(sIniFileName);
        }

        /// <summary>
        /// Stores the path even when the file is missing. The result is true only for a non-empty
        /// path that exists, so a false result does not stop later reads or writes from using the
        /// path.
        /// </summary>
        public bool SetFileName(string iniFileName) {
            IniFileFullPath = iniFileName;

            if (IniFileFullPath != string.Empty) {
                if (File.Exists(IniFileFullPath)) {
                    return true;
                }
            }
            return false;
        }

        // 쓰기
        public void IniWriteValue(string Section, string Key, string Value) {
            _ = WritePrivateProfileString(Section, Key, Value, IniFileFullPath);
        }
        // 읽기
        public string IniReadValue(string Section, string Key, string Default) {
            // A 255-character buffer caps how much of a value is returned. An empty native default
            // makes a missing key and an empty value look the same, so both return Default:
            // reading an absent "Port" key with Default "9100" yields "9100".
            StringBuilder retVal = new StringBuilder(255);
            _ = GetPrivateProfileString(Section, Key, "", retVal, retVal.Capacity, IniFileFullPath);
            return retVal.Length > 0 ? retVal.ToString() : Default;
        }
    }
}
