/*
 * Shows and edits 43 level-two alarm parameters in a grid with four columns: name, value, unit and
 * a SET button. Row r stands for slot 60 + r of the shared
 * Program.bms_rev_basic_info.BMS_Arg_Set_1 array, so rows 0 to 42 map to slots 60 to 102. A read
 * first fills the array with the 32767 marker. It then either sends CAN requests itself or sets a
 * shared RS485 or MQTT 4G item for other code to act on. A one-second timer waits for
 * Program.rs485_set_value.isStartShowData and copies the slots into the grid. A SET click parses
 * the value cell, stores it in its slot, and sends it or flags it on the path chosen by
 * Upper_Connect_Style.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BradaVex.ConnectStyle_CAN;
using Sunny.UI;

namespace BradaVex.Forms
{
	public class Alarm_Parameter : UIPage
	{
		private UITitlePanel uiTitlePanel1;

		private UITableLayoutPanel uiTableLayoutPanel3;

		private UISymbolButton btnStatus_Alarm_Param_Get;

		private UITableLayoutPanel uiTableLayoutPanel4;

		private UIDataGridView DataGridView_Alarm;

		/// <summary>
		/// Polls once a second after a read starts and stops itself once it has shown a result; it
		/// keeps ticking until the flag is raised.
		/// </summary>
		private Timer Timer_1000;

		private DataGridViewTextBoxColumn Column1;

		private DataGridViewTextBoxColumn Column2;

		private DataGridViewTextBoxColumn Column3;

		private DataGridViewButtonColumn Column4;

		private IContainer components;

		public static int Timer_1000_EnterTimes = 0;

		/// <summary>
		/// The Chinese names, the English names and the units run in parallel: index i of each
		/// describes the same row and slot 60 + i, so all three must keep 43 entries in the same
		/// order.
		/// </summary>
		public static string[] ItemsName_CH = new string[43]
		{
			"单体过压报警电压",
			"单体过压报警延时",
			"单体过压报警恢复电压",
			"单体欠压报警电压",
			"单体欠压报警延时",
			"单体欠压报警恢复电压",
			"单体压差报警电压",
			"单体压差报警延时",
			"单体压差恢复电压",
			"总压过压报警电压",
			"总压过压报警延时",
			"总压过压报警恢复电压",
			"总压过低报警电压",
			"总压过低报警延时",
			"总压过低报警恢复电压",
			"充电过流报警电流",
			"充电过流报警延时",
			"充电过流报警恢复电流",
			"放电过流报警电流",
			"放电过流报警延时",
			"放电过流报警恢复电流",
			"充电过温报警温度",
			"充电过温报警延时",
			"充电过温报警恢复温度",
			"充电低温报警阈值温度",
			"充电低温报警保护延时",
			"充电低温报警恢复温度",
			"放电高温报警温度",
			"放电高温报警延时",
			"放电高温报警恢复温度",
			"放电低温报警温度",
			"放电低温报警延时",
			"放电低温报警恢复温度",
			"MOS管报警温度",
			"MOS管报警温度延时",
			"MOS管报警恢复温度",
			"环境高温报警温度",
			"环境高温报警延时",
			"环境高温报警恢复温度",
			"环境低温报警温度",
			"环境低温报警延时",
			"环境低温报警恢复温度",
			"SOC低告警"
		};

		public static string[] ItemsName_EN = new string[43]
		{
			"Cell overvoltage alarm voltage",
			"Cell overvoltage alarm delay times",
			"Cell overvoltage alarm recover voltage",
			"Cell undervoltage alarm voltage",
			"Cell undervoltage alarm delay times",
			"Cell undervoltage alarm recover voltage",
			"Cell voltage difference is too large alarm voltage difference",
			"Cell voltage difference is too large alarm delay times",
			"Cell voltage difference is too large alarm recover voltage difference",
			"Total battery overvoltage alarm voltage",
			"Total battery overvoltage alarm delay times",
			"Total battery overvoltage alarm recover voltage",
			"Total battery undervoltage alarm voltage",
			"Total battery undervoltage alarm delay times",
			"Total battery undervoltage alarm recover voltage",
			"Charge overcurrent alarm current",
			"Charge overcurrent alarm delay times",
			"Charge overcurrent alarm recover current",
			"Discharge overcurrent alarm current",
			"Discharge overcurrent alarm delay times",
			"Discharge overcurrent alarm recover current",
			"Charging overtemperature alarm temperature",
			"Charging overtemperature alarm delay times",
			"Charging overtemperature alarm recover temperature",
			"Charging undertemperature alarm temperature",
			"Charging undertemperature alarm delay times",
			"Charging undertemperature alarm recover temperature",
			"Discharge overtemperature alarm temperature",
			"Discharge overtemperature alarm delay times",
			"Discharge overtemperature alarm recover temperature",
			"Discharge undertemperature alarm temperature",
			"Discharge undertemperature alarm delay times",
			"Discharge undertemperature alarm recover temperature",
			"MOS overtemperature alarm temperature",
			"MOS overtemperature alarm delay times",
			"MOS overtemperature alarm recover temperature",
			"Environment overtemperature alarm temperature",
			"Environment overtemperature alarm delay times",
			"Environment overtemperature alarm recover temperature",
			"Environment undertemperature alarm temperature",
			"Environment undertemperature alarm delay times",
			"Environment undertemperature alarm recover temperature",
			"SOC low alarm"
		};

		/// <summary>
		/// The temperature entries are built once, when the class is first used, so they keep the
		/// TempOffset value of that moment.
		/// </summary>
		public static string[] ItemsName_Units = new string[43]
		{
			"(unit：mV)",
			"(unit：mS)",
			"(unit：mV)",
			"(unit：mV)",
			"(unit：mS)",
			"(unit：mV)",
			"(unit：mV)",
			"(unit：mS)",
			"(unit：mV)",
			"(unit：0.01V)",
			"(unit：mS)",
			"(unit：0.01V)",
			"(unit：0.01V)",
			"(unit：mS)",
			"(unit：0.01V)",
			"(unit：0.01A)",
			"(unit：mS)",
			"(unit：0.01A)",
			"(unit：0.01A)",
			"(unit：mS)",
			"(unit：0.01A)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			"(unit：mS)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			"(unit：mS)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			"(unit：mS)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			"(unit：mS)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			"(unit：mS)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			"(unit：mS)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			"(unit：mS)",
			$"(unit：℃,offset：+{Program.global_data.TempOffset}℃)",
			"(unit：%)"
		};

		/// <summary>
		/// InitializeComponent must run first, because Language_Update and the grid setup write
		/// into the columns and button it creates.
		/// </summary>
		public Alarm_Parameter()
		{
			InitializeComponent();
			Language_Update();
			InitGridView_Alarm_Parameter();
		}

		/// <summary>
		/// Adds one row per name, then writes column 0 (English when Language is 1, Chinese
		/// otherwise) and column 2 (units); column 1 stays empty until a read.
		/// </summary>
		public void InitGridView_Alarm_Parameter()
		{
			try
			{
				DataGridView_Alarm.Rows.Add(ItemsName_CH.Length);
				for (int i = 0; i < DataGridView_Alarm.Rows.Count; i++)
				{
					// Rows.Count can include the grid's extra editing row, and this check keeps
					// that row from indexing past the 43-entry arrays.
					if (i < 43)
					{
						if (Program.global_data.Language == 1)
						{
							DataGridView_Alarm.Rows[i].Cells[0].Value = ItemsName_EN[i];
						}
						else
						{
							DataGridView_Alarm.Rows[i].Cells[0].Value = ItemsName_CH[i];
						}
						DataGridView_Alarm.Rows[i].Cells[2].Value = ItemsName_Units[i];
					}
				}
				DataGridView_Alarm.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			}
			catch
			{
			}
		}

		private void btnStatus_Alarm_Param_Get_Click(object sender, EventArgs e)
		{
			// The 32767 marker in every slot lets the timer show N/A for each parameter that gets
			// no reply.
			for (int i = 0; i < 200; i++)
			{
				Program.bms_rev_basic_info.BMS_Arg_Set_1[i] = 32767f;
			}
			Process_CAN_Data.uIPage.ShowWarningTip("二级报警参数正在获取中，稍后返回获取结果，请稍等...", 1000, true);
			switch (Program.global_data.Upper_Connect_Style)
			{
			case 1:
				// Nothing sends the CAN request items, so the reads go out directly, 50 ms apart, as on
				// Protection_Parameter; the live decoder stores each 0x661 reply in BMS_Arg_Set_1.
				System.Threading.Tasks.Task.Run(() =>
				{
					// The bounds 60 to 102 make 43 requests, one per grid row; at 50 ms apart they
					// take about 2.15 s before the flag is raised.
					for (int i = 60; i <= 102; i++)
					{
						Process_Data_Task.CanSendData(0x761, new byte[] { 0x4E, 0x56, (byte)i, 0, 0, 0, 0 });
						System.Threading.Thread.Sleep(50);
					}
					Program.rs485_set_value.isStartShowData = true;
				});
				break;
			case 2:
				Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Read_SecondAlarm_Param;
				break;
			case 3:
				Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Read_SecondAlarm_Param;
				break;
			}
			// The timer runs on the UI thread, so the grid is written there and not from the
			// background task.
			Timer_1000.Enabled = true;
			Timer_1000.Start();
		}

		private void Timer_1000_Tick(object sender, EventArgs e)
		{
			// The timer only acts once the flag is raised; on the RS485 and MQTT paths it keeps
			// ticking until something else sets the flag.
			if (!Program.rs485_set_value.isStartShowData)
			{
				return;
			}
			// Clearing the flag first means a later read must raise it again before the grid is
			// refreshed.
			Program.rs485_set_value.isStartShowData = false;
			int row = 0;
			// Slot and row advance together, so slot 60 fills row 0 and slot 102 fills row 42.
			for (int slot = 60; slot <= 102; slot++)
			{
				if (Program.bms_rev_basic_info.BMS_Arg_Set_1[slot] == 32767f)
				{
					DataGridView_Alarm.Rows[row].Cells[1].Value = "N/A";
				}
				else
				{
					DataGridView_Alarm.Rows[row].Cells[1].Value = Program.bms_rev_basic_info.BMS_Arg_Set_1[slot];
				}
				row++;
			}
			Timer_1000.Enabled = false;
			Timer_1000.Stop();
		}

		/// <summary>
		/// Responds only to the SET button column and ignores the header row (index below 0).
		/// </summary>
		private void DataGridView_Alarm_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex != 3 || e.RowIndex < 0)
			{
				return;
			}
			try
			{
				if (DataGridView_Alarm.Rows[e.RowIndex].Cells[1].Value == null)
				{
					if (Program.global_data.Language == 1)
					{
						DataGridView_Alarm.Rows[e.RowIndex].Cells[1].Value = "Input Error";
					}
					else
					{
						DataGridView_Alarm.Rows[e.RowIndex].Cells[1].Value = "输入错误";
					}
					return;
				}
				// int.Parse throws on an empty cell, on N/A and on decimals such as 3.5; the catch
				// below then puts the error text in place of the value and nothing is sent.
				Program.bms_rev_basic_info.BMS_Arg_Set_1[60 + e.RowIndex] = int.Parse(DataGridView_Alarm.Rows[e.RowIndex].Cells[1].Value.ToString());
			}
			catch
			{
				if (Program.global_data.Language == 1)
				{
					DataGridView_Alarm.Rows[e.RowIndex].Cells[1].Value = "Input Error";
				}
				else
				{
					DataGridView_Alarm.Rows[e.RowIndex].Cells[1].Value = "输入错误";
				}
				return;
			}
			// Records which slot is being written; for a click on row 5 this is 65.
			Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command = 60 + e.RowIndex;
			switch (Program.global_data.Upper_Connect_Style)
			{
			case 1:
				// BitConverter uses the machine's byte order; on a little-endian machine 3650
				// (0x0E42) gives the bytes 0x42, 0x0E, 0, 0, which fill the last four bytes of the
				// frame.
				byte[] value = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[60 + e.RowIndex]);
				Process_Data_Task.CanSendData(0x760, new byte[] { 0x56, (byte)(60 + e.RowIndex), 0x04, value[0], value[1], value[2], value[3] });
				break;
			case 2:
				Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Set_SecondAlarm_Param;
				break;
			case 3:
				Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Set_SecondAlarm_Param;
				break;
			}
		}

		/// <summary>
		/// Sets the title, the four column headers and the read button in English when Language is
		/// 1 and in Chinese for any other value.
		/// </summary>
		private void Language_Update()
		{
			if (Program.global_data.Language == 1)
			{
				uiTitlePanel1.Text = "Level Two Alarm";
				DataGridView_Alarm.Columns[0].HeaderCell.Value = "Alarm parameter item name";
				DataGridView_Alarm.Columns[1].HeaderCell.Value = "Alarm parameter reading and setting";
				DataGridView_Alarm.Columns[2].HeaderCell.Value = "Unit";
				DataGridView_Alarm.Columns[3].HeaderCell.Value = "Set";
				btnStatus_Alarm_Param_Get.Text = "Parameter reading";
			}
			else
			{
				uiTitlePanel1.Text = "二级报警";
				DataGridView_Alarm.Columns[0].HeaderCell.Value = "报警参数项目名称";
				DataGridView_Alarm.Columns[1].HeaderCell.Value = "报警参数读取与设置";
				DataGridView_Alarm.Columns[2].HeaderCell.Value = "单位";
				DataGridView_Alarm.Columns[3].HeaderCell.Value = "设置";
				btnStatus_Alarm_Param_Get.Text = "参数读取";
			}
		}

		/// <summary>
		/// Frees the timer through the components container before the base page cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays the grid over about 83% of the width and places the read button in the middle of
		/// three rows on the right. Each cell in the button column shows its column text, SET, and
		/// the timer interval is set to 1000 ms with Timer_1000_Tick attached.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			this.uiTitlePanel1 = new Sunny.UI.UITitlePanel();
			this.uiTableLayoutPanel4 = new Sunny.UI.UITableLayoutPanel();
			this.DataGridView_Alarm = new Sunny.UI.UIDataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column4 = new System.Windows.Forms.DataGridViewButtonColumn();
			this.uiTableLayoutPanel3 = new Sunny.UI.UITableLayoutPanel();
			this.btnStatus_Alarm_Param_Get = new Sunny.UI.UISymbolButton();
			this.Timer_1000 = new System.Windows.Forms.Timer(this.components);
			this.uiTitlePanel1.SuspendLayout();
			this.uiTableLayoutPanel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.DataGridView_Alarm).BeginInit();
			this.uiTableLayoutPanel3.SuspendLayout();
			base.SuspendLayout();
			this.uiTitlePanel1.Controls.Add(this.uiTableLayoutPanel4);
			this.uiTitlePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiTitlePanel1.Font = new System.Drawing.Font("微软雅黑", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
			this.uiTitlePanel1.ForeColor = System.Drawing.Color.FromArgb(80, 160, 255);
			this.uiTitlePanel1.Location = new System.Drawing.Point(0, 0);
			this.uiTitlePanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.uiTitlePanel1.MinimumSize = new System.Drawing.Size(1, 1);
			this.uiTitlePanel1.Name = "uiTitlePanel1";
			this.uiTitlePanel1.Padding = new System.Windows.Forms.Padding(0, 35, 0, 0);
			this.uiTitlePanel1.ShowText = false;
			this.uiTitlePanel1.Size = new System.Drawing.Size(1122, 768);
			this.uiTitlePanel1.Style = Sunny.UI.UIStyle.Custom;
			this.uiTitlePanel1.StyleCustomMode = true;
			this.uiTitlePanel1.TabIndex = 0;
			this.uiTitlePanel1.Text = "二 级 报 警";
			this.uiTitlePanel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.uiTitlePanel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.uiTableLayoutPanel4.ColumnCount = 2;
			this.uiTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 82.8877f));
			this.uiTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.1123f));
			this.uiTableLayoutPanel4.Controls.Add(this.DataGridView_Alarm, 0, 0);
			this.uiTableLayoutPanel4.Controls.Add(this.uiTableLayoutPanel3, 1, 0);
			this.uiTableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiTableLayoutPanel4.Location = new System.Drawing.Point(0, 35);
			this.uiTableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
			this.uiTableLayoutPanel4.Name = "uiTableLayoutPanel4";
			this.uiTableLayoutPanel4.RowCount = 1;
			this.uiTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50f));
			this.uiTableLayoutPanel4.Size = new System.Drawing.Size(1122, 733);
			this.uiTableLayoutPanel4.Style = Sunny.UI.UIStyle.Custom;
			this.uiTableLayoutPanel4.TabIndex = 1;
			this.uiTableLayoutPanel4.TagString = null;
			this.DataGridView_Alarm.AllowDrop = true;
			dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
			this.DataGridView_Alarm.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
			this.DataGridView_Alarm.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.DataGridView_Alarm.BackgroundColor = System.Drawing.Color.FromArgb(243, 249, 255);
			this.DataGridView_Alarm.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			this.DataGridView_Alarm.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(80, 160, 255);
			dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DataGridView_Alarm.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.DataGridView_Alarm.ColumnHeadersHeight = 32;
			this.DataGridView_Alarm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.DataGridView_Alarm.Columns.AddRange(this.Column1, this.Column2, this.Column3, this.Column4);
			// Set once the columns are in: Mono's grid sizes every column as each one is added and
			// throws on the new-row's missing cells when this is already AllCells.
			this.DataGridView_Alarm.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(220, 236, 255);
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.DataGridView_Alarm.DefaultCellStyle = dataGridViewCellStyle3;
			this.DataGridView_Alarm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataGridView_Alarm.EnableHeadersVisualStyles = false;
			this.DataGridView_Alarm.EnterAsTab = true;
			this.DataGridView_Alarm.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.DataGridView_Alarm.GridColor = System.Drawing.Color.FromArgb(104, 173, 255);
			this.DataGridView_Alarm.Location = new System.Drawing.Point(0, 0);
			this.DataGridView_Alarm.Margin = new System.Windows.Forms.Padding(0);
			this.DataGridView_Alarm.Name = "DataGridView_Alarm";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
			dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DataGridView_Alarm.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.DataGridView_Alarm.RowHeadersVisible = false;
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle5.Font = new System.Drawing.Font("微软雅黑", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
			dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(220, 236, 255);
			dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
			this.DataGridView_Alarm.RowsDefaultCellStyle = dataGridViewCellStyle5;
			this.DataGridView_Alarm.RowTemplate.Height = 23;
			this.DataGridView_Alarm.ScrollBarRectColor = System.Drawing.Color.FromArgb(80, 160, 255);
			this.DataGridView_Alarm.SelectedIndex = -1;
			this.DataGridView_Alarm.Size = new System.Drawing.Size(930, 733);
			this.DataGridView_Alarm.Style = Sunny.UI.UIStyle.Custom;
			this.DataGridView_Alarm.TabIndex = 8;
			this.DataGridView_Alarm.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.DataGridView_Alarm.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(DataGridView_Alarm_CellContentClick);
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column1.DefaultCellStyle = dataGridViewCellStyle6;
			this.Column1.FillWeight = 40f;
			this.Column1.HeaderText = "报警参数项目名称";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column2.DefaultCellStyle = dataGridViewCellStyle7;
			this.Column2.FillWeight = 30f;
			this.Column2.HeaderText = "报警参数读取与设置";
			this.Column2.Name = "Column2";
			this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column3.DefaultCellStyle = dataGridViewCellStyle8;
			this.Column3.FillWeight = 20f;
			this.Column3.HeaderText = "单位";
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Column4.FillWeight = 10f;
			this.Column4.HeaderText = "设置";
			this.Column4.Name = "Column4";
			this.Column4.Text = "SET";
			this.Column4.UseColumnTextForButtonValue = true;
			this.uiTableLayoutPanel3.ColumnCount = 1;
			this.uiTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.uiTableLayoutPanel3.Controls.Add(this.btnStatus_Alarm_Param_Get, 0, 1);
			this.uiTableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiTableLayoutPanel3.Location = new System.Drawing.Point(930, 0);
			this.uiTableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
			this.uiTableLayoutPanel3.Name = "uiTableLayoutPanel3";
			this.uiTableLayoutPanel3.RowCount = 3;
			this.uiTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.83765f));
			this.uiTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.731241f));
			this.uiTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.56753f));
			this.uiTableLayoutPanel3.Size = new System.Drawing.Size(192, 733);
			this.uiTableLayoutPanel3.Style = Sunny.UI.UIStyle.Custom;
			this.uiTableLayoutPanel3.TabIndex = 1;
			this.uiTableLayoutPanel3.TagString = null;
			this.btnStatus_Alarm_Param_Get.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnStatus_Alarm_Param_Get.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnStatus_Alarm_Param_Get.Font = new System.Drawing.Font("微软雅黑", 12f);
			this.btnStatus_Alarm_Param_Get.Location = new System.Drawing.Point(3, 316);
			this.btnStatus_Alarm_Param_Get.MinimumSize = new System.Drawing.Size(1, 1);
			this.btnStatus_Alarm_Param_Get.Name = "btnStatus_Alarm_Param_Get";
			this.btnStatus_Alarm_Param_Get.Padding = new System.Windows.Forms.Padding(28, 0, 0, 0);
			this.btnStatus_Alarm_Param_Get.Size = new System.Drawing.Size(186, 57);
			this.btnStatus_Alarm_Param_Get.Style = Sunny.UI.UIStyle.Custom;
			this.btnStatus_Alarm_Param_Get.Symbol = 57595;
			this.btnStatus_Alarm_Param_Get.TabIndex = 37;
			this.btnStatus_Alarm_Param_Get.Text = "参数读取";
			this.btnStatus_Alarm_Param_Get.TipsFont = new System.Drawing.Font("微软雅黑", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.btnStatus_Alarm_Param_Get.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.btnStatus_Alarm_Param_Get.Click += new System.EventHandler(btnStatus_Alarm_Param_Get_Click);
			this.Timer_1000.Interval = 1000;
			this.Timer_1000.Tick += new System.EventHandler(Timer_1000_Tick);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			base.ClientSize = new System.Drawing.Size(1122, 768);
			base.Controls.Add(this.uiTitlePanel1);
			base.Name = "Alarm_Parameter";
			this.Text = "Alarm_Parameter";
			this.uiTitlePanel1.ResumeLayout(false);
			this.uiTableLayoutPanel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.DataGridView_Alarm).EndInit();
			this.uiTableLayoutPanel3.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
