/*
 * Sets up a battery summary page. The constructor publishes the instance through a static field
 * and applies the language and temperature-name setup. It then formats three read-only grids and
 * binds 23 alarm labels to translated alarm names. Label tables are resolved through
 * SelectLanguage when the field initializers run, which is before any constructor step, and grid
 * columns are sized by DistributeColumnWidths from each grid's current width.
 * UpdateLabelBackground lets other threads recolour a label, and when the main window exists at
 * construction its checkbox click is routed to this page.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BradaVex.Class;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;
using System.Windows.Forms;

namespace BradaVex.Forms
{
    public partial class Summary_Info : Sunny.UI.UIPage
    {
        /// <summary>
        /// Set at the start of the constructor, so it holds the most recently constructed page;
        /// creating a second page replaces the reference.
        /// </summary>
        public static Summary_Info summary_Info;
        /// <summary>
        /// Filled once in the constructor so that index i holds the control named alarmInfo(i+1),
        /// which lines index i up with Basic_Item_Alarm_CH[i].
        /// </summary>
        private List<Label> alarmList;
        private BindingSource bindingSource1;
        private Sunny.UI.UIGroupBox uiGroupBox6;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel13;
        private Sunny.UI.UICheckBox CheckBox_InputStatus_8;
        private Sunny.UI.UICheckBox CheckBox_InputStatus_7;
        private Sunny.UI.UICheckBox CheckBox_InputStatus_6;
        private Sunny.UI.UICheckBox CheckBox_InputStatus_5;
        private Sunny.UI.UICheckBox CheckBox_InputStatus_4;
        private Sunny.UI.UICheckBox CheckBox_InputStatus_3;
        private Sunny.UI.UICheckBox CheckBox_InputStatus_2;
        private Sunny.UI.UICheckBox CheckBox_InputStatus_1;
        private Sunny.UI.UIGroupBox uiGroupBox8;
        private System.Windows.Forms.Timer Timer_1000;
        private TableLayoutPanel tableLayoutPanel1;
        private Sunny.UI.UIGroupBox uiGroupBox4;
        private TableLayoutPanel tableLayoutPanel4;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel2;
        private Sunny.UI.UIGroupBox uiGroupBox2;
        private Sunny.UI.UIDataGridView DataGridView_Cell_Vol;
        private Sunny.UI.UIGroupBox uiGroupBox3;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel3;
        private Sunny.UI.UIDataGridView DataGridView_Temp;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        public Sunny.UI.UIDataGridView DataGridView_Basic_Info;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel5;
        private PictureBox pictureBox22;
        private PictureBox pictureBox21;
        private PictureBox pictureBox20;
        private Sunny.UI.UIGroupBox uiGroupBox7;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel14;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel7;
        private HZH_Controls.Controls.UCSignalLamp SignalLamp_OutputStatus_1;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel23;
        private HZH_Controls.Controls.UCSignalLamp SignalLamp_OutputStatus_3;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel22;
        private HZH_Controls.Controls.UCSignalLamp SignalLamp_OutputStatus_2;
        private Sunny.UI.UILabel uiLabel32;
        private Sunny.UI.UILabel uiLabel33;
        private Sunny.UI.UILabel uiLabel34;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel18;
        private HZH_Controls.Controls.UCSignalLamp SignalLamp_OutputStatus_4;
        private Sunny.UI.UILabel uiLabel31;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn 电压;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column7;
        private TableLayoutPanel tableLayoutPanel6;
        private Sunny.UI.UIMarkLabel LabVol;
        private Sunny.UI.UIMarkLabel LabCur;
        private Sunny.UI.UIMarkLabel uiMarkLabel3;
        private Sunny.UI.UILabel lab_V;
        private Sunny.UI.UILabel lab_A;
        private Sunny.UI.UILabel lab_SOC;
        private Sunny.UI.UIMarkLabel uiMarkLabel4;
        private Sunny.UI.UILabel LabPackSn;
        private Sunny.UI.UILabel LabBmsSn;
        private Sunny.UI.UIMarkLabel uiMarkLabel5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private Sunny.UI.UIMarkLabel LabUserCode;
        private Sunny.UI.UILabel LabBarCode;
        private Sunny.UI.UILabel LabMAC;
        private Sunny.UI.UIMarkLabel uiMarkLabel9;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel6;
        private Label alarmInfo22;
        private Label alarmInfo21;
        private Label alarmInfo20;
        private Label alarmInfo19;
        private Label alarmInfo18;
        private Label alarmInfo1;
        private Label alarmInfo3;
        private Label alarmInfo5;
        private Label alarmInfo7;
        private Label alarmInfo9;
        private Label alarmInfo11;
        private Label alarmInfo13;
        private Label alarmInfo2;
        private Label alarmInfo4;
        private Label alarmInfo6;
        private Label alarmInfo8;
        private Label alarmInfo10;
        private Label alarmInfo12;
        private Label alarmInfo14;
        private Label alarmInfo15;
        private Label alarmInfo17;
        private Label alarmInfo16;
        private Label alarmInfo23;
        /// <summary>
        /// Callable from any thread. Off the UI thread it re-enters itself through Invoke, which
        /// blocks the caller until the UI thread has applied the colour; on the UI thread
        /// InvokeRequired is false, so it sets BackColor directly.
        /// </summary>
        public void UpdateLabelBackground(Label label, Color color)
        {
            if (label.InvokeRequired)
            {
                // 在控件的线程中调用此方法  
                label.Invoke(new Action<Label, Color>(UpdateLabelBackground), label, color);
            }
            else
            {
                // 在这里可以直接更新控件  
                label.BackColor = color;
            }
        }

        private object lockObject = new object();
        /// <summary>
        /// Fixed arrays of 255 flags, all false at creation; only indexes 0 to 254 are valid, and
        /// any higher index throws IndexOutOfRangeException.
        /// </summary>
        public bool[] isCellAbnormal = new bool[255];
        public bool[] isTempAbnormal = new bool[255];

        /// <summary>
        /// Holds 42 names in a fixed order: six cell temperatures, two ambient temperatures, MOS_C
        /// and MOS_D, then 32 numbered others.
        /// </summary>
        private readonly string[] Basic_Item_T = {
            "电芯温度01:","电芯温度02:","电芯温度03:","电芯温度04:","电芯温度05:","电芯温度06:",
            "环境温度01:","环境温度02:","MOS_C:","MOS_D:","其他温度01:","其他温度02:","其他温度03:","其他温度04:",
            "其他温度05:","其他温度06:","其他温度07:","其他温度08:","其他温度09:","其他温度10:","其他温度11:","其他温度12:",
            "其他温度13:","其他温度14:","其他温度15:","其他温度16:","其他温度17:","其他温度18:","其他温度19:","其他温度20:",
            "其他温度21:","其他温度22:","其他温度23:","其他温度24:","其他温度25:","其他温度26:","其他温度27:","其他温度28:",
            "其他温度29:","其他温度30:","其他温度31:","其他温度32:"
        };
        /// <summary>
        /// Holds 34 entries, and most are passed through SelectLanguage while the field
        /// initializers run, so the language in effect at construction is what the grid shows. A
        /// few entries are literal strings that skip translation. InitGridView_Basic_Info sizes its
        /// rows from this array's length.
        /// </summary>
        private readonly string[] Basic_Item_Info_CH =
            {
            BradaVex.Class.Language.SelectLanguage("S_电池状态"),BradaVex.Class.Language.SelectLanguage("S_单体串数"),BradaVex.Class.Language.SelectLanguage("S_单体压差"),BradaVex.Class.Language.SelectLanguage("S_最大温差"),
            BradaVex.Class.Language.SelectLanguage("S_循环次数"),BradaVex.Class.Language.SelectLanguage("S_当前容量"),BradaVex.Class.Language.SelectLanguage("S_设计容量"),BradaVex.Class.Language.SelectLanguage("S_软件版本"),
            BradaVex.Class.Language.SelectLanguage("S_软件功能版本"),BradaVex.Class.Language.SelectLanguage("S_PCB批次"),BradaVex.Class.Language.SelectLanguage("S_项目号"),BradaVex.Class.Language.SelectLanguage("S_型号"),
            BradaVex.Class.Language.SelectLanguage("S_出厂模式"),BradaVex.Class.Language.SelectLanguage("S_上位机解析精度"),BradaVex.Class.Language.SelectLanguage("S_绝缘阻值"),BradaVex.Class.Language.SelectLanguage("S_报警级别"),
            BradaVex.Class.Language.SelectLanguage("S_累计放电容量"),BradaVex.Class.Language.SelectLanguage("S_累计充电容量"),BradaVex.Class.Language.SelectLanguage("S_SOH"),
            BradaVex.Class.Language.SelectLanguage("S_IMEI"),BradaVex.Class.Language.SelectLanguage("S_ICCID"),BradaVex.Class.Language.SelectLanguage("S_最大单体位置"),
            BradaVex.Class.Language.SelectLanguage("S_最小单体位置"),BradaVex.Class.Language.SelectLanguage("S_最大温度位置"),
            BradaVex.Class.Language.SelectLanguage("S_最小温度位置"),"TotalVol1","TotalVol2","SIM卡识别状态","4G联网状态","CSQ","GPS卫星数","时间同步标志","06帧预留",
            BradaVex.Class.Language.SelectLanguage("S_硬件版本")};
        private readonly string[] Basic_Item_Info_EN =
            {
            "Total Voltage:","Total Current:","Battery Status:","Cell Numbers:","Cell VolDiff:","Max TempDiff:","CycleTimes:","Current Capacity:","Design Capacity:","Software Version:","Hardware Version:","BMS_SN:",
            "PACK_SN:","PCB Batch:","Manufacturers:","Model:","Factory Mode:"};
        private int Basic_Item_Temp_Num = 0;

        private string[] Basic_Item_Temp = new string[40];

        private readonly string[] Basic_Item_Alarm_EN = { "Low Total Voltage", "High Total Voltage", "Low Cell Voltage", "High Cell Voltage", "High Envi Temp", "Low Envi Temp", "Discharge Overcurrent", "Charge Overcurrent",
            "Low SOC", "Large Diff Cell", "Reserved", "High Charge Temp", "Low Charge Temp", "High Discharge Temp", "Low Discharge Temp", "Short Circuit",
            "High MOS Temp", "Large Diff Temp", "Other Alarm"
        };
        /// <summary>
        /// Holds 23 entries, 22 translated through SelectLanguage at field initialization plus one
        /// literal string. Its length drives both constructor loops over the alarm labels.
        /// </summary>
        private readonly string[] Basic_Item_Alarm_CH = {BradaVex.Class.Language.SelectLanguage("S_总压过低"),BradaVex.Class.Language.SelectLanguage("S_总压过高"),BradaVex.Class.Language.SelectLanguage("S_单体过低"),
            BradaVex.Class.Language.SelectLanguage("S_单体过高"),BradaVex.Class.Language.SelectLanguage("S_环境高温"),BradaVex.Class.Language.SelectLanguage("S_环境低温"),BradaVex.Class.Language.SelectLanguage("S_放电过流"),
            BradaVex.Class.Language.SelectLanguage("S_充电过流"),BradaVex.Class.Language.SelectLanguage("S_SOC低"),BradaVex.Class.Language.SelectLanguage("S_单体压差报警"),
            BradaVex.Class.Language.SelectLanguage("S_断线检测"),BradaVex.Class.Language.SelectLanguage("S_充电高温"),BradaVex.Class.Language.SelectLanguage("S_充电低温"),BradaVex.Class.Language.SelectLanguage("S_放电高温"),
            BradaVex.Class.Language.SelectLanguage("S_放电低温"),BradaVex.Class.Language.SelectLanguage("S_短路"),BradaVex.Class.Language.SelectLanguage("S_MOS高温"),BradaVex.Class.Language.SelectLanguage("S_进水"),
            BradaVex.Class.Language.SelectLanguage("S_闲置"),BradaVex.Class.Language.SelectLanguage("S_离线"),BradaVex.Class.Language.SelectLanguage("S_电子围栏"),BradaVex.Class.Language.SelectLanguage("S_开盖"), "预充失败"};
        /// <summary>
        /// Index 0 is the prompt to start saving and index 1 is the text shown while saving; the
        /// _EN and _Client variants keep the same two-slot order.
        /// </summary>
        private readonly string[] ScrollingText_Item_Save_CH = new string[] {
            "欢迎使用示例科技电池监控系统，点击此处可对实时运行数据进行保存","实时数据保存中,再次点击可取消保存。"
        };

        private readonly string[] ScrollingText_Item_Save_EN = new string[] {
            "Welcome to use NOVA Battery monitoring system, click here to save the real-time running data.","In real-time data saving, click again to cancel the save."
        };

        private readonly string[] ScrollingText_Item_Save_Client_CH = new string[] {
            "欢迎使用电池数字化管理系统，点击此处可对实时运行数据进行保存","实时数据保存中,再次点击可取消保存"
        };

        private readonly string[] ScrollingText_Item_Save_Client_EN = new string[] {
            "Welcome to use the battery digital management system, click here to save the real-time running data.","In real-time data saving, click again to cancel the save."
        };

        /// <summary>
        /// Index 0 is the no-alarm message and index 1 the alarm message, in both language
        /// variants.
        /// </summary>
        private readonly string[] ScrollingText_Item_Alarm_CH = new string[] {
            "当前系统无报警,可正常使用！","当前系统有报警,请尽快查看！"
        };

        private readonly string[] ScrollingText_Item_Alarm_EN = new string[] {
            "The current system has no alarm and can be used normally！","The current system has an alarm, please check as soon as possible!"
        };

        private int ScrollingText_Times = 0;

        private string ScrollingText_RightNow = null;

        private System.ComponentModel.IContainer components = null;

        public Summary_Info()
        {
            // Assigned before the controls exist, so code reached during the rest of construction
            // can already find this page through summary_Info.
            summary_Info = this;

            // Must come before the Init calls below, because they dereference the grids and
            // columns that this call creates.
            InitializeComponent();

            Language_Update();
            Temp_Name_Initialization();
            InitGridView_Cell_Vol();
            InitGridView_Basic_Info();
            InitGridView_Temp_Info();

            alarmList = new List<Label>();

            // Labels are looked up by name, so the designer must contain alarmInfo1 up to
            // alarmInfoN, where N is the length of Basic_Item_Alarm_CH (23 here). The search is
            // recursive because the labels sit inside nested layout panels. If one is missing,
            // Find returns an empty array and found[0] throws.
            for (int i = 0; i < Basic_Item_Alarm_CH.Length; i++)
            {
                var found = this.Controls.Find("alarmInfo" + (i + 1).ToString(), true);
                alarmList.Add((Label)found[0]);
            }

            // The texts come from the Chinese-named table, whose entries already went through
            // SelectLanguage; the English alarm table is not read here.
            for (int i = 0; i < Basic_Item_Alarm_CH.Length; i++)
            {
                alarmList[i].Text = Basic_Item_Alarm_CH[i];
            }

            // The main window's recording checkbox toggles recording through this page, like the
            // banner. Click, not CheckedChanged: the timer mirrors the state into Checked.
            if (FCustomMain.fCustomMain != null)
            {
                // The handler is attached only if the main window already exists; a page built
                // before it gets no subscription.
                FCustomMain.fCustomMain.uiCheckBox1.Click += uiCheckBox1_Click;
            }
        }

        /// <summary>
        /// Gives the cell-voltage grid four equal columns and no visible selection colour. The
        /// selection colours are copied from DefaultCellStyle at this moment, so a later change to
        /// BackColor or ForeColor will not carry over to them.
        /// </summary>
        public void InitGridView_Cell_Vol()
        {
            // No row headers, read-only and no user-added row, so the grid shows only the rows
            // that code adds.
            this.DataGridView_Cell_Vol.RowHeadersVisible = false;
            this.DataGridView_Cell_Vol.EnableHeadersVisualStyles = false;
            this.DataGridView_Cell_Vol.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 12, FontStyle.Bold);
            this.DataGridView_Cell_Vol.AllowUserToResizeColumns = false;
            this.DataGridView_Cell_Vol.AllowUserToResizeRows = false;
            this.DataGridView_Cell_Vol.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DataGridView_Cell_Vol.ReadOnly = true;
            this.DataGridView_Cell_Vol.AllowUserToAddRows = false;
            this.DataGridView_Cell_Vol.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Four equal shares of the grid's width at this moment; for example, a width of 400
            // gives 100 per column.
            DistributeColumnWidths(DataGridView_Cell_Vol, 1, 1, 1, 1);
            // 设置选中时的背景颜色和前景颜色与普通状态相同  
            DataGridView_Cell_Vol.DefaultCellStyle.SelectionBackColor = DataGridView_Cell_Vol.DefaultCellStyle.BackColor;
            DataGridView_Cell_Vol.DefaultCellStyle.SelectionForeColor = DataGridView_Cell_Vol.DefaultCellStyle.ForeColor;
        }
        /// <summary>
        /// Writes the 34 translated item names into a grid three name cells wide. It must run only
        /// once, since each call adds another 12 rows but rewrites only the first 12.
        /// </summary>
        public void InitGridView_Basic_Info()
        {
            this.DataGridView_Basic_Info.RowHeadersVisible = false;
            this.DataGridView_Basic_Info.EnableHeadersVisualStyles = false;
            this.DataGridView_Basic_Info.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 12, FontStyle.Bold);
            // (34 + 2) / 3 = 12, the integer ceiling of 34 items at three per row. The rows must
            // exist before the loop, because the loop indexes Rows[row] directly.
            this.DataGridView_Basic_Info.Rows.Add((Basic_Item_Info_CH.Length + 2) / 3);
            this.DataGridView_Basic_Info.AllowUserToResizeColumns = false;
            this.DataGridView_Basic_Info.AllowUserToResizeRows = false;
            this.DataGridView_Basic_Info.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DataGridView_Basic_Info.ReadOnly = true;
            this.DataGridView_Basic_Info.AllowUserToAddRows = false;
            // Freezing column 0 keeps the first name column in view when the grid scrolls
            // horizontally.
            this.DataGridView_Basic_Info.Columns[0].Frozen = true;
            this.DataGridView_Basic_Info.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.DataGridView_Basic_Info.Dock = DockStyle.Fill;
            // Six equal columns: names go into columns 0, 2 and 4, and this method leaves columns
            // 1, 3 and 5 empty.
            DistributeColumnWidths(DataGridView_Basic_Info, 1, 1, 1, 1, 1, 1);
            int col_num = 0;
            int row = 0;
            for (int i = 0; i < Basic_Item_Info_CH.Length; i++)
            {
                // col_num++ * 2 uses the value before the increment, which gives columns 0, 2 and
                // 4. After the third name col_num reaches 3, so the walk resets to column 0 on the
                // next row. Item 33, the last, lands in row 11, column 0, which leaves columns 2
                // and 4 of that row empty.
                this.DataGridView_Basic_Info.Rows[row].Cells[col_num++ * 2].Value = Basic_Item_Info_CH[i];
                if (col_num == 3)
                {
                    row++;
                    col_num = 0;
                }
            }
            this.DataGridView_Basic_Info.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }
        /// <summary>
        /// Only styles the temperature grid; it adds no rows or cell values.
        /// </summary>
        public void InitGridView_Temp_Info()
        {
            this.DataGridView_Temp.RowHeadersVisible = false;
            this.DataGridView_Temp.EnableHeadersVisualStyles = false;
            this.DataGridView_Temp.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 12, FontStyle.Bold);
            this.DataGridView_Temp.Dock = DockStyle.Fill;
            this.DataGridView_Temp.AllowUserToResizeColumns = false;
            this.DataGridView_Temp.AllowUserToResizeRows = false;
            this.DataGridView_Temp.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DataGridView_Temp.ReadOnly = true;
            this.DataGridView_Temp.AllowUserToAddRows = false;
            this.DataGridView_Temp.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.DataGridView_Temp.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Two columns split 2:1; a width of 300 gives 200 and 100.
            DistributeColumnWidths(DataGridView_Temp, 2, 1);
        }

        /// <summary>
        /// 调整 DataGridView 列宽根据自定义比例
        /// </summary>
        /// <param name="dataGridView">要调整的 DataGridView</param>
        /// <param name="columnRatios">每列的比例，例如 1:2:3</param>
        public static void DistributeColumnWidths(DataGridView dataGridView, params int[] columnRatios)
        {
            // 计算总宽度
            int totalWidth = dataGridView.Width;

            // 根据比例计算每列的宽度
            int totalRatio = 0;
            // The ratios are summed so that each column gets ratio/total of the width. An empty
            // list sums to 0, but then the loop runs no iterations and nothing is divided. A
            // non-empty list that sums to 0 throws DivideByZeroException.
            foreach (var ratio in columnRatios)
            {
                totalRatio += ratio;
            }

            // 为每一列分配宽度
            for (int i = 0; i < dataGridView.Columns.Count && i < columnRatios.Length; i++)
            {
                // Multiplying before dividing keeps integer precision, but each result is floored.
                // For example, width 601 with ratios 2 and 1 gives 400 and 200, leaving one pixel
                // unassigned. Width is read only when this method is called, so a later resize
                // does not redistribute the columns.
                int columnWidth = totalWidth * columnRatios[i] / totalRatio;
                // Only the first min(columns, ratios) columns are set: extra columns keep their
                // current width and extra ratios are ignored.
                dataGridView.Columns[i].Width = columnWidth;
            }
        }

    }
}
