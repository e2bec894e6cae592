/*
 * Hosts the wizard. Every presenter in the Presenters namespace is created once, with its view
 * added to the form hidden, and one page is shown at a time. The page on screen answers Next and
 * Previous through ButtonClickEvent, and any page changes the shared buttons through
 * ConfigureNavigationEvent. A stack of shown pages drives Previous, and a Next button labelled
 * Finish calls OnFinish on the top page and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;
using SelroVik.LicenseActivator.Models;


namespace SelroVik.LicenseActivator
{
    public class LicenseActivatorForm : Form
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components;

        // Buttons
        Dictionary<ButtonType, Button> buttons;

        /// <summary>
        /// Enabled and Disabled have no caption here, so ButtonStateChangeEventHandler must never
        /// look them up.
        /// </summary>
        readonly Dictionary<ButtonState, string> buttonLabels = new Dictionary<ButtonState, string>{
            { ButtonState.Previous, "Previous" },
            { ButtonState.Next, "Next" },
            { ButtonState.Cancel, "Cancel" },
            { ButtonState.Activate, "Activate" },
            { ButtonState.Finish, "Finish" },
        };

        // Presenter collection
        List<IPresenter> Presenters { get; set; }

        public LicenseActivatorForm()
        {
            InitializeComponent();

            Presenters = new List<IPresenter>();
            NavigationHistory = new Stack<IPresenter>();

            RegisterPresenters();
        }

        private void RegisterPresenters()
        {
            Presenters.Clear();

            // Types are chosen by exact namespace and IPresenter compatibility. Each one needs a
            // public parameterless constructor for CreateInstance.
            Type[] presenterTypes = (from type
                                    in Assembly.GetExecutingAssembly().GetTypes()
                                    where type.Namespace == "SelroVik.LicenseActivator.Presenters" && typeof(IPresenter).IsAssignableFrom(type)
                                    select type).ToArray();
            foreach (Type t in presenterTypes)
            {
                IPresenter p = Activator.CreateInstance(t) as IPresenter;

                p.ConfigureNavigationEvent += ButtonStateChangeEventHandler;

                Presenters.Add(p);

                // Views stay in Controls for the form's lifetime. Changing page only toggles
                // visibility, so a revisited page keeps what was entered.
                Controls.Add(p.View);
            }
        }

        private IPresenter GetPresenter(Type t)
        {
            return Presenters.Find(p => p.GetType() == t);
        }

        private void ShowPresenter(IPresenter p)
        {
            // Clearing the event first means only the page being shown answers button clicks.
            ButtonClickEvent = null;
            ButtonClickEvent += p.ButtonClickEventHandler;

            // This check runs before the push. The first page sees an empty stack and gets
            // Previous disabled.
            buttons[ButtonType.Previous].Enabled = (NavigationHistory.Count > 0);

            NavigationHistory.Push(p);

            p.ShowView();
        }

        // Navigation history
        Stack<IPresenter> NavigationHistory { get; set; }

        event ButtonClickEventHandler ButtonClickEvent;

        /// <summary>
        /// Applies the states in order to one button. Enabled and Disabled only toggle Enabled and
        /// use continue to skip the caption lookup. Any other state becomes the caption: Cancel
        /// also sets the wait cursor, and Previous restores the default cursor. For example,
        /// (Previous, Enabled, Cancel) enables the button, shows the wait cursor and labels it
        /// Cancel.
        /// </summary>
        void ButtonStateChangeEventHandler(ButtonType type, params ButtonState[] states)
        {
            foreach (ButtonState s in states)
            {
                switch (s)
                {
                    case ButtonState.Enabled:
                    case ButtonState.Disabled:
                        buttons[type].Enabled = (s == ButtonState.Enabled);
                        continue;

                    case ButtonState.Cancel:
                        Cursor = Cursors.WaitCursor;
                        break;

                    case ButtonState.Previous:
                        Cursor = null;
                        break;
                }
                buttons[type].Text = buttonLabels[s];
            }
        }

        // Event handler for Load.
        void LicenseActivatorForm_Load(object sender, EventArgs e)
        {
            ShowPresenter(GetPresenter(typeof(Presenters.SelectActivationMethod)));
        }

        void LicenseActivatorForm_Close()
        {
            Close();
        }

        // SaveAs, with special case handling for when the enduser doesn't know which directory to write AppConfig.OutputFile to.
        void SaveLicenseFileAs()
        {
            using (SaveFileDialog fileDialog = new SaveFileDialog())
            {
                fileDialog.Title = "Select license file";
                fileDialog.Filter = "License File (*.lic)|*.lic";
                fileDialog.FileName = Path.GetFileName(AppConfig.OutputFile);
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // On OK the chosen path replaces OutputFile for the next Finish attempt. On
                    // cancel OutputFile is left unchanged.
                    AppConfig.OutputFile = Path.GetFullPath(fileDialog.FileName);
                }
            }
        }

        // Previous button / Cancel button handler
        void PreviousButtonClickHandler(object sender, EventArgs e)
        {
            // When Previous reads Cancel, the current page's handler runs, its returned type is
            // ignored and no page change happens.
            if ((ButtonClickEvent != null) && buttons[ButtonType.Previous].Enabled &&
                 buttons[ButtonType.Previous].Text == buttonLabels[ButtonState.Cancel])
            {
                // Cancel Registration
                ButtonClickEvent();
            }
            else
            {
                // Pops and hides the page on screen, then pops the one beneath, which
                // ShowPresenter pushes back. For example, a stack holding A under B leaves only A,
                // shown with Previous disabled.
                NavigationHistory.Pop().HideView();
                ShowPresenter(NavigationHistory.Pop());
            }
        }

        // Next button / Finish button handler
        void NextButtonClickHandler(object sender, EventArgs e)
        {
            Type nextPresenterType = null;

            if (ButtonClickEvent != null)
            {
                // The page runs its own logic first and returns the next page type. Null keeps the
                // wizard on this page.
                nextPresenterType = ButtonClickEvent();
            }

            // The label is checked after the handler call, so a handler that has just switched
            // Next to Finish makes this same click finish.
            if (buttons[ButtonType.Next].Enabled && buttons[ButtonType.Next].Text == buttonLabels[ButtonState.Finish])
            {
                // License Registration is Done
                try
                {
                    Cursor = Cursors.WaitCursor;
                    NavigationHistory.Peek().OnFinish();

                    LicenseActivatorForm_Close();
                }
                catch (Exception ee)
                {
                    if (ee is IOException || ee is UnauthorizedAccessException) // Exception while writing .lic file
                    {
                        MessageBox.Show(
                            ee.Message,
                            "X-Formation License Activator",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning
                        );
                        // Takes the first text in single quotes, or Mono's double quotes, in the
                        // message as the failing path. For example, "Access to the path
                        // 'C:\x\a.lic' is denied." gives C:\x\a.lic. Save As is offered only when
                        // that path resolves to OutputFile.
                        if (Path.GetFullPath(Regex.Match(ee.Message, @"['""]([^'""]+)['""]").Groups[1].Value) ==
                            Path.GetFullPath(AppConfig.OutputFile))
                        {
                            SaveLicenseFileAs(); // Attempt to locate a writable directory for AppConfig.OutputFile
                        }
                    }
                    else
                    {
                        throw;
                    }

                    Cursor = Cursors.Arrow;
                }
            }
            else
            {
                if (nextPresenterType != null) // If preferred next presenter exists ...
                {
                    NavigationHistory.Peek().HideView();
                    ShowPresenter(GetPresenter(nextPresenterType));
                }
            }
        }

        /// <summary>Releases the unmanaged resources used by the Form and optionally releases the managed resources.</summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseActivatorForm));
            buttons = new Dictionary<ButtonType, Button>{
                {ButtonType.Previous, new Button()},
                {ButtonType.Next, new Button()}
            };
            buttons[ButtonType.Previous].Enabled = false;
            buttons[ButtonType.Previous].Location = new System.Drawing.Point(231, 347);
            buttons[ButtonType.Previous].Name = "buttons[ButtonType.Previous]";
            buttons[ButtonType.Previous].Size = new System.Drawing.Size(75, 23);
            buttons[ButtonType.Previous].TabIndex = 1;
            buttons[ButtonType.Previous].Text = "Previous";
            buttons[ButtonType.Previous].UseVisualStyleBackColor = true;
            buttons[ButtonType.Previous].Click += new EventHandler(PreviousButtonClickHandler);
            buttons[ButtonType.Previous].Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            buttons[ButtonType.Previous].AutoSize = true;

            buttons[ButtonType.Next].Location = new System.Drawing.Point(312, 347);
            buttons[ButtonType.Next].Name = "buttons[ButtonType.Next]";
            buttons[ButtonType.Next].Size = new System.Drawing.Size(75, 23);
            buttons[ButtonType.Next].TabIndex = 2;
            buttons[ButtonType.Next].UseVisualStyleBackColor = true;
            buttons[ButtonType.Next].Click += new EventHandler(NextButtonClickHandler);
            buttons[ButtonType.Next].Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            buttons[ButtonType.Next].AutoSize = true;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new System.Drawing.Size(394, 377);
            Controls.Add(buttons[ButtonType.Next]);
            Controls.Add(buttons[ButtonType.Previous]);

            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "LicenseActivatorForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = AppConfig.Title;
            Load += new EventHandler(LicenseActivatorForm_Load);
            ResumeLayout(false);
        }

        #endregion
    }
}
