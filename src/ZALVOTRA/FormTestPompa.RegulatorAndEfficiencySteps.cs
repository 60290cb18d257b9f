/*
 * Runs two test steps as phase machines, plus two routines that queue Denso piloting commands.
 * RunPumpTest2 and RunTestPhase2 each read FASE_TEST, do at most one phase's work, store the next
 * phase and return, so they must be called repeatedly to progress. The phases share Form1's static
 * state: QUANTOMANCA is read as a countdown, PRESSIONE_ATTUALE is checked against
 * PRESSIONE_SETTATA, and FLUSSO_PUMP supplies the measured flow. The path is setup, then either an
 * automatic motor start or a wait for the operator's continue button, then target pressure, a
 * pressure-stability check, and finally grading of the flow. SendDensoPilotingSetup and
 * SendDensoPilotingStop only append one-shot commands in a fixed order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public partial class FormTestPompa : Form
    {
        /// <summary>
        /// Regulator flow step: phase 0 does setup, phase 1 waits for spin-up,
        /// IntConstants.cvd(104) waits for the operator, phase 2 checks pressure, and phase 3
        /// grades the flow and resets FASE_TEST to 0. The result type chosen in phase 0 decides the
        /// grading rule in phase 3.
        /// </summary>
        private void RunPumpTest2()
        {
            if (FASE_TEST == 0)
            {
                Form1.log_operazione = ("Checking Pump Speed and Vacuum pump for: " + Form1.test_regulator[SUBTEST].Test);
                Form1.PrintLog(StringVault.GetString(65575) + Form1.datipompa.Model + ";" + Form1.log_operazione);

                // LightGreen marks the row as running; phase 3 turns it Gainsboro when the step
                // ends.
                resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.LightGreen;
                // For extension "C" only MaxFlow is shown, and phase 3 grades by an upper limit
                // without using tipo_di_risultato.
                if (Form1.datipompa.estensione == "C")
                {
                    label_nominal.Text = ("Nominal value: " + Form1.test_regulator[SUBTEST].MaxFlow.ToString("0.0") + " l/h");
                }
                else
                {
                    // Both limits positive gives a range, e.g. MinFlow 10 and MaxFlow 20 show
                    // "10.0-20.0 l/h" and phase 3 accepts 10..20 inclusive.
                    if ((Form1.test_regulator[SUBTEST].MinFlow > 0) && (Form1.test_regulator[SUBTEST].MaxFlow > 0))
                    {
                        tipo_di_risultato = "Range";
                        label_nominal.Text = (Form1.test_regulator[SUBTEST].MinFlow.ToString("0.0") + "-" + Form1.test_regulator[SUBTEST].MaxFlow.ToString("0.0") + " l/h");
                    }
                    else
                    {
                        // When both limits are zero, both branches run and the second wins,
                        // leaving ">". When neither test holds, tipo_di_risultato keeps its
                        // earlier value.
                        if (Form1.test_regulator[SUBTEST].MinFlow == 0)
                        {
                            tipo_di_risultato = "<";
                            label_nominal.Text = ("Nominal value: " + Form1.test_regulator[SUBTEST].MaxFlow.ToString("0.0") + " l/h");
                        }
                        if (Form1.test_regulator[SUBTEST].MaxFlow == 0)
                        {
                            tipo_di_risultato = ">";
                            label_nominal.Text = ("> " + Form1.test_regulator[SUBTEST].MinFlow.ToString("0.0") + " l/h");
                        }
                    }
                }

                chart1.Visible = false;
                // Vacuum is forced on or off by comparing the upper-cased Vacuum field with a
                // StringVault entry.
                if (Form1.test_regulator[SUBTEST].Vacuum.ToUpper() == StringVault.GetString(65640))
                    Form1.forza_stato_vacuum_on = true;
                else
                    Form1.forza_stato_vacuum_off = true;
                Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_POMPA);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);

                // For "C" the first current comes from Form1.datidrv.NominalCurrent instead of the
                // subtest's DRV_Current. All three values are formatted with Form1.NumberFormat.
                if (Form1.datipompa.estensione == "C")
                {
                    ApplyCurrentSettings(Convert.ToString(Form1.datidrv.NominalCurrent, Form1.NumberFormat), Convert.ToString(Form1.test_regulator[SUBTEST].I_RegulatorCurrent, Form1.NumberFormat), Convert.ToString(Form1.test_regulator[SUBTEST].II_RegulatorCurrent, Form1.NumberFormat));
                }
                else
                {
                    ApplyCurrentSettings(Convert.ToString(Form1.test_regulator[SUBTEST].DRV_Current, Form1.NumberFormat), Convert.ToString(Form1.test_regulator[SUBTEST].I_RegulatorCurrent, Form1.NumberFormat), Convert.ToString(Form1.test_regulator[SUBTEST].II_RegulatorCurrent, Form1.NumberFormat));
                }
                CountPumpTestByManufacturer();

                // The speed is stored before the branch because both the automatic path and the
                // operator message use it.
                Form1.VELOCITA_SETTATA = Form1.test_regulator[SUBTEST].MotorSpeed;
                // Without RICHIEDI_VELOCITA the motor starts automatically. Otherwise the code
                // sets zero pressure and waits for the continue button.
                if (!Form1.RICHIEDI_VELOCITA)
                {
                    string valorediretto;
                    valorediretto = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
                    Form1.aggiungicomando_oneshot((Form1.comando.SET_TENSIONE_INVERTER + ";" + valorediretto));

                    // ABB needs a separate direction command before start. The other inverter gets
                    // a start command that already carries the direction. "L" selects left and
                    // anything else right.
                    if (Form1.INVERTER_UTILIZZATO == "ABB")
                    {
                        if (Form1.datipompa.PumpDirection.ToUpper() == "L")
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
                        if (Form1.datipompa.PumpDirection.ToUpper() == "L")
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_LEFT);
                        }
                        else
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_RIGHT);
                        }
                    }
                    // Phase 1 waits until this countdown reaches 0 before setting the target
                    // pressure.
                    Form1.QUANTOMANCA = 3;
                    Form1.PrintLog("Velocità settata: " + Form1.VELOCITA_SETTATA.ToString());
                    FASE_TEST = 1;
                    return;
                }

                Form1.PRESSIONE_SETTATA = 0;
                string pressione = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + ";" + pressione);
                string messaggio = StringVault.GetString(65674) + Form1.VELOCITA_SETTATA.ToString() + StringVault.GetString(65687) + Form1.test_regulator[SUBTEST].Vacuum;
                StatusLabel.Text = messaggio;
                // procedi_col_test starts false here; the cvd(104) phase proceeds only once it
                // becomes true.
                procedi_col_test = false;
                button_continue.Visible = true;
                FASE_TEST = IntConstants.cvd(104);
                return;
            }

            if (FASE_TEST == 1)
            {
                // Once spin-up has counted down, pressure is set and the countdown restarts as
                // AdjustingTime + TestTime, which also sets the progress bar range. For example,
                // 10 + 20 gives 30.
                if (Form1.QUANTOMANCA <= 0)
                {
                    SetTargetPressure(Form1.test_regulator[SUBTEST].SettedPressure);
                    Form1.PrintLog("Settata pressione: " + Form1.test_regulator[SUBTEST].SettedPressure.ToString());
                    Form1.QUANTOMANCA = Form1.test_regulator[SUBTEST].AdjustingTime + Form1.test_regulator[SUBTEST].TestTime;
                    progressBar1.Value = 0;
                    progressBar1.Maximum = Form1.QUANTOMANCA;

                    // The PID start request and the tick5sec reset happen only if the PID is not
                    // already active.
                    if (!Form1.pid_gia_attivato)
                    {
                        Form1.partenza_pid = true;
                        Form1.tick5sec = 0;
                    }
                    StatusLabel.Text = StringVault.GetString(65727);

                    FASE_TEST = 2;
                }
                return;
            }

            // Operator path: the same pressure setup as phase 1, but this path also queues
            // SET_EVF_ON and hides the continue button.
            if (FASE_TEST == IntConstants.cvd(104))
            {
                if (procedi_col_test)
                {
                    SetTargetPressure(Form1.test_regulator[SUBTEST].SettedPressure);
                    Form1.PrintLog("Settata pressione: " + Form1.test_regulator[SUBTEST].SettedPressure.ToString());
                    Form1.QUANTOMANCA = Form1.test_regulator[SUBTEST].TestTime + Form1.test_regulator[SUBTEST].AdjustingTime;
                    progressBar1.Maximum = Form1.QUANTOMANCA;
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_ON);
                    StatusLabel.Text = StringVault.GetString(65727);
                    button_continue.Visible = false;

                    FASE_TEST = 2;
                }
                return;
            }

            if (FASE_TEST == 2)
            {
                // Phase 2 acts once the countdown has used up AdjustingTime. With 10 + 20 it acts
                // when QUANTOMANCA reaches 20, which leaves TestTime for measuring.
                if (Form1.QUANTOMANCA <= Form1.test_regulator[SUBTEST].TestTime)
                {
                    // Pressure counts as stable only strictly inside PRESSIONE_SETTATA ±
                    // IntConstants.cvd(54).
                    if (Form1.PRESSIONE_ATTUALE > (Form1.PRESSIONE_SETTATA - IntConstants.cvd(54)) && Form1.PRESSIONE_ATTUALE < (Form1.PRESSIONE_SETTATA + IntConstants.cvd(54)))
                    {
                        StatusLabel.Text = "";
                        chart1.Visible = true;
                        chart1.Series.Clear();
                        chart1.Series.Add("subtestpompe");
                        chart1.Series["subtestpompe"].ChartType = "Line";
                        chart1.ChartAreas[0].AxisY.Minimum = 0;
                        // The Y axis is scaled from MinFlow while the flow is below
                        // IntConstants.dfi(9), and from the live flow otherwise, using the same
                        // factor in both cases.
                        if (Form1.FLUSSO_PUMP < IntConstants.dfi(9))
                            chart1.ChartAreas[0].AxisY.Maximum = Form1.test_regulator[SUBTEST].MinFlow * IntConstants.dfi(34);
                        else
                            chart1.ChartAreas[0].AxisY.Maximum = Form1.FLUSSO_PUMP * IntConstants.dfi(34);

                        chart1.ChartAreas[0].AxisY.StripLines.Add(new Dundas.Charting.WinControl.StripLine());
                        chart1.ChartAreas["subtestpompe"].AxisY.StripLines[0].IntervalOffset = Form1.test_regulator[SUBTEST].MinFlow;

                        // The green strip marks the accepting band. For "C" and for MinFlow 0 it
                        // runs from 0 to MaxFlow. For MinFlow > 0 it starts at MinFlow and is as
                        // wide as the axis maximum.
                        if (Form1.datipompa.estensione == "C")
                        {
                            chart1.ChartAreas["subtestpompe"].AxisY.StripLines[0].IntervalOffset = 0f;
                            chart1.ChartAreas["subtestpompe"].AxisY.StripLines[0].StripWidth = Form1.test_regulator[SUBTEST].MaxFlow;
                        }
                        else
                        {
                            if (Form1.test_regulator[SUBTEST].MinFlow > 0)
                            {
                                chart1.ChartAreas["subtestpompe"].AxisY.StripLines[0].IntervalOffset = Form1.test_regulator[SUBTEST].MinFlow;
                                chart1.ChartAreas["subtestpompe"].AxisY.StripLines[0].StripWidth = chart1.ChartAreas[0].AxisY.Maximum;
                            }
                            else
                            {
                                chart1.ChartAreas["subtestpompe"].AxisY.StripLines[0].IntervalOffset = 0f;
                                chart1.ChartAreas["subtestpompe"].AxisY.StripLines[0].StripWidth = Form1.test_regulator[SUBTEST].MaxFlow;
                            }
                        }

                        chart1.ChartAreas["subtestpompe"].AxisY.StripLines[0].BackColor = Color.LightGreen;

                        Form1.AGGIORNA_GRAFICO_POMPA = true;
                        FASE_TEST = 3;
                    }
                    else
                    {
                        // Setting QUANTOMANCA to 1 keeps phase 3 from grading until the countdown
                        // reaches 0. StartPumpTestButtonClick is invoked before the error message
                        // box.
                        FASE_TEST = 3;
                        Form1.QUANTOMANCA = 1;
                        StartPumpTestButtonClick(null, null);
                        MessageBox.Show("PRESSURE UNSTABLE ERROR!");
                        Form1.PrintLog("PRESSURE UNSTABLE ERROR!");
                    }
                }
                return;
            }

            if (FASE_TEST == 3)
            {
                // RISULTATOTEST is refreshed on every call, so the graded value is the flow read
                // when the countdown reaches 0.
                RISULTATOTEST = Form1.FLUSSO_PUMP;

                if (Form1.QUANTOMANCA <= 0)
                {
                    // Column 1 gets the flow with one decimal and column 2 gets OK or FAILED.
                    // SaveReportEntry receives the name, the nominal text, the value and the
                    // verdict.
                    resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text = RISULTATOTEST.ToString("0.0") + " l/h";
                    if (Form1.datipompa.estensione == "C")
                    {
                        if (RISULTATOTEST <= Form1.test_regulator[SUBTEST].MaxFlow)
                        {
                            resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "OK";
                            Form1.PrintLog("RESULT: " + RISULTATOTEST.ToString("0.0"));
                        }
                        else
                        {
                            resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "FAILED";
                            Form1.PrintLog("RESULT: FAILED " + RISULTATOTEST.ToString("0.0"));
                        }
                        SaveReportEntry(resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, ("Nominal value: " + Form1.test_regulator[SUBTEST].MaxFlow.ToString("0.0")), resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);
                    }
                    else
                    {
                        // If tipo_di_risultato matches none of the three cases, nothing is graded
                        // or saved, but the row is still marked done.
                        switch (tipo_di_risultato)
                        {
                            case "Range":
                                {
                                    // Range bounds are inclusive: with 10..20, a flow of 20.0 is
                                    // OK and 20.1 fails.
                                    if (RISULTATOTEST >= Form1.test_regulator[SUBTEST].MinFlow && RISULTATOTEST <= Form1.test_regulator[SUBTEST].MaxFlow)
                                    {
                                        resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "OK";
                                        Form1.PrintLog("RESULT: " + Form1.FLUSSO_PUMP.ToString("0.0"));
                                    }
                                    else
                                    {
                                        resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "FAILED";
                                        Form1.PrintLog("RESULT: FAILED " + Form1.FLUSSO_PUMP.ToString("0.0"));
                                    }
                                    SaveReportEntry(resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, (Form1.test_regulator[SUBTEST].MinFlow.ToString("0.0") + "-" + Form1.test_regulator[SUBTEST].MaxFlow.ToString("0.0")), resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);
                                    break;
                                }
                            case ">":
                                {
                                    if (RISULTATOTEST >= Form1.test_regulator[SUBTEST].MinFlow)
                                    {
                                        resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "OK";
                                        Form1.PrintLog("RESULT: " + Form1.FLUSSO_PUMP.ToString("0.0"));
                                    }
                                    else
                                    {
                                        resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "FAILED";
                                        Form1.PrintLog("RESULT: FAILED " + Form1.FLUSSO_PUMP.ToString("0.0"));
                                    }
                                    SaveReportEntry(resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, ("> " + Form1.test_regulator[SUBTEST].MinFlow.ToString("0.0")), resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);
                                    break;
                                }
                            case "<":
                                {
                                    if (RISULTATOTEST <= Form1.test_regulator[SUBTEST].MaxFlow)
                                    {
                                        resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "OK";
                                        Form1.PrintLog("RESULT: " + Form1.FLUSSO_PUMP.ToString("0.0"));
                                    }
                                    else
                                    {
                                        resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "FAILED";
                                        Form1.PrintLog("RESULT: FAILED " + Form1.FLUSSO_PUMP.ToString("0.0"));
                                    }
                                    SaveReportEntry(resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, ("Nominal value: " + Form1.test_regulator[SUBTEST].MaxFlow.ToString("0.0")), resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);
                                    break;
                                }
                        }
                    }
                    // Gainsboro marks the row as finished. Resetting FASE_TEST to 0 lets the next
                    // step start from setup.
                    resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.Gainsboro;
                    stato_test[TESTPOMPA_DAESEGUIRE] = "DONE";
                    FASE_TEST = 0;
                }
            }
        }

        /// <summary>
        /// Efficiency step (test_efficiency), run as the regulator flow test: 0 setup, 1 spin-up, 99
        /// operator wait, 2 pressure check, 3 flow reading graded within MinFlow..MaxFlow.
        /// </summary>
        private void RunTestPhase2()
        {
            switch (FASE_TEST)
            {
                case 0:
                    Form1.log_operazione = "Start Test Efficiency";
                    Form1.PrintLog(Form1.datipompa.Model + ":" + Form1.log_operazione + " " + Form1.test_efficiency[SUBTEST].Test);
                    resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.LightGreen;
                    // Limits use the default ToString, and the unit here is l/min rather than l/h.
                    label_nominal.Text = Form1.test_efficiency[SUBTEST].MinFlow.ToString() + " to " + Form1.test_efficiency[SUBTEST].MaxFlow.ToString() + " l/min";
                    chart1.Visible = false;
                    if (Form1.test_efficiency[SUBTEST].Vacuum.ToUpper() == "ON")
                        Form1.forza_stato_vacuum_on = true;
                    else
                        Form1.forza_stato_vacuum_off = true;
                    Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_POMPA);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
                    ApplyCurrentSettings(Convert.ToString(Form1.test_efficiency[SUBTEST].DRV_Current, Form1.NumberFormat), Convert.ToString(Form1.test_efficiency[SUBTEST].I_RegulatorCurrent, Form1.NumberFormat), Convert.ToString(Form1.test_efficiency[SUBTEST].II_RegulatorCurrent, Form1.NumberFormat));
                    CountPumpTestByManufacturer();
                    Form1.VELOCITA_SETTATA = Form1.test_efficiency[SUBTEST].MotorSpeed;
                    // The same automatic-start versus operator-wait choice as the regulator step,
                    // but left direction is detected by the text "LEFT".
                    if (!Form1.RICHIEDI_VELOCITA)
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + ":" + Form1.calcola_velocita(Form1.VELOCITA_SETTATA));
                        if (Form1.INVERTER_UTILIZZATO == "ABB")
                        {
                            if (Form1.datipompa.PumpDirection.ToUpper() == "LEFT")
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_SINISTRA_ABB);
                            else
                                Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_DESTRA_ABB);
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_ABB);
                        }
                        else if (Form1.datipompa.PumpDirection.ToUpper() == "LEFT")
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_LEFT);
                        else
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_RIGHT);
                        // The spin-up countdown of 3 is consumed by case 1, which proceeds once
                        // QUANTOMANCA drops below 1.
                        Form1.QUANTOMANCA = 3;
                        Form1.PrintLog("Motor Speed " + Form1.VELOCITA_SETTATA);
                        FASE_TEST = 1;
                    }
                    else
                    {
                        Form1.PRESSIONE_SETTATA = 0;
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + ":" + Form1.calcola_pressione(Form1.PRESSIONE_SETTATA));
                        StatusLabel.Text = "Starting at: " + Form1.VELOCITA_SETTATA.ToString() + "rpm  vacuum:" + Form1.test_efficiency[SUBTEST].Vacuum;
                        procedi_col_test = false;
                        button_continue.Visible = true;
                        // Phase 99 is the operator wait, which ends when procedi_col_test becomes
                        // true.
                        FASE_TEST = 99;
                    }
                    break;
                case 1:
                case 99:
                    // Phase 1 waits for the spin-up count, phase 99 for the operator's continue.
                    if ((FASE_TEST == 1 && Form1.QUANTOMANCA < 1) || (FASE_TEST == 99 && procedi_col_test))
                    {
                        // Only the operator path queues SET_EVF_ON and hides the button here; both
                        // paths then share the pressure setup.
                        if (FASE_TEST == 99)
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_ON);
                            button_continue.Visible = false;
                        }
                        SetTargetPressure(Form1.test_efficiency[SUBTEST].SettedPressure);
                        Form1.PrintLog("Set point pressione " + Form1.test_efficiency[SUBTEST].SettedPressure);
                        // The countdown covers adjusting plus test time, so case 2 fires after
                        // AdjustingTime has elapsed.
                        Form1.QUANTOMANCA = Form1.test_efficiency[SUBTEST].TestTime + Form1.test_efficiency[SUBTEST].AdjustingTime;
                        progressBar1.Value = 0;
                        progressBar1.Maximum = Form1.QUANTOMANCA;
                        if (!Form1.pid_gia_attivato)
                        {
                            Form1.partenza_pid = true;
                            Form1.tick5sec = 0;
                        }
                        StatusLabel.Text = "";
                        FASE_TEST = 2;
                    }
                    break;
                case 2:
                    if (Form1.QUANTOMANCA <= Form1.test_efficiency[SUBTEST].TestTime)
                    {
                        // The tolerance here is a fixed ±0.10 with exclusive bounds. With a
                        // setpoint of 5.0, the pressure must lie strictly between 4.9 and 5.1.
                        if (Form1.PRESSIONE_ATTUALE > (float)Form1.PRESSIONE_SETTATA - (float)0.10 && Form1.PRESSIONE_ATTUALE < (float)Form1.PRESSIONE_SETTATA + (float)0.10)
                        {
                            chart1.Visible = true;
                            Form1.AGGIORNA_GRAFICO_POMPA = true;
                            FASE_TEST = 3;
                        }
                        else
                        {
                            // Phase 9999 matches no case, so later calls do nothing until
                            // FASE_TEST is set again.
                            FASE_TEST = 9999;
                            StartPumpTestButtonClick(null, null);
                            MessageBox.Show("Error Pressure during test");
                            Form1.PrintLog("Error Pressure during test");
                        }
                    }
                    break;
                case 3:
                    RISULTATOTEST = Form1.FLUSSO_PUMP;
                    // For an int countdown, < 1 means the same as <= 0.
                    if (Form1.QUANTOMANCA < 1)
                    {
                        // Bounds are inclusive: with 2..3, a flow of 3.00 passes and 3.01 does
                        // not.
                        if (RISULTATOTEST >= Form1.test_efficiency[SUBTEST].MinFlow && RISULTATOTEST <= Form1.test_efficiency[SUBTEST].MaxFlow)
                            resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "PASSED";
                        else
                            resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = "NOT PASSED";
                        resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text = RISULTATOTEST.ToString("0.00") + " l/min";
                        Form1.PrintLog("FLOW TEST STATUS: " + resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text + " " + RISULTATOTEST.ToString("0.00"));
                        SaveReportEntry(resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, ":" + Form1.test_efficiency[SUBTEST].MinFlow.ToString() + " to " + Form1.test_efficiency[SUBTEST].MaxFlow.ToString(), resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);
                        resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.Gainsboro;
                        // The status is recorded as "Finished", where the regulator step writes
                        // "DONE".
                        stato_test[TESTPOMPA_DAESEGUIRE] = "Finished";
                        FASE_TEST = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Queues the piloting setup. It opens with "FF;02" and closes with "FF;" followed by a
        /// mask of the enabled SCV channels.
        /// </summary>
        private void SendDensoPilotingSetup()
        {
            int condizione_successo = 0;

            Form1.aggiungicomando_oneshot("FF;02");
            Form1.aggiungicomando_oneshot("03;" + denso_piloting_string1);
            Form1.aggiungicomando_oneshot("06;" + denso_piloting_string2);
            // "06;00000" is queued only when Form1.bench_evolution is false, after the line that
            // sends denso_piloting_string2.
            if (!Form1.bench_evolution)
                Form1.aggiungicomando_oneshot("06;00000");

            Form1.aggiungicomando_oneshot("07;" + Form1.test_densoext[SUBTEST].SCV_DutyCycle.ToString());
            Form1.aggiungicomando_oneshot("08;00");
            // The mask adds 1 for SCV1 and 2 for SCV2, so both enabled gives "FF;3" and neither
            // gives "FF;0".
            if (Form1.test_densoext[SUBTEST].SCV1_Enable)
                condizione_successo += 1;
            if (Form1.test_densoext[SUBTEST].SCV2_Enable)
                condizione_successo += 2;
            Form1.aggiungicomando_oneshot("FF;" + condizione_successo.ToString());
        }

        /// <summary>
        /// Same sequence as the setup, but it opens with "FF;01" and has no "06;" line carrying
        /// denso_piloting_string2.
        /// </summary>
        private void SendDensoPilotingStop()
        {
            int condizione_successo = 0;

            Form1.aggiungicomando_oneshot("FF;01");
            Form1.aggiungicomando_oneshot("03;" + denso_piloting_string1);
            if (!Form1.bench_evolution)
                Form1.aggiungicomando_oneshot("06;00000");

            Form1.aggiungicomando_oneshot("07;" + Form1.test_densoext[SUBTEST].SCV_DutyCycle.ToString());
            Form1.aggiungicomando_oneshot("08;00");
            // Builds the same 1/2 bitmask of enabled SCV channels as the setup.
            if (Form1.test_densoext[SUBTEST].SCV1_Enable)
                condizione_successo += 1;
            if (Form1.test_densoext[SUBTEST].SCV2_Enable)
                condizione_successo += 2;
            Form1.aggiungicomando_oneshot("FF;" + condizione_successo.ToString());
        }
    }
}
