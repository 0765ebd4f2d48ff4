/*
 * Loads the DayZ profile into parallel arrays the first time the Profile class is used. The static
 * constructor takes the first *.vars.DayZProfile file in Documents\DayZ and derives the profile
 * path, the backup path and the profile name from it. It then clears the read-only flag, stores
 * each non-empty line at the same index across the arrays, saves the count in GlobalVars.prfLines
 * and restores the flag.
 */
using DayZ_Config_Tweak_tool.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DayZ_Config_Tweak_tool.Classes
{
    public static class Profile
    {
        #region Assign Variables
        /// <summary>
        /// Parallel arrays, one slot per stored line, with room for 1024 lines.
        /// </summary>
        public static string[] property = new string[1024];
        public static string[] propertyTL = new string[1024];
        public static string[] value = new string[1024];
        public static string[] line = new string[1024];
        public static bool[] goodType = new bool[1024];
        #endregion

        #region Profile Class Read PROFILE.DayZProfile
        static Profile()
        {
            // Find DayZ Profiles
            string[] path_vars;
            string path_to_DayZ = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DayZ");
            path_vars = Directory.GetFiles(path_to_DayZ, "*.vars.DayZProfile");
            // For example, "Player.vars.DayZProfile" gives "Player.DayZProfile", and the backup
            // path becomes "Player.original.DayZProfile".
            GlobalVars.prf_path = path_vars[0].Replace(".vars", "");
            Settings.Default.ProfileName = Path.GetFileNameWithoutExtension(GlobalVars.prf_path);
            GlobalVars.prf_backup_path = path_vars[0].Replace(".vars", ".original");

            int i = 0;
            String line;

            #region Make PROFILE.DayZProfile Not Read-Only
            // Get file info for PROFILE.DayZProfile
            FileInfo prf_fi = new FileInfo(GlobalVars.prf_path);
            // Check if profile is ReadOnly
            if (prf_fi.IsReadOnly)
            {
                // turn off the read-only flag for this file
                prf_fi.IsReadOnly = false;
                // Remember to restore the read-only flag
                GlobalVars.wasprfRO = true;
            }
            #endregion

            // Read the file and fill arrays
            StreamReader prffile = new StreamReader(GlobalVars.prf_path);
            while ((line = prffile.ReadLine()) != null)
            {
                if ((line != null) && (line.Length > 0))
                {
                    // Lines with braces or "class " are structure lines, kept verbatim in
                    // Profile.line; all other lines are parsed as key=value.
                    if (!line.Contains("{") && !line.Contains("}") && !line.Contains("class "))
                    {
                        goodType[i] = true;
                        // Drops the last character, so "gamma=1.2;" gives property "gamma" and
                        // value "1.2".
                        line = line.Remove(line.Length - 1);

                        List<string> tmp = line.Split('=').ToList();
                        Profile.line[i] = "";
                        property[i] = tmp[0];
                        propertyTL[i] = tmp[0].ToLower();
                        value[i] = tmp[1];
                    }
                    else
                    {
                        goodType[i] = false;
                        Profile.line[i] = line;
                        property[i] = "";
                        propertyTL[i] = "";
                        value[i] = "";
                    }

                    // Only non-empty lines advance i, so blank lines are not stored.
                    i++;
                }
            }
            GlobalVars.prfLines = i;        // number of actual lines in PROFILE.DayZProfile
            prffile.Close();

            #region Set PROFILE.DayZProfile as Read-Only
            // Sets the flag again only if it was set before reading.
            if (GlobalVars.wasprfRO)
            {
                prf_fi.IsReadOnly = true;
            }
            #endregion
        }
        #endregion
    }
}
