// Stand-in for the BMS pack: its parameter table and the commands of the parameter pages.
//   53 id / 54 id value    one parameter, values key par.<id> (an integer). Id 120 is the cell count
//                          and skipped-cell mask (count | mask << 8); by default the count of `cells`.
//                          Id 124 is the design capacity; by default `design_capacity` in the pack's scale.
//   6F mode                sets the factory mode (key factory_mode, 0x89 on, 0x02 off; 6E reads it)
//   55 sn                  BMS SN as the offset the protocol carries, key sn
//   09 52 / 09 57 len text parameter version, key par_version: name(8) type(2) version(5) time(14)
//   84 scope               restore defaults: what was written to the scope's parameters is
//                          forgotten (0 all, 2 protection = ids up to 118 and 157-159, 1 the rest)
//   80 n / 81 08 n data    parameter group n, 128 bytes, key group.<n> in hex (zeros by default)
using System;
using System.Linq;
using System.Text;

namespace BmsSim
{
    public partial class Pack
    {
        private void RegisterParameters()
        {
            Handlers[0x53] = request =>
            {
                byte id = request[4];
                int value = Values.Get("par." + id) != "" ? Values.Int("par." + id) : id == 120 ? Values.List("cells").Length : id == 124 ? Scaled("design_capacity") : 0;
                byte[] b = BitConverter.GetBytes(value);
                return Reply(0x53, id, b[0], b[1], b[2], b[3], 0);
            };
            Handlers[0x54] = request => { Values.Set("par." + request[4], BitConverter.ToInt32(request, 5).ToString()); return Ack(0x54); };
            Handlers[0x6F] = request => { Values.Set("factory_mode", request[4].ToString()); return Ack(0x6F); };
            Handlers[0x55] = request => { Values.Set("sn", BitConverter.ToUInt32(request, 4).ToString()); return Ack(0x55); };
            Handlers[0x09] = request =>
            {
                if (request[4] == 0x57)
                {
                    Values.Set("par_version", Encoding.ASCII.GetString(request, 6, request[5]));
                    return Reply(0x09, 0x57, 1);
                }
                string version = Values.Get("par_version");
                return version == "" ? null : Reply(0x09, new byte[] { 0x52, 29 }.Concat(Encoding.ASCII.GetBytes(version.PadRight(29).Substring(0, 29))).ToArray());
            };
            Handlers[0x84] = request =>
            {
                Values.Forget(key => key.StartsWith("par.") && InScope(request[4], int.Parse(key.Substring(4))));
                return Ack(0x84);
            };
            Handlers[0x80] = request => Reply(0x80, new byte[] { 8, request[4] }.Concat(Group(request[4])).ToArray());
            Handlers[0x81] = request => { Values.Set("group." + request[5], BitConverter.ToString(request, 6, 128).Replace("-", "")); return Reply(0x81, 1, 1); };
        }

        private static bool InScope(int scope, int id)
        {
            bool protection = id <= 118 || (id >= 157 && id <= 159);
            return scope == 0 || (scope == 2) == protection;
        }

        private byte[] Group(int index)
        {
            string hex = Values.Get("group." + index);
            return hex == "" ? new byte[128] : Enumerable.Range(0, 128).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
