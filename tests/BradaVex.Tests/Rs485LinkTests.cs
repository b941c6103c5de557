using System.IO;
using Xunit;

namespace BradaVex.Tests
{
    public class Rs485LinkTests
    {
        [Fact]
        public void PackValuesReachTheProgramOverTheConnectPagesLink()
        {
            string values = Path.GetTempFileName();
            File.Copy("../../../../../stubs/pack.values", values, true);
            using (var link = SerialLink.Start(values))
            {
                link.Connect();
                Assert.True(SerialLink.Until(() => Program.bms_rev_basic_info.BatCount == 16 && Program.bms_rev_basic_info.TempCount == 4));
                Assert.Equal(52.3, Program.bms_rev_basic_info.TotalVol, 2);
                Assert.Equal(1.25, Program.bms_rev_basic_info.TotalCur, 2);
                Assert.Equal(87, Program.bms_rev_basic_info.SOC);
                Assert.Equal(3320, Program.bms_rev_basic_info.Cell_Vol[15]);
                Assert.Equal(28, Program.bms_rev_basic_info.Temp_Tot[3]);
            }
            File.Delete(values);
        }
    }
}
