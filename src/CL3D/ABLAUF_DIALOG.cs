using System;
using System.Windows.Forms;

namespace CL3D
{
    /// <summary>
    /// Dialog Ablauf (Programm, Generationen, Ebenen, Gestalten, Klang, Sounds) eines
    /// Color-3D-LIFE-Fensters. Vorerst nur die Elemente, die die 3D-Komponente anspricht; die
    /// Seiten und das Auffrischen folgen.
    /// </summary>
    [CLSCompliant(true)]
    public class ABLAUF_DIALOG : Form
    {
        private COLOR_3D_LIFE Color3DLIFE;

        /// <summary>
        /// die 25 Rechenregeln der Liste (Seite Generationen)
        /// </summary>
        public ComboBox Rechenregel_ComboBox = new ComboBox();

        /// <summary>
        /// Titel der Rechenregeldatei (Seite Generationen)
        /// </summary>
        public Label RRDateiname_Label = new Label();


        public ABLAUF_DIALOG(COLOR_3D_LIFE Color3DLife)
        {
            Color3DLIFE = Color3DLife;
            Load += new EventHandler(LoadHandler);
        }


        /// <summary>
        /// Seite Generationen aus den Globals auffrischen
        /// </summary>
        public void Generationen_Init(bool Anzeigen, bool Neu)
        {
        }

        /// <summary>
        /// Seite Gestalten aus den Globals auffrischen
        /// </summary>
        public void Gestalten_Init(bool Anzeigen, bool Neu)
        {
        }

        /// <summary>
        /// Laden des Dialogs, auch nach dem Einlesen einer Klangdatei (Sender null)
        /// </summary>
        public void LoadHandler(Object obj, EventArgs ea)
        {
        }

        /// <summary>
        /// Klangthema ausgewählt, auch nach dem Einlesen einer Klangdatei (Sender null)
        /// </summary>
        public void KlangthemaRadioButton_Click(Object obj, EventArgs ea)
        {
        }
    }
}
