namespace eDeklaracjeKlasyka
{
    partial class OProgramie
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
            this.uxNazwaLabel = new System.Windows.Forms.Label();
            this.uxWersjaLabel = new System.Windows.Forms.Label();
            this.uxZamknijButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxNazwaLabel
            // 
            this.uxNazwaLabel.AutoSize = true;
            this.uxNazwaLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxNazwaLabel.Location = new System.Drawing.Point(12, 15);
            this.uxNazwaLabel.Name = "uxNazwaLabel";
            this.uxNazwaLabel.Text = "Dalnerix ERP e-Deklaracje Klasyka";
            // 
            // uxWersjaLabel
            // 
            this.uxWersjaLabel.AutoSize = true;
            this.uxWersjaLabel.Location = new System.Drawing.Point(12, 45);
            this.uxWersjaLabel.Name = "uxWersjaLabel";
            // 
            // uxZamknijButton
            // 
            this.uxZamknijButton.Location = new System.Drawing.Point(217, 76);
            this.uxZamknijButton.Name = "uxZamknijButton";
            this.uxZamknijButton.Size = new System.Drawing.Size(75, 23);
            this.uxZamknijButton.TabIndex = 0;
            this.uxZamknijButton.Text = "Zamknij";
            this.uxZamknijButton.Click += new System.EventHandler(this.uxZamknijButton_Click);
            // 
            // OProgramie
            // 
            this.AcceptButton = this.uxZamknijButton;
            this.CancelButton = this.uxZamknijButton;
            this.ClientSize = new System.Drawing.Size(304, 111);
            this.Controls.Add(this.uxNazwaLabel);
            this.Controls.Add(this.uxWersjaLabel);
            this.Controls.Add(this.uxZamknijButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OProgramie";
            this.Text = "O programie";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OProgramie_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label uxNazwaLabel;
        private System.Windows.Forms.Label uxWersjaLabel;
        private System.Windows.Forms.Button uxZamknijButton;
    }
}
