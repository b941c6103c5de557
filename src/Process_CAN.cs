using System.Threading;

namespace BradaVex
{
    public class CAN_Struct
    {
        public uint CAN_Id;  //报文ID
        //报文类型 为1时表示此报文为扩展帧 此时ID为29位，否则ID为11位
        public byte CAN_IDE;
        /// <summary>
        /// Number of valid bytes in CAN_Data; the buffer holds 8, so values above 8 exceed it.
        /// </summary>
        public byte CAN_DLC;//报文长度
        public byte[] CAN_Data = new byte[8];//报文数据


    }

    public partial class Process_CAN_Task
    {
        /// <summary>
        /// One shared worker per process; Start again replaces the reference without stopping the
        /// previous thread.
        /// </summary>
        private static Thread t;

        public static void Start()
        {
            t = new Thread(Process_CAN);
            t.IsBackground = true;
            t.Start();
            
        }

        public static void Stop()
        {
            // The null check lets Stop be called twice or before Start; clearing t allows a later
            // Start.
            if (t != null)
            {
                t.Abort();
                t = null;
            }
           
        }
    }
   
   
}
