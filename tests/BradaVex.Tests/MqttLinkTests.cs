// The 4G links end to end: mosquitto on a free port on 127.0.0.1, the pack's 4G module stand-in
// (stubs/BmsSim) in-process on a copy of stubs/pack.values, and the program's links started from
// the Connect page. The links' 1 s poll timers are ticked by hand (nothing here pumps them).
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BmsSim;
using BradaVex.Class;
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_RS485;
using BradaVex.Forms;
using MQTTnet.Core.Client;
using Xunit;

namespace BradaVex.Tests
{
    public class MqttLinkTests : IDisposable
    {
        /// <summary>
        /// Sn is the id the module serves under, and the id typed for the SN and TBOX links; Imei
        /// is also expected back in the decoded IMEI.
        /// </summary>
        private const string Sn = "123456789012", Imei = "860000000000001";
        /// <summary>
        /// Started for each test on a free port and killed in Dispose.
        /// </summary>
        private readonly Process broker;
        /// <summary>
        /// The module's MQTT client; a test can attach a handler to it to see what the program
        /// publishes.
        /// </summary>
        private readonly MqttClient module;
        private readonly string values = Path.GetTempFileName();
        /// <summary>
        /// The original settings, put back in Dispose because each test points them at its own
        /// broker.
        /// </summary>
        private readonly NameValueCollection shipped = NOVA_Mqtt_SN.Settings;
        /// <summary>
        /// One Connect page per test, never shown; its Load handler and its connect click handler
        /// are called directly.
        /// </summary>
        private readonly Connect page = new Connect();

        public MqttLinkTests()
        {
            // Port 0 lets the OS choose a free port, which is read and released for the broker.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string port = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
            free.Stop();
            broker = Process.Start(new ProcessStartInfo("mosquitto", "-p " + port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Retries a TCP connect for up to 5 s, so the links start only once the broker
            // listens.
            Assert.True(Until(() => { try { new TcpClient("127.0.0.1", int.Parse(port)).Close(); return true; } catch (SocketException) { return false; } }));
            // The I server is one nothing listens on: only the S server works.
            NOVA_Mqtt_SN.Settings = new NameValueCollection
            {
                { "MqttServer", "127.0.0.1" }, { "MqttPort", port }, { "TboxMqttServer", "127.0.0.1" }, { "TboxMqttPort", port },
                { "IMqttServer", "127.0.0.1" }, { "IMqttPort", "1" }, { "SMqttServer", "127.0.0.1" }, { "SMqttPort", port },
            };
            File.Copy("../../../../../stubs/pack.values", values, true);
            File.AppendAllText(values, "ota_user = fw\nota_password = fw-test\nalarm1 = 65536\n"); // level-1 bit 16
            // Runs the module on a Pack built from the values copy, connected to this broker under
            // Sn.
            module = BmsSim.Program.ServeMqtt(new Pack(new Values(values)), "127.0.0.1", int.Parse(port), Sn, null, null);
            // A fresh info object, so values left by an earlier test cannot satisfy the waits
            // below.
            Program.bms_rev_basic_info = new BMS_Rev_Basic_Info();
            // Connect_Load normally runs on Form.Load, which never happens for this unshown page.
            typeof(Connect).GetMethod("Connect_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
        }

        public void Dispose()
        {
            // Undoes everything the tests changed: the module and broker, the values copy, the
            // settings, and the statics the 4G links change, which go back to their start values.
            module.DisconnectAsync();
            broker.Kill();
            broker.WaitForExit();
            page.Dispose();
            File.Delete(values);
            NOVA_Mqtt_SN.Settings = shipped;
            Program.bms_rev_basic_info = new BMS_Rev_Basic_Info();
            Program.MQTT_TO_485 = new MQTT_TO_485();
            Program.global_data.Upper_Connect_Style = 0;
            Program.global_data.MqttGetB1TimeFlage = 0;
            Program.global_data.Upper_MQTT_4G_Send_Times = 0;
            Program.global_data.MQTT_4G_Update_All_Info = 0;
            Program.global_data.MQTT_4G_Update_Step = 0;
            Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Normal_Send_Mode;
        }

        [Fact]
        public void SnLinkBringsThePackAndTheModulesData()
        {
            var link = Program.process_4g_data_Sn;
            var summary = Rs485LinkTests.SummaryPage();
            ConnectPage("BMS内置4G", "uitextbox_4G_SN", Sn);
            Connected(link.nova_mqtt.NOVA_Mqtt_Connect_Status);
            Tick(link.MQTT_4G_Send_Timer_Tick, 18); // one cycle with the module's data
            // Longitude is awaited along with BMS_SN, so the module's data has arrived too.
            Assert.True(Until(() => Program.bms_rev_basic_info.BMS_SN == 787986662345 && Program.bms_rev_basic_info.Longitude != null));
            var info = Program.bms_rev_basic_info;
            // Rounding to two places absorbs floating-point error; index 15 is the sixteenth cell
            // and index 3 the fourth temperature.
            Assert.Equal(new object[] { 52.3, 1.25, 87, 3320, 28, Imei, "89860000000000000001", "23", "113.9470", "V1.0.3" },
                new object[] { Math.Round(info.TotalVol, 2), Math.Round(info.TotalCur, 2), info.SOC, info.Cell_Vol[15], info.Temp_Tot[3], info.IMEI, info.ICCID, info._4GCommunicationSignalStrength, info.Longitude, info.FourGeneration_SwVersion });
            // A page's read goes over the SN link too, its reply decoded as on RS485.
            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_CycleTimes());
            // A Cycle_Times of 12 shows that this read's reply was decoded.
            Assert.True(Until(() => Program.bms_rev_basic_info.Cycle_Times == 12));
            // The Summary page as over RS485: the pack's 4 temperatures only, bit 16's alarm, the totals.
            var temps = (DataGridView)summary.Controls.Find("DataGridView_Temp", true)[0];
            // SerialLink.Until lets the window's messages run while the grid fills, which this
            // file's own Until does not.
            Assert.True(SerialLink.Until(() => "1600.25AH".Equals(summary.DataGridView_Basic_Info.Rows[5].Cells[5].Value)));
            // 65536 is 2^16, so only bit 16 is set; counting from 1, the label for it is
            // alarmInfo17.
            Assert.Equal(new object[] { 4, "1500.5AH", Color.Red }, new object[] { temps.RowCount, summary.DataGridView_Basic_Info.Rows[5].Cells[3].Value, summary.Controls.Find("alarmInfo17", true)[0].BackColor });
            summary.Dispose();
            ClickConnect();
            // The connect handler called a second time closes the link.
            Assert.True(Until(() => !link.nova_mqtt.NOVA_Mqtt_Connect_Status()));
        }

        [Fact]
        public void PageReadGoesOverTheImeiLinkOnTheChosenServer()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<SelectProject>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                dialog.Controls[0].Controls.OfType<Sunny.UI.UIButton>().Last().PerformClick(); // s服务器
            };
            timer.Start();
            ConnectPage("BMS内置4G", "uitextbox_4G_SN", Imei);
            timer.Dispose();
            Assert.True(NOVA_Mqtt.MqttUserConnectFlag);
            Assert.True(Until(() => Program.bms_rev_basic_info.SOC == 87)); // the B1 data, asked for on connecting
            NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Read_CycleTimes());
            Assert.True(Until(() => Program.bms_rev_basic_info.Cycle_Times == 12));
            // The Detail page's charge K read (69) fills its row.
            using (var detail = new Datail_Info())
            {
                detail.Show();
                // The cell click (column 3, row 2) raises the read, and its answer is checked in
                // column 1 of the same row.
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(detail.DataGridView_Basic_Data_Corrent, new object[] { new DataGridViewCellEventArgs(3, 2) });
                Assert.True(SerialLink.Until(() => "100".Equals(detail.DataGridView_Basic_Data_Corrent.Rows[2].Cells[1].Value)));
            }
            // Clears the page's static instance.
            Datail_Info.Datail_Info_Obj = null;
            ClickConnect();
            // Checked at once without waiting, so the disconnect clears the flag before the
            // handler returns.
            Assert.False(NOVA_Mqtt.MqttUserConnectFlag);
        }

        [Fact]
        public void TboxLinkCarriesThePacksFramesInItsSerialHeader()
        {
            var link = Program.process_4g_data_SeriaNet;
            ConnectPage("TBOX", "uitextbox_Tbox", Sn); // 485, 9600
            Connected(link.nova_mqtt.NOVA_Mqtt_Connect_Status);
            // MqttMessage() is compared whole, so any change to the header text breaks this check.
            Assert.Equal("{\"Method\":\"DTU\",\"DATA\":\"4454110100002580", link.nova_mqtt.MqttMessage());
            Tick(link.MQTT_4G_Send_Timer_Tick, 8);
            Assert.True(Until(() => Program.bms_rev_basic_info.BMS_SN == 787986662345));
            var info = Program.bms_rev_basic_info;
            Assert.Equal(new object[] { 52.3, 87, 3320, 28, 12 }, new object[] { Math.Round(info.TotalVol, 2), info.SOC, info.Cell_Vol[15], info.Temp_Tot[3], info.Cycle_Times });
            ClickConnect();
            Assert.True(Until(() => !link.nova_mqtt.NOVA_Mqtt_Connect_Status()));
        }

        [Fact]
        public void FourGModuleUpdateRunsFromThePageToTheModulesReset()
        {
            var link = Program.process_4g_data_Sn;
            ConnectPage("BMS内置4G", "uitextbox_4G_SN", Sn);
            Connected(link.nova_mqtt.NOVA_Mqtt_Connect_Status);
            using (var update = new Update_4G())
            {
                string[] typed = { "127.0.0.1", "/fw/4g.bin", "fw", "fw-test" };
                // The boxes are filled in index order; the last two must match ota_user and
                // ota_password added in the constructor.
                for (int i = 0; i < typed.Length; i++) update.uiTextBox_4G[i].Text = typed[i];
                Click(update.uiButton_4G_Update);
                // One tick starts the update; the wait then watches MQTT_4G_Update_Step reach 100.
                Tick(link.MQTT_4G_Send_Timer_Tick, 1);
                Assert.True(Until(() => Program.global_data.MQTT_4G_Update_Step == 100));
                // Called directly, because no message loop drives the page's own refresh.
                update.Update_Display();
                Assert.Equal(100, update.uiProcessBar_4G.Value);
            }
            // The success dialog, shown on the link's receiving thread.
            Form dialog = null;
            Assert.True(Until(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "成功提示")) != null));
            // Invoke closes the dialog on the thread that owns it.
            dialog.Invoke(new Action(dialog.Close));
            ClickConnect();
        }

        [Fact]
        public void SnLinkReopenedPollsOncePerTickAndSetsTheBmsSn()
        {
            var link = Program.process_4g_data_Sn;
            ConnectPage("BMS内置4G", "uitextbox_4G_SN", Sn);
            Connected(link.nova_mqtt.NOVA_Mqtt_Connect_Status);
            ClickConnect();
            Assert.True(Until(() => !link.nova_mqtt.NOVA_Mqtt_Connect_Status()));
            ConnectPage("BMS内置4G", "uitextbox_4G_SN", Sn);
            Connected(link.nova_mqtt.NOVA_Mqtt_Connect_Status);
            TimerTick(Process_4G_Data_SN.Timer_4G_Send);
            // After a close and a reopen, one tick must count exactly one send; a handler attached
            // again on reopening would count two.
            Assert.Equal(1, Program.global_data.Upper_MQTT_4G_Send_Times);
            Program.rs485_set_value.Set_BMS_SN = 54321;
            link.nova_mqtt.NOVA_Mqtt_Set_BMS_SN(); // sets the BMS SN
            link.nova_mqtt.NOVA_Mqtt_Req_BMS_SN();
            // The expected SN is the base 787986650000 plus the value set: 787986704321.
            Assert.True(Until(() => Program.bms_rev_basic_info.BMS_SN == 787986650000 + 54321));
            ClickConnect();
        }

        [Fact]
        public void TboxLinkReopenedPollsOncePerTickWithTheCellExtremesAndReadsTheFactoryParameters()
        {
            var link = Program.process_4g_data_SeriaNet;
            var sent = new System.Collections.Concurrent.ConcurrentQueue<string>();
            // Every payload the program publishes to the module is queued as UTF-8 text for the
            // final check.
            module.ApplicationMessageReceived += (s, e) => sent.Enqueue(System.Text.Encoding.UTF8.GetString(e.ApplicationMessage.Payload));
            ConnectPage("TBOX", "uitextbox_Tbox", Sn);
            Connected(link.nova_mqtt.NOVA_Mqtt_Connect_Status);
            ClickConnect();
            Assert.True(Until(() => !link.nova_mqtt.NOVA_Mqtt_Connect_Status()));
            ConnectPage("TBOX", "uitextbox_Tbox", Sn);
            Connected(link.nova_mqtt.NOVA_Mqtt_Connect_Status);
            TimerTick(Process_4G_Data_SN_SeriaNet.Timer_4G_Send); // the basic info
            Assert.Equal(1, Program.global_data.Upper_MQTT_4G_Send_Times);
            // MinVol and MaxVol come from the same poll.
            Assert.True(Until(() => Program.bms_rev_basic_info.MinVol == 3290));
            Assert.Equal(3320, Program.bms_rev_basic_info.MaxVol);
            // With this set item, the next tick reads the factory parameters in place of the usual
            // poll.
            Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Read_Factory_Param;
            link.MQTT_4G_Send_Timer_Tick(null, EventArgs.Empty);
            // Range(120, 28) covers 120 to 147, and x2 writes them as lowercase hex from 78 to 93;
            // each must follow CCDD0D53 in some published message.
            Assert.True(Until(() => Enumerable.Range(120, 28).All(i => sent.Any(m => m.Contains("CCDD0D53" + i.ToString("x2"))))));
            ClickConnect();
        }

        /// <summary>
        /// Chooses the login style by its item text, writes the id into the named private text box,
        /// and clicks connect.
        /// </summary>
        private void ConnectPage(string style, string box, string id)
        {
            page.combobox_Login_Style.SelectedItem = style;
            ((Control)typeof(Connect).GetField(box, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Text = id;
            ClickConnect();
        }

        private void ClickConnect()
        {
            // Calls the private click handler directly; it connects or disconnects depending on
            // the page's current state.
            typeof(Connect).GetMethod("UIbutton_Connect_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
        }

        private static void Click(Control control)
        {
            // Raises Click through the protected OnClick, for a control of any type.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Waits for the link; its subscription goes out just after its flag is set.</summary>
        private static void Connected(Func<bool> status)
        {
            Assert.True(Until(status));
            // The 200 ms lets that subscription reach the broker before anything is sent.
            Thread.Sleep(200);
        }

        /// <summary>One tick of a link's poll timer, as the message loop would raise it.</summary>
        private static void TimerTick(System.Windows.Forms.Timer timer)
        {
            // OnTick runs every handler attached to the timer, so a handler attached twice runs
            // twice; Tick below calls only the one handler it is given.
            typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(timer, new object[] { EventArgs.Empty });
        }

        private static void Tick(EventHandler tick, int times)
        {
            for (int i = 0; i < times; i++)
            {
                // Each call is followed by 20 ms, so the link can answer before the next send.
                tick(null, EventArgs.Empty);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Polls every 20 ms for up to 5 s without letting window messages run, for state set on
        /// other threads.
        /// </summary>
        private static bool Until(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 5000) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        [Fact]
        public void FourGPageSetsAGroupOverTheSnLink()
        {
            var link = Program.process_4g_data_Sn;
            ConnectPage("BMS内置4G", "uitextbox_4G_SN", Sn);
            Connected(link.nova_mqtt.NOVA_Mqtt_Connect_Status);
            using (var page = new Fourth_Generation())
            {
                page.Show();
                var rows = page.showParValueControls;
                rows[121][0].Value = "test.apn";
                FourthGenerationTests.GroupButton(page, 121, "设置").PerformClick();
                Assert.True(SerialLink.Until(() => HistoryTests.TipShown("设置成功")));
                FourthGenerationTests.GroupButton(page, 122, "设置").PerformClick(); // its port still the dash
                Assert.True(SerialLink.Until(() => HistoryTests.TipShown(Language.SelectLanguage("C_失败提示"))));
                rows[121][0].Value = "";
                FourthGenerationTests.GroupButton(page, 121, "读取").PerformClick();
                Assert.True(SerialLink.Until(() => rows[121][0].Value == "test.apn"));
            }
            // Clears the page's static instance.
            Fourth_Generation.fourth_Generation = null;
            ClickConnect();
        }

        [Fact]
        public void TboxTestWindowEndsItsThreadOnClosingAndStartsItAgainOnReopening()
        {
            var closer = new System.Windows.Forms.Timer { Interval = 200 };
            // Every 200 ms, closes any open message box so its modal loop cannot hold up the test.
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) f.Close(); };
            closer.Start();
            var form = new TBOXInfoTest();
            form.Show();
            Click(form.Controls.Find("uiButton2", true)[0]); // 开始测试
            // The private thread field is read before the close, so the test can wait on that
            // exact thread.
            var worker = (Thread)typeof(TBOXInfoTest).GetField("thread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            form.Close();
            // Join returns false when the thread is still alive after 2 s.
            Assert.True(worker.Join(2000));
            using (var again = new TBOXInfoTest())
            {
                again.Show(); // the test is still on
                Control log = again.Controls.Find("uiTextBox2", true)[0];
                again.Controls.Find("uiTextBox1", true)[0].Text = "CCDD";
                Click(again.Controls.Find("uiButton1", true)[0]);
                // The text is set as though it had arrived, and the log must show part of it in
                // lowercase after 收：.
                Program.MQTT_TO_485.TboxTextStr = "4454110100002580AABB01020D0A7855";
                Assert.True(SerialLink.Until(() => log.Enabled && log.Text.Contains("收：aabb0102")));
                // uiButton2 is pressed again before the window is disposed.
                Click(again.Controls.Find("uiButton2", true)[0]);
            }
            closer.Dispose();
        }
    }
}
