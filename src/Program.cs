/*
 * Entry point. Before the Windows Forms loop starts, it adds TLS 1.1 and 1.2 to the protocols
 * already enabled for ServicePointManager connections, then runs Form1 as the main window.
 */
using System;
using System.Windows.Forms;
using System.Net;

namespace eDeklaracjeKlasyka
{
    //=================================
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | ServicePointManager.SecurityProtocol;
            }
            catch (NotSupportedException ex)
            {
                // A failure is only reported; the application still starts with the previous
                // protocol set.
                System.Windows.Forms.MessageBox.Show("Nie udało się włączyć protokołu TLS 1.1 i 1.2. " + ex.Message + "\r\n" + ex.StackTrace);
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
    //=================================
}
