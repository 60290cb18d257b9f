/*
 * Runs one injector flow test as a phase machine kept in FASE_TEST, and each call does only the
 * work of the current phase, so the method has to be called again and again to finish a test.
 * Phase 1 sets the flow thresholds, speed, pressure and valve commands. Phase 2 waits for the
 * pressure or aborts, and phase 3 computes and sends the pulse widths. Phase 4 waits for the
 * measurement window and starts stroke collection. Phase 5 averages the strokes, grades the flow,
 * applies the coding rules chosen by manufacturer, saves the record and sets the phase back to 1.
 * All state lives in form fields and Form1 statics shared with the rest of the program.
 */
using System;
using System.Windows.Forms;
using ZALVOTRA.Properties;
using System.IO.Ports;
using System.Drawing;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Advances the test of injector INIETTORE_DA_TESTARE, test TEST_DA_ESEGUIRE, by one phase
        /// per call. It reads the test data from Form1.datitest and writes its results into form
        /// fields, the list view, the chart and Form1 statics.
        /// </summary>
        private void RunInjectorTest3()
        {
            float fq, z;
            float pip;
            int ft;


            // ft is the adjusting time plus the measurement time, and it is also passed to
            // ApplyVelocityAndPressure. Phases 2 and 4 compare Form1.QUANTOMANCA with ft minus
            // AdjustingTime, which is just MeasurementTime. For example, adjusting 30 and
            // measurement 60 give ft = 90, and the check becomes QUANTOMANCA < 60.
            ft = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime;

            // Any phase value outside 1 to 5 reaches default and returns without doing anything.
            int id = FASE_TEST;
            switch( id)
            {
                case 1: 
                {
                    label_testincorso.Text = "INIETTORE " + INIETTORE_DA_TESTARE + " - TEST ";
                    Form1.PrintLog(label_testincorso.Text);
                    listView1.Items[INDICE_TEST].BackColor = Color.LightGreen;
                    label_nominal.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].DirectNominalFlow.ToString("F2") + " cc/min";

                    // z is the allowed deviation, worked out as a percentage of the direct nominal
                    // flow. For example, a nominal of 40 cc/min with a range of 5 gives z = 2, so
                    // the thresholds are 38 and 42. The optimal bounds start equal to the pass
                    // bounds, and only the BOSCH branch in phase 5 overwrites them.
                    z = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].DirectNominalFlow * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].DirectFlowRange / 100f;
                    label_range.Text = "Range:" + z.ToString("F2") + " cc/min";
                    sogliamin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].DirectNominalFlow - z;
                    sogliamax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].DirectNominalFlow + z;
                    ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].DirectNominalFlow - z;
                    ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].DirectNominalFlow + z;

                    // The maximum negative and positive corrections are divided by 0.032 to give
                    // step counts. Convert.ToInt32 rounds to the nearest integer, with halves
                    // going to the even value. For example, 0.8 / 0.032 gives 25.
                    delphi_STEP_HOLDTIME_MINUS = Convert.ToInt32(delphi_TEST2_MAX_CORREZIONE_NEGATIVO / 0.032f);
                    delphi_STEP_HOLDTIME_PLUS = Convert.ToInt32(delphi_TEST2_MAX_CORREZIONE_POSITIVO / 0.032f);

                    // Piloting is switched off and the pressure is marked settled before the new
                    // speed and pressure setpoints are applied.
                    SetPilotingActive(false);
                    PressureSettled = true;
                    ApplyVelocityAndPressure(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, ft);

                    // These four valve and measurement commands are queued one-shot, in this
                    // order, before the phase changes to 2.
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);

                    // The flow divisor is 60000 divided by the injection rate. For example, a rate
                    // of 1000 gives 60. Because this is float division, a rate of zero gives
                    // infinity instead of throwing an exception.
                    Form1.TEST_FLOWDIVISOR = 60000f / Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                    Form1.INJECTIONRATE_ATTUALE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;

                    // The chart stays hidden, and its updates stay off, until phase 4 starts the
                    // measurement window.
                    chart1.Visible = false;
                    Form1.AGGIORNA_GRAFICO_INIETTORE = false;

                    // The opening time is shown only when it is enabled for this injector, but in
                    // simulator mode the next check always shows it.
                    if(MOSTRA_TEMPO_DI_APERTURA[INIETTORE_DA_TESTARE])
                        label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString("F3");
                    else
                        label_tempoapertura.Text = "";

                    if( Form1.SIMULATORE)
                        label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString("F3");

                    // STEP_ATTUALE of 0 means the first pass, so the correction is cleared. On
                    // later steps the correction left by the earlier step is kept, and phase 3
                    // adds it to the pulse widths.
                    if( STEP_ATTUALE == 0)
                    {
                        CORREZIONE_ATTUALE = 0;
                        statusLabel.Text = "";
                    }
                    else
                    {
                        statusLabel.Text = "CORREZIONE DEL %";
                    }


                    // Saves the correction this step is about to use, before the step label is
                    // updated.
                    CORREZIONE_TEST2 = CORREZIONE_ATTUALE;
                    label_testincorso.Text = "INIETTORE " + INIETTORE_DA_TESTARE + " - STEP " + STEP_ATTUALE;
                    // Both counters go up each time phase 1 runs, so every correction step counts
                    // as a separate test.
                    Form1.Counters.test_iniettori += 1;
                    Form1.Counters.numero_tests += 1;
                    FASE_TEST = 2;
                    break;
                }

                case 2: 
                {
                    //aspetto che la pressione raggiunga il valore settato
                    
                    if( Form1.MACHINE.ToUpper() == "RANGER")
                    {
                        // Without the sensor there is no pressure to wait for. The reading is
                        // copied from the setpoint and the jump goes straight to phase 3, so
                        // the pulse is still sent and the measurement still starts.
                        if( !Form1.CODITEC_SENSOR)
                        {
                            Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                            FASE_TEST = 3;
                            break;
                        }
                    }

                    // The pressure window is exclusive on both sides. For example, a setpoint of
                    // 1000 passes only for readings strictly between 998 and 1002. This check uses
                    // the test's SettedPressure, while the timeout check below uses
                    // Form1.PRESSIONE_SETTATA.
                    if( Form1.PRESSIONE_ATTUALE  > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure - 2  &&  Form1.PRESSIONE_ATTUALE < Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure + 2)
                    {
                        FASE_TEST = FASE_TEST + 1;
                        break;
                    }

                    // Until the measurement time is reached, the phase just waits and is polled
                    // again on the next call. After that, the pressure gets one last check.
                    if (Form1.QUANTOMANCA < ft - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                    {
                        statusLabel.Text = "";
                    
                        // In simulator mode the reading is forced to the setpoint, so the timeout
                        // can never fail there.
                        if(Form1.SIMULATORE)
                            Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;

                        // On failure the phase is set back to 1 before DISATTIVAZIONE_TEST runs,
                        // and the modal message box then blocks this call until the operator
                        // closes it.
                        if( Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA - 2  ||  Form1.PRESSIONE_ATTUALE  > Form1.PRESSIONE_SETTATA + 2)
                        {
                            stato_test[INDICE_TEST] = "NON RAGGIUNTA PRESSIONE";
                            FASE_TEST = 1;
                            DISATTIVAZIONE_TEST(true);

                            if( Form1.LINGUA == "ITALIANO")
                            {
                                MessageBox.Show("PRESSIONE NON RAGGIUNTA IN TEMPO UTILE !");
                                Form1.PrintLog("PRESSIONE NON RAGGIUNTA IN TEMPO UTILE !");
                            }
                            else
                            {
                                MessageBox.Show("PRESSURE NOT REACHED IN USEFUL TIME !");
                                Form1.PrintLog("PRESSURE UNREACHED IN USEFUL TIME !");
                            }
                        }
                    }
                    break;
                }


                case 3: 
                {
                    //do impulso all elettrovalvola
                    pip = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * 1000f - INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE];
                    // Both pulse widths start from TotalPulseTime times 1000. pip takes off the
                    // injector's fixed offset, and fq takes off its slope-up time.
                    fq = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * 1000f - (Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup);
                    // Each correction unit adds 10 to both widths. For example, a TotalPulseTime
                    // of 0.5 with an offset of 50 gives 450, and a correction of -3 lowers that to
                    // 420.
                    pip = pip + (CORREZIONE_ATTUALE * 10);
                    fq = fq + (CORREZIONE_ATTUALE * 10);

                    // The widths are clamped at 0, so a large negative correction can never send a
                    // negative pulse.
                    if( pip < 0)
                    {
                        pip = 0;
                    }

                    if( fq < 0)
                    {
                        fq = 0;
                    }

                    // The piezo pulser path is used only when a pulser is present and its channel
                    // is this injector. It sends the raw TotalPulseTime cast to uint, which drops
                    // the fraction, and it does not pass pip, fq or the correction.
                    if( Form1.impulsatore  &&  Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                    {
                        ConfigureInjector(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, false);
                        ConfigurePulser((uint)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime, (ushort)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType, TEST_DA_ESEGUIRE);
                    }
                    else
                    {
                        SendInjectionSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, pip, fq);
                    }

                    // The simulator label adds the correction to TotalPulseTime directly, without
                    // the ×10 scaling used for the pulse widths.
                    if( Form1.SIMULATORE)
                        label_tempoapertura.Text = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime + CORREZIONE_ATTUALE).ToString("F2") ;

                    FASE_TEST = FASE_TEST + 1;

                    break;
                }


                case 4: 
                {
                    //aspetto misura
                    if (Form1.QUANTOMANCA < ft - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                    {
                        statusLabel.Text = "";

                        // The chart is rebuilt as one fast-line series. At this point FLUSSO_INJ
                        // still holds the previous measured flow, so the Y maximum is 1.2 times
                        // that earlier value.
                        chart1.Visible = true;
                        chart1.Series.Clear();
                        chart1.Series.Add("CURVA MISURA");
                        chart1.Series["CURVA MISURA"].ChartType = "FastLine";
                        chart1.ChartAreas[0].AxisY.Minimum = 0;
                        chart1.ChartAreas[0].AxisY.Maximum = Form1.FLUSSO_INJ * 1.2f;
                        Form1.AGGIORNA_GRAFICO_INIETTORE = true;
                        FASE_TEST = FASE_TEST + 1;
                        // Starts stroke collection, which phase 5 stops with CollStroke(false)
                        // before it reads the average.
                        Form1.CollStroke(true);
                    }
                    break;
                }


                case 5: 
                {
                    //codifica
                    if (Form1.QUANTOMANCA < 1)
                    {
                        // Collection is stopped first, so the average covers only the strokes
                        // gathered during the measurement window.
                        Form1.CollStroke(false);
                        Form1.FLUSSO_INJ = GetAverageStroke();
                        RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] = Form1.FLUSSO_INJ;

                        string reportResult = "NOT_OK";

                        // The pass check includes both thresholds. A result that equals sogliamin
                        // or sogliamax counts as OK.
                        if( RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= sogliamin  &&  RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= sogliamax)
                        {
                            reportResult = "OK";
                            listView1.Items[INDICE_TEST].SubItems[5].Text = "OK";
                            Form1.PrintLog("result = OK, FLOW= " + Form1.FLUSSO_INJ.ToString("F2"));
                        }
                        else
                        {
                            // Each failing pass adds one to the report's final_result. Since it is
                            // a byte, it wraps around after 255.
                            if(currentReport != null)
                            {
                                currentReport.final_result = (byte)(currentReport.final_result + 1);
                            }
                            listView1.Items[INDICE_TEST].SubItems[5].Text = "NOT_OK";
                            Form1.PrintLog("result = NOT_OK, FLOW= " + Form1.FLUSSO_INJ.ToString("F2") );
                        }

                        // The delta is NominalFlow minus the measured result, so a positive value
                        // means the flow came in low. For example, 40 − 38.5 gives 1.5.
                        // IMA_DELTA2_REPORT keeps this raw value even if the delta is clamped
                        // later.
                        IMA_DELTA2 = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE];
                        IMA_DELTA2_REPORT = IMA_DELTA2;
                        bool isCodingCorrected = false;

                        // The coding rules depend on the manufacturer name, in upper case. A name
                        // that matches no case leaves stato_test unchanged, so the save step
                        // further down writes no record for it.
                        if( CODIFICA_INJ[INIETTORE_DA_TESTARE])
                        {
                            Form1.PrintLog( "Codificatore trovato: " + Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer);
                            Form1.PrintLog("Differenza misurata: " + IMA_DELTA2);

                            switch( Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper())
                            {
                                case "BOSCH":
                                {
                                    // A coding range above 5 is used as an absolute margin around
                                    // NominalFlow. Otherwise FlowRange is used as a percentage.
                                    // For example, a nominal of 40 with a FlowRange of 5 gives
                                    // bounds of 38 and 42.
                                    if( Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange > 5)
                                    {
                                        ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                        ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                    }
                                    else
                                    {
                                        ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100f * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow;
                                        ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - ottimalemin;
                                        ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100f * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow;
                                        ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + ottimalemax;
                                    }

                                    Form1.PrintLog("Soglia minima: " + ottimalemin);
                                    Form1.PrintLog("Soglia massima: " + ottimalemax);

                                    // A delta beyond a positive coding range is clamped to ±range,
                                    // and the report text is marked CORRECTED. For example, a
                                    // range of 2 and a delta of -3.4 store -2. A coding range of 0
                                    // or less turns clamping off.
                                    if( Math.Abs(IMA_DELTA2) > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange  &&  Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange > 0)
                                    {
                                        SetOptimalFlowBounds();
                                        Form1.datatest[INIETTORE_DA_TESTARE, Form1.riga_report[INIETTORE_DA_TESTARE]].codifica = IMA_DELTA2.ToString("F2") + " CORRECTED";
                                        
                                        if(IMA_DELTA2 < 0)
                                            IMA_DELTA2 = -Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                        else
                                            IMA_DELTA2 = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;

                                        isCodingCorrected = true;
                                    }
                                    else
                                    {
                                        Form1.datatest[INIETTORE_DA_TESTARE, Form1.riga_report[INIETTORE_DA_TESTARE]].codifica = IMA_DELTA2.ToString("F2");
                                    }

                                    // The stored Bosch value is the delta after clamping, not the
                                    // raw reported one.
                                    StoreBoschMeasurement(IMA_DELTA2);

                                    stato_test[INDICE_TEST] = "OK - CODIFICATO";

                                    listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;

                                    // Both outcomes reset STEP_ATTUALE to 0. A result outside the
                                    // optimal bounds also sets CODING_IMPOSSIBLE for this
                                    // injector.
                                    if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= ottimalemin  &&  RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= ottimalemax)
                                    {
                                        STEP_ATTUALE = 0;
                                        listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("F2");
                                        listView1.Items[INDICE_TEST].SubItems[9].Text = " CODIFICATO";
                                        Form1.PrintLog("RESULT = CODIFICATO , FLOW = " + Form1.FLUSSO_INJ.ToString("F2"));
                                    }
                                    else
                                    {
                                        CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                                        STEP_ATTUALE = 0;
                                        listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("F2");
                                        listView1.Items[INDICE_TEST].SubItems[9].Text = " NON CODIFICATO";
                                        Form1.PrintLog("RESULT = NON CODIFICATO , FLOW = " + Form1.FLUSSO_INJ.ToString("F2"));
                                    }
                                    break;
                                }


                                case "FORD":
                                {
                                    // FORD uses the optimal bounds set in phase 1, which are the
                                    // same as the pass thresholds.
                                    if( RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= ottimalemin  &&  RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= ottimalemax)
                                    {
                                        stato_test[INDICE_TEST] = "OK - CODIFICATO";
                                        listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                        STEP_ATTUALE = 0;
                                        listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("F2");
                                        listView1.Items[INDICE_TEST].SubItems[9].Text = " CODIFICATO";
                                        Form1.PrintLog("RESULT = CODIFICATO , FLOW = " + Form1.FLUSSO_INJ.ToString("F2"));
                                    }
                                    else
                                    {
                                        // After UpdateTestResult, the row is marked coded only
                                        // when STEP_ATTUALE is above 9. Otherwise stato_test is
                                        // left as it is, and no record is saved on this pass.
                                        UpdateTestResult();

                                        if( STEP_ATTUALE > 9)
                                        {
                                            stato_test[INDICE_TEST] = "OK - CODIFICATO";
                                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                        }
                                    }
                                    break;
                                }


                                case "SIEMENS_XY_MODEL":
                                {
                                    // The SIEMENS_XY_MODEL branch leaves all grading to
                                    // EvaluateTestResult. A record is saved below only if
                                    // stato_test ends up as "OK - CODIFICATO".
                                    EvaluateTestResult();
                                    break;
                                }
                            }
                        }

                        // Injectors without coding are always marked coded. Their record takes the
                        // OK or NOT_OK text from column 5 and has an empty coding field.
                        if( !CODIFICA_INJ[INIETTORE_DA_TESTARE])
                        {
                            stato_test[INDICE_TEST] = "OK - CODIFICATO";
                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                            listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("F2");
                            SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text,
                                sogliamin.ToString("F2") + " - " + sogliamax.ToString("F2") + " cc/min",
                               listView1.Items[INDICE_TEST].SubItems[2].Text + " cc/min",
                               listView1.Items[INDICE_TEST].SubItems[5].Text, "");
                            Form1.PrintLog("RESULT = Injector Type not supported , FLOW = " + Form1.FLUSSO_INJ.ToString("F2"));
                            STEP_ATTUALE = 0;
                        }
                        else
                        {
                            // For coded injectors, a record is saved only when the status is
                            // coded. The CORRECTED suffix is added when the Bosch delta was
                            // clamped.
                            if( stato_test[INDICE_TEST] == "OK - CODIFICATO")
                            {
                                if( !isCodingCorrected)
                                {
                                    SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text,
                                            sogliamin.ToString("F2") + " - " + sogliamax.ToString("F2") + " cc/min",
                                            listView1.Items[INDICE_TEST].SubItems[2].Text + " cc/min",
                                            listView1.Items[INDICE_TEST].SubItems[9].Text, IMA_DELTA2_REPORT.ToString("F2"));
                                }
                                else
                                {
                                    SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text,
                                            sogliamin.ToString("F2") + " - " + sogliamax.ToString("F2") + " cc/min",
                                            listView1.Items[INDICE_TEST].SubItems[2].Text + " cc/min",
                                            listView1.Items[INDICE_TEST].SubItems[9].Text, IMA_DELTA2_REPORT.ToString("F2") + " CORRECTED");
                                }
                            }
                        }

                        // Setting the phase back to 1 means the next call starts a fresh cycle.
                        // The local database gets the pass/fail text and the raw, unclamped delta.
                        FASE_TEST = 1;
                        UpdateOnLocalDB((byte)2, reportResult, IMA_DELTA2_REPORT);
                        SetPilotingActive(false);

                        // The pulser is stopped only on the same pulser-and-channel condition that
                        // chose the pulser path in phase 3.
                        if( Form1.impulsatore  &&  Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                            StopInjectionTest();

                        // Clears procedi_col_test after every completed measurement, whatever the
                        // outcome.
                        procedi_col_test = false;
                    }

                    break;
                }

                default:
                    return;
            }
        }

    }
}
