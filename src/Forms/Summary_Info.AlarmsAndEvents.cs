/*
 * Refreshes a battery summary page from the shared Program.bms_rev_basic_info and
 * Program.global_data on each timer tick. UpdateAlarm turns the two alarm bitmasks (Alarm_First,
 * Alarm_Second) into a level text, per-label colours and a type string. UpdateScrolling then
 * chooses the status-line message and colour from a counter, the recording flag and that level
 * text. Click handlers start or stop real-time CSV recording through Program.realtime_save, change
 * the row split of tableLayoutPanel1, and copy cell voltages to the clipboard. Temperature item
 * names come from a language-specific JSON file, and the process exits if that file cannot be
 * read.
 */
using System;
using Sunny.UI; //工具包

using System.IO;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Drawing.Drawing2D;
using System.Windows.Forms;
using HZH_Controls.Controls;
using BradaVex.Class;
using DataGridViewCellStyle = System.Windows.Forms.DataGridViewCellStyle;


namespace BradaVex.Forms
{
    public partial class Summary_Info : UIPage
    {
        

        /// <summary>
        /// Static, so all Summary_Info pages share one scrolling text colour.
        /// </summary>
        static Color ScrollingText_Color = Color.FromArgb(80, 160, 255);

        // ------------------------- 定时器 -------------------------------------------------
        private void Timer_1000_Tick(object sender, EventArgs e)
        {
            // UpdateAlarm has to run before UpdateScrolling because the scrolling text reads the
            // Alarm_Level it writes in this same tick.
            UpdateBaseInfo();
            UpdateCell();
            UpdateTemp();
            UpdateInputOutput();
            UpdateAlarm();

            UpdateScrolling();
            // The text and colour are copied after UpdateScrolling so the label shows this tick's
            // choice. On a tick where UpdateScrolling only resets its counter, neither field
            // changes, so the previous message and colour are shown again.
            ScrollingText_RealTime.Text = ScrollingText_RightNow;
            ScrollingText_RealTime.ForeColor = ScrollingText_Color;
        }

        // ------------------------- 报警数据更新 ---------------------------------------------
        public void UpdateAlarm()
        {
            // Language 1 selects the English level texts and any other value selects the Chinese
            // ones. The per-label colouring loop is the same in both branches.
            if (Program.global_data.Language == 1)
            {
                // Level one has priority: if any bit of Alarm_First is set, the level is level one
                // even when Alarm_Second also has bits set. Example: Alarm_First = 0 and
                // Alarm_Second = 0x4 gives "Level 2 Alarm".
                if (Program.bms_rev_basic_info.Alarm_First != 0)
                {
                    Program.bms_rev_basic_info.Alarm_Level = "Level 1 Alarm";
                }
                else if (Program.bms_rev_basic_info.Alarm_Second != 0)
                {
                    Program.bms_rev_basic_info.Alarm_Level = "Level 2 Alarm";
                }
                else
                {
                    Program.bms_rev_basic_info.Alarm_Level = "No Alarm";// 无报警
                }

                // Bit i of each mask drives alarmList[i], and Alarm_First is tested first, so a
                // bit set in both masks shows red. Example: Alarm_First = 0x1 and Alarm_Second =
                // 0x5 make label 0 red, label 2 yellow and label 1 transparent.
                for (int i = 0; i < alarmList.Count; i++)
                {
                    if (((Program.bms_rev_basic_info.Alarm_First >> i) & 1) == 1) // 一级报警
                    {
                        UpdateLabelBackground(alarmList[i], Color.Red);
                    }
                    else if (((Program.bms_rev_basic_info.Alarm_Second >> i) & 1) == 1) // 二级报警
                    {
                        UpdateLabelBackground(alarmList[i], Color.Yellow);
                    }
                    else // 无报警
                    {
                        UpdateLabelBackground(alarmList[i], Color.Transparent);
                    }
                }

            }
            else
            {
                if (Program.bms_rev_basic_info.Alarm_First != 0)
                {
                    Program.bms_rev_basic_info.Alarm_Level = "一级报警";
                }
                else if (Program.bms_rev_basic_info.Alarm_Second != 0)
                {
                    Program.bms_rev_basic_info.Alarm_Level = "二级报警";
                }
                else
                {
                    Program.bms_rev_basic_info.Alarm_Level = "无报警";// 无报警
                }

                for (int i = 0; i < alarmList.Count; i++)
                {
                    if (((Program.bms_rev_basic_info.Alarm_First >> i) & 1) == 1) // 一级报警
                    {
                        UpdateLabelBackground(alarmList[i], Color.Red);
                    }
                    else if (((Program.bms_rev_basic_info.Alarm_Second >> i) & 1) == 1) // 二级报警
                    {
                        UpdateLabelBackground(alarmList[i], Color.Yellow);
                    }
                    else // 无报警
                    {
                        UpdateLabelBackground(alarmList[i], Color.Transparent);
                    }
                }

            }


            // Alarm_Type is rebuilt from null on every call, so it never keeps entries from
            // earlier ticks. Appending to a null string with += starts from empty text, and if no
            // listed bit is set the field stays null. These texts are Chinese whatever the
            // Language value, and each one ends with '-'.
            Program.bms_rev_basic_info.Alarm_Type = null;


            // A bit counts if it is set in either mask; level does not matter here. Example:
            // Alarm_First bit 0 and Alarm_Second bit 3 give "总压低压报警-单体过压报警-". Entries are appended
            // in bit order.
            if ((((Program.bms_rev_basic_info.Alarm_First >> 0) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 0) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "总压低压报警-"; // 0
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 1) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 1) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "总压过压报警-"; // 1
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 2) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 2) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "单体欠压报警-";//2
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 3) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 3) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "单体过压报警-";//3
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 4) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 4) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "环境温度高告警-";//4
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 5) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 5) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "环境温度低报警-";//5
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 6) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 6) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "放电过流报警-";//6
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 7) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 7) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "充电过流报警-";//7
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 8) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 8) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "SOC 报警-"; // 8
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 9) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 9) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "压差过大报警-"; // 9
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 11) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 11) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "充电高温报警-"; // 11
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 12) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 12) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "充电低温报警-"; // 12
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 13) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 13) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "放电高温报警-"; // 13
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 14) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 14) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "放电低温告警-";   // 14
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 15) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 15) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "短路报警-";       // 15
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 16) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 16) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "MOS 温度报警-"; // 16
            }
            if ((((Program.bms_rev_basic_info.Alarm_First >> 17) & 1) == 1) || (((Program.bms_rev_basic_info.Alarm_Second >> 17) & 1) == 1))
            {
                Program.bms_rev_basic_info.Alarm_Type += "温差过大报警-"; // 17
            }

        }

       
        // ------------------------- 滚动文本数据更新 -----------------------------------------
        public void UpdateScrolling()
        {
            // 数据记录信息
            if ((ScrollingText_Times >= 0) && (ScrollingText_Times < 10))
            {
                // Counter values 0 to 9 show the recording message. Index 1 of each message array
                // is used while real-time saving runs and index 0 when it is idle.
                // Nova_Or_Client_Use_Flag 0 picks the plain arrays, and any other value picks the
                // Client arrays.
                if (Program.global_data.RealTime_Save_Status) // 数据保存启动
                {
                    if (Program.global_data.Nova_Or_Client_Use_Flag == 0)
                    {
                        if (Program.global_data.Language == 1)
                        {
                            ScrollingText_RightNow = ScrollingText_Item_Save_EN[1];
                        }
                        else
                        {
                            ScrollingText_RightNow = ScrollingText_Item_Save_CH[1];
                        }
                    }
                    else
                    {
                        if (Program.global_data.Language == 1)
                        {
                            ScrollingText_RightNow = ScrollingText_Item_Save_Client_EN[1];
                        }
                        else
                        {
                            ScrollingText_RightNow = ScrollingText_Item_Save_Client_CH[1];
                        }
                    }


                    // This warm colour marks that recording is active. Because ScrollingText_Color
                    // is static, it also changes the colour on every other Summary_Info page.
                    ScrollingText_Color = Color.FromArgb(255, 192, 128);
                }
                else
                {
                    if (Program.global_data.Nova_Or_Client_Use_Flag == 0)
                    {
                        if (Program.global_data.Language == 1)
                        {
                            ScrollingText_RightNow = ScrollingText_Item_Save_EN[0];
                        }
                        else
                        {
                            ScrollingText_RightNow = ScrollingText_Item_Save_CH[0];
                        }
                    }
                    else
                    {
                        if (Program.global_data.Language == 1)
                        {
                            ScrollingText_RightNow = ScrollingText_Item_Save_Client_EN[0];
                        }
                        else
                        {
                            ScrollingText_RightNow = ScrollingText_Item_Save_Client_CH[0];
                        }
                    }

                    // Idle recording uses the same blue as the initial static colour.
                    ScrollingText_Color = Color.FromArgb(80, 160, 255);
                }
            }
            else if ((ScrollingText_Times >= 10) && (ScrollingText_Times < 20))
            {
                // The comparison uses the localized no-alarm text, so it only holds when that text
                // matches what UpdateAlarm wrote for the current language.
                if (Program.bms_rev_basic_info.Alarm_Level != Class.Language.SelectLanguage("S_无报警"))
                {
                    if (Program.global_data.Language == 1)
                    {
                        ScrollingText_RightNow = ScrollingText_Item_Alarm_EN[1];
                    }
                    else
                    {
                        ScrollingText_RightNow = ScrollingText_Item_Alarm_CH[1];
                    }

                    // Red marks an active alarm level. The timer handler copies this colour to the
                    // label on the same tick.
                    ScrollingText_Color = Color.Red;
                }
                else
                {
                    if (Program.global_data.Language == 1)
                    {
                        ScrollingText_RightNow = ScrollingText_Item_Alarm_EN[0];
                    }
                    else
                    {
                        ScrollingText_RightNow = ScrollingText_Item_Alarm_CH[0];
                    }

                    ScrollingText_Color = Color.FromArgb(80, 160, 255);
                }
            }
            else
            {
                // Any counter value outside 0 to 19 resets it to 0 without picking a new message,
                // so the label keeps the previous text and colour for this tick. The next call
                // with counter 0 shows the recording message again.
                ScrollingText_Times = 0;
            }
        }

        // ---------------------- 总压单体最高最低最大最小、总温最高低最大最小提取 --------------
        void Calculate_MaxMin_Vol_And_Position()
        {
            // The maximum starts at 0 and the minimum at 0xffff (65535), so the first cell
            // replaces both. The strict comparisons keep the earliest index on ties. Example:
            // Cell_Vol {3300, 3320, 3290, 3320} gives MaxVol 3320 at index 1 and MinVol 3290 at
            // index 2.
            int MaxVol = 0, MaxVolNum = 0;
            int MinVol = 0xffff, MinVolNum = 0;

            for (int i = 0; i < Program.bms_rev_basic_info.BatCount; i++)
            {
                if (MaxVol < Program.bms_rev_basic_info.Cell_Vol[i])
                {
                    MaxVol = Program.bms_rev_basic_info.Cell_Vol[i];// 求出最大单体电压
                    MaxVolNum = i;
                }

                if (MinVol > Program.bms_rev_basic_info.Cell_Vol[i])
                {
                    MinVol = Program.bms_rev_basic_info.Cell_Vol[i];// 求出最小单体电压
                    MinVolNum = i;
                }

                // The results are written inside the loop, so after the last iteration they hold
                // the final values. When BatCount is 0 the loop does not run and the previous
                // values stay as they were.
                Program.bms_rev_basic_info.MaxVol = MaxVol;
                Program.bms_rev_basic_info.MinVol = MinVol;
                Program.bms_rev_basic_info.MaxVolNum = MaxVolNum;
                Program.bms_rev_basic_info.MinVolNum = MinVolNum;
            }
        }

        /// <summary>
        /// Runs the same scan as the voltage version over the first TempCount entries of Temp_Tot,
        /// with the same starting values, tie rule and zero-count behaviour. Example: Temp_Tot {25,
        /// 31, 19} gives MaxTemp 31 at index 1 and MinTemp 19 at index 2.
        /// </summary>
        void Calculate_MaxMin_Temp_And_Position()
        {
            int MaxTemp = 0, MaxTempNum = 0;
            int MinTemp = 0xffff, MinTempNum = 0;

            for (int i = 0; i < Program.bms_rev_basic_info.TempCount; i++)
            {
                if (MaxTemp < Program.bms_rev_basic_info.Temp_Tot[i])
                {
                    MaxTemp = Program.bms_rev_basic_info.Temp_Tot[i];// 求出最高温度
                    MaxTempNum = i;
                }

                if (MinTemp > Program.bms_rev_basic_info.Temp_Tot[i])
                {
                    MinTemp = Program.bms_rev_basic_info.Temp_Tot[i];// 求出最低温度
                    MinTempNum = i;
                }

                Program.bms_rev_basic_info.MaxTemp = MaxTemp;
                Program.bms_rev_basic_info.MinTemp = MinTemp;
                Program.bms_rev_basic_info.MaxTempNum = MaxTempNum;
                Program.bms_rev_basic_info.MinTempNum = MinTempNum;
            }
        }

        /***************** 各温度页文字初始化 ***************/
        void Temp_Name_Initialization()
        {
            string name=null;

            // Language 1 loads the English name file and any other value loads the Chinese one.
            // Both are relative paths, so they resolve against the process working directory.
            if (Program.global_data.Language == 1)
            {
                name = "Summary_Info_Temp_Name_EN.txt";
            }
            else
            {
                name = "Summary_Info_Temp_Name_CH.txt";
            }


            // Any failure in this block lands in the catch below: a missing file, text that is not
            // a JSON object (the JObject cast fails), a missing key (the indexer gives null and
            // ToString throws), or a count that is not an integer.
            try
            {
                //从文件中读取出字符串
                string fileText = File.ReadAllText(name);
                //将字符串转换为Json数据
                JObject json = (JObject)JsonConvert.DeserializeObject(fileText);

                // The count is read separately from the names, and all thirty-two keys T1 to T32
                // must exist whatever the count is. Basic_Item_Temp must have room for at least 32
                // entries, or the later assignments throw and end in the catch.
                Basic_Item_Temp_Num = int.Parse(json["温度个数"].ToString());
                Basic_Item_Temp[0] = json["T1"].ToString();
                Basic_Item_Temp[1] = json["T2"].ToString();
                Basic_Item_Temp[2] = json["T3"].ToString();
                Basic_Item_Temp[3] = json["T4"].ToString();
                Basic_Item_Temp[4] = json["T5"].ToString();
                Basic_Item_Temp[5] = json["T6"].ToString();
                Basic_Item_Temp[6] = json["T7"].ToString();
                Basic_Item_Temp[7] = json["T8"].ToString();
                Basic_Item_Temp[8] = json["T9"].ToString();
                Basic_Item_Temp[9] = json["T10"].ToString();
                Basic_Item_Temp[10] = json["T11"].ToString();
                Basic_Item_Temp[11] = json["T12"].ToString();
                Basic_Item_Temp[12] = json["T13"].ToString();
                Basic_Item_Temp[13] = json["T14"].ToString();
                Basic_Item_Temp[14] = json["T15"].ToString();
                Basic_Item_Temp[15] = json["T16"].ToString();
                Basic_Item_Temp[16] = json["T17"].ToString();
                Basic_Item_Temp[17] = json["T18"].ToString();
                Basic_Item_Temp[18] = json["T19"].ToString();
                Basic_Item_Temp[19] = json["T20"].ToString();
                Basic_Item_Temp[20] = json["T21"].ToString();
                Basic_Item_Temp[21] = json["T22"].ToString();
                Basic_Item_Temp[22] = json["T23"].ToString();
                Basic_Item_Temp[23] = json["T24"].ToString();
                Basic_Item_Temp[24] = json["T25"].ToString();
                Basic_Item_Temp[25] = json["T26"].ToString();
                Basic_Item_Temp[26] = json["T27"].ToString();
                Basic_Item_Temp[27] = json["T28"].ToString();
                Basic_Item_Temp[28] = json["T29"].ToString();
                Basic_Item_Temp[29] = json["T30"].ToString();
                Basic_Item_Temp[30] = json["T31"].ToString();
                Basic_Item_Temp[31] = json["T32"].ToString();
            }
            catch
            {
                // The process ends with exit code 0 after the message box is closed, so the page
                // never runs with missing temperature names.
                MessageBox.Show("配置文件错误");
                Environment.Exit(0);
            }

        }

        // ------------- 将实时数据保存到文件中 ------------
        private void ScrollingText_RealTime_Click(object sender, EventArgs e)
        {
            // Each click toggles recording based on the shared RealTime_Save_Status flag: when it
            // is off, the click asks for a file, and when it is on, the click stops recording.
            if (Program.global_data.RealTime_Save_Status == false)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "所有文件(*.csv)|*.csv";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;



                // If the dialog is cancelled nothing changes and recording stays off. The CSV
                // filter only limits what the dialog lists and suggests as the extension.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // FileName from SaveFileDialog is a full path.
                    Program.realtime_save.localFilePath = saveFileDialog1.FileName.ToString();
                    // For example, C:\data\log.csv gives fileNameExt "log.csv" and FilePath
                    // "C:\data" (/tmp/log.csv: "log.csv" and "/tmp").
                    Program.realtime_save.fileNameExt = Path.GetFileName(Program.realtime_save.localFilePath);
                    Program.realtime_save.FilePath = Path.GetDirectoryName(Program.realtime_save.localFilePath);

                    // The flag is set before the save thread starts, so UpdateScrolling shows the
                    // recording message from the next tick.
                    Program.global_data.RealTime_Save_Status = true;
                    // 启动实时线程
                    Program.realtime_save.Process_RealTime_Save_Thread();


                }
              
            }
            else
            {
                // The flag is cleared before the stop call, so the status line switches back to
                // the idle message even while the thread is shutting down.
                Program.global_data.RealTime_Save_Status = false;
                // 关闭实时线程
                Program.realtime_save.Process_RealTime_Save_Abort_Thread();

            }

            
        }

        // ---------------------------- 语言更新 ---------------------
        void Language_Update()
        {
            // Each control text is looked up by key from Class.Language. The grids must already
            // have the column indices used here (0 to 1 for the basic grid and the temperature
            // grid, 0 to 2 for the voltage grid), or the indexer throws.
            LabVol.Text = Class.Language.SelectLanguage("S_电压");
            LabCur.Text = Class.Language.SelectLanguage("S_电流");
            LabUserCode.Text = Class.Language.SelectLanguage("S_用户编码");
            DataGridView_Basic_Info.Columns[0].HeaderCell.Value = Class.Language.SelectLanguage("S_项目名称");
            DataGridView_Basic_Info.Columns[1].HeaderCell.Value = Class.Language.SelectLanguage("S_数据");

            uiGroupBox2.Text = Class.Language.SelectLanguage("S_电压信息");
            DataGridView_Cell_Vol.Columns[0].HeaderCell.Value = Class.Language.SelectLanguage("S_单体名称");
            DataGridView_Cell_Vol.Columns[1].HeaderCell.Value = Class.Language.SelectLanguage("S_数据(mV)");
            DataGridView_Cell_Vol.Columns[2].HeaderCell.Value = Class.Language.SelectLanguage("S_备注");


            uiGroupBox3.Text = Class.Language.SelectLanguage("S_温度信息");
            DataGridView_Temp.Columns[0].HeaderCell.Value = Class.Language.SelectLanguage("S_温度名称");
            DataGridView_Temp.Columns[1].HeaderCell.Value = Class.Language.SelectLanguage("S_数值(℃)");

            uiGroupBox4.Text = Class.Language.SelectLanguage("S_状态信息_主页");

            uiGroupBox6.Text= Class.Language.SelectLanguage("S_输入状态");
            CheckBox_InputStatus_1.Text= Class.Language.SelectLanguage("S_充电器检测");
            CheckBox_InputStatus_2.Text= Class.Language.SelectLanguage("S_负载检测");
            CheckBox_InputStatus_3.Text= Class.Language.SelectLanguage("S_开关检测");
            CheckBox_InputStatus_4.Text = Class.Language.SelectLanguage("S_DI检测");
            CheckBox_InputStatus_5.Text = Class.Language.SelectLanguage("S_通信唤醒检测");
            CheckBox_InputStatus_6.Text = Class.Language.SelectLanguage("S_显示屏开关检测");
            CheckBox_InputStatus_7.Text = Class.Language.SelectLanguage("S_远程控制充电MOS状态");
            CheckBox_InputStatus_8.Text = Class.Language.SelectLanguage("S_远程控制放电MOS状态");

            uiGroupBox7.Text = Class.Language.SelectLanguage("S_输出状态");
            uiLabel31.Text = Class.Language.SelectLanguage("S_充电MOS");
            uiLabel32.Text = Class.Language.SelectLanguage("S_放电MOS");
            uiLabel33.Text = Class.Language.SelectLanguage("S_预充MOS");
            uiLabel34.Text = Class.Language.SelectLanguage("S_加热MOS");

            uiGroupBox8.Text = Class.Language.SelectLanguage("S_报警状态");
        }

     

     

      

        private void DataGridView_Cell_Vol_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void uiCheckBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

      

       

        private void Summary_Info_Load(object sender, EventArgs e)
        {

        }

        private void uiCheckBox1_MouseEnter(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Runs the same toggle as ScrollingText_RealTime_Click on the same global flag, so either
        /// control can start recording and either can stop it.
        /// </summary>
        private void uiCheckBox1_Click(object sender, EventArgs e)
        {
            if (Program.global_data.RealTime_Save_Status == false)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "所有文件(*.csv)|*.csv";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;



                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    Program.realtime_save.localFilePath = saveFileDialog1.FileName.ToString();
                    Program.realtime_save.fileNameExt = Path.GetFileName(Program.realtime_save.localFilePath);
                    Program.realtime_save.FilePath = Path.GetDirectoryName(Program.realtime_save.localFilePath);

                    Program.global_data.RealTime_Save_Status = true;
                    // 启动实时线程
                    Program.realtime_save.Process_RealTime_Save_Thread();


                }

            }
            else
            {
                Program.global_data.RealTime_Save_Status = false;
                // 关闭实时线程
                Program.realtime_save.Process_RealTime_Save_Abort_Thread();

            }
        }

        /// <summary>
        /// Cells in columns 1, 3 and 5 get the page's standard blue text. Cells in any other column
        /// keep their normal style.
        /// </summary>
        private void DataGridView_Basic_Info_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                case 1:
                {
                    e.CellStyle.ForeColor = Color.FromArgb(80, 160, 255);
                    break;
                }
                case 3:
                {
                    e.CellStyle.ForeColor = Color.FromArgb(80, 160, 255);
                    break;
                }

                case 5:
                {
                    e.CellStyle.ForeColor = Color.FromArgb(80, 160, 255);
                    break;
                }

                default:
                {
                    break;
                }
                    
            }
        }

        /// <summary>
        /// Row 0 gets 0 percent and row 1 gets 100 percent, so only the second row is visible. Both
        /// rows switch to Percent sizing first, so the heights act as shares of the panel.
        /// </summary>
        private void pictureBox21_Click(object sender, EventArgs e)
        {
            tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Percent;
            tableLayoutPanel1.RowStyles[0].Height = 0F;//定义行高  
            tableLayoutPanel1.RowStyles[1].SizeType = SizeType.Percent;
            tableLayoutPanel1.RowStyles[1].Height = 100F;//定义行高
        }

        /// <summary>
        /// Reverses the split: row 0 gets 100 percent and row 1 is collapsed to 0.
        /// </summary>
        private void pictureBox20_Click(object sender, EventArgs e)
        {
            tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Percent;
            tableLayoutPanel1.RowStyles[0].Height = 100F;//定义行高  
            tableLayoutPanel1.RowStyles[1].SizeType = SizeType.Percent;
            tableLayoutPanel1.RowStyles[1].Height = 0F;//定义行高
        }

        /// <summary>
        /// Gives both rows space, 40 percent for row 0 and 60 percent for row 1.
        /// </summary>
        private void pictureBox22_Click(object sender, EventArgs e)
        {
            tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Percent;
            tableLayoutPanel1.RowStyles[0].Height = 40F;//定义行高  
            tableLayoutPanel1.RowStyles[1].SizeType = SizeType.Percent;
            tableLayoutPanel1.RowStyles[1].Height = 60F;//定义行高
        }

        private void DataGridView_Basic_Info_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

        }

        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

        }

        /// <summary>
        /// Selected cells take their normal colours, so selection leaves no visible highlight.
        /// Header cells have a row or column index of -1 and are skipped.
        /// </summary>
        private void DataGridView_Cell_Vol_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0))
            {
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        /// <summary>
        /// Collects column 1 and column 3 of every row, in row order, numbering each non-empty
        /// value. Example: a first row with 3300 and 3310 gives "1: 3300\r\n2: 3310\r\n".
        /// </summary>
        private void uiGroupBox2_Click(object sender, EventArgs e)
        {
            string text = "";
            int number = 0;

            for (int i = 0; i < DataGridView_Cell_Vol.Rows.Count; i++)
            {
                // Equals("") is true only for an empty string value, so non-string values that are
                // not null are always copied. Cells[3] requires the grid to have at least four
                // columns.
                if (DataGridView_Cell_Vol.Rows[i].Cells[1].Value != null && !DataGridView_Cell_Vol.Rows[i].Cells[1].Value.Equals(""))
                {
                    text += string.Format("{0}: {1}\r\n", ++number, DataGridView_Cell_Vol.Rows[i].Cells[1].Value);
                }
                if (DataGridView_Cell_Vol.Rows[i].Cells[3].Value != null && !DataGridView_Cell_Vol.Rows[i].Cells[3].Value.Equals(""))
                {
                    text += string.Format("{0}: {1}\r\n", ++number, DataGridView_Cell_Vol.Rows[i].Cells[3].Value);
                }
            }

            // Clipboard.SetText throws on an empty string, so nothing is copied when no cell held
            // a value.
            if (!string.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }

        /// <summary>
        /// The designer container in components is released only on an explicit Dispose call
        /// (disposing true). The base UIPage always gets its own Dispose call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
