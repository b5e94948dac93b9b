/*
 * These tests cover the dialogs: company choice, configuration, the authorization form, the search
 * parameters, and the main window's start and exit. Buttons are pressed through Pomocnik.Kliknij,
 * which also closes message boxes and returns their texts, so validation messages are checked as
 * strings. Each test sets the Globals and Config state it needs and then checks what the dialog
 * changed there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace eDeklaracjeKlasyka.Tests
{
    public class OknaTests
    {
        [Fact]
        public void WyborFirmy_ZatwierdzenieUstawiaFirme_BezWyboruZostajeOtwarte_AnulujNieZmienia()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // A second company folder sits beside "Firma". The list is expected to be sorted
                // by name, with the current company preselected.
                Directory.CreateDirectory(Path.Combine(k.Katalog, "Druga"));
                Globals.zalogowany = false;

                WyborFirmy okno = new WyborFirmy();
                okno.Show();
                ListBox lista = Pomocnik.Kontrolka<ListBox>(okno, "uxFirmyListBox");
                Assert.Equal(new object[] { "Druga", "Firma" }, new List<object>(System.Linq.Enumerable.Cast<object>(lista.Items)).ToArray());
                Assert.Equal("Firma", lista.SelectedItem);

                // With nothing selected, OK must show a message, keep the form visible and leave
                // OK false.
                lista.SelectedIndex = -1;
                Assert.Contains("Nie wybrano firmy.", Pomocnik.Kliknij(okno, "uxOKButton"));
                Assert.True(okno.Visible);
                Assert.False(okno.OK);

                lista.SelectedItem = "Druga";
                // A valid choice sets OK, disposes the form, switches Globals.Firma and marks the
                // user as logged in.
                Pomocnik.Kliknij(okno, "uxOKButton");
                Assert.True(okno.OK);
                Assert.True(okno.IsDisposed);
                Assert.Equal("Druga", Globals.Firma);
                Assert.True(Globals.zalogowany);

                WyborFirmy anuluj = new WyborFirmy();
                anuluj.Show();
                Pomocnik.Kontrolka<ListBox>(anuluj, "uxFirmyListBox").SelectedItem = "Firma";
                // Cancel leaves OK false and keeps the company chosen before.
                Pomocnik.Kliknij(anuluj, "uxAnulujButton");
                Assert.False(anuluj.OK);
                Assert.Equal("Druga", Globals.Firma);
            }
        }

        [Fact]
        public void Konfiguracja_ZapisujePlikIGlobals_NowyOdczytGoWczytuje()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // The configuration is read first, then the window is filled and saved.
                Config.ReadConfig();
                Konfiguracja okno = new Konfiguracja();
                okno.Show();
                Pomocnik.Kontrolka<ComboBox>(okno, "uxFirmaStartowaComboBox").Text = "Firma";
                Pomocnik.Kontrolka<NumericUpDown>(okno, "uxTimerNumericUpDown").Value = 30;
                Pomocnik.Kontrolka<TextBox>(okno, "uxSerwisEDeklaracjiTextBox").Text = "http://127.0.0.1:1/bramka/";
                Pomocnik.Kontrolka<TextBox>(okno, "uxSerwisJPKTextBox").Text = "http://127.0.0.1:1/test/jpk/";
                Pomocnik.Kontrolka<ComboBox>(okno, "uxOknoStartoweComboBox").SelectedIndex = 1;
                Pomocnik.Kontrolka<ComboBox>(okno, "uxWysylajPlikiJPKComboBox").SelectedIndex = 1;
                // Saving closes the window and copies the start window and timer into Globals at
                // once.
                Pomocnik.Kliknij(okno, "uxZapiszButton");
                Assert.True(okno.IsDisposed);
                Assert.Equal(TypDokumentow.PlikiJPK, Globals.OknoStartowe);
                Assert.Equal(30, Globals.Timer);

                // Config is overwritten with other values, so the following asserts only pass if
                // ReadConfig really rereads the saved file.
                Config.FirmaStartowa = null;
                Config.Timer = 0;
                Config.SerwisJPK = null;
                Config.OknoStartowe = TypDokumentow.Deklaracje;
                Config.ReadConfig();
                Assert.Equal("Firma", Config.FirmaStartowa);
                Assert.Equal(30, Config.Timer);
                Assert.Equal("http://127.0.0.1:1/test/jpk/", Config.SerwisJPK);
                Assert.Equal(TypDokumentow.PlikiJPK, Config.OknoStartowe);
                // Index 1 of the start-window box maps to PlikiJPK, and index 1 of the JPK sending
                // box maps to NaZadanie.
                Assert.Equal(SposobWysylaniaPlikowJPK.NaZadanie, Config.WysylajPlikiJPK);
            }
        }

        [Fact]
        public void Autoryzacja_OdrzucaPustePoleIKwoteNieLiczbe()
        {
            // The form is prefilled except for the amount, so the first OK must complain about
            // empty fields. The birth date is shown as yyyy-MM-dd.
            Autoryzacja okno = new Autoryzacja("7770000002", "JAN", "KOWALSKI", new DateTime(1985, 1, 1));
            okno.Show();
            Assert.Equal("1985-01-01", Pomocnik.Kontrolka<TextBox>(okno, "uxDataUrodzeniaTextBox").Text);
            Assert.Contains("Wypełnij wszystkie pola.", Pomocnik.Kliknij(okno, "uxOKButton"));

            Pomocnik.Kontrolka<TextBox>(okno, "uxKwotaTextBox").Text = "sto";
            Assert.Contains("Kwota musi być liczbą.", Pomocnik.Kliknij(okno, "uxOKButton"));
            Assert.NotEqual(DialogResult.OK, okno.DialogResult);

            // The amount with a comma is expected to parse to 1234.50 and close the form with OK.
            Pomocnik.Kontrolka<TextBox>(okno, "uxKwotaTextBox").Text = "1234,50";
            Pomocnik.Kliknij(okno, "uxOKButton");
            Assert.Equal(DialogResult.OK, okno.DialogResult);
            Assert.Equal(1234.50m, okno.AutKwota);
            Assert.Equal(new DateTime(1985, 1, 1), okno.AutDataUr);
            Assert.Equal("KOWALSKI", okno.AutNazwisko);
            okno.Close();
        }

        [Fact]
        public void ParametrySzukacza_ZwracaTekst()
        {
            // The initial search text is replaced before OK, and SzukajTekstu must return the new
            // text.
            ParametrySzukacza okno = new ParametrySzukacza("VAT7");
            okno.Show();
            Pomocnik.Kontrolka<TextBox>(okno, "uxSzukajTekstuTextBox").Text = "PIT11";
            Pomocnik.Kliknij(okno, "uxOKButton");
            Assert.Equal(DialogResult.OK, okno.DialogResult);
            Assert.Equal("PIT11", okno.SzukajTekstu);
            okno.Close();
        }
    
        [Fact]
        public void Start_WyborFirmyUstawiaTytulIOtwieraListeDeklaracji_KoniecUsuwaPlikiTymczasowe()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                // The company is cleared, and a configuration file names Firma as the start
                // company with Timer 0.
                Globals.Firma = null;
                Globals.zalogowany = false;
                k.Zapisz("a.EDK", Pomocnik.VAT7);
                File.WriteAllText(Path.Combine(k.Katalog, "eDeklaracjeKlasyka.konfiguracja.xml"),
                    "<k><FirmaStartowa>Firma</FirmaStartowa><Timer>0</Timer><OknoStartowe>0</OknoStartowe></k>");
                // The temporary file path is taken before the main window opens; on exit it must
                // no longer exist.
                string tymczasowy = Utils.GetTempFileSpec(string.Empty, string.Empty);

                Form1 okno = new Form1();
                okno.Show();
                WyborFirmy wybor = null;
                // The company chooser appears as an MDI child only after pending events run, so
                // the loop pumps messages up to 50 times until it shows up.
                for (int i = 0; i < 50 && wybor == null; i++)
                {
                    Application.DoEvents();
                    wybor = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<WyborFirmy>(okno.MdiChildren));
                }
                Assert.NotNull(wybor);
                Assert.EndsWith("(nie wybrano firmy)", okno.Text);

                Pomocnik.Kliknij(wybor, "uxOKButton");
                // Confirming the chooser puts the company in the title and opens the declaration
                // list with the single sample file.
                Assert.EndsWith("(Firma)", okno.Text);
                DeklaracjeLista lista = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<DeklaracjeLista>(okno.MdiChildren));
                Assert.Single(Pomocnik.Kontrolka<ListBox>(lista, "uxDoWyslaniaListBox").Items);

                // Menu okna głównego działa dopiero po zamknięciu listy.
                lista.Close();
                // The sixth top-level menu item is expected to close the main window and remove
                // the temporary file.
                Pomocnik.Kontrolka<MenuStrip>(okno, "menuStrip1").Items[5].PerformClick();
                Assert.True(okno.IsDisposed);
                Assert.False(File.Exists(tymczasowy));
            }
        }
    }
}
