/*
 * Plain state holders for a battery management tool: MQTT_TO_485, RS485_Set_Value, Global_Data,
 * BMS_Rev_Basic_Info and ParVersion expose only public mutable fields, so code holding an instance
 * reads and writes them directly, with no locking or validation. Each array is allocated at a
 * fixed size when its object is constructed, and nothing here checks the count fields next to the
 * arrays against those sizes. Global_Data reads one application setting while it is being
 * constructed. BMS_Rev_Basic_Info has the only behaviour: two reset methods that blank overlapping
 * sets of its fields, one using null and the other mostly empty strings.
 */
using BradaVex.Forms;
using log4net;
using log4net.Config;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using MQTTnet;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography.X509Certificates;
using QRCoder;


namespace BradaVex.Forms
{
    /// <summary>
    /// TboxTextStr starts as null, while Connect_Server and the other connection strings start as
    /// empty strings, so the two groups begin with different unset values.
    /// </summary>
    public class MQTT_TO_485
    {
        //TBOX
        public int TboxSendDataNumber = 0;
        public bool isCompleate_Tbox = false;
        public bool isStartTestTbox = false;
        /// <summary>
        /// Capacity is fixed at 255 bytes when the object is built, and nothing in this class
        /// resizes it.
        /// </summary>
        public byte[] TboxSendData = new byte[255];
        public string TboxTextStr = null;
        public int ConnectType = 0;
        public int Number_31Temp = 0;
        public int is30OR31 = 0;
        public int OpenOrCloseMos = 0;
        //190
        public byte[] BaudRate = new byte[10];
        public bool isSeriaNet = false;//直接给模块发时修改此值
        /// <summary>
        /// The read arrays have fixed lengths of 55, 12 and 22. An index at or past those lengths
        /// throws IndexOutOfRangeException, because nothing in this class grows them.
        /// </summary>
        public int[] read_Vol = new int[55];
        public int[] read_Cur = new int[12];
        public int[] read_Temp = new int[22];
        public bool isConnectMqtt = false;//该变量用来区分MQTT是否连接
        public bool isLogin = false;
        public string Connect_Server = "";
        public int Connect_Port = 0;
        public string Connect_UserName = "";
        public string Connect_Password = "";
        public string ProjectNumber = "";
        public bool isGetA1=false;
        public string IMEI_Number = "";

        public UInt16 BMS_SFVersion = 0;
        public UInt16 BMS_HDVersion = 0;
        public UInt16 _4G_SFVersion = 0;
        public UInt16 _4G_HDVersion = 0;
        public UInt32 _4G_SN = 0;
        public UInt32 BMS_SN = 0;
        public string SIM_ICCID = "";
        public string SIM_IMSI = "";
        public UInt16 BatteryCapacity = 0;
        public UInt16 BatteryNumber = 0;
        public string BMS_PCBLot = "";
        public UInt16 BatteryType = 0;
        public UInt16 BatteryCodingLength = 0;
        public string BatteryPackCoding = "";
        public UInt16 AllTotal = 0;
        public UInt16 AllElectricity = 0;
        public UInt16 BatteryStatus = 0;
        public UInt16 SOC = 0;
        public UInt16 SOH = 0;
        public UInt16 MaxAloneV = 0;
        public UInt16 MaxAloneV_Location = 0;
        public UInt16 MinAloneV = 0;
        public UInt16 MinAloneV_Location = 0;
        public UInt16 MaxAloneT = 0;
        public UInt16 MaxAloneT_Location = 0;
        public UInt16 MinAloneT = 0;
        public UInt16 MinAloneT_Location = 0;
        public UInt32 AlarmOne = 0;
        /// <summary>
        /// AlarmOneArr and AlarmTwoArr hold 200 UInt16 slots each and are separate from the scalar
        /// fields AlarmOne and AlarmTwo. This class does not derive one form from the other.
        /// </summary>
        public UInt16[] AlarmOneArr = new UInt16[200];
        public UInt32 AlarmTwo = 0;
        public UInt16[] AlarmTwoArr = new UInt16[200];
        public UInt16 MOS_Status = 0;
        public UInt16 Input_Status = 0;
        public UInt16 BatteryV_NUmber = 0;
        /// <summary>
        /// BatteryV is UInt16, so it cannot hold negative values (its range is 0 to 65535), while
        /// the temperature arrays after it are int and can. Each array has 200 slots whatever the
        /// count field beside it says.
        /// </summary>
        public UInt16[] BatteryV = new UInt16[200];
        public UInt16 BatteryCenterT_Number = 0;
        public int[] BatteryCenterT = new int[200];
        /// <summary>
        /// EnvironmentT_NUmber is UInt32 while the other count fields are UInt16, so assigning it
        /// to an int needs an explicit cast.
        /// </summary>
        public UInt32 EnvironmentT_NUmber = 0;
        public int[] EnvironmentT = new int[200];
        public UInt16 MOS_T_Number = 0;
        public int[] MOS_T = new int[200];
        public UInt16 SurplusCapacity = 0;
        public UInt16 BatteryCycleNumber = 0;
        public UInt32 AddDischargeCapacity = 0;
        public UInt32 AddChargeCapacity = 0;
        public UInt16 GPS_LBS_Status = 0;
        public UInt16 longitude = 0;
        public UInt16 latitude = 0;
        public string longitudeNumber = "";
        public string latitudeNumber = "";
        public UInt16 Altitude = 0;
        public UInt16 GPS_Speed = 0;
        public UInt32 GPS_Mileage = 0;
        public string _4GCommunicationSignalStrength = "";
    }


    /// <summary>
    /// The value fields here have no initializers, so they start at 0, false or null. Only
    /// Set_RTC_Time is allocated, with 10 bytes.
    /// </summary>
    public class RS485_Set_Value     //RS485适配器用到的数据
    {
        public int Set_ChargeK;
        public int Set_DischargeK;
        public int Set_SmallCurK;
        public int Set_SOC;
        public bool isStartShowData = false;
        public string Set_PACK_SN;
        public string Set_BarCode;
        public string Set_APN;
        public byte[] Set_RTC_Time = new Byte[10];
        public int Set_CycleTimes;
        public int Set_First_Or_Second_Alarm_Param_Command; //0 第一帧 1 第二帧 设置报警参数发帧命令,用于区别第一帧还是第二帧
        /// <summary>
        /// This is UInt64, the same type as BMS_SN in BMS_Rev_Basic_Info, so copying between the
        /// two needs no conversion.
        /// </summary>
        public UInt64 Set_BMS_SN;//BMS序列号
        public byte Set_Hardware_Funcation_version;//功能版本号
        public string Set_PCB_Batch;//PCB批次号
        public string Set_Factory_Mode;//BMS厂家型号
    }

    /// <summary>
    /// All fields are plain, unsynchronized members. Th485Process only stores a Thread reference
    /// and stays null until something assigns it.
    /// </summary>
    public class Global_Data
    {
        public System.Threading.Thread Th485Process;
        public int Nova_Or_Client_Use_Flag = 0;

        public int Language = 0; //0中文，1英文，2南非荷兰语，3阿拉伯语，4葡萄牙语


        public int User_Login_Flag = 0; //用户登录方式，0超级用户，1员工，2游客
        /// <summary>
        /// This runs once for each Global_Data construction. Convert.ToBoolean returns false when
        /// the isShowNova key is absent (null) and accepts "true" or "false" in any case with
        /// surrounding whitespace. Any other text throws FormatException, which makes the
        /// constructor itself fail.
        /// </summary>
        public bool isShowNova = System.Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["isShowNova"]); //是否显示"NOVA"的LOGO
        public int TempOffset = 0;
        public bool CanIsDownload = false;
        public bool GetHistoryFlage = false;

        public bool Upper_Connect_Status = false;//上位机是否连接上CAN，RS485，MQTT等协议车端，false未连接上
        public int Upper_Connect_Style = 0;//上位机当前通信协议 1:RS485 2:Can 3:MQtt
        public int Rev_Basic_Info_Delay_Times = 0;//获取电池信息的速度

        public int CheckOutFunc = 0;
        public int MqttGetB1TimeFlage = 0;

        public bool RealTime_Save_Status = false;//实时数据保存状态
        public int Rs485Bytes = 8;
        public int Corrent_Cell_Offset_Num = 0;



        public BMS_Alarm_Param_Code bms_alarm_param_code;//设置报警参数用到的内存 前台：报警参数设置窗体保存报警参数 后台：Form1发送报警参数指令

        public string canDownlodingStatus = "此处显示固件更新进度";
        public string canDownlodingFile = "";
        public bool isCanPolling = true;
        public int fileStart = 0;
        public int Firmware_Self_Maximum = 0;//建立任务栏实时显示两种任务进度
        public int Firmware_Self_Minimum = 0;//建立任务栏实时显示两种任务进度
        public int Firmware_Self_Value = 0;//建立任务栏实时显示两种任务进度
        public int FrameNumber = 0;
        public string Update_Address;
        public string Update_Downlod;
        public string local_Version;
        public string Ftp_version;
        public bool _485isSend = true;
        public bool _485isAnaly = true;
        public int isCheckCRC = 0;
        //历史数据用到的变量
        public bool GetA1 = false;
        public bool GetA1Data = false;
        public int Upper_Connect_Rev_Data = 65535; //上位机读写CAN数据时，三次读写无反应，此时上位就会认为连接出了问题，因为连接都不存在，所以将此变量设置为最大值
        /// <summary>
        /// The totals are double while the matching Now counters are int, so Now divided by Total
        /// is computed in floating point. With a total of 0 the result is Infinity or NaN, not a
        /// DivideByZeroException.
        /// </summary>
        public double History_Run_Data_Total_Num = 0;//历史数据共有多少条
        public int History_Run_Data_Total_Now = 0;//当前接收到第几条历史数据了
        public string History_Run_Data_Temp;//当前分割好的历史数据
        public string History_Data_Run_FilePath;
        public double History_Alarm_Data_Total_Num = 0;//历史报警数据共有多少条
        public int History_Alarm_Data_Total_Now = 0;//当前接收到第几条历史报警数据了
        public string History_Alarm_Data_Temp;//当前分割好的历史报警数据
        public string History_Data_Alarm_FilePath;
        public int History_Data_Step = 0;

        //CAN通信升级用到
        public int Upper_Update_Status_CAN = 0;//CAN升级用到 ：0-进行中，1-正常完成，2-失败
        public int Upper_Update_Rate_CAN = 0;//CAN升级用到 ：升级进度
        public int Upper_CAN_Send_Times = 0;//CAN升级用到计数，发送多少次后如未收到BMS正确回复报错
        public int Upper_CAN_Recv_Frame_Nums = 0;//CAN升级中用到，收到的固件帧序号
        public int Upper_CAN_Send_NoRespond_Times = 0;//CAN升级用到计数，发送多少次后如未收到BMS回复则说明BMS未执行指令，作升级超时处理
        public CAN_Set_Item CAN_Data_Set_Item;//从上位机获取到的CAN信息缓存

        //RS485通信部分的变量
        public int RS485_unitPrecision = 0;
        public int RS485_Thread_Use_Flag = 0;//线程阻塞释放锁标志，0-未释放锁，1-释放锁
        public RS485_Set_Item RS485_Data_Set_Item;//从上位机获取到的RS485信息缓存
        public string RS485_Updata_Firmware_FilePath;//485升级的FLASH--固件文件完整路径
        public Int64 RS485_Updata_Firmware_Length = 0;//485升级的FLASH--固件文件总长度
        public int Upper_Update_Rate_RS485 = 0;//485升级的FLASH--升级进度
        public int Upper_Update_Step_RS485 = 0;//485升级的FLASH--升级步骤
        /// <summary>
        /// RS485_Update_All_Info starts at 1 while MQTT_4G_Update_All_Info below starts at 0, so
        /// the two update paths begin in different states.
        /// </summary>
        public int RS485_Update_All_Info = 1;//用于升级一加载数据只需要一次，如升级多个需要将其设置为1


        //MQTT通讯部分的变量
        public MQTT_4G_Set_Item MQTT_4G_Data_Set_Item;//从服务器获取到的MQTT信息缓存
        public int Upper_MQTT_4G_Send_Times = 0;//MQTT升级用到计数，发送多少次后如未收到BMS回复则说明BMS未执行指令，作升级超时处理
        public int MQTT_4G_Update_All_Info = 0;//用于升级一加载数据只需要一次，如升级多个需要将其设置为1
        public int MQTT_4G_Update_Step = 0;//升级固件服用变量，不用考虑传输文件时的情况
        public int MQTT_4G_BMS_Update_Step = 0;//BMS固件升级固定帧时的步骤


    }
    /// <summary>
    /// Holds the latest BMS, 4G and SIM values. MQTT_Rev_Basic_Info_Clear sets only the 4G, SIM,
    /// update-server and location strings to null. BMS_Rev_Basic_Info_Clear resets the measurements
    /// and sets most of those same strings to empty, so whichever method ran last decides whether
    /// they read as null or "". Many fields are reset by neither method, including precision,
    /// BMS_Arg_Set_1/2, IMEI, ICCID, BarCode, APN, IotIndex and the Extern2 fields.
    /// </summary>
    public class BMS_Rev_Basic_Info
    {
        #region MQTT 新增

        public ParVersion GetParVersion = new ParVersion();
        /// <summary>
        /// Both ParVersion objects are created once and never replaced by either clear method, so
        /// their contents survive a reset. isGetAllData, GetAllIndex and IsAllGetBmsParVersion are
        /// also left untouched.
        /// </summary>
        public ParVersion SetParVersion = new ParVersion();

        public bool isGetAllData = false;
        /// <summary>
        /// Starts at -1, and neither clear method changes it.
        /// </summary>
        public int GetAllIndex = -1;
        public List<byte> GetAllDataList = new List<byte>();
        public Dictionary<int, byte[]> GetAllDataDic = new Dictionary<int, byte[]>();
        public string Self1 = "";
        public string Self2 = "";
        public bool isOldPool = false;

        #endregion
        /// <summary>
        /// 电芯数据精度
        /// </summary>
        public float precision = 100;

        /// <summary>
        /// 电芯数量
        /// </summary>
        public int BatCount = 0;
        /// <summary>
        /// 电芯电压，最大60个
        /// </summary>
        public int[] Cell_Vol = new int[60];
        /// <summary>
        /// 温度，最大40个
        /// </summary>
        public int[] Temp_Tot = new int[40];
        /// <summary>
        /// 双向BMS的设置参数
        /// </summary>
        public float[] BMS_Arg_Set_1 = new float[200];
        /// <summary>
        /// Neither clear method resets BMS_Arg_Set_1 or BMS_Arg_Set_2.
        /// </summary>
        public float[] BMS_Arg_Set_2 = new float[200];
        /// <summary>
        /// 电芯一致性补偿信息
        /// </summary>
        public int[] BMS_Cell_Vol_Offset = new int[50];
        /// <summary>
        /// 功能版本号变量和变量含义
        /// </summary>
        public string Hardware_Funcation_version = null;
        /// <summary>
        /// 功能版本号（数字）
        /// </summary>
        public int Hardware_Funcation_versionNum = 0;
        /// <summary>
        /// 制造商和BMS具体型号
        /// </summary>
        public string BMS_Name = null;
        /// <summary>
        /// 客户厂家
        /// </summary>
        public string BMS_Project = null;
        /// <summary>
        /// BMS MAC码，用来区分BMS是否为TBOX使用
        /// </summary>
        public string MAC = null;
        /// <summary>
        /// 电池包序列号
        /// </summary>
        public string PACK_SN = null;
        /// <summary>
        /// 条码
        /// </summary>
        public string BarCode = null;
        /// <summary>
        /// APN
        /// </summary>
        public string APN = null;

        /// <summary>
        /// 协议和参数配置文件版本号
        /// </summary>
        public string BmsParVersion = null;

        public bool IsAllGetBmsParVersion = false;
        public string Manufacturers = "NOVA"; //硬件厂家
        /// <summary>
        /// 厂家型号
        /// </summary>
        public string Manufacturer_Mode = null;
        /// <summary>
        /// -1 is the initial value and BMS_Rev_Basic_Info_Clear restores it, while
        /// MQTT_Rev_Basic_Info_Clear leaves it alone.
        /// </summary>
        public int GPS_LBS_Status = -1;


        //4G从站版本信息
        /// <summary>
        /// 4G序列号
        /// </summary>
        public string FourGeneration_SN;
        public string FourGeneration_SwVersion;
        public string FourGeneration_SwChildVersion;
        public string FourGeneration_HWVersion;
        public string FourGeneration_Tpye_Mode;
        public string SIM_IMEI;
        public string SIM_CCID;
        public string SIM_IMSI;

        public string Update_4G_IP;
        public string Update_4G_Path;
        public string Update_4G_UserName;
        public string Update_4G_Password;

        public string Update_BMS_IP;
        public string Update_BMS_Path;
        public string Update_BMS_UserName;
        public string Update_BMS_Password;

        /// <summary>
        /// 经度
        /// </summary>
        public string Longitude;
        /// <summary>
        /// 纬度
        /// </summary>
        public string Latitude;
        public string FourGeneration_RSSI;

        public string SatellitesNumber;
        public string _4GCommunicationSignalStrength;
        public string _4GNumber;

        /// <summary>
        /// Starts at -1, which is neither of the two values listed in the note, and neither clear
        /// method resets it.
        /// </summary>
        public int IotIndex = -1; //0:IOT域名 1:IOT IP

        public string Extern_IP;//MQTT服务器连接 IP和端口
        public string Extern_Port;

        public bool Extern2SetStatus = false;//是否设置替代的MQTT服务器IP和端口
        public bool Extern2ClearStatus = false;//是否删除替代的MQTT服务器IP和端口

        /// <summary>
        /// The replacement endpoint strings start empty, while Extern_IP and Extern_Port start as
        /// null. BMS_Rev_Basic_Info_Clear sets the latter pair to "" but never touches these two
        /// strings or the two status flags above.
        /// </summary>
        public string Extern_IP2 = String.Empty;//替代的MQTT服务器IP和端口
        public string Extern_Port2 = String.Empty;

        public string TimeFlage;
        public string SimCardStatus; //SIM 状态
        public string Connect4GStatus;//连接状态

        public string TxtMqtt1Ip; //4G IOT身份验证域名 IP 和端口
        public string TxtMqtt1Port;
        public string TxtMqtt2Ip;
        public string TxtMqtt2Port;

        /// <summary>
        /// Sets the 4G version, SIM, update-server, position, RSSI and signal-strength strings to
        /// null. SatellitesNumber, _4GNumber, Extern_IP, Extern_Port and all numeric measurements
        /// keep their values. It consists only of assignments, so it cannot throw.
        /// </summary>
        public void MQTT_Rev_Basic_Info_Clear()
        {
            FourGeneration_SN = null;
            FourGeneration_SwVersion = null;
            FourGeneration_SwChildVersion = null;
            FourGeneration_HWVersion = null;
            FourGeneration_Tpye_Mode = null;
            SIM_IMEI = null;
            SIM_CCID = null;
            SIM_IMSI = null;
            Update_4G_IP = null;
            Update_4G_Path = null;
            Update_4G_UserName = null;
            Update_4G_Password = null;
            Update_BMS_IP = null;
            Update_BMS_Path = null;
            Update_BMS_UserName = null;
            Update_BMS_Password = null;
            Longitude = null;
            Latitude = null;
            FourGeneration_RSSI = null;
            _4GCommunicationSignalStrength = null;
        }
        /// <summary>
        /// Resets measurements, counts, versions and the 4G strings inside a single try with an
        /// empty catch. Any exception ends the reset early: fields after the failing statement keep
        /// their old values, and the caller gets no signal that this happened.
        /// </summary>
        public void BMS_Rev_Basic_Info_Clear()
        {
            try
            {
                // summary_Info may not have been created yet; without this check the loop
                // would throw and the catch would skip the whole reset.
                if (Summary_Info.summary_Info != null)
                {
                    // The loop bound comes from isCellAbnormal alone, so isTempAbnormal must be at
                    // least as long. If it is shorter, the index throws partway through the loop
                    // and the rest of the reset is skipped.
                    for (int i = 0; i < Summary_Info.summary_Info.isCellAbnormal.Length; i++)
                    {
                        Summary_Info.summary_Info.isCellAbnormal[i] = false;
                        Summary_Info.summary_Info.isTempAbnormal[i] = false;
                    }
                }
                // PCB_Batch and RTC_Time start as null but become empty strings here, so after a
                // reset they read as "" rather than null.
                PCB_Batch = ""; Software_version = 0;
                BMS_SN = 0;
                SOC = 0;
                // SOH resets to 100, not to its field initializer of 0, so a newly constructed
                // object and a cleared one differ here.
                SOH = 100;        //MQTT_4G
                MAC = "";
                TotalVol = 0;
                TotalCur = 0.0f;
                MaxVol = 0;
                MaxVolNum = 0;
                MinVol = 0;
                MinVolNum = 0;
                MaxTemp = 0;
                MaxTempNum = 0;
                MinTemp = 0;
                MinTempNum = 0;
                InputStatus = 0;

                OutputStatus = 0;
                BatCount = 0;
                TempCount = 0;
                Alarm_Second = 0;
                Alarm_First = 0;
                SingleVol_Diff = 0;
                Temp_Diff = 0;

                Alarm_Level = null;
                Alarm_Type = null;
                // The literal bounds 60, 40 and 50 match the current lengths of Cell_Vol, Temp_Tot
                // and BMS_Cell_Vol_Offset. If one of these arrays is made shorter, its loop
                // throws, the catch swallows the exception and every later field keeps its old
                // value. If one is made longer, its tail is not cleared.
                for (int i = 0; i < 60; i++)
                {
                    Cell_Vol[i] = 0;
                }
                for (int i = 0; i < 40; i++)
                {
                    Temp_Tot[i] = 0;
                }
                for (int i = 0; i < 50; i++)
                {
                    BMS_Cell_Vol_Offset[i] = 0;
                }
                Pre_TotalVol = 0;
                Manufacturer_Mode = null;
                AlarmLevel = 0;
                Cycle_Times = 0;
                Accumulative_Discharging_Capacity = 0;
                Accumulative_Discharging_Capacity = 0;
                BatStatus = null;
                Surplus_Capacity = 0.0f;
                Accumulative_Discharging_Capacity = 0;
                Accumulative_Charging_Capacity = 0;
                BalanceVol = 0;
                // Restores the initial value of -1 rather than 0.
                GPS_LBS_Status = -1;
                Longitude = "";
                Latitude = "";
                Extern_IP = "";
                Extern_Port = "";

                // The strings that MQTT_Rev_Basic_Info_Clear sets to null are set to empty here,
                // together with SatellitesNumber and _4GNumber.
                FourGeneration_SN = "";
                FourGeneration_SwVersion = "";
                FourGeneration_SwChildVersion = "";
                FourGeneration_HWVersion = "";
                FourGeneration_Tpye_Mode = "";
                SIM_IMEI = "";
                SIM_CCID = "";
                SIM_IMSI = "";
                Update_4G_IP = "";
                Update_4G_Path = "";
                Update_4G_UserName = "";
                Update_4G_Password = "";
                Update_BMS_IP = "";
                Update_BMS_Path = "";
                Update_BMS_UserName = "";
                Update_BMS_Password = "";
                FourGeneration_RSSI = "";
                SatellitesNumber = "";
                _4GCommunicationSignalStrength = "";
                _4GNumber = "";                                      //MQTT_4G
                CumulativeDischargeCapacity = 0;
                CumulativeChargingCapacity = 0;
                InsulationResistance = 0;
                AnalyticalSccuracy = 0;
                SwChildVersion = 0;
                BootVersion = 0;
                // This is a space, not the char default '\0' that the field holds before any
                // clear, so a newly constructed object and a cleared one differ here.
                Hardware_version = ' ';
                Hardware_Funcation_version = null;
                BMS_Name = null;
                PACK_SN = null;
                RTC_Time = "";
                ChargeK = 0;
                DischargeK = 0;
                BatchVersion = "";
                Design_Capacity = 0;
                // isOldPool is cleared, but the other fields in the MQTT region are not reset
                // here: GetParVersion, GetAllDataList, GetAllDataDic, Self1 and Self2.
                isOldPool = false;
            }
            catch { }
        }
        /// <summary>
        /// These double totals are reset next to the int Accumulative_ fields. They are separate
        /// fields, and nothing here converts between them.
        /// </summary>
        public double CumulativeDischargeCapacity = 0;       //累计放电容量
        public double CumulativeChargingCapacity = 0;       //累计充电容量
        public int InsulationResistance = 0;               //绝缘电阻
        public int AnalyticalSccuracy = 0;                 //解析精度
        public int SOC = 0;                 //SOC
        public int SOH = 0;                 //SOH
        public double TotalVol = 0;        //总电芯电压
        public double TotalVol1 = 0;        //总电芯电压
        public double TotalVol2 = 0;        //总电芯电压
        public double TotalCur = 0;        //总电流
        public int MaxVol = 0;             //最大电池电压
        public int MaxVolNum = 0;          //最大电池电压序号
        public int MinVol = 0;             //最小电池电压
        public int MinVolNum = 0;          //最小电池电压序号
        public int MaxTemp = 0;            //最大电芯温度
        public int MaxTempNum = 0;          //最大电芯温度序号
        public int MinTemp = 0;             //最小电芯温度
        public int MinTempNum = 0;          //最小电芯温度序号
        public int SingleVol_Diff = 0;      //单体压差
        public int Temp_Diff = 0;           //温差
        public string Alarm_Level = null;   //报警等级描述
        public string Alarm_Type = null;    //报警类型描述
        public int InputStatus = 0;         //电池输入状态
        /// <summary>
        /// 充电状态，二进制高低位顺序，0停止1充电，第0位:充电使能控制 第1位:充电器连接状态 第2位:充电电流状态 第3位:充电MOS管状态 正常发 01000000 + 充放电状态 符认内容
        /// </summary>
        public int OutputStatus = 0;        //输出状态
        /// <summary>
        /// Unlike BatCount, BatCountOld is not reset by either clear method.
        /// </summary>
        public int BatCountOld = 0;
        public int TempCount = 0;          //温度点数量
        public int Alarm_Second = 0;       //二级报警状态
        public int Alarm_First = 0;        //一级报警状态
        public int Software_version = 0;     //当前BMS软件版本号
        public int SwChildVersion = 0;       //当前BMS软件子版本号
        public int BootVersion = 0;          //当前BMS软件Boot版本号
        public char Hardware_version;        //当前BMS硬件版本号
        public UInt64 BMS_SN = 0;                 //BMS序列号
        public string RTC_Time;                  //RTC时间
        public double Pre_TotalVol = 0;    //预充前单体总电压
        public int ChargeK = 0;             //充电倍率
        public int DischargeK = 0;          //放电倍率
        public int SmallCurK = 0;           //小电流倍率
        public string BatStatus = null;               //电池状态
        /// <summary>
        /// 字符串IMEI
        /// </summary>
        public string IMEI = null;		       //字符串IMEI
        /// <summary>
        /// 字符串ICCID
        /// </summary>
        public string ICCID = null;		       //字符串ICCID
        public int AlarmLevel = 0;         //报警等级
        /// <summary>
        /// 充放电次数
        /// </summary>
        public int Cycle_Times = 0;         //充放电次数
        /// <summary>
        /// 电芯批次
        /// </summary>
        public string BatchVersion;
        /// <summary>
        /// 均衡压差
        /// </summary>
        public int BalanceVol = 0;          //均衡压差
        /// <summary>
        /// With one bit per channel, a UInt32 holds flags for at most 32 channels; for example, 0x5
        /// has bits 0 and 2 set. Neither clear method resets it.
        /// </summary>
        public UInt32 BalanceStatus = 0;              //均衡状态 用字节表示，括号内为位数：每路均衡0均衡中1正常
        public float Surplus_Capacity = 0;   //剩余容量
        public int Accumulative_Discharging_Capacity = 0;//累计放电量
        public int Accumulative_Charging_Capacity = 0;   //累计正数量
        public float Design_Capacity = 0;    //设计容量
        public string PCB_Batch;//PCB批次和生产时间
        public int Reserved06 = 0;
    }

    /// <summary>
    /// Plain holder whose strings start as string.Empty rather than null. ParType is a byte, so it
    /// is limited to 0–255.
    /// </summary>
    public class ParVersion
    {
        public string BmsName = string.Empty;
        public byte ParType = 0;
        public int Version = 0;
        public string Time = string.Empty;
    }
}
