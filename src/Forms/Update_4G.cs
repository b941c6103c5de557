/*
 * Builds a firmware-update page with one input group for the protection board and one for the 4G
 * module. The page hands the update off rather than running it. A click copies the four text boxes
 * into Program.bms_rev_basic_info, sets the matching step in Program.global_data to 1, and sets
 * MQTT_4G_Data_Set_Item. Other code advances the steps, and this page only reads them back. A 500
 * ms timer started in the constructor copies both steps into the progress bars and refreshes the
 * version line. Clicks are refused while a step shows an update is running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVex.Class;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 4G通信更新: the protection board's and the 4G module's firmware over the 4G link that is up.
    /// A button fills Program.bms_rev_basic_info.Update_BMS_*/Update_4G_* and queues the matching
    /// MQTT_4G_Set_Item; the link's timer sends it and the replies move MQTT_4G_BMS_Update_Step /
    /// MQTT_4G_Update_Step, which the progress bars show.
    /// </summary>
    public partial class Update_4G : UIPage
    {
        /// <summary>
        /// All four slots are null until Group creates the boxes in the constructor. The click
        /// handlers read them by index, so Group must run before any click.
        /// </summary>
        internal readonly UITextBox[] uiTextBox_BMS = new UITextBox[4];   //服务器地址 固件路径 用户名 密码
        internal readonly UITextBox[] uiTextBox_4G = new UITextBox[4];
        internal readonly UIButton uiButton_BMS_Update = new UIButton();
        internal readonly UIButton uiButton_BMS_AnyTime = new UIButton();
        internal readonly UIButton uiButton_4G_Update = new UIButton();
        internal readonly UIProcessBar uiProcessBar_BMS = new UIProcessBar();
        internal readonly UIProcessBar uiProcessBar_4G = new UIProcessBar();
        private readonly UILabel uiLabel_Version = new UILabel();
        /// <summary>
        /// This is a Windows Forms timer, so Update_Display runs on the UI thread and can set the
        /// controls directly.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 500 };

        public Update_4G()
        {
            Text = Language.SelectLanguage("F_4G通信更新");
            uiLabel_Version.Dock = DockStyle.Top;
            uiLabel_Version.Height = 30;
            // Both BMS buttons share one handler and differ only in the item they queue: Step1 for
            // the click update, Step3 for the anytime update.
            uiButton_BMS_Update.Click += (sender, e) => Update_BMS(MQTT_4G_Set_Item.Update_BMS_FirmWare_Step1);
            uiButton_BMS_AnyTime.Click += (sender, e) => Update_BMS(MQTT_4G_Set_Item.Update_BMS_FirmWare_Step3);
            uiButton_4G_Update.Click += uiButton_4G_Update_Click;
            // Added bottom up: the last control docked to the top is the topmost.
            Controls.Add(Group("F_4G固件升级", uiTextBox_4G, uiProcessBar_4G, uiButton_4G_Update));
            Controls.Add(Group("F_保护板固件升级", uiTextBox_BMS, uiProcessBar_BMS, uiButton_BMS_Update, uiButton_BMS_AnyTime));
            // Added last, so from the top down the page shows the version line, then the BMS
            // group, then the 4G group.
            Controls.Add(uiLabel_Version);
            timer.Tick += (sender, e) => Update_Display();
            // Polling starts at once, even before the page is shown.
            timer.Start();
        }

        /// <summary>
        /// One firmware's group: server, path, user name and password, its buttons and its progress.
        /// </summary>
        private static UIGroupBox Group(string titleKey, UITextBox[] boxes, UIProcessBar bar, params UIButton[] buttons)
        {
            // Row i of the table holds keys[i] and boxes[i], so every boxes array passed in needs
            // at least four slots.
            string[] keys = { "F_服务器地址", "F_固件路径", "F_用户名", "F_密码" };
            UIGroupBox group = new UIGroupBox { Text = Language.SelectLanguage(titleKey), Dock = DockStyle.Top, Height = 180 };
            // Column widths are 140 px for labels, the remaining width for text boxes, and 140 px
            // for buttons. Rows 0 to 3 hold the fields and row 4 holds the progress bar.
            UITableLayoutPanel table = new UITableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 5 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            for (int i = 0; i < keys.Length; i++)
            {
                boxes[i] = new UITextBox { Dock = DockStyle.Fill };
                table.Controls.Add(new UILabel { Text = Language.SelectLanguage(keys[i]), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, i);
                table.Controls.Add(boxes[i], 1, i);
            }
            // Only index 3, the password box, is masked.
            boxes[3].UseSystemPasswordChar = true;
            for (int i = 0; i < buttons.Length; i++)
            {
                // The first button gets F_单击更新 and any later one gets F_随时更新, placed in column 2
                // of rows 0, 1 and so on. The 4G group passes one button and the BMS group passes
                // two.
                buttons[i].Text = Language.SelectLanguage(i == 0 ? "F_单击更新" : "F_随时更新");
                buttons[i].Dock = DockStyle.Fill;
                table.Controls.Add(buttons[i], 2, i);
            }
            bar.Dock = DockStyle.Fill;
            table.Controls.Add(new UILabel { Text = Language.SelectLanguage("F_更新进度"), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, 4);
            table.Controls.Add(bar, 1, 4);
            group.Controls.Add(table);
            return group;
        }

        /// <summary>
        /// 保护板固件更新: Step1 (UPDATE, then OTA_BMS) or Step3 (OTA_BMS_ANYTIME), refused while one runs.
        /// </summary>
        private void Update_BMS(MQTT_4G_Set_Item item)
        {
            // Any nonzero step blocks a new request, including 100. The 4G check below is
            // different, because it lets 100 through.
            if (Program.global_data.MQTT_4G_BMS_Update_Step != 0)
            {
                ShowErrorDialog(Language.SelectLanguage("U4G_失败提示"), Language.SelectLanguage("U4G_保护板固件正在更新中，请勿重复点击"));
                return;
            }
            // The four fields are written before the step and item below, so anything acting on
            // the item finds the server details already set.
            Program.bms_rev_basic_info.Update_BMS_IP = uiTextBox_BMS[0].Text;
            Program.bms_rev_basic_info.Update_BMS_Path = uiTextBox_BMS[1].Text;
            Program.bms_rev_basic_info.Update_BMS_UserName = uiTextBox_BMS[2].Text;
            Program.bms_rev_basic_info.Update_BMS_Password = uiTextBox_BMS[3].Text;
            Program.global_data.MQTT_4G_BMS_Update_Step = 1;
            // Only one item is held, so setting it replaces any item not yet taken, such as a
            // pending 4G request.
            Program.global_data.MQTT_4G_Data_Set_Item = item;
            ShowInfoTip(Language.SelectLanguage("U4G_保护板固件正在更新中，稍后返回更新结果，请耐心等待"));
        }

        /// <summary>
        /// 4G固件更新: OTA_SELF, refused while one runs (step 1 queued, 2-3 sent, 100 done).
        /// </summary>
        private void uiButton_4G_Update_Click(object sender, EventArgs e)
        {
            // Steps 1 to 99 count as running. A step of 0, or 100 and above, allows a new update,
            // so a finished 4G update can be started again.
            if (Program.global_data.MQTT_4G_Update_Step > 0 && Program.global_data.MQTT_4G_Update_Step < 100)
            {
                ShowErrorDialog(Language.SelectLanguage("U4G_失败提示"), Language.SelectLanguage("U4G_4G固件正在更新中，请勿重复点击"));
                return;
            }
            Program.bms_rev_basic_info.Update_4G_IP = uiTextBox_4G[0].Text;
            Program.bms_rev_basic_info.Update_4G_Path = uiTextBox_4G[1].Text;
            Program.bms_rev_basic_info.Update_4G_UserName = uiTextBox_4G[2].Text;
            Program.bms_rev_basic_info.Update_4G_Password = uiTextBox_4G[3].Text;
            // Unlike the BMS path, this shows no tip, so the progress bar is the only feedback.
            Program.global_data.MQTT_4G_Update_Step = 1;
            Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Update_4G_FirmWare;
        }

        /// <summary>
        /// The versions and the two steps, twice a second.
        /// </summary>
        internal void Update_Display()
        {
            // Both versions are read on every tick, so a change appears within half a second.
            uiLabel_Version.Text = Language.SelectLanguage("F_BMS软件版本") + ": " + Program.bms_rev_basic_info.Software_version + "    "
                                 + Language.SelectLanguage("F_4G软件版本") + ": " + Program.bms_rev_basic_info.FourGeneration_SwVersion;
            // Each step number is used as the bar value unchanged.
            uiProcessBar_BMS.Value = Program.global_data.MQTT_4G_BMS_Update_Step;
            uiProcessBar_4G.Value = Program.global_data.MQTT_4G_Update_Step;
        }
    }
}
