/*
 * Turns two static tables of battery protection and alarm parameters into editable rows and sends
 * their read and write requests over the selected link. The tables are keyed by parameter id and
 * built once per process. initDicControl creates one ShowParValueControl per entry on pool threads
 * and places it on one of two flow panels. Each row gets two delegates through SetPar and GetPar,
 * and these encode one of three frames according to Upper_Connect_Style: a seven-byte CAN payload,
 * a 13-byte checksummed serial frame, or that serial frame as hex text over MQTT. The read-all
 * button sends requests for every id from a background task while a second task polls
 * processNumber to drive the progress bar. Load has to run before the grid click handler, because
 * it fills the static id lists that the handler tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVex.Class;
using System.Reflection;

using static BradaVex.ConnectStyle_CAN.Process_CAN_Data;
using BradaVex.ConnectStyle_RS485;
using BradaVex.ConnectStyle_4G;
using Sunny.UI;

namespace BradaVex.Forms
{
    public partial class Protection_Parameter : UIPage
    {
        /// <summary>
        /// Set to the page instance in Protection_Parameter_Load. It is null until some Load has
        /// run, and with several instances it holds the last one loaded.
        /// </summary>
        public static Protection_Parameter protection_Parameter;

        public static int Timer_1000_EnterTimes = 0;

        /// <summary>
        /// Protection entries keyed by parameter id, ids 1–46 plus 157–159. The static constructor
        /// builds them once and every page instance shares them, so a change to one ParObject is
        /// seen through all pages.
        /// </summary>
        private static Dictionary<byte, ParObject> _保护;
        /// <summary>
        /// Alarm entries keyed by id, ids 60–102 plus 118, built and shared the same way as _保护.
        /// </summary>
        private static Dictionary<byte, ParObject> _报警;

        /// <summary>
        /// Element i-1 holds the same text as the Name of protection id i for ids 1 to 46, in the
        /// same order. The 157–159 entries have no counterpart here.
        /// </summary>
        public static string[] ItemsName_CH = new string[]
        {
            "单体过压保护电压","单体过压保护延时","单体过压保护恢复电压","单体欠压保护电压","单体欠压保护延时","单体欠压保护恢复电压","单体压差保护电压","单体压差保护延时","单体压差恢复电压","总压过压保护电压","总压过压保护延时", "总压过压保护恢复电压","总压过低保护电压","总压过低保护延时","总压过低保护恢复电压","充电过流1保护电流","充电过流1保护延时","充电过流2保护电流","充电过流2保护延时","充电过流保护恢复延时","放电过流1保护电流","放电过流1保护延时","放电过流2保护电流","放电过流2保护延时","放电过流保护恢复延时","充电过温保护温度","充电过温保护延时","充电过温保护恢复温度","充电低温保护阈值温度","充电低温保护保护延时","充电低温保护恢复温度","放电高温保护温度","放电高温保护延时","放电高温保护恢复温度","放电低温保护温度","放电低温保护延时","放电低温保护恢复温度","MOS管保护温度","MOS管保护温度延时","MOS管保护恢复温度","环境高温保护温度","环境高温保护延时","环境高温保护恢复温度","环境低温保护温度","环境低温保护延时","环境低温保护恢复温度"
        };

        /// <summary>
        /// Returns the shared static dictionary itself, not a copy, so edits made through one
        /// page's property change the data seen by every page.
        /// </summary>
        public Dictionary<byte, ParObject> 保护 => _保护;
        public Dictionary<byte, ParObject> 报警 => _报警;
        /// <summary>
        /// Runs once before the type is first used, so both tables exist before any instance
        /// constructor or initDicControl enumerates them.
        /// </summary>
        static Protection_Parameter()
        {
            InitParamDictionaries();
        }

        /// <summary>
        /// In every entry Id equals its key, and rows take their Id from here, so a key and its Id
        /// must stay equal and below 256. Offset is 40 for the ℃ entries and 0 for the rest.
        /// UseUnit is true only for the 0.01V and 0.01A entries, and that is what makes the set
        /// handlers multiply by precision. Only id 1 has a nonzero MaxValue and MinValue, and no
        /// method in this class reads either bound. A repeated key would throw during type
        /// initialization.
        /// </summary>
        private static void InitParamDictionaries()
        {
            // 保护参数数据
            _保护 = new Dictionary<byte, ParObject>
            {
                {1, new ParObject{ Id = 1, MaxValue = 4500, MinValue = 1500, Offset = 0, Name = "单体过压保护电压", EnglishName = "Cell Overvolt Prot Volt", Value=0,Units="(unit：mV)",UseUnit=false} },
                { 2, new ParObject{ Id = 2, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体过压保护延时", EnglishName="Cell Overvolt Prot Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 3, new ParObject{ Id = 3, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体过压保护恢复电压", EnglishName="Cell Overvolt Prot Rec Volt", Value=0, Units="(unit：mV)",UseUnit=false } },
                { 4, new ParObject{ Id = 4, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体欠压保护电压", EnglishName="Cell Undervolt Prot Volt", Value=0 ,Units="(unit：mV)",UseUnit=false} },
                { 157,new ParObject{ Id = 157, MaxValue= 0, MinValue= 0, Offset= 0, Name="低温1(10℃≤T<25℃)单体欠压", EnglishName="Low Temp1 (10℃≤T<25℃) Cell Undervolt", Value=0 ,Units="(unit：mV)",UseUnit=false} },
                { 158,new ParObject{ Id = 158, MaxValue= 0, MinValue= 0, Offset= 0, Name="低温2(0℃≤T<10℃)单体欠压", EnglishName="Low Temp2 (0℃≤T<10℃) Cell Undervolt", Value=0 ,Units="(unit：mV)",UseUnit=false} },
                { 159,new ParObject{ Id = 159, MaxValue= 0, MinValue= 0, Offset= 0, Name="低温3(-30℃≤T<0℃)单体欠压", EnglishName="Low Temp3 (-30℃≤T<0℃) Cell Undervolt", Value=0 ,Units="(unit：mV)",UseUnit=false} },

                { 5, new ParObject{ Id = 5, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体欠压保护延时", EnglishName="Cell Undervolt Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 6, new ParObject{ Id = 6, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体欠压保护恢复电压", EnglishName="Cell Undervolt Prot Rec Volt", Value=0,Units="(unit：mV)",UseUnit=false} },
                { 7, new ParObject{ Id = 7, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体压差保护电压", EnglishName="Cell Volt Diff Prot Volt", Value=0,Units="(unit：mV)",UseUnit=false} },
                { 8, new ParObject{ Id = 8, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体压差保护延时", EnglishName="Cell Volt Diff Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 9, new ParObject{ Id = 9, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体压差恢复电压", EnglishName="Cell Volt Diff Rec Volt", Value=0 ,Units="(unit：mV)",UseUnit=false} },

                { 10, new ParObject{ Id = 10, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过压保护电压", EnglishName="Total Volt Overvolt Prot Volt", Value=0,Units="(unit：0.01V)",UseUnit=true} },
                { 11, new ParObject{ Id = 11, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过压保护延时", EnglishName="Total Volt Overvolt Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 12, new ParObject{ Id = 12,MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过压保护恢复电压", EnglishName="Total Volt Overvolt Prot Rec Volt", Value=0 ,Units="(unit：0.01V)",UseUnit=true} },
                { 13, new ParObject{ Id = 13, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过低保护电压", EnglishName="Total Volt Undervolt Prot Volt", Value=0,Units="(unit：0.01V)",UseUnit=true} },
                { 14, new ParObject{ Id = 14, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过低保护延时", EnglishName="Total Volt Undervolt Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 15, new ParObject{ Id = 15, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过低保护恢复电压", EnglishName="Total Volt Undervolt Prot Rec Volt", Value=0,Units="(unit：0.01V)",UseUnit=true} },

                { 16, new ParObject{ Id = 16, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过流1保护电流", EnglishName="Charge Overcurrent1 Prot Curr", Value=0 ,Units="(unit：0.01A)",UseUnit=true} },
                { 17, new ParObject{ Id = 17, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过流1保护延时", EnglishName="Charge Overcurrent1 Prot Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 18, new ParObject{ Id = 18, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过流2保护电流", EnglishName="Charge Overcurrent2 Prot Curr", Value=0,Units="(unit：0.01A)",UseUnit=true} },
                { 19, new ParObject{ Id = 19, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过流2保护延时", EnglishName="Charge Overcurrent2 Prot Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 20, new ParObject{ Id = 20, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过流保护恢复延时", EnglishName="Charge Overcurrent Prot Rec Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 21, new ParObject{ Id = 21, MaxValue= 0, MinValue= 0, Offset= 0, Name="放电过流1保护电流", EnglishName="Discharge Overcurrent1 Prot Curr", Value=0,Units="(unit：0.01A)",UseUnit=true} },
                { 22, new ParObject{ Id = 22, MaxValue= 0, MinValue= 0, Offset= 0, Name="放电过流1保护延时", EnglishName="Discharge Overcurrent1 Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 23, new ParObject{ Id = 23, MaxValue= 0, MinValue= 0, Offset= 0, Name="放电过流2保护电流", EnglishName="Discharge Overcurrent2 Prot Curr", Value=0,Units="(unit：0.01A)",UseUnit=true} },
                { 24, new ParObject{ Id = 24, MaxValue= 0, MinValue= 0, Offset= 0, Name="放电过流2保护延时", EnglishName="Discharge Overcurrent2 Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 25, new ParObject{ Id = 25, MaxValue= 0, MinValue= 0, Offset= 0, Name="放电过流保护恢复延时", EnglishName="Discharge Overcurrent Prot Rec Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },

                { 26, new ParObject{ Id = 26,MaxValue= 0, MinValue= 0, Offset= 40, Name="充电过温保护温度", EnglishName="Charge OverTemp Prot Temp", Value=0,Units="(unit：℃)",UseUnit=false} },
                { 27, new ParObject{ Id = 27,MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过温保护延时", EnglishName="Charge OverTemp Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 28, new ParObject{ Id = 28,MaxValue= 0, MinValue= 0, Offset= 40, Name="充电过温保护恢复温度", EnglishName="Charge OverTemp Prot Rec Temp", Value=0,Units="(unit：℃)",UseUnit=false} },
                { 29, new ParObject{ Id = 29,MaxValue= 0, MinValue= 0, Offset= 40, Name="充电低温保护阈值温度", EnglishName="Charge LowTemp Prot Thres Temp", Value=0,Units="(unit：℃)",UseUnit=false} },
                { 30, new ParObject{ Id = 30,MaxValue= 0, MinValue= 0, Offset= 0, Name="充电低温保护保护延时", EnglishName="Charge LowTemp Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 31, new ParObject{ Id = 31,MaxValue= 0, MinValue= 0, Offset= 40, Name="充电低温保护恢复温度", EnglishName="Charge LowTemp Prot Rec Temp", Value=0,Units="(unit：℃)",UseUnit=false} },

                { 32, new ParObject{ Id = 32, MaxValue= 0, MinValue= 0, Offset= 40, Name="放电高温保护温度", EnglishName="Discharge HighTemp Prot Temp", Value=0,Units="(unit：℃)",UseUnit=false} },
                { 33, new ParObject{ Id = 33, MaxValue= 0, MinValue= 0, Offset= 0, Name="放电高温保护延时", EnglishName="Discharge HighTemp Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 34, new ParObject{ Id = 34, MaxValue= 0, MinValue= 0, Offset= 40, Name="放电高温保护恢复温度", EnglishName="Discharge HighTemp Prot Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 35, new ParObject{ Id = 35, MaxValue= 0, MinValue= 0, Offset= 40, Name="放电低温保护温度", EnglishName="Discharge LowTemp Prot Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 36, new ParObject{ Id = 36, MaxValue= 0, MinValue= 0, Offset= 0, Name="放电低温保护延时", EnglishName="Discharge LowTemp Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 37, new ParObject{ Id = 37, MaxValue= 0, MinValue= 0, Offset= 40, Name="放电低温保护恢复温度", EnglishName="Discharge LowTemp Prot Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },

                { 38, new ParObject{ Id = 38, MaxValue= 0, MinValue= 0, Offset= 40, Name="MOS管保护温度", EnglishName="MOSFET Prot Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 39, new ParObject{ Id = 39, MaxValue= 0, MinValue= 0, Offset= 0, Name="MOS管保护温度延时", EnglishName="MOSFET Prot Temp Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 40, new ParObject{ Id = 40, MaxValue= 0, MinValue= 0, Offset= 40, Name="MOS管保护恢复温度", EnglishName="MOSFET Prot Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 41, new ParObject{ Id = 41, MaxValue= 0, MinValue= 0, Offset= 40, Name="环境高温保护温度", EnglishName="Ambient HighTemp Prot Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 42, new ParObject{ Id = 42, MaxValue= 0, MinValue= 0, Offset= 0, Name="环境高温保护延时", EnglishName="Ambient HighTemp Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 43, new ParObject{ Id = 43, MaxValue= 0, MinValue= 0, Offset= 40, Name="环境高温保护恢复温度", EnglishName="Ambient HighTemp Prot Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 44, new ParObject{ Id = 44, MaxValue= 0, MinValue= 0, Offset= 40, Name="环境低温保护温度", EnglishName="Ambient LowTemp Prot Temp", Value=0,Units="(unit：℃)",UseUnit=false } },
                { 45, new ParObject{ Id = 45, MaxValue= 0, MinValue= 0, Offset= 0, Name="环境低温保护延时", EnglishName="Ambient LowTemp Prot Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 46, new ParObject{ Id = 46,MaxValue= 0, MinValue= 0, Offset= 40, Name="环境低温保护恢复温度", EnglishName="Ambient LowTemp Prot Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
            };

            // 报警参数数据
            _报警 = new Dictionary<byte, ParObject>
            {
                { 60, new ParObject{ Id = 60,MaxValue= 0, MinValue= 0, Offset= 0, Name="单体过压报警电压", EnglishName="Cell Overvolt Alarm Volt", Value=0 ,Units="(unit：mV)",UseUnit=false} },
                { 61, new ParObject{ Id = 61,MaxValue= 0, MinValue= 0, Offset= 0, Name="单体过压报警延时", EnglishName="Cell Overvolt Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 62, new ParObject{ Id = 62,MaxValue= 0, MinValue= 0, Offset= 0, Name="单体过压报警恢复电压", EnglishName="Cell Overvolt Alarm Rec Volt", Value=0 ,Units="(unit：mV)",UseUnit=false} },
                { 63, new ParObject{ Id = 63,MaxValue= 0, MinValue= 0, Offset= 0, Name="单体欠压报警电压", EnglishName="Cell Undervolt Alarm Volt", Value=0 ,Units="(unit：mV)",UseUnit=false} },
                { 64, new ParObject{ Id = 64,MaxValue= 0, MinValue= 0, Offset= 0, Name="单体欠压报警延时", EnglishName="Cell Undervolt Alarm Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 65, new ParObject{ Id = 65, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体欠压报警恢复电压", EnglishName="Cell Undervolt Alarm Rec Volt", Value=0,Units="(unit：mV)",UseUnit=false} },
                { 66, new ParObject{ Id = 66, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体压差报警电压", EnglishName="Cell Volt Diff Alarm Volt", Value=0,Units="(unit：mV)",UseUnit=false} },
                { 67, new ParObject{ Id = 67, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体压差报警延时", EnglishName="Cell Volt Diff Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 68, new ParObject{ Id = 68, MaxValue= 0, MinValue= 0, Offset= 0, Name="单体压差恢复电压", EnglishName="Cell Volt Diff Alarm Rec Volt", Value=0,Units="(unit：mV)",UseUnit=false } },
                { 69, new ParObject{ Id = 69, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过压报警电压", EnglishName="Total Volt Overvolt Alarm Volt", Value=0,Units="(unit：0.01V)",UseUnit=true } },
                { 70, new ParObject{ Id = 70, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过压报警延时", EnglishName="Total Volt Overvolt Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 71, new ParObject{ Id = 71, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过压报警恢复电压", EnglishName="Total Volt Overvolt Alarm Rec Volt", Value=0,Units="(unit：0.01V)",UseUnit=true } },
                { 72, new ParObject{ Id = 72, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过低报警电压", EnglishName="Total Volt Undervolt Alarm Volt", Value=0,Units="(unit：0.01V)",UseUnit=true } },
                { 73, new ParObject{ Id = 73, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过低报警延时", EnglishName="Total Volt Undervolt Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 74, new ParObject{ Id = 74, MaxValue= 0, MinValue= 0, Offset= 0, Name="总压过低报警恢复电压", EnglishName="Total Volt Undervolt Alarm Rec Volt", Value=0,Units="(unit：0.01V)",UseUnit=true } },
                { 75, new ParObject{ Id = 75, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过流报警电流", EnglishName="Charge Overcurrent Alarm Curr", Value=0,Units="(unit：0.01A)",UseUnit=true } },
                { 76, new ParObject{ Id = 76, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过流报警延时", EnglishName="Charge Overcurrent Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 77, new ParObject{ Id = 77, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过流报警恢复电流", EnglishName="Charge Overcurrent Alarm Rec Curr", Value=0,Units="(unit：0.01A)",UseUnit=true } },
                { 78, new ParObject{ Id = 78,MaxValue= 0, MinValue= 0, Offset= 0, Name="放电过流报警电流", EnglishName="Discharge Overcurrent Alarm Curr", Value=0 ,Units="(unit：0.01A)",UseUnit=true} },
                { 79, new ParObject{ Id = 79,MaxValue= 0, MinValue= 0, Offset= 0, Name="放电过流报警延时", EnglishName="Discharge Overcurrent Alarm Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 80, new ParObject{ Id = 80,MaxValue= 0, MinValue= 0, Offset= 0, Name="放电过流报警恢复电流", EnglishName="Discharge Overcurrent Alarm Rec Curr", Value=0,Units="(unit：0.01A)",UseUnit=true } },
                { 81, new ParObject{ Id = 81, MaxValue= 0, MinValue= 0, Offset= 40, Name="充电过温报警温度", EnglishName="Charge OverTemp Alarm Temp", Value=0,Units="(unit：℃)",UseUnit=false } },
                { 82, new ParObject{ Id = 82, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电过温报警延时", EnglishName="Charge OverTemp Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 83, new ParObject{ Id = 83, MaxValue= 0, MinValue= 0, Offset= 40, Name="充电过温报警恢复温度", EnglishName="Charge OverTemp Alarm Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 84, new ParObject{ Id = 84, MaxValue= 0, MinValue= 0, Offset= 40, Name="充电低温报警阈值温度", EnglishName="Charge LowTemp Alarm Thres Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 85, new ParObject{ Id = 85, MaxValue= 0, MinValue= 0, Offset= 0, Name="充电低温报警保护延时", EnglishName="Charge LowTemp Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 86, new ParObject{ Id = 86,MaxValue= 0, MinValue= 0, Offset= 40, Name="充电低温报警恢复温度", EnglishName="Charge LowTemp Alarm Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 87, new ParObject{ Id = 87, MaxValue= 0, MinValue= 0, Offset= 40, Name="放电高温报警温度", EnglishName="Discharge HighTemp Alarm Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 88, new ParObject{ Id = 88, MaxValue= 0, MinValue= 0, Offset= 0, Name="放电高温报警延时", EnglishName="Discharge HighTemp Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false } },
                { 89, new ParObject{ Id = 89, MaxValue= 0, MinValue= 0, Offset= 40, Name="放电高温报警恢复温度", EnglishName="Discharge HighTemp Alarm Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 90, new ParObject{ Id = 90,MaxValue= 0, MinValue= 0, Offset= 40, Name="放电低温报警温度", EnglishName="Discharge LowTemp Alarm Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 91, new ParObject{ Id = 91,MaxValue= 0, MinValue= 0, Offset= 0, Name="放电低温报警延时", EnglishName="Discharge LowTemp Alarm Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 92, new ParObject{ Id = 92,MaxValue= 0, MinValue= 0, Offset= 40, Name="放电低温报警恢复温度", EnglishName="Discharge LowTemp Alarm Rec Temp", Value=0,Units="(unit：℃)",UseUnit=false } },
                { 93, new ParObject{ Id = 93, MaxValue= 0, MinValue= 0, Offset= 40, Name="MOS管报警温度", EnglishName="MOSFET Alarm Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 94, new ParObject{ Id = 94, MaxValue= 0, MinValue= 0, Offset= 0, Name="MOS管报警温度延时", EnglishName="MOSFET Alarm Temp Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 95, new ParObject{ Id = 95, MaxValue= 0, MinValue= 0, Offset= 40, Name="MOS管报警恢复温度", EnglishName="MOSFET Alarm Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 96, new ParObject{ Id = 96, MaxValue= 0, MinValue= 0, Offset= 40, Name="环境高温报警温度", EnglishName="Ambient HighTemp Alarm Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 97, new ParObject{ Id = 97,MaxValue= 0, MinValue= 0, Offset= 0, Name="环境高温报警延时", EnglishName="Ambient HighTemp Alarm Delay", Value=0 ,Units="(unit：mS)",UseUnit=false} },
                { 98, new ParObject{ Id = 98,MaxValue= 0, MinValue= 0, Offset= 40, Name="环境高温报警恢复温度", EnglishName="Ambient HighTemp Alarm Rec Temp", Value=0,Units="(unit：℃)",UseUnit=false } },
                { 99, new ParObject{ Id = 99,MaxValue= 0, MinValue= 0, Offset= 40, Name="环境低温报警温度", EnglishName="Ambient LowTemp Alarm Temp", Value=0,Units="(unit：℃)",UseUnit=false} },
                { 100,new ParObject{ Id = 100, MaxValue= 0, MinValue= 0, Offset= 0, Name="环境低温报警延时", EnglishName="Ambient LowTemp Alarm Delay", Value=0,Units="(unit：mS)",UseUnit=false} },
                { 101, new ParObject{ Id = 101, MaxValue= 0, MinValue= 0, Offset= 40, Name="环境低温报警恢复温度", EnglishName="Ambient LowTemp Alarm Rec Temp", Value=0 ,Units="(unit：℃)",UseUnit=false} },
                { 102, new ParObject{ Id = 102, MaxValue= 0, MinValue= 0, Offset= 0, Name="SOC低告警", EnglishName="Low SOC Alarm", Value=0,Units="(unit：%)" ,UseUnit=false} },
                { 118, new ParObject{ Id = 118, MaxValue= 0, MinValue= 0, Offset= 0, Name="预留", EnglishName="预留", Value=0,Units="",UseUnit=false } }
            };
        }
        /// <summary>
        /// Adds rows to a panel ten at a time on the panel's UI thread. Called from another thread,
        /// it re-enters itself through Invoke, which blocks the caller until every row is added.
        /// Layout is suspended and AutoScroll switched off meanwhile. The finally block restores
        /// both even when an Add throws.
        /// </summary>
        public void BatchAddControls(UIFlowLayoutPanel Fp, IEnumerable<ShowParValueControl> controls)
        {
            if (Fp.InvokeRequired)
            {
                Fp.Invoke(new Action<UIFlowLayoutPanel, IEnumerable<ShowParValueControl>>(BatchAddControls), Fp, controls);
            }
            else
            {
                SetDoubleBuffered(Fp);
                Fp.SuspendLayout();
                var originalAutoScroll = Fp.AutoScroll;
                Fp.AutoScroll = false;
                try
                {
                    // The source is materialised once so that each batch slices a list rather than
                    // re-enumerating it. With 49 rows the loop runs at i = 0, 10, 20, 30 and 40:
                    // five batches, the last holding nine rows, with 50 ms of sleep in total.
                    var controlList = controls.ToList();
                    int batchSize = 10;
                    for (int i = 0; i < controlList.Count; i += batchSize)
                    {
                        var batch = controlList.Skip(i).Take(batchSize);
                        foreach (var c in batch)
                        {
                            Fp.Controls.Add(c);
                        }
                        // Update paints the rows added so far, and the 10 ms Sleep runs on the UI
                        // thread itself, so the window takes no input until the last batch is in.
                        Fp.Update();
                        System.Threading.Thread.Sleep(10);
                    }
                }
                finally
                {
                    // AutoScroll is put back before ResumeLayout(true), so the final layout pass
                    // works out scrolling with the caller's setting.
                    Fp.AutoScroll = originalAutoScroll;
                    Fp.ResumeLayout(true);
                    Fp.Refresh();
                }
            }
        }
        /// <summary>
        /// Adds the same way as BatchAddControls, but in a single pass. From another thread it
        /// queues itself with BeginInvoke and returns at once, so controls is enumerated later on
        /// the UI thread and must still be valid then.
        /// </summary>
        public void BatchAddControlsex(UIFlowLayoutPanel Fp, IEnumerable<ShowParValueControl> controls)
        {
            if (Fp.InvokeRequired)
            {
                Fp.BeginInvoke(new Action<UIFlowLayoutPanel, IEnumerable<ShowParValueControl>>(BatchAddControlsex), Fp, controls);
            }
            else
            {
                SetDoubleBuffered(Fp);
                Fp.SuspendLayout();
                var originalAutoScroll = Fp.AutoScroll;
                Fp.AutoScroll = false;
                try
                {
                    // 一次性添加所有控件（实际是一批处理所有）
                    foreach (var c in controls)
                    {
                        Fp.Controls.Add(c);
                    }
                }
                finally
                {
                    Fp.AutoScroll = originalAutoScroll;
                    Fp.ResumeLayout(true);

                    // 刷新布局，保证里面所有控件正确显示
                    Fp.Refresh();
                }
            }
        }
        /// <summary>
        /// Sets the protected DoubleBuffered property through reflection, because it cannot be set
        /// from outside the control class. A null panel, or a lookup that finds no such property,
        /// leaves the panel as it was.
        /// </summary>
        private void SetDoubleBuffered(UIFlowLayoutPanel control)
        {
            if (control == null) return;
            // NonPublic together with Instance also matches the protected property that
            // UIFlowLayoutPanel inherits from Control.
            var prop = typeof(UIFlowLayoutPanel).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            if (prop != null)
            {
                prop.SetValue(control, true, null);
            }
        }
        /// <summary>
        /// 正常执行，卡顿
        /// </summary>
        /// <param name="Fp"></param>
        /// <param name="control"></param>
        public void uiFlowLayoutPanel1Add(UIFlowLayoutPanel Fp, ShowParValueControl control)
        {
            // The call is queued with BeginInvoke, so a pool-thread caller goes on to build the
            // next row without waiting. The panel receives rows in the order they were queued.
            if (Fp.InvokeRequired)
            {
                Fp.BeginInvoke(new Action<UIFlowLayoutPanel, ShowParValueControl>(uiFlowLayoutPanel1Add), Fp, control);
            }
            else
            {
                // Sized here on the UI thread as the SizeChanged handlers size the rows already
                // placed, so a row placed after a resize gets the panel's width too.
                control.Width = Fp.ClientSize.Width - 40;
                Fp.Controls.Add(control);
            }
        }

        /// <summary>
        /// 已经实现语言切换
        /// </summary>
        /// <param name="parObject"></param>
        /// <returns></returns>
        public ShowParValueControl InitPar(ParObject parObject)
        {
            // Language 1 selects EnglishName. Any other value falls back to the Chinese Name.
            string parName = Program.global_data.Language == 1 ? parObject.EnglishName : parObject.Name;
            // The row keeps Id, Offset and UseUnit, and its set handler reads them back to scale
            // the value and tag the frame. Both button captions come from the language table.
            return new ShowParValueControl(parObject.Id, parObject.Offset, parName, parObject.Units, Language.SelectLanguage("D_读取"), Language.SelectLanguage("D_设置"), parObject.UseUnit);
        }
        /// <summary>
        /// Keyed by parameter Id. Filled from worker threads in initDicControl, so it can be partly
        /// filled while the page starts.
        /// </summary>
        public Dictionary<byte, ShowParValueControl> 保护Controls = new Dictionary<byte, ShowParValueControl>();
        /// <summary>
        /// Alarm rows keyed by Id, like 保护Controls. Each Add runs on the pool thread just after the
        /// row is queued for its panel, so a row can be in the dictionary a moment before it
        /// appears on screen. A repeated Id would throw and end that task's loop.
        /// </summary>
        public Dictionary<byte, ShowParValueControl> 报警Controls = new Dictionary<byte, ShowParValueControl>();
        /// <summary>
        /// 展示控件
        /// </summary>
        public void initDicControl()
        {
            // The rows are placed from pool threads: with both panels' handles made here, on the
            // page's thread, every placing goes through BeginInvoke to it. Otherwise a row placed
            // while the page is being shown gets its handle on the pool thread, and the decoders'
            // Invoke on that row never returns.
            IntPtr[] panelHandles = { uiFlowLayoutPanel1.Handle, uiFlowLayoutPanel2.Handle };
            //保护参数
            int flowWidth1 = uiFlowLayoutPanel2.ClientSize.Width / 2;
            // Docked, top-down and not wrapping, so the rows stack one per line instead of flowing
            // side by side.
            uiFlowLayoutPanel1.Dock = DockStyle.Fill;
            uiFlowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            uiFlowLayoutPanel1.WrapContents = false;
            // The protection rows are built off the UI thread, so the constructor returns before
            // any row exists. This task runs alongside the alarm task below, and the two panels
            // fill at the same time.
            Task.Run(() =>
            {
                // Each ParObject yields one row. customControl is declared inside the loop, so
                // each pair of delegates below captures its own row rather than the last one
                // built.
                foreach (var keyValuePair in 保护)
                {
                    //  添加保护参数控件
                    ShowParValueControl customControl = InitPar(keyValuePair.Value);
                    // 设置保护参数读写委托
                    customControl.SetPar(delegate (object sender, EventArgs e)
                    {
                        // An empty box sends nothing; text that is no whole number shows the
                        // failure tip and sends nothing.
                        string value = customControl.GetTextBoxValue();
                        int entered;
                        if (value.Length == 0)
                        {
                            return;
                        }
                        if (!int.TryParse(value, out entered)) { uIPage.ShowErrorTip(Language.SelectLanguage("C_失败提示")); return; }
                        int numericValue = 0;
                        // When UseUnit is set, the entry is multiplied by precision (cast to int)
                        // and Offset is added; otherwise only Offset is added. With precision 10,
                        // entering 5 sends 50. For a ℃ entry with Offset 40, entering 25 sends 65
                        // and entering -50 sends -10. The arithmetic is unchecked, so a product
                        // beyond the int range wraps instead of throwing.
                        if (customControl.UseUnit) { numericValue = entered * (int)Program.bms_rev_basic_info.precision + customControl.Offset; }
                        else { numericValue = entered + customControl.Offset; }

                        // Any Upper_Connect_Style other than 1, 2 or 3 matches no case, and
                        // nothing is sent.
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1:
                                // Seven-byte payload on id 0x760: 0x56, the row's Id, 0x04, then
                                // the value, least significant byte first. Entering 25 for id 26
                                // gives 56 1A 04 41 00 00 00. A value of -10 puts F6 FF FF FF in
                                // the last four bytes.
                                Process_Data_Task.CanSendData(0x760, new byte[] {
                                    0x56, customControl.Id, 0x04, (byte)(numericValue & 0xFF), (byte)((numericValue >> 8) & 0xFF), (byte)((numericValue >> 16) & 0xFF), (byte)((numericValue >> 24) & 0xFF)
                                    });
                                break;
                            case 2:
                            {
                                // Thirteen-byte frame: the two header bytes, the length 0x0d (13),
                                // the command byte, the Id, four value bytes least significant
                                // first, a zero byte, the checksum at index 10 and the 0x0d 0x0a
                                // trailer.
                                byte[] cmdSet = new byte[13] {
                                    0xcc, 0xdd, 0x0d, 0x54,
                                    customControl.Id,
                                    (byte)(numericValue & 0xFF),(byte)((numericValue >> 8) & 0xFF), (byte)((numericValue >> 16) & 0xFF), (byte)((numericValue >> 24) & 0xFF),
                                    0x00, 0x00,0x0d,0x0a
                                };
                                // Index 10 starts at zero and ends as the sum of indexes 0–9, cut
                                // to eight bits by the byte cast.
                                for (int index = 0; index < 10; index++)
                                    cmdSet[10] = (byte)(cmdSet[10] + cmdSet[index]);
                                Program.RS485_comm.Write(cmdSet, 0, 13);
                            }
                            break;
                            case 3:
                            {
                                byte[] cmdSet_4g = new byte[13] {
                                    0xcc, 0xdd, 0x0d, 0x54,
                                    customControl.Id,
                                    (byte)(numericValue & 0xFF),(byte)((numericValue >> 8) & 0xFF), (byte)((numericValue >> 16) & 0xFF), (byte)((numericValue >> 24) & 0xFF),
                                    0x00, 0x00,0x0d,0x0a
                                };
                                for (int index = 0; index < 10; index++)
                                    cmdSet_4g[10] = (byte)(cmdSet_4g[10] + cmdSet_4g[index]);
                                // The same 13 bytes go out as uppercase hex text. BitConverter
                                // gives "CC-DD-0D-54-…", and removing the dashes leaves 26
                                // characters.
                                NOVA_Mqtt.SendMqttData(BitConverter.ToString(cmdSet_4g).Replace("-", ""));
                                break;
                            }
                        }
                    });
                    // 设置获取参数委托
                    customControl.GetPar(delegate (object sender, EventArgs e)
                    {
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1:
                                // Read request on id 0x761: 0x4E, 0x56, the Id and four zero
                                // bytes. The text box is not consulted.
                                Process_Data_Task.CanSendData(0x761, new byte[] {
                                    0x4E, 0x56, customControl.Id,0,0,0,0
                                    });
                                break;
                            case 2:
                            {
                                // Same layout as the set frame, with command 0x53 and the four
                                // value bytes left at zero.
                                byte[] cmdGet = new byte[13] {
                                    0xcc, 0xdd, 0x0d, 0x53,
                                    customControl.Id,
                                    0x00,0x00, 0x00,0x00,
                                    0x00, 0x00,0x0d,0x0a
                                };
                                // For a read of id 1, the sum is 0xCC + 0xDD + 0x0D + 0x53 + 0x01
                                // = 522, stored as 522 − 512 = 10 (0x0A).
                                for (int index = 0; index < 10; index++)
                                    cmdGet[10] = (byte)(cmdGet[10] + cmdGet[index]);
                                Program.RS485_comm.Write(cmdGet, 0, 13);
                            }
                            break;
                            case 3:
                            {
                                byte[] cmdGet_4g = new byte[13] {
                                    0xcc, 0xdd, 0x0d, 0x53,
                                    customControl.Id,
                                    0x00,0x00, 0x00,0x00,
                                    0x00, 0x00, 0x0d,0x0a
                                };
                                for (int index = 0; index < 10; index++)
                                    cmdGet_4g[10] = (byte)(cmdGet_4g[10] + cmdGet_4g[index]);


                                // The read frame is sent over MQTT as 26 hex characters, built the
                                // same way as the set frame.
                                NOVA_Mqtt.SendMqttData(BitConverter.ToString(cmdGet_4g).Replace("-", ""));
                            }
                            break;
                        }
                    });
                    // Width comes from uiFlowLayoutPanel2 for both panels. Placing the row sets
                    // it to the client width minus 40, as the SizeChanged handlers do.
                    customControl.Width = flowWidth1;
                    // The height is fixed at 30. Only the width follows the panel.
                    customControl.Height = 30;
                    // Queued to the UI thread. The row goes into 保护Controls on the next line,
                    // still on this pool thread.
                    uiFlowLayoutPanel1Add(uiFlowLayoutPanel1, customControl);
                    保护Controls.Add(keyValuePair.Value.Id, customControl);
                }
            });

            // 报警参数
            int flowWidth2 = uiFlowLayoutPanel2.ClientSize.Width / 2;
            uiFlowLayoutPanel2.Dock = DockStyle.Fill;
            uiFlowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            uiFlowLayoutPanel2.WrapContents = false;

            // The alarm rows are built by their own pool task. Their set and read handlers produce
            // the same frames as the protection handlers.
            Task.Run(() =>
            {
                foreach (var keyValuePair in 报警)
                {
                    //  添加报警参数控件
                    ShowParValueControl customControl = InitPar(keyValuePair.Value);
                    customControl.SetPar(delegate (object sender, EventArgs e)
                    {
                        string value = customControl.GetTextBoxValue();
                        int entered;
                        if (value.Length == 0)
                        {
                            return;
                        }
                        if (!int.TryParse(value, out entered)) { uIPage.ShowErrorTip(Language.SelectLanguage("C_失败提示")); return; }
                        int numericValue = 0;
                        // Same scaling as the protection rows. For a 0.01A entry with precision
                        // 100, entering 3 sends 300.
                        if (customControl.UseUnit) { numericValue = entered * (int)Program.bms_rev_basic_info.precision + customControl.Offset; }
                        else { numericValue = entered + customControl.Offset; }
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1:
                                Process_Data_Task.CanSendData(0x760, new byte[] {
                                    0x56, customControl.Id, 0x04, (byte)(numericValue & 0xFF), (byte)((numericValue >> 8) & 0xFF), (byte)((numericValue >> 16) & 0xFF), (byte)((numericValue >> 24) & 0xFF)
                                    });
                                break;
                            case 2:
                            {
                                byte[] cmdSet = new byte[13] {
                                    0xcc, 0xdd, 0x0d, 0x54,
                                    customControl.Id,
                                    (byte)(numericValue & 0xFF),(byte)((numericValue >> 8) & 0xFF), (byte)((numericValue >> 16) & 0xFF), (byte)((numericValue >> 24) & 0xFF),
                                    0x00, 0x00,0x0d,0x0a
                                };
                                for (int index = 0; index < 10; index++)
                                    cmdSet[10] = (byte)(cmdSet[10] + cmdSet[index]);
                                Program.RS485_comm.Write(cmdSet, 0, 13);
                            }
                            break;
                            case 3:
                            {
                                byte[] cmdSet_4g = new byte[13] {
                                    0xcc, 0xdd, 0x0d, 0x54,
                                    customControl.Id,
                                    (byte)(numericValue & 0xFF),(byte)((numericValue >> 8) & 0xFF), (byte)((numericValue >> 16) & 0xFF), (byte)((numericValue >> 24) & 0xFF),
                                    0x00, 0x00,0x0d,0x0a
                                };
                                for (int index = 0; index < 10; index++)
                                    cmdSet_4g[10] = (byte)(cmdSet_4g[10] + cmdSet_4g[index]);
                                NOVA_Mqtt.SendMqttData(BitConverter.ToString(cmdSet_4g).Replace("-", ""));
                                break;
                            }
                        }
                    });
                    customControl.GetPar(delegate (object sender, EventArgs e)
                    {
                        switch (Program.global_data.Upper_Connect_Style)
                        {
                            case 1:
                                Process_Data_Task.CanSendData(0x761, new byte[] {
                                    0x4E, 0x56, customControl.Id,0,0,0,0
                                    });
                                break;
                            case 2:
                            {
                                byte[] cmdGet = new byte[13] {
                                    0xcc, 0xdd, 0x0d, 0x53,
                                    customControl.Id,
                                    0x00,0x00, 0x00,0x00,
                                    0x00, 0x00,0x0d,0x0a
                                };
                                for (int index = 0; index < 10; index++)
                                    cmdGet[10] = (byte)(cmdGet[10] + cmdGet[index]);
                                Program.RS485_comm.Write(cmdGet, 0, 13);
                            }
                            break;
                            case 3:
                            {
                                byte[] cmdGet_4g = new byte[13] {
                                    0xcc, 0xdd, 0x0d, 0x53,
                                    customControl.Id,
                                    0x00,0x00, 0x00,0x00,
                                    0x00, 0x00, 0x0d,0x0a
                                };
                                for (int index = 0; index < 10; index++)
                                    cmdGet_4g[10] = (byte)(cmdGet_4g[10] + cmdGet_4g[index]);


                                NOVA_Mqtt.SendMqttData(BitConverter.ToString(cmdGet_4g).Replace("-", ""));
                            }
                            break;
                        }
                    });
                    customControl.Width = flowWidth2;
                    customControl.Height = 30;
                    // Placed on uiFlowLayoutPanel2, which applies the same width rule when the row
                    // is added.
                    uiFlowLayoutPanel1Add(uiFlowLayoutPanel2, customControl);
                    报警Controls.Add(keyValuePair.Value.Id, customControl);
                }
            });
        }
        /// <summary>
        /// Another way to wire a row's two delegates, sending both through SendParamData. The set
        /// delegate accepts only whole numbers and adds Offset with no precision scaling, even for
        /// UseUnit rows. It then calls ParVersionFunc.CheckNewParVersion. The read delegate sends
        /// the Id with a zero value.
        /// </summary>
        private void BindControlEvents(ShowParValueControl control)
        {
            control.SetPar((sender, e) =>
            {
                string input = control.GetTextBoxValue();
                // An empty or null box returns without any message. Text that is not a whole
                // number shows a warning first and then returns.
                if (string.IsNullOrEmpty(input) || !int.TryParse(input, out int rawValue))
                {
                    if (!string.IsNullOrEmpty(input))
                    {
                        // Invoke runs the modal message box on the row's UI thread, and the
                        // calling thread waits until it is closed.
                        control.Invoke(new Action(() =>
                            MessageBox.Show("请输入有效的数字！", "输入错误", MessageBoxButtons.OK, MessageBoxIcon.Warning)));
                    }
                    return;
                }

                int calculatedValue = rawValue + control.Offset;
                SendParamData(control.Id, calculatedValue, 0x54); // 0x54='T' set命令
                // Runs once SendParamData returns, even when the connect style matched no case and
                // nothing was sent.
                ParVersionFunc.CheckNewParVersion();
            });

            control.GetPar((sender, e) => SendParamData(control.Id, 0, 0x53)); // 0x53='S' get命令
        }

        /// <summary>
        /// Sends one set request (cmdCode 0x54) or read request (any other cmdCode). CAN uses id
        /// 0x760 for a set and 0x761 otherwise. RS485 and MQTT share the 13-byte frame from
        /// CreateCmdBytes. Styles other than 1–3 send nothing.
        /// </summary>
        private void SendParamData(byte controlId, int value, byte cmdCode)
        {
            switch (Program.global_data.Upper_Connect_Style)
            {
                case 1: // CAN发送
                    {
                        uint canId = cmdCode == 0x54 ? 0x760u : 0x761u;
                        // Eight bytes are built, but Take(7) sends only the first seven, so the
                        // payload has the same length as the frames built in initDicControl.
                        byte[] data = new byte[8];

                        if (cmdCode == 0x54)
                        {
                            data[0] = 0x56;
                            data[1] = controlId;
                            data[2] = 0x04;
                            data[3] = (byte)(value & 0xFF);
                            data[4] = (byte)((value >> 8) & 0xFF);
                            data[5] = (byte)((value >> 16) & 0xFF);
                            data[6] = (byte)((value >> 24) & 0xFF);
                            data[7] = 0x00; // 明确设置第8字节
                        }
                        else
                        {
                            // A read replaces the buffer with 0x4E, 0x56, the Id and zeros. The
                            // value argument is ignored.
                            data = new byte[]
                            {
                        0x4E, 0x56, controlId,
                        0x00, 0x00, 0x00, 0x00, 0x00
                            };
                        }

                        Process_Data_Task.CanSendData(canId, data.Take(7).ToArray());
                        break;
                    }

                case 2: // RS485
                case 3: // 4G MQTT
                    // Both links carry the same checksummed frame; only the transport differs.
                    byte[] cmdBytes = CreateCmdBytes(controlId, value, cmdCode);

                    if (Program.global_data.Upper_Connect_Style == 2)
                    {
                        Program.RS485_comm.Write(cmdBytes, 0, 13);
                    }
                    else
                    {
                        NOVA_Mqtt.SendMqttData(BitConverter.ToString(cmdBytes).Replace("-", ""));
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the 13-byte serial frame for any command byte. The value sits least significant
        /// byte first at indexes 5–8, and index 10 gets the eight-bit sum of indexes 0–9. Setting
        /// id 26 to 65 gives CC DD 0D 54 1A 41 00 00 00 00, whose sum is 613, stored as 0x65,
        /// followed by 0D 0A.
        /// </summary>
        private byte[] CreateCmdBytes(byte controlId, int value, byte cmdCode)
        {
            byte[] cmd = new byte[13] {
        0xcc, 0xdd, 0x0d, cmdCode,
        controlId,
        (byte)(value & 0xFF),
        (byte)((value >> 8) & 0xFF),
        (byte)((value >> 16) & 0xFF),
        (byte)((value >> 24) & 0xFF),
        0x00, 0x00, 0x0d, 0x0a
    };

            for (int i = 0; i < 10; i++)
                cmd[10] = (byte)(cmd[10] + cmd[i]);

            return cmd;
        }

        /// <summary>
        /// Count of bulk read requests sent so far. The sending task writes it and the progress
        /// task polls it. It is a double, so the progress ratio is computed in floating point.
        /// </summary>
        public double processNumber = 0; // 响应计数
        /// <summary>
        /// The target count: 46 + 43 = 89, the number of reads CanGetPar sends for ids 1–46 and
        /// 60–102. The RS485 sweep sends 93 (49 + 44) and goes past it; the polling loop stops at
        /// the first value of 89 or more.
        /// </summary>
        public double processNumberAll = 89;

        #region 初始化参数显示控件
        /// <summary>
        /// Ids of the protection entries whose Offset is 40. Filled in Load and null before that.
        /// </summary>
        public static List<int> list_Process_Read_FirstAlarm_Param;

        /// <summary>
        /// Ids of the alarm entries whose Offset is 40, filled in Load.
        /// </summary>
        public static List<int> list_Process_Read_SecondAlarm_Param;
        #endregion

        #region

        /// <summary>
        /// initDicControl starts both row-building tasks and returns, so the constructor finishes
        /// while the panels may still be empty. The captions are then replaced with strings from
        /// the language table.
        /// </summary>
        public Protection_Parameter()
        {
            InitializeComponent();

            // Has to follow InitializeComponent, because it reads the panels' handles and client
            // sizes.
            initDicControl();

            // 设置读取按键大按键
            btnStatus_Protection_Param_Get.Text = Language.SelectLanguage("P_参数读取");

            uiTitlePanel1.Text = Language.SelectLanguage("P_报警/保护");

            label1.Text = Language.SelectLanguage("P_短路电流");
            label2.Text = Language.SelectLanguage("P_短路时延");
            label3.Text = Language.SelectLanguage("P_放电硬件过流电流");
            label4.Text = Language.SelectLanguage("P_放电硬件过流延时");
        }

        /// <summary>
        /// Clears _485isSend and waits 500 ms before running action, then sets both flags back.
        /// There is no finally block, so if action throws, _485isSend stays false and
        /// isDatail_Info_Update stays true.
        /// </summary>
        private static void CallFunction(Action action)
        {
            Process_RS485_Data.isDatail_Info_Update = true;
            Program.global_data._485isSend = false;    // 关闭485后台自动发送数据
            Thread.Sleep(500);
            action();
            Program.global_data._485isSend = true;    // 打开485后台自动发送数据

            Process_RS485_Data.isDatail_Info_Update = false;
        }


        /// <summary>
        /// Runs on the caller's thread. The second request begins only after the first method
        /// returns.
        /// </summary>
        public void Process_Read()
        {
            // 分页读取一级报警
            Process_RS485_Data.Process_Read_FirstAlarm_Param();

            // 分页读取二级报警
            Process_RS485_Data.Process_Read_SecondAlarm_Param();
        }

        #endregion
        #region 多线程更新变量
        /// <summary>
        /// Uses Invoke, so a pool-thread caller waits for each update. The int cast truncates:
        /// 45/89 × 100 = 50.56 shows as 50.
        /// </summary>
        private void SetProcessBarValue(UIProcessBar bar, double value)
        {
            if (bar.InvokeRequired)
            {
                bar.Invoke(new Action<UIProcessBar, double>(SetProcessBarValue), bar, value);
            }
            else
            {
                bar.Value = (int)value;
            }
        }

        /// <summary>
        /// The same Invoke pattern, applied to a TextBox's Text.
        /// </summary>
        private void SetTextBoxText(TextBox TxtBox, string value)
        {
            if (TxtBox.InvokeRequired)
            {
                TxtBox.Invoke(new Action<TextBox, string>(SetTextBoxText), TxtBox, value);
            }
            else
            {
                TxtBox.Text = value;
            }
        }
        #endregion
        /// <summary>
        /// The CAN read-all, run on a pool task by the click handler. It sends 46 requests for ids
        /// 1–46 and 43 for ids 60–102, and raises processNumber before each, so the count ends at
        /// exactly 89 and releases the progress loop. Ids 157–159 and 118 are not requested here.
        /// </summary>
        public void CanGetPar()
        {
            for (int i = 1; i <= 46; i++)
            {
                processNumber++;
                // The same read frame as a row's read button, with the loop counter as the id. The
                // byte cast is exact because the largest id is 102.
                byte[] cmdData = new byte[] { 0x4E, 0x56, (byte)i, 0, 0, 0, 0 };
                Process_Data_Task.CanSendData(0x761, cmdData);
                // 50 ms between frames, so the 89 frames take about 4.45 s plus send time.
                Thread.Sleep(50);
            }

            for (int i = 60; i <= 102; i++)
            {
                processNumber++;
                byte[] cmdData = new byte[] { 0x4E, 0x56, (byte)i, 0, 0, 0, 0 };
                Process_Data_Task.CanSendData(0x761, cmdData);
                Thread.Sleep(50);
            }
            // Reached only after the last frame. If CanSendData throws, the task ends before this
            // line.
            ButtonEnable(btnStatus_Protection_Param_Get, true);
            // Set only once the whole CAN sweep has been sent.
            Program.rs485_set_value.isStartShowData = true;
        }
        /// <summary>
        /// Uses Invoke, so callers on pool threads wait for the UI thread to apply the change.
        /// </summary>
        public void ButtonEnable(UISymbolButton Btn, bool isEnable)
        {
            if (Btn.InvokeRequired)
            {
                Btn.Invoke(new Action<UISymbolButton, bool>(ButtonEnable), Btn, isEnable);
            }
            else
            {
                Btn.Enabled = isEnable;
            }
        }
        /// <summary>
        /// Adds bytes 0–9 into bytes[10] in place and returns the same array. The array needs at
        /// least 11 bytes, and index 10 must start at zero for the result to equal the plain sum.
        /// For the opening frame CC DD 0D 4D with zeros, the sum is 515, stored as 3.
        /// </summary>
        public static byte[] Add8Data(byte[] bytes)
        {
            // 计算字节数之和
            for (int i = 0; i < 10; i++)
            {
                bytes[10] += bytes[i];
            }
            return bytes;
        }
        /// <summary>
        /// 读取按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStatus_Protection_Param_Get_Click(object sender, EventArgs e)
        {
            // Reset before the progress task starts, so its loop does not end at once on a count
            // of 89 or more left from a previous run.
            processNumber = 0; // 响应计数
            ButtonEnable(btnStatus_Protection_Param_Get, false);
            // The progress task runs alongside the sending below. Each redraw goes through
            // SetProcessBarValue, which blocks on Invoke until the UI thread applies it.
            Task.Run(() =>
            {
                // The polling loop ends only when processNumber reaches 89.
                while (processNumber < processNumberAll)
                {
                    Thread.Sleep(10);
                    // (processNumber + 1) / 89 × 100. After 44 frames the bar shows 50, and at 88
                    // it reaches 100.
                    SetProcessBarValue(uiProcessBar1, (processNumber + 1) / processNumberAll * 100);
                }
            });

            // Fills indexes 0–199 of both arrays with 0x7FFF before any request goes out. Each
            // array needs at least 200 entries, or this throws on the UI thread.
            for (int i = 0; i < 200; i++)
            {
                Program.bms_rev_basic_info.BMS_Arg_Set_1[i] = 0x7FFF;
                Program.bms_rev_basic_info.BMS_Arg_Set_2[i] = 0x7FFF;
            }

            // The tip stays for 1000 ms and does not wait for the read.
            uIPage.ShowWarningTip(Language.SelectLanguage("P_一级报警参数正在获取中，稍后返回获取结果，请稍等..."),1000);

            // 读取一级报警
            switch (Program.global_data.Upper_Connect_Style)
            {
                // The CAN reads run on their own task, and CanGetPar both raises processNumber and
                // enables the button again.
                case 1:
                    Task.Run(() => CanGetPar());
                    break;
                case 2:
                    // 读取一
                    Task.Run(() =>
                    {
                        // Background RS485 sending stays paused for the whole sweep and is turned
                        // back on in the finally block.
                        Program.global_data._485isSend = false; // 关闭485后台自动发送数据  
                        try
                        {
                        Thread.Sleep(200);
                        // The opening 0x4D frame, followed by a 100 ms gap before the per-id
                        // reads.
                        Program.RS485_comm.Write(Add8Data(new byte[] { 0xcc, 0xdd, 0x0d, 0x4D, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x0d, 0x0a }), 0, 13);
                        Thread.Sleep(100);

                        // One read for each protection entry, 49 in all including ids 157–159.
                        // With the opening frame and the first 200 ms pause, the full sweep takes
                        // about 9.6 s.
                        foreach (var value in 保护)
                        {
                            processNumber++;
                            Program.RS485_comm.Write(Add8Data(new byte[] { 0xcc, 0xdd, 0x0d, 0x53, value.Value.Id, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x0d, 0x0a }), 0, 13);
                            Thread.Sleep(100);
                        }

                        // 读取二级
                        foreach (var value in 报警)
                        {
                            // Then 44 alarm reads for ids 60–102 and 118. The count reaches 89 on
                            // the fortieth of them, so the bar shows 100 while four frames are
                            // still to be sent.
                            processNumber++;
                            Program.RS485_comm.Write(Add8Data(new byte[] { 0xcc, 0xdd, 0x0d, 0x53, value.Value.Id, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x0d, 0x0a }), 0, 13);
                            Thread.Sleep(100);
                        }


                        }
                        finally
                        {
                            // Polling and the button are restored after the last frame, or when
                            // Write throws, which also ends the progress task.
                            if (processNumber < processNumberAll) processNumber = processNumberAll;
                            Program.global_data._485isSend = true; // 打开485后台自动发送数据
                            ButtonEnable(btnStatus_Protection_Param_Get, true);
                        }
                    });
                    break;
                case 3:
                default:
                    // Nothing is read in bulk over 4G or without a link: the progress task ends
                    // and the button is enabled again.
                    processNumber = processNumberAll;
                    ButtonEnable(btnStatus_Protection_Param_Get, true);
                    break;
            }
            // Starts the 1000 ms timer. Timer_1000_Tick does nothing on each tick.
            Timer_1000.Enabled = true;
            Timer_1000.Start();
        }

        /// <summary>
        /// Builds the 13-byte 0x4D request. Over a serial link it sends the request if connected
        /// and reads one reply into Lab1–Lab4, then returns an empty string. For style 3 it sends
        /// nothing and returns the frame as hex text. It blocks for at least 300 ms on the serial
        /// path and sets the label text directly, without Invoke.
        /// </summary>
        public string Read4DData()
        {
            // 200 bytes are allocated, but only the first 13 are sent or filled by the read.
            byte[] cmd = new byte[200];
            cmd[0] = 0xcc;   // 起始码
            cmd[1] = 0xdd;   // 起始码
            cmd[2] = 0x0d;   // 包长
            cmd[3] = 0x4D;
            cmd[4] = 0x00;   // 预留
            cmd[5] = 0x00;   // 预留
            cmd[6] = 0x00;   // 预留
            cmd[7] = 0x00;   // 预留
            cmd[8] = 0x00;   // 预留
            cmd[9] = 0x00;
            cmd[10] = 0x00;    // 校验和
            for (int j = 0; j < 10; j++)    // 计算校验和，即前十个字节之和，包头和包尾不参与累加
            {
                cmd[10] += cmd[j];
            }
            cmd[11] = 0x0d;   // 包尾
            cmd[12] = 0x0a;   // 包尾

            // Over 4G the first 13 bytes come back as "CCDD0D4D000000000000030D0A". Nothing is
            // written to or read from the port.
            if (Program.global_data.Upper_Connect_Style == 3)
            {
                byte[] frame = new byte[13];
                Array.Copy(cmd, 0, frame, 0, 13);
                return BitConverter.ToString(frame).Replace("-", "");
            }
            else
            {
                try
                {
                    // The request is written only when Upper_Connect_Status is true, but the sleep
                    // and read below run either way. Pending input is discarded first, so the read
                    // sees only bytes that arrive after the request.
                    if (Program.global_data.Upper_Connect_Status)
                    {
                        Program.RS485_comm.DiscardInBuffer();
                        Program.RS485_comm.Write(cmd, 0, 13);
                    }
                    Thread.Sleep(300);
                    Array.Clear(cmd, 0, cmd.Length);
                    // One Read call can return fewer than 13 bytes, and then the reply is ignored.
                    // The buffer was cleared first, so leftover request bytes cannot pass for a
                    // reply.
                    if (Program.RS485_comm.Read(cmd, 0, 13) >= 13)              // 从串口读取返回数据
                    {
                        // A reply that fails Process_RS485_Data.CheckAddNum is dropped, and the
                        // labels keep their text.
                        if (Process_RS485_Data.CheckAddNum(cmd))                   // 计算校验和
                        {
                            Program.global_data.Upper_Connect_Rev_Data = 0;             // 去掉连接质量0量的提示

                            // 补充针对单个字段的处理
                            if (cmd[3] == 0x4D)
                            {
                                // Four 16-bit values, high byte first, taken from bytes 4–5, 6–7,
                                // 8–9 and 10–11. Bytes 01 2C show as 300.
                                Lab1.Text = $"{(cmd[4] << 8 | cmd[5])}";
                                Lab2.Text = $"{(cmd[6] << 8 | cmd[7])}";
                                Lab3.Text = $"{(cmd[8] << 8 | cmd[9])}";
                                Lab4.Text = $"{(cmd[10] << 8 | cmd[11])}";
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the port is written to the console, and the method still
                    // returns an empty string.
                    Console.WriteLine(ex);
                }
                return "";
            }
        }

        private void Timer_1000_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A click in column 3 maps grid row r to parameter id r + 1 and sends the value stored at
        /// BMS_Arg_Set_1[id]. Clicks in any other column do nothing.
        /// </summary>
        private void DataGridView_Protection_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3)
            {
                try
                {
                    Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command = 1 + e.RowIndex;
                    // For ids in the Offset-40 list, TempOffset is added to the stored entry
                    // itself, so it is added again on each click of that row. Row 25 gives id 26,
                    // which is in the list. Before Load fills the list it is null, Contains
                    // throws, and the empty catch absorbs it.
                    if (list_Process_Read_FirstAlarm_Param.Contains(Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command))
                    {
                        Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command] += Program.global_data.TempOffset;
                    }


                    switch (Program.global_data.Upper_Connect_Style)
                    {
                        case 1:
                            // BitConverter.GetBytes follows the machine's byte order, which is
                            // little-endian on x86 and x64, so the value goes out least
                            // significant byte first, as in the other CAN set frames.
                            var valueBytes = BitConverter.GetBytes((int)Program.bms_rev_basic_info.BMS_Arg_Set_1[Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command]);
                            byte[] canFrame = { 0x56, (byte)Program.rs485_set_value.Set_First_Or_Second_Alarm_Param_Command, 0x04, valueBytes[0], valueBytes[1], valueBytes[2], valueBytes[3]
                                        };
                            Process_Data_Task.CanSendData(0x760, canFrame);
                            break;
                        case 2:
                            // RS485 and 4G send nothing here. They only record in global_data
                            // which set item is pending.
                            Program.global_data.RS485_Data_Set_Item = RS485_Set_Item.Set_FirstAlarm_Param;
                            break;
                        case 3:
                            Program.global_data.MQTT_4G_Data_Set_Item = MQTT_4G_Set_Item.Set_FirstAlarm_Param;
                            break;
                        default:
                            break;
                    }
                }
                catch
                {
                }
            }
        }

        private void DataGridView_Protection_1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void uiTitlePanel1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Creates a new list on each call. The ids are exactly the protection entries whose Offset
        /// is 40.
        /// </summary>
        public static void List_FirstAlarm()
        {
            list_Process_Read_FirstAlarm_Param = new List<int>() { 26, 28, 29, 31, 32, 34, 35, 37, 38, 40, 41, 43, 44, 46 };
        }

        /// <summary>
        /// Creates a new list on each call. The ids are exactly the alarm entries whose Offset is
        /// 40.
        /// </summary>
        public static void List_SecondAlarm()
        {
            list_Process_Read_SecondAlarm_Param = new List<int>() { 81, 83, 84, 86, 87, 89, 90, 92, 93, 95, 96, 98, 99, 101 };
        }

        /// <summary>
        /// Both lists are built before the instance is published in the static field, so anyone
        /// reaching the page through that field finds the lists ready.
        /// </summary>
        private void Protection_Parameter_Load(object sender, EventArgs e)
        {
            // 初始化一级报警表
            List_FirstAlarm();
            // 初始化二级报警表
            List_SecondAlarm();
            Protection_Parameter.protection_Parameter = this;
        }


        /// <summary>
        /// 按索引，设置某行的背景色
        /// </summary>
        /// <param name="UIDataGridView"></param>
        /// <param name="RowIndex"></param>
        public void SetDataGridViewColor(UIDataGridView UIDataGridView, int RowIndex)
        {
            // Chooses a background color from the first cell's text by testing substrings in a
            // fixed order, and the first match wins. "充电过温保护温度" contains neither 单体, 总压 nor either
            // 过流 name, so it lands in the temperature branch. A null first cell, or text matching
            // none of the tests, leaves the row's color as it was. An out-of-range RowIndex
            // throws.
            if (UIDataGridView.Rows[RowIndex].Cells[0].Value != null)
            {
                string cellValue = UIDataGridView.Rows[RowIndex].Cells[0].Value.ToString();

                if (cellValue.Contains("单体"))
                    // 设置行的背景颜色 - 天蓝色
                    UIDataGridView.Rows[RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(135, 206, 235);
                else if (cellValue.Contains("总压"))
                    // 设置行的背景颜色 - 浅蓝色
                    UIDataGridView.Rows[RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(173, 216, 230);
                else if (cellValue.Contains("充电过流") || cellValue.Contains("放电过流"))
                    // 设置行的背景颜色 - 粉蓝色
                    UIDataGridView.Rows[RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(176, 224, 230);
                else if (cellValue.Contains("充电过温") || cellValue.Contains("充电低温") || cellValue.Contains("放电高温") || cellValue.Contains("放电低温"))
                    // 设置行的背景颜色 - 浅绿色
                    UIDataGridView.Rows[RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(102, 205, 170);
                else if (cellValue.Contains("MOS"))
                    // 设置行的背景颜色 - 青色
                    UIDataGridView.Rows[RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(175, 238, 238);
                else if (cellValue.Contains("环境"))
                    // 设置行的背景颜色 - 淡青色
                    UIDataGridView.Rows[RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(200, 255, 250);
                else if (cellValue.Contains("SOC"))
                    // 设置行的背景颜色 - 淡青色
                    UIDataGridView.Rows[RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(220, 255, 250);
            }
        }

        private void DataGridView_Protection_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
        }

        private void DataGridView_Protection_1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
        }

        private void DataGridView_Protection_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Negative indexes are header cells and are left alone. For all other cells the
            // selection colors copy the normal ones, so a selected cell looks the same as an
            // unselected one.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // 设置选中时的背景色
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        private void DataGridView_Protection_1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The same selection styling for the second grid.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // 设置选中时的背景色
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        private void uiFlowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Rows are 40 pixels narrower than the client area, so a client width of 545 gives
            // rows 505 wide.
            int flowWidth1 = uiFlowLayoutPanel1.ClientSize.Width - 40;
            // The rows already placed on the panel, resized here on the UI thread: the dictionary
            // is still being filled from a pool thread while the page first lays out.
            foreach (var item in uiFlowLayoutPanel1.Controls.OfType<ShowParValueControl>())
            {
                item.Width = flowWidth1;
            }

        }
        private void uiFlowLayoutPanel2_SizeChanged(object sender, EventArgs e)
        {
            // The same width rule for the alarm panel's rows, applied on the UI thread to the rows
            // already placed.
            int flowWidth2 = uiFlowLayoutPanel2.ClientSize.Width - 40;
            foreach (var item in uiFlowLayoutPanel2.Controls.OfType<ShowParValueControl>())
            {
                item.Width = flowWidth2;
            }
        }

        private void uiFlowLayoutPanel1_Click(object sender, EventArgs e)
        {

        }
    }
}
