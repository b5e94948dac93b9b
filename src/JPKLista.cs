/*
 * Shows the current firm's JPK files on five tabs: "Do wysłania", "Wysłane - oczekujące", "UPO -
 * błędy", "UPO - OK" and "UPO - Archiwum". Each tab reads its own folder under
 * Environment.CurrentDirectory\Globals.Firma, with the sent folder and its UPO subfolders for the
 * last four. Each tab has a loader (…LadujDane) that scans the folder, filters files by type and
 * year, carries check state over from the items already shown, and rebuilds a CheckedListBoxEx or
 * TreeViewEx. Actions such as deleting, sending, fetching UPO, moving back, archiving and printing
 * work on the checked files, or on the selected file when none is checked. They log into the tab's
 * log tree, reload the tab and set the "ZalegleOdswiezanie" flag of any other tab they affect, so
 * that tab reloads the next time it is shown. The "Do wysłania" tab also has a timer that reloads
 * and converts new .JPK files; every action and dialog on that tab stops it and restarts it
 * through doWyslaniaTimerEnabledBeforeAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SAFStorage;
using System.IO;

namespace eDeklaracjeKlasyka {
    public partial class JPKLista: ChildForm {
        #region Pola lokalne

        /// <summary>
        /// While true, the filter handlers (combo SelectedIndexChanged, year TextChanged) return at
        /// once. This lets the initializers refill the combos and clear the year boxes without
        /// starting reloads. OnLoad sets it and the end of LoadAll clears it.
        /// </summary>
        bool openingWindow = true;

        //Zmienne dla sterowania danymi listy "Do wysłania"
        private TypJPK doWyslaniaFltTypPlikowJPK;
        /// <summary>
        /// A value of 0 means no year filter. Otherwise a file passes when the year of either
        /// DataOd or DataDo equals this value, so a period that crosses a year boundary matches
        /// both years.
        /// </summary>
        private int doWyslaniaFltRok;
        /// <summary>
        /// Records whether the auto-refresh timer was running before an action, a dialog, focus on
        /// a filter box or a switch to another tab stopped it, so the matching restart code knows
        /// whether to start it again.
        /// </summary>
        bool doWyslaniaTimerEnabledBeforeAction;
        /// <summary>
        /// Guards against nested loads. DoWyslaniaLadujDane returns at once while this is set, and
        /// its finally block clears it, so an exception cannot leave the list locked.
        /// </summary>
        bool doWyslaniaLoadingData;
        /// <summary>
        /// True means the list is out of date and is reloaded when the tab is next selected. It
        /// starts true and every load clears it.
        /// </summary>
        private bool doWyslaniaZalegleOdswiezanie = true;
        /// <summary>
        /// Holds the last search text for this tab. While it is empty, SearchNext and SearchPrev
        /// open the search dialog instead of searching.
        /// </summary>
        private string szukajTekstuDoWyslania = string.Empty;

        //Zmienne dla sterowania danymi listy "Wysłane - oczekujące"
        private TypJPK wyslaneFltTypPlikowJPK;
        /// <summary>
        /// Same rule as doWyslaniaFltRok: 0 switches the year filter off.
        /// </summary>
        private int wyslaneFltRok;
        /// <summary>
        /// Set after a successful send on "Do wysłania" and after files are moved back without
        /// error from "UPO - błędy". WyslaneLadujDane clears it.
        /// </summary>
        private bool wyslaneZalegleOdswiezanie = true;
        /// <summary>
        /// Last search text for the sent tab, read by TreeViewSzukajOd when tab index 1 is active.
        /// </summary>
        private string szukajTekstuWyslane = string.Empty;

        //Zmienne dla sterowania danymi listy "UPO - błędy"
        private TypJPK upoBledyFltTypPlikowJPK;
        /// <summary>
        /// Year filter for "UPO - błędy"; 0 means every year.
        /// </summary>
        private int upoBledyFltRok;
        /// <summary>
        /// WyslanePobierzUPO sets this when fetching a UPO throws; UPOBledyLadujDane clears it.
        /// </summary>
        private bool upoBledyZalegleOdswiezanie = true;
        /// <summary>
        /// Last search text for tab index 2.
        /// </summary>
        private string szukajTekstuUPOBledy = string.Empty;

        //Zmienne dla sterowania danymi listy "UPO - OK"
        private TypJPK upoOKFltTypPlikowJPK;
        /// <summary>
        /// Year filter for "UPO - OK"; 0 means every year.
        /// </summary>
        private int upoOKFltRok;
        /// <summary>
        /// WyslanePobierzUPO sets this after each fetch run, whatever the result.
        /// </summary>
        private bool upoOKZalegleOdswiezanie = true;
        /// <summary>
        /// Last search text for tab index 3.
        /// </summary>
        private string szukajTekstuUPOOK = string.Empty;

        //Zmienne dla sterowania danymi listy "UPO - Archiwum"
        private TypJPK upoArcFltTypPlikowJPK;
        /// <summary>
        /// Year filter for "UPO - Archiwum"; 0 means every year.
        /// </summary>
        private int upoArcFltRok;
        /// <summary>
        /// Set only when a move to the archive from "UPO - OK" finished with no errors.
        /// </summary>
        private bool upoArcZalegleOdswiezanie = true;
        /// <summary>
        /// Last search text for tab index 4.
        /// </summary>
        private string szukajTekstuUPOArc = string.Empty;

        //Zmienne do druku UPO
        TreeView printUPOLogTreeView;
        /// <summary>
        /// Together with printUPOLogTreeView, this remembers where DrukujUPO should log. Printing
        /// errors surface later in myWebBrowser_DocumentCompleted, which receives only the browser
        /// as sender, so the log target has to be kept in fields.
        /// </summary>
        TreeNode printUPOLogTreeNode;

        //Typy rejestrów JPK
        private enum Rejestr : int { Zakupu = 1, Sprzedazy = 2 }

        #endregion


        #region Konstruktor

        /// <summary>
        /// Only builds the controls; no data is read until OnLoad.
        /// </summary>
        public JPKLista() {
            InitializeComponent();
        }

        #endregion




        #region Obsługa zdarzeń

        protected override void OnLoad(System.EventArgs e) {
            openingWindow = true;
            // The base Load runs before the lists are filled, so any Load handlers see empty
            // lists.
            base.OnLoad(e);
            LoadAll();            
        }

        /// <summary>
        /// Rebuilds the whole form: title, then each tab's initializer in tab order. Only "Do
        /// wysłania" always loads at once; the other tabs load now only if they are the selected
        /// tab, and otherwise are flagged for a lazy load. uxWyborFirmy_Click calls it again after
        /// a firm change.
        /// </summary>
        private void LoadAll() {
            // Runs before any Globals value below is read.
            Config.ReadConfig();
            // The title shows the firm only when someone is logged in.
            if (Globals.zalogowany) {
                Text = string.Format("Pliki JPK ({0})", Globals.Firma);
            } else {
                Text = "Pliki JPK (nie wybrano firmy)";
            }

            // Tab order matters only for the focus and timer setup at the end; each initializer
            // touches only its own tab's controls and fields.
            DoWyslaniaInicjalizacja();
            WyslaneInicjalizacja();
            upoBledyInicjalizacja();
            upoOKInicjalizacja();
            upoArcInicjalizacja();

            // Puts keyboard focus on the main list so shortcuts such as Delete and Ctrl+C act on
            // it right away.
            uxDoWyslaniaListBox.Focus();
            // From here on, filter edits trigger reloads.
            openingWindow = false;
        }

        /// <summary>
        /// Clears the combo first, so repeated LoadAll calls do not duplicate entries. The empty
        /// first entry is the no-filter choice, and the initializers set the matching field to
        /// TypJPK.Brak. The other entries are symbols passed to TypJPKUtils.Symbol2Typ when the
        /// user picks one.
        /// </summary>
        private void LadujTypyPlikowJPK(ComboBox _comboBox) {
            _comboBox.Items.Clear();
            _comboBox.Items.Add("");
            _comboBox.Items.Add("KR");
            _comboBox.Items.Add("FA");
            _comboBox.Items.Add("MAG");
            _comboBox.Items.Add("VAT");
            _comboBox.Items.Add("WB");
        }

        /// <summary>
        /// The items-changed handler is subscribed after the first load and then called directly,
        /// so the button state matches the initial list. LoadAll runs again after a company change,
        /// so each handler here and in the other initializers is removed before it is subscribed.
        /// </summary>
        private void DoWyslaniaInicjalizacja() {
            // Filling the combo raises no reload, because openingWindow is still set.
            LadujTypyPlikowJPK(uxDoWyslaniaFltTypyPlikowJPKComboBox);
            // The field is reset here directly, because the SelectedIndexChanged handler is muted
            // during initialization and would not update it.
            doWyslaniaFltTypPlikowJPK = TypJPK.Brak;
            // Clearing the text raises TextChanged, which returns early while openingWindow is
            // set.
            uxDoWyslaniaFltRokNumericUpDown.Text = string.Empty;

            // The focus handlers pause the auto-refresh timer while the user edits a filter, and
            // restart it when focus leaves.
            uxDoWyslaniaFltTypyPlikowJPKComboBox.GotFocus -= new EventHandler(uxDoWyslaniaFltTypyPlikowJPKComboBox_GotFocus);
            uxDoWyslaniaFltTypyPlikowJPKComboBox.GotFocus += new EventHandler(uxDoWyslaniaFltTypyPlikowJPKComboBox_GotFocus);
            uxDoWyslaniaFltTypyPlikowJPKComboBox.LostFocus -= new EventHandler(uxDoWyslaniaFltTypyPlikowJPKComboBox_LostFocus);
            uxDoWyslaniaFltTypyPlikowJPKComboBox.LostFocus += new EventHandler(uxDoWyslaniaFltTypyPlikowJPKComboBox_LostFocus);
            uxDoWyslaniaFltRokNumericUpDown.GotFocus -= new EventHandler(uxDoWyslaniaFltRokNumericUpDown_GotFocus);
            uxDoWyslaniaFltRokNumericUpDown.GotFocus += new EventHandler(uxDoWyslaniaFltRokNumericUpDown_GotFocus);
            uxDoWyslaniaFltRokNumericUpDown.LostFocus -= new EventHandler(uxDoWyslaniaFltRokNumericUpDown_LostFocus);
            uxDoWyslaniaFltRokNumericUpDown.LostFocus += new EventHandler(uxDoWyslaniaFltRokNumericUpDown_LostFocus);

            // ItemCheck keeps each PlikJPK.Zaznaczenie in step with its check box; the loader
            // reads this value back to keep checks across reloads.
            uxDoWyslaniaListBox.ItemCheck -= new ItemCheckEventHandler(uxDoWyslaniaListBox_ItemCheck);
            uxDoWyslaniaListBox.ItemCheck += new ItemCheckEventHandler(uxDoWyslaniaListBox_ItemCheck);

            // The first load passes true, so pending .JPK files are converted to XML and validated
            // now.
            DoWyslaniaLadujDane(true);
            // Cleared so that selecting the tab right away does not load a second time.
            doWyslaniaZalegleOdswiezanie = false;

            // Started only after the first load; a Globals.Timer of zero leaves auto refresh off.
            DoWyslaniaStartTimer();

            uxDoWyslaniaListBox.ItemsChanged -= new EventHandler(uxDoWyslaniaListBox_ItemsChanged);
            uxDoWyslaniaListBox.ItemsChanged += new EventHandler(uxDoWyslaniaListBox_ItemsChanged);
            uxDoWyslaniaListBox_ItemsChanged(null, null);
        }

        /// <summary>
        /// Wires the sent tab: NodesChanged keeps the action buttons matched to the node count, and
        /// AfterCheck keeps root and child checks in step through Node_AfterCheck.
        /// </summary>
        private void WyslaneInicjalizacja() {
            LadujTypyPlikowJPK(uxWyslaneFltTypyPlikowJPKComboBox);
            wyslaneFltTypPlikowJPK = TypJPK.Brak;
            uxWyslaneFltRokNumericUpDown.Text = string.Empty;

            uxWyslaneTreeView.NodesChanged -= new EventHandler(uxWyslaneTreeView_NodesChanged);
            uxWyslaneTreeView.NodesChanged += new EventHandler(uxWyslaneTreeView_NodesChanged);
            uxWyslaneTreeView.AfterCheck -= new TreeViewEventHandler(uxWyslaneTreeView_AfterCheck);
            uxWyslaneTreeView.AfterCheck += new TreeViewEventHandler(uxWyslaneTreeView_AfterCheck);

            // Marks the tab as out of date, so it loads on first selection when it is not the
            // current tab.
            wyslaneZalegleOdswiezanie = true;
            // After a firm change the user may be on this tab, so it reloads at once.
            if (uxTabControl.SelectedTab == uxTabWyslane) WyslaneLadujDane();
        }

        /// <summary>
        /// Same pattern as WyslaneInicjalizacja, for the "UPO - błędy" tab.
        /// </summary>
        private void upoBledyInicjalizacja() {
            LadujTypyPlikowJPK(uxUPOBledyFltTypyPlikowJPKComboBox);
            upoBledyFltTypPlikowJPK = TypJPK.Brak;
            uxUPOBledyFltRokNumericUpDown.Text = string.Empty;

            uxUPOBledyTreeView.NodesChanged -= new EventHandler(uxUPOBledyTreeView_NodesChanged);
            uxUPOBledyTreeView.NodesChanged += new EventHandler(uxUPOBledyTreeView_NodesChanged);
            uxUPOBledyTreeView.AfterCheck -= new TreeViewEventHandler(uxUPOBledyTreeView_AfterCheck);
            uxUPOBledyTreeView.AfterCheck += new TreeViewEventHandler(uxUPOBledyTreeView_AfterCheck);
            upoBledyZalegleOdswiezanie = true;
            // Loads now only when this tab is the selected one.
            if (uxTabControl.SelectedTab == uxTabUPOBledy) UPOBledyLadujDane();
        }

        /// <summary>
        /// Same pattern as WyslaneInicjalizacja, for the "UPO - OK" tab.
        /// </summary>
        private void upoOKInicjalizacja() {
            LadujTypyPlikowJPK(uxUPOOKFltTypyPlikowJPKComboBox);
            upoOKFltTypPlikowJPK = TypJPK.Brak;
            uxUPOOKFltRokNumericUpDown.Text = string.Empty;

            uxUPOOKTreeView.NodesChanged -= new EventHandler(uxUPOOKTreeView_NodesChanged);
            uxUPOOKTreeView.NodesChanged += new EventHandler(uxUPOOKTreeView_NodesChanged);
            uxUPOOKTreeView.AfterCheck -= new TreeViewEventHandler(uxUPOOKTreeView_AfterCheck);
            uxUPOOKTreeView.AfterCheck += new TreeViewEventHandler(uxUPOOKTreeView_AfterCheck);
            upoOKZalegleOdswiezanie = true;
            if (uxTabControl.SelectedTab == uxTabUPOOK) UPOOKLadujDane();
        }

        /// <summary>
        /// Same pattern as WyslaneInicjalizacja, for the "UPO - Archiwum" tab.
        /// </summary>
        private void upoArcInicjalizacja() {
            LadujTypyPlikowJPK(uxUPOArcFltTypyPlikowJPKComboBox);
            upoArcFltTypPlikowJPK = TypJPK.Brak;
            uxUPOArcFltRokNumericUpDown.Text = string.Empty;

            uxUPOArcTreeView.NodesChanged -= new EventHandler(uxUPOArcTreeView_NodesChanged);
            uxUPOArcTreeView.NodesChanged += new EventHandler(uxUPOArcTreeView_NodesChanged);
            uxUPOArcTreeView.AfterCheck -= new TreeViewEventHandler(uxUPOArcTreeView_AfterCheck);
            uxUPOArcTreeView.AfterCheck += new TreeViewEventHandler(uxUPOArcTreeView_AfterCheck);
            upoArcZalegleOdswiezanie = true;
            if (uxTabControl.SelectedTab == uxTabUPOArchiwum) UPOArcLadujDane();
        }

        /// <summary>
        /// Stops the auto-refresh timer while the user is away from "Do wysłania", loads the newly
        /// shown tab if it is flagged as out of date, and restarts the timer on return to tab 0.
        /// </summary>
        private void uxTabControl_SelectedIndexChanged(object sender, EventArgs e) {
            //Jeżeli wybrano inną zakładką niż "Do wysłania", zatrzymaj licznik (tylko, jeżeli właczony)
            if (uxTabControl.SelectedIndex != 0) {
                // The OR keeps an earlier "was running" value. Example: leaving tab 0 with the
                // timer running sets true and stops it; moving from tab 1 to tab 2 finds it
                // stopped but keeps true; returning to tab 0 restarts it.
                doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled || doWyslaniaTimerEnabledBeforeAction;
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStopButton_Click(null, null);
            }


            //Wyświetl dane na zakładce
            switch (uxTabControl.SelectedIndex) {
                //Do wysłania
                case 0:
                    // A lazy reload passes false, so it only lists files and converts nothing;
                    // conversion happens at initialization and on timer ticks.
                    if (doWyslaniaZalegleOdswiezanie) DoWyslaniaLadujDane(false);
                    break;
                //Wysłane - oczekujące
                case 1:
                    // Loads only when a send or a move back marked the sent list as out of date,
                    // or when it has not been loaded yet.
                    if (wyslaneZalegleOdswiezanie) WyslaneLadujDane();
                    break;
                //UPO - Błędy
                case 2:
                    // Flag set when fetching a UPO failed, or at initialization.
                    if (upoBledyZalegleOdswiezanie) UPOBledyLadujDane();
                    break;
                //UPO - OK
                case 3:
                    // Flag set after every UPO fetch run, or at initialization.
                    if (upoOKZalegleOdswiezanie) UPOOKLadujDane();
                    break;
                //UPO - Archiwum
                case 4:
                    // Flag set after a move to the archive with no errors, or at initialization.
                    if (upoArcZalegleOdswiezanie) UPOArcLadujDane();
                    break;

            }

            //Jeżeli wybrano zakładkę "Do wysłania" załącz licznik
            if (uxTabControl.SelectedIndex == 0 && doWyslaniaTimerEnabledBeforeAction) {
                // Restarts the timer only if it was running before the user left tab 0.
                uxDoWyslaniaTimerStartButton_Click(null, null);
                // Cleared, so a timer stopped later is not restarted by the next return to this tab.
                doWyslaniaTimerEnabledBeforeAction = false;
            }
        }

        /// <summary>
        /// The designer sets KeyPreview, so the form receives these keys even when a child control
        /// has focus. Every shortcut dispatches on uxTabControl.SelectedIndex, whose values 0 to 4
        /// follow the tab order in the designer.
        /// </summary>
        private void JPKLista_KeyUp(object sender, KeyEventArgs e) {
            // Ctrl+Tab moves to the next tab and wraps from index 4 back to 0.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Tab) {
                //Jeżeli obowiązuje skrót przełączania kart, przełącz    
                if (uxTabControl.SelectedIndex < 4) uxTabControl.SelectedIndex += 1;
                else uxTabControl.SelectedIndex = 0;
            } else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A) {
                //Zaznacz wszystkie dokumenty
                SelectAll();
            } else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.O) {
                //Odznacz wszystkie dokumenty
                DeSelectAll();
            }

            // This is a second if/else chain that runs after the first one. Its keys do not
            // overlap with Ctrl+Tab, Ctrl+A or Ctrl+O, so one key press triggers at most one
            // action.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F) {
                //Szukaj wartości w kluczu
                Search();
            } else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.N) {
                //Szukaj następny
                SearchNext();
            } else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.P) {
                //Szukaj poprzedni
                SearchPrev();
            } else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.D) {
                //do wysłania podpisz i wyślij
                if (uxTabControl.SelectedIndex == 0) DoWyslaniaWyslijPliki(true);
            } else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.U) {
                //Wysłane - oczekujące, Pobierz UPO
                if (uxTabControl.SelectedIndex == 1) WyslanePobierzUPO();
            } else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.B) {
                //UPO - Błędy, Cofnij do oczekujących
                if (uxTabControl.SelectedIndex == 2) UPOBledyCofnij();
            } else if (e.KeyCode == Keys.F2) {
                // F2 prints only on the two tabs that hold UPO files; on other tabs it does
                // nothing.
                if (uxTabControl.SelectedIndex == 3) {
                    //UPO - OK, Drukuj
                    UPOOKDrukuj();
                } else if (uxTabControl.SelectedIndex == 4) {
                    //UPO - Archiwum, Drukuj
                    UPOArcDrukuj();
                }
            } else if (e.KeyCode == Keys.F5) {
                // F5 reloads the current tab; on tab 0 it lists files without converting them.
                LoadData();
            } else if (e.KeyCode == Keys.F3) {
                // F3 previews the current file: the source file on tab 0, the file of the selected
                // node on the tree tabs.
                ViewItem();
            } else if (e.KeyCode == Keys.Delete) {
                // Delete acts only while a file list has focus, so Delete in the year box or combo
                // still edits text. DeleteItems handles tabs 0 to 2 only, so Delete on the UPO OK
                // and archive tabs does nothing.
                if (uxDoWyslaniaListBox.Focused || uxWyslaneTreeView.Focused || uxUPOBledyTreeView.Focused || uxUPOOKTreeView.Focused || uxUPOArcTreeView.Focused) DeleteItems();
            } else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C) {
                // Ctrl+C copies the text of the selected item from whichever list or log view has
                // focus.
                SetClipboard();
            } else if (e.KeyCode == Keys.Escape) {
                // Escape closes the form, which runs JPKLista_FormClosing and stops the timer.
                Close();
            }
        }

        /// <summary>
        /// Reloads the visible tab; tab 0 passes false, so it converts nothing.
        /// </summary>
        private void LoadData() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    DoWyslaniaLadujDane(false);
                    break;
                case 1:
                    WyslaneLadujDane();
                    break;
                case 2:
                    UPOBledyLadujDane();
                    break;
                case 3:
                    UPOOKLadujDane();
                    break;
                case 4:
                    UPOArcLadujDane();
                    break;
            }
        }

        /// <summary>
        /// Checks every item on the current tab. On the tree tabs, Node_AfterCheck pushes each
        /// root's state to its children.
        /// </summary>
        private void SelectAll() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    DoWyslaniaZaznaczWszystkie();
                    break;
                case 1:
                    WyslaneZaznaczWszystkie();
                    break;
                case 2:
                    UPOBledyZaznaczWszystkie();
                    break;
                case 3:
                    UPOOKZaznaczWszystkie();
                    break;
                case 4:
                    UPOArcZaznaczWszystkie();
                    break;
            }
        }

        /// <summary>
        /// Unchecks every item on the current tab, the counterpart of SelectAll.
        /// </summary>
        private void DeSelectAll() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    DoWyslaniaOdznaczWszystkie();
                    break;
                case 1:
                    WyslaneOdznaczWszystkie();
                    break;
                case 2:
                    UPOBledyOdznaczWszystkie();
                    break;
                case 3:
                    UPOOKOdznaczWszystkie();
                    break;
                case 4:
                    UPOArcOdznaczWszystkie();
                    break;
            }
        }

        /// <summary>
        /// Opens the search dialog prefilled with the tab's last text. Cancel or an empty answer
        /// keeps the stored text. A confirmed text is stored and searched with direction 0, which
        /// includes the current item, so the selected item can match itself.
        /// </summary>
        private void Search() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    // An empty list opens no dialog.
                    if (uxDoWyslaniaListBox.Items.Count == 0) return;
                    // Each tab keeps its own search text, so switching tabs does not mix searches.
                    ParametrySzukacza frmSzuk = new ParametrySzukacza(szukajTekstuDoWyslania);
                    if (frmSzuk.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(frmSzuk.SzukajTekstu)) return;
                    szukajTekstuDoWyslania = frmSzuk.SzukajTekstu;
                    DoWyslaniaSzukaj(0);
                    break;
                case 1:
                    if (uxWyslaneTreeView.Nodes.Count == 0) return;
                    ParametrySzukacza frmSzuk1 = new ParametrySzukacza(szukajTekstuWyslane);
                    if (frmSzuk1.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(frmSzuk1.SzukajTekstu)) return;
                    szukajTekstuWyslane = frmSzuk1.SzukajTekstu;
                    WyslaneSzukaj(0);
                    break;
                case 2:
                    if (uxUPOBledyTreeView.Nodes.Count == 0) return;
                    ParametrySzukacza frmSzuk2 = new ParametrySzukacza(szukajTekstuUPOBledy);
                    if (frmSzuk2.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(frmSzuk2.SzukajTekstu)) return;
                    szukajTekstuUPOBledy = frmSzuk2.SzukajTekstu;
                    UPOBledySzukaj(0);
                    break;
                case 3:
                    if (uxUPOOKTreeView.Nodes.Count == 0) return;
                    ParametrySzukacza frmSzuk3 = new ParametrySzukacza(szukajTekstuUPOOK);
                    if (frmSzuk3.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(frmSzuk3.SzukajTekstu)) return;
                    szukajTekstuUPOOK = frmSzuk3.SzukajTekstu;
                    UPOOKSzukaj(0);
                    break;
                case 4:
                    if (uxUPOArcTreeView.Nodes.Count == 0) return;
                    ParametrySzukacza frmSzuk4 = new ParametrySzukacza(szukajTekstuUPOArc);
                    if (frmSzuk4.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(frmSzuk4.SzukajTekstu)) return;
                    szukajTekstuUPOArc = frmSzuk4.SzukajTekstu;
                    UPOArcSzukaj(0);
                    break;
            }
        }

        /// <summary>
        /// Direction 1 starts at the item after the current one. With no stored text it first asks
        /// for one through Search.
        /// </summary>
        private void SearchNext() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    if (uxDoWyslaniaListBox.Items.Count == 0) return;
                    if (string.IsNullOrEmpty(szukajTekstuDoWyslania)) Search();
                    else DoWyslaniaSzukaj(1);
                    break;
                case 1:
                    if (uxWyslaneTreeView.Nodes.Count == 0) return;
                    if (string.IsNullOrEmpty(szukajTekstuWyslane)) Search();
                    else WyslaneSzukaj(1);
                    break;
                case 2:
                    if (uxUPOBledyTreeView.Nodes.Count == 0) return;
                    if (string.IsNullOrEmpty(szukajTekstuUPOBledy)) Search();
                    else UPOBledySzukaj(1);
                    break;
                case 3:
                    if (uxUPOOKTreeView.Nodes.Count == 0) return;
                    if (string.IsNullOrEmpty(szukajTekstuUPOOK)) Search();
                    else UPOOKSzukaj(1);
                    break;
                case 4:
                    if (uxUPOArcTreeView.Nodes.Count == 0) return;
                    if (string.IsNullOrEmpty(szukajTekstuUPOArc)) Search();
                    else UPOArcSzukaj(1);
                    break;
            }
        }

        /// <summary>
        /// Direction -1 starts at the item before the current one. With no stored text it first
        /// asks for one through Search.
        /// </summary>
        private void SearchPrev() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    if (string.IsNullOrEmpty(szukajTekstuDoWyslania)) Search();
                    else DoWyslaniaSzukaj(-1);
                    break;
                case 1:
                    if (string.IsNullOrEmpty(szukajTekstuWyslane)) Search();
                    else WyslaneSzukaj(-1);
                    break;
                case 2:
                    if (string.IsNullOrEmpty(szukajTekstuUPOBledy)) Search();
                    else UPOBledySzukaj(-1);
                    break;
                case 3:
                    if (string.IsNullOrEmpty(szukajTekstuUPOOK)) Search();
                    else UPOOKSzukaj(-1);
                    break;
                case 4:
                    if (string.IsNullOrEmpty(szukajTekstuUPOArc)) Search();
                    else UPOArcSzukaj(-1);
                    break;
            }
        }

        /// <summary>
        /// Dispatches preview by tab index.
        /// </summary>
        private void ViewItem() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    DoWyslaniaPodglad();
                    break;
                case 1:
                    WyslanePodglad();
                    break;
                case 2:
                    UPOBledyPodglad();
                    break;
                case 3:
                    UPOOKPodglad();
                    break;
                case 4:
                    UPOArcPodglad();
                    break;
            }
        }

        /// <summary>
        /// Only the first three tabs support deleting files.
        /// </summary>
        private void DeleteItems() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    DoWyslaniaUsunPliki();
                    break;
                case 1:
                    WyslaneUsunPliki();
                    break;
                case 2:
                    UPOBledyUsunPliki();
                    break;
            }
        }

        /// <summary>
        /// Copies from the main list or from the log tree, whichever has focus; if neither has
        /// focus, nothing is copied.
        /// </summary>
        private void SetClipboard() {
            switch (uxTabControl.SelectedIndex) {
                case 0:
                    if (uxDoWyslaniaListBox.Focused) DoWyslaniaListBoxSetClipboard();
                    else if (uxDoWyslaniaLogTreeView.Focused) DoWyslaniaLogTreeViewSetClipboard();
                    break;
                case 1:
                    if (uxWyslaneTreeView.Focused) WyslaneTreeViewSetClipboard();
                    else if (uxWyslaneLogTreeView.Focused) WyslaneLogTreeViewSetClipboard();
                    break;
                case 2:
                    if (uxUPOBledyTreeView.Focused) UPOBledyTreeViewSetClipboard();
                    else if (uxUPOBledyLogTreeView.Focused) UPOBledyLogTreeViewSetClipboard();
                    break;
                case 3:
                    if (uxUPOOKTreeView.Focused) UPOOKTreeViewSetClipboard();
                    else if (uxUPOOKLogTreeView.Focused) UPOOKLogTreeViewSetClipboard();
                    break;
                case 4:
                    if (uxUPOArcTreeView.Focused) UPOArcTreeViewSetClipboard();
                    else if (uxUPOArcLogTreeView.Focused) UPOArcLogTreeViewSetClipboard();
                    break;
            }
        }

        /// <summary>
        /// Stops the timer first, so no tick can reload a form that is closing.
        /// </summary>
        private void JPKLista_FormClosing(object sender, FormClosingEventArgs e) {
            DoWyslaniaStopTimer();
            OnChildFormClosing();
        }

        #endregion

        #region Ogólne funkcje zarządzania

        /// <summary>
        /// Keeps check state consistent in the file trees. A root node (Tag is a PlikJPK) copies
        /// its state to the file's Zaznaczenie and to its children. A child node sets the file's
        /// Zaznaczenie and its parent's check. Each assignment to Checked raises AfterCheck again;
        /// the inequality tests stop the recursion. Example: checking a child checks the parent,
        /// whose own AfterCheck then checks the remaining children. A node whose Tag is null is
        /// ignored.
        /// </summary>
        private void Node_AfterCheck(TreeNode _node) {
            if (_node.Tag != null) {
                PlikJPK plik = _node.Tag as PlikJPK;
                if (plik != null) {
                    //Zaznaczony plik główny
                    plik.Zaznaczenie = _node.Checked;
                    //Zaznacz wszystkie węzły podrzędne jak węzeł główny
                    foreach (TreeNode childNode in _node.Nodes) {
                        // Only nodes whose state differs are changed, so each child raises at most
                        // one further AfterCheck.
                        if (childNode.Checked != _node.Checked) childNode.Checked = _node.Checked;
                    }
                } else if (_node.Parent != null) {
                    //Zaznaczony węzeł podrzędny
                    plik = _node.Parent.Tag as PlikJPK;
                    // A child whose parent carries no PlikJPK changes nothing.
                    if (plik != null) {
                        plik.Zaznaczenie = _node.Checked;
                        //Zaznacz węzeł główny jak węzeł podrzędny
                        if (_node.Parent.Checked != plik.Zaznaczenie) _node.Parent.Checked = plik.Zaznaczenie;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the firm chooser and then rebuilds the whole form, whatever the dialog returned.
        /// </summary>
        private void uxWyborFirmy_Click(object sender, EventArgs e) {
            WyborFirmy frmWyborFirmy = new WyborFirmy();
            frmWyborFirmy.ShowDialog();
            LoadAll();
        }

        #endregion

        #region Obsługa listy do wysłania

        #region Obsługa zdarzeń


        /// <summary>
        /// The two register print buttons work only for JPK_VAT files, so they are disabled for any
        /// other type or when nothing is selected.
        /// </summary>
        private void uxDoWyslaniaListBox_SelectedIndexChanged(object sender, EventArgs e) {
            PlikJPK plik = uxDoWyslaniaListBox.SelectedItem as PlikJPK;
            if (plik == null || plik.typJPK != TypJPK.JPK_VAT) {
                uxDoWyslaniaDrukujRejestrSprzedazyButton.Enabled = false;
                uxDoWyslaniaDrukujRejestrZakupuButton.Enabled = false;
            } else {
                uxDoWyslaniaDrukujRejestrSprzedazyButton.Enabled = true;
                uxDoWyslaniaDrukujRejestrZakupuButton.Enabled = true;
            }
        }

        /// <summary>
        /// Lets the list show a file name with its creation time instead of the object's ToString.
        /// </summary>
        private void uxDoWyslaniaListBox_Format(object sender, ListControlConvertEventArgs e) {
            e.Value = DoWyslaniaLisBoxFormatItemText(e.ListItem as PlikJPK);
        }

        /// <summary>
        /// Builds "display name (creation time)". The creation time is read from the 14 characters
        /// after the last "_" in xmlFName, in the form YYYYMMDDhhmmss, and becomes "YYYY-MM-DD
        /// hh:mm:ss". A null file gives an empty string.
        /// </summary>
        private string DoWyslaniaLisBoxFormatItemText(PlikJPK _plik) {
            if (_plik == null) return string.Empty;

            string createTime = string.Empty;
            // Only the last underscore counts, so underscores earlier in the name do not matter.
            int ndx = _plik.xmlFName.LastIndexOf("_");
            // At least 14 characters must follow the underscore; otherwise the time stays empty
            // and the text ends with "()".
            if (ndx >= 0 && (_plik.xmlFName.Length >= ndx + 1 + 14)) {
                createTime = _plik.xmlFName.Substring(ndx + 1, 14);
                // The final Substring(12) takes the last two characters of the 14-character slice,
                // the seconds.
                createTime = createTime.Substring(0, 4) + "-" + createTime.Substring(4, 2) + "-" + createTime.Substring(6, 2) + " " + createTime.Substring(8, 2) + ":" + createTime.Substring(10, 2) + ":" + createTime.Substring(12);
            }

            // GetJPKFileDisplayName supplies the first part of the text.
            return string.Format("{0} ({1})", _plik.GetJPKFileDisplayName(), createTime);
        }

        /// <summary>
        /// Log entries show only the file name, not the full path.
        /// </summary>
        private string DoWyslaniaLogTreeViewFormatNodeText(string _file) {
            return Path.GetFileName(_file);
        }

        /// <summary>
        /// Returns an empty string when no log node is selected, so the clipboard call gets a
        /// value.
        /// </summary>
        private string DoWyslaniaLogTreeViewGetItemText() {
            if (uxDoWyslaniaLogTreeView.SelectedNode == null) return string.Empty;
            return uxDoWyslaniaLogTreeView.SelectedNode.Text;
        }


        /// <summary>
        /// Runs whenever the list contents change, and once directly from the initializer. The four
        /// action buttons are enabled only while the list has at least one item.
        /// </summary>
        private void uxDoWyslaniaListBox_ItemsChanged(object sender, EventArgs e) {
            bool noItems = uxDoWyslaniaListBox.Items.Count == 0;
            uxDoWyslaniaPodgladButton.Enabled = !noItems;
            uxDoWyslaniaUsunPlikiButton.Enabled = !noItems;
            uxDoWyslaniaZapiszNaNosnikDanychButton.Enabled = !noItems;
            uxDoWyslaniaPodpiszIWyslijPlikiButton.Enabled = !noItems;
        }

        /// <summary>
        /// ItemCheck is raised before the check state changes, so e.NewValue is used; CheckedItems
        /// still holds the old state at this point.
        /// </summary>
        private void uxDoWyslaniaListBox_ItemCheck(object sender, ItemCheckEventArgs e) {
            //Uaktualnij stan zaznaczenia dla odpowiedniego pliku
            (uxDoWyslaniaListBox.Items[e.Index] as PlikJPK).Zaznaczenie = (e.NewValue == CheckState.Checked);

            //Aktywizuj/Deaktywizuj przycisk zapisz zaznaczone na nośnik danych
            XAbleDoWyslaniaZapiszNaNosnikDanychButton(e.CurrentValue, e.NewValue);
        }

        /// <summary>
        /// Enables the save button whenever the list has items. The save action falls back to the
        /// selected item when nothing is checked, so check state does not matter here.
        /// </summary>
        private void XAbleDoWyslaniaZapiszNaNosnikDanychButton(CheckState _currentValue, CheckState _newValue) {
            uxDoWyslaniaZapiszNaNosnikDanychButton.Enabled = (uxDoWyslaniaListBox.Items.Count > 0);
        }


        /// <summary>
        /// Pauses the timer while the type filter has focus, so a tick cannot rebuild the list
        /// mid-choice.
        /// </summary>
        private void uxDoWyslaniaFltTypyPlikowJPKComboBox_GotFocus(object sender, EventArgs e) {
            DoWyslaniaSaveTimerEnabledBeforeAction();
        }

        /// <summary>
        /// Maps the chosen symbol to a TypJPK and reloads without conversion.
        /// </summary>
        private void uxDoWyslaniaFltTypyPlikowJPKComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (openingWindow) return;
            // The empty entry stands for no type filter.
            doWyslaniaFltTypPlikowJPK = TypJPKUtils.Symbol2Typ(uxDoWyslaniaFltTypyPlikowJPKComboBox.SelectedItem.ToString());
            DoWyslaniaLadujDane(false);
        }       
   
        /// <summary>
        /// Restarts the timer if it ran before the combo got focus.
        /// </summary>
        private void uxDoWyslaniaFltTypyPlikowJPKComboBox_LostFocus(object sender, EventArgs e) {
            DoWyslaniaRestoreTimerEnabledBeforeAction();
        }


        /// <summary>
        /// Pauses the timer while the year box has focus.
        /// </summary>
        private void uxDoWyslaniaFltRokNumericUpDown_GotFocus(object sender, EventArgs e) {
            DoWyslaniaSaveTimerEnabledBeforeAction();
        }

        /// <summary>
        /// Applies the year filter while the user types. "1" is a shortcut for the current year.
        /// Texts of one to three characters wait for more digits. An empty box means no filter, and
        /// text that does not parse leaves the filter unchanged.
        /// </summary>
        private void uxDoWyslaniaFltRokNumericUpDown_TextChanged(object sender, EventArgs e) {
            if (openingWindow) return;

            //Jeżeli jako rok wpisano 1, to podmień go na bieżący rok
            if (uxDoWyslaniaFltRokNumericUpDown.Text == "1") {
                // Assigning Text raises TextChanged again for the four-digit year; after that
                // nested call returns, the rest of this call sees the same text.
                uxDoWyslaniaFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();
            }

            //Jeżeli jakaś wartość została wpisana i jej długość jest mniejsza niż 4, to nie podejmij dalszych działań w oczekiwaniu na dalszą zawartość pola
            if (uxDoWyslaniaFltRokNumericUpDown.Text != string.Empty && uxDoWyslaniaFltRokNumericUpDown.Text.Length < 4) return;

            //jeżeli podana wartość nie jest liczbą to nie podejmuj dalszych działań
            if (uxDoWyslaniaFltRokNumericUpDown.Text == string.Empty) doWyslaniaFltRok = 0;
            else {
                // TryParse only validates the text; Convert.ToInt32 then reads the same text.
                int dummy;
                if (int.TryParse(uxDoWyslaniaFltRokNumericUpDown.Text, out dummy)) doWyslaniaFltRok = Convert.ToInt32(uxDoWyslaniaFltRokNumericUpDown.Text);
                else return;
            }

            // A filter change lists files without converting them.
            DoWyslaniaLadujDane(false);

            // Keeps the caret in the year box after the reload.
            uxDoWyslaniaFltRokNumericUpDown.Focus();
        }

        /// <summary>
        /// Restarts the timer if it ran before the year box got focus.
        /// </summary>
        private void uxDoWyslaniaFltRokNumericUpDown_LostFocus(object sender, EventArgs e) {
            DoWyslaniaRestoreTimerEnabledBeforeAction();
        }
  
        /// <summary>
        /// Manual refresh converts nothing; only the timer and initialization convert .JPK files.
        /// </summary>
        private void uxDoWyslaniaOdswiezButton_Click(object sender, EventArgs e) {
            DoWyslaniaLadujDane(false);
        }

        /// <summary>
        /// Delete, send, save and print all go through helpers that pause and restore the timer
        /// themselves.
        /// </summary>
        private void uxDoWyslaniaUsunPlikiButton_Click(object sender, EventArgs e) {
            DoWyslaniaUsunPliki();
        }

        private void uxDoWyslaniaPodgladButton_Click(object sender, EventArgs e) {
            DoWyslaniaPodglad();
        }

        private void uxDoWyslaniaPodpiszIWyslijPlikiButton_Click(object sender, EventArgs e) {
            // The button always asks for signing and sending.
            DoWyslaniaWyslijPliki(true);
        }
  
        private void uxDoWyslaniaZapiszNaNosnikDanychButton_Click(object sender, EventArgs e) {
            DoWyslaniaZapiszNaNosnikDanych();
        }

        private void uxDoWyslaniaDrukujRejestrSprzedazyButton_Click(object sender, EventArgs e) {
            // Sales and purchase registers share one routine that differs only in the resource
            // code it builds.
            DoWyslaniaDrukujRejestr(Rejestr.Sprzedazy);
        }

        private void uxDoWyslaniaDrukujRejestrZakupuButton_Click(object sender, EventArgs e) {
            DoWyslaniaDrukujRejestr(Rejestr.Zakupu);
        }
    
        private void uxDoWyslaniaCzyscLogaButton_Click(object sender, EventArgs e) {
            uxDoWyslaniaLogTreeView.Nodes.Clear();
        }

        #endregion

        #region Funkcje obsługi licznika

        /// <summary>
        /// Globals.Timer is in seconds: 30 gives an interval of 30000 ms. A value of 0 leaves auto
        /// refresh off, so every restart path is also a no-op.
        /// </summary>
        private void DoWyslaniaStartTimer() {
            if (Globals.Timer == 0) return;
            uxDoWyslaniaTimer.Interval = 1000 * Globals.Timer;
            uxDoWyslaniaTimer.Start();
        }

        /// <summary>
        /// Stopping does not touch doWyslaniaTimerEnabledBeforeAction; the callers manage that
        /// flag.
        /// </summary>
        private void DoWyslaniaStopTimer() {
            uxDoWyslaniaTimer.Stop();
        }
        
        /// <summary>
        /// Each tick reloads with conversion, so .JPK files that appear in the firm folder are
        /// converted and validated; doWyslaniaLoadingData stops a tick from overlapping a running
        /// load.
        /// </summary>
        private void uxDoWyslaniaTimer_Tick(object sender, EventArgs e) {
            DoWyslaniaLadujDane(true);
        }

        /// <summary>
        /// Starts only a stopped timer, so a restart never resets a running interval.
        /// </summary>
        private void uxDoWyslaniaTimerStartButton_Click(object sender, EventArgs e) {
            if (!uxDoWyslaniaTimer.Enabled) DoWyslaniaStartTimer();            
        }

        /// <summary>
        /// Stops only a running timer.
        /// </summary>
        private void uxDoWyslaniaTimerStopButton_Click(object sender, EventArgs e) {
            if (uxDoWyslaniaTimer.Enabled) DoWyslaniaStopTimer();            
        }

        /// <summary>
        /// Zapamiętaj, czy licznik był załączony, a od razu wyłącz
        /// </summary>
        private void DoWyslaniaSaveTimerEnabledBeforeAction() {
            // Unlike the tab switch, this overwrites the flag instead of OR-ing it, so it reflects
            // the state at the moment the filter got focus.
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStopButton_Click(null, null);
        }

        /// <summary>
        /// Załącz licznik, jeżeli wcześniej był załączony
        /// </summary>
        private void DoWyslaniaRestoreTimerEnabledBeforeAction() {
            // Does not clear the flag, so it stays set until the next save, action or tab switch
            // overwrites it.
            if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
        }

        #endregion
        #endregion

        #region Obsługa listy - Wysłane - oczekujące

        #region Obsługa zdarzeń

        /// <summary>
        /// Returns an empty string when no node is selected, so Ctrl+C never passes null.
        /// </summary>
        private string WyslaneTreeViewGetItemText() {
            if (uxWyslaneTreeView.SelectedNode == null) return string.Empty;
            return uxWyslaneTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// Same as above, for the log tree of the sent tab.
        /// </summary>
        private string WyslaneLogTreeViewGetItemText() {
            if (uxWyslaneLogTreeView.SelectedNode == null) return string.Empty;
            return uxWyslaneLogTreeView.SelectedNode.Text;
        }


        /// <summary>
        /// Enables preview, delete and UPO fetch only while the tree holds at least one root node.
        /// </summary>
        private void uxWyslaneTreeView_NodesChanged(object sender, EventArgs e) {
            bool noItems = (uxWyslaneTreeView.Nodes.Count == 0);
            uxWyslanePodgladButton.Enabled = !noItems;
            uxWyslaneUsunPlikiButton.Enabled = !noItems;
            uxWyslanePobierzUPOButton.Enabled = !noItems;
        }

        /// <summary>
        /// Shares the root/child check logic with the other tree tabs.
        /// </summary>
        private void uxWyslaneTreeView_AfterCheck(object sender, TreeViewEventArgs e) {
            Node_AfterCheck(e.Node);
        }


        /// <summary>
        /// Type filter change on the sent tab; there is no timer to pause here.
        /// </summary>
        private void uxWyslaneFltTypyPlikowJPKComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (openingWindow) return;
            wyslaneFltTypPlikowJPK = TypJPKUtils.Symbol2Typ(uxWyslaneFltTypyPlikowJPKComboBox.SelectedItem.ToString());
            WyslaneLadujDane();
        }

        /// <summary>
        /// Same year-entry rules as the "Do wysłania" year box: "1" means the current year, fewer
        /// than four characters wait for more input, and empty switches the filter off.
        /// </summary>
        private void uxWyslaneFltRokNumericUpDown_TextChanged(object sender, EventArgs e) {
            if (openingWindow) return;

            //Jeżeli jako rok wpisano 1, to podmień go na bieżący rok
            if (uxWyslaneFltRokNumericUpDown.Text == "1") {
                // Raises TextChanged again with the four-digit year.
                uxWyslaneFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();
            }

            //Jeżeli jakaś wartość została wpisana i jej długość jest mniejsza niż 4, to nie podejmij dalszych działań w oczekiwaniu na dalszą zawartość pola
            if (uxWyslaneFltRokNumericUpDown.Text != string.Empty && uxWyslaneFltRokNumericUpDown.Text.Length < 4) return;

            //jeżeli podana wartość nie jest liczbą to nie podejmuj dalszych działań
            if (uxWyslaneFltRokNumericUpDown.Text == string.Empty) wyslaneFltRok = 0;
            else {
                int dummy;
                // Non-numeric four-character text leaves the previous filter in force.
                if (int.TryParse(uxWyslaneFltRokNumericUpDown.Text, out dummy)) wyslaneFltRok = Convert.ToInt32(uxWyslaneFltRokNumericUpDown.Text);
                else return;
            }

            // Reloads the sent list with the new year filter.
            WyslaneLadujDane();

            // Keeps focus in the year box after the reload.
            uxWyslaneFltRokNumericUpDown.Focus();
        }

        /// <summary>
        /// Manual refresh of the sent list.
        /// </summary>
        private void uxWyslaneOdswiezButton_Click(object sender, EventArgs e) {
            WyslaneLadujDane();
        }

        private void uxWyslanePodgladButton_Click(object sender, EventArgs e) {
            WyslanePodglad();
        }

        /// <summary>
        /// Same path as Ctrl+U on this tab.
        /// </summary>
        private void uxWyslanePobierzUPOButton_Click(object sender, EventArgs e) {
            WyslanePobierzUPO();
        }

        /// <summary>
        /// Same path as Delete while the tree has focus.
        /// </summary>
        private void uxWyslaneUsunPlikiButton_Click(object sender, EventArgs e) {
            WyslaneUsunPliki();
        }

        private void uxWyslaneCzyscLogaButton_Click(object sender, EventArgs e) {
            uxWyslaneLogTreeView.Nodes.Clear();
        }

        #endregion
        #endregion

        #region Obsługa listy - UPO - błędy

        #region Obsługa zdarzeń

        /// <summary>
        /// Text of the selected node of the error tree, or an empty string.
        /// </summary>
        private string UPOBledyTreeViewGetItemText() {
            if (uxUPOBledyTreeView.SelectedNode == null) return string.Empty;
            return uxUPOBledyTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// Text of the selected node of the error log, or an empty string.
        /// </summary>
        private string UPOBledyLogTreeViewGetItemText() {
            if (uxUPOBledyLogTreeView.SelectedNode == null) return string.Empty;
            return uxUPOBledyLogTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// Preview, delete and move back are enabled only while the tree has root nodes.
        /// </summary>
        private void uxUPOBledyTreeView_NodesChanged(object sender, EventArgs e) {
            bool noItems = (uxUPOBledyTreeView.Nodes.Count == 0);
            uxUPOBledyPodgladButton.Enabled = !noItems;
            uxUPOBledyUsunPlikiButton.Enabled = !noItems;
            uxUPOBledyCofnijDoOczekujacychButton.Enabled = !noItems;
        }

        /// <summary>
        /// Uses the shared root/child check logic.
        /// </summary>
        private void uxUPOBledyTreeView_AfterCheck(object sender, TreeViewEventArgs e) {
            Node_AfterCheck(e.Node);
        }

        /// <summary>
        /// Type filter change on the error tab.
        /// </summary>
        private void uxUPOBledyFltTypyPlikowJPKComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (openingWindow) return;
            upoBledyFltTypPlikowJPK = TypJPKUtils.Symbol2Typ(uxUPOBledyFltTypyPlikowJPKComboBox.SelectedItem.ToString());
            UPOBledyLadujDane();
        }

        /// <summary>
        /// Same year-entry rules as the other tabs.
        /// </summary>
        private void uxUPOBledyFltRokNumericUpDown_TextChanged(object sender, EventArgs e) {
            if (openingWindow) return;

            //Jeżeli jako rok wpisano 1, to podmień go na bieżący rok
            if (uxUPOBledyFltRokNumericUpDown.Text == "1") {
                uxUPOBledyFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();
            }

            //Jeżeli jakaś wartość została wpisana i jej długość jest mniejsza niż 4, to nie podejmij dalszych działań w oczekiwaniu na dalszą zawartość pola
            if (uxUPOBledyFltRokNumericUpDown.Text != string.Empty && uxUPOBledyFltRokNumericUpDown.Text.Length < 4) return;

            //jeżeli podana wartość nie jest liczbą to nie podejmuj dalszych działań
            int value;
            if (uxUPOBledyFltRokNumericUpDown.Text == string.Empty) upoBledyFltRok = 0;
            else {
                // value is only the TryParse target; the filter is set from Convert.ToInt32.
                if (int.TryParse(uxUPOBledyFltRokNumericUpDown.Text, out value)) upoBledyFltRok = Convert.ToInt32(uxUPOBledyFltRokNumericUpDown.Text);
                else return;
            }

            // Reloads the error list with the new year filter.
            UPOBledyLadujDane();

            // Keeps focus in the year box after the reload.
            uxUPOBledyFltRokNumericUpDown.Focus();
        }

        /// <summary>
        /// Manual refresh of the error list.
        /// </summary>
        private void uxUPOBledyOdswiezButton_Click(object sender, EventArgs e) {
            UPOBledyLadujDane();
        }

        private void uxUPOBledyPodgladButton_Click(object sender, EventArgs e) {
            UPOBledyPodglad();
        }

        private void uxUPOBledyUsunPlikiButton_Click(object sender, EventArgs e) {
            UPOBledyUsunPliki();
        }

        /// <summary>
        /// Same path as Ctrl+B on this tab.
        /// </summary>
        private void uxUPOBledyCofnijDoOczekujacychButton_Click(object sender, EventArgs e) {
            UPOBledyCofnij();
        }

        private void uxUPOBledyCzyscLogaButton_Click(object sender, EventArgs e) {
            uxUPOBledyLogTreeView.Nodes.Clear();
        }

        #endregion
        #endregion

        #region Obsługa listy - UPO - OK

        #region Obsługa zdarzeń

        /// <summary>
        /// Text of the selected node of the UPO OK tree, or an empty string.
        /// </summary>
        private string UPOOKTreeViewGetItemText() {
            if (uxUPOOKTreeView.SelectedNode == null) return string.Empty;
            return uxUPOOKTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// Text of the selected node of the UPO OK log, or an empty string.
        /// </summary>
        private string UPOOKLogTreeViewGetItemText() {
            if (uxUPOOKLogTreeView.SelectedNode == null) return string.Empty;
            return uxUPOOKLogTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// This tab has no delete button; preview, archive and print follow the node count.
        /// </summary>
        private void uxUPOOKTreeView_NodesChanged(object sender, EventArgs e) {
            bool noItems = (uxUPOOKTreeView.Nodes.Count == 0);
            uxUPOOKPodgladButton.Enabled = !noItems;
            uxUPOOKPrzeniesDoArchiwumButton.Enabled = !noItems;
            uxUPOOKDrukujButton.Enabled = !noItems;
        }

        /// <summary>
        /// Uses the shared root/child check logic.
        /// </summary>
        private void uxUPOOKTreeView_AfterCheck(object sender, TreeViewEventArgs e) {
            Node_AfterCheck(e.Node);
        }

        /// <summary>
        /// Type filter change on the UPO OK tab.
        /// </summary>
        private void uxUPOOKFltTypyPlikowJPKComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (openingWindow) return;
            upoOKFltTypPlikowJPK = TypJPKUtils.Symbol2Typ(uxUPOOKFltTypyPlikowJPKComboBox.SelectedItem.ToString());
            UPOOKLadujDane();
        }

        /// <summary>
        /// Same year-entry rules as the other tabs.
        /// </summary>
        private void uxUPOOKFltRokNumericUpDown_TextChanged(object sender, EventArgs e) {
            if (openingWindow) return;

            //Jeżeli jako rok wpisano 1, to podmień go na bieżący rok
            if (uxUPOOKFltRokNumericUpDown.Text == "1") {
                uxUPOOKFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();
            }

            //Jeżeli jakaś wartość została wpisana i jej długość jest mniejsza niż 4, to nie podejmij dalszych działań w oczekiwaniu na dalszą zawartość pola
            if (uxUPOOKFltRokNumericUpDown.Text != string.Empty && uxUPOOKFltRokNumericUpDown.Text.Length < 4) return;

            //jeżeli podana wartość nie jest liczbą to nie podejmuj dalszych działań
            int value;
            if (uxUPOOKFltRokNumericUpDown.Text == string.Empty) upoOKFltRok = 0;
            else {
                // value is only the TryParse target.
                if (int.TryParse(uxUPOOKFltRokNumericUpDown.Text, out value)) upoOKFltRok = Convert.ToInt32(uxUPOOKFltRokNumericUpDown.Text);
                else return;
            }

            // Reloads the UPO OK list with the new year filter.
            UPOOKLadujDane();

            // Keeps focus in the year box after the reload.
            uxUPOOKFltRokNumericUpDown.Focus();
        }

        /// <summary>
        /// Manual refresh of the UPO OK list.
        /// </summary>
        private void uxUPOOKOdswiezButton_Click(object sender, EventArgs e) {
            UPOOKLadujDane();
        }

        private void uxUPOOKPodgladButton_Click(object sender, EventArgs e) {
            UPOOKPodglad();
        }

        /// <summary>
        /// Same path as F2 on this tab.
        /// </summary>
        private void uxUPOOKDrukujButton_Click(object sender, EventArgs e) {
            UPOOKDrukuj();
        }

        /// <summary>
        /// Moves the chosen files to the archive folder and flags the archive tab.
        /// </summary>
        private void uxUPOOKPrzeniesDoArchiwumButton_Click(object sender, EventArgs e) {
            UPOOKPrzeniesDoArchiwum();
        }

        #endregion
        #endregion

        #region Obsługa listy - UPO - Archiwum

        #region Obsługa zdarzeń

        /// <summary>
        /// Text of the selected node of the archive tree, or an empty string.
        /// </summary>
        private string UPOArcTreeViewGetItemText() {
            if (uxUPOArcTreeView.SelectedNode == null) return string.Empty;
            return uxUPOArcTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// Text of the selected node of the archive log, or an empty string.
        /// </summary>
        private string UPOArcLogTreeViewGetItemText() {
            if (uxUPOArcLogTreeView.SelectedNode == null) return string.Empty;
            return uxUPOArcLogTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// The archive tab offers only preview and print, enabled while the tree has root nodes.
        /// </summary>
        private void uxUPOArcTreeView_NodesChanged(object sender, EventArgs e) {
            bool noItems = (uxUPOArcTreeView.Nodes.Count == 0);
            uxUPOArcPodgladButton.Enabled = !noItems;
            uxUPOArcDrukujButton.Enabled = !noItems;
        }

        /// <summary>
        /// Uses the shared root/child check logic.
        /// </summary>
        private void uxUPOArcTreeView_AfterCheck(object sender, TreeViewEventArgs e) {
            Node_AfterCheck(e.Node);
        }

        /// <summary>
        /// Type filter change on the archive tab.
        /// </summary>
        private void uxUPOArcFltTypyPlikowJPKComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (openingWindow) return;
            upoArcFltTypPlikowJPK = TypJPKUtils.Symbol2Typ(uxUPOArcFltTypyPlikowJPKComboBox.SelectedItem.ToString());
            UPOArcLadujDane();
        }

        /// <summary>
        /// Same year-entry rules as the other tabs.
        /// </summary>
        private void uxUPOArcFltRokNumericUpDown_TextChanged(object sender, EventArgs e) {
            if (openingWindow) return;

            //Jeżeli jako rok wpisano 1, to podmień go na bieżący rok
            if (uxUPOArcFltRokNumericUpDown.Text == "1") {
                uxUPOArcFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();
            }

            //Jeżeli jakaś wartość została wpisana i jej długość jest mniejsza niż 4, to nie podejmij dalszych działań w oczekiwaniu na dalszą zawartość pola
            if (uxUPOArcFltRokNumericUpDown.Text != string.Empty && uxUPOArcFltRokNumericUpDown.Text.Length < 4) return;

            //jeżeli podana wartość nie jest liczbą to nie podejmuj dalszych działań
            int value;
            if (uxUPOArcFltRokNumericUpDown.Text == string.Empty) upoArcFltRok = 0;
            else {
                // value is only the TryParse target.
                if (int.TryParse(uxUPOArcFltRokNumericUpDown.Text, out value)) upoArcFltRok = Convert.ToInt32(uxUPOArcFltRokNumericUpDown.Text);
                else return;
            }

            // Reloads the archive list with the new year filter.
            UPOArcLadujDane();

            // Keeps focus in the year box after the reload.
            uxUPOArcFltRokNumericUpDown.Focus();
        }

        /// <summary>
        /// Manual refresh of the archive list.
        /// </summary>
        private void uxUPOArcOdswiezButton_Click(object sender, EventArgs e) {
            UPOArcLadujDane();
        }

        private void uxUPOArcPodgladButton_Click(object sender, EventArgs e) {
            UPOArcPodglad();
        }

        private void uxUPOArcDrukujButton_Click(object sender, EventArgs e) {
            // Same path as F2 on this tab.
            UPOArcDrukuj();
        }

        #endregion
        #endregion














        #region Ogólne funkcje pomocnicze


        /// <summary>
        /// Metoda pobiera listę zaznaczonych plików, a w przypadku gdy brak zaznaczonych, zaznaczony plik
        /// </summary>
        /// <param name="_treeView">TreeView ze wskaźnikami do plików w polu Tag lub podrzędne do tych wskaźników</param>
        /// <param name="_checkUPOSubnodes">Jeżeli występuje zaznaczenie podrzędne dla elementu o tekście 'UPO',
        /// rozważ zaznaczenie całego pliku rodzica jako zaznaczone</param>
        /// <param name="_showErr">Jeżeli nie wybrano plików pokazuj komunikat</param>
        /// <returns>Lista plików</returns>
        private List<PlikJPK> TreeViewGetCheckedOrSelectedItems(TreeView _treeView, bool _checkUPOSubnodes, bool _showErr) {
            // Only root nodes are examined. A checked root adds its PlikJPK; with
            // _checkUPOSubnodes, an unchecked root is also searched for a checked child whose text
            // is exactly "UPO".
            List<PlikJPK> retLst = new List<PlikJPK>();
            // Records whether anything was added; the selected-node fallback below runs only when
            // nothing was.
            bool check = false;

            //Pobierz lub sprawdź zaznaczenie
            foreach (TreeNode node in _treeView.Nodes) {
                // Roots that are unchecked are skipped unless the UPO child search is on.
                if (node.Checked || _checkUPOSubnodes) {
                    PlikJPK plik = null;
                    if (node.Checked) {
                        plik = node.Tag as PlikJPK;
                    } else if (_checkUPOSubnodes) {
                        foreach (TreeNode childNode in node.Nodes) {
                            if (childNode.Checked && childNode.Text == "UPO") {
                                plik = node.Parent.Tag as PlikJPK;
                                break;
                            }
                        }
                    }

                    // Roots whose Tag is not a PlikJPK add nothing.
                    if (plik != null) {
                        retLst.Add(plik);
                        check = true;
                    }
                }
            }

            //Jeżeli nie zaznaczono żadnego pliku, spróbuj pobrać prowadzony
            if (!check && _treeView.SelectedNode != null) {
                // Fallback on the selected node: a root node gives its file.
                PlikJPK plik = _treeView.SelectedNode.Tag as PlikJPK;
                if (plik != null) {
                    retLst.Add(plik);
                    check = true;
                } else if (_checkUPOSubnodes && _treeView.SelectedNode.Text == "UPO") {
                    plik = _treeView.SelectedNode.Parent.Tag as PlikJPK;
                    retLst.Add(plik);
                    check = true;
                }
            }

            //Jeżeli brak wybranego pliku pokaż informację o błędzie
            if (_showErr && !check) MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // The list can be empty; every caller tests Count before acting.
            return retLst;
        }

        /// <summary>
        /// Opens the file behind the selected node. A root shows the file's XML; a child shows the
        /// path stored in its Tag, which is the reference, error or UPO file depending on the tab.
        /// An empty path opens nothing.
        /// </summary>
        private void ViewNodeFile(TreeView _treeView, TreeView _logTreeView) {
            if (_treeView.SelectedNode == null) {
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            } else {
                string fName = string.Empty;
                PlikJPK plik = _treeView.SelectedNode.Tag as PlikJPK;
                // Child Tags are strings, so the second cast yields the path.
                if (plik != null) fName = plik.xmlFSpec; else fName = _treeView.SelectedNode.Tag as string;
                // An empty or missing path shows no message, unlike a missing selection.
                if (!string.IsNullOrEmpty(fName)) Utils.ViewFile(fName, false);
            }
        }

        /// <summary>
        /// Shared search for the four tree tabs. Tab 0 has no tree here, so treeView stays null and
        /// the search ends. The start is the index of the selected root, shifted by the direction:
        /// with the root at 2 selected, direction 1 starts at 3, direction 0 at 2 and direction -1
        /// at 1.
        /// </summary>
        private void TreeViewSzukaj(int _dir) {
            TreeView treeView = null;
            switch (uxTabControl.SelectedIndex) {
                case 1:
                    treeView = uxWyslaneTreeView;
                    break;
                case 2:
                    treeView = uxUPOBledyTreeView;
                    break;
                case 3:
                    treeView = uxUPOOKTreeView;
                    break;
                case 4:
                    treeView = uxUPOArcTreeView;
                    break;
            }
            //Sprawdź, szukaj
            if (treeView == null) return;
            // An empty tree reports no match without searching.
            if (treeView.Nodes.Count == 0) {
                MessageBox.Show("Szukany tekst nie został odnaleziony.", "Szukanie tekstu");
                return;
            }

            //Pobierz początek szukania
            int selNdx = -1;
            // If the selection is a child node or nothing, no root matches and selNdx stays -1.
            int i = 0;
            foreach (TreeNode treeNode in treeView.Nodes) {
                if (treeNode == treeView.SelectedNode) {
                    // Only root nodes are compared, so a selected child gives no starting index.
                    if (_dir == -1) selNdx = i - 1;
                    else if (_dir == 0) selNdx = i;
                    else if (_dir == 1) selNdx = i + 1;
                    break;
                }
                i++;
            }

            //Wyszukaj
            bool found = TreeViewSzukajOd(treeView, selNdx, _dir == -1);

            //Pokaż błąd lub rozpocznij od początku listy
            if (!found) {
                // When the pass started at index 0, only the message is shown; otherwise the user
                // may restart from the first item (forward) or the last item (backward).
                if (selNdx == 0) {
                    MessageBox.Show("Szukany tekst nie został odnaleziony.", "Szukanie tekstu");
                } else {
                    if (MessageBox.Show(string.Format("Szukany tekst nie został odnaleziony.\r\nCzy rozpocząć poszukiwanie od {0} listy?", _dir == -1 ? "końca" : "początku"), "Szukanie tekstu", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                        // The second pass covers the whole list from its start or end, so it can
                        // match items the first pass already checked.
                        found = TreeViewSzukajOd(treeView, _dir == -1 ? treeView.Nodes.Count - 1 : 0, _dir == -1);
                    }
                }
            }
        }

        /// <summary>
        /// Compares the tab's stored text case-insensitively (both sides upper-cased) against each
        /// root file's xmlFName, and selects the first match in the chosen direction.
        /// </summary>
        private bool TreeViewSzukajOd(TreeView _treeView, int _selNdx, bool _backward) {

            string szukaj = string.Empty;
            switch (uxTabControl.SelectedIndex) {
                case 1:
                    szukaj = szukajTekstuWyslane;
                    break;
                case 2:
                    szukaj = szukajTekstuUPOBledy;
                    break;
                case 3:
                    szukaj = szukajTekstuUPOOK;
                    break;
                case 4:
                    szukaj = szukajTekstuUPOArc;
                    break;
            }
            // With no stored text, nothing matches.
            if (string.IsNullOrEmpty(szukaj)) return false;
            string szukajUpper = szukaj.ToUpper();
            bool found = false;
            if (_backward == false) {
                // Math.Max turns a start of -1 into 0. A start equal to Count runs no iterations
                // and returns false, which leads to the wrap prompt.
                for (int i = Math.Max(_selNdx, 0); i < _treeView.Nodes.Count; i++) {
                    PlikJPK plik = _treeView.Nodes[i].Tag as PlikJPK;
                    if (plik.xmlFName.ToUpper().Contains(szukajUpper)) {
                        _treeView.SelectedNode = _treeView.Nodes[i];
                        found = true;
                        break;
                    }
                }
            } else {
                // Going backward, a start of -1 runs no iterations and returns false.
                for (int i = _selNdx; i >= 0; i--) {
                    PlikJPK plik = _treeView.Nodes[i].Tag as PlikJPK;
                    if (plik.xmlFName.ToUpper().Contains(szukajUpper)) {
                        _treeView.SelectedNode = _treeView.Nodes[i];
                        found = true;
                        break;
                    }
                }
            }
            return found;
        } 

        #endregion

        #region Obsługa listy do wysłania

        /// <summary>
        /// Ładuje listę plików w zakładce "Do wysłania"
        /// </summary>
        private void DoWyslaniaLadujDane(bool _konwertuj) {
            //Jeżeli nie zalogowany, wyjdź
            if (!Globals.zalogowany) return;

            //Jeżeli jest w trakcie ładowania wyjdź
            if (doWyslaniaLoadingData) return;

            //Ustal czy lista trzyma focus
            bool focus = uxDoWyslaniaListBox.Focused || uxDoWyslaniaOdswiezButton.Focused;

            //Obsłuż błędy
            try {
                // Set inside try, so the finally block always clears it.
                doWyslaniaLoadingData = true;

                //Wyzeruj ilość dokumentów dla danego kryterium
                uxDoWyslaniaIloscLabel.Text = string.Format("Ilość: {0}", 0);
                // Refresh repaints at once, because the scan runs on the UI thread and the label
                // would not otherwise be redrawn until the end.
                uxDoWyslaniaIloscLabel.Refresh();

                //Pobierz element prowadzony w liście
                PlikJPK selectedPlik = null;
                // Remembered so the same file can be selected again after the list is rebuilt.
                if (uxDoWyslaniaListBox.SelectedItem != null) selectedPlik = uxDoWyslaniaListBox.SelectedItem as PlikJPK;

                //Przygotuj listę plików
                List<PlikJPK> plikList = new List<PlikJPK>();

                //Przeszukaj folder firmy w poszukiwaniu plików XML i JPK
                string folderFspec = Environment.CurrentDirectory + "\\" + Globals.Firma;
                // GetFiles lists only the top level of the firm folder, so subfolders are not
                // scanned. A missing folder throws, and the catch below logs the message.
                string[] fSpecs = Directory.GetFiles(folderFspec);
                foreach (string fSpec in fSpecs) {
                    //Wstępne odrzucenie plików wg rozszerzenia
                    string fileExt = Path.GetExtension(fSpec).ToUpper();
                    // Only .JPK and .XML files are considered; the case of the extension does not
                    // matter.
                    if (fileExt != ".JPK" && fileExt != ".XML") continue;

                    //Wstępne odrzucenie pliku z rozszerzeniem xml, który nie jest plikiem JPK po konwersji K2O
                    string fName = Path.GetFileNameWithoutExtension(fSpec).ToUpper();
                    // The "_K2O" XML files are helper files; the delete and send paths remove them
                    // next to the main file.
                    if (fileExt == ".XML" && fName.Contains("_K2O")) continue;

                    //Wstępne odrzucenie pliku z rozszerzeniem xml, który nie sprawa wrażenia pliku JPKa
                    if (Path.GetExtension(fSpec).ToUpper() == ".XML" && !Utils.IsJPKXMLFile(fName)) continue;

                    //Dodaj element
                    bool byloBlad = false;                    
                    // Each scan builds new PlikJPK objects; the old check state is copied over
                    // further down.
                    PlikJPK plik = new PlikJPK(fSpec, StatusPliku.DoWyslania);

                    //Jeżeli dodajemy .JPK
                    if (Path.GetExtension(fSpec).ToUpper() == ".JPK") {
                        string err;
                        // A .JPK file is parsed first; a parse failure logs an error and sends the
                        // file to the errors folder.
                        bool parseRet = plik.ParseKLAFile(out err);
                        TreeNode parentNode = null;
                        if (parseRet) {
                            // Conversion happens only when _konwertuj is true, which covers
                            // initialization and timer ticks. Otherwise a parsed .JPK is listed as
                            // it is and keeps its klaFSpec.
                            if (_konwertuj) {
                                // Repaints before the conversion so the form is current.
                                Refresh();
                                if (plik.ConvertKLA2XML(out err)) {
                                    // After a successful conversion klaFSpec is cleared, so the
                                    // errors-folder move below skips the file and preview, print
                                    // and delete use the XML.
                                    plik.klaFSpec = string.Empty;
                                    parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Dodano nowy plik {0}", plik.GetJPKFileDisplayName()), 1), uxDoWyslaniaLogTreeView, null, InfoType.Info, true);
                                    // The XML is validated only once CzekajNaZamknietyPlik reports
                                    // it is ready within the given wait. If it is not, validation
                                    // is skipped, but the file is still listed.
                                    bool ready = Utils.CzekajNaZamknietyPlik(plik.xmlFSpec, 5);
                                    if (ready) {
                                        // A log group for the validator: one child line per
                                        // message, or a single "OK".
                                        TreeNode failNode = Utils.AddLogEntry(Utils.RichLogText("Komunikaty walidatora sprawdzającego plik wynikowy", 2), uxDoWyslaniaLogTreeView, parentNode, InfoType.Info, true);
                                        Dictionary<string, InfoType> infoMap = new Dictionary<string, InfoType>();
                                        // A new Validator per file, built on the converted XML
                                        // path.
                                        Validator validator = new Validator(plik.xmlFSpec);
                                        validator.Validate();
                                        infoMap = validator.Infos;
                                        if (infoMap.Count > 0) {
                                            // Once messages exist, the group node's colour is set
                                            // to black before its message children are added.
                                            failNode.ForeColor = Color.Black;
                                            foreach (KeyValuePair<string, InfoType> entry in infoMap) {
                                                Utils.AddLogEntry(Utils.RichLogText(entry.Key, 3), uxDoWyslaniaLogTreeView, failNode, entry.Value, false);
                                            }
                                        } else {
                                            Utils.AddLogEntry(Utils.RichLogText("OK", 3), uxDoWyslaniaLogTreeView, failNode, InfoType.Info, false);
                                        }
                                        // Messages gathered while the file was processed go into a
                                        // second group, shown only when there are any.
                                        if (plik.fileContentInfos.Count > 0) {
                                            TreeNode fileTestNode = Utils.AddLogEntry(Utils.RichLogText("Inne komunikaty z analizy pliku wynikowego", 2), uxDoWyslaniaLogTreeView, parentNode, InfoType.Info, true);
                                            foreach (FileContentInfo info in plik.fileContentInfos) {
                                                Utils.AddLogEntry(Utils.RichLogText(info.message, 3), uxDoWyslaniaLogTreeView, fileTestNode, info.type, true);
                                            }
                                        }
                                    }
                                } else {
                                    // A failed conversion marks the file as failed and logs the
                                    // returned error under a new root node.
                                    byloBlad = true;
                                    TreeNode errorNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Nie udało się pobrać pliku {0}.", plik.GetJPKFileDisplayName()), 1), uxDoWyslaniaLogTreeView, null, InfoType.Error, true);
                                    Utils.AddLogEntry(Utils.RichLogText(err, 3), uxDoWyslaniaLogTreeView, errorNode, InfoType.Error, true);
                                    parentNode = errorNode;
                                }
                                // Repaints after each file so the log grows while the scan runs.
                                Refresh();
                            }
                        } else {
                            // The parse failed, so the file cannot be listed.
                            byloBlad = true;
                            TreeNode errorNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Nie udało się pobrać pliku {0}.", plik.GetJPKFileDisplayName()), 1), uxDoWyslaniaLogTreeView, null, InfoType.Error, true);
                            Utils.AddLogEntry(Utils.RichLogText(err, 3), uxDoWyslaniaLogTreeView, errorNode, InfoType.Error, true);
                        }

                        //Przenieś plik do katalogu Błędy
                        if (byloBlad && !string.IsNullOrEmpty(plik.klaFSpec)) {
                            // Failed .JPK files move to an errors folder next to them, so later
                            // ticks do not convert them again. Files whose conversion succeeded
                            // have an empty klaFSpec and are not moved.
                            string bledyFspec = Path.Combine(Path.GetDirectoryName(plik.klaFSpec), Globals.ERRORS_FOLDERNAME);
                            if (!Directory.Exists(bledyFspec)) Directory.CreateDirectory(bledyFspec);
                            // The new name adds a timestamp; ":" becomes "." because Windows file
                            // names cannot contain ":".
                            string newFileFSpec = Path.Combine(bledyFspec, Path.GetFileNameWithoutExtension(plik.klaFSpec) + " " + Utils.DT2Str(DateTime.Now, true, true, true).Replace(":", ".") + Path.GetExtension(plik.klaFSpec));
                            // If File.Move throws, the outer catch ends the whole load before the
                            // list is cleared, so the old items stay on screen.
                            File.Move(plik.klaFSpec, newFileFSpec);
                        }

                    } else if (Path.GetExtension(fSpec).ToUpper() == ".XML") {
                        // For XML files the type and dates come from the file name.
                        plik.ParseXMLFName();
                    }

                    //Jeżeli wybrany typ pliku
                    if (plik.typJPK != TypJPK.Brak) {
                        //Jeżeli jest filtr po typie i nie zgadza się typ to nie wybieraj pliku
                        if (doWyslaniaFltTypPlikowJPK == TypJPK.Brak || plik.typJPK == doWyslaniaFltTypPlikowJPK) {
                            //Jeżeli jest filtr po roku i nie zgadza się rok to nie wybieraj pliku
                            if (doWyslaniaFltRok == 0 || (plik.DataOd.Year == doWyslaniaFltRok || plik.DataDo.Year == doWyslaniaFltRok)) {
                                // A file is listed only if it has a type, matches both filters and
                                // had no parse or conversion error.
                                if (!byloBlad) {
                                    plikList.Add(plik);
                                    // The running count is repainted after each accepted file.
                                    uxDoWyslaniaIloscLabel.Text = string.Format("Ilość: {0}", plikList.Count);
                                    uxDoWyslaniaIloscLabel.Refresh();
                                }
                            }
                        }
                    }
                }

                //Zachowaj stan zaznaczenia dla elementów
                foreach (PlikJPK plik in plikList) {
                    // Check state survives the reload by matching the old items by the same non-empty
                    // xmlFName, or by the same non-empty klaFSpec.
                    foreach (object item in uxDoWyslaniaListBox.Items) {
                        // For each new file, the first old item that TenSamPlik accepts gives the
                        // check state; this costs new × old comparisons.
                        PlikJPK itemPlik = item as PlikJPK;
                        if (plik.TenSamPlik(itemPlik)) {
                            plik.Zaznaczenie = itemPlik.Zaznaczenie;
                            break;
                        }
                    }
                }

                //Wprowadź listę plików do formularza
                uxDoWyslaniaListBox.ClearItems();
                // AddItem appends, so ndx is the index of the item just added; SetItemChecked
                // raises ItemCheck, which writes the same Zaznaczenie back.
                int ndx = 0;
                foreach (PlikJPK plik in plikList) {
                    uxDoWyslaniaListBox.AddItem(plik);
                    uxDoWyslaniaListBox.SetItemChecked(ndx, plik.Zaznaczenie);
                    //Przywróć focus
                    if (selectedPlik != null && plik.TenSamPlik(selectedPlik)) uxDoWyslaniaListBox.SelectedItem = plik;
                    // Advances with each appended item.
                    ndx++;
                }
            
            //Obsłuż błędy
            } catch (Exception ex) {
                // Errors go to the log and the rest of this method still runs, so the count,
                // selection and buttons stay current.
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 1), uxDoWyslaniaLogTreeView, null, InfoType.Error, true);
            } finally {
                doWyslaniaLoadingData = false;    
                // The final count comes from the list itself, so it is also right after a failed
                // scan.
                uxDoWyslaniaIloscLabel.Text = string.Format("Ilość: {0}", uxDoWyslaniaListBox.Items.Count);
            }

            //Ustaw focus jeżeli nie ma otwartego okna wyboru plików, zaznacz pierwszy element, odznacz flagę zaległego odświeżania
            if (uxDoWyslaniaListBox.SelectedItem == null && uxDoWyslaniaListBox.Items.Count > 0) uxDoWyslaniaListBox.SelectedItem = uxDoWyslaniaListBox.Items[0];
            // Focus returns to the list only if the list or the refresh button had it before, so a
            // timer tick does not pull focus out of the filter boxes.
            if (focus) uxDoWyslaniaListBox.Focus();
            // Cleared even after a failure, so switching tabs does not retry at once.
            doWyslaniaZalegleOdswiezanie = false;

            // Recomputes the save button for the rebuilt list; the state arguments play no part in
            // the result.
            XAbleDoWyslaniaZapiszNaNosnikDanychButton(CheckState.Unchecked, CheckState.Unchecked);            
            
        }

        /// <summary>
        /// Each SetItemChecked raises ItemCheck, which updates Zaznaczenie.
        /// </summary>
        private void DoWyslaniaZaznaczWszystkie() {
            for (int i = 0; i < uxDoWyslaniaListBox.Items.Count; i++) {
                uxDoWyslaniaListBox.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Unchecks every item; ItemCheck clears Zaznaczenie for each.
        /// </summary>
        private void DoWyslaniaOdznaczWszystkie() {
            for (int i = 0; i < uxDoWyslaniaListBox.Items.Count; i++) {
                uxDoWyslaniaListBox.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// List-box counterpart of TreeViewSzukaj for tab 0: the start index is SelectedIndex
        /// shifted by the direction, and a pass that fails can be repeated from the start or the
        /// end.
        /// </summary>
        private void DoWyslaniaSzukaj(int _dir) {
            //Szukaj wartości w kluczu
            if (uxDoWyslaniaListBox.Items.Count == 0) {
                MessageBox.Show("Szukany tekst nie został odnaleziony.", "Szukanie tekstu");
                return;
            }

            //Pobierz początek szukania
            int selNdx = uxDoWyslaniaListBox.SelectedIndex;
            // Example: with item 3 selected, direction 1 starts at 4 and direction -1 starts at 2.
            if (_dir == 1) selNdx++;
            else if (_dir == -1) selNdx--;

            //Wyszukaj
            bool found = DoWyslaniaSzukajOd(selNdx, _dir == -1);

            //Pokaż błąd lub rozpocznij od początku listy
            if (!found) {
                // A pass that began at index 0 gives only the not-found message.
                if (selNdx == 0) {
                    MessageBox.Show("Szukany tekst nie został odnaleziony.", "Szukanie tekstu");
                } else {
                    if (MessageBox.Show(string.Format("Szukany tekst nie został odnaleziony.\r\nCzy rozpocząć poszukiwanie od {0} listy?", _dir == -1 ? "końca" : "początku"), "Szukanie tekstu", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                        // The wrap pass starts at 0 forward or at the last index backward.
                        found = DoWyslaniaSzukajOd(_dir == -1 ? uxDoWyslaniaListBox.Items.Count - 1 : 0, _dir == -1);
                    }
                }
            }

        }

        /// <summary>
        /// Matches the stored text, upper-cased, as a substring of each file's xmlFName, and
        /// selects the first hit by index.
        /// </summary>
        private bool DoWyslaniaSzukajOd(int _selNdx, bool _backward) {

            // Reads the tab's stored text instead of taking it as a parameter.
            string szukaj = szukajTekstuDoWyslania.ToUpper();
            bool found = false;
            if (_backward == false) {
                for (int i = _selNdx; i < uxDoWyslaniaListBox.Items.Count; i++) {
                    PlikJPK plik = uxDoWyslaniaListBox.Items[i] as PlikJPK;
                    if (plik.xmlFName.ToUpper().Contains(szukaj)) {
                        uxDoWyslaniaListBox.SelectedIndex = i;
                        found = true;
                        break;
                    }
                }
            } else {
                for (int i = _selNdx; i >= 0; i--) {
                    PlikJPK plik = uxDoWyslaniaListBox.Items[i] as PlikJPK;
                    if (plik.xmlFName.ToUpper().Contains(szukaj)) {
                        uxDoWyslaniaListBox.SelectedIndex = i;
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Stops the timer while the viewer call runs and restarts it afterwards if it was running.
        /// </summary>
        private void DoWyslaniaPodglad() {            
            //Zatrzymaj licznik
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStopButton_Click(null, null);

            if (uxDoWyslaniaListBox.SelectedItem != null) {
                //Pobierz klucz
                PlikJPK plik = uxDoWyslaniaListBox.SelectedItem as PlikJPK;
                if (plik != null) {
                    // A file still in .JPK form (klaFSpec set) shows that source; a converted file
                    // shows its XML.
                    string fileSpec = !string.IsNullOrEmpty(plik.klaFSpec) ? plik.klaFSpec : plik.xmlFSpec;
                    Utils.ViewFile(fileSpec, false);
                }

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
            } else {
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
            }
        }

        /// <summary>
        /// Deletes the chosen files. Passing true for both flags accepts items whose .JPK or XML
        /// still exists. For each file the .JPK is deleted if present, otherwise the XML; if that
        /// succeeds, the helper "&lt;name&gt;_K2O.XML" next to it is deleted too. Any failure
        /// colours the group node red.
        /// </summary>
        private void DoWyslaniaUsunPliki() {
            //Zatrzymaj licznik
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStopButton_Click(null, null);

            //Pobierz id prowadzonych lub wybranych dokumentów
            var fileList = DoWyslaniaListBoxGetCheckedOrSelectedItems(true, true);

            // An empty selection shows an error; every exit restores the timer.
            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono usuwania wyjdź
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz usunąć wybrane pliki?"), string.Format("Usuwanie plików"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    //Załącz licznik
                    if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
                    // Declining the confirmation changes nothing.
                    return;
                }

                //Dodaj wpis do logu
                TreeNode parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Usuwanie plików"), 1), uxDoWyslaniaLogTreeView, null, InfoType.Info, true);
                
                //Usuń pliki
                foreach (PlikJPK plik in fileList) {
                    string fileFspec = string.Empty;
                    // An unconverted file is removed through its .JPK; otherwise the XML is
                    // removed.
                    if (File.Exists(plik.klaFSpec)) {
                        fileFspec = plik.klaFSpec;
                    } else {
                        fileFspec = plik.xmlFSpec;
                    }
                    bool unl = Utils.UsunPlik(fileFspec, uxDoWyslaniaLogTreeView, parentNode);
                    if (unl) {
                        //Usuń plik pomocniczy
                        fileFspec = Path.Combine(Path.GetDirectoryName(fileFspec), Path.GetFileNameWithoutExtension(fileFspec) + "_K2O.XML");
                        unl = Utils.UsunPlik(fileFspec, uxDoWyslaniaLogTreeView, parentNode);
                    }
                    // One failing file colours the whole group red, and the loop goes on with the
                    // rest.
                    if (!unl) parentNode.ForeColor = System.Drawing.Color.Red;
                }

                //Pokaż lożek
                uxDoWyslaniaLogTreeView.SelectedNode = parentNode;

                //Wyczyść zawartość listy
                DoWyslaniaLadujDane(false);

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);

            } else {
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);

            }
        }

        /// <summary>
        /// Sends the chosen XML files through one RemoteOpeJPK. Each file is first checked by
        /// CheckXML.CheckXMLBeforeSending; an exception from the check or from the send is logged
        /// under that file's node and the loop moves on. After a successful send, the sent tab is
        /// flagged and the helper _K2O.XML file is deleted.
        /// </summary>
        private void DoWyslaniaWyslijPliki(bool _podpisz) {
            //Zatrzymaj licznik
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            // The timer stays off until all files are sent.
            if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStopButton_Click(null, null);

            //Pobierz id prowadzonych lub wybranych dokumentów
            var fileList = DoWyslaniaListBoxGetCheckedOrSelectedItems(false, true);

            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono wysyłania wyjdź
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz wysłać wybrane pliki?"), string.Format("Wysyłanie plików".ToUpper()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    //Załącz licznik
                    if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
                    return;
                }
                
                //Dodaj wpis do logu
                TreeNode parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Wysyłanie plików"), 1), uxDoWyslaniaLogTreeView, null, InfoType.Info, true);
                // One remote object serves every file in the run.
                RemoteOpeJPK remoteOpe = new RemoteOpeJPK();

                //Wyślij dane
                foreach (PlikJPK plik in fileList) {
                    //Wyślij
                    string xmlFileSpec = plik.xmlFSpec;
                    // A file whose XML has disappeared since it was chosen is skipped without a
                    // log line.
                    if (File.Exists(plik.xmlFSpec)) {
                        //Dodaj element logu
                        TreeNode childNode = Utils.AddLogEntry(Utils.RichLogText(Path.GetFileName(xmlFileSpec), 2), uxDoWyslaniaLogTreeView, parentNode, InfoType.Info, true);

                        // A throw from the check stops only this file, before it is sent.
                        try {
                            //Przed wysyłaniem wywołaj walidator
                            new CheckXML().CheckXMLBeforeSending(plik);

                            //Wyślij
                            remoteOpe.SendFile(xmlFileSpec);

                            //Odśwież widok Wysłane - oczekujące przy następnym wywołaniu
                            wyslaneZalegleOdswiezanie = true;

                            //Usuń plik konwersji K2O, o ile wszystko dobrze poszło
                            xmlFileSpec = Path.Combine(Path.GetDirectoryName(xmlFileSpec), Path.GetFileNameWithoutExtension(xmlFileSpec) + "_K2O.XML");
                            // Only reached after SendFile returns without an exception.
                            Utils.UsunPlik(xmlFileSpec, uxDoWyslaniaLogTreeView, childNode);
                        } catch (Exception ex) {
                            // The exception text is logged under the file's node.
                            Utils.AddLogEntry(ex.Message, uxDoWyslaniaLogTreeView, childNode, InfoType.Error, true);
                            parentNode.ForeColor = System.Drawing.Color.Red;
                        }
                    }
                }

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);

                //Wyczyść zawartość listy
                DoWyslaniaLadujDane(false);
            } else {
                // Shown when no chosen item has an existing XML, which includes unconverted .JPK
                // files.
                MessageBox.Show("Nie wybrano przekonwertowanego żadnego pliku .XML", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
            }
        }

        /// <summary>
        /// Copies the chosen XML files into a folder picked by the user, after the same pre-send
        /// check. The list is not reloaded, because the source files stay where they are.
        /// </summary>
        private void DoWyslaniaZapiszNaNosnikDanych() {
            //Zatrzymaj licznik
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStopButton_Click(null, null);

            //Pobierz id prowadzonych lub wybranych dokumentów
            var fileList = DoWyslaniaListBoxGetCheckedOrSelectedItems(false, true);

            if (fileList.Count > 0) {
                //Pobierz katatalog zapisu
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                folderDlg.Description = "Wybierz katalog zapisu plików";
                // Cancelling the folder dialog restores the timer and copies nothing.
                if (folderDlg.ShowDialog() != DialogResult.OK) {
                    //Załącz licznik
                    if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
                    return;
                }
                string nosnikFolder = folderDlg.SelectedPath;

                //Dodaj wpis do logu
                TreeNode parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Zapisywanie plików"), 1), uxDoWyslaniaLogTreeView, null, InfoType.Info, true);
                RemoteOpeJPK remoteOpe = new RemoteOpeJPK();

                //Zapisz pliki
                foreach (PlikJPK plik in fileList) {
                    string xmlFileSpec = plik.xmlFSpec;
                    // Missing XML files are skipped without a log line.
                    if (File.Exists(plik.xmlFSpec)) {
                        //Dodaj element logu
                        TreeNode childNode = Utils.AddLogEntry(Utils.RichLogText(Path.GetFileName(xmlFileSpec), 2), uxDoWyslaniaLogTreeView, parentNode, InfoType.Info, true);

                        //Skopiuj plik
                        try {
                            //Przed zapisem wywołaj walidator
                            new CheckXML().CheckXMLBeforeSending(plik);

                            //Zapisz
                            File.Copy(plik.xmlFSpec, Path.Combine(nosnikFolder, Path.GetFileName(plik.xmlFSpec)));
                        } catch (Exception ex) {
                            // File.Copy without overwrite throws when the target name exists; the
                            // error is logged for that file and the loop continues.
                            Utils.AddLogEntry(ex.Message, uxDoWyslaniaLogTreeView, childNode, InfoType.Error, true);
                            parentNode.ForeColor = System.Drawing.Color.Red;
                        }
                    }
                }

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
            } else {
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
            }
        }

        /// <summary>
        /// Shows a sales or purchase register for the selected file. It writes the matching
        /// stylesheet from the resources to a temporary .xsl, writes a copy of the file with an
        /// xml-stylesheet instruction pointing at that .xsl, and opens the copy. Both temporary
        /// files are added to Globals.jpkTempFilesToDelete.
        /// </summary>
        private void DoWyslaniaDrukujRejestr(Rejestr _rejestr) {
            //Zatrzymaj licznik
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStopButton_Click(null, null);

            if (uxDoWyslaniaListBox.SelectedItem != null) {
                //Pobierz nazwę pliku
                PlikJPK plik = uxDoWyslaniaListBox.SelectedItem as PlikJPK;
                if (plik != null) {
                    string fileSpec = !string.IsNullOrEmpty(plik.klaFSpec) ? plik.klaFSpec : plik.xmlFSpec;
                    // Example: the sales register of a file whose wersja prints as 3 gives
                    // "JpkVatSprzedaz_3".
                    string resourceCode = string.Format("JpkVat{0}_{1}", _rejestr == Rejestr.Sprzedazy ? "Sprzedaz" : "Zakup", plik.wersja.ToString());
                    string resStr = Utils.GetResourceByCode(resourceCode);
                    // Without the stylesheet the register is not shown; the timer is restarted.
                    if (string.IsNullOrEmpty(resStr)) {
                        // Reports the missing resource code to the user.
                        MessageBox.Show(string.Format("W zasobach brak pliku ze schemą do wydruku rejestru JPK ({0}).", resourceCode), "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);
                        return;
                    }
                    // Globals.JPK_FILE_PREFIX is passed to Utils.GetTempFileSpec as the prefix.
                    string xlFSpec = Utils.GetTempFileSpec(Globals.JPK_FILE_PREFIX, ".xsl");
                    File.WriteAllText(xlFSpec, resStr);
                    Globals.jpkTempFilesToDelete.Add(xlFSpec);

                    string xmlStr = File.ReadAllText(fileSpec);
                    // The first "?>" ends the XML declaration when the file has one; the
                    // stylesheet instruction is placed right after it, because the declaration
                    // must come first.
                    int ndx = xmlStr.IndexOf("?>");
                    if (ndx >= 0) {
                        // Example: '<?xml version="1.0"?><JPK>' becomes '<?xml
                        // version="1.0"?><?xml-stylesheet ... href="path"?><JPK>'.
                        xmlStr = xmlStr.Substring(0, ndx + 2) + string.Format("<?xml-stylesheet type=\"text/xsl\" href=\"{0}\"?>", xlFSpec) + xmlStr.Substring(ndx + 2);
                    } else {
                        // Without a "?>", the instruction is placed at the very start.
                        xmlStr = string.Format("<?xml-stylesheet type=\"text/xsl\" href=\"{0}\"?>", xlFSpec) + xmlStr;
                    }
                    string jpkTempFile = Utils.GetTempFileSpec(Globals.JPK_FILE_PREFIX, ".xml");
                    File.WriteAllText(jpkTempFile, xmlStr);
                    Globals.jpkTempFilesToDelete.Add(jpkTempFile);
                    // The viewer opens the temporary copy, so the source file is not modified.
                    Utils.ViewFile(jpkTempFile, false);
                }

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);

            } else {
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //Załącz licznik
                if (doWyslaniaTimerEnabledBeforeAction) uxDoWyslaniaTimerStartButton_Click(null, null);

            }
        }
        
        /// <summary>
        /// Blocks the calling thread. It sleeps maksymalnaLiczbaOdczekan + 1 times 500 ms because
        /// the loop runs while the counter is &lt;= maksymalnaLiczbaOdczekan. For example,
        /// czasOczekiwania = 5 gives 10, which means 11 sleeps, 5.5 s.
        /// </summary>
        public static void Czekaj(int czasOczekiwania) {
            int liczbaOdczekan = 0;
            int czestotliwosc = 500; //500 miliseconds = 0.5 second refresh
            // Integer division; czasOczekiwania 0 or less gives 0 or less, and the do/while still
            // sleeps once, 500 ms.
            int maksymalnaLiczbaOdczekan = ((1000 * czasOczekiwania) / czestotliwosc);
            do {
                System.Threading.Thread.Sleep(czestotliwosc);
                liczbaOdczekan++;
            } while (liczbaOdczekan <= maksymalnaLiczbaOdczekan);
        }

        /// <summary>
        /// Metoda pobiera listę zaznaczonych plików, a w przypadku gdy brak zaznaczonych, zaznaczony plik
        /// </summary>
        /// <param name="_kla">Zwróć element jeżeli plik konwersji istnieje</param>
        /// <param name="_xml">Zwróć element jeżeli plik XML istnieje</param>
        /// <returns>Lista plików</returns>
        private List<PlikJPK> DoWyslaniaListBoxGetCheckedOrSelectedItems(bool _kla, bool _xml) {
            // Checked items take priority. Once anything is checked, the selected item is ignored,
            // even if none of the checked files passes the existence test. Only with nothing
            // checked is the selected item used.
            List<PlikJPK> retLst = new List<PlikJPK>();
            if (uxDoWyslaniaListBox.CheckedItems.Count > 0) {
                foreach (object item in uxDoWyslaniaListBox.CheckedItems) {
                    PlikJPK plik = item as PlikJPK;
                    // _xml keeps a file whose XML exists and _kla one whose .JPK exists;
                    // File.Exists is false for a null or empty path, so an empty klaFSpec never
                    // qualifies.
                    if ((_xml && File.Exists(plik.xmlFSpec)) || (_kla && File.Exists(plik.klaFSpec))) retLst.Add(plik);
                }
            } else if (uxDoWyslaniaListBox.SelectedItem != null) {
                PlikJPK plik = uxDoWyslaniaListBox.SelectedItem as PlikJPK;
                // The selected item passes the same existence test.
                if ((_xml && File.Exists(plik.xmlFSpec)) || (_kla && File.Exists(plik.klaFSpec))) retLst.Add(plik);
            }

            return retLst;
        }

        /// <summary>
        /// Copies the list's display text, name plus creation time; with nothing selected, an empty
        /// string.
        /// </summary>
        private void DoWyslaniaListBoxSetClipboard() {
            Utils.SetClipboard(DoWyslaniaLisBoxFormatItemText(uxDoWyslaniaListBox.SelectedItem as PlikJPK));
        }

        /// <summary>
        /// Copies the text of the selected log node.
        /// </summary>
        private void DoWyslaniaLogTreeViewSetClipboard() {
            Utils.SetClipboard(DoWyslaniaLogTreeViewGetItemText());
        }

        #endregion

        #region Obsługa listy - Wysłane - oczekujące

        /// <summary>
        /// Ładuj listę plików w zakładce "Wysłane - oczekujące"
        /// </summary>
        private void WyslaneLadujDane() {
            // Lists the sent folder, Firma\XML_SENT_FOLDERNAME. There is no load guard and no
            // conversion here. A missing folder gives an empty tree, not an error. Each root node
            // is a file, with a "Nr ref.:" child when a reference number exists.
            bool focus = uxWyslaneTreeView.Focused || uxWyslaneOdswiezButton.Focused;
            try {
                //Wyzeruj ilość plików dla danego kryterium
                uxWyslaneIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxWyslaneIloscLabel.Refresh();

                PlikJPK selectedPlik = null;
                if (uxWyslaneTreeView.SelectedNode != null) selectedPlik = uxWyslaneTreeView.SelectedNode.Tag as PlikJPK;

                //Przygotuj listę plików
                List<PlikJPK> plikList = new List<PlikJPK>();

                //Przeszukaj folder firmy w poszukiwaniu plików XML
                string folderFspec = Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME);
                string[] fSpecs = null;
                // Without the folder, the tree is cleared and the count drops to 0.
                if (Directory.Exists(folderFspec)) {
                    fSpecs = Directory.GetFiles(folderFspec);
                    foreach (string fSpec in fSpecs) {
                        //Wstępne odrzucenie plików wg rozszerzenia
                        string fileExt = Path.GetExtension(fSpec).ToUpper();
                        // Only XML files are considered.
                        if (fileExt != ".XML") continue;

                        //Wstępne odrzucenie plików referencji
                        string fName = Path.GetFileName(fSpec).ToUpper();
                        // ".REF.XML" files are reference companions of a sent file; they become
                        // child nodes, not rows.
                        if (fName.Contains(".REF.XML")) continue;

                        //Wstępne odrzucenie pliku z rozszerzeniem xml, który nie sprawa wrażenia pliku JPKa
                        if (!Utils.IsJPKXMLFile(fName)) continue;

                        //Dodaj element
                        PlikJPK plik = new PlikJPK(fSpec, StatusPliku.Wyslane);
                        // Type and dates come from the file name.
                        plik.ParseXMLFName();

                        //Jeżeli wybrano filtr po typie i nie zgadza się typ to nie wybieraj pliku
                        if (wyslaneFltTypPlikowJPK == TypJPK.Brak || plik.typJPK == wyslaneFltTypPlikowJPK) {
                            //Jeżeli jest filtr po roku i nie zgadza się rok to nie wybieraj pliku
                            if (wyslaneFltRok == 0 || (plik.DataOd.Year == wyslaneFltRok || plik.DataDo.Year == wyslaneFltRok)) {
                                // The count label is updated after each accepted file.
                                plikList.Add(plik);
                                uxWyslaneIloscLabel.Text = string.Format("Ilość: {0}", plikList.Count);
                                uxWyslaneIloscLabel.Refresh();
                            }
                        }
                    }
                }

                //Zachowaj stan zaznaczenia dla elementów
                foreach (PlikJPK plik in plikList) {
                    // Check state is carried over by an exact, case-sensitive xmlFName match
                    // against the old root nodes.
                    foreach (TreeNode itemNode in uxWyslaneTreeView.Nodes) {
                        PlikJPK itemPlik = itemNode.Tag as PlikJPK;
                        if (itemPlik.xmlFName == plik.xmlFName) {
                            plik.Zaznaczenie = itemPlik.Zaznaczenie;
                            break;
                        }
                    }
                }

                //Załaduj drzewo plików
                uxWyslaneTreeView.ClearNodes();
                // The tree is cleared and rebuilt from plikList in folder order.
                foreach (PlikJPK plik in plikList) {
                    //Węzeł główny
                    TreeNode fileNode = new TreeNode(plik.xmlFName);
                    fileNode.Tag = plik;
                    fileNode.Checked = plik.Zaznaczenie;
                    uxWyslaneTreeView.AddNode(fileNode);
                    // Expanded so the reference child is visible.
                    fileNode.Expand();

                    //Zaznacz prowadzony
                    if (selectedPlik != null && plik.xmlFName == selectedPlik.xmlFName) uxWyslaneTreeView.SelectedNode = fileNode;

                    //Pobierz dane do sub węzła Nr ref.
                    string refNum = plik.GetRefNum(); 
                    // A reference child is added only when a number exists. Its Tag holds the
                    // reference file path for preview; it starts unchecked.
                    if (!string.IsNullOrEmpty(refNum)) {
                        //Węzeł pod węzłem głównym
                        TreeNode refNode = new TreeNode("Nr ref.: " + refNum);
                        refNode.Tag = plik.GetRefXmlSpec();
                        refNode.Checked = false;
                        fileNode.Nodes.Add(refNode);
                    }
                }

            } catch (Exception ex) {
                // Errors go to this tab's log and the tree keeps whatever was built before the
                // throw.
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 2), uxWyslaneLogTreeView, null, InfoType.Error, true);
            } finally {
                // The count comes from the tree, so it is also right after a failure.
                uxWyslaneIloscLabel.Text = string.Format("Ilość: {0}", uxWyslaneTreeView.Nodes.Count);
                if (focus) uxWyslaneTreeView.Focus();
            }
            // Cleared even after a failure.
            wyslaneZalegleOdswiezanie = false;
        }

        /// <summary>
        /// Setting Checked on each root raises AfterCheck, which sets Zaznaczenie and the children.
        /// </summary>
        private void WyslaneZaznaczWszystkie() {
            foreach (TreeNode treeNode in uxWyslaneTreeView.Nodes) {
                treeNode.Checked = true;
            }
        }

        /// <summary>
        /// Unchecks each root, which clears Zaznaczenie and the children through AfterCheck.
        /// </summary>
        private void WyslaneOdznaczWszystkie() {
            foreach (TreeNode treeNode in uxWyslaneTreeView.Nodes) {
                treeNode.Checked = false;
            }
        }

        /// <summary>
        /// Uses the shared tree search with this tab's stored text.
        /// </summary>
        private void WyslaneSzukaj(int _dir) {
            TreeViewSzukaj(_dir);
        }

        /// <summary>
        /// Deletes each file's XML and then its reference XML. The &amp;&amp; skips the reference
        /// when the XML could not be removed.
        /// </summary>
        private void WyslaneUsunPliki() {
            var fileList = TreeViewGetCheckedOrSelectedItems(uxWyslaneTreeView, false, true);

            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono usuwania wyjdź
                if (MessageBox.Show(string.Format("Usunięcie uniemożliwi odbiór UPO.\r\nCzy jesteś pewien, że chcesz usunąć wybrane pliki?"), string.Format("Usuwanie plików"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                //Dodaj wpis do logu
                TreeNode parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Usuwanie plików"), 1), uxWyslaneLogTreeView, null, InfoType.Info, true);
                // Selects the new log group so the user sees the progress.
                uxWyslaneLogTreeView.SelectedNode = parentNode;


                //Usuń pliki
                foreach (PlikJPK plik in fileList) {
                    //Usuń plik właściwy XML
                    bool unl = Utils.UsunPlik(plik.xmlFSpec, uxWyslaneLogTreeView, parentNode);
                    //Usuń plik referencji
                    unl = unl && Utils.UsunPlik(plik.GetRefXmlSpec(), uxWyslaneLogTreeView, parentNode);
                    // One failure colours the group red; the loop continues.
                    if (!unl) parentNode.ForeColor = System.Drawing.Color.Red;
                }

                //Wyczyść zawartość listy
                WyslaneLadujDane();
            }
        }

        /// <summary>
        /// Previews the selected node's file.
        /// </summary>
        private void WyslanePodglad() {
            ViewNodeFile(uxWyslaneTreeView, uxWyslaneLogTreeView);
        }

        /// <summary>
        /// Calls GetUPO for each chosen file. An exception is logged, colours the group red and
        /// flags the error tab. After the loop the sent list is reloaded and the OK tab is flagged,
        /// whatever the results.
        /// </summary>
        private void WyslanePobierzUPO() {
            var fileList = TreeViewGetCheckedOrSelectedItems(uxWyslaneTreeView, false, true);

            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono pobierania wyjdź
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz odebrać UPO dla wybranych plików?"), string.Format("Pobieranie UPO".ToUpper()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                //Dodaj wpis do logu
                TreeNode parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Pobieranie UPO"), 1), uxWyslaneLogTreeView, null, InfoType.Info, true);

                //Pobierz UPO
                RemoteOpeJPK remoteOpe = new RemoteOpeJPK();
                // Files are handled one by one, so one failure does not stop the others.
                foreach (PlikJPK plik in fileList) {
                    string xmlFileSpec = plik.xmlFSpec;

                    //Dodaj element logu
                    TreeNode childNode = Utils.AddLogEntry(Utils.RichLogText(Path.GetFileName(xmlFileSpec), 2), uxWyslaneLogTreeView, parentNode, InfoType.Info, true);

                    try {
                        // Tryb.jpk is passed as the mode argument.
                        remoteOpe.GetUPO(xmlFileSpec, Tryb.jpk);
                    } catch(Exception ex) {
                        // The exception text goes under the file's node.
                        Utils.AddLogEntry(ex.Message, uxWyslaneLogTreeView, childNode, InfoType.Error, true);
                        //Odśwież widok "UPO - błędy" przy następnym wywołaniu
                        upoBledyZalegleOdswiezanie = true;
                        parentNode.ForeColor = System.Drawing.Color.Red;

                    }
                }

                //Wyczyść zawartość listy
                WyslaneLadujDane();

                //Odśwież widok "UPO - OK" przy następnym wywołaniu
                upoOKZalegleOdswiezanie = true;
            }
        }

        /// <summary>
        /// Copies the selected tree node's text.
        /// </summary>
        private void WyslaneTreeViewSetClipboard() {
            Utils.SetClipboard(WyslaneTreeViewGetItemText());
        }

        /// <summary>
        /// Copies the selected log node's text.
        /// </summary>
        private void WyslaneLogTreeViewSetClipboard() {
            Utils.SetClipboard(WyslaneLogTreeViewGetItemText());
        }

        #endregion

        #region Obsługa listy - UPO - błędy

        /// <summary>
        /// Ładuj listę plików w zakładce "UPO - błędy"
        /// </summary>
        private void UPOBledyLadujDane() {
            // Lists the UPO error folder under the sent folder. Companion files are skipped. Roots
            // are red, with a reference child and, when GetUPOErrMsg returns text, a red "Błąd:"
            // child whose Tag is the error file path.
            bool focus = uxUPOBledyTreeView.Focused || uxUPOBledyOdswiezButton.Focused;
            try {
                //Wyzeruj ilość plików dla danego kryterium
                uxUPOBledyIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxUPOBledyIloscLabel.Refresh();

                PlikJPK selectedPlik = null;
                if (uxUPOBledyTreeView.SelectedNode != null) selectedPlik = uxUPOBledyTreeView.SelectedNode.Tag as PlikJPK;

                List<PlikJPK> plikList = new List<PlikJPK>();

                //Przeszukaj folder firmy w poszukiwaniu plików XML
                string folderFspec = Path.Combine(Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME), Globals.XML_UPOERR_FOLDERNAME);
                string[] fSpecs = null;
                // Without the folder, the tree is cleared and the count drops to 0.
                if (Directory.Exists(folderFspec)) {
                    fSpecs = Directory.GetFiles(folderFspec);
                    foreach (string fSpec in fSpecs) {
                        //Wstępne odrzucenie plików wg rozszerzenia
                        string fileExt = Path.GetExtension(fSpec).ToUpper();
                        if (fileExt != ".XML") continue;

                        //Wstępne odrzucenie plików innych niż kwalifikowane
                        string fName = Path.GetFileName(fSpec).ToUpper();
                        // Reference companions are skipped.
                        if (fName.Contains(".REF.XML")) continue;
                        // ".ERR.XML" files hold the error details and are shown as child nodes.
                        if (fName.Contains(".ERR.XML")) continue;

                        //Wstępne odrzucenie pliku z rozszerzeniem xml, który nie sprawa wrażenia pliku JPKa
                        if (!Utils.IsJPKXMLFile(fName)) continue;

                        //Dodaj element
                        PlikJPK plik = new PlikJPK(fSpec, StatusPliku.UPOBlad);
                        // Type and dates come from the file name.
                        plik.ParseXMLFName();

                        //Jeżeli wybrano filtr po typie i nie zgadza się typ to nie wybieraj pliku
                        if (upoBledyFltTypPlikowJPK == TypJPK.Brak || plik.typJPK == upoBledyFltTypPlikowJPK) {
                            //Jeżeli jest filtr po roku i nie zgadza się rok to nie wybieraj pliku
                            if (upoBledyFltRok == 0 || (plik.DataOd.Year == upoBledyFltRok || plik.DataDo.Year == upoBledyFltRok)) {
                                // The count label is updated after each accepted file.
                                plikList.Add(plik);
                                uxUPOBledyIloscLabel.Text = string.Format("Ilość: {0}", plikList.Count);
                                uxUPOBledyIloscLabel.Refresh();
                            }
                        }

                    }
                }

                //Zachowaj stan zaznaczenia dla elementów
                foreach (PlikJPK plik in plikList) {
                    // Check state is carried over by exact xmlFName match.
                    foreach (TreeNode itemNode in uxUPOBledyTreeView.Nodes) {
                        PlikJPK itemPlik = itemNode.Tag as PlikJPK;
                        if (itemPlik.xmlFName == plik.xmlFName) {
                            plik.Zaznaczenie = itemPlik.Zaznaczenie;
                            break;
                        }
                    }
                }

                //Załaduj drzewo plików
                uxUPOBledyTreeView.ClearNodes();
                // Rebuilds the tree in folder order.
                foreach (PlikJPK plik in plikList) {
                    //Węzeł główny
                    TreeNode fileNode = new TreeNode(plik.xmlFName);
                    fileNode.Tag = plik;
                    fileNode.Checked = plik.Zaznaczenie;
                    uxUPOBledyTreeView.AddNode(fileNode);
                    fileNode.Expand();
                    // Red marks every file in this folder as rejected.
                    fileNode.ForeColor = System.Drawing.Color.Red;

                    //Zaznacz prowadzony
                    if (selectedPlik != null && plik.xmlFName == selectedPlik.xmlFName) uxUPOBledyTreeView.SelectedNode = fileNode;

                    //Pobierz dane do sub węzła Nr ref.
                    string refNum = plik.GetRefNum();
                    if (!string.IsNullOrEmpty(refNum)) {
                        //Węzeł pod węzłem głównym
                        TreeNode refNode = new TreeNode("Nr ref.: " + refNum);
                        refNode.Checked = false;
                        // Preview of this child opens the reference file.
                        refNode.Tag = plik.GetRefXmlSpec();
                        fileNode.Nodes.Add(refNode);
                    }

                    //Pobierz dane do sub węzła błędu UPO
                    string errMsg = plik.GetUPOErrMsg();
                    // The error child appears only when an error message exists.
                    if (!string.IsNullOrEmpty(errMsg)) {
                        //Węzeł pod węzłem głównym
                        TreeNode errNode = new TreeNode("Błąd: " + errMsg);
                        errNode.Checked = false;
                        errNode.ForeColor = System.Drawing.Color.Red;
                        // Preview of this child opens the error file.
                        errNode.Tag = plik.GetUPOErrXmlSpec();
                        fileNode.Nodes.Add(errNode);
                        // Expanded again so the error line is visible.
                        fileNode.Expand();
                    }
                }
            } catch (Exception ex) {
                // Errors go to this tab's log.
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 2), uxUPOBledyLogTreeView, null, InfoType.Error, true);
            } finally {
                // The count comes from the tree.
                uxUPOBledyIloscLabel.Text = string.Format("Ilość: {0}", uxUPOBledyTreeView.Nodes.Count);
                if (focus) uxUPOBledyTreeView.Focus();
            }
            // Cleared even after a failure.
            upoBledyZalegleOdswiezanie = false;
        }

        /// <summary>
        /// Checks every root; AfterCheck syncs children and Zaznaczenie.
        /// </summary>
        private void UPOBledyZaznaczWszystkie() {
            foreach (TreeNode treeNode in uxUPOBledyTreeView.Nodes) {
                treeNode.Checked = true;
            }
        }

        /// <summary>
        /// Unchecks every root in the same way.
        /// </summary>
        private void UPOBledyOdznaczWszystkie() {
            foreach (TreeNode treeNode in uxUPOBledyTreeView.Nodes) {
                treeNode.Checked = false;
            }
        }

        /// <summary>
        /// Shared tree search with this tab's stored text.
        /// </summary>
        private void UPOBledySzukaj(int _dir) {
            TreeViewSzukaj(_dir);
        }

        /// <summary>
        /// Previews the selected node's file.
        /// </summary>
        private void UPOBledyPodglad() {
            ViewNodeFile(uxUPOBledyTreeView, uxUPOBledyLogTreeView);
        }

        /// <summary>
        /// Deletes the XML, then the reference file, then the error file for each chosen file. The
        /// &amp;&amp; chain stops at the first file that cannot be removed.
        /// </summary>
        private void UPOBledyUsunPliki() {
            List<PlikJPK> fileList = TreeViewGetCheckedOrSelectedItems(uxUPOBledyTreeView, false, true);
            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono usuwania wyjdź
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz usunąć wybrane pliki?"), string.Format("Usuwanie plików"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                //Dodaj wpis do logu
                TreeNode parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Usuwanie plików"), 1), uxUPOBledyLogTreeView, null, InfoType.Info, true);

                //Usuń pliki
                foreach (PlikJPK plik in fileList) {
                    //Usuń plik właściwy XML
                    bool unl = Utils.UsunPlik(plik.xmlFSpec, uxUPOBledyLogTreeView, parentNode);
                    //Usuń plik referencji
                    unl = unl && Utils.UsunPlik(plik.GetRefXmlSpec(), uxUPOBledyLogTreeView, parentNode);
                    //Usuń plik błędu
                    unl = unl && Utils.UsunPlik(plik.GetUPOErrXmlSpec(), uxUPOBledyLogTreeView, parentNode);
                    // One failure colours the group red; the loop continues.
                    if (!unl) parentNode.ForeColor = System.Drawing.Color.Red;
                }

                //Wyczyść zawartość listy
                UPOBledyLadujDane();
            }
        }


        /// <summary>
        /// Calls CofnijDoWyslanychOczekujacych on each chosen file. Each exception is logged under
        /// the file's node. The sent tab is flagged only when no file failed, and the error list is
        /// reloaded either way.
        /// </summary>
        private void UPOBledyCofnij() {
            //Pobierz lokalizację prowadzonego pliku JPK
            var fileList = TreeViewGetCheckedOrSelectedItems(uxUPOBledyTreeView, false, true);

            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono cofnięcia plików wyjdź
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz cofnąć zaznaczone pliki do wysłanych - oczekujących?"), string.Format("Cofanie zaznaczonych plików do wysłanych - oczekujących"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                //Dodaj wpis do logu
                TreeNode parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Cofanie zaznaczonych plików do wysłanych - oczekujących"), 1), uxUPOBledyLogTreeView, null, InfoType.Info, true);

                //Cofnij pliki
                bool byloBlad = false;
                foreach (PlikJPK plik in fileList) {
                    // The child log node shows the file name before the move is tried.
                    TreeNode childNode = Utils.AddLogEntry(plik.xmlFName, uxUPOBledyLogTreeView, parentNode, InfoType.Info, true);
                    try {
                        // A throw affects only this file.
                        plik.CofnijDoWyslanychOczekujacych();
                    } catch (Exception ex) {
                        //Dodaj element logu
                        if (childNode != null) {
                            Utils.AddLogEntry("Błąd cofania pliku: " + ex.Message, uxUPOBledyLogTreeView, childNode, InfoType.Error, true);
                            byloBlad = true;
                        }
                    }
                }
                
                // Any failure colours the whole group red.
                if (byloBlad) {
                    parentNode.ForeColor = System.Drawing.Color.Red;
                } else {
                    wyslaneZalegleOdswiezanie = true;
                }

                //Wyczyść zawartość listy
                UPOBledyLadujDane();
            }
        }

        /// <summary>
        /// Copies the selected tree node's text.
        /// </summary>
        private void UPOBledyTreeViewSetClipboard() {
            Utils.SetClipboard(UPOBledyTreeViewGetItemText());
        }

        /// <summary>
        /// Copies the selected log node's text.
        /// </summary>
        private void UPOBledyLogTreeViewSetClipboard() {
            Utils.SetClipboard(UPOBledyLogTreeViewGetItemText());
        }

        #endregion

        #region Obsługa listy - UPO - OK

        /// <summary>
        /// Ładuj listę plików w zakładce "UPO - OK"
        /// </summary>
        private void UPOOKLadujDane() {
            // Lists the UPO OK folder under the sent folder. Roots are green, with a reference
            // child and a green child whose text comes from GetUPOText and whose Tag is the UPO
            // file path.
            bool focus = uxUPOOKTreeView.Focused || uxUPOOKOdswiezButton.Focused;
            try {
                //Wyzeruj ilość plikow dla danego kryterium
                uxUPOOKIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxUPOOKIloscLabel.Refresh();

                PlikJPK selectedPlik = null;
                if (uxUPOOKTreeView.SelectedNode != null) selectedPlik = uxUPOOKTreeView.SelectedNode.Tag as PlikJPK;

                List<PlikJPK> plikList = new List<PlikJPK>();

                //Przeszukaj folder firmy w poszukiwaniu plików XML
                string folderFspec = Path.Combine(Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME), Globals.XML_UPOOK_FOLDERNAME);
                string[] fSpecs = null;
                // Without the folder, the tree is cleared and the count drops to 0.
                if (Directory.Exists(folderFspec)) {

                    fSpecs = Directory.GetFiles(folderFspec);
                    foreach (string fSpec in fSpecs) {
                        //Wstępne odrzucenie plików wg rozszerzenia
                        string fileExt = Path.GetExtension(fSpec).ToUpper();
                        if (fileExt != ".XML") continue;

                        //Wstępne odrzucenie plików innych niż kwalifikowane
                        string fName = Path.GetFileName(fSpec).ToUpper();
                        // Reference companions are skipped.
                        if (fName.Contains(".REF.XML")) continue;
                        // ".UPO.XML" files are the receipts themselves; they become child nodes.
                        if (fName.Contains(".UPO.XML")) continue;

                        //Wstępne odrzucenie pliku z rozszerzeniem xml, który nie sprawa wrażenia pliku JPKa
                        if (!Utils.IsJPKXMLFile(fName)) continue;

                        //Dodaj element
                        PlikJPK plik = new PlikJPK(fSpec, StatusPliku.UPOOK);
                        // Type and dates come from the file name.
                        plik.ParseXMLFName();

                        //Jeżeli wybrano filtr po typie i nie zgadza się typ to nie wybieraj pliku
                        if (upoOKFltTypPlikowJPK == TypJPK.Brak || plik.typJPK == upoOKFltTypPlikowJPK) {
                            //Jeżeli jest filtr po roku i nie zgadza się rok to nie wybieraj pliku
                            if (upoOKFltRok == 0 || (plik.DataOd.Year == upoOKFltRok || plik.DataDo.Year == upoOKFltRok)) {
                                // The count label is updated after each accepted file.
                                plikList.Add(plik);
                                uxUPOOKIloscLabel.Text = string.Format("Ilość: {0}", plikList.Count);
                                uxUPOOKIloscLabel.Refresh();
                            }
                        }
                    }
                }

                //Zachowaj stan zaznaczenia dla elementów
                foreach (PlikJPK plik in plikList) {
                    // Check state is carried over by exact xmlFName match.
                    foreach (TreeNode itemNode in uxUPOOKTreeView.Nodes) {
                        PlikJPK itemPlik = itemNode.Tag as PlikJPK;
                        if (itemPlik.xmlFName == plik.xmlFName) {
                            plik.Zaznaczenie = itemPlik.Zaznaczenie;
                            break;
                        }
                    }
                }

                //Załaduj drzewo plików
                uxUPOOKTreeView.ClearNodes();
                // Rebuilds the tree in folder order.
                foreach (PlikJPK plik in plikList) {
                    //Węzeł główny
                    TreeNode fileNode = new TreeNode(plik.xmlFName);
                    fileNode.Tag = plik;
                    fileNode.Checked = plik.Zaznaczenie;
                    uxUPOOKTreeView.AddNode(fileNode);
                    fileNode.Expand();
                    // Green marks files that have a UPO.
                    fileNode.ForeColor = System.Drawing.Color.Green;

                    //Zaznacz prowadzony
                    if (selectedPlik != null && plik.xmlFName == selectedPlik.xmlFName) uxUPOOKTreeView.SelectedNode = fileNode;

                    //Pobierz dane do sub węzła Nr ref.
                    string refNum = plik.GetRefNum();
                    if (!string.IsNullOrEmpty(refNum)) {
                        //Węzeł pod węzłem głównym
                        TreeNode refNode = new TreeNode("Nr ref.: " + refNum);
                        refNode.Checked = false;
                        // Preview of this child opens the reference file.
                        refNode.Tag = plik.GetRefXmlSpec();
                        fileNode.Nodes.Add(refNode);
                    }

                    //Pobierz dane do sub węzła UPO
                    string upoText = plik.GetUPOText();
                    // The UPO child appears only when GetUPOText returns text.
                    if (!string.IsNullOrEmpty(upoText)) {
                        //Węzeł pod węzłem głównym
                        TreeNode refNode = new TreeNode(upoText);
                        refNode.Checked = false;
                        // Preview and print of this child use the UPO OK file path.
                        refNode.Tag = plik.GetUPOOKXmlSpec();
                        refNode.ForeColor = System.Drawing.Color.Green;
                        fileNode.Nodes.Add(refNode);
                    }
                }
            } catch (Exception ex) {
                // Errors go to this tab's log.
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 1), uxUPOOKLogTreeView, null, InfoType.Error, true);
            } finally {
                // The count comes from the tree.
                uxUPOOKIloscLabel.Text = string.Format("Ilość: {0}", uxUPOOKTreeView.Nodes.Count);
                if (focus) uxUPOOKTreeView.Focus();
            }
            // Cleared even after a failure.
            upoOKZalegleOdswiezanie = false;
        }

        /// <summary>
        /// Checks every root; AfterCheck syncs children and Zaznaczenie.
        /// </summary>
        private void UPOOKZaznaczWszystkie() {
            foreach (TreeNode treeNode in uxUPOOKTreeView.Nodes) {
                treeNode.Checked = true;
            }
        }

        /// <summary>
        /// Unchecks every root in the same way.
        /// </summary>
        private void UPOOKOdznaczWszystkie() {
            foreach (TreeNode treeNode in uxUPOOKTreeView.Nodes) {
                treeNode.Checked = false;
            }
        }

        /// <summary>
        /// Shared tree search with this tab's stored text.
        /// </summary>
        private void UPOOKSzukaj(int _dir) {
            TreeViewSzukaj(_dir);
        }

        /// <summary>
        /// Previews the selected node's file.
        /// </summary>
        private void UPOOKPodglad() {
            ViewNodeFile(uxUPOOKTreeView, uxUPOOKLogTreeView);
        }

        /// <summary>
        /// Prints the UPO of each chosen file. _checkUPOSubnodes is true here, so a checked or
        /// selected "UPO" child can also pick a file.
        /// </summary>
        private void UPOOKDrukuj() {
            var fileList = TreeViewGetCheckedOrSelectedItems(uxUPOOKTreeView, true, true);

            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono drukowania wyjdź
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz wydrukować wybrane UPO?"), string.Format("Drukowanie UPO".ToUpper()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                // A null parent places any print error at the top level of the log.
                TreeNode parentNode = null;
                //Drukuj pliki               
                foreach (PlikJPK plik in fileList) {
                    // Each call starts its own browser; printing happens later, as each document
                    // finishes loading.
                    DrukujUPO(plik.GetUPOOKXmlSpec(), uxUPOOKLogTreeView, parentNode);
                }
            }
        }

        /// <summary>
        /// Calls PrzeniesDoArchiwum on each chosen file. Each exception is logged under the file's
        /// node. The archive tab is flagged only when no file failed, and this list is reloaded
        /// either way.
        /// </summary>
        private void UPOOKPrzeniesDoArchiwum() {
            //Pobierz lokalizację prowadzonego pliku JPK
            var fileList = TreeViewGetCheckedOrSelectedItems(uxUPOOKTreeView, true, true);

            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono przenoszenia wyjdź
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz przenieść do archiwum wybrane UPO?"), string.Format("Przenoszenie UPO do archiwum".ToUpper()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                //Dodaj wpis do logu
                TreeNode parentNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Przenoszenie UPO do archiwum"), 1), uxUPOOKLogTreeView, null, InfoType.Info, true);

                //Przenieś pliki
                bool byloBlad = false;
                foreach (PlikJPK plik in fileList) {
                    // The child log node shows the file name before the move is tried.
                    TreeNode childNode = Utils.AddLogEntry(plik.xmlFName, uxUPOOKLogTreeView, parentNode, InfoType.Info, true);
                    try {
                        // A throw affects only this file.
                        plik.PrzeniesDoArchiwum();
                    } catch (Exception ex) {
                        //Dodaj element logu
                        if (childNode != null) {
                            Utils.AddLogEntry("Błąd przenoszenia do archiwum pliku: " + ex.Message, uxUPOOKLogTreeView, childNode, InfoType.Error, true);
                            byloBlad = true;
                        }
                    }
                }
                
                // Any failure colours the whole group red.
                if (byloBlad) {
                    parentNode.ForeColor = System.Drawing.Color.Red;
                } else {
                    upoArcZalegleOdswiezanie = true;
                }

                //Wyczyść zawartość listy
                UPOOKLadujDane();
            }
        }

        /// <summary>
        /// Copies the selected tree node's text.
        /// </summary>
        private void UPOOKTreeViewSetClipboard() {
            Utils.SetClipboard(UPOOKTreeViewGetItemText());
        }

        /// <summary>
        /// Copies the selected log node's text.
        /// </summary>
        private void UPOOKLogTreeViewSetClipboard() {
            Utils.SetClipboard(UPOOKLogTreeViewGetItemText());
        }

        #endregion
       
        #region Obsługa listy - UPO - Archiwum

        /// <summary>
        /// Ładuj listę plików w zakładce "UPO - Archiwum"
        /// </summary>
        private void UPOArcLadujDane() {
            // Same as UPOOKLadujDane, but reads the archive folder and points the UPO child at the
            // archive copy of the receipt.
            bool focus = uxUPOArcTreeView.Focused || uxUPOArcOdswiezButton.Focused;
            try {
                //Wyzeruj ilość plikow dla danego kryterium
                uxUPOArcIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxUPOArcIloscLabel.Refresh();

                PlikJPK selectedPlik = null;
                if (uxUPOArcTreeView.SelectedNode != null) selectedPlik = uxUPOArcTreeView.SelectedNode.Tag as PlikJPK;

                List<PlikJPK> plikList = new List<PlikJPK>();

                //Przeszukaj folder firmy w poszukiwaniu plików XML
                string folderFspec = Path.Combine(Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME), Globals.XML_UPOARC_FOLDERNAME);
                string[] fSpecs = null;
                // Without the folder, the tree is cleared and the count drops to 0.
                if (Directory.Exists(folderFspec)) {

                    fSpecs = Directory.GetFiles(folderFspec);
                    foreach (string fSpec in fSpecs) {
                        //Wstępne odrzucenie plików wg rozszerzenia
                        string fileExt = Path.GetExtension(fSpec).ToUpper();
                        if (fileExt != ".XML") continue;

                        //Wstępne odrzucenie plików innych niż kwalifikowane
                        string fName = Path.GetFileName(fSpec).ToUpper();
                        // Reference companions are skipped.
                        if (fName.Contains(".REF.XML")) continue;
                        // Receipt files become child nodes, not rows.
                        if (fName.Contains(".UPO.XML")) continue;

                        //Wstępne odrzucenie pliku z rozszerzeniem xml, który nie sprawa wrażenia pliku JPKa
                        if (!Utils.IsJPKXMLFile(fName)) continue;

                        //Dodaj element
                        PlikJPK plik = new PlikJPK(fSpec, StatusPliku.UPOArc);
                        // Type and dates come from the file name.
                        plik.ParseXMLFName();

                        //Jeżeli wybrano filtr po typie i nie zgadza się typ to nie wybieraj pliku
                        if (upoArcFltTypPlikowJPK == TypJPK.Brak || plik.typJPK == upoArcFltTypPlikowJPK) {
                            //Jeżeli jest filtr po roku i nie zgadza się rok to nie wybieraj pliku
                            if (upoArcFltRok == 0 || (plik.DataOd.Year == upoArcFltRok || plik.DataDo.Year == upoArcFltRok)) {
                                // The count label is updated after each accepted file.
                                plikList.Add(plik);
                                uxUPOArcIloscLabel.Text = string.Format("Ilość: {0}", plikList.Count);
                                uxUPOArcIloscLabel.Refresh();
                            }
                        }
                    }
                }

                //Zachowaj stan zaznaczenia dla elementów
                foreach (PlikJPK plik in plikList) {
                    // Check state is carried over by exact xmlFName match.
                    foreach (TreeNode itemNode in uxUPOArcTreeView.Nodes) {
                        PlikJPK itemPlik = itemNode.Tag as PlikJPK;
                        if (itemPlik.xmlFName == plik.xmlFName) {
                            plik.Zaznaczenie = itemPlik.Zaznaczenie;
                            break;
                        }
                    }
                }

                //Załaduj drzewo plików
                uxUPOArcTreeView.ClearNodes();
                // Rebuilds the tree in folder order.
                foreach (PlikJPK plik in plikList) {
                    //Węzeł główny
                    TreeNode fileNode = new TreeNode(plik.xmlFName);
                    fileNode.Tag = plik;
                    fileNode.Checked = plik.Zaznaczenie;
                    uxUPOArcTreeView.AddNode(fileNode);
                    fileNode.Expand();
                    // Archived files are green, like the UPO OK tab.
                    fileNode.ForeColor = System.Drawing.Color.Green;

                    //Zaznacz prowadzony
                    if (selectedPlik != null && plik.xmlFName == selectedPlik.xmlFName) uxUPOArcTreeView.SelectedNode = fileNode;

                    //Pobierz dane do sub węzła Nr ref.
                    string refNum = plik.GetRefNum();
                    if (!string.IsNullOrEmpty(refNum)) {
                        //Węzeł pod węzłem głównym
                        TreeNode refNode = new TreeNode("Nr ref.: " + refNum);
                        refNode.Checked = false;
                        // Preview of this child opens the reference file.
                        refNode.Tag = plik.GetRefXmlSpec();
                        fileNode.Nodes.Add(refNode);
                    }

                    //Pobierz dane do sub węzła UPO
                    string upoText = plik.GetUPOText();
                    // The UPO child appears only when GetUPOText returns text.
                    if (!string.IsNullOrEmpty(upoText)) {
                        //Węzeł pod węzłem głównym
                        TreeNode refNode = new TreeNode(upoText);
                        refNode.Checked = false;
                        // Preview and print of this child use the archive path, not the UPO OK
                        // path.
                        refNode.Tag = plik.GetUPOArcXmlSpec();
                        refNode.ForeColor = System.Drawing.Color.Green;
                        fileNode.Nodes.Add(refNode);
                    }
                }
            } catch (Exception ex) {
                // Errors go to this tab's log.
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 1), uxUPOArcLogTreeView, null, InfoType.Error, true);
            } finally {
                // The count comes from the tree.
                uxUPOArcIloscLabel.Text = string.Format("Ilość: {0}", uxUPOArcTreeView.Nodes.Count);
                if (focus) uxUPOArcTreeView.Focus();
            }
            // Cleared even after a failure.
            upoArcZalegleOdswiezanie = false;
        }

        /// <summary>
        /// Checks every root; AfterCheck syncs children and Zaznaczenie.
        /// </summary>
        private void UPOArcZaznaczWszystkie() {
            foreach (TreeNode treeNode in uxUPOArcTreeView.Nodes) {
                treeNode.Checked = true;
            }
        }

        /// <summary>
        /// Unchecks every root in the same way.
        /// </summary>
        private void UPOArcOdznaczWszystkie() {
            foreach (TreeNode treeNode in uxUPOArcTreeView.Nodes) {
                treeNode.Checked = false;
            }
        }

        /// <summary>
        /// Shared tree search with this tab's stored text.
        /// </summary>
        private void UPOArcSzukaj(int _dir) {
            TreeViewSzukaj(_dir);
        }

        /// <summary>
        /// Previews the selected node's file.
        /// </summary>
        private void UPOArcPodglad() {
            ViewNodeFile(uxUPOArcTreeView, uxUPOArcLogTreeView);
        }

        /// <summary>
        /// Same flow as UPOOKDrukuj, with the archive copies of the receipts.
        /// </summary>
        private void UPOArcDrukuj() {
            var fileList = TreeViewGetCheckedOrSelectedItems(uxUPOArcTreeView, true, true);

            if (fileList.Count > 0) {
                //Jeżeli nie potwierdzono drukowania wyjdź
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz wydrukować wybrane UPO?"), string.Format("Drukowanie UPO".ToUpper()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                TreeNode parentNode = null;
                //Drukuj pliki               
                foreach (PlikJPK plik in fileList) {
                    // Each call starts its own browser and printing happens when that document
                    // loads.
                    DrukujUPO(plik.GetUPOArcXmlSpec(), uxUPOArcLogTreeView, parentNode);
                }
            }
        }

        /// <summary>
        /// Copies the selected tree node's text.
        /// </summary>
        private void UPOArcTreeViewSetClipboard() {
            Utils.SetClipboard(UPOArcTreeViewGetItemText());
        }

        /// <summary>
        /// Copies the selected log node's text.
        /// </summary>
        private void UPOArcLogTreeViewSetClipboard() {
            Utils.SetClipboard(UPOArcLogTreeViewGetItemText());
        }

        #endregion

        #region Pozostałe

        /// <summary>
        /// Turns a UPO XML into HTML and prints it through a hidden WebBrowser. A missing file is
        /// skipped without a message. The XML is loaded into an MSXML DOMDocument and transformed
        /// with the "upo" stylesheet from the resources. The HTML goes into the browser, and
        /// myWebBrowser_DocumentCompleted prints it once loading ends.
        /// </summary>
        private void DrukujUPO(string _fSpec, TreeView _logTreeView, TreeNode _parentLogNode) {
            if (File.Exists(_fSpec)) {
                try {
                    // The whole file is read as text, because the prefix edits below are plain
                    // string replacements.
                    string xml = File.ReadAllText(_fSpec);
                    //Wstępnie usuń deklaracje, które powodują błędy
                    xml = xml.Replace("<ds:", "<");
                    // Plain text replacement: "<ds:Signature>" becomes "<Signature>" and
                    // "</ds:Signature>" becomes "</Signature>". Namespace declarations and
                    // prefixed attributes are left as they are.
                    xml = xml.Replace("</ds:", "</");
                    xml = xml.Replace("<xades:", "<");
                    // The same stripping for the "xades:" prefix.
                    xml = xml.Replace("</xades:", "</");
                    WebBrowser myWebBrowser = new WebBrowser();
                    // The handler is attached before DocumentText is set, so the completion event
                    // is not missed.
                    myWebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(myWebBrowser_DocumentCompleted);

                    //Pobierz xml
                    MSXML2.DOMDocument xmlDoc = new MSXML2.DOMDocument();
                    // Synchronous load: loadXML returns only after parsing, so transformNode sees
                    // the whole document.
                    xmlDoc.async = false;
                    // External resources referenced by the XML are not resolved.
                    xmlDoc.resolveExternals = false;
                    xmlDoc.loadXML(xml);

                    //Pobierz xslt
                    string UPOCode = "upo";
                    // The stylesheet text comes from the resources under the code "upo".
                    string styleSheetXslt = Utils.GetResourceByCode(UPOCode);
                    MSXML2.DOMDocument xslDoc = new MSXML2.DOMDocument();
                    xslDoc.async = false;
                    xslDoc.loadXML(styleSheetXslt);
                    // transformNode returns the result as a string.
                    string htmlXml = xmlDoc.transformNode(xslDoc);
                    // The result is a .NET string, so its declaration names UTF-16. It is
                    // relabelled UTF-8 so the exact declaration on the next line matches and is
                    // removed.
                    htmlXml = htmlXml.Replace("UTF-16", "UTF-8");
                    htmlXml = htmlXml.Replace(@"<?xml version=""1.0"" encoding=""UTF-8""?>", string.Empty);
                    //INSERT <META content="text/html; charset=windows-1250" http-equiv=Content-Type>
                    htmlXml = @"<meta http-equiv=""Content-Type"" content=""text/html; charset=Windows-1250"">" + "\r\n" + htmlXml;
                    // Setting DocumentText starts an asynchronous load; printing waits for
                    // DocumentCompleted.
                    myWebBrowser.DocumentText = htmlXml;

                    // Saved for the completion handler. With several files, each call overwrites
                    // these fields, and a later completion logs to the last call's target.
                    printUPOLogTreeView = _logTreeView;
                    printUPOLogTreeNode = _parentLogNode;

                } catch (Exception ex) {
                    // Errors before printing, such as a read or transform failure, are logged at
                    // once.
                    Utils.AddLogEntry("Błąd drukowania pliku: " + ex.Message, _logTreeView, _parentLogNode, InfoType.Error, true);
                }
            }
        }

        /// <summary>
        /// Prints the loaded page and releases the browser created by DrukujUPO, one per document.
        /// </summary>
        void myWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            try {
                WebBrowser myWebBrowser = sender as WebBrowser;
                // WebBrowser.Print prints with the current page settings and shows no print
                // dialog.
                myWebBrowser.Print();
                myWebBrowser.Dispose();
            } catch(Exception ex) {
                // Print errors go to the log target saved by the last DrukujUPO call.
                Utils.AddLogEntry("Błąd drukowania UPO: " + ex.Message, printUPOLogTreeView, printUPOLogTreeNode, InfoType.Error, true);
            }
        }


        #endregion



    }
}
