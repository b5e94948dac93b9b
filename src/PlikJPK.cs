/*
 * Wraps one JPK file for the Plik base class. Type, version, currency, period, identifier and
 * correction flag are filled either from a JPKParser (SetDedicatedProps) or from the
 * underscore-separated file name (ParseXMLFName). ComputeXmlName writes them back in the same
 * layout plus a timestamp, so a generated name parses again. For JPK_VAT version 2 the content
 * check scans sale and purchase rows and adds one warning per partner field holding BRAK.
 */
using System;
using System.Xml;
using System.IO;

namespace eDeklaracjeKlasyka
{
    ///@brief 
    ///
    /// Klasa opakowujaca jeden plik JPK.
    ///
    internal class PlikJPK : Plik
    {
        //----- STALE ------------------------------------------------------------------------------
        const string BRAK = "BRAK";
        //----- ZMIENNE ----------------------------------------------------------------------------
        public TypJPK typJPK;
        public bool czyKorekta;
        /// <summary>
        /// DateTime.MinValue and the empty currency stand for "not read yet" until a parser or the
        /// file name supplies values.
        /// </summary>
        public DateTime DataOd = DateTime.MinValue;
        public DateTime DataDo = DateTime.MinValue;
        public String Waluta = String.Empty;
        //==========================================================================================

        public PlikJPK(String _fSpec, StatusPliku _status) : base(_fSpec, _status, Tryb.jpk)
        {
        }

        //=============================================================================
        //-------------------------- PROTECTED --------------------------------------
        //=============================================================================

        //---------------------------------------------------------------------------------
        protected override bool SetFileType(String _typStr)
        {
            // Reads the typStr field rather than the parameter. It returns true only when the
            // symbol maps to a known type, i.e. anything other than TypJPK.Brak.
            typJPK = TypJPKUtils.Symbol2Typ(typStr);
            return (typJPK != TypJPK.Brak);
        }

        //---------------------------------------------------------------------------------
        protected override void SetDedicatedProps(IKLAParser _klaParser)
        {
            // The cast throws InvalidCastException if the parser given is not a JPKParser.
            DataOd = ((JPKParser)_klaParser).Od;
            DataDo = ((JPKParser)_klaParser).Do;
            Waluta = ((JPKParser)_klaParser).Waluta;
            czyKorekta = ((JPKParser)_klaParser).czyKorekta;
        }

        //=============================================================================
        //-------------------------- PUBLIC --------------------------------------
        //=============================================================================

        public String GetJPKFileDisplayName()
        {
            // Example: type V7K, version 2, empty currency, identifier 123, correction gives
            // "JPK_V7K v2  123 K " followed by both dates. Unknown type or version 0 show as
            // "????" and "??".
            return String.Format("JPK_{0} v{1} {2} {3} {4} {5}-{6}", typJPK == TypJPK.Brak ? "????" : typStr, wersja == 0 ? "??" : wersja.ToString(), Waluta, Identyfikator, czyKorekta ? "K" : "Z", Utils.DateTime2StrYYYYMMDD(DataOd), Utils.DateTime2StrYYYYMMDD(DataDo));
        }

        //---------------------------------------------------------------------------------
        public override void ParseXMLFName()
        {
            //przykłady :
            //    JPK_V7K_2_20101010_20101020_123_K_20100330083522
            //    JPK_MAG_v1_PLN_20100101_20100131_1234_K_201001312359
            String fName = Path.GetFileNameWithoutExtension(xmlFSpec);
            String[] eles;
            Int32 nele;
            Int32 ix;

            eles = fName.Split(new char[] { '_' });
            nele = eles.Length;
            // Fewer than 7 parts leaves every field unchanged.
            if (nele < 7)
            {
                //plik nie JPK
                return;
            }
            // Part 0 is the "JPK" prefix, so reading starts at part 1.
            ix = 1;
            typStr = eles[ix]; ix++;
            SetFileType(typStr);
            // Drops the leading "v" of the version part, so "v1" gives 1 and "2" gives 2.
            wersja = Convert.ToInt32(eles[ix].TrimStart('v')); ix++;
            // A currency part is recognised by length 3, or 0 when ComputeXmlName wrote an empty
            // currency as "__". Example 1 has "20101010" there, so ix stays 3. Example 2 has
            // "PLN", so ix moves to 4.
            bool czyWaluta = (eles[3].Length == 3 || eles[3].Length == 0);
            if (czyWaluta)
            {
                Waluta = eles[3];
                ix++;
            }
            // Takes the first 8 characters as year, month and day. A shorter or non-numeric part,
            // or an impossible date, throws.
            DataOd = new DateTime(Convert.ToInt32(eles[ix].Substring(0, 4)), Convert.ToInt32(eles[ix].Substring(4, 2)), Convert.ToInt32(eles[ix].Substring(6, 2))); ix++;
            DataDo = new DateTime(Convert.ToInt32(eles[ix].Substring(0, 4)), Convert.ToInt32(eles[ix].Substring(4, 2)), Convert.ToInt32(eles[ix].Substring(6, 2))); ix++;
            Identyfikator = eles[ix]; ix++;
            // The flag is read only when at least one part (the timestamp) follows it. Example 1:
            // 8 parts, ix 6, 8 >= 8, so eles[6] "K" gives true. Otherwise czyKorekta keeps its
            // current value.
            if (nele >= ix + 2)
            {
                czyKorekta = eles[ix] == "K"; ix++;
            }
        }

        //---------------------------------------------------------------------------------
        protected override string ComputeXmlName()
        {
            String fName = String.Empty;
            DateTime dt = DateTime.Now;
            // Stamp is the year followed by month, day, hour, minute and second from Num2StrXX,
            // then milliseconds from Num2StrXXX.
            String fNameStamp = String.Format("{0}{1}{2}{3}{4}{5}{6}", dt.Year.ToString(), Utils.Num2StrXX(dt.Month), Utils.Num2StrXX(dt.Day), Utils.Num2StrXX(dt.Hour), Utils.Num2StrXX(dt.Minute), Utils.Num2StrXX(dt.Second), Utils.Num2StrXXX(dt.Millisecond));
            // The currency part is always written, even when empty, and the stamp comes last. This
            // lets ParseXMLFName find the dates and read the K/Z flag.
            fName = String.Format("JPK_{0}_v{1}_{2}_{3}_{4}_{5}_{6}_{7}.xml", typStr, wersja, Waluta, Utils.DateTime2StrYYYYMMDD(DataOd), Utils.DateTime2StrYYYYMMDD(DataDo), Identyfikator, czyKorekta ? "K" : "Z", fNameStamp);
            return fName;
        }

        //---------------------------------------------------------------------------------
        //-- DODATKOWE INFORMACJE O ZAWARTOŚCI PLIKU (sprawdzenie pliku)
        //---------------------------------------------------------------------------------
        protected override void GetFileContentInfo(XmlDocument _xmlDoc)
        {
            // Only JPK_VAT version 2 is checked; any other type or version adds no content info.
            if (typJPK == TypJPK.JPK_VAT)
            {
                if (wersja == 2) //tylko dla wersji 2. Brak wskazówek do sprawdzenia wersji 3
                {
                    XmlNamespaceManager nsmanager = new XmlNamespaceManager(_xmlDoc.NameTable);
                    nsmanager.AddNamespace("tns", "http://jpk.mf.gov.pl/wzor/2016/10/26/10261/");
                    AddContentInfoSZ(_xmlDoc, nsmanager, "Sprzedaz"); //tns:SprzedażWiersz, tns:NrKontrahenta, tns:NazwaKontrahenta, tns:AdresKontrahenta
                    AddContentInfoSZ(_xmlDoc, nsmanager, "Zakup");    //tns:ZakupWiersz,    tns:NrDostawcy,      tns:NazwaDostawcy,      tns:AdresDostawcy
                }
            }
        }

        //---------------------------------------------------------------------------------
        private void AddContentInfoSZ(XmlDocument _xmlDoc, XmlNamespaceManager _nsmanager, String _sz)  //_sz: Sprzedaz/Zakup
        {
            String dowodStr = (_sz == "Sprzedaz" ? "Sprzedazy" : "Zakupu");
            String partnerStr = (_sz == "Sprzedaz" ? "Kontrahenta" : "Dostawcy");
            // For "Sprzedaz" this selects SprzedazWiersz rows with the Kontrahenta fields and
            // DowodSprzedazy. Any other value selects ZakupWiersz with the Dostawcy fields and
            // DowodZakupu.
            XmlNodeList nl = _xmlDoc.SelectNodes("tns:JPK/tns:" + _sz + "Wiersz", _nsmanager);
            String nipPartner, nazwaPartner, adresPartner;
            String numerDowodu;
            foreach (XmlNode xn in nl)
            {
                // Each row is expected to contain all three partner elements.
                nipPartner = xn.SelectSingleNode("tns:Nr" + partnerStr, _nsmanager).InnerText;
                nazwaPartner = xn.SelectSingleNode("tns:Nazwa" + partnerStr, _nsmanager).InnerText;
                adresPartner = xn.SelectSingleNode("tns:Adres" + partnerStr, _nsmanager).InnerText;
                // The comparison is exact and case-sensitive. The document number is looked up
                // only for rows with at least one BRAK field.
                if (nipPartner == BRAK || nazwaPartner == BRAK || adresPartner == BRAK)
                {
                    numerDowodu = xn.SelectSingleNode("tns:Dowod" + dowodStr, _nsmanager).InnerText;
                    // Each BRAK field gives its own warning, so a row with all three yields three.
                    if (nipPartner == BRAK)
                        AddFileContentInfo("NIP", numerDowodu);
                    if (nazwaPartner == BRAK)
                        AddFileContentInfo("Nazwa", numerDowodu);
                    if (adresPartner == BRAK)
                        AddFileContentInfo("Adres", numerDowodu);
                }
            }
        }

        //---------------------------------------------------------------------------------
        private void AddFileContentInfo(String _pole, String _dowod)
        {
            // Adds to the fileContentInfos list inherited from Plik, always as InfoType.Warning.
            fileContentInfos.Add(new FileContentInfo(InfoType.Warning, String.Format("Na dokumencie [{0}] w polu [{1}] zapisano BRAK. Zweryfikuj poprawność.", _dowod, _pole)));
        }
    }
}
