using System;

namespace CL3D
{
    /// <summary>
    /// Menütexte von Color 3D LIFE in verschiedenen Sprachen
    /// </summary>
    [CLSCompliant(true)]
    public class CLIFE3D_MENUE_TEXTE
    {
        // [Sprache, Menüpunkt, 0 = Beschriftung / 1 = Hilfezeile der Statusbar], Zeilenfolge wie in
        // CLIFE3D_TEXTE: Deutsch, Englisch, Spanisch, Portugiesisch, Italienisch, Französisch.
        // Die Positionen sind fest: [0] Start/Pause (Pause_Methode setzt dort das Häkchen, EINGABE
        // ruft ihn als Programmstart auf), [4] 'Generation 0 eingeben' (CLIFE3D, EINGABE).

        public static string[,,] ProgrammMenueTexte = new string[6, 5, 2]
        {
            { { "&Start / Pause", "Startet die Berechnung aus der Eingabe heraus, sonst Pause an oder aus" },
              { "&Rechenregel merken", "Legt die aktuelle Rechenregel in 'Rechnen\\Gefunden' ab" },
              { "-", "" },
              { "&aktuelle Generation eingeben", "Zellen in der angezeigten Ebene der aktuellen Generation setzen oder löschen" },
              { "&Generation 0 eingeben", "Eine neue Anfangsgeneration mit der Maus eingeben" } },
            { { "&Start / Pause", "Starts the calculation from the input, otherwise pause on or off" },
              { "&Remember rule", "Stores the current arithmetic rule in 'Rechnen\\Gefunden'" },
              { "-", "" },
              { "&Current generation input", "Set or delete cells in the shown plane of the current generation" },
              { "&Generation 0 input", "Input a new initial generation with the mouse" } },
            { { "&Inicio / Pausa", "Inicia el cálculo desde la entrada, si no pausa sí o no" },
              { "&Recordar regla", "Guarda la regla actual en 'Rechnen\\Gefunden'" },
              { "-", "" },
              { "Entrada de la generación &actual", "Poner o borrar células en el plano mostrado de la generación actual" },
              { "&Generación 0 entrada", "Entrar una nueva generación inicial con el ratón" } },
            { { "&Iniciar / Pausa", "Inicia o cálculo a partir da entrada, senão pausa sim ou não" },
              { "&Memorizar regra", "Guarda a regra atual em 'Rechnen\\Gefunden'" },
              { "-", "" },
              { "Introduzir geração &atual", "Pôr ou apagar células no plano mostrado da geração atual" },
              { "&Geração 0 introduzir", "Introduzir uma nova geração inicial com o rato" } },
            { { "&Avvio / Pausa", "Avvia il calcolo dall'entrata, altrimenti pausa sì o no" },
              { "&Memorizzare regola", "Salva la regola attuale in 'Rechnen\\Gefunden'" },
              { "-", "" },
              { "Entrata generazione &attuale", "Mettere o cancellare cellule nel piano mostrato della generazione attuale" },
              { "&Generazione 0 entrata", "Entrare una nuova generazione iniziale con il mouse" } },
            { { "&Démarrer / Pause", "Démarre le calcul depuis l'entrée, sinon pause oui ou non" },
              { "&Retenir la règle", "Enregistre la règle actuelle dans 'Rechnen\\Gefunden'" },
              { "-", "" },
              { "Entrée génération &actuelle", "Poser ou effacer des cellules dans le plan montré de la génération actuelle" },
              { "&Génération 0 entrée", "Entrer une nouvelle génération initiale avec la souris" } }
        };
    }
}
