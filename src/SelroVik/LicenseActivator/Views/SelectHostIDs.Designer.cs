namespace SelroVik.LicenseActivator.Views
{
    partial class SelectHostIDs
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_DifferentComputer = new System.Windows.Forms.GroupBox();
            this.button_DifferentComputer = new System.Windows.Forms.Button();
            this.textBox_DifferentComputer = new System.Windows.Forms.TextBox();
            this.radioButton_DifferentComputer = new System.Windows.Forms.RadioButton();
            this.radioButton_ThisComputer = new System.Windows.Forms.RadioButton();
            this.groupBox_DifferentComputer.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_DifferentComputer
            // 
            this.groupBox_DifferentComputer.Controls.Add(this.button_DifferentComputer);
            this.groupBox_DifferentComputer.Controls.Add(this.textBox_DifferentComputer);
            this.groupBox_DifferentComputer.Location = new System.Drawing.Point(15, 61);
            this.groupBox_DifferentComputer.Name = "groupBox_DifferentComputer";
            this.groupBox_DifferentComputer.Size = new System.Drawing.Size(365, 70);
            this.groupBox_DifferentComputer.TabIndex = 8;
            this.groupBox_DifferentComputer.TabStop = false;
            // 
            // button_DifferentComputer
            // 
            this.button_DifferentComputer.Location = new System.Drawing.Point(300, 26);
            this.button_DifferentComputer.Name = "button_DifferentComputer";
            this.button_DifferentComputer.Size = new System.Drawing.Size(50, 22);
            this.button_DifferentComputer.TabIndex = 1;
            this.button_DifferentComputer.Text = "...";
            this.button_DifferentComputer.UseVisualStyleBackColor = true;
            // 
            // textBox_DifferentComputer
            // 
            this.textBox_DifferentComputer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_DifferentComputer.Location = new System.Drawing.Point(11, 28);
            this.textBox_DifferentComputer.Name = "textBox_DifferentComputer";
            this.textBox_DifferentComputer.ReadOnly = true;
            this.textBox_DifferentComputer.Size = new System.Drawing.Size(280, 20);
            this.textBox_DifferentComputer.TabIndex = 0;
            // 
            // radioButton_DifferentComputer
            // 
            this.radioButton_DifferentComputer.AutoSize = true;
            this.radioButton_DifferentComputer.Location = new System.Drawing.Point(15, 39);
            this.radioButton_DifferentComputer.Name = "radioButton_DifferentComputer";
            this.radioButton_DifferentComputer.Size = new System.Drawing.Size(221, 17);
            this.radioButton_DifferentComputer.TabIndex = 6;
            this.radioButton_DifferentComputer.TabStop = true;
            this.radioButton_DifferentComputer.Text = "Activate a license for a different computer";
            this.radioButton_DifferentComputer.UseVisualStyleBackColor = true;
            // 
            // radioButton_ThisComputer
            // 
            this.radioButton_ThisComputer.AutoSize = true;
            this.radioButton_ThisComputer.Location = new System.Drawing.Point(15, 15);
            this.radioButton_ThisComputer.Name = "radioButton_ThisComputer";
            this.radioButton_ThisComputer.Size = new System.Drawing.Size(190, 17);
            this.radioButton_ThisComputer.TabIndex = 5;
            this.radioButton_ThisComputer.TabStop = true;
            this.radioButton_ThisComputer.Text = "Activate a license for this computer";
            this.radioButton_ThisComputer.UseVisualStyleBackColor = true;
            // 
            // SelectHostIDs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_DifferentComputer);
            this.Controls.Add(this.radioButton_DifferentComputer);
            this.Controls.Add(this.radioButton_ThisComputer);
            this.Name = "SelectHostIDs";
            this.Size = new System.Drawing.Size(400, 360);
            this.groupBox_DifferentComputer.ResumeLayout(false);
            this.groupBox_DifferentComputer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.GroupBox groupBox_DifferentComputer;
        public System.Windows.Forms.Button button_DifferentComputer;
        public System.Windows.Forms.TextBox textBox_DifferentComputer;
        public System.Windows.Forms.RadioButton radioButton_DifferentComputer;
        public System.Windows.Forms.RadioButton radioButton_ThisComputer;

    }
}
