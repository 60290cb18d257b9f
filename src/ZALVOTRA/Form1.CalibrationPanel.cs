/*
 * Moves the calibration and board-settings panels in and out of the main window, and also handles
 * shutdown, the raw-data window, reading-to-text conversions and alarm stops.
 * RefreshCalibrationControls copies the settings fields into calibrationForm's controls and
 * re-parents its panel3 onto panel_main. SaveCalibration reads those controls back into the same
 * fields, and chiudi_taratura then moves the panel off panel_main. ShowBoardSettings and
 * chiudi_taraturascheda do the same for fBoardSetting's panel3. The machine radios and their
 * string-table numbers have to stay in the same order in both directions.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Connections;
using ZALVOTRA.Properties;

namespace ZALVOTRA
{

    public partial class Form1 : Form, CommunicationMember
    {
        /// <summary>
        /// The steps run in a fixed order: the last-execution update, then deleting the temp files,
        /// then SaveCountersAndExit, which is called directly with no sender or event arguments. An
        /// exception thrown while deleting a file ends the handler before SaveCountersAndExit runs.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            LicenseValidator2 licenseValidator = new LicenseValidator2();
            licenseValidator.UpdateLastExecution();
            DeleteTempFiles();
            SaveCountersAndExit(null, null);
        }

        /// <summary>
        /// Deletes the temporary files (*.tmp) left in the program folder.
        /// </summary>
        private void DeleteTempFiles()
        {
            // The search covers only the startup folder, not its subfolders. With a three-letter
            // extension pattern, GetFiles also matches longer extensions that begin with "tmp".
            foreach (string file in System.IO.Directory.GetFiles(Application.StartupPath, "*.tmp"))
                System.IO.File.Delete(file);
        }

        private void OpenRawDataForm(object sender, EventArgs e)
        {
            // The window opens only when LOGIN equals this table string; otherwise the click does
            // nothing.
            if (LOGIN == StringTable.GetString(63634))
            {
                try
                {
                    // Close throws on the first click, when no form exists yet, and on an already
                    // disposed form. The empty catch lets a new window open anyway, and closing
                    // the previous one keeps at most one raw-data window open.
                    formrawdata.Close();
                }
                catch
                {
                }
                formrawdata = new FormRawData();
                formrawdata.Show();
            }
        }

        private void RefreshCalibrationControls(object sender, EventArgs e)
        {
            RefreshFunctionButtons();

            // The two 2500 radios and their labels are only ever enabled here, never disabled, so
            // they stay as they were when MAX_BAR differs.
            if (MAX_BAR == ConstantTable.GetValue(608))
            {
                calibrationForm.radio_tec100_2500.Enabled = true;
                calibrationForm.radio_tec200_2500.Enabled = true;
                calibrationForm.label64.Enabled = true;
                calibrationForm.label65.Enabled = true;
            }

            // Each branch checks the radio whose table number SaveCalibration pairs with it at the
            // same index. If MACHINE matches none of them, no radio is changed and the previous
            // selection stays.
            string machine = MACHINE;
            if (machine == StringTable.GetString(63642))
            {
                calibrationForm.radio_tec100.Checked = true;
            }
            else if (machine == StringTable.GetString(63651))
            {
                calibrationForm.radio_tec100b.Checked = true;
            }
            else if (machine == StringTable.GetString(63660))
            {
                calibrationForm.radio_tec200.Checked = true;
            }
            else if (machine == StringTable.GetString(63669))
            {
                calibrationForm.radio_tec200hd.Checked = true;
            }
            else if (machine == StringTable.GetString(63676))
            {
                calibrationForm.radio_unitec.Checked = true;
            }
            else if (machine == StringTable.GetString(63685))
            {
                calibrationForm.radio_coditec.Checked = true;
            }
            else if (machine == StringTable.GetString(63693))
            {
                calibrationForm.radio_minitec.Checked = true;
            }
            else if (machine == StringTable.GetString(63701))
            {
                calibrationForm.radio_pcr.Checked = true;
            }
            else if (machine == StringTable.GetString(63709))
            {
                calibrationForm.radio_tecpump.Checked = true;
            }
            else if (machine == StringTable.GetString(63717))
            {
                calibrationForm.radio_tecpump2500.Checked = true;
            }
            else if (machine == StringTable.GetString(63729))
            {
                calibrationForm.radio_tec200_2500.Checked = true;
            }
            else if (machine == StringTable.GetString(63741))
            {
                calibrationForm.radio_tec100_2500.Checked = true;
            }

            if (DENSO_EXT_ABSENT)
            {
                calibrationForm.radio_denso_not.Checked = true;
            }
            if (DENSO_EXT_ENCODER)
            {
                calibrationForm.radio_denso_enc.Checked = true;
            }
            if (DENSO_EXT_PROXIMITY)
            {
                calibrationForm.radio_denso_prox.Checked = true;
            }
            // ToUpper makes the comparison ignore the case of the stored value. If neither string
            // matches, both inverter radios are left as they were.
            if (INVERTER_UTILIZZATO.ToUpper() == StringTable.GetString(64265))
            {
                calibrationForm.radio_abb.Checked = true;
            }
            if (INVERTER_UTILIZZATO.ToUpper() == StringTable.GetString(64269))
            {
                calibrationForm.radio_keb.Checked = true;
            }

            calibrationForm.textBox_sn.Text = SERIAL;

            string separatorFrom = StringTable.GetString(64273);
            string separatorTo = StringTable.GetString(64275);

            calibrationForm.textBox_ip.Text = IP_Address.ToString();
            calibrationForm.textBox_port.Text = PortNumber.ToString();
            calibrationForm.textBox_mac.Text = MAC_Address.ToString();

            // KF_INJ and KF_PUMP are shown in labels only; SaveCalibration does not read them
            // back, so they can't be edited on this panel.
            calibrationForm.label_kfinj.Text = KF_INJ.ToString();
            // Each fractional value gets the same replacement of separatorFrom by separatorTo
            // after ToString. SaveCalibration parses these boxes with BoardDecimalFormat.
            calibrationForm.label_kfinj.Text = calibrationForm.label_kfinj.Text.Replace(separatorFrom, separatorTo);
            calibrationForm.label_kfpump.Text = KF_PUMP.ToString();
            calibrationForm.label_kfpump.Text = calibrationForm.label_kfpump.Text.Replace(separatorFrom, separatorTo);

            calibrationForm.textBox_kspeed.Text = KSPEED.ToString();
            calibrationForm.textBox_kspeed.Text = calibrationForm.textBox_kspeed.Text.Replace(separatorFrom, separatorTo);

            calibrationForm.textBox_zrds.Text = ZRDS.ToString();
            calibrationForm.textBox_krds.Text = KRDS.ToString();
            calibrationForm.textBox_krds.Text = calibrationForm.textBox_krds.Text.Replace(separatorFrom, separatorTo);

            calibrationForm.textBox_zt1.Text = ZTEMP.ToString();
            calibrationForm.textBox_kt1.Text = KTEMP.ToString();
            calibrationForm.textBox_kt1.Text = calibrationForm.textBox_kt1.Text.Replace(separatorFrom, separatorTo);

            calibrationForm.textBox_zt2.Text = ZT2.ToString();
            calibrationForm.textBox_kt2.Text = KT2.ToString();
            calibrationForm.textBox_kt2.Text = calibrationForm.textBox_kt2.Text.Replace(separatorFrom, separatorTo);

            calibrationForm.textBox_zt3.Text = ZT3.ToString();
            calibrationForm.textBox_kt3.Text = KT3.ToString();
            calibrationForm.textBox_kt3.Text = calibrationForm.textBox_kt3.Text.Replace(separatorFrom, separatorTo);

            calibrationForm.textBox_temp.Text = DEFAULT_GRADI.ToString();
            calibrationForm.textBoxTempMinStartTest.Text = MIN_TEMP_TEST.ToString();
            calibrationForm.textBox_temp.Text.Replace(separatorFrom, separatorTo);

            calibrationForm.textBox_limitrpo.Text = datipompa.I_RegulatorCurrentForInjTests.ToString();
            calibrationForm.textBox_limitrpo.Text = calibrationForm.textBox_limitrpo.Text.Replace(separatorFrom, separatorTo);
            calibrationForm.check_pump_internal_pressure.Checked = SENSORE_PRESSIONE_POMPA_INTERNA;

            // textBox_Ki carries KP_TP and textBox_Zi carries ZP_TP, and SaveCalibration writes
            // them back into those same fields.
            calibrationForm.textBox_Ki.Text = KP_TP.ToString();
            calibrationForm.textBox_Ki.Text = calibrationForm.textBox_Ki.Text.Replace(separatorFrom, separatorTo);
            calibrationForm.textBox_Zi.Text = ZP_TP.ToString();

            calibrationForm.check_pip.Checked = SENSORE_PRESSIONE_POMPA_INPUT;
            calibrationForm.textBox_Kp.Text = KP_IP.ToString();
            calibrationForm.textBox_Kp.Text = calibrationForm.textBox_Kp.Text.Replace(separatorFrom, separatorTo);

            // IP_IP and KDivisor are formatted with format strings taken from the string table
            // rather than with the default ToString.
            calibrationForm.textBox_Zp.Text = IP_IP.ToString(StringTable.GetString(64283));
            calibrationForm.textBox_Zp.Text = calibrationForm.textBox_Zp.Text.Replace(separatorFrom, separatorTo);
            calibrationForm.textBox_lo_temp.Text = SOGLIA_RAFFREDDAMENTO_LO.ToString();

            calibrationForm.textBox_hi_temp.Text = SOGLIA_RAFFREDDAMENTO_HI.ToString();
            calibrationForm.textBox_pr.Text = COOLING_PRESSURE.ToString();
            calibrationForm.textBox_ti.Text = COOLING_PULSETIME.ToString();

            calibrationForm.textBox_kdiv.Text = KDivisor.ToString(StringTable.GetString(64277));
            calibrationForm.textBox_kdiv.Text = calibrationForm.textBox_kdiv.Text.Replace(separatorFrom, separatorTo);
            calibrationForm.textBox_maxrpm.Text = MAX_SPEED.ToString();

            calibrationForm.checkBox_pump_back.Checked = PUMP_BACKFLOW;
            // The two delta-t radios get opposite values, so exactly one of them ends up checked.
            // SaveCalibration reads only radio_deltat_100.
            calibrationForm.radio_deltat_100.Checked = DELTAT_CLASSICO;
            calibrationForm.radio_deltat_102.Checked = !DELTAT_CLASSICO;

            calibrationForm.checkBox_BE.Checked = bench_evolution;
            calibrationForm.checkBoxImpulsatore.Checked = impulsatore;
            // The port list is rebuilt from the ports present at each refresh. If com_impulsatore
            // is not among them, IndexOf returns -1 and the combo box ends up with no selection.
            calibrationForm.comboBoxCom.DataSource = SerialPort.GetPortNames();

            calibrationForm.comboBoxCom.SelectedIndex = calibrationForm.comboBoxCom.Items.IndexOf(com_impulsatore);
            calibrationForm.comboBoxCom.Enabled = impulsatore;

            // Re-parenting moves the panel inside the main window, and BringToFront puts it above
            // panel_main's other children.
            calibrationForm.panel3.Parent = panel_main;
            calibrationForm.panel3.BringToFront();
        }

        public static void chiudi_taratura()
        {
            // Giving panel3 back to calibrationForm removes it from panel_main's controls.
            calibrationForm.panel3.Parent = calibrationForm;
            ripristinavideo = true;
  
        }

        /// <summary>
        /// The set-up panel's OK button (wired in InitializeComponent): the values shown go back into
        /// the settings fields, the reverse of RefreshCalibrationControls, parsed as LoadSettings parses
        /// the file. LoadSettings, finding no settings file, then writes it anew from those fields, and
        /// the panel is given back. A value that does not parse throws before the file is rewritten, and
        /// the panel stays open.
        /// </summary>
        private void SaveCalibration(object sender, EventArgs e)
        {
            // The two arrays pair up by index and must match the order of the branches in
            // RefreshCalibrationControls. For example, if radio_tec200 is checked, i is 2,
            // names[2] is 63660, and MACHINE becomes the same string the refresh compares for that
            // radio. If no radio is checked, MACHINE keeps its value; if several are checked, the
            // last one in the array wins.
            RadioButton[] machines = { calibrationForm.radio_tec100, calibrationForm.radio_tec100b, calibrationForm.radio_tec200, calibrationForm.radio_tec200hd, calibrationForm.radio_unitec, calibrationForm.radio_coditec, calibrationForm.radio_minitec, calibrationForm.radio_pcr, calibrationForm.radio_tecpump, calibrationForm.radio_tecpump2500, calibrationForm.radio_tec200_2500, calibrationForm.radio_tec100_2500 };
            int[] names = { 63642, 63651, 63660, 63669, 63676, 63685, 63693, 63701, 63709, 63717, 63729, 63741 };
            for (int i = 0; i < machines.Length; i++)
                if (machines[i].Checked) MACHINE = StringTable.GetString(names[i]);
            // If neither inverter radio is checked, INVERTER_UTILIZZATO keeps its previous value.
            if (calibrationForm.radio_abb.Checked) INVERTER_UTILIZZATO = StringTable.GetString(64265);
            if (calibrationForm.radio_keb.Checked) INVERTER_UTILIZZATO = StringTable.GetString(64269);
            SERIAL = calibrationForm.textBox_sn.Text;
            IP_Address = calibrationForm.textBox_ip.Text;
            PortNumber = calibrationForm.textBox_port.Text;
            MAC_Address = calibrationForm.textBox_mac.Text;
            // Fractional fields are parsed with BoardDecimalFormat, while integer fields use
            // Convert.ToInt32 with the current culture. Fields are assigned one by one, so a parse
            // failure partway through leaves the earlier fields already changed in memory even
            // though the file is not rewritten.
            KSPEED = Convert.ToSingle(calibrationForm.textBox_kspeed.Text, BoardDecimalFormat);
            ZRDS = Convert.ToInt32(calibrationForm.textBox_zrds.Text);
            KRDS = Convert.ToSingle(calibrationForm.textBox_krds.Text, BoardDecimalFormat);
            ZTEMP = Convert.ToInt32(calibrationForm.textBox_zt1.Text);
            KTEMP = Convert.ToSingle(calibrationForm.textBox_kt1.Text, BoardDecimalFormat);
            ZT2 = Convert.ToInt32(calibrationForm.textBox_zt2.Text);
            KT2 = Convert.ToSingle(calibrationForm.textBox_kt2.Text, BoardDecimalFormat);
            ZT3 = Convert.ToInt32(calibrationForm.textBox_zt3.Text);
            KT3 = Convert.ToSingle(calibrationForm.textBox_kt3.Text, BoardDecimalFormat);
            DEFAULT_GRADI = Convert.ToInt32(calibrationForm.textBox_temp.Text);
            MIN_TEMP_TEST = Convert.ToInt32(calibrationForm.textBoxTempMinStartTest.Text);
            datipompa.I_RegulatorCurrentForInjTests = Convert.ToSingle(calibrationForm.textBox_limitrpo.Text, BoardDecimalFormat);
            SENSORE_PRESSIONE_POMPA_INTERNA = calibrationForm.check_pump_internal_pressure.Checked;
            KP_TP = Convert.ToSingle(calibrationForm.textBox_Ki.Text, BoardDecimalFormat);
            ZP_TP = Convert.ToInt32(calibrationForm.textBox_Zi.Text);
            SENSORE_PRESSIONE_POMPA_INPUT = calibrationForm.check_pip.Checked;
            KP_IP = Convert.ToSingle(calibrationForm.textBox_Kp.Text, BoardDecimalFormat);
            IP_IP = Convert.ToSingle(calibrationForm.textBox_Zp.Text, BoardDecimalFormat);
            SOGLIA_RAFFREDDAMENTO_LO = Convert.ToInt32(calibrationForm.textBox_lo_temp.Text);
            SOGLIA_RAFFREDDAMENTO_HI = Convert.ToInt32(calibrationForm.textBox_hi_temp.Text);
            COOLING_PRESSURE = Convert.ToInt32(calibrationForm.textBox_pr.Text);
            COOLING_PULSETIME = Convert.ToInt32(calibrationForm.textBox_ti.Text);
            KDivisor = Convert.ToSingle(calibrationForm.textBox_kdiv.Text, BoardDecimalFormat);
            MAX_SPEED = Convert.ToInt32(calibrationForm.textBox_maxrpm.Text);
            PUMP_BACKFLOW = calibrationForm.checkBox_pump_back.Checked;
            DELTAT_CLASSICO = calibrationForm.radio_deltat_100.Checked;
            bench_evolution = calibrationForm.checkBox_BE.Checked;
            // File.Delete does not throw when the file is already missing, so the save still goes
            // on to LoadSettings.
            System.IO.File.Delete(Application.StartupPath + StringTable.cva(59656));
            LoadSettings();
            chiudi_taratura();
        }
        public static void chiudi_taraturascheda()
        {
            // Moves the board panel off panel_main and sets the same ripristinavideo flag as
            // chiudi_taratura.
            fBoardSetting.panel3.Parent = calibrationForm;
            ripristinavideo = true;

        }

        private void ShowBoardSettings(object sender, EventArgs e)
        {
            RefreshFunctionButtons();
            // The channel selector is only ever disabled here. After a later change of machine it
            // stays disabled unless something else enables it again.
            if (MACHINE == StringTable.GetString(64290))
            {
                fBoardSetting.numericUpDownCh.Enabled = false;
            }
            fBoardSetting.panel3.Parent = panel_main;
            fBoardSetting.panel3.BringToFront();
        }

        public static string calcola_velocita(int input)
        {
            // METODO_CORRENTE records which conversion produced the last value. A new
            // CalibrationTable is built and its speed table reloaded on every call.
            METODO_CORRENTE = "CALIBRATION TABLE";
            CalibrationTable calctab = new CalibrationTable();
            calctab.LoadSpeedTable();
            // The cast truncates toward zero before scaling. For example, if Execute returns 12.7,
            // speedvoltage is 12, and with KSPEED 2.5 the result is 30 formatted with
            // NumberFormat.
            int speedvoltage = (int)calctab.Execute(input);
            return Convert.ToString(speedvoltage * KSPEED, Form1.NumberFormat);
        }

        public static string calcola_pressione(int input)
        {
            METODO_CORRENTE = "MATHEMATICAL MODEL";
            // KRDS is a float, so the division is floating point. For example, input 500 with KRDS
            // 2.5 gives 200, and with ZRDS 10 the result is 210. A KRDS of zero gives infinity
            // rather than an exception.
            return Convert.ToString(((input / KRDS) + ZRDS), Form1.NumberFormat);
        }


        private void UpdateMachineState()
        {
            // The block flag, the machine stop and the vacuum flag are set on every call,
            // whichever alarm is active.
            programma_bloccato_per_allarme = true;
            STOP_MACCHINA();
            disattiva_vacuum = true;

            if (bench_evolution)
            {
                // The F1 check means the OFF commands are sent only on the first call that finds
                // F1 enabled; once F1 is disabled, repeated calls send nothing more.
                if ((allarme.COVER == true || allarme.MAGNETO == true || allarme.EMERGENZA == true || allarme.LOCK == true) && F1ButtonBox.Enabled == true)
                {
                    F1ButtonBox.Enabled = false;
                    F1ButtonBox.BackgroundImage = Resources.f1_disabled;
                    HandleIncomingMessage(comando.TERMOREGOLAZIONE_OFF, 0);
                    STATO_F1 = false;
                    TERMOREGOLAZIONE = false;
                    HandleIncomingMessage(comando.SET_POMPA_OFF, 0);
                }
            }

            // Only the cover alarm is checked here, and it also records lastErrorCode from
            // constant 5.
            if (LICENZA_MAX_INIETTORI_UTILIZZABILI == ConstantTable.GetValue(608))
            {
                if (allarme.COVER == true && F1ButtonBox.Enabled == true)
                {
                    F1ButtonBox.Enabled = false;
                    F1ButtonBox.BackgroundImage = Resources.f1_disabled;
                    TERMOREGOLAZIONE = false;
                    STATO_F1 = false;
                    HandleIncomingMessage(comando.TERMOREGOLAZIONE_OFF, 0);
                    HandleIncomingMessage(comando.SET_POMPA_OFF, 0);
                    lastErrorCode = ConstantTable.GetValue(5);
                }
            }
            // F2 is disabled on every call, whatever the alarms are.
            if (F2ButtonBox.Enabled == true)
            {
                F2ButtonBox.Enabled = false;
                F2ButtonBox.BackgroundImage = Resources.f2_disabled;
            }

            // The oil alarm is ignored for the three named machines, and ToUpper makes the name
            // check case-insensitive. Unlike the branches above, F1 keeps its enabled state and
            // gets the normal image instead of the disabled one.
            if (allarme.OILMIN == true && MACHINE.ToUpper() != "RAILPUMP" && MACHINE.ToUpper() != "RAILPUMP2" && MACHINE.ToUpper() != "RAILPMASTER")
			{
				STATO_F1 = false;
                HandleIncomingMessage(comando.SET_POMPA_OFF, 0);
                F1ButtonBox.BackgroundImage = Resources.f1;
                TERMOREGOLAZIONE = false;
                HandleIncomingMessage(comando.TERMOREGOLAZIONE_OFF, 0);
            }
        }
    }
}
