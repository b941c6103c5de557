/*
 * Exercises the Connect page's CAN path from start to finish. Each test's constructor writes a
 * values file, points BMS_VALUES at it, moves to the output folder and selects CAN; Dispose undoes
 * these steps in reverse order. A test connects by choosing a device index and clicking the page's
 * private connect button, both reached through reflection. It then polls Program's static state
 * (bms_rev_basic_info, UsbCanDev, syncUpdate) until the background poll has filled it. xUnit
 * builds a new instance of this class for every test, but that state is shared, so each test
 * relies on Dispose to disconnect first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    /// <summary>
    /// The CAN link through the Connect page against the ControlCAN stand-in (stubs/ControlCAN),
    /// which answers from the values file these tests write.
    /// </summary>
    public class CanLinkTests : IDisposable
    {
        /// <summary>
        /// 26 cell voltages that step by 11 from 3250, so index 25 is 3525. A value in the wrong
        /// slot, or one left at zero, breaks the sequence comparison.
        /// </summary>
        private static readonly int[] Cells = Enumerable.Range(0, 26).Select(i => 3250 + 11 * i).ToArray();
        private static readonly int[] Temps = { 21, 22, 23, 24, 25, 26, 27, 28, 29 };
        /// <summary>
        /// A fresh temp file for each test instance: the constructor fills it and Dispose deletes
        /// it.
        /// </summary>
        private readonly string values = Path.GetTempFileName();
        private readonly string cwd = Directory.GetCurrentDirectory();
        private readonly Connect page = new Connect();

        public CanLinkTests()
        {
            File.WriteAllText(values, "voltage = 48.7\ncurrent = -2.5\nsoc = 64\ndesign_capacity = 120\n" +
                "cells = " + string.Join(",", Cells) + "\ntemps = " + string.Join(",", Temps) + "\n");
            // Dispose sets this back to null, so later tests don't read a file that has been
            // deleted.
            Environment.SetEnvironmentVariable("BMS_VALUES", values);
            // Choosing CAN copies DLL/<vendor>/ControlCAN.dll in the working directory, as the program does beside its exe.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            page.Show();
            page.combobox_Login_Style.SelectedIndex = 1; // CAN
        }

        public void Dispose()
        {
            // The same button toggles the link closed. Without this, a test that ended connected
            // would leave Program's static device and poller set for the next test.
            if (Field<bool>("isOpen")) Click();
            page.Close();
            Directory.SetCurrentDirectory(cwd);
            Environment.SetEnvironmentVariable("BMS_VALUES", null);
            File.Delete(values);
        }

        /// <summary>
        /// Reads a private instance field of the page. A misspelt name makes GetField return null,
        /// and the GetValue call then throws NullReferenceException.
        /// </summary>
        private T Field<T>(string name) => (T)typeof(Connect).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

        /// <summary>
        /// One button both connects and disconnects, depending on the page's current state.
        /// </summary>
        private void Click() => Field<Sunny.UI.UIButton>("uibutton_Connect").PerformClick();

        /// <summary>
        /// Selects the device by its position in the equipment list, then clicks. Index 0 is the
        /// list's placeholder and 4 is USBCAN-II.
        /// </summary>
        private void ConnectDevice(int type)
        {
            Field<Sunny.UI.UIComboBox>("combobox_Login_Equipment").SelectedIndex = type;
            Click();
        }

        /// <summary>
        /// Checks done every 50 ms, up to tries times (100 tries is about 5 s), then makes one last
        /// check. A condition met during the final sleep therefore still counts.
        /// </summary>
        private static bool Until(Func<bool> done, int tries = 100)
        {
            for (int i = 0; i < tries && !done(); i++) Thread.Sleep(50);
            return done();
        }

        [Fact]
        public void ConnectShowsThePackFromTheValuesFileAndDisconnectCloses()
        {
            ConnectDevice(0); // "Select following devices": refused inside CAN_Connect's own catch
            Assert.False(Field<bool>("isOpen"));
            Assert.Null(Program.UsbCanDev);

            ConnectDevice(4); // USBCAN-II
            Assert.True(Program.UsbCanDev.IsOpened);
            Assert.NotNull(Program.syncUpdate);
            // The wait below reads this captured instance, so it passes only if the poll updates
            // that same object in place.
            var pack = Program.bms_rev_basic_info;
            // Waits until the last cell and the last sensor hold the file's values, then compares
            // the rest of the pack.
            Assert.True(Until(() => pack.Cell_Vol[25] == Cells[25] && pack.Temp_Tot[8] == Temps[8]));
            Assert.Equal(48.7, pack.TotalVol, 2);
            Assert.Equal(-2.5, pack.TotalCur, 2);
            Assert.Equal(64, pack.SOC);
            // Only the first 26 cells and 9 temperatures are compared; the arrays may be longer.
            Assert.Equal(Cells, pack.Cell_Vol.Take(Cells.Length));
            Assert.Equal(Temps, pack.Temp_Tot.Take(Temps.Length));

            // Disconnecting must clear both static handles, not just close the device.
            Click(); // disconnect
            Assert.False(Field<bool>("isOpen"));
            Assert.Null(Program.UsbCanDev);
            Assert.Null(Program.syncUpdate);
        }

        [Fact]
        public void DesignCapacityWrittenOver0x760IsReadBackByThePoll()
        {
            ConnectDevice(4);
            // Reading 120 from the file first shows the poll is running before the write is sent.
            Assert.True(Until(() => Program.bms_rev_basic_info.Design_Capacity == 120));
            // As the Detail page writes it: hundredths of Ah, low byte first (25000).
            Process_Data_Task.CanSendData(0x760, new byte[] { 0x56, 0x7C, 0x04, 0xA8, 0x61, 0x00, 0x00 });
            // The capacity bytes are 0xA8 and 0x61, so 0xA8 + 0x61 × 256 = 25000 hundredths of an
            // Ah, which the poll must read back as 250.
            Assert.True(Until(() => Program.bms_rev_basic_info.Design_Capacity == 250));
        }

        [Fact]
        public void FactoryPageReadsTheCabinetProtocolAndUsageTypeAsIndexes()
        {
            // Appended before connecting, so both parameters are already in the file when the link
            // opens.
            File.AppendAllText(values, "par.150 = 1\npar.183 = 2\n");
            ConnectDevice(4);
            using (var factory = new Factory_Parameter())
            {
                factory.Show();
                // The page builds 33 parameter rows, yet the collection is read by parameter
                // number (150, 183), not by position.
                Assert.True(Until(() => factory.Factory_ParameterControls.Count == 33));
                // Runs the page's private Get handler with a null sender and empty args, the same
                // entry a click uses.
                typeof(Factory_Parameter).GetMethod("Button_Factory_Param_Get_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(factory, new object[] { null, EventArgs.Empty });
                // The cabinet protocol (150) and the usage type (183) must come back as list
                // indexes equal to the appended values 1 and 2. Passing 200 tries allows about 10
                // s.
                Assert.True(Until(() => factory.Factory_ParameterControls[150].ValueCmbIndex == 1 && factory.Factory_ParameterControls[183].ValueCmbIndex == 2, 200));
                // Sets the static Factory_Parameter reference to null, so later tests cannot reach
                // this disposed page through it.
                Factory_Parameter.factory_Parameter = null;
            }
        }

        [Fact]
        public void ParameterVersionWrittenOverCanIsReadBack()
        {
            ConnectDevice(4);
            Class.ParVersionFunc.SetParVersion(new ParVersion { BmsName = "BATTERY1", ParType = 2, Version = 7 });
            Class.ParVersionFunc.GetParVersion();
            // Name, type 2 and version 7 read back run together as "BATTERY10200007", followed by
            // the current year. The ?. keeps the wait false while the version is still null.
            Assert.True(Until(() => Program.bms_rev_basic_info.BmsParVersion?.StartsWith("BATTERY10200007" + DateTime.Now.Year) == true));
        }

        [Fact]
        public void AConnectFailingAfterTheOpenLeavesNoOpenDeviceBehind()
        {
            var rate = Field<Sunny.UI.UIComboBox>("combobox_Login_BaudRate");
            rate.SelectedIndex = -1; // no rate: fails once the device is open
            ConnectDevice(4);
            Assert.False(Field<bool>("isOpen"));
            // Same device, now with a valid rate: this open succeeding shows the failed attempt
            // did not leave the device held.
            rate.SelectedIndex = 1;
            Click();
            Assert.True(Field<bool>("isOpen"));
        }

        [Fact]
        public void FactoryPageSendsAPcbBatchShorterThanSixCharacters()
        {
            ConnectDevice(4);
            using (var factory = new Factory_Parameter())
            {
                factory.Show();
                Assert.True(SerialLink.Until(() => factory.Factory_ParameterBaseControls.Count == 10));
                var row = factory.Factory_ParameterBaseControls[98];
                row.ValueTextBox = "2401";
                // Finds the row's set button by its translated caption, so the lookup follows
                // whatever language is in use.
                var set = row.Controls[0].Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == BradaVex.Class.Language.SelectLanguage("D_设置"));
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(set, new object[] { EventArgs.Empty });
                Process_Data_Task.CanSendData(0x75D, new byte[] { 0x4E, 0x56, 0, 0, 0, 0, 0 }); // read it back
                // The four characters come back padded to six with NUL characters.
                Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.PCB_Batch == "2401\0\0"));
                Factory_Parameter.factory_Parameter = null;
            }
        }

        [Fact]
        public void PollerQueuesItsSevenByteFramesAndTheDecoderKeepsBothAlarmWords()
        {
            // Installs a type-4 poller directly into Program, without opening a device, so the
            // frame the tick queues can be inspected in frameWrite.
            Program.syncUpdate = new ProcessCAN(4, 0, 0);
            var can = new BradaVex.ConnectStyle_CAN.Process_CAN_Data();
            Program.global_data.CAN_Data_Set_Item = CAN_Set_Item.Normal_Send_Mode;
            Program.global_data.Upper_CAN_Send_Times = 0;
            can.CAN_Send_Timer_Tick(null, EventArgs.Empty); // the first query, 0x600 01, checksum 01
            CANFrame sent = Assert.Single(Program.syncUpdate.frameWrite);
            Assert.Equal(0x600u, sent.CAN_ID);
            // Seven data bytes, then the checksum in the eighth byte: a lone 1 gives checksum 1.
            Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 0, 0, 1 }, sent.CAN_Data);
            // Basic info subtype 0x05 carries bits 0-15 of both alarm words, 0x06 bits 16-31.
            MethodInfo decode = can.GetType().GetMethod("DisplayUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
            // DisplayUpdate is private and is reached by reflection; each call decodes one
            // received frame.
            decode.Invoke(can, new object[] { new CANFrame(0x600, 0, 8, new byte[] { 5, 0, 1, 0, 2, 0, 0, 0 }) });
            decode.Invoke(can, new object[] { new CANFrame(0x600, 0, 8, new byte[] { 6, 0, 4, 0, 8, 0, 0, 0 }) });
            // Low word 1 from subtype 0x05 and high word 4 from 0x06 give 0x40001. For the second
            // word, 2 and 8 give 0x80002.
            Assert.Equal(0x40001, Program.bms_rev_basic_info.Alarm_First);
            Assert.Equal(0x80002, Program.bms_rev_basic_info.Alarm_Second);
            // Dispose only disconnects when isOpen is true, which it isn't here, so this poller,
            // installed by hand, is cleared by hand.
            Program.syncUpdate = null;
        }
    }
}
