// Stand-in for the HZH_Controls library (UCSignalLamp and the Ext.ToInt helper), written from
// the program's callers: only the members they use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HZH_Controls
{
    public static class Ext
    {
        /// <summary>Converts a cell value or any object to an int; null or text that is no number gives 0.</summary>
        public static int ToInt(this object value)
        {
            if (value == null) return 0;
            int result;
            return int.TryParse(value.ToString().Trim(), out result) ? result : 0;
        }
    }
}

namespace HZH_Controls.Controls
{
    /// <summary>A round signal lamp filled with its first LampColor; callers assign into LampColor.</summary>
    public class UCSignalLamp : UserControl
    {
        private readonly Color[] lampColor = new Color[] { Color.Gray };
        private readonly Timer refresh = new Timer { Interval = 500 };

        public UCSignalLamp()
        {
            DoubleBuffered = true;
            Size = new Size(30, 30);
            refresh.Tick += (s, e) => Invalidate();
            refresh.Start();
        }

        public Color[] LampColor { get { return lampColor; } }

        public int TwinkleSpeed { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int d = Math.Max(1, Math.Min(Width, Height) - 2);
            using (var brush = new SolidBrush(lampColor[0]))
            {
                e.Graphics.FillEllipse(brush, (Width - d) / 2, (Height - d) / 2, d, d);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) refresh.Dispose();
            base.Dispose(disposing);
        }
    }
}
