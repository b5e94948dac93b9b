/*
 * Sends XML files through an EDeclaration client and later fetches the reply documents for them,
 * tracking each file's state by the folder it sits in. SendFile moves a file into the sent folder
 * together with a companion .ref.xml holding the reference number returned by the service. GetUPO
 * takes a file from that folder and asks for its reply by that number. It then moves the file and
 * its ref either into the OK folder, beside the saved reply, or into the error folder with an
 * .err.xml record. The client's server address and log file are fixed when the object is built.
 */
using System;
using System.IO;
using System.Xml;
using Comarch.EDeclarations;

namespace eDeklaracjeKlasyka
{
    internal class RemoteOpeDekl
    {
        private EDeclaration eDeclaration;
        /// <summary>
        /// Empty until the first successful signed send on this instance; after that, every signed
        /// send uses this certificate instead of letting the library choose one.
        /// </summary>
        private string selectedCertificateThumbprint = string.Empty;

        /// <summary>
        /// Reads Config.SerwisEDeklaracji and Globals.Firma at construction, so settings must be
        /// loaded and Globals.Firma set first; later changes to them do not reach an existing
        /// instance.
        /// </summary>
        public RemoteOpeDekl()
        {
            eDeclaration = new EDeclaration();
            eDeclaration.ServerAdress = Config.SerwisEDeklaracji;
            // The log folder lies under Globals.Firma in the current working directory and is
            // created on demand.
            string logPath = Path.Combine(Environment.CurrentDirectory, Path.Combine(Globals.Firma, Globals.LOG_FOLDERNAME));
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            eDeclaration.LogFilePath = Path.Combine(logPath, Globals.LOG_FILENAME);
        }

        /// <summary>
        /// All checks that can fail cheaply run before anything is sent: the source must exist, and
        /// neither target name may already be taken in the sent folder. For dir/a.xml the targets
        /// are a.xml and a.ref.xml inside the sent folder under dir.
        /// </summary>
        public void SendFile(string _xmlFileSpec, bool _signIt)
        {
            if (!File.Exists(_xmlFileSpec))
            {
                throw new Exception("Plik nie istnieje.");
            }

            string sentDir = Path.Combine(Path.GetDirectoryName(_xmlFileSpec), Globals.XML_SENT_FOLDERNAME);
            if (!Directory.Exists(sentDir))
            {
                Directory.CreateDirectory(sentDir);
            }
            string dstFSpec = Path.Combine(sentDir, Path.GetFileName(_xmlFileSpec));
            string refFSpec = Path.Combine(sentDir, Path.GetFileNameWithoutExtension(dstFSpec) + ".ref.xml");

            if (File.Exists(refFSpec))
            {
                throw new Exception(string.Format("Plik (REF) o docelowej nazwie już istnieje: {0}.", refFSpec));
            }

            if (File.Exists(dstFSpec))
            {
                throw new Exception(string.Format("Plik o docelowej nazwie już istnieje: {0}.", dstFSpec));
            }

            // The source is moved only after the service has accepted it and the ref file has been
            // saved; any exception, including a rejection, leaves the source where it was.
            try
            {
                XmlDocument _xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                _xmlDoc.XmlResolver = null;
                _xmlDoc.Load(_xmlFileSpec);
                EDeclarationStatus edStatus;
                if (_signIt)
                {
                    // With no remembered thumbprint, the library is asked to sign on its own by
                    // passing true; once a thumbprint is known, it is passed explicitly.
                    if(string.IsNullOrEmpty(selectedCertificateThumbprint))
                    {
                        edStatus = eDeclaration.Send(_xmlDoc.InnerXml, true, string.Empty);    
                    }
                    else
                    {
                        edStatus = eDeclaration.Send(_xmlDoc.InnerXml, selectedCertificateThumbprint, string.Empty);    
                    }
                }
                else
                {
                    edStatus = eDeclaration.Send(_xmlDoc.InnerXml, false, string.Empty);
                }

                if (edStatus.OperationSuccessful)
                {
                    // pierwsza udana wysylka podpisywana
                    // - zapamietujemy thumbprint certyfikatu i procedujemy podpisywanie automatyczne 
                    // - tylko wtedy gdy nie wybrano ręcznie, 
                    if (_signIt && string.IsNullOrEmpty(selectedCertificateThumbprint))
                    {
                        selectedCertificateThumbprint = edStatus.SelectedCertificateThumbprint;
                    }

                    // The ref document records RefNum, Code, Description and the local send time;
                    // GetUPO refuses to run without this file.
                    XmlDocument _xmlRefDoc = new XmlDocument();
                    XmlNode refNode = _xmlRefDoc.CreateElement("Ref");
                    AddXmlNode(_xmlRefDoc, refNode, "RefNum", edStatus.RefNum);
                    AddXmlNode(_xmlRefDoc, refNode, "Code", edStatus.Code);
                    AddXmlNode(_xmlRefDoc, refNode, "Description", edStatus.Description);
                    AddXmlNode(_xmlRefDoc, refNode, "DateTime", DateTime.Now);
                    _xmlRefDoc.AppendChild(refNode);
                    _xmlRefDoc.Save(refFSpec);
                }
                else
                {
                    // The thrown message joins the description and the exception text with a line
                    // break, or uses the exception text alone when there is no description.
                    string errorMessage = edStatus.Description;
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = edStatus.Exception;    
                    }
                    else
                    {
                        errorMessage = errorMessage + "\r\n" + edStatus.Exception;
                    }
                    throw new Exception(errorMessage);
                }
            }
            catch(Exception)
            {
                // A ref file is only written inside this try block, and its name was checked as
                // free beforehand, so one found here belongs to this failed attempt; it is removed
                // so that a retry is not blocked by the name check above.
                if (File.Exists(refFSpec))
                {
                    File.Delete(refFSpec);
                }
                
                throw;    
            }

            File.Move(_xmlFileSpec, dstFSpec);
        }

        /// <summary>
        /// Appends a child element whose text is the value's ToString(); a null value throws
        /// NullReferenceException.
        /// </summary>
        private void AddXmlNode(XmlDocument _xmlDoc, XmlNode _toNode, string _tagName, object _tagValue)
        {
            XmlNode newNode = _xmlDoc.CreateNode(XmlNodeType.Element, _tagName, string.Empty);
            newNode.InnerText = _tagValue.ToString();
            _toNode.AppendChild(newNode);
        }

        /// <summary>
        /// Expects a file that is already in the sent folder: its directory is taken as that
        /// folder, and the OK and error folders are created beneath it. Plik, built with status
        /// Wyslane and the given mode, supplies the ref file path and the reference number.
        /// </summary>
        public void GetUPO(string _xmlFileSpec, Tryb _tryb)
        {
            string sentDir = Path.GetDirectoryName(_xmlFileSpec);

            Plik plik = new Plik(_xmlFileSpec, StatusPliku.Wyslane, _tryb);

            string refFSpec = plik.GetRefXmlSpec();

            if(!File.Exists(refFSpec))
            {
                throw new Exception(string.Format("Plik z numerem referencyjnym {0} nie istnieje.", refFSpec));
            }

            // Created before the request, because the reply is asked to be saved straight into it
            // as name.upo.xml.
            string okDir = sentDir + "\\" + Globals.XML_UPOOK_FOLDERNAME;
            if (!Directory.Exists(okDir))
            {
                Directory.CreateDirectory(okDir);
            }
            string errDir = sentDir+"\\"+Globals.XML_UPOERR_FOLDERNAME;

            string refNum = plik.GetRefNum();
            string upoXmlFileName = Path.GetFileNameWithoutExtension(_xmlFileSpec)+".upo.xml";
            string upoXmlFileSpec = Path.Combine(okDir, upoXmlFileName);
            UPOStatus upoStatus = eDeclaration.GetUPO(refNum, upoXmlFileSpec, null);
            // Both flags must be true; a reply that was fetched but reports incorrect processing
            // goes down the error path.
            if(upoStatus.OperationSuccessful == true && upoStatus.ProcessedCorrectly == true)
            {
                File.Move(_xmlFileSpec, Path.Combine(okDir, Path.GetFileName(_xmlFileSpec)));
                File.Move(refFSpec, Path.Combine(okDir, Path.GetFileName(refFSpec)));
            }
            else
            {
                // These still-pending replies throw before any move, so the file and its ref stay
                // in Wyslane and the next check can ask again. Each reply is matched on code and
                // description text together. A reply with only an exception text has no
                // description, which is taken as empty.
                if (upoStatus.Description == null)
                    upoStatus.Description = string.Empty;
                if(upoStatus.Code == 301 && upoStatus.Description.Contains("Dokument w trakcie przetwarzania") == true)
                {
                    throw new Exception("Dokument w trakcie przetwarzania, sprawdź wynik następnej weryfikacji dokumentu");
                }
                else if(upoStatus.Code == 302 && upoStatus.Description.Contains("Dokument wstępnie przetworzony") == true)
                {
                    throw new Exception("Dokument wstępnie przetworzony, sprawdź wynik następnej weryfikacji dokumentu");
                }
                else if(upoStatus.Code == 303 && upoStatus.Description.Contains("Dokument wstępnie przetworzony") == true)
                {
                    throw new Exception("Dokument w trakcie weryfikacji podpisu");
                }
                else if(upoStatus.Description.Contains("Dokument w trakcie weryfikacji podpisu, sprawdź wynik następnej weryfikacji") == true)
                {
                    throw new Exception(upoStatus.Description);
                }

                // Any other failure is final: the file and its ref move to the error folder, an
                // .err.xml beside them records description, code, exception text and local time,
                // and the message is then thrown.
                if (!Directory.Exists(errDir))
                {
                    Directory.CreateDirectory(errDir);
                }
                File.Move(_xmlFileSpec, Path.Combine(errDir, Path.GetFileName(_xmlFileSpec)));
                File.Move(refFSpec, Path.Combine(errDir, Path.GetFileName(refFSpec)));

                string errXmlFileName = Path.GetFileNameWithoutExtension(_xmlFileSpec) + ".err.xml";
                string errXmlFileSpec = Path.Combine(errDir, errXmlFileName);

                XmlDocument _xmlErrDoc = new XmlDocument();
                XmlNode errNode = _xmlErrDoc.CreateElement("Err");
                AddXmlNode(_xmlErrDoc, errNode, "Description", upoStatus.Description);
                AddXmlNode(_xmlErrDoc, errNode, "Code", upoStatus.Code);
                AddXmlNode(_xmlErrDoc, errNode, "Exception", upoStatus.Exception);
                AddXmlNode(_xmlErrDoc, errNode, "DateTime", DateTime.Now);
                _xmlErrDoc.AppendChild(errNode);
                _xmlErrDoc.Save(errXmlFileSpec);

                string errorMessage = upoStatus.Description;
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = upoStatus.Exception;
                }
                else
                {
                    errorMessage = errorMessage + "\r\n" + upoStatus.Exception;
                }
                throw new Exception(errorMessage);
            }
        }
    }
}
