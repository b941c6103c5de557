/*
 * Checks the RS485 framing with hand-built frames: the request checksum that Add8Data writes, and
 * the reply parser fed through CircularBuffer.
 */
using System.Linq;
using BMS_NOVA_LCD;
using BradaVex.ConnectStyle_RS485;
using Xunit;

namespace BradaVex.Tests
{
    /// <summary>The framing rules both RS485 directions rest on.</summary>
    public class ProtocolRulesTests
    {
        [Fact]
        public void RequestChecksumIsTheLowByteOfTheFirstTenBytes()
        {
            byte[] frame = Rs485Datalist.Add8Data(new byte[] { 0xCC, 0xDD, 0x0D, 0x01, 0, 0, 0, 0, 0, 0, 0, 0x0D, 0x0A });
            // 0xCC + 0xDD + 0x0D + 0x01 = 0x1B7, whose low byte 0xB7 must land at index 10.
            Assert.Equal(0xB7, frame[10]);
        }

        [Fact]
        public void ReplyParserSkipsEchoedRequestsAndTakesALengthByteOfTotalLessThree()
        {
            var buffer = new CircularBuffer();
            byte[] echo = Rs485Datalist.Add8Data(new byte[] { 0xCC, 0xDD, 0x0D, 0x71, 0, 0, 0, 0, 0, 0, 0, 0x0D, 0x0A });
            // Cycle count 0x0123 little-endian; the length byte says 6 of the 9 bytes.
            byte[] reply = { 0xAA, 0xBB, 0x06, 0x71, 0x23, 0x01, 0x00, 0x0D, 0x0A };
            // The cast keeps only the low byte of the first six bytes' sum, which fills index 6.
            reply[6] = (byte)reply.Take(6).Sum(b => b);
            buffer.Write(echo.Concat(reply).ToArray());
            // The value is checked right after Write, so the echoed request must be skipped and
            // the reply parsed within that call.
            Assert.Equal(0x0123, Program.bms_rev_basic_info.Cycle_Times);
        }
    }
}
