/*
 * Builds two download rows with AddRow, one for run data and one for alarm data. A click names a
 * timestamped CSV in the Record folder and starts the download on the current link. CAN reads on a
 * thread-pool task while GetHistoryFlage is true; RS485 only selects an item and returns. The
 * static instance and public controls let the downloading code write progress here.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.ConnectStyle_CAN;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 历史数据: 把电池的历史运行数据和历史报警数据下载到程序所在目录 Record 文件夹下的文件。
    /// RS485 由读写线程的 Read_History_Run_Data / Read_History_Alarm_Data 项下载，CAN 由
    /// Process_Data_Task.Process_Read_History_Run_Data(0x762 / 0x763) 下载；进度写入下列控件。
    /// </summary>
    public partial class Historical_Data : UIPage
    {
        /// <summary>
        /// Set by the constructor, so it refers to the most recently created page.
        /// </summary>
        public static Historical_Data historical_Data;
        public UILabel uiLabel9, uiLabel10, Lab_HIs_Run_Per, Lab_Alarm_HIs_Run_Per;
        public UIProcessBar uiProcessBar1, uiProcessBar2;
        public UIButton BtnRunData, BtnAlarmData;

        public Historical_Data()
        {
            historical_Data = this;
            Text = Language.SelectLanguage("F_历史数据");
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3 };
            Controls.Add(table);
            // The out parameters assign the bar and label fields before any click handler can run.
            BtnRunData = AddRow(table, "历史运行数据", out uiProcessBar1, out Lab_HIs_Run_Per, out uiLabel9);
            BtnAlarmData = AddRow(table, "历史报警数据", out uiProcessBar2, out Lab_Alarm_HIs_Run_Per, out uiLabel10);
            // false picks run data and true picks alarm data.
            BtnRunData.Click += (s, e) => Download(false);
            BtnAlarmData.Click += (s, e) => Download(true);
        }

        /// <summary>
        /// With three columns, button, bar and percent fill one row, and header wraps to the next
        /// row spanning all three, so each call takes two rows.
        /// </summary>
        private static UIButton AddRow(TableLayoutPanel table, string name, out UIProcessBar bar, out UILabel percent, out UILabel header)
        {
            UIButton button = new UIButton { Text = name, AutoSize = true };
            bar = new UIProcessBar { Width = 400 };
            percent = new UILabel { AutoSize = true };
            header = new UILabel { AutoSize = true };
            table.Controls.Add(button);
            table.Controls.Add(bar);
            table.Controls.Add(percent);
            table.Controls.Add(header);
            table.SetColumnSpan(header, 3);
            return button;
        }

        /// <summary>
        /// 设定文件路径后在当前连接上开始下载。
        /// </summary>
        private void Download(bool alarm)
        {
            // BaseDirectory is the program's folder; CreateDirectory does nothing when the folder
            // already exists.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Record");
            Directory.CreateDirectory(folder);
            // The timestamp has one-second resolution, so two clicks of the same kind within one
            // second get the same file name.
            string file = Path.Combine(folder, (alarm ? "HistoryAlarm_" : "HistoryRun_") + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv");
            if (alarm)
                Program.global_data.History_Data_Alarm_FilePath = file;
            else
                Program.global_data.History_Data_Run_FilePath = file;
            // 1 is CAN and 2 is RS485; for any other value the path is stored but nothing is
            // downloaded.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1:
                    // 下载期间暂停 CAN 轮询
                    Program.global_data.GetHistoryFlage = true;
                    // Runs off the UI thread so the page stays responsive while the read blocks.
                    Task.Run(() =>
                    {
                        Process_Data_Task.Process_Read_History_Run_Data(alarm ? 0x763u : 0x762u);
                        // Cleared only after the read returns; the success tip follows for 1000
                        // ms.
                        Program.global_data.GetHistoryFlage = false;
                        Process_CAN_Data.uIPage.ShowSuccessTip(Language.SelectLanguage(alarm
                            ? "H_恭喜您,历史报警数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看"
                            : "H_恭喜您,历史运行数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看"), 1000);
                    });
                    break;
                case 2:
                    // The RS485 thread does the download, so this returns at once.
                    Program.global_data.RS485_Data_Set_Item = alarm ? RS485_Set_Item.Read_History_Alarm_Data : RS485_Set_Item.Read_History_Run_Data;
                    break;
            }
        }
    }
}
