/*
 * Flips single cells of a three-dimensional cell matrix on a click and, while generation 0 is
 * being set up, records the clicked cells so the pattern can be replayed. Eingabe is the entry
 * point: it may first wipe the display and counters through Gen_0_ausgest, then snaps the cursor
 * to a cell's pixel origin and hands it to MatrixKorrektur. MatrixKorrektur flips the cell, keeps
 * the per-row and per-column counts in step, recomputes the occupied bounds, and its results drive
 * the redraw. At generation 0, Gen0_Daten keeps the clicks in a shared list ended by an X of -1,
 * with -2 marking empty slots; when bit 7 of Gestalten_Neu is set, Koord_Umw shifts that list to
 * the origin and each entry is flipped again through MatrixKorrektur. All state lives in the
 * shared globals objects and in CLife3D_EINGABE, which must be assigned before Eingabe runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using zenraTra;

namespace CL3D
{
    [System.CLSCompliant(true)]
    public class EINGABE : ZELLENAUSGABE
    {
        /// <summary>
        /// Holds a column, row and plane; the same type carries pixel positions, cell indices and
        /// the -1 end and -2 empty markers of the generation-0 list.
        /// </summary>
        public struct Point3D
        {
            public int X; // spalte
            public int Y; // zeile
            public int Z; // ebene
        }

        private zenraTra.BASIS_GLOBALS BGlobals;
        private CLIFE3D_GLOBALS CL3DGlobals;

        /// <summary>
        /// Must be set by the owner before Eingabe runs; every method reads the matrix, counters
        /// and drawing helpers through it.
        /// </summary>
        public CLIFE3D CLife3D_EINGABE;

        private bool Hzausgest;
        /// <summary>
        /// Working copy of the generation-0 list that Koord_Umw shifts and scales; its 100 slots
        /// match the 100-entry bounds used in the loops.
        /// </summary>
        private Point3D[] Z0_Koord = new Point3D[100];


        public EINGABE(zenraTra.BASIS_GLOBALS BasisGlobals, CLIFE3D_GLOBALS CLife3DGlobals)
            : base(BasisGlobals, CLife3DGlobals)
        {
            BGlobals = BasisGlobals; CL3DGlobals = CLife3DGlobals;

        }

        /// <summary>
        /// Handles one input pass: it may reset to an empty generation 0, applies a pending LMTaste
        /// click as a cell flip with redraw, and at generation 0 records the click.
        /// </summary>
        public void Eingabe()
        {
            Point Koord = Point.Empty;
            Point3D ZellenKoord;
            // The plane index is zero-based, so AusgabeEbene 1 maps to plane 0.
            ZellenKoord.X = ZellenKoord.Y = 0; ZellenKoord.Z = CLife3D_EINGABE.AusgabeEbene - 1;
            int Nachbarn = 0;
            bool NeueZelle = false;
            Color Farbwert = System.Drawing.Color.Black;


            // nur wenn Ausgewählt erfolgt eine Neu-Raumberechnung (Progr-Start oder im Umwandlungs-Funktionsprog)
            if (CL3DGlobals.Zellen_d - (int)CL3DGlobals.Zellen_d > 0.001f && ((CLife3D_EINGABE.Gestalten_Neu & 128) == 0) && CL3DGlobals.ZellenAnz > 0)
            {   // nur wenn Gestalten_Neu = Ausgewählt (z.B. Progr-Start oder nach Umsauberzelle)   damit nicht im Gestalten-Modus

                // A cell size more than 0.001 above its integer part, with cells present and bit 7
                // of Gestalten_Neu clear, shows a message, triggers the first program-menu entry
                // and drops this input.
                if (CL3DGlobals.Zellen_d - (int)CL3DGlobals.Zellen_d > 0.001f)
                    System.Windows.Forms.MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 1], CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);


                CL3DGlobals.Color3DLIFE.ProgrammMenueOnClick(BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[0], EventArgs.Empty);//			Programmstart  (zuvor als private von programmmenueonclick)

                return;//		    // keine bestehende Matrix zerstören=
            }

            try
            {
                // && binds tighter than ||, so the reset runs on HzGenNull, on ausgestorben, or
                // when no cells remain while Ausgabezwang is set.
                if (CL3DGlobals.HzGenNull || CL3DGlobals.ausgestorben || CL3DGlobals.ZellenAnz == 0 && CL3DGlobals.Ausgabezwang)
                    Gen_0_ausgest(ref Hzausgest);      //	Ommi-Ausgabe

                if (CL3DGlobals.LMTaste)
                {//    Gen0 nach LM-Taste
                    // Clearing LMTaste makes each click count once; 255 sets bit 7 of NeueEingabe,
                    // which Gen0_Daten reads to record this cell.
                    CL3DGlobals.LMTaste = CL3DGlobals.konstant = CL3DGlobals.alternierend = false;
                    CLife3D_EINGABE.NeueEingabe = 255;

                    // Snaps the cursor to the top-left pixel of its cell; at ZPGr up to 1 the
                    // cursor is used as it is.
                    if (CL3DGlobals.ZPGr <= 1)
                    { // gleiches Field
                        ZellenKoord.X = Koord.X = CL3DGlobals.CursorPos.X;
                        ZellenKoord.Y = Koord.Y = CL3DGlobals.CursorPos.Y;
                    }
                    else if (CL3DGlobals.ZPGr < 4)
                    {// kann bis gross 2 oder 3 und auch klein gleich grosse Felder 1/1 bedeuten
                        // Floor division by the possibly fractional Zellen_d, then back to pixels:
                        // with Zellen_d 2.5 and X 7, 7 / 2.5 = 2.8 truncates to 2, giving 5.
                        ZellenKoord.X = Koord.X = (int)(CL3DGlobals.Zellen_d * (int)(CL3DGlobals.CursorPos.X / CL3DGlobals.Zellen_d));//( ) = Umgehung eines Fehlerchen
                        ZellenKoord.Y = Koord.Y = (int)(CL3DGlobals.Zellen_d * (int)(CL3DGlobals.CursorPos.Y / CL3DGlobals.Zellen_d));
                    }
                    else
                    { // klein
                        // Removing the remainder gives the cell origin: ZPGr 8 and X 37 give 37 -
                        // 5 = 32.
                        ZellenKoord.X = Koord.X = CL3DGlobals.CursorPos.X - (CL3DGlobals.CursorPos.X % CL3DGlobals.ZPGr);
                        ZellenKoord.Y = Koord.Y = CL3DGlobals.CursorPos.Y - (CL3DGlobals.CursorPos.Y % CL3DGlobals.ZPGr);
                    }


                    // In graphic mode 204 the client area is split at ClHalbe2, where
                    // Gen_0_ausgest draws the divider; clicks in the right half are moved left by
                    // ClHalbe2 into the left half's coordinates.
                    if (CL3DGlobals.Grafikmodus == 204 && Koord.X >= CL3DGlobals.ClHalbe2)
                    {
                        Koord.X -= CL3DGlobals.ClHalbe2;
                        ZellenKoord.X = ZellenKoord.X - CL3DGlobals.ClHalbe2;
                    }


                    // Flips the cell and returns the neighbour mask, whether the cell is now
                    // alive, and its colour, all of which Zellenausgabe needs below.
                    MatrixKorrektur(out Nachbarn, out NeueZelle, out Farbwert, ZellenKoord);

                    // Sums the live cells of the output plane between the last and first occupied
                    // rows that MatrixKorrektur just recomputed, for the status bar.
                    int anz = 0;
                    for (int Zeile = CLife3D_EINGABE.LbZ; Zeile >= CLife3D_EINGABE.EbZ; Zeile--)			// LM-Taste   Änderung einer Lebendzelle		// XZ
                        anz += CLife3D_EINGABE.ZproZ[CLife3D_EINGABE.AusgabeEbene - 1, Zeile];

                    // für normale Anzeige dieser - falls schon lief (wenn nicht lief wird von VorGenBerechnungÄussereSchl_1 hereditiert )
                    CLife3D_EINGABE.CL3DProcs.StatusBarText(65535, CL3DGlobals.Aktion, CL3DGlobals.konstant, CL3DGlobals.alternierend,
                    CL3DGlobals.ausgestorben, CL3DGlobals.Generation, CLife3D_EINGABE.AusgabeEbene, anz, CL3DGlobals.MausZellenPos,
                    CLife3D_EINGABE.Gestalten_Neu);

                    //			Zellenausgabe() eigene und aller angrenzenden Zellen (für bis gross also erg = v ) ausserdem pFensterRahmen++ zur SelectObject für pBrush (löscht auch)
                    CLife3D_EINGABE.Zellenausgabe(CL3DGlobals.Zellenausgabemodus, BGlobals.GDIPlus, null, Nachbarn, Koord, NeueZelle, Farbwert, true);               //			&& nur im GDI32.hdc-Bann da gestreckt oder geschrumpft wird (stat. nur in temp-Objekten)

                }


                // The click is recorded for replay only at generation 0; otherwise bit 7 of
                // NeueEingabe is just cleared so the request does not carry over.
                if (CL3DGlobals.Generation == 0)             // Gst == 0   Permutatorbetrieb   d.h. wenn bei Gestalten = Gen0 RR - Neu-Eingabe über andere UsrInp-Eingaben - dann MasterPerm
                    Gen0_Daten(ZellenKoord);
                else
                    CLife3D_EINGABE.NeueEingabe &= 0x7F;
            }
            catch (Exception ex)
            {
                // Any failure in the input path goes to the project's exception logging instead of
                // propagating into the UI event.
                BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
            }
        }

        /// <summary>
        /// Resets the display and the generation state to an empty generation 0. The ref parameter
        /// receives the class field from Eingabe, so setting it to true sets that field.
        /// </summary>
        private void Gen_0_ausgest(ref bool Hzausgest)
        {

            // Clears the whole drawing surface with palette entry 0 before anything else is drawn.
            BGlobals.GDIPlus.Clear(CL3DGlobals.ZellenPal[0]);   /// auch diese grafik wird bei RR-Neueingabe gelöscht
            CLife3D_EINGABE.Raumgrafik_3D = false;                                        // falls gelaufen und ausgestorben stoppen

            // Mode 204 has two halves, and the divider is redrawn because the clear just erased
            // it.
            if (CL3DGlobals.Grafikmodus == 204)
            {
                using (Pen MemPen3 = new Pen(CL3DGlobals.ZellenPal[3]))
                    BGlobals.GDIPlus.DrawLine(MemPen3, CL3DGlobals.ClHalbe2 - 1, 0, CL3DGlobals.ClHalbe2 - 1, BGlobals.GDIPlusClientSize.Height);   // Trennlinie
            }

            // wegen Commandedialogbox ausserhalb
            if (CL3DGlobals.ausgestorben && !CL3DGlobals.HzGenNull)               // falls ausgestorben und über BMP im Schiebe-RR-ALg
            {       //  Gen 0 ausgest   Boolsches Feld !!!	um nach RR ohne WDH weiterzumachen
                // Both branches clear GenNull; outside Gestalten mode the fifth program-menu entry
                // is also triggered.
                if (CL3DGlobals.Gestalten)
                    CL3DGlobals.GenNull = false;
                else
                {
                    CL3DGlobals.GenNull = false;
                    CL3DGlobals.Color3DLIFE.ProgrammMenueOnClick(BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[4], EventArgs.Empty);
                }


                CLife3D_EINGABE.CL3DProcs.StatusBarText(65535, CL3DGlobals.Aktion, CL3DGlobals.konstant, CL3DGlobals.alternierend,
                    CL3DGlobals.ausgestorben, CL3DGlobals.Generation, CLife3D_EINGABE.AusgabeEbene, CL3DGlobals.ZellenAnz, CL3DGlobals.MausZellenPos,
                    CLife3D_EINGABE.Gestalten_Neu);            // falls ausgestorben nach RR - es wird dann auch bei Aufruf der MatrixÜZuscrollen ohne messag. ausg. (dafür mit Auswahl Q-kleiner)

                Hzausgest = true; CL3DGlobals.HzGenNull = false;

                // Scrollbars are reset with size points (2,1) against the current output origin
                // MatrAusgNp.
                Point VertRbGr = new Point(2, 1); Point HorzRbGr = new Point(2, 1);
                CLife3D_EINGABE.CL3DProcs.Rollbalkenverw(VertRbGr, HorzRbGr, CL3DGlobals.MatrAusgNp, true);

                // In Gestalten mode the worker thread pauses for one second so the emptied state
                // stays visible.
                if (CL3DGlobals.Gestalten)                            // damit noch sichtbar (bei normale wird ObjectVisible in anderer Form ausgeschaltet
                    BGlobals.BPrj.Arbeitsthread_pausieren(1000);

            }

            // Each run leaves generation 0 with no cells and no pending flags; Gen_0_Eing = 255
            // sets bit 7 so the next Gen0_Daten call restarts the recorded list.
            CL3DGlobals.konstant = CL3DGlobals.alternierend = CL3DGlobals.LMTaste = false;
            CL3DGlobals.ausgestorben = CL3DGlobals.Ausgabezwang = false;
            CL3DGlobals.Generation = 0; CL3DGlobals.ZellenAnz = 0;
            CLife3D_EINGABE.Gen_0_Eing = 255;

            {   // da es vorher bei andauernder Gestalten_Neu Usereingabe Problem gab, wird die gleiche Abschaltung nochmal hier gleich ausgeführt

                // If HzGenNull is still set (the earlier branch needs it clear), the status bar
                // and scrollbars are refreshed with the counters just zeroed and the flag is
                // cleared.
                if (CL3DGlobals.HzGenNull)
                {
                    CLife3D_EINGABE.CL3DProcs.StatusBarText(65535, CL3DGlobals.Aktion, CL3DGlobals.konstant, CL3DGlobals.alternierend,
                        CL3DGlobals.ausgestorben, CL3DGlobals.Generation, CLife3D_EINGABE.AusgabeEbene, CL3DGlobals.ZellenAnz, CL3DGlobals.MausZellenPos,
                    CLife3D_EINGABE.Gestalten_Neu);            // falls ausgestorben nach RR - es wird dann auch bei Aufruf der MatrixÜZuscrollen ohne messag. ausg. (dafür mit Auswahl Q-kleiner)

                    Point VertRbGr = new Point(2, 1); Point HorzRbGr = new Point(2, 1);
                    CLife3D_EINGABE.CL3DProcs.Rollbalkenverw(VertRbGr, HorzRbGr, CL3DGlobals.MatrAusgNp, true);
                    CL3DGlobals.HzGenNull = false;
                }

            }

        }

        /// <summary>
        /// Flips one cell given its pixel position, keeps ZellenAnz, the per-row ZproZ and the
        /// per-column ZproS counts in step, reports the eight-neighbour mask and colour, and
        /// rescans all planes for the occupied bounds.
        /// </summary>
        private void MatrixKorrektur(out int Nachbarn, out bool NeueZelle, out Color Farbwert, Point3D ZellenKoord)
        {
            short ZelleX, Farbbits;
            int Ebene = ZellenKoord.Z;
            int i, Zeile, Spalte;

            Point ZellenSpalte_Zeile = Point.Empty;

            // Pixel-to-cell conversion offset by the 1-based output origin: MatrAusgNp.X 10, ZPGr
            // 8 and pixel X 32 give column 9 + 4 = 13. A negative ZPGr is divided out by its
            // magnitude only while bit 7 of Gestalten_Neu is set, which matches the Abs(ZPGr)
            // scaling in Koord_Umw.
            if ((CLife3D_EINGABE.Gestalten_Neu & 1 << 7) != 0 && CL3DGlobals.ZPGr < 0)
            {
                ZellenSpalte_Zeile.X = CL3DGlobals.MatrAusgNp.X - 1 + ZellenKoord.X / (-CL3DGlobals.ZPGr);
                ZellenSpalte_Zeile.Y = CL3DGlobals.MatrAusgNp.Y - 1 + ZellenKoord.Y / (-CL3DGlobals.ZPGr);
            }
            else if (CL3DGlobals.ZPGr < 4)
            {// kann bis gross 2 oder 3 und auch klein gleich grosse Felder 1/1 bedeuten
                ZellenSpalte_Zeile.X = CL3DGlobals.MatrAusgNp.X - 1 + (int)(ZellenKoord.X / CL3DGlobals.Zellen_d);
                ZellenSpalte_Zeile.Y = CL3DGlobals.MatrAusgNp.Y - 1 + (int)(ZellenKoord.Y / CL3DGlobals.Zellen_d);
            }
            else
            {
                ZellenSpalte_Zeile.X = CL3DGlobals.MatrAusgNp.X - 1 + ZellenKoord.X / CL3DGlobals.ZPGr;   //  .X
                ZellenSpalte_Zeile.Y = CL3DGlobals.MatrAusgNp.Y - 1 + ZellenKoord.Y / CL3DGlobals.ZPGr;   //  .Y
            }

            // Rows are stored flat as row * MatrixSpalten + column, so row 2, column 3 of a
            // 50-column matrix is index 103.
            Spalte = ZellenSpalte_Zeile.Y * CLife3D_EINGABE.MatrixSpalten + ZellenSpalte_Zeile.X;
            ZelleX = CLife3D_EINGABE.MatrixX[Ebene, Spalte];

            // Bit 7 marks a live cell. A live cell is zeroed entirely; a dead one first gets its
            // colour bits from Farbbits, then bits 7 and 6 (192).
            if ((ZelleX & 1 << 7) != 0)
            {
                NeueZelle = false; CL3DGlobals.ZellenAnz--;
                CLife3D_EINGABE.MatrixX[Ebene, Spalte] = 0;

                CLife3D_EINGABE.ZproZ[Ebene, ZellenSpalte_Zeile.Y]--;
                CLife3D_EINGABE.ZproS[Ebene, ZellenSpalte_Zeile.X]--;
            }
            else
            {
                NeueZelle = true; CL3DGlobals.ZellenAnz++;
                CLife3D_EINGABE.Farbbits(true, Spalte, Ebene);
                CLife3D_EINGABE.MatrixX[Ebene, Spalte] |= (short)192;
                CLife3D_EINGABE.ZproZ[Ebene, ZellenSpalte_Zeile.Y]++;
                CLife3D_EINGABE.ZproS[Ebene, ZellenSpalte_Zeile.X]++;
            }

            // Re-read after the change so Zellenfarbe sees the new state.
            ZelleX = CLife3D_EINGABE.MatrixX[Ebene, Spalte];        // gepeekte Zelle
            CLife3D_EINGABE.Zellenfarbe(ZelleX, out Farbwert, out Farbbits);
            // The mask goes clockwise from the left: bit 7 left, 6 previous-row left, 5 previous
            // row, 4 previous-row right, 3 right, 2 next-row right, 1 next row, 0 next-row left.
            // On the flat index, ±1 from the first or last column reaches the adjacent row.
            Nachbarn = 0;

            if ((CLife3D_EINGABE.MatrixX[Ebene, Spalte - 1] & 1 << 7) != 0)
                Nachbarn |= 1 << 7;
            if ((CLife3D_EINGABE.MatrixX[Ebene, Spalte - CLife3D_EINGABE.MatrixSpalten - 1] & 1 << 7) != 0)
                Nachbarn |= 1 << 6;
            if ((CLife3D_EINGABE.MatrixX[Ebene, Spalte - CLife3D_EINGABE.MatrixSpalten] & 1 << 7) != 0)
                Nachbarn |= 1 << 5;
            if ((CLife3D_EINGABE.MatrixX[Ebene, Spalte - CLife3D_EINGABE.MatrixSpalten + 1] & 1 << 7) != 0)
                Nachbarn |= 1 << 4;
            if ((CLife3D_EINGABE.MatrixX[Ebene, Spalte + 1] & 1 << 7) != 0)
                Nachbarn |= 1 << 3;

            if ((CLife3D_EINGABE.MatrixX[Ebene, Spalte + CLife3D_EINGABE.MatrixSpalten + 1] & 1 << 7) != 0)
                Nachbarn |= 1 << 2;
            if ((CLife3D_EINGABE.MatrixX[Ebene, Spalte + CLife3D_EINGABE.MatrixSpalten] & 1 << 7) != 0)
                Nachbarn |= 1 << 1;
            if ((CLife3D_EINGABE.MatrixX[Ebene, Spalte + CLife3D_EINGABE.MatrixSpalten - 1] & 1 << 7) != 0)
                Nachbarn |= 1 << 0;


            // Bounds start inverted, with first values at the size and last values at 0, so the
            // scan below can only lower the first values and raise the last ones.
            CLife3D_EINGABE.EbE = CLife3D_EINGABE.MatrixEbenen; CLife3D_EINGABE.LbE = 0;  // und setzt die Höhen auf 0  (zu dem sie expandieren )
            CLife3D_EINGABE.EbZ = CLife3D_EINGABE.MatrixZeilen; CLife3D_EINGABE.LbZ = 0;
            CLife3D_EINGABE.EbS = CLife3D_EINGABE.MatrixSpalten; CLife3D_EINGABE.LbS = 0;

            // Planes are scanned from the top, so the first occupied plane found sets LbE to the
            // highest one.
            for (i = CLife3D_EINGABE.MatrixEbenen - 1; i >= 0; i--)		// checkt in der aktuellen Ebene die äussersten Zellen = einer der aktivierenden Zellen
            {
                // Searches downward for the highest non-empty row; the break leaves Zeile on that
                // row, or at -1 if the plane is empty.
                for (Zeile = CLife3D_EINGABE.MatrixZeilen - 1; Zeile >= 0; Zeile--)
                {
                    if (CLife3D_EINGABE.ZproZ[i, Zeile] != 0)
                    {
                        if (CLife3D_EINGABE.LbE < i)		// Höheste Lebendzelle =           ausgehend von ihrem Feld
                            CLife3D_EINGABE.LbE = i;
                        if (CLife3D_EINGABE.LbZ >= Zeile)
                            break;
                        CLife3D_EINGABE.LbZ = Zeile;
                        break;		// letzte   belegte Zeile
                    }
                }
                // Continues downward from that same row, so it is counted too, to find the lowest
                // non-empty row and plane. With rows 3 and 7 filled, LbZ becomes 7 (unless already
                // higher) and EbZ becomes 3.
                if (Zeile >= 0)
                    for (; Zeile >= 0; Zeile--)
                    {
                        if (CLife3D_EINGABE.ZproZ[i, Zeile] != 0)
                        {
                            if (CLife3D_EINGABE.EbE > i)
                                CLife3D_EINGABE.EbE = i;
                            if (CLife3D_EINGABE.EbZ > Zeile)
                                CLife3D_EINGABE.EbZ = Zeile;		// erste belegte Zeile
                        }
                    }

                // The same two-pass search over the column counts sets LbS and EbS.
                Spalte = CLife3D_EINGABE.MatrixSpalten - 1;
                for (; Spalte >= 0; Spalte--)
                {
                    if (CLife3D_EINGABE.ZproS[i, Spalte] != 0)
                    {
                        if (CLife3D_EINGABE.LbS >= Spalte)
                            break;
                        CLife3D_EINGABE.LbS = Spalte;
                        break;
                    }
                }
                if (Spalte >= 0)
                    for (; Spalte >= 0; Spalte--)
                        if (CLife3D_EINGABE.ZproS[i, Spalte] != 0 && CLife3D_EINGABE.EbS > Spalte)
                            CLife3D_EINGABE.EbS = Spalte;
            }

            // An untouched EbE means no plane had any row count, so the matrix is empty: all
            // bounds collapse to 0 and the generation restarts at 0.
            if (CLife3D_EINGABE.EbE >= CLife3D_EINGABE.MatrixEbenen)
            {
                CLife3D_EINGABE.LbE = CLife3D_EINGABE.EbE = 0;
                CLife3D_EINGABE.LbZ = CLife3D_EINGABE.EbZ = 0;
                CLife3D_EINGABE.LbS = CLife3D_EINGABE.EbS = 0;

                CL3DGlobals.Generation = 0;
            }

        }

        /// <summary>
        /// Maintains the generation-0 click list in CL3DGlobals.Gen_0_Koord and, when bit 7 of
        /// Gestalten_Neu is set, replays that list into the matrix.
        /// </summary>
        private void Gen0_Daten(Point3D ZellenKoord)
        {

            // After a reset (bit 7 of Gen_0_Eing) and outside replay, the list is emptied by
            // putting the -1 end marker in slot 0. The rule entry RRAdr[RRIndex] is stored as text
            // and handed to RREingUmw, which fills Gen0_RRLeben and Gen0_RRNeue by ref.
            if ((CLife3D_EINGABE.Gen_0_Eing & 1 << 7) != 0 && (CLife3D_EINGABE.Gestalten_Neu & 1 << 7) == 0)
            {      // Gestalten_Neu == 0x80/0x7F powert ab, wenn 0x80/0x7F nach Z0-Umw (in umw) wieder ausgeschaltet = 0x7F
                CL3DGlobals.Gen_0_Koord[0].X = CL3DGlobals.Gen_0_Koord[0].Y = CL3DGlobals.Gen_0_Koord[0].Z = -1;
                CL3DGlobals.Gen_0_RR.Remove(0, CL3DGlobals.Gen_0_RR.Length); CL3DGlobals.Gen_0_RR.Insert(0, CL3DGlobals.RRAdr[CL3DGlobals.RRIndex].ToString());//   Für spätere Auswertung  aus der internen Bin -Tabelle
                CL3DGlobals.Color3DLIFE.CL3DProcs.RREingUmw(ref CL3DGlobals.Gen0_RRLeben, ref CL3DGlobals.Gen0_RRNeue, CL3DGlobals.Gen_0_RR.ToString());
            }

            // Clearing bit 7 limits this reset to the first call after the bit is set, for example
            // by Gen_0_ausgest.
            CLife3D_EINGABE.Gen_0_Eing &= (0x7F);

            // Records only a click passed on by Eingabe (NeueEingabe bit 7), and only at the
            // default cell size Z_dDef.
            if ((CLife3D_EINGABE.NeueEingabe & 1 << 7) != 0 && CL3DGlobals.Zellen_d == CL3DGlobals.Z_dDef)     // Gen0Daten, wenn wirklich Zelle
            {
                Point3D temp = ZellenKoord;
                // Stored in cell units: pixel X 32 with ZPGr 8 is kept as 4.
                temp.X = temp.X / CL3DGlobals.ZPGr;		// ohne diesen würden die Koord Ausgabezellenfeldversetzt gespeichert (*ZPGr)
                temp.Y = temp.Y / CL3DGlobals.ZPGr;
                int i = 0;
                // A second click on a recorded cell marks its slot -2, mirroring the flip that
                // MatrixKorrektur made in the matrix.
                for (; CL3DGlobals.Gen_0_Koord[i].X != -1 && i < 100; i++)
                {                   /// unsichere side-effect   über X==-1 , erkennt schon initialisierten, wenn nur 1 Einträgchen
                    if (temp.X == CL3DGlobals.Gen_0_Koord[i].X && temp.Y == CL3DGlobals.Gen_0_Koord[i].Y && temp.Z == CL3DGlobals.Gen_0_Koord[i].Z)
                    {
                        CL3DGlobals.Gen_0_Koord[i].X = CL3DGlobals.Gen_0_Koord[i].Y = CL3DGlobals.Gen_0_Koord[i].Z = -2;
                        break;
                    }
                }


                // If the cell was not found, the first slot among the first 99 that holds the end
                // marker or -2 takes it.
                if (CL3DGlobals.Gen_0_Koord[i].X != -2)          // noch nicht erkannt
                {
                    i = 0;
                    for (; CL3DGlobals.Gen_0_Koord[i].X != -1 && CL3DGlobals.Gen_0_Koord[i].X != -2 && i < 99; i++) ;         //  Spielfeld noch nicht voll
                    // When no slot is free within 99, a question sound plays and the click is not
                    // recorded.
                    if (i < 99)
                    {
                        // Writing at the end moves the -1 marker one slot on; reusing a -2 slot
                        // leaves the end where it is.
                        if (CL3DGlobals.Gen_0_Koord[i].X == -1)
                        {
                            CL3DGlobals.Gen_0_Koord[i].X = temp.X;
                            CL3DGlobals.Gen_0_Koord[i].Y = temp.Y;
                            CL3DGlobals.Gen_0_Koord[i].Z = temp.Z;

                            CL3DGlobals.Gen_0_Koord[i + 1].X = -1;		// neue Grenze
                            CL3DGlobals.Gen_0_Koord[i + 1].Y = -1;
                            CL3DGlobals.Gen_0_Koord[i + 1].Z = -1;
                        }
                        else
                        {			// Zelle mit Werten überschreiben
                            CL3DGlobals.Gen_0_Koord[i].X = temp.X;
                            CL3DGlobals.Gen_0_Koord[i].Y = temp.Y;
                            CL3DGlobals.Gen_0_Koord[i].Z = temp.Z;
                        }
                    }
                    else
                        System.Media.SystemSounds.Question.Play();
                }
            }
            // NeueEingabe bit 7 is cleared on every path, so a click is recorded at most once.
            CLife3D_EINGABE.NeueEingabe &= 0x7F;

            // Replay: each entry that Koord_Umw shifted and scaled back to pixels is flipped again
            // through MatrixKorrektur; -2 entries are skipped, whether they were emptied slots or
            // too large for the window.
            if ((CLife3D_EINGABE.Gestalten_Neu & 1 << 7) != 0)
            {     // wenn kein User-Input, dann immer die letzte Konstellation wiederholen
                Koord_Umw(Z0_Koord);

                int i = 0;
                for (; Z0_Koord[i].X != -1 && i < 100; i++)
                {
                    if (Z0_Koord[i].X != -2)
                    {
                        int Nachbarn;
                        bool NeueZelle;
                        System.Drawing.Color Farbwert;
                        MatrixKorrektur(out Nachbarn, out NeueZelle, out Farbwert, Z0_Koord[i]);// für jedes vorhandene Zellengenpärchen
                    }
                }


                // Clearing bit 7 makes the replay run once, and Ausgabezwang requests output of
                // the result.
                CLife3D_EINGABE.Gestalten_Neu &= 0x7F;    // alle nachträglichen Neueingaben verwerfen
                CL3DGlobals.Ausgabezwang = true;


                if (CL3DGlobals.Gestalten)
                {
                    CL3DGlobals.GenNull = CL3DGlobals.HzGenNull = false;
                    CL3DGlobals.AktGen = CL3DGlobals.Ende = false;


                }

            }

        }

        /// <summary>
        /// Copies the generation-0 list into Z0_Koord, moves the pattern so its smallest recorded
        /// column and row become 0, and scales back to pixels by Abs(ZPGr). Cells (5,7) and (6,9)
        /// with ZPGr 8 become (0,0) and (8,16).
        /// </summary>
        private void Koord_Umw(Point3D[] Z0_Koord)
        {

            int i = 0;
            bool zuGross = false;
            // Starts at Int32.MaxValue so the first live entry sets both minima; with no live
            // entry nothing is shifted.
            Point min_u = new Point(Int32.MaxValue, Int32.MaxValue);

            // The do-while also copies the -1 end marker, which the next loop needs in order to
            // stop.
            do
            {
                Z0_Koord[i].X = CL3DGlobals.Gen_0_Koord[i].X;
                Z0_Koord[i].Y = CL3DGlobals.Gen_0_Koord[i].Y;
                Z0_Koord[i].Z = CL3DGlobals.Gen_0_Koord[i].Z;

                // End markers and -2 entries are left out of the minimum.
                if (Z0_Koord[i].X != -1 && Z0_Koord[i].X != -2)
                {
                    if (min_u.X > Z0_Koord[i].X)
                        min_u.X = Z0_Koord[i].X;

                    if (min_u.Y > Z0_Koord[i].Y)
                        min_u.Y = Z0_Koord[i].Y;
                }
                i++;
            } while (CL3DGlobals.Gen_0_Koord[i - 1].X != -1 && i < 100);        // minimum in userinput


            i = 0;
            for (; Z0_Koord[i].X != -1 && i < 100; i++)
            {
                if (Z0_Koord[i].X != -2)
                {
                    Z0_Koord[i].X -= min_u.X;
                    Z0_Koord[i].Y -= min_u.Y;

                    // An entry lying beyond FensterGr after shifting becomes -2 and flags the
                    // pattern as too large; the comparison is made in cell units, before scaling.
                    if (Z0_Koord[i].X > CL3DGlobals.FensterGr.X || Z0_Koord[i].Y > CL3DGlobals.FensterGr.Y)
                    {
                        Z0_Koord[i].X = -2; Z0_Koord[i].Y = -2;
                        zuGross = true;
                    }
                    else
                    {
                        Z0_Koord[i].X *= System.Math.Abs(CL3DGlobals.ZPGr);
                        Z0_Koord[i].Y *= System.Math.Abs(CL3DGlobals.ZPGr);
                    }
                }
            }

            // A too-large pattern ends Gestalten mode, zeroes Gestalten_Neu and sets AktGen. The
            // entries that fit are already scaled, and the caller still replays them.
            if (zuGross)        // zu groß   nach Gestalten_Neu durch InitGest
            {
                CL3DGlobals.Gestalten = false;
                CLife3D_EINGABE.Gestalten_Neu = 0;
                CL3DGlobals.GenNull = false; CL3DGlobals.HzGenNull = false;
                CL3DGlobals.AktGen = true;

                // The dialog is re-initialised only if MdiParent is a TheaterPrj.ALMEZO_THEATER
                // and its CL3D_Ablauf_Dialog is owned by this form.
                TheaterPrj.ALMEZO_THEATER Theater = CL3DGlobals.Color3DLIFE.MdiParent as TheaterPrj.ALMEZO_THEATER;


                if (Theater != null && Theater.TheaterGlobals.CL3D_Ablauf_Dialog != null
                    && ReferenceEquals(Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Owner, CL3DGlobals.Color3DLIFE))
                    Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Gestalten_Init(true, false);


                System.Media.SystemSounds.Question.Play();

                // Message and title come from the text tables indexed by User_Language - 1, so the
                // language number is 1-based.
                MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 5], CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0], MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);


            }
        }

    }





}
