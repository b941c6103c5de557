using System;
using System.Collections.Generic;

namespace BradaVex
{
    /// <summary>
    /// One received or queued frame; the data is copied into its own 8-byte array.
    /// </summary>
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
            // Copies CAN_Data.Length bytes; an input longer than 8 throws.
            Array.Copy(CAN_Data, this.CAN_Data, CAN_Data.Length);
        }
    }
    internal partial class ProcessCAN
    {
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

        /// <summary>
        /// Each cycle writes queued frames before reading new ones.
        /// </summary>
        public void ProcessData()
        {
            WriteCAN();
            ReadCAN();
        }
    }

}
