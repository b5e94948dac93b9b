// Zastępstwo (stub) biblioteki klienta bramki e-Deklaracji, której żaden rejestr pakietów nie
// udostępnia. Zawiera tylko członków wywoływanych przez RemoteOpeDekl. Rozmawia po HTTP z serwerem
// pod ServerAdress (tu: serwer zastępczy stubs/Bramka) i zapisuje każde wywołanie w LogFilePath.
// Karta z podpisem jest zastąpiona certyfikatem testowym z kluczem (podpis.pfx w tym folderze):
// dokument jest podpisywany podpisem XML otoczonym (enveloped), z certyfikatem w KeyInfo.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace Comarch.EDeclarations
{
    public class EDeclarationStatus
    {
        public bool OperationSuccessful { get; set; }
        public string RefNum { get; set; } = string.Empty;
        public int Code { get; set; }
        public string Description { get; set; } = string.Empty;
        public string Exception { get; set; } = string.Empty;
        public string SelectedCertificateThumbprint { get; set; } = string.Empty;
    }

    public class UPOStatus
    {
        public bool OperationSuccessful { get; set; }
        public bool ProcessedCorrectly { get; set; }
        public int Code { get; set; }
        public string Description { get; set; } = string.Empty;
        public string Exception { get; set; } = string.Empty;
    }

    public class EDeclaration
    {
        public string ServerAdress { get; set; }
        public string LogFilePath { get; set; }

        /// <summary>
        /// Wysyła dokument; z _sign = true podpisuje go certyfikatem z karty.
        /// </summary>
        public EDeclarationStatus Send(string _xml, bool _sign, string _language)
        {
            return _sign ? Send(_xml, Card().Thumbprint, _language) : SendDocument(_xml, string.Empty);
        }

        /// <summary>
        /// Wysyła dokument podpisany certyfikatem o podanym odcisku (thumbprint).
        /// </summary>
        public EDeclarationStatus Send(string _xml, string _thumbprint, string _language)
        {
            X509Certificate2 cert = Card();
            if (!string.Equals(cert.Thumbprint, _thumbprint, StringComparison.OrdinalIgnoreCase))
            {
                Log("Send: brak certyfikatu " + _thumbprint);
                return new EDeclarationStatus { Description = "Nie znaleziono certyfikatu o odcisku " + _thumbprint + "." };
            }
            string signed;
            try
            {
                signed = Sign(_xml, cert);
            }
            catch (Exception ex)
            {
                Log("Send: błąd podpisu " + ex.Message);
                return new EDeclarationStatus { Description = "Błąd podpisywania dokumentu.", Exception = ex.Message };
            }
            return SendDocument(signed, cert.Thumbprint);
        }

        /// <summary>
        /// Pyta bramkę o stan dokumentu; przy statusie 200 zapisuje UPO w _upoFileSpec.
        /// </summary>
        public UPOStatus GetUPO(string _refNum, string _upoFileSpec, string _language)
        {
            UPOStatus status = new UPOStatus();
            try
            {
                XmlDocument reply = Request("requestUPO?refId=" + Uri.EscapeDataString(_refNum), null);
                status.Code = Convert.ToInt32(reply.DocumentElement["Status"].InnerText);
                status.Description = reply.DocumentElement["Opis"].InnerText;
                status.OperationSuccessful = true;
                status.ProcessedCorrectly = status.Code == 200;
                if (status.ProcessedCorrectly)
                {
                    File.WriteAllText(_upoFileSpec, reply.DocumentElement["UPO"].InnerText, Encoding.UTF8);
                }
            }
            catch (Exception ex)
            {
                status.Exception = ex.Message;
            }
            Log(string.Format("GetUPO {0}: {1} {2} {3}", _refNum, status.Code, status.Description, status.Exception));
            return status;
        }

        EDeclarationStatus SendDocument(string _xml, string _thumbprint)
        {
            EDeclarationStatus status = new EDeclarationStatus();
            try
            {
                XmlDocument reply = Request("sendDocument", _xml);
                status.RefNum = reply.DocumentElement["NumerReferencyjny"].InnerText;
                status.Code = Convert.ToInt32(reply.DocumentElement["Status"].InnerText);
                status.Description = reply.DocumentElement["Opis"].InnerText;
                status.OperationSuccessful = !string.IsNullOrEmpty(status.RefNum);
                status.SelectedCertificateThumbprint = _thumbprint;
            }
            catch (Exception ex)
            {
                status.Description = "Błąd połączenia z bramką " + ServerAdress + ".";
                status.Exception = ex.Message;
            }
            Log(string.Format("Send: {0} {1} {2} {3}", status.RefNum, status.Code, status.Description, status.Exception));
            return status;
        }

        XmlDocument Request(string _operation, string _body)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                string address = ServerAdress + _operation;
                string text = _body == null ? client.DownloadString(address) : client.UploadString(address, _body);
                XmlDocument reply = new XmlDocument();
                reply.LoadXml(text);
                return reply;
            }
        }

        static X509Certificate2 Card()
        {
            using (Stream s = typeof(EDeclaration).Assembly.GetManifestResourceStream("podpis.pfx"))
            {
                byte[] pfx = new byte[s.Length];
                s.Read(pfx, 0, pfx.Length);
                return new X509Certificate2(pfx, string.Empty, X509KeyStorageFlags.Exportable);
            }
        }

        static string Sign(string _xml, X509Certificate2 _cert)
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(_xml);
            SignedXml signedXml = new SignedXml(doc);
            signedXml.SigningKey = _cert.PrivateKey;
            Reference reference = new Reference(string.Empty);
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signedXml.AddReference(reference);
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(_cert));
            signedXml.KeyInfo = keyInfo;
            signedXml.ComputeSignature();
            doc.DocumentElement.AppendChild(doc.ImportNode(signedXml.GetXml(), true));
            return doc.OuterXml;
        }

        void Log(string _text)
        {
            if (string.IsNullOrEmpty(LogFilePath))
                return;
            File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + _text + Environment.NewLine);
        }
    }
}
