/*
 * Fills two static string tables with help texts and message box texts in six languages. The first
 * index selects the language row, in the order German, English, Spanish, Portuguese, Italian,
 * French, as the header comment and the texts show. The second index selects a fixed text slot
 * that has the same meaning in every row. Because the tables are static but are filled in the
 * instance constructor, they hold only nulls until the first instance is built. Every later
 * instance writes the same values again. Derived classes such as BASIS_GLOBALS run this
 * constructor before their own.
 */
using System;
using System.Windows.Forms;

namespace zenraTra
{
    /// <summary>
    /// Meldungs-, Hilfe- und MenueTexte in verschiedenen Sprachen
    /// </summary>
    [CLSCompliant(true)]
    public class BASIS_TEXTE : BASIS_MENUE_TEXTE
    {
        /// <summary>
        /// Slots per language: 0 program title, 1 multi-line about text, 2 ready text, 3 caption
        /// for the menu explanations; a new language needs a larger first dimension and all four
        /// slots set, otherwise lookups return null.
        /// </summary>
        public static string[,] BasisTexte = new string[6, 4];          // Hilfe

        /// <summary>
        /// Slots per language: 0 background bitmap could not be created, 1 init data file could not
        /// be opened or created, 2 reading init data failed, 3 writing init data failed, 4
        /// activation key wrong or absent, 5 exception count remark; the first dimension must stay
        /// equal to that of BasisTexte, so that one language index fits both tables.
        /// </summary>
        public static string[,] MessageBoxTexte = new string[6, 6];     // MessageBox-Meldungen

        /// <summary>
        /// Meldungs-, Hilfe- und MenueTexte in verschiedenen Sprachen
        /// </summary>
        public BASIS_TEXTE()
        {
            //Hilfe							BPrj_DE											BPrj_EN																BPrj_ES																		BPrj_PT																		 BPrj_IT																	 BPrj_FR
            BasisTexte[0, 0] = "Basisprogramm";
            // The about text breaks its lines with Environment.NewLine, which is the platform line
            // break, while the message box texts below use a plain "\n".
            BasisTexte[0, 1] = ".Net-Basisprojekt 2.0" + Environment.NewLine +
                    "Workspace als Basis für weitere Projekte" + Environment.NewLine + Environment.NewLine +
                    "(c) 2012 Musterfirma, Dipl.-Ing. M. Muster" + Environment.NewLine + Environment.NewLine +
                    "Bitte besuchen Sie unsere Seite für Entwickler";
            BasisTexte[0, 2] = "Basisprogramm bereit...";
            BasisTexte[0, 3] = "Erläuterungen zur Menü-Auswahl";

            // Row 1, English; every row fills the same four slots in the same order as the German
            // row.
            BasisTexte[1, 0] = "Basis-Program";
            BasisTexte[1, 1] = ".Net Basisprojekt 2.0" + Environment.NewLine +
                    "Workspace as basis of further projects" + Environment.NewLine + Environment.NewLine +
                    "(c) 2012 Musterfirma, Dipl.-Ing. M. Muster" + Environment.NewLine + Environment.NewLine +
                    "Please visit our side for developers";
            BasisTexte[1, 2] = "Basis program ready...";
            BasisTexte[1, 3] = "Explanations to the menu-selection";

            // Row 2, Spanish; the title keeps a trailing space, which becomes part of the string.
            BasisTexte[2, 0] = "Programa de la base ";
            BasisTexte[2, 1] = ".Net Basisprojekt 2.0" + Environment.NewLine +
                    "Workspace como la base de proyectos extensos" + Environment.NewLine + Environment.NewLine +
                    "(c) 2012 Musterfirma, Dipl.-Ing. M. Muster" + Environment.NewLine + Environment.NewLine +
                    "Por favor visite nuestro lado para diseñadores";
            BasisTexte[2, 2] = "Programa de la base dispuesto...";
            BasisTexte[2, 3] = "Explicaciones al menú-selección";

            // Row 3, Portuguese.
            BasisTexte[3, 0] = "Programa de base";
            BasisTexte[3, 1] = ".Net Basisprojekt 2.0" + Environment.NewLine +
                    "Workspace como base de projetos adicionais" + Environment.NewLine + Environment.NewLine +
                    "(c) 2012 Musterfirma, Dipl.-Ing. M. Muster" + Environment.NewLine + Environment.NewLine +
                    "Por favor visita nosso lado para fomentador";
            BasisTexte[3, 2] = "Programa de base disposto...";
            BasisTexte[3, 3] = "Explicações para a cardápio-seleção";

            // Row 4, Italian.
            BasisTexte[4, 0] = "Programma di base";
            BasisTexte[4, 1] = ".Net Basisprojekt 2.0" + Environment.NewLine +
                    "Workspace come base di favorisca progetti" + Environment.NewLine + Environment.NewLine +
                    "(c) 2012 Musterfirma, Dipl.-Ing. M. Muster" + Environment.NewLine + Environment.NewLine +
                    "Per favore visiti il nostro lato per sviluppatore";
            BasisTexte[4, 2] = "Programma di base disposto...";
            BasisTexte[4, 3] = "Spiegazioni alla menu-selezione";

            // Row 5, French, the last row, which matches the size 6 of the first dimension.
            BasisTexte[5, 0] = "Programme de base";
            BasisTexte[5, 1] = ".Net Basisprojekt 2.0" + Environment.NewLine +
                    "Workspace comme base de projets supplémentaires" + Environment.NewLine + Environment.NewLine +
                    "(c) 2012 Musterfirma, Dipl.-Ing. M. Muster" + Environment.NewLine + Environment.NewLine +
                    "S'il vous plaît visite notre côté pour développeurs";
            BasisTexte[5, 2] = "Programme de base prêt...";
            BasisTexte[5, 3] = "Explications au choix de menu";


            //MessageBox-Texte
            MessageBoxTexte[0, 0] = "Die Hintergrundbitmap konnte nicht erzeugt werden !\nWahrscheinlicher Grund: Speichermangel.\nBitte schließen Sie einige Anwendungen.";
            // Slots 1 and 2 both say that substitute data will be used, so they describe failures
            // after which the program goes on running; slot 3 for writing carries no such remark.
            MessageBoxTexte[0, 1] = "Fehler beim Öffnen oder Erzeugen der Datei\nfür die Initialisierungsdaten des Programms.\nEs werden die Ersatzdaten verwendet.";
            MessageBoxTexte[0, 2] = "Fehler beim Lesen der Initialisierungsdaten.\nEs werden die Ersatzdaten verwendet.";
            MessageBoxTexte[0, 3] = "Fehler beim Schreiben der Initialisierungsdaten.";
            MessageBoxTexte[0, 4] = "Falscher oder fehlender Aktivierungsschlüssel !";
            // Slot 5 starts with a space and no number, so the sentence only reads complete with a
            // count placed in front, for example 3 followed by this text gives "3 Ausnahmen wurden
            // …".
            MessageBoxTexte[0, 5] = " Ausnahmen wurden zusätzlich im Ablauf des Programms gezählt !\n\nBitte beachten Sie auch die Datei mit dem Ausnahmeprotokoll im Programmverzeichnis.";

            // English message row, same six slots as the German row; "\n" splits each text into
            // separate lines of the message.
            MessageBoxTexte[1, 0] = "The background-bitmap could not be generated !\nLikely reason: memory-lack.\nPlease close some applications.";
            MessageBoxTexte[1, 1] = "Error when opening or generating the file\nfor the initialization-data of the program.\nIt will be used the substitute-data.";
            MessageBoxTexte[1, 2] = "Error with the reading of the initialization-data.\nIt will be used the substitute-data.";
            MessageBoxTexte[1, 3] = "Error with the writing of the initialization-data.";
            MessageBoxTexte[1, 4] = "Wrong or lacking activation-key !";
            MessageBoxTexte[1, 5] = " exceptions were counted additionally in the course of the program !\n\nPlease heed also the file with the exception-protocol in the program directory.";

            // Spanish message row.
            MessageBoxTexte[2, 0] = "El fondo-bitmap no podría generarse !\nLa razón Probable: memoria-falte.\nAgrade algunas aplicaciones cerca.";
            MessageBoxTexte[2, 1] = "El error cuando abriendo o generando del archivo\npara los inicialización-datos del programa.\nSe usará los suplente-datos.";
            MessageBoxTexte[2, 2] = "El error con la lectura de los inicialización-datos. Se usará los suplente-datos.";
            MessageBoxTexte[2, 3] = "El error con la escritura de los inicialización-datos.";
            MessageBoxTexte[2, 4] = "¡ Malo o carente activación-llaves !";
            // Like slot 5 in every row, this begins with a space, so a count can be placed
            // directly before it.
            MessageBoxTexte[2, 5] = " contaban Excepciones adicionalmente en el curso del programa !\n\nPor favor también considere el archivo con el excepción-protocolo en el directorio del programa.";

            // Portuguese message row.
            MessageBoxTexte[3, 0] = "O fundo-bitmap não pôde ser gerado !\nRazão Provável: memória-falta.\nPor favor íntimo algumas aplicações.";
            MessageBoxTexte[3, 1] = "Erro quando abrindo ou gerando do arquivo\npara os inicialização-dados do programa.\nSerá usado os substituir-dados.";
            MessageBoxTexte[3, 2] = "Erro com a leitura dos inicialização-dados.\nSerá usado os substituir-dados.";
            MessageBoxTexte[3, 3] = "Erro com a escritura dos inicialização-dados.";
            MessageBoxTexte[3, 4] = "Ativação-chave errado o necessitado !";
            MessageBoxTexte[3, 5] = " contadas exceções adicionalmente no curso do programa !\n\nPor favor também atenda a o arquivo com o exceção-protocolo no diretório de programa.";

            // Italian message row.
            MessageBoxTexte[4, 0] = "Lo sfondo-bitmap non poteva essere generato !\nRagione Probabile: memoria-mancanza.\nAccomodi vicino delle applicaziones.";
            MessageBoxTexte[4, 1] = "Errore quando aprendo o generando dell'archivio\nper gli inizializzazione-dati del programma.\nSi userà i sostituto-dati.";
            MessageBoxTexte[4, 2] = "Errore con la lettura degli inizializzazione-dati.\nSi userà i sostituto-dati.";
            MessageBoxTexte[4, 3] = "Errore con la scrittura degli inizializzazione-dati.";
            MessageBoxTexte[4, 4] = "Sbagliato o mancando attivazione-chiave !";
            MessageBoxTexte[4, 5] = " eccezioni furono contate inoltre nel corso del programma !\n\nPer favore osservi anche il file col verbale di eccezione nell'elenco di programma.";

            // French message row, the last one; all 36 cells of MessageBoxTexte are set once this
            // row is done.
            MessageBoxTexte[5, 0] = "Les origine-bitmap ne pourraient pas être produits !\nRaison Possible: mémoire manque.\nS'il vous plaît proche quelques applications.";
            MessageBoxTexte[5, 1] = "L'erreur quand ouvrir ou produire le fichier pour\nl'initialisation données du programme.\nIl sera utilisé le remplaçant données.";
            MessageBoxTexte[5, 2] = "Erreur avec la lecture de l'initialisation fichier.\nIl sera utilisé le remplaçant données.";
            MessageBoxTexte[5, 3] = "Erreur avec l'écriture de l'initialisation données.";
            MessageBoxTexte[5, 4] = "Lésez ou manquer d'activation clé !";
            // Slot 5 for French, which completes the last row of the message table.
            MessageBoxTexte[5, 5] = " exceptions ont été comptées au cours du programme en outre !\n\nS'il vous plaît faites attention à aussi le fichier avec l'exception protocole dans le répertoire du programme.";
        }
    }
}
