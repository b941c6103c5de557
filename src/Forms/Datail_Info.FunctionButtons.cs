/*
 * Drives the detail page's startup, its command buttons and the barcode popups for a connected
 * battery unit. Each command handler branches on Program.global_data.Upper_Connect_Style: 1 (CAN)
 * sends raw frames through Process_Data_Task.CanSendData, 2 (RS485) runs a Process_RS485_Data call
 * on a pool thread wrapped in CallFunction, and 3 (MQTT) either sends that call's result through
 * NOVA_Mqtt or invokes it directly. Set handlers first copy the text box into the shared
 * Program.rs485_set_value and then dispatch. Focus handlers raise isInput* flags while a box is
 * being edited, and a click in the basic-data value column clears isAutoUpdate.
 */
using log4net;
using Newtonsoft.Json.Linq;
using BradaVex.Class;
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_CAN;
using BradaVex.ConnectStyle_RS485;
using Sunny.UI;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using Thread = System.Threading.Thread;

namespace BradaVex.Forms
{
    public partial class Datail_Info : UIPage
    {
        #region 语言

        private void Language_Update()
        {
            // Columns are addressed by index, so the cell grid needs at least five columns and the
            // basic-data grid at least three when this runs.
            BtnReadB1.Text = Language.SelectLanguage("D_获取单体");
            uiTitlePanel4.Text = Language.SelectLanguage("D_工厂模式/pack编码");
            uiTitlePanel1.Text = Language.SelectLanguage("D_单体采样校准(单位:mV)");
            DataGridView_Cell_Corrent.Columns[0].HeaderCell.Value = Language.SelectLanguage("D_单体");
            DataGridView_Cell_Corrent.Columns[1].HeaderCell.Value = Language.SelectLanguage("D_采集值");
            DataGridView_Cell_Corrent.Columns[2].HeaderCell.Value = Language.SelectLanguage("D_校准值");
            DataGridView_Cell_Corrent.Columns[3].HeaderCell.Value = Language.SelectLanguage("D_读取");
            DataGridView_Cell_Corrent.Columns[4].HeaderCell.Value = Language.SelectLanguage("D_校准");
            uiButton2.Text = Language.SelectLanguage("D_预留");
            uiTitlePanel5.Text = Language.SelectLanguage("D_基本参数设置");
            DataGridView_Basic_Data_Corrent.Columns[0].HeaderCell.Value = Language.SelectLanguage("D_项目");
            DataGridView_Basic_Data_Corrent.Columns[1].HeaderCell.Value = Language.SelectLanguage("D_项目值");
            DataGridView_Basic_Data_Corrent.Columns[2].HeaderCell.Value = Language.SelectLanguage("D_校准");
            uiTitlePanel3.Text = Language.SelectLanguage("D_快捷按钮");
            Button_Get_All_Info.Text = Language.SelectLanguage("D_数据一键更新");
            uiButton2.Text = Language.SelectLanguage("D_单体电压一键校准");
            LabFactory.Text = Language.SelectLanguage("D_工厂模式");
            LabMac.Text = Language.SelectLanguage("D_MAC地址");
            LabBarcode.Text = Language.SelectLanguage("D_电池编码");
            LabUserSn.Text = Language.SelectLanguage("D_用户SN");
            uiButton3.Text = Language.SelectLanguage("D_工厂模式");
            uiButton8.Text = Language.SelectLanguage("D_非工厂模式");
            BtnSetMAC.Text = Language.SelectLanguage("D_设置");
            BtnReadMAC.Text = Language.SelectLanguage("D_读取");
            uiButton10.Text = Language.SelectLanguage("D_设置");
            uiButton9.Text = Language.SelectLanguage("D_读取");
            BtnSetBarCode.Text = Language.SelectLanguage("D_设置");
            BtnReadBarCode.Text = Language.SelectLanguage("D_读取");
            BtnSetAPN.Text = Language.SelectLanguage("D_设置");
            BtnReadAPN.Text = Language.SelectLanguage("D_读取");
        }

        #endregion 语言

        #region 构造函数&Load

        /// <summary>
        /// 加载
        /// </summary>
        private void Datail_Info_Load(object sender, EventArgs e)
        {
            
            // Both grids are built first, then GetValue runs, and only then are the combo-box
            // choices added from the dictionaries.
            InitDataGridView_Cell_Corrent();
            InitDataGridView_Basic_Data_Corrent();
            GetValue();
            // The first argument is passed as given to AddBatteryModelConBox together with the
            // dictionary whose entries fill that combo box.
            AddBatteryModelConBox(6,  dicBatteryModel);
            AddBatteryModelConBox(8, controllerProtocolType);
            AddBatteryModelConBox(9, controllerProtocol);
            AddBatteryModelConBox(10, controlProtocolType);
            AddBatteryModelConBox(16, SwitchModelDic);
            // In master mode the two layout columns split the width 50/50; otherwise column 0 gets
            // zero width and column 1 takes all of it.
            if (Program.isMasterMode == true)
            {
                uiTableLayoutPanel6.ColumnStyles[0].SizeType = SizeType.Percent;
                uiTableLayoutPanel6.ColumnStyles[0].Width = 50;
                uiTableLayoutPanel6.ColumnStyles[1].SizeType = SizeType.Percent;
                uiTableLayoutPanel6.ColumnStyles[1].Width = 50;
            }
            else
            {
                uiTableLayoutPanel6.ColumnStyles[0].SizeType = SizeType.Percent;
                uiTableLayoutPanel6.ColumnStyles[0].Width = 0;
                uiTableLayoutPanel6.ColumnStyles[1].SizeType = SizeType.Percent;
                uiTableLayoutPanel6.ColumnStyles[1].Width = 100;
            }
            // Subscribed here rather than in the designer, so every load of the page adds one more
            // subscription.
            DataGridView_Basic_Data_Corrent.CellClick += DataGridView_Basic_CellClick;
            // The page is showing: refresh it from the received values for three ticks.
            Timer_1000_Datail_Update_Enter_Times = 0;
            Timer_1000_Datail_Update.Start();
        }
        private void DataGridView_Basic_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, so only clicks on data cells in the value column
            // (index 1) stop auto-update. Nothing in this file sets isAutoUpdate back to true.
            if (e.RowIndex >= 0 && e.ColumnIndex==1)
            {
                isAutoUpdate = false;
            }
        }
        #endregion 构造函数&Load

        #region 转换

        /// <summary>
        /// 字节转换为16进值的字符串
        /// </summary>
        /// <param name="bytes">字节数组</param>
        /// <returns>16进制字符串</returns>
        public static string BytesToHex(byte[] bytes)
        {
            // BitConverter gives upper-case pairs joined by dashes, e.g. {0x1A, 0x2B} becomes
            // "1A-2B", and removing the dashes leaves "1A2B". An empty array gives "", and a null
            // array throws ArgumentNullException.
            return BitConverter.ToString(bytes).Replace("-", "");
        }
        #endregion 转换

        #region 功能按键

        /// <summary>
        /// 工厂模式
        /// </summary>
        private async void uiButton3_Click(object sender, EventArgs e)
        {
            // Language 1 stores the English label; any other value stores the Chinese one.
            if (Program.global_data.Language == 1)
            {
                Program.rs485_set_value.Set_Factory_Mode = "Factory Mode";
            }
            else
            {
                Program.rs485_set_value.Set_Factory_Mode = "工厂模式";
            }

            // For CAN the frame is sent on the UI thread. For RS485 the call runs on a pool thread
            // and is awaited, so the handler resumes on the UI thread afterwards. For MQTT the
            // bytes returned by Process_Set_Factory_Mode are published.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1:
                    Process_Data_Task.CanSendData(0x767, new byte[7] { 0x4e, 0x56, 0x89, 0x00, 0x00, 0x00, 0x00 });
                    break;

                case 2:
                    await Task.Run(() =>
                    {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.Process_Set_Factory_Mode();//工厂模式
                        });
                    });
                    break;

                case 3:
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_Factory_Mode());//工厂模式
                    break;
            }
        }

        /// <summary>
        /// 退出工程模式
        /// </summary>
        private async void uiButton8_Click(object sender, EventArgs e)
        {
            // The mode string is stored before any send. The RS485 and MQTT branches call the same
            // method as the enter-mode handler, so this string is the only difference there
            // between entering and leaving factory mode.
            if (Program.global_data.Language == 1)
            {
                Program.rs485_set_value.Set_Factory_Mode = "Non-Factory Mode";
            }
            else
            {
                Program.rs485_set_value.Set_Factory_Mode = "非工厂模式";
            }

            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1:
                    // Differs from the enter-mode frame only in its third byte.
                    Process_Data_Task.CanSendData(0x767, new byte[7] { 0x4e, 0x56, 2, 00, 00, 0x00, 0x00 });
                    break;

                case 2:
                    await Task.Run(() =>
                    {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.Process_Set_Factory_Mode();//工厂模式
                        });
                    });
                    break;

                case 3:
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_Factory_Mode());//工厂模式
                    break;
            }
        }

        #region Pack_SN 电池pack编码
         
        /// <summary>pack编码设置
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void uiButton10_Click(object sender, EventArgs e)
        {
            // An empty serial stops here with a warning, so no frames or requests are sent.
            if ((txt_PackSN.Text == null) || (txt_PackSN.Text.Length == 0))
            {
                if (Program.global_data.Language == 1)
                {
                    Process_CAN_Data.uIPage.ShowWarningDialog("Operation Exception Prompt", "Enter the full battery pack code on the left and reset it！", UIStyle.Orange);
                }
                else
                {
                    Process_CAN_Data.uIPage.ShowWarningDialog("操作异常提示", "请在左侧输入完整电池包编码并重新设置！", UIStyle.Orange);
                }

                return;
            }

            try
            {
                // Stored in the shared settings object, which the RS485 and MQTT set calls below
                // and the CAN comparison after the wait all work from.
                Program.rs485_set_value.Set_PACK_SN = txt_PackSN.Text.ToString();

                if (Program.global_data.Language == 1)
                {
                    // The tip appears for 1000 ms before the send starts, whichever link is
                    // selected.
                    ShowSuccessTip("The battery pack number is being set. The setting result will be returned later!", 1000);
                }
                else
                {
                    ShowSuccessTip("电池包编码正在设置中，稍后返回设置结果!", 1000);
                }

                switch (Program.global_data.Upper_Connect_Style)
                {
                    case 1://CAN
                        // The shared Pack_SN buffer is replaced with a fresh 60-byte array before
                        // any frame goes out.
                        Process_Data_Task.Pack_SN = new byte[60];//pack编码
                        byte[] snBytes = new byte[100];
                        byte[] paddedSn = new byte[100];
                        int Frame_Num = 0;
                        // ASCII encoding gives one byte per character, and any non-ASCII character
                        // becomes '?'. So the byte count always equals Set_PACK_SN.Length, and
                        // indexing snBytes by the string length stays in range.
                        snBytes = Encoding.ASCII.GetBytes(Program.rs485_set_value.Set_PACK_SN);//转换
                        // Copies the serial's bytes and zero-fills the rest of the 100-byte
                        // buffer, so the last frame's unused slots read as 0.
                        for (int i = 0; i < 100; i++)
                        {
                            if (i < Program.rs485_set_value.Set_PACK_SN.Length)
                            {
                                paddedSn[i] = snBytes[i];
                            }
                            else
                            {
                                paddedSn[i] = 0;
                            }
                        }
                        Frame_Num = 0;
                        // Frame count rounds up to whole 5-character chunks: (length + 4) / 5. A
                        // 12-character serial gives 16 / 5 = 3 frames, the last one carrying 2
                        // characters and 3 zero bytes. The serial must stay within 100 characters
                        // so that 5 * Frame_Num + 4 stays inside paddedSn.
                        for (Frame_Num = 0; Frame_Num < (Program.rs485_set_value.Set_PACK_SN.Length + 4) / 5; Frame_Num++)
                        {
                            // Each 7-byte frame carries the total serial length, a frame number
                            // starting at 1, then five characters. For "ABCDEFGHIJKL", frame 2
                            // carries 12, 2, 'F', 'G', 'H', 'I', 'J'.
                            Process_Data_Task.CanSendData(0x756, new byte[] { (byte)(Program.rs485_set_value.Set_PACK_SN.Length), (byte)(Frame_Num + 1), paddedSn[5 * Frame_Num + 0], paddedSn[5 * Frame_Num + 1], paddedSn[5 * Frame_Num + 2], paddedSn[5 * Frame_Num + 3], paddedSn[5 * Frame_Num + 4] });
                            // Frames are 50 ms apart, and the whole CAN branch runs on the UI
                            // thread, so the page does not respond during the frames and the
                            // 2-second wait that follows.
                            System.Threading.Thread.Sleep(50);
                        }
                        Thread.Sleep(2000);

                        // Success is judged only by whether the received PACK_SN matches the text
                        // sent by the end of the 2-second wait. A reply that arrives later still
                        // shows the failure dialog.
                        if (Program.bms_rev_basic_info.PACK_SN.Equals(Program.rs485_set_value.Set_PACK_SN))
                        {
                            Process_CAN_Data.uIPage.ShowSuccessDialog("成功提示", $"恭喜您PackSn设置成功!", UIStyle.Green);
                        }
                        else
                        {
                            Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", $"很抱歉，PackSn设置失败!", UIStyle.Red);
                        }
                        break;

                    case 2://485
                        await Task.Run(() =>
                        {
                            CallFunction(() =>
                            {
                                Process_RS485_Data.Process_Set_Pack_SN();
                            });
                        });

                        break;

                    case 3://MQTT
                        // Called directly on the UI thread; its return value is not used here.
                        Process_RS485_Data.Process_Set_Pack_SN();
                        break;
                }
            }
            catch
            {

            }
        }

        private void uiButton9_Click(object sender, EventArgs e)
        {
            // Reading the serial does nothing over CAN. The RS485 task is started but not awaited,
            // so the handler returns at once.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1://CAN
                    break;

                case 2://485
                    Task.Run(() => {
                        CallFunction(() => 
                        {
                            Process_RS485_Data.Process_Read_Pack_SN();
                        });
                    });
                    break;

                case 3://MQTT
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_Pack_SN());
                    break;
            }
        }
        #endregion

        private void txt_PackSN_TextChanged(object sender, EventArgs e)
        {
            // Shows the live character count next to the box.
            txt_packSnLength.Text = txt_PackSN.Text.Length.ToString();
        }

        private void txt_PackSN_Enter(object sender, EventArgs e)
        {
            // True only while the serial box has focus; the Leave handler resets it.
            isInputPackSN = true;
        }

        private void txt_PackSN_Leave(object sender, EventArgs e)
        {
            isInputPackSN = false;
        }

        private void uiButton1_Click(object sender, EventArgs e)
        {
        }

        private void DataGridView_Basic_Data_Corrent_MouseMove(object sender, MouseEventArgs e)
        {
            
        }

        private void DataGridView_Basic_Data_Corrent_MouseLeave(object sender, EventArgs e)
        {
        }
            #region APN 
        private async void txt_APN_TextChanged(object sender, EventArgs e)
        {
            // Updates the APN length label on every edit.
            txt_APNLength.Text = txt_APN.Text.Length.ToString();
        }

        private async void BtnSetAPN_Click(object sender, EventArgs e)
        {
            // An APN shorter than 4 characters is rejected before it is stored or sent.
            if ((txt_APN.Text == null) || (txt_APN.Text.Length < 4))
            {
                if (Program.global_data.Language == 1)
                {
                    Process_CAN_Data.uIPage.ShowWarningDialog("Operation Exception Prompt", "Enter the full battery pack code on the left and reset it！", UIStyle.Orange);
                }
                else
                {
                    Process_CAN_Data.uIPage.ShowWarningDialog("操作异常提示", "请在左侧输入完整APN编码并重新设置！", UIStyle.Orange);
                }

                return;
            }

            try
            {
                Program.rs485_set_value.Set_APN = txt_APN.Text.ToString();

                if (Program.global_data.Language == 1)
                {
                    ShowSuccessTip("The battery pack number is being set. The setting result will be returned later!", 1000);
                }
                else
                {
                    ShowSuccessTip("APN编码正在设置中，稍后返回设置结果!", 1000);
                }

                // With CAN selected no branch matches, so the APN is stored and the tip shown, but
                // nothing is sent.
                switch (Program.global_data.Upper_Connect_Style)
                {
                    case 2://485
                        await Task.Run(() =>
                        {
                            CallFunction(() =>
                            {
                                Process_RS485_Data.Process_Set_APN();
                            });
                        });

                        break;

                    case 3://MQTT
                        Process_RS485_Data.Process_Set_APN();
                        break;
                }
            }
            catch
            {

            }
        }

        private void BtnReadAPN_Click(object sender, EventArgs e)
        {
            // Only the RS485 link reads the APN; the CAN and MQTT choices do nothing.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1://CAN
                    break;

                case 2://485
                    Task.Run(() => {
                        CallFunction(() => 
                        {
                            Process_RS485_Data.Process_Read_APN();
                        });
                    });
                    break;

                case 3://MQTT
                    break;
            }
        }
        #endregion
        private void BtnReset_Click(object sender, EventArgs e)
        {
            // RS485 calls Process_ReSet on a pool thread, while MQTT publishes the result of
            // MqttProcess_5SWarkUp instead; CAN sends nothing.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1://CAN
                    break;

                case 2://485
                    Task.Run(() => {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.Process_ReSet();
                        });
                    });
                    break;

                case 3://MQTT
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.MqttProcess_5SWarkUp());
                    break;
            }
        }

        private void BtnShutdown_Click(object sender, EventArgs e)
        {
            // Only the RS485 link issues the close command; the CAN and MQTT choices do nothing.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1://CAN
                    break;

                case 2://485
                    Task.Run(() => {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.Process_CloseBms();
                        });
                    });
                    break;

                case 3://MQTT

                    break;
            }
        }
        #region 系列号
/// <summary>
/// 系列号
/// </summary>
        private void txt_BarCode_TextChanged(object sender, EventArgs e)
        {
            // Shows the live character count of the user SN box.
            txt_BarCodeLength.Text = txt_BarCode.Text.Length.ToString();
        }
        private async void BtnSetBarCode_Click(object sender, EventArgs e)
        {
            // An empty user SN is rejected with a warning; the warning reuses the battery pack
            // code text.
            if ((txt_BarCode.Text == null) || (txt_BarCode.Text.Length == 0))
            {
                if (Program.global_data.Language == 1)
                {
                    Process_CAN_Data.uIPage.ShowWarningDialog("Operation Exception Prompt", "Enter the full battery pack code on the left and reset it！", UIStyle.Orange);
                }
                else
                {
                    Process_CAN_Data.uIPage.ShowWarningDialog("操作异常提示", "请在左侧输入完整电池包编码并重新设置！", UIStyle.Orange);
                }
                return;
            }

            try
            {
                // Unlike the pack serial handler, no progress tip is shown before the send.
                Program.rs485_set_value.Set_BarCode = txt_BarCode.Text.ToString();
                // CAN is not handled, so the value is stored but not sent. MQTT calls the set
                // method directly on the UI thread.
                switch (Program.global_data.Upper_Connect_Style)
                {
                    case 2://485
                        await Task.Run(() =>
                        {
                            CallFunction(() =>
                            {
                                Process_RS485_Data.Process_Set_BarCode();
                            });
                        });
                        break;

                    case 3://MQTT
                        Process_RS485_Data.Process_Set_BarCode();
                        break;
                }
            }
            catch
            {

            }
        }

        private void BtnReadBarCode_Click(object sender, EventArgs e)
        {
            // Over CAN this does nothing; RS485 reads on a pool thread; MQTT publishes the bytes
            // returned by Process_Read_BarCode.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1://CAN
                    break;

                case 2://485
                    Task.Run(() => {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.Process_Read_BarCode();
                        });
                    });
                    break;

                case 3://MQTT
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_BarCode());
                    break;
            }
        }
        #endregion

        private void txt_BarCode_Enter(object sender, EventArgs e)
        {
            // True only while the user SN box has focus.
            isInputBarCode = true;
        }

        private void txt_BarCode_Leave(object sender, EventArgs e)
        {
            isInputBarCode = false;
        }
        private void BtnReadMAC_Click(object sender, EventArgs e)
        {
            // The MAC can be read over CAN (a fixed frame on ID 0x784) or RS485, but not over
            // MQTT.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1://CAN
                    Process_Data_Task.CanSendData(0x784, new byte[] { 0x4e, 0x56, 0x00, 0x00, 0x00, 0x00, 0x00 });
                    break;

                case 2://485
                    Task.Run(() => {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.Process_Read_MAC();
                        });
                    });
                    break;

                case 3://MQTT
                    break;
            }
        }

        private void BtnReadB1_Click(object sender, EventArgs e)
        {
            // Only the MQTT link requests cell voltages here; the CAN and RS485 choices do
            // nothing.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1://CAN
                    break;

                case 2://485
                    break;

                case 3://MQTT
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Vol());
                    break;
            }
        }
        private void BtnSetMAC_Click(object sender, EventArgs e)
        {
            // Only RS485 sets the MAC. The box text is passed as typed, with no format or length
            // check in this handler.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1://CAN
                    break;
                case 2://485
                    Task.Run(() => {
                        CallFunction(() =>
                        {
                            Process_RS485_Data.Process_Set_MAC(Txt_MAC.Text);
                        });
                    });
                    break;

                case 3://MQTT

                    break;
            }
        }

        private void Txt_MAC_Enter(object sender, EventArgs e)
        {
            // True only while the MAC box has focus.
            isInputMac = true;
        }

        private void Txt_MAC_Leave(object sender, EventArgs e)
        {
            isInputMac = false;
        }
        #endregion 功能按键 

        private void BtnCellOverCellSet_Click(object sender, EventArgs e)
        {
            CellOverCellSet dialog = new CellOverCellSet();
            // Modal, so this handler waits until the dialog closes.
            dialog.ShowDialog();
        }

        #region MAC&userSN 二维码
        /// <summary>
        /// 显示条形码
        /// </summary>
        /// <param name="str"></param>
        /// <param name="title"></param>
        public void ShowBarCode(string str,string title="")
        {
            // A null or empty value opens no dialog, so clicking a barcode icon next to an empty
            // box has no effect.
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            BarCode barCode = new BarCode(str, title);
            // Modal; the page is blocked until the barcode window is closed.
            barCode.ShowDialog();
        }

        /// <summary>
        /// 获取mac地址的二维码
        /// </summary>
        private void PicGetMacBarcode_Click(object sender, EventArgs e)
        {
            // Each icon handler passes its text box's current contents and a fixed title.
            ShowBarCode(Txt_MAC.Text, "MAC地址");
        }
        /// <summary>
        /// 获取PackSn的二维码
        /// </summary>
        private void PicGetPackSnBarcode_Click(object sender, EventArgs e)
        {
            ShowBarCode(txt_PackSN.Text, "PackSn");
        }
        /// <summary>
        /// 获取用户的二维码
        /// </summary>
        private void PicGetUserBarcode_Click(object sender, EventArgs e)
        {
            ShowBarCode(txt_BarCode.Text, "用户SN");
        }
        /// <summary>
        /// 获取APN的二维码
        /// </summary>
        private void PicGetAPNBarcode_Click(object sender, EventArgs e)
        {
            ShowBarCode(txt_APN.Text, "APN");
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer;
            // the base class is disposed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
