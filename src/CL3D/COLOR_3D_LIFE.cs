using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Media;
using zenraTra;


namespace CL3D
   {
#region ==========================  class COLOR_3D_LIFE  ===========================

   /// <summary>
   /// Programmfenster von Color 3D LIFE: ein Basisprojekt, dessen Arbeitsthread die 3D-Komponente
   /// CLIFE3D rechnen und zeichnen lässt. Läuft allein (CLIFE3DMAINCLASS) oder als MDI-Kind des
   /// Theaters (ALMEZO_THEATER).
   /// </summary>
   [CLSCompliant(true)]
   public class COLOR_3D_LIFE : BASISPROJEKT
   {
   public CLIFE3D_GLOBALS   CL3DGlobals;
   public CLIFE3D_PROCS     CL3DProcs;
   public CLIFE3D           CLife3D;
   public KLANGAUSGABE      Klang;

   // Dateiname der Init-Datei: der Basisblock und danach der Block von Color 3D LIFE
   private string CL3D_Init_Dateiname = "\\Init_Daten\\CLife3D_Daten.bin";

   // erst wenn OnLoad alles aufgebaut hat, darf der Arbeitsthread rechnen
   private bool Programm_bereit;

   // die letzte Abtastung lief mit Klängen: eine Abtastung nach 'keine Klänge' hält sie noch an
   private bool Klaenge_an;

   private delegate void Mauszeiger_setzenDelegate(Cursor Zeiger);

#region ==========================  Konstruktor, Initialisierungen  ===========================

   // Konstruktor
   public COLOR_3D_LIFE()
      {
      // die Globals zuerst: ihr Konstruktor füllt auch die Texttabellen
      CL3DGlobals  = new CLIFE3D_GLOBALS(this);
      CL3DProcs    = new CLIFE3D_PROCS(BGlobals, CL3DGlobals);
      CLife3D      = new CLIFE3D(BGlobals, CL3DGlobals);

      // alle Stufen der 3D-Komponente arbeiten auf derselben Instanz
      CLife3D.CL3DProcs              = CL3DProcs;
      CLife3D.CLife3D_SPVW           = CLife3D;
      CLife3D.CLife3D_RECHNEN        = CLife3D;
      CLife3D.CLife3D_AUSGABE        = CLife3D;
      CLife3D.CLife3D_EINGABE        = CLife3D;
      CLife3D.CLife3D_ZELLENAUSGABE  = CLife3D;

      // Klanggerät und Klangausgabe der angezeigten Ebene
      CL3DGlobals.DSound = new DSound();
      Klang = new KLANGAUSGABE(BGlobals, CL3DGlobals);
      Klang.CLife3D_KLANGAUSG = CLife3D;

      // allein gestartet das erste Programm; das Theater vergibt die Nummer vor dem Anzeigen
      BGlobals.ProgrammNr = 1;
      }


   public override void Titeltext()
      {
      this.Text = BGlobals.ProgrammNr.ToString()
                     + ". " + CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language-1, BGlobals.TESTVERSION ? 3 : 0];
      }


   public override string Ueber_Text()
      {
      return CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language-1, 1];
      }


   //  Programmfenster - InitializeComponent
   public override void InitializeComponent()
      {
      base.InitializeComponent();
      SuspendLayout();
      this.ClientSize = new Size(640, 480);
      this.Name = "COLOR_3D_LIFE";
      ResumeLayout(false);
      }


   //  Programm-Methode des Arbeitsthreads: ein Schritt der 3D-Komponente
   public override void Programm()
      {
      if ( !Programm_bereit )
         {
         Arbeitsthread_pausieren(10);
         return;
         }
      try
      {
      // nach einer gezeichneten Generation tastet die Klangausgabe die angezeigte Ebene ab,
      // erst danach wird weiter gerechnet
      if ( CLife3D.ClKlangausgabe )
         {
         // ohne Klangart hält KLANGAUSGABE alle Klänge an und beendet die Abtastung
         if ( CL3DGlobals.DS_Art == (byte)Ablauf_Klaenge.keine_Klaenge )
            Klaenge_an = false;
         Klang.Klangausgabe(CLife3D.AusgabeEbene);
         CL3DGlobals.ClGrafikklangInit = 0;         // die Neu-Initialisierung ist erfolgt
         CLife3D.Neue_Positionen = false;           // das Klanggerät hat die Positionen
         if ( CLife3D.Neuer_Klangtakt )
            {
            CLife3D.Neuer_Klangtakt = false;
            Klangtakt_anzeigen(CLife3D.Klangtakt);
            }
         return;
         }

      int Aktion_vorher = CL3DGlobals.Aktion;
      CLife3D.CLife3D();

      // Generation fertig gezeichnet: die Ausgabe geht von 2, 5 oder 11 zum Rechnen (1)
      if ( (Aktion_vorher == 2 || Aktion_vorher == 5 || Aktion_vorher == 11) && CL3DGlobals.Aktion == 1
           && CL3DGlobals.DSound != null && (CL3DGlobals.DS_Art != (byte)Ablauf_Klaenge.keine_Klaenge || Klaenge_an) )
         {
         Klaenge_an = CL3DGlobals.DS_Art != (byte)Ablauf_Klaenge.keine_Klaenge;
         CLife3D.ClKlangausgabe = true;
         CL3DGlobals.ClGrafikklangInit = (int)Ablauf_Klaenge.CLIFE_Allgemein;
         }
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, false); }
      }


   //  Klangschritte je Sekunde in der Statusleiste, auch aus dem Arbeitsthread
   private void Klangtakt_anzeigen(int Klangtakt)
      {
      if ( BGlobals.StBar == null )
         return;
      if ( BGlobals.StBar.InvokeRequired )
         {
         BGlobals.StBar.BeginInvoke(new Action<int>(Klangtakt_anzeigen), new object[] { Klangtakt });
         return;
         }
      BGlobals.StBar.Panels[0].Text = "\u266A " + Klangtakt.ToString() + "/s";
      }


   //  blinkt im Symbolbetrieb, wenn eine Generation zur Ansicht bereit steht (Timer aus AUSGABE)
   public void BlinkerTimerHandler(Object obj, System.Timers.ElapsedEventArgs eea)
      {
      try
      {
      // die ersten drei Male mit Ton
      CL3DGlobals.Tonsignal++;
      if ( CL3DGlobals.Tonsignal <= 3 )
         SystemSounds.Beep.Play();

      // abwechselnd die Generation und der Programmname
      if ( CL3DGlobals.Tonsignal % 2 == 1 )
         Titeltext("G. " + CL3DGlobals.Generation, true);
      else
         Titeltext(BGlobals.ProgrammNr.ToString() + ". " + CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language-1, 0], true);
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, false); }
      }


   //  Blinker aus, z.B. wenn das Fenster aus dem Symbol wiederhergestellt ist
   private void Blinker_beenden()
      {
      if ( CL3DGlobals.BlinkerTimer != null )
         {
         CL3DGlobals.BlinkerTimer.Enabled = false;
         CL3DGlobals.BlinkerTimer.Dispose();
         CL3DGlobals.BlinkerTimer = null;
         }
      CL3DGlobals.Blinker = false;
      }


   //  aktive Zellenpalette nach PalettenListenIndex (Reihenfolge der Palettenauswahl)
   private void Palette_einstellen()
      {
      switch ( CL3DGlobals.PalettenListenIndex )
         {
         case 0:  CL3DGlobals.ZellenPal = CL3DGlobals.ZPalHgrweiss;       break;
         case 1:  CL3DGlobals.ZellenPal = CL3DGlobals.ZPalHgrgruen;       break;
         case 2:  CL3DGlobals.ZellenPal = CL3DGlobals.ZPalHgrhellgrau;    break;
         case 3:  CL3DGlobals.ZellenPal = CL3DGlobals.ZPalHgrschwarz;     break;
         case 4:  CL3DGlobals.ZellenPal = CL3DGlobals.ZPalAnwender;       break;     // selbstdefiniert: derselbe Verweis
         case 5:  CL3DGlobals.ZellenPal = CL3DGlobals.ZSPal1;             break;
         case 6:  CL3DGlobals.ZellenPal = CL3DGlobals.ZSPal2;             break;
         case 7:  CL3DGlobals.ZellenPal = CL3DGlobals.ZSPal3;             break;
         case 8:  CL3DGlobals.ZellenPal = CL3DGlobals.ZSPal4;             break;
         default: // Paletten aus dem Ordner Paletten_Grafikliste
                  if ( CL3DGlobals.ZPal_Palettenordner != null && CL3DGlobals.PalettenListenIndex - 9 < CL3DGlobals.ZPal_Palettenordner.Length )
                     CL3DGlobals.ZellenPal = CL3DGlobals.ZPal_Palettenordner[CL3DGlobals.PalettenListenIndex - 9];
                  else
                     {
                     CL3DGlobals.PalettenListenIndex = 0;
                     CL3DGlobals.ZellenPal = CL3DGlobals.ZPalHgrweiss;
                     }
                  break;
         }
      }


   //  Mauszeiger der Zeichenfläche, auch aus dem Arbeitsthread
   private void Mauszeiger_setzen(Cursor Zeiger)
      {
      if ( BGlobals.FormPanel == null )
         return;
      if ( BGlobals.FormPanel.InvokeRequired )
         {
         BGlobals.FormPanel.BeginInvoke(new Mauszeiger_setzenDelegate(Mauszeiger_setzen), new object[] { Zeiger });
         return;
         }
      BGlobals.FormPanel.Cursor = Zeiger;
      }


   //  die Eingabe verlassen und rechnen, wie mit der rechten Maustaste
   private void Programmstart()
      {
      CL3DGlobals.GenNull = CL3DGlobals.HzGenNull = false;
      CL3DGlobals.AktGen  = CL3DGlobals.Ende      = false;
      Mauszeiger_setzen(Cursors.Arrow);
      if ( BGlobals.Pause )
         BGlobals.Pause = false;
      }


   //  nach der Pause die Rollbalken und die Grafik neu setzen (z.B. nach einem geladenen Bild)
   private void Pause_beendet()
      {
      CL3DGlobals.Gr_Init |= (ushort)CLIFE3D_GLOBALS.GR_INIT.Ausg_Pause;
      CL3DGlobals.Ausgabezwang = true;
      }

#endregion ==========================  Konstruktor, Initialisierungen  ===========================



#region ==========================  Init-Daten  ===========================

   // liest (1) bzw. schreibt (2) den Basisblock und danach die Daten von Color 3D LIFE
   public override string Programm_Init(Int32 Aktion, string Filename )
      {
      // BASIS übergibt seine eigene Init-Datei, Color 3D LIFE hat eine eigene
      if ( Filename.EndsWith("\\Init_Daten.bin") )
         Filename = CL3D_Init_Dateiname;

      BGlobals.FileStreamPos = 0;
      string Dateiname = base.Programm_Init(Aktion, Filename);

      FileStream Datei = null;
      try
         {
         if ( Aktion == 1 && BGlobals.FileStreamPos > 0 )             // Basisblock gelesen
            {
            Datei = new FileStream(Dateiname, FileMode.Open, FileAccess.Read);
            // eine Datei nur mit dem Basisblock: es bleiben die Startwerte
            if ( Datei.Length > BGlobals.FileStreamPos )
               {
               Datei.Seek(BGlobals.FileStreamPos, SeekOrigin.Begin);
               Init_Daten_lesen(new BinaryReader(Datei));
               }
            Datei.Close();
            }
         else if ( Aktion == 2 && File.Exists(Dateiname) )            // Basisblock geschrieben
            {
            Datei = new FileStream(Dateiname, FileMode.Append, FileAccess.Write);
            BinaryWriter bWriter = new BinaryWriter(Datei);
            Init_Daten_schreiben(bWriter);
            bWriter.Close();
            }
         }
      catch
         {
         if ( Datei != null )
            Datei.Close();
         if ( Aktion == 1 )
            MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 2], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         else
            MessageBox.Show(BASIS_TEXTE.MessageBoxTexte[BGlobals.User_Language-1, 3], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      return Dateiname;
      }    // Programm_Init


   // Reihenfolge wie in Init_Daten_lesen
   private void Init_Daten_schreiben(BinaryWriter bWriter)
      {
      int i;

      // Rechenregeln
      bWriter.Write(CL3DGlobals.RRDateiname.ToString());
      bWriter.Write(CL3DGlobals.RRDateititel.ToString());
      bWriter.Write(CL3DGlobals.RRIndex);

      // Zellengröße und Grafik
      bWriter.Write(CL3DGlobals.Grafikmodus);
      bWriter.Write(CL3DGlobals.Zellen_d);
      bWriter.Write(CL3DGlobals.Z_d_Dezi_Index);
      bWriter.Write(CL3DGlobals.Z_d_Einf_Index);
      bWriter.Write(CL3DGlobals.Dezimaler_Z_d);
      bWriter.Write(CL3DGlobals.ZPGrvar);
      bWriter.Write(CL3DGlobals.ZPGrkleiner1);

      // Zeiten und Ebenen
      bWriter.Write(CL3DGlobals.Schrittweite);
      bWriter.Write(CL3DGlobals.Mindestzeit);
      bWriter.Write(CL3DGlobals.Ebenen_Schrittweite);
      bWriter.Write(CL3DGlobals.Ebenen_Mindestzeit);
      bWriter.Write(CL3DGlobals.Ebenen_Darstellung);
      bWriter.Write(CL3DGlobals.nur_Konturen);

      // Farben, Paletten und Raumgrafik
      bWriter.Write(CL3DGlobals.PalettenListenIndex);
      bWriter.Write(CL3DGlobals.Pal_Dateiname.ToString());
      bWriter.Write(CL3DGlobals.Pal_Dateititel.ToString());
      for ( i = 0; i < 259; i++ )
         bWriter.Write(CL3DGlobals.ZPalAnwender[i].ToArgb());
      bWriter.Write(CL3DGlobals.Farbmodus);
      bWriter.Write(CL3DGlobals.Farbanzahl);
      bWriter.Write(CL3DGlobals.Farbwechsel);
      bWriter.Write(CL3DGlobals.Farbmischung);
      bWriter.Write(CL3DGlobals.bunte_Formen);
      bWriter.Write(CL3DGlobals.Grundfarben_fortlaufend);
      bWriter.Write(CL3DGlobals.eine_Grundfarbe);
      bWriter.Write(CL3DGlobals.Grundfarbenzuwachs);
      bWriter.Write(CL3DGlobals.Farbschrw_rot);
      bWriter.Write(CL3DGlobals.Farbschrw_gruen);
      bWriter.Write(CL3DGlobals.Farbschrw_blau);
      bWriter.Write(CL3DGlobals.Raumgrafik);
      bWriter.Write(CL3DGlobals.Umgebungslichtwert);

      // Gestaltungsablauf
      bWriter.Write(CL3DGlobals.Gestalten);
      bWriter.Write(CL3DGlobals.ausRRListe);
      bWriter.Write(CL3DGlobals.Gen0_Nachfrage);
      bWriter.Write(CL3DGlobals.Schrw_Zufall);
      bWriter.Write(CL3DGlobals.Schrw_Leben);
      bWriter.Write(CL3DGlobals.Schrw_Neue);
      bWriter.Write(CL3DGlobals.Gen_Wechsel);
      bWriter.Write(CL3DGlobals.Gen_Ende);
      bWriter.Write(CL3DGlobals.Gen_0_RR.ToString());
      bWriter.Write(CL3DGlobals.Gen0_RRLeben);
      bWriter.Write(CL3DGlobals.Gen0_RRNeue);
      for ( i = 0; i < 100; i++ )
         {
         bWriter.Write(CL3DGlobals.Gen_0_Koord[i].X);
         bWriter.Write(CL3DGlobals.Gen_0_Koord[i].Y);
         bWriter.Write(CL3DGlobals.Gen_0_Koord[i].Z);
         }
      bWriter.Write(CL3DGlobals.Gen_Dateiname.ToString());
      bWriter.Write(CL3DGlobals.Gestaltungsablauf_Dateiname.ToString());

      // Klang
      bWriter.Write(CL3DGlobals.DS_Art != (byte)Ablauf_Klaenge.keine_Klaenge);     // Klangausgabe gewünscht
      bWriter.Write(CL3DGlobals.Klang_Dateiname.ToString());
      bWriter.Write(CL3DGlobals.ClKlangthema);
      bWriter.Write(CL3DGlobals.ClKlangmodus);
      bWriter.Write(CL3DGlobals.ClLeerfeldpos);
      bWriter.Write(CL3DGlobals.ClKlangtiefe);
      bWriter.Write(CL3DGlobals.ClKlangtakt);
      bWriter.Write(CL3DGlobals.ClSounds);
      for ( i = 0; i < 24; i++ )
         bWriter.Write(CL3DGlobals.ClSoundsLautstaerke[i]);
      bWriter.Write(CL3DGlobals.Musterausgabe);
      bWriter.Write(CL3DGlobals.Sound_Bewegung);
      bWriter.Write(CL3DGlobals.Klanggrafik);
      bWriter.Write(CL3DGlobals.Leerfeldpunkt);
      }


   // Reihenfolge wie in Init_Daten_schreiben
   private void Init_Daten_lesen(BinaryReader bReader)
      {
      int i;

      // Rechenregeln
      Text_setzen(CL3DGlobals.RRDateiname, bReader.ReadString());
      Text_setzen(CL3DGlobals.RRDateititel, bReader.ReadString());
      CL3DGlobals.RRIndex = bReader.ReadInt32();

      // Zellengröße und Grafik
      CL3DGlobals.Grafikmodus = CL3DGlobals.Zellenausgabemodus = bReader.ReadInt32();
      CL3DGlobals.Zellen_d = bReader.ReadSingle();
      CL3DGlobals.Z_d_Dezi_Index = bReader.ReadInt32();
      CL3DGlobals.Z_d_Einf_Index = bReader.ReadInt32();
      CL3DGlobals.Dezimaler_Z_d = bReader.ReadBoolean();
      CL3DGlobals.ZPGrvar = bReader.ReadBoolean();
      CL3DGlobals.ZPGrkleiner1 = bReader.ReadBoolean();

      // Zeiten und Ebenen
      CL3DGlobals.Schrittweite = bReader.ReadInt32();
      CL3DGlobals.Mindestzeit = bReader.ReadInt32();
      CL3DGlobals.Ebenen_Schrittweite = bReader.ReadInt32();
      CL3DGlobals.Ebenen_Mindestzeit = bReader.ReadInt32();
      CL3DGlobals.Ebenen_Darstellung = bReader.ReadInt32();
      CL3DGlobals.nur_Konturen = bReader.ReadBoolean();

      // Farben, Paletten und Raumgrafik
      CL3DGlobals.PalettenListenIndex = bReader.ReadInt32();
      Text_setzen(CL3DGlobals.Pal_Dateiname, bReader.ReadString());
      Text_setzen(CL3DGlobals.Pal_Dateititel, bReader.ReadString());
      for ( i = 0; i < 259; i++ )
         CL3DGlobals.ZPalAnwender[i] = Color.FromArgb(bReader.ReadInt32());
      CL3DGlobals.Farbmodus = bReader.ReadInt32();
      CL3DGlobals.Farbanzahl = bReader.ReadInt32();
      CL3DGlobals.Farbwechsel = bReader.ReadInt32();
      CL3DGlobals.Farbmischung = bReader.ReadInt32();
      CL3DGlobals.bunte_Formen = bReader.ReadBoolean();
      CL3DGlobals.Grundfarben_fortlaufend = bReader.ReadBoolean();
      CL3DGlobals.eine_Grundfarbe = bReader.ReadBoolean();
      CL3DGlobals.Grundfarbenzuwachs = bReader.ReadInt32();
      CL3DGlobals.Farbschrw_rot = bReader.ReadInt32();
      CL3DGlobals.Farbschrw_gruen = bReader.ReadInt32();
      CL3DGlobals.Farbschrw_blau = bReader.ReadInt32();
      CL3DGlobals.Raumgrafik = bReader.ReadInt32();
      CL3DGlobals.Umgebungslichtwert = bReader.ReadInt32();

      // Gestaltungsablauf
      CL3DGlobals.Gestalten = bReader.ReadBoolean();
      CL3DGlobals.ausRRListe = bReader.ReadBoolean();
      CL3DGlobals.Gen0_Nachfrage = bReader.ReadBoolean();
      CL3DGlobals.Schrw_Zufall = bReader.ReadBoolean();
      CL3DGlobals.Schrw_Leben = bReader.ReadInt32();
      CL3DGlobals.Schrw_Neue = bReader.ReadInt32();
      CL3DGlobals.Gen_Wechsel = bReader.ReadInt32();
      CL3DGlobals.Gen_Ende = bReader.ReadInt32();
      Text_setzen(CL3DGlobals.Gen_0_RR, bReader.ReadString());
      CL3DGlobals.Gen0_RRLeben = bReader.ReadInt32();
      CL3DGlobals.Gen0_RRNeue = bReader.ReadInt32();
      for ( i = 0; i < 100; i++ )
         {
         CL3DGlobals.Gen_0_Koord[i].X = bReader.ReadInt32();
         CL3DGlobals.Gen_0_Koord[i].Y = bReader.ReadInt32();
         CL3DGlobals.Gen_0_Koord[i].Z = bReader.ReadInt32();
         }
      Text_setzen(CL3DGlobals.Gen_Dateiname, bReader.ReadString());
      Text_setzen(CL3DGlobals.Gestaltungsablauf_Dateiname, bReader.ReadString());

      // Klang: der Wunsch gilt bis Aufbauen, er gibt die Klangart des Themas
      CLife3D.ClKlangausgabe = bReader.ReadBoolean();
      Text_setzen(CL3DGlobals.Klang_Dateiname, bReader.ReadString());
      CL3DGlobals.ClKlangthema = bReader.ReadInt32();
      if ( CLife3D.ClKlangausgabe )
         CL3DGlobals.DS_Art = (byte)CL3DGlobals.ClKlangthema;
      CL3DGlobals.ClKlangmodus = bReader.ReadInt32();
      CL3DGlobals.ClLeerfeldpos = bReader.ReadInt32();
      CL3DGlobals.ClKlangtiefe = bReader.ReadInt32();
      CL3DGlobals.ClKlangtakt = bReader.ReadInt32();
      CL3DGlobals.ClSounds = bReader.ReadInt32();
      for ( i = 0; i < 24; i++ )
         CL3DGlobals.ClSoundsLautstaerke[i] = bReader.ReadInt32();
      CL3DGlobals.Musterausgabe = bReader.ReadBoolean();
      CL3DGlobals.Sound_Bewegung = bReader.ReadBoolean();
      CL3DGlobals.Klanggrafik = bReader.ReadBoolean();
      CL3DGlobals.Leerfeldpunkt = bReader.ReadBoolean();
      }


   private static void Text_setzen(StringBuilder Ziel, string Text)
      {
      Ziel.Remove(0, Ziel.Length);
      Ziel.Append(Text);
      }

#endregion ==========================  Init-Daten  ===========================



#region ==========================  Menüs  ===========================

   //  Formmenüs: das Programm-Menü mit den Punkten von Color 3D LIFE
   public override void ErzeugeFormMenues(ref MainMenu BasisHauptMenue, ref ContextMenu BasisKontextMenue, Int32 User_Language)
      {
      // aus einem anderen Thread stellt BASIS den Aufruf in den UI-Thread, der kommt wieder hierher
      if ( this.InvokeRequired )
         {
         base.ErzeugeFormMenues(ref BasisHauptMenue, ref BasisKontextMenue, User_Language);
         return;
         }
      base.ErzeugeFormMenues(ref BasisHauptMenue, ref BasisKontextMenue, User_Language);

      try
      {
      Int32 Sprache = User_Language-1;
      EventHandler ProgrammMenueClick = new EventHandler(this.ProgrammMenueOnClick);
      EventHandler ProgrammSubMenueClick = new EventHandler(this.ProgrammMenueOnSelect);
      MenuItem[] ProgrammMenuItem = new MenuItem[CLIFE3D_MENUE_TEXTE.ProgrammMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < CLIFE3D_MENUE_TEXTE.ProgrammMenueTexte.GetLength(1); i++ )
         {
         ProgrammMenuItem[i]          = new MenuItem( CLIFE3D_MENUE_TEXTE.ProgrammMenueTexte[Sprache, i, 0], ProgrammMenueClick );
         ProgrammMenuItem[i].Select  += ProgrammSubMenueClick;
         }
      // Punkt 0 Start/Pause trägt das Häkchen der Pause (Pause_Methode)
      ProgrammMenuItem[0].Shortcut  = Shortcut.F3;
      ProgrammMenuItem[0].Checked   = BGlobals.Pause;
      BasisHauptMenue.MenuItems[0].MenuItems.Clear();
      BasisHauptMenue.MenuItems[0].MenuItems.AddRange(ProgrammMenuItem);

      // BASIS hat seinen Bereit-Text gesetzt: beide Statusleisten in der neuen Sprache
      CL3DProcs.StatusBarText_Init(false);
      CL3DProcs.StatusBarText(65535, CL3DGlobals.Aktion, CL3DGlobals.konstant, CL3DGlobals.alternierend,
                              CL3DGlobals.ausgestorben, CL3DGlobals.Generation, CLife3D.AusgabeEbene,
                              CL3DGlobals.ZellenAnz, CL3DGlobals.MausZellenPos, CLife3D.Gestalten_Neu);
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      }


   //  Kontextmenü ohne rechte Maustaste, die startet die Berechnung; es zeigt LMausTaste
   public override void ErzeugeKontextMenue(ref ContextMenu BasisKontextMenue, Int32 User_Language)
      {
      base.ErzeugeKontextMenue(ref BasisKontextMenue, User_Language);
      ContextMenu = null;
      }


   // Menüleisten-Ereignis: wieder der Text von Color 3D LIFE
   public override void MenuCompleteHandler(Object obj, EventArgs ea)
      {
      CL3DProcs.StatusBarText_Init(false);
      }


   //  'Programm' die Ereignisse bei Click des Items; auch aus dem Arbeitsthread
   //  (EINGABE: Punkt 0 als Programmstart, CLIFE3D und EINGABE: Punkt 4)
   public override void ProgrammMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;               // an ursprüngliche Quelle zurück: MenuItem

      try
      {
      switch ( MenuMItem.Index )       // Eventroutinen bestimmen
         {
         case 0: // Start / Pause
                 if ( CL3DGlobals.GenNull || CL3DGlobals.AktGen )
                    Programmstart();
                 else
                    {
                    BGlobals.Pause = !BGlobals.Pause;
                    if ( !BGlobals.Pause )
                       Pause_beendet();
                    }
                 break;

         case 1: // Rechenregel merken: Rechnen\Gefunden\Gefunden_<ProgrammNr>.RR
                 Boolean RRDateiFehler = false;
                 CL3DProcs.RRSpeichern(CL3DGlobals.RRIndex, CL3DGlobals.RRAdr, ref RRDateiFehler);
                 if ( RRDateiFehler )
                    MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[BGlobals.User_Language-1, 1], CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language-1, 0],
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                 break;

         case 3: // Zellen in der angezeigten Ebene der aktuellen Generation eingeben
                 if ( CL3DGlobals.Ebenen_Darstellung != 1 )
                    {
                    MessageBox.Show(CLIFE3D_TEXTE.MessageBoxTexte2[BGlobals.User_Language-1, 9], CLIFE3D_TEXTE.ProjektTexte[BGlobals.User_Language-1, 0],
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                    }
                 CL3DGlobals.GenNull = CL3DGlobals.HzGenNull = false;
                 CL3DGlobals.AktGen = true;
                 CL3DGlobals.Ausgabezwang = true;
                 Mauszeiger_setzen(Cursors.Cross);
                 if ( BGlobals.Pause )
                    BGlobals.Pause = false;
                 break;

         case 4: // Generation 0 eingeben
                 CL3DGlobals.GenNull = CL3DGlobals.HzGenNull = true;
                 CL3DGlobals.AktGen = CL3DGlobals.Ende = false;
                 CL3DGlobals.Ausgabezwang = true;
                 Mauszeiger_setzen(Cursors.Cross);
                 if ( BGlobals.Pause )
                    BGlobals.Pause = false;
                 break;
         }
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      }     // ProgrammMenueClick


   //  Programm-Item markieren in der Statusbar
   protected override void ProgrammMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem        = (MenuItem)obj;               // an ursprüngliche Quelle zurück: MenuItem
      StatusBarPanel sbPanel     = BGlobals.StBar.Panels[0];
      sbPanel.Text               = CLIFE3D_MENUE_TEXTE.ProgrammMenueTexte[BGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // ProgrammMenueOnSelect


   //  Kontext-Items: nach der Pause die Grafik neu setzen
   protected override void KontextMenueOnClick(Object obj, EventArgs e)
      {
      base.KontextMenueOnClick(obj, e);
      if ( ((MenuItem)obj).Index == 0 && !BGlobals.Pause )
         Pause_beendet();
      }

#endregion ==========================  Menüs  ===========================



#region ==========================  virtuelle System-Überschreiberinnen  ===========================

   // Aufbau der 3D-Komponente nach dem Basisprojekt; Start in der Eingabe der Generation 0
   protected override void OnLoad(EventArgs ea)
      {
      base.OnLoad(ea);           // Init-Daten, Panel, Statusbar, Menüs, Arbeitsthread

      ThreadSynchroStart();
      try
      {
      CL3DProcs.Aufbauen();                      // Statusleiste, Schattierungen, Palettenordner, Klang
      CL3DProcs.Programm_Init_Kontrolle();       // Rechenregeldatei
      Palette_einstellen();
      CL3DProcs.StatusBarText_Init(false);

      // die Eingabe braucht den laufenden Arbeitsthread, auch wenn die Init-Daten eine Pause hatten
      if ( BGlobals.Pause )
         BGlobals.Pause = false;
      CL3DGlobals.GenNull = CL3DGlobals.HzGenNull = true;
      CL3DGlobals.Ausgabezwang = true;
      // ein Gestaltungsablauf geht mit seinem Anfangsmuster weiter
      if ( CL3DGlobals.Gestalten )
         CLife3D.Gestalten_Neu = 255;
      BGlobals.FormPanel.Cursor = Cursors.Cross;
      // Mono setzt die Rollbalken des Panels bei jedem Layout und jeder Größenänderung nach Pixeln
      BGlobals.FormPanel.Layout      += CL3DProcs.Rollbalken_nach_Layout;
      BGlobals.FormPanel.SizeChanged += CL3DProcs.Rollbalken_nach_Layout;

      Programm_bereit = true;
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      finally
      {
      ThreadSynchroEnde();
      }
      }    // OnLoad


   // Symbol, Wiederherstellen und Größe der Form
   protected override void OnResize(EventArgs ea)
      {
      bool warSymbol = BGlobals.SymbolSize;
      base.OnResize(ea);

      if ( warSymbol && !BGlobals.SymbolSize )          // aus dem Symbol wiederhergestellt
         {
         Blinker_beenden();
         Titeltext();
         }
      else if ( !BGlobals.SymbolSize && CL3DGlobals.CLife3D_StBar != null )
         CL3DProcs.ErzeugeCLife3DStatusBar(ref CL3DGlobals.CLife3D_StBar);     // Höhe nach der neuen Größe
      }     // OnResize


   // neue Zeichenfläche: rechte Hälfte und Matrixrahmen neu
   protected override void PanelOnResize(Object obj, EventArgs ea)
      {
      base.PanelOnResize(obj, ea);

      ThreadSynchroStart();
      CL3DProcs.Zellen_d_Array_Index(ref CL3DGlobals.Zellen_d, 0);
      CL3DGlobals.Ausgabezwang = true;
      ThreadSynchroEnde();
      }    // PanelOnResize


   // die Generation steht im BasisBitmap; die Rollbalken zählen hier Zellen, nicht Pixel
   protected override void PanelOnPaint(Object obj, PaintEventArgs pea)
      {
      if ( BGlobals.Image_Anzeige )              // geladenes Bild
         {
         base.PanelOnPaint(obj, pea);
         return;
         }
      try
      {
      ThreadSynchroStart();
      if ( BGlobals.BasisBitmap != null )
         BGlobals.GDIPlus.DrawImage(BGlobals.BasisBitmap, 0, 0);
      // Eingaben stehen nur auf dem Bildschirm: neu ausgeben
      if ( CL3DGlobals.GenNull || CL3DGlobals.AktGen )
         CL3DGlobals.Ausgabezwang = true;
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      finally
      {
      ThreadSynchroEnde();
      }
      }    // PanelOnPaint


   //  Mouseknopf: links Zelle setzen (bzw. Kontextmenü), rechts rechnen
   protected override void PanelOnMouseDown(Object obj, MouseEventArgs mea)
      {
      if ( mea.Button == MouseButtons.Left )
         CL3DProcs.LMausTaste(mea);
      else if ( mea.Button == MouseButtons.Right )
         CL3DProcs.RMausTaste(mea);
      }


   //  Mousebewegung: Zellenposition und Zellen ziehen
   protected override void PanelOnMouseMove(Object obj, MouseEventArgs mea)
      {
      CL3DProcs.Mausbewegung(mea);
      }


   //  Scrollen mit Rollbalken: die Rollbalken stehen auf der ersten sichtbaren Zelle
   protected override void PanelOnScroll(Object obj, ScrollEventArgs sea)
      {
      if ( BGlobals.Image_Anzeige )              // geladenes Bild in Pixeln
         {
         base.PanelOnScroll(obj, sea);
         return;
         }
      Boolean Aktualisieren = false;
      ThreadSynchroStart();
      if ( sea.ScrollOrientation == ScrollOrientation.VerticalScroll )
         CL3DProcs.VertRollbalken(sea, CL3DGlobals.FensterGr, ref CL3DGlobals.MatrAusgNp, out Aktualisieren);
      else if ( sea.ScrollOrientation == ScrollOrientation.HorizontalScroll )
         CL3DProcs.HorzRollbalken(sea, CL3DGlobals.FensterGr, ref CL3DGlobals.MatrAusgNp, out Aktualisieren);
      if ( Aktualisieren )
         Rollbalken_Ausgabe();
      ThreadSynchroEnde();
      }     // PanelOnScroll


   // Mouseroller und Tasten verstellen in BASIS die Rollbalken: die Matrix folgt
   protected override void OnMouseWheel(MouseEventArgs mea)
      {
      base.OnMouseWheel(mea);
      Rollbalken_uebernehmen();
      }

   protected override void OnKeyDown(KeyEventArgs kea)
      {
      base.OnKeyDown(kea);
      Rollbalken_uebernehmen();
      }

   private void Rollbalken_uebernehmen()
      {
      if ( BGlobals.Image_Anzeige )
         return;
      ThreadSynchroStart();
      Point Np = CL3DGlobals.MatrAusgNp;
      if ( BGlobals.HSProps.Visible )
         Np.X = BGlobals.HSProps.Value;
      if ( BGlobals.VSProps.Visible )
         Np.Y = BGlobals.VSProps.Value;
      if ( Np != CL3DGlobals.MatrAusgNp )
         {
         CL3DGlobals.MatrAusgNp = Np;
         Rollbalken_Ausgabe();
         }
      ThreadSynchroEnde();
      }

   // der neue Ausschnitt wird ausgegeben, in der Pause einmal
   private void Rollbalken_Ausgabe()
      {
      CL3DGlobals.Ausgabezwang = true;
      if ( BGlobals.Pause )
         {
         CLife3D.Rollbalken_Grafik = true;
         BGlobals.Pause_Aussetzen  = true;
         }
      }


   //  wird aufgerufen, wenn die Form geschlossen wird
   protected override void OnClosed(EventArgs ea)
      {
      Blinker_beenden();
      base.OnClosed(ea);          // schreibt die Init-Daten
      }

#endregion ==========================  virtuelle System-Überschreiberinnen  ===========================

   }     // class COLOR_3D_LIFE
#endregion ==========================  class COLOR_3D_LIFE  ===========================
   }    // namespace CL3D
