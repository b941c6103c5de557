/*
 * Opens the chosen firmware file, resets the shared transfer counters in Program.global_data and
 * then selects the update item for the RS485 read/write thread. A 100 ms timer then copies that
 * thread's rate and step onto the bar and the step label. Every value is written before
 * RS485_Data_Set_Item is set, so they are all in place when the update mode is selected.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.ConnectStyle_CAN;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// RS485固件升级: 选择固件文件后由读写线程的 Update_Firmware_Mode 项
    /// (Process_RS485_Data.Process_Update_Firmware) 从 fsRead 发送，页面显示其进度与步骤。
    /// </summary>
    public partial class Firmware_Update_RS485 : UIPage
    {
        /// <summary>
        /// Static so the sending code reads the same stream; only one is open at a time because
        /// each update click closes the previous one first.
        /// </summary>
        public static FileStream fsRead;
        public UITextBox TxtFilePath = new UITextBox { Width = 500 };
        public UIButton BtnSelectFile = new UIButton { AutoSize = true };
        public UIButton BtnUpdate = new UIButton { AutoSize = true };
        public UIProcessBar uiProcessBar1 = new UIProcessBar { Width = 500 };
        public UILabel LabStep = new UILabel { AutoSize = true };
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so the tick handler can set controls directly;
        /// it starts on the first update click.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };

        /// <summary>
        /// Upper_Update_Step_RS485 0-7 对应的提示。
        /// </summary>
        private static readonly string[] StepKeys =
        {
            "U485_正在请求电池进入更新模式",
            "U485_电池已应答，即将发送文件名称及大小",
            "U485_电池已应答，即将发送文件",
            "U485_固件更新开始",
            "U485_固件更新中,请稍等",
            "U485_固件正在校验中,请稍等",
            "U485_固件校验成功,即将进入复位",
            "U485_固件更新成功",
        };

        public Firmware_Update_RS485()
        {
            Text = Language.SelectLanguage("F_485通信更新");
            BtnSelectFile.Text = Language.SelectLanguage("F_固件路径");
            BtnUpdate.Text = Language.SelectLanguage("F_单击更新");
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { BtnSelectFile, TxtFilePath, BtnUpdate, new UILabel { Text = Language.SelectLanguage("F_更新进度"), AutoSize = true }, uiProcessBar1, LabStep });
            Controls.Add(panel);
            BtnSelectFile.Click += BtnSelectFile_Click;
            BtnUpdate.Click += BtnUpdate_Click;
            timer.Tick += (s, e) =>
            {
                uiProcessBar1.Value = Program.global_data.Upper_Update_Rate_RS485;
                // Upper_Update_Step_RS485 must stay within 0–7, the eight entries of StepKeys; the
                // chosen entry is a key passed to SelectLanguage, not shown text.
                LabStep.Text = Language.SelectLanguage(StepKeys[Program.global_data.Upper_Update_Step_RS485]);
            };
        }

        private void BtnSelectFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK) TxtFilePath.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// 打开文件，填写路径、长度与起始位置，复位进度，然后把升级交给读写线程。
        /// </summary>
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            // Style 2 is the RS485 link, the same value Historical_Data uses for its RS485 branch.
            if (Program.global_data.Upper_Connect_Style != 2)
            {
                Process_CAN_Data.uIPage.ShowErrorTip(Language.SelectLanguage("F_当前连接方式不是RS485通信，请选择合适的通信方式重新操作"));
                return;
            }
            // Closes a stream left from an earlier update before the static field is replaced.
            fsRead?.Close();
            // FileMode.Open needs an existing file; FileStream throws for an empty or missing path
            // before any global state is touched.
            fsRead = new FileStream(TxtFilePath.Text, FileMode.Open, FileAccess.Read);
            Program.global_data.RS485_Updata_Firmware_FilePath = TxtFilePath.Text;
            Program.global_data.RS485_Updata_Firmware_Length = fsRead.Length;
            // Zeroing fileStart and FrameNumber restarts the transfer from the first byte and the
            // first frame.
            Program.global_data.fileStart = 0;
            Program.global_data.FrameNumber = 0;
            Program.global_data.Upper_Update_Rate_RS485 = 0;
            Program.global_data.Upper_Update_Step_RS485 = 0;
            // Set last, after the path, length and counters are in place.
            Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Update_Firmware_Mode;
            timer.Start();
        }
    }
}
