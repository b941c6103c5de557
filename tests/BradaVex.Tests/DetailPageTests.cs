/*
 * Drives the Detail page through its grids and buttons as a user would, checking results either in
 * the grid or in the pack's values. WithPage copies pack.values, starts the link, connects with
 * poll list 4 and hands over to OnPage. OnPage waits for the pack data, shows the page and runs
 * the test only after the start-up fill. Cell clicks are raised through DataGridView's
 * OnCellContentClick, and buttons are found by private field name. One test takes the same route
 * over CAN through the Connect page instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    /// <summary>The Detail page (Datail_Info) over RS485 and CAN against the pack stand-ins.</summary>
    public class DetailPageTests
    {
        /// <summary>
        /// Flags that reach private fields and protected methods as well as public ones.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Returns a temp copy of the shared pack.values; the caller deletes it when done.
        /// </summary>
        private static string CopyValues()
        {
            string values = Path.GetTempFileName();
            File.Copy("../../../../../stubs/pack.values", values, true);
            return values;
        }

        /// <summary>Connects with the Detail page's poll list (4: cells, factory mode) and shows the page.</summary>
        private static void WithPage(Action<SerialLink, Datail_Info> test)
        {
            string values = CopyValues();
            using (var link = SerialLink.Start(values))
            {
                link.Connect(4);
                // The test runs while the link is still open; the copy is deleted only after the
                // link is disposed.
                OnPage(page => test(link, page));
            }
            File.Delete(values);
        }

        /// <summary>Once the pack's cells and factory mode are in, shows the page and hands it to the
        /// test when its start-up fill of the rows (a task, then a three-tick refresh) is over, as a
        /// user's first entry comes after it.</summary>
        private static void OnPage(Action<Datail_Info> test)
        {
            // Waits for a 16-cell pack and a factory mode before the page is created, so its
            // start-up fill finds them.
            Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.BatCount == 16 && Program.bms_rev_basic_info.Manufacturer_Mode != null));
            var page = new Datail_Info();
            try
            {
                page.Show();
                Assert.True(SerialLink.Until(() => !page.Timer_1000_Datail_Update.Enabled));
                test(page);
            }
            finally
            {
                // Clears the page's static instance and the per-cell offsets that calibration
                // writes into Program's shared info. Each test therefore starts with every offset
                // at 0, which the test at 581 relies on.
                page.Dispose();
                Datail_Info.Datail_Info_Obj = null;
                Array.Clear(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset, 0, Program.bms_rev_basic_info.BMS_Cell_Vol_Offset.Length);
            }
        }

        /// <summary>
        /// Clicks a button held in a private field by name; a wrong name throws
        /// NullReferenceException.
        /// </summary>
        private static void Press(object owner, string button) { ((Button)owner.GetType().GetField(button, Any).GetValue(owner)).PerformClick(); }

        /// <summary>
        /// Raises CellContentClick for one cell. In these grids column 2 sets a row's value, column
        /// 3 reads it, and in the cell grid column 4 calibrates.
        /// </summary>
        private static void Click(DataGridView grid, int column, int row)
        {
            typeof(DataGridView).GetMethod("OnCellContentClick", Any).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        /// <summary>
        /// Column 1 holds the row's shown value; it is null until a read fills it.
        /// </summary>
        private static object Row(Datail_Info page, int row) { return page.DataGridView_Basic_Data_Corrent.Rows[row].Cells[1].Value; }

        [Fact]
        public void ShownPageRefreshesThenUpdateAllFillsTheRowsFromThePack()
        {
            WithPage((link, page) =>
            {
                // The start-up refresh fills the factory-mode box and leaves row 2 (charge K) to the K read.
                Assert.Equal("非工厂模式", page.txt_FactoryMode.Text);
                Assert.Null(Row(page, 2));
                // 3301 is the first cell voltage from pack.values.
                Assert.Equal(3301, page.DataGridView_Cell_Corrent.Rows[0].Cells[1].Value);

                Press(page, "Button_Get_All_Info");
                Assert.True(SerialLink.Until(() => "USER0000000001".Equals(page.txt_BarCode.Text), 10000));
                // Rows 0 to 3 come from the pack. The coded rows checked next show text from the
                // page's own tables, so the expected values are taken from those same
                // dictionaries: battery model 3, protocol 1, switch 1.
                Assert.Equal(new object[] { "87", "12", "100", "100" }, Enumerable.Range(0, 4).Select(r => Row(page, r)));
                // Design capacity and the coded rows: battery type, cabinet protocol, DIP switch.
                Assert.Equal(new object[] { "100", page.dicBatteryModel[3], page.controllerProtocolType[1], page.SwitchModelDic[1] },
                    new[] { 5, 6, 8, 16 }.Select(r => Row(page, r)));
                Assert.Equal("787986662345", Row(page, 11));
                Assert.Equal("240101", Row(page, 12));
                Assert.Equal("PACK0000000001", page.txt_PackSN.Text);
                Assert.Equal("11:22:33:44:55:66", page.Txt_MAC.Text);
            });
        }

        [Fact]
        public void SetThenReadReturnsWhatWasSet()
        {
            WithPage((link, page) =>
            {
                var grid = page.DataGridView_Basic_Data_Corrent;
                grid.Rows[0].Cells[1].Value = "55";
                Click(grid, 2, 0);
                grid.Rows[1].Cells[1].Value = "345";
                Click(grid, 2, 1);
                // The sets must reach the pack as soc 55 and cycles 345.
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("soc") == "55" && link.Pack.Values.Get("cycles") == "345"));
                // Emptying both cells before the read means the values that come back must be
                // refilled from the pack, not left over from typing.
                grid.Rows[0].Cells[1].Value = grid.Rows[1].Cells[1].Value = null;
                Click(grid, 3, 0);
                Click(grid, 3, 1);
                Assert.True(SerialLink.Until(() => "55".Equals(Row(page, 0)) && "345".Equals(Row(page, 1))));

                page.txt_PackSN.Text = "PACK-NEW-12345";
                // uiButton10 sends the pack SN, and uiButton9 below reads it back.
                Press(page, "uiButton10");
                page.Txt_MAC.Text = "AA:BB:CC:DD:EE:01";
                Press(page, "BtnSetMAC");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("pack_sn") == "PACK-NEW-12345" && link.Pack.Values.Get("mac") == "AA:BB:CC:DD:EE:01"));
                Press(page, "uiButton9");
                Press(page, "BtnReadMAC");
                Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.PACK_SN == "PACK-NEW-12345" && Program.bms_rev_basic_info.MAC == "AA:BB:CC:DD:EE:01"));

                // A PCB batch that is not 6 characters is refused in the cell; nothing is sent.
                grid.Rows[12].Cells[1].Value = "24010";
                Click(grid, 2, 12);
                Assert.Equal("输入错误", Row(page, 12));
                // The pack still holds the file's original batch, which shows the refused entry
                // was never sent.
                Assert.Equal("240101", link.Pack.Values.Get("pcb_batch"));
            });
        }

        [Fact]
        public void MasterModeCalibratesOneCellThenAllCellsByTargetMinusMeasured()
        {
            // isMasterMode is static, so the finally block sets it back even when an assertion
            // fails.
            Program.isMasterMode = true;
            try
            {
                WithPage((link, page) =>
                {
                    Assert.Equal(50, page.uiTableLayoutPanel6.ColumnStyles[0].Width);
                    var cells = page.DataGridView_Cell_Corrent;
                    // A target of 3320 against the shown 3301 stores an offset of 19 (3320 −
                    // 3301). The next read must then show 3320.
                    cells.Rows[0].Cells[2].Value = 3320;
                    Click(cells, 4, 0);
                    Assert.Equal(19, Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[0]);
                    Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.Cell_Vol[0] == 3320));
                    // Text that is no number is refused: the last offset is not stored for that cell.
                    cells.Rows[1].Cells[2].Value = "abc";
                    Click(cells, 4, 1);
                    Assert.Equal(0, Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[1]);

                    // All 16 targets are set to 3300. Cell 0, now reading 3320, gets −20, and cell
                    // 14 gets 10, so its measured value was 3290.
                    for (int i = 0; i < 16; i++) cells.Rows[i].Cells[2].Value = 3300;
                    Press(page, "uiButton2");
                    Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.Cell_Vol.Take(16).All(v => v == 3300), 8000));
                    Assert.Equal(-20, Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[0]);
                    Assert.Equal(10, Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[14]);
                });
            }
            finally
            {
                Program.isMasterMode = false;
            }
        }

        [Fact]
        public void OnCanUpdateAllSetReadAndCalibrationGoThroughThePack()
        {
            string values = CopyValues(), cwd = Directory.GetCurrentDirectory();
            Environment.SetEnvironmentVariable("BMS_VALUES", values);
            // Choosing CAN needs the test output folder as the working directory, so the folder is
            // switched here and restored in finally.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Program.isMasterMode = true;
            var connect = new Connect();
            try
            {
                connect.Show();
                // Index 1 is CAN, and index 4 in the equipment list is USBCAN-II.
                connect.combobox_Login_Style.SelectedIndex = 1; // CAN
                ((ComboBox)typeof(Connect).GetField("combobox_Login_Equipment", Any).GetValue(connect)).SelectedIndex = 4;
                Press(connect, "uibutton_Connect");
                // Over CAN too, OnPage waits for the poll to deliver the cells and the factory
                // mode.
                OnPage(page =>
                {
                    Press(page, "Button_Get_All_Info");
                    Assert.True(SerialLink.Until(() => "240101".Equals(Row(page, 12)) && "100".Equals(Row(page, 3))));
                    Assert.Equal(new object[] { "12", "100", "100" }, Enumerable.Range(1, 3).Select(r => Row(page, r)));
                    Assert.Equal("787986662345", Row(page, 11));

                    var grid = page.DataGridView_Basic_Data_Corrent;
                    grid.Rows[1].Cells[1].Value = "345";
                    Click(grid, 2, 1);
                    grid.Rows[1].Cells[1].Value = null;
                    Click(grid, 3, 1);
                    Assert.True(SerialLink.Until(() => "345".Equals(Row(page, 1))));

                    page.DataGridView_Cell_Corrent.Rows[0].Cells[2].Value = 3320;
                    Click(page.DataGridView_Cell_Corrent, 4, 0);
                    // Same calibration as over the serial link: 3320 − 3301 = 19.
                    Assert.Equal(19, Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[0]);
                    Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.Cell_Vol[0] == 3320));

                    // A capacity with another unit is refused in the cell.
                    grid.Rows[5].Cells[1].Value = "100Ah";
                    Click(grid, 2, 5);
                    Assert.Equal("输入错误", Row(page, 5));
                });
            }
            finally
            {
                // Disconnects only if a device is still open, then restores the working directory,
                // BMS_VALUES and master mode, whatever failed above.
                if (Program.UsbCanDev != null) Press(connect, "uibutton_Connect");
                connect.Close();
                Directory.SetCurrentDirectory(cwd);
                Environment.SetEnvironmentVariable("BMS_VALUES", null);
                Program.isMasterMode = false;
                File.Delete(values);
            }
        }

        [Fact]
        public void CurrentCalibrationRowsRefuseZeroOrTextAndSendKAbove255()
        {
            WithPage((link, page) =>
            {
                var grid = page.DataGridView_Basic_Data_Corrent;
                grid.Rows[17].Cells[1].Value = "0";
                Click(grid, 2, 17);
                grid.Rows[18].Cells[1].Value = "x";
                Click(grid, 2, 18);
                Assert.Equal(new object[] { "输入错误", "输入错误" }, new[] { 17, 18 }.Select(r => Row(page, r)));
                // Sets the measured current the calibration works from. With it and an entry of 1,
                // the pack must store a charge_k of 305, a value too large for one byte.
                Program.bms_rev_basic_info.TotalCur = 3;
                grid.Rows[17].Cells[1].Value = "1";
                Click(grid, 2, 17);
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("charge_k") == "305"));
            });
        }

        [Fact]
        public void BatchCalibrationWithARowOutOfRangeOrNotANumberSendsNothing()
        {
            Program.isMasterMode = true;
            var closer = new Timer { Interval = 200 };
            // Every 200 ms, closes any open form whose type name contains MessageBox, so a dialog
            // raised by the batch run cannot hold the test.
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) f.Close(); };
            try
            {
                WithPage((link, page) =>
                {
                    closer.Start();
                    var button = (Control)typeof(Datail_Info).GetField("uiButton2", Any).GetValue(page);
                    string cells = link.Pack.Values.Get("cells");
                    // Row 3 is set first to text and then to 1000, each time with the other 15
                    // rows at 3300.
                    foreach (object bad in new object[] { "abc", 1000 })
                    {
                        for (int i = 0; i < 16; i++) page.DataGridView_Cell_Corrent.Rows[i].Cells[2].Value = i == 3 ? bad : 3300;
                        Press(page, "uiButton2");
                        // Waits for uiButton2 to be enabled again, so the batch run has ended
                        // before anything is checked.
                        Assert.True(SerialLink.Until(() => button.Enabled, 8000));
                        // This wait must stay false: the cells value staying unchanged for the
                        // whole wait shows nothing was sent.
                        Assert.False(SerialLink.Until(() => link.Pack.Values.Get("cells") != cells, 1500));
                    }
                });
            }
            finally
            {
                closer.Dispose();
                Program.isMasterMode = false;
            }
        }

        [Fact]
        public void UserSnCodeShowsTheUserSnText()
        {
            // The page is never shown; only its barcode box and the click on its picture are used.
            var page = new Datail_Info();
            string shown = null;
            var closer = new Timer { Interval = 200 };
            // shown is read straight after the click, so by then this tick must have recorded the
            // BarCode dialog's title and LabText and closed the dialog.
            closer.Tick += (s, e) =>
            {
                Form code = Application.OpenForms.OfType<BarCode>().FirstOrDefault();
                if (code == null) return;
                closer.Stop();
                shown = code.Text + ":" + code.Controls["LabText"].Text;
                code.Close();
            };
            closer.Start();
            page.txt_BarCode.Text = "USER-0001";
            typeof(Control).GetMethod("OnClick", Any).Invoke(typeof(Datail_Info).GetField("PicGetUserBarcode", Any).GetValue(page), new object[] { EventArgs.Empty });
            Assert.Equal("用户SN:USER-0001", shown);
            page.Dispose();
            Datail_Info.Datail_Info_Obj = null;
        }
    }
}
