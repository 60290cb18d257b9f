/*
 * Runs one injector flow test as a state machine held in FASE_TEST, and each call of
 * ExecuteTestPhase moves it forward by at most one phase. Phase 1 reads the current injector's
 * test parameters from Form1.datitest, sets the pass and coding windows and queues valve and meter
 * commands. Phase 2 waits for the pressure, and phase 3 sends the pulse timing with any
 * correction. Phase 4 starts stroke collection and the chart. Phase 5 averages the strokes, grades
 * the result, runs the manufacturer's coding step and saves the record. The phases share state
 * through form fields such as STEP_ATTUALE, CORREZIONE_ATTUALE, sogliamin/sogliamax and
 * ottimalemin/ottimalemax, and through static fields on Form1.
 */
using log4net;
using System;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;


namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Each call runs only the case that matches FASE_TEST. Phases 2, 4 and 5 can return
        /// without changing FASE_TEST while they wait on Form1.QUANTOMANCA or on the pressure, so
        /// the caller must keep calling until phase 5 sets FASE_TEST back to 1 and clears
        /// procedi_col_test.
        /// </summary>
        private void ExecuteTestPhase()
        {
            float step = 0;
            float VARIAZIONE = 0;
            // TEMPO_ACCENSIONE is AdjustingTime + MeasurementTime, so the waits on
            // TEMPO_ACCENSIONE - AdjustingTime come down to comparing QUANTOMANCA with
            // MeasurementTime. For example, AdjustingTime 10 and MeasurementTime 20 give 30, and
            // phases 2 and 4 keep waiting while QUANTOMANCA >= 20.
            int TEMPO_ACCENSIONE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime;

            switch (FASE_TEST)
            {
                case 1:
                    // The running row turns green, and phase 5 recolours it Gainsboro once a
                    // result is recorded.
                    listView1.Items[INDICE_TEST].BackColor = Color.LightGreen;
                    PressureSettled = true;
                    SetPilotingActive(false);
                    ApplyVelocityAndPressure(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, TEMPO_ACCENSIONE);
                    // For example, InjectionRate 1000 gives 0.25. An InjectionRate of 0 gives
                    // float infinity here rather than an exception.
                    Form1.TEST_FLOWDIVISOR = 250f / Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
                    Form1.INJECTIONRATE_ATTUALE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;

                    // For example, NominalFlow 20 and FlowRange 5 give a step of 1, so a pass
                    // needs a flow from 19 to 21 inclusive.
                    step = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100f;
                    sogliamin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - step;
                    sogliamax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + step;

                    // The optimal window starts out the same as the pass window. The Bosch branch
                    // of phase 5 may replace it, while the Delphi branch uses it as it is set
                    // here.
                    VARIAZIONE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100f;
                    ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - VARIAZIONE;
                    ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + VARIAZIONE;

                    // The maximum corrections become counts of 250-unit steps, the same unit phase
                    // 3 multiplies CORREZIONE_ATTUALE by. Convert.ToInt32 rounds to the nearest
                    // integer with ties going to even, so 1000 gives 4 and 625 (2.5) gives 2.
                    delphi_STEP_HOLDTIME_PLUS = Convert.ToInt32(delphi_TEST4_MAX_CORREZIONE_POSITIVO / 250f);
                    delphi_STEP_HOLDTIME_MINUS = Convert.ToInt32(delphi_TEST4_MAX_CORREZIONE_NEGATIVO / 250f);

                    label_nominal.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow.ToString("0.00") + " [mg/ms]";
                    label_range.Text = "Holding tolerance: +/-" + step.ToString("0.00") + " [mg/ms]";
                    // Chart updates stay off until phase 4 rebuilds the series.
                    Form1.AGGIORNA_GRAFICO_INIETTORE = false;
                    chart1.Visible = false;

                    if (MOSTRA_TEMPO_DI_APERTURA[INIETTORE_DA_TESTARE])
                    {
                        label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString("0");
                    }
                    else
                    {
                        label_tempoapertura.Text = "N.A.";
                    }
                    // In simulator mode the pulse time is shown even when MOSTRA_TEMPO_DI_APERTURA
                    // would give "N.A.".
                    if (Form1.SIMULATORE)
                        label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString("0");

                    // The first application starts with zero correction. Later steps keep the
                    // CORREZIONE_ATTUALE that was already set, and CORREZIONE_TEST4 copies
                    // whichever value applies.
                    if (STEP_ATTUALE == 0)
                    {
                        CORREZIONE_ATTUALE = 0;
                        statusLabel.Text = "Prima applicazione: V. Apertura DEFAULT";
                    }
                    else
                    {
                        statusLabel.Text = "Seconda applicazione: V. Apertura CORRETTA";
                    }
                    CORREZIONE_TEST4 = CORREZIONE_ATTUALE;

                    label_testincorso.Text = "INIETTORE " + INIETTORE_DA_TESTARE.ToString() + "-->STEP " + STEP_ATTUALE.ToString();
                    Form1.PrintLog(label_testincorso.Text);
                    // The counters go up once for each pass through phase 1, so a second
                    // application counts as another test.
                    Form1.Counters.test_iniettori++;
                    Form1.Counters.numero_tests++;
                    FASE_TEST = 2;
                    break;

                case 2:
                    // On an AUTOMA machine without CODITEC_SENSOR the pressure is not checked: the
                    // set value is copied into PRESSIONE_ATTUALE and phase 3 follows directly.
                    // ToUpper makes the machine-name match case-insensitive.
                    if (Form1.MACHINE.ToUpper() == "AUTOMA" && !Form1.CODITEC_SENSOR)
                    {
                        Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                        FASE_TEST = 3;
                        break;
                    }

                    // When the pressure is strictly within 50 of SettedPressure, the test moves to
                    // phase 3 at once, without waiting out AdjustingTime.
                    if (Form1.PRESSIONE_ATTUALE > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure - 50 &&
                        Form1.PRESSIONE_ATTUALE < Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure + 50)
                    {
                        FASE_TEST += 1;
                        break;
                    }

                    // While still in the adjusting period, the phase returns and checks again on
                    // the next call.
                    if (Form1.QUANTOMANCA >= TEMPO_ACCENSIONE - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                        break;

                    statusLabel.Text = "";
                    // The simulator forces the pressure to match, so the failure below cannot
                    // trigger there.
                    if (Form1.SIMULATORE)
                    { Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA; }

                    // Once the adjusting period is over, a pressure more than 50 away from
                    // PRESSIONE_SETTATA aborts the test. It is marked "False", the phase goes back
                    // to 1, DISATTIVAZIONE_TEST(true) is called, and a modal message is shown in
                    // Italian or English depending on Form1.LINGUA. Otherwise the phase stays at 2
                    // and is checked again on the next call.
                    if (Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA - 50 || Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA + 50)
                    {
                        stato_test[INDICE_TEST] = "False";
                        FASE_TEST = 1;
                        DISATTIVAZIONE_TEST(true);
                        if (Form1.LINGUA == "I")
                        {
                            MessageBox.Show("Impossibile SETTARE pressione!");
                            Form1.PrintLog("Impossibile SETTARE pressione!");
                        }
                        else
                        {
                            MessageBox.Show("Impossible to SET pressure!");
                            Form1.PrintLog("Impossibile to SET pressure!");
                        }
                    }
                    break;

                case 3:
                    // acc and rampa start from the pulse time in microseconds minus the
                    // per-injector offset and the slope-up time, respectively. Each is then
                    // shifted by CORREZIONE_ATTUALE steps of 250 and clamped at 0. For example,
                    // TotalPulseTime 1.2, offset 100 and correction 2 give acc = 1200 - 100 + 500
                    // = 1600.
                    float acc = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * 1000f - INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE];
                    float rampa = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * 1000f - Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup;
                    acc += CORREZIONE_ATTUALE * 250;
                    rampa += CORREZIONE_ATTUALE * 250;
                    if (acc < 0)
                        acc = 0;
                    if (rampa < 0)
                        rampa = 0;

                    // The piezo pulser path is used when this injector is on
                    // Form1.PiezoBoardChannel. It receives TotalPulseTime cast to uint, which
                    // drops the fractional part, and InjectionRate cast to ushort; acc and rampa
                    // reach only SendInjectionSettings.
                    if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                    {
                        ConfigureInjector(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, true);
                        ConfigurePulser((uint)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime, (ushort)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType, TEST_DA_ESEGUIRE);
                    }
                    else
                    {
                        SendInjectionSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, acc, rampa);
                    }

                    if (Form1.SIMULATORE)
                        label_tempoapertura.Text = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime + CORREZIONE_ATTUALE).ToString("0.00");

                    FASE_TEST = 4;
                    break;

                case 4:
                    // This is the same wait as in phase 2: collection starts only once QUANTOMANCA
                    // drops below MeasurementTime.
                    if (Form1.QUANTOMANCA >= TEMPO_ACCENSIONE - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                        break;

                    statusLabel.Text = "";
                    // CollStroke(true) starts the collection that phase 5 stops with
                    // CollStroke(false) before averaging.
                    Form1.CollStroke(true);
                    chart1.Series.Clear();
                    chart1.Series.Add("SERIE");
                    chart1.Series["SERIE"].ChartType = "Column";
                    chart1.ChartAreas[0].AxisY.Minimum = 0;
                    // The Y axis is scaled to 120% of FLUSSO_INJ as the previous measurement left
                    // it; for example, 20 gives a maximum of 24.
                    chart1.ChartAreas[0].AxisY.Maximum = Form1.FLUSSO_INJ * 1.2f;
                    Form1.AGGIORNA_GRAFICO_INIETTORE = true;
                    chart1.Visible = true;
                    FASE_TEST += 1;
                    break;

                case 5:
                    // Measurement continues until QUANTOMANCA falls below 1.
                    if (Form1.QUANTOMANCA >= 1)
                        break;

                    Form1.CollStroke(false);
                    // The average becomes both FLUSSO_INJ and RISULTATO_TEST for this injector and
                    // test, and every comparison below reads that value.
                    Form1.FLUSSO_INJ = GetAverageStroke();
                    RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] = Form1.FLUSSO_INJ;

                    if (STEP_ATTUALE == 0) //salvo la portata iniziale per visualizzarla nel report
                    {
                        portata_iniziale = Form1.FLUSSO_INJ.ToString("0.00");
                    }

                    // cp holds the grade that UpdateOnLocalDB receives at the end, and both pass
                    // bounds are inclusive.
                    string cp = "FAIL";
                    if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= sogliamin && RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= sogliamax)
                    {
                        cp = "PASSED";
                        listView1.Items[INDICE_TEST].SubItems[3].Text = "PASSED";

                        Form1.PrintLog("TEST SUPERATO! PORTATA OTTENUTA: " + Form1.FLUSSO_INJ.ToString("0.00"));
                    }
                    else
                    {
                        // final_result counts failed tests only when a report object exists.
                        if (currentReport != null)
                            currentReport.final_result += 1;
                        listView1.Items[INDICE_TEST].SubItems[3].Text = "FAIL";

                        Form1.PrintLog("TEST non superato! PORTATA OTTENUTA: " + Form1.FLUSSO_INJ.ToString("0.00"));
                    }

                    // The delta is nominal minus measured, so it is positive when the injector
                    // delivers less; for example, 20 - 18.5 gives 1.5. IMA_DELTA4_REPORT keeps
                    // this unclamped value even if the Bosch branch later clamps IMA_DELTA4.
                    IMA_DELTA4 = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE];
                    IMA_DELTA4_REPORT = IMA_DELTA4;
                    bool forza_abortcod = false;

                    // The break statements inside the manufacturer switch leave only that switch,
                    // so every path still reaches the record saving below. The manufacturer is
                    // matched case-insensitively.
                    if (CODIFICA_INJ[INIETTORE_DA_TESTARE])
                    {
                        Form1.PrintLog("Codifica consentita : " + Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer);
                        Form1.PrintLog("Delta portata nel link: " + IMA_DELTA4.ToString());

                        switch (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper())
                        {
                            case "BOSCH":
                                // For Bosch, a positive CodingFlowRange with an extension other
                                // than "Y3" gives coding bounds of NominalFlow ± CodingFlowRange.
                                // Every other case gives NominalFlow ± FlowRange percent.
                                if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange > 0)
                                {
                                    if (Form1.datiiniettore[INIETTORE_DA_TESTARE].estensione_parametro != "Y3")
                                    {
                                        ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                        ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                    }
                                    else
                                    {
                                        ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100 * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow;
                                        ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - ottimalemin;

                                        ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100 * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow;
                                        ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + ottimalemax;
                                    }
                                }
                                else
                                {
                                    ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100 * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow;
                                    ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - ottimalemin;

                                    ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100 * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow;
                                    ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + ottimalemax;
                                }

                                Form1.PrintLog("Soglia min codifica: " + ottimalemin.ToString());
                                Form1.PrintLog("Soglia max codifica: " + ottimalemax.ToString());

                                // When the delta goes beyond a positive CodingFlowRange, the
                                // report's codifica text gets the abort suffix, IMA_DELTA4 is
                                // clamped to ±CodingFlowRange with its sign kept, and
                                // forza_abortcod is set. For example, a range of 1.0 and a delta
                                // of -1.5 store -1.0 but report -1.5.
                                if (Math.Abs(IMA_DELTA4) > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange && Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange > 0)
                                {
                                    SetOptimalFlowBounds();
                                    Form1.datatest[INIETTORE_DA_TESTARE, Form1.riga_report[INIETTORE_DA_TESTARE]].codifica = IMA_DELTA4.ToString("0.00") + " (abort. tolleranza)";

                                    if (IMA_DELTA4 > 0) {
                                        IMA_DELTA4 = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                    } else {
                                        IMA_DELTA4 = -Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                    }
                                    forza_abortcod = true;
                                }
                                else
                                    Form1.datatest[INIETTORE_DA_TESTARE, Form1.riga_report[INIETTORE_DA_TESTARE]].codifica = IMA_DELTA4.ToString("0.00");
                                // StoreBoschMeasurement receives the delta after any clamping.
                                // When SetOptimalFlowBounds ran, the range check below reads
                                // ottimalemin/ottimalemax as they stand after that call.
                                StoreBoschMeasurement(IMA_DELTA4);
                                // A flow inside the optimal window means coding is not needed
                                // ("NA"). A flow outside it sets CODING_IMPOSSIBLE and shows "NO".
                                // Both outcomes mark the test "True" and reset STEP_ATTUALE.
                                if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= ottimalemin && RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= ottimalemax)
                                {
                                    stato_test[INDICE_TEST] = "True";
                                    listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                    listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("0.00");
                                    STEP_ATTUALE = 0;

                                    listView1.Items[INDICE_TEST].SubItems[4].Text = "NA";
                                    Form1.PrintLog("Codifica iniettore non necessaria --- Portata iniziale: " + Form1.FLUSSO_INJ.ToString("0.00"));
                                    break;
                                }
                                else
                                {
                                    stato_test[INDICE_TEST] = "True";
                                    listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                    CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true; //serve per visualizzazione nel report
                                    listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("0.00");
                                    STEP_ATTUALE = 0;
                                    listView1.Items[INDICE_TEST].SubItems[4].Text = "NO";
                                    Form1.PrintLog("Codifica iniettore fuori range --- Portata iniziale: " + Form1.FLUSSO_INJ.ToString("0.00"));
                                    break;
                                }
                            case "DELPHI":
                                // Delphi uses the optimal window set in phase 1, and a flow
                                // outside it is passed to UpdateTestResult.
                                if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= ottimalemin && RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= ottimalemax)
                                {
                                    stato_test[INDICE_TEST] = "True";
                                    listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                    STEP_ATTUALE = 0;
                                    listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("0.00");
                                    listView1.Items[INDICE_TEST].SubItems[4].Text = "NA";
                                    Form1.PrintLog("Codifica iniettore non necessaria --- Portata iniziale: " + Form1.FLUSSO_INJ.ToString("0.00"));
                                    break;
                                }
                                else
                                {
                                    UpdateTestResult();
                                    break;
                                }
                            case "MACNEIL":
                                EvaluateTestResult();
                                break;
                        }
                    }

                    // Without coding, the record takes PASSED/FAIL from column 3 and "N.A." as the
                    // coding value, and STEP_ATTUALE is reset.
                    if (CODIFICA_INJ[INIETTORE_DA_TESTARE] == false)
                    {
                        stato_test[INDICE_TEST] = "True";
                        listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("0.00");
                        listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                        SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text, sogliamin.ToString("0.00") + " - " + sogliamax.ToString("0.00"), listView1.Items[INDICE_TEST].SubItems[2].Text, listView1.Items[INDICE_TEST].SubItems[3].Text, "N.A.");
                        STEP_ATTUALE = 0;
                    }
                    else if (stato_test[INDICE_TEST] == "True")
                    {
                        if (forza_abortcod == false)
                            SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text, sogliamin.ToString("0.00") + " - " + sogliamax.ToString("0.00"), listView1.Items[INDICE_TEST].SubItems[2].Text, listView1.Items[INDICE_TEST].SubItems[4].Text, IMA_DELTA4_REPORT.ToString("0.00"));
                        else
                            SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text, sogliamin.ToString("0.00") + " - " + sogliamax.ToString("0.00"), listView1.Items[INDICE_TEST].SubItems[2].Text, listView1.Items[INDICE_TEST].SubItems[4].Text, IMA_DELTA4_REPORT.ToString("0.00") + "\t");
                    }

                    // Setting the phase back to 1 readies the next step or test. The database gets
                    // cp and the unclamped delta, piloting is switched off, and the pulser is
                    // stopped only if this injector used it.
                    FASE_TEST = 1;
                    UpdateOnLocalDB((byte)10, cp, IMA_DELTA4_REPORT); //updating data onto the database
                    SetPilotingActive(false);
                    if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                        StopInjectionTest();
                    procedi_col_test = false;
                    break;
            }
        }
    }
}
