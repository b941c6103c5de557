/*
 * Drives one channel of a USB-CAN adapter through the native USB_CAN functions, holding
 * per-channel settings in a CANInfo for channels 0 and 1. A caller opens the device, optionally
 * sets the baud rate, starts the channel, sends and receives frames, and finally closes it. The
 * baud rate reaches the hardware only when StartCAN passes the stored configuration to
 * VCI_InitCAN. Native failures become exceptions whose text joins a caller message with the
 * adapter's error description, and Send and Recv share a per-channel lock and log each frame when
 * verbose logging is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace BradaVex
{
    /// <summary>
    /// 表示USB-CAN系列的高层访问类。
    /// </summary>
    public partial class UsbCan
    {
        /// <summary>
        /// VCI_MIN and VCI_MAX bound the device type accepted by the three-argument constructor.
        /// </summary>
        private const int VCI_MIN = 1; // 主要用于异常时判断索引是否正确
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCI5121 = 1;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCI9810 = 2;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_USBCAN1 = 3;
        /// <summary>
        /// CAN设备类型索引--我们所使用的驱动器型号,新版：CAN2-FD2672（2.0）
        /// </summary>
        private const int VCI_USBCAN2 = 4;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_USBCAN2A = 4;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCI9820 = 5;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_CAN232 = 6;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCI5110 = 7;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_CANLITE = 8;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_ISA9620 = 9;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_ISA5420 = 10;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PC104CAN = 11;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_CANETUDP = 12;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_CANETE = 12;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_DNP9810 = 13;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCI9840 = 14;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PC104CAN2 = 15;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCI9820I = 16;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_CANETTCP = 17;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PEC9920 = 18;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCIE_9220 = 18;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCI5010U = 19;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_USBCAN_E_U = 20;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_USBCAN_2E_U = 21;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCI5020U = 22;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_EG20T_CAN = 23;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCIE9221 = 24;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_WIFICAN_TCP = 25;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_WIFICAN_UDP = 26;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCIe9120 = 27;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCIe9110 = 28;
        /// <summary>
        /// CAN设备类型索引--报错，暂未调试通过
        /// </summary>
        private const int VCI_PCIe9140 = 29;
        /// <summary>
        /// 最大设备号，当选定驱动器类型不可用时返回，设备号应小于等于最大设备号
        /// </summary>
        private const int VCI_MAX = 29;// 29.主要用于异常时判断索引是否正确

        // ERROR-信息格式
        private const int ERR_CAN_OVERFLOW = 0x0001;  //CAN controller internal FIFO overflow
        private const int ERR_CAN_ERRALARM = 0x0002;  //CAN controller error alarm
        private const int ERR_CAN_PASSIVE = 0x0004;  //CAN controller passive error
        private const int ERR_CAN_LOSE = 0x0008;  //CAN controller arbitration lost
        private const int ERR_CAN_BUSERR = 0x0010;  //CAN controller bus error
        private const int ERR_CAN_BUSOFF = 0x0020;  //Bus shutdown error
        private const int ERR_DEVICEOPENED = 0x0100;  //device opened
        private const int ERR_DEVICEOPEN = 0x0200;  //device not open
        private const int ERR_DEVICENOTOPEN = 0x0400;  //device not open
        private const int ERR_BUFFEROVERFLOW = 0x0800;  //Read buffer overflow
        private const int ERR_DEVICENOTEXIST = 0x1000;  //device not exist
        private const int ERR_LOADKERNELDLL = 0x2000;  //Failed to load driver DLL
        private const int ERR_CMDFAILED = 0x4000;  //Error code for failed command execution
        private const int ERR_BUFFERCREATE = 0x8000;  //Memory operation failed

        // 不受硬件影响，返回状态
        /// <summary>
        /// 操作成功标志
        /// </summary>
        private const int STATUS_OK = 1;
        /// <summary>
        /// 操作失败标志
        /// </summary>
        private const int STATUS_ERR = 0;
        /// <summary>
        /// Baud rates are passed as these exact strings; any other spelling, such as 500k, is
        /// rejected by SetBaudRate.
        /// </summary>
        private const string BAUD_RATE_1000 = "1000K";
        private const string BAUD_RATE_500 = "500K";
        private const string BAUD_RATE_250 = "250K";
        private const string BAUD_RATE_125 = "125K";

        /// <summary>
        /// 判断是否已经连接USB-CAN设备，若连接则为“真”，反之“假”
        /// </summary>
        private bool _isOpened = false;
        /// <summary>
        /// CAN所使用的驱动器类型，新版4；调试时用3
        /// </summary>
        private uint _deviceType = VCI_USBCAN2;
        /// <summary>
        /// CAN设备索引，定位最底层设备(可插多个设备和插座，从0开始定位）
        /// </summary>
        private uint _deviceInd = 0;
        /// <summary>
        /// 在选定驱动上激活的CAN端口(一个设备可以有多个端口，本工程默认使用0号端口)
        /// </summary>
        private uint _canInd = 0;
        /// <summary>
        /// CAN字典类型
        /// </summary>
        private Dictionary<uint, CANInfo> _canList = new Dictionary<uint, CANInfo>();
        /// <summary>
        /// CAN处理
        /// </summary>
        public UsbCan()
        {
            // Only channels 0 and 1 exist. CheckCANInd throws for any other index, so an instance
            // created with canInd 2 fails on its first channel call.
            _canList.Add(0, new CANInfo());
            _canList.Add(1, new CANInfo());
        }

        /// <summary>
        /// 创建一个UsbCan实例。
        /// </summary>
        /// <param name="deviceType">设备类型。</param>
        /// <param name="deviceInd">设备索引。</param>
        /// <param name="canInd">CAN通道索引。</param>
        public UsbCan(uint deviceType, uint deviceInd, uint canInd) : this()
        {
            // The fields are assigned before the range check, but an out-of-range type such as 0
            // or 30 still throws and no instance is returned.
            _deviceType = deviceType;
            _deviceInd = deviceInd;
            _canInd = canInd;
            if (deviceType < VCI_MIN || deviceType > VCI_MAX)
            {
                throw new Exception(string.Format("Invalid device type '{0}'.(valid value range {1}~{2})",
                    deviceType, VCI_MIN, VCI_MAX));
            }
        }
        /// <summary>
        /// 获取当前连接状态。
        /// </summary>
        public bool IsOpened
        {
            get { return _isOpened; }
        }
        /// <summary>
        /// 使用的设备类型索引号
        /// </summary>
        public uint DeviceType
        {
            get { return _deviceType; }
        }
        /// <summary>
        /// 获取当前设备索引号。
        /// </summary>
        public uint DeviceInd
        {
            get { return _deviceInd; }
        }
        /// <summary>
        /// 获取当前CAN功能的通道索引号。
        /// </summary>
        public uint CANInd
        {
            get { return _canInd; }
        }
        /// <summary>
        /// 设置CAN通信波特率
        /// </summary>
        /// <param name="baudRate">"1000K", "500K", "250K", "125K"</param>
        public void SetBaudRate(string baudRate)
        {
            // Throws for any string other than the four constants, leaving the channel unchanged.
            if (baudRate != BAUD_RATE_1000 && baudRate != BAUD_RATE_500 &&
                baudRate != BAUD_RATE_250 && baudRate != BAUD_RATE_125)
            {
                throw new Exception(string.Format("Invalid baud rate value '{0}'.(valid values: {1},{2},{3})",
                    new object[] { baudRate, BAUD_RATE_500, BAUD_RATE_250, BAUD_RATE_125 }));
            }
            // Throws when the channel index has no CANInfo, before anything changes.
            CheckCANInd(_canInd);
            // Changes only the stored timing values; the hardware uses them on the next StartCAN.
            _canList[_canInd].SetBaudRate(baudRate);
        }
        /// <summary>
        /// 查询CAN的波特率，返回如CAN的波特率为250k则返回字符串“250K”，字符为大写ASCII码，与波特率设置函数配合使用。
        /// </summary>
        /// <returns></returns>
        public string GetBaudRate()
        {
            CheckCANInd(_canInd);
            // Returns an empty string when the stored timing pair matches none of the four rates.
            return _canList[_canInd].GetBaudRate();
        }
        /// <summary>
        /// 针对所有通道而言，不是单个通道，USB线一次只能调用一次，连接CAN设备。
        /// </summary>
        public void Open()
        {
            // Opening again closes the device first, so a failed reopen leaves it closed.
            if (IsOpened)//连接状态发生改变，先进行关闭操作
            {
                Close();
            }

            // ReportError always throws, so on failure _isOpened stays false and the caller gets
            // the exception.
            if (USB_CAN.VCI_OpenDevice(_deviceType, _deviceInd, 0) == STATUS_ERR)
            {
                ReportError("打开设备失败,请检查设备类型和设备索引号是否正确", 0);
                return;
            }

            _isOpened = true;
        }
        /// <summary>
        /// 关闭CAN设备，USB-CAN应当关闭（相同设备型号下），下次需要使用时再重新创建USB-CAN对象。
        /// </summary>
        public void Close()
        {
            // Closing a device that isn't open does nothing.
            if (!IsOpened)//CAN已经关闭
                return;

            // The flag is cleared before the native call, so even when closing fails and throws,
            // IsOpened reads false.
            _isOpened = false;
            if (USB_CAN.VCI_CloseDevice(_deviceType, _deviceInd) == STATUS_ERR)
            {
                ReportError("关闭设备失败", 0);
            }
        }
        /// <summary>
        /// 启动CAN设备，在创建USB-CAN对象时，调用，创建CAN初始化信息结构体。
        /// </summary>
        public void StartCAN()
        {
            CheckCANInd(_canInd);

            // The stored configuration, including the timing from SetBaudRate, goes to
            // VCI_InitCAN; an init failure throws, so VCI_StartCAN is not attempted.
            VCI_INIT_CONFIG config = _canList[_canInd].Config;

            // 根据结构体初始化对象（只是创建对象，还没有开始通信）
            if (USB_CAN.VCI_InitCAN(_deviceType, _deviceInd, _canInd, ref config) == STATUS_ERR)
            {
                ReportError(string.Format("初始化CAN '{0}' 失败", _canInd), _canInd);
            }

            // 启动CAN
            if (USB_CAN.VCI_StartCAN(_deviceType, _deviceInd, _canInd) == STATUS_ERR)
            {
                ReportError(string.Format("启动CAN '{0}' 失败", _canInd), _canInd);
            }
        }
        /// <summary>
        /// 复位特定的CAN通信
        /// </summary>
        public void ResetCAN()
        {
            CheckCANInd(_canInd);

            if (USB_CAN.VCI_ResetCAN(_deviceType, _deviceInd, _canInd) == STATUS_ERR)
            {
                ReportError(string.Format("复原CAN '{0}' 失败", _canInd), _canInd);
            }
        }

        /// <summary>
        /// 通过字节数列表发送CAN通信格式帧数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public void SendAll(List<uint> id, List<byte[]> data)
        {
            // Pairs id[i] with data[i] over id.Count entries, so data must be at least as long;
            // each Send result is discarded.
            for (int i = 0; i < id.Count; i++)
                Send(id[i], data[i]);
        }

        /// <summary>
        /// 发送数据 在CAN驱动上发送一帧信息
        /// </summary>
        /// <param name="id">Arbitration ID(Standard ID 标准帧ID、Extend ID拓展的ID（用29bit区分帧类型）)</param>
        /// <param name="data">数据域 一个字节</param>
        public bool Send(uint id, byte[] data)
        {
            // Sends a standard frame with all of data, up to 8 bytes.
            return Send(id, data, 0, data.Length);
        }

        /// <summary>
        /// 通过USB-CAN驱动器发送CAN信息帧。
        /// </summary>
        /// <param name="id">Arbitration ID.</param>
        /// <param name="data">Data buffer.</param>
        /// <param name="offset">Offset of data buffer.</param>
        /// <param name="len">Bytes to send.</param>
        /// <returns></returns>
        public bool Send(uint id, byte[] data, int offset, int len)
        {
            // Always sends a standard frame; use the overload with extend for extended IDs.
            return Send(id, false, data, offset, len);
        }

        /// <summary>
        /// 从CAN驱动器接收信息帧，接收成功返回接收数据列表，反之返回null。
        /// </summary>
        /// <returns></returns>
        public List<VCI_CAN_OBJ> Recv()
        {
            return Recv(0);
        }

        /// <summary>
        /// 通过USB-CAN驱动器发送一帧，extend为true时发送扩展帧；len超过8时只发送前8个字节。
        /// </summary>
        public bool Send(uint id, bool extend, byte[] data, int offset, int len)
        {
            CheckCANInd(_canInd);
            CANInfo info = _canList[_canInd];
            // SendObj is shared by every send on the channel, and Recv takes the same lock, so
            // sends and receives on a channel run one at a time.
            lock (info.SyncObj)
            {
                VCI_CAN_OBJ obj = info.SendObj;
                obj.ID = id;
                obj.ExternFlag = (byte)(extend ? 1 : 0);
                // Lengths above 8 are cut: len 12 sends only data[offset] to data[offset+7]. data
                // must hold offset+DataLen bytes, or the copy throws.
                obj.DataLen = (byte)Math.Min(len, 8);
                unsafe
                {
                    for (int i = 0; i < obj.DataLen; i++)
                        obj.Data[i] = data[offset + i];
                }
                // The frame is logged before it is transmitted, so a failed send still appears in
                // the log.
                LogCANObj(true, ref obj);
                // Returns true only when the driver reports 1 for the single frame.
                return USB_CAN.VCI_Transmit(_deviceType, _deviceInd, _canInd, ref obj, 1) == STATUS_OK;
            }
        }

        /// <summary>
        /// 从CAN驱动器接收信息帧，最多等待waitTime毫秒；没有帧时返回null。
        /// </summary>
        public List<VCI_CAN_OBJ> Recv(int waitTime)
        {
            CheckCANInd(_canInd);
            CANInfo info = _canList[_canInd];
            lock (info.SyncObj)
            {
                // Fills the unmanaged buffer with at most RecvBufLen (200) frames; a count of 0 or
                // 0xFFFFFFFF makes the method return null.
                uint count = USB_CAN.VCI_Receive(_deviceType, _deviceInd, _canInd, info.RecvBuf, (uint)info.RecvBufLen, waitTime);
                if (count == 0 || count == 0xFFFFFFFF)
                    return null;
                List<VCI_CAN_OBJ> list = new List<VCI_CAN_OBJ>((int)count);
                int size = Marshal.SizeOf(typeof(VCI_CAN_OBJ));
                for (int i = 0; i < count; i++)
                {
                    // Records lie back to back, each Marshal.SizeOf bytes long: record i starts
                    // i*size bytes after RecvBuf, so with size s the third is at RecvBuf + 2s.
                    VCI_CAN_OBJ obj = (VCI_CAN_OBJ)Marshal.PtrToStructure(info.RecvBuf + i * size, typeof(VCI_CAN_OBJ));
                    LogCANObj(false, ref obj);
                    list.Add(obj);
                }
                return list;
            }
        }

        /// <summary>
        /// 配套驱动库使用的参考文本中为VCI_SetReference,但是开发包中为VCI_SetReference
        /// VCI_SetReference用于设置设备相关参数(注意类型最好用uint)
        /// </summary>
        /// <param name="refType">The type of parameter</param>
        /// <param name="pData">The data</param>
        public unsafe void SetReference(UInt32 refType, byte *pData)
        {
            CheckCANInd(_canInd);

            // Failure throws with the adapter's error text, like the other channel calls.
            if (USB_CAN.VCI_SetReference(_deviceType, _deviceInd, _canInd, refType, pData) == STATUS_ERR)
            {
                ReportError(string.Format("设置CAN '{0}' 属性失败", _canInd), _canInd);
            }
        }
        /// <summary>
        /// 返回指定CAN的指定问题类型信息
        /// </summary>
        /// <param name="canInd"></param>
        /// <returns></returns>
        private string ReadError(uint canInd)
        {
            // Errors are read for the channel given, which may differ from _canInd; Open and Close
            // pass 0.
            VCI_ERR_INFO errorInfo = new VCI_ERR_INFO();
            // 返回值1表示成功
            if (USB_CAN.VCI_ReadErrInfo(_deviceType, _deviceInd, canInd, ref errorInfo) == 1)
            {
                // A description is returned only when the read succeeds and ErrCode equals one
                // listed flag exactly. A code with two flags set, or a failed read, gives an empty
                // string.
                switch (errorInfo.ErrCode)
                {
                    case ERR_CAN_OVERFLOW: return "CAN控制器内部FIFO溢出";
                    case ERR_CAN_ERRALARM: return "CAN控制器错误报警";
                    case ERR_CAN_PASSIVE: return "CAN控制器消极错误";
                    case ERR_CAN_LOSE: return "CAN控制器仲裁丢失";
                    case ERR_CAN_BUSERR: return "CAN控制器总线错误";
                    case ERR_CAN_BUSOFF: return "总线关闭错误";
                    case ERR_DEVICEOPENED: return "设备已经打开";
                    case ERR_DEVICEOPEN: return "打开设备错误";
                    case ERR_DEVICENOTOPEN: return "设备没有打开";
                    case ERR_BUFFEROVERFLOW: return "缓冲区溢出";
                    case ERR_DEVICENOTEXIST: return "此设备不存在";
                    case ERR_LOADKERNELDLL: return "装载动态库失败";
                    case ERR_CMDFAILED: return "执行命令失败错误码";
                    case ERR_BUFFERCREATE: return "内存不足";
                }
            }

            return "";
        }

        /// <summary>
        /// 检查CAN索引。
        /// </summary>
        /// <param name="canInd"></param>
        private void CheckCANInd(uint canInd)
        {
            // Every channel method calls this first, so an unknown index fails before any native
            // call.
            if (!_canList.ContainsKey(canInd))
            {
                throw new Exception(string.Format("The CAN '{0}' is not exists.", canInd));
            }
        }
        /// <summary>
        /// 当报错时调用的内部函数，得到对应错误类型的指定格式对应内容
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="canInd"></param>
        private void ReportError(string msg, uint canInd)
        {
            string err = ReadError(canInd);
            // Joins the caller's text and the adapter's description with a colon, or uses the
            // caller's text alone when ReadError gives nothing; it throws in both cases.
            if (err.Length == 0) err = msg;
            else err = msg + ": " + err;
            throw new Exception(err);
        }
        /// <summary>
        /// CAN信息输出类
        /// </summary>
        /// <param name="send"></param>
        /// <param name="obj"></param>
        public static void LogCANObj(bool send, ref VCI_CAN_OBJ obj)
        {
            // Returns before any formatting unless the log level is at least verbose, so logging
            // costs nothing otherwise.
            if (Logger.LogLevel < Logger.LOG_LEVEL_VERB)//尽可能详细的输出信息，级别为Verb
                return;

            // Builds one line: a direction arrow, the ID as 8 upper-case hex digits (0x7FF shows
            // as 000007FF), the remote and extended flags as Y for any nonzero value, then the
            // data bytes.
            StringBuilder s = new StringBuilder();

            // <- 表示收数据，-> 表示发送数据
            s.Append(send ? "  -> " : "<-   ");

            // ID
            s.Append("[ID:").Append(obj.ID.ToString("X8")).Append("] ");

            // RF/EF
            s.Append("[R(").Append(obj.RemoteFlag == 0 ? 'N' : 'Y').Append(")] ");
            s.Append("[E(").Append(obj.ExternFlag == 0 ? 'N' : 'Y').Append(")] ");

            // Data
            s.Append("[");
            // Logs the data with decrypt set, so each byte shown is the frame byte XORed with 0x4E
            // rather than the byte on the wire.
            Utils.AppendHex(s, GetData(ref obj, true));
            s.Append("]");

            Logger.LogVerb(s.ToString());
        }
        /// <summary>
        /// 得到的帧数据可以看出加密后的数据
        /// </summary>
        /// <param name="obj">CAN帧</param>
        /// <param name="decrypt">解密标志位</param>
        /// <returns></returns>
        unsafe public static byte[] GetData(ref VCI_CAN_OBJ obj, bool decrypt)
        {
            int len = obj.DataLen;

            // The buffer is always 8 bytes, as obj.Data is. A frame shorter than 8 leaves zeros after
            // DataLen, so the array length does not give the real count; a DataLen above 8 reads 8.
            if (len > 8) len = 8;

            byte[] buf = new byte[8];
            // obj.Data is pinned while it is read through a pointer. With decrypt set, a byte 0x41
            // becomes 0x41 ^ 0x4E = 0x0F.
            fixed (byte* src = obj.Data)
            {
                if (decrypt)
                {
                    // 解密: ^ 0x4E
                    for (int i = 0; i < len; i++)
                        buf[i] = (byte)(*(src + i) ^ 0x4E);
                }
                else
                {
                    // Without decrypt, the first len bytes are copied as they are; ReadCAN uses
                    // this form.
                    for (int i = 0; i < len; i++)
                        buf[i] = *(src + i);
                }
            }
            

            return buf;
        }
        /// <summary>
        /// CAN信息结构体类
        /// </summary>
        private class CANInfo : IDisposable
        {
            /// <summary>
            /// Lock object that serialises Send and Recv on this channel.
            /// </summary>
            public object SyncObj;//同步线程

            // Init
            public VCI_INIT_CONFIG Config;//CAN初始化信息结构体，可以直接处理 
            public bool Started;

            // Send
            public VCI_CAN_OBJ SendObj;
            
            // Receive
            public int RecvBufLen;
            /// <summary>
            /// Unmanaged memory from AllocHGlobal; the garbage collector doesn't free it, and only
            /// Dispose does.
            /// </summary>
            public IntPtr RecvBuf;

            public CANInfo()
            {
                // Each channel gets its own lock, so channels 0 and 1 never block each other.
                SyncObj = new Object();

                // Init
                Config = new VCI_INIT_CONFIG();
                Config.AccCode = 0;
                Config.AccMask = 0xFFFFFFFF;
                Config.Filter = 1; // 1 means no filter
                Config.Mode = 0; // 0 means 正常工作
                Started = false;
                // Send
                SendObj = new VCI_CAN_OBJ();
                // Sent frames start as data frames with standard IDs; Send overwrites ExternFlag
                // on each call.
                SendObj.SendType = 0;
                SendObj.RemoteFlag = 0;
                SendObj.ExternFlag = 0;

                // Every channel starts at 500K, and this is where that default is set.
                SetBaudRate(BAUD_RATE_500);/****修改波特率需要改这里，固定的初始化而已****/
                // Receive
                RecvBufLen = 200;
                // Room for 200 VCI_CAN_OBJ records, the most one Recv call can return.
                RecvBuf = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(VCI_CAN_OBJ)) * RecvBufLen);//创建位置内存
            }

            public void SetBaudRate(string baudRate)//创建对象时会使用，存储信息在结构体变量中
            {
                // An unknown string leaves the timing unchanged; UsbCan.SetBaudRate rejects such
                // strings before they reach here.
                switch (baudRate)
                {
                    case BAUD_RATE_1000:
                        Config.Timing0 = 0x00;
                        Config.Timing1 = 0x14;
                        break;
                    case BAUD_RATE_500:
                        Config.Timing0 = 0x00;
                        Config.Timing1 = 0x1C;
                        break;
                    case BAUD_RATE_250:
                        Config.Timing0 = 0x01;
                        Config.Timing1 = 0x1C;
                        break;
                    case BAUD_RATE_125:
                        Config.Timing0 = 0x03;
                        Config.Timing1 = 0x1C;
                        break;
                }
            }

            public string GetBaudRate()//获取波特率的信息
            {
                // The reverse of SetBaudRate: Timing0 0x01 with Timing1 0x1C reads back as 250K.
                if (Config.Timing0 == 0x00 && Config.Timing1 == 0x14) return BAUD_RATE_1000;
                else if (Config.Timing0 == 0x00 && Config.Timing1 == 0x1C) return BAUD_RATE_500;
                else if (Config.Timing0 == 0x01 && Config.Timing1 == 0x1C) return BAUD_RATE_250;
                else if (Config.Timing0 == 0x03 && Config.Timing1 == 0x1C) return BAUD_RATE_125;
                else return "";
            }

            public void Dispose()
            {
                // Zeroing the pointer after freeing makes a second Dispose do nothing.
                if (RecvBuf != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(RecvBuf);
                    RecvBuf = IntPtr.Zero;
                }
            }
        }
    }
}
