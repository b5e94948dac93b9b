/*
 * These tests turn EDK and JPK text files into XML and check the result with XPath. They also
 * cover authorization data, the pre-send check, the XSLT templates and schema validation.
 * Konwertuj is the shared path: it writes the sample lines into the throwaway company folder, then
 * parses and converts them, failing the test with the returned error text. Every test that touches
 * files runs inside a KatalogRoboczy, so output lands in a temporary folder and the current
 * directory is restored on dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace eDeklaracjeKlasyka.Tests
{
    public class KonwersjaTests
    {
        /// <summary>
        /// Parsing and then conversion are each asserted with err as the failure message, so a
        /// broken step reports its own text. The file is named d.EDK inside the Firma folder of the
        /// given working directory.
        /// </summary>
        static PlikDeklaracji Konwertuj(KatalogRoboczy _k, string[] _linie)
        {
            PlikDeklaracji pd = new PlikDeklaracji(_k.Zapisz("d.EDK", _linie), StatusPliku.DoWyslania);
            string err;
            Assert.True(pd.ParseKLAFile(out err), err);
            Assert.True(pd.ConvertKLA2XML(out err), err);
            return pd;
        }

        [Fact]
        public void Deklaracja_KonwersjaDajeNaglowekIPodmiotWPrzestrzeniNazw()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                PlikDeklaracji pd = Konwertuj(k, Pomocnik.PIT11);
                // A successful conversion leaves no EDK file at klaFSpec. The failing conversion
                // further down expects the opposite.
                Assert.False(File.Exists(pd.klaFSpec));
                XmlDocument doc = new XmlDocument();
                doc.Load(pd.xmlFSpec);
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                // The namespace is taken from the document element rather than fixed, because the
                // test only requires it to be non-empty. XPath 1.0 cannot match default-namespace
                // elements without a prefix, so the URI is bound to "d".
                ns.AddNamespace("d", doc.DocumentElement.NamespaceURI);
                Assert.Equal("Deklaracja", doc.DocumentElement.Name);
                Assert.NotEqual(string.Empty, doc.DocumentElement.NamespaceURI);
                Assert.Equal("PIT11", doc.SelectSingleNode("/d:Deklaracja/d:Naglowek/d:KodFormularza", ns).InnerText);
                // The PIT11 sample carries CelK=X, and the expected purpose code for it is 2.
                Assert.Equal("2", doc.SelectSingleNode("/d:Deklaracja/d:Naglowek/d:CelZlozenia", ns).InnerText);
                Assert.Equal("2017", doc.SelectSingleNode("/d:Deklaracja/d:Naglowek/d:Rok", ns).InnerText);
                Assert.Equal("KOWALSKI", doc.SelectSingleNode("/d:Deklaracja/d:Podmiot1/d:OsobaFizyczna/d:Nazwisko", ns).InnerText);
                // P_29 comes from the sample line outside any Begin/End block and must land under
                // PozycjeSzczegolowe unchanged.
                Assert.Equal("36000", doc.SelectSingleNode("/d:Deklaracja/d:PozycjeSzczegolowe/d:P_29", ns).InnerText);

                // Nazwa pliku XML niesie typ, wersję, okres, identyfikator i korektę.
                PlikDeklaracji zNazwy = new PlikDeklaracji(pd.xmlFSpec, StatusPliku.DoWyslania);
                // This object is built from the XML path alone. The display name is therefore
                // rebuilt from the generated file name: type, "v" plus version, identifier, K for
                // a correction, then year/month.
                Assert.Equal("PIT11 v22 85010112345 K 2017/12", zNazwy.GetDeklFileDisplayName());
            }
        }

        [Fact]
        public void Deklaracja_BrakZasobuDlaWersjiJestBledemKonwersji()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // The sample has only type, version and period. Parsing succeeds, but conversion
                // is expected to fail with an error naming the key built from type and version.
                PlikDeklaracji pd = new PlikDeklaracji(k.Zapisz("e.EDK", "DeklTyp=VAT7", "DeklWer=13", "DeklRMDo=201601"), StatusPliku.DoWyslania);
                string err;
                Assert.True(pd.ParseKLAFile(out err), err);
                Assert.False(pd.ConvertKLA2XML(out err));
                Assert.Contains("VAT7_13_K2O", err);
                // A failed conversion keeps the source EDK file in place.
                Assert.True(File.Exists(pd.klaFSpec));
            }
        }

        [Fact]
        public void Deklaracja_AutoryzacjaDopisujeDaneIPrzechodziSprawdzenie()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                PlikDeklaracji pd = Konwertuj(k, Pomocnik.PIT11);
                // LoadAutDataFromXML fills the Aut* properties from the converted XML. The birth
                // date here comes from the sample's DataUrodzenia line.
                pd.LoadAutDataFromXML();
                Assert.Equal(new DateTime(1985, 1, 1), pd.AutDataUr);
                // The values just read back are passed to Authorize, which writes them into the
                // XML file. The amount 1234.5m is expected as "1234.5", with a dot and no trailing
                // zero.
                pd.Authorize(pd.AutNIP, pd.AutImiePierwsze, pd.AutNazwisko, pd.AutDataUr, 1234.5m);
                string xml = File.ReadAllText(pd.xmlFSpec);
                Assert.Contains("<podp:NIP>7770000002</podp:NIP>", xml);
                Assert.Contains("<podp:Kwota>1234.5</podp:Kwota>", xml);
                // The check passes by not throwing, so no assertion follows it.
                new CheckXML().CheckXMLBeforeSending(pd);
            }
        }

        [Fact]
        public void Deklaracja_BezNIPPodmiotuOdrzucaSprawdzenie()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // The subject is a non-natural person with a name but no NIP line, which the
                // pre-send check must reject.
                PlikDeklaracji pd = Konwertuj(k, new[] { "DeklTyp=VAT7K", "DeklWer=14", "DeklRMDo=201706",
                    "Begin:OsobaNiefizyczna", "PelnaNazwa=Bez NIP", "End:OsobaNiefizyczna" });
                // Jak przy odrzuconej wysyłce bez podpisu: autoryzacja dopisana, potem usunięta.
                pd.Authorize("7770000002", "JAN", "KOWALSKI", new DateTime(1985, 1, 1), 1m);
                // ThrowsAny accepts any exception type; only the message text is checked.
                Exception ex = Assert.ThrowsAny<Exception>(() => new CheckXML().CheckXMLBeforeSending(pd));
                Assert.Contains("Brak numeru NIP", ex.Message);
                // DeleteAuthorizationNode rewrites the file without the DaneAutoryzujace block.
                pd.DeleteAuthorizationNode();
                Assert.DoesNotContain("DaneAutoryzujace", File.ReadAllText(pd.xmlFSpec));
            }
        }

        [Fact]
        public void JPK_KonwersjaDajeDokumentNazweIOstrzezeniaBRAK()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                PlikJPK plik = new PlikJPK(k.Zapisz("v.JPK", Pomocnik.JPKVAT), StatusPliku.DoWyslania);
                string err;
                Assert.True(plik.ParseKLAFile(out err), err);
                Assert.True(plik.ConvertKLA2XML(out err), err);
                // The first byte must be '<', so the file is expected without a byte order mark.
                Assert.Equal((byte)'<', File.ReadAllBytes(plik.xmlFSpec)[0]);

                XmlDocument doc = new XmlDocument();
                doc.Load(plik.xmlFSpec);
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                // This JPK_VAT version uses a fixed target namespace, so it is bound directly
                // instead of being read from the document.
                ns.AddNamespace("tns", "http://jpk.mf.gov.pl/wzor/2016/10/26/10261/");
                Assert.Equal("JPK_VAT", doc.SelectSingleNode("/tns:JPK/tns:Naglowek/tns:KodFormularza", ns).InnerText);
                Assert.Equal("2017-01-31", doc.SelectSingleNode("/tns:JPK/tns:Naglowek/tns:DataDo", ns).InnerText);
                Assert.Equal("PLN", doc.SelectSingleNode("/tns:JPK/tns:Naglowek/tns:DomyslnyKodWaluty", ns).InnerText);
                // The purchase row's K_46 value must appear as its own element.
                Assert.NotNull(doc.SelectSingleNode("/tns:JPK/tns:ZakupWiersz/tns:K_46", ns));

                PlikJPK zNazwy = new PlikJPK(plik.xmlFSpec, StatusPliku.DoWyslania);
                // The display name comes from the file name: type, "v2", currency, identifier, K
                // and the date range as yyyyMMdd-yyyyMMdd.
                Assert.Equal("JPK_VAT v2 PLN 5250000001 K 20170101-20170131", zNazwy.GetJPKFileDisplayName());

                // Conversion is expected to collect one warning per sale-row field holding BRAK.
                // NrKontrahenta is reported as [NIP] and AdresKontrahenta as [Adres]. Array
                // equality also fixes their order.
                Assert.Equal(new[] {
                    "Na dokumencie [FV/1/2017] w polu [NIP] zapisano BRAK. Zweryfikuj poprawność.",
                    "Na dokumencie [FV/1/2017] w polu [Adres] zapisano BRAK. Zweryfikuj poprawność." },
                    plik.fileContentInfos.Select(i => i.message).ToArray());
            }
        }

        [Fact]
        public void JPK_NieznanyTypNieJestKonwertowany()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // ConvertKLA2XML is called without ParseKLAFile first. It must still refuse the
                // unknown type and name it in the error.
                PlikJPK plik = new PlikJPK(k.Zapisz("x.JPK", "JPKTyp=PKPIR", "JPKWer=1"), StatusPliku.DoWyslania);
                string err;
                Assert.False(plik.ConvertKLA2XML(out err));
                Assert.Contains("Niepoprawny typ pliku JPK (PKPIR)", err);
            }
        }

        /// <summary>
        /// The transform runs through the MSXML2 COM DOM. The XML comes from a string, and the XSL
        /// comes from the embedded resource looked up by code through Utils.GetResourceByCode.
        /// transformNode returns the output as a string.
        /// </summary>
        static string Html(string _xml, string _zasob)
        {
            MSXML2.DOMDocument xml = new MSXML2.DOMDocument();
            xml.loadXML(_xml);
            MSXML2.DOMDocument xsl = new MSXML2.DOMDocument();
            xsl.loadXML(Utils.GetResourceByCode(_zasob));
            return xml.transformNode(xsl);
        }

        [Fact]
        public void Szablony_UPOIRejestryVATDajaHTML()
        {
            // A minimal confirmation document is enough for the upo template to emit table cells
            // with the reference number and NIP.
            string upo = Html("<Potwierdzenie><NumerReferencyjny>abc123</NumerReferencyjny><KodFormularza>PIT11</KodFormularza><NIP>7770000002</NIP></Potwierdzenie>", "upo");
            Assert.Contains("<td>abc123</td>", upo);
            Assert.Contains("<td>7770000002</td>", upo);

            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                PlikJPK plik = new PlikJPK(k.Zapisz("v.JPK", Pomocnik.JPKVAT), StatusPliku.DoWyslania);
                string err;
                Assert.True(plik.ConvertKLA2XML(out err), err);
                // The template key is "JpkVatSprzedaz_" plus the parsed version. The sales view
                // must list the sale document and leave out the purchase document FZ/7.
                string sprzedaz = Html(File.ReadAllText(plik.xmlFSpec), "JpkVatSprzedaz_" + plik.wersja);
                Assert.Contains("<td>FV/1/2017</td>", sprzedaz);
                Assert.DoesNotContain("FZ/7", sprzedaz);
                string zakup = Html(File.ReadAllText(plik.xmlFSpec), "JpkVatZakup_" + plik.wersja);
                // The purchase view is expected to carry a K_46 column header and the purchase
                // row.
                Assert.Contains("<th>K_46</th>", zakup);
                Assert.Contains("<td>FZ/7</td>", zakup);
            }
        }

        [Fact]
        public void Walidator_SprawdzaPlikWzgledemSchematuZSchemaLocation()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // The schema sits in the Firma folder next to the XML files and requires K to be a
                // decimal.
                File.WriteAllText(Path.Combine(k.Firma, "s.xsd"), "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:t' elementFormDefault='qualified'>" +
                    "<xs:element name='JPK'><xs:complexType><xs:sequence><xs:element name='K' type='xs:decimal'/></xs:sequence></xs:complexType></xs:element></xs:schema>");
                // schemaLocation pairs urn:t with the relative name s.xsd. Since both XML files
                // sit beside it, the validator is expected to resolve the schema relative to the
                // checked file.
                string naglowek = "<JPK xmlns='urn:t' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:schemaLocation='urn:t s.xsd'>";
                string dobry = k.Zapisz("dobry.xml", naglowek + "<K>1.5</K></JPK>");
                string zly = k.Zapisz("zly.xml", naglowek + "<K>abc</K></JPK>");

                Validator v = new Validator(dobry);
                Assert.True(v.Validate(), string.Join("; ", v.Infos.Keys));
                // A second Validate call on the same object must still succeed, so nothing from
                // the first run may turn it into a failure.
                Assert.True(v.Validate(), "drugie sprawdzenie tym samym obiektem");
                Validator vz = new Validator(zly);
                Assert.False(vz.Validate());
                // "abc" is not a decimal, giving exactly one error. Its text starts with the line
                // number and names element K.
                Assert.Equal(1, vz.ErrorCount);
                Assert.Contains(vz.Infos, i => i.Key.StartsWith("Błąd. Linia 1.") && i.Key.Contains("Element K."));
            }
        }
    }
}
