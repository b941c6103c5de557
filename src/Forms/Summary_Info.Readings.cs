/*
 * Refreshes the summary form from the shared Program.bms_rev_basic_info readings. UpdateBaseInfo
 * fills the labels and the basic-info grid, UpdateCell lays out cell voltages two cells per row
 * and colours the balancing, highest and lowest cells, UpdateTemp lists the temperature probes,
 * and UpdateInputOutput mirrors the input and output bit masks onto check boxes and lamps.
 * UpdateCell sets one isCellAbnormal flag per cell; UpdateBaseInfo reads those flags and then
 * clears them, so the abnormal text stays only while UpdateCell keeps reporting it. UpdateBaseInfo
 * also counts its own calls and, past a limit that depends on Upper_Connect_Style, calls
 * BMS_Rev_Basic_Info_Clear on the shared readings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BradaVex.Forms
{
    partial class Summary_Info
    {
        /// <summary>
        /// Copies every basic reading into the labels and the fixed cell positions of
        /// DataGridView_Basic_Info, choosing fallback texts for null fields by Language. It also
        /// updates shared state: it bumps the delay counter, may clear the readings, writes back
        /// the two difference fields, and resets isCellAbnormal after showing it.
        /// </summary>
        public void UpdateBaseInfo()
        {

            // Keeps the main form's check box in step with the real-time save flag on every
            // refresh.
            if (Program.global_data.RealTime_Save_Status)
            {
                FCustomMain.fCustomMain.uiCheckBox1.Checked = true;
            }
            else
            {
                FCustomMain.fCustomMain.uiCheckBox1.Checked = false;
            }


            // Both counters go up once per call. Nothing in this file lowers
            // Rev_Basic_Info_Delay_Times, so once it reaches its limit the readings are cleared on
            // every later call.
            Program.global_data.Rev_Basic_Info_Delay_Times++;
            ScrollingText_Times++;
            // Connection style 3 allows 180 calls before the readings are cleared; every other
            // style allows only 10.
            if (Program.global_data.Upper_Connect_Style != 3)
            {
                if (Program.global_data.Rev_Basic_Info_Delay_Times >= 10)
                {
                    Program.bms_rev_basic_info.BMS_Rev_Basic_Info_Clear();
                }
            }
            else
            {
                if (Program.global_data.Rev_Basic_Info_Delay_Times >= 180)
                {
                    Program.bms_rev_basic_info.BMS_Rev_Basic_Info_Clear();
                }
            }


            // The flags come from UpdateCell. If any cell was flagged there, the total voltage is
            // replaced by the abnormal text, because the sum would include the bad sample.
            if (isCellAbnormal.Any(b => b))
            {
                lab_V.Text = "采样异常";
            }
            else
            {
                lab_V.Text = Program.bms_rev_basic_info.TotalVol.ToString("f2") + "V";
            }
            lab_A.Text = Program.bms_rev_basic_info.TotalCur.ToString("f2") + "A";
            DataGridView_Basic_Info.Rows[0].Cells[1].Value = Program.bms_rev_basic_info.BatStatus;

            // Both differences are computed here and stored back on the shared object, so other
            // readers see the new values only after this method has run. For example, MaxVol 3350
            // and MinVol 3320 give 30, shown as "30mV".
            Program.bms_rev_basic_info.SingleVol_Diff = Program.bms_rev_basic_info.MaxVol - Program.bms_rev_basic_info.MinVol;
            Program.bms_rev_basic_info.Temp_Diff = Program.bms_rev_basic_info.MaxTemp - Program.bms_rev_basic_info.MinTemp;

            DataGridView_Basic_Info.Rows[0].Cells[3].Value = Program.bms_rev_basic_info.BatCount.ToString() + "S";
            // The flags are reset only after the second check has used them. The array is replaced
            // with a fresh 255-entry one, so the next call shows the abnormal text only if
            // UpdateCell flags a cell again.
            if (isCellAbnormal.Any(b => b))
            {
                DataGridView_Basic_Info.Rows[0].Cells[5].Value = "采样异常";
                isCellAbnormal = new bool[255];
            }
            else
            {
                DataGridView_Basic_Info.Rows[0].Cells[5].Value = Program.bms_rev_basic_info.SingleVol_Diff.ToString() + "mV";
            }
            // isTempAbnormal is read here but never reset in this file, unlike isCellAbnormal.
            if (isTempAbnormal.Any(b => b))
            {
                DataGridView_Basic_Info.Rows[1].Cells[1].Value = "采样异常";
            }
            else
            {
                DataGridView_Basic_Info.Rows[1].Cells[1].Value = Program.bms_rev_basic_info.Temp_Diff.ToString() + "℃";
            }

            DataGridView_Basic_Info.Rows[1].Cells[3].Value = Program.bms_rev_basic_info.Cycle_Times.ToString() + "Times";
            DataGridView_Basic_Info.Rows[1].Cells[5].Value = Program.bms_rev_basic_info.Surplus_Capacity.ToString() + "AH";
            DataGridView_Basic_Info.Rows[2].Cells[1].Value = Program.bms_rev_basic_info.Design_Capacity.ToString() + "AH";

            DataGridView_Basic_Info.Rows[2].Cells[3].Value = "V" + Program.bms_rev_basic_info.Software_version.ToString();

            DataGridView_Basic_Info.Rows[2].Cells[5].Value = Program.bms_rev_basic_info.Hardware_version;

            LabBmsSn.Text = Program.bms_rev_basic_info.BMS_SN.ToString();
            // With no pack serial both labels show the not-set text.
            if (Program.bms_rev_basic_info.PACK_SN == null)
            {
                if (Program.global_data.Language == 1)
                {
                    LabPackSn.Text = "Not Set";
                }
                else
                {
                    LabPackSn.Text = "暂未设置";
                }
                // With no pack serial, the barcode label reuses whichever not-set text was just
                // chosen, so both labels match the language.
                LabBarCode.Text = LabPackSn.Text;
            }
            else
            {
                LabPackSn.Text = Program.bms_rev_basic_info.PACK_SN;
                LabBarCode.Text = Program.bms_rev_basic_info.BarCode;
            }
            LabMAC.Text = Program.bms_rev_basic_info.MAC;

            DataGridView_Basic_Info.Rows[3].Cells[1].Value = Program.bms_rev_basic_info.PCB_Batch;
            DataGridView_Basic_Info.Rows[3].Cells[3].Value = Program.bms_rev_basic_info.BMS_Project;
            // A null name means no value has been received yet. The placeholder text is picked by
            // Language, with 1 selecting English.
            if (Program.bms_rev_basic_info.BMS_Name == null)
            {
                if (Program.global_data.Language == 1)
                {
                    DataGridView_Basic_Info.Rows[3].Cells[5].Value = "Not Obtain";
                }
                else
                {
                    DataGridView_Basic_Info.Rows[3].Cells[5].Value = "暂未获取";
                }
            }
            else
            {
                DataGridView_Basic_Info.Rows[3].Cells[5].Value = Program.bms_rev_basic_info.BMS_Name;
            }

            // In English the raw mode string is mapped: the exact factory-mode text becomes
            // "Factory Mode" and any other non-null value becomes "Non-Factory Mode". In Chinese
            // the raw string is shown unchanged.
            if (Program.global_data.Language == 1)
            {
                if (Program.bms_rev_basic_info.Manufacturer_Mode == null)
                {
                    DataGridView_Basic_Info.Rows[4].Cells[1].Value = "Not Set";
                }
                else
                {
                    if (Program.bms_rev_basic_info.Manufacturer_Mode == "工厂模式")
                    {
                        DataGridView_Basic_Info.Rows[4].Cells[1].Value = "Factory Mode";
                    }
                    else
                    {
                        DataGridView_Basic_Info.Rows[4].Cells[1].Value = "Non-Factory Mode";
                    }
                }
            }
            else
            {
                if (Program.bms_rev_basic_info.Manufacturer_Mode == null)
                {
                    DataGridView_Basic_Info.Rows[4].Cells[1].Value = "暂未设置";
                }
                else
                {
                    DataGridView_Basic_Info.Rows[4].Cells[1].Value = Program.bms_rev_basic_info.Manufacturer_Mode;
                }
            }
            // A precision of 10 is shown as "0.1" and 100 as "0.01". Any other value leaves the
            // cell empty.
            string precisionText = "";
            if (Program.bms_rev_basic_info.precision == 10)
            {
                precisionText = "0.1";
            }
            else if (Program.bms_rev_basic_info.precision == 100)
            {
                precisionText = "0.01";
            }
            DataGridView_Basic_Info.Rows[4].Cells[3].Value = precisionText;
            DataGridView_Basic_Info.Rows[4].Cells[5].Value = Program.bms_rev_basic_info.InsulationResistance;

            string alarm_level = "";
            // Level 0, and any level not listed, leaves the alarm cell empty. Only 1 and 2 get a
            // text.
            switch (Program.bms_rev_basic_info.AlarmLevel)
            {
                case 0x00:
                    break;
                case 0x01:
                    alarm_level = "一级报警";
                    break;
                case 0x02:
                    alarm_level = "二级报警";
                    break;
            }
            DataGridView_Basic_Info.Rows[5].Cells[1].Value = alarm_level;
            DataGridView_Basic_Info.Rows[5].Cells[3].Value = Program.bms_rev_basic_info.CumulativeDischargeCapacity.ToString() + "AH";
            DataGridView_Basic_Info.Rows[5].Cells[5].Value = Program.bms_rev_basic_info.CumulativeChargingCapacity.ToString() + "AH";
            // SOC goes to the large label while SOH goes into the grid. Both get a percent sign
            // through string.Format.
            lab_SOC.Text = string.Format("{0}%", Program.bms_rev_basic_info.SOC);
            DataGridView_Basic_Info.Rows[6].Cells[1].Value = string.Format("{0}%", Program.bms_rev_basic_info.SOH);
            DataGridView_Basic_Info.Rows[6].Cells[3].Value = Program.bms_rev_basic_info.IMEI;
            DataGridView_Basic_Info.Rows[6].Cells[5].Value = Program.bms_rev_basic_info.ICCID;

            // The position fields read just below are used straight after this call, so it has to
            // run before them.
            Calculate_MaxMin_Vol_And_Position();
            // The cell positions are shown one higher, which matches the 1-based "Cell01" labels
            // that UpdateCell writes. The temperature positions below are shown unchanged.
            DataGridView_Basic_Info.Rows[7].Cells[1].Value = Program.bms_rev_basic_info.MaxVolNum + 1;
            DataGridView_Basic_Info.Rows[7].Cells[3].Value = Program.bms_rev_basic_info.MinVolNum + 1;
            DataGridView_Basic_Info.Rows[7].Cells[5].Value = Program.bms_rev_basic_info.MaxTempNum;
            DataGridView_Basic_Info.Rows[8].Cells[1].Value = Program.bms_rev_basic_info.MinTempNum;
            DataGridView_Basic_Info.Rows[8].Cells[3].Value = Program.bms_rev_basic_info.TotalVol1;
            DataGridView_Basic_Info.Rows[8].Cells[5].Value = Program.bms_rev_basic_info.TotalVol2;

            DataGridView_Basic_Info.Rows[9].Cells[1].Value = Program.bms_rev_basic_info.SimCardStatus;
            DataGridView_Basic_Info.Rows[9].Cells[3].Value = Program.bms_rev_basic_info.Connect4GStatus;
            DataGridView_Basic_Info.Rows[9].Cells[5].Value = Program.bms_rev_basic_info._4GCommunicationSignalStrength;
            DataGridView_Basic_Info.Rows[10].Cells[1].Value = Program.bms_rev_basic_info._4GNumber;
            DataGridView_Basic_Info.Rows[10].Cells[3].Value = Program.bms_rev_basic_info.TimeFlage;

            DataGridView_Basic_Info.Rows[10].Cells[5].Value = Program.bms_rev_basic_info.Reserved06;
            DataGridView_Basic_Info.Rows[11].Cells[1].Value = string.Format("V{0}", Program.bms_rev_basic_info.Hardware_Funcation_versionNum);

        }

        /// <summary>
        /// Rebuilds the cell-voltage grid from Cell_Vol. Cell i goes into row i/2: even indexes use
        /// columns 0 and 1, odd indexes use columns 2 and 3. Along the way it may rewrite BatCount,
        /// sets isCellAbnormal for each shown cell, and colours the balancing, highest and lowest
        /// cells.
        /// </summary>
        public void UpdateCell()
        {
            // When the cell count changes, the grid is emptied first so that no rows, values or
            // colours from the old layout survive the resize below.
            if (Program.bms_rev_basic_info.BatCount != Program.bms_rev_basic_info.BatCountOld)
            {
                Program.bms_rev_basic_info.BatCountOld = Program.bms_rev_basic_info.BatCount;
                DataGridView_Cell_Vol.RowCount = 0;
            }

            int nonZeroCellCount = 0;
            // With no reported count, the count becomes the number of non-zero voltages among the
            // first 30 entries. A pack whose 30 entries are all zero keeps a count of 0 and shows
            // no rows.
            if (Program.bms_rev_basic_info.BatCount == 0)
            {
                for (int i = 0; i < 30; i++)
                {
                    if (Program.bms_rev_basic_info.Cell_Vol[i] != 0)
                    {
                        nonZeroCellCount++;
                    }
                }
                Program.bms_rev_basic_info.BatCount = nonZeroCellCount;
            }
            // The row count is BatCount / 2, rounded up. For example, 13 cells give 7 rows, and
            // the right half of the last row stays empty.
            if (Program.bms_rev_basic_info.BatCount % 2 == 0)
            {
                DataGridView_Cell_Vol.RowCount = Program.bms_rev_basic_info.BatCount / 2;
            }
            else
            {
                DataGridView_Cell_Vol.RowCount = (Program.bms_rev_basic_info.BatCount / 2) + 1;
            }

            // Writes the name labels as a two-digit, 1-based number. For example, i = 5 is odd, so
            // "Cell06" goes into row 2, column 2.
            for (int i = 0; i < Program.bms_rev_basic_info.BatCount; i++)
            {
                if (Program.global_data.Language == 1)
                {
                    if (i % 2 == 0)
                    {
                        DataGridView_Cell_Vol.Rows[i / 2].Cells[0].Value = "Cell" + (i + 1).ToString("00");
                    }
                    else
                    {
                        DataGridView_Cell_Vol.Rows[((i - 1) / 2)].Cells[2].Value = "Cell" + (i + 1).ToString("00");
                    }
                }
                else
                {
                    if (i % 2 == 0)
                    {
                        DataGridView_Cell_Vol.Rows[i / 2].Cells[0].Value = "单体" + (i + 1).ToString("00");
                    }
                    else
                    {
                        DataGridView_Cell_Vol.Rows[((i - 1) / 2)].Cells[2].Value = "单体" + (i + 1).ToString("00");
                    }
                }
            }


            // Writes the voltages. The loop condition re-reads BatCount, so shortening the count
            // inside the loop also ends the loop at the new count.
            for (int i = 0; i < Program.bms_rev_basic_info.BatCount; i++)
            {
                // The first zero after a non-zero voltage cuts BatCount to that index. For
                // example, voltages 3300, 3310, 0 at indexes 0 to 2 set BatCount to 2. The grid's
                // row count is not recomputed here.
                if (i >= 1)
                {
                    if (Program.bms_rev_basic_info.Cell_Vol[i] == 0 && Program.bms_rev_basic_info.Cell_Vol[i - 1] != 0)
                    {
                        Program.bms_rev_basic_info.BatCount = i;
                    }
                }
                // A value above 10000 is shown as the abnormal text and flagged for
                // UpdateBaseInfo. Its cell keeps whatever background colour it already had.
                if (Program.bms_rev_basic_info.Cell_Vol[i] > 10000)
                {
                    if (i % 2 == 0)
                    {
                        DataGridView_Cell_Vol.Rows[i / 2].Cells[1].Value = "采样异常";
                    }
                    else
                    {
                        DataGridView_Cell_Vol.Rows[((i - 1) / 2)].Cells[3].Value = "采样异常";
                    }
                    isCellAbnormal[i] = true;
                }
                else
                {
                    if (i % 2 == 0)
                    {
                        // A value of exactly 6000 shows the disconnected text instead of a number,
                        // but the cell is still counted as normal.
                        if (Program.bms_rev_basic_info.Cell_Vol[i] == 6000)
                        {
                            DataGridView_Cell_Vol.Rows[i / 2].Cells[1].Value = "断线";
                        }
                        else
                        {
                            DataGridView_Cell_Vol.Rows[i / 2].Cells[1].Value = Program.bms_rev_basic_info.Cell_Vol[i];
                        }
                        // Both cells of a normal entry are reset to white, so the balance, max and
                        // min colours from the previous run are cleared before the next loop
                        // applies them again.
                        DataGridView_Cell_Vol.Rows[i / 2].Cells[1].Style.BackColor = Color.FromArgb(255, 255, 255);
                        DataGridView_Cell_Vol.Rows[i / 2].Cells[0].Style.BackColor = Color.FromArgb(255, 255, 255);
                    }
                    else
                    {
                        if (Program.bms_rev_basic_info.Cell_Vol[i] == 6000)
                        {
                            DataGridView_Cell_Vol.Rows[((i - 1) / 2)].Cells[3].Value = "断线";
                        }
                        else
                        {
                            DataGridView_Cell_Vol.Rows[((i - 1) / 2)].Cells[3].Value = Program.bms_rev_basic_info.Cell_Vol[i];
                        }
                        DataGridView_Cell_Vol.Rows[((i - 1) / 2)].Cells[3].Style.BackColor = Color.FromArgb(255, 255, 255);
                        DataGridView_Cell_Vol.Rows[(i - 1) / 2].Cells[2].Style.BackColor = Color.FromArgb(255, 255, 255);

                    }
                    // Clearing the flag here means a cell that recovers stops triggering the
                    // abnormal text in UpdateBaseInfo.
                    isCellAbnormal[i] = false;
                }
            }

            // Highlighting runs after all values are written, so its colours override the white
            // reset above.
            for (int i = 0; i < Program.bms_rev_basic_info.BatCount; i++)
            {
                // Bit i of BalanceStatus marks cell i as balancing, and its name cell turns green.
                // For example, 0x05 marks cells 0 and 2, shown as Cell01 and Cell03.
                if (((Program.bms_rev_basic_info.BalanceStatus >> i) & 0x01) == 0x01)
                {
                    if (i % 2 == 0)
                    {
                        DataGridView_Cell_Vol.Rows[i / 2].Cells[0].Style.BackColor = Color.FromArgb(0, 204, 102);
                    }
                    else
                    {
                        DataGridView_Cell_Vol.Rows[(i - 1) / 2].Cells[2].Style.BackColor = Color.FromArgb(0, 204, 102);
                    }
                }
                // The highest cell is checked first with else-if. When MaxVolNum equals MinVolNum,
                // only the highest-cell colour is applied.
                if (i == Program.bms_rev_basic_info.MaxVolNum)
                {
                    if (i % 2 == 0)
                    {
                        DataGridView_Cell_Vol.Rows[i / 2].Cells[1].Style.BackColor = Color.FromArgb(255, 192, 128);
                    }
                    else
                    {
                        DataGridView_Cell_Vol.Rows[(i - 1) / 2].Cells[3].Style.BackColor = Color.FromArgb(255, 192, 128);
                    }
                }
                else if (i == Program.bms_rev_basic_info.MinVolNum)
                {
                    if (i % 2 == 0)
                    {
                        DataGridView_Cell_Vol.Rows[i / 2].Cells[1].Style.BackColor = Color.FromArgb(128, 255, 128);
                    }
                    else
                    {
                        DataGridView_Cell_Vol.Rows[(i - 1) / 2].Cells[3].Style.BackColor = Color.FromArgb(128, 255, 128);
                    }
                }
            }
        }
        /// <summary>
        /// Fills DataGridView_Temp. There are two layouts: a plain numbered list when isOldPool is
        /// set, or probe slots grouped by type otherwise.
        /// </summary>
        public void UpdateTemp()
        {
            // The old layout shows the first TempCount entries as-is, with a label built from the
            // language lookup plus a 1-based index.
            if (Program.bms_rev_basic_info.isOldPool)
            {
                DataGridView_Temp.RowCount = Program.bms_rev_basic_info.TempCount;
                for (int i = 0; i < Program.bms_rev_basic_info.TempCount; i++)
                {
                    DataGridView_Temp.Rows[i].Cells[0].Value = string.Format("{0}{1}", Class.Language.SelectLanguage("S_温度"), (i + 1));
                    DataGridView_Temp.Rows[i].Cells[1].Value = Program.bms_rev_basic_info.Temp_Tot[i];
                }
            }
            else
            {
                // The slot index decides the group: 0 to 5 are cell probes, 6 and 7 are ambient, 8
                // and 9 are MOS. Slots from 10 upward match no group and are never shown.
                Dictionary<string, string> cellTemps = new Dictionary<string, string>();
                Dictionary<string, string> ambientTemps = new Dictionary<string, string>();
                Dictionary<string, string> mosTemps = new Dictionary<string, string>();

                int cellTempCount = 0, ambientTempCount = 0, mosTempCount = 0;
                for (int i = 0; i < Program.bms_rev_basic_info.Temp_Tot.Length; i++)
                {
                    // A slot equal to the negated TempOffset is treated as absent and skipped. For
                    // example, with a TempOffset of 40, a value of -40 hides that probe.
                    if (Program.bms_rev_basic_info.Temp_Tot[i] != -Program.global_data.TempOffset)
                    {
                        if (i < 6)
                        {
                            cellTempCount++;
                            // The values 215 and 214 are replaced by the open-circuit and
                            // short-circuit texts. Any other value is shown as its number. The
                            // keys cannot collide, because each key includes the distinct slot
                            // index.
                            switch (Program.bms_rev_basic_info.Temp_Tot[i])
                            {
                                case 215:
                                    cellTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_电芯温度"), i + 1), "温度开路");
                                    break;
                                case 214:
                                    cellTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_电芯温度"), i + 1), "温度短路");
                                    break;
                                default:
                                    cellTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_电芯温度"), i + 1), string.Format("{0}", Program.bms_rev_basic_info.Temp_Tot[i]));
                                    break;
                            }
                        }
                        // Ambient probes are numbered from 1 by subtracting 5, so slots 6 and 7
                        // become 1 and 2.
                        if (i >= 6 && i < 8)
                        {
                            ambientTempCount++;
                            switch (Program.bms_rev_basic_info.Temp_Tot[i])
                            {
                                case 215:
                                    ambientTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_环境温度"), i - 5), Class.Language.SelectLanguage("S_温度开路"));
                                    break;
                                case 214:
                                    ambientTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_环境温度"), i - 5), Class.Language.SelectLanguage("S_温度短路"));
                                    break;
                                default:
                                    ambientTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_环境温度"), i - 5), string.Format("{0}", Program.bms_rev_basic_info.Temp_Tot[i]));
                                    break;
                            }
                        }
                        // MOS probes are numbered from 1 by subtracting 7, so slots 8 and 9 become
                        // 1 and 2.
                        if (i >= 8 && i < 10)
                        {
                            mosTempCount++;
                            switch (Program.bms_rev_basic_info.Temp_Tot[i])
                            {
                                case 215:
                                    mosTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_MOS温度"), i - 7), Class.Language.SelectLanguage("S_温度开路"));
                                    break;
                                case 214:
                                    mosTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_MOS温度"), i - 7), Class.Language.SelectLanguage("S_温度短路"));
                                    break;
                                default:
                                    mosTemps.Add(string.Format("{0}{1}", Class.Language.SelectLanguage("S_MOS温度"), i - 7), string.Format("{0}", Program.bms_rev_basic_info.Temp_Tot[i]));
                                    break;
                            }
                        }
                    }
                }
                // The row count equals the number of probes kept. Each counter is raised once per
                // dictionary entry, so the count matches the rows written below.
                DataGridView_Temp.RowCount = cellTempCount + ambientTempCount + mosTempCount;

                // One running index k fills the rows, writing all cell probes first, then ambient,
                // then MOS, with no gaps between the groups.
                int k = 0;
                foreach (var entry in cellTemps)
                {
                    DataGridView_Temp.Rows[k].Cells[0].Value = entry.Key;
                    DataGridView_Temp.Rows[k].Cells[1].Value = entry.Value;
                    k++;
                }
                foreach (var entry in ambientTemps)
                {
                    DataGridView_Temp.Rows[k].Cells[0].Value = entry.Key;
                    DataGridView_Temp.Rows[k].Cells[1].Value = entry.Value;
                    k++;
                }
                foreach (var entry in mosTemps)
                {
                    DataGridView_Temp.Rows[k].Cells[0].Value = entry.Key;
                    DataGridView_Temp.Rows[k].Cells[1].Value = entry.Value;
                    k++;
                }
            }
        }
        /// <summary>
        /// Shows eight input bits as check boxes and four output bits as signal lamps. Bit n of a
        /// mask drives box or lamp n + 1.
        /// </summary>
        public void UpdateInputOutput()
        {
            // Bit 0 drives box 1, and each later box shifts the mask one more bit to the right
            // before masking with 0x01.
            CheckBox_InputStatus_1.Checked = Convert.ToBoolean(Program.bms_rev_basic_info.InputStatus & 0x01);
            CheckBox_InputStatus_2.Checked = Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 1) & 0x01);
            CheckBox_InputStatus_3.Checked = Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 2) & 0x01);
            CheckBox_InputStatus_4.Checked = Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 3) & 0x01);
            CheckBox_InputStatus_5.Checked = Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 4) & 0x01);
            CheckBox_InputStatus_6.Checked = Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 5) & 0x01);
            // With connection style 3, bits 6 and 7 are inverted, so a cleared bit shows as
            // checked. All other styles show them directly.
            if (Program.global_data.Upper_Connect_Style == 3)
            {
                CheckBox_InputStatus_7.Checked = !Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 6) & 0x01);
                CheckBox_InputStatus_8.Checked = !Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 7) & 0x01);
            }
            else
            {
                CheckBox_InputStatus_7.Checked = Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 6) & 0x01);
                CheckBox_InputStatus_8.Checked = Convert.ToBoolean((Program.bms_rev_basic_info.InputStatus >> 7) & 0x01);
            }

            // A set output bit turns its lamp green and a cleared bit turns it red. The blink
            // speed is 300 in both branches, so only the colour shows the state.
            if ((Program.bms_rev_basic_info.OutputStatus & 0x01) == 0x01)
            {
                SignalLamp_OutputStatus_1.TwinkleSpeed = 300;
                SignalLamp_OutputStatus_1.LampColor[0] = Color.FromArgb(0, 192, 0);
            }
            else
            {
                SignalLamp_OutputStatus_1.TwinkleSpeed = 300;
                SignalLamp_OutputStatus_1.LampColor[0] = Color.FromArgb(255, 77, 59);
            }

            if (((Program.bms_rev_basic_info.OutputStatus >> 1) & 0x01) == 0x01)
            {
                SignalLamp_OutputStatus_2.TwinkleSpeed = 300;
                SignalLamp_OutputStatus_2.LampColor[0] = Color.FromArgb(0, 192, 0);
            }
            else
            {
                SignalLamp_OutputStatus_2.TwinkleSpeed = 300;
                SignalLamp_OutputStatus_2.LampColor[0] = Color.FromArgb(255, 77, 59);
            }

            if (((Program.bms_rev_basic_info.OutputStatus >> 2) & 0x01) == 0x01)
            {
                SignalLamp_OutputStatus_3.TwinkleSpeed = 300;
                SignalLamp_OutputStatus_3.LampColor[0] = Color.FromArgb(0, 192, 0);
            }
            else
            {
                SignalLamp_OutputStatus_3.TwinkleSpeed = 300;
                SignalLamp_OutputStatus_3.LampColor[0] = Color.FromArgb(255, 77, 59);
            }

            if (((Program.bms_rev_basic_info.OutputStatus >> 3) & 0x01) == 0x01)
            {
                SignalLamp_OutputStatus_4.TwinkleSpeed = 300;
                SignalLamp_OutputStatus_4.LampColor[0] = Color.FromArgb(0, 192, 0);
            }
            else
            {
                SignalLamp_OutputStatus_4.TwinkleSpeed = 300;
                SignalLamp_OutputStatus_4.LampColor[0] = Color.FromArgb(255, 77, 59);
            }

        }

    }
}
