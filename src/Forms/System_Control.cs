using System.Collections.Generic;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 系统控制
    /// </summary>
    public partial class System_Control : UIPage
    {
        public static System_Control system_Control;
        public UILabel Buzzer = new UILabel();
        public UILabel TxtBalanceStatus = new UILabel();
        public List<UILabel> BalanceList = new List<UILabel>();

        public void UpdateBuzzerStatus(UILabel control, byte status) { }
    }
}
