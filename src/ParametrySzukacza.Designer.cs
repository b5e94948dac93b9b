namespace eDeklaracjeKlasyka
{
    partial class ParametrySzukacza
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
            this.uxSzukajTekstuLabel = new System.Windows.Forms.Label();
            this.uxSzukajTekstuTextBox = new System.Windows.Forms.TextBox();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxAnulujButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxSzukajTekstuLabel
            // 
            this.uxSzukajTekstuLabel.AutoSize = true;
            this.uxSzukajTekstuLabel.Location = new System.Drawing.Point(12, 15);
            this.uxSzukajTekstuLabel.Name = "uxSzukajTekstuLabel";
            this.uxSzukajTekstuLabel.Text = "Szukaj tekstu:";
            // 
            // uxSzukajTekstuTextBox
            // 
            this.uxSzukajTekstuTextBox.Location = new System.Drawing.Point(95, 12);
            this.uxSzukajTekstuTextBox.Name = "uxSzukajTekstuTextBox";
            this.uxSzukajTekstuTextBox.Size = new System.Drawing.Size(250, 20);
            this.uxSzukajTekstuTextBox.TabIndex = 0;
            // 
            // uxOKButton
            // 
            this.uxOKButton.Location = new System.Drawing.Point(189, 44);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(75, 23);
            this.uxOKButton.TabIndex = 1;
            this.uxOKButton.Text = "Szukaj";
            this.uxOKButton.Click += new System.EventHandler(this.uxOKButton_Click);
            // 
            // uxAnulujButton
            // 
            this.uxAnulujButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxAnulujButton.Location = new System.Drawing.Point(270, 44);
            this.uxAnulujButton.Name = "uxAnulujButton";
            this.uxAnulujButton.Size = new System.Drawing.Size(75, 23);
            this.uxAnulujButton.TabIndex = 2;
            this.uxAnulujButton.Text = "Anuluj";
            // 
            // ParametrySzukacza
            // 
            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxAnulujButton;
            this.ClientSize = new System.Drawing.Size(357, 79);
            this.Controls.Add(this.uxSzukajTekstuLabel);
            this.Controls.Add(this.uxSzukajTekstuTextBox);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxAnulujButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParametrySzukacza";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Szukaj";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label uxSzukajTekstuLabel;
        private System.Windows.Forms.TextBox uxSzukajTekstuTextBox;
        private System.Windows.Forms.Button uxOKButton;
        private System.Windows.Forms.Button uxAnulujButton;
    }
}
