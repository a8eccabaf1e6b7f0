/*
 * Builds a fixed-size about window with a read-only, vertically scrolling multiline text box and
 * one localized close button. The constructor leaves the text box empty; its text is filled in
 * through the public Ueber_TextBox field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace zenraTra
{
    /// <summary>
    /// Über-Dialog: zeigt den Programmtext und die Laufzeitdaten in einer mehrzeiligen Textbox
    /// </summary>
    [CLSCompliant(true)]
    public class UEBERDIALOG : Form
    {
        private static string[] SchliessenTexte = { "Schließen", "Close", "Cerrar", "Fechar", "Chiudi", "Fermer" };

        public TextBox Ueber_TextBox;

        public UEBERDIALOG(Int32 User_Language)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 280);

            Ueber_TextBox = new TextBox { Parent = this, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
                                          Location = new Point(10, 10), Size = new Size(400, 220) };
            // User_Language counts from 1: 1 selects "Schließen" and 2 selects "Close". Any value
            // outside 1 to 6 throws IndexOutOfRangeException.
            Button Schliessen_Button = new Button { Parent = this, Text = SchliessenTexte[User_Language - 1], Location = new Point(330, 245),
                                                    DialogResult = DialogResult.OK };
            // Enter and Escape both press the same close button, so either one ends the dialog
            // with OK.
            AcceptButton = CancelButton = Schliessen_Button;
        }
    }
}
