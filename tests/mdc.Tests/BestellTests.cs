/*
 * Drive the whole application through Programm.Starte and check the results in the license
 * database, the settings and the generated files. The first test fills the order form in two
 * rounds: it checks the validation message and that nothing is stored for the invalid attempt,
 * then opens the invoice and checks its HTML. The second test raises the newest version in the
 * database and checks both the start-up notice and the version dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace mdc.Tests
{
    public class BestellTests
    {
        /// <summary>
        /// Single throws unless exactly one open form has this name, so a missing or duplicated
        /// dialog fails the test.
        /// </summary>
        private static Form Offen(string name)
        {
            return Application.OpenForms.Cast<Form>().Single(fenster => fenster.Name == name);
        }
        //*******************************************************************************************************************
        [Fact]
        public void BestellungSpeichertDieDatenUndDieRechnungNenntSie()
        {
            Programm.NeuerPC();
            string rechnung = Path.Combine(Path.GetTempPath(), "mdc-rechnung.html");
            // A leftover invoice from an earlier run is deleted first, so a stale file cannot
            // satisfy the checks below.
            File.Delete(rechnung);
            Programm.auswahl = rechnung;
            Programm.Starte(fenster =>
            {
                Programm.Feld<ToolStripMenuItem>(fenster, "zumBestellformularToolStripMenuItem").PerformClick();
                Form kaufen = Offen("Kaufen");
                kaufen.Controls["textBox_vorname"].Text = "Max";
                kaufen.Controls["textBox_mail"].Text = "max@example.org";
                ((Button)kaufen.Controls["button_bestellen"]).PerformClick();
                Assert.Equal("Hinweis: Bitte füllen Sie Vorname, Nachname und Mailadresse aus !", Programm.meldungen.Last());
                // The first click is missing the surname, so the tab-separated fields stay empty
                // and the attempt counter stays at 0.
                Assert.Equal("\t0", Programm.Lizenzwert("vorname, bestellversuche"));

                kaufen.Controls["textBox_nachname"].Text = "Muster";
                ((Button)kaufen.Controls["button_bestellen"]).PerformClick();
                // A valid order disposes the order form.
                Assert.True(kaufen.IsDisposed);
                Assert.StartsWith("Bestellinformation: ", Programm.meldungen.Last());

                Programm.Feld<ToolStripMenuItem>(fenster, "bestellbestätigungRechnungToolStripMenuItem").PerformClick();
            });

            // The counter reads 1 after two clicks, because only the valid attempt is counted.
            Assert.Equal("Max\tMuster\tmax@example.org\t19.99\t" + MainWindow.datum() + "\t1", Programm.Lizenzwert("vorname, nachname, mail, betrag, bestelldatum, bestellversuche"));
            Assert.True(Properties.Settings.Default.bestellt && Properties.Settings.Default.switched);
            string html = File.ReadAllText(rechnung);
            foreach (string teil in new[] { "Ihr Vorname: Max", "Ihr Nachname: Muster", "Ihre Mailadresse: max@example.org", "Empfängername: LANTENEX Multimedia",
                "IBAN: DE02100100101234567890", "BIC: MUSTDEFFXXX", "Gesamtpreis = 19.99 EUR", "Gesamtpreis = 20.86 EUR" })
            {
                Assert.Contains(teil, html);
            }
        }
        //*******************************************************************************************************************
        [Fact]
        public void NeuereVersionWirdBeimStartUndImVersionsfensterGezeigt()
        {
            Programm.NeuerPC();
            // Version 1.1 is above the running 1.0, which should trigger both the start-up notice
            // and the download link.
            Programm.Datenbank("UPDATE versionen SET version = '1.1' WHERE programm = 'mdc';");
            try
            {
                Programm.Starte(fenster =>
                {
                    Assert.Contains(Programm.meldungen, meldung => meldung.StartsWith("Updateinfo: Es ist eine neue Version (v1.1) verfügbar."));
                    Programm.Feld<ToolStripMenuItem>(fenster, "versionUndUpdateToolStripMenuItem1").PerformClick();
                    Form update = Offen("Update");
                    Assert.Equal("Ihre Version: v1.0", update.Controls["label_version"].Text);
                    Assert.Equal("Neueste Version: v1.1", update.Controls["label_neueste"].Text);
                    Assert.True(update.Controls["linkLabel_download"].Visible);
                    update.Close();
                });
            }
            finally
            {
                // Runs even when an assertion fails, so the raised version row is not left behind
                // for later tests.
                Programm.NeuerPC();
            }
        }
    }
}
