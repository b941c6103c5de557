using System;
using System.IO;
using BradaVex.Class;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class FirmwareUpdateTests
    {
        [Fact]
        public void Rs485UpdateSendsTheFileToTheBootLoader()
        {
            string values = Path.GetTempFileName(), firmware = Path.GetTempFileName(), received = Path.GetTempFileName();
            File.Copy("../../../../../stubs/pack.values", values, true);
            byte[] image = new byte[5000];
            new Random(17).NextBytes(image);
            File.WriteAllBytes(firmware, image);
            using (var link = SerialLink.Start(values))
            using (var page = new Firmware_Update_RS485())
            {
                page.Show();
                link.Connect(3);
                link.Pack.Values.Set("firmware_image", received);
                link.Pack.Values.Set("boot", "1");
                page.TxtFilePath.Text = firmware;
                page.BtnUpdate.PerformClick();
                Assert.True(SerialLink.Until(() => page.LabStep.Text == Language.SelectLanguage("U485_固件更新成功"), 20000));
                Assert.Equal(100, page.uiProcessBar1.Value);
                Assert.Equal(image, File.ReadAllBytes(received));
                Firmware_Update_RS485.fsRead.Close();
            }
            File.Delete(values);
            File.Delete(firmware);
            File.Delete(received);
        }
    }
}
