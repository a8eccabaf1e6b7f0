/*
 * Holds every fixed text the program shows in three static two-dimensional string tables, where
 * the first index picks a language and the second picks a text. The tables are allocated when the
 * class is first used, but they hold only nulls until the constructor runs. Constructing an
 * instance fills all six languages in one pass, and every later construction writes the same
 * strings again. A caller creates one instance before reading any entry, then looks a text up as
 * table[language, text]. Texts that span several lines already contain Environment.NewLine, so
 * they reach a message box broken into lines.
 */
using System;
using System.Windows.Forms;

namespace CL3D
{
    /// <summary>
    /// Marks the class as meant for use from any CLS language. Its public members are string arrays
    /// and a parameterless constructor, which are types the CLS allows. Because the class derives
    /// from CLIFE3D_MENUE_TEXTE, that base constructor runs before any assignment below.
    /// </summary>
    [CLSCompliant(true)]
    public class CLIFE3D_TEXTE : CLIFE3D_MENUE_TEXTE
    {

        /// <summary>
        /// Project texts, indexed as [language, text]. The rows follow the order filled below: 0
        /// German, 1 English, 2 Spanish, 3 Portuguese, 4 Italian, 5 French. Columns 0 to 4 hold the
        /// title, the two-paragraph about text, the ready caption, the title with a test-version
        /// mark, and a generation suffix. Column 5 is allocated but never assigned, so reading
        /// [lang, 5] returns null. A language index of 6 or more throws IndexOutOfRangeException.
        /// </summary>
        public static string[,] ProjektTexte = new string[6, 6];
        /// <summary>
        /// First message table, with six language rows and twelve columns, all filled in every row.
        /// Example: MessageBoxTexte[1, 4] is the English notice that a function is missing from the
        /// test version, and MessageBoxTexte[5, 4] is the same notice in French. The same column
        /// always carries the same message, so callers pick a column once and vary only the row.
        /// </summary>
        public static string[,] MessageBoxTexte = new string[6, 12];
        /// <summary>
        /// Second message table with the same [language, message] layout as the first. Columns 4, 8
        /// and 11 hold only the word "frei" in German or "free" in the other rows instead of a
        /// message. German column 8 also carries a note in parentheses.
        /// </summary>
        public static string[,] MessageBoxTexte2 = new string[6, 12];

        /// <summary>
        /// Assigns every filled cell with straight-line code, with no input and no branches.
        /// Because the targets are static, the values are shared by all instances and by any static
        /// reader. Reading a table before the first instance exists yields null. Running the
        /// constructor again overwrites each cell with an identical string, so creating several
        /// instances changes nothing.
        /// </summary>
        public CLIFE3D_TEXTE()
        {

// Row 0 is German. Every later row repeats the same five columns in the same order, so column n
// means the same thing in every language.
ProjektTexte[0, 0] = "Universum des Lebens";
// Joins three parts, and the two NewLines between the sentences leave one empty line. The result
// is a two-paragraph text: the short description, a blank line, then the shop sentence.
ProjektTexte[0, 1] = "Das Fortpflanzungsverhalten von Mikroorganismen !" + Environment.NewLine + Environment.NewLine + "Bitte besuchen Sie unseren Download-Shop und unsere Seite für Entwickler auf www.life-sim-shop.example";
ProjektTexte[0, 2] = "Universum des Lebens bereit...";
ProjektTexte[0, 3] = "Universum des Lebens (Testversion)";
// Starts with a space, so appending it to a number needs no extra spacing. For example, "12" +
// this gives "12 Generation".
ProjektTexte[0, 4] = " Generation";


// Row 1 is English. Example lookup: ProjektTexte[1, 2] gives "Universe of LIFE ready...".
ProjektTexte[1, 0] = "Universe of LIFE";
ProjektTexte[1, 1] = "The reproduction behavior of microorganism !" + Environment.NewLine + Environment.NewLine + "Please visit our Download-Shop and our side for developers on www.life-sim-shop.example";
ProjektTexte[1, 2] = "Universe of LIFE ready...";
ProjektTexte[1, 3] = "Universe of LIFE (Test version)";
ProjektTexte[1, 4] = " Generation";


// Row 2 is Spanish. The suffix in column 4 is localized here ("Generación"), while German and
// English share the same spelling.
ProjektTexte[2, 0] = "Universo de VIDA";
ProjektTexte[2, 1] = "La conducta de la reproducción de microorganismo !" + Environment.NewLine + Environment.NewLine + "Por favor visite nuestro Descargar-tienda y nuestro lado para diseñadores en www.life-sim-shop.example";
ProjektTexte[2, 2] = "Universo de VIDA dispuesto...";
ProjektTexte[2, 3] = "Universo de VIDA (Prueba versión)";
ProjektTexte[2, 4] = " Generación";


// Row 3 is Portuguese. Column 0 is the same string as Spanish row 2, so the two rows can't be told
// apart by their title alone.
ProjektTexte[3, 0] = "Universo de VIDA";
ProjektTexte[3, 1] = "O comportamento de reprodução de microorganismo !" + Environment.NewLine + Environment.NewLine + "Por favor visita nosso Baixar-loja e nosso lado para fomentador em www.life-sim-shop.example";
ProjektTexte[3, 2] = "Universo de VIDA disposto...";
ProjektTexte[3, 3] = "Universo de VIDA (Teste versão)";
ProjektTexte[3, 4] = " Geração";


// Row 4 is Italian, with the same column order as the rows above.
ProjektTexte[4, 0] = "Universo della Vita";
ProjektTexte[4, 1] = "Il comportamento di riproduzione di microrganismo !" + Environment.NewLine + Environment.NewLine + "Per favore visiti nostro Scarica-negozio e nostro lato per sviluppatore su www.life-sim-shop.example";
ProjektTexte[4, 2] = "Universo della Vita disposto...";
ProjektTexte[4, 3] = "Universo della Vita (Prova versione)";
ProjektTexte[4, 4] = " Generazione";


// Row 5 is French, the last row. With it every language index from 0 to 5 has columns 0 to 4 set.
ProjektTexte[5, 0] = "Univers de VIE";
ProjektTexte[5, 1] = "Le comportement de la reproduction de micro-organisme !" + Environment.NewLine + Environment.NewLine + "S'il vous plaît visite notre Téléchargez le magasin et notre côté pour développeurs sur www.life-sim-shop.example";
ProjektTexte[5, 2] = "Univers de VIE prêt...";
ProjektTexte[5, 3] = "Univers de VIE (Version de test)";
ProjektTexte[5, 4] = " Génération";


// German row of the first message table. Column 0 is a short heading on one line, while most other
// columns are sentences split over several lines.
MessageBoxTexte[0, 0] = "Der aktive Gestaltungsablauf";
// Three lines joined by two NewLines. The line breaks are chosen per language, so the same column
// can have a different line count elsewhere: column 1 has three lines here and two in English.
MessageBoxTexte[0, 1] = "Bei einem Zellendurchmesser" + Environment.NewLine +
                                    "genauer als ein Pixel ist keine" + Environment.NewLine +
                                    "Zelleneingabe möglich!";
// Column 2 (memory shortage) and column 9 (data error) both end by naming the same menu item. Only
// their first line differs, which tells the two causes apart.
MessageBoxTexte[0, 2] = "Speichermangel !" + Environment.NewLine +
                                    "Color 3D LIFE wird mit dem Menüpunkt" + Environment.NewLine +
                                    "'Generation 0 eingeben' fortgesetzt";
// Column 3 announces that the running sequence ends after the next generation. Column 5 instead
// reports that it is cut off at once because of cell placement.
MessageBoxTexte[0, 3] = "Dieser Gestaltungsablauf wird nach" + Environment.NewLine +
                                    "der nächsten Generation abgeschlossen.";
MessageBoxTexte[0, 4] = "diese Funktion steht in der" + Environment.NewLine +
                                    "Testversion nicht zur Verfügung !";
MessageBoxTexte[0, 5] = "Der Gestaltungsablauf wird wegen einer" + Environment.NewLine +
                                    "unkorrekten Zellenplatzierung abgebrochen !" + Environment.NewLine +
                                    "Bitte wählen Sie einen kleineren oder" + Environment.NewLine +
                                    "einen variablen Zellendurchmesser.";
// Column 6 is a single line reporting a failed file write. Like several texts here, it starts with
// a lowercase letter.
MessageBoxTexte[0, 6] = "die Datei konnte nicht korrekt beschrieben werden.";
// Column 7 reports an invalid or missing colour value that was left unchanged.
MessageBoxTexte[0, 7] = "mindestens ein Farbwert war ungültig" + Environment.NewLine +
                                    "oder fehlte und wurde nicht verändert.";
// Column 8 begins with the literal routine name RECHNEN::RRString(), kept the same in all six
// rows, and only the words after the colon are translated. Searching for that prefix finds every
// language version.
MessageBoxTexte[0, 8] = "RECHNEN::RRString(): unkorrekte Rechenregel";
MessageBoxTexte[0, 9] = "Datenfehler !" + Environment.NewLine +
                                    "Color 3D LIFE wird mit dem Menüpunkt" + Environment.NewLine +
                                    "'Generation 0 eingeben' fortgesetzt";
// Column 10 has three lines: the rule file loaded last was not found, and substitute rules are
// used in its place.
MessageBoxTexte[0, 10] = "Die zuletzt geladene Datei mit den" + Environment.NewLine +
                                            "Rechenregeln wurde nicht gefunden." + Environment.NewLine +
                                            "Es werden die Ersatzregeln verwendet !";
// Column 11 is a single line saying a new generation is ready for viewing.
MessageBoxTexte[0, 11] = "es steht eine neue Generation zur Ansicht bereit!";


// English row of the first message table, in the same twelve-column order as the German row.
MessageBoxTexte[1, 0] = "The active formation-course";
// Two lines here against three in German, which shows that line splits differ between languages.
MessageBoxTexte[1, 1] = "With a cell-diameter more exact" + Environment.NewLine +
                                        "than a pixel is no cell-input possible !";
MessageBoxTexte[1, 2] = "Memory-lack !" + Environment.NewLine +
                                        "Color 3D LIFE becomes with the menu-point" + Environment.NewLine +
                                        "'Generation 0 input !' continued";
MessageBoxTexte[1, 3] = "This formation-course is completed" + Environment.NewLine +
                                        "after the next generation.";
MessageBoxTexte[1, 4] = "this function is not available" + Environment.NewLine +
                                        "in the test-version !";
MessageBoxTexte[1, 5] = "The formation-course is broken off" + Environment.NewLine +
                                        "because of a false cell positioning !" + Environment.NewLine +
                                        "Please choose  a smaller or a variable" + Environment.NewLine +
                                        "cell-diameter.";
MessageBoxTexte[1, 6] = "the file could not be written correctly.";
MessageBoxTexte[1, 7] = "at least one color-value was invalid" + Environment.NewLine +
                                        "or was missing and was not changed.";
// Same RECHNEN::RRString(): prefix as in every other row, followed by the English wording.
MessageBoxTexte[1, 8] = "RECHNEN::RRString(): bad arithmetic-rule";
MessageBoxTexte[1, 9] = "Data-Error !" + Environment.NewLine +
                                        "Color 3D LIFE becomes continued with" + Environment.NewLine +
                                        "the menu-item 'Generation 0 input'.";
// Three lines, matching the layout of the German column 10.
MessageBoxTexte[1, 10] = "the finally loaded file with" + Environment.NewLine +
                                            "the arithmetic-rules was not found." + Environment.NewLine +
                                            "It will be used the substitute-rules!";
MessageBoxTexte[1, 11] = "a new generation is ready to looking at!";


// Spanish row of the first message table, in the same column order.
MessageBoxTexte[2, 0] = "El formación-curso activo";
MessageBoxTexte[2, 1] = "¡Con un célula-diámetro más" + Environment.NewLine +
                                        "exacto que un pixel es ningún" + Environment.NewLine +
                                        "célula-entrada posible!";
// Ends with the menu item translated as 'Generación 0 entrada', in the same form that column 9 of
// this row names.
MessageBoxTexte[2, 2] = "Memoria-falte !" + Environment.NewLine +
                                        "Color 3D LIFE se vuelve con el menú-punto" + Environment.NewLine +
                                        "'Generación 0 entrada !' continuado";
MessageBoxTexte[2, 3] = "Este formación-curso se completa" + Environment.NewLine +
                                        "después de la próxima generación.";
MessageBoxTexte[2, 4] = "¡esta función no está disponible" + Environment.NewLine +
                                        "en la prueba-versión!";
MessageBoxTexte[2, 5] = "El formación-curso está apagado roto" + Environment.NewLine +
                                        "debido a un posicionamiento celular falso !" + Environment.NewLine +
                                        "Por favor escoja un más pequeño o" + Environment.NewLine +
                                        "un célula-diámetro inconstante.";
MessageBoxTexte[2, 6] = "el archivo no podría escribirse correctamente";
MessageBoxTexte[2, 7] = "por lo menos un color-valor era inválido" + Environment.NewLine +
                                        "o estaba extrañando y no se cambió.";
MessageBoxTexte[2, 8] = "RECHNEN::RRString(): aritmética-regla malo";
MessageBoxTexte[2, 9] = "Datos-error !" + Environment.NewLine +
                                        "Color 3D LIFE se continúa con el" + Environment.NewLine +
                                        "menú-punto 'Generación 0 entrada'.";
MessageBoxTexte[2, 10] = "el archivo finalmente cargado con" + Environment.NewLine +
                                            "los aritmética-regla no fue encontrado." + Environment.NewLine +
                                            "¡Se usará los suplente-regla!";
// Last column of the Spanish row: the single-line notice that a new generation is ready.
MessageBoxTexte[2, 11] = "¡una nueva generación está lista a parecer a!";


// Portuguese row of the first message table, in the same column order.
MessageBoxTexte[3, 0] = "O formação-curso ativo";
MessageBoxTexte[3, 1] = "Com um cela-diâmetro mais exato" + Environment.NewLine +
                                        "que um pixel não é nenhumanor" + Environment.NewLine +
                                        "cela-contribuição possível!";
MessageBoxTexte[3, 2] = "Memória-falta !" + Environment.NewLine +
                                        "Color 3D LIFE se torna com o cardápio-ponto" + Environment.NewLine +
                                        "'Geração 0 introduzir !' continuou";
MessageBoxTexte[3, 3] = "Este formação-curso é completado" + Environment.NewLine +
                                        "depois da próxima geração.";
MessageBoxTexte[3, 4] = "esta função não está" + Environment.NewLine +
                                        "disponível na teste-versão!";
MessageBoxTexte[3, 5] = "O formação-curso está quebrado fora" + Environment.NewLine +
                                        "por causa de uma falsa cela que posiciona !" + Environment.NewLine +
                                        "Por favor escolha um menor ou" + Environment.NewLine +
                                        "um cela-diâmetro variável.";
MessageBoxTexte[3, 6] = "o arquivo não pôde ser escrito corretamente";
MessageBoxTexte[3, 7] = "pelo menos um cor-valor era inválido" + Environment.NewLine +
                                        "ou estava perdendo e não foi mudado.";
// Again keeps the routine-name prefix unchanged, with only the rule wording in Portuguese.
MessageBoxTexte[3, 8] = "RECHNEN::RRString(): aritmética-regra ruim";
MessageBoxTexte[3, 9] = "Dados-erro !" + Environment.NewLine +
                                        "Color 3D LIFE é continuada com o" + Environment.NewLine +
                                        "cardápio-ponto ' Geração 0 introduzir'.";
MessageBoxTexte[3, 10] = "o arquivo finalmente carregado com" + Environment.NewLine +
                                            "as aritmética-regras não foi achado." + Environment.NewLine +
                                            "Será usado as substituir-regras!";
MessageBoxTexte[3, 11] = "uma geração nova está pronta a olhar a!";		


// Italian row of the first message table, in the same column order.
MessageBoxTexte[4, 0] = "La formazione-corso attiva";
MessageBoxTexte[4, 1] = "Con un cella-diametro più esatto" + Environment.NewLine +
                                        "che un pixel non è cella-" + Environment.NewLine +
                                        "immissione dati possibile!";
MessageBoxTexte[4, 2] = "Memoria-mancanza !" + Environment.NewLine +
                                        "Color 3D LIFE diviene con la menu-punto" + Environment.NewLine +
                                        "'Generazione 0 entrata !' continuò";
MessageBoxTexte[4, 3] = "Questa formazione-corso è completata" + Environment.NewLine +
                                        "dopo la prossima generazione.";
MessageBoxTexte[4, 4] = "questa funzione non è disponibile" + Environment.NewLine +
                                        "nella prova-versione!";
MessageBoxTexte[4, 5] = "La formazione-corso è rotta via a causa" + Environment.NewLine +
                                        "di una cella falsa che posiziona !" + Environment.NewLine +
                                        "Per favore scelga un più piccolo o" + Environment.NewLine +
                                        "un cella-diametro variabile.";
MessageBoxTexte[4, 6] = "l'archivio non poteva essere scritto correttamente";
MessageBoxTexte[4, 7] = "almeno l'una colore-valore era nulla" + Environment.NewLine +
                                        "o era disperso e non fu cambiato.";
MessageBoxTexte[4, 8] = "RECHNEN::RRString(): cattiva aritmetica-regola";
// In this row column 9 has two lines instead of three, with the menu item on the second line.
MessageBoxTexte[4, 9] = "Dati-errore !" + Environment.NewLine +
                                        "Color 3D LIFE è continuata colmenu-punto ' Generazione 0 entrada'.";
MessageBoxTexte[4, 10] = "l'archivio finalmente caricato con" + Environment.NewLine +
                                            "le aritmetica-regole non fu trovato." + Environment.NewLine +
                                            "Si userà le sostituto-regole!";
MessageBoxTexte[4, 11] = "una generazione nuova è pronta a guardando a!";


// French row of the first message table, the last row of this table.
MessageBoxTexte[5, 0] = "Le formation cours actif";
MessageBoxTexte[5, 1] = "Avec un diamètre cellulaire plus exact" + Environment.NewLine +
                                        "qu'une image élémentaire est aucune" + Environment.NewLine +
                                        "entrée cellulaire possible!";
MessageBoxTexte[5, 2] = "Mémoire manque !" + Environment.NewLine +
                                        "Color 3D LIFE devient avec le point de menu" + Environment.NewLine +
                                        "'Génération 0 entrée !' continué";
MessageBoxTexte[5, 3] = "Ce création déroulement est complété" + Environment.NewLine +
                                        "après la prochaine génération.";
MessageBoxTexte[5, 4] = "cette fonction n'est pas disponible" + Environment.NewLine +
                                        "dans l'épreuve version!";
MessageBoxTexte[5, 5] = "Le formation cours est cassé fermé" + Environment.NewLine +
                                        "à cause d'un faux positionnement cellulaire !" + Environment.NewLine +
                                        "S'il vous plaît choisissez un plus petit" + Environment.NewLine +
                                        "ou un diamètre cellulaire variable.";
MessageBoxTexte[5, 6] = "le fichier ne pourrait pas être écrit correctement";
MessageBoxTexte[5, 7] = "au moins une couleur valeur était invalide" + Environment.NewLine +
                                        "ou manquait et n'a pas été changé.";
// The routine-name prefix is unchanged here too, so all six column-8 texts begin with the same
// characters.
MessageBoxTexte[5, 8] = "RECHNEN::RRString(): mauvaise règle arithmétique";
MessageBoxTexte[5, 9] = "Données erreur !" + Environment.NewLine +
                                        "Color 3D LIFE est continuée avec le" + Environment.NewLine +
                                        "point de menu 'Génération 0 entrée'.";
MessageBoxTexte[5, 10] = "le fichier finalement chargé avec" + Environment.NewLine +
                                            "les règles arithmétiques n'a pas été trouvé." + Environment.NewLine +
                                            "Il sera utilisé les remplaçant règles!";
// Final cell of the first table. After it, every [language, 0..11] cell of MessageBoxTexte is set.
MessageBoxTexte[5, 11] = "une nouvelle génération est prête à regarder à!";


// German row of the second message table. Column 0 uses two NewLines, so a blank line separates
// the memory message from the request to close applications.
MessageBoxTexte2[0, 0] = "es steht nicht genügend Speicher zur Verfügung." + Environment.NewLine + Environment.NewLine +
                                            "Bitte schließen Sie einige Anwendungen";
// Column 1 reports that a file could not be created or written. The first table's column 6 covers
// only a failed write.
MessageBoxTexte2[0, 1] = "die Datei konnte nicht erstellt" + Environment.NewLine +
                                            "oder beschrieben werden.";
// Column 2 quotes the rule name 'Leben Neue', which is the same in every language. Only the
// surrounding sentence is translated.
MessageBoxTexte2[0, 2] = "mindestens eine Rechenregel war" + Environment.NewLine +
                                            "nicht korrekt oder fehlte und wurde" + Environment.NewLine +
                                            "durch 'Leben Neue' ersetzt bzw. ergänzt.";
// Column 3 says a faulty rule was left out when saving. Column 2, in contrast, says the faulty
// rule was replaced on input.
MessageBoxTexte2[0, 3] = "mindestens eine Rechenregel war nicht" + Environment.NewLine +
                                            "korrekt und wurde nicht mit abgespeichert.";
// Column 4 holds only the word "frei".
MessageBoxTexte2[0, 4] = "frei";
// Column 5 reports that the sound files can't be played at the same time.
MessageBoxTexte2[0, 5] = "es ist keine gleichzeitige Ausgabe" + Environment.NewLine +
                                            "der Klangdateien (Direct Sound) möglich";
// Column 6 quotes the starting rule 'Leben2,3 Neue3' exactly as written, comma included, in all
// six rows.
MessageBoxTexte2[0, 6] = "die Anfangsrechenregel war nicht" + Environment.NewLine +
                                            "korrekt oder fehlte und wurde durch" + Environment.NewLine +
                                            "'Leben2,3 Neue3' ersetzt";
// Column 7 is the longest text: seven parts, with a NewLine standing alone to leave an empty line.
// The German version names two folders: the 'Rechnen' folder below the program file and the folder
// of the design file.
MessageBoxTexte2[0, 7] = "die für den Gestaltungsablauf erforderliche" + Environment.NewLine +
                                            "Rechenregeldatei wurde nicht gefunden !" + Environment.NewLine +
                                            Environment.NewLine +
                                            "Bitte stellen Sie sicher, dass diese im" + Environment.NewLine +
                                            "'Rechnen'-Ordner unterhalb der" + Environment.NewLine +
                                            "Programmdatei oder im Ordner" + Environment.NewLine +
                                            "der Gestaltungsdatei abgelegt ist.";
// Column 8 holds "frei" followed by a note in parentheses. The other rows hold only "free" in this
// column.
MessageBoxTexte2[0, 8] = "frei (unter WIN32 Text7 für WINCE)";
// Column 9 says cells can be entered only while the 2D planes are shown.
MessageBoxTexte2[0, 9] = "Eine Zelleneingabe ist nur bei einer" + Environment.NewLine +
                                            "Darstellung der 2D-Ebenen möglich!";
// Column 10 is a phrase, not a full sentence, with no final period. Its "> 1" refers to a step
// width greater than one.
MessageBoxTexte2[0, 10] = "die aktuell berechnete Generation bei einer Schrittweite > 1";
MessageBoxTexte2[0, 11] = "frei";


// English row of the second message table. Column 0 again has a blank line between its two
// sentences.
MessageBoxTexte2[1, 0] = "it is not sufficiently memory available." + Environment.NewLine + Environment.NewLine +
                                            "Please close some applications.";
// A single line here, where the German column 1 uses two lines.
MessageBoxTexte2[1, 1] = "the file can not be created nor written.";
MessageBoxTexte2[1, 2] = "at least one arithmetic-rule was not" + Environment.NewLine +
                                            "correctly or was missing and became through" + Environment.NewLine +
                                            "'Leben Neue' replaced as well as supplemented.";
MessageBoxTexte2[1, 3] = "at least one arithmetic-rule was not" + Environment.NewLine +
                                            "correctly and didn't become saved with.";
// From this row on, columns 4, 8 and 11 hold the English word "free", also in the Spanish,
// Portuguese, Italian and French rows.
MessageBoxTexte2[1, 4] = "free";
MessageBoxTexte2[1, 5] = "a simultaneous output of the sound-" + Environment.NewLine +
                                            "files (Direct Sound) is not possible.";
MessageBoxTexte2[1, 6] = "the initial arithmetic-rule was not" + Environment.NewLine +
                                            "correct or was missing and became" + Environment.NewLine +
                                            "replaced with 'Leben2,3 Neue3'.";
// Five parts with one empty line. This row names only the 'Rechnen' directory below the program
// file.
MessageBoxTexte2[1, 7] = "the arithmetic-rule-file, necessary" + Environment.NewLine +
                                            "for the formation-course, was not found !" + Environment.NewLine +
                                            Environment.NewLine +
                                            "Please make sure that these is saved in the" + Environment.NewLine +
                                            "directory 'Rechnen' below the program-file.";
MessageBoxTexte2[1, 8] = "free";
MessageBoxTexte2[1, 9] = "A cell-input is possible only with a" + Environment.NewLine +
                                            "representation of the 2D-Planes!";
MessageBoxTexte2[1, 10] = "the currently calculated generation with an incremental width > 1";
MessageBoxTexte2[1, 11] = "free";


// Spanish row of the second message table, in the same column order.
MessageBoxTexte2[2, 0] = "no es suficientemente la memoria disponible." + Environment.NewLine + Environment.NewLine +
                                            "Agrade algunas aplicaciones cerca.";
MessageBoxTexte2[2, 1] = "el archivo no puede crearse" + Environment.NewLine +
                                            "ni puede escribirse.";
MessageBoxTexte2[2, 2] = "por lo menos un aritmética-regla no era" + Environment.NewLine +
                                            "correctamente o estaba extrañando" + Environment.NewLine +
                                            "y se volvió a través de 'Leben Neue'" + Environment.NewLine +
                                            "reemplazó así como complementó.";
MessageBoxTexte2[2, 3] = "por lo menos un aritmética-regla no era" + Environment.NewLine +
                                            "correctamente y no se memorizar con.";
MessageBoxTexte2[2, 4] = "free";
MessageBoxTexte2[2, 5] = "un rendimiento simultáneo de los sonido-" + Environment.NewLine +
                                            "archivos (Direct Sound) no es posible.";
MessageBoxTexte2[2, 6] = "el aritmética-regla inicial no era" + Environment.NewLine +
                                            "correcto o estaba extrañando y se" + Environment.NewLine +
                                            "reemplazó con 'Leben2,3 Neue3'.";
// The Spanish column 7 has no empty line between the two sentences, so it shows as four lines.
MessageBoxTexte2[2, 7] = "¡el aritmética-regla-archivo, necesario" + Environment.NewLine +
                                            "para el formación-curso, no se encontró!" + Environment.NewLine +
                                            "Por favor asegúrese que éstos se salvan en el directorio" + Environment.NewLine +
                                            "'Rechnen' debajo del programa-archivo.";
MessageBoxTexte2[2, 8] = "free";
MessageBoxTexte2[2, 9] = "¡Un célula-entrada sólo es posible con" + Environment.NewLine +
                                            "una representación de los 2D-Planos!";
MessageBoxTexte2[2, 10] = "la generación actualmente calculada con una anchura incremental > 1";
MessageBoxTexte2[2, 11] = "free";


// Portuguese row of the second message table, in the same column order.
MessageBoxTexte2[3, 0] = "Não é suficientemente memória disponível." + Environment.NewLine + Environment.NewLine +
                                            "Por favor íntimo algumas aplicações.";
MessageBoxTexte2[3, 1] = "o arquivo não pode ser criado" + Environment.NewLine +
                                            "nem pode ser escrito.";
MessageBoxTexte2[3, 2] = "pelo menos uma aritmética-regra não era" + Environment.NewLine +
                                            "corretamente ou estava perdendo e se" + Environment.NewLine +
                                            "tornou por 'Leben Neue' substituiu" + Environment.NewLine +
                                            "como também completou.";
MessageBoxTexte2[3, 3] = "pelo menos uma aritmética-regra não era" + Environment.NewLine +
                                            "corretamente e não foi armazenar com.";
MessageBoxTexte2[3, 4] = "free";
MessageBoxTexte2[3, 5] = "uma produção simultânea dos som-" + Environment.NewLine +
                                            "arquivos (Direct Sound) não é possível.";
MessageBoxTexte2[3, 6] = "a aritmética-regra inicial não estava" + Environment.NewLine +
                                            "correta ou estava perdendo e foi" + Environment.NewLine +
                                            "substituído com 'Leben2,3 Neue3'.";
// The folder name 'Rechnen' stays in German here as in every row, so the named folder is identical
// across languages.
MessageBoxTexte2[3, 7] = "o aritmética-regra-arquivo, necessário" + Environment.NewLine +
                                            "para o formação-curso, não foi achado !" + Environment.NewLine +
                                            Environment.NewLine +
                                            "Por favor tenha certeza que estes são salvados no diretório" + Environment.NewLine +
                                            "'Rechnen' debaixo do programa-arquivo.";
MessageBoxTexte2[3, 8] = "free";
MessageBoxTexte2[3, 9] = "Uma cela-introduzir só é possível com" + Environment.NewLine +
                                            "uma representação dos 2D-Planos!";
MessageBoxTexte2[3, 10] = "a geração atualmente calculada com uma largura com incremento > 1";
MessageBoxTexte2[3, 11] = "free";


// Italian row of the second message table, in the same column order.
MessageBoxTexte2[4, 0] = "Sufficientemente non è memoria disponibile." + Environment.NewLine + Environment.NewLine +
                                            "Accomodi alcuni delle applicaziones.";
MessageBoxTexte2[4, 1] = "l'archivio non può essere creato" + Environment.NewLine +
                                            "né può essere scritto.";
MessageBoxTexte2[4, 2] = "almeno un'aritmetica-regola non era" + Environment.NewLine +
                                            "correttamente o era disperso e" + Environment.NewLine +
                                            "divenne attraverso 'Leben Neue'" + Environment.NewLine +
                                            "sostituì così come completò.";
MessageBoxTexte2[4, 3] = "almeno un'aritmetica-regola non era" + Environment.NewLine +
                                            "correttamente e non fu memorizzare con.";
MessageBoxTexte2[4, 4] = "free";
MessageBoxTexte2[4, 5] = "una produzione simultanea delle suono-" + Environment.NewLine +
                                            "archivio (Direct Sound) non è possibile.";
MessageBoxTexte2[4, 6] = "l'aritmetica-regola iniziale non" + Environment.NewLine +
                                            "aveva ragione o era disperso e fu" + Environment.NewLine +
                                            "sostituito con 'Leben2,3 Neue3'.";
// Five parts with an empty line, like the English and Portuguese versions of column 7.
MessageBoxTexte2[4, 7] = "l'aritmetica-regola-archivio, necessario" + Environment.NewLine +
                                            "per la formazione-corso, non fu trovato!" + Environment.NewLine +
                                            Environment.NewLine +
                                            "Per favore si assicura che questi sono salvati" + Environment.NewLine +
                                            "nell'elenco 'Rechnen' sotto la programma-archivio.";
MessageBoxTexte2[4, 8] = "free";
MessageBoxTexte2[4, 9] = "Una cella-digitare è solamente possibile con" + Environment.NewLine +
                                            "una rappresentazione dei 2D-Pianure!";
MessageBoxTexte2[4, 10] = "la generazione attualmente calcolata con un'ampiezza della passo > 1";
MessageBoxTexte2[4, 11] = "free";


// French row of the second message table, the last row filled.
MessageBoxTexte2[5, 0] = "Ce n'est pas mémoire disponible suffisamment." + Environment.NewLine + Environment.NewLine +
                                            "S'il vous plaît proche quelques applications.";
MessageBoxTexte2[5, 1] = "Le fichier ne peut pas être créé" + Environment.NewLine +
                                            "ni peut être écrit.";
MessageBoxTexte2[5, 2] = "au moins une règle arithmétique n'était pas" + Environment.NewLine +
                                            "correctement ou manquait et est" + Environment.NewLine +
                                            "devenu à travers 'Leben Neue' a" + Environment.NewLine +
                                            "remplacé aussi bien qu'a augmenté.";
MessageBoxTexte2[5, 3] = "au moins une règle arithmétique n'était pas" + Environment.NewLine +
                                            "correctement et n'a pas été sauvée avec.";
MessageBoxTexte2[5, 4] = "free";
MessageBoxTexte2[5, 5] = "une dépense simultanée des fichiers" + Environment.NewLine +
                                            "de son (Direct Sound) n'est pas possible.";
MessageBoxTexte2[5, 6] = "la règle arithmétique initiale n'était" + Environment.NewLine +
                                            "pas correcte ou manquait et a été" + Environment.NewLine +
                                            "remplacé avec 'Leben2,3 Neue3'.";
MessageBoxTexte2[5, 7] = "le règle fichier arithmétique, nécessaire" + Environment.NewLine +
                                            "pour le formation cours, n'a pas été trouvé !" + Environment.NewLine +
                                            Environment.NewLine +
                                            "S'il vous plaît assurez-vous que ceux-ci sont sauvés dans le" + Environment.NewLine +
                                            "répertoire 'Rechnen' en dessous le programme fichier.";
MessageBoxTexte2[5, 8] = "free";
MessageBoxTexte2[5, 9] = "Une entrée cellulaire est possible avec une" + Environment.NewLine +
                                            "représentation des 2D-Plains seulement!";
MessageBoxTexte2[5, 10] = "l'actuellement génération calculée avec une largeur incrémentielle > 1";
// Last assignment. Afterwards every cell of all three tables is set, except column 5 of
// ProjektTexte.
MessageBoxTexte2[5, 11] = "free";

        }



    }



}
