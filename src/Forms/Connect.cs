/*
 * Builds a connection page where the user picks a link to a BMS (RS485 serial, CAN adapter,
 * built-in 4G over MQTT, or TBOX) and then opens or closes it. At load it nests three table
 * layouts, shows a welcome title and fills the link-type list. Choosing a link type rebuilds the
 * inner table's rows with that type's device, rate and option controls. The connect button calls
 * the connect or disconnect method for the selected type, and one isOpen flag, the button colours
 * and the Program.global_data status fields hold the state the rest of the program reads. After a
 * CAN, RS485 or 4G connect, IsCanUsed(false) locks the inputs, so the matching disconnect reads
 * the same selections that were used to connect.
 */
using System;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Drawing;
using BradaVex.Class;

namespace BradaVex.Forms
{
  public class Connect : Sunny.UI.UIPage
  {
    /// <summary>
    /// Sets every selector to DropDownList so users can only pick listed items. The handlers parse
    /// the selected text (baud rates, byte counts, interval seconds), so free text can never reach
    /// them. The constructor calls this once, after InitializeComponent.
    /// </summary>
    public void InitCombox()
    {
      combobox_Login_Style.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
      combobox_Login_Equipment.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
      combobox_Login_BaudRate.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
      combobox_4G.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList; //4G
      combobox_TBOX.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
      combobox_BaudRate.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;//Tbox波特率
      combobox_485_Checkout.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList; //485校验
      combobox_485_Bytes.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;    //485位
      MqttGetB1Time.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList; //B1通讯间隔
    }

    /// <summary>
    /// 定义CAN相关参数
    /// </summary>
    #region
    //定义CAN连接节点
    private uint deviceNum = 0;
    /// <summary>
    /// CanInd is passed as the third argument to both UsbCan and ProcessCAN and stays 0 here.
    /// DeviceType is overwritten on each CAN connect with the index of the selected device-list
    /// entry.
    /// </summary>
    private uint asileNum = 0;
    private uint DeviceType = 0;
    private uint CanInd = 0;
    /// <summary>
    /// This one flag is shared by all four link types. UIbutton_Connect_Click reads it to choose
    /// between connect and disconnect, so each connect path sets it only after its link is up, and
    /// each disconnect path clears it.
    /// </summary>
    private bool isOpen = false;
    #endregion

    /// <summary>
    /// 定义各组件
    /// </summary>
    #region
    private readonly TableLayoutPanel table1 = new TableLayoutPanel();//显示
    /// <summary>
    /// table1 is the outer grid on panel1. table2 sits in its middle column, fifth row. table3 sits
    /// in table2's middle cell and holds the login controls, one per row.
    /// </summary>
    private readonly TableLayoutPanel table2 = new TableLayoutPanel();//连接-->显示
    private readonly TableLayoutPanel table3 = new TableLayoutPanel();//连接-->显示-->连接

    /// <summary>
    /// These controls are created once per page and moved in and out of table3 as the link type
    /// changes. Their item lists are cleared and refilled on each change, so old entries do not
    /// pile up.
    /// </summary>
    public readonly Sunny.UI.UIComboBox combobox_Login_Style = new Sunny.UI.UIComboBox();
    private readonly Sunny.UI.UIComboBox combobox_Login_Equipment = new Sunny.UI.UIComboBox();
    private readonly Sunny.UI.UIComboBox combobox_Login_BaudRate = new Sunny.UI.UIComboBox();
    private readonly Sunny.UI.UIButton uibutton_Connect = new Sunny.UI.UIButton();//开始按钮
    private readonly Sunny.UI.UIComboBox combobox_4G = new Sunny.UI.UIComboBox();
    private readonly Sunny.UI.UITextBox uitextbox_4G_SN = new Sunny.UI.UITextBox();
    private readonly Sunny.UI.UITextBox uitextbox_4G_IMEI = new Sunny.UI.UITextBox();
    private readonly Sunny.UI.UITextBox uitextbox_PACKID = new Sunny.UI.UITextBox();
    private readonly Sunny.UI.UIComboBox combobox_TBOX = new Sunny.UI.UIComboBox();
    private readonly Sunny.UI.UIComboBox combobox_BaudRate = new Sunny.UI.UIComboBox();
    private readonly Sunny.UI.UITextBox uitextbox_Tbox = new Sunny.UI.UITextBox();
    private readonly Sunny.UI.UIComboBox combobox_485_Checkout = new Sunny.UI.UIComboBox();//485校验
    private readonly Sunny.UI.UIComboBox combobox_485_Bytes = new Sunny.UI.UIComboBox();    //485数据大小
    public readonly Sunny.UI.UICheckBox admin_UICheckBox = new Sunny.UI.UICheckBox();//管理员
    private readonly Sunny.UI.UILabel admin_UILabel = new Sunny.UI.UILabel();
    private readonly Sunny.UI.UIComboBox MqttGetB1Time = new Sunny.UI.UIComboBox();
    private readonly Sunny.UI.UIButton uibutton_TboxTest = new Sunny.UI.UIButton();//打开TBOX测试窗口
    #endregion

    /// <summary>
    /// 定义CAN下拉列表数组
    /// </summary>
    #region
    public readonly string[] Connect_Style = { "RS485", "CAN", "BMS内置4G" };
    private readonly string[] Connect_4G = { "4G_SN", "IMEI" };
    /// <summary>
    /// Polling intervals offered for the 4G link. The selected value is multiplied by 1000 before
    /// it is stored, so 120 becomes 120000.
    /// </summary>
    private readonly int[] GetB1TimeList = { 30, 60, 90, 120, 150, 180, 210, 240,};
    private readonly string[] Connect_TBOX = { "485", "CAN" };
    private readonly string[] Connect_TBOXBaudRate = { "2400", "4800", "9600", "14400", "19200", "38400", "56000", "57600", "115200", "128000" };
    private readonly string[] Connect_TBOXCanBaudRate = { "K", "500K", "250K", "125K" };
    /// <summary>
    /// The position of each entry is the device type passed to UsbCan: CAN_Connect casts the
    /// selected index straight to DeviceType. Only the first 36 entries are added to the list, so
    /// selected indices run from 0 to 35.
    /// </summary>
    private readonly string[] Connect_Equipment_CAN = {"Select following devices","PCI-5121", "PCI-9810I","USBCAN-I/I+", "USBCAN-II/II+", "PCI-9820", "CAN232","PCI-5110", "CANmini", "ISA-9620","ISA-5420", "PC104-CAN", "CANET-UDP",
             "DN-PCI9810", "PCI-9840I", "PC104-CAN2I","PCI-9820I", "CANET-TCP", "PEC-9920/PCIe-9220", "PCI-5010-U","USBCAN-E-U", "USBCAN-2E-U", "PCI-5020-U","EG20T-CAN", "PCIe-9221", "CANWIFI_TCP", "CANWIFI_UDP",
                                                        "PCIe-9120I", "PCIe-9110I", "PCIe-9140I", "/", "USBCAN-4E-U", "CANDTU", "/", "USBCAN-8E-U", "/", "CANDTU-NET" };
    private readonly string[] Connect_CAN_BaudRate = { "1000K", "500K", "250K", "125K" };
    /// <summary>
    /// 定义485配置
    /// </summary>
    private readonly string[] Connect_RS485_BaudRate = { "2400", "4800", "9600", "14400", "19200", "38400", "56000", "57600", "115200", "128000" };
    /// <summary>
    /// The order here sets the stored parity code: index 0, 1 and 2 become CheckOutFunc 0, 1 and 2,
    /// which RS485_Connect maps to no, even and odd parity.
    /// </summary>
    private readonly string[] Connect_RS485_Checkout = { Language.SelectLanguage("C_无校验"), Language.SelectLanguage("C_偶校验"), Language.SelectLanguage("C_奇校验") };
    /// <summary>
    /// When CAN is the link type, this array fills the checkout selector. The selected name is the
    /// subfolder under DLL from which UpdateDll copies ControlCAN.dll.
    /// </summary>
    private readonly string[] Connect_CanSelect = { "ZLG", "CXKJ", "AT" };
    private readonly byte[] Connect_RS485_Bytes = { 5, 6, 7, 8 };

    private bool isSelectTbox = false;
    #endregion
    public bool isSelect = false;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel panel1;
    private Sunny.UI.UITableLayoutPanel uiTableLayoutPanel1;
    public Connect()
    {
      InitializeComponent();
      InitCombox();
    }
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams ret = base.CreateParams;
        // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style. It paints the window and all
        // its children in one double-buffered pass, which cuts the flicker when table3's controls
        // are swapped.
        ret.ExStyle |= 0x02000000;
        return ret;
      }
    }

    /// <summary>
    /// Filled by InitGetPort. RS485_Connect matches the selected port text against this array, so a
    /// port appears on the list only after an enumeration has run.
    /// </summary>
    public static string[] GetPortNames;
    /// <summary>
    /// Set in Connect_Load, giving other code a static handle to the page that was loaded.
    /// </summary>
    public static Connect connect;
    /// <summary>
    /// A new buffer is created on each successful RS485 open. Uart1_DataReceived writes received
    /// bytes into it.
    /// </summary>
    public static BMS_NOVA_LCD.CircularBuffer circularBuffer;

    /// <summary>
    /// The order matters. The admin box is checked before Combobox_One attaches NeedInputPassword,
    /// so master mode does not trigger the password dialog. The tables are built before anything is
    /// added to them. Combobox_One runs last because it fills table3.
    /// </summary>
    private void Connect_Load(object sender, EventArgs e)
    {
      connect = this;
      if (Program.isMasterMode)
      {
        admin_UICheckBox.Checked = true;
      }
      LayoutPanel_One();
      Lable_One();
      LayoutPanel_Two();
      LayoutPanel_Three();
      Combobox_One();
    }

    /// <summary>
    /// Turns on or off every selector and text box that shapes a connection. Connect paths call it
    /// with false and disconnect paths with true, so the settings cannot change while a link is
    /// open.
    /// </summary>
    public void IsCanUsed(bool isCanUsed)
    {
      combobox_Login_Style.Enabled = isCanUsed;
      combobox_Login_Equipment.Enabled = isCanUsed;
      combobox_Login_BaudRate.Enabled = isCanUsed;
      combobox_485_Checkout.Enabled = isCanUsed;
      combobox_4G.Enabled = isCanUsed;
      uitextbox_4G_SN.Enabled = isCanUsed;
      uitextbox_4G_IMEI.Enabled = isCanUsed;
      uitextbox_PACKID.Enabled = isCanUsed;
      combobox_TBOX.Enabled = isCanUsed;
      combobox_BaudRate.Enabled = isCanUsed;
      uitextbox_Tbox.Enabled = isCanUsed;
      MqttGetB1Time.Enabled = isCanUsed;
    }

    /// <summary>
    /// Panel表格
    /// </summary>
    #region
    private void LayoutPanel_One()
    {
      table1.Dock = DockStyle.Top;//将控件麦子那个docking到页面的顶部
      this.panel1.Controls.Add(table1);//添加table1
      table1.ColumnCount = 3;//列个数是3
      // Percent column styles are shared out in proportion to their totals. 200, 2000 and 200 give
      // about 8%, 83% and 8% of the width, so the content sits in the wide middle column.
      table1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 200));
      table1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 2000));
      table1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 200));
      table1.RowCount = 10;
      table1.Height = 2000;
      // Absolute row heights of 20, 100, 100, 50 and 500 pixels. The welcome labels fill rows 1
      // and 2, and table2 fills row 4.
      table1.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 5));
      table1.RowStyles.Add(new RowStyle(SizeType.Absolute, 05 * 20));
      table1.RowStyles.Add(new RowStyle(SizeType.Absolute, 05 * 20));
      table1.RowStyles.Add(new RowStyle(SizeType.Absolute, 05 * 10));
      table1.RowStyles.Add(new RowStyle(SizeType.Absolute, 05 * 100));
      table1.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;//设置表格线
      table1.Parent = panel1;
      table1.Location = new System.Drawing.Point(0, 0);//起始位置在0，0
      table1.BackColor = Color.Transparent;
    }
    private void LayoutPanel_Two()
    {
      table2.Dock = DockStyle.Top;//将控件麦子那个docking到页面的顶部
      table2.ColumnCount = 3;
      // Three equal weights split table2 into thirds. table3 goes into the middle third, which
      // centres the login controls.
      table2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 300 * 10));
      table2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 300 * 10));
      table2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 300 * 10));
      table2.RowCount = 1;
      table2.Height = 100 * 10;
      table2.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 100));
      table2.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;//设置表格线
      table2.Parent = table1;
      table2.Location = new System.Drawing.Point(0, 0);//起始位置在0，0
      table2.BackColor = Color.Transparent;
      table1.Controls.Add(table2, 1, 4);
    }
    private void LayoutPanel_Three()
    {
      table3.Dock = DockStyle.Top;//将控件麦子那个docking到页面的顶部
      table3.ColumnCount = 1;
      table3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 3000));
      table3.RowCount = 8;
      // Eight rows of 40 pixels each. Combobox_One's comment lists which control uses which row.
      table3.Height = 80 * 10;
      table3.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 10));
      table3.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 10));
      table3.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 10));
      table3.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 10));
      table3.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 10));
      table3.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 10));
      table3.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 10));
      table3.RowStyles.Add(new RowStyle(SizeType.Absolute, 04 * 10));
      table3.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;//设置表格线
      table3.Parent = table2;
      table3.Location = new System.Drawing.Point(0, 0);//起始位置在0，0
      table3.BackColor = Color.Transparent;
      table2.Controls.Add(table3, 1, 0);
    }
    #endregion
    /// <summary>
    /// 欢迎画面
    /// </summary>
    #region
    private void Lable_One()
    {
      // Both arrays start with the same welcome text. isShowNova only chooses which system title
      // goes in the second row.
      string[] Display_information = { Language.SelectLanguage("C_欢迎使用"), Language.SelectLanguage("C_诺万电子电池监控系统") };
      string[] Display_information2 = { Language.SelectLanguage("C_欢迎使用"), Language.SelectLanguage("C_电池数字化管理系统") };
      if (Program.global_data.isShowNova)
      {
        for (int i = 0; i < 2; i++)
        {
          Label label = new Label()
          {
            Text = Display_information[i],
            Width = 300,
            Height = 100,
            Font = new Font("隶书", 40, FontStyle.Bold),
            Dock = DockStyle.Fill,
            ForeColor = Color.Black,
            TextAlign = ContentAlignment.MiddleCenter
          };
          // The labels go into column 1, rows 1 and 2 of table1, which are the two 100-pixel rows.
          table1.Controls.Add(label, 1, i + 1);
        }
      }
      else
      {
        for (int i = 0; i < 2; i++)
        {
          Label label = new Label()
          {
            Text = Display_information2[i],
            Width = 300,
            Height = 100,
            Font = new Font("隶书", 40, FontStyle.Bold),
            Dock = DockStyle.Fill,
            ForeColor = Color.Black,
            TextAlign = ContentAlignment.MiddleCenter
          };
          table1.Controls.Add(label, 1, i + 1);
        }
      }
    }
    #endregion

    /// <summary>
    /// 通讯连接
    /// </summary>
    #region
    private void Combobox_One()
    {
      combobox_Login_Style.Dock = DockStyle.Top;
      admin_UICheckBox.Dock = DockStyle.Top;
      admin_UICheckBox.Anchor = AnchorStyles.None;
      admin_UICheckBox.Text = Language.SelectLanguage("C_是否为管理员");
      combobox_Login_Style.Watermark = Language.SelectLanguage("C_请在右侧下拉选择通讯方式");
      // TBOX is added as a literal after the three Connect_Style entries, so the list reads RS485,
      // CAN, BMS内置4G, TBOX. The switches in UIbutton_Connect_Click compare against these exact
      // texts.
      combobox_Login_Style.Items.Add(Connect_Style[0]);
      combobox_Login_Style.Items.Add(Connect_Style[1]);
      combobox_Login_Style.Items.Add(Connect_Style[2]);
      combobox_Login_Style.Items.Add("TBOX");
      uibutton_TboxTest.Dock = DockStyle.Top;
      uibutton_TboxTest.Text = "TBOXInfoTest";
      // Each click opens a new, non-modal TBOXInfoTest window.
      uibutton_TboxTest.Click += (s, e) => new TBOXInfoTest().Show();
      uibutton_Connect.Dock = DockStyle.Top;
      uibutton_Connect.Text = Language.SelectLanguage("C_连接");
      // table3 rows are used as follows: 0 admin checkbox, 1 link type, 2 device, SN or TBOX type,
      // 3 baud rate or interval, 4 checkout or TBOX SN, 5 connect button, 6 TBOX test window.
      table3.Controls.Add(uibutton_Connect, 0, 5);//位置
      uibutton_Connect.Click += UIbutton_Connect_Click;//UI连接按钮
      combobox_Login_Style.SelectedIndexChanged += Combobox_Login_Style_SelectedIndexChanged;
      admin_UICheckBox.CheckedChanged += NeedInputPassword;

      // The handlers are attached first. Setting index 0 therefore fires
      // Combobox_Login_Style_SelectedIndexChanged, which builds the RS485 rows at load.
      combobox_Login_Style.SelectedIndex = 0;
      table3.Controls.Add(combobox_Login_Style, 0, 1);
      table3.Controls.Add(admin_UICheckBox, 0, 0);
    }

    private void Combobox_4G_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.isSelect)
        {
          this.table3.Controls.RemoveAt(2);
        }
        this.isSelect = true;
        if ((this.combobox_4G.SelectedItem).ToString() == "4G_SN")
        {
          this.uitextbox_4G_SN.Dock = DockStyle.Top;
          this.uitextbox_4G_SN.Watermark = "请在此处输入4G的SN串码...";
          this.uitextbox_4G_SN.MaxLength = 15;
          this.table3.Controls.Add(this.uitextbox_4G_SN, 2, 0);
          this.uibutton_Connect.Dock = DockStyle.Top;
          this.uibutton_Connect.Text = "连接";
          this.table3.Controls.Add(this.uibutton_Connect, 5, 0);//位置
        }
        else if ((this.combobox_4G.SelectedItem).ToString() == "IMEI")
        {
          this.uitextbox_4G_IMEI.Dock = DockStyle.Top;
          this.uitextbox_4G_IMEI.Watermark = "请在此处输入IMEI串码...";
          this.uitextbox_4G_IMEI.MaxLength = 15;
          this.table3.Controls.Add(this.uitextbox_4G_IMEI, 2, 0);
          this.uibutton_Connect.Dock = DockStyle.Top;
          this.uibutton_Connect.Text = "连接";
          this.table3.Controls.Add(this.uibutton_Connect, 5, 0);//位置
        }
        else if((this.combobox_4G.SelectedItem).ToString()== "PACKID")
        {
          this.uitextbox_PACKID.Dock = DockStyle.Top;
          this.uitextbox_PACKID.Watermark = "请在此处输入PACKID的SN串码...";
          this.uitextbox_PACKID.MaxLength = 12;
          this.table3.Controls.Add(this.uitextbox_PACKID, 2, 0);
          this.uibutton_Connect.Dock = DockStyle.Top;
          this.uibutton_Connect.Text = "连接";
          this.table3.Controls.Add(this.uibutton_Connect, 5, 0);//位置
        }

      }
      catch (Exception ex)
      {
      }
    }
    private void combobox_MqttGetB1Flage_SelectedindexChanged(object sender, EventArgs e)
    {
      // Stores the chosen interval times 1000, for example 120 gives 120000. The handler is
      // attached before the default index is set, so the flag is already filled when the 4G rows
      // first appear.
      Program.global_data.MqttGetB1TimeFlage = (int)MqttGetB1Time.SelectedItem * 1000;
    }
    /// <summary>
    /// Re-reads the serial port list whenever the pointer enters the device selector, unless CAN is
    /// the link type. For CAN the list holds adapter models, not ports.
    /// </summary>
    private void combobox_RefreshPort_MouseEnter(object sender, EventArgs e)
    {
      if (((combobox_Login_Style.SelectedItem).ToString() != "CAN"))
      {
        InitGetPort();
      }
    }
    /// <summary>
    /// Overwrites destinationPath when it already exists. A missing source only shows a message box
    /// and leaves the destination as it was.
    /// </summary>
    public  void CopyDll(string sourcePath, string destinationPath)
    {

      if (System.IO.File.Exists(sourcePath))
      {
        // Copy the file.
        System.IO.File.Copy(sourcePath, destinationPath, true);
      }
      else
      {
        MessageBox.Show("文件不存在");

      }
    }
    /// <summary>
    /// Puts the chosen vendor's ControlCAN.dll into the working directory. The target is deleted
    /// first and the copy happens only if the delete succeeds. With no existing file it copies
    /// straight away.
    /// </summary>
    public void UpdateDll(string str)
    {
      string currentDirectory = System.IO.Directory.GetCurrentDirectory();
      string filePath = currentDirectory + "\\ControlCAN.dll";
      //1、判断DLL是否可以删除，删除失败？
      if (System.IO.File.Exists(filePath))
      {
        try
        {
          // The old DLL is deleted before copying. If the delete throws, the copy is skipped and
          // the error is shown.
          System.IO.File.Delete(filePath);
          Console.WriteLine("ControlCAN.dll 已删除。");
          this.CopyDll(currentDirectory + "\\DLL\\" + str + "\\ControlCAN.dll", filePath);
        }
        catch (System.Exception ex)
        {
          MessageBox.Show("删除文件时出错: " + ex.Message);
        }
      }
      else
      {
        CopyDll(currentDirectory + "\\DLL\\" + str + "\\ControlCAN.dll", filePath);
      }

    }
    private void combobox_485_Checkout_SelectedindexChanged(object sender, EventArgs e)
    {
      // The same selector holds adapter vendor names for CAN and parity choices for RS485. The
      // link type decides which meaning its index has.
      switch ((combobox_Login_Style.SelectedItem).ToString())
      {
        case "CAN":
          this.UpdateDll(Connect_CanSelect[combobox_485_Checkout.SelectedIndex]);//更改DLL
          break;
        case "RS485":
          Program.global_data.CheckOutFunc = combobox_485_Checkout.SelectedIndex;
          break;
        default:
          break;
      }
    }
    private void combobox_485_Bytes_SelectedindexChanged(object sender, EventArgs e)
    {
      // An empty text leaves Rs485Bytes unchanged. Any other text is one of the listed byte counts
      // 5 to 8 and is parsed as an int.
      if (combobox_485_Bytes.Text.Length == 0)
      {

      }
      else
        Program.global_data.Rs485Bytes = int.Parse(combobox_485_Bytes.Text);

    }
    /// <summary>
    /// 定义是否需要输入密码
    /// </summary>
    private void NeedInputPassword(object sender, EventArgs e)
    {
      // A dialog appears only when the box is checked and master mode is not already on.
      // Unchecking always turns master mode off.
      if (admin_UICheckBox.Checked == true)
      {
        if (!Program.isMasterMode)
        {
          Password password = new Password();
          password.ShowDialog();
        }
      }
      else
      {
        Program.isMasterMode = false;
      }
    }

    //清空控件
    public void ClearControl(int col, int row)
    {
      // Buffer the control to remove
      Control control = table3.GetControlFromPosition(col,row);

      // GetControlFromPosition returns null for an empty cell, so clearing a row that is already
      // empty does nothing.
      if (control != null) // Remove the control
        table3.Controls.Remove(control);
    }

    //获取本机电脑串口

    public void InitGetPort()
    {
      // The list is cleared before it is refilled, so ports that have gone away disappear. The
      // previous selection is not kept.
      combobox_Login_Equipment.Items.Clear();
      GetPortNames = System.IO.Ports.SerialPort.GetPortNames();
      for (int i = 0; i < GetPortNames.Length; i++)
      {
        combobox_Login_Equipment.Items.Add(GetPortNames[i]);

      }
    }
    private void Combobox_Login_Style_SelectedIndexChanged(object sender, EventArgs e)
    {

      // 清除指定控件
      ClearControl(0, 2);
      ClearControl(0, 3);
      ClearControl(0, 4);
      ClearControl(0, 6);
      admin_UICheckBox.Dock = DockStyle.Top;
      admin_UICheckBox.Anchor = AnchorStyles.None;
      admin_UICheckBox.Text = Language.SelectLanguage("C_是否为管理员");
      // Removing the handler before adding it keeps exactly one NeedInputPassword subscription,
      // however often the link type changes.
      admin_UICheckBox.CheckedChanged -= NeedInputPassword;
      admin_UICheckBox.CheckedChanged += NeedInputPassword;
      table3.Controls.Add(admin_UICheckBox, 0, 0);
      table3.Controls.Add(combobox_Login_Style, 0, 1);
      combobox_Login_Equipment.Items.Clear();
      combobox_Login_BaudRate.Items.Clear();
      combobox_485_Checkout.Items.Clear();
      if ((combobox_Login_Style.SelectedItem).ToString() == "CAN" || (combobox_Login_Style.SelectedItem).ToString() == "RS485")
      {
        combobox_Login_Equipment.Dock = DockStyle.Top;
        combobox_Login_Equipment.Watermark = Language.SelectLanguage("C_请在右侧下拉选择串口");
        this.combobox_Login_Equipment.MouseEnter += new System.EventHandler(this.combobox_RefreshPort_MouseEnter);
        if ((combobox_Login_Style.SelectedItem).ToString() == "CAN")
        {
          for (int i = 0; i < 36; i++)
          {
            combobox_Login_Equipment.Items.Add(Connect_Equipment_CAN[i]);
          }
          // Index 3 becomes the default device type. The list index is the type number CAN_Connect
          // passes to UsbCan.
          combobox_Login_Equipment.SelectedIndex = 3;
        }
        else
        {
          InitGetPort();
        }

        table3.Controls.Add(combobox_Login_Equipment, 0, 2);

        combobox_Login_BaudRate.Dock = DockStyle.Top;
        combobox_485_Checkout.Dock = DockStyle.Top;
        combobox_485_Bytes.Dock = DockStyle.Top;
        combobox_Login_BaudRate.Watermark = Language.SelectLanguage("C_请在右侧下拉选择通讯速率");
        combobox_485_Checkout.Watermark = Language.SelectLanguage("C_请在右侧下拉选择校验位");
        if ((combobox_Login_Style.SelectedItem).ToString() == "CAN")
        {
          for (int i = 0; i < Connect_CAN_BaudRate.Length; i++)
          {
            combobox_Login_BaudRate.Items.Add(Connect_CAN_BaudRate[i]);
          }
          for (int i = 0; i < Connect_CanSelect.Length; i++)
          {
            combobox_485_Checkout.Items.Add(Connect_CanSelect[i]);
          }
          combobox_485_Checkout.SelectedIndex = 0;
          // Default CAN rate is index 1, "500K". Default vendor is index 0 of Connect_CanSelect.
          combobox_Login_BaudRate.SelectedIndex = 1;
        }
        else
        {
          for (int i = 0; i < 10; i++)
          {
            combobox_Login_BaudRate.Items.Add(Connect_RS485_BaudRate[i]);
          }
          for (int i = 0; i < Connect_RS485_Checkout.Length; i++)
          {
            combobox_485_Checkout.Items.Add(Connect_RS485_Checkout[i]);
          }

          combobox_485_Bytes.Items.Clear();
          for (int i = 0; i < Connect_RS485_Bytes.Length; i++)
          {
            combobox_485_Bytes.Items.Add(Connect_RS485_Bytes[i]);
          }

          // The checkout handler is attached before index 0 is set, so CheckOutFunc is written
          // when RS485 is selected as well as when the user changes it later.
          combobox_485_Checkout.SelectedIndexChanged += combobox_485_Checkout_SelectedindexChanged;

          // Index 2 is "9600", the default RS485 baud rate.
          combobox_Login_BaudRate.SelectedIndex = 2;
          combobox_485_Checkout.SelectedIndex = 0;
        }

        table3.Controls.Add(combobox_Login_BaudRate, 0, 3);
        table3.Controls.Add(combobox_485_Checkout, 0, 4);
      }
      else if (combobox_Login_Style.SelectedItem.ToString() == "BMS内置4G")
      {
        combobox_4G.Dock = DockStyle.Top;
        combobox_4G.Watermark = Language.SelectLanguage("C_请在右侧下拉选择连接方式");
        for (int i = 0; i < 2; i++)
        {
          combobox_4G.Items.Add(Connect_4G[i]);
        }
        uitextbox_4G_SN.Dock = DockStyle.Top;
        uitextbox_4G_SN.Watermark = "请在此处输入SN/IMEI串码...";
        uitextbox_4G_SN.Watermark = Language.SelectLanguage("C_请在此处输入SN/IMEI串码");
        uitextbox_4G_SN.MaxLength = 15;
        // In 4G mode, row 2 takes an SN or IMEI text box, not a port list.
        // Fourth_Generation_Connect decides which one it is from the text length alone.
        table3.Controls.Add(uitextbox_4G_SN, 0, 2);
        MqttGetB1Time.Dock = DockStyle.Top;
        for(int i=0;i<GetB1TimeList.Length;i++)
        {
          MqttGetB1Time.Items.Add(GetB1TimeList[i]);
        }
        MqttGetB1Time.SelectedIndexChanged += combobox_MqttGetB1Flage_SelectedindexChanged;
        // Index 3 of GetB1TimeList is 120. The handler above has just been attached, so this
        // selection also sets MqttGetB1TimeFlage to 120000.
        MqttGetB1Time.SelectedIndex = 3; //默认120
        table3.Controls.Add(MqttGetB1Time, 0, 3);

    }
      else if (combobox_Login_Style.SelectedItem.ToString() == "TBOX")
      {
        combobox_TBOX.Dock = DockStyle.Top;
        combobox_TBOX.Items.Clear();
        combobox_TBOX.Items.AddRange(Connect_TBOX);
        combobox_TBOX.SelectedIndex = 0;
        table3.Controls.Add(combobox_TBOX, 0, 2);
        combobox_BaudRate.Dock = DockStyle.Top;
        combobox_BaudRate.Items.Clear();
        combobox_BaudRate.Items.AddRange(Connect_TBOXBaudRate);
        // Index 2 of Connect_TBOXBaudRate is "9600". Tbox_Connect packs this value into the
        // SeriaNet header.
        combobox_BaudRate.SelectedIndex = 2; // 9600
        table3.Controls.Add(combobox_BaudRate, 0, 3);
        uitextbox_Tbox.Dock = DockStyle.Top;
        uitextbox_Tbox.MaxLength = 12;
        table3.Controls.Add(uitextbox_Tbox, 0, 4);
        table3.Controls.Add(uibutton_TboxTest, 0, 6);
      }

    }
    #endregion
    private void UIbutton_Connect_Click(object sender, EventArgs e)
    {
      // Because the link-type selector is locked while a link is open, disconnect switches on the
      // same text as the connect did.
      if (!isOpen)
      {
        Console.WriteLine("打开");
        switch ((combobox_Login_Style.SelectedItem).ToString())
        {
          case "CAN":
            this.CAN_Connect();
            break;
          case "RS485":
            this.RS485_Connect();
            break;
          case "BMS内置4G":
            this.Fourth_Generation_Connect();
            break;
          case "TBOX":
            this.Tbox_Connect();
            break;
        }

      }
      else
      {
        Console.WriteLine("关闭");

        // Cached BMS basic information is cleared before any link is closed, so no page shows
        // values from the old session.
        Program.bms_rev_basic_info.BMS_Rev_Basic_Info_Clear();
        switch ((combobox_Login_Style.SelectedItem).ToString())
        {
          case "CAN":
            this.CAN_DisConnect();
            break;
          case "RS485":
            this.RS485_DisConnect();
            break;
          case "BMS内置4G":
            this.Fourth_Generation_DisConnect();
            break;
          case "TBOX":
            this.Tbox_DisConnect();
            break;
        }

      }
    }


    /// <summary>
    /// CAN通讯设置
    /// </summary>
    #region
    unsafe private void CAN_Connect()
    {
      try
      {
        deviceNum = 0;
        // The selected list index is used directly as the device type. For example, the default
        // index 3 opens type 3.
        DeviceType = (uint)combobox_Login_Equipment.SelectedIndex;

        // An existing device object is reused. If it is already open, none of the steps below run,
        // and isOpen and the button stay as they are.
        if (Program.UsbCanDev == null)
        {
          Program.UsbCanDev = new UsbCan(DeviceType, 0, CanInd);
        }
        if (Program.UsbCanDev.IsOpened == false)
        {

          try
          {
            Program.UsbCanDev.Open();
          }
          catch (Exception ex)
          {
            // A failed open drops the object and returns without a message, so the next click
            // builds a fresh UsbCan.
            Program.UsbCanDev = null;
            return;
          }


          // The rate goes over as its list text, such as "500K".
          Program.UsbCanDev.SetBaudRate((combobox_Login_BaudRate.SelectedItem).ToString());
          // Type 21 (index 21 of the device list) also needs a timing word from GCanBrTab at the
          // same index as the rate list. Its address is handed to SetReference. If that throws,
          // the device is closed and dropped.
          if (DeviceType == 21)
          {

            uint baudRateTiming = USB_CAN.GCanBrTab[combobox_Login_BaudRate.SelectedIndex];
            try
            {
              Program.UsbCanDev.SetReference(0, (byte*)(&baudRateTiming));
            }
            catch
            {
              Program.UsbCanDev.Close();
              Program.UsbCanDev = null;
              return;
            }
          }

          // CAN is started before the worker tasks, so they begin with a running channel.
          Program.UsbCanDev.StartCAN();
          // The frame lists of the firmware update go over the same device and channel.
          Program.syncUpdate = new ProcessCAN(DeviceType, 0, CanInd);

          Process_CAN_Task.Start();
          Process_Data_Task.Start();

          this.isOpen = true;
          this.uibutton_Connect.Text = Language.SelectLanguage("C_断开");
          this.uibutton_Connect.FillColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.FillHoverColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.FillPressColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.RectColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.RectHoverColor = System.Drawing.Color.FromArgb(255, 0, 0);
          // Upper_Connect_Style codes used in this page: 1 CAN, 2 RS485, 3 TBOX or 4G, 0
          // disconnected.
          Program.global_data.Upper_Connect_Style = 1;
          Program.global_data.Upper_Connect_Status = true;
          IsCanUsed(false);
        }
      }
      catch (Exception ex)
      {
        LogHelper.Error("打开CAN",ex);
        Console.WriteLine(ex);
        // A step after the open failed: the device is released, so the next connect opens it
        // again.
        Process_CAN_Task.Stop();
        Process_Data_Task.Stop();
        Program.UsbCanDev?.Close();
        Program.UsbCanDev = null;
        Program.syncUpdate = null;
      }
    }

    /// <summary>
    /// If isOpen is true but no device object exists, nothing happens, and isOpen stays true.
    /// </summary>
    private void CAN_DisConnect()
    {
      try
      {
        if (isOpen == false)
        {
          ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowWarningDialog(Language.SelectLanguage("C_操作异常提示"), Language.SelectLanguage("C_CAN设备未正常连接，请勿重复断开"), Sunny.UI.UIStyle.Orange, false);
        }
        else
        {
          if (Program.UsbCanDev != null)
          {
            // The tasks are stopped before the device is closed, so no task reads from a closed
            // handle.
            Process_CAN_Task.Stop();
            Process_Data_Task.Stop();

            Program.UsbCanDev.Close();
            Program.UsbCanDev = null;
            Program.syncUpdate = null;

            this.isOpen = false;
            this.uibutton_Connect.Text = "连接";
            this.uibutton_Connect.FillColor = System.Drawing.Color.FromArgb(80, 160, 255);
            this.uibutton_Connect.FillHoverColor = System.Drawing.Color.FromArgb(115, 179, 255);
            this.uibutton_Connect.FillPressColor = System.Drawing.Color.FromArgb(64, 128, 204);
            this.uibutton_Connect.RectColor = System.Drawing.Color.FromArgb(80, 160, 255);
            this.uibutton_Connect.RectHoverColor = System.Drawing.Color.FromArgb(80, 160, 255);
            Program.global_data.Upper_Connect_Style = 0;
            Program.global_data.Upper_Connect_Status = false;

            IsCanUsed(true);
          }
        }
      }
      catch (Exception ex)
      {
        LogHelper.Error("关闭CAN",ex);
      }
    }

    #endregion

    /// <summary>
    /// 485通讯设置
    /// </summary>
    #region
    private void SerialPortDataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
    {
    }
    /// <summary>
    /// Reads all bytes waiting in the port and passes them to circularBuffer. When _485isAnaly is
    /// false it reads nothing, so the bytes stay in the port for whichever code is reading it
    /// directly. The event arguments are never used, which lets the Mono reader thread pass null.
    /// </summary>
    public void Uart1_DataReceived(object sender, SerialDataReceivedEventArgs e)
    {
      if (Program.RS485_comm?.IsOpen == true)
      {
        if (Program.global_data._485isAnaly)
        {
          int length, i;
          byte[] ReceiveBuffer;
          // BytesToRead is taken once and exactly that many bytes are read. Bytes that arrive
          // after this point are left for the next call.
          length = (int)Program.RS485_comm?.BytesToRead;
          ReceiveBuffer = new byte[length];
          Program.RS485_comm?.Read(ReceiveBuffer, 0, length);

          circularBuffer?.Write(ReceiveBuffer);
        }
      }
    }

    private void RS485_Connect()
    {
      if (isOpen == false)
      {
        // With nothing selected, the click does nothing. If the selected text matches none of the
        // ports in GetPortNames, the loop finds nothing and nothing happens.
        if (combobox_Login_Equipment.SelectedItem == null)
        {
          return;
        }
        for (int i = 0; i < GetPortNames.Length; i++)
        {
          if (GetPortNames[i] == (combobox_Login_Equipment.SelectedItem).ToString())
          {
            Program.RS485_comm.PortName = GetPortNames[i];
            Program.RS485_comm.BaudRate = int.Parse((combobox_Login_BaudRate.SelectedItem).ToString());
            // SerialPort.ReadBufferSize cannot be set while the port is open, so the buffer size
            // and timeout are set before Open. ReadTimeout is in milliseconds, so 1000 means one
            // second.
            Program.RS485_comm.ReadBufferSize = 4096;
            Program.RS485_comm.ReadTimeout = 1000;
            // A CheckOutFunc value other than 0, 1 or 2 leaves the port's parity as it was.
            switch (Program.global_data.CheckOutFunc)
            {
              case 0:
                Program.RS485_comm.Parity = System.IO.Ports.Parity.None;
                break;
              case 1:
                Program.RS485_comm.Parity = System.IO.Ports.Parity.Even;
                break;
              case 2:
                Program.RS485_comm.Parity = System.IO.Ports.Parity.Odd;
                break;
              default:
                break;
            }
            try
            {
              Program.RS485_comm.Open();
              // The buffer is created after a successful open and before the handler is attached,
              // so received data always finds a fresh buffer.
              circularBuffer = new BMS_NOVA_LCD.CircularBuffer();
              Program.RS485_comm.DataReceived += Uart1_DataReceived;
              // Mono raises no DataReceived on Linux: there a background reader hands what arrives
              // to the same handler while the port is open. While _485isAnaly is false (a one-shot
              // job of the RS485 worker reads the port itself) it leaves the bytes in the port.
              if (Type.GetType("Mono.Runtime") != null)
              {
                new Thread(() =>
                {
                  while (Program.RS485_comm.IsOpen)
                  {
                    try
                    {
                      if (Program.global_data._485isAnaly && Program.RS485_comm.BytesToRead > 0)
                        Uart1_DataReceived(Program.RS485_comm, null);
                      else
                        Thread.Sleep(10);
                    }
                    catch { }
                  }
                }) { IsBackground = true }.Start();
              }
              // The worker serves the one-shot items (alarm parameters, history, firmware, clock).
              Program.process_rs485_data.Process_RS485_Data_Start_Thread();
            }
            catch
            {
              // Any exception from open, thread setup or worker start shows an error and returns.
              // isOpen stays false and the button keeps its connect look.
              ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowErrorDialog(Language.SelectLanguage("C_失败提示"), Language.SelectLanguage("C_串口打开失败，请重新操作"), Sunny.UI.UIStyle.Red, false);

              return;
            }
            Program.global_data._485isSend = true;
            this.uibutton_Connect.Text = Language.SelectLanguage("C_断开");
            this.uibutton_Connect.FillColor = System.Drawing.Color.FromArgb(255, 0, 0);
            this.uibutton_Connect.FillHoverColor = System.Drawing.Color.FromArgb(255, 0, 0);
            this.uibutton_Connect.FillPressColor = System.Drawing.Color.FromArgb(255, 0, 0);
            this.uibutton_Connect.RectColor = System.Drawing.Color.FromArgb(255, 0, 0);
            this.uibutton_Connect.RectHoverColor = System.Drawing.Color.FromArgb(255, 0, 0);
            this.isOpen = true;
            Program.global_data.Upper_Connect_Status = true;
            Program.global_data.Upper_Connect_Style = 2;
            IsCanUsed(false);
          }
        }

      }
      else
      {
        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowWarningDialog(Language.SelectLanguage("C_操作异常提示"), Language.SelectLanguage("C_485设备已正常连接，请勿重复连接"), Sunny.UI.UIStyle.Orange, false);
      }
    }
    private void RS485_DisConnect()
    {
      if (isOpen == false)
      {
        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowWarningDialog(Language.SelectLanguage("C_操作异常提示"), Language.SelectLanguage("C_RS485设备未正常连接，请勿重复断开"), Sunny.UI.UIStyle.Orange, false);
      }
      else
      {
        // Sending is turned off first, then the UI thread waits 500 ms before closing the port.
        // The page is unresponsive during that wait.
        Program.global_data._485isSend = false;
        Thread.Sleep(500);
        if (Program.RS485_comm.IsOpen == true)
        {
          Program.RS485_comm.Close();
        }
        this.uibutton_Connect.Text = Language.SelectLanguage("C_连接");
        this.uibutton_Connect.FillColor = System.Drawing.Color.FromArgb(80, 160, 255);
        this.uibutton_Connect.FillHoverColor = System.Drawing.Color.FromArgb(115, 179, 255);
        this.uibutton_Connect.FillPressColor = System.Drawing.Color.FromArgb(64, 128, 204);
        this.uibutton_Connect.RectColor = System.Drawing.Color.FromArgb(80, 160, 255);
        this.uibutton_Connect.RectHoverColor = System.Drawing.Color.FromArgb(80, 160, 255);
        this.isOpen = false;
        Program.global_data.Upper_Connect_Status = false;
        Program.global_data.Upper_Connect_Style = 0;
        IsCanUsed(true);
      }
    }
    #endregion
    /// <summary>
    /// Tbox选择
    /// </summary>
    #region
    private void Tbox_Connect()
    {
      try
      {
        if (isOpen == false)
        {
          // A TBOX SN must be exactly 12 characters, the same as uitextbox_Tbox.MaxLength.
          // Anything shorter gets an error before any setting is changed.
          if (!(uitextbox_Tbox.Text.Length == 12))
          {
            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowErrorDialog("请输入TboxSN", false);
            return;
          }
          if ((combobox_TBOX.SelectedItem).ToString() == "485")
          {
            // The SeriaNet header carries the device type (1：TBOX) and the baud rate, high byte first.
            uint baudRate = uint.Parse(combobox_BaudRate.SelectedItem.ToString());
            Program.MQTT_TO_485.ConnectType = 1;
            // For example, 9600 is 0x00002580, which gives the bytes 0x00, 0x00, 0x25, 0x80.
            Program.MQTT_TO_485.BaudRate[0] = (byte)(baudRate >> 24);
            Program.MQTT_TO_485.BaudRate[1] = (byte)(baudRate >> 16);
            Program.MQTT_TO_485.BaudRate[2] = (byte)(baudRate >> 8);
            Program.MQTT_TO_485.BaudRate[3] = (byte)baudRate;
            // A new MQTT client is made for this SN on every connect. The send timer starts only
            // after the client has been stored.
            Program.process_4g_data_SeriaNet.nova_mqtt = new ConnectStyle_4G.NOVA_Mqtt_SN_SeriaNet(this.uitextbox_Tbox.Text);
            Program.process_4g_data_SeriaNet.Open_4G_Send_Timer();
          }
          else if((combobox_TBOX.SelectedItem).ToString() == "CAN")
          {
          }

          Program.MQTT_TO_485.isSeriaNet = true;//解析485数据
          this.uibutton_Connect.Text = Language.SelectLanguage("C_断开");
          this.uibutton_Connect.FillColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.FillHoverColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.FillPressColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.RectColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.RectHoverColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.isOpen = true;
          Program.global_data.Upper_Connect_Status = true;
          // TBOX uses the same style code 3 as the 4G link. Unlike the other paths, it does not
          // call IsCanUsed(false).
          Program.global_data.Upper_Connect_Style = 3;
        }
      }
      catch
      {

      }
    }
    private void uiTableLayoutPanel1_Paint(object sender, PaintEventArgs e)
    {

    }

    private void uiCheckBox1_CheckedChanged(object sender, EventArgs e)
    {

    }
    private void Tbox_DisConnect()
    {
      try
      {
        if (isOpen == true)
        {
          // The TBOX type is read again here, so the 485 teardown runs only if "485" is still
          // selected.
          if ((combobox_TBOX.SelectedItem).ToString() == "485")
          {
            Program.process_4g_data_SeriaNet.nova_mqtt.NOVA_Mqtt_Disconnected();
            Program.process_4g_data_SeriaNet.Close_4G_Send_Timer();
            Program.MQTT_TO_485.isSeriaNet = false;

          }
          else if ((combobox_TBOX.SelectedItem).ToString() == "CAN")
          {
          }

          this.uibutton_Connect.Text = Language.SelectLanguage("C_连接");
          this.uibutton_Connect.FillColor = System.Drawing.Color.FromArgb(80, 160, 255);
          this.uibutton_Connect.FillHoverColor = System.Drawing.Color.FromArgb(115, 179, 255);
          this.uibutton_Connect.FillPressColor = System.Drawing.Color.FromArgb(64, 128, 204);
          this.uibutton_Connect.RectColor = System.Drawing.Color.FromArgb(80, 160, 255);
          this.uibutton_Connect.RectHoverColor = System.Drawing.Color.FromArgb(80, 160, 255);
          this.isOpen = false;
          Program.global_data.Upper_Connect_Status = false;
          Program.global_data.Upper_Connect_Style = 0;
        }
      }
      catch
      {

      }
    }
  #endregion
  /// <summary>
  /// 4G选择
  /// </summary>
  #region
  private void Fourth_Generation_Connect()
    {
      try
      {
        if (isOpen == false)
        {
          // The text length alone picks the protocol: 12 characters take the SN client, 15 take
          // the IMEI client, and any other length is refused before any state changes.
          switch (uitextbox_4G_SN.Text.Length)
          {
            case 12:
              Program.process_4g_data_Sn.nova_mqtt = new ConnectStyle_4G.NOVA_Mqtt_SN(uitextbox_4G_SN.Text);
              Program.process_4g_data_Sn.Open_4G_Send_Timer();
              break;
            //imei
            case 15:
              // For an IMEI, the modal SelectProject dialog runs before the MQTT client is
              // created, and the code waits until it closes.
              SelectProject selectProject = new SelectProject();
              selectProject.ShowDialog();
              Program.process_4g_data.nova_mqtt = new ConnectStyle_4G.NOVA_Mqtt(uitextbox_4G_SN.Text);
              Program.process_4g_data.Open_4G_Send_Timer();
              ConnectStyle_4G.NOVA_Mqtt.MqttUserConnectFlag = true;
              break;

            default:
              ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowErrorDialog(Language.SelectLanguage("C_失败提示"), Language.SelectLanguage("C_4G_SN或IMEI码输入错误,请检查后重新输入"), Sunny.UI.UIStyle.Red, false);
              return;
          }
          this.uibutton_Connect.Text = Language.SelectLanguage("C_断开");
          this.uibutton_Connect.FillColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.FillHoverColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.FillPressColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.RectColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.uibutton_Connect.RectHoverColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.isOpen = true;
          Program.global_data.Upper_Connect_Status = true;
          Program.global_data.Upper_Connect_Style = 3;
          IsCanUsed(false);
        }
        else
        {
          ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowWarningDialog(Language.SelectLanguage("C_操作异常提示"), Language.SelectLanguage("C_4G无线通信已正常连接，请勿重复连接"), Sunny.UI.UIStyle.Orange, false);
        }
      }
      catch
      {

      }
    }
    private void Fourth_Generation_DisConnect()
    {
      try
      {
        if (isOpen == false)
        {
          ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowWarningDialog(Language.SelectLanguage("C_操作异常提示"), Language.SelectLanguage("C_4G无线通信未正常连接，请勿重复断开"), Sunny.UI.UIStyle.Orange, false);
        }
        else
        {
          // The length is checked again here to pick which client to disconnect. The text box was
          // locked at connect, so it matches the client that was opened.
          switch (uitextbox_4G_SN.Text.Length)
          {
            case 12:
              Program.process_4g_data_Sn.nova_mqtt.NOVA_Mqtt_Disconnected();
              Program.process_4g_data_Sn.Close_4G_Send_Timer();
              break;
            //imei
            case 15:
              Program.process_4g_data.nova_mqtt.NOVA_Mqtt_Disconnected();
              Program.process_4g_data.Close_4G_Send_Timer();
              // This clears the flag that the IMEI connect set, so both paths leave the flag as
              // they found it.
              ConnectStyle_4G.NOVA_Mqtt.MqttUserConnectFlag = false;
              break;

            default:
              ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowErrorDialog(Language.SelectLanguage("C_失败提示"), Language.SelectLanguage("C_4G_SN或IMEI码输入错误,请检查后重新输入"), Sunny.UI.UIStyle.Red, false);
              return;
          }
          this.uibutton_Connect.Text = Language.SelectLanguage("C_连接");
          this.uibutton_Connect.FillColor = System.Drawing.Color.FromArgb(80, 160, 255);
          this.uibutton_Connect.FillHoverColor = System.Drawing.Color.FromArgb(115, 179, 255);
          this.uibutton_Connect.FillPressColor = System.Drawing.Color.FromArgb(64, 128, 204);
          this.uibutton_Connect.RectColor = System.Drawing.Color.FromArgb(80, 160, 255);
          this.uibutton_Connect.RectHoverColor = System.Drawing.Color.FromArgb(80, 160, 255);
          this.isOpen = false;
          Program.global_data.Upper_Connect_Status = false;
          Program.global_data.Upper_Connect_Style = 0;
          IsCanUsed(true);
        }
      }
      catch
      {

      }
    }
    #endregion
    /// <summary>
    /// Disposes the designer component container, if one exists, before the base page cleans up its
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Creates panel1 to fill the page, with a one-cell white table inside it, and wires
    /// Connect_Load to the page's Load event. The runtime tables are added to panel1 later, in
    /// LayoutPanel_One.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.uiTableLayoutPanel1 = new Sunny.UI.UITableLayoutPanel();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.uiTableLayoutPanel1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Margin = new System.Windows.Forms.Padding(0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(1397, 920);
      this.panel1.TabIndex = 0;
      // 
      // uiTableLayoutPanel1
      // 
      this.uiTableLayoutPanel1.BackColor = System.Drawing.Color.White;
      this.uiTableLayoutPanel1.ColumnCount = 1;
      this.uiTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.uiTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uiTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.uiTableLayoutPanel1.Name = "uiTableLayoutPanel1";
      this.uiTableLayoutPanel1.RowCount = 1;
      this.uiTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.uiTableLayoutPanel1.Size = new System.Drawing.Size(1397, 920);
      this.uiTableLayoutPanel1.Style = Sunny.UI.UIStyle.Custom;
      this.uiTableLayoutPanel1.TabIndex = 0;
      this.uiTableLayoutPanel1.TagString = null;
      this.uiTableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.uiTableLayoutPanel1_Paint);
      // 
      // Connect
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
      this.ClientSize = new System.Drawing.Size(1397, 920);
      this.Controls.Add(this.panel1);
      this.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.Name = "Connect";
      this.RectColor = System.Drawing.Color.White;
      this.Style = Sunny.UI.UIStyle.Custom;
      this.Text = "Connect";
      this.TitleFillColor = System.Drawing.Color.White;
      this.TitleForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
      this.Load += new System.EventHandler(this.Connect_Load);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Created once when the type is first used and shared by every instance of the page.
    /// </summary>
    public static ConnectStyle_CAN.Process_CAN_Data process_can_data = new ConnectStyle_CAN.Process_CAN_Data();
  }
}
