namespace eDeklaracjeKlasyka
{
    partial class WyborFirmy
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxFirmyLabel = new System.Windows.Forms.Label();
            this.uxFirmyListBox = new System.Windows.Forms.ListBox();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxAnulujButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxFirmyLabel
            // 
            this.uxFirmyLabel.AutoSize = true;
            this.uxFirmyLabel.Location = new System.Drawing.Point(12, 9);
            this.uxFirmyLabel.Name = "uxFirmyLabel";
            this.uxFirmyLabel.Text = "Firma:";
            // 
            // uxFirmyListBox
            // 
            this.uxFirmyListBox.Location = new System.Drawing.Point(12, 28);
            this.uxFirmyListBox.Name = "uxFirmyListBox";
            this.uxFirmyListBox.Size = new System.Drawing.Size(300, 199);
            this.uxFirmyListBox.TabIndex = 0;
            this.uxFirmyListBox.DoubleClick += new System.EventHandler(this.uxOKButton_Click);
            // 
            // uxOKButton
            // 
            this.uxOKButton.Location = new System.Drawing.Point(156, 236);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(75, 23);
            this.uxOKButton.TabIndex = 1;
            this.uxOKButton.Text = "Wybierz";
            this.uxOKButton.Click += new System.EventHandler(this.uxOKButton_Click);
            // 
            // uxAnulujButton
            // 
            this.uxAnulujButton.Location = new System.Drawing.Point(237, 236);
            this.uxAnulujButton.Name = "uxAnulujButton";
            this.uxAnulujButton.Size = new System.Drawing.Size(75, 23);
            this.uxAnulujButton.TabIndex = 2;
            this.uxAnulujButton.Text = "Anuluj";
            this.uxAnulujButton.Click += new System.EventHandler(this.uxAnulujButton_Click);
            // 
            // WyborFirmy
            // 
            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxAnulujButton;
            this.ClientSize = new System.Drawing.Size(324, 271);
            this.Controls.Add(this.uxFirmyLabel);
            this.Controls.Add(this.uxFirmyListBox);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxAnulujButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WyborFirmy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybór firmy";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WyborFirmy_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label uxFirmyLabel;
        private System.Windows.Forms.ListBox uxFirmyListBox;
        private System.Windows.Forms.Button uxOKButton;
        private System.Windows.Forms.Button uxAnulujButton;
    }
}
