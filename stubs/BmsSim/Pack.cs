// Stand-in for the BMS pack: turns the program's requests into the pack's replies, computed from
// the values. Requests are `CC DD len cmd … sum 0D 0A`, replies `AA BB len cmd … sum 0D 0A`.
// Each feature file adds its commands to Handlers from a method named Register…, which the
// constructor calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BmsSim
{
    public partial class Pack
    {
        public readonly Values Values;

        /// <summary>The request's command byte → the reply (null: no reply).</summary>
        public readonly Dictionary<byte, Func<byte[], byte[]>> Handlers = new Dictionary<byte, Func<byte[], byte[]>>();

        /// <summary>While set, takes the received bytes in place of the request framing (for an
        /// exchange that is not CC DD framed), removing what it has used.</summary>
        public Action<List<byte>> Raw;

        /// <summary>Sends bytes to the program; set by the serving loop.</summary>
        public Action<byte[]> Send;

        public Pack(Values values)
        {
            Values = values;
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("Register")))
                m.Invoke(this, null);
        }

        /// <summary>The reply to one request frame, or null.</summary>
        public byte[] Answer(byte[] request)
        {
            Func<byte[], byte[]> handler;
            if (request.Length < 4 || request[0] != 0xCC || request[1] != 0xDD || !Handlers.TryGetValue(request[3], out handler))
                return null;
            return handler(request);
        }

        /// <summary>Builds `AA BB len cmd data… sum 0D 0A`, sum over everything before it.</summary>
        public static byte[] Reply(byte cmd, params byte[] data)
        {
            var frame = new List<byte> { 0xAA, 0xBB, (byte)(data.Length + 7), cmd };
            frame.AddRange(data);
            frame.Add((byte)frame.Sum(b => b));
            frame.Add(0x0D);
            frame.Add(0x0A);
            return frame.ToArray();
        }

        /// <summary>An acknowledgement: [4] = 1.</summary>
        public static byte[] Ack(byte cmd) { return Reply(cmd, 1); }

        /// <summary>Splits a byte stream into request frames: 13-byte ones, or as long as byte 2 says.</summary>
        public static IEnumerable<byte[]> Frames(List<byte> stream)
        {
            while (true)
            {
                int start = stream.FindIndex(b => b == 0xCC);
                if (start < 0) { stream.Clear(); yield break; }
                stream.RemoveRange(0, start);
                if (stream.Count < 3) yield break;
                if (stream[1] != 0xDD) { stream.RemoveAt(0); continue; }
                int len = stream[2];
                if (len < 8) { stream.RemoveAt(0); continue; }
                if (stream.Count < len) yield break;
                byte[] frame = stream.Take(len).ToArray();
                stream.RemoveRange(0, len);
                yield return frame;
            }
        }

        public static byte Hi(int v) { return (byte)(v >> 8); }
        public static byte Lo(int v) { return (byte)v; }
    }
}
