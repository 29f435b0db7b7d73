/*
 * Reads and writes single values in a Windows INI file through the kernel32 profile-string
 * functions, addressed by section and key. Each call goes straight to the file named by Path, and
 * nothing is cached between calls. WriteValue escapes a leading or trailing double quote, and
 * ReadValue undoes that escaping. The typed readers all go through ReadValue and return the
 * caller's default when the text does not parse.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Lanrolin.Core
{
    public class IniFile
    {
        #region Dll Imports

        /// <summary>
        /// Target file for every read and write; changing it through Path redirects all later
        /// calls.
        /// </summary>
        private string path;

        /// <summary>
        /// Unicode entry points, so section, key and value keep non-ANSI characters; a zero return
        /// means failure, which WriteValue checks.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #endregion

        #region Constructor

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        #endregion

        #region Methods

        public void WriteValue(string Section, string Key, string Value)
        {
            // A null value is written as an empty string, so the key stays in the file with no
            // value instead of being removed.
            string escaped = Value ?? String.Empty;
            // The profile API strips a pair of quotes around a value, so edge quotes get a
            // backslash: "abc" is stored as \"abc\" and read back as "abc".
            if (escaped.StartsWith("\""))
                escaped = escaped.Insert(0, "\\");
            if (escaped.EndsWith("\""))
                escaped = escaped.Insert(escaped.Length - 1, "\\");

            // On failure it waits two seconds and tries once more; a second failure raises a
            // LanrolinException of type ControlJob.
            if (WritePrivateProfileString(Section, Key, escaped, Path) == 0)
            {
                Sleep(2);
                if (WritePrivateProfileString(Section, Key, escaped, Path) == 0)
                    throw new LanrolinException("Cannot write to file '" + Path + "'.", LogFile.MessageType.ControlJob);
            }
        }

        public String ReadValue(string Section, string Key)
        {
            // Values longer than the 2048-character buffer come back truncated, and a missing key
            // yields an empty string.
            StringBuilder retVal = new StringBuilder(MAXSTRING);
            GetPrivateProfileString(Section, Key, "", retVal, MAXSTRING, Path);
            string value = retVal.ToString();
            // Reverses the escaping in WriteValue: \"abc\" loses index 0 and then the backslash at
            // Length-2, giving "abc".
            if (value.StartsWith("\\\""))
                value = value.Remove(0, 1);
            if (value.EndsWith("\\\""))
                value = value.Remove(value.Length - 2, 1);
            return value;
        }

        public String ReadString(string Section, string Key)
        {
            return ReadValue(Section, Key);
        }

        public int ReadInt32(string Section, string Key, int Default = 0)
        {
            int retVal = new int();
            // A missing key reads as an empty string, which fails to parse and yields Default.
            if (int.TryParse(ReadValue(Section, Key), out retVal))
                return retVal;
            else
                return Default;
        }

        public long ReadInt64(string Section, string Key, long Default = 0)
        {
            long retVal = new long();
            if (long.TryParse(ReadValue(Section, Key), out retVal))
                return retVal;
            else
                return Default;
        }

        public bool ReadBoolean(string Section, string Key, bool Default = false)
        {
            // Only a stored value of exactly 1 gives true; 2 or yes gives false, and a missing key
            // maps Default to 1 or 0.
            return (ReadInt32(Section, Key, Default ? 1 : 0) == 1);
        }

        public double ReadDouble(string Section, string Key, double Default = 0)
        {
            double retVal = new double();
            // Parsing uses the current culture, so a stored 1.5 may fail under a comma-decimal
            // culture and return Default.
            if (double.TryParse(ReadValue(Section, Key), out retVal))
                return retVal;
            else
                return Default;
        }

        private static void Sleep(double seconds)
        {
            // Spins on the system clock until more than the given seconds have passed, keeping the
            // thread busy the whole time.
            DateTime start = DateTime.Now;
            bool waiting = true;
            while (waiting)
            {
                if ((DateTime.Now - start).TotalSeconds > seconds)
                    waiting = false;
            }
        }

        #endregion

        #region Propeties

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        #endregion

        #region Private constant fields

        private const int MAXSTRING = 2048;

        #endregion
    }
}
