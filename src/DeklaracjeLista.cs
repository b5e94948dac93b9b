/*
 * Shows one company's declaration files on five tabs: waiting to send, sent and waiting for UPO,
 * UPO errors, UPO OK, and archived UPO. Each tab is filled by its own load method, which scans a
 * folder under the working directory named after Globals.Firma, filters by type and year, and
 * rebuilds a list or tree while keeping check marks and selection. Keyboard shortcuts and buttons
 * pass through switches on the tab index (0 to 4) to per-tab actions: refresh, select, search,
 * preview, delete, send, fetch UPO, move back, archive and print. Each tab keeps its own filter,
 * search text and pending-refresh flag. An action that changes another tab's folder sets that
 * tab's flag, so the tab reloads the next time it is shown. A timer reloads the first tab with
 * conversion and is paused around dialogs and while other tabs are shown.
 */
namespace eDeklaracjeKlasyka
{
    using Common;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Klasa wyświetlająca listę plików EKA, KLA, wysłanych deklaracji i plików UPO.
    /// </summary>
    public partial class DeklaracjeLista : ChildForm
    {
        #region Fields

        /// <summary>
        /// True while LoadAll is resetting the filter controls. Every filter change handler returns
        /// early while it is set, so clearing the combo boxes and year fields during initialization
        /// starts no reload. OnLoad sets it before base.OnLoad, and LoadAll clears it as its last
        /// step.
        /// </summary>
        bool openingWindow = true;

        /// <summary>
        /// Type filter for the first tab, taken from the combo box through
        /// TypDeklaracjiUtils.Symbol2Typ. Brak turns type filtering off. In DoWyslaniaLadujDane a
        /// PIT4RK or PIT4RP filter matches both of those types, and a VAT27 filter also matches
        /// VAT27K.
        /// </summary>
        TypDeklaracji doWyslaniaFltTypDekl;
        /// <summary>
        /// Year filter for the first tab; 0 lets files of every year through. Only the year field's
        /// TextChanged handler changes it, and only once the field is empty or holds at least four
        /// characters.
        /// </summary>
        int doWyslaniaFltRok;
        /// <summary>
        /// True when the first tab's list is stale. The tab-change handler reloads a tab only when
        /// its flag is set, and each load method clears its own flag when it finishes. Actions on
        /// other tabs set the flags of the tabs whose folders they change.
        /// </summary>
        bool doWyslaniaZalegleOdswiezanie = true;
        /// <summary>
        /// Last search text entered through ParametrySzukacza on the first tab. Ctrl+N and Ctrl+P
        /// reuse it, and open the search dialog instead while it is still empty.
        /// </summary>
        string szukajTekstuDoWyslania = string.Empty;
        /// <summary>
        /// Records whether the refresh timer was running before an action paused it, so the action
        /// can restart it afterwards. The tab-change handler ORs into it, while the per-action save
        /// code overwrites it with the timer's current state.
        /// </summary>
        bool doWyslaniaTimerEnabledBeforeAction;
        /// <summary>
        /// Set for the whole of DoWyslaniaLadujDane and cleared in its finally block. A nested call
        /// made while it is set returns at once instead of starting a second scan over a load in
        /// progress.
        /// </summary>
        bool doWyslaniaLoadingData;

        /// <summary>
        /// Type filter, year filter, pending-refresh flag and search text for the sent tab. The
        /// three groups below repeat the same four roles for the UPO error, UPO OK and archive
        /// tabs. Each group is read only by its tab's handlers, its load method and the shared tree
        /// search helpers.
        /// </summary>
        TypDeklaracji wyslaneFltTypDekl;
        int wyslaneFltRok;
        bool wyslaneZalegleOdswiezanie = true;
        string szukajTekstuWyslane = string.Empty;

        /// <summary>
        /// State of the UPO error tab. Besides its own handlers, WyslanePobierzUPO sets its pending
        /// flag whenever fetching a UPO throws.
        /// </summary>
        TypDeklaracji upoBledyFltTypDekl;
        int upoBledyFltRok;
        bool upoBledyZalegleOdswiezanie = true;
        string szukajTekstuUPOBledy = string.Empty;

        /// <summary>
        /// State of the UPO OK tab. WyslanePobierzUPO marks this tab stale after every batch,
        /// whatever the outcome.
        /// </summary>
        TypDeklaracji upoOKFltTypDekl;
        int upoOKFltRok;
        bool upoOKZalegleOdswiezanie = true;
        string szukajTekstuUPOOK = string.Empty;
        
        /// <summary>
        /// State of the archive tab. UPOOKPrzeniesDoArchiwum marks it stale only when a whole batch
        /// moved without an error.
        /// </summary>
        TypDeklaracji upoArcFltTypDekl;
        int upoArcFltRok;
        bool upoArcZalegleOdswiezanie = true;
        string szukajTekstuUPOArc = string.Empty;

        /// <summary>
        /// Where print errors are logged. DrukujUPO stores the log tree and parent node here before
        /// it starts loading the HTML, and myWebBrowser_DocumentCompleted, which runs later, logs
        /// failures to them. Each DrukujUPO call overwrites both fields, so the latest call decides
        /// where an error appears.
        /// </summary>
        System.Windows.Forms.TreeView printUPOLogTreeView;
        System.Windows.Forms.TreeNode printUPOLogTreeNode;

        #endregion

        #region Constructor

        public DeklaracjeLista()
        {
            // Builds every control and wires the designer events; data is not loaded until OnLoad.
            InitializeComponent();
        }

        #endregion

        #region Methods

        #region Messages handlers

        /// <summary>
        /// Marks the window as opening before base.OnLoad raises the Load event, then fills every
        /// tab through LoadAll, which ends by clearing the flag.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            openingWindow = true;

            base.OnLoad(e);

            LoadAll();
        }

        #endregion

        /// <summary>
        /// Wczytanie wszystkich danych na owidok.
        /// </summary>
        private void LoadAll()
        {
            // Configuration is read again on every call, including the reload that follows a
            // company change in uxWyborFirmy_Click.
            Config.ReadConfig();

            // The title shows the company only when Globals.zalogowany is set. While it is clear,
            // DoWyslaniaLadujDane returns at once, so the first tab stays empty.
            if (Globals.zalogowany)
                this.Text = string.Format("Deklaracje ({0})", Globals.Firma);
            else
                this.Text = "Deklaracje (nie wybrano firmy)";

            // The first tab loads at once with conversion and starts the timer. The other four
            // initializers mark their tab stale and load only the tab that is currently shown, so
            // the rest load when they are first selected.
            DoWyslaniaInicjalizacja();

            WyslaneInicjalizacja();

            upoBledyInicjalizacja();

            upoOKInicjalizacja();

            upoArcInicjalizacja();

            // Focus is requested for the first tab's list after all tabs are set up.
            uxDoWyslaniaListBox.Focus();

            // Cleared only after every initializer has reset its filter fields, so those resets
            // never trigger reloads through the filter handlers.
            openingWindow = false;
        }

        #region Load data/setup objects

        /// <summary>
        /// Refills a filter combo box with the symbols that the SelectedIndexChanged handlers pass
        /// to TypDeklaracjiUtils.Symbol2Typ. Clearing first keeps repeated LoadAll calls from
        /// adding the entries twice. The leading empty string is the entry with no symbol. No item
        /// is selected here; the initializers set the filter field to Brak themselves.
        /// </summary>
        private void LadujTypyDeklaracji(ComboBox _comboBox)
        {
            _comboBox.Items.Clear();
            _comboBox.Items.Add(string.Empty);
            _comboBox.Items.Add(@"PIT4R");
            _comboBox.Items.Add(@"PIT8AR");
            _comboBox.Items.Add(@"PIT11");
            _comboBox.Items.Add(@"PIT40");
            _comboBox.Items.Add(@"IFT1");
            _comboBox.Items.Add(@"IFT1R");
            _comboBox.Items.Add(@"VAT7");
            _comboBox.Items.Add(@"VAT7K");
            _comboBox.Items.Add(@"VAT7D");
            _comboBox.Items.Add(@"VATUE");
            _comboBox.Items.Add(@"VAT27");
        }

        /// <summary>
        /// Runs on load and again after every company change through LoadAll, so each handler
        /// here and in the other initializers is removed before it is subscribed.
        /// </summary>
        private void DoWyslaniaInicjalizacja()
        {
            // Refilled on every LoadAll, so a company change starts with a fresh list of symbols.
            LadujTypyDeklaracji(uxDoWyslaniaFltTypyDeklaracjiComboBox);

            // Resets the type filter and clears the year text. Because openingWindow is still
            // true, the year field's TextChanged handler returns without reloading.
            doWyslaniaFltTypDekl = TypDeklaracji.Brak;
            uxDoWyslaniaFltRokNumericUpDown.Text = string.Empty;

            // The focus handlers pause the refresh timer while a filter control has focus and
            // restore it when focus leaves, so no tick reloads the list in the middle of an edit.
            // These four events are wired here, not in the designer.
            uxDoWyslaniaFltTypyDeklaracjiComboBox.GotFocus -= uxDoWyslaniaFltTypyDeklaracjiComboBox_GotFocus;
            uxDoWyslaniaFltTypyDeklaracjiComboBox.GotFocus += uxDoWyslaniaFltTypyDeklaracjiComboBox_GotFocus;
            uxDoWyslaniaFltTypyDeklaracjiComboBox.LostFocus -= uxDoWyslaniaFltTypyDeklaracjiComboBox_LostFocus;
            uxDoWyslaniaFltTypyDeklaracjiComboBox.LostFocus += uxDoWyslaniaFltTypyDeklaracjiComboBox_LostFocus;
            uxDoWyslaniaFltRokNumericUpDown.GotFocus -= uxDoWyslaniaFltRokNumericUpDown_GotFocus;
            uxDoWyslaniaFltRokNumericUpDown.GotFocus += uxDoWyslaniaFltRokNumericUpDown_GotFocus;
            uxDoWyslaniaFltRokNumericUpDown.LostFocus -= uxDoWyslaniaFltRokNumericUpDown_LostFocus;
            uxDoWyslaniaFltRokNumericUpDown.LostFocus += uxDoWyslaniaFltRokNumericUpDown_LostFocus;

            // Keeps each PlikDeklaracji.Zaznaczenie equal to its check box and updates the
            // unsigned-send button with every check change.
            uxDoWyslaniaListBox.ItemCheck -= uxDoWyslaniaListBox_ItemCheck;
            uxDoWyslaniaListBox.ItemCheck += uxDoWyslaniaListBox_ItemCheck;

            // The first scan passes true, so EDK files found now are converted to XML. Later
            // refreshes from F5, the refresh button or the filters pass false, which leaves
            // conversion to the timer.
            DoWyslaniaLadujDane(true);

            doWyslaniaZalegleOdswiezanie = false;

            // Starts periodic reloads unless Globals.Timer is 0.
            DoWyslaniaStartTimer();

            // Subscribed only after the first load, then run once by hand with null arguments so
            // the buttons match the items already present.
            uxDoWyslaniaListBox.ItemsChanged -= uxDoWyslaniaListBox_ItemsChanged;
            uxDoWyslaniaListBox.ItemsChanged += uxDoWyslaniaListBox_ItemsChanged;
            uxDoWyslaniaListBox_ItemsChanged(null, null);
        }

        private void WyslaneInicjalizacja()
        {
            // The sent tab gets the same symbol list as every other tab.
            LadujTypyDeklaracji(uxWyslaneFltTypyDeklaracjiComboBox);

            wyslaneFltTypDekl = TypDeklaracji.Brak;
            uxWyslaneFltRokNumericUpDown.Text = string.Empty;

            // The tree's NodesChanged drives button enablement; AfterCheck links parent and
            // subnode check boxes through Node_AfterCheck.
            uxWyslaneTreeView.NodesChanged -= uxWyslaneTreeView_NodesChanged;
            uxWyslaneTreeView.NodesChanged += uxWyslaneTreeView_NodesChanged;
            uxWyslaneTreeView.AfterCheck -= uxWyslaneTreeView_AfterCheck;
            uxWyslaneTreeView.AfterCheck += uxWyslaneTreeView_AfterCheck;

            // Marks the sent tab stale so the tab-change handler loads it when it is first shown.
            // It is loaded here at once only when it is the selected tab, for example after a
            // company change while the tab is open.
            wyslaneZalegleOdswiezanie = true;

            if (uxTabControl.SelectedTab == uxTabWyslane)
                WyslaneLadujDane();
        }

        private void upoBledyInicjalizacja()
        {
            LadujTypyDeklaracji(uxUPOBledyFltTypyDeklaracjiComboBox);

            upoBledyFltTypDekl = TypDeklaracji.Brak;
            uxUPOBledyFltRokNumericUpDown.Text = string.Empty;

            uxUPOBledyTreeView.NodesChanged -= uxUPOBledyTreeView_NodesChanged;
            uxUPOBledyTreeView.NodesChanged += uxUPOBledyTreeView_NodesChanged;
            uxUPOBledyTreeView.AfterCheck -= uxUPOBledyTreeView_AfterCheck;
            uxUPOBledyTreeView.AfterCheck += uxUPOBledyTreeView_AfterCheck;

            // Same stale-then-load-if-shown rule as the sent tab.
            upoBledyZalegleOdswiezanie = true;

            if (uxTabControl.SelectedTab == uxTabUPOBledy)
                UPOBledyLadujDane();
        }

        private void upoOKInicjalizacja()
        {
            LadujTypyDeklaracji(uxUPOOKFltTypyDeklaracjiComboBox);

            upoOKFltTypDekl = TypDeklaracji.Brak;
            uxUPOOKFltRokNumericUpDown.Text = string.Empty;

            uxUPOOKTreeView.NodesChanged -= uxUPOOKTreeView_NodesChanged;
            uxUPOOKTreeView.NodesChanged += uxUPOOKTreeView_NodesChanged;
            uxUPOOKTreeView.AfterCheck -= uxUPOOKTreeView_AfterCheck;
            uxUPOOKTreeView.AfterCheck += uxUPOOKTreeView_AfterCheck;

            // Same stale-then-load-if-shown rule, for the UPO OK tab.
            upoOKZalegleOdswiezanie = true;

            if (uxTabControl.SelectedTab == uxTabUPOOK)
                UPOOKLadujDane();
        }

        private void upoArcInicjalizacja()
        {
            LadujTypyDeklaracji(uxUPOArcFltTypyDeklaracjiComboBox);

            upoArcFltTypDekl = TypDeklaracji.Brak;
            uxUPOArcFltRokNumericUpDown.Text = string.Empty;

            uxUPOArcTreeView.NodesChanged -= uxUPOArcTreeView_NodesChanged;
            uxUPOArcTreeView.NodesChanged += uxUPOArcTreeView_NodesChanged;
            uxUPOArcTreeView.AfterCheck -= uxUPOArcTreeView_AfterCheck;
            uxUPOArcTreeView.AfterCheck += uxUPOArcTreeView_AfterCheck;

            // Same stale-then-load-if-shown rule, for the archive tab.
            upoArcZalegleOdswiezanie = true;

            if (uxTabControl.SelectedTab == uxTabUPOArchiwum)
                UPOArcLadujDane();
        }

        #endregion

        #region Events handlers

        #region tabsControl events handlers

        /// <summary>
        /// Zmiana zakładki.
        /// </summary>
        /// <param name="sender">Wskaźnik do obiektu wysyłającego komunikat.</param>
        /// <param name="e">Dodatkowe informacje, opisujące zdarzenie.</param>
        private void uxTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // zatrzymanie automatycznego odświeżania listy odebranych deklaracji, w przypadku przejścia na jakąkolwiek inną kartę
            // sprawdzenie ilości na kartach
            // wczytanie danych
            // wznowienie automatycznego odświeżania listy odebranych deklaracji, w przypadku przejścia na kartę do wysłania deklaracji

            if (uxTabControl.SelectedIndex != 0)
            {
                // Leaving the first tab pauses the timer. The OR keeps the remembered state across
                // a move between two other tabs, when the timer is already stopped and Enabled
                // alone would read false. Example: with the timer running, going from tab 0 to 1
                // sets the flag true and stops the timer; going from 1 to 2 keeps it true;
                // returning to 0 restarts the timer.
                doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled || doWyslaniaTimerEnabledBeforeAction;
                if (doWyslaniaTimerEnabledBeforeAction)
                    uxDoWyslaniaTimerStopButton_Click(null, null);
            }

            // Loads only the tab being shown, and only when its pending flag is set. Switching
            // back and forth therefore does not rescan folders that nothing has changed.
            switch (uxTabControl.SelectedIndex)
            {
                case 0:
                    if (doWyslaniaZalegleOdswiezanie)
                        DoWyslaniaLadujDane(false);
                    break;
                case 1:
                    if (wyslaneZalegleOdswiezanie)
                        WyslaneLadujDane();
                    break;
                case 2:
                    if (upoBledyZalegleOdswiezanie)
                        UPOBledyLadujDane();
                    break;
                case 3:
                    if (upoOKZalegleOdswiezanie)
                        UPOOKLadujDane();
                    break;
                case 4:
                    if (upoArcZalegleOdswiezanie)
                        UPOArcLadujDane();
                    break;
            }

            // Returning to the first tab restarts the timer only if it was running before it was
            // paused. The flag is then cleared, so a timer stopped later is not restarted.
            if (uxTabControl.SelectedIndex == 0 && doWyslaniaTimerEnabledBeforeAction)
            {
                uxDoWyslaniaTimerStartButton_Click(null, null);
                doWyslaniaTimerEnabledBeforeAction = false;
            }
        }

        #endregion

        #region Forms controls event handlers

        /// <summary>
        /// Handles shortcuts on key release for the whole form. KeyPreview is set in the designer,
        /// so this runs even when a child control has focus. The tests form several separate if
        /// chains, so one key passes through each chain but matches only one test.
        /// </summary>
        private void DeklaracjeLista_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+Tab moves to the next of the five tabs and wraps from index 4 back to 0.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Tab)
            {
                if (uxTabControl.SelectedIndex < 4)
                    uxTabControl.SelectedIndex = uxTabControl.SelectedIndex + 1;
                else
                    uxTabControl.SelectedIndex = 0;
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
                SelectAll();
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.O)
                DeSelectAll();
            
            // Ctrl+F and Ctrl+N are separate ifs and work on every tab; each search method checks
            // the tab index itself.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F)
                Search();
            
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.N)
                SearchNext();

            // This chain holds the remaining shortcuts. F2, F5, F3, Delete and Escape are tested
            // without checking modifiers, so they also fire with Shift or Ctrl held.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.P)
                SearchPrev();
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.W)
            {
                // Ctrl+W sends without a signature and Ctrl+D signs and sends; both act only on
                // the first tab.
                if (uxTabControl.SelectedIndex == 0)
                    DoWyslaniaWyslijPliki(false);
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.D)
            {
                if (uxTabControl.SelectedIndex == 0)
                    DoWyslaniaWyslijPliki(true);
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.U)
            {
                // Ctrl+U fetches UPO only on the sent tab; Ctrl+B below moves files back only on
                // the UPO error tab.
                if (uxTabControl.SelectedIndex == 1)
                    WyslanePobierzUPO();
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.B)
            {
                if (uxTabControl.SelectedIndex == 2)
                    UPOBledyCofnij();
            }
            else if (e.KeyCode == Keys.F2)
            {
                // F2 prints UPO only on the UPO OK and archive tabs; on other tabs it does
                // nothing.
                if (uxTabControl.SelectedIndex == 3)
                    UPOOKDrukuj();
                else if (uxTabControl.SelectedIndex == 4)
                    UPOArcDrukuj();
            }
            else if (e.KeyCode == Keys.F5)
                LoadData();
            else if (e.KeyCode == Keys.F3)
                ViewItem();
            else if (e.KeyCode == Keys.Delete)
            {
                // Delete acts only while one of the five file lists has focus, so pressing it in a
                // year field or a log tree never deletes files. DeleteItems then handles only the
                // first three tabs.
                if (uxDoWyslaniaListBox.Focused || uxWyslaneTreeView.Focused || uxUPOBledyTreeView.Focused || 
                    uxUPOOKTreeView.Focused || uxUPOArcTreeView.Focused)
                    DeleteItems();
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
                SetClipboard();
            else if (e.KeyCode == Keys.Escape)
                Close();
        }

        /// <summary>
        /// F5 reloads the shown tab whether or not it is stale. The first tab reloads without
        /// converting EDK files.
        /// </summary>
        private void LoadData()
        {
            switch (uxTabControl.SelectedIndex)
            {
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
        /// Ctrl+A checks every top-level entry on the shown tab. On the tree tabs each check goes
        /// through Node_AfterCheck, which also checks the entry's subnodes.
        /// </summary>
        private void SelectAll()
        {
            switch (uxTabControl.SelectedIndex)
            {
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
        /// Ctrl+O clears the check marks on the shown tab the same way.
        /// </summary>
        private void DeSelectAll()
        {
            switch (uxTabControl.SelectedIndex)
            {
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
        /// Ctrl+F returns at once when the shown list is empty. Otherwise it opens
        /// ParametrySzukacza prefilled with that tab's last text. Cancel or an empty entry leaves
        /// the stored text unchanged and searches nothing. A new text is stored and searched from
        /// the current selection onward, which is direction 0.
        /// </summary>
        private void Search()
        {
            switch (uxTabControl.SelectedIndex)
            {
                case 0:
                    if (uxDoWyslaniaListBox.Items.Count == 0)
                        return;
                    // WYSZUKIWANIE
                    ParametrySzukacza s = new ParametrySzukacza(szukajTekstuDoWyslania);
                    if (s.ShowDialog() == DialogResult.OK)
                    {
                        // An empty answer keeps the previous search text instead of clearing it.
                        if (!string.IsNullOrEmpty(s.SzukajTekstu))
                        {
                            this.szukajTekstuDoWyslania = s.SzukajTekstu;
                            this.DoWyslaniaSzukaj(0);
                        }
                    }
                    break;
                case 1:
                    if (uxWyslaneTreeView.Nodes.Count == 0)
                        return;
                    // WYSZUKIWANIE
                    ParametrySzukacza s1 = new ParametrySzukacza(szukajTekstuWyslane);
                    if (s1.ShowDialog() == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(s1.SzukajTekstu))
                        {
                            this.szukajTekstuWyslane = s1.SzukajTekstu;
                            this.WyslaneSzukaj(0);
                        }
                    }
                    break;
                case 2:
                    if (uxUPOBledyTreeView.Nodes.Count == 0)
                        return;
                    // WYSZUKIWANIE
                    ParametrySzukacza s2 = new ParametrySzukacza(szukajTekstuUPOBledy);
                    if (s2.ShowDialog() == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(s2.SzukajTekstu))
                        {
                            this.szukajTekstuUPOBledy = s2.SzukajTekstu;
                            this.UPOBledySzukaj(0);
                        }
                    }
                    break;
                case 3:
                    if (uxUPOOKTreeView.Nodes.Count == 0)
                        return;
                    // WYSZUKIWANIE
                    ParametrySzukacza s3 = new ParametrySzukacza(szukajTekstuUPOOK);
                    if (s3.ShowDialog() == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(s3.SzukajTekstu))
                        {
                            this.szukajTekstuUPOOK = s3.SzukajTekstu;
                            this.UPOOKSzukaj(0);
                        }
                    }
                    break;
                case 4:
                    if (uxUPOArcTreeView.Nodes.Count == 0)
                        return;
                    // WYSZUKIWANIE
                    ParametrySzukacza s4 = new ParametrySzukacza(szukajTekstuUPOArc);
                    if (s4.ShowDialog() == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(s4.SzukajTekstu))
                        {
                            this.szukajTekstuUPOArc = s4.SzukajTekstu;
                            this.UPOArcSzukaj(0);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Ctrl+N continues from the entry after the selection. With no stored text yet it opens
        /// the search dialog instead.
        /// </summary>
        private void SearchNext()
        {
            switch (uxTabControl.SelectedIndex)
            {
                case 0:
                    if (uxDoWyslaniaListBox.Items.Count == 0)
                        return;
                    // kontynuacja wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuDoWyslania))
                        this.Search();
                    else
                        this.DoWyslaniaSzukaj(1);
                    break;
                case 1:
                    if (uxWyslaneTreeView.Nodes.Count == 0)
                        return;
                    // kontynuacja wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuWyslane))
                        this.Search();
                    else
                        this.WyslaneSzukaj(1);
                    break;
                case 2:
                    if (uxUPOBledyTreeView.Nodes.Count == 0)
                        return;
                    // kontynuacja wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuUPOBledy))
                        this.Search();
                    else
                        this.UPOBledySzukaj(1);
                    break;
                case 3:
                    if (uxUPOOKTreeView.Nodes.Count == 0)
                        return;
                    // kontynuacja wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuUPOOK))
                        this.Search();
                    else
                        this.UPOOKSzukaj(1);
                    break;
                case 4:
                    if (uxUPOArcTreeView.Nodes.Count == 0)
                        return;
                    // kontynuacja wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuUPOArc))
                        this.Search();
                    else
                        this.UPOArcSzukaj(1);
                    break;
            }
        }

        /// <summary>
        /// Ctrl+P searches backward from the entry before the selection. There is no empty-list
        /// check here: the Szukaj methods report not found for an empty list, and the Search
        /// fallback returns on one.
        /// </summary>
        private void SearchPrev()
        {
            switch (uxTabControl.SelectedIndex)
            {
                case 0:
                    // cofnięcie wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuDoWyslania))
                        this.Search();
                    else
                        this.DoWyslaniaSzukaj(-1);
                    break;
                case 1:
                    // cofnięcie wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuWyslane))
                        this.Search();
                    else
                        this.WyslaneSzukaj(-1);
                    break;
                case 2:
                    // cofnięcie wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuUPOBledy))
                        this.Search();
                    else
                        this.UPOBledySzukaj(-1);
                    break;
                case 3:
                    // cofnięcie wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuUPOOK))
                        this.Search();
                    else
                        this.UPOOKSzukaj(-1);
                    break;
                case 4:
                    // cofnięcie wyszukiwania
                    if (string.IsNullOrEmpty(this.szukajTekstuUPOArc))
                        this.Search();
                    else
                        this.UPOArcSzukaj(-1);
                    break;
            }
        }

        /// <summary>
        /// F3 and the preview buttons open the selected file of the shown tab.
        /// </summary>
        private void ViewItem()
        {
            switch (uxTabControl.SelectedIndex)
            {
                case 0:
                    // PODGLĄD
                    DoWyslaniaPodglad();
                    break;
                case 1:
                    // PODGLĄD
                    WyslanePodglad();
                    break;
                case 2:
                    // PODGLĄD
                    UPOBledyPodglad();
                    break;
                case 3:
                    // PODGLĄD
                    UPOOKPodglad();
                    break;
                case 4:
                    // PODGLĄD
                    UPOArcPodglad();
                    break;
            }
        }

        /// <summary>
        /// Only the first three tabs can delete files; on the UPO OK and archive tabs DeleteItems
        /// does nothing.
        /// </summary>
        private void DeleteItems()
        {
            switch (uxTabControl.SelectedIndex)
            {
                case 0:
                    // USUŃ ZAZNACZONE PLIKI
                    DoWyslaniaUsunPliki();
                    break;
                case 1:
                    // USUŃ ZAZNACZONE PLIKI
                    WyslaneUsunPliki();
                    break;
                case 2:
                    // USUŃ ZAZNACZONE PLIKI
                    UPOBledyUsunPliki();
                    break;
            }
        }

        /// <summary>
        /// Ctrl+C copies the text of whichever control on the shown tab has focus, the file list or
        /// the log tree. When neither has focus, nothing is copied.
        /// </summary>
        private void SetClipboard()
        {
            switch (uxTabControl.SelectedIndex)
            {
                case 0:
                    if (uxDoWyslaniaListBox.Focused)
                        DoWyslaniaListBoxSetClipboard();
                    else if (uxDoWyslaniaLogTreeView.Focused)
                        DoWyslaniaLogTreeViewSetClipboard();
                    break;
                case 1:
                    if (uxWyslaneTreeView.Focused)
                        WyslaneTreeViewSetClipboard();
                    else if (uxWyslaneLogTreeView.Focused)
                        WyslaneLogTreeViewSetClipboard();
                    break;
                case 2:
                    if (uxUPOBledyTreeView.Focused)
                        UPOBledyTreeViewSetClipboard();
                    else if (uxUPOBledyLogTreeView.Focused)
                        UPOBledyLogTreeViewSetClipboard();
                    break;
                case 3:
                    if (uxUPOOKTreeView.Focused)
                        UPOOKTreeViewSetClipboard();
                    else if (uxUPOOKLogTreeView.Focused)
                        UPOOKLogTreeViewSetClipboard();
                    break;
                case 4:
                    if (uxUPOArcTreeView.Focused)
                        UPOArcTreeViewSetClipboard();
                    else if (uxUPOArcLogTreeView.Focused)
                        UPOArcLogTreeViewSetClipboard();
                    break;
            }
        }

        /// <summary>
        /// Obsługa zamykania okna.
        /// </summary>
        /// <param name="sender">Wartość <paramref name="sender"/> wskazuje element zamykany.</param>
        /// <param name="e">Parametr <paramref name="e"/> zawiera argumenty zdarzenia <paramref name="FormClosing"/>.</param>
        private void DeklaracjeLista_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped first, so no tick reloads the list while the form closes.
            // OnChildFormClosing is inherited from ChildForm.
            DoWyslaniaStopTimer();

            OnChildFormClosing();
        }

        /// <summary>
        /// Metoda obsługuje zaznaczenie węzła drzewa.
        /// </summary>
        /// <param name="_node">Obsługiwany węzeł.</param>
        private void Node_AfterCheck(TreeNode _node)
        {
            // Top-level nodes carry a PlikDeklaracji in Tag. Subnodes carry a file path string, or
            // null, and a subnode with a null Tag is ignored here.
            if (_node.Tag != null)
            {
                // Top-level branch: the node's state is stored in the declaration and pushed to
                // every subnode. Setting a subnode's Checked raises AfterCheck for it, which comes
                // back here in the subnode branch. There the parent already matches, so the
                // inequality tests end the recursion.
                PlikDeklaracji pd = _node.Tag as PlikDeklaracji;
                if (pd != null)
                {
                    // to jest węzeł nadrzędny

                    // ustawienie zaznaczenia właściwości zaznaczenia PlikDeklaracji
                    pd.Zaznaczenie = _node.Checked;

                    // ustawienie wszystkich węzłów podrzędnych na stan węzła nadrzędnego
                    foreach (TreeNode sn in _node.Nodes)
                    {
                        if (sn.Checked != _node.Checked)
                            sn.Checked = _node.Checked;
                    }
                }
                else
                {
                    // Subnode branch: a subnode's check applies to the whole declaration. It sets
                    // the flag and the parent node, and the parent's own AfterCheck then copies
                    // the state to all siblings. Example: parent P with subnodes A and B, all
                    // unchecked. Checking A checks P; P's handler checks B; B's handler finds P
                    // already checked and stops.
                    if (_node.Parent != null)
                    {
                        pd = _node.Parent.Tag as PlikDeklaracji;
                        if (pd != null)
                        {
                            // WĘZEŁ PODRZĘDNY

                            // ustawienie zaznaczenia właściwości zaznaczenia PlikDeklaracji
                            pd.Zaznaczenie = _node.Checked;

                            if (_node.Parent.Checked != pd.Zaznaczenie)
                                _node.Parent.Checked = pd.Zaznaczenie;
                        }
                    }
                }
            }
        }

        #endregion

        #region Przeportowane metody, przeniesiono je z klasy NowyLDoWMenu
        /// <summary>
        /// Shows the company chooser modally, then reruns LoadAll whatever the dialog returns.
        /// Every tab, filter and the timer are set up again for whichever Globals.Firma is now in
        /// effect.
        /// </summary>
        private void uxWyborFirmy_Click(object sender, EventArgs e)
        {
            WyborFirmy wyborFImry = new WyborFirmy();
            wyborFImry.ShowDialog();
            this.LoadAll();
        }

        #endregion

        #region Do wysłania

        #region ListBox event handlers

        /// <summary>
        /// Supplies the text the checked list box displays for each PlikDeklaracji item.
        /// </summary>
        private void uxDoWyslaniaListBox_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = DoWyslaniaLisBoxFormatItemText(e.ListItem as PlikDeklaracji);
        }

        /// <summary>
        /// Builds the text "display name (time)" for a list entry; a null item shows as empty text.
        /// </summary>
        private string DoWyslaniaLisBoxFormatItemText(PlikDeklaracji _pd)
        {
            if (_pd == null)
                return string.Empty;

            string timeInFName = string.Empty;
            // The time comes from the 14 characters after the last underscore in xmlFName, read as
            // year, month, day, hour, minute and second. So YYYYMMDDhhmmss becomes "YYYY-MM-DD
            // hh:mm:ss". The length test requires all 14 characters to be present; otherwise the
            // part in parentheses stays empty.
            int p = _pd.xmlFName.LastIndexOf("_");
            if (p >= 0 && _pd.xmlFName.Length >= p + 1 + 14)
            {
                timeInFName = _pd.xmlFName.Substring(p + 1, 14);
                timeInFName = timeInFName.Substring(0, 4) + @"-" + timeInFName.Substring(4, 2) + @"-" + timeInFName.Substring(6, 2) + @" " +
                    timeInFName.Substring(8, 2) + @":" + timeInFName.Substring(10, 2) + @":" + timeInFName.Substring(12);
            }

            return string.Format("{0} ({1})", _pd.GetDeklFileDisplayName(), timeInFName);
        }

        /// <summary>
        /// Log text for a file is its name only, without the folder.
        /// </summary>
        private string DoWyslaniaLogTreeViewFormatNodeText(string _file)
        {
            return Path.GetFileName(_file);
        }

        /// <summary>
        /// Returns empty text when no log node is selected, so the clipboard then receives an empty
        /// string.
        /// </summary>
        private string DoWyslaniaLogTreeViewGetItemText()
        {
            if (uxDoWyslaniaLogTreeView.SelectedNode == null)
                return string.Empty;

            return uxDoWyslaniaLogTreeView.SelectedNode.Text;
        }

        #endregion

        /// <summary>
        /// Enables preview, delete and both send buttons exactly when the list has items. The end
        /// of DoWyslaniaLadujDane narrows the unsigned-send button again.
        /// </summary>
        private void uxDoWyslaniaListBox_ItemsChanged(object sender, EventArgs e)
        {
            bool noItems = uxDoWyslaniaListBox.Items.Count == 0;
            uxDoWyslaniaPodgladButton.Enabled = !noItems;
            uxDoWyslaniaUsunPlikiButton.Enabled = !noItems;
            uxDoWyslaniaWyslijPlikiBezPodpisywaniaButton.Enabled = !noItems;
            uxDoWyslaniaPodpiszIWyslijPlikiButton.Enabled = !noItems;
        }

        /// <summary>
        /// ItemCheck fires before the list's check state changes. The flag is therefore taken from
        /// e.NewValue, and the button logic is given the old and new states so it can correct the
        /// count.
        /// </summary>
        private void uxDoWyslaniaListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            (uxDoWyslaniaListBox.Items[e.Index] as PlikDeklaracji).Zaznaczenie = e.NewValue == CheckState.Checked;

            XAbleDoWyslaniaWyslijPlikiBezPodpisywaniaButton(e.CurrentValue, e.NewValue);
        }

        /// <summary>
        /// CheckedItems still holds the set from before the change, so the count is adjusted by the
        /// pending change. The unsigned-send button stays enabled only when at most one item is
        /// checked and the list is not empty. Example: two items checked and one being unchecked
        /// gives 2 - 1 = 1, so the button is enabled. Passing Unchecked twice uses the current
        /// count as it is.
        /// </summary>
        private void XAbleDoWyslaniaWyslijPlikiBezPodpisywaniaButton(CheckState _currentValue, CheckState _newValue)
        {
            int checkedCount = uxDoWyslaniaListBox.CheckedItems.Count;
            if (_currentValue == CheckState.Unchecked)
            {
                if (_newValue == CheckState.Checked)
                    checkedCount++;
            }
            if (_currentValue == CheckState.Checked)
            {
                if (_newValue == CheckState.Unchecked)
                    checkedCount--;
            }

            uxDoWyslaniaWyslijPlikiBezPodpisywaniaButton.Enabled = checkedCount <= 1 && uxDoWyslaniaListBox.Items.Count > 0;
        }

        /// <summary>
        /// Pauses the timer while the type combo box has focus; the matching LostFocus handler
        /// restarts it if it was running.
        /// </summary>
        private void uxDoWyslaniaFltTypyDeklaracjiComboBox_GotFocus(object sender, EventArgs e)
        {
            DoWyslaniaSaveTimerEnabledBeforeAction();
        }

        private void uxDoWyslaniaFltTypyDeklaracjiComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // The selected symbol becomes the filter, and the list reloads without conversion.
            // SelectedItem is one of the strings added by LadujTypyDeklaracji.
            doWyslaniaFltTypDekl = TypDeklaracjiUtils.Symbol2Typ(uxDoWyslaniaFltTypyDeklaracjiComboBox.SelectedItem.ToString());
            DoWyslaniaLadujDane(false);
        }

        private void uxDoWyslaniaFltTypyDeklaracjiComboBox_LostFocus(object sender, EventArgs e)
        {
            DoWyslaniaRestoreTimerEnabledBeforeAction();
        }

        private void uxDoWyslaniaFltRokNumericUpDown_GotFocus(object sender, EventArgs e)
        {
            DoWyslaniaSaveTimerEnabledBeforeAction();
        }

        private void uxDoWyslaniaFltRokNumericUpDown_TextChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Reloads only when the field is empty or holds at least four characters, so the
            // partial text shown while typing a four-digit year does not filter the list. An
            // emptied field sets the filter to 0, which lets every year through.
            const int numNoOfChars = 4;

            // A lone "1" typed into the field is replaced by the current year, as a shortcut.
            if (uxDoWyslaniaFltRokNumericUpDown.Text == "1")
                uxDoWyslaniaFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();

            // wyszukiwanie od razu po wpisaniu czwartej cyfry
            if (!(uxDoWyslaniaFltRokNumericUpDown.Text == String.Empty || uxDoWyslaniaFltRokNumericUpDown.Text.Length >= numNoOfChars))
                return;

            // po usunięciu ostatniej cyfry
            if (uxDoWyslaniaFltRokNumericUpDown.Text == string.Empty)
                this.doWyslaniaFltRok = 0;
            else
            {
                int i;
                // Text that is not a number leaves both the filter and the list unchanged.
                if (Int32.TryParse(uxDoWyslaniaFltRokNumericUpDown.Text, out i))
                    this.doWyslaniaFltRok = Convert.ToInt32(uxDoWyslaniaFltRokNumericUpDown.Text);
                else
                    return;
            }

            DoWyslaniaLadujDane(false);

            // Focus is put back into the year field after the reload.
            this.uxDoWyslaniaFltRokNumericUpDown.Focus();
        }

        private void uxDoWyslaniaFltRokNumericUpDown_LostFocus(object sender, EventArgs e)
        {
            DoWyslaniaRestoreTimerEnabledBeforeAction();
        }

        private void uxDoWyslaniaOdswiezButton_Click(object sender, EventArgs e)
        {
            DoWyslaniaLadujDane(false);
        }

        private void uxDoWyslaniaUsunPlikiButton_Click(object sender, EventArgs e)
        {
            DoWyslaniaUsunPliki();
        }

        private void uxDoWyslaniaPodgladButton_Click(object sender, EventArgs e)
        {
            DoWyslaniaPodglad();
        }

        private void uxDoWyslaniaWyslijPlikiBezPodpisywaniaButton_Click(object sender, EventArgs e)
        {
            DoWyslaniaWyslijPliki(false);
        }

        private void uxDoWyslaniaPodpiszIWyslijPlikiButton_Click(object sender, EventArgs e)
        {
            DoWyslaniaWyslijPliki(true);
        }

        private void uxDoWyslaniaCzyscLogaButton_Click(object sender, EventArgs e)
        {
            // Clears only the log tree; the files and the list are untouched.
            uxDoWyslaniaLogTreeView.Nodes.Clear();
        }

        private void DoWyslaniaStartTimer()
        {
            // Globals.Timer is in seconds, and 0 turns automatic refresh off. Example: 30 gives an
            // Interval of 30000 ms.
            if (Globals.Timer == 0)
                return;

            // interwał timera w milisekundach
            uxDoWyslaniaTimer.Interval = 1000 * Globals.Timer;

            uxDoWyslaniaTimer.Start();
        }

        private void DoWyslaniaStopTimer()
        {
            uxDoWyslaniaTimer.Stop();
        }

        /// <summary>
        /// Obsługa timera.
        /// </summary>
        /// <param name="sender">Wskaźnik do obiektu wysyłającego komunikat.</param>
        /// <param name="e">Dodatkowe informacje, opisujące zdarzenie.</param>
        private void uxDoWyslaniaTimer_Tick(object sender, EventArgs e)
        {
            // Each tick rescans with conversion, so new EDK files are converted only by the timer
            // and the first load, not by manual refreshes or filter changes.
            DoWyslaniaLadujDane(true);
        }

        private void uxDoWyslaniaTimerStartButton_Click(object sender, EventArgs e)
        {
            // Starting is a no-op when the timer already runs. This and the stop method are called
            // directly with null arguments throughout the class.
            if (uxDoWyslaniaTimer.Enabled)
                return;

            DoWyslaniaStartTimer();
        }

        private void uxDoWyslaniaTimerStopButton_Click(object sender, EventArgs e)
        {
            // Stopping is a no-op when the timer is already stopped.
            if (!uxDoWyslaniaTimer.Enabled)
                return;

            DoWyslaniaStopTimer();
        }

        private void DoWyslaniaSaveTimerEnabledBeforeAction()
        {
            // Overwrites the remembered state with the timer's current state and stops the timer
            // if it runs. Used when a filter control gains focus.
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction)
                uxDoWyslaniaTimerStopButton_Click(null, null);
        }

        private void DoWyslaniaRestoreTimerEnabledBeforeAction()
        {
            // Restarts the timer only if it was running at the last save; the flag itself is left
            // as it is.
            if (doWyslaniaTimerEnabledBeforeAction)
                uxDoWyslaniaTimerStartButton_Click(null, null);
        }

        #endregion

        #region Wysłane - oczekujące

        #region TreeView event handlers

        private string WyslaneTreeViewGetItemText()
        {
            // Returns empty text when no node is selected, so Ctrl+C then copies an empty string.
            if (uxWyslaneTreeView.SelectedNode == null)
                return string.Empty;

            return uxWyslaneTreeView.SelectedNode.Text;
        }

        private string WyslaneLogTreeViewGetItemText()
        {
            if (uxWyslaneLogTreeView.SelectedNode == null)
                return string.Empty;

            return uxWyslaneLogTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// Enables preview, delete and UPO fetch only while the sent tree has top-level nodes.
        /// </summary>
        private void uxWyslaneTreeView_NodesChanged(object sender, EventArgs e)
        {
            bool noItems = uxWyslaneTreeView.Nodes.Count == 0;
            uxWyslanePodgladButton.Enabled = !noItems;
            uxWyslaneUsunPlikiButton.Enabled = !noItems;
            uxWyslanePobierzUPOButton.Enabled = !noItems;
        }

        /// <summary>
        /// Keeps each declaration's flag and the parent and subnode check boxes in step through
        /// Node_AfterCheck.
        /// </summary>
        private void uxWyslaneTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            Node_AfterCheck(e.Node);
        }

        #endregion

        private void uxWyslaneFltTypyDeklaracjiComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Same filter handling as on the first tab, but it reloads the sent tree.
            wyslaneFltTypDekl = TypDeklaracjiUtils.Symbol2Typ(uxWyslaneFltTypyDeklaracjiComboBox.SelectedItem.ToString());
            WyslaneLadujDane();
        }

        private void uxWyslaneFltRokNumericUpDown_TextChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Same year-field rules as on the first tab: a lone "1" becomes the current year, and
            // a reload happens only for an empty field or at least four characters.
            const int numNoOfChars = 4;

            if (uxWyslaneFltRokNumericUpDown.Text == "1")
                uxWyslaneFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();

            // wyszukiwanie od razu po wpisaniu czwartej cyfry
            if (!(uxWyslaneFltRokNumericUpDown.Text == String.Empty || uxWyslaneFltRokNumericUpDown.Text.Length >= numNoOfChars))
                return;

            // po usunięciu ostatniej cyfry
            if (uxWyslaneFltRokNumericUpDown.Text == string.Empty)
                this.wyslaneFltRok = 0;
            else
            {
                int i;
                if (Int32.TryParse(uxWyslaneFltRokNumericUpDown.Text, out i))
                    this.wyslaneFltRok = Convert.ToInt32(uxWyslaneFltRokNumericUpDown.Text);
                else
                    return;
            }

            WyslaneLadujDane();

            this.uxWyslaneFltRokNumericUpDown.Focus();
        }

        private void uxWyslaneOdswiezButton_Click(object sender, EventArgs e)
        {
            WyslaneLadujDane();
        }

        private void uxWyslanePodgladButton_Click(object sender, EventArgs e)
        {
            WyslanePodglad();
        }

        private void uxWyslanePobierzUPOButton_Click(object sender, EventArgs e)
        {
            WyslanePobierzUPO();
        }

        private void uxWyslaneUsunPlikiButton_Click(object sender, EventArgs e)
        {
            WyslaneUsunPliki();
        }

        private void uxWyslaneCzyscLogaButton_Click(object sender, EventArgs e)
        {
            // Clears the sent tab's log tree only.
            uxWyslaneLogTreeView.Nodes.Clear();
        }

        #endregion

        #region UPOBledy

        #region TreeView event handlers

        private string UPOBledyTreeViewGetItemText()
        {
            if (uxUPOBledyTreeView.SelectedNode == null)
                return string.Empty;

            return uxUPOBledyTreeView.SelectedNode.Text;
        }

        private string UPOBledyLogTreeViewGetItemText()
        {
            if (uxUPOBledyLogTreeView.SelectedNode == null)
                return string.Empty;

            return uxUPOBledyLogTreeView.SelectedNode.Text;
        }

        /// <summary>
        /// Enables preview, delete and move-back only while the UPO error tree has entries.
        /// </summary>
        private void uxUPOBledyTreeView_NodesChanged(object sender, EventArgs e)
        {
            bool noItems = uxUPOBledyTreeView.Nodes.Count == 0;
            uxUPOBledyPodgladButton.Enabled = !noItems;
            uxUPOBledyUsunPlikiButton.Enabled = !noItems;
            uxUPOBledyCofnijDoOczekujacychButton.Enabled = !noItems;
        }

        private void uxUPOBledyTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            Node_AfterCheck(e.Node);
        }

        #endregion

        private void uxUPOBledyFltTypyDeklaracjiComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Same filter handling, reloading the UPO error tree.
            upoBledyFltTypDekl = TypDeklaracjiUtils.Symbol2Typ(uxUPOBledyFltTypyDeklaracjiComboBox.SelectedItem.ToString());
            UPOBledyLadujDane();
        }

        private void uxUPOBledyFltRokNumericUpDown_TextChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Same year-field rules as on the other tabs.
            const int numNoOfChars = 4;

            if (uxUPOBledyFltRokNumericUpDown.Text == "1")
                uxUPOBledyFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();

            // wyszukiwanie od razu po wpisaniu czwartej cyfry
            if (!(uxUPOBledyFltRokNumericUpDown.Text == String.Empty || uxUPOBledyFltRokNumericUpDown.Text.Length >= numNoOfChars))
                return;

            // po usunięciu ostatniej cyfry
            if (uxUPOBledyFltRokNumericUpDown.Text == string.Empty)
                this.upoBledyFltRok = 0;
            else
            {
                int i;
                if (Int32.TryParse(uxUPOBledyFltRokNumericUpDown.Text, out i))
                    this.upoBledyFltRok = Convert.ToInt32(uxUPOBledyFltRokNumericUpDown.Text);
                else
                    return;
            }

            UPOBledyLadujDane();

            this.uxUPOBledyFltRokNumericUpDown.Focus();
        }

        private void uxUPOBledyOdswiezButton_Click(object sender, EventArgs e)
        {
            UPOBledyLadujDane();
        }

        private void uxUPOBledyPodgladButton_Click(object sender, EventArgs e)
        {
            UPOBledyPodglad();
        }

        private void uxUPOBledyUsunPlikiButton_Click(object sender, EventArgs e)
        {
            UPOBledyUsunPliki();
        }

        private void uxUPOBledyCofnijDoOczekujacychButton_Click(object sender, EventArgs e)
        {
            UPOBledyCofnij();
        }

        private void uxUPOBledyCzyscLogaButton_Click(object sender, EventArgs e)
        {
            uxUPOBledyLogTreeView.Nodes.Clear();
        }

        #endregion

        #region UPOOK

        #region TreeView event handlers

        private string UPOOKTreeViewGetItemText()
        {
            if (uxUPOOKTreeView.SelectedNode == null)
                return string.Empty;

            return uxUPOOKTreeView.SelectedNode.Text;
        }

        private string UPOOKLogTreeViewGetItemText()
        {
            if (uxUPOOKLogTreeView.SelectedNode == null)
                return string.Empty;

            return uxUPOOKLogTreeView.SelectedNode.Text;
        }

        private void uxUPOOKTreeView_NodesChanged(object sender, EventArgs e)
        {
            // Enables preview, archive and print only while the UPO OK tree has entries.
            bool noItems = uxUPOOKTreeView.Nodes.Count == 0;
            uxUPOOKPodgladButton.Enabled = !noItems;
            uxUPOOKPrzeniesDoArchiwumButton.Enabled = !noItems;
            uxUPOOKDrukujButton.Enabled = !noItems;
        }

        private void uxUPOOKTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            Node_AfterCheck(e.Node);
        }

        #endregion

        private void uxUPOOKFltTypyDeklaracjiComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Same filter handling, reloading the UPO OK tree.
            upoOKFltTypDekl = TypDeklaracjiUtils.Symbol2Typ(uxUPOOKFltTypyDeklaracjiComboBox.SelectedItem.ToString());
            UPOOKLadujDane();
        }

        private void uxUPOOKFltRokNumericUpDown_TextChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Same year-field rules as on the other tabs.
            const int numNoOfChars = 4;

            if (uxUPOOKFltRokNumericUpDown.Text == "1")
                uxUPOOKFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();

            // wyszukiwanie od razu po wpisaniu czwartej cyfry
            if (!(uxUPOOKFltRokNumericUpDown.Text == String.Empty || uxUPOOKFltRokNumericUpDown.Text.Length >= numNoOfChars))
                return;

            // po usunięciu ostatniej cyfry
            if (uxUPOOKFltRokNumericUpDown.Text == string.Empty)
                this.upoOKFltRok = 0;
            else
            {
                int i;
                if (Int32.TryParse(uxUPOOKFltRokNumericUpDown.Text, out i))
                    this.upoOKFltRok = Convert.ToInt32(uxUPOOKFltRokNumericUpDown.Text);
                else
                    return;
            }

            UPOOKLadujDane();

            this.uxUPOOKFltRokNumericUpDown.Focus();
        }

        private void uxUPOOKOdswiezButton_Click(object sender, EventArgs e)
        {
            UPOOKLadujDane();
        }

        private void uxUPOOKPodgladButton_Click(object sender, EventArgs e)
        {
            UPOOKPodglad();
        }

        private void uxUPOOKDrukujButton_Click(object sender, EventArgs e)
        {
            UPOOKDrukuj();
        }

        private void uxUPOOKPrzeniesDoArchiwumButton_Click(object sender, EventArgs e)
        {
            UPOOKPrzeniesDoArchiwum();
        }

        #endregion

        #region UPOArc (archiwum)

        #region TreeView event handlers

        private string UPOArcTreeViewGetItemText()
        {
            if (uxUPOArcTreeView.SelectedNode == null)
                return string.Empty;

            return uxUPOArcTreeView.SelectedNode.Text;
        }

        private string UPOArcLogTreeViewGetItemText()
        {
            if (uxUPOArcLogTreeView.SelectedNode == null)
                return string.Empty;

            return uxUPOArcLogTreeView.SelectedNode.Text;
        }

        private void uxUPOArcTreeView_NodesChanged(object sender, EventArgs e)
        {
            // Enables preview and print only while the archive tree has entries; this tab has no
            // delete or move button.
            bool noItems = uxUPOArcTreeView.Nodes.Count == 0;
            uxUPOArcPodgladButton.Enabled = !noItems;
            uxUPOArcDrukujButton.Enabled = !noItems;
        }

        private void uxUPOArcTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            Node_AfterCheck(e.Node);
        }

        #endregion

        private void uxUPOArcFltTypyDeklaracjiComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Same filter handling, reloading the archive tree.
            upoArcFltTypDekl = TypDeklaracjiUtils.Symbol2Typ(uxUPOArcFltTypyDeklaracjiComboBox.SelectedItem.ToString());
            UPOArcLadujDane();
        }

        private void uxUPOArcFltRokNumericUpDown_TextChanged(object sender, EventArgs e)
        {
            // ignorowanie, jak otwierane jest okno krótkiego listu
            if (this.openingWindow)
                return;

            // Same year-field rules as on the other tabs.
            const int numNoOfChars = 4;

            if (uxUPOArcFltRokNumericUpDown.Text == "1")
                uxUPOArcFltRokNumericUpDown.Text = DateTime.Today.Year.ToString();

            // wyszukiwanie od razu po wpisaniu czwartej cyfry
            if (!(uxUPOArcFltRokNumericUpDown.Text == String.Empty || uxUPOArcFltRokNumericUpDown.Text.Length >= numNoOfChars))
                return;

            // po usunięciu ostatniej cyfry
            if (uxUPOArcFltRokNumericUpDown.Text == string.Empty)
                this.upoArcFltRok = 0;
            else
            {
                int i;
                if (Int32.TryParse(uxUPOArcFltRokNumericUpDown.Text, out i))
                    this.upoArcFltRok = Convert.ToInt32(uxUPOArcFltRokNumericUpDown.Text);
                else
                    return;
            }

            UPOArcLadujDane();

            this.uxUPOArcFltRokNumericUpDown.Focus();
        }

        private void uxUPOArcOdswiezButton_Click(object sender, EventArgs e)
        {
            UPOArcLadujDane();
        }

        private void uxUPOArcPodgladButton_Click(object sender, EventArgs e)
        {
            UPOArcPodglad();
        }

        private void uxUPOArcDrukujButton_Click(object sender, EventArgs e)
        {
            UPOArcDrukuj();
        }

        #endregion
        #endregion

        /// <summary>
        /// Collects the declarations to act on from a tree's top-level nodes. Checked top nodes are
        /// taken first. With _checkUPOSubnodes set, every top node is examined, and an unchecked
        /// one can still qualify through a checked subnode labelled UPO.
        /// </summary>
        private List<PlikDeklaracji> TreeViewGetCheckedOrSelectedItems(TreeView _treeView, bool _checkUPOSubnodes, bool _showErr)
        {
            List<PlikDeklaracji> retList = new List<PlikDeklaracji>();

            bool itemAdded = false;
            foreach (TreeNode treeNode in _treeView.Nodes)
            {
                if (treeNode.Checked || _checkUPOSubnodes)
                {
                    // W przypadku drukowania UPO, regułą jest drukowanie wszzystkich zaznaczonych węzłów, ale w przypadku zaznaczenia podwęzła UPO, 
                    // drukowany jest plik XML UPO dla tego węzła.

                    PlikDeklaracji pd = null;
                    if (treeNode.Checked)
                        pd = treeNode.Tag as PlikDeklaracji;
                    else if (_checkUPOSubnodes)
                    {
                        foreach (TreeNode tn in treeNode.Nodes)
                        {
                            if (tn.Checked && tn.Text == @"UPO")
                            {
                                pd = treeNode.Parent.Tag as PlikDeklaracji;
                                break;
                            }
                        }
                    }
                    if (pd != null)
                    {
                        retList.Add(pd);
                        itemAdded = true;
                    }
                }
            }

            // With nothing checked, the selected node is used instead. A top node gives its own
            // declaration. When _checkUPOSubnodes is set and the selected subnode is labelled UPO,
            // the declaration of its parent is used. A selected subnode with any other label gives
            // nothing.
            if (false == itemAdded && _treeView.SelectedNode != null)
            {
                PlikDeklaracji pd = _treeView.SelectedNode.Tag as PlikDeklaracji;
                if (pd != null)
                {
                    retList.Add(pd);
                    itemAdded = true;
                }
                else
                {
                    if (_checkUPOSubnodes && _treeView.SelectedNode.Text == @"UPO")
                    {
                        pd = _treeView.SelectedNode.Parent.Tag as PlikDeklaracji;
                        retList.Add(pd);
                        itemAdded = true;
                    }
                }
            }

            // The error box appears only when _showErr is set and nothing was found. Callers test
            // the returned list's Count before acting.
            if (_showErr && false == itemAdded)
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return retList;
        }

        /// <summary>
        /// Previews the selected node's file: the declaration XML for a top node, or the path
        /// string in a subnode's Tag, such as the reference, error or UPO XML. A node with no
        /// usable path does nothing; no selection shows an error.
        /// </summary>
        private void ViewNodeFile(TreeView _treeView, TreeView _logTreeView)
        {
            if (_treeView.SelectedNode != null)
            {
                string fSpec = string.Empty;
                PlikDeklaracji pd= _treeView.SelectedNode.Tag as PlikDeklaracji;
                if (pd != null)
                    fSpec = pd.xmlFSpec;
                else
                    fSpec = _treeView.SelectedNode.Tag as string;
                
                if (!string.IsNullOrEmpty(fSpec))
                    Utils.ViewFile(fSpec, false);
            }
            else
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Search for the tree tabs, indices 1 to 4. The first tab has its own list-box search, so
        /// index 0 leaves treeView null and returns.
        /// </summary>
        private void TreeViewSzukaj(int _dir)
        {
            TreeView treeView = null;
            switch (uxTabControl.SelectedIndex)
            {
                case 1: // Wysłane 
                    treeView = uxWyslaneTreeView;
                    break;
                case 2: // UPO błędy
                    treeView = uxUPOBledyTreeView;
                    break;
                case 3: // UPO
                    treeView = uxUPOOKTreeView;
                    break;
                case 4: // UPO w archiwum
                    treeView = uxUPOArcTreeView;
                    break;
            }
            if (treeView == null)
                return;

            if (treeView.Nodes.Count == 0)
            {
                MessageBox.Show("Szukany tekst nie został odnaleziony.", "Szukanie tekstu");
                return;
            }

            // weżeł od którego rozpocząć szukanie
            int selNdx = -1;
            // The start index comes from the selected top-level node and the direction: -1 steps
            // back, 0 stays, 1 steps forward. If no top node is selected, because a subnode or
            // nothing is selected, selNdx stays -1.
            int ndx = 0;
            foreach (TreeNode tn in treeView.Nodes)
            {
                if (tn == treeView.SelectedNode)
                {
                    if (_dir == -1)
                        selNdx = ndx - 1;
                    else if (_dir == 0)
                        selNdx = ndx;
                    else if (_dir == 1)
                        selNdx = ndx + 1;
                    break;
                }
                ndx++;
            }

            // szukanie
            bool wantSearchFromStart = TreeViewSzukajOd(treeView, selNdx, _dir == -1);
            // On a miss, the search offers to wrap around from the far end, unless it started at
            // index 0. Example: five nodes with node 2 selected; Ctrl+N searches nodes 3 and 4;
            // after a miss and OK it searches 0 to 4.
            if (false == wantSearchFromStart)
            {
                if (selNdx == 0)
                {
                    MessageBox.Show("Szukany tekst nie został odnaleziony.", "Szukanie tekstu");
                    return;
                }
                else if (MessageBox.Show(string.Format("Szukany tekst nie został odnaleziony.\r\nCzy rozpocząć poszukiwanie od {0} listy?", 
                                _dir == -1 ? "końca" : "początku"), 
                            "Szukanie tekstu", 
                            MessageBoxButtons.OKCancel) == DialogResult.OK)
                        wantSearchFromStart = TreeViewSzukajOd(treeView, _dir == -1 ? treeView.Nodes.Count - 1 : 0, _dir == -1);
            }
        }

        /// <summary>
        /// Matches the tab's stored search text against each top node's xmlFName, not against the
        /// node text. Case is ignored by upper-casing both. The first hit in the given direction
        /// becomes the selected node. Returns false when there is no text or no hit.
        /// </summary>
        private bool TreeViewSzukajOd(TreeView _treeView, int _selNdx, bool _backward)
        {
            string szukajTekstu = string.Empty;
            switch (uxTabControl.SelectedIndex)
            {
                case 1: // Wysłane 
                    szukajTekstu = this.szukajTekstuWyslane;
                    break;
                case 2: // UPO błędy
                    szukajTekstu = this.szukajTekstuUPOBledy;
                    break;
                case 3: // UPO
                    szukajTekstu = this.szukajTekstuUPOOK;
                    break;
                case 4: // UPO w archiwum
                    szukajTekstu = this.szukajTekstuUPOArc;
                    break;
            }
            if (string.IsNullOrEmpty(szukajTekstu))
                return false;

            string txt = szukajTekstu.ToUpper();

            bool foundNode = false;
            if (!_backward)
            {
                // A forward scan turns a start of -1 into 0.
                for (int i = Math.Max(_selNdx, 0); i < _treeView.Nodes.Count; i++)
                {
                    PlikDeklaracji pd = _treeView.Nodes[i].Tag as PlikDeklaracji;
                    if (pd.xmlFName.ToUpper().Contains(txt))
                    {
                        _treeView.SelectedNode = _treeView.Nodes[i];
                        foundNode = true;
                        break;
                    }
                }
            }
            else
            {
                // A backward scan runs from _selNdx down to 0; with a start below 0 the loop does
                // not run and nothing is found.
                for (int i = _selNdx; i >= 0; i--)
                {
                    PlikDeklaracji pd = _treeView.Nodes[i].Tag as PlikDeklaracji;
                    if (pd.xmlFName.ToUpper().Contains(txt))
                    {
                        _treeView.SelectedNode = _treeView.Nodes[i];
                        foundNode = true;
                        break;
                    }
                }
            }

            return foundNode;
        }

        #region Do wysłania

        /// <summary>
        /// Szukanie plików do wysłania.
        /// </summary>
        private void DoWyslaniaLadujDane(bool _konwertuj)
        {
            // Nothing is scanned until a company has been chosen.
            if (!Globals.zalogowany)
                return;

            if (doWyslaniaLoadingData)
                return;

            // Focus goes back to the list afterwards only if the list or the refresh button had
            // it, so a timer tick does not take focus from other controls.
            bool focus = uxDoWyslaniaListBox.Focused || uxDoWyslaniaOdswiezButton.Focused;

            try
            {
                doWyslaniaLoadingData = true;

                // The count label restarts at zero and is repainted at once, and again after each
                // added file. The scan runs on the UI thread, and without Refresh only the final
                // number would be drawn.
                uxDoWyslaniaIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxDoWyslaniaIloscLabel.Refresh();

                // The selected item is remembered and found again with TenSamPlik after the list
                // is rebuilt.
                PlikDeklaracji selectedPlikDeklaracji = null;
                if (uxDoWyslaniaListBox.SelectedItem != null)
                    selectedPlikDeklaracji = uxDoWyslaniaListBox.SelectedItem as PlikDeklaracji;

                List<PlikDeklaracji> lPlikDeklaracji = new List<PlikDeklaracji>();
                // Files are read straight from the company folder under the working directory. A
                // missing folder throws, and the error is logged in the catch below.
                string dir = Environment.CurrentDirectory + @"\" + Globals.Firma;
                string[] files = Directory.GetFiles(dir);
                foreach (string f in files)
                {
                    // Only .EDK and .XML files count; the extension is compared upper-cased.
                    string ext = Path.GetExtension(f).ToUpper();

                    // tylko edk i xml 
                    if (ext != @".EDK" && ext != @".XML")
                        continue;

                    // jeżeli plik XML reprezentuje odpowiedź URZĘDU SKARBOWEGO na potwierdzenie złozenia pliku z korektą VAT27
                    // bo taki plik reprezentuje korektę do złozenia i nie powinien wyświtlać się na liście
                    string fName = Path.GetFileNameWithoutExtension(f).ToUpper();
                    if (ext == @".XML" && fName.Contains(@"_K2O"))
                        continue;

                    if (Path.GetExtension(f).ToUpper() == @".XML")
                    {
                        // An XML file must also pass Utils.IsDeklXMLFile, checked on its
                        // upper-cased name without extension.
                        if (!Utils.IsDeklXMLFile(fName))
                            continue;
                    }

                    bool hasError = false;
                    PlikDeklaracji pd = new PlikDeklaracji(f, StatusPliku.DoWyslania);

                    // EDK files are parsed on every scan. Conversion to XML happens only when
                    // _konwertuj is set, and a converted entry's klaFSpec is cleared so later code
                    // treats it as its XML file. Parsed but unconverted EDK entries are listed,
                    // yet sending skips them because it needs an XML file on disk.
                    if (Path.GetExtension(f).ToUpper() == @".EDK")
                    {
                        string err;
                        bool success = pd.ParseKLAFile(out err);
                        if (success)
                        {
                            if (_konwertuj)
                            {
                                if (pd.ConvertKLA2XML(out err))
                                {
                                    pd.klaFSpec = string.Empty;

                                    Utils.AddLogEntry(Utils.RichLogText(string.Format("Dodano nową deklarację {0}", pd.GetDeklFileDisplayName()), 1), uxDoWyslaniaLogTreeView, null, InfoType.Info);
                                }
                                else
                                {
                                    hasError = true;

                                    TreeNode pNode1 = Utils.AddLogEntry(Utils.RichLogText(string.Format("Nie udało się pobrać deklaracji {0}.", pd.GetDeklFileDisplayName()), 1), uxDoWyslaniaLogTreeView, null, InfoType.Error);
                                    Utils.AddLogEntry(Utils.RichLogText(err, 3), uxDoWyslaniaLogTreeView, pNode1, InfoType.Error);
                                }
                            }
                        }
                        else
                        {
                            hasError = true;

                            TreeNode pNode1 = Utils.AddLogEntry(Utils.RichLogText(string.Format("Nie udało się pobrać deklaracji {0}.", pd.GetDeklFileDisplayName()), 1), uxDoWyslaniaLogTreeView, null, InfoType.Error);
                            Utils.AddLogEntry(Utils.RichLogText(err, 3), uxDoWyslaniaLogTreeView, pNode1, InfoType.Error);
                        }

                        // A file that failed to parse or convert is moved into the errors folder
                        // next to it, with the current time appended to its name, so the next scan
                        // does not pick it up again. Colons become dots because Windows file names
                        // cannot contain them. An exception from the move ends the whole scan in
                        // the catch.
                        if (hasError && !string.IsNullOrEmpty(pd.klaFSpec))
                        {
                            string pathErr = Path.Combine(Path.GetDirectoryName(pd.klaFSpec), Globals.ERRORS_FOLDERNAME);
                            if (!Directory.Exists(pathErr))
                                Directory.CreateDirectory(pathErr);
                            string destErrFName = Path.Combine(pathErr, Path.GetFileNameWithoutExtension(pd.klaFSpec) +
                                @" " + Utils.DT2Str(DateTime.Now, true, true, true).Replace(":", ".") + Path.GetExtension(pd.klaFSpec));
                            File.Move(pd.klaFSpec, destErrFName);
                        }
                    }
                    else if (Path.GetExtension(f).ToUpper() == @".XML")
                        pd.ParseXMLFName();

                    // Entries whose type stays Brak are never listed. The filter treats PIT4RK and
                    // PIT4RP as one group and lets VAT27 include VAT27K. Any other type must match
                    // exactly, and a Brak filter admits every type.
                    if (pd.typDeklaracji != TypDeklaracji.Brak)
                    {
                        if (doWyslaniaFltTypDekl == TypDeklaracji.PIT4RK || doWyslaniaFltTypDekl == TypDeklaracji.PIT4RP)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.PIT4RK && pd.typDeklaracji != TypDeklaracji.PIT4RP))
                                continue;
                        }
                        else if (doWyslaniaFltTypDekl == TypDeklaracji.VAT27)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.VAT27 && pd.typDeklaracji != TypDeklaracji.VAT27K))
                                continue;
                        }
                        else
                            if (doWyslaniaFltTypDekl != TypDeklaracji.Brak)
                                if (pd.typDeklaracji != doWyslaniaFltTypDekl)
                                    continue;

                        if (doWyslaniaFltRok == 0 || pd.Rok == doWyslaniaFltRok)
                        {
                            // Failed EDK entries are left out after logging; their file has
                            // already been moved away.
                            if (!hasError)
                            {
                                lPlikDeklaracji.Add(pd);

                                // The running count is shown while the scan is still going.
                                uxDoWyslaniaIloscLabel.Text = string.Format("Ilość: {0}", lPlikDeklaracji.Count);
                                uxDoWyslaniaIloscLabel.Refresh();
                            }
                        }
                    }
                }

                // Check marks survive a reload: each new entry copies Zaznaczenie from the first
                // old item that TenSamPlik reports as the same file.
                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                    foreach (PlikDeklaracji pdOld in uxDoWyslaniaListBox.Items)
                        if (pd.TenSamPlik(pdOld))
                        {
                            pd.Zaznaczenie = pdOld.Zaznaczenie;
                            break;
                        }

                // The list is rebuilt from scratch. selNdx is the index of the item just added, so
                // its check box can be set right after it.
                uxDoWyslaniaListBox.ClearItems();
                int selNdx = 0;

                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                {
                    uxDoWyslaniaListBox.AddItem(pd);
                    uxDoWyslaniaListBox.SetItemChecked(selNdx, pd.Zaznaczenie);
                    if (selectedPlikDeklaracji != null)
                        if (pd.TenSamPlik(selectedPlikDeklaracji))
                            uxDoWyslaniaListBox.SelectedItem = pd;
                    selNdx++;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged to the first tab's log. If it was thrown before the list
                // was cleared, the old list stays on screen.
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 1), uxDoWyslaniaLogTreeView, null, InfoType.Error);
            }
            finally
            {
                // The reentry guard is released and the label shows the real item count, even
                // after an error.
                doWyslaniaLoadingData = false;
                uxDoWyslaniaIloscLabel.Text = string.Format("Ilość: {0}", uxDoWyslaniaListBox.Items.Count);
            }

            // Selects the first item when the remembered selection is gone.
            if (uxDoWyslaniaListBox.SelectedItem == null && uxDoWyslaniaListBox.Items.Count > 0)
                uxDoWyslaniaListBox.SelectedItem = uxDoWyslaniaListBox.Items[0];

            if (focus)
                uxDoWyslaniaListBox.Focus();

            // Marks the tab fresh, then recomputes the unsigned-send button from the current
            // checked count. The pair of Unchecked values means no pending change.
            doWyslaniaZalegleOdswiezanie = false;

            // individualne podpisywanie
            XAbleDoWyslaniaWyslijPlikiBezPodpisywaniaButton(CheckState.Unchecked, CheckState.Unchecked);
        }

        private void DoWyslaniaZaznaczWszystkie()
        {
            // SetItemChecked goes through ItemCheck where the state changes, so each declaration's
            // flag and the unsigned-send button follow.
            for (int ndx = 0; ndx < uxDoWyslaniaListBox.Items.Count; ndx++)
                uxDoWyslaniaListBox.SetItemChecked(ndx, true);
        }

        private void DoWyslaniaOdznaczWszystkie()
        {
            for (int ndx = 0; ndx < uxDoWyslaniaListBox.Items.Count; ndx++)
                uxDoWyslaniaListBox.SetItemChecked(ndx, false);
        }

        private void DoWyslaniaSzukaj(int _dir)
        {
            // List-box search for the first tab. An empty list only reports not found.
            if (uxDoWyslaniaListBox.Items.Count == 0)
            {
                MessageBox.Show("Szukany tekst nie został odnaleziony.", "Szukanie tekstu");
                return;
            }

            // Index poczatkowy szukania
            int selNdx = uxDoWyslaniaListBox.SelectedIndex;
            // SelectedIndex is -1 with no selection. Direction 1 moves the start one item forward
            // and -1 one item back.
            if (_dir == 1)
                selNdx++;
            else if (_dir == -1)
                selNdx--;

            // szukanie
            bool wantSearchFromStart = DoWyslaniaSzukajOd(selNdx, _dir == -1);
            // As in the tree search, a miss offers to wrap from the far end unless the start index
            // was 0; then it only reports not found. Example: four items with item 1 selected;
            // Ctrl+P starts at 0, and a miss there shows the message without offering a wrap.
            if (false == wantSearchFromStart)
            {
                if (selNdx == 0)
                {
                    MessageBox.Show("Szukany tekst nie został odnaleziony.", "Szukanie tekstu");
                    return;
                }
                else if (MessageBox.Show(string.Format("Szukany tekst nie został odnaleziony.\r\nCzy rozpocząć poszukiwanie od {0} listy?",
                                _dir == -1 ? "końca" : "początku"),
                            "Szukanie tekstu",
                            MessageBoxButtons.OKCancel) == DialogResult.OK)
                    wantSearchFromStart = DoWyslaniaSzukajOd(_dir == -1 ? uxDoWyslaniaListBox.Items.Count -1 : 0, _dir == -1);
            }
        }

        /// <summary>
        /// Szukanie tekstu w nazwach plików na liście.
        /// </summary>
        private bool DoWyslaniaSzukajOd(int _selNdx, bool _backward)
        {
            // Case-insensitive substring match on xmlFName, by upper-casing both; the hit becomes
            // the selected index.
            string txt = szukajTekstuDoWyslania.ToUpper();

            bool foundItem = false;
            if (!_backward)
            {
                for (int i = _selNdx; i < uxDoWyslaniaListBox.Items.Count; i++)
                {
                    PlikDeklaracji pd = uxDoWyslaniaListBox.Items[i] as PlikDeklaracji;
                    if (pd.xmlFName.ToUpper().Contains(txt))
                    {
                        uxDoWyslaniaListBox.SelectedIndex = i;
                        foundItem = true;
                        break;
                    }
                }
            }
            else
            {
                for (int i = _selNdx; i >= 0; i--)
                {
                    PlikDeklaracji pd = uxDoWyslaniaListBox.Items[i] as PlikDeklaracji;
                    if (pd.xmlFName.ToUpper().Contains(txt))
                    {
                        uxDoWyslaniaListBox.SelectedIndex = i;
                        foundItem = true;
                        break;
                    }
                }
            }

            return foundItem;
        }

        private void DoWyslaniaPodglad()
        {
            // The timer is paused while the preview runs and restarted afterwards on both paths,
            // if it was running.
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction)
                uxDoWyslaniaTimerStopButton_Click(null, null);

            if (uxDoWyslaniaListBox.SelectedItem != null)
            {
                // Podgląd pliku

                PlikDeklaracji pd = uxDoWyslaniaListBox.SelectedItem as PlikDeklaracji;
                if (pd != null)
                {
                    // An unconverted EDK entry is shown as its EDK file; otherwise the XML is
                    // shown.
                    string fname = string.IsNullOrEmpty(pd.klaFSpec) ? pd.xmlFSpec : pd.klaFSpec;
                    Utils.ViewFile(fname, false);
                }
                if (doWyslaniaTimerEnabledBeforeAction)
                    uxDoWyslaniaTimerStartButton_Click(null, null);
            }
            else
            {
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (doWyslaniaTimerEnabledBeforeAction)
                    uxDoWyslaniaTimerStartButton_Click(null, null);
            }
        }

        private void DoWyslaniaUsunPliki()
        {
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction)
                uxDoWyslaniaTimerStopButton_Click(null, null);

            // Takes the checked items, or the selected one, that still have an EDK or XML file on
            // disk. The timer is paused through the confirmation and the deletion, and restarted
            // on every exit path.
            List<PlikDeklaracji> pdList = DoWyslaniaListBoxGetCheckedOrSelectedItems(true, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz usunąć wybrane pliki?"), 
                        string.Format("Usuwanie plików"), 
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) ==DialogResult.No)
                {
                    if (doWyslaniaTimerEnabledBeforeAction)
                        uxDoWyslaniaTimerStartButton_Click(null, null);
                    return;
                }

                // One batch log node collects the result lines of every file and turns red on any
                // failure.
                TreeNode _parentLogNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Usuwanie plików"), 1), uxDoWyslaniaLogTreeView, null, InfoType.Info);
                foreach (PlikDeklaracji pd in pdList)
                {
                    // The EDK file is deleted when it exists, otherwise the XML. File.Exists is
                    // false for the empty klaFSpec of converted entries, so those delete their
                    // XML.
                    string fSpecXML = string.Empty;
                    if (File.Exists(pd.klaFSpec))
                        fSpecXML = pd.klaFSpec;
                    else
                        fSpecXML = pd.xmlFSpec;
                    bool success = Utils.UsunPlik(fSpecXML, uxDoWyslaniaLogTreeView, _parentLogNode);
                    if (success)
                    {
                        // spróbuj także usunąć plik z korektą XML wygenerowany na podstawie pliku odebranego y URZĘDU SKARBOWEGO na potwierdzenie złozenia pliku z korektą PIT8AR
                        fSpecXML = Path.Combine(Path.GetDirectoryName(fSpecXML), 
                            Path.GetFileNameWithoutExtension(fSpecXML) + @"_K2O.XML");
                        // The companion is removed only after the main file is gone. Its path is
                        // the same folder with _K2O.XML appended to the name without extension, so
                        // A.xml gives A_K2O.XML. The batch turns red when the last deletion
                        // attempted reports failure.
                        success = Utils.UsunPlik(fSpecXML, uxDoWyslaniaLogTreeView, _parentLogNode);
                    }
                    if (!success)
                        _parentLogNode.ForeColor = Color.Red;
                }
                // The batch log node is selected so the result is visible.
                uxDoWyslaniaLogTreeView.SelectedNode = _parentLogNode;

                // The list reloads without conversion so deleted files drop out.
                DoWyslaniaLadujDane(false);

                if (doWyslaniaTimerEnabledBeforeAction)
                    uxDoWyslaniaTimerStartButton_Click(null, null);
            }
            else
            {
                MessageBox.Show("Nie wybrano żadnego pliku", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (doWyslaniaTimerEnabledBeforeAction)
                    uxDoWyslaniaTimerStartButton_Click(null, null);
            }
        }

        private void DoWyslaniaWyslijPliki(bool _podpisz)
        {
            doWyslaniaTimerEnabledBeforeAction = uxDoWyslaniaTimer.Enabled;
            if (doWyslaniaTimerEnabledBeforeAction)
                uxDoWyslaniaTimerStopButton_Click(null, null);

            // Sends the checked items, or the selected one, that have an XML file on disk;
            // unconverted EDK entries are filtered out here. _podpisz chooses signing. Without it,
            // each file asks for authorization data.
            List<PlikDeklaracji> pdList = DoWyslaniaListBoxGetCheckedOrSelectedItems(false, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz wysłać wybrane pliki?"),
                        string.Format("Wysyłanie plików".ToUpper()),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                {
                    if (doWyslaniaTimerEnabledBeforeAction)
                        uxDoWyslaniaTimerStartButton_Click(null, null);
                    return;
                }

                TreeNode _parentLogNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Wysyłanie plików"), 1), uxDoWyslaniaLogTreeView, null, InfoType.Info);

                // One RemoteOpeDekl serves the whole batch.
                RemoteOpeDekl roDekl = new RemoteOpeDekl();

                foreach (PlikDeklaracji pd in pdList)
                {
                    string fSpecXML = pd.xmlFSpec;
                    // A file that has disappeared since the list was built is skipped without a
                    // log entry.
                    if (File.Exists(pd.xmlFSpec))
                    {
                        TreeNode _thisNode = Utils.AddLogEntry(Utils.RichLogText(Path.GetFileName(fSpecXML), 2), uxDoWyslaniaLogTreeView, _parentLogNode, InfoType.Info);

                        bool authorized = false;
                        if (!_podpisz)
                        {
                            // Unsigned sending prefills the Autoryzacja dialog with data read from
                            // the XML. Cancelling logs an error, marks the batch red and skips
                            // only this file.
                            pd.LoadAutDataFromXML();
                            eDeklaracjeKlasyka.Autoryzacja aut = new eDeklaracjeKlasyka.Autoryzacja(pd.AutNIP, pd.AutImiePierwsze, pd.AutNazwisko, pd.AutDataUr);
                            if (aut.ShowDialog() != DialogResult.OK)
                            {
                                Utils.AddLogEntry("Błąd wysyłania pliku. Użytkownik zrezygnował z podania danych autoryzacyjnych.", uxDoWyslaniaLogTreeView, _thisNode, InfoType.Error);
                                _parentLogNode.ForeColor = Color.Red;
                                continue;
                            }
                            // authorized records that Authorize ran, so a later failure can undo
                            // it with DeleteAuthorizationNode.
                            pd.Authorize(aut.AutNIP, aut.AutImiePierwsze, aut.AutNazwisko, aut.AutDataUr, aut.AutKwota);
                            authorized = true;
                        }

                        // CheckXMLBeforeSending and SendFile report problems by throwing. Either
                        // one failing lands in the catch, which logs under the file's node and
                        // marks the batch red.
                        try
                        {
                            (new CheckXML()).CheckXMLBeforeSending(pd);

                            roDekl.SendFile(fSpecXML, _podpisz);
                            // A successful send marks the sent tab stale and removes the file's
                            // _K2O companion.
                            wyslaneZalegleOdswiezanie = true;
                            fSpecXML = Path.Combine(Path.GetDirectoryName(fSpecXML), Path.GetFileNameWithoutExtension(fSpecXML) + @"_K2O.XML");
                            Utils.UsunPlik(fSpecXML, uxDoWyslaniaLogTreeView, _thisNode);
                        }
                        catch (Exception ex)
                        {
                            Utils.AddLogEntry(ex.Message, uxDoWyslaniaLogTreeView, _thisNode, InfoType.Error);
                            _parentLogNode.ForeColor = Color.Red;

                            if (authorized)
                                pd.DeleteAuthorizationNode();
                        }
                    }
                }

                // The timer restarts before the list reloads without conversion.
                if (doWyslaniaTimerEnabledBeforeAction)
                    uxDoWyslaniaTimerStartButton_Click(null, null);

                DoWyslaniaLadujDane(false);
            }
            else
            {
                // Also shown when only unconverted EDK entries were chosen, because those have no
                // XML file yet.
                MessageBox.Show("Nie wybrano przekonwertowanego żadnego pliku .XML", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (doWyslaniaTimerEnabledBeforeAction)
                    uxDoWyslaniaTimerStartButton_Click(null, null);
            }
        }

        /// <summary>
        /// Checked items win; only when none is checked does the selected item count. Each
        /// candidate is kept if a requested file exists: _xml asks for xmlFSpec, _kla for klaFSpec.
        /// File.Exists returns false for an empty path, so converted entries never qualify through
        /// _kla.
        /// </summary>
        private List<PlikDeklaracji> DoWyslaniaListBoxGetCheckedOrSelectedItems(bool _kla, bool _xml)
        {
            List<PlikDeklaracji> retList = new List<PlikDeklaracji>();

            // zaznaczony jest co najmniej jeden...
            if (uxDoWyslaniaListBox.CheckedItems.Count > 0)
            {
                foreach (object o in uxDoWyslaniaListBox.CheckedItems)
                {
                    PlikDeklaracji pd = o as PlikDeklaracji;
                    if ((_xml && File.Exists(pd.xmlFSpec)) ||
                        (_kla && File.Exists(pd.klaFSpec)))
                        retList.Add(pd);
                }
            }
            else
            {
                // zaznaczony jest jeden -  ten, na którym stoi focus
                if (uxDoWyslaniaListBox.SelectedItem != null)
                {
                    PlikDeklaracji pd = uxDoWyslaniaListBox.SelectedItem as PlikDeklaracji;
                    if ((_xml && File.Exists(pd.xmlFSpec)) ||
                        (_kla && File.Exists(pd.klaFSpec)))
                        retList.Add(pd);
                }
            }

            return retList;
        }

        private void DoWyslaniaListBoxSetClipboard()
        {
            // Copies the same text the list displays for the selected item.
            Utils.SetClipboard(DoWyslaniaLisBoxFormatItemText(uxDoWyslaniaListBox.SelectedItem as PlikDeklaracji));
        }

        private void DoWyslaniaLogTreeViewSetClipboard()
        {
            Utils.SetClipboard(DoWyslaniaLogTreeViewGetItemText());
        }

        #endregion

        #region Wysłane - oczekujące

        /// <summary>
        /// Szukanie wysłanych plików.
        /// </summary>
        private void WyslaneLadujDane()
        {
            // Focus returns to the tree afterwards only if the tree or the refresh button had it.
            bool focus = uxWyslaneTreeView.Focused || uxWyslaneOdswiezButton.Focused;

            try
            {
                uxWyslaneIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxWyslaneIloscLabel.Refresh();

                PlikDeklaracji selectedPlikDeklaracji = null;
                if (uxWyslaneTreeView.SelectedNode != null)
                    selectedPlikDeklaracji = uxWyslaneTreeView.SelectedNode.Tag as PlikDeklaracji;

                List<PlikDeklaracji> lPlikDeklaracji = new List<PlikDeklaracji>();
                // Reads the sent folder inside the company folder. When that folder does not
                // exist, files stays null and the tree is simply emptied.
                string dir = Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME);
                string[] files = null;
                if (Directory.Exists(dir))
                    files = Directory.GetFiles(dir);

                if (null != files)
                    foreach (string f in files)
                    {
                        if (Path.GetExtension(f).ToUpper() != @".XML")
                            continue;
                        // nie dodawaj plików z referencjami do tej listy
                        string fName = Path.GetFileName(f).ToUpper();
                        // Reference companions (*.REF.XML) appear as subnodes of their
                        // declaration, not as entries of their own.
                        if (fName.Contains(@".REF.XML"))
                            continue;

                        if (!Utils.IsDeklXMLFile(fName))
                            continue;

                        // Status Wyslane; type and year come from the file name through
                        // ParseXMLFName.
                        PlikDeklaracji pd = new PlikDeklaracji(f, StatusPliku.Wyslane);
                        pd.ParseXMLFName();
                        // Same type and year filtering as on the first tab. There is no separate
                        // check for an undetected type here, so with no type filter such entries
                        // are listed too.
                        if (wyslaneFltTypDekl == TypDeklaracji.PIT4RK || wyslaneFltTypDekl == TypDeklaracji.PIT4RP)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.PIT4RK && pd.typDeklaracji != TypDeklaracji.PIT4RP))
                                continue;
                        }
                        else if (wyslaneFltTypDekl == TypDeklaracji.VAT27)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.VAT27 && pd.typDeklaracji != TypDeklaracji.VAT27K))
                                continue;
                        }
                        else
                            if (wyslaneFltTypDekl != TypDeklaracji.Brak)
                                if (pd.typDeklaracji != wyslaneFltTypDekl)
                                    continue;

                        if (wyslaneFltRok == 0 || pd.Rok == wyslaneFltRok)
                        {
                            lPlikDeklaracji.Add(pd);

                            uxWyslaneIloscLabel.Text = string.Format("Ilość: {0}", lPlikDeklaracji.Count);
                            uxWyslaneIloscLabel.Refresh();
                        }
                    }

                // Check marks carry over by equal xmlFName, not by TenSamPlik.
                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                    foreach (TreeNode _node in uxWyslaneTreeView.Nodes)
                    {
                        PlikDeklaracji pdOld = _node.Tag as PlikDeklaracji;
                        if (pdOld.xmlFName == pd.xmlFName)
                        {
                            pd.Zaznaczenie = pdOld.Zaznaczenie;
                            break;
                        }
                    }

                // The tree is rebuilt; each node's check box is set from the carried-over flag
                // before the node is added.
                uxWyslaneTreeView.ClearNodes();

                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                {
                    TreeNode _node = new TreeNode(pd.xmlFName);
                    _node.Tag = pd;
                    _node.Checked = pd.Zaznaczenie;
                    uxWyslaneTreeView.AddNode(_node);
                    _node.Expand();

                    if (selectedPlikDeklaracji != null)
                        if (pd.xmlFName == selectedPlikDeklaracji.xmlFName)
                            uxWyslaneTreeView.SelectedNode = _node;

                    // When the declaration has a reference number, a subnode shows it and keeps
                    // the reference XML path in its Tag for preview. Node_AfterCheck ties its
                    // check box to the parent.
                    string refNum = pd.GetRefNum();
                    if (false == string.IsNullOrEmpty(refNum))
                    {
                        TreeNode _subnode = new TreeNode("Nr ref.: " + refNum);
                        // bez checka
                        _subnode.Tag = pd.GetRefXmlSpec();
                        _subnode.Checked = false;
                        _node.Nodes.Add(_subnode);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 2), uxWyslaneLogTreeView, null, InfoType.Error);
            }
            finally
            {
                // The label and focus are restored even after an error, and the tab counts as
                // fresh afterwards either way.
                uxWyslaneIloscLabel.Text = string.Format("Ilość: {0}", uxWyslaneTreeView.Nodes.Count);

                if (focus)
                    uxWyslaneTreeView.Focus();
            }

            wyslaneZalegleOdswiezanie = false;
        }

        private void WyslaneZaznaczWszystkie()
        {
            foreach (TreeNode tn in uxWyslaneTreeView.Nodes)
                tn.Checked = true;
        }

        private void WyslaneOdznaczWszystkie()
        {
            foreach (TreeNode tn in uxWyslaneTreeView.Nodes)
                tn.Checked = false;
        }

        private void WyslaneSzukaj(int _dir)
        {
            TreeViewSzukaj(_dir);
        }

        private void WyslaneUsunPliki()
        {
            // Deletes each chosen declaration and then its reference file. The && skips the
            // reference when the declaration could not be deleted, and the batch turns red on
            // either failure. The confirmation text warns that the UPO can then no longer be
            // fetched.
            List<PlikDeklaracji> pdList = TreeViewGetCheckedOrSelectedItems(uxWyslaneTreeView, false, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Usunięcie uniemożliwi odbiór UPO.\r\nCzy jesteś pewien, że chcesz usunąć wybrane pliki?"),
                     string.Format("Usuwanie plików"),
                     MessageBoxButtons.YesNo,
                     MessageBoxIcon.Question) == DialogResult.No)
                    return;
                TreeNode _parentLogNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Usuwanie plików"), 1), uxWyslaneLogTreeView, null, InfoType.Info);
                uxWyslaneLogTreeView.SelectedNode = _parentLogNode;
                foreach (PlikDeklaracji pd in pdList)
                {
                    bool success = Utils.UsunPlik(pd.xmlFSpec, uxWyslaneLogTreeView, _parentLogNode);
                    success = success && Utils.UsunPlik(pd.GetRefXmlSpec(), uxWyslaneLogTreeView, _parentLogNode);
                    if (!success)
                        _parentLogNode.ForeColor = Color.Red;
                }
                this.WyslaneLadujDane();
            }
        }

        private void WyslanePodglad()
        {
            // Podgląd pliku
            this.ViewNodeFile(uxWyslaneTreeView, uxWyslaneLogTreeView);
        }

        private void WyslanePobierzUPO()
        {
            // Asks for the UPO of each chosen file in Tryb.deklaracje mode, using one
            // RemoteOpeDekl. A thrown error is logged under that file and marks the UPO error tab
            // stale. After the batch the sent tab reloads and the UPO OK tab is marked stale.
            List<PlikDeklaracji> pdList = TreeViewGetCheckedOrSelectedItems(uxWyslaneTreeView, false, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz odebrać UPO dla wybranych plików?"),
                        string.Format("Pobieranie UPO".ToUpper()),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                    return;
                TreeNode _parentLogNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Pobieranie UPO"), 1), uxWyslaneLogTreeView, null, InfoType.Info);

                RemoteOpeDekl roDekl = new RemoteOpeDekl();

                foreach (PlikDeklaracji pd in pdList)
                {
                    string fSpecXML = pd.xmlFSpec;
                    TreeNode _thisNode = Utils.AddLogEntry(Utils.RichLogText(Path.GetFileName(fSpecXML), 2), uxWyslaneLogTreeView, _parentLogNode, InfoType.Info);
                    try
                    {
                        roDekl.GetUPO(fSpecXML, Tryb.deklaracje);
                    }
                    catch (Exception ex)
                    {
                        Utils.AddLogEntry(ex.Message, uxWyslaneLogTreeView, _thisNode, InfoType.Error);
                        upoBledyZalegleOdswiezanie = true;
                        _parentLogNode.ForeColor = Color.Red;
                    }
                }
                this.WyslaneLadujDane();
                upoOKZalegleOdswiezanie = true;
            }
        }

        private void WyslaneTreeViewSetClipboard()
        {
            Utils.SetClipboard(WyslaneTreeViewGetItemText());
        }

        private void WyslaneLogTreeViewSetClipboard()
        {
            Utils.SetClipboard(WyslaneLogTreeViewGetItemText());
        }

        #endregion

        #region UPOBledy

        /// <summary>
        /// Szukanie plików z niepoprawnym UPO.
        /// </summary>
        private void UPOBledyLadujDane()
        {
            // Focus returns to the tree afterwards only if the tree or the refresh button had it.
            bool focus = uxUPOBledyTreeView.Focused || uxUPOBledyOdswiezButton.Focused;

            try
            {
                uxUPOBledyIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxUPOBledyIloscLabel.Refresh();

                PlikDeklaracji selectedPlikDeklaracji = null;
                if (uxUPOBledyTreeView.SelectedNode != null)
                    selectedPlikDeklaracji = uxUPOBledyTreeView.SelectedNode.Tag as PlikDeklaracji;

                List<PlikDeklaracji> lPlikDeklaracji = new List<PlikDeklaracji>();
                // Lists the UPO error folder inside the sent folder. Reference (*.REF.XML) and
                // error (*.ERR.XML) companions become subnodes, not entries.
                string dir = Path.Combine(Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME), Globals.XML_UPOERR_FOLDERNAME);
                string[] files = null;

                if (Directory.Exists(dir))
                    files = Directory.GetFiles(dir);

                if (null != files)
                    foreach (string f in files)
                    {
                        if (Path.GetExtension(f).ToUpper() != @".XML")
                            continue;
                        // nie dodawaj plików z referencjami do tej listy
                        string fName = Path.GetFileName(f).ToUpper();
                        if (fName.Contains(@".REF.XML"))
                            continue;
                        // nie dodawaj plików z błędami  do tej listy
                        if (fName.Contains(@".ERR.XML"))
                            continue;

                        if (!Utils.IsDeklXMLFile(fName))
                            continue;

                        PlikDeklaracji pd = new PlikDeklaracji(f, StatusPliku.UPOBlad);
                        pd.ParseXMLFName();
                        // Same type and year filtering as on the sent tab.
                        if (upoBledyFltTypDekl == TypDeklaracji.PIT4RK || upoBledyFltTypDekl == TypDeklaracji.PIT4RP)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.PIT4RK && pd.typDeklaracji != TypDeklaracji.PIT4RP))
                                continue;
                        }
                        else if (upoBledyFltTypDekl == TypDeklaracji.VAT27)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.VAT27 && pd.typDeklaracji != TypDeklaracji.VAT27K))
                                continue;
                        }
                        else
                            if (upoBledyFltTypDekl != TypDeklaracji.Brak)
                                if (pd.typDeklaracji != upoBledyFltTypDekl)
                                    continue;

                        if (upoBledyFltRok == 0 || pd.Rok == upoBledyFltRok)
                        {
                            lPlikDeklaracji.Add(pd);

                            uxUPOBledyIloscLabel.Text = string.Format("Ilość: {0}", lPlikDeklaracji.Count);
                            uxUPOBledyIloscLabel.Refresh();
                        }
                    }

                // Check marks carry over by equal xmlFName.
                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                    foreach (TreeNode _node in uxUPOBledyTreeView.Nodes)
                    {
                        PlikDeklaracji pdOld = _node.Tag as PlikDeklaracji;
                        if (pdOld.xmlFName == pd.xmlFName)
                        {
                            pd.Zaznaczenie = pdOld.Zaznaczenie;
                            break;
                        }
                    }

                uxUPOBledyTreeView.ClearNodes();

                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                {
                    TreeNode _node = new TreeNode(pd.xmlFName);
                    _node.Tag = pd;
                    _node.Checked = pd.Zaznaczenie;
                    uxUPOBledyTreeView.AddNode(_node);
                    _node.Expand();
                    // Entries on this tab are drawn in red.
                    _node.ForeColor = System.Drawing.Color.Red;

                    if (selectedPlikDeklaracji != null)
                        if (pd.xmlFName == selectedPlikDeklaracji.xmlFName)
                            uxUPOBledyTreeView.SelectedNode = _node;

                    // The reference subnode holds the reference XML path for preview.
                    string errRefNum = pd.GetRefNum();
                    if (false == string.IsNullOrEmpty(errRefNum))
                    {
                        TreeNode _subnode1 = new TreeNode("Nr ref.: " + errRefNum);
                        // bez checka
                        _subnode1.Checked = false;
                        _subnode1.Tag = pd.GetRefXmlSpec();
                        _node.Nodes.Add(_subnode1);
                    }

                    // A second, red subnode shows the UPO error text from GetUPOErrMsg and holds
                    // the error XML path in its Tag for preview.
                    string errStr = pd.GetUPOErrMsg();
                    if (false == string.IsNullOrEmpty(errStr))
                    {
                        TreeNode _subnode2 = new TreeNode("Błąd: " + errStr);
                        _subnode2.Checked = false;
                        _subnode2.ForeColor = System.Drawing.Color.Red;
                        _subnode2.Tag = pd.GetUPOErrXmlSpec();
                        _node.Nodes.Add(_subnode2);
                        _node.Expand();
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 2), uxUPOBledyLogTreeView, null, InfoType.Error);
            }
            finally
            {
                // The label and focus are restored even after an error.
                uxUPOBledyIloscLabel.Text = string.Format("Ilość: {0}", uxUPOBledyTreeView.Nodes.Count);

                if (focus)
                    uxUPOBledyTreeView.Focus();
            }

            upoBledyZalegleOdswiezanie = false;
        }

        private void UPOBledyZaznaczWszystkie()
        {
            foreach (TreeNode tn in uxUPOBledyTreeView.Nodes)
                tn.Checked = true;
        }

        private void UPOBledyOdznaczWszystkie()
        {
            foreach (TreeNode tn in uxUPOBledyTreeView.Nodes)
                tn.Checked = false;
        }

        private void UPOBledySzukaj(int _dir)
        {
            TreeViewSzukaj(_dir);
        }

        private void UPOBledyPodglad()
        {
            // Podgląd pliku
            this.ViewNodeFile(uxUPOBledyTreeView, uxUPOBledyLogTreeView);
        }

        private void UPOBledyUsunPliki()
        {
            // Deletes the declaration, then its reference file, then its error file. Each step
            // runs only if the previous one succeeded, and any failure turns the batch red.
            List<PlikDeklaracji> pdList = TreeViewGetCheckedOrSelectedItems(uxUPOBledyTreeView, false, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz usunąć wybrane pliki?"),
                     string.Format("Usuwanie plików"),
                     MessageBoxButtons.YesNo,
                     MessageBoxIcon.Question) == DialogResult.No)
                    return;
                TreeNode _parentLogNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Usuwanie plików"), 1), uxUPOBledyLogTreeView, null, InfoType.Info);
                foreach (PlikDeklaracji pd in pdList)
                {
                    string fSpecXML = pd.xmlFSpec;
                    bool success = Utils.UsunPlik(pd.xmlFSpec, uxUPOBledyLogTreeView, _parentLogNode);
                    success = success && Utils.UsunPlik(pd.GetRefXmlSpec(), uxUPOBledyLogTreeView, _parentLogNode);
                    success = success && Utils.UsunPlik(pd.GetUPOErrXmlSpec(), uxUPOBledyLogTreeView, _parentLogNode);
                    if (!success)
                        _parentLogNode.ForeColor = Color.Red;
                }
                this.UPOBledyLadujDane();
            }
        }


        private void UPOBledyCofnij()
        {
            // Moves each chosen file back through CofnijDoWyslanychOczekujacych. A failure is
            // logged under the file's node, and counted only when that node exists. The sent tab
            // is marked stale only when the whole batch succeeded; the error tree reloads either
            // way.
            List<PlikDeklaracji> pdList = TreeViewGetCheckedOrSelectedItems(uxUPOBledyTreeView, false, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz cofnąć zaznaczone pliki do wysłanych - oczekujących?"),
                     string.Format("Cofanie zaznaczonych plików do wysłanych - oczekujących"),
                     MessageBoxButtons.YesNo,
                     MessageBoxIcon.Question) == DialogResult.No)
                    return;
                TreeNode _parentLogNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Cofanie zaznaczonych plików do wysłanych - oczekujących"), 1), uxUPOBledyLogTreeView, null, InfoType.Info);

                bool hasError = false;

                foreach (PlikDeklaracji pd in pdList)
                {
                    string fSpecXML = pd.xmlFSpec;
                    TreeNode _thisNode = Utils.AddLogEntry(pd.xmlFName, uxUPOBledyLogTreeView, _parentLogNode, InfoType.Info);
                    try
                    {
                        pd.CofnijDoWyslanychOczekujacych();
                    }
                    catch (Exception ex)
                    {
                        if (_thisNode != null)
                        {
                            Utils.AddLogEntry("Błąd cofania pliku: " + ex.Message, uxUPOBledyLogTreeView, _thisNode, InfoType.Error);
                            hasError = true;
                        }
                    }
                }

                if (hasError)
                    _parentLogNode.ForeColor = Color.Red;
                else
                    wyslaneZalegleOdswiezanie = true;

                this.UPOBledyLadujDane();
            }
        }

        private void UPOBledyTreeViewSetClipboard()
        {
            Utils.SetClipboard(UPOBledyTreeViewGetItemText());
        }

        private void UPOBledyLogTreeViewSetClipboard()
        {
            Utils.SetClipboard(UPOBledyLogTreeViewGetItemText());
        }

        #endregion

        #region UPOOK

        /// <summary>
        /// Szukanie plików z poprawnym UPO.
        /// </summary>
        private void UPOOKLadujDane()
        {
            // Focus returns to the tree afterwards only if the tree or the refresh button had it.
            bool focus = uxUPOOKTreeView.Focused || uxUPOOKOdswiezButton.Focused;

            try
            {
                uxUPOOKIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxUPOOKIloscLabel.Refresh();

                PlikDeklaracji selectedPlikDeklaracji = null;
                if (uxUPOOKTreeView.SelectedNode != null)
                    selectedPlikDeklaracji = uxUPOOKTreeView.SelectedNode.Tag as PlikDeklaracji;

                List<PlikDeklaracji> lPlikDeklaracji = new List<PlikDeklaracji>();
                // Lists the UPO OK folder inside the sent folder. *.REF.XML and *.UPO.XML
                // companions become subnodes, not entries.
                string dir = Path.Combine(Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME), Globals.XML_UPOOK_FOLDERNAME);
                string[] files = null;
                if (Directory.Exists(dir))
                    files = Directory.GetFiles(dir);

                if (null != files)
                    foreach (string f in files)
                    {
                        if (Path.GetExtension(f).ToUpper() != @".XML")
                            continue;
                        // nie dodawaj plików z referencjami do tej listy
                        string fName = Path.GetFileName(f).ToUpper();
                        if (fName.Contains(@".REF.XML"))
                            continue;
                        // nie dodawaj plików z UPO do tej listy
                        if (fName.Contains(@".UPO.XML"))
                            continue;

                        if (!Utils.IsDeklXMLFile(fName))
                            continue;

                        PlikDeklaracji pd = new PlikDeklaracji(f, StatusPliku.UPOOK);
                        pd.ParseXMLFName();
                        // Same type and year filtering as on the sent tab.
                        if (upoOKFltTypDekl == TypDeklaracji.PIT4RK || upoOKFltTypDekl == TypDeklaracji.PIT4RP)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.PIT4RK && pd.typDeklaracji != TypDeklaracji.PIT4RP))
                                continue;
                        }
                        else if (upoOKFltTypDekl == TypDeklaracji.VAT27)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.VAT27 && pd.typDeklaracji != TypDeklaracji.VAT27K))
                                continue;
                        }
                        else
                            if (upoOKFltTypDekl != TypDeklaracji.Brak)
                                if (pd.typDeklaracji != upoOKFltTypDekl)
                                    continue;

                        if (upoOKFltRok == 0 || pd.Rok == upoOKFltRok)
                        {
                            lPlikDeklaracji.Add(pd);

                            uxUPOOKIloscLabel.Text = string.Format("Ilość: {0}", lPlikDeklaracji.Count);
                            uxUPOOKIloscLabel.Refresh();
                        }
                    }

                // Check marks carry over by equal xmlFName.
                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                    foreach (TreeNode _node in uxUPOOKTreeView.Nodes)
                    {
                        PlikDeklaracji pdOld = _node.Tag as PlikDeklaracji;
                        if (pdOld.xmlFName == pd.xmlFName)
                        {
                            pd.Zaznaczenie = pdOld.Zaznaczenie;
                            break;
                        }
                    }

                uxUPOOKTreeView.ClearNodes();

                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                {
                    TreeNode _node = new TreeNode(pd.xmlFName);
                    _node.Tag = pd;
                    _node.Checked = pd.Zaznaczenie;
                    uxUPOOKTreeView.AddNode(_node);
                    _node.Expand();
                    // Entries on this tab are drawn in green.
                    _node.ForeColor = System.Drawing.Color.Green;

                    if (selectedPlikDeklaracji != null)
                        if (pd.xmlFName == selectedPlikDeklaracji.xmlFName)
                            uxUPOOKTreeView.SelectedNode = _node;

                    string errRefNum = pd.GetRefNum();
                    if (false == string.IsNullOrEmpty(errRefNum))
                    {
                        TreeNode _subnode1 = new TreeNode("Nr ref.: " + errRefNum);
                        // bez checka
                        _subnode1.Checked = false;
                        _subnode1.Tag = pd.GetRefXmlSpec();
                        _node.Nodes.Add(_subnode1);
                    }

                    // The second subnode shows GetUPOText in green and holds the UPO XML path,
                    // which ViewNodeFile opens.
                    string errStr = pd.GetUPOText();
                    if (false == string.IsNullOrEmpty(errStr))
                    {
                        TreeNode _subnode2 = new TreeNode(errStr);
                        _subnode2.Checked = false;
                        _subnode2.Tag = pd.GetUPOOKXmlSpec();
                        _subnode2.ForeColor = System.Drawing.Color.Green;
                        _node.Nodes.Add(_subnode2);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 1), uxUPOOKLogTreeView, null, InfoType.Error);
            }
            finally
            {
                // The label and focus are restored even after an error.
                uxUPOOKIloscLabel.Text = string.Format("Ilość: {0}", uxUPOOKTreeView.Nodes.Count);
                if (focus)
                    uxUPOOKTreeView.Focus();
            }

            upoOKZalegleOdswiezanie = false;
        }

        private void UPOOKZaznaczWszystkie()
        {
            foreach (TreeNode tn in uxUPOOKTreeView.Nodes)
                tn.Checked = true;
        }

        private void UPOOKOdznaczWszystkie()
        {
            foreach (TreeNode tn in uxUPOOKTreeView.Nodes)
                tn.Checked = false;
        }

        private void UPOOKSzukaj(int _dir)
        {
            TreeViewSzukaj(_dir);
        }

        private void UPOOKPodglad()
        {
            // Podgląd pliku
            this.ViewNodeFile(uxUPOOKTreeView, uxUPOOKLogTreeView);
        }

        private void UPOOKDrukuj()
        {
            // Prints the UPO XML of each chosen declaration; a checked or selected UPO subnode
            // counts as a choice here. The null parent node sends print errors to the root of the
            // log tree. Printing finishes later, after this method returns.
            List<PlikDeklaracji> pdList = TreeViewGetCheckedOrSelectedItems(uxUPOOKTreeView, true, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz wydrukować wybrane UPO?"),
                    string.Format("Drukowanie UPO".ToUpper()),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                    return;

                TreeNode _parentLogNode = null;
                foreach (PlikDeklaracji pd in pdList)
                {
                    string fSpecXML = pd.xmlFSpec;
                    this.DrukujUPO(pd.GetUPOOKXmlSpec(), uxUPOOKLogTreeView, _parentLogNode);
                }
            }
        }

        private void UPOOKPrzeniesDoArchiwum()
        {
            // Moves each chosen declaration to the archive with PrzeniesDoArchiwum and logs
            // failures per file. The archive tab is marked stale only if nothing failed; the UPO
            // OK tree reloads either way.
            List<PlikDeklaracji> pdList = TreeViewGetCheckedOrSelectedItems(uxUPOOKTreeView, true, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz przenieść do archiwum wybrane UPO?"),
                    string.Format("Przenoszenie UPO do archiwum".ToUpper()),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                    return;
                TreeNode _parentLogNode = Utils.AddLogEntry(Utils.RichLogText(string.Format("Przenoszenie UPO do archiwum"), 1), uxUPOOKLogTreeView, null, InfoType.Info);

                bool hasError = false;

                foreach (PlikDeklaracji pd in pdList)
                {
                    string fSpecXML = pd.xmlFSpec;
                    TreeNode _thisNode = Utils.AddLogEntry(pd.xmlFName, uxUPOOKLogTreeView, _parentLogNode, InfoType.Info);
                    try
                    {
                        pd.PrzeniesDoArchiwum();
                    }
                    catch (Exception ex)
                    {
                        if (_thisNode != null)
                        {
                            Utils.AddLogEntry("Błąd przenoszenia do archiwum pliku: " + ex.Message, uxUPOOKLogTreeView, _thisNode, InfoType.Error);
                            hasError = true;
                        }
                    }
                }

                if (hasError)
                    _parentLogNode.ForeColor = Color.Red;
                else
                    upoArcZalegleOdswiezanie = true;

                this.UPOOKLadujDane();
            }
        }
        
        private void UPOOKTreeViewSetClipboard()
        {
            Utils.SetClipboard(UPOOKTreeViewGetItemText());
        }

        private void UPOOKLogTreeViewSetClipboard()
        {
            Utils.SetClipboard(UPOOKLogTreeViewGetItemText());
        }

        #endregion

        #region UPOArc (archiwum)

        /// <summary>
        /// Szukanie plików z poprawnym UPO.
        /// </summary>
        private void UPOArcLadujDane()
        {
            // Focus returns to the tree afterwards only if the tree or the refresh button had it.
            bool focus = uxUPOArcTreeView.Focused || uxUPOArcOdswiezButton.Focused;

            try
            {
                uxUPOArcIloscLabel.Text = string.Format("Ilość: {0}", 0);
                uxUPOArcIloscLabel.Refresh();

                PlikDeklaracji selectedPlikDeklaracji = null;
                if (uxUPOArcTreeView.SelectedNode != null)
                    selectedPlikDeklaracji = uxUPOArcTreeView.SelectedNode.Tag as PlikDeklaracji;

                List<PlikDeklaracji> lPlikDeklaracji = new List<PlikDeklaracji>();
                // Same listing as the UPO OK tab, but over the archive folder, and the second
                // subnode points at GetUPOArcXmlSpec.
                string dir = Path.Combine(Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME), Globals.XML_UPOARC_FOLDERNAME);
                string[] files = null;
                if (Directory.Exists(dir))
                    files = Directory.GetFiles(dir);

                if (null != files)
                    foreach (string f in files)
                    {
                        if (Path.GetExtension(f).ToUpper() != @".XML")
                            continue;
                        // nie dodawaj plików z referencjami do tej listy
                        string fName = Path.GetFileName(f).ToUpper();
                        if (fName.Contains(@".REF.XML"))
                            continue;
                        // nie dodawaj plików z UPO do tej listy
                        if (fName.Contains(@".UPO.XML"))
                            continue;

                        if (!Utils.IsDeklXMLFile(fName))
                            continue;

                        PlikDeklaracji pd = new PlikDeklaracji(f, StatusPliku.UPOArc);
                        pd.ParseXMLFName();
                        // Same type and year filtering as on the other tree tabs.
                        if (upoArcFltTypDekl == TypDeklaracji.PIT4RK || upoArcFltTypDekl == TypDeklaracji.PIT4RP)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.PIT4RK && pd.typDeklaracji != TypDeklaracji.PIT4RP))
                                continue;
                        }
                        else if (upoArcFltTypDekl == TypDeklaracji.VAT27)
                        {
                            if ((pd.typDeklaracji != TypDeklaracji.VAT27 && pd.typDeklaracji != TypDeklaracji.VAT27K))
                                continue;
                        }
                        else
                            if (upoArcFltTypDekl != TypDeklaracji.Brak)
                                if (pd.typDeklaracji != upoArcFltTypDekl)
                                    continue;

                        if (upoArcFltRok == 0 || pd.Rok == upoArcFltRok)
                        {
                            lPlikDeklaracji.Add(pd);

                            uxUPOArcIloscLabel.Text = string.Format("Ilość: {0}", lPlikDeklaracji.Count);
                            uxUPOArcIloscLabel.Refresh();
                        }
                    }

                // Check marks carry over by equal xmlFName.
                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                    foreach (TreeNode _node in uxUPOArcTreeView.Nodes)
                    {
                        PlikDeklaracji pdOld = _node.Tag as PlikDeklaracji;
                        if (pdOld.xmlFName == pd.xmlFName)
                        {
                            pd.Zaznaczenie = pdOld.Zaznaczenie;
                            break;
                        }
                    }

                uxUPOArcTreeView.ClearNodes();

                foreach (PlikDeklaracji pd in lPlikDeklaracji)
                {
                    TreeNode _node = new TreeNode(pd.xmlFName);
                    _node.Tag = pd;
                    _node.Checked = pd.Zaznaczenie;
                    uxUPOArcTreeView.AddNode(_node);
                    _node.Expand();
                    _node.ForeColor = System.Drawing.Color.Green;

                    if (selectedPlikDeklaracji != null)
                        if (pd.xmlFName == selectedPlikDeklaracji.xmlFName)
                            uxUPOArcTreeView.SelectedNode = _node;

                    string errRefNum = pd.GetRefNum();
                    if (false == string.IsNullOrEmpty(errRefNum))
                    {
                        TreeNode _subnode1 = new TreeNode("Nr ref.: " + errRefNum);
                        // bez checka
                        _subnode1.Checked = false;
                        _subnode1.Tag = pd.GetRefXmlSpec();
                        _node.Nodes.Add(_subnode1);
                    }

                    string errStr = pd.GetUPOText();
                    if (false == string.IsNullOrEmpty(errStr))
                    {
                        TreeNode _subnode2 = new TreeNode(errStr);
                        _subnode2.Checked = false;
                        _subnode2.Tag = pd.GetUPOArcXmlSpec();
                        _subnode2.ForeColor = System.Drawing.Color.Green;
                        _node.Nodes.Add(_subnode2);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.AddLogEntry(Utils.RichLogText(ex.Message, 1), uxUPOArcLogTreeView, null, InfoType.Error);
            }
            finally
            {
                // The label and focus are restored even after an error.
                uxUPOArcIloscLabel.Text = string.Format("Ilość: {0}", uxUPOArcTreeView.Nodes.Count);
                if (focus)
                    uxUPOArcTreeView.Focus();
            }

            upoArcZalegleOdswiezanie = false;
        }

        private void UPOArcZaznaczWszystkie()
        {
            foreach (TreeNode tn in uxUPOArcTreeView.Nodes)
                tn.Checked = true;
        }

        private void UPOArcOdznaczWszystkie()
        {
            foreach (TreeNode tn in uxUPOArcTreeView.Nodes)
                tn.Checked = false;
        }

        private void UPOArcSzukaj(int _dir)
        {
            TreeViewSzukaj(_dir);
        }

        private void UPOArcPodglad()
        {
            // podgląd pliku
            ViewNodeFile(uxUPOArcTreeView, uxUPOArcLogTreeView);
        }

        private void UPOArcDrukuj()
        {
            // Archive version of UPOOKDrukuj: it prints the archived UPO XML, with errors logged
            // at the root of the archive log tree.
            List<PlikDeklaracji> pdList = TreeViewGetCheckedOrSelectedItems(uxUPOArcTreeView, true, true);
            if (pdList.Count > 0)
            {
                if (MessageBox.Show(string.Format("Czy jesteś pewien, że chcesz wydrukować wybrane UPO?"),
                    string.Format("Drukowanie UPO".ToUpper()),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                    return;

                TreeNode _parentLogNode = null;
                foreach (PlikDeklaracji pd in pdList)
                {
                    string fSpecXML = pd.xmlFSpec;
                    this.DrukujUPO(pd.GetUPOArcXmlSpec(), uxUPOArcLogTreeView, _parentLogNode);
                }
            }
        }
        private void UPOArcTreeViewSetClipboard()
        {
            Utils.SetClipboard(UPOArcTreeViewGetItemText());
        }

        private void UPOArcLogTreeViewSetClipboard()
        {
            Utils.SetClipboard(UPOArcLogTreeViewGetItemText());
        }

        #endregion

        private void DrukujUPO(string _fSpec, TreeView _logTreeView, TreeNode _parentLogNode)
        {
            // Turns a UPO XML file into HTML with the embedded upo stylesheet and prints it
            // through a hidden WebBrowser. A missing file is skipped without a log entry.
            if (!File.Exists(_fSpec))
                return;

            try
            {
                string upoData = File.ReadAllText(_fSpec);
                // Element tags lose their ds: and xades: prefixes before loading, so the
                // stylesheet sees them unprefixed; namespace declarations are left in place.
                upoData = upoData.Replace(@"<ds:", @"<").Replace(@"</ds:", @"</").Replace(@"<xades:", @"<").Replace(@"</xades:", @"</");

                // A new WebBrowser is made for each file; its DocumentCompleted handler prints it
                // and disposes it.
                WebBrowser myWebBrowser = new WebBrowser();
                myWebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(myWebBrowser_DocumentCompleted);

                MSXML2.DOMDocument xmlDom = new MSXML2.DOMDocument();
                // this just means when we load the XML, we don't
                // want the loading to happen asynchronously - pretty
                // important, because otherwise we will try to do the
                // transformation before the load has actually completed.
                xmlDom.async = false;
                // External DTDs and entities are not resolved while the UPO is loaded.
                xmlDom.resolveExternals = false;
                xmlDom.loadXML(upoData);

                string resourceUPO = "upo";
                // The XSLT text comes from the program resources under the code upo.
                string xslt = Utils.GetResourceByCode(resourceUPO);
                MSXML2.DOMDocument xmlDomXSLT = new MSXML2.DOMDocument();
                xmlDomXSLT.async = false;
                xmlDomXSLT.loadXML(xslt);

                // do the actual XSLT transformation here
                string szHTML = xmlDom.transformNode(xmlDomXSLT);
                // Every UTF-16 in the result is rewritten to UTF-8, and the exact UTF-8 XML
                // declaration is then removed.
                szHTML = szHTML.Replace("UTF-16", "UTF-8");
                // Stored for myWebBrowser_DocumentCompleted, which runs after this method has
                // returned.
                this.printUPOLogTreeView = _logTreeView;
                this.printUPOLogTreeNode = _parentLogNode;
                szHTML = szHTML.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", string.Empty);
                // A meta tag declaring the Windows-1250 charset is placed in front of the HTML.
                szHTML = @"<meta http-equiv=""Content-Type"" content=""text/html; charset=Windows-1250"">" + "\r\n" + szHTML;

                // Setting DocumentText starts loading the page; printing happens in
                // DocumentCompleted.
                myWebBrowser.DocumentText = szHTML;
            }
            catch (Exception ex)
            {
                // Errors while reading or transforming are logged here; errors while printing are
                // logged by the completion handler.
                Utils.AddLogEntry(@"Błąd drukowania pliku: " + ex.Message, _logTreeView, _parentLogNode, InfoType.Error);
            }
        }

        /// <summary>
        /// Shared handler for every WebBrowser created by DrukujUPO; the sender tells which browser
        /// finished.
        /// </summary>
        private void myWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                WebBrowser wb = sender as WebBrowser;
                // Prints once the page has loaded, then releases the browser made for this file.
                // Any failure is logged to the targets stored by the last DrukujUPO call.
                wb.Print();
                wb.Dispose();
            }
            catch (Exception ex)
            {
                Utils.AddLogEntry("Błąd drukowania UPO: " + ex.Message, printUPOLogTreeView, printUPOLogTreeNode, InfoType.Error);
            }
        }

        #endregion
    }
}
