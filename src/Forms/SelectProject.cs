/*
 * Shows the current project number for editing and two server buttons made by ServerButton. A
 * button click copies the text box and four settings for its prefix into Program.MQTT_TO_485, then
 * sets DialogResult. Closing the window without a button leaves MQTT_TO_485 unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.ConnectStyle_4G;

namespace BradaVex.Forms
{
    /// <summary>
    /// 选择项目号: the project number and one of the two servers (App.config IMqtt…/SMqtt…) for the
    /// 4G link by IMEI. The choice goes to Program.MQTT_TO_485, where NOVA_Mqtt reads it.
    /// </summary>
    public partial class SelectProject : Form
    {
        private readonly Sunny.UI.UITextBox uiTextBox_Project = new Sunny.UI.UITextBox();

        public SelectProject()
        {
            Text = Language.SelectLanguage("Se_选择项目号");
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 130);

            // Three rows: the project label and text box, the server caption spanning both
            // columns, then the two buttons.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.Controls.Add(new Sunny.UI.UILabel { Text = Language.SelectLanguage("Se_项目号"), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, 0);
            uiTextBox_Project.Dock = DockStyle.Fill;
            uiTextBox_Project.Text = Program.MQTT_TO_485.ProjectNumber;
            table.Controls.Add(uiTextBox_Project, 1, 0);
            Sunny.UI.UILabel server = new Sunny.UI.UILabel { Text = Language.SelectLanguage("Se_服务器选择"), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            table.Controls.Add(server, 0, 1);
            table.SetColumnSpan(server, 2);
            // For "IMqtt" the click reads IMqttServer, IMqttPort, IMqttUserName and IMqttPassword.
            table.Controls.Add(ServerButton("Se_i服务器", "IMqtt"), 0, 2);
            table.Controls.Add(ServerButton("Se_s服务器", "SMqtt"), 1, 2);
            Controls.Add(table);
        }

        /// <summary>
        /// A server's button: fills Program.MQTT_TO_485 from the settings named prefix + Server,
        /// Port, UserName, Password and closes the dialog.
        /// </summary>
        private Sunny.UI.UIButton ServerButton(string key, string prefix)
        {
            Sunny.UI.UIButton button = new Sunny.UI.UIButton { Text = Language.SelectLanguage(key), Dock = DockStyle.Fill };
            button.Click += (sender, e) =>
            {
                // Taken from the text box at click time with no check, so an empty text is stored
                // as it is.
                Program.MQTT_TO_485.ProjectNumber = uiTextBox_Project.Text;
                Program.MQTT_TO_485.Connect_Server = NOVA_Mqtt_SN.Settings[prefix + "Server"];
                // Convert.ToInt32 gives 0 for a null string and throws FormatException for
                // non-numeric text; by then ProjectNumber and Connect_Server are already set.
                Program.MQTT_TO_485.Connect_Port = Convert.ToInt32(NOVA_Mqtt_SN.Settings[prefix + "Port"]);
                Program.MQTT_TO_485.Connect_UserName = NOVA_Mqtt_SN.Settings[prefix + "UserName"];
                Program.MQTT_TO_485.Connect_Password = NOVA_Mqtt_SN.Settings[prefix + "Password"];
                // On a form opened with ShowDialog, setting DialogResult closes it and returns OK
                // to the caller.
                DialogResult = DialogResult.OK;
            };
            return button;
        }
    }
}
