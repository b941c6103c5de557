/*
 * Records live data to CSV through Program.realtime_save. The first test fills
 * Program.bms_rev_basic_info and the Summary page's alarm text, records for 2.5 s, and checks that
 * the header and data rows line up. The second starts with an empty path and checks the recorder
 * keeps running and writes once a path is set.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace BradaVex.Tests
{
    public class RealTimeSaveTests
    {
        [Fact]
        public void RowsFromThePackValuesKeepTheHeadersColumns()
        {
            string file = Path.Combine(Path.GetTempPath(), "realtime_" + System.Guid.NewGuid() + ".csv");
            var info = Program.bms_rev_basic_info;
            using (var page = Rs485LinkTests.SummaryPage())
            {
                info.TotalVol = 52.3;
                info.TotalCur = 1.25;
                info.SOC = 87;
                info.Cell_Vol[0] = 3301;
                // Discharge over-temperature (bit 13) and short circuit (bit 15): the alarm text
                // the page builds goes into one column.
                info.Alarm_First = (1 << 13) | (1 << 15);
                // UpdateAlarm builds the alarm text the recorder writes, so it runs before
                // recording starts.
                page.UpdateAlarm();
                // As the page's and the main window's recording handlers start and stop it.
                Program.realtime_save.localFilePath = file;
                Program.global_data.RealTime_Save_Status = true;
                Program.realtime_save.Process_RealTime_Save_Thread();
                // 2.5 s must give a header and two data rows, the three lines asserted below.
                Thread.Sleep(2500);
                Program.global_data.RealTime_Save_Status = false;
                Program.realtime_save.Process_RealTime_Save_Abort_Thread();
            }
            string[][] rows = File.ReadAllLines(file, Encoding.Default).Select(l => l.Split(',')).ToArray();
            // Clears the shared info so later tests do not see these values.
            info.BMS_Rev_Basic_Info_Clear();
            File.Delete(file);

            Assert.Equal(3, rows.Length);
            Assert.All(rows, r => Assert.Equal(rows[0].Length, r.Length));
            int col = System.Array.IndexOf(rows[0], "Alarm Type");
            Assert.Equal("放电高温报警-短路报警-", rows[1][col]);
            // Columns 4 to 6 hold the total voltage, current and SOC set above.
            Assert.Equal(new[] { "52.3", "1.25", "87" }, rows[1].Skip(4).Take(3));
            Assert.Equal("3301", rows[1][System.Array.IndexOf(rows[0], "V1")]);
        }

        [Fact]
        public void AnEmptyPathLosesItsRowsButNotTheRecorder()
        {
            string file = Path.Combine(Path.GetTempPath(), "realtime_" + System.Guid.NewGuid() + ".csv");
            Program.realtime_save.localFilePath = "";
            Program.global_data.RealTime_Save_Status = true;
            Program.realtime_save.Process_RealTime_Save_Thread();
            Thread.Sleep(1500);
            Program.realtime_save.localFilePath = file;
            Thread.Sleep(1500);
            Program.global_data.RealTime_Save_Status = false;
            Program.realtime_save.Process_RealTime_Save_Abort_Thread();
            // Only 1.5 s passes after the path is set, giving the header and one row. Rows from
            // the empty-path period are lost.
            Assert.Equal(2, File.ReadAllLines(file).Length);
            File.Delete(file);
        }
    }
}
