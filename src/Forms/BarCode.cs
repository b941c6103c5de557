using System.Windows.Forms;

namespace BradaVex.Forms
{
    public partial class BarCode : Form
    {
        public BarCode(string text, string title) { }
    }
}
