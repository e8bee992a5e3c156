/*
 * A TabControl that answers one window message itself with a result of 1 outside the designer and
 * forwards every other message to the standard handling.
 */
using System;
using System.Windows.Forms;

namespace CalvaFen.UserControls
{
    public class TablessControl : TabControl
    {
        public TablessControl()
        {
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x1328 && !DesignMode)
                m.Result = (IntPtr)1;
            else
                base.WndProc(ref m);
        }
    }
}
