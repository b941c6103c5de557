namespace BradaVex.Forms
{
    partial class Summary_Info
    {
        private Sunny.UI.UILabel ScrollingText_RealTime;
        private Sunny.UI.UIDataGridView dataGridView1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Timer_1000 = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.ScrollingText_RealTime = new Sunny.UI.UILabel();
            this.pictureBox20 = new System.Windows.Forms.PictureBox();
            this.pictureBox21 = new System.Windows.Forms.PictureBox();
            this.pictureBox22 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.uiGroupBox4 = new Sunny.UI.UIGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.LabVol = new Sunny.UI.UIMarkLabel();
            this.lab_V = new Sunny.UI.UILabel();
            this.LabCur = new Sunny.UI.UIMarkLabel();
            this.lab_A = new Sunny.UI.UILabel();
            this.uiMarkLabel3 = new Sunny.UI.UIMarkLabel();
            this.lab_SOC = new Sunny.UI.UILabel();
            this.uiMarkLabel4 = new Sunny.UI.UIMarkLabel();
            this.LabBmsSn = new Sunny.UI.UILabel();
            this.uiMarkLabel5 = new Sunny.UI.UIMarkLabel();
            this.LabPackSn = new Sunny.UI.UILabel();
            this.LabUserCode = new Sunny.UI.UIMarkLabel();
            this.LabBarCode = new Sunny.UI.UILabel();
            this.uiMarkLabel9 = new Sunny.UI.UIMarkLabel();
            this.LabMAC = new Sunny.UI.UILabel();
            this.DataGridView_Basic_Info = new Sunny.UI.UIDataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.uiGroupBox2 = new Sunny.UI.UIGroupBox();
            this.DataGridView_Cell_Vol = new Sunny.UI.UIDataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.电压 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uiGroupBox3 = new Sunny.UI.UIGroupBox();
            this.DataGridView_Temp = new Sunny.UI.UIDataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.uiGroupBox6 = new Sunny.UI.UIGroupBox();
            this.uiTableLayoutPanel13 = new Sunny.UI.UITableLayoutPanel();
            this.CheckBox_InputStatus_1 = new Sunny.UI.UICheckBox();
            this.CheckBox_InputStatus_2 = new Sunny.UI.UICheckBox();
            this.CheckBox_InputStatus_3 = new Sunny.UI.UICheckBox();
            this.CheckBox_InputStatus_4 = new Sunny.UI.UICheckBox();
            this.CheckBox_InputStatus_5 = new Sunny.UI.UICheckBox();
            this.CheckBox_InputStatus_6 = new Sunny.UI.UICheckBox();
            this.CheckBox_InputStatus_7 = new Sunny.UI.UICheckBox();
            this.CheckBox_InputStatus_8 = new Sunny.UI.UICheckBox();
            this.uiGroupBox7 = new Sunny.UI.UIGroupBox();
            this.uiTableLayoutPanel14 = new Sunny.UI.UITableLayoutPanel();
            this.SignalLamp_OutputStatus_1 = new HZH_Controls.Controls.UCSignalLamp();
            this.SignalLamp_OutputStatus_2 = new HZH_Controls.Controls.UCSignalLamp();
            this.SignalLamp_OutputStatus_3 = new HZH_Controls.Controls.UCSignalLamp();
            this.SignalLamp_OutputStatus_4 = new HZH_Controls.Controls.UCSignalLamp();
            this.uiLabel31 = new Sunny.UI.UILabel();
            this.uiLabel32 = new Sunny.UI.UILabel();
            this.uiLabel33 = new Sunny.UI.UILabel();
            this.uiLabel34 = new Sunny.UI.UILabel();
            this.uiGroupBox8 = new Sunny.UI.UIGroupBox();
            this.uiTableLayoutPanel6 = new Sunny.UI.UITableLayoutPanel();
            this.alarmInfo1 = new System.Windows.Forms.Label();
            this.alarmInfo2 = new System.Windows.Forms.Label();
            this.alarmInfo3 = new System.Windows.Forms.Label();
            this.alarmInfo4 = new System.Windows.Forms.Label();
            this.alarmInfo5 = new System.Windows.Forms.Label();
            this.alarmInfo6 = new System.Windows.Forms.Label();
            this.alarmInfo7 = new System.Windows.Forms.Label();
            this.alarmInfo8 = new System.Windows.Forms.Label();
            this.alarmInfo9 = new System.Windows.Forms.Label();
            this.alarmInfo10 = new System.Windows.Forms.Label();
            this.alarmInfo11 = new System.Windows.Forms.Label();
            this.alarmInfo12 = new System.Windows.Forms.Label();
            this.alarmInfo13 = new System.Windows.Forms.Label();
            this.alarmInfo14 = new System.Windows.Forms.Label();
            this.alarmInfo15 = new System.Windows.Forms.Label();
            this.alarmInfo16 = new System.Windows.Forms.Label();
            this.alarmInfo17 = new System.Windows.Forms.Label();
            this.alarmInfo18 = new System.Windows.Forms.Label();
            this.alarmInfo19 = new System.Windows.Forms.Label();
            this.alarmInfo20 = new System.Windows.Forms.Label();
            this.alarmInfo21 = new System.Windows.Forms.Label();
            this.alarmInfo22 = new System.Windows.Forms.Label();
            this.alarmInfo23 = new System.Windows.Forms.Label();
            this.dataGridView1 = new Sunny.UI.UIDataGridView();
            this.SuspendLayout();
            // 
            // Timer_1000
            // 
            this.Timer_1000.Enabled = true;
            this.Timer_1000.Interval = 1000;
            this.Timer_1000.Tick += new System.EventHandler(this.Timer_1000_Tick);
            // 
            // tableLayoutPanel5: the recording/alarm banner and the three layout presets
            // 
            this.tableLayoutPanel5.ColumnCount = 4;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel5.Controls.Add(this.ScrollingText_RealTime, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.pictureBox20, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.pictureBox21, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.pictureBox22, 3, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(1400, 34);
            // 
            // ScrollingText_RealTime
            // 
            this.ScrollingText_RealTime.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ScrollingText_RealTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScrollingText_RealTime.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.ScrollingText_RealTime.ForeColor = System.Drawing.Color.FromArgb(80, 160, 255);
            this.ScrollingText_RealTime.Name = "ScrollingText_RealTime";
            this.ScrollingText_RealTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ScrollingText_RealTime.Click += new System.EventHandler(this.ScrollingText_RealTime_Click);
            // 
            // pictureBox20 (upper part only), pictureBox21 (lower part only), pictureBox22 (both)
            // 
            this.pictureBox20.BackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            this.pictureBox20.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox20.Name = "pictureBox20";
            this.pictureBox20.Click += new System.EventHandler(this.pictureBox20_Click);
            this.pictureBox21.BackColor = System.Drawing.Color.FromArgb(0, 204, 102);
            this.pictureBox21.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox21.Name = "pictureBox21";
            this.pictureBox21.Click += new System.EventHandler(this.pictureBox21_Click);
            this.pictureBox22.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
            this.pictureBox22.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox22.Name = "pictureBox22";
            this.pictureBox22.Click += new System.EventHandler(this.pictureBox22_Click);
            // 
            // tableLayoutPanel1: upper part (pack and basic info) and lower part (cells,
            // temperatures, inputs, outputs, alarms); the presets resize its two rows
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.uiGroupBox4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1400, 866);
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.Controls.Add(this.tableLayoutPanel2);
            this.uiGroupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox4.Name = "uiGroupBox4";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.DataGridView_Basic_Info, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel6: caption / value pairs
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 7;
            this.LabVol.Name = "LabVol";
            this.lab_V.Name = "lab_V";
            this.LabCur.Name = "LabCur";
            this.lab_A.Name = "lab_A";
            this.uiMarkLabel3.Name = "uiMarkLabel3";
            this.lab_SOC.Name = "lab_SOC";
            this.uiMarkLabel4.Name = "uiMarkLabel4";
            this.LabBmsSn.Name = "LabBmsSn";
            this.uiMarkLabel5.Name = "uiMarkLabel5";
            this.LabPackSn.Name = "LabPackSn";
            this.LabUserCode.Name = "LabUserCode";
            this.LabBarCode.Name = "LabBarCode";
            this.uiMarkLabel9.Name = "uiMarkLabel9";
            this.LabMAC.Name = "LabMAC";
            this.uiMarkLabel3.Text = "SOC";
            this.uiMarkLabel4.Text = "BMS_SN";
            this.uiMarkLabel5.Text = "PACK_SN";
            this.uiMarkLabel9.Text = "MAC";
            System.Windows.Forms.Label[] captions = { this.LabVol, this.LabCur, this.uiMarkLabel3, this.uiMarkLabel4, this.uiMarkLabel5, this.LabUserCode, this.uiMarkLabel9 };
            System.Windows.Forms.Label[] values = { this.lab_V, this.lab_A, this.lab_SOC, this.LabBmsSn, this.LabPackSn, this.LabBarCode, this.LabMAC };
            for (int i = 0; i < captions.Length; i++)
            {
                this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F / captions.Length));
                captions[i].Dock = System.Windows.Forms.DockStyle.Fill;
                captions[i].Font = new System.Drawing.Font("微软雅黑", 12F);
                captions[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                values[i].Dock = System.Windows.Forms.DockStyle.Fill;
                values[i].Font = new System.Drawing.Font("微软雅黑", i < 3 ? 16F : 11F, System.Drawing.FontStyle.Bold);
                values[i].ForeColor = System.Drawing.Color.FromArgb(80, 160, 255);
                values[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.tableLayoutPanel6.Controls.Add(captions[i], 0, i);
                this.tableLayoutPanel6.Controls.Add(values[i], 1, i);
            }
            // 
            // DataGridView_Basic_Info: name / value, three pairs a row
            // 
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.Column3.Name = "Column3";
            this.Column4.Name = "Column4";
            this.Column5.Name = "Column5";
            this.Column6.Name = "Column6";
            this.Column1.Name = "Column1";
            this.电压.Name = "电压";
            this.Column2.Name = "Column2";
            this.Column7.Name = "Column7";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.DataGridView_Basic_Info.ColumnHeadersVisible = false;
            this.DataGridView_Basic_Info.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1, this.dataGridViewTextBoxColumn2, this.Column3, this.Column4, this.Column5, this.Column6});
            this.DataGridView_Basic_Info.Name = "DataGridView_Basic_Info";
            this.DataGridView_Basic_Info.Size = new System.Drawing.Size(1030, 320);
            this.DataGridView_Basic_Info.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridView_Basic_Info_CellFormatting);
            this.DataGridView_Basic_Info.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DataGridView_Basic_Info_CellPainting);
            // 
            // tableLayoutPanel3: cells, temperatures, and the status column
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel3.Controls.Add(this.uiGroupBox2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.uiGroupBox3, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // uiGroupBox2: cell voltages; a click copies them
            // 
            this.uiGroupBox2.Controls.Add(this.DataGridView_Cell_Vol);
            this.uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Click += new System.EventHandler(this.uiGroupBox2_Click);
            this.DataGridView_Cell_Vol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView_Cell_Vol.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1, this.电压, this.Column2, this.Column7});
            this.DataGridView_Cell_Vol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridView_Cell_Vol.Name = "DataGridView_Cell_Vol";
            this.DataGridView_Cell_Vol.Size = new System.Drawing.Size(480, 480);
            this.DataGridView_Cell_Vol.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_Cell_Vol_CellContentClick);
            this.DataGridView_Cell_Vol.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridView_Cell_Vol_CellFormatting);
            // 
            // uiGroupBox3: temperatures
            // 
            this.uiGroupBox3.Controls.Add(this.DataGridView_Temp);
            this.uiGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.DataGridView_Temp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView_Temp.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3, this.dataGridViewTextBoxColumn4});
            this.DataGridView_Temp.Name = "DataGridView_Temp";
            this.DataGridView_Temp.Size = new System.Drawing.Size(270, 480);
            // 
            // tableLayoutPanel4: inputs, outputs, alarms
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.uiGroupBox6, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.uiGroupBox7, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.uiGroupBox8, 0, 2);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 3;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 46F));
            // 
            // uiGroupBox6: input states, two a row
            // 
            this.uiGroupBox6.Controls.Add(this.uiTableLayoutPanel13);
            this.uiGroupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox6.Name = "uiGroupBox6";
            this.uiTableLayoutPanel13.ColumnCount = 2;
            this.uiTableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.uiTableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.uiTableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTableLayoutPanel13.Name = "uiTableLayoutPanel13";
            this.uiTableLayoutPanel13.RowCount = 4;
            Sunny.UI.UICheckBox[] inputs = { this.CheckBox_InputStatus_1, this.CheckBox_InputStatus_2, this.CheckBox_InputStatus_3, this.CheckBox_InputStatus_4,
                this.CheckBox_InputStatus_5, this.CheckBox_InputStatus_6, this.CheckBox_InputStatus_7, this.CheckBox_InputStatus_8 };
            for (int i = 0; i < inputs.Length; i++)
            {
                if (i % 2 == 0) this.uiTableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
                inputs[i].Dock = System.Windows.Forms.DockStyle.Fill;
                inputs[i].Name = "CheckBox_InputStatus_" + (i + 1);
                this.uiTableLayoutPanel13.Controls.Add(inputs[i], i % 2, i / 2);
            }
            // 
            // uiGroupBox7: output lamps with their names below
            // 
            this.uiGroupBox7.Controls.Add(this.uiTableLayoutPanel14);
            this.uiGroupBox7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox7.Name = "uiGroupBox7";
            this.uiTableLayoutPanel14.ColumnCount = 4;
            this.uiTableLayoutPanel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTableLayoutPanel14.Name = "uiTableLayoutPanel14";
            this.uiTableLayoutPanel14.RowCount = 2;
            this.uiTableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.uiTableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            HZH_Controls.Controls.UCSignalLamp[] lamps = { this.SignalLamp_OutputStatus_1, this.SignalLamp_OutputStatus_2, this.SignalLamp_OutputStatus_3, this.SignalLamp_OutputStatus_4 };
            Sunny.UI.UILabel[] outputs = { this.uiLabel31, this.uiLabel32, this.uiLabel33, this.uiLabel34 };
            for (int i = 0; i < lamps.Length; i++)
            {
                this.uiTableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
                lamps[i].Anchor = System.Windows.Forms.AnchorStyles.None;
                lamps[i].Name = "SignalLamp_OutputStatus_" + (i + 1);
                outputs[i].Dock = System.Windows.Forms.DockStyle.Fill;
                outputs[i].Name = "uiLabel" + (31 + i);
                outputs[i].TextAlign = System.Drawing.ContentAlignment.TopCenter;
                this.uiTableLayoutPanel14.Controls.Add(lamps[i], i, 0);
                this.uiTableLayoutPanel14.Controls.Add(outputs[i], i, 1);
            }
            // 
            // uiGroupBox8: alarm labels alarmInfo1..23 (found by name), red or yellow when set
            // 
            this.uiGroupBox8.Controls.Add(this.uiTableLayoutPanel6);
            this.uiGroupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox8.Name = "uiGroupBox8";
            this.uiTableLayoutPanel6.ColumnCount = 4;
            this.uiTableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTableLayoutPanel6.Name = "uiTableLayoutPanel6";
            this.uiTableLayoutPanel6.RowCount = 6;
            System.Windows.Forms.Label[] alarms = { this.alarmInfo1, this.alarmInfo2, this.alarmInfo3, this.alarmInfo4, this.alarmInfo5, this.alarmInfo6,
                this.alarmInfo7, this.alarmInfo8, this.alarmInfo9, this.alarmInfo10, this.alarmInfo11, this.alarmInfo12, this.alarmInfo13, this.alarmInfo14,
                this.alarmInfo15, this.alarmInfo16, this.alarmInfo17, this.alarmInfo18, this.alarmInfo19, this.alarmInfo20, this.alarmInfo21, this.alarmInfo22, this.alarmInfo23 };
            for (int i = 0; i < 4; i++) this.uiTableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            for (int i = 0; i < 6; i++) this.uiTableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F / 6));
            for (int i = 0; i < alarms.Length; i++)
            {
                alarms[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                alarms[i].Dock = System.Windows.Forms.DockStyle.Fill;
                alarms[i].Margin = new System.Windows.Forms.Padding(2);
                alarms[i].Name = "alarmInfo" + (i + 1);
                alarms[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.uiTableLayoutPanel6.Controls.Add(alarms[i], i % 4, i / 4);
            }
            // 
            // dataGridView1: named by a handler only; nothing fills it
            // 
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Visible = false;
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            // 
            // Summary_Info
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1400, 900);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel5);
            this.Controls.Add(this.dataGridView1);
            this.Name = "Summary_Info";
            this.Text = "Summary_Info";
            this.Load += new System.EventHandler(this.Summary_Info_Load);
            this.ResumeLayout(false);
        }
    }
}
