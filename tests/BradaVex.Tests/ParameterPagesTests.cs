/*
 * Drives the parameter forms (Protection, Alarm, Factory, the cell dialog and ReadAllPar) against
 * a pack served by SerialLink. The tests press row buttons through Control.OnClick and call
 * private handlers by reflection. They then poll with SerialLink.Until until the pack's stored
 * values or the forms' fields show the expected result. Most tests start the link from a temporary
 * copy of stubs/pack.values with extra lines appended and show the form so its rows get built.
 * Each test clears the form's static instance field at the end so the next test builds a fresh
 * one. One test goes over CAN through the Connect form instead, with its values file named in
 * BMS_VALUES.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.Forms;
using Sunny.UI;
using Xunit;

namespace BradaVex.Tests
{
    /// <summary>The parameter pages against the pack stand-in on the RS485 link.</summary>
    public class ParameterPagesTests
    {
        /// <summary>
        /// Copies the shared values file to a temp file with extraValues after it, starts
        /// SerialLink on that copy and connects before returning the open link.
        /// </summary>
        private static SerialLink Link(params string[] extraValues)
        {
            string values = Path.GetTempFileName();
            // The relative path climbs five folders from the test's working directory to the
            // repository's stubs folder. The extra lines come last, so they can override earlier
            // keys.
            File.WriteAllLines(values, File.ReadAllLines("../../../../../stubs/pack.values").Concat(extraValues));
            var link = SerialLink.Start(values);
            link.Connect(3);
            return link;
        }

        private static void Call(object page, string handler, params object[] args)
        {
            // With no args the handler gets (null, EventArgs.Empty), the usual sender and
            // EventArgs pair of a click handler. Otherwise args is the whole parameter list. Only
            // private instance methods are searched, so a wrong name makes GetMethod return null
            // and Invoke throw.
            page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }

        /// <summary>Clicks a row's Read (D_读取) or Set (D_设置) button.</summary>
        private static void Press(Control row, string key)
        {
            // The button is matched by its localized caption inside the row's first child
            // container, so the lookup follows whatever Language.SelectLanguage returns. First
            // throws if no button matches.
            Button button = row.Controls[0].Controls.OfType<Button>().First(b => b.Text == Language.SelectLanguage(key));
            // Calling the protected OnClick raises the button's Click event directly, the same
            // handler a mouse click ends in.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Reads row 1, then sets row 2 to 3500 and checks the pack stored it. It then empties row
        /// 2 and runs Read All, which must refill every row of both groups and bring 3500 back from
        /// the pack.
        /// </summary>
        [Fact]
        public void ProtectionRowsReadSetAndReadAll()
        {
            using (var link = Link())
            using (var page = new Protection_Parameter())
            {
                page.Show();
                // Show builds the rows after it returns. The test waits until the static field
                // holds this page and both groups are complete (49 protection rows, 44 alarm rows)
                // before pressing anything.
                Assert.True(SerialLink.Until(() => Protection_Parameter.protection_Parameter == page && page.保护Controls.Count == 49 && page.报警Controls.Count == 44));
                Press(page.保护Controls[1], "D_读取");
                // 3650 is what the pack answers for row 1 from the shared values.
                Assert.True(SerialLink.Until(() => page.保护Controls[1].ValueTextBox == "3650"));
                page.保护Controls[2].ValueTextBox = "3500";
                Press(page.保护Controls[2], "D_设置");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.2") == "3500"));
                // Emptying the text means the row can only show 3500 again if Read All really
                // fetched it.
                page.保护Controls[2].ValueTextBox = "";
                Call(page, "btnStatus_Protection_Param_Get_Click");
                // Read All walks every row of both groups, so the wait is stretched to 15000 ms,
                // and no row may be left empty.
                Assert.True(SerialLink.Until(() => page.保护Controls.Values.Concat(page.报警Controls.Values).All(r => r.ValueTextBox != ""), 15000));
                Assert.Equal("3500", page.保护Controls[2].ValueTextBox);
                // Clearing the static instance lets the next test's form register itself afresh.
                Protection_Parameter.protection_Parameter = null;
            }
        }

        /// <summary>Reads the Alarm page's block (par.60 = 3600 in the values) and sets row 1 (id 61).</summary>
        private static DataGridView ReadAlarmsAndSetOne(Alarm_Parameter page, string value)
        {
            // The grid is a private field, so it is fetched by reflection. Column 1 holds the
            // values, row 0 is id 60 and row 1 is id 61.
            page.Show();
            var grid = (DataGridView)typeof(Alarm_Parameter).GetField("DataGridView_Alarm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            Call(page, "btnStatus_Alarm_Param_Get_Click");
            // Row 0 showing 3600 proves the block reply arrived. Row 1 must read 0 before it is
            // set.
            Assert.True(SerialLink.Until(() => $"{grid.Rows[0].Cells[1].Value}" == "3600", 10000));
            Assert.Equal("0", $"{grid.Rows[1].Cells[1].Value}");
            grid.Rows[1].Cells[1].Value = value;
            // A content click on column 3 of row 1 is what sends that row. The grid itself is
            // passed as sender.
            Call(page, "DataGridView_Alarm_CellContentClick", grid, new DataGridViewCellEventArgs(3, 1));
            return grid;
        }

        /// <summary>
        /// Over RS485 the set must reach par.61 in the pack, and the page's acknowledgement dialog
        /// must appear and be closed.
        /// </summary>
        [Fact]
        public void AlarmPageReadsTheBlockAndSetsOne()
        {
            using (var link = Link("par.60 = 3600"))
            using (var page = new Alarm_Parameter())
            {
                ReadAlarmsAndSetOne(page, "3400");
                // 3400 goes out as the integer 48 0D 00 00; the acknowledgement's dialog shows on the RS485 worker.
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.61") == "3400"));
                Form dialog = null;
                // The dialog is found by its title among all open forms. The assignment inside the
                // lambda keeps it for closing.
                Assert.True(SerialLink.Until(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "成功提示")) != null));
                // Close must run on the thread that owns the dialog, so it is marshalled there
                // with Invoke.
                dialog.Invoke(new Action(dialog.Close));
            }
        }

        /// <summary>
        /// Runs the same read and set through the Connect form's CAN path. It then clears row 1 and
        /// reads the block again to see 3400 come back from the device.
        /// </summary>
        [Fact]
        public void AlarmPageOverCan()
        {
            string values = Path.GetTempFileName(), cwd = Directory.GetCurrentDirectory();
            // A minimal values file: two cells, one temperature, and par.60 = 3600 for the alarm
            // block's first row.
            File.WriteAllText(values, "cells = 3300,3301\ntemps = 25\npar.60 = 3600\n");
            Environment.SetEnvironmentVariable("BMS_VALUES", values);
            // The working directory is moved to the test output folder while connecting. It and
            // BMS_VALUES are both restored in finally.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var connect = new Connect();
            Func<string, Control> field = name => (Control)typeof(Connect).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(connect);
            try
            {
                connect.Show();
                connect.combobox_Login_Style.SelectedIndex = 1; // CAN
                ((UIComboBox)field("combobox_Login_Equipment")).SelectedIndex = 4; // USBCAN-II
                ((Button)field("uibutton_Connect")).PerformClick();
                using (var page = new Alarm_Parameter())
                {
                    DataGridView grid = ReadAlarmsAndSetOne(page, "3400");
                    grid.Rows[1].Cells[1].Value = "";
                    Call(page, "btnStatus_Alarm_Param_Get_Click");
                    Assert.True(SerialLink.Until(() => $"{grid.Rows[1].Cells[1].Value}" == "3400", 10000));
                }
            }
            finally
            {
                // The Connect button is pressed a second time only when Program.UsbCanDev is set,
                // which closes the opened device.
                if (Program.UsbCanDev != null) ((Button)field("uibutton_Connect")).PerformClick();
                connect.Close();
                Directory.SetCurrentDirectory(cwd);
                Environment.SetEnvironmentVariable("BMS_VALUES", null);
                File.Delete(values);
            }
        }

        /// <summary>
        /// Covers the Factory page's combo row 137, number row 130, battery type row 129 and CAN
        /// rate row 140. It also covers the base rows, the parameter version, and a restore of the
        /// system parameters.
        /// </summary>
        [Fact]
        public void FactoryPageParametersBaseRowsVersionAndReset()
        {
            using (var link = Link("par.137 = 19200"))
            using (var page = new Factory_Parameter())
            {
                page.Show();
                Assert.True(SerialLink.Until(() => page.Factory_ParameterControls.Count == 33 && page.Factory_ParameterBaseControls.Count == 10));
                UserControlFactory_Parameter number = page.Factory_ParameterControls[130], combo = page.Factory_ParameterControls[137], type = page.Factory_ParameterControls[129], can = page.Factory_ParameterControls[140];
                Press(combo, "D_读取");
                // par.137 = 19200 from the extra line shows as combo item 3. Choosing item 2 below
                // makes the set send 9600.
                Assert.True(SerialLink.Until(() => combo.ValueCmbIndex == 3));
                combo.ValueCmbIndex = 2;
                number.ValueTextBox = "2800";
                type.ValueCmbIndex = 5; // NCM: battery type codes count from 1
                can.ValueCmbIndex = 2; // the rate itself, 1000
                Press(combo, "D_设置");
                Press(number, "D_设置");
                Press(type, "D_设置");
                Press(can, "D_设置");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.137") == "9600" && link.Pack.Values.Get("par.130") == "2800" && link.Pack.Values.Get("par.129") == "6"
                    && link.Pack.Values.Get("par.140") == "1000"));
                // Moving the CAN combo to 0 lets the full read below prove it restores index 2
                // from the pack.
                can.ValueCmbIndex = 0;

                // Base rows, a new BMS SN and factory mode on (0x89, read back as 工厂模式).
                Call(page, "Button_Factory_Param_Get_Click");
                var baseRows = page.Factory_ParameterBaseControls;
                // The full read must fill base rows 86, 135, 113 and 110 and refill the two rows
                // set above. The wait here is 10000 ms.
                Assert.True(SerialLink.Until(() => baseRows[86].ValueTextBox == "787986662345" && baseRows[135].ValueTextBox == "PACK0000000001"
                    && baseRows[113].ValueTextBox == "12" && baseRows[110].ValueCmbIndex == 1 && number.ValueTextBox == "2800" && can.ValueCmbIndex == 2, 10000));
                baseRows[86].ValueTextBox = "787986650777";
                baseRows[110].ValueCmbIndex = 0;
                Press(baseRows[86], "D_设置");
                Press(baseRows[110], "D_设置");
                // Only the 777 tail of the new row 86 text is stored under sn. Index 0 on row 110
                // stores 137 (0x89) under factory_mode.
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("sn") == "777" && link.Pack.Values.Get("factory_mode") == "137"));
                baseRows[86].ValueTextBox = "";
                baseRows[110].ValueCmbIndex = 1;
                // Both rows were changed first, so only the reads can restore them. Row 86 must
                // rebuild the full 787986650777 from the stored tail.
                Press(baseRows[86], "D_读取");
                Press(baseRows[110], "D_读取");
                Assert.True(SerialLink.Until(() => baseRows[86].ValueTextBox == "787986650777" && baseRows[110].ValueCmbIndex == 0));

                // Parameter version: read, write.
                Call(page, "BtnGetParVersion_Click");
                Assert.True(SerialLink.Until(() => page.uiTextBox1.Text == "NOVA48V1" && page.uiTextBox2.Text == "1"));
                page.uiTextBox1.Text = "TESTPACK";
                page.uiTextBox2.Text = "7";
                Call(page, "BtnSetParVersion_Click");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par_version").StartsWith("TESTPACK0100007")));

                // Restoring the system parameters forgets what was written to 130 and 137.
                page.uiComboBox2.SelectedIndex = 1;
                // Index 1 of uiComboBox2 picks the system parameters. Afterwards par.137 is back
                // to the values' 19200 and par.130 is empty.
                Call(page, "BtnInitFactoryData_Click");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.137") == "19200" && link.Pack.Values.Get("par.130") == ""));
                Factory_Parameter.factory_Parameter = null;
            }
        }

        /// <summary>
        /// Read on row 120 opens CellOverCellSet modally and blocks, so the checks run in a
        /// WinForms timer tick inside that modal loop. Any assertion failure is kept in failure and
        /// reported once the dialog has closed.
        /// </summary>
        [Fact]
        public void Row120OpensTheCellDialogWhichReadsAndSetsTheSkippedCells()
        {
            using (var link = Link())
            using (var page = new Factory_Parameter())
            {
                page.Show();
                Assert.True(SerialLink.Until(() => page.Factory_ParameterControls.Count == 33));
                CellOverCellSet.cellOverCellSet = null;
                Exception failure = null;
                // The 100 ms delay lets Press enter the modal loop first. The tick then fires on
                // the UI thread inside it.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // Stopped at once so the tick, which blocks in SerialLink.Until, runs only
                    // once.
                    timer.Stop();
                    CellOverCellSet dialog = CellOverCellSet.cellOverCellSet;
                    try
                    {
                        // Read on load: the 16 cells of the values, no skipped cell.
                        Assert.True(SerialLink.Until(() => dialog.TxtCellNum.Text == "16" && dialog.uiComboBox_SkipCells.SelectedIndex == 0));
                        dialog.uiComboBox_SkipCells.SelectedIndex = 1;
                        dialog.CheckBoxs[4].Checked = false; // cell 5 skipped: 23 cells, mask FF FF EF
                        Call(dialog, "BtnSetCell_Click");
                        // The four bytes are read as a little-endian Int32, so the count 23 sits
                        // in the low byte with the three mask bytes above it.
                        Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.120") == BitConverter.ToInt32(new byte[] { 23, 0xFF, 0xFF, 0xEF }, 0).ToString()));
                        dialog.CheckBoxs[4].Checked = true;
                        Call(dialog, "BtnGetCell_Click");
                        // The box is rechecked first, so only the read can clear it again. The
                        // count of 23 must come back too.
                        Assert.True(SerialLink.Until(() => !dialog.CheckBoxs[4].Checked && dialog.TxtCellNum.Text == "23"));
                        // A set on the first option (no mask), then on the second with the boxes untouched: their mask again.
                        dialog.uiComboBox_SkipCells.SelectedIndex = 0;
                        Call(dialog, "BtnSetCell_Click");
                        // With the first option, par.120 holds only the count 23, with no mask
                        // bytes.
                        Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.120") == "23"));
                        dialog.uiComboBox_SkipCells.SelectedIndex = 1;
                        Call(dialog, "BtnSetCell_Click");
                        Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.120") == BitConverter.ToInt32(new byte[] { 23, 0xFF, 0xFF, 0xEF }, 0).ToString()));
                    }
                    catch (Exception ex) { failure = ex; }
                    // Closing ends the modal dialog so Press below returns. It runs even after a
                    // failed assertion.
                    dialog.Close();
                };
                timer.Start();
                Press(page.Factory_ParameterControls[120], "D_读取"); // modal until the timer closes it
                timer.Dispose();
                // The exception's text becomes the message, so a failure inside the tick shows its
                // own cause.
                Assert.True(failure == null, $"{failure}");
                CellOverCellSet.cellOverCellSet = null;
                Factory_Parameter.factory_Parameter = null;
            }
        }

        /// <summary>
        /// Puts a 128-byte pattern in group 3 and reads all groups to a file. It then moves the
        /// pattern to group 5 in the pack, writes the file back and reads again. The second file
        /// must equal the first, so WriteAll restored group 3 and overwrote group 5.
        /// </summary>
        [Fact]
        public void ReadAllParRoundTripsTheGroupsThroughAFile()
        {
            // The hex string runs 00, 01 up to 7F, so byte i of the group equals i.
            string pattern = string.Concat(Enumerable.Range(0, 128).Select(i => i.ToString("X2")));
            string first = Path.GetTempFileName(), second = Path.GetTempFileName();
            // ReadAll and WriteAll block, so they run on a pool thread while Until polls for up to
            // 15000 ms. off is true only if the job finished in time and returned true.
            Func<Func<bool>, bool> off = job => { Task<bool> t = Task.Run(job); return SerialLink.Until(() => t.IsCompleted, 15000) && t.Result; };
            using (var link = Link("group.3 = " + pattern))
            using (var page = new ReadAllPar())
            {
                page.Show();
                ((Button)typeof(ReadAllPar).GetField("BtnGetParVersion", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).PerformClick();
                Assert.True(SerialLink.Until(() => page.TxtParVersion.Text == "NOVA48V1010000120260101000000"));
                Assert.True(off(() => page.ReadAll(first)));
                byte[] saved = File.ReadAllBytes(first);
                // 1024 bytes is eight groups of 128. Group 3's last byte sits at 3*128+127 = 511
                // and holds 0x7F.
                Assert.Equal(1024, saved.Length);
                Assert.Equal(0x7F, saved[3 * 128 + 127]);
                link.Pack.Values.Set("group.3", "");
                link.Pack.Values.Set("group.5", pattern);
                Assert.True(off(() => { page.WriteAll(first); return true; }));
                Assert.True(off(() => page.ReadAll(second)));
                Assert.Equal(saved, File.ReadAllBytes(second));
                ReadAllPar.readAllPar = null;
            }
            File.Delete(first);
            File.Delete(second);
        }

        /// <summary>
        /// Sets the clock from an empty row 79, which sends the PC's time, and checks that an
        /// unchosen combo leaves par.129 alone. The rows holding 12a only need to be pressed
        /// without throwing.
        /// </summary>
        [Fact]
        public void FactoryPageSetsTheClockFromAnEmptyRowAndSendsNothingForNoChoiceOrTextThatIsNoNumber()
        {
            using (var link = Link())
            using (var page = new Factory_Parameter())
            {
                page.Show();
                Assert.True(SerialLink.Until(() => page.Factory_ParameterControls.Count == 33 && page.Factory_ParameterBaseControls.Count == 10));
                Press(page.Factory_ParameterControls[137], "D_设置"); // no item chosen: nothing sent
                Press(page.Factory_ParameterControls[129], "D_设置");
                Press(page.Factory_ParameterBaseControls[79], "D_设置"); // the PC's clock; the row is still empty
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("rtc").StartsWith(DateTime.Now.ToString("yyyy-MM-dd"))));
                // par.129 keeps 3 from the shared values, because row 129 had no item chosen.
                Assert.Equal("3", link.Pack.Values.Get("par.129"));
                page.Factory_ParameterControls[130].ValueTextBox = page.Factory_ParameterBaseControls[113].ValueTextBox = "12a";
                Press(page.Factory_ParameterControls[130], "D_设置");
                Press(page.Factory_ParameterBaseControls[113], "D_设置");
                Factory_Parameter.factory_Parameter = null;
            }
        }

        /// <summary>
        /// Runs with no link. Every row must be its panel's client width less 40, and text such as
        /// 3.5 or abc must bring up the failure tip. Read All under Upper_Connect_Style 3 must
        /// leave its button enabled.
        /// </summary>
        [Fact]
        public void ProtectionRowsFitTheirPanelRefuseTextThatIsNoNumberAndReadAllEndsOver4G()
        {
            using (var page = new Protection_Parameter())
            {
                page.Show();
                var rows = page.保护Controls.Values.Concat(page.报警Controls.Values);
                // 93 rows are the 49 protection rows plus the 44 alarm rows.
                Assert.True(SerialLink.Until(() => rows.Count() == 93 && rows.All(r => r.Parent != null && r.Width == r.Parent.ClientSize.Width - 40)));
                page.保护Controls[2].ValueTextBox = "3.5";
                page.报警Controls[61].ValueTextBox = "abc";
                Press(page.保护Controls[2], "D_设置");
                Press(page.报警Controls[61], "D_设置");
                Assert.True(SerialLink.Until(() => HistoryTests.TipShown(Language.SelectLanguage("C_失败提示"))));
                var button = page.Controls.Find("btnStatus_Protection_Param_Get", true)[0];
                // The style is 3 only around the call and back to 0 right after, so later tests
                // keep the default.
                Program.global_data.Upper_Connect_Style = 3;
                Call(page, "btnStatus_Protection_Param_Get_Click");
                Program.global_data.Upper_Connect_Style = 0;
                Assert.True(button.Enabled);
                Protection_Parameter.protection_Parameter = null;
            }
        }

        /// <summary>
        /// processNumber above 5 means Read All has passed its first rows. Closing the link then
        /// must re-enable the button and leave _485isSend true.
        /// </summary>
        [Fact]
        public void ProtectionReadAllEndsWhenTheLinkIsClosedMidway()
        {
            using (var link = Link())
            using (var page = new Protection_Parameter())
            {
                page.Show();
                var button = page.Controls.Find("btnStatus_Protection_Param_Get", true)[0];
                Call(page, "btnStatus_Protection_Param_Get_Click");
                Assert.True(SerialLink.Until(() => page.processNumber > 5));
                link.Disconnect();
                Assert.True(SerialLink.Until(() => button.Enabled && Program.global_data._485isSend));
                Protection_Parameter.protection_Parameter = null;
            }
        }
    }
}
