/*
 * Holds page state in static fields that every instance shares; each integer starts at zero.
 */
using Sunny.UI;

namespace BradaVex.Forms
{
    public partial class Datail_Info : UIPage
    {
        /// <summary>
        /// A plain object that can serve as a lock target.
        /// </summary>
        public static object lockObject = new object();
        public static int Timer_1000_Datail_Update_Enter_Times = 0;
        public static int real_Value = 0;
        public static int Input_Value = 0;
        public static int Offset_Value = 0;
    }
}
