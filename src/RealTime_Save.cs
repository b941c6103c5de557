/*
 * Logs the BMS state to a CSV file once per second while real-time saving is on. A background
 * thread polls Program.global_data.RealTime_Save_Status. On each enabled tick it writes the header
 * first if the file at Program.realtime_save.localFilePath does not exist yet. It then appends one
 * row built from Program.bms_rev_basic_info. The header and row builders must list the same 93
 * columns in the same order: 29 summary fields, 8 input bits, 4 output bits, 32 cell voltages and
 * 20 temperatures.
 */
using System;
using System.IO;
using System.Threading;

namespace BradaVex
{
    class RealTime_Save
    {
        public static Thread t;
        /// <summary>
        /// The save loop reads only localFilePath, and through the shared Program.realtime_save
        /// instance rather than this object, so that instance's path decides where rows go.
        /// </summary>
        public String localFilePath, fileNameExt, FilePath;
      
       
        /// <summary>
        /// Runs the loop on a background thread so it ends with the process; the thread sits in the
        /// static field t, shared by every instance.
        /// </summary>
        public void Process_RealTime_Save_Thread()
        {
            t = new Thread(Process_RealTime_Save_Data);
            t.IsBackground = true;
            t.Start();
          
        }

        /// <summary>
        /// Abort raises ThreadAbortException inside the loop; the catch filters below let it
        /// through so writing stops, while the finally blocks still close any open file.
        /// </summary>
        public void Process_RealTime_Save_Abort_Thread()
        {
            t.Abort();
            
        }

      

        /// <summary>
        /// Polls every 1000 ms, so rows are about one second apart plus write time; if the file is
        /// deleted while saving is on, the next tick starts a new file with a fresh header.
        /// </summary>
        private static void Process_RealTime_Save_Data()
        {

            while (true)
            {
                Thread.Sleep(1000);
                if (Program.global_data.RealTime_Save_Status == true)
                {
                    if (!File.Exists(Program.realtime_save.localFilePath))
                    {
                        Process_SaveText_Title_Master(Program.realtime_save.localFilePath);
                    }

                    Process_SaveText_Detail_Master(Program.realtime_save.localFilePath);
                   
                    
                    
                }
            }
        }


        private static void Process_SaveText_Detail_Master(String FilePath)
        {
            FileStream FS = null;
            try
            {
                DateTime starttime = new DateTime();
                starttime = DateTime.Now;

                // Append creates a missing file and starts at its end; FileShare.None makes other
                // opens fail until it is closed, and an open failure is logged and that tick's row
                // is lost.
                FS = new FileStream(FilePath, FileMode.Append, FileAccess.Write, FileShare.None);
                // 开始写入
                String Row_Data = DateTime.Now.ToString("yyyy-MM-dd") + ","
                    + DateTime.Now.ToString("HH:mm:ss") + ","
                    + Program.bms_rev_basic_info.BMS_SN.ToString() + ","
                    + Program.bms_rev_basic_info.PACK_SN + "," 
                    + Program.bms_rev_basic_info.TotalVol.ToString() + "," 
                    + Program.bms_rev_basic_info.TotalCur.ToString() + ","                     
                    + Program.bms_rev_basic_info.SOC.ToString() + "," 
                    + Program.bms_rev_basic_info.SOH.ToString() + "," 
                    + Program.bms_rev_basic_info.InsulationResistance.ToString() + "," 
                    + Program.bms_rev_basic_info.BatStatus + ","
                    + Program.bms_rev_basic_info.MaxVol.ToString() + "," 
                    + Program.bms_rev_basic_info.MaxVolNum.ToString() + "," 
                    + Program.bms_rev_basic_info.MinVol.ToString() + "," 
                    + Program.bms_rev_basic_info.MinVolNum.ToString() + "," 
                    + Program.bms_rev_basic_info.MaxTemp.ToString() + "," 
                    + Program.bms_rev_basic_info.MaxTempNum.ToString() + "," 
                    + Program.bms_rev_basic_info.MinTemp.ToString() + "," 
                    + Program.bms_rev_basic_info.MinTempNum.ToString() + "," 
                    + Program.bms_rev_basic_info.SingleVol_Diff.ToString() + "," 
                    + Program.bms_rev_basic_info.Temp_Diff.ToString() + "," 
                    + Program.bms_rev_basic_info.Alarm_Level + ","
                    + Program.bms_rev_basic_info.Alarm_Type + ","
                    + Program.bms_rev_basic_info.CumulativeChargingCapacity.ToString() + "," 
                    + Program.bms_rev_basic_info.CumulativeDischargeCapacity.ToString() + "," 
                    + Program.bms_rev_basic_info.Surplus_Capacity.ToString() + "," 
                    + Program.bms_rev_basic_info.Cycle_Times.ToString() + "," 
                    + Program.bms_rev_basic_info.Hardware_version.ToString() + "," 
                    + Program.bms_rev_basic_info.Software_version.ToString() + "," 
                    + Program.bms_rev_basic_info.PCB_Batch + "," 
                    + (Program.bms_rev_basic_info.InputStatus & 0x01) + ","
                    + ((Program.bms_rev_basic_info.InputStatus >> 1) & 0x01) + ","
                    + ((Program.bms_rev_basic_info.InputStatus >> 2) & 0x01) + ","
                    + ((Program.bms_rev_basic_info.InputStatus >> 3) & 0x01) + ","
                    + ((Program.bms_rev_basic_info.InputStatus >> 4) & 0x01) + ","
                    + ((Program.bms_rev_basic_info.InputStatus >> 5) & 0x01) + ","
                    + ((Program.bms_rev_basic_info.InputStatus >> 6) & 0x01) + ","
                    + ((Program.bms_rev_basic_info.InputStatus >> 7) & 0x01) + ","
                    + (Program.bms_rev_basic_info.OutputStatus & 0x01) + ","
                    + ((Program.bms_rev_basic_info.OutputStatus >> 1) & 0x01) + ","
                    + ((Program.bms_rev_basic_info.OutputStatus >> 2) & 0x01) + ","
                    + ((Program.bms_rev_basic_info.OutputStatus >> 3) & 0x01) + ",";
                // The bit columns above split each status byte lowest bit first, e.g. InputStatus
                // 0x05 gives 1,0,1,0,0,0,0,0. Reading Cell_Vol[0..31] and Temp_Tot[0..19] throws
                // on shorter arrays, and the catch then drops the whole row.
                for (int i = 0; i < 32; i++)
                {
                    Row_Data += Program.bms_rev_basic_info.Cell_Vol[i].ToString() + ",";
                }
                for (int j = 0; j < 20; j++)
                {
                    Row_Data += Program.bms_rev_basic_info.Temp_Tot[j].ToString() + ",";
                }
                Row_Data += "\r\n";

                // Encoding.Default depends on the platform, so non-ASCII values may be written as
                // different bytes on different machines.
                byte[] Buffer = System.Text.Encoding.Default.GetBytes(Row_Data);
                FS.Seek(FS.Length, SeekOrigin.Begin);
                FS.Write(Buffer, 0, Buffer.Length);
                //清空缓冲区、关闭流
                FS.Flush();
                // Close is repeated in finally so the stream is released when an exception skips
                // this line; closing an already closed FileStream does nothing.
                FS.Close();
            }
            catch (Exception e) when (!(e is ThreadAbortException))
            {
                LogHelper.Error("数据存储", e);
                Console.WriteLine(e.Message);
            }
            finally
            {
                FS?.Close();
            }

        }
        /// <summary>
        /// Called only when the file does not exist, so OpenOrCreate creates it and the seek to 0
        /// makes the header its first line.
        /// </summary>
        private static void Process_SaveText_Title_Master(String FilePath)
        {
            FileStream FS = null;
            try
            {
                // 创建或打开文件
                FS = new FileStream(FilePath, FileMode.OpenOrCreate);

                // 开始写入
                String Header_Data = "Date,Time," +
                    "BMS_SN,PACK_SN," +
                    "Total Voltage,Total Current," +
                    "SOC,SOH," +
                    "绝缘,Batt Status," +
                    "Max Voltage,Max Volt Pos,Min Voltage,Min Volt Pos," +
                    "Max Temp,Max Temp Pos,Min Temp,Min Temp Pos," +
                    "Cell Volt Diff,Temp Diff," +
                    "Alarm Level,Alarm Type," +
                    "Cumulative Charge Cap,Cumulative Discharge Cap,Current Remaining Cap," +
                    "Cycle Count,HW Version,SW Version,PCB Batch," +
                    "Charger Detect Status,Load Detect Status,Switch Detect Status,DI Detect Status,InputStatus5,InputStatus6,InputStatus7,InputStatus8," +
                    "Charge MOS Status,Discharge MOS Status,Pre-charge MOS Status,Heating MOS Status,";
                // V1..V32 and T1..T20 label the Cell_Vol and Temp_Tot loops in the row writer and
                // must keep the same counts.
                for (int i = 0; i < 32; i++)
                {
                    Header_Data += "V" + (i + 1).ToString() + ",";
                }
                for (int j = 0; j < 20; j++)
                {
                    Header_Data += "T" + (j + 1).ToString() + ",";
                }
                Header_Data += "\r\n";
                byte[] Buffer = System.Text.Encoding.Default.GetBytes(Header_Data);
                FS.Seek(0, SeekOrigin.Begin);
                FS.Write(Buffer, 0, Buffer.Length);
                //清空缓冲区、关闭流
                FS.Flush();
                FS.Close();
            }
            catch (Exception e) when (!(e is ThreadAbortException))
            {
                // A header failure is logged under its own tag and does not stop the row append
                // that follows in the loop.
                LogHelper.Error("数据存储头部", e);
                Console.WriteLine(e.Message);
            }
            finally
            {
                FS?.Close();
            }
        }
    }

}
