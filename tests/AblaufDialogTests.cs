/*
 * Drives the run dialog ABLAUF_DIALOG of a COLOR_3D_LIFE window hosted in ALMEZO_THEATER. Each
 * test calls Oeffnen, which starts the theater, waits for its COLOR_3D_LIFE child, sets the
 * language and opens the dialog from the menu. The test then operates the controls and checks the
 * shared CLIFE3D_GLOBALS object G, the dialog's controls and the files in a work folder. File
 * dialogs are answered by a handler that Mit_Datei registers through Hilfen.BeiDialog before
 * pressing the button. Most tests end by requiring catch_Ausnahmen to be 0, and after each test
 * Dispose resets those counters and closes the theater.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CL3D;
using TheaterPrj;
using Xunit;

namespace Tests
{
    // Dialog Ablauf auf einem Color-3D-LIFE-Fenster des Theaters, geöffnet über das Theatermenü
    public class AblaufDialogTests : IDisposable
    {
        ALMEZO_THEATER Theater;
        COLOR_3D_LIFE CL3D;
        ABLAUF_DIALOG Dlg;
        CLIFE3D_GLOBALS G;
        /// <summary>
        /// Every save test deletes its file in this folder first, so the later File.Exists and
        /// content checks prove that the dialog wrote it.
        /// </summary>
        readonly string Ordner = Hilfen.Arbeitsordner("ablauftests");

        public AblaufDialogTests()
        {
            Programmordner.Einrichten();
        }

        // Theater starten, auf sein Programmfenster warten und den Dialog über Programme/Ablauf öffnen
        void Oeffnen(int Sprache = 1)
        {
            Theater = new ALMEZO_THEATER();
            Theater.Show();
            // Fails the test unless, within the limit of 10000, the active MDI child is a
            // COLOR_3D_LIFE window whose Aktion has reached Mauszeiger_belegen. Only after that
            // are CL3D and G read.
            Assert.True(Hilfen.Warten(() => Theater.ActiveMdiChild is COLOR_3D_LIFE c
                && c.CL3DGlobals.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen, 10000));
            CL3D = (COLOR_3D_LIFE)Theater.ActiveMdiChild;
            G = CL3D.CL3DGlobals;
            // The language must be set before the dialog opens: Oeffnen(2) yields English tab and
            // button texts, so the dialog picks its texts when it is created.
            CL3D.BGlobals.User_Language = Sprache;
            // The third item of the theater's first menu creates the dialog and stores it in
            // TheaterGlobals.CL3D_Ablauf_Dialog, with the CL3D window as its owner.
            Theater.Menu.MenuItems[0].MenuItems[2].PerformClick();
            Dlg = Theater.TheaterGlobals.CL3D_Ablauf_Dialog;
            Assert.NotNull(Dlg);
            Assert.Same(CL3D, Dlg.Owner);
            // The condition is never true, so Warten runs to its full limit of 200 and acts as a
            // fixed pause after opening; its result is ignored.
            Hilfen.Warten(() => false, 200);
        }

        // die Seite des Knopfs wählen (nur sichtbare Knöpfe lassen sich drücken), ihn drücken und im
        // Mono-Dateidialog die Datei eintragen
        void Mit_Datei(Button Knopf, string Pfad)
        {
            // The cast requires the button to sit directly on a TabPage.
            Dlg.Seiten.SelectedTab = (TabPage)Knopf.Parent;
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Pfad));
            Knopf.PerformClick();
        }

        public void Dispose()
        {
            // Returns early for a test that never called Oeffnen, or when the theater is already
            // gone.
            if (Theater == null || Theater.IsDisposed) return;
            // Casts every MDI child to COLOR_3D_LIFE; a child of any other type would throw here.
            foreach (Form f in Theater.MdiChildren) ((COLOR_3D_LIFE)f).BGlobals.catch_Ausnahmen = 0;
            Theater.TheaterGlobals.catch_Ausnahmen = 0;
            Theater.Close(); Theater.Dispose();
        }

        [Fact]
        public void Programm_Pause_Start_und_Anzeigen()
        {
            Oeffnen();
            // The captions are German because Oeffnen defaults to language 1.
            Assert.Equal(new[] { "Programm", "Generationen", "Ebenen", "Gestalten", "Klang", "Sounds" }, Dlg.Seiten.TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.Equal("&Pause / Start", Dlg.Pause_Button.Text);
            // in der Eingabe der Generation 0 startet der Knopf die Rechnung, danach schaltet er die Pause
            // Regel 14 "Leben 2 - 4 - 12 Neue 3": das Muster stirbt nicht aus, der Arbeitsthread kehrt nicht in die Eingabe zurück
            Assert.True(CL3D.CL3DProcs.RREingUmw(ref G.RRLeben, ref G.RRNeue, G.RRAdr[13].ToString()));
            Hilfen.Zellen_eingeben(CL3D, 200, 200, (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (2, 1));
            Assert.True(G.GenNull);
            Dlg.Pause_Button.PerformClick();
            // The first click leaves generation 0 and starts the run unpaused, the second click
            // pauses it and the third resumes it.
            Assert.False(G.GenNull || CL3D.BGlobals.Pause);
            Dlg.Pause_Button.PerformClick();
            Assert.True(CL3D.BGlobals.Pause);
            Dlg.Pause_Button.PerformClick();
            Assert.False(CL3D.BGlobals.Pause);
            Assert.Equal(CL3D.CLife3D.MatrixEbenen.ToString(), Dlg.Ebenen_Label.Text);
            Assert.Equal(CL3D.CLife3D.MatrixEbenen.ToString(), Dlg.Theater_Ebenen_Label.Text);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }
    
        [Fact]
        public void Generationen_Regel_waehlen_eintippen_abweisen_Schrittweite_Mindestzeit()
        {
            Oeffnen();
            var Box = Dlg.Rechenregel_ComboBox;
            // The list holds 25 rules; the Listenmodus test uses the same range of 1 to 25.
            Assert.Equal(25, Box.Items.Count);
            Box.SelectedIndex = 2;                                  // "Leben2,3 Neue3"
            // Each surviving or birth neighbour count n sets bit n. "Leben2,3" gives 4 + 8 = 0xC,
            // and "Neue3" gives 8. Likewise, "Leben 3-4 Neue 3,4" below gives 8 + 16 = 0x18 for
            // both.
            Assert.Equal(2, G.RRIndex); Assert.Equal(0xC, G.RRLeben); Assert.Equal(0x8, G.RRNeue);
            Box.Text = "Leben 3-4 Neue 3,4";
            // Applies the typed text, replacing rule 2 both in G.RRAdr and in the list item.
            Hilfen.Aufruf(Dlg, "Rechenregel_uebernehmen");
            Assert.Equal("Leben 3-4 Neue 3,4", G.RRAdr[2].ToString()); Assert.Equal("Leben 3-4 Neue 3,4", Box.Items[2]);
            Assert.Equal(0x18, G.RRLeben); Assert.Equal(0x18, G.RRNeue);
            Box.Text = "Neue 0";                                    // abgewiesen: Globals und Text bleiben
            Hilfen.Aufruf(Dlg, "Rechenregel_uebernehmen");
            Assert.Equal(0x18, G.RRLeben); Assert.Equal("Leben 3-4 Neue 3,4", G.RRAdr[2].ToString()); Assert.Equal("Leben 3-4 Neue 3,4", Box.Text);
            // These fields write into G at once, without OK.
            Dlg.Schrittweite_NumericUpDown.Value = 5; Dlg.Mindestzeit_NumericUpDown.Value = 50;
            Assert.Equal(5, G.Schrittweite); Assert.Equal(50, G.Mindestzeit);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Zahlenfeld_uebernimmt_jede_getippte_Zahl_und_F1_zeigt_seine_Hilfe()
        {
            Oeffnen();
            Dlg.Seiten.SelectedIndex = 1;                                   // Generationen
            var Feld = Dlg.Mindestzeit_NumericUpDown;
            // Typing goes to the TextBox inside the NumericUpDown, so the test reaches that box
            // directly.
            var Eingabe = Feld.Controls.OfType<TextBox>().Single();
            // in das Feld, Zahl tippen, Tab: dreimal hintereinander, beim ersten (Text vom Programm) vorher alles löschen
            foreach (int Wert in new[] { 42, 120, 7 })
            {
                Eingabe.Focus();
                Eingabe.SelectAll();
                if (Wert == 42)
                {
                    // With all text selected, the backspace character clears the field; the empty
                    // Text proves this before 42 is typed.
                    Hilfen.Aufruf(Eingabe, "WndProc", Message.Create(Eingabe.Handle, 0x0102, (IntPtr)8, IntPtr.Zero));              // BackSpace
                    Assert.Equal("", Feld.Text);
                }
                foreach (char Zeichen in Wert.ToString())
                    Hilfen.Aufruf(Eingabe, "WndProc", Message.Create(Eingabe.Handle, 0x0102, (IntPtr)Zeichen, IntPtr.Zero));     // WM_CHAR
                var Tab = Message.Create(Eingabe.Handle, 0x0100, (IntPtr)Keys.Tab, IntPtr.Zero);                                    // WM_KEYDOWN
                // Tab moving focus out of the field is what commits the typed number.
                // PreProcessMessage returns true when the key was handled.
                Assert.True(Eingabe.PreProcessMessage(ref Tab));
                // Waits until G.Mindestzeit holds the typed value; on failure, the message shows
                // both that value and the field text.
                Assert.True(Hilfen.Warten(() => G.Mindestzeit == Wert), $"Mindestzeit {G.Mindestzeit}, Feld {Feld.Text}");
                Assert.Equal(Wert.ToString(), Feld.Text);
            }
            // F1 gibt Mono dem inneren Eingabefeld
            Hilfen.Aufruf(Eingabe, "OnHelpRequested", new HelpEventArgs(System.Drawing.Point.Empty));
            // Reads the window that the dialog's Fragezeichenhilfe shows, through its private
            // field "tooltip". It must show the German row 0 text of GenerationenDlg_Texte at [0,
            // 2, 2].
            var Hilfefenster = (Control)Hilfen.Feld(Hilfen.Feld(Dlg, "Fragezeichenhilfe"), "tooltip");
            Assert.Equal(new ABLAUF_DIALOG_TEXTE().GenerationenDlg_Texte[0, 2, 2], Hilfefenster.Text);
            Assert.True(Hilfefenster.Visible);
        }

        [Fact]
        public void Regelliste_RR_speichern_und_laden()
        {
            Oeffnen();
            string Datei = Path.Combine(Ordner, "liste.RR");
            File.Delete(Datei);
            string Erste = G.RRAdr[0].ToString();
            Mit_Datei(Dlg.RRSpeichern_Button, Datei);
            Assert.True(File.Exists(Datei));
            // The label shows only the file name, not the full path.
            Assert.Equal("liste.RR", Dlg.RRDateiname_Label.Text);
            Dlg.Rechenregel_ComboBox.SelectedIndex = 0;
            Dlg.Rechenregel_ComboBox.Text = "Leben1 Neue1";
            Hilfen.Aufruf(Dlg, "Rechenregel_uebernehmen");
            Assert.Equal("Leben1 Neue1", G.RRAdr[0].ToString());
            Mit_Datei(Dlg.RRLaden_Button, Datei);
            Assert.Equal(Erste, G.RRAdr[0].ToString());
            // The combo box item is refreshed after the load, so the test waits for it.
            Assert.True(Hilfen.Warten(() => (string)Dlg.Rechenregel_ComboBox.Items[0] == Erste));
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Ebenen_Darstellung_Schrittweite_Mindestzeit_Konturen_zeichnen_neu()
        {
            Oeffnen();
            // The value is the button index plus one: button 3 gives 4, button 5 gives 6, and
            // button 2 gives 3 later on.
            Dlg.Darstellung_RadioButton[3].PerformClick();
            Assert.Equal(4, G.Ebenen_Darstellung);
            // A false Ausgabezwang shows that the window has redrawn after the change.
            Assert.True(Hilfen.Warten(() => !G.Ausgabezwang));     // das Fenster hat neu gezeichnet
            Dlg.Darstellung_RadioButton[5].PerformClick();
            Assert.Equal(6, G.Ebenen_Darstellung);
            Dlg.Ebenen_Schrittweite_NumericUpDown.Value = 3; Dlg.Ebenen_Mindestzeit_NumericUpDown.Value = 20;
            Dlg.Konturen_CheckBox.Checked = true;
            Assert.Equal(3, G.Ebenen_Schrittweite); Assert.Equal(20, G.Ebenen_Mindestzeit); Assert.True(G.nur_Konturen);
            Assert.True(Hilfen.Warten(() => !G.Ausgabezwang));
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Gestalten_einstellen_und_Gen_Datei_speichern_und_laden()
        {
            Oeffnen();
            G.Gen_0_RR.Append("Leben2,3 Neue3");                    // sonst beim Verlassen der Eingabe gesetzt
            Dlg.Gestalten_CheckBox.Checked = true; Dlg.Zufall_CheckBox.Checked = true; Dlg.Nachfrage_CheckBox.Checked = true;
            Dlg.Leben_NumericUpDown.Value = 3; Dlg.Neue_NumericUpDown.Value = 4; Dlg.Wechsel_NumericUpDown.Value = 50; Dlg.Ende_NumericUpDown.Value = 200;
            Assert.True(G.Gestalten && G.Schrw_Zufall && G.Gen0_Nachfrage);
            Assert.Equal(new[] { 3, 4, 50, 200 }, new[] { G.Schrw_Leben, G.Schrw_Neue, G.Gen_Wechsel, G.Gen_Ende });
            string Datei = Path.Combine(Ordner, "entwurf.Gen");
            File.Delete(Datei);
            Mit_Datei(Dlg.GenSpeichern_Button, Datei);
            Assert.Contains("Wechsel=50", File.ReadAllText(Datei));

            // These values differ from the saved ones, so the load below must restore both G and
            // the controls.
            Dlg.Gestalten_CheckBox.Checked = false; Dlg.Nachfrage_CheckBox.Checked = false; Dlg.Leben_NumericUpDown.Value = 1; Dlg.Wechsel_NumericUpDown.Value = 10;
            Assert.False(G.Gestalten); Assert.Equal(10, G.Gen_Wechsel);
            Mit_Datei(Dlg.GenLaden_Button, Datei);
            Assert.True(G.Gestalten && G.Gen0_Nachfrage); Assert.Equal(3, G.Schrw_Leben); Assert.Equal(50, G.Gen_Wechsel);
            Assert.True(Dlg.Gestalten_CheckBox.Checked && Dlg.Nachfrage_CheckBox.Checked);
            Assert.Equal(3, Dlg.Leben_NumericUpDown.Value); Assert.Equal(50, Dlg.Wechsel_NumericUpDown.Value);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Listenmodus_Start_und_Ende_RR_werden_von_RECHNEN_korrigiert_und_angezeigt()
        {
            Oeffnen();
            CL3D.BGlobals.Pause = true;
            Dlg.ausRRListe_CheckBox.Checked = true;
            Assert.True(G.ausRRListe);
            Assert.Equal("Start-RR", Dlg.Leben_Label.Text); Assert.Equal("Ende-RR", Dlg.Neue_Label.Text);
            Dlg.Leben_NumericUpDown.Value = 30; Dlg.Neue_NumericUpDown.Value = 0;      // außerhalb 1 bis 25
            // der Regelwechsel läuft im Arbeitsthread: er korrigiert und frischt den Dialog auf
            Task.Run(() => Hilfen.Aufruf(CL3D.CLife3D, "RRvonListe")).Wait();
            // Out-of-range values are not clamped to the nearest bound: 30 becomes 1 and 0 becomes
            // 25.
            Assert.Equal(1, G.Schrw_Leben); Assert.Equal(25, G.Schrw_Neue);
            Assert.True(Hilfen.Warten(() => Dlg.Leben_NumericUpDown.Value == 1 && Dlg.Neue_NumericUpDown.Value == 25
                                          && Dlg.Rechenregel_ComboBox.SelectedIndex == G.RRIndex));
            Dlg.ausRRListe_CheckBox.Checked = false;
            // Unchecking list mode restores the normal label text.
            Assert.Equal("Leben", Dlg.Leben_Label.Text);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Texte_Hilfe_Abbrechen_verwirft_OK_behaelt()
        {
            Oeffnen(2);
            var T = new ABLAUF_DIALOG_TEXTE();
            Assert.Equal("Program", Dlg.Seiten.TabPages[0].Text);
            Assert.Equal("Cancel", Dlg.Abbrechen_Button.Text);
            // Row 1 of the text tables is English, matching Oeffnen(2).
            Assert.Equal(T.ProgrammDlg_Texte[1, 0, 1], ((ToolTip)Hilfen.Feld(Dlg, "Tipps")).GetToolTip(Dlg.Pause_Button));
            Assert.Equal(T.GenerationenDlg_Texte[1, 0, 2], ((HelpProvider)Hilfen.Feld(Dlg, "Fragezeichenhilfe")).GetHelpString(Dlg.Rechenregel_ComboBox));
            string Titel = null;
            // The handler records the title of the help window that the button opens, then closes
            // it.
            Hilfen.BeiDialog(f => { Titel = f.Text; f.Close(); return true; });
            Dlg.Hilfe_Button.PerformClick();
            Assert.NotNull(Titel);
            Assert.Equal(Dlg.Text, Titel);

            int Schrittweite = G.Schrittweite;
            Dlg.Schrittweite_NumericUpDown.Value = Schrittweite + 4; Dlg.Darstellung_RadioButton[2].PerformClick();
            Assert.Equal(3, G.Ebenen_Darstellung);
            Dlg.Abbrechen_Button.PerformClick();
            // Cancel restores both changes: Schrittweite returns to its old value, and
            // Ebenen_Darstellung returns from 3 to 1. Closing also clears CL3D_Ablauf_Dialog.
            Assert.Equal(Schrittweite, G.Schrittweite); Assert.Equal(1, G.Ebenen_Darstellung);
            Assert.Null(Theater.TheaterGlobals.CL3D_Ablauf_Dialog);

            // The dialog is opened again through the menu, since Cancel cleared the stored one.
            Theater.Menu.MenuItems[0].MenuItems[2].PerformClick();
            Dlg = Theater.TheaterGlobals.CL3D_Ablauf_Dialog;
            Dlg.Schrittweite_NumericUpDown.Value = Schrittweite + 4;
            Dlg.OK_Button.PerformClick();
            Assert.Equal(Schrittweite + 4, G.Schrittweite);
            Assert.Null(Theater.TheaterGlobals.CL3D_Ablauf_Dialog);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Klangthema_waehlen_und_Klg_Datei_speichern_und_laden()
        {
            Oeffnen();
            G.Gen_0_RR.Append("Leben2,3 Neue3");
            // Unlike the display buttons, here the index equals the value: button 3 gives 3.
            Dlg.Klangthema_RadioButton[3].PerformClick();
            Assert.Equal(3, G.ClKlangthema);
            // Schrittweite is also stored in the .Klg file, as its restore to 4 after loading
            // shows.
            Dlg.Schrittweite_NumericUpDown.Value = 4;
            string Datei = Path.Combine(Ordner, "klang.Klg");
            File.Delete(Datei);
            Mit_Datei(Dlg.KlangSpeichern_Button, Datei);
            Assert.Contains("Klangthema=3", File.ReadAllText(Datei));

            Dlg.Klangthema_RadioButton[0].PerformClick();
            Dlg.Schrittweite_NumericUpDown.Value = 9;
            Assert.Equal(0, G.ClKlangthema);
            // nach dem Laden ruft Klangdatei LoadHandler und KlangthemaRadioButton_Click selbst
            Mit_Datei(Dlg.KlangLaden_Button, Datei);
            Assert.Equal(3, G.ClKlangthema); Assert.Equal(4, G.Schrittweite);
            Assert.True(Dlg.Klangthema_RadioButton[3].Checked);
            Assert.Equal(4, Dlg.Schrittweite_NumericUpDown.Value);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }
    }
}
