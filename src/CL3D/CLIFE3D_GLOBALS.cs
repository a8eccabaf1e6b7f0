/*
 * Globale Daten einer 3D-LIFE-Form: Ablaufzustand, Zeitsteuerung, Zellgrößen-Tabellen,
 * Rechenregeln und Gestaltungsablauf, Dateinamen, Farbpaletten, Raumgrafik, Statusleiste und
 * Klangdaten. COLOR_3D_LIFE legt je Form eine Instanz an und reicht sie an CLIFE3D, CLIFE3D_PROCS
 * und KLANGAUSGABE weiter. Alle Werte sind Instanzfelder, weil viele per ref übergeben oder
 * komponentenweise beschrieben werden. Die Startwerte lassen den ersten Zyklus laufen, bevor
 * Einstellungen oder Dateien gelesen sind.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using zenraTra;

namespace CL3D
{
    /// <summary>
    /// Aktionen des Ablaufs in CLIFE3D.CLife3D() (CL3DGlobals.Aktion): 1 rechnen, 2 ausgeben,
    /// 3 rechnen ohne Ausgabe, 4 Mauseingabe, 5 Ebene ausgegeben, 10 Mindestzeit abwarten,
    /// 11 Ebenen_Mindestzeit abwarten.
    /// </summary>
    public enum Aktionsmoeglichkeiten
    {
        /// <summary>
        /// Zellen werden mit der Maus belegt (Generation 0 oder aktuelle Generation)
        /// </summary>
        Mauszeiger_belegen = 4
    }


    /// <summary>
    /// Art der Klangausgabe (DS_Art, ClGrafikklangInit); 1 bis 4 sind zugleich die Klangthemen.
    /// </summary>
    public enum Ablauf_Klaenge
    {
        /// <summary>
        /// keine Klänge, alle Sounds werden angehalten
        /// </summary>
        keine_Klaenge = 0,
        /// <summary>
        /// allgemeine Klangausgabe, löst die Neu-Initialisierung aus
        /// </summary>
        CLIFE_Allgemein = 1
    }


    /// <summary>
    /// Feste Farben der Zellenpaletten als Palettenindex. Die Indizes 1 und 2 werden von keiner
    /// Palettendatei beschrieben.
    /// </summary>
    public enum DekadischeFarbe : byte
    {
        Weiß = 1
    }


    /// <summary>
    /// Globale Variablen des 3D-Projektes
    /// </summary>
    [CLSCompliant(true)]
    public class CLIFE3D_GLOBALS : CLIFE3D_TEXTE
    {
        /// <summary>
        /// Fließkomma-Punkt (Raum- und Ebenenfaktoren)
        /// </summary>
        public struct PointF
        {
            public float X;
            public float Y;
        }


        /// <summary>
        /// Anforderungen an die Grafikausgabe (Bitfeld in Gr_Init)
        /// </summary>
        [Flags]
        public enum GR_INIT : ushort
        {
            /// <summary>
            /// nach einer Pause: Rollbalken beim nächsten Ausgabebeginn neu setzen
            /// </summary>
            Ausg_Pause = 1
        }


        /// <summary>
        /// Bitmasken für StatusBarText: 0x1 Text 'Generation', 0x2 Generationszahl, 0x4 Text
        /// 'Ebene', 0x8 Ebenenzahl, 0x10 konstant/alternierend/mit, 0x20 Zellenanzahl, 0x40 Text
        /// 'Zellen', 0x80 Mauszellenposition
        /// </summary>
        public enum STATUSBARTEXT : ushort
        {
            /// <summary>
            /// Generation, Zustand und Zellenanzahl (ohne Ebene)
            /// </summary>
            Generation = 0x73,
            /// <summary>
            /// Generation und Ebene mit Zustand und Zellenanzahl
            /// </summary>
            Gen_u_Ebene = 0x7F
        }


    //==================================================================


        // Verweise und Pfade

        /// <summary>
        /// die zugehörige Form
        /// </summary>
        public COLOR_3D_LIFE Color3DLIFE;

        /// <summary>
        /// Programmordner ohne abschließendes '\'
        /// </summary>
        public string ProgOrdnerpfad;


    //==================================================================


        // Ablaufsteuerung

        /// <summary>
        /// aktuelle Aktion des Ablaufs (siehe Aktionsmoeglichkeiten)
        /// </summary>
        public int Aktion;
        /// <summary>
        /// erzwingt eine vollständige Neuausgabe
        /// </summary>
        public bool Ausgabezwang;
        /// <summary>
        /// Eingabe der Generation 0
        /// </summary>
        public bool GenNull;
        /// <summary>
        /// einmalig: Matrix für die Eingabe der Generation 0 neu anlegen
        /// </summary>
        public bool HzGenNull;
        /// <summary>
        /// nur die Ausgabeebene der aktuellen Generation anzeigen und bearbeiten
        /// </summary>
        public bool AktGen;
        /// <summary>
        /// Rechnung beenden
        /// </summary>
        public bool Ende;
        /// <summary>
        /// linke Maustaste wartet auf Bearbeitung
        /// </summary>
        public bool LMTaste;
        public bool konstant;
        public bool alternierend;
        public bool ausgestorben;
        public int Generation;
        /// <summary>
        /// Anzahl der lebenden Zellen
        /// </summary>
        public long ZellenAnz;
        /// <summary>
        /// Zähler der ausgegebenen Ebenen
        /// </summary>
        public int Ebenen_Ausgaben;
        /// <summary>
        /// Speicherbedarf der Matrizen in MiB
        /// </summary>
        public float Matrix_Speicherbedarf;
        /// <summary>
        /// Bitfeld aus GR_INIT
        /// </summary>
        public ushort Gr_Init;


    //==================================================================


        // Zeitsteuerung (Zeiten in 10 ms)

        /// <summary>
        /// jede wievielte Generation ausgegeben wird (0 = keine Rechnung)
        /// </summary>
        public int Schrittweite = 1;
        public int Mindestzeit = 1;
        /// <summary>
        /// übersprungene Ebenen bei der Ausgabe (0 = keine Anzeige je Ebene)
        /// </summary>
        public int Ebenen_Schrittweite = 1;
        public int Ebenen_Mindestzeit = 1;
        /// <summary>
        /// 1 2D-Ebenen, 2 2D-Ansicht, 3 3D-Ebenen, 4 3D-Ansicht, 5 3D-Form 1, 6 3D-Form 2
        /// </summary>
        public int Ebenen_Darstellung = 1;
        public bool nur_Konturen;


    //==================================================================


        // Fenster, Zellengröße und Zoom

        /// <summary>
        /// sichtbare Zellen in X und Y
        /// </summary>
        public Point FensterGr;
        /// <summary>
        /// erste sichtbare Spalte/Zeile der Matrix (Rollbalkenposition)
        /// </summary>
        public Point MatrAusgNp = new Point(16, 16);
        /// <summary>
        /// Pixelposition des letzten Linksklicks
        /// </summary>
        public Point CursorPos;
        /// <summary>
        /// Zelle unter dem Mauszeiger
        /// </summary>
        public Point MausZellenPos;
        /// <summary>
        /// Zellenabstand: größer 4 Pixel je Zelle, 1 bis 4 Abstand = Zellen_d, negativ Zellen je
        /// Pixel; nie 0
        /// </summary>
        public int ZPGr = 20;
        /// <summary>
        /// Zellendurchmesser in Pixel
        /// </summary>
        public float Zellen_d = 16;
        /// <summary>
        /// Standarddurchmesser für die Eingabe der Generation 0 (8 bis 30)
        /// </summary>
        public int Z_dDef = 16;
        /// <summary>
        /// Beginn der rechten Hälfte im Grafikmodus 204
        /// </summary>
        public int ClHalbe2;
        /// <summary>
        /// 202 Zellenform, 203 Linienform, 204 beide Modi
        /// </summary>
        public int Grafikmodus = 202;
        /// <summary>
        /// Modus für Zellenausgabe
        /// </summary>
        public int Zellenausgabemodus = 202;
        public bool Dezimaler_Z_d;
        public bool ZPGrvar;
        public bool ZPGrkleiner1;
        public int Z_d_Dezi_Index;
        public int Z_d_Einf_Index;
        /// <summary>
        /// Bereich der Zellengröße im Darstellungsdialog
        /// </summary>
        public float Z_d_EditMin = 1;
        public float Z_d_EditMax = 30;

        // Zellgrößen-Tabellen, aufsteigend; je Zeile Durchmesser (Z_D_), Zellenabstand (ZPGR_) und
        // angezeigter Wert (EDITANZ_). Unter einem Pixel ist der Durchmesser 1/n bei ZPGR -n
        // (n Zellen je Pixel); die ersten acht DEZI-Zeilen 1/10 bis 1/3 braucht die Ausgabe
        // für die Gruppensuche. Ab fünf Pixel liegt der Abstand 20 Prozent über dem Durchmesser.

        /// <summary>
        /// dezimale Durchmesser (Dezimaler_Z_d), Index 0 bis 66
        /// </summary>
        public float[] Z_D_DEZI =
        {
            1/10f, 1/9f, 1/8f, 1/7f, 1/6f, 1/5f, 1/4f, 1/3f, 1/2f,
            0.55f, 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f,
            1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f,
            2f, 2.1f, 2.2f, 2.3f, 2.4f, 2.5f, 2.6f, 2.7f, 2.8f, 2.9f,
            3f, 3.5f, 4f,
            5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f,
            18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f
        };
        public int[] ZPGR_DEZI =
        {
            -10, -9, -8, -7, -6, -5, -4, -3, -2,
            1, 1, 1, 1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
            2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
            3, 3, 4,
            6, 8, 9, 10, 11, 13, 14, 15, 16, 18, 19, 20, 21,
            23, 24, 25, 26, 28, 29, 30, 31, 33, 34, 35, 36, 38
        };
        public float[] EDITANZ_DEZI =
        {
            0.1f, 0.11f, 0.13f, 0.14f, 0.17f, 0.2f, 0.25f, 0.33f, 0.5f,
            0.55f, 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f,
            1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f,
            2f, 2.1f, 2.2f, 2.3f, 2.4f, 2.5f, 2.6f, 2.7f, 2.8f, 2.9f,
            3f, 3.5f, 4f,
            5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f,
            18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f
        };

        /// <summary>
        /// einfache Durchmesser (ganze Pixel oder Teile davon), Index 0 bis 39
        /// </summary>
        public float[] Z_D_EINF =
        {
            1/10f, 1/9f, 1/8f, 1/7f, 1/6f, 1/5f, 1/4f, 1/3f, 1/2f, 0.75f,
            1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f,
            16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f
        };
        public int[] ZPGR_EINF =
        {
            -10, -9, -8, -7, -6, -5, -4, -3, -2, 1,
            1, 2, 3, 4, 6, 8, 9, 10, 11, 13, 14, 15, 16, 18, 19,
            20, 21, 23, 24, 25, 26, 28, 29, 30, 31, 33, 34, 35, 36, 38
        };
        public float[] EDITANZ_EINF =
        {
            0.1f, 0.11f, 0.13f, 0.14f, 0.17f, 0.2f, 0.25f, 0.33f, 0.5f, 0.75f,
            1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f,
            16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f
        };


    //==================================================================


        // Rechenregeln und Gestaltungsablauf

        /// <summary>
        /// die 25 Rechenregeln der Liste; vorbelegt mit den Ersatzregeln
        /// </summary>
        public StringBuilder[] RRAdr = new StringBuilder[25];
        public int RRIndex;
        /// <summary>
        /// Bitfelder der Regel: Bit n gesetzt = n Nachbarn (0 bis 26); Startwerte = RRAdr[0]
        /// </summary>
        public int RRLeben = 0x30;
        public int RRNeue = 0x20;
        public int Gen0_RRLeben = 0x30;
        public int Gen0_RRNeue = 0x20;
        /// <summary>
        /// Anfangsregel des Gestaltungsablaufs
        /// </summary>
        public StringBuilder Gen_0_RR = new StringBuilder(127);
        /// <summary>
        /// Zellen der Generation 0 (-1 Ende, -2 gelöscht)
        /// </summary>
        public BASIS_GLOBALS.Point3D[] Gen_0_Koord = new BASIS_GLOBALS.Point3D[100];
        public bool Gestalten;
        public bool ausRRListe;
        public bool Gen0_Nachfrage;
        public bool Schrw_Zufall;
        /// <summary>
        /// Regelwechsel alle Gen_Wechsel Generationen (mindestens 1)
        /// </summary>
        public int Gen_Wechsel = 30;
        public int Gen_Ende = 300;
        /// <summary>
        /// Schrittweiten der Regeländerung; bei ausRRListe erster und letzter Listeneintrag
        /// </summary>
        public int Schrw_Leben = 2;
        public int Schrw_Neue = 2;


    //==================================================================


        // Dateinamen

        public StringBuilder RRDateiname = new StringBuilder(TheaterPrj.THEATER_GLOBALS.MAXDATEIL);
        public StringBuilder RRDateititel = new StringBuilder(TheaterPrj.THEATER_GLOBALS.MAXDATEIL);
        public StringBuilder Gen_Dateiname = new StringBuilder(TheaterPrj.THEATER_GLOBALS.MAXDATEIL);
        public StringBuilder Klang_Dateiname = new StringBuilder(TheaterPrj.THEATER_GLOBALS.MAXDATEIL);
        public StringBuilder Pal_Dateiname = new StringBuilder(TheaterPrj.THEATER_GLOBALS.MAXDATEIL);
        public StringBuilder Pal_Dateititel = new StringBuilder(TheaterPrj.THEATER_GLOBALS.MAXDATEIL);
        public StringBuilder Gestaltungsablauf_Dateiname = new StringBuilder(TheaterPrj.THEATER_GLOBALS.MAXDATEIL);


    //==================================================================


        // Farbpaletten: 259 Einträge; 0 Hintergrund, 1 weiß, 2 schwarz, ab 3 je 16 Farben zu einer
        // Grundfarbe (Grundfarben bei 3, 19, ..., 243)

        /// <summary>
        /// aktive Palette (Verweis auf eine der folgenden)
        /// </summary>
        public Color[] ZellenPal;
        public Color[] ZPalHgrweiss = new Color[259];
        public Color[] ZPalHgrgruen = new Color[259];
        public Color[] ZPalHgrhellgrau = new Color[259];
        public Color[] ZPalHgrschwarz = new Color[259];
        /// <summary>
        /// blau, orange, rot (nur eine Grundfarbe bei 3) und braun
        /// </summary>
        public Color[] ZSPal1 = new Color[259];
        public Color[] ZSPal2 = new Color[259];
        public Color[] ZSPal3 = new Color[259];
        public Color[] ZSPal4 = new Color[259];
        /// <summary>
        /// selbstdefinierte Palette
        /// </summary>
        public Color[] ZPalAnwender = new Color[259];
        /// <summary>
        /// Paletten aus dem Ordner Paletten_Grafikliste
        /// </summary>
        public Color[][] ZPal_Palettenordner;
        /// <summary>
        /// 0 weiß, 1 grün, 2 hellgrau, 3 schwarz, 4 selbstdefiniert, 5 blau, 6 orange, 7 rot,
        /// 8 braun, ab 9 Paletten aus dem Ordner
        /// </summary>
        public int PalettenListenIndex;
        /// <summary>
        /// 403 Zellenalter, 404 Generation
        /// </summary>
        public int Farbmodus = 404;
        public int Farbanzahl = 16;
        public int Farbwechsel = 1;
        /// <summary>
        /// 0 Mittelwert der Palettenindizes, 1 wahre Farben
        /// </summary>
        public int Farbmischung;
        /// <summary>
        /// bei mehr als 16 Farben springen benachbarte Farbstufen um eine Grundfarbe weiter
        /// </summary>
        public bool bunte_Formen;
        public bool Grundfarben_fortlaufend;
        public bool eine_Grundfarbe;
        /// <summary>
        /// Zuwachs der Grundfarben je Generation als 0x00RRGGBB
        /// </summary>
        public int Grundfarbenzuwachs = 0x0C0C0C;
        /// <summary>
        /// RGB-Schrittweiten der selbstdefinierten Palette (-17 bis 17)
        /// </summary>
        public int Farbschrw_rot = 12;
        public int Farbschrw_gruen = 12;
        public int Farbschrw_blau = 12;


    //==================================================================


        // Raumgrafik

        /// <summary>
        /// 0 keine, 1 neue Farben, 2 Muster auf Farben, 3 Muster auf neuen Farben, 4 Linien
        /// </summary>
        public int Raumgrafik;
        public PointF Raumfaktor;
        public Rectangle RaumbodenRect;
        /// <summary>
        /// Umgebungslicht in Prozent (0 = dunkel)
        /// </summary>
        public int Umgebungslichtwert = 100;


    //==================================================================


        // Statusleiste und Symbolbetrieb

        public StatusBar CLife3D_StBar;
        /// <summary>
        /// Mindestbreite der Statusleiste für die langen Texte
        /// </summary>
        public float MinStatustextPixel;
        public bool Blinker;
        public System.Timers.Timer BlinkerTimer;
        public int Tonsignal;


    //==================================================================


        // Klangausgabe

        /// <summary>
        /// DirectSound-Ausgabe; null, wenn keine vorhanden ist
        /// </summary>
        public DSound DSound;
        /// <summary>
        /// Ablauf_Klaenge bzw. Klangthema
        /// </summary>
        public byte DS_Art = (byte)Ablauf_Klaenge.keine_Klaenge;
        public int ClKlangmodus = 1;
        public int ClLeerfeldpos = 1;
        public int ClKlangtiefe = 1;
        public int ClKlangtakt = 100;
        /// <summary>
        /// Bitmaske der 24 Sounds
        /// </summary>
        public int ClSounds = 1;
        public int ClKlangthema = 1;
        public int ClGrafikklangInit;
        /// <summary>
        /// Lautstärken der 24 Sounds (0 und kleiner)
        /// </summary>
        public int[] ClSoundsLautstaerke = new int[24];
        public bool Musterausgabe = true;
        public bool Sound_Bewegung;
        public bool Klanggrafik;
        public bool Leerfeldpunkt;


    //==================================================================
    //==================================================================
    //==================================================================


        /// <summary>
        /// Konstruktor; die Texttabellen füllt der Konstruktor von CLIFE3D_TEXTE.
        /// </summary>
        /// <param name="Color3DLife">die zugehörige Form</param>
        public CLIFE3D_GLOBALS(COLOR_3D_LIFE Color3DLife)
            : base()
        {
            Color3DLIFE = Color3DLife;
            ProgOrdnerpfad = Application.StartupPath;

            // Ersatzregeln, wenn keine Regeldatei gelesen werden kann (wie Rechnen\Start.rr)
            string[] Ersatzregeln =
            {
                "Leben4,5 Neue5", "Leben5-7 Neue6", "Leben2,3 Neue3", "Leben4-6 Neue5", "Leben5,6 Neue5",
                "Leben4,5 Neue4", "Leben3-5 Neue4", "Leben2-4 Neue4", "Leben5-8 Neue6,7", "Leben6-8 Neue6",
                "Leben4-7 Neue6", "Leben3,4 Neue4,5", "Leben2-6 Neue3,5", "Leben 2 - 4 - 12 Neue 3", "Leben5-7 Neue5-7",
                "Leben4 Neue4", "Leben6,7 Neue5,6", "Leben3-6 Neue6,8", "Leben9-26 Neue5-7", "Leben1-3 Neue2",
                "Leben2,4 Neue3,6", "Leben0-26 Neue", "Leben Neue1", "Leben4-26 Neue", "Leben Neue"
            };
            for (int i = 0; i < 25; i++)
            {
                RRAdr[i] = new StringBuilder(127);
                RRAdr[i].Append(Ersatzregeln[i]);
            }

            // leere Liste der Generation 0
            for (int i = 0; i < 100; i++)
            {
                Gen_0_Koord[i] = new BASIS_GLOBALS.Point3D(-1, -1, -1);
            }

            Z_d_Dezi_Index = Array.IndexOf(Z_D_DEZI, Zellen_d);
            Z_d_Einf_Index = Array.IndexOf(Z_D_EINF, Zellen_d);

            // Hintergrund und Grundfarben; die Schattierungen dazwischen berechnet
            // CLIFE3D_PROCS.Aufbauen mit Schattierungen()
            Grundfarben(ZPalHgrweiss, Color.White,
                Color.FromArgb(0, 0, 160), Color.FromArgb(160, 0, 0), Color.FromArgb(0, 110, 0), Color.FromArgb(120, 0, 130),
                Color.FromArgb(0, 100, 140), Color.FromArgb(170, 80, 0), Color.FromArgb(90, 90, 0), Color.FromArgb(190, 0, 90),
                Color.FromArgb(0, 50, 110), Color.FromArgb(110, 40, 0), Color.FromArgb(60, 0, 160), Color.FromArgb(0, 130, 70),
                Color.FromArgb(140, 0, 40), Color.FromArgb(40, 40, 40), Color.FromArgb(0, 90, 90), Color.FromArgb(110, 50, 110));
            Grundfarben(ZPalHgrgruen, Color.FromArgb(0, 96, 48),
                Color.FromArgb(255, 255, 0), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 160, 0), Color.FromArgb(255, 60, 60),
                Color.FromArgb(255, 120, 255), Color.FromArgb(0, 255, 255), Color.FromArgb(200, 255, 120), Color.FromArgb(255, 200, 160),
                Color.FromArgb(160, 160, 255), Color.FromArgb(255, 230, 120), Color.FromArgb(120, 255, 200), Color.FromArgb(255, 100, 160),
                Color.FromArgb(230, 230, 180), Color.FromArgb(255, 140, 80), Color.FromArgb(180, 220, 255), Color.FromArgb(240, 180, 255));
            Grundfarben(ZPalHgrhellgrau, Color.LightGray,
                Color.FromArgb(0, 0, 200), Color.FromArgb(200, 0, 0), Color.FromArgb(0, 140, 0), Color.FromArgb(150, 0, 150),
                Color.FromArgb(0, 130, 160), Color.FromArgb(220, 110, 0), Color.FromArgb(100, 100, 0), Color.FromArgb(220, 0, 110),
                Color.FromArgb(0, 70, 140), Color.FromArgb(130, 60, 0), Color.FromArgb(80, 0, 200), Color.FromArgb(0, 160, 90),
                Color.FromArgb(170, 0, 50), Color.FromArgb(60, 60, 60), Color.FromArgb(0, 110, 110), Color.FromArgb(130, 70, 130));
            Grundfarben(ZPalHgrschwarz, Color.Black,
                Color.FromArgb(0, 255, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 200, 255), Color.FromArgb(255, 80, 80),
                Color.FromArgb(255, 0, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 160, 0), Color.FromArgb(120, 120, 255),
                Color.FromArgb(0, 255, 160), Color.FromArgb(255, 120, 200), Color.FromArgb(200, 255, 60), Color.FromArgb(60, 160, 255),
                Color.FromArgb(255, 200, 120), Color.FromArgb(160, 255, 255), Color.FromArgb(220, 120, 255), Color.FromArgb(200, 200, 200));
            Grundfarben(ZSPal1, Color.FromArgb(0, 0, 128), Color.FromArgb(255, 255, 160));
            Grundfarben(ZSPal2, Color.FromArgb(255, 140, 0), Color.FromArgb(60, 0, 120));
            Grundfarben(ZSPal3, Color.FromArgb(150, 0, 0), Color.FromArgb(255, 240, 140));
            Grundfarben(ZSPal4, Color.FromArgb(110, 60, 20),
                Color.FromArgb(255, 240, 200), Color.FromArgb(255, 200, 0), Color.FromArgb(120, 220, 60), Color.FromArgb(255, 255, 255),
                Color.FromArgb(255, 150, 60), Color.FromArgb(240, 220, 130), Color.FromArgb(160, 240, 200), Color.FromArgb(255, 180, 150),
                Color.FromArgb(200, 200, 255), Color.FromArgb(230, 160, 80), Color.FromArgb(255, 255, 120), Color.FromArgb(180, 255, 120),
                Color.FromArgb(255, 210, 230), Color.FromArgb(140, 200, 255), Color.FromArgb(250, 200, 160), Color.FromArgb(220, 255, 220));

            // die selbstdefinierte Palette wird nicht von Aufbauen schattiert: jede Grundfarbe
            // geht in ihrem Block in 16 Stufen zur Hintergrundfarbe über
            Grundfarben(ZPalAnwender, Color.White,
                Color.Navy, Color.Maroon, Color.Green, Color.Purple, Color.Teal, Color.Olive, Color.Blue, Color.Red,
                Color.Lime, Color.Fuchsia, Color.Aqua, Color.Orange, Color.SaddleBrown, Color.DimGray, Color.DeepPink, Color.Gold);
            for (int i = 3; i < 259; i++)
            {
                int Stufe = (i - 3) % 16;
                Color Grundfarbe = ZPalAnwender[i - Stufe];
                ZPalAnwender[i] = Color.FromArgb(
                    Grundfarbe.R + (ZPalAnwender[0].R - Grundfarbe.R) * Stufe / 16,
                    Grundfarbe.G + (ZPalAnwender[0].G - Grundfarbe.G) * Stufe / 16,
                    Grundfarbe.B + (ZPalAnwender[0].B - Grundfarbe.B) * Stufe / 16);
            }

            ZellenPal = ZPalHgrweiss;
        }


        /// <summary>
        /// Setzt Hintergrund (0), weiß (1), schwarz (2) und die Grundfarben bei 3, 19, 35, ...
        /// </summary>
        private static void Grundfarben(Color[] Palette, Color Hintergrund, params Color[] Farben)
        {
            Palette[0] = Hintergrund;
            Palette[(byte)DekadischeFarbe.Weiß] = Color.White;
            Palette[2] = Color.Black;
            for (int i = 0; i < Farben.Length; i++)
            {
                Palette[3 + 16 * i] = Farben[i];
            }
        }
    }
}
