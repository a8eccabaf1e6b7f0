/*
 * Holds every fixed interface text of the host in six languages, in two-dimensional string tables
 * whose first index picks the language and whose second picks the text. The constructor fills both
 * tables once, so readers only index them with the current language number: row 0 is German, 1
 * English, 2 Spanish, 3 Portuguese, 4 Italian and 5 French. The class sits in an inheritance
 * chain. It extends the menu text class and is extended by the global state class, so the texts
 * are reached as plain fields of the shared globals object.
 */
using System;

namespace TheaterPrj
{
    /// <summary>
    /// Text container with no behaviour beyond its constructor. The tables are public, writable
    /// fields, so any code holding the object can replace single entries at run time.
    /// </summary>
    [CLSCompliant(true)]
    public class THEATER_TEXTE:THEATER_MENUE_TEXTE
    {
        /// <summary>
        /// Window and status texts, indexed [language, text], with 5 texts per language: 0 title, 1
        /// information text, 2 ready message, 3 heading for the menu explanations and 4 title with
        /// the test-version mark. A first index of 6 or more, or a second index of 5 or more,
        /// throws IndexOutOfRangeException.
        /// </summary>
        public string[,] BasisTexte = new string[6, 5];

        /// <summary>
        /// Message box texts, indexed [language, message], with 9 messages per language. A message
        /// keeps the same column in every row, so a column left unset in one row stays null for
        /// that language only.
        /// </summary>
        public string[,] MessageBoxTexte = new string[6,9];

        /// <summary>
        /// The field initializers have already created the arrays before any base constructor runs,
        /// but their elements stay null until this body assigns them. A base-class constructor that
        /// read the tables would therefore still find nulls.
        /// </summary>
        public THEATER_TEXTE()
        {
          
            // German row. The same five columns follow for each language in turn, so the English
            // title is BasisTexte[1,0].
            BasisTexte[0,0] = "almezo Universum des Lebens Theater";

            // Two Environment.NewLine values leave one blank line between the two sentences, using
            // the platform's line ending rather than a bare line feed.
            BasisTexte[0,1] = "MDI-Formenverwaltung für almezo Programme unter .Net !"+
                Environment.NewLine+ Environment.NewLine  +
                "Bitte besuchen Sie unseren Download-Shop und unsere Seite für Entwickler auf www.vendor.example";

            BasisTexte[0,2] = "almezo Universum des Lebens Theater bereit...";

            // Heading text for the explanations of the menu selection, one per language in column
            // 3.
            BasisTexte[0,3] = "Erläuterungen zur Menü-Auswahl";

            // Column 4 repeats the title of column 0 with a test-version mark, as the counterpart
            // used where the trial notice applies.
            BasisTexte[0,4] = "almezo Universum des Lebens Theater (Testversion)";

            // English row. With User_Language at its default of 1 in the globals class, this row
            // supplies the texts shown first.
            BasisTexte[1,0] = "almezo Universe of LIFE Theater";

            BasisTexte[1,1] = "MDI-Forms Management for almezo Programs under .Net !"+
                Environment.NewLine + Environment.NewLine + 
                "Please visit our Download-Shop and our side for developers on www.vendor.example";

            BasisTexte[1,2] = "almezo Universe of LIFE Theater ready...";

            BasisTexte[1,3] = "Explanations to the menu selection";

            BasisTexte[1,4] = "almezo Universe of LIFE Theater (Test version)";

            BasisTexte[2,0] = "almezo Universo de VIDA Teatro";

            BasisTexte[2,1] = "¡ MDI-Formas Dirección para los Programas de almezo bajo .Net !" + 
                Environment.NewLine + Environment.NewLine + 
                "Por favor visite nuestro Descargar-tienda y nuestro lado para diseñadores en www.vendor.example";

            BasisTexte[2,2] = "almezo Universo de VIDA Teatro dispuesto...";

            BasisTexte[2,3] = "Explicaciones al menú-selección";

            BasisTexte[2,4] = "almezo Universo de VIDA Teatro (Prueba versión)";

            BasisTexte[3,0] = "almezo Universo de VIDA Teatro";

            BasisTexte[3, 1] = "MDI-Foms Administração para Programas de almezo debaixo de .Net !" +
                Environment.NewLine + Environment.NewLine + 
                "Por favor visita nosso Baixar-loja e nosso lado para fomentador em www.vendor.example";

            BasisTexte[3,2] = "almezo Universo de VIDA Teatro disposto...";

            BasisTexte[3,3] = "Explicações para a cardápio-seleção";

            BasisTexte[3, 4] = "almezo Universo de VIDA Teatro (Prueba versión)";

            BasisTexte[4,0] = "almezo Universo della Vita Teatro";

            BasisTexte[4, 1] = "MDI-Forme Gestione per almezo attento Programmi sotto .Net !" + 
                Environment.NewLine + Environment.NewLine + 
                "Per favore visiti nostro Scarica-negozio e nostro lato per sviluppatore su www.vendor.example";

            BasisTexte[4,2] = "almezo Universo della Vita Teatro disposto...";

            BasisTexte[4,3] = "Spiegazioni alla menu-selezione";

            BasisTexte[4, 4] = "almezo Universo della Vita Teatro (Prova versione)";

            BasisTexte[5,0] = "almezo Univers de VIE Théâtre";

            BasisTexte[5, 1] = "MDI-Formes Gestion pour almezo Programme sous .Net !" + 
                Environment.NewLine + Environment.NewLine + 
                "S'il vous plaît visite notre Téléchargez le magasin et notre côté pour développeurs sur www.vendor.example";

            BasisTexte[5,2] = "almezo Univers de VIE Théâtre prêt...";

            BasisTexte[5,3] = "Explications au choix de menu";

            BasisTexte[5, 4] = "almezo Univers de VIE Théâtre (Version de test)";

            //==========================================================================================

            MessageBoxTexte[0,0] = "Auf Bestätigung mit der OK-Taste"+
            "\nwerden alle Programmformen geschlossen."+
            "\n\nWenn dieser Aufbau als Konfiguration abspeichert"+
            "\nwerden soll, können Sie diesen Vorgang"+
            "\njetzt mit der Cancel-Taste abbrechen.";

            // Column 1 reports that the initialization data file could not be opened or created
            // and that substitute values take over. Column 2 covers a failed read with the same
            // fallback, and column 3 covers a failed write, which has none.
            MessageBoxTexte[0,1] = "Fehler beim Öffnen oder Erzeugen der Datei"+
            "\nfür die Initialisierungsdaten des Programms."+
            "\nEs werden die Ersatzdaten verwendet.";

            MessageBoxTexte[0,2] = "Fehler beim Lesen der Initialisierungsdaten."+
            "\nEs werden die Ersatzdaten verwendet.";

            MessageBoxTexte[0,3] = "Fehler beim Schreiben der Initialisierungsdaten.";

            MessageBoxTexte[0,4] = "Falscher oder fehlender Aktivierungsschlüssel !";

            // The text starts with a space and has no subject, so it reads as a sentence only
            // after a number is placed in front of it, such as a count of exceptions. It also
            // points to the exception log file in the program folder.
            MessageBoxTexte[0,5] = " Ausnahmen wurden zusätzlich im Ablauf des Programms gezählt !"+
            "\n\nBitte beachten Sie auch die Datei mit dem Ausnahmeprotokoll im Programmverzeichnis.";

            // Column 6 rejects a chosen folder that does not lie below the program folder. Column
            // 7 describes the folder that holds the current configuration.
            MessageBoxTexte[0,6] = "unkorrekte Auswahl des Dateiordners!"+
            "\n\nDer Dateiordner muss unterhalb des Programmordners liegen.";

            MessageBoxTexte[0,7] = "Der Dateiordner mit der aktuellen Theater-Konfiguration.";

            // Column 8 holds the same word in every language, so it reads the same whatever
            // language is selected.
            MessageBoxTexte[0, 8] = "frei";            

            //==========================================================================================

            MessageBoxTexte[1,0] = "On confirmation with the OK-button" +
            "\nall program-forms will be closed."+
            "\n\nIf this setup should be saved as configuration, you"+
            "\ncan now break off this process with the Cancel-Button.";

            // As in the German row, line breaks inside message texts use the escape \n rather than
            // Environment.NewLine. A doubled \n leaves a blank line between paragraphs.
            MessageBoxTexte[1,1] = "Error when opening or generating the file"+
            "\nfor the initialization-data of the program."+
            "\nIt will be used the substitute-data."; 

            MessageBoxTexte[1,2] = "Error with the reading of the initialization-data."+
            "\nIt will be used the substitute-data.";

            MessageBoxTexte[1,3] = "Error with the writing of the initialization-data.";

            // Column 4 of each row is the activation-key error. It is a single line with no
            // breaks.
            MessageBoxTexte[1,4] = "Wrong or lacking activation-key !"; 

            MessageBoxTexte[1,5] = " exceptions were counted additionally in the course of the program !"+
            "\n\nPlease heed also the file with the exception-protocol in the program directory.";

            MessageBoxTexte[1,6] = "wrong selection of the file-directory!"+
            "\n\nThe file-directory must lie below the program-directory.";

            MessageBoxTexte[1,7] = "The file-directory with the current theater-configuration.";

            MessageBoxTexte[1, 8] = "frei";            

            //==========================================================================================

            MessageBoxTexte[2,0] = "En la confirmación con el OK-botón"+
            "\ntodos los programa-formas se cerrarán."+
            "\n\nSi este arreglo debe memorizare como la"+
            "\nconfiguración, usted puede romper este"+
            "\nproceso ahora con el Cancelación-botón.";

            MessageBoxTexte[2,1] = "El error cuando abriendo o generando del archivo"+
            "\npara los inicialización-datos del programa."+
            "\nSe usará los suplente-datos."; 

            MessageBoxTexte[2,2] = "El error con la lectura de los inicialización-datos."+
            " Se usará los suplente-datos.";

            MessageBoxTexte[2,3] = "El error con la escritura de los inicialización-datos.";

            MessageBoxTexte[2,4] = "¡ Malo o carente activación-llaves !"; 

            MessageBoxTexte[2,5] = " contaban Excepciones adicionalmente en el curso del programa !"+
            "\n\nPor favor también considere el archivo con el excepción-protocolo en el directorio del programa.";

            MessageBoxTexte[2,6] = "la selección mala del archivo-directorio!"+
            "\n\nEl archivo-directorio debe quedar debajo del programa-directorio.";

            MessageBoxTexte[2,7] = "El archivo-directorio con la teatro-configuración actual.";

            MessageBoxTexte[2, 8] = "frei";            

            //==========================================================================================

            MessageBoxTexte[3,0] = "Em confirmação com o OK-botão serão" +
            "\nfechados todos os programa-formas."+
            "\n\nSe esta organização deveria ser armazenare como configuração,"+
            "\nvocê pode romper este processo agora com o Cancelar-botão.";

            MessageBoxTexte[3,1] = "Erro quando abrindo ou gerando do arquivo"+
            "\npara os inicialização-dados do programa."+
            "\nSerá usado os substituir-dados."; 

            MessageBoxTexte[3,2] = "Erro com a leitura dos inicialização-dados."+
            "\nSerá usado os substituir-dados.";

            MessageBoxTexte[3,3] = "Erro com a escritura dos inicialização-dados.";

            MessageBoxTexte[3,4] = "Ativação-chave errado o necessitado !"; 

            MessageBoxTexte[3,5] = " contadas exceções adicionalmente no curso do programa !"+
            "\n\nPor favor também atenda a o arquivo com o exceção-protocolo no diretório de programa.";

            MessageBoxTexte[3,6] = "seleção ruim do arquivo-diretório!"+
            "\n\nO arquivo-diretório tem que mentir debaixo do programa-diretório.";

            MessageBoxTexte[3,7] = "O arquivo-diretório com a teatro-configuração atual.";

            MessageBoxTexte[3, 8] = "frei";            

            //==========================================================================================

            MessageBoxTexte[4,0] = "Su conferma con l'OK-bottone"+
            "\ntutte le programma-forme saranno chiuse."+
            "\n\nSe questa sistemazione dovesse essere memorizzare"+
            "\ncome configurazione, Lei ora può rompere via"+
            "\nquesto processo con l'Annullare-bottone.";

            MessageBoxTexte[4,1] = "Errore quando aprendo o generando dell'archivio"+
            "\nper gli inizializzazione-dati del programma."+
            "\nSi userà i sostituto-dati.";

            MessageBoxTexte[4,2] = "Errore con la lettura degli inizializzazione-dati."+
            "\nSi userà i sostituto-dati.";

            MessageBoxTexte[4,3] = "Errore con la scrittura degli inizializzazione-dati.";

            MessageBoxTexte[4,4] = "Sbagliato o mancando attivazione-chiave !";

            MessageBoxTexte[4,5] = " eccezioni furono contate inoltre nel corso del programma !"+
            "\n\nPer favore osservi anche il file col verbale di eccezione nell'elenco di programma.";

            MessageBoxTexte[4,6] = "cattiva selezione dell'archivio-elenco!"+
            "\n\nL'archivio-elenco deve giacere sotto il programma-elenco.";

            MessageBoxTexte[4,7] = "L'archivio-elenco con la teatro-configurazione attuale.";

            MessageBoxTexte[4, 8] = "frei";            

            //==========================================================================================

            MessageBoxTexte[5,0] = "Sur la confirmation avec le bouton OK"+
            "\nest fermé toutes les formes de programme."+
            "\n\nSi ce coup monté devrait être sauvegarde comme"+
            "\nconfiguration, vous pouvez casser maintenant"+
            "\nfermé ce processus avec l'Annulez-bouton.";

            // Index 5 is the last row that both array declarations allow, so French has the
            // highest language number.
            MessageBoxTexte[5,1] = "L'erreur quand ouvrir ou produire le fichier pour"+
            "\nl'initialisation données du programme."+
            "\nIl sera utilisé le remplaçant données."; 

            MessageBoxTexte[5,2] = "Erreur avec la lecture de l'initialisation fichier."+
            "\nIl sera utilisé le remplaçant données.";

            MessageBoxTexte[5,3] = "Erreur avec l'écriture de l'initialisation données.";

            MessageBoxTexte[5,4] = "Lésez ou manquer d'activation clé !"; 

            MessageBoxTexte[5,5] = " exceptions ont été comptées au cours du programme en outre !"+
            "\n\nS'il vous plaît faites attention à aussi le fichier avec l'exception protocole dans le répertoire du programme.";

            MessageBoxTexte[5,6] = "mauvaise sélection du fichier répertoire!"+
            "\n\nLe fichier répertoire doit se trouver au-dessous le programme répertoire.";

            MessageBoxTexte[5,7] = "Le fichier répertoire avec la configuration de théâtre actuel.";

            // Last assignment of the constructor. After it, every element of both tables holds a
            // non-null string.
            MessageBoxTexte[5, 8] = "frei";            
        }
    }
}
