/*
 * Checks the sound output of the displayed layer by driving a Color 3D LIFE child window inside
 * the theater MDI form. Each test starts from a freshly written base settings file and enters
 * generation-0 cells through simulated mouse clicks. It then picks a sound theme on the Sounds
 * page of the sequence dialog and starts the run from the main menu. The tests watch the device's
 * listener position and playing flags, step the worker's Programm by hand while holding
 * ThreadSynchroStart/ThreadSynchroEnde, or save and reload a sound draft through the file dialog.
 * Starten must run first, because Dialog, g and Geraet all read Theater and CL3D, which it sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CL3D;
using TheaterPrj;
using Xunit;

namespace Tests
{
    // Klangausgabe der angezeigten Ebene: COLOR_3D_LIFE lässt KLANGAUSGABE nach jeder gezeichneten
    // Generation die Ebene abtasten; das Klanggerät ist der Stand-in in stubs/DirectSound.cs
    public class KlangTests : IDisposable
    {
        /// <summary>
        /// Stays null until Starten runs, so Dispose has to check it before closing.
        /// </summary>
        ALMEZO_THEATER Theater;
        COLOR_3D_LIFE CL3D;

        /// <summary>
        /// Each test runs on the shipped settings plus one base file that this constructor writes
        /// itself.
        /// </summary>
        public KlangTests()
        {
            Programmordner.Einrichten();
            foreach (string f in Directory.GetFiles(Application.StartupPath + "/Init_Daten", "CLife3D_Daten?*.bin")) File.Delete(f);
            // nur der Basisblock: Color 3D LIFE beginnt mit seinen Startwerten, ohne Klang
            var ms = new MemoryStream(); var w = new BinaryWriter(ms);
            // Five ints of 4 bytes and four bools of 1 byte give 24 bytes, and the loop then pads
            // with true bytes up to exactly 100.
            w.Write(0); w.Write(0); w.Write(50); w.Write(1); w.Write(1); w.Write(true); w.Write(true); w.Write(false); w.Write(true);
            while (ms.Length < 100) w.Write(true);
            File.WriteAllBytes(Application.StartupPath + "/Init_Daten/CLife3D_Daten.bin", ms.ToArray());
        }

        /// <summary>
        /// Waits up to 10 s for a Color 3D LIFE child that accepts mouse input, then takes the
        /// first such child and opens the sequence dialog, allowing the default 5 s for it to
        /// become visible.
        /// </summary>
        void Starten()
        {
            Theater = new ALMEZO_THEATER();
            Theater.Show();
            Assert.True(Hilfen.Warten(() => Theater.MdiChildren.OfType<COLOR_3D_LIFE>().Any(f => f.CL3DGlobals.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen), 10000));
            CL3D = Theater.MdiChildren.OfType<COLOR_3D_LIFE>().First();
            Theater.Ablauf_Dialog_oeffnen();
            Assert.True(Hilfen.Warten(() => Dialog != null && Dialog.Visible));
        }

        /// <summary>
        /// These are properties, not fields, so every read sees the current objects; Dialog stays
        /// null until the theater has opened it.
        /// </summary>
        ABLAUF_DIALOG Dialog => Theater.TheaterGlobals.CL3D_Ablauf_Dialog;
        CLIFE3D_GLOBALS g => CL3D.CL3DGlobals;
        DSound Geraet => CL3D.CL3DGlobals.DSound;

        /// <summary>
        /// The exception counters are zeroed before Close, so exceptions raised while the test is
        /// being torn down do not carry over.
        /// </summary>
        public void Dispose()
        {
            if (Theater == null || Theater.IsDisposed) return;
            Theater.TheaterGlobals.catch_Ausnahmen = 0;
            foreach (var f in Theater.MdiChildren.OfType<COLOR_3D_LIFE>()) f.BGlobals.catch_Ausnahmen = 0;
            Theater.Close(); Theater.Dispose();
        }

        /// <summary>
        /// Tab index 5 is the Sounds page, and the radio button must set DS_Art to the same number,
        /// stored as a byte.
        /// </summary>
        void Thema(int i)
        {
            Dialog.Seiten.SelectedIndex = 5;                 // Seite Sounds
            Dialog.Klangthema_RadioButton[i].PerformClick();
            Assert.Equal((byte)i, g.DS_Art);
        }

        // nur sichtbare Knöpfe lassen sich drücken: erst die Seite, dann im Dateidialog die Datei
        void Mit_Datei(Button Knopf, string Datei)
        {
            // This assumes the button sits directly on a TabPage; a button nested inside another
            // container would make the cast fail.
            Dialog.Seiten.SelectedTab = (TabPage)Knopf.Parent;
            Assert.True(Hilfen.Warten(() => Knopf.Visible));
            // The handler is registered before the click, because PerformClick blocks inside the
            // modal file dialog; the timer fills that dialog in from the message loop.
            Hilfen.BeiDialog(f => Dateidialog.Ausfuellen(f, Datei));
            Knopf.PerformClick();
        }

        /// <summary>
        /// The first entry of the first main menu starts the run.
        /// </summary>
        void Start() => CL3D.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[0].PerformClick();

        [Fact]
        public void Nach_jeder_gezeichneten_Generation_wandert_der_Zuhoerer_ueber_die_Ebene_dann_wird_weiter_gerechnet()
        {
            Starten();
            g.RRIndex = 13;                   // "Leben 2 - 4 - 12 Neue 3": das Muster lebt über mehrere Generationen
            Assert.True(CL3D.CL3DProcs.RREingUmw(ref g.RRLeben, ref g.RRNeue, g.RRAdr[13].ToString()));
            g.ClKlangtakt = 3000;             // gut 900000 Aufrufe des Arbeitsthreads je Schritt: der Test sieht jede Stellung
            Hilfen.Zellen_eingeben(CL3D, 200, 200, (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (2, 1));
            Thema(2);
            Assert.DoesNotContain(true, Geraet.Spielt);
            Start();

            Assert.True(Hilfen.Warten(() => CL3D.CLife3D.ClKlangausgabe && Geraet.Spielt[0], 20000));
            int Gen = g.Generation;
            Assert.True(Gen >= 1);
            Assert.Equal(2, Geraet.Klangthema);
            Assert.DoesNotContain(true, Geraet.Spielt.Skip(1));
            // der Zuhörer steht nacheinander auf Zellen der Ebene, die Generation bleibt
            var Positionen = new HashSet<(int, int)>();
            // Samples the listener as fast as possible while the same generation is still
            // sounding; DoEvents keeps the UI thread pumping messages so drawing and sampling can
            // advance.
            while (CL3D.CLife3D.ClKlangausgabe && g.Generation == Gen)
            {
                var p = Geraet.Zuhoererposition;
                Positionen.Add((p.X, p.Y));
                Application.DoEvents();
            }
            Assert.True(Positionen.Count >= 2, "Positionen " + Positionen.Count);
            // Positions are pixels on the cell grid, at most four cells left of or above the input
            // origin, e.g. with ZPGr 10 no coordinate is below 160.
            Assert.All(Positionen, p => Assert.True(p.Item1 % g.ZPGr == 0 && p.Item2 % g.ZPGr == 0 && p.Item1 >= 200 - 4 * g.ZPGr && p.Item2 >= 200 - 4 * g.ZPGr, p.ToString()));
            // nach der Abtastung wird weiter gerechnet, die nächste gezeichnete Generation klingt wieder
            Assert.True(Hilfen.Warten(() => g.Generation > Gen && CL3D.CLife3D.ClKlangausgabe, 20000));
            // Klangtakt counts up again once the next generation is sounding.
            Assert.True(Hilfen.Warten(() => CL3D.CLife3D.Klangtakt > 0, 5000));
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Klangthema_0_haelt_die_Abtastung_und_alle_Klaenge_an()
        {
            Starten();
            g.RRIndex = 13;
            Assert.True(CL3D.CL3DProcs.RREingUmw(ref g.RRLeben, ref g.RRNeue, g.RRAdr[13].ToString()));
            g.ClKlangtakt = 1000;
            g.ClSounds = 0b101;               // Klänge 1 und 3
            Hilfen.Zellen_eingeben(CL3D, 200, 200, (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (2, 1));
            Thema(1);
            Start();
            Assert.True(Hilfen.Warten(() => CL3D.CLife3D.ClKlangausgabe && Geraet.Spielt[0] && Geraet.Spielt[2], 20000));

            Thema(0);
            // Theme 0 must clear the sampling flag and stop both sounds that were playing, slots 0
            // and 2.
            Assert.True(Hilfen.Warten(() => !CL3D.CLife3D.ClKlangausgabe && !Geraet.Spielt.Any(s => s)));
            Assert.Equal(0, Geraet.Klangthema);
            // es wird weiter gerechnet, ohne Abtastung und ohne Klänge
            int Gen = g.Generation;
            Assert.True(Hilfen.Warten(() => g.Generation >= Gen + 3 || CL3D.CLife3D.ClKlangausgabe, 20000));
            Assert.False(CL3D.CLife3D.ClKlangausgabe);
            Assert.DoesNotContain(true, Geraet.Spielt);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        // ein 3 x 3 Feld aus zwei Eckzellen, ohne Rechnen (Schrittweite 0) und ohne Musterausgabe:
        // der Zuhörer geht über alle neun Zellen, Schritt für Schritt vom Test aus angestoßen
        [Theory]
        [InlineData(1, "00 10 20 01 11 21 02 12 22")]          // Zeilen von oben, jede von links
        [InlineData(2, "00 01 02 12 11 10 20 21 22")]          // Spalten von links, im Zickzack
        [InlineData(3, "00 10 20 21 22 12 02 01 11")]          // Spirale von außen nach innen
        [InlineData(4, "22 12 02 01 11 21 20 10 00")]          // Zeilen von unten, im Zickzack
        [InlineData(5, "22 21 20 12 11 10 02 01 00")]          // Spalten von rechts, jede von unten
        [InlineData(6, "11 01 00 10 20 21 22 12 02")]          // Spirale von innen nach außen
        public void Abtastfolge_nach_Klangmodus(int Modus, string Folge)
        {
            Starten();
            g.Schrittweite = 0;
            g.Musterausgabe = false;
            g.ClKlangmodus = Modus;
            g.ClKlangtakt = 99999;            // nach dem ersten Schritt wartet die Abtastung
            g.ClLeerfeldpos = 4;              // ein leeres Feld klingt aus der hintersten Ebene
            Hilfen.Zellen_eingeben(CL3D, 200, 200, (0, 0), (2, 2));
            Thema(1);
            Start();
            Assert.True(Hilfen.Warten(() => CL3D.CLife3D.ClKlangausgabe, 20000));

            var Schritte = new List<string>();
            // d is the cell size in pixels and x0/y0 are the cell indices of pixel 200; e.g. with
            // d 10, x0 is 20 and a listener at X 220 gives column 2.
            int d = g.ZPGr, x0 = 200 / d, y0 = 200 / d;
            var Leertiefen = new List<int>();
            Func<string> Zelle = () =>
            {
                // The column and row are joined as two digits, which only works because the field
                // is 3 x 3 and each index is 0 to 2.
                string z = (Geraet.Zuhoererposition.X / d - x0).ToString() + (Geraet.Zuhoererposition.Y / d - y0);
                if (z != "00" && z != "22") Leertiefen.Add(Geraet.Zuhoererposition.Z);
                return z;
            };
            // Holding the synchronisation keeps the worker thread from running Programm while the
            // test calls it directly.
            CL3D.ThreadSynchroStart();
            try
            {
                if (g.ClGrafikklangInit != 0)
                    CL3D.Programm();          // der erste Schritt steht noch aus
                Schritte.Add(Zelle());
                g.ClKlangtakt = 0;            // jetzt ein Schritt je Aufruf
                // The cap of 20 ends the loop even if sampling never stops; the expected sequence
                // has nine steps.
                while (CL3D.CLife3D.ClKlangausgabe && Schritte.Count < 20)
                {
                    CL3D.Programm();
                    Schritte.Add(Zelle());
                }
            }
            finally { CL3D.ThreadSynchroEnde(); }
            Assert.Equal(Folge, string.Join(" ", Schritte));
            Assert.Equal(Enumerable.Repeat(Geraet.Klangtiefe.Y, 7), Leertiefen);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Klangentwurf_speichern_und_laden_stellt_alles_wieder_her()
        {
            Starten();
            string Datei = Path.Combine(Application.StartupPath, "Klangtest.Klg");
            File.Delete(Datei);
            // der Entwurf: Regel 4 und drei Zellen der Generation 0
            g.RRIndex = 3;
            string Regel = g.RRAdr[3].ToString();
            CL3D.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[4].PerformClick();     // Generation 0 neu eingeben
            Assert.True(Hilfen.Warten(() => g.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && !g.Ausgabezwang && !g.HzGenNull));
            Hilfen.Zellen_eingeben(CL3D, 200, 200, (0, 0), (1, 0), (2, 1));
            // The three entered cells are followed by a (-1,-1,-1) entry, so the first four
            // entries also show where the list ends.
            var Koord = g.Gen_0_Koord.Take(4).Select(k => (k.X, k.Y, k.Z)).ToArray();
            int d = g.ZPGr;
            // With d 10 the expected cells are (20,20,14), (21,20,14), (22,21,14) and then the end
            // marker.
            Assert.Equal(new[] { (200 / d, 200 / d, 14), (200 / d + 1, 200 / d, 14), (200 / d + 2, 200 / d + 1, 14), (-1, -1, -1) }, Koord);
            Assert.Equal(Regel, g.Gen_0_RR.ToString());
            g.Schrw_Leben = 3; g.Schrw_Neue = 4; g.Schrw_Zufall = true; g.Gen_Wechsel = 17; g.Gen_Ende = 170; g.Gen0_Nachfrage = true; g.ausRRListe = false;
            g.Farbmodus = 403; g.Farbwechsel = 3; g.Farbanzahl = 48;
            g.Mindestzeit = 12; g.Schrittweite = 2;
            g.Ebenen_Mindestzeit = 7; g.Ebenen_Schrittweite = 2; g.Ebenen_Darstellung = 3; g.nur_Konturen = true;
            g.ClKlangmodus = 4; g.Musterausgabe = false; g.ClLeerfeldpos = 5; g.ClKlangtiefe = 9; g.ClKlangtakt = 250; g.ClSounds = 0x800005; g.ClKlangthema = 3;
            // Volumes 0, -10, … -230 give every slot a distinct value, so a value loaded into the
            // wrong slot would show up.
            for (int i = 0; i < 24; i++) g.ClSoundsLautstaerke[i] = -10 * i;

            Mit_Datei(Dialog.KlangSpeichern_Button, Datei);
            Assert.True(File.Exists(Datei));

            // alles anders, dann laden
            g.Gen_0_RR.Length = 0; g.Gen_0_RR.Append("Leben 1 Neue 1");
            g.RRAdr[3].Length = 0; g.RRAdr[3].Append("Leben 1 Neue 1");
            g.Gen_0_Koord[0].X = g.Gen_0_Koord[2].X = 1;
            g.Schrw_Leben = g.Schrw_Neue = g.Gen_Wechsel = g.Gen_Ende = 1; g.Schrw_Zufall = g.Gen0_Nachfrage = false;
            g.Farbmodus = 404; g.Farbwechsel = 1; g.Farbanzahl = 16;
            g.Mindestzeit = g.Schrittweite = g.Ebenen_Mindestzeit = g.Ebenen_Schrittweite = 1; g.Ebenen_Darstellung = 1; g.nur_Konturen = false;
            g.ClKlangmodus = 1; g.Musterausgabe = true; g.ClLeerfeldpos = 1; g.ClKlangtiefe = 1; g.ClKlangtakt = 100; g.ClSounds = 1; g.ClKlangthema = 1; g.DS_Art = 0;
            for (int i = 0; i < 24; i++) g.ClSoundsLautstaerke[i] = 0;
            g.Gestalten = false;

            Mit_Datei(Dialog.KlangLaden_Button, Datei);

            Assert.Equal(Regel, g.Gen_0_RR.ToString());
            Assert.Equal(Regel, g.RRAdr[3].ToString());
            Assert.Equal(Regel, Dialog.Rechenregel_ComboBox.Text);
            Assert.Equal(Koord, g.Gen_0_Koord.Take(4).Select(k => (k.X, k.Y, k.Z)));
            Assert.Equal((3, 4, true, 17, 170, true), (g.Schrw_Leben, g.Schrw_Neue, g.Schrw_Zufall, g.Gen_Wechsel, g.Gen_Ende, g.Gen0_Nachfrage));
            Assert.Equal((403, 3, 48), (g.Farbmodus, g.Farbwechsel, g.Farbanzahl));
            Assert.Equal((12, 2), (g.Mindestzeit, g.Schrittweite));
            Assert.Equal((7, 2, 3, true), (g.Ebenen_Mindestzeit, g.Ebenen_Schrittweite, g.Ebenen_Darstellung, g.nur_Konturen));
            Assert.Equal((4, false, 5, 9, 250, 0x800005, 3), (g.ClKlangmodus, g.Musterausgabe, g.ClLeerfeldpos, g.ClKlangtiefe, g.ClKlangtakt, g.ClSounds, g.ClKlangthema));
            Assert.Equal(Enumerable.Range(0, 24).Select(i => -10 * i), g.ClSoundsLautstaerke);
            // ein Gestaltungsablauf aus dem Entwurf, mit seinem Klangthema
            Assert.True(g.Gestalten);
            // The loaded draft's path becomes the design sequence file name.
            Assert.Equal(Datei, g.Gestaltungsablauf_Dateiname.ToString());
            Assert.Equal((byte)3, g.DS_Art);
            Assert.True(Dialog.Klangthema_RadioButton[3].Checked);
            Assert.Equal(0, CL3D.BGlobals.catch_Ausnahmen);
        }
    }
}
