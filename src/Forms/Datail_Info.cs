/*
 * A Sunny.UI page that shows a battery pack's cell voltages and basic parameters in two grids and
 * several text boxes, and requests fresh values from the pack over CAN, RS485 or 4G/MQTT, chosen
 * by Program.global_data.Upper_Connect_Style. The values come from the shared
 * Program.bms_rev_basic_info object. GetValue and the timer tick copy them into the controls;
 * CanSelectData, SelectData and SelectDataMqtt send the read requests. Button_Get_All_Info_Click
 * ties these together: it sizes the cell grid, copies what is already held, then sends the
 * requests for the active link. SelectData also toggles the RS485 flags in Program.global_data and
 * Process_RS485_Data around its request sequence.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_RS485;
using Sunny.UI;
using Process_Basic = BradaVex.ConnectStyle_RS485.Process_RS485_Data;

namespace BradaVex.Forms
{
    public partial class Datail_Info : UIPage
    {
        /// <summary>
        /// Holds the most recently constructed page, because the constructor assigns it last;
        /// building a second page replaces the reference.
        /// </summary>
        public static Datail_Info Datail_Info_Obj;
        private UITitlePanel uiTitlePanel1;
        private UITableLayoutPanel uiTableLayoutPanel1;
        private UITitlePanel uiTitlePanel4;
        private UITitlePanel uiTitlePanel5;
        private UITitlePanel uiTitlePanel3;
        private UITableLayoutPanel uiTableLayoutPanel4;
        private UIButton Button_Get_All_Info;
        public System.Windows.Forms.Timer Timer_1000_Datail_Update;
        private UITableLayoutPanel uiTableLayoutPanel2;
        private UIButton uiButton2;
        public UIDataGridView DataGridView_Basic_Data_Corrent;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private UILabel LabFactory;
        private UIButton uiButton9;
        private UILabel LabBarcode;
        private UIButton uiButton8;
        private UIButton uiButton10;
        public UITextBox txt_FactoryMode;
        public UITextBox txt_PackSN;
        private UIButton uiButton3;
        private Label txt_packSnLength;
        public UIDataGridView DataGridView_Cell_Corrent;
        public UITableLayoutPanel uiTableLayoutPanel6;
        private UILabel uiLabel3;
        public UITextBox txt_APN;
        private Label txt_APNLength;
        private UIButton BtnSetAPN;
        private UIButton BtnReadAPN;
        private UILabel LabUserSn;
        public UITextBox txt_BarCode;
        private Label txt_BarCodeLength;
        private UIButton BtnSetBarCode;
        private UIButton BtnReadBarCode;
        private UILabel LabMac;
        public UITextBox Txt_MAC;
        private UIButton BtnReadMAC;
        private UIButton BtnReadB1;
        private UIButton BtnSetMAC;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewButtonColumn Column4;
        private DataGridViewButtonColumn Column5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewButtonColumn dataGridViewButtonColumn2;
        private DataGridViewButtonColumn 查询;
        private UIButton BtnCellOverCellSet;
        private PictureBox PicGetMacBarcode;
        private PictureBox PicGetPackSnBarcode;
        private PictureBox PicGetUserBarcode;
        private PictureBox PicGetAPNBarcode;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Language_Update has to run after InitializeComponent because it works on controls that
        /// only exist after that call. The static reference is set last, so it never points at a
        /// page whose controls are not yet built.
        /// </summary>
        public Datail_Info()
        {
            InitializeComponent();
            Language_Update();
            Datail_Info_Obj = this;
        }

        /// <summary>
        /// Both branches do the same setup; the Invoke branch sends the work to the grid's UI
        /// thread when the caller is on another thread. AllowUserToAddRows is turned off before
        /// RowCount is set, because WinForms rejects a RowCount of 0 while the new-row placeholder
        /// is enabled, and a pack reporting BatCount 0 would otherwise throw.
        /// </summary>
        public void InitDataGridView_Cell_Corrent()
        {
            if (DataGridView_Cell_Corrent.InvokeRequired)
            {
                DataGridView_Cell_Corrent.Invoke(new Action(() =>
                {
                    DataGridView_Cell_Corrent.EnableHeadersVisualStyles = false;
                    DataGridView_Cell_Corrent.AllowUserToAddRows = false;
                    DataGridView_Cell_Corrent.Columns[0].Frozen = true;

                    // Because the placeholder row is off, Rows.Count afterwards equals BatCount
                    // exactly, and GetValue and the timer tick rely on that count when they loop.
                    DataGridView_Cell_Corrent.RowCount = Program.bms_rev_basic_info.BatCount;

                    // Row labels are the localized "D_单体" text plus a two-digit index: row 0 gets
                    // "01" and row 11 gets "12", while a 100th row would get "100".
                    for (var j = 0; j < DataGridView_Cell_Corrent.Rows.Count; j++)
                        DataGridView_Cell_Corrent.Rows[j].Cells[0].Value =
                            Class.Language.SelectLanguage("D_单体") + (j + 1).ToString("00");
                    DataGridView_Cell_Corrent.RowsDefaultCellStyle.Alignment =
                        DataGridViewContentAlignment.MiddleCenter; //单元格内文字居中
                }));
            }
            else
            {
                DataGridView_Cell_Corrent.EnableHeadersVisualStyles = false;
                DataGridView_Cell_Corrent.AllowUserToAddRows = false;
                DataGridView_Cell_Corrent.Columns[0].Frozen = true;

                DataGridView_Cell_Corrent.RowCount = Program.bms_rev_basic_info.BatCount;

                for (var j = 0; j < DataGridView_Cell_Corrent.Rows.Count; j++)
                    DataGridView_Cell_Corrent.Rows[j].Cells[0].Value =
                        Class.Language.SelectLanguage("D_单体") + (j + 1).ToString("00");
                DataGridView_Cell_Corrent.RowsDefaultCellStyle.Alignment =
                    DataGridViewContentAlignment.MiddleCenter; //单元格内文字居中
            }
        }

        /// <summary>
        /// Replaces the value cell (column 1) of one basic-data row with a drop-down. Only the
        /// dictionary's values are added, in enumeration order, so the cell holds display text;
        /// getting the numeric code back means searching the dictionary by value.
        /// </summary>
        public void AddBatteryModelConBox(int RowIndex, Dictionary<int, string> options)
        {
            var comboCell = new DataGridViewComboBoxCell();
            foreach (var item in options) comboCell.Items.Add(item.Value);
            DataGridView_Basic_Data_Corrent.Rows[RowIndex].Cells[1].ValueType = typeof(DataGridViewComboBoxCell);
            DataGridView_Basic_Data_Corrent.Rows[RowIndex].Cells[1] = comboCell;
            // Under Mono the cell indexer inserts instead of replacing, pushing the old value cell
            // into the Set column and the buttons one column right; drop that old cell.
            if (DataGridView_Basic_Data_Corrent.Rows[RowIndex].Cells.Count > DataGridView_Basic_Data_Corrent.ColumnCount)
                DataGridView_Basic_Data_Corrent.Rows[RowIndex].Cells.RemoveAt(2);
        }

        /// <summary>
        /// Row labels for the basic-data grid, where the array index is the row index. GetValue and
        /// the timer tick write SOC to row 0, cycle count to row 1 and RTC time to row 4 by
        /// position, so reordering this array moves those values under the wrong labels. The last
        /// entry is a literal and is not passed through SelectLanguage.
        /// </summary>
        private readonly string[] Basic_Item_Data_CH =
        {
            Class.Language.SelectLanguage("D_SOC"),
            Class.Language.SelectLanguage("D_循环次数"),
            Class.Language.SelectLanguage("D_充电电流K"),
            Class.Language.SelectLanguage("D_放电电流K"),
            Class.Language.SelectLanguage("D_RTC时间"),
            Class.Language.SelectLanguage("D_设计容量"),
            Class.Language.SelectLanguage("D_电池类型设置"),
            Class.Language.SelectLanguage("D_电池串数设置"),
            Class.Language.SelectLanguage("D_电柜协议类型"),
            Class.Language.SelectLanguage("D_控制器协议"),
            Class.Language.SelectLanguage("D_中控协议类型"),
            Class.Language.SelectLanguage("D_SN"),
            Class.Language.SelectLanguage("D_批次"),
            Class.Language.SelectLanguage("D_BMS在柜功耗"),
            Class.Language.SelectLanguage("D_BMS在车功耗"),
            Class.Language.SelectLanguage("D_BMS空载功耗"),
            Class.Language.SelectLanguage("D_拨码开关方式"),
            Class.Language.SelectLanguage("D_充电电流校准"),
            Class.Language.SelectLanguage("D_放电电流校准"),
            "小电流放电"
        };

        private readonly string[] Factory_Mode_Item_CH =
        {
            "工厂模式",
            "非工厂模式"
        };

        private readonly string[] Factory_Mode_Item_EN =
        {
            "Factory Mode",
            "Non-Factory Mode"
        };

        /// <summary>
        /// Adds one row per label and fills the Set and Read captions in columns 2 and 3. Rows.Add
        /// appends, so calling this a second time adds another full set of rows below the first.
        /// </summary>
        public void InitDataGridView_Basic_Data_Corrent()
        {
            DataGridView_Basic_Data_Corrent.EnableHeadersVisualStyles = false;
            DataGridView_Basic_Data_Corrent.Rows.Add(Basic_Item_Data_CH.Length);
            DataGridView_Basic_Data_Corrent.AllowUserToAddRows = false;
            DataGridView_Basic_Data_Corrent.Columns[0].Frozen = true;

            for (var i = 0; i < Basic_Item_Data_CH.Length; i++)
            {
                DataGridView_Basic_Data_Corrent.Rows[i].Cells[0].Value = Basic_Item_Data_CH[i];
                DataGridView_Basic_Data_Corrent.Rows[i].Cells[2].Value = Class.Language.SelectLanguage("D_设置");
                DataGridView_Basic_Data_Corrent.Rows[i].Cells[3].Value = Class.Language.SelectLanguage("D_读取");
            }

            DataGridView_Basic_Data_Corrent.RowsDefaultCellStyle.Alignment =
                DataGridViewContentAlignment.MiddleCenter; //单元格内文字居中
        }

        /// <summary>
        /// Set by SendValue; each call replaces the reference with a new thread and does not wait
        /// for the previous one.
        /// </summary>
        private Thread thread = null;
        public bool isAutoUpdate = false;

        /// <summary>
        /// The work is queued on the thread pool, and Invoke then runs the whole fill on the grid's
        /// UI thread, so the pool thread only waits for it. Cell_Vol must have at least as many
        /// entries as the grid has rows, or the indexer throws.
        /// </summary>
        public void GetValue()
        {
            Task.Run(() =>
            {
                // Through the grid: under Mono a form that is still loading answers no
                // InvokeRequired, and the fill would run on this pool thread.
                DataGridView_Cell_Corrent.Invoke(new MethodInvoker(() =>
                    {
                        for (var j = 0; j < DataGridView_Cell_Corrent.Rows.Count; j++)
                        {
                            DataGridView_Cell_Corrent.Rows[j].Cells[1].Value = Program.bms_rev_basic_info.Cell_Vol[j];

                            Thread.Sleep(1);

                            // When the grid was sized from the same BatCount, every row gets 3300;
                            // the 0 branch only applies if BatCount has dropped since
                            // InitDataGridView_Cell_Corrent ran.
                            if (j < Program.bms_rev_basic_info.BatCount)
                                DataGridView_Cell_Corrent.Rows[j].Cells[2].Value = 3300;
                            else DataGridView_Cell_Corrent.Rows[j].Cells[2].Value = 0;
                        }

                        DataGridView_Basic_Data_Corrent.Rows[0].Cells[1].Value =
                            Program.bms_rev_basic_info.SOC.ToString();

                        DataGridView_Basic_Data_Corrent.Rows[1].Cells[1].Value =
                            Program.bms_rev_basic_info.Cycle_Times.ToString();

                        // Unlike the timer tick, a null mode leaves the box's previous text in
                        // place. PACK_SN below is assigned without a null check.
                        if (Program.bms_rev_basic_info.Manufacturer_Mode != null)
                        {
                            txt_FactoryMode.Text = Program.bms_rev_basic_info.Manufacturer_Mode;
                        }

                        txt_PackSN.Text = Program.bms_rev_basic_info.PACK_SN;

                        DataGridView_Basic_Data_Corrent.Rows[4].Cells[1].Value = Program.bms_rev_basic_info.RTC_Time;
                    }
                ));
            });
        }

        /// <summary>
        /// Repeats GetValue's copy directly on the timer's UI thread, and also shows a localized
        /// "not set" text for a null mode or serial number. It counts its own entries and stops the
        /// timer once the count reaches 3.
        /// </summary>
        private void Timer_1000_Datail_Update_Tick(object sender, EventArgs e)
        {
            Timer_1000_Datail_Update_Enter_Times++;

            for (var j = 0; j < DataGridView_Cell_Corrent.Rows.Count; j++)
            {
                DataGridView_Cell_Corrent.Rows[j].Cells[1].Value = Program.bms_rev_basic_info.Cell_Vol[j];

                if (j < Program.bms_rev_basic_info.BatCount)
                    DataGridView_Cell_Corrent.Rows[j].Cells[2].Value = 3300;
                else
                    DataGridView_Cell_Corrent.Rows[j].Cells[2].Value = 0;
            }

            DataGridView_Basic_Data_Corrent.Rows[0].Cells[1].Value = Program.bms_rev_basic_info.SOC.ToString();

            DataGridView_Basic_Data_Corrent.Rows[1].Cells[1].Value = Program.bms_rev_basic_info.Cycle_Times.ToString();

            // Until the pack reports a mode, the factory-mode box shows the "not set" placeholder.
            if (Program.bms_rev_basic_info.Manufacturer_Mode == null)
            {
                txt_FactoryMode.Text = Class.Language.SelectLanguage("D_暂未设置");
            }
            else
            {
                txt_FactoryMode.Text = Program.bms_rev_basic_info.Manufacturer_Mode;
            }

            if (Program.bms_rev_basic_info.PACK_SN == null)
            {
                txt_PackSN.Text = Class.Language.SelectLanguage("D_暂未设置");
            }
            else
            {
                txt_PackSN.Text = Program.bms_rev_basic_info.PACK_SN;
            }

            DataGridView_Basic_Data_Corrent.Rows[4].Cells[1].Value = Program.bms_rev_basic_info.RTC_Time;

            // The counter is never reset in this handler. If the timer is restarted without
            // resetting the counter first, it stops again after a single tick.
            if (Timer_1000_Datail_Update_Enter_Times >= 3)
            {
                Timer_1000_Datail_Update.Enabled = false;
                Timer_1000_Datail_Update.Stop();
            }
        }

        public bool isInputMac = false;
        public bool isInputPackSN = false;
        public bool isInputBarCode = false;

        /// <summary>
        /// The button stays disabled while the RS485 or 4G sequence runs on the pool, which
        /// prevents two request sequences from overlapping. The success tip and GetValue come
        /// before any request is sent, so the page first shows the values already held, not the
        /// replies. CanSelectData runs synchronously on the UI thread. For any other connect style
        /// no request goes out and the button is re-enabled at once.
        /// </summary>
        private async void Button_Get_All_Info_Click(object sender, EventArgs e)
        {
            isAutoUpdate = true;
            Button_Get_All_Info.Enabled = false;
            ShowSuccessTip(Class.Language.SelectLanguage("D_数据更新成功"), 1000, true);
            // The grid must be sized before GetValue runs, since GetValue loops over its rows.
            // GetValue's task is not awaited, so the fill can still be in progress while the
            // requests are sent.
            InitDataGridView_Cell_Corrent();
            GetValue();
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1: //CAN
                    CanSelectData();
                    break;
                case 2: //RS485
                    await Task.Run(() => { SelectData(); });
                    break;
                case 3: //4G
                    await Task.Run(() => { SelectDataMqtt(); });
                    break;
            }
            Button_Get_All_Info.Enabled = true;
        }

        /// <summary>
        /// Sends nine 7-byte CAN frames, each starting with the bytes 'N' and 'V' followed by one
        /// command byte, with a 10 ms pause between frames. It runs on the calling thread, and the
        /// same frame to ID 1893 goes out twice in a row.
        /// </summary>
        public void CanSelectData()
        {
            #region 查询

            Process_Data_Task.CanSendData(1896, new byte[] { (byte)'N', (byte)'V', 0x7c, 0, 0, 0, 0 });
            Thread.Sleep(10);
            Process_Data_Task.CanSendData(1893, new byte[] { (byte)'N', (byte)'V', 0x00, 0, 0, 0, 0 });
            Thread.Sleep(10);
            Process_Data_Task.CanSendData(1893, new byte[] { (byte)'N', (byte)'V', 0x00, 0, 0, 0, 0 });
            Thread.Sleep(10);
            Process_Data_Task.CanSendData(1900, new byte[] { (byte)'N', (byte)'V', 0x00, 0, 0, 0, 0 });
            Thread.Sleep(10);

            Process_Data_Task.CanSendData(1889, new byte[] { (byte)'N', (byte)'V', 0x81, 0, 0, 0, 0 });
            Thread.Sleep(10);
            Process_Data_Task.CanSendData(1889, new byte[] { (byte)'N', (byte)'V', 0x78, 0, 0, 0, 0 });
            Thread.Sleep(10);
            Process_Data_Task.CanSendData(1889, new byte[] { (byte)'N', (byte)'V', 0x96, 0, 0, 0, 0 });
            Thread.Sleep(10);
            Process_Data_Task.CanSendData(1877, new byte[] { (byte)'N', (byte)'V', 0x00, 0, 0, 0, 0 });
            Thread.Sleep(10);
            Process_Data_Task.CanSendData(1885, new byte[] { (byte)'N', (byte)'V', 0x00, 0, 0, 0, 0 });

            #endregion
        }

        /// <summary>
        /// Clears _485isSend and sets _485isAnaly, then waits 500 ms before starting the reads. It
        /// sends 20 reads spaced 200 ms apart, about 4.5 s in total. isDatail_Info_Update is true
        /// only during the read sequence, and _485isSend is set back to true at the end. There is
        /// no try/finally, so an exception from any read leaves isDatail_Info_Update true and
        /// _485isSend false. _485isAnaly is not reset here.
        /// </summary>
        public void SelectData()
        {
            Program.global_data._485isSend = false;
            Program.global_data._485isAnaly = true;

            Thread.Sleep(500);
            Process_Basic.isDatail_Info_Update = true;
            Process_Basic.Process_Read_Factory_Mode();
            Thread.Sleep(200);
            Process_Basic.Process_Read_ChargeK();
            Thread.Sleep(200);
            Process_Basic.Process_Read_DisChargeK();
            Thread.Sleep(200);
            Process_Basic.Process_Read_SmallChargeK();
            Thread.Sleep(200);
            Process_Basic.Process_Read_RTC_Time();
            Thread.Sleep(200);
            Process_Basic.Process_Read_CycleTimes();
            Thread.Sleep(200);
            Process_Basic.Process_Basic();
            Thread.Sleep(200);
            Process_Basic.Process_Read_Pack_SN();
            Thread.Sleep(200);
            Process_Basic.ReadBatteryModel();
            Thread.Sleep(200);
            Process_Basic.ReadCellNumber();
            Thread.Sleep(200);
            Process_Basic.ReadInitCapacity();
            Thread.Sleep(200);
            Process_Basic.ReadProtocol();
            Thread.Sleep(200);
            Process_Basic.Process_Batch_Version();
            Thread.Sleep(200);
            Process_Basic.Process_Get_BMS_SN();
            Thread.Sleep(200);
            Process_Basic.ReadPar(153, 13);
            Thread.Sleep(200);
            Process_Basic.ReadPar(154, 14);
            Thread.Sleep(200);
            Process_Basic.ReadPar(155, 15);
            Thread.Sleep(200);
            Process_Basic.ReadSwitchModel();
            Thread.Sleep(200);
            Process_Basic.Process_Read_MAC();
            Thread.Sleep(200);
            Process_Basic.Process_Read_BarCode();
            Thread.Sleep(200);
            Process_Basic.isDatail_Info_Update = false;
            Program.global_data._485isSend = true;
        }

        /// <summary>
        /// Publishes each frame returned by a Process_RS485_Data builder over MQTT, leaving 3 s
        /// between messages. That is 11 requests and 10 gaps, so about 30 s, and the Get All Info
        /// button stays disabled for that long. The RS485 flags are not touched, and the set and
        /// order of reads differ from SelectData.
        /// </summary>
        public void SelectDataMqtt()
        {
            NOVA_Mqtt.SendMqttData(Process_Basic.Process_Read_Pack_SN());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.Process_Read_Factory_Mode());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.Process_Basic());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.Process_Read_CycleTimes());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.Process_Read_ChargeK());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.Process_Read_DisChargeK());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.Process_Read_RTC_Time());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.ReadInitCapacity());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.ReadBatteryModel());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.ReadCellNumber());

            Thread.Sleep(3000);

            NOVA_Mqtt.SendMqttData(Process_Basic.ReadProtocol());
        }

        /// <summary>
        /// Starts SelectData on a new dedicated thread and returns at once; the method has no
        /// await, so it runs synchronously. It does not disable the Get All Info button, so its
        /// sequence can run alongside one started by a click.
        /// </summary>
        public async void SendValue()
        {
            thread = new Thread(SelectData);
            thread.Start();
        }

        /// <summary>
        /// Maps numeric battery-type codes to localized names. Keys run from 1 to 9, and there is
        /// no entry for 0.
        /// </summary>
        public Dictionary<int, string> dicBatteryModel = new Dictionary<int, string>
        {
            { 1, Class.Language.SelectLanguage("D_铅酸") },
            { 2, Class.Language.SelectLanguage("D_镍氢") },
            { 3, Class.Language.SelectLanguage("D_磷酸铁锂") },
            { 4, Class.Language.SelectLanguage("D_锰酸锂") },
            { 5, Class.Language.SelectLanguage("D_钴酸锂") },
            { 6, Class.Language.SelectLanguage("D_三元") },
            { 7, Class.Language.SelectLanguage("D_聚合物") },
            { 8, Class.Language.SelectLanguage("D_钛酸锂") },
            { 9, Class.Language.SelectLanguage("D_钠离子") }
        };

        /// <summary>
        /// Keys run 0–27 without gaps, then jump to 51; any code from 28 to 50 has no entry and
        /// fails the dictionary indexer. The text for entry 3 begins with a space.
        /// </summary>
        public Dictionary<int, string> controllerProtocolType = new Dictionary<int, string>
        {
            { 0, Class.Language.SelectLanguage("D_盲充无协议") },
            { 1, Class.Language.SelectLanguage("D_云酷铁塔V1.1") },
            { 2, Class.Language.SelectLanguage("D_铁塔V2.0") },
            { 3, " " + Class.Language.SelectLanguage("D_铁塔V3.0") + "、 客户E" + Class.Language.SelectLanguage("D_铁塔V3.0") },
            { 4, "客户A-铁塔V1.1" },
            { 5, "客户B-铁塔V1.5" },
            { 6, "客户C铁塔V1.1" },
            { 7, Class.Language.SelectLanguage("D_预留") + "7" },
            { 8, Class.Language.SelectLanguage("D_预留") + "8" },
            { 9, Class.Language.SelectLanguage("D_预留") + "9" },
            { 10, Class.Language.SelectLanguage("D_预留") + "10" },
            { 11, Class.Language.SelectLanguage("D_预留") + "11" },
            { 12, Class.Language.SelectLanguage("D_预留") + "12" },
            { 13, Class.Language.SelectLanguage("D_预留") + "13" },
            { 14, Class.Language.SelectLanguage("D_预留") + "14" },
            { 15, Class.Language.SelectLanguage("D_预留") + "15" },
            { 16, "客户D通讯协议V1.3" },
            { 17, Class.Language.SelectLanguage("D_预留") + "17" },
            { 18, Class.Language.SelectLanguage("D_预留") + "18" },
            { 19, Class.Language.SelectLanguage("D_预留") + "19" },
            { 20, Class.Language.SelectLanguage("D_预留") + "20" },
            { 21, Class.Language.SelectLanguage("D_预留") + "21" },
            { 22, Class.Language.SelectLanguage("D_预留") + "22" },
            { 23, Class.Language.SelectLanguage("D_预留") + "23" },
            { 24, Class.Language.SelectLanguage("D_预留") + "24" },
            { 25, Class.Language.SelectLanguage("D_预留") + "25" },
            { 26, Class.Language.SelectLanguage("D_预留") + "26" },
            { 27, Class.Language.SelectLanguage("D_预留") + "27" },
            { 51, Class.Language.SelectLanguage("D_客户定制协议-CJ41-01") }
        };

        /// <summary>
        /// Keys 0–5 with fixed Chinese text that is not passed through SelectLanguage.
        /// </summary>
        public Dictionary<int, string> controllerProtocol = new Dictionary<int, string>
        {
            { 0, "无" },
            { 1, "客户F485协议-A2.0" },
            { 2, "客户C中控485协议-V2.4" },
            { 3, "预留3" },
            { 4, "预留4" },
            { 5, "预留5" }
        };

        /// <summary>
        /// Keys 1–4 only, with no entry for 0.
        /// </summary>
        public Dictionary<int, string> controlProtocolType = new Dictionary<int, string>
        {
            { 1, "预留1" },
            { 2, "预留2" },
            { 3, "预留3" },
            { 4, "预留4" }
        };

        /// <summary>
        /// Two switch modes, with codes 1 and 2.
        /// </summary>
        public Dictionary<int, string> SwitchModelDic = new Dictionary<int, string>
        {
            { 1, "开关" },
            { 2, "负载" }
        };

        /// <summary>
        /// Shows the English tip when Language is 1 and the Chinese tip otherwise; the tip appears
        /// before anything is sent. CAN sends a single frame to ID 1874. RS485 runs the request on
        /// the pool through CallFunction without waiting, and 4G publishes the built frame. For any
        /// other connect style only the tip is shown.
        /// </summary>
        private void Button_Static_Current_Set_Click(object sender, EventArgs e)
        {
            if (Program.global_data.Language == 1)
            {
                ShowSuccessTip("The static current is being calibrated and the setting result will be returned later!",
                    1000, true);
            }
            else
            {
                ShowSuccessTip("静态电流正在校准中，稍后返回设置结果!", 1000, true);
            }
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1: //CAN
                    Process_Data_Task.CanSendData(1874,
                        new byte[] { (byte)'N', (byte)'V', 0x00, 0, 0, 0, 0 });
                    break;
                case 2: //RS485
                    Task.Run(() =>
                    {
                        CallFunction(new Action(() =>
                        {
                            Process_RS485_Data.Process_Set_Static_Current();
                        }));
                    });
                    break;
                case 3: //4G
                    NOVA_Mqtt.SendMqttData(Process_Basic.Process_Set_Static_Current());
                    break;
            }
        }
    }
}
