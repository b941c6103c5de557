/*
 * Declares the native functions of controlcan.dll that the UsbCan wrapper calls, together with
 * device type codes and a table of baud rate register values. Each function takes the device type,
 * the device index and, where it applies, the CAN channel index. UsbCan treats a return of 0 as
 * failure and 1 as success.
 */
using System;
using System.Runtime.InteropServices;

namespace BradaVex
{
    public class USB_CAN
    {
        /// <summary>
        /// Device type codes for the DeviceType argument; some names share a value, as 4 and 12 do.
        /// </summary>
        private const int VCI_PCI5121 = 1;
        private const int VCI_PCI9810 = 2;
        private const int VCI_USBCAN1 = 3;
        private const int VCI_USBCAN2 = 4;
        private const int VCI_USBCAN2A = 4;
        private const int VCI_PCI9820 = 5;
        private const int VCI_CAN232 = 6;
        private const int VCI_PCI5110 = 7;
        private const int VCI_CANLITE = 8;
        private const int VCI_ISA9620 = 9;
        private const int VCI_ISA5420 = 10;
        private const int VCI_PC104CAN = 11;
        private const int VCI_CANETUDP = 12;
        private const int VCI_CANETE = 12;
        private const int VCI_DNP9810 = 13;
        private const int VCI_PCI9840 = 14;
        private const int VCI_PC104CAN2 = 15;
        private const int VCI_PCI9820I = 16;
        private const int VCI_CANETTCP = 17;
        private const int VCI_PEC9920 = 18;
        private const int VCI_PCI5010U = 19;
        private const int VCI_USBCAN_E_U = 20;
        private const int VCI_USBCAN_2E_U = 21;
        private const int VCI_PCI5020U = 22;
        private const int VCI_EG20T_CAN = 23;
        private const int VCI_PCIE9120I = 27;
        private const int VCI_PCIE9110I = 28;
        private const int VCI_PCIE9140I = 29;

        /// <summary>
        /// Must succeed before a channel is initialised or started; UsbCan passes 0 as the reserved
        /// argument.
        /// </summary>
        [DllImport("controlcan.dll")]//device type  设备类型  dev_index 设备索引 Reserved 保留参数，通常为0
        public static extern UInt32 VCI_OpenDevice(UInt32 DeviceType, UInt32 DeviceInd, UInt32 Reserved);

        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_CloseDevice(UInt32 DeviceType, UInt32 DeviceInd);

        /// <summary>
        /// UsbCan calls this before VCI_StartCAN on the same channel, passing the stored timing and
        /// filter settings by reference.
        /// </summary>
        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_InitCAN(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, ref VCI_INIT_CONFIG pInitConfig);

        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_ReadBoardInfo(UInt32 DeviceType, UInt32 DeviceInd, ref VCI_BOARD_INFO pInfo);

        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_ReadErrInfo(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, ref VCI_ERR_INFO pErrInfo);

        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_ReadCANStatus(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, ref VCI_CAN_STATUS pCANStatus);

        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_GetReference(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, UInt32 RefType, ref byte pData);

        /// <summary>
        /// Takes a raw pointer, so callers must be in an unsafe context.
        /// </summary>
        [DllImport("controlcan.dll")]
        public unsafe static extern UInt32 VCI_SetReference(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, UInt32 RefType, byte* pData);

        [DllImport("controlcan.dll")] //返回接受缓冲区中接收到但尚未被读取的帧数
        public static extern UInt32 VCI_GetReceiveNum(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd);

        /// <summary>
        /// Discards the frames waiting in the channel's receive buffer.
        /// </summary>
        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_ClearBuffer(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd);

        [DllImport("controlcan.dll")]//启动CAN  dev_type 设备类型 device_handle CAN通道索引 返回值0失败 1成功
        public static extern UInt32 VCI_StartCAN(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd);

        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_ResetCAN(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd);

        /// <summary>
        /// Len is the number of frames at pSend; UsbCan always sends one.
        /// </summary>
        [DllImport("controlcan.dll")]
        public static extern UInt32 VCI_Transmit(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, ref VCI_CAN_OBJ pSend, UInt32 Len);

        /// <summary>
        /// pReceive must point to unmanaged memory with room for Len VCI_CAN_OBJ records. The
        /// return is the number of frames copied, and UsbCan treats 0 or 0xFFFFFFFF as nothing
        /// received.
        /// </summary>
        [DllImport("controlcan.dll", CharSet = CharSet.Ansi)]
        public static extern UInt32 VCI_Receive(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, IntPtr pReceive, uint Len, Int32 WaitTime);


        /** CAN波特率索引表。
         * 提示：根据所选设备和固件版本不同，该表也可能不同！
         * 当设备不支持某波比特率时，会返回失败。
         */
        public static uint[] GCanBrTab = new uint[] {
                0x060003, 0x060007, 0x1C0008, 0x1C0011,
                0x060004, 0x060003, 0x160023, 0x1C002C,
                0x1600B3, 0x1C00E0, 0x1C01C1
            };
    }
}
