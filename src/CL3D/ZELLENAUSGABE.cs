using System;
using System.Drawing;
using zenraTra;

namespace CL3D
{
    /// <summary>
    /// Unterste Klasse der 3D-Komponente: Farbe und Zeichnung einer einzelnen Zelle und die
    /// Klangdaten, die KLANGAUSGABE über CLIFE3D austauscht.
    /// Zellwort in MatrixX: 0x80 lebt, 0x40 entsteht, Bit 0 noch nicht erklungen, Bits 8-15 Farbstufe.
    /// </summary>
    [CLSCompliant(true)]
    public class ZELLENAUSGABE
    {
        private zenraTra.BASIS_GLOBALS BGlobals;
        private CLIFE3D_GLOBALS CL3DGlobals;

        /// <summary>
        /// Instanz der 3D-Projekt-Hauptklasse CLIFE3D (Matrix, Raumgrafik, Prozeduren)
        /// </summary>
        public CLIFE3D CLife3D_ZELLENAUSGABE;


        // Klangdaten, geschrieben und gelesen von KLANGAUSGABE

        /// <summary>
        /// Klangausgabe gewünscht bzw. läuft; als Feld, weil es per ref weitergegeben wird
        /// </summary>
        public bool ClKlangausgabe;

        /// <summary>
        /// Klangschritte je Sekunde, neu wenn Neuer_Klangtakt gesetzt ist
        /// </summary>
        public int Klangtakt;
        public bool Neuer_Klangtakt;

        /// <summary>
        /// Klang- bzw. Zuhörerposition hat sich geändert
        /// </summary>
        public bool Neue_Positionen;


        /// <summary>
        /// Teiler der diffusen Ebenenfarbe der Ebene, die gerade gezeichnet wird
        /// </summary>
        private float Ebenendivisor;


        public ZELLENAUSGABE(zenraTra.BASIS_GLOBALS BasisGlobals, CLIFE3D_GLOBALS CLife3DGlobals)
        {
            BGlobals = BasisGlobals; CL3DGlobals = CLife3DGlobals;
        }


        /// <summary>
        /// Farbe einer Zelle aus der Farbstufe in den Bits 8-15 des Zellwortes. Bis 16 Farben nur die
        /// Grundfarben (3, 19, 35 ...), darüber die Grundfarben mit ihren ersten Schattierungen, mit
        /// 'bunte Formen' springt jede Stufe um 16 in die nächste Grundfarbe.
        /// Läuft in mehreren Threads zugleich (Parallel.For der Ausgabe): nur lokale Werte.
        /// </summary>
        /// <param name="Farbstufe">Farbstufe + 3, wie KLANGAUSGABE sie für die Klangtiefe erwartet</param>
        public void Zellenfarbe(short Zellenwert, out Color Farbe, out short Farbstufe)
        {
            Color[] ZellenPal = CL3DGlobals.ZellenPal;
            int Farbanzahl = CL3DGlobals.Farbanzahl > 0 ? CL3DGlobals.Farbanzahl : 1;
            int Stufe = (Zellenwert >> 8) & 0xFF;
            int Index;

            if (Stufe >= Farbanzahl)
                Stufe %= Farbanzahl;

            if (Farbanzahl <= 16)
                Index = 3 + 16 * Stufe;
            else if (CL3DGlobals.bunte_Formen)
                Index = 3 + 16 * (Stufe % 16) + Stufe / 16;
            else
            {
                int Schattierungen = (Farbanzahl + 15) / 16;       // Farben je Grundfarbe
                Index = 3 + 16 * (Stufe / Schattierungen) + Stufe % Schattierungen;
            }

            Farbe = ZellenPal[Index];
            Farbstufe = (short)(Stufe + 3);
        }


        /// <summary>
        /// Neue Farbstufe einer Zelle: Farbmodus 404 nach der Generation, in der sie entsteht, sonst
        /// nach dem Zellenalter (alle Farbwechsel Generationen eine Stufe weiter). Setzt Bit 0 für die
        /// Klangausgabe, 0x80 und 0x40 bleiben.
        /// Läuft in den Ebenen-Threads von RECHNEN zugleich, jeder nur auf seiner Ebene; darf nicht
        /// werfen, sonst wartet RECHNEN auf eine Ebene, die nie fertig wird.
        /// </summary>
        /// <param name="Eingabe">Zelle mit der Maus gesetzt</param>
        public void Farbbits(bool Eingabe, int MatrixXIndex, int Ebene)
        {
            int Farbanzahl = CL3DGlobals.Farbanzahl > 0 ? CL3DGlobals.Farbanzahl : 1;
            int Farbwechsel = CL3DGlobals.Farbwechsel > 0 ? CL3DGlobals.Farbwechsel : 1;
            int Zellenwert = CLife3D_ZELLENAUSGABE.MatrixX[Ebene, MatrixXIndex];
            int Stufe = (Zellenwert >> 8) & 0xFF;
            // beim Rechnen entsteht die Zelle in der nächsten Generation, die Eingabe in der aktuellen
            int Generation = Eingabe ? CL3DGlobals.Generation : CL3DGlobals.Generation + 1;

            if ((Zellenwert & 0x80) != 0 && !Eingabe)
            {   // überlebende Zelle
                if (CL3DGlobals.Farbmodus != 404 && Generation % Farbwechsel == 0)
                    Stufe = (Stufe + 1) % Farbanzahl;
            }
            else
            {   // neue Zelle
                if (CL3DGlobals.Farbmodus == 404)
                    Stufe = (Generation / Farbwechsel) % Farbanzahl;
                else
                    Stufe = 0;
            }

            CLife3D_ZELLENAUSGABE.MatrixX[Ebene, MatrixXIndex] = unchecked((short)((Stufe << 8) | (Zellenwert & 0xFE) | 1));
        }


        /// <summary>
        /// Zeichnet eine Zelle an Koord. Grafikmodus 202 als Kreis mit dem Zellendurchmesser, 203 als
        /// Punkt in der Zellmitte mit Linien zu den belegten Nachbarn, 204 beides, die Linienform um
        /// ClHalbe2 nach rechts versetzt. Zellen kleiner als ein Pixel werden ein Pixel.
        /// Nachbarn: 1 links unten, 2 unten, 4 rechts unten, 8 rechts; bei der Eingabe zusätzlich
        /// 16 rechts oben, 32 oben, 64 links oben, 128 links.
        /// </summary>
        /// <param name="Modus">Zellenausgabemodus, die Darstellung richtet sich nach dem Grafikmodus</param>
        /// <param name="Grafik">Ebenengrafik oder Bildschirm</param>
        /// <param name="Ebenenbitmap">Bitmap der Ebenengrafik oder null</param>
        /// <param name="Zeichnen">false: die Zelle wird mit der Hintergrundfarbe gelöscht</param>
        /// <param name="Eingabe">Mauseingabe auf dem Bildschirm, ohne diffuse Ebenenfarbe</param>
        public void Zellenausgabe(int Modus, Graphics Grafik, Bitmap Ebenenbitmap, int Nachbarn, Point Koord, bool Zeichnen, Color Farbe, bool Eingabe)
        {
            float Zellen_d = CL3DGlobals.Zellen_d;
            int ZPGr = CL3DGlobals.ZPGr;
            // Zellabstand wie bei der Eingabe: ab 4 ZPGr, darunter der Durchmesser, negativ ein Pixel
            float Abstand = ZPGr >= 4 ? ZPGr : (ZPGr > 0 ? Zellen_d : 1);

            if (!Zeichnen)
                Farbe = CL3DGlobals.ZellenPal[0];
            else if (!Eingabe && CLife3D_ZELLENAUSGABE.Raumgrafik_3D && CL3DGlobals.Farbmischung != 0)
                Farbe = CLife3D_ZELLENAUSGABE.CL3DProcs.Color_RGBDiv(Farbe, Ebenendivisor);     // diffuse Ebenenfarbe

            // mehrere Zellen je Pixel oder kleiner als ein Pixel
            if (ZPGr < 0 || Zellen_d < 1)
            {
                if (Ebenenbitmap != null && Koord.X >= 0 && Koord.Y >= 0 && Koord.X < Ebenenbitmap.Width && Koord.Y < Ebenenbitmap.Height)
                    Ebenenbitmap.SetPixel(Koord.X, Koord.Y, Farbe);
                else
                {
                    using (SolidBrush Pinsel = new SolidBrush(Farbe))
                        Grafik.FillRectangle(Pinsel, Koord.X, Koord.Y, 1, 1);
                }
                return;
            }

            if (CL3DGlobals.Grafikmodus != 203)
                Zellenform(Grafik, Koord, Zellen_d, Abstand, Zeichnen, Farbe);

            if (CL3DGlobals.Grafikmodus == 203)
                Linienform(Grafik, Nachbarn, Koord, Zellen_d, Abstand, Farbe);
            else if (CL3DGlobals.Grafikmodus == 204)
                Linienform(Grafik, Nachbarn, new Point(Koord.X + CL3DGlobals.ClHalbe2, Koord.Y), Zellen_d, Abstand, Farbe);
        }


        /// <summary>
        /// Zelle als gefüllter Kreis; gelöscht wird das ganze Zellenfeld
        /// </summary>
        private void Zellenform(Graphics Grafik, Point Koord, float Zellen_d, float Abstand, bool Zeichnen, Color Farbe)
        {
            using (SolidBrush Pinsel = new SolidBrush(Farbe))
            {
                if (!Zeichnen)
                    Grafik.FillRectangle(Pinsel, Koord.X, Koord.Y, Math.Max(Zellen_d, Abstand), Math.Max(Zellen_d, Abstand));
                else if (Zellen_d < 3)
                    Grafik.FillRectangle(Pinsel, Koord.X, Koord.Y, Zellen_d, Zellen_d);
                else
                    Grafik.FillEllipse(Pinsel, Koord.X, Koord.Y, Zellen_d - 1, Zellen_d - 1);
            }
        }


        /// <summary>
        /// Zelle als Punkt in der Zellmitte, verbunden mit den Mitten der belegten Nachbarzellen;
        /// mit der Hintergrundfarbe werden Punkt und Linien wieder gelöscht
        /// </summary>
        private void Linienform(Graphics Grafik, int Nachbarn, Point Koord, float Zellen_d, float Abstand, Color Farbe)
        {
            PointF Mitte = new PointF(Koord.X + Zellen_d / 2, Koord.Y + Zellen_d / 2);

            using (Pen Stift = new Pen(Farbe))
            {
                // Bit für Bit: Spalten- und Zeilenversatz des Nachbarn
                if ((Nachbarn & 1) != 0)
                    Grafik.DrawLine(Stift, Mitte.X, Mitte.Y, Mitte.X - Abstand, Mitte.Y + Abstand);
                if ((Nachbarn & 2) != 0)
                    Grafik.DrawLine(Stift, Mitte.X, Mitte.Y, Mitte.X, Mitte.Y + Abstand);
                if ((Nachbarn & 4) != 0)
                    Grafik.DrawLine(Stift, Mitte.X, Mitte.Y, Mitte.X + Abstand, Mitte.Y + Abstand);
                if ((Nachbarn & 8) != 0)
                    Grafik.DrawLine(Stift, Mitte.X, Mitte.Y, Mitte.X + Abstand, Mitte.Y);
                if ((Nachbarn & 16) != 0)
                    Grafik.DrawLine(Stift, Mitte.X, Mitte.Y, Mitte.X + Abstand, Mitte.Y - Abstand);
                if ((Nachbarn & 32) != 0)
                    Grafik.DrawLine(Stift, Mitte.X, Mitte.Y, Mitte.X, Mitte.Y - Abstand);
                if ((Nachbarn & 64) != 0)
                    Grafik.DrawLine(Stift, Mitte.X, Mitte.Y, Mitte.X - Abstand, Mitte.Y - Abstand);
                if ((Nachbarn & 128) != 0)
                    Grafik.DrawLine(Stift, Mitte.X, Mitte.Y, Mitte.X - Abstand, Mitte.Y);
            }
            using (SolidBrush Pinsel = new SolidBrush(Farbe))
                Grafik.FillRectangle(Pinsel, (int)Mitte.X, (int)Mitte.Y, 1, 1);
        }


        /// <summary>
        /// Teiler der diffusen Ebenenfarbe für die Raumdarstellung mit wahren Farben: je weiter die
        /// Ebene hinten liegt, desto dunkler; Abfall wie bei CLIFE3D_PROCS.Diffuse_Reflexion.
        /// </summary>
        /// <param name="diffuser_Weg">verbleibende Ebenen durch die kleinere Seite des Ausschnitts</param>
        protected void diffuser_Ebenendivisor(float diffuser_Weg)
        {
            // Umgebungslicht 100 lässt den Weg unverändert, weniger Licht verlängert ihn
            if (CL3DGlobals.Umgebungslichtwert != 0)
                diffuser_Weg *= (200f - CL3DGlobals.Umgebungslichtwert) / CL3DGlobals.Umgebungslichtwert;
            else
                diffuser_Weg = 1E6f;
            Ebenendivisor = 1f + 0.1f * diffuser_Weg + 0.03f * diffuser_Weg * diffuser_Weg;
        }
    }
}
