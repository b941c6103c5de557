namespace BradaVex.ConnectStyle_4G
{
    /// <summary>
    /// The 4G link keyed by IMEI.
    /// </summary>
    public class NOVA_Mqtt
    {
        public static bool MqttUserConnectFlag = false;

        public NOVA_Mqtt(string imei) { }

        public static void SendMqttData(string hex) { }

        public bool NOVA_Mqtt_Connect_Status() { return false; }
        public void NOVA_Mqtt_Disconnected() { }
        public void NOVA_Mqtt_Req_Update_4G(string ip, string path, string userName, string password) { }
        public void NOVA_Mqtt_Req_Update_BMS_1(string ip, string path, string userName, string password) { }
        public void NOVA_Mqtt_Req_Update_BMS_2() { }
        public void NOVA_Mqtt_Req_Update_BMS_ANYTIME() { }
        public void NOVA_Mqtt_GetA1() { }
        public void NOVA_Mqtt_GetVersion() { }
        public void NOVA_Mqtt_READ_EIP_PORT() { }
        public void NOVA_Mqtt_SET_EIP_PORT() { }
        public void NOVA_Mqtt_Set_Pack_SN() { }
        public void NOVA_Mqtt_Select_Factory_Mode() { }
    }
}
