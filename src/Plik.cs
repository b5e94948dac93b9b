/*
 * Represents one file as it moves through sending: either a source file (.EDK or .JPK, depending
 * on the mode) or an XML file that has already been generated. ConvertKLA2XML parses the source
 * with the parser for the mode, converts it, saves the XML and deletes the source. The paths of
 * the ref, err and upo files are built from the XML path and moved together between folders. The
 * authorization methods reload the saved XML, append or remove a DaneAutoryzujace element and save
 * it again. Derived classes supply the type check, the XML name and the hook methods, all of which
 * are empty in this class.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

namespace eDeklaracjeKlasyka
{
    /// <summary>
    /// Wspólna klasa bazowa dla obsługiwanych typów plików: deklaracji e-deklaracji oraz plików JPK.
    /// </summary>
    internal class Plik
    {
        /// <summary>
        /// Tryb pracy programu (deklaracje / JPK) dla danego pliku
        /// </summary>
        public Tryb tryb;

        /// <summary>
        /// Pełna nazwa pliku z co najmniej lokalizacją w systemie plików.
        /// </summary>
        public string klaFSpec = string.Empty;
        /// <summary>
        /// Pełna nazwa wygenerowanego pliku XML z co najmniej lokalizacją w systemie plików.
        /// </summary>
        public string mXmlSpec = string.Empty;

        /// <summary>
        /// (logiczna) nazwa wygenerowanego pliku XML z informacją o wersji e-deklaracji, nazwiskiem oraz okresem
        /// </summary>
        public string mXmlName = string.Empty;

        /// <summary>
        /// Typ pliku wyciągnięty ze źródłowego typu KLA (łańcuch jakościowy dla typu pliku)
        /// </summary>
        public string typStr;

        /// <summary>
        /// Informacja o wersji deklaracji
        /// </summary>
        public int wersja;

        /// <summary>
        /// Stan wysyłkowy (StatusPliku) danego pliku
        /// </summary>
        public StatusPliku status;

        /// <summary>
        /// Stan informujący, czy plik nadaje się do wysłania czy nie
        /// </summary>
        public bool Zaznaczenie;

        /// <summary>
        /// Informacja na temat tego, czy plik dotyczy osoby fizycznej (false) czy firmy (true).
        /// </summary>
        public bool czyFirma;

        /// <summary>
        /// Identyfikator podatkowy (NIP, PESEL) - dotyczy tylko plików deklaracji
        /// </summary>
        public string Identyfikator = string.Empty;

        /// <summary>
        /// NIP autoryzujacy.
        /// </summary>
        public string AutNIP = string.Empty;

        /// <summary>
        /// Imie pierwsze osoby fizycznej autoryzujacej.
        /// </summary>
        public string AutImiePierwsze = string.Empty;

        /// <summary>
        /// Nazwisko osoby fizycznej autoryzujacej.
        /// </summary>
        public string AutNazwisko = string.Empty;

        /// <summary>
        /// Data urodzenia osoby fizycznej autoryzujacej.
        /// </summary>
        public DateTime AutDataUr = DateTime.MinValue;

        /// <summary>
        /// Kwota autoryzujaca.
        /// </summary>
        public decimal AutKwota;

        /// <summary>
        /// Informacje na temat danych zawartych w pliku KLA (pliki JPK)
        /// </summary>
        public List<FileContentInfo> fileContentInfos;

        /// <summary>
        /// The extension test is case-insensitive because of ToUpper. For example, "a.edk" in
        /// deklaracje mode becomes the source and gets status DoWyslania, and _status is ignored.
        /// Any other path is taken as the XML file, ParseXMLFName runs, the given status is kept
        /// and klaFSpec stays empty.
        /// </summary>
        public Plik(string _fSpec, StatusPliku _status, Tryb _tryb)
        {
            fileContentInfos = new List<FileContentInfo>();

            this.tryb = _tryb;

            // An extension that does not fit the mode, such as ".JPK" in deklaracje mode, is
            // treated as an XML file.
            bool isAlreadyKLA =
                    (_tryb == Tryb.deklaracje && Path.GetExtension(_fSpec).ToUpper() == ".EDK") ||
                    (_tryb == Tryb.jpk && Path.GetExtension(_fSpec).ToUpper() == ".JPK");

            if (isAlreadyKLA)
            {
                this.klaFSpec = _fSpec;
                status = StatusPliku.DoWyslania;
            }
            else
            {
                xmlFSpec = _fSpec;
                ParseXMLFName();
                this.status = _status;
            }
        }

        /// <summary>
        /// Empty when klaFSpec is empty.
        /// </summary>
        public string klaFName
        {
            get { return Path.GetFileNameWithoutExtension(this.klaFSpec); }
        }

        /// <summary>
        /// Set only when ParseKLAFile succeeds, so ConvertKLA2XML does not parse the file a second
        /// time.
        /// </summary>
        protected bool klaParsed = false;
        /// <summary>
        /// Parsuje plik źródłowy (klaFSpec) i konwertuje go do postaci XML (xmlFSpec)
        /// </summary>
        public bool ConvertKLA2XML(out string _errMsg)
        {
            // A missing source file returns false with an empty message.
            _errMsg = string.Empty;

            if (!File.Exists(this.klaFSpec))
                return false;

            string errMsg;
            if(!klaParsed && !ParseKLAFile(out errMsg))
            {
                _errMsg = string.Format("Błąd podczas konwersji pliku {0}. {1}", System.IO.Path.GetFileName(klaFSpec), errMsg);
                return false;
            }

            IKLA2XML klaConv = null;
            if(tryb == Tryb.deklaracje)
                klaConv = new EDK2XML();
            else if (tryb == Tryb.jpk)
                klaConv = new JPK2XML();

            try
            {
                // Reading xmlFSpec here may build and cache the name through ComputeXmlName. That
                // name can depend on the fields filled in by parsing, which is why parsing comes
                // first.
                XmlDocument xmlDoc = klaConv.Convert(klaFSpec, xmlFSpec);
                if (xmlDoc != null)
                {
                    // The file is saved before the BOM is stripped on disk. A null document skips
                    // this block, keeps the source and returns false with an empty message.
                    xmlDoc.Save(this.xmlFSpec);
                    
                    // w przypadku JPK, trzeba usunąć BOM (niepoprawny, niewidoczny znak w strumieniu wyjściowym) - bez tego XML nie przechodzi przez walidację
                    if (tryb == Tryb.jpk)
                        RemoveBom(this.xmlFSpec);

                    // The source is deleted only after the XML has been written.
                    File.Delete(this.klaFSpec);
                    
                    GetFileContentInfo(xmlDoc);

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from conversion, saving or deletion become a message naming the
                // source file, and the method returns false.
                _errMsg = string.Format("Błąd podczas konwersji pliku {0}. {1}", System.IO.Path.GetFileName(klaFSpec), ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Usuwa znacznik BOM z pliku
        /// </summary>
        private void RemoveBom(string _fSpec)
        {
            // Problem polega na tym, że program źródłowy generuje niepoprawny plik z BOM.
            // BOM pozostawiony w pliku uniemożliwia walidację XML, mimo iż sam BOM jest niewidoczny. Dlatego usuwamy znak BOM.
            byte[] fileContent = File.ReadAllBytes(_fSpec);
            // A file that does not start with these three bytes is left unchanged.
            if (fileContent[0] == 239 && fileContent[1] == 187 && fileContent[2] == 191)
            {
                // For example, a 1000-byte file is rewritten as its last 997 bytes, copied from
                // offset 3.
                byte[] tmp = new byte[fileContent.Length - 3];
                Buffer.BlockCopy(fileContent, 3, tmp, 0, tmp.Length);
                File.WriteAllBytes(_fSpec, tmp);
            }
        }

        /// <summary>
        /// Picks the parser for the mode and copies its results into this object. It fails when
        /// SetFileType rejects the type, and SetDedicatedProps runs only after the type is
        /// accepted.
        /// </summary>
        public bool ParseKLAFile(out string _errMsg)
        {
            _errMsg = string.Empty;

            // odczyt z pliku żródłowego
            string[] fileLines = File.ReadAllLines(this.klaFSpec);

            // Parser pliku źródłowego
            IKLAParser klaParser = null;
            if (tryb == Tryb.deklaracje)
                klaParser = new EDKParser();
            else if( tryb == Tryb.jpk)
                klaParser = new JPKParser();

            klaParser.ParseFileLines(fileLines);
            
            // These fields are filled in even when the type is then rejected.
            this.typStr = klaParser.typStr;
            this.wersja = klaParser.wersja;
            bool typeSet = SetFileType(typStr);
            this.czyFirma = klaParser.czyFirma;
            // For example, "123-456 78" becomes "12345678".
            this.Identyfikator = UsunZnakiSpecjalne(klaParser.Identyfikator);

            if (!typeSet)
            {
                // The message says "deklaracji" or "pliku JPK" depending on the mode.
                _errMsg = string.Format("Niepoprawny typ {0} ({1}) w pliku {2}", tryb == Tryb.deklaracje ? "deklaracji" : "pliku JPK", klaParser.typStr, this.klaFName);
                return false;
            }

            SetDedicatedProps(klaParser);

            klaParsed = true;
            return true;
        }

        /// <summary>
        /// Usuwa znaki '-' oraz ' ' z identyfikatora pliku.
        /// </summary>
        private string UsunZnakiSpecjalne(string _str)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(_str))
                return _str;

            return _str.Replace(" ", "").Replace("-", "");
        }

        /// <summary>
        /// Funkcja wywoływana na zakończenie parsowania pliku żródłowego - do odczytu pól specyficznych dla typu pliku
        /// </summary>
        /// <param name="_klaParser">parser pliku źródłowego</param>
        protected virtual void SetDedicatedProps(IKLAParser _klaParser)
        {
        }

        /// <summary>
        /// Ustawia konkretny typ pliku na podstawie typu odczytanego z pliku KLA oraz na podstawie typu programu (tryb pracy) oraz pozwalającego na określenie zestawu kluczowych atrybutów pliku (np. w przypadku rozliczenia rocznego deklaracji PCC-2, patrz. PCCFile2)
        /// </summary>
        protected virtual bool SetFileType(string _typStr)
        {
            // Rejects every type in this class, so ParseKLAFile succeeds only through an override.
            return false;
        }

        /// <summary>
        /// Called by the constructor for XML paths. It does nothing in this class.
        /// </summary>
        public virtual void ParseXMLFName()
        {
        }

        /// <summary>
        /// With this empty result, the lazily built xmlFSpec would be the source directory itself.
        /// </summary>
        protected virtual string ComputeXmlName()
        {
            return string.Empty;
        }

        /// <summary>
        /// On the first read with an empty mXmlSpec, the path is built from the source directory
        /// and ComputeXmlName, then cached. Later reads return the cached value. The setter stores
        /// the path as given.
        /// </summary>
        public string xmlFSpec
        {
            get
            {
                if (string.IsNullOrEmpty(this.mXmlSpec))
                {
                    string path = Path.GetDirectoryName(klaFSpec);
                    mXmlSpec = Path.Combine(path, ComputeXmlName());
                }
                return mXmlSpec;
            }
            set
            {
                this.mXmlSpec = value;
            }
        }

        public string xmlFName
        {
            // Reads the field, not the property, so it stays empty until xmlFSpec has been set or
            // read.
            get { return Path.GetFileNameWithoutExtension(this.mXmlSpec); }
        }

        /// <summary>
        /// Ten sam plik co _plik: ta sama niepusta nazwa XML albo ta sama niepusta ścieżka eksportu.
        /// </summary>
        public bool TenSamPlik(Plik _plik)
        {
            // Two files are the same when they share a non-empty XML name, compared
            // case-sensitively and ignoring directory and extension, or a non-empty source path.
            // For example, "C:\a\X.xml" and "C:\b\X.xml" match.
            return (false == string.IsNullOrEmpty(xmlFName) && xmlFName == _plik.xmlFName) ||
                (false == string.IsNullOrEmpty(klaFSpec) && klaFSpec == _plik.klaFSpec);
        }

        public string GetRefXmlSpec()
        {
            // Cuts the last four characters, meaning a four-character extension such as ".xml":
            // "D.xml" becomes "D.ref.xml". The err and upo paths below are built the same way.
            return xmlFSpec.Substring(0, xmlFSpec.Length - 4) + ".ref.xml";
        }

        public string GetUPOErrXmlSpec()
        {
            return xmlFSpec.Substring(0, xmlFSpec.Length - 4) + ".err.xml";
        }

        public string GetUPOOKXmlSpec()
        {
            return xmlFSpec.Substring(0, xmlFSpec.Length - 4) + ".upo.xml";
        }

        /// <summary>
        /// The archived UPO uses the same name as the UPO received for an accepted file.
        /// </summary>
        public string GetUPOArcXmlSpec()
        {
            return GetUPOOKXmlSpec();
        }

        /// <summary>
        /// Returns the text of the RefNum child of the root, or an empty string when the ref file
        /// does not exist.
        /// </summary>
        public string GetRefNum()
        {
            string refNum = string.Empty;
            string refXmlSpec = GetRefXmlSpec();
            if (File.Exists(refXmlSpec))
            {
                XmlDocument refXml = new XmlDocument();
                // With no resolver, loading does not fetch external resources such as DTDs.
                refXml.XmlResolver = null;
                refXml.Load(refXmlSpec);
                XmlNode refXmlRoot = refXml.DocumentElement;
                refNum = refXmlRoot.SelectSingleNode("RefNum").InnerText;
            }
            return refNum;
        }

        /// <summary>
        /// Returns the marker "UPO" only when the UPO file for an accepted file exists. Otherwise
        /// it returns an empty string.
        /// </summary>
        public string GetUPOText()
        {
            string errMsg = string.Empty;
            string upoOkXmlSpec = GetUPOOKXmlSpec();
            if (File.Exists(upoOkXmlSpec))
            {
                errMsg = "UPO";
            }
            return errMsg;
        }

        public string GetUPOErrMsg()
        {
            string errMsg = string.Empty;
            string upoErrXmlSpec = GetUPOErrXmlSpec();
            if (File.Exists(upoErrXmlSpec))
            {
                XmlDocument upoErrXml = new XmlDocument();
                upoErrXml.XmlResolver = null;
                upoErrXml.Load(upoErrXmlSpec);
                XmlNode upoErrXmlRoot = upoErrXml.DocumentElement;
                // The Exception text, when present, is appended after a space.
                errMsg = upoErrXmlRoot.SelectSingleNode("Description").InnerText;
                if (upoErrXmlRoot.SelectSingleNode("Exception") != null)
                {
                    errMsg += " " + upoErrXmlRoot.SelectSingleNode("Exception").InnerText;
                }
            }
            return errMsg;
        }

        /// <summary>
        /// Moves the XML and ref files into the sent folder under the current directory and
        /// Globals.Firma, then deletes the error file. If a move throws, the error file is kept.
        /// </summary>
        public void CofnijDoWyslanychOczekujacych()
        {
            string xmlSpec = this.xmlFSpec;
            string wyslaneDir = Path.Combine(Environment.CurrentDirectory + "\\" + Globals.Firma, Globals.XML_SENT_FOLDERNAME);
            string newXmlSpec = Path.Combine(wyslaneDir, Path.GetFileName(xmlSpec));
            string refXmlSpec = GetRefXmlSpec();
            string newRefXmlSpec = Path.Combine(wyslaneDir, Path.GetFileName(refXmlSpec));
            string upoErrXmlSpec = GetUPOErrXmlSpec();

            File.Move(xmlSpec, newXmlSpec);
            File.Move(refXmlSpec, newRefXmlSpec);
            File.Delete(upoErrXmlSpec);
        }

        public void PrzeniesDoArchiwum()
        {
            string xmlSpec = this.xmlFSpec;
            // The archive folder sits inside the sent folder and is created when it is missing.
            string upoArcDir = Path.Combine(Path.Combine(Path.Combine(Environment.CurrentDirectory, Globals.Firma), Globals.XML_SENT_FOLDERNAME), Globals.XML_UPOARC_FOLDERNAME);
            if (!Directory.Exists(upoArcDir))
            {
                Directory.CreateDirectory(upoArcDir);
            }
            string newXmlSpec = Path.Combine(upoArcDir, Path.GetFileName(xmlSpec));
            string refXmlSpec = GetRefXmlSpec();
            string newRefXmlSpec = Path.Combine(upoArcDir, Path.GetFileName(refXmlSpec));
            string upoOkXmlSpec = GetUPOOKXmlSpec();
            string newUpoOkXmlSpec = Path.Combine(upoArcDir, Path.GetFileName(upoOkXmlSpec));
            
            // The XML, ref and UPO files are moved to the archive. A missing ref or UPO file makes
            // File.Move throw after the earlier moves are done.
            File.Move(xmlSpec, newXmlSpec);
            File.Move(refXmlSpec, newRefXmlSpec);
            File.Move(upoOkXmlSpec, newUpoOkXmlSpec);
        }

        /// <summary>
        /// Reads the authorizing person's data from the person element returned by
        /// GetPodmiot1OsobaFizycznaNode. If there is no such element, the fields keep their current
        /// values.
        /// </summary>
        public void LoadAutDataFromXML()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlFSpec);
            XmlNode xmlNode = GetPodmiot1OsobaFizycznaNode(xmlDoc);
            if (xmlNode == null)
                return;

            foreach (XmlNode tmpNode in xmlNode.ChildNodes)
            {
                // Local names are compared case-insensitively, and children that match none of the
                // names are ignored.
                if (tmpNode.LocalName.ToUpper() == "NIP")
                {
                    AutNIP = tmpNode.InnerText;
                }
                else if (tmpNode.LocalName.ToUpper() == "IMIEPIERWSZE")
                {
                    AutImiePierwsze = tmpNode.InnerText;
                }
                else if (tmpNode.LocalName.ToUpper() == "NAZWISKO")
                {
                    AutNazwisko = tmpNode.InnerText;
                }
                else if (tmpNode.LocalName.ToUpper() == "DATAURODZENIA")
                {
                    AutDataUr = Utils.Str2DT(tmpNode.InnerText, true);
                }
            }
        }

        /// <summary>
        /// Stores the values, appends the authorization element as the last child of the root,
        /// rewrites it as text into the podp prefix and saves the file back to xmlFSpec.
        /// </summary>
        public void Authorize(string _autNIP, string _autImiePierwsze, string _autNazwisko, DateTime _autDataUr, decimal _autKwota)
        {
            AutNIP = _autNIP;
            AutImiePierwsze = _autImiePierwsze;
            AutNazwisko = _autNazwisko;
            AutDataUr = _autDataUr;
            AutKwota = _autKwota;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlFSpec);
            AddAutNode(xmlDoc);

            // The new element has no namespace under a root that has a default namespace, so it is
            // serialized with xmlns="". This replacement swaps that attribute for the podp, xsi
            // and schemaLocation declarations.
            xmlDoc.InnerXml = xmlDoc.InnerXml.Replace("<DaneAutoryzujace xmlns=\"\">", "<DaneAutoryzujace xmlns:podp=\"http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/\" xsi:schemaLocation=\"http://www.e-deklaracje.gov.pl/Repozytorium/Definicje/Podpis/SIG-2008_v2-0.xsd\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
            // Everything from the first "<DaneAutoryzujace " to the end of the document is
            // rewritten. Because the element was appended last, only it and the root's closing tag
            // are in that range, and the closing tag matches none of the replacements.
            int pos = xmlDoc.InnerXml.IndexOf("<DaneAutoryzujace ");
            if (pos >= 0)
            {
                string daneAutStr = xmlDoc.InnerXml.Substring(pos);
                daneAutStr = daneAutStr.Replace("<DaneAutoryzujace ", "<podp:DaneAutoryzujace ");
                AddPref(ref daneAutStr, "NIP", "podp");
                AddPref(ref daneAutStr, "ImiePierwsze", "podp");
                AddPref(ref daneAutStr, "Nazwisko", "podp");
                AddPref(ref daneAutStr, "DataUrodzenia", "podp");
                AddPref(ref daneAutStr, "Kwota", "podp");
                daneAutStr = daneAutStr.Replace("</DaneAutoryzujace>", "</podp:DaneAutoryzujace>");
                // Assigning InnerXml parses the whole document again, so the text must still be
                // well-formed XML.
                xmlDoc.InnerXml = xmlDoc.InnerXml.Substring(0, pos) + daneAutStr;
            }
            xmlDoc.Save(xmlFSpec);
        }

        private void AddPref(ref string _in, string _tag, string _prf)
        {
            // Only tags without attributes are matched. For example, "<NIP>1</NIP>" becomes
            // "<podp:NIP>1</podp:NIP>".
            _in = _in.Replace(string.Format("<{0}>", _tag), string.Format("<{1}:{0}>", _tag, _prf));
            _in = _in.Replace(string.Format("</{0}>", _tag), string.Format("</{1}:{0}>", _tag, _prf));
        }

        private XmlNode AddAutNode(XmlDocument _xmlDoc)
        {
            XmlElement xmlRoot = _xmlDoc.DocumentElement;

            // The children are created with no namespace, and Authorize later adds the prefix as
            // text.
            XmlNode autNode = _xmlDoc.CreateNode(XmlNodeType.Element, "DaneAutoryzujace", string.Empty);
                
            XmlNode autNodeNIP = _xmlDoc.CreateNode(XmlNodeType.Element, "NIP", string.Empty);
            autNodeNIP.InnerText = AutNIP;
            autNode.AppendChild(autNodeNIP);

            XmlNode autNodeImiePierwsze = _xmlDoc.CreateNode(XmlNodeType.Element, "ImiePierwsze", string.Empty);
            autNodeImiePierwsze.InnerText = AutImiePierwsze;
            autNode.AppendChild(autNodeImiePierwsze);

            XmlNode autNodeNazwisko = _xmlDoc.CreateNode(XmlNodeType.Element, "Nazwisko", string.Empty);
            autNodeNazwisko.InnerText = AutNazwisko;
            autNode.AppendChild(autNodeNazwisko);

            XmlNode autNodeDataUrodzenia = _xmlDoc.CreateNode(XmlNodeType.Element, "DataUrodzenia", string.Empty);
            // Month and day are padded to two digits and the year is not. For example, 7 March
            // 2001 gives "2001-03-07".
            autNodeDataUrodzenia.InnerText = string.Format("{0}-{1}-{2}", AutDataUr.Year, AutDataUr.Month.ToString("00"), AutDataUr.Day.ToString("00"));
            autNode.AppendChild(autNodeDataUrodzenia);

            XmlNode autNodeKwota = _xmlDoc.CreateNode(XmlNodeType.Element, "Kwota", string.Empty);
            autNodeKwota.InnerText = Utils.Decimal2Str(AutKwota);
            autNode.AppendChild(autNodeKwota);

            xmlRoot.AppendChild(autNode);

            return autNode;
        }

        /// <summary>
        /// Saves the file only when the element was found and removed, and returns true in both
        /// cases.
        /// </summary>
        public bool DeleteAuthorizationNode()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlFSpec);
            XmlNode autNode = GetAuthorizationNode(xmlDoc);
            if (autNode != null)
            {
                xmlDoc.DocumentElement.RemoveChild(autNode);
                xmlDoc.Save(xmlFSpec);
            }
            return true;
        }

        private XmlNode GetAuthorizationNode(XmlDocument _xmlDoc)
        {
            XmlNamespaceManager nameSpaceMgr = new XmlNamespaceManager(_xmlDoc.NameTable);
            // Binding ns to the root's own namespace lets the path work whatever namespace the
            // document uses.
            nameSpaceMgr.AddNamespace("ns", _xmlDoc.DocumentElement.NamespaceURI);
            // Authorize rewrites the element into the podp namespace.
            nameSpaceMgr.AddNamespace("podp", "http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/");
            // Finds only a podp element directly under a Deklaracja root, which is the form
            // Authorize writes.
            XmlNode xmlNodeAut = _xmlDoc.SelectSingleNode("ns:Deklaracja/podp:DaneAutoryzujace", nameSpaceMgr);

            return xmlNodeAut;
        }

        private XmlNode GetPodmiot1OsobaFizycznaNode(XmlDocument _xmlDoc)
        {
            XmlNamespaceManager nameSpaceMgr = new XmlNamespaceManager(_xmlDoc.NameTable);
            nameSpaceMgr.AddNamespace("ns", _xmlDoc.DocumentElement.NamespaceURI);
            XmlNode xmlNodeAut = _xmlDoc.SelectSingleNode("ns:Deklaracja/ns:Podmiot1", nameSpaceMgr);
            if (xmlNodeAut == null || xmlNodeAut.ChildNodes.Count == 0)
                return null;

            // The qualified name of the first child is compared, so only the etd and tns prefixes
            // or no prefix are accepted.
            if (xmlNodeAut.ChildNodes[0].Name != "etd:OsobaFizyczna" && xmlNodeAut.ChildNodes[0].Name != "tns:OsobaFizyczna" && xmlNodeAut.ChildNodes[0].Name != "OsobaFizyczna")
                return null;

            return xmlNodeAut.ChildNodes[0];
        }

        /// <summary>
        /// Called with the converted document after a successful conversion. It does nothing in
        /// this class.
        /// </summary>
        protected virtual void GetFileContentInfo(XmlDocument _xmlDoc)
        {
        }
    }

    /// <summary>
    /// Informacja o pliku (np. JPK_VAT z deklaracjami oznaczonymi jako CORR)
    /// </summary>
    public class FileContentInfo
    {
        /// <summary>
        /// The kind of information and its text, set once by the constructor.
        /// </summary>
        public InfoType type;
        public string message;
        public FileContentInfo(InfoType _type, string _message)
        {
            this.type = _type;
            this.message = _message;
        }
    }
}
