using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using zenraTra;

namespace Tests
{
    // Drucken über CUPS: .ci/run richtet den PDF-Drucker ein, der nach ~/PDF schreibt
    public class DruckTests : IDisposable
    {
        BASISPROJEKT BPrj = new BASISPROJEKT();

        public void Dispose() { BPrj.BGlobals.catch_Ausnahmen = 0; BPrj.Close(); BPrj.Dispose(); }

        static Button Knopf(Control c, string Text) =>
            c.Controls.OfType<Button>().FirstOrDefault(b => b.Text == Text) ?? c.Controls.Cast<Control>().Select(k => Knopf(k, Text)).FirstOrDefault(b => b != null);

        [Fact]
        public void Bild_drucken_und_ueber_Seiteneinrichtung_in_der_Vorschau_zeigen()
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "kein CUPS-Drucker eingerichtet");
            BPrj.Show();
            Assert.True(Hilfen.Warten(() => BPrj.BGlobals.BasisBitmap != null && BPrj.BGlobals.BasisHauptMenue != null));
            string Ordner = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF");
            Hilfen.Warten(() => false, 1000);     // den Arbeitsthread etwas zeichnen lassen
            int vorher = Directory.Exists(Ordner) ? Directory.GetFiles(Ordner, "*.pdf").Length : 0;

            Hilfen.BeiDialog(f => { Knopf(f, "OK").PerformClick(); return true; });
            BPrj.BGlobals.BasisHauptMenue.MenuItems[1].MenuItems[1].PerformClick();
            Assert.True(BPrj.BGlobals.Pause);
            Assert.True(Hilfen.Warten(() => Directory.Exists(Ordner) && Directory.GetFiles(Ordner, "*.pdf").Length > vorher, 30000), "kein PDF gedruckt");

            // Abbrechen im Druckdialog führt zur Seiteneinrichtung und dann zur Vorschau, die die Seite zeichnet
            bool Vorschau = false;
            Hilfen.BeiDialog(f =>
            {
                if (f is PrintPreviewDialog v) { Vorschau = v.Document != null; v.Close(); return true; }
                Knopf(f, f.Text == "Print" ? "Cancel" : "OK")?.PerformClick();
                return false;
            });
            BPrj.BGlobals.BasisKontextMenue.MenuItems[3].PerformClick();
            Assert.True(Vorschau);
            Assert.Equal(0, BPrj.BGlobals.catch_Ausnahmen);
        }
    }
}
