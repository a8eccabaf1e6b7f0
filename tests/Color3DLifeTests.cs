/*
 * Exercises the Color 3D LIFE window on its own. Each test creates it through Starten and waits
 * until it is ready for cell input. It then enters cells, runs generations, scrolls, parses rules,
 * or closes and reopens the window, checking CL3DGlobals and BGlobals. Cells are placed with
 * Hilfen.Zellen_eingeben and counted with Hilfen.Eingegeben. One test holds the worker thread with
 * ThreadSynchroStart and calls Programm itself. Dispose clears the exception counter before
 * closing, so that closing shows no exception message.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CL3D;
using Xunit;

namespace Tests
{
    // Color 3D LIFE allein, wie CLIFE3DMAINCLASS es startet
    public class Color3DLifeTests : IDisposable
    {
        /// <summary>
        /// Set by Starten; Dispose closes it only if the test has not already done so.
        /// </summary>
        COLOR_3D_LIFE CL3D;

        public Color3DLifeTests()
        {
            Programmordner.Einrichten();
        }

        COLOR_3D_LIFE Starten()
        {
            CL3D = new COLOR_3D_LIFE();
            CL3D.Show();
            // Ready means input mode (Aktion Mauszeiger_belegen) with no pending Ausgabezwang; the
            // second argument extends the wait limit.
            Assert.True(Hilfen.Warten(() => CL3D.CL3DGlobals.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && !CL3D.CL3DGlobals.Ausgabezwang, 10000));
            return CL3D;
        }

        public void Dispose()
        {
            if (CL3D != null && !CL3D.IsDisposed) { CL3D.BGlobals.catch_Ausnahmen = 0; CL3D.Close(); CL3D.Dispose(); }
        }

        [Fact]
        public void Zellen_eingeben_und_Generationen_rechnen()
        {
            Starten();
            var g = CL3D.CL3DGlobals;
            // Regel 14 "Leben 2 - 4 - 12 Neue 3": das Muster lebt über mehrere Generationen
            g.RRIndex = 13;
            // RREingUmw parses the rule text RRAdr[13] into the masks RRLeben and RRNeue and
            // returns whether the text was valid.
            Assert.True(CL3D.CL3DProcs.RREingUmw(ref g.RRLeben, ref g.RRNeue, g.RRAdr[13].ToString()));
            // Six cells, five in a row and one below the middle, entered relative to 200, 200.
            Hilfen.Zellen_eingeben(CL3D, 200, 200, (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (2, 1));
            // Waits until both the entered count and ZellenAnz are 6.
            Assert.True(Hilfen.Warten(() => Hilfen.Eingegeben(CL3D) == 6 && g.ZellenAnz == 6), "ZellenAnz " + g.ZellenAnz);

            CL3D.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[0].PerformClick();     // Start (F3)
            // The failure message lists Generation, Aktion, Pause, konstant, ZellenAnz and GenNull
            // to show where a run stalled.
            Assert.True(Hilfen.Warten(() => g.Generation >= 2, 20000), $"G {g.Generation} A {g.Aktion} P {CL3D.BGlobals.Pause} k {g.konstant} Z {g.ZellenAnz} GN {g.GenNull}");
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);

            // Programmmenü 4: zurück in die Eingabe der Generation 0
            CL3D.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[4].PerformClick();
            Assert.True(Hilfen.Warten(() => g.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && g.Generation == 0, 10000));
        }

        // Programmmenü 3 zeigt die angezeigte Ebene der aktuellen Generation zur Eingabe; rückt die Matrix dabei die
        // Ebenen nach hinten, weil das Muster die vorderste erreicht hat, bleibt es dieselbe Ebene
        [Fact]
        public void Eingabe_in_der_angezeigten_Ebene_behaelt_die_Ebene_wenn_die_Matrix_die_Ebenen_verschiebt()
        {
            Starten();
            var g = CL3D.CL3DGlobals; var e = CL3D.CLife3D;
            g.RRIndex = 13;                   // unter Regel 14 wächst das Muster je Generation um eine Ebene nach vorn und hinten
            Assert.True(CL3D.CL3DProcs.RREingUmw(ref g.RRLeben, ref g.RRNeue, g.RRAdr[13].ToString()));
            Hilfen.Zellen_eingeben(CL3D, 200, 200, (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (2, 1));
            // Zero minimum times keep the stepping loop from waiting between steps.
            g.Mindestzeit = g.Ebenen_Mindestzeit = 0;
            CL3D.ThreadSynchroStart();        // der Test macht die Schritte des Arbeitsthreads
            // finally releases the worker even when an assertion fails, so that Dispose can still
            // close the window.
            try
            {
                CL3D.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[0].PerformClick();     // Start
                // gerechnet bis in die vorderste Ebene, die Verschiebung steht vor dem Zeichnen noch aus
                for (int i = 0; i < 5000 && e.EbE > 1; i++)
                    CL3D.Programm();
                // EbE 1 is the front layer, while the matrix still has its 30 layers because the
                // shift is still pending.
                Assert.Equal((1, 30), (e.EbE, e.MatrixEbenen));
                int Zellen = Hilfen.Eingegeben(CL3D);
                Assert.True(Zellen > 0);
                // Entry 3 asks for input in the shown layer; the next Programm call carries out
                // the pending shift, after which EbE and MatrixEbenen have grown but the entered
                // cell count is the same.
                CL3D.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[3].PerformClick();
                CL3D.Programm();
                Assert.True(e.EbE > 1 && e.MatrixEbenen > 30);
                Assert.Equal(Zellen, Hilfen.Eingegeben(CL3D));
            }
            finally { CL3D.ThreadSynchroEnde(); }
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Rollbalken_erscheinen_verschieben_die_Ansicht_verschwinden_und_erscheinen_wieder()
        {
            Starten();
            var g = CL3D.CL3DGlobals; var b = CL3D.BGlobals;
            MenuItem Programm = b.BasisHauptMenue.MenuItems[0];
            // unter Regel 14 wird das Muster größer als der Ausschnitt (der breiter ist als der Rand der Matrix, so dass
            // er immer Zellen zeigt)
            CL3D.ClientSize = new Size(420, 330);
            g.RRIndex = 13;
            Assert.True(CL3D.CL3DProcs.RREingUmw(ref g.RRLeben, ref g.RRNeue, g.RRAdr[13].ToString()));
            // Two rounds: the second checks that the bars disappear on returning to input and
            // appear again on the next run.
            for (int Runde = 0; Runde < 2; Runde++)
            {
                Assert.True(Hilfen.Warten(() => g.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && !b.VSProps.Visible && !b.HSProps.Visible, 10000));
                Hilfen.Zellen_eingeben(CL3D, 150, 100, (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (2, 1));
                Programm.MenuItems[0].PerformClick();     // Start
                // Waits, with a long limit, until the pattern has grown past the view.
                Assert.True(Hilfen.Warten(() => b.VSProps.Visible && b.HSProps.Visible, 30000), $"G {g.Generation}");
                Programm.MenuItems[0].PerformClick();     // Pause
                Assert.True(Hilfen.Warten(() => !g.Ausgabezwang));
                // Vertical range: matrix rows minus the window's rows minus 2.
                Assert.Equal(CL3D.CLife3D.MatrixZeilen - g.FensterGr.Y - 2, b.VSProps.Maximum);
                if (Runde == 0)
                {
                    // Pfeil unten und Seite links wie ein Klick auf die Rollbalken: die Ansicht folgt
                    Point Np = g.MatrAusgNp;
                    Hilfen.Aufruf(Hilfen.Feld(b.VSProps, "scroll_bar"), "SmallIncrement");
                    Hilfen.Aufruf(Hilfen.Feld(b.HSProps, "scroll_bar"), "LargeDecrement");
                    // A page step left moves by FensterGr.X but not below 3, e.g. Np.X 10 and
                    // FensterGr.X 20 give 3; the arrow down adds 1 to Y.
                    Assert.Equal(new Point(Math.Max(3, Np.X - g.FensterGr.X), Np.Y + 1), g.MatrAusgNp);
                    // MatrAusgNp and the scroll values stay in step.
                    Assert.Equal(g.MatrAusgNp, new Point(b.HSProps.Value, b.VSProps.Value));
                    Assert.True(Hilfen.Warten(() => !g.Ausgabezwang));
                    // eine Größenänderung behält Bereich und Stellung
                    CL3D.ClientSize = new Size(460, 350);
                    Assert.True(Hilfen.Warten(() => b.VSProps.Minimum == 3 && b.VSProps.Value == g.MatrAusgNp.Y && b.HSProps.Value == g.MatrAusgNp.X));
                }
                // Resume, then return to input so that the next round starts again in generation
                // 0.
                Programm.MenuItems[0].PerformClick();     // weiter
                Programm.MenuItems[4].PerformClick();     // zurück in die Eingabe
            }
            Assert.Equal(0, b.catch_Ausnahmen);
        }

        [Fact]
        public void Im_Modus_204_setzt_Ziehen_in_der_rechten_Haelfte_jede_Zelle_nur_einmal()
        {
            Starten();
            var g = CL3D.CL3DGlobals;
            CL3D.BGlobals.Pause = false;
            // Mode 204 with ClHalbe2 320 makes the right half start at x 320; the cursor starts
            // one pixel inside cell (2, 2) of that half.
            g.Grafikmodus = 204; g.ClHalbe2 = 320;
            g.CursorPos = new Point(320 + 2 * g.ZPGr + 1, 2 * g.ZPGr + 1);
            // Bewegung innerhalb derselben Zelle der rechten Hälfte: keine neue Zelle
            CL3D.CL3DProcs.Mausbewegung(new MouseEventArgs(MouseButtons.Left, 0, 320 + 2 * g.ZPGr + 3, 2 * g.ZPGr + 2, 0));
            Assert.Equal(new Point(320 + 2 * g.ZPGr + 1, 2 * g.ZPGr + 1), g.CursorPos);
            // in die Nachbarzelle: sie wird gesetzt
            CL3D.CL3DProcs.Mausbewegung(new MouseEventArgs(MouseButtons.Left, 0, 320 + 3 * g.ZPGr + 1, 2 * g.ZPGr + 2, 0));
            Assert.Equal(new Point(320 + 3 * g.ZPGr + 1, 2 * g.ZPGr + 2), g.CursorPos);
        }

        [Fact]
        public void Ueber_zeigt_den_Text_von_Color_3D_LIFE()
        {
            Starten();
            string Inhalt = null;
            Hilfen.BeiDialog(f => { Inhalt = ((zenraTra.UEBERDIALOG)f).Ueber_TextBox.Text; f.Close(); return true; });
            CL3D.BGlobals.BasisHauptMenue.MenuItems[2].MenuItems[5].PerformClick();
            // Row User_Language - 1 of CLIFE3D_TEXTE holds the current language's texts.
            Assert.StartsWith(CLIFE3D_TEXTE.ProjektTexte[CL3D.BGlobals.User_Language - 1, 1], Inhalt);
            Assert.Contains("CLR " + Environment.Version, Inhalt);
        }

        [Fact]
        public void Rechenregeln_werden_geprueft_und_umgesetzt()
        {
            // Only the constructor is needed for rule parsing; the window is never shown.
            CL3D = new COLOR_3D_LIFE();
            int Leben = 99, Neue = 99;
            Assert.True(CL3D.CL3DProcs.RREingUmw(ref Leben, ref Neue, "Leben2,3 Neue3"));
            // Bit n stands for n neighbours: 2 and 3 give 0xC, and new cells at 3 give 0x8.
            Assert.Equal(0xC, Leben); Assert.Equal(0x8, Neue);
            Assert.True(CL3D.CL3DProcs.RREingUmw(ref Leben, ref Neue, "Leben 2 - 4 Neue"));
            // A range 2 - 4 sets bits 2 to 4 (0x1C); Neue with no number gives 0.
            Assert.Equal(0x1C, Leben); Assert.Equal(0, Neue);
            Assert.False(CL3D.CL3DProcs.RREingUmw(ref Leben, ref Neue, "Neue 0"));
            // Invalid text returns false and leaves Leben as it was.
            Assert.Equal(0x1C, Leben);
            // die 25 mitgelieferten Ersatzregeln sind alle gültig
            foreach (var r in CL3D.CL3DGlobals.RRAdr) Assert.True(CL3D.CL3DProcs.RREingUmw(ref Leben, ref Neue, r.ToString()), r.ToString());
        }

        [Fact]
        public void Eigener_Block_der_Einstellungen_wird_nach_dem_Basisblock_geschrieben_und_gelesen()
        {
            Starten();
            var g = CL3D.CL3DGlobals;
            g.Schrittweite = 7; g.Farbanzahl = 48; g.Grafikmodus = 203; g.RRIndex = 4;
            CL3D.BGlobals.GrafikQualitaet = 2;
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
            CL3D.Close(); CL3D.Dispose();
            // The file is longer than 100 bytes because the 100-byte basis block comes first and
            // the program's own block follows it.
            Assert.True(new FileInfo(Application.StartupPath + "/Init_Daten/CLife3D_Daten.bin").Length > 100);

            Starten();
            g = CL3D.CL3DGlobals;
            Assert.Equal(7, g.Schrittweite); Assert.Equal(48, g.Farbanzahl); Assert.Equal(203, g.Grafikmodus); Assert.Equal(4, g.RRIndex);
            // The basis value written before the program's block is read back too.
            Assert.Equal(2, CL3D.BGlobals.GrafikQualitaet);
        }
    }
}
