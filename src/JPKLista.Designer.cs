namespace eDeklaracjeKlasyka {
    partial class JPKLista {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JPKLista));
            this.uxDoWyslaniaTimer = new System.Windows.Forms.Timer(this.components);
            this.uxTabUPOArchiwum = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.uxUPOArcFltRokNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.uxUPOArcFltTypyPlikowJPKComboBox = new System.Windows.Forms.ComboBox();
            this.uxUPOArcIloscLabel = new System.Windows.Forms.Label();
            this.uxUPOArcSplitContainer = new System.Windows.Forms.SplitContainer();
            this.uxUPOArcTreeView = new eDeklaracjeKlasyka.Common.TreeViewEx();
            this.uxUPOArcLogTreeView = new System.Windows.Forms.TreeView();
            this.uxUPOArcPodgladButton = new System.Windows.Forms.Button();
            this.uxUPOArcDrukujButton = new System.Windows.Forms.Button();
            this.uxUPOArcOdswiezButton = new System.Windows.Forms.Button();
            this.uxTabUPOOK = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.uxUPOOKFltRokNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.uxUPOOKFltTypyPlikowJPKComboBox = new System.Windows.Forms.ComboBox();
            this.uxUPOOKIloscLabel = new System.Windows.Forms.Label();
            this.uxUPOOKSplitContainer = new System.Windows.Forms.SplitContainer();
            this.uxUPOOKTreeView = new eDeklaracjeKlasyka.Common.TreeViewEx();
            this.uxUPOOKLogTreeView = new System.Windows.Forms.TreeView();
            this.uxUPOOKPodgladButton = new System.Windows.Forms.Button();
            this.uxUPOOKPrzeniesDoArchiwumButton = new System.Windows.Forms.Button();
            this.uxUPOOKDrukujButton = new System.Windows.Forms.Button();
            this.uxUPOOKOdswiezButton = new System.Windows.Forms.Button();
            this.uxTabUPOBledy = new System.Windows.Forms.TabPage();
            this.uxUPOBledyFltRokNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.uxUPOBledyFltTypyPlikowJPKComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.uxUPOBledyIloscLabel = new System.Windows.Forms.Label();
            this.uxUPOBledySplitContainer = new System.Windows.Forms.SplitContainer();
            this.uxUPOBledyTreeView = new eDeklaracjeKlasyka.Common.TreeViewEx();
            this.uxUPOBledyLogTreeView = new System.Windows.Forms.TreeView();
            this.uxUPOBledyCofnijDoOczekujacychButton = new System.Windows.Forms.Button();
            this.uxUPOBledyPodgladButton = new System.Windows.Forms.Button();
            this.uxUPOBledyUsunPlikiButton = new System.Windows.Forms.Button();
            this.uxUPOBledyOdswiezButton = new System.Windows.Forms.Button();
            this.uxTabWyslane = new System.Windows.Forms.TabPage();
            this.uxWyslaneIloscLabel = new System.Windows.Forms.Label();
            this.uxWyslaneFltRokLabel = new System.Windows.Forms.Label();
            this.uxWyslaneFltTypyPlikowJPKLabel = new System.Windows.Forms.Label();
            this.uxWyslaneFltTypyPlikowJPKComboBox = new System.Windows.Forms.ComboBox();
            this.uxWyslaneFltRokNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.uxWyslaneSplitContainer = new System.Windows.Forms.SplitContainer();
            this.uxWyslaneTreeView = new eDeklaracjeKlasyka.Common.TreeViewEx();
            this.uxWyslaneLogTreeView = new System.Windows.Forms.TreeView();
            this.uxWyslanePodgladButton = new System.Windows.Forms.Button();
            this.uxWyslaneOdswiezButton = new System.Windows.Forms.Button();
            this.uxWyslanePobierzUPOButton = new System.Windows.Forms.Button();
            this.uxWyslaneUsunPlikiButton = new System.Windows.Forms.Button();
            this.uxTabDoWyslania = new System.Windows.Forms.TabPage();
            this.uxDoWyslaniaDrukujRejestrZakupuButton = new System.Windows.Forms.Button();
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton = new System.Windows.Forms.Button();
            this.uxDoWyslaniaIloscLabel = new System.Windows.Forms.Label();
            this.uxDoWyslaniaFltTypyPlikowJPKLabel = new System.Windows.Forms.Label();
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox = new System.Windows.Forms.ComboBox();
            this.uxDoWyslaniaFltRokLabel = new System.Windows.Forms.Label();
            this.uxDoWyslaniaFltRokNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.uxDoWyslaniaSplitContainer = new System.Windows.Forms.SplitContainer();
            this.uxDoWyslaniaListBox = new eDeklaracjeKlasyka.Common.CheckedListBoxEx();
            this.uxDoWyslaniaLogTreeView = new System.Windows.Forms.TreeView();
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton = new System.Windows.Forms.Button();
            this.uxDoWyslaniaPodgladButton = new System.Windows.Forms.Button();
            this.uxDoWyslaniaOdswiezButton = new System.Windows.Forms.Button();
            this.uxDoWyslaniaZapiszNaNosnikDanychButton = new System.Windows.Forms.Button();
            this.uxDoWyslaniaUsunPlikiButton = new System.Windows.Forms.Button();
            this.uxWyborFirmy = new System.Windows.Forms.Button();
            this.uxTabControl = new System.Windows.Forms.TabControl();
            this.uxTabUPOArchiwum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUPOArcFltRokNumericUpDown)).BeginInit();
            this.uxUPOArcSplitContainer.Panel1.SuspendLayout();
            this.uxUPOArcSplitContainer.Panel2.SuspendLayout();
            this.uxUPOArcSplitContainer.SuspendLayout();
            this.uxTabUPOOK.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUPOOKFltRokNumericUpDown)).BeginInit();
            this.uxUPOOKSplitContainer.Panel1.SuspendLayout();
            this.uxUPOOKSplitContainer.Panel2.SuspendLayout();
            this.uxUPOOKSplitContainer.SuspendLayout();
            this.uxTabUPOBledy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUPOBledyFltRokNumericUpDown)).BeginInit();
            this.uxUPOBledySplitContainer.Panel1.SuspendLayout();
            this.uxUPOBledySplitContainer.Panel2.SuspendLayout();
            this.uxUPOBledySplitContainer.SuspendLayout();
            this.uxTabWyslane.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWyslaneFltRokNumericUpDown)).BeginInit();
            this.uxWyslaneSplitContainer.Panel1.SuspendLayout();
            this.uxWyslaneSplitContainer.Panel2.SuspendLayout();
            this.uxWyslaneSplitContainer.SuspendLayout();
            this.uxTabDoWyslania.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDoWyslaniaFltRokNumericUpDown)).BeginInit();
            this.uxDoWyslaniaSplitContainer.Panel1.SuspendLayout();
            this.uxDoWyslaniaSplitContainer.Panel2.SuspendLayout();
            this.uxDoWyslaniaSplitContainer.SuspendLayout();
            this.uxTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxDoWyslaniaTimer
            // 
            this.uxDoWyslaniaTimer.Tick += new System.EventHandler(this.uxDoWyslaniaTimer_Tick);
            // 
            // uxTabUPOArchiwum
            // 
            this.uxTabUPOArchiwum.Controls.Add(this.label4);
            this.uxTabUPOArchiwum.Controls.Add(this.uxUPOArcFltRokNumericUpDown);
            this.uxTabUPOArchiwum.Controls.Add(this.label5);
            this.uxTabUPOArchiwum.Controls.Add(this.uxUPOArcFltTypyPlikowJPKComboBox);
            this.uxTabUPOArchiwum.Controls.Add(this.uxUPOArcIloscLabel);
            this.uxTabUPOArchiwum.Controls.Add(this.uxUPOArcSplitContainer);
            this.uxTabUPOArchiwum.Controls.Add(this.uxUPOArcPodgladButton);
            this.uxTabUPOArchiwum.Controls.Add(this.uxUPOArcDrukujButton);
            this.uxTabUPOArchiwum.Controls.Add(this.uxUPOArcOdswiezButton);
            this.uxTabUPOArchiwum.Location = new System.Drawing.Point(4, 22);
            this.uxTabUPOArchiwum.Name = "uxTabUPOArchiwum";
            this.uxTabUPOArchiwum.Padding = new System.Windows.Forms.Padding(3);
            this.uxTabUPOArchiwum.Size = new System.Drawing.Size(769, 533);
            this.uxTabUPOArchiwum.TabIndex = 5;
            this.uxTabUPOArchiwum.Text = "UPO - Archiwum";
            this.uxTabUPOArchiwum.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(180, 460);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Rok:";
            // 
            // uxUPOArcFltRokNumericUpDown
            // 
            this.uxUPOArcFltRokNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOArcFltRokNumericUpDown.Location = new System.Drawing.Point(216, 457);
            this.uxUPOArcFltRokNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.uxUPOArcFltRokNumericUpDown.Name = "uxUPOArcFltRokNumericUpDown";
            this.uxUPOArcFltRokNumericUpDown.Size = new System.Drawing.Size(61, 20);
            this.uxUPOArcFltRokNumericUpDown.TabIndex = 4;
            this.uxUPOArcFltRokNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.uxUPOArcFltRokNumericUpDown.TextChanged += new System.EventHandler(this.uxUPOArcFltRokNumericUpDown_TextChanged);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 460);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Typ pliku:";
            // 
            // uxUPOArcFltTypyPlikowJPKComboBox
            // 
            this.uxUPOArcFltTypyPlikowJPKComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOArcFltTypyPlikowJPKComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxUPOArcFltTypyPlikowJPKComboBox.FormattingEnabled = true;
            this.uxUPOArcFltTypyPlikowJPKComboBox.Location = new System.Drawing.Point(70, 457);
            this.uxUPOArcFltTypyPlikowJPKComboBox.Name = "uxUPOArcFltTypyPlikowJPKComboBox";
            this.uxUPOArcFltTypyPlikowJPKComboBox.Size = new System.Drawing.Size(60, 21);
            this.uxUPOArcFltTypyPlikowJPKComboBox.TabIndex = 2;
            this.uxUPOArcFltTypyPlikowJPKComboBox.SelectedIndexChanged += new System.EventHandler(this.uxUPOArcFltTypyPlikowJPKComboBox_SelectedIndexChanged);
            // 
            // uxUPOArcIloscLabel
            // 
            this.uxUPOArcIloscLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOArcIloscLabel.Location = new System.Drawing.Point(293, 460);
            this.uxUPOArcIloscLabel.Name = "uxUPOArcIloscLabel";
            this.uxUPOArcIloscLabel.Size = new System.Drawing.Size(78, 13);
            this.uxUPOArcIloscLabel.TabIndex = 5;
            this.uxUPOArcIloscLabel.Text = "Ilość:";
            this.uxUPOArcIloscLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uxUPOArcSplitContainer
            // 
            this.uxUPOArcSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOArcSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.uxUPOArcSplitContainer.Name = "uxUPOArcSplitContainer";
            // 
            // uxUPOArcSplitContainer.Panel1
            // 
            this.uxUPOArcSplitContainer.Panel1.Controls.Add(this.uxUPOArcTreeView);
            this.uxUPOArcSplitContainer.Panel1MinSize = 376;
            // 
            // uxUPOArcSplitContainer.Panel2
            // 
            this.uxUPOArcSplitContainer.Panel2.Controls.Add(this.uxUPOArcLogTreeView);
            this.uxUPOArcSplitContainer.Size = new System.Drawing.Size(769, 482);
            this.uxUPOArcSplitContainer.SplitterDistance = 376;
            this.uxUPOArcSplitContainer.SplitterWidth = 3;
            this.uxUPOArcSplitContainer.TabIndex = 0;
            // 
            // uxUPOArcTreeView
            // 
            this.uxUPOArcTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOArcTreeView.CheckBoxes = true;
            this.uxUPOArcTreeView.Location = new System.Drawing.Point(6, 6);
            this.uxUPOArcTreeView.Name = "uxUPOArcTreeView";
            this.uxUPOArcTreeView.Size = new System.Drawing.Size(369, 445);
            this.uxUPOArcTreeView.TabIndex = 0;
            // 
            // uxUPOArcLogTreeView
            // 
            this.uxUPOArcLogTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOArcLogTreeView.Location = new System.Drawing.Point(0, 6);
            this.uxUPOArcLogTreeView.Name = "uxUPOArcLogTreeView";
            this.uxUPOArcLogTreeView.Size = new System.Drawing.Size(385, 472);
            this.uxUPOArcLogTreeView.TabIndex = 0;
            // 
            // uxUPOArcPodgladButton
            // 
            this.uxUPOArcPodgladButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOArcPodgladButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOArcPodgladButton.Location = new System.Drawing.Point(70, 484);
            this.uxUPOArcPodgladButton.Name = "uxUPOArcPodgladButton";
            this.uxUPOArcPodgladButton.Size = new System.Drawing.Size(65, 46);
            this.uxUPOArcPodgladButton.TabIndex = 7;
            this.uxUPOArcPodgladButton.Text = "Podgląd (F3)";
            this.uxUPOArcPodgladButton.UseVisualStyleBackColor = true;
            this.uxUPOArcPodgladButton.Click += new System.EventHandler(this.uxUPOArcPodgladButton_Click);
            // 
            // uxUPOArcDrukujButton
            // 
            this.uxUPOArcDrukujButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOArcDrukujButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOArcDrukujButton.Location = new System.Drawing.Point(254, 484);
            this.uxUPOArcDrukujButton.Name = "uxUPOArcDrukujButton";
            this.uxUPOArcDrukujButton.Size = new System.Drawing.Size(121, 46);
            this.uxUPOArcDrukujButton.TabIndex = 8;
            this.uxUPOArcDrukujButton.Text = "Drukuj (F2)";
            this.uxUPOArcDrukujButton.UseVisualStyleBackColor = true;
            this.uxUPOArcDrukujButton.Click += new System.EventHandler(this.uxUPOArcDrukujButton_Click);
            // 
            // uxUPOArcOdswiezButton
            // 
            this.uxUPOArcOdswiezButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOArcOdswiezButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOArcOdswiezButton.Location = new System.Drawing.Point(6, 484);
            this.uxUPOArcOdswiezButton.Name = "uxUPOArcOdswiezButton";
            this.uxUPOArcOdswiezButton.Size = new System.Drawing.Size(65, 46);
            this.uxUPOArcOdswiezButton.TabIndex = 6;
            this.uxUPOArcOdswiezButton.Text = "Odśwież (F5)";
            this.uxUPOArcOdswiezButton.UseVisualStyleBackColor = true;
            this.uxUPOArcOdswiezButton.Click += new System.EventHandler(this.uxUPOArcOdswiezButton_Click);
            // 
            // uxTabUPOOK
            // 
            this.uxTabUPOOK.Controls.Add(this.label6);
            this.uxTabUPOOK.Controls.Add(this.uxUPOOKFltRokNumericUpDown);
            this.uxTabUPOOK.Controls.Add(this.label3);
            this.uxTabUPOOK.Controls.Add(this.uxUPOOKFltTypyPlikowJPKComboBox);
            this.uxTabUPOOK.Controls.Add(this.uxUPOOKIloscLabel);
            this.uxTabUPOOK.Controls.Add(this.uxUPOOKSplitContainer);
            this.uxTabUPOOK.Controls.Add(this.uxUPOOKPodgladButton);
            this.uxTabUPOOK.Controls.Add(this.uxUPOOKPrzeniesDoArchiwumButton);
            this.uxTabUPOOK.Controls.Add(this.uxUPOOKDrukujButton);
            this.uxTabUPOOK.Controls.Add(this.uxUPOOKOdswiezButton);
            this.uxTabUPOOK.Location = new System.Drawing.Point(4, 22);
            this.uxTabUPOOK.Name = "uxTabUPOOK";
            this.uxTabUPOOK.Padding = new System.Windows.Forms.Padding(3);
            this.uxTabUPOOK.Size = new System.Drawing.Size(769, 533);
            this.uxTabUPOOK.TabIndex = 3;
            this.uxTabUPOOK.Text = "UPO - OK";
            this.uxTabUPOOK.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(180, 460);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Rok:";
            // 
            // uxUPOOKFltRokNumericUpDown
            // 
            this.uxUPOOKFltRokNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOOKFltRokNumericUpDown.Location = new System.Drawing.Point(216, 457);
            this.uxUPOOKFltRokNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.uxUPOOKFltRokNumericUpDown.Name = "uxUPOOKFltRokNumericUpDown";
            this.uxUPOOKFltRokNumericUpDown.Size = new System.Drawing.Size(61, 20);
            this.uxUPOOKFltRokNumericUpDown.TabIndex = 4;
            this.uxUPOOKFltRokNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.uxUPOOKFltRokNumericUpDown.TextChanged += new System.EventHandler(this.uxUPOOKFltRokNumericUpDown_TextChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 460);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Typ pliku:";
            // 
            // uxUPOOKFltTypyPlikowJPKComboBox
            // 
            this.uxUPOOKFltTypyPlikowJPKComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOOKFltTypyPlikowJPKComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxUPOOKFltTypyPlikowJPKComboBox.FormattingEnabled = true;
            this.uxUPOOKFltTypyPlikowJPKComboBox.Location = new System.Drawing.Point(70, 457);
            this.uxUPOOKFltTypyPlikowJPKComboBox.Name = "uxUPOOKFltTypyPlikowJPKComboBox";
            this.uxUPOOKFltTypyPlikowJPKComboBox.Size = new System.Drawing.Size(60, 21);
            this.uxUPOOKFltTypyPlikowJPKComboBox.TabIndex = 2;
            this.uxUPOOKFltTypyPlikowJPKComboBox.SelectedIndexChanged += new System.EventHandler(this.uxUPOOKFltTypyPlikowJPKComboBox_SelectedIndexChanged);
            // 
            // uxUPOOKIloscLabel
            // 
            this.uxUPOOKIloscLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOOKIloscLabel.Location = new System.Drawing.Point(293, 460);
            this.uxUPOOKIloscLabel.Name = "uxUPOOKIloscLabel";
            this.uxUPOOKIloscLabel.Size = new System.Drawing.Size(78, 13);
            this.uxUPOOKIloscLabel.TabIndex = 5;
            this.uxUPOOKIloscLabel.Text = "Ilość:";
            this.uxUPOOKIloscLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uxUPOOKSplitContainer
            // 
            this.uxUPOOKSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOOKSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.uxUPOOKSplitContainer.Name = "uxUPOOKSplitContainer";
            // 
            // uxUPOOKSplitContainer.Panel1
            // 
            this.uxUPOOKSplitContainer.Panel1.Controls.Add(this.uxUPOOKTreeView);
            this.uxUPOOKSplitContainer.Panel1MinSize = 376;
            // 
            // uxUPOOKSplitContainer.Panel2
            // 
            this.uxUPOOKSplitContainer.Panel2.Controls.Add(this.uxUPOOKLogTreeView);
            this.uxUPOOKSplitContainer.Size = new System.Drawing.Size(769, 482);
            this.uxUPOOKSplitContainer.SplitterDistance = 376;
            this.uxUPOOKSplitContainer.SplitterWidth = 3;
            this.uxUPOOKSplitContainer.TabIndex = 0;
            // 
            // uxUPOOKTreeView
            // 
            this.uxUPOOKTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOOKTreeView.CheckBoxes = true;
            this.uxUPOOKTreeView.Location = new System.Drawing.Point(6, 6);
            this.uxUPOOKTreeView.Name = "uxUPOOKTreeView";
            this.uxUPOOKTreeView.Size = new System.Drawing.Size(369, 445);
            this.uxUPOOKTreeView.TabIndex = 0;
            // 
            // uxUPOOKLogTreeView
            // 
            this.uxUPOOKLogTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOOKLogTreeView.Location = new System.Drawing.Point(0, 6);
            this.uxUPOOKLogTreeView.Name = "uxUPOOKLogTreeView";
            this.uxUPOOKLogTreeView.Size = new System.Drawing.Size(385, 472);
            this.uxUPOOKLogTreeView.TabIndex = 0;
            // 
            // uxUPOOKPodgladButton
            // 
            this.uxUPOOKPodgladButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOOKPodgladButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOOKPodgladButton.Location = new System.Drawing.Point(70, 484);
            this.uxUPOOKPodgladButton.Name = "uxUPOOKPodgladButton";
            this.uxUPOOKPodgladButton.Size = new System.Drawing.Size(65, 46);
            this.uxUPOOKPodgladButton.TabIndex = 7;
            this.uxUPOOKPodgladButton.Text = "Podgląd (F3)";
            this.uxUPOOKPodgladButton.UseVisualStyleBackColor = true;
            this.uxUPOOKPodgladButton.Click += new System.EventHandler(this.uxUPOOKPodgladButton_Click);
            // 
            // uxUPOOKPrzeniesDoArchiwumButton
            // 
            this.uxUPOOKPrzeniesDoArchiwumButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOOKPrzeniesDoArchiwumButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOOKPrzeniesDoArchiwumButton.Location = new System.Drawing.Point(134, 484);
            this.uxUPOOKPrzeniesDoArchiwumButton.Name = "uxUPOOKPrzeniesDoArchiwumButton";
            this.uxUPOOKPrzeniesDoArchiwumButton.Size = new System.Drawing.Size(121, 46);
            this.uxUPOOKPrzeniesDoArchiwumButton.TabIndex = 9;
            this.uxUPOOKPrzeniesDoArchiwumButton.Text = "Przenieś do archiwum";
            this.uxUPOOKPrzeniesDoArchiwumButton.UseVisualStyleBackColor = true;
            this.uxUPOOKPrzeniesDoArchiwumButton.Click += new System.EventHandler(this.uxUPOOKPrzeniesDoArchiwumButton_Click);
            // 
            // uxUPOOKDrukujButton
            // 
            this.uxUPOOKDrukujButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOOKDrukujButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOOKDrukujButton.Location = new System.Drawing.Point(254, 484);
            this.uxUPOOKDrukujButton.Name = "uxUPOOKDrukujButton";
            this.uxUPOOKDrukujButton.Size = new System.Drawing.Size(121, 46);
            this.uxUPOOKDrukujButton.TabIndex = 8;
            this.uxUPOOKDrukujButton.Text = "Drukuj (F2)";
            this.uxUPOOKDrukujButton.UseVisualStyleBackColor = true;
            this.uxUPOOKDrukujButton.Click += new System.EventHandler(this.uxUPOOKDrukujButton_Click);
            // 
            // uxUPOOKOdswiezButton
            // 
            this.uxUPOOKOdswiezButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOOKOdswiezButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOOKOdswiezButton.Location = new System.Drawing.Point(6, 484);
            this.uxUPOOKOdswiezButton.Name = "uxUPOOKOdswiezButton";
            this.uxUPOOKOdswiezButton.Size = new System.Drawing.Size(65, 46);
            this.uxUPOOKOdswiezButton.TabIndex = 6;
            this.uxUPOOKOdswiezButton.Text = "Odśwież (F5)";
            this.uxUPOOKOdswiezButton.UseVisualStyleBackColor = true;
            this.uxUPOOKOdswiezButton.Click += new System.EventHandler(this.uxUPOOKOdswiezButton_Click);
            // 
            // uxTabUPOBledy
            // 
            this.uxTabUPOBledy.Controls.Add(this.uxUPOBledyFltRokNumericUpDown);
            this.uxTabUPOBledy.Controls.Add(this.label1);
            this.uxTabUPOBledy.Controls.Add(this.uxUPOBledyFltTypyPlikowJPKComboBox);
            this.uxTabUPOBledy.Controls.Add(this.label2);
            this.uxTabUPOBledy.Controls.Add(this.uxUPOBledyIloscLabel);
            this.uxTabUPOBledy.Controls.Add(this.uxUPOBledySplitContainer);
            this.uxTabUPOBledy.Controls.Add(this.uxUPOBledyCofnijDoOczekujacychButton);
            this.uxTabUPOBledy.Controls.Add(this.uxUPOBledyPodgladButton);
            this.uxTabUPOBledy.Controls.Add(this.uxUPOBledyUsunPlikiButton);
            this.uxTabUPOBledy.Controls.Add(this.uxUPOBledyOdswiezButton);
            this.uxTabUPOBledy.Location = new System.Drawing.Point(4, 22);
            this.uxTabUPOBledy.Name = "uxTabUPOBledy";
            this.uxTabUPOBledy.Padding = new System.Windows.Forms.Padding(3);
            this.uxTabUPOBledy.Size = new System.Drawing.Size(769, 533);
            this.uxTabUPOBledy.TabIndex = 2;
            this.uxTabUPOBledy.Text = "UPO - błędy";
            this.uxTabUPOBledy.UseVisualStyleBackColor = true;
            // 
            // uxUPOBledyFltRokNumericUpDown
            // 
            this.uxUPOBledyFltRokNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOBledyFltRokNumericUpDown.Location = new System.Drawing.Point(216, 457);
            this.uxUPOBledyFltRokNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.uxUPOBledyFltRokNumericUpDown.Name = "uxUPOBledyFltRokNumericUpDown";
            this.uxUPOBledyFltRokNumericUpDown.Size = new System.Drawing.Size(61, 20);
            this.uxUPOBledyFltRokNumericUpDown.TabIndex = 4;
            this.uxUPOBledyFltRokNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.uxUPOBledyFltRokNumericUpDown.TextChanged += new System.EventHandler(this.uxUPOBledyFltRokNumericUpDown_TextChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(180, 460);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Rok:";
            // 
            // uxUPOBledyFltTypyPlikowJPKComboBox
            // 
            this.uxUPOBledyFltTypyPlikowJPKComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOBledyFltTypyPlikowJPKComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxUPOBledyFltTypyPlikowJPKComboBox.FormattingEnabled = true;
            this.uxUPOBledyFltTypyPlikowJPKComboBox.Location = new System.Drawing.Point(70, 457);
            this.uxUPOBledyFltTypyPlikowJPKComboBox.Name = "uxUPOBledyFltTypyPlikowJPKComboBox";
            this.uxUPOBledyFltTypyPlikowJPKComboBox.Size = new System.Drawing.Size(60, 21);
            this.uxUPOBledyFltTypyPlikowJPKComboBox.TabIndex = 2;
            this.uxUPOBledyFltTypyPlikowJPKComboBox.SelectedIndexChanged += new System.EventHandler(this.uxUPOBledyFltTypyPlikowJPKComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 460);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Typ pliku:";
            // 
            // uxUPOBledyIloscLabel
            // 
            this.uxUPOBledyIloscLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOBledyIloscLabel.Location = new System.Drawing.Point(293, 460);
            this.uxUPOBledyIloscLabel.Name = "uxUPOBledyIloscLabel";
            this.uxUPOBledyIloscLabel.Size = new System.Drawing.Size(78, 13);
            this.uxUPOBledyIloscLabel.TabIndex = 5;
            this.uxUPOBledyIloscLabel.Text = "Ilość:";
            this.uxUPOBledyIloscLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uxUPOBledySplitContainer
            // 
            this.uxUPOBledySplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOBledySplitContainer.Location = new System.Drawing.Point(0, 0);
            this.uxUPOBledySplitContainer.Name = "uxUPOBledySplitContainer";
            // 
            // uxUPOBledySplitContainer.Panel1
            // 
            this.uxUPOBledySplitContainer.Panel1.Controls.Add(this.uxUPOBledyTreeView);
            this.uxUPOBledySplitContainer.Panel1MinSize = 376;
            // 
            // uxUPOBledySplitContainer.Panel2
            // 
            this.uxUPOBledySplitContainer.Panel2.Controls.Add(this.uxUPOBledyLogTreeView);
            this.uxUPOBledySplitContainer.Size = new System.Drawing.Size(769, 482);
            this.uxUPOBledySplitContainer.SplitterDistance = 376;
            this.uxUPOBledySplitContainer.SplitterWidth = 3;
            this.uxUPOBledySplitContainer.TabIndex = 0;
            // 
            // uxUPOBledyTreeView
            // 
            this.uxUPOBledyTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOBledyTreeView.CheckBoxes = true;
            this.uxUPOBledyTreeView.Location = new System.Drawing.Point(6, 6);
            this.uxUPOBledyTreeView.Name = "uxUPOBledyTreeView";
            this.uxUPOBledyTreeView.Size = new System.Drawing.Size(369, 445);
            this.uxUPOBledyTreeView.TabIndex = 0;
            // 
            // uxUPOBledyLogTreeView
            // 
            this.uxUPOBledyLogTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUPOBledyLogTreeView.Location = new System.Drawing.Point(0, 6);
            this.uxUPOBledyLogTreeView.Name = "uxUPOBledyLogTreeView";
            this.uxUPOBledyLogTreeView.Size = new System.Drawing.Size(385, 472);
            this.uxUPOBledyLogTreeView.TabIndex = 0;
            // 
            // uxUPOBledyCofnijDoOczekujacychButton
            // 
            this.uxUPOBledyCofnijDoOczekujacychButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOBledyCofnijDoOczekujacychButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOBledyCofnijDoOczekujacychButton.Location = new System.Drawing.Point(194, 484);
            this.uxUPOBledyCofnijDoOczekujacychButton.Name = "uxUPOBledyCofnijDoOczekujacychButton";
            this.uxUPOBledyCofnijDoOczekujacychButton.Size = new System.Drawing.Size(181, 46);
            this.uxUPOBledyCofnijDoOczekujacychButton.TabIndex = 9;
            this.uxUPOBledyCofnijDoOczekujacychButton.Text = "Cofnij do oczekujących (Ctrl+B)";
            this.uxUPOBledyCofnijDoOczekujacychButton.UseVisualStyleBackColor = true;
            this.uxUPOBledyCofnijDoOczekujacychButton.Click += new System.EventHandler(this.uxUPOBledyCofnijDoOczekujacychButton_Click);
            // 
            // uxUPOBledyPodgladButton
            // 
            this.uxUPOBledyPodgladButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOBledyPodgladButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOBledyPodgladButton.Location = new System.Drawing.Point(70, 484);
            this.uxUPOBledyPodgladButton.Name = "uxUPOBledyPodgladButton";
            this.uxUPOBledyPodgladButton.Size = new System.Drawing.Size(65, 46);
            this.uxUPOBledyPodgladButton.TabIndex = 7;
            this.uxUPOBledyPodgladButton.Text = "Podgląd (F3)";
            this.uxUPOBledyPodgladButton.UseVisualStyleBackColor = true;
            this.uxUPOBledyPodgladButton.Click += new System.EventHandler(this.uxUPOBledyPodgladButton_Click);
            // 
            // uxUPOBledyUsunPlikiButton
            // 
            this.uxUPOBledyUsunPlikiButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOBledyUsunPlikiButton.Location = new System.Drawing.Point(134, 484);
            this.uxUPOBledyUsunPlikiButton.Name = "uxUPOBledyUsunPlikiButton";
            this.uxUPOBledyUsunPlikiButton.Size = new System.Drawing.Size(61, 46);
            this.uxUPOBledyUsunPlikiButton.TabIndex = 8;
            this.uxUPOBledyUsunPlikiButton.Text = "Usuń pliki (Del)";
            this.uxUPOBledyUsunPlikiButton.UseVisualStyleBackColor = true;
            this.uxUPOBledyUsunPlikiButton.Click += new System.EventHandler(this.uxUPOBledyUsunPlikiButton_Click);
            // 
            // uxUPOBledyOdswiezButton
            // 
            this.uxUPOBledyOdswiezButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxUPOBledyOdswiezButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxUPOBledyOdswiezButton.Location = new System.Drawing.Point(6, 484);
            this.uxUPOBledyOdswiezButton.Name = "uxUPOBledyOdswiezButton";
            this.uxUPOBledyOdswiezButton.Size = new System.Drawing.Size(65, 46);
            this.uxUPOBledyOdswiezButton.TabIndex = 6;
            this.uxUPOBledyOdswiezButton.Text = "Odśwież (F5)";
            this.uxUPOBledyOdswiezButton.UseVisualStyleBackColor = true;
            this.uxUPOBledyOdswiezButton.Click += new System.EventHandler(this.uxUPOBledyOdswiezButton_Click);
            // 
            // uxTabWyslane
            // 
            this.uxTabWyslane.Controls.Add(this.uxWyslaneIloscLabel);
            this.uxTabWyslane.Controls.Add(this.uxWyslaneFltRokLabel);
            this.uxTabWyslane.Controls.Add(this.uxWyslaneFltTypyPlikowJPKLabel);
            this.uxTabWyslane.Controls.Add(this.uxWyslaneFltTypyPlikowJPKComboBox);
            this.uxTabWyslane.Controls.Add(this.uxWyslaneFltRokNumericUpDown);
            this.uxTabWyslane.Controls.Add(this.uxWyslaneSplitContainer);
            this.uxTabWyslane.Controls.Add(this.uxWyslanePodgladButton);
            this.uxTabWyslane.Controls.Add(this.uxWyslaneOdswiezButton);
            this.uxTabWyslane.Controls.Add(this.uxWyslanePobierzUPOButton);
            this.uxTabWyslane.Controls.Add(this.uxWyslaneUsunPlikiButton);
            this.uxTabWyslane.Location = new System.Drawing.Point(4, 22);
            this.uxTabWyslane.Name = "uxTabWyslane";
            this.uxTabWyslane.Padding = new System.Windows.Forms.Padding(3);
            this.uxTabWyslane.Size = new System.Drawing.Size(769, 533);
            this.uxTabWyslane.TabIndex = 1;
            this.uxTabWyslane.Text = "Wysłane - oczekujące";
            this.uxTabWyslane.UseVisualStyleBackColor = true;
            // 
            // uxWyslaneIloscLabel
            // 
            this.uxWyslaneIloscLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslaneIloscLabel.Location = new System.Drawing.Point(293, 460);
            this.uxWyslaneIloscLabel.Name = "uxWyslaneIloscLabel";
            this.uxWyslaneIloscLabel.Size = new System.Drawing.Size(78, 13);
            this.uxWyslaneIloscLabel.TabIndex = 5;
            this.uxWyslaneIloscLabel.Text = "Ilość:";
            this.uxWyslaneIloscLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uxWyslaneFltRokLabel
            // 
            this.uxWyslaneFltRokLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslaneFltRokLabel.AutoSize = true;
            this.uxWyslaneFltRokLabel.Location = new System.Drawing.Point(180, 460);
            this.uxWyslaneFltRokLabel.Name = "uxWyslaneFltRokLabel";
            this.uxWyslaneFltRokLabel.Size = new System.Drawing.Size(30, 13);
            this.uxWyslaneFltRokLabel.TabIndex = 3;
            this.uxWyslaneFltRokLabel.Text = "Rok:";
            // 
            // uxWyslaneFltTypyPlikowJPKLabel
            // 
            this.uxWyslaneFltTypyPlikowJPKLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslaneFltTypyPlikowJPKLabel.AutoSize = true;
            this.uxWyslaneFltTypyPlikowJPKLabel.Location = new System.Drawing.Point(7, 460);
            this.uxWyslaneFltTypyPlikowJPKLabel.Name = "uxWyslaneFltTypyPlikowJPKLabel";
            this.uxWyslaneFltTypyPlikowJPKLabel.Size = new System.Drawing.Size(53, 13);
            this.uxWyslaneFltTypyPlikowJPKLabel.TabIndex = 1;
            this.uxWyslaneFltTypyPlikowJPKLabel.Text = "Typ pliku:";
            // 
            // uxWyslaneFltTypyPlikowJPKComboBox
            // 
            this.uxWyslaneFltTypyPlikowJPKComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslaneFltTypyPlikowJPKComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxWyslaneFltTypyPlikowJPKComboBox.FormattingEnabled = true;
            this.uxWyslaneFltTypyPlikowJPKComboBox.Location = new System.Drawing.Point(70, 457);
            this.uxWyslaneFltTypyPlikowJPKComboBox.Name = "uxWyslaneFltTypyPlikowJPKComboBox";
            this.uxWyslaneFltTypyPlikowJPKComboBox.Size = new System.Drawing.Size(60, 21);
            this.uxWyslaneFltTypyPlikowJPKComboBox.TabIndex = 2;
            this.uxWyslaneFltTypyPlikowJPKComboBox.SelectedIndexChanged += new System.EventHandler(this.uxWyslaneFltTypyPlikowJPKComboBox_SelectedIndexChanged);
            // 
            // uxWyslaneFltRokNumericUpDown
            // 
            this.uxWyslaneFltRokNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslaneFltRokNumericUpDown.Location = new System.Drawing.Point(216, 457);
            this.uxWyslaneFltRokNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.uxWyslaneFltRokNumericUpDown.Name = "uxWyslaneFltRokNumericUpDown";
            this.uxWyslaneFltRokNumericUpDown.Size = new System.Drawing.Size(61, 20);
            this.uxWyslaneFltRokNumericUpDown.TabIndex = 4;
            this.uxWyslaneFltRokNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.uxWyslaneFltRokNumericUpDown.TextChanged += new System.EventHandler(this.uxWyslaneFltRokNumericUpDown_TextChanged);
            // 
            // uxWyslaneSplitContainer
            // 
            this.uxWyslaneSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxWyslaneSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.uxWyslaneSplitContainer.Name = "uxWyslaneSplitContainer";
            // 
            // uxWyslaneSplitContainer.Panel1
            // 
            this.uxWyslaneSplitContainer.Panel1.Controls.Add(this.uxWyslaneTreeView);
            this.uxWyslaneSplitContainer.Panel1MinSize = 376;
            // 
            // uxWyslaneSplitContainer.Panel2
            // 
            this.uxWyslaneSplitContainer.Panel2.Controls.Add(this.uxWyslaneLogTreeView);
            this.uxWyslaneSplitContainer.Size = new System.Drawing.Size(769, 482);
            this.uxWyslaneSplitContainer.SplitterDistance = 376;
            this.uxWyslaneSplitContainer.SplitterWidth = 3;
            this.uxWyslaneSplitContainer.TabIndex = 0;
            // 
            // uxWyslaneTreeView
            // 
            this.uxWyslaneTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxWyslaneTreeView.CheckBoxes = true;
            this.uxWyslaneTreeView.Location = new System.Drawing.Point(6, 6);
            this.uxWyslaneTreeView.Name = "uxWyslaneTreeView";
            this.uxWyslaneTreeView.Size = new System.Drawing.Size(369, 445);
            this.uxWyslaneTreeView.TabIndex = 0;
            // 
            // uxWyslaneLogTreeView
            // 
            this.uxWyslaneLogTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxWyslaneLogTreeView.Location = new System.Drawing.Point(0, 6);
            this.uxWyslaneLogTreeView.Name = "uxWyslaneLogTreeView";
            this.uxWyslaneLogTreeView.Size = new System.Drawing.Size(385, 472);
            this.uxWyslaneLogTreeView.TabIndex = 0;
            // 
            // uxWyslanePodgladButton
            // 
            this.uxWyslanePodgladButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslanePodgladButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxWyslanePodgladButton.Location = new System.Drawing.Point(70, 484);
            this.uxWyslanePodgladButton.Name = "uxWyslanePodgladButton";
            this.uxWyslanePodgladButton.Size = new System.Drawing.Size(65, 46);
            this.uxWyslanePodgladButton.TabIndex = 7;
            this.uxWyslanePodgladButton.Text = "Podgląd (F3)";
            this.uxWyslanePodgladButton.UseVisualStyleBackColor = true;
            this.uxWyslanePodgladButton.Click += new System.EventHandler(this.uxWyslanePodgladButton_Click);
            // 
            // uxWyslaneOdswiezButton
            // 
            this.uxWyslaneOdswiezButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslaneOdswiezButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxWyslaneOdswiezButton.Location = new System.Drawing.Point(6, 484);
            this.uxWyslaneOdswiezButton.Name = "uxWyslaneOdswiezButton";
            this.uxWyslaneOdswiezButton.Size = new System.Drawing.Size(65, 46);
            this.uxWyslaneOdswiezButton.TabIndex = 6;
            this.uxWyslaneOdswiezButton.Text = "Odśwież (F5)";
            this.uxWyslaneOdswiezButton.UseVisualStyleBackColor = true;
            this.uxWyslaneOdswiezButton.Click += new System.EventHandler(this.uxWyslaneOdswiezButton_Click);
            // 
            // uxWyslanePobierzUPOButton
            // 
            this.uxWyslanePobierzUPOButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslanePobierzUPOButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxWyslanePobierzUPOButton.Location = new System.Drawing.Point(194, 484);
            this.uxWyslanePobierzUPOButton.Name = "uxWyslanePobierzUPOButton";
            this.uxWyslanePobierzUPOButton.Size = new System.Drawing.Size(181, 46);
            this.uxWyslanePobierzUPOButton.TabIndex = 9;
            this.uxWyslanePobierzUPOButton.Text = "Pobierz UPO (Ctrl+U)";
            this.uxWyslanePobierzUPOButton.UseVisualStyleBackColor = true;
            this.uxWyslanePobierzUPOButton.Click += new System.EventHandler(this.uxWyslanePobierzUPOButton_Click);
            // 
            // uxWyslaneUsunPlikiButton
            // 
            this.uxWyslaneUsunPlikiButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxWyslaneUsunPlikiButton.Location = new System.Drawing.Point(134, 484);
            this.uxWyslaneUsunPlikiButton.Name = "uxWyslaneUsunPlikiButton";
            this.uxWyslaneUsunPlikiButton.Size = new System.Drawing.Size(61, 46);
            this.uxWyslaneUsunPlikiButton.TabIndex = 8;
            this.uxWyslaneUsunPlikiButton.Text = "Usuń pliki (Del)";
            this.uxWyslaneUsunPlikiButton.UseVisualStyleBackColor = true;
            this.uxWyslaneUsunPlikiButton.Click += new System.EventHandler(this.uxWyslaneUsunPlikiButton_Click);
            // 
            // uxTabDoWyslania
            // 
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaDrukujRejestrZakupuButton);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaDrukujRejestrSprzedazyButton);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaIloscLabel);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaFltTypyPlikowJPKLabel);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaFltTypyPlikowJPKComboBox);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaFltRokLabel);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaFltRokNumericUpDown);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaSplitContainer);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaPodpiszIWyslijPlikiButton);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaPodgladButton);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaOdswiezButton);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaZapiszNaNosnikDanychButton);
            this.uxTabDoWyslania.Controls.Add(this.uxDoWyslaniaUsunPlikiButton);
            this.uxTabDoWyslania.Location = new System.Drawing.Point(4, 22);
            this.uxTabDoWyslania.Name = "uxTabDoWyslania";
            this.uxTabDoWyslania.Padding = new System.Windows.Forms.Padding(3);
            this.uxTabDoWyslania.Size = new System.Drawing.Size(769, 533);
            this.uxTabDoWyslania.TabIndex = 0;
            this.uxTabDoWyslania.Text = "Do wysłania";
            this.uxTabDoWyslania.UseVisualStyleBackColor = true;
            // 
            // uxDoWyslaniaDrukujRejestrZakupuButton
            // 
            this.uxDoWyslaniaDrukujRejestrZakupuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaDrukujRejestrZakupuButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxDoWyslaniaDrukujRejestrZakupuButton.Location = new System.Drawing.Point(531, 484);
            this.uxDoWyslaniaDrukujRejestrZakupuButton.Name = "uxDoWyslaniaDrukujRejestrZakupuButton";
            this.uxDoWyslaniaDrukujRejestrZakupuButton.Size = new System.Drawing.Size(100, 46);
            this.uxDoWyslaniaDrukujRejestrZakupuButton.TabIndex = 12;
            this.uxDoWyslaniaDrukujRejestrZakupuButton.Text = "Drukuj rejestr zakupu";
            this.uxDoWyslaniaDrukujRejestrZakupuButton.UseVisualStyleBackColor = true;
            this.uxDoWyslaniaDrukujRejestrZakupuButton.Click += new System.EventHandler(this.uxDoWyslaniaDrukujRejestrZakupuButton_Click);
            // 
            // uxDoWyslaniaDrukujRejestrSprzedazyButton
            // 
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.Location = new System.Drawing.Point(432, 484);
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.Name = "uxDoWyslaniaDrukujRejestrSprzedazyButton";
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.Size = new System.Drawing.Size(100, 46);
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.TabIndex = 11;
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.Text = "Drukuj rejestr sprzedaży";
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.UseVisualStyleBackColor = true;
            this.uxDoWyslaniaDrukujRejestrSprzedazyButton.Click += new System.EventHandler(this.uxDoWyslaniaDrukujRejestrSprzedazyButton_Click);
            // 
            // uxDoWyslaniaIloscLabel
            // 
            this.uxDoWyslaniaIloscLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaIloscLabel.Location = new System.Drawing.Point(293, 460);
            this.uxDoWyslaniaIloscLabel.Name = "uxDoWyslaniaIloscLabel";
            this.uxDoWyslaniaIloscLabel.Size = new System.Drawing.Size(78, 13);
            this.uxDoWyslaniaIloscLabel.TabIndex = 5;
            this.uxDoWyslaniaIloscLabel.Text = "Ilość:";
            this.uxDoWyslaniaIloscLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uxDoWyslaniaFltTypyPlikowJPKLabel
            // 
            this.uxDoWyslaniaFltTypyPlikowJPKLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaFltTypyPlikowJPKLabel.AutoSize = true;
            this.uxDoWyslaniaFltTypyPlikowJPKLabel.Location = new System.Drawing.Point(7, 460);
            this.uxDoWyslaniaFltTypyPlikowJPKLabel.Name = "uxDoWyslaniaFltTypyPlikowJPKLabel";
            this.uxDoWyslaniaFltTypyPlikowJPKLabel.Size = new System.Drawing.Size(53, 13);
            this.uxDoWyslaniaFltTypyPlikowJPKLabel.TabIndex = 1;
            this.uxDoWyslaniaFltTypyPlikowJPKLabel.Text = "Typ pliku:";
            // 
            // uxDoWyslaniaFltTypyPlikowJPKComboBox
            // 
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox.FormattingEnabled = true;
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox.Location = new System.Drawing.Point(70, 457);
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox.Name = "uxDoWyslaniaFltTypyPlikowJPKComboBox";
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox.Size = new System.Drawing.Size(60, 21);
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox.TabIndex = 2;
            this.uxDoWyslaniaFltTypyPlikowJPKComboBox.SelectedIndexChanged += new System.EventHandler(this.uxDoWyslaniaFltTypyPlikowJPKComboBox_SelectedIndexChanged);
            // 
            // uxDoWyslaniaFltRokLabel
            // 
            this.uxDoWyslaniaFltRokLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaFltRokLabel.AutoSize = true;
            this.uxDoWyslaniaFltRokLabel.Location = new System.Drawing.Point(180, 460);
            this.uxDoWyslaniaFltRokLabel.Name = "uxDoWyslaniaFltRokLabel";
            this.uxDoWyslaniaFltRokLabel.Size = new System.Drawing.Size(30, 13);
            this.uxDoWyslaniaFltRokLabel.TabIndex = 3;
            this.uxDoWyslaniaFltRokLabel.Text = "Rok:";
            // 
            // uxDoWyslaniaFltRokNumericUpDown
            // 
            this.uxDoWyslaniaFltRokNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaFltRokNumericUpDown.Location = new System.Drawing.Point(216, 457);
            this.uxDoWyslaniaFltRokNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.uxDoWyslaniaFltRokNumericUpDown.Name = "uxDoWyslaniaFltRokNumericUpDown";
            this.uxDoWyslaniaFltRokNumericUpDown.Size = new System.Drawing.Size(61, 20);
            this.uxDoWyslaniaFltRokNumericUpDown.TabIndex = 4;
            this.uxDoWyslaniaFltRokNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.uxDoWyslaniaFltRokNumericUpDown.TextChanged += new System.EventHandler(this.uxDoWyslaniaFltRokNumericUpDown_TextChanged);
            // 
            // uxDoWyslaniaSplitContainer
            // 
            this.uxDoWyslaniaSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxDoWyslaniaSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.uxDoWyslaniaSplitContainer.Name = "uxDoWyslaniaSplitContainer";
            // 
            // uxDoWyslaniaSplitContainer.Panel1
            // 
            this.uxDoWyslaniaSplitContainer.Panel1.Controls.Add(this.uxDoWyslaniaListBox);
            this.uxDoWyslaniaSplitContainer.Panel1MinSize = 376;
            // 
            // uxDoWyslaniaSplitContainer.Panel2
            // 
            this.uxDoWyslaniaSplitContainer.Panel2.Controls.Add(this.uxDoWyslaniaLogTreeView);
            this.uxDoWyslaniaSplitContainer.Size = new System.Drawing.Size(769, 482);
            this.uxDoWyslaniaSplitContainer.SplitterDistance = 376;
            this.uxDoWyslaniaSplitContainer.SplitterWidth = 3;
            this.uxDoWyslaniaSplitContainer.TabIndex = 0;
            // 
            // uxDoWyslaniaListBox
            // 
            this.uxDoWyslaniaListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxDoWyslaniaListBox.FormattingEnabled = true;
            this.uxDoWyslaniaListBox.HorizontalScrollbar = true;
            this.uxDoWyslaniaListBox.Location = new System.Drawing.Point(6, 6);
            this.uxDoWyslaniaListBox.Name = "uxDoWyslaniaListBox";
            this.uxDoWyslaniaListBox.Size = new System.Drawing.Size(369, 439);
            this.uxDoWyslaniaListBox.TabIndex = 0;
            this.uxDoWyslaniaListBox.SelectedIndexChanged += new System.EventHandler(this.uxDoWyslaniaListBox_SelectedIndexChanged);
            this.uxDoWyslaniaListBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.uxDoWyslaniaListBox_Format);
            // 
            // uxDoWyslaniaLogTreeView
            // 
            this.uxDoWyslaniaLogTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxDoWyslaniaLogTreeView.Location = new System.Drawing.Point(0, 6);
            this.uxDoWyslaniaLogTreeView.Name = "uxDoWyslaniaLogTreeView";
            this.uxDoWyslaniaLogTreeView.Size = new System.Drawing.Size(385, 472);
            this.uxDoWyslaniaLogTreeView.TabIndex = 0;
            // 
            // uxDoWyslaniaPodpiszIWyslijPlikiButton
            // 
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.Location = new System.Drawing.Point(194, 484);
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.Name = "uxDoWyslaniaPodpiszIWyslijPlikiButton";
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.Size = new System.Drawing.Size(120, 46);
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.TabIndex = 9;
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.Text = "Podpisz i wyślij (Ctrl+D)";
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.UseVisualStyleBackColor = true;
            this.uxDoWyslaniaPodpiszIWyslijPlikiButton.Click += new System.EventHandler(this.uxDoWyslaniaPodpiszIWyslijPlikiButton_Click);
            // 
            // uxDoWyslaniaPodgladButton
            // 
            this.uxDoWyslaniaPodgladButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaPodgladButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxDoWyslaniaPodgladButton.Location = new System.Drawing.Point(70, 484);
            this.uxDoWyslaniaPodgladButton.Name = "uxDoWyslaniaPodgladButton";
            this.uxDoWyslaniaPodgladButton.Size = new System.Drawing.Size(65, 46);
            this.uxDoWyslaniaPodgladButton.TabIndex = 7;
            this.uxDoWyslaniaPodgladButton.Text = "Podgląd (F3)";
            this.uxDoWyslaniaPodgladButton.UseVisualStyleBackColor = true;
            this.uxDoWyslaniaPodgladButton.Click += new System.EventHandler(this.uxDoWyslaniaPodgladButton_Click);
            // 
            // uxDoWyslaniaOdswiezButton
            // 
            this.uxDoWyslaniaOdswiezButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaOdswiezButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxDoWyslaniaOdswiezButton.Location = new System.Drawing.Point(6, 484);
            this.uxDoWyslaniaOdswiezButton.Name = "uxDoWyslaniaOdswiezButton";
            this.uxDoWyslaniaOdswiezButton.Size = new System.Drawing.Size(65, 46);
            this.uxDoWyslaniaOdswiezButton.TabIndex = 6;
            this.uxDoWyslaniaOdswiezButton.Text = "Odśwież (F5)";
            this.uxDoWyslaniaOdswiezButton.UseVisualStyleBackColor = true;
            this.uxDoWyslaniaOdswiezButton.Click += new System.EventHandler(this.uxDoWyslaniaOdswiezButton_Click);
            // 
            // uxDoWyslaniaZapiszNaNosnikDanychButton
            // 
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.Location = new System.Drawing.Point(313, 484);
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.Name = "uxDoWyslaniaZapiszNaNosnikDanychButton";
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.Size = new System.Drawing.Size(120, 46);
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.TabIndex = 10;
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.Text = "Zapisz na nośnik danych";
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.UseVisualStyleBackColor = true;
            this.uxDoWyslaniaZapiszNaNosnikDanychButton.Click += new System.EventHandler(this.uxDoWyslaniaZapiszNaNosnikDanychButton_Click);
            // 
            // uxDoWyslaniaUsunPlikiButton
            // 
            this.uxDoWyslaniaUsunPlikiButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDoWyslaniaUsunPlikiButton.Location = new System.Drawing.Point(134, 484);
            this.uxDoWyslaniaUsunPlikiButton.Name = "uxDoWyslaniaUsunPlikiButton";
            this.uxDoWyslaniaUsunPlikiButton.Size = new System.Drawing.Size(61, 46);
            this.uxDoWyslaniaUsunPlikiButton.TabIndex = 8;
            this.uxDoWyslaniaUsunPlikiButton.Text = "Usuń pliki (Del)";
            this.uxDoWyslaniaUsunPlikiButton.UseVisualStyleBackColor = true;
            this.uxDoWyslaniaUsunPlikiButton.Click += new System.EventHandler(this.uxDoWyslaniaUsunPlikiButton_Click);
            // 
            // uxWyborFirmy
            // 
            this.uxWyborFirmy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxWyborFirmy.Location = new System.Drawing.Point(703, 3);
            this.uxWyborFirmy.Name = "uxWyborFirmy";
            this.uxWyborFirmy.Size = new System.Drawing.Size(75, 23);
            this.uxWyborFirmy.TabIndex = 11;
            this.uxWyborFirmy.Text = "Zmiana firmy";
            this.uxWyborFirmy.UseVisualStyleBackColor = true;
            this.uxWyborFirmy.Click += new System.EventHandler(this.uxWyborFirmy_Click);
            // 
            // uxTabControl
            // 
            this.uxTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxTabControl.Controls.Add(this.uxTabDoWyslania);
            this.uxTabControl.Controls.Add(this.uxTabWyslane);
            this.uxTabControl.Controls.Add(this.uxTabUPOBledy);
            this.uxTabControl.Controls.Add(this.uxTabUPOOK);
            this.uxTabControl.Controls.Add(this.uxTabUPOArchiwum);
            this.uxTabControl.Location = new System.Drawing.Point(5, 8);
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedIndex = 0;
            this.uxTabControl.Size = new System.Drawing.Size(777, 559);
            this.uxTabControl.TabIndex = 0;
            this.uxTabControl.SelectedIndexChanged += new System.EventHandler(this.uxTabControl_SelectedIndexChanged);
            // 
            // JPKLista
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 570);
            this.Controls.Add(this.uxWyborFirmy);
            this.Controls.Add(this.uxTabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "JPKLista";
            this.Text = "Pliki JPK";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JPKLista_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.JPKLista_KeyUp);
            this.uxTabUPOArchiwum.ResumeLayout(false);
            this.uxTabUPOArchiwum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUPOArcFltRokNumericUpDown)).EndInit();
            this.uxUPOArcSplitContainer.Panel1.ResumeLayout(false);
            this.uxUPOArcSplitContainer.Panel2.ResumeLayout(false);
            this.uxUPOArcSplitContainer.ResumeLayout(false);
            this.uxTabUPOOK.ResumeLayout(false);
            this.uxTabUPOOK.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUPOOKFltRokNumericUpDown)).EndInit();
            this.uxUPOOKSplitContainer.Panel1.ResumeLayout(false);
            this.uxUPOOKSplitContainer.Panel2.ResumeLayout(false);
            this.uxUPOOKSplitContainer.ResumeLayout(false);
            this.uxTabUPOBledy.ResumeLayout(false);
            this.uxTabUPOBledy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUPOBledyFltRokNumericUpDown)).EndInit();
            this.uxUPOBledySplitContainer.Panel1.ResumeLayout(false);
            this.uxUPOBledySplitContainer.Panel2.ResumeLayout(false);
            this.uxUPOBledySplitContainer.ResumeLayout(false);
            this.uxTabWyslane.ResumeLayout(false);
            this.uxTabWyslane.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWyslaneFltRokNumericUpDown)).EndInit();
            this.uxWyslaneSplitContainer.Panel1.ResumeLayout(false);
            this.uxWyslaneSplitContainer.Panel2.ResumeLayout(false);
            this.uxWyslaneSplitContainer.ResumeLayout(false);
            this.uxTabDoWyslania.ResumeLayout(false);
            this.uxTabDoWyslania.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDoWyslaniaFltRokNumericUpDown)).EndInit();
            this.uxDoWyslaniaSplitContainer.Panel1.ResumeLayout(false);
            this.uxDoWyslaniaSplitContainer.Panel2.ResumeLayout(false);
            this.uxDoWyslaniaSplitContainer.ResumeLayout(false);
            this.uxTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer uxDoWyslaniaTimer;
        private System.Windows.Forms.TabPage uxTabUPOArchiwum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown uxUPOArcFltRokNumericUpDown;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox uxUPOArcFltTypyPlikowJPKComboBox;
        private System.Windows.Forms.Label uxUPOArcIloscLabel;
        private System.Windows.Forms.SplitContainer uxUPOArcSplitContainer;
        private Common.TreeViewEx uxUPOArcTreeView;
        private System.Windows.Forms.TreeView uxUPOArcLogTreeView;
        private System.Windows.Forms.Button uxUPOArcPodgladButton;
        private System.Windows.Forms.Button uxUPOArcDrukujButton;
        private System.Windows.Forms.Button uxUPOArcOdswiezButton;
        private System.Windows.Forms.TabPage uxTabUPOOK;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown uxUPOOKFltRokNumericUpDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox uxUPOOKFltTypyPlikowJPKComboBox;
        private System.Windows.Forms.Label uxUPOOKIloscLabel;
        private System.Windows.Forms.SplitContainer uxUPOOKSplitContainer;
        private Common.TreeViewEx uxUPOOKTreeView;
        private System.Windows.Forms.TreeView uxUPOOKLogTreeView;
        private System.Windows.Forms.Button uxUPOOKPodgladButton;
        private System.Windows.Forms.Button uxUPOOKPrzeniesDoArchiwumButton;
        private System.Windows.Forms.Button uxUPOOKDrukujButton;
        private System.Windows.Forms.Button uxUPOOKOdswiezButton;
        private System.Windows.Forms.TabPage uxTabUPOBledy;
        private System.Windows.Forms.NumericUpDown uxUPOBledyFltRokNumericUpDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox uxUPOBledyFltTypyPlikowJPKComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label uxUPOBledyIloscLabel;
        private System.Windows.Forms.SplitContainer uxUPOBledySplitContainer;
        private Common.TreeViewEx uxUPOBledyTreeView;
        private System.Windows.Forms.TreeView uxUPOBledyLogTreeView;
        private System.Windows.Forms.Button uxUPOBledyCofnijDoOczekujacychButton;
        private System.Windows.Forms.Button uxUPOBledyPodgladButton;
        private System.Windows.Forms.Button uxUPOBledyUsunPlikiButton;
        private System.Windows.Forms.Button uxUPOBledyOdswiezButton;
        private System.Windows.Forms.TabPage uxTabWyslane;
        private System.Windows.Forms.Label uxWyslaneIloscLabel;
        private System.Windows.Forms.Label uxWyslaneFltRokLabel;
        private System.Windows.Forms.Label uxWyslaneFltTypyPlikowJPKLabel;
        private System.Windows.Forms.ComboBox uxWyslaneFltTypyPlikowJPKComboBox;
        private System.Windows.Forms.NumericUpDown uxWyslaneFltRokNumericUpDown;
        private System.Windows.Forms.SplitContainer uxWyslaneSplitContainer;
        private Common.TreeViewEx uxWyslaneTreeView;
        private System.Windows.Forms.TreeView uxWyslaneLogTreeView;
        private System.Windows.Forms.Button uxWyslanePodgladButton;
        private System.Windows.Forms.Button uxWyslaneOdswiezButton;
        private System.Windows.Forms.Button uxWyslanePobierzUPOButton;
        private System.Windows.Forms.Button uxWyslaneUsunPlikiButton;
        private System.Windows.Forms.TabPage uxTabDoWyslania;
        private System.Windows.Forms.Label uxDoWyslaniaIloscLabel;
        private System.Windows.Forms.Label uxDoWyslaniaFltTypyPlikowJPKLabel;
        private System.Windows.Forms.ComboBox uxDoWyslaniaFltTypyPlikowJPKComboBox;
        private System.Windows.Forms.Label uxDoWyslaniaFltRokLabel;
        private System.Windows.Forms.NumericUpDown uxDoWyslaniaFltRokNumericUpDown;
        private System.Windows.Forms.SplitContainer uxDoWyslaniaSplitContainer;
        private Common.CheckedListBoxEx uxDoWyslaniaListBox;
        private System.Windows.Forms.TreeView uxDoWyslaniaLogTreeView;
        private System.Windows.Forms.Button uxDoWyslaniaPodpiszIWyslijPlikiButton;
        private System.Windows.Forms.Button uxDoWyslaniaPodgladButton;
        private System.Windows.Forms.Button uxDoWyslaniaOdswiezButton;
        private System.Windows.Forms.Button uxDoWyslaniaZapiszNaNosnikDanychButton;
        private System.Windows.Forms.Button uxDoWyslaniaUsunPlikiButton;
        private System.Windows.Forms.TabControl uxTabControl;
        private System.Windows.Forms.Button uxWyborFirmy;
        private System.Windows.Forms.Button uxDoWyslaniaDrukujRejestrZakupuButton;
        private System.Windows.Forms.Button uxDoWyslaniaDrukujRejestrSprzedazyButton;
    }
}
