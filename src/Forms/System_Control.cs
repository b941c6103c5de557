/*
 * Builds a control page of grouped buttons. Each click handler passes a frame-building call from
 * Process_RS485_Data to Send, which chooses the link by Program.global_data.Upper_Connect_Style:
 * style 2 runs the call, style 3 publishes the string it returns through NOVA_Mqtt, and any other
 * style sends nothing. The constructor creates every control in code and stores the instance in
 * the static system_Control, which gives other code access to the public status labels.
 * UpdateBuzzerStatus moves a label write onto the label's own thread before it sets the text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_RS485;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 系统控制: 关机、4G在线查询、蜂鸣器、均衡开关与驱动控制。蜂鸣器状态(0x6C)与各节均衡状态(0xB6)
    /// 由 CircularBuffer 写入 Buzzer、BalanceList 和 TxtBalanceStatus。
    /// </summary>
    public partial class System_Control : UIPage
    {
        /// <summary>
        /// Holds the most recently constructed page. It stays null until a page is built, and a
        /// second page replaces the first as the target of outside writes.
        /// </summary>
        public static System_Control system_Control;
        public UILabel Buzzer = new UILabel();
        public UILabel TxtBalanceStatus = new UILabel();
        /// <summary>
        /// 每节一个指示，均衡中为绿色。0xB6 的 32 位逐位写入，所以固定 32 个。
        /// </summary>
        public List<UILabel> BalanceList = new List<UILabel>();

        public UIButton BtnShutdown, Btn4GOnline, BtnBuzzerOn, BtnBuzzerOff, BtnBuzzerStatus, BtnBalanceOn, BtnBalanceOff, BtnMosOn, BtnMosOff, BtnMosExit;
        /// <summary>
        /// 驱动1-6的开、关按钮，依次为 1开、1关、2开……
        /// </summary>
        public List<UIButton> BtnDrivers = new List<UIButton>();

        /// <summary>
        /// Fills the page and scrolls when the groups do not fit. AddGroup appends each group in
        /// creation order, so the order of calls in the constructor is the order on screen.
        /// </summary>
        private readonly UIFlowLayoutPanel flowPanel = new UIFlowLayoutPanel();

        public System_Control()
        {
            system_Control = this;
            Text = Language.SelectLanguage("F_系统控制");
            flowPanel.Dock = DockStyle.Fill;
            flowPanel.AutoScroll = true;
            Controls.Add(flowPanel);

            FlowLayoutPanel basic = AddGroup("SC_基本控制", 300, 130);
            // Method groups fit Send's Func<string> directly. Calls that need an argument are
            // wrapped in lambdas below.
            BtnShutdown = AddButton(basic, "SC_关机", (s, e) => Send(Process_RS485_Data.Process_CloseBms));
            Btn4GOnline = AddButton(basic, "SC_4G查询是否在线", (s, e) => Send(Process_RS485_Data.MqttProcess_5SWarkUp));

            FlowLayoutPanel buzzer = AddGroup("SC_蜂鸣器", 300, 130);
            Buzzer.AutoSize = true;
            buzzer.Controls.Add(Buzzer);
            BtnBuzzerOn = AddButton(buzzer, "SC_蜂鸣器开", (s, e) => Send(() => Process_RS485_Data.Process_OpenBuzzer(1)));
            BtnBuzzerOff = AddButton(buzzer, "SC_蜂鸣器关", (s, e) => Send(() => Process_RS485_Data.Process_OpenBuzzer(0)));
            BtnBuzzerStatus = AddButton(buzzer, "SC_蜂鸣器状态查询", (s, e) => Send(Process_RS485_Data.Process_StatusBuzzer));

            FlowLayoutPanel balance = AddGroup("SC_均衡功能控制", 600, 200);
            TxtBalanceStatus.AutoSize = true;
            balance.Controls.Add(TxtBalanceStatus);
            // 均衡开关的生成函数不返回十六进制帧，只能经RS485发送
            BtnBalanceOn = AddButton(balance, "SC_开", (s, e) => { if (Program.global_data.Upper_Connect_Style == 2) Process_RS485_Data.ProcessControlBalanceStatus(1); });
            BtnBalanceOff = AddButton(balance, "SC_关", (s, e) => { if (Program.global_data.Upper_Connect_Style == 2) Process_RS485_Data.ProcessControlBalanceStatus(0); });
            // The fixed size makes the 32 cells wrap onto rows instead of widening the group.
            FlowLayoutPanel cells = new FlowLayoutPanel { Width = 580, Height = 120 };
            // Index i of BalanceList holds the cell labelled i + 1, so cell 1 is BalanceList[0];
            // every cell starts white.
            for (int i = 0; i < 32; i++)
            {
                UILabel cell = new UILabel { Text = $"{i + 1}", Size = new Size(30, 24), TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.White, BorderStyle = BorderStyle.FixedSingle };
                BalanceList.Add(cell);
                cells.Controls.Add(cell);
            }
            balance.Controls.Add(cells);

            // 驱动: 6路驱动各自开关(0x57)，MOS 强制开(0x60)、强制关(0x88)与退出强制(0x62)(0x5A)
            FlowLayoutPanel driver = AddGroup("SC_驱动", 600, 200);
            for (int i = 1; i <= 6; i++)
            {
                // Copies the loop variable so each lambda keeps its own driver number. A for
                // loop's variable is shared across iterations, so without the copy every button
                // would send 7, the value i has after the loop.
                int index = i;
                driver.Controls.Add(new UILabel { Text = Language.SelectLanguage("SC_驱动") + index, AutoSize = true });
                // Two buttons are added per driver in order, so for driver n the on button is
                // BtnDrivers[2 * (n - 1)] and the off button is the next one. For example, driver
                // 3 off is index 5.
                BtnDrivers.Add(AddButton(driver, "SC_开", (s, e) => Send(() => Process_RS485_Data.Process_MOSControl(index, 1))));
                BtnDrivers.Add(AddButton(driver, "SC_关", (s, e) => Send(() => Process_RS485_Data.Process_MOSControl(index, 0))));
            }
            driver.Controls.Add(new UILabel { Text = "MOS", AutoSize = true });
            // These use the same SC_开/SC_关 keys as the driver buttons, so only the MOS label
            // before them tells them apart on screen.
            BtnMosOn = AddButton(driver, "SC_开", (s, e) => Send(() => Process_RS485_Data.Process_ControlMos(0x60)));
            BtnMosOff = AddButton(driver, "SC_关", (s, e) => Send(() => Process_RS485_Data.Process_ControlMos(0x88)));
            BtnMosExit = AddButton(driver, "D_复位", (s, e) => Send(() => Process_RS485_Data.Process_ControlMos(0x62)));
        }

        /// <summary>
        /// Returns the inner flow panel rather than the fixed-size group box, so callers add their
        /// controls inside the box.
        /// </summary>
        private FlowLayoutPanel AddGroup(string key, int width, int height)
        {
            UIGroupBox group = new UIGroupBox { Text = Language.SelectLanguage(key), Width = width, Height = height };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            group.Controls.Add(panel);
            flowPanel.Controls.Add(group);
            return panel;
        }

        /// <summary>
        /// Sizes the button to its translated text and attaches the handler before the button is
        /// added to the group.
        /// </summary>
        private UIButton AddButton(FlowLayoutPanel group, string key, EventHandler click)
        {
            UIButton button = new UIButton { Text = Language.SelectLanguage(key), AutoSize = true };
            button.Click += click;
            group.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// RS485 时生成函数直接写串口；4G 时生成函数返回帧的十六进制，经 MQTT 发送。
        /// </summary>
        private static void Send(Func<string> build)
        {
            // build runs exactly once for styles 2 and 3. For any other style it never runs, and
            // no error is shown.
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 2:
                    // The returned string is dropped, because on this link the call itself writes
                    // the port.
                    build();
                    break;
                case 3:
                    NOVA_Mqtt.SendMqttData(build());
                    break;
            }
        }

        /// <summary>
        /// 蜂鸣器状态: 0 为关，其他为开。
        /// </summary>
        public void UpdateBuzzerStatus(UILabel control, byte status)
        {
            // When called from a thread other than the label's, the method re-enters itself
            // through Invoke, which blocks until the UI thread has set the text.
            if (control.InvokeRequired)
            {
                control.Invoke(new Action<UILabel, byte>(UpdateBuzzerStatus), control, status);
                return;
            }
            // Any nonzero byte reads as on, so both 1 and 0xFF show SC_开.
            control.Text = Language.SelectLanguage(status == 0 ? "SC_关" : "SC_开");
        }
    }
}
