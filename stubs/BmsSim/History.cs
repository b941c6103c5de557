// Stand-in for the BMS pack: the run (58) and alarm (59) history downloads. The records come from
// the values: history_run_header / history_alarm_header is the CSV header line and history_run /
// history_alarm the records, separated by ';'. Index 0 asks for the header: 263 bytes of text
// starting with the header line, the record count at [254-257] little-endian. Index i (1-based,
// [4-7] little-endian) asks for record i: a frame of at least 100 bytes carrying "aabb_" + record
// + "\r\n". There is no reply for an index past the last record.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace BmsSim
{
    public partial class Pack
    {
        private void RegisterHistory()
        {
            Handlers[0x58] = request => HistoryReply(request, "history_run");
            Handlers[0x59] = request =>
            {
                // The program clears its input right after writing an alarm record request, so
                // the reply waits until that is done.
                if (BitConverter.ToInt32(request, 4) != 0) Thread.Sleep(100);
                return HistoryReply(request, "history_alarm");
            };
        }

        private byte[] HistoryReply(byte[] request, string key)
        {
            string[] records = Values.Get(key).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int index = BitConverter.ToInt32(request, 4);
            if (index == 0)
            {
                byte[] header = new byte[263];
                Encoding.ASCII.GetBytes(Values.Get(key + "_header") + "\r\n").CopyTo(header, 0);
                BitConverter.GetBytes(records.Length).CopyTo(header, 254);
                return header;
            }
            if (index > records.Length) return null;
            var data = new List<byte>(Encoding.ASCII.GetBytes("aabb_" + records[index - 1].Trim() + "\r\n"));
            while (data.Count < 93) data.Add(0);
            return Reply(request[3], data.ToArray());
        }
    }
}
