/*
 * Steps a marker across the visible cells of one matrix layer, one cell per tempo tick, and turns
 * each step into a 3D position for DirectSound sources or for the listener. Klangausgabe is the
 * per-call entry point. It restarts sound slots, buffers and listener when the init flag, the
 * sound mask or the theme changes, then runs Grafikklang. Grafikklang counts down a wait counter
 * through Klangtakt_Wartezeit, moves the marker through Grafikklangposition, and passes the scaled
 * position and its change to DirectSound as position and velocity. Grafikklangposition picks one
 * of six scan routines by ClKlangmodus; each keeps its progress in shared fields (flat index,
 * remaining counts, direction flags, corner positions) between calls, and the Einfach_/Dezimal_
 * helpers trim the next row or column to its occupied cells. InitKlangpos seeds those fields and
 * runs whenever ClGrafikklangInit is set.
 */
namespace CL3D {
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  using zenraTra;


  [CLSCompliant(true)]
  public class KLANGAUSGABE {
    private BASIS_GLOBALS BGlobals;
    private CLIFE3D_GLOBALS CL3DGlobals;
    //
    public CLIFE3D CLife3D_KLANGAUSG;
    /// <summary>
    /// Sound and listener positions in the scaled DirectSound space, which is drawing pixels times
    /// Raumfaktor. The _alt copies hold the previous step's values, and the difference between the
    /// two is sent as velocity.
    /// </summary>
    public BASIS_GLOBALS.Point3D SoundPos, SoundPos_alt, ZuhoererPos, ZuhoererPos_alt;
    /// <summary>
    /// Klangpos is the marker: X and Y in drawing pixels, Z a level that Grafikklang scales into
    /// depth. HzKlangpos, HzKlangpos2 and HzKlangpos3 are saved corner positions the scans return
    /// to when they turn or start a new lap.
    /// </summary>
    private BASIS_GLOBALS.PointF3D Klangpos, HzKlangpos, HzKlangpos2, HzKlangpos3;
    /// <summary>
    /// Flat index (row * MatrixSpalten + column) into the second dimension of MatrixX, and its
    /// saved start or corner.
    /// </summary>
    private int MatrixXIndex, HzMatrixXIndex;
    private Point Tiefe;
    /// <summary>
    /// ClSounds_ist and ClKlangthema_ist hold the sound mask and theme last applied. SpaltenAnz and
    /// ZeilenAnz count the cells left in the current row or column and area; their Hz copies hold
    /// the full counts; the i_a_ counts are spans used only by innen_aussen_pos.
    /// </summary>
    private int ClSounds_ist, ClKlangthema_ist, Ausgabeebene, SpaltenAnz, HzSpaltenAnz, ZeilenAnz, HzZeilenAnz, Spaltenanzahl, Zeilenanzahl, i_a_SpaltenAnz, i_a_ZeilenAnz;
    /// <summary>
    /// Direction flags (true means rightward or downward), plus one-shot flags that make the next
    /// scan call place the marker at a new start instead of stepping.
    /// </summary>
    private bool links_rechts, oben_unten, Klangpos_Init, l_r_pos_Init, u_o_pos_Init;
    /// <summary>
    /// Eckpunkt is the current side (1 to 4) of the two spiral scans; Zelldvar is the number of
    /// cells passed per step.
    /// </summary>
    private int Eckpunkt, Zelldvar;
    /// <summary>
    /// Pixel length of one step and of one cell.
    /// </summary>
    private float Zelldpos, Zelldpos_Muster;
    /// <summary>
    /// True when the last cell read was empty; Grafikklang uses it to skip the wait.
    /// </summary>
    private bool Leerfeldpos;
    /// <summary>
    /// Warteschleifen counts the calls left before the next step, and HzClKlangtakt is the tempo it
    /// was computed from. WSFelderanz, WSInitzeit and WSFelderzeit count steps within one-second
    /// windows of Environment.TickCount. Raumfaktor scales drawing pixels into sound space.
    /// </summary>
    private int Warteschleifen, HzClKlangtakt, Raumfaktor, WSFelderanz, WSInitzeit, WSFelderzeit;




    /// <summary>
    /// Only stores the two global objects; sound slots, positions and scan state are set up later
    /// by Klangausgabe_Init and InitKlangpos.
    /// </summary>
    public KLANGAUSGABE(BASIS_GLOBALS BasisGlobals, CLIFE3D_GLOBALS CLife3DGlobals) {
      this.BGlobals = BasisGlobals;
      this.CL3DGlobals = CLife3DGlobals;
      //
    }


    public void Klangausgabe(int AusgabeEbene) {
      try {
        // MatrixX is indexed from 0, so AusgabeEbene 1 selects its first layer.
        Ausgabeebene = AusgabeEbene - 1;

        // Reinitialization runs while ClGrafikklangInit is in 1..6, or when the requested sound
        // mask or theme differs from what was last applied.
        if ((CL3DGlobals.ClGrafikklangInit > 0 && CL3DGlobals.ClGrafikklangInit <= 6) || (CL3DGlobals.ClSounds != ClSounds_ist || CL3DGlobals.ClKlangthema != ClKlangthema_ist)) {
          Klangausgabe_Init();
        }

        Grafikklang();

        // With DS_Art 0, all 24 slots are stopped after the step. Resetting ClSounds_ist to 0
        // makes a later nonzero ClSounds differ from it, which re-runs Klangausgabe_Init; clearing
        // ClKlangausgabe halts the scan.
        if (CL3DGlobals.DS_Art == (byte)Ablauf_Klaenge.keine_Klaenge) {
          int Psound = 0;
          do {
            Psound++;
            CL3DGlobals.DSound.Stop_Sound(Psound);
          } while (Psound < 24);

          ClSounds_ist = 0;
          CLife3D_KLANGAUSG.ClKlangausgabe = false;
        }
      } catch (Exception ex) {
        // Any exception, including one from an unassigned CLife3D_KLANGAUSG, is logged and
        // swallowed, so the fields keep whatever state they had reached.
        BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
      }

      return;
    } // Ende Klangausgabe



    public void Klangausgabe_Init() {
      BASIS_GLOBALS.Point3D Klangposition = new BASIS_GLOBALS.Point3D(0, 0, 0);
      Rectangle DXGrafikfeld = new Rectangle(0, 0, 0, 0);

      // Raumfaktor grows faster than linearly with ClKlangtiefe. ClKlangtiefe 10 gives 10 * (1 +
      // 1) = 20; ClKlangtiefe 5 gives 5 * 1.5 = 7.5, truncated to 7.
      Raumfaktor = (Int32)(CL3DGlobals.ClKlangtiefe * (float)(CL3DGlobals.ClKlangtiefe / 10.0 + 1.0));
      DXGrafikfeld = BGlobals.FormPanel.ClientRectangle;
      DXGrafikfeld.Width *= Raumfaktor;
      DXGrafikfeld.Height *= Raumfaktor;
      // Depth is MatrixEbenen times Raumfaktor. Listener and sound both start at the centre of the
      // scaled field and at half that depth. Example: a 400 x 300 panel with Raumfaktor 20 gives
      // the centre (4000, 3000).
      Tiefe.Y = CLife3D_KLANGAUSG.MatrixEbenen * Raumfaktor;
      ZuhoererPos.X = SoundPos.X = (DXGrafikfeld.Right - DXGrafikfeld.Left) / 2;
      ZuhoererPos.Y = SoundPos.Y = (DXGrafikfeld.Bottom - DXGrafikfeld.Top) / 2;
      ZuhoererPos.Z = SoundPos.Z = Tiefe.Y / 2;
      if (CL3DGlobals.Grafikmodus == 204) {
        ZuhoererPos.X = SoundPos.X = SoundPos.X / 2;
        DXGrafikfeld.Width /= 2;
      }
      // Making the previous positions equal to the start position gives a first velocity of zero
      // in Grafikklang.
      SoundPos_alt = ZuhoererPos_alt = SoundPos;

      // A theme change treats every slot as previously silent, so the loop below starts each slot
      // whose bit is set in ClSounds.
      if (CL3DGlobals.ClKlangthema != ClKlangthema_ist) {
        ClSounds_ist = 0;
        ClKlangthema_ist = CL3DGlobals.ClKlangthema;
      }

      // Bit n of the mask belongs to slot n + 1. Slots that turn on are started, slots that turn
      // off are stopped, unchanged slots are left alone, and every slot gets its volume from
      // ClSoundsLautstaerke[n]. Example: old mask 0b0101 and new mask 0b0110 start slot 2, stop
      // slot 1 and leave slot 3 playing.
      int NeuerSound = CL3DGlobals.ClSounds, AlterSound = ClSounds_ist, i = 0;
      do {
        i++;
        // Klangobjekte erzeugen:
        if ((NeuerSound & 1) != 0 && (AlterSound & 1) == 0) {
          CL3DGlobals.DSound.Sound_Play(i, true, false, false, SoundPos, Klangposition);
        }

        // Binäre Lautstaerkeausgabe:
        CL3DGlobals.DSound.Klangstaerke(24, i, i, CL3DGlobals.ClSoundsLautstaerke[i - 1]);

        if ((NeuerSound & 1) == 0 && (AlterSound & 1) != 0) {
          CL3DGlobals.DSound.Stop_Sound(i);
        }

        NeuerSound >>= 1;
        AlterSound >>= 1;
      } while (i < 24);

      // Recording the applied mask here keeps Klangausgabe from running this method again on the
      // next call.
      ClSounds_ist = CL3DGlobals.ClSounds;

      // Setzen des Sekundaerpuffers
      CL3DGlobals.DSound.Set3DBuffer(true, DXGrafikfeld, Tiefe, CL3DGlobals.DSound.RefDS3DBuffer, CL3DGlobals.DSound.Backbuffer_Datei, CL3DGlobals.DSound.RefDS3DBackbuffer);

      // Setzen des Zuhoerers
      CL3DGlobals.DSound.Set3DListener(DXGrafikfeld, 2, Tiefe);

      // The listener is placed at ZuhoererPos with zero velocity, facing +Z with +Y as up.
      BASIS_GLOBALS.Point3D VelocityVector = new BASIS_GLOBALS.Point3D(0, 0, 0);
      BASIS_GLOBALS.Point3D FrontVektor = new BASIS_GLOBALS.Point3D(0, 0, 1);
      BASIS_GLOBALS.Point3D TopVektor = new BASIS_GLOBALS.Point3D(0, 1, 0);

      CL3DGlobals.DSound.Direct3D_Listener(0004, new Point(0, 0), 0, ZuhoererPos, VelocityVector, FrontVektor, TopVektor);
      // 0004: dwApply ... Nur Z-Achse (Tiefe) gespiegelt

      // Sinnvoll, falls Sound-Initialisierung nach dem Laden und vor der Ausgab des Grafikfeldes erfolgt:
      CLife3D_KLANGAUSG.Neue_Positionen = true;

      return;
    } // Ende Klangausgabe_Init



    protected void Grafikklang() {
      Point LinksRechts = Point.Empty;
      BASIS_GLOBALS.Point3D Velo = new BASIS_GLOBALS.Point3D(0, 0, 1);
      BASIS_GLOBALS.Point3D Front = new BASIS_GLOBALS.Point3D(0, 0, 1);
      BASIS_GLOBALS.Point3D Top = new BASIS_GLOBALS.Point3D(0, 1, 0);

      // The wait counter is updated before the early-return test, so every call uses up one wait
      // cycle, even one that takes no step.
      Klangtakt_Wartezeit();

      // Falls das Grafikfeld noch nicht ausgegeben wurde, gleich ausgeben
      if (Warteschleifen > 0 && CL3DGlobals.ClGrafikklangInit == 0 && HzClKlangtakt == CL3DGlobals.ClKlangtakt) {
        if (!CL3DGlobals.nur_Konturen || !Leerfeldpos) {
          return;
        }
      }

      // The next wait length in calls grows faster than linearly with ClKlangtakt: 10 gives 20
      // calls, and 4 gives 4 * 1.4 = 5.6, truncated to 5.
      Warteschleifen = (Int32)(CL3DGlobals.ClKlangtakt * (float)(CL3DGlobals.ClKlangtakt / 10.0 + 1.0));
      HzClKlangtakt = CL3DGlobals.ClKlangtakt;

      Grafikklangposition();

      // Positions and velocities change only while at least one slot is playing.
      if (ClSounds_ist != 0) {
        // Zur Abwechslung bewegen sich die 2D-Bits nach vorne (musizierende) Roboter
        if (CL3DGlobals.Sound_Bewegung) {

          // Klangpos is in drawing pixels; multiplying by Raumfaktor maps it into the scaled field
          // built by Klangausgabe_Init.
          SoundPos.X = (int)(Klangpos.X * Raumfaktor);
          SoundPos.Y = (int)(Klangpos.Y * Raumfaktor);
        } else {
          ZuhoererPos.X = (int)(Klangpos.X * Raumfaktor);
          ZuhoererPos.Y = (int)(Klangpos.Y * Raumfaktor);
        }
        // Klangpos.Z is scaled by Tiefe.Y divided by (Farbanzahl + MatrixEbenen), computed in
        // float and truncated. Example: Z 3, Tiefe.Y 40 and a divisor of 10 give 3 * 40 / 10 = 12.
        if (Raumfaktor > 0) {
          if (CL3DGlobals.Sound_Bewegung) {
            SoundPos.Z = (int)(Klangpos.Z * Tiefe.Y / (CL3DGlobals.Farbanzahl + CLife3D_KLANGAUSG.MatrixEbenen));
          } else {
            ZuhoererPos.Z = (int)(Klangpos.Z * Tiefe.Y / (CL3DGlobals.Farbanzahl + CLife3D_KLANGAUSG.MatrixEbenen));
          }
        } else {
          ZuhoererPos.Z = SoundPos.Z = 0;
        }

        // On a reinit step, the previous positions are moved to the new ones, so the jump to the
        // scan start gives zero velocity instead of a large one.
        if (CL3DGlobals.ClGrafikklangInit > 0) {
          SoundPos_alt = SoundPos;
          ZuhoererPos_alt = ZuhoererPos;
        }

        // Velocity is the displacement since the previous step in scaled units; it is not divided
        // by elapsed time.
        if (CL3DGlobals.Sound_Bewegung) {
          Velo.X = SoundPos.X - SoundPos_alt.X;
          Velo.Y = SoundPos.Y - SoundPos_alt.Y;
          Velo.Z = SoundPos.Z - SoundPos_alt.Z;
        } else {
          Velo.X = ZuhoererPos.X - ZuhoererPos_alt.X;
          Velo.Y = ZuhoererPos.Y - ZuhoererPos_alt.Y;
          Velo.Z = ZuhoererPos.Z - ZuhoererPos_alt.Z;
        }

        int NeuerSound = 0, i = 0;
        if (CL3DGlobals.Sound_Bewegung) {
          // im 2D-Bit-Verfahren bewegen sich die Sounds im Raum
          NeuerSound = CL3DGlobals.ClSounds;
          // Buffer i follows bit i of ClSounds. The loop stops once no higher bit is set, so a
          // mask of 0b101 updates buffers 0 and 2 and then ends.
          do {
            // Direct3D-Sound, gepanner, austaerter, geregelter Sekundaerpuffer für einen Sound
            if ((NeuerSound & 1) != 0) {
              CL3DGlobals.DSound.Direct3D_Sound(CL3DGlobals.DSound.RefDS3DBuffer[i], SoundPos, Velo);
            }

            NeuerSound >>= 1;

            i++;
            if (NeuerSound == 0) {
              break;
            }
          }
          while (i < 24);
        } else {
          // Moving the listener keeps the sources fixed; Front and Top stay +Z and +Y.
          CL3DGlobals.DSound.Direct3D_Listener(0004, LinksRechts, 0, ZuhoererPos, Velo, Front, Top);
        }

        // Klangtakterzeugung:
        CLife3D_KLANGAUSG.Neue_Positionen = true;
      }
      // Stored on every call, so the next velocity spans exactly one step.
      SoundPos_alt = SoundPos;
      ZuhoererPos_alt = ZuhoererPos;
      return;
    } // Ende Grafikklang



    /// <summary>
    /// Moves Warteschleifen one step toward zero and counts marker steps per second. A step is
    /// counted when the wait has run out. Once at least 1000 ms of TickCount have passed since the
    /// last report, the count is published as Klangtakt and Neuer_Klangtakt is set.
    /// </summary>
    protected void Klangtakt_Wartezeit() {
      if (Warteschleifen > 0) {
        Warteschleifen--;
      } else if (Warteschleifen < 0) {
        Warteschleifen++;
      }

      WSFelderzeit = Environment.TickCount;
      // Still waiting and still inside the current second, so nothing is counted.
      if (Warteschleifen > 0 && WSFelderzeit - WSInitzeit < 1000) {
        return;
      }

      WSFelderanz++;
      if ((WSFelderzeit - WSInitzeit) >= 1000) {
        CLife3D_KLANGAUSG.Neuer_Klangtakt = true;
        CLife3D_KLANGAUSG.Klangtakt = WSFelderanz;
        WSInitzeit = WSFelderzeit;
        // Starting at -1 means the next counted step raises the count to 0, not 1.
        WSFelderanz = -1;
      }

      return;
    } // Ende Klangtakt_Wartezeit



    /// <summary>
    /// Moves the marker one position, then reads the cell under it. An occupied cell is drawn when
    /// Klanggrafik is set, loses bit 0 and sets Klangpos.Z from its colour level. An empty cell
    /// sets Klangpos.Z from ClLeerfeldpos and may get a centre dot.
    /// </summary>
    private void Grafikklangposition() {
      /* ClKlanggrafik: Die bei Klangausgabe im Grafikfeld zeilenweise auszugebende(n) Grafikebene(n) mit Werten über 0 im Grafikfeld auszeichnen
         Die Ausgabefarben des 2-dimensionalen Grafikmodus werden als Ordinate der 3D-Koordinaten ausgegeben;
         die Farbe bzw. 8 Sounds des 3-dimensionalen Grafikmodus werden für die Abszisse genutzt.
      */
      short Zellenwert, ObenUnten = 0;
      int MatrixPingPong = 0;
      Color Farbe = Color.Black, HzKlangpos_Zelle = Color.Black;

      if (CL3DGlobals.ClGrafikklangInit > 0) {
        InitKlangpos();
      }

      // Die Position des Matrix_Index ist transponiert gegenüber der Matrixausgabe im Grafikfeld
      if (CLife3D_KLANGAUSG.ClKlangausgabe) {
        if (CL3DGlobals.ClKlangmodus == 1) {
          oben_unten_pos(CL3DGlobals.Musterausgabe, ref CLife3D_KLANGAUSG.ClKlangausgabe);
        } else if (CL3DGlobals.ClKlangmodus == 2) {
          links_rechts_pos(CL3DGlobals.Musterausgabe, ref CLife3D_KLANGAUSG.ClKlangausgabe);
        } else if (CL3DGlobals.ClKlangmodus == 3) {
          aussen_innen_pos(CL3DGlobals.Musterausgabe, ref CLife3D_KLANGAUSG.ClKlangausgabe);
        } else if (CL3DGlobals.ClKlangmodus == 4) {
          unten_oben_pos(CL3DGlobals.Musterausgabe, ref CLife3D_KLANGAUSG.ClKlangausgabe);
        } else if (CL3DGlobals.ClKlangmodus == 5) {
          rechts_links_pos(CL3DGlobals.Musterausgabe, ref CLife3D_KLANGAUSG.ClKlangausgabe);
        } else {
          innen_aussen_pos(CL3DGlobals.Musterausgabe, ref CLife3D_KLANGAUSG.ClKlangausgabe);
        }
      }

      // Klangpos.X and Klangpos.Y are already pixel offsets of the cell, so truncating them gives
      // the drawing position.
      Point Zellenpos = Point.Empty;
      Zellenpos.X = (int)Klangpos.X;
      Zellenpos.Y = (int)Klangpos.Y;

      // anti-aliased
      if (CL3DGlobals.Dezimaler_Z_d && CL3DGlobals.Zellen_d < 4) {
        // With anti-aliasing on (Dezimaler_Z_d and cells under 4 px), Fiktives_Matrixfeld supplies
        // the mixed colour and MatrixPingPong used for drawing below.
        CLife3D_KLANGAUSG.Fiktives_Matrixfeld(Ausgabeebene, MatrixXIndex, 0, CL3DGlobals.Farbmischung, out HzKlangpos_Zelle, out MatrixPingPong, ZeilenAnz, CLife3D_KLANGAUSG.MatrixSpalten);
      }
      // Bit 0 of a MatrixX entry marks an occupied cell; the scan helpers test the same bit.
      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
      if ((Zellenwert & 1) != 0) {
        int Zellenwert_leer = Zellenwert;
        // Clearing bit 0 in the matrix means a later visit to this cell finds it empty. Masking an
        // int with 0xFFFE and casting back keeps the other 15 bits, including the sign bit of a
        // negative short: -1 becomes -2.
        Zellenwert_leer &= 0xFFFE;
        CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex] = (short)Zellenwert_leer;

        Leerfeldpos = false;

        CLife3D_KLANGAUSG.Zellenfarbe(Zellenwert, out Farbe, out ObenUnten);

        if (CL3DGlobals.Klanggrafik) {
          if (CL3DGlobals.Zellen_d > 2) {
            if ((CL3DGlobals.Grafikmodus == 204 || CL3DGlobals.Grafikmodus == 203)) {
              // MatrixPingPong becomes a 4-bit mask built from bit 0 of nearby cells: 1 for the
              // next row one column back, 2 for the next row in the same column, 4 for the next
              // row one column on, and 8 for the next column in the same row. Example: occupied
              // cells at 2 and 8 give 10.
              MatrixPingPong = 0;
              if ((CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex + CLife3D_KLANGAUSG.MatrixSpalten - 1] & 1) != 0) {
                MatrixPingPong |= 1;
              }
              if ((CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex + CLife3D_KLANGAUSG.MatrixSpalten] & 1) != 0) {
                MatrixPingPong |= 2;
              }
              if ((CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex + CLife3D_KLANGAUSG.MatrixSpalten + 1] & 1) != 0) {
                MatrixPingPong |= 4;
              }
              if ((CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex + 1] & 1) != 0) {
                MatrixPingPong |= 8;
              }
            }
          }
          // The mixed colour is used only when Farbmischung is nonzero and the anti-aliasing
          // condition also holds; otherwise the cell's own colour Farbe is used.
          if (CL3DGlobals.Farbmischung != 0 && CL3DGlobals.Dezimaler_Z_d && CL3DGlobals.Zellen_d < 4) {
            CLife3D_KLANGAUSG.Zellenausgabe(CL3DGlobals.Zellenausgabemodus, BGlobals.GDIPlus, null, MatrixPingPong, Zellenpos, true, HzKlangpos_Zelle, false);
          } else {
            CLife3D_KLANGAUSG.Zellenausgabe(CL3DGlobals.Zellenausgabemodus, BGlobals.GDIPlus, null, MatrixPingPong, Zellenpos, true, Farbe, false);
          }
        }

        // Z is the level from Zellenfarbe shifted by 3, plus the layer, minus EbE. Example:
        // ObenUnten 5, Ausgabeebene 2 and EbE 1 give 2 + 2 - 1 = 3.
        ObenUnten -= 3;
        Klangpos.Z = ObenUnten + Ausgabeebene - CLife3D_KLANGAUSG.EbE;
      } else {
        Leerfeldpos = true;
        // ClLeerfeldpos 1 leaves Klangpos.Z at the previous cell's value.
        if (CL3DGlobals.ClLeerfeldpos == 1) { // In festgelegter Ausgabeebene
        } else if (CL3DGlobals.ClLeerfeldpos == 2) { // Vorderste Ebene
          // Z counts levels like the other cases: Grafikklang scales it by Tiefe.Y over the level
          // count, so half the count lands at Tiefe.Y / 2 and the whole count at Tiefe.Y.
          Klangpos.Z = (CL3DGlobals.Farbanzahl + CLife3D_KLANGAUSG.MatrixEbenen) / 2f;
        } else if (CL3DGlobals.ClLeerfeldpos == 3) { // Mittelebene
          Klangpos.Z = 0;
        } else if (CL3DGlobals.ClLeerfeldpos == 4) { // Rückwärtigste Ebene
          Klangpos.Z = CL3DGlobals.Farbanzahl + CLife3D_KLANGAUSG.MatrixEbenen;
        } else { // Zufallsebene
          Klangpos.Z = BGlobals.rand.Next(CL3DGlobals.Farbanzahl + CLife3D_KLANGAUSG.MatrixEbenen); // (0 .. Farbanzahl + MatrixEbenen - 1)
        }
        // The dot is drawn only for cells of at least 3 px, as one pixel placed one left and one
        // up from the cell centre. Example: Zellen_d 8 at (16, 24) fills pixel (19, 27). The using
        // block disposes the brush after the fill.
        if (CL3DGlobals.Klanggrafik && CL3DGlobals.Leerfeldpunkt && CL3DGlobals.Zellen_d >= 3) {
          Color PunktColor = CL3DGlobals.ZellenPal[(byte)DekadischeFarbe.Weiß];
          Point PunktPos = Zellenpos;
          PunktPos.X += (Int32)CL3DGlobals.Zellen_d / 2;
          PunktPos.Y += (Int32)CL3DGlobals.Zellen_d / 2;
          using (Brush PunktBrush = new SolidBrush(PunktColor)) {
            BGlobals.GDIPlus.FillRectangle(PunktBrush, PunktPos.X - 1, PunktPos.Y - 1, 1, 1);
          }
        }
      }

      return;
    } // Ende Grafikklangposition



    // Ermittlung der Zellendauer und erster Eckpunkt
    private void InitKlangpos() {
      // Zelldvar = -100..1..4
      if (CL3DGlobals.ZPGr < 0) {
        // A negative ZPGr sets how many cells each step passes: ZPGr -2 gives Zelldvar 2. Any ZPGr
        // of 0 or more steps one cell at a time.
        Zelldvar = -CL3DGlobals.ZPGr;
      } else {
        Zelldvar = 1;
      }

      // Zelldpos = Zelldvar * Gr
      if (CL3DGlobals.ZPGr > 4) {
        // Zelldpos is the pixel length of one step, and Zelldpos_Muster is the pixel size of one
        // cell. ZPGr 8 gives 8 for both; ZPGr 3 gives Zellen_d for both; ZPGr -2 with Zellen_d 6
        // gives 12 and 6, so one step spans two cells.
        Zelldpos = Zelldpos_Muster = CL3DGlobals.ZPGr;
      } else if (CL3DGlobals.ZPGr > 0) {
        Zelldpos = Zelldpos_Muster = CL3DGlobals.Zellen_d;
      } else {
        // Negativ = 1/Gr:
        Zelldpos = -CL3DGlobals.ZPGr * CL3DGlobals.Zellen_d;
        Zelldpos_Muster = CL3DGlobals.Zellen_d;
      }

      // The start column is the later of column EbS and the first visible column MatrAusgNp.X - 1,
      // with MatrAusgNp treated as 1-based. Klangpos.X is the start column's pixel offset from the
      // visible edge. Example: MatrAusgNp.X 1, EbS 3, LbS 10 and FensterGr.X 20 give start column
      // 3, Klangpos.X of 3 cells, and SpaltenAnz 10 - 3 + 1 = 8.
      if (CLife3D_KLANGAUSG.EbS + 1 >= CL3DGlobals.MatrAusgNp.X) {
        MatrixXIndex = CLife3D_KLANGAUSG.EbZ * CLife3D_KLANGAUSG.MatrixSpalten + CLife3D_KLANGAUSG.EbS;
        Klangpos.X = (CLife3D_KLANGAUSG.EbS + 1 - CL3DGlobals.MatrAusgNp.X) * Zelldpos_Muster;
        // The column count is clipped to the window width FensterGr.X when column LbS lies beyond
        // it.
        if (CLife3D_KLANGAUSG.LbS + 2 - CL3DGlobals.MatrAusgNp.X > CL3DGlobals.FensterGr.X) {
          SpaltenAnz = CL3DGlobals.FensterGr.X - (CLife3D_KLANGAUSG.EbS + 1 - CL3DGlobals.MatrAusgNp.X);
        } else {
          SpaltenAnz = CLife3D_KLANGAUSG.LbS - CLife3D_KLANGAUSG.EbS + 1;
        }
      } else {
        // Otherwise scanning starts at the first visible column. Example: MatrAusgNp.X 5, LbS 10
        // and FensterGr.X 20 give SpaltenAnz 10 + 2 - 5 = 7, which covers columns 4 to 10.
        MatrixXIndex = CLife3D_KLANGAUSG.EbZ * CLife3D_KLANGAUSG.MatrixSpalten + CL3DGlobals.MatrAusgNp.X - 1;
        Klangpos.X = 0;
        if (CLife3D_KLANGAUSG.LbS + 2 - CL3DGlobals.MatrAusgNp.X > CL3DGlobals.FensterGr.X) {
          SpaltenAnz = CL3DGlobals.FensterGr.X;
        } else {
          SpaltenAnz = CLife3D_KLANGAUSG.LbS + 2 - CL3DGlobals.MatrAusgNp.X;
        }
      }
      // Rows are bounded the same way, using EbZ, LbZ, MatrAusgNp.Y and FensterGr.Y.
      if (CLife3D_KLANGAUSG.EbZ + 1 >= CL3DGlobals.MatrAusgNp.Y) {
        Klangpos.Y = (CLife3D_KLANGAUSG.EbZ + 1 - CL3DGlobals.MatrAusgNp.Y) * Zelldpos_Muster;
        if (CLife3D_KLANGAUSG.LbZ + 2 - CL3DGlobals.MatrAusgNp.Y > CL3DGlobals.FensterGr.Y) {
          ZeilenAnz = CL3DGlobals.FensterGr.Y - (CLife3D_KLANGAUSG.EbZ + 1 - CL3DGlobals.MatrAusgNp.Y);
        } else {
          ZeilenAnz = CLife3D_KLANGAUSG.LbZ - CLife3D_KLANGAUSG.EbZ + 1;
        }
      } else {
        Klangpos.Y = 0;
        if (CLife3D_KLANGAUSG.LbZ + 2 - CL3DGlobals.MatrAusgNp.Y > CL3DGlobals.FensterGr.Y) {
          ZeilenAnz = CL3DGlobals.FensterGr.Y;
        } else {
          ZeilenAnz = CLife3D_KLANGAUSG.LbZ + 2 - CL3DGlobals.MatrAusgNp.Y;
        }
        // MatrixXIndex was built from row EbZ; this moves it down to the first visible row,
        // MatrAusgNp.Y - 1.
        MatrixXIndex += (CL3DGlobals.MatrAusgNp.Y - CLife3D_KLANGAUSG.EbZ - 1) * CLife3D_KLANGAUSG.MatrixSpalten;
      }

      // HzKlangpos2 keeps the top-left pixel, and HzKlangpos3 the bottom-right cell's pixel.
      // Example: Klangpos (24, 0) with 8 columns, 5 rows and 6 px cells gives HzKlangpos3 (66,
      // 24).
      HzKlangpos2 = Klangpos;
      links_rechts = oben_unten = true;
      Eckpunkt = 1;
      HzKlangpos3.X = Klangpos.X + (SpaltenAnz - 1) * Zelldpos_Muster;
      HzKlangpos3.Y = Klangpos.Y + (ZeilenAnz - 1) * Zelldpos_Muster;

      // Modes 4 and 5 start at the bottom-right cell, so the flat index moves on (ZeilenAnz - 1)
      // rows and (SpaltenAnz - 1) columns, and both direction flags point back.
      if (CL3DGlobals.ClKlangmodus == 4 || CL3DGlobals.ClKlangmodus == 5) { // unten_oben || rechts_links
        MatrixXIndex += (ZeilenAnz - 1) * CLife3D_KLANGAUSG.MatrixSpalten + SpaltenAnz - 1;
        Klangpos = HzKlangpos3;
        links_rechts = oben_unten = false;
      }

      // Mode 6 starts at the middle cell; with 8 columns and 5 rows, that is 4 columns and 2 rows
      // from the corner.
      if (CL3DGlobals.ClKlangmodus == 6) { // innen_außen
        MatrixXIndex += (ZeilenAnz / 2) * CLife3D_KLANGAUSG.MatrixSpalten + SpaltenAnz / 2;
        Klangpos.X += (SpaltenAnz / 2) * Zelldpos_Muster;
        Klangpos.Y += (ZeilenAnz / 2) * Zelldpos_Muster;
        links_rechts = oben_unten = false;
      }

      // Klangpos_Init tells the first scan call to use this start as it is, so the start cell is
      // sounded before any step. The Hz copies are the reference that rows, columns and laps
      // restart from.
      Klangpos_Init = true;
      HzKlangpos = Klangpos;
      HzMatrixXIndex = MatrixXIndex;
      HzSpaltenAnz = SpaltenAnz;
      HzZeilenAnz = ZeilenAnz;

      // An area no larger than one step in both directions leaves nothing to scan.
      if (SpaltenAnz <= Zelldvar && ZeilenAnz <= Zelldvar) {
        CLife3D_KLANGAUSG.ClKlangausgabe = false;
      }

      // Clearing with palette entry 0 removes the cells drawn by the previous scan.
      if (CL3DGlobals.Klanggrafik) {
        // Grafikfeld loeschen
        BGlobals.GDIPlus.Clear(CL3DGlobals.ZellenPal[0]);
      }

      return;
    } // Ende InitKlangpos



    /**************************************************************************************/
    // Die Ausgabeposition (SoundPos / Postion im Grafikfeld):
    // obenunten von Matrixindex 0 bis 20x20-1 (MatrixSpalten * ZeilenAnz - 1) (unten)
    // linksrechts von MatrixZeilenstart (MatrixXIndex = 0, 20, 40, ... MatrixGr 400 / MatrixSpalten Zeilen) bis (MatrixXIndex = 20; 40; 60; 80 ... 400) MatrixSpalten 20 (rechts)
    // Die lokal zugeordnete Variable wird als Parameter Position im internen DX-Grafikfeld ausgegeben.

    private void oben_unten_pos(Boolean Musterausgabe, ref Boolean ClKlangausgabe) {
      // Each call moves Zelldvar columns right, except right after a start or row change, when
      // Klangpos_Init is set.
      if (!Klangpos_Init) {
        SpaltenAnz -= Zelldvar;
        MatrixXIndex += Zelldvar;
        Klangpos.X += Zelldpos;
      }

      // When the row is used up, the scan moves down Zelldvar rows and back to the left edge. The
      // row offset comes from how much ZeilenAnz has shrunk: HzZeilenAnz 10, Zelldvar 2 and a new
      // ZeilenAnz of 8 put the index 2 rows below the start. Clamping ZeilenAnz to 1 keeps the
      // count from going below one row.
      if (SpaltenAnz <= 0) {
        ZeilenAnz -= Zelldvar;
        if (ZeilenAnz <= 0) {
          ZeilenAnz = 1;
        }
        SpaltenAnz = HzSpaltenAnz;
        MatrixXIndex = HzMatrixXIndex + (HzZeilenAnz - ZeilenAnz) * CLife3D_KLANGAUSG.MatrixSpalten;
        Klangpos.X = HzKlangpos.X;
        Klangpos.Y += Zelldpos;
        Klangpos_Init = true;
      }

      // With Musterausgabe, a new row start skips empty cells and the row end is trimmed, so only
      // the occupied stretch is walked.
      if (Musterausgabe) {
        if (SpaltenAnz > Zelldvar && Klangpos_Init) {
          if (CL3DGlobals.Dezimaler_Z_d) {
            Dezimal_oben_unten_pos_Init();
          } else {
            Einfach_oben_unten_pos_Init();
          }
        }
      }

      Klangpos_Init = false;
      // The scan is done once both counts are down to one step; Grafikklangposition still reads
      // the cell at the current index on this call.
      if (SpaltenAnz <= Zelldvar && ZeilenAnz <= Zelldvar) {
        ClKlangausgabe = false;
      }

      return;
    } // Ende oben_unten_pos



    /// <summary>
    /// Trims the current row, sampling every Zelldvar-th cell. The first loop moves the start past
    /// empty samples while more than one step remains. In the second loop, j resets to the full
    /// count at each occupied sample and drops by Zelldvar at each empty one. Example with Zelldvar
    /// 1 and six cells 1 0 1 0 0 0: j ends at 3, so the walk covers cells 0 to 2 and stops at the
    /// last occupied one.
    /// </summary>
    private void Einfach_oben_unten_pos_Init() {
      int Zellenwert, j, k;

      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
      while (SpaltenAnz > Zelldvar && (Zellenwert & 1) == 0) {
        MatrixXIndex += Zelldvar;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
        Klangpos.X += Zelldpos;
        SpaltenAnz -= Zelldvar;
      }

      k = MatrixXIndex;
      j = SpaltenAnz;
      for (int i = SpaltenAnz; i > Zelldvar;) {
        k += Zelldvar;
        i -= Zelldvar;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, k];
        if ((Zellenwert & 1) != 0) {
          j = SpaltenAnz;
        } else {
          j -= Zelldvar;
        }
      }

      SpaltenAnz = j;

      return;
    } // Ende Einfach_oben_unten_pos



    /// <summary>
    /// For a band of Zelldvar rows (fewer if fewer remain), checks every cell and keeps the row
    /// whose stretch from first to last occupied cell is widest. SpaltenAnz becomes that length,
    /// Klangpos.X its start, and the index its start column on the band's first row. The search
    /// ends early when a stretch covers the whole width i.
    /// </summary>
    private void Dezimal_oben_unten_pos_Init() {
      int Zellenwert;
      Int32 i = SpaltenAnz, j, Laeng, Laeng1;
      int Psound, MatrixAnfang;
      float HzKlangpos, HzKlangpos2;

      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];

      j = 0;
      if (ZeilenAnz >= Zelldvar) {
        Laeng = Zelldvar;
      } else {
        Laeng = ZeilenAnz;
      }

      Psound = MatrixAnfang = MatrixXIndex;
      HzKlangpos = HzKlangpos2 = Klangpos.X;

      while (Laeng > 0) {
        // Skips leading empty cells one at a time; at least one cell always remains, so a fully
        // empty row yields a length of 1 at its last cell.
        while (SpaltenAnz > 1 && (Zellenwert & 1) == 0) {
          MatrixXIndex += 1;
          Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
          Klangpos.X += Zelldpos_Muster;
          SpaltenAnz--;
        }

        Laeng1 = MatrixXIndex;
        Spaltenanzahl = SpaltenAnz;
        // Spaltenanzahl resets to the full count at each occupied cell and drops at each empty
        // one, so it ends as the length up to the last occupied cell.
        for (Int32 k = SpaltenAnz; k > 1;) {
          Laeng1 += 1;
          k--;
          Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, Laeng1];
          if ((Zellenwert & 1) != 0) {
            Spaltenanzahl = SpaltenAnz;
          } else {
            Spaltenanzahl -= 1;
          }
        }

        SpaltenAnz = Spaltenanzahl;

        // Only a strictly wider stretch replaces the kept one, so among equal widths the first row
        // scanned wins.
        if (SpaltenAnz > j) {
          j = SpaltenAnz;
          if (ZeilenAnz >= Zelldvar) {
            // Subtracting the rows already scanned returns the index to the band's first row.
            // Example: with Zelldvar 3, the third row (Laeng 1) moves back 2 rows.
            MatrixAnfang = MatrixXIndex - (Zelldvar - Laeng) * CLife3D_KLANGAUSG.MatrixSpalten;
          } else {
            MatrixAnfang = MatrixXIndex - (ZeilenAnz - Laeng) * CLife3D_KLANGAUSG.MatrixSpalten;
          }
          HzKlangpos2 = Klangpos.X;

          if (j >= i) {
            break;
          }
        }

        // Restores the full width and moves Psound one row down for the next row of the band.
        SpaltenAnz = i;
        Psound += CLife3D_KLANGAUSG.MatrixSpalten;
        MatrixXIndex = Psound;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
        Klangpos.X = HzKlangpos;

        Laeng--;
      }

      SpaltenAnz = j;
      MatrixXIndex = MatrixAnfang;
      Klangpos.X = HzKlangpos2;

      return;
    } // Ende Dezimal_oben_unten_pos_Init



    /// <summary>
    /// Walks rows in alternating directions, rising Zelldvar rows at each row change and flipping
    /// links_rechts. Turning from rightward to leftward restarts at the start column
    /// (HzKlangpos.X). Turning the other way restarts HzSpaltenAnz - 1 columns further left, at
    /// HzKlangpos2.X. In mode 4, the start is the bottom-right cell heading left.
    /// </summary>
    private void unten_oben_pos(Boolean Musterausgabe, ref Boolean ClKlangausgabe) {
      if (!Klangpos_Init) {
        SpaltenAnz -= Zelldvar;
        if (links_rechts) {
          MatrixXIndex += Zelldvar;
          Klangpos.X += Zelldpos;
        } else {
          MatrixXIndex -= Zelldvar;
          Klangpos.X -= Zelldpos;
        }
      }

      if (SpaltenAnz <= 0) {
        ZeilenAnz -= Zelldvar;
        if (ZeilenAnz <= 0) {
          ZeilenAnz = 1;
        }
        SpaltenAnz = HzSpaltenAnz;
        Klangpos.Y -= Zelldpos;
        if (links_rechts) {
          links_rechts = false;
          // The rows risen so far are HzZeilenAnz - ZeilenAnz, subtracted from the start index as
          // whole rows.
          MatrixXIndex = HzMatrixXIndex - (HzZeilenAnz - ZeilenAnz) * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.X = HzKlangpos.X;
        } else {
          links_rechts = true;
          MatrixXIndex = HzMatrixXIndex - (HzZeilenAnz - ZeilenAnz) * CLife3D_KLANGAUSG.MatrixSpalten - HzSpaltenAnz + 1;
          Klangpos.X = HzKlangpos2.X;
        }
        Klangpos_Init = true;
      }

      if (Musterausgabe) {
        if (SpaltenAnz > Zelldvar && Klangpos_Init) {
          if (CL3DGlobals.Dezimaler_Z_d) {
            Dezimal_unten_oben_pos_Init();
          } else {
            Einfach_unten_oben_pos_Init();
          }
        }
      }

      Klangpos_Init = false;
      if (SpaltenAnz <= Zelldvar && ZeilenAnz <= Zelldvar) {
        ClKlangausgabe = false;
      }

      return;
    } // Ende unten_oben_pos



    /// <summary>
    /// Trims the row in the same way as Einfach_oben_unten_pos_Init, stepping in the direction that
    /// links_rechts gives.
    /// </summary>
    private void Einfach_unten_oben_pos_Init() {
      int Zellenwert, i, j, k;

      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
      while (SpaltenAnz > Zelldvar && (Zellenwert & 1) == 0) {
        if (links_rechts) {
          MatrixXIndex += Zelldvar;
          Klangpos.X += Zelldpos;
        } else {
          MatrixXIndex -= Zelldvar;
          Klangpos.X -= Zelldpos;
        }
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
        SpaltenAnz -= Zelldvar;
      }

      k = MatrixXIndex;
      j = SpaltenAnz;
      for (i = SpaltenAnz; i > Zelldvar;) {
        if (links_rechts) {
          k += Zelldvar;
        } else {
          k -= Zelldvar;
        }
        i -= Zelldvar;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, k];
        if ((Zellenwert & 1) != 0) {
          j = SpaltenAnz;
        } else {
          j -= Zelldvar;
        }
      }

      SpaltenAnz = j;

      return;
    } // Ende Einfach_unten_oben_pos



    /// <summary>
    /// Works like Dezimal_oben_unten_pos_Init, but steps in the column direction that links_rechts
    /// gives and takes the band's rows upward, moving Psound one row up each time.
    /// </summary>
    private void Dezimal_unten_oben_pos_Init() {
      int Zellenwert;
      Int32 i = SpaltenAnz, j, Laeng, Laeng1;
      int Psound, MatrixAnfang;
      float HzKlangpos, HzKlangpos2;

      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];

      j = 0;
      if (ZeilenAnz >= Zelldvar) {
        Laeng = Zelldvar;
      } else {
        Laeng = ZeilenAnz;
      }

      Psound = MatrixAnfang = MatrixXIndex;
      HzKlangpos = HzKlangpos2 = Klangpos.X;

      while (Laeng > 0) {
        while (SpaltenAnz > 1 && (Zellenwert & 1) == 0) {
          if (links_rechts) {
            MatrixXIndex += 1;
            Klangpos.X += Zelldpos_Muster;
          } else {
            MatrixXIndex -= 1;
            Klangpos.X -= Zelldpos_Muster;
          }
          Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
          SpaltenAnz--;
        }

        Laeng1 = MatrixXIndex;
        Spaltenanzahl = SpaltenAnz;
        for (Int32 k = SpaltenAnz; k > 1;) {
          if (links_rechts) {
            Laeng1 += 1;
          } else {
            Laeng1 -= 1;
          }
          k--;
          Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, Laeng1];
          if ((Zellenwert & 1) != 0) {
            Spaltenanzahl = SpaltenAnz;
          } else {
            Spaltenanzahl -= 1;
          }
        }

        SpaltenAnz = Spaltenanzahl;

        if (SpaltenAnz > j) {
          j = SpaltenAnz;
          // Subtracting Laeng - 1 rows moves every candidate to the same row, Laeng - 1 rows above
          // the first row scanned. Example: Zelldvar 3, first row Laeng 3 moves up 2; the second
          // row, already one up, has Laeng 2 and moves up 1.
          MatrixAnfang = MatrixXIndex - (Laeng - 1) * CLife3D_KLANGAUSG.MatrixSpalten;
          HzKlangpos2 = Klangpos.X;

          if (j >= i) {
            break;
          }
        }

        SpaltenAnz = i;
        Psound -= CLife3D_KLANGAUSG.MatrixSpalten;
        MatrixXIndex = Psound;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
        Klangpos.X = HzKlangpos;

        Laeng--;
      }

      SpaltenAnz = j;
      MatrixXIndex = MatrixAnfang;
      Klangpos.X = HzKlangpos2;

      return;
    } // Ende Dezimal_unten_oben_pos_Init



    /// <summary>
    /// Column-wise counterpart of unten_oben_pos. Each call moves Zelldvar rows down or up
    /// according to oben_unten, and each column change moves Zelldvar columns right and flips the
    /// direction. A downward column is followed by one starting on the bottom row (HzKlangpos3.Y),
    /// an upward one by one starting on the top row. HzSpaltenAnz - SpaltenAnz is the number of
    /// columns passed.
    /// </summary>
    private void links_rechts_pos(Boolean Musterausgabe, ref Boolean ClKlangausgabe) {
      if (!Klangpos_Init) {
        ZeilenAnz -= Zelldvar;
        if (oben_unten) {
          MatrixXIndex += Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y += Zelldpos;
        } else {
          MatrixXIndex -= Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y -= Zelldpos;
        }
      }

      if (ZeilenAnz <= 0) {
        SpaltenAnz -= Zelldvar;
        if (SpaltenAnz <= 0) {
          SpaltenAnz = 1;
        }
        ZeilenAnz = HzZeilenAnz;
        Klangpos.X += Zelldpos;
        if (oben_unten) {
          MatrixXIndex = HzMatrixXIndex + (HzZeilenAnz - 1) * CLife3D_KLANGAUSG.MatrixSpalten + HzSpaltenAnz - SpaltenAnz;
          Klangpos.Y = HzKlangpos3.Y;
          oben_unten = false;
        } else {
          MatrixXIndex = HzMatrixXIndex + HzSpaltenAnz - SpaltenAnz;
          Klangpos.Y = HzKlangpos.Y;
          oben_unten = true;
        }
        Klangpos_Init = true;
      }

      if (Musterausgabe) {
        if (ZeilenAnz > Zelldvar && Klangpos_Init) {
          if (CL3DGlobals.Dezimaler_Z_d) {
            Dezimal_links_rechts_pos_Init();
          } else {
            Einfach_links_rechts_pos_Init();
          }
        }
      }

      Klangpos_Init = false;
      if (ZeilenAnz <= Zelldvar && SpaltenAnz <= Zelldvar) {
        ClKlangausgabe = false;
      }

      return;
    } // Ende links_rechts_pos



    /// <summary>
    /// Trims the current column the way Einfach_oben_unten_pos_Init trims a row, sampling every
    /// Zelldvar-th row in the direction that oben_unten gives.
    /// </summary>
    private void Einfach_links_rechts_pos_Init() {
      int Zellenwert, i, j, k;

      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
      while (ZeilenAnz > Zelldvar && (Zellenwert & 1) == 0) {
        if (oben_unten) {
          MatrixXIndex += Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y += Zelldpos;
        } else {
          MatrixXIndex -= Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y -= Zelldpos;
        }
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
        ZeilenAnz -= Zelldvar;
      }

      k = MatrixXIndex;
      j = ZeilenAnz;
      for (i = ZeilenAnz; i > Zelldvar;) {
        if (oben_unten) {
          k += Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
        } else {
          k -= Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
        }
        i -= Zelldvar;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, k];
        if ((Zellenwert & 1) != 0) {
          j = ZeilenAnz;
        } else {
          j -= Zelldvar;
        }
      }

      ZeilenAnz = j;

      return;
    } // Ende Einfach_links_rechts_pos



    /// <summary>
    /// Checks a band of Zelldvar columns to the right, moving Psound one column on each time, and
    /// keeps the column with the widest occupied stretch. Unlike the row versions, the band is not
    /// shortened when fewer columns remain.
    /// </summary>
    private void Dezimal_links_rechts_pos_Init() {
      int Zellenwert;
      Int32 i = ZeilenAnz, j = 0, Laeng, Laeng1;
      int Psound, MatrixAnfang;
      float HzKlangpos, HzKlangpos2;

      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
      Laeng = Zelldvar;
      Psound = MatrixAnfang = MatrixXIndex;
      HzKlangpos = HzKlangpos2 = Klangpos.Y;
      while (Laeng > 0) {
        while (ZeilenAnz > 1 && (Zellenwert & 1) == 0) {
          if (oben_unten) {
            MatrixXIndex += CLife3D_KLANGAUSG.MatrixSpalten;
            Klangpos.Y += Zelldpos_Muster;
          } else {
            MatrixXIndex -= CLife3D_KLANGAUSG.MatrixSpalten;
            Klangpos.Y -= Zelldpos_Muster;
          }
          Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
          ZeilenAnz--;
        }

        Laeng1 = MatrixXIndex;
        Zeilenanzahl = ZeilenAnz;
        for (Int32 k = ZeilenAnz; k > 1;) {
          if (oben_unten) {
            Laeng1 += CLife3D_KLANGAUSG.MatrixSpalten;
          } else {
            Laeng1 -= CLife3D_KLANGAUSG.MatrixSpalten;
          }
          k--;
          Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, Laeng1];
          if ((Zellenwert & 1) != 0) {
            Zeilenanzahl = ZeilenAnz;
          } else {
            Zeilenanzahl -= 1;
          }
        }

        ZeilenAnz = Zeilenanzahl;

        if (ZeilenAnz > j) {
          j = ZeilenAnz;
          // Moving back Zelldvar - Laeng columns returns the start to the band's first column.
          MatrixAnfang = MatrixXIndex - (Zelldvar - Laeng);
          HzKlangpos2 = Klangpos.Y;

          if (j >= i) {
            break;
          }
        }

        ZeilenAnz = i;
        MatrixXIndex = ++Psound;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
        Klangpos.Y = HzKlangpos;

        Laeng--;
      }

      ZeilenAnz = j;
      MatrixXIndex = MatrixAnfang;
      Klangpos.Y = HzKlangpos2;

      return;
    } // Ende Dezimal_links_rechts_pos_Init



    /// <summary>
    /// Mode 5 walks every column from bottom to top, then moves Zelldvar columns left and restarts
    /// at the bottom row (HzKlangpos.Y, which InitKlangpos set to the bottom-right cell). The new
    /// index keeps the start row and lies HzSpaltenAnz - SpaltenAnz columns left of the start.
    /// </summary>
    private void rechts_links_pos(Boolean Musterausgabe, ref Boolean ClKlangausgabe) {
      if (!Klangpos_Init) {
        ZeilenAnz -= Zelldvar;
        MatrixXIndex -= Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
        Klangpos.Y -= Zelldpos;
      }

      if (ZeilenAnz <= 0) {
        SpaltenAnz -= Zelldvar;
        if (SpaltenAnz <= 0) {
          SpaltenAnz = 1;
        }
        ZeilenAnz = HzZeilenAnz;
        Klangpos.Y = HzKlangpos.Y;
        Klangpos.X -= Zelldpos;
        MatrixXIndex = HzMatrixXIndex - HzSpaltenAnz + SpaltenAnz;
        Klangpos_Init = true;
      }

      if (Musterausgabe) {
        if (ZeilenAnz > Zelldvar && Klangpos_Init) {
          if (CL3DGlobals.Dezimaler_Z_d) {
            Dezimal_rechts_links_pos_Init();
          } else {
            Einfach_rechts_links_pos_Init();
          }
        }
      }

      Klangpos_Init = false;
      if (ZeilenAnz <= Zelldvar && SpaltenAnz <= Zelldvar) {
        ClKlangausgabe = false;
      }

      return;
    } // Ende rechts_links_pos



    /// <summary>
    /// Trims the column upward, sampling every Zelldvar-th row.
    /// </summary>
    private void Einfach_rechts_links_pos_Init() {
      int Zellenwert, i, j, k;

      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
      while (ZeilenAnz > Zelldvar && (Zellenwert & 1) == 0) {
        MatrixXIndex -= Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
        Klangpos.Y -= Zelldpos;

        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
        ZeilenAnz -= Zelldvar;
      }

      k = MatrixXIndex;
      j = ZeilenAnz;
      for (i = ZeilenAnz; i > Zelldvar;) {
        k -= Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
        i -= Zelldvar;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, k];
        if ((Zellenwert & 1) != 0) {
          j = ZeilenAnz;
        } else {
          j -= Zelldvar;
        }
      }

      ZeilenAnz = j;

      return;
    } // Ende Einfach_rechts_links_pos



    /// <summary>
    /// Checks a band of Zelldvar columns to the left, cell by cell, and keeps the column with the
    /// widest occupied stretch going up.
    /// </summary>
    private void Dezimal_rechts_links_pos_Init() {
      int Zellenwert;
      Int32 i = ZeilenAnz, j = 0, Laeng, Laeng1;
      int Psound, MatrixAnfang;
      float HzKlangpos, HzKlangpos2;

      Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
      Laeng = Zelldvar;
      Psound = MatrixAnfang = MatrixXIndex;
      HzKlangpos = HzKlangpos2 = Klangpos.Y;
      while (Laeng > 0) {
        while (ZeilenAnz > 1 && (Zellenwert & 1) == 0) {
          MatrixXIndex -= CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y -= Zelldpos_Muster;
          Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
          ZeilenAnz--;
        }

        Laeng1 = MatrixXIndex;
        Zeilenanzahl = ZeilenAnz;
        for (Int32 k = ZeilenAnz; k > 1;) {
          Laeng1 -= CLife3D_KLANGAUSG.MatrixSpalten;
          k--;
          Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, Laeng1];
          if ((Zellenwert & 1) != 0) {
            Zeilenanzahl = ZeilenAnz;
          } else {
            Zeilenanzahl -= 1;
          }
        }

        ZeilenAnz = Zeilenanzahl;

        if (ZeilenAnz > j) {
          j = ZeilenAnz;
          // Moving back Laeng - 1 columns puts every candidate in the band's leftmost column.
          MatrixAnfang = MatrixXIndex - Laeng + 1;
          HzKlangpos2 = Klangpos.Y;

          if (j >= i) {
            break;
          }
        }

        ZeilenAnz = i;
        MatrixXIndex = --Psound;
        Zellenwert = CLife3D_KLANGAUSG.MatrixX[Ausgabeebene, MatrixXIndex];
        Klangpos.Y = HzKlangpos;

        Laeng--;
      }

      ZeilenAnz = j;
      MatrixXIndex = MatrixAnfang;
      Klangpos.Y = HzKlangpos2;

      return;
    } // Ende Dezimal_rechts_links_pos_Init



    /// <summary>
    /// Spirals inward one ring at a time. Eckpunkt names the side: 1 is the top row going right, 2
    /// the right column going down, 3 the bottom row going left, and 4 the left column going up.
    /// Each side walks its length minus one step, so corners are not repeated: for 5 x 5 cells with
    /// Zelldvar 1, each side covers 4 cells, 16 in all, which is the whole outer ring.
    /// </summary>
    private void aussen_innen_pos(Boolean Musterausgabe, ref Boolean ClKlangausgabe) {
      if (Eckpunkt == 1) {
        // unten_oben - rechts
        if (Klangpos_Init) {
          // On the first call only, the counts drop by one step so the top side stops before the
          // corner; they never go below one step.
          HzSpaltenAnz -= Zelldvar;
          SpaltenAnz -= Zelldvar;
          HzZeilenAnz -= Zelldvar;
          ZeilenAnz -= Zelldvar;

          if (ZeilenAnz < Zelldvar) {
            ZeilenAnz = HzZeilenAnz = Zelldvar;
          }
          if (SpaltenAnz < Zelldvar) {
            SpaltenAnz = HzSpaltenAnz = Zelldvar;
          }

          if (Musterausgabe) {
            if (CL3DGlobals.Dezimaler_Z_d) {
              Dezimal_unten_oben_pos_Init();
            } else {
              Einfach_unten_oben_pos_Init();
            }
          }

          Klangpos_Init = false;
        } else if (u_o_pos_Init) {
          // Fall 1: Breite = 20; Höhe = 20 / EbE = 10  oben_unten
          // Fall 2: Breite = 20; Hoehe = 21 / EbE = 10 u_o_pos_Init: Programm durchlaeuft diese Sequenz immer 2-mal
          // Probleme bei aussen_innen:
          // Fall 2: Die Anzahl der Spalten und Zeilen muss bei einer einzigen Spalte und einer Zeile
          // verlassen werden, und bei 2 Spalten/Zeilen, muss links_rechts gesetzt sein (u_o_pos_Init = true)
          // Bei Fall 2 tritt wohl nur ein Knackstoern des Sounds auf.
          HzSpaltenAnz -= 2 * Zelldvar;
          // The next ring shrinks both side lengths by two steps and moves the corner one step
          // down and right. A negative length means no inner ring remains; setting the lengths to
          // 0 lets the end test stop the scan. For 5 x 5 with Zelldvar 1, the lengths go 4, 2, 0,
          // and at 0 the marker lands on the centre cell, which is still read before the scan
          // stops.
          HzZeilenAnz -= 2 * Zelldvar;
          SpaltenAnz = HzSpaltenAnz;
          ZeilenAnz = HzZeilenAnz;
          if (HzZeilenAnz < 0 || HzSpaltenAnz < 0) {
            HzZeilenAnz = HzSpaltenAnz = 0;
          } else {
            links_rechts = oben_unten = true;
            HzMatrixXIndex = HzMatrixXIndex + Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten + Zelldvar;
            MatrixXIndex = HzMatrixXIndex;
            Klangpos.X = HzKlangpos.X + Zelldpos;
            Klangpos.Y = HzKlangpos.Y + Zelldpos;
            HzKlangpos = Klangpos;
            HzKlangpos3.X -= Zelldpos;
            HzKlangpos3.Y -= Zelldpos;
            if (Musterausgabe) {
              if (CL3DGlobals.Dezimaler_Z_d) {
                Dezimal_unten_oben_pos_Init();
              } else {
                Einfach_unten_oben_pos_Init();
              }
            }
          }

          u_o_pos_Init = false;
        } else {
          SpaltenAnz -= Zelldvar;
          MatrixXIndex += Zelldvar;
          Klangpos.X += Zelldpos;
        }

        // The top side ends when one step is left; the next call sets up the right side.
        if (SpaltenAnz <= Zelldvar) {
          Eckpunkt = 2;
          l_r_pos_Init = true;
        }

      } else if (Eckpunkt == 2) {
        // Probleme bei Fenstergröße 40x40 oder 21x21: Das Bit wird nur in Zeilen 1-20 auf Spalte 20 ausgegeben.
        if (l_r_pos_Init) {
          // The right side starts HzSpaltenAnz cells right of the ring corner, at the ring's right
          // pixel edge, on its top row.
          MatrixXIndex = HzMatrixXIndex + HzSpaltenAnz;
          Klangpos.X = HzKlangpos3.X;
          Klangpos.Y = HzKlangpos.Y;
          l_r_pos_Init = false;
          if (Musterausgabe) {
            if (CL3DGlobals.Dezimaler_Z_d) {
              Dezimal_links_rechts_pos_Init();
            } else {
              Einfach_links_rechts_pos_Init();
            }
          }
        } else {
          ZeilenAnz -= Zelldvar;
          MatrixXIndex += Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y += Zelldpos;
        }

        if (ZeilenAnz <= Zelldvar) {
          ZeilenAnz = Zelldvar;
          Eckpunkt = 3;
          u_o_pos_Init = true;
        }

      } else if (Eckpunkt == 3) {
        // links - oben
        if (u_o_pos_Init) {
          // The bottom side starts at the ring's bottom-right cell, HzZeilenAnz rows and
          // HzSpaltenAnz columns from the corner, heading left.
          SpaltenAnz = HzSpaltenAnz;
          MatrixXIndex = HzMatrixXIndex + HzZeilenAnz * CLife3D_KLANGAUSG.MatrixSpalten + HzSpaltenAnz;
          Klangpos.X = HzKlangpos3.X;
          Klangpos.Y = HzKlangpos3.Y;
          links_rechts = u_o_pos_Init = false;
          if (Musterausgabe) {
            if (CL3DGlobals.Dezimaler_Z_d) {
              Dezimal_unten_oben_pos_Init();
            } else {
              Einfach_unten_oben_pos_Init();
            }
          }
        } else {
          SpaltenAnz -= Zelldvar;
          MatrixXIndex -= Zelldvar;
          Klangpos.X -= Zelldpos;
        }

        if (SpaltenAnz <= Zelldvar) {
          Eckpunkt = 4;
          l_r_pos_Init = true;
        }

      } else if (Eckpunkt == 4) {
        if (l_r_pos_Init) {
          // The left side starts at the bottom-left cell heading up. After it, Eckpunkt 1 with
          // u_o_pos_Init starts the next ring.
          ZeilenAnz = HzZeilenAnz;
          MatrixXIndex = HzMatrixXIndex + HzZeilenAnz * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.X = HzKlangpos.X;
          Klangpos.Y = HzKlangpos3.Y;
          oben_unten = l_r_pos_Init = false;
          if (Musterausgabe) {
            if (CL3DGlobals.Dezimaler_Z_d) {
              Dezimal_links_rechts_pos_Init();
            } else {
              Einfach_links_rechts_pos_Init();
            }
          }
        } else {
          ZeilenAnz -= Zelldvar;
          MatrixXIndex -= Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y -= Zelldpos;
        }

        if (ZeilenAnz <= Zelldvar) {
          ZeilenAnz = Zelldvar;
          Eckpunkt = 1;
          u_o_pos_Init = true;
        }
      }

      // The spiral ends once the ring has shrunk below one step in both directions.
      if (HzSpaltenAnz < Zelldvar && HzZeilenAnz < Zelldvar) {
        ClKlangausgabe = false;
      }

    } // Ende aussen_innen_pos



    /// <summary>
    /// Spirals outward from the middle cell. HzKlangpos and HzKlangpos3 hold the upper-left and
    /// lower-right pixel limits reached so far, and HzMatrixXIndex holds the cell at the
    /// lower-right limit. i_a_SpaltenAnz and i_a_ZeilenAnz are the distances between the limits in
    /// cells. Spaltenanzahl and Zeilenanzahl are the lap size, capped at the area HzSpaltenAnz x
    /// HzZeilenAnz.
    /// </summary>
    private void innen_aussen_pos(Boolean Musterausgabe, ref Boolean ClKlangausgabe) {
      if (Eckpunkt == 1) {
        // 1. oben_unten    2. links_rechts    3. unten_oben    4. rechts_links
        //    1                3                  3                1
        //   / \              / \                / \              / \
        //3-4   2-3        4-1   2-1          2-1   4-1        4-3   2-3
        if (Klangpos_Init) {
          // Einmalig
          Zeilenanzahl = ZeilenAnz = (Zelldvar >= HzZeilenAnz) ? HzZeilenAnz : Zelldvar;
          // On the first call, the lower-right limit is the middle cell and the upper-left limit
          // is one step above and left of it, so both spans are Zelldvar cells. Example: Zelldvar
          // 2 and Zelldpos 12 give 12 / 12 * 2 = 2. The counts start at one step, capped by the
          // area.
          Spaltenanzahl = SpaltenAnz = (Zelldvar >= HzSpaltenAnz) ? HzSpaltenAnz : Zelldvar;
          HzKlangpos.X -= Zelldpos;
          HzKlangpos.Y -= Zelldpos;
          HzKlangpos3 = Klangpos;
          i_a_ZeilenAnz = (int)((HzKlangpos3.Y - HzKlangpos.Y) / Zelldpos * Zelldvar);
          i_a_SpaltenAnz = (int)((HzKlangpos3.X - HzKlangpos.X) / Zelldpos * Zelldvar);
          Klangpos_Init = false;

        } else if (u_o_pos_Init) {
          // On a new lap, the sizes grow by two steps. Where the size still fits the area, the
          // lower-right limit moves one step down or right and the upper-left limit one step up or
          // left; otherwise the size is capped and that limit stays put. Spans are recomputed from
          // the pixel limits: limits 18 px apart with Zelldpos 6 and Zelldvar 1 give 3 cells.
          Spaltenanzahl += 2 * Zelldvar;
          Zeilenanzahl += 2 * Zelldvar;
          SpaltenAnz = Spaltenanzahl;
          ZeilenAnz = Zeilenanzahl;

          if (Zeilenanzahl <= HzZeilenAnz) {
            HzMatrixXIndex += (Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten);
            HzKlangpos3.Y += Zelldpos;
            HzKlangpos.Y -= Zelldpos;
          } else {
            ZeilenAnz = Zeilenanzahl = HzZeilenAnz;
          }
          i_a_ZeilenAnz = (int)((HzKlangpos3.Y - HzKlangpos.Y) / Zelldpos * Zelldvar);

          if (Spaltenanzahl <= HzSpaltenAnz) {
            HzMatrixXIndex += Zelldvar;
            HzKlangpos3.X += Zelldpos;
            HzKlangpos.X -= Zelldpos;
          } else {
            SpaltenAnz = Spaltenanzahl = HzSpaltenAnz;
          }
          i_a_SpaltenAnz = (int)((HzKlangpos3.X - HzKlangpos.X) / Zelldpos * Zelldvar);

          // The lap starts at the lower-right limit and heads left along the bottom row.
          MatrixXIndex = HzMatrixXIndex;
          Klangpos = HzKlangpos3;
          links_rechts = oben_unten = false;

          if (Musterausgabe) {
            if (CL3DGlobals.Dezimaler_Z_d) {
              Dezimal_unten_oben_pos_Init();
            } else {
              Einfach_unten_oben_pos_Init();
            }
          }

          u_o_pos_Init = false;

        } else {
          SpaltenAnz -= Zelldvar;
          MatrixXIndex -= Zelldvar;
          Klangpos.X -= Zelldpos;
        }

        // With the area one step wide, Eckpunkt 4 follows. Otherwise, while the lap is smaller
        // than the area, Eckpunkt 2 follows once the row count is down to one step or the area is
        // one step tall.
        if (HzSpaltenAnz <= Zelldvar) {
          Eckpunkt = 4;
          l_r_pos_Init = true;
        } else if (Spaltenanzahl < HzSpaltenAnz || Zeilenanzahl < HzZeilenAnz) {
          if (SpaltenAnz <= Zelldvar || HzZeilenAnz <= Zelldvar) {
            Eckpunkt = 2;
            l_r_pos_Init = true;
          }
        }

        // The scan ends once the lap fills the area in both directions and the current row is used
        // up.
        if (SpaltenAnz <= Zelldvar && Spaltenanzahl >= HzSpaltenAnz && Zeilenanzahl >= HzZeilenAnz) {
          ClKlangausgabe = false;
          return;
        }

      } else if (Eckpunkt == 2) {
        // 1. links_rechts   2. unten_oben   3. rechts_links   4. oben_unten
        //    1                 4                 3                 2
        //   / \               / \               / \               / \
        //2-1   4-1         4-3   2-3         2-1   4-1         4-3   2-3
        if (l_r_pos_Init) {
          // The left column starts i_a_SpaltenAnz cells left of the lower-right cell, at the
          // upper-left limit's X and the lower-right limit's Y, and heads up because oben_unten is
          // false here.
          MatrixXIndex = HzMatrixXIndex - i_a_SpaltenAnz;
          Klangpos.X = HzKlangpos.X;
          Klangpos.Y = HzKlangpos3.Y;
          l_r_pos_Init = false;
          if (Musterausgabe) {
            if (CL3DGlobals.Dezimaler_Z_d) {
              Dezimal_links_rechts_pos_Init();
            } else {
              Einfach_links_rechts_pos_Init();
            }
          }

        } else {
          ZeilenAnz -= Zelldvar;
          MatrixXIndex -= Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y -= Zelldpos;
        }

        // A one-step-tall area goes back to Eckpunkt 1 for the next lap; otherwise the top row
        // follows once the column is used up.
        if (HzZeilenAnz <= Zelldvar) {
          Eckpunkt = 1;
          u_o_pos_Init = true;
          return;
        }

        if (ZeilenAnz <= Zelldvar) {
          Eckpunkt = 3;
          u_o_pos_Init = true;
          return;
        }

      } else if (Eckpunkt == 3) {
        // 1. unten_oben     2. rechts_links    3. oben_unten     4. links_rechts
        //    1                 3                  3                 1
        //   / \               / \                / \               / \
        //3-1   2-1         4-1   2-1          2-3   4-3         4-1   2-3
        if (u_o_pos_Init) {
          // The top row starts at the upper-left limit, i_a_ZeilenAnz rows and i_a_SpaltenAnz
          // columns from the lower-right cell, and heads right. Its count is the span plus one
          // step, capped at the area width.
          SpaltenAnz = i_a_SpaltenAnz + Zelldvar;
          if (SpaltenAnz > HzSpaltenAnz) {
            SpaltenAnz = HzSpaltenAnz;
          }
          MatrixXIndex = HzMatrixXIndex - i_a_ZeilenAnz * CLife3D_KLANGAUSG.MatrixSpalten - i_a_SpaltenAnz;
          Klangpos.X = HzKlangpos.X;
          Klangpos.Y = HzKlangpos.Y;
          links_rechts = true;
          u_o_pos_Init = false;

          if (Musterausgabe) {
            if (CL3DGlobals.Dezimaler_Z_d) {
              Dezimal_unten_oben_pos_Init();
            } else {
              Einfach_unten_oben_pos_Init();
            }
          }

        } else {
          SpaltenAnz -= Zelldvar;
          MatrixXIndex += Zelldvar;
          Klangpos.X += Zelldpos;
        }

        if (SpaltenAnz <= Zelldvar) {
          Eckpunkt = 4;
          l_r_pos_Init = true;
          return;
        }

      } else if (Eckpunkt == 4) {
        if (l_r_pos_Init) {
          // The right column starts at the top of the lower-right limit's column and heads down,
          // with a count of the span plus one step, capped at the area height. When the area is
          // wider than the span, it starts one step further right.
          ZeilenAnz = i_a_ZeilenAnz + Zelldvar;
          if (ZeilenAnz > HzZeilenAnz) {
            ZeilenAnz = HzZeilenAnz;
          }
          MatrixXIndex = HzMatrixXIndex - i_a_ZeilenAnz * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.X = HzKlangpos3.X;
          Klangpos.Y = HzKlangpos.Y;
          if (HzSpaltenAnz > i_a_SpaltenAnz) {
            Klangpos.X += Zelldpos;
            MatrixXIndex += Zelldvar;
          }
          oben_unten = true;

          l_r_pos_Init = false;

          if (Musterausgabe) {
            if (CL3DGlobals.Dezimaler_Z_d) {
              Dezimal_links_rechts_pos_Init();
            } else {
              Einfach_links_rechts_pos_Init();
            }
          }

        } else {
          ZeilenAnz -= Zelldvar;
          MatrixXIndex += Zelldvar * CLife3D_KLANGAUSG.MatrixSpalten;
          Klangpos.Y += Zelldpos;
        }

        // After the right column, Eckpunkt 1 with u_o_pos_Init starts the next, larger lap.
        if (HzSpaltenAnz <= Zelldvar || ZeilenAnz <= Zelldvar) {
          Eckpunkt = 1;
          u_o_pos_Init = true;
        }
      }
    } // Ende innen_aussen_pos
  }
}
