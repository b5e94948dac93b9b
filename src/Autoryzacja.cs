/*
 * Collects authorising data in a dialog. The constructor pre-fills NIP, first name, surname and
 * birth date, and leaves the amount empty. The OK handler checks every field before copying the
 * trimmed values into the read-only Aut* properties. Callers should read those properties only
 * after DialogResult.OK; on Anuluj, which carries DialogResult.Cancel, they keep their defaults.
 */
using System;
using System.Windows.Forms;

namespace eDeklaracjeKlasyka
{
    //===============================
    /// <summary>
    /// Dane autoryzujące wysyłkę deklaracji bez podpisu: NIP, imię, nazwisko, data urodzenia
    /// i kwota przychodu.
    /// </summary>
    public partial class Autoryzacja : Form
    {
        /// <summary>
        /// Set only in uxOKButton_Click after every check passes, so until then the strings are
        /// null, the date is DateTime.MinValue and the amount is 0.
        /// </summary>
        public string AutNIP { get; private set; }
        public string AutImiePierwsze { get; private set; }
        public string AutNazwisko { get; private set; }
        public DateTime AutDataUr { get; private set; }
        public decimal AutKwota { get; private set; }

        //--------
        public Autoryzacja(string _nip, string _imiePierwsze, string _nazwisko, DateTime _dataUrodzenia)
        {
            InitializeComponent();
            uxNIPTextBox.Text = _nip;
            uxImiePierwszeTextBox.Text = _imiePierwsze;
            uxNazwiskoTextBox.Text = _nazwisko;
            // DateTime.MinValue oznacza brak daty w deklaracji.
            uxDataUrodzeniaTextBox.Text = _dataUrodzenia == DateTime.MinValue ? string.Empty : Utils.DT2Str(_dataUrodzenia, true, false, false);
        }

        //-----
        private void uxOKButton_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty. The OK button has no DialogResult of its own,
            // so each return here leaves the dialog open for correction.
            if (uxNIPTextBox.Text.Trim().Length == 0 || uxImiePierwszeTextBox.Text.Trim().Length == 0 ||
                uxNazwiskoTextBox.Text.Trim().Length == 0 || uxDataUrodzeniaTextBox.Text.Trim().Length == 0 ||
                uxKwotaTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show("Wypełnij wszystkie pola.", "Autoryzacja", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DateTime dataUr;
            decimal kwota;
            try
            {
                dataUr = Utils.Str2DT(uxDataUrodzeniaTextBox.Text.Trim(), true);
                // A parse that yields DateTime.MinValue is treated as invalid too, and goes
                // through the same catch and message as a thrown error.
                if (dataUr == DateTime.MinValue) throw new FormatException();
            }
            catch (Exception)
            {
                MessageBox.Show("Niepoprawna data urodzenia (rrrr-mm-dd).", "Autoryzacja", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                kwota = Utils.Str2Decimal(uxKwotaTextBox.Text.Trim());
            }
            catch (Exception)
            {
                MessageBox.Show("Kwota musi być liczbą.", "Autoryzacja", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Values are assigned only here, after both parses succeeded; setting DialogResult
            // then closes the dialog with OK.
            AutNIP = uxNIPTextBox.Text.Trim();
            AutImiePierwsze = uxImiePierwszeTextBox.Text.Trim();
            AutNazwisko = uxNazwiskoTextBox.Text.Trim();
            AutDataUr = dataUr;
            AutKwota = kwota;
            this.DialogResult = DialogResult.OK;
        }
    }
    //===============================
}
