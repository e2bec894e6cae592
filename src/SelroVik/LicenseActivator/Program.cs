/*
 * Parses the command line, then either copies the given input licence file over the output path
 * and exits without any window, or runs the wizard form. Any exception is shown with the usage
 * text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelroVik.LicenseActivator.Models;

namespace SelroVik.LicenseActivator
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                AppConfig.ParseArgs(args); // throws
                if (!string.IsNullOrEmpty(AppConfig.InputFile))
                {
                    // This is for silent mode, allow overwrite
                    File.Copy(AppConfig.InputFile, AppConfig.OutputFile, true); // throws
                    // Ends the process here, so the wizard form is never created in silent mode.
                    Environment.Exit(0);
                }
                Application.Run(new LicenseActivatorForm()); // throws
            }
            catch (Exception e)
            {
                MessageBox.Show(
                    string.Format(AppConfig.Usage, e.Message),
                    "X-Formation License Activator",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return;
            }
        }
    }
}
