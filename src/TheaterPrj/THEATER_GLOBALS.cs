/*
 * Adds the state shared across the host on top of the text tables: the ALMEZO_THEATER reference,
 * the dialogs, the menu, the status bar, the language choices, the configuration paths and an
 * exception counter.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using CL3D;


namespace TheaterPrj
{
   [CLSCompliant(true)]
   public class THEATER_GLOBALS:THEATER_TEXTE
   {
      public ALMEZO_THEATER Theater;
      public StreamWriter SWriter;

      public int catch_Ausnahmen;

      public int Help_Language, User_Language; 

      public MainMenu HauptMenue;

      public ABLAUF_DIALOG CL3D_Ablauf_Dialog;
      public DARSTELLUNG_DIALOG CL3D_Darstellung_Dialog;

      public const Int32 MAXDATEIL = 256;
      public StringBuilder Konfig_Ordner = new StringBuilder(MAXDATEIL);
      public String CL3D_Init_Dateiname = "\\Init_Daten\\CLife3D_Daten.bin";
      public Boolean TESTVERSION = true;

      public StatusBar StBar;

      private Boolean StBarAnzeige_Privat;

      public Boolean StBarAnzeige
      {
         get { return StBarAnzeige_Privat; }
         set
         {
            StBarAnzeige_Privat = value;

            // The null check lets the property be set before the menu exists. Once the menu
            // exists, the fifth item of the second top-level menu shows the value as its check
            // mark.
            if (HauptMenue != null)
                HauptMenue.MenuItems[1].MenuItems[4].Checked = value;
         }
      }

      public int Formen_Anordnung;

      public THEATER_GLOBALS(ALMEZO_THEATER almezo_Theater)
      {
         Theater = almezo_Theater;
         // Both language numbers start at row 1 of the text tables.
         User_Language = Help_Language = 1;
      }
   }
}
