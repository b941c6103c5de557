/*
 * Opens the main window and checks its navigation and its recording box. The first test walks
 * every menu entry, nested ones included through Flatten. For each it checks that the visible
 * TableLayoutPanel holds exactly the expected page types in order, and that
 * Rs485Datalist.Rs485Data is the very list expected for that page. The second test clicks the
 * recording check box, answers the save dialog from a timer and waits for rows in the CSV.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradaVex.ConnectStyle_RS485;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void EveryNavigationEntryShowsItsPagesAndPollList()
        {
            // Keyed by node text; the poll lists are the static objects themselves, because
            // Assert.Same compares references.
            var expected = new Dictionary<string, (System.Type[] pages, List<byte[]> poll)>
            {
                ["连接方式界面"] = (new[] { typeof(Connect) }, Rs485Datalist.Rs485Null),
                ["基础概要信息"] = (new[] { typeof(Summary_Info) }, Rs485Datalist.Get485MainDataList),
                ["详细校准信息"] = (new[] { typeof(Datail_Info) }, Rs485Datalist.Get485DatailList),
                ["保护/报警参数"] = (new[] { typeof(Protection_Parameter), typeof(Alarm_Parameter) }, Rs485Datalist.Rs485Null),
                ["出厂参数"] = (new[] { typeof(Factory_Parameter) }, Rs485Datalist.Rs485Null),
                ["参数读取"] = (new[] { typeof(ReadAllPar) }, Rs485Datalist.Rs485Null),
                ["历史数据"] = (new[] { typeof(Historical_Data) }, Rs485Datalist.Rs485Null),
                ["基本控制"] = (new[] { typeof(System_Control) }, Rs485Datalist.Get48ControlList),
                ["均衡"] = (new[] { typeof(BalanceInfo) }, Rs485Datalist.BalanceList),
                ["CAN通信更新"] = (new[] { typeof(Firmware_Update_CAN) }, Rs485Datalist.Rs485Null),
                ["485通信更新"] = (new[] { typeof(Firmware_Update_RS485) }, Rs485Datalist.Rs485Null),
                ["4G通信更新"] = (new[] { typeof(Update_4G) }, Rs485Datalist.Rs485Null),
                ["4G通信信息"] = (new[] { typeof(Fourth_Generation) }, Rs485Datalist.Get485_4GDataList),
            };
            using (var main = new FCustomMain())
            {
                main.Show();
                // ToDictionary throws on two nodes with the same text, so menu texts must stay
                // unique for this test.
                var nodes = Flatten(main.uiNavMenu1.Nodes).ToDictionary(n => n.Text);
                foreach (var entry in expected)
                {
                    main.ShowPage(nodes[entry.Key]);
                    // As between a user's clicks, the window's messages run (rows placed from pool threads).
                    SerialLink.Until(() => false, 300);
                    // Single needs exactly one visible TableLayoutPanel among the window's
                    // grandchild controls, so a page left visible from an earlier entry fails
                    // here.
                    Control view = main.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Single(c => c.Visible && c is TableLayoutPanel);
                    // The sequences are compared in order, so the protection entry must show
                    // Protection_Parameter before Alarm_Parameter.
                    Assert.Equal(entry.Value.pages, view.Controls.Cast<Control>().Select(c => c.GetType()));
                    // The entry must switch the poll to that exact list object, not to an equal
                    // copy.
                    Assert.Same(entry.Value.poll, Rs485Datalist.Rs485Data);
                }
            }
            // Resets the shared poll list after the walk so later tests do not keep the last
            // entry's list.
            Rs485Datalist.ChangeWindow(3);
        }

        [Fact]
        public void RecordingBoxStartsARecordingBeforeTheSummaryPageIsChosen()
        {
            // The GUID keeps repeated runs from colliding on one file.
            string file = Path.Combine(Path.GetTempPath(), "record_" + Guid.NewGuid() + ".csv");
            // The save dialog the box opens: this file name, Save.
            var saver = new Timer { Interval = 200 };
            saver.Tick += (s, e) =>
            {
                // Matched by type name; the handler returns until the dialog exists, so the timer
                // keeps polling.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dialog == null) return;
                // Stopped first so a later tick cannot press Save a second time.
                saver.Stop();
                // The last ComboBox in the dialog is taken as the file name box.
                dialog.Controls.Cast<Control>().Last(c => c.GetType() == typeof(ComboBox)).Text = file;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            };
            using (var main = new FCustomMain())
            {
                main.Show();
                saver.Start();
                // The check box's handler opens a modal save dialog, so this call returns only
                // after the timer has pressed Save from the dialog's message loop.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main.uiCheckBox1, new object[] { EventArgs.Empty });
                saver.Dispose();
                Assert.True(Program.global_data.RealTime_Save_Status);
                // The recorder holds the file to itself while it writes a row.
                Assert.True(SerialLink.Until(() => { try { return File.ReadAllLines(file).Length > 1; } catch (IOException) { return false; } }));
                // Recording is switched off and its thread aborted so the file can be deleted.
                Program.global_data.RealTime_Save_Status = false;
                Program.realtime_save.Process_RealTime_Save_Abort_Thread();
            }
            File.Delete(file);
        }

        /// <summary>
        /// Pre-order walk: each node comes before its children, at any depth.
        /// </summary>
        private static IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));
        }
    }
}
