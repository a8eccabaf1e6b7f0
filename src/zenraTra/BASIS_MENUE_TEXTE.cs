/*
 * Holds the captions and status bar hint lines for the base project's menus, in six languages, as
 * public static three-dimensional string arrays. It covers the main menu, the program, view and
 * help submenus, the language submenu, the help-text language submenu and a context menu. Every
 * row of a table must list the same items in the same order, because an item is identified across
 * languages by its position, not its text. The letter after & becomes the item's access key, and a
 * "-" caption with an empty hint is a separator line in Windows Forms menus. For example,
 * HauptMenueTexte[1, 2, 0] is "&Help", and its hint at [1, 2, 1] is "Language, help and program
 * information".
 */
using System;

namespace zenraTra
{
    /// <summary>
    /// Menütexte des Basisprojekts in verschiedenen Sprachen
    /// </summary>
    [CLSCompliant(true)]
    public class BASIS_MENUE_TEXTE
    {
        // Alle Tabellen: [Sprache, Menüpunkt, 0 = Beschriftung / 1 = Hilfezeile der Statusbar].
        // Zeilenfolge wie in BASIS_TEXTE: Deutsch, Englisch, Spanisch, Portugiesisch, Italienisch, Französisch.
        // Die Positionen sind fest: Programm[0] Pause, Ansicht[5] Statusbar, Hilfe[0] Sprache, Sprache[6] Hilfetext-Sprache.

        public static string[,,] HauptMenueTexte = new string[6, 3, 2]
        {
            { { "&Programm", "Programmablauf steuern" },  { "&Ansicht", "Basisdaten, Drucken, Bilder und Statusleiste" }, { "&Hilfe", "Sprache, Hilfe und Programminformation" } },
            { { "&Program", "Control the program run" },  { "&View", "Settings, printing, pictures and status bar" },     { "&Help", "Language, help and program information" } },
            { { "&Programa", "Controlar el programa" },   { "&Vista", "Datos básicos, imprimir, imágenes y barra de estado" }, { "A&yuda", "Idioma, ayuda e información" } },
            { { "&Programa", "Controlar o programa" },    { "&Exibir", "Dados básicos, imprimir, imagens e barra de estado" }, { "A&juda", "Idioma, ajuda e informação" } },
            { { "&Programma", "Controllare il programma" }, { "&Visualizza", "Dati di base, stampa, immagini e barra di stato" }, { "&Guida", "Lingua, guida e informazioni" } },
            { { "&Programme", "Contrôler le programme" }, { "&Affichage", "Données de base, impression, images et barre d'état" }, { "&Aide", "Langue, aide et information" } }
        };

        /// <summary>
        /// The middle dimension has size 1, so the pause toggle at index 0 is the only valid item.
        /// Adding a program menu item means raising that size to 2 and adding one pair to each of
        /// the six rows, because C# requires an array initializer to match the declared lengths
        /// exactly; otherwise the code does not compile.
        /// </summary>
        public static string[,,] ProgrammMenueTexte = new string[6, 1, 2]
        {
            { { "&Pause", "Programm anhalten oder fortsetzen" } },
            { { "&Pause", "Pause or resume the program" } },
            { { "&Pausa", "Detener o continuar el programa" } },
            { { "&Pausa", "Parar ou continuar o programa" } },
            { { "&Pausa", "Fermare o continuare il programma" } },
            { { "&Pause", "Arrêter ou continuer le programme" } }
        };

        /// <summary>
        /// Each language has six items: settings, print, save picture, load picture, a separator at
        /// index 4 and the status bar toggle. Access letters are picked per row: German "Bild
        /// &amp;speichern..." takes S, so the status bar entry takes T ("S&amp;tatusleiste"). When
        /// you edit one caption, check the letters of the whole row. Items 0 to 2 carry the same
        /// hints as KontextMenueTexte items 2 to 4.
        /// </summary>
        public static string[,,] BasisMenueTexte = new string[6, 6, 2]
        {
            { { "&Basisdaten...", "Grafikqualität, Pixelversatz und Ereignisabfrage einstellen" }, { "&Drucken...", "Das Bild drucken" },
              { "Bild &speichern...", "Das Bild als Datei speichern" }, { "Bild &laden...", "Ein Bild aus einer Datei laden und anzeigen" },
              { "-", "" }, { "S&tatusleiste", "Statusleiste ein- oder ausblenden" } },
            { { "&Settings...", "Set graphics quality, pixel offset and event polling" }, { "&Print...", "Print the picture" },
              { "&Save picture...", "Save the picture to a file" }, { "&Load picture...", "Load a picture from a file and show it" },
              { "-", "" }, { "S&tatus bar", "Show or hide the status bar" } },
            { { "&Datos básicos...", "Calidad gráfica, desplazamiento de píxeles y consulta de eventos" }, { "&Imprimir...", "Imprimir la imagen" },
              { "&Guardar imagen...", "Guardar la imagen en un archivo" }, { "&Cargar imagen...", "Cargar una imagen de un archivo y mostrarla" },
              { "-", "" }, { "&Barra de estado", "Mostrar u ocultar la barra de estado" } },
            { { "&Dados básicos...", "Qualidade gráfica, deslocamento de pixels e consulta de eventos" }, { "&Imprimir...", "Imprimir a imagem" },
              { "&Salvar imagem...", "Salvar a imagem num arquivo" }, { "&Carregar imagem...", "Carregar uma imagem de um arquivo e mostrá-la" },
              { "-", "" }, { "&Barra de estado", "Mostrar ou ocultar a barra de estado" } },
            { { "&Dati di base...", "Qualità grafica, spostamento pixel e interrogazione eventi" }, { "&Stampa...", "Stampare l'immagine" },
              { "Sa&lva immagine...", "Salvare l'immagine in un file" }, { "&Carica immagine...", "Caricare un'immagine da un file e mostrarla" },
              { "-", "" }, { "&Barra di stato", "Mostrare o nascondere la barra di stato" } },
            { { "&Données de base...", "Qualité graphique, décalage des pixels et interrogation des événements" }, { "&Imprimer...", "Imprimer l'image" },
              { "&Enregistrer l'image...", "Enregistrer l'image dans un fichier" }, { "&Charger une image...", "Charger une image d'un fichier et l'afficher" },
              { "-", "" }, { "&Barre d'état", "Afficher ou masquer la barre d'état" } }
        };

        /// <summary>
        /// Separators sit at indices 1 and 4, so the selectable items are 0 (language), 2
        /// (contents), 3 (menu explanations) and 5 (about). Inserting or removing an entry shifts
        /// every later index in all six rows at once.
        /// </summary>
        public static string[,,] HilfeMenueTexte = new string[6, 6, 2]
        {
            { { "&Sprache", "Sprache der Menüs und Texte wählen" }, { "-", "" }, { "&Inhalt", "Inhalt der Hilfe zeigen" },
              { "&Menü-Erläuterungen", "Erläuterungen zur Menü-Auswahl" }, { "-", "" }, { "Ü&ber...", "Programminformation" } },
            { { "&Language", "Choose the language of menus and texts" }, { "-", "" }, { "&Contents", "Show the help contents" },
              { "&Menu explanations", "Explanations to the menu-selection" }, { "-", "" }, { "&About...", "Program information" } },
            { { "&Idioma", "Elegir el idioma de menús y textos" }, { "-", "" }, { "&Contenido", "Mostrar el contenido de la ayuda" },
              { "&Explicaciones del menú", "Explicaciones al menú-selección" }, { "-", "" }, { "&Acerca de...", "Información del programa" } },
            { { "&Idioma", "Escolher o idioma dos menus e textos" }, { "-", "" }, { "&Conteúdo", "Mostrar o conteúdo da ajuda" },
              { "&Explicações do menu", "Explicações para a cardápio-seleção" }, { "-", "" }, { "&Sobre...", "Informação do programa" } },
            { { "&Lingua", "Scegliere la lingua di menu e testi" }, { "-", "" }, { "&Sommario", "Mostrare il sommario della guida" },
              { "&Spiegazioni del menu", "Spiegazioni alla menu-selezione" }, { "-", "" }, { "&Informazioni su...", "Informazioni sul programma" } },
            { { "&Langue", "Choisir la langue des menus et des textes" }, { "-", "" }, { "&Sommaire", "Afficher le sommaire de l'aide" },
              { "&Explications du menu", "Explications au choix de menu" }, { "-", "" }, { "À &propos...", "Information sur le programme" } }
        };

        /// <summary>
        /// There are seven items: six language names, then the help-text language entry at index 6.
        /// The six captions are identical in every row, each language written in its own tongue, so
        /// the list reads the same whatever language is active; only the hints are translated.
        /// Their order equals the row order of all tables, so item i names the language of row i;
        /// for example, item 3 "&amp;Português" matches row 3. "E&amp;spañol" uses S because E
        /// already belongs to "&amp;English".
        /// </summary>
        public static string[,,] SpracheMenueTexte = new string[6, 7, 2]
        {
            { { "&Deutsch", "Deutsch" }, { "&English", "Englisch" }, { "E&spañol", "Spanisch" }, { "&Português", "Portugiesisch" },
              { "&Italiano", "Italienisch" }, { "&Français", "Französisch" }, { "&Hilfetext-Sprache", "Sprache der Hilfetexte wählen" } },
            { { "&Deutsch", "German" }, { "&English", "English" }, { "E&spañol", "Spanish" }, { "&Português", "Portuguese" },
              { "&Italiano", "Italian" }, { "&Français", "French" }, { "&Help-text language", "Choose the language of the help texts" } },
            { { "&Deutsch", "Alemán" }, { "&English", "Inglés" }, { "E&spañol", "Español" }, { "&Português", "Portugués" },
              { "&Italiano", "Italiano" }, { "&Français", "Francés" }, { "Idioma de la &ayuda", "Elegir el idioma de los textos de ayuda" } },
            { { "&Deutsch", "Alemão" }, { "&English", "Inglês" }, { "E&spañol", "Espanhol" }, { "&Português", "Português" },
              { "&Italiano", "Italiano" }, { "&Français", "Francês" }, { "Idioma da &ajuda", "Escolher o idioma dos textos de ajuda" } },
            { { "&Deutsch", "Tedesco" }, { "&English", "Inglese" }, { "E&spañol", "Spagnolo" }, { "&Português", "Portoghese" },
              { "&Italiano", "Italiano" }, { "&Français", "Francese" }, { "Lingua della &guida", "Scegliere la lingua dei testi della guida" } },
            { { "&Deutsch", "Allemand" }, { "&English", "Anglais" }, { "E&spañol", "Espagnol" }, { "&Português", "Portugais" },
              { "&Italiano", "Italien" }, { "&Français", "Français" }, { "Langue de l'&aide", "Choisir la langue des textes d'aide" } }
        };

        /// <summary>
        /// Uses the same six language captions in the same order as SpracheMenueTexte, but index 6
        /// here is "other language" instead of a further entry. That gives seven choices of help
        /// language against six menu languages. The hints name the help language in the row's own
        /// tongue; for example, row 1, item 4 reads "Help in Italian".
        /// </summary>
        public static string[,,] HtSpracheMenueTexte = new string[6, 7, 2]
        {
            { { "&Deutsch", "Hilfe auf Deutsch" }, { "&English", "Hilfe auf Englisch" }, { "E&spañol", "Hilfe auf Spanisch" }, { "&Português", "Hilfe auf Portugiesisch" },
              { "&Italiano", "Hilfe auf Italienisch" }, { "&Français", "Hilfe auf Französisch" }, { "&andere", "Hilfe in einer anderen Sprache" } },
            { { "&Deutsch", "Help in German" }, { "&English", "Help in English" }, { "E&spañol", "Help in Spanish" }, { "&Português", "Help in Portuguese" },
              { "&Italiano", "Help in Italian" }, { "&Français", "Help in French" }, { "&other", "Help in another language" } },
            { { "&Deutsch", "Ayuda en alemán" }, { "&English", "Ayuda en inglés" }, { "E&spañol", "Ayuda en español" }, { "&Português", "Ayuda en portugués" },
              { "&Italiano", "Ayuda en italiano" }, { "&Français", "Ayuda en francés" }, { "&otro", "Ayuda en otro idioma" } },
            { { "&Deutsch", "Ajuda em alemão" }, { "&English", "Ajuda em inglês" }, { "E&spañol", "Ajuda em espanhol" }, { "&Português", "Ajuda em português" },
              { "&Italiano", "Ajuda em italiano" }, { "&Français", "Ajuda em francês" }, { "&outro", "Ajuda em outro idioma" } },
            { { "&Deutsch", "Guida in tedesco" }, { "&English", "Guida in inglese" }, { "E&spañol", "Guida in spagnolo" }, { "&Português", "Guida in portoghese" },
              { "&Italiano", "Guida in italiano" }, { "&Français", "Guida in francese" }, { "&altra", "Guida in un'altra lingua" } },
            { { "&Deutsch", "Aide en allemand" }, { "&English", "Aide en anglais" }, { "E&spañol", "Aide en espagnol" }, { "&Português", "Aide en portugais" },
              { "&Italiano", "Aide en italien" }, { "&Français", "Aide en français" }, { "&autre", "Aide dans une autre langue" } }
        };

        /// <summary>
        /// Holds five items without any &amp; access letters: pause, a separator at 1, then
        /// settings, print and save picture. In each row, item 0 repeats the caption and hint of
        /// ProgrammMenueTexte item 0. Items 2 to 4 repeat those of BasisMenueTexte items 0 to 2
        /// with the &amp; removed, so a wording change there needs the same change here. Load
        /// picture and the status bar toggle have no entry in this menu.
        /// </summary>
        public static string[,,] KontextMenueTexte = new string[6, 5, 2]
        {
            { { "Pause", "Programm anhalten oder fortsetzen" }, { "-", "" }, { "Basisdaten...", "Grafikqualität, Pixelversatz und Ereignisabfrage einstellen" },
              { "Drucken...", "Das Bild drucken" }, { "Bild speichern...", "Das Bild als Datei speichern" } },
            { { "Pause", "Pause or resume the program" }, { "-", "" }, { "Settings...", "Set graphics quality, pixel offset and event polling" },
              { "Print...", "Print the picture" }, { "Save picture...", "Save the picture to a file" } },
            { { "Pausa", "Detener o continuar el programa" }, { "-", "" }, { "Datos básicos...", "Calidad gráfica, desplazamiento de píxeles y consulta de eventos" },
              { "Imprimir...", "Imprimir la imagen" }, { "Guardar imagen...", "Guardar la imagen en un archivo" } },
            { { "Pausa", "Parar ou continuar o programa" }, { "-", "" }, { "Dados básicos...", "Qualidade gráfica, deslocamento de pixels e consulta de eventos" },
              { "Imprimir...", "Imprimir a imagem" }, { "Salvar imagem...", "Salvar a imagem num arquivo" } },
            { { "Pausa", "Fermare o continuare il programma" }, { "-", "" }, { "Dati di base...", "Qualità grafica, spostamento pixel e interrogazione eventi" },
              { "Stampa...", "Stampare l'immagine" }, { "Salva immagine...", "Salvare l'immagine in un file" } },
            { { "Pause", "Arrêter ou continuer le programme" }, { "-", "" }, { "Données de base...", "Qualité graphique, décalage des pixels et interrogation des événements" },
              { "Imprimer...", "Imprimer l'image" }, { "Enregistrer l'image...", "Enregistrer l'image dans un fichier" } }
        };
    }
}
