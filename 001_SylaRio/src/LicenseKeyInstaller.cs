/*
 * Runs as an installer component during setup and removal. Install first launches haspdinst.exe
 * from beside the assembly and waits for it to finish, then creates the license key file.
 * Uninstall deletes that key file. Each step has its own try block and failures are only written
 * to the install log, so one failing step does not stop the next; only base.Install sits outside a
 * try and can still throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Diagnostics;

namespace SylaRio
{
    /// <summary>
    /// Installer for the HASP driver and the license key file
    /// </summary>
    [RunInstaller(true)]
    public partial class LicenseKeyInstaller : Installer
    {
        /// <summary>
        /// constructor
        /// </summary>
        public LicenseKeyInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Execute installation procedures.
        /// </summary>
        /// <param name="stateSaver">State storage parameters corresponding to InstallUtil's State Saving command</param>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            // Install USB driver
            try
            {
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                string file = "haspdinst.exe";
                // If the assembly's directory cannot be determined, the bare file name is used as
                // given.
                if (!string.IsNullOrEmpty(dir))
                {
                    file = Path.Combine(dir, file);
                }

                Process p = new Process();
                p.StartInfo.FileName = file;
                p.StartInfo.Arguments = "-install -criticalmsg";
                p.Start();
                // The process must exit before ExitCode is read, because reading ExitCode while
                // the process is still running throws.
                p.WaitForExit();

                string logMessage = string.Format("HASP driver installation result is {0}.", p.ExitCode);
                Context.LogMessage(logMessage);
            }
            catch (System.Exception ex)
            {
                // A failure to start the program, such as a missing file, is only logged, and
                // installation goes on to create the key file.
                string logMessage = "HASP driver was not installed.(" + ex.Message + ")";
                Context.LogMessage(logMessage);
            }

            // Create a license key file
            try
            {
                License.CreateKeyFile();

                string logMessage = "Key file is created. (" + License.KeyFilePath + ")";
                Context.LogMessage(logMessage);
            }
            catch (System.Exception ex)
            {
                string logMessage = "Key file can not be created. (" + License.KeyFilePath + "): " + ex.Message;
                Context.LogMessage(logMessage);
            }
        }

        /// <summary>
        /// Execute uninstallation procedure
        /// </summary>
        /// <param name="savedState">State storage parameters corresponding to InstallUtil's State Reference Add command</param>
        public override void Uninstall(IDictionary savedState)
        {
            try
            {
                // Errors from the base uninstall are ignored so that the key file is still
                // removed.
                base.Uninstall(savedState);
            }
            catch
            {
            }

            // Delete license key file
            string path = License.KeyFilePath;
            // The path is read before deletion so that every log message can name it.
            try
            {
                bool ret = License.DeleteKeyFile();
                // A false result is logged as the file not existing, not as an error.
                if (ret)
                {
                    string logMessage = "Key file is deleted. (" + path + ")";
                    Context.LogMessage(logMessage);
                }
                else
                {
                    string logMessage = "Key file do not exist. (" + path + ")";
                    Context.LogMessage(logMessage);
                }
            }
            catch (System.Exception ex)
            {
                string logMessage = "Key file can not be deleted. (" + path + "): " + ex.Message;
                Context.LogMessage(logMessage);
            }
        }
    }
}
