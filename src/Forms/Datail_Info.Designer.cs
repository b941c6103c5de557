using Sunny.UI;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVex.Forms
{
    partial class Datail_Info
    {
        // The fields, components and Dispose are declared in Datail_Info.cs and Datail_Info.FunctionButtons.cs.
        // The controls that only a handler names are declared here.
        private UIButton Button_Static_Current_Set;
        private UIButton uiButton1;
        private UIButton BtnReset;
        private UIButton BtnShutdown;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Layout: on the left uiTableLayoutPanel6 holds the cell calibration (column 0, shown in
        /// master mode only, see Datail_Info_Load) and the basic parameter grid (column 1); below it
        /// the factory mode / pack code panel and the shortcut buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Font font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Image qrIcon = new QRCoder.QRCode(new QRCoder.QRCodeGenerator().CreateQrCode("QR", QRCoder.QRCodeGenerator.ECCLevel.L)).GetGraphic(1);
            uiTableLayoutPanel1 = new UITableLayoutPanel();
            uiTableLayoutPanel6 = new UITableLayoutPanel();
            uiTitlePanel1 = new UITitlePanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            DataGridView_Cell_Corrent = new UIDataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewButtonColumn();
            Column5 = new DataGridViewButtonColumn();
            uiButton2 = new UIButton();
            Button_Static_Current_Set = new UIButton();
            uiTitlePanel5 = new UITitlePanel();
            DataGridView_Basic_Data_Corrent = new UIDataGridView();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            Column6 = new DataGridViewTextBoxColumn();
            dataGridViewButtonColumn2 = new DataGridViewButtonColumn();
            查询 = new DataGridViewButtonColumn();
            uiTableLayoutPanel2 = new UITableLayoutPanel();
            uiTitlePanel4 = new UITitlePanel();
            tableLayoutPanel1 = new TableLayoutPanel();
            LabFactory = new UILabel();
            txt_FactoryMode = new UITextBox();
            uiButton3 = new UIButton();
            uiButton8 = new UIButton();
            LabBarcode = new UILabel();
            txt_PackSN = new UITextBox();
            txt_packSnLength = new Label();
            uiButton10 = new UIButton();
            uiButton9 = new UIButton();
            PicGetPackSnBarcode = new PictureBox();
            LabUserSn = new UILabel();
            txt_BarCode = new UITextBox();
            txt_BarCodeLength = new Label();
            BtnSetBarCode = new UIButton();
            BtnReadBarCode = new UIButton();
            PicGetUserBarcode = new PictureBox();
            LabMac = new UILabel();
            Txt_MAC = new UITextBox();
            BtnSetMAC = new UIButton();
            BtnReadMAC = new UIButton();
            PicGetMacBarcode = new PictureBox();
            uiLabel3 = new UILabel();
            txt_APN = new UITextBox();
            txt_APNLength = new Label();
            BtnSetAPN = new UIButton();
            BtnReadAPN = new UIButton();
            PicGetAPNBarcode = new PictureBox();
            uiTitlePanel3 = new UITitlePanel();
            uiTableLayoutPanel4 = new UITableLayoutPanel();
            Button_Get_All_Info = new UIButton();
            BtnReadB1 = new UIButton();
            BtnCellOverCellSet = new UIButton();
            BtnReset = new UIButton();
            BtnShutdown = new UIButton();
            uiButton1 = new UIButton();
            Timer_1000_Datail_Update = new Timer(components);
            SuspendLayout();
            // 
            // uiTableLayoutPanel1
            // 
            uiTableLayoutPanel1.ColumnCount = 1;
            uiTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            uiTableLayoutPanel1.RowCount = 2;
            uiTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            uiTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 240F));
            uiTableLayoutPanel1.Controls.Add(uiTableLayoutPanel6, 0, 0);
            uiTableLayoutPanel1.Controls.Add(uiTableLayoutPanel2, 0, 1);
            uiTableLayoutPanel1.Dock = DockStyle.Fill;
            uiTableLayoutPanel1.Name = "uiTableLayoutPanel1";
            // 
            // uiTableLayoutPanel6
            // 
            uiTableLayoutPanel6.ColumnCount = 2;
            uiTableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            uiTableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            uiTableLayoutPanel6.RowCount = 1;
            uiTableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            uiTableLayoutPanel6.Controls.Add(uiTitlePanel1, 0, 0);
            uiTableLayoutPanel6.Controls.Add(uiTitlePanel5, 1, 0);
            uiTableLayoutPanel6.Dock = DockStyle.Fill;
            uiTableLayoutPanel6.Margin = new Padding(0);
            uiTableLayoutPanel6.Name = "uiTableLayoutPanel6";
            // 
            // uiTitlePanel1
            // 
            uiTitlePanel1.Controls.Add(tableLayoutPanel2);
            uiTitlePanel1.Dock = DockStyle.Fill;
            uiTitlePanel1.Font = font;
            uiTitlePanel1.Name = "uiTitlePanel1";
            uiTitlePanel1.Padding = new Padding(0, 35, 0, 0);
            uiTitlePanel1.Text = "单体采样校准(单位:mV)";
            uiTitlePanel1.TextAlignment = ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tableLayoutPanel2.Controls.Add(DataGridView_Cell_Corrent, 0, 0);
            tableLayoutPanel2.SetColumnSpan(DataGridView_Cell_Corrent, 2);
            tableLayoutPanel2.Controls.Add(uiButton2, 0, 1);
            tableLayoutPanel2.Controls.Add(Button_Static_Current_Set, 1, 1);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // DataGridView_Cell_Corrent: name, measured, target, then the Read and Calibrate buttons
            // 
            DataGridView_Cell_Corrent.AllowUserToAddRows = false;
            DataGridView_Cell_Corrent.AllowUserToDeleteRows = false;
            DataGridView_Cell_Corrent.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            DataGridView_Cell_Corrent.BackgroundColor = Color.White;
            DataGridView_Cell_Corrent.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column3, Column4, Column5 });
            DataGridView_Cell_Corrent.Dock = DockStyle.Fill;
            DataGridView_Cell_Corrent.Font = font;
            DataGridView_Cell_Corrent.Name = "DataGridView_Cell_Corrent";
            DataGridView_Cell_Corrent.RowHeadersVisible = false;
            DataGridView_Cell_Corrent.CellContentClick += DataGridView_Cell_Corrent_CellContentClick;
            Column1.HeaderText = "单体";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column2.HeaderText = "采集值";
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            Column3.HeaderText = "校准值";
            Column3.Name = "Column3";
            Column4.HeaderText = "读取";
            Column4.Name = "Column4";
            Column4.Text = Class.Language.SelectLanguage("D_读取");
            Column4.UseColumnTextForButtonValue = true;
            Column5.HeaderText = "校准";
            Column5.Name = "Column5";
            Column5.Text = Class.Language.SelectLanguage("D_校准");
            Column5.UseColumnTextForButtonValue = true;
            // 
            // uiButton2
            // 
            uiButton2.Cursor = Cursors.Hand;
            uiButton2.Dock = DockStyle.Fill;
            uiButton2.Font = font;
            uiButton2.Name = "uiButton2";
            uiButton2.Text = "单体电压一键校准";
            uiButton2.Click += uiButton2_Click;
            // 
            // Button_Static_Current_Set
            // 
            Button_Static_Current_Set.Cursor = Cursors.Hand;
            Button_Static_Current_Set.Dock = DockStyle.Fill;
            Button_Static_Current_Set.Font = font;
            Button_Static_Current_Set.Name = "Button_Static_Current_Set";
            Button_Static_Current_Set.Text = Class.Language.SelectLanguage("D_电流静态标定");
            Button_Static_Current_Set.Click += Button_Static_Current_Set_Click;
            // 
            // uiTitlePanel5
            // 
            uiTitlePanel5.Controls.Add(DataGridView_Basic_Data_Corrent);
            uiTitlePanel5.Dock = DockStyle.Fill;
            uiTitlePanel5.Font = font;
            uiTitlePanel5.Name = "uiTitlePanel5";
            uiTitlePanel5.Padding = new Padding(0, 35, 0, 0);
            uiTitlePanel5.Text = "基本参数设置";
            uiTitlePanel5.TextAlignment = ContentAlignment.MiddleCenter;
            // 
            // DataGridView_Basic_Data_Corrent: item, value, Set and Read buttons. UpdatetDataGridView
            // recognises it by this Name.
            // 
            DataGridView_Basic_Data_Corrent.AllowUserToAddRows = false;
            DataGridView_Basic_Data_Corrent.AllowUserToDeleteRows = false;
            DataGridView_Basic_Data_Corrent.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            DataGridView_Basic_Data_Corrent.BackgroundColor = Color.White;
            DataGridView_Basic_Data_Corrent.Columns.AddRange(new DataGridViewColumn[] { dataGridViewTextBoxColumn1, Column6, dataGridViewButtonColumn2, 查询 });
            DataGridView_Basic_Data_Corrent.Dock = DockStyle.Fill;
            DataGridView_Basic_Data_Corrent.Font = font;
            DataGridView_Basic_Data_Corrent.Name = "DataGridView_Basic_Data_Corrent";
            DataGridView_Basic_Data_Corrent.RowHeadersVisible = false;
            DataGridView_Basic_Data_Corrent.CellContentClick += DataGridView_Basic_Data_Corrent_CellContentClick;
            DataGridView_Basic_Data_Corrent.MouseMove += DataGridView_Basic_Data_Corrent_MouseMove;
            DataGridView_Basic_Data_Corrent.MouseLeave += DataGridView_Basic_Data_Corrent_MouseLeave;
            dataGridViewTextBoxColumn1.FillWeight = 150F;
            dataGridViewTextBoxColumn1.HeaderText = "项目";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            Column6.FillWeight = 150F;
            Column6.HeaderText = "项目值";
            Column6.Name = "Column6";
            dataGridViewButtonColumn2.HeaderText = "校准";
            dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            查询.HeaderText = Class.Language.SelectLanguage("D_读取");
            查询.Name = "查询";
            // 
            // uiTableLayoutPanel2: the factory mode / pack code panel and the shortcut buttons
            // 
            uiTableLayoutPanel2.ColumnCount = 2;
            uiTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 68F));
            uiTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32F));
            uiTableLayoutPanel2.RowCount = 1;
            uiTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            uiTableLayoutPanel2.Controls.Add(uiTitlePanel4, 0, 0);
            uiTableLayoutPanel2.Controls.Add(uiTitlePanel3, 1, 0);
            uiTableLayoutPanel2.Dock = DockStyle.Fill;
            uiTableLayoutPanel2.Margin = new Padding(0);
            uiTableLayoutPanel2.Name = "uiTableLayoutPanel2";
            // 
            // uiTitlePanel4
            // 
            uiTitlePanel4.Controls.Add(tableLayoutPanel1);
            uiTitlePanel4.Dock = DockStyle.Fill;
            uiTitlePanel4.Font = font;
            uiTitlePanel4.Name = "uiTitlePanel4";
            uiTitlePanel4.Padding = new Padding(0, 35, 0, 0);
            uiTitlePanel4.Text = "工厂模式/pack编码";
            uiTitlePanel4.TextAlignment = ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1: one row each for factory mode, pack code, user SN, MAC and APN:
            // caption, text, length, Set, Read, QR code
            // 
            tableLayoutPanel1.ColumnCount = 6;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 36F));
            tableLayoutPanel1.RowCount = 5;
            for (int i = 0; i < 5; i++) tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.Controls.Add(LabFactory, 0, 0);
            tableLayoutPanel1.Controls.Add(txt_FactoryMode, 1, 0);
            tableLayoutPanel1.Controls.Add(uiButton3, 3, 0);
            tableLayoutPanel1.Controls.Add(uiButton8, 4, 0);
            tableLayoutPanel1.Controls.Add(LabBarcode, 0, 1);
            tableLayoutPanel1.Controls.Add(txt_PackSN, 1, 1);
            tableLayoutPanel1.Controls.Add(txt_packSnLength, 2, 1);
            tableLayoutPanel1.Controls.Add(uiButton10, 3, 1);
            tableLayoutPanel1.Controls.Add(uiButton9, 4, 1);
            tableLayoutPanel1.Controls.Add(PicGetPackSnBarcode, 5, 1);
            tableLayoutPanel1.Controls.Add(LabUserSn, 0, 2);
            tableLayoutPanel1.Controls.Add(txt_BarCode, 1, 2);
            tableLayoutPanel1.Controls.Add(txt_BarCodeLength, 2, 2);
            tableLayoutPanel1.Controls.Add(BtnSetBarCode, 3, 2);
            tableLayoutPanel1.Controls.Add(BtnReadBarCode, 4, 2);
            tableLayoutPanel1.Controls.Add(PicGetUserBarcode, 5, 2);
            tableLayoutPanel1.Controls.Add(LabMac, 0, 3);
            tableLayoutPanel1.Controls.Add(Txt_MAC, 1, 3);
            tableLayoutPanel1.Controls.Add(BtnSetMAC, 3, 3);
            tableLayoutPanel1.Controls.Add(BtnReadMAC, 4, 3);
            tableLayoutPanel1.Controls.Add(PicGetMacBarcode, 5, 3);
            tableLayoutPanel1.Controls.Add(uiLabel3, 0, 4);
            tableLayoutPanel1.Controls.Add(txt_APN, 1, 4);
            tableLayoutPanel1.Controls.Add(txt_APNLength, 2, 4);
            tableLayoutPanel1.Controls.Add(BtnSetAPN, 3, 4);
            tableLayoutPanel1.Controls.Add(BtnReadAPN, 4, 4);
            tableLayoutPanel1.Controls.Add(PicGetAPNBarcode, 5, 4);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            foreach (Control c in tableLayoutPanel1.Controls)
            {
                c.Font = font;
                c.Dock = DockStyle.Fill;
            }
            // 
            // factory mode row
            // 
            LabFactory.Name = "LabFactory";
            LabFactory.Text = "工厂模式";
            LabFactory.TextAlign = ContentAlignment.MiddleLeft;
            txt_FactoryMode.Name = "txt_FactoryMode";
            txt_FactoryMode.ReadOnly = true;
            uiButton3.Name = "uiButton3";
            uiButton3.Text = "工厂模式";
            uiButton3.Click += uiButton3_Click;
            uiButton8.Name = "uiButton8";
            uiButton8.Text = "非工厂模式";
            uiButton8.Click += uiButton8_Click;
            // 
            // pack code row
            // 
            LabBarcode.Name = "LabBarcode";
            LabBarcode.Text = "电池编码";
            LabBarcode.TextAlign = ContentAlignment.MiddleLeft;
            txt_PackSN.Name = "txt_PackSN";
            txt_PackSN.TextChanged += txt_PackSN_TextChanged;
            txt_PackSN.Enter += txt_PackSN_Enter;
            txt_PackSN.Leave += txt_PackSN_Leave;
            txt_packSnLength.Name = "txt_packSnLength";
            txt_packSnLength.Text = "0";
            txt_packSnLength.TextAlign = ContentAlignment.MiddleCenter;
            uiButton10.Name = "uiButton10";
            uiButton10.Text = "设置";
            uiButton10.Click += uiButton10_Click;
            uiButton9.Name = "uiButton9";
            uiButton9.Text = "读取";
            uiButton9.Click += uiButton9_Click;
            PicGetPackSnBarcode.Name = "PicGetPackSnBarcode";
            PicGetPackSnBarcode.Click += PicGetPackSnBarcode_Click;
            // 
            // user SN row
            // 
            LabUserSn.Name = "LabUserSn";
            LabUserSn.Text = "用户SN";
            LabUserSn.TextAlign = ContentAlignment.MiddleLeft;
            txt_BarCode.Name = "txt_BarCode";
            txt_BarCode.TextChanged += txt_BarCode_TextChanged;
            txt_BarCode.Enter += txt_BarCode_Enter;
            txt_BarCode.Leave += txt_BarCode_Leave;
            txt_BarCodeLength.Name = "txt_BarCodeLength";
            txt_BarCodeLength.Text = "0";
            txt_BarCodeLength.TextAlign = ContentAlignment.MiddleCenter;
            BtnSetBarCode.Name = "BtnSetBarCode";
            BtnSetBarCode.Text = "设置";
            BtnSetBarCode.Click += BtnSetBarCode_Click;
            BtnReadBarCode.Name = "BtnReadBarCode";
            BtnReadBarCode.Text = "读取";
            BtnReadBarCode.Click += BtnReadBarCode_Click;
            PicGetUserBarcode.Name = "PicGetUserBarcode";
            PicGetUserBarcode.Click += PicGetUserBarcode_Click;
            // 
            // MAC row
            // 
            LabMac.Name = "LabMac";
            LabMac.Text = "MAC地址";
            LabMac.TextAlign = ContentAlignment.MiddleLeft;
            Txt_MAC.Name = "Txt_MAC";
            Txt_MAC.Enter += Txt_MAC_Enter;
            Txt_MAC.Leave += Txt_MAC_Leave;
            BtnSetMAC.Name = "BtnSetMAC";
            BtnSetMAC.Text = "设置";
            BtnSetMAC.Click += BtnSetMAC_Click;
            BtnReadMAC.Name = "BtnReadMAC";
            BtnReadMAC.Text = "读取";
            BtnReadMAC.Click += BtnReadMAC_Click;
            PicGetMacBarcode.Name = "PicGetMacBarcode";
            PicGetMacBarcode.Click += PicGetMacBarcode_Click;
            // 
            // APN row
            // 
            uiLabel3.Name = "uiLabel3";
            uiLabel3.Text = "APN";
            uiLabel3.TextAlign = ContentAlignment.MiddleLeft;
            txt_APN.Name = "txt_APN";
            txt_APN.TextChanged += txt_APN_TextChanged;
            txt_APNLength.Name = "txt_APNLength";
            txt_APNLength.Text = "0";
            txt_APNLength.TextAlign = ContentAlignment.MiddleCenter;
            BtnSetAPN.Name = "BtnSetAPN";
            BtnSetAPN.Text = "设置";
            BtnSetAPN.Click += BtnSetAPN_Click;
            BtnReadAPN.Name = "BtnReadAPN";
            BtnReadAPN.Text = "读取";
            BtnReadAPN.Click += BtnReadAPN_Click;
            PicGetAPNBarcode.Name = "PicGetAPNBarcode";
            PicGetAPNBarcode.Click += PicGetAPNBarcode_Click;
            foreach (PictureBox p in new[] { PicGetPackSnBarcode, PicGetUserBarcode, PicGetMacBarcode, PicGetAPNBarcode })
            {
                p.Cursor = Cursors.Hand;
                p.Image = qrIcon;
                p.SizeMode = PictureBoxSizeMode.Zoom;
            }
            // 
            // uiTitlePanel3
            // 
            uiTitlePanel3.Controls.Add(uiTableLayoutPanel4);
            uiTitlePanel3.Dock = DockStyle.Fill;
            uiTitlePanel3.Font = font;
            uiTitlePanel3.Name = "uiTitlePanel3";
            uiTitlePanel3.Padding = new Padding(0, 35, 0, 0);
            uiTitlePanel3.Text = "快捷按钮";
            uiTitlePanel3.TextAlignment = ContentAlignment.MiddleCenter;
            // 
            // uiTableLayoutPanel4: the shortcut buttons
            // 
            uiTableLayoutPanel4.ColumnCount = 2;
            uiTableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            uiTableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            uiTableLayoutPanel4.RowCount = 3;
            for (int i = 0; i < 3; i++) uiTableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 33.3F));
            uiTableLayoutPanel4.Controls.Add(Button_Get_All_Info, 0, 0);
            uiTableLayoutPanel4.Controls.Add(BtnReadB1, 1, 0);
            uiTableLayoutPanel4.Controls.Add(BtnCellOverCellSet, 0, 1);
            uiTableLayoutPanel4.Controls.Add(uiButton1, 1, 1);
            uiTableLayoutPanel4.Controls.Add(BtnReset, 0, 2);
            uiTableLayoutPanel4.Controls.Add(BtnShutdown, 1, 2);
            uiTableLayoutPanel4.Dock = DockStyle.Fill;
            uiTableLayoutPanel4.Name = "uiTableLayoutPanel4";
            foreach (Control c in uiTableLayoutPanel4.Controls)
            {
                c.Cursor = Cursors.Hand;
                c.Font = font;
                c.Dock = DockStyle.Fill;
            }
            Button_Get_All_Info.Name = "Button_Get_All_Info";
            Button_Get_All_Info.Text = "数据一键更新";
            Button_Get_All_Info.Click += Button_Get_All_Info_Click;
            BtnReadB1.Name = "BtnReadB1";
            BtnReadB1.Text = "获取单体";
            BtnReadB1.Click += BtnReadB1_Click;
            BtnCellOverCellSet.Name = "BtnCellOverCellSet";
            BtnCellOverCellSet.Text = "跳节设置";
            BtnCellOverCellSet.Click += BtnCellOverCellSet_Click;
            uiButton1.Name = "uiButton1";
            uiButton1.Text = Class.Language.SelectLanguage("D_预留");
            uiButton1.Click += uiButton1_Click;
            BtnReset.Name = "BtnReset";
            BtnReset.Text = Class.Language.SelectLanguage("D_复位");
            BtnReset.Click += BtnReset_Click;
            BtnShutdown.Name = "BtnShutdown";
            BtnShutdown.Text = Class.Language.SelectLanguage("D_关机");
            BtnShutdown.Click += BtnShutdown_Click;
            // 
            // Timer_1000_Datail_Update: started in Datail_Info_Load, stops itself after 3 ticks
            // 
            Timer_1000_Datail_Update.Interval = 1000;
            Timer_1000_Datail_Update.Tick += Timer_1000_Datail_Update_Tick;
            // 
            // Datail_Info
            // 
            ClientSize = new Size(1080, 720);
            Controls.Add(uiTableLayoutPanel1);
            Font = font;
            Name = "Datail_Info";
            Text = "Datail_Info";
            Load += Datail_Info_Load;
            ResumeLayout(false);
        }

        #endregion
    }
}
