/*
 * Builds one factory parameter row on ShowParValueControl: it either keeps the base text box or
 * swaps a drop-down list of the items into Row, and a read-only row disables Set. GetValue packs
 * the row's state into a returnPar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sunny.UI;

namespace BradaVex.Class
{
    /// <summary>
    /// A factory parameter row: like ShowParValueControl, but the value is a combo of the items
    /// when isShowCombox, and a read-only row has no Set.
    /// </summary>
    public class UserControlFactory_Parameter : ShowParValueControl
    {
        private readonly bool isShowCombox;
        private readonly bool isValue2Index;
        private readonly List<string> items;
        private readonly UIComboBox ValueCombo = new UIComboBox();

        public UserControlFactory_Parameter(byte id, int offset, string name, string units, string readText, string setText,
            bool isShowCombox, bool isValue2Index, List<string> items, bool useUnit, bool readOnly)
            : base(id, offset, name, units, readText, setText, useUnit)
        {
            this.isShowCombox = isShowCombox;
            this.isValue2Index = isValue2Index;
            // Null becomes an empty list; a given list is kept by reference, not copied.
            this.items = items ?? new List<string>();
            if (isShowCombox)
            {
                ValueCombo.DropDownStyle = UIDropDownStyle.DropDownList;
                ValueCombo.Items.AddRange(this.items.ToArray());
                ValueCombo.Dock = DockStyle.Fill;
                Row.Controls.Remove(ValueBox);
                Row.Controls.Add(ValueCombo, 1, 0);
            }
            // Read-only touches only the button and text box; the combo stays selectable.
            SetButton.Enabled = !readOnly;
            ValueBox.ReadOnly = readOnly;
        }

        /// <summary>The selected item; -1 clears the choice.</summary>
        public int ValueCmbIndex
        {
            get { return OnOwnThread(() => ValueCombo.SelectedIndex); }
            // An index at or past the end clears the choice: with 3 items, 3 gives -1 and 1
            // selects the second.
            set { OnOwnThread(() => ValueCombo.SelectedIndex = value < ValueCombo.Items.Count ? value : -1); }
        }

        public returnPar GetValue()
        {
            // CmbIndex is read from the combo even when the text box is shown.
            return OnOwnThread(() => new returnPar
            {
                Id = Id,
                Txt = isShowCombox ? ValueCombo.Text : ValueBox.Text.Trim(),
                isShowCombox = isShowCombox,
                IsValue2Index = isValue2Index,
                comboxList = items,
                CmbIndex = ValueCombo.SelectedIndex,
            });
        }
    }

    /// <summary>
    /// What a factory parameter row holds when its Set is clicked.
    /// </summary>
    public class returnPar
    {
        public int Id;
        public string Txt;
        public bool isShowCombox;
        public bool IsValue2Index;
        public List<string> comboxList;
        public int CmbIndex;
    }
}
