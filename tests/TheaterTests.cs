/*
 * These xUnit tests start the MDI theater form and wait until its first COLOR_3D_LIFE window is
 * ready. They then drive menus through PerformClick and PerformSelect and check window numbering,
 * settings files, saved layout, status bar and language, the merged menu bar, dialog ownership and
 * the rule for the configuration folder. Every test calls Starten first, and Dispose closes
 * whatever theater is still open. Before any click that shows a message, a test hands
 * Hilfen.BeiDialog a handler that closes the form it receives.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CL3D;
using TheaterPrj;
using Xunit;

namespace Tests
{
    // Das Theater wie THEATERMAINCLASS es startet, mit seinen Color-3D-LIFE-Fenstern
    public class TheaterTests : IDisposable
    {
        /// <summary>
        /// Stays null until Starten runs, so Dispose can skip a test that never started the
        /// theater.
        /// </summary>
        ALMEZO_THEATER Theater;

        public TheaterTests()
        {
            // xUnit builds a new instance for each test, so every test runs
            // Programmordner.Einrichten before doing anything else.
            Programmordner.Einrichten();
        }

        /// <summary>
        /// Evaluated again on each access and without disposed children, so counts after a Close
        /// reflect only live windows.
        /// </summary>
        COLOR_3D_LIFE[] Fenster => Theater.MdiChildren.OfType<COLOR_3D_LIFE>().Where(f => !f.IsDisposed).ToArray();

        void Starten()
        {
            Theater = new ALMEZO_THEATER();
            Theater.Show();
            // Waits, with a timeout argument of 10000, for exactly one window whose Aktion equals
            // Mauszeiger_belegen before any menu is touched.
            Assert.True(Hilfen.Warten(() => Fenster.Length == 1 && Fenster[0].CL3DGlobals.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen, 10000));
        }

        public void Dispose()
        {
            // Runs twice in the restart test, once explicitly and once from xUnit, and this guard
            // makes the second call return early.
            if (Theater == null || Theater.IsDisposed) return;
            // Zeroes the exception counters of the theater and of every live window before
            // closing.
            Theater.TheaterGlobals.catch_Ausnahmen = 0;
            foreach (var f in Fenster) f.BGlobals.catch_Ausnahmen = 0;
            Theater.Close(); Theater.Dispose();
        }

        /// <summary>
        /// i picks a top-level menu of the theater's own HauptMenue and j an item in it, so
        /// Menue(0,0) is the item that opens another window.
        /// </summary>
        MenuItem Menue(int i, int j) => Theater.TheaterGlobals.HauptMenue.MenuItems[i].MenuItems[j];

        // was die Menüleiste des Theaters zeigt
        MainMenu Menueleiste() => (MainMenu)typeof(Form).GetProperty("ActiveMenu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Theater);

        [Fact]
        public void Start_oeffnet_ein_Fenster_weitere_bekommen_eigene_Nummer_und_Einstellungsdatei()
        {
            Starten();
            Assert.True(Theater.IsMdiContainer);
            Assert.Equal(1, Fenster[0].BGlobals.ProgrammNr);
            Assert.StartsWith("1. ", Fenster[0].Text);
            // neue Fenster haben noch keine eigene Einstellungsdatei: Meldung 1 bestätigen
            for (int i = 0; i < 2; i++) { Hilfen.BeiDialog(f => { f.Close(); return true; }); Menue(0, 0).PerformClick(); }
            // Two clicks, each preceded by a dialog handler, give three windows in total.
            Assert.True(Hilfen.Warten(() => Fenster.Length == 3));
            // Sorted because the order of MdiChildren is not relied on.
            Assert.Equal(new[] { 1, 2, 3 }, Fenster.Select(f => f.BGlobals.ProgrammNr).OrderBy(n => n));
            Assert.Contains(Fenster, f => f.Text.StartsWith("3. "));
            var zwei = Fenster.First(f => f.BGlobals.ProgrammNr == 2);
            zwei.Close();
            // The number in the file name matches the ProgrammNr of the window that was closed.
            Assert.True(File.Exists(Application.StartupPath + "/Init_Daten/CLife3D_Daten2.bin"));
            Assert.Equal(0, Theater.TheaterGlobals.catch_Ausnahmen + Fenster.Sum(f => f.BGlobals.catch_Ausnahmen));
        }

        [Fact]
        public void Anordnung_Statusleiste_und_Sprache_bleiben_ueber_den_Neustart()
        {
            Starten();
            Menue(1, 2).PerformClick();                 // vertikal nebeneinander
            Assert.Equal((int)MdiLayout.TileVertical, Theater.TheaterGlobals.Formen_Anordnung);
            Menue(1, 4).PerformClick();                 // Statusleiste aus
            Assert.False(Theater.TheaterGlobals.StBar.Visible);
            // Before the language switch, the first top-level entry still carries the German text.
            Assert.Equal("&Programme", Menueleiste().MenuItems[0].Text);
            Menue(2, 0).MenuItems[1].PerformClick();    // English
            Assert.Equal(2, Theater.TheaterGlobals.User_Language);
            Assert.Equal(2, Fenster[0].BGlobals.User_Language);
            // die Menüleiste mit dem aktiven Fenster (unter Mono eine beim Aktivieren zusammengeführte Kopie) folgt
            Assert.Equal(Theater.TheaterGlobals.HauptMenue.MenuItems[0].Text, Menueleiste().MenuItems[0].Text);
            // Index 3 of the bar holds the first menu of the window's BasisHauptMenue, so the
            // theater's own menus come first.
            Assert.Equal(Fenster[0].BGlobals.BasisHauptMenue.MenuItems[0].Text, Menueleiste().MenuItems[3].Text);
            // Closes the first theater so that the second Starten reads back the saved layout,
            // status bar and language.
            Dispose();

            Starten();
            Assert.Equal((int)MdiLayout.TileVertical, Theater.TheaterGlobals.Formen_Anordnung);
            Assert.False(Theater.TheaterGlobals.StBarAnzeige);
            Assert.Equal(2, Theater.TheaterGlobals.User_Language);
            Assert.Equal(2, Fenster[0].BGlobals.User_Language);
            // Turns the status bar back on, picks the layout at item 0 and language item 0,
            // because these settings outlast a restart.
            Menue(1, 4).PerformClick(); Menue(1, 0).PerformClick(); Menue(2, 0).MenuItems[0].PerformClick();
        }

        [Fact]
        public void Menues_des_Fensters_in_der_Menueleiste_des_Theaters_oeffnen_und_wirken_auf_das_Fenster()
        {
            Starten();
            // The text tables are indexed from zero, so English (2) reads row 1.
            var f = Fenster[0]; int Sprache = f.BGlobals.User_Language - 1;
            // Theatermenüs, dann die des Fensters: Öffnen mit Maus oder Tastatur wählt den Punkt aus
            MenuItem Programm = Menueleiste().MenuItems[3], Hilfe = Menueleiste().MenuItems[5];
            Programm.PerformSelect();
            // Selecting a menu writes that entry's text at index 1 into panel 0 of the window's
            // status bar.
            Assert.Equal(zenraTra.BASIS_MENUE_TEXTE.HauptMenueTexte[Sprache, 0, 1], f.BGlobals.StBar.Panels[0].Text);
            Hilfe.PerformSelect();
            Assert.Equal(zenraTra.BASIS_MENUE_TEXTE.HauptMenueTexte[Sprache, 2, 1], f.BGlobals.StBar.Panels[0].Text);
            Programm.MenuItems[0].PerformSelect();
            Assert.Equal(CLIFE3D_MENUE_TEXTE.ProgrammMenueTexte[Sprache, 0, 1], f.BGlobals.StBar.Panels[0].Text);
            // Index 4 is the window's own menu, so the click switches off only that window's
            // status bar.
            Menueleiste().MenuItems[4].MenuItems[5].PerformClick();      // Ansicht > Statusleiste des Fensters aus
            Assert.False(f.BGlobals.StBarAnzeige);
            Assert.False(f.BGlobals.StBar.Visible);
            Assert.Equal(0, Theater.TheaterGlobals.catch_Ausnahmen + f.BGlobals.catch_Ausnahmen);
        }

        [Fact]
        public void Offene_Dialoge_folgen_dem_Fenster_das_ein_Klick_aktiviert()
        {
            Starten();
            Hilfen.BeiDialog(f => { f.Close(); return true; });      // Meldung 1: Fenster 2 hat noch keine Einstellungsdatei
            Menue(0, 0).PerformClick();
            Assert.True(Hilfen.Warten(() => Fenster.Length == 2));
            var Eins = Fenster.Single(f => f.BGlobals.ProgrammNr == 1);
            // The newly opened window becomes the active child.
            Assert.Equal(2, ((COLOR_3D_LIFE)Theater.ActiveMdiChild).BGlobals.ProgrammNr);
            Menue(0, 3).PerformClick();                               // Darstellung für Fenster 2
            // ein Klick auf Fenster 1 aktiviert es im MDI-Bereich, ohne Form.Activate
            Hilfen.Aufruf(Theater.Controls.OfType<MdiClient>().Single(), "ActivateChild", Eins);
            Assert.Same(Eins, Theater.ActiveMdiChild);
            var Dialog = Theater.TheaterGlobals.CL3D_Darstellung_Dialog;
            Assert.Same(Eins, Dialog.Owner);
            // The dialog's title ends with the title of the window that now owns it.
            Assert.EndsWith(Eins.Text, Dialog.Text);
            Assert.Equal(0, Theater.TheaterGlobals.catch_Ausnahmen + Fenster.Sum(f => f.BGlobals.catch_Ausnahmen));
        }

        [Fact]
        public void Konfigurationsordner_muss_unter_dem_Programmordner_liegen()
        {
            Starten();
            Hilfen.BeiDialog(f => { f.Close(); return true; });      // Meldung 6
            // A folder outside the program folder is refused, and that refusal raises message 6,
            // which the handler above closes.
            Assert.False(Theater.Konfig_Ordner_setzen(Path.GetTempPath()));
            Assert.True(Theater.Konfig_Ordner_setzen(Application.StartupPath + "/Konfigurationen/Test"));
            // The path is accepted before the folder exists, and it is created here before saving.
            Directory.CreateDirectory(Application.StartupPath + "/Konfigurationen/Test");
            Theater.Konfiguration_speichern();
            // Only one window is open, so exactly one settings file is expected.
            Assert.True(Directory.GetFiles(Application.StartupPath + "/Konfigurationen/Test", "CLife3D_Daten*.bin").Length == 1);
        }
    }
}
