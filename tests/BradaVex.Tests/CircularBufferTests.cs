using System.Linq;
using BMS_NOVA_LCD;
using Xunit;

namespace BradaVex.Tests
{
    public class CircularBufferTests
    {
        [Fact]
        public void BasicReplyLandsInThePackValues()
        {
            // 52.3 V, +1.25 A (30125 - 30000, hundredths), SOC 87, SOH 98, precision code 1 (100).
            byte[] frame = { 0xAA, 0xBB, 0x23, 0x02, 0x14, 0x6E, 0x75, 0xAD, 0x57, 0x0D, 0x05, 0x03, 0x0C, 0xF0, 0x07, 0x1F, 0x01, 0x19,
                0x02, 0x62, 0x01, 0x00, 0x00, 0x00, 0x27, 0x10, 0x00, 0x65, 0x03, 0xE8, 0x07, 0xD0, 0x99, 0x0D, 0x0A };
            var buffer = new CircularBuffer();
            // Split in two writes: the parser waits for the rest of the frame.
            buffer.Write(frame.Take(10).ToArray());
            buffer.Write(frame.Skip(10).ToArray());
            Assert.Equal(52.3, Program.bms_rev_basic_info.TotalVol, 2);
            Assert.Equal(1.25, Program.bms_rev_basic_info.TotalCur, 2);
            Assert.Equal(87, Program.bms_rev_basic_info.SOC);
            Assert.Equal(98, Program.bms_rev_basic_info.SOH);
        }
    }
}
