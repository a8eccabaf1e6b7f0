using System;
using System.Drawing;
using TheaterPrj;

namespace CL3D
{
	/// <summary>
	/// HauptKlasse für die Berechnungs- und die Ausgabekomponente.
	/// Diese Klasse ist von der Speicherverwaltung-Klasse abgeleitet.
	/// </summary>
	[CLSCompliant(true)]
	public class CLIFE3D : SPVW
	{
	
	//==================================================================
	//==================================================================
	//==================================================================

	
		// Allgemeine Deklarationen und Referenzen

		private zenraTra.BASIS_GLOBALS BGlobals;
		private CLIFE3D_GLOBALS CL3DGlobals;
		
		
		/// <summary>
		/// Instanz der Prozedur-Klasse der 3D-Komponente
		/// </summary>
		public CLIFE3D_PROCS CL3DProcs;
		
		
	//==================================================================
		
	
		// Deklarationen und Referenzen für Zeitsteuerung

		private int   Systemzeit;                  // In BERECHNUNG, wird in CLife3D() von System.Environment.TickCount geladen
		private int   Wartezeit;
		private int   AktionAlt;
		private float HzZellen_d;
		
		
	//==================================================================
		
	
		// Variablen für Programmablaufsteuerung
		private bool Eing;

		
	//==================================================================
		
	
		// Variablen für Grafikausgabe
		
		/// <summary>
		/// Flag ob eingestellt ist, dass die Grafik im Rollbalkenfenster angezeigt wird
		/// </summary>
		public bool Rollbalken_Grafik;
		
		
	 	/// <summary>
		/// Ebene, die bei der grafischen Ausgabe angezeigt wird
		/// </summary>
	 	public int AusgabeEbene;
		
		
		
		
	//==================================================================
		
	
		// Deklarationen und Referenzen für Matrix und Zellparameter

					
		/// <summary>
		/// Matrixenanzahl bzw. Koordinaten der ersten Ebene einer Matrixenanzahl (X-Richtung)
		/// </summary>
		public int MatrixEbenen;
		
		
		/// <summary>
		/// Matrixenanzahl bzw. Koordinaten einer Ebene in einer Zeile (Y-Richtung)
		/// </summary>
		public int MatrixZeilen;
		
		
		/// <summary>
		/// Matrixenanzahl bzw. Koordinaten in einer Matrixenzeile (Z bzw. zv - Richtung)
		/// </summary>
		public int MatrixSpalten;
		
		
		/// <summary>
		/// Beleg.-erste-Z
		/// </summary>
		public int EbZ;
		
		
		/// <summary>
		/// Beleg.-letzte-Z
		/// </summary>
		public int LbZ;
		
		
		/// <summary>
		/// Beleg.-erste-S (zv)
		/// </summary>
		public int EbS;
		
		/// <summary>
		/// Beleg.-letzte-S (zv)
		/// </summary>
		public int LbS;
		
		/// <summary>
		/// Beleg.-erste-E
		/// </summary>
		public int EbE;
		
		/// <summary>
		/// Beleg.-letzte-E
		/// </summary>
		public int LbE;
		
		
		/// <summary>
		/// Hauptmatrix
		/// </summary>
		public short[,] MatrixX;
		
		
		/// <summary>
		/// Hilfsmatrix1, Hilfsspeicher1
		/// </summary>
		public int[,]	ZproZ;
		
		
		/// <summary>
		/// Hilfsmatrix2, Hilfsspeicher2
		/// </summary>
		public int[,]	ZproS;
		
		
		public bool   Error;
		
		
		/// <summary>
		/// ist "faktorielle Bildgroesse" in einer Dimension
		/// </summary>
		public Point FZGrNeu;
		
		
		public int    Transfer;
		
                  
	//==================================================================
	
		
		// Deklarationen und Referenzen für Maussteuerung
         
			
		/// <summary>
		/// Flag ob Eingabe nach Abschluß des Berechnungs- und Ausgabezyklus
		/// weitergehen soll, da Eingaben ansonsten möglicherweise nicht 
		/// erkannt würden.
		/// </summary>
		public int    NeueEingabe;
		
		
		/// <summary>
		/// Und Gen-0-Eing
		/// </summary>
		public int Gen_0_Eing;
		
		
		/// <summary>
		/// Enthält mehrere Bitgesetzte Flags, die angeben welche Änderungen durchgeführt wurden.
		/// </summary>
		public int Gestalten_Neu;

		
	//==================================================================
	
		public bool Raumgrafik_3D;
		



	//==================================================================
	//==================================================================
	//==================================================================

	
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="BasisGlobals">Verweis auf die BGlobals Komponente</param>
		/// <param name="CLife3DGlobals">Verweis auf die CL3DGlobals Komponente</param>
		public CLIFE3D(zenraTra.BASIS_GLOBALS BasisGlobals, CLIFE3D_GLOBALS CLife3DGlobals):base(BasisGlobals, CLife3DGlobals)
		{
			BGlobals = BasisGlobals;
			CL3DGlobals = CLife3DGlobals;
			
			Eing = true;
			
			MatrixX = null;
			ZproZ = null;
			ZproS = null;
			
			AusgabeEbene = 15;
		}

	
	//==================================================================
	//==================================================================
	//==================================================================

	
		/// <summary>
		/// Hauptsteuerung der Komponente. Hier wird die Reihenfolge der Aktionen geregelt.
		/// Dieser Steuerungsmechanismus wurde an den vom Amiga angepasst, so dass auch eine
		/// Programmierung von Mustern und die Nachbildung der DOS Rollbalkensimulation möglich ist.
		/// </summary>
		public void CLife3D() 
		{
			//Variablendeklarationen
            TheaterPrj.ALMEZO_THEATER Parent;
            //============
			
			
			//hier Aktionsbestimmung für CLIFE3D
			if((Eing && (CL3DGlobals.Ausgabezwang || CL3DGlobals.Aktion == 2)) || (CL3DGlobals.Ausgabezwang && (CL3DGlobals.Aktion != 1 && CL3DGlobals.Aktion != 3) || CL3DGlobals.HzGenNull))
			{
				// Matrix size and position are brought up to date before any computing or drawing,
				// so that both work on arrays that fit the current window.
				Speicherverwaltung();
				if(Error)
				{
					// When the memory request failed, the user is told, the generation-zero state
					// is cleared and the program menu entry is invoked; the method then returns,
					// so no action is chosen this cycle.
					System.Media.SystemSounds.Exclamation.Play();
					System.Windows.Forms.MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 2],CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    CL3DGlobals.GenNull = false;
                    CL3DGlobals.Color3DLIFE.ProgrammMenueOnClick(BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[4], EventArgs.Empty);
					return;
				}

                Parent = CL3DGlobals.Color3DLIFE.MdiParent as ALMEZO_THEATER;
                // The display dialog is only re-initialised when the cell diameter changed since
                // the last cycle and the dialog belongs to this form; HzZellen_d records the
                // diameter it was last set up for.
                if (CL3DGlobals.Zellen_d != HzZellen_d && Parent != null && Parent.TheaterGlobals.CL3D_Darstellung_Dialog != null && Parent.TheaterGlobals.CL3D_Darstellung_Dialog.Owner == CL3DGlobals.Color3DLIFE)
                {
                    Parent.TheaterGlobals.CL3D_Darstellung_Dialog.Grafik_Init(true, false);
                    HzZellen_d = CL3DGlobals.Zellen_d;
                }

                if (CL3DGlobals.Ausgabezwang)
                {
                    // A forced output first paints the form background in palette entry 0 and then
                    // forces the drawing action (2).
                    CL3DGlobals.Color3DLIFE.BackColor = CL3DGlobals.ZellenPal[0];
                    CL3DGlobals.Aktion = 2;
                }
			}
			if(CL3DGlobals.GenNull || (CL3DGlobals.AktGen && Eing) || (CL3DGlobals.Aktion == 2))
			{
				// An empty matrix, or one still in generation-zero setup, always falls through to
				// input (4), since there is nothing to compute or draw.
				if(CL3DGlobals.ZellenAnz > 0 && !CL3DGlobals.HzGenNull)
				{
					if(CL3DGlobals.Ausgabezwang || CL3DGlobals.Aktion == 2 || CL3DGlobals.Aktion == 3)
					{
						// Ausgabezwang is only raised here when the generation display is active
						// and input was open at the start of the cycle, so the next cycle draws as
						// well.
						if(CL3DGlobals.AktGen && Eing) 
							CL3DGlobals.Ausgabezwang = true;
						CL3DGlobals.Aktion = 2;
					}
					else
					{
						BGlobals.Pause_Aussetzen = false;
						CL3DGlobals.Aktion = (int)Aktionsmoeglichkeiten.Mauszeiger_belegen;
					}
                } else
                {
					BGlobals.Pause_Aussetzen = false;
					CL3DGlobals.Aktion = (int)Aktionsmoeglichkeiten.Mauszeiger_belegen;
				}
			}
			else
			{
				// Wartezeit is measured in units of 10 ms (TickCount is in milliseconds), counted
				// from the last time Systemzeit was reset after drawing; for example 250 ms
				// elapsed gives 25.
				if(Eing && CL3DGlobals.Aktion != 3) 
					Wartezeit = (System.Environment.TickCount - Systemzeit) / 10;
					
				// A layer display (5 or 11) that has not yet reached Ebenen_Mindestzeit stays
				// parked in the waiting action 11.
				if(Eing && (CL3DGlobals.Aktion == 5 || CL3DGlobals.Aktion == 11) && Wartezeit < CL3DGlobals.Ebenen_Mindestzeit)
					CL3DGlobals.Aktion = 11;
				else if(Eing && CL3DGlobals.Ende || Eing && CL3DGlobals.Aktion != 3 && CL3DGlobals.Aktion != 5 && CL3DGlobals.Aktion != 11 && !BGlobals.Pause_Aussetzen && Wartezeit < CL3DGlobals.Mindestzeit)
					CL3DGlobals.Aktion = 10;
				else if(CL3DGlobals.Aktion == 5 || CL3DGlobals.Aktion == 11)
					CL3DGlobals.Aktion = 2;
				else
					CL3DGlobals.Aktion = 1;
			}

			switch(CL3DGlobals.Aktion)
			{
				case 1:
				case 3:
				{
					// Input stays closed while computing. It is reopened only when the step leaves
					// Aktion at 2, so a draw always follows a compute before input is accepted
					// again.
					Eing = false;
					
					// A step width of 0 skips computing and goes straight to drawing.
					if(CL3DGlobals.Schrittweite > 0)
					{
						Rechnen();
					}
					else
					{
						CL3DGlobals.Aktion = 2;
					}
					
					if(CL3DGlobals.Aktion == 2)
					{
						Eing = true;
					}
					
					break;
				}
					
				case 2:
				case 5:
				{
					Eing = false;
					
					Ausgabe();
					
					// After drawing, input reopens only if Ausgabe moved on to compute, input or
					// layer display. The minimum-time clock restarts on 1 or 5, so Mindestzeit
					// counts from the end of this draw.
					if(CL3DGlobals.Aktion == 1 || CL3DGlobals.Aktion == 3 || CL3DGlobals.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen || CL3DGlobals.Aktion == 5)
					{
						Eing = true;
						if(CL3DGlobals.Aktion == 1 || CL3DGlobals.Aktion == 5)
						{
                            Systemzeit = System.Environment.TickCount;
						}
					}

					break;
				}
			
				case 4:
				{
					// Eingabe is skipped when SymbolSize is set, unless bit 7 (128) of
					// Gestalten_Neu is set.
					if(!BGlobals.SymbolSize || (Gestalten_Neu & 128) != 0)
					{
						Eingabe();
					}

					break;
				}
			}
			
			// The palette only drifts when the user palette is the active one and a draw is due.
			if(Eing && CL3DGlobals.Grundfarben_fortlaufend && CL3DGlobals.ZellenPal == CL3DGlobals.ZPalAnwender && CL3DGlobals.Aktion == 2)
			{
				int rot, gruen, blau, wert, i;
				// Only every 16th entry from 3 to 243 is shifted (16 entries); Schattierungen then
				// rebuilds the shades between them.
				for(i = 3; i < 259; i += 16)
				{
					rot    = (CL3DGlobals.Grundfarbenzuwachs >> 16) & 0xff;	// 100 Vz Rotintensitätswachstum
					gruen  = (CL3DGlobals.Grundfarbenzuwachs >> 8) & 0xff;		// 010 Vz Grünintensitätswachstum
					blau   = (CL3DGlobals.Grundfarbenzuwachs & 0xff);				// 001 Vz Blauintensitätswachstum

					// Each channel wraps modulo 256 instead of saturating, because the masks cut
					// off the carry. For example R 250 + 10 gives 4.
					rot = (((CL3DGlobals.ZPalAnwender[i].R + rot) << 16) & 0xff0000);
					gruen = (((CL3DGlobals.ZPalAnwender[i].G + gruen) << 8) & 0xff00);
					blau = ((CL3DGlobals.ZPalAnwender[i].B + blau) & 0xff);

					wert = rot | gruen | blau;
					// The alpha of the entry is kept unchanged.
					wert |= CL3DGlobals.ZPalAnwender[i].A << 24;
					
					CL3DGlobals.ZPalAnwender[i] = System.Drawing.Color.FromArgb(wert);
				}

				CL3DProcs.Schattierungen(CL3DGlobals.ZPalAnwender, CL3DGlobals.eine_Grundfarbe, CL3DGlobals.Farbschrw_rot, CL3DGlobals.Farbschrw_gruen, CL3DGlobals.Farbschrw_blau);
                Parent = CL3DGlobals.Color3DLIFE.MdiParent as ALMEZO_THEATER;
                if (Parent != null && Parent.TheaterGlobals.CL3D_Darstellung_Dialog != null && Parent.TheaterGlobals.CL3D_Darstellung_Dialog.Owner == CL3DGlobals.Color3DLIFE)
                    Parent.TheaterGlobals.CL3D_Darstellung_Dialog.Palette_Init(false, false, true);
			}
			
			// Bits 5 and 6 of Gestalten_Neu are cleared when input mode starts with live cells, or
			// when input mode ends while the generation display is off.
			if(CL3DGlobals.Aktion == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && AktionAlt != (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && CL3DGlobals.ZellenAnz > 0 || AktionAlt == (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && CL3DGlobals.Aktion != (int)Aktionsmoeglichkeiten.Mauszeiger_belegen && !CL3DGlobals.AktGen)
				{Gestalten_Neu &= 191; Gestalten_Neu &= 223;}	// Bit 6,5 löschen
			
			// AktionAlt holds this cycle's action so that the next cycle can detect transitions
			// into or out of input.
			AktionAlt = CL3DGlobals.Aktion;
		}		
	}
}
