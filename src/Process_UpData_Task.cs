/*
 * A background thread runs a polled state machine that sends a firmware file over CAN, keeping all
 * its state in the static updata_struct. After a 10 ms sleep, each pass checks the upper
 * connection; while UpDataStatus is nonzero it steps through a request, a size announcement, an
 * acknowledgement wait, data bursts and a finishing command. Acknowledgements arrive as
 * Program.global_data.Upper_Update_Status_CAN becoming 1, and each step that uses one clears it
 * back to 0. Progress goes out through Upper_Update_Rate_CAN and UpDataStatus, which the display
 * thread reads, and both threads stop when the update ends or fails.
 */
using System;
using BradaVex.ConnectStyle_CAN;
using System.IO;
using System.Windows.Forms;
using Sunny.UI;

namespace BradaVex
{
    public class UpData_Strcut
    {
        /// <summary>
        /// 文件路径
        /// </summary>
        public string file;
        /// <summary>
        /// 1表示Master,0表示电池固件更新
        /// </summary>
        public int DeviceSelect;

        /// <summary>
        /// 更新状态，0表示未进入更新  1表示发送进入更新，2表示发送长度，3表示等待应答，4表示发送数据，5表示更新结束
        /// </summary>
        public int UpDataStatus;

        /// <summary>
        /// 当前发送的帧数
        /// </summary>
        public long FrameNum;

        /// <summary>
        /// 多次无应答时退出更新
        /// </summary>
        public int NoAckTimes;
        /// <summary>
        /// 当前更新进度
        /// </summary>
        public int Precent;
        /// <summary>
        /// 文件流
        /// </summary>
        public FileStream File;
    }

    internal class Process_UpData_Task
    {
        /// <summary>
        /// 识别电池应答反馈帧
        /// </summary>
        public static byte send_data = 0;


        /// <summary>
        /// 线程
        /// </summary>
        public static System.Threading.Thread t;

        public static UpData_Strcut updata_struct = new UpData_Strcut();

        public static int Recv_Data_Times_Delay = 0;
        /// <summary>
        /// Counts the frames sent in the current burst during state 4; once it reaches 10, the next
        /// frame waits for an acknowledgement.
        /// </summary>
        public static int Times_delay = 0;

        /// <summary>
        /// The fields are static, so each new instance resets the counters and starts another
        /// worker thread, replacing t.
        /// </summary>
        public Process_UpData_Task()
        {
            updata_struct.FrameNum = 0;
            updata_struct.Precent = 0;
            t = new System.Threading.Thread(Process_UpData);
            t.IsBackground = true;
            t.Start();
        }


        /// <summary>
        /// At 8, each frame carries raw file bytes only; at 6, it carries a 16-bit frame number
        /// followed by six file bytes.
        /// </summary>
        public static int every_frame_bytes = 8;//每帧传输的数据字节数为8字节
        /// <summary>
        /// 文件更新处理线程
        /// </summary>
        static private void Process_UpData()
        {
            try
            {
                while (true)
                {
                    System.Threading.Thread.Sleep(10);
                    // While the upper connection is down, each pass clears the target, the state
                    // and the counters and closes any open file, so an update in progress is
                    // dropped rather than paused.
                    if (Program.global_data.Upper_Connect_Status==false)
                    {
                        updata_struct.file = null;
                        updata_struct.UpDataStatus = 0;//更新状态
                        updata_struct.DeviceSelect = 0;//更新对象选择
                        updata_struct.FrameNum = 0;
                        updata_struct.NoAckTimes = 0;
                        updata_struct.File?.Close();
                        continue;
                    }

                    if (updata_struct.UpDataStatus != 0)
                    {
                        // More than 30 unanswered requests end the update. In states 1 and 3 each
                        // retry waits 100 ms, which is roughly 3 s before failing.
                        if (updata_struct.NoAckTimes > 30)//参考VCI模块修改
                        {
                            updata_struct.NoAckTimes = 0;
                            updata_struct.UpDataStatus = 0;
                            updata_struct.File?.Close();
                            Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", "多次请求无应答，请检测连接及设置！", UIStyle.Red, false);
                            Process_UpDataDisplay_Task.t.Abort();
                            // Aborting the current thread raises ThreadAbortException, which the
                            // catch filter lets pass, so no error dialog follows and the loop ends
                            // here.
                            t.Abort();
                        }
                        Process_UpData_Process();
                    }
                }
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                // Any failure, such as a firmware file that can't be opened, ends the update with its error shown.
                Console.WriteLine(ex.Message);
                // The catch sits outside the loop, so after it the thread returns and no further
                // update runs until a new Process_UpData_Task is created.
                updata_struct.UpDataStatus = 0;
                updata_struct.File?.Close();
                Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", ex.Message, UIStyle.Red, false);
                Process_UpDataDisplay_Task.t.Abort();
            }
        }


        /// <summary>
        /// 读取并清空缓冲
        /// </summary>
        private static void Read_Empty_Buff()
        {
            // Removes every queued received frame from the front of Program.syncUpdate.frameRead;
            // an exception stops the clearing and is ignored.
            try
            {
                while (Program.syncUpdate.frameRead.Count > 0)
                {
                    Program.syncUpdate.frameRead.RemoveAt(0);
                }
            }
            catch
            {

            }
        }


        #region 数据循环处理
        /// <summary>
        /// 固件更新状态处理
        /// </summary>
        static private void Process_UpData_Process()
        {
            // A fresh zeroed buffer is made on each call, so a short read of the file's last block
            // sends zeros after the real bytes.
            byte[] data = new byte[8];
            switch (updata_struct.UpDataStatus)
            {
                case 1://采集模块请求电池进入更新模式

                    // An acknowledgement moves on to state 2 with the frame counter reset;
                    // otherwise the request frame is sent again, a retry is counted and the thread
                    // waits 100 ms.
                    if (Program.global_data.Upper_Update_Status_CAN == 1)
                    {
                        Program.global_data.Upper_Update_Status_CAN = 0;
                        send_data = 0;
                        updata_struct.FrameNum = 0;
                        Read_Empty_Buff();
                        updata_struct.UpDataStatus = 2;
                    }
                    else
                    {
                        Read_Empty_Buff();

                        // The request frame goes on ID 0x7FF with the ASCII letters N, O, V, A,
                        // then the low byte of DeviceSelect twice, then D and L.
                        Process_CAN_Data.CAN_Send_8Data(0x7FF, 0, (byte)'N', (byte)'O', (byte)'V', (byte)'A', (byte)updata_struct.DeviceSelect, (byte)updata_struct.DeviceSelect, (byte)'D', (byte)'L');//发送大写而非小写
                        updata_struct.NoAckTimes++;
                        System.Threading.Thread.Sleep(100);
                    }
                    break;
                case 2://发送文件名称和大小
                    updata_struct.NoAckTimes = 0;

                    //打开文件，开始更新程序
                    if (updata_struct.File != null)
                        updata_struct.File.Close();
                    // Any stream left open from an earlier run is closed first. The file is only
                    // read, so a read-only file opens too.
                    updata_struct.File = new FileStream(updata_struct.file, FileMode.Open, FileAccess.Read);
                    //发送更新命令
                    Read_Empty_Buff();
                    // The size goes out as whole KiB rounded up, high byte then low byte: a
                    // 1500-byte file gives (1500+1023)/1024 = 2, sent as 0x00, 0x02. Only the low
                    // 16 bits of the count fit.
                    Process_CAN_Data.CAN_Send_8Data(0x7FF, 0, (byte)'N', (byte)'O', (byte)'V', (byte)'A', (byte)'F', (byte)'S', (byte)((((updata_struct.File.Length + 1023) / 1024) & 0xff00) >> 8), (byte)(((updata_struct.File.Length + 1023) / 1024) & 0xff));
                    updata_struct.UpDataStatus = 3;
                    break;
                case 3:
                    {
                        // Waits for the reply to the size frame without resending it; each 100 ms
                        // miss adds to NoAckTimes.
                        if (Program.global_data.Upper_Update_Status_CAN == 1)
                        {
                            Program.global_data.Upper_Update_Status_CAN = 0;
                            Read_Empty_Buff();
                            updata_struct.UpDataStatus = 4;
                        }
                        else
                        {
                            updata_struct.NoAckTimes++;
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    break;
                case 4:

                    Recv_Data_Times_Delay = 0;
                    // Frames needed, rounded up: a 1003-byte file gives (1003+7)/8 = 126 frames,
                    // the last carrying 3 file bytes.
                    long FrameAllNum = (updata_struct.File.Length + every_frame_bytes - 1) / every_frame_bytes;

                    // Frames go out in bursts of 10. While Times_delay is below 10, each pass
                    // sends one frame; after the tenth, the next frame waits until
                    // Upper_Update_Status_CAN is 1. The first frame never waits.
                    if (updata_struct.FrameNum == 0||((Program.global_data.Upper_Update_Status_CAN == 1 )&&(Times_delay>=10))|| (Times_delay < 10))//开始发送或者电池应答
                    {

                        if (Times_delay >= 10)
                        {
                            Times_delay = 0;
                        }
                        Times_delay++;
                        updata_struct.NoAckTimes = 0;

                        // Progress is the share of frames already sent: 50 of 126 frames gives
                        // 50*100/126 = 39.
                        if (updata_struct.FrameNum != 0)
                            updata_struct.Precent = (int)(((updata_struct.FrameNum) * 100) / FrameAllNum);
                        else//归0
                        {
                            updata_struct.Precent = 0;
                            // A new transfer also resets Upper_CAN_Recv_Frame_Nums, which the send
                            // condition below compares with FrameNum.
                            Program.global_data.Upper_CAN_Recv_Frame_Nums = 0;
                        }
                        //发送数据

                        //发送完毕
                        if (updata_struct.FrameNum >= (updata_struct.File.Length + every_frame_bytes - 1) / every_frame_bytes)
                        {
                            // All frames are sent: the file is closed here, and state 5 sends the
                            // end command on the next pass.
                            updata_struct.UpDataStatus = 5;
                            updata_struct.Precent = 100;
                            updata_struct.File.Close();
                        }
                        else if ((Program.global_data.Upper_CAN_Recv_Frame_Nums == updata_struct.FrameNum)|| (updata_struct.FrameNum == 0)|| every_frame_bytes==8)
                        {
                            // The else-if above is true whenever every_frame_bytes is 8, so with
                            // the default every unfinished pass lands here. Frame n reads from
                            // offset n*8, so frame 3 starts at byte 24.
                            updata_struct.File.Seek(updata_struct.FrameNum * every_frame_bytes, SeekOrigin.Begin);
                            updata_struct.File.Read(data, 0, every_frame_bytes);
                            updata_struct.FrameNum++;

                            Read_Empty_Buff();


                            if (every_frame_bytes == 6)
                            {
                                // Only the low 16 bits of FrameNum, already incremented and so
                                // 1-based, fit in the two header bytes.
                                Process_CAN_Data.CAN_Send_8Data(0x7FF, 0, (byte)((updata_struct.FrameNum & 0xff00) >> 8), (byte)(updata_struct.FrameNum & 0xff), data[0], data[1], data[2], data[3], data[4], data[5]);
                            }
                            else if (every_frame_bytes == 8)//没有帧序号
                            {
                                Process_CAN_Data.CAN_Send_8Data(0x7FF, 0, data[0], data[1], data[2], data[3], data[4], data[5], data[6], data[7]);
                                Program.global_data.Upper_CAN_Send_NoRespond_Times = 0;
                            }
                            // Clearing the acknowledgement after each send means the wait at the
                            // end of a burst needs a reply that arrives after its last frame.
                            Program.global_data.Upper_Update_Status_CAN = 0;

                            // With 8-byte frames, this pauses 500 ms after each 2048 bytes.
                            if (updata_struct.FrameNum % 256 == 0)//每发送256帧数据暂停一会
                            {
                                System.Threading.Thread.Sleep(500);
                            }

                        }
                    }

                    break;
                case 5:
                    {
                        // The end-of-update command is sent before the success dialog is shown and
                        // the state is reset; the progress stays at 100 while the dialog shows.
                        Process_CAN_Data.CAN_Send_8Data(0x7FF, 0, (byte)'N', (byte)'O', (byte)'V', (byte)'A', (byte)'O', (byte)'V', (byte)'E', (byte)'R');//发送完毕命令
                        Process_CAN_Data.uIPage.ShowSuccessDialog("成功提示", "恭喜您,固件更新成功!", UIStyle.Green, false);
                        Program.global_data.Upper_Update_Rate_CAN = 0;
                        System.Threading.Thread.Sleep(10);
                        updata_struct.UpDataStatus = 0;
                        System.Threading.Thread.Sleep(10);
                        Program.global_data.Upper_Update_Status_CAN = 0;
                        updata_struct.Precent = 0;
                        updata_struct.FrameNum = 0;
                        Process_UpDataDisplay_Task.t.Abort();
                        // Aborting the current thread here means the break and the progress line
                        // after the switch are not reached.
                        t.Abort();
                        break;
                    }
            }
            Program.global_data.Upper_Update_Rate_CAN = updata_struct.Precent;
        }
        #endregion
    }
}
