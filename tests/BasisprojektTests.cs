/*
 * Exercises the basic program window on its own. Each test builds a fresh BASISPROJEKT through
 * Starten, drives it through its main menu, context menu, dialogs and handlers, and checks the
 * shared BGlobals state, the drawing bitmap and the files the program writes. The constructor
 * first rewrites the settings file with a fixed 100-byte block, so every test starts from the same
 * values, and Dispose closes any window a test left open. Dialogs that a click opens are answered
 * by handlers set up beforehand with Hilfen.BeiDialog. Conditions that the worker thread reaches
 * are polled with Hilfen.Warten.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Xunit;
using zenraTra;

namespace Tests
{
    // Das Basisprogramm allein, wie BPRJMAINCLASS es startet (ohne MDI-Eltern)
    public class BasisprojektTests : IDisposable
    {
        /// <summary>
        /// Path of the settings file the program reads at start and writes on close; the settings
        /// test reads it back byte by byte.
        /// </summary>
        static readonly string InitDatei = Path.Combine(Application.StartupPath, "Init_Daten", "Init_Daten.bin");
        /// <summary>
        /// Set by Starten; Dispose closes it only if the test has not already closed and disposed
        /// it.
        /// </summary>
        BASISPROJEKT BPrj;

        public BasisprojektTests()
        {
            // The folder may not exist on a fresh run, and the old file is replaced so that
            // settings saved when an earlier test closed its window do not carry over into this
            // one.
            Directory.CreateDirectory(Path.GetDirectoryName(InitDatei));
            File.Delete(InitDatei);
            File.WriteAllBytes(InitDatei, Standarddatei());
        }

        /// <summary>
        /// Builds the default settings block: three Int32 at offsets 0, 4 and 8 that the settings
        /// test reads back as GrafikQualitaet, PixelOffset and EreignisAbfrageMax (here 0, 0 and
        /// 50), two more Int32, four one-byte Booleans at offsets 20 to 23, then true bytes up to
        /// 100.
        /// </summary>
        static byte[] Standarddatei()
        {
            var ms = new MemoryStream(); var w = new BinaryWriter(ms);
            // BinaryWriter writes each int as four little-endian bytes and each bool as one byte,
            // so the four flags land at bytes 20 to 23 as 1, 1, 0, 1.
            w.Write(0); w.Write(0); w.Write(50); w.Write(1); w.Write(1); w.Write(true); w.Write(true); w.Write(false); w.Write(true);
            while (ms.Length < 100) w.Write(true);
            return ms.ToArray();
        }

        /// <summary>
        /// Creates and shows the window, then waits until the bitmap and the main menu exist,
        /// because every test touches both through BGlobals; the assertion fails the test if they
        /// never appear.
        /// </summary>
        BASISPROJEKT Starten()
        {
            BPrj = new BASISPROJEKT();
            BPrj.Show();
            Assert.True(Hilfen.Warten(() => BPrj.BGlobals.BasisBitmap != null && BPrj.BGlobals.BasisHauptMenue != null));
            return BPrj;
        }

        public void Dispose()
        {
            // Gezählte Ausnahmen zeigt das Schließen in einer Meldung, die den Testlauf anhalten würde
            if (BPrj != null && !BPrj.IsDisposed) { BPrj.BGlobals.catch_Ausnahmen = 0; BPrj.Close(); BPrj.Dispose(); }
        }

        /// <summary>
        /// Item j of the submenu under main menu entry i, e.g. Menue(0, 0) is the pause entry with
        /// shortcut F3, and Menue(1, 3) loads a picture.
        /// </summary>
        MenuItem Menue(int i, int j) => BPrj.BGlobals.BasisHauptMenue.MenuItems[i].MenuItems[j];

        [Fact]
        public void Start_zeigt_Menue_Statusleiste_und_zeichnet_ohne_Ausnahme()
        {
            Starten();
            var g = BPrj.BGlobals;
            // Three top-level entries; title and first status panel come from row 0 of
            // BASIS_TEXTE, the row that the default language uses.
            Assert.Equal(3, g.BasisHauptMenue.MenuItems.Count);
            Assert.Equal(BASIS_TEXTE.BasisTexte[0, 2], g.StBar.Panels[0].Text);
            Assert.Equal("0. " + BASIS_TEXTE.BasisTexte[0, 0], BPrj.Text);
            Assert.NotNull(BPrj.Icon);
            Assert.True(Zeichnet());
            // No counted exceptions during startup and the first drawing.
            Assert.Equal(0, g.catch_Ausnahmen);
            Assert.NotNull(g.SWriter);
        }

        // Der Arbeitsthread zeichnet ohne Pause Zufallsfiguren in die Bitmap
        bool Zeichnet()
        {
            var g = BPrj.BGlobals;
            // Fifty sample points spread over the bitmap: point i is (3i mod width, 5i mod
            // height), e.g. i = 10 gives (30, 50) in a bitmap at least that large.
            Color[] vorher = new Color[50];
            // The lock keeps the worker thread, which draws into the same bitmap, away from it
            // while GetPixel reads the first samples.
            lock (g.BasisBitmap) for (int i = 0; i < 50; i++) vorher[i] = g.BasisBitmap.GetPixel(i * 3 % g.BasisBitmap.Width, i * 5 % g.BasisBitmap.Height);
            // Each poll clears Pause again, so drawing resumes even after a load or save paused
            // it; the result is true as soon as any sample differs, and false if none changes
            // before Warten gives up.
            return Hilfen.Warten(() => { BPrj.BGlobals.Pause = false; for (int i = 0; i < 50; i++) if (g.BasisBitmap.GetPixel(i * 3 % g.BasisBitmap.Width, i * 5 % g.BasisBitmap.Height) != vorher[i]) return true; return false; });
        }

        [Fact]
        public void Pause_ueber_Programmmenue_Kontextmenue_und_rechte_Maustaste()
        {
            Starten();
            var g = BPrj.BGlobals;
            Assert.Equal(Shortcut.F3, Menue(0, 0).Shortcut);
            // The menu entry toggles Pause and sets the check mark on itself and on the matching
            // context menu entry; clicking the context entry toggles both back.
            Menue(0, 0).PerformClick();
            Assert.True(g.Pause);
            Assert.True(Menue(0, 0).Checked && g.BasisKontextMenue.MenuItems[0].Checked);
            g.BasisKontextMenue.MenuItems[0].PerformClick();
            Assert.False(g.Pause);
            Assert.False(Menue(0, 0).Checked);
            // A right click is simulated by calling the form's PanelOnMouseDown handler with a
            // right-button event on FormPanel; it pauses again.
            Hilfen.Aufruf(BPrj, "PanelOnMouseDown", g.FormPanel, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            Assert.True(g.Pause);
        }

        [Fact]
        public void Basisdaten_OK_uebernimmt_Abbrechen_verwirft_und_Groessenaenderung_wendet_an()
        {
            Starten();
            var g = BPrj.BGlobals;
            // The handler is set up before the menu click because the dialog appears during that
            // click; it picks quality 1, pixel offset 2 and event count 70 and confirms with OK.
            Hilfen.BeiDialog(f =>
            {
                var d = (BASIS_DIALOG)f;
                d.GrafikQualitaet_ComboBox.SelectedIndex = 1; d.PixelOffset_ComboBox.SelectedIndex = 2; d.EreignisAbfrage_NumericUpDown.Value = 70;
                d.OK_Button.PerformClick(); return true;
            });
            Menue(1, 0).PerformClick();
            Assert.Equal(1, g.GrafikQualitaet); Assert.Equal(2, g.PixelOffset); Assert.Equal(70, g.EreignisAbfrageMax);

            // The same dialog, opened this time from context menu entry 2, is cancelled after
            // changing values, so the earlier 1 and 2 must remain.
            Hilfen.BeiDialog(f =>
            {
                var d = (BASIS_DIALOG)f;
                d.GrafikQualitaet_ComboBox.SelectedIndex = 3; d.PixelOffset_ComboBox.SelectedIndex = 0;
                d.Abbrechen_Button.PerformClick(); return true;
            });
            g.BasisKontextMenue.MenuItems[2].PerformClick();
            Assert.Equal(1, g.GrafikQualitaet); Assert.Equal(2, g.PixelOffset);

            // A resize must apply the stored settings to the window's graphics: quality index 1
            // appears as SmoothingMode.AntiAlias and pixel offset index 2 as
            // PixelOffsetMode.HighQuality.
            BPrj.Size = new Size(BPrj.Width + 40, BPrj.Height + 30);
            Assert.True(Hilfen.Warten(() => g.GDIPlus != null && g.GDIPlus.SmoothingMode == SmoothingMode.AntiAlias));
            Assert.Equal(PixelOffsetMode.HighQuality, g.BitmapGrafik.PixelOffsetMode);
        }

        [Fact]
        public void Bild_in_fuenf_Formaten_speichern_und_wieder_laden()
        {
            Starten();
            var g = BPrj.BGlobals;
            // der Mono-Dateidialog macht Vorschaubilder der Bilder im gezeigten Ordner und kann sich dabei beim Schließen
            // festfahren: jedes gespeicherte Bild wird nach der Prüfung gelöscht, das zu ladende liegt in einem anderen Ordner
            string Ordner = Hilfen.Arbeitsordner("basisbilder");
            // Each pair is a file extension and the leading bytes of that format; only this prefix
            // is compared, which shows that the file written under that name is in the matching
            // format.
            var Formate = new[] { (".bmp", "BM"), (".png", "\x89PNG"), (".gif", "GIF8"), (".jpg", "\xFF\xD8\xFF"), (".tif", "II*") };
            foreach (var (Endung, Kennung) in Formate)
            {
                string Datei = Path.Combine(Ordner, "bild" + Endung);
                File.Delete(Datei);
                Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Datei));
                Menue(1, 2).PerformClick();
                Assert.True(File.Exists(Datei), Datei);
                byte[] Kopf = File.ReadAllBytes(Datei);
                // Each character of the signature stands for one byte, e.g. \x89 must equal byte
                // 0x89 at position 0.
                for (int i = 0; i < Kennung.Length; i++) Assert.Equal((byte)Kennung[i], Kopf[i]);
                File.Delete(Datei);
            }
            // Saving leaves the program paused.
            Assert.True(g.Pause);

            // Ein bekanntes Bild laden: es steht danach in der Bitmap des Fensters
            string Laden = Path.Combine(Hilfen.Arbeitsordner("basisbilder_laden"), "rot.png");
            // A 30 by 20 picture filled red, written with System.Drawing itself, so the expected
            // pixel colour is known exactly.
            using (var b = new Bitmap(30, 20)) { using (var gr = Graphics.FromImage(b)) gr.Clear(Color.Red); b.Save(Laden, System.Drawing.Imaging.ImageFormat.Png); }
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Laden));
            Menue(1, 3).PerformClick();
            // After loading, the picture replaces the random drawing and sits in BasisBitmap, so
            // pixel (10, 10) is red.
            Assert.True(g.Image_Anzeige);
            Assert.Equal(Color.Red.ToArgb(), g.BasisBitmap.GetPixel(10, 10).ToArgb());
        }

        [Fact]
        public void Kein_Bild_wird_gemeldet_und_danach_weitergezeichnet_ein_animiertes_GIF_laeuft()
        {
            Starten();
            var g = BPrj.BGlobals;
            string Ordner = Hilfen.Arbeitsordner("basisladen");
            string Kaputt = Path.Combine(Ordner, "kaputt.png");
            // A text file with a picture extension makes the load fail.
            File.WriteAllText(Kaputt, "kein Bild");
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Kaputt));
            // A second handler answers the error message; it ignores any form that is not a
            // MessageBoxForm, so the file dialog is left to the first handler.
            Hilfen.BeiDialog(f => { if (f.GetType().Name != "MessageBoxForm") return false; f.Close(); return true; });
            Menue(1, 3).PerformClick();
            // The failed load leaves no picture displayed and the program paused, and Zeichnet
            // shows that random drawing can still be resumed.
            Assert.False(g.Image_Anzeige);
            Assert.True(g.Pause);
            Assert.True(Zeichnet());

            // das GIF wechselt zwischen Rot und Blau: das Fenster schaltet die Einzelbilder weiter. Der Dateidialog zeigt
            // den Ordner der letzten Datei: dort liegt kein Bild mehr (Monos Vorschaubilder können das Schließen festfahren)
            File.Delete(Kaputt);
            string Gif = Path.Combine(Directory.CreateDirectory(Path.Combine(Ordner, "gif")).FullName, "animiert.gif");
            // The GIF comes from the Daten folder beside the test assembly and is copied into its
            // own subfolder.
            File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath), "Daten", "animiert.gif"), Gif);
            // Reset so that the final check counts only what happens while the GIF loads and
            // plays.
            g.catch_Ausnahmen = 0;
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Gif));
            Menue(1, 3).PerformClick();
            Assert.True(g.Image_Anzeige);
            // Waiting first for blue and then for red at (5, 5) shows at least one frame change
            // done by the window.
            Assert.True(Hilfen.Warten(() => g.BasisBitmap.GetPixel(5, 5).ToArgb() == Color.Blue.ToArgb()));
            Assert.True(Hilfen.Warten(() => g.BasisBitmap.GetPixel(5, 5).ToArgb() == Color.Red.ToArgb()));
            Assert.Equal(0, g.catch_Ausnahmen);
        }

        [Fact]
        public void Ein_grosses_Bild_zeigt_Rollbalken_die_den_gezeigten_Ausschnitt_verschieben()
        {
            Starten();
            var g = BPrj.BGlobals;
            // vier farbige Viertel, größer als das Fenster
            string Datei = Path.Combine(Hilfen.Arbeitsordner("basisgross"), "gross.png");
            using (var b = new Bitmap(900, 700))
            {
                // 900 by 700 red, with the bottom-right quarter from (450, 350) on filled blue.
                using (var gr = Graphics.FromImage(b)) { gr.Clear(Color.Red); gr.FillRectangle(Brushes.Blue, 450, 350, 450, 350); }
                b.Save(Datei, System.Drawing.Imaging.ImageFormat.Png);
            }
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Datei));
            Menue(1, 3).PerformClick();
            // Hilfen.Feld reads the scroll_bar field of each scroll-bar property object to reach
            // the controls themselves.
            var Senkrecht = (ScrollBar)Hilfen.Feld(g.VSProps, "scroll_bar"); var Waagrecht = (ScrollBar)Hilfen.Feld(g.HSProps, "scroll_bar");
            Assert.True(Hilfen.Warten(() => Senkrecht.Visible && Waagrecht.Visible));
            // The range is the part of the picture that does not fit: picture height minus client
            // height, and likewise for the width.
            Assert.Equal(700 - g.GDIPlusClientSize.Height, g.VSProps.Maximum);
            Assert.Equal(900 - g.GDIPlusClientSize.Width, g.HSProps.Maximum);
            Assert.Equal(Color.Red.ToArgb(), Bildschirmpunkt(5, 5).ToArgb());

            // Seite und Pfeil wie Klicks auf die Rollbalken: das Bild folgt bis ans Ende
            for (int i = 0; i < 6; i++) { Hilfen.Aufruf(Senkrecht, "LargeIncrement"); Hilfen.Aufruf(Waagrecht, "LargeIncrement"); }
            // Six page steps reach the maximum on both bars, and the value stops there.
            Assert.Equal(new Point(g.HSProps.Maximum, g.VSProps.Maximum), new Point(Waagrecht.Value, Senkrecht.Value));
            Hilfen.Aufruf(Senkrecht, "SmallDecrement");
            // An arrow step moves by exactly one.
            Assert.Equal(g.VSProps.Maximum - 1, Senkrecht.Value);
            // With the view at the bottom right, the panel's top-left pixel shows the blue
            // quarter.
            Assert.True(Hilfen.Warten(() => Bildschirmpunkt(5, 5).ToArgb() == Color.Blue.ToArgb()));

            // den Schieber ganz nach oben ziehen: Mono meldet das Ziehen erst, wenn der Rollbalken den Wert schon hat
            var Schieber = (Rectangle)Hilfen.Feld(Senkrecht, "thumb_pos");
            // thumb_pos is the thumb's rectangle; the drag starts at its centre and ends at y 0,
            // the top of the bar.
            int x = Schieber.X + Schieber.Width / 2;
            Hilfen.Aufruf(Senkrecht, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, Schieber.Y + Schieber.Height / 2, 0));
            Hilfen.Aufruf(Senkrecht, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, 0, 0));
            Hilfen.Aufruf(Senkrecht, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, 0, 0));
            Assert.Equal(0, g.VSProps.Value);
            Assert.True(Hilfen.Warten(() => Bildschirmpunkt(5, 5).ToArgb() == Color.Red.ToArgb()));
            Assert.Equal(0, g.catch_Ausnahmen);
        }

        /// <summary>
        /// Colour of a point on the panel as read by Hilfen.Bildschirmpunkt, so the checks see what
        /// is on screen and not only what is in the bitmap.
        /// </summary>
        Color Bildschirmpunkt(int x, int y) => Hilfen.Bildschirmpunkt(BPrj.BGlobals.FormPanel, x, y);

        [Fact]
        public void Statusleiste_ein_und_aus()
        {
            Starten();
            var g = BPrj.BGlobals;
            // Entry 1/5 toggles the status bar, its StBarAnzeige setting and its own check mark
            // together.
            Menue(1, 5).PerformClick();
            Assert.False(g.StBar.Visible); Assert.False(g.StBarAnzeige); Assert.False(Menue(1, 5).Checked);
            Menue(1, 5).PerformClick();
            Assert.True(g.StBar.Visible); Assert.True(Menue(1, 5).Checked);
        }

        [Fact]
        public void Sprache_und_Hilfetextsprache_wechseln()
        {
            Starten();
            var g = BPrj.BGlobals;
            g.BasisHauptMenue.MenuItems[2].MenuItems[0].MenuItems[2].PerformClick();   // Español
            // Entry 2 of the language submenu selects language 3 for both the interface and help,
            // with texts from row 2 of BASIS_TEXTE.
            Assert.Equal(3, g.User_Language); Assert.Equal(3, g.Help_Language);
            Assert.Equal("0. " + BASIS_TEXTE.BasisTexte[2, 0], BPrj.Text);
            Assert.Equal("&Programa", g.BasisHauptMenue.MenuItems[0].Text);
            Assert.Equal("Pausa", g.BasisKontextMenue.MenuItems[0].Text);
            Assert.Equal(BASIS_TEXTE.BasisTexte[2, 2], g.StBar.Panels[0].Text);
            Assert.True(g.BasisHauptMenue.MenuItems[2].MenuItems[0].MenuItems[2].Checked);
            // Entry 6 of the help-language submenu changes only the help language, to 7.
            g.BasisHauptMenue.MenuItems[2].MenuItems[0].MenuItems[6].MenuItems[6].PerformClick();   // andere
            Assert.Equal(7, g.Help_Language); Assert.Equal(3, g.User_Language);
            Assert.True(g.BasisHauptMenue.MenuItems[2].MenuItems[0].MenuItems[6].MenuItems[6].Checked);
            Menue(2, 2).PerformClick();     // Hilfe-Inhalt: unter Mono ohne Wirkung, aber ohne Ausnahme
            Assert.Equal(0, g.catch_Ausnahmen);
        }

        [Fact]
        public void Ueber_zeigt_Programmtext_und_Laufzeitdaten()
        {
            Starten();
            string Inhalt = null;
            Hilfen.BeiDialog(f => { Inhalt = ((UEBERDIALOG)f).Ueber_TextBox.Text; f.Close(); return true; });
            Menue(2, 5).PerformClick();
            Assert.StartsWith(BASIS_TEXTE.BasisTexte[0, 1], Inhalt);
            // The about text appends runtime data: the CLR version and the process bit width, e.g.
            // IntPtr.Size 8 gives "64 Bit".
            Assert.Contains("CLR " + Environment.Version, Inhalt);
            Assert.Contains(IntPtr.Size * 8 + " Bit", Inhalt);
        }

        [Fact]
        public void Einstellungen_werden_beim_Schliessen_geschrieben_und_beim_Start_gelesen()
        {
            Starten();
            var g = BPrj.BGlobals;
            // Values set directly in BGlobals must reach the file on close, together with the
            // status bar and pause flags set through the menu.
            g.GrafikQualitaet = 2; g.PixelOffset = 3; g.EreignisAbfrageMax = 77;
            Menue(1, 5).PerformClick();     // Statusleiste aus
            Menue(0, 0).PerformClick();     // Pause
            Assert.Equal(0, g.catch_Ausnahmen);     // sonst hielte die Meldung 5 beim Schließen an
            BPrj.Close(); BPrj.Dispose();

            // Aufbau der Datei: 5 Int32, 4 Boolean, aufgefüllt auf 100 Bytes
            byte[] b = File.ReadAllBytes(InitDatei);
            Assert.Equal(100, b.Length);
            // BitConverter reads the little-endian Int32 values at offsets 0, 4 and 8.
            Assert.Equal(2, BitConverter.ToInt32(b, 0)); Assert.Equal(3, BitConverter.ToInt32(b, 4)); Assert.Equal(77, BitConverter.ToInt32(b, 8));
            // Compared with the default flags 1, 1, 0, 1, turning the status bar off and pausing
            // turn bytes 21 and 22 into 0 and 1.
            Assert.Equal(new byte[] { 1, 0, 1, 1 }, new[] { b[20], b[21], b[22], b[23] });

            // A second start reads the same file and restores the values, both flags and the pause
            // check mark.
            Starten();
            g = BPrj.BGlobals;
            Assert.Equal(2, g.GrafikQualitaet); Assert.Equal(3, g.PixelOffset); Assert.Equal(77, g.EreignisAbfrageMax);
            Assert.True(g.Pause); Assert.False(g.StBarAnzeige); Assert.True(Menue(0, 0).Checked);
        }

        [Fact]
        public void Ausnahmen_landen_im_Protokoll_neben_der_exe()
        {
            Starten();
            // Logging one exception directly raises the count to 1.
            BPrj.Ausnahmeprotokollierung(new InvalidOperationException("Testausnahme 4711"), false);
            Assert.Equal(1, BPrj.BGlobals.catch_Ausnahmen);
            BPrj.BGlobals.catch_Ausnahmen = 0;      // sonst zeigt das Schließen die Meldung 5
            string Protokoll = Path.Combine(Application.StartupPath, "MDIFormen_Exceptions.txt");
            // ReadWrite sharing lets the log open even while the running program still holds it
            // for writing.
            using (var fs = new FileStream(Protokoll, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Assert.Contains("Testausnahme 4711", new StreamReader(fs).ReadToEnd());
        }
    }
}
