/*
 * Exercises the display dialog of Color 3D LIFE as the theater opens it. The constructor starts
 * ALMEZO_THEATER, waits for its active Color 3D LIFE child, and opens the dialog from the theater
 * menu with that window as owner. Each test sets dialog controls and checks that CLIFE3D_GLOBALS
 * changes at once, that the window redraws, or that the dialog pages follow changes made from
 * another thread. Message boxes are caught by Meldung_abwarten, and redraws are detected through
 * the window's BackColor. While a test changes shared state directly, the worker thread is held
 * with ThreadSynchroStart. Dispose clears both exception counters and closes the theater.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using CL3D;
using TheaterPrj;

namespace Tests
{
    // Dialog Darstellung am Color-3D-LIFE-Fenster, so wie das Theater ihn öffnet
    public class DarstellungDialogTests : IDisposable
    {
        ALMEZO_THEATER Theater;
        COLOR_3D_LIFE CL3D;
        /// <summary>
        /// Globals of the child window that every assertion reads.
        /// </summary>
        CLIFE3D_GLOBALS G;
        DARSTELLUNG_DIALOG Dlg;
        /// <summary>
        /// Text tables used to build the expected captions, tooltips and messages.
        /// </summary>
        DARSTELLUNG_DIALOG_TEXTE Texte = new DARSTELLUNG_DIALOG_TEXTE();

        public DarstellungDialogTests()
        {
            Programmordner.Einrichten();
            Theater = new ALMEZO_THEATER();
            Theater.Show();
            // The child counts as ready once its status bar exists.
            Assert.True(Hilfen.Warten(() => Theater.ActiveMdiChild is COLOR_3D_LIFE c && c.CL3DGlobals.CLife3D_StBar != null));
            CL3D = (COLOR_3D_LIFE)Theater.ActiveMdiChild;
            G = CL3D.CL3DGlobals;
            Oeffnen();
        }

        void Oeffnen()
        {
            // Theater menu 0/3 opens the dialog and stores it in CL3D_Darstellung_Dialog; the
            // tests read the dialog from there and expect the reference to be cleared after OK or
            // Cancel.
            Theater.TheaterGlobals.HauptMenue.MenuItems[0].MenuItems[3].PerformClick();
            Dlg = Theater.TheaterGlobals.CL3D_Darstellung_Dialog;
            Assert.Same(CL3D, Dlg.Owner);
            Assert.True(Hilfen.Warten(() => Dlg.Visible));
        }

        public void Dispose()
        {
            // Both counters are cleared so that closing shows no exception message.
            CL3D.BGlobals.catch_Ausnahmen = Theater.TheaterGlobals.catch_Ausnahmen = 0;
            Theater.Close();
            Theater.Dispose();
        }

        // Text der nächsten Meldung (Mono: MessageBoxForm), die Meldung wird geschlossen
        static Func<string> Meldung_abwarten()
        {
            // The handler is set up now, but the message appears only during the caller's next
            // action, so the caller gets a function that reads Text afterwards; read too early, it
            // returns null.
            string Text = null;
            Hilfen.BeiDialog(f =>
            {
                if (f.GetType().Name != "MessageBoxForm") return false;
                // msgbox_text is the private field of Mono's MessageBoxForm that holds the message
                // text.
                Text = (string)Hilfen.Feld(f, "msgbox_text");
                f.Close();
                return true;
            });
            return () => Text;
        }

        // in der Pause zeichnet das Fenster nach jeder Änderung einmal neu: der Hintergrund folgt ZellenPal[0]
        bool Gezeichnet(Color Farbe) => Hilfen.Warten(() => CL3D.BackColor.ToArgb() == Farbe.ToArgb());

        [Fact]
        public void Grafik_Ausgabemodus_Palettenliste_und_Raumgrafik()
        {
            // Radio buttons 1 and 2 select graphics modes 203 and 204; mode 204 also sets
            // Zellenausgabemodus.
            Dlg.Grafikmodus_RadioButton[1].Checked = true;
            Assert.Equal(203, G.Grafikmodus);
            Dlg.Grafikmodus_RadioButton[2].Checked = true;
            Assert.Equal(204, G.Grafikmodus);
            Assert.Equal(204, G.Zellenausgabemodus);

            // neun feste Paletten und die beiden Dateien aus Paletten_Grafikliste
            Assert.Equal(new[] { "weiß", "grün", "hellgrau", "schwarz", "selbstdefiniert", "blau", "orange", "rot", "braun" }
                             .Concat(new DirectoryInfo(Path.Combine(Application.StartupPath, "Paletten_Grafikliste")).GetFiles("*.pal").Select(d => Path.GetFileNameWithoutExtension(d.Name))),
                         Dlg.Paletten_ComboBox.Items.Cast<string>());
            // Eleven entries means two .pal files in Paletten_Grafikliste.
            Assert.Equal(11, Dlg.Paletten_ComboBox.Items.Count);
            // auch auf genau schwarzem Hintergrund, gelöscht und neu gezeichnet, steht eine eingegebene Zelle in ihrer Farbe
            // auf dem Bildschirm
            Dlg.Grafikmodus_RadioButton[0].Checked = true;
            // Index 3, black, makes ZellenPal the very array ZPalHgrschwarz.
            Dlg.Paletten_ComboBox.SelectedIndex = 3;
            Assert.Same(G.ZPalHgrschwarz, G.ZellenPal);
            Assert.True(Gezeichnet(Color.Black));
            Assert.True(Hilfen.Warten(() => !G.Ausgabezwang));
            // The panel is refreshed once the background has settled, so the cell is drawn onto a
            // fresh black background.
            CL3D.BGlobals.FormPanel.Refresh();
            Hilfen.Zellen_eingeben(CL3D, 0, 0, (1, 1));
            // Centre of cell (1, 1): one cell pitch ZPGr plus half the diameter, e.g. ZPGr 16 and
            // Zellen_d 13 give 22.
            int Mitte = G.ZPGr + (int)G.Zellen_d / 2;
            Assert.True(Hilfen.Warten(() => Hilfen.Bildschirmpunkt(CL3D.BGlobals.FormPanel, Mitte, Mitte).ToArgb() == G.ZellenPal[3].ToArgb()));
            // List index 10 is the second palette file, so ZellenPal becomes
            // ZPal_Palettenordner[1] and the background follows its entry 0.
            Dlg.Paletten_ComboBox.SelectedIndex = 10;
            Assert.Equal(10, G.PalettenListenIndex);
            Assert.Same(G.ZPal_Palettenordner[1], G.ZellenPal);
            Assert.True(Gezeichnet(G.ZPal_Palettenordner[1][0]));

            // Raumgrafik nur für die 3D-Ansichten; Ebenen_Init kommt aus einem anderen Thread
            G.Ebenen_Darstellung = 1;
            new Thread(() => Dlg.Ebenen_Init(true, false)).Start();
            Assert.True(Hilfen.Warten(() => !Dlg.Raumgrafik_GroupBox.Enabled));
            G.Ebenen_Darstellung = 4;
            new Thread(() => Dlg.Ebenen_Init(true, false)).Start();
            Assert.True(Hilfen.Warten(() => Dlg.Raumgrafik_GroupBox.Enabled));
            // Radio button n sets Raumgrafik to n.
            Dlg.Raumgrafik_RadioButton[3].Checked = true;
            Assert.Equal(3, G.Raumgrafik);
            Dlg.Raumgrafik_RadioButton[0].Checked = true;
            Assert.Equal(0, G.Raumgrafik);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Zellengroesse_nimmt_die_Tabellenzeile_und_laedt_den_Durchmesser_daraus()
        {
            var Groesse = Dlg.Zellengroesse_NumericUpDown;
            // Starting state: the simple table, no values below one, and 'variabel' on.
            Dlg.Dezimal_CheckBox.Checked = false;
            Dlg.Kleiner1_CheckBox.Checked = false;
            Dlg.Variabel_CheckBox.Checked = true;
            Assert.True(G.ZPGrvar);

            // einfache Tabelle: 12,4 liegt zwischen den Zeilen 12 und 13; eine Neueingabe demarkiert 'variabel'
            Groesse.Value = 12.4m;
            Assert.Equal(22, G.Z_d_Einf_Index);
            Assert.Equal(13f, G.Zellen_d);
            Assert.Equal(16, G.ZPGr);
            Assert.Equal(13m, Groesse.Value);
            Assert.False(G.ZPGrvar || Dlg.Variabel_CheckBox.Checked);

            // dezimal: dieselbe Größe in der anderen Tabelle, dann deren Zwischenwerte
            Dlg.Dezimal_CheckBox.Checked = true;
            Assert.Equal(13f, G.Zellen_d);
            Assert.Equal(G.Z_D_DEZI[G.Z_d_Dezi_Index], G.Zellen_d);
            // 2.45 becomes 2.5, with pitch 2.
            Groesse.Value = 2.45m;
            Assert.Equal(2.5f, G.Zellen_d);
            Assert.Equal(2, G.ZPGr);

            // ohne 'kleiner eins' beginnt der Bereich bei 1; eine kleinere Eingabe wird 1
            Assert.Equal(1m, Groesse.Minimum);
            Assert.Equal(30m, Groesse.Maximum);
            // Typing 0.5 and validating goes through the range check, which raises it to the
            // minimum, 1.
            Groesse.Text = "0.5";
            Hilfen.Aufruf(Groesse, "ValidateEditText");
            Assert.Equal(1f, G.Zellen_d);
            Dlg.Kleiner1_CheckBox.Checked = true;
            Assert.Equal(0.1m, Groesse.Minimum);
            // Below one, 0.3 becomes diameter 1/3 with pitch -3, shown rounded as 0.33.
            Groesse.Value = 0.3m;
            Assert.Equal(1 / 3f, G.Zellen_d);
            Assert.Equal(-3, G.ZPGr);
            Assert.Equal(0.33m, Groesse.Value);
            // 'kleiner eins' wieder aus: Zellen_d_Array_Index hebt auf 1
            Dlg.Kleiner1_CheckBox.Checked = false;
            Assert.Equal(1f, G.Zellen_d);
            Assert.Equal(1m, Groesse.Value);

            // ändert die Form den Durchmesser (variabel, Zifferntasten), frischt der Arbeitsthread die Seite auf
            CL3D.ThreadSynchroStart();
            G.Z_d_Dezi_Index = Array.IndexOf(G.Z_D_DEZI, 7f);
            CL3D.CL3DProcs.Zellen_d_Array_Index(ref G.Zellen_d, 0);
            G.Ausgabezwang = true;
            CL3D.BGlobals.Pause_Aussetzen = true;
            CL3D.ThreadSynchroEnde();
            Assert.True(Hilfen.Warten(() => Groesse.Value == 7m));
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Farben_Modus_Anzahl_Wechsel_wahre_Farben_und_bunte_Formen()
        {
            Dlg.Zellenalter_RadioButton.Checked = true;
            // Colouring by cell age is mode 403, and by generation 404.
            Assert.Equal(403, G.Farbmodus);
            Dlg.Generation_RadioButton.Checked = true;
            Assert.Equal(404, G.Farbmodus);
            Dlg.Farbanzahl_NumericUpDown.Value = 40;
            Dlg.Farbwechsel_NumericUpDown.Value = 4;
            Assert.Equal(40, G.Farbanzahl);
            Assert.Equal(4, G.Farbwechsel);
            Dlg.WahreFarben_CheckBox.Checked = true;
            // The 'true colours' box maps to Farbmischung 1 and back to 0.
            Assert.Equal(1, G.Farbmischung);
            Dlg.WahreFarben_CheckBox.Checked = false;
            Assert.Equal(0, G.Farbmischung);

            // Stufe 1 von 40 Farben: ohne bunte Formen die erste Schattierung, mit ihnen die nächste Grundfarbe
            Dlg.BunteFormen_CheckBox.Checked = false;
            // 1 << 8 is stage 1 for Zellenfarbe; without bunte_Formen it yields palette entry 4,
            // and with it entry 19.
            CL3D.CLife3D.Zellenfarbe(1 << 8, out Color Farbe, out short Stufe);
            Assert.Equal(G.ZellenPal[4], Farbe);
            Dlg.BunteFormen_CheckBox.Checked = true;
            Assert.True(G.bunte_Formen);
            CL3D.CLife3D.Zellenfarbe(1 << 8, out Farbe, out Stufe);
            Assert.Equal(G.ZellenPal[19], Farbe);

            // z.B. nach einer Gestaltungsdatei frischt Farben_Init aus einem anderen Thread die Seite auf
            G.Farbanzahl = 7; G.Farbmodus = 403;
            new Thread(() => Dlg.Farben_Init(true, false)).Start();
            Assert.True(Hilfen.Warten(() => Dlg.Farbanzahl_NumericUpDown.Value == 7 && Dlg.Zellenalter_RadioButton.Checked));
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Palette_Schrittweiten_Grundfarbe_Hintergrund_und_Palettefarben()
        {
            // The user-defined palette at list index 4 is ZPalAnwender itself, so P is the live
            // palette.
            var P = G.ZPalAnwender;
            var RGB = Dlg.RGB_NumericUpDown;
            Dlg.Paletten_ComboBox.SelectedIndex = 4;
            // Page 2 is the palette page.
            Dlg.Seiten.SelectedIndex = 2;
            Assert.Same(P, G.ZellenPal);
            Dlg.Fortlaufend_CheckBox.Checked = false;
            Dlg.NurErste_CheckBox.Checked = false;

            // Schrittweiten -17 bis 17; der Zuwachs der fortlaufenden Grundfarben folgt ihnen
            Assert.Equal(-17m, RGB[0].Minimum);
            RGB[0].Value = 5; RGB[1].Value = -3; RGB[2].Value = 7;
            Assert.Equal(new[] { 5, -3, 7 }, new[] { G.Farbschrw_rot, G.Farbschrw_gruen, G.Farbschrw_blau });
            // The increment packs the steps as red, green and blue bytes: 5 gives 0x05, -3 gives
            // 0xFD as its low byte, and 7 gives 0x07, so the result is 0x05FD07.
            Assert.Equal(0x05FD07, G.Grundfarbenzuwachs);

            // erste Grundfarbe: ihre Schattierungen werden mit den Schrittweiten neu abgeleitet
            Dlg.Grundfarben_Button.PerformClick();
            Assert.Equal(Texte.PaletteDlg_Texte[0, 2, 0] + "1", Dlg.Farbwert_GroupBox.Text);
            // Base colour 1 sits at P[3]; its next shade P[4] adds the steps: 200+5, 10-3, 10+7 =
            // (205, 7, 17).
            RGB[0].Value = 200; RGB[1].Value = 10; RGB[2].Value = 10;
            Assert.Equal(Color.FromArgb(200, 10, 10), P[3]);
            Assert.Equal(Color.FromArgb(205, 7, 17), P[4]);
            Assert.Equal(P[3], Dlg.Farbfeld[0].BackColor);
            // ein anderes Farbfeld wählt die Grundfarbe 3
            Dlg.Hintergrund_Button.PerformClick();
            // Base colours lie 16 entries apart from P[3], so base colour 3 is P[35], which colour
            // field 2 edits.
            Hilfen.Aufruf(Dlg.Farbfeld[2], "OnClick", EventArgs.Empty);
            Assert.Equal(Texte.PaletteDlg_Texte[0, 2, 0] + "3", Dlg.Farbwert_GroupBox.Text);
            RGB[1].Value = 99;
            Assert.Equal(99, P[35].G);

            // Hintergrund: das Fenster zeichnet in der neuen Farbe
            Dlg.Hintergrund_Button.PerformClick();
            Assert.Equal(Texte.PaletteDlg_Texte[0, 3, 0], Dlg.Farbwert_GroupBox.Text);
            // The background is P[0].
            RGB[0].Value = 30; RGB[1].Value = 40; RGB[2].Value = 50;
            Assert.Equal(Color.FromArgb(30, 40, 50), P[0]);
            Assert.True(Gezeichnet(Color.FromArgb(30, 40, 50)));

            // Palettefarben: jeder weitere Druck zeigt die nächsten 16; eine einzelne Farbe bleibt, wie sie eingegeben ist
            Dlg.Palette_Button.PerformClick();
            Dlg.Palette_Button.PerformClick();
            Assert.Equal(Texte.PaletteDlg_Texte[0, 4, 0] + "17 - 32", Dlg.Farbfelder_Label.Text);
            Hilfen.Aufruf(Dlg.Farbfeld[5], "OnClick", EventArgs.Empty);
            Assert.Equal(Texte.PaletteDlg_Texte[0, 5, 0] + "22", Dlg.Farbwert_GroupBox.Text);
            RGB[2].Value = 255;
            Assert.Equal(255, P[24].B);
            Assert.Equal(P[24], Dlg.Farbfeld[5].BackColor);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Palettendatei_Rundreise_und_fehlerhafte_Datei_wird_gemeldet()
        {
            // Deleted first so that the save writes a fresh file.
            string Datei = Path.Combine(Application.StartupPath, "Test_Palette.PAL");
            File.Delete(Datei);
            var P = G.ZPalAnwender;
            Color[] Gespeichert = (Color[])P.Clone();
            Dlg.Seiten.SelectedIndex = 2;
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Datei));
            Dlg.Speichern_Button.PerformClick();
            Assert.True(File.Exists(Datei));
            // The label shows the path below the start folder; slashes become backslashes so the
            // comparison does not depend on the separator.
            Assert.Equal("\\Test_Palette.PAL", Dlg.Palette_Label.Text.Replace('/', '\\'));

            // andere Farben, andere Palette; Laden stellt die Datei her und wählt 'selbstdefiniert'
            Dlg.Paletten_ComboBox.SelectedIndex = 0;
            // All 259 entries are overwritten with grey to show that loading restores them.
            for (int i = 0; i < 259; i++) P[i] = Color.Gray;
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Datei));
            Dlg.Laden_Button.PerformClick();
            for (int i = 0; i < 259; i++)
                if (i != 1 && i != 2) Assert.Equal(Gespeichert[i].ToArgb(), P[i].ToArgb());
            // Loading also switches to 'selbstdefiniert', list index 4, and redraws with the
            // loaded background.
            Assert.Equal(4, G.PalettenListenIndex);
            Assert.Same(P, G.ZellenPal);
            Assert.Equal(4, Dlg.Paletten_ComboBox.SelectedIndex);
            Assert.True(Gezeichnet(P[0]));

            // FW100 zu groß, FW200 fehlt: Meldung, diese beiden Einträge behalten ihre Farbe, die übrigen werden gelesen
            string[] Zeilen = File.ReadAllLines(Datei)
                .Where(z => !z.StartsWith("FW200="))
                .Select(z => z.StartsWith("FW100=") ? "FW100=16777216" : z.StartsWith("FW1=") ? "FW1=255" : z).ToArray();
            File.WriteAllLines(Datei, Zeilen);
            for (int i = 0; i < 259; i++) P[i] = Color.Gray;
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Datei));
            // Set up before the click and read after it.
            var Meldung = Meldung_abwarten();
            Dlg.Laden_Button.PerformClick();
            Assert.Equal(CLIFE3D_TEXTE.MessageBoxTexte[0, 7], Meldung());
            Assert.Equal(Color.Gray.ToArgb(), P[102].ToArgb());
            Assert.Equal(Color.Gray.ToArgb(), P[202].ToArgb());
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), P[3].ToArgb());
            Assert.Equal(Gespeichert[101].ToArgb(), P[101].ToArgb());
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Fortlaufende_Grundfarben_laufen_je_Generation_modulo_256()
        {
            var P = G.ZPalAnwender;
            var RGB = Dlg.RGB_NumericUpDown;
            Dlg.Paletten_ComboBox.SelectedIndex = 4;
            Dlg.Seiten.SelectedIndex = 2;
            Dlg.NurErste_CheckBox.Checked = false;
            // Before a base colour is chosen, the RGB boxes set the steps, here red +10.
            RGB[0].Value = 10; RGB[1].Value = 0; RGB[2].Value = 0;
            // Base colour 1 becomes (250, 0, 0) and then, through field 1, base colour 2 becomes
            // (100, 0, 0), stored at P[19].
            Dlg.Grundfarben_Button.PerformClick();
            RGB[0].Value = 250; RGB[1].Value = 0; RGB[2].Value = 0;
            Hilfen.Aufruf(Dlg.Farbfeld[1], "OnClick", EventArgs.Empty);
            RGB[0].Value = 100; RGB[1].Value = 0; RGB[2].Value = 0;
            Dlg.Fortlaufend_CheckBox.Checked = true;
            Assert.True(G.Grundfarben_fortlaufend);
            // A red step of 10 packs to 0x0A0000.
            Assert.Equal(0x0A0000, G.Grundfarbenzuwachs);

            // ein paar Zellen in der 2D-Ebene setzen und rechnen lassen; jede gezeichnete Generation verschiebt die Grundfarben
            G.Ebenen_Darstellung = 1;
            Dlg.Dezimal_CheckBox.Checked = false;
            Dlg.Zellengroesse_NumericUpDown.Value = 16;
            G.Mindestzeit = 50;
            Hilfen.Zellen_eingeben(CL3D, 100, 100, (0, 0), (1, 0), (2, 0), (0, 1), (1, 1), (2, 1));
            // A right click on the panel starts the run.
            Hilfen.Aufruf(CL3D, "PanelOnMouseDown", CL3D.BGlobals.FormPanel, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            Assert.True(Hilfen.Warten(() => P[3].R != 250));
            // The worker is held so that P[3] and P[19] are read from the same generation.
            CL3D.ThreadSynchroStart();
            // Base colour 2 began at 100 and gains 10 per drawn generation without wrapping within
            // 15 steps, so its red gives the step count; base colour 1 must wrap modulo 256, e.g.
            // one step gives 260 % 256 = 4.
            int Schritte = (P[19].R - 100) / 10;
            Assert.InRange(Schritte, 1, 15);
            Assert.Equal((250 + 10 * Schritte) % 256, P[3].R);
            Assert.Equal(0, P[3].G);
            CL3D.ThreadSynchroEnde();
            // die Seite Palette folgt (Palette_Init aus dem Arbeitsthread)
            Assert.True(Hilfen.Warten(() => Dlg.Farbfeld[0].BackColor.R < 250));
            Dlg.Fortlaufend_CheckBox.Checked = false;
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Klanggrafik_und_Leerfeldpunkt()
        {
            Dlg.Klanggrafik_CheckBox.Checked = false;
            Assert.False(G.Klanggrafik);
            // Leerfeldpunkt can be set only while Klanggrafik is on.
            Assert.False(Dlg.Leerfeldpunkt_CheckBox.Enabled);
            Dlg.Klanggrafik_CheckBox.Checked = true;
            Assert.True(G.Klanggrafik);
            Assert.True(Dlg.Leerfeldpunkt_CheckBox.Enabled);
            Dlg.Leerfeldpunkt_CheckBox.Checked = true;
            Assert.True(G.Leerfeldpunkt);
            Dlg.Leerfeldpunkt_CheckBox.Checked = false;
            Assert.False(G.Leerfeldpunkt);
        }

        [Fact]
        public void Sprache_Kurzhilfe_Fragezeichenhilfe_Hilfe_Abbrechen_und_OK()
        {
            // Abbrechen verwirft alle Änderungen, auch eine Zellengröße und eine Grundfarbe
            int Modus = G.Grafikmodus, Anzahl = G.Farbanzahl, Index = G.PalettenListenIndex;
            float Zellen_d = G.Zellen_d;
            Color Grundfarbe = G.ZPalAnwender[3];
            Color[] Palette = G.ZellenPal;
            // Each choice differs from the current value, so Cancel has something to undo.
            Dlg.Grafikmodus_RadioButton[Modus == 203 ? 0 : 1].Checked = true;
            Dlg.Farbanzahl_NumericUpDown.Value = Anzahl == 9 ? 10 : 9;
            Dlg.Zellengroesse_NumericUpDown.Value = Zellen_d == 5 ? 6 : 5;
            Dlg.Paletten_ComboBox.SelectedIndex = Index == 2 ? 1 : 2;
            Dlg.Seiten.SelectedIndex = 2;
            Dlg.Grundfarben_Button.PerformClick();
            Dlg.RGB_NumericUpDown[0].Value = Grundfarbe.R == 1 ? 2 : 1;
            Dlg.Abbrechen_Button.PerformClick();
            // Closing clears the theater's reference; all five values and the palette array itself
            // are as before.
            Assert.Null(Theater.TheaterGlobals.CL3D_Darstellung_Dialog);
            Assert.Equal(new object[] { Modus, Anzahl, Index, Zellen_d, Grundfarbe }, new object[] { G.Grafikmodus, G.Farbanzahl, G.PalettenListenIndex, G.Zellen_d, G.ZPalAnwender[3] });
            Assert.Same(Palette, G.ZellenPal);

            // englisch geöffnet: Seiten, Beschriftung, Kurzhilfe und ?-Hilfe aus der Tabelle
            Theater.TheaterGlobals.HauptMenue.MenuItems[2].MenuItems[0].MenuItems[1].PerformClick();
            Oeffnen();
            Assert.Equal(new[] { "Graphics", "Colors", "Palette", "Tone Graphics" }, Dlg.Seiten.TabPages.Cast<TabPage>().Select(s => s.Text).ToArray());
            Assert.Equal("sm&aller one", Dlg.Kleiner1_CheckBox.Text);
            Assert.Equal("Cancel", Dlg.Abbrechen_Button.Text);
            var Kurzhilfe = (ToolTip)Hilfen.Feld(Dlg, "Kurzhilfe");
            Assert.Equal(Texte.GrafikDlg_Texte[1, 6, 1], Kurzhilfe.GetToolTip(Dlg.Kleiner1_CheckBox));
            Assert.Equal(Texte.Basistexte[1, 0, 1], Kurzhilfe.GetToolTip(Dlg.OK_Button));
            var Meldung = Meldung_abwarten();
            // Help for a control is requested through its OnHelpRequested method and answered by a
            // message with that control's help text.
            Hilfen.Aufruf(Dlg.Dezimal_CheckBox, "OnHelpRequested", new HelpEventArgs(Point.Empty));
            Assert.Equal(Texte.GrafikDlg_Texte[1, 7, 2], Meldung());
            Meldung = Meldung_abwarten();
            Dlg.Hilfe_Button.PerformClick();
            Assert.Equal(Texte.Dialogtexte[1, 5], Meldung());

            // OK behält
            Dlg.Farbanzahl_NumericUpDown.Value = 33;
            Dlg.OK_Button.PerformClick();
            Assert.Null(Theater.TheaterGlobals.CL3D_Darstellung_Dialog);
            Assert.Equal(33, G.Farbanzahl);
            // Language entry 0 is selected again at the end.
            Theater.TheaterGlobals.HauptMenue.MenuItems[2].MenuItems[0].MenuItems[0].PerformClick();
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }
    }
}
