/*
 * Exercise loading, deleting and cleaning of music files through the main window, using folders
 * built by Programm.Ordner and private fields read through Programm.Feld. The tests check several
 * behaviours: only music files are listed; the trial limit refuses a whole drop; selected rows
 * vanish from both the view and the songs list; the cleaning rules rename copies in the target
 * folder; duplicate names are numbered or dropped; and cancelling leaves the remaining files
 * unrenamed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace mdc.Tests
{
    public class DateiTests
    {
        /// <summary>
        /// The trial build appends this text to every cleaned name, ahead of the extension and
        /// ahead of any "(1)" counter.
        /// </summary>
        private const string signatur = " - renamed by LANTENEX MDC Testversion";

        private static string[] Zeilen(MainWindow fenster)
        {
            // Each row becomes "name | second column", sorted ordinally so results do not depend
            // on load order; uppercase sorts before lowercase, which puts "Track…" ahead of
            // "artist…".
            return Programm.Feld<ListView>(fenster, "listView_songs").Items.Cast<ListViewItem>().Select(zeile => zeile.Text + " | " + zeile.SubItems[1].Text).OrderBy(zeile => zeile, StringComparer.Ordinal).ToArray();
        }
        //*******************************************************************************************************************
        [Fact]
        public void LadenNimmtNurMusikdateienUndEntfKeyEntferntSie()
        {
            Programm.NeuerPC();
            // Only the .mp3 and the .flac are expected in the list: the cover and the .nfo are
            // skipped, and subfolders such as b/c are searched.
            string quelle = Programm.Ordner("a/01 - artist - title.mp3", "a/cover.jpg", "b/c/artist_-_title.flac", "info.nfo");
            string zuviele = Programm.Ordner("1.mp3", "2.mp3", "3.mp3", "4.mp3", "5.mp3", "6.mp3", "7.mp3", "8.mp3", "9.mp3");
            Programm.Starte(fenster =>
            {
                //ein leerer Ordner vorne hält die übrigen nicht auf
                Programm.Fallenlassen(fenster, Programm.Ordner(), quelle, Path.Combine(zuviele, "1.mp3"));
                Assert.Equal(new[] { "01 - artist - title.mp3 | " + Path.Combine(quelle, "a"), "1.mp3 | " + zuviele, "artist_-_title.flac | " + Path.Combine(quelle, "b/c") }, Zeilen(fenster));

                Programm.Fallenlassen(fenster, zuviele);
                // With 3 files loaded the message offers 7 more, and the nine-file drop is refused
                // as a whole, leaving 3 rows.
                Assert.Equal("Hinweis: Sie können nur noch 7 Dateien dazuladen !\n\r( Testversionsbegrenzung )", Programm.meldungen.Last());
                Assert.Equal(3, Zeilen(fenster).Length);

                //die erste und die letzte Zeile, nicht nebeneinander
                ListView liste = Programm.Feld<ListView>(fenster, "listView_songs");
                string bleibt = liste.Items[1].Text;
                liste.Items[0].Selected = true;
                liste.Items[2].Selected = true;
                // OnClick and OnKeyDown are protected, so reflection raises them the way a real
                // click and the Delete key would.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(liste, new object[] { EventArgs.Empty });
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(liste, new object[] { new KeyEventArgs(Keys.Delete) });
                Assert.Equal(new[] { bleibt }, liste.Items.Cast<ListViewItem>().Select(zeile => zeile.Text));
                // Deleting must remove the entries from the private songs list as well as from the
                // view.
                Assert.Equal(new[] { bleibt }, Programm.Feld<System.Collections.Generic.List<string>>(fenster, "songs"));
                Assert.Equal("Geladene Dateien: 1", Programm.Feld<Label>(fenster, "label_songanzahl").Text);
            });
        }
        //*******************************************************************************************************************
        [Fact]
        public void TestversionKopiertBereinigtUndZähltJedeDatei()
        {
            Programm.NeuerPC();
            Programm.Regeln("rename", "nummern_entf", "punkte_entf", "unterstriche_entf", "klammern_entf");
            string quelle = Programm.Ordner("a/01 - artist - title.mp3", "b/artist_-_title.flac", "Track.Name(live).ogg", "01.mp3", "Lied) Mix(live).mp3");
            string ziel = Programm.Ordner();
            Programm.Starte(fenster =>
            {
                Programm.Fallenlassen(fenster, quelle);
                Button bereinigen = Programm.Feld<Button>(fenster, "button_clean");
                // The desktop is refused as a target, so nothing is copied into ziel.
                Programm.auswahl = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                bereinigen.PerformClick();
                Assert.StartsWith("Hinweis: Kein Zielordner für das kopieren ausgewählt", Programm.meldungen.Last());
                Assert.Empty(Programm.Dateien(ziel));

                Programm.auswahl = ziel;
                bereinigen.PerformClick();
                // Traced results: "01 - artist - title" loses its number; "artist_-_title" gets
                // spaces for the underscores; "Track.Name(live)" loses the dot and the bracket
                // group; "01" keeps its digits; and "Lied) Mix(live)" loses only the closed
                // bracket group.
                Assert.Equal(new[] {
                    "01 - artist - title.mp3 | artist - title" + signatur + ".mp3",
                    "01.mp3 | 01" + signatur + ".mp3",
                    "Lied) Mix(live).mp3 | Lied) Mix" + signatur + ".mp3",
                    "Track.Name(live).ogg | Track Name" + signatur + ".ogg",
                    "artist_-_title.flac | artist - title" + signatur + ".flac" }, Zeilen(fenster));
                // Five files were cleaned, so the title shows 5 free files left, and the same 5 is
                // stored as umbenannte.
                Assert.Equal("LANTENEX MusikDateiCleaner ( MDC ) (Testversion) - noch 5 Dateien frei", fenster.Text);

                // After a run the button changes its caption, and a further click clears the list
                // instead of cleaning again.
                Assert.Equal("Weitere Dateien bereinigen", bereinigen.Text);
                bereinigen.PerformClick();
                Assert.Empty(Zeilen(fenster));
            });
            Assert.Equal(new[] { "01" + signatur + ".mp3", "Lied) Mix" + signatur + ".mp3", "Track Name" + signatur + ".ogg", "artist - title" + signatur + ".flac", "artist - title" + signatur + ".mp3" }, Programm.Dateien(ziel));
            // The source files are unchanged because cleaning works on copies.
            Assert.Equal(new[] { "01.mp3", "Lied) Mix(live).mp3", "Track.Name(live).ogg", "a/01 - artist - title.mp3", "b/artist_-_title.flac" }, Programm.Dateien(quelle));
            Assert.Equal("5", Programm.Lizenzwert("umbenannte"));
        }
        //*******************************************************************************************************************
        [Fact]
        public void GleicheNamenWerdenDurchnummeriert()
        {
            Programm.NeuerPC();
            Programm.Regeln("rename", "nummern_entf");
            string quelle = Programm.Ordner("a/01 - artist - title.mp3", "b/02 - artist - title.mp3");
            string ziel = Programm.Ordner();
            Programm.auswahl = ziel;
            Programm.Starte(fenster =>
            {
                Programm.Fallenlassen(fenster, quelle);
                Programm.Feld<Button>(fenster, "button_clean").PerformClick();
            });
            // Both sources clean to "artist - title", and with renaming on, one copy gets "(1)"
            // after the signature.
            Assert.Equal(new[] { "artist - title" + signatur + "(1).mp3", "artist - title" + signatur + ".mp3" }, Programm.Dateien(ziel));
        }
        //*******************************************************************************************************************
        [Fact]
        public void OhneDurchnummerierenWirdDieDoppelteKopieGelöscht()
        {
            Programm.NeuerPC();
            // Without "rename" the numbers are still stripped, but the colliding copy is deleted
            // instead of being numbered.
            Programm.Regeln("nummern_entf");
            string quelle = Programm.Ordner("a/01 - artist - title.mp3", "b/02 - artist - title.mp3");
            string ziel = Programm.Ordner();
            Programm.auswahl = ziel;
            Programm.Starte(fenster =>
            {
                Programm.Fallenlassen(fenster, Path.Combine(quelle, "a"), Path.Combine(quelle, "b"));
                Programm.Feld<Button>(fenster, "button_clean").PerformClick();
            });
            Assert.Equal(new[] { "artist - title" + signatur + ".mp3" }, Programm.Dateien(ziel));
            // Each file's content records its source path, which proves that the copy from folder
            // a is the one kept.
            Assert.Equal("a/01 - artist - title.mp3", File.ReadAllText(Path.Combine(ziel, "artist - title" + signatur + ".mp3")));
        }
        //*******************************************************************************************************************
        [Fact]
        public void AbbrechenBeimBereinigenLässtDenRestStehen()
        {
            Programm.NeuerPC();
            Programm.Regeln("rename", "nummern_entf");
            string quelle = Programm.Ordner("01 - artist - eins.mp3", "02 - artist - zwei.mp3", "03 - artist - drei.mp3");
            Programm.auswahl = Programm.Ordner();
            Programm.Starte(fenster =>
            {
                Label status = Programm.Feld<Label>(fenster, "label_status");
                bool abgebrochen = false;
                // Cancels at the first "Bereinige Dateiname" status. BeginInvoke queues the click
                // so it runs from the message loop while cleaning is in progress, not inside this
                // TextChanged call. The flag prevents a second cancel.
                status.TextChanged += (s, e) =>
                {
                    if (!abgebrochen && status.Text.StartsWith("Bereinige Dateiname"))
                    {
                        abgebrochen = true;
                        fenster.BeginInvoke(new Action(fenster.button_ladenAbbrechen.PerformClick));
                    }
                };
                Programm.Fallenlassen(fenster, quelle);
                Button bereinigen = Programm.Feld<Button>(fenster, "button_clean");
                bereinigen.PerformClick();
                // After the cancel, the status text, the button caption and the last row all show
                // that the remaining files were left unrenamed.
                Assert.Equal("Bereinigungsvorgang abgebrochen...", status.Text);
                Assert.Equal("Weitere Dateien bereinigen", bereinigen.Text);
                Assert.EndsWith(" | nicht umbenannt wegen Abbruch", Zeilen(fenster).Last());
            });
        }
    }
}
