/*
 * Starts the program twice after a license reset. The first start must show the trial title with
 * ten free files, show one welcome message, and create the license row with this PC's fingerprint
 * and local IPs. The second start must raise the start counter and show no messages.
 */
using Xunit;

namespace mdc.Tests
{
    public class StartTests
    {
        [Fact]
        public void NeuerPCBekommtSeineLizenzzeileUndStartetAlsTestversion()
        {
            Programm.NeuerPC();
            string titel = "";
            Programm.Starte(fenster => titel = fenster.Text);

            Assert.Equal("LANTENEX MusikDateiCleaner ( MDC ) (Testversion) - noch 10 Dateien frei", titel);
            Assert.StartsWith("Herzlich Willkommen", Assert.Single(Programm.meldungen));
            Assert.Equal(FingerPrint.Value() + "\t127.0.0.1\t127.0.0.1", Programm.Lizenzwert("pc_id, erstellungsip, letzteip"));

            int programmstarts = int.Parse(Programm.Lizenzwert("programmstarts"));
            Programm.Starte(fenster => { });
            Assert.True(int.Parse(Programm.Lizenzwert("programmstarts")) > programmstarts);
            Assert.Empty(Programm.meldungen);
        }
    }
}
