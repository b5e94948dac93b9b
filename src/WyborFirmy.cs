/*
 * Lets the user pick a firm from the names that Config.GetFirmDirectoriesNames returns. OnLoad
 * fills the list and preselects Globals.Firma. OK, or a double-click on the list (wired to the
 * same handler in the designer), stores the selection in Globals.Firma, sets Globals.zalogowany
 * and OK, and closes the form. Anuluj closes without changing them. Closing runs
 * WyborFirmy_FormClosing, which calls OnChildFormClosing from ChildForm.
 */
using System;
using System.Windows.Forms;

namespace eDeklaracjeKlasyka
{
    //===============================
    /// <summary>
    /// Wybór firmy: lista folderów firm z katalogu roboczego (Config.GetFirmDirectoriesNames).
    /// </summary>
    public partial class WyborFirmy : ChildForm
    {
        /// <summary>
        /// Czy użytkownik zatwierdził wybór firmy.
        /// </summary>
        public bool OK { get; private set; }

        //--------
        public WyborFirmy()
        {
            InitializeComponent();
        }

        //------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            uxFirmyListBox.Items.Clear();
            foreach (string firma in Config.GetFirmDirectoriesNames())
            {
                uxFirmyListBox.Items.Add(firma);
            }
            // Bieżąca firma jest zaznaczona na starcie; nieznana nazwa nie zaznacza niczego.
            uxFirmyListBox.SelectedIndex = uxFirmyListBox.Items.IndexOf(Globals.Firma ?? string.Empty);
        }

        //-----
        private void uxOKButton_Click(object sender, EventArgs e)
        {
            // Nothing is selected when the list is empty, when the current firm was not found, or
            // when a double-click lands on an empty list. In that case the form stays open after
            // the warning and OK stays false.
            if (uxFirmyListBox.SelectedItem == null)
            {
                MessageBox.Show("Nie wybrano firmy.", "Wybór firmy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Globals.Firma = uxFirmyListBox.SelectedItem.ToString();
            Globals.zalogowany = true;
            OK = true;
            this.Close();
        }

        //-----
        private void uxAnulujButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //-----
        private void WyborFirmy_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnChildFormClosing();
        }
    }
    //===============================
}
