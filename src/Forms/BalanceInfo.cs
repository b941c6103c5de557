/*
 * Builds a read-only page of labelled text boxes for balance-board values and exposes them, along
 * with formatting helpers, through the static balanceInfo reference. The constructor creates a
 * two-column table and fills it one row per AddRow call, keeping each text box in a public field.
 * The string helpers turn raw integers into bit lists, an alarm text or a milliamp value for those
 * boxes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BradaVex.Class;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 均衡板信息: CircularBuffer 把 0x85 帧的各字写入这些文本框。
    /// </summary>
    public partial class BalanceInfo : UIPage
    {
        /// <summary>
        /// Every constructor call sets this, so it points at the most recently created page; it
        /// stays null until one is built.
        /// </summary>
        public static BalanceInfo balanceInfo;
        public UITextBox Txt均衡状态, Txt设备ID, Txt软件版本, Txt故障状态, Txt均衡IC数量, TxtIC1温度, TxtIC2温度, TxtIC3温度, TxtIC4温度,
            Txt均衡板均衡状态, Txt组间平衡阈值, Txt组内平衡阈值, Txt均衡板均衡电流, Txt均衡板看门狗状态;

        public BalanceInfo()
        {
            balanceInfo = this;
            Text = Language.SelectLanguage("SC_均衡");
            // With two columns and controls added in label-then-box pairs, each AddRow call fills
            // exactly one row, and AutoSize lets the table grow as rows are added.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            Controls.Add(table);
            Txt均衡状态 = AddRow(table, "均衡状态");
            Txt设备ID = AddRow(table, "设备ID");
            Txt软件版本 = AddRow(table, "软件版本");
            Txt故障状态 = AddRow(table, "故障状态");
            Txt均衡IC数量 = AddRow(table, "均衡IC数量");
            TxtIC1温度 = AddRow(table, "IC1温度(℃)");
            TxtIC2温度 = AddRow(table, "IC2温度(℃)");
            TxtIC3温度 = AddRow(table, "IC3温度(℃)");
            TxtIC4温度 = AddRow(table, "IC4温度(℃)");
            Txt均衡板均衡状态 = AddRow(table, "均衡板均衡状态");
            Txt组间平衡阈值 = AddRow(table, "组间平衡阈值");
            Txt组内平衡阈值 = AddRow(table, "组内平衡阈值");
            Txt均衡板均衡电流 = AddRow(table, "均衡板均衡电流");
            Txt均衡板看门狗状态 = AddRow(table, "均衡板看门狗状态");
        }

        private static UITextBox AddRow(TableLayoutPanel table, string name)
        {
            // Anchoring left keeps the caption against the left edge of its cell instead of
            // centred.
            table.Controls.Add(new UILabel { Text = name, AutoSize = true, Anchor = AnchorStyles.Left });
            // ReadOnly stops user edits; the shown text changes only when code assigns these
            // public boxes.
            UITextBox box = new UITextBox { ReadOnly = true, Width = 240 };
            table.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// 置位的位，如 "Bit0,Bit3"；无置位时为 "-"。
        /// </summary>
        private static string SetBits(int value)
        {
            List<string> bits = new List<string>();
            for (int i = 0; i < 16; i++)
            {
                // Only bits 0 to 15 are tested, so 0x8001 gives "Bit0,Bit15" while 0x10000 gives
                // "-".
                if (((value >> i) & 1) == 1) bits.Add($"Bit{i}");
            }
            // AlarmStr selects its no-alarm text only for zero, so a nonzero value with no bit set
            // in 0–15, such as 0x10000, shows "-" there instead.
            return bits.Count == 0 ? "-" : string.Join(",", bits);
        }

        /// <summary>
        /// 故障状态: 无故障时为"无报警"，否则为置位的位。
        /// </summary>
        public string AlarmStr(int value) { return value == 0 ? Language.SelectLanguage("S_无报警") : SetBits(value); }
        /// <summary>
        /// 均衡状态: 置位的位。
        /// </summary>
        public string BalanceStatusStr(int value) { return SetBits(value); }
        /// <summary>
        /// 均衡电流，单位 mA。
        /// </summary>
        public string BalanceCurStr(int value) { return $"{value} mA"; }
        /// <summary>
        /// 看门狗状态: 置位的位。
        /// </summary>
        public string DogStr(int value) { return SetBits(value); }
    }
}
