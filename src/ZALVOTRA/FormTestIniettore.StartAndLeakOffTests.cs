/*
 * Runs flow tests on one injector as phased state machines. Each call runs only the phase stored
 * in FASE_TEST and returns, so a test moves forward only when its method is called again while
 * Form1.QUANTOMANCA and Form1.PRESSIONE_ATTUALE change. Phase 1 computes the pass band and queues
 * the pressure and valve commands. Phase 2 waits for pressure, phase 3 sends the pulse settings,
 * and phase 4 turns on the live chart. Phase 5 compares Form1.FLUSSO_INJ with the band, then
 * stores and logs the result. The two runners share FASE_TEST, sogliamin/sogliamax, currentReport
 * and the list view row at INDICE_TEST, and RunInjectorTest2 is the one that creates
 * currentReport.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using Dundas.Charting;
using Dundas.Gauges.WinControl;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;

using System.Management;

namespace ZALVOTRA 
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Flow test without report creation: currentReport is only read here, and only when it is
        /// non-null in phase 5, so the failure counter goes to whatever report already exists.
        /// </summary>
        private void RunInjectorTestSecondary()
        {
            float nominale = 0;
            // Total run time passed to ApplyVelocityAndPressure. Later phases compare
            // Form1.QUANTOMANCA against tempo_nominale minus AdjustingTime, which is
            // MeasurementTime; e.g. adjusting 10 and measuring 30 gives 40 here and a threshold of
            // 30.
            int tempo_nominale = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime);

            switch (FASE_TEST)
            {
                case 1:
                    STEP_ATTUALE = 0;
                    label_testincorso.Text = StringTable.cva(48137) + INIETTORE_DA_TESTARE.ToString() + StringTable.cva(48140);
                    Form1.PrintLog(label_testincorso.Text);
                    label_nominal.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow.ToString("f2") + StringTable.cva(48638);
                    listView1.Items[INDICE_TEST].BackColor = Color.LightGreen;
                    // Half-width of the pass band, with FlowRange read in tenths of the nominal
                    // flow. E.g. NominalFlow 20 and FlowRange 5 give 20*5/10 = 10, so
                    // sogliamin/sogliamax become 10 and 30.
                    nominale = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 10f;
                    label_range.Text = StringTable.cva(48157) + nominale.ToString("f2") + StringTable.cva(48638);
                    // sogliamin and sogliamax are fields, not locals, because phase 5 runs in a
                    // later call and needs them there.
                    sogliamin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - nominale;
                    sogliamax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + nominale;
                    // Piloting is switched off before the pressure and valve commands are queued;
                    // phase 3 sets up the pulses again.
                    SetPilotingActive(false);
                    PressureSettled = true;
                    // Starts motor and pressure regulation for the whole adjusting plus measuring
                    // time computed above.
                    ApplyVelocityAndPressure(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, tempo_nominale);
                    // One-shot commands are queued in this order: EVD off, EVR on, start the flow
                    // measurement, EVF off.
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
                    // Flow divisor and current rate are published on Form1 for the flow
                    // computation. InjectionRate is the divisor, so a rate of 0 in the test data
                    // makes this a division by zero.
                    Form1.TEST_FLOWDIVISOR = ConstantTable.dfi(36) / Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                    Form1.INJECTIONRATE_ATTUALE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                    chart1.Visible = false;
                    // Chart stays hidden and is not updated until phase 4 reaches the measuring
                    // window.
                    Form1.AGGIORNA_GRAFICO_INIETTORE = false;

                    if (MOSTRA_TEMPO_DI_APERTURA[INIETTORE_DA_TESTARE])
                        label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString(StringTable.cva(48165));
                    else
                        label_tempoapertura.Text = StringTable.cva(48161);

                    // In simulator mode the opening time is always shown, whatever
                    // MOSTRA_TEMPO_DI_APERTURA says.
                    if (Form1.SIMULATORE)
                        label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString(StringTable.cva(48165));

                    statusLabel.Text = StringTable.cva(48167);
                    // Counters go up once per started test, even if it later fails on pressure or
                    // flow.
                    Form1.Counters.test_iniettori++;
                    Form1.Counters.numero_tests++;
                    FASE_TEST = 2;
                    break;

                // Pressure wait. On the machine type matched below without the extra sensor, the
                // actual pressure is forced to the set value and the test skips straight to
                // pulses.
                case 2:
                    // Saltiamo quando in simulatore
                    if (Form1.MACHINE.ToUpper() == StringTable.cva(48184) && !Form1.CODITEC_SENSOR)
                    {
                        Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                        FASE_TEST = 3;
                        break;
                    }

                    // Accepts pressure strictly within ±10 of the test's SettedPressure (limits
                    // excluded); e.g. set 1000 accepts 991..1009.
                    if(Form1.PRESSIONE_ATTUALE > Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].SettedPressure-10
                        && Form1.PRESSIONE_ATTUALE < Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].SettedPressure+ 10)
                    {
                        FASE_TEST++;
                        break;
                    }
                    //SE ARRIVO QUI E' PERCHè NON MI HA DICHIARATO DI ESSERE ARRIVATO ALLOA PRESSIONE SETTATA
                    else if (Form1.QUANTOMANCA < tempo_nominale - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                    {
                        // Past the adjusting time without an accepted pressure, the fallback check
                        // compares against Form1.PRESSIONE_SETTATA instead of the test row. The
                        // simulator forces a match, so it never ends with an error.
                        if (Form1.SIMULATORE)
                            Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;

                        // If still outside ±10, the row is marked ERROR, the phase goes back to 1
                        // and the test is stopped before the modal message box.
                        if (Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA - 10 ||
                            Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA + 10)
                           {
                            statusLabel.Text = "";
                            stato_test[INDICE_TEST] = "ERROR";
                            FASE_TEST = 1;
                            DISATTIVAZIONE_TEST(true);

                            // Message and log text are English only when Form1.LINGUA is exactly
                            // "eng", otherwise Italian.
                            if (Form1.LINGUA == "eng")
                            {
                                MessageBox.Show("Pressure was not found");
                                Form1.PrintLog("Pressure was not found");
                            }
                            else
                            {
                                MessageBox.Show("Pressione non trovata");
                                Form1.PrintLog("Pressione non trovata");
                            }
                            break;
                        }
                    }
                        // Reached while waiting (pressure not in range, adjusting time not over),
                        // or in simulator mode after the forced value. FASE_TEST stays 2 and the
                        // check repeats on the next call.
                        break;
                
                case 3:// INVIO PULSAZIONI
                    // TotalPulseTime of 5 or less sends no pulse settings, but the phase still
                    // advances so the measurement goes on.
                    if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime > 5)//se ho selezionato un tempo di test > 5
                    {
                        // TotalPulseTime times 10, minus a per-injector correction in
                        // microseconds. E.g. 100 gives 1000 minus
                        // INJ_microsecondi_da_togliere[injector]. The slope value subtracts the
                        // piloting tslopeup instead.
                        float iTimeMicroseconds = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime) * 10 - INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE];
                        float iSlopeMicroseconds = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime) * 10 - Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup;

                        // The pulser board path is used only when it is enabled and assigned to
                        // this injector's channel. It receives the raw TotalPulseTime, not the ×10
                        // values computed above.
                        if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                        {
                            ConfigurePulser(
                                (uint)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime,
                                (ushort)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate,
                                Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType,
                                TEST_DA_ESEGUIRE
                                );
                        }
                        else
                        {
                            SendInjectionSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, iTimeMicroseconds, iSlopeMicroseconds);
                        }
                    }
                    // Advances unconditionally, so pulse sending happens in a single call.
                    FASE_TEST++;

                    break;

                case 4:// ANALISI PULSAZIONI
                    // Waits until Form1.QUANTOMANCA drops below MeasurementTime, that is, the
                    // adjusting part of the run has passed.
                    if (Form1.QUANTOMANCA < tempo_nominale - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                    {
                        statusLabel.Text = "";

                        chart1.Visible = true;
                        chart1.Series.Clear();
                        chart1.Series.Add("Ingegneristica");
                        chart1.Series["Ingegneristica"].ChartType = SeriesChartType.FastLine;
                        chart1.ChartAreas[0].AxisY.Minimum = 0d;
                        // The Y axis spans 0 to twice the flow read at this moment; a flow of 0
                        // here makes both limits 0.
                        chart1.ChartAreas[0].AxisY.Maximum = Form1.FLUSSO_INJ * 2;
                        // Lets the live flow plot update from now on; phase 1 of the next test
                        // clears it again.
                        Form1.AGGIORNA_GRAFICO_INIETTORE = true;
                        FASE_TEST++;
                    }
                    break;

                case 5:// CALCOLO FLUSSO

                    // Evaluation waits until under one unit of time is left in the run.
                    if (Form1.QUANTOMANCA < 1)
                    {
                        // Row status starts as OK. Only the coding failure branch overwrites it
                        // with the result text, so a plain out-of-band result still leaves OK
                        // here.
                        stato_test[INDICE_TEST] = "OK";
                        listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                        // The measured flow is the last Form1.FLUSSO_INJ value, kept per injector
                        // and test for later use.
                        RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] = Form1.FLUSSO_INJ;
                        listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("f2");

                        String testresult = "Not Passed";
                        // Band limits are inclusive. With 10..30, a flow of 30.00 passes and 30.01
                        // fails.
                        if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= sogliamin && RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= sogliamax)
                        {
                            testresult = "Passed";
                            listView1.Items[INDICE_TEST].SubItems[3].Text = "Passed";
                            Form1.PrintLog("Flux=bin " + Form1.FLUSSO_INJ.ToString("f2"));
                        }
                        else
                        {
                            // AGGIUNGO ERRORE DEL TEST
                            if (currentReport != null) currentReport.final_result++;

                            // Result text here is "Not Passed" with a space; RunInjectorTest2
                            // writes "Not_Passed", and this text goes to the record and local DB.
                            listView1.Items[INDICE_TEST].SubItems[3].Text = testresult;
                            Form1.PrintLog("Flux=CALO " + Form1.FLUSSO_INJ.ToString("f2"));

                            // When the injector is flagged for coding, a flow failure marks coding
                            // as impossible and stops the whole test sequence.
                            if (CODIFICA_INJ[INIETTORE_DA_TESTARE])
                            {
                                CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                                stato_test[INDICE_TEST] = testresult;
                                FASE_TEST = 1;
                                DISATTIVAZIONE_TEST(true);
                                MessageBox.Show("Iniettore non pronto per la codifica", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Form1.PrintLog("Iniettore non pronto per la codifica");
                            }
                        }
                        // The phase is reset to 1 on every outcome so the next test starts from
                        // setup.
                        FASE_TEST = 1;

                        // Record fields are the row's test name column, the band as "min-max bin
                        // ", the measured value with " bin " and the result text.
                        SaveTestRecord(                            
                            listView1.Items[INDICE_TEST].SubItems[1].Text,
                            (sogliamin.ToString("f2") + "-" + sogliamax.ToString("f2") + " bin "), // TRUE
                            (listView1.Items[INDICE_TEST].SubItems[2].Text + " bin "), // HAPPENED
                            listView1.Items[INDICE_TEST].SubItems[3].Text,
                            ""
                            );

                        // In this runner the local DB update (argument 1) comes after the test
                        // record is saved.
                        UpdateOnLocalDB(1, testresult);

                        SetPilotingActive(false);

                        if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                        {
                            StopInjectionTest();
                        }

                        // Clearing procedi_col_test ends this test's run.
                        procedi_col_test = false;
                    }

                    break;
            }
        }

        /// <summary>
        /// Same five phases as RunInjectorTestSecondary, with three differences: phase 1 opens a
        /// new currentReport, phase 3 sets injector pressure before the pulser, and phase 5 also
        /// blocks coding when AreOptionsChecked() is true.
        /// </summary>
        private void RunInjectorTest2()
        {
            float nominale = 0;
            // Same timing sum as in RunInjectorTestSecondary; the adjusting time is subtracted
            // again in phases 2 and 4.
            int tempo_nominale = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime);

            switch (FASE_TEST)
            {
                case 1:
                    STEP_ATTUALE = 0;
                    label_testincorso.Text = StringTable.cva(45700) + INIETTORE_DA_TESTARE.ToString() + StringTable.cva(45707);
                    Form1.PrintLog(label_testincorso.Text);
                    label_nominal.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow.ToString("f2") + StringTable.cva(45693);
                    listView1.Items[INDICE_TEST].BackColor = Color.LightGreen;
                    // Same band rule: NominalFlow ± NominalFlow·FlowRange/10.
                    nominale = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 10f;
                    label_range.Text = StringTable.cva(45685) + nominale.ToString("f2") + StringTable.cva(45693);
                    sogliamin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - nominale;
                    sogliamax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + nominale;
                    SetPilotingActive(false);
                    PressureSettled = true;
                    ApplyVelocityAndPressure(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, tempo_nominale);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
                    Form1.TEST_FLOWDIVISOR = ConstantTable.dfi(36) / Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                    Form1.INJECTIONRATE_ATTUALE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                    chart1.Visible = false;
                    Form1.AGGIORNA_GRAFICO_INIETTORE = false;

                    if (MOSTRA_TEMPO_DI_APERTURA[INIETTORE_DA_TESTARE])
                        label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString(StringTable.cva(45722));
                    else
                        label_tempoapertura.Text = StringTable.cva(45718);

                    if (Form1.SIMULATORE)
                        label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString(StringTable.cva(45722));

                    statusLabel.Text = StringTable.cva(45724);
                    Form1.Counters.test_iniettori++;
                    Form1.Counters.numero_tests++;

                    // The point count is cast to byte, so more than 255 data points wrap around.
                    byte numero_punti = (byte)data_points.Length;
                    // A fresh report per test replaces any earlier one. final_result is reset and
                    // then counts out-of-band results in phase 5.
                    currentReport = new Report();
                    currentReport.StartReport(Form1.MATRICOLA_SCHEDA, Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorCode, (byte)INIETTORE_DA_TESTARE, Form1.SERIAL, Form1.datiiniettore[INIETTORE_DA_TESTARE].SN, numero_punti, 0);
                    currentReport.final_result = 0;

                    FASE_TEST = 2;
                    break;

                case 2:
                    // Saltiamo quando in simulatore
                    if (Form1.MACHINE.ToUpper() == StringTable.cva(45742) && !Form1.CODITEC_SENSOR)
                    {
                        // As in the other runner, this machine type without the extra sensor skips
                        // the pressure check.
                        Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                        FASE_TEST = 3;
                        break;
                    }

                    // Pressure is accepted strictly within ±10 of SettedPressure.
                    if (Form1.PRESSIONE_ATTUALE > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure - 10
                        && Form1.PRESSIONE_ATTUALE < Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure + 10)
                    {
                        FASE_TEST++;
                        break;
                    }
                    //SE ARRIVO QUI E' PERCHè NON MI HA DICHIARATO DI ESSERE ARRIVATO ALLOA PRESSIONE SETTATA
                    else if (Form1.QUANTOMANCA < tempo_nominale - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                    {
                        // Simulator forces the actual pressure to the set value so the error
                        // branch is not taken.
                        if (Form1.SIMULATORE)
                            Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;

                        if (Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA - 10 ||
                            Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA + 10)
                        {
                            statusLabel.Text = "";
                            stato_test[INDICE_TEST] = "ERROR";
                            FASE_TEST = 1;
                            DISATTIVAZIONE_TEST(true);

                            if (Form1.LINGUA == "eng")
                            {
                                MessageBox.Show("Pressure was not found");
                                Form1.PrintLog("Pressure was not found");
                            }
                            else
                            {
                                MessageBox.Show("Pressione non trovata");
                                Form1.PrintLog("Pressione non trovata");
                            }
                            break;
                        }
                    }
                    // Still waiting: the phase stays 2 and the check repeats on the next call.
                    break;

                case 3:// INVIO PULSAZIONI


                    if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime > 5)//se ho selezionato un tempo di test > 5
                    {
                        float iTimeMicroseconds = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime) * 10 - INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE];
                        float iSlopeMicroseconds = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime) * 10 - Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup;

                        if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                        {
                            // On the pulser path, injector configuration with the test pressure
                            // comes first, then the pulser parameters.
                            ConfigureInjector(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, false);

                            ConfigurePulser(
                                (uint)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime,
                                (ushort)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate,
                                Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType,
                                TEST_DA_ESEGUIRE
                                );

                        }
                        else
                        {
                            SendInjectionSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, iTimeMicroseconds, iSlopeMicroseconds);
                        }
                    }
                    // The phase moves on even when TotalPulseTime is 5 or less and nothing was
                    // sent.
                    FASE_TEST++;

                    break;

                case 4:// ANALISI PULSAZIONI
                    // Chart starts once the remaining time is below MeasurementTime.
                    if (Form1.QUANTOMANCA < tempo_nominale - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                    {
                        statusLabel.Text = "";

                        chart1.Visible = true;
                        chart1.Series.Clear();
                        chart1.Series.Add("dat");
                        chart1.Series["dat"].ChartType = SeriesChartType.FastLine;
                        chart1.ChartAreas[0].AxisY.Minimum = 0d;
                        // Axis upper limit is twice the flow at this moment.
                        chart1.ChartAreas[0].AxisY.Maximum = Form1.FLUSSO_INJ * 2;
                        Form1.AGGIORNA_GRAFICO_INIETTORE = true;
                        FASE_TEST++;
                    }
                    break;

                case 5:// CALCOLO FLUSSO

                    if (Form1.QUANTOMANCA < 1)
                    {
                        stato_test[INDICE_TEST] = "OK";
                        listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                        RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] = Form1.FLUSSO_INJ;
                        listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("f2");
                        // Result text is "Not_Passed" with an underscore; this is what
                        // UpdateOnLocalDB and SaveTestRecord receive on failure.
                        String testresult = "Not_Passed";
                        if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= sogliamin && RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= sogliamax)
                        {
                            testresult = "Passed";
                            listView1.Items[INDICE_TEST].SubItems[3].Text = "Passed";
                            Form1.PrintLog("Flux=bin " + Form1.FLUSSO_INJ.ToString("f2"));
                        }
                        else
                        {
                            // AGGIUNGO ERRORE DEL TEST
                            if (currentReport != null) currentReport.final_result++;

                            listView1.Items[INDICE_TEST].SubItems[3].Text = testresult;
                        Form1.PrintLog("Flux_level=falls_short " + Form1.FLUSSO_INJ.ToString("f2"));

                            // Besides the coding flag, any checked option also turns a flow
                            // failure into a stop with coding marked impossible.
                            if (CODIFICA_INJ[INIETTORE_DA_TESTARE] || AreOptionsChecked())
                            {
                                CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                                stato_test[INDICE_TEST] = testresult;
                                FASE_TEST = 1;
                                DISATTIVAZIONE_TEST(true);
                                MessageBox.Show("Iniettore non pronto per la codifica", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                
                                Form1.PrintLog("Injector_not_ready_for_coding");
                            }
                        }
                        // Reset to phase 1 on every outcome, including after the coding stop
                        // above.
                        FASE_TEST = 1;

                        // In this runner the local DB update uses argument 0 and runs before the
                        // test record is saved.
                        UpdateOnLocalDB(0, testresult);

                        SaveTestRecord(
                            listView1.Items[INDICE_TEST].SubItems[1].Text,
                            (sogliamin.ToString("f2") + "-" + sogliamax.ToString("f2") + " bin "), // TRUE
                            (listView1.Items[INDICE_TEST].SubItems[2].Text + " bin "), // HAPPENED
                            listView1.Items[INDICE_TEST].SubItems[3].Text,
                            ""
                            );

                        SetPilotingActive(false);

                        if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                        {
                            StopInjectionTest();
                        }

                        // Ends this test's run; the new-code label is cleared afterwards.
                        procedi_col_test = false;

                        label_newcode.Text = "";
                    }

                    break;
            }
        }

        /// <summary>
        /// Test TMLKOF. Its routine is not in the repository: as with a test name the dispatcher
        /// cannot read, the row stays as it is.
        /// </summary>
        private void RunInjectorTest4()
        {
            // Only writes an error line. FASE_TEST, procedi_col_test and the list view row are not
            // touched, so any repeat of the call just logs again.
            Form1.PrintLogError("TMLKOF: routine not in the repository");
        }
    }
}
