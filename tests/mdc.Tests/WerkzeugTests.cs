/*
 * Tests the menu tools by running the program through Programm.Starte and answering each tool's
 * dialog in a callback: the setup dialog's cleaning rules, the artist blacklist, the list of junk
 * file extensions and the junk deletion. Each test resets the license first and sets the saved
 * settings it relies on. It then checks the renamed or remaining files in temporary folders, the
 * collected messages and the stored settings.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace mdc.Tests
{
    public class WerkzeugTests
    {
        /// <summary>
        /// Suffix that the trial version adds to each renamed file, placed before the extension.
        /// </summary>
        private const string signatur = " - renamed by LANTENEX MDC Testversion";

        /// <summary>
        /// Looks the button up by control name among the form's direct children only.
        /// </summary>
        private static void Klicke(Form fenster, string knopf)
        {
            ((Button)fenster.Controls[knopf]).PerformClick();
        }
        //*******************************************************************************************************************
        [Fact]
        public void EinstellungAusSetupGiltBeimBereinigen()
        {
            Programm.NeuerPC();
            Programm.Regeln("rename", "nummern_entf", "punkte_entf");
            string quelle = Programm.Ordner("Track.Name.(live).ogg");
            string ziel = Programm.Ordner();
            // Answers the folder or save dialog that cleaning opens, so the cleaned copy lands in
            // ziel.
            Programm.auswahl = ziel;
            bool kopierenFest = false;
            Programm.Starte(fenster =>
            {
                Programm.Feld<ToolStripMenuItem>(fenster, "einstellungenToolStripMenuItem").PerformClick();
                Programm.Fallenlassen(fenster, quelle);
                Programm.Feld<Button>(fenster, "button_clean").PerformClick();
            },
            dialog =>
            {
                // Only the Setup dialog is handled here; returning false leaves every other dialog
                // to the default answers.
                if (!(dialog is Setup)) { return false; }
                // Records that copying is both checked and locked in the dialog.
                kopierenFest = ((CheckBox)dialog.Controls["checkBox_copy"]).Checked && !dialog.Controls["checkBox_copy"].Enabled;
                ((CheckBox)dialog.Controls["checkBox_klammern_entf"]).Checked = true;
                Klicke(dialog, "button_ok");
                return true;
            });
            Assert.True(kopierenFest);
            // Track.Name.(live).ogg has its dots turned into spaces and its bracket part removed,
            // giving "Track Name " plus the suffix and .ogg.
            Assert.Equal(new[] { "Track Name " + signatur + ".ogg" }, Programm.Dateien(ziel));
        }
        //*******************************************************************************************************************
        [Fact]
        public void NamenDerBlacklistBehaltenIhreZahlen()
        {
            Programm.NeuerPC();
            Programm.Regeln("rename", "nummern_entf", "blacklistcheck");
            // Starts with an empty blacklist, so only the name added in the dialog is on it.
            Properties.Settings.Default.names = new StringCollection();
            string quelle = Programm.Ordner("2Pac - Changes.mp3", "01 - Eminem - Stan.mp3");
            string ziel = Programm.Ordner();
            Programm.auswahl = ziel;
            Programm.Starte(fenster =>
            {
                Programm.Feld<ToolStripMenuItem>(fenster, "blacklistInterpretennamenToolStripMenuItem").PerformClick();
                // The callback's empty first click has already raised this hint, since
                // PerformClick returns only after the modal dialog has closed.
                Assert.Contains("Hinweis: Bitte geben Sie einen Interpretennamen ein !", Programm.meldungen);
                Programm.Fallenlassen(fenster, quelle);
                Programm.Feld<Button>(fenster, "button_clean").PerformClick();
            },
            dialog =>
            {
                if (!(dialog is names)) { return false; }
                // Clicking with an empty name box raises the hint checked above.
                Klicke(dialog, "button_hinzufügen");
                dialog.Controls["textBox_name"].Text = "2Pac";
                Klicke(dialog, "button_hinzufügen");
                dialog.Close();
                return true;
            });
            Assert.Equal(new[] { "2Pac" }, Properties.Settings.Default.names.Cast<string>());
            // 2Pac is on the blacklist and keeps its digits, while the leading "01 - " is stripped
            // from the other name.
            Assert.Equal(new[] { "2Pac - Changes" + signatur + ".mp3", "Eminem - Stan" + signatur + ".mp3" }, Programm.Dateien(ziel));
        }
        //*******************************************************************************************************************
        [Fact]
        public void EndungHinzufügenUndAbhaken()
        {
            Programm.NeuerPC();
            Properties.Settings.Default.clean_ext = new List<string> { ".nfo", ".m3u" };
            // One flag per extension, at the same index; both entries start checked.
            Properties.Settings.Default.clean_bools = new List<bool> { true, true };
            Programm.Starte(fenster => Programm.Feld<ToolStripMenuItem>(fenster, "wasSollWegToolStripMenuItem").PerformClick(), dialog =>
            {
                if (!(dialog is CleanUP)) { return false; }
                Klicke(dialog, "button_hinzufügen");
                dialog.Controls["textBox_endung"].Text = ".log";
                Klicke(dialog, "button_hinzufügen");
                ((CheckedListBox)dialog.Controls["checkedListBox_endungen"]).SetItemChecked(1, false);
                dialog.Close();
                return true;
            });
            Assert.Contains("Hinweis: Bitte geben Sie eine Dateiendung ein !", Programm.meldungen);
            // The change must reach both MainWindow's static lists and the saved settings.
            Assert.Equal(new[] { ".nfo", ".m3u", ".log" }, MainWindow.clean_extensions);
            Assert.Equal(new[] { true, false, true }, MainWindow.clean_extensions_bools);
            Assert.Equal(new[] { ".nfo", ".m3u", ".log" }, Properties.Settings.Default.clean_ext);
            Assert.Equal(new[] { true, false, true }, Properties.Settings.Default.clean_bools);
        }
        //*******************************************************************************************************************
        [Fact]
        public void WegDamitLöschtNurDenDatenmüll()
        {
            Programm.NeuerPC();
            Properties.Settings.Default.clean_ext = new List<string> { ".nfo", ".sfv" };
            // .sfv is listed but unchecked, so d.sfv must stay.
            Properties.Settings.Default.clean_bools = new List<bool> { true, false };
            // B.NFO in a subfolder checks that matching ignores case and includes subfolders.
            string ordner = Programm.Ordner("a.mp3", "a.nfo", "b/B.NFO", "b/c.flac", "d.sfv");
            Programm.auswahl = ordner;
            Programm.Starte(fenster => Programm.Feld<ToolStripMenuItem>(fenster, "wegDamitToolStripMenuItem").PerformClick(), dialog =>
            {
                if (!(dialog is Datenmüll)) { return false; }
                // The folder is picked through the folder dialog, which is answered with auswahl.
                Klicke(dialog, "button_ordner");
                Klicke(dialog, "button_weg");
                dialog.Close();
                return true;
            });
            // Two files are deleted, a.nfo and b/B.NFO.
            Assert.Contains("Weg damit !: Es wurden 2 Dateien gelöscht.", Programm.meldungen);
            Assert.Equal(new[] { "a.mp3", "b/c.flac", "d.sfv" }, Programm.Dateien(ordner));
        }
    }
}
