using System.Windows.Forms;




namespace BradaVex.Forms
{
    /// <summary>
    /// 二级报警参数枚举
    /// </summary>
    public enum BMS_Alarm_Param_Code
    {
        /// <summary>
        /// 充电单体电压过压保护
        /// </summary>
        BMS_Arg_C_S_V_H = 1,

        /// <summary>
        /// 充电单体电压过压延时
        /// </summary>
        BMS_Arg_C_S_V_H_Delay,

        /// <summary>
        /// 充电单体电压过压保护恢复
        /// </summary>
        BMS_Arg_C_S_V_H_R,



        /// <summary>
        /// 放电单体电压欠压保护
        /// </summary>
        BMS_Arg_D_S_V_L,

        /// <summary>
        /// 放电单体电压欠压延时
        /// </summary>
        BMS_Arg_D_S_V_L_Delay,


        /// <summary>
        /// 放电单体电压欠压保护恢复
        /// </summary>
        BMS_Arg_D_S_V_L_R,

        /// <summary>
        /// 充电单体压差过压保护
        /// </summary>
        BMS_Arg_VolDiff,

        /// <summary>
        /// 单体压差过压延时
        /// </summary>
        BMS_Arg_VolDiff_Delay,

        /// <summary>
        /// 单体压差过压保护恢复
        /// </summary>
        BMS_Arg_VolDiff_R,



        /// <summary>
        /// 充电电芯温度过高保护 
        /// </summary>
        BMS_Arg_C_T_V_H,


        /// <summary>
        /// 充电电芯温度过高延时
        /// </summary>
        BMS_Arg_C_T_V_H_Delay,


        /// <summary>
        /// 充电电芯温度过高保护恢复
        /// </summary>
        BMS_Arg_C_T_V_H_R,



        /// <summary>
        /// 放电电芯温度过高保护
        /// </summary>
        BMS_Arg_D_T_V_L,


        /// <summary>
        /// 放电电芯温度过高延时
        /// </summary>
        BMS_Arg_D_T_V_L_Delay,


        /// <summary>
        ///放电电芯温度过高保护恢复
        /// </summary>
        BMS_Arg_D_T_V_L_R,



        /// <summary>
        /// 充电过流保护
        /// </summary>
        BMS_Arg_C_C_H_1,


        /// <summary>
        /// 充电过流保护延时
        /// </summary>
        BMS_Arg_C_C_H_1_Delay,


        /// <summary>
        /// 充电过流2级保护
        /// </summary>
        BMS_Arg_C_C_H_2,

        /// <summary>
        /// 充电过流2级保护延时
        /// </summary>
        BMS_Arg_C_C_H_2_Delay,




        /// <summary>
        /// 充电过流2级保护恢复延时
        /// </summary>
        BMS_Arg_C_C_H_R_Delay,


        /// <summary>
        /// 放电过流保护
        /// </summary>
        BMS_Arg_D_C_H_1,


        /// <summary>
        /// 放电过流保护延时
        /// </summary>
        BMS_Arg_D_C_H_1_Delay,

        /// <summary>
        /// 放电过流2级保护
        /// </summary>
        BMS_Arg_D_C_H_2,


        /// <summary>
        /// 放电过流2级保护延时
        /// </summary>
        BMS_Arg_D_C_H_2_Delay,


        /// <summary>
        /// 放电过流2级保护恢复延时
        /// </summary>
        BMS_Arg_D_C_H_R_Delay,



        /// <summary>
        /// 放电MOS过温保护
        /// </summary>
        BMS_Arg_C_T_H,

        /// <summary>
        /// 放电MOS过温保护延时
        /// </summary>
        BMS_Arg_C_T_H_Delay,


        /// <summary>
        /// 放电MOS过温保护恢复
        /// </summary>
        BMS_Arg_C_T_H_R,




        /// <summary>
        /// 充电MOS过温保护
        /// </summary>
        BMS_Arg_C_T_L,


        /// <summary>
        /// 充电MOS过温保护延时
        /// </summary>
        BMS_Arg_C_T_L_Delay,

        /// <summary>
        /// 充电MOS过温保护恢复
        /// </summary>
        BMS_Arg_C_T_L_R,




        /// <summary>
        /// 放电过温保护
        /// </summary>
        BMS_Arg_D_T_H,

        /// <summary>
        /// 放电过温保护延时
        /// </summary>
        BMS_Arg_D_T_H_Delay,

        /// <summary>
        /// 放电过温保护恢复
        /// </summary>
        BMS_Arg_D_T_H_R,




        /// <summary>
        /// 充电过温保护
        /// </summary>
        BMS_Arg_D_T_L,


        /// <summary>
        /// 充电过温保护延时
        /// </summary>
        BMS_Arg_D_T_L_Delay,


        /// <summary>
        /// 充电过温保护恢复
        /// </summary>
        BMS_Arg_D_T_L_R,


        /// <summary>
        /// MOS管温度高保护
        /// </summary>
        BMS_Arg_A_T_MOS_H,


        /// <summary>
        /// MOS管温度高保护延时
        /// </summary>
        BMS_Arg_A_T_MOS_Delay,


        /// <summary>
        /// MOS管温度高保护恢复
        /// </summary>
        BMS_Arg_A_T_MOS_R,


        /// <summary>
        /// 环境温度高保护
        /// </summary>
        BMS_Arg_E_T_H,


        /// <summary>
        /// 环境温度高保护延时
        /// </summary>
        BMS_Arg_E_T_H_Delay,


        /// <summary>
        /// 环境温度高保护恢复
        /// </summary>
        BMS_Arg_E_T_H_R,




        /// <summary>
        /// 环境温度低保护
        /// </summary>
        BMS_Arg_E_T_L,


        /// <summary>
        /// 环境温度低保护延时
        /// </summary>
        BMS_Arg_E_T_L_Delay,


        /// <summary>
        /// 环境温度低保护恢复
        /// </summary>
        BMS_Arg_E_T_L_R,


        /// <summary>
        /// 充电单体电压过压保护告警值
        /// </summary>
        BMS_Arg_Y_C_S_V_H = 60,

        /// <summary>
        /// 充电单体电压过压延时告警值
        /// </summary>
        BMS_Arg_Y_C_S_V_H_Delay,

        /// <summary>
        /// 充电单体电压过压保护恢复告警值
        /// </summary>
        BMS_Arg_Y_C_S_V_H_R,



        /// <summary>
        /// 放电单体电压欠压保护告警值
        /// </summary>
        BMS_Arg_Y_D_S_V_L,

        /// <summary>
        /// 放电单体电压欠压延时告警值
        /// </summary>
        BMS_Arg_Y_D_S_V_L_Delay,


        /// <summary>
        /// 放电单体电压欠压保护恢复告警值
        /// </summary>
        BMS_Arg_Y_D_S_V_L_R,

        /// <summary>
        /// 充电单体压差过压保护告警值
        /// </summary>
        BMS_Arg_Y_VolDiff,

        /// <summary>
        /// 单体压差过压延时告警值
        /// </summary>
        BMS_Arg_Y_VolDiff_Delay,

        /// <summary>
        /// 单体压差过压保护恢复告警值
        /// </summary>
        BMS_Arg_Y_VolDiff_R,



        /// <summary>
        /// 充电电芯温度过高保护告警值
        /// </summary>
        BMS_Arg_Y_C_T_V_H,


        /// <summary>
        /// 充电电芯温度过高延时告警值
        /// </summary>
        BMS_Arg_Y_C_T_V_H_Delay,


        /// <summary>
        /// 充电电芯温度过高保护恢复告警值
        /// </summary>
        BMS_Arg_Y_C_T_V_H_R,



        /// <summary>
        /// 放电电芯温度过高保护告警值
        /// </summary>
        BMS_Arg_Y_D_T_V_L,


        /// <summary>
        /// 放电电芯温度过高延时告警值
        /// </summary>
        BMS_Arg_Y_D_T_V_L_Delay,


        /// <summary>
        ///放电电芯温度过高保护恢复告警值
        /// </summary>
        BMS_Arg_Y_D_T_V_L_R,



        /// <summary>
        /// 充电过流1级保护告警值
        /// </summary>
        BMS_Arg_Y_C_C_H,


        /// <summary>
        /// 充电过流1级保护延时告警值
        /// </summary>
        BMS_Arg_Y_C_C_H_Delay,


        /// <summary>
        /// 充电过流1级保护恢复告警值
        /// </summary>
        BMS_Arg_Y_C_C_H_R,


        /// <summary>
        /// 放电过流1级保护告警值
        /// </summary>
        BMS_Arg_Y_D_C_H,


        /// <summary>
        /// 放电过流1级保护延时告警值
        /// </summary>
        BMS_Arg_Y_D_C_H_Delay,

        /// <summary>
        /// 放电过流1级保护恢复告警值
        /// </summary>
        BMS_Arg_Y_D_C_H_R,

        /// <summary>
        /// 放电MOS过温保护告警值
        /// </summary>
        BMS_Arg_Y_C_T_H,

        /// <summary>
        /// 放电MOS过温保护延时告警值
        /// </summary>
        BMS_Arg_Y_C_T_H_Delay,


        /// <summary>
        /// 放电MOS过温保护恢复告警值
        /// </summary>
        BMS_Arg_Y_C_T_H_R,




        /// <summary>
        /// 充电MOS过温保护告警值
        /// </summary>
        BMS_Arg_Y_C_T_L,


        /// <summary>
        /// 充电MOS过温保护延时告警值
        /// </summary>
        BMS_Arg_Y_C_T_L_Delay,

        /// <summary>
        /// 充电MOS过温保护恢复告警值
        /// </summary>
        BMS_Arg_Y_C_T_L_R,




        /// <summary>
        /// 放电过温保护告警值
        /// </summary>
        BMS_Arg_Y_D_T_H,

        /// <summary>
        /// 放电过温保护延时告警值
        /// </summary>
        BMS_Arg_Y_D_T_H_Delay,

        /// <summary>
        /// 放电过温保护恢复告警值
        /// </summary>
        BMS_Arg_Y_D_T_H_R,




        /// <summary>
        /// 充电过温保护告警值
        /// </summary>
        BMS_Arg_Y_D_T_L,


        /// <summary>
        /// 充电过温保护延时告警值
        /// </summary>
        BMS_Arg_Y_D_T_L_Delay,


        /// <summary>
        /// 充电过温保护恢复告警值
        /// </summary>
        BMS_Arg_Y_D_T_L_R,


        /// <summary>
        /// MOS管温度高保护告警值
        /// </summary>
        BMS_Arg_Y_A_T_MOS,


        /// <summary>
        /// MOS管温度高保护延时告警值
        /// </summary>
        BMS_Arg_Y_A_T_MOS_Delay,


        /// <summary>
        /// MOS管温度高保护恢复告警值
        /// </summary>
        BMS_Arg_Y_A_T_MOS_R,


        /// <summary>
        /// 环境温度高保护告警值
        /// </summary>
        BMS_Arg_Y_E_T_H,


        /// <summary>
        /// 环境温度高保护延时告警值
        /// </summary>
        BMS_Arg_Y_E_T_H_Delay,


        /// <summary>
        /// 环境温度高保护恢复告警值
        /// </summary>
        BMS_Arg_Y_E_T_H_R,




        /// <summary>
        /// 环境温度低保护告警值
        /// </summary>
        BMS_Arg_Y_E_T_L,


        /// <summary>
        /// 环境温度低保护延时告警值
        /// </summary>
        BMS_Arg_Y_E_T_L_Delay,


        /// <summary>
        /// 环境温度低保护恢复告警值
        /// </summary>
        BMS_Arg_Y_E_T_L_R,



        /// <summary>
        /// 低电量报警值
        /// </summary>
        BMS_Arg_Y_SOC_L_Alarm = 102,


        /// <summary>
        /// 电池个数
        /// </summary>
        BMS_Arg_BatCount = 120,

        /// <summary>
        /// 温度探头个数
        /// </summary>
        BMS_Arg_BQTempCount = 121,

        /// <summary>
        /// 配置不同的硬件
        /// </summary>
        BMS_Arg_Hardware = 122,

        /// <summary>
        /// 电流检测极性
        /// </summary>
        BMS_Arg_CurSample = 123,

        /// <summary>
        /// 电池设计容量
        /// </summary>
        BMS_Arg_DesignCap = 124,



        /// <summary>
        /// 放电电流系数
        /// </summary>
        BMS_Arg_Cur_Slope_DisCharge = 125,

        /// <summary>
        /// 充电电流系数
        /// </summary>
        BMS_Arg_Cur_Slope_Charge = 126,

        /// <summary>
        /// 放电电流偏差
        /// </summary>
        BMS_Arg_Cur_Offset_DisCharge = 127,

        /// <summary>
        /// 充电电流偏差
        /// </summary>
        BMS_Arg_Cur_Offset_Charge = 128,


        /// <summary>
        /// 电池类型
        /// </summary>
        BMS_Arg_Bat_Type = 129,




        /// <summary>
        /// 休眠电压
        /// </summary>
        BMS_Arg_SingleVol_L_Sleep = 130,

        /// <summary>
        /// 均衡开启电压
        /// </summary>
        BMS_Arg_Balance_Start_Vol = 131,

        /// <summary>
        /// 均衡压差
        /// </summary>
        BMS_Arg_Balance_Vol_Diff = 132,





        /// <summary>
        /// SCD短路保护触发电压 
        /// 短路保护触发电压，负值，范围-2000至0，单位mV
        /// </summary>
        BMS_Arg_ShortCurMV = 133,



        /// <summary>
        /// SCD短路保护触发次数
        /// 短路保护测试次数  一段时间内，测试短路保护的次数，超过指定次数将进入保护状态，范围1-3
        /// </summary>
        BMS_Arg_ShortCurTimes = 134,



        /// <summary>
        /// 短路保护恢复时间  1s为单位，范围0-3600s
        /// </summary>
        BMS_Arg_SCD_Delary_R = 135,



        /// <summary>
        /// 短路保护累计次数
        /// </summary>
        BMS_Arg_SCD_Times = 136,




        /// <summary>
        /// 串口1波特率
        /// </summary>
        BMS_Arg_Uart1_Baudrate = 137,

        /// <summary>
        /// 串口2波特率
        /// </summary>
        BMS_Arg_Uart2_Baudrate = 138,


        /// <summary>
        /// 串口3波特率
        /// </summary>
        BMS_Arg_Uart3_Baudrate = 139,


        /// <summary>
        /// CAN波特率
        /// </summary>
        BMS_Arg_Can_Baudrate = 140,


        /// <summary>
        /// 接受通讯信号唤醒时间
        /// </summary>
        BMS_Arg_ConmunicationWakeup = 141,


        /// <summary>
        /// 放电休眠延时
        /// </summary>
        BMS_Arg_LoadSleep = 142,




        /// <summary>
        /// q 预充时长
        /// </summary>
        BMS_Arg_PreChargeTime = 143,


        /// <summary>
        /// q 预充功能开启
        /// </summary>
        BMS_Arg_PreChargeCount = 144,




        /// <summary>
        /// 空闲电流
        /// </summary>
        BMS_Arg_IdleCurrent = 145,


        /// <summary>
        /// 空闲电流判定次数
        /// </summary>
        BMS_Arg_IdleTimes = 146,



        /// <summary>
        /// 按键含义
        /// </summary>
        BMS_Arg_KEY_Type = 147,



        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        BMS_Arg_Reset = 255,

    }







    /// <summary>
    /// CAN设置功能
    /// </summary>
    public enum CAN_Set_Item
    {
        /// <summary>
        /// 正常发送模式
        /// </summary>
        Normal_Send_Mode = 0,

        /// <summary>
        /// 设置充电的K
        /// </summary>
        Set_ChargeK = 1,


        /// <summary>
        /// 设置放电的K
        /// </summary>
        Set_DischargeK = 2,


        /// <summary>
        /// 设置SOC的K
        /// </summary>
        Set_SOC = 3,


        /// <summary>
        /// 设置包ID
        /// </summary>
        Set_Pack_SN = 4,


        /// <summary>
        /// 设置静态电流
        /// </summary>
        Set_Static_Current = 5,


        /// <summary>
        /// 设置循环次数
        /// </summary>
        Set_CycleTimes = 6,

        /// <summary>
        /// 更新程序的模式
        /// </summary>
        Update_Firmware_Mode = 7,


        /// <summary>
        /// 读一级报警参数
        /// </summary>
        Read_FirstAlarm_Param = 8,


        /// <summary>
        /// 设置一级报警参数
        /// </summary>
        Set_FirstAlarm_Param = 9,

        /// <summary>
        /// 读二级报警参数
        /// </summary>
        Read_SecondAlarm_Param = 10,


        /// <summary>
        /// 设置二级报警参数
        /// </summary>
        Set_SecondAlarm_Param = 11,

        /// <summary>
        /// 读BMS的SN
        /// </summary>
        Read_BMS_SN = 12,


        /// <summary>
        /// 设置BMS的SN
        /// </summary>
        Set_BMS_SN = 13,

        /// <summary>
        /// 设置硬件的版本
        /// </summary>
        Set_Hardware_Funcation_version = 14,


        /// <summary>
        /// 设置PCB的批次
        /// </summary>
        Set_PCB_Batch = 15,

        /// <summary>
        /// 校准电芯电压
        /// </summary>
        Corrent_Cell_Vol = 16,


        /// <summary>
        /// 读历史的运行数据
        /// </summary>
        Read_History_Run_Data = 17,



        /// <summary>
        /// 读历史的告警发生数据
        /// </summary>
        Read_History_Alarm_Data = 18,


        /// <summary>
        /// 设置出厂模式
        /// </summary>
        Set_Factory_Mode = 19,


        /// <summary>
        /// 设置出厂参数
        /// </summary>
        Set_Factory_Param = 20,

        /// <summary>
        /// 设置RTC时间
        /// </summary>
        Set_RTC_Time = 21,


        /// <summary>
        /// 读取出厂参数
        /// </summary>
        Read_Factory_Param = 22,

    }




    /// <summary>
    /// 4G设置功能
    /// </summary>
    public enum MQTT_4G_Set_Item
    {
        /// <summary>
        /// 正常发送模式
        /// </summary>
        Normal_Send_Mode = 0,

        /// <summary>
        /// 设置充电的K
        /// </summary>
        Set_ChargeK = 1,


        /// <summary>
        /// 设置放电的K
        /// </summary>
        Set_DischargeK = 2,


        /// <summary>
        /// 设置SOC的K
        /// </summary>
        Set_SOC = 3,


        /// <summary>
        /// 设置包ID
        /// </summary>
        Set_Pack_SN = 4,


        /// <summary>
        /// 设置静态电流
        /// </summary>
        Set_Static_Current = 5,


        /// <summary>
        /// 设置循环次数
        /// </summary>
        Set_CycleTimes = 6,

        /// <summary>
        /// 更新程序的模式
        /// </summary>
        Update_Firmware_Mode = 7,


        /// <summary>
        /// 读一级报警参数
        /// </summary>
        Read_FirstAlarm_Param = 8,


        /// <summary>
        /// 设置一级报警参数
        /// </summary>
        Set_FirstAlarm_Param = 9,

        /// <summary>
        /// 读二级报警参数
        /// </summary>
        Read_SecondAlarm_Param = 10,


        /// <summary>
        /// 设置二级报警参数
        /// </summary>
        Set_SecondAlarm_Param = 11,

        /// <summary>
        /// 读BMS的SN
        /// </summary>
        Read_BMS_SN = 12,


        /// <summary>
        /// 设置BMS的SN
        /// </summary>
        Set_BMS_SN = 13,

        /// <summary>
        /// 设置硬件的版本
        /// </summary>
        Set_Hardware_Funcation_version = 14,


        /// <summary>
        /// 设置PCB的批次
        /// </summary>
        Set_PCB_Batch = 15,

        /// <summary>
        /// 校准电芯电压
        /// </summary>
        Corrent_Cell_Vol = 16,


        /// <summary>
        /// 4G更新
        /// </summary>
        Update_4G_FirmWare = 17,

        /// <summary>
        /// 4G执行BMS更新
        /// </summary>
        Update_BMS_FirmWare_Step1 = 18,

        /// <summary>
        /// 4G下载BMS升级包
        /// </summary>
        Update_BMS_FirmWare_Step2 = 19,

        /// <summary>
        /// 4G BMS升级补偿时间
        /// </summary>
        Update_Delay_Times = 20,


        /// <summary>
        /// BMS拷贝升级包
        /// </summary>
        Update_BMS_FirmWare_Step3 = 21,

        /// <summary>
        /// 读历史运行数据
        /// </summary>
        Read_History_Run_Data = 22,



        /// <summary>
        /// 读历史告警数据
        /// </summary>
        Read_History_Alarm_Data = 23,






        /// <summary>
        /// 设置RTC时间
        /// </summary>
        Set_RTC_Time = 24,


        /// <summary>
        /// 读取出厂参数
        /// </summary>
        Read_Factory_Param = 25,




        /// <summary>
        /// 操作MOS
        /// </summary>
        ControlMos = 26,



        /// <summary>
        /// 电流校准
        /// </summary>
        CurrentCalibration = 27,


        /// <summary>
        /// Tbox测试
        /// </summary>
        TboxTest = 27,


        /// <summary>
        /// 获取A1信息
        /// </summary>
        GetA1Info = 28,



        /// <summary>
        /// 设置出厂模式
        /// </summary>
        Set_Factory_Mode = 29,


        /// <summary>
        /// 选择出厂模式
        /// </summary>
        Select_Factory_Mode = 30,


        /// <summary>
        /// 读取4G的端口号
        /// </summary>
        READ_EIP_PORT = 31,


        /// <summary>
        /// 设置4G的端口号
        /// </summary>
        SET_EIP_PORT = 32


    }












    /// <summary>
    /// 485设置功能
    /// </summary>
    public enum RS485_Set_Item
    {
        /// <summary>
        /// 正常发送模式
        /// </summary>
        Normal_Send_Mode = 0,

        /// <summary>
        /// 设置充电的K
        /// </summary>
        Set_ChargeK = 1,


        /// <summary>
        /// 设置放电的K
        /// </summary>
        Set_DischargeK = 2,


        /// <summary>
        /// 设置SOC的K
        /// </summary>
        Set_SOC = 3,


        /// <summary>
        /// 设置包ID
        /// </summary>
        Set_Pack_SN = 4,


        /// <summary>
        /// 设置包SN_LCD
        /// </summary>
        Set_Pack_SN_LCD = 23,




        /// <summary>
        /// 设置静态电流
        /// </summary>
        Set_Static_Current = 5,


        /// <summary>
        /// 设置循环次数
        /// </summary>
        Set_CycleTimes = 6,

        /// <summary>
        /// 更新程序的模式
        /// </summary>
        Update_Firmware_Mode = 7,


        /// <summary>
        /// 读一级报警参数
        /// </summary>
        Read_FirstAlarm_Param = 8,


        /// <summary>
        /// 设置一级报警参数
        /// </summary>
        Set_FirstAlarm_Param = 9,

        /// <summary>
        /// 读二级报警参数
        /// </summary>
        Read_SecondAlarm_Param = 10,


        /// <summary>
        /// 设置二级报警参数
        /// </summary>
        Set_SecondAlarm_Param = 11,

        /// <summary>
        /// 读BMS的SN
        /// </summary>
        Read_BMS_SN = 12,


        /// <summary>
        /// 设置BMS的SN
        /// </summary>
        Set_BMS_SN = 13,

        /// <summary>
        /// 设置硬件的版本
        /// </summary>
        Set_Hardware_Funcation_version = 14,


        /// <summary>
        /// 设置PCB的批次
        /// </summary>
        Set_PCB_Batch = 15,

        /// <summary>
        /// 校准电芯电压
        /// </summary>
        Corrent_Cell_Vol = 16,


        /// <summary>
        /// 读历史的运行数据
        /// </summary>
        Read_History_Run_Data = 17,



        /// <summary>
        /// 读历史的告警发生数据
        /// </summary>
        Read_History_Alarm_Data = 18,


        /// <summary>
        /// 设置出厂模式
        /// </summary>
        Set_Factory_Mode = 19,


        /// <summary>
        /// 设置出厂参数
        /// </summary>
        Set_Factory_Param = 20,

        /// <summary>
        /// 设置RTC时间
        /// </summary>
        Set_RTC_Time = 21,


        /// <summary>
        /// 读取出厂参数
        /// </summary>
        Read_Factory_Param = 22,

    }



}
