/*
 * Hooks a process-wide unhandled-exception handler at startup that overwrites a log file with the
 * config and profile paths plus the exception text, then tells the user where the log is.
 */
using System;
using System.IO;
using System.Windows;
using DayZ_Config_Tweak_tool.Classes;

namespace DayZ_Config_Tweak_tool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region On Application Startup
        protected override void OnStartup(StartupEventArgs e)
        {
            // Subscribed before base.OnStartup so failures raised during the rest of startup are
            // also logged.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            base.OnStartup(e);
        }
        #endregion

        #region Unhandled Error
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // This StreamWriter constructor replaces any earlier log rather than appending to it.
            TextWriter w = new StreamWriter(GlobalVars.err_path);
            w.WriteLine(GlobalVars.cfg_path + "\n" + GlobalVars.prf_path + "\n");
            w.WriteLine(e.ExceptionObject.ToString());
            w.Close();

            System.Windows.MessageBox.Show("Application Crashed and error log was created in:\n" + GlobalVars.err_path + "\nPlease send me that DCTT_Log.txt as an E-mail attachment to developer@mail.example", GlobalVars.APPNAME, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        #endregion
    }
}
