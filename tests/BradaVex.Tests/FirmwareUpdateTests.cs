/*
 * Drives the two firmware-update pages end to end against a pack that answers from a temp copy of
 * the stub values file, and checks that the bytes the pack receives equal the image sent. The CAN
 * test connects through the Connect page with HistoryTests.ConnectCan and runs three updates on
 * one page: a good one, one whose file has vanished, and one after can_silent is added so that no
 * answer comes. A 100 ms WinForms timer closes the modal result dialogs and records each title
 * with the progress bar value. The RS485 test starts a SerialLink, sets the pack's boot mode and
 * image target through its Values, then waits for the success label.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class FirmwareUpdateTests
    {
        [Fact]
        public void CanUpdateSendsTheFileAndReportsAMissingAnswer()
        {
            // Every path is a temp file so the test leaves nothing in the build tree; cwd is saved
            // because ConnectCan moves the current directory to the base directory, and it is
            // restored at the end.
            string values = Path.GetTempFileName(), firmware = Path.GetTempFileName(), received = Path.GetTempFileName(), cwd = Directory.GetCurrentDirectory();
            // The relative path climbs from the test's working directory to the stubs folder; true
            // overwrites the empty file GetTempFileName already created.
            File.Copy("../../../../../stubs/pack.values", values, true);
            byte[] image = new byte[3000];
            // A fixed seed gives the same 3000 bytes on every run, so the byte-for-byte comparison
            // is repeatable.
            new Random(5).NextBytes(image);
            File.WriteAllBytes(firmware, image);
            // The page must open the image for reading only, or the update fails; File.Delete
            // throws on a read-only file, so the attribute is reset before deletion.
            File.SetAttributes(firmware, FileAttributes.ReadOnly);
            // CAN_FW_OUT names the file the received image is written to, which is compared with
            // the image below; it is cleared at the end.
            Environment.SetEnvironmentVariable("CAN_FW_OUT", received);
            Connect link = HistoryTests.ConnectCan(values);
            using (var page = new Firmware_Update_CAN())
            {
                // The result dialogs are modal: note each title with the progress shown beside it
                // (waiting up to 3 s for the page to show 100) and close it.
                var dialogs = new List<string>();
                int ticks = 0;
                var closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        // Only a success dialog waits for the bar; any other title is recorded and
                        // closed on the first tick that sees it.
                        if (page.uiProcessBar1.Value != 100 && f.Text == "成功提示" && ++ticks < 30) continue;
                        dialogs.Add(f.Text + " " + page.uiProcessBar1.Value);
                        f.Close();
                    }
                };
                closer.Start();
                page.Show();
                page.TxtFilePath.Text = firmware;
                page.BtnUpdate.PerformClick();
                Assert.True(Process_UpDataDisplay_Task.t.IsBackground); // the display loop can't hold the process open
                // The scrolling text shows the update has started before the long wait for the
                // success dialog.
                Assert.True(SerialLink.Until(() => page.ScrollingText_CAN_Update.Text == "固件更新中,请稍等...", 5000));
                Assert.True(SerialLink.Until(() => dialogs.Contains("成功提示 100"), 30000));
                // The next click waits until CanIsDownload drops, so each run starts from an idle
                // page.
                Assert.True(SerialLink.Until(() => !Program.global_data.CanIsDownload));
                // The lengths must match as well, so a lost, doubled or padded frame fails here.
                Assert.Equal(image, File.ReadAllBytes(received));

                // A file gone by the time its size is to be sent ends the update with the error shown.
                page.TxtFilePath.Text = firmware + ".gone";
                page.BtnUpdate.PerformClick();
                Assert.True(SerialLink.Until(() => dialogs.Any(d => d.StartsWith("失败提示")), 10000));
                Assert.True(SerialLink.Until(() => !Program.global_data.CanIsDownload));
                // Cleared so the failure from the missing file cannot satisfy the next check.
                dialogs.Clear();
                page.TxtFilePath.Text = firmware;

                // With can_silent set the pack no longer answers, so this run must end in a
                // failure dialog and not hang.
                File.AppendAllText(values, "can_silent = 1\n");
                page.BtnUpdate.PerformClick();
                Assert.True(SerialLink.Until(() => dialogs.Any(d => d.StartsWith("失败提示")), 10000));
                Assert.True(SerialLink.Until(() => !Program.global_data.CanIsDownload));
                // Disposed inside the using, so no tick runs after the page is disposed.
                closer.Dispose();
            }
            HistoryTests.DisconnectCan(link);
            Directory.SetCurrentDirectory(cwd);
            Environment.SetEnvironmentVariable("CAN_FW_OUT", null);
            // Clears the static firmware_update_can field so later tests do not find this disposed
            // page.
            Firmware_Update_CAN.firmware_update_can = null;
            File.SetAttributes(firmware, FileAttributes.Normal);
            File.Delete(values);
            File.Delete(firmware);
            File.Delete(received);
        }

        [Fact]
        public void Rs485UpdateSendsTheFileToTheBootLoader()
        {
            string values = Path.GetTempFileName(), firmware = Path.GetTempFileName(), received = Path.GetTempFileName();
            File.Copy("../../../../../stubs/pack.values", values, true);
            byte[] image = new byte[256 * 1024 + 5000]; // past block 255, where the block number wraps
            new Random(17).NextBytes(image);
            File.WriteAllBytes(firmware, image);
            // The using blocks dispose the page before the link.
            using (var link = SerialLink.Start(values))
            using (var page = new Firmware_Update_RS485())
            {
                page.Show();
                link.Connect(3);
                // firmware_image tells the pack where to write what it receives, and boot = 1
                // makes it answer as the boot loader the test name refers to.
                link.Pack.Values.Set("firmware_image", received);
                link.Pack.Values.Set("boot", "1");
                page.TxtFilePath.Text = firmware;
                page.BtnUpdate.PerformClick();
                // Allows up to 90 s because the image is over 256 KiB and is sent block by block;
                // the label is looked up through Language.SelectLanguage so the check holds in the
                // current UI language.
                Assert.True(SerialLink.Until(() => page.LabStep.Text == Language.SelectLanguage("U485_固件更新成功"), 90000));
                Assert.Equal(100, page.uiProcessBar1.Value);
                Assert.Equal(image, File.ReadAllBytes(received));
                // The static fsRead stream is closed here so the firmware file can be deleted
                // below.
                Firmware_Update_RS485.fsRead.Close();
            }
            File.Delete(values);
            File.Delete(firmware);
            File.Delete(received);
        }
    }
}
