// Stand-in for the BMS pack: its answers to the polled requests of the program's main list
// (Rs485Datalist list 0): basic data, cells, temperatures, alarms, I/O and the identity frames,
// each computed from the values; and the clock, which the program may set (52).
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BmsSim
{
    public partial class Pack
    {
        /// <summary>The clock value last seen and when: the pack's clock runs on from it.</summary>
        private string rtcSeen;
        private DateTime rtcSeenAt;

        private void RegisterBasic()
        {
            Handlers[0x02] = r => Basic();
            Handlers[0x03] = r => Alarms();
            Handlers[0x04] = r => Reply(0x04, (byte)Values.Int("input"), (byte)Values.Int("output"));
            Handlers[0x10] = r => Reply(0x10, new[] { (byte)Values.List("cells").Length }.Concat(Values.List("cells").SelectMany(v => new[] { Hi(v), Lo(v) })).ToArray());
            Handlers[0x30] = r => Reply(0x30, new[] { (byte)Values.List("temps").Length }.Concat(Values.List("temps").Select(t => (byte)t)).ToArray());
            Handlers[0x4E] = r => Reply(0x4E, Ascii(Values.Get("project"), 6));
            Handlers[0x4F] = r => Clock();
            Handlers[0x52] = SetClock;
            Handlers[0x56] = r => Reply(0x56, BitConverter.GetBytes((uint)Values.Double("sn")).Concat(new byte[2]).ToArray());
            Handlers[0x60] = r => Reply(0x60, Ascii(Values.Get("hardware_version"), 1));
            Handlers[0x62] = r => Reply(0x62, Ascii(Values.Get("pcb_batch"), 6));
            Handlers[0x64] = r => Reply(0x64, (byte)Values.Int("function_version"));
            Handlers[0x65] = r => Reply(0x65, Lo(Values.Int("sub_version")), Hi(Values.Int("sub_version")), Lo(Values.Int("boot_version")), Hi(Values.Int("boot_version")));
            Handlers[0x67] = r => Reply(0x67, Ascii(Values.Get("bms_name"), 5));
            Handlers[0x6E] = r => Reply(0x6E, (byte)Values.Int("factory_mode"));
            Handlers[0x71] = r => Reply(0x71, Lo(Values.Int("cycles")), Hi(Values.Int("cycles")));
            Handlers[0x75] = r => Reply(0x75, Ascii(Values.Get("iccid"), 20));
            Handlers[0x76] = r => Reply(0x76, Ascii(Values.Get("imei"), 15));
            Handlers[0x77] = r => Reply(0x77, Values.Get("mac").Split(':').Select(h => byte.Parse(h, NumberStyles.HexNumber)).ToArray());
            Handlers[0x87] = r => Reply(0x87, Ascii(Values.Get("pack_sn"), 45));
            Handlers[0xB7] = r => Reply(0xB7, (byte)Values.Int("crc_check"));
            Handlers[0xB8] = r => Reply(0xB8, Hi(Scaled("voltage")), Lo(Scaled("voltage")), Hi(Scaled("voltage")), Lo(Scaled("voltage")));
        }

        /// <summary>The unit the pack scales by: 10, 100 or 1 (0.1, 0.01 or 1 per step).</summary>
        private int Precision { get { return Values.Int("precision"); } }

        private int Scaled(string key) { return (int)Math.Round(Values.Double(key) * Precision); }

        /// <summary>02: V, I + 30000, SOC, max/min cell and temperature with their places, SOH,
        /// the precision code, alarm level, remaining capacity, version and the totals.</summary>
        private byte[] Basic()
        {
            int[] cells = Values.List("cells"), temps = Values.List("temps");
            int maxCell = Array.IndexOf(cells, cells.Max()), minCell = Array.IndexOf(cells, cells.Min());
            int maxTemp = Array.IndexOf(temps, temps.Max()), minTemp = Array.IndexOf(temps, temps.Min());
            int current = Scaled("current") + 30000, discharged = Scaled("discharged"), charged = Scaled("charged");
            int code = Precision == 100 ? 1 : Precision == 1 ? 2 : 0;
            return Reply(0x02, Hi(Scaled("voltage")), Lo(Scaled("voltage")), Hi(current), Lo(current), (byte)Values.Int("soc"),
                Hi(cells[maxCell]), Lo(cells[maxCell]), (byte)maxCell, Hi(cells[minCell]), Lo(cells[minCell]), (byte)minCell,
                (byte)temps[maxTemp], (byte)(maxTemp + 1), (byte)temps[minTemp], (byte)(minTemp + 1), (byte)Values.Int("soh"),
                (byte)code, (byte)(discharged >> 16), (byte)(charged >> 16), (byte)Values.Int("alarm_level"),
                Hi(Scaled("remaining")), Lo(Scaled("remaining")), Hi(Values.Int("software_version")), Lo(Values.Int("software_version")),
                Hi(discharged), Lo(discharged), Hi(charged), Lo(charged));
        }

        /// <summary>03: level-2 and level-1 bits 0-15, then bits 16-31, big-endian; insulation
        /// resistance little-endian.</summary>
        private byte[] Alarms()
        {
            uint first = (uint)Values.Double("alarm1"), second = (uint)Values.Double("alarm2");
            int insulation = Values.Int("insulation");
            return Reply(0x03, 0, 0, (byte)(second >> 8), (byte)second, (byte)(first >> 8), (byte)first,
                (byte)(second >> 24), (byte)(second >> 16), (byte)(first >> 24), (byte)(first >> 16), Lo(insulation), Hi(insulation));
        }

        private DateTime Now()
        {
            string rtc = Values.Get("rtc");
            if (rtc != rtcSeen) { rtcSeen = rtc; rtcSeenAt = DateTime.Now; }
            return DateTime.Parse(rtc, CultureInfo.InvariantCulture) + (DateTime.Now - rtcSeenAt);
        }

        private byte[] Clock()
        {
            DateTime t = Now();
            return Reply(0x4F, (byte)(t.Year - 2000), (byte)t.Month, (byte)t.Day, (byte)t.Hour, (byte)t.Minute, (byte)t.Second);
        }

        /// <summary>52 [Y-2000 M D h m s]: sets the clock.</summary>
        private byte[] SetClock(byte[] r)
        {
            Values.Set("rtc", new DateTime(2000 + r[4], r[5], r[6], r[7], r[8], r[9]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            return Ack(0x52);
        }

        /// <summary>The text as ASCII, cut or zero-padded to length bytes.</summary>
        private static byte[] Ascii(string text, int length)
        {
            byte[] bytes = new byte[length];
            byte[] src = Encoding.ASCII.GetBytes(text);
            Array.Copy(src, bytes, Math.Min(src.Length, length));
            return bytes;
        }
    }
}
