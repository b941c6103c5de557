/*
 * Runs an interactive test of 485 commands. The user types a hex command; the form converts it to
 * bytes, leaves it in the shared Program.MQTT_TO_485 object to be sent, and logs it with a 发：
 * prefix. A toggle button sets the shared isStartTestTbox flag, enables the input controls and
 * starts a background thread that polls TboxTextStr for replies. Each reply is taken from that
 * slot, trimmed to its payload bytes and appended to the log with a 收： prefix through Invoke.
 * Closing the form or turning the test off aborts the thread.
 */
using BradaVex.ConnectStyle_CAN;
using Sunny.UI;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BradaVex.Forms
{
    /// <summary>
    /// 485指令测试
    /// </summary>
    public class TBOXInfoTest : Form
    {
        /// <summary>
        /// 更新数据线程
        /// </summary>
        private Thread thread = null;

        private TableLayoutPanel tableLayoutPanel1;
        private UILabel uiLabel1;
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// uiTextBox1 takes the hex command to send; uiTextBox2 is the sent and received log that
        /// both the click handler and the worker thread append to.
        /// </summary>
        private UITextBox uiTextBox1;
        private UIButton uiButton1;
        private UITextBox uiTextBox2;
        private UIButton uiButton2;

        /// <summary>
        /// Holds the reply last taken from the shared slot; only the worker thread writes it.
        /// </summary>
        string TboxReply = "";

        private System.ComponentModel.IContainer components = null;

        public TBOXInfoTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体显示事件
        /// </summary>
        private void TBOXInfoTest_Load(object sender, EventArgs e)
        {
            // The test flag is shared and outlives this form, so the controls follow it when the
            // form is opened again, and the update thread that closing ended starts again.
            if(Program.MQTT_TO_485.isStartTestTbox)
            {
                uiButton1.Enabled = true; //发送按钮
                uiTextBox1.Enabled = true;  //发送文本框
                uiLabel1.Enabled = true;  //文本标签
                thread = new Thread(new ThreadStart(UpdateDisplay));
                thread.IsBackground = true;
                thread.Start();
                uiButton2.Text = "断开测试"; //开始测试按钮
                uiTextBox2.Enabled = true;  //数据显示框
            }
            else
            {
                uiButton1.Enabled = false; //发送按钮
                uiTextBox1.Enabled = false;  //发送文本框
                uiLabel1.Enabled = false;  //文本标签
                // The log box is left in whatever state the designer or an earlier toggle set,
                // which starts as disabled.
                uiButton2.Text = "开始测试"; //开始测试按钮
            }

        }

        /// <summary>
        /// 更新页面显示数据
        /// </summary>
        public void UpdateDisplay()
        {
            // Polls with no wait between passes and never breaks out; the loop ends only when the
            // thread is aborted.
            while (true)
            {
                // Replies are handled only once the log holds text, so a reply that arrives before
                // the first send stays in TboxTextStr until then. The log is read on the UI thread.
                if ((int)uiTextBox2.Invoke(new Func<int>(() => uiTextBox2.Text.Length)) > 0)
                {
                    // On the worker thread this is always true, so both blocks run; if
                    // UpdateDisplay ran on the UI thread they would be skipped.
                    if (uiTextBox2.InvokeRequired)
                    {
                        Action<string> actionDelegate = (x) =>
                        {
                            //滑动到底部
                            uiTextBox2.SelectionStart = uiTextBox2.Text.Length;
                            uiTextBox2.ScrollToCaret();
                        };
                        // The delegate ignores its argument, so the empty string only satisfies
                        // the Action<string> signature.
                        this.uiTextBox2.Invoke(actionDelegate, "");
                    }

                    if (Program.MQTT_TO_485.TboxTextStr != null)
                    {
                        if (uiTextBox2.InvokeRequired)
                        {
                            // The reply is taken and cleared at once, so one the receiver stores
                            // meanwhile is kept for the next pass.
                            TboxReply = Interlocked.Exchange(ref Program.MQTT_TO_485.TboxTextStr, null);
                            Action<string> actionDelegate = (x) =>
                            {
                                //显示接收数据
                                this.uiTextBox2.Text += "收：" + x + Environment.NewLine;
                            };
                            string replyHex = "";
                            // The first 8 and last 2 bytes are dropped. For example, a 12-byte
                            // reply gives i = 0 and 1, which shows bytes 8 and 9. A reply of 10
                            // bytes or fewer logs an empty 收： line.
                            for (int i = 0; i < strToHexByte(TboxReply).Length - 10; i++)
                            {
                                replyHex += strToHexByte(TboxReply)[i + 8].ToString("x2");
                            }
                            this.uiTextBox2.Invoke(actionDelegate, replyHex);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// string hex字符串转Byte字节数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        private byte[] strToHexByte(string hexString)
        {
            // Spaces are removed first, so "01 0A" and "010A" both give 01 0A. An odd-length
            // string gets a trailing space, which the loop strips, so its last digit stands alone:
            // "010A3" gives 01 0A 03. A non-hex pair makes Convert.ToByte throw FormatException.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2).Replace(" ", ""), 16);
            return returnBytes;
        }

        /// <summary>
        /// 发送按钮事件
        /// </summary>
        private void uiButton1_Click(object sender, EventArgs e)
        {
            try
            {
                if (uiTextBox1.Text.Length == 0)
                {
                    Process_CAN_Data.uIPage.ShowInfoTip("请输入正确的485指令", 1000, true); //先输入需要发送的数据
                }
                else
                {
                    // Scrolls to the end before appending, so the caret is on the last line.
                    uiTextBox2.SelectionStart = uiTextBox2.Text.Length;//滚动到光标处
                    uiTextBox2.ScrollToCaret();//向光标处弹动
                    string sentHex = "";
                    // This item is set before parsing. If the input is not hex, it stays set while
                    // TboxSendData keeps its previous bytes, and the empty catch hides the error.
                    Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.CurrentCalibration;
                    Program.MQTT_TO_485.TboxSendData = strToHexByte(uiTextBox1.Text.Trim());
                    // The command is parsed a second time here; the count equals the length of the
                    // TboxSendData array.
                    Program.MQTT_TO_485.TboxSendDataNumber = (strToHexByte(uiTextBox1.Text.Trim())).Length;
                    for (int x = 0; x < Program.MQTT_TO_485.TboxSendDataNumber; x++)
                    {
                        sentHex += Program.MQTT_TO_485.TboxSendData[x].ToString("x2");
                    }
                    this.uiTextBox2.Text += "发：" + sentHex + Environment.NewLine;//发送数据
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        private void TBOXInfoTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The update thread touches this form's controls, so it ends with the form; Load starts
            // it again while the test is still on.
            if (thread != null && thread.IsAlive == true)
            {
                thread.Abort();
            }
            // Shows a box with no text before closing; FormClosed shows another one.
            MessageBox.Show("");
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        private void TBOXInfoTest_FormClosed(object sender, FormClosedEventArgs e)
        {
            MessageBox.Show("");
        }

        /// <summary>
        /// 开始测试按钮
        /// </summary>
        private void uiButton2_Click(object sender, EventArgs e)
        {
            if (!Program.MQTT_TO_485.isStartTestTbox)
            {
                Program.MQTT_TO_485.isStartTestTbox = true;
                uiButton1.Enabled = true; //发送按钮
                uiTextBox1.Enabled = true;  //发送文本框
                uiLabel1.Enabled = true;  //文本标签
                // Each start creates a new thread, because an aborted thread cannot be restarted.
                thread = new Thread(new ThreadStart(UpdateDisplay));
                thread.IsBackground = true;
                thread.Start();
                //按钮状态
                uiButton2.Text = "断开测试"; //开始测试按钮
                uiTextBox2.Enabled = true;  //数据显示框
            }
            else
            {
                Program.MQTT_TO_485.isStartTestTbox = false;
                uiButton1.Enabled = false; //发送按钮
                uiTextBox1.Enabled = false;  //发送文本框
                uiLabel1.Enabled = false;  //文本标签
                // UpdateDisplay never returns on its own, so the worker ends only here or when the
                // process exits.
                if (thread != null && thread.IsAlive == true)
                {
                    thread.Abort();
                }
                //按钮状态
                uiButton2.Text = "开始测试"; //开始测试按钮
                uiTextBox2.Enabled = false;  //数据显示框
            }
        }

        /// <summary>
        /// components is disposed only on an explicit Dispose, not from a finalizer; the base call
        /// releases the form and its controls.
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
        /// An outer table with rows of 10% and 90% holds a one-row table of label, input, send and
        /// toggle, with the log below. The send controls and log start disabled, and Load replaces
        /// the toggle text in both of its branches.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.uiButton2 = new UIButton();
            this.uiLabel1 = new UILabel();
            this.uiTextBox1 = new UITextBox();
            this.uiButton1 = new UIButton();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.uiTextBox2 = new UITextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.04348F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60.86956F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.04348F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.04348F));
            this.tableLayoutPanel1.Controls.Add(this.uiButton2, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.uiLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.uiTextBox1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.uiButton1, 2, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(794, 39);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // uiButton2
            // 
            this.uiButton2.Cursor = Cursors.Hand;
            this.uiButton2.Dock = DockStyle.Fill;
            this.uiButton2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiButton2.Location = new Point(692, 3);
            this.uiButton2.MinimumSize = new Size(1, 1);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.Size = new Size(99, 33);
            this.uiButton2.TabIndex = 3;
            this.uiButton2.Text = "开启测试";
            this.uiButton2.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiButton2.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.uiButton2.Click += new EventHandler(this.uiButton2_Click);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Anchor = AnchorStyles.None;
            this.uiLabel1.Enabled = false;
            this.uiLabel1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiLabel1.Location = new Point(7, 8);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new Size(88, 23);
            this.uiLabel1.TabIndex = 0;
            this.uiLabel1.Text = "发送参数";
            this.uiLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.uiLabel1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiTextBox1
            // 
            this.uiTextBox1.Cursor = Cursors.IBeam;
            this.uiTextBox1.Dock = DockStyle.Fill;
            this.uiTextBox1.Enabled = false;
            this.uiTextBox1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBox1.Location = new Point(107, 5);
            this.uiTextBox1.Margin = new Padding(4, 5, 4, 5);
            this.uiTextBox1.MinimumSize = new Size(1, 16);
            this.uiTextBox1.Name = "uiTextBox1";
            this.uiTextBox1.ShowText = false;
            this.uiTextBox1.Size = new Size(475, 29);
            this.uiTextBox1.TabIndex = 1;
            this.uiTextBox1.TextAlignment = ContentAlignment.MiddleLeft;
            this.uiTextBox1.Watermark = "";
            this.uiTextBox1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiButton1
            // 
            this.uiButton1.Cursor = Cursors.Hand;
            this.uiButton1.Dock = DockStyle.Fill;
            this.uiButton1.Enabled = false;
            this.uiButton1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiButton1.Location = new Point(589, 3);
            this.uiButton1.MinimumSize = new Size(1, 1);
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.Size = new Size(97, 33);
            this.uiButton1.TabIndex = 2;
            this.uiButton1.Text = "发送";
            this.uiButton1.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiButton1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.uiButton1.Click += new EventHandler(this.uiButton1_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.uiTextBox2, 0, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 90F));
            this.tableLayoutPanel2.Size = new Size(800, 450);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // uiTextBox2
            // 
            this.uiTextBox2.Cursor = Cursors.IBeam;
            this.uiTextBox2.Dock = DockStyle.Fill;
            this.uiTextBox2.Enabled = false;
            this.uiTextBox2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uiTextBox2.Location = new Point(4, 50);
            this.uiTextBox2.Margin = new Padding(4, 5, 4, 5);
            this.uiTextBox2.MinimumSize = new Size(1, 16);
            this.uiTextBox2.Multiline = true;
            this.uiTextBox2.Name = "uiTextBox2";
            this.uiTextBox2.ShowScrollBar = true;
            this.uiTextBox2.ShowText = false;
            this.uiTextBox2.Size = new Size(792, 395);
            this.uiTextBox2.TabIndex = 1;
            this.uiTextBox2.TextAlignment = ContentAlignment.MiddleLeft;
            this.uiTextBox2.Watermark = "";
            this.uiTextBox2.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // TBOXInfoTest
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "TBOXInfoTest";
            this.Text = "TBOXInfoTest";
            this.FormClosing += new FormClosingEventHandler(this.TBOXInfoTest_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.TBOXInfoTest_FormClosed);
            this.Load += new EventHandler(this.TBOXInfoTest_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
