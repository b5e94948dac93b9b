// Zastępstwo (stub) biblioteki wysyłki plików JPK (SAFStorage), której żaden rejestr pakietów nie
// udostępnia. Zawiera tylko członków wywoływanych przez RemoteOpeJPK. UploadFiles szyfruje każdy
// plik nowym kluczem AES-256, klucz szyfruje kluczem RSA podanego certyfikatu (JPKMFTest/JPKMFProd)
// i wysyła go razem ze skrótem SHA-256 oryginału na adres usługi (tu: serwer zastępczy
// stubs/Bramka); wysłaną paczkę zostawia w folderze roboczym.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace SAFStorage
{
    public enum SAFDocumentType
    {
        PIT
    }

    public class StorageOperationResult
    {
        public bool OperationSucceeded { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; } = string.Empty;
        public Dictionary<string, string> Data { get; } = new Dictionary<string, string>();
    }

    public class CheckStatusResult
    {
        public string Code { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Upo { get; set; } = string.Empty;
    }

    public class SAFStorageService
    {
        readonly string url;
        readonly string workDir;

        public SAFStorageService(string _url, string _workDir)
        {
            url = _url;
            workDir = _workDir;
        }

        public StorageOperationResult UploadFiles(IEnumerable<string> _files, SAFDocumentType _documentType, string _schemaVersion, byte[] _certificate)
        {
            StorageOperationResult result = new StorageOperationResult();
            try
            {
                RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)new X509Certificate2(_certificate).PublicKey.Key;
                XmlDocument upload = new XmlDocument();
                XmlElement root = upload.CreateElement("Upload");
                root.SetAttribute("TypDokumentu", _documentType.ToString());
                root.SetAttribute("WersjaSchemy", _schemaVersion);
                upload.AppendChild(root);
                foreach (string file in _files)
                {
                    byte[] content = File.ReadAllBytes(file);
                    using (Aes aes = Aes.Create())
                    {
                        aes.KeySize = 256;
                        aes.GenerateKey();
                        aes.GenerateIV();
                        XmlElement plik = upload.CreateElement("Plik");
                        plik.SetAttribute("Nazwa", Path.GetFileName(file));
                        Add(plik, "Klucz", rsa.Encrypt(aes.Key, false));
                        Add(plik, "IV", aes.IV);
                        using (SHA256 sha = SHA256.Create())
                        {
                            Add(plik, "SkrotSHA256", sha.ComputeHash(content));
                        }
                        using (ICryptoTransform enc = aes.CreateEncryptor())
                        {
                            Add(plik, "Zawartosc", enc.TransformFinalBlock(content, 0, content.Length));
                        }
                        root.AppendChild(plik);
                    }
                }
                upload.Save(Path.Combine(workDir, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".upload.xml"));

                XmlDocument reply = Request("upload", upload.OuterXml);
                result.StatusCode = Convert.ToInt32(reply.DocumentElement["Status"].InnerText);
                result.Message = reply.DocumentElement["Opis"].InnerText;
                result.Data["ReferenceNumber"] = reply.DocumentElement["NumerReferencyjny"].InnerText;
                result.OperationSucceeded = result.Data["ReferenceNumber"].Length > 0;
            }
            catch (Exception ex)
            {
                result.Message = "Błąd wysyłania pliku: " + ex.Message;
            }
            return result;
        }

        public CheckStatusResult CheckStatus(string _referenceNumber)
        {
            CheckStatusResult result = new CheckStatusResult();
            try
            {
                XmlDocument reply = Request("status?refId=" + Uri.EscapeDataString(_referenceNumber), null);
                result.Code = reply.DocumentElement["Status"].InnerText;
                result.Description = reply.DocumentElement["Opis"].InnerText;
                result.Upo = reply.DocumentElement["UPO"].InnerText;
            }
            catch (Exception ex)
            {
                result.Description = "Błąd połączenia z usługą " + url + ": " + ex.Message;
            }
            return result;
        }

        static void Add(XmlElement _parent, string _name, byte[] _value)
        {
            XmlElement e = _parent.OwnerDocument.CreateElement(_name);
            e.InnerText = Convert.ToBase64String(_value);
            _parent.AppendChild(e);
        }

        XmlDocument Request(string _operation, string _body)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                string text = _body == null ? client.DownloadString(url + _operation) : client.UploadString(url + _operation, _body);
                XmlDocument reply = new XmlDocument();
                reply.LoadXml(text);
                return reply;
            }
        }
    }
}
