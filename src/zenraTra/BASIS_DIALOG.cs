/*
 * Builds a fixed-border dialog that edits three values of the shared BASIS_GLOBALS object: a
 * smoothing choice, a pixel-offset choice and an event-polling maximum. Its captions come from a
 * six-language table row picked by User_Language. The constructor reads the current values, clamps
 * them into each control's range and creates all controls. The OK button's Click handler copies
 * the selections back into the same object.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace zenraTra
{
    /// <summary>
    /// Dialog Basisdaten: Grafikqualität, Pixelversatz und Ereignisabfrage des Basisprojekts
    /// </summary>
    [CLSCompliant(true)]
    public class BASIS_DIALOG : Form
    {
        // [Sprache, Text]: 0 Titel, 1 Kantenglättung, 2 Pixelversatz, 3 Ereignisabfrage, 4 OK, 5 Abbrechen
        private static string[,] DialogTexte = new string[6, 6]
        {
            { "Basisdaten", "Kantenglättung", "Pixelversatz", "Ereignisabfrage max.", "OK", "Abbrechen" },
            { "Settings", "Smoothing", "Pixel offset", "Event polling max.", "OK", "Cancel" },
            { "Datos básicos", "Suavizado", "Desplazamiento de píxeles", "Consulta de eventos máx.", "OK", "Cancelar" },
            { "Dados básicos", "Suavização", "Deslocamento de pixels", "Consulta de eventos máx.", "OK", "Cancelar" },
            { "Dati di base", "Smussatura", "Spostamento pixel", "Interrogazione eventi max.", "OK", "Annulla" },
            { "Données de base", "Lissage", "Décalage des pixels", "Interrogation des événements max.", "OK", "Annuler" }
        };

        private BASIS_GLOBALS BGlobals;
        public ComboBox GrafikQualitaet_ComboBox, PixelOffset_ComboBox;
        public NumericUpDown EreignisAbfrage_NumericUpDown;
        public Button OK_Button, Abbrechen_Button;

        public BASIS_DIALOG(BASIS_GLOBALS BasisGlobals)
        {
            BGlobals = BasisGlobals;
            // User_Language counts from 1, the table rows from 0, so 2 selects row 1, the English
            // captions. A value outside 1 to 6 makes the next line throw IndexOutOfRangeException.
            Int32 Sprache = BGlobals.User_Language - 1;

            Text = DialogTexte[Sprache, 0];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 150);

            // Die Listen folgen den Zuordnungen in PanelOnResize: Index 0..3 = SmoothingMode bzw. PixelOffsetMode
            GrafikQualitaet_ComboBox = NeueZeile(1, 10, new object[] { SmoothingMode.None, SmoothingMode.AntiAlias, SmoothingMode.HighQuality, SmoothingMode.HighSpeed });
            PixelOffset_ComboBox = NeueZeile(2, 40, new object[] { PixelOffsetMode.None, PixelOffsetMode.Half, PixelOffsetMode.HighQuality, PixelOffsetMode.HighSpeed });
            // A stored value outside 0 to 3 is clamped so that it still selects an entry: 7
            // becomes 3 and -2 becomes 0. This must follow the item insertion, since an index
            // beyond the item count throws.
            GrafikQualitaet_ComboBox.SelectedIndex = Math.Max(0, Math.Min(3, BGlobals.GrafikQualitaet));
            PixelOffset_ComboBox.SelectedIndex = Math.Max(0, Math.Min(3, BGlobals.PixelOffset));

            new Label { Parent = this, Text = DialogTexte[Sprache, 3], Location = new Point(10, 73), AutoSize = true };
            EreignisAbfrage_NumericUpDown = new NumericUpDown { Parent = this, Location = new Point(180, 70), Width = 140, Minimum = 1, Maximum = 10000 };
            // The initializer sets Minimum and Maximum first, and the stored value is clamped to
            // them, because NumericUpDown rejects an out-of-range Value with an exception. For
            // example, 0 becomes 1.
            EreignisAbfrage_NumericUpDown.Value = Math.Max(1, Math.Min(10000, BGlobals.EreignisAbfrageMax));

            // A clicked button's DialogResult is copied to the form, which ends a ShowDialog.
            // AcceptButton and CancelButton bind Enter and Escape to these two buttons.
            OK_Button = new Button { Parent = this, Text = DialogTexte[Sprache, 4], Location = new Point(150, 112), DialogResult = DialogResult.OK };
            Abbrechen_Button = new Button { Parent = this, Text = DialogTexte[Sprache, 5], Location = new Point(240, 112), DialogResult = DialogResult.Cancel };
            OK_Button.Click += new EventHandler(OK_Click);
            AcceptButton = OK_Button;
            CancelButton = Abbrechen_Button;
        }

        private ComboBox NeueZeile(Int32 Textnr, Int32 y, object[] Eintraege)
        {
            new Label { Parent = this, Text = DialogTexte[BGlobals.User_Language - 1, Textnr], Location = new Point(10, y + 3), AutoSize = true };
            ComboBox Box = new ComboBox { Parent = this, Location = new Point(180, y), Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
            Box.Items.AddRange(Eintraege);
            return Box;
        }

        // Nur OK übernimmt die Werte; sie wirken ab der nächsten Größenänderung des Panels
        private void OK_Click(object sender, EventArgs e)
        {
            // SelectedIndex is 0 to 3 here, because the constructor selected an entry and
            // DropDownList allows no free text.
            BGlobals.GrafikQualitaet = GrafikQualitaet_ComboBox.SelectedIndex;
            BGlobals.PixelOffset = PixelOffset_ComboBox.SelectedIndex;
            BGlobals.EreignisAbfrageMax = (Int32)EreignisAbfrage_NumericUpDown.Value;
        }
    }
}
