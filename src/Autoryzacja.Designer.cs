namespace eDeklaracjeKlasyka
{
    partial class Autoryzacja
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
            this.uxNIPLabel = new System.Windows.Forms.Label();
            this.uxNIPTextBox = new System.Windows.Forms.TextBox();
            this.uxImiePierwszeLabel = new System.Windows.Forms.Label();
            this.uxImiePierwszeTextBox = new System.Windows.Forms.TextBox();
            this.uxNazwiskoLabel = new System.Windows.Forms.Label();
            this.uxNazwiskoTextBox = new System.Windows.Forms.TextBox();
            this.uxDataUrodzeniaLabel = new System.Windows.Forms.Label();
            this.uxDataUrodzeniaTextBox = new System.Windows.Forms.TextBox();
            this.uxKwotaLabel = new System.Windows.Forms.Label();
            this.uxKwotaTextBox = new System.Windows.Forms.TextBox();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxAnulujButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxNIPLabel
            // 
            this.uxNIPLabel.AutoSize = true;
            this.uxNIPLabel.Location = new System.Drawing.Point(12, 15);
            this.uxNIPLabel.Name = "uxNIPLabel";
            this.uxNIPLabel.Text = "NIP:";
            // 
            // uxNIPTextBox
            // 
            this.uxNIPTextBox.Location = new System.Drawing.Point(120, 12);
            this.uxNIPTextBox.Name = "uxNIPTextBox";
            this.uxNIPTextBox.Size = new System.Drawing.Size(190, 20);
            this.uxNIPTextBox.TabIndex = 0;
            // 
            // uxImiePierwszeLabel
            // 
            this.uxImiePierwszeLabel.AutoSize = true;
            this.uxImiePierwszeLabel.Location = new System.Drawing.Point(12, 43);
            this.uxImiePierwszeLabel.Name = "uxImiePierwszeLabel";
            this.uxImiePierwszeLabel.Text = "Imię:";
            // 
            // uxImiePierwszeTextBox
            // 
            this.uxImiePierwszeTextBox.Location = new System.Drawing.Point(120, 40);
            this.uxImiePierwszeTextBox.Name = "uxImiePierwszeTextBox";
            this.uxImiePierwszeTextBox.Size = new System.Drawing.Size(190, 20);
            this.uxImiePierwszeTextBox.TabIndex = 1;
            // 
            // uxNazwiskoLabel
            // 
            this.uxNazwiskoLabel.AutoSize = true;
            this.uxNazwiskoLabel.Location = new System.Drawing.Point(12, 71);
            this.uxNazwiskoLabel.Name = "uxNazwiskoLabel";
            this.uxNazwiskoLabel.Text = "Nazwisko:";
            // 
            // uxNazwiskoTextBox
            // 
            this.uxNazwiskoTextBox.Location = new System.Drawing.Point(120, 68);
            this.uxNazwiskoTextBox.Name = "uxNazwiskoTextBox";
            this.uxNazwiskoTextBox.Size = new System.Drawing.Size(190, 20);
            this.uxNazwiskoTextBox.TabIndex = 2;
            // 
            // uxDataUrodzeniaLabel
            // 
            this.uxDataUrodzeniaLabel.AutoSize = true;
            this.uxDataUrodzeniaLabel.Location = new System.Drawing.Point(12, 99);
            this.uxDataUrodzeniaLabel.Name = "uxDataUrodzeniaLabel";
            this.uxDataUrodzeniaLabel.Text = "Data urodzenia:";
            // 
            // uxDataUrodzeniaTextBox
            // 
            this.uxDataUrodzeniaTextBox.Location = new System.Drawing.Point(120, 96);
            this.uxDataUrodzeniaTextBox.Name = "uxDataUrodzeniaTextBox";
            this.uxDataUrodzeniaTextBox.Size = new System.Drawing.Size(190, 20);
            this.uxDataUrodzeniaTextBox.TabIndex = 3;
            // 
            // uxKwotaLabel
            // 
            this.uxKwotaLabel.AutoSize = true;
            this.uxKwotaLabel.Location = new System.Drawing.Point(12, 127);
            this.uxKwotaLabel.Name = "uxKwotaLabel";
            this.uxKwotaLabel.Text = "Kwota przychodu:";
            // 
            // uxKwotaTextBox
            // 
            this.uxKwotaTextBox.Location = new System.Drawing.Point(120, 124);
            this.uxKwotaTextBox.Name = "uxKwotaTextBox";
            this.uxKwotaTextBox.Size = new System.Drawing.Size(190, 20);
            this.uxKwotaTextBox.TabIndex = 4;
            // 
            // uxOKButton
            // 
            this.uxOKButton.Location = new System.Drawing.Point(154, 160);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(75, 23);
            this.uxOKButton.TabIndex = 5;
            this.uxOKButton.Text = "OK";
            this.uxOKButton.Click += new System.EventHandler(this.uxOKButton_Click);
            // 
            // uxAnulujButton
            // 
            this.uxAnulujButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxAnulujButton.Location = new System.Drawing.Point(235, 160);
            this.uxAnulujButton.Name = "uxAnulujButton";
            this.uxAnulujButton.Size = new System.Drawing.Size(75, 23);
            this.uxAnulujButton.TabIndex = 6;
            this.uxAnulujButton.Text = "Anuluj";
            // 
            // Autoryzacja
            // 
            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxAnulujButton;
            this.ClientSize = new System.Drawing.Size(322, 195);
            this.Controls.Add(this.uxNIPLabel);
            this.Controls.Add(this.uxNIPTextBox);
            this.Controls.Add(this.uxImiePierwszeLabel);
            this.Controls.Add(this.uxImiePierwszeTextBox);
            this.Controls.Add(this.uxNazwiskoLabel);
            this.Controls.Add(this.uxNazwiskoTextBox);
            this.Controls.Add(this.uxDataUrodzeniaLabel);
            this.Controls.Add(this.uxDataUrodzeniaTextBox);
            this.Controls.Add(this.uxKwotaLabel);
            this.Controls.Add(this.uxKwotaTextBox);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxAnulujButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Autoryzacja";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dane autoryzujące";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label uxNIPLabel;
        private System.Windows.Forms.TextBox uxNIPTextBox;
        private System.Windows.Forms.Label uxImiePierwszeLabel;
        private System.Windows.Forms.TextBox uxImiePierwszeTextBox;
        private System.Windows.Forms.Label uxNazwiskoLabel;
        private System.Windows.Forms.TextBox uxNazwiskoTextBox;
        private System.Windows.Forms.Label uxDataUrodzeniaLabel;
        private System.Windows.Forms.TextBox uxDataUrodzeniaTextBox;
        private System.Windows.Forms.Label uxKwotaLabel;
        private System.Windows.Forms.TextBox uxKwotaTextBox;
        private System.Windows.Forms.Button uxOKButton;
        private System.Windows.Forms.Button uxAnulujButton;
    }
}
