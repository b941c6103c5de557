/*
 * Builds a factory-parameter page with two columns of parameter rows. The left column is built
 * from Factory_ParameterDic and the right from Factory_ParameterBaseDic, and buttons above them
 * handle bulk reading, parameter-version read/write and factory reset. Each row is created on a
 * pool thread, given a set handler and a read handler, stored by id in Factory_ParameterControls
 * or Factory_ParameterBaseControls, and handed to BatchAddUserControls to be placed on its panel.
 * When a handler fires, Program.global_data.Upper_Connect_Style picks the link: 1 sends CAN frames
 * through Process_Data_Task.CanSendData, 2 writes 13-byte frames to Program.RS485_comm or calls
 * Process_RS485_Data, and 3 sends those frames as hex text through NOVA_Mqtt. Values are staged in
 * Program.rs485_set_value before the frame builders are called. Apart from the CAN PACK SN check,
 * nothing here reads a reply.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using BradaVex.Class;
using BradaVex.ConnectStyle_CAN;
using BradaVex.ConnectStyle_RS485;
using BradaVex.ConnectStyle_4G;
using Sunny.UI;


namespace BradaVex.Forms
{
    public partial class Factory_Parameter : UIPage
    {



        public string BMS_SN = null;

        public static int Timer_1000_Update_Factory_Param_Enter_Times;

        /// <summary>
        /// Points to the most recently constructed page. The constructor assigns it before
        /// InitializeComponent, so it is already set while the child controls are being built.
        /// </summary>
        public static Factory_Parameter factory_Parameter;

        private UIComboBox comboBox_Battery_Type = new UIComboBox();

        private readonly string[] Battery_Type_Item = new string[]{ "                                   铅酸电池", "                                   镍氢电池",
            "                                  磷酸铁锂电池", "                                   锰酸锂电池",
        "                                   钴酸锂电池", "                                   三元电池",
            "                                   聚合物电池", "                                   钛酸锂电池" };

        /// <summary>
        /// Right-hand column, one row per entry, keyed by parameter id. The id does not go into a
        /// generic frame. Instead it selects a case in the per-id switches of
        /// initDicControlBaseInfo, so each key needs matching cases there to do anything. Key 135
        /// here is PACK SN and is separate from key 135 in Factory_ParameterDic, because each
        /// dictionary has its own handlers and its own controls dictionary.
        /// </summary>
        public Dictionary<byte, ParObject> Factory_ParameterBaseDic = new Dictionary<byte, ParObject>()
        {
            {86, new ParObject() { Id = 86, MaxValue = 0, MinValue = 0 , Offset =0, Name ="BMS SN" , EnglishName="BMS SN" , Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0 }},
            { 135, new ParObject() { Id = 135, MaxValue = 0, MinValue = 0 ,Offset =0 ,Name ="PACK SN" , EnglishName="PACK SN", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0}},
            { 100, new ParObject() { Id=100, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="硬件版本号" , EnglishName="Hardware Version Number" , Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0 , ReadOnly = false}},
            { 101, new ParObject() { Id=101, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="Boot版本号" , EnglishName="Boot Version" , Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0 , ReadOnly = true}},
            { 98, new ParObject() { Id = 98, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="PCB批次" , EnglishName="PCB Batch" , Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0 }},
            { 2, new ParObject() { Id=2, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="SOC" , EnglishName="SOC", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0 }},
           { 113, new ParObject() { Id = 113, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="循环次数" , EnglishName="Cycle Count" , Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0 }},
           { 119, new ParObject() { Id = 119, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="MAC地址" , EnglishName="MAC Address" , Value =0, Units ="", IsShowCombox = false,Type=0 }},
           { 110, new ParObject() { Id=110, MaxValue = 0, MinValue = 0, Offset =0, Name ="工厂模式" , EnglishName="Factory Mode" , Value =0, Units ="", IsShowCombox = true, ComboxItemList = new List<string>(){ "工厂模式", "非工厂模式" },Type=0 }},
           { 79, new ParObject() { Id=79, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="RTC" , EnglishName="RTC", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0} },
        };

        /// <summary>
        /// Left-hand column, one row per entry (33 entries). Every entry goes through the same
        /// generic write: a 32-bit value plus the id. Type is not passed to the row by InitPar.
        /// Rows with IsShowCombox show ComboxItemList instead of a text box, and IsValue2Index
        /// decides whether the item text or its index is sent.
        /// </summary>
        public Dictionary<byte, ParObject> Factory_ParameterDic = new Dictionary<byte, ParObject>()
        {
            {118 , new ParObject() { Id=118, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="短路保护恢复时间" , EnglishName="Short-Circuit Protection Recovery Time" , Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type=2 , ReadOnly = false, UseUnit = false}},
            { 120, new ParObject() { Id=120, MaxValue = 0, MinValue = 0 , Offset =0, Name ="电池节数据" ,EnglishName="Battery Cell Data", Value =0, Units ="S", IsShowCombox = false, ComboxItemList = new List<string>(),Type=0 , ReadOnly = true, UseUnit = false}},
            { 121, new ParObject() { Id=121, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="温度个数" , EnglishName="Temperature Sensor Count", Value =0, Units ="Pcs", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 122, new ParObject() { Id=122, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="硬件版本" , EnglishName="Hardware Version", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 123, new ParObject() { Id=123, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="检流电阻值" , EnglishName="Current Sense Resistance", Value =0, Units ="0.01mR", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 124, new ParObject() { Id=124, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="保护板设计容量" , EnglishName="BMS Design Capacity", Value =0, Units ="0.01AH", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = true}},
            { 125, new ParObject() { Id=125, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="放电电流K值" , EnglishName="Discharge Current K Value", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 126, new ParObject() { Id=126, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="充电电流K值" , EnglishName="Charge Current K Value", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 127, new ParObject() { Id=127, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="放电电流标定值" , EnglishName="Discharge Current Calibration Value", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 128, new ParObject() { Id=128, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="充电电流标定值" , EnglishName="Charge Current Calibration Value", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 129, new ParObject() { Id=129, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="电池类型" , EnglishName="Battery Type", Value =0, Units ="", IsShowCombox = true, ComboxItemList = new List<string>(){ "Lead-Acid", "Ni-MH", "LFP (One-Click)", "LMO", "LCO", "NCM (One-Click)", "Polymer", "LTO" , "Sodium-Ion" },Type = 1 , UseUnit = false}},
            { 130, new ParObject() { Id=130, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="单体关机电压" , EnglishName="Cell Shutdown Voltage", Value =0, Units ="mV", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 131, new ParObject() { Id=131, MaxValue = 0, MinValue = 0 , Offset =0, Name ="均衡开启单体电压" ,EnglishName="Balance Start Cell Voltage", Value =0, Units ="mV", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 132, new ParObject() { Id=132, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="均衡开启最大压差" , EnglishName="Max Voltage Difference for Balance", Value =0, Units ="mV", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 133, new ParObject() { Id=133, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="短路保护电流阈值" , EnglishName="Short-Circuit Current Threshold", Value =0, Units ="mV", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 134, new ParObject() { Id=134, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="短路保护延时" , EnglishName="Short-Circuit Protection Delay", Value =0, Units ="mS", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 135, new ParObject() { Id=135, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="短路保护回复延时" ,EnglishName="Short-Circuit Protection Recovery Delay", Value =0, Units ="mS", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 2 , UseUnit = false}},
            { 136, new ParObject() { Id=136, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="短路保护触发次数" , EnglishName="Short-Circuit Protection Trigger Count", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 137, new ParObject() { Id=137, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="串口1波特率" , EnglishName="UART1 Baud Rate", Value =0, Units ="", IsShowCombox = true, IsValue2Index=true, ComboxItemList = new List<string>(){ "2400", "4800", "9600", "19200", "38400", "57600", "115200","128000" },Type = 1 , UseUnit = false}},
            { 138, new ParObject() { Id=138, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="串口2波特率" , EnglishName="UART2 Baud Rate", Value =0, Units ="" , IsValue2Index = true, IsShowCombox = true, ComboxItemList = new List<string>(){ "2400", "4800", "9600", "19200", "38400", "57600", "115200", "128000" },Type = 1 , UseUnit = false}},
            { 139, new ParObject() { Id=139, MaxValue = 0, MinValue = 0 , Offset =0, Name ="串口3波特率" ,EnglishName="UART3 Baud Rate", Value =0, Units ="", IsValue2Index = true, IsShowCombox = true, ComboxItemList = new List<string>(){ "2400", "4800", "9600", "19200", "38400", "57600", "115200","128000" },Type = 1 , UseUnit = false}},
            { 140, new ParObject() { Id=140, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="CAN波特率" , EnglishName="CAN Baud Rate", Value =0, Units ="", IsValue2Index = true, IsShowCombox = true, ComboxItemList = new List<string>(){ "250", "500", "1000" },Type = 1 , UseUnit = false}},
            { 141, new ParObject() { Id=141, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="通讯唤醒功能是否启用" , EnglishName="Communication Wakeup Enable", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 142, new ParObject() { Id=142, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="负载是否休眠" , EnglishName="Load Sleep Status", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 143, new ParObject() { Id=143, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="预充时间" , EnglishName="Pre-Charge Time", Value =0, Units ="ms", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 144, new ParObject() { Id=144, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="预充次数" , EnglishName="Pre-Charge Count", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 145, new ParObject() { Id=145, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="静置电流" , EnglishName="Idle Current", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 146, new ParObject() { Id=146, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="静置时间" , EnglishName="Idle Time", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 2 , UseUnit = false}},
            { 147, new ParObject() { Id=147, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="开关方式" , EnglishName="Switch Mode", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(),Type = 1 , UseUnit = false}},
            { 150, new ParObject() { Id=150, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="电柜协议" , EnglishName="Battery Cabinet Protocol", Value =0, Units ="",IsShowCombox =true , ComboxItemList = new List<string>(){ "No Protocol", "Yunku Tietower V1.1", "Tietower V2.0","Tietower V3.0 / Zhixun V3.0","Beisier-Tietower V1.1", "Mingtang-Tietower V1.5", "Xiaoan Tietower V1.1","Reserved 7","Reserved 8","Reserved 9", "Reserved 10", "Reserved 11", "Reserved 12", "Reserved 13", "Reserved 14", "Reserved 15", "Naichi Tech Protocol V1.3", "Reserved 17", "Reserved 18", "Reserved 19", "Reserved 20", "Reserved 21", "Reserved 22", "Reserved 23", "Reserved 24", "Reserved 25", "Reserved 26", "Reserved 27", "Custom Protocol-CJ41-01" }, Type = 1 , UseUnit = false}},
            {183 , new ParObject() { Id=183, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="BMS使用类型" , EnglishName="BMS Usage Type", Value =0, Units ="", IsShowCombox = true, ComboxItemList = new List<string>(){"","Single Pack", "Dual Pack"}, Type=1 , UseUnit = false}},
            { 185, new ParObject() { Id=185, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="休眠进入阈值(电流AD)" , EnglishName="Sleep Enter Threshold (Current AD)", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(), Type=1 , UseUnit = false}},
            { 186, new ParObject() { Id=186, MaxValue = 0, MinValue = 0 ,Offset =0, Name ="休眠退出阈值(电流AD)" , EnglishName="Sleep Exit Threshold (Current AD)", Value =0, Units ="", IsShowCombox = false, ComboxItemList = new List<string>(), Type=2 , UseUnit = false}}
        };

        /// <summary>
        /// Rows keyed by parameter id. They are filled from the pool thread in initDicControl and
        /// initDicControlBaseInfo, so an id is only present once its row has been built. Add throws
        /// on a repeated id, which would end the building task at that row.
        /// </summary>
        public Dictionary<byte, UserControlFactory_Parameter> Factory_ParameterControls = new Dictionary<byte, UserControlFactory_Parameter>();
        public Dictionary<byte, UserControlFactory_Parameter> Factory_ParameterBaseControls = new Dictionary<byte, UserControlFactory_Parameter>();

        /// <summary>
        /// Ten rates in ascending order. The row combos for ids 137 to 139 use their own eight-item
        /// lists (without 14400 and 56000) and send the item text, not a code from this list.
        /// </summary>
        public List<string> BaudRate = new List<string>() { "2400", "4800", "9600", "14400", "19200",
            "38400", "56000", "57600","115200","128000"  };
        /// <summary>
        /// Codes count from 1 over the same ten strings as BaudRate, so code n is BaudRate[n - 1].
        /// For example, code 3 is "9600" and code 10 is "128000".
        /// </summary>
        public Dictionary<int, string> dicBatteryModel = new Dictionary<int, string>() {
            { 1, "2400"}, { 2, "4800"}, { 3, "9600"}, { 4, "14400"}, { 5, "19200"},
            { 6, "38400"}, { 7, "56000"}, { 8, "57600"}, { 9, "115200"} , { 10, "128000"}
        };

        /// <summary>
        /// The order matters. InitializeComponent must run first because the two init methods read
        /// the flow panels' widths and handles. The localized captions come after the designer, so
        /// they replace the designer's Chinese defaults.
        /// </summary>
        public Factory_Parameter()
        {
            factory_Parameter = this;

            InitializeComponent();
            Language_Update();
            // Both init calls return once their pool task has started. The rows keep arriving on
            // the panels after the constructor has finished.
            initDicControl();
            initDicControlBaseInfo();

            Button_Factory_Param_Get.Text = Class.Language.SelectLanguage("Z_参数读取");
            uiLabel5.Text = BradaVex.Class.Language.SelectLanguage("Z_恢复出厂");
            BtnInitFactoryData.Text = BradaVex.Class.Language.SelectLanguage("Z_恢复出厂参数");
            uiLabel1.Text = BradaVex.Class.Language.SelectLanguage("Z_型号");
            uiLabel2.Text = BradaVex.Class.Language.SelectLanguage("Z_类型");
            uiLabel3.Text = BradaVex.Class.Language.SelectLanguage("Z_版本");
            uiLabel4.Text = BradaVex.Class.Language.SelectLanguage("Z_时间");
            // Items are replaced by index, which relies on the designer having put exactly three
            // items into each combo. The order of indices 0 to 2 is kept, and BtnInitFactoryData
            // and BtnSetParVersion send these indices.
            uiComboBox2.Items[0] = BradaVex.Class.Language.SelectLanguage("Z_恢复出厂所有参数");
            uiComboBox2.Items[1] = BradaVex.Class.Language.SelectLanguage("Z_恢复出厂系统参数");
            uiComboBox2.Items[2] = BradaVex.Class.Language.SelectLanguage("Z_恢复出厂保护参数");
            uiComboBox1.Items[0] = BradaVex.Class.Language.SelectLanguage("Z_用户自定义");
            uiComboBox1.Items[1] = BradaVex.Class.Language.SelectLanguage("Z_出厂参数");
            uiComboBox1.Items[2] = BradaVex.Class.Language.SelectLanguage("Z_客户定制");
            
            BtnGetParVersion.Text = BradaVex.Class.Language.SelectLanguage("D_读取");
            BtnSetParVersion.Text = BradaVex.Class.Language.SelectLanguage("D_设置");



            // If the lookup returns null, the title becomes an empty string instead of null.
            uiTitlePanel1.Text = BradaVex.Class.Language.SelectLanguage("Z_出厂参数设置") ?? ""; ;
        }

        public void SelectEnglish()
        {
            string Language = Class.Language.SelectLanguage("S_电池状态");
        }
        /// <summary>
        /// 将object对象转换为byte数组
        /// </summary>
        /// <param name="obj">被转换对象</param>
        /// <returns>转换后byte数组</returns>
        private byte[] ConvertToBytes(object obj)
        {
            // Serializes the object to JSON text with Newtonsoft.Json and encodes that text as
            // UTF-8. The bytes are the JSON text, not a binary layout of the object.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(obj);

            return Encoding.UTF8.GetBytes(json);
        }



        /// <summary>
        /// Builds one row from a ParObject. It picks the label text for the current language and
        /// passes the id, offset, units, combo settings, UseUnit and ReadOnly to the row's
        /// constructor. The handlers are attached later by the callers.
        /// </summary>
        public UserControlFactory_Parameter InitPar(ParObject parObject)
        {


            string str;
            // Language 1 uses EnglishName. Language 0 and any other value fall back to the Chinese
            // Name.
            switch(Program.global_data.Language)
            {
                case 0: str = parObject.Name; break;
                case 1: str = parObject.EnglishName; break;
                default: str = parObject.Name; break;
            }

            // The row's read and set buttons get their captions from the D_ language keys, the
            // same keys used for the version buttons.
            UserControlFactory_Parameter ucPar = new UserControlFactory_Parameter(parObject.Id, parObject.Offset, str, parObject.Units, 
                Class.Language.SelectLanguage("D_读取"), Class.Language.SelectLanguage("D_设置"), parObject.IsShowCombox, 
                parObject.IsValue2Index, parObject.ComboxItemList, parObject.UseUnit,parObject.ReadOnly);
            return ucPar;
        }


        /// <summary>
        /// Sets up the left panel as a single top-down column. It then builds one row per
        /// Factory_ParameterDic entry on a pool thread and queues the finished list for placement.
        /// Rows are not visible until BatchAddUserControls places them.
        /// </summary>
        public void initDicControl() { 

            //计算控件的宽度
            var FlowLPWidth = uiFlowLayoutPanel1.ClientSize.Width;

            // Integer division by three. For example, a 641-pixel client width gives rows 213
            // pixels wide. uiFlowLayoutPanel1_SizeChanged later resets placed rows to the width
            // minus 40.
            var ControlWidth = FlowLPWidth/3;

            uiFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;

            // TopDown with WrapContents off keeps every row in one column, one under the next,
            // whatever the panel height.
            uiFlowLayoutPanel1.FlowDirection = FlowDirection.TopDown;//垂直排列

            uiFlowLayoutPanel1.WrapContents = false;//禁止自动换行



            // The panel's handle is made here, on the page's thread, so BatchAddUserControls always
            // places the rows through Invoke to it. Otherwise a row placed while the page is being
            // shown gets its handle on the pool thread, and Invoke on that row never returns.
            IntPtr panelHandle = uiFlowLayoutPanel1.Handle;

            // The rows and their handlers are built here, off the page's thread. Only the final
            // placement goes through the panel, whose handle was created above.
            Task.Run(() =>
            {


            List<UserControlFactory_Parameter> userControlFactory_ParameterList = new List<UserControlFactory_Parameter>();

                //向dictionary中添加数据
                foreach (var item in Factory_ParameterDic)
            {
                var customControl = InitPar(item.Value);

                // Set handler: reads the row's current entry, turns it into one 32-bit value, and
                // sends it as a write for this row's id over the active link. An unparsable number
                // or an unselected combo returns before anything is sent.
                customControl.SetPar(new EventHandler((sender, e) =>
                {
                    returnPar value = customControl.GetValue();

                        // Starts at 0. Every path that reaches the switch below assigns it from
                        // the entry.
                        int write = 0;
                        if (!value.isShowCombox)
                        {
                            // An empty or non-numeric entry sends nothing.
                            if (!float.TryParse(value.Txt, out float number))
                            {
                                return;
                            }
                            // UseUnit rows scale the entered number by the device precision before
                            // sending. With precision p, "12.5" is sent as (int)(12.5 * p) plus
                            // Offset, and the cast drops any fraction toward zero. In this
                            // dictionary only id 124 has UseUnit set.
                            if (customControl.UseUnit == true)
                            {
                                write = (int)(number * Program.bms_rev_basic_info.precision);
                                write += customControl.Offset;
                            }
                            else
                            {
                                // Text is parsed as float and then truncated, so "3.9" is sent as
                                // 3.
                                write = (((int)(number)));
                                // Offset is added after truncation. Every entry in
                                // Factory_ParameterDic has Offset 0, so the value is currently
                                // sent as entered.
                                write += customControl.Offset;
                            }

                        }
                        else
                        {
                            // For IsValue2Index combos the displayed text is itself the number
                            // sent. For example, the baud rate item "9600" sends 9600, not its
                            // index 2. Other combos send the selected index, the battery type
                            // (129), whose codes count from 1, the index plus one. With no item
                            // selected nothing is sent.
                            if (value.CmbIndex < 0)
                            {
                                return;
                            }
                            if (value.IsValue2Index)
                            {
                                // The item text is parsed as a number, for example "500" on the
                                // CAN row sends 500. Every item in the IsValue2Index lists is
                                // numeric.
                                write = int.Parse(value.comboxList[value.CmbIndex]);
                            }
                            else
                            {
                                // For id 129, "Lead-Acid" at index 0 sends 1 and "Sodium-Ion" at
                                // index 8 sends 9, which matches the 1-based type codes in
                                // Data.ItemsName_CH. For id 183 the empty first item is index 0,
                                // so "Single Pack" sends 1. For id 150 "No Protocol" sends 0.
                                write = value.CmbIndex + (customControl.Id == 129 ? 1 : 0);
                            }
                        }

                    // Style 1 is CAN, 2 is RS485 and 3 is 4G. Any other value sends nothing.
                    switch (Program.global_data.Upper_Connect_Style)
                    {
                        case 1:
                                // CAN write on ID 1888. The payload is 0x56, the id, a length of
                                // 4, then the value low byte first. For example, writing 3000
                                // (0x0BB8) to id 130 sends 56 82 04 B8 0B 00 00. A negative value
                                // goes out as its two's-complement bytes.
                                Process_Data_Task.CanSendData(1888u, new byte[] { 0x56, customControl.Id, 4, (byte)(write&0xff), (byte)((write >> 8) & 0xff), (byte)((write >> 16) & 0xff), (byte)((write >> 24) & 0xff) });
                            break;
                        case 2:
                            {
                                // RS485 write frame: header CC DD, length 0x0D, command 0x54, the
                                // id, four value bytes low first, a zero, the checksum in byte 10,
                                // and CR LF at the end.
                                byte[] WritePar = new byte[13];
                                                WritePar[0] = 0xcc;
                                                WritePar[1] = 0xdd;
                                                WritePar[2] = 0x0d;
                                                WritePar[3] = 0x54;
                                WritePar[4] = customControl.Id;
                                WritePar[5] = (byte)(write & 0xff);
                                WritePar[6] = (byte)((write >> 8) & 0xff);
                                WritePar[7] = (byte)((write >> 16) & 0xff);
                                WritePar[8] = (byte)((write >> 24) & 0xff);
                                WritePar[9] = 0;
                                WritePar[10] = 0;

                                // Byte 10 becomes the sum of bytes 0 to 9, wrapping at 256. For id
                                // 130 with value 3000: 204+221+13+84+130+184+11 = 847, which wraps
                                // to 79 (0x4F).
                                for (int indexBuf = 0; indexBuf < 10; indexBuf++)
                                                {
                                                    WritePar[10] += WritePar[indexBuf];
                                                }

                                                WritePar[11] = 0x0d;
                                                WritePar[12] = 0x0a;

                                Program.RS485_comm.Write(WritePar, 0, 13);
                                break;
                            }
                        case 3:
                            {
                                byte[] WritePar = new byte[13];
                                WritePar[0] = 0xcc;
                                WritePar[1] = 0xdd;
                                WritePar[2] = 0x0d;
                                WritePar[3] = 0x54;
                                WritePar[4] = customControl.Id;
                                WritePar[5] = (byte)(write & 0xff);
                                WritePar[6] = (byte)((write >> 8) & 0xff);
                                WritePar[7] = (byte)((write >> 16) & 0xff);
                                WritePar[8] = (byte)((write >> 24) & 0xff);
                                WritePar[9] = 0;
                                WritePar[10] = 0;

                                for (int indexBuf = 0; indexBuf < 10; indexBuf++)
                                {
                                    WritePar[10] += WritePar[indexBuf];
                                }

                                WritePar[11] = 0x0d;
                                WritePar[12] = 0x0a;

                                // Over 4G the same 13 bytes are sent as uppercase hex text with no
                                // separators, starting "CCDD0D54".
                                ConnectStyle_4G.NOVA_Mqtt.SendMqttData(BitConverter.ToString(WritePar).Replace("-", ""));
                                break;                                    
                            }
                        }
                }));


                // Read handler: asks the device for this row's current value. The reply is not
                // handled here, and nothing in the handler waits for it.
                customControl.GetPar(new EventHandler((sender, e) =>
                {
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1:
                                switch (customControl.Id)
                                {
                                    // On CAN and RS485, id 120 opens CellOverCellSet as a modal
                                    // dialog instead of sending a read request.
                                    case 120:
                                        {
                                            new CellOverCellSet().ShowDialog();
                                            break;
                                        }

                                    default:
                                        // CAN read on ID 1889 with 0x4E, 0x56 and the id, the rest
                                        // zeros. For id 130 that is 4E 56 82 00 00 00 00.
                                        Process_Data_Task.CanSendData(1889u, new byte[] { 0x4e, 0x56, customControl.Id, 0, 0, 0, 0 });
                                        break;
                                }

                                break;
                            case 2:
                                switch (customControl.Id)
                                {
                                    case 120:
                                        {
                                            new CellOverCellSet().ShowDialog();
                                            break;
                                        }

                                    default:
                                        byte[] GetPar = new byte[13];
                                        GetPar[0] = 0xcc;
                                        GetPar[1] = 0xdd;
                                        GetPar[2] = 0x0d;
                                        // 0x53 is the read command, where the write frame uses
                                        // 0x54. The value bytes stay zero.
                                        GetPar[3] = 0x53;
                                        GetPar[4] = customControl.Id;
                                        GetPar[5] = 0;
                                        GetPar[6] = 0;
                                        GetPar[7] = 0;
                                        GetPar[8] = 0;
                                        GetPar[9] = 0;
                                        GetPar[10] = 0;

                                        // For id 130: 204+221+13+83+130 = 651, which wraps to 139
                                        // (0x8B) in byte 10.
                                        for (int i = 0; i < 10; i++)
                                        {
                                            GetPar[10] += GetPar[i];
                                        }

                                        GetPar[11] = 0x0d;
                                        GetPar[12] = 0x0a;

                                        Program.RS485_comm.Write(GetPar, 0, 13);
                                        break;
                                }

                                break;
                            // Over 4G id 120 has no dialog case, so it is requested like any other
                            // id.
                            case 3:
                                {
                                    byte[] GetPar = new byte[13];
                                    GetPar[0] = 0xcc;
                                    GetPar[1] = 0xdd;
                                    GetPar[2] = 0x0d;
                                    GetPar[3] = 0x53;
                                    GetPar[4] = customControl.Id;
                                    GetPar[5] = 0;
                                    GetPar[6] = 0;
                                    GetPar[7] = 0;
                                    GetPar[8] = 0;
                                    GetPar[9] = 0;
                                    GetPar[10] = 0;

                                    for (int i = 0; i < 10; i++)
                                    {
                                        GetPar[10] += GetPar[i];
                                    }

                                    GetPar[11] = 0x0d;
                                    GetPar[12] = 0x0a;
                                    ConnectStyle_4G.NOVA_Mqtt.SendMqttData(BitConverter.ToString(GetPar).Replace("-",""));
                                    break;
                                }
                        }
                }));

                // Every row starts one third of the panel width wide and 30 pixels high, until the
                // panel's SizeChanged handler resizes it.
                customControl.Width = ControlWidth;
                customControl.Height = 30;
                // The list only collects the rows. They reach the panel all together, through the
                // single BatchAddUserControls call after the loop.
                userControlFactory_ParameterList.Add(customControl);

                //为Factory_ParameterControls中对应的项添加新键值对
                Factory_ParameterControls.Add(item.Value.Id, customControl);
            }

                // Runs on the pool thread once every row has been built, and passes the panel, the
                // rows and 10.
                TaskUpdateControlStatus.BatchAddUserControls(uiFlowLayoutPanel1, userControlFactory_ParameterList, 10);
            });
        }


        // 初始化BaseInfo控件
        public void initDicControlBaseInfo()
        {

            //计算控件的宽度
            var FlowLPWidth = uiFlowLayoutPanel2.ClientSize.Width;

            // Same sizing as initDicControl, taken from the right panel. For example, a 642-pixel
            // client width gives 214.
            var ControlWidth = FlowLPWidth / 3;

            uiFlowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;

            uiFlowLayoutPanel2.FlowDirection = FlowDirection.TopDown;//垂直排列

            uiFlowLayoutPanel2.WrapContents = false;//禁止自动换行

            // As in initDicControl: the rows go to this panel through Invoke.
            IntPtr panelHandle = uiFlowLayoutPanel2.Handle;

            // Builds the right-hand rows off the page's thread, in the same way as initDicControl.
            Task.Run(() =>
            {

                List<UserControlFactory_Parameter> userControlFactory_ParameterList = new List<UserControlFactory_Parameter>();
                //向dictionary中添加数据
                foreach (var item in Factory_ParameterBaseDic)
            {
                var customControl = InitPar(item.Value);

                // Set handler for base parameters. It is async so the PACK SN case can wait
                // between CAN frames without blocking. Each id has its own case per link, and ids
                // with no case on a link send nothing.
                customControl.SetPar(new EventHandler(async (sender, e) =>
                {
                    returnPar value = customControl.GetValue();

                    // An empty text box is ignored for every base parameter but RTC, which sends
                    // the PC's clock and does not read the text at all.
                    if (string.IsNullOrEmpty(value.Txt) && value.Id != 79)
                    {
                        return;
                    }

                    // A number that does not parse sends nothing.
                    try
                    {
                        // Parsing happens inside each case, so a bad entry stops at its Parse
                        // call. Values stored in rs485_set_value before that point stay stored.
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1:
                                switch (value.Id)
                                {
                                    case 2:
                                            {
                                                // int.Parse accepts any 32-bit value. Only its low
                                                // byte reaches the frame, so 300 would go out as 44.
                                                Program.rs485_set_value.Set_SOC = int.Parse(value.Txt);

                                                // CAN set-SOC frame on ID 1873: 0x4E, 86, then the
                                                // SOC byte.
                                                Process_Data_Task.CanSendData(1873u, new byte[] { 0x4e, 86, (byte)Program.rs485_set_value.Set_SOC, 0, 0, 0, 0 });
                                                break;
                                            }

                                        case 79:
                                            {
                                                // The RTC case sends the PC's current local time,
                                                // not the row's text. The formatted string is split
                                                // on its colons into six numeric parts: year, month,
                                                // day, hour, minute, second.
                                                string dateString = DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss");
                                                string[] dateTimeParts = dateString.Split(new string[] { ":", ":", ":", ":", ":" },
                                                                       StringSplitOptions.RemoveEmptyEntries);
                                                // The year is sent as an offset from 2000 in one
                                                // byte. A time of 15:07:09 sends hour 15, minute 7
                                                // and second 9 in the last three bytes of the frame.
                                                int year = int.Parse(dateTimeParts[0]) - 2000;
                                                byte byte_year = (byte)year;
                                                byte byte_month = Convert.ToByte(dateTimeParts[1]);
                                                byte byte_day = Convert.ToByte(dateTimeParts[2]);
                                                byte byte_hour = Convert.ToByte(dateTimeParts[3]);
                                                byte byte_minute = Convert.ToByte(dateTimeParts[4]);
                                                byte byte_second = Convert.ToByte(dateTimeParts[5]);


                                                Process_Data_Task.CanSendData(1875u, new byte[] { 0x4e, byte_year, byte_month, byte_day, byte_hour, byte_minute, byte_second});

                                                break;
                                            }

                                        case 86:
                                            {
                                                // Numbers at or above 787986650000 are sent as their
                                                // distance from it, and smaller numbers become 0.
                                                // For example, 787986650123 is stored as 123.
                                                ulong bmsSn = ulong.Parse(value.Txt);
                                                if (bmsSn >= 787986650000)
                                                {
                                                    Program.rs485_set_value.Set_BMS_SN = bmsSn - 787986650000;
                                                }
                                                else
                                                {
                                                    Program.rs485_set_value.Set_BMS_SN = 0;
                                                }

                                                byte[] BMS_SN = new byte[10];
                                                // GetBytes returns the eight bytes of the ulong, low
                                                // byte first on little-endian platforms. Only the
                                                // first four are sent below, so 123 goes out as 7B
                                                // 00 00 00.
                                                BMS_SN = BitConverter.GetBytes(Program.rs485_set_value.Set_BMS_SN);

                                                Process_Data_Task.CanSendData(1883u, new byte[] { 0x4e, 0x56, BMS_SN[0], BMS_SN[1], BMS_SN[2], BMS_SN[3], 0 });
                                                break;
                                            }


                                        case 98:
                                            {

                                                Program.rs485_set_value.Set_PCB_Batch = value.Txt;

                                                // Bytes 0..5 are sent: shorter text is padded with
                                                // zeros, and characters after the sixth are not
                                                // sent.
                                                byte[] pcbBatch = ASCIIEncoding.ASCII.GetBytes(Program.rs485_set_value.Set_PCB_Batch.PadRight(6, '\0'));

                                                // Unlike the other CAN sets, this frame on ID 1886
                                                // has no 0x4E lead byte: the six batch bytes come
                                                // first, then a zero. ASCII encoding turns any
                                                // non-ASCII character into '?'.
                                                Process_Data_Task.CanSendData(1886u,
                                                   new byte[] { pcbBatch[0], pcbBatch[1], pcbBatch[2], pcbBatch[3], pcbBatch[4], pcbBatch[5], 0 });

                                                break;
                                            }

                                        case 100:
                                            {
                                                // Values above 255 are dropped. A negative number
                                                // passes this check and wraps in the byte cast, so
                                                // -1 becomes 255.
                                                int hardwareVersion = int.Parse(value.Txt);
                                                if (hardwareVersion > 255)
                                                {
                                                    return;
                                                }

                                                // On CAN the hardware version is only stored in
                                                // rs485_set_value. No frame is sent in this case.
                                                Program.rs485_set_value.Set_Hardware_Funcation_version = (byte)hardwareVersion;

                                                break;
                                            }

                                        case 104:
                                            {
                                                // Ids 104 and 105 are not keys in
                                                // Factory_ParameterBaseDic, so no row on this page
                                                // reaches these cases. They send previously stored
                                                // values, not the text box.
                                                byte[] charge_current = BitConverter.GetBytes(Program.rs485_set_value.Set_ChargeK);
                                                // CAN ID 1892 carries both calibration factors. A
                                                // first byte of 0x01 marks a charge K value in bytes
                                                // 3 and 4. The 105 case uses 0x00 with the discharge
                                                // value in bytes 1 and 2.
                                                Process_Data_Task.CanSendData(1892u,
                                                   new byte[] { 0x01, 0x00, 0x00, charge_current[0], charge_current[1],0x00,0x00 });

                                                break;
                                            }
                                        case 105:
                                            {
                                                byte[] discharge_current = BitConverter.GetBytes(Program.rs485_set_value.Set_DischargeK);
                                                Process_Data_Task.CanSendData(1892u,
                                                   new byte[] { 0x00, discharge_current[0], discharge_current[1], 0x00, 0x00,0x00,0x00 });

                                                break;
                                            }
                                        case 110:
                                            {
                                                // The factory mode combo maps index 0 ("工厂模式") to
                                                // code 0x89 (137) and any other index to code 2.
                                                byte selectValue = Convert.ToByte((value.CmbIndex == 0)?137:2);
                                                // The mapped code goes into byte 2 of a CAN frame on
                                                // ID 1895.
                                                Process_Data_Task.CanSendData(1895u, new byte[] { 0x4e, 0x56, selectValue, 0, 0, 0, 0 });
                                                break;
                                            }

                                        case 113:
                                                {
                                                    // The count is parsed as a full int, but only its
                                                    // low two bytes are sent. For example, 300 goes out
                                                    // as 2C 01.
                                                    Program.rs485_set_value.Set_CycleTimes = int.Parse(value.Txt);
                                                    byte[] Cycle = BitConverter.GetBytes(Program.rs485_set_value.Set_CycleTimes);

                                                    Process_Data_Task.CanSendData(1897u, new byte[] { 0x4e, 0x56, Cycle[0], Cycle[1], 0, 0, 0 });

                                                    break;
                                                }

                                        case 135:
                                            {
                                                // The PACK SN text is sent in 5-byte pieces, one CAN
                                                // frame each. It then waits and compares the pack's
                                                // reported PACK_SN with the text to show a success
                                                // or failure dialog.
                                                Program.rs485_set_value.Set_PACK_SN = value.Txt;

                                                // The shared Process_Data_Task.Pack_SN buffer is
                                                // replaced with a zeroed 60-byte array before any
                                                // piece is sent.
                                                Process_Data_Task.Pack_SN = new byte[60];

                                                byte[] Pack_SN = new byte[100];
                                                byte[] SN_Buf = new byte[100];

                                                int SN_Buf_index = 0;

                                                Pack_SN = ASCIIEncoding.ASCII.GetBytes(Program.rs485_set_value.Set_PACK_SN);

                                                // Copies the ASCII bytes into a 100-byte buffer and
                                                // zero-fills the rest, so the last piece is padded
                                                // with zeros.
                                                for (int i = 0; i < 100; i++)
                                                {
                                                    if (i < Program.rs485_set_value.Set_PACK_SN.Length)
                                                    {
                                                        SN_Buf[i] = Pack_SN[i];
                                                    }
                                                    else
                                                    {
                                                        SN_Buf[i] = 0;
                                                    }
                                                }

                                                // The number of frames is the length divided by 5,
                                                // rounded up. A 12-character SN gives (12 + 4) / 5 =
                                                // 3 frames, and an empty text is stopped earlier by
                                                // the empty check.
                                                for (SN_Buf_index = 0; SN_Buf_index < (Program.rs485_set_value.Set_PACK_SN.Length + 4) / 5; SN_Buf_index++)
                                                {
                                                    // Each frame holds the total length, the 1-based
                                                    // piece number, then five bytes. The 12-character
                                                    // example sends pieces 1, 2 and 3, and the third
                                                    // carries two characters and three zeros.
                                                    Process_Data_Task.CanSendData(1878u,
                                                       new byte[] { (byte)Program.rs485_set_value.Set_PACK_SN.Length,
                                                                (byte)(SN_Buf_index+1),SN_Buf[5*SN_Buf_index],
                                                        SN_Buf[5*SN_Buf_index+1],
                                                        SN_Buf[5*SN_Buf_index+2],
                                                        SN_Buf[5*SN_Buf_index+3],
                                                        SN_Buf[5*SN_Buf_index+4] });
                                                    // 50 ms spacing between chunks, then a 2 s wait
                                                    // before checking the reply. The waits leave the
                                                    // UI thread free, so the replies are shown meanwhile.
                                                    await Task.Delay(50);
                                                }

                                                await Task.Delay(2000);

                                                // Success means the pack's reported PACK_SN (null
                                                // until the pack reports one) now equals the text
                                                // sent. A slower reply is reported as a failure.
                                                if (Program.rs485_set_value.Set_PACK_SN.Equals(Program.bms_rev_basic_info.PACK_SN))
                                                {
                                                    BradaVex.ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowSuccessDialog("成功提示", "恭喜您PackSn设置成功!", Sunny.UI.UIStyle.Green);
                                                }
                                                else
                                                {
                                                    BradaVex.ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", "很抱歉，PackSn设置失败!", Sunny.UI.UIStyle.Red);
                                                }
                                                break;
                                            }

                                    // There is no CAN write for the MAC address: this case only
                                    // breaks.
                                    case 119:
                                                break;
                                        }

                                        break;
                            // On RS485 the Process_RS485_Data methods build and send the frames
                            // themselves from the values stored in rs485_set_value, so each value
                            // is stored before its call.
                            case 2:
                                switch(value.Id)
                                {
                                    case 2:

                                            Program.rs485_set_value.Set_SOC = int.Parse(value.Txt);

                                            // The stored SOC is what gets sent. The method takes
                                            // no argument.
                                            Process_RS485_Data.Process_Set_SOC();
                                            break;

                                        case 79:
                                            // As on CAN, the RTC case does not read the row's
                                            // text. The method is given no value from this page.
                                            Process_RS485_Data.Process_Set_RTC_Time();
                                            break;

                                        case 86:
                                            {
                                                ulong bmsSn = ulong.Parse(value.Txt);
                                                if (bmsSn >= 787986650000)
                                                {
                                                    Program.rs485_set_value.Set_BMS_SN = bmsSn - 787986650000;
                                                }
                                                else
                                                {
                                                    Program.rs485_set_value.Set_BMS_SN = 0;
                                                }

                                                // Uses the same offset rule as the CAN case. The
                                                // method reads Set_BMS_SN after it has been assigned
                                                // above.
                                                Process_RS485_Data.Process_Set_BMS_SN();
                                                break;
                                            }


                                        case 98:
                                            {
                                                Program.rs485_set_value.Set_PCB_Batch = value.Txt;
                                                Process_RS485_Data.Process_Set_PCB_Batch();
                                                break;
                                            }

                                        case 100:
                                            {
                                                int hardwareVersion = int.Parse(value.Txt);
                                                if (hardwareVersion > 255)
                                                {
                                                    // Versions above 255 are dropped on every link. Only
                                                    // a value that fits in a byte is stored and sent.
                                                    return;
                                                }

                                                Program.rs485_set_value.Set_Hardware_Funcation_version = (byte)hardwareVersion;
                                                Process_RS485_Data.Process_Set_Hardware_Funcation_version();
                                                break;
                                            }

                                        case 104:
                                            {
                                                // Unlike the CAN cases for 104 and 105, RS485 parses
                                                // the row's text. As noted there, no row on this
                                                // page carries these ids.
                                                Program.rs485_set_value.Set_ChargeK = int.Parse(value.Txt);
                                                Process_RS485_Data.Process_Set_ChargeK();
                                                break;
                                            }
                                        case 105:
                                            {
                                                Program.rs485_set_value.Set_DischargeK = (int.Parse(value.Txt));
                                                Process_RS485_Data.Process_Set_DisChargeK();
                                                break;
                                            }
                                        case 110:
                                            {
                                                byte selectValue = Convert.ToByte((value.CmbIndex == 0) ? 137 : 2);
                                                Process_RS485_Data.Process_Set_Factory_ModeEx(selectValue);
                                                break;
                                            }

                                        case 113:
                                            Program.rs485_set_value.Set_CycleTimes = int.Parse(value.Txt);
                                            Process_RS485_Data.Process_Set_CycleTimes();
                                            break;

                                        case 135:
                                            {
                                                Program.rs485_set_value.Set_PACK_SN = value.Txt;

                                                Process_RS485_Data.Process_Set_Pack_SN();
                                                break;
                                            }

                                        case 119:

                                            // The MAC address text is passed as entered. Any
                                            // checking or parsing is left to Process_Set_MAC.
                                            Process_RS485_Data.Process_Set_MAC(value.Txt);

                                            break;
                                    }

                                    break;
                            // The 4G branch uses the same Process_RS485_Data builders as RS485,
                            // but passes each returned frame to NOVA_Mqtt.SendMqttData.
                            case 3:

                                switch (value.Id)
                                {
                                    case 2:

                                        Program.rs485_set_value.Set_SOC = int.Parse(value.Txt);

                                        // Whatever Process_Set_SOC returns is what is published.
                                        // The RS485 branch calls the same method and discards its
                                        // result.
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_SOC());
                                        break;

                                    case 79:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_RTC_Time());
                                        break;

                                    case 86:
                                        {
                                            ulong bmsSn = ulong.Parse(value.Txt);
                                            if (bmsSn >= 787986650000)
                                            {
                                                Program.rs485_set_value.Set_BMS_SN = bmsSn - 787986650000;
                                            }
                                            else
                                            {
                                                Program.rs485_set_value.Set_BMS_SN = 0;
                                            }

                                            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_BMS_SN());
                                            break;
                                        }


                                    case 98:
                                        {
                                            Program.rs485_set_value.Set_PCB_Batch = value.Txt;
                                            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_PCB_Batch());
                                            break;
                                        }

                                    case 100:
                                        {
                                            int hardwareVersion = int.Parse(value.Txt);
                                            if (hardwareVersion > 255)
                                            {
                                                return;
                                            }

                                            Program.rs485_set_value.Set_Hardware_Funcation_version = (byte)hardwareVersion;
                                            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_Hardware_Funcation_version());
                                            break;
                                        }

                                    case 104:
                                        {
                                            Program.rs485_set_value.Set_ChargeK = int.Parse(value.Txt);
                                            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_ChargeK());
                                            break;
                                        }
                                    case 105:
                                        {
                                            Program.rs485_set_value.Set_DischargeK = (int.Parse(value.Txt));
                                            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_DisChargeK());
                                            break;
                                        }
                                    case 110:
                                        {
                                            byte selectValue = Convert.ToByte((value.CmbIndex == 0) ? 137 : 2);
                                            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_Factory_ModeEx(selectValue));
                                            break;
                                        }

                                    case 113:
                                            Program.rs485_set_value.Set_CycleTimes = int.Parse(value.Txt);
                                            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_CycleTimes());
                                            break;

                                    case 135:
                                        {
                                            Program.rs485_set_value.Set_PACK_SN = value.Txt;

                                            // Over 4G Process_Set_Pack_SN sends its frames to
                                            // SendMqttData itself, so nothing is returned here.
                                            Process_RS485_Data.Process_Set_Pack_SN();
                                            break;
                                        }

                                    case 119:

                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Set_MAC(value.Txt));

                                        break;
                                }
                                break;
                        }
                    }
                    catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                    {
                    }
                }));


                // Read handler for base parameters. It only sends a request per id and link, and
                // does not wait for the reply or compare it with anything.
                customControl.GetPar(new EventHandler((sender, e) => {
                    returnPar value = customControl.GetValue();

                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            // Over CAN only ids 79, 104, 105 and 113 send a request. The other ids
                            // break without sending.
                            case 1:
                                switch (value.Id)
                                {
                                    case 2:
                                        break;

                                    case 79:
                                            // The RTC read goes on CAN ID 1900 with only 0x4E 0x56
                                            // set.
                                            Process_Data_Task.CanSendData(1900u, new byte[] { 0x4e, 0x56, 0, 0, 0, 0, 0 });
                                            break;
                                    case 86:
                                        break;

                                    case 98:
                                        break;

                                    case 100:
                                        break;
                                    case 104:
                                            // Ids 104 and 105 send the same frame on ID 1893, so
                                            // one request covers both calibration factors.
                                            Process_Data_Task.CanSendData(1893u, new byte[] { 0x4e, 0x56, 0, 0, 0, 0, 0 });
                                            break;
                                        case 105:
                                            Process_Data_Task.CanSendData(1893u, new byte[] { 0x4e, 0x56, 0, 0, 0, 0, 0 });
                                            break;
                                        case 110:
                                        break;

                                    case 113:
                                            // The cycle-count read on ID 1896 carries 124 in byte
                                            // 2.
                                            Process_Data_Task.CanSendData(1896u, new byte[] { 0x4e, 0x56, 124, 0, 0, 0, 0 });
                                            break;
                                        case 135:
                                        break;

                                    case 119:
                                        break;

                                }

                                break;
                            // On RS485 every base id has a read method, and the SOC row (id 2)
                            // reads through Process_Basic.
                            case 2:
                                switch (value.Id)
                                {
                                    case 2:

                                            Process_RS485_Data.Process_Basic();
                                            break;

                                        case 79:
                                            Process_RS485_Data.Process_Read_RTC_Time();
                                            break;

                                        case 86:
                                            Process_RS485_Data.Process_Get_BMS_SN();
                                            break;

                                        case 98:
                                            Process_RS485_Data.Process_Get_PCB_Batch();
                                            break;

                                        case 100:
                                            Process_RS485_Data.Process_Hardware_Funcation_Version();
                                            break;
                                        case 104:
                                            Process_RS485_Data.Process_Read_ChargeK();
                                            break;
                                        case 105:
                                            Process_RS485_Data.Process_Read_DisChargeK();
                                            break;
                                        case 110:
                                            Process_RS485_Data.Process_Read_Factory_Mode();
                                            break;

                                        case 113:
                                            Process_RS485_Data.Process_Read_CycleTimes();
                                            break;

                                        case 135:
                                            // The PACK SN read goes through
                                            // Process_Check_Read_Pack_SN, which is a different
                                            // method from the set path's Process_Set_Pack_SN.
                                            Process_RS485_Data.Process_Check_Read_Pack_SN();
                                            break;

                                        case 119:
                                            Process_RS485_Data.Process_Read_MAC();
                                            break;

                                    }

                                    break;
                            // Same read methods as RS485, with each returned frame published over
                            // MQTT.
                            case 3:

                                switch (value.Id)
                                {
                                    case 2:

                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Basic());
                                        break;

                                    case 79:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_RTC_Time());
                                        break;

                                    case 86:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Get_BMS_SN());
                                        break;

                                    case 98:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Get_PCB_Batch());
                                        break;

                                    case 100:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Hardware_Funcation_Version());
                                        break;
                                    case 104:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_ChargeK());
                                        break;
                                    case 105:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_DisChargeK());
                                        break;
                                    case 110:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_Factory_Mode());
                                        break;

                                    case 113:
                                            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_CycleTimes());
                                            break;

                                    case 135:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Check_Read_Pack_SN());
                                        break;

                                    case 119:
                                        NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_MAC());
                                        break;

                                }
                                break;
                        }

                    }));

                // Same starting size as the left panel's rows.
                customControl.Width = ControlWidth;
                customControl.Height = 30;

                // The rows are again only collected here and placed all together by
                // BatchAddUserControls after the loop.
                userControlFactory_ParameterList.Add(customControl);

                //为Factory_ParameterControls中对应的项添加新键值对
                Factory_ParameterBaseControls.Add(item.Value.Id, customControl);



            }

                TaskUpdateControlStatus.BatchAddUserControls(uiFlowLayoutPanel2, userControlFactory_ParameterList, 10);
            });

        }


        /// <summary>
        /// Adds one row to a flow panel on the panel's own thread. Called from another thread, it
        /// re-enters itself through Fp.Invoke and waits until the add has run.
        /// </summary>
        public void uiFlowLayoutPanel1Add(UIFlowLayoutPanel Fp, UserControlFactory_Parameter control)
        {
            if (Fp.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run the call.
                Fp.Invoke(new Action<UIFlowLayoutPanel, UserControlFactory_Parameter>(uiFlowLayoutPanel1Add), new object[] { Fp,control});
            }
            else
            {
                Fp.Controls.Add(control);
            }
        }

        public void InitGridView()
        {
        }


        /// <summary>
        /// Paired label tables: the same position holds the same item in both arrays, and each
        /// array has 32 entries. The battery-type label lists codes 1 to 8, the same 1-based codes
        /// that the id 129 combo sends.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// Chinese labels. The text in brackets gives units, fixed values or the meaning of
            /// each code.
            /// </summary>
            public static string[] ItemsName_CH = new string[]
            {
           "BMS_SN",
           "硬件版本号(不可修改)",
           "Boot版本号(不可修改)",
            "PCB批次" ,
            "保护板串数" ,
            "保护板温度个数" ,
            "硬件功能版本" ,
           "检流电阻值(单位:0.01mR)" ,
            "保护板设计容量(单位:0.01AH)" ,
           "放电电流K值" ,
            "充电电流K值" ,
            "放电电流标定值" ,
            "充电电流标定值" ,
            "电池类型(1-铅酸;2-镍氢;3-磷酸铁锂;4-锰酸锂;5-钴酸锂;6-三元;7-聚合物;8-钛酸锂)" ,
            "单体休眠电压(单位:mV)" ,
            "均衡开启单体电压(单位:mV)" ,
            "均衡开启最大压差(单位:mV)" ,
            "短路保护电流阈值(单位:mV)" ,
            "短路保护延时(单位：mS)" ,
            "短路保护恢复延时(单位：mS)" ,
            "短路保护触发次数" ,
            "串口1波特率" ,
            "串口2波特率" ,
            "串口3波特率" ,
            "CAN通信波特率" ,
            "通信唤醒功能是否启用" ,
            "负载是否休眠" ,
            "预充时间" ,
            "预充次数" ,
            "静置电流" ,
            "静置时间" ,
            "开关方式(0-自复位开关 1-自锁开关)",
            };



            /// <summary>
            /// English labels in the same order as ItemsName_CH.
            /// </summary>
            public static string[] ItemsName_EN = new string[]
            {
            "BMS_SN",
            "Hardware Version(Irrevocable)",
            "Boot Version(Irrevocable)",
             "PCB Batch" ,
             "Cell Numbers" ,
             "Temp Numbers" ,
             "Hardware function version",
            "The value of galvanic resistance(unit:0.01mR)" ,
             "Design capacity(unit:0.01AH)" ,
            "Discharge current K value",
             "Charge current K value" ,
             "Discharge current calibration value",
             "Charge current calibration value" ,
             "Type of battery(1-lead acid; 2- nickel metal hydride; Lithium iron phosphate 3; 4-lithium manganate; Lithium 5-cobaltate; 6- three yuan; 7- polymer; 8- Lithium titanate)",
             "Cell sleep voltage(unit:mV)" ,
             "Equalize the voltage value of the unit that is turned on(unit:mV)",
             "Equalize the maximum pressure difference of a single unit on(unit:mV)",
             "Short circuit protection current threshold(unit:mV)" ,
             "Short circuit protection current delay times(unit：mS)" ,
             "Short circuit protection current recover times(unit：mS)" ,
             "Short circuit protection trigger times",
             "Serial port 1 Baud rate",
             "Serial port 2 Baud rate",
             "Serial port 3 Baud rate",
             "CAN communicate baud rate",
             "Whether the communication wake up function is enabled",
             "Load sleep or not" ,
             "Precharging time",
             "Number of precharging",
             "Current at rest" ,
             "Standing time",
             "Switching mode (0-self-reset switch 1-self-locking switch)" ,
            };
        }

        /// <summary>
        /// Writes the checksum of a 13-byte RS485 frame in place: byte 10 gets the sum of bytes 0
        /// to 9, wrapping at 256. The array must have at least 11 bytes, and byte 10 must be 0
        /// first because its old value is included in the sum. The same array is returned.
        /// </summary>
        public static byte[] Add8Data(byte[] bytes)
        {
            for (int i = 0; i < 10; i++)
            {
                bytes[10] += bytes[i];
            }

            return bytes;
        }
        /// <summary>
        /// Requests every parameter in one go. It first marks the shared result table as not
        /// received, then sends one read per id from a pool task, 100 ms apart.
        /// </summary>
        private void Button_Factory_Param_Get_Click(object sender, EventArgs e)
        {

            // 0x7FFF is 32767, which UpdatetDataGridView skips. After this reset, entries that
            // have had no reply do not overwrite grid cells.
            for (int i = 0; i < 200; i++)
            {
                Program.bms_rev_basic_info.BMS_Arg_Set_1[i] = 0x7FFF;
            }


            // The tip shows for 1000 ms, in English for Language 1 and in Chinese otherwise.
            if (Program.global_data.Language == 1)
            {
                BradaVex.ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowWarningTip("Factory is getting, get the result back later, please wait...", 1000, true);
            }
            else
            {
                BradaVex.ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowWarningTip("出厂正在获取中，稍后返回获取结果，请稍等...", 1000, true);
            }


            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1:
                    // Over CAN only Factory_ParameterDic is requested: 33 reads on ID 1889, taking
                    // about 3.3 s.
                    Task.Run(() =>
                    {


            foreach (var item in Factory_ParameterDic)
            {
                            Process_Data_Task.CanSendData(1889u, new byte[] { 0x4e, 0x56, item.Value.Id, 0, 0, 0, 0 });
                            Thread.Sleep(100);
            }
                });
                    break;

            case 2:
                    Task.Run(() =>
                    {
                        #region     出厂参数获取
                        // In this loop the id sits in byte 3, where the other frames carry the
                        // command byte, and byte 4 is 0. Add8Data fills in byte 10 before each
                        // write.
                        foreach (var item in Factory_ParameterBaseDic)
                        {
                            byte[] GetPar = new byte[13];
                            GetPar[0] = 0xcc;
                            GetPar[1] = 0xdd;
                            GetPar[2] = 0x0d;
                            GetPar[3] = item.Value.Id;
                            GetPar[4] = 0;
                            GetPar[5] = 0;
                            GetPar[6] = 0;
                            GetPar[7] = 0;
                            GetPar[8] = 0;
                            GetPar[9] = 0;
                            GetPar[10] = 0;
                            GetPar[11] = 0x0d;
                            GetPar[12] = 0x0a;

                            Program.RS485_comm.Write(Add8Data(GetPar), 0, 13);
                            Thread.Sleep(100);
                        }

                        // Standard 0x53 read frames for all 33 Factory_ParameterDic ids. Together
                        // with the 10 base ids, the RS485 pass takes about 4.3 s.
                        foreach (var item in Factory_ParameterDic)
                        {
                            byte[] GetPar = new byte[13];
                            GetPar[0] = 0xcc;
                            GetPar[1] = 0xdd;
                            GetPar[2] = 0x0d;
                            GetPar[3] = 0x53;
                            GetPar[4] = item.Value.Id;
                            GetPar[5] = 0;
                            GetPar[6] = 0;
                            GetPar[7] = 0;
                            GetPar[8] = 0;
                            GetPar[9] = 0;
                            GetPar[10] = 0;
                            GetPar[11] = 0x0d;
                            GetPar[12] = 0x0a;

                            Program.RS485_comm.Write(Add8Data(GetPar), 0, 13);
                            Thread.Sleep(100);
                        }
                        #endregion
                    });
                    break;
                // Over 4G the bulk read sends nothing. Only the warning tip and the table reset
                // happen.
                case 3:
                        break;
            }
        }


        /// <summary>
        /// Writes one text into one grid cell on the grid's thread, re-entering itself through
        /// Invoke when called from another thread.
        /// </summary>
        public static void UpdatetDataGridView(UIDataGridView DG, int row, int Col, string str)
        {

            if (DG.InvokeRequired)
            {
                DG.Invoke(new Action<UIDataGridView, int, int, string>(UpdatetDataGridView), new object[] { DG, row, Col, str });
            }
            else
            {
                // "32767" is the not-received marker set by Button_Factory_Param_Get_Click, so
                // such values leave the cell unchanged.
                if (!(str.Equals("32767")))
                {

                    // A row index past the end is ignored. The column index is not checked.
                    if (DG.Rows.Count > row)
                    {
                        DG.Rows[row].Cells[Col].Value = str;
                    }
                }
            }
        }


        private void DataGridView_Factory_Read_Write_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void Timer_1000_Update_Factory_Param_Tick(object sender, EventArgs e)
        {

        }

        private void DataGridView_Factory_Read_Write_CurrentCellChanged(object sender, EventArgs e)
        {

        }

        private void Language_Update()
        {

        }

        public void AddBatteryModelConBox(int RowIndex, List<string> list)
        {
        }

        private void Factory_Parameter_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rows are resized to the panel width minus 40 pixels, here on the UI thread.
        /// </summary>
        private void uiFlowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Resizes each placed row to the panel's client width minus 40, so a 642-pixel client
            // width gives 602-pixel rows.
            int Width = uiFlowLayoutPanel1.ClientSize.Width - 40;

            // The rows already placed on the panel: the dictionary is still being filled from a
            // pool thread while the page first lays out. The rows are built on that thread, so
            // under Mono their InvokeRequired stays true, and an Invoke through them from here would
            // wait on this same thread.
            foreach (var item in uiFlowLayoutPanel1.Controls.OfType<UserControlFactory_Parameter>())
            {
                item.Width = Width;
            }
        }

        private void uiFlowLayoutPanel2_SizeChanged(object sender, EventArgs e)
        {
            int Width = uiFlowLayoutPanel2.ClientSize.Width - 40;

            // The rows already placed on the panel: the dictionary is still being filled from a
            // pool thread while the page first lays out.
            foreach (var item in uiFlowLayoutPanel2.Controls.OfType<UserControlFactory_Parameter>())
            {
                item.Width = Width;
            }
        }

        private void BtnGetParVersion_Click(object sender, EventArgs e)
        {
            // The version read and its reply handling are done entirely in ParVersionFunc.
            ParVersionFunc.GetParVersion();
        }

        private void BtnSetParVersion_Click(object sender, EventArgs e)
        {
            // Copies the model name, type and version into the shared SetParVersion object and
            // hands it to ParVersionFunc. The read-only time box is not sent.
            Program.bms_rev_basic_info.SetParVersion.BmsName = uiTextBox1.Text;
            // Index 0 is user-defined, 1 factory and 2 customer. With nothing selected, -1 becomes
            // 255 in the byte cast.
            Program.bms_rev_basic_info.SetParVersion.ParType = (byte)uiComboBox1.SelectedIndex;
            // Int32.Parse throws on an empty or non-numeric version, and nothing in this handler
            // catches it.
            Program.bms_rev_basic_info.SetParVersion.Version = Int32.Parse(uiTextBox2.Text);
            ParVersionFunc.SetParVersion(Program.bms_rev_basic_info.SetParVersion);

        }

        private void BtnInitFactoryData_Click(object sender, EventArgs e)
        {
            // Sends a restore-factory-settings command whose scope is the uiComboBox2 index: 0
            // all, 1 system, 2 protection parameters.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1:
                        // CAN ID 1921 with the scope index in byte 0. With nothing selected, -1
                        // becomes 255.
                        Process_Data_Task.CanSendData(1921u, new byte[] { (byte)uiComboBox2.SelectedIndex, 0, 0, 0, 0, 0, 0 });
                    break;
                case 2:
                    byte[] WritePar = new byte[13];
                    WritePar[0] = 0xcc;
                    WritePar[1] = 0xdd;
                    WritePar[2] = 0x0d;
                    // 0x84 is the restore command. For scope 0 the checksum is 204+221+13+132 =
                    // 570, which wraps to 58 (0x3A).
                    WritePar[3] = 0x84;
                    WritePar[4] = (byte)uiComboBox2.SelectedIndex;
                    WritePar[5] = 0x00;
                    WritePar[6] = 0x00;
                    WritePar[7] = 0x00;
                    WritePar[8] = 0x00;
                    WritePar[9] = 0x00;
                    WritePar[10] = 0x00;

                    for (int indexBuf = 0; indexBuf < 10; indexBuf++)
                    {
                        WritePar[10] += WritePar[indexBuf];
                    }

                    WritePar[11] = 0x0d;
                    WritePar[12] = 0x0a;

                    Program.RS485_comm.Write(WritePar, 0, 13);

                    break;
                // Over 4G the reset sends nothing.
                case 3:
                    break;
            }


        }

        private void uiLabel4_Click(object sender, EventArgs e)
        {

        }

        private void uiFlowLayoutPanel2_Click(object sender, EventArgs e)
        {
        }

        private void uiFlowLayoutPanel1_Click(object sender, EventArgs e)
        {
        }
    }
}
