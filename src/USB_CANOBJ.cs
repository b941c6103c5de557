/*
 * Wraps one CAN channel's traffic in two lists of CANFrame. WriteCAN drains frameWrite by sending
 * each frame through Program.UsbCanDev, and ReadCAN appends every frame the adapter returns to
 * frameRead. ProcessData runs one write pass, then one read pass.
 */
using System;
using System.Collections.Generic;

namespace BradaVex
{
    public class CANFrame
    {
        public UInt32 CAN_ID;
        public byte CAN_IDE;
        public byte CAN_DLC;
        public byte[] CAN_Data = new byte[8];

        public CANFrame(UInt32 CAN_ID, byte CAN_IDE, byte CAN_DLC, byte[] CAN_Data)
        {
            this.CAN_ID = CAN_ID;
            this.CAN_IDE = CAN_IDE;
            this.CAN_DLC = CAN_DLC;
            // Copies the given bytes into the 8-byte array: shorter input leaves zeros at the end,
            // and more than 8 bytes makes Array.Copy throw.
            Array.Copy(CAN_Data, this.CAN_Data, CAN_Data.Length);
        }
    }
    internal partial class ProcessCAN
    {
        /// <summary>
        /// Stored by the constructor; the send and receive paths use Program.UsbCanDev's own
        /// settings instead.
        /// </summary>
        public UInt32 DeviceType; // Equals VCI_USB_CAN2 
        public UInt32 DeviceIndex; // Device #0
        public UInt32 CANIndex; // CAN channel #0
        // Init variables
        public List<CANFrame> frameRead = new List<CANFrame>(); // Lists that contain frames 
        public List<CANFrame> frameWrite = new List<CANFrame>();

        public ProcessCAN(UInt32 DeviceType, UInt32 DeviceIndex, UInt32 CANIndex)
        {
            this.DeviceType = DeviceType;
            this.DeviceIndex = DeviceIndex;
            this.CANIndex = CANIndex;
        }

        public void ProcessData()
        {
            WriteCAN();
            ReadCAN();
        }

        /// <summary>
        /// Sends one frame at once on Program.UsbCanDev.
        /// </summary>
        public void SendCAN(CANFrame frame)
        {
            // A CAN_IDE of 1 sends an extended frame and any other value a standard one; CAN_DLC
            // bytes are sent, capped at 8.
            Program.UsbCanDev.Send(frame.CAN_ID, frame.CAN_IDE == 1, frame.CAN_Data, 0, frame.CAN_DLC);
        }

        /// <summary>
        /// Sends and empties the queued frames.
        /// </summary>
        public void WriteCAN()
        {
            while (frameWrite.Count > 0)
            {
                SendCAN(frameWrite[0]);
                // The frame is removed only after SendCAN returns, so an exception leaves it
                // queued at the front.
                frameWrite.RemoveAt(0);
            }
        }

        /// <summary>
        /// Appends the frames the adapter has received to frameRead.
        /// </summary>
        public void ReadCAN()
        {
            List<VCI_CAN_OBJ> list = Program.UsbCanDev.Recv(0);
            if (list == null) return;
            foreach (VCI_CAN_OBJ obj in list)
            {
                // A foreach variable can't be passed by ref, so it is copied to a local first.
                VCI_CAN_OBJ o = obj;
                frameRead.Add(new CANFrame(o.ID, o.ExternFlag, o.DataLen, UsbCan.GetData(ref o, false)));
            }
        }
    }

}
