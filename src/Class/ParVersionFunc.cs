/*
 * Reads and writes a battery parameter version over whichever link
 * Program.global_data.Upper_Connect_Style selects. A read sends a short request frame. A write
 * builds one 38-byte block holding the name, the type, the zero-padded version and the current
 * local time, and sends it whole over RS485 or cut into six CAN frames. CheckNewParVersion links
 * the two: it clears Program.bms_rev_basic_info.GetParVersion, requests the version, and once a
 * name is present writes it back with Version raised by one.
 */
using BradaVex.Forms;
using System;
using System.Text;

namespace BradaVex.Class
{
    public class ParVersionFunc
    {
        public static byte[] Add8Data(byte[] bytes)
        {
            // Sums bytes 0..9 into byte 10, wrapping at 256. The array must have at least 11
            // bytes, and byte 10 must start at zero for it to hold only that sum.
            for (int i = 0; i < 10; i++)
            {
                bytes[10] = (byte)(bytes[10] + bytes[i]);
            }
            return bytes;
        }
        /// <summary>
        /// 获取电池配置版本信息
        /// </summary>
        public static void GetParVersion()
        {
            switch (Program.global_data.Upper_Connect_Style)
            {
                case (int)Communication_Protocol.CAN:
                    {
                        Process_Data_Task.CanSendData(1920, new byte[] { 0X52, 0X01, 0X00, 0X00, 0X00, 0X00, 0X00, }); //CAN发送
                        break;
                    }
                case (int)Communication_Protocol.RS485:
                    {
                        Program.RS485_comm.Write(Add8Data(new byte[] { 0XCC, 0XDD, 0X0D, 0X09, 0X52, 0X00,0X00,0X00,0X00,0X00, 0x00, 0X0D, 0X0A}), 0, 13);   //RS485发送
                        break;
                    }
                // The SD link sends nothing.
                case (int)Communication_Protocol.SD:
                    {
                        
                        break;
                    }
            }
        }
        
        /// <summary>
        /// 设置电池配置版本信息
        /// </summary>
        /// <param name="parVersion">电池名称、电池类型值（软包：2, 方壳：3, 圆柱：4, 钛酸锂：5）及版本</param>
        public static void SetParVersion(ParVersion parVersion)
        {
            byte[] bSend = InitSetParBlock(parVersion.BmsName, parVersion.ParType, parVersion.Version);  //初始化块数据
            if (Program.global_data.Upper_Connect_Style == (int)Communication_Protocol.CAN)
            {
                // Over CAN the 29 characters go in six frames 57, piece 1..6, five characters each,
                // as the 0x680 reply to the read returns them; the last piece is padded with a space.
                for (byte k = 1; k <= 6; k++)
                {
                    byte[] piece = { 0x57, k, 0x20, 0x20, 0x20, 0x20, 0x20 };
                    // Piece k copies from offset 1+5k, so k=1 starts at offset 6, the first
                    // character. k=6 copies min(5, 34-30) = 4 characters, offsets 31..34, and its
                    // fifth slot keeps the 0x20 padding.
                    Array.Copy(bSend, 1 + 5 * k, piece, 2, Math.Min(5, 34 - 5 * k));
                    Process_Data_Task.CanSendData(1920, piece);                    //CAN发送
                }
            }
            else
                Program.RS485_comm.Write(bSend, 0, bSend.Length);                      //发送
        }

        /// <summary>
        /// 初始化修改参数包
        /// </summary>
        /// <param name="bmsName">电池名称</param>
        /// <param name="parType">电池类型值：软包：2, 方壳：3, 圆柱：4, 钛酸锂：5</param>
        /// <param name="Version">电池类型版本</param>
        /// <returns></returns>
        public static byte[] InitSetParBlock(string bmsName, byte parType, int Version)
        {
            // The string is the name, then parType in two digits, Version in five digits and the
            // time as yyyyMMddHHmmss, so it is 21 characters longer than bmsName. An
            // eight-character name gives 29 characters, which exactly fill bytes 6..34 ahead of
            // the checksum at byte 35.
            string result = bmsName + parType.ToString("D2") + Version.ToString("D5") + DateTime.Now.Year.ToString("D4") + DateTime.Now.Month.ToString("D2") + DateTime.Now.Day.ToString("D2") + DateTime.Now.Hour.ToString("D2") + DateTime.Now.Minute.ToString("D2") + DateTime.Now.Second.ToString("D2");
            byte[] asciiBytes = Encoding.ASCII.GetBytes(result);
            byte[] block = new byte[38];
            block[0] = 0xCC;
            block[1] = 0xDD;
            block[2] = 38;
            block[3] = 0x09;
            block[4] = 87;
            block[5] = (byte)result.Length;

            for (int i = 0; i < result.Length; i++)
            {
                block[6 + i] = asciiBytes[i];
            }
            block[block.Length - 2] = 0x0D;
            block[block.Length - 1] = 0X0A;
            // Sums bytes 0..34 into byte 35, which starts at zero, wrapping at 256; the CR LF at
            // bytes 36 and 37 are left out because i stops below 35.
            for (int i = 0; i < (block.Length - 3); i++)
            {
                block[block.Length - 3] = (byte)(block[block.Length - 3] + block[i]);
            }
            return block;
        }

        /// <summary>
        /// 读取版本
        /// </summary>
        public static void CheckNewParVersion()
        {
            // Makes up to five tries with 200 ms before and after each request, so about two
            // seconds at most pass before it gives up without reporting anything. A fresh
            // ParVersion on each try means a name left over from an earlier read cannot count as a
            // reply.
            for (int i = 0; i < 5; i++)
            {
                Program.bms_rev_basic_info.GetParVersion = new Forms.ParVersion();
                System.Threading.Thread.Sleep(200);
                GetParVersion();
                System.Threading.Thread.Sleep(200);
                if (!string.IsNullOrEmpty(Program.bms_rev_basic_info.GetParVersion.BmsName))
                {
                    Program.bms_rev_basic_info.SetParVersion.BmsName = Program.bms_rev_basic_info.GetParVersion.BmsName;
                    Program.bms_rev_basic_info.SetParVersion.ParType = Program.bms_rev_basic_info.GetParVersion.ParType;
                    // The version written is always one above the version read; for example, 41
                    // read becomes 42 written.
                    Program.bms_rev_basic_info.SetParVersion.Version = Program.bms_rev_basic_info.GetParVersion.Version + 1;
                    SetParVersion(Program.bms_rev_basic_info.SetParVersion);
                    break;
                }

            }
            
        }
    }

  
}

namespace BradaVex.Class
{
    /// <summary>
    /// The links the parameter version is read over; CAN and RS485 match Upper_Connect_Style.
    /// </summary>
    public enum Communication_Protocol
    {
        CAN = 1,
        RS485 = 2,
        /// <summary>
        /// SD takes the next value, 3.
        /// </summary>
        SD
    }
}
