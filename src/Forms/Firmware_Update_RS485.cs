using System.IO;
using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// RS485固件升级
    /// </summary>
    public partial class Firmware_Update_RS485 : UIPage
    {
        public static FileStream fsRead;
    }
}
