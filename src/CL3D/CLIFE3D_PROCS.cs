/*
 * Holds the helper procedures of the 3D LIFE view. All of them work on the shared CLIFE3D_GLOBALS
 * and BASIS_GLOBALS objects handed to the constructor instead of taking most data as parameters.
 * Aufbauen runs once at start: it builds the status bar, fills the shade palettes and loads every
 * palette file. The mouse, scroll and zoom handlers turn screen positions into cell coordinates
 * and keep the scroll bars in step, while Raumgrafik and its helpers paint a perspective room of
 * four wall trapezoids around a floor rectangle into the shared bitmap graphics. Rule, design,
 * sound and palette files are plain text with [section] headers and key=value lines, read and
 * written only through GetPPString, GetPPInt and WritePPString, which keep the last file read in a
 * shared text buffer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Media;
using System.Text;
using System.Windows.Forms;

namespace CL3D
{

    /// <summary>
    /// Summary description for CLife3D_PROCS. Contains all procedures and functions for the
    /// handling of LIFE3D.
    /// </summary>
    [System.CLSCompliant(true)]
    public class CLIFE3D_PROCS
    {
        // file buffer of the last read PP-file
        private string Datei_Buffer = string.Empty;

        //Variablen
        private zenraTra.BASISPROJEKT BPrj;
        /// <summary>
        /// Shared basis globals. The bitmap graphics, form panel, scroll properties, random
        /// generator, pause flag and user language all come from this one instance, so whatever
        /// this class changes there is seen by every other holder of it.
        /// </summary>
        private zenraTra.BASIS_GLOBALS BGlobals;					// Globals of project-Basis
        /// <summary>
        /// Shared LIFE3D state. Almost every method reads or writes fields of it instead of taking
        /// parameters, so the order in which the methods run decides which values they see.
        /// </summary>
        private CLIFE3D_GLOBALS CL3DGlobals;					// Globals of LIFE3D
        /// <summary>
        /// Wall colours kept between redraws. Raumfarben draws new random values into them when a
        /// colour change is asked for and otherwise repaints with the stored ones, so a redraw
        /// without a change looks the same. Farbe_Links colours both the left and the right wall.
        /// </summary>
        private Color Farbe_Links = Color.Red;					// Default colour for the wall-/floor-row 
        /// <summary>
        /// Colour of the top wall, kept between redraws in the same way as Farbe_Links.
        /// </summary>
        private Color Farbe_Oben = Color.Beige;					// Default colour for the wall-/floor-row 
        /// <summary>
        /// Colour of the bottom wall, kept between redraws in the same way as Farbe_Links.
        /// </summary>
        private Color Farbe_Unten = Color.Beige;				// Default colour for the wall-/floor-row 
        /// <summary>
        /// Four edge colours for PathGradient_Farbmuster, one for each corner of its four-point
        /// polygons. They are replaced at random on a colour change and kept otherwise; the method
        /// dims clones of them, so the stored values stay undimmed.
        /// </summary>
        private Color[] SurroundColor = {Color.LimeGreen, Color.CadetBlue, Color.Blue, Color.OrangeRed};
        /// <summary>
        /// Centre colour that PathGradient_Farbmuster uses for the side walls and the floor. It is
        /// randomised together with SurroundColor.
        /// </summary>
        private Color Zentralfarbe = Color.White;				// Default colour for PathGradient
        /// <summary>
        /// Index of the current hatch pattern. It is passed by reference through Hintergrund into
        /// Hatchmuster, which keeps it in the range 6 to 52 and steps it on each pattern change, so
        /// it survives between redraws.
        /// </summary>
        private int HatchStyle;									// shows wich pattern used
        private Point[] Plg_Points = new Point[4];				// array with 4 Points
        /// <summary>
        /// Last scroll ranges and thumb position that Rollbalkenverw applied. New values are
        /// compared against these, and a scroll bar is touched only when something changed. All
        /// three start as (0, 0).
        /// </summary>
        private Point VertRbGrAlt, HorzRbGrAlt, AbgriffPosAlt;	// saves the actual and new position of the scrollbar

        // procedures and functions
        public CLIFE3D_PROCS(zenraTra.BASIS_GLOBALS BasisGlobals, CLIFE3D_GLOBALS CLife3DGlobals)
        {
            // The constructor only keeps references and builds nothing. The status bar, the
            // palettes and the sound setup are made later by Aufbauen.
            BGlobals = BasisGlobals;
            // BPrj is taken from the basis globals, so both fields refer to the same project
            // object.
            BPrj = BGlobals.BPrj;
            CL3DGlobals = CLife3DGlobals;
        }

        /// <remarks>
        /// Is a destructor.
        /// </remarks>
        /// <overloads>
        /// This is a destructor, which is called before the object is destroyed.
        /// </overloads>
        /// <summary>
        /// Is a destructor, which takes over the cleanup job.
        /// </summary>
        ~CLIFE3D_PROCS()
        {
        }

        /// <summary>
        /// Startup sequence: status bar first, then the shade palettes, then the palette folder,
        /// then the sound check. At the end ClKlangausgabe is cleared, so the sound request it
        /// carries is honoured only once per call.
        /// </summary>
        public void Aufbauen()
        {
            // The field is passed by reference so that the new StatusBar replaces the old one in
            // the globals; any earlier bar is disposed inside.
            ErzeugeCLife3DStatusBar(ref CL3DGlobals.CLife3D_StBar);
            // Fills the derived entries of the eight shade palettes from the base colours already
            // placed in them.
            Init_Schattierungen(CL3DGlobals.ZPalHgrweiss, CL3DGlobals.ZPalHgrgruen, CL3DGlobals.ZPalHgrhellgrau, CL3DGlobals.ZPalHgrschwarz,
                                CL3DGlobals.ZSPal1, CL3DGlobals.ZSPal2, CL3DGlobals.ZSPal3, CL3DGlobals.ZSPal4);
            // Loads every .pal file of the Paletten_Grafikliste folder into ZPal_Palettenordner
            // and keeps PalettenListenIndex in range.
            Paletten_Array_Init();
            // Without a working DirectSound object the user only gets a notice, and the program
            // goes on without sound.
            if (CL3DGlobals.DSound == null || !(CL3DGlobals.DSound.DirectSoundOK))
			{
				SystemSounds.Exclamation.Play();
                // The text tables are indexed by User_Language - 1, so User_Language must be 1 or
                // more. Every message in this class uses the same pattern.
                MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 5], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			else
			{
                Rectangle KlanggebietRect = new Rectangle(0, 0, 1000, 1000);
                Point Hoeheneingabe = new Point(0, 128);
                // Reached only when DirectSound works. It hands the current ClKlangthema to the
                // sound object together with a 1000 by 1000 area and the point (0, 128).
                CL3DGlobals.DSound.CLSKlangthema(KlanggebietRect, Hoeheneingabe, CL3DGlobals.ClKlangthema, true);
			}
			// When no sound output was requested, DS_Art is set to keine_Klaenge so no sound
			// plays. ClKlangausgabe is cleared on both paths.
			if(!CL3DGlobals.Color3DLIFE.CLife3D.ClKlangausgabe)
			{
                CL3DGlobals.DS_Art = (byte)Ablauf_Klaenge.keine_Klaenge;
			}
			CL3DGlobals.Color3DLIFE.CLife3D.ClKlangausgabe = false;
        }

        /// <overloads>
        /// Initialisierungsroutine für die Schattierungs-Paletten.
        /// </overloads>
        /// <summary>
        /// Initialisierungsroutine für die Schattierungs-Paletten.
        /// </summary>
        private void Init_Schattierungen(Color[] ZPalHgrweiss, Color[] ZPalHgrgruen, Color[] ZPalHgrhellgrau, Color[] ZPalHgrschwarz,
                                                 Color[] ZSPal1, Color[] ZSPal2, Color[] ZSPal3, Color[] ZSPal4)
        {
            // The four background palettes take a new base colour at every block of 16 and step
            // all three channels by 12. The ZSPal palettes use other steps, and ZSPal1 to ZSPal3
            // grow one continuous run from the single base colour at index 3.
            Schattierungen(ZPalHgrweiss, false, 12, 12, 12);
			Schattierungen(ZPalHgrgruen, false, 12, 12, 12);
			Schattierungen(ZPalHgrhellgrau, false, 12, 12, 12);
			Schattierungen(ZPalHgrschwarz, false, 12, 12, 12);
			// true: only ZellenPal[3] is read as a base, and every later entry follows from the
			// one before it.
			Schattierungen(ZSPal1, true, 5, 10, 5);	
			Schattierungen(ZSPal2, true, 8, 4, -6);
			Schattierungen(ZSPal3, true, -4, -7, -10);
			// ZSPal4 mixes rising and falling steps. A negative step works like a positive one in
			// the opposite direction and bounces at the limits in the same way.
			Schattierungen(ZSPal4, false, -12, -3, 9);
        }

        /// <overloads>
        /// Funktion erzeugt die Schattierungs-Paletten.
        /// </overloads>
        /// <summary>
        /// Funktion erzeugt die Schattierungs-Paletten.
        /// </summary>
        public void Schattierungen(Color[] ZellenPal, bool eine_Grundfarbe, int Farbschrw_rot, int Farbschrw_gruen, int Farbschrw_blau)
        {
            // Fills ZellenPal from index 4 to 258, so the array needs at least 259 entries. Each
            // new entry is the previous colour moved by the three channel steps. A channel that
            // would leave 0 to 255 turns round: red 250 with step 12 goes to 238, then 226, and so
            // on, bouncing between the limits.
            int i, j;
            bool rot_ab = false;
            bool blau_ab = false;
            bool gruen_ab = false;

            // Per-block mode (false) starts i at 2 so that the first block's pre-increment lands
            // on index 3, which is then read as that block's base. Single-base mode starts at 3
            // and reads index 3 only once.
            if (eine_Grundfarbe != true)
            {
                i = 2;
            }
            else
            {
                i = 3;
            }
            // Used as the start colour only in single-base mode; per-block mode reloads it from
            // the palette before each block.
            Color Grundfarbe = ZellenPal[3];

            do
            {
                // j counts the positions inside a block of 16. In single-base mode the first block
                // already owns index 3, so j starts at 1 and that block makes 15 entries (4 to
                // 18). Every later block makes 16 and continues from the last colour, ending
                // exactly at 258.
                if ((eine_Grundfarbe == true) && (i == 3))
                {
                    j = 1;
                }
                else
                {
                    j = 0;
                }
                // Per-block mode leaves the entries at 3, 19, 35, ..., 243 as they are and uses
                // each one as the base for the 15 entries after it. The palette must therefore
                // hold a base colour at each of these indices before the call.
                if (eine_Grundfarbe != true)
                {
                    i++;
                    j++;
                    Grundfarbe = ZellenPal[i];
                }
                // Inner loop: one colour per pass until j reaches a multiple of 16.
                do
                {
                    i++;
                    j++;
                    byte rot = Grundfarbe.R;
                    byte gruen = Grundfarbe.G;
                    byte blau = Grundfarbe.B;
                    // Each channel carries its own direction flag, and the flags persist across
                    // blocks. While rising, a channel turns to falling when the next step would
                    // leave 0 to 255; while falling, it turns back when the step would leave the
                    // range.
                    if (!(rot_ab))
                    {
                        if (((rot + Farbschrw_rot) > 255) || ((rot + Farbschrw_rot) < 0))
                        {
                            rot_ab = true;
                        }
                    }
                    else
                    {
                        if (((rot - Farbschrw_rot) > 255) || ((rot - Farbschrw_rot) < 0))
                        {
                            rot_ab = false;
                        }
                    }
                    // The step is cast to byte and then added or subtracted in C#'s default
                    // unchecked arithmetic. A negative step such as -4 therefore wraps and acts as
                    // 4 in the other direction, and for steps this small the bounce checks above
                    // keep the result within 0 to 255.
                    if (rot_ab)
                    {
                        rot -= (byte)Farbschrw_rot;
                    }
                    else
                    {
                        rot += (byte)Farbschrw_rot;
                    }
                    if (!(blau_ab))
                    {
                        if (((blau + Farbschrw_blau) > 255) || ((blau + Farbschrw_blau) < 0))
                        {
                            blau_ab = true;
                        }
                    }
                    else
                    {
                        if (((blau - Farbschrw_blau) > 255) || ((blau - Farbschrw_blau) < 0))
                        {
                            blau_ab = false;
                        }
                    }
                    if (blau_ab)
                    {
                        blau -= (byte)Farbschrw_blau;
                    }
                    else
                    {
                        blau += (byte)Farbschrw_blau;
                    }
                    if (!(gruen_ab))
                    {
                        if (((gruen + Farbschrw_gruen) > 255) || ((gruen + Farbschrw_gruen) < 0))
                        {
                            gruen_ab = true;
                        }
                    }
                    else
                    {
                        if (((gruen - Farbschrw_gruen) > 255) || ((gruen - Farbschrw_gruen) < 0))
                        {
                            gruen_ab = false;
                        }
                    }
                    if (gruen_ab)
                    {
                        gruen -= (byte)Farbschrw_gruen;
                    }
                    else
                    {
                        gruen += (byte)Farbschrw_gruen;
                    }
                    // Color.FromArgb with three values makes an opaque colour. This colour is also
                    // the starting point for the next entry.
                    Grundfarbe = Color.FromArgb(rot, gruen, blau);
                    ZellenPal[i] = Grundfarbe;
                } while (0 != (j % 16));
            } while (i < 258);
        }

        /// <overloads>
        /// This function reads all palletes in the graphic-palet-list-folder. 
        /// </overloads>
        /// <summary>
        /// This function reads all palletes in the graphic-palet-list-folder. 
        /// </summary>
        private void Paletten_Array_Init()
        {
            try
            {
                // Palettes come from the Paletten_Grafikliste folder under the program folder. If
                // the folder is missing, ZPal_Palettenordner is left as it was.
                string PalOrdnerNameFull = CL3DGlobals.ProgOrdnerpfad + "\\Paletten_Grafikliste";
                DirectoryInfo PalOrdner = new DirectoryInfo(PalOrdnerNameFull);
                int Eintragsnr;
                int i, Paletten_Anzahl;
                // j starts at 8, so when the folder is missing the PalettenListenIndex check below
                // compares against 16.
                int j = 8; 

                if (PalOrdner.Exists)
                {	// If the Paletten_Grafikliste folder exists.
                    // Every *.pal file gets a 259-entry colour array. All arrays are allocated
                    // before any file is read, so an unreadable file still leaves a full-size
                    // array.
                    FileInfo[] Paletten_Liste = PalOrdner.GetFiles("*.pal");
                    Paletten_Anzahl = Paletten_Liste.GetLength(0);
                    CL3DGlobals.ZPal_Palettenordner = new Color[Paletten_Anzahl][];
                    i = 0;
                    while (i < Paletten_Anzahl)
                    {	// Enough room for a 259 Color array in the CL3DGlobals.ZPal_Palettenordner[i] array.
                        CL3DGlobals.ZPal_Palettenordner[i] = new Color[259];
                        i++;
                    }
                    for (j = 0; j < Paletten_Anzahl; j++)
                    {	// Reads the next Palette.
                        // Only the first read of each palette passes the file name. Datei is then
                        // set to null, so the remaining entries are looked up in the text buffer
                        // that GetPPString kept from that first read.
                        string Datei = Path.Combine(PalOrdnerNameFull, Paletten_Liste[j].ToString());
                        bool Palette_OK = true;
                        i = Eintragsnr = 0;
                        do
                        {	// Reads the colour entries of the palette.
                            int Farbwert;
                            // Keys are FW0, FW1, and so on. FW0 goes to index 0, and FW1 to FW256
                            // go to indices 3 to 258, so indices 1 and 2 are never filled from the
                            // file and keep their default value.
                            string EintragString = "FW" + Eintragsnr.ToString();
                            // The large default is only a marker. Getting it back means the key
                            // was missing or not a number, which flags the palette without
                            // stopping the loop.
                            Farbwert = GetPPInt("Color LIFE", EintragString, 1944175970, Datei);
                            Datei = null;
                            if (Farbwert == 1944175970)
                            {
                                Palette_OK = false;
                            }
                            else
                            {
                                // The files store colours with blue in the high byte, the Win32
                                // COLORREF layout. The conversion swaps red and blue and sets
                                // alpha to 255, so 255 in the file becomes opaque red.
                                Farbwert_Format_Umwandlung(ref Farbwert, false);
                                CL3DGlobals.ZPal_Palettenordner[j][i] = Color.FromArgb(Farbwert);
                            }
                            if (Eintragsnr == 0)
                            {
                                i = 3;
                            }
                            else
                            {
                                i++;
                            }
                            Eintragsnr++;
                        } while (i < 259);
                        // One notice is shown per faulty palette; entries that were readable are
                        // kept.
                        if (!(Palette_OK))
                        {
                            MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte[(BGlobals.User_Language) - 1, 7], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }
                    }
                }
                // After the loop j equals the number of palette files, or 8 when the folder is
                // missing. A stored index greater than j + 8 is reset to 0 and is otherwise kept.
                if (CL3DGlobals.PalettenListenIndex > j + 8)
                {
                    CL3DGlobals.PalettenListenIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreadable folder, is logged, and the palettes read so
                // far are kept.
                BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
            }
        }

        /// <overloads>
        /// Secure to Open the last rechenregel, thats a file for the last calculation.
        /// </overloads>
        /// <summary>
        /// Secure to Open the last rechenregel, thats a file for the last calculation.
        /// </summary>
        public void Programm_Init_Kontrolle()
        {
            // Datei_ok means the stored rule file, or a file of the same name in the Rechnen
            // folder, exists. sicher_gefunden means only Rechnen\Start.rr was found. Dateiname_ok
            // means a file title could be taken from the stored path.
            bool Datei_ok = false;
            bool sicher_gefunden = false;
            bool Dateiname_ok = false;

            try
            {
                // In the test version the stored name is ignored: only Rechnen\Start.rr can be
                // read, otherwise RRAdr[0] is used. The notice at the end is also suppressed.
                if (File.Exists(CL3DGlobals.RRDateiname.ToString()) && !(BGlobals.TESTVERSION))
                {
                    Datei_ok = true;
                }
                // Titelname is the bare file name of the stored path. It is kept as RRDateititel
                // even when the file itself is missing, so the search below can look for the same
                // name in the Rechnen folder.
                string Titelname = Path.GetFileName(CL3DGlobals.RRDateiname.ToString());
                if (Titelname != null && Titelname != String.Empty && !(BGlobals.TESTVERSION))
                {
                    CL3DGlobals.RRDateititel.Remove(0, CL3DGlobals.RRDateititel.Length);
                    // Titelname only with the filename.
                    CL3DGlobals.RRDateititel.Insert(0, Titelname);
                    Dateiname_ok = true;
                }
                // Fallback path: RRDateiname is rebuilt as the program folder plus \Rechnen\ plus
                // either the kept title or Start.rr.
                if (!(Datei_ok))
                {	// Nothing found ? -> trying to open from Rechnen-Folder.
                    CL3DGlobals.RRDateiname.Remove(0, CL3DGlobals.RRDateiname.Length);
                    CL3DGlobals.RRDateiname.Insert(0, CL3DGlobals.ProgOrdnerpfad);
                    CL3DGlobals.RRDateiname.Append("\\Rechnen\\");
                    if (!(Dateiname_ok))
                    {	// If no date-name determined: File Start
                        CL3DGlobals.RRDateiname.Append("Start.rr");
                        CL3DGlobals.RRDateititel.Remove(0, CL3DGlobals.RRDateititel.Length);
                        CL3DGlobals.RRDateititel.Insert(0, "Start.rr");
                        // Finding Start.rr sets only sicher_gefunden and not Datei_ok. The file is
                        // therefore read below, but the end of the method still treats the start
                        // as having no rule file.
                        if (File.Exists(CL3DGlobals.RRDateiname.ToString()))
                        {	// Sicher Gefunden.
                            sicher_gefunden = true;
                        }
                    }
                    else
                    {	// Either the filename or the filetitle is valid.
                        CL3DGlobals.RRDateiname.Append(CL3DGlobals.RRDateititel.ToString());
                        if (File.Exists(CL3DGlobals.RRDateiname.ToString()) && !(BGlobals.TESTVERSION))
                        {
                            Datei_ok = true;
                        }
                    }
                }
            }
            catch
            { }
            finally
            {
                // Runs even after an exception in the block above, which is silently caught.
                if (Datei_ok || sicher_gefunden == true)
                {	// Read the file
                    // RRLesen fills all 25 entries of RRAdr and parses entry RRIndex into RRLeben
                    // and RRNeue.
                    RRLesen(CL3DGlobals.RRDateiname, CL3DGlobals.RRIndex, CL3DGlobals.RRAdr, ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue);
                }
                else
                {	// Take the actual configuration.
                    // No file: the rules already in RRAdr are kept and the first one is used. The
                    // file name is cleared and Start.rr is shown as the title.
                    CL3DGlobals.RRIndex = 0;
                    RREingUmw(ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue, CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].ToString());
                    CL3DGlobals.RRDateiname.Remove(0, CL3DGlobals.RRDateiname.Length);
                    CL3DGlobals.RRDateititel.Remove(0, CL3DGlobals.RRDateititel.Length);
                    CL3DGlobals.RRDateititel.Insert(0, "Start.rr");
                }
            }
            // Following section, if rules from gestaltungsdatei should be used.
            if (CL3DGlobals.Gestalten && !(CL3DGlobals.ausRRListe)
                && (CL3DGlobals.Gen_0_RR.Length > 0) && !(BGlobals.TESTVERSION))
            {
                // With a design active and not driven by a rule list, the design's own rule
                // Gen_0_RR is loaded into RRLeben and RRNeue and replaces RRAdr[RRIndex], but only
                // if it parses. An invalid Gen_0_RR leaves both the list and the bit fields
                // untouched.
                if (RREingUmw(ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue, CL3DGlobals.Gen_0_RR.ToString()) == true)
                {
                    CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].Remove(0, CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].Length);
                    CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].Insert(0, CL3DGlobals.Gen_0_RR.ToString());
                }
            }
            // Without Datei_ok, the design mode, the rule-list mode and the design file name are
            // dropped, and the user is told (except in the test version).
            if (!(Datei_ok))
            {
                CL3DGlobals.ausRRListe = CL3DGlobals.Gestalten = false;
                CL3DGlobals.Gestaltungsablauf_Dateiname.Remove(0, CL3DGlobals.Gestaltungsablauf_Dateiname.Length);
                if (!(BGlobals.TESTVERSION))
                {
                    MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte[(BGlobals.User_Language) - 1, 10], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <remarks>
        /// The status bar was created during runtime.
        /// </remarks>
        /// <overloads>
        /// Creats the status bar for LIFE3D.
        /// </overloads>
        /// <summary>
        /// Creats the status bar for LIFE3D.
        /// </summary>
        public void ErzeugeCLife3DStatusBar(ref StatusBar StBar)
        {
            try
            {   // BeginInvoke for the graphic thread.
                // ThreadSynchroStart and ThreadSynchroEnde bracket the rebuild. The finally block
                // makes sure the end call runs even when building fails.
                BPrj.ThreadSynchroStart();
                if (StBar != null)
                {
                    // Calling this again rebuilds the bar from scratch: the old bar is disposed
                    // and a new one replaces it through the ref parameter.
                    StBar.Dispose();
                }
                StBar = new StatusBar();
                // The bar stays hidden while its panels, size and font are set, and is shown only
                // when complete.
                StBar.Visible = false;
                StBar.Parent = CL3DGlobals.Color3DLIFE;
                StBar.Dock = DockStyle.Top;
                StBar.SizingGrip = false;
                StBar.Cursor = Cursors.Arrow;
                StBar.ShowPanels = true;
                // The following panels are created in the status bar
                // Panel for the text 'programm'... eventual an image
                StatusBarPanel Panel0 = new StatusBarPanel();
                // Nine borderless panels, each sized to its contents. StatusBarText addresses them
                // by index 0 to 8, so they must keep the order in which they are added.
                Panel0.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel0.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel0);
                // Panel for the number of programm
                StatusBarPanel Panel1 = new StatusBarPanel();
                Panel1.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel1.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel1);
                // Panel for text 'generation'
                StatusBarPanel Panel2 = new StatusBarPanel();
                Panel2.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel2.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel2);
                // Panel for the number of generation calculate
                StatusBarPanel Panel3 = new StatusBarPanel();
                Panel3.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel3.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel3);
                // Panel for text 'plane'
                StatusBarPanel Panel4 = new StatusBarPanel();
                Panel4.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel4.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel4);
                // Panel for the number of plane calculate
                StatusBarPanel Panel5 = new StatusBarPanel();
                Panel5.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel5.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel5);
                // Panel for the text 'with'
                StatusBarPanel Panel6 = new StatusBarPanel();
                Panel6.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel6.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel6);
                // Panel for the number of cell calculate
                StatusBarPanel Panel7 = new StatusBarPanel();
                Panel7.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel7.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel7);
                // Panel for the text 'cells'
                StatusBarPanel Panel8 = new StatusBarPanel();
                Panel8.BorderStyle = StatusBarPanelBorderStyle.None;
                Panel8.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(Panel8);
                // End of panels for the status bar.

                int Kleinste_Bildschirmseite = Math.Min(BPrj.ClientSize.Width, BPrj.ClientSize.Height);
                // The height is a sixteenth of the smaller client side, kept between 16 and 36
                // pixels. For 800 x 600 that is 600 / 16 = 37, cut to 36; for 400 x 300 it is 18.
                StBar.Height = Math.Max((Kleinste_Bildschirmseite / 16), 16);	// min. height: 16 / max.: 36
                StBar.Height = Math.Min(36, StBar.Height);
                StBar.Width = BPrj.ClientSize.Width;

                // The font size is 0.6 times the bar height, for example 21.6 on a 36-pixel bar.
                // This Font constructor takes the size in points.
                StBar.Font = new Font("Arial", (0.6f * StBar.Height), FontStyle.Bold);

                // After the bar is shown, MinStatustextPixel is set to 43 times the font size,
                // about 929 for size 21.6. StatusBarText uses the long words only when the bar is
                // wider than that.
                StBar.Visible = true;

                // Textlength: half of the width for 43 characters
                CL3DGlobals.MinStatustextPixel = 43 * StBar.Font.Size;

                // 65535 sets every panel bit, so all panels are filled from the current globals
                // straight away.
                StatusBarText(65535, CL3DGlobals.Aktion, CL3DGlobals.konstant,
                    CL3DGlobals.alternierend, CL3DGlobals.ausgestorben,
                    CL3DGlobals.Generation, CL3DGlobals.Color3DLIFE.CLife3D.AusgabeEbene,
                    CL3DGlobals.ZellenAnz, CL3DGlobals.MausZellenPos, 
                    CL3DGlobals.Color3DLIFE.CLife3D.Gestalten_Neu);
            }
            catch (Exception ex)
            {
                // Errors are logged, and the finally block still ends the thread synchronisation.
                BPrj.Ausnahmeprotokollierung(ex, true);
            }
            finally
            {   // EndInvoke for the graphic thread
                BPrj.ThreadSynchroEnde();
            }
        }

        /// <summary>
        /// Same signature as StatusBarText, so a call from another thread can be queued onto the
        /// control's thread with unchanged arguments.
        /// </summary>
        private delegate void StatusBarTextDelegate(int StBar_Paneltext, int Aktion, bool konstant, bool alternierend, 
			bool ausgestorben, int Generation, int Ebene, long ZellenAnz, Point MausZellenPos, int Gestalten_Neu);
		
        /// <summary>
		/// Beschreibt die statusleiste mit Daten.
		/// </summary>
		/// <param name="StBar_Paneltext">Anwendungsbestimmt dargestellt: BIT-Feld, bestimmt, welche Teile der Statusleiste Das sind:
		/// 0: Text 'Generation:', 1: Generationszahl, 2: Ebenentext, 3: Ebenenzahl, 4: Konstant, alternierend od mit, 5: ZellenAnz 
		/// 6: 'cells.', 7: Mauszellenposition_x, 8: Mauszellenposition_y</param>
		public void StatusBarText(int StBar_Paneltext, int Aktion, bool konstant, bool alternierend, 
			bool ausgestorben, int Generation, int Ebene, long ZellenAnz, Point MausZellenPos, int Gestalten_Neu)
		{	// Fired by a thread other than the thread that created the control
			// One bit per part: 0x1 generation word, 0x2 generation number, 0x4 plane word, 0x8
			// plane number, 0x10 state word, 0x20 cell count, 0x40 'cells' word, 0x80 mouse cell
			// position. Only the parts whose bits are given are written, so a caller can refresh
			// one part alone, as Mausbewegung does with 0x80.
			try
			{
			StatusBar StBar = CL3DGlobals.CLife3D_StBar;
			// Until Aufbauen has built and shown the bar there is nothing to write to. A bar without a
			// window handle (still being built or already disposed) reports no InvokeRequired, so a
			// worker thread would change its panels directly.
			if (StBar == null || !StBar.IsHandleCreated) {
				return;
			}
			// When called from another thread, the same call is queued with BeginInvoke and this
			// call returns at once, so the text appears later on the control's thread.
			if (StBar.InvokeRequired)
			{
				StatusBarTextDelegate d = new StatusBarTextDelegate(StatusBarText);
				StBar.BeginInvoke(d, new object[]{StBar_Paneltext, Aktion, konstant, alternierend, 
					ausgestorben, Generation, Ebene, ZellenAnz, MausZellenPos, Gestalten_Neu});
			}
			else
			{
                // Long or short words depend on whether the bar is wider than MinStatustextPixel,
                // which ErzeugeCLife3DStatusBar derives from the font size.
                if ((StBar_Paneltext & 0x1) != 0)
                {
                    if (StBar.Width > CL3DGlobals.MinStatustextPixel)
                    {	// Generation
                        StBar.Panels[0].Text = CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 4];
                    }
                    else
                    {
                        StBar.Panels[0].Text = " G.";
                    }
                }
                if ((StBar_Paneltext & 0x2) != 0)
                {	// writes the number of the generation
                    StBar.Panels[1].Text = Generation.ToString();
                }
                // Words are chosen by User_Language 1 to 6, with any other value taking the
                // default branch. The short form is E. for language 1 and P. for all others.
                if (((StBar_Paneltext & 0x4) != 0) && (Ebene > 0))
                {	// Ebene/Plane
                    if (StBar.Width > CL3DGlobals.MinStatustextPixel)
                    {
                        switch (BGlobals.User_Language)
                        {
                            case 1:
                                StBar.Panels[2].Text = "Ebene";
                                break;
                            case 2:
                                StBar.Panels[2].Text = "Plane";
                                break;
                            case 3:
                                StBar.Panels[2].Text = "Plano";
                                break;
                            case 4:
                                StBar.Panels[2].Text = "Plano";
                                break;
                            case 5:
                                StBar.Panels[2].Text = "Pianura";
                                break;
                            case 6:
                                StBar.Panels[2].Text = "Plaine";
                                break;
                            default:
                                StBar.Panels[2].Text = "Plane";
                                break;
                        }
                    }
                    else
                    {
                        if (BGlobals.User_Language == 1)
                        {
                            StBar.Panels[2].Text = "E.";
                        }
                        else
                        {
                            StBar.Panels[2].Text = "P.";
                        }
                    }
                }
                else if (Ebene == 0)
                {
                    // Plane 0 clears both plane panels whatever the bits say. A negative plane
                    // leaves them as they are.
                    StBar.Panels[2].Text = StBar.Panels[3].Text = "";
                }
                // The plane number is written only for a positive plane.
                if (((StBar_Paneltext & 0x8) != 0) && (Ebene > 0))
                {	// Einstellung Ebene wird verändert.
                    StBar.Panels[3].Text = Ebene.ToString();
                }
                if ((StBar_Paneltext & 0x10) != 0)
                {	// Konstant/alternierend
                    // Extinction counts only after generation 0. It beeps, replaces the state word
                    // and clears the count and 'cells' panels. Bits 0x20 and 0x40 below also skip
                    // an extinct field, so those cleared panels stay empty.
                    if (ausgestorben && (Generation > 0))
                    {	// Ausgestorben.
                        SystemSounds.Exclamation.Play();
                        switch (BGlobals.User_Language)
                        {
                            case 1:
                                StBar.Panels[4].Text = "ausgestorben.";
                                break;
                            case 2:
                                StBar.Panels[4].Text = "extinct.";
                                break;
                            case 3:
                                StBar.Panels[4].Text = "extinto.";
                                break;
                            case 4:
                                StBar.Panels[4].Text = "extinto.";
                                break;
                            case 5:
                                StBar.Panels[4].Text = "estinto.";
                                break;
                            case 6:
                                StBar.Panels[4].Text = "disparu.";
                                break;
                            default:
                                StBar.Panels[4].Text = "ausgestorben.";
                                break;
                        }
                        StBar.Panels[5].Text = StBar.Panels[6].Text = "";
                    }
                    else
                    {	// Not ausgestorben-> normal text display.
                        // Constant and alternating states beep and show their own word, but not
                        // while cells are being placed with the mouse (Mauszeiger_belegen). In
                        // that mode the plain 'with' word is shown instead.
                        if (konstant && (Aktion != (int)Aktionsmoeglichkeiten.Mauszeiger_belegen))
                        {
                            SystemSounds.Exclamation.Play();
                            switch (BGlobals.User_Language)
                            {
                                case 1:
                                    StBar.Panels[4].Text = "konstant mit";
                                    break;
                                case 2:
                                    StBar.Panels[4].Text = "constant with";
                                    break;
                                case 3:
                                    StBar.Panels[4].Text = "constante con";
                                    break;
                                case 4:
                                    StBar.Panels[4].Text = "constante com";
                                    break;
                                case 5:
                                    StBar.Panels[4].Text = "costante con";
                                    break;
                                case 6:
                                    StBar.Panels[4].Text = "constant avec";
                                    break;
                                default:
                                    StBar.Panels[4].Text = "konstant mit";
                                    break;
                            }
                        }
                        else if ((alternierend == true) && (Aktion != (int)Aktionsmoeglichkeiten.Mauszeiger_belegen))
                        {   // Alternate calculation in this rule.
                            SystemSounds.Exclamation.Play();
                            switch (BGlobals.User_Language)
                            {
                                case 1:
                                    StBar.Panels[4].Text = "alternierend mit";
                                    break;
                                case 2:
                                    StBar.Panels[4].Text = "alternating with";
                                    break;
                                case 3:
                                    StBar.Panels[4].Text = "alternando con";
                                    break;
                                case 4:
                                    StBar.Panels[4].Text = "alternando com";
                                    break;
                                case 5:
                                    StBar.Panels[4].Text = "avvicendando con";
                                    break;
                                case 6:
                                    StBar.Panels[4].Text = "alterner avec";
                                    break;
                                default:
                                    StBar.Panels[4].Text = "alternierend mit";
                                    break;
                            }
                        }
                        else
                        {	// 'with' Text 
                            switch (BGlobals.User_Language)
                            {
                                case 1:
                                    StBar.Panels[4].Text = "mit";
                                    break;
                                case 2:
                                    StBar.Panels[4].Text = "with";
                                    break;
                                case 3:
                                    StBar.Panels[4].Text = "con";
                                    break;
                                case 4:
                                    StBar.Panels[4].Text = "com";
                                    break;
                                case 5:
                                    StBar.Panels[4].Text = "con";
                                    break;
                                case 6:
                                    StBar.Panels[4].Text = "avec";
                                    break;
                                default:
                                    StBar.Panels[4].Text = "mit";
                                    break;
                            }
                        }
                    }
                }
                // N0 formats the count with group separators and no decimals, for example 1234567
                // as 1,234,567 in an English culture.
                if (((StBar_Paneltext & 0x20) != 0) && (!ausgestorben))
                {	// Full cell area
                    StBar.Panels[5].Text = ZellenAnz.ToString("N0");
                }
                // Text: Cells
                if (((StBar_Paneltext & 0x40) != 0) && (!ausgestorben))
                {
                    // On a narrow bar the word is Z. for language 1 and c. for all others.
                    if (StBar.Width < CL3DGlobals.MinStatustextPixel)
                    {
                        if (BGlobals.User_Language == 1)
                        {
                            StBar.Panels[6].Text = "Z.";
                        }
                        else
                        {
                            StBar.Panels[6].Text = "c.";
                        }
                    }
                    else
                    {
                        switch (BGlobals.User_Language)
                        {
                            case 1:
                                StBar.Panels[6].Text = "Zellen.";
                                break;
                            case 2:
                                StBar.Panels[6].Text = "cells.";
                                break;
                            case 3:
                                StBar.Panels[6].Text = "células.";
                                break;
                            case 4:
                                StBar.Panels[6].Text = "celas.";
                                break;
                            case 5:
                                StBar.Panels[6].Text = "cellule.";
                                break;
                            case 6:
                                StBar.Panels[6].Text = "cellules.";
                                break;
                            default:
                                StBar.Panels[6].Text = "Zellen.";
                                break;
                        }
                    }
                }
                if ((StBar_Paneltext & 0x80) != 0)
                {	// The cell position display; x and y
                    // The position is shown only while placing cells and while bit 32 of
                    // Gestalten_Neu is clear; otherwise both panels are emptied.
                    if ((Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen) && ((Gestalten_Neu & 32) == 0))
                    {
                        StBar.Panels[7].Text = "X: " + MausZellenPos.X.ToString();
                        StBar.Panels[8].Text = "Y: " + MausZellenPos.Y.ToString();
                    }
                    else
                    {
                        StBar.Panels[7].Text = StBar.Panels[8].Text = "";
                    }
                }
            }
			}
			catch (Exception ex)
			{
				// Any error while writing the panels is logged, and panels not yet written keep
				// their old text.
				BPrj.Ausnahmeprotokollierung(ex, true);
			}
        }

        /// <summary>
        /// Matches StatusBarText_Init so a call from another thread can be queued with BeginInvoke.
        /// </summary>
        private delegate void StatusBarTextInitDelegate(bool Fortschrittsanzeige);

        /// <summary>
        /// Refreshes panel 0 of the basis status bar with a progress, design or default text. A
        /// call from another thread is re-posted to the bar's thread.
        /// </summary>
        public void StatusBarText_Init(bool Fortschrittsanzeige)
        {   // Fired by a thread other than the thread that created the control
            // This writes panel 0 of the basis status bar BGlobals.StBar, not the LIFE3D bar built
            // above.
            if (BGlobals.StBar == null)
            {
                return;
            }
            if (BGlobals.StBar.InvokeRequired)
            {
                StatusBarTextInitDelegate d = new StatusBarTextInitDelegate(StatusBarText_Init);
                BGlobals.StBar.BeginInvoke(d, new object[] { Fortschrittsanzeige });
            }
            else
            {
                StatusBarPanel Statusfeld = BGlobals.StBar.Panels[0];
                // Progress shows 'generation g+1 -> n', where n is the next multiple of
                // Schrittweite above Generation. Generation 7 with Schrittweite 5 shows 8 -> 10;
                // Generation 10 shows 11 -> 15. It is used only while running and with a step
                // above 1.
                if (Fortschrittsanzeige && !(BGlobals.Pause) && (CL3DGlobals.Schrittweite > 1))
                {	// Display progress
                    Statusfeld.Text = CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 4] + " "
                                    + (CL3DGlobals.Generation + 1).ToString() + " -> "
                                    + (CL3DGlobals.Generation + CL3DGlobals.Schrittweite
                                     - (CL3DGlobals.Generation % CL3DGlobals.Schrittweite)).ToString();
                    Statusfeld.ToolTipText = CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 10];
                }
                else
                {
                    // In design mode the panel names the design file, if there is one, and shows
                    // the 1-based number and text of the current rule, for example 'name.Gen: 3.
                    // Leben2,3 Neue3'.
                    if (CL3DGlobals.Gestalten)
                    {	// Formation calculation is progressing.
                        string Infotext = String.Empty;
                        if (CL3DGlobals.Gestaltungsablauf_Dateiname.Length != 0)
                        {
                            Infotext = Path.GetFileName(CL3DGlobals.Gestaltungsablauf_Dateiname.ToString()) + ": ";
                        }
                        Infotext += (CL3DGlobals.RRIndex + 1).ToString() + ". " + CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].ToString();
                        Statusfeld.Text = Infotext;
                        Statusfeld.ToolTipText = CLIFE3D_TEXTE.MessageBoxTexte[(BGlobals.User_Language) - 1, 0];
                    }
                    else
                    {
                        // Otherwise the plain program text is shown with the basis tool tip.
                        Statusfeld.Text = CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 2];
                        Statusfeld.ToolTipText = zenraTra.BASIS_TEXTE.BasisTexte[(BGlobals.User_Language) - 1, 3];
                    }
                }
            }
        }


        /// <overloads>
        /// This function is called while the left mouse key is pressed and the mouse moves.
        /// Following actions are carried out:
        /// 1. Insert a new colour cells in the r-panel which then could be activated with the l-mouse key.
        /// 2. Insert a new menu in the Change-Mode, which ist intended for Erschaffung|Gestalten, for r-key. 
        /// </overloads>
        /// <summary>
        /// This function is called while the left mouse key is pressed and the mouse is moving.
        /// </summary>
        public void Mausbewegung(MouseEventArgs mea)
		{
			// MausPos is the mouse point in window pixels. BelgtePos becomes the cell of the last
			// click stored in CursorPos, computed the same way so the two cells can be compared.
			Point MausPos = Point.Empty;
			Point BelgtePos = Point.Empty;
			try
			{
				// Works only while placing cells with the mouse and not paused; otherwise the move
				// is ignored.
				if(CL3DGlobals.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && !(BGlobals.Pause))
				{
					MausPos.X = mea.X;
					MausPos.Y = mea.Y;
					// In Grafikmodus 204 the right half of the picture starts at ClHalbe2, which
					// Zellen_d_Array_Index computes. Subtracting it makes a point in that half
					// relative to the start of the half.
					if(CL3DGlobals.Grafikmodus == 204 && MausPos.X >= CL3DGlobals.ClHalbe2)
					{	//right range of the computer graphic
						MausPos.X -= CL3DGlobals.ClHalbe2;
					}
					// Die zuletzt belegte Zelle genauso auf die linke Hälfte beziehen, sonst gilt jede
					// Bewegung in der rechten Hälfte als neue Zelle.
					Point CursorPos = CL3DGlobals.CursorPos;
					if(CL3DGlobals.Grafikmodus == 204 && CursorPos.X >= CL3DGlobals.ClHalbe2)
						CursorPos.X -= CL3DGlobals.ClHalbe2;
					// Points left of or above the drawing area are clamped to 0, so the cell index
					// never falls below the scroll origin MatrAusgNp.
					if (MausPos.X < 0)
					{
						MausPos.X = 0;
					}
					if(MausPos.Y < 0)
					{
						MausPos.Y = 0;
					}
					// Pixel to cell conversion. A negative ZPGr means one pixel spans -ZPGr cells,
					// so the pixel is multiplied; 0 to 3 divide by the fractional spacing
					// Zellen_d; 4 and above divide by ZPGr. Example: ZPGr 8, origin (10, 5) and
					// mouse (37, 20) give cell (14, 7); ZPGr -2 and x 37 give 10 + 74 = 84.
					if(CL3DGlobals.ZPGr < 0)
					{
						CL3DGlobals.MausZellenPos.X = CL3DGlobals.MatrAusgNp.X + MausPos.X * -CL3DGlobals.ZPGr;
                        CL3DGlobals.MausZellenPos.Y = CL3DGlobals.MatrAusgNp.Y + MausPos.Y * -CL3DGlobals.ZPGr;
                        BelgtePos.X = CL3DGlobals.MatrAusgNp.X + CursorPos.X * -CL3DGlobals.ZPGr;
						BelgtePos.Y = CL3DGlobals.MatrAusgNp.Y + CL3DGlobals.CursorPos.Y * -CL3DGlobals.ZPGr;
					}
					else if(CL3DGlobals.ZPGr < 4)
					{
						CL3DGlobals.MausZellenPos.X = CL3DGlobals.MatrAusgNp.X + (int)(MausPos.X / CL3DGlobals.Zellen_d);
						CL3DGlobals.MausZellenPos.Y = CL3DGlobals.MatrAusgNp.Y + (int)(MausPos.Y / CL3DGlobals.Zellen_d);
						BelgtePos.X = CL3DGlobals.MatrAusgNp.X + (int)(CursorPos.X / CL3DGlobals.Zellen_d);
						BelgtePos.Y = CL3DGlobals.MatrAusgNp.Y + (int)(CL3DGlobals.CursorPos.Y / CL3DGlobals.Zellen_d);
					}
					else
					{
						CL3DGlobals.MausZellenPos.X = CL3DGlobals.MatrAusgNp.X + MausPos.X / CL3DGlobals.ZPGr;
						CL3DGlobals.MausZellenPos.Y = CL3DGlobals.MatrAusgNp.Y + MausPos.Y / CL3DGlobals.ZPGr;
						BelgtePos.X = CL3DGlobals.MatrAusgNp.X + CursorPos.X / CL3DGlobals.ZPGr;
						BelgtePos.Y = CL3DGlobals.MatrAusgNp.Y + CL3DGlobals.CursorPos.Y / CL3DGlobals.ZPGr;
					}

					// Only the position panels (bit 0x80) are refreshed on every move.
					StatusBarText(0x80, CL3DGlobals.Aktion, CL3DGlobals.konstant,
						CL3DGlobals.alternierend, CL3DGlobals.ausgestorben,
						CL3DGlobals.Generation, CL3DGlobals.Color3DLIFE.CLife3D.AusgabeEbene,
						CL3DGlobals.ZellenAnz, CL3DGlobals.MausZellenPos, 
						CL3DGlobals.Color3DLIFE.CLife3D.Gestalten_Neu);
					// A drag with the left button sets a new cell only when the pointer has
					// entered a different cell from the last one set. This stops the same cell
					// being set again and again while the mouse moves inside it.
					if(mea.Button == MouseButtons.Left)
					{   // Meaningful only if '==' - also call on mouse-click
						if(CL3DGlobals.MausZellenPos.X != BelgtePos.X
							|| CL3DGlobals.MausZellenPos.Y != BelgtePos.Y)
						{
							LMausTaste(mea);
						}
					}
				}
			}
			catch(Exception ex)
			{
				BPrj.Ausnahmeprotokollierung(ex, true);
			}
		}

		/// <overloads>
		/// This function is called when the left mouse key is pressed or a mouse move.
		/// If it is in the 'Mauszeiger_belegen'-mode and the mouse-position MausPosAlt <> MausPos then
		/// store the mouse-position in the CursorPos - variable for further investigation (by the function
		/// Spielfeld()) and you set the LMTaste-variable.
		/// </overloads>
		/// <summary>
		/// This function is called, if the left mouse key is down or the mouse is moving.
		/// </summary>
		public void LMausTaste(MouseEventArgs mea)
		{
            // In placing mode the click is kept in pixel coordinates in CursorPos and flagged by
            // LMTaste. Mausbewegung converts CursorPos to a cell to compare it with later moves.
            if (CL3DGlobals.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && !BGlobals.Pause)
            {	// The MouseClick-function is only valid in the 'Mauszeiger_belegen'-mode.
                CL3DGlobals.CursorPos.X = mea.X;
                CL3DGlobals.CursorPos.Y = mea.Y;

                CL3DGlobals.LMTaste = true;			//... variable for confirmation
            }
            else
            {
                // Outside placing mode a cross cursor only beeps. Any other cursor pauses the
                // program and opens the basis context menu at the click point.
                if (BGlobals.FormPanel.Cursor == Cursors.Cross)
				{	// if the mouse is defined as a cross, the algorithm is calculated
					SystemSounds.Beep.Play();
				}
				else
				{
                    BGlobals.Pause = true;	// Pause of the program
                    // Showing the Kontextmenu
					BGlobals.BasisKontextMenue.Show(BGlobals.FormPanel, mea.Location);
				}
            }
		}

		/// <summary>
		/// Only flags and the cursor change here; no cell data is touched.
		/// </summary>
		public void RMausTaste(MouseEventArgs mea)
		{   // Called by the form containing the CL3DGraph if the right mouse key is pressed.
			// Resets all algorithm modes bringing the project in its starting mode.
			CL3DGlobals.GenNull = CL3DGlobals.HzGenNull = false;
			CL3DGlobals.AktGen = CL3DGlobals.Ende = false;
			BGlobals.FormPanel.Cursor = Cursors.Arrow;
		}

		/// <remarks>
		/// The backgrounds are bitmaps which are already scaled at the time of loading. In 'Berechnung --> neuer 
		/// Ausgabezustand' a screen-adapted bitmap is loaded. This prevents from having to be scaled at every screen
		/// refreshment. 2004-09
		/// </remarks>
		/// <overloads>
		/// This function is called from the share program FormPanelCL3D.cs. The functions draws the computer's 
		/// screen background. In this connection the variable BGlobals.ScreenGDIPlusClientSize is important which 
		/// must be up to date. The actual argument Raumgrafik distinguishes between different room's background.
		/// </overloads>
		/// <summary>
		/// This function can call the functions:
		/// - 1. Raumfarben
		/// - 2. Hatchmuster
		/// - 3. PathGradientmuster
		/// - 4. PathGradient_Farbmuster
		/// - 5. HgrLinien </summary>
		/// <param name="RaumbodenRect"> Are the boarders of the computer's floor (rectangle) at times of graphic computer mode.</param>

		public void Raumgrafik(int Raumgrafik, CLIFE3D_GLOBALS.PointF Raumfaktor, 
                    ref Rectangle RaumbodenRect, bool Farbenwechsel, out bool Raumgrafik_3D)
		{
			try 
			{
				// Raumgrafik_3D tells the caller whether a room was drawn. It is set first so it
				// holds a value on every path, including the catch.
				Raumgrafik_3D = true;
				// A plain background is used when no room style is chosen (0), the plane display
				// is below 4, no bitmap exists yet, or AktGen or GenNull is set. In that case the
				// form and the bitmap are only filled with palette colour 0.
				if(Raumgrafik == 0 || CL3DGlobals.Ebenen_Darstellung < 4 || BGlobals.BitmapGrafik == null || CL3DGlobals.AktGen || CL3DGlobals.GenNull)
				{   // Work in LFE-auswerten-Mode.
					Raumgrafik_3D = false;
					BPrj.BackColor = CL3DGlobals.ZellenPal[0];
					if(BGlobals.BitmapGrafik != null)
					{   // Kann sein, dass noch keins ist, vorletzens wegen LEFE-Auswerten.
						BGlobals.BitmapGrafik.Clear(CL3DGlobals.ZellenPal[0]);
					}
				}
				else
				{   // Draw image in LIFE-Auswerten-Mode.
					// The floor size is the client size divided by Raumfaktor * 0.5 + 1 on each
					// axis, centred by default. 800 x 600 with factor (2, 2) gives a 400 x 300
					// floor at (200, 150); a factor of 0 makes the floor fill the whole client
					// area.
					RaumbodenRect.Height = (int)(BGlobals.GDIPlusClientSize.Height / (Raumfaktor.Y * 0.5f + 1f));
					RaumbodenRect.Y = (BGlobals.GDIPlusClientSize.Height - RaumbodenRect.Height) / 2;
					RaumbodenRect.Width = (int)(BGlobals.GDIPlusClientSize.Width / (Raumfaktor.X * 0.5f + 1f));
					RaumbodenRect.X = (BGlobals.GDIPlusClientSize.Width - RaumbodenRect.Width) / 2;
					// Display 5 moves the floor to the top-left corner and display 6 to the
					// bottom-right; 4 keeps it centred. The adjusted rectangle goes back to the
					// caller through the ref parameter and is then drawn with the larger of the
					// two factors.
					if(CL3DGlobals.Ebenen_Darstellung == 5)
					{
						RaumbodenRect.X = RaumbodenRect.Y = 0;
					}
					else if(CL3DGlobals.Ebenen_Darstellung == 6)
					{
						RaumbodenRect.X = BGlobals.GDIPlusClientSize.Width - RaumbodenRect.Width;
						RaumbodenRect.Y = BGlobals.GDIPlusClientSize.Height - RaumbodenRect.Height;
					}
					//  effectively draws the background.
					Hintergrund(RaumbodenRect, Math.Max(Raumfaktor.X, Raumfaktor.Y), Raumgrafik, CL3DGlobals.ZellenPal[0], Farbenwechsel, ref HatchStyle);
				}
			}
			catch(Exception ex)
			{
				// A failure while drawing reports that no 3D room was drawn and is logged.
				Raumgrafik_3D = false;
				BPrj.Ausnahmeprotokollierung(ex, true);
			}
		}

		/// <remarks>
		/// The background are bitmaps, that get a new colour with each new presentation.
		/// </remarks>
		/// <overloads>
		/// This fuction calls the next functions:
		/// - 1. Raumfarben
		/// - 2. Hatchmuster
		/// - 3. PathGradientmuster
		/// - 4. PathGradient_Farbmuster
		/// - 5. HgrLinien </overloads>
		/// <summary>
		/// This function draws the background.
		/// </summary>
		public void Hintergrund(Rectangle RaumbodenRect, float Raumfaktor, 
				int Raumgrafik, Color Hintergrundfarbe, bool Farbenwechsel, ref int HatchStyle)
		{
			// Room style: 1 and any unknown value give coloured walls; 2 adds a hatch pattern and
			// a light wash over them; 3 uses path gradients only; 4 adds perspective line groups.
			// Every style ends with the black floor frame and the four corner edges.
			Pen RbLinien;			// Colour and width of the edge of ground

			switch(Raumgrafik)
			{
				case 1:
				default:
					Raumfarben(RaumbodenRect, Raumfaktor, Hintergrundfarbe, Farbenwechsel);
					break;
				case 2:
					Raumfarben(RaumbodenRect, Raumfaktor, Hintergrundfarbe, Farbenwechsel);
					Hatchmuster(RaumbodenRect, Raumfaktor, Farbenwechsel, ref HatchStyle);
					PathGradientmuster(RaumbodenRect);
					break;
				case 3:
					PathGradient_Farbmuster(RaumbodenRect, Raumfaktor, Farbenwechsel);
					break;
				case 4:
					// Style 4 draws its lines with CL3DGlobals.Raumfaktor, the per-axis factor,
					// not with the single largest factor passed in.
					Raumfarben(RaumbodenRect, Raumfaktor, Hintergrundfarbe, Farbenwechsel);
					// Draw colored lines around the plane and the outward edges of the walls.
					HgrLinien(RaumbodenRect, CL3DGlobals.Raumfaktor);
					break;
			}
			// Draw rectangle frame (width 1) taking into account the room-scale defined.
			RbLinien = new Pen(Color.Black, 1);
			try
			{
				// The floor frame plus one line from each client corner to the matching floor
				// corner gives the view into a box.
				BGlobals.BitmapGrafik.DrawRectangle(RbLinien, RaumbodenRect);
				BGlobals.BitmapGrafik.DrawLine(RbLinien, 0, 0, RaumbodenRect.Left, RaumbodenRect.Top);
				BGlobals.BitmapGrafik.DrawLine(RbLinien, BGlobals.GDIPlusClientSize.Width, 0, RaumbodenRect.Right, RaumbodenRect.Top);
				BGlobals.BitmapGrafik.DrawLine(RbLinien, 0, BGlobals.GDIPlusClientSize.Height, RaumbodenRect.Left, RaumbodenRect.Bottom);
				BGlobals.BitmapGrafik.DrawLine(RbLinien, BGlobals.GDIPlusClientSize.Width - 1, BGlobals.GDIPlusClientSize.Height, RaumbodenRect.Right, RaumbodenRect.Bottom);
			}
			finally 
			{
				if(RbLinien != null) 
				{	// BGlobals.BitmapGrafik.DrawLine(RbLinien, ...) needs the Pen RbLinien! That is the reason 
					// for the 'Unschädlichmachung' of the RbPen at the end.
					RbLinien.Dispose();
				}
			}
		}

		/// <overloads>
		/// Called from the function 'Raumgrafik'. It creates a backgroud picture with right-angled background,
		/// which gets a new colour with each change. 
		/// </overloads>
		/// <summary>
		/// This function creates the background with a different colour in the edge of the floor.
		/// </summary>
		private void Raumfarben(Rectangle RaumbodenRect, float Raumfaktor, Color Hintergrundfarbe, bool Farbwechsel)
		{
			// Plg_Pointbound is reused across the four steps. Each step overwrites only two
			// corners and keeps the other two from the step before, so the steps must run in this
			// order: left, top, right, bottom wall.
			Point[] Plg_Pointbound = new Point[4];	// Are the corners of the field
			Point PtVon;		// Start point for the colour-gradient on the workground-wall.
			Point PtNach;		// End point for the colour-gradient on the workground-wall.
			LinearGradientBrush LgrBr;			// Colour of the wall-surface
			SolidBrush SlBr = new SolidBrush(Color.Blue);	// Colour of the workground

			// === Färbung der Raumwände =================== 
			// Steps of the wall-colour-gradient
			// Step 1 ------
			Plg_Pointbound[0].X = 0;
			// Left wall: the client's left edge from (0, H) up to (0, 0), joined to the floor's
			// left edge.
			Plg_Pointbound[0].Y = BGlobals.GDIPlusClientSize.Height;
			Plg_Pointbound[1].X = RaumbodenRect.Left;
			Plg_Pointbound[1].Y = RaumbodenRect.Bottom;
			Plg_Pointbound[2].X = RaumbodenRect.Left;
			Plg_Pointbound[2].Y = RaumbodenRect.Top;
			Plg_Pointbound[3].X = 0;
			Plg_Pointbound[3].Y = 0;
			// The gradient runs horizontally from the screen edge to the floor edge at mid height.
			PtVon = new Point(0, BGlobals.GDIPlusClientSize.Height / 2);
			PtNach = new Point(RaumbodenRect.Left, PtVon.Y);
			// Colouring of the wall-surface
			Color Stufe_1;	// First colour
			Color Stufe_2;	// Second colour
			// With Farbwechsel a new random colour is drawn and stored in Farbe_Links. Without it
			// the stored colour is reused, so redraws keep their colours.
			if(Farbwechsel)
			{   // Depending on the arguments random colours are indicated.
				Stufe_2 = Stufe_1 = Farbe_Links = Color.FromArgb(BGlobals.rand.Next(256), 
                                                                 BGlobals.rand.Next(256), 
                                                                 BGlobals.rand.Next(256));
			}
			else
			{   // Colour is now Farbe_Links.
				Stufe_2 = Stufe_1 = Farbe_Links;
			}
			// The floor end is dimmed with the room factor and the screen end with 0.5, so with a
			// factor above 0.5 the wall gets darker towards the floor.
			Diffuse_Reflexion(ref Stufe_2, Raumfaktor);
			Diffuse_Reflexion(ref Stufe_1, 0.5f);
			// Colour of the wall-surface.
			if(PtVon != PtNach)
			{
				// A LinearGradientBrush cannot be built from two equal points, so a wall of zero
				// width, where the floor touches the client edge, is skipped.
				using (LgrBr = new LinearGradientBrush(PtVon, PtNach, Stufe_1, Stufe_2))
				{
					// Filling the wall-surface.
					BGlobals.BitmapGrafik.FillPolygon(LgrBr, Plg_Pointbound);
				}
			}
			// Step 2 ------
			Plg_Pointbound[0].X = BGlobals.GDIPlusClientSize.Width;
			Plg_Pointbound[0].Y = 0;
			Plg_Pointbound[1].X = RaumbodenRect.Right;
			Plg_Pointbound[1].Y = RaumbodenRect.Top;
			// Vertical gradient from the top edge down to the floor top at mid width.
			PtVon = new Point(BGlobals.GDIPlusClientSize.Width / 2, 0);
			PtNach = new Point(PtVon.X, RaumbodenRect.Top);
			// Switch between one or several colours in the wall-image that borders the floor.
			if(Farbwechsel)
			{
				Stufe_2 = Stufe_1 = Farbe_Oben = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
			}
			else
			{
				Stufe_2 = Stufe_1 = Farbe_Oben;
			}
			Diffuse_Reflexion(ref Stufe_2, Raumfaktor);
			Diffuse_Reflexion(ref Stufe_1, 0.5f);
			if(PtVon != PtNach)
			{
				using(LgrBr = new LinearGradientBrush(PtVon, PtNach, Stufe_1, Stufe_2))
				{
					// Draws the colored frame.
					BGlobals.BitmapGrafik.FillPolygon(LgrBr, Plg_Pointbound);
				}
			}
			// Step 3 ------
			Plg_Pointbound[2].X = RaumbodenRect.Right;
			// Right wall: corners 2 and 3 become the floor's bottom-right and (W, H). Corners 0
			// and 1 stay from the top wall.
			Plg_Pointbound[2].Y = RaumbodenRect.Bottom;
			Plg_Pointbound[3].X = BGlobals.GDIPlusClientSize.Width;
			Plg_Pointbound[3].Y = BGlobals.GDIPlusClientSize.Height;
			PtVon = new Point(BGlobals.GDIPlusClientSize.Width, BGlobals.GDIPlusClientSize.Height / 2);
			PtNach = new Point(RaumbodenRect.Right, PtVon.Y);
			// Both branches use Farbe_Links, so the right wall always matches the left wall and no
			// new random colour is drawn here.
			if(Farbwechsel)
			{
				Stufe_1 = Stufe_2 = Farbe_Links;
			}
			else
			{
				Stufe_1 = Stufe_2 = Farbe_Links;
			}
			Diffuse_Reflexion(ref Stufe_2, Raumfaktor);
			Diffuse_Reflexion(ref Stufe_1, 0.5f);
			if(PtVon != PtNach)
			{
				using(LgrBr = new LinearGradientBrush(PtVon, PtNach, Stufe_1, Stufe_2))
				{
					BGlobals.BitmapGrafik.FillPolygon(LgrBr, Plg_Pointbound);
				}
			}
			// Step 4 ------
			Plg_Pointbound[0].X = 0;
			// Bottom wall: corners 0 and 1 become (0, H) and the floor's bottom-left. Together
			// with the floor's bottom-right and (W, H), kept from the right wall, they complete
			// the trapeze.
			Plg_Pointbound[0].Y = BGlobals.GDIPlusClientSize.Height;
			Plg_Pointbound[1].X = RaumbodenRect.Left;
			Plg_Pointbound[1].Y = RaumbodenRect.Bottom;
			// Vertical gradient from the bottom edge up to the floor bottom at mid width.
			PtVon = new Point(BGlobals.GDIPlusClientSize.Width / 2, BGlobals.GDIPlusClientSize.Height);
			PtNach = new Point(PtVon.X, RaumbodenRect.Bottom);
			if(Farbwechsel)
			{
				Stufe_2 = Stufe_1 = Farbe_Unten = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
			}
			else
			{
				Stufe_2 = Stufe_1 = Farbe_Unten;
			}
			Diffuse_Reflexion(ref Stufe_2, Raumfaktor);
			Diffuse_Reflexion(ref Stufe_1, 0.5f);
			if(PtVon != PtNach)
			{
				using(LgrBr = new LinearGradientBrush(PtVon, PtNach, Stufe_1, Stufe_2))
				{
					BGlobals.BitmapGrafik.FillPolygon(LgrBr, Plg_Pointbound);
				}
			}
			// Colouring of the floor ======
			// Is to recounted because it can go from one function to another.
			Diffuse_Reflexion(ref Hintergrundfarbe, Raumfaktor);
			// Colours the floor.
			SlBr.Color = Hintergrundfarbe;
			// The floor is filled last, over the inner wall edges, with the background colour
			// dimmed once by the room factor. The argument is a copy of the Color value, so the
			// caller's colour is unchanged.
			BGlobals.BitmapGrafik.FillRectangle(SlBr, RaumbodenRect);
			SlBr.Dispose();
		}

		/// <overloads>
		/// The function draws a grid into the floor area. 
		/// </overloads>
		/// <summary>
		/// The function draws a grid into the floor area. </summary>
		/// <param name="RaumbodenRect"> Are the boarders of the computer's floor (rectangle) at times of graphic computer mode.</param>
		private void Hatchmuster(Rectangle RaumbodenRect, float Raumfaktor, bool Musterwechsel, ref int HatchStyle)
		{
			// Draws the same hatch on the left, top and right walls but not on the bottom wall.
			// The hatch background is Color.Empty, so the colours beneath show through.
			Point[] Plg_Pointbound = new Point[4];	// Are the corners of the field.
			HatchBrush HtBr;
				
			// Selecting the (first) pattern index.
			if(HatchStyle < 6 || HatchStyle > 52)
			{
				// An index outside 6 to 52, including the field's initial 0, starts again at 6.
				HatchStyle = 6;
			}
			// === Designation of the motive in the wall areas.
			// Define an array of points specifying the lines of the trapeze (left wall).
			Plg_Pointbound[0].X = 0;
			Plg_Pointbound[0].Y = BGlobals.GDIPlusClientSize.Height;
			Plg_Pointbound[1].X = RaumbodenRect.Left;
			Plg_Pointbound[1].Y = RaumbodenRect.Bottom;
			Plg_Pointbound[2].X = RaumbodenRect.Left;
			Plg_Pointbound[2].Y = RaumbodenRect.Top;
			Plg_Pointbound[3].X = 0;
			Plg_Pointbound[3].Y = 0;
			// White dimmed by the room factor, so the pattern fades as the factor grows.
			Color HatchMusterFarbe = Color.White;
			Diffuse_Reflexion(ref HatchMusterFarbe, Raumfaktor);
			// Creating the hatch pattern.
			HtBr = new HatchBrush((System.Drawing.Drawing2D.HatchStyle)HatchStyle, HatchMusterFarbe, Color.Empty);
			// Fill polygon for the left side of the wall using HatchBrush.
			BGlobals.BitmapGrafik.FillPolygon(HtBr, Plg_Pointbound);

			// Define an array of points specifying the lines of the trapeze (upper wall).
			Plg_Pointbound[0].X = BGlobals.GDIPlusClientSize.Width;
			Plg_Pointbound[0].Y = 0;	// Upper right corner of the upper wall.
			Plg_Pointbound[1].X = RaumbodenRect.Right;
			Plg_Pointbound[1].Y = RaumbodenRect.Top;
			// Fill polygon for the upper wall with the hatch brush.
			BGlobals.BitmapGrafik.FillPolygon(HtBr, Plg_Pointbound);

			// Define an array of points specifying the lines of the trapeze (right wall).
			Plg_Pointbound[2].X = RaumbodenRect.Right;
			// As in Raumfarben, only two corners change per wall, so the order left, top, right
			// matters.
			Plg_Pointbound[2].Y = RaumbodenRect.Bottom;
			Plg_Pointbound[3].X = BGlobals.GDIPlusClientSize.Width;	// Lower right corner of the lower wall
			Plg_Pointbound[3].Y = BGlobals.GDIPlusClientSize.Height;
			// Fill polygon for the right side of the wall using HatchBrush.
			BGlobals.BitmapGrafik.FillPolygon(HtBr, Plg_Pointbound);
			// One brush serves all three walls and is disposed after the last fill.
			HtBr.Dispose();
			
			// Calculating the next pattern index.
			if(Musterwechsel)
			{
				// Advances by one on each redraw with a pattern change, wrapping from 52 back to
				// 6. The new index is first used at the next call.
				if(++HatchStyle > 52)
				{	// Index range (6 to 52)
					HatchStyle = 6;
				}
			}
		}

		/// <overloads>
		/// This function draws a grid into the floor area. </overloads>
		/// <summary>
		/// The function simulates the fall-off of light on the walls.
		///  </summary>
		/// <param name="RaumbodenRect">Are the boarders of the computer's floor (rectangle) at times of graphic computer mode.</param>
		private void PathGradientmuster(Rectangle RaumbodenRect)
		{
			Point[] Plg_Pointbound = new Point[4];	// Are the corners of the field
			PathGradientBrush PthBr;

			// If the bottom wall is more than 10 pixels high the light wash goes there; otherwise
			// it goes on the top wall.
			if((BGlobals.GDIPlusClientSize.Height - RaumbodenRect.Bottom) > 10)
			{	// The floor is still represented by the wall.
				Plg_Pointbound[0].X = 0;
				Plg_Pointbound[0].Y = BGlobals.GDIPlusClientSize.Height;
				Plg_Pointbound[1].X = RaumbodenRect.Left;
				Plg_Pointbound[1].Y = RaumbodenRect.Bottom;
				Plg_Pointbound[2].X = RaumbodenRect.Right;
				Plg_Pointbound[2].Y = RaumbodenRect.Bottom;
				Plg_Pointbound[3].X = BGlobals.GDIPlusClientSize.Width;
				Plg_Pointbound[3].Y = BGlobals.GDIPlusClientSize.Height;
			}
			else
			{	// Boundary bottom, necessary for simulation of the second reflection
				Plg_Pointbound[0].X = 0;
				Plg_Pointbound[0].Y = 0;
				Plg_Pointbound[1].X = RaumbodenRect.Left;
				Plg_Pointbound[1].Y = RaumbodenRect.Top;
				Plg_Pointbound[2].X = RaumbodenRect.Right;
				Plg_Pointbound[2].Y = RaumbodenRect.Top;
				Plg_Pointbound[3].X = BGlobals.GDIPlusClientSize.Width;
				Plg_Pointbound[3].Y = 0;
			}
			// Clamp draws the gradient once without tiling. The same brush is used twice: first
			// for the wall with a faint white centre (alpha 25 of 255), then for the floor
			// rectangle with a faint lime centre.
			using(PthBr = new PathGradientBrush(Plg_Pointbound, WrapMode.Clamp))
			{	// Parts of the walls are noted.
				PthBr.CenterColor = Color.FromArgb(25, Color.White);
				BGlobals.BitmapGrafik.FillPolygon(PthBr, Plg_Pointbound);
				// Central area
				PthBr.CenterColor = Color.FromArgb(25, Color.Lime);
				// The centre point is the floor's middle.
				PthBr.CenterPoint = new Point(RaumbodenRect.X + RaumbodenRect.Width/2, RaumbodenRect.Y + RaumbodenRect.Height/2);
				BGlobals.BitmapGrafik.FillRectangle(PthBr, RaumbodenRect);
			}
		}

		/// <overloads>
		/// This function draws a grid into the floor area. </overloads>
		/// <summary> The function simulates the fall-off of light on the walls.
		///  </summary>
		/// <param name="RaumbodenRect">Are the boarders of the computer's floor.</param>
		private void PathGradient_Farbmuster(Rectangle RaumbodenRect, float Raumfaktor, bool Farbenwechsel)
		{
			Point[] Plg_Pointbound = new Point[4];	// Are the corners of the field
			PathGradientBrush PthBr;				// Colouring of the walls.

			try
			{
				// New random edge and centre colours are drawn only with Farbenwechsel; otherwise
				// the stored ones give the same picture again.
				if(Farbenwechsel)	// Random colours
				{
					SurroundColor[0] = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
					SurroundColor[1] = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
					SurroundColor[2] = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
					SurroundColor[3] = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
					Zentralfarbe = Color.FromArgb(BGlobals.rand.Next(256), BGlobals.rand.Next(256), BGlobals.rand.Next(256));
				}
				// Painting the left wall to the inside.
				Plg_Pointbound[0].X = 0;
				Plg_Pointbound[0].Y = BGlobals.GDIPlusClientSize.Height;
				Plg_Pointbound[1].X = RaumbodenRect.Left;
				Plg_Pointbound[1].Y = RaumbodenRect.Bottom;
				Plg_Pointbound[2].X = RaumbodenRect.Right;
				Plg_Pointbound[2].Y = RaumbodenRect.Bottom;
				Plg_Pointbound[3].X = BGlobals.GDIPlusClientSize.Width;
				Plg_Pointbound[3].Y = BGlobals.GDIPlusClientSize.Height;

				// The bottom wall is drawn only when it is more than 10 pixels high. Its colours
				// come from a four-step ColorBlend at positions 0, 0.3, 0.6 and 1.0 across the
				// gradient.
				if((BGlobals.GDIPlusClientSize.Height - RaumbodenRect.Bottom) > 10)
				{	// Coloured floor is part of the wall.
					using(PthBr = new PathGradientBrush(Plg_Pointbound,	WrapMode.Clamp))
					{	// Colour of the walls
						// A clone is dimmed so the stored SurroundColor values stay undimmed for
						// the next redraw. Entry 0 is left at full brightness.
						Color[] LRF_1 = (Color[])SurroundColor.Clone();
						Diffuse_Reflexion(ref LRF_1[1], Raumfaktor);
						Diffuse_Reflexion(ref LRF_1[2], Raumfaktor);
						Diffuse_Reflexion(ref LRF_1[3], Raumfaktor);
						ColorBlend Verlauf = new ColorBlend();
						Verlauf.Colors = LRF_1;
						Verlauf.Positions = new float[] { 0.0f, 0.3f, 0.6f, 1.0f};
						PthBr.InterpolationColors = Verlauf;
						BGlobals.BitmapGrafik.FillPolygon(PthBr, Plg_Pointbound);
					}
				}
				// Painting the upper wall to the inside.
				Plg_Pointbound[0].X = BGlobals.GDIPlusClientSize.Width;
				Plg_Pointbound[0].Y = 0;
				Plg_Pointbound[1].X = RaumbodenRect.Right;
				Plg_Pointbound[1].Y = RaumbodenRect.Top;
				Plg_Pointbound[2].X = RaumbodenRect.Left;
				Plg_Pointbound[2].Y = RaumbodenRect.Top;
				Plg_Pointbound[3].X = 0;
				Plg_Pointbound[3].Y = 0;
				
				// The top wall is skipped when the floor top lies on the client's top edge, where
				// the polygon has no height.
				if(Plg_Pointbound[0].Y != Plg_Pointbound[1].Y && Plg_Pointbound[2].Y != Plg_Pointbound[3].Y)
				{	// If x of the wall to the right was at the border, bounding the floor = 0...
					// Uses the TileFlipXY wrap mode. The centre takes SurroundColor[0], dimmed,
					// and each of the four corners gets one edge colour.
					using(PthBr = new PathGradientBrush(Plg_Pointbound,	WrapMode.TileFlipXY))
					{	// Colour of the wall 
						Color CL1 = SurroundColor[0];
						Diffuse_Reflexion(ref CL1, Raumfaktor);
						PthBr.CenterColor = CL1;
						PthBr.SurroundColors = (Color[])SurroundColor.Clone();
						// Triangular blend: the centre colour peaks 40 percent of the way in from
						// the edge, at 60 percent strength.
						PthBr.SetBlendTriangularShape(0.4f, 0.6f);
						BGlobals.BitmapGrafik.FillPolygon(PthBr, Plg_Pointbound);
					}
				}
				// Painting of the left wall to the outside.
				Plg_Pointbound[0].X = 0;
				Plg_Pointbound[0].Y = 0;
				Plg_Pointbound[1].X = RaumbodenRect.Left;
				Plg_Pointbound[1].Y = RaumbodenRect.Top;
				Plg_Pointbound[2].X = RaumbodenRect.Left;
				Plg_Pointbound[2].Y = RaumbodenRect.Bottom;
				Plg_Pointbound[3].X = 0;
				Plg_Pointbound[3].Y = BGlobals.GDIPlusClientSize.Height;
				// The left wall is skipped when the floor touches the left client edge.
				if(Plg_Pointbound[0].X != Plg_Pointbound[1].X && Plg_Pointbound[2].X != Plg_Pointbound[3].X)
				{	// If y of the wall upwards was on the border, bounding the floor = 0...
					using(PthBr = new PathGradientBrush(Plg_Pointbound,	WrapMode.Clamp))
					{	// Colour of the wall
						Color CL1 = Zentralfarbe;
						Diffuse_Reflexion(ref CL1, Raumfaktor);
						PthBr.CenterColor = CL1;
						PthBr.SurroundColors = (Color[])SurroundColor.Clone();
						PthBr.SetBlendTriangularShape(0.5f, 0.5f);
						BGlobals.BitmapGrafik.FillPolygon(PthBr, Plg_Pointbound);
					}
				}
				// Painting the right wall to the outside.
				Plg_Pointbound[0].X = BGlobals.GDIPlusClientSize.Width;
				Plg_Pointbound[0].Y = 0;
				Plg_Pointbound[1].X = RaumbodenRect.Right;
				Plg_Pointbound[1].Y = RaumbodenRect.Top;
				Plg_Pointbound[2].X = RaumbodenRect.Right;
				Plg_Pointbound[2].Y = RaumbodenRect.Bottom;
				Plg_Pointbound[3].X = BGlobals.GDIPlusClientSize.Width;
				Plg_Pointbound[3].Y = BGlobals.GDIPlusClientSize.Height;
				// The right wall is skipped when the floor touches the right client edge.
				if(Plg_Pointbound[0].X != Plg_Pointbound[1].X && Plg_Pointbound[2].X != Plg_Pointbound[3].X)
				{	// If y of the wall upwards was on the border, bounding the floor = 0...
					using(PthBr = new PathGradientBrush(Plg_Pointbound,	WrapMode.Clamp))
					{	// Colour of the wall
						Color CL2 = Zentralfarbe;
						Diffuse_Reflexion(ref CL2, Raumfaktor);
						PthBr.CenterColor = CL2;
						PthBr.SurroundColors = (Color[])SurroundColor.Clone();
						PthBr.SetBlendTriangularShape(0.5f, 0.5f);
						BGlobals.BitmapGrafik.FillPolygon(PthBr, Plg_Pointbound);
					}
				}
				// Painting the floor to the inside.
				Plg_Pointbound[0].X = RaumbodenRect.Left;
				Plg_Pointbound[0].Y = RaumbodenRect.Top;
				Plg_Pointbound[1].X = RaumbodenRect.Right;
				Plg_Pointbound[1].Y = RaumbodenRect.Top;
				Plg_Pointbound[2].X = RaumbodenRect.Right;
				Plg_Pointbound[2].Y = RaumbodenRect.Bottom;
				Plg_Pointbound[3].X = RaumbodenRect.Left;
				Plg_Pointbound[3].Y = RaumbodenRect.Bottom;
				// The floor always gets a gradient with the dimmed centre colour and the four edge
				// colours at its corners.
				using(PthBr = new PathGradientBrush(Plg_Pointbound,	WrapMode.Clamp))
				{	// Colour of the wall 
					Color CL3 = Zentralfarbe;
					Diffuse_Reflexion(ref CL3, Raumfaktor);
					PthBr.CenterColor = CL3;
					// Center of the floor
					PthBr.CenterPoint = new Point(RaumbodenRect.X + RaumbodenRect.Width/2, RaumbodenRect.Y + RaumbodenRect.Height/2);
					PthBr.SurroundColors = (Color[])SurroundColor.Clone();
					PthBr.SetBlendTriangularShape(0.5f, 0.5f);
					BGlobals.BitmapGrafik.FillPolygon(PthBr, Plg_Pointbound);
				}
			}
			catch(Exception ex)
			{
				// A failed brush or fill is logged, and the walls drawn so far stay in the bitmap.
				BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
			}
		}

		/// <overloads>
		/// This function emulates diffuse reflection.
		/// </overloads>
		/// <summary>
		/// This function emulates diffuse reflection.
		/// </summary>
		public void Diffuse_Reflexion(ref Color Farbwert, float Raumfaktor)
		{
			// Darkens a colour by a quadratic fall-off. The room factor f is first scaled by (200
			// - L) / L with L = Umgebungslichtwert, then each channel is divided by 1 + 0.1 f +
			// 0.03 f². L = 100 leaves f unchanged; f = 2 gives 1.32 and turns red 200 into 151; f
			// = 0.5 gives 1.0575 and 189.
			int red = Farbwert.R;
			int green = Farbwert.G;
			int blue = Farbwert.B;

			// L = 0 means no ambient light: the factor becomes 1E6 and every channel ends at 0,
			// which is black.
			if (CL3DGlobals.Umgebungslichtwert != 0)
			{
				// L above 200 makes the factor negative, and the divisor can then drop below 1
				// (lowest about 0.917 at f = -1.67), brightening the colour. The divisor never
				// reaches 0 because the quadratic has no real root.
				Raumfaktor *= (200f - CL3DGlobals.Umgebungslichtwert) / CL3DGlobals.Umgebungslichtwert;
			}
			else 
			{
				Raumfaktor = 1E6f;
			}
			float Intensitaet;      // factor
			float Intensitaetswert = 1f;
			const float K_a3 = 0.1f;
			const float K_a4 = 0.03f;
			Intensitaet = Intensitaetswert + K_a3 * Raumfaktor + K_a4 * Raumfaktor * Raumfaktor;

            // The cap at 255 is needed for divisors below 1. Alpha is not carried over, so the
            // result is always opaque.
            red = Math.Min((int)(red / Intensitaet), 255);
            green = Math.Min((int)(green / Intensitaet), 255);
			blue = Math.Min((int)(blue / Intensitaet), 255);
			Farbwert = Color.FromArgb(red, green, blue);
		}

		/// <overloads>
		/// Draws the line groups on the walls.
		/// </overloads>
		/// <summary>
		/// Draws the line groups on the walls. </summary>
		/// <param name="RaumBodenRect">Boarders of the plane</param>
		private void HgrLinien(Rectangle RaumBodenRect, CLIFE3D_GLOBALS.PointF Raumfaktor)
		{
			// Four line groups, one per wall. Lines on the left and right walls start every 3
			// pixels along the screen edge, on the top every 2 and on the bottom every 4, and each
			// group fans in to the matching floor edge.
			int Breite = 3; 
			int Abstand;
			Point BoundStart = Point.Empty, Boundzielstart = Point.Empty, BoundFinish = Point.Empty;

			Breite = 3;
			// Abstand is the first offset on the floor edge: the edge spacing scaled like the
			// floor. Spacing 3 with factor 2 gives (int)(3 / 2) = 1.
			Abstand = (int)(Breite / (Raumfaktor.Y * 0.5f + 1f));
			BoundStart.X = 0;
			BoundStart.Y = Breite;
			BoundFinish.X = 0;
			BoundFinish.Y = BGlobals.GDIPlusClientSize.Height - Breite;
			Boundzielstart.X = RaumBodenRect.Left;
			Boundzielstart.Y = RaumBodenRect.Top + Abstand;
			// Side walls step in y, so they use the vertical factor Raumfaktor.Y; the top and
			// bottom groups use Raumfaktor.X.
			Linienschar(BoundStart, BoundFinish, Boundzielstart, Raumfaktor.Y, Breite, false);
			Breite = 3;
			Abstand = (int)(Breite / (Raumfaktor.Y * 0.5f + 1f));
			BoundStart.X = BGlobals.GDIPlusClientSize.Width;
			BoundStart.Y = Breite;
			BoundFinish.X = BGlobals.GDIPlusClientSize.Width;
			BoundFinish.Y = BGlobals.GDIPlusClientSize.Height - Breite;
			Boundzielstart.X = RaumBodenRect.Right;
			Boundzielstart.Y = RaumBodenRect.Top + Abstand;
			Linienschar(BoundStart, BoundFinish, Boundzielstart, Raumfaktor.Y, Breite, false);
			Breite = 2;
			Abstand = (int)(Breite / (Raumfaktor.X * 0.5f + 1f));
			BoundStart.X = Breite;
			BoundStart.Y = 0;
			BoundFinish.X = BGlobals.GDIPlusClientSize.Width - Breite;
			BoundFinish.Y = 0;
			Boundzielstart.X = RaumBodenRect.Left + Abstand;
			Boundzielstart.Y = RaumBodenRect.Top;
			Linienschar(BoundStart, BoundFinish, Boundzielstart, Raumfaktor.X, Breite, false);
			Breite = 4;
			Abstand = (int)(Breite / (Raumfaktor.X * 0.5f + 1f));
			BoundStart.X = Breite;
			BoundStart.Y = BGlobals.GDIPlusClientSize.Height;
			BoundFinish.X = BGlobals.GDIPlusClientSize.Width - Breite;
			BoundFinish.Y = BGlobals.GDIPlusClientSize.Height;
			Boundzielstart.X = RaumBodenRect.Left + Abstand;
			Boundzielstart.Y = RaumBodenRect.Bottom;
			Linienschar(BoundStart, BoundFinish, Boundzielstart, Raumfaktor.X, Breite, false);
		}

		/// <summary>
		/// This function generates a group of lines.
		/// </summary>
		/// <param name="LStart_Anf">Start Point from the line. </param>
		/// <param name="LStart_End">End Point from the line. </param>
		/// <param name="LZiel_Anf">Start Point from the line.</param>
		/// <param name="Raumfaktor">The share from the computer's graphic area to 'render-space-area'</param>
		/// <param name="LAbstand_Start">A noticed distance.</param>
		/// <param name="LAbstZiel_Abnahme">Switch between positive and negative change of the distance.</param>
		private void Linienschar(Point LStart_Anf, Point LStart_End, Point LZiel_Anf, 
							float Raumfaktor, int LAbstand_Start, bool LAbstZiel_Abnahme)
		{
			// MerkeDezAbst carries the fraction left over from each target step, so the
			// whole-pixel steps on the target edge average exactly LAbstand_Start / (Raumfaktor *
			// 0.5 + 1).
			float MerkeDezAbst = 0;
			int Startwert, Endwert, AbstGanz;
			Point Tausch;
			// Correcting the comparison values and the switch coordinates.
			if(LStart_Anf.X == LStart_End.X)
			{	// Is a vertical line and the step 'distance' difference's orientation is in y.
				// Equal x marks a vertical edge, which is stepped in y; otherwise the edge is
				// taken as horizontal and stepped in x.
				Startwert = LStart_Anf.Y;
				Endwert = LStart_End.Y;
			}
			else
			{	// Is a horizontal line and the step 'distance' difference's orientation is in x.
				Startwert = LStart_Anf.X;
				Endwert = LStart_End.X;
			}
			// Related to the expectations step from low to high value.
			if(Startwert > Endwert)
			{
				// Start and end are swapped when given from high to low, so the loop always steps
				// upwards.
				AbstGanz = Startwert;
				Startwert = Endwert;
				Endwert = AbstGanz;
				Tausch = LStart_Anf;
				LStart_Anf = LStart_End;
				LStart_End = Tausch;
			}
			Pen Farbe_Pen = new Pen(Color.Black, 1);		// LinienFarbe
			// One line per step until the start passes the end. Going from y 3 to 597 in steps of
			// 3 draws 199 lines.
			while(Startwert <= Endwert)
			{	// Draws the line.
				BGlobals.BitmapGrafik.DrawLine(Farbe_Pen, LStart_Anf.X, LStart_Anf.Y, LZiel_Anf.X, LZiel_Anf.Y);
				// Example: spacing 3 and factor 2 give 1.5 per step, so the target moves 1, 2, 1,
				// 2 pixels while the start moves 3 each time, which narrows the lines towards the
				// floor.
				MerkeDezAbst += (LAbstand_Start / (Raumfaktor * 0.5f + 1f));
				AbstGanz = (int)MerkeDezAbst;
				MerkeDezAbst -= AbstGanz;
				Startwert += LAbstand_Start;
				if(LStart_Anf.X == LStart_End.X)
				{	// Vertikal steps.
					LStart_Anf.Y += LAbstand_Start;
					// LAbstZiel_Abnahme chooses whether the target moves against or with the start
					// direction. HgrLinien always passes false.
					if(LAbstZiel_Abnahme)
					{	// Diminution of the distance.
						LZiel_Anf.Y -= AbstGanz;
					}
					else
					{	// Expansion of the distance.
						LZiel_Anf.Y += AbstGanz;
					}
				}
				else
				{	// Horizontal steps.
					LStart_Anf.X += LAbstand_Start;
					if(LAbstZiel_Abnahme)
					{	// Diminution of the distance.
						LZiel_Anf.X -= AbstGanz;
					}
					else
					{	// Expanding the distance.
						LZiel_Anf.X += AbstGanz;
					}
				}
			}
			Farbe_Pen.Dispose();
		}

		/// <summary>
		/// Same parameters as Rollbalkenverw, for re-posting a call onto the panel's thread.
		/// </summary>
		private delegate void RollbalkenverwDelegate(Point VertRbGr, Point HorzRbGr, Point AbgriffPos, bool Aktualisieren);

		/// <summary>
		/// The function reads and analyses the focus role-bar values.
		/// </summary>
		/// <param name="VertRbGr">Range of the vertical scrollbar.</param>
		/// <param name="HorzRbGr">Range of the horizontal scrollbar.</param>
		/// <param name="AbgriffPos">Actual focus position</param>
		public void Rollbalkenverw(Point VertRbGr, Point HorzRbGr, Point AbgriffPos, bool Aktualisieren)
		{	// Fired by a thread other than the thread that created the control?
			// The scroll bars belong to FormPanel. A call from another thread is queued there with
			// BeginInvoke and returns at once.
			if (BGlobals.FormPanel.InvokeRequired)
			{
				RollbalkenverwDelegate d = new RollbalkenverwDelegate(Rollbalkenverw);
				BGlobals.FormPanel.BeginInvoke(d, new object[]{VertRbGr, HorzRbGr, 
					AbgriffPos, Aktualisieren});
			}
			else
			{
				try
				{
					// The vertical bar is touched only when its range or the thumb's y changed, or
					// when Aktualisieren forces it. The cached fields start at (0, 0), so a first
					// call with range (0, 0) and position 0 does nothing unless forced.
					if(VertRbGrAlt.X != VertRbGr.X || VertRbGrAlt.Y != VertRbGr.Y
						|| AbgriffPosAlt.Y != AbgriffPos.Y || Aktualisieren)
					{
						// A range is passed as Point(minimum, maximum). A minimum above the
						// maximum means the whole field fits, so the bar is hidden.
						if(VertRbGr.X > VertRbGr.Y)
						{	// No scroll bar necessary
							BPrj.BasisProcs.Rollbalken_Mono("v", BGlobals.VSProps, false);
							BGlobals.FormPanel.VerticalScroll.Visible = false;
							BGlobals.VSProps.Visible = false;
						}
						else
						{
							BPrj.BasisProcs.Rollbalken_Mono("v", BGlobals.VSProps, true);
							BGlobals.FormPanel.VerticalScroll.Visible = true;
							BGlobals.VSProps.Visible = true;
							BGlobals.VSProps.Minimum = VertRbGr.X;
							BGlobals.VSProps.Maximum = VertRbGr.Y;
							// The value is capped at the new maximum because ScrollProperties
							// rejects a Value outside Minimum to Maximum.
							BGlobals.VSProps.Value = Math.Min(AbgriffPos.Y, VertRbGr.Y);
							BGlobals.VSProps.Enabled = true;
						}
						// The applied values are remembered only after a change, so the next
						// unchanged call is skipped.
						VertRbGrAlt = VertRbGr;
						AbgriffPosAlt.Y = AbgriffPos.Y;
					}
					// Horizontal bar: the same rules, using the x parts of the range and position.
					if(HorzRbGrAlt.X != HorzRbGr.X || HorzRbGrAlt.Y != HorzRbGr.Y
						|| AbgriffPosAlt.X != AbgriffPos.X || Aktualisieren)
					{	// newer  
						if(HorzRbGr.X > HorzRbGr.Y)
						{	// No scroll bar necessary
							BPrj.BasisProcs.Rollbalken_Mono("h", BGlobals.HSProps, false);
							BGlobals.FormPanel.HorizontalScroll.Visible = false;
							BGlobals.HSProps.Visible = false;
						}
						else
						{
							BPrj.BasisProcs.Rollbalken_Mono("h", BGlobals.HSProps, true);
							BGlobals.FormPanel.HorizontalScroll.Visible = true;
							BGlobals.HSProps.Visible = true;
							BGlobals.HSProps.Minimum = HorzRbGr.X;
							BGlobals.HSProps.Maximum = HorzRbGr.Y;
							BGlobals.HSProps.Value = Math.Min(AbgriffPos.X, HorzRbGr.Y);
							BGlobals.HSProps.Enabled = true;
						}
						HorzRbGrAlt = HorzRbGr;
						AbgriffPosAlt.X = AbgriffPos.X;
					}
					// Showing or hiding one bar lays out the other one again on Mono.
					Rollbalken_nach_Layout(BGlobals.FormPanel, EventArgs.Empty);
				}
				catch(Exception ex)
				{
					BPrj.Ausnahmeprotokollierung(ex, true);
				}
			}
		}

		/// <summary>
		/// Mono sets range, steps and thumb of a shown panel scroll bar from the panel's pixel size
		/// on each layout and size change of the panel. Afterwards the range and position that
		/// Rollbalkenverw applied are set again, with the steps scroll properties start with.
		/// </summary>
		public void Rollbalken_nach_Layout(object sender, EventArgs e)
		{
			if(BGlobals.Image_Anzeige)
				return;
			try
			{
				zenraTra.BASIS_PROCS.Rollbalken_setzen(BGlobals.VSProps, VertRbGrAlt, CL3DGlobals.MatrAusgNp.Y);
				zenraTra.BASIS_PROCS.Rollbalken_setzen(BGlobals.HSProps, HorzRbGrAlt, CL3DGlobals.MatrAusgNp.X);
			}
			catch(Exception ex)
			{
				BPrj.Ausnahmeprotokollierung(ex, true);
			}
		}

		/// <overloads>
		/// The function sets the vertical scroll bar to cell index parameter.
		/// Therefore the cell field bottom and the top can be reached.
		/// </overloads>
		/// <summary>
		/// The function sets the vertical scroll bar to cell index parameter.
		/// </summary>
		/// <param name="sea">the cell with the ... vertical</param>
		/// <param name="FensterGr">Size of the computer graphic window.</param>
		/// <param name="MatrAusgNp">point for the left top screen coordinates</param>
		/// <param name="Aktualisieren">paint the screen</param>
		public void VertRollbalken(ScrollEventArgs sea, Point FensterGr, ref Point MatrAusgNp, out bool Aktualisieren)
		{
			// Aktualisieren becomes true only when the scroll position actually changes, which
			// tells the caller to redraw.
			Aktualisieren = false;

			// MatrAusgNp.Y is the first visible row. Arrows move it by one cell, page steps by one
			// window height FensterGr.Y, the thumb sets it directly, and First and Last jump to
			// the limits.
			switch(sea.Type)
			{
				case ScrollEventType.SmallDecrement:		//smaller value
					MatrAusgNp.Y -= 1;
					break;
				case ScrollEventType.SmallIncrement:		//greater value
					MatrAusgNp.Y += 1;
					break;
				case ScrollEventType.LargeDecrement:		//circular minus
					MatrAusgNp.Y -= FensterGr.Y;
					break;
				case ScrollEventType.LargeIncrement:		//circular plus
					MatrAusgNp.Y += FensterGr.Y;
					break;
				case ScrollEventType.ThumbPosition:			//scroll box is in position
					MatrAusgNp.Y = sea.NewValue;
					break;
				case ScrollEventType.ThumbTrack:			// if the box is moved
					MatrAusgNp.Y = sea.NewValue;
					break;
				case ScrollEventType.First:					// top
					MatrAusgNp.Y = BGlobals.VSProps.Minimum;
					break;
				case ScrollEventType.Last:					// bottom value
					MatrAusgNp.Y = BGlobals.VSProps.Maximum;
					break;
				default:									// for safety reasons
					// Other event types, such as EndScroll, leave the position and Aktualisieren
					// unchanged.
					return;
			}
			// The result is clamped to the bar's range: at 95 with maximum 100, a page step of 20
			// gives 115, which is cut to 100.
			if(MatrAusgNp.Y < BGlobals.VSProps.Minimum)
			{	// For security reasons
				MatrAusgNp.Y = BGlobals.VSProps.Minimum;
			}
			if(MatrAusgNp.Y > BGlobals.VSProps.Maximum)
			{	// For security reasons
				MatrAusgNp.Y = BGlobals.VSProps.Maximum;
			}
			// The bar takes NewValue after the event, so it stays on the first row shown.
			sea.NewValue = MatrAusgNp.Y;
			// In the example above Value goes from 95 to 100 and Aktualisieren becomes true. If
			// the clamped position already equals Value, nothing is set.
			if(MatrAusgNp.Y != BGlobals.VSProps.Value)
			{	// savely set the scroll bar without an 'changed'-event
				BGlobals.VSProps.Value = MatrAusgNp.Y;
				Aktualisieren = true;
			}
		}

		/// <remarks>
		/// The zoom CL_Life3D-routine and the horizontal scroll bar- routine does not run 
		/// at the same time. Otherwise serious confusion and crash take place.
		/// </remarks>
		/// <overloads>
		/// The function sets the horizontal scroll bar to cell index parameter.
		/// Therefore the cell field left- and the rightside can be reached.
		/// </overloads>
		/// <summary>
		/// The function sets the horizontal scroll bar to cell index parameter.
		/// </summary>
		/// <param name="sea">the cell with the ... vertical</param>
		/// <param name="FensterGr">size of the computer graphic window</param>
		/// <param name="MatrAusgNp">point for the left top screen coordinates</param>
		/// <param name="Aktualisieren">paint the screen</param>
		public void HorzRollbalken(ScrollEventArgs sea, Point FensterGr, ref Point MatrAusgNp, out bool Aktualisieren)
		{
			// Mirror of VertRollbalken for columns, using MatrAusgNp.X, the page step FensterGr.X
			// and the limits of HSProps.
			Aktualisieren = false;
			switch(sea.Type)
			{
				case ScrollEventType.SmallDecrement:			//smaller value
					MatrAusgNp.X -= 1;
					break;
				case ScrollEventType.SmallIncrement:			//greater value
					MatrAusgNp.X += 1;
					break;
				case ScrollEventType.LargeDecrement:			//circular minus
					MatrAusgNp.X -= FensterGr.X;
					break;
				case ScrollEventType.LargeIncrement:			//circular plus
					MatrAusgNp.X += FensterGr.X;
					break;
				case ScrollEventType.ThumbPosition:				//scroll box is in position
					MatrAusgNp.X = sea.NewValue;
					break;
				case ScrollEventType.ThumbTrack:				// if the box is moved
					MatrAusgNp.X = sea.NewValue;
					break;
				case ScrollEventType.First:						//top
					MatrAusgNp.X = BGlobals.HSProps.Minimum;
					break;
				case ScrollEventType.Last:						// bottom value
					MatrAusgNp.X = BGlobals.HSProps.Maximum;
					break;
				default:
					return;
			}
			// Clamped as in the vertical case, so MatrAusgNp.X stays between HSProps.Minimum and
			// Maximum.
			if(MatrAusgNp.X < BGlobals.HSProps.Minimum)
			{	// For security reasons
				MatrAusgNp.X = BGlobals.HSProps.Minimum;
			}
			if(MatrAusgNp.X > BGlobals.HSProps.Maximum)
			{	// For security reasons
				MatrAusgNp.X = BGlobals.HSProps.Maximum;
			}
			sea.NewValue = MatrAusgNp.X;
			if(MatrAusgNp.X != BGlobals.HSProps.Value)
			{	// Savely set the scroll bar without an 'changed'-event
				BGlobals.HSProps.Value = MatrAusgNp.X;
				Aktualisieren = true;
			}
		}

		/// <overloads>
		/// "Zellen_d" means that the zoom-factor leads to more or less space between the 
		/// individual cells as an effect. This may be affected by the conditions below which 
		/// is asked for in section 1.
		/// As a result of the true dimension of cell, the zoom-factor becomes smaller or 
		/// larger too. This takes place in the section 2.
		/// The programme looks for the zoom-factor from the top matching with the cell - 
		/// dimension settings in the array in section 3.
		/// </overloads>
		/// <summary>
		/// This function recalculates the zoom-factor(PzlGr::int) and the space between the
		/// cells (Zellen-d:float). 
		/// </summary>
		/// <param name="Neu">Neu contents aree: reset ZPGr = 16,0,1
		///                   Neu = 0  hold state
		///                   Neu = 1  space between cells enlarge
        ///                   Neu = -1 space between cells decrease
        ///                   Neu = 16 reset
        /// </param>
		public void Zellen_d_Array_Index(ref float Zellen_d, int Neu)
		{
			// Keeps ZPGr and Zellen_d tied to one row of a lookup table: Z_D_DEZI and ZPGR_DEZI
			// (indices 0 to 66) when Dezimaler_Z_d is set, otherwise Z_D_EINF and ZPGR_EINF
			// (indices 0 to 39). Neu first moves the index or resets, then the row is looked up
			// again, and ClHalbe2 is recomputed from the resulting ZPGr.
			int i = 0;		// Counter
			if(Neu == 16)
			{	// All information is set at the start position.
				if(BGlobals.GDIPlusClientSize.Width > BGlobals.GDIPlusClientSize.Height)
				{	// The matrix comes from the width of the field.
					// Reset: ZPGr is a 24th of the longer client side, and Z_dDef is four fifths
					// of it, kept between 8 and 30. 1200 x 800 gives ZPGr 50 and 40, cut to 30;
					// 480 x 360 gives 20 and 16.
					CL3DGlobals.ZPGr = BGlobals.GDIPlusClientSize.Width / 24;
				}
				else
				{	// Matrix from the height of the field.
					CL3DGlobals.ZPGr = BGlobals.GDIPlusClientSize.Height / 24;
				}
				CL3DGlobals.Z_dDef = 4 * CL3DGlobals.ZPGr / 5;		// delta 20 Prozent as default-value
				if(CL3DGlobals.Z_dDef > 30)
				{	// Maximum: 30 in terms of the screen-resolution
					CL3DGlobals.Z_dDef = 30;
				}
				if(CL3DGlobals.Z_dDef < 8)
				{   // Minimum: 8 in terms of the screen-resolution And the time.
					CL3DGlobals.Z_dDef = 8;
				}
				// With bit 16 of Gestalten_Neu set, Zellen_d drops to 1 when ZPGrvar is set and it
				// is above 1, and is kept otherwise. With the bit clear, Zellen_d takes the
				// default Z_dDef.
				if(((CL3DGlobals.Color3DLIFE.CLife3D.Gestalten_Neu & 16) != 0) && CL3DGlobals.ZPGrvar && CL3DGlobals.Zellen_d > 1)
				{
					CL3DGlobals.Zellen_d = 1;
				}
				else if(((CL3DGlobals.Color3DLIFE.CLife3D.Gestalten_Neu & 16) == 0))
				{	// Zoom-factor (ZPGr) leads to a static space between the cells (=large zoom).
					CL3DGlobals.Zellen_d = CL3DGlobals.Z_dDef;
				}
				// 239 keeps only the bits with values 1, 2, 4, 8, 32, 64 and 128, so the reset
				// request in bit 16 is consumed.
				CL3DGlobals.Color3DLIFE.CLife3D.Gestalten_Neu &= 239;
			}
			else
			{   // Normal run through. (Drop/rise of the space between the cells)
				if(Neu == 0)
				{	// Hold state -> Not a new position - only a refreshing of the screen.
				}
				else if(Neu == 1)
				{   /* 'Zellen_d = Neu' equals to the space between the cells at pixel 
					 * '... 0, 0, 5, 1, 1.2, 1.44, 2 ...' */
					// Array true dimensions cell index to the next:
					if(CL3DGlobals.Dezimaler_Z_d)
					{	// Minimal
						// Index steps are clamped to the table ends: 66 for the decimal table and
						// 39 for the other.
						if(++CL3DGlobals.Z_d_Dezi_Index >= 67)
						{	// Maximum
							CL3DGlobals.Z_d_Dezi_Index = 66;
						}
					}
					else
					{	// Maximum
						if(++CL3DGlobals.Z_d_Einf_Index >= 40)
						{	// Minimum
							CL3DGlobals.Z_d_Einf_Index = 39;
						}
					}
				}
				else if(Neu == -1)
				{	// -1 assessment of the index in the direction of the smaller values
					if(CL3DGlobals.Dezimaler_Z_d)
					{	// The true cell-index drops in the right scope.
						if(--CL3DGlobals.Z_d_Dezi_Index < 0)
						{	// bottom value
							CL3DGlobals.Z_d_Dezi_Index = 0;
						}
					}
					else
					{	// For smaller values
						if(--CL3DGlobals.Z_d_Einf_Index < 0)
						{	// for safety reason
							CL3DGlobals.Z_d_Einf_Index = 0;
						}
					}
				}

				// Neu 0, 1 and -1 all reload Zellen_d from the table at the current, possibly
				// moved, index.
				if(CL3DGlobals.Dezimaler_Z_d)
				{	// dimensions in cell in the decimal array chart
					CL3DGlobals.Zellen_d = CL3DGlobals.Z_D_DEZI[CL3DGlobals.Z_d_Dezi_Index];
				}
				else
				{	// dimension in cell in the decimal array chart
					CL3DGlobals.Zellen_d = CL3DGlobals.Z_D_EINF[CL3DGlobals.Z_d_Einf_Index];
				}
			}
			// Unless ZPGrkleiner1 allows it, spacings below one pixel are raised to 1.
			if(!(CL3DGlobals.ZPGrkleiner1) && (CL3DGlobals.Zellen_d < 1))
			{   // Cells in terms of the resolution and display of the speed program.
				CL3DGlobals.Zellen_d = 1;
			}
			// Searches for the zoom factor above the array true cell-dimensions
			i = 0;
			// Takes the first table row whose spacing is not below Zellen_d, or the last row, so
			// ZPGr, Zellen_d and the index always match one row. For example, a Zellen_d of 30
			// after a reset ends on the first row whose spacing is 30 or more.
			if(CL3DGlobals.Dezimaler_Z_d)
			{   // The array relation of the decimals is searched.
				while(CL3DGlobals.Z_D_DEZI[i] < CL3DGlobals.Zellen_d && i < 66)
				{
					i = i + 1;
				}
				CL3DGlobals.ZPGr = CL3DGlobals.ZPGR_DEZI[i];
				CL3DGlobals.Zellen_d = CL3DGlobals.Z_D_DEZI[i];
				CL3DGlobals.Z_d_Dezi_Index = i;
				CL3DGlobals.Z_d_EditMin = CL3DGlobals.EDITANZ_DEZI[0];
				CL3DGlobals.Z_d_EditMax = CL3DGlobals.EDITANZ_DEZI[66];
			}
			else
			{   // search among the array with the decimals
				while(CL3DGlobals.Z_D_EINF[i] < CL3DGlobals.Zellen_d && i < 39)
				{
					i = i + 1;
				}
				CL3DGlobals.ZPGr = CL3DGlobals.ZPGR_EINF[i];
				CL3DGlobals.Zellen_d = CL3DGlobals.Z_D_EINF[i];
				CL3DGlobals.Z_d_Einf_Index = i;
				CL3DGlobals.Z_d_EditMin = CL3DGlobals.EDITANZ_EINF[0];
				CL3DGlobals.Z_d_EditMax = CL3DGlobals.EDITANZ_EINF[39];
			}
			// Without ZPGrkleiner1 the edit range starts at 1, matching the clamp above.
			if(!(CL3DGlobals.ZPGrkleiner1))
			{
				CL3DGlobals.Z_d_EditMin = 1;
			}
			// ClHalbe2 is where Mausbewegung takes the right half of the picture to begin.
			if(CL3DGlobals.ZPGr < 0)
			{	// distance between cells use the y-axis
				CL3DGlobals.ClHalbe2 = BGlobals.GDIPlusClientSize.Width / 2 + 1;
			}
			else
			{	// distance between cells use the x-axis
				// Half the width rounded down to a multiple of ZPGr, plus one ZPGr. Width 810 and
				// ZPGr 16 give 405 - 5 + 16 = 416; width 801 and ZPGr 8 give 400 - 0 + 8 = 408. It
				// is therefore always a whole number of cells past the middle.
				CL3DGlobals.ClHalbe2 = BGlobals.GDIPlusClientSize.Width / 2 - (BGlobals.GDIPlusClientSize.Width / 2)
					% CL3DGlobals.ZPGr + CL3DGlobals.ZPGr;	// partition in terms of the integer number
			}
		}

		/// <remarks>
		/// RRLesen is reading from a TextFile with the extension.RR.
		/// </remarks>
		/// <overloads>
		/// This fuction can read from a TextFile the rules of the LIFE 3D.
		/// </overloads>
		/// <summary>
		/// This function can read all LIFE3D calculation-rules from a saved TextDatei:
		/// Leben2-6 Neue3,5 
		/// </summary>
		/// <param name="RRDateiname">Contents the complete name, the single rule should be read from.</param>
		/// <param name="RRIndex">Indicates the index of the Rechenregel that is used right now.</param>
		/// <param name="RRAdr">Are the Contents from the rules.</param>
		/// <param name="RRLeben">Days of vitality.</param>
		/// <param name="RRNeue">Days of new emergence.</param>
		public void RRLesen(StringBuilder RRDateiname, int RRIndex, StringBuilder[] RRAdr, 
								ref int RRLeben, ref int RRNeue)
		{
			// Reads RR1 to RR25 from section [Color LIFE] into RRAdr[0] to RRAdr[24], so RRAdr
			// needs at least 25 builders. Each text is checked with RREingUmw; a missing or
			// invalid entry is stored as 'Leben Neue', the empty rule, and one notice follows.
			// Finally entry RRIndex is parsed into RRLeben and RRNeue.
			int Index = 0;						// for reading the LIFE3D-rules
			Boolean RRVorhanden = true;			// Save from Rechnung: Checks whether all rules are there
			string Eintragname;					// shows the index of the recalculated rule
			StringBuilder RRString = new StringBuilder(127);	// Stringbuilder for Datei_Write/Read von RR
			int NurZiffer = 0;

			do                       // Reading all rules out of the file and modify the varibles
			{	// Rules correct fame
				Eintragname = "RR" + (Index + 1); // creates the section title = 'RRx'
				// The file name is passed on every call, so the file is read again for each of the
				// 25 entries, and Datei_Buffer ends up holding this file.
				GetPPString("Color LIFE", Eintragname, "123", RRString, 125, RRDateiname.ToString()); 
								// Read a valid cell calculation---> 'RRx'
								// Der Standardeintrag '123' wird nirgends verwendet.
				if(RREingUmw(ref NurZiffer, ref NurZiffer, RRString.ToString()) == false)
				{	// Case rule not OK
					// The check parses into a throw-away NurZiffer because only validity counts
					// here. The default '123' never parses, so a missing key also lands here.
					RRString.Remove(0, RRString.Length);
					RRString.Insert(0, "Leben Neue");			// ammendent for the pattern
					RRVorhanden = false;
				}
				RRAdr[Index].Remove(0, RRAdr[Index].Length);// deletes the LIFE-Rule in the file
				RRAdr[Index].Insert(0, RRString.ToString());
				Index++;
			} while(Index <= 24);

			if(RRVorhanden == false)
			{	// It not all rules correct.
				MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 2], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			// RRIndex must be between 0 and 24. An invalid rule at that index has already been
			// replaced by 'Leben Neue', so in that case both bit fields become 0.
			RREingUmw(ref RRLeben, ref RRNeue, RRAdr[RRIndex].ToString());	// Read a certain rule out of the array
		}

		/// <overloads>
		/// RRSpeichern is saving in a TextFile with the extension .RR
		/// </overloads>
		/// <summary>
		/// This function saves the actual LIFE3D calculation-rule in a TextDatei:
		/// Leben2-6 Neue3,5 
		/// </summary>
		/// <param name="RRAdrIndex">Array index for the actual Recalculationrule</param>
		/// <param name="RRAdr">Are the Contents from the rules.</param>
		public void RRSpeichern(int RRAdrIndex, StringBuilder[] RRAdr, ref bool RRDateiFehler)
		{	// Save in a TextFile.
			// Appends the current rule RRAdr[RRAdrIndex] to a collection file in Rechnen\Gefunden
			// unless it is already there. Each file holds up to 25 entries; after that, files with
			// _2, _3 and so on appended to the first file's base name are used.
			string Eintragname;			// shows the index of the recalculated rule
			string Datei = CL3DGlobals.ProgOrdnerpfad + "\\Rechnen\\Gefunden\\Gefunden.RR";// Find directory
			StringBuilder RRString = new StringBuilder(127);	// Stringbuilder für Datei_Write/Read von RR
			Boolean suche, Speichern;			// determines if the value can be stored in the file
			int i = 0;
			int GetPP_Anz = 1;
			RRDateiFehler = false;

			// In design mode with a design file, the target is Gefunden\<design name>.RR;
			// otherwise it is, for example, Gefunden_3.RR for ProgrammNr 3.
			string RRSaveDateiname = Path.GetFileNameWithoutExtension(CL3DGlobals.Gen_Dateiname.ToString());
			if(CL3DGlobals.Gestalten && RRSaveDateiname.Length != 0)
			{
				RRSaveDateiname += ".RR";
				Datei = Path.Combine(Path.GetDirectoryName(Datei), RRSaveDateiname);
			}
			else
			{
				RRSaveDateiname = Path.GetFileNameWithoutExtension(Datei) + "_" + BGlobals.ProgrammNr.ToString() + Path.GetExtension(Datei);
				Datei = Path.Combine(Path.GetDirectoryName(Datei), RRSaveDateiname);
			}
			string Dateiname_Loeschen, Dateiname_zurueck;
			Dateiname_Loeschen = Dateiname_zurueck = Datei;
			suche = true;
			Speichern = false;

			do		// Finding out the right place for storing the rule.
			{
				i++;
				Eintragname = "RR" + i.ToString();    // nominermeeting for the rule
				// Nur lesen der Dateiname_Loeschen muss beim ersten Durchgehen vorhanden sein
				GetPPString("Color LIFE", Eintragname, "123", RRString, 125, Dateiname_Loeschen);
				// Only the first read of a file passes its name. Dateiname_Loeschen is then null,
				// so later keys are looked up in the buffer from that read.
				Dateiname_Loeschen = null;
				// Getting the default '123' back means RRi is not in the file, so the rule goes
				// into this first free slot. A match with the current rule ends the search without
				// writing.
				if(RRString.ToString() == "123")
				{	// Nothing is read out in the file Gefunden.RR---> List not defined.
					suche = false; Speichern = true;
				}
				else if(RRString.ToString() == RRAdr[RRAdrIndex].ToString())
				{	// Nothing has to be stored.
					suche = Speichern = false;
				}
				// After RR25 the search moves to the next file, for example Gefunden_3_2.RR,
				// always built from the first file's base name, and starts again at RR1 with a
				// fresh read.
				if(i > 25)
				{	// If more than 25 rules taken, create a new file.
					suche = true; i = 0;
					GetPP_Anz++;
					RRSaveDateiname = Path.GetFileNameWithoutExtension(Dateiname_zurueck) + "_" + GetPP_Anz.ToString() + Path.GetExtension(Datei);
					Datei = Path.Combine(Path.GetDirectoryName(Datei), RRSaveDateiname);
					Dateiname_Loeschen = Datei;
				}
			} while(suche);

			// The rule is stored under RRi in [Color LIFE]; a missing file is created by
			// WritePPString with a new section. Success is signalled with the asterisk sound,
			// failure through RRDateiFehler.
			if(Speichern == true)
			{   // Storing the rule in the next_free_space
				Eintragname = "RR" + i.ToString();   // nameset of the rule
				if(WritePPString("Color LIFE", Eintragname, RRAdr[RRAdrIndex], Datei) == false)
				{	// Saving not successful
					RRDateiFehler = true;
				}
				else	// Saving successful
				{
					SystemSounds.Asterisk.Play();
				}
			}
		}

		/// <summary>
		/// Parsing the rule string as e.g.: Leben 2 - 4 - 12- 13 Neue 3,5,6,8,12,15 into the bit fields.
		/// </summary>
		/// <returns>true, if the rule string is correct.</returns>
		/// <param name="RRLeben">After activity of the function this parameter contains the ranges of the 
		///            leaving generations separetes as bits in an Int</param>
		/// <param name="RRNeue">After activity of the function this parameter contains the ranges of the 
		///            new generations separetes bei bits</param>
		/// <param name="RRString">Contains the rule string. It is analysed according to the following 
		/// allowed samples:
		/// 
		/// Leben2-6 Neue3,5 
		/// 
		/// Leben2,3 Neue3 
		/// 
		/// Leben 2-3 Neue 3 
		/// 
		/// Leben 2-3 Neue 
		/// 
		/// Leben Neue 3 
		/// 
		/// Leben Neue 
		/// 
		/// For the general readability in the list, space are allowed.
		/// </param>
		public bool RREingUmw(ref int RRLeben, ref int RRNeue, string RRString)
		{
			// Turns a rule text into two bit fields in which bit n set means n neighbours.
			// 'Leben2,3 Neue3' gives RRLeben 12 (bits 2 and 3) and RRNeue 8 (bit 3). The ref
			// values change only on success; on false they keep their old values.
			int Neue_Bits = 0;
			int Leben_Bits = 0;
			bool RRFehler = false;
			// The ';' gives the parser a fixed end mark, so the remaining text is never empty
			// while scanning.
			string RRRest = string.Copy(RRString) + ";";	// ';' closes the rule string

			try
			{
				RRRest = RRRest.Trim();
				// The match is case-sensitive: after trimming, the text must begin with 'Leben'.
				if(!RRRest.StartsWith("Leben"))
				{	// A rule always starts with 'Leben'.
					return false;
				}
				RRRest = RRRest.Remove(0, 5).TrimStart();
				// No digit after 'Leben' means no survival counts, so the bit field is 0.
				if(Char.IsDigit(RRRest[0]))
				{	// Range values of the living cells.
					// RRZahlUmw returns the rest of the text starting at 'N' or ';'.
					RRRest = RRZahlUmw(RRRest, ref RRFehler, ref Leben_Bits);
					if(RRFehler)
					{
						return false;
					}
				}
				else
				{
					Leben_Bits = 0;
				}
				if(!RRRest.StartsWith("Neue"))
				{	// 'Neue' must follow.
					return false;
				}
				RRRest = RRRest.Remove(0, 4).TrimStart();
				// After 'Neue' at least the ';' remains. Birth counts are parsed the same way, but
				// count 0 (bit 0) is refused. Text after 'Neue' that does not start with a digit
				// gives an empty birth set.
				if(RRRest.Length > 0 && Char.IsDigit(RRRest[0]))
				{	// Range values of the new cells; 0 is not allowed.
					RRZahlUmw(RRRest, ref RRFehler, ref Neue_Bits);
					if(RRFehler || (Neue_Bits & 1) > 0)
					{
						return false;
					}
				}
				else
				{
					Neue_Bits = 0;
				}
				RRLeben = Leben_Bits;
				RRNeue = Neue_Bits;
				return true;
			}
			catch
			{
				// Any exception, such as a number too long for Convert.ToInt32, makes the rule
				// invalid.
				return false;
			}
		}

		/// <overloads>
		/// The digits from the sting contents will be converted out of its ascci- character in are 
		/// usable decimal integer. At the same time the string analyses for correctness and modifies 
		/// the existing range value of the generation. This function is capable of separating the 
		/// range values. Once more it is checked whether the range values do correspond to the 
		/// number 27.
		/// </overloads>
		/// <summary>
		/// Parsing the range values of a rule part as e.g.: 2 - 4 - 12- 13 or 3,5,6,8,12,15 correctly.
		/// </summary>
		/// <returns>
		/// The rest of the string behind the range values.
		/// </returns>
		/// <param name="RRFehler">if it reads mistakes in RRZiffer then RRFehler will be true</param>
		/// <param name="RRVs">Store the number in bits set. A range is a bit filter. If e.g.: 
		/// Leben 2-5 Neue 3 (Game of Life) is adjusted, the Ints have following nature: 
		/// Bitbereich: 2-5: 0x1111100(Bit2-Bit 5), (=60) and Bitbereich: 3: 0x0001000, (=8).
		/// </param>
		private string RRZahlUmw(string RRZiffer, ref bool RRFehler, ref int RRVs)
		{   // rules has to be intelligible, only permitted characters or stringrecords are
			// ',', '-', ';', numbers and 'N'. Spaces are permitted.
			int RRVsInt;
			// CharStart holds the number before a '-', and Bindestrich says the next number ends a
			// range started there.
			int CharStart = 0;
			Boolean Bindestrich = false;

			RRFehler = false;
			RRVs = 0;

			do
			{	// x1-x3...(y1-z0;y1-z6), parsing O.K.?
				int i;
				string RRZahl;			// String-Zahl from the wished range of the rule.

				// Looking for non-numericals and the end of the digit.
				for(i = 0; (i < RRZiffer.Length) && (Char.IsDigit(RRZiffer[i])); i++)
				{
				}
				// RRZahl is the run of leading digits. The loop runs only while the text starts
				// with a digit, so it is never empty.
				if(i < RRZiffer.Length)
				{	// It is not the end of the string...
					RRZahl = RRZiffer.Remove(i, RRZiffer.Length - i);			// In RRZahl (String) the actual string number, which was copied to the int RRVsInt in advance.
				}
				else
				{	// It is the end of the string...
					RRZahl = RRZiffer;
				}
				RRVsInt = Convert.ToInt32(RRZahl);
				RRZiffer = RRZiffer.Remove(0, i).TrimStart();		// dlete RRZahl out of the Ziffernfolge

				// Counts 0 to 26 are allowed, so at most bits 0 to 26 are used; 27 or more is an
				// error.
				if(RRVsInt > 26)	// RRVsInt should be between 0 and 26
				{	// Maximum range value = 27 numbers 26 ... 1,0
					RRFehler = true;
				}
				else
				{	// RRVsInt is correct
					// Chained ranges share their ends: '2-4-12' sets 2 to 4 and then 4 to 12,
					// which means every count from 2 to 12.
					if(Bindestrich)
					{	// We are at the end of the range option (starts with '..x '-ends with '-y..')
						RRBindestrich(ref RRFehler, ref RRVs, CharStart, RRVsInt);
					}
					else
					{	// Single range value
						// A single value sets bit RRVsInt; 5, for example, sets 32.
						RRVs |= 1 << RRVsInt;
					}
				}
				if(RRZiffer.Length > 0)
				{
					// Only ',', '-', 'N' and ';' may follow a number; any other character is an
					// error.
					if (RRZiffer[0] != ','	//	'05-02-54-75, 85-58'
						&& RRZiffer[0] != '-'
						&& RRZiffer[0] != 'N'
						&& RRZiffer[0] != ';')
					{	// The character cannot be assigned (Only value entry lists!).
						RRFehler = true;
					}
					else
					{
						if(RRZiffer[0] == '-')
						{	// '-'declares a number range
							Bindestrich = true;
							CharStart = RRVsInt;
						}
						else
						{	// '2,33,12'
							Bindestrich = false;
						}
						// Leading commas, dashes and blanks are trimmed together, so '2, 5' and '2
						// - 5' read like '2,5' and '2-5'.
						RRZiffer = RRZiffer.TrimStart(',', '-', ' ');  // deletes ',' und '-' at the start of the string.
					}
				}
			} while(!RRFehler && ((RRZiffer.Length > 0) && (Char.IsDigit(RRZiffer[0]))));	// Start of the string should be a number.

			// Search for the last number that is written after the last delimiter ',' or '-'.
			if((RRZiffer.Length > 0) && (RRZiffer[0] != 'N') && (RRZiffer[0] != ';'))
			{	
				// After the last number the text must stand at 'N' (the 'Neue' part) or at ';'
				// (the end).
				RRFehler = true;
			}
			return RRZiffer;
		}

		/// <remarks>
		/// The analysis results are stored in both parameters.
		/// </remarks>
		/// <overloads>
		/// This is a sub-function of RRZahlUmw with the case, that there is an "-"-character and 
		/// an enumeration. If no '-'occurs, than no call occurs.
		/// </overloads>
		/// <summary>
		/// The function observes the allowed value ranges so that they are filled with 1 up to the 
		/// cut-off value.
		/// </summary>
		/// <param name="RRFehler">Mistakes in the string programme, which cannot directly be recognised in 
		/// RRZahlUmw()will be identified here</param>
		/// <param name="RRVs">Is the save to string sting</param>
		/// <param name="Startzahl"></param>
		/// <param name="Zahl"></param>
		private void RRBindestrich(ref bool RRFehler, ref int RRVs, int Startzahl, int Zahl)
		{	// Analyses '-'.
			// A range must rise: '5-3' or '4-4' is an error and sets no bits.
			if(Startzahl >= Zahl)
			{	/* if '-'smaller or equal for the number continues. Mistake apparent: true*/
				RRFehler = true;
				return;
			}
			// Sets every bit from Startzahl to Zahl inclusive: 2-5 gives 4 + 8 + 16 + 32 = 60.
			do
			{	// error-free 
				RRVs |= 1 << Startzahl;
				Startzahl++;
			} while(Startzahl <= Zahl);
		}

		/// <summary>
		/// Loads a whole rule list (RR_Laden true) or saves the rule list shown in the Ablauf
		/// dialog (false) as an .RR file chosen by the user. RRDateiFehler reports a cancelled
		/// dialog or a failed write.
		/// </summary>
		public void RR_Datei(bool RR_Laden, ref bool RRDateiFehler)
		{
			try
			{
				RRDateiFehler = false;

				// An empty name is filled with the program folder so the dialogs have a start
				// directory.
				if(CL3DGlobals.RRDateiname.Length == 0) 
				{   // No filename --> automatical.
					CL3DGlobals.RRDateiname.Insert(0, CL3DGlobals.ProgOrdnerpfad);
				}

				System.Windows.Forms.OpenFileDialog myOpenFileDialog;
				System.Windows.Forms.SaveFileDialog mySaveFileDialog;
				FileStream fs;
				if(RR_Laden == true)
				{
					myOpenFileDialog = new OpenFileDialog();
					myOpenFileDialog.FileName = Path.GetFileNameWithoutExtension(CL3DGlobals.RRDateititel.ToString());
					myOpenFileDialog.InitialDirectory = Path.GetDirectoryName(CL3DGlobals.RRDateiname.ToString());
					myOpenFileDialog.Filter = "Rechenregeln (*.RR)|*.RR";
					// If user cancels, return - else store the choice in the string RRDateiname
					if(myOpenFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					{	// Nothing valid OK is read.
						// Cancelling either dialog returns with RRDateiFehler set and changes
						// nothing.
						RRDateiFehler = true;
						return;
					}
					// The section looks now on surely existing file.
					CL3DGlobals.RRDateiname.Remove(0, CL3DGlobals.RRDateiname.Length);
					CL3DGlobals.RRDateiname.Insert(0, myOpenFileDialog.FileName);
				}
				else
				{
					mySaveFileDialog = new SaveFileDialog();
					// Set filter options and filter index.
					mySaveFileDialog.InitialDirectory = Path.GetDirectoryName(CL3DGlobals.RRDateiname.ToString());
					mySaveFileDialog.FileName = Path.GetFileNameWithoutExtension(CL3DGlobals.RRDateititel.ToString());
					mySaveFileDialog.AddExtension = true;
					mySaveFileDialog.Filter = "Rechenregeln (*.RR)|*.RR";
					// If user cancels, return - else store in the string RRDateiname.
					if(mySaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					{	// Nothing valid OK is read.
						RRDateiFehler = true;
						return;
					}
					// The section looks now on surely existing file.
					CL3DGlobals.RRDateiname.Remove(0, CL3DGlobals.RRDateiname.Length);
					CL3DGlobals.RRDateiname.Insert(0, mySaveFileDialog.FileName);
					// File.Create empties an existing file, so the list below is written into a
					// fresh file and no entries of the old list remain.
					fs = File.Create(mySaveFileDialog.FileName);
					fs.Close();	fs = null;
				}
				CL3DGlobals.RRDateititel.Remove(0, CL3DGlobals.RRDateititel.Length);
				CL3DGlobals.RRDateititel.Insert(0, Path.GetFileName(CL3DGlobals.RRDateiname.ToString()));
                // The Ablauf dialog is reached through the MDI parent, which must be an
                // ALMEZO_THEATER. Its label then shows the new file title.
                TheaterPrj.ALMEZO_THEATER MDI = CL3DGlobals.Color3DLIFE.MdiParent as TheaterPrj.ALMEZO_THEATER;
                MDI.TheaterGlobals.CL3D_Ablauf_Dialog.RRDateiname_Label.Text = CL3DGlobals.RRDateititel.ToString();
				            
                int Index = 0;						// For reading the LIFE3D-regulations
				int Eintragsnr = 0;						// at 10 digits in write mode
				Boolean RRVorhanden = true;			// at the time of Ctrl-s then Rechnung stops.
				string Eintragname;					// Show the Index of the calculation.
				StringBuilder RRString = new StringBuilder(127);	// Stringbuilder für Datei_Write/Read von RR
				int NurZiffer = 0;

				if(RR_Laden == true)
				{	// reads the rule out of the file
					// Load: all 25 rules go into RRAdr, and the dialog refreshes its generation
					// controls.
					RRLesen(CL3DGlobals.RRDateiname, CL3DGlobals.RRIndex, CL3DGlobals.RRAdr, ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue);
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Generationen_Init(true, false);
				}
				else	// saves
				{
					do                      
					{   // Takes the rule from the array.
						// Save: combo box items 0 to 24 are checked in turn. Valid ones are
						// written as RR1, RR2 and so on without gaps; an invalid one is skipped
						// and only noted. The box must hold at least 25 items.
						Eintragname = "RR" + (Eintragsnr + 1); // shows the name of the section, 'RRx'
						RRString.Remove(0, RRString.Length);
                        RRString.Insert(0, MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Rechenregel_ComboBox.Items[Index].ToString());
						// Saving/Reading a rule to /from the file
						if(RREingUmw(ref NurZiffer, ref NurZiffer, RRString.ToString()) == true)
						{	// correct rules.
							// The loop stops at the first write failure; entries written so far
							// stay in the file.
							if(WritePPString("Color LIFE", Eintragname, RRString, CL3DGlobals.RRDateiname.ToString()) == false)
							{
								RRDateiFehler = true;
							}
							Eintragsnr++;
						}
						else
						{	// at first false ~cease
							RRVorhanden = false;
						}
						Index++;
					} while((Index <= 24) && !(RRDateiFehler));
				}
				// After a write failure a notice is shown and the method returns.
				if(RRDateiFehler)
				{	// No file order assignment possible.
					MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 1], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					return;	// Save as cancel
				}
				// On load this flag stays true, because RRLesen shows its own notice. On save a
				// notice reports the skipped rules.
				if(!RRVorhanden)
				{	// Not all correct rules existing.
					if(RR_Laden == true)
					{	// reading
						MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 2], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					}
					else	// saving
					{
						MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 3], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					}
				}
			}
			catch(Exception ex)
			{
				BPrj.Ausnahmeprotokollierung(ex, true);
			}
		}

		/// <overloads>
		/// Realisation of the file orders of the menu File-->.
		/// </overloads>
		/// <summary>
		/// Realizes the file orders of the menu File-->.
		/// </summary>
		public void Gen_Datei(bool Gen_Laden, ref bool GenDateiFehler)
		{
			// Loads or saves a design (.Gen) file: its own rule under [Color LIFE] RR, the run
			// settings under [Daten] and up to 100 start coordinates under [Koord]. Loading then
			// switches the program into design mode and asks for a fresh generation 0.
			GenDateiFehler = false;

			// An empty name becomes the program folder so the dialog has a start directory.
			if(CL3DGlobals.Gen_Dateiname.Length == 0) 
			{   // No defined filename --> automatical
				CL3DGlobals.Gen_Dateiname.Insert(0, CL3DGlobals.ProgOrdnerpfad);
			}
	
			System.Windows.Forms.OpenFileDialog myOpenFileDialog;
			System.Windows.Forms.SaveFileDialog mySaveFileDialog;
			if(Gen_Laden == true)
			{
				myOpenFileDialog = new OpenFileDialog();
				myOpenFileDialog.FileName = Path.GetFileNameWithoutExtension(CL3DGlobals.Gen_Dateiname.ToString());
				myOpenFileDialog.InitialDirectory = Path.GetDirectoryName(CL3DGlobals.Gen_Dateiname.ToString());
				myOpenFileDialog.Filter = "Gestaltungsdaten (*.Gen)|*.Gen";
				// If user cancels, return-else store string.
				if(myOpenFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				{	// No valid one OK is read from the filename.
					GenDateiFehler = true;
					return;
				}
				// Section looks now on surely existing file.
				CL3DGlobals.Gen_Dateiname.Remove(0, CL3DGlobals.Gen_Dateiname.Length);
				CL3DGlobals.Gen_Dateiname.Insert(0, myOpenFileDialog.FileName);
			}
			else
			{
				mySaveFileDialog = new SaveFileDialog();
				// Set filter options and filter index.
				mySaveFileDialog.InitialDirectory = Path.GetDirectoryName(CL3DGlobals.Gen_Dateiname.ToString());
				mySaveFileDialog.FileName = Path.GetFileNameWithoutExtension(CL3DGlobals.Gen_Dateiname.ToString());
				mySaveFileDialog.AddExtension = true;
				mySaveFileDialog.Filter = "Gestaltungsdaten (*.Gen)|*.Gen";
				// If user cancels, return - else store string.
				if(mySaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				{	// Nothing valid OK is read from the filename.
					GenDateiFehler = true;
					return;
				}
				// Section looks now on surely existing file.	
				CL3DGlobals.Gen_Dateiname.Remove(0, CL3DGlobals.Gen_Dateiname.Length);
				CL3DGlobals.Gen_Dateiname.Insert(0, mySaveFileDialog.FileName);
				// Saving starts from an empty file, so only the entries written below end up in
				// it.
				FileStream fs = File.Create(mySaveFileDialog.FileName);
				fs.Close();	fs = null;
			}
			try
			{   // BeginInvoke for the graphic thread.
				// The file dialogs run before ThreadSynchroStart. Everything that changes the
				// globals runs between the two synchronisation calls, and the finally block always
				// ends the synchronisation.
				BPrj.ThreadSynchroStart();

				// Lists the values of the gestaltungs-array with the key =Koord
				int RRAdrIndex = CL3DGlobals.RRIndex;	// Current calculation rule.
				Boolean RRVorhanden = true;				// Rules available - storing/reading the values in PP.
				string Datei_Bereich;					// Handling of the section
				string Datei_Eintrag = "RR";			// File entry
				StringBuilder RRString = new StringBuilder(127);	// StringBuilder for reading out rules.
				StringBuilder ZiffString = new StringBuilder(10);	// StringBuilder for writing to a new index.
				int Index = 0;
				int NurZiffer = 0;
                TheaterPrj.ALMEZO_THEATER MDI = CL3DGlobals.Color3DLIFE.MdiParent as TheaterPrj.ALMEZO_THEATER;
                if(Gen_Laden == true)
				{	// Read a rule from the file.
					// The rule key is just 'RR'. A missing or invalid rule falls back to 'Leben2,3
					// Neue3' with bit fields 12 and 8, and a notice is shown.
					GetPPString("Color LIFE", Datei_Eintrag, "123", RRString, 125, CL3DGlobals.Gen_Dateiname.ToString());
					if(RREingUmw(ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue, RRString.ToString()) == false)
					{	// Load by default:  Bankruptcy
						RRString.Remove(0, RRString.Length);
						RRString.Insert(0, "Leben2,3 Neue3");
						CL3DGlobals.RRLeben = 12;
						CL3DGlobals.RRNeue = 8;
						RRVorhanden = false;
					}
					// The loaded rule is kept in three places: as the design rule Gen_0_RR with
					// Gen0_RRLeben and Gen0_RRNeue, in RRAdr at the current index, and in the
					// combo box item at that index.
					CL3DGlobals.Gen0_RRLeben = CL3DGlobals.RRLeben;
					CL3DGlobals.Gen0_RRNeue = CL3DGlobals.RRNeue;
					// Copy to the array where the rules are.
					CL3DGlobals.RRAdr[RRAdrIndex].Remove(0,CL3DGlobals.RRAdr[RRAdrIndex].Length);
					CL3DGlobals.RRAdr[RRAdrIndex].Insert(0, RRString.ToString());
					CL3DGlobals.Gen_0_RR.Remove(0, CL3DGlobals.Gen_0_RR.Length);
					CL3DGlobals.Gen_0_RR.Insert(0, RRString.ToString());	// copy and save in its own rule.
					// Rechenregel im ComboBox aktualisieren.
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Rechenregel_ComboBox.Items.RemoveAt(CL3DGlobals.RRIndex);
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Rechenregel_ComboBox.Items.Insert(CL3DGlobals.RRIndex, RRString.ToString());
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Rechenregel_ComboBox.Text = RRString.ToString();
				}
				else	// Save
				{
					// Only the design rule Gen_0_RR is written, and only if it parses. A failure
					// of this write is the only one that sets GenDateiFehler.
					if(RREingUmw(ref NurZiffer, ref NurZiffer, CL3DGlobals.Gen_0_RR.ToString()) == true)
					{   // Take the rule from 'Rule of the cells'
						if(WritePPString("Color LIFE", Datei_Eintrag, CL3DGlobals.Gen_0_RR, CL3DGlobals.Gen_Dateiname.ToString()) == false)
						{
							GenDateiFehler = true;
						}
					}
					else
					{
						RRVorhanden = false;
					}
				}
				if(!RRVorhanden)
				{	// To few ordered rules saved.
					MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 6], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				Datei_Bereich = "Daten";
				if(Gen_Laden == true)
				{
					Datei_Eintrag = "Leben";
					// Leben and Neue default to 2 and are capped at 0x7ffffff and 0x3ffffff. With
					// Bereich set they give the range for the random rule choice below.
					CL3DGlobals.Schrw_Leben = GetPPInt(Datei_Bereich, Datei_Eintrag, 2, CL3DGlobals.Gen_Dateiname.ToString());
					if(CL3DGlobals.Schrw_Leben > 0x7ffffff)
					{
						CL3DGlobals.Schrw_Leben = 0x7ffffff;
					}
					Datei_Eintrag = "Neue";
					CL3DGlobals.Schrw_Neue = GetPPInt(Datei_Bereich, Datei_Eintrag, 2, CL3DGlobals.Gen_Dateiname.ToString());
					if(CL3DGlobals.Schrw_Neue > 0x3ffffff)
					{
						CL3DGlobals.Schrw_Neue = 0x3ffffff;
					}
					Datei_Eintrag = "Bereich";
					// Flags are stored as 0 or 1, and any non-zero value reads as true.
					if((NurZiffer = GetPPInt(Datei_Bereich,Datei_Eintrag,0,CL3DGlobals.Gen_Dateiname.ToString())) == 0)
					{
						CL3DGlobals.Schrw_Zufall = false;
					}
					else
					{
						CL3DGlobals.Schrw_Zufall = true;
					}
					Datei_Eintrag = "Wechsel";
					// Wechsel defaults to 30 and Ende to 300; both are raised to at least 1.
					CL3DGlobals.Gen_Wechsel = GetPPInt(Datei_Bereich, Datei_Eintrag, 30, CL3DGlobals.Gen_Dateiname.ToString());
					if(CL3DGlobals.Gen_Wechsel < 1)
					{
						CL3DGlobals.Gen_Wechsel = 1;
					}
					Datei_Eintrag = "Ende";
					CL3DGlobals.Gen_Ende = GetPPInt(Datei_Bereich, Datei_Eintrag, 300, CL3DGlobals.Gen_Dateiname.ToString());
					if(CL3DGlobals.Gen_Ende < 1)
					{
						CL3DGlobals.Gen_Ende = 1;
					}
					Datei_Eintrag = "Nachfrage";
					if((NurZiffer = GetPPInt(Datei_Bereich,Datei_Eintrag,0,CL3DGlobals.Gen_Dateiname.ToString())) == 0)
					{
						CL3DGlobals.Gen0_Nachfrage = false;
					}
					else
					{
						CL3DGlobals.Gen0_Nachfrage = true;
					}
					Datei_Eintrag = "RRListe";
					if((NurZiffer = GetPPInt(Datei_Bereich,Datei_Eintrag,0,CL3DGlobals.Gen_Dateiname.ToString())) == 0)
					{
						CL3DGlobals.ausRRListe = false;
					}
					else
					{
						CL3DGlobals.ausRRListe = true;
					}
					// With a rule list, the list file named by RRDateititel is looked for first in
					// the program's Rechnen folder and then beside the .Gen file.
					if(CL3DGlobals.ausRRListe)
					{	// RR liste is used only when it is specified. Read in the file title address of it.
						Datei_Eintrag = "RRDateititel";
						GetPPString(Datei_Bereich, Datei_Eintrag, "123",CL3DGlobals.RRDateititel, 255, CL3DGlobals.Gen_Dateiname.ToString());
						StringBuilder RRDateinameDummy = new StringBuilder(CL3DGlobals.ProgOrdnerpfad, TheaterPrj.THEATER_GLOBALS.MAXDATEIL);
						RRDateinameDummy.Append("\\Rechnen\\" + CL3DGlobals.RRDateititel.ToString());
						// Test if the rule for this calculation exists.							
						FileInfo RRName = new FileInfo(RRDateinameDummy.ToString());
						if(!(RRName.Exists))
						{	// Not found - try opening it from the file path.
							RRDateinameDummy.Remove(0, RRDateinameDummy.Length);
							RRDateinameDummy.Insert(0, Path.GetDirectoryName(CL3DGlobals.Gen_Dateiname.ToString()));
							RRDateinameDummy.Append("\\" + CL3DGlobals.RRDateititel.ToString());
							RRName = new FileInfo(RRDateinameDummy.ToString());
						}
						if(RRName.Exists)
						{	// A valid file is found.
							// Selection of the rule index either from the file or randomly.
                            if (CL3DGlobals.Schrw_Zufall)
                            {
                                // Random choice of a 0-based index from the 1-based range Leben to
                                // Neue. Leben 3 and Neue 7 give Next(5) in 0..4, plus 2, which
                                // selects RR3 to RR7. Anything outside 0 to 24 falls back to 0.
                                CL3DGlobals.RRIndex = BGlobals.rand.Next(CL3DGlobals.Schrw_Neue - CL3DGlobals.Schrw_Leben + 1) + CL3DGlobals.Schrw_Leben - 1;
                                if (CL3DGlobals.RRIndex < 0 || CL3DGlobals.RRIndex > 24)
                                {	// for security reasons
                                    CL3DGlobals.RRIndex = 0;
                                }
                            }
                            else
                            {	// The Rechenregel with the index 0 is used.
                                CL3DGlobals.RRIndex = 0;
                            }
                            // Load the rule from the array using the index.
                            RRLesen(RRDateinameDummy, CL3DGlobals.RRIndex, CL3DGlobals.RRAdr, 
                                    ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue);
                            // Produce valid Rechenregeln in the *.gen
                            CL3DGlobals.Gen_0_RR.Remove(0, CL3DGlobals.Gen_0_RR.Length);
                            // After RRLesen the chosen list entry becomes the design rule, and the
                            // list file becomes the current rule file and title.
                            CL3DGlobals.Gen_0_RR.Insert(0, CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].ToString());
                            CL3DGlobals.Gen0_RRLeben = CL3DGlobals.RRLeben;
                            CL3DGlobals.Gen0_RRNeue = CL3DGlobals.RRNeue;
                            // choose a rule in the combobox
                            MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Generationen_Init(true, false);

                            // the name of the rule is a filename-title.
							CL3DGlobals.RRDateiname.Remove(0, CL3DGlobals.RRDateiname.Length);
							CL3DGlobals.RRDateiname.Insert(0, RRDateinameDummy.ToString());
							CL3DGlobals.RRDateititel.Remove(0, CL3DGlobals.RRDateititel.Length);
							CL3DGlobals.RRDateititel.Insert(0, Path.GetFileName(CL3DGlobals.RRDateiname.ToString()));
							// and the axis io-routine is a name title.
							MDI.TheaterGlobals.CL3D_Ablauf_Dialog.RRDateiname_Label.Text = CL3DGlobals.RRDateititel.ToString();
						}
						else
						{	// File not found.
							// If the list file is not found, only a notice is shown, and the rule
							// read from RR above stays in force.
							MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 7], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
						}
					}
					Datei_Eintrag = "Farbanzahl";
					CL3DGlobals.Farbanzahl = GetPPInt(Datei_Bereich, Datei_Eintrag, 16, CL3DGlobals.Gen_Dateiname.ToString());
					// A missing Farbanzahl, or one outside 1 to 256, becomes 16.
					if(CL3DGlobals.Farbanzahl < 1 || CL3DGlobals.Farbanzahl > 256)
					{	// Spread of the colours in Raumboden-/wandflächen
						CL3DGlobals.Farbanzahl = 16;
					}
				}
				else
				{	// The reading of files is not carried out, but the writing to a file.
					Datei_Eintrag = "Leben";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Schrw_Leben.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					Datei_Eintrag = "Neue";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Schrw_Neue.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					Datei_Eintrag = "Bereich";
					ZiffString.Remove(0, ZiffString.Length);
					if(CL3DGlobals.Schrw_Zufall) Index = 1; else Index = 0;
					ZiffString.Insert(0, Index.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					Datei_Eintrag = "Wechsel";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Gen_Wechsel.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					Datei_Eintrag = "Ende";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Gen_Ende.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					Datei_Eintrag = "Nachfrage";
					ZiffString.Remove(0, ZiffString.Length);
					if(CL3DGlobals.Gen0_Nachfrage) Index = 1; else Index = 0;
					ZiffString.Insert(0, Index.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					Datei_Eintrag = "RRListe";
					ZiffString.Remove(0, ZiffString.Length);
					if(CL3DGlobals.ausRRListe) Index = 1; else Index = 0;
					ZiffString.Insert(0, Index.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					if(CL3DGlobals.ausRRListe)
					{	// Save RR liste, only if it is used.
						Datei_Eintrag = "RRDateititel";
						WritePPString(Datei_Bereich, Datei_Eintrag, CL3DGlobals.RRDateititel, CL3DGlobals.Gen_Dateiname.ToString());
					}	
					Datei_Eintrag = "Farbanzahl";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Farbanzahl.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
				}
				// Koord entries X1, Y1, Z1 and so on run until an X of -1 or 100 entries, so
				// Gen_0_Koord needs 100 slots. On load a missing X reads as -1 and ends the list,
				// with Z also set to -1. On save the first entry with X = -1 is written as well
				// and marks the end.
				Datei_Bereich = "Koord";
				Index = 0;
				do
				{	// File output for the array 'Gen_0_Koord' for 100 times.
					Datei_Eintrag = "X" + (Index + 1);   // Makes a new section entry with the x of the Koord-string.
					if(Gen_Laden == true)
					{
						CL3DGlobals.Gen_0_Koord[Index].X = GetPPInt(Datei_Bereich, Datei_Eintrag, -1, CL3DGlobals.Gen_Dateiname.ToString());
					}
					else
					{
						ZiffString.Remove(0, ZiffString.Length);
						ZiffString.Insert(0, CL3DGlobals.Gen_0_Koord[Index].X.ToString());
						WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					}
					Datei_Eintrag = "Y" + (Index + 1);   // Makes a new section entry with the y of the Koord-string.
					if(Gen_Laden == true)
					{
						CL3DGlobals.Gen_0_Koord[Index].Y = GetPPInt(Datei_Bereich, Datei_Eintrag, -1, CL3DGlobals.Gen_Dateiname.ToString());
					}
					else
					{
						ZiffString.Remove(0, ZiffString.Length);
						ZiffString.Insert(0, CL3DGlobals.Gen_0_Koord[Index].Y.ToString());
						WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					}
					Datei_Eintrag = "Z" + (Index + 1);   // Makes a new section entry with the z of the Koord-string.
					if(Gen_Laden == true)
					{
						// A Z missing on its own defaults to 14.
						CL3DGlobals.Gen_0_Koord[Index].Z = GetPPInt(Datei_Bereich, Datei_Eintrag, 14, CL3DGlobals.Gen_Dateiname.ToString());
						if(CL3DGlobals.Gen_0_Koord[Index].X == -1)
						{	// Lists can leave the case in between incomplete.
							CL3DGlobals.Gen_0_Koord[Index].Z = -1;
						}
					}
					else
					{
						ZiffString.Remove(0, ZiffString.Length);
						ZiffString.Insert(0, CL3DGlobals.Gen_0_Koord[Index].Z.ToString());
						WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Gen_Dateiname.ToString());
					}
					Index = Index + 1;
				} while((CL3DGlobals.Gen_0_Koord[Index - 1].X != -1) && (Index < 100));
				// The PP-file was read successfully but the data assurance was wrong.
				if(GenDateiFehler)
				{
					// A failed rule write ends here with a notice and skips the switch into design
					// mode; the finally block still ends the synchronisation.
					MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 1], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					return;
				}
				if(Gen_Laden == true)	// If reading the _general
				{	// Reading each cell-view-settings from the gestaltungs-file!
					// Load: design mode is switched on and the dialogs are refreshed.
					// Gestaltungsablauf_Dateiname is set so the status bar can name the file, and
					// Ausgabezwang, HzGenNull, GenNull and all eight low bits of Gestalten_Neu are
					// raised.
					CL3DGlobals.Gestalten = true; 

                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Gestalten_Init(true, true);
                    if (MDI.TheaterGlobals.CL3D_Darstellung_Dialog != null)
                    {
                        MDI.TheaterGlobals.CL3D_Darstellung_Dialog.Farben_Init(true, false);
                    }
					BGlobals.FormPanel.Cursor = Cursors.Arrow;
					// Filename/Title for the window of the calculation rule.
					CL3DGlobals.Gestaltungsablauf_Dateiname.Remove(0, CL3DGlobals.Gestaltungsablauf_Dateiname.Length);
					CL3DGlobals.Gestaltungsablauf_Dateiname.Insert(0, CL3DGlobals.Gen_Dateiname.ToString());
					CL3DGlobals.Ausgabezwang = true;
					CL3DGlobals.HzGenNull = CL3DGlobals.GenNull = true;
					CL3DGlobals.Color3DLIFE.CLife3D.Gestalten_Neu = 255;
				}
				// Refreshes panel 0 of the basis status bar for the new state.
				StatusBarText_Init(false);
			}
			catch(Exception ex)
			{
				BPrj.Ausnahmeprotokollierung(ex, true);
			}
			finally
			{   // EndInvoke for the graphic thread
				BPrj.ThreadSynchroEnde();
			}
		}

		/// <overloads>
		/// Realisation of the file orders of the menu File-->.
		/// </overloads>
		/// <summary>
		/// Realisation of the file orders of the menu File-->.
		/// </summary>
		public void Klangdatei(bool Klang_Laden, ref bool KlangDateiFehler)
		{
			// Same file handling as Gen_Datei but for .Klg files, with the coordinate list handled
			// before [Daten] and further sections [Farben], [Rechnen], [Ebenen] and [Klang].
			// Sections are found by name, so this order matters only for where new sections land
			// when saving.
			KlangDateiFehler = false;
			if(CL3DGlobals.Klang_Dateiname.Length == 0) 
			{   // No defined filename --> automatical.
				CL3DGlobals.Klang_Dateiname.Insert(0, CL3DGlobals.ProgOrdnerpfad);
			}
			System.Windows.Forms.OpenFileDialog myOpenFileDialog;
			System.Windows.Forms.SaveFileDialog mySaveFileDialog;
			if(Klang_Laden == true)
			{
				myOpenFileDialog = new OpenFileDialog();
				myOpenFileDialog.FileName = Path.GetFileNameWithoutExtension(CL3DGlobals.Klang_Dateiname.ToString());
				myOpenFileDialog.InitialDirectory = Path.GetDirectoryName(CL3DGlobals.Klang_Dateiname.ToString());
				myOpenFileDialog.Filter = "Klangdaten (*.Klg)|*.Klg";
				// If user cancels, return - else store string.
				if(myOpenFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				{	// No valid OK is read from the filename.
					KlangDateiFehler = true;
					return;
				}
				// The section looks now on surely existing file.
				CL3DGlobals.Klang_Dateiname.Remove(0, CL3DGlobals.Klang_Dateiname.Length);
				CL3DGlobals.Klang_Dateiname.Insert(0, myOpenFileDialog.FileName);
			}
			else
			{
				mySaveFileDialog = new SaveFileDialog();
				// Set filter options and filter index.
				mySaveFileDialog.InitialDirectory = Path.GetDirectoryName(CL3DGlobals.Klang_Dateiname.ToString());
				mySaveFileDialog.FileName = Path.GetFileNameWithoutExtension(CL3DGlobals.Klang_Dateiname.ToString());
				mySaveFileDialog.AddExtension = true;
				mySaveFileDialog.Filter = "Klangdaten (*.Klg)|*.Klg";
				// If user cancels, return - else store string.
				if(mySaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				{	// Nothing valid OK is read from the filename.
					KlangDateiFehler = true;
					return;
				}
				// Section looks now on surely existing file.
				CL3DGlobals.Klang_Dateiname.Remove(0, CL3DGlobals.Klang_Dateiname.Length);
				CL3DGlobals.Klang_Dateiname.Insert(0, mySaveFileDialog.FileName);
				// Saving starts from an empty file; each WritePPString call appends its section at
				// the end when the section is new.
				FileStream fs = File.Create(mySaveFileDialog.FileName);
				fs.Close();	fs = null;
			}
			try
			{   // BeginInvoke for the graphic thread.
				BPrj.ThreadSynchroStart();

                // Lists the values of the gestalten-array with the key =Koord
                int RRAdrIndex = CL3DGlobals.RRIndex; // Current calculation rule.
                Boolean RRVorhanden = true;			// Rules available - storing/reading the values in PP.
				string Datei_Bereich;				// Handling of the section
				string Datei_Eintrag = "RR";		// File entry
				StringBuilder RRString = new StringBuilder(127);	// StringBuilder for reading out rules.
				StringBuilder ZiffString = new StringBuilder(10);	// StringBuilder for writing to a new index.
				int Index = 0;			// For 10 ciphers in writing mode			
                int NurZiffer = 0;			
                TheaterPrj.ALMEZO_THEATER MDI = CL3DGlobals.Color3DLIFE.MdiParent as TheaterPrj.ALMEZO_THEATER;
                if (Klang_Laden == true)
				{	// Read a rule from the file.
					// Same rule handling as in Gen_Datei: the fallback is 'Leben2,3 Neue3' with
					// bit fields 12 and 8, and a notice is shown.
					GetPPString("Color LIFE", Datei_Eintrag, "123", RRString, 125, CL3DGlobals.Klang_Dateiname.ToString());
					if(RREingUmw(ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue, RRString.ToString()) == false)
					{	// bankruptcy
						RRString.Remove(0, RRString.Length);
						RRString.Insert(0, "Leben2,3 Neue3");
						CL3DGlobals.RRLeben = 12;
						CL3DGlobals.RRNeue = 8;
						RRVorhanden = false;
					}
					CL3DGlobals.Gen0_RRLeben = CL3DGlobals.RRLeben;
					CL3DGlobals.Gen0_RRNeue = CL3DGlobals.RRNeue;
					// Copy to the array where the rules are.
					CL3DGlobals.RRAdr[RRAdrIndex].Remove(0,CL3DGlobals.RRAdr[RRAdrIndex].Length);
					CL3DGlobals.RRAdr[RRAdrIndex].Insert(0, RRString.ToString());
					CL3DGlobals.Gen_0_RR.Remove(0, CL3DGlobals.Gen_0_RR.Length);
					CL3DGlobals.Gen_0_RR.Insert(0, RRString.ToString());	// copy and save in its own rule.
					// Rechenregel im ComboBox aktualisieren.
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Rechenregel_ComboBox.Items.RemoveAt(CL3DGlobals.RRIndex);
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Rechenregel_ComboBox.Items.Insert(CL3DGlobals.RRIndex, RRString.ToString());
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Rechenregel_ComboBox.Text = RRString.ToString();
				}
				else	// Save
				{
					if(RREingUmw(ref NurZiffer, ref NurZiffer, CL3DGlobals.Gen_0_RR.ToString()) == true)
					{   // Take the rule from 'Rule of the cells'
						if(WritePPString("Color LIFE", Datei_Eintrag, CL3DGlobals.Gen_0_RR, CL3DGlobals.Klang_Dateiname.ToString()) == false)
						{
							KlangDateiFehler = true;
						}
					}
					else
					{
						RRVorhanden = false;
					}
				}
				if(!RRVorhanden)
				{	// To few ordered rules saved.
					MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 6], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				Datei_Bereich = "Koord";
				Index = 0;
				// Coordinate list as in Gen_Datei: up to 100 entries, ending at the first X of -1.
				do
				{	// File output for the array 'Gen_0_Koord' for 100 times.
					Datei_Eintrag = "X" + (Index + 1);   // Makes a new section entry with the x of the Koord-string.
					if(Klang_Laden == true)
					{
						CL3DGlobals.Gen_0_Koord[Index].X = GetPPInt(Datei_Bereich, Datei_Eintrag, -1, CL3DGlobals.Klang_Dateiname.ToString());
					}
					else
					{
						ZiffString.Remove(0, ZiffString.Length);
						ZiffString.Insert(0, CL3DGlobals.Gen_0_Koord[Index].X.ToString());
						WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					}
					Datei_Eintrag = "Y" + (Index + 1);   // Makes a new section entry with the y of the Koord-string.
					if(Klang_Laden == true)
					{
						CL3DGlobals.Gen_0_Koord[Index].Y = GetPPInt(Datei_Bereich, Datei_Eintrag, -1, CL3DGlobals.Klang_Dateiname.ToString());
					}
					else
					{
						ZiffString.Remove(0, ZiffString.Length);
						ZiffString.Insert(0, CL3DGlobals.Gen_0_Koord[Index].Y.ToString());
						WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					}
					Datei_Eintrag = "Z" + (Index + 1);   // Makes a new section entry with the z of the Koord-string.
					if(Klang_Laden == true)
					{
						CL3DGlobals.Gen_0_Koord[Index].Z = GetPPInt(Datei_Bereich, Datei_Eintrag, 14, CL3DGlobals.Klang_Dateiname.ToString());
						if(CL3DGlobals.Gen_0_Koord[Index].X == -1)
						{	// Lists can leave the case in between incomplete.
							CL3DGlobals.Gen_0_Koord[Index].Z = -1;
						}
					}
					else
					{
						ZiffString.Remove(0, ZiffString.Length);
						ZiffString.Insert(0, CL3DGlobals.Gen_0_Koord[Index].Z.ToString());
						WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					}
					Index = Index + 1;
				} while((CL3DGlobals.Gen_0_Koord[Index - 1].X != -1) && (Index < 100));
				Datei_Bereich = "Daten";
				if(Klang_Laden == true)	// If reading the _general
				{
					Datei_Eintrag = "Leben";
					CL3DGlobals.Schrw_Leben = GetPPInt(Datei_Bereich, Datei_Eintrag, 2, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Schrw_Leben > 0x7ffffff)
					{
						CL3DGlobals.Schrw_Leben = 0x7ffffff;
					}
					Datei_Eintrag = "Neue";
					CL3DGlobals.Schrw_Neue = GetPPInt(Datei_Bereich, Datei_Eintrag, 2, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Schrw_Neue > 0x3ffffff)
					{
						CL3DGlobals.Schrw_Neue = 0x3ffffff;
					}
					Datei_Eintrag = "Bereich";
					if((NurZiffer = GetPPInt(Datei_Bereich,Datei_Eintrag,0,CL3DGlobals.Klang_Dateiname.ToString())) == 0)
					{
						CL3DGlobals.Schrw_Zufall = false;
					}
					else
					{
						CL3DGlobals.Schrw_Zufall = true;
					}
					Datei_Eintrag = "Wechsel";
					CL3DGlobals.Gen_Wechsel = GetPPInt(Datei_Bereich, Datei_Eintrag, 30, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Gen_Wechsel < 1)
					{
						CL3DGlobals.Gen_Wechsel = 1;
					}
					Datei_Eintrag = "Ende";
					CL3DGlobals.Gen_Ende = GetPPInt(Datei_Bereich, Datei_Eintrag, 300, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Gen_Ende < 1)
					{
						CL3DGlobals.Gen_Ende = 1;
					}
					Datei_Eintrag = "Nachfrage";
					if((NurZiffer = GetPPInt(Datei_Bereich,Datei_Eintrag,0,CL3DGlobals.Klang_Dateiname.ToString())) == 0)
					{
						CL3DGlobals.Gen0_Nachfrage = false;
					}
					else
					{
						CL3DGlobals.Gen0_Nachfrage = true;
					}
					Datei_Eintrag = "RRListe";
					if((NurZiffer = GetPPInt(Datei_Bereich,Datei_Eintrag,0,CL3DGlobals.Klang_Dateiname.ToString())) == 0)
					{
						CL3DGlobals.ausRRListe = false;
					}
					else
					{
						CL3DGlobals.ausRRListe = true;
					}
					if(CL3DGlobals.ausRRListe)
					{	// RR liste is used only when it is specified. Read in the file title address of it.
						Datei_Eintrag = "RRDateititel";
						GetPPString(Datei_Bereich, Datei_Eintrag, "123",CL3DGlobals.RRDateititel, 255, CL3DGlobals.Klang_Dateiname.ToString());
						StringBuilder RRDateinameDummy = new StringBuilder(CL3DGlobals.ProgOrdnerpfad, TheaterPrj.THEATER_GLOBALS.MAXDATEIL);
						RRDateinameDummy.Append("\\Rechnen\\" + CL3DGlobals.RRDateititel.ToString());
						// Test if the rule for this calculation exists.							
						FileInfo RRName = new FileInfo(RRDateinameDummy.ToString());
						if(!(RRName.Exists))
						{	// Not found - try opening it from the file path.
							RRDateinameDummy.Remove(0, RRDateinameDummy.Length);
							RRDateinameDummy.Insert(0, Path.GetDirectoryName(CL3DGlobals.Klang_Dateiname.ToString()));
							RRDateinameDummy.Append("\\" + CL3DGlobals.RRDateititel.ToString());
							RRName = new FileInfo(RRDateinameDummy.ToString());
						}
						if(RRName.Exists)
						{	// A valid file is found.
							// Selection of the rule index either from the file or randomly.
                            if (CL3DGlobals.Schrw_Zufall)
                            {
                                CL3DGlobals.RRIndex = BGlobals.rand.Next(CL3DGlobals.Schrw_Neue - CL3DGlobals.Schrw_Leben + 1) + CL3DGlobals.Schrw_Leben - 1;
                                if (CL3DGlobals.RRIndex < 0 || CL3DGlobals.RRIndex > 24)
                                {	// for security reasons
                                    CL3DGlobals.RRIndex = 0;
                                }
                            }
                            else
                            {	// The calculation rule with the index 0 is used.
                                CL3DGlobals.RRIndex = 0;
                            }
                            // Load the rule from the array using the index.
                            RRLesen(RRDateinameDummy, CL3DGlobals.RRIndex, CL3DGlobals.RRAdr, 
                                    ref CL3DGlobals.RRLeben, ref CL3DGlobals.RRNeue);
                            // Produce valid Rechenregeln in the *.gen
                            CL3DGlobals.Gen_0_RR.Remove(0, CL3DGlobals.Gen_0_RR.Length);
                            CL3DGlobals.Gen_0_RR.Insert(0, CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].ToString());
                            CL3DGlobals.Gen0_RRLeben = CL3DGlobals.RRLeben;
                            CL3DGlobals.Gen0_RRNeue = CL3DGlobals.RRNeue;
                            // choose a rule in the combobox
                            MDI.TheaterGlobals.CL3D_Ablauf_Dialog.Generationen_Init(true, false);
                            // the name of the rule is a filename-title.
							CL3DGlobals.RRDateiname.Remove(0, CL3DGlobals.RRDateiname.Length);
							CL3DGlobals.RRDateiname.Insert(0, RRDateinameDummy.ToString());
							CL3DGlobals.RRDateititel.Remove(0, CL3DGlobals.RRDateititel.Length);
							CL3DGlobals.RRDateititel.Insert(0, Path.GetFileName(CL3DGlobals.RRDateiname.ToString()));
							// and the axis io-routine is a name title.
							MDI.TheaterGlobals.CL3D_Ablauf_Dialog.RRDateiname_Label.Text = CL3DGlobals.RRDateititel.ToString();
						}
						else
						{	// File not found.
							MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 7], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
						}
					}
					Datei_Bereich = "Farben";
					Datei_Eintrag = "Modus";
					// Farbmodus must be 403 or 404. A missing key reads as 404, and any other
					// value becomes 403.
					CL3DGlobals.Farbmodus = GetPPInt(Datei_Bereich, Datei_Eintrag, 404, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Farbmodus != 403 && CL3DGlobals.Farbmodus != 404)
					{
						CL3DGlobals.Farbmodus = 403;
					}
					Datei_Eintrag = "Wechsel";
					// Farbwechsel is raised to at least 1; Anzahl must be 1 to 256, else it
					// becomes 16.
					CL3DGlobals.Farbwechsel = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Farbwechsel < 1)
					{
						CL3DGlobals.Farbwechsel  = 1;
					}
					Datei_Eintrag = "Anzahl";
					CL3DGlobals.Farbanzahl = GetPPInt(Datei_Bereich, Datei_Eintrag, 16, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Farbanzahl < 1 || CL3DGlobals.Farbanzahl > 256)
					{	// Spread of the colours in Raumboden-/wandflächen
						CL3DGlobals.Farbanzahl  = 16;
					}
					Datei_Bereich = "Rechnen";
					Datei_Eintrag = "Zeit";
					// Times must be 0 to 99999, else they become 1. Step widths below 0 become 1,
					// while 0 is kept.
					CL3DGlobals.Mindestzeit = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Mindestzeit > 99999 || CL3DGlobals.Mindestzeit < 0)
					{
						CL3DGlobals.Mindestzeit = 1;
					}
					Datei_Eintrag = "Schrw";
					CL3DGlobals.Schrittweite = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Schrittweite < 0)
					{
						CL3DGlobals.Schrittweite = 1;
					}
					Datei_Bereich = "Ebenen";
					Datei_Eintrag = "Zeit";
					CL3DGlobals.Ebenen_Mindestzeit = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Ebenen_Mindestzeit > 99999 || CL3DGlobals.Ebenen_Mindestzeit < 0)
					{
						CL3DGlobals.Ebenen_Mindestzeit = 1;
					}
					Datei_Eintrag = "Schrw";
					CL3DGlobals.Ebenen_Schrittweite = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Ebenen_Schrittweite < 0)
					{
						CL3DGlobals.Ebenen_Schrittweite = 1;
					}
					Datei_Eintrag = "Darstellung";
					// Ebenen_Darstellung must be 1 to 6, else it becomes 1. Only the values 4 to 6
					// let Raumgrafik draw a room.
					CL3DGlobals.Ebenen_Darstellung = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.Ebenen_Darstellung > 6 || CL3DGlobals.Ebenen_Darstellung < 1)
					{
						CL3DGlobals.Ebenen_Darstellung = 1;
					}
					Datei_Eintrag = "Konturen";
					if((NurZiffer = GetPPInt(Datei_Bereich,Datei_Eintrag,0,CL3DGlobals.Klang_Dateiname.ToString())) == 0)
					{
						CL3DGlobals.nur_Konturen = false;
					}
					else
					{
						CL3DGlobals.nur_Konturen = true;
					}
					Datei_Bereich = "Klang";
					Datei_Eintrag = "Modus";
					// Sound settings are range-checked one by one: Modus 1 to 6, Leerfeld 1 to 5,
					// Tiefe 0 to 99, Takt 0 to 99999 (default 100). Sounds is taken as read.
					CL3DGlobals.ClKlangmodus = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.ClKlangmodus < 1 || CL3DGlobals.ClKlangmodus > 6)
					{
						CL3DGlobals.ClKlangmodus = 1;
					}
					Datei_Eintrag = "Musterausgabe";
					// Musterausgabe defaults to on when the key is missing.
					if((NurZiffer = GetPPInt(Datei_Bereich,Datei_Eintrag,1,CL3DGlobals.Klang_Dateiname.ToString())) == 0)
					{
						CL3DGlobals.Musterausgabe = false;
					}
					else
					{
						CL3DGlobals.Musterausgabe = true;
					}
					Datei_Eintrag = "Leerfeld";
					CL3DGlobals.ClLeerfeldpos = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.ClLeerfeldpos < 1 || CL3DGlobals.ClLeerfeldpos > 5)
					{
						CL3DGlobals.ClLeerfeldpos = 1;
					}
					Datei_Eintrag = "Tiefe";
					CL3DGlobals.ClKlangtiefe = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.ClKlangtiefe < 0 || CL3DGlobals.ClKlangtiefe > 99)
					{
						CL3DGlobals.ClKlangtiefe = 1;
					}
					Datei_Eintrag = "Takt";
					CL3DGlobals.ClKlangtakt = GetPPInt(Datei_Bereich, Datei_Eintrag, 100, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.ClKlangtakt < 0 || CL3DGlobals.ClKlangtakt > 99999)
					{
						CL3DGlobals.ClKlangtakt = 100;
					}
					Datei_Eintrag = "Sounds";
					CL3DGlobals.ClSounds = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Klangthema";
					CL3DGlobals.ClKlangthema = GetPPInt(Datei_Bereich, Datei_Eintrag, 1, CL3DGlobals.Klang_Dateiname.ToString());
					// Theme numbers 603 to 606 are mapped to 1 to 4, so 605 becomes 3. Anything
					// still outside 0 to 4 then becomes 1.
					if(CL3DGlobals.ClKlangthema >= 603 && CL3DGlobals.ClKlangthema <= 606)
					{	// Former Pentatonik-themes
						CL3DGlobals.ClKlangthema = CL3DGlobals.ClKlangthema - 602;
					}
					if(CL3DGlobals.ClKlangthema < 0 || CL3DGlobals.ClKlangthema > 4)
					{
						CL3DGlobals.ClKlangthema = 1;
					}
					// With an output device present, the theme also becomes DS_Art and
					// ClGrafikklangInit is set to CLIFE_Allgemein.
					if(CL3DGlobals.DSound != null && CL3DGlobals.DSound.DS_Ausg == true)
					{	// If Ausgangsgeraete vorhanden
						CL3DGlobals.DS_Art = (byte)CL3DGlobals.ClKlangthema;
                        CL3DGlobals.ClGrafikklangInit = (int)Ablauf_Klaenge.CLIFE_Allgemein;
					}
					// VOL1 to VOL24 fill ClSoundsLautstaerke[0] to [23]. Missing entries read as
					// 0, and values above 0 are cut to 0, so each volume is 0 or below.
					int j = 1;
					int i = 0;
					do
					{
						Datei_Eintrag = "VOL" + j.ToString();
						CL3DGlobals.ClSoundsLautstaerke[i] = GetPPInt(Datei_Bereich, Datei_Eintrag, 0, CL3DGlobals.Klang_Dateiname.ToString());
						if(CL3DGlobals.ClSoundsLautstaerke[i] > 0)
						{	// Maximum volume.
							CL3DGlobals.ClSoundsLautstaerke[i] = 0;
						}
						j = j + 1; i = i + 1;
					} while(i < 24);
				}
				else
				{	// The reading of files is not carried out, but the writing to a file.
					Datei_Eintrag = "Leben";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Schrw_Leben.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Neue";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Schrw_Neue.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Bereich";
					ZiffString.Remove(0, ZiffString.Length);
					if(CL3DGlobals.Schrw_Zufall) Index = 1; else Index = 0;
					ZiffString.Insert(0, Index.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Wechsel";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Gen_Wechsel.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Ende";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Gen_Ende.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Nachfrage";
					ZiffString.Remove(0, ZiffString.Length);
					if(CL3DGlobals.Gen0_Nachfrage) Index = 1; else Index = 0;
					ZiffString.Insert(0, Index.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "RRListe";
					ZiffString.Remove(0, ZiffString.Length);
					if(CL3DGlobals.ausRRListe) Index = 1; else Index = 0;
					ZiffString.Insert(0, Index.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					if(CL3DGlobals.ausRRListe)
					{	// Save RR liste, only if it is used.
						Datei_Eintrag = "RRDateititel";
						WritePPString(Datei_Bereich, Datei_Eintrag, CL3DGlobals.RRDateititel, CL3DGlobals.Klang_Dateiname.ToString());
					}

					// The save order mirrors the load: Farben, Rechnen, Ebenen, then Klang with
					// the 24 volumes.
					Datei_Bereich = "Farben";
					Datei_Eintrag = "Modus";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Farbmodus.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Wechsel";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Farbwechsel.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Anzahl";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Farbanzahl.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Bereich = "Rechnen";
					Datei_Eintrag = "Zeit";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Mindestzeit.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Schrw";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Schrittweite.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Bereich = "Ebenen";
					Datei_Eintrag = "Zeit";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Ebenen_Mindestzeit.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Schrw";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Ebenen_Schrittweite.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Darstellung";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.Ebenen_Darstellung.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Konturen";
					ZiffString.Remove(0, ZiffString.Length);
					if(CL3DGlobals.nur_Konturen) Index = 1; else Index = 0;
					ZiffString.Insert(0, Index.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Bereich = "Klang";
					Datei_Eintrag = "Modus";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.ClKlangmodus.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Musterausgabe";
					ZiffString.Remove(0, ZiffString.Length);
					if(CL3DGlobals.Musterausgabe) Index = 1; else Index = 0;
					ZiffString.Insert(0, Index.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Leerfeld";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.ClLeerfeldpos.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Tiefe";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.ClKlangtiefe.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Takt";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.ClKlangtakt.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Sounds";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.ClSounds.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					Datei_Eintrag = "Klangthema";
					ZiffString.Remove(0, ZiffString.Length);
					ZiffString.Insert(0, CL3DGlobals.ClKlangthema.ToString());
					WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
					int j = 1;
					int i = 0;
					do
					{
						Datei_Eintrag = "VOL" + j.ToString();
						ZiffString.Remove(0, ZiffString.Length);
						ZiffString.Insert(0, CL3DGlobals.ClSoundsLautstaerke[i].ToString());
						WritePPString(Datei_Bereich, Datei_Eintrag, ZiffString, CL3DGlobals.Klang_Dateiname.ToString());
						j = j + 1; i = i + 1;
					} while(i < 24);
				}
				// The PP-file was read successfully but the data assurance was wrong.
				if(KlangDateiFehler)
				{
					// Only a failed rule write sets KlangDateiFehler; the return values of the
					// other writes are not checked.
					MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[(BGlobals.User_Language) - 1, 1], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					return;
				}
				if(Klang_Laden == true)	// If reading the _general
				{	// Reading each cell-view-settings from the Klang-file!
					// Load: design mode is switched on. The Darstellung dialog (if open) and the
					// Ablauf dialog are then refreshed by calling their handlers directly with a
					// null sender.
					CL3DGlobals.Gestalten = true; 

                    if (MDI.TheaterGlobals.CL3D_Darstellung_Dialog != null)
                    {
                        MDI.TheaterGlobals.CL3D_Darstellung_Dialog.Farben_Init(true, false);
                        MDI.TheaterGlobals.CL3D_Darstellung_Dialog.Ebenen_Init(true, false);
                    }
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.LoadHandler(null, EventArgs.Empty);
                    MDI.TheaterGlobals.CL3D_Ablauf_Dialog.KlangthemaRadioButton_Click(null, EventArgs.Empty);

					BGlobals.FormPanel.Cursor = Cursors.Arrow;
					// Filename/Title for the window of the calculation rule.
					CL3DGlobals.Gestaltungsablauf_Dateiname.Remove(0, CL3DGlobals.Gestaltungsablauf_Dateiname.Length);
					CL3DGlobals.Gestaltungsablauf_Dateiname.Insert(0, CL3DGlobals.Klang_Dateiname.ToString());
					CL3DGlobals.Ausgabezwang = true;
					CL3DGlobals.HzGenNull = CL3DGlobals.GenNull = true;
					CL3DGlobals.Color3DLIFE.CLife3D.Gestalten_Neu = 255;
				}
				StatusBarText_Init(false);
			}
			catch(Exception ex)
			{
				BPrj.Ausnahmeprotokollierung(ex, true);
			}
			finally
			{   // EndInvoke for the graphic thread
				BPrj.ThreadSynchroEnde();
			}
		}

		/// <summary>
		/// Loads the user palette ZPalAnwender from a .PAL file or saves it to one. PalDateiFehler
		/// reports a cancelled dialog or a failed write.
		/// </summary>
		public void Pal_Datei(bool Pal_Laden, ref bool PalDateiFehler)
		{
			try
			{
				PalDateiFehler = false;

				if(CL3DGlobals.Pal_Dateiname.Length == 0) 
				{	// No filename -> automatic
					CL3DGlobals.Pal_Dateiname.Insert(0, CL3DGlobals.ProgOrdnerpfad);
				}

				System.Windows.Forms.OpenFileDialog myOpenFileDialog;
				System.Windows.Forms.SaveFileDialog mySaveFileDialog;
				FileStream fs;
				if(Pal_Laden == true)
				{
					myOpenFileDialog = new OpenFileDialog();
					myOpenFileDialog.InitialDirectory = Path.GetDirectoryName(CL3DGlobals.Pal_Dateiname.ToString());
					myOpenFileDialog.Filter = "Farbpalette (*.PAL)|*.PAL";
					// If user cancels, return - else store the choice in the string Pal_Dateiname
					if(myOpenFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					{	// Nothing valid OK is read.
						PalDateiFehler = true;
						return;
					}
					// The section looks now on surely existing file.
					CL3DGlobals.Pal_Dateiname.Remove(0, CL3DGlobals.Pal_Dateiname.Length);
					CL3DGlobals.Pal_Dateiname.Insert(0, myOpenFileDialog.FileName);
				}
				else
				{
					mySaveFileDialog = new SaveFileDialog();
					// Set filter options and filter index.
					mySaveFileDialog.InitialDirectory = Path.GetDirectoryName(CL3DGlobals.Pal_Dateiname.ToString());
					mySaveFileDialog.AddExtension = true;
					mySaveFileDialog.Filter = "Farbpalette (*.PAL)|*.PAL";
					// If user cancels, return - else store in the string Pal_Dateiname.
					if(mySaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					{	// Nothing valid OK is read.
						PalDateiFehler = true;
						return;
					}
					// The section looks now on surely existing file.
					CL3DGlobals.Pal_Dateiname.Remove(0, CL3DGlobals.Pal_Dateiname.Length);
					CL3DGlobals.Pal_Dateiname.Insert(0, mySaveFileDialog.FileName);
					// Saving first empties or creates the file, so the 257 entries below make up
					// the whole file.
					fs = File.Create(mySaveFileDialog.FileName);
					fs.Close();	fs = null;
				}
				// The title is the full path with the program folder removed, so a palette inside
				// the program folder is shown as a relative path.
				CL3DGlobals.Pal_Dateititel.Remove(0, CL3DGlobals.Pal_Dateititel.Length);
				CL3DGlobals.Pal_Dateititel.Insert(0, CL3DGlobals.Pal_Dateiname.ToString());
				CL3DGlobals.Pal_Dateititel.Replace(CL3DGlobals.ProgOrdnerpfad, "");
                TheaterPrj.ALMEZO_THEATER MDI = CL3DGlobals.Color3DLIFE.MdiParent as TheaterPrj.ALMEZO_THEATER;
                MDI.TheaterGlobals.CL3D_Darstellung_Dialog.Palette_Label.Text = CL3DGlobals.Pal_Dateititel.ToString();
				            
                int Index = 0;
				int Eintragsnr = 0;
				Boolean Palette_OK = true;
				int Farbwert;
				string Eintragname;					// Show the Index of the colour entry.
				StringBuilder FarbString = new StringBuilder(127);	// Stringbuilder für Datei_Write/Read
				do
				{   // Reading the the colour entries from the open file.
					// Keys FW0 to FW256: FW0 is palette index 0, and FW1 to FW256 are indices 3 to
					// 258. Indices 1 and 2 are neither read nor written, so ZPalAnwender needs 259
					// entries.
					Eintragname = "FW" + Eintragsnr;
					// Each read passes the file name, so the file is read again for every key.
					if(Pal_Laden == true)
					{
						Farbwert = GetPPInt("Color LIFE", Eintragname, -5, CL3DGlobals.Pal_Dateiname.ToString());
						// -5 is the 'missing' default, and values above 0xffffff are rejected.
						// Such entries keep their old colour, and a notice follows.
						if(Farbwert > 0xffffff || Farbwert == -5)
						{	// Colour value not valid.
							Palette_OK = false;
						}
						else
						{
							Farbwert_Format_Umwandlung(ref Farbwert, false);
							CL3DGlobals.ZPalAnwender[Index] = Color.FromArgb(Farbwert);
						}
					}
					else	// Save colours
					{
						// Colours are stored as decimal text in blue-green-red order without
						// alpha; opaque red 0xFFFF0000, for example, is written as 255.
						Farbwert = CL3DGlobals.ZPalAnwender[Index].ToArgb();
						Farbwert_Format_Umwandlung(ref Farbwert, true);
						FarbString.Remove(0, FarbString.Length);
						FarbString.Insert(0, Farbwert.ToString());
						if(WritePPString("Color LIFE", Eintragname, FarbString, CL3DGlobals.Pal_Dateiname.ToString()) == false)
						{
							PalDateiFehler = true;
						}
					}
					if(Eintragsnr == 0)
					{	// next group behind the transparent colour transition FWy supersedes the gray tones.
						Index = 3;
					}
					else
					{	// subsequent loops
						Index++;
					}
					Eintragsnr++;
				} while(Index < 259 && !(PalDateiFehler));
				
				// A write failure stops the loop at once, so later entries are not written.
				if(PalDateiFehler)
				{	// No file order assignment possible.
					MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte[(BGlobals.User_Language) - 1, 6], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					return;	// Save as cancel
				}
				if(!Palette_OK)
				{	// Not all colour entries correct.
					MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte[(BGlobals.User_Language) - 1, 7], CLIFE3D_TEXTE.ProjektTexte[(BGlobals.User_Language) - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
			}
			catch(Exception ex)
			{
				BPrj.Ausnahmeprotokollierung(ex, true);
			}
		}

		/// <overloads>
		/// This function locates a certain key of a certain section and look it up in the file.
		/// If it finds a keystring,(...copies maximum so many letters as the parameter 
		/// described...), if nothing will be found, the parameter DefString is copied to the 
		/// return character string parameter and the parameter KeyString is copied to the 
		/// original state indications in order that possibly no characters of the last character 
		/// string remains more. The function returns the quantity of letters of the results string.
		/// </overloads>
		/// <summary>
		/// This function locates a certain key of a certain section and look it up in the file.
		/// </summary>
		/// <param name="ApplicationName">Name of the section where the Key_Name
		/// should be looked for.</param> 
		/// <param name="KeyName">Name of the key whose value should be transmitted 
		/// back.</param> 
		/// <param name="DefString">Standard string which is transmitted back if the key was 
		/// not found.</param> 
		/// <param name="KeyString">String to the place where the desired key is transmitted 
		/// back.</param> 
		/// <param name="Buffersize">maximum number of letters that should be read in</param>
		/// <param name="Filename">Filename and name reference, where file should 
		/// stand. If null, the buffer of the last read file is used.</param> 
		/// <returns>int count_SruckLetter The return value is the count of the copied 
		/// letters what has been sent back as an string at the results string 
		/// KeyString</returns>.
		private int GetPPString(string ApplicationName,string KeyName,string DefString,
			StringBuilder KeyString,int Buffersize, string Filename)
		{
			// Works on Datei_Buffer. A file name reads the whole file into it, while null reuses
			// what the last call with a name left there, which lets callers read many keys with
			// one file access. An empty buffer or any exception gives DefString. Returns the
			// length of the text placed in KeyString.
			StreamReader fr = null;
			int i,j = 0;					// Counter
			int SektionsIndex = 0, EintragsIndex = 0, NestSektionIndex = 0;		// different indexes
			Boolean SektionOK,EintragOK;	// Section named and entry exist

			try
			{	// read in PP-file
				// The buffer is shared by all callers in this class, so any named read replaces
				// it. A failed read, such as a missing file, leaves the old content in place.
				if(Filename != null)
				{
					fr = new StreamReader(Filename);
					Datei_Buffer = fr.ReadToEnd();
				}
				if(Datei_Buffer == String.Empty)		// Control
				{
					throw new NullReferenceException("Datei_Buffer in GetPPString");
				}
				SektionOK = false; EintragOK = false;  // create both local variables 
										// (bool type)
				SektionsIndex = Datei_Buffer.IndexOf("[" + ApplicationName + "]");  // Search for the position of 
										// the section structure
				if(SektionsIndex >= 0)	// Section found
				{
					SektionOK = true;
				}
				if(SektionOK == true)
				{
					// from SektionsIndex up to the next [ brackets one of KeyName is looked for.
					NestSektionIndex = Datei_Buffer.IndexOf("[", SektionsIndex + 1);
					// The key is searched only from the section header up to the next '[', or to
					// the end of the text when no '[' follows. It is a plain substring search, so
					// the first text in that span containing KeyName is taken; 'FW1', for example,
					// is found at FW1= before FW10= when the keys are in ascending order.
					if(NestSektionIndex > SektionsIndex)
					{
						EintragsIndex = Datei_Buffer.IndexOf(KeyName, SektionsIndex, NestSektionIndex - SektionsIndex);
					}
					else
					{	// Entry probably not existing within the section; search to the end 
						EintragsIndex = Datei_Buffer.IndexOf(KeyName, SektionsIndex);
					}
					// A key found at position 0 would not count, but the section header always
					// comes before it.
					if(EintragsIndex > 0)
					{   // Entry lies within the section; or the entry lies behind the section header; or the 
						// character string is behind the section; the last section is not terminated.
						EintragOK = true;
					}
				}
				KeyString.Remove(0, KeyString.Length);
				if((SektionOK == true) && (EintragOK != false))
				{	// Writing of keystring to the file position with the call KeyName,
					// DefSring is used when the reading out is not found.
					EintragsIndex += KeyName.Length + 1;	// skipping over the entry KeyName and the equal sign
					// Skips the key and one more character (the '='), then copies up to Buffersize
					// characters or up to the line end. 'FW3=16711680' with key FW3 gives
					// '16711680'.
					for(i = 0; (i < Buffersize) && (EintragsIndex < Datei_Buffer.Length) 
							&& (Datei_Buffer[EintragsIndex] != '\n') 
							&& (Datei_Buffer[EintragsIndex] != '\r'); i++, EintragsIndex++)
					{	// Writing character after character from the data Puffer in the Ausgabe-StringBuilder KeyString
						KeyString.Insert(i, Datei_Buffer[EintragsIndex].ToString());
					}
				}
				else
				{   // Reading failure.
					// If the key or section is missing, the default text is returned unchanged.
					KeyString.Insert(0, DefString);
				}
				// Writing the index to the string length of the character string.
				j = KeyString.Length;
				// returning to the caller program in the try-area.
				return(j);
			}	// end of try-section
			catch	// If 'Exception' occurs, the standard string is returned.
			{	// try-section above failed to return to the calling program.
				// Exceptions, including the one thrown above for an empty buffer, land here and
				// also return DefString.
				KeyString.Remove(0, KeyString.Length);		// delete StringBuilder-KeyString
				KeyString.Insert(0, DefString);			// and write in the standard string
				j = DefString.Length;					// standard length of the standard string.
				// going behind the finally area out of the procedure.
			}
		
			finally
			{
				// The reader is closed on every path.
				if(fr != null)
				{	// Closing the file.
					fr.Close();
					fr = null;
				}
			}   // End of finally-section
			return(j);		// Return to the end of the try- or finally-area.
		}
		
		/// <overloads>
		/// Reads a certain key in a certain section and look it up in the file.
		/// </overloads>
		/// <summary>
		/// This function can read a certain integer in a certain section and a certain key 
		/// in a PP-file.
		/// </summary>
		/// <param name="ApplicationName">Name of the section where the Key_Name
		/// should be looked for.</param> 
		/// <param name="KeyName">Name of the key whose value should be transmitted 
		/// back.</param> 
		/// <param name="DefRetVal">Standard rule if the key can not be found.</param>
		/// <param name="Filename">Filename and name reference, where file should 
		/// stand.</param> 
		/// <returns>returns integer value of everything which was set for keystring</returns> 
		
		public int GetPPInt(string ApplicationName,string KeyName,int DefRetVal,string Filename)
		{
			// This default text cannot be mistaken for a number, so getting it back means the key
			// was missing, and DefRetVal is returned.
			string DefTestString = "IntDef:85609tz8hr";		// default-String for the identification not found.
			StringBuilder KeyString = new StringBuilder(127);		// character string for the temporary found integer number; range -2147483648 to 2147483634

			try
			{   // Read the value as string.
                // At most 20 characters are read. The file name may be null to use the last
                // buffer.
                GetPPString(ApplicationName, KeyName, DefTestString, KeyString, 20, Filename);
				if(KeyString.ToString() == DefTestString)
				{	// Key not found; the standard value is returned.
					return(DefRetVal);
				}
                // Blanks around the number are ignored. An empty value, or text that is not a
                // 32-bit integer, makes Convert.ToInt32 throw, and DefRetVal is returned.
				return(Convert.ToInt32(KeyString.ToString().Trim()));	// Give back the number, without leading and lagging spaces, in integer terms.
			}
			catch   // If the value cannot be converted, the standard value is returned.
			{   /* try-section above failed to return to the calling program.*/
				return(DefRetVal);
			}
		}

		/// <overloads>
		/// Suchung whether character string in the previous file already exist and if the writingquality 
		/// is sufficient. File section is searched for section title and terminated with '['. A new 
		/// section is performed by '['.
		/// </overloads>
		/// <summary>
		/// This function writes certain values in a certain section and a certain key in a 
		/// PP-file.
		/// </summary>
		/// <param name="ApplicationName">Name of the section where the Key_Name should be looked for.</param> 
		/// <param name="KeyName">Name of the key whose value should be transmitted 
		/// back.</param> 
		/// <param name="KeyString">Value of the key that should be written in the file.</param>
		/// <param name="Filename">Filename and name reference, where file should 
		/// stand.</param> 
		/// <returns>returns Retval - report whether file could be written successfully or not</returns> 
		
		private bool WritePPString(string ApplicationName, string KeyName, StringBuilder KeyString, string Filename)
		{
			// Reads the whole file, changes one key in memory and writes the whole text back.
			// Three cases: key present in the section, where its value up to the line end is
			// replaced; section present without the key, where a new 'Key=value' line is inserted;
			// section missing, where '[Section]' with the key is appended at the end.
			StreamReader fr = null;		// Inital state is necessary otherwise visual studio generates an error.
			StreamWriter sw = null;
			int SektionsIndex = 0;
			int EintragsIndex = 0;
			int NestSektionIndex = 0;
			string Datei_Ges_Buffer = String.Empty;
			Boolean SektionOK = false;
			Boolean EintragOK = false;
			string ApplicationSektion = "[" + ApplicationName + "]";	// create the character string in advance
			// The new line starts with Environment.NewLine, so it never joins the line before it.
			string ApplicationEintrag = System.Environment.NewLine + KeyName + "=" + KeyString;	// create the character string in advance

			try
			{   	// try to read in the whole PP-file.
				// A missing or unreadable file leaves the buffer empty and both flags false, so
				// the text written later is just the new section. New files are created this way.
				fr = new StreamReader(Filename);
				Datei_Ges_Buffer = fr.ReadToEnd();
				if(Datei_Ges_Buffer == null)		// control
				{
					throw new NullReferenceException();
				}
				SektionsIndex = Datei_Ges_Buffer.IndexOf(ApplicationSektion);	// Search for the sec.-name of the Indizierung.
				if(SektionsIndex >= 0)	// Section was found.
				{	// 'ue' temporary index for Eintragsteil.
					SektionOK = true;
				}
				if(SektionOK == true)
				{
					// from SektionsIndex up to the next [] bracket structure look up KeyName.
					NestSektionIndex = Datei_Ges_Buffer.IndexOf("[", SektionsIndex + 1);
					// Same search span as GetPPString, so reading and writing find the same place.
					if(NestSektionIndex > SektionsIndex)
					{
						EintragsIndex = Datei_Ges_Buffer.IndexOf(KeyName, SektionsIndex, NestSektionIndex - SektionsIndex);
					}
					else
					{	// Entry probably not existing within the section; search to the end 
						EintragsIndex = Datei_Ges_Buffer.IndexOf(KeyName, SektionsIndex);
					}
					if(EintragsIndex > 0)
					{   // Entry lies within the section; or the entry lies behind the section header; or the 
						// character string is behind the section; the last section is not terminated.
						EintragOK = true;
					}
				}
				if((SektionOK == true) && (EintragOK != false))
				{	// If section's structure and entry found: 
					// Points at the first value character, just after 'Key='.
					EintragsIndex += KeyName.Length + 1;		// Moving hand behind the Scönthalters.
				}
				else
				{	// Section and entry do not exist current file-mask should be appended.
					if(SektionOK == true)
					{	// Section exists - next section - with a line break
						// Section present but key missing: the new line goes in front of the
						// character that comes before the next '[', or at the end of the text when
						// this is the last section.
						if(NestSektionIndex > SektionsIndex)
						{	// entry lies not behind the end of the section
							EintragsIndex = NestSektionIndex - 1;
						}
						else
						{
							EintragsIndex = Datei_Ges_Buffer.Length; // There was no next section any more.
						}
					}
					else
					{   // also section does not exist -> new section, still another Zeilenumbruch
						EintragsIndex = Datei_Ges_Buffer.Length;		// newly DateiLaenge
					}   
				}
			}
			catch   // Reading failed; the file content is written anew.
			{   /* try-section above failed to return to the calling program.*/
			}
			finally
			{
				if(fr != null) {
					fr.Close();
					fr = null;
				}
			}
			// Try to write the information in the file by changing the indices.
			try
			{
				// The insert uses the index found above; for a missing section it is the end of
				// the text.
				if(SektionOK == false)
				{   // section not existing
					Datei_Ges_Buffer = Datei_Ges_Buffer.Insert(EintragsIndex, System.Environment.NewLine + ApplicationSektion + ApplicationEintrag);
				}
				else if(EintragOK == false)
				{   // Section exists entry not existing
					Datei_Ges_Buffer = Datei_Ges_Buffer.Insert(EintragsIndex, ApplicationEintrag);
				}
				else
				{   // Section and entry exist; value existing
					int i = 0;
					int Index = EintragsIndex;
					// Existing value: its characters up to a carriage return, a line feed or the
					// end of the text are counted and replaced by the new text. The line break
					// itself is kept.
					while(Index < Datei_Ges_Buffer.Length && 
								Datei_Ges_Buffer[Index] != '\r' && Datei_Ges_Buffer[Index] != '\n' )
					{	// Replace the character with character row go to the next x-characters
						Index++; i++;
					}
					Datei_Ges_Buffer = Datei_Ges_Buffer.Remove(EintragsIndex, i).Insert(EintragsIndex, KeyString.ToString());
				}
				// StreamWriter replaces the file content. Any failure returns false, and the
				// writer is closed in finally.
				sw = new StreamWriter(Filename);
				sw.Write(Datei_Ges_Buffer);
				return(true);		// back to the caller program.
			}
			catch	// Exception-routine
			{   // try-section above failed to return to the calling program.
				return(false);		// back to the calling program.
			}
			finally
			{
				if(sw != null) {
					sw.Close();
					sw = null;
				}
			}
		}

		/// <summary>
		/// Swaps the red and blue bytes between ARGB (0xAARRGGBB) and the file layout 0x00BBGGRR,
		/// the byte order of a Win32 COLORREF.
		/// </summary>
		public void Farbwert_Format_Umwandlung(ref int Farbwert, bool RGBzuBGR)
		{	// Conversion between RGB and BGR
			if(RGBzuBGR == true)
			{	// Convertation RGB -> BGR, without keeping the alpha
				// To file: alpha is dropped and the result lies between 0 and 0xFFFFFF. 0xFFFF8000
				// (orange) becomes 0x0080FF = 33023.
				int dummyrot = (Farbwert & 0x00FF0000) >> 16;		// Split the RGB-colors
				int dummygruen =  Farbwert & 0x0000FF00;
				int dummyblau = (Farbwert & 0x000000FF) << 16;
				Farbwert = dummyblau | dummygruen | dummyrot;
                Farbwert = Farbwert & 0x00FFFFFF;
			}
			else
			{	// Convertation BGR -> RGB, but keeping 0xFF in alpha fraction.
				// From file: alpha is set to 0xFF so the colour is opaque; 33023 becomes
				// 0xFFFF8000 again.
				int dummyrot = (Farbwert & 0x000000FF) << 16;		// Split the RGB-colors
				int dummygruen =  Farbwert & 0x0000FF00;
				int dummyblau = (Farbwert & 0x00FF0000) >> 16;
				Farbwert = dummyrot | dummygruen | dummyblau;
                // unchecked is needed because 0xFF000000 does not fit into a positive int.
                Farbwert = Farbwert | unchecked((int)0xFF000000);
			}
		}

		/// <summary>
		/// Channel-wise average including alpha, truncated: (255, 200, 0, 0) and (255, 0, 0, 100)
		/// give (255, 100, 0, 50).
		/// </summary>
		public Color Color_Add(Color Color1, Color Color2)
		{	// Average of two colours, alpha included
            // Shifting alpha into bit 24 can make the int negative, which Color.FromArgb(int)
            // accepts.
            int A = ((Color1.A + Color2.A) / 2) << 24;
            int R = (((Color1.R + Color2.R) / 2) << 16) & 0x00FF0000;		// Split the RGB-colors
			int G =  ((Color1.G + Color2.G) / 2) <<  8;
			int B = ((Color1.B + Color2.B) / 2);
			return Color.FromArgb(A | R | G | B);
		}


		/// <summary>
		/// Scales red, green and blue by Faktor and keeps alpha. Each result is masked to 8 bits,
		/// so a value above 255 keeps only its low byte: 200 * 1.5 = 300 gives 44.
		/// </summary>
		public Color Color_RGBMul(Color Color1, float Faktor)
		{	// Multiplies the RGB-colors, keeping the alpha
			int A = Color1.A << 24;
            int R = Color1.R;		// Split the RGB-colors
			int G =  Color1.G;
			int B = Color1.B;
			R = ((int)(R * Faktor) << 16) & 0x00FF0000;
			G =  ((int)(G * Faktor) <<  8) & 0x0000FF00;
			B = ((int)(B * Faktor)) & 0x000000FF;
			return Color.FromArgb(A | R | G | B);
		}

		/// <summary>
		/// Divides the colour channels and keeps alpha; a Divisor of 0 returns the colour
		/// unchanged. 200 / 3 gives 66 after truncation.
		/// </summary>
		public Color Color_RGBDiv(Color Color1, float Divisor)
		{	// Divides the RGB-colors, keeping the alpha.
			if(Divisor == 0)
			{
				return Color1;
			}
            int A = Color1.A << 24;
            int R = Color1.R;		// Split the RGB-colors
			int G =  Color1.G;
			int B = Color1.B;
			R = ((int)(R / Divisor) << 16) & 0x00FF0000;
			G =  ((int)(G / Divisor) <<  8) & 0x0000FF00;
			B = ((int)(B / Divisor)) & 0x000000FF;
			return Color.FromArgb(A | R | G | B);
		}

		/// <summary>
		/// Scales only alpha and keeps the colour channels. Shifting into the top byte keeps the
		/// low 8 bits of the product; alpha 200 * 0.5 gives 100.
		/// </summary>
		public Color Color_AMul(Color Color1, float Faktor)
		{	// Multiplies the alpha, keeping the RGB-colors.
            int A = (int)(Color1.A * Faktor) << 24;
            int R = Color1.R << 16;
			int G = Color1.G << 8;
			int B = Color1.B;
			return Color.FromArgb(A | R | G | B);
		}

		/// <summary>
		/// Divides only alpha, with a Divisor of 0 again returning the input unchanged.
		/// </summary>
		public Color Color_ADiv(Color Color1, float Divisor)
		{	// Divides the alpha, keeping the RGB-colors.
			if(Divisor == 0)
			{
				return Color1;
			}
            int A = (int)(Color1.A / Divisor) << 24;
            int R = Color1.R << 16;
			int G = Color1.G << 8;
			int B = Color1.B;
			return Color.FromArgb(A | R | G | B);
			
		}

    }
}
