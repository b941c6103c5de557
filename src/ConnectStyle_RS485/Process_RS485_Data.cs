/*
 * Builds the command frames that drive a BMS over the RS485 serial port Program.RS485_comm, and
 * runs a background worker for longer one-shot jobs. Almost every frame is 13 bytes: CC DD 0D, a
 * command byte, six data bytes, a checksum that is the byte sum of the first ten bytes, then 0D
 * 0A. When Upper_Connect_Style is 3, many builders return that frame as an upper-case hex string
 * instead of writing it. Callers choose a job by setting Program.global_data.RS485_Data_Set_Item;
 * the worker started by Process_RS485_Data_Start_Thread runs it, pauses the shared _485isSend and
 * _485isAnaly flags around it, then puts the item back to Normal_Send_Mode. Jobs that need replies
 * read the port directly, check them with CheckAddNum, and store results in Program's shared state
 * or in files.
 */
using HZH_Controls;
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_CAN;
using BradaVex.Class;
using BradaVex.Forms;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static BradaVex.ConnectStyle_CAN.Process_CAN_Data;

namespace BradaVex.ConnectStyle_RS485
{
    /// <summary>
    /// Apart from the constructor, the only instance members are the start and abort methods, and
    /// both act on the static WorkerThread. Every instance therefore starts and stops the same
    /// single worker. All the frame builders are static and need no instance.
    /// </summary>
    public class Process_RS485_Data
    {
        /// <summary>
        /// Holds the single worker thread. It is null until Process_RS485_Data_Start_Thread runs
        /// and again after Process_RS485_Data_Abort_Thread. A worker that ends on its own leaves
        /// this field set, so Start will not replace it.
        /// </summary>
        public static Thread WorkerThread;
        private static bool ThreadRuning = true;
        public Process_RS485_Data()
        {
        }
        /// <summary>
        /// 打开端口
        /// </summary>
        public void Process_RS485_Data_Start_Thread()
        {
            // Only one worker runs at a time. Process_RS485_Data_Abort_Thread clears WorkerThread,
            // so a later call starts a new one.
            if (WorkerThread == null)
            {
                // The worker runs Process_Data. That method loops forever, so the thread never
                // ends on its own unless an exception leaves the loop.
                WorkerThread = new Thread(Process_Data);
                // A background thread does not keep the process alive, so closing the application
                // does not wait for the endless loop in Process_Data.
                WorkerThread.IsBackground = true;
                WorkerThread.Start();
            }
        }

        /// <summary>
        /// Appends one line per checked frame to an hourly log under record\RXD in the application
        /// folder. CheckAddNum calls it before any checksum test, so frames that fail the test are
        /// logged as well.
        /// </summary>
        public static void WriteLog(byte[] bytes)
        {
            // 确保path指向的目录存在
            string logPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + ".\\record\\RXD";
            // Creating the directory is outside the try below, so an I/O error here reaches the
            // caller (CheckAddNum and the jobs that call it) instead of being printed to the
            // console.
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            // The file name is the date and hour with no extension, so each clock hour gets its
            // own file. A frame logged at 14:05 and another at 14:59 go to the same file; one at
            // 15:00 starts a new one.
            logPath = logPath + "\\" + DateTime.Now.ToString("yyyy-MM-dd HH");

            // Only opening and writing the file are guarded. A failure is printed to the console
            // and otherwise ignored, so logging can never stop the checksum test that follows.
            try
            {
                // 打开文件进行追加写入
                using (StreamWriter writer = new StreamWriter(logPath, true))
                {
                      // 格式化日期和时间，拼接时间和数据，然后写入文件
                    string hexString = BitConverter.ToString(bytes);
                    // 去掉16进制字符串中的"-"
                    hexString = hexString.Replace("-", " ");
                    // Each line is the local time in the current culture's default format, a
                    // space, then the bytes as hex pairs. For example, { 0xAA, 0xBB, 0x0D } is
                    // written as "AA BB 0D".
                    writer.WriteLine($"{DateTime.Now} {hexString}");
                }

                // This console output happens once for every logged frame, so a long alarm or
                // history read prints one line per reply.
                Console.WriteLine("Data written to file successfully.");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error writing to file: {ex.Message}");
            }
        }

        /// <summary>
        /// 终止线程
        /// </summary>
        public void Process_RS485_Data_Abort_Thread()
        {
            // Calling this with no worker does nothing. With a worker, the field is always cleared
            // so that a later Start can create a fresh thread.
            if (WorkerThread != null)
            {
                if (WorkerThread.IsAlive)
                {
                    // Abort is only attempted while the thread is alive. Process_Data holds _lock
                    // inside a lock block, and the lock is released when that block unwinds.
                    WorkerThread.Abort();
                }
                // The field is cleared even if the old thread is still unwinding, so a new worker
                // and the dying one can briefly exist together.
                WorkerThread = null;
            }
        }
        /// <summary>
        /// Checks a reply frame whose length is in byte 2, as in the sent frames, where 0x0D means
        /// 13 bytes. The array must hold at least bytes[2] bytes, or the copy below throws
        /// IndexOutOfRangeException. The result depends on Program.global_data.isCheckCRC, not only
        /// on the bytes.
        /// </summary>
        public static bool CheckAddNum(byte[] bytes)
        {
             // Only the first bytes[2] bytes are logged, so leftover zeros in a larger receive
             // buffer do not reach the log.
             byte[] frame = new byte[bytes[2]];
            for (int i = 0; i < bytes[2]; i++)
            {
                frame[i] = bytes[i];
            }
            // The frame is logged before the mode switch, so it appears in the log whatever the
            // checksum result.
            WriteLog(frame);
            // status starts false, so any isCheckCRC value other than 0, 1 or 2 rejects every
            // frame.
            bool status = false;
            byte checkNum = 0x00;
            // Modes 0 and 2 accept every frame without looking at it. Only mode 1 verifies the
            // byte sum.
            switch (Program.global_data.isCheckCRC)
            {
                case 0:  //加仿真库知为0的情况临时加的  
                    status = true;
                    break;
                case 1:
                    // The sum covers every byte before the checksum. Byte addition wraps modulo
                    // 256. For the 13-byte reply AA BB 0D ..., bytes 0 to 9 are summed and
                    // compared with byte 10.
                    for (int i = 0; i < bytes[2] - 3; i++)
                    {
                        checkNum += bytes[i];
                    }
                    // The checksum sits three bytes from the end because 0D 0A follow it. For an
                    // 8-byte reply AA BB 08 54 01 C2 0D 0A, the sum 0xAA+0xBB+0x08+0x54+0x01 =
                    // 450, and 450 mod 256 = 194 = 0xC2, so the frame passes.
                    if (checkNum == bytes[bytes[2] - 3])
                    {
                        status = true;
                    }
                    else
                    {
                        status = false;
                    }
                    break;
                // Mode 2 behaves exactly like mode 0.
                case 2:   //加仿真库知为0的情况临时加的  
                     status = true;
                    break;
            }
            // Callers that get false return at once. They skip the rest of their work, including
            // the reset of shared fields they would otherwise do.
            return status;
        }

        /// <summary>
        /// The only lock taken on this object in this class is in Process_Data, which holds it for
        /// as long as the worker runs.
        /// </summary>
        private readonly static object _lock = new object();
        /// <summary>
        /// Worker loop for the serial port. It runs forever and holds _lock the whole time, so a
        /// second caller that also locked _lock would block for good. It serves the one-shot items
        /// one at a time, each as soon as it is set.
        /// </summary>
        private async static void Process_Data()
        {
            // Each job has its own try below, so this outer catch only sees exceptions thrown
            // outside a job, for example during the 200 ms sleep. When it fires, the worker ends
            // and WorkerThread stays non-null, so Start will not restart it.
            try
            {
                // The lock is held for the whole life of the loop, not once per job. Any other
                // code that locks _lock would wait until the worker ends.
                lock (_lock)
                {
                    // This method is async but contains no await, so the whole loop runs
                    // synchronously on WorkerThread. The async keyword does not move any work
                    // elsewhere.
                    while (true)
                    {
                        // The item is read several times without a copy. A caller that changes it
                        // while a job runs changes what the switch below sees only if the change
                        // lands before the switch.
                        if (Program.global_data.RS485_Data_Set_Item != RS485_Set_Item.Normal_Send_Mode)
                        {
                            // The page poller (CircularBuffer.Get485BmsData) pauses while a job
                            // runs; the reply to its last request still reaches the receive path
                            // during the 200 ms. Then the receive path pauses too, so the job's
                            // blocking reads get the replies to its own requests. The level-1
                            // alarm read gets its replies through the receive path, so there it
                            // pauses only before the level-2 read. Both resume after the job.
                            bool isSend = Program.global_data._485isSend;
                            Program.global_data._485isSend = false;
                            Thread.Sleep(200);
                            Program.global_data._485isAnaly = Program.global_data.RS485_Data_Set_Item == RS485_Set_Item.Read_FirstAlarm_Param;
                            try
                            {
                            // Item values with no case here still go through the pause, the sleep
                            // and the flag restore, and are then reset to Normal_Send_Mode without
                            // sending anything.
                            switch (Program.global_data.RS485_Data_Set_Item)
                            {
                                case RS485_Set_Item.Set_ChargeK:
                                    // The strings these builders return are ignored here. A
                                    // builder that returns its frame as hex sends it over the
                                    // serial port only when Upper_Connect_Style is not 3.
                                    Process_Set_ChargeK();
                                    break; ;
                                case RS485_Set_Item.Set_DischargeK:
                                    Process_Set_DisChargeK();                                    //放电电流标定
                                    break;

                                case RS485_Set_Item.Set_SOC:
                                    Process_Set_SOC();
                                    break;
                                case RS485_Set_Item.Set_Static_Current:
                                    Process_Set_Static_Current();
                                    break;

                                case RS485_Set_Item.Set_CycleTimes:                                 //设置循环次数
                                    Process_Set_CycleTimes();
                                    break;
                                case RS485_Set_Item.Set_Pack_SN:
                                    // Process_Set_Pack_SN is async void with no await, so it sends
                                    // all its frames before returning, and break follows only
                                    // after the last frame.
                                    Process_Set_Pack_SN();
                                    break;
                                case RS485_Set_Item.Set_BMS_SN:
                                    Process_Set_BMS_SN();
                                    break;
                                case RS485_Set_Item.Update_Firmware_Mode:
                                    // Firmware update blocks this worker until
                                    // Upper_Update_Step_RS485 reaches 7. No other item is served
                                    // during that time, and the update sets the item back to
                                    // Normal_Send_Mode itself.
                                    Process_Update_Firmware();
                                    break;
                                case RS485_Set_Item.Read_FirstAlarm_Param:
                                    Process_Read_FirstAlarm_Param();
                                    Program.global_data._485isAnaly = false;
                                    Process_Read_SecondAlarm_Param();
                                    Program.rs485_set_value.isStartShowData = true;
                                    break;
                                case RS485_Set_Item.Read_SecondAlarm_Param:
                                    Process_Read_SecondAlarm_Param();
                                    Program.rs485_set_value.isStartShowData = true;
                                    break;
                                case RS485_Set_Item.Set_FirstAlarm_Param:
                                    Process_Set_FirstAlarm_Param();
                                    break;
                                case RS485_Set_Item.Set_SecondAlarm_Param:
                                    Process_Set_SecondAlarm_Param();
                                    break;
                                case RS485_Set_Item.Set_Hardware_Funcation_version:
                                    Process_Set_Hardware_Funcation_version();
                                    break;
                                case RS485_Set_Item.Set_PCB_Batch:
                                    Process_Set_PCB_Batch();
                                    break;
                                case RS485_Set_Item.Corrent_Cell_Vol:
                                    // When Corrent_Cell_Offset_Num is 0xFF this sends one frame
                                    // per cell, so a job for many cells takes longer than a
                                    // single-cell correction.
                                    Process_Corrent_Cell_Vol();
                                    break;
                                case RS485_Set_Item.Read_History_Run_Data:
                                    // History downloads take one request per record with a 500 ms
                                    // wait each. 1,000 records keep the worker busy for at least
                                    // about eight and a half minutes.
                                    Process_Read_History_Run_Data();
                                    break;
                                case RS485_Set_Item.Read_History_Alarm_Data:
                                    Process_Read_History_Alarm_Data();
                                    break;
                                case RS485_Set_Item.Set_Factory_Mode:
                                    // The factory-mode byte is chosen by comparing
                                    // Set_Factory_Mode with localized text, so the setting must
                                    // hold the text for the current language.
                                    Process_Set_Factory_Mode();
                                    break;
                                case RS485_Set_Item.Set_Factory_Param:
                                    Process_Set_Factory_Param();
                                    break;
                                case RS485_Set_Item.Set_RTC_Time:
                                    Process_Set_RTC_Time();
                                    break;
                            }
                            }
                            catch (Exception ex)
                            {
                                // A failing job is logged and the worker goes on serving the next.
                                LogHelper.Error("485主线程", ex);
                            }
                            finally
                            {
                                // This runs even when a job throws, so the receive path and the
                                // page poller always resume with their flags as they were before
                                // the job started.
                                Program.global_data._485isAnaly = true;
                                Program.global_data._485isSend = isSend;
                            }
                            // The item is cleared only after the flags are restored. A caller that
                            // waits for Normal_Send_Mode therefore knows the job and the flag
                            // restore are both finished.
                            Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Normal_Send_Mode;
                        }
                        else
                        {
                            // The page poller (CircularBuffer.Get485BmsData with the
                            // Rs485Datalist lists) does the polling; this thread only serves the
                            // one-shot items.
                            Thread.Sleep(50);
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                // This catch is reached only when the loop itself fails, which ends the worker as
                // described above.
                LogHelper.Error("485主线程", ex);
            }
        }


        #region 发送 485 指令 获取 485 数据（当前）
        /// <summary>
        /// Sends a fixed 13-byte request, waits 300 ms and reads up to 22 bytes of reply into the
        /// same buffer. A message box appears only if the reply starts with AA BB.
        /// </summary>
        private static void Read4GIMEI()
        {
            // One buffer serves both the request and the reply, so the request bytes are cleared
            // before reading.
            byte[] cmd = new byte[255];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x76;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0xC6;
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                Program.RS485_comm.Write(cmd, 0, 13);
                // Only the first 200 of the 255 bytes are cleared. The read below fills at most
                // 22, so the rest is never looked at.
                for (int i = 0; i < 200; i++)
                {
                    cmd[i] = 0;
                }
                Thread.Sleep(300);
                // SerialPort.Read waits for at least one byte until ReadTimeout and throws
                // TimeoutException when nothing comes. The empty catch below swallows that, so a
                // missing reply shows nothing.
                if (Program.RS485_comm.Read(cmd, 0, 22) >= 0)
                {
                    // AA BB at the start marks a reply from the BMS, as in the other reply checks
                    // in this file.
                    if ((cmd[0] == 0xAA) && (cmd[1] == 0xBB))
                    {
                        MessageBox.Show("IMEI号接收成功");
                    }
                }

            }
            catch
            {
            }

        }

        //读取整组bms基础信息
        public static string Process_Basic()
        {
            // Same 13-byte layout as every short frame. Bytes 4 to 9 stay zero for this read, and
            // only the command byte 0x02 sets it apart.
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x02;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            // The checksum is the byte sum of indexes 0 to 9, wrapping at 256. Here
            // 0xCC+0xDD+0x0D+0x02 = 440, and 440 mod 256 = 184 = 0xB8.
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            // With connection style 3 nothing is written. The 13 bytes are returned as hex without
            // separators, here "CCDD0D02000000000000B80D0A", for the caller to send.
            if (Program.global_data.Upper_Connect_Style == 3)
            {

                // The buffer holds 200 bytes, so the first 13 are copied out to keep the hex
                // string to the real frame.
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    // When the port is not marked connected, nothing is sent and the method still
                    // returns "", so a caller cannot tell that nothing went out.
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
            }
            // On the serial path the reply is not read here. It arrives through the receive path
            // that handles polled data.
            return "";
        }

        /// <summary>
        /// Builds the read frame with command byte 0xB8. Its checksum is 0xCC+0xDD+0x0D+0xB8 = 622,
        /// and 622 mod 256 = 110 = 0x6E.
        /// </summary>
        public static string Process_B8()
        {
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0xB8;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            // Because bytes 4 to 9 are zero, the checksum of every parameterless read depends only
            // on its command byte.
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
            }
            return "";
        }


        /// <summary>
        /// Serial-only variant with no hex branch. It always writes when connected, even if
        /// Upper_Connect_Style is 3. The frame 53 7C is the same one ReadInitCapacity builds.
        /// </summary>
        private static void Process_Design_cap()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x53;
            // For this frame the checksum is 0xCC+0xDD+0x0D+0x53+0x7C = 645, and 645 mod 256 = 133
            // = 0x85.
            cmd[4] = 0x7C;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            // A write failure is logged and ignored, so callers get no signal that the request was
            // lost.
            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch (Exception ex)
            {
                LogHelper.Error("485 电压信息", ex);
            }
        }


        //读取电压信息
        public static string Process_Vol()
        {
            // Builds the read frame with command byte 0x10. Its checksum is 454 mod 256 = 198 =
            // 0xC6.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x10;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            // Unlike Process_Basic, both branches sit inside one try. Any exception, including one
            // in the hex branch, is logged and turned into "".
            try
            {
                if (Program.global_data.Upper_Connect_Style == 3)
                {

                    byte[] frame = new byte[13];
                    Array.Copy(cmd, 0, frame, 0, 13);
                    return BitConverter.ToString(frame).Replace("-", "");
                }
                else
                {
                    // On the serial path the reply is not read here; it comes back through the
                    // receive path.
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);

                    return "";

                }

            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
                return "";
            }
        }


        /// <summary>
        /// Serial-only read with command byte 0xB7 and checksum 621 mod 256 = 0x6D. It never
        /// returns hex, so it sends even when Upper_Connect_Style is 3.
        /// </summary>
        private static void Process_CheckIsCRC()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0xB7;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }

        /// <summary>
        /// Serial-only read with command byte 0x30 and checksum 486 mod 256 = 0xE6. Failures are
        /// logged with an empty tag.
        /// </summary>
        private static void Process_Temp()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x30;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }
        //读取整组状态信息
        private static void Process_Status()
        {
            // Serial-only read with command byte 0x04 and checksum 442 mod 256 = 0xBA.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x04;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }
        //读取整组报警信息

        private static void Process_Alarm()
        {
            // Serial-only read with command byte 0x03 and checksum 441 mod 256 = 0xB9.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x03;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {

                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }

        //读取硬件版本
        public static string Process_Hardware_Version()
        {
            // Read with command byte 0x60. As in Process_Vol, both branches are inside the try, so
            // every failure ends in "".
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x60;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                // This branch returns before the connection check, so style 3 gets its hex string
                // even when Upper_Connect_Status is false.
                if (Program.global_data.Upper_Connect_Style == 3)
                {
                    byte[] frame = new byte[13];
                    Array.Copy(cmd, 0, frame, 0, 13);
                    return BitConverter.ToString(frame).Replace("-", "");
                }
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
                return "";
            }
        }

        //读取项目名称
        public static void Process_ReadProjectName()
        {
            // Serial-only read with command byte 0x4E. It returns nothing and has no hex branch.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x4E;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }

        /// <summary>
        /// Serial-only read with command byte 0x67. It has no hex branch, unlike
        /// Process_Hardware_Version with 0x60.
        /// </summary>
        public static void Process_ReadHardVersion()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x67;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }

        //读取批次
        public static string Process_Batch_Version()
        {
            // Read with command byte 0x62. The frame is byte for byte the same as the one
            // Process_Get_PCB_Batch builds.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x62;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }

        //读取硬件功能版本
        public static string Process_Hardware_Funcation_Version()
        {
            // Read with command byte 0x64. Write errors are swallowed without logging.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x64;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }

        //读取SwChild版本号
        private static void Process_SwChildVersion_Version()
        {
            // Serial-only read with command byte 0x65. Failures are logged.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x65;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }

        //读取BMS SN
        public static string Process_Get_BMS_SN()
        {
            // Read with command byte 0x56. The matching write, Process_Set_BMS_SN, uses 0x55.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x56;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }

        //设置BMS SN
        public static string Process_Set_BMS_SN()
        {
            // The serial write is not inside a try, so a port exception reaches the caller. When
            // the worker runs this job, the job catch in Process_Data logs it.
            byte[] cmd = new byte[200];
            // BitConverter follows the machine's byte order, little-endian on x86 and x64. Bytes 4
            // to 7 of the frame therefore carry the value lowest byte first.
            byte[] sn_bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_BMS_SN);

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x55;
            // Only four bytes are taken, so the frame holds at most a 32-bit value. Bytes 8 and 9
            // stay zero.
            cmd[4] = sn_bytes[0];
            cmd[5] = sn_bytes[1];
            cmd[6] = sn_bytes[2];
            cmd[7] = sn_bytes[3];
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }
        }

        //设置Pack SN  每帧5个字节
        public static async void Process_Set_Pack_SN()
        {
            // Splits Set_PACK_SN into 5-byte chunks and sends each chunk as its own 13-byte frame
            // with command 0x88, one after another with no delay. Any exception, including a null
            // string, is logged and stops the remaining frames.
            try
            {
                int Frame_Num = 0;
                byte[] cmd = new byte[200];
                byte[] text_bytes = new byte[100];
                byte[] padded = new byte[100];
                // Encoding.Default is the system code page on .NET Framework, so the bytes sent
                // depend on the machine's settings for any non-ASCII character.
                text_bytes = System.Text.Encoding.Default.GetBytes(Program.rs485_set_value.Set_PACK_SN);
                for (int i = 0; i < 100; i++)
                {
                    // The copy is bounded by character count, not encoded byte count. padded holds
                    // 100 bytes, so at most 20 frames.
                    if (i < Program.rs485_set_value.Set_PACK_SN.Length)
                        padded[i] = text_bytes[i];
                    else
                        padded[i] = 0;
                }
                int length = 0;
                // When the length is a multiple of 5, one is added so that an extra all-zero frame
                // follows. A 10-character SN becomes length 11 and is sent as 3 frames, the last
                // holding only zeros; an empty SN sends one zero frame.
                if (Program.rs485_set_value.Set_PACK_SN.Length % 5 == 0)
                    length = Program.rs485_set_value.Set_PACK_SN.Length + 1;
                else
                    length = Program.rs485_set_value.Set_PACK_SN.Length;

                // The frame count is the length rounded up to whole frames of 5. For 12
                // characters, (12 + 4) / 5 = 3 frames, covering padded bytes 0 to 14, with bytes
                // 12 to 14 zero.
                for (Frame_Num = 0; Frame_Num < (length + 4) / 5; Frame_Num++)
                {
                    cmd[0] = 0xCC;
                    cmd[1] = 0xDD;
                    cmd[2] = 0x0D;
                    cmd[3] = 0x88;
                    // Byte 4 carries the zero-based frame index, so the receiver can put the
                    // chunks in order.
                    cmd[4] = (byte)Frame_Num;
                    // Frame n carries padded bytes 5n to 5n+4. Frame 2, for example, carries bytes
                    // 10 to 14.
                    cmd[5] = padded[5 * Frame_Num];
                    cmd[6] = padded[5 * Frame_Num + 1];
                    cmd[7] = padded[5 * Frame_Num + 2];
                    cmd[8] = padded[5 * Frame_Num + 3];
                    cmd[9] = padded[5 * Frame_Num + 4];
                    cmd[10] = 0x00;
                    // The checksum is recomputed for each frame because the index and data bytes
                    // change.
                    for (int i = 0; i < 10; i++)
                    {
                        cmd[10] += cmd[i];
                    }
                    cmd[11] = 0x0D;
                    cmd[12] = 0x0A;
                    // With style 3 each frame is published straight away through NOVA_Mqtt rather
                    // than returned, since one call produces several frames.
                    if (Program.global_data.Upper_Connect_Style == 3)
                    {
                        NOVA_Mqtt.SendMqttData(BitConverter.ToString(cmd, 0, 13).Replace("-", ""));
                    }
                    else
                    {
                        // cmd is reused across frames, but every byte up to 12 is rewritten each
                        // time, so nothing carries over from the previous frame.
                        if (Program.global_data.Upper_Connect_Status)
                            Program.RS485_comm.Write(cmd, 0, 13);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }

        //设置条码  每帧5个字节
        public static async void Process_Set_BarCode()
        {
            // Same chunking as Process_Set_Pack_SN, applied to Set_BarCode with command byte 0x7F:
            // 5 bytes per frame, an extra zero frame when the length is a multiple of 5, and MQTT
            // publishing for style 3.
            try
            {
                int Frame_Num = 0;
                byte[] cmd = new byte[200];
                byte[] text_bytes = new byte[100];
                byte[] padded = new byte[100];
                // The copy below is bounded by the string's character count, and padded holds 100
                // bytes, so a length of 100 or more throws on the padded index and is logged after
                // the first 20 frames.
                text_bytes = System.Text.Encoding.Default.GetBytes(Program.rs485_set_value.Set_BarCode);
                for (int i = 0; i < 100; i++)
                {
                    if (i < Program.rs485_set_value.Set_BarCode.Length)
                        padded[i] = text_bytes[i];
                    else
                        padded[i] = 0;
                }
                int length = 0;
                if (Program.rs485_set_value.Set_BarCode.Length % 5 == 0)
                    length = Program.rs485_set_value.Set_BarCode.Length + 1;
                else
                    length = Program.rs485_set_value.Set_BarCode.Length;

                // A 7-character bar code gives (7 + 4) / 5 = 2 frames. The second carries
                // characters 5 and 6, then three zero bytes.
                for (Frame_Num = 0; Frame_Num < (length + 4) / 5; Frame_Num++)
                {
                    cmd[0] = 0xCC;
                    cmd[1] = 0xDD;
                    cmd[2] = 0x0D;
                    // Command byte 0x7F sets the bar code. Process_Read_BarCode reads it back with
                    // 0x7E.
                    cmd[3] = 0x7F;
                    cmd[4] = (byte)Frame_Num;
                    cmd[5] = padded[5 * Frame_Num];
                    cmd[6] = padded[5 * Frame_Num + 1];
                    cmd[7] = padded[5 * Frame_Num + 2];
                    cmd[8] = padded[5 * Frame_Num + 3];
                    cmd[9] = padded[5 * Frame_Num + 4];
                    cmd[10] = 0x00;
                    for (int i = 0; i < 10; i++)
                    {
                        cmd[10] += cmd[i];
                    }
                    cmd[11] = 0x0D;
                    cmd[12] = 0x0A;
                    if (Program.global_data.Upper_Connect_Style == 3)
                    {
                        NOVA_Mqtt.SendMqttData(BitConverter.ToString(cmd, 0, 13).Replace("-", ""));
                    }
                    else
                    {
                        if (Program.global_data.Upper_Connect_Status)
                            Program.RS485_comm.Write(cmd, 0, 13);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }

        //设置APN  每帧5个字节
        public static async void Process_Set_APN()
        {
            // Same chunking as the other text setters, applied to Set_APN with command byte 0x34.
            // Process_Read_APN reads it back with 0x33.
            try
            {
                int Frame_Num = 0;
                byte[] cmd = new byte[200];
                byte[] text_bytes = new byte[100];
                byte[] padded = new byte[100];
                // A null Set_APN throws here, and the catch below logs it, so no frame is sent.
                text_bytes = System.Text.Encoding.Default.GetBytes(Program.rs485_set_value.Set_APN);
                for (int i = 0; i < 100; i++)
                {
                    if (i < Program.rs485_set_value.Set_APN.Length)
                        padded[i] = text_bytes[i];
                    else
                        padded[i] = 0;
                }
                int length = 0;
                if (Program.rs485_set_value.Set_APN.Length % 5 == 0)
                    length = Program.rs485_set_value.Set_APN.Length + 1;
                else
                    length = Program.rs485_set_value.Set_APN.Length;

                // A 5-character APN is sent as 2 frames, because the length is bumped to 6. The
                // second frame holds only zeros.
                for (Frame_Num = 0; Frame_Num < (length + 4) / 5; Frame_Num++)
                {
                    cmd[0] = 0xCC;
                    cmd[1] = 0xDD;
                    cmd[2] = 0x0D;
                    cmd[3] = 0x34;
                    cmd[4] = (byte)Frame_Num;
                    cmd[5] = padded[5 * Frame_Num];
                    cmd[6] = padded[5 * Frame_Num + 1];
                    cmd[7] = padded[5 * Frame_Num + 2];
                    cmd[8] = padded[5 * Frame_Num + 3];
                    cmd[9] = padded[5 * Frame_Num + 4];
                    cmd[10] = 0x00;
                    for (int i = 0; i < 10; i++)
                    {
                        cmd[10] += cmd[i];
                    }
                    cmd[11] = 0x0D;
                    cmd[12] = 0x0A;
                    if (Program.global_data.Upper_Connect_Style == 3)
                    {
                        NOVA_Mqtt.SendMqttData(BitConverter.ToString(cmd, 0, 13).Replace("-", ""));
                    }
                    else
                    {
                        if (Program.global_data.Upper_Connect_Status)
                            Program.RS485_comm.Write(cmd, 0, 13);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("", ex);
            }
        }

        /// <summary>
        /// Shows a Pack SN passed as the sender object in the detail form's text box. If called off
        /// the UI thread, it re-invokes itself on that thread with the same arguments.
        /// </summary>
        private static void Update_txt_PackSN(object sender, EventArgs e)
        {
            // The text box is left alone while isInputPackSN is true, and nothing happens when the
            // detail form does not exist.
            if (Datail_Info.Datail_Info_Obj != null && !Datail_Info.Datail_Info_Obj.isInputPackSN)
            {
                // Invoke runs synchronously on the UI thread, so this call waits until the text is
                // set.
                if (Datail_Info.Datail_Info_Obj.txt_PackSN.InvokeRequired)
                    Datail_Info.Datail_Info_Obj?.txt_PackSN.Invoke(new EventHandler(Update_txt_PackSN), new object[] { sender, e });
                else
                    Datail_Info.Datail_Info_Obj.txt_PackSN.Text = sender as string;
            }
        }

        /// <summary>
        /// Same pattern as Update_txt_PackSN for the bar-code box, guarded by isInputBarCode.
        /// </summary>
        private static void Update_txt_BarCode(object sender, EventArgs e)
        {
            if (Datail_Info.Datail_Info_Obj != null && !Datail_Info.Datail_Info_Obj.isInputBarCode)
            {
                if (Datail_Info.Datail_Info_Obj.txt_BarCode.InvokeRequired)
                    Datail_Info.Datail_Info_Obj?.txt_BarCode.Invoke(new EventHandler(Update_txt_BarCode), new object[] { sender, e });
                else
                    Datail_Info.Datail_Info_Obj.txt_BarCode.Text = sender as string;
            }
        }

        /// <summary>
        /// Sets any UITextBox from any thread. Off the UI thread it calls itself through Invoke,
        /// which blocks until the UI thread has run it.
        /// </summary>
        public static void UpdateTxtLable(Sunny.UI.UITextBox txt, string value)
        {
            // On the second pass InvokeRequired is false, so the recursion stops after exactly one
            // hop.
            if (txt.InvokeRequired)
            {
                txt.Invoke(new Action<Sunny.UI.UITextBox, string>(UpdateTxtLable), new object[] { txt, value });
            }
            else
            {
                txt.Text = value;
            }
        }

        //读取4G信息
        public static string Process_Read_4G_Info(byte code)
        {
            // Builds a 13-byte frame with command byte 0x05. The caller's code goes in byte 4 and
            // a fixed 0x52 in byte 5, so the checksum depends on code.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x05;
            // For code 0, the checksum is 0xCC+0xDD+0x0D+0x05+0x52 = 525, and 525 mod 256 = 13 =
            // 0x0D.
            cmd[4] = code;
            cmd[5] = 0x52;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        //读取串数
        public static string GetCell()
        {
            // Reads parameter 0x78 with the read command 0x53. The frame is the same as
            // ReadCellNumber's, but failures are logged here instead of shown as a tip.
            byte[] cmd = new byte[13];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // Command 0x53 with a parameter id in byte 4 is the read form; 0x54 with the same id
            // is the matching write, as in SetCell below.
            cmd[3] = 0x53;
            cmd[4] = 0x78;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        //设置串数 TxtCellNum 为将要设置的串数
        public static string SetCell(string TxtCellNum, byte[] Code)
        {
            // Writes parameter 0x78 with the write command 0x54. The count goes in byte 5, and
            // three caller bytes follow in bytes 6 to 8.
            byte[] cmd = new byte[13];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = 0x78;
            // Convert.ToByte throws FormatException for non-numeric text and OverflowException
            // above 255. That happens before the try, so the exception reaches the caller.
            cmd[5] = Convert.ToByte(TxtCellNum);
            // Code must hold at least three bytes, or indexing throws, also outside the try.
            cmd[6] = Code[0];
            cmd[7] = Code[1];
            cmd[8] = Code[2];
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        //读取Pack SN
        public static string Process_Read_Pack_SN()
        {
            // Read with command byte 0x87. The setter Process_Set_Pack_SN uses 0x88.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x87;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        //读取条码
        public static string Process_Read_BarCode()
        {
            // Read with command byte 0x7E, paired with the bar-code setter's 0x7F.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x7E;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        //读取APN
        public static string Process_Read_APN()
        {
            // Read with command byte 0x33, paired with the APN setter's 0x34.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x33;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        /// <summary>
        /// Builds exactly the same 0x87 frame as Process_Read_Pack_SN.
        /// </summary>
        public static string Process_Check_Read_Pack_SN()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x87;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        /// <summary>
        /// Builds exactly the same 0x7E frame as Process_Read_BarCode; its argument does not change
        /// the bytes sent.
        /// </summary>
        public static string Process_Check_Read_BarCode(string inputBarCode)
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x7E;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        /// <summary>
        /// Builds exactly the same 0x33 frame as Process_Read_APN; its argument does not change the
        /// bytes sent.
        /// </summary>
        public static string Process_Check_Read_APN(string inputAPN)
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x33;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }

        /// <summary>
        /// Read with command byte 0xB6. A failed write is swallowed without logging.
        /// </summary>
        public static string Process_Read_B6()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0xB6;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception)
                {
                }
                return "";
            }
        }

        //读取充电标定
        public static string Process_Read_ChargeK()
        {
            // Read with command byte 0x69. Byte 4 = 0x01 selects the value that
            // Process_Set_ChargeK writes with selector 0x01.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x69;
            // The selector here is in byte 4. Process_Read_DisChargeK instead puts 0x01 in byte 6
            // and leaves byte 4 zero.
            cmd[4] = 0x01;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception)
                {
                }
                return "";
            }
        }

        #endregion 发送 485 指令 获取 485 数据（当前）

        /// <summary>
        /// Serial-only read with command byte 0x75. The buffer is 27 bytes, but only the first 13
        /// are sent.
        /// </summary>
        public static void Process_Read_ICCID()
        {
            // The frame ignores Upper_Connect_Style, so it is written even in style 3 whenever
            // Upper_Connect_Status is true.
            byte[] cmd = new byte[27];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x75;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch
            {
            }

        }



        /// <summary>
        /// Reads parameter 0x78 like GetCell. The difference is that a failed write shows an error
        /// tip on the shared CAN page instead of being logged.
        /// </summary>
        public static string ReadCellNumber()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x53;
            cmd[4] = 0x78;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                    // uIPage belongs to Process_CAN_Data. If it is null, this tip itself throws
                    // from inside the catch.
                    Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，电池串数读取错误!");
                }
                return "";
            }
        }


        /// <summary>
        /// Writes parameter 0x78 from row 7, column 1 of the detail form's grid. The value is sent
        /// as four bytes, lowest first.
        /// </summary>
        public static string SetCellNumber()
        {
            // With no detail form the null-conditional gives null, the comparison is true, and the
            // method returns "" without sending.
            if (Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[7].Cells[1].Value == null)
            {
                return "";
            }

            byte[] count_bytes = new byte[10];
            byte[] cmd = new byte[200];
            // HZH_Controls' ToInt converts the cell value, and BitConverter yields its four bytes
            // in machine order. On x86, a count of 16 becomes 10 00 00 00 in bytes 5 to 8.
            count_bytes = BitConverter.GetBytes((HZH_Controls.Ext.ToInt(Datail_Info.Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[7].Cells[1].Value)));
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = 0x78;
            cmd[5] = count_bytes[0];
            cmd[6] = count_bytes[1];
            cmd[7] = count_bytes[2];
            cmd[8] = count_bytes[3];
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }

        // 获取字典Dictionary<int, string>中对应的key
        public static List<TKey> GetKeysByValue<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TValue value)
        {
            // Linear scan that returns every key whose value Equals the one given, in the
            // dictionary's enumeration order. It returns an empty list when none match, and throws
            // if a stored value is null.
            return dictionary.Where(kvp => kvp.Value.Equals(value)).Select(kvp => kvp.Key).ToList();
        }
        // 获取字典Dictionary<int, string>中对应的value
        public static string GetValueByKey<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key)
        {
            // The indexer throws KeyNotFoundException for a missing key; it never returns null or
            // "".
            return dictionary[key].ToString();
        }


        /// <summary>
        /// Writes parameter 0x81 with command 0x54. The code sent is the dictionary key whose text
        /// matches row 6 of the grid.
        /// </summary>
        public static string SetBatteryModel()
        {
            // Returns "" without sending when the form is missing, the cell is null or the cell is
            // empty.
            if (Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[6].Cells[1].Value == null || Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[6].Cells[1].Value.ToString().Length == 0)
            {
                return "";
            }
            var cell_text =Datail_Info.Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[6].Cells[1].Value.ToString();
            // When no entry in dicBatteryModel has this text, the list is empty and key[0] below
            // throws ArgumentOutOfRangeException. That is outside any try, so the caller receives
            // it.
            var key = GetKeysByValue(Datail_Info.Datail_Info_Obj.dicBatteryModel, cell_text);
           
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = 0x81;
            // Only one byte is sent, so key values above 255 are truncated by the cast.
            cmd[5] = (byte)key[0];
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }

        //读取电池型号
        public static string ReadBatteryModel()
        {
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x53;
            cmd[4] = 0x81;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }
        //设置协议
        public static string SetProtocol()
        {
            // Writes parameter 0x96. The key is looked up in controllerProtocolType from the text
            // in row 8 of the grid.
            if (Datail_Info.Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[8].Cells[1].Value == null || Datail_Info.Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[8].Cells[1].Value.ToString().Length == 0)
            {
                return "";
            }
            var cell_text = Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[8].Cells[1].Value.ToString();
            // If several keys share the text, the first one in enumeration order is sent.
            var key = GetKeysByValue(Datail_Info.Datail_Info_Obj?.controllerProtocolType, cell_text);

            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = 0x96;
            // An empty match list makes key[0] throw here, outside the try.
            cmd[5] = (byte)key[0];
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }
        //设置协议
        public static string SetProtocol97()
        {
            // Writes parameter 0x97. The key is looked up in controllerProtocol from the text in
            // row 9 of the grid.
            if (Datail_Info.Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[9].Cells[1].Value == null || Datail_Info.Datail_Info_Obj.DataGridView_Basic_Data_Corrent.Rows[9].Cells[1].Value.ToString().Length == 0)
            {
                return "";
            }
            var cell_text = Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[9].Cells[1].Value.ToString();
            // A null dictionary, for example when the detail form is gone, makes GetKeysByValue
            // throw here.
            var key = GetKeysByValue(Datail_Info.Datail_Info_Obj?.controllerProtocol, cell_text);

            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = 0x97;
            cmd[5] = (byte)key[0];
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }

        //设置EN开关
        public static string SetSwitchMode(byte value)
        {
            // Writes parameter 0x9C with the caller's byte in byte 5. ReadSwitchModel reads it
            // back with 0x53 0x9C.
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = 0x9C;
            // value goes out unchanged, with no range check; its meaning is defined by the BMS.
            cmd[5] = value;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }

        //读取协议
        public static string ReadProtocol()
        {
            // Reads parameter 0x96, the value SetProtocol writes.
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x53;
            cmd[4] = 0x96;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    // Bytes already waiting in the input buffer are dropped just before writing.
                    // Whatever reads the port next then sees only data received after this
                    // request.
                    if (Program.global_data.Upper_Connect_Status)
                    { Program.RS485_comm.DiscardInBuffer(); Program.RS485_comm.Write(cmd, 0, 13); }

                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }
        //读取协议
        public static string ReadProtocol97()
        {
            // Reads parameter 0x97 and discards pending input first, like ReadProtocol.
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x53;
            // The only byte that differs from ReadProtocol's frame is 0x97 here, so the checksum
            // is one higher.
            cmd[4] = 0x97;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                    { Program.RS485_comm.DiscardInBuffer(); Program.RS485_comm.Write(cmd, 0, 13); }

                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }

        //读取 EN开关 模式
        public static string ReadSwitchModel()
        {
            // Reads parameter 0x9C, the value SetSwitchMode writes, after discarding pending
            // input.
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x53;
            // For this frame the checksum is 0xCC+0xDD+0x0D+0x53+0x9C = 677, and 677 mod 256 = 165
            // = 0xA5.
            cmd[4] = 0x9C;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                    { Program.RS485_comm.DiscardInBuffer(); Program.RS485_comm.Write(cmd, 0, 13); }

                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }

        }




        /// <summary>
        /// Writes parameter 0x7C from row 5 of the grid. The text is scaled by
        /// Program.bms_rev_basic_info.precision and sent as a 32-bit integer, lowest byte first.
        /// </summary>
        public static string SetInitCapacity()
        {
            // Returns "" without sending when the form is missing or the cell is null or empty.
            if (Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[5].Cells[1].Value == null || Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[5].Cells[1].Value.ToString().Length == 0)
            {
                return "";
            }

            byte[] cmd = new byte[200];
            string capacity_text = Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[5].Cells[1].Value.ToString();
            //4.5AH
            if (capacity_text.Contains("AH"))   //字符串包含Ah
            {
                capacity_text = capacity_text.Replace("AH", "");
            }
            // The cast truncates toward zero. With a precision of 1000, "4.5AH" gives 4500 and
            // "4.5009" gives 4500 as well.
            int BMS_Design_Capacity = (int)(Convert.ToDouble(capacity_text) * Program.bms_rev_basic_info.precision);

            // Negative results are dropped with no message.
            if (BMS_Design_Capacity < 0)
            {
                return "";
            }
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = 0x7C;
            // Each byte is masked and shifted, which gives little-endian order on any machine. For
            // 4500 = 0x1194, bytes 5 to 8 are 94 11 00 00.
            cmd[5] = (byte)(BMS_Design_Capacity & 0x000000ff);
            cmd[6] = (byte)((BMS_Design_Capacity & 0x0000ff00) >> 8);
            cmd[7] = (byte)((BMS_Design_Capacity & 0x00ff0000) >> 16);
            cmd[8] = (byte)((BMS_Design_Capacity & 0xff000000) >> 24);
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }


        /// <summary>
        /// Generic write of a 32-bit parameter. Id goes in byte 4, and the integer comes from the
        /// given grid row.
        /// </summary>
        public static string SetPar(byte Id, int indexRow)
        {
            // indexRow must be a valid row of DataGridView_Basic_Data_Corrent, or the Rows indexer
            // throws before any check.
            if (Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[indexRow].Cells[1].Value == null || Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[indexRow].Cells[1].Value.ToString().Length == 0)
            {
                return "";
            }
            byte[] cmd = new byte[200];
            string cell_text = Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[indexRow].Cells[1].Value.ToString();
            // Convert.ToInt32 throws FormatException for text such as "3.5" or "12V"; nothing here
            // catches it.
            int Par_Value = Convert.ToInt32(cell_text);
            // Negative values return "" without sending, so this path cannot write values below
            // zero.
            if (Par_Value < 0)
            {
                return "";
            }
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            // The id selects which parameter the BMS stores. The same id with command 0x53 reads
            // it back, as ReadPar does.
            cmd[4] = Id;
            // Little-endian split by masks: 3650 = 0x0E42 goes out as 42 0E 00 00 in bytes 5 to 8.
            cmd[5] = (byte)(Par_Value & 0x000000ff);
            cmd[6] = (byte)((Par_Value & 0x0000ff00) >> 8);
            cmd[7] = (byte)((Par_Value & 0x00ff0000) >> 16);
            cmd[8] = (byte)((Par_Value & 0xff000000) >> 24);
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch (Exception ex)
                {
                    LogHelper.Error("", ex);
                }
                return "";
            }
        }


        /// <summary>
        /// Sends a 16-byte SN from grid row 6 as four 0x88 frames of 4 bytes each, 300 ms apart,
        /// over the serial port only.
        /// </summary>
        public static void Process_Set_Pack_SN_LCD()
        {
            byte[] cmd = new byte[200];

            // A null cell value makes ToString throw, and nothing in this method catches
            // exceptions.
            string pack_sn = Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent.Rows[6].Cells[1].Value.ToString();
            // The text must give at least 16 ASCII bytes, or the indexing below throws. Bytes
            // after the 16th are not sent.
            byte[] pack_sn_bytes = System.Text.Encoding.ASCII.GetBytes(pack_sn);
            // Frame j carries bytes 4j to 4j+3. Frame 3, for example, carries bytes 12 to 15.
            for (int j = 0; j < 4; j++)
            {
                cmd[0] = 0xCC;
                cmd[1] = 0xDD;
                cmd[2] = 0x0D;
                cmd[3] = 0x88;
                // The index in byte 4 is the same frame index the 5-byte Process_Set_Pack_SN uses,
                // but here only bytes 5 to 8 hold data and byte 9 is zero.
                cmd[4] = (byte)j;
                cmd[5] = pack_sn_bytes[j * 4 + 0];
                cmd[6] = pack_sn_bytes[j * 4 + 1];
                cmd[7] = pack_sn_bytes[j * 4 + 2];
                cmd[8] = pack_sn_bytes[j * 4 + 3];
                cmd[9] = 0x00;
                cmd[10] = 0x00;
                for (int i = 0; i < 10; i++)
                {
                    cmd[10] += cmd[i];
                }
                cmd[11] = 0x0D;
                cmd[12] = 0x0A;
                // No try here, so a write failure propagates to the caller.
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                // The 300 ms pause comes after every frame, the last one included, so one call
                // takes about 1.2 s.
                Thread.Sleep(300);
            }
        }




        //设置BMS当前时间
        public static string Process_Set_RTC_Time()
        {

            //  20230517131107 年-月-日-时-分-秒
            string time = DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss");

            // The frame is built inside a try. If parsing fails, cmd keeps whatever was set before
            // the failure, and the code below still sends or returns it.
            byte[] cmd = new byte[200];
            // Splitting on ":" gives six fields in the order year, month, day, hour, minute,
            // second. Repeating the separator in the array changes nothing.
            string[] fields = time.Split(new string[] { ":", ":", ":", ":", ":" }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // The year is sent as an offset from 2000 in one byte, so a year 2000+n goes out
                // as n.
                int years = Int32.Parse(fields[0]) - 2000;
                byte year = (byte)(years); /* RTC芯片传入的值：自2000年起几年。如2021年，就传21，也就是0x15 */
                byte month = Convert.ToByte(fields[1]);      /* 1 ~ 12月 */
                byte day = Convert.ToByte(fields[2]);       /* 1~ 31日 */
                byte hour = Convert.ToByte(fields[3]);      /*0~ 24时 */
                byte Minute = Convert.ToByte(fields[4]);     /*0~60分 */
                byte second = Convert.ToByte(fields[5]);    /* 0～60秒*/

                cmd[0] = 0xCC;
                cmd[1] = 0xDD;
                cmd[2] = 0x0D;
                cmd[3] = 0x52;
                // Bytes 4 to 9 carry year offset, month, day, hour, minute and second, each as one
                // plain binary byte.
                cmd[4] = year;
                cmd[5] = month;
                cmd[6] = day;
                cmd[7] = hour;
                cmd[8] = Minute;
                cmd[9] = second;
                cmd[10] = 0x00;
                for (int i = 0; i < 10; i++)
                {
                    cmd[10] += cmd[i];
                }
                cmd[11] = 0x0D;
                cmd[12] = 0x0A;
            }
            catch
            {

            }


            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }



        // 读取BMS当前时间

        public static string Process_Read_RTC_Time()
        {
            // Read with command byte 0x4F. The setter Process_Set_RTC_Time uses 0x52.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // The checksum is 0xCC+0xDD+0x0D+0x4F = 517, and 517 mod 256 = 5 = 0x05.
            cmd[3] = 0x4F;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }

        //读取放电标定
        public static string Process_Read_DisChargeK()
        {
            // Read with command byte 0x69, like the other current-factor reads, but its selector
            // 0x01 is in byte 6 rather than byte 4.
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[2] = 0x0D;
            cmd[3] = 0x69;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            // Process_Set_DisChargeK writes with selector 0x00 in byte 6, while this read puts
            // 0x01 in byte 6.
            cmd[6] = 0x01;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    // The discard runs before the connection check, so it also runs when
                    // Upper_Connect_Status is false. If the port is closed it throws into the
                    // empty catch.
                    Program.RS485_comm.DiscardInBuffer();
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }

        }
        //读取小电流标定
        public static string Process_Read_SmallChargeK()
        {
            // Read with command byte 0x69 and selector 0x02 in byte 4, the selector
            // Process_Set_SmallChargeK writes.
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x69;
            // Process_Read_ChargeK uses 0x01 in this byte and this method uses 0x02.
            cmd[4] = 0x02;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    // As in Process_Read_DisChargeK, pending input is discarded even when
                    // Upper_Connect_Status is false.
                    Program.RS485_comm.DiscardInBuffer();
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch 
                {
                }
                return "";
            }

        }

        ///设置充电标定
        public static string Process_Set_ChargeK()
        {
            // Writes a current factor with command 0x68. The value goes in bytes 4 and 5, and a
            // selector in byte 6 tells which factor.
            byte[] value_bytes = new byte[4];

          
            // The new array replaces the one allocated above. BitConverter returns as many bytes
            // as Set_ChargeK's type has, and only the first two are used.
            value_bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_ChargeK);

            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x68;
            // On a little-endian machine with an integer value of 1000 (0x03E8), bytes 4 and 5 are
            // E8 03. Higher bytes are not sent.
            cmd[4] = value_bytes[0];
            cmd[5] = value_bytes[1];
            cmd[6] = 0x01;            //0x01 大电流标定
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }
        /// <summary>
        /// Same 0x68 frame as Process_Set_ChargeK, with Set_DischargeK in bytes 4 and 5 and
        /// selector 0x00 in byte 6.
        /// </summary>
        public static string Process_Set_DisChargeK()
        {

            byte[] value_bytes = new byte[4];
            // Only the first two bytes of the result are sent, so values needing more than 16 bits
            // lose their high part.
            value_bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_DischargeK);
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x68;
            cmd[4] = value_bytes[0];
            cmd[5] = value_bytes[1];
            cmd[6] = 0x00;            //0x00 放电电流标定
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }

        //下面是小电流标定
        public static string Process_Set_SmallChargeK()
        {

            // Same 0x68 frame with Set_SmallCurK and selector 0x02, the selector
            // Process_Read_SmallChargeK reads.
            byte[] value_bytes = new byte[4];
            // The first two bytes BitConverter produces go into bytes 4 and 5.
            value_bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_SmallCurK);
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x68;
            cmd[4] = value_bytes[0];
            cmd[5] = value_bytes[1];
            cmd[6] = 0x02;            //0x02 小电流标定
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }



        //SOC设置
        public static string Process_Set_SOC()
        {
            // Writes the SOC with command 0x51 as a single byte in byte 4.
            byte[] cmd = new byte[200];

            byte[] value_bytes = new byte[3];
            // Only the lowest byte is kept on a little-endian machine. 80 goes out as 0x50, but
            // 300 (0x012C) would go out as 0x2C.
            value_bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_SOC);
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x51;
            // The remaining data bytes are zero, so the checksum is 0xCC+0xDD+0x0D+0x51 plus the
            // SOC byte, modulo 256.
            cmd[4] = value_bytes[0];
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                   // The tip is shown only when Write throws. Being disconnected sends nothing and
                   // shows no tip.
                   Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，SOC校准失败!");
                }
                return "";
            }
        }


        /// <summary>
        /// Sends a raw 4-byte frame with no CC DD header, length byte, checksum or 0D 0A trailer.
        /// </summary>
        public static string  Process_ReSet()
        {
            // This is the only builder here whose frame is not 13 bytes long or built in the CC DD
            // layout; the bytes are fixed.
            byte[] cmd = new byte[4];
            cmd[0] = 0x4E;
            cmd[1] = 0x4F;
            cmd[2] = 0x56;
            cmd[3] = 0x41;
            try
            {
                      // The hex string is built from the 4 bytes, so it is 8 characters long, not
                      // 26.
                      if (Program.global_data.Upper_Connect_Style == 3)
                {
                    byte[] frame = new byte[cmd.Length];
                    Array.Copy(cmd, 0, frame, 0, cmd.Length);
                    return BitConverter.ToString(frame).Replace("-", "");
                }
                    // The style-3 check returns first, so this write only happens for other
                    // styles.
                    if (Program.global_data.Upper_Connect_Status)
                {
                    // Pending input is discarded just before writing, so later reads start from
                    // data received after this frame.
                    Program.RS485_comm.DiscardInBuffer();
                    Program.RS485_comm.Write(cmd, 0, cmd.Length);
                }
            }
            catch
            {
            }
            return "";
        }
        //MQTT  5秒唤醒功能
        public static string MqttProcess_5SWarkUp()
        {
            //5秒唤醒时间
            byte[] cmd = new byte[200];
            // Command 0x70 with 0x04 in byte 4. Process_CloseBms uses the same command with 0x03.
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x70;
            cmd[4] = 0x04;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            try
            {
                // The frame is only produced for style 3. With any other style nothing is sent and
                // "" is returned.
                if (Program.global_data.Upper_Connect_Style == 3)
                {
                    byte[] frame = new byte[13];
                    Array.Copy(cmd, 0, frame, 0, 13);
                    return BitConverter.ToString(frame).Replace("-", "");
                }
            }
            catch
            {
            }
            // An empty result here means the style was not 3, not that sending failed.
            return "";
        }


        //静态电流标定
        public static string Process_Set_Static_Current()
        {
            // Sends command 0x50 with a fixed payload in bytes 4 to 7. The frame never changes, so
            // its checksum is constant.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // Bytes 4 to 7 stay fixed, and bytes 8 and 9 stay zero, as the inline notes say.
            cmd[3] = 0x50;
            cmd[4] = 0x62;
            cmd[5] = 0x62;
            cmd[6] = 0x89;
            cmd[7] = 0x89;
            cmd[8] = 0x00;      //无意义
            cmd[9] = 0x00;    //正负组别 0 左侧 1 右侧 右侧用不上 
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                    // As with SOC, the tip appears only when Write throws, not when the port is
                    // marked disconnected.
                    Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，静态电流标定失败!");
                }
                return "";
            }

        }

        // 设置循环次数
        public static string Process_Set_CycleTimes()
        {
            // Writes the cycle count with command 0x72 as two bytes, lowest first on a
            // little-endian machine.
            byte[] value_bytes = new byte[2];
            // The new array replaces the one allocated above. 500 (0x01F4) is sent as F4 01 in
            // bytes 4 and 5.
            value_bytes = BitConverter.GetBytes(Program.rs485_set_value.Set_CycleTimes);

            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x72;
            // Only two bytes are sent, so counts above 65535 lose their high part.
            cmd[4] = value_bytes[0];
            cmd[5] = value_bytes[1];
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                    Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，循环次数设置失败!");
                }
                return "";
            }

        }

        /// <summary>
        /// Computes a reflected CRC-16 over the first byteLength bytes with polynomial 0xA001 and
        /// start value 0xFFFF, the CRC-16/MODBUS algorithm. For the ASCII bytes of "123456789" the
        /// value is 0x4B37, returned as { 0x4B, 0x37 }.
        /// </summary>
        public static byte[] CRC16(byte[] byteData, int byteLength)
        {
            byte[] newByte = new byte[2];
            // byteLength must not exceed byteData.Length, or indexing throws. With byteLength 0
            // the result is FF FF.
            ushort curvalue = 0xffff;
            for (int i = 0; i < byteLength; i++)
            {
                // Each byte is folded into the low 8 bits of the register, then shifted out one
                // bit at a time, eight times.
                curvalue ^= Convert.ToUInt16(byteData[i]);
                for (int j = 0; j < 8; ++j)
                {
                    // When the bit shifted out is 1, the register is XORed with 0xA001 after the
                    // shift; when it is 0, it is only shifted.
                    if ((curvalue & 0x01) == 1)
                    {
                        curvalue >>= 1;
                        curvalue ^= 0xA001;
                    }
                    else
                    {
                        curvalue >>= 1;
                    }
                }
            }
            // The high byte goes first. The firmware blocks below put it before the low byte.
            newByte[0] = (byte)((curvalue & 0xff00) >> 8);//高位
            newByte[1] = (byte)(curvalue & 0x00ff);//低位
            return newByte;
        }


        public static bool isDatail_Info_Update = false;
        /// <summary>
        /// Bytes of the firmware file still to send. It is set from RS485_Updata_Firmware_Length at
        /// the start of an update and lowered by each block's size.
        /// </summary>
        public static long leftLength = 0;
        /// <summary>
        /// Size of the last block read from the file, at most 1024. It is kept static so it
        /// survives between loop passes.
        /// </summary>
        public static int ReadLength = 0;
        /// <summary>
        /// Local step of the update state machine: 0 waits for 0x43, 1 waits for 0x06, 2 waits for
        /// 0x43 again, and 254 sends blocks on each 0x06.
        /// </summary>
        public static int Update_Step = 0;

        /// <summary>
        /// Runs a block transfer of the firmware file. It answers a 0x43 with a 133-byte header
        /// block carrying the file path, waits for 0x06 and a second 0x43, then sends 1029-byte
        /// data blocks each time a 0x06 arrives. After the data it sends two 0x04 bytes and an
        /// empty header block, and finishes by setting Upper_Update_Step_RS485 to 7.
        /// </summary>
        public static void Process_Update_Firmware()
        {
            // Each block carries two CRC bytes from CRC16, high byte first.
            byte[] crc = new byte[2];
            byte[] fileByte = new byte[1024];
            // Counts the 0x04 bytes sent after the last data block. Two are sent before the
            // closing header block.
            int eotCount = 0;
            Update_Step = 0;
            // leftLength decides when the data phase ends, so it must match the bytes readable
            // from fsRead after fileStart.
            leftLength = Program.global_data.RS485_Updata_Firmware_Length;
            // Upper_Update_Step_RS485 drives both this loop and the progress display. Only the
            // final branch sets it to 7, so the loop runs until the whole exchange completes.
            while (Program.global_data.Upper_Update_Step_RS485 < 7)
            {
                // The reply buffer is new on each pass, so a pass with no input sees readData[0]
                // as zero and matches no case.
                byte[] readData = new byte[100];
                // The loop reads whatever has arrived without waiting, so it passes quickly while
                // the BMS is silent. Only the first received byte is examined.
                int readLength = Program.RS485_comm.BytesToRead;
                byte[] sendData = new byte[1024 + 5];
                // More than 100 bytes waiting would not fit this 100-byte buffer, and Read throws
                // on such a count.
                Program.RS485_comm.Read(readData, 0, readLength);
                // The cases run in the order 0, 1, 2, then 254 repeatedly. Each case moves on only
                // when readData[0] has its expected value.
                switch (Update_Step)
                {
                    case 0:
                        //检测是否是C字符，如果是C字符的话，说明可以进行升级
                        if (readData[0] == 0x43)
                        {
                            // Step 1 is set before the header block is sent, so the 0x06 that
                            // answers it is handled by case 1 on a later pass.
                            Update_Step = 1;
                            Program.global_data.Upper_Update_Step_RS485 = 1;
                            //发送文件名
                            sendData[0] = 0x01;
                            // The header block starts 01 00 FF: block number 0 and its complement
                            // 255.
                            sendData[1] = 0x00;
                            sendData[2] = 0xff;
                            byte[] fileNameBytes;
                            // ASCII turns any non-ASCII character in the path into '?'. The name
                            // field runs from index 3 to 130, so the path fits when it has at most
                            // 127 bytes.
                            fileNameBytes = System.Text.Encoding.ASCII.GetBytes(Program.global_data.RS485_Updata_Firmware_FilePath);
                            // The remaining bytes of the name field are already zero, because
                            // sendData is freshly allocated on every pass.
                            for (int j = 0; j < fileNameBytes.Length; j++)
                            {
                                sendData[3 + j] = fileNameBytes[j];
                            }
                            // Index 130 is forced to zero, which ends the name field before the
                            // CRC.
                            sendData[130] = 0x00;
                            // The CRC covers the three header bytes and the 128-byte field (131
                            // bytes). The CRC lands at 131 and 132, so the block is 133 bytes.
                            crc = Process_RS485_Data.CRC16(sendData, 131);
                            sendData[131] = crc[0];
                            sendData[132] = crc[1];
                            // After the header block the counter moves on by one, so with a start
                            // of 0 the first data block is numbered 1.
                            Program.global_data.FrameNumber += 1;

                            // The 50 ms pause comes before the discard, so any bytes received
                            // during the pause are dropped along with older ones.
                            Thread.Sleep(50);

                            if (Program.global_data.Upper_Connect_Status)
                            {
                                Program.RS485_comm.DiscardInBuffer();
                                Program.RS485_comm.Write(sendData, 0, 133);
                            }
                        }
                        break;
                    //  正在进行文件名的发送
                    case 1:
                        // The header block counts as accepted only when 0x06 arrives. Any other
                        // first byte keeps the loop in step 1.
                        if (readData[0] == 0x06)
                        {
                            Update_Step = 2;
                            Program.global_data.Upper_Update_Step_RS485 = 2;
                        }
                        break;
                    case 2:
                        // The BMS sends 0x43 again before the data phase, and only then does the
                        // first data block go out.
                        if (readData[0] == 0x43)
                        {
                            // From here on, step 254 sends one block for each 0x06 received.
                            Update_Step = 254;
                            Program.global_data.Upper_Update_Step_RS485 = 3;
                            // Seeking to fileStart each time lets the position come from shared
                            // state rather than from the stream's own position.
                            Firmware_Update_RS485.fsRead.Position = Program.global_data.fileStart;
                            sendData[0] = 0x02;
                            // The block number and its complement always add up to 255. For
                            // example, block 1 is sent as 01 FE. Past 255 the number wraps, so
                            // block 256 goes out as 00 FF.
                            sendData[1] = (byte)Program.global_data.FrameNumber;
                            sendData[2] = (byte)(255 - Program.global_data.FrameNumber);
                            // Up to 1024 bytes are read. The last block may be shorter, and the
                            // CRC position below moves with the length.
                            ReadLength = Firmware_Update_RS485.fsRead.Read(fileByte, 0, 1024);
                            for (int j = 0; j < ReadLength; j++)
                            {
                                sendData[3 + j] = fileByte[j];
                            }
                            // The CRC covers the header plus the payload actually read. For a full
                            // block that is 1027 bytes, with the CRC at 1027 and 1028.
                            crc = Process_RS485_Data.CRC16(sendData, ReadLength + 3);
                            sendData[3 + ReadLength] = crc[0];
                            sendData[4 + ReadLength] = crc[1];
                            // Moving the counter, file position and remaining length together
                            // keeps them in step for the next 0x06.
                            Program.global_data.FrameNumber += 1;
                            Program.global_data.fileStart += ReadLength;
                            leftLength -= ReadLength;
                            Thread.Sleep(50);

                            if (Program.global_data.Upper_Connect_Status)
                            {
                                Program.RS485_comm.DiscardInBuffer();
                                Program.RS485_comm.Write(sendData, 0, 1029);
                            }
                        }
                        break;
                    case 254:
                        // Every 0x06 in this step either sends the next data block, sends a 0x04,
                        // or finishes the transfer; other bytes are ignored.
                        if (readData[0] == 0x06)
                        {
                            // Upper_Connect_Rev_Data is reset each time a valid reply arrives, as
                            // the reply handlers elsewhere in this file do.
                            Program.global_data.Upper_Connect_Rev_Data = 0;
                            // While leftLength is not zero another data block goes out. The
                            // closing steps start only after the final block's 0x06.
                            if (leftLength != 0)
                            {
                                Program.global_data.Upper_Update_Step_RS485 = 4;
                                // Same block building as case 2. The only addition is the progress
                                // percentage below.
                                Firmware_Update_RS485.fsRead.Position = Program.global_data.fileStart;
                                sendData[0] = 0x02;
                                sendData[1] = (byte)Program.global_data.FrameNumber;
                                sendData[2] = (byte)(255 - Program.global_data.FrameNumber);
                                ReadLength = Firmware_Update_RS485.fsRead.Read(fileByte, 0, 1024);
                                for (int j = 0; j < ReadLength; j++)
                                {
                                    sendData[3 + j] = fileByte[j];
                                }
                                crc = Process_RS485_Data.CRC16(sendData, ReadLength + 3);
                                sendData[3 + ReadLength] = crc[0];
                                sendData[4 + ReadLength] = crc[1];
                                Program.global_data.FrameNumber += 1;
                                Program.global_data.fileStart += ReadLength;
                                // Progress is the share of the file's bytes sent so far, so the
                                // last block shows 100%.
                                Program.global_data.Upper_Update_Rate_RS485 = (int)(Program.global_data.fileStart * 100L / Program.global_data.RS485_Updata_Firmware_Length);
                                // For a 10240-byte file, the second block leaves fileStart at
                                // 2048, shown as 2048 × 100 / 10240 = 20 %.
                                leftLength -= ReadLength;
                                Thread.Sleep(50);

                                if (Program.global_data.Upper_Connect_Status)
                                {
                                    Program.RS485_comm.DiscardInBuffer();
                                    Program.RS485_comm.Write(sendData, 0, 1029);
                                }
                            }
                            else if (eotCount < 2)
                            {
                                // Step 5 marks the 0x04 phase. Each 0x04 is sent only after its
                                // own 0x06, so the BMS must answer twice before the closing block.
                                Program.global_data.Upper_Update_Step_RS485 = 5;
                                Thread.Sleep(50);
                                // Only one byte of sendData is written here.
                                sendData[0] = 0x04;

                                if (Program.global_data.Upper_Connect_Status)
                                {
                                    Program.RS485_comm.DiscardInBuffer();
                                    Program.RS485_comm.Write(sendData, 0, 1);
                                }

                                // After the second 0x04 the counter reaches 2, and the next 0x06
                                // goes to the closing branch.
                                eotCount++;
                            }
                            else
                            {
                                // The closing block is a header block with block number 0 and an
                                // all-zero field, which ends the transfer.
                                Program.global_data.Upper_Update_Step_RS485 = 6;
                                sendData[0] = 0x01;
                                sendData[1] = 0x00;
                                sendData[2] = 0xff;
                                // Every name-field byte is cleared explicitly and the CRC is
                                // computed over the same 131 bytes as the first header block.
                                for (int j = 3; j < 131; j++)
                                {
                                    sendData[j] = 0x00;
                                }
                                // Unlike the other sends in this method, this write is not
                                // preceded by a discard.
                                crc = Process_RS485_Data.CRC16(sendData, 131);
                                sendData[131] = crc[0];
                                sendData[132] = crc[1];
                                Thread.Sleep(50);
                                if (Program.global_data.Upper_Connect_Status)
                                {
                                    Program.RS485_comm.Write(sendData, 0, 133);
                                }
                                // Clearing the counters and file position lets the next update
                                // start from scratch with a new file.
                                Update_Step = 0;
                                Program.global_data.fileStart = 0;
                                leftLength = 0;
                                ReadLength = 0;
                                Program.global_data.FrameNumber = 0;
                                Update_Step = 0;
                                // The update returns the item to Normal_Send_Mode itself;
                                // Process_Data then sets it again after the job returns.
                                Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Normal_Send_Mode;
                                // The 2 s pause keeps the progress step at 6 before step 7 ends
                                // the loop and returns control to the worker.
                                Thread.Sleep(2000);
                                Program.global_data.Upper_Update_Step_RS485 = 7;
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Parameter ids in the first alarm block, rebuilt on each call to
        /// Process_Read_FirstAlarm_Param.
        /// </summary>
        private static List<int> list_Process_Read_FirstAlarm_Param;
        /// <summary>
        /// Ids whose values Process_Read_SecondAlarm_Param corrects by TempOffset when decoding.
        /// </summary>
        private static List<int> list_Process_Read_SecondAlarm_Param;
        //把一级报警参数放到集合方法里面
        public static void List_FirstAlarm()
        {
            // A new list replaces the old one on every call, so the 14 ids never pile up as
            // duplicates.
            list_Process_Read_FirstAlarm_Param = new List<int>();
            list_Process_Read_FirstAlarm_Param.Add(0x1A);
            list_Process_Read_FirstAlarm_Param.Add(0x1C);
            list_Process_Read_FirstAlarm_Param.Add(0x1D);
            list_Process_Read_FirstAlarm_Param.Add(0x1F);
            list_Process_Read_FirstAlarm_Param.Add(0x20);
            list_Process_Read_FirstAlarm_Param.Add(0x22);
            list_Process_Read_FirstAlarm_Param.Add(0x23);
            list_Process_Read_FirstAlarm_Param.Add(0x25);
            list_Process_Read_FirstAlarm_Param.Add(0x26);
            list_Process_Read_FirstAlarm_Param.Add(0x28);
            list_Process_Read_FirstAlarm_Param.Add(0x29);
            list_Process_Read_FirstAlarm_Param.Add(0x2B);
            list_Process_Read_FirstAlarm_Param.Add(0x2C);
            list_Process_Read_FirstAlarm_Param.Add(0x2E);
        }
        public static void List_SecondAlarm()
        {
            // Fourteen ids from 0x51 to 0x65, all inside the 60 to 102 range the second block
            // reads.
            list_Process_Read_SecondAlarm_Param = new List<int>();
            list_Process_Read_SecondAlarm_Param.Add(0x51);
            list_Process_Read_SecondAlarm_Param.Add(0x53);
            list_Process_Read_SecondAlarm_Param.Add(0x54);
            list_Process_Read_SecondAlarm_Param.Add(0x56);
            list_Process_Read_SecondAlarm_Param.Add(0x57);
            list_Process_Read_SecondAlarm_Param.Add(0x59);
            list_Process_Read_SecondAlarm_Param.Add(0x5A);
            list_Process_Read_SecondAlarm_Param.Add(0x5C);
            list_Process_Read_SecondAlarm_Param.Add(0x5D);
            list_Process_Read_SecondAlarm_Param.Add(0x5F);
            list_Process_Read_SecondAlarm_Param.Add(0x60);
            list_Process_Read_SecondAlarm_Param.Add(0x62);
            list_Process_Read_SecondAlarm_Param.Add(0x63);
            list_Process_Read_SecondAlarm_Param.Add(0x65);
        }
        /// <summary>
        /// Sends read requests for parameter ids 1 to 46 and does not read any reply itself. The
        /// replies are handled by the receive path, which Process_Data leaves running for this
        /// item.
        /// </summary>
        public static void Process_Read_FirstAlarm_Param()
        {
            // The list is rebuilt first, so it is ready before the second block's read follows in
            // the same job.
            List_FirstAlarm();
            int index = 0;
            byte[] cmd = new byte[13];
            // 46 requests with a 100 ms pause each take about 4.6 s, and with 200 ms at 4800 baud
            // about 9.2 s.
            for (int i = 1; i <= 46; i++)
            {
                Console.WriteLine($"一级保护 {index++}");
                // processNumber is bumped once per request.
                // Protection_Parameter.protection_Parameter must not be null here, because this
                // method does not check it.
                Protection_Parameter.protection_Parameter.processNumber++;
                cmd[0] = 0xCC;
                cmd[1] = 0xDD;
                cmd[2] = 0x0D;
                cmd[3] = 0x53;
                // The loop counter is the parameter id, so byte 4 and the checksum change with
                // each request.
                cmd[4] = (byte)i;
                cmd[5] = 0x00;
                cmd[6] = 0x00;
                cmd[7] = 0x00;
                cmd[8] = 0x00;
                cmd[9] = 0x00;
                cmd[10] = 0x00;
                for (int j = 0; j < 10; j++)
                {
                    cmd[10] += cmd[j];
                }
                cmd[11] = 0x0D;
                cmd[12] = 0x0A;
                try
                {
                    // Unlike the second block, no discard happens here, because replies to earlier
                    // requests are still being consumed by the receive path.
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                    //波特率为4800 时间延迟长
                    if (Program.RS485_comm.BaudRate == 4800)
                    {
                        Thread.Sleep(200);
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                }
                catch
                {
                    // The tip appears for each failing request, so a broken port can show it up to
                    // 46 times in one call.
                    Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，读取一级报警参数失败!");
                }
            }
        }


        /// <summary>
        /// Reads parameter ids 60 to 102 one by one, each with a blocking read of its reply.
        /// Decoded values are stored in Program.bms_rev_basic_info.BMS_Arg_Set_1 at the id's index.
        /// </summary>
        public static void Process_Read_SecondAlarm_Param()
        {
            // The list of temperature ids must be current before the loop decodes any reply.
            List_SecondAlarm();
            int index = 0;
            byte[] cmd = new byte[13];
            // There are 43 ids; at 100 ms each the block takes at least about 4.3 s.
            for (int i = 60; i <= 102; i++)
            {
                // The Alarm page reads this block too, with or without the Protection page.
                if (Protection_Parameter.protection_Parameter != null) Protection_Parameter.protection_Parameter.processNumber++;
                Console.WriteLine($"二级保护 {index++}");
                cmd[0] = 0xCC;
                cmd[1] = 0xDD;
                cmd[2] = 0x0D;
                cmd[3] = 0x53;
                cmd[4] = (byte)i;
                cmd[5] = 0x00;
                cmd[6] = 0x00;
                cmd[7] = 0x00;
                cmd[8] = 0x00;
                cmd[9] = 0x00;
                cmd[10] = 0x00;
                for (int j = 0; j < 10; j++)
                {
                    cmd[10] += cmd[j];
                }
                cmd[11] = 0x0D;
                cmd[12] = 0x0A;
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                    {
                        // Old input is dropped before each request, so the read below starts with
                        // the reply to this id.
                        Program.RS485_comm.DiscardInBuffer();
                        Program.RS485_comm.Write(cmd, 0, 13);
                    }
                    //波特率为4800 时间延迟长
                    if (Program.RS485_comm.BaudRate == 4800)
                    {
                        Thread.Sleep(200);
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                    // The buffer is cleared so that a short read cannot leave bytes of the request
                    // in the reply positions.
                    for (int k = 0; k < 13; k++)
                    {
                        cmd[k] = 0;
                    }
                    // SerialPort.Read may return fewer bytes than asked for. Only a full 13-byte
                    // read is decoded, and shorter ones skip this id.
                    if (Program.RS485_comm.Read(cmd, 0, 13) >= 13)
                    {
                        // A checksum failure ends the whole block at once. Later ids are not read,
                        // and isStartShowData is not set at the end.
                        if (CheckAddNum(cmd) == false)
                        {
                            return;
                        }
                        // The reply counter is reset only after the checksum has passed.
                        Program.global_data.Upper_Connect_Rev_Data = 0;
                        // A reply must start with AA BB, echo 0x53 and end with 0D 0A. The value
                        // is the 16-bit little-endian pair in bytes 5 and 6. For bytes 5A 0E it is
                        // 14 × 256 + 90 = 3674; for a listed temperature id, TempOffset is
                        // subtracted first.
                        if (cmd[0] == 0xAA && cmd[1] == 0xBB && cmd[11] == 0x0D && cmd[12] == 0x0A && cmd[3] == 0x53)
                        {
                            //读取回来的参数是开启和关闭继电器的温度  / 读取回来的参数是补偿之前比实际大30  ，所以在绘制的时候要减去30
                            //继电器温度按照以前的算法
                            if (list_Process_Read_SecondAlarm_Param.Contains(cmd[4])) //INT32 在正负之间转的时候 需要INT32
                            {
                                //手动温度控制 因为发送的数据会增加补偿温度
                                Program.bms_rev_basic_info.BMS_Arg_Set_1[cmd[4]] = (cmd[6] * 256 + cmd[5]) - Program.global_data.TempOffset;
                            }
                            else
                            {
                                // Ids not in the list are stored as the raw 16-bit value. The
                                // index is the id from the reply, not the loop counter.
                                Program.bms_rev_basic_info.BMS_Arg_Set_1[cmd[4]] = (cmd[6] * 256 + cmd[5]);
                            }
                        }
                    }
                }
                catch
                {

                }
            }
            // The display flag is set only when the loop runs to the end without a checksum
            // failure.
            Program.rs485_set_value.isStartShowData = true;
        }

        /// <summary>
        /// Writes one parameter with command 0x54. The id comes from
        /// Set_First_Or_Second_Alarm_Param_Command, and the value from BMS_Arg_Set_1 at that id. No
        /// reply is read.
        /// </summary>
        private static void Process_Set_FirstAlarm_Param()
        {
            byte[] value_bytes = new byte[10];
            // The stored value is truncated to int, then sent as four bytes in machine order. On
            // x86, 100 becomes 64 00 00 00.
            value_bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command;   //这个是地址位

            // Bytes 5 to 8 hold the whole 32-bit value, so negative values go out in two's
            // complement.
            cmd[5] = value_bytes[0];
            cmd[6] = value_bytes[1];
            cmd[7] = value_bytes[2];
            cmd[8] = value_bytes[3];

            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                // Old input is discarded before the write, so the receive path does not pick up
                // stale replies.
                if (Program.global_data.Upper_Connect_Status)
                {
                    Program.RS485_comm.DiscardInBuffer();
                    Program.RS485_comm.Write(cmd, 0, 13);
                }

            }
            catch
            {
            }
            // The command id is cleared after every attempt, whether the write succeeded or not.
            Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command = 0;
        }
        /// <summary>
        /// Same write as Process_Set_FirstAlarm_Param, but it then reads an 8-byte acknowledgement
        /// and shows whether the BMS accepted the value.
        /// </summary>
        private static void Process_Set_SecondAlarm_Param()
        {
            byte[] value_bytes = new byte[4];
            // The value is truncated to int before conversion, so fractional parts in
            // BMS_Arg_Set_1 are lost.
            value_bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);

            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command;   //这个是地址位

            cmd[5] = value_bytes[0];
            cmd[6] = value_bytes[1];
            cmd[7] = value_bytes[2];
            cmd[8] = value_bytes[3];

            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                {
                    Program.RS485_comm.DiscardInBuffer();  //返回值18 17 字节长度不对 固定成8字节长度
                    Program.RS485_comm.Write(cmd, 0, 13);
                }
                // The reply is read after a fixed 200 ms. A slower BMS leaves less than 8 bytes,
                // and the result is then shown to nobody.
                Thread.Sleep(200);
                // All 200 bytes are cleared, although at most 13 are read.
                for (int i = 0; i < 200; i++)
                {
                    cmd[i] = 0;
                }
                // The acknowledgement is 8 bytes: AA BB 08 54, a status byte, a checksum, 0D 0A.
                // Reads of 8 to 13 bytes go on to the checks.
                if (Program.RS485_comm.Read(cmd, 0, 13) >= 8)
                {
                    // CheckAddNum uses byte 2, here 8, as the length. For AA BB 08 54 01 C2 0D 0A
                    // it sums five bytes to 0xC2 and matches. A mismatch returns without clearing
                    // the command id.
                    if (CheckAddNum(cmd) == false)
                    {
                        return;
                    }
                    // The counter is reset only after a reply has passed its checksum.
                    Program.global_data.Upper_Connect_Rev_Data = 0;
                    if (cmd[0] == 0xAA && cmd[1] == 0xBB)
                    {
                        // 0D 0A at bytes 6 and 7 confirms the 8-byte layout, and 0x54 confirms it
                        // answers a write.
                        if (cmd[6] == 0x0D && cmd[7] == 0x0A && cmd[3] == 0x54)
                        {
                            // Status byte 1 means the BMS accepted the value; any other value is
                            // reported as a failure.
                            if (cmd[4] == 1)
                            {
                                Process_CAN_Data.uIPage.ShowSuccessDialog("成功提示", "恭喜您,参数设置成功！", UIStyle.Green, false);
                            }
                            else
                            {
                                Process_CAN_Data.uIPage.ShowSuccessDialog("失败提示", "很抱歉，参数设置失败！", UIStyle.Green, false);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            // The command id is cleared after the dialog, or after a missing reply.
            Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command = 0;
        }

        /// <summary>
        /// Same write and acknowledgement handling as Process_Set_SecondAlarm_Param, for the
        /// parameter id in Set_First_Or_Second_Alarm_Param_Command.
        /// </summary>
        public static void Process_Set_Factory_Param()
        {
            byte[] value_bytes = new byte[10];
            // The value array from BitConverter replaces the 10-byte one above; only its first
            // four bytes are sent.
            value_bytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x54;
            cmd[4] = (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command;   //这个是地址位

            cmd[5] = value_bytes[0];
            cmd[6] = value_bytes[1];
            cmd[7] = value_bytes[2];
            cmd[8] = value_bytes[3];

            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                {
                    Program.RS485_comm.DiscardInBuffer();
                    Program.RS485_comm.Write(cmd, 0, 13);
                }
                // The same 200 ms wait and 8-byte acknowledgement apply as for the second alarm
                // write.
                Thread.Sleep(200);
                for (int i = 0; i < 200; i++)
                {
                    cmd[i] = 0;
                }
                if (Program.RS485_comm.Read(cmd, 0, 13) >= 8)
                {
                    if (CheckAddNum(cmd) == false)
                    {
                        return;
                    }
                    Program.global_data.Upper_Connect_Rev_Data = 0;
                    if (cmd[0] == 0xAA && cmd[1] == 0xBB)
                    {
                        if (cmd[6] == 0x0D && cmd[7] == 0x0A && cmd[3] == 0x54)
                        {
                            if (cmd[4] == 1)
                            {
                                Process_CAN_Data.uIPage.ShowSuccessDialog("成功提示", "恭喜您,参数设置成功！", UIStyle.Green, false);
                            }
                            else
                            {
                                Process_CAN_Data.uIPage.ShowSuccessDialog("失败提示", "很抱歉，参数设置失败！", UIStyle.Green, false);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            // As above, a checksum failure returns earlier and leaves the command id set.
            Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command = 0;
        }
        //设置硬件功能版本号
        public static string Process_Set_Hardware_Funcation_version()
        {
            // Writes the hardware function version with command 0x63 as one byte in byte 4. The
            // write is not in a try, so port exceptions reach the caller.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x63;
            // Set_Hardware_Funcation_version is already a byte, so it is sent unchanged.
            cmd[4] = Program.rs485_set_value.Set_Hardware_Funcation_version;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                // When the worker runs this job, exceptions from this write are logged by the
                // catch in Process_Data.
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }

        }
        //设置批次
        public static string Process_Set_PCB_Batch()
        {
            // Writes a 6-character batch code with command 0x61 in bytes 4 to 9.
            // Process_Batch_Version reads it back with 0x62.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x61;

            try
            {
                // ASCII turns non-ASCII characters into '?', and characters after the sixth are
                // not sent.
                byte[] buffer = Encoding.ASCII.GetBytes(Program.rs485_set_value.Set_PCB_Batch);
                // A code shorter than six characters throws here, and the catch replaces all six
                // bytes, including any already copied.
                cmd[4] = buffer[0];
                cmd[5] = buffer[1];
                cmd[6] = buffer[2];
                cmd[7] = buffer[3];
                cmd[8] = buffer[4];
                cmd[9] = buffer[5];

                cmd[10] = 0x00;
            }
            catch
            {
                // The fallback bytes 0x41 to 0x46 are also used when Set_PCB_Batch is null.
                cmd[4] = 0x41;
                cmd[5] = 0x42;
                cmd[6] = 0x43;
                cmd[7] = 0x44;
                cmd[8] = 0x45;
                cmd[9] = 0x46;

                cmd[10] = 0x00;
            }
            // The checksum is computed after the try, so it covers whichever six bytes were
            // chosen.
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }

        }
        //读取批次
        public static string Process_Get_PCB_Batch()
        {
            // Read with command byte 0x62, the same frame as Process_Batch_Version. Here any
            // exception is swallowed in one try.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // The checksum is 0xCC+0xDD+0x0D+0x62 = 536, and 536 mod 256 = 24 = 0x18.
            cmd[3] = 0x62;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            try
            {
                if (Program.global_data.Upper_Connect_Style == 3)
                {

                    byte[] frame = new byte[13];
                    Array.Copy(cmd, 0, frame, 0, 13);
                    return BitConverter.ToString(frame).Replace("-", "");

                }
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);

            }
            catch
            {
            }
            return "";
        }


        //设置单体电压校准值

        public static string Process_Corrent_Cell_Vol()
        {
            // Sends cell voltage offsets with command 0x17. The value 0xFF in
            // Corrent_Cell_Offset_Num means every cell; any other value is the index of one cell.
            if (Program.global_data.Corrent_Cell_Offset_Num != 0xff)
            {
                byte[] cmd = new byte[200];
                // BMS_Cell_Vol_Offset must have an entry at that index, or this throws before the
                // try.
                byte[] offset_bytes = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[Program.global_data.Corrent_Cell_Offset_Num]);
                cmd[0] = 0xCC;
                cmd[1] = 0xDD;
                cmd[2] = 0x0D;
                cmd[3] = 0x17;
                // The cell index goes in byte 4 and the offset's first two bytes in bytes 5 and 6,
                // lowest first on x86.
                cmd[4] = (byte)Program.global_data.Corrent_Cell_Offset_Num;
                // An offset of -5 stored as a 16-bit value goes out as FB FF.
                cmd[5] = offset_bytes[0];
                cmd[6] = offset_bytes[1];
                cmd[7] = 0x00;
                cmd[8] = 0x00;
                cmd[9] = 0x00;
                cmd[10] = 0x00;
                for (int i = 0; i < 10; i++)
                {
                    cmd[10] += cmd[i];
                }
                cmd[11] = 0x0D;
                cmd[12] = 0x0A;
                try
                {
                    // This early return leaves Corrent_Cell_Offset_Num unchanged, because the
                    // reset at the end is skipped.
                    if (Program.global_data.Upper_Connect_Style == 3)
                    {

                        byte[] frame = new byte[13];
                        Array.Copy(cmd, 0, frame, 0, 13);
                        return BitConverter.ToString(frame).Replace("-", "");
                    }
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                    Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，单体电压校准失败！");
                }
            }
            else
            {
                //如果等于255 就设置所有参数
                for (int i = 0; i < Program.bms_rev_basic_info.BatCount; i++)
                {
                    // One frame per cell for BatCount cells, each with its index in byte 4.
                    byte[] cmd = new byte[200];
                    byte[] offset_bytes = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[i]);
                    cmd[0] = 0xCC;
                    cmd[1] = 0xDD;
                    cmd[2] = 0x0D;
                    cmd[3] = 0x17;
                    // The cast keeps only the low byte, so cell indexes above 255 would wrap.
                    cmd[4] = (byte)i;
                    cmd[5] = offset_bytes[0];
                    cmd[6] = offset_bytes[1];
                    cmd[7] = 0x00;
                    cmd[8] = 0x00;
                    cmd[9] = 0x00;
                    cmd[10] = 0x00;
                    for (int j = 0; j < 10; j++)
                    {
                        cmd[10] += cmd[j];
                    }
                    cmd[11] = 0x0D;
                    cmd[12] = 0x0A;
                    try
                    {
                        // With style 3 each cell frame is published directly, since one call
                        // yields many frames, and nothing is returned.
                        if (Program.global_data.Upper_Connect_Style == 3)
                        {

                            byte[] frame = new byte[13];
                            Array.Copy(cmd, 0, frame, 0, 13);
                            NOVA_Mqtt.SendMqttData(BitConverter.ToString(frame).Replace("-", ""));
                            // The 1 s pause between MQTT messages makes style 3 take about
                            // BatCount seconds. The serial path has no pause.
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            // Frames for a disconnected port are skipped silently.
                            if (Program.global_data.Upper_Connect_Status)
                            {
                                Program.RS485_comm.Write(cmd, 0, 13);
                            }
                        }

                    }
                    catch
                    {
                        // The failing cell is named in the tip, and the loop goes on with the next
                        // cell.
                        Process_CAN_Data.uIPage.ShowErrorTip("很抱歉，第" + i.ToString() + "节单体校准失败！");
                    }
                }
            }
            // Clearing to 0 means the next call without a new selection corrects cell 0 alone.
            Program.global_data.Corrent_Cell_Offset_Num = 0;
            return "";
        }

       /// <summary>
       /// Sets a label's text from any thread, hopping once to the UI thread through a blocking
       /// Invoke when needed.
       /// </summary>
       private static  void UILabelUpdate(Sunny.UI.UILabel lab, string value)
        {
            if (lab.InvokeRequired)
            {
                lab.Invoke(new Action<Sunny.UI.UILabel, string>(UILabelUpdate), new object[] { lab, value });
            }
            else
            {
                lab.Text = value;
            }
        }
        /// <summary>
        /// Sets a progress bar from any thread through a blocking Invoke.
        /// </summary>
        private static void UIProcessBar(Sunny.UI.UIProcessBar bar, double value)
        {
            if (bar.InvokeRequired)
            {
                bar.Invoke(new Action<Sunny.UI.UIProcessBar, double>(UIProcessBar), new object[] { bar, value });
            }
            else
            {
                // The cast truncates, so 57.9 is shown as 57.
                bar.Value = (int)value;
            }
        }


        // 历史运行数据读取
        //第一帧返回历史数据的条数
        public static void Process_Read_History_Run_Data()
        {
            // Reads the count of run records from a first reply, appends its header line to the
            // run history file, then requests each record by number and appends one line per
            // record. A tip at the end reports whether every file write succeeded.
            byte[] cmd = new byte[270];
            bool Saved = true; // false once a record could not be saved
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // Record number 0 in bytes 4 to 7 asks for the first reply, which holds the header and
            // the count.
            cmd[3] = 0x58;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            try
            {
                // Input is discarded before the request, so the 263-byte reply read below starts
                // with this answer.
                if (Program.global_data.Upper_Connect_Status)
                {
                    Program.RS485_comm.DiscardInBuffer();
                    Program.RS485_comm.Write(cmd, 0, 13);
                }

                // A fixed 1 s wait lets the 263-byte first reply arrive before the read.
                Thread.Sleep(1000);
                for (int j = 0; j < 270; j++)
                {
                    cmd[j] = 0;
                }
                // Only a complete 263-byte read sets the count. Otherwise
                // History_Run_Data_Total_Num keeps whatever value it had before.
                if (Program.RS485_comm.Read(cmd, 0, 263) >= 263)
                {
                    // Bytes 254 to 257 form a little-endian 32-bit count, and one is added. 2C 01
                    // 00 00 gives 300, so 301 records are requested.
                    Program.global_data.History_Run_Data_Total_Num = (cmd[254] | cmd[255] << 8 | cmd[256] << 16 | cmd[257] << 24) + 1; //总共的需要历史记录条数
                    // The whole 270-byte buffer is decoded, trailing zeros included, so the header
                    // line is the text before the first CR LF.
                    Program.global_data.History_Run_Data_Temp = System.Text.Encoding.ASCII.GetString(cmd);
                    // Without a CR LF the header is not written, but the records are still
                    // requested.
                    if (Program.global_data.History_Run_Data_Temp.Contains("\r\n") && Program.global_data.History_Run_Data_Temp.Length > 50)
                    {
                        try
                        {
                            // Append mode creates the file if needed. FileShare.None means another
                            // open handle on the same path makes this throw, which clears Saved.
                            FileStream HeaderFile = new FileStream(Program.global_data.History_Data_Run_FilePath, FileMode.Append, FileAccess.Write, FileShare.None);
                            // Only the first CR LF-separated part is kept, and the CR LF is put
                            // back so the file line ends properly.
                            string[] parts = Program.global_data.History_Run_Data_Temp.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                            parts[0] = parts[0] + "\r\n";
                            // The header text also appears in uiLabel9 on the history page, which
                            // must exist.
                            UILabelUpdate(Historical_Data.historical_Data.uiLabel9, parts[0]);
                            byte[] LineBytes = System.Text.Encoding.Default.GetBytes(parts[0]);
                            HeaderFile.Seek(HeaderFile.Length, SeekOrigin.Begin);
                            HeaderFile.Write(LineBytes, 0, LineBytes.Length);
                            HeaderFile.Flush();
                            HeaderFile.Close();
                            Program.global_data.History_Run_Data_Temp = null;
                        }
                        catch
                        {
                            Saved = false;

                        }
                    }
                }
            }
            catch
            {
            }
            // Records are numbered from 1 in the request. When the total is 0 the loop does not
            // run, so the divisions below never divide by zero.
            for (int record = 0; record < Program.global_data.History_Run_Data_Total_Num; record++)
            {
                /// <summary>
                /// The percentage uses integer division before rounding. With 8 records, the first
                /// shows 100 / 8 = 12 % and the last shows 100 %.
                /// </summary>
                Class.TaskUpdateControlStatus.UpdateUILab(Historical_Data.historical_Data.Lab_HIs_Run_Per, $" {Math.Round(Convert.ToDouble((record + 1) * 100 / Program.global_data.History_Run_Data_Total_Num), 2)}%");
                /// <summary>
                /// The bar gets the same truncated percentage, already an integer.
                /// </summary>
                Class.TaskUpdateControlStatus.UIProcessBar(Historical_Data.historical_Data.uiProcessBar1, (int)((record + 1) * 100 / Program.global_data.History_Run_Data_Total_Num));
                
                /// <summary>
                /// cmd is cleared after this short pause and then rebuilt for each record.
                /// </summary>
                Thread.Sleep(10);
                for (int j = 0; j < 270; j++)
                {
                    cmd[j] = 0;
                }
                /// <summary>
                /// Record 300 (0x012C) goes out as 2C 01 00 00 in bytes 4 to 7. The checksum
                /// includes these bytes.
                /// </summary>
                int record_no = record + 1;
                cmd[0] = 0xCC;
                cmd[1] = 0xDD;
                cmd[2] = 0x0D;
                cmd[3] = 0x58;
                cmd[4] = (byte)(record_no & 0xff);
                cmd[5] = (byte)((record_no >> 8) & 0xff);
                cmd[6] = (byte)((record_no >> 16) & 0xff);
                cmd[7] = (byte)((record_no >> 24) & 0xff);
                cmd[8] = 0x00;
                cmd[9] = 0x00;
                cmd[10] = 0x00;
                for (int j = 0; j < 10; j++)
                {
                    cmd[10] += cmd[j];
                }
                cmd[11] = 0x0D;
                cmd[12] = 0x0A;
                try
                {
                    // Each request discards pending input first, so replies to earlier records
                    // cannot be mistaken for this one.
                    if (Program.global_data.Upper_Connect_Status)
                    {
                        Program.RS485_comm.DiscardInBuffer();
                        Program.RS485_comm.Write(cmd, 0, 13);
                    }

                    // Each record gets a fixed 500 ms, so 300 records take at least 2.5 minutes.
                    Thread.Sleep(500);
                    for (int j = 0; j < 270; j++)
                    {
                        cmd[j] = 0;
                    }
                    // At most 200 bytes are read, and at least 100 must arrive. Shorter reads are
                    // printed to the console and skipped.
                    if (Program.RS485_comm.Read(cmd, 0, 200) >= 100)
                    {
                        // ASCII decoding maps every byte above 0x7F to '?'.
                        Program.global_data.History_Run_Data_Temp = System.Text.Encoding.ASCII.GetString(cmd);

                        //  AA BB     _ 2022-08-07 11:39:55,110,110,2947\r\n
                        if (Program.global_data.History_Run_Data_Temp.Contains("aabb_") && Program.global_data.History_Run_Data_Temp.Contains("\r\n") && Program.global_data.History_Run_Data_Temp.Length > 50)
                        {
                            try
                            {
                                // Splitting on "_" and CR LF puts the marker in parts[0] and the
                                // record text in parts[1]. A record containing "_" would be cut at
                                // that point.
                                string[] parts = Program.global_data.History_Run_Data_Temp.Split(new string[] { "_", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                                // Only parts[1] is kept, so any text after the first CR LF or the
                                // next "_" is dropped.
                                string RecordLine = parts[1] + "\r\n";
                                FileStream RecordFile = new FileStream(Program.global_data.History_Data_Run_FilePath, FileMode.Append, FileAccess.Write, FileShare.None);
                                byte[] LineBytes = System.Text.Encoding.Default.GetBytes(RecordLine);
                                RecordFile.Seek(RecordFile.Length, SeekOrigin.Begin);
                                RecordFile.Write(LineBytes, 0, LineBytes.Length);
                                RecordFile.Flush();
                                RecordFile.Close();
                                Program.global_data.History_Run_Data_Temp = null;
                                // Total_Now counts records written; the total is not checked
                                // against it here.
                                Program.global_data.History_Run_Data_Total_Now++;
                            }
                            catch
                            {
                                Saved = false;

                            }
                        }
                    }
                    else
                    {
                        // Short replies are printed as text, so the console shows whatever arrived
                        // for the missed record.
                        Console.WriteLine("--------------------------------" + (System.Text.Encoding.ASCII.GetString(cmd)));
                    }


                }
                catch
                {

                }
            }

            // Resetting History_Data_Step marks the download as finished for code that watches it.
            Program.global_data.History_Data_Step = 0;
            // Saved is false only when a file write failed. Records skipped for short or unmatched
            // replies do not affect it.
            if (Saved)
                Process_CAN_Data.uIPage.ShowSuccessTip(Class.Language.SelectLanguage("H_恭喜您,历史运行数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看"), 1000);
            else
                Process_CAN_Data.uIPage.ShowErrorTip(Class.Language.SelectLanguage("CAN_失败提示"), 1000);

        }


        // 历史报警数据读取
        //第一帧返回历史数据的条数
        public static void Process_Read_History_Alarm_Data()
        {
            // Same download flow as the run history, but with command 0x59, the alarm history file
            // and the labels and bar for alarms.
            byte[] cmd = new byte[270];
            bool Saved = true; // false once a record could not be saved
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // The first request with record number 0 asks for the header and the total.
            cmd[3] = 0x59;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            try
            {
                if (Program.global_data.Upper_Connect_Status)
                {
                    Program.RS485_comm.DiscardInBuffer();
                    Program.RS485_comm.Write(cmd, 0, 13);
                }

                // The two sleeps wait 1.6 s in total before the 263-byte read.
                Thread.Sleep(800);
                Thread.Sleep(800);

                for (int j = 0; j < 270; j++)
                {
                    cmd[j] = 0;
                }
                // As with run data, a short read leaves History_Alarm_Data_Total_Num at its
                // previous value.
                if (Program.RS485_comm.Read(cmd, 0, 263) >= 263)
                {
                    // The reply counter is reset as soon as a full first reply arrives, before any
                    // text check.
                    Program.global_data.Upper_Connect_Rev_Data = 0;
                    // Unlike the run total, no one is added here. 2C 01 00 00 requests exactly 300
                    // records.
                    Program.global_data.History_Alarm_Data_Total_Num = cmd[254] | cmd[255] << 8 | cmd[256] << 16 | cmd[257] << 24; //总共的需要历史记录条数
                    Program.global_data.History_Alarm_Data_Temp = System.Text.Encoding.ASCII.GetString(cmd);
                    if (Program.global_data.History_Alarm_Data_Temp.Contains("\r\n") && Program.global_data.History_Alarm_Data_Temp.Length > 50)
                    {
                        try
                        {

                            FileStream HeaderFile = new FileStream(Program.global_data.History_Data_Alarm_FilePath, FileMode.Append, FileAccess.Write, FileShare.None);
                            string[] parts = Program.global_data.History_Alarm_Data_Temp.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                            parts[0] = parts[0] + "\r\n";
                            UILabelUpdate(Historical_Data.historical_Data.uiLabel10, parts[0]);

                            byte[] LineBytes = System.Text.Encoding.Default.GetBytes(parts[0]);

                            HeaderFile.Seek(HeaderFile.Length, SeekOrigin.Begin);
                            HeaderFile.Write(LineBytes, 0, LineBytes.Length);
                            HeaderFile.Flush();
                            HeaderFile.Close();


                            Program.global_data.History_Alarm_Data_Temp = null;
                        }
                        catch
                        {
                            Saved = false;

                        }
                    }
                }
            }
            catch
            {
            }
            // A total of 0 skips the loop, which also keeps the divisions below from dividing by
            // zero.
            for (int record = 0; record < Program.global_data.History_Alarm_Data_Total_Num; record++)
            {

                /// <summary>
                /// The same integer-then-round percentage as for run data: with 3 records the first
                /// shows 33 %.
                /// </summary>
                Class.TaskUpdateControlStatus.UpdateUILab(Historical_Data.historical_Data.Lab_Alarm_HIs_Run_Per, $" {Math.Round(Convert.ToDouble((record + 1) * 100 / Program.global_data.History_Alarm_Data_Total_Num), 2)}%");

                Class.TaskUpdateControlStatus.UIProcessBar(Historical_Data.historical_Data.uiProcessBar2, (int)((record + 1) * 100 / Program.global_data.History_Alarm_Data_Total_Num));

                for (int j = 0; j < 270; j++)
                {
                    cmd[j] = 0;
                }
                Thread.Sleep(10);
                /// <summary>
                /// Record numbers start at 1 and go into bytes 4 to 7, lowest first.
                /// </summary>
                int record_no = record + 1;
                cmd[0] = 0xCC;
                cmd[1] = 0xDD;
                cmd[2] = 0x0D;
                cmd[3] = 0x59;
                cmd[4] = (byte)(record_no & 0xff);
                cmd[5] = (byte)((record_no >> 8) & 0xff);
                cmd[6] = (byte)((record_no >> 16) & 0xff);
                cmd[7] = (byte)((record_no >> 24) & 0xff);
                cmd[8] = 0x00;
                cmd[9] = 0x00;
                cmd[10] = 0x00;
                for (int j = 0; j < 10; j++)
                {
                    cmd[10] += cmd[j];
                }
                cmd[11] = 0x0D;
                cmd[12] = 0x0A;
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                    {
                        // Here the input is discarded right after the write. Bytes of the reply
                        // that arrive before the discard are dropped, and the read only sees bytes
                        // that come after it.
                        Program.RS485_comm.Write(cmd, 0, 13);
                        Program.RS485_comm.DiscardInBuffer();
                    }

                    for (int j = 0; j < 270; j++)
                    {
                        cmd[j] = 0;
                    }
                    Thread.Sleep(500);
                    // 200 bytes at most, at least 100 required, after a fixed 500 ms wait.
                    if (Program.RS485_comm.Read(cmd, 0, 200) >= 100)
                    {
                        Program.global_data.Upper_Connect_Rev_Data = 0;

                        Program.global_data.History_Alarm_Data_Temp = System.Text.Encoding.ASCII.GetString(cmd);


                        // An alarm record needs the "aabb_" marker and more than 100 characters.
                        // Since the decoded buffer is always 270 characters, the length test
                        // always holds.
                        if (Program.global_data.History_Alarm_Data_Temp.Contains("aabb_") && Program.global_data.History_Alarm_Data_Temp.Length > 100)
                        {
                            try
                            {

                                FileStream RecordFile = new FileStream(Program.global_data.History_Data_Alarm_FilePath, FileMode.Append, FileAccess.Write, FileShare.None);
                                // As for run records, parts[1] is the record text between the
                                // marker and the next "_" or CR LF.
                                string[] parts = Program.global_data.History_Alarm_Data_Temp.Split(new string[] { "_", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                                string RecordLine = parts[1];
                                RecordLine += "\r\n";
                                byte[] LineBytes = System.Text.Encoding.Default.GetBytes(RecordLine);
                                RecordFile.Seek(RecordFile.Length, SeekOrigin.Begin);
                                RecordFile.Write(LineBytes, 0, LineBytes.Length);
                                RecordFile.Flush();
                                RecordFile.Close();
                                Program.global_data.History_Alarm_Data_Temp = null;
                                Program.global_data.History_Alarm_Data_Total_Now++;
                            }
                            catch
                            {
                                Saved = false;

                            }
                        }

                    }
                    // A second discard after each record clears anything left over before the next
                    // request.
                    Program.RS485_comm.DiscardInBuffer();
                }
                catch
                {
                }
            }
            // The history step is reset whether or not every record was saved.
            Program.global_data.History_Data_Step = 0;
            if (Saved)
                Process_CAN_Data.uIPage.ShowSuccessTip(Class.Language.SelectLanguage("H_恭喜您,历史报警数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看"), 1000);
            else
                Process_CAN_Data.uIPage.ShowErrorTip(Class.Language.SelectLanguage("CAN_失败提示"), 1000);

        }



        //读取整组参数

        public static string Process_Read_All_Par(byte index)
        {
            // Read with command 0x80, with the caller's index in byte 4. The checksum changes with
            // the index.
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x80;
            // For index 0, the checksum is 0xCC+0xDD+0x0D+0x80 = 566, and 566 mod 256 = 54 = 0x36.
            cmd[4] = index;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }

        //设置整组BMS
        //CC DD 89 81 08 LA XXX YYY .. .. .. .. TT CC

        public static string Process_Set_All_Par(byte index, byte[] cmdFile)
        {
            // Builds the one long frame in this class: 137 bytes with CC DD, byte 2 = 0x89 (137,
            // the frame length, as 0x0D is 13 in the short frames), command 0x81, 0x08, the index,
            // up to 128 payload bytes, a checksum at 134 and 0D 0A.
            byte[] cmd = new byte[137];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            // Byte 2 carries the frame length, which CheckAddNum also reads as the length of a
            // reply.
            cmd[2] = 0x89;
            cmd[3] = 0x81;
            // Byte 4 is always 0x08 and the index goes in byte 5; the payload starts at byte 6.
            cmd[4] = 0x08;
            cmd[5] = index;
            int i, j;
            // cmdFile must hold at most 128 bytes to end before the checksum at 134. 132 bytes or
            // more throw IndexOutOfRangeException, outside any try.
            for (i = 0; i < cmdFile.Length; i++)
            {
                cmd[6 + i] = cmdFile[i];
            }
            // The checksum sums bytes 0 to 133, header included, wrapping at 256. Payload bytes
            // left unused stay zero and add nothing.
            for (j = 0; j < 133 + 1; j++)
            {
                cmd[134] += cmd[j];
            }
            // The trailer is at 135 and 136, so exactly cmd.Length = 137 bytes are written or
            // returned as hex.
            cmd[135] = 0x0D;
            cmd[136] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[cmd.Length];
                Array.Copy(cmd, 0, frame, 0, cmd.Length);
                return BitConverter.ToString(frame).Replace("-", "");
            }

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                {
                    // Every sent frame is dumped to the console as space-separated hex pairs.
                    Console.WriteLine(string.Join(" ",cmd.Select(b=>b.ToString("X2"))));
                    Program.RS485_comm.Write(cmd, 0, cmd.Length);
                }
            }
            catch
            {
            }
            return "";
        }


        /// <summary>
        /// Read with command byte 0x77. Write errors are swallowed.
        /// </summary>
        public static string Process_Read_MAC()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // The checksum is 0xCC+0xDD+0x0D+0x77 = 557, and 557 mod 256 = 45 = 0x2D.
            cmd[3] = 0x77;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {

                }
                return "";
            }


        }

        //写入命令 XX:XX:XX:XX:XX:XX
        public static string Process_Set_MAC(string mac)
        {
            // An empty string returns "" without sending, but a null one throws on Length.
            if (mac.Length == 0)
            {
                return "";
            }

            // Six colon-separated hex pairs are expected. Fewer than six make the indexing below
            // throw, outside any try.
            string[] pairs = Sunny.UI.StringEx.Split(mac, ":", false);

            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0xA1;
            // Each pair is parsed as base-16, so "1F" becomes 0x1F. Text that is not hex throws
            // FormatException.
            cmd[4] = Convert.ToByte(pairs[0], 16);
            cmd[5] = Convert.ToByte(pairs[1], 16);
            cmd[6] = Convert.ToByte(pairs[2], 16);
            cmd[7] = Convert.ToByte(pairs[3], 16);
            cmd[8] = Convert.ToByte(pairs[4], 16);
            cmd[9] = Convert.ToByte(pairs[5], 16);
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {

                }
                return "";
            }
        }

        //600000 强制数据开启
        //608888 强制关闭mos充放电
        //620000 退出

        public static string Process_ControlMos(byte index)
        {
            // Command 0x5A with the caller's byte in byte 6. Bytes 4 and 5 stay zero.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x5A;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            // index is sent unchanged. The values listed in the comments above are the ones
            // callers are described as using.
            cmd[6] = index;// 0x60为强制mos开启
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }

        /// <summary>
        /// Updates one entry in the shared driverControlFlage array and sends the first six entries
        /// with command 0x57. Every frame therefore also carries the flags set by earlier calls.
        /// </summary>
        public static string Process_MOSControl(int index, byte status)
        {
            // index counts from 1: index 2 with status 1 sets driverControlFlage[1]. 0 or anything
            // above 10 throws IndexOutOfRangeException before any frame is built.
            driverControlFlage[index - 1] = status;
            byte[] cmd = new byte[200];
            cmd[0] = (0xCC);
            cmd[1] = (0xDD);
            cmd[2] = (0x0D);
            cmd[3] = (0x57);
            // Only entries 0 to 5 go out, in bytes 4 to 9. Setting index 7 to 10 changes the array
            // but not the frame.
            cmd[4] = driverControlFlage[0];
            cmd[5] = driverControlFlage[1];
            cmd[6] = driverControlFlage[2];
            cmd[7] = driverControlFlage[3];
            cmd[8] = driverControlFlage[4];
            cmd[9] = driverControlFlage[5];
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {

                }
                return "";
            }
        }

        //设置工厂模式 0x89 打开 0x02 关闭
        public static string Process_Set_Factory_Mode()
        {
            // Writes the factory mode with command 0x6F: 0x89 when Set_Factory_Mode matches the
            // localized text for factory mode, 0x02 for anything else.
            byte[] cmd = new byte[200];

            byte mode = 0;
            // The comparison is against the translated text for the current language, so a value
            // saved under another language gives 0x02.
            if (Program.rs485_set_value.Set_Factory_Mode == Class.Language.SelectLanguage("D_工厂模式"))
            {
                mode = 0x89;
            }
            else
                mode = 0x02;

            cmd[0] = (0xCC);
            cmd[1] = (0xDD);
            cmd[2] = (0x0D);
            cmd[3] = (0x6F);
            cmd[4] = mode;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {

                }
                return "";
            }
        }
        //工厂模式的扩充
        public static string Process_Set_Factory_ModeEx(byte factory_mode)
        {
            // Same 0x6F frame as Process_Set_Factory_Mode, with the byte taken straight from the
            // caller.
            byte[] cmd = new byte[200];

            cmd[0] = (0xCC);
            cmd[1] = (0xDD);
            cmd[2] = (0x0D);
            cmd[3] = (0x6F);
            cmd[4] = factory_mode;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }





        /// <summary>
        /// Shows a mode string, passed as the sender object, in the detail form's factory-mode box,
        /// hopping to the UI thread with Invoke when needed.
        /// </summary>
        private static void Update_txt_FactoryMode(object sender, EventArgs e)
        {
            // Nothing happens when the detail form does not exist.
            if (Datail_Info.Datail_Info_Obj != null)
                if (Datail_Info.Datail_Info_Obj.txt_FactoryMode.InvokeRequired == true)
                    Datail_Info.Datail_Info_Obj.txt_FactoryMode.Invoke(new EventHandler(Update_txt_FactoryMode), new object[] { sender, e });
                else
                    Datail_Info.Datail_Info_Obj.txt_FactoryMode.Text = sender as string;

        }



        /// <summary>
        /// Serial-only read with command byte 0x76 and checksum 556 mod 256 = 0x2C. Its 22-byte
        /// buffer is only used up to the 13 bytes sent.
        /// </summary>
        public static void Process_Read_IMEI()
        {
            // No reply is read here; the answer arrives through the receive path.
            byte[] cmd = new byte[22];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x76;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Read with command byte 0x6E. The matching write is 0x6F in Process_Set_Factory_Mode.
        /// </summary>
        public static string Process_Read_Factory_Mode()
        {
            byte[] cmd = new byte[13];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // The checksum is 0xCC+0xDD+0x0D+0x6E = 548, and 548 mod 256 = 36 = 0x24.
            cmd[3] = 0x6E;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }
        }

        /// <summary>
        /// Read with command byte 0x71, paired with the cycle-count write 0x72.
        /// </summary>
        public static string Process_Read_CycleTimes()
        {
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // The checksum is 0xCC+0xDD+0x0D+0x71 = 551, and 551 mod 256 = 39 = 0x27.
            cmd[3] = 0x71;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                }
                catch
                {
                }
                return "";
            }

        }


        // 初始容量
        public static string ReadInitCapacity()
        {
            // Reads parameter 0x7C with command 0x53, the value SetInitCapacity writes. The write
            // is not in a try, so port exceptions reach the caller.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x53;
            // This is the same frame Process_Design_cap builds, with checksum 0x85.
            cmd[4] = 0x7C;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }
        }

        //查询 485 参数


        public static string ReadPar(byte ID, int  index)
        {
            // Generic read of one parameter with command 0x53 and the id in byte 4. SetPar writes
            // the same id with 0x54.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x53;
            // The id changes the checksum. For id 0x78 it is 0xCC+0xDD+0x0D+0x53+0x78 = 641, and
            // 641 mod 256 = 129 = 0x81.
            cmd[4] = ID;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            if (Program.global_data.Upper_Connect_Style == 3)
            {

                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }

        }
        /// <summary>
        /// Sends read requests for ids 120 to 147, 28 of them 150 ms apart (about 4.2 s), without
        /// reading replies here.
        /// </summary>
        public static void Process_Read_Factory_Param()
        {
            byte[] cmd = new byte[200];
            // The loop counter is the parameter id, so each frame's byte 4 and checksum differ.
            for (int i = 120; i <= 147; i++)
            {
                cmd[0] = 0xCC;
                cmd[1] = 0xDD;
                cmd[2] = 0x0D;
                cmd[3] = 0x53;
                cmd[4] = (byte)(i);
                cmd[5] = 0x00;
                cmd[6] = 0x00;
                cmd[7] = 0x00;
                cmd[8] = 0x00;
                cmd[9] = 0x00;
                cmd[10] = 0x00;
                for (int j = 0; j < 10; j++)
                {
                    cmd[10] += cmd[j];
                }
                cmd[11] = 0x0D;
                cmd[12] = 0x0A;
                try
                {
                    // Input is discarded before each request, even when the port is marked
                    // disconnected. A closed port throws into the empty catch, and the loop goes
                    // on.
                    Program.RS485_comm.DiscardInBuffer();
                    if (Program.global_data.Upper_Connect_Status)
                        Program.RS485_comm.Write(cmd, 0, 13);
                    // The 150 ms pause runs only if the write did not throw.
                    Thread.Sleep(150);
                }
                catch
                {
                }
            }
        }
        //关闭BMS
        public static string Process_CloseBms()
        {
            // Command 0x70 with 0x03 in byte 4. Both branches are inside the try, and any
            // exception ends in "".
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x70;
            // The checksum is 0xCC+0xDD+0x0D+0x70+0x03 = 551, and 551 mod 256 = 0x27.
            cmd[4] = 0x03;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Style == 3)
                {

                    byte[] frame = new byte[13];
                    Array.Copy(cmd, 0, frame, 0, 13);
                    return BitConverter.ToString(frame).Replace("-", "");
                }
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }
            catch
            {
                return "";
            }
        }

        //CC DD 0D 6D (Data:ON HH:00 00:OFF)  00 00 00 00 00  XX CC
        //打开蜂鸣器命令
        public static string Process_OpenBuzzer(byte BuzzerStatus)
        {
            // Command 0x6D with the caller's status in byte 4. Process_StatusBuzzer reads the
            // state with 0x6C.
            byte[] cmd = new byte[200];

            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0x6D;
            // BuzzerStatus is sent unchanged; the comment above lists the values described for it.
            cmd[4] = BuzzerStatus;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Style == 3)
                {

                    byte[] frame = new byte[13];
                    Array.Copy(cmd, 0, frame, 0, 13);
                    return BitConverter.ToString(frame).Replace("-", "");
                }
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Read with command byte 0x6C. The frame is the same one Process_AutoStatusBuzzer builds,
        /// but this one can also return hex.
        /// </summary>
        public static string Process_StatusBuzzer()
        {
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // The checksum is 0xCC+0xDD+0x0D+0x6C = 546, and 546 mod 256 = 34 = 0x22.
            cmd[3] = 0x6C;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            try
            {
                if (Program.global_data.Upper_Connect_Style == 3)
                {

                    byte[] frame = new byte[13];
                    Array.Copy(cmd, 0, frame, 0, 13);
                    return BitConverter.ToString(frame).Replace("-", "");
                }
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
                return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Sends command 0xB0 with the status in byte 9, the last data byte. There is no hex branch
        /// and no try, so port exceptions reach the caller.
        /// </summary>
        public static void ProcessControlBalanceStatus(byte status)
        {
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            cmd[3] = 0xB0;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            // Only byte 9 carries data; bytes 4 to 8 stay zero.
            cmd[9] = status;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;
            // The frame goes out whatever Upper_Connect_Style is, as long as the port is marked
            // connected.
            if (Program.global_data.Upper_Connect_Status)
                Program.RS485_comm.Write(cmd, 0, 13);
        }
        //读取蜂鸣器状态
        public static void Process_AutoStatusBuzzer()
        {
            // This automatic read runs only while the system control page exists, so no request is
            // sent when that page is closed.
            if (System_Control.system_Control == null)
                return;
            byte[] cmd = new byte[200];
            cmd[0] = 0xCC;
            cmd[1] = 0xDD;
            cmd[2] = 0x0D;
            // The 0x6C read is the same frame as Process_StatusBuzzer's, sent only over the serial
            // port.
            cmd[3] = 0x6C;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0x00;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            for (int i = 0; i < 10; i++)
            {
                cmd[10] += cmd[i];
            }
            cmd[11] = 0x0D;
            cmd[12] = 0x0A;

            try
            {
                if (Program.global_data.Upper_Connect_Status)
                    Program.RS485_comm.Write(cmd, 0, 13);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Nineteen alarm names in a fixed order, including a reserved entry at index 10. Code that
        /// maps alarm positions to names depends on this order.
        /// </summary>
        public static readonly string[] Basic_Item_Alarm_CH = { "总压过低报警",
                                                             "总压过高报警",
                                                             "单体过低报警",
                                                             "单体过高报警",
                                                             "环境高温报警",
                                                             "环境低温报警",
                                                             "放电过流报警",
                                                             "充电过流报警",
                                                             "SOC低报警",
                                                             "单体压差报警",
                                                             "预留",
                                                             "充电高温报警",
                                                             "充电低温报警",
                                                             "放电高温报警",
                                                            "放电低温报警",
                                                             "短路报警",
                                                             "MOS高温报警",
                                                             "温差报警",
                                                             "其他报警",
                                                           };
        /// <summary>
        /// Eight input-status names in a fixed order; callers index into it by position.
        /// </summary>
        public static readonly string[] Basic_InputStatus_CH =
       {  "充电器检测",
          "负载检测",
          "EN开关检测",
          "DI检测",
          "通信唤醒检测",
          "显示屏开关检测",
          "远程控制充电MOS状态",
          "远程控制放电MOS状态",
    };
        /// <summary>
        /// Shared state for Process_MOSControl. Its entries persist between calls, and only the
        /// first six are sent.
        /// </summary>
        public static byte[] driverControlFlage = new byte[10];

    }


}
