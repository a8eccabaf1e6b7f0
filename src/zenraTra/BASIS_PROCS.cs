/*
 * Keeps a panel's scrollbars in step with the size of a bitmap shown in it, and turns scroll
 * events into new positions. Rollbalkenverw compares bitmap and client sizes to show or hide each
 * bar and to set its range. VertRollbalken and HorzRollbalken then move the position within that
 * range and report whether it changed. All three share the objects held by the BASIS_GLOBALS
 * instance, so the range set by Rollbalkenverw bounds the other two.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;


namespace zenraTra
{
    [CLSCompliant(true)]
    public class BASIS_PROCS
    {
        private BASISPROJEKT BPrj;
        private BASIS_GLOBALS BGlobals;
        /// <summary>
        /// Scroll position of a loaded picture that the program set last. Mono's layout may change
        /// the bars' values, Rollbalken_nach_Layout sets this one again.
        /// </summary>
        public Point Stellung;

        public BASIS_PROCS(BASIS_GLOBALS BasisGlobals)
        {
            BGlobals = BasisGlobals;
            BPrj = BGlobals.BPrj;
        }

        public void Rollbalkenverw()
        {
            // When called from another thread, the method queues itself on the panel's UI thread
            // with BeginInvoke and returns at once. The layout change then happens later.
            if (BGlobals.FormPanel.InvokeRequired)
            {
                BGlobals.FormPanel.BeginInvoke(new RollbalkenverwDelegate(Rollbalkenverw));
            }
            else
            {
                try
                {
                    // A bitmap no taller than the client area needs no vertical scrolling. The bar
                    // is hidden and its position reset to the minimum, so no old offset remains.
                    if (BGlobals.BasisBitmap.Height <= BGlobals.GDIPlusClientSize.Height)
                    {
                        Rollbalken_Mono("v", BGlobals.VSProps, false);
                        BGlobals.FormPanel.VerticalScroll.Visible = false;
                        BGlobals.VSProps.Visible = false;
                        BGlobals.VSProps.Value = Stellung.Y = BGlobals.VSProps.Minimum;
                    }
                    else
                    {
                        Rollbalken_Mono("v", BGlobals.VSProps, true);
                        BGlobals.FormPanel.VerticalScroll.Visible = true;
                        BGlobals.VSProps.Visible = true;
                        BGlobals.VSProps.Minimum = 0;
                        // The range is the part that does not fit. A bitmap 1200 pixels high in an
                        // 800-pixel client area gives a Maximum of 400. The Math.Min with the
                        // bitmap height only takes effect when the client height is negative.
                        BGlobals.VSProps.Maximum = Math.Min(BGlobals.BasisBitmap.Height - BGlobals.GDIPlusClientSize.Height,
                                                            BGlobals.BasisBitmap.Height);
                        BGlobals.VSProps.Enabled = true;
                    }

                    if (BGlobals.BasisBitmap.Width <= BGlobals.GDIPlusClientSize.Width)
                    {
                        Rollbalken_Mono("h", BGlobals.HSProps, false);
                        BGlobals.FormPanel.HorizontalScroll.Visible = false;
                        BGlobals.HSProps.Visible = false;
                        BGlobals.HSProps.Value = Stellung.X = BGlobals.HSProps.Minimum;
                    }
                    else
                    {
                        Rollbalken_Mono("h", BGlobals.HSProps, true);
                        BGlobals.FormPanel.HorizontalScroll.Visible = true;
                        BGlobals.HSProps.Visible = true;
                        BGlobals.HSProps.Minimum = 0;
                        BGlobals.HSProps.Maximum = Math.Min(BGlobals.BasisBitmap.Width - BGlobals.GDIPlusClientSize.Width,
                                                            BGlobals.BasisBitmap.Width);
                        BGlobals.HSProps.Enabled = true;
                    }
                    // Showing or hiding one bar lays out the other one again on Mono.
                    Rollbalken_nach_Layout(BGlobals.FormPanel, EventArgs.Empty);
                }
                catch (Exception Ausnahme)
                {
                    // Any exception in the layout work is handed to BPrj.Ausnahmeprotokollierung
                    // and is not passed on to the caller.
                    BPrj.Ausnahmeprotokollierung(Ausnahme, true);
                }
            }
        }

        /// <summary>
        /// Arrow steps move by 1, page steps by half the client height, thumb events take the
        /// event's NewValue, and First and Last jump to the ends.
        /// </summary>
        public void VertRollbalken(ScrollEventArgs sea, out Boolean Aktualisieren)
        {
            Aktualisieren = false;

            int iAlt = BGlobals.VSProps.Value, iNeu = iAlt;

            switch (sea.Type)
            {
                case ScrollEventType.SmallDecrement:
                    iNeu--;
                    break;
                case ScrollEventType.SmallIncrement:
                    iNeu++;
                    break;
                case ScrollEventType.LargeDecrement:
                    iNeu -= BGlobals.GDIPlusClientSize.Height / 2;
                    break;
                case ScrollEventType.LargeIncrement:
                    iNeu += BGlobals.GDIPlusClientSize.Height / 2;
                    break;
                case ScrollEventType.ThumbPosition:
                    iNeu = sea.NewValue;
                    break;
                case ScrollEventType.ThumbTrack:
                    iNeu = sea.NewValue;
                    break;
                case ScrollEventType.First:
                    iNeu = BGlobals.VSProps.Minimum;
                    break;
                case ScrollEventType.Last:
                    iNeu = BGlobals.VSProps.Maximum;
                    break;
                // Other event types, such as EndScroll, return with the position unchanged and
                // Aktualisieren false.
                default:
                    return;
            }

            // Clamping keeps the result inside the range set by Rollbalkenverw. With Value 390,
            // Maximum 400 and a client height of 800, a LargeIncrement gives 790, which is clamped
            // to 400.
            if (iNeu < BGlobals.VSProps.Minimum) iNeu = BGlobals.VSProps.Minimum;

            if (iNeu > BGlobals.VSProps.Maximum) iNeu = BGlobals.VSProps.Maximum;

            // The bar takes NewValue after the event, so it stays where the picture is drawn.
            sea.NewValue = iNeu;
            // Value is written, and Aktualisieren set, only on a real change, so the caller can
            // skip redrawing when the bar is already at an end.
            if (iNeu != iAlt)
            {
                BGlobals.VSProps.Value = Stellung.Y = iNeu;
                Aktualisieren = true;
            }
        }

        /// <summary>
        /// Follows the same steps as VertRollbalken on the horizontal bar, with page steps of half
        /// the client width.
        /// </summary>
        public void HorzRollbalken(ScrollEventArgs sea, out Boolean Aktualisieren)
        {
            Aktualisieren = false;

            int iAlt = BGlobals.HSProps.Value, iNeu = iAlt;

            switch (sea.Type)
            {
                case ScrollEventType.SmallDecrement:
                    iNeu--;
                    break;
                case ScrollEventType.SmallIncrement:
                    iNeu++;
                    break;
                case ScrollEventType.LargeDecrement:
                    iNeu -= BGlobals.GDIPlusClientSize.Width / 2;
                    break;
                case ScrollEventType.LargeIncrement:
                    iNeu += BGlobals.GDIPlusClientSize.Width / 2;
                    break;
                case ScrollEventType.ThumbPosition:
                    iNeu = sea.NewValue;
                    break;
                case ScrollEventType.ThumbTrack:
                    iNeu = sea.NewValue;
                    break;
                case ScrollEventType.First:
                    iNeu = BGlobals.HSProps.Minimum;
                    break;
                case ScrollEventType.Last:
                    iNeu = BGlobals.HSProps.Maximum;
                    break;
                default:
                    return;
            }

            if (iNeu < BGlobals.HSProps.Minimum) iNeu = BGlobals.HSProps.Minimum;

            if (iNeu > BGlobals.HSProps.Maximum) iNeu = BGlobals.HSProps.Maximum;

            sea.NewValue = iNeu;
            if (iNeu != iAlt)
            {
                BGlobals.HSProps.Value = Stellung.X = iNeu;
                Aktualisieren = true;
            }
        }

        /// <summary>
        /// Mono shows a panel's own scroll bar only while the panel's force flag for it is set, sizes
        /// its thumb by the panel's pixels unless told to use LargeChange, and on each layout sets
        /// the value of a hidden bar to 0: a bar is hidden with minimum 0. .NET has no such fields
        /// and shows the bar through Visible.
        /// </summary>
        public void Rollbalken_Mono(string Balken, ScrollProperties Props, bool Sichtbar)
        {
            if (!Sichtbar)
                Props.Minimum = 0;
            typeof(ScrollableControl).GetField("force_" + Balken + "scroll_visible", BindingFlags.NonPublic
                | BindingFlags.Instance)?.SetValue(BGlobals.FormPanel, Sichtbar);
            object Balkensteuerung = typeof(ScrollProperties).GetField("scroll_bar", BindingFlags.NonPublic
                | BindingFlags.Instance)?.GetValue(Props);
            typeof(ScrollBar).GetField("use_manual_thumb_size", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(Balkensteuerung, false);
        }

        /// <summary>
        /// Mono sets range, steps and thumb of a shown panel scroll bar from the panel's pixel size
        /// on each layout and size change of the panel. Afterwards the range and position of a
        /// loaded picture are set again, with the steps scroll properties start with.
        /// </summary>
        public void Rollbalken_nach_Layout(object sender, EventArgs e)
        {
            if (!BGlobals.Image_Anzeige || BGlobals.BasisBitmap == null)
                return;
            try
            {
                Rollbalken_setzen(BGlobals.VSProps, new Point(0, BGlobals.BasisBitmap.Height - BGlobals.GDIPlusClientSize.Height), Stellung.Y);
                Rollbalken_setzen(BGlobals.HSProps, new Point(0, BGlobals.BasisBitmap.Width - BGlobals.GDIPlusClientSize.Width), Stellung.X);
            }
            catch (Exception Ausnahme)
            {
                BPrj.Ausnahmeprotokollierung(Ausnahme, true);
            }
        }

        /// <summary>
        /// Range (minimum, maximum), position and the steps scroll properties start with, for a
        /// shown bar whose range is not empty.
        /// </summary>
        public static void Rollbalken_setzen(ScrollProperties Props, Point Bereich, int Position)
        {
            if (!Props.Visible || Bereich.X > Bereich.Y)
                return;
            Props.Minimum = Bereich.X;
            Props.Maximum = Bereich.Y;
            Props.Value = Math.Min(Position, Bereich.Y);
            Props.LargeChange = 10;
            Props.SmallChange = 1;
        }

        /// <summary>
        /// Has the same empty signature as Rollbalkenverw, so BeginInvoke can queue that method on
        /// the panel's thread.
        /// </summary>
        private delegate void RollbalkenverwDelegate();
    }
}
