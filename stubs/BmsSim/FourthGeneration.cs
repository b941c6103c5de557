// Stand-in for the BMS pack: its 4G module's parameter groups (05). A read `05 gid 52` answers
// `05 gid 52 len fields`, a set `05 gid 57 len fields` is stored and answered `05 gid 57 01 01`;
// group 0 is the restart command, which is only answered. Each group is the value "4g.<gid>", its
// fields comma-separated in the order of the layout below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BmsSim
{
    public partial class Pack
    {
        /// <summary>
        /// Field layout per group: b one byte, w two bytes and l four bytes (big-endian), sN N ASCII
        /// bytes, s* the rest of the frame.
        /// </summary>
        private static readonly Dictionary<byte, string> Layouts4G = new Dictionary<byte, string>
        {
            { 1, "s15 s20 s15 b b b s20 b b b l" },        // IMEI ICCID IMSI versions module PDP SIM CSQ time
            { 2, "b w l s10 s10" },                        // LBS: usable, accuracy, time, longitude, latitude
            { 3, "b b b w w w w s10 s10" },                // GPS
            { 4, "s10 s10" },                              // current position
            { 5, "b b b b b" },                            // MQTT1-3 and TCP1-2 link states
            { 6, "b b" + string.Concat(Enumerable.Repeat(" w b", 64)) },   // satellites: PRN and SNR each
            { 120, "s4" },                                 // project number
            { 121, "s*" },                                 // APN
            { 122, "b w b s*" }, { 123, "b w b s*" }, { 124, "b w b s*" }, { 125, "b w b s*" }, { 126, "b w b s*" },
        };

        private void RegisterFourthGeneration()
        {
            Handlers[0x05] = request =>
            {
                byte group = request[4];
                if (request[5] == 0x57)
                {
                    if (group != 0) Values.Set("4g." + group, string.Join(",", Decode4G(Layouts4G[group], request.Skip(7).Take(request[6]).ToArray())));
                    return Reply(0x05, group, 0x57, 1, 1);
                }
                byte[] fields = Encode4G(Layouts4G[group], Values.Get("4g." + group).Split(','));
                return Reply(0x05, new byte[] { group, 0x52, (byte)fields.Length }.Concat(fields).ToArray());
            };
        }

        private static byte[] Encode4G(string layout, string[] values)
        {
            var bytes = new List<byte>();
            string[] fields = layout.Split(' ');
            for (int i = 0; i < fields.Length; i++)
            {
                string v = i < values.Length ? values[i].Trim() : "";
                if (fields[i][0] == 's')
                {
                    byte[] text = Encoding.ASCII.GetBytes(v);
                    bytes.AddRange(fields[i] == "s*" ? text : text.Concat(new byte[int.Parse(fields[i].Substring(1))]).Take(int.Parse(fields[i].Substring(1))));
                    continue;
                }
                long n = v == "" ? 0 : long.Parse(v);
                int size = fields[i] == "b" ? 1 : fields[i] == "w" ? 2 : 4;
                for (int k = size - 1; k >= 0; k--) bytes.Add((byte)(n >> (8 * k)));
            }
            return bytes.ToArray();
        }

        private static IEnumerable<string> Decode4G(string layout, byte[] data)
        {
            int at = 0;
            foreach (string field in layout.Split(' '))
            {
                if (field[0] == 's')
                {
                    int size = field == "s*" ? data.Length - at : Math.Min(int.Parse(field.Substring(1)), data.Length - at);
                    yield return Encoding.ASCII.GetString(data, at, size).TrimEnd('\0');
                    at += size;
                    continue;
                }
                int n = field == "b" ? 1 : field == "w" ? 2 : 4;
                long v = 0;
                for (int k = 0; k < n; k++) v = v << 8 | data[at + k];
                yield return v.ToString();
                at += n;
            }
        }
    }
}
