namespace eDeklaracjeKlasyka
{
    partial class Konfiguracja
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
            this.uxFirmaStartowaLabel = new System.Windows.Forms.Label();
            this.uxFirmaStartowaComboBox = new System.Windows.Forms.ComboBox();
            this.uxTimerLabel = new System.Windows.Forms.Label();
            this.uxTimerNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.uxSerwisEDeklaracjiLabel = new System.Windows.Forms.Label();
            this.uxSerwisEDeklaracjiTextBox = new System.Windows.Forms.TextBox();
            this.uxSerwisJPKLabel = new System.Windows.Forms.Label();
            this.uxSerwisJPKTextBox = new System.Windows.Forms.TextBox();
            this.uxOknoStartoweLabel = new System.Windows.Forms.Label();
            this.uxOknoStartoweComboBox = new System.Windows.Forms.ComboBox();
            this.uxWysylajPlikiJPKLabel = new System.Windows.Forms.Label();
            this.uxWysylajPlikiJPKComboBox = new System.Windows.Forms.ComboBox();
            this.uxZapiszButton = new System.Windows.Forms.Button();
            this.uxAnulujButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxFirmaStartowaLabel
            // 
            this.uxFirmaStartowaLabel.AutoSize = true;
            this.uxFirmaStartowaLabel.Location = new System.Drawing.Point(12, 15);
            this.uxFirmaStartowaLabel.Name = "uxFirmaStartowaLabel";
            this.uxFirmaStartowaLabel.Text = "Firma startowa:";
            // 
            // uxFirmaStartowaComboBox
            // 
            this.uxFirmaStartowaComboBox.Location = new System.Drawing.Point(130, 12);
            this.uxFirmaStartowaComboBox.Name = "uxFirmaStartowaComboBox";
            this.uxFirmaStartowaComboBox.Size = new System.Drawing.Size(300, 20);
            this.uxFirmaStartowaComboBox.TabIndex = 0;
            // 
            // uxTimerLabel
            // 
            this.uxTimerLabel.AutoSize = true;
            this.uxTimerLabel.Location = new System.Drawing.Point(12, 43);
            this.uxTimerLabel.Name = "uxTimerLabel";
            this.uxTimerLabel.Text = "Odświeżanie (s):";
            // 
            // uxTimerNumericUpDown
            // 
            this.uxTimerNumericUpDown.Location = new System.Drawing.Point(130, 40);
            this.uxTimerNumericUpDown.Name = "uxTimerNumericUpDown";
            this.uxTimerNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.uxTimerNumericUpDown.TabIndex = 1;
            this.uxTimerNumericUpDown.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            // 
            // uxSerwisEDeklaracjiLabel
            // 
            this.uxSerwisEDeklaracjiLabel.AutoSize = true;
            this.uxSerwisEDeklaracjiLabel.Location = new System.Drawing.Point(12, 71);
            this.uxSerwisEDeklaracjiLabel.Name = "uxSerwisEDeklaracjiLabel";
            this.uxSerwisEDeklaracjiLabel.Text = "Serwis e-Deklaracji:";
            // 
            // uxSerwisEDeklaracjiTextBox
            // 
            this.uxSerwisEDeklaracjiTextBox.Location = new System.Drawing.Point(130, 68);
            this.uxSerwisEDeklaracjiTextBox.Name = "uxSerwisEDeklaracjiTextBox";
            this.uxSerwisEDeklaracjiTextBox.Size = new System.Drawing.Size(300, 20);
            this.uxSerwisEDeklaracjiTextBox.TabIndex = 2;
            // 
            // uxSerwisJPKLabel
            // 
            this.uxSerwisJPKLabel.AutoSize = true;
            this.uxSerwisJPKLabel.Location = new System.Drawing.Point(12, 99);
            this.uxSerwisJPKLabel.Name = "uxSerwisJPKLabel";
            this.uxSerwisJPKLabel.Text = "Serwis JPK:";
            // 
            // uxSerwisJPKTextBox
            // 
            this.uxSerwisJPKTextBox.Location = new System.Drawing.Point(130, 96);
            this.uxSerwisJPKTextBox.Name = "uxSerwisJPKTextBox";
            this.uxSerwisJPKTextBox.Size = new System.Drawing.Size(300, 20);
            this.uxSerwisJPKTextBox.TabIndex = 3;
            // 
            // uxOknoStartoweLabel
            // 
            this.uxOknoStartoweLabel.AutoSize = true;
            this.uxOknoStartoweLabel.Location = new System.Drawing.Point(12, 127);
            this.uxOknoStartoweLabel.Name = "uxOknoStartoweLabel";
            this.uxOknoStartoweLabel.Text = "Okno startowe:";
            // 
            // uxOknoStartoweComboBox
            // 
            this.uxOknoStartoweComboBox.Location = new System.Drawing.Point(130, 124);
            this.uxOknoStartoweComboBox.Name = "uxOknoStartoweComboBox";
            this.uxOknoStartoweComboBox.Size = new System.Drawing.Size(300, 20);
            this.uxOknoStartoweComboBox.TabIndex = 4;
            this.uxOknoStartoweComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxOknoStartoweComboBox.Items.AddRange(new object[] {
            "Deklaracje",
            "Pliki JPK"});
            // 
            // uxWysylajPlikiJPKLabel
            // 
            this.uxWysylajPlikiJPKLabel.AutoSize = true;
            this.uxWysylajPlikiJPKLabel.Location = new System.Drawing.Point(12, 155);
            this.uxWysylajPlikiJPKLabel.Name = "uxWysylajPlikiJPKLabel";
            this.uxWysylajPlikiJPKLabel.Text = "Wysyłaj pliki JPK:";
            // 
            // uxWysylajPlikiJPKComboBox
            // 
            this.uxWysylajPlikiJPKComboBox.Location = new System.Drawing.Point(130, 152);
            this.uxWysylajPlikiJPKComboBox.Name = "uxWysylajPlikiJPKComboBox";
            this.uxWysylajPlikiJPKComboBox.Size = new System.Drawing.Size(300, 20);
            this.uxWysylajPlikiJPKComboBox.TabIndex = 5;
            this.uxWysylajPlikiJPKComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxWysylajPlikiJPKComboBox.Items.AddRange(new object[] {
            "Cyklicznie",
            "Na żądanie"});
            // 
            // uxZapiszButton
            // 
            this.uxZapiszButton.Location = new System.Drawing.Point(274, 188);
            this.uxZapiszButton.Name = "uxZapiszButton";
            this.uxZapiszButton.Size = new System.Drawing.Size(75, 23);
            this.uxZapiszButton.TabIndex = 6;
            this.uxZapiszButton.Text = "Zapisz";
            this.uxZapiszButton.Click += new System.EventHandler(this.uxZapiszButton_Click);
            // 
            // uxAnulujButton
            // 
            this.uxAnulujButton.Location = new System.Drawing.Point(355, 188);
            this.uxAnulujButton.Name = "uxAnulujButton";
            this.uxAnulujButton.Size = new System.Drawing.Size(75, 23);
            this.uxAnulujButton.TabIndex = 7;
            this.uxAnulujButton.Text = "Anuluj";
            this.uxAnulujButton.Click += new System.EventHandler(this.uxAnulujButton_Click);
            // 
            // Konfiguracja
            // 
            this.AcceptButton = this.uxZapiszButton;
            this.CancelButton = this.uxAnulujButton;
            this.ClientSize = new System.Drawing.Size(442, 223);
            this.Controls.Add(this.uxFirmaStartowaLabel);
            this.Controls.Add(this.uxFirmaStartowaComboBox);
            this.Controls.Add(this.uxTimerLabel);
            this.Controls.Add(this.uxTimerNumericUpDown);
            this.Controls.Add(this.uxSerwisEDeklaracjiLabel);
            this.Controls.Add(this.uxSerwisEDeklaracjiTextBox);
            this.Controls.Add(this.uxSerwisJPKLabel);
            this.Controls.Add(this.uxSerwisJPKTextBox);
            this.Controls.Add(this.uxOknoStartoweLabel);
            this.Controls.Add(this.uxOknoStartoweComboBox);
            this.Controls.Add(this.uxWysylajPlikiJPKLabel);
            this.Controls.Add(this.uxWysylajPlikiJPKComboBox);
            this.Controls.Add(this.uxZapiszButton);
            this.Controls.Add(this.uxAnulujButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Konfiguracja";
            this.Text = "Konfiguracja";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Konfiguracja_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label uxFirmaStartowaLabel;
        private System.Windows.Forms.ComboBox uxFirmaStartowaComboBox;
        private System.Windows.Forms.Label uxTimerLabel;
        private System.Windows.Forms.NumericUpDown uxTimerNumericUpDown;
        private System.Windows.Forms.Label uxSerwisEDeklaracjiLabel;
        private System.Windows.Forms.TextBox uxSerwisEDeklaracjiTextBox;
        private System.Windows.Forms.Label uxSerwisJPKLabel;
        private System.Windows.Forms.TextBox uxSerwisJPKTextBox;
        private System.Windows.Forms.Label uxOknoStartoweLabel;
        private System.Windows.Forms.ComboBox uxOknoStartoweComboBox;
        private System.Windows.Forms.Label uxWysylajPlikiJPKLabel;
        private System.Windows.Forms.ComboBox uxWysylajPlikiJPKComboBox;
        private System.Windows.Forms.Button uxZapiszButton;
        private System.Windows.Forms.Button uxAnulujButton;
    }
}
