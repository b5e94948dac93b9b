/*
 * Sends JPK XML files through SAFStorageService and later fetches their UPO, moving the files
 * through a set of folders. SendFile uploads a file, writes a .ref.xml holding the reference
 * number into a sent subfolder, and then moves the file there. GetUPO reads that reference and
 * checks the status. On code 200 it saves the UPO and moves both files into the OK folder. Codes
 * 100, 120, 301, 302 and 303 leave the files in place and throw. Any other code moves both files
 * into an error folder and writes an .err.xml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

namespace eDeklaracjeKlasyka
{
    //===================================
    internal class RemoteOpeJPK
    {
        private SAFStorage.SAFStorageService service;
        private byte[] JPKMFContent;

        //--------
        public RemoteOpeJPK()
        {
            // The service's working folder is the current directory, then the company name, then
            // the send-work folder name; it is created if missing.
            string myPath = Path.Combine(Environment.CurrentDirectory, Path.Combine(Globals.Firma, Globals.XML_JPK_SENDWORK_FOLDERNAME));
            if (!Directory.Exists(myPath))
            {
                Directory.CreateDirectory(myPath);
            }

            service = new SAFStorage.SAFStorageService(Config.SerwisJPK, myPath);

            // The JPKMF resource bytes passed with every upload depend on whether the configured
            // service address contains "test".
            if (Config.SerwisJPK.Contains("test"))
            {
                JPKMFContent = Utils.GetByteArrayResourceByCode("JPKMFTest");
            }
            else
            {
                JPKMFContent = Utils.GetByteArrayResourceByCode("JPKMFProd");
            }
        }

        //--------
        public void SendFile(string _xmlFileSpec)
        {
            if (!File.Exists(_xmlFileSpec))
            {
                throw new Exception("Plik nie istnieje.");
            }

            // Both target names are checked before upload, so a successful send never overwrites
            // an existing sent file or reference.
            string dirSpec = Path.GetDirectoryName(_xmlFileSpec);
            string sentDir = Path.Combine(dirSpec, Globals.XML_SENT_FOLDERNAME);
            if (!Directory.Exists(sentDir))
            {
                Directory.CreateDirectory(sentDir);
            }

            string newXmlFSpec = Path.Combine(sentDir, Path.GetFileName(_xmlFileSpec));
            string newRefXmlFSpec = Path.Combine(sentDir, Path.GetFileNameWithoutExtension(newXmlFSpec) + ".ref.xml");

            // For example, for a.xml the targets are a.xml and a.ref.xml inside the sent
            // subfolder.
            if (File.Exists(newRefXmlFSpec)) {
                throw new Exception(string.Format("Plik (REF) o docelowej nazwie już istnieje: {0}.", newRefXmlFSpec));
            }
            if (File.Exists(newXmlFSpec))
            {
                throw new Exception(string.Format("Plik o docelowej nazwie już istnieje: {0}.", newXmlFSpec));
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Loading the file first means a file that is not well-formed XML throws before
                // anything is uploaded.
                xmlDoc.Load(_xmlFileSpec);

                IEnumerable<string> filesToUpload = new[] { _xmlFileSpec };
                SAFStorage.StorageOperationResult resultContainer = service.UploadFiles(filesToUpload, SAFStorage.SAFDocumentType.PIT, "01.02.01.20160617", JPKMFContent);

                if (resultContainer.OperationSucceeded)
                {
                    XmlDocument xmlDocRef = new XmlDocument();
                    XmlNode nodeRef = xmlDocRef.CreateElement("Ref");

                    // The result's Data must contain ReferenceNumber. It is stored together with
                    // the status code, message and local time.
                    AddXmlNode(xmlDocRef, nodeRef, "RefNum", resultContainer.Data["ReferenceNumber"]);
                    AddXmlNode(xmlDocRef, nodeRef, "Code", resultContainer.StatusCode);
                    AddXmlNode(xmlDocRef, nodeRef, "Description", resultContainer.Message);
                    AddXmlNode(xmlDocRef, nodeRef, "DateTime", DateTime.Now);
                    xmlDocRef.AppendChild(nodeRef);
                    xmlDocRef.Save(newRefXmlFSpec);
                }
                else
                {
                    throw new Exception(resultContainer.Message);
                }
            }
            catch (Exception)
            {
                // On any failure, a partly written reference file is deleted and the exception
                // rethrown. The source file stays in place, and the existence check above will not
                // block a retry.
                if (File.Exists(newRefXmlFSpec))
                {
                    File.Delete(newRefXmlFSpec);
                }
                throw;
            }

            // The source file is moved only after its reference file has been saved.
            File.Move(_xmlFileSpec, newXmlFSpec);
        }

        //-------
        private void AddXmlNode(XmlDocument _xmlDoc, XmlNode _toNode, string _tagName, object _tagValue)
        {
            XmlNode nn = _xmlDoc.CreateNode(XmlNodeType.Element, _tagName, string.Empty);
            // A null value throws here. A DateTime is written in the current culture's format.
            nn.InnerText = _tagValue.ToString();
            _toNode.AppendChild(nn);
        }

        //--------
        public void GetUPO(string _xmlFileSpec, Tryb _tryb)
        {
            string sentDir = Path.GetDirectoryName(_xmlFileSpec);

            Plik plik = new Plik(_xmlFileSpec, StatusPliku.Wyslane, _tryb);
            // The reference file must already exist, because its number is needed for the status
            // query.
            string refXmlFSpec = plik.GetRefXmlSpec();
            if (!File.Exists(refXmlFSpec)) {
                throw new Exception(string.Format("Plik z numerem referencyjnym {0} nie istnieje.", refXmlFSpec));
            }

            // Both folders sit under the sent file's directory. The OK folder is created up front;
            // the error folder is created only when it is needed.
            string ok_dir = sentDir + "\\" + Globals.XML_UPOOK_FOLDERNAME;
            if (!Directory.Exists(ok_dir))
            {
                Directory.CreateDirectory(ok_dir);
            }
            
            string err_dir = sentDir + "\\" + Globals.XML_UPOERR_FOLDERNAME;
            
            string refCode = plik.GetRefNum();
            string upoXmlFileName = Path.GetFileNameWithoutExtension(_xmlFileSpec) + ".upo.xml";
            string upoFSpec = Path.Combine(ok_dir, upoXmlFileName);
                        
            SAFStorage.CheckStatusResult checkStatusResult = service.CheckStatus(refCode);
            // Code 200 saves the UPO text as name.upo.xml in the OK folder and moves both the XML
            // and its reference there.
            if (checkStatusResult.Code == "200")
            {
                File.WriteAllText(upoFSpec, checkStatusResult.Upo);

                File.Move(_xmlFileSpec, Path.Combine(ok_dir, Path.GetFileName(_xmlFileSpec)));
                File.Move(refXmlFSpec, Path.Combine(ok_dir, Path.GetFileName(refXmlFSpec)));
            }
            else
            {
                // These codes leave both files in the sent folder and only throw the status
                // description, so GetUPO can be called again later.
                if (checkStatusResult.Code == "100" || checkStatusResult.Code == "120" ||
                    checkStatusResult.Code == "301" || checkStatusResult.Code == "302" ||
                    checkStatusResult.Code == "303")
                {
                    throw new Exception(checkStatusResult.Description);
                }
                else
                {
                    // Any other code moves both files to the error folder, records the
                    // description, code and time in name.err.xml, and then throws.
                    if (!Directory.Exists(err_dir))
                    {
                        Directory.CreateDirectory(err_dir);
                    }

                    File.Move(_xmlFileSpec, Path.Combine(err_dir, Path.GetFileName(_xmlFileSpec)));
                    File.Move(refXmlFSpec, Path.Combine(err_dir, Path.GetFileName(refXmlFSpec)));

                    string errXmlFileSpec = Path.Combine(err_dir, Path.GetFileNameWithoutExtension(_xmlFileSpec) + ".err.xml");

                    XmlDocument xmlDocErr = new XmlDocument();
                    XmlNode nodeErr = xmlDocErr.CreateElement("Err");

                    AddXmlNode(xmlDocErr, nodeErr, "Description", checkStatusResult.Description);
                    AddXmlNode(xmlDocErr, nodeErr, "Code", checkStatusResult.Code);
                    AddXmlNode(xmlDocErr, nodeErr, "DateTime", DateTime.Now);
                    xmlDocErr.AppendChild(nodeErr);
                    xmlDocErr.Save(errXmlFileSpec);
                    throw new Exception(checkStatusResult.Description);
                }
            }
        }
        //--
    }
    //===================================
}
