/*
 * Builds fixed sets of 13-byte request frames and lets the caller choose which set is active. Each
 * frame is written inline and passed through Add8Data during static initialization, which fills
 * byte 10 with an additive checksum of bytes 0 to 9. ChangeWindow points the shared static
 * Rs485Data at one preset list, sets the matching SleepTime and raises IsBreak. All state is
 * static, so every reader in the process sees the same active list, delay and flag.
 */
using System.Collections.Generic;

namespace BradaVex.ConnectStyle_RS485
{
    /// <summary>
    /// Holds only static members; no instance state is kept.
    /// </summary>
    public class Rs485Datalist
    {
        /// <summary>
        /// 间隔等待发送时间参数
        /// </summary>
        public static int SleepTime=100;
        /// <summary>
        /// Set to true at the end of every ChangeWindow call; nothing in this class sets it back to
        /// false, so clearing it is left to whoever reads it.
        /// </summary>
        public static bool IsBreak=false;
        /// <summary>
        /// Starts as an empty list. After ChangeWindow it refers to one of the readonly preset
        /// lists rather than a copy, so adding to or removing from Rs485Data changes that preset
        /// for every later selection.
        /// </summary>
        public static List<byte[]> Rs485Data=new List<byte[]>()
        {
        };   
        
        /// <summary>
        /// 添加数据字节
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static byte[] Add8Data(byte[] bytes)
        { 
            // Only indices 0 to 9 are summed, so the array must hold at least 11 bytes or the
            // write to index 10 throws IndexOutOfRangeException; the two trailing bytes are left
            // out of the sum.
            for (int i = 0; i < 10; i++)
            {
                // The cast wraps the sum modulo 256, and the current value of bytes[10] is the
                // starting point, so it must be 0 beforehand (as in every frame here); calling
                // this twice on the same array adds the sum again. Example for the 0x10 request:
                // 204 + 221 + 13 + 16 = 454, and 454 mod 256 = 198 goes into bytes[10].
                bytes[10]=(byte)(bytes[10]+bytes[i]);
            }
            // Returns the same array it was given, changed in place, which lets each list
            // initializer below wrap a literal frame in one call.
            return bytes;
        } 
        /// <summary>
        /// Selected by ChangeWindow(5); two frames that differ only in byte 3, 0xB6 and 0x6c.
        /// </summary>
        public static readonly List<byte[]> Get48ControlList = new List<byte[]>()
        {
           Add8Data( new byte[]{ 204,221,13,0xB6,0,0,0,0x00,0x00,0, 0, 13, 10 }),
           Add8Data( new byte[]{ 204,221,13,0x6c,0,0,0,0x00,0x00,0, 0, 13, 10 }),
        };
        /// <summary>
        /// Selected by ChangeWindow(6); a single frame, the only one in this class with a nonzero
        /// byte 6 (0x0d).
        /// </summary>
        public static readonly List<byte[]> BalanceList = new List<byte[]>()
        {
            Add8Data( new byte[]{ 204,221,13,0x85,0x00,0x00,0x0d,0x00,0x00,0x00,0, 13, 10 }),
        };
        /// <summary>
        /// 截取请求详细参数-用于新BMS的数据获取
        /// </summary>
        /// <returns></returns>
        public static readonly List<byte[]> Get485DatailList = new List<byte[]>()
        {
            Add8Data( new byte[]{ 204,221,13,0x10,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x6E,0,0,0,0x00,0x00,0, 0, 13, 10 }),
        };
        /// <summary>
        /// 截取请求数据
        /// </summary>
        /// <returns></returns>
        public static readonly List<byte[]> Get485BmsNewDataList = new List<byte[]>()
        {
            Add8Data( new byte[]{ 204,221,13,0x06,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0X07,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x08,0x52,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x03,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x4f,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0xB8,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x60,0,0,0,0x00,0x00,0, 0, 13, 10 }),
        };
        /// <summary>
        /// 截取所有请求数据
        /// </summary>
        public static readonly List<byte[]> Rs485AllDataList = new List<byte[]>()
        {
            Add8Data( new byte[]{ 204,221,13,0x01,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x02,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x03,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x04,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x10,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x30,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x4E,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x4f,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x53,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x56,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x60,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x62,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x64,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x65,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x67,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x69,0X01,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x69,0,0,0,0x00,0x00,0,0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x6c,0,0,0,0x00,0x00,0,0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x6E,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x71,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0X75,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x76,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x77,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0X7C,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x7E,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0X87,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0XB6,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0XB7,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0XB8,0,0,0,0x00,0x00,0, 0, 13, 10 }),
           
            

           
        };
        /// <summary>
        /// 截取请求为0的数据
        /// </summary>
        public static readonly List<byte[]> Rs485Null=new List<byte[]>()
        {

        };
        /// <summary>
        /// Selected by ChangeWindow(0), which is also the default index. Its byte 3 values match
        /// Rs485AllDataList except that 0x69, 0x6c, 0x7C, 0x7E and 0xB6 are left out, and its 0x53
        /// frame carries 0x7C in byte 4; 23 frames against 29.
        /// </summary>
        public static readonly List<byte[]> Get485MainDataList = new List<byte[]>()
        {
            Add8Data( new byte[]{ 204,221,13,0x01,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x02,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x03,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x04,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x10,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x30,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x4E,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x4f,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x53,0X7C,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x56,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x60,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x62,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x64,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x65,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x67,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x6E,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x71,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0X75,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x76,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x77,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0X87,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0XB7,0,0,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0XB8,0,0,0,0x00,0x00,0, 0, 13, 10 }),
        };

        /// <summary>
        /// Selected by ChangeWindow(2). Every frame uses byte 3 = 0x05 and byte 5 = 0x52 and steps
        /// byte 4 through 1 to 6 and then 120 to 126, thirteen frames in all.
        /// </summary>
        public static readonly List<byte[]> Get485_4GDataList = new List<byte[]>()
        {
            Add8Data( new byte[]{ 204,221,13,0x05,1,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,2,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,3,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,4,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,5,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,6,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,120,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,121,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,122,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,123,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,124,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,125,0X52,0,0x00,0x00,0, 0, 13, 10 }),
            Add8Data( new byte[]{ 204,221,13,0x05,126,0X52,0,0x00,0x00,0, 0, 13, 10 }),
        };

        /// <summary>
        /// ChangeWindow
        /// </summary>
        /// <param name="index"></param>
        public static void ChangeWindow(int index = 0)
        {
            // An index outside 0 to 6 matches no case, so Rs485Data and SleepTime keep their
            // previous values while IsBreak is still set below.
            switch (index)
            {
                case 0:
                    Rs485Data = Get485MainDataList;
                    SleepTime = 300;
                    break;
                case 1:
                    // Seven frames; only the 0x08 frame carries a parameter, 0x52 in byte 4.
                    Rs485Data = Get485BmsNewDataList;
                    SleepTime = 500;
                    break;
                case 2:
                    Rs485Data = Get485_4GDataList;
                    SleepTime = 1000;
                    break;
                // Points Rs485Data at the empty Rs485Null list and, unlike the other cases, leaves
                // SleepTime at whatever the previous selection set.
                case 3:
                    Rs485Data = Rs485Null;
                    break;
                case 4:
                    // Two frames, 0x10 and 0x6E in byte 3, both also present in the main list.
                    Rs485Data = Get485DatailList;
                    SleepTime = 300;
                    break;
                case 5:
                    Rs485Data = Get48ControlList;
                    SleepTime = 300;
                    break;
                case 6:
                    Rs485Data = BalanceList;
                    SleepTime = 300;
                    break;
            }
            // Set after the switch, so the new list and delay are already assigned when the flag
            // goes up; it is set on every call, including an unmatched index.
            IsBreak = true;
        }
    }
}
