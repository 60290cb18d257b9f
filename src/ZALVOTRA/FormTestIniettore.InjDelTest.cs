/*
 * Runs one injector flow test as a phase machine kept in FASE_TEST: each call to ExecuteTestStep
 * does the work of the current phase, then moves on, jumps or stays. Phase 1 derives the pass band
 * from the test table, sets speed and pressure and queues valve and measurement commands. Phase 2
 * waits for pressure, and phase 3 sends pulse timing with the current hold-time correction. Phase
 * 4 starts stroke collection and the chart; phase 5 averages the strokes, judges pass or fail,
 * works out a manufacturer-specific coding delta, saves the record and returns to phase 1.
 * Progress therefore needs repeated calls, and state is shared through form fields and Form1
 * statics such as QUANTOMANCA, PRESSIONE_ATTUALE and FLUSSO_INJ.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : System.Windows.Forms.Form
    {
        /// <summary>
        /// Works on the Form1.datitest row picked by INIETTORE_DA_TESTARE and TEST_DA_ESEGUIRE,
        /// which every phase reads again, so both indices must stay fixed across the phases of one
        /// run. Each call does a single phase, and phase 5 clears procedi_col_test when the run
        /// ends.
        /// </summary>
        private void ExecuteTestStep()
        {
            // MAX_HOLD is the whole timed window, adjusting plus measuring. Phases 2 and 4 compare
            // QUANTOMANCA with MAX_HOLD minus AdjustingTime, which equals MeasurementTime: with
            // AdjustingTime 20 and MeasurementTime 30, MAX_HOLD is 50 and the threshold is 30.
            int MAX_HOLD = 0;
            MAX_HOLD = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime;

            switch (FASE_TEST)
            {
                // Setup phase, run at the start of each test or correction step; it always ends by
                // moving to phase 2.
                case 1:
                    {
                        float range_flusso = 0;
                        float range_ottimale = 0;

                        listView1.Items[INDICE_TEST].BackColor = Color.LightGreen;
                        label_nominal.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow.ToString(Declaration.System_Int32_ToString) + (string)Strings.FLOW_UNIT;

                        // The pass band is a percentage of nominal flow on both sides: NominalFlow
                        // 40 with FlowRange 10 gives a range of 4, so sogliamin is 36 and
                        // sogliamax is 44. Phase 5 checks against these bounds inclusively.
                        range_flusso = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100;
                        label_range.Text = (string)Strings.RANGE_PREFIX + range_flusso.ToString(Declaration.System_Int32_ToString) + (string)Strings.FLOW_UNIT;
                        sogliamin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - range_flusso;
                        sogliamax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + range_flusso;

                        // The optimal band starts equal to the pass band. In phase 5 the Delphi
                        // branch replaces it, while the Denso branch uses it exactly as set here.
                        range_ottimale = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow * Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange / 100;
                        ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - range_ottimale;
                        ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + range_ottimale;

                        // Turns the largest negative and positive corrections into step counts by
                        // dividing by the time correction per percent. Convert.ToInt32 rounds any
                        // fractional quotient to the nearest integer, with ties going to even.
                        delphi_STEP_HOLDTIME_MINUS = Convert.ToInt32(delphi_TEST3_MAX_CORREZIONE_NEGATIVO / Declaration.delphi_TCORRECTION_PER_PERCENT);
                        delphi_STEP_HOLDTIME_PLUS = Convert.ToInt32(delphi_TEST3_MAX_CORREZIONE_POSITIVO / Declaration.delphi_TCORRECTION_PER_PERCENT);

                        // Piloting is switched off before speed and pressure are applied.
                        // MAX_HOLD, the full adjust-plus-measure window, is passed along with the
                        // motor speed and the set pressure.
                        SetPilotingActive(false);
                        PressureSettled = true;
                        ApplyVelocityAndPressure(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, MAX_HOLD);

                        // Queued as one-shot commands in this order: EVD on, EVR off, the injector
                        // measurement, then EVF off.
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);

                        // The flow divisor scales inversely with the injection rate, so
                        // InjectionRate must be non-zero here. The rate is also kept in
                        // INJECTIONRATE_ATTUALE.
                        Form1.TEST_FLOWDIVISOR = Declaration.FLOWDIVISOR_BASE / Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                        Form1.INJECTIONRATE_ATTUALE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;

                        // The chart stays hidden and is not refreshed until phase 4 starts
                        // collection.
                        chart1.Visible = false;
                        Form1.AGGIORNA_GRAFICO_INIETTORE = false;

                        // The opening time is shown only for injectors flagged in
                        // MOSTRA_TEMPO_DI_APERTURA. The simulator check below overwrites the
                        // hidden text, so in simulation the pulse time always appears.
                        if (MOSTRA_TEMPO_DI_APERTURA[INIETTORE_DA_TESTARE])
                        {
                            label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString(Declaration.PULSE_TIME_FORMAT);
                        }
                        else
                        {
                            label_tempoapertura.Text = (string)Strings.OPENING_TIME_HIDDEN;
                        }
                        if (Form1.SIMULATORE)
                        {
                            label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString(Declaration.PULSE_TIME_FORMAT);
                        }

                        // Step 0 is a fresh test, so the hold-time correction restarts at zero.
                        // Any other step keeps CORREZIONE_ATTUALE from the previous pass and
                        // reports a correction step.
                        if (STEP_ATTUALE == 0)
                        {
                            CORREZIONE_ATTUALE = 0;
                            statusLabel.Text = (string)Strings.TEST_STARTED;
                        }
                        else
                        {
                            statusLabel.Text = (string)Strings.CORRECTION_STEP;
                        }
                        // CORREZIONE_TEST3 records the correction in force for this pass; phase 3
                        // adds CORREZIONE_ATTUALE to both pulse signals.
                        CORREZIONE_TEST3 = CORREZIONE_ATTUALE;

                        label_testincorso.Text = (string)Strings.TEST_INJECTOR + INIETTORE_DA_TESTARE.ToString() + (string)Strings.TEST_STEP + STEP_ATTUALE.ToString();
                        Form1.PrintLog(label_testincorso.Text);
                        // Both counters rise on every setup pass, so each correction step also
                        // counts as a further test.
                        Form1.Counters.test_iniettori += 1;
                        Form1.Counters.numero_tests += 1;
                        FASE_TEST = 2;
                    }
                    break;

                case 2:
                    {
                        // On the sensorless machine model, when no CODITEC sensor is fitted
                        // either, the reading is taken as equal to the set pressure and the method
                        // goes straight to phase 4.
                        if (Form1.MACHINE.ToUpper() == (string)Strings.MACHINE_WITHOUT_SENSOR && !Form1.CODITEC_SENSOR)
                        {
                            Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                            FASE_TEST = 4;
                            return;
                        }
                        // Pressure counts as reached only when it lies strictly within 1 of the
                        // table's SettedPressure. For a set value of 1000, readings from 999.5 to
                        // 1000.5 pass, but 999 and 1001 do not; phase 3 then follows on the next
                        // call.
                        if (Form1.PRESSIONE_ATTUALE > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure - 1 &&
                            Form1.PRESSIONE_ATTUALE < Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure + 1)
                        {
                            FASE_TEST++;
                            return;
                        }
                        // This branch runs only once QUANTOMANCA is below MeasurementTime (30 in
                        // the example above). Until then each call leaves the phase at 2.
                        if (Form1.QUANTOMANCA < MAX_HOLD - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                        {
                            statusLabel.Text = "";
                            // In simulation the reading is forced to the set pressure, so the
                            // check below always passes.
                            if (Form1.SIMULATORE)
                            {
                                Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                            }
                            // This check is inclusive and uses Form1.PRESSIONE_SETTATA rather than
                            // the table's SettedPressure. Passing it only breaks out and leaves
                            // FASE_TEST at 2, so the test advances only through the strict check
                            // above on a later call.
                            if (Form1.PRESSIONE_ATTUALE >= Form1.PRESSIONE_SETTATA - 1 &&
                                Form1.PRESSIONE_ATTUALE <= Form1.PRESSIONE_SETTATA + 1)
                            { break; }

                            // On a pressure error the status becomes PRESSURE_ERROR, the phase
                            // returns to 1 and DISATTIVAZIONE_TEST(true) runs. Then a modal
                            // warning in Italian or English, which blocks the UI thread until
                            // dismissed, is shown and logged.
                            stato_test[INDICE_TEST] = (string)Strings.PRESSURE_ERROR;
                            FASE_TEST = 1;
                            DISATTIVAZIONE_TEST(true);
                            if (Form1.LINGUA == "ITALIANO")
                            {
                                MessageBox.Show("Attenzione: la pressione non e` quella corretta");
                                Form1.PrintLog("Attenzione: la pressione non e` quella corretta");
                            }
                            else
                            {
                                MessageBox.Show("Warning: the applied pressure isn't correct");
                                Form1.PrintLog("Warning: the applied pressure isn't correct");
                            }
                            return;
                        }
                    }
                    break;

                case 3:
                    {
                        // Both pulse signals start from TotalPulseTime times
                        // delphi_CORRECTION_MS_CONSTANT. The first subtracts this injector's
                        // INJ_microsecondi_da_togliere entry; the second subtracts its tslopeup
                        // from Form1.pilotaggio_inj.
                        float mssignal1 = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * Declaration.delphi_CORRECTION_MS_CONSTANT - INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE];
                        float mssignal2 = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * Declaration.delphi_CORRECTION_MS_CONSTANT - Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup;
                        
                        // The hold-time correction, scaled by delphi_HOLDTIMECORRECTION_TO_US, is
                        // added to both signals, so a negative correction shortens them. Any
                        // signal that falls below zero is clamped to 0 rather than sent negative.
                        mssignal1 += CORREZIONE_ATTUALE * Declaration.delphi_HOLDTIMECORRECTION_TO_US;
                        mssignal2 += CORREZIONE_ATTUALE * Declaration.delphi_HOLDTIMECORRECTION_TO_US;
                        if (mssignal1 < 0)
                        {
                            mssignal1 = 0;
                        }
                        if (mssignal2 < 0)
                        {
                            mssignal2 = 0;
                        }
                        // When the pulser is present and its piezo channel is the injector under
                        // test, the injector and pulser are set up from the pressure and the raw
                        // TotalPulseTime and InjectionRate, cast to uint and ushort. The corrected
                        // mssignal values are not used on this path.
                        if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                        {
                            ConfigureInjector(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, false);
                            ConfigurePulser((uint)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime,(ushort)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate,
                                Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType,TEST_DA_ESEGUIRE);
                        }
                        else
                        {
                            // On every other path, the rate and the two corrected signals go out
                            // through SendInjectionSettings.
                            SendInjectionSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate,mssignal1,mssignal2);
                        }
                        // In simulation the label shows the pulse time plus the current
                        // correction.
                        if (Form1.SIMULATORE)
                        {
                            label_tempoapertura.Text = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime + CORREZIONE_ATTUALE).ToString(Declaration.System_Int32_ToString);
                        }
                        FASE_TEST++;
                    }
                    break;
                
                case 4:
                    {
                        // Uses the same threshold as phase 2: collection starts once QUANTOMANCA
                        // is below MeasurementTime, and until then the phase stays at 4.
                        if (Form1.QUANTOMANCA < MAX_HOLD - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                        {
                            statusLabel.Text = "";

                            // setto e pulisco il grafico dell' iniettore
                            chart1.Visible = true;
                            // Rebuilds the chart with a single FastLine series named "VALORI
                            // ACQUISITI".
                            chart1.Series.Clear();
                            string serieiconello = "VALORI ACQUISITI";
                            chart1.Series.Add(serieiconello);
                            chart1.Series[serieiconello].ChartType = "FastLine";

                            chart1.ChartAreas[0].AxisY.Minimum = 0;
                            // The Y axis spans from zero to twice FLUSSO_INJ, which still holds
                            // whatever value it had before this test's measurement.
                            chart1.ChartAreas[0].AxisY.Maximum = Form1.FLUSSO_INJ * 2;
                            Form1.AGGIORNA_GRAFICO_INIETTORE = true;
                            // Chart refresh and stroke collection are switched on together. Phase
                            // 5 switches collection off with CollStroke(false) before it reads the
                            // average.
                            Form1.CollStroke(true);
                            FASE_TEST++;
                        }
                    }
                    break;
                
                case 5:
                    {
                        // Measurement ends once QUANTOMANCA falls below 1; until then the phase
                        // stays at 5.
                        if (Form1.QUANTOMANCA < 1)
                        {
                            Form1.CollStroke(false);
                            // The averaged stroke becomes both Form1.FLUSSO_INJ and the stored
                            // result for this injector and test.
                            Form1.FLUSSO_INJ = GetAverageStroke();
                            RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] = Form1.FLUSSO_INJ;

                            // The flag stays false unless the Delphi branch clamps the delta. When
                            // it is true, the saved delta carries the PERCENT suffix.
                            bool skip_QUANTITY_NOT_IN_RANGE_ERROR = false;

                            // Defaults to NOT_PASS and is changed only by the in-range branch; it
                            // is passed to UpdateOnLocalDB at the end.
                            string PassFailString = (string)Strings.NOT_PASS;

                            // A pass means the average lies inclusively between sogliamin and
                            // sogliamax from phase 1. With the earlier figures, 44 passes and 44.1
                            // fails.
                            if ((RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= sogliamin) &&
                                (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= sogliamax))
                            {
                                PassFailString = (string)Strings.PASS;
                                listView1.Items[INDICE_TEST].SubItems[4].Text = (string)Strings.PASS;
                                Form1.PrintLog(Strings.FINAL_RESULT + Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString));
                            }
                            else
                            {
                                // A failed run increments final_result on the current report; when
                                // no report exists, the count is skipped.
                                if (currentReport != null)
                                {
                                    currentReport.final_result++;
                                }
                                listView1.Items[INDICE_TEST].SubItems[4].Text = (string)Strings.NOT_PASS;
                                Form1.PrintLog(Strings.FINAL_RESULT + Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString));
                            }

                            // calcola eventuale correzione
                            IMA_DELTA3 = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE];
                            // The delta is nominal minus measured, so a low-flowing injector gives
                            // a positive value: nominal 40 and result 35 give 5. IMA_DELTA3_REPORT
                            // keeps this unclamped value for the record and the database, even
                            // when the Delphi branch later limits IMA_DELTA3.
                            IMA_DELTA3_REPORT = IMA_DELTA3;

                            // The skip flag is still false at this point, so this branch depends
                            // only on the CODIFICA_INJ entry for the injector.
                            if ((CODIFICA_INJ[INIETTORE_DA_TESTARE] == true) && (skip_QUANTITY_NOT_IN_RANGE_ERROR == false))
                            {
                                Form1.PrintLog("Codice iniettore " + Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer);
                                Form1.PrintLog("Delta_misura: " + IMA_DELTA3);

                                // The manufacturer is compared in upper case. Any name other than
                                // DELPHI, DENSO or BOSCH falls to the default and changes nothing,
                                // so stato_test keeps whatever it held before.
                                switch(Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper())
                                {
                                    case "DELPHI" :
                                    {
                                        // With a positive CodingFlowRange, the optimal band is an
                                        // absolute width around nominal: 40 with a range of 3
                                        // gives 37 to 43. Otherwise the band falls back to
                                        // FlowRange as a percentage of nominal.
                                        if (Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].CodingFlowRange > 0) 
                                        {
                                            ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].NominalFlow - Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].CodingFlowRange;
                                            ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].NominalFlow + Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].CodingFlowRange;
                                        }
                                        else
                                        {
                                            ottimalemin = (Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].FlowRange / 100) * Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].NominalFlow;
                                            ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].NominalFlow - ottimalemin;
 
                                            ottimalemax = (Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].FlowRange / 100) * Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].NominalFlow;
                                            ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].NominalFlow + ottimalemax;
                                        }
                                        Form1.PrintLog("Intervallo ottimale min: " + ottimalemin);
                                        Form1.PrintLog("Intervallo ottimale max: " + ottimalemax);
                                        // When the delta's size exceeds a positive
                                        // CodingFlowRange, the coding text shows the unclamped
                                        // delta followed by "(>)" and IMA_DELTA3 is clamped to
                                        // plus or minus that range. For example, a delta of 5 with
                                        // range 3 becomes 3, and -5 becomes -3.
                                        if((Math.Abs(IMA_DELTA3) > Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].CodingFlowRange) && (Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].CodingFlowRange > 0))
                                        {
                                            SetOptimalFlowBounds();
                                            Form1.datatest[INIETTORE_DA_TESTARE,Form1.riga_report[INIETTORE_DA_TESTARE]].codifica = IMA_DELTA3.ToString(Declaration.System_Int32_ToString) + "   (>)";
                                            if (IMA_DELTA3 > 0)
                                            {
                                                IMA_DELTA3 = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                            }
                                            else
                                            {
                                                IMA_DELTA3 = -Form1.datitest[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE].CodingFlowRange;
                                            }
                                            // Marks the delta as clamped, which later adds the
                                            // PERCENT suffix to the saved delta.
                                            skip_QUANTITY_NOT_IN_RANGE_ERROR = true;
                                        }
                                        else
                                        {
                                            Form1.datatest[INIETTORE_DA_TESTARE,Form1.riga_report[INIETTORE_DA_TESTARE]].codifica = IMA_DELTA3.ToString(Declaration.System_Int32_ToString);
                                        }
                                        // Receives the delta after any clamping, so when
                                        // CodingFlowRange is positive its size never exceeds that
                                        // range.
                                        StoreBoschMeasurement(IMA_DELTA3);
                                        
                                        // Both outcomes set CHECK_OK and reset STEP_ATTUALE to 0.
                                        // A result inside the optimal band gets CODING_D; a result
                                        // outside it gets CODING_D1 and also sets
                                        // CODING_IMPOSSIBLE for the injector.
                                        if((RISULTATO_TEST[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE] >= ottimalemin) &&  (RISULTATO_TEST[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE] <= ottimalemax))
                                        {
                                            stato_test[INDICE_TEST] = (string)Strings.CHECK_OK;
                                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                            listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString);
                                            listView1.Items[INDICE_TEST].SubItems[5].Text = (string)Strings.CODING_D;
                                            Form1.PrintLog("Quantitativo:  " + Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString));
                                            STEP_ATTUALE = 0;
                                        }
                                        else
                                        {
                                            stato_test[INDICE_TEST] = (string)Strings.CHECK_OK;
                                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                            CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                                            listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString);
                                            listView1.Items[INDICE_TEST].SubItems[5].Text = (string)Strings.CODING_D1;
                                            Form1.PrintLog("Quantitativo:  " + Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString));
                                            STEP_ATTUALE = 0;
                                        }
                                        break;
                                    }
                                    case "DENSO" :
                                    {
                                        // Denso uses the optimal band left by phase 1, which
                                        // equals the pass band. A result inside it gets CODING_D;
                                        // anything else is handed to UpdateTestResult.
                                        if((RISULTATO_TEST[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE] >= ottimalemin) &&  (RISULTATO_TEST[INIETTORE_DA_TESTARE,TEST_DA_ESEGUIRE] <= ottimalemax))
                                        {
                                            stato_test[INDICE_TEST] = (string)Strings.CHECK_OK;
                                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                            STEP_ATTUALE = 0;
                                            listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString);
                                            listView1.Items[INDICE_TEST].SubItems[5].Text = (string)Strings.CODING_D;
                                            Form1.PrintLog("Quantitativo:  " + Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString));
                                        }
                                        else
                                        {
                                            UpdateTestResult();
                                        }
                                        break;
                                    }
                                    case "BOSCH" :
                                    {
                                        // The Bosch judgement is left entirely to
                                        // EvaluateTestResult.
                                        EvaluateTestResult();
                                        break;
                                    }
                                    default:
                                        break;
                                }
                            }
                            // Without coding, the test is always set to CHECK_OK. It is saved with
                            // the pass band text, the measured flow, the pass/fail column and an
                            // empty delta.
                            if (CODIFICA_INJ[INIETTORE_DA_TESTARE] == false)
                            {
                                stato_test[INDICE_TEST] = (string)Strings.CHECK_OK;
                                listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                STEP_ATTUALE = 0;
                                listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString(Declaration.System_Int32_ToString);
                                SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text,
                                                    sogliamin.ToString(Declaration.System_Int32_ToString)
                                                    + (string)Strings.RANGE_SEPARATOR
                                                    + sogliamax.ToString(Declaration.System_Int32_ToString)
                                                    + (string)Strings.UNIT,
                                    listView1.Items[INDICE_TEST].SubItems[2].Text + (string)Strings.UNIT,
                                                    listView1.Items[INDICE_TEST].SubItems[4].Text, "");
                            }
                            else if (stato_test[INDICE_TEST] == (string)Strings.CHECK_OK)
                            {
                                // With coding, a record is saved only if the manufacturer branch
                                // left stato_test at CHECK_OK. It carries the coding label from
                                // column 5 and the unclamped delta, with PERCENT appended when the
                                // Delphi delta was clamped.
                                if (!skip_QUANTITY_NOT_IN_RANGE_ERROR)
                                {
                                    SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text,
                                                        sogliamin.ToString(Declaration.System_Int32_ToString)
                                                        + (string)Strings.RANGE_SEPARATOR
                                                        + sogliamax.ToString(Declaration.System_Int32_ToString)
                                                        + (string)Strings.UNIT,
                                        listView1.Items[INDICE_TEST].SubItems[2].Text + (string)Strings.UNIT,
                                                        listView1.Items[INDICE_TEST].SubItems[5].Text, IMA_DELTA3_REPORT.ToString(Declaration.System_Int32_ToString));
                                }
                                else
                                {
                                    SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text,
                                                        sogliamin.ToString(Declaration.System_Int32_ToString)
                                                        + (string)Strings.RANGE_SEPARATOR
                                                        + sogliamax.ToString(Declaration.System_Int32_ToString)
                                                        + (string)Strings.UNIT,
                                        listView1.Items[INDICE_TEST].SubItems[2].Text + (string)Strings.UNIT,
                                                        listView1.Items[INDICE_TEST].SubItems[5].Text, IMA_DELTA3_REPORT.ToString(Declaration.System_Int32_ToString) + (string)Strings.PERCENT);
                                }
                            }

                            // Returns to phase 1 so the next call starts a fresh setup. The
                            // database update receives the index cast to byte, the pass/fail text
                            // and the unclamped delta.
                            FASE_TEST = 1; 
                            UpdateOnLocalDB((byte) INDICE_TEST, PassFailString, IMA_DELTA3_REPORT);
                            // Piloting is switched off, the pulser test is stopped if phase 3 used
                            // the pulser, and procedi_col_test is cleared to end this run.
                            SetPilotingActive(false);
                            if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                            {
                                StopInjectionTest();
                            }
                            procedi_col_test = false;
                        }
                    }
                    break;
                
                // Any FASE_TEST value outside 1 to 5 does nothing, so this method never moves the
                // phase on from such a value.
                default:
                    {
                    }
                    break;
            }
        }
    }
}
