/*
 * Stand-in für das Klanggerät (Managed DirectX, DirectSound) von Color 3D LIFE: es spielt nichts,
 * sondern behält, was ihm gesagt wird – Klangthema, welche der 24 Klänge spielen, Positionen und
 * Geschwindigkeiten von Klängen und Zuhörer, Lautstärken –, damit ein Lauf verfolgt werden kann.
 * Es enthält nur die Namen, die CLIFE3D_PROCS und KLANGAUSGABE aufrufen.
 */
using System;
using System.Drawing;
using zenraTra;

namespace Microsoft.DirectX.DirectSound
{
    /// <summary>
    /// 3D-Klangpuffer: behält Position und Geschwindigkeit seines Klangs
    /// </summary>
    [CLSCompliant(true)]
    public class Buffer3D
    {
        public BASIS_GLOBALS.Point3D Position, Geschwindigkeit;
    }
}

namespace CL3D
{
    using Microsoft.DirectX.DirectSound;

    /// <summary>
    /// Klanggerät ohne Ausgabe: nimmt alle Aufrufe an und behält ihre Werte.
    /// </summary>
    [CLSCompliant(true)]
    public class DSound
    {
        /// <summary>
        /// 24 Klangpuffer, Index 0 bis 23 gehört zu den Klängen 1 bis 24.
        /// </summary>
        public Buffer3D[] RefDS3DBuffer = new Buffer3D[24];
        public Buffer3D RefDS3DBackbuffer = new Buffer3D();
        public string Backbuffer_Datei = String.Empty;

        /// <summary>
        /// zuletzt gewähltes Klangthema (CLSKlangthema)
        /// </summary>
        public int Klangthema;
        /// <summary>
        /// spielt Klang i+1 (Sound_Play bis Stop_Sound)
        /// </summary>
        public bool[] Spielt = new bool[24];
        /// <summary>
        /// Lautstärke von Klang i+1 (Klangstaerke)
        /// </summary>
        public int[] Lautstaerke = new int[24];
        /// <summary>
        /// Klangraum aus Set3DBuffer/Set3DListener: Grafikfeld und Tiefe
        /// </summary>
        public Rectangle Klangfeld;
        public Point Klangtiefe;
        /// <summary>
        /// Zuhörer aus Direct3D_Listener
        /// </summary>
        public BASIS_GLOBALS.Point3D Zuhoererposition, Zuhoerergeschwindigkeit;

        /// <summary>
        /// Das Gerät meldet sich bereit, damit Aufbauen keine Meldung zeigt.
        /// </summary>
        public bool DirectSoundOK
        {
            get { return true; }
        }

        /// <summary>
        /// Ausgabegerät vorhanden: ein geladenes Klangthema wird zur Klangart (Klangdatei).
        /// </summary>
        public bool DS_Ausg
        {
            get { return true; }
        }

        public DSound()
        {
            for (int i = 0; i < RefDS3DBuffer.Length; i++)
                RefDS3DBuffer[i] = new Buffer3D();
        }

        public void CLSKlangthema(Rectangle Klanggebiet, Point Hoeheneingabe, int Klangthema, bool Neu)
        {
            this.Klangthema = Klangthema;
        }

        public void Sound_Play(int Klang, bool Schleife, bool Prioritaet, bool Sofort, BASIS_GLOBALS.Point3D Position, BASIS_GLOBALS.Point3D Klangposition)
        {
            Spielt[Klang - 1] = true;
            RefDS3DBuffer[Klang - 1].Position = Position;
        }

        public void Stop_Sound(int Klang)
        {
            Spielt[Klang - 1] = false;
        }

        public void Klangstaerke(int Anzahl, int Von, int Bis, int Lautstaerke)
        {
            for (int i = Von; i <= Bis; i++)
                this.Lautstaerke[i - 1] = Lautstaerke;
        }

        public void Set3DBuffer(bool Neu, Rectangle Grafikfeld, Point Tiefe, Buffer3D[] Puffer, string Datei, Buffer3D Backbuffer)
        {
            Klangfeld = Grafikfeld;
            Klangtiefe = Tiefe;
        }

        public void Set3DListener(Rectangle Grafikfeld, int Modus, Point Tiefe)
        {
            Klangfeld = Grafikfeld;
            Klangtiefe = Tiefe;
        }

        public void Direct3D_Listener(int Anwenden, Point LinksRechts, int Modus, BASIS_GLOBALS.Point3D Position, BASIS_GLOBALS.Point3D Geschwindigkeit,
                                      BASIS_GLOBALS.Point3D Vorne, BASIS_GLOBALS.Point3D Oben)
        {
            Zuhoererposition = Position;
            Zuhoerergeschwindigkeit = Geschwindigkeit;
        }

        public void Direct3D_Sound(Buffer3D Puffer, BASIS_GLOBALS.Point3D Position, BASIS_GLOBALS.Point3D Geschwindigkeit)
        {
            Puffer.Position = Position;
            Puffer.Geschwindigkeit = Geschwindigkeit;
        }
    }
}
