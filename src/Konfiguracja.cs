/*
 * Edits the settings held in Config. OnLoad copies them into the controls. Zapisz writes the
 * controls back to Config, saves it, copies the running values into Globals and closes. Anuluj
 * closes without writing anything, and every way of closing goes through FormClosing to
 * OnChildFormClosing.
 */
using System;
using System.Windows.Forms;

namespace eDeklaracjeKlasyka
{
    //===============================
    /// <summary>
    /// Edycja ustawień z pliku eDeklaracjeKlasyka.konfiguracja.xml (Config).
    /// </summary>
    public partial class Konfiguracja : ChildForm
    {
        //--------
        public Konfiguracja()
        {
            InitializeComponent();
        }

        //------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            uxFirmaStartowaComboBox.Items.Clear();
            foreach (string firma in Config.GetFirmDirectoriesNames())
            {
                uxFirmaStartowaComboBox.Items.Add(firma);
            }
            // Setting Text rather than SelectedItem lets a saved name that matches no listed
            // directory still appear in the editable box.
            uxFirmaStartowaComboBox.Text = Config.FirmaStartowa;
            // NumericUpDown throws when Value falls outside Minimum..Maximum, so the stored timer
            // is clamped first. With the designer's Maximum of 86400 and the default Minimum of 0,
            // 100000 becomes 86400 and -5 becomes 0.
            uxTimerNumericUpDown.Value = Math.Max(uxTimerNumericUpDown.Minimum, Math.Min(uxTimerNumericUpDown.Maximum, Config.Timer));
            uxSerwisEDeklaracjiTextBox.Text = Config.SerwisEDeklaracji;
            uxSerwisJPKTextBox.Text = Config.SerwisJPK;
            // Pozycje list odpowiadają wartościom TypDokumentow i SposobWysylaniaPlikowJPK.
            uxOknoStartoweComboBox.SelectedIndex = Config.OknoStartowe == TypDokumentow.PlikiJPK ? 1 : 0;
            uxWysylajPlikiJPKComboBox.SelectedIndex = Config.WysylajPlikiJPK == SposobWysylaniaPlikowJPK.NaZadanie ? 1 : 0;
        }

        //-----
        private void uxZapiszButton_Click(object sender, EventArgs e)
        {
            Config.FirmaStartowa = uxFirmaStartowaComboBox.Text;
            Config.Timer = (int)uxTimerNumericUpDown.Value;
            Config.SerwisEDeklaracji = uxSerwisEDeklaracjiTextBox.Text;
            Config.SerwisJPK = uxSerwisJPKTextBox.Text;
            // OnLoad always selects index 0 or 1 in these drop-down lists, so the casts never
            // receive -1.
            Config.OknoStartowe = (TypDokumentow)uxOknoStartoweComboBox.SelectedIndex;
            Config.WysylajPlikiJPK = (SposobWysylaniaPlikowJPK)uxWysylajPlikiJPKComboBox.SelectedIndex;

            try
            {
                // Config already holds the new values here. If saving throws, the form stays open
                // and Globals keep their old values.
                Config.SaveConfig();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd zapisu konfiguracji: " + ex.Message, "Konfiguracja", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Jak w Form1.OnLoad; bieżąca firma zostaje, FirmaStartowa dotyczy następnego startu.
            Globals.Timer = Config.Timer;
            Globals.SerwisEDeklaracji = Config.SerwisEDeklaracji;
            Globals.SerwisJPK = Config.SerwisJPK;
            Globals.OknoStartowe = Config.OknoStartowe;
            Globals.WysylajPlikiJPK = Config.WysylajPlikiJPK;

            this.Close();
        }

        //-----
        private void uxAnulujButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //-----
        private void Konfiguracja_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnChildFormClosing();
        }
    }
    //===============================
}
