/*
 * Runs the wizard page that decides whose host identifiers online activation uses: this
 * computer's, or another computer's exported in a .hostid file. The file's text box is read-only
 * and is filled through an open-file dialog. For the other-computer option, Next stays disabled
 * until a path is present. When Next is clicked, the choice is handed to LmxClient before the base
 * handler moves on to the online activation page set in ShowView.
 */
using System;
using System.Windows.Forms;
using SelroVik.LicenseActivator.Models;

namespace SelroVik.LicenseActivator.Presenters
{
    class SelectHostIDs : Presenter<Views.SelectHostIDs>
    {
        public SelectHostIDs()
            : base()
        {
            BindEventHandlers();
        }

        public override void ShowView()
        {
            // The next page is always online activation.
            SetNextWindow<OnlineActivation>();
            ConfigureNavigation(ButtonType.Next, ButtonState.Next);

            base.ShowView();
        }

        public void BindEventHandlers()
        {
            // This computer is the default choice, so the file box starts disabled.
            concreteView.radioButton_ThisComputer.Checked = true;
            concreteView.textBox_DifferentComputer.Enabled = false;

            concreteView.textBox_DifferentComputer.KeyUp += delegate(object sender, KeyEventArgs e)
            {
                TextBox textBox = sender as TextBox;
                ConfigureNavigation(ButtonType.Next, textBox.Text.Length > 0 ? ButtonState.Enabled : ButtonState.Disabled);
            };

            concreteView.radioButton_ThisComputer.Click += delegate(object c, EventArgs e)
            {
                UpdateNavigation();
            };

            concreteView.radioButton_DifferentComputer.Click += delegate(object c, EventArgs e)
            {
                UpdateNavigation();
            };

            concreteView.groupBox_DifferentComputer.Click += delegate(object c, EventArgs e)
            {
                concreteView.radioButton_DifferentComputer.PerformClick();
            };

            concreteView.button_DifferentComputer.Click += delegate(object c, EventArgs e)
            {
                // The option is selected first so the file box is enabled. Cancelling the dialog
                // keeps any earlier path.
                concreteView.radioButton_DifferentComputer.PerformClick();
                using (OpenFileDialog fileDialog = new OpenFileDialog())
                {
                    fileDialog.Title = "Select HostID file";
                    fileDialog.Filter = "HostID file (*.hostid)|*.hostid";

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        concreteView.textBox_DifferentComputer.Text = fileDialog.FileName;

                        ConfigureNavigation(ButtonType.Next, ButtonState.Enabled);
                    }
                }
            };
        }

        public override System.Type ButtonClickEventHandler()
        {
            // The choice is applied only when Next is clicked, not when a radio button changes.
            if (concreteView.radioButton_DifferentComputer.Checked)
            {
                LmxClient.LoadHostIdFromFile(concreteView.textBox_DifferentComputer.Text);
            }
            else if (concreteView.radioButton_ThisComputer.Checked)
            {
                LmxClient.HostIDTarget = LmxHostIDTarget.ThisComputer;
            }

            return base.ButtonClickEventHandler();
        }

        private void UpdateNavigation()
        {
            if (concreteView.radioButton_ThisComputer.Checked)
            {
                // An empty colour and the disabled state mark the file box as unused, and its
                // earlier path stays in the text.
                concreteView.textBox_DifferentComputer.BackColor = new System.Drawing.Color();
                concreteView.textBox_DifferentComputer.Enabled = false;

                ConfigureNavigation(ButtonType.Next, ButtonState.Enabled);
            }
            else if (concreteView.radioButton_DifferentComputer.Checked)
            {
                concreteView.textBox_DifferentComputer.BackColor = System.Drawing.Color.White;
                concreteView.textBox_DifferentComputer.Enabled = true;

                ConfigureNavigation(ButtonType.Next, ButtonState.Next,
                    concreteView.textBox_DifferentComputer.Text.Length > 0 ? ButtonState.Enabled : ButtonState.Disabled);
            }
        }
    }
}
