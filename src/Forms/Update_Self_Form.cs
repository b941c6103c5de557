using System.Windows.Forms;

namespace BradaVex.Forms
{
    public partial class Update_Self_Form : Form
    {
    }
}
