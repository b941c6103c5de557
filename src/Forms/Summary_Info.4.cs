using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Color = System.Drawing.Color;
using Panel = System.Windows.Forms.Panel;
using Timer = System.Windows.Forms.Timer;
using System.Security.Cryptography;
using Sunny.UI;
using System.Collections.Concurrent;

namespace BradaVex.Forms
{
    public partial class Summary_Info : UIPage
    {
        /// <summary>
        /// Static, so all Summary_Info pages share one scrolling text colour; it starts
        /// transparent, hiding the text until set.
        /// </summary>
        private static Color ScrollingText_Color = Color.Transparent;
    }
}
