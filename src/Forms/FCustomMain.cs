using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.ConnectStyle_RS485;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 主窗口: the navigation on the left, the real-time recording toggle on top and the page
    /// chosen in the navigation. Each page is created the first time it is chosen and then kept;
    /// the Summary page is created with the window, as it handles the recording toggle.
    /// </summary>
    public partial class FCustomMain : Form
    {
        public static FCustomMain fCustomMain;

        /// <summary>
        /// 实时数据保存开关，Summary_Info mirrors the recording state into it every second.
        /// </summary>
        public UICheckBox uiCheckBox1 = new UICheckBox();

        public UINavMenu uiNavMenu1 = new UINavMenu();
        private readonly UIPanel uiPanelPage = new UIPanel();
        private readonly UIPanel uiPanelTop = new UIPanel();

        /// <summary>
        /// One entry per navigation node that shows pages: how to create them and the RS485 poll
        /// list (Rs485Datalist.ChangeWindow) they need.
        /// </summary>
        private class PageEntry
        {
            public Func<Form[]> Create;
            public int Window;
            public Control View;
        }

        private readonly Dictionary<TreeNode, PageEntry> pages = new Dictionary<TreeNode, PageEntry>();

        public FCustomMain()
        {
            fCustomMain = this;
            Text = Language.SelectLanguage("F_主页");
            ClientSize = new Size(1280, 800);
            StartPosition = FormStartPosition.CenterScreen;

            uiCheckBox1.Text = Language.SelectLanguage("F_数据存储");
            uiCheckBox1.AutoSize = true;
            uiCheckBox1.Location = new Point(8, 8);
            uiPanelTop.Dock = DockStyle.Top;
            uiPanelTop.Height = 36;
            uiPanelTop.Controls.Add(uiCheckBox1);

            uiNavMenu1.Dock = DockStyle.Left;
            uiNavMenu1.Width = 200;
            uiNavMenu1.HideSelection = false;
            uiNavMenu1.Font = new Font(Font.Name, 11f);
            uiPanelPage.Dock = DockStyle.Fill;

            Controls.Add(uiPanelPage);
            Controls.Add(uiNavMenu1);
            Controls.Add(uiPanelTop);

            TreeNode connect = AddPage(null, "F_连接方式界面", 3, () => new Form[] { new Connect() });
            TreeNode status = uiNavMenu1.Nodes.Add(Language.SelectLanguage("F_状态信息"));
            var summary = new Summary_Info();
            AddPage(status, "F_基础概要信息", 0, () => new Form[] { summary });
            AddPage(status, "F_详细校准信息", 4, () => new Form[] { new Datail_Info() });
            TreeNode param = uiNavMenu1.Nodes.Add(Language.SelectLanguage("F_参数信息"));
            AddPage(param, "F_保护/报警参数", 3, () => new Form[] { new Protection_Parameter(), new Alarm_Parameter() });
            AddPage(param, "F_出厂参数", 3, () => new Form[] { new Factory_Parameter() });
            AddPage(param, "Z_参数读取", 3, () => new Form[] { new ReadAllPar() });
            AddPage(null, "F_历史数据", 3, () => new Form[] { new Historical_Data() });
            TreeNode control = uiNavMenu1.Nodes.Add(Language.SelectLanguage("F_系统控制"));
            AddPage(control, "F_基本控制", 5, () => new Form[] { new System_Control() });
            AddPage(control, "SC_均衡", 6, () => new Form[] { new BalanceInfo() });
            TreeNode update = uiNavMenu1.Nodes.Add(Language.SelectLanguage("F_固件更新"));
            AddPage(update, "F_CAN通信更新", 3, () => new Form[] { new Firmware_Update_CAN() });
            AddPage(update, "F_485通信更新", 3, () => new Form[] { new Firmware_Update_RS485() });
            AddPage(update, "F_4G通信更新", 3, () => new Form[] { new Update_4G() });
            AddPage(null, "F_4G通信信息", 2, () => new Form[] { new Fourth_Generation() });
            uiNavMenu1.ExpandAll();

            uiNavMenu1.AfterSelect += (s, e) => ShowPage(e.Node);
            Load += (s, e) => uiNavMenu1.SelectedNode = connect;
        }

        private TreeNode AddPage(TreeNode parent, string key, int window, Func<Form[]> create)
        {
            TreeNode node = (parent == null ? uiNavMenu1.Nodes : parent.Nodes).Add(Language.SelectLanguage(key));
            pages[node] = new PageEntry { Create = create, Window = window };
            return node;
        }

        /// <summary>
        /// Shows the node's pages (created on first use, side by side when there are two) and
        /// switches the RS485 poller to the list they need.
        /// </summary>
        public void ShowPage(TreeNode node)
        {
            PageEntry entry;
            if (node == null || !pages.TryGetValue(node, out entry)) return;
            if (entry.View == null)
            {
                Form[] forms = entry.Create();
                var view = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = forms.Length, RowCount = 1 };
                foreach (Form page in forms)
                {
                    view.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / forms.Length));
                    page.TopLevel = false;
                    page.FormBorderStyle = FormBorderStyle.None;
                    page.Dock = DockStyle.Fill;
                    view.Controls.Add(page);
                    page.Show();
                }
                entry.View = view;
                uiPanelPage.Controls.Add(view);
            }
            foreach (Control c in uiPanelPage.Controls) c.Visible = c == entry.View;
            Rs485Datalist.ChangeWindow(entry.Window);
        }
    }
}
