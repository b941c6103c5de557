using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 均衡板信息
    /// </summary>
    public partial class BalanceInfo : UIPage
    {
        public static BalanceInfo balanceInfo;
        public UITextBox Txt均衡状态, Txt设备ID, Txt软件版本, Txt故障状态, Txt均衡IC数量, TxtIC1温度, TxtIC2温度, TxtIC3温度, TxtIC4温度,
            Txt均衡板均衡状态, Txt组间平衡阈值, Txt组内平衡阈值, Txt均衡板均衡电流, Txt均衡板看门狗状态;

        public string AlarmStr(int value) { return ""; }
        public string BalanceStatusStr(int value) { return ""; }
        public string BalanceCurStr(int value) { return ""; }
        public string DogStr(int value) { return ""; }
    }
}
