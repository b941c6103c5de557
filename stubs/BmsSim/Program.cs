// Stand-in for the BMS pack: a simulator started beside the program.
//   mono BmsSim.exe VALUES --serial DEVICE              answers on a serial device (a pty from socat)
//   mono BmsSim.exe VALUES --mqtt HOST PORT SN [USER PASSWORD]   answers as the pack's 4G module
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace BmsSim
{
    public static partial class Program
    {
        public static void Main(string[] args)
        {
            var pack = new Pack(new Values(args[0]));
            if (args[1] == "--serial")
            {
                Serve(pack, new FileStream(args[2], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1));
            }
            else
            {
                ServeMqtt(pack, args);
            }
        }

        /// <summary>Reads requests from the stream and writes each reply back, until the stream ends.</summary>
        public static void Serve(Pack pack, Stream port)
        {
            var stream = new List<byte>();
            var buffer = new byte[4096];
            int n;
            pack.Send = bytes => { lock (port) { port.Write(bytes, 0, bytes.Length); port.Flush(); } };
            try
            {
                while ((n = port.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < n; i++) stream.Add(buffer[i]);
                    Action<List<byte>> raw = pack.Raw;
                    if (raw != null)
                    {
                        raw(stream);
                        continue;
                    }
                    foreach (byte[] request in Pack.Frames(stream))
                    {
                        byte[] reply = pack.Answer(request);
                        if (reply == null) continue;
                        pack.Send(reply);
                    }
                }
            }
            finally
            {
                pack.Send = null;
            }
        }

        static partial void ServeMqttCore(Pack pack, string[] args);

        static void ServeMqtt(Pack pack, string[] args)
        {
            ServeMqttCore(pack, args);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
