using System;
using System.Windows.Forms;

namespace CL3D
{
    /// <summary>
    /// Dialog Darstellung (Grafik, Farben, Palette, Klanggrafik) eines Color-3D-LIFE-Fensters.
    /// Vorerst nur die Elemente, die die 3D-Komponente anspricht; die Seiten und das Auffrischen
    /// folgen.
    /// </summary>
    [CLSCompliant(true)]
    public class DARSTELLUNG_DIALOG : Form
    {
        private COLOR_3D_LIFE Color3DLIFE;

        /// <summary>
        /// Titel der Palettendatei (Seite Palette)
        /// </summary>
        public Label Palette_Label = new Label();


        public DARSTELLUNG_DIALOG(COLOR_3D_LIFE Color3DLife)
        {
            Color3DLIFE = Color3DLife;
        }


        /// <summary>
        /// Seite Grafik auffrischen, z.B. nach einem neuen Zellendurchmesser
        /// </summary>
        public void Grafik_Init(bool Anzeigen, bool Neu)
        {
        }

        /// <summary>
        /// Seite Farben auffrischen
        /// </summary>
        public void Farben_Init(bool Anzeigen, bool Neu)
        {
        }

        /// <summary>
        /// Ebenendarstellung auffrischen
        /// </summary>
        public void Ebenen_Init(bool Anzeigen, bool Neu)
        {
        }

        /// <summary>
        /// Seite Palette auffrischen, z.B. nach fortlaufenden Grundfarben
        /// </summary>
        public void Palette_Init(bool Anzeigen, bool Neu, bool Farben)
        {
        }
    }
}
