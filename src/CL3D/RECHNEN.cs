/*
 * Advances a three-dimensional cellular automaton one generation at a time over a plane × row ×
 * column grid held by CLife3D_RECHNEN, and changes the survival and birth rules between
 * generations. Rechnen drives each step. It may first run Gestaltung to pick new rules.
 * Ebenenberechnung_parallel then counts the 26 neighbours of each cell inside the live bounding
 * box plus a one-cell margin and marks deaths and births. Afterwards Rechnen rescans the per-row
 * and per-column population tables to shrink that box, detects a constant state or five equal
 * population counts in a row, and commits the marks. Rules are bitmasks (RRLeben, RRNeue) in which
 * bit n stands for n neighbours: RRvonSchrittweite steps or randomises them, RRvonListe reads them
 * from a text list, and RRString with RRStringUmw turns them back into text. The compute pass
 * relies on bit 0x80 (alive) and bit 0x40 (to be born), so marks written during a pass do not
 * change the neighbour counts of that same pass.
 */
using System ;
using System.Windows ;
using System.Windows.Forms ;
using System.Media ;
using System.Text ;
using System.Threading ;
using zenraTra ;
using TheaterPrj ;

namespace CL3D {
/*  ########################  RECHNEN  ######################## */

  [CLSCompliant(true)]
  public class RECHNEN : AUSGABE {

    /// <summary>
    /// Scratch buffer for rule text: it is built as "Leben…" / " Neue…" by RRString, or filled with
    /// the chosen list entry by RRvonListe.
    /// </summary>
    public StringBuilder         RRText = new StringBuilder ( 127 ) ;
    private BASIS_GLOBALS        BGlobals ;
    private CLIFE3D_GLOBALS      CL3DGlobals ;
    /// <summary>
    /// Grid, bounds and population tables the class works on; not set by the constructor, so the
    /// owner must assign it before Rechnen runs, since nearly every step dereferences it.
    /// </summary>
    public  CLIFE3D              CLife3D_RECHNEN ;
    /// <summary>
    /// 0 means no generation is in progress, so the next compute call re-initialises;
    /// Ebenenberechnung_parallel sets it to 1 while working and back to 0 when all planes are done.
    /// </summary>
    private int                  RechAktion ;
    /// <summary>
    /// Next slot to overwrite in the five-entry altern ring buffer; wraps from 4 back to 0.
    /// </summary>
    private int                  alternIndex ;
    /// <summary>
    /// Starts each generation as true and is cleared whenever any cell dies or is born, so after
    /// the pass it tells whether the world stayed unchanged.
    /// </summary>
    private bool                 Hzkonstant ;
    /// <summary>
    /// Bounds of the previous generation (lower Eb*, upper Lb* per axis); unioned with the new
    /// bounds so that cells marked in either region get committed.
    /// </summary>
    private int                  EbEalt ;
    private int                  LbEalt ;
    private int                  EbZalt ;
    private int                  LbZalt ;
    private int                  EbSalt ;
    private int                  LbSalt ;
    /// <summary>
    /// Population counts of the last five generations; all five equal sets
    /// CL3DGlobals.alternierend.
    /// </summary>
    private long[]               altern = new long[ 5 ] ;

    /// <summary>
    /// Plane count of the current pass, bounding box plus one plane on each side, as set by
    /// InitGenRech.
    /// </summary>
    private int                  EbenenAnz ;                                                     /*  genutzt für passive Ebene */
    private int                  ZeilenAnz ;                                                     /*  genutzt für passive Zeile */
    private int                  SpaltenAnz ;                                                    /*  genutzt für passive Spalte */
    /// <summary>
    /// Survival rule mask copied from RRLeben at the start of a generation: a live cell with n live
    /// neighbours stays alive when bit n is set.
    /// </summary>
    private int                  LebenZelle ;
    /// <summary>
    /// Birth rule mask copied from RRNeue: an empty cell with n live neighbours is born when bit n
    /// is set.
    /// </summary>
    private int                  NeueZelle ;
    /// <summary>
    /// Plane being processed; advanced once per launched plane job, so it ends past the last plane
    /// until InitGenRech resets it.
    /// </summary>
    private int                  EbenenIndex ;                                                   /*  Indexierungshilfe für Ebene  */
    /// <summary>
    /// Flat index into the second dimension of MatrixX, computed as row * MatrixSpalten + column.
    /// </summary>
    private int                  MatrixXIndex ;                                                  /*  Indexierungshilfe für MatrixX  */
    private int                  ZproZIndex ;                                                    /*  Indexierungshilfe für ZproZ  */

/*  ----------  ----------  ---------- Rechnung ---------  ---------- ---------- */

    public RECHNEN ( BASIS_GLOBALS BasisGlobals , CLIFE3D_GLOBALS CLife3DGlobals ) : base ( BasisGlobals , CLife3DGlobals ) {
      // Both globals are kept here as well as being passed to the AUSGABE base, because the
      // methods below read them directly.
      BGlobals = BasisGlobals ;
      CL3DGlobals = CLife3DGlobals ;
    }

/*  ----------  ----------  ----------  Rechnen  ---------- ---------- ---------- */

    private delegate void ZBP_delegate ( int EbenenIndex , int[] Ebenen_Threadende , int ZeilenAnz , int SpaltenAnz , int MatrixXIndex , int ZproZIndex ) ;

    /// <summary>
    /// Performs one generation step. Rule changes via Gestaltung happen only when a new iteration
    /// starts with Gestalten set. The neighbour pass runs only if cells exist; otherwise the world
    /// is flagged extinct. The bounds rescan, the stability checks and the commit of the 0x40/0x80
    /// marks follow the pass.
    /// </summary>
    public void Rechnen ( ) {
      int                 EbE ;
      int                 EbZ ;
      int                 EbS ;
      int                 EbEHz ;
      int                 LbEHz ;
      int                 EbZHz ;
      int                 LbZHz ;
      int                 EbSHz ;
      int                 LbSHz ;

      // The single & evaluates both sides; RechAktion == 0 limits this to the start of a
      // generation, not the middle of a pass.
      if ( CL3DGlobals.Gestalten & RechAktion == 0 ) {                                           /* wenn die Welt gestaltet werden soll und eine neue Iteration beginnt  */
        if ( CL3DGlobals.konstant | CL3DGlobals.alternierend ) {                                 /*  wenn im Durchlauf vorher wenig gerechnet wurde  */
          // Rounds Generation up to the next multiple of Gen_Wechsel so that Gestaltung's periodic
          // rule change fires at once for a stuck world. Example: Gen_Wechsel 10 and Generation 23
          // step i through 10, 20, 30, giving 30; a Generation of 20 stays 20.
          int         i = CL3DGlobals.Gen_Wechsel ;
          while ( i < CL3DGlobals.Generation )
            i += CL3DGlobals.Gen_Wechsel ;
          CL3DGlobals.Generation = i ;
          // Pauses the worker through the project helper before the rule change, with the argument
          // 1000.
          BGlobals.BPrj.Arbeitsthread_pausieren ( 1000 ) ;
        }
        Gestaltung ( ) ;                                                                        /*  und die benutzungsdaten sichern bzw. abrufen */
        // GenNull is set by Gestaltung once Gen_Ende is reached; returning here leaves the grid
        // untouched.
        if ( CL3DGlobals.GenNull )                                                              /*  wenn Generation Null angezeigt und keine Eingabe vorhanden ist  */
          return ;                                                                              /*  keine Rechnung, die gesetzten Anfangswerte bleiben  */
      }

      if ( CL3DGlobals.ZellenAnz > 0 ) {
        // RechAktion is passed by reference, and the method always leaves it at 0.
        Ebenenberechnung_parallel ( ref RechAktion ) ;                                          /* Ebenenweise berechne neue Werte   */
      }
      else {                                                                                    /* Zu bearbeitende Matrix ist inaktiv  */
        // With no cells nothing can be born, so the step ends here: the world is flagged extinct
        // and Aktion 2 is raised without scanning or committing.
        RechAktion = 0 ;
        CL3DGlobals.ausgestorben = true ;
        CL3DGlobals.Aktion = 2 ;
        return ;
      }

      // Ebenenberechnung_parallel always leaves RechAktion at 0, so this block runs after every
      // computed generation.
      if ( RechAktion == 0 ) {                                                                  /* alle Zeilen sind berechnet  */
        int                iEbE ;
        int                iLbE ;
        int                iEbZ ;
        int                iLbZ ;
        int                iEbS ;
        int                iLbS ;

        // ZellenAnz and ausgestorben are rebuilt from scratch by the scan below: the count is
        // summed from ZproZ, and any non-empty row clears the extinct flag.
        CL3DGlobals.ZellenAnz = 0 ;
        CL3DGlobals.ausgestorben = true ;
        // The scan range is the previous box widened by one on each axis, because births can only
        // happen next to live cells. Lower bounds stop at 0. Example: old EbE 4 and LbE 9 scan
        // planes 10 down to 3.
        iEbE = CLife3D_RECHNEN.EbE ;
        if ( CLife3D_RECHNEN.EbE > 0 )
          iEbE -- ;
        iEbZ = CLife3D_RECHNEN.EbZ ;
        if ( CLife3D_RECHNEN.EbZ > 0 )
          iEbZ -- ;
        iEbS = CLife3D_RECHNEN.EbS ;
        if ( CLife3D_RECHNEN.EbS > 0 )
          iEbS -- ;
        iLbE = CLife3D_RECHNEN.LbE + 1 ;
        iLbZ = CLife3D_RECHNEN.LbZ + 1 ;
        iLbS = CLife3D_RECHNEN.LbS + 1 ;
        // Lower bounds start at the maximum and upper bounds at 0, so the first occupied index
        // found pulls each of them inward.
        CLife3D_RECHNEN.EbE = CLife3D_RECHNEN.MatrixEbenen ;                                    /*  setze die Schrankenvorgaben der Ebenen auf den Maximalwert  */
        CLife3D_RECHNEN.LbE = 0 ;                                                               /*  setze die Schrankenvorgaben der Ebenen auf den Minimalwert  */
        CLife3D_RECHNEN.EbZ = CLife3D_RECHNEN.MatrixZeilen ;                                    /*  setze die Schrankenvorgaben der Zeilen auf den Maximalwert  */
        CLife3D_RECHNEN.LbZ = 0 ;                                                               /*  setze die Schrankenvorgaben der Zeilen auf den Minimalwert  */
        CLife3D_RECHNEN.EbS = CLife3D_RECHNEN.MatrixSpalten ;                                   /*  setze die Schrankenvorgaben der Spalten auf den Maximalwert  */
        CLife3D_RECHNEN.LbS = 0 ;                                                               /*  setze die Schrankenvorgaben der Spalten auf den Minimalwert  */
        // Planes and rows are walked from high to low, so the first non-empty row met in a plane
        // is that plane's highest occupied row.
        for ( EbE = iLbE ; EbE >= iEbE ; EbE -- ) {                                             /*  analysiere Ebenen  */
          for ( EbZ = iLbZ ; EbZ >= iEbZ ; EbZ -- ) {
            // ZproZ[plane, row] is the live-cell count of that row, kept up to date by the compute
            // pass.
            if ( CLife3D_RECHNEN.ZproZ [ EbE , EbZ ] != 0 ) {
              if ( CLife3D_RECHNEN.LbE < EbE )                                                  /*  wenn kleinerer Wert zurückgeschrieben werden soll, dann schreibe ihn  */
                CLife3D_RECHNEN.LbE = EbE ;
              if ( CLife3D_RECHNEN.LbZ < EbZ )                                                  /*  wenn kleinerer Wert zurückgeschrieben werden soll, dann schreibe ihn  */
                CLife3D_RECHNEN.LbZ = EbZ ;
              CL3DGlobals.ausgestorben = false ;                                                /*  merke: es sind nicht alle Ebenen, Zeilen und Spalten leergestorben  */
              // After the break EbZ still points at the row just found, so the next loop starts
              // there and also adds that row's count.
              break ;
            }
          }                                                                                     /*  ist eine Zeile intakt, Analyse der Spalten  */
          // The test fails only when the plane had no non-empty row, and then the summing loop is
          // skipped.
          if ( EbZ >= iEbZ ) {                                                                  /*  wenn die Ebene leergestorben ist, weiterspringen  */
            for ( ; EbZ >= iEbZ ; EbZ -- ) {
              if ( CLife3D_RECHNEN.ZproZ [ EbE , EbZ ] != 0 ) {
                // Only rows add to ZellenAnz; the column pass below tracks bounds only, so no cell
                // is counted twice.
                CL3DGlobals.ZellenAnz += CLife3D_RECHNEN.ZproZ [ EbE , EbZ ] ;                  /*  die anzahl der Leben einer Ebene rechnen  */
                if ( CLife3D_RECHNEN.EbE > EbE )                                                /*  wenn kleinster Wert zurückgeschrieben werden soll, dann schreibe ihn  */
                  CLife3D_RECHNEN.EbE = EbE ;
                if ( CLife3D_RECHNEN.EbZ > EbZ )                                                /*  wenn kleinster Wert zurückgeschrieben werden soll, dann schreibe ihn  */
                  CLife3D_RECHNEN.EbZ = EbZ ;
              }
            }
          }
          // Same top-down search over ZproS[plane, column] gives the highest occupied column; the
          // loop after it finds the lowest.
          for ( EbS = iLbS ; EbS >= iEbS ; EbS -- ) {                                           /*  analysiere Spalten einer intakten Ebene  */
            if ( CLife3D_RECHNEN.ZproS [ EbE , EbS ] != 0 ) {
              if ( CLife3D_RECHNEN.LbS < EbS )                                                  /*  wenn kleinerer Wert zurückgeschrieben werden soll, dann schreibe ihn  */
                CLife3D_RECHNEN.LbS = EbS ;
              break ;
            }
          }
          if ( EbS >= iEbS ) {                                                                  /*  wenn die Spalte leergestorben ist, weiterspringen  */
            for ( ; EbS >= iEbS ; EbS -- ) {
              if ( CLife3D_RECHNEN.ZproS [ EbE , EbS ] != 0 )
                if ( CLife3D_RECHNEN.EbS > EbS )                                                /*  wenn kleinster Wert zurückgeschrieben werden soll, dann schreibe ihn  */
                  CLife3D_RECHNEN.EbS = EbS ;
            }
          }
        }
        if ( CL3DGlobals.ausgestorben ) {                                                       /*  wenn der Weltzustand die Überprüfung nicht bestanden hat, rücksetze Schranken  */
          CLife3D_RECHNEN.LbE = CLife3D_RECHNEN.EbE = 0 ;
          CLife3D_RECHNEN.LbZ = CLife3D_RECHNEN.EbZ = 0 ;
          CLife3D_RECHNEN.LbS = CLife3D_RECHNEN.EbS = 0 ;
        }

        // konstant is true only when the pass neither killed nor created a cell.
        CL3DGlobals.konstant = Hzkonstant ;
        CL3DGlobals.alternierend = false ;
        // Aktion 2 is set after every completed generation.
        CL3DGlobals.Aktion = 2 ;                                                      /*  anstelle des Schalters Akt <> 0, jetzt   speziell AktionsFlag required  */

        // Stores the population in the ring buffer. After a new edit (NeueEingabe bit 0) the
        // buffer is seeded with five different values, N+1 to N+5, so the all-equal test cannot
        // fire until five real generations have been recorded.
        if ( ! CL3DGlobals.konstant ) {                                                         /*  wenn die Welt nicht konstant ist, berechne alternierend  */
          altern [ alternIndex ] = CL3DGlobals.ZellenAnz ;                                      /*  sichert den Zustand der Welt  */
          if ( ( CLife3D_RECHNEN.NeueEingabe & 1 ) != 0 ) {                                     /*  ist eine neue Eingabe vorgenommen   */
            altern [ 0 ] = CL3DGlobals.ZellenAnz + 1 ;
            altern [ 1 ] = CL3DGlobals.ZellenAnz + 2 ;
            altern [ 2 ] = CL3DGlobals.ZellenAnz + 3 ;
            altern [ 3 ] = CL3DGlobals.ZellenAnz + 4 ;
            altern [ 4 ] = CL3DGlobals.ZellenAnz + 5 ;
          }
          if ( ( ++ alternIndex ) > 4 )
            alternIndex = 0 ;
          // Non-short-circuit & compares all entries; five equal counts are taken as a repeating
          // state, and the generation counter then stands still.
          if ( altern [ 0 ] == altern [ 1 ] & altern [ 0 ] == altern [ 2 ] &
               altern [ 0 ] == altern [ 3 ] & altern [ 0 ] == altern [ 4 ] )
            CL3DGlobals.alternierend = true ;
        }
        if ( ! CL3DGlobals.alternierend & ! CL3DGlobals.konstant )                              /*  wenn der Weltzustand nicht mehr gleich ist  */
          CL3DGlobals.Generation ++ ;                                                           /*  erhöhe die Generation  */

/*   zurücksetzen der alten Schrankenwerte auf Min und Max  */
      if ( ( CLife3D_RECHNEN.Transfer & 1 ) != 0 |
           ( CLife3D_RECHNEN.NeueEingabe & 1 ) != 0 ) {
        EbEalt = 1 ;
        LbEalt = CLife3D_RECHNEN.MatrixEbenen - 2 ;
        EbZalt = 1 ;
        LbZalt = CLife3D_RECHNEN.MatrixZeilen - 2 ;
        EbSalt = 1 ;
        LbSalt = CLife3D_RECHNEN.MatrixSpalten - 2 ;
        // Clearing with 0xFE affects only bit 0; any other transfer bits, such as 0x04 used by the
        // compute pass, are kept.
        CLife3D_RECHNEN.Transfer &= 0xFE ;                                                      /*  lösche die Transferinformation, es ist zurück gesetzt  */
        CLife3D_RECHNEN.NeueEingabe &= 0xFE ;                                                   /*  lösche die Bearbeitungsinformation, es ist zurück gesetzt  */
      }

/*   Bestimmung des zu bearbeitenden Ausschnitts aus der Matrix  */
      if ( CLife3D_RECHNEN.EbE != 0 & CLife3D_RECHNEN.EbE <= EbEalt )
        EbEHz = CLife3D_RECHNEN.EbE ;
      else
        EbEHz = EbEalt ;
      if ( CLife3D_RECHNEN.LbE >= LbEalt )
        LbEHz = CLife3D_RECHNEN.LbE ;
      else
        LbEHz = LbEalt ;
      if ( CLife3D_RECHNEN.EbZ != 0 & CLife3D_RECHNEN.EbZ <= EbZalt )
        EbZHz = CLife3D_RECHNEN.EbZ ;
      else
        EbZHz = EbZalt ;
      if ( CLife3D_RECHNEN.LbZ >= LbZalt )
        LbZHz = CLife3D_RECHNEN.LbZ ;
      else
        LbZHz = LbZalt ;
      if ( CLife3D_RECHNEN.EbS != 0 & CLife3D_RECHNEN.EbS <= EbSalt )
        EbSHz = CLife3D_RECHNEN.EbS ;
      else
        EbSHz = EbSalt ;
      if ( CLife3D_RECHNEN.LbS >= LbSalt )
        LbSHz = CLife3D_RECHNEN.LbS ;
      else
        LbSHz = LbSalt ;
      // The new bounds become the old ones only for a non-empty world; after extinction the last
      // real box is kept for the next commit.
      if ( CLife3D_RECHNEN.EbZ != 0 ) {
        EbEalt = CLife3D_RECHNEN.EbE ;
        LbEalt = CLife3D_RECHNEN.LbE ;
        EbZalt = CLife3D_RECHNEN.EbZ ;
        LbZalt = CLife3D_RECHNEN.LbZ ;
        EbSalt = CLife3D_RECHNEN.EbS ;
        LbSalt = CLife3D_RECHNEN.LbS ;
      }

      // Commits the marks inside the union box. EbZ serves as a flat index: it starts at row *
      // MatrixSpalten + first column, the inner loop moves along the row, and the outer step jumps
      // to the next row's start. Example: 10 columns, rows 2 to 3, columns 4 to 6 visit 24–26,
      // then 34–36, and stop at 44.
      for ( EbE = EbEHz ; EbE <= LbEHz ; EbE ++ )                                               /*  von der alten kleiner Ebene bis zur alten größerer Ebene  */
        for ( EbZ = EbZHz * CLife3D_RECHNEN.MatrixSpalten + EbSHz ;
              EbZ <= LbZHz * CLife3D_RECHNEN.MatrixSpalten + EbSHz ;
              EbZ += CLife3D_RECHNEN.MatrixSpalten - ( LbSHz - EbSHz + 1 ) )                    /*  von der alten kleiner Zeile bis zur alten größerer Zeile  */
          for ( EbS = LbSHz - EbSHz ;
                EbS >= 0 ;
                EbS -- , EbZ ++ ) {                                                             /*  von der alten kleiner Spalte bis zur alten größerer Spalte  */
            // A cell value of exactly 192 (0xC0, alive and birth bit) is left as it is. Other
            // non-zero cells with 0x40 get 0x80 and become alive. A cell the pass set to exactly
            // 0x80 to mark it dying has no 0x40 and is cleared to 0.
            if ( CLife3D_RECHNEN.MatrixX [ EbE , EbZ ] != 0 &                                   /*  wenn die Zelle einen Inhalt hat  */
                 CLife3D_RECHNEN.MatrixX [ EbE , EbZ ] != 192 )
              if ( ( CLife3D_RECHNEN.MatrixX [ EbE , EbZ ] & 0x40 ) != 0 )                      /*  wenn die Zelle entstehen mag  */
                CLife3D_RECHNEN.MatrixX [ EbE , EbZ ] |= 0x80 ;                                 /*  entstanden  */
              else
                CLife3D_RECHNEN.MatrixX [ EbE , EbZ ] = 0 ;                                     /*  ansonsten gestorben.  */
          }
      // In an extinct world Gestaltung runs here again, so a rule change and the display flags
      // follow in the same step.
      if ( CL3DGlobals.Gestalten & CL3DGlobals.ausgestorben ) {                                 /*  wenn es nichts zu Rechnen gibt, sondern zu gestalten aibt  */
        Gestaltung ( ) ;                                                                        /*  versichtbare Daten sichern bzw. abrufen  */
      }
      }
    }

/* angepasste für multithreading   ----------  Ebenenberechnung_parallel  ---------- */
    private void Ebenenberechnung_parallel ( ref int RechAktion ) {
      // A one-element array lets every plane job increment the same counter through Interlocked.
      int[]               Ebenen_Threadende ;
      ZBP_delegate        dZBP ;
      int                 i ;

      Ebenen_Threadende = new int[ 1 ] ;

      // Initialisation happens at the start of a generation, or again when Transfer bit 0x04 asks
      // for it; that bit is cleared so the request is handled once.
      if ( RechAktion == 0 | ( CLife3D_RECHNEN.Transfer & 0x04 ) != 0 ) {
        RechAktion = 1 ;
        Hzkonstant = true ;                                                                        /*  dieser Generationswechsel geht davon aus, daß der Zustand konstant ist  */
        CLife3D_RECHNEN.Transfer &= 0xFB ;
        InitGenRech ( ) ;
      }

      dZBP = new ZBP_delegate ( Zeilenberechnung_parallel ) ;
      // Starts one asynchronous job per plane. Each job gets its own copies of the row count,
      // column count, start index and row index, so all planes begin at the same row and column.
      // Only EbenenIndex differs between the jobs.
      for ( i = 0 ; i < EbenenAnz ; i ++ ) {
        dZBP.BeginInvoke ( EbenenIndex , Ebenen_Threadende , ZeilenAnz , SpaltenAnz , MatrixXIndex , ZproZIndex , null , null ) ;
        EbenenIndex ++ ;
      }
      // Waits until every plane job has reported completion, pausing 1 per check through the
      // project helper; the commit in Rechnen must not start before all counts are done.
      while ( Ebenen_Threadende [ 0 ] < EbenenAnz )
        BGlobals.BPrj.Arbeitsthread_pausieren ( 1 ) ;
      RechAktion = 0 ;
    }

/*   ----------  Zeilenberechnung_parallel  ---------- */
    private void Zeilenberechnung_parallel ( int EbenenIndex , int[] Ebenen_Threadende , int ZeilenAnz , int SpaltenAnz , int MatrixXIndex , int ZproZIndex ) {
      int                 Index ;
      int                 j ;
      
      while ( ZeilenAnz > 0 ) {
        short                 MatrixXWert ;
        short                 Ergebnis ;

        j = SpaltenAnz ;
        // Index is the column number for ZproS; it restarts at the box's first column (EbS − 1) on
        // every row.
        Index = CLife3D_RECHNEN.EbS - 1 ;
        while ( j > 0 ) {
          MatrixXWert = CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex ] ;
          Ergebnis = 0 ;

      /*   Rechung für Nachbarorte  */
          if ( Ergebnis == 0 ) {
            // Neighbour offsets: ±1 moves one column, ±MatrixSpalten one row, and the first array
            // index moves one plane. The margin loop in Rechnen keeps plane, row and column 0 and
            // size−1 out of the scanned range, so these reads stay inside the array.
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex + 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex - 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
          }
          // The 8 neighbours in the same plane; with the 18 above and below that makes 26 in
          // total.
          if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex - 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex + 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
    
      /*   wenn die Zelle Leben hat  */
          if ( ( MatrixXWert & 0x80 ) != 0 ) {
            // The rule mask is tested at bit Ergebnis. Example: LebenZelle 0x30 (bits 4 and 5)
            // with 5 neighbours gives (0x30 >> 5) & 1 = 1, so the cell survives; with 3 neighbours
            // it dies.
            if ( ( LebenZelle >> Ergebnis & 1 ) != 0 ) {
              CLife3D_RECHNEN.Farbbits ( false , MatrixXIndex , EbenenIndex ) ;                 /*  wenn die Zelle weiter leben kann, für neue Farbe sichern  */
            }
            else {
              Hzkonstant = false ;
                CLife3D_RECHNEN.ZproS [ EbenenIndex , Index ] -- ;                                /*  wenn die Zelle sterben soll, Leben updaten  */
                CLife3D_RECHNEN.ZproZ [ EbenenIndex , ZproZIndex ] -- ;
                // A dying cell is set to exactly 0x80. It still counts as alive for later
                // neighbours in this pass, and the commit in Rechnen clears it because 0x40 is not
                // set.
                CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex ] = 0x80 ;
            }
          }
          else if ( ( NeueZelle >> Ergebnis & 1 ) != 0 ) {                                      /*  wenn die Zelle neu Leben kann  */
              CLife3D_RECHNEN.Farbbits ( false , MatrixXIndex , EbenenIndex ) ;                 /*  für neue Farbe sichern  */
              Hzkonstant = false ;
              CLife3D_RECHNEN.ZproS [ EbenenIndex , Index ] ++ ;                                /*  Leben updaten  */
              CLife3D_RECHNEN.ZproZ [ EbenenIndex , ZproZIndex ] ++ ;
              CLife3D_RECHNEN.MatrixX [ EbenenIndex , MatrixXIndex ] |= 0x40 ;
          }

          MatrixXIndex ++ ;
          j -- ;
          Index ++ ;

        }

    /*   Ergebnis für den nächsten durchgang vorbereiten  */
        MatrixXIndex += CLife3D_RECHNEN.MatrixSpalten - SpaltenAnz ;
        ZproZIndex ++ ;
        ZeilenAnz -- ;
      }

    /*   melde den Abschluss dieser Ebene  */
      System.Threading.Interlocked.Increment ( ref Ebenen_Threadende [ 0 ] ) ;
    }


/* seriell   --- Ebenenberechnung_seriell  ---------- */
    private void Ebenenberechnung_seriell ( ref int RechAktion ) {
      int                 i ;
      int                 j ;
      int                 k ;
      short               MatrixXWert ;
      short               Ergebnis ;

      if ( RechAktion == 0 | ( CLife3D_RECHNEN.Transfer & 0x04 ) != 0 ) {                       /* zu Beginn eines Neurechnens einmalig gesetzt  */
        RechAktion = 1 ;
        Hzkonstant = true ;                                                                        /*  dieser Generationswechsel geht davon aus, daß der Zustand konstant ist  */
        CLife3D_RECHNEN.Transfer &= 0xFB ;
        InitGenRech ( ) ;
      }

      i = EbenenIndex ;
      j = SpaltenAnz ;
      // k is the ZproS column index for the current row, starting at the box's first column.
      k = CLife3D_RECHNEN.EbS - 1 ;
      if ( ZeilenAnz > 0 ) {
        while ( j > 0 ) {
          MatrixXWert = CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex ] ;
          Ergebnis = 0 ;

      /*   facherweise zählen  */
          if ( Ergebnis == 0 ) {
            // Same 26-neighbour count and same marking as Zeilenberechnung_parallel.
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i + 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
              Ergebnis ++ ;
            if ( ( CLife3D_RECHNEN.MatrixX [ i - 1 , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
              Ergebnis ++ ;
          }
          if ( ( CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex - 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex - CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex + 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten + 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten ] & 0x80 ) != 0 )
            Ergebnis ++ ;
          if ( ( CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex + CLife3D_RECHNEN.MatrixSpalten - 1 ] & 0x80 ) != 0 )
            Ergebnis ++ ;
    
      /*   wenn die Zelle Leben hat  */
          if ( ( MatrixXWert & 0x80 ) != 0 ) {
            if ( ( LebenZelle >> Ergebnis & 1 ) != 0 ) {
              CLife3D_RECHNEN.Farbbits ( false , MatrixXIndex , i ) ;                           /*  wenn die Zelle weiter leben kann, für neue Farbe sichern  */
            }
            else {
              Hzkonstant = false ;
              CLife3D_RECHNEN.ZproS [ i , k ] -- ;                                              /*  wenn die Zelle sterben soll, Leben updaten  */
              CLife3D_RECHNEN.ZproZ [ i , CLife3D_RECHNEN.ZproZIndex ] -- ;
              CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex ] = 0x80 ;
            }
          }
          else if ( ( NeueZelle >> Ergebnis & 1 ) != 0 ) {                                      /*  wenn die Zelle neu Leben kann  */
              CLife3D_RECHNEN.Farbbits ( false , MatrixXIndex , i ) ;                           /*  für neue Farbe sichern  */
              Hzkonstant = false ;
              CLife3D_RECHNEN.ZproS [ i , k ] ++ ;                                              /*  Leben updaten  */
              CLife3D_RECHNEN.ZproZ [ i , CLife3D_RECHNEN.ZproZIndex ] ++ ;
              CLife3D_RECHNEN.MatrixX [ i , MatrixXIndex ] |= 0x40 ;
          }

          MatrixXIndex ++ ;
          j -- ;
          k ++ ;

        }
      }

      // ZeilenAnz counts down once per call; when it reaches 0 the current plane is finished.
      ZeilenAnz -- ;                                                                            /*  gilt des alle Zeilen  */
      if ( ZeilenAnz <= 0 ) {                                                                   /*  der Ebenenindex wird erst verwandt wenn die Zeilen axgearbeitet sind  */
        EbenenAnz -- ;                                                                          /*  nächste Ebene vorbereiten bzw. nichts gefunden  */
        if ( EbenenAnz <= 0 ) {                                                                 /*  berechnung im letzten Aufrauf abgeschlossen  */
          RechAktion = 0 ;                                                                      /*  rechenschritt ist fertig  */
          return ;                                                                              /*  return aus der Routine bei fertiger Rechunng  */
        }
        // Re-arms the row, column and index counters for the next plane; the method returns before
        // the row advance below.
        InitEbenenRech ( ) ;
        return ;
      }

    /*   Ergebnis für den nächsten durchgang vorbereiten  */
      MatrixXIndex += CLife3D_RECHNEN.MatrixSpalten - SpaltenAnz ;
      ZproZIndex ++ ;
    }

/*   Initialisierung für neue Ebene bei der Ebenenberechnung  */
    private void InitEbenenRech ( ) {
      // Counts include one row and one column of margin on each side. Example: EbZ 3 and LbZ 6
      // give 6 rows (2 to 7).
      ZeilenAnz = CLife3D_RECHNEN.LbZ - CLife3D_RECHNEN.EbZ + 3 ;
      SpaltenAnz = CLife3D_RECHNEN.LbS - CLife3D_RECHNEN.EbS + 3 ;
      EbenenIndex ++ ;
      // Start of the next plane's box at row EbZ−1, column EbS−1, as a flat index.
      MatrixXIndex = ( CLife3D_RECHNEN.EbZ - 1 ) * CLife3D_RECHNEN.MatrixSpalten + CLife3D_RECHNEN.EbS - 1 ;
      ZproZIndex = CLife3D_RECHNEN.EbZ - 1 ;
    }

/*   Initalisierung der Generationsberechnung  */
    private void InitGenRech ( ) {
      // The rule masks are copied once per generation, so a rule change by Gestaltung only takes
      // effect at the next generation start.
      LebenZelle = CL3DGlobals.RRLeben ;
      NeueZelle = CL3DGlobals.RRNeue ;
      if ( CL3DGlobals.ZellenAnz != 0 ) {
        // Bounds plus one margin on each side. Example: EbE 5 and LbE 7 give 5 planes starting at
        // index 4. With EbZ 3, EbS 2 and 20 columns, MatrixXIndex = 2 * 20 + 1 = 41, which is row
        // 2, column 1.
        EbenenAnz = CLife3D_RECHNEN.LbE - CLife3D_RECHNEN.EbE + 3 ;                             /* Ebenenanzahl für die folgende Berechnung  */
        ZeilenAnz = CLife3D_RECHNEN.LbZ - CLife3D_RECHNEN.EbZ + 3 ;                             /* Zeilenanzchal für die folgende Berechnung  */
        SpaltenAnz = CLife3D_RECHNEN.LbS - CLife3D_RECHNEN.EbS + 3 ;                            /* Spaltenanzahl für die folgende Berechnung  */
        EbenenIndex = CLife3D_RECHNEN.EbE - 1 ;                                                 /* Setze den Index auf die erste Ebene  */
        MatrixXIndex = ( CLife3D_RECHNEN.EbZ - 1 ) * CLife3D_RECHNEN.MatrixSpalten + CLife3D_RECHNEN.EbS - 1 ;
        ZproZIndex = CLife3D_RECHNEN.EbZ - 1 ;
      }
      else
        EbenenAnz = ZeilenAnz = SpaltenAnz = 0 ;
    }

/*   Gestaltung der Generation bzw. des Ergebnisses   ########################  */
    private void Gestaltung ( ) {
      // && binds tighter than ||, so the rules change every Gen_Wechsel generations after 0, or at
      // any generation when the world is extinct.
      if ( CL3DGlobals.Generation > 0 &&                                                        /*  bei Generation > 0 regelmäßig'   */
           CL3DGlobals.Generation % CL3DGlobals.Gen_Wechsel == 0 || CL3DGlobals.ausgestorben ) {/*  oder wenn ausgestorben'  */
        // ausRRListe chooses between taking rules from the RRAdr text list and computing them from
        // the step widths.
        if ( CL3DGlobals.ausRRListe )
          RRvonListe ( ) ;
        else
          RRvonSchrittweite ( ) ;
      }
      // Warns with a sound and a message box once the generation counter reaches Gen_Ende − 1, if
      // Gen0_Nachfrage asks for it. Texts are indexed by User_Language − 1.
      if ( CL3DGlobals.Generation == CL3DGlobals.Gen_Ende - 1 &
         CL3DGlobals.Gen0_Nachfrage )                                                           /*  gibt eine Anzeige kurz vor der Generation Null in einer Messagebox aus  */
        {
        SystemSounds.Exclamation.Play ( ) ;
            StringBuilder mbStr = new StringBuilder ( 127 ) ;
            mbStr.Append ( BGlobals.ProgrammNr ) ;
            mbStr.Append ( ". " ) ;
            mbStr.Append ( CLIFE3D_TEXTE.ProjektTexte [ BGlobals.User_Language - 1 , 0 ] ) ;
            MessageBox.Show ( CLIFE3D_TEXTE.MessageBoxTexte [ BGlobals.User_Language - 1 , 3 ] ,
                              mbStr.ToString ( ) , MessageBoxButtons.OK , MessageBoxIcon.Asterisk ) ;
        }
      // 255 in Gestalten_Neu requests a full redraw.
      if ( CL3DGlobals.ausgestorben )
        CLife3D_RECHNEN.Gestalten_Neu = 255 ;
      if ( CL3DGlobals.Generation >= CL3DGlobals.Gen_Ende ) {                                   /*  wenn die letzte Generation erreicht ist  */
        // Sets both GenNull flags; Rechnen then stops computing at its next iteration start.
        CL3DGlobals.GenNull = CL3DGlobals.HzGenNull = true ;
        CLife3D_RECHNEN.Gestalten_Neu = 255 ;                                  /*  und setze für den letzten Aufruf des Hauptthreads alle Anzeigebedingungen  */
      }
    }

/*   RR für den Generationswechsel über Zuallschrittweite  */
    private void RRvonSchrittweite ( ) {
      int                 hzRRLeben ;
      int                 hzRRNeue ;

      if ( CL3DGlobals.Schrw_Zufall) {
        CL3DGlobals.RRLeben = CL3DGlobals.Gen0_RRLeben ;                                        /*  beginnt von Vorne  */
        CL3DGlobals.RRNeue = CL3DGlobals.Gen0_RRNeue ;
        // Random.Next(n + 1) yields 0 to n, so each rule moves by up to its full step width.
        hzRRLeben = BGlobals.rand.Next ( CL3DGlobals.Schrw_Leben + 1 ) ;
        hzRRNeue = BGlobals.rand.Next ( CL3DGlobals.Schrw_Neue + 1 ) ;
      }
      else {                                                                       /*  berechne die Schrittweite  */
        int         i ;
        // With Schrw_Neue 0 the wrap test gives 0 and Leben steps on every call. Otherwise i is
        // the room left before 2^27 minus the doubled step. Example: RRNeue 2^27 − 4 and
        // Schrw_Neue 3 give 4 − 6 = −2, so Leben steps, and Neue becomes (2^27 + 2) mod 2^27 = 2.
        if ( CL3DGlobals.Schrw_Neue == 0 )
          i = 0 ;                                                                              /*  kein Überlauf der Schrittweite  */
        else
          i = 134217728 - CL3DGlobals.RRNeue ;
        i -= CL3DGlobals.Schrw_Neue * 2 ;
        if ( i <= 0 )
          hzRRLeben = CL3DGlobals.Schrw_Leben ;                                                /*  setze Leben ein  */
        else
          hzRRLeben = 0 ;
        hzRRNeue = CL3DGlobals.Schrw_Neue ;                                                    /*  erhöhe das Neue  */
      }
      // Doubling keeps bit 0 of RRNeue out of the step, so its parity never changes here.
      hzRRNeue *= 2 ;
      CL3DGlobals.RRLeben += hzRRLeben ;
      CL3DGlobals.RRNeue += hzRRNeue ;
      // 134217728 is 2^27, which keeps only bits 0–26, neighbour counts 0 to 26.
      CL3DGlobals.RRLeben %= 134217728 ;
      CL3DGlobals.RRNeue %= 134217728 ;
      RRString ( ) ;
    }

/*   RR für den Generationswechsel über Liste  */
    private void RRvonListe ( ) {
      TheaterPrj.ALMEZO_THEATER Theater ;

      RRText.Remove ( 0 , RRText.Length ) ;
      RRText.Insert ( 0 , "Leben" ) ;
      // The dialog is refreshed only when this window has an ALMEZO_THEATER MDI parent whose
      // sequence dialog is owned by this window.
      Theater = CL3DGlobals.Color3DLIFE.MdiParent as TheaterPrj.ALMEZO_THEATER ;
      if ( CL3DGlobals.Schrw_Leben <= 0 | 
           CL3DGlobals.Schrw_Leben > CL3DGlobals.Schrw_Neue | 
           CL3DGlobals.Schrw_Leben > 25 ) {                                                     /*  wenn erste Anzeige oder unzulässige werte  */
        CL3DGlobals.Schrw_Leben = 1 ;
        SystemSounds.Beep.Play ( ) ;
        if ( Theater != null )
          if ( ( Theater.TheaterGlobals.CL3D_Ablauf_Dialog != null ) &&
               ( Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Owner == CL3DGlobals.Color3DLIFE ) )
            Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Gestalten_Init ( true , false ) ;            /*  mache eine Anzeige im Dialog  */
      }
      if ( CL3DGlobals.Schrw_Neue <= 0 | 
           CL3DGlobals.Schrw_Neue < CL3DGlobals.Schrw_Leben | 
           CL3DGlobals.Schrw_Neue > 25 ) {                                                      /*  wenn erste Anzeige oder unzulässige werte  */
        CL3DGlobals.Schrw_Neue = 25 ;
        SystemSounds.Beep.Play ( ) ;
        if ( Theater != null )
          if ( ( Theater.TheaterGlobals.CL3D_Ablauf_Dialog != null ) &&
               ( Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Owner == CL3DGlobals.Color3DLIFE ) )
            Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Gestalten_Init ( true , false ) ;            /*  mache eine Anzeige im Dialog  */
      }
      // Random index in Schrw_Leben − 1 to Schrw_Neue − 1 (0-based). Example: 3 and 5 give Next(3)
      // + 2, that is 2 to 4.
      if ( CL3DGlobals.Schrw_Zufall)                                                            /*  errechne neues RRIndex  */
        CL3DGlobals.RRIndex = BGlobals.rand.Next ( CL3DGlobals.Schrw_Neue - CL3DGlobals.Schrw_Leben + 1 ) + ( CL3DGlobals.Schrw_Leben - 1 ) ;
      else {
        // Sequential mode steps one entry and wraps to the first allowed entry once it passes the
        // last one or is below the range.
        CL3DGlobals.RRIndex ++ ;
        if ( CL3DGlobals.RRIndex >= CL3DGlobals.Schrw_Neue | 
             CL3DGlobals.RRIndex < CL3DGlobals.Schrw_Leben - 1 )
          CL3DGlobals.RRIndex = CL3DGlobals.Schrw_Leben - 1 ;
      }
      RRText.Remove ( 0 , RRText.Length ) ;                                                     /*  lese die Regel aus der Liste  */
      RRText.Insert ( 0 , CL3DGlobals.RRAdr [ CL3DGlobals.RRIndex ].ToString ( ) ) ;
      // The dialog is refreshed only when RREingUmw reports success; on failure no refresh is
      // triggered here.
      if ( CL3DGlobals.Color3DLIFE.CL3DProcs.RREingUmw ( ref CL3DGlobals.RRLeben , ref CL3DGlobals.RRNeue , RRText.ToString ( ) ) ) {               /*  und übergebe sie in den internen Index  */
        if ( Theater != null )
          if ( ( Theater.TheaterGlobals.CL3D_Ablauf_Dialog != null ) &&
               ( Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Owner == CL3DGlobals.Color3DLIFE ) )
            Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Generationen_Init ( true , false ) ;          /*  mache eine Anzeige im Dialog  */
      }
    }

/*   Erstellt einen String aus den RR- Werten  */
    private void RRString ( ) {
      // Builds "Leben<ranges> Neue<ranges>" from the current masks. It stores the text in the
      // RRAdr slot at RRIndex, parses it back through RREingUmw, and shows an error message if the
      // text is rejected.
      RRText.Remove ( 0 , RRText.Length ) ;
      RRText.Insert ( 0 , "Leben" ) ;
      RRStringUmw ( RRText, CL3DGlobals.RRLeben ) ;
      RRText.Append ( " Neue" ) ;
      RRStringUmw ( RRText, CL3DGlobals.RRNeue ) ;
      CL3DGlobals.RRAdr [ CL3DGlobals.RRIndex ].Remove ( 0 , CL3DGlobals.RRAdr [ CL3DGlobals.RRIndex ].Length ) ;
      CL3DGlobals.RRAdr [ CL3DGlobals.RRIndex ].Insert ( 0 , RRText.ToString ( ) ) ;
      // Parsing back confirms that the generated text is accepted; on failure a sound and message
      // box text 8 are shown, but the list entry written above stays.
      if ( ! CL3DGlobals.Color3DLIFE.CL3DProcs.RREingUmw ( ref CL3DGlobals.RRLeben , ref CL3DGlobals.RRNeue , RRText.ToString ( ) ) ) {                 /*  übergebe sie in den internen Index  */
        SystemSounds.Exclamation.Play ( ) ;
            StringBuilder mbStr = new StringBuilder ( 127 ) ;
            mbStr.Append ( BGlobals.ProgrammNr ) ;
            mbStr.Append ( ". " ) ;
            mbStr.Append ( CLIFE3D_TEXTE.ProjektTexte [ BGlobals.User_Language - 1 , 0 ] ) ;
            MessageBox.Show ( CLIFE3D_TEXTE.MessageBoxTexte [ BGlobals.User_Language - 1 , 8 ] ,
                              mbStr.ToString ( ) , MessageBoxButtons.OK , MessageBoxIcon.Asterisk ) ;
      }
      TheaterPrj.ALMEZO_THEATER Theater ;
      Theater = CL3DGlobals.Color3DLIFE.MdiParent as TheaterPrj.ALMEZO_THEATER ;
      if ( Theater != null )
        if ( ( Theater.TheaterGlobals.CL3D_Ablauf_Dialog != null ) &&
             ( Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Owner == CL3DGlobals.Color3DLIFE ) )
          Theater.TheaterGlobals.CL3D_Ablauf_Dialog.Generationen_Init ( true , false ) ;          /*  mache eine Anzeige im Dialog  */
    }

    /// <summary>
    /// Appends the set bits 0–26 of RRBits as a comma-separated list in which runs of adjacent bits
    /// become "first-last". Example: bits 2, 4, 5 and 6 give "2,4-6": 2 is written, 4 after a
    /// comma, the "-" at 5, and the 6 once bit 7 is found clear.
    /// </summary>
    private void RRStringUmw ( StringBuilder RRText , int RRBits ) {
      int             i ;
      bool            andere ;
      bool            eineSchonDa ;
      bool            komma ;

      andere = false ;
      eineSchonDa = false ;
      komma = false ;
      i = 0 ;

  /*   erstelle die Regeln als String  */
      do {
        int       j ;
        // At i = 27 the mask is 0, so the last step always takes the clear branch and closes a run
        // that reaches bit 26.
        if ( i == 27 )                                                                  /*  bei Index 27 eine leere Maske bilden  */
          j = 0 ;
        else
          j = 1 ;
        j <<= i ;
        if ( ( j & RRBits ) != 0 ) {
          // Inside a run only the first bit is written, and a single "-" follows at the second
          // bit; the end value is written when the run ends.
          if ( eineSchonDa ) {
            if ( ! andere ) {
              RRText.Append ( "-" ) ;
              andere = true ;
            }
          }
          else {
            if ( komma )
              RRText.Append ( "," ) ;
            else
              komma = true ;
            RRText.Append ( i.ToString ( ) ) ;
            eineSchonDa = true ;
          }
        }
        else {
          // A run of at least two bits has already written "-", so the last set index, i − 1,
          // completes it; a single bit writes nothing more.
          if ( andere )                                                                 /*  überwindet eine gesetzte Bitfolge  */
            RRText.Append ( ( i - 1 ).ToString ( ) ) ;
          eineSchonDa = false ;                                                         /*  diese Schleife sorgt dafür, daß auch    */
          andere = false ;                                                              /*  nach einer gesetzten bitfolge die manuelle    */
        }                                                                               /*  simulierte Bitschieberegion den nächsten   */
        i ++ ;                                                                          /*  Index erkennt   */
      } while ( i <= 27 ) ;
    }
  }
}
