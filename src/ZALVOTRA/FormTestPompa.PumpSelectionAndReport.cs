/*
 * Sets up the pump-test screen when a pump is chosen, clears the chosen pump's data, and writes
 * report and customer rows to an OleDb database. ExportPumpReport checks the list selection and
 * the machine type. When no test is running, it rebuilds the result grids, drops the report table,
 * loads the pump's DRV and pulse files, writes a small log and prepares the free-test panel. The
 * methods share state through the static fields on Form1 (datipompa, datidrv, step counters,
 * flags) and through the form's conn connection, which each database method opens and closes
 * itself.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using Dundas.Charting.WinControl;

namespace ZALVOTRA
{
    public partial class FormTestPompa : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the chosen pump to an unselected state. It blanks the descriptor strings, zeroes
        /// the currents, step counters and current-test indices, and nulls the object fields. It
        /// also restores the four delete icons and turns the injector form's vacuum default back
        /// on.
        /// </summary>
        private void ResetPumpData()
        {
            Form1.datipompa.N1 = "";
            Form1.datipompa.I_RegulatorCurrent = 0;
            Form1.datipompa.II_RegulatorCurrent = 0;
            Form1.datipompa.SwitchingCurrent = 0;
            Form1.datipompa.MaximumRegulatorCurrent = 0;
            Form1.datipompa.MinimumRegulatorCurrent = 0;
            Form1.datipompa.I_RegulatorCurrentForInjTests = 0;
            Form1.datipompa.N8 = "";
            Form1.datipompa.N9 = "";
            Form1.datipompa.N10 = "";
            Form1.datipompa.PressureControl = null;
            Form1.datipompa.PumpDirection = null;
            Form1.datipompa.CalibrationTests = null;
            Form1.CURRENT_TEST_DENSOEXT = 0;
            Form1.STEPS_TESTDRV_CONTINUITY = 0;
            Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN = 0;
            Form1.STEPS_TESTDRV_FUNCTIONALITYUP = 0;
            DeleteIconTop.BackgroundImage = global::ZALVOTRA.Properties.Resources.ICON_DELETE;
            DeleteIconMiddle.BackgroundImage = global::ZALVOTRA.Properties.Resources.ICON_DELETE;
            Form1.STEPS_TEST_DENSOEXT = 0;
            Form1.STEPS_TEST_AIRCLEANING = 0;
            Form1.CURRENT_TEST_REGULATOR = 0;
            Form1.CURRENT_TEST_PRESSURELOST = 0;
            Form1.CURRENT_TEST_LOWSPEED = 0;
            Form1.CURRENT_TEST_EFFICIENCY = 0;
            Form1.datipompa.N5 = "";
            Form1.datipompa.N6 = "";
            Form1.datipompa.N7 = "";
            Form1.datipompa.WorkingTemperature = 0;
            Form1.datipompa.InnerVolume = 0;
            Form1.datipompa.RegulatorType = null;
            Form1.STEPS_TEST_REGULATOR = 0;
            Form1.STEPS_TEST_CALIBRATION = 0;
            Form1.STEPS_TEST_EFFICIENCY = 0;
            Form1.datipompa.N2 = "";
            Form1.datipompa.N3 = "";
            Form1.datipompa.N4 = "";
            Form1.datipompa.II_RegulatorCurrentForInjTests = 0;
            Form1.datipompa.DRV_FileName = "";
            Form1.datidrv.DRV_Code = "";
            Form1.datidrv.Manufacturer = "";
            Form1.STEPS_TEST_LOWSPEED = 0;
            Form1.STEPS_TEST_PRESSURELOST = 0;
            DeleteIconLow.BackgroundImage = global::ZALVOTRA.Properties.Resources.ICON_DELETE;
            Form1.datipompa.Serial = null;
            Form1.datipompa.Manufacturer = null;
            Form1.datipompa.PumpCode = null;
            DeleteIconBottom.BackgroundImage = global::ZALVOTRA.Properties.Resources.ICON_DELETE;
            Form1.InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM = true;
        }

        /// <summary>
        /// Event handler that switches the first chart series to a pie chart.
        /// </summary>
        private void SetSeriesType(Object sender, System.EventArgs e)
        {
            this.chart1.Series[0].Type = SeriesChartType.Pie;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the first chart area is not a ChartArea3D. The
        /// same holds for DisableChartArea3D.
        /// </summary>
        private void EnableChartArea3D(Object sender, System.EventArgs e)
        {
            ((ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.Enable3D = true;
        }

        private void DisableChartArea3D(Object sender, System.EventArgs e)
        {
            ((ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.Enable3D = false;
        }

        /// <summary>
        /// Selects the pump highlighted in listBoxPumps and prepares the testing windows for it.
        /// Each check that fails ends the method early, so later steps run only for a valid
        /// selection with valid parameters that the install step accepts.
        /// </summary>
        private void ExportPumpReport(Object sender, System.EventArgs e)
        {
            string s;
            string stringa = null;
            int seleziona = listBoxPumps.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected.
            if (seleziona <= -1)
            {
                return;
            }
            // RefreshPumpDisplay can set Form1.INVALID_PAR, which is read right after it, so the
            // order matters.
            RefreshPumpDisplay();
            if (Form1.INVALID_PAR)
            {
                return;
            }
            // For these machine names the fip dialog decides. OK_to_install is cleared before the
            // dialog is shown, so the method goes on only if the dialog sets it back to true.
            // Other machines skip the dialog.
            if (Form1.MACHINE.ToUpper() == "AMIRIS"
                || Form1.MACHINE.ToUpper() == "DTS"
                || Form1.MACHINE.ToUpper() == StringVault.GetString(81512)
                || Form1.MACHINE.ToUpper() == StringVault.GetString(81520)
                || Form1.MACHINE.ToUpper() == StringVault.GetString(81528))
            {
                Form1.fip.OK_to_install = false;
                Form1.fip.ShowDialog();
            }
            else
            {
                Form1.fip.OK_to_install = true;
            }
            if (!Form1.fip.OK_to_install)
            {
                return;
            }
            // The pump counts as selected even while a test is running. In that case only the grid
            // rebuild and file loading below are skipped.
            Form1.POMPA_SELEZIONATA = true;
            if (!Form1.TESTINCORSO)
            {
                // Both list views get the same three columns with widths of 125, 81 and 84 pixels,
                // and any old rows are removed.
                resultsList.View = View.Details;
                resultsList.GridLines = true;
                resultsList.Columns.Clear();
                resultsList.Items.Clear();
                resultsList.Columns.Add(StringVault.GetString(81549), 125, HorizontalAlignment.Center);
                resultsList.Columns.Add(StringVault.GetString(81540), 81, HorizontalAlignment.Center);
                resultsList.Columns.Add(StringVault.GetString(81559), 84, HorizontalAlignment.Center);
                PumpListView.View = View.Details;
                PumpListView.GridLines = true;
                PumpListView.Columns.Clear();
                PumpListView.Items.Clear();
                PumpListView.Columns.Add(StringVault.GetString(81549), 125, HorizontalAlignment.Center);
                PumpListView.Columns.Add(StringVault.GetString(81540), 81, HorizontalAlignment.Center);
                PumpListView.Columns.Add(StringVault.GetString(81559), 84, HorizontalAlignment.Center);
                FillTestList();
                // Drops the Prova table that SaveReportEntry writes to, so earlier report rows are
                // discarded for the new pump.
                cancella_report();
                s = "";
                stringa = "";
                Form1.datidrv.NominalCurrent = 13.3F;
                if (Form1.datipompa.DRV_FileName != null)
                {
                    // Both paths point into the parametri folder under the program's startup
                    // folder. The DRV file feeds LoadTestDrive and the pulse file feeds
                    // LoadPilotingData.
                    s = System.Windows.Forms.Application.StartupPath + "\\parametri\\" + Form1.datipompa.DRV_FileName;
                    stringa = System.Windows.Forms.Application.StartupPath + "\\parametri\\" + Form1.datipompa.PulseFileName;
                    LoadTestDrive(s);
                    LoadPilotingData(stringa);
                    // The DRV steps just read make the DRV test list, shown in its own window.
                    Form1.DRVTestForm.caricaTEST_DRV();
                    // The DRV window opens only if at least one continuity or functionality step
                    // was loaded. For example, counters of 0, 0 and 0 leave it hidden.
                    if (Form1.STEPS_TESTDRV_CONTINUITY + Form1.STEPS_TESTDRV_FUNCTIONALITYUP + Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN > 0)
                        Form1.DRVTestForm.Show();
                }
                StreamWriter sss;
                // Opened with append set to false, so each selection overwrites drv\log.txt with
                // just the manufacturer and the selected list text.
                sss = new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + "\\drv\\log.txt", false);
                sss.WriteLine("Pompa: " + Form1.datipompa.Manufacturer);
                sss.WriteLine("Selezionato:  " + listBoxPumps.Text);
                sss.Flush();
                sss.Close();

                Form1.FreeTestForm.setta_pannello_pompa();
                Form1.FreeTestForm.impostaregolatori();
                // For pumps whose extension is "X", both RPO indicators start at 0.90.
                if (Form1.datipompa.estensione == "X")
                {
                    Form1.FreeTestForm.label_RPO1A.NumericIndicators[0].Value = (double)0.90;
                    Form1.FreeTestForm.label_RPO2A.NumericIndicators[0].Value = (double)0.90;
                }
            }
            // The rest runs only when MACHINE is exactly "AMIRIS", or "DTS" in any letter case,
            // and the Denso external encoder flag is set.
            if (Form1.MACHINE != "AMIRIS" && Form1.MACHINE.ToUpper() != "DTS")
            {
                return;
            }
            if (!Form1.DENSO_EXT_ENCODER)
            {
                return;
            }
            // PumpType is compared case-insensitively, so "hp" or "Xp" also open the dialog. Its
            // language is refreshed before it is shown modally.
            if (Form1.datipompa.PumpType.ToUpper() == "HP" || Form1.datipompa.PumpType.ToUpper() == "XP")
            {
                Form1.fad.aggiorna_lingua();
                Form1.fad.ShowDialog();
            }
        }

        public void cancella_report()
        {
            // There is no try block here, so an exception from the DROP reaches the caller before
            // Close runs.
            conn.Open();
            new OleDbCommand("DROP TABLE [Prova]", conn).ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. For example,
        /// d'Arco becomes d''Arco. A null value stays null, and C# concatenation turns it into
        /// empty text.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds and runs one INSERT into Prova. The first field joins the current short time, the
        /// manufacturer, the pump code and the extension, using text from StringVault between the
        /// parts. The four column values follow as quoted fields, and StringVault supplies the
        /// closing text.
        /// </summary>
        private void SaveReportEntry(string column1, string column2, string column3, string column4)
        {
            string e;
            conn.Open();
            // The statement starts with an opening quote. Every following value is placed between
            // quotes, so each one passes through EscapeSqlText.
            e = "INSERT INTO [Prova]" + " VALUES(" + '\'';
            e = e + DateTime.Now.ToShortTimeString() + StringVault.GetString(80134)
                + EscapeSqlText(Form1.datipompa.Manufacturer) + StringVault.GetString(80142)
                + EscapeSqlText(Form1.datipompa.PumpCode) + EscapeSqlText(Form1.datipompa.estensione) + "','";
            e = e + EscapeSqlText(column1) + "','" + EscapeSqlText(column2) + "','" + EscapeSqlText(column3) + "','"
                + EscapeSqlText(column4) + StringVault.GetString(80133);
            new OleDbCommand(e, conn).ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// Inserts the customer's name, address and phone as one row of InformazioniPompa. Any
        /// exception is swallowed after the connection is closed, so the caller can't tell that the
        /// row was not written.
        /// </summary>
        public void scrividaticliente(string nome, string indirizzo, string telefono)
        {
            try
            {
                conn.Open();
                new OleDbCommand("INSERT INTO [InformazioniPompa]" + " VALUES("
                    + '\'' + EscapeSqlText(nome) + "','" + EscapeSqlText(indirizzo) + "','" + EscapeSqlText(telefono) + "'" + ")" + ";", conn).ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception)
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Inserts the header text and the parameter release from Form1 as one row of
        /// InformazioniRais. Failures are handled the same way as in scrividaticliente.
        /// </summary>
        public void scrividatigenerali()
        {
            try
            {
                conn.Open();
                new OleDbCommand("INSERT INTO [InformazioniRais]" + " VALUES("
                    + '\'' + EscapeSqlText(Form1.INTESTAZIONE) + "','" + EscapeSqlText(Form1.RELEASE_PARAMETRI) + "'" + ")" + ";", conn).ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception)
            {
                conn.Close();
            }
        }
    }
}
