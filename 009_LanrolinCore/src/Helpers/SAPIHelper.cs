/*
 * Locates an assembly through a registry value under HKEY_LOCAL_MACHINE and loads it once into a
 * static field shared by all instances. SAPICrypt then creates an object of a named type from that
 * assembly; when the assembly is not found, obj stays null.
 */
using Microsoft.Win32;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Reflection;


namespace Lanrolin.Core.Helpers
{
    public abstract class SAPIHelper
    {
        protected static Assembly ArxDll;
        protected object obj;

        /// <summary>
        /// Returns the full file path only when the registry value exists and the file is present
        /// there, otherwise an empty string.
        /// </summary>
        private static string GetArxDllPath()
        {
            string keyvalueInstallPath;
            //Check if inNow ARX install path is specified in registry
            if (Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\ARL\\SAPI", "install_path", null) != null)
            {
                keyvalueInstallPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\ARL\\SAPI", "install_path", null).ToString();
                if (File.Exists(keyvalueInstallPath + Path.DirectorySeparatorChar + "sapicryptcom.dll"))
                    return keyvalueInstallPath + Path.DirectorySeparatorChar + "sapicryptcom.dll";
            }
            return "";
        }

        protected SAPIHelper()
        {
            if ((ArxDll == null) && (GetArxDllPath() != ""))
                ArxDll = System.Reflection.Assembly.LoadFrom(GetArxDllPath());
        }
        public class SAPICrypt : SAPIHelper
        {
            public SAPICrypt() : base()
            {
                if (ArxDll != null)
                    obj = ArxDll.CreateInstance("SAPILib.SAPICrypt");
            }
        }
    }
}
