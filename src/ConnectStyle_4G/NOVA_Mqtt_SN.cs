/*
 * Links the program to a battery pack's 4G module through an MQTT broker, addressing every topic
 * with the pack's serial number. Request methods publish small JSON commands to the request topic,
 * either a named Method or a "DTU" frame given as hex text, and the replies come back on the
 * telemetry topic. The message handler sorts replies by Method, writes the results into
 * Program.bms_rev_basic_info and Program.global_data, and steps the firmware-update state on. DTU
 * frames are parsed into bytes, decoded by their command byte, and many of them are also pushed
 * into circularBuffer. The constructor starts connecting in the background, and the Connected
 * event subscribes to the telemetry topic, so replies arrive only after that subscription.
 */
using log4net;
using Microsoft.Win32;
using MQTTnet;
using MQTTnet.Core;
using MQTTnet.Core.Client;
using MQTTnet.Core.Protocol;
using BradaVex.Class;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Policy;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVex.ConnectStyle_CAN;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BradaVex.Forms;




namespace BradaVex.ConnectStyle_4G
{
    /// <summary>
    /// One instance serves one pack serial number. It owns the MQTT client and writes decoded
    /// values into shared program-wide state, so its results are read from those objects rather
    /// than returned.
    /// </summary>
    public class NOVA_Mqtt_SN
    {
        /// <summary>
        /// Reports the flag that the Connected and Disconnected handlers keep, so it is false until
        /// the broker has accepted the connection.
        /// </summary>
        public bool NOVA_Mqtt_Connect_Status()
        {
            return MqttConnectFlag;
        }

        /// <summary>
        /// Stays null until ConnectMqttServerAsync runs on the background task started by the
        /// constructor. The request methods dereference it directly, so they need that connect
        /// attempt to have begun.
        /// </summary>
        public MqttClient mqttClient = null;
        /// <summary>
        /// Set true only in MqttClient_Connected and false only in MqttClient_Disconnected.
        /// </summary>
        public bool MqttConnectFlag = false;
        /// <summary>
        /// Latch for the OTA_BMS 100% reply. It is set when the success dialog is shown and cleared
        /// by any progress value from 7 to 99, so repeated 100% messages show the dialog only once.
        /// </summary>
        public bool Update_BMS_Rev_Time = false;


        /// <summary>
        /// Inserted into every topic as "v1/" + sn + "/me/...", so it must match the serial number
        /// the module uses on the broker.
        /// </summary>
        private string sn = null;
        public string Remote_Factory_Status = null;

        /// <summary>
        /// The program's settings (App.config appSettings), read through this field so that a
        /// test can put its own in their place.
        /// </summary>
        internal static NameValueCollection Settings = ConfigurationManager.AppSettings;

        /// <summary>
        /// The broker this link connects to.
        /// </summary>
        private readonly string server, userName, password;
        private readonly int port;

        /// <summary>
        /// Hands the DTU replies that this class does not decode itself (the pages' reads and
        /// writes) to the same decoder as on RS485.
        /// </summary>
        private readonly BMS_NOVA_LCD.CircularBuffer circularBuffer = new BMS_NOVA_LCD.CircularBuffer();

        /// <summary>
        /// Reads the broker address, port, user name and password from appSettings. Convert.ToInt32
        /// turns a missing MqttPort entry into port 0 rather than throwing.
        /// </summary>
        public NOVA_Mqtt_SN(string sn) : this(sn, Settings["MqttServer"], Convert.ToInt32(Settings["MqttPort"]), Settings["MqttUserName"], Settings["MqttPassword"])
        {
        }

        /// <summary>
        /// Stores the broker details and starts the first connect attempt, which also makes the
        /// instance usable with settings other than appSettings.
        /// </summary>
        protected NOVA_Mqtt_SN(string sn, string server, int port, string userName, string password)
        {
            this.sn = sn;
            this.server = server;
            this.port = port;
            this.userName = userName;
            this.password = password;
            // Starts the connect without awaiting it, so the constructor returns at once and
            // MqttConnectFlag only becomes true later, when the Connected event fires.
            Task.Run(async
            () =>
            {
                await ConnectMqttServerAsync();

            });

        }


        /// <summary>
        /// Creates the client on the first call only and then tries one connect. A failure shows an
        /// error tip instead of throwing, and the method does not retry on its own.
        /// </summary>
        public async Task ConnectMqttServerAsync()
        {

            // The client and its three event handlers are created once, so a second call reuses
            // them and does not attach the handlers twice.
            if (mqttClient == null)
            {
                mqttClient = new MqttClientFactory().CreateMqttClient() as MqttClient;
                mqttClient.ApplicationMessageReceived += MqttClient_ApplicationMessageReceived;
                mqttClient.Connected += MqttClient_Connected;
                mqttClient.Disconnected += MqttClient_Disconnected;
            }

            try
            {


                // Seconds since 1970-01-01 measured from local time (DateTime.Now), not UTC.
                TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);

                // Convert.ToInt64 rounds the seconds, so a TotalSeconds of 123.6 gives "SW_4G124".
                // Two connects within the same second get the same client id.
                string clientId = "SW_4G" + Convert.ToInt64(ts.TotalSeconds).ToString();
                var options = new MqttClientTcpOptions
                {
                    Server = server,
                    Port = port,
                    ClientId = clientId,
                    UserName = userName,
                    Password = password,
                    CleanSession = true,
                };
                // A clean session means the broker keeps no subscriptions, which is why
                // MqttClient_Connected subscribes again after every connect.
                await mqttClient.ConnectAsync(options);
            }
            catch (Exception ex)
            {
                // Every connect exception ends here and is reported only as the network error tip
                // on Process_CAN_Data.uIPage.
                Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，MQTT连接失败，请检查网络！");

            }
        }



        /// <summary>
        /// Virtual, so a derived class can change what happens on connect. This version raises the
        /// flag and then subscribes.
        /// </summary>
        public virtual void MqttClient_Connected(object sender, EventArgs e)
        {
            Console.Write("连接成功");
            MqttConnectFlag = true;
            // Replies are only delivered once this subscription exists, so any request sent before
            // the Connected event can lose its answer.
            MqttClient_Sub();

        }
        /// <summary>
        /// Clears the flag and shows the same network error tip as a failed connect. Nothing here
        /// reconnects.
        /// </summary>
        public void MqttClient_Disconnected(object sender, EventArgs e)
        {
            Console.Write("连接不成功");
            Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，MQTT连接失败，请检查网络！");
            MqttConnectFlag = false;

        }

        public void NOVA_Mqtt_Disconnected()
        {

            // The task is not awaited, so this returns before the link is closed. The flag falls
            // only when the Disconnected event fires.
            mqttClient.DisconnectAsync();
        }


        private string C_Json_Analysis(string str, string key)
        {
            return null;
        }

        /// <summary>
        /// Handles every incoming message. Any exception in parsing or decoding, including one
        /// thrown inside Decode_DTU_Data, is swallowed by the outer catch, and that message is
        /// dropped.
        /// </summary>
        private void MqttClient_ApplicationMessageReceived(object sender, MqttApplicationMessageReceivedEventArgs e)
        {

            string data_topic = e.ApplicationMessage.Topic;
            // The payload is read as UTF-8 JSON text.
            string payload = System.Text.Encoding.UTF8.GetString(e.ApplicationMessage.Payload);


            // Only messages on this pack's telemetry topic are handled. Messages on any other
            // topic are ignored.
            string reply_topic = "v1/" + sn + "/me/telemetry";

            try
            {

                if (reply_topic.Equals(data_topic))
                {
                    // A payload that is not a JSON object fails the cast and is dropped by the
                    // outer catch.
                    JObject reply = (JObject)JsonConvert.DeserializeObject(payload);

                    // A missing "Method" key makes ToString throw, and the outer catch drops the
                    // message before the counter below is reset.
                    string method = reply["Method"].ToString();

                    // Every reply with a Method resets this counter, whatever its Method value.
                    Program.global_data.Upper_Connect_Rev_Data = 0;
                    /**** DTU透传数据 ****/
                    switch (method)
                    {
                        // "DATA" carries a whole BMS frame as hex text, which Decode_DTU_Data
                        // turns into values.
                        case "DTU":
                            string dtu_hex = reply["DATA"].ToString();
                            Decode_DTU_Data(dtu_hex);

                            break;

                        //**************** 4G模块基本信息
                        case "GET_INFO":
                            // Guarded by its own try, so fields are stored up to the first missing
                            // or non-numeric key and the rest keep their old values.
                            try
                            {
                                Program.bms_rev_basic_info.FourGeneration_SN = reply["SN_4G"].ToString();
                                // Convert.ToUInt64 throws on text that is not a number, so in that
                                // case IMEI, ICCID and PACK_SN are not updated.
                                Program.bms_rev_basic_info.BMS_SN = Convert.ToUInt64(reply["SN_BMS"].ToString());
                                Program.bms_rev_basic_info.IMEI = reply["SIM_IMEI"].ToString();
                                Program.bms_rev_basic_info.ICCID = reply["SIM_CCID"].ToString();
                                Program.bms_rev_basic_info.PACK_SN = reply["PACK_SN"].ToString();
                            }
                            catch
                            {

                            }

                            break;
                        case "GET_VERSION":
                            // There is no inner try here, so a missing key stops this branch and
                            // the outer catch keeps the values already stored.
                            Program.bms_rev_basic_info.FourGeneration_SwVersion = reply["SwVersion"].ToString();
                            Program.bms_rev_basic_info.FourGeneration_SwChildVersion = reply["SwChild"].ToString();
                            Program.bms_rev_basic_info.FourGeneration_HWVersion = reply["HwVersion"].ToString();
                            Program.bms_rev_basic_info.FourGeneration_Tpye_Mode = reply["TYPE_4G_MODULE"].ToString();
                            break;
                        case "GET_RSSI":
                            // A missing Rssi key stops this branch before the satellite count is
                            // read.
                            Program.bms_rev_basic_info._4GCommunicationSignalStrength = reply["Rssi"].ToString();
                            if (reply["Satellites_num"].ToString() != null)
                            {
                                Program.bms_rev_basic_info._4GNumber = reply["Satellites_num"].ToString();// 4G模块连接的卫星数量
                            }

                            break;
                        case "GET_POSITION":
                            // Longitude and latitude are kept as the text the module sent, with no
                            // parsing.
                            Program.bms_rev_basic_info.Longitude = reply["Longitude"].ToString();
                            Program.bms_rev_basic_info.Latitude = reply["Latitude"].ToString();
                            break;
                        case "READ_EIP_PORT":
                            // The IP and port are likewise stored as text.
                            Program.bms_rev_basic_info.Extern_IP = reply["IP"].ToString();
                            Program.bms_rev_basic_info.Extern_Port = reply["PORT"].ToString();
                            break;

                        //**************** 4G模块基本信息 End

                        //**************** 4G模块升级步骤
                        case "OTA_SELF":
                            // Only the "RESET" status is acted on. It marks the 4G update step as
                            // 100 and shows the success dialog.
                            if (reply["STATUS"].ToString() == "RESET")
                            {
                                Program.global_data.MQTT_4G_Update_Step = 100;
                                Process_CAN_Data.uIPage.ShowSuccessDialog("成功提示", "恭喜您,4G板固件更新成功，4G板即将复位重启！");

                            }
                            break;
                        case "UPDATE":
                            // "Downloading" moves the BMS update step to 2. "Ok" moves it to 3 and
                            // switches the send item to Update_BMS_FirmWare_Step2, so the next
                            // stage is driven elsewhere.
                            if (reply["STATUS"].ToString() == "Downloading")
                            {
                                Program.global_data.MQTT_4G_BMS_Update_Step = 2;
                            }
                            else if (reply["STATUS"].ToString() == "Ok")
                            {
                                Program.global_data.MQTT_4G_BMS_Update_Step = 3;
                                Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Update_BMS_FirmWare_Step2;
                            }
                            break;
                        case "OTA_BMS":
                            // "NotAllow" aborts the update. It resets the step to 0 and returns
                            // the send mode to Normal_Send_Mode.
                            if (reply["STATUS"].ToString() == "NotAllow")
                            {
                                Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", "很抱歉，底板当前未处于充电状态，暂时无法更新，请稍后重试！");
                                Program.global_data.MQTT_4G_BMS_Update_Step = 0;
                                Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Normal_Send_Mode;
                            }
                            else
                            {
                                try
                                {
                                    string str = reply["STATUS"].ToString();
                                    // A status such as "45%" splits to "45", which parses to 45.
                                    // Text that is not numeric makes int.Parse throw, and the
                                    // inner catch ignores that message.
                                    string[] result = str.Split('%');
                                    int value = int.Parse(result[0]);
                                    // In the 1 to 6 range, only 2, 3 and 6 change the step, to 6,
                                    // 8 and 9. The values 1, 4 and 5 leave it as it is.
                                    if (value > 0 && value <= 6)
                                    {
                                        if (value == 2)
                                        {
                                            Program.global_data.MQTT_4G_BMS_Update_Step = 6;
                                        }
                                        else if (value == 3)
                                        {
                                            Program.global_data.MQTT_4G_BMS_Update_Step = 8;
                                        }
                                        else if (value == 6)
                                        {
                                            Program.global_data.MQTT_4G_BMS_Update_Step = 9;
                                        }
                                    }
                                    else if (value > 6 && value <= 99)
                                    {
                                        // From 7 to 99 the step is the progress figure itself, so
                                        // 45% gives step 45. Values of 0 or below match no branch.
                                        Program.global_data.MQTT_4G_BMS_Update_Step = value;
                                        // Re-arms the latch so that a later 100% can show the
                                        // success dialog again.
                                        Update_BMS_Rev_Time = false;
                                    }
                                    else if (value >= 100 && Update_BMS_Rev_Time == false)
                                    {
                                        // Set before the dialog so that repeated 100% replies skip
                                        // this branch until a progress value from 7 to 99 clears
                                        // it.
                                        Update_BMS_Rev_Time = true;
                                        Program.global_data.MQTT_4G_BMS_Update_Step = 100;
                                        Process_CAN_Data.uIPage.ShowSuccessDialog("成功提示", "恭喜您,保护板固件更新成功，保护板即将复位重启，请稍等！");

                                        //********** 恢复升级步骤

                                        Program.global_data.MQTT_4G_BMS_Update_Step = 0;
                                        // Step 100 is only set for the moment the dialog is shown.
                                        // The step then returns to 0 and normal sending resumes.
                                        Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Normal_Send_Mode;
                                        // Clears the stored pack and module information, so values
                                        // from before the firmware update are not shown
                                        // afterwards.
                                        Program.bms_rev_basic_info.BMS_Rev_Basic_Info_Clear();
                                        Program.bms_rev_basic_info.MQTT_Rev_Basic_Info_Clear();
                                        Program.global_data.MQTT_4G_Update_All_Info = 0;
                                    }
                                }
                                catch
                                {

                                }
                            }

                            break;
                        //**************** 4G模块升级步骤 End
                        default:
                            break;
                    }
                }
            }
            catch
            {
            }

        }


        /// <summary>
        /// Turns the hex text into bytes, checks the frame markers and decodes the frame by the
        /// command byte at index 3. Frames that fail a check are ignored with no error.
        /// </summary>
        private void Decode_DTU_Data(string str)
        {
            // An odd number of hex digits cannot form whole bytes, so the frame is dropped.
            if (str.Length % 2 != 0)
            {
                return;
            }

            int length = str.Length / 2;
            // Fewer than four bytes cannot hold the two header bytes, the command byte and the end
            // markers checked below.
            if (length < 4)
            {
                return;
            }

            // The array is at least 256 entries long, so the fixed indexes read below, up to 31,
            // return 0 on a short frame instead of throwing.
            int[] rev_data_hex = new int[Math.Max(256, length)];

            for (int i1 = 0; i1 < str.Length;)
            {
                string hex_byte = str.Substring(i1, 2);
                // A pair that is not hex makes Convert.ToInt32 throw, which the caller's outer
                // catch absorbs.
                rev_data_hex[i1 / 2] = Convert.ToInt32(hex_byte, 16);
                i1 += 2;
            }

            // Requires 0xAA 0xBB at the start and 0x0D 0x0A at the end of the real length, not at
            // the end of the padded array.
            if ((rev_data_hex[0] == 0xAA) && (rev_data_hex[1] == 0xBB) && (rev_data_hex[length - 2] == 0x0D) && (rev_data_hex[length - 1] == 0x0A))
            {
                // The cases that end in goto default also forward their frame to circularBuffer
                // after their own decoding. The cases that end in break do not.
                switch (rev_data_hex[3])
                {
                    #region  基本信息回复
                    case 0x02:
                        // Any non-zero byte 20 gives 1 here, while the precision switch below
                        // reacts only to 0 and 1.
                        if (rev_data_hex[20] > 0) { Program.global_data.RS485_unitPrecision = 1; } else { Program.global_data.RS485_unitPrecision = 0; }

                        /*********电池数据 ***/
                        double TotalVol = ((double)(rev_data_hex[4] * 256 + rev_data_hex[5]));
                        double raw_current = 0;
                        // Current is sent with an offset of 30000. Values above it mean charging,
                        // values below it mean discharging, and exactly 30000 means rest.
                        raw_current = ((double)(rev_data_hex[6] * 256 + rev_data_hex[7]));
                        Program.bms_rev_basic_info.TotalVol = TotalVol / Program.bms_rev_basic_info.precision;
                        // With precision 10, a raw value of 30500 gives 50.0 charging and a raw
                        // value of 29000 gives 100.0 discharging.
                        if (raw_current > 30000)
                        {
                            Program.bms_rev_basic_info.TotalCur = (raw_current - 30000) / Program.bms_rev_basic_info.precision;
                            Program.bms_rev_basic_info.BatStatus = Language.SelectLanguage("S_充电");
                        }
                        else if (raw_current < 30000)
                        {
                            Program.bms_rev_basic_info.TotalCur = (30000 - raw_current) / Program.bms_rev_basic_info.precision;
                            Program.bms_rev_basic_info.BatStatus = Language.SelectLanguage("S_放电");
                        }
                        else
                        {
                            Program.bms_rev_basic_info.TotalCur = 0;
                            Program.bms_rev_basic_info.BatStatus = Language.SelectLanguage("S_静置");
                        }
                        Program.bms_rev_basic_info.SOC = rev_data_hex[8];

                        Program.bms_rev_basic_info.MaxTemp = rev_data_hex[15] - Program.global_data.TempOffset;
                        Program.bms_rev_basic_info.MaxTempNum = rev_data_hex[16];
                        Program.bms_rev_basic_info.MinTemp = rev_data_hex[17] - Program.global_data.TempOffset;
                        Program.bms_rev_basic_info.MinTempNum = rev_data_hex[18];
                        Program.bms_rev_basic_info.SOH = rev_data_hex[19];
                        // Byte 20 set to 0 gives a divisor of 10 and set to 1 gives 100. Any other
                        // value leaves the previous precision in place.
                        switch (rev_data_hex[20])
                        {
                            case 0:
                                Program.bms_rev_basic_info.precision = 10;
                                break;
                            case 1:
                                Program.bms_rev_basic_info.precision = 100;
                                break;
                        }

                        Program.bms_rev_basic_info.AlarmLevel = rev_data_hex[23];

                        // This is integer arithmetic when precision is an integer, so with
                        // precision 10 a raw value of 1234 gives 123.
                        Program.bms_rev_basic_info.Surplus_Capacity = (rev_data_hex[24] * 256 + rev_data_hex[25]) / Program.bms_rev_basic_info.precision;
                        //版本号
                        Program.bms_rev_basic_info.Software_version = rev_data_hex[26] * 256 + rev_data_hex[27];

                        // Byte 21 is the high byte and bytes 28 and 29 are the middle and low
                        // bytes. For example 01 00 00 gives 65536, which is 6553.6 with precision
                        // 10.
                        Program.bms_rev_basic_info.CumulativeDischargeCapacity = (rev_data_hex[21] << 16 | rev_data_hex[28] << 8 | rev_data_hex[29]) / (float)Program.bms_rev_basic_info.precision;

                        Program.bms_rev_basic_info.CumulativeChargingCapacity = (rev_data_hex[22] << 16 | rev_data_hex[30] << 8 | rev_data_hex[31]) / (float)Program.bms_rev_basic_info.precision;

                        // Resetting this counter marks that a basic-information reply has arrived.
                        // The other decode cases reset it too.
                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;

                        break;

                    //告警信息 两级告警
                    case 0x03:
                        // Bytes 10 and 11 form the upper 16 bits and bytes 6 and 7 the lower 16.
                        // For example 10=0x01, 11=0x00, 6=0x00, 7=0x02 gives 0x01000002.
                        Program.bms_rev_basic_info.Alarm_Second = (rev_data_hex[10] << 24 | rev_data_hex[11] << 16) | (rev_data_hex[6] << 8 | rev_data_hex[7]);
                        // Built the same way from bytes 12 and 13 for the upper half and bytes 8
                        // and 9 for the lower half.
                        Program.bms_rev_basic_info.Alarm_First = (rev_data_hex[12] << 24 | rev_data_hex[13] << 16) | (rev_data_hex[8] << 8 | rev_data_hex[9]);

                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        break;

                    /* 回复设备状态 */
                    case 0x04:
                        Program.bms_rev_basic_info.InputStatus = rev_data_hex[4];
                        Program.bms_rev_basic_info.OutputStatus = rev_data_hex[5];

                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        break;

                    /* 回复单体电压 */
                    case 0x10:
                        // Byte 4 is the cell count. Each voltage is a big-endian pair starting at
                        // index 5.
                        Program.bms_rev_basic_info.BatCount = rev_data_hex[4];
                        // The loop stops at the count, at the end of the byte array or at the
                        // length of Cell_Vol, whichever comes first, so an oversized count cannot
                        // write past Cell_Vol.
                        for (int i = 0; i < rev_data_hex[4] && i * 2 + 6 < rev_data_hex.Length && i < Program.bms_rev_basic_info.Cell_Vol.Length; i++)
                        {
                            Program.bms_rev_basic_info.Cell_Vol[i] = rev_data_hex[i * 2 + 5] * 256 + rev_data_hex[i * 2 + 6];
                        }
                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        break;

                    /* 回复温度信息 */
                    case 0x30:
                        Program.bms_rev_basic_info.TempCount = rev_data_hex[4];
                        for (int i = 0; i < rev_data_hex[4]; i++)
                        {
                            // This is true only when the raw byte is 0, so an empty sensor reads
                            // as 0 instead of minus TempOffset.
                            if ((rev_data_hex[5 + i] - Program.global_data.TempOffset) == (-Program.global_data.TempOffset))
                            {
                                Program.bms_rev_basic_info.Temp_Tot[i] = 0;
                            }
                            else
                            {
                                Program.bms_rev_basic_info.Temp_Tot[i] = rev_data_hex[5 + i] - Program.global_data.TempOffset;
                            }
                        }
                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;

                        break;

                    /* 回复BMS序列号 */

                    case 0x56:
                        // Bytes 4 to 7 are joined little-endian, with byte 4 lowest.
                        long raw_sn = (rev_data_hex[7] << 24 | rev_data_hex[6] << 16 | rev_data_hex[5] << 8 | rev_data_hex[4]);
                        // The fixed offset is added to the raw value, so a raw 1 gives
                        // 787986650001.
                        Program.bms_rev_basic_info.BMS_SN = (ulong)(raw_sn + 787986650000);
                        goto default;

                    /* 回复PCB批次 */

                    case 0x62:
                        // The six bytes from index 4 are turned into text with the system's
                        // default ANSI code page.
                        byte[] PCB_Batch = new byte[6];
                        PCB_Batch[0] = (byte)(rev_data_hex[4]);
                        PCB_Batch[1] = (byte)(rev_data_hex[5]);
                        PCB_Batch[2] = (byte)(rev_data_hex[6]);
                        PCB_Batch[3] = (byte)(rev_data_hex[7]);
                        PCB_Batch[4] = (byte)(rev_data_hex[8]);
                        PCB_Batch[5] = (byte)(rev_data_hex[9]);
                        Program.bms_rev_basic_info.PCB_Batch = Encoding.Default.GetString(PCB_Batch);

                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        goto default;

                    /* 回复硬件功能版本号 */

                    case 0x64:
                        // Values 1 to 7 map to the letters "a" to "g". Any other value leaves the
                        // stored version unchanged.
                        switch (rev_data_hex[4])
                        {
                            case 1: Program.bms_rev_basic_info.Hardware_Funcation_version = "a"; break;
                            case 2: Program.bms_rev_basic_info.Hardware_Funcation_version = "b"; break;
                            case 3: Program.bms_rev_basic_info.Hardware_Funcation_version = "c"; break;
                            case 4: Program.bms_rev_basic_info.Hardware_Funcation_version = "d"; break;
                            case 5: Program.bms_rev_basic_info.Hardware_Funcation_version = "e"; break;
                            case 6: Program.bms_rev_basic_info.Hardware_Funcation_version = "f"; break;
                            case 7: Program.bms_rev_basic_info.Hardware_Funcation_version = "g"; break;

                        }
                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        goto default;

                    /* 回复软件版本号 */
                    case 0x65:
                        // Both versions are little-endian pairs, low byte first: bytes 4 and 5,
                        // then bytes 6 and 7.
                        Program.bms_rev_basic_info.SwChildVersion = (rev_data_hex[5] << 8) | rev_data_hex[4];
                        Program.bms_rev_basic_info.BootVersion = (rev_data_hex[7] << 8) | rev_data_hex[6];

                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        goto default;

                    /* 回复电流校准Kx */
                    case 0x69:
                        Program.bms_rev_basic_info.ChargeK = rev_data_hex[4];
                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        goto default;

                    //生产模式查询

                    case 0x6E:
                        // Only 0x02 counts as non-factory mode. Every other value is reported as
                        // factory mode.
                        switch (rev_data_hex[4])
                        {
                            case 0x02:
                                Program.bms_rev_basic_info.Manufacturer_Mode = Language.SelectLanguage("D_非工厂模式");
                                break;
                            default:
                                Program.bms_rev_basic_info.Manufacturer_Mode = Language.SelectLanguage("D_工厂模式");
                                break;

                        }
                        goto default;

                    // The pages' reads and writes (NOVA_Mqtt.SendMqttData) are answered here too.
                    default:
                        // Only the real length is copied, not the zero padding, so the buffer
                        // receives the frame exactly as it was sent.
                        byte[] frame = new byte[length];
                        for (int i = 0; i < length; i++)
                        {
                            frame[i] = (byte)rev_data_hex[i];
                        }
                        // Any reply whose command byte has no case of its own is decoded from this
                        // buffer, as on RS485.
                        circularBuffer.Write(frame);
                        break;

                        #endregion


                }
            }
        }



        /**************** 透传一帧BMS指令 ****************/
        public void NOVA_Mqtt_Req_DTU(string hex)
        {
            // Sends caller-built hex as a DTU frame.
            string topic = "v1/" + sn + "/me/rpc/request";
            // The hex is placed into the JSON without escaping, so it must contain only hex
            // digits.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"" + hex + "\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            // Published at most once, not retained, and not awaited, so the method returns before
            // the send completes. The other request methods publish the same way.
            mqttClient.PublishAsync(new[] { message });
        }

        /// <summary>
        /// Subscribes to the same topic the message handler filters on. Its QoS of 0 matches the
        /// at-most-once publishes.
        /// </summary>
        public void MqttClient_Sub()
        {

            string topic = "v1/" + sn + "/me/telemetry";
            mqttClient.SubscribeAsync(
           new List<MQTTnet.Core.Packets.TopicFilter> { new MQTTnet.Core.Packets.TopicFilter(topic,0) }
           );
        }


        /// <summary>
        /// Asks the module itself for its versions. The answer fills the GET_VERSION branch of the
        /// handler.
        /// </summary>
        public void NOVA_Mqtt_Req_4gVersion()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            string json = "{\"Method\":\"GET_VERSION\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }

        /**************** 更新DTU产品信息 ****************/
        public void NOVA_Mqtt_Req_BMS_SW_Child()
        {
            // Each of the following request methods publishes one fixed frame, and its reply is
            // decoded by Decode_DTU_Data.
            string topic = "v1/" + sn + "/me/rpc/request";
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D65000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        /**************** 更新电池组基本信息 ****************/
        public void NOVA_Mqtt_Req_Basic()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // The reply is handled in the 0x02 case, which updates voltage, current, SOC,
            // temperatures and capacities.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0A02000000000000CC0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });


        }
        /**************** 更新温度信息 ****************/
        public void NOVA_Mqtt_Req_Temp()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x30 case of the decoder.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0A30000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
            return;
        }
        /**************** 更新单体电压信息 ****************/
        public void NOVA_Mqtt_Req_Vol()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x10 case, which fills Cell_Vol.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0A10000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
            return;
        }

        /**************** 更新电池设备状态 ****************/
        public void NOVA_Mqtt_Req_Status()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x04 case, which stores the input and output status.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D04000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        /**************** 更新电池组状态告警信息 ****************/
        public void NOVA_Mqtt_Req_Alarm()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x03 case, which builds the two alarm words.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D03000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        /**************** 更新PCB批次信息 ****************/
        public void NOVA_Mqtt_Req_Batch()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x62 case, which also forwards the frame to the
            // buffer.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0A62000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });


        }
        /**************** 更新硬件功能版本信息 ****************/
        public void NOVA_Mqtt_Req_HwVersion()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x64 case.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0A64000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });


        }
        /**************** 电流校准数据唤醒 ****************/
        public void NOVA_Mqtt_Req_Current_K()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x69 case, which stores ChargeK.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D69000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });


        }
        /**************** 电池SN信息 ****************/
        public void NOVA_Mqtt_Req_BMS_SN()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x56 case, which adds the fixed offset to the raw
            // serial number.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0A56000000000000FA0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });


        }

        /**************** 4G模块基本信息 ****************/
        public void NOVA_Mqtt_Req_FourData()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // The reply comes back as a GET_INFO message with named keys, not as a DTU frame.
            string json = "{\"Method\":\"GET_INFO\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });

        }

        /**************** 4G模块信号强度 ****************/
        public void NOVA_Mqtt_Req_RSSI()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its reply fills the signal strength and the satellite count.
            string json = "{\"Method\":\"GET_RSSI\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });

        }

        /**************** 4G模块位置 ****************/
        public void NOVA_Mqtt_Req_Position()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its reply fills the longitude and latitude.
            string json = "{\"Method\":\"GET_POSITION\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });

        }

        /**************** 查询是否是工厂模式 ****************/
        public void NOVA_Mqtt_Select_Factory_Mode()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Its answer is expected in the 0x6E case of the decoder.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D6E0000000000000D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });


        }

        /**************** 设置PACK包SN数据 ****************/
        public void NOVA_Mqtt_Set_Pack_SN()
        {
            // Sends the PACK serial number in chunks of five bytes, one DTU frame per chunk,
            // numbered from 0.
            string topic = "v1/" + sn + "/me/rpc/request";
            int frame_num = 0;
            byte[] send_data = new byte[200];
            byte[] sn_bytes = new byte[100];
            byte[] sn_padded = new byte[100];

            // The byte count follows the system's default ANSI code page, while the loops below
            // count characters of Set_PACK_SN.
            sn_bytes = Encoding.Default.GetBytes(Program.rs485_set_value.Set_PACK_SN);
            // Copies the serial number into 100 bytes and fills the rest with zeros, so the last
            // chunk is padded with zero bytes.
            for (int i = 0; i < 100; i++)
            {
                if (i < (Program.rs485_set_value.Set_PACK_SN.Length))
                {
                    sn_padded[i] = sn_bytes[i];
                }
                else
                {
                    sn_padded[i] = 0;
                }
            }

            int sn_length = 0;
            // A length that is a multiple of five gets one more byte, which forces an extra chunk.
            // For example, 10 characters become 11, which gives three frames with the third all
            // zeros. An empty serial number becomes 1, which gives one zero frame.
            if ((Program.rs485_set_value.Set_PACK_SN.Length % 5) == 0)//取整
            {
                sn_length = Program.rs485_set_value.Set_PACK_SN.Length + 1;
            }
            else
            {
                sn_length = Program.rs485_set_value.Set_PACK_SN.Length;
            }
            // (sn_length + 4) / 5 rounds up, so 12 characters give 16 / 5 = 3 frames.
            for (frame_num = 0; frame_num < (sn_length + 4) / 5; frame_num++)
            {
                send_data[0] = 0xCC;
                send_data[1] = 0xDD;
                send_data[2] = 0x0D;
                send_data[3] = 0x88;
                send_data[4] = (byte)(frame_num);//从0开始
                send_data[5] = sn_padded[frame_num * 5 + 0];
                send_data[6] = sn_padded[frame_num * 5 + 1];
                send_data[7] = sn_padded[frame_num * 5 + 2];
                send_data[8] = sn_padded[frame_num * 5 + 3];
                send_data[9] = sn_padded[frame_num * 5 + 4];
                send_data[10] = 0x00;
                for (int i = 0; i < 10; i++)
                {
                    // Sums bytes 0 to 9 into byte 10. The byte addition wraps modulo 256.
                    send_data[10] += send_data[i];
                }
                send_data[11] = 0x0D;
                send_data[12] = 0x0A;

                // The JSON carries the frame number and the five data bytes as lowercase hex
                // between a fixed prefix and a fixed suffix.
                string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D88" + send_data[4].ToString("x2") +
                    send_data[5].ToString("x2") + send_data[6].ToString("x2") + send_data[7].ToString("x2") + send_data[8].ToString("x2") + send_data[9].ToString("x2") + "000D0A\"}";
                var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
                mqttClient.PublishAsync(new[] { message });
                // Waits 100 ms between chunk frames, which blocks the calling thread for the whole
                // send.
                Thread.Sleep(100);
                // Zeroes the frame buffer before the next chunk is built.
                for (int i = 0; i < 200; i++)
                {
                    {
                        send_data[i] = 0;
                    }
                }
            }
        }
        /**************** 返回/关闭出厂模式 ****************/
        public void NOVA_Mqtt_Set_Factory_Mode()
        {

            // Only the exact text "工厂模式" selects 0x89. Every other value sends 0x02.
            byte mode = 0;
            if (Program.rs485_set_value.Set_Factory_Mode == "工厂模式")
            {
                mode = 0x89;
            }
            else
            {
                mode = 0x02;
            }

            string topic = "v1/" + sn + "/me/rpc/request";
            // The mode byte is written as two lowercase hex digits, so 0x89 becomes "89".
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D6F" + mode.ToString("x2") + "0000000000000D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        /**************** BMS SN设定 ****************/
        public void NOVA_Mqtt_Set_BMS_SN()
        {

            // Builds a 13-byte frame: a header, a command byte, four serial-number bytes, padding,
            // a checksum and the end markers.
            byte[] cmd = new byte[13];

            // Only the first four bytes of BitConverter's output are sent. They are in machine
            // byte order, low byte first on little-endian machines.
            byte[] sn_bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_BMS_SN);
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x55;
            cmd[4] = sn_bytes[0];
            cmd[5] = sn_bytes[1];
            cmd[6] = sn_bytes[2];
            cmd[7] = sn_bytes[3];
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;

            // The checksum wraps modulo 256. 0xCC + 0xDD = 0x1A9, which leaves 0xA9. Adding 0x0D
            // gives 0xB6, and adding 0x55 gives 0x10B, which leaves 0x0B. The serial-number bytes
            // are added after that.
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            string topic = "v1/" + sn + "/me/rpc/request";
            // BitConverter.ToString gives uppercase pairs separated by dashes, and removing the
            // dashes leaves plain hex.
            string json = "{\"Method\":\"DTU\",\"DATA\":\"" + BitConverter.ToString(cmd).Replace("-", "") + "\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }

        /**************** 4G模块更新指令 ****************/
        public void NOVA_Mqtt_Req_Update_4G(string IP, string path, string UserName, string PassWord)
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // JsonConvert.ToString quotes and escapes each value, so quotes in a password cannot
            // break the JSON. IP is sent under PATH and path under FILENAME.
            string json = "{\"Method\":\"OTA_SELF\",\"PATH\":" + JsonConvert.ToString(IP) + ",\"FILENAME\":" + JsonConvert.ToString(path) + ",\"USER\":" + JsonConvert.ToString(UserName) + ",\"PASSWORD\":" + JsonConvert.ToString(PassWord) + "}";

            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);

            mqttClient.PublishAsync(new[] { message });
        }
        /**************** 电池组升级指令 ****************/
        public void NOVA_Mqtt_Req_Update_BMS_1(string IP, string path, string UserName, string PassWord)
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Built the same way as the 4G update request. The replies drive the UPDATE branch of
            // the handler, which moves the BMS update step to 2 and then to 3.
            string json = "{\"Method\":\"UPDATE\",\"PATH\":" + JsonConvert.ToString(IP) + ",\"FILENAME\":" + JsonConvert.ToString(path) + ",\"USER\":" + JsonConvert.ToString(UserName) + ",\"PASSWORD\":" + JsonConvert.ToString(PassWord) + "}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        /**************** 电池组升级指令 ****************/
        public void NOVA_Mqtt_Req_Update_BMS_2()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Starts the BMS flash. Its progress comes back as OTA_BMS status text such as "45%"
            // or "NotAllow".
            string json = "{\"Method\":\"OTA_BMS\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        /**************** 随时随地更新 ****************/
        public void NOVA_Mqtt_Req_Update_BMS_ANYTIME()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            // Sends the OTA_BMS_ANYTIME method. The handler has no case for a reply with that
            // Method name.
            string json = "{\"Method\":\"OTA_BMS_ANYTIME\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }


        /**************** 历史记录信息 ****************/

        //历史记录头部信息
        public void NOVA_Mqtt_Req_History_Run_HeadData()
        {
            // The history replies have no case of their own in the decoder, so they are forwarded
            // to circularBuffer.
            string topic = "v1/" + sn + "/me/rpc/request";
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D580000000000000F0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        //请求运行历史记录信息
        public void NOVA_Mqtt_Req_History_Run_Data()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D580100000000000F0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        //历史记录头部信息
        public void NOVA_Mqtt_Req_History_Alarm_HeadData()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D590000000000000F0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
        //请求告警历史记录信息
        public void NOVA_Mqtt_Req_History_Alarm_Data()
        {
            string topic = "v1/" + sn + "/me/rpc/request";
            string json = "{\"Method\":\"DTU\",\"DATA\":\"CCDD0D590100000000000F0D0A\"}";
            var message = new MqttApplicationMessage(topic, System.Text.Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
    }
}
