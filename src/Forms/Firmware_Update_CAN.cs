using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// CAN固件升级
    /// </summary>
    public partial class Firmware_Update_CAN : UIPage
    {
        public static Firmware_Update_CAN firmware_update_can;
        public UILabel ScrollingText_CAN_Update = new UILabel();
    }
}
