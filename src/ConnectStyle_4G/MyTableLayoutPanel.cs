/*
 * Raises RealMouseLeave once for each time the pointer enters and then leaves the panel, by
 * checking raw window messages after the base class has handled them. A flag is set on one message
 * code and cleared on another, so the event fires only when a leave follows an entry. Messages
 * whose handle differs from the stored one are ignored.
 */
using System;
using System.Windows.Forms;

namespace BradaVex.ConnectStyle_4G
{
    public class MyTableLayoutPanel : TableLayoutPanel
    {
        private IntPtr _hwnd;
        private bool _isMouseInControl = false;

        public MyTableLayoutPanel()
        {
            // Reading Handle creates the window now; OnHandleCreated keeps the handle compared in
            // WndProc current when the window is recreated.
            _hwnd = this.Handle;
            this.DoubleBuffered = true;

            CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
        }

        public event EventHandler RealMouseLeave;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _hwnd = this.Handle;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.HWnd != _hwnd) return;

            // The flag blocks repeat events: a second leave with no new entry in between raises
            // nothing.
            if (m.Msg == 0x200 && !_isMouseInControl)
            {
                _isMouseInControl = true;
            }
            else if (m.Msg == 0x2A3 && _isMouseInControl)
            {
                _isMouseInControl = false;
                RealMouseLeave?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
