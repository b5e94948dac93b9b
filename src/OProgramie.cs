/*
 * Shows the program name and the version from Application.ProductVersion, which the constructor
 * sets because the designer leaves that label empty. Zamknij, or any other way of closing, runs
 * OnChildFormClosing through FormClosing.
 */
using System;
using System.Windows.Forms;

namespace eDeklaracjeKlasyka
{
    //===============================
    /// <summary>
    /// Nazwa i wersja programu.
    /// </summary>
    public partial class OProgramie : ChildForm
    {
        //--------
        public OProgramie()
        {
            InitializeComponent();
            uxWersjaLabel.Text = "Wersja " + Application.ProductVersion;
        }

        //-----
        private void uxZamknijButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //-----
        private void OProgramie_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnChildFormClosing();
        }
    }
    //===============================
}
