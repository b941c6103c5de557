/*
 * Looks up UI texts by string key and returns the Chinese or English text for the language
 * currently chosen in Program.global_data.Language. The static constructor puts every key and its
 * pair of texts into a local dictionary, then stores that dictionary in the public static
 * languageDictionary. SelectLanguage reads that field on every call and returns the Chinese or
 * English member of the entry it finds. No instance and no setup call are needed: the first call
 * to SelectLanguage builds the table. The shared state is this one static dictionary plus the
 * language value read from Program, so changing that value changes what every later call returns.
 */
using System;
using System.Collections.Generic;

namespace BradaVex.Class
{
    /// <summary>
    /// Has only static members, so it serves as one lookup for the whole process, and an instance
    /// adds nothing. Supporting another language takes three changes: a member on LanguageDataBase,
    /// a matching case in SelectLanguage and a value for that member in every entry below.
    /// </summary>
    public class Language
    {

        /// <summary>
        /// Each key is a prefix plus text, such as "S_电压", and each value holds both translations.
        /// Code outside the class cannot see this field before it is filled, because the first
        /// access runs the static constructor. If that constructor fails, the access throws instead
        /// of returning null.
        /// </summary>
        public static Dictionary<string, LanguageDataBase> languageDictionary;

        /// <summary>
        /// Returns the text for inputStr in the language held in Program.global_data.Language, or
        /// "" when nothing matches. A key missing from languageDictionary throws
        /// KeyNotFoundException, and a null key throws ArgumentNullException. The catch turns both
        /// into "", so a typo in a key shows as a blank label, not an error. Keys are compared with
        /// the default ordinal, case-sensitive string comparer, so the full text after the prefix,
        /// punctuation included, must match exactly. Calling this method first runs the static
        /// constructor. If that constructor throws, the resulting TypeInitializationException
        /// reaches the caller before this try block is entered, so the catch below cannot hide it.
        /// </summary>
        public static string SelectLanguage(string inputStr)
        {
            // Starts as "" so that the default branch, which assigns nothing, also returns an
            // empty string. Example: if Program.global_data.Language equals neither case value,
            // SelectLanguage("F_主页") returns "" and never reads the dictionary.
            string retStr = "";
            // Every exception raised inside this block reaches the catch. That includes one thrown
            // while reading Program.global_data.Language, indexing languageDictionary after
            // outside code has set it to null, or reading a member of a null LanguageDataBase
            // stored under a key.
            try
            {
                // The current setting is compared with integer casts of languageData members.
                // Because these casts are case labels, they must be compile-time constants. Only
                // the two values listed select a text.
                switch (Program.global_data.Language)
                {
                    case (int)Program.languageData.Chinese:
                        // The key lookup runs before the member read, so a missing key throws
                        // before Chinese is touched. Example: "F_主页" returns "主页". "F_主页 " with a
                        // trailing space is another key under ordinal comparison, so it throws and
                        // the caller gets "".
                        retStr = languageDictionary[inputStr].Chinese;
                        break;
                    case (int)Program.languageData.English:
                        // The same lookup, reading the English member, so "F_主页" gives "Home". If
                        // an entry's English member were null, the caller would get null rather
                        // than "", because nothing throws in that case. Every entry below sets
                        // both members.
                        retStr = languageDictionary[inputStr].English;
                        break;
                    // Reached for any language value other than the two cases. retStr keeps its
                    // initial "", so an unsupported setting blanks every text instead of falling
                    // back to Chinese or English.
                    default:
                        break;
                }
            }
            catch { retStr = ""; }
            // For a missing or null key the result is "", the same as for an unsupported language,
            // so callers cannot tell these failures apart by the returned value.
            return retStr;
        }
        /// <summary>
        /// Builds the whole table once, on the first access to any static member of Language. The
        /// entries go into a local dictionary and are published to languageDictionary only at the
        /// end. Dictionary.Add throws ArgumentException on a duplicate key. Here that would abort
        /// the static constructor, and every later use of Language would then throw
        /// TypeInitializationException for the rest of the process. Check that a new key is unique
        /// before adding it, for example by searching for the exact key text.
        /// </summary>
        static Language()
        {
            // Created without a capacity hint, so it grows as entries are added. The runtime runs
            // a static constructor at most once, and other threads that touch Language wait for it
            // to finish. Insertion order does not affect lookups. It only decides which of two
            // equal keys throws.
            Dictionary<string, LanguageDataBase> data = new Dictionary<string, LanguageDataBase>();
            // The group of keys starting "F_" begins here. In most of its entries the Chinese
            // value equals the key text after the prefix, for example key "F_数据存储" and value
            // "数据存储", so the key usually shows the Chinese label.
            data.Add("F_数据存储", new LanguageDataBase { Chinese = "数据存储", English = "Data Storage" });
            data.Add("F_数据获取", new LanguageDataBase { Chinese = "数据获取", English = "Data Acquisition" });
            data.Add("F_主页", new LanguageDataBase { Chinese = "主页", English = "Home" });
            data.Add("F_连接方式界面", new LanguageDataBase { Chinese = "连接方式界面", English = "Connection" });
            data.Add("F_用户登录界面", new LanguageDataBase { Chinese = "用户登录界面", English = "User Login" });
            data.Add("F_状态信息", new LanguageDataBase { Chinese = "状态信息", English = "Status Info" });
            data.Add("F_基础概要信息", new LanguageDataBase { Chinese = "基础概要信息", English = "Base Info" });
            data.Add("F_详细校准信息", new LanguageDataBase { Chinese = "详细校准信息", English = "Datail Info" });
            data.Add("F_参数信息", new LanguageDataBase { Chinese = "参数信息", English = "Param" });
            // The slash in "F_保护/报警参数" is a plain character of the key, not a separator the lookup
            // interprets. Callers must pass it exactly as written.
            data.Add("F_保护/报警参数", new LanguageDataBase { Chinese = "保护/报警参数", English = "Prot./Alm. Param" });
            data.Add("F_出厂参数", new LanguageDataBase { Chinese = "出厂参数", English = "Fact. Param" });
            data.Add("F_历史数据", new LanguageDataBase { Chinese = "历史数据", English = "Hist." });
            data.Add("F_系统控制", new LanguageDataBase { Chinese = "系统控制", English = "Sys. Ctrl" });
            data.Add("F_基本控制", new LanguageDataBase { Chinese = "基本控制", English = "Basic Ctrl" });
            data.Add("F_固件更新", new LanguageDataBase { Chinese = "固件更新", English = "FW Update" });
            // A key can mix ASCII letters and digits with Chinese text. Case matters for the ASCII
            // part, so "F_can通信更新" would not match "F_CAN通信更新" and would return "".
            data.Add("F_CAN通信更新", new LanguageDataBase { Chinese = "CAN通信更新", English = "CAN Update" });
            data.Add("F_485通信更新", new LanguageDataBase { Chinese = "485通信更新", English = "RS-485 Update" });
            data.Add("F_4G通信更新", new LanguageDataBase { Chinese = "4G通信更新", English = "4G Update" });
            data.Add("F_4G通信信息", new LanguageDataBase { Chinese = "4G通信信息", English = "4G Info" });
            data.Add("F_4G通信基本信息", new LanguageDataBase { Chinese = "4G通信基本信息", English = "Basic 4G Info" });
            data.Add("F_4G通信定位信息", new LanguageDataBase { Chinese = "4G通信定位信息", English = "4G Pos. Info" });
            // "F_4G通信" is the start of several longer keys, such as "F_4G通信信息". The lookup
            // compares whole keys, so each is a separate entry, and a longer key never falls back
            // to this shorter one.
            data.Add("F_4G通信", new LanguageDataBase { Chinese = "4G通信", English = "4G Pos." });
            data.Add("F_帮助", new LanguageDataBase { Chinese = "帮助", English = "Help" });
            data.Add("F_控制", new LanguageDataBase { Chinese = "控制", English = "Control" });
            // Here the key text after the prefix differs from the Chinese value. Callers pass
            // "F_未连接提示", not the sentence that is displayed.
            data.Add("F_未连接提示", new LanguageDataBase { Chinese = "请先在右侧进行连接!", English = "Please Connect On The Right First!" });
            // The key is the whole Chinese sentence, including the full-width comma "，". The same
            // sentence typed with an ASCII comma is a different key, so SelectLanguage catches the
            // lookup failure and returns "".
            data.Add("F_当前连接方式不是CAN通信，请选择合适的通信方式重新操作", new LanguageDataBase { Chinese = "当前连接方式不是CAN通信，请选择合适的通信方式重新操作", English = "The current connection method is not CAN communication. Please select an appropriate communication method and try again." });
            data.Add("F_当前连接方式不是RS485通信，请选择合适的通信方式重新操作", new LanguageDataBase { Chinese = "当前连接方式不是RS485通信，请选择合适的通信方式重新操作", English = "The current connection method is not RS485 communication. Please select an appropriate communication method and try again." });

            // The group of keys starting "C_" begins here. Its Chinese values often add
            // punctuation the key lacks: "C_是否为管理员" returns "是否为管理员!", and "C_请在此处输入SN/IMEI串码"
            // returns text ending in "...". Keys are written without that punctuation.
            data.Add("C_是否为管理员", new LanguageDataBase { Chinese = "是否为管理员!", English = "Administrator" });
            data.Add("C_请在此处输入SN/IMEI串码", new LanguageDataBase { Chinese = "请在此处输入SN/IMEI串码...", English = "Please Enter The SN/IMEI Code Here..." });
            // This entry and "C_请在右侧下拉选择通讯方式" share the same English text. Only keys have to be
            // unique, so repeated values raise no error.
            data.Add("C_请在右侧下拉选择连接方式", new LanguageDataBase { Chinese = "请在右侧下拉选择连接方式...", English = "Please Select The Communication Mode..." });
            data.Add("C_请在右侧下拉选择串口", new LanguageDataBase { Chinese = "请在右侧下拉选择串口...", English = "Please Select Communication Devices..." });
            data.Add("C_请在右侧下拉选择通讯方式", new LanguageDataBase { Chinese = "请在右侧下拉选择通讯方式...", English = "Please Select The Communication Mode..." });
            data.Add("C_请在右侧下拉选择通讯速率", new LanguageDataBase { Chinese = "请在右侧下拉选择通讯速率...", English = "Please Select The Communication Rate..." });
            data.Add("C_请在右侧下拉选择校验位", new LanguageDataBase { Chinese = "请在右侧下拉选择校验位...", English = "Please Select The Check Bit From The Drop-Down List On The Right..." });
            // Returns "Connection" in English, like "F_连接方式界面". The prefixes keep the two keys
            // apart, and each can be changed alone.
            data.Add("C_连接", new LanguageDataBase { Chinese = "连接", English = "Connection" });
            data.Add("C_断开", new LanguageDataBase { Chinese = "断开", English = "Disconnect" });
            data.Add("C_无校验", new LanguageDataBase { Chinese = "无校验", English = "No Check" });
            data.Add("C_偶校验", new LanguageDataBase { Chinese = "偶校验", English = "Even" });
            data.Add("C_奇校验", new LanguageDataBase { Chinese = "奇校验", English = "Odd" });
            data.Add("C_欢迎使用", new LanguageDataBase { Chinese = "欢迎使用", English = "Welcome" });
            data.Add("C_诺万电子电池监控系统", new LanguageDataBase { Chinese = "诺万电子电池监控系统", English = "NOVA Battery Management System" });
            data.Add("C_电池数字化管理系统", new LanguageDataBase { Chinese = "电池数字化管理系统", English = "Battery Management System" });
            data.Add("C_失败提示", new LanguageDataBase { Chinese = "失败提示", English = "Failure Prompt" });
            data.Add("C_操作异常提示", new LanguageDataBase { Chinese = "操作异常提示", English = "Abnormal Operation Prompt" });
            // This key separates its clauses with an ASCII comma, while the next key uses a
            // full-width "，". Its second underscore, after "4G", is plain key text. Each caller
            // must copy the exact characters of its own key.
            data.Add("C_4G_SN或IMEI码输入错误,请检查后重新输入", new LanguageDataBase { Chinese = "4G_SN或IMEI码输入错误,请检查后重新输入!", English = "4G_SN Or IMEI Code Input Error. Please Check And Re-enter!" });
            data.Add("C_CAN设备未正常连接，请勿重复断开", new LanguageDataBase { Chinese = "CAN设备未正常连接，请勿重复断开!", English = "CAN Device Not Connected Properly. Do Not Disconnect Repeatedly!" });
            data.Add("C_串口打开失败，请重新操作", new LanguageDataBase { Chinese = "串口打开失败，请重新操作!", English = "Serial Port Failed to Open. Please Try Again!" });
            data.Add("C_485设备已正常连接，请勿重复连接", new LanguageDataBase { Chinese = "485设备已正常连接，请勿重复连接!", English = "485 Device Connected Properly. Do Not Connect Repeatedly!" });
            data.Add("C_RS485设备未正常连接，请勿重复断开", new LanguageDataBase { Chinese = "RS485设备未正常连接，请勿重复断开!", English = "The RS485 Device is Not Connected Properly. Do Not Disconnect Repeatedly!" });
            data.Add("C_4G无线通信已正常连接，请勿重复连接", new LanguageDataBase { Chinese = "4G无线通信已正常连接，请勿重复连接!", English = "4G Wireless Communication Has Been Connected Normally. Do Not Connect Repeatedly." });
            data.Add("C_4G无线通信未正常连接，请勿重复断开", new LanguageDataBase { Chinese = "4G无线通信未正常连接，请勿重复断开!", English = "4G Wireless Communication Is Not Connected Properly. Do Not Disconnect Repeatedly." });

            // The group of keys starting "S_" begins here. Some S_ and D_ keys share the text
            // after the prefix, such as "S_循环次数" and "D_循环次数". They stay separate entries because
            // the prefixes differ.
            data.Add("S_温度", new LanguageDataBase { Chinese = "温度", English = "Temp" });
            data.Add("S_电芯温度", new LanguageDataBase { Chinese = "电芯温度", English = "Cell Temp" });
            data.Add("S_环境温度", new LanguageDataBase { Chinese = "环境温度", English = "Ambient Temp" });
            data.Add("S_MOS温度", new LanguageDataBase { Chinese = "MOS温度", English = "MOS Temp" });
            data.Add("S_温度开路", new LanguageDataBase { Chinese = "温度开路", English = "Temp Circuit Open" });
            data.Add("S_温度短路", new LanguageDataBase { Chinese = "温度短路", English = "Temp Circuit Short " });
            data.Add("S_充电", new LanguageDataBase { Chinese = "充电", English = "Charge" });
            data.Add("S_放电", new LanguageDataBase { Chinese = "放电", English = "Discharge" });
            data.Add("S_静置", new LanguageDataBase { Chinese = "静置", English = "Idle" });
            data.Add("S_电压", new LanguageDataBase { Chinese = "电压", English = "Voltage" });
            data.Add("S_电流", new LanguageDataBase { Chinese = "电流", English = "Current" });
            data.Add("S_用户编码", new LanguageDataBase { Chinese = "用户编码", English = "User Code" });
            data.Add("S_电池状态", new LanguageDataBase { Chinese = "电池状态", English = "Battery Status" });
            data.Add("S_单体串数", new LanguageDataBase { Chinese = "单体串数", English = "Cell Count" });
            data.Add("S_单体压差", new LanguageDataBase { Chinese = "单体压差", English = "Cell Voltage Gap" });
            data.Add("S_最大温差", new LanguageDataBase { Chinese = "最大温差", English = "Max Temp Diff" });
            data.Add("S_循环次数", new LanguageDataBase { Chinese = "循环次数", English = "Cycle Count" });
            data.Add("S_当前容量", new LanguageDataBase { Chinese = "当前容量", English = "Current Capacity" });
            data.Add("S_设计容量", new LanguageDataBase { Chinese = "设计容量", English = "Design Capacity" });
            data.Add("S_软件版本", new LanguageDataBase { Chinese = "固件版本", English = "Firmware Version" });
            data.Add("S_软件功能版本", new LanguageDataBase { Chinese = "软件功能版本", English = "Software Function Version" });
            data.Add("S_硬件版本", new LanguageDataBase { Chinese = "硬件版本", English = "Hardware Version" });
            data.Add("S_PCB批次", new LanguageDataBase { Chinese = "PCB批次", English = "PCB Batch" });
            data.Add("S_项目号", new LanguageDataBase { Chinese = "项目号", English = "Project Number" });
            data.Add("S_型号", new LanguageDataBase { Chinese = "型号", English = "Model" });
            data.Add("S_出厂模式", new LanguageDataBase { Chinese = "出厂模式", English = "Factory Mode" });
            data.Add("S_上位机解析精度", new LanguageDataBase { Chinese = "上位机解析精度", English = "Parsing Precision" });
            data.Add("S_绝缘阻值", new LanguageDataBase { Chinese = "绝缘阻值", English = "Insulation Resistance" });
            data.Add("S_报警级别", new LanguageDataBase { Chinese = "报警级别", English = "Alarm Level" });
            data.Add("S_累计放电容量", new LanguageDataBase { Chinese = "累计放电容量", English = "Cumulative Discharge" });
            data.Add("S_累计充电容量", new LanguageDataBase { Chinese = "累计充电容量", English = "Cumulative Charging" });
            // Some entries give the same text in both languages: "S_SOH" returns "SOH" under
            // either setting. Both members are still set, because SelectLanguage reads only the
            // member for the current language.
            data.Add("S_SOH", new LanguageDataBase { Chinese = "SOH", English = "SOH" });
            data.Add("S_IMEI", new LanguageDataBase { Chinese = "IMEI", English = "IMEI" });
            data.Add("S_ICCID", new LanguageDataBase { Chinese = "ICCID", English = "ICCID" });
            data.Add("S_最大单体位置", new LanguageDataBase { Chinese = "最大单体位置", English = "Max Cell Position" });
            data.Add("S_最小单体位置", new LanguageDataBase { Chinese = "最小单体位置", English = "Min Cell Position" });
            data.Add("S_最大温度位置", new LanguageDataBase { Chinese = "最大温度位置", English = "Max Temp Position" });
            data.Add("S_最小温度位置", new LanguageDataBase { Chinese = "最小温度位置", English = "Min Temp Position" });
            data.Add("S_总压过低", new LanguageDataBase { Chinese = "总压过低", English = "Total Voltage Undervoltage" });
            data.Add("S_总压过高", new LanguageDataBase { Chinese = "总压过高", English = "Total Voltage Overvoltage" });
            data.Add("S_单体过低", new LanguageDataBase { Chinese = "单体过低", English = "Cell Undervoltage" });
            data.Add("S_单体过高", new LanguageDataBase { Chinese = "单体过高", English = "Cell Overvoltage" });
            data.Add("S_环境高温", new LanguageDataBase { Chinese = "环境高温", English = "Ambient Over-temperature" });
            data.Add("S_环境低温", new LanguageDataBase { Chinese = "环境低温", English = "Ambient Under-temperature" });
            data.Add("S_放电过流", new LanguageDataBase { Chinese = "放电过流", English = "Discharge Overcurrent" });
            data.Add("S_充电过流", new LanguageDataBase { Chinese = "充电过流", English = "Charge Overcurrent" });
            data.Add("S_SOC低", new LanguageDataBase { Chinese = "SOC低", English = "Low SOC" });
            // Its Chinese value is the same as that of "S_单体压差". Its key has extra text, so the
            // two entries stay separate, and each returns its own English text.
            data.Add("S_单体压差报警", new LanguageDataBase { Chinese = "单体压差", English = "Cell Voltage Imbalance Alarm" });
            data.Add("S_断线检测", new LanguageDataBase { Chinese = "断线检测", English = "Open Circuit Detection" });
            data.Add("S_充电高温", new LanguageDataBase { Chinese = "充电高温", English = "Charge Over-temperature" });
            data.Add("S_充电低温", new LanguageDataBase { Chinese = "充电低温", English = "Charge Under-temperature" });
            data.Add("S_放电高温", new LanguageDataBase { Chinese = "放电高温", English = "Discharge Over-temperature" });
            data.Add("S_放电低温", new LanguageDataBase { Chinese = "放电低温", English = "Discharge Under-temperature" });
            data.Add("S_短路", new LanguageDataBase { Chinese = "短路", English = "Short Circuit" });
            data.Add("S_MOS高温", new LanguageDataBase { Chinese = "MOS高温", English = "MOSFET Over-temperature" });
            data.Add("S_进水", new LanguageDataBase { Chinese = "进水", English = "Water Intrusion" });
            data.Add("S_闲置", new LanguageDataBase { Chinese = "闲置", English = "Idle State" });
            data.Add("S_离线", new LanguageDataBase { Chinese = "离线", English = "Offline" });
            data.Add("S_电子围栏", new LanguageDataBase { Chinese = "电子围栏", English = "Geofencing" });
            data.Add("S_开盖", new LanguageDataBase { Chinese = "开盖", English = "Enclosure Open" });
            data.Add("S_项目名称", new LanguageDataBase { Chinese = "项目名称", English = "Item Name" });
            data.Add("S_数据", new LanguageDataBase { Chinese = "数据", English = "Value" });

            data.Add("S_电压信息", new LanguageDataBase { Chinese = "电压信息", English = "Cell Data" });
            data.Add("S_单体名称", new LanguageDataBase { Chinese = "单体名称", English = "Cell Name" });
            // The parentheses and the unit are part of the key. "S_数据(mV)" must be passed with
            // these ASCII parentheses, and "S_数据" without them is a different key.
            data.Add("S_数据(mV)", new LanguageDataBase { Chinese = "数据(mV)", English = "Data(mV)" });
            data.Add("S_备注", new LanguageDataBase { Chinese = "备注", English = "Comment" });

            data.Add("S_温度信息", new LanguageDataBase { Chinese = "温度信息", English = "Temp Data" });
            data.Add("S_温度名称", new LanguageDataBase { Chinese = "温度名称", English = "Temp Name" });
            // The degree sign "℃" is a single character in this key. A caller that writes "°C" as
            // two characters passes a different key and gets "".
            data.Add("S_数值(℃)", new LanguageDataBase { Chinese = "数值(℃)", English = "Data(℃)" });

            // Underscores after the first have no meaning to the lookup. "S_状态信息_主页" is matched as
            // one whole string, and it returns the same Chinese text as "F_状态信息".
            data.Add("S_状态信息_主页", new LanguageDataBase { Chinese = "状态信息", English = "Status Data" });
            data.Add("S_输入状态", new LanguageDataBase { Chinese = "输入状态", English = "Input Status" });
            data.Add("S_充电器检测", new LanguageDataBase { Chinese = "充电器检测", English = "Detection Of Charger" });
            data.Add("S_负载检测", new LanguageDataBase { Chinese = "负载检测", English = "Detection Of Load" });
            data.Add("S_开关检测", new LanguageDataBase { Chinese = "DET-D检测", English = "DET-D检测" });
            data.Add("S_DI检测", new LanguageDataBase { Chinese = "充电器协议检测", English = "充电器协议检测" });
            data.Add("S_通信唤醒检测", new LanguageDataBase { Chinese = "DET-C检测", English = "DET-C检测" });
            data.Add("S_显示屏开关检测", new LanguageDataBase { Chinese = "并机ID检测", English = "并机ID检测" });
            data.Add("S_远程控制充电MOS状态", new LanguageDataBase { Chinese = "远程控制-允许充电", English = "Remote Control Charging MOS status" });
            data.Add("S_远程控制放电MOS状态", new LanguageDataBase { Chinese = "远程控制-允许放电", English = "Remote Control Discharge MOS status" });
            data.Add("S_输出状态", new LanguageDataBase { Chinese = "输出状态", English = "MOS Status" });
            // In English it returns "Charge", the same text as "S_充电". The Chinese values differ,
            // "充电MOS" against "充电".
            data.Add("S_充电MOS", new LanguageDataBase { Chinese = "充电MOS", English = "Charge" });
            data.Add("S_放电MOS", new LanguageDataBase { Chinese = "放电MOS", English = "Discharge" });
            data.Add("S_预充MOS", new LanguageDataBase { Chinese = "预充MOS", English = "Precharge" });
            data.Add("S_加热MOS", new LanguageDataBase { Chinese = "加热MOS", English = "Hot" });
            data.Add("S_报警状态", new LanguageDataBase { Chinese = "报警状态", English = "Alarm Status" });
            data.Add("S_无报警", new LanguageDataBase { Chinese = "无报警", English = "No Alarm" });


            // The group of keys starting "D_" begins here. Keys in this group can contain a slash,
            // parentheses or a colon, as in "D_工厂模式/pack编码" and "D_单体采样校准(单位:mV)". Each of these
            // characters must match exactly.
            data.Add("D_获取单体", new LanguageDataBase { Chinese = "获取单体", English = "Get Cell" });
            data.Add("D_SOC", new LanguageDataBase { Chinese = "SOC", English = "SOC" });
            data.Add("D_工厂模式/pack编码", new LanguageDataBase { Chinese = "工厂模式/pack编码", English = "Factory Pattern/Pack Code" });
            data.Add("D_循环次数", new LanguageDataBase { Chinese = "循环次数", English = "Cycle Count" });
            data.Add("D_充电电流K", new LanguageDataBase { Chinese = "充电电流K", English = "Charging Current K" });
            data.Add("D_放电电流K", new LanguageDataBase { Chinese = "放电电流K", English = "Discharging Current K" });
            data.Add("D_RTC时间", new LanguageDataBase { Chinese = "RTC时间", English = "RTC Time" });
            data.Add("D_设计容量", new LanguageDataBase { Chinese = "设计容量", English = "Design Capacity" });
            data.Add("D_电池类型设置", new LanguageDataBase { Chinese = "电池类型设置", English = "Battery Type Setting" });
            data.Add("D_电池串数设置", new LanguageDataBase { Chinese = "电池串数设置", English = "Battery Series Count Setting" });
            data.Add("D_电柜协议类型", new LanguageDataBase { Chinese = "电柜协议类型", English = "Cabinet Protocol Type " });
            data.Add("D_控制器协议", new LanguageDataBase { Chinese = "控制器协议", English = "Controller Protocol " });
            data.Add("D_中控协议类型", new LanguageDataBase { Chinese = "中控协议类型", English = "Central Control Protocol Type" });
            data.Add("D_SN", new LanguageDataBase { Chinese = "SN", English = "SN" });
            data.Add("D_批次", new LanguageDataBase { Chinese = "批次", English = "Batch " });
            data.Add("D_BMS在柜功耗", new LanguageDataBase { Chinese = "BMS在柜功耗", English = "BMS Power Consumption in Cabinet" });
            data.Add("D_BMS在车功耗", new LanguageDataBase { Chinese = "BMS在车功耗", English = "BMS Power Consumption in Vehicle" });
            data.Add("D_BMS空载功耗", new LanguageDataBase { Chinese = "BMS空载功耗", English = "BMS No-Load Power Consumption" });
            data.Add("D_拨码开关方式", new LanguageDataBase { Chinese = "拨码开关方式", English = "DIP Switch Mode " });
            data.Add("D_充电电流校准", new LanguageDataBase { Chinese = "充电电流校准", English = "Charging Current Calibration" });
            data.Add("D_放电电流校准", new LanguageDataBase { Chinese = "放电电流校准", English = "Discharging Current Calibration" });
            data.Add("D_数据更新成功", new LanguageDataBase { Chinese = "数据更新成功", English = "Data Update Succeeded" });
            data.Add("D_暂未设置", new LanguageDataBase { Chinese = "暂未设置", English = "Not Set" });
            // "D_工厂模式" and "D_非工厂模式" differ by one character inside the key. The lookup compares
            // every character, so neither key matches the other.
            data.Add("D_工厂模式", new LanguageDataBase { Chinese = "工厂模式", English = "Factory Mode" });
            data.Add("D_非工厂模式", new LanguageDataBase { Chinese = "非工厂模式", English = "Non-Factory Mode" });
            data.Add("D_MAC地址", new LanguageDataBase { Chinese = "MAC地址", English = "MAC Address" });
            data.Add("D_电池编码", new LanguageDataBase { Chinese = "电池编码", English = "Battery Code" });
            data.Add("D_用户SN", new LanguageDataBase { Chinese = "用户SN", English = "User SN" });
            data.Add("D_单体采样校准(单位:mV)", new LanguageDataBase { Chinese = "单体采样校准(单位:mV)", English = "Cell Collect Correct(unit:mV)" });
            data.Add("D_单体", new LanguageDataBase { Chinese = "单体", English = "Cell" });
            data.Add("D_采集值", new LanguageDataBase { Chinese = "采集值", English = "Collect Data" });
            data.Add("D_校准值", new LanguageDataBase { Chinese = "校准值", English = "Correct Data" });
            data.Add("D_校准", new LanguageDataBase { Chinese = "校准", English = "Correct" });
            data.Add("D_电流静态标定", new LanguageDataBase { Chinese = "电流静态标定", English = "Static Correct" });
            data.Add("D_预留", new LanguageDataBase { Chinese = "预留", English = "Reserved" });
            data.Add("D_基本参数设置", new LanguageDataBase { Chinese = "基本参数设置", English = "Basic Parameter Setting" });
            data.Add("D_项目", new LanguageDataBase { Chinese = "项目", English = "Item" });
            data.Add("D_项目值", new LanguageDataBase { Chinese = "项目值", English = "Item Value" });
            data.Add("D_快捷按钮", new LanguageDataBase { Chinese = "快捷按钮", English = "Shortcut Button" });
            data.Add("D_数据一键更新", new LanguageDataBase { Chinese = "数据一键更新", English = "One-click Data Update" });
            data.Add("D_单体电压一键校准", new LanguageDataBase { Chinese = "单体电压一键校准", English = "Single Voltage One-key Correct" });
            data.Add("D_复位", new LanguageDataBase { Chinese = "复位", English = "Reset" });
            data.Add("D_关机", new LanguageDataBase { Chinese = "关机", English = "Shutdown" });
            data.Add("D_设置", new LanguageDataBase { Chinese = "设置", English = "Set" });
            data.Add("D_读取", new LanguageDataBase { Chinese = "读取", English = "Get" });

            // These entries name battery chemistries, and the entries that follow name protocols.
            // A new choice needs a new entry whose key is not used anywhere else in this
            // constructor.
            data.Add("D_铅酸", new LanguageDataBase { Chinese = "铅酸", English = "Lead-Acid" });
            data.Add("D_镍氢", new LanguageDataBase { Chinese = "镍氢", English = "Nickel-Metal Hydride" });
            data.Add("D_磷酸铁锂", new LanguageDataBase { Chinese = "磷酸铁锂", English = "Lithium Iron Phosphate" });
            data.Add("D_锰酸锂", new LanguageDataBase { Chinese = "锰酸锂", English = "Lithium Manganate" });
            data.Add("D_钴酸锂", new LanguageDataBase { Chinese = "钴酸锂", English = "Lithium Cobalt Oxide" });
            data.Add("D_三元", new LanguageDataBase { Chinese = "三元", English = "Ternary" });
            data.Add("D_聚合物", new LanguageDataBase { Chinese = "聚合物", English = "Polymer" });
            data.Add("D_钛酸锂", new LanguageDataBase { Chinese = "钛酸锂", English = "Lithium Titanate" });
            data.Add("D_钠离子", new LanguageDataBase { Chinese = "钠离子", English = "Sodium Ion" });
            data.Add("D_盲充无协议", new LanguageDataBase { Chinese = "盲充无协议", English = "Blind Charging (No Protocol)" });
            data.Add("D_云酷铁塔V1.1", new LanguageDataBase { Chinese = "云酷铁塔V1.1", English = "云酷铁塔V1.1" });
            data.Add("D_铁塔V2.0", new LanguageDataBase { Chinese = "铁塔V2.0", English = "铁塔V2.0" });
            data.Add("D_铁塔V3.0", new LanguageDataBase { Chinese = "铁塔V3.0", English = "铁塔V3.0" });
            data.Add("D_客户定制协议-CJ41-01", new LanguageDataBase { Chinese = "客户定制协议-CJ41-01", English = "Customer Customized Protocol - CJ41-01" });

            // The key keeps the trailing "..." of the sentence, so callers must pass all three
            // dots. Without them the lookup misses and returns "".
            data.Add("P_一级报警参数正在获取中，稍后返回获取结果，请稍等...", new LanguageDataBase { Chinese = "一级报警参数正在获取中，稍后返回获取结果，请稍等... ", English = "The First-Level Alarm Parameters Are Being Retrieved. The Result Will Be Returned Shortly. Please Wait..." });
            data.Add("P_参数读取", new LanguageDataBase { Chinese = "参数读取 ", English = "Parameter Reading" });
            data.Add("P_短路电流", new LanguageDataBase { Chinese = "短路电流(A) ", English = "Short-Circuit Current (A)" });
            // The unit appears only in the value. Key "P_短路时延" returns "短路时延(us)" in Chinese and
            // "Short-Circuit Delay (us)" in English.
            data.Add("P_短路时延", new LanguageDataBase { Chinese = "短路时延(us)", English = "Short-Circuit Delay (us)" });
            data.Add("P_放电硬件过流电流", new LanguageDataBase { Chinese = "放电硬件过流电流(A)", English = "Discharge Hardware Overcurrent(A)" });
            data.Add("P_放电硬件过流延时", new LanguageDataBase { Chinese = "放电硬件过流延时(ms)", English = "Discharge Hardware Overcurrent Delay(ms)" });
            data.Add("P_报警/保护", new LanguageDataBase { Chinese = "报警/保护", English = "Alarm/Protection" });
            // These P_ keys have F_ keys with the same text, such as "P_密码" and "F_密码" further
            // down. Each prefix gives a separate entry with its own values.
            data.Add("P_登录", new LanguageDataBase { Chinese = "登录", English = "Login" });
            data.Add("P_账户", new LanguageDataBase { Chinese = "账户", English = "Account" });
            data.Add("P_密码", new LanguageDataBase { Chinese = "密码", English = "Password" });

            // More F_ keys follow here, after other prefixes. Their place in the constructor does
            // not affect lookups. A new key must still differ from every other key, for example
            // "F_4G软件版本" and "SG_4G软件版本", which differ only in the prefix.
            data.Add("F_BMS软件版本", new LanguageDataBase { Chinese = "BMS软件版本", English = "BMS Software Version" });
            data.Add("F_4G软件版本", new LanguageDataBase { Chinese = "4G软件版本", English = "4G Software Version" });
            data.Add("F_保护板固件升级", new LanguageDataBase { Chinese = "保护板固件升级", English = "Protection Board Firmware Upgrade" });
            data.Add("F_4G固件升级", new LanguageDataBase { Chinese = "4G固件升级", English = "4G Firmware Upgrade" });
            data.Add("F_服务器地址", new LanguageDataBase { Chinese = "服务器地址", English = "Server Address" });
            data.Add("F_固件路径", new LanguageDataBase { Chinese = "固件路径", English = "Firmware Path" });
            data.Add("F_用户名", new LanguageDataBase { Chinese = "用户名", English = "Username" });
            data.Add("F_密码", new LanguageDataBase { Chinese = "密码", English = "Password" });
            data.Add("F_更新中", new LanguageDataBase { Chinese = "更新中", English = "Updating" });
            data.Add("F_随时更新", new LanguageDataBase { Chinese = "随时更新", English = "Any Time" });
            data.Add("F_单击更新", new LanguageDataBase { Chinese = "单击更新", English = "Update" });
            data.Add("F_更新进度", new LanguageDataBase { Chinese = "更新进度", English = "Progress" });

            data.Add("F_基本信息", new LanguageDataBase { Chinese = "基本信息", English = "Base Info" });
            // The prefix "Se_" is mixed case. "Se_项目号" and "S_项目号" are different keys, and
            // "SE_项目号" would match neither.
            data.Add("Se_选择项目号", new LanguageDataBase { Chinese = "选择项目号", English = "Select The Project Number" });
            data.Add("Se_项目号", new LanguageDataBase { Chinese = "项目号", English = "Project Number" });
            data.Add("Se_服务器选择", new LanguageDataBase { Chinese = "服务器选择", English = "Server Selection" });
            // "Se_i服务器" and "Se_s服务器" differ by one lowercase letter. Case-sensitive matching
            // keeps them apart, and an uppercase letter in its place matches neither.
            data.Add("Se_i服务器", new LanguageDataBase { Chinese = "i服务器", English = "I Server" });
            data.Add("Se_s服务器", new LanguageDataBase { Chinese = "s服务器", English = "S Server" });

            // Has the same Chinese text as "F_基本控制" but a different English text, "Basic Control"
            // against "Basic Ctrl". The key a caller chooses decides which English wording
            // appears.
            data.Add("SC_基本控制", new LanguageDataBase { Chinese = "基本控制", English = "Basic Control" });
            data.Add("SC_关机", new LanguageDataBase { Chinese = "关机", English = "Power Off" });
            data.Add("SC_4G查询是否在线", new LanguageDataBase { Chinese = "4G查询是否在线", English = "Check If 4G Is Online" });
            data.Add("SC_蜂鸣器", new LanguageDataBase { Chinese = "蜂鸣器", English = "Buzzer" });
            data.Add("SC_蜂鸣器开", new LanguageDataBase { Chinese = "蜂鸣器开", English = "Buzzer on" });
            data.Add("SC_蜂鸣器关", new LanguageDataBase { Chinese = "蜂鸣器关", English = "Buzzer off" });
            data.Add("SC_蜂鸣器状态查询", new LanguageDataBase { Chinese = "蜂鸣器状态查询", English = "Buzzer Status Check" });
            data.Add("SC_均衡功能控制", new LanguageDataBase { Chinese = "均衡功能控制", English = "Balancing Function Control" });
            data.Add("SC_均衡", new LanguageDataBase { Chinese = "均衡", English = "Balancing" });
            // The key text after "SC_" is a single character. The lookup needs the prefix, so "开"
            // alone returns "".
            data.Add("SC_开", new LanguageDataBase { Chinese = "开", English = "Open" });
            data.Add("SC_关", new LanguageDataBase { Chinese = "关", English = "Close" });
            data.Add("SC_驱动", new LanguageDataBase { Chinese = "驱动", English = "Driver" });

            // SG_ keys start here and share their text with some SGL_ keys below, such as
            // "SG_信号强度" and "SGL_信号强度". Whole-key matching keeps them separate, and neither prefix
            // matches the other.
            data.Add("SG_4G通讯基本信息", new LanguageDataBase { Chinese = "4G通讯基本信息", English = "Basic Information of 4G Communication" });
            data.Add("SG_基础数据", new LanguageDataBase { Chinese = "基础数据", English = "Basic Data" });
            data.Add("SG_外部平台", new LanguageDataBase { Chinese = "外部平台", English = "External Platform" });
            data.Add("SG_读取", new LanguageDataBase { Chinese = "读取", English = "Get" });
            data.Add("SG_设置", new LanguageDataBase { Chinese = "设置", English = "Set" });
            data.Add("SG_清除", new LanguageDataBase { Chinese = "清除", English = "Clear" });
            data.Add("SG_4G软件版本", new LanguageDataBase { Chinese = "4G软件版本", English = "4G Software Version" });
            data.Add("SG_小版本", new LanguageDataBase { Chinese = "小版本", English = "Minor Version" });
            data.Add("SG_硬件版本", new LanguageDataBase { Chinese = "硬件版本", English = "Hardware Version" });
            data.Add("SG_4G模组型号", new LanguageDataBase { Chinese = "4G模组型号", English = "4G Module Model" });
            data.Add("SG_信号强度", new LanguageDataBase { Chinese = "信号强度", English = "Signal Strength" });
            data.Add("SG_卫星个数", new LanguageDataBase { Chinese = "卫星个数", English = "Number Of Satellites" });
            // These come in the opposite order to "SC_开" and "SC_关" above. The order of Add calls
            // has no effect on the result.
            data.Add("SG_关", new LanguageDataBase { Chinese = "关", English = "Close" });
            data.Add("SG_开", new LanguageDataBase { Chinese = "开", English = "Open" });
            data.Add("SG_获取数据", new LanguageDataBase { Chinese = "获取数据", English = "Acquire Data" });
            data.Add("SG_项目名称", new LanguageDataBase { Chinese = "项目名称", English = "Project Name" });
            data.Add("SG_数据", new LanguageDataBase { Chinese = "数据", English = "Data" });

            // SGL_ keys start here. A new SGL_ key only has to differ from every other key in the
            // whole constructor, not just from those in this group.
            data.Add("SGL_当前定位状态", new LanguageDataBase { Chinese = "当前定位状态", English = "Current Positioning Status" });
            data.Add("SGL_当前定位不可用", new LanguageDataBase { Chinese = "当前定位不可用", English = "Current Positioning Is Unavailable" });
            data.Add("SGL_GPS定位可用", new LanguageDataBase { Chinese = "GPS定位可用", English = "GPS Positioning Is Available" });
            data.Add("SGL_历史定位", new LanguageDataBase { Chinese = "历史定位", English = "Historical Positioning" });
            data.Add("SGL_基本信息", new LanguageDataBase { Chinese = "基本信息", English = "Basic Information" });
            data.Add("SGL_信号强度", new LanguageDataBase { Chinese = "信号强度", English = "Signal Strength" });
            data.Add("SGL_卫星数", new LanguageDataBase { Chinese = "卫星数", English = "Satellite Count" });
            data.Add("SGL_设备经度", new LanguageDataBase { Chinese = "设备经度", English = "Longitude" });
            data.Add("SGL_设备纬度", new LanguageDataBase { Chinese = "设备纬度", English = "Latitude" });

            // This key is a full sentence with an ASCII comma after "恭喜您", full-width commas later
            // and a space before "Record". A caller must pass it character for character, and
            // copying it from this line keeps the two equal.
            data.Add("H_恭喜您,历史报警数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看", new LanguageDataBase { Chinese = "恭喜您,历史报警数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看", English = "Congratulations! The Historical Alarm Data Has Been Read Successfully. The Data Has Been Saved In The Record Folder Under The Program's Running Path. Please Check It." });
            data.Add("H_恭喜您,历史运行数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看", new LanguageDataBase { Chinese = "恭喜您,历史运行数据读取成功，数据已保存在程序运行路径下的 Record文件夹下，请您查看", English = "Congratulations! The Historical Operation Data Has Been Read Successfully. The Data Has Been Saved In The Record Folder Under The Program's Running Path. Please Check It." });
            data.Add("H_很抱歉，BMS_SN设置失败", new LanguageDataBase { Chinese = "很抱歉，BMS_SN设置失败", English = "We're Sorry, the BMS_SN Setting Failed." });

            data.Add("M_MQTT连接成功", new LanguageDataBase { Chinese = "MQTT连接成功", English = "MQTT Connection Successful" });
            // The same Chinese text also appears under the "C_" and "CAN_" prefixes. These are
            // separate entries, so changing this value leaves the others as they are.
            data.Add("M_成功提示", new LanguageDataBase { Chinese = "成功提示", English = "Success Prompt" });
            data.Add("M_失败提示", new LanguageDataBase { Chinese = "失败提示", English = "Failure Prompt" });
            data.Add("M_设置成功", new LanguageDataBase { Chinese = "设置成功", English = "Settings Successful" });

            // This key has an ASCII comma after "恭喜您" and a full-width comma later. Both must
            // match exactly.
            data.Add("M_恭喜您,4G板固件更新成功，4G板即将复位重启", new LanguageDataBase { Chinese = "恭喜您,4G板固件更新成功，4G板即将复位重启", English = "Congratulations! The 4G Board Firmware Update Has Been successful, And The 4G Board Will Reset And Restart Shortly." });
            data.Add("M_很抱歉，底板当前未处于充电状态，暂时无法更新，请稍后重试", new LanguageDataBase { Chinese = "很抱歉，底板当前未处于充电状态，暂时无法更新，请稍后重试", English = "We're Sorry, The Base Board Is Not Currently In A Charging State. The Update Is Temporarily Unavailable. Please Try Again Later." });
            data.Add("M_端口设置成功", new LanguageDataBase { Chinese = "端口设置成功", English = "Port Settings Successful" });
            data.Add("M_蜂鸣器指令执行成功", new LanguageDataBase { Chinese = "蜂鸣器指令执行成功", English = "Buzzer Command Execution Successful" });


            // CAN_ keys start here. "CAN_成功提示" and "M_成功提示" are different keys with the same
            // values.
            data.Add("CAN_成功提示", new LanguageDataBase { Chinese = "成功提示", English = "Success Prompt" });
            data.Add("CAN_失败提示", new LanguageDataBase { Chinese = "失败提示", English = "Failure Prompt" });
            data.Add("CAN_节单体校准成功", new LanguageDataBase { Chinese = "节单体校准成功", English = "Cell Monomer Calibration Successful" });
            data.Add("CAN_节单体校准失败", new LanguageDataBase { Chinese = "节单体校准失败", English = "Cell Monomer Calibration Failed" });

            // UCAN_ keys begin with "U", so they never equal a "CAN_" key, even though "CAN_"
            // appears inside them.
            data.Add("UCAN_发送启动命令", new LanguageDataBase { Chinese = "发送启动命令", English = "Send the start command" });
            data.Add("UCAN_请求无应答，请检测连接及设置", new LanguageDataBase { Chinese = "请求无应答，请检测连接及设置", English = "No response to the request. Please check the connection and settings." });
            data.Add("UCAN_读取文件大小", new LanguageDataBase { Chinese = "读取文件大小", English = "Read the file size" });
            data.Add("UCAN_读取文件大小失败", new LanguageDataBase { Chinese = "读取文件大小失败", English = "Failed to read the file size" });
            // The Chinese value ends with "..." but the key does not: "UCAN_发送数据" returns
            // "发送数据..." in Chinese.
            data.Add("UCAN_发送数据", new LanguageDataBase { Chinese = "发送数据...", English = "Sending data" });
            data.Add("UCAN_下载文件失败", new LanguageDataBase { Chinese = "下载文件失败...", English = "Failed to download the file" });
            data.Add("UCAN_更新完成", new LanguageDataBase { Chinese = "更新完成...", English = "Update completed" });

            // Keys in the U485_ group leave out the trailing "..." that their Chinese values
            // carry. A caller that adds the dots gets "".
            data.Add("U485_正在请求电池进入更新模式", new LanguageDataBase { Chinese = "正在请求电池进入更新模式...", English = "The battery is being requested to enter update mode" });
            data.Add("U485_电池已应答，即将发送文件名称及大小", new LanguageDataBase { Chinese = "电池已应答，即将发送文件名称及大小...", English = "Battery answered. File name and size about to be sent" });
            data.Add("U485_电池已应答，即将发送文件", new LanguageDataBase { Chinese = "电池已应答，即将发送文件...", English = "Battery answered. File is about to be sent..." });
            data.Add("U485_固件更新开始", new LanguageDataBase { Chinese = "固件更新开始...", English = "Firmware update starts..." });
            // This key uses an ASCII comma before "请稍等". The same words typed with a full-width
            // comma form another key.
            data.Add("U485_固件正在校验中,请稍等", new LanguageDataBase { Chinese = "固件正在校验中,请稍等...", English = "Please wait for a moment while the firmware is being verified..." });
            data.Add("U485_固件更新中,请稍等", new LanguageDataBase { Chinese = "固件更新中,请稍等...", English = "Firmware update, please wait..." });
            data.Add("U485_固件校验成功,即将进入复位", new LanguageDataBase { Chinese = "固件校验成功,即将进入复位...", English = "Firmware verification is successful. Reset is about to begin..." });
            data.Add("U485_固件更新成功", new LanguageDataBase { Chinese = "固件更新成功...", English = "Firmware update succeeded" });

            // U4G_ keys start here. "U4G_失败提示" sits beside the C_, M_ and CAN_ failure keys and
            // has its own values.
            data.Add("U4G_失败提示", new LanguageDataBase { Chinese = "失败提示...", English = "Failure Prompt" });
            // This key contains a full-width comma. Its Chinese value adds "..." at the end, which
            // the key leaves out.
            data.Add("U4G_保护板固件正在更新中，请勿重复点击", new LanguageDataBase { Chinese = "保护板固件正在更新中，请勿重复点击...", English = "The BMS firmware is being updated. Please do not click repeatedly." });
            data.Add("U4G_保护板固件正在更新中，稍后返回更新结果，请耐心等待", new LanguageDataBase { Chinese = "保护板固件正在更新中，稍后返回更新结果，请耐心等待...", English = "The BMS firmware is being updated. The update result will be returned later. Please wait patiently." });
            data.Add("U4G_4G固件正在更新中，请勿重复点击", new LanguageDataBase { Chinese = "4G固件正在更新中，请勿重复点击...", English = "The 4G firmware is being updated. Please do not click repeatedly." });

            // Z_ keys start here. "Z_参数读取" and "P_参数读取" share their key text after the prefix but
            // have separate values.
            data.Add("Z_参数读取", new LanguageDataBase { Chinese = "参数读取", English = "Parameter Reading" });
            data.Add("Z_恢复出厂", new LanguageDataBase { Chinese = "恢复出厂", English = "Restore Factory Settings" });
            data.Add("Z_恢复出厂参数", new LanguageDataBase { Chinese = "恢复出厂参数", English = "Restore Factory Parameters" });
            data.Add("Z_型号", new LanguageDataBase { Chinese = "型号", English = "Model" });
            data.Add("Z_类型", new LanguageDataBase { Chinese = "类型", English = "Type" });
            data.Add("Z_版本", new LanguageDataBase { Chinese = "版本", English = "Version" });
            data.Add("Z_时间", new LanguageDataBase { Chinese = "时间", English = "Time" });
            // "Z_恢复出厂所有参数", "Z_恢复出厂系统参数" and "Z_恢复出厂保护参数" all begin with the key "Z_恢复出厂".
            // Whole-key matching keeps each one separate.
            data.Add("Z_恢复出厂所有参数", new LanguageDataBase { Chinese = "恢复出厂所有参数", English = "Restore All Factory Params" });
            data.Add("Z_恢复出厂系统参数", new LanguageDataBase { Chinese = "恢复出厂系统参数", English = "Restore Factory System Params" });
            data.Add("Z_恢复出厂保护参数", new LanguageDataBase { Chinese = "恢复出厂保护参数", English = "Restore Factory Protection Params" });
            data.Add("Z_用户自定义", new LanguageDataBase { Chinese = "用户自定义", English = "User Defined" });
            data.Add("Z_出厂参数", new LanguageDataBase { Chinese = "出厂参数", English = "Factory Parameters" });
            data.Add("Z_客户定制", new LanguageDataBase { Chinese = "客户定制", English = "Customer Customized" });
            // New entries belong above the assignment below, so that they are in the table before
            // it becomes reachable through languageDictionary.
            data.Add("Z_出厂参数设置", new LanguageDataBase { Chinese = "出厂参数设置", English = "Factory Parameter Settings" });




            // Assigned last, so languageDictionary is either null, if construction failed, or fully
            // filled, never partly filled. The field is public and static, so any code can replace
            // it or add entries after this point. SelectLanguage reads whatever it holds at call
            // time.
            languageDictionary = data;
        }
    }
}
