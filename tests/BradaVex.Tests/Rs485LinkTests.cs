/*
 * Tests the RS485 path end to end: SerialLink serves a pack from a values file on a serial port.
 * The app's worker polls that pack into Program.bms_rev_basic_info and the Summary page. One-shot
 * jobs set through Program.global_data.RS485_Data_Set_Item are served before polling resumes.
 * Helpers build the values copy and a Summary page with the files and main window it expects.
 * Other tests cover a port that will not open, and a worker that outlives a failing job and
 * restarts after an abort.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class Rs485LinkTests
    {
        /// <summary>A copy of stubs/pack.values with these lines added (later keys win).</summary>
        internal static string Values(string extra = "")
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, File.ReadAllText("../../../../../stubs/pack.values") + extra);
            return path;
        }

        /// <summary>A Summary page as the main window builds it (its temperature-name file and
        /// the main window's recording checkbox are there).</summary>
        internal static Summary_Info SummaryPage()
        {
            // Written only when missing: a JSON object with the count key set to 4 and names T1 to
            // T32.
            if (!File.Exists("Summary_Info_Temp_Name_CH.txt"))
                File.WriteAllText("Summary_Info_Temp_Name_CH.txt", "{\"温度个数\":4" + string.Concat(Enumerable.Range(1, 32).Select(i => ",\"T" + i + "\":\"T" + i + "\"")) + "}");
            // The page expects the static FCustomMain.fCustomMain, so a main window is built only
            // when none exists.
            if (FCustomMain.fCustomMain == null) new FCustomMain();
            return new Summary_Info();
        }

        private static T Find<T>(Control page, string name) where T : Control { return (T)page.Controls.Find(name, true)[0]; }

        [Fact]
        public void PackReachesTheSummaryPageOverTheConnectPagesLink()
        {
            // alarm1 = 8192 is bit 13, shown on alarmInfo14. input = 5 sets bits 0 and 2, so the
            // third input box is checked.
            string values = Values("alarm1 = 8192\ninput = 5\n");
            using (var page = SummaryPage())
            using (var link = SerialLink.Start(values))
            {
                link.Connect();
                var cells = Find<DataGridView>(page, "DataGridView_Cell_Vol");
                Assert.True(SerialLink.Until(() => cells.RowCount == 8 && Program.bms_rev_basic_info.TempCount == 4 && Program.bms_rev_basic_info.Alarm_First != 0));
                Assert.Equal(52.3, Program.bms_rev_basic_info.TotalVol, 2);
                Assert.Equal(1.25, Program.bms_rev_basic_info.TotalCur, 2);
                Assert.True(SerialLink.Until(() => Find<Label>(page, "lab_SOC").Text == "87%"));
                Assert.Equal("52.30V", Find<Label>(page, "lab_V").Text);
                Assert.Equal("16S", page.DataGridView_Basic_Info.Rows[0].Cells[3].Value);
                Assert.Equal(3320, cells.Rows[7].Cells[3].Value);
                Assert.Equal(Color.FromArgb(255, 192, 128), cells.Rows[7].Cells[3].Style.BackColor);
                Assert.Equal(28, Find<DataGridView>(page, "DataGridView_Temp").Rows[3].Cells[1].Value);
                Assert.Equal(Color.Red, Find<Label>(page, "alarmInfo14").BackColor);
                Assert.True(Find<CheckBox>(page, "CheckBox_InputStatus_3").Checked);

                // Disconnect must close Program.RS485_comm and clear the shared info, seen as SOC
                // back at 0.
                link.Disconnect();
                Assert.False(Program.RS485_comm.IsOpen);
                Assert.Equal(0, Program.bms_rev_basic_info.SOC);
            }
            File.Delete(values);
        }

        [Fact]
        public void OneShotJobIsServedAndPollingResumes()
        {
            // The pack clock starts 3 minutes behind, so only a successful set brings it within
            // one minute of now.
            string values = Values("rtc = " + DateTime.Now.AddMinutes(-3).ToString("yyyy-MM-dd HH:mm:ss") + "\n");
            using (var link = SerialLink.Start(values))
            {
                link.Connect();
                Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.SOC == 87));
                Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Set_RTC_Time;
                Assert.True(SerialLink.Until(() => Math.Abs((DateTime.Parse(link.Pack.Values.Get("rtc")) - DateTime.Now).TotalMinutes) < 1));
                // Zeroing SOC and waiting up to 10000 ms for 87 again shows polling resumed after
                // the job.
                Program.bms_rev_basic_info.SOC = 0;
                Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.SOC == 87, 10000));
            }
            File.Delete(values);
        }

        [Fact]
        public void PortThatCannotBeOpenedShowsTheFailureMessage()
        {
            string values = Values();
            var console = new StringWriter();
            TextWriter stdout = Console.Out;
            var closer = new Timer { Interval = 200 };
            // Closes any message box the failed open shows, so Connect can return and throw.
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) f.Close(); };
            using (var link = SerialLink.Start(values))
            {
                // The listed port is no serial device.
                Process.Start("ln", "-sfn /dev/null " + link.PortName).WaitForExit();
                // The failure message goes to the console, so it is captured here and checked
                // after the link is disposed.
                Console.SetOut(console);
                closer.Start();
                try { Assert.Throws<InvalidOperationException>(() => link.Connect()); }
                finally { closer.Dispose(); Console.SetOut(stdout); }
            }
            Assert.Contains(Language.SelectLanguage("C_串口打开失败，请重新操作"), console.ToString());
            File.Delete(values);
        }

        [Fact]
        public void WorkerOutlivesAFailingJobAndRestartsAfterAnAbort()
        {
            string values = Values("rtc = " + DateTime.Now.AddMinutes(-3).ToString("yyyy-MM-dd HH:mm:ss") + "\n");
            using (var link = SerialLink.Start(values))
            {
                link.Connect(3);
                // With no history page open the run-history job throws.
                Historical_Data.historical_Data = null;
                Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Read_History_Run_Data;
                // The job falling back to Normal_Send_Mode shows the worker caught the failure and
                // went on.
                Assert.True(SerialLink.Until(() => Program.global_data.RS485_Data_Set_Item == RS485_Set_Item.Normal_Send_Mode, 10000));
                link.Disconnect();
                // After the worker thread is aborted, the next connect must start a new worker
                // that serves the RTC job.
                Program.process_rs485_data.Process_RS485_Data_Abort_Thread();
                link.Connect(3);
                Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Set_RTC_Time;
                Assert.True(SerialLink.Until(() => Math.Abs((DateTime.Parse(link.Pack.Values.Get("rtc")) - DateTime.Now).TotalMinutes) < 1));
            }
            File.Delete(values);
        }
    }
}
