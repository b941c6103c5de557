/*
 * Runs a background loop that polls a battery management system over CAN and decodes its replies.
 * Start launches Process_Data on a background thread. That thread sends the request frames
 * AddCanData built once, waits 100 ms, then drains Program.CanRxMsg and decodes each frame by CAN
 * ID into Program.bms_rev_basic_info and whichever forms are open. CanSendData builds an 8-byte
 * frame and transmits it at once through Program.UsbCanDev. Polling pauses while CanIsDownload or
 * GetHistoryFlage is set. Process_Read_History_Run_Data sends history requests and sleeps while
 * this same receive loop fills the shared HistoryNum and HisValue fields, so history only arrives
 * while Process_Data is running.
 */
using BradaVex.Class;
using BradaVex.Forms;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BradaVex
{
    internal class Process_Data_Task
    {

        #region 进度条定义

        /// <summary>
        /// Request frames that AddCanData builds once. SendData resends every entry, in list order,
        /// on each pass of the polling loop.
        /// </summary>
        public static List<CAN_Struct> CAN_StructList = new List<CAN_Struct>();
        public static Action<Bitmap> actionDelegatePictureTest;                 //定义委托
        /// <summary>
        /// Creates a new thread on every call and stores it in t. As a background thread it does
        /// not keep the process alive after the forms close. A second call replaces t, so Stop then
        /// reaches only the most recently started thread.
        /// </summary>
        public static void Start()
        {
            t = new Thread(new ThreadStart(Process_Data));
            t.IsBackground = true;
            t.Start();
        }
        /// <summary>
        /// Aborts the thread held in t and clears the field. When t is already null, as before
        /// Start or after an earlier Stop, the call does nothing.
        /// </summary>
        public static void Stop()
        {
            if (t != null)
            {
                t.Abort();
                t = null;
            }
        }
        private static void UpdateCheckBox(CheckBox cb, bool check) 
        { 
            if (cb == null) return;      
            if (cb.InvokeRequired)
            {
                cb.Invoke(new Action<CheckBox, bool>(UpdateCheckBox), new object[] { cb, check }); 
            } 
            else 
            {  
                cb.Checked = check; 
            } 
        }
        /// <summary>
        /// Builds one frame for ID, transmits it right away, then returns it so callers can keep it
        /// for resending. A 7-byte payload fills data bytes 0–6 and adds each copied byte into byte
        /// 7. An 8-byte payload is copied unchanged with no sum. Any other length copies nothing
        /// and sends CAN_Data as the new CAN_Struct left it.
        /// </summary>
        public static CAN_Struct CanSendData(uint ID, byte[] bytes)
        {
            CAN_Struct CanStruct = new CAN_Struct();
            CanStruct.CAN_Id = ID;

            switch (bytes.Length)
            {
                case 7:
                    for (int i = 0; i < 7; i++)
                    {
                        CanStruct.CAN_Data[i] = bytes[i];
                        // Byte 7 starts from whatever CAN_Struct put there and gains each data
                        // byte; the byte cast wraps. From a start of 0, bytes summing to 300 leave
                        // 44 (300 − 256). The payload 01 00 00 00 00 00 00 raises byte 7 by
                        // exactly 1.
                        CanStruct.CAN_Data[7] = (byte)(CanStruct.CAN_Data[7] + CanStruct.CAN_Data[i]);
                    }

                    break;
                case 8:
                    for (int i = 0; i < 8; i++)
                    {
                        CanStruct.CAN_Data[i] = bytes[i];
                    }
                    break;
            }

            // Sending happens inside the builder, so every frame created here goes out on the bus
            // before the caller gets it back.
            Program.UsbCanDev.Send(CanStruct.CAN_Id, CanStruct.CAN_Data);

            return CanStruct;

        }
        /// <summary>
        /// Private constructor: the type is used only through its static members, and all state
        /// sits in static fields shared by the polling thread and callers on other threads.
        /// </summary>
        private Process_Data_Task()
        { }

        /// <summary>
        /// Clears and rebuilds the poll list. Because CanSendData transmits while building, each of
        /// these twelve frames goes out once here and then again on every SendData pass. All
        /// payloads have 7 bytes, so each gets the byte-7 sum. The leading bytes 78 and 86 equal
        /// 0x4E and 0x56, the pair that several reply handlers below test before decoding.
        /// </summary>
        public static void AddCanData()
        {
            CAN_StructList.Clear();
            // The 0x600 request carries 0x01 as its only nonzero payload byte. Replies on ID 0x600
            // are told apart by their first data byte in Process_Data.
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x600, new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x75D, new byte[] { 78, 86, 00, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x755, new byte[] { 78, 86, 00, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x76A, new byte[] { 78, 86, 00, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x754, new byte[] { 78, 86, 00, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x75C, new byte[] { 78, 86, 00, 0x00, 0x00, 0x00, 0x00 }));
            // These requests differ from the ones above only in a third byte of 0x7C. That is the
            // same number the 0x661 reply handler decodes as design capacity.
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x761, new byte[] { 78, 86, 0x7C, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x766, new byte[] { 78, 86, 0x7C, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x768, new byte[] { 78, 86, 0x7C, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x77A, new byte[] { 78, 86, 0x7C, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x779, new byte[] { 78, 86, 0x7C, 0x00, 0x00, 0x00, 0x00 }));
            CAN_StructList.Add(Process_Data_Task.CanSendData(0x77F, new byte[] { 78, 86, 00, 0x00, 0x00, 0x00, 0x00 }));
        }
        /// <summary>
        /// Sets the text of a Sunny.UI text box from any thread. Off the UI thread it re-enters
        /// itself through Invoke, which blocks the caller until the UI thread has set Text. A null
        /// box is ignored, which is what arrives when Datail_Info_Obj is null and the ?. chain
        /// yields null.
        /// </summary>
        private static void UpdatetTextBoxText(Sunny.UI.UITextBox txt, string str)
        {
            if (txt == null)
                return;
            if (txt.InvokeRequired)
            {
                txt.Invoke(new Action<Sunny.UI.UITextBox, string>(UpdatetTextBoxText), new object[] { txt, str });
            }
            else
            {
                txt.Text = str;
            }
        }

        /// <summary>
        /// Turns collected history bytes into text. A null or empty list gives string.Empty. Bytes
        /// above 0x7F come out as '?' through the ASCII encoding's replacement fallback.
        /// </summary>
        public static string ConvertBytesToAscii(List<byte> byteList)
        {
            if (byteList == null || byteList.Count == 0)
            {
                return string.Empty;
            }

            return System.Text.Encoding.ASCII.GetString(byteList.ToArray());
        }

        public static int Rec_0x600_Count = 0;
        private static byte[] BleNameTemp = new byte[56];
        private static byte[] PackNameTemp = new byte[56];
        private static byte[] IMEITemp = new byte[56];
        private static byte[] ICCIDTemp = new byte[56];
        public static int TotVol_TotCur_Precision = 0;

        /// <summary>
        /// Reads one history log: 0x762 for run data, 0x763 for alarm data. It first asks for the
        /// header and record count, writes the header, then requests each record by index and
        /// appends its text to the same file. It has no await, so it runs to the end on the calling
        /// thread and blocks it for one second plus 300 ms per record. Replies arrive only through
        /// the 0x662/0x663 handler in Process_Data.
        /// </summary>
        public static async void Process_Read_History_Run_Data(uint ID)
        {
            string str = string.Empty;
            // A fresh list before the request means the receive thread appends only this reply's
            // bytes. The handler reads the HisValue field each time it runs, so it picks up the
            // new list.
            HisValue = new List<byte>();
            // Sub-command 0x01 with no index asks for the header. The count reply sets HistoryNum
            // and the text reply fills HisValue.
            CanSendData(ID, new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
            // The one-second sleep is the only wait for the reply. If the count is not decoded
            // within it, HistoryNum keeps its previous value; the initial value is 0, which skips
            // the record loop.
            Thread.Sleep(1000);
            str = ConvertBytesToAscii(HisValue);
            switch (ID)
            {
                case 0x762:
                    // Publishes the record total for other code to read. The header text goes to
                    // the label for this log type.
                    Program.global_data.History_Run_Data_Total_Num = HistoryNum;
                    Class.TaskUpdateControlStatus.UpdateUILab(Forms.Historical_Data.historical_Data.uiLabel9, str);
                    break;
                case 0x763:
                    Program.global_data.History_Alarm_Data_Total_Num = HistoryNum;
                    Class.TaskUpdateControlStatus.UpdateUILab(Forms.Historical_Data.historical_Data.uiLabel10, str);
                    break;
            }
            // Any ID other than 0x763 selects the run-data file, including 0x762 itself.
            string filePath = ID == 0x763 ? Program.global_data.History_Data_Alarm_FilePath : Program.global_data.History_Data_Run_FilePath;
            // The header line is written first. Each record is then appended in index order, so
            // the file follows request order.
            Class.Save.WriteLog(filePath, str);
            for (int i = 0; i < HistoryNum; i++)
            {
                str = string.Empty;
                HisValue = new List<byte>();
                // Sub-command 0x02 with a record index laid out as bits 8–15, 0–7, 24–31, 16–23.
                // For i = 0x00010203 the payload is 0x02, 0x02, 0x03, 0x00, 0x01, 0x00, 0x00.
                CanSendData(ID, new byte[] { 0x02, (byte)(i >> 8), (byte)(i >> 0), (byte) (i >> 24), (byte)(i >> 16), 0x00, 0x00 });
                
                // 300 ms per record for the reply frames to arrive. Bytes that arrive after the
                // next iteration has replaced HisValue are appended to that next record's list
                // instead.
                Thread.Sleep(300);
                switch (ID)
                {
                    case 0x762:
                        Program.global_data.History_Run_Data_Total_Now = i + 1;
                        // The percentage is computed in integer arithmetic before conversion. With
                        // HistoryNum = 3, record 1 gives 100 / 3 = 33, so 33.0; the last record
                        // gives exactly 100.
                        Class.TaskUpdateControlStatus.UIProcessBar(Forms.Historical_Data.historical_Data.uiProcessBar1, Convert.ToDouble((i + 1) * 100 / HistoryNum));
                        break;
                    case 0x763:
                        Program.global_data.History_Alarm_Data_Total_Now = i + 1;
                        Class.TaskUpdateControlStatus.UIProcessBar(Forms.Historical_Data.historical_Data.uiProcessBar2, Convert.ToDouble((i + 1) * 100 / HistoryNum));
                        break;
                }
                // Reads the bytes gathered during the 300 ms wait. An empty list writes an empty
                // string to the log.
                str = ConvertBytesToAscii(HisValue);
                Class.Save.WriteLog(filePath, str);

            }
        }
        /// <summary>
        /// One pass over the poll list with 10 ms between frames. The flags are checked before each
        /// frame, so setting CanIsDownload or GetHistoryFlage mid-pass stops the remaining frames.
        /// Skipped frames are not retried until a later pass.
        /// </summary>
        public static void SendData()
        {
            for (int i = 0; i < CAN_StructList.Count; i++)
            {
                if (false == Program.global_data.CanIsDownload && false == Program.global_data.GetHistoryFlage)//接收电池数据
                {
                    Program.UsbCanDev.Send(CAN_StructList[i].CAN_Id, CAN_StructList[i].CAN_Data);
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Returns the value's text, or null when the key is missing and TValue is a reference
        /// type. For a value type, a missing key gives the default's text, such as "0" for int. A
        /// null dictionary makes the TryGetValue call throw.
        /// </summary>
        public static string GetValueByKey<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key)
        {
            dictionary.TryGetValue(key, out TValue value);
            return value != null ? value.ToString() : null;
        }
        /// <summary>
        /// Sets the value text of base control Id on the factory parameter form, only while that
        /// form's static instance exists. The ids used in this class are 2 (SOC), 86 (BMS serial),
        /// 98 (PCB batch), 0x6E (factory mode), 0x71 (cycle count), 79 (RTC time) and 135 (pack
        /// serial).
        /// </summary>
        public static void UpdateFactoryInfo(Byte Id, string Value)
        {
            if (null != Factory_Parameter.factory_Parameter)
            {
                Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[Id].ValueTextBox = Value;
            }
        }

        /// <summary>
        /// Cell-voltage staging buffer: 16 frames of 7 bytes make 112. The 0x601 frames numbered 1
        /// to 0x10 fill it.
        /// </summary>
        static         byte[] Temp_Cell = new byte[112];
        /// <summary>
        /// Temperature staging buffer. Frames 0x11–0x13 fill only the first 21 bytes, and nothing
        /// in this class writes past index 20. Entries 21–29 therefore stay 0, and the zero rule
        /// turns them into 0 degrees.
        /// </summary>
        static      byte[] Temp_Temperature = new byte[42];
        /// <summary>
        /// Pack serial buffer, filled by 0x66A frames in 5-byte chunks at offset (n − 1) × 5.
        /// </summary>
        public static byte[] Pack_SN = new byte[60];
        /// <summary>
        /// Parameter-version buffer, filled by 0x680 frames. Chunk 1 replaces it with a fresh
        /// 30-byte array.
        /// </summary>
        public static byte[] BmsParVersion = new byte[31];
        /// <summary>
        /// IMEI buffer, 6 bytes per 0x67A frame. ICCID below uses the same layout for 0x679 frames.
        /// </summary>
        static byte[] IMEI = new byte[50];
        static byte[] ICCID = new byte[50];
        /// <summary>
        /// Endless polling and decoding loop run by the thread from Start. Each pass sends the poll
        /// list, sleeps 100 ms so replies can queue, then drains the queue. Within a pass, each
        /// frame's exceptions are caught and discarded so one bad frame does not stop the rest. The
        /// pass-level catch keeps the loop alive, and the outermost handler logs only failures
        /// outside the loop, such as from AddCanData.
        /// </summary>
        private static void Process_Data()
        {//进度条线程5
            try
            {
                AddCanData();
                double cur, vol;
                // One variable is reused; each Dequeue overwrites it with the next received frame.
                CAN_Struct CAN_StructTemp = new CAN_Struct();
                while (true)
                {
                    try
                    {
                        // SendData returns without transmitting while a download or history read
                        // holds its flags, but the receive side below keeps draining regardless.
                        SendData();
                        {
                            Thread.Sleep(100);
                            // Count is read outside the lock, so it is checked again inside;
                            // another consumer may have emptied the queue in between. The break
                            // there leaves this drain loop.
                            while (Program.CanRxMsg.Count > 0)
                            {
                                try
                                {
                                    // The lock covers the whole decode, including the Invoke calls
                                    // into UI controls. Any code that locks Program.CanRxMsg waits
                                    // until the current frame's UI updates finish.
                                    lock (Program.CanRxMsg)
                                    {
                                        if (Program.CanRxMsg.Count == 0) break;

                                        CAN_StructTemp = Program.CanRxMsg.Dequeue();
                                        switch (CAN_StructTemp.CAN_Id)
                                        {
                                            case 0x600:
                                                {
                                                    // Every 0x600 frame resets both counters, whatever
                                                    // its subtype, including subtypes not decoded below.
                                                    Program.global_data.Rev_Basic_Info_Delay_Times = 0;
                                                    Program.global_data.Upper_Connect_Rev_Data = 0;
                                                    // The first data byte picks the subtype. Values
                                                    // outside 0x01–0x0A fall through with only the
                                                    // counter reset above.
                                                    switch (CAN_StructTemp.CAN_Data[0])
                                                    {
                                                        #region 0x600数据解析
                                                        // Subtype 0x01 carries nothing decoded here, but
                                                        // still counts for the counter reset.
                                                        case 0x01:
                                                            {//状态1：状态
                                                            }
                                                            break;
                                                        case 0x02:
                                                            {//状态2：电压、电流、SOC

                                                                int rawCurrent = 0;
                                                                // Current is big-endian in bytes 3–4 and offset by
                                                                // 30000, so a raw value of 30000 means zero current.
                                                                // Bytes 0x75 0xC6 give 30150, which selects the
                                                                // charging branch.
                                                                rawCurrent = CAN_StructTemp.CAN_Data[3] << 8 | CAN_StructTemp.CAN_Data[4];
                                                                // Status comes from the raw value against 30000:
                                                                // above means charging, below means discharging,
                                                                // equal means idle. Each text comes from the
                                                                // Language lookup.
                                                                if (rawCurrent > 30000)
                                                                {
                                                                    Program.bms_rev_basic_info.BatStatus = Language.SelectLanguage("S_充电"); ;
                                                                }
                                                                else if (rawCurrent < 30000)
                                                                {
                                                                    Program.bms_rev_basic_info.BatStatus = Language.SelectLanguage("S_放电");

                                                                }
                                                                else
                                                                {
                                                                    Program.bms_rev_basic_info.BatStatus = Language.SelectLanguage("S_静置");

                                                                }
                                                                try
                                                                {
                                                                    // Removing the offset makes current signed: raw
                                                                    // 30150 gives +150, raw 29800 gives −200.
                                                                    cur = (double)rawCurrent - 30000;  //01 Pack电流；

                                                                    // Pack voltage is big-endian in bytes 1–2: 0x14 0x50
                                                                    // gives 5200.
                                                                    vol = CAN_StructTemp.CAN_Data[1] << 8 | CAN_StructTemp.CAN_Data[2];//00 Pack电压；
                                                                    // Both values are divided by the precision from the
                                                                    // latest 0x09 subtype. With precision 100, current
                                                                    // −200 becomes −2.0 and voltage 5200 becomes 52.0. A
                                                                    // 0x02 frame decoded before any 0x09 uses whatever
                                                                    // precision held before.
                                                                    Program.bms_rev_basic_info.TotalCur = Convert.ToDouble(cur / Program.bms_rev_basic_info.precision);
                                                                    Program.bms_rev_basic_info.TotalVol =
                                                                        Convert.ToDouble(vol / Program.bms_rev_basic_info.precision);
                                                                    Program.bms_rev_basic_info.SOC = CAN_StructTemp.CAN_Data[5];
                                                                    // SOC from byte 5 goes to row 0, column 1 of the
                                                                    // basic data grid when the detail form exists. It
                                                                    // also goes to factory control 2.
                                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0x00, 1,
                                                                        string.Format("{0}", Program.bms_rev_basic_info.SOC));
                                                                    UpdateFactoryInfo(2, string.Format("{0}",Program.bms_rev_basic_info.SOC));
                                                                    // A reported SOH of 0 is shown as 100. Any other
                                                                    // byte is stored as is.
                                                                    if (CAN_StructTemp.CAN_Data[6] == 0)
                                                                    {
                                                                        Program.bms_rev_basic_info.SOH = 100;
                                                                    }
                                                                    else
                                                                    {
                                                                        Program.bms_rev_basic_info.SOH = CAN_StructTemp.CAN_Data[6];

                                                                    }

                                                                }
                                                                catch
                                                                {
                                                                }

                                                            }
                                                            break;
                                                        case 0x03:
                                                            {//状态3：电压最大值、最小值
                                                                // Highest and lowest cell voltages are big-endian in
                                                                // bytes 1–2 and 4–5. The matching cell numbers in
                                                                // bytes 3 and 6 are stored raw.
                                                                Program.bms_rev_basic_info.MaxVol = Convert.ToInt32(CAN_StructTemp.CAN_Data[1] << 8 | CAN_StructTemp.CAN_Data[2]);
                                                                Program.bms_rev_basic_info.MinVol = Convert.ToInt32(CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5]);
                                                                Program.bms_rev_basic_info.MaxVolNum = CAN_StructTemp.CAN_Data[3];
                                                                Program.bms_rev_basic_info.MinVolNum = CAN_StructTemp.CAN_Data[6];
                                                            }
                                                            break;
                                                        case 0x04:
                                                            {//状态4：温度最大值、最小值
                                                                // Temperatures are the raw byte minus TempOffset.
                                                                // With an offset of 40, raw 65 gives 25.
                                                                Program.bms_rev_basic_info.MaxTemp = Convert.ToInt32(CAN_StructTemp.CAN_Data[1] - Program.global_data.TempOffset);
                                                                Program.bms_rev_basic_info.MinTemp = Convert.ToInt32(CAN_StructTemp.CAN_Data[3] - Program.global_data.TempOffset);
                                                                Program.bms_rev_basic_info.MaxTempNum = CAN_StructTemp.CAN_Data[2];
                                                                Program.bms_rev_basic_info.MinTempNum = CAN_StructTemp.CAN_Data[4];
                                                            }
                                                            break;
                                                        case 0x05:
                                                            {//状态5：第1级报警，第2级报警
                                                                // Subtype 0x05 assigns the low 16 bits of each alarm
                                                                // word, replacing any high bits set earlier. A
                                                                // complete word needs this frame followed by subtype
                                                                // 0x06; a 0x06 decoded before it is wiped out.
                                                                Program.bms_rev_basic_info.Alarm_First = Convert.ToInt32(CAN_StructTemp.CAN_Data[1] << 8 | CAN_StructTemp.CAN_Data[2]);
                                                                Program.bms_rev_basic_info.Alarm_Second = Convert.ToInt32(CAN_StructTemp.CAN_Data[3] << 8 | CAN_StructTemp.CAN_Data[4]);
                                                                // Input and output status bytes are stored raw, with
                                                                // no bit decoding here.
                                                                Program.bms_rev_basic_info.InputStatus = CAN_StructTemp.CAN_Data[5];
                                                                Program.bms_rev_basic_info.OutputStatus = CAN_StructTemp.CAN_Data[6];
                                                            }
                                                            break;
                                                        case 0x06:
                                                            {//报警上报完整信息，1，2级报警，报警级别
                                                                // Subtype 0x06 ORs its bytes into bits 16–31. Bytes
                                                                // 0x01 0x02 on a word holding 0x00000005 give
                                                                // 0x01020005. Bits are only added here; the next
                                                                // 0x05 frame clears them.
                                                                Program.bms_rev_basic_info.Alarm_First |= Convert.ToInt32(CAN_StructTemp.CAN_Data[1] << 24 | CAN_StructTemp.CAN_Data[2] << 16);
                                                                Program.bms_rev_basic_info.Alarm_Second |= Convert.ToInt32(CAN_StructTemp.CAN_Data[3] << 24 | CAN_StructTemp.CAN_Data[4] << 16);
                                                                // The alarm level is stored as the raw byte.
                                                                Program.bms_rev_basic_info.AlarmLevel = Convert.ToInt32(CAN_StructTemp.CAN_Data[5]);
                                                            }
                                                            break;
                                                        case 0x07:
                                                            {//状态7：剩余容量 ，累计充电容量
                                                                // Remaining capacity is big-endian in bytes 1–2,
                                                                // scaled by the current precision, like voltage and
                                                                // current.
                                                                Program.bms_rev_basic_info.Surplus_Capacity = (CAN_StructTemp.CAN_Data[1] << 8 | CAN_StructTemp.CAN_Data[2]) / Program.bms_rev_basic_info.precision;
                                                                // Cumulative charge is a 32-bit big-endian value in
                                                                // bytes 3–6. Integer division by 100 drops the
                                                                // remainder: 12345 becomes 123.
                                                                Program.bms_rev_basic_info.CumulativeChargingCapacity = ((CAN_StructTemp.CAN_Data[3] << 24) | (CAN_StructTemp.CAN_Data[4] << 16) | (CAN_StructTemp.CAN_Data[5] << 8) | (CAN_StructTemp.CAN_Data[6])) / 100;
                                                            }
                                                            break;
                                                        case 0x08:
                                                            {//状态8：累计放电容量
                                                                // Cumulative discharge uses the same 32-bit
                                                                // big-endian layout and integer division, but in
                                                                // bytes 1–4.
                                                                Program.bms_rev_basic_info.CumulativeDischargeCapacity = ((CAN_StructTemp.CAN_Data[1] << 24) | (CAN_StructTemp.CAN_Data[2] << 16) | (CAN_StructTemp.CAN_Data[3] << 8) | (CAN_StructTemp.CAN_Data[4])) / 100;
                                                            }
                                                            break;
                                                        case 0x09:
                                                            {//状态9：电压电流精度
                                                                // Byte 1 selects the precision: 0 sets 10 and 1 sets
                                                                // 100. Any other value keeps the previous precision.
                                                                // The new value affects only frames decoded after
                                                                // this one.
                                                                switch (Convert.ToInt32(CAN_StructTemp.CAN_Data[1]))
                                                                {
                                                                    case 0:
                                                                        Program.bms_rev_basic_info.precision = 10;
                                                                        break;
                                                                    case 1:
                                                                        Program.bms_rev_basic_info.precision = 100;
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                        case 0x0a:
                                                            {//状态10：电池节数，温度节数
                                                                // Cell count is in byte 1 and temperature-probe
                                                                // count in byte 2. isOldPool is set true on every
                                                                // such frame and is not cleared anywhere in this
                                                                // class.
                                                                Program.bms_rev_basic_info.BatCount = Convert.ToInt32(CAN_StructTemp.CAN_Data[1]);
                                                                Program.bms_rev_basic_info.isOldPool = true;
                                                                Program.bms_rev_basic_info.TempCount = Convert.ToInt32(CAN_StructTemp.CAN_Data[2]);
                                                            }
                                                            break;
                                                            #endregion
                                                    }
                                                }
                                                break;
                                            case 0x601://单体电压、单体温度data[0]
                                                {
                                                    try
                                                    {
                                                        // Byte 0 is a sequence number; values below 0x11 are
                                                        // cell-voltage frames of 7 bytes each at (n − 1) ×
                                                        // 7. Frame 3 fills bytes 14–20, and frame 0x10 fills
                                                        // 105–111, the end of the 112-byte buffer. The ">=
                                                        // 0" test always holds for a byte.
                                                        if (CAN_StructTemp.CAN_Data[0] < 0x11 && CAN_StructTemp.CAN_Data[0] >= 0)
                                                        {
                                                            for (int i = 0; i < 7; i++)
                                                            {
                                                                Temp_Cell[(CAN_StructTemp.CAN_Data[0] - 1) * 7 + i] = CAN_StructTemp.CAN_Data[i + 1];
                                                            }
                                                            // Cell voltages are rebuilt only when frame 7
                                                            // arrives. The rebuild decodes 50 two-byte values
                                                            // from the first 100 bytes, so values covered by
                                                            // frames 8–15 come from their most recent earlier
                                                            // arrival.
                                                            if (CAN_StructTemp.CAN_Data[0] == 0x07)
                                                            {
                                                                byte[] bytes = new byte[2];
                                                                for (int i = 0; i < 50; i++)
                                                                {
                                                                    bytes[0] = Temp_Cell[i * 2];
                                                                    bytes[1] = Temp_Cell[i * 2 + 1];
                                                                    // Each pair is read in buffer order with
                                                                    // BitConverter's machine byte order, which is
                                                                    // little-endian on x86 and x64. Bytes 0x10 0x0E give
                                                                    // 0x0E10 = 3600.
                                                                    Program.bms_rev_basic_info.Cell_Vol[i] = BitConverter.ToInt16(bytes, 0);
                                                                }

                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Frames 0x11, 0x12 and 0x13 fill temperature bytes
                                                            // 0–6, 7–13 and 14–20. Higher sequence numbers fill
                                                            // nothing but still run the conversion below.
                                                            switch (CAN_StructTemp.CAN_Data[0])
                                                            {
                                                                case 0x11:
                                                                    {
                                                                        for (int i = 0; i < 7; i++)
                                                                        {
                                                                            Temp_Temperature[i] = CAN_StructTemp.CAN_Data[i + 1];
                                                                        }


                                                                    }
                                                                    break;
                                                                case 0x12:
                                                                    {
                                                                        for (int i = 0; i < 7; i++)
                                                                        {
                                                                            Temp_Temperature[i + 7] = CAN_StructTemp.CAN_Data[i + 1];
                                                                        }
                                                                    }
                                                                    break;
                                                                case 0x13:
                                                                    {

                                                                        for (int i = 0; i < 7; i++)
                                                                        {
                                                                            Temp_Temperature[i + 14] = CAN_StructTemp.CAN_Data[i + 1];
                                                                        }

                                                                    }
                                                                    break;

                                                            }

                                                            // All 30 temperatures are recomputed after every
                                                            // frame in this branch. A raw 0 would give
                                                            // −TempOffset and is mapped to 0, so slots that were
                                                            // never filled show 0.
                                                            for (int i = 0; i < 30; i++)
                                                            {
                                                                Program.bms_rev_basic_info.Temp_Tot[i] = Convert.ToInt32(Temp_Temperature[i] - Program.global_data.TempOffset);
                                                                if (Program.bms_rev_basic_info.Temp_Tot[i] == (Convert.ToInt32(-Program.global_data.TempOffset)))
                                                                    Program.bms_rev_basic_info.Temp_Tot[i] = 0;
                                                            }
                                                        }


                                                    }
                                                    catch
                                                    {
                                                    }

                                                }
                                                break;
                                            // Calibration replies for 0x651–0x653 test byte 2: 1
                                            // shows the success tip for 2000 ms, and any other
                                            // value shows the failure tip.
                                            case 0x651:
                                                {
                                                    if (CAN_StructTemp.CAN_Data[2] == 1)
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("恭喜您,SOC校准成功!", 2000, true);
                                                    }
                                                    else
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("很抱歉,SOC校准失败!", 2000, true);

                                                    }
                                                }
                                                break;
                                            case 0x652:
                                                {
                                                    if (CAN_StructTemp.CAN_Data[2] == 1)
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("恭喜您,静态电流校准成功!", 2000, true);
                                                    }
                                                    else
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("很抱歉,静态电流校准失败!", 2000, true);

                                                    }
                                                }
                                                break;
                                            case 0x653:
                                                {
                                                    if (CAN_StructTemp.CAN_Data[2] == 1)
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("恭喜您,RTC时间校准成功!", 2000, true);
                                                    }
                                                    else
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip("很抱歉,RTC时间校准失败!", 2000, true);

                                                    }
                                                }
                                                break;
                                            case 0x654:
                                                {
                                                    try
                                                    {
                                                        byte[] bmsNameBytes = new byte[5];
                                                        // Byte 0 is the main software version and byte 1 the
                                                        // sub-version. Bytes 2–6 are five ASCII name
                                                        // characters, stored in upper case.
                                                        Program.bms_rev_basic_info.Software_version = CAN_StructTemp.CAN_Data[0];

                                                        Program.bms_rev_basic_info.SwChildVersion = CAN_StructTemp.CAN_Data[1];
                                                        bmsNameBytes[0] = CAN_StructTemp.CAN_Data[2];
                                                        bmsNameBytes[1] = CAN_StructTemp.CAN_Data[3];
                                                        bmsNameBytes[2] = CAN_StructTemp.CAN_Data[4];
                                                        bmsNameBytes[3] = CAN_StructTemp.CAN_Data[5];
                                                        bmsNameBytes[4] = CAN_StructTemp.CAN_Data[6];
                                                        Program.bms_rev_basic_info.BMS_Name = System.Text.Encoding.ASCII.GetString(bmsNameBytes);
                                                        Program.bms_rev_basic_info.BMS_Name = Program.bms_rev_basic_info.BMS_Name.ToUpper();
                                                    }
                                                    catch
                                                    {
                                                    }

                                                }
                                                break;
                                            case 0x655:
                                                {
                                                    // The serial number is a fixed base plus the 32-bit
                                                    // big-endian value in bytes 1–4. The uint cast keeps
                                                    // the sum positive even when the top bit is set.
                                                    // Bytes 00 00 00 01 give the base plus 1. The result
                                                    // goes to grid row 0x0B and factory control 86.
                                                    Program.bms_rev_basic_info.BMS_SN = 787986650000ul + (uint)(CAN_StructTemp.CAN_Data[1] << 24 | CAN_StructTemp.CAN_Data[2] << 16 | CAN_StructTemp.CAN_Data[3] << 8 | CAN_StructTemp.CAN_Data[4]);
                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0x0B, 1,
                                                        string.Format("{0}", Program.bms_rev_basic_info.BMS_SN));
                                                    UpdateFactoryInfo(86, string.Format("{0}", Program.bms_rev_basic_info.BMS_SN));
                                                }
                                                break;
                                            case 0x658:
                                                {
                                                    if (CAN_StructTemp.CAN_Data[2] == 1)
                                                    {
                                                        // Byte 3 is a zero-based cell index shown one-based:
                                                        // byte 3 = 4 shows "5" before the localized success
                                                        // or failure text.
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format(" {0}{1}", CAN_StructTemp.CAN_Data[3] + 1, Language.SelectLanguage("CAN_节单体校准成功")), 2000, true);
                                                    }
                                                    else
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}{1}", CAN_StructTemp.CAN_Data[3]  + 1, Language.SelectLanguage("CAN_节单体校准失败")), 2000, true);

                                                    }
                                                }
                                                break;
                                            case 0x65B:
                                                {
                                                    if (CAN_StructTemp.CAN_Data[2] == 1)
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_成功提示")), 2000, true);
                                                    }
                                                    else
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_失败提示")), 2000, true);

                                                    }
                                                }
                                                break;
                                            case 0x65C:
                                                {
                                                    // The 0x65C reply is decoded only when bytes 0–1 are
                                                    // 78 and 86. The single & still evaluates both
                                                    // comparisons, and the result is the same as with
                                                    // &&.
                                                    if (CAN_StructTemp.CAN_Data[0] == 78 & CAN_StructTemp.CAN_Data[1] == 86)
                                                    {
                                                        // Hardware version is little-endian in bytes 2–3,
                                                        // then cast to char for storage. A value of 65
                                                        // becomes 'A'.
                                                        short pcbVersion = (short)(CAN_StructTemp.CAN_Data[2] | CAN_StructTemp.CAN_Data[3] << 8);
                                                        Program.bms_rev_basic_info.Hardware_version = (char)pcbVersion;
                                                        // Boot version is little-endian in bytes 4–5.
                                                        Program.bms_rev_basic_info.BootVersion = (Int16)(CAN_StructTemp.CAN_Data[4] | CAN_StructTemp.CAN_Data[5] << 8);
                                                    }
                                                }
                                                break;
                                            case 0x65D:
                                                {//PCB批次号
                                                    // Six bytes go into a ten-byte buffer. The
                                                    // Substring(0, 6) below keeps just those six
                                                    // characters and drops the four trailing zero
                                                    // characters.
                                                    byte[] pcbBatchBytes = new byte[10];
                                                    pcbBatchBytes[0] = CAN_StructTemp.CAN_Data[0];
                                                    pcbBatchBytes[1] = CAN_StructTemp.CAN_Data[1];
                                                    pcbBatchBytes[2] = CAN_StructTemp.CAN_Data[2];
                                                    pcbBatchBytes[3] = CAN_StructTemp.CAN_Data[3];
                                                    pcbBatchBytes[4] = CAN_StructTemp.CAN_Data[4];
                                                    pcbBatchBytes[5] = CAN_StructTemp.CAN_Data[5];
                                                    System.Text.ASCIIEncoding asc = new System.Text.ASCIIEncoding();//新建ASCIIEncoding 对象 
                                                    string pcbBatch = asc.GetString(pcbBatchBytes);//把字节型数组转换为字符

                                                    Program.bms_rev_basic_info.PCB_Batch = pcbBatch.Substring(0, 6);
                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0x0C, 1,
                                                        string.Format("{0}", Program.bms_rev_basic_info.PCB_Batch));
                                                    // The six-character batch text goes to grid row 0x0C
                                                    // and factory control 98.
                                                    UpdateFactoryInfo(98, Program.bms_rev_basic_info.PCB_Batch);
                                                }
                                                break;
                                            // The 0x65E reply is accepted and ignored.
                                            case 0x65E://设备名”固件编译时间
                                                break;
                                            case 0x660:
                                                {
                                                    // Unlike the neighbouring replies, the 0x660 success
                                                    // flag is in byte 3, not byte 2.
                                                    if (CAN_StructTemp.CAN_Data[3] == 1)
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_成功提示")), 2000, true);
                                                    }
                                                    else
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_失败提示")), 2000, true);

                                                    }
                                                }
                                                break;
                                            case 0x661://参数值
                                                {
                                                    // The 0x661 reply is a parameter value when byte 0
                                                    // is 0x56. Byte 1 is the parameter number, and bytes
                                                    // 3–6 hold a little-endian 32-bit value stored in
                                                    // BMS_Arg_Set_1 at that number. Bytes 0x10 0x27 0x00
                                                    // 0x00 give 10000.
                                                    if (CAN_StructTemp.CAN_Data[0] == 0x56)
                                                    {
                                                        Program.bms_rev_basic_info.BMS_Arg_Set_1[CAN_StructTemp.CAN_Data[1]] = CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24;
                                                        if (Protection_Parameter.protection_Parameter != null)
                                                        {
                                                            // On the protection form, 保护Controls is checked
                                                            // first, then 报警Controls. A number present in both
                                                            // updates only the 保护 entry.
                                                            if (Protection_Parameter.protection_Parameter.保护Controls.ContainsKey(CAN_StructTemp.CAN_Data[1]))
                                                            {
                                                                Protection_Parameter.protection_Parameter.保护Controls[CAN_StructTemp.CAN_Data[1]].ValueTextBox = string.Format("{0}", (CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24));
                                                            }
                                                            else
                                                            if (Protection_Parameter.protection_Parameter.报警Controls.ContainsKey(CAN_StructTemp.CAN_Data[1]))
                                                            {
                                                                Protection_Parameter.protection_Parameter.报警Controls[CAN_StructTemp.CAN_Data[1]].ValueTextBox = string.Format("{0}", (CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24));

                                                            }
                                                        }
                                                        // The factory form is updated only when it exists
                                                        // and has a control for this number. The decoding
                                                        // depends on that parameter's Type in
                                                        // Factory_ParameterDic.
                                                        if (null != Factory_Parameter.factory_Parameter
                                                            && Factory_Parameter.factory_Parameter.Factory_ParameterControls.ContainsKey(CAN_StructTemp.CAN_Data[1]))
                                                        {
                                                            switch (Factory_Parameter.factory_Parameter.Factory_ParameterDic[CAN_StructTemp.CAN_Data[1]].Type)
                                                            {
                                                                case 0:
                                                                    // Type 0 uses byte 3 alone minus the parameter's
                                                                    // Offset. Byte 50 with Offset 40 shows "10".
                                                                    Factory_Parameter.factory_Parameter.Factory_ParameterControls[CAN_StructTemp.CAN_Data[1]].ValueTextBox = string.Format("{0}", (CAN_StructTemp.CAN_Data[3] - Factory_Parameter.factory_Parameter.Factory_ParameterDic[CAN_StructTemp.CAN_Data[1]].Offset));
                                                                            break;
                                                                case 1:
                                                                    {
                                                                        if (Factory_Parameter.factory_Parameter.Factory_ParameterDic[CAN_StructTemp.CAN_Data[1]].IsShowCombox)
                                                                        {
                                                                            // Parameter 0x81 sets the combo index to byte 3
                                                                            // minus 1. A byte 3 of 0 leaves the combo untouched;
                                                                            // the break there leaves the Type switch.
                                                                            if (CAN_StructTemp.CAN_Data[1] == 0x81)
                                                                            {
                                                                                if (0 == CAN_StructTemp.CAN_Data[3])
                                                                                {
                                                                                    break;
                                                                                }
                                                                                else
                                                                                {
                                                                                    Factory_Parameter.factory_Parameter.Factory_ParameterControls[CAN_StructTemp.CAN_Data[1]].ValueCmbIndex = CAN_StructTemp.CAN_Data[3] - 1;
                                                                                }
                                                                            }
                                                                            else if (CAN_StructTemp.CAN_Data[1] == 150 || CAN_StructTemp.CAN_Data[1] == 183)
                                                                            {
                                                                                // Parameters 150 and 183 map a byte 3 of 0x33 to
                                                                                // index 8. Otherwise the little-endian 16-bit value
                                                                                // in bytes 3–4 is used directly as the index.
                                                                                Factory_Parameter.factory_Parameter.Factory_ParameterControls[CAN_StructTemp.CAN_Data[1]].ValueCmbIndex = CAN_StructTemp.CAN_Data[3] == 0x33 ? 8 : CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[3];
                                                                            }
                                                                            else
                                                                            {

                                                                                // Other combo parameters search ComboxItemList for
                                                                                // the decimal text of the little-endian 16-bit value
                                                                                // and take the last match. When the text is absent,
                                                                                // the index is −1.
                                                                                int itemIndex = Factory_Parameter.factory_Parameter.Factory_ParameterDic[CAN_StructTemp.CAN_Data[1]].ComboxItemList
                                                                                    .LastIndexOf(string.Format("{0}", (CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[3])));
                                                                                Factory_Parameter.factory_Parameter.Factory_ParameterControls[CAN_StructTemp.CAN_Data[1]].ValueCmbIndex = itemIndex;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Type 1 without a combo reads bytes 3–4 as signed
                                                                            // 16-bit little-endian, so 0xFF 0xFF is −1 before
                                                                            // the Offset is subtracted.
                                                                            Factory_Parameter.factory_Parameter.Factory_ParameterControls[CAN_StructTemp.CAN_Data[1]].ValueTextBox = string.Format("{0}", (short)(CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[3]) - Factory_Parameter.factory_Parameter.Factory_ParameterDic[CAN_StructTemp.CAN_Data[1]].Offset);

                                                                        }

                                                                    }
                                                                    break;
                                                                case 2:
                                                                        // Type 2 reads the same bytes as unsigned, so 0xFF
                                                                        // 0xFF is 65535 before the Offset.
                                                                        Factory_Parameter.factory_Parameter.Factory_ParameterControls[CAN_StructTemp.CAN_Data[1]].ValueTextBox = string.Format("{0}", (ushort)(CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[3]) - Factory_Parameter.factory_Parameter.Factory_ParameterDic[CAN_StructTemp.CAN_Data[1]].Offset);
                                                                    break;
                                                            }
                                                            

                                                        }


                                                    }

                                                    // A second pass over the same 0x56 reply updates the
                                                    // detail and cell-skip forms for the parameter
                                                    // numbers handled below.
                                                    if (CAN_StructTemp.CAN_Data[0] == 0x56)
                                                    {
                                                        switch (CAN_StructTemp.CAN_Data[1])
                                                        {
                                                            case 0x78:
                                                                // Parameter 0x78: byte 3 is the cell count, shown in
                                                                // grid row 7 and in TxtCellNum when the cell-skip
                                                                // form exists.
                                                                Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0x07, 1,
                                                                string.Format("{0}", CAN_StructTemp.CAN_Data[3]));
                                                                if (CellOverCellSet.cellOverCellSet != null)
                                                                {
                                                                    Class.TaskUpdateControlStatus.UpdateUITextBox(CellOverCellSet.cellOverCellSet.TxtCellNum,
                                                                  string.Format("{0}", CAN_StructTemp.CAN_Data[3]));
                                                                    // The skip combo gets index 1 when byte 6 is nonzero
                                                                    // and 0 otherwise. Bytes 4–5 play no part in this
                                                                    // choice.
                                                                    if (CAN_StructTemp.CAN_Data[6] != 0)
                                                                    {
                                                                        Class.TaskUpdateControlStatus.UpdateUIComboBox(CellOverCellSet.cellOverCellSet.uiComboBox_SkipCells, 1);
                                                                    }
                                                                    else
                                                                    {
                                                                        Class.TaskUpdateControlStatus.UpdateUIComboBox(CellOverCellSet.cellOverCellSet.uiComboBox_SkipCells, 0);

                                                                    }
                                                                    if (CellOverCellSet.cellOverCellSet.SkipCells)
                                                                    {
                                                                        // Bytes 4, 5 and 6 form a 24-bit big-endian mask,
                                                                        // and bit i drives CheckBoxs[i]. Bits 0–3 are
                                                                        // skipped. A byte 6 of 0x30 sets bits 4 and 5, so
                                                                        // boxes 4 and 5 are checked and boxes 6–23 are
                                                                        // cleared.
                                                                        int cellMask = CAN_StructTemp.CAN_Data[4] << 16 | CAN_StructTemp.CAN_Data[5] << 8 | CAN_StructTemp.CAN_Data[6];
                                                                        for (int i = 0; i < 24; i++)
                                                                        {
                                                                            if (i < 4)
                                                                            {
                                                                                continue;
                                                                            }
                                                                            
                                                                            if (((cellMask >> i) & 0x01) == 0x01)
                                                                            {
                                                                                Class.TaskUpdateControlStatus.UpdateCheckBox(CellOverCellSet.cellOverCellSet.CheckBoxs[i],true);
                                                                            }
                                                                            else
                                                                            {
                                                                                Class.TaskUpdateControlStatus.UpdateCheckBox(CellOverCellSet.cellOverCellSet.CheckBoxs[i], false);
                                                                            }
                                                                        }
                                                                    }

                                                                }
                                                                break;
                                                            case 0x7c:
                                                                // Parameter 0x7C: design capacity is little-endian
                                                                // in bytes 3–6, divided by 100 with integer
                                                                // division. 10000 becomes 100 and shows as "100AH"
                                                                // in row 5. Factory control 98 is then refreshed
                                                                // with the PCB batch, or an empty string when none
                                                                // has been received.
                                                                Program.bms_rev_basic_info.Design_Capacity = Convert.ToInt32(CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24) / 100;
                                                                Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 5, 1,
                                                                string.Format("{0}AH", Program.bms_rev_basic_info.Design_Capacity));
                                                                UpdateFactoryInfo(98, Program.bms_rev_basic_info.PCB_Batch ?? "");
                                                                break;
                                                            case 0x81:

                                                                if (Datail_Info.Datail_Info_Obj != null)
                                                                {
                                                                    // Parameters 0x81, 0x96, 0x97 and 0x98 map a
                                                                    // little-endian 32-bit code through a dictionary on
                                                                    // the detail form to text for rows 6, 8, 9 and 10. A
                                                                    // missing key shows an empty string.
                                                                    string tempString = GetValueByKey(Datail_Info.Datail_Info_Obj?.dicBatteryModel,
                                                                    CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24);
                                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent,
                                                                        6, 1, tempString ?? "");

                                                                }
                                                                break;
                                                            case 0x96:

                                                                if (Datail_Info.Datail_Info_Obj != null)
                                                                {
                                                                    string tempString = GetValueByKey(Datail_Info.Datail_Info_Obj?.controllerProtocolType,
                                                                    CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24);
                                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent,
                                                                        8, 1, tempString ?? "");

                                                                }
                                                                break;
                                                            case 0x97:

                                                                if (Datail_Info.Datail_Info_Obj != null)
                                                                {
                                                                    string tempString = GetValueByKey(Datail_Info.Datail_Info_Obj?.controllerProtocol,
                                                                    CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24);
                                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent,
                                                                        9, 1, tempString ?? "");

                                                                }
                                                                break;
                                                            case 0x98:

                                                                if (Datail_Info.Datail_Info_Obj != null)
                                                                {
                                                                    string tempString = GetValueByKey(Datail_Info.Datail_Info_Obj?.controlProtocolType,
                                                                    CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24);
                                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent,
                                                                        10, 1, tempString ?? "");

                                                                }

                                                                break;                                                                
                                                            case 0x9C:
                                                                // Parameter 0x9C uses the RS485 processor's
                                                                // GetValueByKey with SwitchModelDic and writes the
                                                                // result to row 0x10.
                                                                Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent,
                                                                     0x10, 1, ConnectStyle_RS485.Process_RS485_Data.GetValueByKey(Datail_Info.Datail_Info_Obj.SwitchModelDic,
                                                                     CAN_StructTemp.CAN_Data[3] | CAN_StructTemp.CAN_Data[4] << 8 | CAN_StructTemp.CAN_Data[5] << 16 | CAN_StructTemp.CAN_Data[6] << 24));
                                                                break;
                                                        }
                                                    }

                                                }
                                                break;
                                            case 0x664:
                                                {
                                                    // The 0x664 reply tests byte 2 the same way as the
                                                    // calibration replies.
                                                    if (CAN_StructTemp.CAN_Data[2] == 0x01)
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_成功提示")), 2000, true);
                                                    }
                                                    else
                                                    {
                                                        ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_失败提示")), 2000, true);
                                                    }
                                                }
                                                break;
                                            case 0x665://均衡阈值
                                                {
                                                    // The 0x665 reply carries two big-endian 16-bit
                                                    // thresholds: DischargeK in bytes 1–2 and ChargeK in
                                                    // bytes 3–4. ChargeK goes to row 2 and DischargeK to
                                                    // row 3.
                                                    Program.bms_rev_basic_info.DischargeK = CAN_StructTemp.CAN_Data[1] << 8 | CAN_StructTemp.CAN_Data[2];
                                                    Program.bms_rev_basic_info.ChargeK = CAN_StructTemp.CAN_Data[3] << 8 | CAN_StructTemp.CAN_Data[4];
                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0x02, 1,
                                                                    string.Format("{0}", Program.bms_rev_basic_info.ChargeK));
                                                    Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0x03, 1,
                                                        string.Format("{0}", Program.bms_rev_basic_info.DischargeK));
                                                }
                                                break;
                                            case 0x666://工厂模式开关
                                                {
                                                    if (CAN_StructTemp.CAN_Data[0] == 0x4E && CAN_StructTemp.CAN_Data[1] == 0x56)
                                                    {
                                                        // With the 0x4E 0x56 guard met, a byte 2 of 0x89
                                                        // selects factory mode and combo index 0. Any other
                                                        // value selects non-factory mode and index 1. Only
                                                        // the factory-mode branch refreshes factory control
                                                        // 0x6E's text.
                                                        if (CAN_StructTemp.CAN_Data[2] == 0x89)//"打开工厂模式"
                                                        {
                                                            Program.bms_rev_basic_info.Manufacturer_Mode = Language.SelectLanguage("D_工厂模式"); //"工厂模式"
                                                            UpdateFactoryInfo(0x6E, Program.bms_rev_basic_info.Manufacturer_Mode);
                                                            if (Factory_Parameter.factory_Parameter != null)
                                                            {
                                                                Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[0x6E].ValueCmbIndex = 0;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            Program.bms_rev_basic_info.Manufacturer_Mode = Language.SelectLanguage("D_非工厂模式");//非工厂模式
                                                            if (Factory_Parameter.factory_Parameter != null)
                                                            {
                                                                Factory_Parameter.factory_Parameter.Factory_ParameterBaseControls[0x6E].ValueCmbIndex = 1;
                                                            }
                                                        }
                                                    }
                                                    // This runs even when the guard fails, so the text
                                                    // box re-shows the last stored mode text.
                                                    UpdatetTextBoxText(Datail_Info.Datail_Info_Obj?.txt_FactoryMode, Program.bms_rev_basic_info.Manufacturer_Mode);
                                                }
                                                break;
                                            case 0x667://锁定BMS
                                                {
                                                    // The 0x667 and 0x669 replies show a tip only when
                                                    // the guard bytes match. Frames that fail the guard
                                                    // show nothing.
                                                    if (CAN_StructTemp.CAN_Data[0] == 0x4E && CAN_StructTemp.CAN_Data[1] == 0x56)
                                                    {
                                                        if (CAN_StructTemp.CAN_Data[2] == 0x01)
                                                        {
                                                            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_成功提示")), 2000, true);
                                                        }
                                                        else
                                                        {
                                                            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_失败提示")), 2000, true);

                                                        }
                                                    }

                                                }
                                                break;
                                            case 0x668://循环次数
                                                {
                                                    if (CAN_StructTemp.CAN_Data[0] == 0x4E && CAN_StructTemp.CAN_Data[1] == 0x56)
                                                    {
                                                        // Cycle count is little-endian in bytes 2–3: 0x2C
                                                        // 0x01 gives 300.
                                                        Program.bms_rev_basic_info.Cycle_Times = CAN_StructTemp.CAN_Data[3] << 8 | CAN_StructTemp.CAN_Data[2];

                                                        Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0x01, 1,
                                                                            string.Format("{0}", Program.bms_rev_basic_info.Cycle_Times));
                                                    }
                                                    // This is outside the guard, so factory control 0x71
                                                    // is refreshed with the stored count even when this
                                                    // frame failed the check.
                                                    UpdateFactoryInfo(0x71, string.Format("{0}", Program.bms_rev_basic_info.Cycle_Times));
                                                }
                                                break;
                                            case 0x669:
                                                {
                                                    if (CAN_StructTemp.CAN_Data[0] == 0x4E && CAN_StructTemp.CAN_Data[1] == 0x56)
                                                    {
                                                        if (CAN_StructTemp.CAN_Data[2] == 0x01)
                                                        {
                                                            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_成功提示")), 2000, true);
                                                        }
                                                        else
                                                        {
                                                            ConnectStyle_CAN.Process_CAN_Data.uIPage.ShowInfoTip(string.Format("{0}", Language.SelectLanguage("CAN_失败提示")), 2000, true);
                                                        }
                                                    }
                                                }
                                                break;
                                            case 0x66A:
                                                {
                                                    // Byte 0 is a one-based position in Pack_SN that
                                                    // must be nonzero before decoding. Byte 1 is the
                                                    // chunk number, and chunk 0 is ignored.
                                                    byte index = CAN_StructTemp.CAN_Data[0];
                                                    if (0 != CAN_StructTemp.CAN_Data[1])
                                                    {
                                                        for (int i = 0; i < 5; i++)
                                                        {
                                                            // Chunk n writes bytes (n − 1) × 5 through (n − 1) ×
                                                            // 5 + 4. Chunk 3 fills bytes 10–14.
                                                            Pack_SN[(CAN_StructTemp.CAN_Data[1] - 1) * 5 + i] = CAN_StructTemp.CAN_Data[2 + i];
                                                        }
                                                        // Decoding waits until the byte at the position in
                                                        // byte 0 holds a nonzero value. A byte 0 of 20 tests
                                                        // Pack_SN[19].
                                                        if (Pack_SN[index - 1] != 0)
                                                        {
                                                            string str = System.Text.Encoding.ASCII.GetString(Pack_SN);
                                                            // The text is cut at runs of two zero characters,
                                                            // with empty pieces dropped, and the first remaining
                                                            // piece is kept. The nonzero check above guarantees
                                                            // that at least one piece exists.
                                                            string[] packSnParts = str.Split(new string[] { "\0\0" }, StringSplitOptions.RemoveEmptyEntries);
                                                            Program.bms_rev_basic_info.PACK_SN = packSnParts[0];
                                                            // The text box is not overwritten while
                                                            // isInputPackSN is true. The stored PACK_SN and
                                                            // factory control 135 are updated either way.
                                                            if (Datail_Info.Datail_Info_Obj != null && Datail_Info.Datail_Info_Obj.isInputPackSN == false)
                                                            {
                                                                UpdatetTextBoxText(Datail_Info.Datail_Info_Obj?.txt_PackSN, Program.bms_rev_basic_info.PACK_SN);                                                                   
                                                            }
                                                            UpdateFactoryInfo(135, string.Format("{0}", Program.bms_rev_basic_info.PACK_SN));
                                                        }
                                                    }
                                                }
                                                break;
                                            case 0x66C:
                                                // Byte 1 plus 2000 gives the year, and the fields
                                                // are not zero-padded. Bytes 24, 3, 5, 9, 7, 2 give
                                                // "2024-3-5 9:7:2". The text goes to row 4 and
                                                // factory control 79.
                                                Program.bms_rev_basic_info.RTC_Time = (CAN_StructTemp.CAN_Data[1] + 2000).ToString() + "-"
                                                                + CAN_StructTemp.CAN_Data[2].ToString() + "-"
                                                                    + CAN_StructTemp.CAN_Data[3].ToString() + " "
                                                                        + CAN_StructTemp.CAN_Data[4].ToString() + ":"
                                                                            + CAN_StructTemp.CAN_Data[5].ToString() + ":"
                                                                                + CAN_StructTemp.CAN_Data[6].ToString();
                                                Datail_Info.Datail_Info_Obj?.UpdatetDataGridView(Datail_Info.Datail_Info_Obj?.DataGridView_Basic_Data_Corrent, 0x04, 1,
                                                                string.Format("{0}", Program.bms_rev_basic_info.RTC_Time));
                                                UpdateFactoryInfo(79, string.Format("{0}", Program.bms_rev_basic_info.RTC_Time));
                                                break;
                                            case 0x6FF:
                                                // Sets the update status to 1. Nothing in this class
                                                // resets it.
                                                Program.global_data.Upper_Update_Status_CAN = 1;
                                                break;
                                            case 0x67A://7g模组IMEI
                                                // Frame n writes 6 bytes at (n − 1) × 6. The text is
                                                // built when frame 2 arrives, from the whole 50-byte
                                                // buffer with zero characters removed.
                                                for (int i = 0; i < 6; i++)
                                                {
                                                    IMEI[(CAN_StructTemp.CAN_Data[0] - 1) * 6 + i] = CAN_StructTemp.CAN_Data[i + 1];
                                                }
                                                if (CAN_StructTemp.CAN_Data[0] == 0x02)
                                                {
                                                    Program.bms_rev_basic_info.IMEI = System.Text.Encoding.ASCII.GetString(IMEI).Replace("\0", "");
                                                }
                                                break;
                                            case 0x679://7g模组ICCID
                                                for (int i = 0; i < 6; i++)
                                                {
                                                    // Same layout as IMEI, but the text is built when
                                                    // frame 4 arrives, after 24 bytes.
                                                    ICCID[(CAN_StructTemp.CAN_Data[0] - 1) * 6 + i] = CAN_StructTemp.CAN_Data[i + 1];
                                                }
                                                if (CAN_StructTemp.CAN_Data[0] == 0x04)
                                                {
                                                    Program.bms_rev_basic_info.ICCID = System.Text.Encoding.ASCII.GetString(ICCID).Replace("\0", "");
                                                }
                                                break;
                                            case 0x67F:
                                                {
                                                    // The 0x67F reply has the same layout as the 0x654
                                                    // name: bytes 2–6 as ASCII, upper-cased into
                                                    // BMS_Project.
                                                    byte[] projectBytes = new byte[5];
                                                    projectBytes[0] = CAN_StructTemp.CAN_Data[2];
                                                    projectBytes[1] = CAN_StructTemp.CAN_Data[3];
                                                    projectBytes[2] = CAN_StructTemp.CAN_Data[4];
                                                    projectBytes[3] = CAN_StructTemp.CAN_Data[5];
                                                    projectBytes[4] = CAN_StructTemp.CAN_Data[6];
                                                    Program.bms_rev_basic_info.BMS_Project = System.Text.Encoding.ASCII.GetString(projectBytes);
                                                    Program.bms_rev_basic_info.BMS_Project = Program.bms_rev_basic_info.BMS_Project.ToUpper();
                                                }
                                                break;
                                            case 0x662:
                                            case 0x663:
                                                // Both history IDs share HistoryNum and HisValue, so
                                                // only one history read at a time keeps its data
                                                // separate.
                                                Console.WriteLine(CAN_StructTemp.CAN_Id);
                                                switch (CAN_StructTemp.CAN_Data[0])
                                                {
                                                    case 0x01:
                                                        {
                                                            switch (CAN_StructTemp.CAN_Data[1])
                                                            {
                                                                case 0x00:
                                                                    // When byte 0 is 1 and byte 1 is 0, the reply is the
                                                                    // record count, little-endian in bytes 2–5: 0x0A 00
                                                                    // 00 00 gives 10. Other byte-1 values under byte 0 =
                                                                    // 1, and all byte-0 = 2 frames, append their five
                                                                    // data bytes to HisValue.
                                                                    HistoryNum = CAN_StructTemp.CAN_Data[2]
                                                                        | (CAN_StructTemp.CAN_Data[3] << 8)
                                                                        | ( CAN_StructTemp.CAN_Data[4] << 16)
                                                                        |( CAN_StructTemp.CAN_Data[5] << 24);
                                                                    break;
                                                                default:
                                                                    HisValue.Add(CAN_StructTemp.CAN_Data[2]);
                                                                    HisValue.Add(CAN_StructTemp.CAN_Data[3]);
                                                                    HisValue.Add(CAN_StructTemp.CAN_Data[4]);
                                                                    HisValue.Add(CAN_StructTemp.CAN_Data[5]);
                                                                    HisValue.Add(CAN_StructTemp.CAN_Data[6]);
                                                                    break;
                                                            }
                                                            
                                                        }
                                                        break;
                                                    case 0x02:
                                                        HisValue.Add(CAN_StructTemp.CAN_Data[2]);
                                                        HisValue.Add(CAN_StructTemp.CAN_Data[3]);
                                                        HisValue.Add(CAN_StructTemp.CAN_Data[4]);
                                                        HisValue.Add(CAN_StructTemp.CAN_Data[5]);
                                                        HisValue.Add(CAN_StructTemp.CAN_Data[6]);
                                                        break;
                                                }
                                                break;
                                            case 0x680:
                                                {
                                                   // Byte 1 numbers chunks 1–6. Chunk 1 resets the
                                                   // buffer to 30 zero bytes, and chunk 6 sets the
                                                   // completion flag. Every chunk writes 5 bytes at (n
                                                   // − 1) × 5, so chunk 6 fills 25–29.
                                                   switch (CAN_StructTemp.CAN_Data[1])
                                                    {
                                                        case 0x01:
                                                            // 开始读写参数版本，清空之前的数据
                                                            BmsParVersion = new byte[30];
                                                            break;
                                                        case 0x06: //读取完成
                                                            Program.bms_rev_basic_info.IsAllGetBmsParVersion = true;
                                                            break;

                                                    }

                                                    for (int i = 0; i < 5; i++)
                                                    {
                                                        BmsParVersion[(CAN_StructTemp.CAN_Data[1] - 1) * 5 + i] = CAN_StructTemp.CAN_Data[2 + i];
                                                    }
                                                    // The text is refreshed after every chunk and
                                                    // includes zero characters for parts not yet
                                                    // received.
                                                    Program.bms_rev_basic_info.BmsParVersion =
                                                        System.Text.Encoding.ASCII.GetString(BmsParVersion);
                                                    UpdatetTextBoxText(ReadAllPar.readAllPar?.TxtParVersion, Program.bms_rev_basic_info.BmsParVersion);
                                                }
                                                break;
                                            case 0x682:
                                                {
                                                    byte[] NameTemp;
                                                    // Byte 0 is the key. Key 0xAA takes 4 bytes from
                                                    // data bytes 1–4, and every other key takes 6 bytes
                                                    // from 1–6.
                                                    if (CAN_StructTemp.CAN_Data[0] == 0xAA) 
                                                    {
                                                        
                                                         NameTemp = new byte[4] ;
                                                    }
                                                    else
                                                    {
                                                        NameTemp = new byte[6];

                                                    }
                                                    for (int i = 0; i < NameTemp.Length; i++)
                                                    {
                                                        
                                                        NameTemp[i] = CAN_StructTemp.CAN_Data[1 + i];
                                                    }

                                                    // Stored under the key, replacing any earlier entry
                                                    // with the same key.
                                                    Program.bms_rev_basic_info.GetAllDataDic[CAN_StructTemp.CAN_Data[0]] = NameTemp;
                                                    
                                                    Console.WriteLine(CAN_StructTemp.CAN_Data[0]);
                                                }
                                                break;
                                            case 0x683:
                                                    // Stores the index from byte 0 and raises
                                                    // isGetAllData. The flag is not cleared in this
                                                    // class.
                                                    Program.bms_rev_basic_info.GetAllIndex = CAN_StructTemp.CAN_Data[0];
                                                    Program.bms_rev_basic_info.isGetAllData = true;
                                               break;
                                            case 0x684://MAC地址：
                                                // Bytes 1–6 are formatted as upper-case two-digit
                                                // hex separated by colons, so 0x0A shows as "0A".
                                                Program.bms_rev_basic_info.MAC =
                                                    string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                                                    CAN_StructTemp.CAN_Data[1],
                                                    CAN_StructTemp.CAN_Data[2],
                                                    CAN_StructTemp.CAN_Data[3],
                                                    CAN_StructTemp.CAN_Data[4],
                                                    CAN_StructTemp.CAN_Data[5],
                                                    CAN_StructTemp.CAN_Data[6]);
                                                // The MAC text box is not overwritten while
                                                // isInputMac is true.
                                                if (Datail_Info.Datail_Info_Obj != null && Datail_Info.Datail_Info_Obj.isInputMac == false)
                                                {
                                                    UpdateTextBoxValue(Datail_Info.Datail_Info_Obj.Txt_MAC, Program.bms_rev_basic_info.MAC);
                                                }
                                                break;
                                            // Frames with any other ID are dequeued and discarded.
                                            default: break;


                                        }

                                    }
                                }
                                catch
                                { }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

            }
            catch (Exception ex) { LogHelper.Error("Can数据解析", ex); }

        }


        /// <summary>
        /// Same behaviour as UpdatetTextBoxText: a null box is ignored, and off the UI thread the
        /// call re-enters itself through Invoke and blocks until Text is set.
        /// </summary>
        public static void UpdateTextBoxValue(Sunny.UI.UITextBox txt ,string str)
        {
            if (txt != null)
                if (txt.InvokeRequired)
                {
                    txt.Invoke(new Action<Sunny.UI.UITextBox, string>(UpdateTextBoxValue), new object[] { txt,str });
                }
                else
                {
                    txt.Text = str;
                }

        }
        private static void TextBoxUpdateText(TextBox tb, string txt)
        {
            if (tb.InvokeRequired)                   //在拥有控件的基础窗口句柄的线程上执行某一委托(用用户来控制操作)，用于解决控件跨线程访问问题（对象内部有一个线程，外来的txt）
            {
                tb.Invoke(new Action<TextBox, string>(TextBoxUpdateText), new object[] { tb, txt });//Invoke委托到另外一个线程中执行
            }
            else tb.Text = txt;
        }
        /// <summary>
        /// The thread created by Start, or null before Start and after Stop.
        /// </summary>
        static Thread t = null;

        #endregion
        #region 数据定义
        public static Sunny.UI.UIPage uIPage = new Sunny.UI.UIPage();
        #endregion


        
        /// <summary>
        /// Record count set by the receive thread from 0x662/0x663 count replies.
        /// Process_Read_History_Run_Data reads it for its loop bound and progress bar. It keeps its
        /// last value between reads.
        /// </summary>
        public static int HistoryNum = 0;
        /// <summary>
        /// The receive thread appends reply bytes here. The history reader replaces the list before
        /// each request and converts it after its wait; there is no lock between them.
        /// </summary>
        public static List<byte> HisValue = new List<byte>();
    }

}
