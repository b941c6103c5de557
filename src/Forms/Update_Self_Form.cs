/*
 * Shows a small fixed dialog with a label naming Program.global_data.Ftp_version and a progress
 * bar. Every 100 ms the timer copies the shared Firmware_Self_Minimum, Firmware_Self_Maximum and
 * Firmware_Self_Value fields into the bar, so the download code never touches the controls. The
 * timer stops when the form closes.
 */
using BradaVex.Class;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVex.Forms
{
    /// <summary>
    /// 上位机自更新进度. Shown by Update_Self.Process_Update_Winform on its own thread while
    /// FTPHelper.Download writes Firmware_Self_Minimum/Maximum/Value; a timer shows them here.
    /// </summary>
    public partial class Update_Self_Form : Form
    {
        private readonly Sunny.UI.UILabel uilabel_Update = new Sunny.UI.UILabel();
        public readonly Sunny.UI.UIProcessBar uiProcessBar_Update = new Sunny.UI.UIProcessBar();
        /// <summary>
        /// This Windows Forms timer ticks on the thread that owns the bar, so the tick handler can
        /// set it without Invoke.
        /// </summary>
        private readonly Timer timer_Update = new Timer { Interval = 100 };

        public Update_Self_Form()
        {
            Text = Language.SelectLanguage("F_更新进度");
            ClientSize = new Size(400, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            // Ftp_version is read only once, here, so a later change to it is not shown.
            uilabel_Update.Text = Language.SelectLanguage("F_更新中") + " " + Program.global_data.Ftp_version;
            uilabel_Update.Dock = DockStyle.Top;
            uiProcessBar_Update.Dock = DockStyle.Bottom;
            Controls.Add(uiProcessBar_Update);
            Controls.Add(uilabel_Update);
            timer_Update.Tick += Timer_Update_Tick;
            timer_Update.Start();
            // Stops polling the shared fields once the form is closed.
            FormClosed += (s, e) => timer_Update.Stop();
        }

        private void Timer_Update_Tick(object sender, EventArgs e)
        {
            // Maximum first: Download sets it before it counts Value up to it.
            uiProcessBar_Update.Minimum = Program.global_data.Firmware_Self_Minimum;
            uiProcessBar_Update.Maximum = Program.global_data.Firmware_Self_Maximum;
            uiProcessBar_Update.Value = Program.global_data.Firmware_Self_Value;
        }
    }
}
