using BradaVex.Class;
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_CAN;
using BradaVex.ConnectStyle_RS485;
using BradaVex.Forms;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using static BradaVex.Utils;

namespace BradaVex
{
    /// <summary>
    /// Process-wide shared state: the RS485 port, CAN receive queue and 4G processors are created
    /// once, when this type initialises.
    /// </summary>
    static class Program
    {

        public static bool isMasterMode=false;

        public static Global_Data global_data = new Global_Data();
        public static BMS_Rev_Basic_Info bms_rev_basic_info = new BMS_Rev_Basic_Info();
        public static SerialPort RS485_comm = new SerialPort();
        public static UsbCan UsbCanDev = null;
        public static Queue<CAN_Struct> CanRxMsg = new Queue<CAN_Struct>();

        public static Process_RS485_Data process_rs485_data = new Process_RS485_Data();
        public static RS485_Set_Value rs485_set_value = new RS485_Set_Value();

        public static RealTime_Save realtime_save = new RealTime_Save();
        public static Update_Self update_self = new Update_Self();

        public static Process_4G_Data process_4g_data = new Process_4G_Data();

        public static Process_4G_Data_SN process_4g_data_Sn=new Process_4G_Data_SN();

        public static Process_4G_Data_SN_SeriaNet process_4g_data_SeriaNet = new Process_4G_Data_SN_SeriaNet();

        public static ProcessCAN syncUpdate;

        public static MQTT_TO_485 MQTT_TO_485 = new MQTT_TO_485();

        public static UsbCan usbCan =null;

        /// <summary>
        /// The values of global_data.Language.
        /// </summary>
        public enum languageData
        {
            Chinese = 0,
            English = 1
        }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Language is set before the main window is constructed, so it is already known when
            // that window's constructor runs.
            Language_Check();
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new System.IO.FileInfo("log4net.config"));
            // Both calls must come before any window is created, or
            // SetCompatibleTextRenderingDefault throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Checks the update server in the background once the main window is up (Process_Update
            // ends at once when isShowNova is false). Not earlier: under Mono, forms built on two
            // threads at once can crash libgdiplus, and the check builds some on its thread.
            FCustomMain main = new FCustomMain();
            main.Shown += (s, e) => update_self.Process_Update_Winform_Thread();
            Application.Run(main);
        }

        private static void Language_Check()
        {
            // The path is relative to the working directory. A missing file throws here, and an
            // empty file makes text[0] throw, either way ending startup.
            string[] text=System.IO.File.ReadAllLines("Language.txt");
            // Only the first line counts. Any line containing "English" selects 1, everything else
            // 0.
            if (text[0].Contains("English"))
            {
                global_data.Language = 1;
            }
            else
            {
                global_data.Language = 0;
            }
        }
    }
}
