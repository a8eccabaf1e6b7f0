/*
 * Platzhalter: steht für das Klanggerät (Managed DirectX, DirectSound) von Color 3D LIFE.
 * Er enthält nur die Namen, die CLIFE3D_PROCS und KLANGAUSGABE aufrufen, und tut noch nichts:
 * es wird kein Klang ausgegeben. Die Klangausgabe wird in einem eigenen Schritt ergänzt.
 */
using System;
using System.Drawing;
using zenraTra;

namespace Microsoft.DirectX.DirectSound
{
    /// <summary>
    /// Platzhalter für einen 3D-Klangpuffer des Klanggeräts.
    /// </summary>
    [CLSCompliant(true)]
    public class Buffer3D
    {
    }
}

namespace CL3D
{
    using Microsoft.DirectX.DirectSound;

    /// <summary>
    /// Platzhalter der Klangkomponente: nimmt alle Aufrufe an und gibt nichts aus.
    /// </summary>
    [CLSCompliant(true)]
    public class DSound
    {
        /// <summary>
        /// 24 Klangpuffer, Index 0 bis 23 gehört zu den Klängen 1 bis 24.
        /// </summary>
        public Buffer3D[] RefDS3DBuffer = new Buffer3D[24];
        public Buffer3D RefDS3DBackbuffer;
        public string Backbuffer_Datei = String.Empty;

        /// <summary>
        /// Das Gerät meldet sich bereit, damit Aufbauen keine Meldung zeigt; es bleibt stumm.
        /// </summary>
        public bool DirectSoundOK
        {
            get { return true; }
        }

        /// <summary>
        /// Es findet noch keine Klangausgabe statt.
        /// </summary>
        public bool DS_Ausg
        {
            get { return false; }
        }

        public DSound()
        {
            for (int i = 0; i < RefDS3DBuffer.Length; i++)
                RefDS3DBuffer[i] = new Buffer3D();
        }

        public void CLSKlangthema(Rectangle Klanggebiet, Point Hoeheneingabe, int Klangthema, bool Neu)
        {
        }

        public void Sound_Play(int Klang, bool Schleife, bool Prioritaet, bool Sofort, BASIS_GLOBALS.Point3D Position, BASIS_GLOBALS.Point3D Klangposition)
        {
        }

        public void Stop_Sound(int Klang)
        {
        }

        public void Klangstaerke(int Anzahl, int Von, int Bis, int Lautstaerke)
        {
        }

        public void Set3DBuffer(bool Neu, Rectangle Grafikfeld, Point Tiefe, Buffer3D[] Puffer, string Datei, Buffer3D Backbuffer)
        {
        }

        public void Set3DListener(Rectangle Grafikfeld, int Modus, Point Tiefe)
        {
        }

        public void Direct3D_Listener(int Anwenden, Point LinksRechts, int Modus, BASIS_GLOBALS.Point3D Position, BASIS_GLOBALS.Point3D Geschwindigkeit,
                                      BASIS_GLOBALS.Point3D Vorne, BASIS_GLOBALS.Point3D Oben)
        {
        }

        public void Direct3D_Sound(Buffer3D Puffer, BASIS_GLOBALS.Point3D Position, BASIS_GLOBALS.Point3D Geschwindigkeit)
        {
        }
    }
}
