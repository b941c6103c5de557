namespace BradaVex.Forms
{
    partial class Factory_Parameter
    {
        private System.ComponentModel.IContainer components = null;

        private Sunny.UI.UITitlePanel uiTitlePanel1;
        private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel1;
        private Sunny.UI.UISymbolButton Button_Factory_Param_Get;
        private System.Windows.Forms.Timer Timer_1000_Update_Factory_Param;
        private Sunny.UI.UIFlowLayoutPanel uiFlowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Sunny.UI.UIFlowLayoutPanel uiFlowLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UIButton BtnSetParVersion;
        private Sunny.UI.UILabel uiLabel4;
        private Sunny.UI.UIButton BtnGetParVersion;
        public Sunny.UI.UITextBox uiTextBox1;
        public Sunny.UI.UIComboBox uiComboBox1;
        public Sunny.UI.UITextBox uiTextBox2;
        public Sunny.UI.UITextBox uiTextBox3;
        private Sunny.UI.UIButton BtnInitFactoryData;
        public Sunny.UI.UIComboBox uiComboBox2;
        private Sunny.UI.UILabel uiLabel5;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uiTitlePanel1 = new Sunny.UI.UITitlePanel();
            this.uiTableLayoutPanel1 = new Sunny.UI.UITableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.uiFlowLayoutPanel2 = new Sunny.UI.UIFlowLayoutPanel();
            this.uiFlowLayoutPanel1 = new Sunny.UI.UIFlowLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.Button_Factory_Param_Get = new Sunny.UI.UISymbolButton();
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.uiTextBox1 = new Sunny.UI.UITextBox();
            this.uiComboBox1 = new Sunny.UI.UIComboBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.BtnSetParVersion = new Sunny.UI.UIButton();
            this.BtnGetParVersion = new Sunny.UI.UIButton();
            this.uiTextBox3 = new Sunny.UI.UITextBox();
            this.uiLabel4 = new Sunny.UI.UILabel();
            this.uiTextBox2 = new Sunny.UI.UITextBox();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.uiLabel5 = new Sunny.UI.UILabel();
            this.uiComboBox2 = new Sunny.UI.UIComboBox();
            this.BtnInitFactoryData = new Sunny.UI.UIButton();
            this.Timer_1000_Update_Factory_Param = new System.Windows.Forms.Timer(this.components);
            this.uiTitlePanel1.SuspendLayout();
            this.uiTableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiTitlePanel1
            // 
            this.uiTitlePanel1.Controls.Add(this.uiTableLayoutPanel1);
            this.uiTitlePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTitlePanel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTitlePanel1.Location = new System.Drawing.Point(0, 0);
            this.uiTitlePanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTitlePanel1.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiTitlePanel1.Name = "uiTitlePanel1";
            this.uiTitlePanel1.Padding = new System.Windows.Forms.Padding(0, 35, 0, 0);
            this.uiTitlePanel1.ShowText = false;
            this.uiTitlePanel1.Size = new System.Drawing.Size(1305, 788);
            this.uiTitlePanel1.TabIndex = 0;
            this.uiTitlePanel1.Text = "出厂参数设置";
            this.uiTitlePanel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiTitlePanel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTableLayoutPanel1
            // 
            this.uiTableLayoutPanel1.ColumnCount = 1;
            this.uiTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.uiTableLayoutPanel1.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.uiTableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.uiTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTableLayoutPanel1.Location = new System.Drawing.Point(0, 35);
            this.uiTableLayoutPanel1.Name = "uiTableLayoutPanel1";
            this.uiTableLayoutPanel1.RowCount = 2;
            this.uiTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.uiTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.uiTableLayoutPanel1.Size = new System.Drawing.Size(1305, 753);
            this.uiTableLayoutPanel1.TabIndex = 1;
            this.uiTableLayoutPanel1.TagString = null;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.uiFlowLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.uiFlowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 103);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1299, 647);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // uiFlowLayoutPanel2
            // 
            this.uiFlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiFlowLayoutPanel2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiFlowLayoutPanel2.Location = new System.Drawing.Point(653, 5);
            this.uiFlowLayoutPanel2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiFlowLayoutPanel2.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiFlowLayoutPanel2.Name = "uiFlowLayoutPanel2";
            this.uiFlowLayoutPanel2.Padding = new System.Windows.Forms.Padding(2);
            this.uiFlowLayoutPanel2.ShowText = false;
            this.uiFlowLayoutPanel2.Size = new System.Drawing.Size(642, 637);
            this.uiFlowLayoutPanel2.TabIndex = 11;
            this.uiFlowLayoutPanel2.Text = "uiFlowLayoutPanel2";
            this.uiFlowLayoutPanel2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiFlowLayoutPanel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiFlowLayoutPanel2.SizeChanged += new System.EventHandler(this.uiFlowLayoutPanel2_SizeChanged);
            this.uiFlowLayoutPanel2.Click += new System.EventHandler(this.uiFlowLayoutPanel2_Click);
            // 
            // uiFlowLayoutPanel1
            // 
            this.uiFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiFlowLayoutPanel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiFlowLayoutPanel1.Location = new System.Drawing.Point(4, 5);
            this.uiFlowLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiFlowLayoutPanel1.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiFlowLayoutPanel1.Name = "uiFlowLayoutPanel1";
            this.uiFlowLayoutPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.uiFlowLayoutPanel1.ShowText = false;
            this.uiFlowLayoutPanel1.Size = new System.Drawing.Size(641, 637);
            this.uiFlowLayoutPanel1.TabIndex = 10;
            this.uiFlowLayoutPanel1.Text = "uiFlowLayoutPanel1";
            this.uiFlowLayoutPanel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiFlowLayoutPanel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiFlowLayoutPanel1.SizeChanged += new System.EventHandler(this.uiFlowLayoutPanel1_SizeChanged);
            this.uiFlowLayoutPanel1.Click += new System.EventHandler(this.uiFlowLayoutPanel1_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 14;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142857F));
            this.tableLayoutPanel2.Controls.Add(this.Button_Factory_Param_Get, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.uiLabel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.uiTextBox1, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.uiComboBox1, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.uiLabel2, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.BtnSetParVersion, 12, 1);
            this.tableLayoutPanel2.Controls.Add(this.BtnGetParVersion, 11, 1);
            this.tableLayoutPanel2.Controls.Add(this.uiTextBox3, 9, 1);
            this.tableLayoutPanel2.Controls.Add(this.uiLabel4, 8, 1);
            this.tableLayoutPanel2.Controls.Add(this.uiTextBox2, 7, 1);
            this.tableLayoutPanel2.Controls.Add(this.uiLabel3, 6, 1);
            this.tableLayoutPanel2.Controls.Add(this.BtnInitFactoryData, 11, 0);
            this.tableLayoutPanel2.Controls.Add(this.uiLabel5, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.uiComboBox2, 7, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1299, 94);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // Button_Factory_Param_Get
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.Button_Factory_Param_Get, 3);
            this.Button_Factory_Param_Get.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button_Factory_Param_Get.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Button_Factory_Param_Get.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.Button_Factory_Param_Get.Location = new System.Drawing.Point(3, 3);
            this.Button_Factory_Param_Get.MinimumSize = new System.Drawing.Size(1, 1);
            this.Button_Factory_Param_Get.Name = "Button_Factory_Param_Get";
            this.Button_Factory_Param_Get.Padding = new System.Windows.Forms.Padding(28, 0, 0, 0);
            this.Button_Factory_Param_Get.Radius = 1;
            this.Button_Factory_Param_Get.Size = new System.Drawing.Size(270, 41);
            this.Button_Factory_Param_Get.Symbol = 57595;
            this.Button_Factory_Param_Get.TabIndex = 37;
            this.Button_Factory_Param_Get.Text = "参数读取";
            this.Button_Factory_Param_Get.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Button_Factory_Param_Get.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.Button_Factory_Param_Get.Click += new System.EventHandler(this.Button_Factory_Param_Get_Click);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.uiLabel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel1.Location = new System.Drawing.Point(3, 59);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new System.Drawing.Size(86, 23);
            this.uiLabel1.TabIndex = 38;
            this.uiLabel1.Text = "型号";
            this.uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTextBox1
            // 
            this.uiTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.uiTextBox1, 2);
            this.uiTextBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBox1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBox1.Location = new System.Drawing.Point(96, 56);
            this.uiTextBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBox1.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBox1.Name = "uiTextBox1";
            this.uiTextBox1.ShowText = false;
            this.uiTextBox1.Size = new System.Drawing.Size(176, 29);
            this.uiTextBox1.TabIndex = 39;
            this.uiTextBox1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTextBox1.Watermark = "";
            this.uiTextBox1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiComboBox1
            // 
            this.uiComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.uiComboBox1, 2);
            this.uiComboBox1.DataSource = null;
            this.uiComboBox1.FillColor = System.Drawing.Color.White;
            this.uiComboBox1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiComboBox1.Items.AddRange(new object[] {
            "用户自定义",
            "出厂参数",
            "客户定制"});
            this.uiComboBox1.Location = new System.Drawing.Point(372, 56);
            this.uiComboBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBox1.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBox1.Name = "uiComboBox1";
            this.uiComboBox1.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBox1.Size = new System.Drawing.Size(176, 29);
            this.uiComboBox1.TabIndex = 41;
            this.uiComboBox1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBox1.Watermark = "";
            this.uiComboBox1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.uiLabel2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel2.Location = new System.Drawing.Point(279, 59);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(86, 23);
            this.uiLabel2.TabIndex = 40;
            this.uiLabel2.Text = "类型";
            this.uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uiLabel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // BtnSetParVersion
            // 
            this.BtnSetParVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSetParVersion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnSetParVersion.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnSetParVersion.Location = new System.Drawing.Point(1107, 53);
            this.BtnSetParVersion.MinimumSize = new System.Drawing.Size(1, 1);
            this.BtnSetParVersion.Name = "BtnSetParVersion";
            this.BtnSetParVersion.Size = new System.Drawing.Size(86, 35);
            this.BtnSetParVersion.TabIndex = 47;
            this.BtnSetParVersion.Text = "设置";
            this.BtnSetParVersion.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnSetParVersion.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.BtnSetParVersion.Click += new System.EventHandler(this.BtnSetParVersion_Click);
            // 
            // BtnGetParVersion
            // 
            this.BtnGetParVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnGetParVersion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnGetParVersion.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnGetParVersion.Location = new System.Drawing.Point(1015, 53);
            this.BtnGetParVersion.MinimumSize = new System.Drawing.Size(1, 1);
            this.BtnGetParVersion.Name = "BtnGetParVersion";
            this.BtnGetParVersion.Size = new System.Drawing.Size(86, 35);
            this.BtnGetParVersion.TabIndex = 46;
            this.BtnGetParVersion.Text = "读取";
            this.BtnGetParVersion.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnGetParVersion.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.BtnGetParVersion.Click += new System.EventHandler(this.BtnGetParVersion_Click);
            // 
            // uiTextBox3
            // 
            this.uiTextBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.uiTextBox3, 2);
            this.uiTextBox3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBox3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBox3.Location = new System.Drawing.Point(832, 56);
            this.uiTextBox3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBox3.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBox3.Name = "uiTextBox3";
            this.uiTextBox3.ReadOnly = true;
            this.uiTextBox3.ShowText = false;
            this.uiTextBox3.Size = new System.Drawing.Size(176, 29);
            this.uiTextBox3.TabIndex = 45;
            this.uiTextBox3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTextBox3.Watermark = "";
            this.uiTextBox3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel4
            // 
            this.uiLabel4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.uiLabel4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel4.Location = new System.Drawing.Point(742, 59);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new System.Drawing.Size(83, 23);
            this.uiLabel4.TabIndex = 44;
            this.uiLabel4.Text = "时间";
            this.uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uiLabel4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiLabel4.Click += new System.EventHandler(this.uiLabel4_Click);
            // 
            // uiTextBox2
            // 
            this.uiTextBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.uiTextBox2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBox2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBox2.Location = new System.Drawing.Point(648, 56);
            this.uiTextBox2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBox2.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBox2.Name = "uiTextBox2";
            this.uiTextBox2.ShowText = false;
            this.uiTextBox2.Size = new System.Drawing.Size(84, 29);
            this.uiTextBox2.TabIndex = 43;
            this.uiTextBox2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTextBox2.Watermark = "";
            this.uiTextBox2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.uiLabel3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel3.Location = new System.Drawing.Point(555, 59);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new System.Drawing.Size(86, 23);
            this.uiLabel3.TabIndex = 42;
            this.uiLabel3.Text = "版本";
            this.uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uiLabel3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel5
            // 
            this.uiLabel5.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.uiLabel5.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel5.Location = new System.Drawing.Point(555, 12);
            this.uiLabel5.Name = "uiLabel5";
            this.uiLabel5.Size = new System.Drawing.Size(86, 23);
            this.uiLabel5.TabIndex = 49;
            this.uiLabel5.Text = "恢复出厂参数";
            this.uiLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.uiLabel5.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiComboBox2
            // 
            this.uiComboBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.uiComboBox2, 4);
            this.uiComboBox2.DataSource = null;
            this.uiComboBox2.FillColor = System.Drawing.Color.White;
            this.uiComboBox2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiComboBox2.Items.AddRange(new object[] {
            "恢复出厂所有参数",
            "恢复出厂系统参数",
            "恢复出厂保护参数"});
            this.uiComboBox2.Location = new System.Drawing.Point(648, 9);
            this.uiComboBox2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBox2.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBox2.Name = "uiComboBox2";
            this.uiComboBox2.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBox2.Size = new System.Drawing.Size(360, 29);
            this.uiComboBox2.TabIndex = 50;
            this.uiComboBox2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBox2.Watermark = "";
            this.uiComboBox2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // BtnInitFactoryData
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.BtnInitFactoryData, 3);
            this.BtnInitFactoryData.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnInitFactoryData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnInitFactoryData.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnInitFactoryData.Location = new System.Drawing.Point(1015, 3);
            this.BtnInitFactoryData.MinimumSize = new System.Drawing.Size(1, 1);
            this.BtnInitFactoryData.Name = "BtnInitFactoryData";
            this.BtnInitFactoryData.Size = new System.Drawing.Size(281, 41);
            this.BtnInitFactoryData.TabIndex = 48;
            this.BtnInitFactoryData.Text = "恢复出厂参数";
            this.BtnInitFactoryData.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnInitFactoryData.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.BtnInitFactoryData.Click += new System.EventHandler(this.BtnInitFactoryData_Click);
            // 
            // Timer_1000_Update_Factory_Param
            // 
            this.Timer_1000_Update_Factory_Param.Interval = 1000;
            this.Timer_1000_Update_Factory_Param.Tick += new System.EventHandler(this.Timer_1000_Update_Factory_Param_Tick);
            // 
            // Factory_Parameter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1305, 788);
            this.Controls.Add(this.uiTitlePanel1);
            this.Name = "Factory_Parameter";
            this.Text = "Factory_Parameter";
            this.Load += new System.EventHandler(this.Factory_Parameter_Load);
            this.uiTitlePanel1.ResumeLayout(false);
            this.uiTableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
