/*
 * Turns the raw byte stream from the RS485 port into framed BMS packets and copies their fields
 * into the shared Program.bms_rev_basic_info and Program.global_data records and into whichever
 * forms are open. The constructor starts a background loop that keeps writing the queued request
 * frames while the port is open. Received bytes come in through Write, which appends them to
 * ByteList and runs ParseData. ParseData finds AA BB … 0D 0A frames, hands each one to
 * HandlePacketData and trims the consumed bytes; HandlePacketData dispatches on the ID byte
 * cmd[3]. CalRtc clears global_data._485isSend while it writes a clock frame, so polling writes do
 * not interleave with it.
 */
using BradaVex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading.Tasks;
using static BradaVex.Program;
using Class = BradaVex.Class;
using ConnectStyle_CAN = BradaVex.ConnectStyle_CAN;
using ConnectStyle_RS485 = BradaVex.ConnectStyle_RS485;
using Forms = BradaVex.Forms;

namespace BMS_NOVA_LCD
{
    /// <summary>
    /// Keeps received bytes in a growable list rather than a fixed ring. Frames are consumed from
    /// the front, and a partly received frame stays at the tail until a later Write completes it.
    /// </summary>
    public class CircularBuffer
    {
        /// <summary>
        /// Received bytes not yet consumed. A frame's bytes stay here until ParseData reaches its
        /// trailer. The prefix up to the last handled frame is removed after each pass, and init
        /// replaces the whole list after an error.
        /// </summary>
        private List<byte> ByteList;
        /// <summary>
        /// Every incoming frame starts with AA BB, followed by a length byte at offset 2 and the
        /// packet ID at offset 3. The outgoing requests built here (CalRtc and the static request
        /// list) start with CC DD instead.
        /// </summary>
        private const byte START_BYTE_1 = 0xAA;
        private const byte START_BYTE_2 = 0xBB;
        /// <summary>
        /// Two-byte trailer 0D 0A. ParseData accepts a frame only when these two bytes sit at the
        /// last two positions implied by the length byte.
        /// </summary>
        private const byte END_BYTE_1 = 0x0D;
        private const byte END_BYTE_2 = 0x0A;

        //构造初始化
        public CircularBuffer()
        {
            // ByteList must exist before the loop starts and before any Write, because Write and
            // ParseData both index it directly.
            init();
            // Background polling loop: each pass calls Get485BmsData to send the whole request
            // list once. The port state is checked only between passes, so if the port is already
            // closed when the object is built, the task ends at once.
            Task.Run(() =>
            {
                while (BradaVex.Program.RS485_comm.IsOpen)
                {
                    try
                    {
                        // Any exception from a send pass is swallowed, so one failed write does
                        // not end polling.
                        Get485BmsData();

                    }
                    catch { }

                }
            });

        }
        //初始化
        public void init()
        {
            // Discards everything received so far, including a partly received frame. ParseData
            // calls this after an exception or an impossible length byte.
            ByteList = new List<byte>();
        }

        #region 写入数据
        /// <summary>
        /// Entry point for bytes read from the port. Parsing runs synchronously inside Write, so
        /// every handler below runs before Write returns, including UI marshalling and the sleeps
        /// in CalRtc.
        /// </summary>
        public void Write(byte[] data)
        {
            string text = BitConverter.ToString(data);
            text = text.Replace("-", " ");
            // 将数据添加到缓冲区
            foreach (byte b in data)
            {
                // Bytes are appended in arrival order, so a frame split across several reads is
                // rebuilt in one piece.
                ByteList.Add(b);
            }

            // Parsing after every append means a frame is handled as soon as its trailer arrives.
            // Anything incomplete waits in ByteList.
            ParseData();
        }
        #endregion
        //获取BMS数据
        //循环获取的数据
        //收到数据包，判断获取那个参数
        //前端显示接收到的数据
        /// <summary>
        /// 解析数据
        /// </summary>
        public void ParseData()
        {
            // startIndex is the scan position. removeByteCount is the position just past the last
            // frame handed out, and only that prefix is cut at the end. Stray bytes after the last
            // good frame therefore survive until a later frame is consumed.
            int startIndex = 0;
            int removeByteCount = 0;
            //循环读取数据
            while (startIndex < ByteList.Count)
            {

                try
                {

                    // Fewer than three bytes from the scan position cannot hold the header plus
                    // the length byte, so scanning stops and the bytes wait for more input.
                    if (ByteList.Count < startIndex + 3)
                        break;
                    // A header match needs AA followed by BB. A lone AA or BB is skipped one byte
                    // at a time by the increment at the bottom of the loop.
                    if (ByteList[startIndex] == START_BYTE_1 && startIndex + 1 < ByteList.Count && ByteList[startIndex + 1] == START_BYTE_2)
                    {
                        // The ID byte at offset 3 must also be present before the length byte is
                        // trusted; otherwise control falls through to the single-byte advance.
                        if (startIndex + 3 < ByteList.Count)
                        {
                            // The length byte is read as 0–255. It is first tried as the total
                            // frame length, header and trailer included.
                            int dataLength = ByteList[startIndex + 2];

                            // A length that cannot even span the header is treated as corrupt
                            // input. The whole buffer is dropped, removeByteCount is reset because
                            // the new list is empty, and scanning stops. With startIndex 0 this
                            // happens for length bytes 0 and 1.
                            if (dataLength + startIndex < 2)
                            {
                                init();//清空全部循环
                                removeByteCount = 0;
                                break; //进入下一次循环接受
                            }


                            // Two length conventions are accepted. If the trailer sits where the
                            // length byte says the frame ends, that length is kept; otherwise the
                            // byte is taken to exclude the three leading bytes and 3 is added.
                            // Example: length byte 13 with 0D 0A at offsets 11–12 gives a 13-byte
                            // frame; without that trailer the frame is assumed to be 16 bytes. A
                            // frame that has not fully arrived also fails this test and is
                            // measured the second way.
                            if (!((startIndex + dataLength <= ByteList.Count && ByteList[startIndex + dataLength - 2] == END_BYTE_1 && ByteList[startIndex + dataLength - 1] == END_BYTE_2)))
                            {
                                dataLength = ByteList[startIndex + 2] + 3;
                            }
                            // Packets with ID 0x53 are logged to the console before the
                            // completeness check. The message can therefore repeat on each Write
                            // while that frame is still arriving.
                            if (ByteList[startIndex + 3] == 0x53)
                            {
                                Console.WriteLine("接收到数据包 ID 0x53");

                            }
                            // Not enough bytes yet for the chosen length. Scanning stops and
                            // everything from removeByteCount onward is kept, so the frame can
                            // finish on a later Write.
                            if (ByteList.Count < startIndex + dataLength - 1) break;
                            // Only a frame whose trailer is found exactly at the computed end is
                            // handed on. A header without a valid trailer is skipped by one byte,
                            // and the scan resumes from there.
                            if (startIndex + dataLength <= ByteList.Count && ByteList[startIndex + dataLength - 2] == END_BYTE_1 && ByteList[startIndex + dataLength - 1] == END_BYTE_2)
                            {
                                // The frame is copied out, so HandlePacketData gets its own array
                                // whose index 0 is the AA byte, independent of later buffer
                                // changes.
                                byte[] data = new byte[dataLength];
                                Array.Copy(ByteList.ToArray(), startIndex, data, 0, dataLength);
                                // Advancing past the frame and recording it as consumed lets
                                // several frames from one read be handled in a single pass.
                                startIndex = startIndex + dataLength;
                                removeByteCount = startIndex;
                                // The handler runs before scanning continues. An exception thrown
                                // inside it lands in the catch below and clears the buffer, which
                                // also drops any later frames already received.
                                HandlePacketData(data);
                                continue;
                            }
                        }
                    }
                    // No valid frame at this position: move one byte forward to resynchronise on
                    // the next possible header.
                    startIndex++;

                }
                catch (Exception ex)
                {
                    // Any exception, for example an index past the end of a short frame inside a
                    // handler, is logged and the buffer is replaced by an empty one. Because Count
                    // is now 0, the while loop ends.
                    Console.WriteLine(ex.Message);
                    init();
                    removeByteCount = 0;
                }

            }

            // Trims the consumed prefix. After an init the count is 0, so the fresh list is left
            // untouched.
            ByteList.RemoveRange(0, removeByteCount);

        }

        //更新485 对应值

        public static void UpdateTextBoxValue(Sunny.UI.UITextBox txt, string str)
        {
            // A null box is ignored. This lets callers pass a control reached through form?.field
            // when that form is not open.
            if (txt == null)
            {
                return;
            }
            // On a non-UI thread, the update is sent through Invoke, which blocks until the UI
            // thread has run this same method with the same arguments. That second call takes the
            // else branch and sets the text.
            if (txt.InvokeRequired == true)//ture  子线程
            {
                txt.Invoke(new Action<Sunny.UI.UITextBox, string>(UpdateTextBoxValue), txt, str);

            }
            else//在主线程
            {
                txt.Text = str;
            }

        }
        /// <summary>
        /// Same thread-marshalling pattern as UpdateTextBoxValue but for a label. There is no null
        /// check, so lab must refer to an existing control.
        /// </summary>
        private static void UILabelUpdate(Sunny.UI.UILabel lab, string value)
        {
            if (lab.InvokeRequired == true)//ture  子线程
            {
                lab.Invoke(new Action<Sunny.UI.UILabel, string>(UILabelUpdate), lab, value);

            }
            else//在主线程
            {
                lab.Text = value;


            }

        }
        //8位加法校验和
        public static byte[] Add8Data(byte[] bytes)
        {
            // 8位加法校验
            for (int i = 0; i < 10; i++)
            {
                // Adds bytes 0–9 into byte 10 with byte wrap-around, i.e. the sum modulo 256,
                // starting from whatever byte 10 already holds. For the static request CC DD 0D 01
                // followed by zeros: 204+221+13+1 = 439, and 439 − 256 = 183, so byte 10 becomes
                // 0xB7. The array needs at least 11 elements.
                bytes[10] += bytes[i];
            }
            // The array is changed in place and the same reference is returned, which lets the
            // call sit inside a collection initializer such as the static request list.
            return bytes;
        }

        /// <summary>
        /// Maps the mode codes 2 and 137 to display labels. Code 2 is the value that
        /// ParseBatteryStatus and packet 0x6E treat as the non-factory mode.
        /// </summary>
        public static Dictionary<int, string> dicModel = new Dictionary<int, string>() { { 2, "非工厂模式" }, { 137, "工厂模式" }, };
        //485获取BMS值
        public void Get485BmsData()
        {
            // Sends each queued request frame from Rs485Datalist.Rs485Data in list order, one pass
            // per call from the constructor's loop.
            foreach (var item in ConnectStyle_RS485.Rs485Datalist.Rs485Data)
            {
                try
                {

                    // Frames are written only while the port is open and global_data._485isSend is
                    // set. While CalRtc holds the flag cleared, the remaining frames of this pass
                    // are skipped without sleeping.
                    if (BradaVex.Program.RS485_comm.IsOpen == true && BradaVex.Program.global_data._485isSend)
                    {
                        // IsBreak is a one-shot request: it is reset here and the current pass
                        // stops, so the next pass starts again from the first frame.
                        if (ConnectStyle_RS485.Rs485Datalist.IsBreak)
                        {
                            ConnectStyle_RS485.Rs485Datalist.IsBreak = false;
                            break;
                        }
                        // Each frame is written whole. Its reply comes back through Write and is
                        // matched only by its ID byte, not by the request that caused it.
                        BradaVex.Program.RS485_comm.Write(item, 0, item.Length);
                        // The pause after each frame spaces the requests by
                        // Rs485Datalist.SleepTime milliseconds.
                        System.Threading.Thread.Sleep(ConnectStyle_RS485.Rs485Datalist.SleepTime);
                    }

                }
                catch { }

            }


        }
        #region RS485
        //RS485进行的B指令列表
        private static List<byte[]> Get485BmsDataList = new List<byte[]>
        {
                Add8Data(new byte[] {0xCC,0xDD,0x0D, 0x01, 0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x0D,0x0A})
        };

        //显示成功

        public static void ShowIsSuccess(byte value, byte successValue)
        {
            // Picks one of the two tips by an exact byte comparison and shows it on the shared CAN
            // page for 2000 ms.
            if (value == successValue)
            {
                ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("成功", 2000, true);

            }
            else
            {
                ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("失败", 2000, true);
            }

        }


        /// <summary>
        /// 将Unix时间戳转换为DateTime类型时间
        /// </summary>
        /// <param name="timestamp">long型 时间戳</param>
        /// <returns></returns>
        public static DateTime TimestampToDateTime(long timestamp)
        {
            // Adds the timestamp as seconds to the Unix epoch in UTC, then converts the result to
            // the machine's local zone. For example, 3600 yields one hour past the epoch in UTC,
            // shifted by the local offset. Used for the four-byte timestamps of packet 0x05 groups
            // 1 and 2.
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // 转换为本地时间
            return dateTime.AddSeconds(timestamp).ToLocalTime();
        }
        /// <summary>
        /// 校准时间
        /// </summary>
        public static void CalRtc()
        {

            // Stops the polling loop from writing while the clock frame goes out. The 200 ms wait
            // gives a request already in progress time to finish first.
            BradaVex.Program.global_data._485isSend = false;
            System.Threading.Thread.Sleep(200);
            // The colon-separated local time splits into exactly six numeric parts: year, month,
            // day, hour, minute and second.
            string dateString = DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss");
            byte[] bytes = new byte[13];
            string[] parts = dateString.Split(new string[] { ":", ":", ":", ":", ":" }, StringSplitOptions.RemoveEmptyEntries);

            // The year is sent in one byte as its offset from 2000, the same convention packet
            // 0x4F uses when it adds 2000 back.
            int year = int.Parse(parts[0]) - 2000;
            byte year1 = (byte)(year);
            byte month = Convert.ToByte(parts[1]);
            byte date = Convert.ToByte(parts[2]);
            byte hour = Convert.ToByte(parts[3]);
            byte minute = Convert.ToByte(parts[4]);
            byte second = Convert.ToByte(parts[5]);

            // Frame layout: CC DD header, length 0x0D equal to the full 13-byte size, command
            // 0x52, six time bytes, a checksum, then the trailer.
            bytes[0] = 0xCC;
            bytes[1] = 0xDD;
            bytes[2] = 0X0D;
            bytes[3] = 0x52;
            bytes[4] = year1;
            bytes[5] = month;
            bytes[6] = date;
            bytes[7] = hour;
            bytes[8] = minute;
            bytes[9] = second;

            // The checksum byte is zeroed before summing, then computed exactly as in Add8Data
            // over bytes 0–9.
            bytes[10] = 0;
            // 8位加法校验
            for (int i = 0; i < 10; i++)
            {
                bytes[10] += bytes[i];
            }

            bytes[11] = 0x0D;
            bytes[12] = 0x0A;

            // Written directly from the calling thread. For packet 0x4F, that is the thread that
            // called Write.
            BradaVex.Program.RS485_comm.Write(bytes, 0, 13);
            // The flag is restored only after a further 100 ms, so CalRtc blocks its caller for
            // about 300 ms in total.
            System.Threading.Thread.Sleep(100);
            BradaVex.Program.global_data._485isSend = true;
        }

        //公共 上下电信息
        /// <summary>
        /// 公共 更新上下电信息
        /// </summary>
        /// <param name="CodeIndex">上下电信息组对应位</param>
        /// <param name="cmd">长连接发来的信息</param>
        public static void UpdateIpPortInfo(byte CodeIndex, byte[] cmd)
        {
            // Handles the 0x05 groups 122–126, which share one layout. cmd[5] selects a value
            // reply (0x52) or a write acknowledgement (0x57); any other value does nothing.
            switch (cmd[5])
            {

                case 0x52:
                    //判断界面是否先获取该数据
                    if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) break;
                    // Reply layout from cmd[7]: one byte, a big-endian 16-bit word at cmd[8..9],
                    // one byte at cmd[10], then an ASCII string from cmd[11]. The reply is ignored
                    // unless the panel's IsUpdateValue2Group flag for this group is set.
                    int index = 7;

                    Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = $"{cmd[index]}";
                    // index is advanced first, so cmd[index − 1] is the high byte and cmd[index]
                    // the low byte; bytes 0x01 0x2C give 300.
                    index = index + 2;
                    Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][1].Value = $"{cmd[index - 1] << 8 | cmd[index]}";
                    index++;

                    Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][2].Value = $"{cmd[index]}";
                    index++;

                    // The string length is cmd[6] minus the four fixed bytes; with cmd[6] = 20 the
                    // text is the 16 bytes cmd[11]–cmd[26]. If cmd[6] is below 4 the size is
                    // negative, the array allocation throws, and ParseData catches the exception.
                    byte[] value = new byte[cmd[6] - 4];
                    for (int i = 0; i < value.Length; i++)
                    {
                        value[i] = cmd[i + index];
                    }
                    index += value.Length;

                    Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][3].Value = Encoding.ASCII.GetString(value);

                    break;
                case 0x57:
                    // Only a status byte of 1 produces a tip; any other acknowledgement is silent.
                    if (cmd[7] == 1)
                    {
                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("设置成功", 1000, true);
                    }
                    break;
            }

        }

        /// <summary>
        /// 公共06 电压相关解析
        /// </summary>
        /// <param name="cmd"></param>
        public static void ParseBatteryStatus(byte[] cmd)
        {
            //精度
            switch (Program.bms_rev_basic_info.precision)
            {
                case 0:
                    Program.bms_rev_basic_info.precision = 10;
                    break;
                case 1:
                    Program.bms_rev_basic_info.precision = 100;
                    break;
                case 2:
                    Program.bms_rev_basic_info.precision = 1;
                    break;
            }
            // Packet 0x06 decides the divisor from cmd[4] alone: 0 gives 10, any other value gives
            // 100. The value stays in the shared record for later packets, such as 0x07, that
            // divide by it.
            Program.bms_rev_basic_info.precision = cmd[4] == 0 ? 10 : 100;
            // Total voltage is the big-endian word cmd[5..6] divided by the divisor; raw 5120 with
            // divisor 10 gives 512.
            Program.bms_rev_basic_info.TotalVol = (float)((cmd[5] << 8 | cmd[6]) / Program.bms_rev_basic_info.precision);
            //电流处理
            double rawCurrent = cmd[7] << 8 | cmd[8];
            if (rawCurrent > 30000)
            {
                Program.bms_rev_basic_info.TotalCur = (rawCurrent - 30000) / Program.bms_rev_basic_info.precision;
                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_充电");
            }
            else if (rawCurrent < 30000)
            {
                Program.bms_rev_basic_info.TotalCur = (rawCurrent - 30000) / Program.bms_rev_basic_info.precision;
                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_放电");
            }
            else
            {
                Program.bms_rev_basic_info.TotalCur = 0;
                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_静置");
            }
            //SOC
            Program.bms_rev_basic_info.SOC = cmd[9];
            Program.bms_rev_basic_info.SOH = cmd[10];
            // Both alarm words are 32-bit big-endian, from cmd[11..14] and cmd[15..18].
            Program.bms_rev_basic_info.Alarm_First = (cmd[11] << 24 | cmd[12] << 16 | cmd[13] << 8 | cmd[14]);
            Program.bms_rev_basic_info.Alarm_Second = (cmd[15] << 24 | cmd[16] << 16 | cmd[17] << 8 | cmd[18]);
            Program.bms_rev_basic_info.InputStatus = (cmd[19] << 8 | cmd[20]);
            Program.bms_rev_basic_info.OutputStatus = (cmd[21] << 8 | cmd[22]);
            // A fresh 60-entry array is made for every packet, so cells beyond BatCount read as 0.
            // A BatCount above 60 makes the loop index past the array, and ParseData's catch drops
            // the frame.
            Program.bms_rev_basic_info.Cell_Vol = new int[60];
            Program.bms_rev_basic_info.BatCount = cmd[23];
            for (int i = 0; i < Program.bms_rev_basic_info.BatCount; i++)
            {
                // Cell n is the big-endian pair at cmd[24 + 2n] and cmd[25 + 2n].
                Program.bms_rev_basic_info.Cell_Vol[i] = cmd[i * 2 + 24] * 256 + cmd[i * 2 + 25];
            }

            // From here on, offset is kept on the last byte consumed, so each field is read at
            // offset + 1. With 16 cells, the temperature count is cmd[56].
            int offset = 23 + Program.bms_rev_basic_info.BatCount * 2;
            offset++;
            Program.bms_rev_basic_info.TempCount = cmd[offset];
            // Ten temperature slots are always filled from the bytes after the count, each shifted
            // down by global_data.TempOffset, whatever TempCount says.
            for (int i = 0; i < 10; i++)
            {

                Program.bms_rev_basic_info.Temp_Tot[i] = cmd[offset + i + 1] - Program.global_data.TempOffset;
            }
            // The cursor advances by TempCount, not by ten, so the position of every later field
            // depends on the reported count.
            offset = offset + Program.bms_rev_basic_info.TempCount;
            // Maximum cell voltage (a big-endian word) and its cell number come first, followed by
            // the same pair for the minimum.
            Program.bms_rev_basic_info.MaxVol = cmd[offset + 1] << 8 | cmd[offset + 2];
            offset = offset + 2;
            Program.bms_rev_basic_info.MaxVolNum = cmd[offset + 1];
            offset++;
            Program.bms_rev_basic_info.MinVol = cmd[offset + 1] << 8 | cmd[offset + 2];
            offset = offset + 2;
            Program.bms_rev_basic_info.MinVolNum = cmd[offset + 1];
            offset++;
            // The extreme temperatures use the same TempOffset shift as the slot values.
            Program.bms_rev_basic_info.MaxTemp = (cmd[offset + 1] - Program.global_data.TempOffset);
            offset++;
            Program.bms_rev_basic_info.MaxTempNum = cmd[offset + 1];
            offset++;
            Program.bms_rev_basic_info.MinTemp = (cmd[offset + 1] - Program.global_data.TempOffset);
            offset++;
            Program.bms_rev_basic_info.MinTempNum = cmd[offset + 1];
            offset++;
            // The cycle count is a big-endian word here; packet 0x71 sends the same field
            // little-endian.
            Program.bms_rev_basic_info.Cycle_Times = (cmd[offset + 1] << 8 | cmd[offset + 2]);
            offset = offset + 2;
            // A mode byte of 2 means non-factory; every other value is shown as factory mode. Both
            // the detail form's box (if the form is open) and the shared record are updated.
            if (cmd[offset + 1] == 2)
            {
                UpdateTextBoxValue(Forms.Datail_Info.Datail_Info_Obj?.txt_FactoryMode, Class.Language.SelectLanguage("D_非工厂模式"));
                Program.bms_rev_basic_info.Manufacturer_Mode = Class.Language.SelectLanguage("D_非工厂模式");
            }
            else
            {
                UpdateTextBoxValue(Forms.Datail_Info.Datail_Info_Obj?.txt_FactoryMode, Class.Language.SelectLanguage("D_工厂模式"));
                Program.bms_rev_basic_info.Manufacturer_Mode = Class.Language.SelectLanguage("D_工厂模式");
            }
            offset++;
            // Remaining capacity is a big-endian word. The two cumulative capacities that follow
            // are 32-bit big-endian, and all three are scaled by the same divisor.
            Program.bms_rev_basic_info.Surplus_Capacity = ((float)(cmd[offset + 1] << 8 | cmd[offset + 2]) / Program.bms_rev_basic_info.precision);
            offset = offset + 2;
            Program.bms_rev_basic_info.CumulativeChargingCapacity = (cmd[offset + 1] << 24 | cmd[offset + 2] << 16 | cmd[offset + 3] << 8 | cmd[offset + 4]) / Program.bms_rev_basic_info.precision;
            offset = offset + 4;
            Program.bms_rev_basic_info.CumulativeDischargeCapacity = (cmd[offset + 1] << 24 | cmd[offset + 2] << 16 | cmd[offset + 3] << 8 | cmd[offset + 4]) / Program.bms_rev_basic_info.precision;
            offset = offset + 4;
            int protectStatus2;
            //保护状态2
            protectStatus2 = (cmd[offset + 1] << 24 | cmd[offset + 2] << 16 | cmd[offset + 3] << 8 | cmd[offset + 4]);
            // Each four-byte status field moves the cursor by four, so the balance word after them
            // is read from the right place.
            offset = offset + 4;
            //预警状态
            int warningStatus = (cmd[offset + 1] << 24 | cmd[offset + 2] << 16 | cmd[offset + 3] << 8 | cmd[offset + 4]);
            offset = offset + 4;
            //故障状态
            int faultStatus = (cmd[offset + 1] << 24 | cmd[offset + 2] << 16 | cmd[offset + 3] << 8 | cmd[offset + 4]);
            offset = offset + 4;
            //均衡状态
            Program.bms_rev_basic_info.BalanceStatus = (uint)(cmd[offset + 1] << 24 | cmd[offset + 2] << 16 | cmd[offset + 3] << 8 | cmd[offset + 4]);
            offset = offset + 4;
            //保留
            Program.bms_rev_basic_info.Reserved06 = (cmd[offset + 1] << 24 | cmd[offset + 2] << 16 | cmd[offset + 3] << 8 | cmd[offset + 4]);

        }
        /// <summary>
        /// 公共07 软件硬件等 解析
        /// </summary>
        /// <param name="cmd"></param>
        public static void ParseVersionInfo(byte[] cmd)
        {
            // Packet 0x07 layout: version bytes at cmd[5] and cmd[6], design capacity at
            // cmd[9..10], serial at cmd[13..16], PCB batch at 17–22, project at 23–26, name at
            // 27–32. Length-prefixed pack SN and barcode follow, then six MAC bytes.
            Program.bms_rev_basic_info.Software_version = cmd[5];
            Program.bms_rev_basic_info.SwChildVersion = cmd[6];
            ////电池设计总容量（AH)
            Program.bms_rev_basic_info.Design_Capacity = (cmd[9] << 8 | cmd[10]) / Program.bms_rev_basic_info.precision;
            // The serial is 32-bit big-endian and is stored with a fixed constant added in 64-bit
            // arithmetic. Packet 0x56 derives the same field through BitConverter, which follows
            // the machine's byte order.
            uint snValue = (uint)cmd[13] << 24 | (uint)cmd[14] << 16 | (uint)cmd[15] << 8 | (uint)cmd[16];
            var BMS_SN = snValue + 787986650000ul;
            //将值赋予全局变量
            Program.bms_rev_basic_info.BMS_SN = BMS_SN;
            // Six ASCII bytes; Substring(0, 6) of a six-character string keeps it whole. Bytes
            // above 0x7F decode as '?' under ASCII.
            var pcbBatchBytes = new byte[6] { cmd[17], cmd[18], cmd[19], cmd[20], cmd[21], cmd[22] };



            string PCB_Batch = Encoding.ASCII.GetString(pcbBatchBytes);

            Program.bms_rev_basic_info.PCB_Batch = PCB_Batch.Substring(0, 6);


            byte[] Bms_Project = new byte[] { cmd[23], cmd[24], cmd[25], cmd[26] };
            // Project and name are upper-cased ASCII. Packets 0x4E and 0x67 fill the same fields
            // from six and five bytes respectively.
            Program.bms_rev_basic_info.BMS_Project = Encoding.ASCII.GetString(Bms_Project).ToUpper();

            byte[] Bms_Name = new byte[] { cmd[27], cmd[28], cmd[29], cmd[30], cmd[31], cmd[32] };
            Program.bms_rev_basic_info.BMS_Name = Encoding.ASCII.GetString(Bms_Name).ToUpper();
            // cmd[33] gives the pack SN length, and its bytes follow from cmd[34]. A length of 5
            // puts the barcode length byte at cmd[39].
            int index = 33;
            //PACKSN
            byte[] PACK_SNByte = new byte[cmd[33]];
            index++;
            for (byte i = 0; i < PACK_SNByte.Length; i++)
            {
                PACK_SNByte[i] = cmd[index + i];

            }
            string PACK_SN = Encoding.ASCII.GetString(PACK_SNByte);
            Program.bms_rev_basic_info.PACK_SN = PACK_SN;
            index += PACK_SNByte.Length;
            //barcode
            byte[] barCodeByte = new byte[cmd[index]];
            index++;
            for (byte i = 0; i < barCodeByte.Length; i++)
            {
                barCodeByte[i] = cmd[index + i];
            }
            string barCode = Encoding.ASCII.GetString(barCodeByte);
            Program.bms_rev_basic_info.BarCode = barCode;
            index += barCodeByte.Length;

            // Six bytes formatted as two-digit upper-case hex joined by colons; bytes 0A 1B … give
            // "0A:1B:…".
            Program.bms_rev_basic_info.MAC = $"{cmd[index]:X2}:{cmd[index + 1]:X2}:{cmd[index + 2]:X2}:{cmd[index + 3]:X2}:{cmd[index + 4]:X2}:{cmd[index + 5]:X2}";

        }
        /// <summary>
        /// 公共08 4G信息 解析
        /// </summary>
        /// <param name="cmd"></param>
        public static void Parse4GInfo(byte[] cmd)
        {
            // Only replies flagged 0x52 in cmd[4] are decoded; any other value leaves the 4G
            // fields unchanged.
            if (cmd[4] == 0x52)
            {
                //IMEI
                int index = 0;
                // Fixed layout: IMEI at cmd[6..20], ICCID at cmd[21..40], IMSI at cmd[41..55],
                // then single status bytes from cmd[56] to cmd[60]. Any NUL padding inside these
                // fields stays in the strings.
                index = 6;
                byte[] IMEIByte = new byte[15];
                for (int i = 0; i < IMEIByte.Length; i++)
                {
                    IMEIByte[i] = cmd[i + index];
                }
                Program.bms_rev_basic_info.IMEI = Encoding.ASCII.GetString(IMEIByte);
                index += IMEIByte.Length;
                //ICCID
                byte[] ICCIDByte = new byte[20];
                for (int i = 0; i < ICCIDByte.Length; i++)
                {
                    ICCIDByte[i] = cmd[i + index];
                }
                Program.bms_rev_basic_info.ICCID = Encoding.ASCII.GetString(ICCIDByte);
                index += ICCIDByte.Length;
                //SIM卡IMSI号
                byte[] SIMIMSIByte = new byte[15];
                for (int i = 0; i < SIMIMSIByte.Length; i++)
                {
                    SIMIMSIByte[i] = cmd[i + index];
                }
                Program.bms_rev_basic_info.SIM_IMSI = Encoding.ASCII.GetString(SIMIMSIByte);
                index += SIMIMSIByte.Length;

                Program.bms_rev_basic_info.SimCardStatus = $"{cmd[index]}";
                // The assignment inside each indexer advances index before the read, so the next
                // four values come from cmd[57], cmd[58], cmd[59] and cmd[60].
                Program.bms_rev_basic_info.Connect4GStatus = $"{cmd[index = index + 1]}";
                Program.bms_rev_basic_info._4GCommunicationSignalStrength = $"{cmd[index = index + 1]}";
                Program.bms_rev_basic_info._4GNumber = $"{cmd[index = index + 1]}";

                Program.bms_rev_basic_info.TimeFlage = $"{cmd[index = index + 1]}";

            }
        }
        #endregion
        /// <summary>
        /// Decodes one complete frame whose index 0 is the AA byte. It runs on the thread that
        /// called Write, reads fields at fixed offsets, and assumes the frame is long enough. An
        /// index past the end throws, and ParseData answers that by clearing its buffer.
        /// </summary>
        private static void HandlePacketData(byte[] cmd)
        {
            // Rechecks the header, then dispatches on the ID byte cmd[3].
            if (cmd[0] == START_BYTE_1 && cmd[1] == START_BYTE_2)
            {
                // Both counters are zeroed for every frame with a valid header, whatever its ID.
                // Packet 0x02 zeroes Rev_Basic_Info_Delay_Times once more after decoding.
                Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                Program.global_data.Upper_Connect_Rev_Data = 0;
                switch (cmd[3])
                {
                    // Packet 0x01 acts only when cmd[5] is 3 and cmd[6] is at least 21; it then
                    // calls Rs485Datalist.ChangeWindow(1).
                    case 0x01:
                        switch (cmd[5])
                        {
                            case 3:
                                if (cmd[6] >= 21)
                                {
                                    ConnectStyle_RS485.Rs485Datalist.ChangeWindow(1);
                                }
                                break;
                        }
                        break;
                    case 0x02:
                        // cmd[20] selects the divisor: 1 gives 100, 2 gives 1, and other non-zero
                        // values keep the previous divisor; all of them set RS485_unitPrecision to
                        // 1. A zero byte forces divisor 10 and unit flag 0.
                        if (cmd[20] > 0)
                        {
                            switch (cmd[20])
                            {

                                case 0:
                                    Program.bms_rev_basic_info.precision = 10; break;
                                case 1:
                                    Program.bms_rev_basic_info.precision = 100; break;
                                case 2:
                                    Program.bms_rev_basic_info.precision = 1; break;
                            }
                            global_data.RS485_unitPrecision = 1;
                        }
                        else
                        {
                            Program.bms_rev_basic_info.precision = 10;
                            global_data.RS485_unitPrecision = 0;
                        }



                        //电压处理
                        //电流处理

                        double vol = cmd[4] * 256 + cmd[5];
                        // Voltage and current are big-endian words at cmd[4..5] and cmd[6..7].
                        double cur = 0;
                        cur = cmd[6] * 256 + cmd[7];

                        //处理RS485电流和精度
                        if (global_data.RS485_unitPrecision == 1)
                        {
                            // With the unit flag set, voltage is divided by the chosen divisor.
                            // The else branch always divides voltage by 10, while current uses the
                            // divisor in both branches.
                            Program.bms_rev_basic_info.TotalVol = vol / Program.bms_rev_basic_info.precision;

                            // Same 30000 offset as packet 0x06: with divisor 100, raw 31000 gives
                            // +10 and the charging status.
                            if (cur > 30000)
                            {
                                Program.bms_rev_basic_info.TotalCur = (cur - 30000) / Program.bms_rev_basic_info.precision;
                                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_充电");
                            }
                            else if (cur < 30000)
                            {
                                Program.bms_rev_basic_info.TotalCur = (cur - 30000) / Program.bms_rev_basic_info.precision;
                                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_放电");
                            }
                            else
                            {
                                Program.bms_rev_basic_info.TotalCur = 0;
                                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_静置");
                            }
                        }
                        else
                        {
                            Program.bms_rev_basic_info.TotalVol = vol / 10;
                            if (cur > 30000)
                            {
                                Program.bms_rev_basic_info.TotalCur = (cur - 30000) / Program.bms_rev_basic_info.precision;
                                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_充电");
                            }
                            else if (cur < 30000)
                            {
                                Program.bms_rev_basic_info.TotalCur = (cur - 30000) / Program.bms_rev_basic_info.precision;
                                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_放电");
                            }
                            else
                            {
                                Program.bms_rev_basic_info.TotalCur = 0;
                                Program.bms_rev_basic_info.BatStatus = Class.Language.SelectLanguage("S_静置");
                            }
                        }



                        ////SOC
                        Program.bms_rev_basic_info.SOC = cmd[8];

                        if (Forms.Factory_Parameter.factory_Parameter != null)
                        {
                            // The factory form's base controls are keyed by packet ID, so this
                            // fills the 0x02 entry with the SOC.
                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = $"{Program.bms_rev_basic_info.SOC}";
                        }
                        // Grid row 0 is refreshed only while
                        // Process_RS485_Data.isDatail_Info_Update is set. The ?. on the form skips
                        // the whole call when the form is closed.
                        if (ConnectStyle_RS485.Process_RS485_Data.isDatail_Info_Update)
                            Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0, 1, Program.bms_rev_basic_info.SOC.ToString());
                        // cmd[9] to cmd[19] hold the max/min cell voltage with cell numbers, the
                        // max/min temperature with sensor numbers, and SOH. Temperatures subtract
                        // TempOffset; for example, raw 65 with an offset of 40 gives 25.
                        Program.bms_rev_basic_info.MaxVol = cmd[9] * 256 + cmd[10];
                        Program.bms_rev_basic_info.MaxVolNum = cmd[11];
                        Program.bms_rev_basic_info.MinVol = cmd[12] * 256 + cmd[13];
                        Program.bms_rev_basic_info.MinVolNum = cmd[14];
                        Program.bms_rev_basic_info.MaxTemp = cmd[15] - Program.global_data.TempOffset;
                        Program.bms_rev_basic_info.MaxTempNum = cmd[16];
                        Program.bms_rev_basic_info.MinTemp = cmd[17] - Program.global_data.TempOffset;
                        Program.bms_rev_basic_info.MinTempNum = cmd[18];
                        Program.bms_rev_basic_info.SOH = cmd[19];
                        // The alarm level is the single byte cmd[23]; cmd[20] was already used
                        // above to choose the divisor.
                        Program.bms_rev_basic_info.AlarmLevel = cmd[23];
                        Program.bms_rev_basic_info.Surplus_Capacity = (cmd[24] * 256 + cmd[25]) / Program.bms_rev_basic_info.precision;
                        Program.bms_rev_basic_info.Software_version = cmd[26] * 256 + cmd[27];
                        // The cumulative capacities are 24-bit: cmd[21] and cmd[22] supply the top
                        // bytes for the words at cmd[28..29] and cmd[30..31]. cmd[21] = 1, cmd[28]
                        // = 0, cmd[29] = 0x10 gives 65552 before scaling.
                        Program.bms_rev_basic_info.CumulativeDischargeCapacity = (cmd[21] << 16 | cmd[28] << 8 | cmd[29]) / Program.bms_rev_basic_info.precision;
                        Program.bms_rev_basic_info.CumulativeChargingCapacity = (cmd[22] << 16 | cmd[30] << 8 | cmd[31]) / Program.bms_rev_basic_info.precision;
                        Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                        break;
                    //处理告警
                    case 0x03:
                        // Packet 0x03 builds each 32-bit alarm word from two separate pairs. The
                        // top half comes from cmd[10..11] or cmd[12..13], the bottom half from
                        // cmd[6..7] or cmd[8..9].
                        Program.bms_rev_basic_info.Alarm_Second = (cmd[10] << 24 | cmd[11] << 16) | (cmd[6] << 8 | cmd[7]);
                        Program.bms_rev_basic_info.Alarm_First = (cmd[12] << 24 | cmd[13] << 16) | (cmd[8] << 8 | cmd[9]);
                        // Insulation resistance is little-endian: cmd[14] is the low byte, cmd[15]
                        // the high byte.
                        Program.bms_rev_basic_info.InsulationResistance = (cmd[15] << 8 | cmd[14]);
                        break;
                    //输入输出状态
                    case 0x04:
                        // Packet 0x04 carries one byte each for input and output status.
                        Program.bms_rev_basic_info.InputStatus = cmd[4];
                        Program.bms_rev_basic_info.OutputStatus = cmd[5];
                        break;
                    //远端升级

                    case 0x05:

                        // Packet 0x05 is decoded only while the fourth-generation parameter form
                        // exists. Otherwise the frame has no effect beyond the counter reset
                        // above.
                        if (Forms.Fourth_Generation.fourth_Generation == null) break;
                        // cmd[4] is the parameter group and also the row of showParValueControls
                        // that receives its values. cmd[5] separates a value reply (0x52) from a
                        // write acknowledgement (0x57), and value fields start at cmd[7].
                        byte CodeIndex = cmd[4];

                        switch (cmd[4])
                        {
                            case 0://共通
                                switch (cmd[5])
                                {

                                    case 0x57:
                                        // Group 0 only reports a successful reset, shown when
                                        // cmd[7] is 1.
                                        if (cmd[7] == 1)
                                        {
                                            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("复位成功", 1000, true);
                                        }
                                        break;

                                    default:

                                        break;
                                }
                                break;
                            case 1://上电
                                switch (cmd[5])//判断是设置还是读取0x52 0x57
                                {
                                    case 0x52:
                                        //判断界面是否先获取该数据
                                        if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) return;

                                        // Group 1 layout: 15-byte ASCII at cmd[7..21], 20 bytes at
                                        // cmd[22..41], 15 bytes at cmd[42..56], single bytes at
                                        // cmd[57..59], a 20-byte ASCII field at cmd[60..79],
                                        // single bytes at cmd[80..82], then a big-endian timestamp
                                        // at cmd[83..86]. The return above leaves the whole
                                        // handler, which has the same effect as break because
                                        // nothing follows the switch.
                                        int index = 7;
                                        byte[] inLinkTypeStr = new byte[15];
                                        for (int i = 0; i < inLinkTypeStr.Length; i++)
                                        {
                                            inLinkTypeStr[i] = cmd[i + index];
                                        }
                                        index += inLinkTypeStr.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = Encoding.ASCII.GetString(inLinkTypeStr);
                                        byte[] serverIp = new byte[20];
                                        for (int i = 0; i < serverIp.Length; i++)
                                        {
                                            serverIp[i] = cmd[i + index];
                                        }
                                        index += serverIp.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][1].Value = Encoding.ASCII.GetString(serverIp);
                                        byte[] serverPort = new byte[15];
                                        for (int i = 0; i < serverPort.Length; i++)
                                        {
                                            serverPort[i] = cmd[i + index];
                                        }
                                        index += serverPort.Length;

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][2].Value = Encoding.ASCII.GetString(serverPort);

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][3].Value = $"{cmd[index]}";
                                        index++;
                                        //ipv6配置

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][4].Value = $"{cmd[index]}";
                                        index++;

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][5].Value = $"{cmd[index]}";
                                        index++;
                                        byte[] inDNS = new byte[20];
                                        for (int i = 0; i < inDNS.Length; i++)
                                        {
                                            inDNS[i] = cmd[i + index];
                                        }
                                        index += inDNS.Length;

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][6].Value = Encoding.ASCII.GetString(inDNS);

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][7].Value = $"{cmd[index]}";
                                        index++;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][8].Value = $"{cmd[index]}";
                                        index++;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][9].Value = $"{cmd[index]}";
                                        // Jumping index by 4 lets the timestamp be read backwards
                                        // from cmd[index]: cmd[83] is the high byte and cmd[86]
                                        // the low one. TimestampToDateTime then converts it to
                                        // local time.
                                        index += 4;

                                        long timestamp = cmd[index - 3] << 24 | cmd[index - 2] << 16 | cmd[index - 1] << 8 | cmd[index - 0];
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][10].Value = $"{TimestampToDateTime(timestamp)}";

                                        break;
                                    case 0x57:
                                        break;


                                }


                                break;
                            case 2://均衡
                                switch (cmd[5])//判断是设置还是读取0x52 0x57
                                {
                                    case 0x52:
                                        //判断界面是否先获取该数据
                                        if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) return;

                                        // Group 2 layout: a byte at cmd[7], a big-endian word at
                                        // cmd[8..9], a timestamp at cmd[10..13], then two 10-byte
                                        // ASCII fields at cmd[14..23] and cmd[24..33].
                                        int index = 7;

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = $"{cmd[index]}";
                                        index += 2;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][1].Value = $"{cmd[index - 1] << 8 | cmd[index]}";

                                        index += 4;
                                        long timestamp = cmd[index - 3] << 24 | cmd[index - 2] << 16 | cmd[index - 1] << 8 | cmd[index - 0];
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][2].Value = $"{TimestampToDateTime(timestamp)}";
                                        index++;
                                        byte[] inSres = new byte[10];
                                        for (int i = 0; i < inSres.Length; i++)
                                        {
                                            inSres[i] = cmd[i + index];
                                        }
                                        index += inSres.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][3].Value = Encoding.ASCII.GetString(inSres);
                                        byte[] inBres = new byte[10];
                                        for (int i = 0; i < inBres.Length; i++)
                                        {
                                            inBres[i] = cmd[i + index];
                                        }
                                        index += inBres.Length;

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][4].Value = Encoding.ASCII.GetString(inBres);
                                        break;
                                    case 0x57:
                                        break;


                                }

                                break;
                            case 3://风扇
                                switch (cmd[5])//判断是设置还是读取0x52 0x57
                                {
                                    case 0x52:
                                        //判断界面是否先获取该数据
                                        if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) return;

                                        // Group 3 layout: single bytes at cmd[7], cmd[8] and
                                        // cmd[9], big-endian words at cmd[10..11], cmd[12..13],
                                        // cmd[14..15] and cmd[16..17], then 10-byte ASCII fields
                                        // at cmd[18..27] and cmd[28..37].
                                        int index = 7;

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = $"{cmd[index]}";
                                        index += 1;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][1].Value = $"{cmd[index]}";
                                        index += 1;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][2].Value = $"{cmd[index]}";
                                        index += 2;

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][3].Value = $"{cmd[index - 1] << 8 | cmd[index]}";

                                        index += 2;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][4].Value = $"{cmd[index - 1] << 8 | cmd[index]}";

                                        index += 2;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][5].Value = $"{cmd[index - 1] << 8 | cmd[index]}";

                                        index += 2;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][6].Value = $"{cmd[index - 1] << 8 | cmd[index]}";
                                        index += 1;
                                        byte[] inRes = new byte[10];
                                        for (int i = 0; i < inRes.Length; i++)
                                        {
                                            inRes[i] = cmd[i + index];
                                        }
                                        index += inRes.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][7].Value = Encoding.ASCII.GetString(inRes);
                                        byte[] inBres = new byte[10];
                                        for (int i = 0; i < inBres.Length; i++)
                                        {
                                            inBres[i] = cmd[i + index];
                                        }
                                        index += inBres.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][8].Value = Encoding.ASCII.GetString(inBres);

                                        break;
                                    case 0x57:
                                        break;


                                }


                                break;
                            case 4://故障电弧
                                switch (cmd[5])//判断是设置还是读取0x52 0x57
                                {
                                    case 0x52:
                                        //判断界面是否先获取该数据
                                        if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) return;

                                        // Group 4 holds two 10-byte ASCII fields, cmd[7..16] and
                                        // cmd[17..26], shown in controls 0 and 1.
                                        int index = 7;
                                        byte[] inAFCIEnableData = new byte[10];
                                        byte[] inAfciEnableByte = new byte[10];
                                        for (int i = 0; i < inAFCIEnableData.Length; i++)
                                        {
                                            inAFCIEnableData[i] = cmd[i + index];
                                        }
                                        index += inAFCIEnableData.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = Encoding.ASCII.GetString(inAFCIEnableData);
                                        for (int i = 0; i < inAfciEnableByte.Length; i++)
                                        {
                                            inAfciEnableByte[i] = cmd[i + index];
                                        }
                                        index += inAfciEnableByte.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][1].Value = Encoding.ASCII.GetString(inAfciEnableByte);

                                        break;
                                    case 0x57:
                                        break;


                                }

                                break;
                            case 5://绝缘故障

                                switch (cmd[5])//判断是设置还是读取0x52 0x57
                                {
                                    case 0x52:
                                        //判断界面是否先获取该数据
                                        if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) return;

                                        // Group 5 is five single bytes, cmd[7] to cmd[11], shown
                                        // as decimal numbers in controls 0–4.
                                        int index = 7;

                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = $"{cmd[index]}";
                                        index += 1;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][1].Value = $"{cmd[index]}";
                                        index += 1;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][2].Value = $"{cmd[index]}";
                                        index += 1;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][3].Value = $"{cmd[index]}";
                                        index += 1;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][4].Value = $"{cmd[index]}";
                                        index += 1;
                                        break;
                                    case 0x57:
                                        break;


                                }



                                break;
                            case 6://CAN参数设置

                                switch (cmd[5])//判断是设置还是读取0x52 0x57
                                {
                                    case 0x52:
                                        //判断界面是否先获取该数据
                                        if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) return;

                                        // Group 6 starts with single bytes at cmd[7] and cmd[8],
                                        // followed by 64 entries of three bytes each: a big-endian
                                        // word and one byte.
                                        int index = 7;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = $"{cmd[index]}";
                                        index += 1;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][1].Value = $"{cmd[index]}";
                                        index += 1;
                                        // Entry i starts at cmd[9 + 3i] and goes to controls 2i +
                                        // 2 and 2i + 3. The last entry (i = 63) reads
                                        // cmd[198..200] into controls 128 and 129, so the frame
                                        // must reach at least that far.
                                        for (int i = 0; i < 64; i++)
                                        {
                                            Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][i * 2 + 2].Value = $"{(cmd[index] << 8) | cmd[index + 1]}";

                                            index += 2;
                                            Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][i * 2 + 3].Value = $"{cmd[index]}";
                                            index += 1;
                                        }

                                        break;
                                    case 0x57:
                                        break;


                                }

                                break;
                            case 120: //下位机串口AT指令
                                switch (cmd[5])//判断是设置还是读取0x52 0x57
                                {
                                    case 0x52:
                                        //判断界面是否先获取该数据
                                        if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) return;

                                        // Group 120 is a four-byte ASCII field at cmd[7..10]. Its
                                        // acknowledgement shows a tip when cmd[7] is 1.
                                        int index = 7;
                                        byte[] AT_COM = new byte[4];
                                        for (int i = 0; i < AT_COM.Length; i++)
                                        {
                                            AT_COM[i] = cmd[i + index];
                                        }
                                        index += AT_COM.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = Encoding.ASCII.GetString(AT_COM);
                                        break;
                                    case 0x57:
                                        if (cmd[7] == 1)
                                        {
                                            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("设置成功", 1000, true);
                                        }
                                        break;
                                }
                                break;
                            case 121: //保留指令
                                switch (cmd[5])//判断是设置还是读取0x52 0x57
                                {
                                    case 0x52:
                                        //判断界面是否先获取该数据
                                        if (!Forms.Fourth_Generation.fourth_Generation.IsUpdateValue2Group[cmd[4]]) return;

                                        // Group 121 takes its length from cmd[6] and decodes that
                                        // many bytes from cmd[7] as ASCII into control 0.
                                        int index = 7;
                                        byte[] Reserved = new byte[cmd[6]];
                                        for (int i = 0; i < Reserved.Length; i++)
                                        {
                                            Reserved[i] = cmd[i + index];
                                        }
                                        index += Reserved.Length;
                                        Forms.Fourth_Generation.fourth_Generation.showParValueControls[CodeIndex][0].Value = Encoding.ASCII.GetString(Reserved);
                                        break;
                                    case 0x57:
                                        if (cmd[7] == 1)
                                        {
                                            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("设置成功", 1000, true);
                                        }
                                        break;
                                          
                                }
                                break;
                            case 122:
                            case 123:
                            case 124:
                            case 125:
                            case 126://上下电信息
                                // Groups 122–126 share one layout and are decoded by
                                // UpdateIpPortInfo, using the group number as the control row.
                                UpdateIpPortInfo(CodeIndex, cmd);
                                break;
                            default:
                                break;



                        }





                        break;
                    case 0x06:
                        // Packets 0x06, 0x07 and 0x08 have their own parsers above. Apart from the
                        // factory-mode box set by 0x06, these parsers write only to the shared
                        // record.
                        ParseBatteryStatus(cmd);
                        break;
                    case 0x07:
                        ParseVersionInfo(cmd);
                        break;
                    //公共08 4G信息
                    case 0x08:
                        Parse4GInfo(cmd);
                        break;
                    case 0x09://获取组协议版本
                        // Packet 0x09 reply (cmd[4] = 0x52): an 8-byte name at cmd[6..13], a
                        // 2-digit type at cmd[14..15], a 5-digit version at cmd[16..20], and a
                        // 14-character time at cmd[21..34].
                        switch (cmd[4])//判断是设置还是读取0x52 0x57
                        {
                            case 0x52:
                                byte[] BmsName = new byte[8];
                                for (int i = 0; i < BmsName.Length; i++)
                                {
                                    BmsName[i] = cmd[i + 6];
                                }
                                Program.bms_rev_basic_info.GetParVersion.BmsName = Encoding.ASCII.GetString(BmsName);

                                byte[] TypeOfPar = new byte[2];
                                for (int i = 0; i < TypeOfPar.Length; i++)
                                {
                                    TypeOfPar[i] = cmd[i + 6 + BmsName.Length];
                                }
                                // Type and version are parsed from ASCII digits, so "03" becomes
                                // 3. Non-digit bytes throw a FormatException, which ParseData
                                // catches by clearing its buffer.
                                Program.bms_rev_basic_info.GetParVersion.ParType = byte.Parse(Encoding.ASCII.GetString(TypeOfPar));


                                byte[] ParString = new byte[5];
                                for (int i = 0; i < ParString.Length; i++)
                                {
                                    ParString[i] = cmd[i + 6 + BmsName.Length + TypeOfPar.Length];
                                }

                                Program.bms_rev_basic_info.GetParVersion.Version = int.Parse(Encoding.ASCII.GetString(ParString));

                                byte[] TimeString = new byte[14];
                                for (int i = 0; i < TimeString.Length; i++)
                                {
                                    TimeString[i] = cmd[i + 6 + BmsName.Length + TypeOfPar.Length + ParString.Length];
                                }

                                Program.bms_rev_basic_info.GetParVersion.Time = Encoding.ASCII.GetString(TimeString);
                                // The factory form's boxes are updated through
                                // TaskUpdateControlStatus only when that form is open.
                                if (Forms.Factory_Parameter.factory_Parameter != null)
                                {
                                    Class.TaskUpdateControlStatus.UpdateUITextBox(Forms.Factory_Parameter.factory_Parameter.uiTextBox1, Program.bms_rev_basic_info.GetParVersion.BmsName);
                                    Class.TaskUpdateControlStatus.UpdateUIComboBox(Forms.Factory_Parameter.factory_Parameter.uiComboBox1, Program.bms_rev_basic_info.GetParVersion.ParType);
                                    Class.TaskUpdateControlStatus.UpdateUITextBox(Forms.Factory_Parameter.factory_Parameter.uiTextBox2, $"{Program.bms_rev_basic_info.GetParVersion.Version}");
                                    Class.TaskUpdateControlStatus.UpdateUITextBox(Forms.Factory_Parameter.factory_Parameter.uiTextBox3, Program.bms_rev_basic_info.GetParVersion.Time ?? "");

                                }



                                // The same 29 bytes, cmd[6..34], are also kept as one string: the
                                // 8 + 2 + 5 + 14 characters of the four fields above.
                                byte[] AllBmsVersion = new byte[29];
                                for (int i = 0; i < AllBmsVersion.Length; i++)
                                {
                                    AllBmsVersion[i] = cmd[6 + i];
                                }

                                Program.bms_rev_basic_info.BmsParVersion = Encoding.ASCII.GetString(AllBmsVersion);
                                UpdateTextBoxValue(Forms.ReadAllPar.readAllPar?.TxtParVersion, Program.bms_rev_basic_info.BmsParVersion);
                                // IsAllGetBmsParVersion is set last, after the version string and
                                // the read-all box have been written.
                                Program.bms_rev_basic_info.IsAllGetBmsParVersion = true;

                                break;
                            case 0x57:

                                break;
                        }
                        break;

                    //电芯电压设置
                    case 0x10:
                        // Packet 0x10 clears all 60 cell slots, then fills cmd[4] of them from
                        // cmd[5] onward, two big-endian bytes per cell. It writes into whatever
                        // Cell_Vol array the record currently holds.
                        for (int i = 0; i < 60; i++)
                        {
                            Program.bms_rev_basic_info.Cell_Vol[i] = 0;
                        }
                        Program.bms_rev_basic_info.BatCount = cmd[4];
                        for (int i = 0; i < cmd[4]; i++)
                        {
                            Program.bms_rev_basic_info.Cell_Vol[i] = cmd[i * 2 + 5] * 256 + cmd[i * 2 + 6];
                        }
                        break;
                    //温度设置 关闭
                    case 0x30:

                        // A count byte of 0x0A clears isOldPool; any other count sets it.
                        if (cmd[4] == 0x0A) Program.bms_rev_basic_info.isOldPool = false;
                        else Program.bms_rev_basic_info.isOldPool = true;
                        if (cmd[3] == 0x13) Program.global_data.TempOffset = cmd[15];
                        Program.global_data.Upper_Connect_Rev_Data = 0;
                        // The count in cmd[4] also sets how many temperature bytes are read from
                        // cmd[5]; each is shifted down by TempOffset.
                        Program.bms_rev_basic_info.TempCount = cmd[4];
                        for (int i = 0; i < Program.bms_rev_basic_info.TempCount; i++)
                        {

                            Program.bms_rev_basic_info.Temp_Tot[i] = cmd[5 + i] - Program.global_data.TempOffset;

                        }
                        break;
                    //保护参数
                    case 0x4D:
                        // Packet 0x4D fills four labels with big-endian words from cmd[4..11],
                        // only when the protection form is open.
                        if (Forms.Protection_Parameter.protection_Parameter != null)
                        {
                            Class.TaskUpdateControlStatus.UpdateLab(Forms.Protection_Parameter.protection_Parameter.Lab1, $"{cmd[4] << 8 | cmd[5]}");
                            Class.TaskUpdateControlStatus.UpdateLab(Forms.Protection_Parameter.protection_Parameter.Lab2, $"{cmd[6] << 8 | cmd[7]}");
                            Class.TaskUpdateControlStatus.UpdateLab(Forms.Protection_Parameter.protection_Parameter.Lab3, $"{cmd[8] << 8 | cmd[9]}");
                            Class.TaskUpdateControlStatus.UpdateLab(Forms.Protection_Parameter.protection_Parameter.Lab4, $"{cmd[10] << 8 | cmd[11]}");

                        }
                        break;
                    case 0x4e://BMS硬件型号
                        // Packet 0x4E copies six ASCII bytes from cmd[4] into BMS_Project,
                        // upper-cased.
                        byte[] BMS_ProjectByte = new byte[6];

                        for (int i = 0; i < BMS_ProjectByte.Length; i++)
                        {
                            BMS_ProjectByte[i] = cmd[4 + i];
                        }

                        Program.bms_rev_basic_info.BMS_Project =
          Encoding.ASCII.GetString(BMS_ProjectByte).ToUpper();
                        break;
                    case 0x4f://RTC和功率输出相关数据
                        try
                        {
                            // The text adds 2000 to the year byte and joins the fields without
                            // zero padding, so month 5 appears as 5, not 05.
                            Program.bms_rev_basic_info.RTC_Time = (cmd[4] + 2000) + "-" + cmd[5] + "-" + cmd[6] + " " + cmd[7] + ":" + cmd[8] + ":" + cmd[9];
                            // Constructing the DateTime throws on impossible values such as month
                            // 0. The catch below answers that by setting the clock.
                            DateTime bmsTime = new DateTime(cmd[4] + 2000, cmd[5], cmd[6], cmd[7], cmd[8], cmd[9]);
                            DateTime pcTime = DateTime.Now;
                            TimeSpan timeDifference = pcTime - bmsTime;
                            Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 4, 1, Program.bms_rev_basic_info.RTC_Time ?? "");
                            if (Forms.Factory_Parameter.factory_Parameter != null)
                            {
                                Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = Program.bms_rev_basic_info.RTC_Time ?? "";
                            }
                            // A drift of more than five minutes in either direction triggers
                            // CalRtc, which blocks this thread for about 300 ms while it writes
                            // the new time.
                            if (Math.Abs(timeDifference.TotalMinutes) > 5)
                            {
                                CalRtc();
                            }
                        }
                        catch
                        {
                            //485校准时钟
                            CalRtc();
                        }
                        break;

                    //保护参数
                    case 0x53:
                        if (Forms.Protection_Parameter.protection_Parameter != null)
                        {
                            // Packet 0x53: cmd[4] is the parameter number, and the value is
                            // little-endian with cmd[5] low and cmd[6] high. The protection table
                            // is tried first, then the alarm table.
                            if (Forms.Protection_Parameter.protection_Parameter.保护Controls.ContainsKey(cmd[4]))
                            {
                                switch (cmd[4])
                                {
                                    case 157:
                                    case 158:
                                    case 159:
                                        // Parameters 157–159 are shown signed: cmd[5] = 0xF6 and
                                        // cmd[6] = 0xFF give −10 instead of 65526.
                                        Forms.Protection_Parameter.protection_Parameter.保护Controls[cmd[4]].ValueTextBox = $"{(short)(cmd[6] << 8 | cmd[5])}";
                                        break;
                                    default:
                                        Forms.Protection_Parameter.protection_Parameter.保护Controls[cmd[4]].ValueTextBox = $"{cmd[6] << 8 | cmd[5]}";
                                        break;

                                }


                            }
                            else if (Forms.Protection_Parameter.protection_Parameter.报警Controls.ContainsKey(cmd[4]))
                            {

                                Forms.Protection_Parameter.protection_Parameter.报警Controls[cmd[4]].ValueTextBox = $"{(cmd[6] << 8 | cmd[5])}";


                            }
                        }
                        // Separately from the protection form, the factory form shows the value
                        // according to the parameter's Type. Type 0 shows the single byte cmd[5],
                        // type 1 a combo entry or a signed 16-bit value, and type 2 an unsigned
                        // 16-bit value.
                        if (Forms.Factory_Parameter.factory_Parameter != null && Forms.Factory_Parameter.factory_Parameter.Factory_ParameterControls.ContainsKey(cmd[4]))
                        {
                            switch (Forms.Factory_Parameter.factory_Parameter.Factory_ParameterDic[cmd[4]].Type)
                            {
                                case 0:
                                    Forms.Factory_Parameter.factory_Parameter.Factory_ParameterControls[cmd[4]].ValueTextBox = $"{(short)cmd[5]}";
                                    break;
                                case 1:
                                    if (Forms.Factory_Parameter.factory_Parameter.Factory_ParameterDic[cmd[4]].IsShowCombox)
                                    {
                                        if (cmd[4] == 129)
                                        {
                                            // A zero value for parameter 129 returns from the
                                            // whole handler, which also skips the detail-grid
                                            // update for 129 further down. Otherwise the combo
                                            // index is the value minus 1.
                                            if (cmd[5] == 0) return;
                                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterControls[cmd[4]].ValueCmbIndex = cmd[5] - 1;
                                        }
                                        else if (cmd[4] == 150 || cmd[4] == 183)
                                        {
                                            // For parameters 150 and 183, the byte 0x33 selects
                                            // combo entry 8; any other value is used directly as
                                            // the index.
                                            if (cmd[5] == 0x33)
                                            {
                                                Forms.Factory_Parameter.factory_Parameter.Factory_ParameterControls[cmd[4]].ValueCmbIndex = 8;
                                            }
                                            else
                                            {
                                                Forms.Factory_Parameter.factory_Parameter.Factory_ParameterControls[cmd[4]].ValueCmbIndex = cmd[6] << 8 | cmd[5];
                                            }

                                        }
                                        else
                                        {
                                            // Other combos look up the value as text in
                                            // ComboxItemList; LastIndexOf gives −1 when the value
                                            // is not listed.
                                            int itemIndex = Forms.Factory_Parameter.factory_Parameter.Factory_ParameterDic[cmd[4]].ComboxItemList.LastIndexOf($"{cmd[6] << 8 | cmd[5]}");
                                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterControls[cmd[4]].ValueCmbIndex = itemIndex;
                                        }


                                    }
                                    else
                                    {
                                        Forms.Factory_Parameter.factory_Parameter.Factory_ParameterControls[cmd[4]].ValueTextBox = $"{(short)(cmd[6] << 8 | cmd[5])}";
                                    }
                                    break;
                                case 2:
                                    Forms.Factory_Parameter.factory_Parameter.Factory_ParameterControls[cmd[4]].ValueTextBox = $"{(ushort)(cmd[6] << 8 | cmd[5])}";
                                    break;

                            }

                        }

                        // Some parameter numbers also update the detail grid or other forms, each
                        // with its own fixed row.
                        switch (cmd[4])
                        {
                            case 124:
                                // Parameter 124 is a 32-bit little-endian value over cmd[5..8],
                                // scaled by the current divisor into Design_Capacity and shown in
                                // row 5.
                                Program.bms_rev_basic_info.Design_Capacity = (cmd[8] << 24 | cmd[7] << 16 | cmd[6] << 8 | cmd[5]) / Program.bms_rev_basic_info.precision;
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 5, 1, $"{Program.bms_rev_basic_info.Design_Capacity}");
                                break;
                            case 120://电芯数量
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 7, 1, $"{cmd[5]}");
                                if (Forms.CellOverCellSet.cellOverCellSet != null)
                                {
                                    Class.TaskUpdateControlStatus.UpdateUITextBox(Forms.CellOverCellSet.cellOverCellSet.TxtCellNum, $"{cmd[5]}");
                                    // A non-zero cmd[8] selects the second skip-cells option; zero
                                    // selects the first.
                                    if (cmd[8] != 0)
                                    {
                                        Class.TaskUpdateControlStatus.UpdateUIComboBox(Forms.CellOverCellSet.cellOverCellSet.uiComboBox_SkipCells, 1);
                                    }
                                    else
                                    {
                                        Class.TaskUpdateControlStatus.UpdateUIComboBox(Forms.CellOverCellSet.cellOverCellSet.uiComboBox_SkipCells, 0);
                                    }
                                    if (Forms.CellOverCellSet.cellOverCellSet.SkipCells)
                                    {
                                        // Bits 4 to 23 of the 24-bit big-endian mask from
                                        // cmd[6..8] set CheckBoxs[4] to CheckBoxs[23]; bits 0–3
                                        // are not shown. cmd[6] = cmd[7] = 0 with cmd[8] = 0x30
                                        // ticks only boxes 4 and 5.
                                        int cellMask = cmd[6] << 16 | cmd[7] << 8 | cmd[8];
                                        for (int i = 4; i < 24; i++)
                                        {
                                            if (((cellMask >> i) & 1) == 1)
                                            {
                                                Class.TaskUpdateControlStatus.UpdateCheckBox(Forms.CellOverCellSet.cellOverCellSet.CheckBoxs[i], true);
                                            }
                                            else
                                            {
                                                Class.TaskUpdateControlStatus.UpdateCheckBox(Forms.CellOverCellSet.cellOverCellSet.CheckBoxs[i], false);
                                            }
                                        }
                                    }
                                }
                                break;
                            case 129:
                                // The detail form's dictionaries are read without ?., but the ?.
                                // on the call short-circuits the whole expression, arguments
                                // included, so nothing is evaluated while the form is closed. The
                                // lookup key is the little-endian value cmd[5] + 256·cmd[6].
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 6, 1, ConnectStyle_RS485.Process_RS485_Data.GetValueByKey<int, string>(Forms.Datail_Info.Datail_Info_Obj.dicBatteryModel, cmd[6] * 256 + cmd[5]));
                                break;
                            case 150:
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 8, 1, ConnectStyle_RS485.Process_RS485_Data.GetValueByKey<int, string>(Forms.Datail_Info.Datail_Info_Obj.controllerProtocolType, cmd[6] * 256 + cmd[5]));
                                break;
                            case 151:
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 9, 1, ConnectStyle_RS485.Process_RS485_Data.GetValueByKey<int, string>(Forms.Datail_Info.Datail_Info_Obj.controllerProtocol, cmd[6] * 256 + cmd[5]));
                                break;
                            case 153:
                                // Parameters 153–155 go to rows 13–15 as 32-bit little-endian
                                // numbers from cmd[5..8].
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 13, 1, $"{cmd[8] << 24 | cmd[7] << 16 | cmd[6] << 8 | cmd[5]}");
                                break;
                            case 154:
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 14, 1, $"{cmd[8] << 24 | cmd[7] << 16 | cmd[6] << 8 | cmd[5]}");
                                break;
                            case 155:
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 15, 1, $"{cmd[8] << 24 | cmd[7] << 16 | cmd[6] << 8 | cmd[5]}");
                                break;
                            case 156://交换机型号
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 16, 1, ConnectStyle_RS485.Process_RS485_Data.GetValueByKey<int, string>(Forms.Datail_Info.Datail_Info_Obj.SwitchModelDic, cmd[6] * 256 + cmd[5]));
                                break;
                            default:
                                break;
                        }




                        break;
                    case 0x56://SN
                        // Packet 0x56 reads the serial through BitConverter at cmd[4..7] and adds
                        // the same constant as packet 0x07 before filling row 11.
                        uint snValue = BitConverter.ToUInt32(cmd, 4);
                        Program.bms_rev_basic_info.BMS_SN = snValue + 787986650000ul;
                        Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 11, 1, $"{Program.bms_rev_basic_info.BMS_SN}");
                        if (Forms.Factory_Parameter.factory_Parameter != null)
                        {
                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = $"{Program.bms_rev_basic_info.BMS_SN}";
                        }
                        break;
                    case 0x60://硬件版本
                        // The hardware version byte is stored as a character, so 0x41 is kept as
                        // 'A'.
                        Program.bms_rev_basic_info.Hardware_version = (char)cmd[4];
                        break;
                    case 0x62://PCB批次
                        // Only the first six of the ten bytes are filled. The other four stay zero
                        // and are cut off by Substring(0, 6).
                        byte[] arr_PCB = new byte[10];
                        arr_PCB[0] = cmd[4];
                        arr_PCB[1] = cmd[5];
                        arr_PCB[2] = cmd[6];
                        arr_PCB[3] = cmd[7];
                        arr_PCB[4] = cmd[8];
                        arr_PCB[5] = cmd[9];
                        // A first byte of 0xFF is treated as an empty batch, and the placeholder
                        // text is stored instead of decoding.
                        if (cmd[4] != 0xff)
                        {
                            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                            string PCB_Batch_ = asciiEncoding.GetString(arr_PCB);
                            Program.bms_rev_basic_info.PCB_Batch = PCB_Batch_.Substring(0, 6);
                        }

                        else
                        {
                            Program.bms_rev_basic_info.PCB_Batch = "-- -- -- -- ";
                        }
                        Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 12, 1, Program.bms_rev_basic_info.PCB_Batch ?? "");
                        if (Forms.Factory_Parameter.factory_Parameter != null)
                        {
                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = Program.bms_rev_basic_info.PCB_Batch ?? "";
                        }
                        break;
                    case 0x64://硬件功能版本号
                        Program.bms_rev_basic_info.Hardware_Funcation_versionNum = cmd[4];
                        if (Forms.Factory_Parameter.factory_Parameter != null)
                        {
                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = $"{Program.bms_rev_basic_info.Hardware_Funcation_versionNum}";
                        }
                        break;
                    case 0x65://软件子版本&&Boot版本=0X605版本
                        // Packet 0x65 holds two little-endian words: cmd[4..5] for the software
                        // sub-version and cmd[6..7] for the boot version. Only the boot version
                        // goes to the factory form.
                        Program.bms_rev_basic_info.SwChildVersion = cmd[5] << 8 | cmd[4];
                        Program.bms_rev_basic_info.BootVersion = cmd[7] << 8 | cmd[6];
                        if (Forms.Factory_Parameter.factory_Parameter != null)
                        {
                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = $"{Program.bms_rev_basic_info.BootVersion}";
                        }
                        break;

                    case 0x67://BMS名称
                        // Five bytes are used here, against six in packet 0x07, for the same
                        // BMS_Name field.
                        byte[] Bms_Name = new byte[5];
                        for (int i = 0; i < Bms_Name.Length; i++)
                        {
                            Bms_Name[i] = cmd[4 + i];
                        }
                        Program.bms_rev_basic_info.BMS_Name =
                            Encoding.ASCII.GetString(Bms_Name).ToUpper();
                        break;

                    case 0x69://组所带NTC数量 放电电流校准 充电电流校准 小电流校准
                        // cmd[6] selects which calibration factor the signed 16-bit value at
                        // cmd[4..5] belongs to: 0 discharge, 1 charge, 2 small current.
                        // BitConverter reads the value in the machine's byte order, and each
                        // factor has its own grid row.
                        switch (cmd[6])
                        {
                            case 0x00:
                                Program.bms_rev_basic_info.DischargeK = System.BitConverter.ToInt16(cmd, 4);
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 3, 1, $"{Program.bms_rev_basic_info.DischargeK}");
                                break;
                            case 0x01:
                                Program.bms_rev_basic_info.ChargeK = System.BitConverter.ToInt16(cmd, 4);
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 2, 1, $"{Program.bms_rev_basic_info.ChargeK}");
                                break;
                            case 0x02:
                                Program.bms_rev_basic_info.SmallCurK = System.BitConverter.ToInt16(cmd, 4);
                                Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 19, 1, $"{Program.bms_rev_basic_info.SmallCurK}");
                                break;
                        }


                        break;

                    case 0x6c://蜂鸣器
                        // The ?. call evaluates system_Control.Buzzer only when the form exists;
                        // cmd[4] carries the state.
                        Forms.System_Control.system_Control?.UpdateBuzzerStatus(Forms.System_Control.system_Control.Buzzer, cmd[4]);
                        break;
                    case 0x6e://工厂
                        // Same rule as in packet 0x06: 0x02 is non-factory (combo index 1), and
                        // anything else is factory (index 0).
                        if (cmd[4] == 0x02)
                        {
                            UpdateTextBoxValue(Forms.Datail_Info.Datail_Info_Obj?.txt_FactoryMode, Class.Language.SelectLanguage("D_非工厂模式"));
                            Program.bms_rev_basic_info.Manufacturer_Mode = Class.Language.SelectLanguage("D_非工厂模式");
                            if (Forms.Factory_Parameter.factory_Parameter != null)
                            {
                                Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueCmbIndex = 1;
                            }

                        }
                        else
                        {
                            UpdateTextBoxValue(Forms.Datail_Info.Datail_Info_Obj?.txt_FactoryMode, Class.Language.SelectLanguage("D_工厂模式"));
                            Program.bms_rev_basic_info.Manufacturer_Mode = Class.Language.SelectLanguage("D_工厂模式");
                            if (Forms.Factory_Parameter.factory_Parameter != null)
                            {
                                Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueCmbIndex = 0;
                            }
                        }
                        break;
                    case 0x71://周期次数
                        // Little-endian cycle count from cmd[4..5], unlike the big-endian field in
                        // packet 0x06.
                        Program.bms_rev_basic_info.Cycle_Times = cmd[5] << 8 | cmd[4];
                        Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 1, 1, $"{Program.bms_rev_basic_info.Cycle_Times}");
                        if (Forms.Factory_Parameter.factory_Parameter != null)
                        {
                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = $"{Program.bms_rev_basic_info.Cycle_Times}";
                        }
                        break;




                    case 0x75://公共指令 4G ICCID号
                        // ICCID (20 bytes here) and IMEI (15 bytes in 0x76) both start at cmd[4];
                        // packet 0x08 carries the same fields at other offsets.
                        byte[] ICCIDByte = new byte[20];
                        for (int i = 0; i < ICCIDByte.Length; i++)
                        {
                            ICCIDByte[i] = cmd[i + 4];

                        }
                        Program.bms_rev_basic_info.ICCID = Encoding.ASCII.GetString(ICCIDByte);
                        break;
                    case 0x76://公共指令 4G IMEI号
                        byte[] IMEIByte = new byte[15];
                        for (int i = 0; i < IMEIByte.Length; i++)
                        {
                            IMEIByte[i] = cmd[i + 4];
                        }
                        Program.bms_rev_basic_info.IMEI = Encoding.ASCII.GetString(IMEIByte);
                        break;
                    case 0x77://公共指令 4G MAC地址
                        Program.bms_rev_basic_info.MAC = $"{cmd[4]:X2}:{cmd[5]:X2}:{cmd[6]:X2}:{cmd[7]:X2}:{cmd[8]:X2}:{cmd[9]:X2}";

                        //更新4G根据键盘更新
                        if (Forms.Datail_Info.Datail_Info_Obj != null && Forms.Datail_Info.Datail_Info_Obj.isInputMac == false)
                        {
                            // The MAC box is overwritten only while isInputMac is false, so a
                            // reply does not replace a value being typed.
                            UpdateTextBoxValue(Forms.Datail_Info.Datail_Info_Obj.Txt_MAC, Program.bms_rev_basic_info.MAC);
                        }
                        if (Forms.Factory_Parameter.factory_Parameter != null)
                        {
                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = Program.bms_rev_basic_info.MAC ?? "";
                        }
                        break;
                    case 0x7c:
                        // Packet 0x7C uses a fixed divisor of 100 rather than the stored
                        // precision; raw 10000 over cmd[5..8] shows as "100AH" in row 5.
                        var designCapacity = (cmd[8] << 24 | cmd[7] << 16 | cmd[6] << 8 | cmd[5]) / 100;
                        Forms.Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Forms.Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 5, 1, $"{designCapacity}AH");
                        break;
                    case 0x33://CAN 获取 APN
                        // A 45-byte field from cmd[4] is decoded and cut at the first run of two
                        // NUL bytes, so "ABC" followed by NUL padding keeps "ABC".
                        byte[] CAN_Apn_byte = new byte[45];
                        for (byte i = 0; i < CAN_Apn_byte.Length; i++)
                        {
                            CAN_Apn_byte[i] = cmd[4 + i];
                        }
                        string apnText = Encoding.ASCII.GetString(CAN_Apn_byte);
                        string[] apnParts = apnText.Split(new string[] { "\0\0" }, StringSplitOptions.RemoveEmptyEntries);
                        Program.bms_rev_basic_info.APN = apnParts[0];
                        UpdateTextBoxValue(Forms.Datail_Info.Datail_Info_Obj?.txt_APN, Program.bms_rev_basic_info.APN);
                        break;

                    case 0x7E:
                        // Barcode field with the same 45-byte layout and NUL-run split as packet
                        // 0x33. The box is skipped while isInputBarCode is set.
                        byte[] CAN_BarCode_byte = new byte[45];
                        for (byte i = 0; i < CAN_BarCode_byte.Length; i++)
                        {
                            CAN_BarCode_byte[i] = cmd[4 + i];
                        }
                        string barCodeText = Encoding.ASCII.GetString(CAN_BarCode_byte);
                        string[] barCodeParts = barCodeText.Split(new string[] { "\0\0" }, StringSplitOptions.RemoveEmptyEntries);
                        Program.bms_rev_basic_info.BarCode = barCodeParts[0];
                        //更新4G 条码号根据键盘更新
                        if (Forms.Datail_Info.Datail_Info_Obj != null && Forms.Datail_Info.Datail_Info_Obj.isInputBarCode == false)
                        {
                            UpdateTextBoxValue(Forms.Datail_Info.Datail_Info_Obj?.txt_BarCode, Program.bms_rev_basic_info.BarCode);
                        }



                        break;

                    //一键恢复出厂取显示值
                    case 0x80:

                        // Packet 0x80 appends the 128 bytes cmd[6..133] to GetAllDataList without
                        // clearing it first, so the list grows by 128 per packet. isGetAllData is
                        // set once they are in.
                        for (int i = 0; i < 128; i++)
                        {

                            Program.bms_rev_basic_info.GetAllDataList.Add(cmd[i + 6]);
                        }
                        Program.bms_rev_basic_info.isGetAllData = true;



                        break;



                    case 0x85:
                        //更新均衡信息
                        if (Forms.BalanceInfo.balanceInfo != null)
                        {
                            // Packet 0x85 values are big-endian words from cmd[5] onward, except
                            // the single status byte cmd[4]. The four IC temperatures subtract 55,
                            // so raw 80 shows as 25.
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt均衡状态, $"{cmd[4]}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt设备ID, $"{cmd[5] << 8 | cmd[6]}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt软件版本, $"{cmd[7] << 8 | cmd[8]}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt故障状态, $"{Forms.BalanceInfo.balanceInfo.AlarmStr(cmd[9] << 8 | cmd[10])}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt均衡IC数量, $"{cmd[11] << 8 | cmd[12]}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.TxtIC1温度, $"{(cmd[13] << 8 | cmd[14]) - 55}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.TxtIC2温度, $"{(cmd[15] << 8 | cmd[16]) - 55}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.TxtIC3温度, $"{(cmd[17] << 8 | cmd[18]) - 55}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.TxtIC4温度, $"{(cmd[19] << 8 | cmd[20]) - 55}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt均衡板均衡状态, $"{Forms.BalanceInfo.balanceInfo.BalanceStatusStr(cmd[21] << 8 | cmd[22])}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt组间平衡阈值, $"{cmd[23] << 8 | cmd[24]}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt组内平衡阈值, $"{cmd[25] << 8 | cmd[26]}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt均衡板均衡电流, $"{Forms.BalanceInfo.balanceInfo.BalanceCurStr(cmd[27] << 8 | cmd[28])}");
                            UpdateTextBoxValue(Forms.BalanceInfo.balanceInfo.Txt均衡板看门狗状态, $"{Forms.BalanceInfo.balanceInfo.DogStr(cmd[29] << 8 | cmd[30])}");


                        }
                        break;
                    //设备ID
                    case 0x87:
                        // Pack SN uses the same 45-byte NUL-run layout. The detail box updates
                        // only while isInputPackSN is false, and the factory entry for 0x87 is
                        // always updated when that form is open.
                        byte[] packSnBytes = new byte[45];
                        for (byte i = 0; i < packSnBytes.Length; i++)
                        {
                            packSnBytes[i] = cmd[4 + i];
                        }
                        string packSnText = Encoding.ASCII.GetString(packSnBytes);
                        string[] packSnParts = packSnText.Split(new string[] { "\0\0" }, StringSplitOptions.RemoveEmptyEntries);
                        Program.bms_rev_basic_info.PACK_SN = packSnParts[0];

                        //更新4G根据键盘更新
                        if (Forms.Datail_Info.Datail_Info_Obj != null && Forms.Datail_Info.Datail_Info_Obj.isInputPackSN == false)
                        {
                            UpdateTextBoxValue(Forms.Datail_Info.Datail_Info_Obj?.txt_PackSN, Program.bms_rev_basic_info.PACK_SN);
                        }
                        if (Forms.Factory_Parameter.factory_Parameter != null)
                        {
                            Forms.Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[cmd[3]].ValueTextBox = Program.bms_rev_basic_info.PACK_SN ?? "";
                        }
                        break;
                    case 0xB6:
                        // Packet 0xB6: the big-endian word at cmd[16..19] gives one bit per cell.
                        // Bit i colours BalanceList[i] green when set and white when clear;
                        // cmd[16] = 0x80 lights entry 31.
                        uint balanceBits = ((uint)cmd[16]) << 24 | ((uint)cmd[17] << 16) | ((uint)cmd[18]) << 8 | (uint)cmd[19];
                        if (Forms.System_Control.system_Control != null)
                        {
                            for (int i = 0; i < 32; i++)
                            {
                                if (((balanceBits >> i) & 0x01) == 1)
                                {
                                    Forms.System_Control.system_Control.BalanceList[i].BackColor = Color.Green;

                                }
                                else
                                {
                                    Forms.System_Control.system_Control.BalanceList[i].BackColor = Color.White;
                                }
                            }
                            // When bit 1 of cmd[23] is clear, the label shows the SC_开 text; when
                            // it is set, the label shows SC_关.
                            if ((cmd[23] >> 1 & 1) == 0)
                            {
                                UILabelUpdate(Forms.System_Control.system_Control.TxtBalanceStatus, Class.Language.SelectLanguage("SC_开"));
                            }
                            else
                            {
                                UILabelUpdate(Forms.System_Control.system_Control.TxtBalanceStatus, Class.Language.SelectLanguage("SC_关"));
                            }
                        }
                        break;
                    case 0xB7:
                        // Packet 0xB7 stores cmd[4] in global_data.isCheckCRC.
                        Program.global_data.isCheckCRC = cmd[4];
                        break;

                    case 0xb8:
                        // Packet 0xB8 carries two big-endian voltage words, at cmd[4..5] and
                        // cmd[6..7], each divided by the stored precision.
                        Program.bms_rev_basic_info.TotalVol1 = (float)(((cmd[4] << 8 | cmd[5]) / Program.bms_rev_basic_info.precision));
                        Program.bms_rev_basic_info.TotalVol2 = (float)(((cmd[6] << 8 | cmd[7]) / Program.bms_rev_basic_info.precision));
                        break;

                    case 0x51:
                    case 0x52:
                    case 0x54:
                    case 0x55:
                    case 0x61:
                    case 0x68:
                    case 0x6f:
                    case 0x70:
                    case 0x72:
                    case 0xa1:
                        // These IDs are acknowledgements: cmd[4] is passed to
                        // TaskUpdateControlStatus.ShowIsSuccess, with 1 as the value that counts
                        // as success.
                        Class.TaskUpdateControlStatus.ShowIsSuccess(cmd[4], 1);
                        break;
                    case 0x81:
                        // The tip appears only when both cmd[4] and cmd[5] are 1.
                        if (cmd[3] == 0x81 && cmd[4] == 0x01 && cmd[5] == 0x01)
                        {
                            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("参数设置成功", 2000, true);
                        }                       

                        break;

                    // Unknown IDs are ignored; the shared counters were already reset above.
                    default:
                        break;





                }


            }

        }
    }
}
