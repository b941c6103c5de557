// Stand-in for the BMS pack: the system-control and balance-board commands. Buzzer (6C read, 6D
// write), balance switch and per-cell balancing (B0 write, B6 read), the balance board (85), MOS
// force (5A), driver channels (57) and shutdown (70), from and into the values.
using System;
using System.Linq;

namespace BmsSim
{
    public partial class Pack
    {
        private void RegisterControl()
        {
            Handlers[0x6C] = request => Reply(0x6C, (byte)Values.Int("buzzer"));
            Handlers[0x6D] = request => { Values.Set("buzzer", request[4].ToString()); return Ack(0x6D); };
            Handlers[0xB0] = request => { Values.Set("balance", request[9].ToString()); return Ack(0xB0); };
            Handlers[0xB6] = request =>
            {
                // [16-19] the balancing cells' bits, big-endian; [23] bit 1 set while balancing is off.
                bool on = Values.Int("balance") != 0;
                uint bits = on ? Values.List("balancing").Aggregate(0u, (b, cell) => b | 1u << (cell - 1)) : 0u;
                byte[] data = new byte[20];
                data[12] = (byte)(bits >> 24);
                data[13] = (byte)(bits >> 16);
                data[14] = (byte)(bits >> 8);
                data[15] = (byte)bits;
                data[19] = (byte)(on ? 0 : 2);
                return Reply(0xB6, data);
            };
            Handlers[0x85] = request =>
            {
                // [4] balance state, then 13 big-endian words; the IC temperatures go out as °C + 55.
                int[] board = Values.List("balance_board");
                byte[] data = new byte[27];
                data[0] = (byte)board[0];
                for (int i = 1; i < 14; i++)
                {
                    int word = board[i] + (i >= 5 && i <= 8 ? 55 : 0);
                    data[2 * i - 1] = Hi(word);
                    data[2 * i] = Lo(word);
                }
                return Reply(0x85, data);
            };
            Handlers[0x5A] = request => { Values.Set("mos_control", request[6].ToString()); return Ack(0x5A); };
            Handlers[0x57] = request => { Values.Set("drivers", string.Join(",", request.Skip(4).Take(6))); return Ack(0x57); };
            Handlers[0x70] = request => { Values.Set("shutdown", request[4].ToString()); return Ack(0x70); };
        }
    }
}
