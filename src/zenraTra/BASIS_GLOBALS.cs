/*
 * Holds the program-wide state that derived classes share: the owning project object, the GDI+
 * drawing surfaces with a backing bitmap, a random generator, language indices, the menus, the
 * status bar and the scroll settings. Because the class derives from BASIS_TEXTE, the static text
 * tables are already filled when the body of this constructor runs. Two properties do more than
 * store a value: Pause passes each change on to the project, and StBarAnzeige keeps a menu check
 * mark in line with the status bar flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace zenraTra
{
    /// <summary>
    /// glob. Variablen; Grafik-, Textausgabe; Menüs
    /// </summary>
    [CLSCompliant(true)]
    public class BASIS_GLOBALS : BASIS_TEXTE
    {
        /// <summary>
        /// Punkt im Raum mit ganzzahligen Koordinaten (X Spalte, Y Zeile, Z Ebene bzw. Tiefe).
        /// </summary>
        public struct Point3D
        {
            public int X;
            public int Y;
            public int Z;

            public Point3D(int x, int y, int z)
            {
                X = x;
                Y = y;
                Z = z;
            }
        }

        /// <summary>
        /// Punkt im Raum mit Gleitkomma-Koordinaten, z.B. für Zwischenpositionen vor der Skalierung.
        /// </summary>
        public struct PointF3D
        {
            public float X;
            public float Y;
            public float Z;
        }

        public BASISPROJEKT BPrj;
        public StreamWriter SWriter;
        public int catch_Ausnahmen;
        public bool TESTVERSION = true;
        public bool SymbolSize;

        public Graphics GDIPlus;
        public Size GDIPlusClientSize;
        public Bitmap BasisBitmap;
        public Graphics BitmapGrafik;
        public int GrafikQualitaet;
        public int PixelOffset;
        public bool Image_Anzeige;
        public bool Grafik_Anzeige;

        public Random rand;
        public int EreignisAbfrageMax;

        public int AufrufFilterAnz;

        public int Help_Language;
        public int User_Language;

        public bool Pause_Aussetzen;

        private bool Pause_Privat;

        public MainMenu BasisHauptMenue;
        public ContextMenu BasisKontextMenue;
        public StatusBar StBar;
        public bool BasisHauptMenueAnzeige = true;

        private bool StBarAnzeige_Privat;

        public Panel FormPanel;
        public VScrollProperties VSProps;
        public HScrollProperties HSProps;

        public int DialogSeite;
        public long FileStreamPos;
        public int ProgrammNr;


        public bool Pause
        {
            get
            {
                return Pause_Privat;
            }
            set
            {
                Pause_Privat = value;
                // The flag is stored before Pause_Methode is called, so the getter already returns
                // the new value during that call; with BPrj null the call throws a
                // NullReferenceException.
                BPrj.Pause_Methode(value);
            }
        }


        public bool StBarAnzeige
        {
            get
            {
                return StBarAnzeige_Privat;
            }
            set
            {
                StBarAnzeige_Privat = value;
                // Without a main menu only the flag changes; with one, the path
                // MenuItems[1].MenuItems[5] expects at least two top-level menus, the second
                // holding at least six entries.
                if (BasisHauptMenue != null)
                {
                    BasisHauptMenue.MenuItems[1].MenuItems[5].Checked = value;  // Anzeige StatusBar im Menü Ansicht auf gleichen Wert schalten
                }
            }
        }


        /// <summary>
        /// Konstruktor in der basisklasse wird die zufallsreihe ausgelöst
        /// </summary>
        /// <param name="BasisProjekt">das zugehörige Basisprojekt</param>
        public BASIS_GLOBALS(BASISPROJEKT BasisProjekt)
        {
            BPrj = BasisProjekt;
            rand = new Random();

            EreignisAbfrageMax = 50;

            User_Language = Help_Language = 1;

            // BasisHauptMenue is still null here, so this only stores true; the check mark follows
            // on the first assignment after a menu has been attached.
            StBarAnzeige = true;
        }
    }
}
