/*
 * These tests read EDK and JPK text files into properties without converting them: type, version,
 * identifier, period, currency and correction flag. Unknown declaration types must be refused. A
 * JPK file name is also parsed directly for its version.
 */
using System;
using System.IO;
using Xunit;

namespace eDeklaracjeKlasyka.Tests
{
    public class ParseryTests
    {
        [Fact]
        public void PlikEDK_OdczytujeTypWersjeIdentyfikatorOkresIKorekte()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // The dashed identifier is expected as digits only. The period comes from DeklRMDo
                // (201705 gives 2017 and 5), and without CelK the file is no correction.
                PlikDeklaracji vat = new PlikDeklaracji(k.Zapisz("a.EDK", Pomocnik.VAT7), StatusPliku.DoWyslania);
                string err;
                Assert.True(vat.ParseKLAFile(out err), err);
                Assert.Equal(TypDeklaracji.VAT7, vat.typDeklaracji);
                Assert.Equal(17, vat.wersja);
                Assert.Equal("5250000001", vat.Identyfikator);
                Assert.Equal(2017, vat.Rok);
                Assert.Equal(5, vat.Miesiac);
                Assert.False(vat.czyKorekta);

                // Okres z daty Clarion (DeklDo) i korekta zaznaczona przez CelK=X.
                PlikDeklaracji pit = new PlikDeklaracji(k.Zapisz("b.EDK", Pomocnik.PIT11), StatusPliku.DoWyslania);
                Assert.True(pit.ParseKLAFile(out err), err);
                // Year and month are compared as one pair, so a failure shows both values.
                Assert.Equal(new[] { 2017, 12 }, new[] { pit.Rok, pit.Miesiac });
                Assert.True(pit.czyKorekta);
            }
        }

        [Fact]
        public void PlikEDK_NieznanyTypJestBledem()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // An unknown declaration type is refused during parsing, and the message names it.
                PlikDeklaracji pd = new PlikDeklaracji(k.Zapisz("c.EDK", "DeklTyp=PCC3", "DeklWer=1"), StatusPliku.DoWyslania);
                string err;
                Assert.False(pd.ParseKLAFile(out err));
                Assert.Contains("Niepoprawny typ deklaracji (PCC3)", err);
            }
        }

        [Fact]
        public void PlikJPK_OdczytujeTypWersjeOkresWaluteIKorekte()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // JPKTyp=VAT maps to JPK_VAT, the dates come from JPKOd and JPKDo, and Cel=K marks
                // the correction.
                PlikJPK plik = new PlikJPK(k.Zapisz("a.JPK", Pomocnik.JPKVAT), StatusPliku.DoWyslania);
                string err;
                Assert.True(plik.ParseKLAFile(out err), err);
                Assert.Equal(TypJPK.JPK_VAT, plik.typJPK);
                Assert.Equal(2, plik.wersja);
                Assert.Equal("5250000001", plik.Identyfikator);
                Assert.Equal(new DateTime(2017, 1, 1), plik.DataOd);
                Assert.Equal(new DateTime(2017, 1, 31), plik.DataDo);
                Assert.Equal("PLN", plik.Waluta);
                Assert.True(plik.czyKorekta);
            }

            // Nazwa pliku XML z wersją bez "v".
            Assert.Equal(2, new PlikJPK("JPK_VAT_2_20170101_20170131_5250000001_K_20170201120000.xml", StatusPliku.DoWyslania).wersja);
        }
    }
}
