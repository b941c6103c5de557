/*
 * A background thread polls the shared update state about every millisecond and shows a matching
 * status text on the CAN firmware-update form's scrolling label. It only reads
 * Process_UpData_Task.updata_struct.UpDataStatus, which the update thread changes, and marshals
 * each write onto the form's UI thread with Invoke.
 */
using System;
using System.Windows.Forms;

namespace BradaVex
{
    internal class Process_UpDataDisplay_Task
    {
        /// <summary>
        /// Held statically so the update thread can abort this loop when an update finishes or
        /// fails.
        /// </summary>
        public static System.Threading.Thread t;

        public Process_UpDataDisplay_Task()
        {
            t = new System.Threading.Thread(Process_UpDataDisplay);
            t.IsBackground = true;
            t.Start();
        }

        static private void Process_UpDataDisplay()
        {

            while (true)
            {
                System.Threading.Thread.Sleep(1);
                string UpData_Content;
                // States 0, 6 and any unlisted value all show the same idle text.
                switch (Process_UpData_Task.updata_struct.UpDataStatus)
                {
                    case 0:UpData_Content = "此处显示固件更新进度";break;
                    case 1: UpData_Content = "正在请求电池进入更新模式...";break;
                    case 2: UpData_Content = "电池已应答，即将发送文件名称及大小"; break;
                    case 3: UpData_Content = "电池已应答，即将发送文件..."; break;
                    case 4: UpData_Content = "固件更新中,请稍等..."; break;
                    case 5: UpData_Content = "固件更新成功"; break;   
                    case 6: UpData_Content = "此处显示固件更新进度"; break;
                    default: UpData_Content = "此处显示固件更新进度" ; break;
                }


                // Any exception from reaching or updating the label is ignored, and the loop
                // simply polls again.
                try
                {
                    if (Forms.Firmware_Update_CAN.firmware_update_can.ScrollingText_CAN_Update.InvokeRequired)
                    {
                        Action<string> actionDelegate = (x) =>
                        {
                            Forms.Firmware_Update_CAN.firmware_update_can.ScrollingText_CAN_Update.Text = x.ToString();
                        };
                        Forms.Firmware_Update_CAN.firmware_update_can.ScrollingText_CAN_Update.Invoke(actionDelegate, UpData_Content);
                    }
                }
                catch
                {

                }
            }
        }
    }
}
