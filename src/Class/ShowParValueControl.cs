/*
 * Builds one fixed-size parameter row as a five-column table and gives callers thread-aware access
 * to its value box. Callers attach their Read and Set handlers through GetPar and SetPar. They
 * read or write the value through ValueTextBox, whose getter and setter both go through
 * OnOwnThread, so the text box is only touched on the thread that owns the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace BradaVex.Class
{
    /// <summary>
    /// One parameter row: name, value box, unit and the Read and Set buttons. The decoders write
    /// ValueTextBox from worker threads, so the setter moves to the row's own thread.
    /// </summary>
    public class ShowParValueControl : UserControl
    {
        /// <summary>
        /// Id, Offset and UseUnit are stored once by the constructor and are never read inside this
        /// class; they are carried for whoever handles the button clicks.
        /// </summary>
        public byte Id { get; private set; }
        public int Offset { get; private set; }
        public bool UseUnit { get; private set; }

        protected readonly UILabel NameLabel = new UILabel();
        protected readonly UITextBox ValueBox = new UITextBox();
        protected readonly UILabel UnitLabel = new UILabel();
        protected readonly UIButton ReadButton = new UIButton();
        protected readonly UIButton SetButton = new UIButton();
        protected readonly TableLayoutPanel Row = new TableLayoutPanel();

        public ShowParValueControl(byte id, int offset, string name, string units, string readText, string setText, bool useUnit)
        {
            Id = id;
            Offset = offset;
            UseUnit = useUnit;
            Height = 36;
            Width = 480;
            NameLabel.Text = name;
            NameLabel.TextAlign = ContentAlignment.MiddleLeft;
            UnitLabel.Text = units;
            UnitLabel.TextAlign = ContentAlignment.MiddleLeft;
            ReadButton.Text = readText;
            SetButton.Text = setText;
            Row.Dock = DockStyle.Fill;
            Row.ColumnCount = 5;
            Row.RowCount = 1;
            // The five percentages add up to 100: name 40, value box 24, and unit, Read and Set 12
            // each. At the default 480-pixel width the name gets about 192 pixels and the value
            // box about 115.
            Row.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            Row.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24F));
            Row.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12F));
            Row.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12F));
            Row.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12F));
            Row.Controls.Add(NameLabel, 0, 0);
            Row.Controls.Add(ValueBox, 1, 0);
            Row.Controls.Add(UnitLabel, 2, 0);
            Row.Controls.Add(ReadButton, 3, 0);
            Row.Controls.Add(SetButton, 4, 0);
            // This runs after all five controls are added, so every cell control fills its column
            // while the row fills the whole 36 by 480 control.
            foreach (Control c in Row.Controls) c.Dock = DockStyle.Fill;
            Controls.Add(Row);
        }

        /// <summary>Attaches the Set button's handler.</summary>
        public void SetPar(EventHandler handler) { SetButton.Click += handler; }

        /// <summary>Attaches the Read button's handler.</summary>
        public void GetPar(EventHandler handler) { ReadButton.Click += handler; }

        /// <summary>
        /// Surrounding spaces are trimmed, so a box holding " 3.5 " yields "3.5"; the ValueTextBox
        /// getter returns this same trimmed text.
        /// </summary>
        public string GetTextBoxValue() { return OnOwnThread(() => ValueBox.Text.Trim()); }

        public string ValueTextBox
        {
            get { return GetTextBoxValue(); }
            // The assignment expression evaluates to the new string, which lets it pass as a
            // Func<string> to OnOwnThread; the returned string is discarded.
            set { OnOwnThread(() => ValueBox.Text = value); }
        }

        protected T OnOwnThread<T>(Func<T> action)
        {
            // InvokeRequired is true when the caller is not on the control's creating thread.
            // Invoke then runs the delegate there synchronously and returns its result as object,
            // hence the cast back to T.
            return InvokeRequired ? (T)Invoke(action) : action();
        }
    }
}
