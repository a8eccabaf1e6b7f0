/*
 * Runs a Windows Forms window that keeps a drawing loop going on a second thread. Each pass draws
 * a random shape twice: once on the panel's screen Graphics, and once into an off-screen Bitmap of
 * the same size that repaints copy back. OnLoad opens the shared exception log, reads the settings
 * file, and builds the panel, scroll bar hooks, status bar and menus, then starts the worker;
 * OnClosed writes the settings, ends the loop, joins the worker and releases everything. Both
 * threads share their state through BGlobals: the Graphics, the Bitmap, the pause flags and the
 * 1-based language numbers. Whenever the main thread replaces or uses the shared Graphics or
 * Bitmap, it brackets that work with ThreadSynchroStart and ThreadSynchroEnde so the worker idles
 * meanwhile. Menu handlers toggle pause, change language, and print, save or load the bitmap; most
 * members are virtual so a derived window can supply its own Programm, texts and menus.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Microsoft.Win32;


namespace zenraTra
   {
#region ==========================  class BASISPROJEKT  ===========================

   /// <summary>
   /// Base form for derived drawing programs: it owns one worker thread plus one set of shared
   /// graphics in BGlobals, and a subclass replaces the virtual members (Programm, Titeltext,
   /// Ueber_Text, menu builders, panel and menu handlers) to change behaviour.
   /// </summary>
   [CLSCompliant(true)]
   public class BASISPROJEKT: Form
   {
   /// <summary>
   /// Created in the constructor with a back reference to this form; it holds everything the UI
   /// thread, the worker thread and BasisProcs read and write together.
   /// </summary>
   public BASIS_GLOBALS     BGlobals;
   /// <summary>
   /// Built from the same globals object, so it must be created after BGlobals; it handles the
   /// scroll bar arithmetic for panel scroll, wheel and key events.
   /// </summary>
   public BASIS_PROCS       BasisProcs;
   /// <summary>
   /// Exists only while the settings dialog is shown modally; it is disposed and set to null right
   /// after ShowDialog returns.
   /// </summary>
   private BASIS_DIALOG     BDialog;

   // Komponenten und Formlemente
   private System.ComponentModel.Container components;          // zum Freigeben der Komponenten

   /// <summary>
   /// Used only by the worker through Aufrufkontrolle: Systemzeit is the TickCount of the last
   /// one-second mark, Sekunden counts seconds since the last InitZeit reset, and AufrufAnz counts
   /// Basis calls within the current second.
   /// </summary>
   private int Systemzeit, Sekunden, AufrufAnz;
   /// <summary>
   /// OnClosed sets ProgLoop false to end the worker's loop; InitZeit is set again whenever
   /// Programm is skipped, so the seconds counter restarts at 0 after a pause.
   /// </summary>
   private bool ProgLoop = true, InitZeit = true;

   // Dateiname der Init-Datei
   private string Init_Dateiname = "\\Init_Daten\\Init_Daten.bin";

   // Ordnerpfad der Basisprojekt-Dateien
   public string DirectoryPath;

   //  Druckvariable
   private PrintDocument PrtDoc;
   /// <summary>
   /// Page layout state carried from one OnPrintPage call to the next; SeitenAnzHoriz equal to -1
   /// means the layout of the current print job has not been computed yet.
   /// </summary>
   private int SeitenAnzHoriz, SeitenAnzVert, DruckerSeitenAnz, SeitenNrHoriz, SeitenNrVert;
   /// <summary>
   /// Kept across print jobs so printer settings persist; OnPrintPage reads its PrintRange,
   /// FromPage and ToPage to decide which pages to emit.
   /// </summary>
   private PrintDialog PrtDialog;

   // Variable zum Laden und Speichern einer Datei
   private string DialogFileName; 

   // Eventhandler für animierte Bitmaps
   private EventHandler ehAnimBitmap;

   // manuelles Multitasking
   private Thread Arbeitsthread;
   /// <summary>
   /// ThreadSynchro is the main thread's request that the worker idle; SynchroStatus is the
   /// worker's answer that it is idle or sleeping. Both are read across threads with memory
   /// barriers.
   /// </summary>
   private bool ThreadSynchro = false, SynchroStatus = true;
   /// <summary>
   /// Counts ThreadSynchroStart calls that are still open, so ThreadSynchro is cleared only when
   /// the last matching ThreadSynchroEnde runs.
   /// </summary>
   private int SynchroStarts = 0;

   /// <summary>
   /// Delegate types used with BeginInvoke to re-run the matching methods on the UI thread when
   /// they are called from the worker.
   /// </summary>
   private delegate void ErzeugeFormMenuesDelegate(ref MainMenu BasisHauptMenue, ref ContextMenu BasisKontextMenue, Int32 User_Language );
   private delegate void TiteltextDelegate(string Titel, Boolean Symbol );
   private delegate void Pause_MethodeDelegate(Boolean Pause );

#region ==========================  Konstruktor, Initialisierungen  ===========================

   // Konstruktor
   public BASISPROJEKT()
      {
      // BGlobals gets the form itself; BasisProcs is then built on that same instance, so both
      // share one state.
      BGlobals     = new BASIS_GLOBALS(this);
      BasisProcs   = new BASIS_PROCS(BGlobals);
      }

   /// <summary>
   /// Default title "number. caption": User_Language is 1-based and the table rows are 0-based,
   /// hence the -1. Example: ProgrammNr 2 and User_Language 1 give "2. " followed by
   /// BasisTexte[0,0].
   /// </summary>
   public virtual void Titeltext()
      {
      this.Text = BGlobals.ProgrammNr.ToString()
                     + ". " + BASIS_TEXTE.BasisTexte[BGlobals.User_Language-1, 0];
      }

   // Programmtext der Über-Box; ein abgeleitetes Programm zeigt seinen eigenen
   public virtual string Ueber_Text()
      {
      // Same row lookup as the title, but column 1 of the text table; HilfeMenueOnClick puts this
      // text at the top of the about box.
      return BASIS_TEXTE.BasisTexte[BGlobals.User_Language-1, 1];
      }

   /// <summary>
   /// Sets a title from any thread; Symbol tells whether the text is meant for the minimized state
   /// (true) or for the normal window (false).
   /// </summary>
   public virtual void Titeltext(string Titel, Boolean Symbol )
      {
      if ( this.InvokeRequired )                   // ggf stellvertretender Delegate erforderlich
         {
         // BeginInvoke only posts the call to the UI thread, so the caller returns before the
         // title changes.
         this.BeginInvoke( new TiteltextDelegate(this.Titeltext), new object[] { Titel, Symbol });
         }
      else
         {
         // The text is applied only if Symbol matches the current state in SymbolSize. Example:
         // Symbol true while the window is normal (SymbolSize false) falls through both branches,
         // and the title stays as it is.
         if ( Symbol && BGlobals.SymbolSize )               // als Symbol verkleinert
            this.Text = Titel;
         else if ( !Symbol && !BGlobals.SymbolSize )        // als Fenster
            this.Text = Titel;
         }
      }

   //  Programmhauptfenster - InitializeComponent
   public virtual void InitializeComponent()
      {
      SuspendLayout();
      this.AutoScaleBaseSize = new Size(5, 13);
      this.BackColor = Color.Bisque;
      this.ClientSize = new Size(313, 299);
      this.MinimumSize= new Size(100, 150);
      this.Name = "BASISPROJEKT";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Basisprojekt";
      ResumeLayout(false);
      }


   //  manuelles Multitasking - Programmschleife des Zweitthreads
   public void MT_Programmschleife()
      {
      // The worker waits until PanelOnResize has created both the screen Graphics and the drawing
      // bitmap. Pausing through Arbeitsthread_pausieren reports it idle while it waits, so a
      // ThreadSynchroStart on the UI thread is not held up.
      while ( BGlobals.GDIPlus == null || BGlobals.BitmapGrafik == null )
         {
         Arbeitsthread_pausieren(10);
         }
      do
         {
         // Main-thread handshake: while ThreadSynchro is set, the worker only idles and reports
         // SynchroStatus true. It must not touch the shared Graphics or Bitmap objects, which the
         // main thread may be replacing. The worker is marked busy before ThreadSynchro is read (the
         // barrier keeps that order), so ThreadSynchroStart either waits until this pass of Basis
         // returns or the worker sees its handshake.
         SynchroStatus = false;
         Thread.MemoryBarrier();
         if ( ! ThreadSynchro )
            {
            Basis();                                      // Programm-Merhod des Zweitthreads
            BGlobals.GDIPlus.Flush();                     // Gezeichnetes des Durchlaufs auf den Bildschirm

            // While paused without Pause_Aussetzen, each pass sleeps 1 ms and reports idle, so the
            // loop keeps checking flags without running at full speed; with Pause_Aussetzen set
            // there is no sleep.
            if ( BGlobals.Pause && !BGlobals.Pause_Aussetzen )
               Arbeitsthread_pausieren(1);                           // Pausebetrieb - Programm mit geringer Geschwindigkeit
            }
         else
            {
            // The worker acknowledges the main thread's request and then sleeps briefly before it
            // checks the flag again.
            SynchroStatus = true;
            Thread.Sleep(1);
            }
         }
      while ( ProgLoop );
      // One more Basis call after the loop ends: it counts the call and runs Programm unless the
      // pause rule in Basis skips it.
      Basis();                                   // erforderliche Arbeiten zum Programm-Ende
      }


   // der Hauptthread generiert eine THREADSYNCHRO
   public void ThreadSynchroStart()
      {
      // The request flag is raised before SynchroStatus is read, with a barrier, which matches the
      // worker's order of writing SynchroStatus and then reading ThreadSynchro.
      ThreadSynchro = true;
      Thread.MemoryBarrier();
      SynchroStarts++;

      // Before OnLoad starts the worker (for example during the first PanelOnResize), there is
      // nothing to wait for; the flag stays set until the matching ThreadSynchroEnde.
      if ( Arbeitsthread == null )
         return;

      try                        // für Sicherheit gegen mögliche Ausnahmen
         {
         // If the worker is already idle, or its thread has ended, no waiting happens at all.
         if ( !SynchroStatus && Arbeitsthread.IsAlive )
            {
            Thread.Sleep(10);                                        // kann immer noch aktiv sein ...
            // Waits in rounds of up to 100 × 20 ms, about 2 s. If the worker is still busy after
            // the first round, it beeps, sets Pause and throws, so the loop never runs a second
            // round; the catch below reports the failure and the method returns with ThreadSynchro
            // still set.
            while ( !SynchroStatus )
               {
               int cnt = 0;
               do
                  {
                  Thread.Sleep(20);
                  if ( SynchroStatus )
                     break;
                  cnt++;
                  }
               while ( cnt < 100 );

               if ( !SynchroStatus )
                  {
                  Console.Beep();
                  BGlobals.Pause = true;
                  throw new Exception("keine Synchronisation in ThreadSynchroStart");
                  }
               }
            }
         }
      catch ( Exception exc )
         {
         // The message box uses the window title through BGlobals.BPrj, which OnLoad sets.
         MessageBox.Show(exc.Message + "\n" + exc.Source + exc.StackTrace, BGlobals.BPrj.Text);
         Ausnahmeprotokollierung(exc, false);
         }
      }


   // Synchronisation des Hauptthreads beendet
   public void ThreadSynchroEnde()
      {
      // Each Start needs one Ende; an extra Ende would drive the count below zero, so the count is
      // clamped back to 0 and the flag cleared.
      if ( --SynchroStarts <= 0 )
         {
         ThreadSynchro = false;
         SynchroStarts = 0;
         }
      }     


   // den Arbeitsthread pausieren berücksichtigt die Synchronisation
   public void Arbeitsthread_pausieren(Int32 Pausezeit )
      {
      // Sleeping counts as idle, so a ThreadSynchroStart on the UI thread can pass while the
      // worker sleeps.
      SynchroStatus = true;
      Thread.Sleep(Pausezeit);
      SynchroStatus = false;
      }


#endregion ==========================  Konstruktor, Initialisierungen  ===========================


#region ==========================  Programm Basis  ===========================

   //  Programm-Methoden des Zweittreads
   private void Basis()
      {
      // Every call is counted for the calls-per-second filter, even when Programm is skipped.
      Aufrufkontrolle();                            // Kontrolle 

      // && binds tighter than ||, so Programm runs when not paused, or when paused with
      // Pause_Aussetzen set and no image shown; otherwise InitZeit restarts the seconds counter.
      if ( !BGlobals.Pause || BGlobals.Pause_Aussetzen && !BGlobals.Image_Anzeige )    
         Programm();                                               // Arbeits-Programm 
      else InitZeit = true;
      }



   // Kontrollmethode für korrekte Programmmethodenaufrufe
   private void Aufrufkontrolle()
      {
      // The first call after a reset zeroes the seconds counter before counting resumes.
      if ( InitZeit )
         {
         Sekunden = 0;
         InitZeit = false;
         }

      // TickCount is in milliseconds, so Zeit is compared against the last mark plus 1000 below.
      int Zeit = System.Environment.TickCount;
      AufrufAnz++;

      // Systemzeit starts at 0, so the first call already passes this check and sets the first
      // mark.
      if ( Systemzeit + 1000 <= Zeit )            // Sekundentakt zum Vergleich
         {
         Systemzeit = Zeit;
         Sekunden++;                              // Sekundenzähler

         // Filter-Abteilung: extreme Werte werden etwas heruntergrechnet. Differenz geringer werden lassen.
         int AnzahlDifferenz = AufrufAnz - BGlobals.AufrufFilterAnz;
         // Steps the filter by 2% of its value. Example: filter 1000 gives step 20. 1030 calls
         // differ by 30 and move the filter to 1020; 1100 calls differ by 100, more than 3 × 20,
         // and reset it to 1100; 1010 calls leave it unchanged.
         int Schaukelwert = BGlobals.AufrufFilterAnz / 50;
         if ( Math.Abs(AnzahlDifferenz) > Schaukelwert )          
            {
            // When the filter is below 50 the step is 0, so any nonzero difference counts as a
            // total swing and the filter takes the new count directly.
            if ( Math.Abs(AnzahlDifferenz) > 3*Schaukelwert )    // totale Schwankung
               {
               BGlobals.AufrufFilterAnz = AufrufAnz;    // letzte Sekunde als Vergleichswert akzeptieren
               }
            else if ( AnzahlDifferenz > 0 )
               BGlobals.AufrufFilterAnz += Schaukelwert;
            else BGlobals.AufrufFilterAnz -= Schaukelwert;

            if ( BGlobals.AufrufFilterAnz < 0 )
               BGlobals.AufrufFilterAnz = 0;
            }
         // Reset to 1, not 0, because the current call already belongs to the new second.
         AufrufAnz = 1;              // Wert für nächste Sekunde
         }
      }



   //  Programm-Basismethode ruft Unterracks auf
   public virtual void Programm()
      {

      try
      {

      // Räume festlegen und Zufallswerte der Grafikmethoden holen
      Point Raum1    = new Point(BGlobals.rand.Next(BGlobals.GDIPlusClientSize.Width/2), BGlobals.rand.Next(BGlobals.GDIPlusClientSize.Height/2) );
      Point Raum2    = new Point(BGlobals.rand.Next(BGlobals.GDIPlusClientSize.Width/2), BGlobals.rand.Next(BGlobals.GDIPlusClientSize.Height/2) );
      // Raum1 is the corner and Raum2's coordinates become width and height, so the shape always
      // ends inside the client area. Example: client 400×300 allows at most corner (199,149) and
      // size 199×149, which ends at (398,298).
      Rectangle Rect = new Rectangle();
      Rect.X = Raum1.X;
      Rect.Y = Raum1.Y;
      Rect.Width  = Raum2.X;
      Rect.Height = Raum2.Y;

      // A random int from 0 to 167 is cast straight to KnownColor to pick the color.
      Color      Zufallsfarbe = Color.FromKnownColor( (KnownColor)BGlobals.rand.Next(168) );
      // Pen widths range from 1 to 6 pixels.
      Pen        WPen         = new Pen(Zufallsfarbe, BGlobals.rand.Next(6)+1);
      Brush      WBrush       = new SolidBrush(Zufallsfarbe);
      // Zufall from 0 to 4 picks one of the five shapes in the switch.
      int        Zufall       = BGlobals.rand.Next(5);

      switch ( Zufall )
         {
         // Each shape is drawn on the screen for immediate display and into the bitmap, so
         // PanelOnPaint can restore the picture after the window is covered.
         case(  0 ): BGlobals.GDIPlus.DrawLine(    WPen,   Raum1, Raum2);     
                     BGlobals.BitmapGrafik.DrawLine(    WPen,   Raum1, Raum2);    break;
         case(  1 ): BGlobals.GDIPlus.DrawRectangle(WPen,   Rect);     
                     BGlobals.BitmapGrafik.DrawRectangle(WPen,   Rect);    break;
         case(  2 ): BGlobals.GDIPlus.DrawEllipse(  WPen,   Rect);     
                     BGlobals.BitmapGrafik.DrawEllipse(  WPen,   Rect);    break;
         case(  3 ): BGlobals.GDIPlus.FillRectangle(WBrush, Rect);     
                     BGlobals.BitmapGrafik.FillRectangle(WBrush, Rect);    break;
         case(  4 ): BGlobals.GDIPlus.FillEllipse(  WBrush, Rect);     
                     BGlobals.BitmapGrafik.FillEllipse(  WBrush, Rect);    break;
         }
      // A new pen and brush are created on every pass, so both are released here, inside the try.
      WPen.Dispose();
      WBrush.Dispose();
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, false); }
      }    // Basis - Programm

#endregion ==========================  Programm Basis  ===========================



#region ==========================  Strings, Menü und Helferleins  ===========================

   /// <summary>
   /// Only updates the check marks and leaves image mode; it does not change BGlobals.Pause itself,
   /// and it re-posts itself to the UI thread when called from elsewhere.
   /// </summary>
   public void Pause_Methode(Boolean Pause )
      {
      try
      {
      if ( this.InvokeRequired )                   // ggf stellvertretender Delegate erforderlich
         {
         this.BeginInvoke( new Pause_MethodeDelegate(this.Pause_Methode), new object[] { Pause });
         }
      else
         {
         // falls Menüs existieren, Häkchensetzen für die Pause
         if ( BGlobals.BasisHauptMenue != null && BGlobals.BasisKontextMenue != null )
            {
            // Depends on the layout built by ErzeugeFormMenues and ErzeugeKontextMenue: the Pause
            // entry is item 0 of top-level menu 0 and item 0 of the context menu.
            BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[0].Checked = Pause;
            BGlobals.BasisKontextMenue.MenuItems[0].Checked = Pause;
            }

      // Leaving pause ends image mode: animation stops and the scroll bars are hidden. A resize is
      // forced to rebuild the drawing bitmap at panel size (hiding the bars resizes the panel on
      // .NET, not on Mono).
      if ( BGlobals.Image_Anzeige && !Pause )             // aus dem Bitmap-Anzeigemodus wieder heraustreten
         {
         BGlobals.Image_Anzeige = false;
         if ( BGlobals.BasisBitmap != null && ImageAnimator.CanAnimate(BGlobals.BasisBitmap) && ehAnimBitmap != null )
            ImageAnimator.StopAnimate(BGlobals.BasisBitmap, ehAnimBitmap);

         if ( BGlobals.FormPanel != null )
            {
            // The scroll bars are switched off only when one of them is showing; both are then
            // hidden through BasisProcs as well as on the panel.
            if ( BGlobals.VSProps.Visible || BGlobals.HSProps.Visible )
               {
               BasisProcs.Rollbalken_Mono("v", BGlobals.VSProps, false);
               BasisProcs.Rollbalken_Mono("h", BGlobals.HSProps, false);
               BGlobals.FormPanel.VerticalScroll.Visible = false;
               BGlobals.VSProps.Visible                  = false;
               BGlobals.FormPanel.HorizontalScroll.Visible = false;
               BGlobals.HSProps.Visible                  = false;
               }
            PanelOnResize(BGlobals.FormPanel, new EventArgs());
            }
         }
      }

      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      }    // Pause_Methode 


   // Dokumentiert alle Ausnahmen in der Datei 'MDIFormen_Exceptions'
   public void Ausnahmeprotokollierung(Exception exc, Boolean Messagebox )
      {
      // A null exception is ignored and does not count.
      if ( exc == null )
         return;

      // Counts every exception, even past the limit or without a writer; OnClosed reports this
      // total.
      BGlobals.catch_Ausnahmen++;
      // The counter belongs to this window's globals, so each window can write up to 25 entries,
      // each with a timestamp, the message, then source and stack trace.
      if ( BGlobals.SWriter != null )
         if ( BGlobals.catch_Ausnahmen <= 25 )  // nur max 25 Exceptions protokollieren
            {
            BGlobals.SWriter.WriteLine(DateTime.Now.ToString());
            BGlobals.SWriter.WriteLine(exc.Message);
            BGlobals.SWriter.WriteLine(exc.Source + exc.StackTrace);       
            }
      }    // Ausnahmeprotokollierung



   // quasi eine Programminitialisierung: wenn 1, so wird die Datei aus dem 'FileStream' gelesen, 2 schreibt sie in die Datei
   public virtual string Programm_Init(Int32 Aktion, string Filename )
      {
      // Serves as the padding value on write and as a scratch target for values skipped on read.
      Boolean DummyWert = true;
      FileStream Datei = null;
      // Filename is expected to start with a backslash, because it is appended to the startup
      // folder by plain concatenation.
      string TempDatenName = Application.StartupPath + Filename;

      // soll sie von anderen MdiForm-Prozessen genutzt werden - deren Nummer zufügen 
      if ( BGlobals.ProgrammNr > 1 )
         {
         // Windows numbered above 1 get their own file. Example: ProgrammNr 3 turns Init_Daten.bin
         // into Init_Daten3.bin in the same folder.
         string InitDatei  = Path.GetFileNameWithoutExtension(TempDatenName) + BGlobals.ProgrammNr.ToString() + Path.GetExtension(TempDatenName);
         TempDatenName= Path.Combine(Path.GetDirectoryName(TempDatenName), InitDatei );
         }

      // Datei öffnen
      try
         {
         // Aktion 1 opens an existing file for reading; 2 creates it or truncates it. Any other
         // value leaves Datei null, no data is read or written, and the path is just returned.
         if ( Aktion == 1 )
            Datei = new FileStream(TempDatenName, FileMode.Open, FileAccess.Read);
         else if ( Aktion == 2 )
            Datei = new FileStream(TempDatenName, FileMode.Create, FileAccess.Write);
         }
      catch
         {
         // Opening fails when the file is missing, for example on first start: the message is
         // shown and the current settings stay as they are.
         MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 1], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         return TempDatenName;
         }

      // Daten lesen oder schreiben
      BinaryReader bReader;
      BinaryWriter bWriter;
      try
         {
         if ( Aktion == 1 )
            {
            // The read order must match the write order below: three ints, two language ints,
            // three booleans, then one more boolean.
            bReader       = new BinaryReader(Datei);
            BGlobals.GrafikQualitaet = bReader.ReadInt32();
            BGlobals.PixelOffset     = bReader.ReadInt32();
            BGlobals.EreignisAbfrageMax = bReader.ReadInt32();
            // The two stored language numbers are read and discarded, so loading never changes
            // User_Language or Help_Language.
            bReader.ReadInt32();
            bReader.ReadInt32();
            BGlobals.BasisHauptMenueAnzeige = bReader.ReadBoolean();
            BGlobals.StBarAnzeige           = bReader.ReadBoolean();
            BGlobals.Pause                  = bReader.ReadBoolean();

            // The value written from TESTVERSION is read into the scratch variable and not
            // assigned back.
            DummyWert = bReader.ReadBoolean();
            // The data takes 24 bytes (five 4-byte ints and four 1-byte booleans); single-byte
            // reads skip the rest of the fixed 100-byte block.
            while ( Datei.Position < 100 )      // 100 Byte Reserve im Filestream Ende der Datei, die alten Daten.
               DummyWert = bReader.ReadBoolean();

            // Records the stream position after the reserved block in the globals.
            BGlobals.FileStreamPos   = Datei.Position;
            // Closing the reader also closes the FileStream under it.
            bReader.Close();
            }
         else if ( Aktion == 2 )
            {
            bWriter = new BinaryWriter(Datei);
            bWriter.Write(BGlobals.GrafikQualitaet);
            bWriter.Write(BGlobals.PixelOffset);
            bWriter.Write(BGlobals.EreignisAbfrageMax);
            bWriter.Write(BGlobals.User_Language);
            bWriter.Write(BGlobals.Help_Language);
            bWriter.Write(BGlobals.BasisHauptMenueAnzeige);
            bWriter.Write(BGlobals.StBarAnzeige);
            bWriter.Write(BGlobals.Pause);
            bWriter.Write(BGlobals.TESTVERSION);
            // Each boolean is one byte, so 76 padding bytes fill the file to exactly 100 bytes.
            while ( Datei.Position < 100 )      // 100 Byte Reserve im Filestream Ende der Datei
               bWriter.Write(DummyWert);
            bWriter.Close();
            }
         
         }
      catch
         {
         // On a read or write error the stream is closed; values already read before the failure
         // stay assigned.
         if ( Datei != null )
            Datei.Close();
         // Separate messages for a failed read and a failed write.
         if ( Aktion == 1 )
            MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 2], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         else if ( Aktion == 2 )
            MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 3], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      return TempDatenName;
      }    // Programm_Init


   //  Statusbar erzeugen
   protected void ErzeugeStatusBar(out StatusBar StBar)
      {
      // The out parameter is BGlobals.StBar when OnLoad calls this, and the menu handlers later
      // write their help lines into its first panel.
      StBar = new StatusBar();
      if ( !BGlobals.StBarAnzeige ) 
         StBar.Hide();
      // Making the form the parent puts the bar in the form's controls, even when it was hidden
      // above.
      StBar.Parent         = this;
      StBar.ShowPanels     = true;
      StBar.Cursor         = Cursors.Help;

      // Panel für Str-Text erzeugen
      StatusBarPanel sbPanel    = new StatusBarPanel();
      sbPanel.BorderStyle       = StatusBarPanelBorderStyle.Sunken;
      sbPanel.Text              = BASIS_TEXTE.BasisTexte[BGlobals.User_Language-1, 2];
      // Spring lets the single panel take the whole width of the bar.
      sbPanel.AutoSize          = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      sbPanel.ToolTipText       = BASIS_TEXTE.BasisTexte[BGlobals.User_Language-1, 3];
      StBar.Panels.Add(sbPanel);     // Panel in Statusbar einbinden
      }    // ErzeugeStatusbarPanel


   //  Panel erzeugen
   protected void ErzeugeFormPanel(out Panel FormPanel, out VScrollProperties VSProps, out HScrollProperties HSProps)
      {
      // The panel fills the client area; AutoScroll stays off, so scroll values are handled by the
      // program through VSProps and HSProps.
      FormPanel       = new Panel();
      FormPanel.Parent    = this;
      FormPanel.Dock      = DockStyle.Fill;
      FormPanel.AutoScroll= false;

      // V_Scrollbar------------------------------------------------
      VSProps = new VScrollProperties(FormPanel);

      // H_Scrollbar------------------------------------------------
      HSProps = new HScrollProperties(FormPanel);

      // 'Ereignishandler anmelden'
      FormPanel.Resize     += new EventHandler(PanelOnResize);
      // The handlers are virtual, so a derived form changes painting, mouse and scroll behaviour
      // by overriding them rather than by subscribing again.
      FormPanel.Paint      += new PaintEventHandler(PanelOnPaint);
      FormPanel.MouseDown  += new MouseEventHandler(PanelOnMouseDown);
      FormPanel.MouseMove  += new MouseEventHandler(PanelOnMouseMove);
      FormPanel.Scroll     += new ScrollEventHandler(PanelOnScroll);
      }     // ErzeugeFormPanel


   //  Formmenüs erzeugen, ggf vorher alte entfernen
   public virtual void ErzeugeFormMenues(ref MainMenu BasisHauptMenue, ref ContextMenu BasisKontextMenue, Int32 User_Language)
      {
      try
      {
      // When called from another thread, the build runs later on the UI thread and this call
      // returns at once.
      if ( this.InvokeRequired )                   // ggf stellvertretender Delegate erforderlich
         {
         this.BeginInvoke( new ErzeugeFormMenuesDelegate(this.ErzeugeFormMenues), new object[] { BasisHauptMenue, BasisKontextMenue, User_Language });
         return;
         }

      // The whole new main menu is built first and swapped in at the end, so the old one stays
      // usable until the swap.
      MainMenu HauptMenue = new MainMenu();
      // 0-based row into every text table; column 0 of each entry is the caption and column 1 the
      // status bar help line.
      Int32    Sprache =User_Language-1;

      // HauptMenüs anlegen und Eventhandler anmelden   1.
      EventHandler ModulMenueClick    = new EventHandler(    HauptMenueOnSelect);
      // The second dimension of each text table gives the number of items in that menu level.
      MenuItem[] modulMenueItem = new MenuItem[BASIS_MENUE_TEXTE.HauptMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < BASIS_MENUE_TEXTE.HauptMenueTexte.GetLength(1); i++ )
         {
         modulMenueItem[i]     = new MenuItem( BASIS_MENUE_TEXTE.HauptMenueTexte[Sprache, i, 0] );
         // Top-level items only show help on Select; they have no Click handler.
         modulMenueItem[i].Select += ModulMenueClick;
         }
      HauptMenue.MenuItems.AddRange(modulMenueItem);


      // ProgrammMenüs anlegen und Eventhandler anmelden   2.
      EventHandler[]  ProgrammMenueClick = new EventHandler[BASIS_MENUE_TEXTE.ProgrammMenueTexte.GetLength(1)];
      EventHandler    ModulSubMenueClick = new EventHandler(    ProgrammMenueOnSelect);
      MenuItem[] ProgrammMenuItem = new MenuItem[BASIS_MENUE_TEXTE.ProgrammMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < BASIS_MENUE_TEXTE.ProgrammMenueTexte.GetLength(1); i++ )
         {
         // Every item gets its own delegate to the same method; the handler then dispatches on the
         // item's Index.
         ProgrammMenueClick[i]     = new EventHandler(this.ProgrammMenueOnClick);
         ProgrammMenuItem[i]       = new MenuItem( BASIS_MENUE_TEXTE.ProgrammMenueTexte[Sprache, i, 0], ProgrammMenueClick[i] );
         ProgrammMenuItem[i].Select   += ModulSubMenueClick;
         }
      // Item 0 under top-level menu 0 is Pause, reachable with F3, and Pause_Methode sets its
      // check mark.
      ProgrammMenuItem[0].Shortcut  = Shortcut.F3; 
      // Pause may already be set from the settings file, so the check mark starts in step with it.
      if ( BGlobals.Pause )       // eventuell Häkchen vorhanden wegen Initaldatei
         ProgrammMenuItem[0].Checked= true;  
      HauptMenue.MenuItems[0].MenuItems.AddRange(ProgrammMenuItem);     



      // BasisMenüs anlegen und Eventhandler anmelden   3.
      EventHandler[]  BasisMenueClick = new EventHandler[BASIS_MENUE_TEXTE.BasisMenueTexte.GetLength(1)];
      EventHandler    BasisSubMenueClick = new EventHandler(    BasisMenueOnSelect);
      MenuItem[] BasisMenuItem = new MenuItem[BASIS_MENUE_TEXTE.BasisMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < BASIS_MENUE_TEXTE.BasisMenueTexte.GetLength(1); i++ )
         {
         BasisMenueClick[i]       = new EventHandler(this.BasisMenueOnClick);
         BasisMenuItem[i]            = new MenuItem( BASIS_MENUE_TEXTE.BasisMenueTexte[Sprache, i, 0], BasisMenueClick[i] );
         BasisMenuItem[i].Select  += BasisSubMenueClick;
         }
      // The shortcuts and index 5 must match BasisMenueOnClick: 0 dialog, 1 print, 2 save, 3 load,
      // 5 status bar.
      BasisMenuItem[0].Shortcut = Shortcut.CtrlB;
      BasisMenuItem[1].Shortcut = Shortcut.CtrlP;
      BasisMenuItem[2].Shortcut = Shortcut.CtrlS;
      BasisMenuItem[3].Shortcut = Shortcut.CtrlL;
      BasisMenuItem[5].Checked  = BGlobals.StBarAnzeige;         // Statusbar-Anzeige:  default TRUE;
      // The basis items hang under top-level menu 1.
      HauptMenue.MenuItems[1].MenuItems.AddRange(BasisMenuItem);     



      // HilfeMenüs anlegen und Eventhandler anmelden   4.
      EventHandler[]  HilfeMenueClick = new EventHandler[BASIS_MENUE_TEXTE.HilfeMenueTexte.GetLength(1)];
      EventHandler    HilfeSubMenueClick = new EventHandler(    HilfeMenueOnSelect);
      MenuItem[] HilfeMenuItem = new MenuItem[BASIS_MENUE_TEXTE.HilfeMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < BASIS_MENUE_TEXTE.HilfeMenueTexte.GetLength(1); i++ )
         {
         HilfeMenueClick[i]       = new EventHandler(this.HilfeMenueOnClick);
         HilfeMenuItem[i]            = new MenuItem( BASIS_MENUE_TEXTE.HilfeMenueTexte[Sprache, i, 0], HilfeMenueClick[i] );
         HilfeMenuItem[i].Select  += HilfeSubMenueClick;
         }
      // The help items hang under top-level menu 2; HilfeMenueOnClick acts on indices 2, 3 and 5.
      HauptMenue.MenuItems[2].MenuItems.AddRange(HilfeMenuItem);     



      // SpracheMenüs anlegen und Eventhandler anmelden   5.
      EventHandler[]  SpracheMenueClick = new EventHandler[BASIS_MENUE_TEXTE.SpracheMenueTexte.GetLength(1)];
      EventHandler    SpracheSubMenueClick = new EventHandler(    SpracheMenueOnSelect);
      MenuItem[] SpracheMenuItem = new MenuItem[BASIS_MENUE_TEXTE.SpracheMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < BASIS_MENUE_TEXTE.SpracheMenueTexte.GetLength(1); i++ )
         {
         SpracheMenueClick[i]     = new EventHandler(this.SpracheMenueOnClick);
         SpracheMenuItem[i]       = new MenuItem( BASIS_MENUE_TEXTE.SpracheMenueTexte[Sprache, i, 0], SpracheMenueClick[i] );
         SpracheMenuItem[i].Select+= SpracheSubMenueClick;
         // RadioCheck shows a dot instead of a tick, and only the current language is checked
         // below.
         SpracheMenuItem[i].RadioCheck = true;
         }
      // The check mark follows User_Language, so the language table needs at least User_Language
      // entries.
      SpracheMenuItem[Sprache].Checked = true;
      // The language list is the submenu of the first help item.
      HauptMenue.MenuItems[2].MenuItems[0].MenuItems.AddRange(SpracheMenuItem);     


      // HilfeTextSpracheMenüs anlegen und Eventhandler anmelden   6.
      EventHandler[]  HtSpracheMenueClick = new EventHandler[BASIS_MENUE_TEXTE.HtSpracheMenueTexte.GetLength(1)];
      EventHandler    HtSpracheSubMenueClick = new EventHandler(    HilfeTextSpracheMenueOnSelect);
      MenuItem[] HtSpracheMenuItem = new MenuItem[BASIS_MENUE_TEXTE.HtSpracheMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < BASIS_MENUE_TEXTE.HtSpracheMenueTexte.GetLength(1); i++ )
         {
         HtSpracheMenueClick[i]    = new EventHandler(this.HilfeTextSpracheMenueOnClick);
         HtSpracheMenuItem[i]      = new MenuItem( BASIS_MENUE_TEXTE.HtSpracheMenueTexte[Sprache, i, 0], HtSpracheMenueClick[i] );
         HtSpracheMenuItem[i].Select  += HtSpracheSubMenueClick;
         HtSpracheMenuItem[i].RadioCheck = true;
         }
      // Help_Language is 1-based like User_Language.
      HtSpracheMenuItem[BGlobals.Help_Language-1].Checked = true;
      // The help text language list hangs under entry 6 of the language list, so that list needs
      // at least seven entries.
      HauptMenue.MenuItems[2].MenuItems[0].MenuItems[6].MenuItems.AddRange(HtSpracheMenuItem);     


      // With the menu bar switched off, the menu is still built and kept in BasisHauptMenue, so
      // Pause_Methode can still set its check mark.
      if ( BGlobals.BasisHauptMenueAnzeige )
         Menu = HauptMenue;

      // The old menu is disposed only after the new one is attached to the form, so the form never
      // holds a disposed menu.
      if ( BasisHauptMenue != null )
         BasisHauptMenue.Dispose();
      BasisHauptMenue = HauptMenue;

      // Überschrift und Statusbar Texte anpassen
      Titeltext();
      // Needs the status bar to exist already; OnLoad creates it before the first call.
      StatusBarPanel sbPanel = BGlobals.StBar.Panels[0];
      sbPanel.Text           = BASIS_TEXTE.BasisTexte[User_Language-1, 2];
      sbPanel.ToolTipText    = BASIS_TEXTE.BasisTexte[User_Language-1, 3];

      // The context menu is rebuilt in the same language on every menu rebuild.
      ErzeugeKontextMenue(ref BasisKontextMenue, User_Language);
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      }

   //  Kontextmenü erzeugen, ggf vorher alte entfernen
   public virtual void ErzeugeKontextMenue(ref ContextMenu BasisKontextMenue, Int32 User_Language)
      {
      try
      {
      // The old context menu is disposed before its replacement is built; the form gets the new
      // one at the end.
      if ( BasisKontextMenue != null )
         BasisKontextMenue.Dispose();

      BasisKontextMenue = new ContextMenu();
      Int32    Sprache            = User_Language-1;

      // KontextMenüs anlegen und Eventhandler anmelden
      EventHandler[]  KontextMenueClick = new EventHandler[BASIS_MENUE_TEXTE.KontextMenueTexte.GetLength(1)];
      EventHandler    KontextSubMenueClick = new EventHandler(    KontextMenueOnSelect);
      MenuItem[] KontextMenuItem = new MenuItem[BASIS_MENUE_TEXTE.KontextMenueTexte.GetLength(1)];

      // KontextMenueOnClick acts on indices 0, 2, 3 and 4.
      for (Int32 i = 0; i < BASIS_MENUE_TEXTE.KontextMenueTexte.GetLength(1); i++ )
         {
         KontextMenueClick[i]     = new EventHandler(this.KontextMenueOnClick);
         KontextMenuItem[i]       = new MenuItem( BASIS_MENUE_TEXTE.KontextMenueTexte[Sprache, i, 0], KontextMenueClick[i] );
         KontextMenuItem[i].Select+= KontextSubMenueClick;
         KontextMenuItem[i].RadioCheck = false;
         }
      // The Pause entry's check mark starts in step with the current pause state.
      if ( BGlobals.Pause )
         KontextMenuItem[0].Checked = true;
      BasisKontextMenue.MenuItems.AddRange(KontextMenuItem);     
      ContextMenu = BasisKontextMenue;
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      }

#endregion ==========================  Strings, Menü und Helferleins  ===========================



#region ==========================  virtuelle System-Überschreiberinnen  ===========================
   //*******************************************************************************************************************logisch final
   //   SYSTEMPROGRAMM-ÜBERSCHREIBER
   //   -----------------------------

   // Massenvermehrung am Geburtstag - OnLoad
   protected override void OnLoad(EventArgs ea)          // bessere Variante als Constructor Konstruktoren für Startcode
      {
      try
      {
      // Layout is set up here rather than in the constructor, so a derived override runs when the
      // form loads.
      InitializeComponent();
      DirectoryPath = Application.StartupPath;
      Titeltext();

      //  Zeiger des BasisprojekteFensters auf Globals
      BGlobals.BPrj = this;

      // gibt es bereits einen StreamWriter eines anderen Fensters, diesen nutzen, sonst Datei eröffnen
      // Standalone there is no MDI parent and so no other window to share with.
      if ( MdiParent != null )
      foreach ( Form Abt in MdiParent.MdiChildren )
         {
         // Every MDI child must be a BASISPROJEKT; any other form type makes this cast throw,
         // which skips the rest of the block.
         BASISPROJEKT LA = (BASISPROJEKT)Abt;     // weil die Methode ausserhalb der Basisklasse liegt
         if ( LA.BGlobals.SWriter != null  )
            {
            // The first open writer found is shared, so all windows log into one file.
            BGlobals.SWriter = LA.BGlobals.SWriter;
            break;
            }
         }
      // No writer to share: this window opens the log file itself.
      if ( BGlobals.SWriter == null  )
         {
         string    ErrorPfad = Application.StartupPath + "\\MDIFormen_Exceptions.txt";
         FileInfo  DateiInfo = new FileInfo(ErrorPfad);
         // A log over 1,000,000 bytes is truncated by FileMode.Create; a smaller one is appended
         // to.
         if (DateiInfo.Exists && DateiInfo.Length > 1000000)  
            BGlobals.SWriter = new StreamWriter(new FileStream(ErrorPfad, FileMode.Create, FileAccess.Write, FileShare.ReadWrite));   // bei mehr als 1 MB löschen
         else
            // A writer of an earlier window that was not closed still holds the file: share it.
            BGlobals.SWriter = new StreamWriter(new FileStream(ErrorPfad, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));   // sonst anhängen
         // AutoFlush writes each logged line through at once, so entries reach the file without
         // waiting for Close.
         BGlobals.SWriter.AutoFlush = true;
         }


      // Icon einstellen ---------------------------------------------------
      Programm_Init(1, Init_Dateiname);
      // The icon comes from the form's resources; "as" yields null if the resource is not an Icon.
      ComponentResourceManager CRManager = new ComponentResourceManager(typeof(BASISPROJEKT));
      this.Icon = (CRManager.GetObject("Basis1")) as Icon;
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }



      // Formpanel und Statusbar erzeugen ----------------------------------
      try
      {
      // After any menu closes, the status bar goes back to its default line.
      MenuComplete  += new EventHandler(MenuCompleteHandler); 

      // The out arguments fill BGlobals directly, so the panel and scroll properties exist before
      // the hooks below use them.
      ErzeugeFormPanel(out BGlobals.FormPanel, out BGlobals.VSProps, out BGlobals.HSProps);
      // Mono setzt die Rollbalken des Panels bei jedem Layout und jeder Größenänderung nach Pixeln
      BGlobals.FormPanel.Layout      += BasisProcs.Rollbalken_nach_Layout;
      // The same handler runs on Layout and on SizeChanged.
      BGlobals.FormPanel.SizeChanged += BasisProcs.Rollbalken_nach_Layout;
      // Where the private Mono fields or methods are missing, these calls return without changing
      // anything.
      Rollbalken_mit_Richtung("vscrollbar", ScrollOrientation.VerticalScroll);
      Rollbalken_mit_Richtung("hscrollbar", ScrollOrientation.HorizontalScroll);
      // Showing the status bar shrinks the panel and so triggers PanelOnResize, which creates the
      // screen Graphics and the drawing bitmap.
      ErzeugeStatusBar(out BGlobals.StBar);
      // A hidden status bar docks nothing and so raises no panel resize: the graphics are made here then.
      if ( BGlobals.BasisBitmap == null )
         PanelOnResize(BGlobals.FormPanel, EventArgs.Empty);
      // Must follow ErzeugeStatusBar, because building the menus writes into the status bar's
      // panel.
      ErzeugeFormMenues(ref BGlobals.BasisHauptMenue, ref BGlobals.BasisKontextMenue, BGlobals.User_Language);

      // Arbeitsthread starten
      Arbeitsthread = new Thread(new ThreadStart(MT_Programmschleife));
      // The thread is named after the window title.
      Arbeitsthread.Name = this.Text;
      Arbeitsthread.Start();
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      }    // OnLoad


   // Ereignismethode beim Ändern der Windows-Formgröße
   protected override void OnResize(EventArgs ea)
      {
      // Minimizing only records the state; base.OnResize is skipped.
      if ( FormWindowState.Minimized == this.WindowState )
         {
         BGlobals.SymbolSize  = true;
         return;
         }
      else if ( BGlobals.SymbolSize ) 
         {
         // The first resize after restoring from minimized only clears the flag and again skips
         // base.OnResize.
         BGlobals.SymbolSize = false;
         return;      // kein OnResize Panel-Event durchführen
         }
      base.OnResize(ea);
      }     // OnResize


   // Massenvermehrung am Geburtstag - Bitmap erzeugen
   protected virtual void  PanelOnResize(Object obj, EventArgs ea)
      {
      // Each path out of this method must reach a ThreadSynchroEnde: the early return below calls
      // it itself, and the rest reaches it in finally.
      ThreadSynchroStart();

      // The old screen Graphics is released and a new one is made for the current panel size.
      if ( BGlobals.GDIPlus != null )
         {
         BGlobals.GDIPlus.Dispose();
         BGlobals.GDIPlus = null;
         }
      BGlobals.GDIPlus       = BGlobals.FormPanel.CreateGraphics();
      // The remembered size sets the random ranges in Programm and the upper and lower halves in
      // OnMouseWheel. GrafikQualitaet and PixelOffset map 0 to 3 onto the listed modes; other
      // values keep the defaults.
      BGlobals.GDIPlusClientSize = BGlobals.FormPanel.ClientSize;

      // Grafik-Qualitatskontrolle
      if ( BGlobals.GrafikQualitaet == 0 )
         BGlobals.GDIPlus.SmoothingMode = SmoothingMode.None;
      else if ( BGlobals.GrafikQualitaet == 1 )
         BGlobals.GDIPlus.SmoothingMode = SmoothingMode.AntiAlias;
      else if ( BGlobals.GrafikQualitaet == 2 )
         BGlobals.GDIPlus.SmoothingMode = SmoothingMode.HighQuality;
      else if ( BGlobals.GrafikQualitaet == 3 )
         BGlobals.GDIPlus.SmoothingMode = SmoothingMode.HighSpeed;

      // PixelOffset-Kontrolle
      if ( BGlobals.PixelOffset == 0 )
         BGlobals.GDIPlus.PixelOffsetMode = PixelOffsetMode.None;
      else if ( BGlobals.PixelOffset == 1 )
         BGlobals.GDIPlus.PixelOffsetMode = PixelOffsetMode.Half;
      else if ( BGlobals.PixelOffset == 2 )
         BGlobals.GDIPlus.PixelOffsetMode = PixelOffsetMode.HighQuality;
      else if ( BGlobals.PixelOffset == 3 )
         BGlobals.GDIPlus.PixelOffsetMode = PixelOffsetMode.HighSpeed;


      // einen grosses Bitmap-Objekt für die Grafikmethoden erzeugen
      if ( BGlobals.Grafik_Anzeige || BGlobals.Image_Anzeige )         // Anzeige einer Grafik oder externes Bitmap
         {
         // In picture or graphic display mode, the bitmap is kept as it is and only the scroll
         // bars are updated; the screen Graphics is still renewed above.
         if ( BGlobals.Image_Anzeige )
            BasisProcs.Rollbalkenverw();
         ThreadSynchroEnde();
         return;
         }

      // The worker is idle during this block, so the old bitmap and its Graphics can be released
      // without it drawing into them.
      if ( BGlobals.BasisBitmap != null )
         {
         BGlobals.BasisBitmap.Dispose();
         BGlobals.BasisBitmap = null;
         }
      if ( BGlobals.BitmapGrafik != null )
         {
         BGlobals.BitmapGrafik.Dispose();
         BGlobals.BitmapGrafik = null;
         }
      try
         {
         // The bitmap takes its resolution from the screen Graphics. A width or height of 0 makes
         // the constructor throw, and the catch then leaves both fields null.
         BGlobals.BasisBitmap    = new Bitmap(BGlobals.GDIPlusClientSize.Width, BGlobals.GDIPlusClientSize.Height, BGlobals.GDIPlus);
         // The bitmap's Graphics gets the same quality settings as the screen below, so both
         // copies of a shape match.
         BGlobals.BitmapGrafik   = Graphics.FromImage(BGlobals.BasisBitmap);

         // Grafik-Qualitatskontrolle
         if ( BGlobals.GrafikQualitaet == 0 )
            BGlobals.BitmapGrafik.SmoothingMode = SmoothingMode.None;
         else if ( BGlobals.GrafikQualitaet == 1 )
            BGlobals.BitmapGrafik.SmoothingMode = SmoothingMode.AntiAlias;
         else if ( BGlobals.GrafikQualitaet == 2 )
            BGlobals.BitmapGrafik.SmoothingMode = SmoothingMode.HighQuality;
         else if ( BGlobals.GrafikQualitaet == 3 )
            BGlobals.BitmapGrafik.SmoothingMode = SmoothingMode.HighSpeed;

         // PixelOffset-Kontrolle
         if ( BGlobals.PixelOffset == 0 )
            BGlobals.BitmapGrafik.PixelOffsetMode = PixelOffsetMode.None;
         else if ( BGlobals.PixelOffset == 1 )
            BGlobals.BitmapGrafik.PixelOffsetMode = PixelOffsetMode.Half;
         else if ( BGlobals.PixelOffset == 2 )
            BGlobals.BitmapGrafik.PixelOffsetMode = PixelOffsetMode.HighQuality;
         else if ( BGlobals.PixelOffset == 3 )
            BGlobals.BitmapGrafik.PixelOffsetMode = PixelOffsetMode.HighSpeed;
         }
      catch
         {
         // After a failed creation, both bitmap fields are left null.
         MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 0], Text,
                               MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         if ( BGlobals.BasisBitmap != null )
            {
            BGlobals.BasisBitmap.Dispose();
            BGlobals.BasisBitmap = null;
            }
         if ( BGlobals.BitmapGrafik != null )
            {
            BGlobals.BitmapGrafik.Dispose();
            BGlobals.BitmapGrafik = null;
            }
         }
      finally
      {
      // Runs whether or not the bitmap could be created.
      ThreadSynchroEnde();
      }
      }    // PanelOnResize - Bitmap


   // Massenvermehrung am Geburtstag - OnPaint
   protected virtual void  PanelOnPaint(Object obj, PaintEventArgs pea)
      {
      try
      {
      // Bracketed so the worker does not draw on the screen Graphics during the copy.
      ThreadSynchroStart();

      if ( BGlobals.Grafik_Anzeige || BGlobals.Image_Anzeige )      // Anzeige einer Grafik oder externes Bitmap
         {
         // Negative scroll values shift the picture so its visible part matches the bars. Example:
         // horizontal 120 and vertical 40 draw it at (-120,-40).
         Point Startpunkt = new Point(-BGlobals.HSProps.Value, -BGlobals.VSProps.Value);
         Rectangle Zielbereich = new Rectangle(Startpunkt, BGlobals.BasisBitmap.Size);  
         BGlobals.GDIPlus.DrawImage(BGlobals.BasisBitmap, Zielbereich);
         }
      else BGlobals.GDIPlus.DrawImage(BGlobals.BasisBitmap, 0, 0);
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      finally
      {
      ThreadSynchroEnde();
      }
      }    // PanelOnPaint



   // Mouseroller: Scrollen mit Mouseroller
   protected override void OnMouseWheel(MouseEventArgs mea)
      {
      // Starts from the current scroll values, so only the bar picked below changes.
      Int32  Neuwert_VS = BGlobals.VSProps.Value;
      Int32  Neuwert_HS = BGlobals.HSProps.Value;

      // The wheel scrolls vertically over the upper half of the client and horizontally over the
      // lower half; Delta is added as is, usually ±120 per notch.
      if ( mea.Y <= BGlobals.GDIPlusClientSize.Height/2 )
         Neuwert_VS += mea.Delta;
      else Neuwert_HS  += mea.Delta;

      // Clamped to the bars' full range. Example: vertical value 0, maximum 80 and Delta 120 give
      // 80.
      if ( Neuwert_VS < BGlobals.VSProps.Minimum ) Neuwert_VS = BGlobals.VSProps.Minimum;
      if ( Neuwert_VS > BGlobals.VSProps.Maximum ) Neuwert_VS = BGlobals.VSProps.Maximum;
      if ( Neuwert_HS < BGlobals.HSProps.Minimum ) Neuwert_HS = BGlobals.HSProps.Minimum;
      if ( Neuwert_HS > BGlobals.HSProps.Maximum ) Neuwert_HS = BGlobals.HSProps.Maximum;

      if ( Neuwert_VS != BGlobals.VSProps.Value || Neuwert_HS != BGlobals.HSProps.Value )
         {
         // Stellung mirrors the scroll values for BasisProcs.
         BGlobals.VSProps.Value = BasisProcs.Stellung.Y = Neuwert_VS;
         BGlobals.HSProps.Value = BasisProcs.Stellung.X = Neuwert_HS;
         // Repaints through PanelOnPaint with the new offset.
         BGlobals.FormPanel.Invalidate();
         }
      }     // OnMouseWheel



   //  Mouseknopf behandeln
   protected virtual void  PanelOnMouseDown(Object obj, MouseEventArgs mea)
      {
      // A right click sets Pause; other buttons do nothing.
      if ( mea.Button == MouseButtons.Right )
         BGlobals.Pause = true;
      }


   //  Mousebewegung behandeln
   protected virtual void  PanelOnMouseMove(Object obj, MouseEventArgs mea)
      {

      }


   //  Scrollen mit Rollbalken
   protected virtual void PanelOnScroll(Object obj, ScrollEventArgs sea)
      {
      // BasisProcs applies the event and reports through the out flag whether the panel needs
      // repainting.
      Boolean InvalidateUpdate = false;
      if ( sea.ScrollOrientation == ScrollOrientation.VerticalScroll )
         BasisProcs.VertRollbalken(sea, out InvalidateUpdate);
      else if ( sea.ScrollOrientation == ScrollOrientation.HorizontalScroll )
         BasisProcs.HorzRollbalken(sea, out InvalidateUpdate);
      if ( InvalidateUpdate ) BGlobals.FormPanel.Invalidate();
      }     // PanelOnScroll

 
   // Mono gibt das Scrollen seiner Panel-Rollbalken ohne Richtung (also waagrecht) an das Panel weiter und schiebt
   // bei jedem neuen Wert den Panelinhalt um Pixel, während der Arbeitsthread zeichnet: jeder Rollbalken meldet das
   // Scrollen hier selbst mit seiner Richtung, der neue Wert geht an ihn zurück (.NET: keine solchen Felder). Den
   // gezogenen Schieber meldet Mono erst, wenn der Rollbalken den neuen Wert schon hat: er bekommt vorher den letzten
   // Wert zurück, den das Programm kennt, damit es die Änderung sieht
   private void Rollbalken_mit_Richtung(string Feld, ScrollOrientation Richtung)
      {
      // "?." yields null when the field is missing; all four lookups must succeed, otherwise
      // nothing is changed.
      ScrollBar  Balken        = (ScrollBar)typeof(ScrollableControl).GetField(Feld, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(BGlobals.FormPanel);
      MethodInfo Weiterleitung = typeof(ScrollableControl).GetMethod("HandleScrollEvent", BindingFlags.NonPublic | BindingFlags.Instance);
      MethodInfo Verschieben   = typeof(ScrollableControl).GetMethod("HandleScrollBar", BindingFlags.NonPublic | BindingFlags.Instance);
      FieldInfo  Gezogen       = typeof(ScrollBar).GetField("thumb_pressed", BindingFlags.NonPublic | BindingFlags.Instance);
      if ( Balken == null || Weiterleitung == null || Verschieben == null || Gezogen == null )
         return;
      // Delegates built from the same target and method compare equal, so these removals detach
      // the panel's own handlers for forwarding and pixel shifting.
      Balken.Scroll       -= (ScrollEventHandler)Delegate.CreateDelegate(typeof(ScrollEventHandler), BGlobals.FormPanel, Weiterleitung);
      Balken.ValueChanged -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), BGlobals.FormPanel, Verschieben);
      // Stand holds the last value the program knows for this bar.
      int Stand = Balken.Value;
      // While the thumb is held, changes of value do not update Stand, so it keeps the value from
      // before the drag.
      Balken.ValueChanged += (obj, ea) => { if ( !(bool)Gezogen.GetValue(Balken) ) Stand = Balken.Value; };
      Balken.Scroll += (obj, sea) =>
         {
         if ( sea.Type == ScrollEventType.ThumbTrack || sea.Type == ScrollEventType.ThumbPosition )
            Balken.Value = Stand;
         ScrollEventArgs Mit_Richtung = new ScrollEventArgs(sea.Type, sea.OldValue, sea.NewValue, Richtung);
         PanelOnScroll(BGlobals.FormPanel, Mit_Richtung);
         // Whatever value PanelOnScroll leaves in the event goes back to the bar and becomes the
         // new known value.
         sea.NewValue = Stand = Mit_Richtung.NewValue;
         };
      }


   //  Tasten abfragen
   protected override void OnKeyDown(KeyEventArgs kea)
      {
      Int32  Neuwert_VS = BGlobals.VSProps.Value;
      Int32  Neuwert_HS = BGlobals.HSProps.Value;
      Point  Zeigerpos  = Cursor.Position;
      Point  MoveZeigerpos  = Point.Empty;
      // Control gives fine steps: 5 pixels of pointer movement or SmallChange; without it, 20
      // pixels or LargeChange.
      Int32  ZeigerVerrueckung = kea.Control ? 5 : 20;
      MoveZeigerpos.X   = kea.Control ? BGlobals.HSProps.SmallChange : BGlobals.HSProps.LargeChange;
      MoveZeigerpos.Y   = kea.Control ? BGlobals.VSProps.SmallChange : BGlobals.VSProps.LargeChange;

      switch ( kea.KeyCode )
         {
         case Keys.Pause:   BGlobals.Pause = true;    break;
         // Home and End jump only on bars that are showing.
         case Keys.Home:  if ( BGlobals.HSProps.Visible) Neuwert_HS = BGlobals.HSProps.Minimum;
                          if ( BGlobals.VSProps.Visible) Neuwert_VS = BGlobals.VSProps.Minimum;
                          break;
         case Keys.End :  if ( BGlobals.HSProps.Visible) Neuwert_HS = BGlobals.HSProps.Maximum;
                          if ( BGlobals.VSProps.Visible) Neuwert_VS = BGlobals.VSProps.Maximum;
                          break;


         // Keys.Next and Keys.Prior are Page Down and Page Up; they page the vertical bar by
         // LargeChange.
         case Keys.Next : if ( BGlobals.VSProps.Visible) Neuwert_VS = Math.Min(BGlobals.VSProps.Maximum, Neuwert_VS+BGlobals.VSProps.LargeChange);
                          break;
         case Keys.Prior: if ( BGlobals.VSProps.Visible) Neuwert_VS = Math.Max(BGlobals.VSProps.Minimum, Neuwert_VS-BGlobals.VSProps.LargeChange);
                          break;

         // Arrow and keypad keys scroll when the matching bar shows; otherwise they move the mouse
         // pointer. Example: Ctrl+Right with no horizontal bar moves the pointer 5 pixels right.
         case Keys.Right: case Keys.NumPad6:
                          if ( BGlobals.HSProps.Visible)  Neuwert_HS = Math.Min(BGlobals.HSProps.Maximum, Neuwert_HS+MoveZeigerpos.X);
                          else  Zeigerpos.X += ZeigerVerrueckung;
                          break;

         case Keys.Left : case Keys.NumPad4:
                          if ( BGlobals.HSProps.Visible)  Neuwert_HS = Math.Max(BGlobals.HSProps.Minimum, Neuwert_HS-MoveZeigerpos.X);
                          else  Zeigerpos.X -= ZeigerVerrueckung;
                          break;

         case Keys.Down : case Keys.NumPad2:
                          if ( BGlobals.VSProps.Visible)  Neuwert_VS = Math.Min(BGlobals.VSProps.Maximum, Neuwert_VS+MoveZeigerpos.Y);
                          else  Zeigerpos.Y += ZeigerVerrueckung;
                          break;
         case Keys.Up : case Keys.NumPad8:
                          if ( BGlobals.VSProps.Visible)  Neuwert_VS = Math.Max(BGlobals.VSProps.Minimum, Neuwert_VS-MoveZeigerpos.Y);
                          else  Zeigerpos.Y -= ZeigerVerrueckung;
                          break;
         // These keypad keys are taken but do nothing.
         case Keys.NumPad3:  break;
         case Keys.NumPad5:  break;
         case Keys.NumPad7:  break;
         }

      // Final clamp, as in OnMouseWheel, before the values are applied.
      if ( Neuwert_VS < BGlobals.VSProps.Minimum ) Neuwert_VS = BGlobals.VSProps.Minimum;
      if ( Neuwert_VS > BGlobals.VSProps.Maximum ) Neuwert_VS = BGlobals.VSProps.Maximum;
      if ( Neuwert_HS < BGlobals.HSProps.Minimum ) Neuwert_HS = BGlobals.HSProps.Minimum;
      if ( Neuwert_HS > BGlobals.HSProps.Maximum ) Neuwert_HS = BGlobals.HSProps.Maximum;

      if ( Neuwert_VS != BGlobals.VSProps.Value || Neuwert_HS != BGlobals.HSProps.Value )
         {
         BGlobals.VSProps.Value = BasisProcs.Stellung.Y = Neuwert_VS;
         BGlobals.HSProps.Value = BasisProcs.Stellung.X = Neuwert_HS;
         BGlobals.FormPanel.Invalidate();
         }
      // The pointer position is written back on every key, even when it did not change.
      Cursor.Position = Zeigerpos;
      }





   //  wird aufgerufen, wenn Basisform geschlossen wird
   protected override void OnClosed(EventArgs ea)
      {
      // The settings are written before the worker is stopped.
      Programm_Init(2, Init_Dateiname);
      // The worker leaves its loop after the current pass, then runs one final Basis.
      ProgLoop = false;

      try
      {
      // Waits at most 3 s; if the worker has not ended, none of the shared objects are released,
      // because it may still use them.
      Boolean ArbeitsthreadEnde = Arbeitsthread.Join(3000);

      // eventuelle Anzahl geforderner Ausnahmeprotokolle können noch angeschaut werden
      if ( BGlobals.catch_Ausnahmen > 0 )
         MessageBox.Show(BGlobals.catch_Ausnahmen + BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 5], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

      if ( ArbeitsthreadEnde )
         {
         BGlobals.GDIPlus.Dispose();
         BGlobals.GDIPlus = null;
         // Animation is stopped before the bitmap is released, so no frame callback sees a
         // disposed image.
         if ( ImageAnimator.CanAnimate(BGlobals.BasisBitmap) && ehAnimBitmap != null )
            ImageAnimator.StopAnimate(BGlobals.BasisBitmap, ehAnimBitmap);
         BGlobals.BasisBitmap.Dispose();
         BGlobals.BasisBitmap = null;
         BGlobals.BitmapGrafik.Dispose();
         BGlobals.BitmapGrafik   = null;
         BGlobals.FormPanel.Dispose();
         BGlobals.FormPanel      = null;
         BGlobals.StBar.Dispose();
         BGlobals.StBar = null;
         BGlobals.BasisHauptMenue.Dispose();
         BGlobals.BasisHauptMenue = null;
         BGlobals.BasisKontextMenue.Dispose();
         BGlobals.BasisKontextMenue = null;

         // falls es nach diesem Prozess noch ein anderes gibt, dieses nicht zu beeinträchtigen
         if ( MdiParent == null || MdiParent.MdiChildren.Length <= 1 )
            if ( BGlobals.SWriter != null  )
               {
               // Only the last MDI child, or a window without an MDI parent, closes the shared
               // log; other windows keep writing to it.
               BGlobals.SWriter.Close();
               BGlobals.SWriter.Dispose();
               BGlobals.SWriter = null;
               }
         }
      }
      catch { }
      }     // OnClosed
 

   //  Stream-Ressourcen freigeben
   protected override void Dispose(bool disposing)
      {
      // Releases the component container if there is one, then the form itself.
      if (disposing && (components != null))
         {
         components.Dispose();
         }
      base.Dispose(disposing);
      }



   #endregion ==========================  virtuelle System-Überschreiberinnen  ===========================



#region ==========================  Menü-Ereignisroutiken  ===========================
   //*******************************************************************************************************************logisch final
   //   Eventroutinen der Menü-Items für gemeinsames
   //   --------------------------------------------

   // Menüleisten-Ereignis
   public virtual void MenuCompleteHandler(Object obj, EventArgs ea)
      {
      // Puts the status bar back to the default line after a help line from a Select handler.
      StatusBarPanel sbPanel   = BGlobals.StBar.Panels[0];
      sbPanel.Text             = BASIS_TEXTE.BasisTexte[BGlobals.User_Language-1, 2];
      }





   //-----------------------------------------------------------  HauptMenü
   //
   //  Hauptmenü-Item markieren in der Statusbar
   protected virtual void  HauptMenueOnSelect(Object obj, EventArgs e)
      {
      // Example: with three own top-level items after two of the parent's, Count is 5; the item at
      // Index 2 gives 2 - 5 + 3 = 0, the first table entry.
      MenuItem MenuMItem     = (MenuItem)obj;               // an ursprüngliche Quelle zurück: MenuItem
      // Text in StatBar zeigen
      StatusBarPanel sbPanel     = BGlobals.StBar.Panels[0];
      // Menu item index picks the help line, column 1, of the language row. Column 0 is the menu
      // caption. In an MDI parent's bar the window's items follow the parent's: counted from the end.
      sbPanel.Text               = BASIS_MENUE_TEXTE.HauptMenueTexte[BGlobals.User_Language-1, MenuMItem.Index
                                      - MenuMItem.Parent.MenuItems.Count + BASIS_MENUE_TEXTE.HauptMenueTexte.GetLength(1), 1];
      }     // HauptMenueOnSelect




   //-----------------------------------------------------------  SubMenü 1: Programm-Items
   //
   //  'Programm' die Ereignisse anzeigen bei Click des Items
   public virtual void ProgrammMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;               // an ursprüngliche Quelle zurück: MenuItem

      // Only index 0, Pause, has an action; it toggles the flag.
      switch ( MenuMItem.Index )       // Eventroutinen bestimmen
         {
         case 0: BGlobals.Pause = !BGlobals.Pause; break;      // Pause
         }
      }     // ProgrammMenueClick


   //  Programm-Item markieren in der Statusbar
   protected virtual void ProgrammMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem        = (MenuItem)obj;               // an ursprüngliche Quelle zurück: MenuItem
      // Text in StatBar zeigen
      StatusBarPanel sbPanel     = BGlobals.StBar.Panels[0];
      // Column 1 of the selected item's entry is its help line.
      sbPanel.Text               = BASIS_MENUE_TEXTE.ProgrammMenueTexte[BGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // ProgrammMenueOnSelect


   //  Kontext-Items: die Ereignisse bei Click des Items
   protected virtual void KontextMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;               // an ursprüngliche Quelle zurück: MenuItem

      // Index 0 toggles Pause, 2 opens the settings dialog, 3 prints, 4 saves; index 1 and the
      // rest do nothing, and the context menu has no load entry.
      switch ( MenuMItem.Index )       // Eventroutinen bestimmen
         {
         case 0: BGlobals.Pause = !BGlobals.Pause; break;      // Pause
         case 2: // Dialog Basisdaten ============================================================
                    // The dialog edits the shared globals, runs modally over this form, and is
                    // disposed when it closes.
                    BDialog = new BASIS_DIALOG(BGlobals);
                    BDialog.Owner = this;
                    BDialog.ShowDialog();
                    BDialog.Dispose();
                    BDialog = null;
                    break;

         case 3: // Bitmap  Drucken
                    BasisBitmapDrucken();
                    break;
         case 4: // Bitmap  Speichern
                    BasisBitmapSpeichern();
                    break;
         }
      }     // ContextMenueClick


   //  Kontext-Item markieren in der Statusbar
   protected virtual void KontextMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem        = (MenuItem)obj;               // an ursprüngliche Quelle zurück: MenuItem
      // Text in StatBar zeigen
      StatusBarPanel sbPanel     = BGlobals.StBar.Panels[0];
      sbPanel.Text               = BASIS_MENUE_TEXTE.KontextMenueTexte[BGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // KontextMenueOnSelect



















   //-----------------------------------------------------------  SubMenü 3: BasisMenü-Items
   //
   //  'Basis'  die Ereignisse anzeigen bei Click des Items
   protected virtual void BasisMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem        = (MenuItem)obj;

      // The indices match the shortcuts set in ErzeugeFormMenues; index 4 has no action.
      switch ( MenuMItem.Index )       // Eventroutinen bestimmen
         {
         case 0: // Dialog Basisdaten ============================================================
                 BDialog = new BASIS_DIALOG(BGlobals);
                 BDialog.Owner = this;
                 BDialog.ShowDialog();
                 BDialog.Dispose();
                 BDialog = null;
                 break;

         case 1: // Bitmap  Drucken
                 BasisBitmapDrucken();
                 break;
         case 2: // Bitmap  Speichern
                 BasisBitmapSpeichern();
                 break;
         case 3: // Bitmap laden
                 BasisBitmapLaden();
                 break;

         case 5: // Statusbar an/abwählen
                 // Toggling the bar resizes the panel, which rebuilds the drawing bitmap through
                 // PanelOnResize.
                 BGlobals.StBar.Visible = !BGlobals.StBar.Visible;
                 // The stored flag is written to the settings file on close and read back at the
                 // next start.
                 BGlobals.StBarAnzeige  = BGlobals.StBar.Visible;   // Kontrolle der Statusbar Ein/Aus: default TRUE;
                 break;
         }
      }     // BasisMenueOnClick


   //  Basis-Item markieren in der Statusbar
   protected virtual void BasisMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem        = (MenuItem)obj;               // an ursprüngliche Quelle zurück: MenuItem
      // Text in StatBar zeigen
      StatusBarPanel sbPanel     = BGlobals.StBar.Panels[0];
      // Column 1 of the selected item's entry is its help line.
      sbPanel.Text               = BASIS_MENUE_TEXTE.BasisMenueTexte[BGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // BasisMenueOnSelect















//-----------------------------------------------------------  SubMenü 5: Hilfe-Items
//
//  'Hilfe'  die Ereignisse anzeigen bei Click des Items
public virtual void HilfeMenueOnClick(Object obj, EventArgs e)
   {
   MenuItem MenuMItem     = (MenuItem)obj;

   // Index 2 opens the help contents, 3 opens one topic page, 5 shows the about box. Help_Language
   // from 1 to 7 picks the help file; any other value opens nothing.
   switch ( MenuMItem.Index )       // Eventroutinen bestimmen
      {
      case 2: // ggf neues Hilfefenster und mit Thementhemen öffnen oder in bestehendes wechseln
              switch ( BGlobals.Help_Language )
                 {
                 case 1:          Help.ShowHelp(this,"Basis2_0_Deutsch.chm", HelpNavigator.TableOfContents);       break;
                 case 2:          Help.ShowHelp(this,"Basis2_0_English.chm", HelpNavigator.TableOfContents);       break;
                 case 3:          Help.ShowHelp(this,"Basis2_0_Spanish.chm", HelpNavigator.TableOfContents);       break;
                 case 4:          Help.ShowHelp(this,"Basis2_0_Portuguese.chm", HelpNavigator.TableOfContents);   break;
                 case 5:          Help.ShowHelp(this,"Basis2_0_Italian.chm", HelpNavigator.TableOfContents);       break; 
                 case 6:          Help.ShowHelp(this,"Basis2_0_French.chm", HelpNavigator.TableOfContents);        break;
                 case 7:          Help.ShowHelp(this,"Basis2_0_other.chm", HelpNavigator.TableOfContents);         break;
                 }
              break;

      case 3: // ggf neues Hilfefenster und mit Verweis öffnen oder in bestehendes wechseln
              switch ( BGlobals.Help_Language )
                 {
                 case 1:      Help.ShowHelp(this,"Basis2_0_Deutsch.chm", "html/Menue.htm");       break;
                 case 2:      Help.ShowHelp(this,"Basis2_0_English.chm", "html/Menue.htm");       break;
                 case 3:      Help.ShowHelp(this,"Basis2_0_Spanish.chm", "html/Menue.htm");       break;
                 case 4:      Help.ShowHelp(this,"Basis2_0_Portuguese.chm", "html/Menue.htm");   break;
                 case 5:      Help.ShowHelp(this,"Basis2_0_Italian.chm", "html/Menue.htm");       break;
                 case 6:      Help.ShowHelp(this,"Basis2_0_French.chm", "html/Menue.htm");        break;
                 case 7:      Help.ShowHelp(this,"Basis2_0_other.chm", "html/Menue.htm");         break;
                 }
              break;

      case 5: UEBERDIALOG UEBERFenster  = new UEBERDIALOG(BGlobals.User_Language);
              UEBERFenster.Owner        = this;
              UEBERFenster.Text         = this.Text;
              Assembly myinfo           = System.Reflection.Assembly.GetExecutingAssembly();
              // IntPtr.Size is 4 or 8 bytes, shown as 32 or 64 bit.
              Int32 Platformgroesse     = IntPtr.Size * 8;     
              // The derived program's Ueber_Text comes first, then the assembly name, runtime
              // version, OS version and bitness.
              UEBERFenster.Ueber_TextBox.Text = Ueber_Text() + Environment.NewLine + Environment.NewLine + 
                                                myinfo.GetName().ToString() + Environment.NewLine + Environment.NewLine +
                                                "CLR " + System.Environment.Version.ToString() + Environment.NewLine +
                                                System.Environment.OSVersion.ToString() + Environment.NewLine + 
                                                ".Net-Platform: " + Platformgroesse.ToString() + " Bit" + Environment.NewLine;      
              UEBERFenster.ShowDialog();
              UEBERFenster.Dispose();
              break;
      }
   }     // HilfeMenueOnClick

//  HilfeItem markieren in der Statusbar
protected virtual void HilfeMenueOnSelect(Object obj, EventArgs e)
   {
   MenuItem MenuMItem     = (MenuItem)obj;               // an ursprüngliche Quelle: MenuItem

   // Text in StatBar zeigen
   StatusBarPanel sbPanel     = BGlobals.StBar.Panels[0];
   sbPanel.Text               = BASIS_MENUE_TEXTE.HilfeMenueTexte[BGlobals.User_Language-1, MenuMItem.Index, 1];
   }     // HilfeMenueOnSelect



//-----------------------------------------------------------  SubMenü 6: Sprache-Items
//
//  'Sprache' die Ereignisse anzeigen bei Click des Items
protected virtual void SpracheMenueOnClick(Object obj, EventArgs e)
   {
   MenuItem MenuMItem     = (MenuItem)obj;

   // Picking a language sets both the interface and the help language to the item's 1-based
   // number, then rebuilds all menus in it.
   BGlobals.User_Language = BGlobals.Help_Language = MenuMItem.Index + 1;             // Nummer entspricht Spracheindex

   ErzeugeFormMenues(ref BGlobals.BasisHauptMenue, ref BGlobals.BasisKontextMenue, BGlobals.User_Language);
   }     // SprachMenueOnClick


//  Sprache-Item markieren in der Statusbar
protected virtual void SpracheMenueOnSelect(Object obj, EventArgs e)
   {
   MenuItem MenuMItem     = (MenuItem)obj;               // an ursprüngliche Quelle: MenuItem
   StatusBarPanel sbPanel = BGlobals.StBar.Panels[0];
   sbPanel.Text           = BASIS_MENUE_TEXTE.SpracheMenueTexte[BGlobals.User_Language-1, MenuMItem.Index, 1];
   }     // SprachMenueOnSelect



//-----------------------------------------------------------  SubMenü 6: HilfeTextsprache-Items
//
//  'Sprache' die Ereignisse anzeigen bei Click des Items
protected virtual void HilfeTextSpracheMenueOnClick(Object obj, EventArgs e)
   {
   MenuItem MenuMItem     = (MenuItem)obj;
   // Changes only the help language; the rebuild moves the check mark to the new entry.
   BGlobals.Help_Language    = MenuMItem.Index + 1;             // Nummer entspricht Spracheindex
   ErzeugeFormMenues(ref BGlobals.BasisHauptMenue, ref BGlobals.BasisKontextMenue, BGlobals.User_Language);
   }     // HilfeTextSpracheMenueOnClick


//  Sprache-Item markieren in der Statusbar
protected virtual void HilfeTextSpracheMenueOnSelect(Object obj, EventArgs e)
   {
   MenuItem MenuMItem     = (MenuItem)obj;
   StatusBarPanel sbPanel = BGlobals.StBar.Panels[0];
   // The help line comes from the row of the interface language, not the help language.
   sbPanel.Text           = BASIS_MENUE_TEXTE.HtSpracheMenueTexte[BGlobals.User_Language-1, MenuMItem.Index, 1];
   }     // HilfeTextSpracheMenueOnSelect


#endregion ==========================  Menü-Ereignisroutiken  ===========================


#region ==========================  Bitmaps speichern, laden, Druck   ===========================

   //================================================= Bitmaps - Routinen ==============================

   //  Bitmap speichern
   protected virtual void  BasisBitmapSpeichern()
      {
      // Pausing stops Programm from drawing into the bitmap while it is saved.
      BGlobals.Pause = true;
      SaveFileDialog SpeicherDatei = new SaveFileDialog();
      // On first use DialogFileName is null; both Path calls then return null, and the dialog
      // opens with its defaults.
      SpeicherDatei.InitialDirectory = Path.GetDirectoryName(DialogFileName);
      SpeicherDatei.FileName         = Path.GetFileNameWithoutExtension(DialogFileName);
      SpeicherDatei.AddExtension     = true;
      SpeicherDatei.Filter           = "Windows Bitmap (*.bmp)|*.bmp|Portable Network Graphics (*.png)|*.png|Graphics Interchange Format (*.gif)|*.gif" +
                                       "|JPEG File Interchange Format (*.jpg)|*.jpg;*.jpeg;*.jfif|Tagged Imaged File Format (*.tif)|*.tif;*.tiff";

      if ( SpeicherDatei.ShowDialog() == DialogResult.OK )
         {
         // The switch compares extensions case-sensitively, so ".PNG" falls to the default branch,
         // which saves without a chosen format.
         string Extension = Path.GetExtension(SpeicherDatei.FileName);
         try
            {
            switch ( Extension )
               {
               case ".bmp" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Bmp); break;
               case ".png" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Png); break;
               case ".gif" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Gif); break;
               case ".jpg" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Jpeg); break;
               case ".jpeg" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Jpeg); break;
               case ".jfif" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Jpeg); break;
               case ".tif" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Tiff); break;
               case ".tiff" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Tiff); break;
               case ".exif" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Exif); break;
               case ".wmf" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Wmf); break;
               case ".emf" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Emf); break;
               case ".mbmp" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.MemoryBmp); break;
               case ".ico" : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName, ImageFormat.Icon); break;
               default : BGlobals.BasisBitmap.Save(SpeicherDatei.FileName); break;
               }
            }
         catch ( Exception exc )
            {
            // After a failed save the message is shown, and the last file name is kept.
            MessageBox.Show(exc.Message, Text);
            return;
            }
         // Remembered as the starting point of the next save or load dialog.
         DialogFileName = SpeicherDatei.FileName;
         }     // if SpeicherDatei
      }     // BasisBitmapSpeichern


   //  Bitmap laden
   protected virtual void BasisBitmapLaden()
      {
      // Pausing stops Programm while the bitmap is replaced.
      BGlobals.Pause = true;
      OpenFileDialog LadeDatei = new OpenFileDialog();
      LadeDatei.FileName         = Path.GetFileNameWithoutExtension(DialogFileName);
      LadeDatei.InitialDirectory = Path.GetDirectoryName(DialogFileName);
      LadeDatei.Filter           = "All Image Files|*.bmp;*.ico;*.gif;*.jpeg;*.jpg;*.jfif;*.png;*.tif;*.tiff;*.wmf;*.emf|" +
                                   "Windows Bitmap (*.bmp)|*.bmp|" +
                                   "Windows Icon (*.ico)|*.ico|" +
                                   "Graphics Interchange Format (*.gif)|*.gif|" +
                                   "JPEG File Interchange Format (*.jpg)|*.jpg;*.jpeg;*.jfif|" +
                                   "Portable Network Graphics (*.png)|*.png|" +
                                   "Tag Image File Format (*.tif)|*.tif;*.tiff|" +
                                   "Windows Metafile (*.wmf)|*.wmf|" +
                                   "Enhanced Metafile (*.emf)|*.emf|" +
                                   "All Files (*.*)|*.*";

      if ( LadeDatei.ShowDialog() == DialogResult.OK )
         {
         // The name is remembered even if loading fails below.
         DialogFileName = LadeDatei.FileName;
         // Animation of the old picture stops before it is disposed, so no frame callback touches
         // it.
         if ( BGlobals.BasisBitmap != null )
            {
            if ( ImageAnimator.CanAnimate(BGlobals.BasisBitmap) && ehAnimBitmap != null )
               ImageAnimator.StopAnimate(BGlobals.BasisBitmap, ehAnimBitmap);
            BGlobals.BasisBitmap.Dispose();
            BGlobals.BasisBitmap = null;
            }
         if ( BGlobals.BitmapGrafik != null )
            {
            BGlobals.BitmapGrafik.Dispose();
            BGlobals.BitmapGrafik = null;
            }
         try
            {
            // Loaded first through the Bitmap constructor only to test whether the image is
            // animated.
            BGlobals.BasisBitmap = new Bitmap(LadeDatei.FileName);

            if ( ImageAnimator.CanAnimate(BGlobals.BasisBitmap) )
               {
               if ( ehAnimBitmap == null )
                  ehAnimBitmap = new EventHandler(Animated_Bitmap);
               // Animated_Bitmap is then called on every frame change.
               ImageAnimator.Animate(BGlobals.BasisBitmap, ehAnimBitmap);
               }
            else
               {
               // A still image is loaded again and copied into a new Bitmap; the copy is a 32-bit
               // ARGB bitmap, so Graphics.FromImage works on it even when the file is indexed.
               if ( BGlobals.BasisBitmap != null )
                  {
                  BGlobals.BasisBitmap.Dispose();
                  BGlobals.BasisBitmap = null;
                  }
               Image GeladenesBild = Image.FromFile(LadeDatei.FileName);
               BGlobals.BasisBitmap = new Bitmap(GeladenesBild);
               GeladenesBild.Dispose();
               }

            // An animated picture is indexed and takes no Graphics: drawing then goes to the panel.
            BGlobals.BitmapGrafik   = ImageAnimator.CanAnimate(BGlobals.BasisBitmap) ? BGlobals.FormPanel.CreateGraphics()
                                                                                   : Graphics.FromImage(BGlobals.BasisBitmap);
            // Image mode makes PanelOnPaint draw with the scroll offset, PanelOnResize keep this
            // bitmap, and Basis stop calling Programm.
            BGlobals.Image_Anzeige  = true;
            BasisProcs.Rollbalkenverw();
            // Repaints at once so the loaded picture shows.
            Refresh();
            }
         catch ( Exception exc )
            {
            Ausnahmeprotokollierung(exc, true);
            // After a failed load, any partly loaded bitmap is released. A resize then makes a new
            // blank drawing bitmap, before the message lets the panel paint again.
            if ( BGlobals.BasisBitmap != null )
               {
               if ( ImageAnimator.CanAnimate(BGlobals.BasisBitmap) && ehAnimBitmap != null )
                  ImageAnimator.StopAnimate(BGlobals.BasisBitmap, ehAnimBitmap);
               BGlobals.BasisBitmap.Dispose();
               BGlobals.BasisBitmap = null;
               }
            if ( BGlobals.BitmapGrafik != null )
               {
               BGlobals.BitmapGrafik.Dispose();
               BGlobals.BitmapGrafik = null;
               }
            BGlobals.Image_Anzeige  = false;
            // Image_Anzeige is already false here, so the resize makes a fresh blank drawing
            // bitmap.
            PanelOnResize(BGlobals.FormPanel, new EventArgs());
            MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 0], Text,
                               MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }     
         }     // if LadeDatei
      }     // BasisBitmapLaden


   //  animierte Bitmap darstellen
   protected virtual void Animated_Bitmap(Object obj, EventArgs ea)
      {
      // ImageAnimator raises its event on its own thread, so the handler re-posts itself to the UI
      // thread.
      if ( this.InvokeRequired )                   // ggf stellvertretender Delegate erforderlich
         {
         this.BeginInvoke( new EventHandler(this.Animated_Bitmap), new object[] { obj, ea });
         return;
         }
      // Moves to the current frame and draws it at the origin on a cleared panel, without the
      // scroll offset.
      ImageAnimator.UpdateFrames(BGlobals.BasisBitmap);    
      BGlobals.GDIPlus.Clear(this.BackColor); 
      BGlobals.GDIPlus.DrawImage(BGlobals.BasisBitmap, 0, 0);
      }     // Animated_Bitmap



   //  Bitmap ausdrucken
   protected virtual void  BasisBitmapDrucken()
      {
      BGlobals.Pause = true;
      // -1 makes the first OnPrintPage call compute the page layout.
      SeitenAnzHoriz = SeitenAnzVert = DruckerSeitenAnz = -1;

      try
      {
      PrtDoc                  = new PrintDocument();
      PrtDoc.DocumentName     = this.Text;
      // StandardPrintController prints without a progress dialog.
      PrtDoc.PrintController  = new StandardPrintController();
      // Each print job gets a new PrintDocument, so the handler is attached to the new document
      // every time.
      PrtDoc.PrintPage       += new PrintPageEventHandler(OnPrintPage);
      if ( PrtDialog == null )
         PrtDialog = new PrintDialog();
      PrtDialog.Document      = PrtDoc;

      // The page range is preset to 1..1 and may be changed in the dialog.
      PrtDialog.PrinterSettings.FromPage   = 1;
      PrtDialog.PrinterSettings.ToPage     = 1;
      PrtDialog.AllowSomePages             = true;
      PrtDialog.AllowPrintToFile           = true;
      PrtDialog.UseEXDialog                = true;

      // OK prints at once; Cancel offers page setup and then a preview that uses the same
      // OnPrintPage.
      if ( PrtDialog.ShowDialog() == DialogResult.OK )
         PrtDoc.Print();
      else
         {
         // Breiten- und Längeneinstellung vornehmen, falls es keine Vorlage gibt, muss die entfallen
         PageSetupDialog PageSetup = new PageSetupDialog();
         PageSetup.Document        = PrtDoc;
         PageSetup.AllowMargins    = false;

         // jetzt Dialog mit Vorschau anzeigen lassen
         if ( PageSetup.ShowDialog() == DialogResult.OK )
            {
            PrintPreviewDialog PrtvwDlg = new PrintPreviewDialog();
            PrtvwDlg.Owner              = this;
            PrtvwDlg.Document           = PrtDoc;
            PrtvwDlg.ShowDialog();
            PrtvwDlg.Dispose();
            }
         PageSetup.Dispose();
         }
      // The document is released after printing or previewing.
      PrtDoc.Dispose();
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      }     // BasisBitmapDrucken


   //  Ereignis beim DruckPage-Aufruf
   protected virtual void OnPrintPage(Object obj, PrintPageEventArgs ppea)
      {
      // Mono's printer graphics report empty visible bounds and draw pictures in points (1/72 inch):
      // the page bounds (1/100 inch) in points stand in for them there.
      RectangleF Druckflaeche = ppea.Graphics.VisibleClipBounds;
      // Example: page bounds 850×1100 hundredths of an inch become 612×792 points.
      if ( Druckflaeche.Width < 1 || Druckflaeche.Height < 1 )
         Druckflaeche = new RectangleF(0, 0, ppea.PageBounds.Width * 0.72f, ppea.PageBounds.Height * 0.72f);
      // Seiten mitberechnen
      if ( SeitenAnzHoriz == -1 )
         {
         // Pages per direction are bitmap size divided by printable size, plus 1. Example: bitmap
         // 1000×700 on an 800×600 area gives 2 × 2 = 4 pages.
         SeitenAnzHoriz   = BGlobals.BasisBitmap.Width/ (Int32)Druckflaeche.Width + 1;
         SeitenAnzVert    = BGlobals.BasisBitmap.Height/(Int32)Druckflaeche.Height+1;
         DruckerSeitenAnz = SeitenAnzHoriz * SeitenAnzVert;
         SeitenNrHoriz    = SeitenNrVert   = 0;

         // FromPage counts pages row by row from 1. Example: 2×2 layout, pages 2 to 3 start at
         // column 1 of row 0, leave 1 column and 2 rows, and print 2 pages: row 0 column 1, then
         // row 1 column 0.
         if ( PrtDialog.PrinterSettings.PrintRange == PrintRange.SomePages )
            {
            // Anzeige der FromPage und ToPage um 1 erhöht
            SeitenNrHoriz  = (PrtDialog.PrinterSettings.FromPage-1) % SeitenAnzHoriz;
            SeitenNrVert   = (PrtDialog.PrinterSettings.FromPage-1) / SeitenAnzHoriz;
            SeitenAnzHoriz -= SeitenNrHoriz;
            SeitenAnzVert  -= SeitenNrVert;

            DruckerSeitenAnz = PrtDialog.PrinterSettings.ToPage 
                               - PrtDialog.PrinterSettings.FromPage +1;
            }
         }     // ist Seitenanzahl unbekannt
        
      // Wechsel der Startpositionen
      PointF StartPos = new PointF(Druckflaeche.Width/2  - BGlobals.BasisBitmap.Width/2, 
                                   Druckflaeche.Height/2 - BGlobals.BasisBitmap.Height/2);
      // The tile size is what remains of the bitmap modulo the printable size. StartPos centres a
      // bitmap smaller than the area; a larger one starts at 0 with a full-area tile. Example:
      // 1000 wide on 800 gives -100, then 0 and width 800; 300 wide gives start 250 and width 300.
      SizeF  Pagesize = new SizeF(BGlobals.BasisBitmap.Width  % Druckflaeche.Width, 
                                  BGlobals.BasisBitmap.Height % Druckflaeche.Height);
      if ( StartPos.X < 0 ) 
         {
         StartPos.X = 0;
         Pagesize.Width = Druckflaeche.Width;
         }
      if ( StartPos.Y < 0 ) 
         {
         StartPos.Y = 0;
         Pagesize.Height = Druckflaeche.Height;
         }

      RectangleF BitmapPosition =  new RectangleF(StartPos, Pagesize);
      // The source rectangle picks the tile for the current page column and row.
      RectangleF BitmapAusschnitt = new RectangleF(SeitenNrHoriz * Druckflaeche.Width, SeitenNrVert * Druckflaeche.Height, 
                                                     Pagesize.Width, Pagesize.Height);
      try
      {
      // GraphicsUnit.Pixel means the source rectangle is given in bitmap pixels.
      ppea.Graphics.DrawImage(BGlobals.BasisBitmap, BitmapPosition, BitmapAusschnitt, GraphicsUnit.Pixel);
      }
      catch ( Exception exc ) { MessageBox.Show(exc.Message, Text); }

      // für die nächste Seite
      if ( SeitenAnzHoriz > 1 )
         {
         // Moves one column right while columns remain in this row.
         SeitenAnzHoriz--;
         SeitenNrHoriz++;
         }
      else if ( SeitenAnzVert > 1)
         {
         // At the end of a row, starts the next row at column 0 with the full column count.
         SeitenNrHoriz  = 0;
         SeitenAnzHoriz = BGlobals.BasisBitmap.Width / (Int32)Druckflaeche.Width + 1;
         SeitenAnzVert--;
         SeitenNrVert++;
         }

      // More pages follow while the page count lasts; after the last one the layout is reset to
      // -1, so the next print or preview recomputes it.
      if ( --DruckerSeitenAnz > 0 )
         ppea.HasMorePages = true;
      else
         {
         ppea.HasMorePages = false;
         SeitenAnzHoriz = SeitenAnzVert = DruckerSeitenAnz = -1;
         }
      }     // ...Event OnPrintPage
   #endregion ==========================  Bitmaps speichern, laden, Druck   ===========================


   }     // class BASISPROJEKT
#endregion ==========================  class BASISPROJEKT  ===========================
   }    // namespace zenraTra
