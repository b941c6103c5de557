/*
 * A login click compares both boxes with two app settings. A match turns on Program.isMasterMode,
 * and any other entry shows an error tip. The form closes either way, so each opening allows one
 * attempt. On close, if master mode is still off, the admin box on Connect is unticked.
 */
using BradaVex.Class;
using BradaVex.ConnectStyle_CAN;
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVex.Forms
{
    /// <summary>
    /// 管理员登录. Opened modally by Connect.NeedInputPassword. The right account and password are
    /// the app settings AdminAccount and AdminPassword; while either is empty every entry is refused.
    /// </summary>
    public partial class Password : Form
    {
        private readonly Sunny.UI.UITableLayoutPanel table = new Sunny.UI.UITableLayoutPanel();
        private readonly Sunny.UI.UILabel uilabel_Account = new Sunny.UI.UILabel();
        private readonly Sunny.UI.UILabel uilabel_Password = new Sunny.UI.UILabel();
        /// <summary>
        /// Public and readonly, so other code can read the controls but not replace them.
        /// </summary>
        public readonly Sunny.UI.UITextBox uitextbox_Account = new Sunny.UI.UITextBox();
        public readonly Sunny.UI.UITextBox uitextbox_Password = new Sunny.UI.UITextBox();
        public readonly Sunny.UI.UIButton uibutton_Login = new Sunny.UI.UIButton();

        public Password()
        {
            Text = Language.SelectLanguage("P_登录");
            ClientSize = new Size(360, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.RowCount = 3;
            // 30/70 split: the labels take the narrow column and the text boxes the wide one.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
            uilabel_Account.Text = Language.SelectLanguage("P_账户");
            uilabel_Password.Text = Language.SelectLanguage("P_密码");
            uilabel_Account.Dock = uilabel_Password.Dock = DockStyle.Fill;
            uilabel_Account.TextAlign = uilabel_Password.TextAlign = ContentAlignment.MiddleRight;
            uitextbox_Account.Dock = uitextbox_Password.Dock = DockStyle.Fill;
            uitextbox_Password.PasswordChar = '*';
            uibutton_Login.Text = Language.SelectLanguage("P_登录");
            // Anchor None centres the button in its cell, column 1 row 2, under the text boxes.
            uibutton_Login.Anchor = AnchorStyles.None;
            uibutton_Login.Click += Uibutton_Login_Click;
            table.Controls.Add(uilabel_Account, 0, 0);
            table.Controls.Add(uitextbox_Account, 1, 0);
            table.Controls.Add(uilabel_Password, 0, 1);
            table.Controls.Add(uitextbox_Password, 1, 1);
            table.Controls.Add(uibutton_Login, 1, 2);
            Controls.Add(table);
            // Enter in either text box triggers the login click.
            AcceptButton = uibutton_Login;
            // FormClosed fires both after a login click and when the window is closed, so the
            // unticking covers both paths.
            FormClosed += Password_FormClosed;
        }

        private void Uibutton_Login_Click(object sender, EventArgs e)
        {
            // AppSettings gives null for a missing key, which IsNullOrEmpty treats the same as
            // empty.
            string account = ConfigurationManager.AppSettings["AdminAccount"];
            string password = ConfigurationManager.AppSettings["AdminPassword"];
            // String == is an exact, case-sensitive ordinal comparison.
            if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(password)
                && uitextbox_Account.Text == account && uitextbox_Password.Text == password)
            {
                // The only place in the shown code that turns master mode on.
                Program.isMasterMode = true;
            }
            else
            {
                Process_CAN_Data.uIPage.ShowErrorTip(Language.SelectLanguage("C_失败提示"));
            }
            // Closes on success and on failure alike.
            Close();
        }

        private void Password_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A refused entry, or closing the window, leaves the admin box unticked; unticking it
            // runs Connect.NeedInputPassword, which keeps master mode off.
            if (!Program.isMasterMode)
            {
                Connect.connect.admin_UICheckBox.Checked = false;
            }
        }
    }
}
