// Stand-in for Sunny.UI's UIPage, written from the program's callers: a Form that the main window
// hosts as a page, with the tip and dialog helpers the program calls. A tip is a short-lived
// message; a dialog is a modal message box. Both may be called from worker threads and on a page
// that was never shown, so a tip runs on the first open window's thread and a dialog on the
// calling thread; both are also written to the console.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIPage : Form
    {
        public Color RectColor { get; set; }
        public UIStyle Style { get; set; }
        public Color TitleFillColor { get; set; }
        public Color TitleForeColor { get; set; }

        public void ShowSuccessTip(string text, int delay = 1000, bool floating = true) { Tip("Success", text, delay, Color.FromArgb(110, 190, 40)); }
        public void ShowErrorTip(string text, int delay = 1000, bool floating = true) { Tip("Error", text, delay, Color.FromArgb(230, 80, 80)); }
        public void ShowInfoTip(string text, int delay = 1000, bool floating = true) { Tip("Info", text, delay, Color.FromArgb(80, 160, 255)); }
        public void ShowWarningTip(string text, int delay = 1000, bool floating = true) { Tip("Warning", text, delay, Color.FromArgb(220, 155, 40)); }

        public void ShowErrorDialog(string text, bool showMask = false) { Dialog("Error", "", text, MessageBoxIcon.Error); }
        public void ShowErrorDialog(string title, string text, UIStyle style = UIStyle.Red, bool showMask = false) { Dialog("Error", title, text, MessageBoxIcon.Error); }
        public void ShowWarningDialog(string title, string text, UIStyle style = UIStyle.Orange, bool showMask = false) { Dialog("Warning", title, text, MessageBoxIcon.Warning); }
        public void ShowSuccessDialog(string title, string text, UIStyle style = UIStyle.Green, bool showMask = false) { Dialog("Success", title, text, MessageBoxIcon.Information); }
        public void ShowInfoDialog(string title, string text, UIStyle style = UIStyle.Gray, bool showMask = false) { Dialog("Info", title, text, MessageBoxIcon.Information); }

        private static Form Host()
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f.TopLevel && f.IsHandleCreated && !f.IsDisposed) return f;
            }
            return null;
        }

        private static void Tip(string kind, string text, int delay, Color color)
        {
            Console.WriteLine("[" + kind + " tip] " + text);
            Form host = Host();
            if (host == null) return;
            host.BeginInvoke(new Action(() =>
            {
                var tip = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.Manual,
                    ShowInTaskbar = false,
                    TopMost = true,
                    BackColor = color,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    Name = "UITip",
                };
                tip.Controls.Add(new Label { Text = text, AutoSize = true, ForeColor = Color.White, Padding = new Padding(12) });
                var timer = new Timer { Interval = Math.Max(300, delay) };
                timer.Tick += (s, e) => { timer.Dispose(); tip.Close(); };
                tip.Shown += (s, e) => timer.Start();
                tip.Location = new Point(host.Left + host.Width / 2 - 120, host.Top + host.Height / 2);
                tip.Show(host);
            }));
        }

        private static void Dialog(string kind, string title, string text, MessageBoxIcon icon)
        {
            Console.WriteLine("[" + kind + " dialog] " + title + " " + text);
            MessageBox.Show(text, title, MessageBoxButtons.OK, icon);
        }
    }
}
