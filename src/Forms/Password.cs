using System.Windows.Forms;

namespace BradaVex.Forms
{
    public partial class Password : Form
    {
    }
}
