/*
 * One test for each job of the wizard, each run through the program's own form and pages.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using LicenseActivator.LAC;
using SelroVik.LicenseActivator;
using SelroVik.LicenseActivator.Models;
using Xunit;
using static LicenseActivator.Tests.Wizard;
using Views = SelroVik.LicenseActivator.Views;

namespace LicenseActivator.Tests
{
    /// <summary>
    /// Each test starts from fresh temporary directories and checks the outcome of one complete
    /// job, mostly by what lands in the output directory and whether the form has closed.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty output
        /// directory, which TrialFinishesWithoutALicence needs when it asserts that the directory
        /// stays empty.
        /// </summary>
        readonly string dir = NewDirectory();

        /// <summary>
        /// The input goes into a separate new directory, so it never counts as output in dir and it
        /// survives when a test deletes dir.
        /// </summary>
        string LicenseFile(string text)
        {
            string file = Path.Combine(NewDirectory(), "old.lic");
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void BadCommandLineShowsTheUsageAndTheReason()
        {
            // Main is not public, so it is found by reflection; the arguments are wrapped in an
            // object array so that Invoke passes the string array as Main's single parameter
            // instead of spreading it.
            MethodInfo main = typeof(LicenseActivatorForm).Assembly.GetType("SelroVik.LicenseActivator.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

            var dialogs = AnswerDialogs(() => main.Invoke(null, new object[] { new[] { "-output", dir, "-bogus" } }));

            // Single asserts that exactly one message box appeared, and its text is the usage text
            // filled in with the same reason that ParseArgs puts in its exception.
            Assert.Equal(string.Format(AppConfig.Usage, "Invalid -bogus parameter specified!"), dialogs.Single());
        }

        [Fact]
        public void SilentInstallCopiesTheInputWithoutAWindow()
        {
            // UseShellExecute must be false for the child's environment variables to be changed.
            var start = new ProcessStartInfo("mono")
            {
                Arguments = string.Format("\"{0}\" -input \"{1}\" -output \"{2}\"",
                    typeof(LicenseActivatorForm).Assembly.Location, LicenseFile("silent"), dir),
                UseShellExecute = false,
            };
            // Without DISPLAY the child process has no X display, so it exits with 0 only if the
            // -input path needs no window.
            start.EnvironmentVariables.Remove("DISPLAY");

            using (Process process = Process.Start(start))
            {
                // No timeout is given, so a child that hangs stalls the test run.
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
            Assert.Equal("silent", File.ReadAllText(Path.Combine(dir, "license.lic")));
        }

        [Fact]
        public void TheWizardOpensTitledOnItsFirstPage()
        {
            using (var form = Start("-output", dir, "-trial", "-title", "Activate Product"))
            {
                Assert.Equal("Activate Product", form.Text);
                // A new default Form carries the default icon, so a different instance shows that
                // the wizard set its own.
                Assert.NotSame(new Form().Icon, form.Icon);
                var page = form.Page<Views.SelectActivationMethod>();
                Assert.True(page.Visible);
                Assert.True(page.radioButton_Trial.Visible);
                Assert.False(form.Page<Views.SelectHostIDs>().Visible);
                Assert.False(form.Button(ButtonType.Previous).Enabled);
            }
            // Without -title the parsed title is still non-empty, and the window shows that
            // default.
            using (var form = Start("-output", dir))
            {
                Assert.NotEmpty(AppConfig.Title);
                Assert.Equal(AppConfig.Title, form.Text);
                Assert.False(form.Page<Views.SelectActivationMethod>().radioButton_Trial.Visible);
            }
        }

        [Fact]
        public void TrialFinishesWithoutALicence()
        {
            // The form is not in a using block, since Finish is expected to close and dispose it.
            var form = Start("-output", dir, "-trial");
            form.Page<Views.SelectActivationMethod>().radioButton_Trial.PerformClick();
            Assert.Equal("Finish", form.Button(ButtonType.Next).Text);

            form.Press(ButtonType.Next);

            Assert.True(form.IsDisposed);
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void APreviouslyActivatedLicenceIsCopiedToTheOutput()
        {
            var form = Start("-output", dir);
            string file = LicenseFile("activated before");

            // The button opens a file dialog, which AnswerDialogs answers with the prepared
            // licence file.
            AnswerDialogs(() => form.Page<Views.SelectActivationMethod>().button_AlreadyActivated.PerformClick(), file);
            form.Press(ButtonType.Next);

            Assert.True(form.IsDisposed);
            Assert.Equal("activated before", File.ReadAllText(Path.Combine(dir, "license.lic")));
        }

        [Fact]
        public void ExportWritesThisComputersHostIds()
        {
            var form = Start("-output", dir);
            string file = Path.Combine(dir, "this.hostid");

            AnswerDialogs(() => form.Page<Views.SelectActivationMethod>().button_ExportHostIDs.PerformClick(), file);
            form.Press(ButtonType.Next);

            string hostIds = "";
            Assert.Equal(LMX_STATUS.LMX_STATUS_OK, new LMX().HostidSimple(LMX_HOSTID_TYPE.LMX_HOSTID_TYPE_ALL, ref hostIds));
            Assert.Equal(hostIds + Environment.NewLine, File.ReadAllText(file));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void OnlineActivationIsRefusedByTheService()
        {
            var form = Start("-output", dir);
            HttpListener service;
            using (var client = new LAC_EnduserPortClient())
            {
                service = LacService.LacServiceStandIn.Start(client.Endpoint.Address.Uri + "/");
            }
            try
            {
                var page = form.ToActivationPage();
                // Typing the 25-character Key keeps only its first 20 characters, grouped as
                // ABCDE-12345-FGHIJ-67890, which is the key that the refusal names.
                Assert.Equal("Activate", form.Button(ButtonType.Next).Text);

                form.Press(ButtonType.Next);
                // While the request runs, Previous acts as Cancel.
                Assert.Equal("Cancel", form.Button(ButtonType.Previous).Text);
                WaitFor(() => page.label.Text == "Activation failed!");

                Assert.Contains("The activation key ABCDE-12345-FGHIJ-67890 is invalid.", page.logTextBox.Text);
                Assert.Equal(page.progressBar.Maximum, page.progressBar.Value);
                Assert.Equal("Activate", form.Button(ButtonType.Next).Text);
                Assert.True(form.Button(ButtonType.Next).Enabled);
                Assert.False(File.Exists(AppConfig.OutputFile));
            }
            finally
            {
                // The listener is stopped and the form disposed even when an assertion fails, so
                // the address is free for later tests.
                service.Stop();
                form.Dispose();
            }
        }

        [Fact]
        public void AnUnwritableOutputAsksForAnotherPath()
        {
            var form = Start("-output", dir);
            string other = Path.Combine(NewDirectory(), "other.lic");
            AnswerDialogs(() => form.Page<Views.SelectActivationMethod>().button_AlreadyActivated.PerformClick(), LicenseFile("moved"));
            // Deleting dir makes writing dir/license.lic fail, while the input, kept elsewhere,
            // remains.
            Directory.Delete(dir);

            var dialogs = AnswerDialogs(() => form.Press(ButtonType.Next), other);

            // The first dialog is the error message naming the unwritable path; the second is the
            // file dialog that asks for another path, answered with other.
            Assert.Contains(Path.Combine(dir, "license.lic"), dialogs[0]);
            Assert.Equal("Select license file", dialogs[1]);
            Assert.False(form.IsDisposed);
            // The wizard stays open after the new path is chosen; the input is checked at that
            // path only after this second Next.
            form.Press(ButtonType.Next);
            Assert.Equal("moved", File.ReadAllText(other));
        }

        [Fact]
        public void PreviousGoesBackKeepingWhatWasEntered()
        {
            using (var form = Start("-output", dir))
            {
                var first = form.Page<Views.SelectActivationMethod>();
                Type(first.textBox_ActivateOverInternet, Key);
                form.Press(ButtonType.Next);
                form.Page<Views.SelectHostIDs>().radioButton_DifferentComputer.PerformClick();
                Assert.True(form.Page<Views.SelectHostIDs>().Visible);

                // Going back shows the same page instance, still holding the grouped key, and the
                // host page keeps its choice for when Next is pressed again.
                form.Press(ButtonType.Previous);

                Assert.True(first.Visible);
                Assert.False(form.Page<Views.SelectHostIDs>().Visible);
                Assert.Equal("ABCDE-12345-FGHIJ-67890", first.textBox_ActivateOverInternet.Text);
                Assert.False(form.Button(ButtonType.Previous).Enabled);
                form.Press(ButtonType.Next);
                Assert.True(form.Page<Views.SelectHostIDs>().radioButton_DifferentComputer.Checked);
            }
        }
    }
}
