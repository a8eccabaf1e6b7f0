/*
 * Keeps a panel's scrollbars in step with the size of a bitmap shown in it, and turns scroll
 * events into new positions. Rollbalkenverw compares bitmap and client sizes to show or hide each
 * bar and to set its range. VertRollbalken and HorzRollbalken then move the position within that
 * range and report whether it changed. All three share the objects held by the BASIS_GLOBALS
 * instance, so the range set by Rollbalkenverw bounds the other two.
 */
using System;
using System.Windows.Forms;


namespace zenraTra
{
    [CLSCompliant(true)]
    public class BASIS_PROCS
    {
        private BASISPROJEKT BPrj;
        private BASIS_GLOBALS BGlobals;

        public BASIS_PROCS(BASIS_GLOBALS BasisGlobals)
        {
            BGlobals = BasisGlobals;
            BPrj = BGlobals.BPrj;
        }

        public void Rollbalkenverw()
        {
            // When called from another thread, the method queues itself on the panel's UI thread
            // with BeginInvoke and returns at once. The layout change then happens later.
            if (BGlobals.FormPanel.InvokeRequired == true)
            {
                RollbalkenverwDelegate delg = new RollbalkenverwDelegate(Rollbalkenverw);
                BGlobals.FormPanel.BeginInvoke(delg);
            }
            else
            {
                try
                {
                    // A bitmap no taller than the client area needs no vertical scrolling. The bar
                    // is hidden and its position reset to the minimum, so no old offset remains.
                    if (BGlobals.BasisBitmap.Height <= BGlobals.GDIPlusClientSize.Height)
                    {
                        BGlobals.FormPanel.VerticalScroll.Visible = false;
                        BGlobals.VSProps.Visible = false;
                        BGlobals.VSProps.Value = BGlobals.VSProps.Minimum;
                    }
                    else
                    {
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
                        BGlobals.FormPanel.HorizontalScroll.Visible = false;
                        BGlobals.HSProps.Visible = false;
                        BGlobals.HSProps.Value = BGlobals.HSProps.Minimum;
                    }
                    else
                    {
                        BGlobals.FormPanel.HorizontalScroll.Visible = true;
                        BGlobals.HSProps.Visible = true;
                        BGlobals.HSProps.Minimum = 0;
                        BGlobals.HSProps.Maximum = Math.Min(BGlobals.BasisBitmap.Width - BGlobals.GDIPlusClientSize.Width,
                                                            BGlobals.BasisBitmap.Width);
                        BGlobals.HSProps.Enabled = true;
                    }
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

            // Value is written, and Aktualisieren set, only on a real change, so the caller can
            // skip redrawing when the bar is already at an end.
            if (iNeu != iAlt)
            {
                BGlobals.VSProps.Value = iNeu;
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

            if (iNeu != iAlt)
            {
                BGlobals.HSProps.Value = iNeu;
                Aktualisieren = true;
            }
        }

        /// <summary>
        /// Has the same empty signature as Rollbalkenverw, so BeginInvoke can queue that method on
        /// the panel's thread.
        /// </summary>
        private delegate void RollbalkenverwDelegate();
    }
}
