namespace BradaVex
{
    public class Mqtt_Struct
    {
        public uint Mqtt_Id;  //报文ID
        //报文类型 为1时表示此报文为扩展帧 此时ID为29位，否则ID为11位
        public byte Mqtt_IDE;
        /// <summary>
        /// Number of valid bytes in Mqtt_Data, at most 8.
        /// </summary>
        public byte Mqtt_DLC;//报文长度
        /// <summary>
        /// Fixed 8-byte payload buffer.
        /// </summary>
        public byte[] Mqtt_Data = new byte[8];//报文数据


    }
}
