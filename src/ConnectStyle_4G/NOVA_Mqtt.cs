using MQTTnet.Core;
using MQTTnet.Core.Protocol;
using System;
using System.Text;

namespace BradaVex.ConnectStyle_4G
{
    /// <summary>
    /// The 4G link keyed by IMEI: the same module family as NOVA_Mqtt_SN (topics v1/{imei}/me/...,
    /// the same requests and replies), on the server SelectProject leaves in Program.MQTT_TO_485.
    /// </summary>
    public class NOVA_Mqtt : NOVA_Mqtt_SN
    {
        /// <summary>
        /// True while the IMEI link is the one the user connected (set by the Connect page).
        /// </summary>
        public static bool MqttUserConnectFlag = false;

        /// <summary>
        /// Asks for the B1 data at the interval chosen on the Connect page (MqttGetB1TimeFlage, ms).
        /// </summary>
        private System.Threading.Timer b1Timer;

        private readonly string imei;

        public NOVA_Mqtt(string imei) : base(imei, Program.MQTT_TO_485.Connect_Server, Program.MQTT_TO_485.Connect_Port,
                                             Program.MQTT_TO_485.Connect_UserName, Program.MQTT_TO_485.Connect_Password)
        {
            this.imei = imei;
        }

        /// <summary>
        /// Carries a page's 13-byte frame (26 hex digits) over the 4G link that is up: the IMEI
        /// link while MqttUserConnectFlag is set, otherwise the SN link.
        /// </summary>
        public static void SendMqttData(string hex)
        {
            if (MqttUserConnectFlag)
            {
                Program.process_4g_data.nova_mqtt.NOVA_Mqtt_Req_DTU(hex);
            }
            else
            {
                Program.process_4g_data_Sn.nova_mqtt?.NOVA_Mqtt_Req_DTU(hex);
            }
        }

        public override void MqttClient_Connected(object sender, EventArgs e)
        {
            base.MqttClient_Connected(sender, e);
            b1Timer = new System.Threading.Timer(_ =>
            {
                if (NOVA_Mqtt_Connect_Status())
                {
                    // B1: the pack's live data (basic, cells, temperatures, status, alarms)
                    NOVA_Mqtt_Req_Basic();
                    NOVA_Mqtt_Req_Vol();
                    NOVA_Mqtt_Req_Temp();
                    NOVA_Mqtt_Req_Status();
                    NOVA_Mqtt_Req_Alarm();
                }
            }, null, 0, Program.global_data.MqttGetB1TimeFlage);
        }

        /**************** 4G模块基本信息(A1) ****************/
        public void NOVA_Mqtt_GetA1()
        {
            NOVA_Mqtt_Req_FourData();
        }

        /**************** 4G模块版本信息 ****************/
        public void NOVA_Mqtt_GetVersion()
        {
            NOVA_Mqtt_Req_4gVersion();
        }

        /**************** 读取MQTT服务器连接IP和端口 ****************/
        public void NOVA_Mqtt_READ_EIP_PORT()
        {
            Publish("{\"Method\":\"READ_EIP_PORT\"}");
        }

        /**************** 设置MQTT服务器连接IP和端口 ****************/
        public void NOVA_Mqtt_SET_EIP_PORT()
        {
            Publish("{\"Method\":\"SET_EIP_PORT\",\"IP\":" + Newtonsoft.Json.JsonConvert.ToString(Program.bms_rev_basic_info.Extern_IP) +
                    ",\"PORT\":" + Newtonsoft.Json.JsonConvert.ToString(Program.bms_rev_basic_info.Extern_Port) + "}");
        }

        private void Publish(string json)
        {
            var message = new MqttApplicationMessage("v1/" + imei + "/me/rpc/request", Encoding.UTF8.GetBytes(json), MqttQualityOfServiceLevel.AtMostOnce, false);
            mqttClient.PublishAsync(new[] { message });
        }
    }
}
