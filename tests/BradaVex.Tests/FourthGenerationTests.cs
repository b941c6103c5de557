/*
 * Checks the 4G parameter page over RS485: its rows fill from the poll, a group's 设置 button writes
 * that group's values to the pack and its 读取 button reads them back, and the reset button answers.
 * GroupButton finds a group's button by walking the control tree, and MqttLinkTests reuses it for
 * the same page over the SN link.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class FourthGenerationTests
    {
        /// <summary>
        /// Depth-first search of every nested control for a Button whose Tag is the group number as
        /// a byte and whose text matches; a Tag of any other type never matches, and null is
        /// returned when nothing matches.
        /// </summary>
        internal static Button GroupButton(Control parent, byte group, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button b && b.Tag is byte tag && tag == group && b.Text == text) return b;
                Button found = GroupButton(c, group, text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void GroupsFillFromThePollAndSetsAreReadBack()
        {
            string values = Path.GetTempFileName();
            File.Copy("../../../../../stubs/pack.values", values, true);
            using (var link = SerialLink.Start(values))
            using (var page = new Fourth_Generation())
            {
                page.Show();
                link.Connect(2);
                // Indexed first by group number, then by field within the group.
                var rows = page.showParValueControls;
                // Group 1 is filled only by the poll, so this wait shows that one poll cycle has
                // been decoded.
                Assert.True(SerialLink.Until(() => rows[1][0].Value == "861234567890123"));
                Assert.Equal("25", rows[1][9].Value);

                rows[121][0].Value = "test.apn";
                rows[122][0].Value = "1";
                rows[122][1].Value = "1884";
                rows[122][2].Value = "0";
                rows[122][3].Value = "mqtt.test";
                GroupButton(page, 121, "设置").PerformClick();
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("4g.121") == "test.apn"));
                GroupButton(page, 122, "设置").PerformClick();
                // The pack stores a group of several fields as its fields joined by commas, in row
                // order.
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("4g.122") == "1,1884,0,mqtt.test"));
                Assert.True(SerialLink.Until(() => HistoryTests.TipShown("设置成功")));

                // Clearing the fields first means that the values seen after 读取 must have come
                // back from the pack.
                rows[121][0].Value = "";
                rows[122][3].Value = "";
                GroupButton(page, 121, "读取").PerformClick();
                GroupButton(page, 122, "读取").PerformClick();
                Assert.True(SerialLink.Until(() => rows[121][0].Value == "test.apn" && rows[122][3].Value == "mqtt.test" && rows[122][1].Value == "1884"));
                // A port still showing the dash sends nothing, and the polling comes back.
                rows[122][1].Value = "-";
                GroupButton(page, 122, "设置").PerformClick();
                Assert.True(SerialLink.Until(() => !Program.global_data._485isSend));
                Assert.True(SerialLink.Until(() => Program.global_data._485isSend));

                ((Button)page.Controls.Find("BtnReseet", true).Single()).PerformClick();
                Assert.True(SerialLink.Until(() => HistoryTests.TipShown("复位成功")));
            }
            // Clears the static page reference so the next test that opens this page builds a new
            // one.
            Fourth_Generation.fourth_Generation = null;
            File.Delete(values);
        }
    }
}
