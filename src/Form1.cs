/*
 * Main MDI frame of the application. On load it copies the configuration into Globals and
 * registers a certificate-validation callback. Once shown, it immediately opens the
 * company-selection child. Each menu item opens a child form through ShowChildForm, which disables
 * the menu bar and gives the child a reference to this frame; the menu stays disabled until
 * EnableFrame is called. When the company form closes, the title shows the chosen company and the
 * configured start list opens. A static helper maps declaration symbols to TypDeklaracji values.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;

namespace eDeklaracjeKlasyka
{
    //===============================
    public partial class Form1 : Form, IFrameForm
    {
        //--------
        private string frameTitleBase = "Dalnerix ERP e-Deklaracje Klasyka";

        /// <summary>
        /// Holds the most recently opened company-selection form so that its close handler can read
        /// the OK flag.
        /// </summary>
        private WyborFirmy cfWyborFirmy;

        //--------
        public Form1()
        {
            InitializeComponent();
        }

        //------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Config must be read first, because the lines below copy its values into Globals.
            Config.ReadConfig();

            Globals.Firma = Config.FirmaStartowa;
            Globals.Timer = Config.Timer;

            Globals.SerwisEDeklaracji = Config.SerwisEDeklaracji;
            Globals.SerwisJPK = Config.SerwisJPK;
            Globals.OknoStartowe = Config.OknoStartowe;
            Globals.WysylajPlikiJPK = Config.WysylajPlikiJPK;

            // Until a company is chosen, the title carries a "no company selected" marker.
            this.Text = string.Format("{0} ({1})", frameTitleBase, "nie wybrano firmy");

            // Adds a callback that accepts a server certificate only when there are no SSL policy
            // errors; it applies to every ServicePointManager connection in the process.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
        }

        //-----
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The handler ignores its arguments, so passing nulls is enough to make company
            // selection the first window shown.
            zmianaFirmyToolStripMenuItem_Click(null, null);
        }

        //------
        private void deklaracjeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChildForm(new DeklaracjeLista());
        }

        //-----
        private void jpkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChildForm(new JPKLista());
        }

        //----
        private void konfiguracjaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChildForm(new Konfiguracja());
        }

        //-----
        private void zmianaFirmyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new form is created on each call and overwrites the field, so the close handler
            // always sees the latest one.
            cfWyborFirmy = new WyborFirmy();
            cfWyborFirmy.FormClosed += cfWyborFirmy_FormClosed;
            ShowChildForm(cfWyborFirmy);
        }

        //-----
        private void cfWyborFirmy_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Globals.zalogowany)
            {
                this.Text = string.Format("{0} ({1})", frameTitleBase, Globals.Firma);
            }
            else
            {
                this.Text = string.Format("{0} ({1})", frameTitleBase, "nie wybrano firmy");
            }

            // A start list opens only when login succeeded and the selection form reported OK;
            // otherwise no child is opened.
            if (Globals.zalogowany && (cfWyborFirmy != null && cfWyborFirmy.OK))               
            {
                if (Globals.OknoStartowe == TypDokumentow.Deklaracje)
                {
                    ShowChildForm(new DeklaracjeLista());
                }
                else
                {
                    ShowChildForm(new JPKLista());
                }
            }
        }

        //-----
        private void oProgramieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChildForm(new OProgramie());
        }

        //-------        
        private void koniecToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //-------------
        #region IFrameForm Members

        public Form FrameForm
        {
            get 
            { 
                return this;
            }
        }

        //--
        private void DisableFrame()
        {
            menuStrip1.Enabled = false;
        }
        
        //--
        public void EnableFrame()
        {
            // Re-enables the menu bar that ShowChildForm disabled.
            menuStrip1.Enabled = true;
        }
        #endregion        

        //--------
        private void ShowChildForm(ChildForm _childForm)
        {
            // The menu is disabled before the child appears, so no second child can be opened from
            // it. Show is modeless, so this method returns at once.
            DisableFrame();
            _childForm.FrameForm = this;
            _childForm.Show();
        }

        //------
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            Utils.DeleteTempFiles();
        }
    }

    //========================
    public static class TypDeklaracjiUtils
    {
        public static TypDeklaracji Symbol2Typ(string _symbol)
        {
            // Both PIT4R and PIT4RK map to PIT4RK. Any other symbol, including null, falls through
            // to Brak.
            switch (_symbol)
            {
                case "PIT4R": return TypDeklaracji.PIT4RK;
                case "PIT4RK": return TypDeklaracji.PIT4RK;
                case "PIT4RP": return TypDeklaracji.PIT4RP;
                case "PIT8AR": return TypDeklaracji.PIT8AR;
                case "PIT11": return TypDeklaracji.PIT11;
                case "PIT40": return TypDeklaracji.PIT40;
                case "IFT1": return TypDeklaracji.IFT1;
                case "IFT1R": return TypDeklaracji.IFT1R;
                case "VAT7": return TypDeklaracji.VAT7;
                case "VAT7K": return TypDeklaracji.VAT7K;
                case "VAT7D": return TypDeklaracji.VAT7D;
                case "VATUE": return TypDeklaracji.VATUE;
                case "VATUE_A": return TypDeklaracji.VATUE_A;
                case "VATUE_B": return TypDeklaracji.VATUE_B;
                case "VATUE_C": return TypDeklaracji.VATUE_C;
                case "VAT27": return TypDeklaracji.VAT27;
                case "VAT27K": return TypDeklaracji.VAT27K;
                default: return TypDeklaracji.Brak;
            }
        }
    }    
}
