// Stand-in for the BMS pack: its answers to the Detail page's sets and the reads the polled list
// does not hold. What is written goes into the values, so a later read returns it.
//   51 soc / 72 cycles           keys soc, cycles (read back through 02 and 71)
//   68 k sel / 69 sel            current calibration K: sel 1 charge_k, 0 discharge_k, 2 small_k
//   61 batch                     key pcb_batch (read back through 62)
//   88 / 7F / 34 frame# 5 chars  Pack SN, user SN (barcode), APN: keys pack_sn, barcode, apn,
//                                text up to the first zero; read back through 87, 7E, 33
//   A1 6 bytes                   key mac (read back through 77)
//   17 cell offset               adds the offset (mV, signed) to that cell of key cells
using System;
using System.Linq;
using System.Text;

namespace BmsSim
{
    public partial class Pack
    {
        private static readonly string[] KKeys = { "discharge_k", "charge_k", "small_k" };

        private void RegisterDetail()
        {
            Handlers[0x51] = r => { Values.Set("soc", r[4].ToString()); return Ack(0x51); };
            Handlers[0x72] = r => { Values.Set("cycles", BitConverter.ToUInt16(r, 4).ToString()); return Ack(0x72); };
            Handlers[0x68] = r => { Values.Set(KKeys[r[6]], BitConverter.ToInt16(r, 4).ToString()); return Ack(0x68); };
            Handlers[0x69] = r => Reply(0x69, Lo(Values.Int(KKeys[r[4]])), Hi(Values.Int(KKeys[r[4]])), r[4]);
            Handlers[0x61] = r => { Values.Set("pcb_batch", Encoding.ASCII.GetString(r, 4, 6)); return Ack(0x61); };
            Handlers[0x88] = r => SetText(r, "pack_sn");
            Handlers[0x7F] = r => SetText(r, "barcode");
            Handlers[0x34] = r => SetText(r, "apn");
            Handlers[0x7E] = r => Reply(0x7E, Ascii(Values.Get("barcode"), 45));
            Handlers[0x33] = r => Reply(0x33, Ascii(Values.Get("apn"), 45));
            Handlers[0xA1] = r => { Values.Set("mac", BitConverter.ToString(r, 4, 6).Replace("-", ":")); return Ack(0xA1); };
            Handlers[0x17] = r =>
            {
                int[] cells = Values.List("cells");
                cells[r[4]] += BitConverter.ToInt16(r, 5);
                Values.Set("cells", string.Join(",", cells));
                return null;
            };
        }

        /// <summary>One frame of a text sent 5 characters a frame (frame# in [4]): keeps the
        /// frames before it and ends the text at the first zero. No reply.</summary>
        private byte[] SetText(byte[] r, string key)
        {
            string before = Values.Get(key);
            before = before.Substring(0, Math.Min(before.Length, 5 * r[4]));
            Values.Set(key, (before + Encoding.ASCII.GetString(r, 5, 5)).Split('\0')[0]);
            return null;
        }
    }
}
