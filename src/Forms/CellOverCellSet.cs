/*
 * Builds a 24-checkbox grid that turns the selected cells into a 3-byte mask, then sends "set
 * cell" and "read cell" requests over the active connection style (CAN, RS485 or MQTT). Every box
 * toggle recomputes the mask and the cell count through InitCheckBoxValue. The skip-cells combo
 * box drives SkipCells, which decides whether BtnSetCell_Click sends that mask or an all-zero one.
 * RS485 traffic runs on a worker thread inside CallFunction, which toggles shared global flags
 * around each call.
 */
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_CAN;
using BradaVex.ConnectStyle_RS485;
using BradaVex.Class;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BradaVex.Forms
{
    public partial class CellOverCellSet : Form
    {
        /// <summary>
        /// Assigned in CellOverCellSet_Load, so it refers to the most recently loaded instance and
        /// stays null until a form has loaded.
        /// </summary>
        public static CellOverCellSet cellOverCellSet;
        private bool _SkipCells;
        public List<CheckBox> CheckBoxs = new List<CheckBox>();
        /// <summary>
        /// Three bytes because 24 boxes give 24 bits; it is rebuilt on every checkbox change.
        /// </summary>
        private byte[] cellMask = new byte[3];
        public CellOverCellSet()
        {
            InitializeComponent();
        }

        private void CellOverCellSet_Load(object sender, EventArgs e)
        {
            cellOverCellSet = this;

            // 每个多选框的尺寸
            int boxWidth = 50;
            int boxHeight = 20;
            int left = 10;
            int top = 10;
            int perRow = 8; // 每行多少个

            // 创建多选框并添加到面板
            CheckBoxs.Clear();
            for (int i = 0; i < 24; i++)
            {
                CheckBox checkBox = new CheckBox();
                // Boxes 1–4 stay checked and cannot be changed by the user, so their bits are
                // always 1.
                if (i < 4)
                {
                    checkBox.Enabled = false;
                }
                checkBox.Checked = true;
                checkBox.Text = $"{i + 1}";
                checkBox.Size = new System.Drawing.Size(boxWidth, boxHeight);
                checkBox.Location = new System.Drawing.Point(left + (i % perRow) * (boxWidth + 10), top + (i / perRow) * (boxHeight + 10));
                checkBox.CheckedChanged += CheckBox_Click;
                CheckBoxs.Add(checkBox);
                panel1.Controls.Add(checkBox);

                // Runs once per added box, so after the loop the mask and count reflect all 24
                // boxes.
                InitCheckBoxValue();
            }

            // Raises SelectedIndexChanged, which sets SkipCells to false before the first read
            // request goes out.
            uiComboBox_SkipCells.SelectedIndex = 0;

            BtnGetCellFunc();
        }

        public void InitCheckBoxValue()
        {
            string binary = GetBinaryString();
            cellMask = BinaryStringToByteArray(binary);
            Console.WriteLine(string.Join(" ", cellMask));
            TxtCellNum.Text = $"{CheckBoxs.Count(cb => cb.Checked)}";
        }

        private void CheckBox_Click(object sender, EventArgs e)
        {
            InitCheckBoxValue();
        }

        private string GetBinaryString()
        {
            string binaryGroup = "";
            // Walks the list backwards, so box 24 becomes the leftmost, most significant bit and
            // box 1 the lowest bit. With all boxes checked except box 1, cellMask becomes 255 255
            // 254.
            for (int n = (CheckBoxs.Count - 1); n >= 0; n--)
            {
                var item = CheckBoxs[n];

                if (item.Checked)
                    binaryGroup += "1";
                else
                    binaryGroup += "0";
            }

            return binaryGroup;
        }

        /// <summary>
        /// 二进制字符串转byte字节数组
        /// </summary>
        /// <param name="binary"></param>
        /// <returns></returns>
        public static byte[] BinaryStringToByteArray(string binary)
        {
            // Remove any spaces from the input string
            binary = binary.Replace(" ", "");

            // Calculate the number of leading zeros needed
            int leadingZeros = (8 - (binary.Length % 8)) % 8;

            // Pad the binary string with leading zeros
            binary = binary.PadLeft(binary.Length + leadingZeros, '0');

            // The padded length is a multiple of 8. For example, "101" is padded to "00000101" and
            // gives one byte, 5. An empty string gives an empty array.
            byte[] bytes = new byte[binary.Length / 8];

            for (int i = 0; i < bytes.Length; i++)
            {
                string bits = binary.Substring(i * 8, 8);
                bytes[i] = Convert.ToByte(bits, 2);
            }

            return bytes;
        }

        private string ConvertToHex(string binaryString)
        {
            // 将二进制字符串转换为十六进制数
            ulong value = Convert.ToUInt64(binaryString, 2);
            // The hex digits are left-padded to one digit per four bits. For 24 ones this gives
            // "FFFFFF", which the loop below splits into "FF FF FF".
            string hexString = value.ToString("X").PadLeft((int)Math.Ceiling((double)binaryString.Length / 4), '0');

            // 将十六进制字符串转换为两位-两位的形式，并在每两位之间添加空格
            string result = "";
            for (int i = 0; i < hexString.Length; i += 2)
            {
                if (i > 0)
                    result += " ";
                result += hexString.Substring(i, 2);
            }

            return result;
        }
        /// <summary>
        /// Blocks its thread for about 400 ms in total, so it is only called inside Task.Run. The
        /// flags are switched before the action and restored after it.
        /// </summary>
        private static void CallFunction(Action action)
        {
            Process_RS485_Data.isDatail_Info_Update = true;
            Program.global_data._485isSend = false;

            Thread.Sleep(200);

            action();

            Thread.Sleep(200);

            Program.global_data._485isSend = true;
            Process_RS485_Data.isDatail_Info_Update = false;
        }
        public bool SkipCells
        {
            get
            {
                return _SkipCells;
            }
            set
            {
                _SkipCells = value;

                // panel1 holds the checkboxes, so this ties their enabled state to the skip-cells
                // choice.
                TaskUpdateControlStatus.UpdateEnable(panel1, value);
            }
        }
        private async void BtnSetCell_Click(object sender, EventArgs e)
        {
            // The first option sends an empty mask; the boxes' mask in cellMask is kept for the second.
            byte[] mask = SkipCells ? cellMask : new byte[3];

            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1:
                    // Convert.ToByte throws if the count text is not a number from 0 to 255. The
                    // count is normally 0–24, because it is filled from the checked boxes.
                    Process_Data_Task.CanSendData(1888, new byte[] { 0x56, 0x78, 0x04, Convert.ToByte(TxtCellNum.Text), mask[0], mask[1], mask[2] });
                    break;
                case 2:
                    await Task.Run(() =>
                    {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.SetCell(TxtCellNum.Text, mask);
                        });
                    });

                    break;
                case 3:
                    // Here the frame returned by SetCell is forwarded over MQTT, whereas the RS485
                    // branch only sends it.
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetCell(TxtCellNum.Text, mask));
                    break;
            }
        }

        public string GetCell()
        {
            //初始化
            byte[] data = new byte[13];

            //包头
            data[0] = 0xcc;
            data[1] = 0xdd;

            //包长
            data[2] = 13;

            //指令码
            data[3] = 0x53;

            //目标地址
            data[4] = 0x78;

            //发送端
            data[5] = 0x00;
            data[6] = 0x00;
            data[7] = 0x00;

            data[8] = 0x00;
            data[9] = 0x00;

            //数据和
            for (int i = 0; i < 10; i++)
            {
                // Byte compound assignment wraps modulo 256: 0xCC+0xDD+13+0x53+0x78 = 641, which
                // stores 0x81.
                data[10] += data[i];
            }

            data[11] = 0x0d; data[12] = 0x0a;

            // In MQTT mode the frame is returned as an uppercase hex string without dashes, e.g.
            // "CCDD0D53780000000000810D0A", and nothing is written to the port.
            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(data, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    // The frame is written only while connected. Write errors are logged and the
                    // method still returns an empty string.
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(data, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
            }

            return "";
        }
        private async void BtnGetCell_Click(object sender, EventArgs e)
        {
            BtnGetCellFunc();
        }

        /// <summary>
        /// Also called from Load, so a read request goes out as soon as the form opens. Only styles
        /// 1–3 send anything.
        /// </summary>
        public async void BtnGetCellFunc()
        {
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1:
                    Process_Data_Task.CanSendData(1889, new byte[] { 0x4E, 0x56, 0x78, 0x00, 0x00, 0x00, 0x00 });
                    break;
                case 2:
                    await Task.Run(() =>
                    {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.GetCell();
                        });
                    });
                    break;
                case 3:
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.GetCell());
                    break;
            }
        }
        private void uiComboBox_SkipCells_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any other index, such as -1 when nothing is selected, leaves SkipCells unchanged.
            switch (uiComboBox_SkipCells.SelectedIndex)
            {
                case 0:
                    SkipCells = false;
                    break;
                case 1:
                    SkipCells = true;
                    break;
            }
        }
    }
}
