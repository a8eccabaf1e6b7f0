/*
 * Menütexte des Theaters in sechs Sprachen. Jede Tabelle ist [Sprache, Item, Spalte]: Spalte 0 ist
 * die Beschriftung des Menü-Items, Spalte 1 der Hilfetext für die Statusbar. Die Sprachzeilen
 * folgen THEATER_TEXTE: 0 Deutsch, 1 Englisch, 2 Spanisch, 3 Portugiesisch, 4 Italienisch,
 * 5 Französisch. Die Anzahl der Items jeder Tabelle ergibt GetLength(1), danach baut ALMEZO_THEATER
 * seine Menüs.
 */
using System;

namespace TheaterPrj
{
    /// <summary>
    /// Holds nothing but text. The six tables are allocated by their field initializers and filled
    /// entirely in the constructor. Once it returns, every [language, item, column] slot of every
    /// table holds a non-null string, so any in-range slot can be read without a null check. The
    /// arrays are public and mutable, so a change made through one reference to an instance is seen
    /// by every other holder of that instance.
    /// </summary>
    [CLSCompliant(true)]
    public class THEATER_MENUE_TEXTE
    {
        // Hauptmenü: 0 Programme, 1 Fenster, 2 Hilfe
        public string[,,] HauptMenueTexte = new string[6, 3, 2];

        // Programme: 0 neues Color 3D LIFE, 2 Ablauf, 3 Darstellung, 5/6 Konfiguration speichern/laden, 8 Beenden
        public string[,,] ProgrammeMenueTexte = new string[6, 9, 2];

        // Fenster: 0-3 Anordnung wie MdiLayout, 4 Statusleiste (fest, THEATER_GLOBALS.StBarAnzeige)
        public string[,,] FensterMenueTexte = new string[6, 5, 2];

        // Hilfe: 0 Sprache, 2 über
        public string[,,] HilfeMenueTexte = new string[6, 3, 2];

        // Sprache: 0-5 Sprachen, 6 Untermenü der Hilfetextsprache
        public string[,,] SpracheMenueTexte = new string[6, 7, 2];

        // Hilfetextsprache: 0-5 Sprachen, 6 andere
        public string[,,] HtSpracheMenueTexte = new string[6, 7, 2];

        /// <summary>
        /// Fills the tables block by block. Within each block, the slots shared by all languages
        /// (separators, language names) are set first in loops, then each language row explicitly.
        /// No assignment overwrites another, so the order of the blocks does not matter. What
        /// matters is that each item index is assigned in all six language rows, so the rows differ
        /// only in their text, never in their item positions.
        /// </summary>
        public THEATER_MENUE_TEXTE()
        {
            //==================================================================  Hauptmenü
            HauptMenueTexte[0, 0, 0] = "&Programme";
            // Column 1 of each item is its hint. The ampersand in column 0 marks the next letter
            // as the Windows Forms access key, so the German main menu answers to P, F and H.
            HauptMenueTexte[0, 0, 1] = "Color 3D LIFE Programme öffnen, Dialoge, Konfiguration speichern und laden";
            HauptMenueTexte[0, 1, 0] = "&Fenster";
            HauptMenueTexte[0, 1, 1] = "Anordnung der Programmfenster, Statusbar und Fensterliste";
            HauptMenueTexte[0, 2, 0] = "&Hilfe";
            HauptMenueTexte[0, 2, 1] = "Sprache, Hilfetextsprache und Informationen zum Theater";

            // Row 1 repeats the same three item positions in English. Every language row keeps
            // this item order, so index 1 is the window menu whatever the language.
            HauptMenueTexte[1, 0, 0] = "&Programs";
            HauptMenueTexte[1, 0, 1] = "Open Color 3D LIFE programs, dialogs, save and load the configuration";
            HauptMenueTexte[1, 1, 0] = "&Window";
            HauptMenueTexte[1, 1, 1] = "Arrangement of the program windows, status bar and window list";
            HauptMenueTexte[1, 2, 0] = "&Help";
            HauptMenueTexte[1, 2, 1] = "Language, language of the help texts and information about the theater";

            HauptMenueTexte[2, 0, 0] = "&Programas";
            HauptMenueTexte[2, 0, 1] = "Abrir programas Color 3D LIFE, diálogos, guardar y cargar la configuración";
            HauptMenueTexte[2, 1, 0] = "&Ventana";
            HauptMenueTexte[2, 1, 1] = "Disposición de las ventanas, barra de estado y lista de ventanas";
            HauptMenueTexte[2, 2, 0] = "&Ayuda";
            HauptMenueTexte[2, 2, 1] = "Idioma, idioma de los textos de ayuda e información sobre el teatro";

            HauptMenueTexte[3, 0, 0] = "&Programas";
            HauptMenueTexte[3, 0, 1] = "Abrir programas Color 3D LIFE, diálogos, salvar e carregar a configuração";
            HauptMenueTexte[3, 1, 0] = "&Janela";
            HauptMenueTexte[3, 1, 1] = "Disposição das janelas, barra de estado e lista de janelas";
            HauptMenueTexte[3, 2, 0] = "A&juda";
            HauptMenueTexte[3, 2, 1] = "Idioma, idioma dos textos de ajuda e informação sobre o teatro";

            HauptMenueTexte[4, 0, 0] = "&Programmi";
            HauptMenueTexte[4, 0, 1] = "Aprire programmi Color 3D LIFE, dialoghi, salvare e caricare la configurazione";
            HauptMenueTexte[4, 1, 0] = "&Finestra";
            HauptMenueTexte[4, 1, 1] = "Disposizione delle finestre, barra di stato ed elenco delle finestre";
            HauptMenueTexte[4, 2, 0] = "&Aiuto";
            HauptMenueTexte[4, 2, 1] = "Lingua, lingua dei testi di aiuto e informazioni sul teatro";

            HauptMenueTexte[5, 0, 0] = "&Programmes";
            HauptMenueTexte[5, 0, 1] = "Ouvrir des programmes Color 3D LIFE, dialogues, enregistrer et charger la configuration";
            HauptMenueTexte[5, 1, 0] = "&Fenêtre";
            HauptMenueTexte[5, 1, 1] = "Disposition des fenêtres, barre d'état et liste des fenêtres";
            HauptMenueTexte[5, 2, 0] = "&Aide";
            HauptMenueTexte[5, 2, 1] = "Langue, langue des textes d'aide et informations sur le théâtre";


            //==================================================================  Programme
            // Items 1, 4 und 7 sind Trennstriche, ihr Hilfetext bleibt leer.
            for (int s = 0; s < 6; s++)
            {
                // The chained assignment evaluates right to left, so the caption slots of items 1,
                // 4 and 7 all receive the same single hyphen for language s. A single hyphen is
                // the Windows Forms convention for a separator line.
                ProgrammeMenueTexte[s, 1, 0] = ProgrammeMenueTexte[s, 4, 0] = ProgrammeMenueTexte[s, 7, 0] = "-";
                // The hint slots of the separators are assigned too, so that no slot of this table
                // stays null.
                ProgrammeMenueTexte[s, 1, 1] = ProgrammeMenueTexte[s, 4, 1] = ProgrammeMenueTexte[s, 7, 1] = "";
            }

            // In the German row, the hints of items 2 and 3 say that they open a dialog, and their
            // captions carry the usual ellipsis. The marked letters are n, A, D, s, l and B.
            ProgrammeMenueTexte[0, 0, 0] = "Color 3D LIFE &neu";
            ProgrammeMenueTexte[0, 0, 1] = "Ein weiteres Color 3D LIFE Programm im Theater öffnen";
            ProgrammeMenueTexte[0, 2, 0] = "&Ablauf ...";
            ProgrammeMenueTexte[0, 2, 1] = "Dialog Ablauf für das aktive Color 3D LIFE Programm öffnen";
            ProgrammeMenueTexte[0, 3, 0] = "&Darstellung ...";
            ProgrammeMenueTexte[0, 3, 1] = "Dialog Darstellung für das aktive Color 3D LIFE Programm öffnen";
            ProgrammeMenueTexte[0, 5, 0] = "Konfiguration &speichern ...";
            ProgrammeMenueTexte[0, 5, 1] = "Die Daten aller offenen Programme in einem Ordner unterhalb des Programmordners speichern";
            ProgrammeMenueTexte[0, 6, 0] = "Konfiguration &laden ...";
            ProgrammeMenueTexte[0, 6, 1] = "Alle Programme schließen und die Programme einer gespeicherten Konfiguration öffnen";
            // Item 8 is the highest index the middle dimension of 9 allows. A further item needs
            // that dimension raised first, otherwise its assignment throws
            // IndexOutOfRangeException.
            ProgrammeMenueTexte[0, 8, 0] = "&Beenden";
            ProgrammeMenueTexte[0, 8, 1] = "Alle Programme und das Theater beenden";

            // In English, the marked letters of the six real items are N, C, R, S, L and x, all
            // different within this menu.
            ProgrammeMenueTexte[1, 0, 0] = "&New Color 3D LIFE";
            ProgrammeMenueTexte[1, 0, 1] = "Open one more Color 3D LIFE program in the theater";
            ProgrammeMenueTexte[1, 2, 0] = "&Course ...";
            ProgrammeMenueTexte[1, 2, 1] = "Open the dialog Course for the active Color 3D LIFE program";
            ProgrammeMenueTexte[1, 3, 0] = "&Representation ...";
            ProgrammeMenueTexte[1, 3, 1] = "Open the dialog Representation for the active Color 3D LIFE program";
            ProgrammeMenueTexte[1, 5, 0] = "&Save configuration ...";
            ProgrammeMenueTexte[1, 5, 1] = "Save the data of all open programs in a directory below the program directory";
            ProgrammeMenueTexte[1, 6, 0] = "&Load configuration ...";
            ProgrammeMenueTexte[1, 6, 1] = "Close all programs and open the programs of a saved configuration";
            ProgrammeMenueTexte[1, 8, 0] = "E&xit";
            ProgrammeMenueTexte[1, 8, 1] = "End all programs and the theater";

            ProgrammeMenueTexte[2, 0, 0] = "&Nuevo Color 3D LIFE";
            ProgrammeMenueTexte[2, 0, 1] = "Abrir otro programa Color 3D LIFE en el teatro";
            ProgrammeMenueTexte[2, 2, 0] = "&Curso ...";
            ProgrammeMenueTexte[2, 2, 1] = "Abrir el diálogo Curso para el programa Color 3D LIFE activo";
            ProgrammeMenueTexte[2, 3, 0] = "&Representación ...";
            ProgrammeMenueTexte[2, 3, 1] = "Abrir el diálogo Representación para el programa Color 3D LIFE activo";
            ProgrammeMenueTexte[2, 5, 0] = "&Guardar configuración ...";
            ProgrammeMenueTexte[2, 5, 1] = "Guardar los datos de todos los programas abiertos en un directorio debajo del directorio del programa";
            ProgrammeMenueTexte[2, 6, 0] = "Ca&rgar configuración ...";
            ProgrammeMenueTexte[2, 6, 1] = "Cerrar todos los programas y abrir los programas de una configuración guardada";
            ProgrammeMenueTexte[2, 8, 0] = "&Salir";
            ProgrammeMenueTexte[2, 8, 1] = "Terminar todos los programas y el teatro";

            ProgrammeMenueTexte[3, 0, 0] = "&Novo Color 3D LIFE";
            ProgrammeMenueTexte[3, 0, 1] = "Abrir mais um programa Color 3D LIFE no teatro";
            ProgrammeMenueTexte[3, 2, 0] = "&Curso ...";
            ProgrammeMenueTexte[3, 2, 1] = "Abrir o diálogo Curso para o programa Color 3D LIFE ativo";
            ProgrammeMenueTexte[3, 3, 0] = "&Representação ...";
            ProgrammeMenueTexte[3, 3, 1] = "Abrir o diálogo Representação para o programa Color 3D LIFE ativo";
            ProgrammeMenueTexte[3, 5, 0] = "&Salvar configuração ...";
            ProgrammeMenueTexte[3, 5, 1] = "Salvar os dados de todos os programas abertos numa pasta abaixo da pasta do programa";
            ProgrammeMenueTexte[3, 6, 0] = "Ca&rregar configuração ...";
            ProgrammeMenueTexte[3, 6, 1] = "Fechar todos os programas e abrir os programas de uma configuração salva";
            ProgrammeMenueTexte[3, 8, 0] = "Sa&ir";
            ProgrammeMenueTexte[3, 8, 1] = "Terminar todos os programas e o teatro";

            ProgrammeMenueTexte[4, 0, 0] = "&Nuovo Color 3D LIFE";
            ProgrammeMenueTexte[4, 0, 1] = "Aprire un altro programma Color 3D LIFE nel teatro";
            ProgrammeMenueTexte[4, 2, 0] = "&Corso ...";
            ProgrammeMenueTexte[4, 2, 1] = "Aprire il dialogo Corso per il programma Color 3D LIFE attivo";
            ProgrammeMenueTexte[4, 3, 0] = "&Rappresentazione ...";
            ProgrammeMenueTexte[4, 3, 1] = "Aprire il dialogo Rappresentazione per il programma Color 3D LIFE attivo";
            ProgrammeMenueTexte[4, 5, 0] = "&Salvare configurazione ...";
            ProgrammeMenueTexte[4, 5, 1] = "Salvare i dati di tutti i programmi aperti in una cartella sotto la cartella del programma";
            ProgrammeMenueTexte[4, 6, 0] = "Ca&ricare configurazione ...";
            ProgrammeMenueTexte[4, 6, 1] = "Chiudere tutti i programmi e aprire i programmi di una configurazione salvata";
            ProgrammeMenueTexte[4, 8, 0] = "&Esci";
            ProgrammeMenueTexte[4, 8, 1] = "Terminare tutti i programmi e il teatro";

            // In French, the marked letters are N, D, R, E, C and Q.
            ProgrammeMenueTexte[5, 0, 0] = "&Nouveau Color 3D LIFE";
            ProgrammeMenueTexte[5, 0, 1] = "Ouvrir un autre programme Color 3D LIFE dans le théâtre";
            ProgrammeMenueTexte[5, 2, 0] = "&Déroulement ...";
            ProgrammeMenueTexte[5, 2, 1] = "Ouvrir le dialogue Déroulement pour le programme Color 3D LIFE actif";
            ProgrammeMenueTexte[5, 3, 0] = "&Représentation ...";
            ProgrammeMenueTexte[5, 3, 1] = "Ouvrir le dialogue Représentation pour le programme Color 3D LIFE actif";
            ProgrammeMenueTexte[5, 5, 0] = "&Enregistrer la configuration ...";
            ProgrammeMenueTexte[5, 5, 1] = "Enregistrer les données de tous les programmes ouverts dans un dossier sous le dossier du programme";
            ProgrammeMenueTexte[5, 6, 0] = "&Charger une configuration ...";
            ProgrammeMenueTexte[5, 6, 1] = "Fermer tous les programmes et ouvrir les programmes d'une configuration enregistrée";
            ProgrammeMenueTexte[5, 8, 0] = "&Quitter";
            ProgrammeMenueTexte[5, 8, 1] = "Terminer tous les programmes et le théâtre";


            //==================================================================  Fenster
            // Items 0-3 in der Reihenfolge von MdiLayout, Item 4 ist die Statusbar.
            FensterMenueTexte[0, 0, 0] = "Ü&berlappend";
            // Item index i equals the numeric value of the MdiLayout member it describes: 0
            // Cascade, 1 TileHorizontal, 2 TileVertical, 3 ArrangeIcons. So (MdiLayout)i yields
            // the layout. For example, item 2, whose hint says side by side, is TileVertical.
            // Moving one of these four items breaks that mapping in every language.
            FensterMenueTexte[0, 0, 1] = "Die Programmfenster überlappend anordnen";
            FensterMenueTexte[0, 1, 0] = "&Horizontal anordnen";
            FensterMenueTexte[0, 1, 1] = "Die Programmfenster untereinander anordnen";
            FensterMenueTexte[0, 2, 0] = "&Vertikal anordnen";
            FensterMenueTexte[0, 2, 1] = "Die Programmfenster nebeneinander anordnen";
            FensterMenueTexte[0, 3, 0] = "&Symbole anordnen";
            FensterMenueTexte[0, 3, 1] = "Die verkleinerten Programmfenster am unteren Rand anordnen";
            // Item 4 is not a layout. MdiLayout has no member with the value 4, so this item
            // cannot go through the same cast as items 0 to 3.
            FensterMenueTexte[0, 4, 0] = "S&tatusleiste";
            FensterMenueTexte[0, 4, 1] = "Statusleiste ein- oder ausblenden";

            // The English window menu answers to C, h, v, A and S.
            FensterMenueTexte[1, 0, 0] = "&Cascade";
            FensterMenueTexte[1, 0, 1] = "Arrange the program windows overlapping";
            FensterMenueTexte[1, 1, 0] = "Tile &horizontally";
            FensterMenueTexte[1, 1, 1] = "Arrange the program windows one below the other";
            FensterMenueTexte[1, 2, 0] = "Tile &vertically";
            FensterMenueTexte[1, 2, 1] = "Arrange the program windows side by side";
            FensterMenueTexte[1, 3, 0] = "&Arrange icons";
            FensterMenueTexte[1, 3, 1] = "Arrange the minimized program windows at the bottom";
            FensterMenueTexte[1, 4, 0] = "&Status bar";
            FensterMenueTexte[1, 4, 1] = "Show or hide the status bar";

            FensterMenueTexte[2, 0, 0] = "&Cascada";
            FensterMenueTexte[2, 0, 1] = "Disponer las ventanas superpuestas";
            FensterMenueTexte[2, 1, 0] = "Mosaico &horizontal";
            FensterMenueTexte[2, 1, 1] = "Disponer las ventanas una debajo de otra";
            FensterMenueTexte[2, 2, 0] = "Mosaico &vertical";
            FensterMenueTexte[2, 2, 1] = "Disponer las ventanas una al lado de otra";
            FensterMenueTexte[2, 3, 0] = "Organizar &iconos";
            FensterMenueTexte[2, 3, 1] = "Disponer las ventanas minimizadas en el borde inferior";
            FensterMenueTexte[2, 4, 0] = "&Barra de estado";
            FensterMenueTexte[2, 4, 1] = "Mostrar u ocultar la barra de estado";

            FensterMenueTexte[3, 0, 0] = "&Cascata";
            FensterMenueTexte[3, 0, 1] = "Dispor as janelas sobrepostas";
            FensterMenueTexte[3, 1, 0] = "Lado a lado &horizontal";
            FensterMenueTexte[3, 1, 1] = "Dispor as janelas uma abaixo da outra";
            FensterMenueTexte[3, 2, 0] = "Lado a lado &vertical";
            FensterMenueTexte[3, 2, 1] = "Dispor as janelas uma ao lado da outra";
            FensterMenueTexte[3, 3, 0] = "Organizar í&cones";
            FensterMenueTexte[3, 3, 1] = "Dispor as janelas minimizadas na margem inferior";
            FensterMenueTexte[3, 4, 0] = "&Barra de estado";
            FensterMenueTexte[3, 4, 1] = "Mostrar ou ocultar a barra de estado";

            FensterMenueTexte[4, 0, 0] = "&Sovrapponi";
            FensterMenueTexte[4, 0, 1] = "Disporre le finestre sovrapposte";
            FensterMenueTexte[4, 1, 0] = "Affianca &orizzontalmente";
            FensterMenueTexte[4, 1, 1] = "Disporre le finestre una sotto l'altra";
            FensterMenueTexte[4, 2, 0] = "Affianca &verticalmente";
            FensterMenueTexte[4, 2, 1] = "Disporre le finestre una accanto all'altra";
            FensterMenueTexte[4, 3, 0] = "Disponi &icone";
            FensterMenueTexte[4, 3, 1] = "Disporre le finestre ridotte a icona sul bordo inferiore";
            FensterMenueTexte[4, 4, 0] = "&Barra di stato";
            FensterMenueTexte[4, 4, 1] = "Mostrare o nascondere la barra di stato";

            FensterMenueTexte[5, 0, 0] = "&Cascade";
            FensterMenueTexte[5, 0, 1] = "Disposer les fenêtres en cascade";
            FensterMenueTexte[5, 1, 0] = "Mosaïque &horizontale";
            FensterMenueTexte[5, 1, 1] = "Disposer les fenêtres les unes sous les autres";
            FensterMenueTexte[5, 2, 0] = "Mosaïque &verticale";
            FensterMenueTexte[5, 2, 1] = "Disposer les fenêtres côte à côte";
            FensterMenueTexte[5, 3, 0] = "Réorganiser les &icônes";
            FensterMenueTexte[5, 3, 1] = "Disposer les fenêtres réduites au bord inférieur";
            FensterMenueTexte[5, 4, 0] = "&Barre d'état";
            FensterMenueTexte[5, 4, 1] = "Afficher ou masquer la barre d'état";


            //==================================================================  Hilfe
            // Item 1 ist ein Trennstrich.
            for (int s = 0; s < 6; s++)
            {
                // The help menu separator is set for all six rows before the captions of items 0
                // and 2.
                HilfeMenueTexte[s, 1, 0] = "-";
                HilfeMenueTexte[s, 1, 1] = "";
            }

            HilfeMenueTexte[0, 0, 0] = "&Sprache";
            HilfeMenueTexte[0, 0, 1] = "Sprache des Theaters und seiner Programme wählen";
            HilfeMenueTexte[0, 2, 0] = "&Über ...";
            HilfeMenueTexte[0, 2, 1] = "Informationen zum Theater";

            HilfeMenueTexte[1, 0, 0] = "&Language";
            HilfeMenueTexte[1, 0, 1] = "Choose the language of the theater and its programs";
            HilfeMenueTexte[1, 2, 0] = "&About ...";
            HilfeMenueTexte[1, 2, 1] = "Information about the theater";

            HilfeMenueTexte[2, 0, 0] = "&Idioma";
            HilfeMenueTexte[2, 0, 1] = "Elegir el idioma del teatro y de sus programas";
            HilfeMenueTexte[2, 2, 0] = "&Acerca de ...";
            HilfeMenueTexte[2, 2, 1] = "Información sobre el teatro";

            HilfeMenueTexte[3, 0, 0] = "&Idioma";
            HilfeMenueTexte[3, 0, 1] = "Escolher o idioma do teatro e dos seus programas";
            HilfeMenueTexte[3, 2, 0] = "&Sobre ...";
            HilfeMenueTexte[3, 2, 1] = "Informação sobre o teatro";

            HilfeMenueTexte[4, 0, 0] = "&Lingua";
            HilfeMenueTexte[4, 0, 1] = "Scegliere la lingua del teatro e dei suoi programmi";
            HilfeMenueTexte[4, 2, 0] = "&Informazioni su ...";
            HilfeMenueTexte[4, 2, 1] = "Informazioni sul teatro";

            HilfeMenueTexte[5, 0, 0] = "&Langue";
            HilfeMenueTexte[5, 0, 1] = "Choisir la langue du théâtre et de ses programmes";
            HilfeMenueTexte[5, 2, 0] = "À &propos ...";
            HilfeMenueTexte[5, 2, 1] = "Informations sur le théâtre";


            //==================================================================  Sprache, Hilfetextsprache
            // Die Sprachen stehen in jeder Zeile in ihrer eigenen Sprache, so findet man die eigene
            // Sprache auch aus einer fremden heraus. Item 6 der Hilfetextsprache ist 'andere'.
            string[] Sprachen = { "&Deutsch", "&English", "E&spañol", "&Português", "&Italiano", "&Français" };
            // The outer index s is the language the menu is shown in, the inner index i the
            // language being offered. The caption depends only on i, so [3, 0, 0] in the
            // Portuguese row is still "&Deutsch". The order of Sprachen therefore has to match the
            // numbering of the language rows 0 to 5.
            for (int s = 0; s < 6; s++)
                for (int i = 0; i < 6; i++)
                {
                    // The chained assignment stores the same string instance in both tables for
                    // item i.
                    SpracheMenueTexte[s, i, 0] = HtSpracheMenueTexte[s, i, 0] = Sprachen[i];
                }

            SpracheMenueTexte[0, 6, 0] = "&Hilfetextsprache";
            SpracheMenueTexte[0, 6, 1] = "Sprache der Hilfetexte wählen";
            HtSpracheMenueTexte[0, 6, 0] = "&andere";
            // The hints of items 0 to 5 are one shared sentence in the menu's own language, unlike
            // the captions, which stay in the offered language. The loop stops at 5, so item 6
            // gets its hint from the lines around it.
            for (int i = 0; i < 6; i++)
            {
                SpracheMenueTexte[0, i, 1]   = "Menüs und Texte in dieser Sprache anzeigen";
                HtSpracheMenueTexte[0, i, 1] = "Hilfetexte in dieser Sprache";
            }
            // Item 6 of the help-text language table is the choice of a language outside the six
            // rows. Its hint is the only one in this table row that is not shared.
            HtSpracheMenueTexte[0, 6, 1] = "Hilfetexte in einer anderen Sprache";

            // The English row follows the same pattern, as do rows 2 to 5: item 6 caption and
            // hint, the shared hint for items 0 to 5, then the hint of the other-language item.
            // Adding a language means one more such block, a seventh Sprachen entry, and raising
            // both the first dimension of every table and each loop limit of 6.
            SpracheMenueTexte[1, 6, 0] = "&Help text language";
            SpracheMenueTexte[1, 6, 1] = "Choose the language of the help texts";
            HtSpracheMenueTexte[1, 6, 0] = "&other";
            for (int i = 0; i < 6; i++)
            {
                SpracheMenueTexte[1, i, 1]   = "Show menus and texts in this language";
                HtSpracheMenueTexte[1, i, 1] = "Help texts in this language";
            }
            HtSpracheMenueTexte[1, 6, 1] = "Help texts in another language";

            SpracheMenueTexte[2, 6, 0] = "Idioma de la &ayuda";
            SpracheMenueTexte[2, 6, 1] = "Elegir el idioma de los textos de ayuda";
            HtSpracheMenueTexte[2, 6, 0] = "&otro";
            for (int i = 0; i < 6; i++)
            {
                SpracheMenueTexte[2, i, 1]   = "Mostrar menús y textos en este idioma";
                HtSpracheMenueTexte[2, i, 1] = "Textos de ayuda en este idioma";
            }
            HtSpracheMenueTexte[2, 6, 1] = "Textos de ayuda en otro idioma";

            SpracheMenueTexte[3, 6, 0] = "Idioma da &ajuda";
            SpracheMenueTexte[3, 6, 1] = "Escolher o idioma dos textos de ajuda";
            HtSpracheMenueTexte[3, 6, 0] = "&outro";
            for (int i = 0; i < 6; i++)
            {
                SpracheMenueTexte[3, i, 1]   = "Mostrar menus e textos neste idioma";
                HtSpracheMenueTexte[3, i, 1] = "Textos de ajuda neste idioma";
            }
            HtSpracheMenueTexte[3, 6, 1] = "Textos de ajuda noutro idioma";

            SpracheMenueTexte[4, 6, 0] = "Lingua dell'&aiuto";
            SpracheMenueTexte[4, 6, 1] = "Scegliere la lingua dei testi di aiuto";
            HtSpracheMenueTexte[4, 6, 0] = "&altra";
            for (int i = 0; i < 6; i++)
            {
                SpracheMenueTexte[4, i, 1]   = "Mostrare menu e testi in questa lingua";
                HtSpracheMenueTexte[4, i, 1] = "Testi di aiuto in questa lingua";
            }
            HtSpracheMenueTexte[4, 6, 1] = "Testi di aiuto in un'altra lingua";

            SpracheMenueTexte[5, 6, 0] = "Langue de l'&aide";
            SpracheMenueTexte[5, 6, 1] = "Choisir la langue des textes d'aide";
            HtSpracheMenueTexte[5, 6, 0] = "&autre";
            for (int i = 0; i < 6; i++)
            {
                SpracheMenueTexte[5, i, 1]   = "Afficher les menus et les textes dans cette langue";
                HtSpracheMenueTexte[5, i, 1] = "Textes d'aide dans cette langue";
            }
            HtSpracheMenueTexte[5, 6, 1] = "Textes d'aide dans une autre langue";
        }
    }
}
