/*
 * Designer-built first page listing the choices: a trial, online activation with a key, a
 * previously activated licence file, and exporting host IDs. Each of the last three has a group
 * box of inputs under its radio button. All the buttons share one parent, so they form a single
 * choice group. The controls are public so a presenter can read and wire them.
 */
using System.Windows.Forms;
using System.Drawing;


namespace SelroVik.LicenseActivator.Views
{
    public class SelectActivationMethod : UserControl
    {
        public RadioButton radioButton_ActivateOverInternet;
        public RadioButton radioButton_AlreadyActivated;
        public GroupBox groupBox_ActivateOverInternet;
        public RadioButton radioButton_Trial;
        public GroupBox groupBox_AlreadyActivated;
        public Label label_ActivateOverInternet;
        /// <summary>
        /// MaxLength caps a typed key at 23 characters.
        /// </summary>
        public TextBox textBox_ActivateOverInternet;
        public Button button_AlreadyActivated;
        public TextBox textBox_AlreadyActivated;
        public GroupBox groupBox_ExportHostIDs;
        public Button button_ExportHostIDs;
        public TextBox textBox_ExportHostIDs;
        public RadioButton radioButton_ExportHostIDs;
        Size trialRadioButtonSize;

        System.ComponentModel.IContainer components;

        public SelectActivationMethod()
        {
            InitializeComponent();

            // Only the height is used: 24 pixels, the gap between the trial button at y 15 and the
            // online button at y 39.
            trialRadioButtonSize = new Size(0, 24);
        }

        /// <summary>
        /// Hides the trial row and moves the six other top-level controls up by
        /// trialRadioButtonSize. For example, the online group box moves from (15, 61) to (15, 37).
        /// Each call moves them a further 24 pixels.
        /// </summary>
        public void HideTrialRadioButton()
        {
            radioButton_Trial.Hide();
            groupBox_ActivateOverInternet.Location = Point.Subtract(groupBox_ActivateOverInternet.Location, trialRadioButtonSize);
            groupBox_AlreadyActivated.Location = Point.Subtract(groupBox_AlreadyActivated.Location, trialRadioButtonSize);
            groupBox_ExportHostIDs.Location = Point.Subtract(groupBox_ExportHostIDs.Location, trialRadioButtonSize);
            radioButton_ActivateOverInternet.Location = Point.Subtract(radioButton_ActivateOverInternet.Location, trialRadioButtonSize);
            radioButton_AlreadyActivated.Location = Point.Subtract(radioButton_AlreadyActivated.Location, trialRadioButtonSize);
            radioButton_ExportHostIDs.Location = Point.Subtract(radioButton_ExportHostIDs.Location, trialRadioButtonSize);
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
            radioButton_ActivateOverInternet = new RadioButton();
            radioButton_AlreadyActivated = new RadioButton();
            groupBox_ActivateOverInternet = new GroupBox();
            label_ActivateOverInternet = new Label();
            textBox_ActivateOverInternet = new TextBox();
            radioButton_Trial = new RadioButton();
            groupBox_AlreadyActivated = new GroupBox();
            button_AlreadyActivated = new Button();
            textBox_AlreadyActivated = new TextBox();
            groupBox_ExportHostIDs = new GroupBox();
            button_ExportHostIDs = new Button();
            textBox_ExportHostIDs = new TextBox();
            radioButton_ExportHostIDs = new RadioButton();

            groupBox_ActivateOverInternet.SuspendLayout();
            groupBox_AlreadyActivated.SuspendLayout();
            groupBox_ExportHostIDs.SuspendLayout();
            SuspendLayout();

            //radioButton_ActivateOverInternet

            radioButton_ActivateOverInternet.AutoSize = true;
            radioButton_ActivateOverInternet.Location = new Point(15, 39);
            radioButton_ActivateOverInternet.Name = "radioButton_ActivateOverInternet";
            radioButton_ActivateOverInternet.Size = new Size(144, 17);
            radioButton_ActivateOverInternet.TabIndex = 0;
            radioButton_ActivateOverInternet.TabStop = true;
            radioButton_ActivateOverInternet.Text = "Activate over the internet";
            radioButton_ActivateOverInternet.UseVisualStyleBackColor = true;

            //radioButton_AlreadyActivated

            radioButton_AlreadyActivated.AutoSize = true;
            radioButton_AlreadyActivated.Location = new Point(15, 140);
            radioButton_AlreadyActivated.Name = "radioButton_AlreadyActivated";
            radioButton_AlreadyActivated.Size = new Size(202, 17);
            radioButton_AlreadyActivated.TabIndex = 1;
            radioButton_AlreadyActivated.TabStop = true;
            radioButton_AlreadyActivated.Text = "Use a previously activated license file";
            radioButton_AlreadyActivated.UseVisualStyleBackColor = true;

            //groupBox_ActivateOverInternet

            groupBox_ActivateOverInternet.Controls.Add(label_ActivateOverInternet);
            groupBox_ActivateOverInternet.Controls.Add(textBox_ActivateOverInternet);
            groupBox_ActivateOverInternet.Location = new Point(15, 61);
            groupBox_ActivateOverInternet.Name = "groupBox_ActivateOverInternet";
            groupBox_ActivateOverInternet.Size = new Size(365, 70);
            groupBox_ActivateOverInternet.TabIndex = 2;
            groupBox_ActivateOverInternet.TabStop = false;

            //label_ActivateOverInternet

            label_ActivateOverInternet.AutoSize = true;
            label_ActivateOverInternet.Location = new Point(10, 31);
            label_ActivateOverInternet.Name = "label_ActivateOverInternet";
            label_ActivateOverInternet.Size = new Size(129, 13);
            label_ActivateOverInternet.TabIndex = 1;
            label_ActivateOverInternet.Text = "Enter your Activation Key:";

            //textBox_ActivateOverInternet

            textBox_ActivateOverInternet.BorderStyle = BorderStyle.FixedSingle;
            textBox_ActivateOverInternet.Location = new Point(145, 29);
            textBox_ActivateOverInternet.MaxLength = 23;
            textBox_ActivateOverInternet.Name = "textBox_ActivateOverInternet";
            textBox_ActivateOverInternet.Size = new Size(205, 20);
            textBox_ActivateOverInternet.TabIndex = 0;

            //radioButton_Trial

            radioButton_Trial.AutoSize = true;
            radioButton_Trial.Location = new Point(15, 15);
            radioButton_Trial.Name = "radioButton_Trial";
            radioButton_Trial.Size = new Size(113, 17);
            radioButton_Trial.TabIndex = 3;
            radioButton_Trial.TabStop = true;
            radioButton_Trial.Text = "Run as 30-day trial";
            radioButton_Trial.UseVisualStyleBackColor = true;

            //groupBox_AlreadyActivated

            groupBox_AlreadyActivated.Controls.Add(button_AlreadyActivated);
            groupBox_AlreadyActivated.Controls.Add(textBox_AlreadyActivated);
            groupBox_AlreadyActivated.Location = new Point(15, 162);
            groupBox_AlreadyActivated.Name = "groupBox_AlreadyActivated";
            groupBox_AlreadyActivated.Size = new Size(365, 70);
            groupBox_AlreadyActivated.TabIndex = 4;
            groupBox_AlreadyActivated.TabStop = false;

            //button_AlreadyActivated

            button_AlreadyActivated.Location = new Point(300, 26);
            button_AlreadyActivated.Name = "button_AlreadyActivated";
            button_AlreadyActivated.Size = new Size(50, 22);
            button_AlreadyActivated.TabIndex = 1;
            button_AlreadyActivated.Text = "...";
            button_AlreadyActivated.UseVisualStyleBackColor = true;

            //textBox_AlreadyActivated

            textBox_AlreadyActivated.BorderStyle = BorderStyle.FixedSingle;
            textBox_AlreadyActivated.Location = new Point(11, 28);
            textBox_AlreadyActivated.Name = "textBox_AlreadyActivated";
            textBox_AlreadyActivated.ReadOnly = true;
            textBox_AlreadyActivated.Size = new Size(280, 20);
            textBox_AlreadyActivated.TabIndex = 0;

            //groupBox_ExportHostIDs

            groupBox_ExportHostIDs.Controls.Add(button_ExportHostIDs);
            groupBox_ExportHostIDs.Controls.Add(textBox_ExportHostIDs);
            groupBox_ExportHostIDs.Location = new Point(15, 263);
            groupBox_ExportHostIDs.Name = "groupBox_ExportHostIDs";
            groupBox_ExportHostIDs.Size = new Size(365, 70);
            groupBox_ExportHostIDs.TabIndex = 5;
            groupBox_ExportHostIDs.TabStop = false;

            //button_ExportHostIDs

            button_ExportHostIDs.Location = new Point(300, 26);
            button_ExportHostIDs.Name = "button_ExportHostIDs";
            button_ExportHostIDs.Size = new Size(50, 22);
            button_ExportHostIDs.TabIndex = 1;
            button_ExportHostIDs.Text = "...";
            button_ExportHostIDs.UseVisualStyleBackColor = true;

            //textBox_ExportHostIDs

            textBox_ExportHostIDs.BorderStyle = BorderStyle.FixedSingle;
            textBox_ExportHostIDs.Location = new Point(11, 28);
            textBox_ExportHostIDs.Name = "textBox_ExportHostIDs";
            textBox_ExportHostIDs.ReadOnly = true;
            textBox_ExportHostIDs.Size = new Size(280, 20);
            textBox_ExportHostIDs.TabIndex = 0;

            //radioButton_ExportHostIDs

            radioButton_ExportHostIDs.AutoSize = true;
            radioButton_ExportHostIDs.Location = new Point(15, 241);
            radioButton_ExportHostIDs.Name = "radioButton_ExportHostIDs";
            radioButton_ExportHostIDs.Size = new Size(231, 17);
            radioButton_ExportHostIDs.TabIndex = 6;
            radioButton_ExportHostIDs.TabStop = true;
            radioButton_ExportHostIDs.Text = "Export all of this computer's HostIDs to a file";
            radioButton_ExportHostIDs.UseVisualStyleBackColor = true;

            //SelectActivationMethod

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(radioButton_ExportHostIDs);
            Controls.Add(groupBox_ExportHostIDs);
            Controls.Add(groupBox_AlreadyActivated);
            Controls.Add(radioButton_Trial);
            Controls.Add(groupBox_ActivateOverInternet);
            Controls.Add(radioButton_AlreadyActivated);
            Controls.Add(radioButton_ActivateOverInternet);
            Name = "SelectActivationMethod";
            Size = new Size(400, 360);

            groupBox_ActivateOverInternet.ResumeLayout(false);
            groupBox_ActivateOverInternet.PerformLayout();
            groupBox_AlreadyActivated.ResumeLayout(false);
            groupBox_AlreadyActivated.PerformLayout();
            groupBox_ExportHostIDs.ResumeLayout(false);
            groupBox_ExportHostIDs.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
