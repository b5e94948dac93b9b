using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Xunit;

namespace eDeklaracjeKlasyka.Tests
{
    /// <summary>
    /// Wysyłka i UPO przez RemoteOpeDekl / RemoteOpeJPK do serwera zastępczego na wolnym porcie.
    /// </summary>
    public class WysylkaTests
    {
        /// <summary>
        /// Binding a TcpListener to port 0 lets the OS pick a free loopback port, which is read and
        /// then released so the gateway can bind it. Config is static and shared, so calling
        /// Uruchom again moves every later call onto the new port. Tests here pass 0 for a normal
        /// reply, and 60 to get the "in progress" answer.
        /// </summary>
        static Bramka.Bramka Uruchom(int _opoznienie)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Bramka.Bramka bramka = new Bramka.Bramka(port, _opoznienie);
            bramka.Start();
            Config.SerwisEDeklaracji = string.Format("http://127.0.0.1:{0}/bramka/", port);
            Config.SerwisJPK = string.Format("http://127.0.0.1:{0}/test/jpk/", port);
            return bramka;
        }

        /// <summary>
        /// Writes the PIT11 sample as d.EDK, marked to be sent, and converts it to XML. A failed
        /// conversion fails the test with the converter's own message. With _autoryzuj set,
        /// authorization data is attached to the declaration.
        /// </summary>
        static PlikDeklaracji Deklaracja(KatalogRoboczy _k, bool _autoryzuj)
        {
            PlikDeklaracji pd = new PlikDeklaracji(_k.Zapisz("d.EDK", Pomocnik.PIT11), StatusPliku.DoWyslania);
            string err;
            Assert.True(pd.ConvertKLA2XML(out err), err);
            if (_autoryzuj)
                pd.Authorize("7770000002", "JAN", "KOWALSKI", new DateTime(1985, 1, 1), 100m);
            return pd;
        }

        /// <summary>
        /// Path.GetFileName drops any directory, so _plik may be a full path or a bare name. For
        /// example, folder "Wyslane/UPO - OK" and ".../Wyslane/d.xml" give Firma/Wyslane/UPO -
        /// OK/d.xml.
        /// </summary>
        static string W(KatalogRoboczy _k, string _folder, string _plik)
        {
            return Path.Combine(Path.Combine(_k.Firma, _folder), Path.GetFileName(_plik));
        }

        /// <summary>
        /// Covers the full success path: an unsigned but authorized declaration is sent, gets an OK
        /// UPO, and is archived.
        /// </summary>
        [Fact]
        public void Deklaracja_BezPodpisuZAutoryzacja_UPOOKIArchiwum()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                Bramka.Bramka bramka = Uruchom(0);
                try
                {
                    PlikDeklaracji pd = Deklaracja(k, true);
                    RemoteOpeDekl ro = new RemoteOpeDekl();
                    ro.SendFile(pd.xmlFSpec, false);
                    string wyslany = W(k, "Wyslane", pd.xmlFSpec);
                    Assert.True(File.Exists(wyslany));
                    // Sending moves the XML out of its source folder into Wyslane and leaves a
                    // .ref.xml beside it, which later steps use to read the reference number.
                    Assert.False(File.Exists(pd.xmlFSpec));
                    Assert.True(File.Exists(Path.ChangeExtension(wyslany, ".ref.xml")));

                    ro.GetUPO(wyslany, Tryb.deklaracje);
                    string ok = W(k, "Wyslane/UPO - OK", wyslany);
                    XmlDocument upo = new XmlDocument();
                    upo.Load(Path.ChangeExtension(ok, ".upo.xml"));
                    Assert.Equal("PIT11", upo.SelectSingleNode("/Potwierdzenie/KodFormularza").InnerText);
                    Assert.Equal("7770000002", upo.SelectSingleNode("/Potwierdzenie/NIP").InnerText);
                    // The reference number in the UPO must match the one Plik reads from the
                    // .ref.xml kept beside the file.
                    Assert.Equal(new Plik(ok, StatusPliku.UPOOK, Tryb.deklaracje).GetRefNum(), upo.SelectSingleNode("/Potwierdzenie/NumerReferencyjny").InnerText);
                    Assert.True(File.Exists(Path.ChangeExtension(ok, ".ref.xml")));
                    Assert.True(File.Exists(ok));

                    // Archiving must move both the declaration and its .upo.xml out of "UPO - OK".
                    new Plik(ok, StatusPliku.UPOOK, Tryb.deklaracje).PrzeniesDoArchiwum();
                    Assert.True(File.Exists(W(k, "Wyslane/UPO - Archiwum", Path.ChangeExtension(ok, ".upo.xml"))));
                    Assert.True(File.Exists(W(k, "Wyslane/UPO - Archiwum", ok)));
                    Assert.Contains("GetUPO", File.ReadAllText(Path.Combine(k.Firma, "Log/EDeclaration.log")));
                }
                finally { bramka.Stop(); }
            }
        }

        /// <summary>
        /// Passing true as the second argument to SendFile is the signed case, so no authorization
        /// data is needed for the UPO to come back OK.
        /// </summary>
        [Fact]
        public void Deklaracja_PodpisanaPrzechodzi()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                Bramka.Bramka bramka = Uruchom(0);
                try
                {
                    PlikDeklaracji pd = Deklaracja(k, false);
                    RemoteOpeDekl ro = new RemoteOpeDekl();
                    ro.SendFile(pd.xmlFSpec, true);
                    ro.GetUPO(W(k, "Wyslane", pd.xmlFSpec), Tryb.deklaracje);
                    Assert.True(File.Exists(W(k, "Wyslane/UPO - OK", Path.ChangeExtension(pd.xmlFSpec, ".upo.xml"))));
                }
                finally { bramka.Stop(); }
            }
        }

        /// <summary>
        /// With neither a signature nor authorization, the gateway rejects the document. GetUPO
        /// throws, and the file goes to "UPO - Bledy" with its error message kept.
        /// </summary>
        [Fact]
        public void Deklaracja_BezPodpisuIAutoryzacji_UPOBledyICofniecie()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                Bramka.Bramka bramka = Uruchom(0);
                try
                {
                    PlikDeklaracji pd = Deklaracja(k, false);
                    RemoteOpeDekl ro = new RemoteOpeDekl();
                    ro.SendFile(pd.xmlFSpec, false);
                    Exception ex = Assert.ThrowsAny<Exception>(() => ro.GetUPO(W(k, "Wyslane", pd.xmlFSpec), Tryb.deklaracje));
                    Assert.Contains("bez podpisu", ex.Message);
                    string blad = W(k, "Wyslane/UPO - Bledy", pd.xmlFSpec);
                    Plik p = new Plik(blad, StatusPliku.UPOBlad, Tryb.deklaracje);
                    Assert.StartsWith("Dokument bez podpisu", p.GetUPOErrMsg());

                    // Undoing the error returns the file to Wyslane and removes its .err.xml, so
                    // it can be polled again.
                    p.CofnijDoWyslanychOczekujacych();
                    Assert.True(File.Exists(W(k, "Wyslane", pd.xmlFSpec)));
                    Assert.False(File.Exists(Path.ChangeExtension(blad, ".err.xml")));
                }
                finally { bramka.Stop(); }
            }
        }

        /// <summary>
        /// The delayed gateway answers that the document is still being processed. GetUPO throws,
        /// but the file must not move out of Wyslane.
        /// </summary>
        [Fact]
        public void Deklaracja_WTrakciePrzetwarzaniaZostajeWOczekujacych()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                Bramka.Bramka bramka = Uruchom(60);
                try
                {
                    PlikDeklaracji pd = Deklaracja(k, true);
                    RemoteOpeDekl ro = new RemoteOpeDekl();
                    ro.SendFile(pd.xmlFSpec, false);
                    Exception ex = Assert.ThrowsAny<Exception>(() => ro.GetUPO(W(k, "Wyslane", pd.xmlFSpec), Tryb.deklaracje));
                    Assert.StartsWith("Dokument w trakcie przetwarzania", ex.Message);
                    Assert.True(File.Exists(W(k, "Wyslane", pd.xmlFSpec)));
                }
                finally { bramka.Stop(); }
            }
        }

        /// <summary>
        /// The JPK path sends a converted JPK_VAT file and expects an OK UPO naming JPK_VAT. It
        /// also expects at least one file left in the "JPK - Wysylanie" folder.
        /// </summary>
        [Fact]
        public void JPK_WysylkaIUPO()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                Bramka.Bramka bramka = Uruchom(0);
                try
                {
                    PlikJPK plik = new PlikJPK(k.Zapisz("v.JPK", Pomocnik.JPKVAT), StatusPliku.DoWyslania);
                    string err;
                    Assert.True(plik.ConvertKLA2XML(out err), err);
                    RemoteOpeJPK ro = new RemoteOpeJPK();
                    ro.SendFile(plik.xmlFSpec);
                    string wyslany = W(k, "Wyslane", plik.xmlFSpec);
                    ro.GetUPO(wyslany, Tryb.jpk);
                    XmlDocument upo = new XmlDocument();
                    upo.Load(W(k, "Wyslane/UPO - OK", Path.ChangeExtension(wyslany, ".upo.xml")));
                    Assert.Equal("JPK_VAT", upo.SelectSingleNode("/Potwierdzenie/KodFormularza").InnerText);
                    Assert.True(Directory.GetFiles(Path.Combine(k.Firma, "JPK - Wysylanie")).Length > 0);
                }
                finally { bramka.Stop(); }
            }
        }

        /// <summary>
        /// Two gateway runs share one working folder. In the first, the unknown root element Inny
        /// is rejected and its error lands in "UPO - Bledy". In the second, a delayed reply leaves
        /// the file waiting in Wyslane.
        /// </summary>
        [Fact]
        public void JPK_OdrzuconyTrafiaDoUPOBledy_OczekujacyZostaje()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                Bramka.Bramka bramka = Uruchom(0);
                try
                {
                    string inny = k.Zapisz("JPK_inny.xml", "<Inny/>");
                    RemoteOpeJPK ro = new RemoteOpeJPK();
                    ro.SendFile(inny);
                    Assert.ThrowsAny<Exception>(() => ro.GetUPO(W(k, "Wyslane", inny), Tryb.jpk));
                    Assert.Contains("nieznany dokument Inny", File.ReadAllText(W(k, "Wyslane/UPO - Bledy", Path.ChangeExtension(inny, ".err.xml"))));
                }
                finally { bramka.Stop(); }

                // This restarts on a new free port, and Uruchom redirects Config to it before the
                // next RemoteOpeJPK is created.
                bramka = Uruchom(60);
                try
                {
                    string jpk = k.Zapisz("JPK_czeka.xml", "<JPK/>");
                    RemoteOpeJPK ro = new RemoteOpeJPK();
                    ro.SendFile(jpk);
                    Assert.ThrowsAny<Exception>(() => ro.GetUPO(W(k, "Wyslane", jpk), Tryb.jpk));
                    Assert.True(File.Exists(W(k, "Wyslane", jpk)));
                }
                finally { bramka.Stop(); }
            }
        }
    }
}
