/*
 * Resizes and re-centers the cell matrix of the 3D component so that live cells keep a margin and
 * the window view stays inside it. Speicherverwaltung first finds a stable window size in cells
 * with FensterGroesse, letting ZellenDm adjust Zellen_d when ZPGrvar is set. GrKontr then works
 * out new matrix sizes and shift amounts, and Speicheranf allocates the new arrays. Last, the
 * occupied block of MatrixX, ZproZ and ZproS is copied, shifted, into the new arrays. All matrix
 * state is read and written through CLife3D_SPVW, so that field must be set before
 * Speicherverwaltung is called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using zenraTra;

namespace CL3D
{
    /// <summary>
    /// Klasse für die Speicher- und Matrixverwaltung des 3D-Projektes
    /// </summary>
    [CLSCompliant(true)]
    public class SPVW: RECHNEN
    {
        private zenraTra.BASIS_GLOBALS BGlobals;
        private CLIFE3D_GLOBALS CL3DGlobals;

        /// <summary>
        /// Instanz der 3D-Projekt-Hauptklasse CLIFE3D
        /// </summary>
        public CLIFE3D CLife3D_SPVW;
        
        
        /// <summary>
        /// für In-Place-Umschaufelung
        /// MatrixX kann je nach Bedarf mit Neuanforderung gewechselt werden
        /// bei einer normalen Wagenradmatrix
        /// </summary>
        private short[,] MatrixY;


    //==================================================================
    //==================================================================
    //==================================================================

        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="BasisGlobals">Verweis auf die BGlobals Komponente</param>
        /// <param name="CLife3DGlobals">Verweis auf die CL3DGlobals Komponente</param>
        public SPVW(zenraTra.BASIS_GLOBALS BasisGlobals, CLIFE3D_GLOBALS CLife3DGlobals):base(BasisGlobals, CLife3DGlobals)
        { 
            BGlobals = BasisGlobals;
            CL3DGlobals = CLife3DGlobals;
        }
        
        
    //==================================================================
    //==================================================================
    //==================================================================

		/// <summary>
		/// Diese Methode passt die Größe der Matrix(en) dem Bedarf an, und versetzt das Wagenrad
		/// so, dass bei Matrix in der Bildmitte, Wagenradhaft immernoch alle drei orthographischen
		/// Ansichten gleichwertig sind.
		/// </summary>
		public void Speicherverwaltung()
		{
			// GrKontr fills these six shifts. Only VerschiebVn, VerschiebO and VerschiebL move
			// cell content; the back, bottom and right values only change how far the matrix
			// reaches on the far side.
			int VerschiebVn = 0;
			int VerschiebHn = 0;
			int VerschiebO = 0;
			int VerschiebL = 0;
			int VerschiebU = 0;
			int VerschiebR = 0;

			//Variablendeklarationen
			Point FensterGrAlt = Point.Empty;
			Point BelSpGr = Point.Empty;
		//==================================================================	
			
			int EbV = CLife3D_SPVW.MatrixEbenen;
			// These hold the sizes from before the call. The early return compares against them, a
			// failed allocation restores them, and the copy loops use them as the old strides.
			int ZeiV = CLife3D_SPVW.MatrixZeilen;
			int SpalV = CLife3D_SPVW.MatrixSpalten;
			int EbFZ, ZeiFZ, SpalFZ, EbLZ, ZeiLZ, SpalLZ;
			float Zellen_d_Alt;
			int EbAlt, EbNeu, PosAlt, PosNeu;
			int[,] Hpuffer, Hpuffer2;
			
			//=========================================
			//Sicherungen wegen evtl. nötiger Änderungen
			try
			{
				if(CL3DGlobals.HzGenNull)
				{
					CLife3D_SPVW.CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, 16);
				}
				
                CLife3D_SPVW.Error = false;
				FensterGrAlt.X = CL3DGlobals.FensterGr.X;
				FensterGrAlt.Y = CL3DGlobals.FensterGr.Y;
				
				// ZellenDm can change Zellen_d, which changes the window size in cells, which in
				// turn changes the free margin ZellenDm judges by. The loop therefore repeats
				// until a pass leaves Zellen_d unchanged.
				do
				{
					Zellen_d_Alt = CL3DGlobals.Zellen_d;
					FensterGroesse(ref CL3DGlobals.FensterGr, ref BelSpGr);
					if(!CL3DGlobals.HzGenNull && CL3DGlobals.ZPGrvar)
					{
						ZellenDm(CL3DGlobals.FensterGr, BelSpGr);
					}
				}while(Zellen_d_Alt != CL3DGlobals.Zellen_d);

				// After the loop, FensterGrAlt is non-zero only along an axis whose window size changed;
				// GrKontr uses this to force a reframe.
				if(FensterGrAlt.X == CL3DGlobals.FensterGr.X)
					FensterGrAlt.X = 0;
				if(FensterGrAlt.Y == CL3DGlobals.FensterGr.Y)
					FensterGrAlt.Y = 0;

				GrKontr(ref CLife3D_SPVW.FZGrNeu, ref VerschiebVn, ref VerschiebHn, ref VerschiebO, ref VerschiebL, ref VerschiebU, ref VerschiebR, CL3DGlobals.FensterGr, FensterGrAlt, BelSpGr);
			}
			catch(Exception exc)
			{
				CLife3D_SPVW.Error = true;
				BGlobals.BPrj.Ausnahmeprotokollierung(exc, true);
				return;
			}
			// The trailing shifts are not checked because they act only through the sizes compared
			// here. If nothing moves and no fresh start is pending, the old arrays stay as they
			// are.
			if(CLife3D_SPVW.MatrixEbenen == EbV && CLife3D_SPVW.MatrixZeilen == ZeiV && CLife3D_SPVW.MatrixSpalten == SpalV && VerschiebVn == 0
				&& VerschiebO == 0 && VerschiebL == 0 && !CL3DGlobals.HzGenNull)
				return;

			try
			{
				//=========================================
		        //war EbeB
				EbFZ = CLife3D_SPVW.EbE;
				ZeiFZ = CLife3D_SPVW.EbZ;
				SpalFZ = CLife3D_SPVW.EbS;
				
				//war LbeB
				EbLZ = CLife3D_SPVW.LbE;
				ZeiLZ = CLife3D_SPVW.LbZ;
				SpalLZ = CLife3D_SPVW.LbS;
				
				// Speicheranf writes the new ZproZ and ZproS straight onto the instance. The old
				// arrays are kept here both as copy sources and so they can be put back if
				// allocation fails.
				Hpuffer = CLife3D_SPVW.ZproZ;
				Hpuffer2 = CLife3D_SPVW.ZproS;
				
				// After a first failure, a full garbage collection frees memory, and the
				// allocation is tried once more without logging, so a failure that recovers is not
				// recorded.
				Speicheranf(true);
				if(CLife3D_SPVW.Error)
				{
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
					Speicheranf(false);
				}
				if(CLife3D_SPVW.Error)
				{
					// GrKontr already set the new sizes: the old matrix keeps its sizes and counts.
					CLife3D_SPVW.MatrixEbenen = EbV;
					CLife3D_SPVW.MatrixZeilen = ZeiV;
					CLife3D_SPVW.MatrixSpalten = SpalV;
					CLife3D_SPVW.ZproZ = Hpuffer;
					CLife3D_SPVW.ZproS = Hpuffer2;
					return;
				}

				//=========================================
				//MatrixX und andere Arrays Umkopieren, falls evtl. noch Bereiche im alten Array sichtbar sind
				if(CL3DGlobals.ZellenAnz != 0)
				{
					// The occupied bounds and the shown layer move by the front, left and top
					// shifts. This makes the bounds name the cells' positions in the new arrays.
					CLife3D_SPVW.EbE += VerschiebVn;
					CLife3D_SPVW.LbE += VerschiebVn;
					// the shown layer moves with its cells
					CLife3D_SPVW.AusgabeEbene += VerschiebVn;
					CLife3D_SPVW.EbS += VerschiebL;
					CLife3D_SPVW.LbS += VerschiebL;
					
					CLife3D_SPVW.EbZ += VerschiebO;	// Obenversch
					CLife3D_SPVW.LbZ += VerschiebO;

					// Bounds are kept within 1 and size-2, so index 0 and the last index in each
					// direction are never occupied.
					if(CLife3D_SPVW.EbE < 1)
						CLife3D_SPVW.EbE = 1;

					if(CLife3D_SPVW.AusgabeEbene < 1)
						CLife3D_SPVW.AusgabeEbene = 1;

					if(CLife3D_SPVW.EbS < 1)
						CLife3D_SPVW.EbS = 1;
					
					if(CLife3D_SPVW.EbZ < 1)
						CLife3D_SPVW.EbZ = 1;
						
					if(CLife3D_SPVW.LbE > CLife3D_SPVW.MatrixEbenen - 2)
						CLife3D_SPVW.LbE = CLife3D_SPVW.MatrixEbenen - 2;

					if(CLife3D_SPVW.LbS > CLife3D_SPVW.MatrixSpalten - 2)
						CLife3D_SPVW.LbS = CLife3D_SPVW.MatrixSpalten - 2;
					
					if(CLife3D_SPVW.LbZ > CLife3D_SPVW.MatrixZeilen - 2)
						CLife3D_SPVW.LbZ = CLife3D_SPVW.MatrixZeilen - 2;

	                // The window origin in the matrix is kept at least 3, the same lower limit
	                // GrKontr applies.
	                if (CL3DGlobals.MatrAusgNp.X < 3)
						CL3DGlobals.MatrAusgNp.X = 3;					
					
	                if (CL3DGlobals.MatrAusgNp.Y < 3)
	                    CL3DGlobals.MatrAusgNp.Y = 3;
				}
				
				if(!CL3DGlobals.HzGenNull && CL3DGlobals.ZellenAnz != 0)
				{
					for(EbAlt = EbFZ, EbNeu = CLife3D_SPVW.EbE; EbAlt <= EbLZ; EbAlt++, EbNeu++)
					{
	                    // Buffer.BlockCopy counts in bytes over the row-major layout of the 2D
	                    // arrays. For example, layer 2 with ZeiV 40 and ZeiFZ 5 starts at element
	                    // 2*40+5 = 85, which is byte 340. Each layer copies only the occupied row
	                    // range.
	                    System.Buffer.BlockCopy(Hpuffer, (EbAlt * ZeiV + ZeiFZ) * sizeof(int), CLife3D_SPVW.ZproZ, (EbNeu * CLife3D_SPVW.MatrixZeilen + CLife3D_SPVW.EbZ) * sizeof(int), (ZeiLZ - ZeiFZ + 1) * sizeof(int)); 
	                    System.Buffer.BlockCopy(Hpuffer2, (EbAlt * SpalV + SpalFZ) * sizeof(int), CLife3D_SPVW.ZproS, (EbNeu * CLife3D_SPVW.MatrixSpalten + CLife3D_SPVW.EbS) * sizeof(int), (SpalLZ - SpalFZ + 1) * sizeof(int));
					}
				}
				else
				{
					CLife3D_SPVW.EbE = CLife3D_SPVW.LbE = 0;
					CLife3D_SPVW.EbZ = CLife3D_SPVW.LbZ = 0;
					CLife3D_SPVW.EbS = CLife3D_SPVW.LbS = 0;
				}
				
				if(!CL3DGlobals.HzGenNull && CL3DGlobals.ZellenAnz != 0)
				{
					for(EbAlt = EbFZ, EbNeu = CLife3D_SPVW.EbE; EbAlt <= EbLZ; EbAlt++, EbNeu++)
					{
						PosNeu = CLife3D_SPVW.EbZ * CLife3D_SPVW.MatrixSpalten + CLife3D_SPVW.EbS;
						// MatrixX stores one layer per first index, with rows of SpalV cells laid
						// end to end. Each step copies the occupied column span of one row; PosAlt
						// advances by the old row length and PosNeu by the new one.
						for(PosAlt = ZeiFZ * SpalV + SpalFZ; PosAlt <= ZeiLZ * SpalV + SpalFZ; PosAlt += SpalV, PosNeu += CLife3D_SPVW.MatrixSpalten)
						{
	                        System.Buffer.BlockCopy(CLife3D_SPVW.MatrixX, (EbAlt * ZeiV * SpalV + PosAlt) * sizeof(short), MatrixY, ((EbNeu * CLife3D_SPVW.MatrixZeilen * CLife3D_SPVW.MatrixSpalten) + PosNeu) * sizeof(short), (SpalLZ - SpalFZ + 1) * sizeof(short));
						}
					}
				}
				
				// The new array takes over as MatrixX. MatrixY still points to it until the next
				// Speicheranf replaces it.
				CLife3D_SPVW.MatrixX = MatrixY;
				CLife3D_SPVW.Transfer = 255;
			}
			catch(Exception exc)
			{
				CLife3D_SPVW.Error = true;
				BGlobals.BPrj.Ausnahmeprotokollierung(exc, true);
				return;
			}
			
			//=========================================
			//Besten Anzeigespeicherbedarf feststellen
			float MxaltX = (float)CLife3D_SPVW.MatrixX.Length * sizeof(short); 
			// The sum is in bytes; dividing by 1048576 (2 to the 20th) gives MiB.
			float MxaltZe = (float)CLife3D_SPVW.ZproZ.Length * sizeof(int);
			float MxaltSp = (float)CLife3D_SPVW.ZproS.Length * sizeof(int);
			CL3DGlobals.Matrix_Speicherbedarf = (MxaltX + MxaltZe + MxaltSp) / 1048576;
		}
		
		
    //==================================================================
    //==================================================================
    //==================================================================

        private void FensterGroesse(ref Point FensterGr, ref Point BelSpGr)
		{
			// This computes how many cells fit across and down the window. With Dezimaler_Z_d, a
			// ZPGr above 4 divides in whole pixels; otherwise the float Zellen_d is used.
			// Grafikmodus 204 takes its width from ClHalbe2 instead of the client width.
			if(CL3DGlobals.Dezimaler_Z_d)
			{
				if(CL3DGlobals.Grafikmodus == 204)
				{
					if(CL3DGlobals.ZPGr > 4) FensterGr.X = CL3DGlobals.ClHalbe2 / CL3DGlobals.ZPGr;
					else FensterGr.X = (int)(CL3DGlobals.ClHalbe2 / CL3DGlobals.Zellen_d);
				}
				else 
                {
                    if (CL3DGlobals.ZPGr > 4) FensterGr.X = BGlobals.GDIPlusClientSize.Width / CL3DGlobals.ZPGr;
                    else FensterGr.X = (int)(BGlobals.GDIPlusClientSize.Width / CL3DGlobals.Zellen_d);

					// A partly visible cell counts as a whole one. For example, a width of 1000
					// with ZPGr 6 gives 166 with remainder 4, so the result is 167.
					if(CL3DGlobals.ZPGr > 0 && BGlobals.GDIPlusClientSize.Width % CL3DGlobals.ZPGr != 0) 
						++FensterGr.X;
				}
				if(CL3DGlobals.ZPGr > 4) FensterGr.Y = BGlobals.GDIPlusClientSize.Height / CL3DGlobals.ZPGr;
                else FensterGr.Y = (int)(BGlobals.GDIPlusClientSize.Height / CL3DGlobals.Zellen_d);

				if(CL3DGlobals.ZPGr > 0 && BGlobals.GDIPlusClientSize.Height % CL3DGlobals.ZPGr != 0)
					++FensterGr.Y;
			}
			else
			{
				if(CL3DGlobals.Grafikmodus == 204)
				{
					// A negative ZPGr multiplies instead of divides. For example, a width of 500
					// with ZPGr -2 gives 1000 cells.
					if(CL3DGlobals.ZPGr < 0) FensterGr.X = CL3DGlobals.ClHalbe2 * -(CL3DGlobals.ZPGr);
					else FensterGr.X = CL3DGlobals.ClHalbe2 / CL3DGlobals.ZPGr;
				}
				else
				{
                    if (CL3DGlobals.ZPGr < 0) FensterGr.X = BGlobals.GDIPlusClientSize.Width * -(CL3DGlobals.ZPGr);
					else
					{
                        FensterGr.X = BGlobals.GDIPlusClientSize.Width / CL3DGlobals.ZPGr;
                        if (BGlobals.GDIPlusClientSize.Width % CL3DGlobals.ZPGr != 0)
							++FensterGr.X;
					}
				}
				if(CL3DGlobals.ZPGr < 0) FensterGr.Y = BGlobals.GDIPlusClientSize.Height * -(CL3DGlobals.ZPGr);
				else
				{
                    FensterGr.Y = BGlobals.GDIPlusClientSize.Height / CL3DGlobals.ZPGr;
                    if (BGlobals.GDIPlusClientSize.Height % CL3DGlobals.ZPGr != 0)
						++FensterGr.Y;
				}
			}
			
			// BelSpGr is the inclusive extent of occupied columns and rows. With no cells it is 0,
			// and ZellenDm reads that as the signal to return to Z_dDef.
			if(CL3DGlobals.ZellenAnz > 0)
			{
				BelSpGr.X = CLife3D_SPVW.LbS - CLife3D_SPVW.EbS + 1;
				BelSpGr.Y = CLife3D_SPVW.LbZ - CLife3D_SPVW.EbZ + 1;
			}
			else
			{
				BelSpGr.X = 0;
				BelSpGr.Y = 0;
			}
		}
		
		
    //==================================================================
    //==================================================================
    //==================================================================

        //Beware! If Zellen_d adapts, other variables need also updating
		private void ZellenDm(Point FensterGr, Point BelSpGr)
		{
			// Adjusts Zellen_d by the free margin between window and occupied area. Under 3 cells
			// on either axis, it calls Zellen_d_Array_Index with -1. Otherwise it tries +1 and
			// keeps that only if at least 10 cells of margin remain.
			int Differenz1 = 0;
			int Differenz2 = 0;

			Differenz1 = FensterGr.X - BelSpGr.X;
			Differenz2 = FensterGr.Y - BelSpGr.Y;

			if(Differenz1 < 3 || Differenz2 < 3)
            { 
				CLife3D_SPVW.CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, -1);
			}
			else
			{
				// Versuch: soviel vergroessern wie es (ohne Fensterschoner) geht
				CLife3D_SPVW.CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, 1);
				// FensterGr and BelSpGr are value copies here, so this re-measure affects only the
				// trial check. The caller's loop measures again.
				FensterGroesse(ref FensterGr, ref BelSpGr);
				Differenz1 = FensterGr.X - BelSpGr.X;
				Differenz2 = FensterGr.Y - BelSpGr.Y;

                // Too little margin after the trial step calls -1, to step back before the loop
                // repeats.
                if (Differenz1 < 10 || Differenz2 < 10)
                {
					CLife3D_SPVW.CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, -1);
                }
			}

			// Zellen_d never ends above Z_dDef, and an empty matrix always uses Z_dDef. The call
			// with 0 follows the direct assignment.
			if(CL3DGlobals.Zellen_d > CL3DGlobals.Z_dDef || BelSpGr.X == 0)
			{
				CL3DGlobals.Zellen_d = CL3DGlobals.Z_dDef;
				CLife3D_SPVW.CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, 0);
			}
		}
		
		
    //==================================================================
    //==================================================================
    //==================================================================

        private void GrKontr(ref Point FZGrNeu, ref int MatrVorneVersch, ref int MatrHintenVersch, ref int MatrObenVersch,
            ref int MatrLinksVersch, ref int MatrUntenVersch, ref int MatrRechtsVersch, Point FensterGr, Point FensterGrNeu, Point BelSpGr)
        {
			// Works out new matrix sizes and the shifts for GrKontr's caller. An axis whose
			// occupied extent fits in the window is rebuilt as window plus 30 with the cells
			// centered, and FZGrNeu marks that axis with 1. An axis that does not fit keeps its
			// size but grows by 15 at a crowded edge or is trimmed back to a 15-cell margin past
			// 30.
			Point Rahmen = Point.Empty;
			int i;
			int MZ = 0;
			
			bool ModVn = false;
			
			MatrVorneVersch = MatrHintenVersch = 0;
			MatrObenVersch = MatrLinksVersch = 0;
			MatrUntenVersch = MatrRechtsVersch = 0;
			FZGrNeu.X = FZGrNeu.Y = 0;
			
			// A border of 30 cells around the window leaves room for the view origin at 16.
			Rahmen.X = FensterGr.X + 30;
			Rahmen.Y = FensterGr.Y + 30;
			
			// A fresh start sets a fixed 30-layer matrix, empties the cell count and puts the view
			// at 16/16, with no shifts.
			if(CL3DGlobals.HzGenNull)
			{
				FZGrNeu.X = FZGrNeu.Y = 1;
				CLife3D_SPVW.MatrixEbenen = 30;
				CLife3D_SPVW.AusgabeEbene = 15;
				CLife3D_SPVW.MatrixZeilen = Rahmen.Y;
				CLife3D_SPVW.MatrixSpalten = Rahmen.X;
				CL3DGlobals.ZellenAnz = 0;
				CL3DGlobals.MatrAusgNp.X = 16;
				CL3DGlobals.MatrAusgNp.Y = 16;
				return;
			}
			
			// This branch applies when the occupied rows plus one fit within the window height.
			// The rows are rebuilt only if the cells reach the visible edge or the window height
			// changed.
			if(BelSpGr.Y + 1 < FensterGr.Y)
			{
                //Umschaufeln in Ursprungsform - schlechter als Original
				FZGrNeu.Y = 1;
				if(CLife3D_SPVW.EbZ + 1 <= CL3DGlobals.MatrAusgNp.Y || CLife3D_SPVW.LbZ + 1 >= CL3DGlobals.MatrAusgNp.Y + FensterGr.Y - 1 || FensterGrNeu.Y != 0)
				{
					MZ = 1;
					CLife3D_SPVW.MatrixZeilen = Rahmen.Y;
					CL3DGlobals.MatrAusgNp.Y = 16;
					// This centers the block. For example, with 130 rows, EbZ 10 and LbZ 29:
					// (130-29+10)/2-10 = 45, so the rows move to 55..74 and 55 rows stay free on
					// each side.
					MatrObenVersch = (CLife3D_SPVW.MatrixZeilen - CLife3D_SPVW.LbZ + CLife3D_SPVW.EbZ) / 2 - CLife3D_SPVW.EbZ;
				}
			}
			
			if(BelSpGr.X + 1 < FensterGr.X)
			{
                //Umschaufeln in Ursprungsform - schlechter als Original
				FZGrNeu.X = 1;
				// MZ forces the columns to be rebuilt as well whenever the rows were. The
				// centering shift for rows is also added here if they fit but had not been moved
				// yet.
				if(CLife3D_SPVW.EbS + 1 <= CL3DGlobals.MatrAusgNp.X || CLife3D_SPVW.LbS + 1 >= CL3DGlobals.MatrAusgNp.X + FensterGr.X - 1 || MZ != 0 || FensterGrNeu.X != 0)
				{
					CLife3D_SPVW.MatrixSpalten = Rahmen.X;
					CL3DGlobals.MatrAusgNp.X = 16;
					MatrLinksVersch = (CLife3D_SPVW.MatrixSpalten - CLife3D_SPVW.LbS + CLife3D_SPVW.EbS) / 2 - CLife3D_SPVW.EbS;
					if(FZGrNeu.Y != 0 && MatrObenVersch == 0)
						MatrObenVersch = (CLife3D_SPVW.MatrixZeilen - CLife3D_SPVW.LbZ + CLife3D_SPVW.EbZ) / 2 - CLife3D_SPVW.EbZ;
				}
			}
			
			// The layer count is never reset to a frame size. When the cells reach within a layer
			// or two of either end, they are only centered inside the existing depth.
			if(CLife3D_SPVW.LbE - CLife3D_SPVW.EbE + 4 < CLife3D_SPVW.MatrixEbenen)
			{
				//Umschaufeln in Ursprungsform - schlechter als Original
				ModVn = true;
				if(CLife3D_SPVW.EbE + 1 <= 2 || CLife3D_SPVW.LbE + 2 >= CLife3D_SPVW.MatrixEbenen)
					MatrVorneVersch = (CLife3D_SPVW.MatrixEbenen - CLife3D_SPVW.LbE + CLife3D_SPVW.EbE) / 2 - CLife3D_SPVW.EbE;
			}
			
			if(FZGrNeu.Y == 0)
			{
				if(CLife3D_SPVW.EbZ <= 1)
				{
					MatrObenVersch = 15;
					// For example, with 100 rows and LbZ 97, the bottom growth is 97-100+17 = 14.
					// After the top shift of 15, LbZ is 112 in 129 rows, leaving 17 rows below.
					if(CLife3D_SPVW.MatrixZeilen - CLife3D_SPVW.LbZ <= 5)
						MatrUntenVersch = CLife3D_SPVW.LbZ - CLife3D_SPVW.MatrixZeilen + 15 + 2;
				}
				else if(CLife3D_SPVW.MatrixZeilen - CLife3D_SPVW.LbZ <= 2)
				{
					MatrUntenVersch = 15;
					if(CLife3D_SPVW.EbZ <= 5)
						MatrObenVersch = 16 - CLife3D_SPVW.EbZ;
				}
			}
			
			if(FZGrNeu.X == 0)
			{
				if(CLife3D_SPVW.EbS <= 1)
				{
					MatrLinksVersch = 15;
					if(CLife3D_SPVW.MatrixSpalten - CLife3D_SPVW.LbS <= 5)
						MatrRechtsVersch = CLife3D_SPVW.LbS - CLife3D_SPVW.MatrixSpalten + 15 + 2;
				}
				else if(CLife3D_SPVW.MatrixSpalten - CLife3D_SPVW.LbS <= 2)
				{
					MatrRechtsVersch = 15;
					if(CLife3D_SPVW.EbS <= 5)
						MatrLinksVersch = 16 - CLife3D_SPVW.EbS;
				}
			}
			
			if(!ModVn)
			{
				if(CLife3D_SPVW.EbE <= 1)
				{
					MatrVorneVersch = 15;
					if(CLife3D_SPVW.MatrixEbenen - CLife3D_SPVW.LbE <= 5)
						MatrHintenVersch = CLife3D_SPVW.LbE - CLife3D_SPVW.MatrixEbenen + 15 + 2;
				}
				else if(CLife3D_SPVW.MatrixEbenen - CLife3D_SPVW.LbE <= 2)
				{
					MatrHintenVersch = 15;
					if(CLife3D_SPVW.EbE <= 5)
						MatrVorneVersch = 16 - CLife3D_SPVW.EbE;
				}
			}
						
			// Sicherung bzw. Ausgleichbeseitigung
			if(FZGrNeu.Y == 0)
			{
				// A margin wider than 30 is cut back to 15 with a negative shift. For example, EbZ
				// 40 gives a top shift of -25.
				i = CLife3D_SPVW.EbZ;
				if(i > 30) 
					MatrObenVersch = 15 - i;

				i = CLife3D_SPVW.LbZ + 1;
				if(CLife3D_SPVW.MatrixZeilen - i > 30) 
					MatrUntenVersch = i + 15 - CLife3D_SPVW.MatrixZeilen;
				
				if(MatrObenVersch != 0 || MatrUntenVersch != 0 || FensterGrNeu.Y != 0)
				{
					CLife3D_SPVW.MatrixZeilen += MatrObenVersch + MatrUntenVersch;
					CL3DGlobals.MatrAusgNp.Y += MatrObenVersch;
					// The lower limit of 3 is checked last, so it wins if the matrix is barely
					// larger than the window.
					if(CL3DGlobals.MatrAusgNp.Y > CLife3D_SPVW.MatrixZeilen - FensterGr.Y - 2)
						CL3DGlobals.MatrAusgNp.Y = CLife3D_SPVW.MatrixZeilen - FensterGr.Y - 2;

					if(CL3DGlobals.MatrAusgNp.Y < 3)
						CL3DGlobals.MatrAusgNp.Y = 3;
				}
			}
			
			if(FZGrNeu.X == 0)
			{
				i = CLife3D_SPVW.EbS;
				if(i > 30)
					MatrLinksVersch = 15 - i;
				
				i = CLife3D_SPVW.LbS + 1;
				if(CLife3D_SPVW.MatrixSpalten - i > 30) 
					MatrRechtsVersch = i + 15 - CLife3D_SPVW.MatrixSpalten;
				
				if(MatrLinksVersch != 0 || MatrRechtsVersch != 0 || FensterGrNeu.X != 0)
				{
					CLife3D_SPVW.MatrixSpalten += MatrLinksVersch + MatrRechtsVersch;
					CL3DGlobals.MatrAusgNp.X += MatrLinksVersch;
					if(CL3DGlobals.MatrAusgNp.X > CLife3D_SPVW.MatrixSpalten - FensterGr.X - 2) 
						CL3DGlobals.MatrAusgNp.X = CLife3D_SPVW.MatrixSpalten - FensterGr.X - 2;

					if(CL3DGlobals.MatrAusgNp.X < 3) 
						CL3DGlobals.MatrAusgNp.X = 3;
				}
			}
			
			// Layers follow the same grow and trim rules. They have no view origin and are not
			// forced by a change in window size.
			if(!ModVn)
			{
				i = CLife3D_SPVW.EbE;
				
				if(i > 30)
					MatrVorneVersch = 15 - i;
				
				i = CLife3D_SPVW.LbE + 1;
				
				if(CLife3D_SPVW.MatrixEbenen - i > 30)
					MatrHintenVersch = i + 15 - CLife3D_SPVW.MatrixEbenen;
				
				if(MatrVorneVersch != 0 || MatrHintenVersch != 0)
					CLife3D_SPVW.MatrixEbenen += MatrVorneVersch + MatrHintenVersch;
			}
		}

        
    //==================================================================
    //==================================================================
    //==================================================================

        private void Speicheranf(bool Protokollierung)
        {
			// Error is reset first, so after the call it reflects only this attempt. The new
			// arrays replace ZproZ and ZproS right away, and the caller restores them on failure.
			try
			{
				CLife3D_SPVW.Error = false;
                CLife3D_SPVW.ZproZ = new int[CLife3D_SPVW.MatrixEbenen, CLife3D_SPVW.MatrixZeilen];
                CLife3D_SPVW.ZproS = new int[CLife3D_SPVW.MatrixEbenen, CLife3D_SPVW.MatrixSpalten];
                MatrixY = new short[CLife3D_SPVW.MatrixEbenen, CLife3D_SPVW.MatrixZeilen * CLife3D_SPVW.MatrixSpalten];
			}
			catch (Exception ex)
			{
                CLife3D_SPVW.Error = true;
                if (Protokollierung) BGlobals.BPrj.Ausnahmeprotokollierung(ex, false);
			}
		}
    }
}
