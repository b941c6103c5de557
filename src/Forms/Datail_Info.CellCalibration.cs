/*
 * Applies the user's calibration targets for individual cell voltages and sends the resulting
 * offsets to the battery unit. A target is read from column 2 of the cell grid and must be between
 * 2000 and 5000. It is turned into an offset against the measured cell voltage and stored in
 * BMS_Cell_Vol_Offset. The offset is then sent over the link chosen by Upper_Connect_Style: CAN
 * frames for 1, or Process_RS485_Data.Process_Corrent_Cell_Vol for 2 and 3. The batch button and
 * the per-row button share the class-level real_Value, Input_Value and Offset_Value fields. RS485
 * sends pause the background traffic by clearing _485isSend while they run.
 */
using BradaVex.ConnectStyle_4G;
using BradaVex.ConnectStyle_CAN;
using BradaVex.ConnectStyle_RS485;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Linq;
using System.Media;

namespace BradaVex.Forms
{
    public partial class Datail_Info : Sunny.UI.UIPage
    {
		//校准单体电压
		private async void uiButton2_Click(object sender, EventArgs e)
		{
			// The button stays disabled until the whole task finishes. A return inside the lambda
			// only leaves the task, so the button is re-enabled on every path.
			uiButton2.Enabled = false;
			await Task.Run(() =>
			{
				// Only one batch calibration, or other code locking lockObject, can run this
				// section at a time.
				lock (lockObject)
				{
					for (int i = 0; i < Program.bms_rev_basic_info.BatCount; i++)
					{
						try
						{
							// The accepted range is 2000 to 5000 inclusive; an empty cell converts
							// to 0 and is rejected, while non-numeric text throws and is reported
							// below. Either way the batch ends there and nothing is sent.
							if (Convert.ToInt32(DataGridView_Cell_Corrent.Rows[i].Cells[2].Value) < 2000 || Convert.ToInt32(DataGridView_Cell_Corrent.Rows[i].Cells[2].Value) > 5000)
							{
								if (Program.global_data.Language == 1)
								{
									Process_CAN_Data.uIPage.ShowErrorDialog("Failure Prompt", "Sorry, the parameter value is out of range, please re-enter!");
								}
								else
								{
									Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", "很抱歉，参数值超范围，请重新输入!");
								}

								return;
							}
							else
							{
								real_Value = Program.bms_rev_basic_info.Cell_Vol[i];
								Input_Value = Convert.ToInt32(DataGridView_Cell_Corrent.Rows[i].Cells[2].Value);
								if (Input_Value >= real_Value)
								{
									// Both branches give Input_Value minus real_Value. For
									// example, measured 3300 and target 3310 gives +10, while
									// target 3290 gives -10.
									Offset_Value = Math.Abs(real_Value - Input_Value);
								}
								else
								{
									Offset_Value = -Math.Abs(real_Value - Input_Value);
								}
								// Rows that pass before a later row fails keep their new offsets
								// in the array, even though the failure stops anything from being
								// sent.
								Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[i] = Offset_Value;
							}

						}
						catch
						{
							Process_CAN_Data.uIPage.ShowErrorTip((i + 1) + Class.Language.SelectLanguage("CAN_节单体校准失败"));
							return;
						}
					}

					if (Program.global_data.Language == 1)
					{
						ShowSuccessTip("Calibration of single voltage will be started. Calibration result will be returned later!");
					}
					else
					{
						ShowSuccessTip("即将开始校准单体电压，稍后返回校准结果!");
					}
					switch (Program.global_data.Upper_Connect_Style)
					{
						case 1:
							for (int i = 0; i < Program.bms_rev_basic_info.BatCount; i++)
							{
								// On a little-endian machine, offsetBytes[0] and [1] are the low
								// and high bytes of the offset's low 16 bits. An offset of -10
								// gives 0xF6, 0xFF.
								byte[] offsetBytes = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[i]);
								Process_Data_Task.CanSendData(0x758, new byte[] { 0x4E, 0x56, (byte)i, offsetBytes[0], offsetBytes[1], 0x00, 0x00 });
								// Spaces the per-cell CAN frames 10 ms apart.
								Thread.Sleep(10);
							}
							break;
						case 2:
							// The batch path stores 255 here, where the single-row path stores the
							// row index.
							Program.global_data.Corrent_Cell_Offset_Num = 255;
							// Background RS485 sending is held off, with a 500 ms gap before the
							// send, and resumed afterwards.
							Program.global_data._485isSend = false;
							Thread.Sleep(500);
							Process_RS485_Data.Process_Corrent_Cell_Vol();
							Program.global_data._485isSend = true;
							break;
						case 3:
							Program.global_data.Corrent_Cell_Offset_Num = 255;
							Process_RS485_Data.Process_Corrent_Cell_Vol();
							break;
					}


				}
			});
			uiButton2.Enabled = true;
		}

		
		private async void DataGridView_Cell_Corrent_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
			int rowIndex = e.RowIndex;

			// Column 3 copies the current measured voltage into column 1 for comparison.
			if (e.ColumnIndex == 3)//读取
			{
				DataGridView_Cell_Corrent.Rows[rowIndex].Cells[1].Value = Program.bms_rev_basic_info.Cell_Vol[rowIndex];
				return;
			}



			if (e.ColumnIndex == 4)
			{
				try
				{
					if (Convert.ToInt32(DataGridView_Cell_Corrent.Rows[rowIndex].Cells[2].Value) < 2000 || Convert.ToInt32(DataGridView_Cell_Corrent.Rows[rowIndex].Cells[2].Value) > 5000)
					{
						if (Program.global_data.Language == 1)
						{
							Process_CAN_Data.uIPage.ShowErrorDialog("Failure Prompt", "Sorry, the parameter value is out of range, please re-enter!");
						}
						else
						{
							Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", "很抱歉，参数值超范围，请重新输入!");
						}
						
						return;
					}
					else
					{
						real_Value = Program.bms_rev_basic_info.Cell_Vol[rowIndex];
						Input_Value = Convert.ToInt32(DataGridView_Cell_Corrent.Rows[rowIndex].Cells[2].Value);
						if (Input_Value >= real_Value)
						{
							Offset_Value = Math.Abs(real_Value - Input_Value);
						}
						else
						{
							Offset_Value = -Math.Abs(real_Value - Input_Value);
						}
					}

				}
				catch
				{
					Process_CAN_Data.uIPage.ShowErrorTip((rowIndex + 1) + Class.Language.SelectLanguage("CAN_节单体校准失败"));
					return;
				}

				// These are written only once validation has passed, so a bad entry leaves the
				// stored offset and the target index unchanged.
				Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[rowIndex] = Offset_Value;
				Program.global_data.Corrent_Cell_Offset_Num = rowIndex;

				switch (Program.global_data.Upper_Connect_Style)
				{
					case 1:
						byte[] offsetBytes = BitConverter.GetBytes(Program.bms_rev_basic_info.BMS_Cell_Vol_Offset[Program.global_data.Corrent_Cell_Offset_Num]);
						Process_Data_Task.CanSendData(0x758, new byte[] { 0x4E, 0x56, (byte)Program.global_data.Corrent_Cell_Offset_Num, offsetBytes[0], offsetBytes[1], 0x00, 0x00 });
						break;
					case 2:
						// The RS485 send runs off the UI thread, so CallFunction's sleeps do not
						// freeze the page.
						await Task.Run(() =>
						{
							CallFunction(() => { Process_RS485_Data.Process_Corrent_Cell_Vol(); });
						});

						break;
					case 3:
						NOVA_Mqtt.SendMqttData(Process_RS485_Data.Process_Corrent_Cell_Vol());
						break;
				}
			}
			
		}

		/// <summary>
		/// Both flags are set before the action, with 200 ms waits on each side, and restored
		/// once the last of the calls running at the same time has finished.
		/// </summary>
		private static int callsRunning;
		private static void CallFunction(System.Action action)
		{
			Interlocked.Increment(ref callsRunning);
			Process_RS485_Data.isDatail_Info_Update = true;
			Program.global_data._485isSend = false;
			Thread.Sleep(200);
			action.Invoke();
			Thread.Sleep(200);
			// The counter makes only the last finishing call restore the flags. With two
			// overlapping calls, the first sees 1 and returns; the second sees 0 and restores.
			if (Interlocked.Decrement(ref callsRunning) > 0) return;
			Program.global_data._485isSend = true;
            Process_RS485_Data.isDatail_Info_Update = false;
        }


		/// <summary>
		/// Compares each value with Equals and returns the matching keys in dictionary order. It
		/// returns an empty list when nothing matches.
		/// </summary>
		public static List<TKey> GetKeysByValue<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TValue value)
		{
			return dictionary
				.Where(kvp => kvp.Value.Equals(value))
				.Select(kvp => kvp.Key)
				.ToList();
		}

		/// <summary>
		/// Calls from other threads are re-dispatched to the grid's UI thread with a blocking
		/// Invoke. A row index past the end is ignored.
		/// </summary>
		public void UpdatetDataGridView(Sunny.UI.UIDataGridView grid, int row, int col, string text)
		{
			if (grid == null) return;
			if (grid.InvokeRequired)
				grid.Invoke(new Action<Sunny.UI.UIDataGridView, int, int, string>(UpdatetDataGridView), grid, row, col, text);
			else
			{
				// For this grid, writes are dropped while Datail_Info_Obj.isAutoUpdate is false.
				// Other grids are always written.
				if (grid.Name == "DataGridView_Basic_Data_Corrent")
				{
					if (Datail_Info_Obj.isAutoUpdate) 
					{
						if (grid.Rows.Count > row) grid.Rows[row].Cells[col].Value = text;
					}
				}
				else
				{
					if (grid.Rows.Count > row) grid.Rows[row].Cells[col].Value = text;
				}
					
			}
		}
	}
}
