/*
 * Builds a WinForms page that shows 4G module data and settings in one box per group id, and sends
 * read and write requests for a group over RS485 or MQTT depending on the connection style. The
 * constructor fills BmsGetParClassList with each group's row names, then builds a box per group
 * whose rows are registered in showParValueControls, so write frames later read the user's values
 * back by row position. Read buttons hand the group id to Process_RS485_Data; set buttons and the
 * restart button build a write frame through ParValueFrame, which packs the group's fields and
 * wraps them with InitSetParBlock. On the serial link each request runs inside CallFunction, which
 * pauses the shared polling flags around it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Threading;
using BradaVex;
using System.Drawing;
using BradaVex.ConnectStyle_RS485;
using BradaVex.Class;
using BradaVex.ConnectStyle_4G;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace BradaVex.Forms
{
    public class Fourth_Generation : Form
    {
        /// <summary>
        /// Set by the constructor to the instance being built; ParValueFrame and IntSetMqttOrTcp
        /// read row values through this field rather than through this, so they see the most
        /// recently constructed form.
        /// </summary>
        public static Fourth_Generation fourth_Generation;
        private Sunny.UI.UIPanel uiPanel1;
        private Panel panel7;
        private TableLayoutPanel tableLayoutPanel1;
        private Sunny.UI.UIButton BtnReseet;
        /// <summary>
        /// Keyed by group id. Groups 1 to 6 only get a read button; 120 to 126 also get a set
        /// button. The order of entries in each list fixes the row index that the frame builders
        /// use.
        /// </summary>
        public Dictionary<byte, List<BmsGetParClass>> BmsGetParClassList=new Dictionary<byte, List<BmsGetParClass>>();//存放BMS信息
        /// <summary>
        /// Holds the row controls for each group in the same order as BmsGetParClassList, so index
        /// 0 is the first row of a group. For groups 122 to 126 that is enable state, then port,
        /// protocol type and domain.
        /// </summary>
        public Dictionary<byte, List<UserControl4GInfo>> showParValueControls = new Dictionary<byte, List<UserControl4GInfo>>();//存放参数区数据组件
        /// <summary>
        /// Every group starts at true. The same dictionary instance is handed to each row control,
        /// and a read click sets its group back to true.
        /// </summary>
        public Dictionary<byte, bool> IsUpdateValue2Group = new Dictionary<byte, bool>();//标记数据一次性更新，防止刷新
        private System.ComponentModel.IContainer components = null;

        public Fourth_Generation()
        {
            fourth_Generation = this;
            InitializeComponent();

            panel7.Dock = DockStyle.Fill;
            panel7.Padding = new Padding(3);

            // Needs panel7, so it must run after InitializeComponent.
            IntiBmsGetParClass();
        }
        //初始化BMS信息数据结构
        public void IntiBmsGetParClass()
        {
            // Most lists end with an empty, disabled entry that adds one blank row under the real
            // fields. The satellite group is built without one.
            List<BmsGetParClass> LBsLocationState_List = new List<BmsGetParClass>() { new BmsGetParClass("LBS 定位是否可用", "-", true), new BmsGetParClass("LBS 定位精度", "-", true), new BmsGetParClass("LBS 定位时间戳", "-", true), new BmsGetParClass("LBS 经度", "-", true), new BmsGetParClass("LBS 纬度", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> GPSLocationState_List = new List<BmsGetParClass>() { new BmsGetParClass("GPS定位是否可用", "-", true), new BmsGetParClass("GPS定位卫星数", "-", true), new BmsGetParClass("GPS 信号强度", "-", true), new BmsGetParClass("GPS PDOP", "-", true), new BmsGetParClass("GPS HDOP", "-", true), new BmsGetParClass("GPS VDOP", "-", true), new BmsGetParClass("GPS 速度", "-", true), new BmsGetParClass("GPS 经度", "-", true), new BmsGetParClass("GPS 纬度", "-", true), new BmsGetParClass("海拔高度", "-", true), new BmsGetParClass("GPS 行驶里程", "-", true), new BmsGetParClass("GPS 定位时间戳", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> CurrentGpsLocationState_List = new List<BmsGetParClass>() { new BmsGetParClass("系统当前经度", "-", true), new BmsGetParClass("系统当前纬度", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> IsAbleUploadMessageToPlatform_List = new List<BmsGetParClass>() {new BmsGetParClass("MQTT1连接客户平台状态", "-", true), new BmsGetParClass("MQTT2连接客户平台状态", "-", true), new BmsGetParClass("MQTT3连接客户平台状态", "-", true), new BmsGetParClass("TCP1连接客户平台状态", "-", true), new BmsGetParClass("TCP2连接客户平台状态", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> GPS_LBS_Location_Sum_Satellite = new List<BmsGetParClass>() { new BmsGetParClass("GPS定位总卫星数据", "-", true), new BmsGetParClass("GPS搜索总卫星数据", "-", true) };

            // Adds a PRN row and an SNR row for each of 64 satellites, so group 6 has 2 + 128 =
            // 130 rows.
            for (int i = 0; i < 64; i++)
            {
                GPS_LBS_Location_Sum_Satellite.Add(new BmsGetParClass(string.Format("可见卫星{0}PRN号", i + 1), "-", true));
                GPS_LBS_Location_Sum_Satellite.Add(new BmsGetParClass(string.Format("可见卫星{0}SNR值", i + 1), "-", true));
            }
            List<BmsGetParClass> ProjectNumber_List = new List<BmsGetParClass>() { new BmsGetParClass("项目号", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> APN_Item_List = new List<BmsGetParClass>() { new BmsGetParClass("APN接入点", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> MQTT1_List = new List<BmsGetParClass>() { new BmsGetParClass("MQTT1启用状态", "-", true), new BmsGetParClass("MQTT1端口", "-", true), new BmsGetParClass("MQTT1协议类型", "-", true), new BmsGetParClass("MQTT1域名", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> MQTT2_List = new List<BmsGetParClass>() { new BmsGetParClass("MQTT2启用状态", "-", true), new BmsGetParClass("MQTT2端口", "-", true), new BmsGetParClass("MQTT2协议类型", "-", true), new BmsGetParClass("MQTT2域名", "-", true) , new BmsGetParClass("", "", false) };
            List<BmsGetParClass> MQTT3_List = new List<BmsGetParClass>() { new BmsGetParClass("MQTT3启用状态", "-", true), new BmsGetParClass("MQTT3端口", "-", true), new BmsGetParClass("MQTT3协议类型", "-", true), new BmsGetParClass("MQTT3域名", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> TCP1_List = new List<BmsGetParClass>() { new BmsGetParClass("TCP1启用状态", "-", true), new BmsGetParClass("TCP1端口", "-", true), new BmsGetParClass("TCP1协议类型", "-", true), new BmsGetParClass("TCP1域名", "-", true), new BmsGetParClass("", "", false) };
            List<BmsGetParClass> TCP2_List = new List<BmsGetParClass>() { new BmsGetParClass("TCP2启用状态", "-", true), new BmsGetParClass("TCP2端口", "-", true), new BmsGetParClass("TCP2协议类型", "-", true), new BmsGetParClass("TCP2域名", "-", true), new BmsGetParClass("", "", false) };

            BmsGetParClassList.Add(1, new List<BmsGetParClass> { new BmsGetParClass("IMEI", "-", true), new BmsGetParClass("ICCID", "-", true), new BmsGetParClass("IMSI", "-", true), new BmsGetParClass("4G软件大版本", "-", true), new BmsGetParClass("4G软件小版本", "-", true), new BmsGetParClass("4G硬件版本", "-", true), new BmsGetParClass("模组版本号", "-", true), new BmsGetParClass("PDP激活状态", "-", true), new BmsGetParClass("SIM卡识别状态", "-", true), new BmsGetParClass("CSQ","-",true), new BmsGetParClass("4G系统时间戳","-",true),new BmsGetParClass("", "", false) });
            BmsGetParClassList.Add(2, LBsLocationState_List);
            BmsGetParClassList.Add(3, GPSLocationState_List);
            BmsGetParClassList.Add(4, CurrentGpsLocationState_List);
            BmsGetParClassList.Add(5, IsAbleUploadMessageToPlatform_List);
            BmsGetParClassList.Add(6, GPS_LBS_Location_Sum_Satellite);
            BmsGetParClassList.Add(120, ProjectNumber_List);
            BmsGetParClassList.Add(121, APN_Item_List);
            BmsGetParClassList.Add(122, MQTT1_List);
            BmsGetParClassList.Add(123, MQTT2_List);
            BmsGetParClassList.Add(124, MQTT3_List);
            BmsGetParClassList.Add(125, TCP1_List);
            BmsGetParClassList.Add(126, TCP2_List);

            //填充系统信息页
            FlowLayoutPanel flowpanel = new FlowLayoutPanel();
            flowpanel.Dock = DockStyle.Fill;
            flowpanel.FlowDirection = FlowDirection.LeftToRight;
            flowpanel.WrapContents = true;
            flowpanel.AutoScroll = true;
            flowpanel.Padding = new Padding(5);
            flowpanel.Margin = new Padding(0);
            flowpanel.BackColor = SystemColors.ControlLight;

            panel7.Controls.Add(flowpanel);
            foreach (var item in BmsGetParClassList)
            {
                //1,添加信息分组主标题
                showParValueControls.Add(item.Key, new List<UserControl4GInfo> { });

                // Every group gets the same fixed 300 by 300 box, so long groups such as group 6
                // scroll inside the box through the AutoScroll table below.
                GroupBox group = new GroupBox
                {
                    Text = $"分组 {item.Key}",
                    Font = new System.Drawing.Font("微软雅黑", 8, System.Drawing.FontStyle.Bold), // 调大字体
                    ForeColor = Color.FromArgb(50, 50, 50),
                    Width = 300,
                    Height = 300,
                    Margin = new Padding(5, 5, 5, 10),
                    Padding = new Padding(5, 3, 5, 5),
                    BackColor = Color.White
                };

                // Panel 容器用于包含按钮、输入框和值显示框
                Panel panel = new Panel
                {
                    Dock = DockStyle.Fill,
                    Padding = new Padding(2)
                };
                group.Controls.Add(panel);

                //2,添加标题下的读写等 button
                Panel buttonPanel = new Panel
                {
                    Dock = DockStyle.Top,
                    Height = 30,
                    Margin = new Padding(0, 0, 0, 5)
                };
                panel.Controls.Add(buttonPanel);

                Button btnRead = new Button
                {
                    Text = "读取",
                    Size = new Size(70, 25),
                    Location = new Point(10, 2),
                    Font = new System.Drawing.Font("微软雅黑", 8),
                    ForeColor = Color.White,
                    BackColor = Color.FromArgb(70, 130, 180),
                    FlatStyle = FlatStyle.Flat,
                    FlatAppearance = { BorderSize = 0, MouseOverBackColor = Color.FromArgb(50, 110, 160), MouseDownBackColor = Color.FromArgb(90, 150, 200) },
                    Cursor = Cursors.Hand,
                    Tag = item.Key
                };
                btnRead.Click += BtnRead_Click;
                buttonPanel.Controls.Add(btnRead);

                // Only groups 120 to 126 pass this test; those are the groups for which
                // ParValueFrame builds a write frame.
                if (item.Key > 119)
                {
                    Button btnSet = new Button
                    {
                        Text = "设置",
                        Size = new Size(70, 25),
                        Location = new Point(90, 2),
                        Font = new System.Drawing.Font("微软雅黑", 8),
                        ForeColor = Color.White,
                        BackColor = Color.FromArgb(46, 139, 87),
                        FlatStyle = FlatStyle.Flat,
                        FlatAppearance = { BorderSize = 0, MouseOverBackColor = Color.FromArgb(36, 119, 67), MouseDownBackColor = Color.FromArgb(56, 159, 97) },
                        Cursor = Cursors.Hand,
                        Tag = item.Key
                    };
                    btnSet.Click += BtnSet_Click;
                    buttonPanel.Controls.Add(btnSet);
                }

                //3,主体表格内容添加
                TableLayoutPanel tableValuePanel = new TableLayoutPanel
                {
                    Dock = DockStyle.Fill,
                    AutoScroll = true,
                    Padding = new Padding(2),
                    Margin = new Padding(0),
                    ColumnCount = 1
                };
                // Add throws on a duplicate key, but the keys come from the dictionary being
                // enumerated, so each key is added once.
                IsUpdateValue2Group.Add(item.Key, true);
                tableValuePanel.ColumnStyles.Clear();
                tableValuePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                panel.Controls.Add(tableValuePanel);

                // 确保行数从 0 开始，便于动态增加
                tableValuePanel.RowStyles.Clear();
                tableValuePanel.RowCount = 0;

                // 遍历信息列表动态增加行
                int row = 0;
                // Rows are numbered from 1 and each gets a fixed height of 26 pixels.
                foreach (var info in item.Value)
                {
                    row++;

                    tableValuePanel.RowCount = row;
                    tableValuePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26));

                    // Each control gets the group id and the shared flag dictionary along with its
                    // initial name, value and enabled state.
                    UserControl4GInfo infoControl = new UserControl4GInfo(info.Name, info.Value, item.Key, IsUpdateValue2Group, info.IsEnable)
                    {
                        Dock = DockStyle.Fill,
                        Height = 26,
                        Font = new System.Drawing.Font("微软雅黑", 8),
                        Visible = true
                    };

                    infoControl.BringToFront();

                    infoControl.Width = tableValuePanel.Width - 10;
                    tableValuePanel.Controls.Add(infoControl, 0, row);

                    //b添加到控件数组中，到时可以根据类型临时收发指令来获取删除数据
                    showParValueControls[item.Key].Add(infoControl);
                }

                // 添加一个额外的行用于并在结尾添加空白区域，以确保整体布局顺利填充
                tableValuePanel.RowCount++;
                // A final row at 100 percent takes the leftover height, so the fixed 26-pixel rows
                // stay packed at the top.
                tableValuePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

                // 强制刷新布局
                tableValuePanel.PerformLayout();
                tableValuePanel.Invalidate();

                // 确保滚动条显示和渲染
                tableValuePanel.ScrollControlIntoView(tableValuePanel.Controls[0]);

                flowpanel.Controls.Add(group);
            }

            //重绘布局
            flowpanel.PerformLayout();
            flowpanel.AutoScrollPosition = new Point(0, 0);
        }

        /// <summary>
        /// Pauses the periodic RS485 polling around a single request so the request's frame and its
        /// reply do not interleave with it. The flags are set back after a further one-second wait,
        /// also when action throws, once the last of the calls running at the same time has ended.
        /// </summary>
        private static int callsRunning;
        static void CallFunction (Action action)
        {
            // The counter lets overlapping requests share one pause. Each call clears the flags on
            // entry, and only the call that brings the count back to zero restores them.
            Interlocked.Increment(ref callsRunning);
            Process_RS485_Data.isDatail_Info_Update = true;
            Program.global_data._485isSend = false; // 禁止基础循环发送
            // Leaves one second between stopping the periodic sending and issuing the request.
            Thread.Sleep(1000);
            try
            {
                action(); // 执行请求操作
                // Keeps the periodic sending stopped for a further second after the request
                // returns, giving the reply time to arrive.
                Thread.Sleep(1000);
            }
            finally
            {
                // The finally block runs even when action throws, so a failing request still
                // decrements the counter and can restore polling.
                if (Interlocked.Decrement(ref callsRunning) == 0)
                {
                    Program.global_data._485isSend = true; // 恢复发送
                    Process_RS485_Data.isDatail_Info_Update = false;
                }
            }
        }
        /// <summary>
        /// The button Tag holds the group id as a boxed byte, so the cast to byte succeeds.
        /// </summary>
        private void BtnRead_Click(object sender, EventArgs e)
        {
            byte groupId = (byte)((Button)sender).Tag;
            IsUpdateValue2Group[groupId] = true;
            //本地连接
            switch (Program.global_data.Upper_Connect_Style)
            {
                // Connection style 1 sends nothing for a read.
                case 1:
                    // Handle coordination mode connection
                    break;
                case 2:
                    //串口连接
                    // Handle standalone mode connection

                    Task.Run(() =>
                    {

                        CallFunction(() => Process_RS485_Data.Process_Read_4G_Info(groupId));

                    });
                    break;
                case 3:

                    // Handle bypass mode connection
                    //发送订阅信息
                    NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_4G_Info(groupId));
                    break;
            }
        }


        /// <summary>
        /// Writes the frame straight to the serial port. A group for which ParValueFrame has no
        /// case returns null, and then nothing is written.
        /// </summary>
        public void SetParValue(byte index) {
            byte[] cmdbuff = ParValueFrame(index);
            if (cmdbuff != null)
                Program.RS485_comm.Write(cmdbuff, 0, cmdbuff.Length);
        }

        /// <summary>
        /// The write frame for one group, or null for a group with no case; the 4G link sends the
        /// same frame as hex.
        /// </summary>
        public byte[] ParValueFrame(byte index) {
            // Group 0 is not a displayed group; only the restart button uses it, with a one-byte
            // payload. Groups 120 and 121 send the text of their first row. Groups 122 to 126
            // share one layout built by IntSetMqttOrTcp.
            switch (index)
            {
                case 0:

                    byte[] restartCommand = new byte[1];
                    restartCommand[0] = 0x22;
                    return InitSetParBlock(0, restartCommand);
                case 120:
                    // Encoding.ASCII replaces characters outside ASCII with '?', so the payload
                    // length equals the text length.
                    byte[] projectNumber = System.Text.Encoding.ASCII.GetBytes(fourth_Generation.showParValueControls[index][0].Value);

                    return InitSetParBlock(index, projectNumber);
                case 121:
                    byte[] apnbuff = System.Text.Encoding.ASCII.GetBytes(fourth_Generation.showParValueControls[index][0].Value);

                    return InitSetParBlock(index, apnbuff);
                case 122:
                    //0启用状态 1端口号 2协议类型 3域名
                    return IntSetMqttOrTcp(index, 125);
                case 123:
                    return IntSetMqttOrTcp(index, 125);
                case 124:
                    return IntSetMqttOrTcp(index, 125);
                case 125:
                    return IntSetMqttOrTcp(index, 4);
                case 126:
                    return IntSetMqttOrTcp(index,4);

            }
            return null;
        }

        //0启用状态 1端口号 2协议类型 3域名

        byte[] IntSetMqttOrTcp(byte datagroup,int cmdlen) {
            // Convert.ToInt32 throws on text that is not a number. The port is then split
            // big-endian, high byte first: 1883 gives 0x07 then 0x5B. Values above 65535 lose
            // their upper bits.
            int portValue =System.Convert.ToInt32( fourth_Generation.showParValueControls[datagroup][1].Value);
            byte[] domainValue = System.Text.Encoding.ASCII.GetBytes(fourth_Generation.showParValueControls[datagroup][3].Value);

            // Four fixed bytes come before the domain. For enable "1", port "1883", protocol "0"
            // and domain "a.b" the payload is 01 07 5B 00 followed by the three domain bytes,
            // seven bytes in all.
            byte[] cmd = new byte[domainValue.Length + 4];

            //数组赋值
            cmd[0] = System.Convert.ToByte(fourth_Generation.showParValueControls[datagroup][0].Value);
            cmd[1] = (byte)((portValue >> 8) & 0xFF);
            cmd[2] = (byte)(portValue & 0xFF);
            cmd[3] = System.Convert.ToByte(fourth_Generation.showParValueControls[datagroup][2].Value);

            //动态字符
            for (int i = 0; i < domainValue.Length; i++)
            {
                cmd[i + 4] = domainValue[i];
            }



            return InitSetParBlock(datagroup, cmd);
        
        }
        //封帧函数
        public byte[] InitSetParBlock(byte index, byte[] cmd)
        {

            // The frame has 7 header bytes, then the payload, then one checksum byte and CR LF, so
            // its length is the payload length plus 10.
            byte[] cmdbuff = new byte[cmd.Length + 10]; // 打包数据帧总长度
            cmdbuff[0] = 0xCC;
            cmdbuff[1] = 0xDD;
            // Byte 2 carries the whole frame length and byte 6 the payload length. Both casts keep
            // only the low eight bits.
            cmdbuff[2] = (byte)cmdbuff.Length;
            cmdbuff[3] = 0x05;
            cmdbuff[4] = index;
            cmdbuff[5] = 0x57; // 0x61=97 a 读取 0x57=87 W 写入
            cmdbuff[6] = (byte)cmd.Length; // 数据长度

            //第7个字节的位置长度
            for (int i = 0; i < cmd.Length; i++)
            {
                cmdbuff[7 + i] = cmd[i];
            }

            cmdbuff[cmdbuff.Length - 2] = 0x0D; // 帧尾 \r
            cmdbuff[cmdbuff.Length - 1] = 0x0A; // 帧尾 \n

            //字符求和，不含帧尾两位
            for (int i = 0; i < cmdbuff.Length - 3; i++)
            {
                cmdbuff[cmdbuff.Length - 3] += cmdbuff[i];
            }

            return cmdbuff;
        }

        private void BtnSet_Click(object sender, EventArgs e)
        {
            // As with reads, the Tag holds the group id of the box the button belongs to.
            byte groupId = (byte)((Button)sender).Tag;

            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1:
                    // Handle coordination mode connection
                    break;
                case 2:
                    // 串口连接
                    Task.Run(() =>
                    {
                        //设置
                        CallFunction(() => SetParValue(groupId));
                    });
                    break;
                case 3:
                    // Handle bypass mode connection
                    byte[] frame;
                    // Building the frame here catches the parse exceptions from Convert, shows a
                    // localized failure tip and sends nothing.
                    try { frame = ParValueFrame(groupId); }
                    catch (Exception) { ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowErrorTip(Language.SelectLanguage("C_失败提示")); break; }
                    if (frame != null)
                        NOVA_Mqtt.SendMqttData(BitConverter.ToString(frame).Replace("-", ""));
                    break;
            }
        }

        private void BtnReseet_Click(object sender, EventArgs e)
        {           
            // Unlike the group buttons, this call runs CallFunction on the click's own thread, and
            // it always writes over the serial port whatever the connection style.
            CallFunction(() => SetParValue(0));       
        }

        private void panel7_Paint(object sender, PaintEventArgs e)
        {

        }

        private void Fourth_Generation_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out panel7 over the whole form, above a 40-pixel row that holds the restart button
        /// on the right. The group boxes are added to panel7 later by IntiBmsGetParClass.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel7 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BtnReseet = new Sunny.UI.UIButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel7
            // 
            this.panel7.AutoScroll = true;
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(3, 3);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(952, 404);
            this.panel7.TabIndex = 63;
            this.panel7.Paint += new System.Windows.Forms.PaintEventHandler(this.panel7_Paint);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel7, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.BtnReseet, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(958, 450);
            this.tableLayoutPanel1.TabIndex = 64;
            // 
            // BtnReseet
            // 
            this.BtnReseet.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.BtnReseet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnReseet.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnReseet.Location = new System.Drawing.Point(855, 413);
            this.BtnReseet.MinimumSize = new System.Drawing.Size(1, 1);
            this.BtnReseet.Name = "BtnReseet";
            this.BtnReseet.Size = new System.Drawing.Size(100, 34);
            this.BtnReseet.TabIndex = 64;
            this.BtnReseet.Text = "\u007F重启";
            this.BtnReseet.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnReseet.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.BtnReseet.Click += new System.EventHandler(this.BtnReseet_Click);
            // 
            // Fourth_Generation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(958, 450);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Fourth_Generation";
            this.Text = "Fourth_Generation";
            this.Load += new System.EventHandler(this.Fourth_Generation_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

}
