/*
 * Search dialog. The constructor puts the previous search text into both SzukajTekstu and the text
 * box. Only the OK handler copies the edited text back, so closing any other way leaves
 * SzukajTekstu at the value passed in.
 */
using System;
using System.Windows.Forms;

namespace eDeklaracjeKlasyka
{
    //===============================
    /// <summary>
    /// Okno wyszukiwania (Ctrl+F) na listach; zaczyna od ostatnio szukanego tekstu.
    /// </summary>
    public partial class ParametrySzukacza : Form
    {
        public string SzukajTekstu { get; private set; }

        //--------
        public ParametrySzukacza(string _szukajTekstu)
        {
            InitializeComponent();
            SzukajTekstu = _szukajTekstu;
            uxSzukajTekstuTextBox.Text = _szukajTekstu;
        }

        //-----
        private void uxOKButton_Click(object sender, EventArgs e)
        {
            SzukajTekstu = uxSzukajTekstuTextBox.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
    //===============================
}
