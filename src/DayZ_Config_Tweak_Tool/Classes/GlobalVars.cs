using System;
using System.IO;

namespace DayZ_Config_Tweak_tool.Classes
{
    /// <summary>
    /// Mutable app-wide state; the Documents-based paths are resolved once, when the class is first
    /// used.
    /// </summary>
    public static class GlobalVars
    {
        #region Paths
        // DayZ.cfg Path and Backup Path
        public static string cfg_path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DayZ", "DayZ.cfg");
        /// <summary>
        /// Backup lives beside DayZ.cfg in the same DayZ folder.
        /// </summary>
        public static string cfg_backup_path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DayZ", "DayZ.original.cfg");
        /// <summary>
        /// Stays empty until assigned elsewhere, so code reading it early must handle an empty
        /// path.
        /// </summary>
        public static string prf_path = ""; // Profile Path
        public static string prf_backup_path = "";  // Automatically set in Profile.cs class
        // DayZ_Config_Tweak_tool Program Log Path
        public static string err_path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DayZ", "DCTT_Log.txt");

        // Path of the downloaded new version
        public static string DLPath = "";
        #endregion

        #region Other
        /// <summary>
        /// Zero until a file has been read.
        /// </summary>
        public static int cfgLines = 0;                  // Number of lines in DayZ.cfg
        public static int prfLines = 0;                  // Number of lines in PROFILE.DayZProfile
        public static string APPNAME = "DayZ Config Tweak Tool";    // Application name
        public static bool isInitDone = false;           // Init Done
        public static bool wascfgRO = false;              // Is DayZ.cfg set as read-only?
        public static bool wasprfRO = false;              // Is PROFILE.DayZProfile read-only?
        public static bool ShouldPNWarn = false;         // Save to Player new Name Warn the user
        public static bool fromUpdate = false;           // True if application has been open after an update
        #endregion
    }
}
