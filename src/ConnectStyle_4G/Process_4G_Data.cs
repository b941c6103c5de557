/*
 * Sends MQTT requests to a battery unit from three classes. Each class has its own static
 * one-second WinForms timer, and its tick handler works through the nova_mqtt link. A tick does
 * nothing until the link reports connected, then reads the shared
 * global_data.MQTT_4G_Data_Set_Item. In Normal_Send_Mode the two SN classes step a polling
 * sequence counted by global_data.Upper_MQTT_4G_Send_Times, while any other value selects a
 * command for that tick. After a command the item returns to Normal_Send_Mode or to
 * Update_Delay_Times, which counts ticks against Timer_Delay_Times_Set before polling resumes.
 * Process_4G_Data sends nothing in Normal_Send_Mode.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using static BradaVex.Program;

namespace BradaVex.ConnectStyle_4G
{
    /// <summary>
    /// 通过4G查机器 - SN终端
    /// </summary>
    class Process_4G_Data_SN
    {
        /// <summary>
        /// 4G查BMS-SN终端的数据Json对象
        /// </summary>
        public NOVA_Mqtt_SN nova_mqtt = null;
        /// <summary>
        /// 通过4G查BMS-SN终端定时器对象
        /// </summary>
        public static System.Windows.Forms.Timer Timer_4G_Send = new System.Windows.Forms.Timer();
        /// <summary>
        /// 延时过程需要的计时
        /// </summary>
        public static int Timer_delay_Times = 0;
        /// <summary>
        /// 延时设定
        /// </summary>
        public static int Timer_Delay_Times_Set = 0;


        /// <summary>
        /// 打开4G通信指令发送功能
        /// </summary>
        public void Open_4G_Send_Timer()
        {
            // The handler added here is removed again by Close_4G_Send_Timer, so the static timer
            // carries one per open link.
            Timer_4G_Send.Tick += new EventHandler(MQTT_4G_Send_Timer_Tick);
            // Timer_4G_Send is static, so every instance of this class shares one timer, while the
            // nova_mqtt used in a tick belongs to the instance whose handler was attached.
            Timer_4G_Send.Enabled = true;                                       //允许计时
            // With ticks one second apart, each polling step takes a second, so the eight-step
            // short cycle refreshes basic data about every 8 seconds.
            Timer_4G_Send.Interval = 1000;                                      //设置定时事件时间为1000毫秒,即为1秒
            Timer_4G_Send.Start();

            // Opening resets the shared mode to polling and the wait length to 10, which drops any
            // command still pending. Timer_delay_Times and Upper_MQTT_4G_Send_Times are left as
            // they are.
            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
            Process_4G_Data_SN.Timer_Delay_Times_Set = 10;
            // MQTT_4G_BMS_Update_Step starts at 0 and is moved to 1, 4 and 5 by the BMS firmware
            // cases in the tick handler.
            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 0;
        }


        /// <summary>
        /// 关闭4G通信指令发送功能
        /// </summary>
        public void Close_4G_Send_Timer()
        {
            // Stopping halts ticks, but the counters and mode in global_data keep their values, so
            // a later Open resumes polling at the step Upper_MQTT_4G_Send_Times was left on.
            Timer_4G_Send.Enabled = false;
            Timer_4G_Send.Stop();
            // A new EventHandler over the same method of the same instance compares equal to the
            // one added in Open, so removal works without keeping the original delegate. If
            // nothing matches, -= leaves the list unchanged.
            Timer_4G_Send.Tick -= new EventHandler(MQTT_4G_Send_Timer_Tick);
        }



        /// <summary>
        /// Runs on the UI thread once per second. Each connected tick either advances one step of
        /// the polling sequence or handles the single command named by MQTT_4G_Data_Set_Item, never
        /// both.
        /// </summary>
        public void MQTT_4G_Send_Timer_Tick(object sender, EventArgs e)
        {
            // nova_mqtt must be assigned before the timer is opened, since it is dereferenced on
            // every tick. While the link is down nothing changes, so a pending command and the
            // polling counter wait for reconnection.
            if (nova_mqtt.NOVA_Mqtt_Connect_Status())//MQTT连接成功
            {
                if (BradaVex.Program.global_data.MQTT_4G_Data_Set_Item == BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode)
                {
                    // The counter is incremented before the switch, so after a reset to 0 the
                    // first tick sends case 1. It is not advanced while a command is handled, so
                    // polling resumes at the next step afterwards.
                    BradaVex.Program.global_data.Upper_MQTT_4G_Send_Times++;
                    //在这里判断，是否需要下发指令的优先级最高，其次才去看那些数据指令需要下发
                    switch (BradaVex.Program.global_data.Upper_MQTT_4G_Send_Times)
                    {
                        case 1:
                            nova_mqtt.NOVA_Mqtt_Req_Basic();
                            break;
                        case 2:
                            nova_mqtt.NOVA_Mqtt_Req_Vol();
                            break;
                        case 3:
                            nova_mqtt.NOVA_Mqtt_Req_Temp();
                            break;
                        case 4:
                            nova_mqtt.NOVA_Mqtt_Req_Status();
                            break;
                        case 5:
                            nova_mqtt.NOVA_Mqtt_Req_Alarm();
                            break;
                        case 6:
                            nova_mqtt.NOVA_Mqtt_Req_RSSI();
                            break;
                        case 7:
                            nova_mqtt.NOVA_Mqtt_Req_Position();
                            break;
                        case 8:
                            // This chooses between the short and the full cycle. While
                            // MQTT_4G_Update_All_Info is 0 or FourGeneration_SN is null, the
                            // counter stays 8: ticks 9 to 15 send the extra requests, 16 and 17
                            // send nothing, and tick 18 reaches default. Otherwise the counter
                            // goes back to 0, and only steps 1 to 8 repeat.
                            if ((BradaVex.Program.global_data.MQTT_4G_Update_All_Info == 0) || (Program.bms_rev_basic_info.FourGeneration_SN == null))
                            {
                                BradaVex.Program.global_data.Upper_MQTT_4G_Send_Times = 8;
                            }
                            else
                            {
                                BradaVex.Program.global_data.Upper_MQTT_4G_Send_Times = 0;
                            }
                            break;
                        case 9:
                            nova_mqtt.NOVA_Mqtt_Req_FourData();
                            break;
                        case 10:
                            nova_mqtt.NOVA_Mqtt_Req_4gVersion();
                            break;
                        case 11:
                            nova_mqtt.NOVA_Mqtt_Req_BMS_SW_Child();
                            break;
                        case 12:
                            nova_mqtt.NOVA_Mqtt_Req_Batch();
                            break;
                        case 13:
                            nova_mqtt.NOVA_Mqtt_Req_HwVersion();
                            break;
                        case 14:
                            nova_mqtt.NOVA_Mqtt_Req_BMS_SN();
                            break;
                        case 15:
                            nova_mqtt.NOVA_Mqtt_Req_Current_K();
                            break;
                        case 16:
                            break;
                        case 17:
                            break;
                        default:
                            // Reached on tick 18 of a full pass or on any larger count. Setting
                            // MQTT_4G_Update_All_Info to 1 lets later passes take the short cycle
                            // at step 8 once FourGeneration_SN is known.
                            BradaVex.Program.global_data.MQTT_4G_Update_All_Info = 1;
                            BradaVex.Program.global_data.Upper_MQTT_4G_Send_Times = 0;
                            // The wait in Update_Delay_Times reads this value, so the next wait
                            // after a full pass is back to 10.
                            Process_4G_Data_SN.Timer_Delay_Times_Set = 10;
                            break;
                    }
                }
                else
                {
                    // Any mode other than Normal_Send_Mode is a single command. Each case changes
                    // the mode after sending so the command is not repeated on the next tick.
                    switch (BradaVex.Program.global_data.MQTT_4G_Data_Set_Item)
                    {
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times:
                            // Counts ticks spent waiting, with a strict greater-than test. With
                            // Timer_Delay_Times_Set at 10, counts 1 to 10 keep waiting and count
                            // 11 exits, so the wait lasts 11 ticks. With 180 it lasts 181 ticks,
                            // about three minutes.
                            Process_4G_Data_SN.Timer_delay_Times++;
                            if(Process_4G_Data_SN.Timer_delay_Times  > Process_4G_Data_SN.Timer_Delay_Times_Set)
                            {
                                // Only a finished wait zeroes the count and restores the length of
                                // 10, so a longer wait set by a firmware step applies once.
                                Process_4G_Data_SN.Timer_delay_Times = 0;
                                Process_4G_Data_SN.Timer_Delay_Times_Set = 10;
                                BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode; 
                            }
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_4G_FirmWare:
                            // MQTT_4G_Update_Step is marked 2 before the request and 3 once the
                            // call returns. The handler then waits out Timer_Delay_Times_Set,
                            // which is 10 unless changed, before polling resumes.
                            BradaVex.Program.global_data.MQTT_4G_Update_Step = 2;
                            // The server address, path and credentials are read from the shared
                            // bms_rev_basic_info at the moment of sending.
                            nova_mqtt.NOVA_Mqtt_Req_Update_4G(Program.bms_rev_basic_info.Update_4G_IP,
                                                              Program.bms_rev_basic_info.Update_4G_Path,
                                                              Program.bms_rev_basic_info.Update_4G_UserName,
                                                              Program.bms_rev_basic_info.Update_4G_Password);
                            BradaVex.Program.global_data.MQTT_4G_Update_Step = 3;
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        // Step 1 starts the BMS update with the current wait length, normally 10,
                        // so polling pauses 11 ticks and MQTT_4G_BMS_Update_Step becomes 1.
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step1:
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_1(Program.bms_rev_basic_info.Update_BMS_IP,
                                                                 Program.bms_rev_basic_info.Update_BMS_Path,
                                                                 Program.bms_rev_basic_info.Update_BMS_UserName,
                                                                 Program.bms_rev_basic_info.Update_BMS_Password);
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 1;
                            break;
                        // Steps 2 and 3 set the wait to 180 on the same tick they enter
                        // Update_Delay_Times, so polling pauses 181 ticks. The step marker becomes
                        // 4 or 5, and the wait length then falls back to 10.
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step2:
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_2();
                            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 4;
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            Process_4G_Data_SN.Timer_Delay_Times_Set = 180;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step3:
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_ANYTIME();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 5;
                            Process_4G_Data_SN.Timer_Delay_Times_Set = 180;
                            break;
                        // History reads, factory-mode and pack SN commands go straight back to
                        // Normal_Send_Mode, so polling resumes on the very next tick without a
                        // wait.
                        case BradaVex.Forms.MQTT_4G_Set_Item.Read_History_Run_Data:
                            nova_mqtt.NOVA_Mqtt_Req_History_Run_HeadData();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Read_History_Alarm_Data:
                            nova_mqtt.NOVA_Mqtt_Req_History_Alarm_HeadData();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_Factory_Mode:
                            nova_mqtt.NOVA_Mqtt_Set_Factory_Mode();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_Pack_SN:
                            nova_mqtt.NOVA_Mqtt_Set_Pack_SN();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Select_Factory_Mode:
                            nova_mqtt.NOVA_Mqtt_Select_Factory_Mode();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        // An unknown mode is dropped by returning to polling, so it is never
                        // retried.
                        default:
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                    }
                }
            }
        }
 
    }

    /// <summary>
    /// 通过4G查机器
    /// </summary>
    public class Process_4G_Data
    {
        /// <summary>
        /// 4G查BMS的数据Json对象
        /// </summary>
        public NOVA_Mqtt nova_mqtt = null;
        /// <summary>
        /// 通过4G查BMS定时器对象
        /// </summary>
        public static System.Windows.Forms.Timer Timer_4G_Send = new System.Windows.Forms.Timer();
        /// <summary>
        /// 延时过程需要的计时
        /// </summary>
        public static int Timer_delay_Times = 0;
        /// <summary>
        /// 延时设定
        /// </summary>
        public static int Timer_Delay_Times_Set = 0;

        /// <summary>
        /// 打开4G通信指令发送功能
        /// </summary>
        public void Open_4G_Send_Timer()
        {
            // Each call adds one more handler to the static timer. Calling Open twice without
            // Close makes every tick run the handler twice, so pair each Open with one Close.
            Timer_4G_Send.Tick += new EventHandler(MQTT_4G_Send_Timer_Tick);
            Timer_4G_Send.Enabled = true;                                   //允许计时
            Timer_4G_Send.Interval = 1000;                                  //设置定时事件时间为1000毫秒,即为1秒
            Timer_4G_Send.Start();

            // These are the same global_data fields the SN classes reset, so opening this link
            // also discards a command pending for them.
            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
            Process_4G_Data.Timer_Delay_Times_Set = 10;
            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 0;
        }

        /// <summary>
        /// 关闭4G通信指令发送功能
        /// </summary>
        public void Close_4G_Send_Timer()
        {
            Timer_4G_Send.Enabled = false;
            Timer_4G_Send.Stop();
            // Removal matches by method and instance, so a freshly built delegate detaches the one
            // added in Open.
            Timer_4G_Send.Tick -= new EventHandler(MQTT_4G_Send_Timer_Tick);
        }



        /// <summary>
        /// This handler has no polling sequence: a connected tick in Normal_Send_Mode does nothing,
        /// and requests go out only when a command mode is set.
        /// </summary>
        public void MQTT_4G_Send_Timer_Tick(object sender, EventArgs e)
        {
            // nova_mqtt must be set before Open, since it is dereferenced each tick. Nothing
            // happens while the link is down.
            if (nova_mqtt.NOVA_Mqtt_Connect_Status())//MQTT连接成功
            {
                if (BradaVex.Program.global_data.MQTT_4G_Data_Set_Item == BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode)
                {
                     
                }
                else
                {
                    // Every command here ends in Update_Delay_Times, not only firmware updates.
                    // After each one the handler stays idle for Timer_Delay_Times_Set + 1 ticks,
                    // 11 by default.
                    switch (BradaVex.Program.global_data.MQTT_4G_Data_Set_Item)
                    {
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times:
                            // Same wait rule as in Process_4G_Data_SN but with this class's own
                            // statics: a set value of 180 gives 181 ticks, then the length returns
                            // to 10.
                            Process_4G_Data.Timer_delay_Times++;
                            if (Process_4G_Data.Timer_delay_Times > Process_4G_Data.Timer_Delay_Times_Set)
                            {
                                Process_4G_Data.Timer_delay_Times = 0;
                                Process_4G_Data.Timer_Delay_Times_Set = 10;
                                BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            }
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_4G_FirmWare:
                            // The update step markers are global_data fields written by both this
                            // class and Process_4G_Data_SN.
                            BradaVex.Program.global_data.MQTT_4G_Update_Step = 2;
                            nova_mqtt.NOVA_Mqtt_Req_Update_4G(Program.bms_rev_basic_info.Update_4G_IP,
                                                              Program.bms_rev_basic_info.Update_4G_Path,
                                                              Program.bms_rev_basic_info.Update_4G_UserName,
                                                              Program.bms_rev_basic_info.Update_4G_Password);
                            BradaVex.Program.global_data.MQTT_4G_Update_Step = 3;
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step1:
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_1(Program.bms_rev_basic_info.Update_BMS_IP,
                                                                 Program.bms_rev_basic_info.Update_BMS_Path,
                                                                 Program.bms_rev_basic_info.Update_BMS_UserName,
                                                                 Program.bms_rev_basic_info.Update_BMS_Password);
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 1;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step2:
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_2();
                            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 4;
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            Process_4G_Data.Timer_Delay_Times_Set = 180;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step3:
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_ANYTIME();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 5;
                            Process_4G_Data.Timer_Delay_Times_Set = 180;
                            break;

                        // Two requests go out one after the other in this single tick before the
                        // wait starts.
                        case BradaVex.Forms.MQTT_4G_Set_Item.GetA1Info:
                            nova_mqtt.NOVA_Mqtt_GetA1();
                            nova_mqtt.NOVA_Mqtt_GetVersion();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.READ_EIP_PORT:
                            nova_mqtt.NOVA_Mqtt_READ_EIP_PORT();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.SET_EIP_PORT:
                            nova_mqtt.NOVA_Mqtt_SET_EIP_PORT();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_SOC:
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_Pack_SN:
                            nova_mqtt.NOVA_Mqtt_Set_Pack_SN();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.Select_Factory_Mode:
                            nova_mqtt.NOVA_Mqtt_Select_Factory_Mode();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        // Returning to Normal_Send_Mode leaves this handler idle until a new
                        // command mode is set.
                        default:
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 通过4G查机器 - SN终端(SeriaNet)
    /// </summary>
    class Process_4G_Data_SN_SeriaNet
    {
        /// <summary>
        /// 4G查BMS-SN终端的数据Json对象
        /// </summary>
        public NOVA_Mqtt_SN_SeriaNet nova_mqtt = null;
        /// <summary>
        /// 通过4G查BMS-SN终端定时器对象
        /// </summary>
        public static System.Windows.Forms.Timer Timer_4G_Send = new System.Windows.Forms.Timer();
        /// <summary>
        /// 延时过程需要的计时
        /// </summary>
        public static int Timer_delay_Times = 0;
        /// <summary>
        /// 延时设定
        /// </summary>
        public static int Timer_Delay_Times_Set = 0;


        /// <summary>
        /// 打开4G通信指令发送功能
        /// </summary>
        public void Open_4G_Send_Timer()
        {
            // As in the other two classes, Close_4G_Send_Timer removes the handler added here.
            Timer_4G_Send.Tick += new EventHandler(MQTT_4G_Send_Timer_Tick);
            // This static timer is separate from those of the other two classes, but all three
            // handlers read and write the same global_data mode and polling counter.
            Timer_4G_Send.Enabled = true;              // 允许计时
            Timer_4G_Send.Interval = 1000;             // 设置定时事件时间为1000毫秒,即为1秒
            Timer_4G_Send.Start();


            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
            // Timer_delay_Times is not reset here; it returns to 0 only when a wait completes.
            Process_4G_Data_SN_SeriaNet.Timer_Delay_Times_Set = 10;
            BradaVex.Program.global_data.MQTT_4G_BMS_Update_Step = 0;
        }


        /// <summary>
        /// 关闭4G通信指令发送功能
        /// </summary>
        public void Close_4G_Send_Timer()
        {
            // Closing leaves the shared counters and mode as they are.
            Timer_4G_Send.Enabled = false;
            Timer_4G_Send.Stop();
            Timer_4G_Send.Tick -= new EventHandler(MQTT_4G_Send_Timer_Tick);
        }



        /// <summary>
        /// Polling here is a nine-tick cycle: steps 1 to 8 each send one request, and step 9 falls
        /// into default and restarts the cycle.
        /// </summary>
        public void MQTT_4G_Send_Timer_Tick(object sender, EventArgs e)
        {
            if (nova_mqtt.NOVA_Mqtt_Connect_Status())//MQTT连接成功
            {
                if (BradaVex.Program.global_data.MQTT_4G_Data_Set_Item == BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode)
                {
                    // The counter rises on every connected polling tick, even while the test check
                    // below suppresses sending. If it reaches 25 during a test, the first tick
                    // after the test makes 26, which hits default and resets to 0. The next tick
                    // then sends Basic again.
                    BradaVex.Program.global_data.Upper_MQTT_4G_Send_Times++;

                    //如果当前没有进行TTL485测试，就继续更新4G数据
                    if (!BradaVex.Program.MQTT_TO_485.isStartTestTbox)
                    {
                        //在这里判断，是否需要下发指令的优先级最高，其次才去看那些数据指令需要下发

                        switch (BradaVex.Program.global_data.Upper_MQTT_4G_Send_Times)
                        {
                            case 1:
                                nova_mqtt.NOVA_Mqtt_Req_Basic();
                                break;
                            case 2:
                                nova_mqtt.NOVA_Mqtt_Req_Vol();
                                break;
                            case 3:
                                nova_mqtt.NOVA_Mqtt_Req_Temp();
                                break;
                            case 4:
                                nova_mqtt.NOVA_Mqtt_Req_Status();
                                break;
                            case 5:
                                nova_mqtt.NOVA_Mqtt_Req_Alarm();
                                break;
                            case 6:
                                nova_mqtt.NOVA_Mqtt_Req_RSSI();
                                break;
                            case 7:
                                nova_mqtt.NOVA_Mqtt_Req_Position();
                                break;
                            case 8:
                                // Step 8 always reads the SN, so this class has no long pass and
                                // no check of FourGeneration_SN.
                                nova_mqtt.NOVA_Mqtt_Read_SN();
                                break;
                            default:
                                // MQTT_4G_Update_All_Info is set to 1 at the end of every pass.
                                // Being shared, it also steers the step-8 choice in
                                // Process_4G_Data_SN.
                                BradaVex.Program.global_data.MQTT_4G_Update_All_Info = 1;
                                BradaVex.Program.global_data.Upper_MQTT_4G_Send_Times = 0;
                                Process_4G_Data_SN_SeriaNet.Timer_Delay_Times_Set = 10;
                                break;
                        }
                    }
                }
                else
                {
                    // Only the firmware cases enter Update_Delay_Times. Every other command
                    // returns straight to Normal_Send_Mode, so polling continues on the next tick.
                    switch (BradaVex.Program.global_data.MQTT_4G_Data_Set_Item)
                    {
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times:
                            Process_4G_Data_SN_SeriaNet.Timer_delay_Times++;
                            if (Process_4G_Data_SN_SeriaNet.Timer_delay_Times > Process_4G_Data_SN_SeriaNet.Timer_Delay_Times_Set)
                            {
                                Process_4G_Data_SN_SeriaNet.Timer_delay_Times = 0;
                                Process_4G_Data_SN_SeriaNet.Timer_Delay_Times_Set = 10;
                                BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            }
                            break;
                        //升级内网4G固件
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_4G_FirmWare:
                            // Unlike Process_4G_Data_SN, these firmware cases leave
                            // MQTT_4G_Update_Step and MQTT_4G_BMS_Update_Step unchanged.
                            nova_mqtt.NOVA_Mqtt_Req_Update_4G(Program.bms_rev_basic_info.Update_4G_IP,
                                                              Program.bms_rev_basic_info.Update_4G_Path,
                                                              Program.bms_rev_basic_info.Update_4G_UserName,
                                                              Program.bms_rev_basic_info.Update_4G_Password);
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;
                        //升级内网BMS固件
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step1:
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_1(Program.bms_rev_basic_info.Update_BMS_IP,
                                                                 Program.bms_rev_basic_info.Update_BMS_Path,
                                                                 Program.bms_rev_basic_info.Update_BMS_UserName,
                                                                 Program.bms_rev_basic_info.Update_BMS_Password);
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step2:
                            //升级
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_2();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            // Written on the same tick as the mode change, so the wait that starts
                            // on the next tick already uses 180 and lasts 181 ticks.
                            Process_4G_Data_SN_SeriaNet.Timer_Delay_Times_Set = 180;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Update_BMS_FirmWare_Step3:
                            nova_mqtt.NOVA_Mqtt_Req_Update_BMS_ANYTIME();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Update_Delay_Times;
                            Process_4G_Data_SN_SeriaNet.Timer_Delay_Times_Set = 180;
                            break;


                        // Each remaining case sends the one command named by the mode and clears
                        // it in the same tick, so the command goes out once.
                        case BradaVex.Forms.MQTT_4G_Set_Item.Read_History_Run_Data:
                            nova_mqtt.NOVA_Mqtt_Req_History_Run_HeadData();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Read_History_Alarm_Data:
                            nova_mqtt.NOVA_Mqtt_Req_History_Alarm_HeadData();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Corrent_Cell_Vol:
                            nova_mqtt.NOVA_Mqtt_Calibration_Alone();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Read_SecondAlarm_Param:
                            nova_mqtt.NOVA_Mqtt_Read_SecondAlarm();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_SecondAlarm_Param:
                            nova_mqtt.NOVA_Mqtt_Set_SecondAlarm();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Read_FirstAlarm_Param:
                            nova_mqtt.NOVA_Mqtt_Read_OneAlarm();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_FirstAlarm_Param:
                            nova_mqtt.NOVA_Mqtt_Set_OneAlarm();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_SOC:
                            nova_mqtt.NOVA_Mqtt_Set_SOC();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_RTC_Time:
                            nova_mqtt.NOVA_Mqtt_Set_RTC();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Read_Factory_Param:
                            nova_mqtt.NOVA_Mqtt_Read_Factory_Param();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_BMS_SN:
                            nova_mqtt.NOVA_Mqtt_Set_SN();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;

                        case BradaVex.Forms.MQTT_4G_Set_Item.ControlMos:
                            nova_mqtt.NOVA_Mqtt_ControlMos();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.Set_Static_Current:
                            nova_mqtt.NOVA_Mqtt_CurrentCalibration();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        case BradaVex.Forms.MQTT_4G_Set_Item.CurrentCalibration:
                            nova_mqtt.NOVA_Mqtt_TboxTest();
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                        // Modes not listed here, such as GetA1Info, which only Process_4G_Data
                        // handles, are dropped without sending anything.
                        default:
                            BradaVex.Program.global_data.MQTT_4G_Data_Set_Item = BradaVex.Forms.MQTT_4G_Set_Item.Normal_Send_Mode;
                            break;
                    }
                }
            }
        }

    }
}
