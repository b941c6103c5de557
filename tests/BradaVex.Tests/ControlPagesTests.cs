/*
 * Checks the System_Control and BalanceInfo pages over a serial link. Each test copies the shared
 * pack.values into a temp file, starts SerialLink on it, shows the page and connects with that
 * page's number (5 or 6). It then polls until the page shows the values from the file. After the
 * using block has disposed the page, the page's static instance is set to null and the copy is
 * deleted.
 */
using System.Drawing;
using System.IO;
using BradaVex.Class;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class ControlPagesTests
    {
        [Fact]
        public void ControlPageShowsTheBuzzerAndTheBalancingCellsAndSwitchesThem()
        {
            string values = Path.GetTempFileName();
            File.Copy("../../../../../stubs/pack.values", values, true);
            using (var link = SerialLink.Start(values))
            using (var page = new System_Control())
            {
                page.Show();
                link.Connect(5);
                // pack.values: buzzer 0, balance on, cells 3 and 7 balancing.
                Assert.True(SerialLink.Until(() => page.Buzzer.Text == Language.SelectLanguage("SC_关") && page.BalanceList[2].BackColor == Color.Green));
                // BalanceList is zero-based, so cells 3 and 7 are entries 2 and 6, while entry 0
                // stays white.
                Assert.Equal(Color.Green, page.BalanceList[6].BackColor);
                Assert.Equal(Color.White, page.BalanceList[0].BackColor);
                Assert.Equal(Language.SelectLanguage("SC_开"), page.TxtBalanceStatus.Text);

                // The buzzer is switched on and then its status is read; the wait expects the
                // label to change only through that read.
                page.BtnBuzzerOn.PerformClick();
                page.BtnBuzzerStatus.PerformClick();
                Assert.True(SerialLink.Until(() => page.Buzzer.Text == Language.SelectLanguage("SC_开")));
                // Switching balance off must clear the green cells and the status box together.
                page.BtnBalanceOff.PerformClick();
                Assert.True(SerialLink.Until(() => page.BalanceList[2].BackColor == Color.White && page.TxtBalanceStatus.Text == Language.SelectLanguage("SC_关")));
                page.BtnBalanceOn.PerformClick();
                // Switching balance back on must make cell 7 green again.
                Assert.True(SerialLink.Until(() => page.BalanceList[6].BackColor == Color.Green));
            }
            // Reset after disposal, so the next System_Control page starts without this one.
            System_Control.system_Control = null;
            File.Delete(values);
        }

        [Fact]
        public void BalancePageFillsItsBoxesFromTheBalanceBoardFrame()
        {
            string values = Path.GetTempFileName();
            File.Copy("../../../../../stubs/pack.values", values, true);
            using (var link = SerialLink.Start(values))
            using (var page = new BalanceInfo())
            {
                page.Show();
                link.Connect(6);
                // Waits for the current box to be filled, then checks the other boxes filled from
                // the same frame.
                Assert.True(SerialLink.Until(() => page.Txt均衡板均衡电流.Text != ""));
                Assert.Equal("100", page.Txt软件版本.Text);
                Assert.Equal(Language.SelectLanguage("S_无报警"), page.Txt故障状态.Text);
                Assert.Equal("25", page.TxtIC1温度.Text);
                Assert.Equal("28", page.TxtIC4温度.Text);
                // The balancing state is shown as the names of the set bits, joined by commas.
                Assert.Equal("Bit0,Bit2", page.Txt均衡板均衡状态.Text);
                Assert.Equal("500 mA", page.Txt均衡板均衡电流.Text);
                Assert.Equal("-", page.Txt均衡板看门狗状态.Text);
            }
            BalanceInfo.balanceInfo = null;
            File.Delete(values);
        }
    }
}
