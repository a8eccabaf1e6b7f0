using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using zenraTra;
using CL3D;


namespace TheaterPrj
   {
#region ==========================  class ALMEZO_THEATER  ===========================

   [CLSCompliant(true)]
   public class ALMEZO_THEATER: Form
   {
   public THEATER_GLOBALS TheaterGlobals;

   // Dateiname der Init-Datei des Theaters
   private string Init_Dateiname = "\\Init_Daten\\Theater_Daten.bin";

   // Dateiname der Color 3D LIFE Init-Dateien ohne Ordner und Nummer, für die Konfigurationsordner
   private string CL3D_Dateiname, CL3D_Dateiendung;

#region ==========================  Konstruktor, Initialisierungen  ===========================

   // Konstruktor
   public ALMEZO_THEATER()
      {
      // vor dem ersten Programmfenster vorhanden: die Fenster greifen ohne Prüfung darauf zu
      TheaterGlobals = new THEATER_GLOBALS(this);
      IsMdiContainer = true;

      CL3D_Dateiname   = Path.GetFileNameWithoutExtension(TheaterGlobals.CL3D_Init_Dateiname);
      CL3D_Dateiendung = Path.GetExtension(TheaterGlobals.CL3D_Init_Dateiname);
      }

   public virtual void Titeltext()
      {
      // solange TESTVERSION gilt, der Titel mit dem Testversions-Zusatz
      this.Text = TheaterGlobals.BasisTexte[TheaterGlobals.User_Language-1, TheaterGlobals.TESTVERSION ? 4 : 0];
      }

   //  Theaterfenster - InitializeComponent
   public virtual void InitializeComponent()
      {
      SuspendLayout();
      this.ClientSize    = new Size(900, 650);
      this.Name          = "ALMEZO_THEATER";
      this.StartPosition = FormStartPosition.CenterScreen;
      ResumeLayout(false);
      }

#endregion ==========================  Konstruktor, Initialisierungen  ===========================



#region ==========================  Programmfenster  ===========================

   // kleinste Nummer, die kein offenes Programmfenster trägt
   public Int32 Freie_ProgrammNr()
      {
      Int32 Nr = 1;
      Boolean belegt = true;
      while ( belegt )
         {
         belegt = false;
         foreach ( Form Abt in MdiChildren )
            if ( !Abt.IsDisposed && ((BASISPROJEKT)Abt).BGlobals.ProgrammNr == Nr )
               {
               belegt = true;
               Nr++;
               break;
               }
         }
      return Nr;
      }


   // neues Color 3D LIFE Programmfenster: Nummer und Sprache vor Show(), denn OnLoad liest sie
   public COLOR_3D_LIFE Neues_CL3D(Int32 ProgrammNr)
      {
      COLOR_3D_LIFE CLife3D = new COLOR_3D_LIFE();
      CLife3D.BGlobals.ProgrammNr    = ProgrammNr;
      CLife3D.BGlobals.User_Language = TheaterGlobals.User_Language;
      CLife3D.BGlobals.Help_Language = TheaterGlobals.Help_Language;
      CLife3D.BGlobals.TESTVERSION   = TheaterGlobals.TESTVERSION;
      CLife3D.MdiParent   = this;
      CLife3D.FormClosed += new FormClosedEventHandler(CL3D_OnFormClosed);
      // Mono meldet MdiChildActivate nur bei Form.Activate(), nicht beim Klick oder aus der Fensterliste
      CLife3D.Activated  += new EventHandler(TheaterOnMdiChildActivate);
      CLife3D.Show();

      // das erste Fenster hat die Datei MDIFormen_Exceptions.txt eröffnet, das Theater schreibt mit
      if ( TheaterGlobals.SWriter == null )
         TheaterGlobals.SWriter = CLife3D.BGlobals.SWriter;
      return CLife3D;
      }


   // ein Programmfenster ist geschlossen: Dialoge weitergeben oder schließen, StreamWriter eines anderen Fensters nutzen
   private void CL3D_OnFormClosed(Object obj, FormClosedEventArgs fcea)
      {
      // das geschlossene Fenster steht hier noch in MdiChildren
      COLOR_3D_LIFE Nachfolger = ActiveMdiChild as COLOR_3D_LIFE;
      if ( Nachfolger == obj )
         Nachfolger = null;
      TheaterGlobals.SWriter = null;
      foreach ( Form Abt in MdiChildren )
         if ( Abt != obj && !Abt.IsDisposed )
            {
            if ( Nachfolger == null )
               Nachfolger = Abt as COLOR_3D_LIFE;
            if ( TheaterGlobals.SWriter == null )
               TheaterGlobals.SWriter = ((BASISPROJEKT)Abt).BGlobals.SWriter;
            }

      if ( TheaterGlobals.CL3D_Ablauf_Dialog != null && TheaterGlobals.CL3D_Ablauf_Dialog.Owner == obj
           || TheaterGlobals.CL3D_Darstellung_Dialog != null && TheaterGlobals.CL3D_Darstellung_Dialog.Owner == obj )
         Dialoge_weitergeben(Nachfolger);
      }


   // ein anderes Programmfenster ist aktiv: die Dialoge gehören nun ihm
   private void TheaterOnMdiChildActivate(Object obj, EventArgs ea)
      {
      COLOR_3D_LIFE CLife3D = ActiveMdiChild as COLOR_3D_LIFE;
      if ( CLife3D != null )
         Dialoge_weitergeben(CLife3D);
      }


   // die Fenster nach Formen_Anordnung ordnen: 0 überlappend, 1 horizontal, 2 vertikal, 3 Symbole
   public void Formen_anordnen()
      {
      LayoutMdi((MdiLayout)TheaterGlobals.Formen_Anordnung);
      }

#endregion ==========================  Programmfenster  ===========================



#region ==========================  Dialoge Ablauf und Darstellung  ===========================

   // Dialog Ablauf für das aktive Programmfenster; es gibt nur einen im Theater
   public void Ablauf_Dialog_oeffnen()
      {
      COLOR_3D_LIFE CLife3D = ActiveMdiChild as COLOR_3D_LIFE;
      if ( CLife3D == null )
         return;
      if ( TheaterGlobals.CL3D_Ablauf_Dialog == null )
         {
         TheaterGlobals.CL3D_Ablauf_Dialog = Neuer_Ablauf_Dialog(CLife3D);
         TheaterGlobals.CL3D_Ablauf_Dialog.Show();
         }
      else
         {
         Dialoge_weitergeben(CLife3D);
         TheaterGlobals.CL3D_Ablauf_Dialog.Activate();
         }
      }

   // Dialog Darstellung für das aktive Programmfenster; es gibt nur einen im Theater
   public void Darstellung_Dialog_oeffnen()
      {
      COLOR_3D_LIFE CLife3D = ActiveMdiChild as COLOR_3D_LIFE;
      if ( CLife3D == null )
         return;
      if ( TheaterGlobals.CL3D_Darstellung_Dialog == null )
         {
         TheaterGlobals.CL3D_Darstellung_Dialog = Neuer_Darstellung_Dialog(CLife3D);
         TheaterGlobals.CL3D_Darstellung_Dialog.Show();
         }
      else
         {
         Dialoge_weitergeben(CLife3D);
         TheaterGlobals.CL3D_Darstellung_Dialog.Activate();
         }
      }

   // Owner ist das Programmfenster, dem der Dialog gehört; kein MDI-Kind, denn die Fenster erwarten dort nur BASISPROJEKTe
   private ABLAUF_DIALOG Neuer_Ablauf_Dialog(COLOR_3D_LIFE CLife3D)
      {
      ABLAUF_DIALOG Dialog = new ABLAUF_DIALOG(CLife3D);
      Dialog.Owner       = CLife3D;
      Dialog.FormClosed += new FormClosedEventHandler(DialogOnFormClosed);
      return Dialog;
      }

   private DARSTELLUNG_DIALOG Neuer_Darstellung_Dialog(COLOR_3D_LIFE CLife3D)
      {
      DARSTELLUNG_DIALOG Dialog = new DARSTELLUNG_DIALOG(CLife3D);
      Dialog.Owner       = CLife3D;
      Dialog.FormClosed += new FormClosedEventHandler(DialogOnFormClosed);
      return Dialog;
      }


   // offene Dialoge an das Programmfenster CLife3D weitergeben, ohne Programmfenster schließen
   private void Dialoge_weitergeben(COLOR_3D_LIFE CLife3D)
      {
      if ( TheaterGlobals.CL3D_Ablauf_Dialog != null && TheaterGlobals.CL3D_Ablauf_Dialog.Owner != CLife3D )
         {
         ABLAUF_DIALOG Alt = TheaterGlobals.CL3D_Ablauf_Dialog;
         Alt.Close();
         if ( CLife3D != null )
            {
            TheaterGlobals.CL3D_Ablauf_Dialog = Neuer_Ablauf_Dialog(CLife3D);
            TheaterGlobals.CL3D_Ablauf_Dialog.StartPosition = FormStartPosition.Manual;
            TheaterGlobals.CL3D_Ablauf_Dialog.Location      = Alt.Location;
            TheaterGlobals.CL3D_Ablauf_Dialog.Show();
            }
         }
      if ( TheaterGlobals.CL3D_Darstellung_Dialog != null && TheaterGlobals.CL3D_Darstellung_Dialog.Owner != CLife3D )
         {
         DARSTELLUNG_DIALOG Alt = TheaterGlobals.CL3D_Darstellung_Dialog;
         Alt.Close();
         if ( CLife3D != null )
            {
            TheaterGlobals.CL3D_Darstellung_Dialog = Neuer_Darstellung_Dialog(CLife3D);
            TheaterGlobals.CL3D_Darstellung_Dialog.StartPosition = FormStartPosition.Manual;
            TheaterGlobals.CL3D_Darstellung_Dialog.Location      = Alt.Location;
            TheaterGlobals.CL3D_Darstellung_Dialog.Show();
            }
         }
      }


   // ein Dialog ist geschlossen: null heißt für alle 'nicht offen'
   private void DialogOnFormClosed(Object obj, FormClosedEventArgs fcea)
      {
      if ( obj == TheaterGlobals.CL3D_Ablauf_Dialog )
         TheaterGlobals.CL3D_Ablauf_Dialog = null;
      if ( obj == TheaterGlobals.CL3D_Darstellung_Dialog )
         TheaterGlobals.CL3D_Darstellung_Dialog = null;
      }

#endregion ==========================  Dialoge Ablauf und Darstellung  ===========================



#region ==========================  Konfiguration  ===========================

   // Pfad der Init-Datei des Programmfensters Nr im Ordner, wie BASISPROJEKT.Programm_Init ihn bildet
   private string CL3D_Dateipfad(string Ordner, Int32 Nr )
      {
      return Path.Combine(Ordner, CL3D_Dateiname + (Nr > 1 ? Nr.ToString() : "") + CL3D_Dateiendung);
      }


   // Ordner der Konfiguration auswählen; er muss unterhalb des Programmordners liegen
   private Boolean Konfig_Ordner_waehlen()
      {
      Int32 Sprache = TheaterGlobals.User_Language-1;
      FolderBrowserDialog OrdnerDialog = new FolderBrowserDialog();
      OrdnerDialog.Description  = TheaterGlobals.MessageBoxTexte[Sprache, 7];
      OrdnerDialog.SelectedPath = TheaterGlobals.Konfig_Ordner.Length > 0 ? TheaterGlobals.Konfig_Ordner.ToString() 
                                                                          : Application.StartupPath;
      if ( OrdnerDialog.ShowDialog(this) != DialogResult.OK )
         return false;
      return Konfig_Ordner_setzen(OrdnerDialog.SelectedPath);
      }

   public Boolean Konfig_Ordner_setzen(string Ordner)
      {
      string Programmordner = Path.GetFullPath(Application.StartupPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
      Ordner = Path.GetFullPath(Ordner).TrimEnd(Path.DirectorySeparatorChar);
      if ( !Ordner.StartsWith(Programmordner) || Ordner.Length > THEATER_GLOBALS.MAXDATEIL )
         {
         MessageBox.Show(TheaterGlobals.MessageBoxTexte[TheaterGlobals.User_Language-1, 6], Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         return false;
         }
      TheaterGlobals.Konfig_Ordner.Length = 0;
      TheaterGlobals.Konfig_Ordner.Append(Ordner);
      return true;
      }


   // die Daten aller offenen Programmfenster in den Konfigurationsordner speichern
   public void Konfiguration_speichern()
      {
      string Ordner = TheaterGlobals.Konfig_Ordner.ToString();
      try
         {
         Directory.CreateDirectory(Ordner);
         // alte Dateien dieser Konfiguration entfernen, sonst öffnet das Laden auch geschlossene Fenster wieder
         foreach ( string Datei in Directory.GetFiles(Ordner, CL3D_Dateiname + "*" + CL3D_Dateiendung) )
            File.Delete(Datei);
         foreach ( Form Abt in MdiChildren )
            {
            COLOR_3D_LIFE CLife3D = Abt as COLOR_3D_LIFE;
            if ( CLife3D == null || CLife3D.IsDisposed )
               continue;
            // das Fenster schreibt seine Init-Datei wie beim Schließen, der Arbeitsthread wartet solange
            CLife3D.ThreadSynchroStart();
            string Datei = CLife3D.Programm_Init(2, TheaterGlobals.CL3D_Init_Dateiname);
            CLife3D.ThreadSynchroEnde();
            File.Copy(Datei, CL3D_Dateipfad(Ordner, CLife3D.BGlobals.ProgrammNr), true);
            }
         }
      catch ( Exception exc ) 
         {
         Ausnahmeprotokollierung(exc, true);
         MessageBox.Show(TheaterGlobals.MessageBoxTexte[TheaterGlobals.User_Language-1, 3], Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      }


   // alle Programmfenster schließen und für jede Datei der Konfiguration ein Fenster öffnen
   public void Konfiguration_laden()
      {
      string Ordner = TheaterGlobals.Konfig_Ordner.ToString();
      string[] Dateien;
      try
         {
         Dateien = Directory.GetFiles(Ordner, CL3D_Dateiname + "*" + CL3D_Dateiendung);
         }
      catch ( Exception exc )
         {
         Ausnahmeprotokollierung(exc, true);
         return;
         }
      if ( Dateien.Length == 0 )
         return;

      if ( MdiChildren.Length > 0 )
         if ( MessageBox.Show(TheaterGlobals.MessageBoxTexte[TheaterGlobals.User_Language-1, 0], Text,
                                 MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK )
            return;

      // jedes Fenster speichert beim Schließen seine Init-Datei, danach werden sie überschrieben
      foreach ( Form Abt in MdiChildren )
         Abt.Close();

      Array.Sort(Dateien);
      foreach ( string Datei in Dateien )
         {
         // die Nummer steht zwischen Dateiname und Endung, ohne Nummer ist es Fenster 1
         string NrText = Path.GetFileNameWithoutExtension(Datei).Substring(CL3D_Dateiname.Length);
         Int32  Nr     = 1;
         if ( NrText.Length > 0 && !Int32.TryParse(NrText, out Nr) || Nr < 1 )
            continue;
         try
            {
            File.Copy(Datei, CL3D_Dateipfad(Application.StartupPath + Path.GetDirectoryName(TheaterGlobals.CL3D_Init_Dateiname), Nr), true);
            }
         catch ( Exception exc )
            {
            Ausnahmeprotokollierung(exc, true);
            }
         Neues_CL3D(Nr);
         }
      Formen_anordnen();
      }

#endregion ==========================  Konfiguration  ===========================



#region ==========================  Strings, Menü und Helferleins  ===========================

   // Dokumentiert die Ausnahmen des Theaters in der Datei 'MDIFormen_Exceptions' der Programmfenster
   public void Ausnahmeprotokollierung(Exception exc, Boolean Messagebox )
      {
      if ( exc == null )
         return;

      TheaterGlobals.catch_Ausnahmen++;
      if ( TheaterGlobals.SWriter != null )
         if ( TheaterGlobals.catch_Ausnahmen <= 25 )  // nur max 25 Exceptions protokollieren
            {
            try
               {
               TheaterGlobals.SWriter.WriteLine(DateTime.Now.ToString());
               TheaterGlobals.SWriter.WriteLine(exc.Message);
               TheaterGlobals.SWriter.WriteLine(exc.Source + exc.StackTrace);
               }
            catch { }         // vom letzten Fenster bereits geschlossen
            }
      }    // Ausnahmeprotokollierung


   // Init-Datei des Theaters: 1 liest sie, 2 schreibt sie
   public virtual void Theater_Init(Int32 Aktion)
      {
      FileStream Datei = null;
      string TempDatenName = Application.StartupPath + Init_Dateiname;

      // Datei öffnen
      try
         {
         if ( Aktion == 1 )
            Datei = new FileStream(TempDatenName, FileMode.Open, FileAccess.Read);
         else if ( Aktion == 2 )
            Datei = new FileStream(TempDatenName, FileMode.Create, FileAccess.Write);
         }
      catch
         {
         MessageBox.Show(TheaterGlobals.MessageBoxTexte[TheaterGlobals.User_Language-1, 1], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         return;
         }

      // Daten lesen oder schreiben
      try
         {
         if ( Aktion == 1 )
            {
            // erst alles lesen und prüfen, damit eine kaputte Datei nichts halb übernimmt
            BinaryReader bReader = new BinaryReader(Datei);
            Int32   User_Language    = bReader.ReadInt32();
            Int32   Help_Language    = bReader.ReadInt32();
            Boolean StBarAnzeige     = bReader.ReadBoolean();
            Int32   Formen_Anordnung = bReader.ReadInt32();
            string  Konfig_Ordner    = bReader.ReadString();
            Boolean DummyWert        = bReader.ReadBoolean();          // TESTVERSION: es gilt die Testversion
            bReader.Close();

            if ( User_Language < 1 || User_Language > 6 || Help_Language < 1 || Help_Language > 7
                 || Formen_Anordnung < 0 || Formen_Anordnung > 3 || Konfig_Ordner.Length > THEATER_GLOBALS.MAXDATEIL )
               throw new InvalidDataException(TempDatenName);

            TheaterGlobals.User_Language    = User_Language;
            TheaterGlobals.Help_Language    = Help_Language;
            TheaterGlobals.StBarAnzeige     = StBarAnzeige;
            TheaterGlobals.Formen_Anordnung = Formen_Anordnung;
            TheaterGlobals.Konfig_Ordner.Length = 0;
            TheaterGlobals.Konfig_Ordner.Append(Konfig_Ordner);
            }
         else if ( Aktion == 2 )
            {
            BinaryWriter bWriter = new BinaryWriter(Datei);
            bWriter.Write(TheaterGlobals.User_Language);
            bWriter.Write(TheaterGlobals.Help_Language);
            bWriter.Write(TheaterGlobals.StBarAnzeige);
            bWriter.Write(TheaterGlobals.Formen_Anordnung);
            bWriter.Write(TheaterGlobals.Konfig_Ordner.ToString());
            bWriter.Write(TheaterGlobals.TESTVERSION);
            bWriter.Close();
            }
         }
      catch
         {
         if ( Datei != null )
            Datei.Close();
         if ( Aktion == 1 )
            MessageBox.Show(TheaterGlobals.MessageBoxTexte[TheaterGlobals.User_Language-1, 2], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         else if ( Aktion == 2 )
            MessageBox.Show(TheaterGlobals.MessageBoxTexte[TheaterGlobals.User_Language-1, 3], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      }    // Theater_Init


   //  Statusbar erzeugen
   protected void ErzeugeStatusBar(out StatusBar StBar)
      {
      StBar = new StatusBar();
      if ( !TheaterGlobals.StBarAnzeige )
         StBar.Hide();
      StBar.Parent         = this;
      StBar.ShowPanels     = true;
      StBar.Cursor         = Cursors.Help;

      // Panel für Str-Text erzeugen
      StatusBarPanel sbPanel    = new StatusBarPanel();
      sbPanel.BorderStyle       = StatusBarPanelBorderStyle.Sunken;
      sbPanel.Text              = TheaterGlobals.BasisTexte[TheaterGlobals.User_Language-1, 2];
      sbPanel.AutoSize          = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      sbPanel.ToolTipText       = TheaterGlobals.BasisTexte[TheaterGlobals.User_Language-1, 3];
      StBar.Panels.Add(sbPanel);     // Panel in Statusbar einbinden
      }    // ErzeugeStatusBar


   //  Theatermenüs erzeugen, ggf vorher altes entfernen
   public virtual void ErzeugeTheaterMenues(Int32 User_Language)
      {
      THEATER_GLOBALS TG       = TheaterGlobals;
      MainMenu        HauptMenue = new MainMenu();
      Int32           Sprache  = User_Language-1;

      // HauptMenüs anlegen und Eventhandler anmelden   1.
      EventHandler ModulMenueClick    = new EventHandler(    HauptMenueOnSelect);
      MenuItem[] modulMenueItem = new MenuItem[TG.HauptMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < TG.HauptMenueTexte.GetLength(1); i++ )
         {
         modulMenueItem[i]     = new MenuItem( TG.HauptMenueTexte[Sprache, i, 0] );
         modulMenueItem[i].Select += ModulMenueClick;
         }
      HauptMenue.MenuItems.AddRange(modulMenueItem);


      // ProgrammeMenüs anlegen und Eventhandler anmelden   2.
      EventHandler    ProgrammeMenueClick    = new EventHandler(this.ProgrammeMenueOnClick);
      EventHandler    ProgrammeSubMenueClick = new EventHandler(    ProgrammeMenueOnSelect);
      MenuItem[] ProgrammeMenuItem = new MenuItem[TG.ProgrammeMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < TG.ProgrammeMenueTexte.GetLength(1); i++ )
         {
         ProgrammeMenuItem[i]          = new MenuItem( TG.ProgrammeMenueTexte[Sprache, i, 0], ProgrammeMenueClick );
         ProgrammeMenuItem[i].Select  += ProgrammeSubMenueClick;
         }
      ProgrammeMenuItem[0].Shortcut = Shortcut.CtrlN;
      HauptMenue.MenuItems[0].MenuItems.AddRange(ProgrammeMenuItem);


      // FensterMenüs anlegen und Eventhandler anmelden   3.
      EventHandler    FensterMenueClick    = new EventHandler(this.FensterMenueOnClick);
      EventHandler    FensterSubMenueClick = new EventHandler(    FensterMenueOnSelect);
      MenuItem[] FensterMenuItem = new MenuItem[TG.FensterMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < TG.FensterMenueTexte.GetLength(1); i++ )
         {
         FensterMenuItem[i]          = new MenuItem( TG.FensterMenueTexte[Sprache, i, 0], FensterMenueClick );
         FensterMenuItem[i].Select  += FensterSubMenueClick;
         }
      // Items 0-3 sind die Anordnungen, die gewählte hat den Punkt; Item 4 die Statusbar (THEATER_GLOBALS.StBarAnzeige)
      for (Int32 i = 0; i < 4; i++ )
         FensterMenuItem[i].RadioCheck = true;
      FensterMenuItem[TG.Formen_Anordnung].Checked = true;
      FensterMenuItem[4].Checked = TG.StBarAnzeige;
      HauptMenue.MenuItems[1].MenuItems.AddRange(FensterMenuItem);
      // die Liste der Programmfenster hängt das Fenstermenü an
      HauptMenue.MenuItems[1].MdiList = true;


      // HilfeMenüs anlegen und Eventhandler anmelden   4.
      EventHandler    HilfeMenueClick    = new EventHandler(this.HilfeMenueOnClick);
      EventHandler    HilfeSubMenueClick = new EventHandler(    HilfeMenueOnSelect);
      MenuItem[] HilfeMenuItem = new MenuItem[TG.HilfeMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < TG.HilfeMenueTexte.GetLength(1); i++ )
         {
         HilfeMenuItem[i]          = new MenuItem( TG.HilfeMenueTexte[Sprache, i, 0], HilfeMenueClick );
         HilfeMenuItem[i].Select  += HilfeSubMenueClick;
         }
      HauptMenue.MenuItems[2].MenuItems.AddRange(HilfeMenuItem);


      // SpracheMenüs anlegen und Eventhandler anmelden   5.
      EventHandler    SpracheMenueClick    = new EventHandler(this.SpracheMenueOnClick);
      EventHandler    SpracheSubMenueClick = new EventHandler(    SpracheMenueOnSelect);
      MenuItem[] SpracheMenuItem = new MenuItem[TG.SpracheMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < TG.SpracheMenueTexte.GetLength(1); i++ )
         {
         SpracheMenuItem[i]          = new MenuItem( TG.SpracheMenueTexte[Sprache, i, 0], SpracheMenueClick );
         SpracheMenuItem[i].Select  += SpracheSubMenueClick;
         SpracheMenuItem[i].RadioCheck = true;
         }
      SpracheMenuItem[Sprache].Checked = true;
      HauptMenue.MenuItems[2].MenuItems[0].MenuItems.AddRange(SpracheMenuItem);


      // HilfeTextSpracheMenüs anlegen und Eventhandler anmelden   6.
      EventHandler    HtSpracheMenueClick    = new EventHandler(this.HilfeTextSpracheMenueOnClick);
      EventHandler    HtSpracheSubMenueClick = new EventHandler(    HilfeTextSpracheMenueOnSelect);
      MenuItem[] HtSpracheMenuItem = new MenuItem[TG.HtSpracheMenueTexte.GetLength(1)];

      for (Int32 i = 0; i < TG.HtSpracheMenueTexte.GetLength(1); i++ )
         {
         HtSpracheMenuItem[i]          = new MenuItem( TG.HtSpracheMenueTexte[Sprache, i, 0], HtSpracheMenueClick );
         HtSpracheMenuItem[i].Select  += HtSpracheSubMenueClick;
         HtSpracheMenuItem[i].RadioCheck = true;
         }
      HtSpracheMenuItem[TG.Help_Language-1].Checked = true;
      HauptMenue.MenuItems[2].MenuItems[0].MenuItems[6].MenuItems.AddRange(HtSpracheMenuItem);

      // das alte Menü erst nach dem Ersatz freigeben
      Menu = HauptMenue;
      if ( TG.HauptMenue != null )
         TG.HauptMenue.Dispose();
      TG.HauptMenue = HauptMenue;

      // Überschrift und Statusbar Texte anpassen
      Titeltext();
      StatusBarPanel sbPanel = TG.StBar.Panels[0];
      sbPanel.Text           = TG.BasisTexte[Sprache, 2];
      sbPanel.ToolTipText    = TG.BasisTexte[Sprache, 3];
      }    // ErzeugeTheaterMenues


   // Sprache und Hilfetextsprache des Theaters anwenden: erst die Fenster, dann das neue Theatermenü, das die
   // Menüleiste neu zeichnen lässt
   private void Sprache_anwenden()
      {
      foreach ( Form Abt in MdiChildren )
         if ( Abt is COLOR_3D_LIFE )
            Sprache_weitergeben((COLOR_3D_LIFE)Abt);
      ErzeugeTheaterMenues(TheaterGlobals.User_Language);
      }


   // Sprache und Hilfetextsprache des Theaters an ein Programmfenster geben
   private void Sprache_weitergeben(COLOR_3D_LIFE CLife3D)
      {
      CLife3D.BGlobals.User_Language = TheaterGlobals.User_Language;
      CLife3D.BGlobals.Help_Language = TheaterGlobals.Help_Language;
      CLife3D.ErzeugeFormMenues(ref CLife3D.BGlobals.BasisHauptMenue, ref CLife3D.BGlobals.BasisKontextMenue, CLife3D.BGlobals.User_Language);
      // Mono führt Theater- und Fenstermenü nur beim ersten Aktivieren zusammen und behält die Kopie: verwerfen,
      // damit die Menüleiste beim nächsten Zeichnen in der neuen Sprache entsteht (unter .NET gibt es die Felder nicht)
      Object Fensterverwalter = typeof(Form).GetField("window_manager", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(CLife3D);
      Fensterverwalter?.GetType().GetField("merged_menu", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(Fensterverwalter, null);
      }

#endregion ==========================  Strings, Menü und Helferleins  ===========================



#region ==========================  virtuelle System-Überschreiberinnen  ===========================

   // Theater starten: Einstellungen lesen, Statusbar, Menü, erstes Programmfenster
   protected override void OnLoad(EventArgs ea)
      {
      base.OnLoad(ea);
      try
      {
      InitializeComponent();

      // Ersatzdaten, falls die Init-Datei fehlt oder kaputt ist
      TheaterGlobals.StBarAnzeige     = true;
      TheaterGlobals.Formen_Anordnung = 0;
      Titeltext();
      Theater_Init(1);

      MenuComplete     += new EventHandler(MenuCompleteHandler);
      MdiChildActivate += new EventHandler(TheaterOnMdiChildActivate);
      ErzeugeStatusBar(out TheaterGlobals.StBar);
      ErzeugeTheaterMenues(TheaterGlobals.User_Language);

      Neues_CL3D(Freie_ProgrammNr());
      Formen_anordnen();
      }
      catch ( Exception exc ) { Ausnahmeprotokollierung(exc, true); }
      }    // OnLoad


   // vor dem Schließen der Programmfenster die Dialoge schließen
   protected override void OnFormClosing(FormClosingEventArgs fcea)
      {
      base.OnFormClosing(fcea);
      if ( !fcea.Cancel )
         Dialoge_weitergeben(null);
      }


   //  wird aufgerufen, wenn das Theater geschlossen wird; die Programmfenster sind schon geschlossen
   protected override void OnClosed(EventArgs ea)
      {
      Theater_Init(2);

      // eventuelle Anzahl geforderner Ausnahmeprotokolle können noch angeschaut werden
      if ( TheaterGlobals.catch_Ausnahmen > 0 )
         MessageBox.Show(TheaterGlobals.catch_Ausnahmen + TheaterGlobals.MessageBoxTexte[TheaterGlobals.User_Language-1, 5], Text,
                             MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      base.OnClosed(ea);
      }     // OnClosed

#endregion ==========================  virtuelle System-Überschreiberinnen  ===========================



#region ==========================  Menü-Ereignisroutiken  ===========================

   // Menüleisten-Ereignis
   public virtual void MenuCompleteHandler(Object obj, EventArgs ea)
      {
      StatusBarPanel sbPanel   = TheaterGlobals.StBar.Panels[0];
      sbPanel.Text             = TheaterGlobals.BasisTexte[TheaterGlobals.User_Language-1, 2];
      }


   //-----------------------------------------------------------  HauptMenü
   //
   //  Hauptmenü-Item markieren in der Statusbar
   protected virtual void  HauptMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;
      StatusBarPanel sbPanel = TheaterGlobals.StBar.Panels[0];
      sbPanel.Text           = TheaterGlobals.HauptMenueTexte[TheaterGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // HauptMenueOnSelect



   //-----------------------------------------------------------  SubMenü 1: Programme-Items
   //
   //  'Programme' die Ereignisse bei Click des Items
   public virtual void ProgrammeMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;

      switch ( MenuMItem.Index )       // Eventroutinen bestimmen
         {
         case 0: // neues Color 3D LIFE Programmfenster
                 Neues_CL3D(Freie_ProgrammNr());
                 Formen_anordnen();
                 break;
         case 2: Ablauf_Dialog_oeffnen();        break;
         case 3: Darstellung_Dialog_oeffnen();   break;
         case 5: // Konfiguration speichern
                 if ( Konfig_Ordner_waehlen() )
                    Konfiguration_speichern();
                 break;
         case 6: // Konfiguration laden, vorher alle Programmfenster schließen
                 if ( Konfig_Ordner_waehlen() )
                    Konfiguration_laden();
                 break;
         case 8: Close();                        break;      // Beenden
         }
      }     // ProgrammeMenueOnClick


   //  Programme-Item markieren in der Statusbar
   protected virtual void ProgrammeMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;
      StatusBarPanel sbPanel = TheaterGlobals.StBar.Panels[0];
      sbPanel.Text           = TheaterGlobals.ProgrammeMenueTexte[TheaterGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // ProgrammeMenueOnSelect



   //-----------------------------------------------------------  SubMenü 2: Fenster-Items
   //
   //  'Fenster' die Ereignisse bei Click des Items
   protected virtual void FensterMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;

      // Mono zeigt bei offenen Programmfenstern eine Kopie des Menüs, daher die Häkchen
      // auch am angeklickten Item und seinen Geschwistern setzen
      switch ( MenuMItem.Index )       // Eventroutinen bestimmen
         {
         case 0: case 1: case 2: case 3: // Anordnung wie MdiLayout, für den nächsten Start gemerkt
                 TheaterGlobals.Formen_Anordnung = MenuMItem.Index;
                 for (Int32 i = 0; i < 4; i++ )
                    {
                    TheaterGlobals.HauptMenue.MenuItems[1].MenuItems[i].Checked = ( i == MenuMItem.Index );
                    MenuMItem.Parent.MenuItems[i].Checked = ( i == MenuMItem.Index );
                    }
                 Formen_anordnen();
                 break;

         case 4: // Statusbar an/abwählen
                 TheaterGlobals.StBar.Visible = !TheaterGlobals.StBar.Visible;
                 TheaterGlobals.StBarAnzeige  = TheaterGlobals.StBar.Visible;
                 MenuMItem.Checked            = TheaterGlobals.StBarAnzeige;
                 break;
         }
      }     // FensterMenueOnClick


   //  Fenster-Item markieren in der Statusbar
   protected virtual void FensterMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;
      StatusBarPanel sbPanel = TheaterGlobals.StBar.Panels[0];
      sbPanel.Text           = TheaterGlobals.FensterMenueTexte[TheaterGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // FensterMenueOnSelect



   //-----------------------------------------------------------  SubMenü 3: Hilfe-Items
   //
   //  'Hilfe' die Ereignisse bei Click des Items
   public virtual void HilfeMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;

      switch ( MenuMItem.Index )       // Eventroutinen bestimmen
         {
         case 2: UEBERDIALOG UEBERFenster  = new UEBERDIALOG(TheaterGlobals.User_Language);
                 UEBERFenster.Owner        = this;
                 UEBERFenster.Text         = this.Text;
                 Int32 Platformgroesse     = IntPtr.Size * 8;
                 UEBERFenster.Ueber_TextBox.Text = TheaterGlobals.BasisTexte[TheaterGlobals.User_Language-1, 1] + Environment.NewLine + Environment.NewLine +
                                                   Assembly.GetExecutingAssembly().GetName().ToString() + Environment.NewLine + Environment.NewLine +
                                                   "CLR " + System.Environment.Version.ToString() + Environment.NewLine +
                                                   System.Environment.OSVersion.ToString() + Environment.NewLine +
                                                   ".Net-Platform: " + Platformgroesse.ToString() + " Bit" + Environment.NewLine;
                 UEBERFenster.ShowDialog();
                 UEBERFenster.Dispose();
                 break;
         }
      }     // HilfeMenueOnClick


   //  Hilfe-Item markieren in der Statusbar
   protected virtual void HilfeMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;
      StatusBarPanel sbPanel = TheaterGlobals.StBar.Panels[0];
      sbPanel.Text           = TheaterGlobals.HilfeMenueTexte[TheaterGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // HilfeMenueOnSelect



   //-----------------------------------------------------------  SubMenü 4: Sprache-Items
   //
   //  'Sprache' für das Theater und alle Programmfenster
   protected virtual void SpracheMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;
      if ( MenuMItem.IsParent )            // Untermenü Hilfetextsprache
         return;

      // wie im BASISPROJEKT gilt die Sprache auch für die Hilfetexte
      TheaterGlobals.User_Language = TheaterGlobals.Help_Language = MenuMItem.Index + 1;
      Sprache_anwenden();
      }     // SpracheMenueOnClick


   //  Sprache-Item markieren in der Statusbar
   protected virtual void SpracheMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;
      StatusBarPanel sbPanel = TheaterGlobals.StBar.Panels[0];
      sbPanel.Text           = TheaterGlobals.SpracheMenueTexte[TheaterGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // SpracheMenueOnSelect



   //-----------------------------------------------------------  SubMenü 5: HilfeTextsprache-Items
   //
   //  'Hilfetextsprache' für das Theater und alle Programmfenster
   protected virtual void HilfeTextSpracheMenueOnClick(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;
      TheaterGlobals.Help_Language = MenuMItem.Index + 1;
      Sprache_anwenden();
      }     // HilfeTextSpracheMenueOnClick


   //  Hilfetextsprache-Item markieren in der Statusbar
   protected virtual void HilfeTextSpracheMenueOnSelect(Object obj, EventArgs e)
      {
      MenuItem MenuMItem     = (MenuItem)obj;
      StatusBarPanel sbPanel = TheaterGlobals.StBar.Panels[0];
      sbPanel.Text           = TheaterGlobals.HtSpracheMenueTexte[TheaterGlobals.User_Language-1, MenuMItem.Index, 1];
      }     // HilfeTextSpracheMenueOnSelect

#endregion ==========================  Menü-Ereignisroutiken  ===========================

   }     // class ALMEZO_THEATER
#endregion ==========================  class ALMEZO_THEATER  ===========================
   }    // namespace TheaterPrj
