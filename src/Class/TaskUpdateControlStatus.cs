/*
 * Offers static helpers that let worker threads change WinForms and Sunny.UI controls. Each one
 * checks InvokeRequired and, when it is called off the UI thread, re-enters itself through the
 * control's Invoke or BeginInvoke, so the change runs on the thread that owns the control. Most
 * use Invoke and so block the caller until the UI thread has applied the change; UpdateCheckBox
 * and uiFlowLayoutPanel1Add use BeginInvoke and return at once. The batch methods add many
 * controls to a UIFlowLayoutPanel with layout suspended, auto-scroll off and double buffering
 * forced on through reflection, and restore the panel in a finally block.
 */
using BradaVex.ConnectStyle_CAN;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BradaVex.Class
{
    public class TaskUpdateControlStatus
    {
        /// <summary>
        /// 显示成功失败提示
        /// </summary>
        /// <param name="value"></param>
        /// <param name="successValue"></param>
        public static void ShowIsSuccess(Byte value,Byte successValue)
        {
            // Only an exact match with successValue shows the success tip; every other value shows
            // the failure tip. Both tips last 2000 ms on the page held in Process_CAN_Data.uIPage.
            if (value == successValue)
            {
                Process_CAN_Data.uIPage.ShowInfoTip("成功", 2000);
               
            }
            else
            {
                Process_CAN_Data.uIPage.ShowInfoTip("失败", 2000);

            }
        }


        /// <summary>
        /// 线程方式更新文本框Text
        /// </summary>
        /// <param name="Txt"></param> 控件
        /// <param name="str"></param> 控件需要更新的字符
        public static void UpdateTxt(TextBox Txt, string str)
        {
            if (Txt.InvokeRequired)
            {
                // Invoke waits for the UI thread, so calling this from a thread that the UI thread
                // is itself waiting on would hang both threads.
                Txt.Invoke(new Action<TextBox, string>(UpdateTxt), Txt, str);
            }
            else
            {
                Txt.Text = str;
            }
        }

        /// <summary>
        /// 线程方式更新下拉框选中项
        /// </summary>
        /// <param name="UCBox"></param> 控件
        /// <param name="index"></param> 选中项索引
        public static void UpdateUIComboBox(UIComboBox UCBox, int index)
        {
            if (UCBox.InvokeRequired)
            {
                UCBox.Invoke(new Action<UIComboBox, int>(UpdateUIComboBox), UCBox, index);
            }
            else
            {
                UCBox.SelectedIndex = index;
            }
        }
        /// <summary>
        /// 线程方式更新文本框Text
        /// </summary>
        /// <param name="Txt"></param> 控件
        /// <param name="str"></param> 控件需要更新的字符
        public static void UpdateUITextBox(UITextBox Txt, string str)
        {
            if (Txt.InvokeRequired)
            {
                Txt.Invoke(new Action<UITextBox, string>(UpdateUITextBox), Txt, str);
            }
            else
            {
                Txt.Text = str;
            }
        }
        /// <summary>
        /// 线程方式更新标签Text
        /// </summary>
        /// <param name="Lab"></param> 控件
        /// <param name="str"></param> 控件需要更新的字符
        public static void UpdateLab(Label Lab, string str)
        {
            if (Lab.InvokeRequired)
            {
                Lab.Invoke(new Action<Label, string>(UpdateLab), Lab, str);
            }
            else
            {
                Lab.Text = str;
            }
        }
        /// <summary>
        /// 线程方式更新标签Text
        /// </summary>
        /// <param name="Lab"></param> 控件
        /// <param name="str"></param> 控件需要更新的字符
        public static void UpdateUILab(UILabel Lab, string str)
        {
            if (Lab.InvokeRequired)
            {
                Lab.Invoke(new Action<UILabel, string>(UpdateUILab), Lab, str);
            }
            else
            {
                Lab.Text = str;
            }
        }
        /// <summary>
        /// 更新控件使能
        /// </summary>
        /// <param name="btn"></param> 控件
        /// <param name="status"></param> 使能
        public static void UpdateUIButtonEnable(UIButton btn, bool status)
        {
            if (btn.InvokeRequired)
            {
                btn.Invoke(new Action<UIButton, bool>(UpdateUIButtonEnable), btn, status);
            }
            else
            {
                btn.Enabled = status;
            }
        }
        /// <summary>
        /// 更新控件进度条
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="value"></param>
        public static void UIProcessBar(UIProcessBar bar, double value)
        {
            if (bar.InvokeRequired)
            {
                bar.Invoke(new Action<UIProcessBar, double>(UIProcessBar), bar, value);
            }
            else
            {
                // The value is truncated toward zero, so 42.9 shows as 42.
                bar.Value = (int)value;
            }
        }

        /// <summary>
        /// 显示当前界面无数据提示
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="status"></param>
        public static void UpdateEnable(Panel panel, bool status)
        {
            if (panel.InvokeRequired)
            {
                panel.Invoke(new Action<Panel, bool>(UpdateEnable), panel, status);
            }
            else
            {
                // status sets Visible, so true shows the panel and false hides it.
                panel.Visible = status;
            }
        }

        /// <summary>
        /// 更新CheckBox控件
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="check"></param>
        public static void UpdateCheckBox(CheckBox cb, bool check)
        {
            if (cb.InvokeRequired)
            {
                // BeginInvoke queues the change and returns, so the caller may carry on before the
                // box is actually checked.
                cb.BeginInvoke(new Action<CheckBox, bool>(UpdateCheckBox), cb, check);
            }
            else
            {
                cb.Checked = check;
            }
        }
        private static void SetDoubleBuffered(UIFlowLayoutPanel control)
        {
            if (control == null) return;
            // DoubleBuffered is protected, hence the non-public reflection lookup; if the property
            // is not found, prop is null and nothing changes.
            var prop = typeof(UIFlowLayoutPanel).GetProperty(
                "DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            prop?.SetValue(control, true);
        }
        /// <summary>
        /// 批量添加控件到指定面板（优化版本，解决CPU飙升和显示延迟问题）
        /// </summary>
        /// <param name="Fp"></param>
        /// <param name="controls"></param>
        public static void BatchAddControls(UIFlowLayoutPanel Fp, IEnumerable<ShowParValueControl> controls)
        {
            if (Fp.InvokeRequired)
            {
                Fp.Invoke(new Action<UIFlowLayoutPanel, IEnumerable<ShowParValueControl>>(BatchAddControls), Fp, controls);
            }
            else
            {
                // 开启双缓冲
                SetDoubleBuffered(Fp);
                // 暂停布局和绘制
                Fp.SuspendLayout();

                // 禁用自动滚动
                bool autoScroll = Fp.AutoScroll;
                // AutoScroll is saved and turned off during the adds, then restored in finally
                // even if an Add throws. SuspendLayout stops the panel from re-laying out after
                // every single Add, and ResumeLayout(true) lays everything out once at the end.
                Fp.AutoScroll = false;

                try
                {
                    // 将控件转换为列表以便分批处理
                    var controlList = controls.ToList();
                    int batchSize = 10;

                    // Controls go in groups of ten, with Update and a 10 ms sleep after each
                    // group. This runs on the UI thread, so 35 controls make four groups and hold
                    // the UI for about 40 ms plus drawing time.
                    for (int i = 0; i < controlList.Count; i += batchSize)
                    {
                        var batch = controlList.Skip(i).Take(batchSize);

                        foreach (var ctrl in batch)
                        {
                            Fp.Controls.Add(ctrl);
                        }

                        // 强制重绘
                        Fp.Update();

                        // 控制添加速度
                        Thread.Sleep(10);
                    }
                }
                finally
                {
                    // 恢复设置
                    Fp.AutoScroll = autoScroll;
                    Fp.ResumeLayout(true);
                    Fp.Refresh();
                }
            }
        }
        /// <summary>
        /// 批量添加控件到指定面板（优化版本，解决CPU飙升和显示延迟问题）
        /// </summary>
        public static void BatchAddUserControls(UIFlowLayoutPanel Fp, IEnumerable<UserControlFactory_Parameter> controls, int batchSize = 10)
        {
            if (Fp.InvokeRequired)
            {
                Fp.Invoke(new Action<UIFlowLayoutPanel, IEnumerable<UserControlFactory_Parameter>, int>(BatchAddUserControls), Fp, controls, batchSize);
            }
            else
            {
                // 开启双缓冲
                SetDoubleBuffered(Fp);

                // 暂停布局和绘制
                Fp.SuspendLayout();

                // 禁用自动滚动
                bool autoScroll = Fp.AutoScroll;
                Fp.AutoScroll = false;

                try
                {
                    // 将控件转换为列表以便分批处理
                    var controlList = controls.ToList();

                    // batchSize must be at least 1; with 0 the index never advances and the loop
                    // never ends. The sleep here is 5 ms per group.
                    for (int i = 0; i < controlList.Count; i += batchSize)
                    {
                        var batch = controlList.Skip(i).Take(batchSize);

                        foreach (var ctrl in batch)
                        {
                            Fp.Controls.Add(ctrl);
                        }

                        // 强制重绘
                        Fp.Update();

                        // 控制添加速度
                        Thread.Sleep(5);
                    }
                }
                finally
                {
                    // 恢复设置
                    Fp.AutoScroll = autoScroll;
                    Fp.ResumeLayout(true);
                    Fp.Refresh();
                }
            }
        }

        /// <summary>
        /// 设置控件的双缓冲属性
        /// </summary>
        private void SetDoubleBuffered(Control control)
        {
            if (control == null) return;

            // 使用反射访问 protected 属性
            var prop = typeof(Control).GetProperty(
                "DoubleBuffered",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
            );
            prop?.SetValue(control, true);
        }


        public void uiFlowLayoutPanel1Add(UIFlowLayoutPanel Fp, UserControlFactory_Parameter control)
        {
            if (Fp.InvokeRequired)
            {
                // Adds without waiting, so several queued calls add their controls in the order
                // they were posted.
                Fp.BeginInvoke(new Action<UIFlowLayoutPanel, UserControlFactory_Parameter>(uiFlowLayoutPanel1Add), Fp, control);
            }
            else
            {
                Fp.Controls.Add(control);
            }
        }

    }
}
