/*
 * The rules and error paths that the jobs rest on: the command line's branches, the key box's
 * grouping, the host page's choice, and the failures of activation and of writing a file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelroVik.LicenseActivator;
using SelroVik.LicenseActivator.Models;
using Xunit;
using static LicenseActivator.Tests.Wizard;
using Views = SelroVik.LicenseActivator.Views;

namespace LicenseActivator.Tests
{
    /// <summary>
    /// xUnit calls Dispose after each test, and Dispose clears XF_CWD so that a later test parses
    /// its command line without the override.
    /// </summary>
    public class RuleTests : IDisposable
    {
        readonly string dir = NewDirectory();

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XF_CWD", null);
        }

        /// <summary>
        /// Returns the message of the exception that ParseArgs throws; JobTests shows the same text
        /// placed into the usage message.
        /// </summary>
        static string Refusal(params string[] args)
        {
            return Assert.Throws<InvalidCommandLineArgumentException>(() => ParseArgs(args)).Message;
        }

        [Fact]
        public void BadCommandLinesAreRefusedWithTheirReason()
        {
            Assert.Equal("Invalid -bogus parameter specified!", Refusal("-output", dir, "-bogus"));
            Assert.Equal("Missing value for the -title parameter!", Refusal("-output", dir, "-title"));
            // A relative path is refused while XF_CWD is unset.
            Assert.Equal("out: Specified path is not absolute!", Refusal("-output", "out"));
            string missing = Path.Combine(dir, "no", "license.lic");
            // The parent directory no does not exist, so the whole path is named.
            Assert.Equal(missing + ": No such file or directory!", Refusal("-output", missing));
            // With no arguments and no XF_CWD, -output is required.
            Assert.Equal("Missing -output parameter!", Refusal());
            // An input that does not exist is reported with its path as given.
            Assert.Equal("nofile.lic: No such file or directory!", Refusal("-output", dir, "-input", "nofile.lic"));
        }

        [Fact]
        public void TheOutputPathIsADirectorysLicenceFileOrTheFileGiven()
        {
            // A directory gets license.lic appended.
            ParseArgs("-output", dir);
            Assert.Equal(Path.Combine(dir, "license.lic"), AppConfig.OutputFile);

            // A path to a file in an existing directory is kept unchanged, even though the file
            // does not exist yet.
            ParseArgs("-output", Path.Combine(dir, "mine.lic"));
            Assert.Equal(Path.Combine(dir, "mine.lic"), AppConfig.OutputFile);

            // With XF_CWD set to dir's parent, the bare name of dir is resolved against it, giving
            // the same path as the absolute directory.
            Environment.SetEnvironmentVariable("XF_CWD", Path.GetDirectoryName(dir));
            ParseArgs("-output", Path.GetFileName(dir));
            Assert.Equal(Path.Combine(dir, "license.lic"), AppConfig.OutputFile);

            // With XF_CWD set and no arguments, the output defaults to license.lic in that
            // directory.
            Environment.SetEnvironmentVariable("XF_CWD", dir);
            ParseArgs();
            Assert.Equal(Path.Combine(dir, "license.lic"), AppConfig.OutputFile);
        }

        [Fact]
        public void TheKeyBoxGroupsKeysIntoBlocksOfFive()
        {
            using (var form = Start("-output", dir))
            {
                TextBox box = form.Page<Views.SelectActivationMethod>().textBox_ActivateOverInternet;

                // Typing over a selection replaces it: xyz is overwritten, the dash and the space
                // are dropped, and the 11 remaining characters group as abcde-12345-f, too short
                // to enable Next.
                Type(box, "xyz");
                box.SelectAll();
                Type(box, "abcde-12 345f");
                Assert.Equal("abcde-12345-f", box.Text);
                Assert.False(form.Button(ButtonType.Next).Enabled);

                // Inserting X at position 2 shifts the rest and regroups it: abXcde12345f becomes
                // abXcd-e1234-5f, with the caret just after X.
                box.Select(2, 0);
                Type(box, "X");
                Assert.Equal("abXcd-e1234-5f", box.Text);
                Assert.Equal(3, box.SelectionStart);

                // Of eleven more characters only eight fit under the 20-character limit, so
                // ghijklmn is kept, opq is dropped, and the whole key enables Next.
                box.Select(box.Text.Length, 0);
                Type(box, "ghijklmnopq");
                Assert.Equal("abXcd-e1234-5fghi-jklmn", box.Text);
                Assert.True(form.Button(ButtonType.Next).Enabled);
            }
        }

        [Fact]
        public void AnotherComputersHostIdsComeFromItsFile()
        {
            string file = Path.Combine(dir, "other.hostid");
            // The host ID file holds one line that ends in a newline.
            File.WriteAllText(file, "HOSTNAME=other" + Environment.NewLine);
            using (var form = Start("-output", dir))
            {
                Type(form.Page<Views.SelectActivationMethod>().textBox_ActivateOverInternet, Key);
                form.Press(ButtonType.Next);
                var page = form.Page<Views.SelectHostIDs>();

                page.radioButton_DifferentComputer.PerformClick();
                // Choosing the other computer disables Next until a file is picked.
                Assert.False(form.Button(ButtonType.Next).Enabled);
                AnswerDialogs(() => page.button_DifferentComputer.PerformClick(), file);
                form.Press(ButtonType.Next);

                Assert.True(form.Page<Views.OnlineActivation>().Visible);
                // The host ID read from the file no longer has its newline.
                Assert.Equal("HOSTNAME=other", LmxClient.HostID);
                // Switching back to this computer replaces it with the IDs computed for this
                // machine.
                form.Press(ButtonType.Previous);
                page.radioButton_ThisComputer.PerformClick();
                form.Press(ButtonType.Next);
                Assert.NotEqual("HOSTNAME=other", LmxClient.HostID);
            }
        }

        [Fact]
        public void ActivationWithoutTheServiceLogsTheErrorAndOffersActivateAgain()
        {
            using (var form = Start("-output", dir))
            {
                var page = form.ToActivationPage();

                form.Press(ButtonType.Next);
                WaitFor(() => page.label.Text == "Activation failed!");

                Assert.Contains("Creating license request...", page.logTextBox.Text);
                // The log's last line is something logged after the request began, not the start
                // message.
                Assert.DoesNotContain("Creating license request...", page.logTextBox.Text.Split('\n').Last());
                Assert.Equal("Activate", form.Button(ButtonType.Next).Text);
                // After the failure Previous reads Previous again, where it read Cancel while the
                // request ran.
                Assert.Equal("Previous", form.Button(ButtonType.Previous).Text);
            }
        }

        [Fact]
        public void CancelStopsWaitingForTheService()
        {
            using (var form = Start("-output", dir))
            {
                var page = form.ToActivationPage();
                form.Press(ButtonType.Next);

                // Previous acts as Cancel here, and the status returns to NotStarted at once.
                form.Press(ButtonType.Previous);

                Assert.Equal(LacActivationStatus.NotStarted, LacEnduser.ActivationStatus);
                Assert.Equal("Activate", form.Button(ButtonType.Next).Text);
                Assert.True(page.Visible);
                // The abandoned request still ends and marks the page failed; waiting for it makes
                // that happen before the form is disposed.
                WaitFor(() => page.label.Text == "Activation failed!");
            }
        }

        [Fact]
        public void AFailedExportWarnsWithoutAskingForAnotherPath()
        {
            using (var form = Start("-output", dir))
            {
                string file = Path.Combine(NewDirectory(), "this.hostid");
                AnswerDialogs(() => form.Page<Views.SelectActivationMethod>().button_ExportHostIDs.PerformClick(), file);
                Directory.Delete(Path.GetDirectoryName(file));

                // No paths are given, so only a message box is expected; unlike the unwritable
                // licence output, no file dialog asks for another path.
                var dialogs = AnswerDialogs(() => form.Press(ButtonType.Next));

                Assert.Contains(file, dialogs.Single());
                // The wizard stays open after the failed write.
                Assert.False(form.IsDisposed);
            }
        }
    }
}
