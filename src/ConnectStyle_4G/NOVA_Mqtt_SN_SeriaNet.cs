/*
 * Talks to a remote battery management system through an MQTT broker. It connects using settings
 * from NOVA_Mqtt_SN.Settings, subscribes to the telemetry topic of one serial number, and
 * publishes JSON requests to that serial's rpc/request topic. Most requests wrap a hex frame in a
 * "DTU" JSON message, usually starting with the prefix built by MqttMessage. Replies arrive in
 * MqttClient_ApplicationMessageReceived, which turns the hex back into bytes and writes the parsed
 * values into shared static state on Program (bms_rev_basic_info, MQTT_TO_485, global_data) or
 * shows UI tips. The constructor starts the connection in the background, and every publish method
 * needs mqttClient to have been created by that connect first.
 */
using HZH_Controls.Controls;
using MQTTnet;
using MQTTnet.Core;
using MQTTnet.Core.Adapter;
using MQTTnet.Core.Client;
using MQTTnet.Core.Packets;
using MQTTnet.Core.Protocol;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BradaVex.Class;
using BradaVex.ConnectStyle_CAN;
using BradaVex.Forms;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BradaVex.ConnectStyle_4G
{
    /// <summary>
    /// One instance serves one serial number; sn fixes both the subscribed topic and the request
    /// topic.
    /// </summary>
    public class NOVA_Mqtt_SN_SeriaNet
    {
        //十六进制转化为字符串
        private string hexByteToStr(byte[] hexByteAry)
        {
            string resultstr = string.Empty;
            // Each byte becomes two lowercase hex digits, e.g. {0x0A, 0xFF} gives "0aff"; an empty
            // array gives an empty string.
            for (int i = 0; i < hexByteAry.Length; i++)
            {
                resultstr += hexByteAry[i].ToString("x2");
            }
            return resultstr;
        }

        private byte[] strToHexByte(string hexString)
        {
            // Spaces are removed first, so "4F 54" and "4F54" decode alike.
            hexString = hexString.Replace(" ", "");
            // An odd digit count is padded with a space, so the last pair becomes a single digit
            // after the inner Replace: "abc" gives 0xAB then 0x0C.
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2).Replace(" ", ""), 16);
            return returnBytes;
        }

        /// <summary>
        /// Returns the flag kept by the Connected and Disconnected handlers rather than querying
        /// the client.
        /// </summary>
        public bool NOVA_Mqtt_Connect_Status()
        {
            return MqttConnectFlag;
        }

        /// <summary>
        /// Created lazily by ConnectMqttServerAsync and null until the background connect has
        /// started; every publish method dereferences it.
        /// </summary>
        public MqttClient mqttClient = null;
        /// <summary>
        /// Set true only in MqttClient_Connected and false only in MqttClient_Disconnected.
        /// </summary>
        public bool MqttConnectFlag = false;
        public bool Update_BMS_Rev_Time = false;

        /// <summary>
        /// Serial number placed into every topic as "v1/{sn}/me/...".
        /// </summary>
        private string sn = null; 
        public string Remote_Factory_Status = null;
        /// <summary>
        /// Returns at once. The connect runs on a thread-pool task, and its failures are reported
        /// only through the UI tip in ConnectMqttServerAsync.
        /// </summary>
        public NOVA_Mqtt_SN_SeriaNet(string sn)
        {
            this.sn = sn;
            Task.Run(async () =>
            {
                await ConnectMqttServerAsync(); //连接 Mqtt 服务器
            });
        }

        /// <summary>
        /// 连接 Mqtt 服务器
        /// </summary>
        public async Task ConnectMqttServerAsync()
        {
            //连接 Mqtt 服务器
            if (mqttClient == null)
            {
                // The client and its three handlers are set up only when mqttClient is null, so
                // later calls reuse the same client and never attach the handlers twice.
                mqttClient = new MqttClientFactory().CreateMqttClient() as MqttClient;
                mqttClient.ApplicationMessageReceived += MqttClient_ApplicationMessageReceived;
                mqttClient.Connected += MqttClient_Connected;
                mqttClient.Disconnected += MqttClient_Disconnected;
            }
            try
            {
                // Seconds since 1970 are measured from local time, not UTC. The id changes once
                // per second, so connects at least a second apart get different ids.
                TimeSpan ts = (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0));
                string uniqueId = "SW_4G" + Convert.ToInt64(ts.TotalSeconds).ToString();

                var options = new MqttClientTcpOptions
                {
                    Server = NOVA_Mqtt_SN.Settings["TboxMqttServer"],         //Mqtt 服务器地址
                    ClientId = uniqueId,         //每个连接到 Mqtt 服务器的 ClientId 必须唯一
                    UserName = NOVA_Mqtt_SN.Settings["TboxMqttUserName"],        //Mqtt 服务器的用户名
                    Password = NOVA_Mqtt_SN.Settings["TboxMqttPassword"], //Mqtt 服务器的密码
                    CleanSession = true,   //true：清除 Session。false：不清除 Session
                    Port = Convert.ToInt32(NOVA_Mqtt_SN.Settings["TboxMqttPort"]), //port
                };
                // Any exception here, including a non-numeric port string rejected by
                // Convert.ToInt32 while the options are built, is caught below.
                await mqttClient.ConnectAsync(options); //连接 Mqtt 服务器
            }
            catch (Exception)
            {
                // A failure only shows a tip. MqttConnectFlag is left as it was and no retry is
                // scheduled.
                Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，MQTT连接失败，请检查网络！", 1000, true);
            }
        }
        public void MqttClient_Connected(object sender, EventArgs e)
        {
            Console.Write("连接成功");
            // The flag is set before subscribing, so NOVA_Mqtt_Connect_Status can report true
            // while the subscribe is still pending.
            MqttConnectFlag = true;
            // Subscribing again on every connect is needed because CleanSession is true, so under
            // MQTT the broker keeps no subscriptions from an earlier session.
            MqttClient_Sub();
        }
        public void MqttClient_Disconnected(object sender, EventArgs e)
        {
            Console.Write("连接不成功");
            // No reconnect is attempted here; ConnectMqttServerAsync has to be called again.
            Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，MQTT连接失败，请检查网络！", 1000, true);
            MqttConnectFlag = false;
        }
        /// <summary>
        /// 断开服务器
        /// </summary>
        public void NOVA_Mqtt_Disconnected()
        {
            // The disconnect task is not awaited; MqttConnectFlag is cleared only when the
            // Disconnected handler runs.
            mqttClient.DisconnectAsync();
        }
        private string C_Json_Analysis(string str, string key)
        {
            return null;
        }
        /// <summary>
        /// 收到消息进行解析
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MqttClient_ApplicationMessageReceived(object sender, MqttApplicationMessageReceivedEventArgs e)
        {
            // Messages on any topic other than this serial's telemetry topic are ignored.
            string topic = e.ApplicationMessage.Topic;
            string payload = Encoding.UTF8.GetString(e.ApplicationMessage.Payload);
            string telemetryTopic = "v1/" + sn + "/me/telemetry";
            if (telemetryTopic.Equals(topic))
            {
                // Both counters are zeroed before the payload is parsed, so they reset even when
                // the JSON or its fields fail afterwards.
                Program.global_data.Upper_Connect_Rev_Data = 0;
                Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                // The payload must be a JSON object with a "Method" field; otherwise the cast or
                // the indexer throws out of this handler.
                JObject reply = (JObject)JsonConvert.DeserializeObject(payload);
                string method = reply["Method"].ToString();
                // In TBOX test mode only "DTU" is handled, and its DATA string is stored as-is
                // without hex decoding; UPDATE and OTA_BMS messages are ignored.
                if (Program.MQTT_TO_485.isStartTestTbox)
                {
                    switch (method)
                    {
                        case "DTU":
                            string dtu_data = reply["DATA"].ToString();
                            Program.MQTT_TO_485.TboxTextStr = dtu_data;
                            break;
                    }
                }
                else
                {
                    switch (method)
                    {
                        case "DTU":
                            string dtu_hex = reply["DATA"].ToString();
                            // DATA is a hex string, and each byte pair becomes one element of rev.
                            byte[] rev = strToHexByte(dtu_hex);
                            // A fixed 10-byte signature reports OTA completion. MessageBox.Show
                            // then blocks this handler until the user closes the box.
                            if (rev.Length >= 10 && rev[0] == 0x4F && rev[1] == 0x54 && rev[2] == 0x41 && rev[3] == 0x5F && rev[4] == 0x42 && rev[5] == 0x4D && rev[6] == 0x53 && rev[7] == 0x5F && rev[8] == 0x4F && rev[9] == 0x4B)
                            {
                                Process_CAN_Data.uIPage.ShowInfoTip("OTA升级完成", 1000, true);
                                MessageBox.Show("OTA升级完成");
                            }
                            // A separate fixed 13-byte signature reports OTA start. Neither
                            // signature check stops processing, so a frame of 13 bytes or more
                            // still reaches the switch below.
                            if (rev.Length >= 13 && rev[0] == 0x4F && rev[1] == 0x54 && rev[2] == 0x41 && rev[3] == 0x5F && rev[4] == 0x42 && rev[5] == 0x4D && rev[6] == 0x53 && rev[7] == 0x5F && rev[8] == 0x53 && rev[9] == 0x74 && rev[10] == 0x61 && rev[11] == 0x72 && rev[12] == 0x74)
                            {
                                Process_CAN_Data.uIPage.ShowInfoTip("OTA开始升级", 1000, true);
                            }
                            // Thirteen bytes guarantee that rev[11] and rev[12] exist, and the
                            // short reply cases below read them without further checks.
                            if (rev.Length < 13)
                                break;
                            // rev[11] is the code byte. In the request frames built here,
                            // MqttMessage's eight prefix bytes plus three header bytes put the
                            // command code at the same offset 11.
                            switch (rev[11])
                            {
                                case 0x02:  //基本信息
                                    // The highest index read is 39, so a shorter frame is skipped
                                    // whole and the previous values stay.
                                    if (rev.Length < 40)
                                        break;
                                    // Multi-byte fields are little-endian: rev[12]=0x10 and
                                    // rev[13]=0x02 give 0x0210 = 528, which becomes 52.8 after
                                    // scaling by 0.1.
                                    Program.bms_rev_basic_info.TotalVol = (((rev[13] << 8) | rev[12]) * 0.1); //总压
                                    // Current is offset by 30000 and scaled by 0.1. This signed
                                    // value is overwritten in every branch below, each of which
                                    // stores a magnitude plus a status text.
                                    Program.bms_rev_basic_info.TotalCur = (((rev[15] << 8) | rev[14]) - 30000) * 0.1; //总流
                                    // A raw 30150 gives charging and 15.0; a raw 29900 gives
                                    // discharging and (30000-29900)*0.1 = 10.0; exactly 30000
                                    // gives idle and 0.
                                    if (((rev[15] << 8) | rev[14]) > 30000)
                                    {
                                        Program.bms_rev_basic_info.BatStatus = (Class.Language.SelectLanguage("S_充电")); //电池状态
                                        Program.bms_rev_basic_info.TotalCur = (((rev[15] << 8) | rev[14]) - 30000) * 0.1;
                                    }
                                    else if (((rev[15] << 8) | rev[14]) < 30000)
                                    {
                                        Program.bms_rev_basic_info.BatStatus = (Class.Language.SelectLanguage("S_放电")); //电池状态
                                        Program.bms_rev_basic_info.TotalCur = (30000 - ((rev[15] << 8) | rev[14])) * 0.1;

                                    }
                                    else
                                    {
                                        Program.bms_rev_basic_info.BatStatus = (Class.Language.SelectLanguage("S_静置")); //电池状态
                                        Program.bms_rev_basic_info.TotalCur = 0;
                                    }

                                    Program.bms_rev_basic_info.SOC = (rev[16]); //SOC
                                    // MaxVol comes from bytes 17-18 and MinVol from bytes 20-21,
                                    // both unscaled; bytes 19 and 22 are not read.
                                    Program.bms_rev_basic_info.MaxVol = ((rev[18] << 8) | rev[17]);
                                    Program.bms_rev_basic_info.MinVol = ((rev[21] << 8) | rev[20]);
                                    Program.bms_rev_basic_info.MaxTemp = (rev[23]);
                                    Program.bms_rev_basic_info.MaxTempNum = (rev[24]);
                                    Program.bms_rev_basic_info.MinTemp = (rev[25]);
                                    Program.bms_rev_basic_info.MinTempNum = (rev[26]);
                                    Program.bms_rev_basic_info.SOH = rev[27]; //SOH

                                    Program.bms_rev_basic_info.AnalyticalSccuracy = (rev[28]); //解析精度
                                    Program.bms_rev_basic_info.InsulationResistance = ((rev[30] << 8) | rev[29]); //绝缘电阻

                                    Program.bms_rev_basic_info.AlarmLevel = rev[31];
                                    Program.bms_rev_basic_info.Surplus_Capacity = (float)(((rev[33] << 8) | rev[32]) * 0.1);
                                    Program.bms_rev_basic_info.Software_version = (rev[35] << 8) | rev[34];
                                    Program.bms_rev_basic_info.CumulativeDischargeCapacity = ((((rev[37] << 8) | rev[36]) * 0.1)); //累计放电容量 
                                    Program.bms_rev_basic_info.CumulativeChargingCapacity = ((((rev[39] << 8) | rev[38]) * 0.1)); //累计充电容量
                                    break;
                                case 0x03:  //告警信息
                                    if (rev.Length < 22)
                                        break;
                                    // Each 32-bit alarm word is built from two non-adjacent byte
                                    // pairs. Alarm_Second takes bytes 14-15 as its low half and
                                    // 18-19 as its high half; Alarm_First takes 16-17 and 20-21.
                                    Program.bms_rev_basic_info.Alarm_Second = ((rev[19] << 24) | (rev[18] << 16) | (rev[15] << 8) | rev[14]);
                                    Program.bms_rev_basic_info.Alarm_First = ((rev[21] << 24) | (rev[20] << 16) | (rev[17] << 8) | rev[16]);
                                    break;
                                case 0x04:  //输入输出
                                    if (rev.Length < 14)
                                        break;
                                    Program.bms_rev_basic_info.InputStatus = (rev[12]); //输入状态
                                    Program.bms_rev_basic_info.OutputStatus = (rev[13]); //输出状态
                                    break;
                                case 0x10:  //单体电压
                                    // rev[12] is the cell count. Cell i is read with its low byte
                                    // at 13+2i and its high byte at 14+2i, so a count of 2 fills
                                    // Cell_Vol[0] from bytes 13-14 and Cell_Vol[1] from bytes
                                    // 15-16. The loop also stops at the end of the frame or of
                                    // Cell_Vol.
                                    int cell_vol_Length = rev[12];
                                    for (int i = 0; i < cell_vol_Length && 14 + 2 * i < rev.Length && i < Program.bms_rev_basic_info.Cell_Vol.Length; i++)
                                    {
                                        Program.bms_rev_basic_info.Cell_Vol[i] = ((rev[14 + 2 * i]) << 8 | (rev[13 + 2 * i]));
                                    }
                                    break;
                                case 0x30:  //温度
                                    // The temperature count is rev[10] minus 7; when rev[10] is 7
                                    // or less the loop writes nothing. Unlike the 0x31 case, this
                                    // case leaves is30OR31 unchanged.
                                    Program.MQTT_TO_485.Number_31Temp = rev[10] - 7;
                                    for (int i = 0; i < Program.MQTT_TO_485.Number_31Temp && 12 + i < rev.Length && i < Program.bms_rev_basic_info.Temp_Tot.Length; i++)
                                    {
                                        // Each temperature is one byte at offset 12+i, with
                                        // global_data.TempOffset subtracted.
                                        Program.bms_rev_basic_info.Temp_Tot[i] = (rev[12 + i] - (Program.global_data.TempOffset));
                                    }
                                    break;
                                case 0x31:  //温度
                                    // Records that the last temperature frame used code 0x31; the
                                    // parsing is otherwise the same as for 0x30.
                                    Program.MQTT_TO_485.is30OR31 = 0x31;
                                    Program.MQTT_TO_485.Number_31Temp = rev[10] - 7;
                                    for (int i = 0; i < Program.MQTT_TO_485.Number_31Temp && 12 + i < rev.Length && i < Program.bms_rev_basic_info.Temp_Tot.Length; i++)
                                    {
                                        Program.bms_rev_basic_info.Temp_Tot[i] = (rev[12 + i] - (Program.global_data.TempOffset));
                                    }
                                    break;
                                case 0x50:  //电流标定
                                    // Here 0 means success, whereas the 0x51, 0x52 and 0x55
                                    // replies treat 0x01 as success.
                                    if (rev[12] == 0) //电流标定成功
                                    {
                                        Process_CAN_Data.uIPage.ShowInfoTip("电流标定成功", 1000, true);
                                    }
                                    else
                                    {
                                        Process_CAN_Data.uIPage.ShowInfoTip("电流标定失败", 1000, true);
                                    }
                                    break;
                                case 0x51:  //SOC设置
                                    if (rev[12] == 0x01) //成功
                                    {
                                        Process_CAN_Data.uIPage.ShowInfoTip("SOC设置成功", 1000, true);
                                    }
                                    else
                                    {
                                        Process_CAN_Data.uIPage.ShowInfoTip("SOC设置失败", 1000, true);
                                    }
                                    break;
                                case 0x52:   //RTC
                                    if (rev[12] == 0x01) //成功
                                    {
                                        Process_CAN_Data.uIPage.ShowInfoTip("RTC设置成功", 1000, true);
                                    }
                                    else
                                    {
                                        Process_CAN_Data.uIPage.ShowInfoTip("RTC设置失败", 1000, true);
                                    }
                                    break;
                                case 0x53: //二级告警
                                    // rev[12] is the parameter index into BMS_Arg_Set_1, and the
                                    // value is the little-endian 32-bit word in bytes 13-16. An
                                    // out-of-range index drops the frame. The read-parameter
                                    // methods below request these frames one index at a time.
                                    if (rev.Length < 17 || rev[12] >= Program.bms_rev_basic_info.BMS_Arg_Set_1.Length)
                                        break;
                                    Program.bms_rev_basic_info.BMS_Arg_Set_1[rev[12]] = (rev[16] << 24 | rev[15] << 16 | rev[14] << 8 | rev[13]);
                                    break;
                                case 0x55: //Sn设置
                                    if (rev[12] == 0x01) //成功
                                    {
                                        Process_CAN_Data.uIPage.ShowInfoTip("SN设置成功", 1000, true);
                                    }
                                    else
                                    {
                                        Process_CAN_Data.uIPage.ShowInfoTip("SN设置失败", 1000, true);
                                    }
                                    break;
                                case 0x56:   //Sn号
                                    if (rev.Length < 16)
                                        break;
                                    // Four little-endian bytes form the serial, and a fixed
                                    // constant is added before it is stored as BMS_SN.
                                    long bms_sn = rev[15] << 24 | rev[14] << 16 | rev[13] << 8 | rev[12];
                                    Program.bms_rev_basic_info.BMS_SN = (ulong)(bms_sn + 787986650000);
                                    break;
                                case 0x71:  //循环次数
                                    if (rev.Length < 14)
                                        break;
                                    // Two little-endian bytes, stored unscaled.
                                    Program.bms_rev_basic_info.Cycle_Times = (rev[13] << 8) | rev[12];
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "UPDATE": //BMS升级
                            // "Downloading" is accepted with no action, and any unlisted STATUS is
                            // ignored.
                            if (reply["STATUS"].ToString() == "Downloading")
                            {

                            }
                            else if (reply["STATUS"].ToString() == "Ok")
                            {
                                Process_CAN_Data.uIPage.ShowInfoTip("建立连接完成，开始下载文件", 1000, true);
                                // Advancing this step moves the firmware update flow forward once
                                // the device confirms the connection.
                                Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step3;
                            }
                            else if (reply["STATUS"].ToString() == "Fail") //固件版本查询返回异常
                            {
                                MessageBox.Show("文件拉取失败");
                            }
                            break;
                        case "OTA_BMS":
                            // STATUS is a percentage string, and "100%" finishes the download and
                            // resets the step to 0. Any other value has "%" stripped and is
                            // parsed, so "45%" sets the step to 45, while a non-numeric value
                            // makes int.Parse throw out of this handler.
                            if (reply["STATUS"].ToString() == "100%") //升级完成
                            {
                                Process_CAN_Data.uIPage.ShowInfoTip("文件拉取完成，请点击升级按钮进行升级", 1000, true);
                                Program.MQTT_TO_485.isCompleate_Tbox = true;
                                Program.global_data.MQTT_4G_BMS_Update_Step = 0;
                            }
                            else
                                Program.global_data.MQTT_4G_BMS_Update_Step = int.Parse((reply["STATUS"].ToString()).Replace("%", ""));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// MQTT数据请求报文
        /// </summary>
        /// <returns></returns>
        public string MqttMessage()
        {
            // Returns an unterminated JSON string. It opens {"Method":"DTU","DATA":" and writes an
            // eight-byte hex prefix: a fixed header, ConnectType, then four BaudRate bytes.
            // Callers must append the rest of the hex and the closing "}. Each byte is formatted
            // with x2, so 9 becomes "09".
            return "{\"Method\":\"DTU\",\"DATA\":\"4454" + "11" //DT鉴权通讯协议
            + Program.MQTT_TO_485.ConnectType.ToString("x2") //1：TBOX 2：RMModule 3：126
            + Program.MQTT_TO_485.BaudRate[0].ToString("x2")  //波特率
            + Program.MQTT_TO_485.BaudRate[1].ToString("x2")
            + Program.MQTT_TO_485.BaudRate[2].ToString("x2")
            + Program.MQTT_TO_485.BaudRate[3].ToString("x2");
        }

        /// <summary>
        /// MQTT 订阅数据
        /// </summary>
        /// <returns></returns>
        public void MqttClient_Sub()
        {
            // This must stay identical to the topic string the receive handler compares against.
            string topic = "v1/" + sn + "/me/telemetry";
            // The subscribe task is not awaited, so errors from it are not observed here.
            mqttClient.SubscribeAsync(new List<TopicFilter>() {
                            new TopicFilter(topic, MqttQualityOfServiceLevel.AtMostOnce),
            });
        }

        /// <summary>
        /// 请求基本信息 
        /// </summary>
        public void NOVA_Mqtt_Req_Basic()
        {
            // Request frames are the MqttMessage prefix plus a fixed frame whose fourth byte is
            // the command code, 0x02 here. Every publish in this class uses QoS AtMostOnce without
            // retain and does not await PublishAsync, so it returns before sending and a lost
            // message is not resent.
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            string send = MqttMessage() + "CCDD0D02000000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
        /// <summary>
        /// 温度
        /// </summary>
        public void NOVA_Mqtt_Req_Temp()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Same frame with command code 0x04.
            string send = MqttMessage() + "CCDD0D04000000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 电压
        /// </summary>
        public void NOVA_Mqtt_Req_Vol()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Same frame with command code 0x03.
            string send = MqttMessage() + "CCDD0D03000000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 状态
        /// </summary>
        public void NOVA_Mqtt_Req_Status()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Same frame with command code 0x10.
            string send = MqttMessage() + "CCDD0D10000000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
        /// <summary>
        /// 告警
        /// </summary>
        public void NOVA_Mqtt_Req_Alarm()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Same frame with command code 0x30.
            string send = MqttMessage() + "CCDD0D30000000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 信号强度
        /// </summary>
        public void NOVA_Mqtt_Req_RSSI()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Same frame with command code 0x71.
            string send = MqttMessage() + "CCDD0D71000000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 定位信息
        /// </summary>
        public void NOVA_Mqtt_Req_Position()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Same frame with command code 0x4F.
            string send = MqttMessage() + "CCDD0D4F000000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 4G模块OTA升级
        /// </summary>
        public void NOVA_Mqtt_Req_Update_4G(string IP, string path, string UserName, string PassWord)
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Plain JSON with no hex frame, and PATH carries the IP argument. The arguments are
            // inserted without JSON escaping, so a quote or backslash in any of them yields
            // invalid JSON.
            string send = "{\"Method\":\"OTA_SELF\",\"PATH\":\"" + IP + "\",\"FILENAME\":\"" + path + "\",\"USER\":\"" + UserName + "\",\"PASSWORD\":\"" + PassWord + "\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
        /// <summary>
        /// 建立BMS远程升级连接
        /// </summary>
        public void NOVA_Mqtt_Req_Update_BMS_1(string IP, string path, string UserName, string PassWord)
        {

            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Same layout as the 4G update but with Method UPDATE. The device's UPDATE replies
            // drive the STATUS handling in the receive handler, where "Ok" advances to
            // Update_BMS_FirmWare_Step3.
            string send = "{\"Method\":\"UPDATE\",\"PATH\":\"" + IP + "\",\"FILENAME\":\"" + path + "\",\"USER\":\"" + UserName + "\",\"PASSWORD\":\"" + PassWord + "\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
        /// <summary>
        /// BMS远程OTA
        /// </summary>
        public void NOVA_Mqtt_Req_Update_BMS_2()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Uses its own fixed header instead of MqttMessage, followed by the same ConnectType
            // and BaudRate bytes and a fixed tail.
            string send = "{\"Method\":\"DTU\",\"DATA\":\"54424F05"
            + Program.MQTT_TO_485.ConnectType.ToString("x2") //1：TBOX 2：RMModule 3：126
            + Program.MQTT_TO_485.BaudRate[0].ToString("x2")  //波特率
            + Program.MQTT_TO_485.BaudRate[1].ToString("x2")
            + Program.MQTT_TO_485.BaudRate[2].ToString("x2")
            + Program.MQTT_TO_485.BaudRate[3].ToString("x2") + "010058\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
        /// <summary>
        /// BMS远程OTA 
        /// </summary>
        public void NOVA_Mqtt_Req_Update_BMS_ANYTIME()  
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Carries only the method name, with no DATA field.
            string send = "{\"Method\":\"OTA_BMS_ANYTIME\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
        /// <summary>
        /// 历史运行记录
        /// </summary>
        public void NOVA_Mqtt_Req_History_Run_HeadData()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Sent without the MqttMessage prefix and with a different fixed tail; the command
            // code is 0x58.
            string send = "{\"Method\":\"DTU\",\"DATA\":\"" + "CCDD0D5800000000" + "0000" + "0F0D0A" + "\"}";

            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 历史告警记录
        /// </summary>
        public void NOVA_Mqtt_Req_History_Alarm_HeadData()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Same layout as the run-record request, with command code 0x59.
            string send = "{\"Method\":\"DTU\",\"DATA\":\"" + "CCDD0D5900000000" + "0000" + "0F0D0A" + "\"}";

            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 标定单体
        /// </summary>
        public void NOVA_Mqtt_Calibration_Alone()
        {
            // BitConverter follows host byte order, so on a little-endian host data[0] is the low
            // byte. Only the first two bytes are sent, after the cell index taken from
            // Corrent_Cell_Offset_Num.
            byte[] data = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[Program.global_data.Corrent_Cell_Offset_Num]);
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            string send = MqttMessage() + "CCDD0D11"
                                 + Program.global_data.Corrent_Cell_Offset_Num.ToString("x2")  //数量
                                 + data[0].ToString("x2")
                                 + data[1].ToString("x2")
                                 + "000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 读取二级告警参数
        /// </summary>
        public void NOVA_Mqtt_Read_SecondAlarm()
        {
            // Requests indexes 0x3C to 0x66 with command 0x53, which is 43 frames. The 50 ms sleep
            // blocks the calling thread for about 2.15 s in total. Replies are stored by the 0x53
            // case of the receive handler.
            for (int i = 0x3C; i <= 0x66; i++)
            {
                string ReqTopic = "v1/" + sn + "/me/rpc/request";
                string send = MqttMessage() + "CCDD0D53"
                     + i.ToString("x2")  //数量  
                     + "0000000000000D0A7855\"}";
                var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
                mqttClient.PublishAsync(message);
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// 设置二级告警参数
        /// </summary>
        public void NOVA_Mqtt_Set_SecondAlarm()
        {
            byte[] data = new byte[10];
            // The index and the value come from shared state set elsewhere. The value is cast to
            // int and its four bytes are sent in host order, which matches the little-endian
            // layout the 0x53 reply parser reads.
            data = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            string send = MqttMessage() + "CCDD0D54" + Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command.ToString("x2")  //数量  
                + data[0].ToString("x2")
                + data[1].ToString("x2")
                + data[2].ToString("x2")
                + data[3].ToString("x2") + "00000D0A7855\"}";

            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 读取一级告警参数
        /// </summary>
        public void NOVA_Mqtt_Read_OneAlarm()
        {
            // Indexes 1 to 46, which is 46 frames and about 2.3 s of blocking.
            for (int i = 1; i <= 46; i++)
            {
                string ReqTopic = "v1/" + sn + "/me/rpc/request";
                string send = MqttMessage() + "CCDD0D53"
                     + i.ToString("x2")  //数量  
                     + "0000000000000D0A7855\"}";
                var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
                mqttClient.PublishAsync(message);
                System.Threading.Thread.Sleep(50);
            }
        }
        /// <summary>
        /// 设置一级告警
        /// </summary>
        public void NOVA_Mqtt_Set_OneAlarm()
        {
            byte[] data = new byte[10];
            // Builds exactly the same frame as NOVA_Mqtt_Set_SecondAlarm; which parameter is
            // written depends only on Set_First_Or_Second_Alarm_Param_Command.
            data = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            string send = MqttMessage() + "CCDD0D54" + Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command.ToString("x2")  //数量  
                + data[0].ToString("x2")
                + data[1].ToString("x2")
                + data[2].ToString("x2")
                + data[3].ToString("x2") + "00000D0A7855\"}";

            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 设置SOC
        /// </summary>
        public void NOVA_Mqtt_Set_SOC()
        {
            // Only data[0] is sent, which on a little-endian host is the lowest byte of Set_SOC,
            // so values above 255 are cut to their low byte.
            byte[] data = BitConverter.GetBytes(Program.rs485_set_value.Set_SOC);
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            string send = MqttMessage() + "CCDD0D51" + data[0].ToString("x2") + "0000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
        /// <summary>
        /// 设置RTC
        /// </summary>
        public void NOVA_Mqtt_Set_RTC()
        {
            // The timestamp is split back into six numeric fields. The year minus 2000 fits in one
            // byte, and each field goes out as two hex digits, so hour 14 becomes "0e".
            string time = DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss");
            string[] fields = time.Split(new string[] { ":", ":", ":", ":", ":" }, StringSplitOptions.RemoveEmptyEntries);
            int year = Int32.Parse(fields[0]) - 2000;
            byte year_byte = (byte)year;
            byte month = Convert.ToByte(fields[1]);
            byte day = Convert.ToByte(fields[2]);
            byte hour = Convert.ToByte(fields[3]);
            byte min = Convert.ToByte(fields[4]);
            byte sec = Convert.ToByte(fields[5]);

            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Builds the DTU prefix inline from fixed header, connect-type and baud bytes instead
            // of calling MqttMessage, so ConnectType and BaudRate are not used. The 0x52 reply
            // reports the result.
            string send = "{\"Method\":\"DTU\",\"DATA\":\"4454" + "1101" + "00002580" + "CCDD0D52" + year_byte.ToString("x2") + month.ToString("x2") + day.ToString("x2") + hour.ToString("x2") + min.ToString("x2") + sec.ToString("x2") + "000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
/// <summary>
/// 读取SN
/// </summary>
public void NOVA_Mqtt_Read_SN()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // The 0x56 reply carries the serial read back.
            string send = MqttMessage() + "CCDD0D56000000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 读取其他出厂参数
        /// </summary>
        public void NOVA_Mqtt_Read_Factory_Param()
        {
            // Indexes 120 to 147, which is 28 frames and about 1.4 s of blocking. Replies land in
            // BMS_Arg_Set_1 through the 0x53 case only when the index is below its length.
            for (int i = 120; i <= 147; i++)
            {
                string ReqTopic = "v1/" + sn + "/me/rpc/request";
                string send = MqttMessage() + "CCDD0D53" + i.ToString("x2") + "0000000000000D0A7855\"}";
                var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
                mqttClient.PublishAsync(message);
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// 设置SN
        /// </summary>
        public void NOVA_Mqtt_Set_SN()
        {
            // Sends the four bytes of Set_BMS_SN in host order; the 0x55 reply reports success
            // with 0x01.
            byte[] data = BitConverter.GetBytes(Program.rs485_set_value.Set_BMS_SN);
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            string send = MqttMessage() + "CCDD0D55" + data[0].ToString("x2") + data[1].ToString("x2") + data[2].ToString("x2") + data[3].ToString("x2") + "0000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 设置MOS控制
        /// </summary>
        public void NOVA_Mqtt_ControlMos()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Sends one byte from OpenOrCloseMos after command code 0x57.
            string send = MqttMessage() + "CCDD0D57" + Program.MQTT_TO_485.OpenOrCloseMos.ToString("x2") + "0000000000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 设置电流校准
        /// </summary>
        public void NOVA_Mqtt_CurrentCalibration()
        {
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            // Uses fixed argument bytes; the 0x50 reply reports success with 0, not 0x01.
            string send = MqttMessage() + "CCDD0D50" + "626289890000000D0A7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }

        /// <summary>
        /// 设置TBOX测试
        /// </summary>
        public void NOVA_Mqtt_TboxTest()
        {
            string hexstr = "";
            // Appends TboxSendDataNumber bytes of TboxSendData as hex, e.g. {0x01, 0xAB} gives
            // "01ab"; the count must not exceed the array length. Only the fixed tail follows, so
            // these bytes replace the whole request frame. In test mode the reply DATA is stored
            // raw in TboxTextStr.
            for (int i = 0; i < Program.MQTT_TO_485.TboxSendDataNumber; i++)
            {
                hexstr += Program.MQTT_TO_485.TboxSendData[i].ToString("x2");
            }
            string ReqTopic = "v1/" + sn + "/me/rpc/request";
            string send = MqttMessage() + hexstr + "7855\"}";
            var message = new MqttApplicationMessage(ReqTopic, Encoding.UTF8.GetBytes(send), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(message);
        }
    }
}
