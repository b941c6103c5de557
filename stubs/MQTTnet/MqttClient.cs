// Stand-in for the MQTTnet 2.x client API, written from the project's callers
// (src/ConnectStyle_4G/NOVA_Mqtt_SN*.cs); only the members they use.
// A small MQTT 3.1.1 client over TCP: CONNECT/CONNACK, SUBSCRIBE/SUBACK,
// PUBLISH (QoS 0 out; QoS 0/1/2 in), PINGREQ keep-alive, DISCONNECT.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Core.Packets;
using MQTTnet.Core.Protocol;

namespace MQTTnet.Core.Client
{
    public class MqttClient
    {
        const int KeepAliveSeconds = 60;
        const int ConnAckTimeoutMs = 10000;

        sealed class Connection
        {
            public TcpClient Tcp;
            public NetworkStream Stream;
            public Timer PingTimer;
            public volatile int LastReceived = Environment.TickCount;
            public int Closed;
            public bool WasConnected;
            public readonly Dictionary<ushort, TaskCompletionSource<bool>> PendingSubAcks = new Dictionary<ushort, TaskCompletionSource<bool>>();
        }

        Connection _connection;
        int _packetId;

        public event EventHandler<MqttApplicationMessageReceivedEventArgs> ApplicationMessageReceived;
        public event EventHandler Connected;
        public event EventHandler Disconnected;

        public bool IsConnected => _connection != null;

        public async Task ConnectAsync(MqttClientOptions options)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            if (!(options is MqttClientTcpOptions tcpOptions)) throw new NotSupportedException("Only MqttClientTcpOptions is supported.");
            var previous = _connection;
            if (previous != null) Close(previous);

            var c = new Connection { Tcp = new TcpClient { NoDelay = true, SendTimeout = 10000 } };
            try
            {
                await c.Tcp.ConnectAsync(tcpOptions.Server, tcpOptions.Port).ConfigureAwait(false);
                c.Stream = c.Tcp.GetStream();
                Write(c, BuildConnect(options));
                var read = Task.Run(() => ReadPacket(c.Stream));
                // The CONNACK wait is a fixed 10 seconds in this stub. MQTTnet takes its
                // communication timeout from the client options instead.
                if (await Task.WhenAny(read, Task.Delay(ConnAckTimeoutMs)).ConfigureAwait(false) != read)
                    throw new TimeoutException("No CONNACK received from the MQTT server.");
                var (header, body) = await read.ConfigureAwait(false);
                if (header >> 4 != 2 || body.Length < 2) throw new IOException("Expected CONNACK, got packet type " + (header >> 4) + ".");
                if (body[1] != 0) throw new IOException("MQTT server refused the connection: " + ConnAckReason(body[1]) + ".");
            }
            catch
            {
                c.Closed = 1;
                c.Tcp.Close();
                throw;
            }

            c.WasConnected = true;
            c.LastReceived = Environment.TickCount;
            _connection = c;
            new Thread(() => ReadLoop(c)) { IsBackground = true, Name = "MQTT reader" }.Start();
            // In this stub the keep-alive is always 60 seconds, whatever the options give: it
            // pings every 30 seconds and KeepAlive drops the link after 90 seconds without
            // incoming data. MQTTnet takes the keep-alive period from the client options.
            c.PingTimer = new Timer(_ => KeepAlive(c), null, KeepAliveSeconds * 500, KeepAliveSeconds * 500);
            Raise(() => Connected?.Invoke(this, EventArgs.Empty));
        }

        public Task DisconnectAsync()
        {
            var c = _connection;
            if (c != null)
            {
                try { Write(c, new byte[] { 0xE0, 0x00 }); } catch (Exception) { }
                Close(c);
            }
            return Task.CompletedTask;
        }

        public Task SubscribeAsync(IList<TopicFilter> topicFilters)
        {
            try
            {
                if (topicFilters == null || topicFilters.Count == 0) throw new ArgumentException("At least one topic filter is required.", nameof(topicFilters));
                var c = Current();
                var id = NextPacketId();
                var parts = new List<byte[]> { U16(id) };
                foreach (var f in topicFilters) { parts.Add(Str(f.Topic)); parts.Add(new[] { (byte)f.QualityOfServiceLevel }); }
                var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                lock (c.PendingSubAcks) c.PendingSubAcks[id] = done;
                Write(c, Build(0x82, parts.ToArray()));
                return done.Task;
            }
            catch (Exception ex) { return Task.FromException(ex); }
        }

        public Task PublishAsync(params MqttApplicationMessage[] applicationMessages) => PublishAsync((IEnumerable<MqttApplicationMessage>)applicationMessages);

        public Task PublishAsync(IEnumerable<MqttApplicationMessage> applicationMessages)
        {
            try
            {
                if (applicationMessages == null) throw new ArgumentNullException(nameof(applicationMessages));
                var c = Current();
                foreach (var m in applicationMessages)
                {
                    // This stub publishes at QoS 0 only and throws for QoS 1 or 2, while MQTTnet
                    // sends those levels and handles their acknowledgements.
                    if (m.QualityOfServiceLevel != MqttQualityOfServiceLevel.AtMostOnce)
                        throw new NotSupportedException("This client publishes at QoS 0 (AtMostOnce) only.");
                    Write(c, Build(0x30 | (m.Retain ? 1 : 0), Str(m.Topic), m.Payload));
                }
                return Task.CompletedTask;
            }
            catch (Exception ex) { return Task.FromException(ex); }
        }

        Connection Current() => _connection ?? throw new InvalidOperationException("The MQTT client is not connected.");

        ushort NextPacketId()
        {
            int id;
            while ((id = Interlocked.Increment(ref _packetId) & 0xFFFF) == 0) { }
            return (ushort)id;
        }

        void ReadLoop(Connection c)
        {
            try
            {
                while (Volatile.Read(ref c.Closed) == 0)
                {
                    var (header, body) = ReadPacket(c.Stream);
                    c.LastReceived = Environment.TickCount;
                    switch (header >> 4)
                    {
                        case 3: HandlePublish(c, header, body); break;
                        case 6: Write(c, new byte[] { 0x70, 0x02, body[0], body[1] }); break; // PUBREL -> PUBCOMP
                        case 9: HandleSubAck(c, body); break;
                        // 13 = PINGRESP: nothing to do beyond LastReceived.
                    }
                }
            }
            catch (Exception ex) { Trace.WriteLine("MQTT reader stopped: " + ex.Message); }
            finally { Close(c); }
        }

        void HandlePublish(Connection c, int header, byte[] body)
        {
            int qos = (header >> 1) & 3, topicLength = body[0] << 8 | body[1], pos = 2 + topicLength;
            var topic = Encoding.UTF8.GetString(body, 2, topicLength);
            if (qos > 0)
            {
                // QoS 1 -> PUBACK, QoS 2 -> PUBREC (the PUBREL that follows is answered in ReadLoop).
                Write(c, new byte[] { (byte)(qos == 1 ? 0x40 : 0x50), 0x02, body[pos], body[pos + 1] });
                pos += 2;
            }
            var payload = new byte[body.Length - pos];
            Buffer.BlockCopy(body, pos, payload, 0, payload.Length);
            var message = new MqttApplicationMessage(topic, payload, (MqttQualityOfServiceLevel)qos, (header & 1) != 0);
            Raise(() => ApplicationMessageReceived?.Invoke(this, new MqttApplicationMessageReceivedEventArgs(message)));
        }

        static void HandleSubAck(Connection c, byte[] body)
        {
            var id = (ushort)(body[0] << 8 | body[1]);
            TaskCompletionSource<bool> done;
            lock (c.PendingSubAcks) { if (!c.PendingSubAcks.TryGetValue(id, out done)) return; c.PendingSubAcks.Remove(id); }
            if (body.Skip(2).Any(code => code == 0x80)) done.TrySetException(new IOException("MQTT server refused the subscription."));
            else done.TrySetResult(true);
        }

        void KeepAlive(Connection c)
        {
            if (unchecked(Environment.TickCount - c.LastReceived) > KeepAliveSeconds * 1500) { Close(c); return; }
            try { Write(c, new byte[] { 0xC0, 0x00 }); } catch (Exception) { } // PINGREQ; Write closes on failure
        }

        void Write(Connection c, byte[] packet)
        {
            try { lock (c) c.Stream.Write(packet, 0, packet.Length); }
            catch (Exception) { Close(c); throw; }
        }

        void Close(Connection c)
        {
            if (Interlocked.Exchange(ref c.Closed, 1) != 0) return;
            c.PingTimer?.Dispose();
            try { c.Tcp.Close(); } catch (Exception) { }
            Interlocked.CompareExchange(ref _connection, null, c);
            lock (c.PendingSubAcks)
            {
                foreach (var done in c.PendingSubAcks.Values) done.TrySetException(new IOException("MQTT connection closed."));
                c.PendingSubAcks.Clear();
            }
            if (c.WasConnected) Raise(() => Disconnected?.Invoke(this, EventArgs.Empty));
        }

        // Handler exceptions must not kill the reader thread or timer (that would end the process).
        static void Raise(Action raise)
        {
            try { raise(); } catch (Exception ex) { Trace.WriteLine("MQTT event handler threw: " + ex); }
        }

        static (int header, byte[] body) ReadPacket(Stream s)
        {
            int header = s.ReadByte(), length = 0;
            if (header < 0) throw new EndOfStreamException();
            for (int i = 0, shift = 0; ; i++, shift += 7)
            {
                int b = s.ReadByte();
                if (b < 0) throw new EndOfStreamException();
                if (i == 3 && (b & 0x80) != 0) throw new InvalidDataException("Malformed remaining length.");
                length |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0) break;
            }
            var body = new byte[length];
            for (int off = 0, n; off < length; off += n)
                if ((n = s.Read(body, off, length - off)) <= 0) throw new EndOfStreamException();
            return (header, body);
        }

        static byte[] BuildConnect(MqttClientOptions o)
        {
            int flags = (o.UserName != null ? 0x80 : 0) | (o.Password != null ? 0x40 : 0) | (o.CleanSession ? 0x02 : 0);
            var parts = new List<byte[]> { Str("MQTT"), new byte[] { 4, (byte)flags, KeepAliveSeconds >> 8, KeepAliveSeconds & 0xFF }, Str(o.ClientId ?? "") };
            if (o.UserName != null) parts.Add(Str(o.UserName));
            if (o.Password != null) parts.Add(Str(o.Password));
            return Build(0x10, parts.ToArray());
        }

        static byte[] Build(int header, params byte[][] parts)
        {
            int length = parts.Sum(p => p.Length);
            if (length > 268435455) throw new ArgumentException("MQTT packet too large.");
            var ms = new MemoryStream(length + 5);
            ms.WriteByte((byte)header);
            do
            {
                int digit = length & 0x7F;
                length >>= 7;
                ms.WriteByte((byte)(length > 0 ? digit | 0x80 : digit));
            } while (length > 0);
            foreach (var p in parts) ms.Write(p, 0, p.Length);
            return ms.ToArray();
        }

        static byte[] U16(int v) => new[] { (byte)(v >> 8), (byte)v };

        static byte[] Str(string s)
        {
            var bytes = Encoding.UTF8.GetBytes(s);
            if (bytes.Length > 0xFFFF) throw new ArgumentException("MQTT string too long.");
            return U16(bytes.Length).Concat(bytes).ToArray();
        }

        static string ConnAckReason(byte code)
        {
            switch (code)
            {
                case 1: return "unacceptable protocol version";
                case 2: return "client identifier rejected";
                case 3: return "server unavailable";
                case 4: return "bad user name or password";
                case 5: return "not authorized";
                default: return "return code " + code;
            }
        }
    }
}
