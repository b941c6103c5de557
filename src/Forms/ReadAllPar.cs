using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.ConnectStyle_CAN;
using BradaVex.ConnectStyle_RS485;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 全部参数读写: reads every parameter group (0x80) into a file and writes such a file back
    /// (0x81), over RS485. A group is 128 bytes and the 0x81 frame names 8 groups (its byte 4), so
    /// a file holds groups 0..7 one after another, 1024 bytes.
    /// </summary>
    public partial class ReadAllPar : UIPage
    {
        public static ReadAllPar readAllPar;
        public UITextBox TxtParVersion = new UITextBox();
        private readonly UILabel LabParVersion = new UILabel();
        private readonly UIButton BtnGetParVersion = new UIButton();
        private readonly UIButton BtnReadAll = new UIButton();
        private readonly UIButton BtnWriteAll = new UIButton();

        public const int GroupCount = 8;
        public const int GroupSize = 128;

        public ReadAllPar()
        {
            readAllPar = this;
            LabParVersion.Text = Language.SelectLanguage("Z_版本");
            LabParVersion.SetBounds(20, 20, 80, 30);
            TxtParVersion.SetBounds(100, 20, 320, 30);
            BtnGetParVersion.Text = Language.SelectLanguage("D_读取");
            BtnGetParVersion.SetBounds(430, 20, 100, 30);
            BtnReadAll.Text = Language.SelectLanguage("P_参数读取");
            BtnReadAll.SetBounds(100, 70, 150, 30);
            BtnWriteAll.Text = Language.SelectLanguage("D_设置");
            BtnWriteAll.SetBounds(270, 70, 150, 30);
            Controls.AddRange(new Control[] { LabParVersion, TxtParVersion, BtnGetParVersion, BtnReadAll, BtnWriteAll });
            Text = "ReadAllPar";

            // The reply fills TxtParVersion (CircularBuffer 0x09 on RS485, Process_Data_Task 0x680 on CAN).
            BtnGetParVersion.Click += (sender, e) => ParVersionFunc.GetParVersion();
            BtnReadAll.Click += BtnReadAll_Click;
            BtnWriteAll.Click += BtnWriteAll_Click;
        }

        private void BtnReadAll_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "bin|*.bin", FileName = $"{Program.bms_rev_basic_info.BmsParVersion}".Replace("\0", "") + ".bin" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Task.Run(() => ReadAll(dialog.FileName));
            }
        }

        private void BtnWriteAll_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog { Filter = "bin|*.bin" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Task.Run(() => WriteAll(dialog.FileName));
            }
        }

        /// <summary>
        /// Requests the groups one by one, each reply within 1 s (CircularBuffer appends its 128 bytes
        /// to GetAllDataList and raises isGetAllData), then saves the bytes to path. Background
        /// polling pauses meanwhile. False when a group does not answer or the file can't be written.
        /// </summary>
        public bool ReadAll(string path)
        {
            Program.global_data._485isSend = false;
            Program.bms_rev_basic_info.GetAllDataList.Clear();
            bool ok = true;
            for (int i = 0; i < GroupCount && ok; i++)
            {
                Program.bms_rev_basic_info.isGetAllData = false;
                Process_RS485_Data.Process_Read_All_Par((byte)i);
                ok = SpinWait.SpinUntil(() => Program.bms_rev_basic_info.isGetAllData, 1000);
            }
            Program.global_data._485isSend = true;
            ok = ok && Save.SaveListToBinFile(path, Program.bms_rev_basic_info.GetAllDataList);
            if (ok) Process_CAN_Data.uIPage.ShowSuccessTip(Language.SelectLanguage("CAN_成功提示"), 2000);
            else Process_CAN_Data.uIPage.ShowErrorTip(Language.SelectLanguage("CAN_失败提示"), 2000);
            return ok;
        }

        /// <summary>
        /// Sends each 128-byte group of the file with its index, 300 ms apart; the pack acknowledges
        /// each with 81 01 01 (a tip from CircularBuffer).
        /// </summary>
        public void WriteAll(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            Program.global_data._485isSend = false;
            for (int i = 0; i * GroupSize < data.Length; i++)
            {
                Process_RS485_Data.Process_Set_All_Par((byte)i, data.Skip(i * GroupSize).Take(GroupSize).ToArray());
                Thread.Sleep(300);
            }
            Program.global_data._485isSend = true;
        }
    }
}
