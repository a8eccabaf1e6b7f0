/*
 * Builds a six-page settings dialog in code and binds each control to a field of one window's
 * CLIFE3D_GLOBALS. Edits are written straight into the globals, and the *_Init methods copy values
 * back into the controls. The handlers made by Auswahl and Zahlenfeld, and those of the rule list
 * and the display buttons, check the shared Init_laeuft flag, so filling a page from the globals
 * does not write the values back. Load sets the texts, fills the pages, snapshots the fields named
 * in Gesicherte_Felder plus the rule list and file names, and starts a one-second timer for the
 * Programm page. Changes that span several related globals, and the cancel restore, run between
 * the window's ThreadSynchroStart and ThreadSynchroEnde.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Windows.Forms;

namespace CL3D
{
    /// <summary>
    /// Dialog Ablauf (Programm, Generationen, Ebenen, Gestalten, Klang, Sounds) eines
    /// Color-3D-LIFE-Fensters. Das Theater hat nur einen; Owner ist das Fenster, dessen Globals er
    /// zeigt und ändert. Die Änderungen wirken sofort, denn der Arbeitsthread liest die Globals
    /// laufend; OK behält sie, Abbrechen stellt die Werte beim Öffnen wieder her.
    /// </summary>
    [CLSCompliant(true)]
    public class ABLAUF_DIALOG : Form
    {
        /// <summary>
        /// The owning window; the globals, the procedures, the language setting (BGlobals) and the
        /// MDI parent used for the theater totals are all reached through it.
        /// </summary>
        private COLOR_3D_LIFE Color3DLIFE;
        /// <summary>
        /// Shared with the worker thread, which reads it while the dialog writes single fields
        /// directly; multi-field updates are bracketed by ThreadSynchroStart/ThreadSynchroEnde.
        /// </summary>
        private CLIFE3D_GLOBALS CL3DGlobals;
        private CLIFE3D_PROCS CL3DProcs;
        /// <summary>
        /// Text tables indexed as [language, entry, column]; column 0 is the caption, 1 the tooltip
        /// and 2 the "?" help.
        /// </summary>
        private ABLAUF_DIALOG_TEXTE Texte = new ABLAUF_DIALOG_TEXTE();

        // während die Seiten aus den Globals gefüllt werden, schreiben die Ereignisse nicht zurück
        private bool Init_laeuft;

        // Werte beim Öffnen, für Abbrechen
        private static readonly string[] Gesicherte_Felder =
        {
            "Schrittweite", "Mindestzeit", "RRIndex", "RRLeben", "RRNeue",
            "Ebenen_Darstellung", "Ebenen_Schrittweite", "Ebenen_Mindestzeit", "nur_Konturen",
            "Gestalten", "ausRRListe", "Schrw_Zufall", "Gen0_Nachfrage", "Gen_Wechsel", "Gen_Ende",
            "Schrw_Leben", "Schrw_Neue", "ClKlangthema", "DS_Art"
        };
        /// <summary>
        /// Boxed values, one per name in Gesicherte_Felder at the same index; filled by Sichern
        /// during the first load, and Abbrechen_Click needs it filled.
        /// </summary>
        private object[] Sicherung;
        /// <summary>
        /// Kept as strings because the rules live in StringBuilders that are changed in place; a
        /// copied reference would follow those changes instead of keeping the opening text.
        /// </summary>
        private string[] Sicherung_RRAdr;
        /// <summary>
        /// Copied as strings for the same reason as the rule list.
        /// </summary>
        private string Sicherung_RRDateiname, Sicherung_RRDateititel;

        public TabControl Seiten;
        public Button OK_Button, Abbrechen_Button, Hilfe_Button;
        private ToolTip Tipps = new ToolTip();
        private HelpProvider Fragezeichenhilfe = new HelpProvider();

        // Programm
        public Button Pause_Button, Ueber_Button;
        /// <summary>
        /// Value labels; Programm_Init rewrites them on each timer tick.
        /// </summary>
        public Label EbenenProSek_Label, Ebenen_Label, Speicher_Label, Theater_Ebenen_Label, Theater_Speicher_Label;
        private Label[] Programm_Texte = new Label[7];
        private GroupBox Theater_GroupBox;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so its handler can set label texts
        /// directly.
        /// </summary>
        private Timer Anzeige_Timer = new Timer();

        // Generationen
        /// <summary>
        /// die 25 Rechenregeln der Liste (Seite Generationen)
        /// </summary>
        public ComboBox Rechenregel_ComboBox = new ComboBox();
        /// <summary>
        /// Titel der Rechenregeldatei (Seite Generationen)
        /// </summary>
        public Label RRDateiname_Label = new Label();
        /// <summary>
        /// Each ValueChanged copies the number into the global of the same name as an int.
        /// </summary>
        public NumericUpDown Schrittweite_NumericUpDown, Mindestzeit_NumericUpDown;
        public Button RRSpeichern_Button, RRLaden_Button;
        private Label[] Generationen_Texte = new Label[3];

        // Ebenen
        private GroupBox Darstellung_GroupBox;
        /// <summary>
        /// Tag holds 1 to 6, the value range of Ebenen_Darstellung.
        /// </summary>
        public RadioButton[] Darstellung_RadioButton = new RadioButton[6];
        public NumericUpDown Ebenen_Schrittweite_NumericUpDown, Ebenen_Mindestzeit_NumericUpDown;
        public CheckBox Konturen_CheckBox;
        private Label[] Ebenen_Texte = new Label[2];

        // Gestalten
        public CheckBox Gestalten_CheckBox, ausRRListe_CheckBox, Zufall_CheckBox, Nachfrage_CheckBox;
        public Button GenSpeichern_Button, GenLaden_Button;
        public NumericUpDown Leben_NumericUpDown, Neue_NumericUpDown, Wechsel_NumericUpDown, Ende_NumericUpDown;
        public Label Leben_Label, Neue_Label;
        private Label Wechsel_Label, Ende_Label;
        private GroupBox Schrittweiten_GroupBox, Generation_GroupBox;

        // Klang und Sounds
        public Button KlangLaden_Button, KlangSpeichern_Button;
        /// <summary>
        /// Tag holds the theme number 0 to 4 written to ClKlangthema.
        /// </summary>
        public RadioButton[] Klangthema_RadioButton = new RadioButton[5];


        /// <summary>
        /// Creates and places the controls only; captions, tooltips and help come later from
        /// Texte_setzen during Load, in the window's language at that time.
        /// </summary>
        public ABLAUF_DIALOG(COLOR_3D_LIFE Color3DLife)
        {
            Color3DLIFE = Color3DLife;
            CL3DGlobals = Color3DLife.CL3DGlobals;
            CL3DProcs   = Color3DLife.CL3DProcs;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            HelpButton = true;                                  // "?" der Titelleiste; F1 geht ebenso
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 370);

            // Seiten must exist before Seite() runs, because each call appends its page to
            // Seiten.TabPages.
            Seiten = new TabControl { Parent = this, Location = new Point(8, 8), Size = new Size(424, 318) };
            // The call order fixes the tab indices 0 to 5 that Texte_setzen labels with
            // Dialogtexte columns 1 to 6.
            TabPage Programm = Seite(), Generationen = Seite(), Ebenen = Seite(), Gestalten = Seite(), Klang = Seite(), Sounds = Seite();

            // Programm
            Pause_Button = Knopf(Programm, 16, 16, 130, Pause_Click);
            // Caption labels at y 60, 88 and 116 line up with the three value labels at x 200
            // below.
            for (int i = 0; i < 3; i++)
                Programm_Texte[i] = Beschriftung(Programm, 16, 60 + 28 * i);
            EbenenProSek_Label = Beschriftung(Programm, 200, 60);
            Ebenen_Label       = Beschriftung(Programm, 200, 88);
            Speicher_Label     = Beschriftung(Programm, 200, 116);
            Theater_GroupBox = new GroupBox { Parent = Programm, Location = new Point(8, 150), Size = new Size(400, 84) };
            // Only indices 5 and 6 go into the group box, at y 24 and 52.
            for (int i = 5; i < 7; i++)
                Programm_Texte[i] = Beschriftung(Theater_GroupBox, 8, 24 + 28 * (i - 5));
            Theater_Ebenen_Label   = Beschriftung(Theater_GroupBox, 192, 24);
            Theater_Speicher_Label = Beschriftung(Theater_GroupBox, 192, 52);
            Ueber_Button = Knopf(Programm, 16, 248, 130, Ueber_Click);
            // With a 1000 ms interval, the plane counter read on each tick equals planes per
            // second.
            Anzeige_Timer.Interval = 1000;
            // Programm_Init reads and zeroes Ebenen_Ausgaben, so each tick shows the count since
            // the previous tick.
            Anzeige_Timer.Tick += (s, e) => Programm_Init();

            // Generationen
            Generationen_Texte[0] = Beschriftung(Generationen, 16, 16);
            Rechenregel_ComboBox.Parent = Generationen;
            Rechenregel_ComboBox.Location = new Point(16, 38);
            Rechenregel_ComboBox.Width = 384;
            Rechenregel_ComboBox.MaxLength = 125;
            // Picking an entry from the list and typing text are handled separately: selection
            // goes to Rechenregel_gewaehlt, typed text to Rechenregel_uebernehmen.
            Rechenregel_ComboBox.SelectedIndexChanged += new EventHandler(Rechenregel_gewaehlt);
            Rechenregel_ComboBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Rechenregel_uebernehmen(); };
            // Enter followed by Leave calls Rechenregel_uebernehmen twice; the second call returns
            // early because the text now equals the stored rule.
            Rechenregel_ComboBox.Leave += (s, e) => Rechenregel_uebernehmen();
            Generationen_Texte[1] = Beschriftung(Generationen, 16, 84);
            // Zahlenfeld wraps this lambda in the Init_laeuft guard; the field range keeps the
            // value within int.
            Schrittweite_NumericUpDown = Zahlenfeld(Generationen, 200, 82, 0, 99999, (s, e) => CL3DGlobals.Schrittweite = (int)Schrittweite_NumericUpDown.Value);
            Generationen_Texte[2] = Beschriftung(Generationen, 16, 114);
            Mindestzeit_NumericUpDown = Zahlenfeld(Generationen, 200, 112, 0, 99999, (s, e) => CL3DGlobals.Mindestzeit = (int)Mindestzeit_NumericUpDown.Value);
            // The first argument of RR_Datei is false on the save button and true on the load
            // button; the Fehler result is not read here.
            RRSpeichern_Button = Knopf(Generationen, 16, 160, 110, (s, e) => { bool Fehler = false; CL3DProcs.RR_Datei(false, ref Fehler); });
            RRLaden_Button     = Knopf(Generationen, 140, 160, 110, (s, e) => { bool Fehler = false; CL3DProcs.RR_Datei(true, ref Fehler); });
            RRDateiname_Label.Parent = Generationen;
            RRDateiname_Label.Location = new Point(16, 200);
            RRDateiname_Label.AutoSize = true;

            // Ebenen
            Darstellung_GroupBox = new GroupBox { Parent = Ebenen, Location = new Point(8, 8), Size = new Size(400, 116) };
            for (int i = 0; i < 6; i++)
            {
                // Two columns by i % 2 and three rows by i / 2; for i = 3: x = 12 + 190 = 202, y =
                // 22 + 30 = 52, Tag 4.
                Darstellung_RadioButton[i] = new RadioButton { Parent = Darstellung_GroupBox, Location = new Point(12 + 190 * (i % 2), 22 + 30 * (i / 2)), Width = 180, Tag = i + 1 };
                // CheckedChanged fires for the button that loses the check as well as the one that
                // gains it; Darstellung_gewaehlt ignores the first.
                Darstellung_RadioButton[i].CheckedChanged += new EventHandler(Darstellung_gewaehlt);
            }
            Ebenen_Texte[0] = Beschriftung(Ebenen, 16, 140);
            // Besides storing the value, Ebenen_geaendert forces a redraw and refreshes a display
            // dialog owned by this window.
            Ebenen_Schrittweite_NumericUpDown = Zahlenfeld(Ebenen, 200, 138, 0, 9999, (s, e) => { CL3DGlobals.Ebenen_Schrittweite = (int)Ebenen_Schrittweite_NumericUpDown.Value; Ebenen_geaendert(); });
            Ebenen_Texte[1] = Beschriftung(Ebenen, 16, 170);
            Ebenen_Mindestzeit_NumericUpDown = Zahlenfeld(Ebenen, 200, 168, 0, 99999, (s, e) => CL3DGlobals.Ebenen_Mindestzeit = (int)Ebenen_Mindestzeit_NumericUpDown.Value);
            // "wenn die Taste gedrückt ist": ein Umschaltknopf
            Konturen_CheckBox = Auswahl(Ebenen, 16, 208, (s, e) => { CL3DGlobals.nur_Konturen = Konturen_CheckBox.Checked; Ebenen_geaendert(); });
            Konturen_CheckBox.Appearance = Appearance.Button;
            Konturen_CheckBox.Width = 160;
            Konturen_CheckBox.TextAlign = ContentAlignment.MiddleCenter;

            // Gestalten
            Gestalten_CheckBox  = Auswahl(Gestalten, 16, 12, (s, e) => CL3DGlobals.Gestalten = Gestalten_CheckBox.Checked);
            // Switching list mode changes what Leben and Neue mean, so their labels are chosen
            // again.
            ausRRListe_CheckBox = Auswahl(Gestalten, 16, 38, (s, e) => { CL3DGlobals.ausRRListe = ausRRListe_CheckBox.Checked; Gestalten_Beschriftung(); });
            GenSpeichern_Button = Knopf(Gestalten, 240, 10, 110, (s, e) => { bool Fehler = false; CL3DProcs.Gen_Datei(false, ref Fehler); });
            GenLaden_Button     = Knopf(Gestalten, 240, 40, 110, (s, e) => { bool Fehler = false; CL3DProcs.Gen_Datei(true, ref Fehler); });
            Schrittweiten_GroupBox = new GroupBox { Parent = Gestalten, Location = new Point(8, 72), Size = new Size(400, 96) };
            Leben_Label = Beschriftung(Schrittweiten_GroupBox, 12, 24);
            // Obergrenzen wie beim Einlesen der .Gen-Datei; im Listenmodus korrigiert RECHNEN auf 1 bis 25
            Leben_NumericUpDown = Zahlenfeld(Schrittweiten_GroupBox, 100, 22, 0, 0x7ffffff, (s, e) => CL3DGlobals.Schrw_Leben = (int)Leben_NumericUpDown.Value);
            Neue_Label  = Beschriftung(Schrittweiten_GroupBox, 212, 24);
            Neue_NumericUpDown  = Zahlenfeld(Schrittweiten_GroupBox, 290, 22, 0, 0x3ffffff, (s, e) => CL3DGlobals.Schrw_Neue = (int)Neue_NumericUpDown.Value);
            Zufall_CheckBox = Auswahl(Schrittweiten_GroupBox, 12, 60, (s, e) => CL3DGlobals.Schrw_Zufall = Zufall_CheckBox.Checked);
            Zufall_CheckBox.Width = 300;
            Generation_GroupBox = new GroupBox { Parent = Gestalten, Location = new Point(8, 176), Size = new Size(400, 60) };
            Wechsel_Label = Beschriftung(Generation_GroupBox, 12, 26);
            // Minimum 1 matches the rule of Gen_Wechsel; a stored 0 is shown as 1 by Zahl_setzen
            // but is not written back unless the user changes the field.
            Wechsel_NumericUpDown = Zahlenfeld(Generation_GroupBox, 100, 24, 1, 99999999, (s, e) => CL3DGlobals.Gen_Wechsel = (int)Wechsel_NumericUpDown.Value);
            Ende_Label = Beschriftung(Generation_GroupBox, 212, 26);
            Ende_NumericUpDown = Zahlenfeld(Generation_GroupBox, 290, 24, 1, 99999999, (s, e) => CL3DGlobals.Gen_Ende = (int)Ende_NumericUpDown.Value);
            Nachfrage_CheckBox = Auswahl(Gestalten, 16, 248, (s, e) => CL3DGlobals.Gen0_Nachfrage = Nachfrage_CheckBox.Checked);
            Nachfrage_CheckBox.Width = 300;

            // Klang: Klangentwurf (.Klg) laden und speichern; nach dem Laden frischt Klangdatei den Dialog selbst auf
            KlangSpeichern_Button = Knopf(Klang, 16, 16, 110, (s, e) => { bool Fehler = false; CL3DProcs.Klangdatei(false, ref Fehler); });
            KlangLaden_Button     = Knopf(Klang, 140, 16, 110, (s, e) => { bool Fehler = false; CL3DProcs.Klangdatei(true, ref Fehler); });

            // Sounds: Klangthema 0 (keine Klänge) bis 4
            for (int i = 0; i < 5; i++)
            {
                // Click, unlike CheckedChanged, is not raised when Klangthema_anzeigen sets
                // Checked in code, so showing the theme does not send it to the sound device.
                Klangthema_RadioButton[i] = new RadioButton { Parent = Sounds, Location = new Point(16, 16 + 28 * i), Text = i.ToString(), Tag = i };
                Klangthema_RadioButton[i].Click += new EventHandler(KlangthemaRadioButton_Click);
            }

            // OK only closes: the values are already in the globals.
            OK_Button        = Knopf(this, 170, 336, 80, (s, e) => Close());
            Abbrechen_Button = Knopf(this, 260, 336, 80, Abbrechen_Click);
            // The help text is entry 7 of Dialogtexte, after the title and the six tab names.
            Hilfe_Button     = Knopf(this, 350, 336, 80, (s, e) =>
                MessageBox.Show(Texte.Dialogtexte[Sprache, 7], Text, MessageBoxButtons.OK, MessageBoxIcon.Information));

            // Load passes the form as sender, so this first call also saves the snapshot and
            // starts the timer.
            Load += new EventHandler(LoadHandler);
        }


        /// <summary>
        /// User_Language counts from 1, the text tables from 0; language 1 uses row 0.
        /// </summary>
        private int Sprache
        {
            get { return Color3DLIFE.BGlobals.User_Language - 1; }
        }

        private TabPage Seite()
        {
            TabPage Neue_Seite = new TabPage();
            Seiten.TabPages.Add(Neue_Seite);
            return Neue_Seite;
        }

        private Label Beschriftung(Control Eltern, int x, int y)
        {
            return new Label { Parent = Eltern, Location = new Point(x, y), AutoSize = true };
        }

        /// <summary>
        /// Button factory; the click handler is attached without the Init_laeuft guard.
        /// </summary>
        private Button Knopf(Control Eltern, int x, int y, int Breite, EventHandler Klick)
        {
            Button Neuer_Knopf = new Button { Parent = Eltern, Location = new Point(x, y), Width = Breite };
            Neuer_Knopf.Click += Klick;
            return Neuer_Knopf;
        }

        /// <summary>
        /// CheckBox factory; the guard drops events raised while a page is being filled.
        /// </summary>
        private CheckBox Auswahl(Control Eltern, int x, int y, EventHandler Geaendert)
        {
            CheckBox Neue_Auswahl = new CheckBox { Parent = Eltern, Location = new Point(x, y), Width = 210 };
            Neue_Auswahl.CheckedChanged += (s, e) => { if (!Init_laeuft) Geaendert(s, e); };
            return Neue_Auswahl;
        }

        /// <summary>
        /// NumericUpDown factory with range, guarded handler and the Mono adjustments.
        /// </summary>
        private NumericUpDown Zahlenfeld(Control Eltern, int x, int y, decimal Min, decimal Max, EventHandler Geaendert)
        {
            NumericUpDown Feld = new NumericUpDown { Parent = Eltern, Location = new Point(x, y), Width = 100, Minimum = Min, Maximum = Max };
            Feld.ValueChanged += (s, e) => { if (!Init_laeuft) Geaendert(s, e); };
            Zahlenfeld_Mono(Feld);
            return Feld;
        }

        // Mono: hat ein neuer Wert den Text nicht geändert, hält das Feld die nächste getippte Änderung für seine
        // eigene und übernimmt die Zahl nicht; ein Text, der nicht den Wert zeigt, ist daher eine Eingabe. Value
        // nur lesen, solange keine Eingabe läuft: sonst prüft es den halb getippten Text. F1 geht an das innere
        // Eingabefeld und nicht weiter an das Zahlenfeld mit der Hilfe.
        internal static void Zahlenfeld_Mono(NumericUpDown Feld)
        {
            PropertyInfo Eingabe = typeof(UpDownBase).GetProperty("UserEdit", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo Hilfe = typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance);
            // Example with DecimalPlaces 0: Value 5 formats as "5"; if Text reads "57", UserEdit
            // is set so the next Value read parses "57".
            Feld.TextChanged += (s, e) =>
            {
                if (!(bool)Eingabe.GetValue(Feld) && Feld.Text != Feld.Value.ToString("F" + Feld.DecimalPlaces))
                    Eingabe.SetValue(Feld, true);
            };
            // The HelpProvider string is registered on Feld, so help requests from its inner
            // controls are handed to Feld's own OnHelpRequested.
            foreach (Control Teil in Feld.Controls)
                Teil.HelpRequested += (s, e) => Hilfe.Invoke(Feld, new object[] { e });
        }

        // NumericUpDown wirft außerhalb seines Bereichs
        private static void Zahl_setzen(NumericUpDown Feld, decimal Wert)
        {
            // Clamps before assigning: 120000 into a field with maximum 99999 gives 99999, 0 into
            // a field with minimum 1 gives 1.
            Feld.Value = Math.Max(Feld.Minimum, Math.Min(Feld.Maximum, Wert));
        }

        // Beschriftung (Spalte 0), Tooltip (Spalte 1) und "?"-Hilfe (Spalte 2) eines Tabelleneintrags
        private void Text_zuordnen(Control Element, string[,,] Tabelle, int Nr, bool mit_Beschriftung = true, params Control[] weitere)
        {
            if (mit_Beschriftung)
                Element.Text = Tabelle[Sprache, Nr, 0];
            foreach (Control c in new[] { Element }.Concat(weitere))
            {
                // A null tooltip is replaced by an empty string.
                Tipps.SetToolTip(c, Tabelle[Sprache, Nr, 1] ?? "");
                Fragezeichenhilfe.SetHelpString(c, Tabelle[Sprache, Nr, 2] ?? "");
                // With no help text, the "?" help is switched off for that control.
                Fragezeichenhilfe.SetShowHelp(c, !String.IsNullOrEmpty(Tabelle[Sprache, Nr, 2]));
            }
        }


        // alle Texte in der Sprache des Fensters
        private void Texte_setzen()
        {
            // The title is the table prefix followed by the window's own caption.
            int L = Sprache;
            Text = Texte.Dialogtexte[L, 0] + Color3DLIFE.Text;
            for (int i = 0; i < 6; i++)
                Seiten.TabPages[i].Text = Texte.Dialogtexte[L, i + 1];
            // Basistexte rows 0, 1 and 2 belong to OK, Abbrechen and Hilfe, in that order.
            Button[] Knoepfe = { OK_Button, Abbrechen_Button, Hilfe_Button };
            for (int i = 0; i < 3; i++)
            {
                Knoepfe[i].Text = Texte.Basistexte[L, i, 0];
                Tipps.SetToolTip(Knoepfe[i], Texte.Basistexte[L, i, 1]);
            }

            string[,,] T = Texte.ProgrammDlg_Texte;
            Text_zuordnen(Pause_Button, T, 0);
            Text_zuordnen(Programm_Texte[0], T, 1, true, EbenenProSek_Label);
            Text_zuordnen(Programm_Texte[1], T, 2, true, Ebenen_Label);
            Text_zuordnen(Programm_Texte[2], T, 3, true, Speicher_Label);
            Text_zuordnen(Theater_GroupBox, T, 4);
            Text_zuordnen(Programm_Texte[5], T, 5, true, Theater_Ebenen_Label);
            Text_zuordnen(Programm_Texte[6], T, 6, true, Theater_Speicher_Label);
            Text_zuordnen(Ueber_Button, T, 7);

            T = Texte.GenerationenDlg_Texte;
            Text_zuordnen(Generationen_Texte[0], T, 0, true, Rechenregel_ComboBox);
            Text_zuordnen(Generationen_Texte[1], T, 1, true, Schrittweite_NumericUpDown);
            Text_zuordnen(Generationen_Texte[2], T, 2, true, Mindestzeit_NumericUpDown);
            Text_zuordnen(RRSpeichern_Button, T, 3);
            Text_zuordnen(RRLaden_Button, T, 4);

            T = Texte.EbenenDlg_Texte;
            Text_zuordnen(Darstellung_GroupBox, T, 0);
            // Table rows 1 to 6 belong to the six display buttons; row 0 is the group box.
            for (int i = 0; i < 6; i++)
                Text_zuordnen(Darstellung_RadioButton[i], T, i + 1);
            Text_zuordnen(Ebenen_Texte[0], T, 7, true, Ebenen_Schrittweite_NumericUpDown);
            Text_zuordnen(Ebenen_Texte[1], T, 8, true, Ebenen_Mindestzeit_NumericUpDown);
            Text_zuordnen(Konturen_CheckBox, T, 9);

            T = Texte.GestaltenDlg_Texte;
            Text_zuordnen(Gestalten_CheckBox, T, 0);
            Text_zuordnen(ausRRListe_CheckBox, T, 1);
            Text_zuordnen(GenSpeichern_Button, T, 2);
            Text_zuordnen(GenLaden_Button, T, 3);
            // Rows 5, 6, 12 and 13 are left to Gestalten_Beschriftung, which picks a pair by mode.
            Text_zuordnen(Schrittweiten_GroupBox, T, 4);
            Text_zuordnen(Zufall_CheckBox, T, 7);
            Text_zuordnen(Generation_GroupBox, T, 8);
            Text_zuordnen(Wechsel_Label, T, 9, true, Wechsel_NumericUpDown);
            Text_zuordnen(Ende_Label, T, 10, true, Ende_NumericUpDown);
            Text_zuordnen(Nachfrage_CheckBox, T, 11);
            Gestalten_Beschriftung();

            // die Tabelle der Seite Klang ist leer: Laden und Speichern heißen wie auf der Seite Gestalten
            KlangSpeichern_Button.Text = T[L, 2, 0];
            KlangLaden_Button.Text     = T[L, 3, 0];
        }

        // im Listenmodus sind Leben und Neue die erste und letzte Regel der Liste (Start-RR, Ende-RR)
        private void Gestalten_Beschriftung()
        {
            string[,,] T = Texte.GestaltenDlg_Texte;
            // In list mode row 12 labels the Leben field, otherwise row 5; the Neue field uses row
            // 13 or 6 in the same way.
            Text_zuordnen(Leben_Label, T, CL3DGlobals.ausRRListe ? 12 : 5, true, Leben_NumericUpDown);
            Text_zuordnen(Neue_Label, T, CL3DGlobals.ausRRListe ? 13 : 6, true, Neue_NumericUpDown);
        }


        /// <summary>
        /// Laden des Dialogs, auch nach dem Einlesen einer Klangdatei (Sender null): Texte und alle
        /// Seiten aus den Globals; nur beim Öffnen werden die Werte für Abbrechen gesichert.
        /// </summary>
        public void LoadHandler(Object obj, EventArgs ea)
        {
            // Texts come first; Gestalten_Init then relabels Leben and Neue for the current mode.
            Texte_setzen();
            Programm_Init();
            Generationen_Init(true, false);
            Ebenen_Init();
            Gestalten_Init(true, false);
            Klangthema_anzeigen();
            // A null sender refreshes only, so the snapshot from opening stays in place for
            // Abbrechen and the timer is not started a second time.
            if (obj != null)
            {
                Sichern();
                Anzeige_Timer.Start();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs fcea)
        {
            // Stopped so no tick reads or zeroes the plane counter after the dialog has closed.
            Anzeige_Timer.Stop();
            base.OnFormClosed(fcea);
        }


        // Programm: Ebenen pro Sekunde (der Timer liest den Zähler jede Sekunde und setzt ihn zurück),
        // Ebenen und Speicherbedarf des Fensters und aller Color-3D-LIFE-Fenster des Theaters
        private void Programm_Init()
        {
            // Read and reset belong together: the next tick then shows only the planes counted
            // since this one.
            EbenenProSek_Label.Text = CL3DGlobals.Ebenen_Ausgaben.ToString();
            CL3DGlobals.Ebenen_Ausgaben = 0;
            Ebenen_Label.Text   = Color3DLIFE.CLife3D.MatrixEbenen.ToString();
            Speicher_Label.Text = CL3DGlobals.Matrix_Speicherbedarf.ToString("0.##") + " MB";
            int Ebenen = 0;
            float Speicher = 0;
            // Totals cover all MDI children of the parent window, or only this window when it has
            // no MDI parent.
            Form[] Fenster = Color3DLIFE.MdiParent != null ? Color3DLIFE.MdiParent.MdiChildren : new Form[] { Color3DLIFE };
            foreach (Form f in Fenster)
            {
                COLOR_3D_LIFE Programm = f as COLOR_3D_LIFE;
                // Children of other types and closed windows are skipped; e.g. two windows with 40
                // and 60 planes give 100.
                if (Programm == null || Programm.IsDisposed)
                    continue;
                Ebenen   += Programm.CLife3D.MatrixEbenen;
                Speicher += Programm.CL3DGlobals.Matrix_Speicherbedarf;
            }
            Theater_Ebenen_Label.Text   = Ebenen.ToString();
            Theater_Speicher_Label.Text = Speicher.ToString("0.##") + " MB";
        }

        // Start / Pause wie der Punkt 0 des Programmmenüs
        private void Pause_Click(Object obj, EventArgs ea)
        {
            // The menu item itself is passed as sender so the menu handler acts as if it had been
            // clicked.
            Color3DLIFE.ProgrammMenueOnClick(Color3DLIFE.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[0], EventArgs.Empty);
        }

        // über... wie der Punkt 5 des Hilfemenüs
        private void Ueber_Click(Object obj, EventArgs ea)
        {
            Color3DLIFE.HilfeMenueOnClick(Color3DLIFE.BGlobals.BasisHauptMenue.MenuItems[2].MenuItems[5], EventArgs.Empty);
        }


        /// <summary>
        /// Seite Generationen aus den Globals auffrischen; auch aus dem Arbeitsthread
        /// </summary>
        public void Generationen_Init(bool Anzeigen, bool Neu)
        {
            // A call from another thread is posted to the UI thread with BeginInvoke and returns
            // at once; the page is filled later with the globals as they are then.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool, bool>(Generationen_Init), new object[] { Anzeigen, Neu });
                return;
            }
            // The flag stops SelectedIndexChanged and ValueChanged from writing back while the
            // controls are filled; finally clears it even if filling throws.
            Init_laeuft = true;
            try
            {
                Rechenregel_ComboBox.BeginUpdate();
                Rechenregel_ComboBox.Items.Clear();
                foreach (var Regel in CL3DGlobals.RRAdr)
                    Rechenregel_ComboBox.Items.Add(Regel.ToString());
                // Setting the index after the list is rebuilt selects the current rule.
                Rechenregel_ComboBox.SelectedIndex = CL3DGlobals.RRIndex;
                Rechenregel_ComboBox.EndUpdate();
                Zahl_setzen(Schrittweite_NumericUpDown, CL3DGlobals.Schrittweite);
                Zahl_setzen(Mindestzeit_NumericUpDown, CL3DGlobals.Mindestzeit);
                RRDateiname_Label.Text = CL3DGlobals.RRDateititel.ToString();
            }
            finally { Init_laeuft = false; }
        }

        // eine Regel der Liste gewählt: sie gilt, wenn RREingUmw sie annimmt
        private void Rechenregel_gewaehlt(Object obj, EventArgs ea)
        {
            int Index = Rechenregel_ComboBox.SelectedIndex;
            // A negative index occurs while text is being typed; the current index needs no work.
            if (Init_laeuft || Index < 0 || Index == CL3DGlobals.RRIndex)
                return;
            int Leben = 0, Neue = 0;
            // RREingUmw fills Leben and Neue from the rule text and reports whether it accepted
            // it; nothing is stored when it refuses.
            if (CL3DProcs.RREingUmw(ref Leben, ref Neue, CL3DGlobals.RRAdr[Index].ToString()))
            {
                // Index and both rule fields change together, so the worker never sees the new
                // index with the old fields.
                Color3DLIFE.ThreadSynchroStart();
                CL3DGlobals.RRIndex = Index;
                CL3DGlobals.RRLeben = Leben;
                CL3DGlobals.RRNeue  = Neue;
                Color3DLIFE.ThreadSynchroEnde();
            }
            else
                Regel_abweisen();
        }

        // eingetippte Regel (Enter oder Verlassen der Box): ersetzt die gewählte Regel der Liste,
        // wenn RREingUmw sie annimmt; sonst bleiben die Globals und der alte Text
        private void Rechenregel_uebernehmen()
        {
            int Index = CL3DGlobals.RRIndex;
            string Regel = Rechenregel_ComboBox.Text;
            // Unchanged text returns here, which also covers a Leave following Enter.
            if (Init_laeuft || Regel == CL3DGlobals.RRAdr[Index].ToString())
                return;
            Color3DLIFE.ThreadSynchroStart();
            // The globals are passed by ref, so RREingUmw writes the rule fields directly while
            // the worker is held.
            bool gueltig = CL3DProcs.RREingUmw(ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue, Regel);
            if (gueltig)
            {
                // Changed in place: whoever holds this StringBuilder sees the new rule text.
                CL3DGlobals.RRAdr[Index].Length = 0;
                CL3DGlobals.RRAdr[Index].Append(Regel);
            }
            Color3DLIFE.ThreadSynchroEnde();
            if (!gueltig)
            {
                Regel_abweisen();
                return;
            }
            // The item text and the selection are updated under the guard so Rechenregel_gewaehlt
            // does not run again.
            Init_laeuft = true;
            Rechenregel_ComboBox.Items[Index] = Regel;
            Rechenregel_ComboBox.SelectedIndex = Index;
            Init_laeuft = false;
        }

        private void Regel_abweisen()
        {
            // A warning sound, then the list selection and the box text go back to the stored rule
            // under the guard.
            SystemSounds.Exclamation.Play();
            Init_laeuft = true;
            Rechenregel_ComboBox.SelectedIndex = CL3DGlobals.RRIndex;
            Rechenregel_ComboBox.Text = CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].ToString();
            Init_laeuft = false;
        }


        // Seite Ebenen aus den Globals
        private void Ebenen_Init()
        {
            Init_laeuft = true;
            try
            {
                // Clamped to 1 to 6 before the 0-based index: 0 selects the first button, 9 the
                // sixth.
                Darstellung_RadioButton[Math.Max(1, Math.Min(6, CL3DGlobals.Ebenen_Darstellung)) - 1].Checked = true;
                Zahl_setzen(Ebenen_Schrittweite_NumericUpDown, CL3DGlobals.Ebenen_Schrittweite);
                Zahl_setzen(Ebenen_Mindestzeit_NumericUpDown, CL3DGlobals.Ebenen_Mindestzeit);
                Konturen_CheckBox.Checked = CL3DGlobals.nur_Konturen;
            }
            finally { Init_laeuft = false; }
        }

        private void Darstellung_gewaehlt(Object obj, EventArgs ea)
        {
            RadioButton Knopf = (RadioButton)obj;
            // Only the newly checked button acts; the one that loses its check raises the same
            // event.
            if (Init_laeuft || !Knopf.Checked)
                return;
            // Tag holds 1 to 6, set when the buttons were created.
            CL3DGlobals.Ebenen_Darstellung = (int)Knopf.Tag;
            Ebenen_geaendert();
        }

        // das Fenster zeichnet neu; der Darstellungsdialog richtet die Raumgrafik danach aus
        private void Ebenen_geaendert()
        {
            // Forces a full redraw of the window.
            CL3DGlobals.Ausgabezwang = true;
            // Without an MDI parent of type ALMEZO_THEATER, or when the display dialog belongs to
            // another window, only the redraw flag is set.
            TheaterPrj.ALMEZO_THEATER Theater = Color3DLIFE.MdiParent as TheaterPrj.ALMEZO_THEATER;
            if (Theater != null && Theater.TheaterGlobals.CL3D_Darstellung_Dialog != null
                && Theater.TheaterGlobals.CL3D_Darstellung_Dialog.Owner == Color3DLIFE)
                Theater.TheaterGlobals.CL3D_Darstellung_Dialog.Ebenen_Init(true, false);
        }


        /// <summary>
        /// Seite Gestalten aus den Globals auffrischen; auch aus dem Arbeitsthread
        /// </summary>
        public void Gestalten_Init(bool Anzeigen, bool Neu)
        {
            // Same posting to the UI thread as in Generationen_Init.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool, bool>(Gestalten_Init), new object[] { Anzeigen, Neu });
                return;
            }
            Init_laeuft = true;
            try
            {
                Gestalten_CheckBox.Checked  = CL3DGlobals.Gestalten;
                ausRRListe_CheckBox.Checked = CL3DGlobals.ausRRListe;
                Zufall_CheckBox.Checked     = CL3DGlobals.Schrw_Zufall;
                Nachfrage_CheckBox.Checked  = CL3DGlobals.Gen0_Nachfrage;
                Zahl_setzen(Leben_NumericUpDown, CL3DGlobals.Schrw_Leben);
                Zahl_setzen(Neue_NumericUpDown, CL3DGlobals.Schrw_Neue);
                Zahl_setzen(Wechsel_NumericUpDown, CL3DGlobals.Gen_Wechsel);
                Zahl_setzen(Ende_NumericUpDown, CL3DGlobals.Gen_Ende);
                Gestalten_Beschriftung();
            }
            finally { Init_laeuft = false; }
        }


        private void Klangthema_anzeigen()
        {
            // A theme outside 0 to 4 leaves the buttons unchanged.
            if (CL3DGlobals.ClKlangthema >= 0 && CL3DGlobals.ClKlangthema <= 4)
                Klangthema_RadioButton[CL3DGlobals.ClKlangthema].Checked = true;
        }

        /// <summary>
        /// Klangthema ausgewählt, auch nach dem Einlesen einer Klangdatei (Sender null: das Thema
        /// der Globals wird nur angezeigt). Das Thema geht wie in Aufbauen an das Klanggerät und,
        /// wenn es ausgibt, wie in Klangdatei an DS_Art.
        /// </summary>
        public void KlangthemaRadioButton_Click(Object obj, EventArgs ea)
        {
            // A button click stores its theme; a null sender only shows the theme already in the
            // globals.
            RadioButton Knopf = obj as RadioButton;
            if (Knopf != null)
                CL3DGlobals.ClKlangthema = (int)Knopf.Tag;
            else
                Klangthema_anzeigen();
            DSound Klanggeraet = CL3DGlobals.DSound;
            // Without a sound device, or when DirectSound is not ready, the theme stays in the
            // globals without being sent.
            if (Klanggeraet == null || !Klanggeraet.DirectSoundOK)
                return;
            Klanggeraet.CLSKlangthema(new Rectangle(0, 0, 1000, 1000), new Point(0, 128), CL3DGlobals.ClKlangthema, true);
            // Only when the device is producing output are DS_Art set to the theme and
            // ClGrafikklangInit set to CLIFE_Allgemein (1).
            if (Klanggeraet.DS_Ausg)
            {
                CL3DGlobals.DS_Art = (byte)CL3DGlobals.ClKlangthema;
                CL3DGlobals.ClGrafikklangInit = (int)Ablauf_Klaenge.CLIFE_Allgemein;
            }
        }


        // Werte beim Öffnen sichern
        private void Sichern()
        {
            // Fields are found by name as public instance fields; all named fields are int, bool
            // or byte, so the boxed values are copies that later writes do not change.
            Sicherung = new object[Gesicherte_Felder.Length];
            for (int i = 0; i < Gesicherte_Felder.Length; i++)
                Sicherung[i] = typeof(CLIFE3D_GLOBALS).GetField(Gesicherte_Felder[i]).GetValue(CL3DGlobals);
            // Rule texts and file names are saved as strings; the StringBuilders themselves are
            // changed in place later.
            Sicherung_RRAdr = new string[CL3DGlobals.RRAdr.Length];
            for (int i = 0; i < Sicherung_RRAdr.Length; i++)
                Sicherung_RRAdr[i] = CL3DGlobals.RRAdr[i].ToString();
            Sicherung_RRDateiname  = CL3DGlobals.RRDateiname.ToString();
            Sicherung_RRDateititel = CL3DGlobals.RRDateititel.ToString();
        }

        // Abbrechen: die gesicherten Werte zurück, das Fenster zeichnet neu
        private void Abbrechen_Click(Object obj, EventArgs ea)
        {
            // The theme before the restore, to decide afterwards whether the sound device needs
            // the restored one.
            int altes_Klangthema = CL3DGlobals.ClKlangthema;
            // All restores happen in one held section, so the worker sees either the edited or the
            // opening settings, never a mix.
            Color3DLIFE.ThreadSynchroStart();
            for (int i = 0; i < Gesicherte_Felder.Length; i++)
                typeof(CLIFE3D_GLOBALS).GetField(Gesicherte_Felder[i]).SetValue(CL3DGlobals, Sicherung[i]);
            for (int i = 0; i < Sicherung_RRAdr.Length; i++)
            {
                // Restored in place so existing references to these StringBuilders see the opening
                // text again.
                CL3DGlobals.RRAdr[i].Length = 0;
                CL3DGlobals.RRAdr[i].Append(Sicherung_RRAdr[i]);
            }
            CL3DGlobals.RRDateiname.Length = 0;
            CL3DGlobals.RRDateiname.Append(Sicherung_RRDateiname);
            CL3DGlobals.RRDateititel.Length = 0;
            CL3DGlobals.RRDateititel.Append(Sicherung_RRDateititel);
            // The restored settings are redrawn in full.
            CL3DGlobals.Ausgabezwang = true;
            Color3DLIFE.ThreadSynchroEnde();
            // Runs after ThreadSynchroEnde; the null sender shows the restored theme and sends it
            // to the sound device.
            if (CL3DGlobals.ClKlangthema != altes_Klangthema)
                KlangthemaRadioButton_Click(null, EventArgs.Empty);
            // Closes without refreshing the controls, since the dialog is going away.
            Close();
        }
    }
}
