/*
 * Designer-built view for online activation: a caption label, a progress bar and a read-only log
 * box inside a bordered panel. The controls are public so the page's presenter can set the
 * caption, advance the bar and append log text.
 */
using System.Windows.Forms;


namespace SelroVik.LicenseActivator.Views
{
    public class OnlineActivation : UserControl
    {
        /// <summary>
        /// Maximum is 60 and the minimum is left at its default.
        /// </summary>
        public ProgressBar progressBar;
        public Panel logPanel;
        public RichTextBox logTextBox;
        public Label label;
        System.ComponentModel.IContainer components;

        public OnlineActivation()
        {
            InitializeComponent();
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

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            progressBar = new ProgressBar();
            logPanel = new Panel();
            logTextBox = new RichTextBox();
            label = new Label();
            logPanel.SuspendLayout();
            SuspendLayout();
            //label
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(15, 25);
            label.Name = "label";
            label.Size = new System.Drawing.Size(0, 13);
            label.TabIndex = 2;
            //
            //logTextBox
            //
            logTextBox.BackColor = System.Drawing.Color.White;
            logTextBox.BorderStyle = BorderStyle.None;
            logTextBox.Location = new System.Drawing.Point(-1, -1);
            logTextBox.Name = "logTextBox";
            logTextBox.ReadOnly = true;
            logTextBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            logTextBox.ShowSelectionMargin = true;
            logTextBox.Size = new System.Drawing.Size(365, 256);
            logTextBox.TabIndex = 1;
            logTextBox.Text = "";
            //
            //logPanel
            //
            logPanel.BorderStyle = BorderStyle.FixedSingle;
            logPanel.Controls.Add(logTextBox);
            logPanel.Location = new System.Drawing.Point(15, 78);
            logPanel.Name = "logPanel";
            logPanel.Size = new System.Drawing.Size(365, 256);
            logPanel.TabIndex = 1;
            //
            //progressBar
            //
            progressBar.Location = new System.Drawing.Point(15, 45);
            progressBar.Maximum = 60;
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(365, 23);
            progressBar.TabIndex = 0;
            //
            //OnlineActivation
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(label);
            Controls.Add(logPanel);
            Controls.Add(progressBar);
            Name = "OnlineActivation";
            Size = new System.Drawing.Size(400, 360);
            logPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
