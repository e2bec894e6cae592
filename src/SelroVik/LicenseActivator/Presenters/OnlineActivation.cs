/*
 * Runs the wizard page that performs online activation, keeping a status in LacEnduser and showing
 * it in the log box, progress bar, label and navigation buttons. The Next button moves that status
 * along through ButtonClickEventHandler: it starts an asynchronous licence request, cancels one in
 * progress, or moves on after success. Events raised by LacEnduser and Logger feed back into the
 * page, and UpdateNavigation runs after each status change so the buttons match it. When the
 * wizard finishes, the licence text obtained is written to the configured output path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using SelroVik.LicenseActivator.Models;

namespace SelroVik.LicenseActivator.Presenters
{
    public class OnlineActivation : Presenter<Views.OnlineActivation>
    {
        public OnlineActivation()
            : base()
        {
            BindEventHandlers();
        }

        public override void ShowView()
        {
            // Each showing starts again from NotStarted with an empty progress bar, so coming back
            // to this page needs a fresh Activate click.
            LacEnduser.ActivationStatus = LacActivationStatus.NotStarted;
            UpdateNavigation();

            concreteView.progressBar.Value = 0;

            base.ShowView();
        }

        public override void HideView()
        {
            base.HideView();
        }

        private void BindEventHandlers()
        {
            // Log and progress events may arrive off the UI thread, so their handlers marshal onto
            // the control's thread with Invoke when InvokeRequired is true and otherwise run
            // directly.
            Logger.OnLogChanged += delegate(List<string> logs)
            {
                Action action = new Action(() =>
                    {
                        // The whole log is redrawn each time. The caret then moves to the end and
                        // the box scrolls, so the newest line stays visible.
                        concreteView.logTextBox.Text = String.Join("\n", logs.ToArray());
                        concreteView.logTextBox.SelectionStart = concreteView.logTextBox.Text.Length;
                        concreteView.logTextBox.ScrollToCaret();
                    });

                if (concreteView.logTextBox.InvokeRequired)
                {
                    concreteView.logTextBox.Invoke(new MethodInvoker(action));
                }
                else
                {
                    action();
                }
            };

            LacEnduser.OnLicenseReady += delegate()
            {
                concreteView.logTextBox.Cursor = Cursors.Default;
                concreteView.logPanel.Cursor = Cursors.Default;

                // An empty licence string counts as failure, which brings back the Activate setup
                // so the user can try again.
                if (LacEnduser.License.Length > 0)
                {
                    LacEnduser.ActivationStatus = LacActivationStatus.Succeeded;
                    Logger.Log("License file requested successfully.");
                }
                else
                {
                    LacEnduser.ActivationStatus = LacActivationStatus.Failed;
                }

                UpdateNavigation();
            };

            LacEnduser.OnProgressChanged += delegate(int n)
            {
                Action action = new Action(() =>
                {
                    concreteView.progressBar.Value = n;
                });

                if (concreteView.progressBar.InvokeRequired)
                {
                    concreteView.progressBar.Invoke(new MethodInvoker(action));
                }
                else
                {
                    action();
                }
            };
        }

        public override void OnFinish()
        {
            // Overwrites any existing file at the output path with the licence text.
            File.WriteAllText(AppConfig.OutputFile, LacEnduser.License);
        }

        public override Type ButtonClickEventHandler()
        {
            // Next works as a toggle. For example, NotStarted goes to InProgress with wait cursors
            // on one click, and a second click cancels back to NotStarted.
            switch (LacEnduser.ActivationStatus)
            {
                case LacActivationStatus.InProgress:
                    LacEnduser.Cancel();
                    LacEnduser.ActivationStatus = LacActivationStatus.NotStarted;
                    break;
                case LacActivationStatus.NotStarted:
                case LacActivationStatus.Failed:
                    // The request runs asynchronously, and its outcome arrives later through
                    // OnLicenseReady.
                    LacEnduser.GetLicenseAsync();
                    LacEnduser.ActivationStatus = LacActivationStatus.InProgress;

                    concreteView.logTextBox.Cursor = Cursors.WaitCursor;
                    concreteView.logPanel.Cursor = Cursors.WaitCursor;

                    break;
                // Success alone goes straight to the base handler without redrawing the
                // navigation.
                case LacActivationStatus.Succeeded:
                    return base.ButtonClickEventHandler();
            }

            UpdateNavigation();

            return base.ButtonClickEventHandler();
        }

        private void UpdateNavigation()
        {
            // Maps each status to a label text and a setup for both buttons. While the request is
            // in progress, Previous is configured with Cancel and Next is disabled.
            switch (LacEnduser.ActivationStatus)
            {
                case LacActivationStatus.InProgress:
                    concreteView.label.Text = "Activating...";
                    ConfigureNavigation(ButtonType.Next, ButtonState.Finish, ButtonState.Disabled);
                    ConfigureNavigation(ButtonType.Previous, ButtonState.Cancel, ButtonState.Enabled);
                    break;
                case LacActivationStatus.Succeeded:
                    concreteView.label.Text = "Activation successful!";
                    ConfigureNavigation(ButtonType.Next, ButtonState.Enabled, ButtonState.Finish);
                    ConfigureNavigation(ButtonType.Previous, ButtonState.Disabled, ButtonState.Previous);
                    break;
                case LacActivationStatus.Failed:
                    concreteView.label.Text = "Activation failed!";
                    ConfigureNavigation(ButtonType.Previous, ButtonState.Enabled, ButtonState.Previous);
                    ConfigureNavigation(ButtonType.Next, ButtonState.Enabled, ButtonState.Activate);
                    break;
                case LacActivationStatus.NotStarted:
                    concreteView.label.Text = "Please click Activate to start activation process...";
                    ConfigureNavigation(ButtonType.Previous, ButtonState.Enabled, ButtonState.Previous);
                    ConfigureNavigation(ButtonType.Next, ButtonState.Enabled, ButtonState.Activate);
                    break;
            }
        }
    }
}
