// Stand-in for the BMS pack: its boot loader receiving a firmware image over RS485, the
// YMODEM-like exchange of Process_RS485_Data.Process_Update_Firmware. While the value "boot" is 1
// the boot loader takes over the byte stream: it sends 'C' every 300 ms until block 0 (01 00 FF,
// the file name, 128 bytes) arrives, ACKs it and asks again with 'C', then takes the data blocks
// (02 n ~n, up to 1024 bytes) and ACKs each and each EOT (04). Every block ends in CRC-16/MODBUS of
// its header and data, high byte first; a short last block is not padded, so its length is where
// the CRC fits. The empty block 0 ends the session: the image is written to the file the value
// "firmware_image" names and "boot" goes back to 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace BmsSim
{
    public partial class Pack
    {
        private const byte ACK = 0x06, NAK = 0x15;
        private Timer bootTimer;
        private readonly List<byte> image = new List<byte>();
        /// <summary>The next data block's number; 0 while waiting for the file name.</summary>
        private int nextBlock;

        private void RegisterFirmware()
        {
            bootTimer = new Timer(_ => BootPoll(), null, 300, 300);
        }

        private void BootPoll()
        {
            lock (image)
            {
                // Only while the pack is served.
                Action<byte[]> send = Send;
                if (send == null) return;
                if (Raw == null && Values.Get("boot") == "1")
                {
                    image.Clear();
                    nextBlock = 0;
                    Raw = BootReceive;
                }
                if (Raw != null && nextBlock == 0) send(new byte[] { (byte)'C' });
            }
        }

        private void BootReceive(List<byte> stream)
        {
            lock (image)
            {
                while (true)
                {
                    int start = stream.FindIndex(b => b == 0x01 || (nextBlock > 0 && (b == 0x02 || b == 0x04)));
                    if (start < 0) { stream.Clear(); return; }
                    stream.RemoveRange(0, start);
                    if (stream[0] == 0x04)
                    {
                        stream.RemoveAt(0);
                        Send(new[] { ACK });
                        continue;
                    }
                    int size = stream[0] == 0x01 ? 133 : 1029;
                    if (stream.Count < size) return;
                    byte[] block = stream.Take(size).ToArray();
                    stream.RemoveRange(0, size);
                    int length = block[0] == 0x01 ? (CrcFits(block, 128) ? 128 : -1) : Enumerable.Range(1, 1024).Reverse().FirstOrDefault(l => CrcFits(block, l));
                    if (length <= 0)
                    {
                        Send(new[] { NAK });
                        continue;
                    }
                    if (block[0] == 0x02)
                    {
                        if (block[1] == (byte)nextBlock && block[2] == (byte)(255 - nextBlock))
                        {
                            image.AddRange(block.Skip(3).Take(length));
                            nextBlock++;
                        }
                        Send(new[] { ACK });
                    }
                    else if (nextBlock == 0)
                    {
                        nextBlock = 1;
                        Send(new[] { ACK });
                        // A separate 'C' after the ACK: the program reads the ACK on its own first.
                        Thread.Sleep(100);
                        Send(new[] { (byte)'C' });
                    }
                    else
                    {
                        File.WriteAllBytes(Values.Get("firmware_image", "firmware.bin"), image.ToArray());
                        Values.Set("boot", "0");
                        Raw = null;
                        Send(new[] { ACK });
                        return;
                    }
                }
            }
        }

        /// <summary>Whether the block's CRC sits right after `length` data bytes (a zero CRC counts
        /// only where the block is full, as the zero padding would match it anywhere).</summary>
        private static bool CrcFits(byte[] block, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < 3 + length; i++)
            {
                crc ^= block[i];
                for (int j = 0; j < 8; j++) crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return block[3 + length] == crc >> 8 && block[4 + length] == (crc & 0xFF) && (crc != 0 || length == block.Length - 5);
        }
    }
}
