/*
 * Provides the CAN firmware update page: the user picks a file and a target, and clicking update
 * hands them to Process_UpData_Task through its static updata_struct. The click handler checks
 * only that the connection style is CAN, sets the shared CanIsDownload flag, creates the update
 * and display tasks, and starts a 100 ms timer. Each tick copies Upper_Update_Rate_CAN into the
 * progress bar. Once the update thread is no longer alive, the tick clears CanIsDownload and stops
 * the timer.
 */
using System;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.ConnectStyle_CAN;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// CAN固件升级: 选择固件文件与升级对象后由 Process_UpData_Task (0x7FF / 0x6FF) 发送，
    /// Process_UpDataDisplay_Task 把升级步骤写入 ScrollingText_CAN_Update。
    /// </summary>
    public partial class Firmware_Update_CAN : UIPage
    {
        /// <summary>
        /// Each constructor call sets this to the newest page; it is null before one is built.
        /// </summary>
        public static Firmware_Update_CAN firmware_update_can;
        public UILabel ScrollingText_CAN_Update = new UILabel { AutoSize = true };
        public UITextBox TxtFilePath = new UITextBox { Width = 500 };
        public UIButton BtnSelectFile = new UIButton { AutoSize = true };
        /// <summary>
        /// 升级对象，索引即 DeviceSelect: 0 电池，1 Master。
        /// </summary>
        public UIComboBox CmbDevice = new UIComboBox { DropDownStyle = UIDropDownStyle.DropDownList };
        public UIButton BtnUpdate = new UIButton { AutoSize = true };
        public UIProcessBar uiProcessBar1 = new UIProcessBar { Width = 500 };
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and may set uiProcessBar1
        /// directly. It runs only from an update click until the update thread is found dead.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };

        public Firmware_Update_CAN()
        {
            firmware_update_can = this;
            Text = Language.SelectLanguage("F_CAN通信更新");
            BtnSelectFile.Text = Language.SelectLanguage("F_固件路径");
            BtnUpdate.Text = Language.SelectLanguage("F_单击更新");
            CmbDevice.Items.AddRange(new object[] { "电池", "Master" });
            // Index 0 is preselected, so DeviceSelect is never -1 when update is clicked on a
            // fresh page.
            CmbDevice.SelectedIndex = 0;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { BtnSelectFile, TxtFilePath, CmbDevice, BtnUpdate, new UILabel { Text = Language.SelectLanguage("F_更新进度"), AutoSize = true }, uiProcessBar1, ScrollingText_CAN_Update });
            Controls.Add(panel);
            BtnSelectFile.Click += BtnSelectFile_Click;
            BtnUpdate.Click += BtnUpdate_Click;
            timer.Tick += (s, e) =>
            {
                // The rate is sampled once per 100 ms tick, so the bar can trail the real progress
                // by up to one interval.
                uiProcessBar1.Value = Program.global_data.Upper_Update_Rate_CAN;
                // 升级线程结束(成功或多次无应答)后恢复 CAN 轮询
                if (!Process_UpData_Task.t.IsAlive)
                {
                    Program.global_data.CanIsDownload = false;
                    timer.Stop();
                }
            };
        }

        private void BtnSelectFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // On cancel the previous path is left in the box.
                if (dialog.ShowDialog() == DialogResult.OK) TxtFilePath.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// 暂停 CAN 轮询，启动升级与显示线程，再填写 updata_struct 开始请求进入更新模式。
        /// </summary>
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            // Only style 1 is accepted here. Any other style shows the error tip and returns
            // before CanIsDownload, the tasks or updata_struct are touched.
            if (Program.global_data.Upper_Connect_Style != 1)
            {
                Process_CAN_Data.uIPage.ShowErrorTip(Language.SelectLanguage("F_当前连接方式不是CAN通信，请选择合适的通信方式重新操作"));
                return;
            }
            // The flag is raised before the tasks start; only the timer tick clears it again,
            // after the update thread ends.
            Program.global_data.CanIsDownload = true;
            new Process_UpData_Task();
            new Process_UpDataDisplay_Task();
            Process_UpData_Task.updata_struct.file = TxtFilePath.Text;
            Process_UpData_Task.updata_struct.DeviceSelect = CmbDevice.SelectedIndex;
            // The status is written after file and DeviceSelect, so both are already in
            // updata_struct when it becomes 1.
            Process_UpData_Task.updata_struct.UpDataStatus = 1;
            // The timer starts last, so its first check of the update thread comes 100 ms after
            // the thread is created.
            timer.Start();
        }
    }
}
