/*
 * Checks declaration XML files against their schemas and reads declaration metadata. Validator
 * streams a file through a schema-validating reader, and its handler counts every reported event
 * and stores its text in Infos. EDKParser picks the correction flag and reporting year and month
 * out of key=value lines. PlikDeklaracji copies those values through SetDedicatedProps, can also
 * parse them out of an XML file name, and builds such names with a timestamp added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Net.NetworkInformation;

namespace eDeklaracjeKlasyka
{
    class Validator
    {
        private bool expandedInfo = false;
        private int errorCount;
        private Dictionary<string, InfoType> mInfos;
        /// <summary>
        /// ErrorHandler increments errorCount for warnings as well as errors, so a warning alone
        /// makes IsOk false.
        /// </summary>
        public bool IsOk { get { return errorCount == 0; } }
        public int ErrorCount { get { return errorCount; } set { errorCount = value; } }
        public bool ExpandedInfo { get { return expandedInfo; } set { expandedInfo = value; } }
        public string InputFile { get { return inputFile; } set { inputFile = value; } }
        public Dictionary<string, InfoType> Infos { get { return mInfos; } }

        protected void AddInfo(string _message, InfoType _infoType)
        {
            // Messages are dictionary keys, so identical text, such as the start message of a
            // second Validate on one instance, is kept once.
            mInfos[_message] = _infoType;
        }       

        /// <summary>
        /// Returns false with only a warning when no network interface is available, because
        /// schemas named in the file may have to be fetched. errorCount is reset only after that
        /// check, so an earlier count survives that early return.
        /// </summary>
        public bool Validate()
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                AddInfo("Brak połączenia z internetem. Nie można sprawdzić poprawności pliku.",
                    InfoType.Warning);
                return false;
            }
            AddInfo("Sprawdzanie poprawności struktury pliku", InfoType.Info);
            errorCount = 0;
            XmlReaderSettings settings = new XmlReaderSettings();

            settings.ValidationType = ValidationType.Schema;

            // Schemas come only from the document: inline schemas and schemaLocation hints.
            // Warnings are reported too, so they reach ErrorHandler and are counted.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;

            settings.ValidationEventHandler += new ValidationEventHandler(ErrorHandler);

            // Reading to the end drives validation. The attached handler stops schema errors from
            // throwing, but XML that is not well formed still raises XmlException out of Validate.
            using (XmlReader reader = XmlReader.Create(InputFile, settings))
            {
                while (reader.Read())
                {
                }
                if (IsOk) AddInfo("Zakończono sprawdzanie poprawności pliku. Struktura jest poprawna.", InfoType.Info);
                else AddInfo(String.Format("Plik ma błędną strukturę. Ilość znalezionych błędów: {0}.", errorCount), InfoType.Error);
            }

            return errorCount == 0;
        }

        /// <summary>
        /// Only Error maps to "Błąd"; any other severity, that is a warning, maps to "Uwaga".
        /// </summary>
        protected string InfoTypeStr(XmlSeverityType Type)
        {
            if (Type == XmlSeverityType.Error)
                return "Błąd";
            return "Uwaga";
        }

        /// <summary>
        /// Every message is stored as InfoType.Error, whatever its severity.
        /// </summary>
        public void ErrorHandler(object sender, ValidationEventArgs args)
        {
            if (args == null)
                return;
            errorCount++;
            XmlReader DeclReader = sender as XmlReader;
            string Message = "";
            if (DeclReader != null)
            {
                String ElementMessage = String.Format("Element {0}. ", DeclReader.Name);
                string LineMessage = String.Empty;
                IXmlLineInfo Info = DeclReader as IXmlLineInfo;
                if (Info != null && Info.HasLineInfo())
                {
                    LineMessage = String.Format("Linia {0}. Pozycja {1}. ", Info.LineNumber, Info.LinePosition);
                }
                // With line info this gives, for example, "Błąd. Linia 3. Pozycja 5. Element
                // Kwota. " followed by the validator's own text.
                Message = String.Format("{0}. {1}{2}{3}", this.InfoTypeStr(args.Severity), LineMessage, ElementMessage, args.Message);
            }
            else
            {
                Message = String.Format("{0}. {1}", this.InfoTypeStr(args.Severity), args.Message);
            }
            AddInfo(Message, InfoType.Error);
        }

        /// <summary>
        /// Stays empty after the parameterless constructor until InputFile is set, and Validate
        /// needs it set.
        /// </summary>
        string inputFile = "";
        public Validator()
        {
            mInfos = new Dictionary<string, InfoType>();
        }
        public Validator(String XmlFileName)
        {
            inputFile = XmlFileName;
            mInfos = new Dictionary<string, InfoType>();
            
        }
    }

    class EDKParser :KLAParser, IKLAParser
    {
        public bool czyKorekta = false;
        public int Rok = 0;
        public int Miesiac = 0;

        public EDKParser()
        {
            // Makes the keys tested below "DeklRMDo=" and "DeklDo=".
            fieldPrefix = "Dekl";
        }
        /// <summary>
        /// Handles one line at a time. _flag is shared across calls and records that the period has
        /// already been taken.
        /// </summary>
        protected override void ParseLineDedicatedProps(string _line, ref bool _flag)
        {
            if (_line == "Cel=K")
            {
                czyKorekta = true;
                return;
            }
            if (_line == "CelK=X")
            {
                czyKorekta = true;
                return;
            }
            // For "DeklRMDo=201503", kl is 9, the remainder is "201503", and this gives Rok 2015
            // and Miesiac 3. Only the first period line counts, because Rok must still be 0.
            int kl = (fieldPrefix + "RMDo=").Length;

            if (Rok == 0 && _line.Length > kl && _line.Substring(0, kl) == (fieldPrefix + "RMDo="))
            {
                string str_rmdo = _line.Substring(kl);
                Rok = Convert.ToInt32(str_rmdo.Substring(0, 4));
                Miesiac = Convert.ToInt32(str_rmdo.Substring(4));
                _flag = true;
                return;
            }
            kl = (fieldPrefix + "Do=").Length;
            // Used only if no RMDo line set the period first. The value is a Clarion day number,
            // which Utils converts to a date.
            if (Rok == 0 && _line.Length > kl && _line.Substring(0, kl) == (fieldPrefix + "Do=") && _flag == false)
            {
                int ht_rmdo = Convert.ToInt32(_line.Substring(kl));
                System.DateTime dt_rmdo = Utils.ClarionDate2DateTime(ht_rmdo);
                Rok = dt_rmdo.Year;
                Miesiac = dt_rmdo.Month;
                _flag = true;
                return;
            }
        }
    }

    class PlikDeklaracji : Plik
    {
        public TypDeklaracji typDeklaracji;
        public int Rok = 0;
        public int Miesiac = 0;
        public bool czyKorekta = false;

        public PlikDeklaracji(String _fSpec, StatusPliku _status)
            :base(_fSpec, _status, Tryb.deklaracje)
        { }

        protected override bool SetFileType(string _typStr)
        {
            // Returns false when the symbol maps to TypDeklaracji.Brak.
            typDeklaracji = TypDeklaracjiUtils.Symbol2Typ(typStr);
            return typDeklaracji != TypDeklaracji.Brak;
        }

        /// <summary>
        /// Casts to EDKParser, so any other IKLAParser here throws InvalidCastException.
        /// </summary>
        protected override void SetDedicatedProps(IKLAParser _klaParser)
        {
            Rok = ((EDKParser)_klaParser).Rok;
            Miesiac = ((EDKParser)_klaParser).Miesiac;
            czyKorekta = ((EDKParser)_klaParser).czyKorekta;
        }

        public string GetDeklFileDisplayName()
        {
            // For type "ABC", version 2, identifier "X1", no correction and period 2015/3, this
            // gives "ABC v2 X1 Z 2015/03". An unknown type shows "????" and version 0 shows "??".
            return string.Format("{0} v{1} {2} {3} {4}/{5}",
                                (typDeklaracji == TypDeklaracji.Brak ? "????" : typStr),
                                (wersja == 0 ? "??" : wersja.ToString()),
                                Identyfikator,
                                (czyKorekta == true ? "K" : "Z"),
                                Rok,
                                Miesiac.ToString("00"));
        }

        /// <summary>
        /// Splits the name without its extension on '_' and fills fields only for the parts
        /// present: type, version, period, identifier, then the K flag.
        /// </summary>
        public override void ParseXMLFName()
        {
            string tmpFN = System.IO.Path.GetFileNameWithoutExtension(xmlFSpec);
            string[] sp = tmpFN.Split('_');

            int elemN = sp.Length;

            if (elemN >= 1)
            {
                typStr = sp[0];
                SetFileType(typStr);
            }
            if (elemN >= 2)
            {
                // Drops the first character, so "v2" gives 2. A non-numeric rest throws
                // FormatException.
                wersja = Convert.ToInt32(sp[1].Substring(1));
            }
            if (elemN >= 3)
            {
                string rmDoStr = sp[2];
                Rok = Convert.ToInt32(rmDoStr.Substring(0, 4));
                // A six-character period carries a two-digit month ("201503"); any other length
                // reads one digit ("20153").
                if (rmDoStr.Length == 6)
                {
                    Miesiac = Convert.ToInt32(rmDoStr.Substring(4, 2));
                }
                else
                {
                    Miesiac = Convert.ToInt32(rmDoStr.Substring(4, 1));
                }
            }
            if (elemN >= 4) Identyfikator = sp[3];
            if (elemN >= 5) czyKorekta = sp[4] == "K";
        }

        /// <summary>
        /// The name is made unique by a timestamp built from the current local time through Utils
        /// helpers.
        /// </summary>
        protected override string ComputeXmlName()
        {
            string strResult = String.Empty;

            DateTime actualDT = DateTime.Now;

            string dateString = actualDT.Year.ToString()
                    + Utils.Num2StrXX(actualDT.Month)
                    + Utils.Num2StrXX(actualDT.Day)
                    + Utils.Num2StrXX(actualDT.Hour)
                    + Utils.Num2StrXX(actualDT.Minute)
                    + Utils.Num2StrXX(actualDT.Second)
                    + Utils.Num2StrXXX(actualDT.Millisecond);

            // Gives, for example, "ABC_v2_201503_X1_Z_<timestamp>.xml". ParseXMLFName reads the
            // first five underscore parts back and ignores the timestamp.
            strResult = string.Format(
                       "{0}_v{1}_{2}{3}_{4}_{5}_{6}.xml",
                       this.typStr,
                       this.wersja,
                       this.Rok,
                       Utils.Num2StrXX(this.Miesiac),
                       this.Identyfikator,
                       (czyKorekta ? "K" : "Z"),
                       dateString);
            return strResult;
        }

        /// <summary>
        /// Reads nothing from the document for declaration files.
        /// </summary>
        protected override void GetFileContentInfo(XmlDocument _xmlDoc)
        {
        }
    }
}
