/*
 * Draws the layers of a three-dimensional cell matrix one screen row at a time, as a state machine
 * that advances once per call of Ausgabe. Ausg_Aktion moves from 0 (InitEbenenausgabe and
 * InitMatrixausgabe set up the pass), to 1 (Ebenenausgabe draws one row per call through
 * ZeilenAusg_Einfach or ZeilenAusg_Dezimal), to 2 (step to the next layer or end the pass). Layers
 * run from index LbE down to EbE; each finished layer bitmap is copied onto the shared base
 * bitmap, where the background colour can serve as a transparent key. For fractional cell sizes,
 * Fiktives_Matrixfeld merges several matrix cells into one drawn cell and Fiktives_Ebenenfeld
 * blends it with what earlier layers of the same pass left at that position. Counters, indices and
 * bitmaps are kept in fields and in the shared global objects between calls, so the calls must
 * come in this order.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.CodeDom.Compiler;
using System.Threading;

using zenraTra;
using CL3D;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace CL3D
{
//      Klasse zur Ausgabe der 3D-Grafik
[CLSCompliantAttribute(true)]
public class AUSGABE:EINGABE
   {
    zenraTra.BASIS_GLOBALS BGlobals;
    private CL3D.CLIFE3D_GLOBALS CL3DGlobals;
    /// <summary>
    /// Output state: 0 starts a new pass, 1 draws rows of the current layer, 2 moves to the next
    /// layer or ends the pass. A forced output sets it back to 0.
    /// </summary>
    private int Ausg_Aktion;
    /// <summary>
    /// Set when output was forced, so that the generation step test in Ausgabe lets the rest of the
    /// pass run; cleared each time state 2 is handled.
    /// </summary>
    private bool HzAusgabezwang;
    /// <summary>
    /// Number of matrix rows already drawn in this layer by ZeilenAusg_Dezimal. It sets the y pixel
    /// position, so fractional cell sizes do not add up rounding errors. InitEbenenausgabe resets
    /// it.
    /// </summary>
    private int Zeilen;
    /// <summary>
    /// Layers still to draw in this pass, the current one included. It counts down by 1 or by
    /// Ebenen_Schrittweite and may end below zero.
    /// </summary>
    private int EbenenAnz;
    /// <summary>
    /// Number of matrix columns of the visible window that each row covers, set by
    /// InitMatrixausgabe.
    /// </summary>
    private int SpaltenAnz;
    /// <summary>
    /// Rows of the window still to draw in the current layer. It counts down per drawn row, by k
    /// when ZPGr_Ausgabe is -k. Zero or less tells Ebenenausgabe that the layer is finished.
    /// </summary>
    private int ZeilenAnz;
    /// <summary>
    /// Values of the ZeilenAnz countdown at the first and last rows that hold cells, found at the
    /// start of a layer in contour mode. A row is an outline row when ZeilenAnz equals one of them.
    /// </summary>
    private int EbZ_Ausgabe;
    private int LbZ_Ausgabe;
    /// <summary>
    /// True while the first layer of a pass is drawn. That layer is copied onto the base bitmap
    /// without a colour key unless Raumgrafik is set.
    /// </summary>
    private bool erste_Ebenenbitmap;
    /// <summary>
    /// Set by InitEbenenausgabe so that the first row call of each layer scans for its outline
    /// rows; cleared by that scan.
    /// </summary>
    private bool Ebenen_Init;
    /// <summary>
    /// Layer bitmap of ImageSize, created at the start of each pass; the old one is disposed only
    /// after the new one exists.
    /// </summary>
    private Bitmap EbenenBitmap;
    private Graphics EbenenGrafik;
    /// <summary>
    /// Target of all cell drawing: normally the layer bitmap's Graphics, or BGlobals.GDIPlus after
    /// the bitmaps could not be created. Ebenenausgabe compares it with GDIPlus to tell which case
    /// applies.
    /// </summary>
    private Graphics GDIAusgabe;
    /// <summary>
    /// Index of the layer being drawn, used as the first index of ZproZ and MatrixX.
    /// </summary>
    private int EbenenIndex;
    /// <summary>
    /// Flat index, row * MatrixSpalten + column, into one layer of MatrixX for the next cell to
    /// draw.
    /// </summary>
    private int MatrixXIndex;
    /// <summary>
    /// Row index into ZproZ for the row about to be drawn. ZproZ entries are tested for zero to
    /// skip empty rows and are summed as cell counts.
    /// </summary>
    private int ZproZIndex;
    /// <summary>
    /// Pixel position of the first cell of the current row. After InitMatrixausgabe it is relative
    /// to ImageKoord, which is the origin of the layer bitmap.
    /// </summary>
    private Point ZellenKoord;
    /// <summary>
    /// Cell size for this pass, copied from CL3DGlobals.ZPGr. Above 4 it is a whole pixel size and
    /// positions use it; otherwise positions use Z_d_Ausgabe. A negative value -k merges k matrix
    /// cells into one pixel step.
    /// </summary>
    private int ZPGr_Ausgabe;
    private float Z_d_Ausgabe;
    /// <summary>
    /// Set when the perspective view had to shrink the cell size so that more columns or rows fit.
    /// The target rectangle is then not narrowed a second time.
    /// </summary>
    private bool Bitmapberechnung;
    /// <summary>
    /// Area of the base bitmap and screen that the layer bitmap is drawn into. In perspective modes
    /// it is smaller than ImageSize, so DrawImage scales the layer down.
    /// </summary>
    private Rectangle ImageRect;
    /// <summary>
    /// Top left corner and size of the layer area in client pixels. The layer bitmap is created
    /// with ImageSize when a pass starts.
    /// </summary>
    private Point ImageKoord;
    private Size ImageSize;
    /// <summary>
    /// Area of the previous layer plus a margin of one cell. It is merged into the next layer's
    /// area so that redrawing covers what the previous layer drew.
    /// </summary>
    private Size ImageSizeAlt;
    private Point ImageKoordAlt;
    /// <summary>
    /// Set when a pass ended while SymbolSize was on and the run is stepped, alternating, extinct
    /// or constant. Ausgabe then passes it to Iconverw, which starts the blinker and shows the
    /// message.
    /// </summary>
    private bool vorbereitete_Ausgabe;
    /// <summary>
    /// Accumulation over all layers of one pass, one entry per matrix cell (MatrixZeilen *
    /// MatrixSpalten), with indices and colours used by Fiktives_Ebenenfeld. It is created anew at
    /// each pass start when Dezimaler_Z_d is set.
    /// </summary>
    private short[] Ebenen_Zellenindizes;
    private Color[] Ebenen_Zellenfarben;
    /// <summary>
    /// Holds the matrix data (MatrixX, ZproZ, the bounds EbS..LbS, EbZ..LbZ and EbE..LbE) and the
    /// drawing helpers. Ausgabe dereferences it on every call.
    /// </summary>
    public CLIFE3D CLife3D_AUSGABE;
    /// <summary>
    /// Generation that Iconverw last wrote into the window title.
    /// </summary>
    private int Symbol_Generation;
    
    public AUSGABE(BASIS_GLOBALS BasisGlobals, CL3D.CLIFE3D_GLOBALS CLife3DGlobals) : base(BasisGlobals, CLife3DGlobals)
      {
       BGlobals = BasisGlobals;
       CL3DGlobals = CLife3DGlobals;
      }

    /// <summary>
    /// Advances the output state machine by one step per call. It sets CL3DGlobals.Aktion to 1 when
    /// there is nothing to draw or a pass has ended, and to 3 when this generation is skipped.
    /// Ebenenausgabe sets it to 5 after a layer is drawn while not paused.
    /// </summary>
    public void Ausgabe()
       {
        // With SymbolSize on, the title and blinker are handled and the cell count test is
        // skipped, so output goes on even with no cells.
        if (BGlobals.SymbolSize == true)
           {
            Iconverw(vorbereitete_Ausgabe);
            CL3DGlobals.Ausgabezwang = false;
           }
        else if (CL3DGlobals.ZellenAnz <= 0)
           {
            // No cells and SymbolSize off: no pass starts.
            CL3DGlobals.Aktion = 1;
            return;
           }

        // A forced output, or bit 0 of Gen_0_Eing, restarts the pass from state 0 even if a pass
        // is half done. HzAusgabezwang then keeps the following calls of this pass past the step
        // test below.
        if (CL3DGlobals.Ausgabezwang == true || (CLife3D_AUSGABE.Gen_0_Eing & 1) != 0)
           {
            CL3DGlobals.Ausgabezwang = false;
            Ausg_Aktion = 0;
            CLife3D_AUSGABE.Gen_0_Eing &= unchecked((byte)~1);
            HzAusgabezwang = true;
           }
        // Output runs when Schrittweite is 0, a pass is already running, output was forced, the
        // pattern is constant or alternating, or Generation is a multiple of Schrittweite.
        // Schrittweite == 0 is tested first, so the modulo never divides by zero. Example: with
        // Schrittweite 5, generation 15 is drawn (15 % 5 = 0), while generation 12 leaves 2 and
        // sets Aktion to 3.
        if (CL3DGlobals.Schrittweite == 0 || Ausg_Aktion > 0
                 || HzAusgabezwang == true || CL3DGlobals.konstant
                 || CL3DGlobals.alternierend
                 || (CL3DGlobals.Generation % CL3DGlobals.Schrittweite) <= 0)
           {
            if (Ausg_Aktion == 0)
               {
                // State 0 prepares a new pass; rows of the first layer are drawn from the next
                // call on.
                Ausg_Aktion = 1;
                CLife3D_AUSGABE.CL3DProcs.StatusBarText_Init(false);
                InitEbenenausgabe(true);
                // Arguments for Rollbalkenverw: both points start at 3 and the matrix row or
                // column count less the window size less 2. When FZGrNeu is non-zero in that
                // direction, they become 2 and 1 instead.
                Point EbenenAns = new Point(3, CLife3D_AUSGABE.MatrixZeilen
                             - CL3DGlobals.FensterGr.Y - 2);
                Point StapelAns = new Point(3, CLife3D_AUSGABE.MatrixSpalten
                            - CL3DGlobals.FensterGr.X - 2);
                if (CLife3D_AUSGABE.FZGrNeu.X != 0)
                  {
                   StapelAns.X = 2;
                   StapelAns.Y = 1;
                  }
                if (CLife3D_AUSGABE.FZGrNeu.Y != 0)
                  {
                   EbenenAns.X = 2;
                   EbenenAns.Y = 1;
                  }
                // The pause request bit is handed to Rollbalkenverw and then cleared below, so it
                // only affects this one pass start.
                bool Ausgabepause = ((CL3DGlobals.Gr_Init & (int)CL3D.CLIFE3D_GLOBALS.GR_INIT.Ausg_Pause) != 0);
                  CL3DGlobals.Color3DLIFE.CL3DProcs.Rollbalkenverw(EbenenAns, StapelAns, CL3DGlobals.MatrAusgNp,
                               Ausgabepause );
                CL3DGlobals.Gr_Init &= unchecked((ushort)~(int)CL3D.CLIFE3D_GLOBALS.GR_INIT.Ausg_Pause);
               }
            else if (Ausg_Aktion == 1)
                Ebenenausgabe();
            else
               {
                // State 2: the layer just drawn is finished. If Rollbalken_Grafik was set, only
                // the flag is cleared and the layer index does not move, so the same layer is
                // drawn again.
                if (CLife3D_AUSGABE.Rollbalken_Grafik == true || EbenenAnz <= 0)
                    CLife3D_AUSGABE.Rollbalken_Grafik = false;
                else
                   {
                    // Step down to the next layer, by one or by Ebenen_Schrittweite. Example: LbE
                    // 7 and EbE 3 give EbenenAnz 5. With a step of 2, layers 7, 5 and 3 are drawn,
                    // and EbenenAnz goes 5, 3, 1, -1.
                    if (CL3DGlobals.Ebenen_Schrittweite == 0)
                       {
                        EbenenAnz--;
                        EbenenIndex--;
                       }
                    else
                       {
                        EbenenAnz -= CL3DGlobals.Ebenen_Schrittweite;
                        EbenenIndex -= CL3DGlobals.Ebenen_Schrittweite;
                       }
                   }

                HzAusgabezwang = false;
                // Layers remain: go back to state 1 with a non-first setup. That keeps the bitmaps
                // and only recomputes the window and the target area.
                if (EbenenAnz > 0)
                   {
                    Ausg_Aktion = 1;
                    InitEbenenausgabe(false);
                    return;
                   }
                // Pass finished. With SymbolSize on and a stepped, alternating, extinct or
                // constant run, the state stays 2 and vorbereitete_Ausgabe is set. The following
                // calls then go through Iconverw with that flag, and the pass ends only once
                // SymbolSize is off or none of these conditions holds.
                if (BGlobals.SymbolSize)
                   {
                    if (CL3DGlobals.Schrittweite > 1 || CL3DGlobals.alternierend ||
                     CL3DGlobals.ausgestorben || CL3DGlobals.konstant)
                       {
                        vorbereitete_Ausgabe = true;
                        return;
                       }
                   }
                // Back to state 0, so the next call that passes the step test starts a fresh pass.
                vorbereitete_Ausgabe = false;
                Ausg_Aktion = 0;
                CL3DGlobals.Aktion = 1;
                BGlobals.Pause_Aussetzen = false;

                // A constant pattern ends the run unless Gestalten is set.
                if (CL3DGlobals.konstant && (!CL3DGlobals.Gestalten))
                    CL3DGlobals.Ende = true;

                // Layer modes 2 and 4 or higher get a final status line with the generation and
                // the total cell count, except when AktGen or GenNull is set.
                if (CL3DGlobals.Ebenen_Darstellung == 2 || CL3DGlobals.Ebenen_Darstellung >= 4)
                   {
                    if (CL3DGlobals.AktGen == false && CL3DGlobals.GenNull == false)
                        CLife3D_AUSGABE.CL3DProcs.StatusBarText(
                         (ushort)CL3D.CLIFE3D_GLOBALS.STATUSBARTEXT.Generation, CL3DGlobals.Aktion,
                        CL3DGlobals.konstant, CL3DGlobals.alternierend, CL3DGlobals.ausgestorben,
                        CL3DGlobals.Generation, 0, CL3DGlobals.ZellenAnz,
                        CL3DGlobals.MausZellenPos, CLife3D_AUSGABE.Gestalten_Neu);
                   }
                CLife3D_AUSGABE.CL3DProcs.StatusBarText_Init(true);
               }
           }
        else
           {
            // This generation is skipped by the step test and nothing is drawn.
            CL3DGlobals.Aktion = 3;
            CLife3D_AUSGABE.CL3DProcs.StatusBarText_Init(true);
           }
       }

    /// <summary>
    /// State 1 work: each call draws one row of the current layer. Once ZeilenAnz is used up, it
    /// copies the layer onto the base bitmap, updates the screen and the status bar, and moves to
    /// state 2. Exceptions are logged, and Ausg_Aktion keeps the value it had at that point.
    /// </summary>
    private void Ebenenausgabe()
       {
        try
           {
            if (ZeilenAnz > 0)
               {
                // Fractional cell sizes need the merging path; otherwise matrix cells are drawn
                // directly.
                if (CL3DGlobals.Dezimaler_Z_d == true)
                    ZeilenAusg_Dezimal(CL3DGlobals.Farbmischung);
                else
                   {
                    ZeilenAusg_Einfach();
                   }
               }
            else
               {
                // Grafikmodus 204 gets a vertical line in palette colour 3 at x = ClHalbe2 - 1. In
                // the layer bitmap, x is shifted by ImageKoord.X because that bitmap starts at
                // ImageKoord; on the screen graphics, x is in client coordinates.
                if (CL3DGlobals.Grafikmodus == 204)
                   {
                    Pen BasisPen = new Pen(CL3DGlobals.ZellenPal[3]);
                    if (GDIAusgabe == BGlobals.GDIPlus)
                        GDIAusgabe.DrawLine(BasisPen, CL3DGlobals.ClHalbe2 - 1, 0, CL3DGlobals.ClHalbe2 - 1,
                              BGlobals.GDIPlusClientSize.Height);
                    else
                        GDIAusgabe.DrawLine(BasisPen, CL3DGlobals.ClHalbe2 -1 - ImageKoord.X, 0, CL3DGlobals.ClHalbe2 - 1 - ImageKoord.X,
                              ImageSize.Height);
                    BasisPen.Dispose();
                   }
                // Only when drawing went into the layer bitmap: copy it into the base bitmap,
                // scaled into ImageRect.
                if (GDIAusgabe != BGlobals.GDIPlus)
                   {
                    ImageAttributes TransParam = new ImageAttributes();
                    // The colour key is used only in modes 2 and 4 or higher, and on the first
                    // layer only when Raumgrafik is set. A keyed copy lets earlier layers show
                    // through empty background cells; an unkeyed copy overwrites the whole area.
                    if (CL3DGlobals.Raumgrafik != 0 || erste_Ebenenbitmap == false)
                       {
                        if (CL3DGlobals.Ebenen_Darstellung == 2 || CL3DGlobals.Ebenen_Darstellung >= 4)
                            TransParam.SetColorKey(CL3DGlobals.ZellenPal[0], CL3DGlobals.ZellenPal[0]);
                       }
                    BGlobals.BitmapGrafik.DrawImage(EbenenBitmap,
                                ImageRect, 0, 0, ImageSize.Width,
                                ImageSize.Height, GraphicsUnit.Pixel, TransParam);
                    CL3DGlobals.Ebenen_Ausgaben++;

                    // Screen update. On the first layer with a layer step, the whole base bitmap
                    // is shown. While not paused, with a step or in mode 1 or 3, only this layer
                    // is drawn into ImageRect. The whole base bitmap is shown when paused in those
                    // cases, or after the last layer with step 0. In any other case the screen is
                    // not touched here.
                    if (BGlobals.SymbolSize == false)
                       {
                        if (erste_Ebenenbitmap == true && CL3DGlobals.Ebenen_Schrittweite > 0)
                            BGlobals.GDIPlus.DrawImage(BGlobals.BasisBitmap, 0, 0);
                        else if ((BGlobals.Pause_Aussetzen == false && (CL3DGlobals.Ebenen_Schrittweite != 0 ||
                                       CL3DGlobals.Ebenen_Darstellung == 1 || CL3DGlobals.Ebenen_Darstellung == 3)))
                            BGlobals.GDIPlus.DrawImage(EbenenBitmap, ImageRect, 0, 0, ImageSize.Width,
                                                       ImageSize.Height, GraphicsUnit.Pixel, TransParam);
                        else if ((BGlobals.Pause_Aussetzen
                                  && (CL3DGlobals.Ebenen_Schrittweite > 0 || CL3DGlobals.Ebenen_Darstellung == 1 ||
                                   CL3DGlobals.Ebenen_Darstellung == 3))
                          || (CL3DGlobals.Ebenen_Schrittweite == 0 && (EbenenAnz - 1) <= 0))
                            BGlobals.GDIPlus.DrawImage(BGlobals.BasisBitmap, 0, 0);
                    }
                    TransParam.Dispose();
                   }
                // AusgabeEbene is the 1-based number of the layer just drawn.
                CLife3D_AUSGABE.AusgabeEbene = EbenenIndex + 1;
                // Per-layer status line. The cell count is the sum of ZproZ over rows EbZ to LbZ
                // of this layer. With AktGen or GenNull, the Mauszeiger_belegen action is reported
                // instead of the current one.
                if (CL3DGlobals.Ebenen_Schrittweite != 0 || CL3DGlobals.Ebenen_Darstellung == 1 ||
                      CL3DGlobals.Ebenen_Darstellung == 3 || CL3DGlobals.AktGen || CL3DGlobals.GenNull)
                   {
                    int EbenenZellenAnz = 0;
                    for (int i = CLife3D_AUSGABE.LbZ; i >= CLife3D_AUSGABE.EbZ; i--)
                        EbenenZellenAnz += CLife3D_AUSGABE.ZproZ[EbenenIndex, i];
                    int AktPar = CL3DGlobals.Aktion;
                    if (CL3DGlobals.AktGen || CL3DGlobals.GenNull)
                        AktPar = (int)Aktionsmoeglichkeiten.Mauszeiger_belegen;
                    CL3DGlobals.Color3DLIFE.CL3DProcs.StatusBarText(
                                 (ushort)CL3D.CLIFE3D_GLOBALS.STATUSBARTEXT.Gen_u_Ebene, AktPar,
                           CL3DGlobals.konstant, CL3DGlobals.alternierend,
                           CL3DGlobals.ausgestorben, CL3DGlobals.Generation,
                           CLife3D_AUSGABE.AusgabeEbene, EbenenZellenAnz,
                           CL3DGlobals.MausZellenPos, CLife3D_AUSGABE.Gestalten_Neu);
                   }
                // Aktion 5 is set only when not paused. Pause_Aussetzen is cleared when layers are
                // stepped, or when Rollbalken_Grafik is set in mode 1 or 3.
                if (BGlobals.Pause_Aussetzen == false)
                    CL3DGlobals.Aktion = 5;

                if (CL3DGlobals.Ebenen_Schrittweite != 0 || (CLife3D_AUSGABE.Rollbalken_Grafik == true
                     && (CL3DGlobals.Ebenen_Darstellung == 1 || CL3DGlobals.Ebenen_Darstellung == 3)))
                    BGlobals.Pause_Aussetzen = false;
                // The next call handles the finished layer in Ausgabe's state 2.
                Ausg_Aktion = 2;
               }
           }
        catch (Exception Ausnahme)
           {
            BGlobals.BPrj.Ausnahmeprotokollierung(Ausnahme, true);
           }
       }

    /// <summary>
    /// With Vorb_Ausgabe false, writes "G. " plus the current generation into the window title.
    /// With it true, starts a one-second blinker timer and shows an information message; this
    /// happens only while CL3DGlobals.Blinker is still false.
    /// </summary>
    private void Iconverw(bool Vorb_Ausgabe)
        {
         try 
           {
            if (Vorb_Ausgabe == false)
               {
                string Titel;
                Titel = CL3DGlobals.Color3DLIFE.Text;
                int StartGen = 0;
                // A title of the form "G. n" yields n; any other title resets Symbol_Generation to
                // 0. Convert.ToInt32 throws FormatException when the rest is not a number, and the
                // catch below logs it.
                if (Titel.StartsWith("G. "))
                   {
                    Titel = Titel.Remove(0, 3);
                    StartGen = Convert.ToInt32(Titel);
                   }
                else
                   {
                    Symbol_Generation = 0;
                   }

                // The title is rewritten unless it shows a generation lower than the one written
                // last. Example: with Symbol_Generation 40, a title "G. 40" is replaced by the
                // current generation, while a title "G. 30" is left as it is.
                if (StartGen >= Symbol_Generation)
                   {
                    CL3DGlobals.Color3DLIFE.Titeltext("G. " + CL3DGlobals.Generation, true);
                    Symbol_Generation = CL3DGlobals.Generation;
                   }

               }
            if (Vorb_Ausgabe == true && CL3DGlobals.Blinker == false)
               {
                // System.Timers.Timer raises Elapsed on a thread-pool thread unless a
                // SynchronizingObject is set, so BlinkerTimerHandler runs outside the UI thread.
                CL3DGlobals.BlinkerTimer = new System.Timers.Timer();
                CL3DGlobals.BlinkerTimer.Interval = 1000;
                CL3DGlobals.BlinkerTimer.Elapsed +=
                            new System.Timers.ElapsedEventHandler(CL3DGlobals.Color3DLIFE.BlinkerTimerHandler);
                CL3DGlobals.BlinkerTimer.Enabled = true;

                // Setting Blinker to true keeps this block from running again on later calls;
                // Tonsignal starts at 0.
                CL3DGlobals.Tonsignal = 0;
                CL3DGlobals.Blinker = true;

                string Titeltext;
                // Texts are indexed with User_Language - 1, so the language number is 1-based.
                Titeltext = BGlobals.ProgrammNr.ToString() + ". "
                                 + CL3D.CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0];
                MessageBox.Show(CL3D.CLIFE3D_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 11],
                                Titeltext, MessageBoxButtons.OK, MessageBoxIcon.Information);
               }
           }
         catch (Exception Ausnahme)
           {
            BGlobals.BPrj.Ausnahmeprotokollierung(Ausnahme, true);
           }


        }

    /// <summary>
    /// Prepares a layer. With erste_EbenenBm true it starts a pass: layer count, first index,
    /// bitmaps and 3D room factors. Otherwise it only recomputes the window and the target area for
    /// the next layer. If the bitmap setup throws, it shows a message, disposes both bitmaps and
    /// falls back to drawing straight onto BGlobals.GDIPlus.
    /// </summary>
    private void InitEbenenausgabe(bool erste_EbenenBm)
      {
       Zeilen = 0;
       erste_Ebenenbitmap = erste_EbenenBm;
       // The cell size is copied so that InitMatrixausgabe can shrink it for perspective without
       // changing the global setting.
       Z_d_Ausgabe = CL3DGlobals.Zellen_d;
       ZPGr_Ausgabe = CL3DGlobals.ZPGr;
       if (erste_EbenenBm == true)
          {
           // AktGen or GenNull show only the single layer AusgabeEbene (1-based). Otherwise all
           // layers from LbE down to EbE are shown; for example, LbE 9 and EbE 4 give 6 layers,
           // starting at index 9.
           if (CL3DGlobals.AktGen || CL3DGlobals.GenNull)
              {
               EbenenAnz = 1;
               EbenenIndex = CLife3D_AUSGABE.AusgabeEbene - 1;
              }
           else
              {
               EbenenAnz = CLife3D_AUSGABE.LbE - CLife3D_AUSGABE.EbE + 1;
               EbenenIndex = CLife3D_AUSGABE.LbE;
              }

           // The blending arrays are created only at pass start. Blending therefore spans all
           // layers of one pass and starts empty for each pass.
           if (CL3DGlobals.Dezimaler_Z_d == true)
              {
               Ebenen_Zellenindizes = new short[CLife3D_AUSGABE.MatrixZeilen * CLife3D_AUSGABE.MatrixSpalten];
               Ebenen_Zellenfarben = new Color[CLife3D_AUSGABE.MatrixZeilen * CLife3D_AUSGABE.MatrixSpalten];
              }
          }
       // InitMatrixausgabe must run before the bitmaps are created, because it sets ImageSize.
       InitMatrixausgabe();
       Ebenen_Init = true;
       try
          {
           if (erste_EbenenBm == true)
            {
             // The new bitmaps are built before the old ones are disposed. The Bitmap constructor
             // throws ArgumentException for a zero or oversized size, which leads into the catch.
             Bitmap EbeneBM = new Bitmap(ImageSize.Width, ImageSize.Height, BGlobals.GDIPlus);
             Graphics EbeneGR = Graphics.FromImage(EbeneBM);
             if (EbenenBitmap != null)
               {
                 EbenenBitmap.Dispose();
                 EbenenBitmap = null;
               }
             if (EbenenGrafik != null)
               {
                 EbenenGrafik.Dispose();
                 EbenenGrafik = null;
               }
             EbenenBitmap = EbeneBM;
             EbenenGrafik = EbeneGR;

             // The base bitmap covers the whole client area and collects all layers of the pass.
             Size BildSchirmgr = BGlobals.GDIPlusClientSize;
             Bitmap BasisBM = new Bitmap(BildSchirmgr.Width, BildSchirmgr.Height, BGlobals.GDIPlus);
             Graphics BasisGR = Graphics.FromImage(BasisBM);
             if (BGlobals.BasisBitmap != null)
               {
                 BGlobals.BasisBitmap.Dispose();
                 BGlobals.BasisBitmap = null;
               }
             if (BGlobals.BitmapGrafik != null)
               {
                 BGlobals.BitmapGrafik.Dispose();
                 BGlobals.BitmapGrafik = null;
               }
             BGlobals.BasisBitmap = BasisBM;
             BGlobals.BitmapGrafik = BasisGR;
             GDIAusgabe = EbenenGrafik;
             BGlobals.Grafik_Anzeige = true;
             // Room factors are the layer depth LbE - EbE divided by the window's columns or rows,
             // clamped to 0.5 .. 50. Example: a depth of 20 over 40 columns gives 0.5; a depth of
             // 200 over 2 columns gives 100, which is clamped to 50.
             CL3DGlobals.Raumfaktor.X = Math.Max(0.5F, (CLife3D_AUSGABE.LbE - CLife3D_AUSGABE.EbE)
                     / (float)SpaltenAnz);
             CL3DGlobals.Raumfaktor.X = Math.Min(CL3DGlobals.Raumfaktor.X, 50);
             CL3DGlobals.Raumfaktor.Y = Math.Max(0.5F, (CLife3D_AUSGABE.LbE - CLife3D_AUSGABE.EbE)
                    / (float)ZeilenAnz);
             CL3DGlobals.Raumfaktor.Y = Math.Min(CL3DGlobals.Raumfaktor.Y, 50);
             CLife3D_AUSGABE.CL3DProcs.Raumgrafik(CL3DGlobals.Raumgrafik, CL3DGlobals.Raumfaktor, ref CL3DGlobals.RaumbodenRect, CL3DGlobals.Raumgrafik == 1 || CL3DGlobals.Raumgrafik == 3, out CLife3D_AUSGABE.Raumgrafik_3D);   // 1 und 3: neue Wandfarben
            }
           // With a 3D room and colour mixing, the layer count over the smaller window side goes
           // to diffuser_Ebenendivisor; for example, 12 layers and min(30, 40) give 0.4.
           if (CLife3D_AUSGABE.Raumgrafik_3D == true && CL3DGlobals.Farbmischung != 0)
            {
             var diffuser_Weg = (float)EbenenAnz
                      / Math.Min(ZeilenAnz, SpaltenAnz);
             diffuser_Ebenendivisor(diffuser_Weg);
            }
           // Each layer's target is cleared to the background colour, which is also the colour key
           // used when layers are copied.
           GDIAusgabe.Clear(CL3DGlobals.ZellenPal[0]);
          }
       catch
          {
              MessageBox.Show(zenraTra.BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 0],
                                         CL3DGlobals.Color3DLIFE.Text, MessageBoxButtons.OK,
                                     MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
           // The bitmaps are disposed only if they were in use. Afterwards, all drawing in this
           // pass goes straight to the screen graphics.
           if (BGlobals.Grafik_Anzeige == true)
              {
               if (EbenenBitmap != null)
                  {
                   EbenenBitmap.Dispose();
                   EbenenBitmap = null;
                  }
               if (EbenenGrafik != null)
                  {
                   EbenenGrafik.Dispose();
                   EbenenGrafik = null;
                  }
               if (BGlobals.BasisBitmap != null)
                  {
                   BGlobals.BasisBitmap.Dispose();
                   BGlobals.BasisBitmap = null;
                  }
               if (BGlobals.BitmapGrafik != null)
                  {
                   BGlobals.BitmapGrafik.Dispose();
                   BGlobals.BitmapGrafik = null;
                  }
              }
           BGlobals.Grafik_Anzeige = false;
           GDIAusgabe = BGlobals.GDIPlus;
           GDIAusgabe.Clear(CL3DGlobals.ZellenPal[0]);
          }
      }

    /// <summary>
    /// Intersects the occupied box of the matrix (columns EbS..LbS, rows EbZ..LbZ) with the
    /// scrolled window, which starts at the 1-based MatrAusgNp and spans FensterGr cells. This
    /// gives the start indices, the column and row counts and the pixel position of the first cell.
    /// It then derives the layer area, merges it with the previous layer's area, clips it to the
    /// client size and, in perspective modes, shrinks and shifts the target rectangle.
    /// </summary>
    private void InitMatrixausgabe()
       {
        Point AktZellenKoord;
        Size Muster_ZS_Size = Size.Empty;
        int VarGr;
        // The box starts at or right of the window's left edge. Example: MatrAusgNp.X 1, EbS 4,
        // LbS 9, FensterGr.X 50 and cell size 8 give start column 4, x = 4 * 8 = 32 and SpaltenAnz
        // = 9 - 4 + 1 = 6.
        if ((CLife3D_AUSGABE.EbS + 1) >= CL3DGlobals.MatrAusgNp.X)
            // Matrix-Ausgabebeginn steht nach links aus der Spaltenausgabe raus
           {
                MatrixXIndex = CLife3D_AUSGABE.EbZ * CLife3D_AUSGABE.MatrixSpalten
                               + CLife3D_AUSGABE.EbS;
                VarGr = CLife3D_AUSGABE.EbS;
                if (ZPGr_Ausgabe > 4)
                    ZellenKoord.X = (CLife3D_AUSGABE.EbS + 1 - CL3DGlobals.MatrAusgNp.X) * ZPGr_Ausgabe;
                else
                    ZellenKoord.X = (int)((CLife3D_AUSGABE.EbS + 1 - CL3DGlobals.MatrAusgNp.X) * Z_d_Ausgabe);
                
                // The box runs past the right edge, so only the columns up to the window edge are
                // taken.
                if ((CLife3D_AUSGABE.LbS + 2 - CL3DGlobals.MatrAusgNp.X) > CL3DGlobals.FensterGr.X)
                    SpaltenAnz = CL3DGlobals.FensterGr.X - (CLife3D_AUSGABE.EbS + 1
                           - CL3DGlobals.MatrAusgNp.X);
                else
                    SpaltenAnz = CLife3D_AUSGABE.LbS - CLife3D_AUSGABE.EbS + 1;
           }
        else
           {
                // The box starts left of the window, so drawing starts at window column
                // MatrAusgNp.X - 1 at x 0. Example: MatrAusgNp.X 6, EbS 2 and LbS 9 give columns 5
                // to 9, so SpaltenAnz = 9 + 2 - 6 = 5.
                MatrixXIndex = CLife3D_AUSGABE.EbZ * CLife3D_AUSGABE.MatrixSpalten
                             + CL3DGlobals.MatrAusgNp.X - 1;
                VarGr = CL3DGlobals.MatrAusgNp.X - 1;
                ZellenKoord.X = 0;

                if ((CLife3D_AUSGABE.LbS + 2 - CL3DGlobals.MatrAusgNp.X) > CL3DGlobals.FensterGr.X)
                    SpaltenAnz = CL3DGlobals.FensterGr.X;
                else
                    SpaltenAnz = CLife3D_AUSGABE.LbS + 2 - CL3DGlobals.MatrAusgNp.X;
           }

        // The same choice is made for rows; ZproZIndex becomes the first row drawn.
        if ((CLife3D_AUSGABE.EbZ + 1) >= CL3DGlobals.MatrAusgNp.Y)
            // Matrix-Ausgabebeginn steht nach oben aus der Spaltenausgabe raus
           {
                ZproZIndex = CLife3D_AUSGABE.EbZ;
                if (ZPGr_Ausgabe > 4)
                    ZellenKoord.Y = (CLife3D_AUSGABE.EbZ + 1 - CL3DGlobals.MatrAusgNp.Y) * ZPGr_Ausgabe;
                else
                    ZellenKoord.Y = (int)((CLife3D_AUSGABE.EbZ + 1 - CL3DGlobals.MatrAusgNp.Y) * Z_d_Ausgabe);
                
                if ((CLife3D_AUSGABE.LbZ + 2 - CL3DGlobals.MatrAusgNp.Y) > CL3DGlobals.FensterGr.Y)
                    ZeilenAnz = CL3DGlobals.FensterGr.Y - (CLife3D_AUSGABE.EbZ + 1
                           - CL3DGlobals.MatrAusgNp.Y);
                else
                    ZeilenAnz = CLife3D_AUSGABE.LbZ - CLife3D_AUSGABE.EbZ + 1;
           }
        else
           {
                ZproZIndex = CL3DGlobals.MatrAusgNp.Y - 1;
                ZellenKoord.Y = 0;

                if ((CLife3D_AUSGABE.LbZ + 2 - CL3DGlobals.MatrAusgNp.Y) > CL3DGlobals.FensterGr.Y)
                    ZeilenAnz = CL3DGlobals.FensterGr.Y;
                else
                    ZeilenAnz = CLife3D_AUSGABE.LbZ + 2 - CL3DGlobals.MatrAusgNp.Y;
                // MatrixXIndex was built from row EbZ above, so it is moved down to window row
                // MatrAusgNp.Y - 1.
                MatrixXIndex += (CL3DGlobals.MatrAusgNp.Y - CLife3D_AUSGABE.EbZ - 1) * CLife3D_AUSGABE.MatrixSpalten;
           }

        AktZellenKoord = ZellenKoord;
        // Area size uses whole pixels per cell above 4; otherwise it uses the float size plus one
        // pixel for rounding. Grafikmodus 204 adds ClHalbe2 pixels of width.
        if (ZPGr_Ausgabe > 4)
           {
            Muster_ZS_Size.Width = ZPGr_Ausgabe * SpaltenAnz;
            Muster_ZS_Size.Height = ZPGr_Ausgabe * ZeilenAnz;
           }
        else
           {
            Muster_ZS_Size.Width = (int)(SpaltenAnz * Z_d_Ausgabe + 1);
            Muster_ZS_Size.Height = (int)(ZeilenAnz * Z_d_Ausgabe + 1);
           }
        if (CL3DGlobals.Grafikmodus == 204)
          Muster_ZS_Size.Width += CL3DGlobals.ClHalbe2;
        ImageKoord = AktZellenKoord;
        ImageSize = Muster_ZS_Size;
        // For later layers, unless paused, the area is widened to cover the previous layer's area
        // as well, so copying this layer repaints where the previous one drew.
        if (erste_Ebenenbitmap == false && !BGlobals.Pause_Aussetzen)
           {
           if (AktZellenKoord.X > ImageKoordAlt.X)
              ImageKoord.X = ImageKoordAlt.X;
           if (AktZellenKoord.Y > ImageKoordAlt.Y)
              ImageKoord.Y = ImageKoordAlt.Y;
           if (Muster_ZS_Size.Width < ImageSizeAlt.Width)
              ImageSize.Width = ImageSizeAlt.Width;
           if (Muster_ZS_Size.Height < ImageSizeAlt.Height)
              ImageSize.Height = ImageSizeAlt.Height;
           }
        // Store this layer's area plus one cell of margin for the next layer.
        ImageKoordAlt = AktZellenKoord;
        if (ZPGr_Ausgabe > 4)
           {
           ImageSizeAlt.Width = Muster_ZS_Size.Width + ZPGr_Ausgabe;
           ImageSizeAlt.Height = Muster_ZS_Size.Height + ZPGr_Ausgabe;
           }
        else
           {
           ImageSizeAlt.Width = (int)(Muster_ZS_Size.Width + Z_d_Ausgabe + 1);
           ImageSizeAlt.Height = (int)(Muster_ZS_Size.Height + Z_d_Ausgabe + 1);
           }

        // From here on, ZellenKoord is relative to the layer bitmap, whose origin is ImageKoord.
        ZellenKoord.X -= ImageKoord.X;
        ZellenKoord.Y -= ImageKoord.Y;
        
        ImageRect = new Rectangle(ImageKoord.X, ImageKoord.Y,
                                  ImageSize.Width,
                                  ImageSize.Height);
        // Clip the area to the client size. ImageSize is cut as well, so source and target keep
        // the same size before the perspective step.
        if (ImageRect.Width + ImageKoord.X > BGlobals.GDIPlusClientSize.Width)
         {
          ImageRect.Width = ImageSize.Width = BGlobals.GDIPlusClientSize.Width - (ImageKoord.X);
         }
        if (ImageRect.Height + ImageKoord.Y > BGlobals.GDIPlusClientSize.Height)
         {
          ImageRect.Height = ImageSize.Height = BGlobals.GDIPlusClientSize.Height - (ImageKoord.Y);
         }

        // Perspective modes 3 and higher, not used with AktGen or GenNull. Ebenenfaktor depends on
        // the layers still to draw, so layers drawn earlier (higher index) come out smaller than
        // later ones. Example: EbenenAnz 21 and SpaltenAnz 40 give 0.5 * 20 / 40 + 1 = 1.25.
        if (CL3DGlobals.Ebenen_Darstellung >= 3 && CL3DGlobals.AktGen == false && CL3DGlobals.GenNull == false)
          {
           CLIFE3D_GLOBALS.PointF Ebenenfaktor = new CLIFE3D_GLOBALS.PointF();
           CLIFE3D_GLOBALS.PointF Raumfaktor = new CLIFE3D_GLOBALS.PointF();
           Ebenenfaktor.X = 0.5F * (EbenenAnz - 1) / SpaltenAnz + 1;
           Ebenenfaktor.Y = 0.5F * (EbenenAnz - 1) / ZeilenAnz + 1;
           Raumfaktor.X  = 0.5F * (CLife3D_AUSGABE.LbE - CLife3D_AUSGABE.EbE) / SpaltenAnz + 1;
           Raumfaktor.Y  = 0.5F * (CLife3D_AUSGABE.LbE - CLife3D_AUSGABE.EbE) / ZeilenAnz + 1;
           // If the window cuts off part of the box, the cell size is divided by the larger factor
           // instead, with a minimum of 0.1, so more of the box fits. Example: Z_d 5 over 1.25
           // gives 4. The first EDITANZ_DEZI entry not below that, searched up to index 66 at
           // most, selects the ZPGR_DEZI pixel size.
           if (SpaltenAnz < CLife3D_AUSGABE.LbS - CLife3D_AUSGABE.EbS
              || ZeilenAnz < CLife3D_AUSGABE.LbZ - CLife3D_AUSGABE.EbZ)
              {
               Bitmapberechnung = true;
               Z_d_Ausgabe /= Math.Max(Ebenenfaktor.X, Ebenenfaktor.Y);
               Z_d_Ausgabe = Math.Max(Z_d_Ausgabe, 0.1F);
               int i = 0;
               while (CL3DGlobals.EDITANZ_DEZI[i] < Z_d_Ausgabe && ++i < 66) ;
               ZPGr_Ausgabe = CL3DGlobals.ZPGR_DEZI[i];
               // Count how many cells fit in the area less 3 pixels, and less ClHalbe2 in mode
               // 204. A size of -k fits k cells per pixel.
               Size BildbereichGr = new Size(ImageSize.Width - 3, ImageSize.Height - 3);
               if (CL3DGlobals.Grafikmodus == 204)
                  BildbereichGr.Width -= CL3DGlobals.ClHalbe2;
               int BildbereichSpalten, BildbereichZeilen;
               if (ZPGr_Ausgabe > 4)
                  {
                   BildbereichSpalten = BildbereichGr.Width / ZPGr_Ausgabe;
                   BildbereichZeilen = BildbereichGr.Height / ZPGr_Ausgabe;
                  }
               else if (CL3DGlobals.Dezimaler_Z_d == true)
                  {
                   BildbereichSpalten = (int)(BildbereichGr.Width / Z_d_Ausgabe);
                   BildbereichZeilen = (int)(BildbereichGr.Height/ Z_d_Ausgabe);
                  }
               else
                  {
                   if (ZPGr_Ausgabe > 0)
                      {
                       BildbereichSpalten = BildbereichGr.Width / ZPGr_Ausgabe;
                       BildbereichZeilen = BildbereichGr.Height / ZPGr_Ausgabe;
                      }
                   else
                      {
                       BildbereichSpalten = BildbereichGr.Width * -ZPGr_Ausgabe;
                       BildbereichZeilen = BildbereichGr.Height * -ZPGr_Ausgabe;
                      }
                  }
               // Column and row counts are taken again from the window start to the end of the
               // box, capped by what fits.
               SpaltenAnz = CLife3D_AUSGABE.LbS - VarGr + 1;
               ZeilenAnz = CLife3D_AUSGABE.LbZ - ZproZIndex + 1;
               if (SpaltenAnz > BildbereichSpalten)
                   SpaltenAnz = BildbereichSpalten;
               if (ZeilenAnz > BildbereichZeilen)
                   ZeilenAnz = BildbereichZeilen;
              }
           else
               Bitmapberechnung = false;
           Point VersatzW = Point.Empty;
           Point VersatzH = Point.Empty;
           // Shrinking offset = width - width / factor. Example: width 400 and factor 1.25 give
           // 400 - 320 = 80. VersatzW uses the remaining layers; VersatzH uses the full depth LbE
           // - EbE.
           VersatzW.X = (int)(ImageRect.Width - ImageRect.Width / Ebenenfaktor.X);
           VersatzW.Y = (int)(ImageRect.Height - ImageRect.Height / Ebenenfaktor.Y);
           VersatzH.X = (int)(ImageRect.Width - ImageRect.Width / Raumfaktor.X);
           VersatzH.Y = (int)(ImageRect.Height - ImageRect.Height / Raumfaktor.Y);
           // Mode 5 shifts by half the difference of both offsets; modes above 5 shift by
           // VersatzW. In both, the size is reduced by VersatzW + VersatzZ unless the cell size
           // was already shrunk.
           if (CL3DGlobals.Ebenen_Darstellung >= 5)
              {
               Point VersatzZ = Point.Empty;
               VersatzZ.X = (VersatzH.X - VersatzW.X) / 2;
               VersatzZ.Y = (VersatzH.Y - VersatzW.Y) / 2;
               if (CL3DGlobals.Ebenen_Darstellung == 5)
                  {
                   ImageRect.X += VersatzZ.X;
                   ImageRect.Y += VersatzZ.Y;
                   if (Bitmapberechnung == false)
                     {
                      ImageRect.Width -= (VersatzW.X + VersatzZ.X);
                      ImageRect.Height -= (VersatzW.Y + VersatzZ.Y);
                     }
                  }
               else
                  {
                   if (Bitmapberechnung == true)
                    {
                      ImageRect.X += VersatzW.X;
                      ImageRect.Y += VersatzW.Y;
                    }
                   else
                     {
                      ImageRect.X += VersatzW.X;
                      ImageRect.Y += VersatzW.Y;
                      ImageRect.Width -= (VersatzW.X + VersatzZ.X);
                      ImageRect.Height -= (VersatzW.Y + VersatzZ.Y);
                     }
                  }
              }
           else
              {
               // Modes 3 and 4 keep the rectangle centred: shift by half of VersatzW and reduce
               // the size by all of it.
               ImageRect.X += VersatzW.X / 2;
               ImageRect.Y += VersatzW.Y / 2;
               if (Bitmapberechnung == false)
                  {
                   ImageRect.Width -= VersatzW.X;
                   ImageRect.Height -= VersatzW.Y;
                  }
              }
          }
        return;
      }

    /// <summary>
    /// Draws one row of the current layer when the size is not fractional, then moves the indices
    /// and ZellenKoord on to the next row. Leading empty rows are skipped first; if no row with
    /// cells remains, ZeilenAnz ends at zero or below and nothing is drawn. In contour mode, only
    /// outline cells are drawn.
    /// </summary>
    private void ZeilenAusg_Einfach()
      {
       Color Zellenfarbe;
       short Bmwert = 0;
       int Spaltenloesch;
       int Nachbarn = 0;
       bool allg_Konturen = CL3DGlobals.nur_Konturen;
       int MaxSpalt = -1;
       int MinSpalt = -1;

       // Skip rows whose ZproZ count is zero. With a size of -k, one pixel row stands for k matrix
       // rows, so k rows are passed but y moves by one pixel.
       while (CLife3D_AUSGABE.ZproZ[EbenenIndex, ZproZIndex] == 0 && ZeilenAnz > 0)
          {
           if (ZPGr_Ausgabe < 0)
              {
               ZproZIndex -= ZPGr_Ausgabe;
               ZeilenAnz += ZPGr_Ausgabe;
               ZellenKoord.Y += 1;
               MatrixXIndex += CLife3D_AUSGABE.MatrixSpalten * -ZPGr_Ausgabe;
              }
           else
              {
               ZproZIndex += 1;
               ZeilenAnz -= 1;
               ZellenKoord.Y += ZPGr_Ausgabe;
               MatrixXIndex += CLife3D_AUSGABE.MatrixSpalten;
              }
          }

       // Outlines are not used for AktGen or GenNull.
       if (CL3DGlobals.AktGen || CL3DGlobals.GenNull)
           allg_Konturen = false;

       int LaufzvarZeile;

       // Once per layer, record the countdown values of the first and last rows with cells.
       // Example: ZeilenAnz 10 with cells only in the 3rd and 7th rows gives EbZ_Ausgabe 8 and
       // LbZ_Ausgabe 4.
       if (allg_Konturen && Ebenen_Init)
          {
           LaufzvarZeile = ZproZIndex;
           EbZ_Ausgabe = LbZ_Ausgabe = 0;
           for (int i = ZeilenAnz; i > 0; )
              {
               if (CLife3D_AUSGABE.ZproZ[EbenenIndex, LaufzvarZeile] != 0)
                  {
                   if (EbZ_Ausgabe == 0)
                       EbZ_Ausgabe = i;
                   LbZ_Ausgabe = i;
                  }
               if (ZPGr_Ausgabe < 0)
                  {
                   LaufzvarZeile -= ZPGr_Ausgabe;
                   i += ZPGr_Ausgabe;
                  }
               else
                  {
                   LaufzvarZeile++;
                   i--;
                  }
              }
           Ebenen_Init = false;
          }

       // Inner layers also need this row's first and last live columns, stored as the values the
       // Spaltenloesch countdown will have at those columns.
       if (allg_Konturen && EbenenIndex != CLife3D_AUSGABE.LbE
                         && EbenenIndex != CLife3D_AUSGABE.EbE)
          {
           int BzgIndex = MatrixXIndex;
           for (int i = SpaltenAnz; i > 0; )
              {
               Bmwert = CLife3D_AUSGABE.MatrixX[EbenenIndex, BzgIndex];
               if ((Bmwert & 128) != 0)
                  {
                   if (MinSpalt < 0)
                       MinSpalt = i;
                   MaxSpalt = i;
                  }
               if (ZPGr_Ausgabe < 0)
                  {
                   i += ZPGr_Ausgabe;
                   BzgIndex -= ZPGr_Ausgabe;
                  }
               else
                  {
                   i--;
                   BzgIndex++;
                  }
              }
          }
       Spaltenloesch = SpaltenAnz;
       Point AktZellenKoord = ZellenKoord;
       if (ZeilenAnz > 0)
          {
           while (Spaltenloesch > 0)
              {
               Bmwert = CLife3D_AUSGABE.MatrixX[EbenenIndex, MatrixXIndex];
               // Bit 128 marks a live cell. In contour mode, a cell is drawn only on the top or
               // bottom layer, at the row's first or last live column, or in the first or last
               // occupied row.
               if ((Bmwert & 128) != 0)
                  {
                   if (!allg_Konturen || (allg_Konturen
                        && (EbenenIndex == CLife3D_AUSGABE.LbE || EbenenIndex == CLife3D_AUSGABE.EbE
                             || Spaltenloesch == MaxSpalt || Spaltenloesch == MinSpalt
                             || ZeilenAnz == LbZ_Ausgabe || ZeilenAnz == EbZ_Ausgabe)))
                     {
                       // Above 2 pixels per cell, modes 203 and 204 pass a neighbour mask: 1
                       // below-left, 2 below, 4 below-right, 8 right.
                       if (Z_d_Ausgabe > 2)
                          {
                          if (CL3DGlobals.Grafikmodus == 204 || CL3DGlobals.Grafikmodus == 203)
                             {
                                Nachbarn = 0;
                                if ((CLife3D_AUSGABE.MatrixX[EbenenIndex, MatrixXIndex + CLife3D_AUSGABE.MatrixSpalten - 1]
                                      & 128) != 0)
                                     Nachbarn |= 1;
                                if ((CLife3D_AUSGABE.MatrixX[EbenenIndex, MatrixXIndex + CLife3D_AUSGABE.MatrixSpalten]
                                      & 128) != 0)
                                     Nachbarn |= 2;
                                if ((CLife3D_AUSGABE.MatrixX[EbenenIndex, MatrixXIndex + CLife3D_AUSGABE.MatrixSpalten + 1]
                                      & 128) != 0)
                                     Nachbarn |= 4;
                                if ((CLife3D_AUSGABE.MatrixX[EbenenIndex, MatrixXIndex + 1]
                                      & 128) != 0)
                                     Nachbarn |= 8;
                             }
                          }
                       // Zellenfarbe gives the colour for the stored value and also overwrites
                       // Bmwert.
                       CLife3D_AUSGABE.Zellenfarbe(Bmwert, out Zellenfarbe, out Bmwert);
                       CLife3D_AUSGABE.Zellenausgabe(CL3DGlobals.Zellenausgabemodus, GDIAusgabe, EbenenBitmap, Nachbarn,
                                AktZellenKoord, true, Zellenfarbe, false);
                     }
                  }
               if (ZPGr_Ausgabe < 0)
                  {
                   AktZellenKoord.X += 1;
                   Spaltenloesch += ZPGr_Ausgabe;
                   MatrixXIndex -= ZPGr_Ausgabe;
                  }
               else
                  {
                   AktZellenKoord.X += ZPGr_Ausgabe;
                   Spaltenloesch--;
                   MatrixXIndex++;
                  }
              }
           }
       // Move to the start of the next row. With a positive size, MatrixXIndex has moved
       // SpaltenAnz cells, so adding MatrixSpalten - SpaltenAnz lands on the same column one row
       // down. With -k the loop overshoots: for k 3 and SpaltenAnz 7 it moves 9 cells and leaves
       // Spaltenloesch at -2, and 9 - 2 + 3 * MatrixSpalten - 7 lands exactly 3 rows down.
       if (ZeilenAnz > 0)
          {
           if (ZPGr_Ausgabe < 0)
             {
              ZeilenAnz += ZPGr_Ausgabe;
              ZproZIndex -= ZPGr_Ausgabe;
              ZellenKoord.Y += 1;
              MatrixXIndex += Spaltenloesch;
              MatrixXIndex += -ZPGr_Ausgabe * CLife3D_AUSGABE.MatrixSpalten - SpaltenAnz;
             }
           else
              {
               ZeilenAnz--;
               ZproZIndex++;
               ZellenKoord.Y += ZPGr_Ausgabe;
               MatrixXIndex += CLife3D_AUSGABE.MatrixSpalten - SpaltenAnz;
              }
          }
      }

    /// <summary>
    /// Draws one row for fractional cell sizes. A parallel pass builds each column's merged value,
    /// colour and neighbour mask and may blend it with earlier layers; a sequential pass then draws
    /// the live columns. Unlike ZeilenAusg_Einfach, empty rows are not skipped.
    /// </summary>
    private void ZeilenAusg_Dezimal(int Farbmischung)
       {
        Color PunktFarbe;
        short Bmwert = 0;
        int SpAnz, Spaltenloesch;
        int VarSpalt = 0;
        bool allg_Konturen = CL3DGlobals.nur_Konturen;
        int MaxSpalt = -1;
        int MinSpalt = -1;

        Point AktZellenKoord = Point.Empty;
        AktZellenKoord.X = ZellenKoord.X;
        // The y position is computed from the count of drawn rows rather than added up, so
        // fractional sizes do not drift. Example: Z_d 1.5 at Zeilen 3 gives ZellenKoord.Y + 4.
        if (ZPGr_Ausgabe > 4)
            AktZellenKoord.Y = ZellenKoord.Y + Zeilen * ZPGr_Ausgabe;
        else
            AktZellenKoord.Y = ZellenKoord.Y + (int)(Zeilen * Z_d_Ausgabe);

        SpAnz = Spaltenloesch = SpaltenAnz;
        // With -k, each drawn column covers k matrix cells, so the column count is SpaltenAnz / k
        // rounded up and SpAnz ends at the negative overshoot. Example: SpaltenAnz 7 and k 3 give
        // 3 columns and SpAnz -2.
        if (ZPGr_Ausgabe < 0)
          {
           Spaltenloesch = 0;
           while (SpAnz > 0)
              {
               SpAnz += ZPGr_Ausgabe;
               Spaltenloesch++;
              }
          }
        short[] ZeilenInhalt = new short[Spaltenloesch];
        Color[] ZeilenFarben = new Color[Spaltenloesch];
        int[] ZeilenNachbarn = new int[Spaltenloesch];
        // Each iteration writes only slot i of the three arrays, and its blending position differs
        // for every i, so no two iterations write the same element.
        Parallel.For(0, Spaltenloesch, i =>
        {
            ZeilenInhalt[i] = Fiktives_Matrixfeld(EbenenIndex, MatrixXIndex, i, Farbmischung,
                   out ZeilenFarben[i], out ZeilenNachbarn[i],
                                                 ZeilenAnz, CLife3D_AUSGABE.MatrixSpalten);
            // Modes 1 and 3 draw each layer without blending; the other modes blend with the cells
            // that earlier layers left at the same position.
            if (CL3DGlobals.Ebenen_Darstellung != 1 && CL3DGlobals.Ebenen_Darstellung != 3)
                Fiktives_Ebenenfeld(i, Farbmischung, ref ZeilenInhalt[i],
                    ref ZeilenFarben[i], ref Ebenen_Zellenindizes, ref Ebenen_Zellenfarben);
        });
        if (CL3DGlobals.AktGen || CL3DGlobals.GenNull)
            allg_Konturen = false;

        int LaufzvarZeile;

        // Outline rows are found once per layer, as in ZeilenAusg_Einfach.
        if (allg_Konturen && Ebenen_Init)
           {
            LaufzvarZeile = ZproZIndex;
            EbZ_Ausgabe = LbZ_Ausgabe = 0;
            for (int i = ZeilenAnz; i > 0; )
               {
                if (CLife3D_AUSGABE.ZproZ[EbenenIndex, LaufzvarZeile] != 0)
                   {
                    if (EbZ_Ausgabe == 0)
                        EbZ_Ausgabe = i;
                    LbZ_Ausgabe = i;
                   }
                if (ZPGr_Ausgabe < 0)
                   {
                    i += ZPGr_Ausgabe;
                    LaufzvarZeile -= ZPGr_Ausgabe;
                   }
                else
                   {
                    i--;
                    LaufzvarZeile++;
                   }
               }
            Ebenen_Init = false;
           }

        // Here MinSpalt and MaxSpalt are column positions i counted from 0, matching the draw loop
        // below.
        if (allg_Konturen && EbenenIndex != CLife3D_AUSGABE.LbE
                          && EbenenIndex != CLife3D_AUSGABE.EbE)
           {
            int BzgIndex = MatrixXIndex;
            for (int i = 0; i < Spaltenloesch; i++)
               {
                Bmwert = CLife3D_AUSGABE.MatrixX[EbenenIndex, BzgIndex];
                if ((Bmwert & 128) != 0)
                   {
                    if (MinSpalt < 0)
                        MinSpalt = i;
                    MaxSpalt = i;
                   }
                if (ZPGr_Ausgabe < 0)
                    BzgIndex -= ZPGr_Ausgabe;
                else
                    BzgIndex++;
               }
           }
        for (int i = 0; i < Spaltenloesch; i++)
           {
            if ((ZeilenInhalt[i] & 128) != 0)
             {
              if (!allg_Konturen || (allg_Konturen
                     && (EbenenIndex == CLife3D_AUSGABE.LbE
                                || EbenenIndex == CLife3D_AUSGABE.EbE ||
                              i == MaxSpalt || i == MinSpalt || ZeilenAnz == LbZ_Ausgabe
                                || ZeilenAnz == EbZ_Ausgabe)))
                {
                 // Colour mode 1 uses the mixed colour from the merge; other modes map the merged
                 // index through Zellenfarbe.
                 if (Farbmischung == 1)
                    CLife3D_AUSGABE.Zellenausgabe(CL3DGlobals.Zellenausgabemodus, GDIAusgabe, EbenenBitmap,
                        ZeilenNachbarn[i], AktZellenKoord, true, ZeilenFarben[i], false);
                 else
                   {
                    CLife3D_AUSGABE.Zellenfarbe(ZeilenInhalt[i], out PunktFarbe, out Bmwert);
                    CLife3D_AUSGABE.Zellenausgabe(CL3DGlobals.Zellenausgabemodus, GDIAusgabe, EbenenBitmap,
                        ZeilenNachbarn[i], AktZellenKoord, true, PunktFarbe, false);
                   }
                }
             }
            if (ZPGr_Ausgabe < 0)
               {
                VarSpalt -= ZPGr_Ausgabe;
                MatrixXIndex -= ZPGr_Ausgabe;
               }
            else
               {
                VarSpalt++;
                MatrixXIndex++;
               }
            // For fractional sizes, x is again computed from the number of matrix columns passed,
            // VarSpalt, to avoid drift.
            if (ZPGr_Ausgabe > 4)
                AktZellenKoord.X += ZPGr_Ausgabe;
            else
                AktZellenKoord.X = ZellenKoord.X + (int)(VarSpalt * Z_d_Ausgabe);
           }
        // Advance to the next row as in ZeilenAusg_Einfach. SpAnz holds the overshoot correction
        // for -k, and Zeilen counts the matrix rows drawn.
        if (ZeilenAnz > 0)
         {
          if (ZPGr_Ausgabe < 0)
             {
              ZeilenAnz += ZPGr_Ausgabe;
              Zeilen -= ZPGr_Ausgabe;
              ZproZIndex -= ZPGr_Ausgabe;
              MatrixXIndex += SpAnz;
              MatrixXIndex += -ZPGr_Ausgabe * CLife3D_AUSGABE.MatrixSpalten - SpaltenAnz;
             }
          else
             {
              ZeilenAnz--;
              Zeilen++;
              ZproZIndex++;
              MatrixXIndex += CLife3D_AUSGABE.MatrixSpalten - SpaltenAnz;
             }
         }
       }

    /// <summary>
    /// Builds one drawn cell from the matrix cell at Basisindex plus column offset LV_MatrixXIndex
    /// (times k for a size of -k) and, for smaller sizes, from nearby cells. It returns the average
    /// colour index in bits 8 to 15 with bit 128 set, or 0 when the result is dead. Farbmittelwert
    /// gets the summed colours when wahrer_Farbwert is not 0, and Nachbarn gets the neighbour mask.
    /// </summary>
    public short Fiktives_Matrixfeld(int EbenenIndex, int Basisindex, int LV_MatrixXIndex, int wahrer_Farbwert,
                 out Color Farbmittelwert, out int Nachbarn, int ZeilenAnz, int MatrixSpalten)
        {
         int mus = 0;
         int BMzahl = 0;
         int Rot = 0;
         int Anzahl = 0;
         Color Rotstufung = Color.Black;
         Color FFarbe;
         Color Farbrest = Color.Black;
         float HZ_0_Ausgabe = Z_d_Ausgabe;
         bool Hauptzelle = false;
         int Spaltenzahl = 0;
         int PunktX = 0;
         int Gruppenzahl = 0;
         int Suchgruppe = 0;
         int Suchsumme = 0;
         int Zellengr = 0;
         short BGlied = 0;
         Farbmittelwert = Rotstufung;
         Nachbarn = 0;
         try
          {
            int Verschiebung = Basisindex;
            if (ZPGr_Ausgabe < 0)
               Verschiebung -= ZPGr_Ausgabe * LV_MatrixXIndex;
            else
               Verschiebung += LV_MatrixXIndex;

            // Same neighbour mask as in ZeilenAusg_Einfach.
            if ((HZ_0_Ausgabe > 2))
              {
               if (CL3DGlobals.Grafikmodus == 204 || CL3DGlobals.Grafikmodus == 203)
                  {
                   if ((CLife3D_AUSGABE.MatrixX[EbenenIndex, Verschiebung + CLife3D_AUSGABE.MatrixSpalten - 1]
                          & 128) != 0)
                        Nachbarn |= 1;
                   if ((CLife3D_AUSGABE.MatrixX[EbenenIndex, Verschiebung + CLife3D_AUSGABE.MatrixSpalten]
                          & 128) != 0)
                        Nachbarn |= 2;
                   if ((CLife3D_AUSGABE.MatrixX[EbenenIndex, Verschiebung + CLife3D_AUSGABE.MatrixSpalten + 1]
                          & 128) != 0)
                        Nachbarn |= 4;
                   if ((CLife3D_AUSGABE.MatrixX[EbenenIndex, Verschiebung + 1]
                          & 128) != 0)
                        Nachbarn |= 8;
                  }
               }
            BGlied = CLife3D_AUSGABE.MatrixX[EbenenIndex, Verschiebung];

            // A live own cell starts the sum and counts as the main cell.
            if ((BGlied & 128) != 0)
              {
               Hauptzelle = true;
               Spaltenzahl += 1;
               mus = BGlied & 0xff00;
               mus = mus >> 8;
               if (wahrer_Farbwert != 0) CLife3D_AUSGABE.Zellenfarbe(BGlied, out Rotstufung, out BGlied);
              }
            // Below 4 pixels per cell, the right, lower and lower-right neighbours are added. Rows
            // below are read only when more than one row remains, and the lower-right colour is
            // mixed in only when wahrer_Farbwert is 1.
            if (HZ_0_Ausgabe < 4)
              {
                BGlied = CLife3D_AUSGABE.MatrixX[EbenenIndex, Verschiebung + 1];
                if ((BGlied & 128) != 0)
                  {
                   BMzahl += 1;
                   Rot += (BGlied & 0xff00) >> 8;
                   if (wahrer_Farbwert != 0)
                     {
                      CLife3D_AUSGABE.Zellenfarbe(BGlied, out FFarbe, out BGlied);
                      Farbrest = FFarbe;
                     }
                  }
                if (ZeilenAnz > 1)
                  {
                   BGlied = CLife3D_AUSGABE.MatrixX[EbenenIndex,
                        Verschiebung + MatrixSpalten];
                   if ((BGlied & 128) != 0)
                     {
                      BMzahl += 1;
                      Rot += (BGlied & 0xff00) >> 8;
                      if (wahrer_Farbwert != 0)
                        {
                         CLife3D_AUSGABE.Zellenfarbe(BGlied, out FFarbe, out BGlied);
                         if (BMzahl > 1)
                             Farbrest = CL3DGlobals.Color3DLIFE.CL3DProcs.Color_Add(Farbrest, FFarbe);
                         else
                             Farbrest = FFarbe;
                        }
                     }
                      BGlied = CLife3D_AUSGABE.MatrixX[EbenenIndex,
                            Verschiebung + MatrixSpalten + 1];
                      if ((BGlied & 128) != 0)
                        {
                         BMzahl += 1;
                         Rot += (BGlied & 0xff00) >> 8;
                         if (wahrer_Farbwert != 0)
                           {
                            CLife3D_AUSGABE.Zellenfarbe(BGlied, out FFarbe, out BGlied);
                            if (wahrer_Farbwert == 1)
                              {
                               if (BMzahl > 1)
                                    Farbrest = CL3DGlobals.Color3DLIFE.CL3DProcs.Color_Add(Farbrest, FFarbe);
                               else
                                    Farbrest = FFarbe;
                              }
                           }
                        }
                  }
              }
            // The neighbours count as one extra sample with their average index, unless none was
            // live or the size is a whole number.
            if (BMzahl == 0 || (HZ_0_Ausgabe % 1) == 0)
              {
               Farbmittelwert = Rotstufung;
              }
            else
              {
               Spaltenzahl += 1;
               mus = mus + Rot / BMzahl;
               if (wahrer_Farbwert != 0)
                 {
                  if (Hauptzelle == true)
                      Farbmittelwert = CL3DGlobals.Color3DLIFE.CL3DProcs.Color_Add(Rotstufung, Farbrest);
                  else
                      Farbmittelwert = Farbrest;
                 }
              }
            // Above 0.5 pixels per cell, only the main cell decides whether the result is live.
            // Example: Z_d 1.5, own index 10, with right 20 and lower 30 live: mus = 10 + 50 / 2 =
            // 35, and averaging over 2 samples gives 17, returned as (17 << 8) | 128. High bytes
            // of 128 or more make the short negative, but masking with 0xff00 reads the byte back.
            if (HZ_0_Ausgabe > 0.5)
              {
               if (Hauptzelle == true)
                 {
                  mus = mus / Spaltenzahl;
                  mus = mus << 8;
                  mus |= 128;
                 }
               else
                    mus = 0;
               return (short)mus;
              }
            else if (HZ_0_Ausgabe >= 0.5)
              {
               // At exactly 0.5, any live sample makes the result live.
               if (Spaltenzahl > 0)
                 {
                  mus = mus / Spaltenzahl;
                  mus = mus << 8;
                  mus |= 128;
                 }
               else
                    mus = 0;
               return (short)mus;
              }
            // Below 0.5, up to eight more sample groups are read. The first has Suchgruppe 2 and 5
            // reads, and each group adds one to the column offset and two reads. Each read takes
            // the cell Suchgruppe columns right and PunktX rows down. PunktX moves down while it
            // is below Gruppenzahl; after that Gruppenzahl shrinks and the row stays the same.
            // Reading stops once Suchsumme, which starts at the rows left, reaches 0.
            Suchgruppe = 2;
            Zellengr = 5;
            for (int Spalte = 7; Spalte >= 0; Spalte--)
               {
                Gruppenzahl = Suchgruppe;
                PunktX = 0;
                BMzahl = Rot = 0;
                Farbrest = Color.Black;
                Suchsumme = ZeilenAnz;
                for (Anzahl = 0; Anzahl < Zellengr; Anzahl++)
                  {
                   BGlied = CLife3D_AUSGABE.MatrixX[EbenenIndex,
                        Verschiebung + Suchgruppe + PunktX * MatrixSpalten];
                   if ((BGlied & 128) != 0)
                     {
                      BMzahl += 1;
                      Rot += (BGlied & 0xff00) >> 8;
                      if (wahrer_Farbwert != 0)
                        {
                         CLife3D_AUSGABE.Zellenfarbe(BGlied, out FFarbe, out BGlied);
                         if (BMzahl > 1)
                              Farbrest = CL3DGlobals.Color3DLIFE.CL3DProcs.Color_Add(Farbrest, FFarbe);
                         else
                              Farbrest = FFarbe;
                        }
                     }
                   if (PunktX < Gruppenzahl)
                     {
                      PunktX++;
                      Suchsumme--;
                     }
                   else
                         Gruppenzahl--;
                   if (Suchsumme <= 0)
                       break;
                  }
                // Each group with live cells adds its average index as one sample.
                if (BMzahl > 0)
                  {
                   Spaltenzahl += 1;
                   mus += Rot / BMzahl;
                   if (wahrer_Farbwert != 0) Farbmittelwert = CL3DGlobals.Color3DLIFE.CL3DProcs.Color_Add(Farbmittelwert,
                                                                                      Farbrest);
                  }
                // The loop stops at the first Z_D_DEZI threshold, checked from index 7 downward,
                // that the size reaches, and then averages the samples.
                if (HZ_0_Ausgabe >= CL3DGlobals.Z_D_DEZI[Spalte])
                  {
                   if (Spaltenzahl > 0)
                     {
                      mus = mus / Spaltenzahl;
                      mus = mus << 8;
                      mus |= 128;
                     }
                   else
                         mus = 0;
                   break;
                  }
                Suchgruppe++;
                Zellengr += 2;
               }
            return (short)mus;
          }
         catch (Exception Ausnahme)
          {
            // On an exception, such as an index outside the matrix, the error is logged and the
            // partial sum is returned.
            BGlobals.BPrj.Ausnahmeprotokollierung(Ausnahme, true);
            return (short)mus;
          }

        }

    /// <summary>
    /// Blends one drawn cell with the value that earlier layers of this pass left at the same
    /// matrix position in Ebenen_Zellenindizes and Ebenen_Zellenfarben, and stores the result there
    /// for later layers.
    /// </summary>
    private void Fiktives_Ebenenfeld(int LV_MatrixXIndex, int wahrer_Farbwert, ref short FarbIndex,
                     ref Color Farbmittelwert, ref short[] Ebenen_Zellenindizes,
                            ref Color[] Ebenen_Zellenfarben)
       {
        // The position starts from CLife3D_AUSGABE.MatrixXIndex plus the column offset, times k
        // for a size of -k.
        int ZellenIndex = CLife3D_AUSGABE.MatrixXIndex;
        if (ZPGr_Ausgabe < 0)
           ZellenIndex -= ZPGr_Ausgabe * LV_MatrixXIndex;
        else
           ZellenIndex += LV_MatrixXIndex;
        try
          {
           // Both live: the colour indices are averaged and written back; for example, a stored 20
           // and a current 40 give 30. The colours are summed when wahrer_Farbwert is set. If only
           // the stored cell is live, FarbIndex stays dead and the store is unchanged.
           if ((Ebenen_Zellenindizes[ZellenIndex] & 128) != 0)
             {
              if ((FarbIndex & 128) != 0)
                 {
                  int ZellenFarbe = FarbIndex & 0xff00;
                  ZellenFarbe = ZellenFarbe >> 8;
                  int NeueFarbe = Ebenen_Zellenindizes[ZellenIndex] & 0xff00;
                  NeueFarbe = NeueFarbe >> 8;
                  ZellenFarbe = (ZellenFarbe + NeueFarbe) / 2;
                  ZellenFarbe = ZellenFarbe << 8;
                  FarbIndex = (short)ZellenFarbe;
                  FarbIndex |= 128;
                  Ebenen_Zellenindizes[ZellenIndex] = FarbIndex;
                  if (wahrer_Farbwert != 0)
                      Farbmittelwert = CL3DGlobals.Color3DLIFE.CL3DProcs.Color_Add(Farbmittelwert,
                                                       Ebenen_Zellenfarben[ZellenIndex]);
                  Ebenen_Zellenfarben[ZellenIndex] = Farbmittelwert;
                 }
             }
           else
             {
              // Position empty so far: a live current cell is stored as it is, and a dead one
              // leaves the position empty.
              if ((FarbIndex & 128) != 0)
                {
                 Ebenen_Zellenindizes[ZellenIndex] = FarbIndex;
                 Ebenen_Zellenfarben[ZellenIndex] = Farbmittelwert;
                }
             }
          }
         catch (Exception Ausnahme)
          {
           BGlobals.BPrj.Ausnahmeprotokollierung(Ausnahme, true);
          }

        }

   }
}
