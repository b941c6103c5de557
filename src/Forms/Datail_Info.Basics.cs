/*
 * Handles clicks in the basic-parameter grid of the Datail_Info page and turns each click into a
 * device write or read request. A click in column 2 takes the value in column 1 of that row (the
 * system clock for the RTC row), checks it for most rows, stores it in Program.rs485_set_value and
 * sends it. A click in column 3 sends a read request for that row.
 * Program.global_data.Upper_Connect_Style picks the transport: 1 sends a CAN frame built inline
 * through Process_Data_Task.CanSendData, 2 runs a Process_RS485_Data builder through CallFunction
 * on a worker thread, and 3 publishes that builder's return value with NOVA_Mqtt.SendMqttData.
 * Program.global_data.Language set to 1 picks English messages; any other value picks Chinese.
 */
using HZH_Controls;
using HZH_Controls.Controls;
using log4net;
using MQTTnet;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_CAN;
using BradaVex.ConnectStyle_RS485;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace BradaVex.Forms
{
    public partial class Datail_Info : UIPage
	{
        /// <summary>
        /// Click handler for the grid. It does nothing for columns other than 2 and 3, and it never
        /// reads a device reply; it only sends requests. Only the RS485 branches are awaited. The
        /// CAN and 4G branches build and send on the UI thread before the handler returns. Each
        /// value is assigned to Program.rs485_set_value before the range check that follows it, so
        /// a rejected entry can still stay in the stored field.
        /// </summary>
        private async void DataGridView_Basic_Data_Corrent_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {


            // The lambdas for rows 13 to 15 capture this local and pass it to SetPar and ReadPar.
            // A click on the column header gives -1, which matches no case below, so nothing is
            // sent.
            int rowIndex = e.RowIndex;
            // Column 2 is the write action. Every row case reads its input from column 1 of the
            // same row, except the RTC row, which uses the clock.
            if (e.ColumnIndex == 2)
            {
                // This is set on every click in column 2, before the row is looked at, so it is
                // set even when validation rejects the input.
                isAutoUpdate = true;
                // Each row index stands for one fixed parameter, so the case numbers must stay in
                // step with the row order of DataGridView_Basic_Data_Corrent.
                switch (rowIndex)
                {
                    case 0://设置SOC值
                        //进行输入框输入值检查
                        try
                        {
                            // Int32.Parse works on the cell's text. A null cell throws
                            // NullReferenceException from ToString, and text that is not a number
                            // throws FormatException. The catch below handles both.
                            Program.rs485_set_value.Set_SOC = Int32.Parse(DataGridView_Basic_Data_Corrent.Rows[0].Cells[1].Value.ToString());

                        }
                        catch
                        {
                            // The failure is shown by writing the message into the input cell
                            // itself, which replaces what the user typed.
                            if ((Program.global_data.Language == 1))
                            {
                                DataGridView_Basic_Data_Corrent.Rows[0].Cells[1].Value = "Unexpected Error";
                            }
                            else
                            {
                                DataGridView_Basic_Data_Corrent.Rows[0].Cells[1].Value = "异常错误";
                            }
                            return;
                        }
                        // The range is 0 to 100 inclusive. Because Set_SOC was assigned above, a
                        // value such as 150 stays in Program.rs485_set_value even though nothing
                        // is sent.
                        if ((Program.rs485_set_value.Set_SOC < 0) || (Program.rs485_set_value.Set_SOC > 100))
                        {
                            if ((Program.global_data.Language == 1))
                            {
                                // This error goes through the page held in
                                // Process_CAN_Data.uIPage, not through this page's own tip
                                // methods.
                                Process_CAN_Data.uIPage.ShowErrorDialog("Failure Prompt", "Sorry, SOC value is out of range, please re-enter!");
                            }
                            else
                            {
                                Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", "很抱歉，SOC值超范围，请重新输入!");
                            }
                            return;
                        }
                        
                        // The tip lasts 1000 ms and is shown before the request goes out. It does
                        // not depend on whether the send succeeds.
                        if ((Program.global_data.Language == 1))
                        {
                            ShowSuccessTip("The SOC is being calibrated. Calibration results will be returned later!", 1000);
                        }
                        else
                        {
                            ShowSuccessTip("SOC正在校准中，稍后返回校准结果!", 1000);
                        }

                        // Transport selector: 1 is CAN, 2 is RS485 and 3 is 4G. Any other value
                        // falls through, so nothing is sent after the tip.
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                // The SOC goes in the third byte of a seven-byte frame on
                                // identifier 1873. The 0 to 100 check above keeps the byte cast
                                // exact, so an entry of 85 is sent as 0x55.
                                Process_Data_Task.CanSendData(1873, new byte[] { 0x4E, 0x56, (byte)Program.rs485_set_value.Set_SOC, 0x00, 0x00, 0x00, 0x00 });


                                break;
                            case 2://RS485
                                // CallFunction runs on a thread-pool thread through Task.Run.
                                // Awaiting it keeps the UI responsive, and the handler resumes on
                                // the UI context once the RS485 call has finished.
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_SOC()));
                                break;

                            case 3://4G

                                // The 4G path takes the payload returned by the same builder that
                                // the RS485 path calls and publishes it at once on the UI thread,
                                // without awaiting.
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_SOC());
                                break;
                        }
                        break;
                    case 1://设置循环次数
                        try
                        {
                            // ToInt is an extension method from the imported UI libraries. Any
                            // exception it throws lands in the catch below, which writes Error
                            // into the cell.
                            Program.rs485_set_value.Set_CycleTimes = DataGridView_Basic_Data_Corrent.Rows[1].Cells[1].Value.ToInt();
                        }
                        catch
                        {
                            if ((Program.global_data.Language == 1))
                            {
                                DataGridView_Basic_Data_Corrent.Rows[1].Cells[1].Value = "Error";
                            }
                            else
                            {
                                DataGridView_Basic_Data_Corrent.Rows[1].Cells[1].Value = "错误";
                            }
                            return;
                        }
                        // The accepted range is 0 to 1000 inclusive, which fits in the two bytes
                        // the CAN frame carries.
                        if ((Program.rs485_set_value.Set_CycleTimes < 0) || (Program.rs485_set_value.Set_CycleTimes > 1000))
                        {
                            if ((Program.global_data.Language == 1))
                            {
                                // A cycle count out of range is reported in the cell, not in a
                                // dialog as for SOC.
                                DataGridView_Basic_Data_Corrent.Rows[1].Cells[1].Value = "The number of cycles entered is incorrect";
                            }
                            else
                            {
                                DataGridView_Basic_Data_Corrent.Rows[1].Cells[1].Value = "循环次数输入错误";
                            }
                            return;
                        }
                        
                        if ((Program.global_data.Language == 1))
                        {
                            ShowSuccessTip("The number of cycles is being set. The setting result will be returned later!", 1000);
                        }
                        else
                        {
                            ShowSuccessTip("循环次数正在设置中，稍后返回设置结果!", 1000);
                        }
 
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                byte[] cycleBytes = new byte[4];
                                // BitConverter yields the four bytes of the int in the platform
                                // byte order, which is little-endian on common .NET hosts. With
                                // that order, 300 gives 0x2C, 0x01 first.
                                cycleBytes = BitConverter.GetBytes(Program.rs485_set_value.Set_CycleTimes);
                                // Only the low two bytes are sent, in bytes 2 and 3 of the frame
                                // on identifier 1897. For example, 1000 is sent as 0xE8, 0x03.
                                Process_Data_Task.CanSendData(1897, new byte[] { 0x4E, 0x56, cycleBytes[0], cycleBytes[1], 0x00, 0x00, 0x00 });
                                break;
                            case 2://RS485
                                                  
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_CycleTimes()));
                                break;
                            case 3://4G

                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_CycleTimes());
                                break;
                        }
                        break;
                    case 2://设置充电K值
                        try
                        {
                            // Convert.ToInt32 on an object turns a null cell into 0, which the
                            // check below then rejects. Non-numeric text such as "12.5" throws
                            // FormatException and leaves silently through the catch.
                            Program.rs485_set_value.Set_ChargeK = Convert.ToInt32(DataGridView_Basic_Data_Corrent.Rows[2].Cells[1].Value);
                            // The accepted range is 1 to 500. A value outside it returns with no
                            // message, unlike the SOC and cycle rows.
                            if ((Program.rs485_set_value.Set_ChargeK <= 0) || (Program.rs485_set_value.Set_ChargeK > 500))
                            {
                                return;
                            }
                        }
                        catch
                        {
                            return;
                        }
                        if ((Program.global_data.Language == 1))
                        {
                            ShowSuccessTip("The charging K value is being calibrated, and the calibration result will be returned later!", 1000);
                        }
                        else
                        {
                            ShowSuccessTip("充电K值正在校准中，稍后返回校准结果!", 1000);
                        }
                        
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN

                                // The charge K value goes out on identifier 1892, the same as the
                                // discharge K, but with 0x01 in the first byte and the value in
                                // bytes 3 and 4.
                                byte[] chargeKBytes = new byte[4];
                                chargeKBytes = BitConverter.GetBytes(Program.rs485_set_value.Set_ChargeK);
                                // Low byte first: a K of 200 gives 0xC8, 0x00 in bytes 3 and 4.
                                // The 1 to 500 range fits in those two bytes.
                                Process_Data_Task.CanSendData(1892, new byte[] { 0x01, 0x00, 0x00, chargeKBytes[0], chargeKBytes[1], 0x00, 0x00 });
                                break;

                            case 2://RS485

                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_ChargeK()));
                                break;
                            case 3://4G

                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_ChargeK());
                                break;

                        }
                        break;
                    case 3://设置放电K值
                        try
                        {
                            // Same conversion as the charge K row: a null cell becomes 0 and is
                            // rejected by the 1 to 500 check, and text that is not a number is
                            // caught and ignored.
                            Program.rs485_set_value.Set_DischargeK = Convert.ToInt32(DataGridView_Basic_Data_Corrent.Rows[3].Cells[1].Value);
                            if ((Program.rs485_set_value.Set_DischargeK <= 0) || (Program.rs485_set_value.Set_DischargeK > 500))
                            {
                                return;
                            }
                        }
                        catch
                        {
                            return;
                        }
                        if ((Program.global_data.Language == 1))
                        {
                            ShowSuccessTip("The discharging K value is being calibrated, and the calibration result will be returned later!", 1000);
                        }
                        else
                        {
                            ShowSuccessTip("放电K值正在校准中，稍后返回校准结果!", 1000);
                        }
                        
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN                        
                                byte[] dischargeKBytes = new byte[4];
                                dischargeKBytes = BitConverter.GetBytes(Program.rs485_set_value.Set_DischargeK);
                                // Discharge K shares identifier 1892 with charge K, but here the
                                // first byte is 0x00 and the value sits in bytes 1 and 2. For
                                // example, 250 gives 0xFA, 0x00.
                                Process_Data_Task.CanSendData(1892, new byte[] { 0x00, dischargeKBytes[0], dischargeKBytes[1], 0x00, 0x00, 0x00, 0x00 });

                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_DisChargeK()));
                                break;
                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_DisChargeK());
                                break;
                        }
                        break;
                    case 4://设置RTC时间
                        //数据格式: 20210:5:25:10:3:14
                        //首先截取当前为第多少年
                        if ((Program.global_data.Language == 1))
                        {
                            // The RTC row takes no input from the cell. The value written comes
                            // from the local clock at the moment of the click.
                            ShowSuccessTip("The RTC time is being set based on the system time. The setting result will be returned later!", 1000);
                        }
                        else
                        {
                            ShowSuccessTip("正在根据系统时间对RTC时间进行设置，稍后返回设置结果!", 1000);
                        }
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN

                                // The clock is formatted with colon separators only, so the split
                                // below yields exactly six numeric fields: year, month, day, hour,
                                // minute and second.
                                string now = DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss");//当前时间
                                // Every entry in the separator array is the same colon, and
                                // RemoveEmptyEntries drops nothing here because no two colons are
                                // adjacent.
                                string[] RTC_Time = now.Split(new string[] { ":", ":", ":", ":", ":" }, StringSplitOptions.RemoveEmptyEntries);
                                // The year is sent as its offset from 2000 in one byte. Each other
                                // field is parsed from its two-digit text into one byte.
                                int Temp_Years = int.Parse(RTC_Time[0]) - 2000;//获取年
                                byte Years = (byte)Temp_Years;  //年
                                byte Months = Convert.ToByte(RTC_Time[1]);//月
                                byte Dates = Convert.ToByte(RTC_Time[2]);//日
                                byte Hours = Convert.ToByte(RTC_Time[3]);//时
                                byte Minutes = Convert.ToByte(RTC_Time[4]);//分
                                byte Seconds = Convert.ToByte(RTC_Time[5]);//秒

                                // This frame on identifier 1875 carries six time bytes after the
                                // fixed first byte, in order from year down to second.
                                Process_Data_Task.CanSendData(1875, new byte[] { 0x4E, Years, Months, Dates, Hours, Minutes, Seconds });
                                break;
                            case 2:
                                await Task.Run(() => CallFunction(() =>Process_RS485_Data.Process_Set_RTC_Time()));
                                break;

                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_RTC_Time());
                                break;

                            default:
                                break;
                        }

                        break;
                    case 5://电池容量设置
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                // Convert.ToString turns a null cell into an empty string, so both
                                // a null and an empty cell end here without sending or showing a
                                // message.
                                if (Convert.ToString(Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[5].Cells[1].Value).Length == 0)
                                {
                                    return;
                                }

                                string Capacity = Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[5].Cells[1].Value.ToString();
                                // The "AH" unit is stripped first because only a bare integer is
                                // accepted; any other text is refused in the cell.
                                if (Capacity.Contains("AH"))
                                {
                                    Capacity = Capacity.Replace("AH", "");//EN
                                }
                                if (!int.TryParse(Capacity, out int ah))
                                {
                                    // This message is always in Chinese, whatever
                                    // Program.global_data.Language is set to.
                                    Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[5].Cells[1].Value = "输入错误";
                                    return;
                                }
                                // The capacity in AH is multiplied by
                                // bms_rev_basic_info.precision, and the cast to int drops any
                                // fraction. With a precision of 10, an entry of 100 gives 1000.
                                int scaledCapacity = (int)(ah * Program.bms_rev_basic_info.precision);
                                // Every write frame on identifier 1888 starts with 0x56, a
                                // selector byte and 0x04, followed by the four value bytes low
                                // byte first. Here 1000 becomes 0xE8, 0x03, 0x00, 0x00.
                                Process_Data_Task.CanSendData(1888, new byte[] { 0x56, 0x7C, 0x04, (byte)(scaledCapacity & 0xFF), (byte)(scaledCapacity >> 8 & 0XFF), (byte)(scaledCapacity >> 16 & 0XFF), (byte)(scaledCapacity >> 24 & 0XFF) });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.SetInitCapacity()));
                                break;

                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetInitCapacity());
                                break;

                            default:
                                break;
                        }

                        break;
                    case 6://电池型号设置(电芯类型设置)
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                if (Convert.ToString(Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[6].Cells[1].Value).Length == 0)
                                {
                                    return;
                                }
                                // The cell holds display text. GetKeysByValue maps it back through
                                // dicBatteryModel to a numeric key, and only the first key
                                // returned is sent.
                                string selectedValue = Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[6].Cells[1].Value.ToString();
                                List<int> keys = GetKeysByValue(Datail_Info_Obj.dicBatteryModel, selectedValue);

                                // Same layout on identifier 1888 as the capacity frame, with
                                // selector 0x81 and the model key in the last four bytes.
                                Process_Data_Task.CanSendData(1888, new byte[] { 0x56, 0x81, 0x04, (byte)(keys[0] & 0xFF), (byte)(keys[0] >> 8 & 0XFF), (byte)(keys[0] >> 16 & 0XFF), (byte)(keys[0] >> 24 & 0XFF) });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.SetBatteryModel()));
                                break;
                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetBatteryModel());
                                break;

                            default:
                                break;
                        }

                        break;
                    case 7://串数设置
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                // Only null is checked here. The row-7 CAN path does not look at
                                // empty text before ToInt runs.
                                if (Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[7].Cells[1].Value == null)
                                {
                                    return;
                                }
                                byte[] cellCountBytes = new byte[10];
                                // The BitConverter result replaces the ten-byte array, so
                                // cellCountBytes holds exactly four bytes. A count of 16 is sent
                                // as 0x10, 0x00, 0x00, 0x00.
                                cellCountBytes = BitConverter.GetBytes(Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[7].Cells[1].Value.ToInt());
                                Process_Data_Task.CanSendData(1888, new byte[] { 0x56, 0x78, 0x04, cellCountBytes[0], cellCountBytes[1], cellCountBytes[2], cellCountBytes[3] });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.SetCellNumber()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetCellNumber());
                                break;

                            default:
                                break;
                        }

                        break;
                    case 8://协议类型设置
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                if (Convert.ToString(Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[8].Cells[1].Value).Length == 0)
                                {
                                    return;
                                }
                                // The protocol name shown in the cell is mapped back to its number
                                // through controllerProtocolType. The first key returned goes into
                                // the frame with selector 0x96.
                                string selectedValue = Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[8].Cells[1].Value.ToString();
                                List<int> keys = GetKeysByValue(Datail_Info_Obj.controllerProtocolType, selectedValue);
                                Process_Data_Task.CanSendData(1888, new byte[] { 0x56, 0x96, 0x04, (byte)(keys[0] & 0xFF), (byte)(keys[0] >> 8 & 0XFF), (byte)(keys[0] >> 16 & 0XFF), (byte)(keys[0] >> 24 & 0XFF) });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.SetProtocol()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetProtocol());
                                break;

                            default:
                                break;
                        }

                        break;
                    // Row 9 is sent only through the RS485 and 4G builders. Its CAN branch sends
                    // nothing.
                    case 9://协议类型设置
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.SetProtocol97()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetProtocol97());
                                break;
                            default:
                                break;
                        }
                        break;
                    case 10://单瓶电压设置
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2:
                                break;
                            case 3:
                                break;
                        }
                        break;
                    case 11:// BMS SN
                        //进行输入框输入值检查
                        try
                        {
                            // A null cell throws from ToString and is caught below, which shows
                            // the same error text as an input that is too long.
                            string BMS_SN = DataGridView_Basic_Data_Corrent.Rows[11].Cells[1].Value.ToString();
                            // At most 12 characters are accepted, checked before parsing, so a
                            // longer string never reaches ulong.Parse.
                            if (BMS_SN.Length > 12)
                            {
                                DataGridView_Basic_Data_Corrent.Rows[11].Cells[1].Value = "输入错误";
                                return;
                            }
                            // ulong.Parse rejects a minus sign, letters and an empty string by
                            // throwing an exception, and all of these land in the catch below.
                            ulong sn = ulong.Parse(BMS_SN);
                            // The stored serial is the entered number minus 787986650000. For
                            // example, 787986650123 becomes 123, and any entry below that offset
                            // is refused.
                            if (sn >= (ulong)787986650000)
                            {
                                Program.rs485_set_value.Set_BMS_SN = sn - 787986650000;
                            }
                            else
                            {
                                // On refusal the stored serial is reset to 0 before returning, so
                                // a later send from elsewhere would carry 0 and not the previous
                                // serial.
                                Program.rs485_set_value.Set_BMS_SN = 0;
                                sn = 0;
                                DataGridView_Basic_Data_Corrent.Rows[11].Cells[1].Value = "输入错误";
                                return;
                            }


                        }
                        catch
                        {
                            DataGridView_Basic_Data_Corrent.Rows[11].Cells[1].Value = "输入错误";
                            return;
                        }

                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0

                                byte[] snBytes = new byte[10];
                                // GetBytes on the ulong gives eight bytes. Only the low four go
                                // into bytes 2 to 5 of the frame on identifier 1883, so 123 is
                                // sent as 0x7B, 0x00, 0x00, 0x00.
                                snBytes = BitConverter.GetBytes(Program.rs485_set_value.Set_BMS_SN);
                                Process_Data_Task.CanSendData(1883, new byte[] { 0x4E, 0x56, snBytes[0], snBytes[1], snBytes[2], snBytes[3], 0x00 });
                                break;
                            case 2://RS485

                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_BMS_SN()));
                                break;

                            case 3://4G

                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_BMS_SN());
                                break;
                        }
                        break;
                    case 12:// PCM生产批次号
                        //进行输入框输入值检查
                        try
                        {
                            // Any text is accepted at this step. Only a null cell throws and ends
                            // in the error text.
                            Program.rs485_set_value.Set_PCB_Batch = DataGridView_Basic_Data_Corrent.Rows[12].Cells[1].Value.ToString();
                        }
                        catch
                        {
                            DataGridView_Basic_Data_Corrent.Rows[12].Cells[1].Value = "输入错误";
                            return;
                        }
                        // The batch code must be exactly six characters, one for each data byte of
                        // the CAN frame below.
                        if (Program.rs485_set_value.Set_PCB_Batch.Length != 6)
                        {
                            DataGridView_Basic_Data_Corrent.Rows[12].Cells[1].Value = "输入错误";
                            return;
                        }

                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                // Encoding.ASCII turns each character that is not ASCII into '?',
                                // so six characters always give six bytes. They fill bytes 0 to 5,
                                // and byte 6 is zero.
                                byte[] batchBytes = Encoding.ASCII.GetBytes(Program.rs485_set_value.Set_PCB_Batch);
                                Process_Data_Task.CanSendData(1886, new byte[] { batchBytes[0], batchBytes[1], batchBytes[2], batchBytes[3], batchBytes[4], batchBytes[5], 0x00 });
                                break;
                            case 2://RS485

                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_PCB_Batch()));
                                break;

                            case 3://4G

                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_PCB_Batch());
                                break;
                        }



                        break;
                    case 13://单片最高温度保护阀值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2://RS485
                                // Rows 13 to 15 share the SetPar and ReadPar builders, each with
                                // its own fixed parameter number (153, 154 or 155) and the row
                                // index captured above.
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.SetPar(153, rowIndex)));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetPar(153, rowIndex));
                                break;

                            default:
                                break;
                        }

                        break;
                    case 14://单片最低温度保护阀值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.SetPar(154, rowIndex)));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetPar(154, rowIndex));
                                break;

                            default:
                                break;
                        }

                        break;
                    case 15:// 关机后保存电量
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.SetPar(155, rowIndex)));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetPar(155, rowIndex));
                                break;

                            default:
                                break;
                        }

                        break;
                    case 16://开关模式设置
                        // The switch mode is sent only when the cell holds non-empty text.
                        // Otherwise the row does nothing and shows no message.
                        if (Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[16].Cells[1].Value != null && Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[16].Cells[1].Value.ToString().Length != 0)
                        {
                            string selectedValue = Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[16].Cells[1].Value.ToString();
                            // The display text is mapped back through SwitchModelDic, and the
                            // first key returned is the mode sent on every transport.
                            List<int> keys = GetKeysByValue(Datail_Info_Obj?.SwitchModelDic, selectedValue);

                            switch (Program.global_data.Upper_Connect_Style)
                            {
                                case 1://CAN2.0
                                    // Only the low byte of the key is sent, in byte 3 after
                                    // selector 0x9C. The RS485 and 4G builders receive the same
                                    // byte cast.
                                    Process_Data_Task.CanSendData(1888, new byte[] { 0x56, 0x9C, 0x04, (byte)keys[0], 0x00, 0x00, 0x00 });
                                    break;
                                case 2://RS485
                                    await Task.Run(() => CallFunction(() => Process_RS485_Data.SetSwitchMode((byte)keys[0])));
                                    break;
                                case 3:
                                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.SetSwitchMode((byte)keys[0]));
                                    break;

                                default:
                                    break;
                            }
                        }
                        
                        break;

                    case 17:// 充电K值校正

                        // Only a null cell stops here. Empty or non-numeric text goes on to the
                        // conversion and is caught there.
                        if (DataGridView_Basic_Data_Corrent.Rows[17].Cells[1].Value == null)
                        {
                            return;
                        }
                        // The new K is derived from the live total current and the value typed in
                        // row 17. Example: TotalCur 50 and an entry of 25 give (5000 + 5) / 25 =
                        // 200. Math.Abs makes a negative entry act like its positive value. An
                        // entry of 0 or one that is no number is refused in the cell, and there
                        // is no CAN path for this row.
                        try
                        {
                            // The (int) cast applies to the dividend before the division, so the
                            // division is an integer one and truncates. TotalCur 50 with an entry
                            // of 30 gives 5005 / 30 = 166. Unlike row 2, no 1 to 500 check or tip
                            // follows.
                            Program.rs485_set_value.Set_ChargeK = (int)(Program.bms_rev_basic_info.TotalCur * 100 + 5) / Math.Abs(Convert.ToInt32(DataGridView_Basic_Data_Corrent.Rows[17].Cells[1].Value));
                        }
                        catch
                        {
                            DataGridView_Basic_Data_Corrent.Rows[17].Cells[1].Value = "输入错误";
                            return;
                        }
                        // The computed Set_ChargeK goes out through the same Process_Set_ChargeK
                        // builder that row 2 uses.
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_ChargeK()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_ChargeK());
                                break;

                            default:
                                break;
                        }

                        break;
                    case 18:// 放电K值校正

                        if (DataGridView_Basic_Data_Corrent.Rows[18].Cells[1].Value == null)
                        {
                            return;
                        }


                        try
                        {
                            // This is the same computation as row 17, but it is stored as the
                            // discharge K. TotalCur 20 with an entry of 8 gives 2005 / 8 = 250,
                            // and an entry of 0 throws DivideByZeroException, which is caught
                            // below.
                            Program.rs485_set_value.Set_DischargeK = (int)(Program.bms_rev_basic_info.TotalCur * 100 + 5) / Math.Abs(Convert.ToInt32(DataGridView_Basic_Data_Corrent.Rows[18].Cells[1].Value));
                        }
                        catch
                        {
                            DataGridView_Basic_Data_Corrent.Rows[18].Cells[1].Value = "输入错误";
                            return;
                        }
                        // The result is sent through the same Process_Set_DisChargeK builder that
                        // row 3 uses, again with no range check on the computed value.
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_DisChargeK()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_DisChargeK());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 19:// 小电流放电K值校正
                        try
                        {
                            // No range check follows. A null cell converts to 0 and is sent, while
                            // text that is not a number returns silently and leaves the cell
                            // unchanged.
                            Program.rs485_set_value.Set_SmallCurK = System.Convert.ToInt32(DataGridView_Basic_Data_Corrent.Rows[19].Cells[1].Value);
                        }
                        catch
                        {
                            return;
                        }

                        if ((Program.global_data.Language == 1))
                        {
                            ShowSuccessTip("The discharging K value is being calibrated, and the calibration result will be returned later!", 1000);
                        }
                        else
                        {
                            ShowSuccessTip("小电流放电K值正在校准中，稍后返回校准结果!", 1000);
                        }
 
                        // As with the other K rows, the value goes out through the RS485 or 4G
                        // builder.
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Set_SmallChargeK()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_SmallChargeK());
                                break;

                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Column 3 is the read action. It only sends a request. Whatever the device returns is
            // not handled in this method.
            if (e.ColumnIndex == 3)
            {
                isAutoUpdate = true;
                switch (rowIndex)
                {
                    case 0://读取SOC值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                break;
                            case 2://RS485
                                // Reading the SOC row sends the general Process_Basic request, not
                                // a request specific to SOC.
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Basic()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Basic());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 1://读取循环次数
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN

                                // The cycle-count read goes out on identifier 1896, one below the
                                // write identifier 1897.
                                Process_Data_Task.CanSendData(1896, new byte[] { 0x4E, 0x56, 0x7C, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Read_CycleTimes()));
                                break;

                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_CycleTimes());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 2://读取充电K值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                // This frame is identical to the one sent for the discharge K read
                                // below: same identifier 1893, same bytes.
                                Process_Data_Task.CanSendData(1893, new byte[] { 0x4E, 0x56, 0x00, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2:
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Read_ChargeK()));
                                break;

                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_ChargeK());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 3://读取放电K值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                Process_Data_Task.CanSendData(1893, new byte[] { 0x4E, 0x56, 0x00, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Read_DisChargeK()));
                                break;

                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_DisChargeK());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 4://读取RTC时间
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                // The RTC read uses identifier 1900 with only the two fixed lead
                                // bytes set.
                                Process_Data_Task.CanSendData(1900, new byte[] { 0x4E, 0x56, 0x00, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Read_RTC_Time()));
                                break;

                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_RTC_Time());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 5://读取电池容量
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                // Reads on identifier 1889 reuse the selector byte of the matching
                                // write on 1888. Here 0x7C selects capacity, and 0x81, 0x78, 0x96
                                // and 0x9C select the rows that follow.
                                Process_Data_Task.CanSendData(1889, new byte[] { 0x4E, 0x56, 0x7C, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2:
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadInitCapacity()));
                                break;
                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadInitCapacity());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 6://读取电池型号(电芯材料类型)
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                Process_Data_Task.CanSendData(1889, new byte[] { 0x4E, 0x56, 0x81, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadBatteryModel()));
                                break;
                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadBatteryModel());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 7://读取电池串数
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                Process_Data_Task.CanSendData(1889, new byte[] { 0x4E, 0x56, 0x78, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadCellNumber()));
                                break;
                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadCellNumber());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 8://读取协议类型
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                Process_Data_Task.CanSendData(1889, new byte[] { 0x4E, 0x56, 0x96, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadProtocol()));
                                break;
                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadProtocol());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 9://读取协议类型
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                break;
                            case 2://RS485
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadProtocol97()));
                                break;
                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadProtocol97());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 10://单瓶电压保护阀值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN
                                break;
                            case 2:

                                break;
                            case 3:

                                break;
                        }
                        break;
                    case 11://BMS序列号
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN

                                break;
                            case 2:
                                // Here the builder is called directly, not through Task.Run and
                                // CallFunction, so it runs on the UI thread and its return value
                                // is dropped.
                                Process_RS485_Data.Process_Get_BMS_SN();
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Get_BMS_SN());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 12://BMS 生产批次# 6个字符
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN

                                break;
                            case 2://RS485
                                // Like the serial-number read, this runs on the UI thread and
                                // nothing is done with its return value.
                                Process_RS485_Data.Process_Batch_Version();
                                break;
                            case 3://4G
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Batch_Version());
                                break;

                            default:
                                break;
                        }
                        break;
                    case 13://单片最高温度保护阀值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2:
                                // The read uses the same parameter number as the matching write in
                                // row 13, so the two must change together.
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadPar(153, rowIndex)));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadPar(153, rowIndex));
                                break;

                            default:
                                break;
                        }
                        break;
                    case 14://单片最低温度保护阀值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2:
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadPar(154, rowIndex)));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadPar(154, rowIndex));
                                break;

                            default:
                                break;
                        }
                        break;
                    case 15:// 关机后保存电量
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2:
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadPar(155, rowIndex)));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadPar(155, rowIndex));
                                break;

                            default:
                                break;
                        }
                        break;
                    case 16:// 开关模式        
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                // Read frame with selector 0x9C, which matches the switch-mode
                                // write frame on identifier 1888.
                                Process_Data_Task.CanSendData(1889, new byte[] { 0x4E, 0x56, 0x9C, 0x00, 0x00, 0x00, 0x00 });
                                break;
                            case 2:
                               await Task.Run(() => CallFunction(() => Process_RS485_Data.ReadSwitchModel()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.ReadSwitchModel());
                                break;

                            default:
                                break;
                        }
                        break;

                    case 19:// 小电流放电K值
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1://CAN2.0
                                break;
                            case 2:
                                // Row 19 is read only through the RS485 and 4G builders. The
                                // K-correction rows 17 and 18 have no read case and fall to
                                // default.
                                await Task.Run(() => CallFunction(() => Process_RS485_Data.Process_Read_SmallChargeK()));
                                break;
                            case 3:
                                NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_SmallChargeK());
                                break;

                            default:
                                break;
                        }
                        break;

                    default:
                        break;
                }
            }
        }
     }
}
