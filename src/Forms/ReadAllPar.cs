using Sunny.UI;

namespace BradaVex.Forms
{
    /// <summary>
    /// 全部参数读写
    /// </summary>
    public partial class ReadAllPar : UIPage
    {
        public static ReadAllPar readAllPar;
        public UITextBox TxtParVersion = new UITextBox();
    }
}
