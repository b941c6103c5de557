using System.Windows.Forms;
using Sunny.UI;

namespace BradaVex.Forms
{
    public partial class FCustomMain : Form
    {
        public static FCustomMain fCustomMain;
        public UICheckBox uiCheckBox1 = new UICheckBox();
        public FCustomMain() { fCustomMain = this; }
    }
}
