using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 历史数据
    /// </summary>
    public partial class Historical_Data : UIPage
    {
        public static Historical_Data historical_Data;
        public UILabel uiLabel9, uiLabel10, Lab_HIs_Run_Per, Lab_Alarm_HIs_Run_Per;
        public UIProcessBar uiProcessBar1, uiProcessBar2;
    }
}
