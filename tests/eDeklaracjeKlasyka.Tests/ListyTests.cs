/*
 * These tests drive the "to send" tab of the declaration and JPK list windows through private
 * methods and designer fields reached by reflection. The windows are really shown and load the
 * files in the Firma folder when opened. Files that fail to load end up in Bledy, with the reason
 * written to the log file. The tests then change filters, search, check and uncheck all items, and
 * reload, verifying that checked and selected items survive a reload.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace eDeklaracjeKlasyka.Tests
{
    /// <summary>
    /// Zakładka "Do wysłania" obu list, przez kod okien.
    /// </summary>
    public class ListyTests
    {
        /// <summary>
        /// The method is looked up as a non-public instance method by name. Exceptions thrown
        /// inside it arrive wrapped in TargetInvocationException.
        /// </summary>
        static void Wywolaj(object _okno, string _metoda, params object[] _args)
        {
            _okno.GetType().GetMethod(_metoda, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_okno, _args);
        }

        [Fact]
        public void Deklaracje_ImportFiltrySzukanieIZaznaczanie()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                k.Zapisz("a.EDK", Pomocnik.VAT7);
                k.Zapisz("b.EDK", Pomocnik.PIT11);
                // This third file differs from the first only in its period, so the year filter
                // has something to separate.
                k.Zapisz("c.EDK", Pomocnik.VAT7.Select(l => l.Replace("201705", "201801")).ToArray());
                // This file has no period and cannot be converted. The test expects it moved to
                // Bledy, with the resource error in the log.
                k.Zapisz("zly.EDK", "DeklTyp=VAT7", "DeklWer=13");
                // KatalogRoboczy sets Timer to 0; here it is set to 60 before the window opens,
                // and the window's timer is later expected to be enabled.
                Globals.Timer = 60;

                DeklaracjeLista okno = new DeklaracjeLista();
                okno.Show();
                CheckedListBox lista = Pomocnik.Kontrolka<CheckedListBox>(okno, "uxDoWyslaniaListBox");
                // Three valid files are listed; the single bad file lands in Bledy.
                Assert.Equal(3, lista.Items.Count);
                Assert.Single(Directory.GetFiles(Path.Combine(k.Firma, "Bledy")));
                Assert.Contains("VAT7_13_K2O", File.ReadAllText(Directory.GetFiles(Path.Combine(k.Firma, "Log"), "*.log").Single()));

                Pomocnik.Kontrolka<ComboBox>(okno, "uxDoWyslaniaFltTypyDeklaracjiComboBox").SelectedItem = "VAT7";
                Assert.Equal(2, lista.Items.Count);
                // The year filter is driven through Text, and with 2018 only the file whose period
                // was changed remains.
                Pomocnik.Kontrolka<NumericUpDown>(okno, "uxDoWyslaniaFltRokNumericUpDown").Text = "2018";
                Assert.Single(lista.Items);
                // Clearing both filters must bring back all three files.
                Pomocnik.Kontrolka<NumericUpDown>(okno, "uxDoWyslaniaFltRokNumericUpDown").Text = string.Empty;
                Pomocnik.Kontrolka<ComboBox>(okno, "uxDoWyslaniaFltTypyDeklaracjiComboBox").SelectedItem = string.Empty;
                Assert.Equal(3, lista.Items.Count);

                // The search text is put straight into the private field, bypassing the search
                // dialog. The lowercase "pit11" is expected to find the PIT11 item.
                okno.GetType().GetField("szukajTekstuDoWyslania", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(okno, "pit11");
                lista.SelectedIndex = 0;
                // Searching starts from item 0 and must select the PIT11 declaration.
                Wywolaj(okno, "DoWyslaniaSzukaj", 0);
                Assert.Equal(TypDeklaracji.PIT11, ((PlikDeklaracji)lista.SelectedItem).typDeklaracji);

                Wywolaj(okno, "DoWyslaniaZaznaczWszystkie");
                Assert.Equal(3, lista.CheckedItems.Count);
                Wywolaj(okno, "DoWyslaniaOdznaczWszystkie");
                Assert.Empty(lista.CheckedItems);

                // Nieprzekonwertowane pliki: zaznaczenie i wybór przechodzą tylko na ten sam plik EDK.
                foreach (string n in new[] { "d.EDK", "e.EDK", "f.EDK" }) k.Zapisz(n, Pomocnik.PIT11);
                // The three new files have identical contents, so the items can be told apart only
                // by their EDK path.
                Wywolaj(okno, "DoWyslaniaLadujDane", false);
                int d = lista.Items.Cast<PlikDeklaracji>().ToList().FindIndex(p => Path.GetFileName(p.klaFSpec) == "d.EDK");
                lista.SetItemChecked(d, true);
                lista.SelectedIndex = d;
                Wywolaj(okno, "DoWyslaniaLadujDane", false);
                // After the reload exactly one item is checked, and both the checked and the
                // selected item are still d.EDK and not one of its identical twins.
                Assert.Equal("d.EDK", Path.GetFileName(((PlikDeklaracji)lista.CheckedItems.Cast<object>().Single()).klaFSpec));
                Assert.Equal("d.EDK", Path.GetFileName(((PlikDeklaracji)lista.SelectedItem).klaFSpec));

                // Po zmianie firmy (LoadAll jeszcze raz) wejście w filtr i wyjście z niego wznawia licznik.
                Wywolaj(okno, "LoadAll");
                ComboBox typ = Pomocnik.Kontrolka<ComboBox>(okno, "uxDoWyslaniaFltTypyDeklaracjiComboBox");
                // OnGotFocus and OnLostFocus are protected on Control, so focus handling is
                // triggered by reflection instead of real keyboard focus.
                foreach (string zdarzenie in new[] { "OnGotFocus", "OnLostFocus" })
                    typeof(Control).GetMethod(zdarzenie, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(typ, new object[] { EventArgs.Empty });
                // The timer here is the Windows Forms one, which is stopped or started by the
                // window's own code.
                Assert.True(Pomocnik.Kontrolka<Timer>(okno, "uxDoWyslaniaTimer").Enabled);

                // Wpis błędu pod węzłem bez drzewa logu trafia do pliku logu.
                Utils.AddLogEntry("Błąd bez drzewa", null, new TreeNode(), InfoType.Error);
                // The working folder holds a single log file, and the entry must appear in it.
                Assert.Contains("Błąd bez drzewa", File.ReadAllText(Directory.GetFiles(Path.Combine(k.Firma, "Log"), "*.log").Single()));
                okno.Close();
            }
        }

        [Fact]
        public void JPK_ImportPokazujeWalidatorIOstrzezeniaBRAK_NieznanyDoBledow()
        {
            using (KatalogRoboczy k = new KatalogRoboczy())
            {
                k.Zapisz("v.JPK", Pomocnik.JPKVAT);
                // The PKPIR file has a type the JPK parser refuses, so it is expected in Bledy and
                // not in the list.
                k.Zapisz("x.JPK", "JPKTyp=PKPIR", "JPKWer=1");

                JPKLista okno = new JPKLista();
                okno.Show();
                CheckedListBox lista = Pomocnik.Kontrolka<CheckedListBox>(okno, "uxDoWyslaniaListBox");
                // Only the VAT file appears, with the display name derived from its generated XML
                // file.
                Assert.Single(lista.Items);
                Assert.StartsWith("JPK_VAT v2 PLN 5250000001 K 20170101-20170131", ((PlikJPK)lista.Items[0]).GetJPKFileDisplayName());
                Assert.Single(Directory.GetFiles(Path.Combine(k.Firma, "Bledy")));

                string log = File.ReadAllText(Directory.GetFiles(Path.Combine(k.Firma, "Log"), "*.log").Single());
                // The log must contain the validator section, the BRAK warning and the refusal of
                // the unknown type.
                Assert.Contains("Komunikaty walidatora sprawdzającego plik wynikowy", log);
                Assert.Contains("Na dokumencie [FV/1/2017] w polu [NIP] zapisano BRAK.", log);
                Assert.Contains("Niepoprawny typ pliku JPK (PKPIR)", log);

                k.Zapisz("w1.JPK", Pomocnik.JPKVAT);
                k.Zapisz("w2.JPK", Pomocnik.JPKVAT);
                // w1 and w2 are identical, so keeping the check on w1 across the reload depends on
                // matching by source path.
                Wywolaj(okno, "DoWyslaniaLadujDane", false);
                lista.SetItemChecked(lista.Items.Cast<PlikJPK>().ToList().FindIndex(p => Path.GetFileName(p.klaFSpec) == "w1.JPK"), true);
                Wywolaj(okno, "DoWyslaniaLadujDane", false);
                Assert.Equal("w1.JPK", Path.GetFileName(((PlikJPK)lista.CheckedItems.Cast<object>().Single()).klaFSpec));

                // Szukanie na zakładce drzewa bez wybranego pliku zaczyna od pierwszego węzła.
                string wyslane = Directory.CreateDirectory(Path.Combine(k.Firma, "Wyslane")).FullName;
                // Single picks the only listed file without a source path. Its XML is moved into
                // Wyslane so the sent tree has a node to search.
                string xml = lista.Items.Cast<PlikJPK>().Single(p => string.IsNullOrEmpty(p.klaFSpec)).xmlFSpec;
                File.Move(xml, Path.Combine(wyslane, Path.GetFileName(xml)));
                Pomocnik.Kontrolka<TabControl>(okno, "uxTabControl").SelectedIndex = 1;
                TreeView drzewo = Pomocnik.Kontrolka<TreeView>(okno, "uxWyslaneTreeView");
                drzewo.SelectedNode = null;
                okno.GetType().GetField("szukajTekstuWyslane", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(okno, "jpk_vat");
                // With no node selected, the search must start from the first root node and select
                // it.
                Wywolaj(okno, "TreeViewSzukaj", 0);
                Assert.Same(drzewo.Nodes[0], drzewo.SelectedNode);
                okno.Close();
            }
        }
    }
}
