/*
 * This is shared test support. KatalogRoboczy builds a temporary working directory with one
 * company, makes it current, sets Globals, and removes everything again on Dispose. Pomocnik holds
 * the sample EDK and JPK contents used across the tests. It also provides reflection helpers to
 * reach designer controls and to click buttons while closing the message boxes they open. Tests
 * wrap KatalogRoboczy in using, so the directory is removed even when an assertion throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Testy zmieniają katalog bieżący i Globals, więc nie mogą biec równolegle.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eDeklaracjeKlasyka.Tests
{
    /// <summary>
    /// Tymczasowy katalog roboczy programu z jedną firmą; ustawia go jako katalog bieżący.
    /// </summary>
    class KatalogRoboczy : IDisposable
    {
        /// <summary>
        /// This field initializer runs before the constructor body changes the current directory,
        /// so it holds the directory to return to.
        /// </summary>
        readonly string poprzedni = Environment.CurrentDirectory;
        /// <summary>
        /// The "N" GUID format gives a unique folder name under the system temp path for each
        /// instance.
        /// </summary>
        public readonly string Katalog = Path.Combine(Path.GetTempPath(), "eDK_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The fixed name "Firma" matches the Globals.Firma value set in the constructor.
        /// </summary>
        public string Firma { get { return Path.Combine(Katalog, "Firma"); } }

        /// <summary>
        /// The working directory is made current so the program's relative paths resolve inside it.
        /// The user is marked as logged in, and the timer is set to 0.
        /// </summary>
        public KatalogRoboczy()
        {
            Directory.CreateDirectory(Firma);
            Environment.CurrentDirectory = Katalog;
            Globals.Firma = "Firma";
            Globals.zalogowany = true;
            Globals.Timer = 0;
        }

        /// <summary>
        /// The file is written into the company folder, overwriting any earlier file with that
        /// name, and its full path is returned.
        /// </summary>
        public string Zapisz(string _nazwa, params string[] _linie)
        {
            string fSpec = Path.Combine(Firma, _nazwa);
            File.WriteAllLines(fSpec, _linie);
            return fSpec;
        }

        /// <summary>
        /// The old directory is restored before the recursive delete, so the process no longer sits
        /// inside the tree being removed.
        /// </summary>
        public void Dispose()
        {
            Environment.CurrentDirectory = poprzedni;
            Directory.Delete(Katalog, true);
        }
    }

    static class Pomocnik
    {
        /// <summary>
        /// This VAT7 sample has a section header and a dashed identifier, and its period is given
        /// in DeklRMDo.
        /// </summary>
        public static readonly string[] VAT7 = { "[Deklaracja]", "DeklTyp=VAT7", "DeklWer=17", "Identyfikator=525-000-00-01", "DeklRMDo=201705",
            "Begin:OsobaNiefizyczna", "NIP=5250000001", "PelnaNazwa=Firma Demo", "End:OsobaNiefizyczna", "P_10=1000" };

        /// <summary>
        /// This PIT11 sample is a correction whose period comes from DeklDo; it also holds a
        /// natural person with a birth date.
        /// </summary>
        public static readonly string[] PIT11 = { "DeklTyp=PIT11", "DeklWer=22", "Identyfikator=85010112345", "DeklDo=79261", "CelK=X",
            "Begin:OsobaFizyczna", "NIP=7770000002", "ImiePierwsze=JAN", "Nazwisko=KOWALSKI", "DataUrodzenia=1985-01-01", "End:OsobaFizyczna", "P_29=36000" };

        /// <summary>
        /// There is one sale row with BRAK in the contractor number and address, which the warning
        /// tests rely on. There is also one purchase row whose FZ/7 and K_46 the templates must
        /// show.
        /// </summary>
        public static readonly string[] JPKVAT = { "JPKTyp=VAT", "JPKWer=2", "Identyfikator=5250000001", "JPKOd=2017-01-01", "JPKDo=2017-01-31", "JPKWaluta=PLN", "Cel=K",
            "Begin:Podmiot1", "NIP=5250000001", "PelnaNazwa=Firma Demo", "End:Podmiot1",
            "Begin:SprzedazWiersz", "LpSprzedazy=1", "NrKontrahenta=BRAK", "NazwaKontrahenta=Jan Nowak", "AdresKontrahenta=BRAK", "DowodSprzedazy=FV/1/2017", "DataWystawienia=2017-01-05", "K_19=100", "K_20=23", "End:SprzedazWiersz",
            "Begin:ZakupWiersz", "LpZakupu=1", "NrDostawcy=1112223344", "NazwaDostawcy=Hurtownia", "AdresDostawcy=Warszawa", "DowodZakupu=FZ/7", "DataZakupu=2017-01-10", "K_45=50", "K_46=11", "End:ZakupWiersz" };

        /// <summary>
        /// Prywatna kontrolka okna (pola z pliku Designer).
        /// </summary>
        public static T Kontrolka<T>(object _okno, string _nazwa)
        {
            // A wrong field name ends in NullReferenceException, and a wrong T ends in
            // InvalidCastException.
            return (T)_okno.GetType().GetField(_nazwa, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_okno);
        }

        /// <summary>
        /// Klika przycisk i zamyka okna komunikatów, które przy tym się pokażą; zwraca ich teksty.
        /// </summary>
        public static List<string> Kliknij(object _okno, string _przycisk)
        {
            List<string> komunikaty = new List<string>();
            // A Windows Forms timer ticks through the message loop, and a modal message box runs
            // its own loop. So ticks fire every 200 ms while PerformClick is still blocked inside
            // the box.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied to a list first, since closing a form changes the collection
                // during the loop.
                foreach (Form f in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    // Message boxes are recognised only by their type name.
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        // Okno komunikatu w Mono rysuje tekst sam, trzyma go w prywatnym polu.
                        foreach (FieldInfo pole in f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                            if (pole.FieldType == typeof(string)) komunikaty.Add((string)pole.GetValue(f));
                        f.Close();
                    }
                }
            };
            timer.Start();
            Kontrolka<Button>(_okno, _przycisk).PerformClick();
            // The timer is stopped once the click has returned, so it no longer closes forms after
            // the helper ends.
            timer.Stop();
            return komunikaty;
        }
    }
}
