/*
 * Tests the history download over both links: the run and alarm records must land in the files
 * named in global_data, and both progress bars must reach 100. ConnectCan and DisconnectCan bring
 * up a CAN link through the Connect page, reaching its private controls by reflection, and
 * FirmwareUpdateTests uses them too; TipShown is the shared way to wait for a tip. The last test
 * feeds CAN frames straight into the private DisplayUpdate decoder. It checks that records split
 * across frames are rebuilt whole, and that a path that cannot be written brings up the failure
 * tip.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.Forms;
using Sunny.UI;
using System.Text;
using Xunit;

namespace BradaVex.Tests
{
    public class HistoryTests
    {
        /// <summary>Whether a tip with this text is open (UIPage's tips are forms named UITip).</summary>
        internal static bool TipShown(string text)
        {
            // Compares the text of each UITip's first child control, so the text must match
            // exactly.
            return Application.OpenForms.Cast<Form>().Any(f => f.Name == "UITip" && f.Controls[0].Text == text);
        }

        /// <summary>
        /// uibutton_Connect is private, so it is read by reflection; the same button connects and
        /// disconnects, which is why DisconnectCan clicks it again.
        /// </summary>
        private static void ClickConnect(Connect page)
        {
            ((UIButton)typeof(Connect).GetField("uibutton_Connect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).PerformClick();
        }

        /// <summary>Connects over CAN (USBCAN-II) to the ControlCAN stand-in answering from the values file.</summary>
        internal static Connect ConnectCan(string values)
        {
            // The variable must be set before the connect click so the CAN link answers from this
            // test's values file.
            Environment.SetEnvironmentVariable("BMS_VALUES", values);
            // Relative paths the program uses then resolve from the test binaries' folder; callers
            // save and restore the previous directory.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var page = new Connect();
            page.Show();
            // Index 1 picks CAN, as the summary above says; both indices depend on the order of
            // the combo boxes' items.
            page.combobox_Login_Style.SelectedIndex = 1;
            ((UIComboBox)typeof(Connect).GetField("combobox_Login_Equipment", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).SelectedIndex = 4;
            ClickConnect(page);
            return page;
        }

        internal static void DisconnectCan(Connect page)
        {
            ClickConnect(page);
            // The page is closed after the disconnect click and BMS_VALUES is cleared, so the next
            // test finds neither the link nor the variable.
            page.Close();
            Environment.SetEnvironmentVariable("BMS_VALUES", null);
        }

        [Fact]
        public void CanRunAndAlarmHistoryGoToTheirFilesAndPollingResumes()
        {
            string values = Path.GetTempFileName(), cwd = Directory.GetCurrentDirectory();
            File.Copy("../../../../../stubs/pack.values", values, true);
            Connect link = ConnectCan(values);
            using (var page = new Historical_Data())
            {
                page.Show();
                // Run data first, awaited up to 10 s, and only then the alarm data.
                page.BtnRunData.PerformClick();
                Assert.True(SerialLink.Until(() => TipShown(Language.SelectLanguage("H_恭喜您,历史运行数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看")), 10000));
                page.BtnAlarmData.PerformClick();
                Assert.True(SerialLink.Until(() => TipShown(Language.SelectLanguage("H_恭喜您,历史报警数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看")), 10000));
                // GetHistoryFlage must be clear once both downloads end, which is what lets the
                // polling resume.
                Assert.False(Program.global_data.GetHistoryFlage);

                // The pack sends text in 5-character pieces padded with spaces.
                string[] run = File.ReadAllLines(Program.global_data.History_Data_Run_FilePath).Select(l => l.TrimEnd()).ToArray();
                Assert.Equal(new[] { "Time,Voltage(V),Current(A),SOC(%)", "2026-01-01 08:00:00,52.3,1.25,87", "2026-01-01 09:00:00,52.5,1.20,90", "2026-01-01 10:00:00,52.8,0.00,93" }, run);
                string[] alarm = File.ReadAllLines(Program.global_data.History_Data_Alarm_FilePath).Select(l => l.TrimEnd()).ToArray();
                Assert.Equal(new[] { "Time,Alarm", "2026-01-01 08:30:00,Cell Overvoltage", "2026-01-01 09:30:00,Charge Overcurrent", "2026-01-01 10:30:00,SOC Low" }, alarm);
                Assert.Equal(100, page.uiProcessBar1.Value);
                Assert.Equal(100, page.uiProcessBar2.Value);
                // These paths come from global_data and not from temp, so they are deleted here.
                File.Delete(Program.global_data.History_Data_Run_FilePath);
                File.Delete(Program.global_data.History_Data_Alarm_FilePath);
            }
            DisconnectCan(link);
            Directory.SetCurrentDirectory(cwd);
            // Clears the page's static instance field.
            Historical_Data.historical_Data = null;
            File.Delete(values);
        }

        [Fact]
        public void Rs485RunAndAlarmHistoryGoToTheirFiles()
        {
            string values = Path.GetTempFileName();
            File.Copy("../../../../../stubs/pack.values", values, true);
            using (var link = SerialLink.Start(values))
            using (var page = new Historical_Data())
            {
                page.Show();
                link.Connect(3);
                // The worker may touch the page only through Invoke.
                bool check = Control.CheckForIllegalCrossThreadCalls;
                // Set to true, a touch of the page from the worker thread throws
                // InvalidOperationException; finally restores the old value even when an assertion
                // fails.
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    page.BtnRunData.PerformClick();
                    // 20 s here, against 10 s in the CAN test.
                    Assert.True(SerialLink.Until(() => TipShown(Language.SelectLanguage("H_恭喜您,历史运行数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看")), 20000));
                    page.BtnAlarmData.PerformClick();
                    Assert.True(SerialLink.Until(() => TipShown(Language.SelectLanguage("H_恭喜您,历史报警数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看")), 20000));
                }
                finally { Control.CheckForIllegalCrossThreadCalls = check; }

                // No TrimEnd, unlike the CAN test: the exact comparison means RS485 lines carry no
                // space padding.
                string[] run = File.ReadAllLines(Program.global_data.History_Data_Run_FilePath);
                Assert.Equal(new[] { "Time,Voltage(V),Current(A),SOC(%)", "2026-01-01 08:00:00,52.3,1.25,87", "2026-01-01 09:00:00,52.5,1.20,90", "2026-01-01 10:00:00,52.8,0.00,93" }, run);
                string[] alarm = File.ReadAllLines(Program.global_data.History_Data_Alarm_FilePath);
                Assert.Equal(4, alarm.Length);
                Assert.Equal("2026-01-01 10:30:00,SOC Low", alarm[3]);
                Assert.Equal(100, page.uiProcessBar1.Value);
                Assert.Equal(100, page.uiProcessBar2.Value);
                // _485isSend back to true shows the polling resumed after both downloads.
                Assert.True(SerialLink.Until(() => Program.global_data._485isSend));
                File.Delete(Program.global_data.History_Data_Run_FilePath);
                File.Delete(Program.global_data.History_Data_Alarm_FilePath);
            }
            Historical_Data.historical_Data = null;
            File.Delete(values);
        }

        [Fact]
        public void CanHistoryStreamKeepsEachRecordWholeAndReportsAFileItCannotWrite()
        {
            // A decoder is built directly with no link open, and its private DisplayUpdate is
            // invoked once for each frame.
            var can = new BradaVex.ConnectStyle_CAN.Process_CAN_Data();
            MethodInfo decode = can.GetType().GetMethod("DisplayUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
            string[] records = { "2026-01-01 08:00:00,52.3,1.25,87,3301,3299,3300,25,24,0", "2026-01-01 09:00:00,52.5,1.20,90,3310,3305,3308,26,24,0" };
            // Each record ends in CRLF, so File.ReadAllLines gives them back one per line; good is
            // an existing temp file.
            string text = string.Concat(records.Select(r => r + "\r\n")), good = Path.GetTempFileName();
            Action<string> download = file =>
            {
                // Start frame (count 1, as 0 + 1), six characters a frame, then "HROR".
                Program.global_data.History_Data_Run_FilePath = file;
                decode.Invoke(can, new object[] { new CANFrame(0x662, 0, 8, new byte[8]) });
                // Two records of 57 characters each (CRLF included) make 114, so 19 full frames of
                // a 1 byte plus six characters; since 57 is not a multiple of 6, the record
                // boundary falls inside a frame.
                for (int i = 0; i < text.Length; i += 6)
                    decode.Invoke(can, new object[] { new CANFrame(0x662, 0, 8, new byte[] { 1 }.Concat(Encoding.ASCII.GetBytes(text.Substring(i, Math.Min(6, text.Length - i)).PadRight(6))).ToArray()) });
                // The file is checked only after this closing frame.
                decode.Invoke(can, new object[] { new CANFrame(0x662, 0, 8, Encoding.ASCII.GetBytes("HROR")) });
            };
            download(good);
            Assert.Equal(records, File.ReadAllLines(good));
            // A folder that does not exist makes the file impossible to create; the decoder must
            // show the tip and not throw, or Invoke would fail the test.
            download(Path.Combine(Path.GetTempPath(), "no such folder", "run.csv"));
            Assert.True(SerialLink.Until(() => TipShown(Language.SelectLanguage("CAN_失败提示"))));
            File.Delete(good);
        }
    }
}
