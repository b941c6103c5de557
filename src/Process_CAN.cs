/*
 * Runs a background thread that polls the USB-CAN adapter and turns each received frame into a
 * CAN_Struct on Program.CanRxMsg. The queue is locked for the whole batch, so a reader that locks
 * it sees only complete batches.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace BradaVex
{
    public class CAN_Struct
    {
        public uint CAN_Id;  //报文ID
        //报文类型 为1时表示此报文为扩展帧 此时ID为29位，否则ID为11位
        public byte CAN_IDE;
        public byte CAN_DLC;//报文长度
        public byte[] CAN_Data = new byte[8];//报文数据


    }

    public partial class Process_CAN_Task
    {
        /// <summary>
        /// Receive loop: reads the adapter's frames and queues them for Process_Data_Task.
        /// </summary>
        private static void Process_CAN()
        {
            while (true)
            {
                // When UsbCanDev is null the ?. call yields null, as does a null Recv result, and
                // the loop then sleeps 10 ms before polling again.
                List<VCI_CAN_OBJ> list = Program.UsbCanDev?.Recv(10);
                if (list == null)
                {
                    Thread.Sleep(10);
                    continue;
                }
                lock (Program.CanRxMsg)
                {
                    foreach (VCI_CAN_OBJ obj in list)
                    {
                        // A foreach variable cannot be passed by ref, so a local copy is handed to
                        // GetData.
                        VCI_CAN_OBJ o = obj;
                        CAN_Struct frame = new CAN_Struct { CAN_Id = o.ID, CAN_IDE = o.ExternFlag, CAN_DLC = o.DataLen };
                        // Copies 8 bytes whatever CAN_DLC says, so GetData must return at least 8
                        // bytes.
                        Array.Copy(UsbCan.GetData(ref o, false), frame.CAN_Data, 8);
                        Program.CanRxMsg.Enqueue(frame);
                    }
                }
            }
        }

        private static Thread t;

        public static void Start()
        {
            t = new Thread(Process_CAN);
            t.IsBackground = true;
            t.Start();
            
        }

        public static void Stop()
        {
            if (t != null)
            {
                t.Abort();
                t = null;
            }
           
        }
    }
   
   
}
