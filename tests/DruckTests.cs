using System;
using System.Diagnostics;
using System.Drawing;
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
        BASISPROJEKT BPrj;

        // mit den mitgelieferten Einstellungen, nicht denen eines früheren Tests
        public DruckTests()
        {
            Programmordner.Einrichten();
            BPrj = new BASISPROJEKT();
        }

        public void Dispose() { BPrj.BGlobals.catch_Ausnahmen = 0; BPrj.Close(); BPrj.Dispose(); }

        static Button Knopf(Control c, string Text) =>
            c.Controls.OfType<Button>().FirstOrDefault(b => b.Text == Text) ?? c.Controls.Cast<Control>().Select(k => Knopf(k, Text)).FirstOrDefault(b => b != null);

        // Seite mit pdftoppm in ein Bild wandeln und das rote Rechteck darauf suchen (false, solange CUPS die Datei noch
        // schreibt)
        static bool Rot_im_PDF(string Pdf, out Rectangle Rot, out Size Seite)
        {
            Rot = Rectangle.Empty; Seite = Size.Empty;
            string Png = Path.Combine(Path.GetTempPath(), "druck_" + Guid.NewGuid().ToString("N"));
            var p = Process.Start(new ProcessStartInfo("pdftoppm", $"-r 72 -png -singlefile \"{Pdf}\" {Png}") { UseShellExecute = false, RedirectStandardError = true });
            p.StandardError.ReadToEnd(); p.WaitForExit();
            if (p.ExitCode != 0 || !File.Exists(Png + ".png")) return false;
            using (var b = new Bitmap(new MemoryStream(File.ReadAllBytes(Png + ".png"))))
            {
                File.Delete(Png + ".png");
                Seite = b.Size;
                int x0 = b.Width, y0 = b.Height, x1 = -1, y1 = -1;
                for (int y = 0; y < b.Height; y++)
                    for (int x = 0; x < b.Width; x++)
                    {
                        Color c = b.GetPixel(x, y);
                        if (c.R > 200 && c.G < 60 && c.B < 60) { x0 = Math.Min(x0, x); y0 = Math.Min(y0, y); x1 = Math.Max(x1, x); y1 = Math.Max(y1, y); }
                    }
                Rot = Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
                return x1 >= 0;
            }
        }

        [Fact]
        public void Bild_drucken_und_ueber_Seiteneinrichtung_in_der_Vorschau_zeigen()
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "kein CUPS-Drucker eingerichtet");
            BPrj.Show();
            Assert.True(Hilfen.Warten(() => BPrj.BGlobals.BasisBitmap != null && BPrj.BGlobals.BasisHauptMenue != null));
            string Ordner = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF");
            // in der Pause ein rotes Bild in Fenstergröße
            BPrj.BGlobals.Pause = true;
            BPrj.ThreadSynchroStart();      // der Arbeitsthread hat seine letzte Figur gezeichnet
            BPrj.BGlobals.BitmapGrafik.Clear(Color.Red);
            BPrj.ThreadSynchroEnde();
            string[] vorher = Directory.Exists(Ordner) ? Directory.GetFiles(Ordner, "*.pdf") : new string[0];

            Hilfen.BeiDialog(f => { Knopf(f, "OK").PerformClick(); return true; });
            BPrj.BGlobals.BasisHauptMenue.MenuItems[1].MenuItems[1].PerformClick();
            Assert.True(BPrj.BGlobals.Pause);
            // das Bild steht in der Mitte der Seite (in Punkten, wie pdftoppm mit 72 dpi sie zeigt)
            Rectangle Rot = Rectangle.Empty; Size Seite = Size.Empty;
            Assert.True(Hilfen.Warten(() => Directory.Exists(Ordner) && Directory.GetFiles(Ordner, "*.pdf").Except(vorher).Any(p => Rot_im_PDF(p, out Rot, out Seite)), 30000), "kein PDF gedruckt");
            Assert.InRange(Rot.Width - BPrj.BGlobals.BasisBitmap.Width, -1, 1);
            Assert.InRange(Rot.Height - BPrj.BGlobals.BasisBitmap.Height, -1, 1);
            Assert.InRange(Rot.X + Rot.Width / 2 - Seite.Width / 2, -2, 2);
            Assert.InRange(Rot.Y + Rot.Height / 2 - Seite.Height / 2, -2, 2);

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
