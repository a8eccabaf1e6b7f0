/*
 * Fills three shared string tables with the program's title texts, welcome note, status labels and
 * message-box texts in six languages. Each table is a public static two-dimensional array: the
 * first index picks the language row (0 German to 5 French) and the second picks the text, so a
 * caller reads Table[language, text]. The arrays are allocated when the type is initialized but
 * every cell stays null until the constructor runs. Each construction writes the same values
 * again, after the base class constructor has finished. All language rows use the same column
 * positions, so one text index means the same message in every language.
 */
using System;

namespace CL3D
{
        ///////////////////////////////////////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////////////
        [System.CLSCompliant(true)]
        public class CLIFE3D_TEXTE : CL3D.CLIFE3D_MENUE_TEXTE
        {
                // DE EN ES PT IT FR
                public static string[,] ProjektTexte = new string[6, 6];
                /// <summary>
                /// Twelve text slots per language row, so valid index pairs run from [0, 0] to [5,
                /// 11]; reading column 12 or language 6 throws IndexOutOfRangeException. Column 0
                /// of each row is a short heading and columns 1 to 11 are message bodies, several
                /// of them split into lines with Environment.NewLine. Adding a message means
                /// widening the second dimension here and filling the new column in all six rows;
                /// any row left out keeps null in that slot.
                /// </summary>
                public static string[,] MessageBoxTexte = new string[6, 12];
                /// <summary>
                /// A second table with the same 6 by 12 shape, which holds twelve more messages
                /// without widening the first table. The index pair [1, 5], for example, selects
                /// the English text of its sixth slot. Because it is static, every instance shares
                /// it, and any reader that runs before the first construction sees only nulls.
                /// </summary>
                public static string[,] MessageBoxTexte2 = new string[6, 12];

                /// <summary>
                /// Runs the base constructor first, as base() requests, and only then assigns every
                /// cell of the three static tables. Because the tables are static, creating a
                /// second instance writes the same strings over the first set, which also restores
                /// any entry other code changed in between. Nothing here reads a current language;
                /// a caller picks the row afterwards. Rows follow the table comment's order, so the
                /// 1-based numbering below becomes a row index by subtracting one: English,
                /// numbered 2, is row 1.
                /// </summary>
                public CLIFE3D_TEXTE()
                        : base()
                {
                        // languages: 1.deutsch 2.englisch 3.spanisch 4.portugiesisch 5.italienisch 6.französisch
                        // language: 1=german 2=englisch 3=spanish 4=portuguese 5=italien 6=french
                        // 0. opening
                        ProjektTexte[0, 0] = "Universum des Lebens Klang";
                        // Two Environment.NewLine calls in a row leave one empty line between the
                        // sentence and the second paragraph. On Windows each call adds a carriage
                        // return and a line feed, so the gap adds four characters. Every language
                        // row builds column 1 the same way, so the welcome note has the same
                        // layout in all six languages.
                        ProjektTexte[0, 1] =
                                "Das 3D Fortpflanzungsverhalten von Mikroorganismen !" +
                                Environment.NewLine + Environment.NewLine +
                                "Bitte besuchen Sie unseren Download-Shop und unsere Seite für Entwickler auf www.shop.example";
                        // Column 2 writes the column 0 title out again and appends a ready word
                        // and three dots. It does not concatenate [0, 0], so a change to the title
                        // must be made in both cells.
                        ProjektTexte[0, 2] = "Universum des Lebens Klang bereit...";
                        // Column 3 also repeats the title and adds a test-version note in
                        // parentheses. Like column 2, it must be kept in step with column 0 by
                        // hand.
                        ProjektTexte[0, 3] = "Universum des Lebens Klang (Testversion)";
                        // The leading space is part of the value, so text placed directly in front
                        // of it needs no separator: a count of 7 followed by this cell reads "7
                        // Generation". Rows 1 to 5 keep the leading space too.
                        ProjektTexte[0, 4] = " Generation";
                        // Column 5 is the one-word form of the title's main noun. It is the last
                        // valid ProjektTexte column, because the second dimension is 6 and its
                        // indexes run from 0 to 5.
                        ProjektTexte[0, 5] = "Universum";
                        // english
                        ProjektTexte[1, 0] = "Universe of LIFE Sound";
                        // English row 1 uses the same double line break as row 0, so the welcome
                        // notes differ only in their words.
                        ProjektTexte[1, 1] =
                                "The 3d reproduction behavior of microorganism !" +
                                Environment.NewLine + Environment.NewLine +
                                "Please visit our Download-Shop and our side for developers on www.shop.example";
                        // Built like row 0's ready text, from this row's own title plus three
                        // dots; it is written out again, not derived from [1, 0].
                        ProjektTexte[1, 2] = "Universe of LIFE Sound ready...";
                        ProjektTexte[1, 3] = "Universe of LIFE Sound (Test version)";
                        ProjektTexte[1, 4] = " Generation";
                        ProjektTexte[1, 5] = "Universe";
                        // spanish
                        ProjektTexte[2, 0] = "Universo de VIDA Sonido";
                        // Spanish row 2 fills all six columns. A cell left out would stay null,
                        // and C# string concatenation would then treat it as an empty string
                        // without failing.
                        ProjektTexte[2, 1] =
                                "La 3d conducta de la reproducción de microorganismo !" +
                                Environment.NewLine + Environment.NewLine +
                                "Por favor visite nuestro Descargar-tienda y nuestro lado para diseñadores en www.shop.example";
                        ProjektTexte[2, 2] = "Universo de VIDA Sonido dispuesto...";
                        ProjektTexte[2, 3] = "Universo de VIDA Sonido (Prueba versión)";
                        // Accented characters such as ó are stored as ordinary UTF-16 characters
                        // in the literal and need no escaping. The source file must be saved in an
                        // encoding that keeps them intact.
                        ProjektTexte[2, 4] = " Generación";
                        ProjektTexte[2, 5] = "Universo";
                        // portuguese
                        ProjektTexte[3, 0] = "Universo de VIDA Som";
                        // Portuguese row 3 repeats the two-paragraph layout, with the blank line
                        // coming from the two NewLine calls between the sentences.
                        ProjektTexte[3, 1] =
                                "O 3d comportamento de reprodução de microorganismo !" +
                                Environment.NewLine + Environment.NewLine +
                                "Por favor visita nosso Baixar-loja e nosso lado para fomentador em www.shop.example";
                        ProjektTexte[3, 2] = "Universo de VIDA Som disposto...";
                        ProjektTexte[3, 3] = "Universo de VIDA Som (Teste versão)";
                        ProjektTexte[3, 4] = " Geração";
                        ProjektTexte[3, 5] = "Universo";
                        // italian
                        ProjektTexte[4, 0] = "Universo della Vita Suono";
                        // Italian row 4 follows the same column order, so [4, 1] is the Italian
                        // counterpart of [0, 1].
                        ProjektTexte[4, 1] =
                                "Il 3d comportamento di riproduzione di microrganismo !" +
                                Environment.NewLine + Environment.NewLine +
                                "Per favore visiti nostro Scarica-negozio e nostro lato per sviluppatore su www.shop.example";
                        ProjektTexte[4, 2] = "Universo della Vita Suono disposto...";
                        ProjektTexte[4, 3] = "Universo della Vita Suono (Prova versione)";
                        ProjektTexte[4, 4] = " Generazione";
                        ProjektTexte[4, 5] = "Universo";
                        // french
                        ProjektTexte[5, 0] = "Univers de VIE Son";
                        // French row 5 fills the last language row. After its six cells are set,
                        // ProjektTexte holds 36 strings and no cell is null.
                        ProjektTexte[5, 1] =
                                "Le 3d comportement de la reproduction de micro-organisme !" +
                                Environment.NewLine + Environment.NewLine +
                                "S'il vous plaît visite notre Téléchargez le magasin et notre côté pour développeurs sur www.shop.example";
                        ProjektTexte[5, 2] = "Univers de VIE Son prêt...";
                        ProjektTexte[5, 3] = "Univers de VIE Son (Version de test)";
                        ProjektTexte[5, 4] = " Génération";
                        // This cell has the highest ProjektTexte index pair, [5, 5].
                        ProjektTexte[5, 5] = "Univers";

                        //0 Der aktive Gestaltungsablauf
                        MessageBoxTexte[0, 0] = "Der aktive Gestaltungsablauf";
                        // Column 1 spreads its text over three lines by putting
                        // Environment.NewLine between the parts. The breaks are fixed inside the
                        // string, so each language row sets its own break points: row 1 splits the
                        // same message into two lines, the other rows into three.
                        MessageBoxTexte[0, 1] = 
                                "Bei einem Zellendurchmesser" +Environment.NewLine + 
                                "genauer als ein Pixel ist keine" + Environment.NewLine +
                                "Zelleneingabe möglich!";
                        // Column 2 pairs a short headline ending in " !" with a two-line sentence
                        // that quotes a menu item's caption in single quotes. The quoted caption
                        // is a literal copy translated in each row, so it changes only when it is
                        // edited here.
                        MessageBoxTexte[0, 2] = 
                                "Speichermangel !" +Environment.NewLine + 
                                "Color 3D LIFE wird mit dem Menüpunkt" +Environment.NewLine + 
                                "'Generation 0 eingeben' fortgesetzt";
                        // Column 3 is a two-line notice about the next generation. No value is put
                        // into it at run time: the table holds only fixed strings, and nothing
                        // here formats them.
                        MessageBoxTexte[0, 3] = 
                                "Dieser Gestaltungsablauf wird nach" +Environment.NewLine + 
                                "der nächsten Generation abgeschlossen.";
                        // Column 4 is the test-version notice. It belongs with the test-version
                        // suffix in ProjektTexte column 3 of the same row, and the two are
                        // separate literals.
                        MessageBoxTexte[0, 4] = 
                                "diese Funktion steht in der" +Environment.NewLine + 
                                "Testversion nicht zur Verfügung !";
                        // Column 5 is the longest entry of this table: four lines joined by three
                        // Environment.NewLine calls. The first two lines state the abort and its
                        // cause, and the last two ask for a smaller or variable cell diameter.
                        MessageBoxTexte[0, 5] = 
                                "Der Gestaltungsablauf wird wegen einer" +Environment.NewLine + 
                                "unkorrekten Zellenplatzierung abgebrochen !" +Environment.NewLine + 
                                "Bitte wählen Sie einen kleineren oder" +Environment.NewLine + 
                                "einen variablen Zellendurchmesser.";
                        // Column 6 is a single line with no break, while column 7 below uses one
                        // break. Breaks are chosen per message, not per table.
                        MessageBoxTexte[0, 6] = "die Datei konnte nicht korrekt beschrieben werden.";
                        MessageBoxTexte[0, 7] =
                                "mindestens ein Farbpalettenwert war ungültig" +Environment.NewLine + 
                                "oder fehlte und wurde nicht verändert.";
                        // The identifier before ": " is kept unchanged in every row, and only the
                        // words after it are translated. A search for that identifier therefore
                        // finds all six variants of this message.
                        MessageBoxTexte[0, 8] = "RECHNEN::RRString(): unkorrekte Rechenregel";
                        // Column 9 follows the pattern of column 2, a headline ending in " !" plus
                        // a quoted menu caption, but the cells are separate strings, so editing
                        // one leaves the other as it is.
                        MessageBoxTexte[0, 9] = 
                                "Datenfehler !" +Environment.NewLine + 
                                "Color 3D LIFE wird mit dem Menüpunkt" +Environment.NewLine + 
                                "'Generation 0 eingeben' fortgesetzt";
                        // Column 10 says that the rule file was not found and that substitute
                        // rules are used. The constructor only stores this text and does no file
                        // lookup itself.
                        MessageBoxTexte[0, 10] = 
                                "Die zuletzt geladene Datei mit den" +Environment.NewLine + 
                                "Rechenregeln wurde nicht gefunden." +Environment.NewLine + 
                                "Es werden die Ersatzregeln verwendet !";
                        // Column 11 is a one-line status note and the last MessageBoxTexte slot of
                        // the German row. With the second dimension at 12, it is the highest index
                        // a reader may use.
                        MessageBoxTexte[0, 11] = "es steht eine neue Generation zur Ansicht bereit!";
                        //0 The active formation-course
                        MessageBoxTexte[1, 0] = "The active formation-course";
                        // English row 1 matches the German row slot for slot, so [1, n] is the
                        // English counterpart of [0, n] for every n from 0 to 11.
                        MessageBoxTexte[1, 1] =
                                "With a cell-diameter more exact" +Environment.NewLine + 
                                "than a pixel is no cell-input possible !";
                        // The quoted menu caption is translated together with the sentence. Only
                        // the digit 0 inside the quotes is the same in every row.
                        MessageBoxTexte[1, 2] =
                                "Memory-lack !" +Environment.NewLine + 
                                "Color 3D LIFE becomes with the menu-point" +Environment.NewLine + 
                                "'Generation 0 input !' continued";
                        MessageBoxTexte[1, 3] =
                                "This formation-course is completed" +Environment.NewLine + 
                                "after the next generation.";
                        MessageBoxTexte[1, 4] =
                                "this function is not available" +Environment.NewLine + 
                                "in the test-version !";
                        // Four lines again, as in [0, 5]. The double space inside the third line
                        // is part of the literal and is shown exactly as typed.
                        MessageBoxTexte[1, 5] =
                                "The formation-course is broken off" +Environment.NewLine + 
                                "because of a false cell positioning !" +Environment.NewLine + 
                                "Please choose  a smaller or a variable" + Environment.NewLine + 
                                "cell-diameter.";
                        MessageBoxTexte[1, 6] = "the file could not be written correctly.";
                        MessageBoxTexte[1, 7] =
                                "at least one color-palette value was" +Environment.NewLine + 
                                "invalid or missing and was not changed.";
                        // Uses the same identifier prefix as [0, 8], followed by the English
                        // words.
                        MessageBoxTexte[1, 8] = "RECHNEN::RRString(): bad arithmetic-rule";
                        MessageBoxTexte[1, 9] =
                                "Data-Error !" +Environment.NewLine + 
                                "Color 3D LIFE becomes continued with" +Environment.NewLine + 
                                "the menu-item 'Generation 0 input'.";
                        MessageBoxTexte[1, 10] =
                                "the finally loaded file with" +Environment.NewLine + 
                                "the arithmetic-rules was not found." + Environment.NewLine + 
                                "It will be used the substitute-rules!";
                        // With this cell, rows 0 and 1 of MessageBoxTexte are complete. Rows 2 to
                        // 5 below repeat the same twelve-slot pattern.
                        MessageBoxTexte[1, 11] = "a new generation is ready to looking at!";
                        //0 El formación-curso activo
                        MessageBoxTexte[2, 0] = "El formación-curso activo";
                        // This Spanish cell opens with an inverted exclamation mark inside the
                        // literal. It is an ordinary character and needs no escaping.
                        MessageBoxTexte[2, 1] =
                                "¡Con un célula-diámetro más" +Environment.NewLine + 
                                "exacto que un pixel es ningún" +Environment.NewLine + 
                                "célula-entrada posible!";
                        // Three lines joined by two NewLine calls, following the same
                        // headline-and-caption pattern as [0, 2].
                        MessageBoxTexte[2, 2] =
                                "Memoria-falte !" +Environment.NewLine + 
                                "Color 3D LIFE se vuelve con el menú-punto" + Environment.NewLine + 
                                "'Generación 0 entrada !' continuado";
                        MessageBoxTexte[2, 3] =
                                "Este formación-curso se completa" +Environment.NewLine + 
                                "después de la próxima generación.";
                        MessageBoxTexte[2, 4] =
                                "¡esta función no está disponible" + Environment.NewLine + 
                                "en la prueba-versión!";
                        MessageBoxTexte[2, 5] =
                                "El formación-curso está apagado roto" + Environment.NewLine + 
                                "debido a un posicionamiento celular falso !" + Environment.NewLine + 
                                "Por favor escoja un más pequeño o" + Environment.NewLine + 
                                "un célula-diámetro inconstante.";
                        MessageBoxTexte[2, 6] = "el archivo no podría escribirse correctamente";
                        MessageBoxTexte[2, 7] =
                                "por lo menos un color-paleta valor era inválido" +Environment.NewLine + 
                                "o estaba extrañando y no se cambió.";
                        // The identifier before ": " is kept as in row 0; only the trailing words
                        // change.
                        MessageBoxTexte[2, 8] = "RECHNEN::RRString(): aritmética-regla malo";
                        MessageBoxTexte[2, 9] =
                                "Datos-error !" +Environment.NewLine + 
                                "Color 3D LIFE se continúa con el" + Environment.NewLine + 
                                "menú-punto 'Generación 0 entrada'.";
                        MessageBoxTexte[2, 10] =
                                "el archivo finalmente cargado con" +Environment.NewLine + 
                                "los aritmética-regla no fue encontrado." + Environment.NewLine + 
                                "¡Se usará los suplente-regla!";
                        MessageBoxTexte[2, 11] = "¡una nueva generación está lista a parecer a!";
                        //0 O formação-curso ativo
                        MessageBoxTexte[3, 0] = "O formação-curso ativo";
                        // Portuguese row 3 must fill all twelve slots like every other row,
                        // because a slot left out stays null in the shared static array.
                        MessageBoxTexte[3, 1] =
                                "Com um cela-diâmetro mais exato" +Environment.NewLine + 
                                "que um pixel não é nenhumanor" +Environment.NewLine + 
                                "cela-contribuição possível!";
                        // The quoted menu caption is translated into Portuguese inside the
                        // literal. The digit 0 in it is plain text, not a formatted value.
                        MessageBoxTexte[3, 2] =
                                "Memória-falta !" +Environment.NewLine + 
                                "Color 3D LIFE se torna com o cardápio-ponto" +Environment.NewLine + 
                                "'Geração 0 introduzir !' continuou";
                        MessageBoxTexte[3, 3] =
                                "Este formação-curso é completado" +Environment.NewLine + 
                                "depois da próxima geração.";
                        MessageBoxTexte[3, 4] =
                                "esta função não está" +Environment.NewLine + 
                                "disponível na teste-versão!";
                        MessageBoxTexte[3, 5] =
                                "O formação-curso está quebrado fora" +Environment.NewLine + 
                                "por causa de uma falsa cela que posiciona !" +Environment.NewLine + 
                                "Por favor escolha um menor ou" +Environment.NewLine + 
                                "um cela-diâmetro variável.";
                        MessageBoxTexte[3, 6] = "o arquivo não pôde ser escrito corretamente";
                        MessageBoxTexte[3, 7] =
                                "pelo menos um cor-paleta valor era inválido" +Environment.NewLine + 
                                "ou estava perdendo e não foi mudado.";
                        MessageBoxTexte[3, 8] = "RECHNEN::RRString(): aritmética-regra ruim";
                        MessageBoxTexte[3, 9] =
                                "Dados-erro !" +Environment.NewLine + 
                                "Color 3D LIFE é continuada com o" +Environment.NewLine + 
                                "cardápio-ponto ' Geração 0 introduzir'.";
                        MessageBoxTexte[3, 10] =
                                "o arquivo finalmente carregado com" +Environment.NewLine + 
                                "as aritmética-regras não foi achado." +Environment.NewLine + 
                                "Será usado as substituir-regras!";
                        MessageBoxTexte[3, 11] = "uma geração nova está pronta a olhar a!";
                        //0 La formazione-corso attiva
                        MessageBoxTexte[4, 0] = "La formazione-corso attiva";
                        // In this cell the line break falls right after a hyphen, so the
                        // hyphenated word starts on one line and ends on the next.
                        MessageBoxTexte[4, 1] =
                                "Con un cella-diametro più esatto" +Environment.NewLine + 
                                "che un pixel non è cella-" +Environment.NewLine + 
                                "immissione dati possibile!";
                        // Italian counterpart of [0, 2]: a headline followed by a two-line
                        // sentence with a quoted menu caption.
                        MessageBoxTexte[4, 2] =
                                "Memoria-mancanza !" +Environment.NewLine + 
                                "Color 3D LIFE diviene con la menu-punto" +Environment.NewLine + 
                                "'Generazione 0 entrata !' continuò";
                        MessageBoxTexte[4, 3] =
                                "Questa formazione-corso è completata" +Environment.NewLine + 
                                "dopo la prossima generazione.";
                        MessageBoxTexte[4, 4] =
                                "questa funzione non è disponibile" +Environment.NewLine + 
                                "nella prova-versione!";
                        MessageBoxTexte[4, 5] =
                                "La formazione-corso è rotta via a causa" +Environment.NewLine + 
                                "di una cella falsa che posiziona !" +Environment.NewLine + 
                                "Per favore scelga un più piccolo o" +Environment.NewLine + 
                                "un cella-diametro variabile.";
                        MessageBoxTexte[4, 6] = "l'archivio non poteva essere scritto correttamente";
                        MessageBoxTexte[4, 7] =
                                "almeno l'una colore-tavolozza valore era" +Environment.NewLine + 
                                "nulla o era disperso e non fu cambiato.";
                        MessageBoxTexte[4, 8] = "RECHNEN::RRString(): cattiva aritmetica-regola";
                        MessageBoxTexte[4, 9] =
                                "Dati-errore !" +Environment.NewLine + 
                                "Color 3D LIFE è continuata colmenu-punto ' Generazione 0 entrada'.";
                        MessageBoxTexte[4, 10] =
                                "l'archivio finalmente caricato con" +Environment.NewLine + 
                                "le aritmetica-regole non fu trovato." +Environment.NewLine + 
                                "Si userà le sostituto-regole!";
                        MessageBoxTexte[4, 11] = "una generazione nuova è pronta a guardando a!";
                        //0 Le formation cours actif
                        MessageBoxTexte[5, 0] = "Le formation cours actif";
                        // French row 5 uses spaced words instead of hyphenated compounds in
                        // several cells. The strings are stored exactly as typed, so all spacing
                        // and punctuation in a dialog come from these literals.
                        MessageBoxTexte[5, 1] =
                                "Avec un diamètre cellulaire plus exact" +Environment.NewLine + 
                                "qu'une image élémentaire est aucune" +Environment.NewLine + 
                                "entrée cellulaire possible!";
                        // French counterpart of [0, 2], with the same three-line shape built from
                        // two NewLine calls.
                        MessageBoxTexte[5, 2] =
                                "Mémoire manque !" +Environment.NewLine + 
                                "Color 3D LIFE devient avec le point de menu" +Environment.NewLine + 
                                "'Génération 0 entrée !' continué";
                        MessageBoxTexte[5, 3] =
                                "Ce création déroulement est complété" +Environment.NewLine + 
                                "après la prochaine génération.";
                        MessageBoxTexte[5, 4] =
                                "cette fonction n'est pas disponible" +Environment.NewLine + 
                                "dans l'épreuve version!";
                        MessageBoxTexte[5, 5] =
                                "Le formation cours est cassé fermé" +Environment.NewLine + 
                                "à cause d'un faux positionnement cellulaire !" +Environment.NewLine + 
                                "S'il vous plaît choisissez un plus petit" +Environment.NewLine + 
                                "ou un diamètre cellulaire variable.";
                        MessageBoxTexte[5, 6] = "le fichier ne pourrait pas être écrit correctement";
                        MessageBoxTexte[5, 7] =
                                "au moins une couleur-palette valeur était" +Environment.NewLine + 
                                "invalide ou manquait et n'a pas été changé.";
                        MessageBoxTexte[5, 8] = "RECHNEN::RRString(): mauvaise règle arithmétique";
                        MessageBoxTexte[5, 9] =
                                "Données erreur !" +Environment.NewLine + 
                                "Color 3D LIFE est continuée avec le" +Environment.NewLine + 
                                "point de menu 'Génération 0 entrée'.";
                        MessageBoxTexte[5, 10] =
                                "le fichier finalement chargé avec" +Environment.NewLine + 
                                "les règles arithmétiques n'a pas été trouvé." +Environment.NewLine + 
                                "Il sera utilisé les remplaçant règles!";
                        // This cell, [5, 11], is the last MessageBoxTexte assignment and the
                        // table's highest index pair. After it, all 72 slots of the table hold a
                        // string.
                        MessageBoxTexte[5, 11] = "une nouvelle génération est prête à regarder à!";

                        // MessageBoxTexte2 is filled row by row like the first table, without
                        // separating comments. A NewLine at the end of one part and another at the
                        // start of the next leave a blank line between the two sentences.
                        MessageBoxTexte2[0, 0] = "es steht nicht genügend Speicher zur Verfügung." +Environment.NewLine + 
                                Environment.NewLine + "Bitte schließen Sie einige Anwendungen";
                        // Column 1 covers both creating and writing the file, while
                        // MessageBoxTexte column 6 covers only writing. They are distinct slots,
                        // chosen separately by index.
                        MessageBoxTexte2[0, 1] = "die Datei konnte nicht erstellt" +Environment.NewLine + 
                                "oder beschrieben werden.";
                        // The rule name in single quotes is an identifier that is never
                        // translated, so the same quoted text appears in column 2 of all six rows.
                        MessageBoxTexte2[0, 2] = "mindestens eine Rechenregel war" +Environment.NewLine + 
                                "nicht korrekt oder fehlte und wurde" +Environment.NewLine + 
                                "durch 'Leben Neue' ersetzt bzw. ergänzt.";
                        // Column 3 differs from column 2 in outcome: the faulty rule was left out
                        // of the saved data instead of being replaced. The wording is all that
                        // separates the two slots.
                        MessageBoxTexte2[0, 3] = "mindestens eine Rechenregel war nicht" + Environment.NewLine + 
                                "korrekt und wurde nicht mit abgespeichert.";
                        MessageBoxTexte2[0, 4] = "frei";
                        // Column 5 names the sound output interface in parentheses, and that name
                        // stays the same in every row.
                        MessageBoxTexte2[0, 5] = "es ist keine gleichzeitige Ausgabe" + Environment.NewLine + 
                                "der Klangdateien (Direct Sound) möglich";
                        // Column 6 quotes a second rule identifier with a comma inside the quotes.
                        // The comma is part of the literal and is kept in every language.
                        MessageBoxTexte2[0, 6] = "die Anfangsrechenregel war nicht" + Environment.NewLine + 
                                "korrekt oder fehlte und wurde durch" + Environment.NewLine + 
                                "'Leben2,3 Neue3' ersetzt";
                        // Column 7 is the longest text of all: six lines with one blank line,
                        // listing two folders where the file may lie. The quoted folder name
                        // 'Rechnen' is kept untranslated, so every row shows the same folder name.
                        MessageBoxTexte2[0, 7] = "die für den Gestaltungsablauf erforderliche" + Environment.NewLine + 
                                "Rechenregeldatei wurde nicht gefunden !" + Environment.NewLine + 
                                Environment.NewLine + "Bitte stellen Sie sicher, dass diese im" + Environment.NewLine + 
                                "'Rechnen'-Ordner unterhalb der" + Environment.NewLine + 
                                "Programmdatei oder im Ordner" + Environment.NewLine + "der Gestaltungsdatei abgelegt ist.";
                        MessageBoxTexte2[0, 8] = "frei (unter WIN32 Text7 für WINCE)";
                        // Column 9 says when cell input is allowed, in two lines joined by one
                        // NewLine.
                        MessageBoxTexte2[0, 9] = "Eine Zelleneingabe ist nur bei einer" +Environment.NewLine + 
                                "Darstellung der 2D-Ebenen möglich!";
                        // Column 10 contains "> 1" as plain text. The 1 is part of the literal,
                        // not a value formatted at run time.
                        MessageBoxTexte2[0, 10] = "die aktuell berechnete Generation bei einer Schrittweite > 1";
                        // Column 11 ends the German row's twelve assignments in this table.
                        MessageBoxTexte2[0, 11] = "Es steht leider kein Umgebungslichtsensor zur Verfügung.";
                        // English row 1 of the second table starts here. Its slots line up with
                        // the German ones, so [1, 7] is the English form of [0, 7].
                        MessageBoxTexte2[1, 0] = "it is not sufficiently memory available." +Environment.NewLine + 
                                Environment.NewLine + "Please close some applications.";
                        MessageBoxTexte2[1, 1] = "the file can not be created nor written.";
                        // The German [0, 1] breaks into two lines, but this English text stays on
                        // one. Line breaks are chosen per language.
                        MessageBoxTexte2[1, 2] = "at least one arithmetic-rule was not" +Environment.NewLine + 
                                "correctly or was missing and became through" +Environment.NewLine + 
                                "'Leben Neue' replaced as well as supplemented.";
                        MessageBoxTexte2[1, 3] = "at least one arithmetic-rule was not" +Environment.NewLine + 
                                "correctly and didn't become saved with.";
                        MessageBoxTexte2[1, 4] = "free";
                        MessageBoxTexte2[1, 5] = "a simultaneous output of the sound-" +Environment.NewLine + 
                                "files (Direct Sound) is not possible.";
                        // Three lines, with the quoted rule identifier kept exactly as in [0, 6],
                        // comma included.
                        MessageBoxTexte2[1, 6] = "the initial arithmetic-rule was not" +Environment.NewLine + 
                                "correct or was missing and became" +Environment.NewLine + 
                                "replaced with 'Leben2,3 Neue3'.";
                        MessageBoxTexte2[1, 7] = "the arithmetic-rule-file, necessary" +Environment.NewLine + 
                                "for the formation-course, was not found !" + Environment.NewLine + 
                                Environment.NewLine + "Please make sure that these is saved in the" + Environment.NewLine + 
                                "directory 'Rechnen' below the program-file.";
                        MessageBoxTexte2[1, 8] = "free";
                        MessageBoxTexte2[1, 9] = "A cell-input is possible only with a" +Environment.NewLine + 
                                "representation of the 2D-Planes!";
                        // Stays on a single line, like the German [0, 10], so it takes no break
                        // points.
                        MessageBoxTexte2[1, 10] = "the currently calculated generation with an incremental width > 1";
                        MessageBoxTexte2[1, 11] = "There is unfortunately no ambient light sensor.";
                        // Spanish row 2 of the second table. Like the English row, it puts the
                        // blank line between the two sentences with back-to-back NewLine calls.
                        MessageBoxTexte2[2, 0] = "no es suficientemente la memoria disponible." +Environment.NewLine + 
                                Environment.NewLine + "Agrade algunas aplicaciones cerca.";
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
                        MessageBoxTexte2[2, 7] = "¡el aritmética-regla-archivo, necesario" +Environment.NewLine + 
                                "para el formación-curso, no se encontró!" + Environment.NewLine + 
                                "Por favor asegúrese que éstos se salvan en el directorio" + Environment.NewLine + 
                                "'Rechnen' debajo del programa-archivo.";
                        MessageBoxTexte2[2, 8] = "free";
                        // This cell starts with an inverted exclamation mark and ends with "!";
                        // both are plain characters in the literal.
                        MessageBoxTexte2[2, 9] = "¡Un célula-entrada sólo es posible con" +Environment.NewLine + 
                                "una representación de los 2D-Planos!";
                        MessageBoxTexte2[2, 10] = "la generación actualmente calculada con una anchura incremental > 1";
                        MessageBoxTexte2[2, 11] = "Desafortunadamente no hay sensor de luz ambiental.";
                        // Portuguese row 3 follows the same slot order, so a message index chosen
                        // for one language gives the matching text here.
                        MessageBoxTexte2[3, 0] = "Não é suficientemente memória disponível." +Environment.NewLine + 
                                Environment.NewLine + "Por favor íntimo algumas aplicações.";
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
                        // The blank line here is built across the literal's parts: one NewLine
                        // ends the first sentence and the next starts the request line.
                        MessageBoxTexte2[3, 7] = "o aritmética-regra-arquivo, necessário" +Environment.NewLine + 
                                "para o formação-curso, não foi achado !" + Environment.NewLine + 
                                Environment.NewLine + "Por favor tenha certeza que estes são salvados no diretório" + 
                                Environment.NewLine + "'Rechnen' debaixo do programa-arquivo.";
                        MessageBoxTexte2[3, 8] = "free";
                        // Two lines joined by one NewLine, matching the two-line shape of [0, 9].
                        MessageBoxTexte2[3, 9] = "Uma cela-introduzir só é possível com" +Environment.NewLine + 
                                "uma representação dos 2D-Planos!";
                        MessageBoxTexte2[3, 10] = "a geração atualmente calculada com uma largura com incremento > 1";
                        MessageBoxTexte2[3, 11] = "Infelizmente não há sensor de luz ambiente.";
                        // Italian row 4 of the second table, built like the rows above, with a
                        // blank line between the two sentences.
                        MessageBoxTexte2[4, 0] = "Sufficientemente non è memoria disponibile." +Environment.NewLine + 
                                Environment.NewLine + "Accomodi alcuni delle applicaziones.";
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
                        MessageBoxTexte2[4, 7] = "l'aritmetica-regola-archivio, necessario" +Environment.NewLine + 
                                "per la formazione-corso, non fu trovato!" + Environment.NewLine + 
                                Environment.NewLine + "Per favore si assicura che questi sono salvati" + Environment.NewLine + 
                                "nell'elenco 'Rechnen' sotto la programma-archivio.";
                        MessageBoxTexte2[4, 8] = "free";
                        // The "2D" prefix is kept as written in every row, and only the noun after
                        // it is translated.
                        MessageBoxTexte2[4, 9] = "Una cella-digitare è solamente possibile con" + Environment.NewLine + 
                                "una rappresentazione dei 2D-Pianure!";
                        // "> 1" stays as typed. Numbers and symbols in these literals are never
                        // formatted or localized at run time.
                        MessageBoxTexte2[4, 10] = "la generazione attualmente calcolata con un'ampiezza della passo > 1";
                        MessageBoxTexte2[4, 11] = "Sfortunatamente non c'è sensore di luce ambientale.";
                        // French row 5 is the last row. Once it is filled, every cell of all three
                        // tables has been assigned.
                        MessageBoxTexte2[5, 0] = "Ce n'est pas mémoire disponible suffisamment." +Environment.NewLine + 
                                Environment.NewLine + "S'il vous plaît proche quelques applications.";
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
                        MessageBoxTexte2[5, 6] = "la règle arithmétique initiale n'était" +Environment.NewLine + 
                                "pas correcte ou manquait et a été" + Environment.NewLine + 
                                "remplacé avec 'Leben2,3 Neue3'.";
                        MessageBoxTexte2[5, 7] = "le règle fichier arithmétique, nécessaire" + Environment.NewLine + 
                                "pour le formation cours, n'a pas été trouvé !" +Environment.NewLine + 
                                Environment.NewLine + "S'il vous plaît assurez-vous que ceux-ci sont sauvés dans le" + 
                                Environment.NewLine + "répertoire 'Rechnen' en dessous le programme fichier.";
                        MessageBoxTexte2[5, 8] = "free";
                        // Two lines joined by one NewLine, the French counterpart of [0, 9].
                        MessageBoxTexte2[5, 9] = "Une entrée cellulaire est possible avec une" +Environment.NewLine + 
                                "représentation des 2D-Plains seulement!";
                        MessageBoxTexte2[5, 10] = "l'actuellement génération calculée avec une largeur incrémentielle > 1";
                        // Final assignment of the constructor. [5, 11] is the highest valid index
                        // pair of MessageBoxTexte2; after it both message tables hold 72 strings
                        // each and ProjektTexte holds 36.
                        MessageBoxTexte2[5, 11] = "Il n'y a malheureusement pas de capteur de lumière ambiante.";
                }

        }
        ///////////////////////////////////////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////////////

}
