/*
 * A Windows Forms dialog with four tab pages edits the display settings in the CLIFE3D_GLOBALS
 * shared with its owning COLOR_3D_LIFE window. Most control events write their value straight into
 * those globals through Aendern, which wraps the write in ThreadSynchroStart/ThreadSynchroEnde and
 * then forces output. The *_zeigen methods copy the globals back into the controls while
 * Auffrischen is set, so the change events this raises write nothing back. The constructor
 * snapshots selected fields with reflection in Merken; Cancel restores them in Zuruecksetzen,
 * while OK only closes. The public *_Init methods may be called from other threads and re-post
 * themselves to the UI thread with BeginInvoke.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CL3D
{
    /// <summary>
    /// Dialog Darstellung (Grafik mit Raumgrafik, Farben, Palette, Klanggrafik) eines
    /// Color-3D-LIFE-Fensters. Die Kontrollen ändern sofort die CLIFE3D_GLOBALS des Fensters, dem
    /// der Dialog gehört; OK behält die Änderungen, Abbrechen stellt den Stand beim Öffnen wieder her.
    /// </summary>
    [CLSCompliant(true)]
    public class DARSTELLUNG_DIALOG : Form
    {
        /// <summary>
        /// Owning window: it supplies the globals, the procedures, the user language, the thread
        /// synchronisation used by Aendern and the pause flags.
        /// </summary>
        private COLOR_3D_LIFE Color3DLIFE;
        private CLIFE3D_GLOBALS CL3DGlobals;
        private CLIFE3D_PROCS CL3DProcs;
        private DARSTELLUNG_DIALOG_TEXTE Texte = new DARSTELLUNG_DIALOG_TEXTE();
        /// <summary>
        /// Zero-based first index into every text table, so User_Language is expected to count from
        /// 1.
        /// </summary>
        private int Sprache;
        /// <summary>
        /// A single ToolTip is shared by all controls and buttons of the dialog.
        /// </summary>
        private ToolTip Kurzhilfe = new ToolTip();

        // solange die Kontrollen aus den Globals gesetzt werden, schreiben ihre Ereignisse nichts zurück
        private bool Auffrischen;

        /// <summary>
        /// Titel der Palettendatei (Seite Palette)
        /// </summary>
        public Label Palette_Label = new Label();

        public TabControl Seiten = new TabControl();
        public Button OK_Button, Abbrechen_Button, Hilfe_Button;

        // Seite Grafik
        public RadioButton[] Grafikmodus_RadioButton = new RadioButton[3];
        public NumericUpDown Zellengroesse_NumericUpDown;
        public CheckBox Variabel_CheckBox, Kleiner1_CheckBox, Dezimal_CheckBox;
        public ComboBox Paletten_ComboBox;
        public GroupBox Raumgrafik_GroupBox;
        public RadioButton[] Raumgrafik_RadioButton = new RadioButton[5];

        // Seite Farben
        public RadioButton Zellenalter_RadioButton, Generation_RadioButton;
        public NumericUpDown Farbanzahl_NumericUpDown, Farbwechsel_NumericUpDown;
        public CheckBox WahreFarben_CheckBox, BunteFormen_CheckBox;

        // Seite Palette: 16 Farbfelder über der Hintergrundfarbe, rot/grün/blau des gewählten Wertes
        public Panel Farbfelder_Panel;
        /// <summary>
        /// Swatch i shows a different palette entry depending on Palettenmodus (see
        /// Palette_zeigen).
        /// </summary>
        public Panel[] Farbfeld = new Panel[16];
        public Label Farbfelder_Label;
        public GroupBox Farbwert_GroupBox;
        /// <summary>
        /// Red, green and blue in that order; Palette_zeigen gives them the range -17..17 for step
        /// widths and 0..255 for colours.
        /// </summary>
        public NumericUpDown[] RGB_NumericUpDown = new NumericUpDown[3];
        public Button Grundfarben_Button, Hintergrund_Button, Palette_Button, Laden_Button, Speichern_Button;
        public CheckBox NurErste_CheckBox, Fortlaufend_CheckBox, Farbendialog_CheckBox;

        // Seite Klanggrafik: ihre Texttabelle ist leer, die Kästchen tragen die Namen der Felder
        public CheckBox Klanggrafik_CheckBox, Leerfeldpunkt_CheckBox;

        // Seite Palette: 0 RGB-Schrittweiten, 1 Grundfarbe, 2 Hintergrund, 3 Palettefarbe
        private int Palettenmodus;
        // gewähltes Farbfeld 0-15 und bei den Palettefarben die Sechzehnergruppe 0-15
        private int Farbnr, Palettenseite;

        // Stand beim Öffnen für Abbrechen
        private static readonly string[] Merkfelder =
        {
            "Grafikmodus", "Zellenausgabemodus", "Zellen_d", "Z_d_Dezi_Index", "Z_d_Einf_Index", "Dezimaler_Z_d",
            "ZPGrvar", "ZPGrkleiner1", "PalettenListenIndex", "ZellenPal", "Raumgrafik", "Farbmodus", "Farbanzahl",
            "Farbwechsel", "Farbmischung", "bunte_Formen", "Grundfarben_fortlaufend", "eine_Grundfarbe",
            "Grundfarbenzuwachs", "Farbschrw_rot", "Farbschrw_gruen", "Farbschrw_blau", "Klanggrafik", "Leerfeldpunkt"
        };
        /// <summary>
        /// Boxed values in the same order as Merkfelder. Each name must match a public field of
        /// CLIFE3D_GLOBALS, or GetField returns null and Merken throws.
        /// </summary>
        private object[] Merkwerte = new object[Merkfelder.Length];
        /// <summary>
        /// Copy of the user palette array taken at opening; Color is a struct, so the elements
        /// themselves are copied.
        /// </summary>
        private Color[] ZPalAnwender_alt;
        /// <summary>
        /// Text copies of the palette file name and title builders, which Zuruecksetzen writes back
        /// into the same builder instances.
        /// </summary>
        private string Pal_Dateiname_alt, Pal_Dateititel_alt;


        public DARSTELLUNG_DIALOG(COLOR_3D_LIFE Color3DLife)
        {
            Color3DLIFE = Color3DLife;
            CL3DGlobals = Color3DLife.CL3DGlobals;
            CL3DProcs = Color3DLife.CL3DProcs;
            // User_Language 1 becomes row 0 of the tables.
            Sprache = Color3DLife.BGlobals.User_Language - 1;

            // The title is the Dialogtexte prefix in column 0 followed by the owning window's
            // title.
            Text = Texte.Dialogtexte[Sprache, 0] + Color3DLife.Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            HelpButton = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(430, 410);

            Seiten.Parent = this;
            Seiten.Location = new Point(8, 8);
            Seiten.Size = new Size(414, 360);
            // Tabs appear in creation order; Dialogtexte rows 1-4 are the page titles, row 0 the
            // title prefix and row 5 the help message.
            TabPage Grafik = Neue_Seite(1), Farben = Neue_Seite(2), Palette = Neue_Seite(3), Klanggrafik = Neue_Seite(4);
            Grafikseite_anlegen(Grafik);
            Farbenseite_anlegen(Farben);
            Paletteseite_anlegen(Palette);
            Klanggrafikseite_anlegen(Klanggrafik);

            // Captions and tooltips of OK, Cancel and Help come from Basistexte rows 0-2.
            OK_Button = Neuer_Knopf(this, 0, 175, 378);
            Abbrechen_Button = Neuer_Knopf(this, 1, 260, 378);
            Hilfe_Button = Neuer_Knopf(this, 2, 345, 378);
            // The controls have already written their changes into the globals, so OK only has to
            // close.
            OK_Button.Click += (s, e) => Close();
            // The snapshot is restored before the dialog closes.
            Abbrechen_Button.Click += (s, e) => { Zuruecksetzen(); Close(); };
            Hilfe_Button.Click += (s, e) => MessageBox.Show(this, Texte.Dialogtexte[Sprache, 5], Text);

            // The snapshot is taken before any control can change the globals; the four *_zeigen
            // calls then need every control built above.
            Merken();
            Grafik_zeigen();
            Farben_zeigen();
            Palette_zeigen();
            Klanggrafik_zeigen();
        }


#region ==========================  Aufbau  ===========================

        /// <summary>
        /// Creates a tab whose caption is Dialogtexte row Nr and appends it to Seiten.
        /// </summary>
        private TabPage Neue_Seite(int Nr)
        {
            TabPage Seite = new TabPage(Texte.Dialogtexte[Sprache, Nr]);
            Seiten.TabPages.Add(Seite);
            return Seite;
        }

        /// <summary>
        /// Basistexte column 0 supplies the caption and column 1 the tooltip; the width is fixed at
        /// 75.
        /// </summary>
        private Button Neuer_Knopf(Control Eltern, int Nr, int x, int y)
        {
            Button Knopf = new Button { Parent = Eltern, Location = new Point(x, y), Width = 75, Text = Texte.Basistexte[Sprache, Nr, 0] };
            Kurzhilfe.SetToolTip(Knopf, Texte.Basistexte[Sprache, Nr, 1]);
            return Knopf;
        }

        // Kontrolle mit Beschriftung, Kurzhilfe (Spalte 1) und ?-Hilfe (Spalte 2) aus der Tabelle
        private T Neu<T>(T Kontrolle, Control Eltern, int x, int y, int Breite, string[,,] Tabelle, int Nr) where T : Control
        {
            Kontrolle.Parent = Eltern;
            Kontrolle.Location = new Point(x, y);
            Kontrolle.Width = Breite;
            // NumericUpDown boxes are formatted by ABLAUF_DIALOG.Zahlenfeld_Mono instead of
            // receiving text. Drop-down combo boxes keep an empty text.
            if (Kontrolle is NumericUpDown)
                ABLAUF_DIALOG.Zahlenfeld_Mono(Kontrolle as NumericUpDown);
            else if (!(Kontrolle is ComboBox))
                Kontrolle.Text = Tabelle[Sprache, Nr, 0];
            Hilfe(Kontrolle, Tabelle, Nr);
            return Kontrolle;
        }

        // nicht belegte Hilfetexte der Tabellen sind null
        private void Hilfe(Control Kontrolle, string[,,] Tabelle, int Nr)
        {
            // Empty table entries become empty strings, so the tooltip and Tag are never null.
            string Kurz = Tabelle[Sprache, Nr, 1] ?? "", Lang = Tabelle[Sprache, Nr, 2] ?? "";
            Kurzhilfe.SetToolTip(Kontrolle, Kurz);
            // Tag is null only on the first call for a control. Palette_zeigen calls Hilfe again
            // and again for the same label and group box, and this check keeps the handler from
            // being attached more than once.
            if (Kontrolle.Tag == null)
                Kontrolle.HelpRequested += Hilfe_angefordert;
            // Tag holds the long help text if there is one, otherwise the tooltip text.
            Kontrolle.Tag = Lang.Length > 0 ? Lang : Kurz;
        }

        // ?-Hilfe (Hilfeknopf der Titelleiste bzw. F1): der erweiterte Text, sonst die Kurzhilfe
        private void Hilfe_angefordert(object obj, HelpEventArgs hea)
        {
            // Tag was set to a string by Hilfe for every control that carries this handler.
            string Hilfetext = (string)((Control)obj).Tag;
            if (Hilfetext.Length > 0)
                MessageBox.Show(this, Hilfetext, Text);
            // The request is marked handled even when the text is empty, so it goes no further.
            hea.Handled = true;
        }

        private void Grafikseite_anlegen(TabPage Seite)
        {
            string[,,] T = Texte.GrafikDlg_Texte;
            // Row 0 is the group caption and rows 1-3 are the three output modes.
            GroupBox Ausgabemodus = Neu(new GroupBox { Height = 100 }, Seite, 8, 8, 190, T, 0);
            for (int i = 0; i < 3; i++)
            {
                // The loop variable is shared by all iterations; each lambda needs its own copy,
                // or every button would see 3.
                int Nr = i;
                Grafikmodus_RadioButton[i] = Neu(new RadioButton(), Ausgabemodus, 10, 20 + 25 * i, 170, T, i + 1);
                Grafikmodus_RadioButton[i].CheckedChanged += (s, e) =>
                {
                    // CheckedChanged fires on the button that loses the check as well; only the
                    // newly checked one writes. Example: the third button sets both modes to 204.
                    if (!Auffrischen && Grafikmodus_RadioButton[Nr].Checked)
                        Aendern(() => CL3DGlobals.Grafikmodus = CL3DGlobals.Zellenausgabemodus = 202 + Nr);
                };
            }

            // The label and the box share text row 4. The label shows the text and the box gets
            // only the help.
            Neu(new Label(), Seite, 210, 12, 180, T, 4);
            // Minimum, Maximum and Value are set later in Grafik_zeigen from Z_d_EditMin,
            // Z_d_EditMax and the edit tables.
            Zellengroesse_NumericUpDown = Neu(new NumericUpDown { DecimalPlaces = 2 }, Seite, 210, 32, 80, T, 4);
            Zellengroesse_NumericUpDown.ValueChanged += Zellengroesse_ValueChanged;
            Variabel_CheckBox = Neu(new CheckBox(), Seite, 210, 60, 180, T, 5);
            Variabel_CheckBox.CheckedChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Aendern(() => CL3DGlobals.ZPGrvar = Variabel_CheckBox.Checked);
            };
            Kleiner1_CheckBox = Neu(new CheckBox(), Seite, 210, 84, 180, T, 6);
            Kleiner1_CheckBox.CheckedChanged += Kleiner1_CheckedChanged;
            Dezimal_CheckBox = Neu(new CheckBox(), Seite, 210, 108, 180, T, 7);
            Dezimal_CheckBox.CheckedChanged += Dezimal_CheckedChanged;

            // die neun festen Paletten und die Dateien aus Paletten_Grafikliste in der Reihenfolge,
            // in der CLIFE3D_PROCS.Aufbauen sie nach ZPal_Palettenordner gelesen hat
            Neu(new Label(), Seite, 8, 118, 190, T, 10);
            Paletten_ComboBox = Neu(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, Seite, 8, 138, 190, T, 10);
            // Rows 11-19 become list entries 0-8, the same order as the Feste array in
            // Palette_waehlen.
            for (int i = 11; i < 20; i++)
                Paletten_ComboBox.Items.Add(T[Sprache, i, 0]);
            if (CL3DGlobals.ZPal_Palettenordner != null)
            {
                // The count is taken from ZPal_Palettenordner, so the folder must still hold at
                // least that many .pal files. Entry 9+k then names ZPal_Palettenordner[k].
                FileInfo[] Paletten_Liste = new DirectoryInfo(CL3DGlobals.ProgOrdnerpfad + "\\Paletten_Grafikliste").GetFiles("*.pal");
                for (int i = 0; i < CL3DGlobals.ZPal_Palettenordner.Length; i++)
                    Paletten_ComboBox.Items.Add(Path.GetFileNameWithoutExtension(Paletten_Liste[i].Name));
            }
            Paletten_ComboBox.SelectedIndexChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Palette_waehlen(Paletten_ComboBox.SelectedIndex);
            };

            // Captions come from Grafik3D_Dlg_Texte: row 0 is the group and rows 1-5 are the
            // buttons for Raumgrafik values 0-4.
            Raumgrafik_GroupBox = Neu(new GroupBox { Height = 150 }, Seite, 8, 172, 390, Texte.Grafik3D_Dlg_Texte, 0);
            for (int i = 0; i < 5; i++)
            {
                int Nr = i;
                Raumgrafik_RadioButton[i] = Neu(new RadioButton(), Raumgrafik_GroupBox, 10, 20 + 25 * i, 300, Texte.Grafik3D_Dlg_Texte, i + 1);
                Raumgrafik_RadioButton[i].CheckedChanged += (s, e) =>
                {
                    if (!Auffrischen && Raumgrafik_RadioButton[Nr].Checked)
                        Aendern(() => CL3DGlobals.Raumgrafik = Nr);
                };
            }
        }

        private void Farbenseite_anlegen(TabPage Seite)
        {
            string[,,] T = Texte.FarbenDlg_Texte;
            GroupBox Modus = Neu(new GroupBox { Height = 75 }, Seite, 8, 8, 190, T, 0);
            Zellenalter_RadioButton = Neu(new RadioButton(), Modus, 10, 20, 170, T, 1);
            Generation_RadioButton = Neu(new RadioButton(), Modus, 10, 45, 170, T, 2);
            // Both buttons are in one group box, so checking Generation unchecks Zellenalter. This
            // single handler therefore stores 403 or 404 for either click.
            Zellenalter_RadioButton.CheckedChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Aendern(() => CL3DGlobals.Farbmodus = Zellenalter_RadioButton.Checked ? 403 : 404);
            };

            Neu(new Label(), Seite, 210, 14, 90, T, 3);
            // Farben_zeigen assigns the globals directly, and NumericUpDown throws outside
            // Minimum..Maximum. Farbanzahl must therefore stay within 1-256, and Farbwechsel
            // within 1-9999.
            Farbanzahl_NumericUpDown = Neu(new NumericUpDown { Minimum = 1, Maximum = 256 }, Seite, 300, 12, 80, T, 3);
            Farbanzahl_NumericUpDown.ValueChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Aendern(() => CL3DGlobals.Farbanzahl = (int)Farbanzahl_NumericUpDown.Value);
            };
            Neu(new Label(), Seite, 210, 44, 90, T, 4);
            Farbwechsel_NumericUpDown = Neu(new NumericUpDown { Minimum = 1, Maximum = 9999 }, Seite, 300, 42, 80, T, 4);
            Farbwechsel_NumericUpDown.ValueChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Aendern(() => CL3DGlobals.Farbwechsel = (int)Farbwechsel_NumericUpDown.Value);
            };

            WahreFarben_CheckBox = Neu(new CheckBox(), Seite, 8, 95, 300, T, 5);
            WahreFarben_CheckBox.CheckedChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Aendern(() => CL3DGlobals.Farbmischung = WahreFarben_CheckBox.Checked ? 1 : 0);
            };
            BunteFormen_CheckBox = Neu(new CheckBox(), Seite, 8, 120, 300, T, 6);
            BunteFormen_CheckBox.CheckedChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Aendern(() => CL3DGlobals.bunte_Formen = BunteFormen_CheckBox.Checked);
            };
        }

        private void Paletteseite_anlegen(TabPage Seite)
        {
            string[,,] T = Texte.PaletteDlg_Texte;
            Farbfelder_Label = Neu(new Label(), Seite, 8, 8, 390, T, 1);
            // The panel's background shows the background colour, ZPalAnwender[0], around the
            // swatches. 16 swatches 24 pixels apart end at 5+24*15+20 = 385, inside the width of
            // 392.
            Farbfelder_Panel = new Panel { Parent = Seite, Location = new Point(8, 28), Size = new Size(392, 40), BorderStyle = BorderStyle.FixedSingle };
            for (int i = 0; i < 16; i++)
            {
                // Each swatch's lambda needs its own copy of the index.
                int Nr = i;
                Farbfeld[i] = new Panel { Parent = Farbfelder_Panel, Location = new Point(5 + 24 * i, 8), Size = new Size(20, 22) };
                Farbfeld[i].Click += (s, e) => Farbfeld_Click(Nr);
            }

            Farbwert_GroupBox = Neu(new GroupBox { Height = 110 }, Seite, 8, 78, 250, T, 0);
            for (int i = 0; i < 3; i++)
            {
                Neu(new Label(), Farbwert_GroupBox, 10, 24 + 28 * i, 70, T, 12 + i);
                RGB_NumericUpDown[i] = Neu(new NumericUpDown(), Farbwert_GroupBox, 90, 22 + 28 * i, 70, T, 12 + i);
                // All three boxes share one handler, which reads all three values.
                RGB_NumericUpDown[i].ValueChanged += RGB_ValueChanged;
            }

            // The three buttons switch Palettenmodus to 1 (base colours), 2 (background) or 3
            // (palette colours).
            Grundfarben_Button = Neu(new Button(), Seite, 270, 84, 130, T, 6);
            Grundfarben_Button.Click += (s, e) => Farbmodus_waehlen(1);
            Hintergrund_Button = Neu(new Button(), Seite, 270, 118, 130, T, 10);
            Hintergrund_Button.Click += (s, e) => Farbmodus_waehlen(2);
            Palette_Button = Neu(new Button(), Seite, 270, 152, 130, T, 11);
            Palette_Button.Click += (s, e) => Farbmodus_waehlen(3);

            NurErste_CheckBox = Neu(new CheckBox(), Seite, 8, 200, 240, T, 7);
            NurErste_CheckBox.CheckedChanged += (s, e) =>
            {
                if (Auffrischen)
                    return;
                Aendern(() =>
                {
                    CL3DGlobals.eine_Grundfarbe = NurErste_CheckBox.Checked;
                    // The shades are recomputed under the thread lock so that they follow the new
                    // single-base-colour setting. Palette_zeigen then runs outside the lock.
                    Schattieren();
                });
                Palette_zeigen();
            };
            Fortlaufend_CheckBox = Neu(new CheckBox(), Seite, 8, 225, 240, T, 8);
            Fortlaufend_CheckBox.CheckedChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Aendern(() =>
                    {
                        CL3DGlobals.Grundfarben_fortlaufend = Fortlaufend_CheckBox.Checked;
                        // The increment is rebuilt from the current step widths whenever
                        // fortlaufend is switched.
                        Zuwachs_setzen();
                    });
            };
            // This box has no handler; Farbmodus_waehlen reads it to decide whether to open a
            // ColorDialog.
            Farbendialog_CheckBox = Neu(new CheckBox(), Seite, 8, 250, 240, T, 9);

            Laden_Button = Neu(new Button(), Seite, 270, 200, 130, T, 15);
            Laden_Button.Click += Laden_Click;
            Speichern_Button = Neu(new Button(), Seite, 270, 234, 130, T, 16);
            Speichern_Button.Click += (s, e) =>
            {
                bool Fehler = false;
                // Called with false for saving, whereas Laden_Click passes true.
                CL3DProcs.Pal_Datei(false, ref Fehler);
            };

            // The label was created with the field, and Palette_zeigen fills it from
            // Pal_Dateititel.
            Palette_Label.Parent = Seite;
            Palette_Label.Location = new Point(8, 285);
            Palette_Label.Size = new Size(392, 20);
        }

        private void Klanggrafikseite_anlegen(TabPage Seite)
        {
            Klanggrafik_CheckBox = new CheckBox { Parent = Seite, Location = new Point(8, 12), Width = 200, Text = "Klanggrafik" };
            Klanggrafik_CheckBox.CheckedChanged += (s, e) =>
            {
                if (Auffrischen)
                    return;
                Aendern(() => CL3DGlobals.Klanggrafik = Klanggrafik_CheckBox.Checked);
                // Redisplaying the page enables or disables Leerfeldpunkt according to the new
                // value.
                Klanggrafik_zeigen();
            };
            Leerfeldpunkt_CheckBox = new CheckBox { Parent = Seite, Location = new Point(8, 40), Width = 200, Text = "Leerfeldpunkt" };
            Leerfeldpunkt_CheckBox.CheckedChanged += (s, e) =>
            {
                if (!Auffrischen)
                    Aendern(() => CL3DGlobals.Leerfeldpunkt = Leerfeldpunkt_CheckBox.Checked);
            };
        }

#endregion ==========================  Aufbau  ===========================



#region ==========================  Auffrischen aus den Globals  ===========================

        /// <summary>
        /// Seite Grafik auffrischen, z.B. nach einem neuen Zellendurchmesser
        /// </summary>
        public void Grafik_Init(bool Anzeigen, bool Neu)
        {
            // When called from another thread, the same call is queued on the UI thread and this
            // one returns at once, so the refresh happens later and asynchronously.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Grafik_Init(Anzeigen, Neu)));
                return;
            }
            Grafik_zeigen();
        }

        /// <summary>
        /// Seite Farben auffrischen
        /// </summary>
        public void Farben_Init(bool Anzeigen, bool Neu)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Farben_Init(Anzeigen, Neu)));
                return;
            }
            Farben_zeigen();
        }

        /// <summary>
        /// Ebenendarstellung auffrischen: die Raumgrafik gilt nur für die 3D-Ansichten
        /// </summary>
        public void Ebenen_Init(bool Anzeigen, bool Neu)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Ebenen_Init(Anzeigen, Neu)));
                return;
            }
            // The 3D group is enabled only for Ebenen_Darstellung values of 4 and up.
            Raumgrafik_GroupBox.Enabled = CL3DGlobals.Ebenen_Darstellung >= 4;
        }

        /// <summary>
        /// Seite Palette auffrischen, z.B. nach fortlaufenden Grundfarben
        /// </summary>
        public void Palette_Init(bool Anzeigen, bool Neu, bool Farben)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Palette_Init(Anzeigen, Neu, Farben)));
                return;
            }
            Palette_zeigen();
        }

        private void Grafik_zeigen()
        {
            CLIFE3D_GLOBALS G = CL3DGlobals;
            Auffrischen = true;
            for (int i = 0; i < 3; i++)
                Grafikmodus_RadioButton[i].Checked = G.Grafikmodus == 202 + i;
            // angezeigt wird der Wert der Tabellenzeile, auf der Zellen_d steht
            Zellengroesse_NumericUpDown.Minimum = (decimal)G.Z_d_EditMin;
            // Minimum and Maximum are set before Value so that the new value is accepted by the
            // new bounds.
            Zellengroesse_NumericUpDown.Maximum = (decimal)G.Z_d_EditMax;
            Zellengroesse_NumericUpDown.Value = (decimal)(G.Dezimaler_Z_d ? G.EDITANZ_DEZI[G.Z_d_Dezi_Index] : G.EDITANZ_EINF[G.Z_d_Einf_Index]);
            Variabel_CheckBox.Checked = G.ZPGrvar;
            Kleiner1_CheckBox.Checked = G.ZPGrkleiner1;
            Dezimal_CheckBox.Checked = G.Dezimaler_Z_d;
            // PalettenListenIndex must be below the item count, or setting SelectedIndex throws.
            Paletten_ComboBox.SelectedIndex = G.PalettenListenIndex;
            for (int i = 0; i < 5; i++)
                Raumgrafik_RadioButton[i].Checked = G.Raumgrafik == i;
            Raumgrafik_GroupBox.Enabled = G.Ebenen_Darstellung >= 4;
            Auffrischen = false;
        }

        private void Farben_zeigen()
        {
            CLIFE3D_GLOBALS G = CL3DGlobals;
            Auffrischen = true;
            Zellenalter_RadioButton.Checked = G.Farbmodus == 403;
            Generation_RadioButton.Checked = G.Farbmodus == 404;
            Farbanzahl_NumericUpDown.Value = G.Farbanzahl;
            Farbwechsel_NumericUpDown.Value = G.Farbwechsel;
            WahreFarben_CheckBox.Checked = G.Farbmischung != 0;
            BunteFormen_CheckBox.Checked = G.bunte_Formen;
            Auffrischen = false;
        }

        private void Palette_zeigen()
        {
            CLIFE3D_GLOBALS G = CL3DGlobals;
            string[,,] T = Texte.PaletteDlg_Texte;
            Auffrischen = true;
            Farbfelder_Panel.BackColor = G.ZPalAnwender[0];
            for (int i = 0; i < 16; i++)
            {
                // In palette mode, swatch i on page p is entry 3+16*p+i; for example, page 2,
                // swatch 5 is entry 40. Otherwise swatch i is base colour 3+16*i, up to 243.
                // ZPalAnwender therefore needs at least 259 entries (up to 3+16*15+15 = 258).
                Farbfeld[i].BackColor = G.ZPalAnwender[Palettenmodus == 3 ? 3 + 16 * Palettenseite + i : 3 + 16 * i];
                // A 3D border marks the selected swatch only in modes 1 and 3.
                Farbfeld[i].BorderStyle = (Palettenmodus == 1 || Palettenmodus == 3) && i == Farbnr ? BorderStyle.Fixed3D : BorderStyle.None;
            }
            if (Palettenmodus == 3)
                Farbfelder_Label.Text = T[Sprache, 4, 0] + (16 * Palettenseite + 1) + " - " + (16 * Palettenseite + 16);
            else
                Farbfelder_Label.Text = T[Sprache, 1, 0];
            Hilfe(Farbfelder_Label, T, Palettenmodus == 3 ? 4 : 1);

            // Maps Palettenmodus to the caption row: 0→0, 1→2, 2→3, 3→5.
            int[] Nr = { 0, 2, 3, 5 };
            Farbwert_GroupBox.Text = T[Sprache, Nr[Palettenmodus], 0];
            if (Palettenmodus == 1)
                Farbwert_GroupBox.Text += Farbnr + 1;
            else if (Palettenmodus == 3)
                Farbwert_GroupBox.Text += 16 * Palettenseite + Farbnr + 1;
            Hilfe(Farbwert_GroupBox, T, Nr[Palettenmodus]);

            int[] Werte;
            // Mode 0 edits the signed RGB step widths; all other modes show the colour of the
            // entry picked by Farbindex.
            if (Palettenmodus == 0)
                Werte = new int[] { G.Farbschrw_rot, G.Farbschrw_gruen, G.Farbschrw_blau };
            else
            {
                Color Farbe = G.ZPalAnwender[Farbindex()];
                Werte = new int[] { Farbe.R, Farbe.G, Farbe.B };
            }
            for (int i = 0; i < 3; i++)
            {
                // Changing the bounds can clamp Value and raise ValueChanged; Auffrischen keeps
                // RGB_ValueChanged from acting on it.
                RGB_NumericUpDown[i].Minimum = Palettenmodus == 0 ? -17 : 0;
                RGB_NumericUpDown[i].Maximum = Palettenmodus == 0 ? 17 : 255;
                RGB_NumericUpDown[i].Value = Werte[i];
            }
            NurErste_CheckBox.Checked = G.eine_Grundfarbe;
            Fortlaufend_CheckBox.Checked = G.Grundfarben_fortlaufend;
            Palette_Label.Text = G.Pal_Dateititel.ToString();
            Auffrischen = false;
        }

        private void Klanggrafik_zeigen()
        {
            Auffrischen = true;
            Klanggrafik_CheckBox.Checked = CL3DGlobals.Klanggrafik;
            Leerfeldpunkt_CheckBox.Checked = CL3DGlobals.Leerfeldpunkt;
            // der Punkt in leeren Feldern gehört zur Klanggrafik (KLANGAUSGABE)
            Leerfeldpunkt_CheckBox.Enabled = CL3DGlobals.Klanggrafik;
            Auffrischen = false;
        }

#endregion ==========================  Auffrischen aus den Globals  ===========================



#region ==========================  Änderungen  ===========================

        // Änderung der Globals, während der Arbeitsthread wartet; danach zeichnet das Fenster neu,
        // in der Pause einmal wie nach den Rollbalken
        private void Aendern(Action Aenderung)
        {
            // The change runs between ThreadSynchroStart and ThreadSynchroEnde. The finally block
            // releases the worker thread even if the change throws.
            Color3DLIFE.ThreadSynchroStart();
            try
            {
                Aenderung();
            }
            finally
            {
                Color3DLIFE.ThreadSynchroEnde();
            }
            // Forced output is requested only after the worker thread has been released.
            CL3DGlobals.Ausgabezwang = true;
            if (Color3DLIFE.BGlobals.Pause)
            {
                Color3DLIFE.CLife3D.Rollbalken_Grafik = true;
                Color3DLIFE.BGlobals.Pause_Aussetzen = true;
            }
        }

        // erste Tabellenzeile, deren Wert nicht unter Wert liegt, wie Zellen_d_Array_Index sucht
        private static int Tabellenzeile(float[] Tabelle, float Wert)
        {
            // Returns the first index whose entry is not below Wert, clamped to the last index.
            // With {0.5, 1, 2, 4}: Wert 1.5 gives 2, Wert 10 gives 3, Wert 0.2 gives 0. An empty
            // table also gives 0.
            int i = 0;
            while (i < Tabelle.Length - 1 && Tabelle[i] < Wert)
                i++;
            return i;
        }

        // neue Zellengröße: erst die Tabellenzeile, dann lädt Zellen_d_Array_Index die Größe daraus;
        // eine gültige Neueingabe demarkiert 'variabel'
        private void Zellengroesse_ValueChanged(object obj, EventArgs ea)
        {
            if (Auffrischen)
                return;
            // The box value is converted to float to compare it with the float edit tables.
            float Wert = (float)Zellengroesse_NumericUpDown.Value;
            Aendern(() =>
            {
                CL3DGlobals.ZPGrvar = false;
                // The row is looked up in the display tables EDITANZ_*, which Grafik_zeigen also
                // shows. Dezimal_CheckedChanged uses the Z_D_* tables instead.
                if (CL3DGlobals.Dezimaler_Z_d)
                    CL3DGlobals.Z_d_Dezi_Index = Tabellenzeile(CL3DGlobals.EDITANZ_DEZI, Wert);
                else
                    CL3DGlobals.Z_d_Einf_Index = Tabellenzeile(CL3DGlobals.EDITANZ_EINF, Wert);
                CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, 0);
            });
            // Redisplaying snaps the box to the table value of the chosen row; with the table
            // above, an entry of 1.5 shows as 2.
            Grafik_zeigen();
        }

        private void Kleiner1_CheckedChanged(object obj, EventArgs ea)
        {
            if (Auffrischen)
                return;
            Aendern(() =>
            {
                CL3DGlobals.ZPGrkleiner1 = Kleiner1_CheckBox.Checked;
                // Zellen_d is recomputed from the current row once the flag has changed, and the
                // page is then redisplayed.
                CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, 0);
            });
            Grafik_zeigen();
        }

        // die andere Tabelle: ihre Zeile zum jetzigen Durchmesser, damit die Größe bleibt
        private void Dezimal_CheckedChanged(object obj, EventArgs ea)
        {
            if (Auffrischen)
                return;
            Aendern(() =>
            {
                CL3DGlobals.Dezimaler_Z_d = Dezimal_CheckBox.Checked;
                if (CL3DGlobals.Dezimaler_Z_d)
                    CL3DGlobals.Z_d_Dezi_Index = Tabellenzeile(CL3DGlobals.Z_D_DEZI, CL3DGlobals.Zellen_d);
                else
                    CL3DGlobals.Z_d_Einf_Index = Tabellenzeile(CL3DGlobals.Z_D_EINF, CL3DGlobals.Zellen_d);
                // After switching tables the diameter is reloaded from the row that was just
                // found.
                CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, 0);
            });
            Grafik_zeigen();
        }

        // Palettenliste: 0 weiß, 1 grün, 2 hellgrau, 3 schwarz, 4 selbstdefiniert, 5-8 blau, orange,
        // rot, braun, ab 9 die Paletten aus dem Ordner
        private void Palette_waehlen(int Index)
        {
            CLIFE3D_GLOBALS G = CL3DGlobals;
            // The order must match combo box items 0-8. Entry 4 is ZPalAnwender itself.
            Color[][] Feste = { G.ZPalHgrweiss, G.ZPalHgrgruen, G.ZPalHgrhellgrau, G.ZPalHgrschwarz, G.ZPalAnwender,
                                G.ZSPal1, G.ZSPal2, G.ZSPal3, G.ZSPal4 };
            Aendern(() =>
            {
                G.PalettenListenIndex = Index;
                // Entries from 9 on map to folder palettes; for example, 11 is
                // ZPal_Palettenordner[2]. The array reference is assigned without copying, so with
                // index 4 later edits of ZPalAnwender apply directly to ZellenPal.
                G.ZellenPal = Index < 9 ? Feste[Index] : G.ZPal_Palettenordner[Index - 9];
            });
        }

        // Eintrag der selbstdefinierten Palette zum gewählten Farbwert
        private int Farbindex()
        {
            // Background is entry 0. Palette colours are entries 3+16*page+Farbnr. Base colours,
            // also used for mode 0, are 3+16*Farbnr; for example, Farbnr 4 gives 67.
            if (Palettenmodus == 2)
                return 0;
            if (Palettenmodus == 3)
                return 3 + 16 * Palettenseite + Farbnr;
            return 3 + 16 * Farbnr;
        }

        private void Schattieren()
        {
            CLIFE3D_GLOBALS G = CL3DGlobals;
            // Passes the user palette with the current single-base-colour flag and the three step
            // widths.
            CL3DProcs.Schattierungen(G.ZPalAnwender, G.eine_Grundfarbe, G.Farbschrw_rot, G.Farbschrw_gruen, G.Farbschrw_blau);
        }

        // Zuwachs der fortlaufenden Grundfarben = RGB-Schrittweiten als 0x00RRGGBB (negativ modulo 256)
        private void Zuwachs_setzen()
        {
            CLIFE3D_GLOBALS G = CL3DGlobals;
            // Example: red 2, green -1, blue 17 gives 0x02 << 16 | 0xFF << 8 | 0x11 = 0x02FF11.
            G.Grundfarbenzuwachs = ((G.Farbschrw_rot & 0xff) << 16) | ((G.Farbschrw_gruen & 0xff) << 8) | (G.Farbschrw_blau & 0xff);
        }

        // Tasten Grundfarben, Hintergrund, Palette; Palette zeigt bei jedem weiteren Druck die nächsten 16
        private void Farbmodus_waehlen(int Modus)
        {
            // Pressing Palette again while already in mode 3 advances the page and wraps from 15
            // to 0. Any other press starts again at page 0.
            if (Modus == 3 && Palettenmodus == 3)
                Palettenseite = (Palettenseite + 1) % 16;
            else
                Palettenseite = 0;
            Palettenmodus = Modus;
            // Every mode change selects the first swatch.
            Farbnr = 0;
            Palette_zeigen();
            if (Farbendialog_CheckBox.Checked)
            {
                // The dialog starts with the colour of the selected entry, and only OK stores the
                // chosen colour. The second Palette_zeigen shows the result.
                using (ColorDialog Farbendialog = new ColorDialog { Color = CL3DGlobals.ZPalAnwender[Farbindex()] })
                    if (Farbendialog.ShowDialog(this) == DialogResult.OK)
                        Farbe_setzen(Farbendialog.Color);
                Palette_zeigen();
            }
        }

        // ein Farbfeld: bei den Palettefarben diese Farbe, sonst die Grundfarbe des Feldes
        private void Farbfeld_Click(int Nr)
        {
            // In mode 0 or 2 a swatch click switches to base colour editing. In mode 3 it selects
            // that entry on the current page.
            if (Palettenmodus != 3)
                Palettenmodus = 1;
            Farbnr = Nr;
            Palette_zeigen();
        }

        // Grundfarben werden neu schattiert; eine einzelne Palettefarbe und der Hintergrund bleiben,
        // wie sie eingegeben sind
        private void Farbe_setzen(Color Farbe)
        {
            Aendern(() =>
            {
                // Only R, G and B are taken, so the stored colour is always opaque.
                CL3DGlobals.ZPalAnwender[Farbindex()] = Color.FromArgb(Farbe.R, Farbe.G, Farbe.B);
                if (Palettenmodus == 1)
                    Schattieren();
            });
        }

        private void RGB_ValueChanged(object obj, EventArgs ea)
        {
            if (Auffrischen)
                return;
            // One handler serves all three boxes, so all three values are read together.
            int rot = (int)RGB_NumericUpDown[0].Value, gruen = (int)RGB_NumericUpDown[1].Value, blau = (int)RGB_NumericUpDown[2].Value;
            // In mode 0 the step widths change, so the increment and all shades are rebuilt.
            // Otherwise the edited entry is set through Farbe_setzen.
            if (Palettenmodus == 0)
                Aendern(() =>
                {
                    CL3DGlobals.Farbschrw_rot = rot;
                    CL3DGlobals.Farbschrw_gruen = gruen;
                    CL3DGlobals.Farbschrw_blau = blau;
                    Zuwachs_setzen();
                    Schattieren();
                });
            else
                Farbe_setzen(Color.FromArgb(rot, gruen, blau));
            // The redisplay shows the new swatch colours, including any new shading.
            Palette_zeigen();
        }

        // Pal_Datei liest ZPalAnwender und setzt Palette_Label; danach gilt die selbstdefinierte Palette
        private void Laden_Click(object obj, EventArgs ea)
        {
            bool Fehler = false;
            CL3DProcs.Pal_Datei(true, ref Fehler);
            // If loading fails, neither the palette choice nor the display is changed.
            if (Fehler)
                return;
            // Selects list entry 4, the user palette, so ZellenPal points at the freshly loaded
            // ZPalAnwender. Grafik_zeigen then moves the combo box to entry 4.
            Palette_waehlen(4);
            Grafik_zeigen();
            Palette_zeigen();
        }

#endregion ==========================  Änderungen  ===========================



#region ==========================  OK und Abbrechen  ===========================

        private void Merken()
        {
            for (int i = 0; i < Merkfelder.Length; i++)
                Merkwerte[i] = typeof(CLIFE3D_GLOBALS).GetField(Merkfelder[i]).GetValue(CL3DGlobals);
            // The array is cloned so that later edits of the palette do not alter the snapshot.
            ZPalAnwender_alt = (Color[])CL3DGlobals.ZPalAnwender.Clone();
            Pal_Dateiname_alt = CL3DGlobals.Pal_Dateiname.ToString();
            Pal_Dateititel_alt = CL3DGlobals.Pal_Dateititel.ToString();
        }

        // Abbrechen: der Stand beim Öffnen; die Zellengröße lädt Zellen_d_Array_Index aus der alten Zeile
        private void Zuruecksetzen()
        {
            CLIFE3D_GLOBALS G = CL3DGlobals;
            Aendern(() =>
            {
                for (int i = 0; i < Merkfelder.Length; i++)
                    typeof(CLIFE3D_GLOBALS).GetField(Merkfelder[i]).SetValue(G, Merkwerte[i]);
                // Copies into the existing array instead of replacing it, so ZellenPal still sees
                // the restored colours when it points at ZPalAnwender.
                Array.Copy(ZPalAnwender_alt, G.ZPalAnwender, ZPalAnwender_alt.Length);
                // The builders are cleared and refilled in place rather than replaced.
                G.Pal_Dateiname.Length = 0;
                G.Pal_Dateiname.Append(Pal_Dateiname_alt);
                G.Pal_Dateititel.Length = 0;
                G.Pal_Dateititel.Append(Pal_Dateititel_alt);
                CL3DProcs.Zellen_d_Array_Index(ref G.Zellen_d, 0);
            });
        }

#endregion ==========================  OK und Abbrechen  ===========================
    }
}
