using System;
using System.IO;

namespace Lanrolin.Core
{
    /// <summary>
    /// The product licence. A licence code is checked against the vendor's key, which this build
    /// does not hold, so no code validates: every check refuses, and the licensed modules and
    /// devices stay closed.
    /// </summary>
    public class License
    {
        public enum ValidateState
        {
            Valid,
            Licensed,
            NotLicensed,
            Invalid,
            Expired,
            ModuleNoLicensed,
            ModuleMaximumCounter
        }

        public enum ModuleType
        {
            Printing,
            Signing
        }

        /// <summary>
        /// The expiry date of a licence that never expires.
        /// </summary>
        public static readonly DateTime UnlimitedTime = DateTime.MaxValue;

        /// <summary>
        /// The licence code as a person typed it, kept in Lanrolin.lic beside Settings.ini.
        /// </summary>
        public string Code
        {
            get { return File.Exists(CodePath) ? File.ReadAllText(CodePath).Trim() : ""; }
            set { File.WriteAllText(CodePath, value ?? ""); }
        }

        /// <summary>
        /// Time-limited licences expire; with no valid licence there is no time limit to show.
        /// </summary>
        public DateTime ExpiredDate => UnlimitedTime;

        public int DaysLeft => ExpiredDate == UnlimitedTime ? int.MaxValue : (int)(ExpiredDate - DateTime.Today).TotalDays;

        /// <summary>
        /// Number of licensed printer ports (Settings.Devices).
        /// </summary>
        public int Devices => Validate() == ValidateState.Valid ? int.MaxValue : 0;

        public ValidateState Validate()
        {
            // A code can only be verified with the vendor's key, which is not part of this build.
            return Code == "" ? ValidateState.NotLicensed : ValidateState.Invalid;
        }

        public ValidateState Validate(ModuleType module)
        {
            return Validate() == ValidateState.Valid ? ValidateState.Licensed : ValidateState.ModuleNoLicensed;
        }

        private static string CodePath => Path.Combine(Path.GetDirectoryName(Statics.SettingsPath), "Lanrolin.lic");
    }
}
