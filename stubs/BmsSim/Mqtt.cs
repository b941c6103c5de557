// Stand-in for the pack's built-in 4G module, and for a TBOX in front of the pack: connects to the
// MQTT broker with the MQTTnet stand-in client, takes the requests the program publishes on
// v1/<id>/me/rpc/request and answers on v1/<id>/me/telemetry, <id> being the 4G SN given on the
// command line or the module's IMEI (values: imei). JSON as src/ConnectStyle_4G/NOVA_Mqtt_SN*.cs
// decode it:
//   DTU with a CC DD frame            → DTU with the pack's AA BB reply (as on RS485)
//   DTU 4454 11 type baud frame 7855  → (TBOX) the same header, the reply in the TBOX pack's layout, 7855
//   GET_INFO/GET_VERSION/GET_RSSI/GET_POSITION/READ_EIP_PORT → the module's data from the values
//   OTA_SELF, UPDATE                  → progress, then RESET/Ok, if server, path, user and password
//                                       are the values' ota_*; otherwise Fail
//   OTA_BMS (while charging), OTA_BMS_ANYTIME → OTA_BMS progress up to 100%
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Core;
using MQTTnet.Core.Client;
using MQTTnet.Core.Packets;
using MQTTnet.Core.Protocol;
using Newtonsoft.Json.Linq;

namespace BmsSim
{
    public static partial class Program
    {
        /// <summary>args: VALUES --mqtt HOST PORT SN [USER PASSWORD]</summary>
        static partial void ServeMqttCore(Pack pack, string[] args)
        {
            ServeMqtt(pack, args[2], int.Parse(args[3]), args[4], args.Length > 6 ? args[5] : null, args.Length > 6 ? args[6] : null);
        }

        /// <summary>Connects as the 4G module with SN sn and answers until the client is disconnected.</summary>
        public static MqttClient ServeMqtt(Pack pack, string host, int port, string sn, string user, string password)
        {
            MqttClient client = new MqttClientFactory().CreateMqttClient();
            client.ApplicationMessageReceived += (s, e) =>
            {
                try { Request(client, pack, sn, e.ApplicationMessage); }
                catch (Exception ex) { Console.Error.WriteLine("BmsSim: " + ex.Message); }
            };
            client.ConnectAsync(new MqttClientTcpOptions { Server = host, Port = port, ClientId = "BmsSim" + sn, UserName = user, Password = password }).Wait();
            client.SubscribeAsync(new List<TopicFilter>
            {
                new TopicFilter("v1/" + sn + "/me/rpc/request", MqttQualityOfServiceLevel.AtMostOnce),
                new TopicFilter("v1/" + pack.Values.Get("imei") + "/me/rpc/request", MqttQualityOfServiceLevel.AtMostOnce),
            }).Wait();
            return client;
        }

        private static void Request(MqttClient client, Pack pack, string sn, MqttApplicationMessage message)
        {
            Values v = pack.Values;
            string topic = message.Topic.Replace("/rpc/request", "/telemetry");
            JObject request = JObject.Parse(Encoding.UTF8.GetString(message.Payload));
            string method = (string)request["Method"];
            Action<object> send = reply =>
            {
                JObject json = JObject.FromObject(reply);
                json.AddFirst(new JProperty("Method", method));
                client.PublishAsync(new MqttApplicationMessage(topic, Encoding.UTF8.GetBytes(json.ToString(Newtonsoft.Json.Formatting.None)), MqttQualityOfServiceLevel.AtMostOnce, false));
            };
            switch (method)
            {
                case "DTU":
                    byte[] data = Hex((string)request["DATA"]);
                    byte[] answer;
                    if (data.Length > 10 && data[0] == 0x44 && data[1] == 0x54)
                    {
                        answer = TboxAnswer(v, data.Skip(8).Take(data.Length - 10).ToArray());
                        if (answer != null) answer = data.Take(8).Concat(answer).Concat(new byte[] { 0x78, 0x55 }).ToArray();
                    }
                    else
                    {
                        answer = pack.Answer(data);
                    }
                    if (answer != null) send(new { DATA = BitConverter.ToString(answer).Replace("-", "") });
                    break;
                case "GET_INFO":
                    // SN_BMS is the full number the program shows: the protocol's value + 787986650000.
                    send(new { SN_4G = sn, SN_BMS = ((ulong)v.Double("sn") + 787986650000).ToString(), SIM_IMEI = v.Get("imei"), SIM_CCID = v.Get("iccid"), PACK_SN = v.Get("pack_sn") });
                    break;
                case "GET_VERSION":
                    send(new { SwVersion = v.Get("module_sw_version"), SwChild = v.Get("module_sw_child"), HwVersion = v.Get("module_hw_version"), TYPE_4G_MODULE = v.Get("module_type") });
                    break;
                case "GET_RSSI":
                    send(new { Rssi = v.Get("csq"), Satellites_num = v.Get("satellites") });
                    break;
                case "GET_POSITION":
                    send(new { Longitude = v.Get("longitude"), Latitude = v.Get("latitude") });
                    break;
                case "READ_EIP_PORT":
                    send(new { IP = v.Get("eip_ip"), PORT = v.Get("eip_port") });
                    break;
                case "SET_EIP_PORT":
                    v.Set("eip_ip", (string)request["IP"]);
                    v.Set("eip_port", (string)request["PORT"]);
                    send(new { STATUS = "Ok" });
                    break;
                case "OTA_SELF":
                case "UPDATE":
                    bool given = (string)request["PATH"] == v.Get("ota_server") && (string)request["USER"] == v.Get("ota_user") && (string)request["PASSWORD"] == v.Get("ota_password")
                        && (string)request["FILENAME"] == v.Get(method == "UPDATE" ? "ota_bms_path" : "ota_4g_path");
                    Steps(send, given ? new[] { "Downloading", method == "UPDATE" ? "Ok" : "RESET" } : new[] { "Fail" });
                    break;
                case "OTA_BMS":
                case "OTA_BMS_ANYTIME":
                    method = "OTA_BMS";
                    // The board takes its firmware only while charging, unless asked to any time.
                    Steps(send, (string)request["Method"] == "OTA_BMS" && v.Double("current") <= 0 ? new[] { "NotAllow" } : new[] { "2%", "3%", "6%", "50%", "100%" });
                    break;
            }
        }

        /// <summary>Sends the statuses one after another, 100 ms apart, off the receiving thread.</summary>
        private static void Steps(Action<object> send, string[] statuses)
        {
            Task.Run(() =>
            {
                foreach (string status in statuses)
                {
                    Thread.Sleep(100);
                    send(new { STATUS = status });
                }
            });
        }

        /// <summary>
        /// The pack behind a TBOX answers in its own layout, words low byte first, in 0.1 V/A/Ah
        /// (as NOVA_Mqtt_SN_SeriaNet decodes it): 02 basic, 03 alarms, 04 I/O, 10 cells,
        /// 30 temperatures, 56 SN, 71 cycles.
        /// </summary>
        private static byte[] TboxAnswer(Values v, byte[] r)
        {
            if (r.Length < 4 || r[0] != 0xCC || r[1] != 0xDD) return null;
            int[] cells = v.List("cells"), temps = v.List("temps");
            uint first = (uint)v.Double("alarm1"), second = (uint)v.Double("alarm2");
            switch (r[3])
            {
                case 0x02:
                    int maxCell = Array.IndexOf(cells, cells.Max()), minCell = Array.IndexOf(cells, cells.Min());
                    int maxTemp = Array.IndexOf(temps, temps.Max()), minTemp = Array.IndexOf(temps, temps.Min());
                    return Pack.Reply(0x02, Words(Tenths(v, "voltage"), Tenths(v, "current") + 30000).Concat(new[] { (byte)v.Int("soc") })
                        .Concat(Words(cells[maxCell])).Concat(new[] { (byte)(maxCell + 1) }).Concat(Words(cells[minCell])).Concat(new[] { (byte)(minCell + 1) })
                        .Concat(new[] { (byte)temps[maxTemp], (byte)(maxTemp + 1), (byte)temps[minTemp], (byte)(minTemp + 1), (byte)v.Int("soh"), (byte)0 })
                        .Concat(Words(v.Int("insulation"))).Concat(new[] { (byte)v.Int("alarm_level") })
                        .Concat(Words(Tenths(v, "remaining"), v.Int("software_version"), Tenths(v, "discharged"), Tenths(v, "charged"))).ToArray());
                case 0x03:
                    return Pack.Reply(0x03, 0, 0, (byte)second, (byte)(second >> 8), (byte)first, (byte)(first >> 8),
                        (byte)(second >> 16), (byte)(second >> 24), (byte)(first >> 16), (byte)(first >> 24));
                case 0x04:
                    return Pack.Reply(0x04, (byte)v.Int("input"), (byte)v.Int("output"));
                case 0x10:
                    return Pack.Reply(0x10, new[] { (byte)cells.Length }.Concat(Words(cells)).ToArray());
                case 0x30:
                    return Pack.Reply(0x30, temps.Select(t => (byte)t).ToArray());
                case 0x56:
                    return Pack.Reply(0x56, BitConverter.GetBytes((uint)v.Double("sn")));
                case 0x71:
                    return Pack.Reply(0x71, Words(v.Int("cycles")));
            }
            return null;
        }

        private static int Tenths(Values v, string key) { return (int)Math.Round(v.Double(key) * 10); }

        private static byte[] Words(params int[] words) { return words.SelectMany(w => new[] { (byte)w, (byte)(w >> 8) }).ToArray(); }

        private static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
