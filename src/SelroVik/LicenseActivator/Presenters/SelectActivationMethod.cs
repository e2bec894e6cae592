/*
 * Runs the first wizard page, where the user picks one of four options: online activation with a
 * key, importing an existing licence file, exporting this machine's host identifiers, or a trial
 * when the command line allows it. Only the text box beside the chosen option stays enabled, and
 * the navigation state is worked out again after every click or keystroke. The key box regroups
 * typed characters into blocks of five joined by dashes, and LacEnduser reads the key from it
 * through a delegate. Online activation leads on to the host-selection page. The other options
 * finish here: OnFinish exports identifiers or copies the chosen licence file, and relaunches the
 * tool elevated when the copy fails without administrator rights.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using SelroVik.LicenseActivator.Models;

namespace SelroVik.LicenseActivator.Presenters
{
    public class SelectActivationMethod : Presenter<Views.SelectActivationMethod>
    {
        public SelectActivationMethod()
            : base()
        {
            BindEventHandlers();

            // The trial option is shown only when -trial set AppConfig.Trial.
            if (AppConfig.Trial == false)
            {
                concreteView.HideTrialRadioButton();
            }
        }

        public override void ShowView()
        {
            UpdateNavigation();

            base.ShowView();
        }

        public void BindEventHandlers()
        {
            // Online activation is the default choice, so only its key box starts enabled.
            concreteView.radioButton_ActivateOverInternet.Checked = true;
            EnableTextBox(concreteView.textBox_ActivateOverInternet);

            // LacEnduser gets the key by calling this delegate, so it sees the box's text at the
            // moment it asks.
            LacEnduser.GetActivationKey += delegate()
            {
                return concreteView.textBox_ActivateOverInternet.Text;
            };
            
            // Clicking anywhere in a group box selects its option through that radio button's own
            // Click handler.
            concreteView.groupBox_ActivateOverInternet.Click += delegate(object c, EventArgs e)
            {
                concreteView.radioButton_ActivateOverInternet.PerformClick();
            };

            concreteView.groupBox_AlreadyActivated.Click += delegate(object c, EventArgs e)
            {
                concreteView.radioButton_AlreadyActivated.PerformClick();
            };

            concreteView.groupBox_ExportHostIDs.Click += delegate(object c, EventArgs e)
            {
                concreteView.radioButton_ExportHostIDs.PerformClick();
            };

            // KeyUp refreshes the navigation after a key press has changed the text, because
            // KeyPress fires before the character is inserted.
            concreteView.textBox_ActivateOverInternet.KeyUp += delegate(object c, KeyEventArgs e)
            {
                UpdateNavigation();
            };

            concreteView.textBox_AlreadyActivated.KeyUp += delegate(object c, KeyEventArgs e)
            {
                UpdateNavigation();
            };

            concreteView.textBox_ExportHostIDs.KeyUp += delegate(object c, KeyEventArgs e)
            {
                UpdateNavigation();
            };

            concreteView.textBox_ActivateOverInternet.KeyPress += delegate(object sender, KeyPressEventArgs e)
            {
                TextBox sentBox = sender as TextBox;
                // Backspace, the paste character that Ctrl+V types, and a box already at
                // MaxLength are left to the TextBox's default handling.
                if (e.KeyChar == (char)Keys.Back || e.KeyChar == (char)22 || sentBox.Text.Length == sentBox.MaxLength)
                {
                    return;
                }

                // Only a single letter or digit gets through, and anything else is swallowed.
                // IgnoreCase lets lowercase letters in as typed.
                if (!Regex.IsMatch(e.KeyChar.ToString(), @"[A-Z0-9]+", RegexOptions.IgnoreCase))
                {
                    e.Handled = true;
                    return;
                }

                // initialPos is the caret position counted without dashes, so it stays valid after
                // the dashes are rebuilt.
                int initialPos = sentBox.SelectionStart - sentBox.Text.Substring(0, sentBox.SelectionStart).Count(c => c == '-');
                int offset = 0;

                // Builds the dash-free text with the new character in place of the selection, then
                // regroups it into blocks of five joined by dashes.
                string text = (sentBox.Text.Substring(0, sentBox.SelectionStart) + e.KeyChar.ToString() + sentBox.Text.Substring(sentBox.SelectionStart + sentBox.SelectionLength)).Replace("-", "");

                string reformattedText = text.Substring(0, Math.Min(5, text.Length));
                for (int i = 5; i < text.Length; i += 5)
                {
                    if (reformattedText.Length <= sentBox.SelectionStart)
                    {
                        offset++;
                    }

                    reformattedText = reformattedText + "-" + text.Substring(i, Math.Min(5, text.Length - i));
                }

                if (reformattedText.Length <= sentBox.SelectionStart)
                {
                    offset++;
                }

                // The result is cut to MaxLength. Setting e.Handled stops the TextBox from
                // inserting the character a second time.
                sentBox.Text = reformattedText.Substring(0, Math.Min(sentBox.MaxLength, reformattedText.Length));

                sentBox.Select(initialPos + 1 + offset, 0);
                e.Handled = true;
            };

            concreteView.textBox_AlreadyActivated.KeyPress += delegate(object c, KeyPressEventArgs e)
            {
                UpdateNavigation();
            };

            concreteView.textBox_ExportHostIDs.KeyPress += delegate(object c, KeyPressEventArgs e)
            {
                UpdateNavigation();
            };

            // This second KeyPress handler on the key box runs after the formatter, which was
            // subscribed first, so it sees the reformatted text.
            concreteView.textBox_ActivateOverInternet.KeyPress += delegate(object c, KeyPressEventArgs e)
            {
                UpdateNavigation();
            };

            concreteView.radioButton_Trial.Click += delegate(object c, EventArgs e)
            {
                // Trial has no input, so passing null disables every text box.
                EnableTextBox(null);
                UpdateNavigation();
            };

            concreteView.radioButton_ActivateOverInternet.Click += delegate(object c, EventArgs e)
            {
                EnableTextBox(concreteView.textBox_ActivateOverInternet);
                UpdateNavigation();
            };

            concreteView.radioButton_AlreadyActivated.Click += delegate(object c, EventArgs e)
            {
                EnableTextBox(concreteView.textBox_AlreadyActivated);
                UpdateNavigation();
            };

            concreteView.radioButton_ExportHostIDs.Click += delegate(object c, EventArgs e)
            {
                EnableTextBox(concreteView.textBox_ExportHostIDs);
                UpdateNavigation();
            };

            concreteView.button_AlreadyActivated.Click += delegate(object c, EventArgs e)
            {
                // The option is selected first so its box is enabled before the dialog opens. A
                // cancelled dialog leaves the earlier path and navigation unchanged.
                concreteView.radioButton_AlreadyActivated.PerformClick();
                using (OpenFileDialog fileDialog = new OpenFileDialog())
                {
                    fileDialog.Title = "Select license file";
                    fileDialog.Filter = "License File (*.lic)|*.lic";

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        concreteView.textBox_AlreadyActivated.Text = fileDialog.FileName;

                        ConfigureNavigation(ButtonType.Next, ButtonState.Enabled);
                    }
                }
            };

            concreteView.button_ExportHostIDs.Click += delegate(object c, EventArgs e)
            {
                concreteView.radioButton_ExportHostIDs.PerformClick();
                using (SaveFileDialog fileDialog = new SaveFileDialog())
                {
                    fileDialog.Title = "Select HostID file";
                    fileDialog.Filter = "HostID file (*.hostid)|*.hostid";
                    // The suggested file name is this computer's name.
                    fileDialog.FileName = Environment.MachineName;

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        concreteView.textBox_ExportHostIDs.Text = fileDialog.FileName;

                        ConfigureNavigation(ButtonType.Next, ButtonState.Enabled);
                    }
                }
            };
        }

        public override void OnFinish()
        {
            // Only the export and import options do any work here. For the other options this
            // method does nothing.
            if (concreteView.radioButton_ExportHostIDs.Checked)
            {
                LmxClient.SaveHostIdToFile(concreteView.textBox_ExportHostIDs.Text);
            }
            else
            {
                // The copy is skipped when the chosen file already is the output file, judged by
                // comparing the full output path with the dialog's path as strings.
                if (concreteView.radioButton_AlreadyActivated.Checked &&
                    Path.GetFullPath(AppConfig.OutputFile) != concreteView.textBox_AlreadyActivated.Text)
                {
                    try
                    {
                        // Copy overwrites an existing output file.
                        File.Copy(concreteView.textBox_AlreadyActivated.Text, AppConfig.OutputFile, true);
                    }
                    catch (Exception)
                    {
                        // An administrator who still cannot copy gets the original exception
                        // rethrown. Otherwise the tool restarts itself elevated, passing the
                        // chosen file as -input.
                        if (IsAdministrator())
                            throw;

                        try
                        {
                            int exitCode = RunAsAdmin();
                            if (exitCode != 0)
                                throw new Exception(string.Format("Copying the license file as administrator failed with exit code {0}.", exitCode));
                        }
                        catch (Exception e)
                        {
                            // Any failure to start or wait on the elevated process, or a failure
                            // code from it, is shown as a warning instead of being passed on.
                            MessageBox.Show(View.FindForm(), e.Message, "X-Formation License Activator",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        private bool IsAdministrator()
        {
            // Checks whether the current Windows identity is in the built-in Administrators role.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        string GetArgsWithCurrentInput()
        {
            // Rebuilds this process's arguments for the elevated run. It drops element 0, the
            // executable path that becomes FileName, appends -input with the chosen licence path,
            // and quotes items containing spaces. Example: app.exe -output C:\Out with C:\my
            // lic.lic gives -output C:\Out -input "C:\my lic.lic".
            var args = new List<string>(Environment.GetCommandLineArgs());
            args.Add("-input");
            args.Add(concreteView.textBox_AlreadyActivated.Text);

            args.RemoveAt(0);
            EscapeArgs(ref args);

            return string.Join(" ", args);
        }

        int RunAsAdmin()
        {
            // The runas verb asks Windows to start the same executable elevated. The call blocks
            // until that process exits and then returns its exit code.
            using (var proc = new Process()
            {
                StartInfo =
                {
                    FileName = Environment.GetCommandLineArgs()[0],
                    Arguments = GetArgsWithCurrentInput(),
                    Verb = "runas",
                }
            })
            {
                proc.Start();
                proc.WaitForExit();

                return proc.ExitCode;
            }
        }

        protected static void EscapeArgs(ref List<string> args)
        {
            // Wraps only arguments that contain a space in double quotes.
            for (int i = 0; i < args.Count; ++i)
            {
                if (args[i].IndexOfAny(" ".ToCharArray()) >= 0)
                {
                    args[i] = "\"" + args[i] + "\"";
                }
            }
        }

        private void UpdateNavigation()
        {
            // The trial option can always finish. Import and export need only a non-empty path.
            if (concreteView.radioButton_Trial.Checked)
            {
                ConfigureNavigation(ButtonType.Next, ButtonState.Finish, ButtonState.Enabled);
            }
            else if (concreteView.radioButton_ActivateOverInternet.Checked)
            {
                // While online activation is chosen, the next page is host selection and focus
                // stays in the key box.
                SetNextWindow < SelectHostIDs>();
                concreteView.textBox_ActivateOverInternet.Focus();

                // Next is enabled only when the key box holds exactly MaxLength characters, dashes
                // included.
                ConfigureNavigation(ButtonType.Next, ButtonState.Next,
                    concreteView.textBox_ActivateOverInternet.Text.Length == concreteView.textBox_ActivateOverInternet.MaxLength
                        ? ButtonState.Enabled
                        : ButtonState.Disabled);
            }
            else if (concreteView.radioButton_ExportHostIDs.Checked)
            {
                ConfigureNavigation(ButtonType.Next, ButtonState.Finish,
                    concreteView.textBox_ExportHostIDs.Text.Length > 0 ? ButtonState.Enabled : ButtonState.Disabled);
            }
            else if (concreteView.radioButton_AlreadyActivated.Checked)
            {
                ConfigureNavigation(ButtonType.Next, ButtonState.Finish,
                    concreteView.textBox_AlreadyActivated.Text.Length > 0 ? ButtonState.Enabled : ButtonState.Disabled);
            }
        }

        private void EnableTextBox(TextBox t)
        {
            // Disables every text box except t and resets its colour. new Color() is Color.Empty,
            // which makes the box use its default colour. Then t is enabled with a white
            // background, and a null t leaves all boxes disabled.
            this.ForEachControl<TextBox>(delegate(TextBox u)
            {
                if (u != t)
                {
                    u.BackColor = new Color();
                    u.Enabled = false;
                }
            });

            if (t != null)
            {
                t.Enabled = true;
                t.BackColor = Color.White;
            }
        }
    }
}
