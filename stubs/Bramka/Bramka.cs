// Serwer zastępczy (stand-in) bramek e-Deklaracji i JPK, których z tej maszyny nie da się
// osiągnąć. Program konsolowy na http://127.0.0.1:<port>/ (HttpListener):
//   .../sendDocument, .../requestUPO?refId=   - e-Deklaracje (np. SerwisEDeklaracji = http://127.0.0.1:<port>/bramka/)
//   .../upload, .../status?refId=             - JPK (np. SerwisJPK = http://127.0.0.1:<port>/test/jpk/)
// Każdy przyjęty dokument dostaje numer referencyjny i jest naprawdę sprawdzany; do upływu
// opóźnienia (--opoznienie <sekundy>) odpowiedź to "w trakcie przetwarzania" (301 / 120), potem
// 200 z UPO albo końcowy błąd 4xx z opisem. Klucz prywatny certyfikatu JPKMF jest w JPKMF.pfx.
// Uruchomienie: mono Bramka.exe <port> [--opoznienie <sekundy>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;

namespace Bramka
{
    public class Bramka
    {
        class Dokument
        {
            public DateTime Gotowy;
            public int Status;
            public string Opis;
            public string Upo = string.Empty;
        }

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Dokument> dokumenty = new Dictionary<string, Dokument>();
        readonly TimeSpan opoznienie;
        int licznik;

        public Bramka(int _port, int _opoznienieSekundy)
        {
            opoznienie = TimeSpan.FromSeconds(_opoznienieSekundy);
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", _port));
        }

        public static void Main(string[] _args)
        {
            int port = _args.Length > 0 ? Convert.ToInt32(_args[0]) : 8089;
            int opoznienie = _args.Length > 2 && _args[1] == "--opoznienie" ? Convert.ToInt32(_args[2]) : 0;
            Bramka bramka = new Bramka(port, opoznienie);
            bramka.Start();
            Console.WriteLine("Bramka zastępcza: http://127.0.0.1:{0}/ (opóźnienie {1} s)", port, opoznienie);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Obsluz(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Obsluz(HttpListenerContext _context)
        {
            string path = _context.Request.Url.AbsolutePath;
            string body;
            using (StreamReader reader = new StreamReader(_context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            XmlDocument odp;
            int kodHttp = 200;
            if (path.EndsWith("/sendDocument"))
                odp = Przyjmij(body, SprawdzDeklaracje(body));
            else if (path.EndsWith("/upload"))
                odp = Przyjmij(body, SprawdzJPK(body));
            else if (path.EndsWith("/requestUPO") || path.EndsWith("/status"))
                odp = Stan(_context.Request.QueryString["refId"] ?? string.Empty, path.EndsWith("/status"));
            else
            {
                kodHttp = 404;
                odp = Odpowiedz(string.Empty, 404, "Nieznana operacja " + path, string.Empty);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(odp.OuterXml);
            _context.Response.StatusCode = kodHttp;
            _context.Response.ContentType = "text/xml; charset=utf-8";
            _context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            _context.Response.Close();
        }

        XmlDocument Przyjmij(string _body, Dokument _dokument)
        {
            string refId;
            lock (dokumenty)
            {
                refId = string.Format("{0:x8}{1:x16}", ++licznik, DateTime.Now.Ticks);
                _dokument.Gotowy = DateTime.Now + opoznienie;
                dokumenty[refId] = _dokument;
            }
            if (_dokument.Status == 200)
            {
                XmlDocument upo = new XmlDocument();
                upo.LoadXml(_dokument.Upo);
                upo.DocumentElement["NumerReferencyjny"].InnerText = refId;
                _dokument.Upo = upo.OuterXml;
            }
            return Odpowiedz(refId, 100, "Dokument został przyjęty do przetwarzania.", string.Empty);
        }

        XmlDocument Stan(string _refId, bool _jpk)
        {
            Dokument d;
            lock (dokumenty)
            {
                dokumenty.TryGetValue(_refId, out d);
            }
            if (d == null)
                return Odpowiedz(_refId, 300, "Brak dokumentu o numerze referencyjnym " + _refId + ".", string.Empty);
            if (DateTime.Now < d.Gotowy)
                return Odpowiedz(_refId, _jpk ? 120 : 301, _jpk ? "Trwa przetwarzanie pliku." : "Dokument w trakcie przetwarzania, sprawdź wynik następnej weryfikacji dokumentu", string.Empty);
            return Odpowiedz(_refId, d.Status, d.Opis, d.Upo);
        }

        /// <summary>
        /// Deklaracja przechodzi, gdy jest poprawnym XML z korzeniem Deklaracja i ma poprawny podpis
        /// XML albo pełne dane autoryzujące.
        /// </summary>
        Dokument SprawdzDeklaracje(string _xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            try { doc.LoadXml(_xml); }
            catch (XmlException ex) { return Blad(401, "Weryfikacja negatywna - dokument nie jest poprawnym XML: " + ex.Message); }
            if (doc.DocumentElement.LocalName != "Deklaracja")
                return Blad(401, "Weryfikacja negatywna - nieznany dokument " + doc.DocumentElement.LocalName + ".");

            XmlNodeList podpisy = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (podpisy.Count > 0)
            {
                SignedXml signedXml = new SignedXml(doc);
                signedXml.LoadXml((XmlElement)podpisy[0]);
                if (!signedXml.CheckSignature())
                    return Blad(403, "Dokument z niepoprawnym podpisem.");
            }
            else
            {
                foreach (string pole in new[] { "NIP", "ImiePierwsze", "Nazwisko", "DataUrodzenia", "Kwota" })
                {
                    if (Wartosc(doc, "DaneAutoryzujace", pole) == string.Empty)
                        return Blad(403, "Dokument bez podpisu i bez pełnych danych autoryzujących (brak " + pole + ").");
                }
            }
            return Poprawny(doc, Encoding.UTF8.GetBytes(_xml));
        }

        /// <summary>
        /// Plik JPK przechodzi, gdy klucz odszyfrowuje się kluczem serwera, skrót SHA-256 zgadza się
        /// z odszyfrowaną treścią, a treść jest XML z korzeniem JPK.
        /// </summary>
        Dokument SprawdzJPK(string _upload)
        {
            try
            {
                XmlDocument upload = new XmlDocument();
                upload.LoadXml(_upload);
                XmlElement plik = upload.DocumentElement["Plik"];
                byte[] tresc;
                try
                {
                    RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)KluczSerwera().PrivateKey;
                    using (Aes aes = Aes.Create())
                    {
                        aes.Key = rsa.Decrypt(Convert.FromBase64String(plik["Klucz"].InnerText), false);
                        aes.IV = Convert.FromBase64String(plik["IV"].InnerText);
                        byte[] zaszyfrowane = Convert.FromBase64String(plik["Zawartosc"].InnerText);
                        using (ICryptoTransform dec = aes.CreateDecryptor())
                        {
                            tresc = dec.TransformFinalBlock(zaszyfrowane, 0, zaszyfrowane.Length);
                        }
                    }
                }
                catch (CryptographicException ex)
                {
                    return Blad(415, "Nie udało się odszyfrować pliku: " + ex.Message);
                }
                using (SHA256 sha = SHA256.Create())
                {
                    if (Convert.ToBase64String(sha.ComputeHash(tresc)) != plik["SkrotSHA256"].InnerText)
                        return Blad(416, "Skrót SHA-256 nie zgadza się z treścią pliku.");
                }
                XmlDocument jpk = new XmlDocument();
                jpk.LoadXml(new StreamReader(new MemoryStream(tresc), true).ReadToEnd());
                if (jpk.DocumentElement.LocalName != "JPK")
                    return Blad(401, "Weryfikacja negatywna - nieznany dokument " + jpk.DocumentElement.LocalName + ".");
                return Poprawny(jpk, tresc);
            }
            catch (Exception ex)
            {
                return Blad(401, "Weryfikacja negatywna - błędny plik: " + ex.Message);
            }
        }

        static X509Certificate2 KluczSerwera()
        {
            using (Stream s = typeof(Bramka).Assembly.GetManifestResourceStream("JPKMF.pfx"))
            {
                byte[] pfx = new byte[s.Length];
                s.Read(pfx, 0, pfx.Length);
                return new X509Certificate2(pfx, string.Empty, X509KeyStorageFlags.Exportable);
            }
        }

        static Dokument Blad(int _status, string _opis)
        {
            return new Dokument { Status = _status, Opis = _opis };
        }

        static Dokument Poprawny(XmlDocument _doc, byte[] _tresc)
        {
            XmlDocument upo = new XmlDocument();
            XmlElement root = upo.CreateElement("Potwierdzenie");
            upo.AppendChild(root);
            string skrot;
            using (SHA256 sha = SHA256.Create())
            {
                skrot = Convert.ToBase64String(sha.ComputeHash(_tresc));
            }
            string[,] pola = {
                { "NumerReferencyjny", string.Empty },
                { "DataWplyniecia", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") },
                { "SkrotDokumentu", skrot },
                { "KodFormularza", Wartosc(_doc, "Naglowek", "KodFormularza") },
                { "NIP", Wartosc(_doc, "Podmiot1", "NIP") } };
            for (int i = 0; i < pola.GetLength(0); i++)
            {
                root.AppendChild(upo.CreateElement(pola[i, 0])).InnerText = pola[i, 1];
            }
            return new Dokument { Status = 200, Opis = "Przetwarzanie dokumentu zakończone poprawnie, pobierz UPO.", Upo = upo.OuterXml };
        }

        /// <summary>
        /// Tekst pierwszego elementu _pole w elemencie _sekcja (w dowolnej przestrzeni nazw i głębokości).
        /// </summary>
        static string Wartosc(XmlDocument _doc, string _sekcja, string _pole)
        {
            XmlNode n = _doc.SelectSingleNode(string.Format("//*[local-name()='{0}']//*[local-name()='{1}']", _sekcja, _pole));
            return n == null ? string.Empty : n.InnerText.Trim();
        }

        static XmlDocument Odpowiedz(string _refId, int _status, string _opis, string _upo)
        {
            XmlDocument odp = new XmlDocument();
            XmlElement root = odp.CreateElement("Odpowiedz");
            odp.AppendChild(root);
            root.AppendChild(odp.CreateElement("NumerReferencyjny")).InnerText = _refId;
            root.AppendChild(odp.CreateElement("Status")).InnerText = _status.ToString();
            root.AppendChild(odp.CreateElement("Opis")).InnerText = _opis;
            root.AppendChild(odp.CreateElement("UPO")).InnerText = _upo;
            return odp;
        }
    }
}
