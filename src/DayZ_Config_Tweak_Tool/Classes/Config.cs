using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DayZ_Config_Tweak_tool.Classes
{
    public static class Config
    {
        #region Assign Variables
        public static string[] property = new string[1024];
        public static string[] propertyTL = new string[1024];
        public static string[] value = new string[1024];
        #endregion

        #region Config Class Read DayZ.cfg
        static Config()
        {
            int i = 0;
            String line;

            #region Make DayZ.cfg Not Read-Only
            // Get file info for DayZ.cfg
            FileInfo cfg_fi = new FileInfo(GlobalVars.cfg_path);
            // Check if cfg is ReadOnly
            if (cfg_fi.IsReadOnly)
            {
                // turn off the read-only flag for this file
                cfg_fi.IsReadOnly = false;
                // Remember to restore the read-only flag
                GlobalVars.wascfgRO = true;
            }
            #endregion

            // Read the file and fill arrays
            StreamReader cfgfile = new StreamReader(GlobalVars.cfg_path);
            while ((line = cfgfile.ReadLine()) != null)
            {
                if ((line != null) && (line.Length > 3))
                {
                    line = line.Remove(line.Length - 1);

                    List<string> tmp = line.Split('=').ToList();
                    property[i] = tmp[0];
                    propertyTL[i] = tmp[0].ToLower();
                    value[i] = tmp[1];

                    i++;
                }
            }
            GlobalVars.cfgLines = i;        // number of actual lines in DayZ.cfg
            cfgfile.Close();

            #region Set DayZ.cfg as Read-Only
            if (GlobalVars.wascfgRO)
            {
                cfg_fi.IsReadOnly = true;
            }
            #endregion
        }
        #endregion
    }
}
