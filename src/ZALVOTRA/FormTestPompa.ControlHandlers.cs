/*
 * Event handlers for the pump test form. They rotate the chart's 3D view within fixed bounds and
 * keep two checkable test lists mutually exclusive, with TESTS_DENSO_PROGRAMMATI recording which
 * list is active. They also restore the pump and pump type from a delimited temp file before
 * exporting a report, and map RPO values through a calibration table when the pump data has the
 * "QN" extension. State is shared through static members of Form1 (TESTINCORSO, POMPA_SELEZIONATA,
 * datipompa) and through instance flags on this form.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using Dundas.Gauges.WinControl;

namespace ZALVOTRA
{
    /// <summary>
    /// Form per i test
    /// </summary>
    /// 
    public partial class FormTestPompa : Form
    {
        #region Chart
        /// <summary>
        /// Agirsco sulla rotazione offset in X e Y
        /// 1. Aumento
        /// 2. Diminuisco
        /// 3. Aumento
        /// 4. Diminuisco
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IncreaseXRotation(object sender, EventArgs e)
        {
            // Rotation only applies while the chart is shown; only the first chart area is
            // changed.
            if (this.chart1.Visible)
            {
                // The bound is checked before the step, so XAngle stays within 0..115 in steps of
                // 3: from 0 it reaches 114, then 117 is refused and the angle stays at 114.
                if (this.chart1.ChartAreas[0].Area3DStyle.XAngle + 3 <= 115)
                {
                    this.chart1.ChartAreas[0].Area3DStyle.XAngle += 3;
                }
            }
        }
        /// <summary>
        /// Agirsco sulla rotazione offset in X e Y
        /// 1. Aumento
        /// 2. Diminuisco
        /// 3. Aumento
        /// 4. Diminuisco
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DecreaseXRotation(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                // Lower bound: starting from 2, the step would give -1, so the angle stays at 2
                // rather than being clamped to 0.
                if (this.chart1.ChartAreas[0].Area3DStyle.XAngle - 3 >= 0)
                {
                    this.chart1.ChartAreas[0].Area3DStyle.XAngle -= 3;
                }
            }
        }
        /// <summary>
        /// Agirsco sulla rotazione offset in X e Y
        /// 1. Aumento
        /// 2. Diminuisco
        /// 3. Aumento
        /// 4. Diminuisco
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IncreaseYRotation(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                // Same 0..115 range and step of 3 as the X rotation, applied to YAngle.
                if (this.chart1.ChartAreas[0].Area3DStyle.YAngle + 3 <= 115)
                {
                    this.chart1.ChartAreas[0].Area3DStyle.YAngle += 3;
                }
            }
        }
        /// <summary>
        /// Agirsco sulla rotazione offset in X e Y
        /// 1. Aumento
        /// 2. Diminuisco
        /// 3. Aumento
        /// 4. Diminuisco
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DecreaseYRotation(object sender, EventArgs e)
        {
            if (chart1.Visible)
            {
                // Same lower-bound rule as DecreaseXRotation: a step that would go below 0 is
                // skipped entirely.
                if (this.chart1.ChartAreas[0].Area3DStyle.YAngle - 3 >= 0)
                {
                    this.chart1.ChartAreas[0].Area3DStyle.YAngle -= 3;
                }
            }
        }
        #endregion
        private void SyncTestItemsState(object sender, EventArgs e)
        {
            // Toggling is allowed only with a pump selected and no test running; otherwise the
            // click does nothing.
            if (Form1.POMPA_SELEZIONATA && !Form1.TESTINCORSO)
            {
                this.ESEGUI_PRESSURELOST = !this.ESEGUI_PRESSURELOST;
                // Switching pressure-lost on unchecks every result item; switching it off leaves
                // the checks as they are.
                if (this.ESEGUI_PRESSURELOST)
                {
                    for (int i = 0; i < this.resultsList.Items.Count; i++)
                    {
                        this.resultsList.Items[i].Checked = false;
                    }
                }
            }
        }
        private void MarkTestProceed(object sender, EventArgs e)
        {
            // Only sets the flag; nothing in these handlers resets it.
            this.procedi_col_test = true;
            return;
        }
        private void UpdateDensoTestItems(object sender, EventArgs e)
        {
            // Selects every result item and clears the pump list, so only one of the two lists is
            // selected at a time.
            for (int i = 0; i < this.resultsList.Items.Count; i++)
            {
                this.resultsList.Items[i].Checked = true;
            }
            for (int i = 0; i < this.PumpListView.Items.Count; i++)
            {
                this.PumpListView.Items[i].Checked = false;
            }
            // False marks the result list as the active selection; UpdateDensoTestItemsAlt sets it
            // true.
            this.TESTS_DENSO_PROGRAMMATI = false;
            return;
        }

        private void UpdateDensoTestItemsAlt(object sender, EventArgs e)
        {
            // Mirror of UpdateDensoTestItems: clears the result list and checks every pump list
            // item.
            for (int i = 0; i < this.resultsList.Items.Count; i++)
            {
                this.resultsList.Items[i].Checked = false;
            }
            for (int i = 0; i < this.PumpListView.Items.Count; i++)
            {
                this.PumpListView.Items[i].Checked = true;
            }
            this.TESTS_DENSO_PROGRAMMATI = true;
            return;
        }
        private void ClearSecondaryItems(object sender, EventArgs e)
        {
            // Clearing either list also resets TESTS_DENSO_PROGRAMMATI to false.
            for (int i = 0; i < this.resultsList.Items.Count; i++)
            {
                this.resultsList.Items[i].Checked = false;
            }
            this.TESTS_DENSO_PROGRAMMATI = false;
            return;
        }

        private void ClearPrimaryItems(object sender, EventArgs e)
        {
            for (int i = 0; i < this.PumpListView.Items.Count; i++)
            {
                this.PumpListView.Items[i].Checked = false;
            }
            this.TESTS_DENSO_PROGRAMMATI = false;
            return;
        }

        private void SelectPumpInList(object sender, EventArgs e)
        {
            // FindString returns the first item that starts with the typed text, or -1 when none
            // does, in which case the selection is left unchanged.
            int num = this.listBoxPumps.FindString(this.textBox_pump.Text);
            if (num != -1)
            {
                this.listBoxPumps.SetSelected(num, true);
            }
        }

        private void HandlePressureLostToggle(object sender, EventArgs e)
        {
            // The pressure-lost flag is reset even during a test; the pump list is cleared only
            // when no test is running.
            this.ESEGUI_PRESSURELOST = false;
            if (!Form1.TESTINCORSO)
            {
                this.ClearPrimaryItems(null, null);
            }
        }

        private void HandleTestStopped(object sender, EventArgs e)
        {
            // The result list is cleared only when no test is running.
            if (!Form1.TESTINCORSO)
            {
                this.ClearSecondaryItems(null, null);
            }
        }
        private void LoadSettingsFile(object sender, EventArgs e)
        {
            // Each line is split on any of these characters: "Pump name;P1" gives ["Pump name",
            // "P1"], and fields[1] is the value.
            char[] separators = new char[] { '-', ',', ';' };
            bool flag = File.Exists(System.Windows.Forms.Application.StartupPath + "\\TEMP\\temp_file.dat");
            if (flag)
            {
                StreamReader streamReader = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\TEMP\\temp_file.dat");
                string line;
                // Reading stops at end of file or at the first empty line; an exception while
                // reading also ends the loop.
                while (true)
                {
                    try
                    {
                        line = streamReader.ReadLine();
                        if (line == null || line == "")
                        {
                            streamReader.Close();
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    string[] fields = line.Split(separators);
                    string key = fields[0].Trim();
                    if (key == "Pump name")
                    {
                        string pumpName = fields[1].Trim();
                        int num = 0;
                        // Every item is compared with the trimmed value as an exact string, and
                        // setting Text selects the matching entry.
                        while (num < this.listBoxPumps.Items.Count)
                        {
                            if (this.listBoxPumps.Items[num].ToString() == pumpName)
                            {
                                this.listBoxPumps.Text = pumpName;
                            }
                            num += 1;
                        }
                    }
                    else if (key == "Injector name")
                    {
                        string injectorName = fields[1].Trim();
                        // Same exact-match restore for the pump type combo box, using the
                        // "Injector name" key.
                        for (int i = 0; i < this.comboBoxPumpType.Items.Count; i++)
                        {
                            if (this.comboBoxPumpType.Items[i].ToString() == injectorName)
                            {
                                this.comboBoxPumpType.Text = injectorName;
                            }
                        }
                    }
                }
            }
            else
            {
                // When the file is missing only a message is shown, and the export below still
                // runs.
                MessageBox.Show("Non si trova il file temporaneo per l'importazione. Contattare l'amministratore!");
            }
            // The report is exported in every case, after any selections have been restored.
            ExportPumpReport(null, null);
        }
        public string GetRPOFromTable(string in_RPOvalue)
        {
            // Without the "QN" extension or an RPO table, the input string is returned unchanged.
            string result = in_RPOvalue;
            if (Form1.datipompa.estensione == "QN" && Form1.datipompa.RPO_Table != null)
            {
                // The table is loaded again from Form1.datipompa on every call.
                CalibrationTable calibrationTable = new CalibrationTable();
                calibrationTable.LoadTable(Form1.datipompa.RPO_Table);
                NumberFormatInfo provider = new NumberFormatInfo
                {
                    NumberDecimalSeparator = "."
                };
                // Accepts either decimal separator whatever the culture: "1,25" becomes "1.25" and
                // parses as 1.25.
                double v = Convert.ToDouble(in_RPOvalue.Replace(',', '.'), provider);
                v = calibrationTable.Execute(v);
                // Rounds to 5 places. Convert.ToString follows the current culture, so any comma
                // is turned back into a dot: a table result of 1.234567 becomes "1.23457".
                v = System.Math.Round(v, 5);
                string text = Convert.ToString(v).Replace(',', '.');
                result = text;
                Form1.PrintLog("Changing RPO to " + text);
            }
            return result;
        }
        private string FormatCalibratedValue(double val)
        {
            // Unlike GetRPOFromTable, the default here is always reformatted: the value is rounded
            // to 5 places and written with a dot, even when no table is applied.
            string result = Convert.ToString(System.Math.Round(val, 5)).Replace(',', '.');
            if (Form1.datipompa.estensione == "QN" && Form1.datipompa.RPO_Table != null)
            {
                CalibrationTable calibrationTable = new CalibrationTable();
                calibrationTable.LoadTable(Form1.datipompa.RPO_Table);
                // The calibration runs on the raw value, and only its result is rounded and
                // formatted.
                string text = Convert.ToString(System.Math.Round(calibrationTable.Execute(val), 5)).Replace(',', '.');
                Form1.PrintLog("Changing RPO in Log " + text);
                result = text;
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components container, when it exists, before the base Form disposes
            // itself.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }
    }
}
