/*
 * Drives a pump test through numbered steps, one step per call to ExecuteTestPhase, with FASE_TEST
 * holding the current step between calls. When SUBTEST is 1 it runs a two-point calibration: it
 * measures flow at current I1 and then at I2, derives a current for the middle of the flow range,
 * and checks it against Min_Is and Max_Is. Any other SUBTEST runs a flow check at a fixed current
 * built from CalculatedFlowValue plus an offset. Timing depends on the Form1.QUANTOMANCA
 * countdown, which each step sets and then waits on. Hardware commands are queued through
 * Form1.aggiungicomando_oneshot. The remaining helpers hide or rebuild the flow chart, end the
 * session, and tilt the chart's 3D view within fixed limits.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dundas.Charting.WinControl;

namespace ZALVOTRA
{
    public partial class FormTestPompa : Form
    {
        /// <summary>
        /// Advances the test by at most one step per call. Steps 0, 1, 8, 2, 3, 4, 5 and 99 are
        /// handled, and step 0 is also where a finished test returns. A step that waits on the
        /// countdown or on the operator does nothing until its condition holds. Step 9999 is set on
        /// a pressure error and matches no case, so later calls leave the state unchanged.
        /// </summary>
        private void ExecuteTestPhase()
        {
            // Calibration branch. The return at its end keeps the regulator switch below from
            // running for SUBTEST 1.
            if (SUBTEST == 1)
            {
                switch (FASE_TEST)
                {
                    case 0:

                        // The log text comes from the string table; it is prefixed with the
                        // version and the pump model.
                        Form1.log_operazione = StringTable.GetString(68995);
                        Form1.PrintLog(Form1.VERSIONE + ": " + Form1.datipompa.Model + ":" + Form1.log_operazione);
                        this.resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.LightGreen;
                        label_nominal.Text = "";
                        SetChartVisibility();
                        // The match is case-insensitive, so "on" and "On" also force vacuum on.
                        // Any other value, including an empty string, forces it off, and a null
                        // Vacuum throws on ToUpper.
                        if (Form1.test_calibration[SUBTEST].Vacuum.ToUpper() == "ON")
                        {
                            Form1.forza_stato_vacuum_on = true;
                        }
                        else Form1.forza_stato_vacuum_off = true;


                        // Commands run in the order they are queued: the flow measurement request
                        // first, then EVF off.
                        Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_POMPA);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
                        Form1.VELOCITA_SETTATA = Form1.test_calibration[SUBTEST].MotorSpeed;

                        // When RICHIEDI_VELOCITA is false the motor is started automatically. When
                        // it is true the operator is shown the wanted speed and the test waits at
                        // step 99 for procedi_col_test.
                        if (Form1.RICHIEDI_VELOCITA == false)
                        {

                            // Form1.calcola_velocita converts the rpm setting into the text sent
                            // after the colon of the inverter voltage command.
                            string volt = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + ":" + volt);
                            // An ABB inverter needs a separate rotation command before its start
                            // command. The other inverter has direction-specific start commands,
                            // so it needs only one command.
                            if (Form1.INVERTER_UTILIZZATO == "ABB")
                            {

                                if (Form1.datipompa.PumpDirection.ToUpper() == "LEFT")
                                {
                                    Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_SINISTRA_ABB);
                                }
                                else
                                {
                                    Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_DESTRA_ABB);
                                }
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_ABB);
                            }
                            else
                            {
                                if (Form1.datipompa.PumpDirection.ToUpper() == "LEFT")
                                {
                                    Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_LEFT);
                                }
                                else
                                {
                                    Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_RIGHT);
                                }
                            }


                            // Gives the motor a countdown of 3 to spin up; step 1 waits until the
                            // count drops below 1.
                            Form1.QUANTOMANCA = 3;
                            Form1.PrintLog("Motor Speed " + Form1.VELOCITA_SETTATA);

                            FASE_TEST = 1;
                        }
                        else
                        {
                            // Manual path: the pressure target is set to 0 and the status label
                            // shows the speed and vacuum the operator should set. The continue
                            // button is then shown and the step parks at 99.
                            Form1.PRESSIONE_SETTATA = 0;
                            string pres = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + ":" + pres);
                            string wanted = "Starting at: " + Form1.VELOCITA_SETTATA.ToString() + "rpm  vacuum:" + Form1.test_calibration[SUBTEST].Vacuum;
                            StatusLabel.Text = wanted;
                            procedi_col_test = false;
                            button_continue.Visible = true;
                            FASE_TEST = 99;
                        }
                        break;
                    case 1:

                        if (Form1.QUANTOMANCA < 1)
                        {
                            // Pressure is set only after the spin-up countdown has run out, so the
                            // motor is already turning when it is applied.
                            SetTargetPressure(Form1.test_calibration[SUBTEST].SettedPressure);


                            Form1.PrintLog("Set point pressione " + Form1.test_calibration[SUBTEST].SettedPressure);

                            // The countdown covers both phases. For example, TestTime 10 plus
                            // AdjustingTime_I1 5 gives 15. Step 8 waits until 5 remain; step 2
                            // then passes its own check (5 ≤ 10) on the next call. Step 3 samples
                            // flow until the count drops below 1.
                            Form1.QUANTOMANCA = Form1.test_calibration[SUBTEST].TestTime + Form1.test_calibration[SUBTEST].AdjustingTime_I1;
                            progressBar1.Value = 0;
                            // The progress bar is reset to span the whole new countdown.
                            progressBar1.Maximum = Form1.QUANTOMANCA;
                            // The PID start is requested only when pid_gia_attivato is false, and
                            // tick5sec is reset together with it.
                            if (Form1.pid_gia_attivato == false)
                            {
                                Form1.partenza_pid = true;
                                Form1.tick5sec = 0;
                            }
                            StatusLabel.Text = "";
                            FASE_TEST = 8;
                        }

                        break;
                    case 8:  //Adjusting Time I1
                        // The first RPO current is applied only once the remaining count has
                        // fallen to the I1 adjusting time.
                        if (Form1.QUANTOMANCA <= Form1.test_calibration[SUBTEST].AdjustingTime_I1)
                        {
                            RpoCurrentSetpoint = Form1.test_calibration[SUBTEST].I1;
                            // FormatCalibratedValue produces the text sent after the colon of the
                            // RPO current command.
                            string valore = FormatCalibratedValue(RpoCurrentSetpoint);
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + valore);
                            label_RPO1.Text = Form1.test_calibration[SUBTEST].I1 + " A";
                            FASE_TEST = 2;
                        }

                        break;
                    case 2:
                        if (Form1.QUANTOMANCA <= Form1.test_calibration[SUBTEST].TestTime)
                        {

                            // The pressure must lie strictly within ±0.10 of PRESSIONE_SETTATA.
                            // With a set point of 5.0, readings from 4.90 up to 5.10 inclusive are
                            // rejected only at the ends: 5.05 passes, while 5.10 fails.
                            if (Form1.PRESSIONE_ATTUALE > (float)Form1.PRESSIONE_SETTATA - (float)0.10 && Form1.PRESSIONE_ATTUALE < (float)Form1.PRESSIONE_SETTATA + (float)0.10)
                            {
                                StatusLabel.Text = "";
                                ConfigureChartStripLines();
                                Form1.AGGIORNA_GRAFICO_POMPA = true;
                                FASE_TEST = 3;
                            }
                            else
                            {

                                // FASE_TEST is moved to 9999 before the start-button handler is
                                // invoked with null sender and arguments. MessageBox.Show then
                                // blocks until the operator closes it, and only after that is the
                                // error logged.
                                FASE_TEST = 9999;
                                StartPumpTestButtonClick(null, null);
                                MessageBox.Show("Error Pressure during test");
                                Form1.PrintLog("Error Pressure during test");
                            }
                        }

                        break;
                    case 3:
                        // The flow is refreshed on every call, so the value kept is the last
                        // reading taken before the countdown drops below 1.
                        RISULTATOTEST = Form1.FLUSSO_PUMP;

                        if (Form1.QUANTOMANCA < 1)
                        {
                            // The first flow reading is stored; then the current switches to I2
                            // and the countdown restarts with the I2 adjusting time.
                            FlowAtFirstReading = RISULTATOTEST;
                            Form1.PrintLog(StringTable.GetString(68645) + FlowAtFirstReading.ToString("0.00"));
                            RpoCurrentSetpoint = Form1.test_calibration[SUBTEST].I2;
                            string valore = FormatCalibratedValue(RpoCurrentSetpoint);
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + valore);
                            label_RPO1.Text = Form1.test_calibration[SUBTEST].I2 + " A";
                            Form1.QUANTOMANCA = Form1.test_calibration[SUBTEST].TestTime + Form1.test_calibration[SUBTEST].AdjustingTime_I2;
                            progressBar1.Value = 0;
                            progressBar1.Maximum = Form1.QUANTOMANCA;
                            // The chart stays hidden while the second current settles; step 4
                            // rebuilds and shows it again once the pressure check passes.
                            SetChartVisibility();
                            StatusLabel.Text = "";
                            FASE_TEST = 4;
                        }

                        break;
                    case 4:
                        if (Form1.QUANTOMANCA <= Form1.test_calibration[SUBTEST].TestTime)
                        {

                            // Same exclusive ±0.10 pressure window as step 2, this time applied to
                            // the I2 measurement.
                            if (Form1.PRESSIONE_ATTUALE > (float)Form1.PRESSIONE_SETTATA - (float)0.10 && Form1.PRESSIONE_ATTUALE < (float)Form1.PRESSIONE_SETTATA + (float)0.10)
                            {
                                StatusLabel.Text = "";
                                ConfigureChartStripLines();
                                Form1.AGGIORNA_GRAFICO_POMPA = true;
                                FASE_TEST = 5;
                            }
                            else
                            {

                                FASE_TEST = 9999;
                                StartPumpTestButtonClick(null, null);
                                MessageBox.Show("Error Pressure during test");
                                Form1.PrintLog("Error Pressure during test");
                            }
                        }

                        break;
                    case 5:
                        // As in step 3, the flow is refreshed each call and the last value before
                        // the count drops below 1 is kept as the second reading.
                        RISULTATOTEST = Form1.FLUSSO_PUMP;

                        if (Form1.QUANTOMANCA < 1)
                        {
                            FlowAtSecondReading = RISULTATOTEST;
                            // The target flow is the midpoint of the allowed range; for example,
                            // MinFlow 8 and MaxFlow 12 give (8 + 12) / 2 = 10. InterpolateCurrent
                            // receives the target, the two flow readings, and the two currents, in
                            // that order.
                            double correnteIs = FlowCalculator.InterpolateCurrent((double)((Form1.test_calibration[SUBTEST].MinFlow + Form1.test_calibration[SUBTEST].MaxFlow) / 2f), (double)FlowAtFirstReading, (double)FlowAtSecondReading, (double)Form1.test_calibration[SUBTEST].I1, (double)Form1.test_calibration[SUBTEST].I2);
                            Form1.PrintLog(StringTable.GetString(68662) + FlowAtSecondReading.ToString("0.00"));
                            // CalculatedFlowValue receives the derived current in amperes, not a
                            // flow. The regulator branch adds Is_Offset to it at its step 0.
                            CalculatedFlowValue = (float)correnteIs;

                            // To pass, the current must lie within Min_Is to Max_Is inclusive and
                            // both flow readings must be nonzero. A zero reading therefore fails
                            // even if the computed current is in range.
                            if (correnteIs >= Form1.test_calibration[SUBTEST].Min_Is && correnteIs <= Form1.test_calibration[SUBTEST].Max_Is && FlowAtFirstReading != 0 && FlowAtSecondReading != 0)
                            {
                                this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "PASSED";
                                // The current is formatted with a pattern from the string table
                                // and shown with an " A" suffix.
                                this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text = correnteIs.ToString(StringTable.GetString(68683)) + " A";
                                Form1.PrintLog(StringTable.GetString(68686) + correnteIs.ToString("0.00"));
                                SaveReportEntry(this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, StringTable.GetString(68678), this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text, this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);
                            }
                            else
                            {
                                this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "NOT PASSED";
                                this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text = StringTable.GetString(68747);
                                SaveReportEntry(this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, StringTable.GetString(68678), this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text, this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);

                                // When calibration fails and the next row's status equals a given
                                // string-table entry, that row is also changed and reported. This
                                // requires both stato_test and resultsList to have an entry at
                                // TESTPOMPA_DAESEGUIRE + 1, otherwise indexing throws.
                                if (stato_test[TESTPOMPA_DAESEGUIRE + 1] == StringTable.GetString(68758))
                                {
                                    stato_test[TESTPOMPA_DAESEGUIRE + 1] = StringTable.GetString(68770);
                                    this.resultsList.Items[TESTPOMPA_DAESEGUIRE + 1].SubItems[2].Text = StringTable.GetString(68785);
                                    SaveReportEntry(this.resultsList.Items[TESTPOMPA_DAESEGUIRE + 1].SubItems[0].Text, StringTable.GetString(68678), StringTable.GetString(68678), this.resultsList.Items[TESTPOMPA_DAESEGUIRE + 1].SubItems[2].Text);
                                }
                                Form1.PrintLog(StringTable.GetString(68791) + correnteIs.ToString("0.00"));
                            }

                            // The row is greyed and marked Finished whether it passed or not.
                            this.resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.Gainsboro;
                            stato_test[TESTPOMPA_DAESEGUIRE] = "Finished";

                            // Returning to 0 means the next call starts step 0 with whatever test
                            // index and SUBTEST are current at that time.
                            FASE_TEST = 0;
                        }

                        break;

                    case 99:
                        // Polls procedi_col_test on each call; nothing happens until it becomes
                        // true.
                        if (procedi_col_test == true)
                        {
                            SetTargetPressure(Form1.test_calibration[SUBTEST].SettedPressure);


                            Form1.PrintLog("Set point pressione " + Form1.test_calibration[SUBTEST].SettedPressure);

                            Form1.QUANTOMANCA = Form1.test_calibration[SUBTEST].TestTime + Form1.test_calibration[SUBTEST].AdjustingTime_I1;
                            progressBar1.Value = 0;
                            progressBar1.Maximum = Form1.QUANTOMANCA;
                            if (Form1.pid_gia_attivato == false)
                            {
                                Form1.partenza_pid = true;
                                Form1.tick5sec = 0;
                            }
                            // On the manual path, EVF is switched on here, after the operator
                            // confirms; the automatic path only queued EVF off at step 0.
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_ON);
                            StatusLabel.Text = "";
                            button_continue.Visible = false;
                            // Jumps straight to step 8, skipping the spin-up countdown of step 1,
                            // because the operator has already set the motor speed.
                            FASE_TEST = 8;
                        }

                        break;
                }
                return;
            }

            // Regulator branch, used for every SUBTEST other than 1. It has a single current, so
            // it has no I1/I2 phases and no step 8.
            switch (FASE_TEST)
            {
                case 0:

                    Form1.log_operazione = "Start Test Regulator";
                    Form1.PrintLog(Form1.VERSIONE + ": " + Form1.datipompa.Model + ":" + Form1.log_operazione);
                    this.resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.LightGreen;
                    // Shows the accepted flow range, such as "8 to 12 l/min".
                    label_nominal.Text = Form1.test_calibration[SUBTEST].MinFlow.ToString() + " to " + Form1.test_calibration[SUBTEST].MaxFlow.ToString() + " l/min";
                    SetChartVisibility();
                    if (Form1.test_calibration[SUBTEST].Vacuum.ToUpper() == "ON")
                    {
                        Form1.forza_stato_vacuum_on = true;
                    }
                    else Form1.forza_stato_vacuum_off = true;


                    Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_POMPA);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);

                    // The RPO current is the calibrated current plus Is_Offset. For example, 1.234
                    // plus 0.05 gives 1.284, which is sent unrounded through
                    // FormatCalibratedValue. The label is then rounded to 1.28 with Math.Round's
                    // default round-half-to-even rule, so only the display is rounded.
                    float correnteRpo = CalculatedFlowValue + Form1.test_calibration[SUBTEST].Is_Offset;
                    string valoreRpo = FormatCalibratedValue(correnteRpo);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + valoreRpo);
                    correnteRpo = (float)Math.Round((double)correnteRpo, 2);
                    label_RPO1.Text = correnteRpo.ToString() + " A";

                    Form1.VELOCITA_SETTATA = Form1.test_calibration[SUBTEST].MotorSpeed;

                    // Same automatic or manual motor start as the calibration branch; this time
                    // the current command has already been queued ahead of the speed.
                    if (Form1.RICHIEDI_VELOCITA == false)
                    {

                        string volt = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + ":" + volt);
                        if (Form1.INVERTER_UTILIZZATO == "ABB")
                        {

                            if (Form1.datipompa.PumpDirection.ToUpper() == "LEFT")
                            {
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_SINISTRA_ABB);
                            }
                            else
                            {
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_DESTRA_ABB);
                            }
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_ABB);
                        }
                        else
                        {
                            if (Form1.datipompa.PumpDirection.ToUpper() == "LEFT")
                            {
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_LEFT);
                            }
                            else
                            {
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_RIGHT);
                            }
                        }


                        Form1.QUANTOMANCA = 3;
                        Form1.PrintLog("Motor Speed " + Form1.VELOCITA_SETTATA);

                        FASE_TEST = 1;
                    }
                    else
                    {
                        Form1.PRESSIONE_SETTATA = 0;
                        string pres = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + ":" + pres);
                        string wanted = "Starting at: " + Form1.VELOCITA_SETTATA.ToString() + "rpm  vacuum:" + Form1.test_calibration[SUBTEST].Vacuum;
                        StatusLabel.Text = wanted;
                        procedi_col_test = false;
                        button_continue.Visible = true;
                        FASE_TEST = 99;
                    }
                    break;
                case 1:

                    if (Form1.QUANTOMANCA < 1)
                    {
                        SetTargetPressure(Form1.test_calibration[SUBTEST].SettedPressure);


                        Form1.PrintLog("Set point pressione " + Form1.test_calibration[SUBTEST].SettedPressure);

                        // Here a single AdjustingTime is used. Step 2 waits until only TestTime
                        // remains, and step 3 measures until the count drops below 1.
                        Form1.QUANTOMANCA = Form1.test_calibration[SUBTEST].TestTime + Form1.test_calibration[SUBTEST].AdjustingTime;
                        progressBar1.Value = 0;
                        progressBar1.Maximum = Form1.QUANTOMANCA;
                        if (Form1.pid_gia_attivato == false)
                        {
                            Form1.partenza_pid = true;
                            Form1.tick5sec = 0;
                        }
                        StatusLabel.Text = "";
                        FASE_TEST = 2;
                    }

                    break;
                case 2:
                    if (Form1.QUANTOMANCA <= Form1.test_calibration[SUBTEST].TestTime)
                    {

                        // The same exclusive ±0.10 pressure window as the calibration steps. A
                        // failure ends the run through step 9999.
                        if (Form1.PRESSIONE_ATTUALE > (float)Form1.PRESSIONE_SETTATA - (float)0.10 && Form1.PRESSIONE_ATTUALE < (float)Form1.PRESSIONE_SETTATA + (float)0.10)
                        {
                            StatusLabel.Text = "";
                            ConfigureChartStripLines();
                            Form1.AGGIORNA_GRAFICO_POMPA = true;
                            FASE_TEST = 3;
                        }
                        else
                        {

                            FASE_TEST = 9999;
                            StartPumpTestButtonClick(null, null);
                            MessageBox.Show("Error Pressure during test");
                            Form1.PrintLog("Error Pressure during test");
                        }
                    }

                    break;
                case 3://Flow Measurement

                    // The flow is refreshed on every call; the pass check uses the last reading
                    // before the count runs out.
                    RISULTATOTEST = Form1.FLUSSO_PUMP;

                    if (Form1.QUANTOMANCA < 1)
                    {

                        // Inclusive bounds: with MinFlow 8 and MaxFlow 12, a reading of 12.00
                        // passes and 12.01 fails. The measured flow is shown in the result column
                        // either way.
                        if (RISULTATOTEST >= Form1.test_calibration[SUBTEST].MinFlow && RISULTATOTEST <= Form1.test_calibration[SUBTEST].MaxFlow)
                        {
                            this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "PASSED";
                            Form1.PrintLog("FLOW TEST STATUS: passed  " + RISULTATOTEST.ToString("0.00"));
                        }
                        else
                        {
                            this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "NOT PASSED";
                            Form1.PrintLog("FLOW TEST STATUS: NOT passed  " + RISULTATOTEST.ToString("0.00"));
                        }
                        this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text = RISULTATOTEST.ToString("0.00") + " l/min";

                        // The expected-value column of the report is built as ":" followed by the
                        // minimum, " to ", and the maximum.
                        SaveReportEntry(this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, ":" + Form1.test_calibration[SUBTEST].MinFlow.ToString() + " to " + Form1.test_calibration[SUBTEST].MaxFlow.ToString(), this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text, this.resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);
                        this.resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.Gainsboro;
                        stato_test[TESTPOMPA_DAESEGUIRE] = "Finished";

                        // As in the calibration branch, returning to 0 means the next call starts
                        // step 0 again with the test index and SUBTEST current at that time.
                        FASE_TEST = 0;
                    }

                    break;

                case 99:
                    if (procedi_col_test == true)
                    {
                        SetTargetPressure(Form1.test_calibration[SUBTEST].SettedPressure);


                        Form1.PrintLog("Set point pressione " + Form1.test_calibration[SUBTEST].SettedPressure);

                        Form1.QUANTOMANCA = Form1.test_calibration[SUBTEST].TestTime + Form1.test_calibration[SUBTEST].AdjustingTime;
                        progressBar1.Value = 0;
                        progressBar1.Maximum = Form1.QUANTOMANCA;
                        if (Form1.pid_gia_attivato == false)
                        {
                            Form1.partenza_pid = true;
                            Form1.tick5sec = 0;
                        }
                        // EVF is switched on only after the operator confirms, matching the
                        // calibration branch's step 99.
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_ON);
                        StatusLabel.Text = "";
                        button_continue.Visible = false;
                        // Goes directly to step 2, the pressure check, with the countdown just
                        // set.
                        FASE_TEST = 2;
                    }

                    break;
            }

        }
        /// <summary>
        /// Only hides the flow chart; ConfigureChartStripLines is what shows it again.
        /// </summary>
        private void SetChartVisibility()
        {
            chart1.Visible = false;
        }

        /// <summary>
        /// Rebuilds the chart with a single line series named FLOW and a Y axis starting at 0. It
        /// adds a green strip line marking the flow band, and its limits are taken from
        /// Form1.test_regulator for the current SUBTEST.
        /// </summary>
        private void ConfigureChartStripLines()
        {
            float valo;

            chart1.Visible = true;

            // Clearing the series first means a repeated call rebuilds FLOW rather than adding a
            // second series of the same name.
            chart1.Series.Clear();
            chart1.Series.Add("FLOW");
            chart1.Series["FLOW"].ChartType = "Line";
            chart1.ChartAreas[0].AxisY.Minimum = 0;

            // The axis height follows the live flow when it is 10 or more (25 gives 50). Below
            // that it uses twice MinFlow instead (MinFlow 8 gives 16), so a low starting reading
            // does not shrink the axis.
            if (Form1.FLUSSO_PUMP < 10)
            {
                chart1.ChartAreas[0].AxisY.Maximum = Form1.test_regulator[SUBTEST].MinFlow * 2;
            }
            else
            {
                chart1.ChartAreas[0].AxisY.Maximum = Form1.FLUSSO_PUMP * 2;
            }

            chart1.ChartAreas[0].AxisY.StripLines.Add(new StripLine());

            chart1.ChartAreas["FLOW"].AxisY.StripLines[0].IntervalOffset = Form1.test_regulator[SUBTEST].MinFlow;
            // The strip width starts from MaxFlow; a MaxFlow of exactly 1 is replaced by a width
            // of 10.
            valo = Form1.test_regulator[SUBTEST].MaxFlow;
            if (valo == 1)
            {
                valo = 10;
            }

            // For the "60L" extension, the strip starts at 0. Otherwise it starts at MinFlow only
            // when MinFlow is above 1, and at 0 for MinFlow of 1 or less.
            if (Form1.datipompa.estensione == "60L")
            {
                chart1.ChartAreas["FLOW"].AxisY.StripLines[0].IntervalOffset = 0;
            }
            else
            {
                if (Form1.test_regulator[SUBTEST].MinFlow > 1)
                {
                    chart1.ChartAreas["FLOW"].AxisY.StripLines[0].IntervalOffset = Form1.test_regulator[SUBTEST].MinFlow;
                }
                else
                {
                    chart1.ChartAreas["FLOW"].AxisY.StripLines[0].IntervalOffset = 0;
                }
            }
            // StripWidth is the height of the band measured upward from IntervalOffset on the Y
            // axis.
            chart1.ChartAreas["FLOW"].AxisY.StripLines[0].StripWidth = valo;

            chart1.ChartAreas["FLOW"].AxisY.StripLines[0].BackColor = Color.LightGreen;
        }

        /// <summary>
        /// Clears both running flags and puts the start button text back to START before calling
        /// Form1.STOP_MACCHINA.
        /// </summary>
        private void EndTestSession()
        {
            Form1.TESTINCORSO = false;
            Form1.TESTINCORSO_POMPA = false;
            button_STARTTESTPOMPA.Text = "START";
            Form1.STOP_MACCHINA();
        }

        private void DecreaseChartYAngle(object sender, EventArgs e)
        {
            // Tilts down by 15 degrees only if the result stays at or above -25. From 0 this
            // allows -15, and then the next step to -30 is refused.
            if (chart1.ChartAreas["FLOW"].Area3DStyle.YAngle - 15 >= -25)
                chart1.ChartAreas["FLOW"].Area3DStyle.YAngle -= 15;
        }

        private void IncreaseChartYAngle(object sender, EventArgs e)
        {
            // Tilts up by 10 degrees only if the result stays at or below 15. From -15 this allows
            // -5, 5 and 15, and a further step to 25 is refused.
            if (chart1.ChartAreas["FLOW"].Area3DStyle.YAngle + 10 <= 15)
                chart1.ChartAreas["FLOW"].Area3DStyle.YAngle += 10;
        }
    }
}
