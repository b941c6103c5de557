/*
 * A single row control that shows a name label beside a value text box, with setters that move
 * updates onto the UI thread. Key and the KeyValue dictionary, shared with its creator, act as a
 * per-block auto-update switch. Clicking the focused text box clears that key's flag. If the flag
 * was set, the click also shows a tip through Process_CAN_Data.uIPage saying auto-update of that
 * block is paused until its read button is pressed.
 */
using log4net.Filter;
using BradaVex.ConnectStyle_CAN;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Policy;
using System.Windows.Forms;

namespace BradaVex
{
    public partial class UserControl4GInfo : UserControl
    {
        private bool _IsEnable = false;
        private byte _Key;
        /// <summary>
        /// Holds the same dictionary instance the caller passed, so writes made here are seen by
        /// the caller.
        /// </summary>
        private Dictionary<byte,bool> _KeyValue;

        public UserControl4GInfo(string name, string value, byte key, Dictionary<byte,bool> keyValuePairs, bool isEnable = true)
        {

            InitializeComponent();
            Name = name;
            Value = value;
            IsEnable = isEnable;
            KeyValue = keyValuePairs;
            Key = key;
        }

        public void UpdateLabValue(Label lab, string str)
        {
            if (lab.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread runs this same method
                // again, where InvokeRequired is false.
                lab.Invoke((Action)(() => UpdateLabValue(lab, str)));
            }
            else
            {
                lab.Text = str;
            }
        }

        public void UpdateTxtValue(TextBox txt, string str)
        {
            if (txt.InvokeRequired)
            {
                txt.Invoke((Action)(() => UpdateTxtValue(txt, str)));
            }
            else
            {
                // Skips the write while the user has focus in the box, so a background refresh
                // does not overwrite what is being typed.
                if(!txt.Focused)
                {
                    txt.Text = str;
                }
            }
        }

        public void UpdateTxtVisibleValue(TextBox txt, bool isEnable)
        {
            if (txt.InvokeRequired)
            {
                txt.Invoke((Action)(() => UpdateTxtVisibleValue(txt, isEnable)));
            }
            else
            {
                txt.Visible= isEnable;
            }
        }

        [Category("自定义")]
        public string Name
        {
            get { return LabName.Text; }
            set
            {
                UpdateLabValue(LabName, value);
            }
        }

        [Category("自定义")]
        public string Value
        {
            get { return TxtValue.Text; }
            set
            {
                UpdateTxtValue(TxtValue, value);
            }
        }

        public bool IsEnable
        {
            get { return _IsEnable; }
            set { _IsEnable = value;
                UpdateTxtVisibleValue(TxtValue, _IsEnable);
            }
        }

        public byte Key
        {
            get { return _Key; }
            set
            {
                _Key = value;
            }
        }

        public Dictionary<byte, bool> KeyValue
        {
            get { return _KeyValue; }
            set
            {
                _KeyValue = value;

            }
        }

        private void TxtValue_MouseEnter(object sender, EventArgs e)
        {
        }

        private void TxtValue_Click(object sender, EventArgs e)
        {
            if (TxtValue.Focused)
            {
                // Key must be present in KeyValue, or the indexer throws KeyNotFoundException.
                if (KeyValue[Key])
                {
                    Process_CAN_Data.uIPage.ShowInfoTip($"已暂停{Key}数据块自动更新，需恢复请点击读取对应数据块的读取按钮", 1000, true);
                }
                KeyValue[Key] = false;
            }
        }
    }
}
