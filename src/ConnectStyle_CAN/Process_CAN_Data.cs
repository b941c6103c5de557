/*
 * Drives a CAN link to a battery management board: it builds request frames, queues them on
 * Program.syncUpdate, and decodes the frames read back into Program.bms_rev_basic_info and
 * Program.global_data. Sending runs either on a background thread (CAN_Send_Thread) or on a
 * one-second WinForms timer (CAN_Send_Timer_Tick). Both read the shared CAN_Data_Set_Item mode: in
 * Normal_Send_Mode they cycle through status queries, and otherwise they send the selected setting
 * or read command and switch back to polling. Receiving likewise runs on a background thread or a
 * 500 ms timer; each calls ProcessData and then passes the frames in frameRead, oldest first, to
 * DisplayUpdate, which fills the shared data, shows result tips and appends history records to
 * files. The send code reads a command's values from Program.rs485_set_value or BMS_Arg_Set_1 at
 * the moment it sends, so they must be stored before CAN_Data_Set_Item is changed.
 */
using System;
using System.Linq;
using System.Text;
using BradaVex.Forms;
using Sunny.UI;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace BradaVex.ConnectStyle_CAN
{
    /// <summary>
    /// Every instance shares the static timers, the static cell index and the Program-wide mode and
    /// counter, so two instances would drive the same timers and state. The threads, buffers,
    /// precision value and failure flags are per instance.
    /// </summary>
    public class Process_CAN_Data
    {
        /// <summary>
        /// Index of the next cell in the all-cells offset walk. Both CAN_Send_Thread and
        /// CAN_Send_Timer_Tick advance it, and it goes back to 0 only when the walk reaches
        /// BatCount.
        /// </summary>
        public static int CAN_Corrent_Time;

        /// <summary>
        /// No byte is computed here, unlike in CAN_Send_7Data: all eight go out exactly as passed,
        /// and CAN_ide is handed to CANFrame unchanged.
        /// </summary>
        public static void CAN_Send_8Data(uint CAN_id,
            byte CAN_ide,
            byte Data0,
            byte Data1,
            byte Data2,
            byte Data3,
            byte Data4,
            byte Data5,
            byte Data6,
            byte Data7)
        {
            byte[] CAN_Send_Array = new byte[8];
            CAN_Send_Array[0] = Data0;
            CAN_Send_Array[1] = Data1;
            CAN_Send_Array[2] = Data2;
            CAN_Send_Array[3] = Data3;
            CAN_Send_Array[4] = Data4;
            CAN_Send_Array[5] = Data5;
            CAN_Send_Array[6] = Data6;
            CAN_Send_Array[7] = Data7;

            // The frame is queued with a fixed length of 8, so callers must supply all eight data
            // bytes. The queue is written at once: its reading loops (CAN_Recv_Thread and the
            // receive timer) are not started.
            Program.syncUpdate.frameWrite.Add(new CANFrame(CAN_id, CAN_ide, 8, CAN_Send_Array));
            Program.syncUpdate.WriteCAN();

        }

        /// <summary>
        /// Builds the frame used by every send in this file: seven data bytes followed by a
        /// checksum byte, which is the sum of bytes 0 to 6 cut to its low eight bits. CAN_ide is
        /// passed through to CANFrame; every call in this file passes 0x00.
        /// </summary>
        public static void CAN_Send_7Data(uint CAN_id,
           byte CAN_ide,
           byte Data0,
           byte Data1,
           byte Data2,
           byte Data3,
           byte Data4,
           byte Data5,
           byte Data6)
        {
            byte[] CAN_Send_Array = new byte[8];
            CAN_Send_Array[0] = Data0;
            CAN_Send_Array[1] = Data1;
            CAN_Send_Array[2] = Data2;
            CAN_Send_Array[3] = Data3;
            CAN_Send_Array[4] = Data4;
            CAN_Send_Array[5] = Data5;
            CAN_Send_Array[6] = Data6;
            // Worked example for the 0x754 query: 0x4E + 0x56 + 0x56 + 0x53 + 0 + 0 + 0 = 333, and
            // (byte)333 = 77 = 0x4D, so byte 7 is 0x4D. The int sum cannot overflow, because seven
            // bytes add up to at most 1785.
            int ChkSum = 0;
            for (int i = 0; i < 7; i++)
            {
                ChkSum += CAN_Send_Array[i];
            }
            CAN_Send_Array[7] = (byte)ChkSum;//校验
            // Queued only: the receive loop (CAN_Recv_Thread or the receive timer) writes the
            // queue through ProcessData before it reads.
            Program.syncUpdate.frameWrite.Add(new CANFrame(CAN_id, CAN_ide, 8, CAN_Send_Array));
        }
        /// <summary>
        /// Static, so every instance shares this one timer. Its Tick runs on the UI thread, so
        /// anything CAN_Send_Timer_Tick does holds up the window, including its Thread.Sleep calls.
        /// </summary>
        public static System.Windows.Forms.Timer Timer_CAN_Send = new System.Windows.Forms.Timer();
        /// <summary>
        /// Static like the send timer. Its tick drains received frames every 500 ms as an
        /// alternative to CAN_Recv_Thread.
        /// </summary>
        public static System.Windows.Forms.Timer Timer_CAN_Recv = new System.Windows.Forms.Timer();

        /// <summary>
        /// Call once per run. Each call attaches CAN_Send_Timer_Tick again, and
        /// Close_CAN_Send_Timer does not detach it, so after a second call every tick runs the
        /// handler twice and advances the shared counter by two.
        /// </summary>
        public void Open_CAN_Send_Timer()
        {
            Timer_CAN_Send.Tick += new EventHandler(CAN_Send_Timer_Tick);
            Timer_CAN_Send.Enabled = true;
            Timer_CAN_Send.Interval = 1000;
            Timer_CAN_Send.Start();
            // Forcing polling mode here drops any command already selected, so a command chosen
            // before the timer opens is not sent.
            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
        }

        /// <summary>
        /// Only stops ticking. The handler stays attached and Upper_CAN_Send_Times keeps its value,
        /// so a reopened timer continues the query cycle where it stopped.
        /// </summary>
        public void Close_CAN_Send_Timer()
        {
            Timer_CAN_Send.Enabled = false;
            Timer_CAN_Send.Stop();
        }

        /// <summary>
        /// 杀死进程
        /// </summary>
        public void ThreadAbort()
        {
            // Both threads must have been created first: ThreadSendData is set only by
            // FuncThreadSendData and ThreadGetData only by FuncOpen_CAN_Recv_Thread. A null field
            // makes its IsAlive check throw NullReferenceException, so with only the send thread
            // started, that thread is aborted and the second check then throws.
            if (ThreadSendData.IsAlive)
            {
                ThreadSendData.Abort();
            }

            if (ThreadGetData.IsAlive)
            {
                ThreadGetData.Abort();
            }
        }

        /// <summary>
        /// 启动发送线程
        /// </summary>
        public void FuncThreadSendData()
        {
            // Polling mode is set before the thread starts so that its first pass sends a status
            // query. As in Open_CAN_Send_Timer, this discards any command already selected.
            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
            // Each call starts a new thread and overwrites the field. A second call therefore
            // leaves two loops sharing the same counter, and ThreadAbort can reach only the newer
            // one.
            ThreadSendData = new Thread(CAN_Send_Thread);
            ThreadSendData.IsBackground = true;
            ThreadSendData.Start();
        }


        /// <summary>
        /// Both stay null until their start methods run; ThreadAbort reads them.
        /// </summary>
        private System.Threading.Thread ThreadSendData;
        private System.Threading.Thread ThreadGetData;

        /// <summary>
        /// Background send loop and the thread-based counterpart of CAN_Send_Timer_Tick. Each pass
        /// either sends the next status query and sleeps one second, or carries out the selected
        /// command and switches back to polling. CAN_Data_Set_Item is read again on every pass,
        /// which lets another thread hand this loop a command.
        /// </summary>
        public void CAN_Send_Thread()//线程创建
        {
            // The loop runs only while isCanPolling is true. Once the flag is cleared, the thread
            // returns and must be recreated through FuncThreadSendData.
            while (Program.global_data.isCanPolling)//升级不发送查询命令
            {
                // Polling cycle: Upper_CAN_Send_Times runs from 1 to 11, and each value sends one
                // fixed query. At 12 the default case resets it to 0 without sending, so a full
                // cycle takes 12 passes, about 12 seconds, one of them silent.
                if (Program.global_data.CAN_Data_Set_Item == CAN_Set_Item.Normal_Send_Mode)
                {
                    // The counter lives in Program.global_data and is the same one the timer tick
                    // advances, so with both senders running, each sends only part of the cycle.
                    Program.global_data.Upper_CAN_Send_Times++;
                    switch (Program.global_data.Upper_CAN_Send_Times)
                    {
                        case 1:
                            // Step 1 polls ID 0x600 with 0x01 in data byte 0; with all other bytes
                            // zero, the checksum is also 0x01.
                            CAN_Send_7Data(0x600,
                             0x00,
                             0x01,
                             0x00,
                             0x00,
                             0x00,
                             0x00,
                             0x00,
                             0x00);
                            break;
                        case 2:
                            // Steps 2 and 4 send the same 0x754 frame, so it goes out twice per
                            // cycle. DisplayUpdate reads ID 0x654 as the software version and
                            // board name.
                            CAN_Send_7Data(0x754,
                               0x00,
                               0x4E,
                               0x56,
                               0x56,
                               0x53,
                               0x00,
                               0x00,
                               0x00);
                            break;

                        case 3:
                            // 0x755 carries the same payload as 0x754. DisplayUpdate decodes ID
                            // 0x655 as the BMS serial number.
                            CAN_Send_7Data(0x755,
                                0x00,
                                0x4E,
                                0x56,
                                0x56,
                                0x53,
                                0x00,
                                0x00,
                                0x00);
                            break;
                        case 4:
                            CAN_Send_7Data(0x754,
                                 0x00,
                                 0x4E,
                                 0x56,
                                 0x56,
                                 0x53,
                                 0x00,
                                 0x00,
                                 0x00);
                            break;
                        case 5:
                            // Steps 5 to 11 send only the 0x4E 0x56 bytes and zeros, each to a
                            // different ID. The IDs 0x100 lower are decoded as factory-mode status
                            // (0x666), pack SN (0x66A), hardware and boot versions (0x65C), PCB
                            // batch (0x65D), current slopes (0x665), cycle count (0x668) and RTC
                            // time (0x66C).
                            CAN_Send_7Data(0x766,
                                 0x00,
                                 0x4E,
                                 0x56,
                                 0x00,
                                 0x00,
                                 0x00,
                                 0x00,
                                 0x00);
                            break;
                        case 6:
                            CAN_Send_7Data(0x76A,
                                 0x00,
                                 0x4E,
                                 0x56,
                                 0x00,
                                 0x00,
                                 0x00,
                                 0x00,
                                 0x00);
                            break;

                        case 7:
                            CAN_Send_7Data(0x75C,
                                0x00,
                                0x4E,
                                0x56,
                                0x00,
                                0x00,
                                0x00,
                                0x00,
                                0x00);
                            break;
                        case 8:
                            CAN_Send_7Data(0x75D,
                                   0x00,
                                   0x4E,
                                   0x56,
                                   0x00,
                                   0x00,
                                   0x00,
                                   0x00,
                                   0x00);
                            break;
                        case 9:
                            CAN_Send_7Data(0x765,
                                 0x00,
                                 0x4E,
                                 0x56,
                                 0x00,
                                 0x00,
                                 0x00,
                                 0x00,
                                 0x00);
                            break;
                        case 10:
                            CAN_Send_7Data(0x768,
                                0x00,
                                0x4E,
                                0x56,
                                0x00,
                                0x00,
                                0x00,
                                0x00,
                                0x00);
                            break;
                        case 11:
                            CAN_Send_7Data(0x76C,
                               0x00,
                               0x4E,
                               0x56,
                               0x00,
                               0x00,
                               0x00,
                               0x00,
                               0x00);
                            break;
                        // Reached at 12. The counter resets without sending, so the next pass
                        // starts again at step 1.
                        default:
                            Program.global_data.Upper_CAN_Send_Times = 0;//重置计数器
                            break;
                    }
                    // One query a second, as the send timer, so the queue is not flooded.
                    Thread.Sleep(1000);
                }
                else
                {
                    // This command branch has no sleep of its own. After a one-shot command resets
                    // the mode, the next pass sends the next polling query at once, and each pass
                    // of the all-cells walk follows the previous one with no pause.
                    switch (Program.global_data.CAN_Data_Set_Item)//CAN号是16进制,假正确
                    {
                        case CAN_Set_Item.Corrent_Cell_Vol:
                            // 255 means all cells. Any other value selects that single cell by
                            // index, sent in data byte 2; the 0x658 handler shows the cell number
                            // from its own byte 3 plus one.
                            if (Program.global_data.Corrent_Cell_Offset_Num != 255)
                            {
                                // Only the first two bytes of BitConverter.GetBytes' result are
                                // sent, in that order, as data bytes 3 and 4. The index must lie
                                // inside BMS_Cell_Vol_Offset, otherwise the indexer throws here,
                                // where nothing catches it.
                                byte[] Offset_Bytes = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[Program.global_data.Corrent_Cell_Offset_Num]);
                                CAN_Send_7Data(0x758,
                                    0x00,
                                    0x4E,
                                    0x56,
                                    (byte)(Program.global_data.Corrent_Cell_Offset_Num),//00 4E 56 电芯号 偏差高低
                                    Offset_Bytes[0],
                                    Offset_Bytes[1],
                                    0x00,
                                    0x00);
                                Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            }
                            else
                            {
                                // The all-cells walk sends one cell per pass for indices 0 to
                                // BatCount - 1, then resets the index and returns to polling.
                                // With BatCount 16, that is 16 sends and a 17th pass that ends
                                // the walk.
                                if (CAN_Corrent_Time >= Program.bms_rev_basic_info.BatCount)
                                {
                                    // The index is reset before leaving, so the next all-cells
                                    // request starts again at cell 0.
                                    CAN_Corrent_Time = 0;
                                    Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                                }
                                else
                                {
                                    byte[] Offset_Bytes = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[CAN_Corrent_Time]);
                                    CAN_Send_7Data(0x758,
                                        0x00,
                                        0x4E,
                                        0x56,
                                       (byte)(CAN_Corrent_Time),
                                        Offset_Bytes[0],
                                        Offset_Bytes[1],
                                        0x00,
                                        0x00);
                                    CAN_Corrent_Time++;
                                }
                            }
                            break;

                        case CAN_Set_Item.Set_SOC:
                            // Only the first byte of BitConverter.GetBytes(Set_SOC) is sent. It
                            // goes in data byte 6, after 0x4E 0x56 and the fixed bytes 0x01 0xCD
                            // 0x89 0xCD.
                            byte[] Set_SOC_Array = BitConverter.GetBytes(Program.rs485_set_value.Set_SOC);
                            CAN_Send_7Data(0x751,
                                0x00,
                                0x4E,//N
                                0x56,//V
                                0x01,
                                0xCD,
                                0x89,
                                0xCD,//MARK
                                Set_SOC_Array[0]);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_Static_Current:
                            // A fixed frame with no variable part: only the command is sent. The
                            // 0x652 handler shows whether it succeeded.
                            CAN_Send_7Data(0x752,
                                0x00,
                                0x4E,
                                0x56,
                                0x02,
                                0x62,
                                0x89,
                                0x89,
                                0xAB);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_RTC_Time:
                            // The format yields six numeric fields that the split separates: year,
                            // month, day, hour, minute, second. A time of 14:05:09 gives "14",
                            // "05" and "09", which Convert.ToByte turns into 14, 5 and 9.
                            String Time_Text = DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss");
                            string[] Time_Fields = Time_Text.Split(new string[] { ":", ":", ":", ":", ":" }, StringSplitOptions.RemoveEmptyEntries);
                            // Only the years past 2000 are sent, so the value fits a byte for
                            // years 2000 to 2255. The 0x66C handler adds 2000 back when it shows
                            // the board's clock.
                            int Year = int.Parse(Time_Fields[0]) - 2000;
                            byte Year_B = (byte)Year;
                            byte Month = Convert.ToByte(Time_Fields[1]);
                            byte day = Convert.ToByte(Time_Fields[2]);
                            byte Hour = Convert.ToByte(Time_Fields[3]);
                            byte Minute = Convert.ToByte(Time_Fields[4]);
                            byte Second = Convert.ToByte(Time_Fields[5]);
                            // The layout differs from most frames: 0x4E is followed directly by
                            // year, month, day, hour, minute and second in data bytes 1 to 6, with
                            // no 0x56 byte, and the checksum covers all of them.
                            CAN_Send_7Data(0X753,
                            0x00,
                            0x4E,
                            Year_B,
                            Month,
                            day,
                            Hour,
                            Minute,
                            Second);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_BMS_SN:
                            byte[] BMS_SN_Buf = new byte[10];
                            // Only the first four bytes of BitConverter.GetBytes(Set_BMS_SN) are
                            // sent, in data bytes 2 to 5, in the order GetBytes returns them.
                            BMS_SN_Buf = BitConverter.GetBytes(Program.rs485_set_value.Set_BMS_SN);
                            CAN_Send_7Data(0x75B,
                            0x00,
                            0x4E,
                            0x56,
                            BMS_SN_Buf[0],
                            BMS_SN_Buf[1],
                            BMS_SN_Buf[2],
                            BMS_SN_Buf[3],
                            0x00);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_PCB_Batch:
                            byte[] PCB_Buf = new byte[10];
                            // Set_PCB_Batch must hold at least six characters. ASCII.GetBytes
                            // gives one byte per character (non-ASCII ones become '?') and indexes
                            // 0 to 5 are read, so a shorter string throws before the mode is
                            // reset, and characters after the sixth are not sent. There is no 0x4E
                            // 0x56 header here: the characters fill data bytes 0 to 5.
                            PCB_Buf = System.Text.Encoding.ASCII.GetBytes(Program.rs485_set_value.Set_PCB_Batch);
                            CAN_Send_7Data(0x75E,
                               0x00,
                               PCB_Buf[0],
                               PCB_Buf[1],
                               PCB_Buf[2],
                               PCB_Buf[3],
                               PCB_Buf[4],
                               PCB_Buf[5],
                               0x00);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Read_SecondAlarm_Param:
                            // Requests parameters 60 to 102, one 0x761 frame each with the index
                            // in data byte 2. That is 43 frames, about 2.15 s at 50 ms apart. The
                            // 0x661 handler stores each returned value in BMS_Arg_Set_1 by the
                            // index in its byte 1.
                            for (int i = 60; i <= 102; i++)
                            {
                                CAN_Send_7Data(0x761,
                            0x00,
                            0x4E,
                            0x56,
                            (byte)i,
                            0x00,
                            0x00,
                            0x00,
                            0x00);
                                // This thread sleeps between frames, so no polling query goes out
                                // until all 43 have been queued.
                                System.Threading.Thread.Sleep(50);
                            }
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_SecondAlarm_Param:
                            // The value sent is read from BMS_Arg_Set_1 at the index in
                            // Set_First_Or_Second_Alarm_Param_Command, so the new value must
                            // already be stored there. It is cast to int and sent as four bytes in
                            // GetBytes order; on a little-endian machine 3650 (0x00000E42) goes
                            // out as 42 0E 00 00, the order the 0x661 handler reads back.
                            byte[] Second_Alarm_Bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);

                            // Data byte 0 is 0x59 rather than the 0x4E 0x56 header, and byte 1
                            // holds the parameter index cast to byte, so only indices up to 255
                            // can be addressed. 0x04 sits in byte 2, ahead of the four value
                            // bytes.
                            CAN_Send_7Data(0x760,
                             0x00,
                             0x59,
                             (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command,
                             0x04,
                             Second_Alarm_Bytes[0],
                             Second_Alarm_Bytes[1],
                             Second_Alarm_Bytes[2],
                             Second_Alarm_Bytes[3]);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Read_FirstAlarm_Param:
                            // The same read loop as above for parameters 1 to 46: 46 frames, about
                            // 2.3 s.
                            for (int i = 1; i <= 46; i++)
                            {
                                CAN_Send_7Data(0x761,
                            0x00,
                            0x4E,
                            0x56,
                            (byte)i,
                            0x00,
                            0x00,
                            0x00,
                            0x00);
                                System.Threading.Thread.Sleep(50);
                            }
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_FirstAlarm_Param:
                            // Builds exactly the same 0x760 frame as Set_SecondAlarm_Param. The
                            // two modes differ only in name; which parameter is written depends
                            // solely on the command index.
                            byte[] First_Alarm_Bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);

                            CAN_Send_7Data(0x760,
                             0x00,
                             0x59,
                             (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command,
                             0x04,
                             First_Alarm_Bytes[0],
                             First_Alarm_Bytes[1],
                             First_Alarm_Bytes[2],
                             First_Alarm_Bytes[3]);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_Factory_Param:
                            // Again the same 0x760 frame. Factory parameters differ from alarm
                            // parameters only by their index, which Read_Factory_Param puts in the
                            // range 120 to 147.
                            byte[] Factory_Param_Bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);

                            CAN_Send_7Data(0x760,
                             0x00,
                             0x59,
                             (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command,
                             0x04,
                             Factory_Param_Bytes[0],
                             Factory_Param_Bytes[1],
                             Factory_Param_Bytes[2],
                             Factory_Param_Bytes[3]);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_ChargeK:
                            // Data byte 0 holds the slope cast to byte, so only its low eight bits
                            // are sent: 300 becomes 44. Byte 2 is 0x01 here and 0x00 for the
                            // discharge slope; the 0x665 handler uses the same byte to choose
                            // between ChargeK and DischargeK.
                            CAN_Send_7Data(0x764,
                          0x00,
                          (byte)Program.rs485_set_value.Set_ChargeK,
                          0x00,
                          0x01,
                           0x00,
                           0x00,
                           0x00,
                           0x00);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_DischargeK:
                            // The same 0x764 frame as the charge slope, with data byte 2 set to
                            // 0x00.
                            CAN_Send_7Data(0x764,
                                     0x00,
                                     (byte)Program.rs485_set_value.Set_DischargeK,
                                     0x00,
                                       0x00,
                                         0x00,
                                           0x00,
                                             0x00,
                                               0x00);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;
                        case CAN_Set_Item.Set_Factory_Mode:
                            byte Factory_Mode_Byte = 0x00;
                            // The text is compared with the exact string "工厂模式"; any other value,
                            // null included, sends 0x02. 0x89 (137) is also the byte the 0x666
                            // handler checks for.
                            if (Program.rs485_set_value.Set_Factory_Mode == "工厂模式")
                                Factory_Mode_Byte = 0x89;
                            else
                                Factory_Mode_Byte = 0x02;
                            CAN_Send_7Data(0x767,
                                 0x00,
                                 0x4E,
                                 0x56,
                                 Factory_Mode_Byte,
                                 0x00,
                                   0x00,
                                     0x00,
                                       0x00);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_CycleTimes:
                            // Sends the first two bytes of BitConverter.GetBytes(Set_CycleTimes)
                            // in data bytes 2 and 3, the positions the 0x668 handler reads as low
                            // and high byte. For an integer 1200 on a little-endian machine, that
                            // is B0 then 04.
                            byte[] Cycle_Bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_CycleTimes);
                            CAN_Send_7Data(0x769,
                                        0x00,
                                        0x4E,
                                        0x56,
                                        Cycle_Bytes[0],
                                         Cycle_Bytes[1],
                                           0x00,
                                             0x00,
                                               0x00);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Set_Pack_SN:
                            byte[] Pack_SN_Buf = new byte[100];
                            int Frame_Num = 0;
                            // Set_Pack_SN_Bytes is static, so every instance shares it.
                            Set_Pack_SN_Bytes = System.Text.Encoding.ASCII.GetBytes(Program.rs485_set_value.Set_PACK_SN);
                            // The ASCII bytes are copied into a 100-byte buffer padded with zeros,
                            // so the unused slots of the last frame go out as 0.
                            for (int i = 0; i < 100; i++)// 初始化长度100
                            {
                                if (i < Program.rs485_set_value.Set_PACK_SN.Length)
                                {
                                    Pack_SN_Buf[i] = Set_Pack_SN_Bytes[i];
                                }
                                else
                                    Pack_SN_Buf[i] = 0;
                            }

                            Frame_Num = 0;
                            // The frame count is the length divided by 5, rounded up: 12
                            // characters give (12 + 4) / 5 = 3 frames, carrying characters 0-4,
                            // 5-9, and 10-11 followed by three zeros. The buffer covers 20 frames,
                            // so Set_PACK_SN may hold at most 100 characters; a longer value
                            // indexes past it and throws. A zero-length value sends no frame.
                            for (Frame_Num = 0; Frame_Num < ((Program.rs485_set_value.Set_PACK_SN.Length + 4) / 5); Frame_Num++)
                            {
                                // Each frame carries the total length in data byte 0, the
                                // one-based frame number in byte 1, and then five characters. The
                                // 0x66A handler reads the same two bytes to place the text and to
                                // tell when the last character has arrived.
                                CAN_Send_7Data(0x756,
                                        0x00,
                                        (byte)Program.rs485_set_value.Set_PACK_SN.Length,
                                        (byte)(Frame_Num + 1),
                                        Pack_SN_Buf[5 * Frame_Num],
                                        Pack_SN_Buf[5 * Frame_Num + 1],
                                        Pack_SN_Buf[5 * Frame_Num + 2],
                                        Pack_SN_Buf[5 * Frame_Num + 3],
                                        Pack_SN_Buf[5 * Frame_Num + 4]);
                                System.Threading.Thread.Sleep(50);
                            }
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Read_History_Run_Data:
                            // Starts a history run-data transfer. The 0x662 handler then takes a
                            // start frame, text chunks and an end marker, and writes the records
                            // to History_Data_Run_FilePath.
                            CAN_Send_7Data(0x762,
                           0x00,
                           0x48,
                           0x52,
                           0x00,
                           0x00,
                           0x00,
                           0x00,
                           0x01);
                            Thread.Sleep(50);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Read_History_Alarm_Data:
                            // The same request as run data, but on 0x763 with 0x01 in data byte 2.
                            // Its records are handled under 0x663 and written to
                            // History_Data_Alarm_FilePath.
                            CAN_Send_7Data(0x763,
                           0x00,
                           0x48,
                           0x52,
                           0x01,
                           0x00,
                           0x00,
                           0x00,
                           0x01);

                            Thread.Sleep(50);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        case CAN_Set_Item.Read_Factory_Param:
                            // Reads parameters 120 to 147: 28 frames, about 1.4 s. The range
                            // includes 124 (0x7C), which the 0x661 handler also turns into
                            // Design_Capacity.
                            for (int i = 120; i <= 147; i++)
                            {
                                CAN_Send_7Data(0x761,
                            0x00,
                            0x4E,
                            0x56,
                            (byte)i,
                            0x00,
                            0x00,
                            0x00,
                            0x00);
                                System.Threading.Thread.Sleep(50);
                            }
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;

                        // An unknown mode is dropped so that it cannot stay selected, and polling
                        // resumes on the next pass.
                        default:
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Timer version of CAN_Send_Thread, run once a second on the UI thread by Timer_CAN_Send.
        /// It sends one polling query per tick, and its cycle has an extra twelfth step. The
        /// command branch matches the thread's, except that here every 50 ms pause holds up the
        /// window.
        /// </summary>
        public void CAN_Send_Timer_Tick(object sender, EventArgs e)
        {
            if (Program.global_data.CAN_Data_Set_Item == CAN_Set_Item.Normal_Send_Mode)
            {
                Program.global_data.Upper_CAN_Send_Times++;
                switch (Program.global_data.Upper_CAN_Send_Times)
                {
                    case 1:
                        CAN_Send_7Data(0x600,
                        0x00,
                        0x01,
                        0x00,
                        0x00,
                        0x00,
                        0x00,
                        0x00,
                        0x00);
                        break;
                    case 2:
                        CAN_Send_7Data(0x754,
                           0x00,
                           0x4E,
                           0x56,
                           0x56,
                           0x53,
                           0x00,
                           0x00,
                           0x00);
                        break;

                    case 3:
                        CAN_Send_7Data(0x755,
                            0x00,
                            0x4E,
                            0x56,
                            0x56,
                            0x53,
                            0x00,
                            0x00,
                            0x00);
                        break;
                    case 4:
                        CAN_Send_7Data(0x754,
                             0x00,
                             0x4E,
                             0x56,
                             0x56,
                             0x53,
                             0x00,
                             0x00,
                             0x00);
                        break;
                    case 5:
                        CAN_Send_7Data(0x766,
                             0x00,
                             0x4E,
                             0x56,
                             0x00,
                             0x00,
                             0x00,
                             0x00,
                             0x00);
                        break;
                    case 6:
                        CAN_Send_7Data(0x76A,
                             0x00,
                             0x4E,
                             0x56,
                             0x00,
                             0x00,
                             0x00,
                             0x00,
                             0x00);
                        break;

                    case 7:
                        CAN_Send_7Data(0x75C,
                            0x00,
                            0x4E,
                            0x56,
                            0x00,
                            0x00,
                            0x00,
                            0x00,
                            0x00);
                        break;
                    case 8:
                        CAN_Send_7Data(0x75D,
                               0x00,
                               0x4E,
                               0x56,
                               0x00,
                               0x00,
                               0x00,
                               0x00,
                               0x00);
                        break;
                    case 9:
                        CAN_Send_7Data(0x765,
                             0x00,
                             0x4E,
                             0x56,
                             0x00,
                             0x00,
                             0x00,
                             0x00,
                             0x00);
                        break;
                    case 10:
                        CAN_Send_7Data(0x768,
                            0x00,
                            0x4E,
                            0x56,
                            0x00,
                            0x00,
                            0x00,
                            0x00,
                            0x00);
                        break;
                    case 11:
                        CAN_Send_7Data(0x76C,
                       0x00,
                       0x4E,
                       0x56,
                       0x00,
                       0x00,
                       0x00,
                       0x00,
                       0x00);
                        break;
                    case 12:
                        // Step 12 asks for parameter 0x7C once per cycle while Design_Capacity is
                        // 0. The 0x661 reply for that index sets it, and from then on this step
                        // sends nothing. Because 13 is the value that reaches the default reset,
                        // this cycle is 13 ticks long.
                        if (Program.bms_rev_basic_info.Design_Capacity == 0)
                        {
                            CAN_Send_7Data(0x761, 0x00, 0x4E, 0x56, 0x7C, 0x00, 0x00, 0x00, 0x00);
                        }
                        break;
                    default:
                        Program.global_data.Upper_CAN_Send_Times = 0;//重置计数器
                        break;
                }
            }
            else
            {
                // Here commands run on the UI thread, one per tick. A one-shot command completes
                // within a single tick, while the all-cells walk sends one cell per tick, so 16
                // cells take 16 ticks plus one more to end the walk.
                switch (Program.global_data.CAN_Data_Set_Item)//CAN号是16进制,假正确
                {
                    case CAN_Set_Item.Corrent_Cell_Vol:
                        if (Program.global_data.Corrent_Cell_Offset_Num != 255)
                        {
                            byte[] Offset_Bytes = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[Program.global_data.Corrent_Cell_Offset_Num]);
                            CAN_Send_7Data(0x758,
                                0x00,
                                0x4E,
                                0x56,
                                (byte)(Program.global_data.Corrent_Cell_Offset_Num),//00 4E 56 电芯号 偏差高低
                                Offset_Bytes[0],
                                Offset_Bytes[1],
                                0x00,
                                0x00);
                            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        }
                        else
                        {
                            // CAN_Corrent_Time is static, so this walk and the thread's advance a
                            // single shared index. A BatCount of 0 ends the walk on its first tick
                            // without sending anything.
                            if (CAN_Corrent_Time >= Program.bms_rev_basic_info.BatCount)
                            {
                                CAN_Corrent_Time = 0;
                                Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                            }
                            else
                            {
                                byte[] Offset_Bytes = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[CAN_Corrent_Time]);
                                CAN_Send_7Data(0x758,
                                    0x00,
                                    0x4E,
                                    0x56,
                                   (byte)(CAN_Corrent_Time),
                                    Offset_Bytes[0],
                                    Offset_Bytes[1],
                                    0x00,
                                    0x00);
                                CAN_Corrent_Time++;
                            }
                        }
                        break;

                    case CAN_Set_Item.Set_SOC:
                        byte[] Set_SOC_Array = BitConverter.GetBytes(Program.rs485_set_value.Set_SOC);
                        CAN_Send_7Data(0x751,
                            0x00,
                            0x4E,//N
                            0x56,//V
                            0x01,
                            0xCD,
                            0x89,
                            0xCD,//MARK
                            Set_SOC_Array[0]);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_Static_Current:
                        CAN_Send_7Data(0x752,
                            0x00,
                            0x4E,
                            0x56,
                            0x02,
                            0x62,
                            0x89,
                            0x89,
                            0xAB);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_RTC_Time:
                        String Time_Text = DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss");
                        string[] Time_Fields = Time_Text.Split(new string[] { ":", ":", ":", ":", ":" }, StringSplitOptions.RemoveEmptyEntries);
                        int Year = int.Parse(Time_Fields[0]) - 2000;
                        byte Year_B = (byte)Year;
                        byte Month = Convert.ToByte(Time_Fields[1]);
                        byte day = Convert.ToByte(Time_Fields[2]);
                        byte Hour = Convert.ToByte(Time_Fields[3]);
                        byte Minute = Convert.ToByte(Time_Fields[4]);
                        byte Second = Convert.ToByte(Time_Fields[5]);
                        CAN_Send_7Data(0X753,
                        0x00,
                        0x4E,
                        Year_B,
                        Month,
                        day,
                        Hour,
                        Minute,
                        Second);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_BMS_SN:
                        byte[] BMS_SN_Buf = new byte[10];
                        BMS_SN_Buf = BitConverter.GetBytes(Program.rs485_set_value.Set_BMS_SN);
                        CAN_Send_7Data(0x75B,
                        0x00,
                        0x4E,
                        0x56,
                        BMS_SN_Buf[0],
                        BMS_SN_Buf[1],
                        BMS_SN_Buf[2],
                        BMS_SN_Buf[3],
                        0x00);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_PCB_Batch:
                        byte[] PCB_Buf = new byte[10];
                        PCB_Buf = System.Text.Encoding.ASCII.GetBytes(Program.rs485_set_value.Set_PCB_Batch);
                        CAN_Send_7Data(0x75E,
                           0x00,
                           PCB_Buf[0],
                           PCB_Buf[1],
                           PCB_Buf[2],
                           PCB_Buf[3],
                           PCB_Buf[4],
                           PCB_Buf[5],
                           0x00);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Read_SecondAlarm_Param:
                        // On the UI thread these 43 frames with 50 ms sleeps block the window for
                        // about 2.15 s; the first-alarm and factory reads below block it for about
                        // 2.3 s and 1.4 s.
                        for (int i = 60; i <= 102; i++)
                        {
                            CAN_Send_7Data(0x761,
                        0x00,
                        0x4E,
                        0x56,
                        (byte)i,
                        0x00,
                        0x00,
                        0x00,
                        0x00);
                            System.Threading.Thread.Sleep(50);
                        }
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_SecondAlarm_Param:
                        byte[] Second_Alarm_Bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);

                        CAN_Send_7Data(0x760,
                         0x00,
                         0x59,
                         (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command,
                         0x04,
                         Second_Alarm_Bytes[0],
                         Second_Alarm_Bytes[1],
                         Second_Alarm_Bytes[2],
                         Second_Alarm_Bytes[3]);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Read_FirstAlarm_Param:
                        for (int i = 1; i <= 46; i++)
                        {
                            CAN_Send_7Data(0x761,
                        0x00,
                        0x4E,
                        0x56,
                        (byte)i,
                        0x00,
                        0x00,
                        0x00,
                        0x00);
                            System.Threading.Thread.Sleep(50);
                        }
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_FirstAlarm_Param:
                        byte[] First_Alarm_Bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);

                        CAN_Send_7Data(0x760,
                         0x00,
                         0x59,
                         (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command,
                         0x04,
                         First_Alarm_Bytes[0],
                         First_Alarm_Bytes[1],
                         First_Alarm_Bytes[2],
                         First_Alarm_Bytes[3]);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_Factory_Param:
                        byte[] Factory_Param_Bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);
                        CAN_Send_7Data(0x760,
                         0x00,
                         0x59,
                         (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command,
                         0x04,
                         Factory_Param_Bytes[0],
                         Factory_Param_Bytes[1],
                         Factory_Param_Bytes[2],
                         Factory_Param_Bytes[3]);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_ChargeK:
                        CAN_Send_7Data(0x764,
                      0x00,
                      (byte)Program.rs485_set_value.Set_ChargeK,
                      0x00,
                      0x01,
                       0x00,
                       0x00,
                       0x00,
                       0x00);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_DischargeK:
                        CAN_Send_7Data(0x764,
                                 0x00,
                                 (byte)Program.rs485_set_value.Set_DischargeK,
                                 0x00,
                                   0x00,
                                     0x00,
                                       0x00,
                                         0x00,
                                           0x00);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_Factory_Mode:
                        byte Factory_Mode_Byte = 0x00;
                        if (Program.rs485_set_value.Set_Factory_Mode == "工厂模式")
                            Factory_Mode_Byte = 0x89;
                        else
                            Factory_Mode_Byte = 0x02;
                        CAN_Send_7Data(0x767,
                             0x00,
                             0x4E,
                             0x56,
                             Factory_Mode_Byte,
                             0x00,
                               0x00,
                                 0x00,
                                   0x00);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_CycleTimes:
                        byte[] Cycle_Bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_CycleTimes);
                        CAN_Send_7Data(0x769,
                                    0x00,
                                    0x4E,
                                    0x56,
                                    Cycle_Bytes[0],
                                     Cycle_Bytes[1],
                                       0x00,
                                         0x00,
                                           0x00);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Set_Pack_SN:
                        byte[] Pack_SN_Buf = new byte[100];
                        int Frame_Num = 0;
                        Set_Pack_SN_Bytes = System.Text.Encoding.ASCII.GetBytes(Program.rs485_set_value.Set_PACK_SN);
                        for (int i = 0; i < 100; i++)// 初始化长度100
                        {
                            if (i < Program.rs485_set_value.Set_PACK_SN.Length)
                            {
                                Pack_SN_Buf[i] = Set_Pack_SN_Bytes[i];
                            }
                            else
                                Pack_SN_Buf[i] = 0;
                        }

                        Frame_Num = 0;
                        // Each pack-SN frame here costs 50 ms of UI time as well; 100 characters
                        // make 20 frames, about one second.
                        for (Frame_Num = 0; Frame_Num < ((Program.rs485_set_value.Set_PACK_SN.Length + 4) / 5); Frame_Num++)
                        {
                            CAN_Send_7Data(0x756,
                                    0x00,
                                    (byte)Program.rs485_set_value.Set_PACK_SN.Length,
                                    (byte)(Frame_Num + 1),
                                    Pack_SN_Buf[5 * Frame_Num],
                                    Pack_SN_Buf[5 * Frame_Num + 1],
                                    Pack_SN_Buf[5 * Frame_Num + 2],
                                    Pack_SN_Buf[5 * Frame_Num + 3],
                                    Pack_SN_Buf[5 * Frame_Num + 4]);
                            System.Threading.Thread.Sleep(50);
                        }
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Read_History_Run_Data:
                        CAN_Send_7Data(0x762,
                       0x00,
                       0x48,
                       0x52,
                       0x00,
                       0x00,
                       0x00,
                       0x00,
                       0x01);
                        Thread.Sleep(50);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Read_History_Alarm_Data:
                        CAN_Send_7Data(0x763,
                       0x00,
                       0x48,
                       0x52,
                       0x01,
                       0x00,
                       0x00,
                       0x00,
                       0x01);

                        Thread.Sleep(50);
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    case CAN_Set_Item.Read_Factory_Param:
                        for (int i = 120; i <= 147; i++)
                        {
                            CAN_Send_7Data(0x761,
                        0x00,
                        0x4E,
                        0x56,
                        (byte)i,
                        0x00,
                        0x00,
                        0x00,
                        0x00);
                            System.Threading.Thread.Sleep(50);
                        }
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;

                    default:
                        Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
                        break;
                }
            }
        }


        /// <summary>
        /// Each call makes a new thread and the field keeps only the last one, so calling this
        /// twice runs two loops that drain the same frameRead list.
        /// </summary>
        public void FuncOpen_CAN_Recv_Thread()
        {
            ThreadGetData = new Thread(CAN_Recv_Thread);
            ThreadGetData.IsBackground = true;
            ThreadGetData.Start();
        }


        /// <summary>
        /// As with the send timer, each call attaches the handler again, so after a second call
        /// every tick processes the queue twice.
        /// </summary>
        public void Open_CAN_Recv_Timer()
        {
            Timer_CAN_Recv.Tick += new EventHandler(CAN_Recv_Timer_Tick);
            Timer_CAN_Recv.Enabled = true;
            Timer_CAN_Recv.Interval = 500;
            Timer_CAN_Recv.Start();
        }
        /// <summary>
        /// Endless receive loop: after ProcessData, the frames in frameRead are decoded and
        /// removed, and the loop then rests 100 ms. An exception from ProcessData is not caught on
        /// this thread; errors in decoding are caught inside DisplayUpdate.
        /// </summary>
        public void CAN_Recv_Thread()//线程创建
        {
            while (true)
            {
                Program.syncUpdate.ProcessData();
                while (Program.syncUpdate.frameRead.Count > 0)
                {
                    // Taking index 0 and removing it only after decoding keeps arrival order. The
                    // 0x05/0x06 alarm pair and the history text chunks rely on that order.
                    DisplayUpdate(Program.syncUpdate.frameRead[0]);
                    Program.syncUpdate.frameRead.RemoveAt(0);
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Static page used to show the success and error tips from DisplayUpdate; all instances
        /// share it.
        /// </summary>
        public static UIPage uIPage = new UIPage();
        /// <summary>
        /// The same drain as CAN_Recv_Thread, run every 500 ms on the UI thread. Any exception,
        /// including one from ProcessData, is swallowed, and the remaining frames wait for the next
        /// tick.
        /// </summary>
        private void CAN_Recv_Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                Program.syncUpdate.ProcessData();
                while (Program.syncUpdate.frameRead.Count > 0)
                {
                    DisplayUpdate(Program.syncUpdate.frameRead[0]);
                    Program.syncUpdate.frameRead.RemoveAt(0);
                    System.Console.WriteLine("解析数据");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Scale for total voltage and current in subtype 0x02: 0 divides by 10 and any other value
        /// by 100. It starts at 0 and is replaced by byte 1 of each subtype 0x09 frame, so readings
        /// decoded before the first 0x09 use the divide-by-10 scale.
        /// </summary>
        public int TotVol_TotCur_Precision = 0;
        /// <summary>
        /// Assembly buffer for cell frames 1 to 16, seven bytes each. Frame 16 writes bytes 105 to
        /// 111, the last of the 112. Its contents carry over from one round to the next.
        /// </summary>
        private byte[] Temp_Cell = new byte[110 + 2];
        /// <summary>
        /// Temperature buffer. Frames 17 and 18 fill bytes 0 to 13, and only the first ten are
        /// decoded into Temp_Tot.
        /// </summary>
        private byte[] Temp_Temperature = new byte[20 + 20 + 2];
        public static byte[] Set_Pack_SN_Bytes = new byte[100];//20201023
        /// <summary>
        /// Pack serial number buffer of 60 bytes. Frames 1 to 6 of ID 0x66A fill bytes 0 to 29; it
        /// is written only by that handler and never reset there.
        /// </summary>
        byte[] Pack_SN = new byte[30 * 2];
        /// <summary>Set when a history record could not be written, so the end of the transfer reports failure.</summary>
        private bool History_Run_Save_Failed, History_Alarm_Save_Failed;

        /// <summary>
        /// Decodes one received frame into the shared data objects, selected by its ID and, for
        /// some IDs, by byte 0. Multi-byte values are read high byte first in the 0x600 status
        /// frames, 0x654, 0x655 and 0x6FF, and low byte first in 0x65C, 0x661, the 0x662/0x663
        /// counts, 0x665 and 0x668. Any exception, such as a short CAN_Data array or an index
        /// outside a target array, is swallowed and the frame is dropped.
        /// </summary>
        private void DisplayUpdate(CANFrame frame)
        {
            double Vol_Value = 0;
            double Cur_Value = 0;
            try
            {
                // Zeroed for every frame before any decoding that might fail, whatever its ID,
                // including IDs that match no case.
                Program.global_data.Upper_Connect_Rev_Data = 0;
                // Apart from 0x600, 0x601 and 0x6FF, each ID handled here is 0x100 below a request
                // ID the send code uses; for example, 0x751 sends the SOC value and 0x651 reports
                // its result.
                switch (frame.CAN_ID)
                {
                    case 0x600:
                        // Only 0x600 frames zero this counter, whatever their subtype.
                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        switch (frame.CAN_Data[0])
                        {
                            // Subtype 0x01 is accepted and ignored. It is the byte the 0x600
                            // polling request itself carries.
                            case 0x01:
                                break;
                            case 0x02:

                                int Raw_Current = 0;
                                // Current is a big-endian 16-bit value offset by 30000: above
                                // 30000 is shown as charging, below as discharging, and exactly
                                // 30000 as resting.
                                Raw_Current = frame.CAN_Data[3] << 8 | frame.CAN_Data[4];
                                if (Raw_Current > 30000)//充放电状态
                                {
                                    Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_充电");
                                }
                                else if (Raw_Current < 30000)
                                {
                                    Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_放电");
                                }
                                else
                                {
                                    Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_静置");
                                }

                                try
                                {
                                    // Worked example at precision 0: raw current 30150 gives 150 /
                                    // 10 = 15.0, and raw 29800 gives -20.0; voltage bytes 0x02
                                    // 0x1C give 540 / 10 = 54.0. At any other precision the same
                                    // bytes give 1.5, -2.0 and 5.4.
                                    Cur_Value = Raw_Current - 30000;
                                    Vol_Value = frame.CAN_Data[1] << 8 | frame.CAN_Data[2];
                                    if (TotVol_TotCur_Precision == 0) //因为做过升级
                                    {
                                        Program.bms_rev_basic_info.TotalCur = Cur_Value / 10;
                                        Program.bms_rev_basic_info.TotalVol = Vol_Value / 10;
                                    }
                                    else
                                    {
                                        Program.bms_rev_basic_info.TotalCur = Cur_Value / 100;
                                        Program.bms_rev_basic_info.TotalVol = Vol_Value / 100;
                                    }
                                    // SOC is taken as the raw byte 5 with no scaling.
                                    Program.bms_rev_basic_info.SOC = frame.CAN_Data[5];

                                    // A state-of-health byte of 0 is shown as 100 instead of 0.
                                    if (frame.CAN_Data[6] == 0)
                                    {
                                        Program.bms_rev_basic_info.SOH = 100;
                                    }
                                    else
                                    {
                                        Program.bms_rev_basic_info.SOH = frame.CAN_Data[6];
                                    }
                                }
                                catch
                                {

                                }
                                break;
                            // Highest and lowest cell voltage, as big-endian 16-bit values in
                            // bytes 1-2 and 4-5, with the matching cell numbers in bytes 3 and 6.
                            // No scaling is applied here.
                            case 0x03:
                                //2021-03-16
                                Program.bms_rev_basic_info.MaxVol = frame.CAN_Data[1] << 8 | frame.CAN_Data[2];
                                Program.bms_rev_basic_info.MinVol = frame.CAN_Data[4] << 8 | frame.CAN_Data[5];
                                Program.bms_rev_basic_info.MaxVolNum = frame.CAN_Data[3];
                                Program.bms_rev_basic_info.MinVolNum = frame.CAN_Data[6];
                                break;
                            case 0x04:
                                // Temperatures arrive as unsigned bytes raised by TempOffset. With
                                // an offset of 40, a byte of 65 shows 25 and a byte of 30 shows
                                // -10.
                                Program.bms_rev_basic_info.MaxTemp = frame.CAN_Data[1] - Program.global_data.TempOffset;//减去偏移量
                                Program.bms_rev_basic_info.MinTemp = frame.CAN_Data[3] - Program.global_data.TempOffset;//减去偏移量
                                Program.bms_rev_basic_info.MaxTempNum = frame.CAN_Data[2];
                                Program.bms_rev_basic_info.MinTempNum = frame.CAN_Data[4];
                                break;
                            case 0x05:
                                // The lower 16 bits of both alarm words are assigned outright,
                                // replacing any upper bits set by an earlier 0x06 frame.
                                Program.bms_rev_basic_info.Alarm_First = frame.CAN_Data[1] << 8 | frame.CAN_Data[2];
                                Program.bms_rev_basic_info.Alarm_Second = frame.CAN_Data[3] << 8 | frame.CAN_Data[4];
                                Program.bms_rev_basic_info.InputStatus = frame.CAN_Data[5];
                                Program.bms_rev_basic_info.OutputStatus = frame.CAN_Data[6];
                                break;
                            case 0x06:
                                // This only ORs bits 16 to 31 into the words set by subtype 0x05,
                                // bytes 1-2 for the first alarm word and bytes 3-4 for the second.
                                // Subtype 0x05 overwrites both words in full, so the result is
                                // correct only when 0x06 arrives after 0x05.
                                Program.bms_rev_basic_info.Alarm_First |= (frame.CAN_Data[1] << 24) | (frame.CAN_Data[2] << 16);
                                Program.bms_rev_basic_info.Alarm_Second |= (frame.CAN_Data[3] << 24) | (frame.CAN_Data[4] << 16);
                                break;
                            case 0x07:
                                // Both values are integer-divided by 100 before they are stored,
                                // so the remainder is dropped: a raw 12345 becomes 123, and the
                                // 32-bit total in bytes 3-6 loses its last two digits the same
                                // way.
                                Program.bms_rev_basic_info.Surplus_Capacity = (frame.CAN_Data[1] << 8 | frame.CAN_Data[2]) / 100;
                                Program.bms_rev_basic_info.CumulativeChargingCapacity = (frame.CAN_Data[3] << 24 | frame.CAN_Data[4] << 16 | frame.CAN_Data[5] << 8 | frame.CAN_Data[6]) / 100;
                                break;
                            case 0x08:
                                // Cumulative discharge is a big-endian 32-bit value in bytes 1-4,
                                // integer-divided by 100.
                                Program.bms_rev_basic_info.CumulativeDischargeCapacity = (frame.CAN_Data[1] << 24 | frame.CAN_Data[2] << 16 | frame.CAN_Data[3] << 8 | frame.CAN_Data[4]) / 100;
                                break;
                            case 0x09:
                                TotVol_TotCur_Precision = frame.CAN_Data[1];//进入正常工作模式即会置为1
                                // Both pack voltages use integer division by 10, so a raw 545
                                // becomes 54, not 54.5.
                                Program.bms_rev_basic_info.TotalVol1 = (frame.CAN_Data[2] << 8 | frame.CAN_Data[3]) / 10;
                                Program.bms_rev_basic_info.TotalVol2 = (frame.CAN_Data[4] << 8 | frame.CAN_Data[5]) / 10;
                                break;
                            case 0x0a:
                                // BatCount is the limit the all-cells offset walk in the send code
                                // counts up to.
                                Program.bms_rev_basic_info.BatCount = frame.CAN_Data[1];
                                Program.bms_rev_basic_info.TempCount = frame.CAN_Data[2];
                                break;
                            default:
                                break;
                        }
                        break;
                    case 0x601: //receive Cell data

                        #region Cell Data
                        {
                            try
                            {
                                // Byte 0 numbers the frame: 1 to 16 carry cell-voltage bytes and
                                // 17 and 18 carry temperature bytes. A 0 gives a negative offset,
                                // which throws and is swallowed by the catch below; numbers above
                                // 18 store nothing but still redo the temperature decode.
                                if (frame.CAN_Data[0] <= 16)
                                {
                                    for (int i = 0; i < 7; i++)//减1是因为上面分割的是排序的也是1开始对应7个电芯，这个数组是从0开始的
                                    {
                                        // Frame n fills Temp_Cell from (n-1)*7 onward: frame 1
                                        // fills bytes 0-6, frame 2 bytes 7-13, frame 16 bytes
                                        // 105-111.
                                        Temp_Cell[(frame.CAN_Data[0] - 1) * 7 + i] = frame.CAN_Data[i + 1];
                                    }
                                    // The decode runs when frame 7 arrives and reads bytes 0 to
                                    // 99. Frames 1 to 7 fill bytes 0 to 48; bytes 49 onward hold
                                    // whatever frames 8 and later last put there, or zero before
                                    // any of them has arrived.
                                    if (frame.CAN_Data[0] == 7)
                                    {
                                        byte[] Cell_Volt = new byte[2];
                                        for (int i = 0; i < 50; i++)
                                        {
                                            Cell_Volt[0] = Temp_Cell[i * 2];
                                            Cell_Volt[1] = Temp_Cell[i * 2 + 1];
                                            // Each cell is two bytes, the first taken as the low
                                            // byte on a little-endian machine: 0x0C then 0x0E give
                                            // 0x0E0C = 3596. Cell_Vol needs at least 50 entries,
                                            // or the frame is dropped by the catch.
                                            Program.bms_rev_basic_info.Cell_Vol[i] = BitConverter.ToInt16(Cell_Volt, 0);
                                        }
                                    }
                                }
                                else
                                {
                                    // Frame 17 fills temperature bytes 0-6 and frame 18 fills
                                    // bytes 7-13.
                                    if (frame.CAN_Data[0] == 17)
                                    {
                                        for (int i = 0; i < 7; i++)
                                        {
                                            Temp_Temperature[i] = frame.CAN_Data[i + 1];
                                        }
                                    }
                                    else if (frame.CAN_Data[0] == 18)
                                    {
                                        for (int i = 0; i < 7; i++)
                                        {
                                            Temp_Temperature[i + 7] = frame.CAN_Data[i + 1];
                                        }
                                    }
                                    for (int i = 0; i < 10; i++)
                                    {
                                        // Every temperature frame recomputes all ten values from
                                        // the buffer, so after frame 17 alone, entries 7 to 9
                                        // still reflect the previous frame 18, or zero.
                                        Program.bms_rev_basic_info.Temp_Tot[i] = (Temp_Temperature[i] - Program.global_data.TempOffset);//显示屏显示的是实际温度也就是上面减去偏移量的
                                        // A raw byte of 0 would come out as -TempOffset; it is
                                        // shown as 0 instead.
                                        if (Program.bms_rev_basic_info.Temp_Tot[i] == -Program.global_data.TempOffset)
                                        {
                                            Program.bms_rev_basic_info.Temp_Tot[i] = 0;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            break;
                        }
                        #endregion
                    // Result replies like this one read a status flag from byte 2, where 1 means
                    // success, and show a success or error tip.
                    case 0x651:
                        //2021-03-16
                        if (frame.CAN_Data[2] == 1)
                            uIPage.ShowSuccessTip("恭喜您,SOC校准成功!", 1000, true);
                        else
                            uIPage.ShowErrorTip("很抱歉,SOC校准失败!", 1000, true);
                        break;
                    case 0x652:
                        //2021-03-16
                        if (frame.CAN_Data[2] == 1)
                            uIPage.ShowSuccessTip("恭喜您,静态电流校准成功!", 1000, true);
                        else
                            uIPage.ShowErrorTip("很抱歉,静态电流校准失败!", 1000, true);
                        break;
                    case 0x653:
                        //2021-03-16
                        if (frame.CAN_Data[2] == 1)
                            uIPage.ShowSuccessTip("恭喜您,RTC时间校准成功!", 1000, true);
                        else
                            uIPage.ShowErrorTip("很抱歉,RTC时间校准失败!", 1000, true);
                        break;
                    // The software version is big-endian in bytes 1-2. Bytes 3 to 7 are five ASCII
                    // characters, upper-cased and stored as the board name.
                    case 0x654:
                        try
                        {
                            byte[] Name_Bytes = new byte[5];
                            Program.bms_rev_basic_info.Software_version = (frame.CAN_Data[1] << 8 | frame.CAN_Data[2]);
                            Name_Bytes[0] = frame.CAN_Data[3];
                            Name_Bytes[1] = frame.CAN_Data[4];
                            Name_Bytes[2] = frame.CAN_Data[5];
                            Name_Bytes[3] = frame.CAN_Data[6];
                            Name_Bytes[4] = frame.CAN_Data[7];
                            Program.bms_rev_basic_info.BMS_Name = System.Text.Encoding.ASCII.GetString(Name_Bytes).ToUpper();
                        }
                        catch
                        {

                        }
                        break;
                    case 0x655:
                        // The serial is a fixed base plus the big-endian 32-bit value in bytes
                        // 1-4; for example, bytes 00 00 01 00 add 256 to the base.
                        Program.bms_rev_basic_info.BMS_SN = 787986650000ul + (uint)(frame.CAN_Data[1] << 24 | frame.CAN_Data[2] << 16 | frame.CAN_Data[3] << 8 | frame.CAN_Data[4]);
                        break;
                    // Shows the cell number as byte 3 plus one, so a byte of 0 is reported as cell
                    // 1.
                    case 0x658:
                        //2021-03-16
                        if (frame.CAN_Data[2] == 1)
                            uIPage.ShowSuccessTip("恭喜您,第" + (frame.CAN_Data[3] + 1).ToString() + "节单体校准成功！", 1000, true);
                        else
                            uIPage.ShowErrorTip("很抱歉，第" + (frame.CAN_Data[3] + 1).ToString() + "节单体校准失败！", 1000, true);
                        break;
                    case 0x65B:
                        if (frame.CAN_Data[2] == 1)
                            uIPage.ShowSuccessTip("恭喜您,BMS_SN设置成功!", 1000, true);
                        else
                            uIPage.ShowErrorTip("很抱歉,BMS_SN设置失败!", 1000, true);
                        break;
                    case 0x65C:
                        // Accepted only with 0x4E 0x56 in bytes 0-1. Both versions are low byte
                        // first: hardware from bytes 2-3, stored as a char, and boot from bytes
                        // 4-5, so 0x05 then 0x01 give 0x0105 = 261.
                        if (frame.CAN_Data[0] == 0x4E && frame.CAN_Data[1] == 0x56)
                        {
                            Int16 Hw_Version = (Int16)(((Int16)(frame.CAN_Data[3]) << 8) | (Int16)frame.CAN_Data[2]);
                            Program.bms_rev_basic_info.Hardware_version = (char)(Hw_Version);
                            Program.bms_rev_basic_info.BootVersion = (Int16)((Int16)(frame.CAN_Data[5])*256 + (Int16)frame.CAN_Data[4]);
                        }
                        break;
                    case 0x65D:
                        // There is no header check here: bytes 0 to 5 are the six batch
                        // characters, in the same positions the Set_PCB_Batch command sends them.
                        // Substring(0, 6) cuts off the buffer's four trailing zero bytes.
                        byte[] Batch_Bytes = new byte[10];
                        Batch_Bytes[0] = frame.CAN_Data[0];
                        Batch_Bytes[1] = frame.CAN_Data[1];
                        Batch_Bytes[2] = frame.CAN_Data[2];
                        Batch_Bytes[3] = frame.CAN_Data[3];
                        Batch_Bytes[4] = frame.CAN_Data[4];
                        Batch_Bytes[5] = frame.CAN_Data[5];
                        ASCIIEncoding Ascii = new ASCIIEncoding();
                        String Batch_Text = Ascii.GetString(Batch_Bytes);
                        Program.bms_rev_basic_info.PCB_Batch = Batch_Text.Substring(0, 6);
                        break;
                    case 0x65E:
                        if (frame.CAN_Data[2] == 1)
                            uIPage.ShowSuccessTip("恭喜您,硬件批次设置成功!", 1000, true);
                        else
                            uIPage.ShowErrorTip("很抱歉,硬件批次设置失败!", 1000, true);
                        break;
           
                    case 0x660:
                        // Only success is shown; a frame without 1 in byte 3 produces no tip.
                        if (frame.CAN_Data[3] == 1)
                            uIPage.ShowSuccessTip("恭喜您,参数设置成功，请重启保护板以使用新参数!", 1000, true);
                        break;
                    case 0x661:
                        // Parameter replies carry 0x59 in byte 0, the index in byte 1, and a
                        // little-endian 32-bit value in bytes 3-6.
                        if (frame.CAN_Data[0] == 0x59 && frame.CAN_Data[1] == 0x7C)
                        {
                            // For index 0x7C the value is also integer-divided by 100 into
                            // Design_Capacity, so 10050 becomes 100. A nonzero result stops step
                            // 12 of the send timer from asking again.
                            Program.bms_rev_basic_info.Design_Capacity = (frame.CAN_Data[3] | (frame.CAN_Data[4] << 8) | (frame.CAN_Data[5] << 16) | (frame.CAN_Data[6] << 24)) / 100;
                        }
                        if (frame.CAN_Data[0] == 0x59)
                        {
                            // Index 0x7C is stored here as well. The index comes straight from the
                            // frame, so a value past the end of BMS_Arg_Set_1 throws and the outer
                            // catch drops the frame.
                            Program.bms_rev_basic_info.BMS_Arg_Set_1[frame.CAN_Data[1]] = frame.CAN_Data[3] | (frame.CAN_Data[4] << 8) | (frame.CAN_Data[5] << 16) | (frame.CAN_Data[6] << 24);
                        }
                        break;
                    case 0x662:
                        // Start frame: bytes 1-4 hold a little-endian value, and the total is that
                        // value plus one, so 09 00 00 00 means 10. The text buffer and the failure
                        // flag are reset for the new transfer.
                        if (frame.CAN_Data[0] == 0x00)
                        {
                            Program.global_data.History_Run_Data_Total_Num = (frame.CAN_Data[4] << 24 | frame.CAN_Data[3] << 16 | frame.CAN_Data[2] << 8 | frame.CAN_Data[1]) + 1;
                            Program.global_data.History_Run_Data_Temp = null;
                            History_Run_Save_Failed = false;
                        }
                        else if (frame.CAN_Data[0] == 0x48 && frame.CAN_Data[1] == 0x52 && frame.CAN_Data[2] == 0x4F && frame.CAN_Data[3] == 0x52)
                        {
                            // End-marker frame (bytes 0x48 0x52 0x4F 0x52): reports success or
                            // failure from the flag and sets History_Data_Step back to 0. Text
                            // still in the buffer without a line break is left unwritten.
                            if (History_Run_Save_Failed)
                                uIPage.ShowErrorTip(Class.Language.SelectLanguage("CAN_失败提示"), 1000, true);
                            else
                                uIPage.ShowSuccessTip("恭喜您,历史运行数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看!", 1000, true);
                            Program.global_data.History_Data_Step = 0;
                        }
                        else
                        {
                            // Any other frame is a text chunk: bytes 1 to 6 become six ASCII
                            // characters. Byte 0 and byte 7 are not part of the text.
                            byte[] Chunk = new byte[6];
                            Chunk[0] = frame.CAN_Data[1];
                            Chunk[1] = frame.CAN_Data[2];
                            Chunk[2] = frame.CAN_Data[3];
                            Chunk[3] = frame.CAN_Data[4];
                            Chunk[4] = frame.CAN_Data[5];
                            Chunk[5] = frame.CAN_Data[6];
                            // After the start frame the buffer is null, and appending to null
                            // yields just the new chunk.
                            Program.global_data.History_Run_Data_Temp += System.Text.Encoding.ASCII.GetString(Chunk);
                            // A line is written only once the buffer holds a line break and more
                            // than 50 characters, and at most one line per chunk. A shorter record
                            // waits for later chunks before it is written.
                            if (Program.global_data.History_Run_Data_Temp.Contains("\r\n") && Program.global_data.History_Run_Data_Temp.Length > 50)
                            {
                                try
                                {
                                    FileStream fs = new FileStream(Program.global_data.History_Data_Run_FilePath, FileMode.Append, FileAccess.Write, FileShare.None);//创建写入文件
                                    // Only the text before the first "\r\n" is written. The text
                                    // after it, the start of the next record, stays in the buffer.
                                    int End = Program.global_data.History_Run_Data_Temp.IndexOf("\r\n");
                                    String Line = Program.global_data.History_Run_Data_Temp.Substring(0, End);
                                    Line += "\r\n";
                                    // The line is written with the system default encoding and
                                    // appended to the end of the file. FileShare.None makes the
                                    // open fail if the file is already open elsewhere; the line then
                                    // stays in the buffer and the end of the transfer reports failure.
                                    Byte[] Line_Bytes = System.Text.Encoding.Default.GetBytes(Line);
                                    fs.Seek(fs.Length, SeekOrigin.Begin);//设置文件流的位置
                                    fs.Write(Line_Bytes, 0, Line_Bytes.Length);
                                    fs.Flush();
                                    fs.Close();
                                    Program.global_data.History_Run_Data_Temp = Program.global_data.History_Run_Data_Temp.Substring(End + 2);
                                    // Advanced once for each line appended to the file.
                                    Program.global_data.History_Run_Data_Total_Now++;
                                }
                                catch
                                {
                                    History_Run_Save_Failed = true;

                                }
                            }
                        }
                        break;
                    // The same protocol as 0x662, but with its own buffer, failure flag, counters
                    // and file path, so alarm text never mixes with run text.
                    case 0x663:
                        if (frame.CAN_Data[0] == 0x00)
                        {
                            Program.global_data.History_Alarm_Data_Total_Num = (frame.CAN_Data[4] << 24 | frame.CAN_Data[3] << 16 | frame.CAN_Data[2] << 8 | frame.CAN_Data[1]) + 1;
                            Program.global_data.History_Alarm_Data_Temp = null;
                            History_Alarm_Save_Failed = false;
                        }
                        else if (frame.CAN_Data[0] == 0x48 && frame.CAN_Data[1] == 0x52 && frame.CAN_Data[2] == 0x4F && frame.CAN_Data[3] == 0x52)
                        {
                            if (History_Alarm_Save_Failed)
                                uIPage.ShowErrorTip(Class.Language.SelectLanguage("CAN_失败提示"), 1000, true);
                            else
                                uIPage.ShowSuccessTip("恭喜您,历史故障数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看!", 1000, true);
                            Program.global_data.History_Data_Step = 0;
                        }
                        else
                        {
                            byte[] Chunk = new byte[6];
                            Chunk[0] = frame.CAN_Data[1];
                            Chunk[1] = frame.CAN_Data[2];
                            Chunk[2] = frame.CAN_Data[3];
                            Chunk[3] = frame.CAN_Data[4];
                            Chunk[4] = frame.CAN_Data[5];
                            Chunk[5] = frame.CAN_Data[6];
                            Program.global_data.History_Alarm_Data_Temp += System.Text.Encoding.ASCII.GetString(Chunk);
                            if (Program.global_data.History_Alarm_Data_Temp.Contains("\r\n") && Program.global_data.History_Alarm_Data_Temp.Length > 50)
                            {
                                try
                                {
                                    FileStream fs = new FileStream(Program.global_data.History_Data_Alarm_FilePath, FileMode.Append, FileAccess.Write, FileShare.None);//创建写入文件
                                    int End = Program.global_data.History_Alarm_Data_Temp.IndexOf("\r\n");
                                    String Line = Program.global_data.History_Alarm_Data_Temp.Substring(0, End);
                                    Line += "\r\n";
                                    Byte[] Line_Bytes = System.Text.Encoding.Default.GetBytes(Line);
                                    fs.Seek(fs.Length, SeekOrigin.Begin);//设置文件流的位置
                                    fs.Write(Line_Bytes, 0, Line_Bytes.Length);
                                    fs.Flush();
                                    fs.Close();
                                    Program.global_data.History_Alarm_Data_Temp = Program.global_data.History_Alarm_Data_Temp.Substring(End + 2);
                                    Program.global_data.History_Alarm_Data_Total_Now++;
                                }
                                catch
                                {
                                    History_Alarm_Save_Failed = true;
                                }
                            }
                        }
                        break;
                    case 0x664:
                        if (frame.CAN_Data[2] == 1)
                            uIPage.ShowSuccessTip("恭喜您,电流斜率设置成功!", 1000, true);
                        else
                            uIPage.ShowErrorTip("很抱歉,电流斜率设置失败!", 1000, true);
                        break;
                    case 0x665:
                       
                            // Byte 2 says which slope is reported: 1 for charge, anything else for
                            // discharge. The value is little-endian in bytes 0-1.
                            if (frame.CAN_Data[2] == 1)
                            {
                                Program.bms_rev_basic_info.ChargeK = frame.CAN_Data[0] | (frame.CAN_Data[1] << 8);
                            }
                            else
                            {
                                Program.bms_rev_basic_info.DischargeK = frame.CAN_Data[0] | (frame.CAN_Data[1] << 8);
                            }
                        
                        break;
                    case 0x666:
                        //2021-03-16
                        if (frame.CAN_Data[0] == 0x4E && frame.CAN_Data[1] == 0x56)
                        {
                            // 137 is 0x89, the byte Set_Factory_Mode sends for "工厂模式"; any other
                            // value is shown as "非工厂模式".
                            if (frame.CAN_Data[2] == 137)
                                Program.bms_rev_basic_info.Manufacturer_Mode = "工厂模式";
                            else
                                Program.bms_rev_basic_info.Manufacturer_Mode = "非工厂模式";
                        }
                        break;
                    case 0x667:
                        //2021-03-16
                        if (frame.CAN_Data[0] == 0x4E && frame.CAN_Data[1] == 0x56)
                        {
                            if (frame.CAN_Data[2] == 1)
                                uIPage.ShowSuccessTip("恭喜您,工厂模式设置成功!", 1000, true);
                            else
                                uIPage.ShowErrorTip("很抱歉,工厂模式设置失败!", 1000, true);
                        }
                        break;
                    case 0x668://进入工厂模式才能读
                        if (frame.CAN_Data[0] == 0x4E && frame.CAN_Data[1] == 0x56)
                        {
                            // The cycle count is little-endian in bytes 2-3, after the 0x4E 0x56
                            // header: 0xB0 0x04 give 1200.
                            Program.bms_rev_basic_info.Cycle_Times = (UInt16)(frame.CAN_Data[3] << 8 | frame.CAN_Data[2]);
                        }
                        break;
                    case 0x669:
                        //2021-03-16
                        if (frame.CAN_Data[0] == 0x4E && frame.CAN_Data[1] == 0x56)
                        {
                            if (frame.CAN_Data[2] == 1)
                                uIPage.ShowSuccessTip("恭喜您,循环次数设置成功!", 1000, true);
                            else
                                uIPage.ShowErrorTip("很抱歉,循环次数设置失败!", 1000, true);
                        }
                        break;
                    case 0x66A:
                        // Byte 0 is the serial's total length and byte 1 the frame number, 1 to 6,
                        // whose five characters go to Pack_SN from (n-1)*5 onward. Any other frame
                        // number copies nothing.
                        byte index = frame.CAN_Data[0];
                        for (byte i = 0; i < 5; i++)
                        {
                            if (frame.CAN_Data[1] == 0x01)
                            {
                                Pack_SN[0 + i] = frame.CAN_Data[2 + i];
                            }
                            else if (frame.CAN_Data[1] == 0x02)
                            {
                                Pack_SN[i + 5] = frame.CAN_Data[2 + i];
                            }
                            else if (frame.CAN_Data[1] == 0x03)
                            {
                                Pack_SN[i + 10] = frame.CAN_Data[2 + i];
                            }
                            else if (frame.CAN_Data[1] == 0x04)
                            {
                                Pack_SN[i + 15] = frame.CAN_Data[2 + i];
                            }
                            else if (frame.CAN_Data[1] == 0x05)
                            {
                                Pack_SN[i + 20] = frame.CAN_Data[2 + i];
                            }
                            else if (frame.CAN_Data[1] == 0x06)
                            {
                                Pack_SN[i + 25] = frame.CAN_Data[2 + i];
                            }
                        }
                        // The text is decoded once the character at position length - 1 is
                        // nonzero, that is, once the frame holding the last character has been
                        // stored; with length 12 that is frame 3. A length byte of 0 indexes -1
                        // and throws, and the frame is dropped.
                        if (Pack_SN[index-1] != 0)
                        {
                            String Sn_Text = System.Text.Encoding.ASCII.GetString(Pack_SN);
                            String[] Sn_Parts;
                            // All 60 bytes are decoded, and the text before the first pair of zero
                            // bytes is kept, so a single zero byte inside the number stays in it.
                            Sn_Parts = Sn_Text.Split(new string[] {"\0\0"}, StringSplitOptions.RemoveEmptyEntries);
                            Program.bms_rev_basic_info.PACK_SN = Sn_Parts[0];
                        }
                        break;
                    case 0x66C:
                        // The year is stored as an offset from 2000, and the fields are shown
                        // without zero padding: hour, minute and second bytes 5, 9 and 3 read as
                        // 5:9:3.
                        Program.bms_rev_basic_info.RTC_Time = (frame.CAN_Data[1] + 2000).ToString()
                             + "-" + frame.CAN_Data[2].ToString()
                             + "-" + frame.CAN_Data[3].ToString() + " "
                             + frame.CAN_Data[4].ToString() + ":"
                             + frame.CAN_Data[5].ToString() + ":"
                             + frame.CAN_Data[6].ToString();
                        break;
                    case 0x6FF:
                        // Sets the update status flag and stores a big-endian frame count from
                        // bytes 0-1: 0x01 0x2C gives 300.
                        Program.global_data.Upper_Update_Status_CAN = 1;
                        Program.global_data.Upper_CAN_Recv_Frame_Nums = frame.CAN_Data[0] << 8 | frame.CAN_Data[1];
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
    }
}
