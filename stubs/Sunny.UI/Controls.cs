// Stand-in for the Sunny.UI control library, written from the program's callers: each control
// derives from the matching Windows Forms control and adds only the members the program sets.
// The styling members are kept as plain values; Windows Forms does the drawing.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public enum UIStyle { Custom, Blue, Green, Orange, Red, Gray }

    public enum UIDropDownStyle { DropDown, DropDownList }

    public static class StringEx
    {
        /// <summary>Splits text at every occurrence of separator, dropping empty pieces unless keepEmpty.</summary>
        public static string[] Split(string text, string separator, bool keepEmpty)
        {
            return text.Split(new[] { separator }, keepEmpty ? System.StringSplitOptions.None : System.StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public class UIButton : Button
    {
        public Color FillColor { get { return BackColor; } set { BackColor = value; } }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color RectColor { get; set; }
        public Color RectHoverColor { get; set; }
        public Font TipsFont { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public UIStyle Style { get; set; }
    }

    public class UISymbolButton : UIButton
    {
        public int Radius { get; set; }
        public int Symbol { get; set; }
    }

    public class UILabel : Label
    {
        public Rectangle ZoomScaleRect { get; set; }
        public UIStyle Style { get; set; }
    }

    public class UIMarkLabel : UILabel
    {
    }

    public class UICheckBox : CheckBox
    {
    }

    public class UITextBox : TextBox
    {
        public bool ShowScrollBar { get { return ScrollBars != ScrollBars.None; } set { ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; } }
        public bool ShowText { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string Watermark { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get { return BackColor; } set { BackColor = value; } }
    }

    public class UIComboBox : ComboBox
    {
        /// <summary>Sunny's own list/edit switch, mapped onto the Windows Forms style.</summary>
        public new UIDropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? UIDropDownStyle.DropDownList : UIDropDownStyle.DropDown; }
            set { base.DropDownStyle = value == UIDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
        public Color FillColor { get { return BackColor; } set { BackColor = value; } }
        public ContentAlignment TextAlignment { get; set; }
        public string Watermark { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIGroupBox : GroupBox
    {
    }

    public class UIPanel : Panel
    {
    }

    /// <summary>
    /// Sunny.UI's UITitlePanel draws its Text in a title bar. This stub derives from Panel, which
    /// never paints Text, so ShowText and TextAlignment change nothing on screen.
    /// </summary>
    public class UITitlePanel : Panel
    {
        public bool ShowText { get; set; }
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIFlowLayoutPanel : FlowLayoutPanel
    {
        /// <summary>
        /// Likewise, this FlowLayoutPanel never shows its Text, whereas Sunny.UI's panel draws it.
        /// </summary>
        public bool ShowText { get; set; }
        public UIStyle Style { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UITableLayoutPanel : TableLayoutPanel
    {
        public UIStyle Style { get; set; }
        public string TagString { get; set; }
    }

    public class UIProcessBar : ProgressBar
    {
        public Rectangle ZoomScaleRect { get; set; }

        /// <summary>The bar's value, held between Minimum and Maximum.</summary>
        public new int Value
        {
            get { return base.Value; }
            set { base.Value = System.Math.Max(Minimum, System.Math.Min(Maximum, value)); }
        }
    }

    public class UIDataGridView : DataGridView
    {
        public bool EnterAsTab { get; set; }
        public Color ScrollBarRectColor { get; set; }
        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        /// <summary>The selected row; -1 clears the selection.</summary>
        public int SelectedIndex
        {
            get { return CurrentRow == null ? -1 : CurrentRow.Index; }
            set { if (value < 0) ClearSelection(); else if (value < Rows.Count) Rows[value].Selected = true; }
        }
    }
}

namespace Sunny.UI
{
    /// <summary>The navigation tree of a main window.</summary>
    public class UINavMenu : System.Windows.Forms.TreeView
    {
    }
}
