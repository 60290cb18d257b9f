/*
 * Runs one injector flow test as a phase machine held in FASE_TEST, where each call to
 * RunTestSequence runs at most one phase and returns. The setup phase computes the flow limits,
 * fills the labels, and queues motor, pressure and valve commands. Later phases wait for pressure,
 * send the pulse settings to either a pulser board or SendInjectionSettings, open the chart and
 * bracket sampling with CollStroke. The last phase averages the flow, judges it and, for coding
 * injectors, derives a coding delta per manufacturer. State is shared through Form1 statics and
 * this form's fields, so sogliamin and sogliamax exist only once setup has run.
 */
namespace ZALVOTRA
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Each phase that waits returns early and repeats on the next call, so the same injector
        /// and test indices must stay fixed until the final phase resets FASE_TEST.
        /// </summary>
        private void RunTestSequence()
        {
            float flowTolerance = 0f;
            // Recomputed on every call. For example, AdjustingTime 10 and MeasurementTime 30 give
            // 40, and the waits in cases 1 and 3 then compare QUANTOMANCA with 40 - 10 = 30,
            // holding while it is still 30 or more.
            int totalTime = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].AdjustingTime + Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MeasurementTime;
            // The cvd(4) offset maps FASE_TEST equal to cvd(4) onto case 0, and each "+= cvd(4)"
            // moves to the next case. Values that map outside 0 to 4 hit default and do nothing.
            switch (this.FASE_TEST - ConstantTable.cvd(4))
            {
                case 0:
                    // Case 0 is the only case that breaks instead of returning, so only it reaches
                    // the setup code after the switch.
                    break;

                case 1:
                {
                    // For the matching machine without the sensor flag, pressure is not checked at
                    // all. The actual value is overwritten with the set one and FASE_TEST jumps
                    // straight to cvd(5).
                    if ((Form1.MACHINE.ToUpper() == StringTable.cva(47598)) && !Form1.CODITEC_SENSOR)
                    {
                        Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                        this.FASE_TEST = ConstantTable.cvd(5);
                        return;
                    }
                    // The bounds are strict, within cvd(69) of this test's SettedPressure. Once
                    // inside, the phase advances to case 2.
                    if ((Form1.PRESSIONE_ATTUALE > (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].SettedPressure - ConstantTable.cvd(69))) && (Form1.PRESSIONE_ATTUALE < (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].SettedPressure + ConstantTable.cvd(69))))
                    {
                        this.FASE_TEST += ConstantTable.cvd(4);
                        return;
                    }
                    // Still inside the adjusting window, so it keeps waiting without reporting
                    // anything.
                    if (Form1.QUANTOMANCA >= (totalTime - Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].AdjustingTime))
                    {
                        return;
                    }
                    // Past the window, a second inclusive check runs against the global
                    // PRESSIONE_SETTATA rather than the per-test value. In simulator mode this
                    // check always passes because the actual pressure is forced first.
                    this.statusLabel.Text = "";
                    if (Form1.SIMULATORE)
                    {
                        Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                    }
                    if ((Form1.PRESSIONE_ATTUALE >= (Form1.PRESSIONE_SETTATA - ConstantTable.cvd(69))) && (Form1.PRESSIONE_ATTUALE <= (Form1.PRESSIONE_SETTATA + ConstantTable.cvd(69))))
                    {
                        return;
                    }
                    // Pressure never arrived. The test is marked, the switch goes back to case 0
                    // and DISATTIVAZIONE_TEST runs before the language-specific message. In the
                    // second language the shown and logged strings differ.
                    this.stato_test[this.INDICE_TEST] = StringTable.cva(47606);
                    this.FASE_TEST = ConstantTable.cvd(4);
                    this.DISATTIVAZIONE_TEST(ConstantTable.cvd(4) != 0);
                    if (Form1.LINGUA == StringTable.cva(47111))
                    {
                        MessageBox.Show(StringTable.cva(47115));
                        Form1.PrintLog(StringTable.cva(47115));
                        return;
                    }
                    MessageBox.Show(StringTable.cva(47177));
                    Form1.PrintLog(StringTable.cva(47202));
                    return;
                }

                case 2:
                {
                    // Both values scale TotalPulseTime by dfi(35). pulseTime then subtracts this
                    // injector's per-injector correction and tOut subtracts its slope-up time.
                    // Only the SendInjectionSettings branch uses them.
                    float pulseTime = (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].TotalPulseTime * ConstantTable.dfi(35)) - this.INJ_microsecondi_da_togliere[this.INIETTORE_DA_TESTARE];
                    float tOut = (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].TotalPulseTime * ConstantTable.dfi(35)) - Form1.pilotaggio_inj[this.INIETTORE_DA_TESTARE].tslopeup;
                    // The pulser path is taken only when the piezo board channel equals the
                    // injector index. It gets raw TotalPulseTime and InjectionRate, not the
                    // corrected values.
                    if (Form1.impulsatore && (Form1.PiezoBoardChannel == this.INIETTORE_DA_TESTARE))
                    {
                        this.ConfigureInjector(Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].SettedPressure, ConstantTable.cvd(2) != 0);
                        this.ConfigurePulser((uint) Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].TotalPulseTime, (ushort) Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].InjectionRate, Form1.datiiniettore[this.INIETTORE_DA_TESTARE].InjectorType, this.TEST_DA_ESEGUIRE);
                    }
                    else
                    {
                        this.SendInjectionSettings(Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].InjectionRate, pulseTime, tOut);
                    }
                    // The simulator shows the opening time as the pulse time plus the current
                    // correction.
                    if (Form1.SIMULATORE)
                    {
                        Label label1 = this.label_tempoapertura;
                        float openingTime = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].TotalPulseTime + ((float) this.CORREZIONE_ATTUALE);
                        label1.Text = openingTime.ToString(StringTable.cva(47563));
                    }
                    // Assigns FASE_TEST directly instead of incrementing it, so the next case
                    // depends on cvd(6).
                    this.FASE_TEST = ConstantTable.cvd(6);
                    return;
                }

                case 3:
                {
                    // This is the same wait as in case 1, so the chart only starts once the
                    // adjusting part of totalTime has run out.
                    if (Form1.QUANTOMANCA >= (totalTime - Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].AdjustingTime))
                    {
                        return;
                    }
                    this.statusLabel.Text = "";
                    // The chart is rebuilt on each entry, with the series cleared and recreated by
                    // name. The Y maximum comes from FLUSSO_INJ, which still holds the previous
                    // measurement because case 4 overwrites it only afterwards.
                    this.chart1.Visible = ConstantTable.cvd(4) != 0;
                    this.chart1.Series.Clear();
                    this.chart1.Series.Add(StringTable.cva(47251));
                    this.chart1.Series[StringTable.cva(47251)].ChartType = StringTable.cva(47259);
                    this.chart1.ChartAreas[ConstantTable.cvd(2)].AxisY.Minimum = ConstantTable.dfj(0);
                    this.chart1.ChartAreas[ConstantTable.cvd(2)].AxisY.Maximum = (double) (Form1.FLUSSO_INJ * ConstantTable.dfi(34));
                    Form1.AGGIORNA_GRAFICO_INIETTORE = ConstantTable.cvd(4) != 0;
                    // CollStroke is called with the cvd(4) flag here and with the cvd(2) flag in
                    // case 4. GetAverageStroke is read only after that second call, so the two
                    // calls bracket the measured window.
                    Form1.CollStroke(ConstantTable.cvd(4) != 0);
                    this.FASE_TEST += ConstantTable.cvd(4);
                    return;
                }

                case 4:
                {
                    // Waits until QUANTOMANCA drops below cvd(4) before averaging.
                    if (Form1.QUANTOMANCA >= ConstantTable.cvd(4))
                    {
                        return;
                    }
                    Form1.CollStroke(ConstantTable.cvd(2) != 0);
                    // FLUSSO_INJ is a shared static. It feeds the result columns and logs here and
                    // the chart scale of the next run.
                    Form1.FLUSSO_INJ = this.GetAverageStroke();
                    this.stato_test[this.INDICE_TEST] = StringTable.cva(47262);
                    this.listView1.Items[this.INDICE_TEST].BackColor = Color.Gainsboro;
                    this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] = Form1.FLUSSO_INJ;
                    this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(1)].Text = Form1.FLUSSO_INJ.ToString(StringTable.cva(47563));
                    // Starts as the fail text and is replaced only when the flow is in range. It
                    // is passed to UpdateOnLocalDB at the end.
                    string result = StringTable.cva(47273);
                    // Uses the inclusive sogliamin..sogliamax range computed during setup.
                    if ((this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] >= this.sogliamin) && (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] <= this.sogliamax))
                    {
                        result = StringTable.cva(47276);
                        this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(5)].Text = StringTable.cva(47283);
                        Form1.PrintLog(StringTable.cva(47284) + Form1.FLUSSO_INJ.ToString(StringTable.cva(47563)));
                    }
                    else
                    {
                        // The report is optional. final_result is bumped once per failed test, and
                        // the byte cast wraps past 255 in the default unchecked context.
                        if (this.currentReport != null)
                        {
                            Report report = this.currentReport;
                            report.final_result = (byte) (report.final_result + ConstantTable.cvd(4));
                        }
                        this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(5)].Text = StringTable.cva(47273);
                        Form1.PrintLog(StringTable.cva(47311) + Form1.FLUSSO_INJ.ToString(StringTable.cva(47563)));
                    }
                    // Delta is nominal minus measured, for example 20.0 - 18.5 = 1.5.
                    // IMA_DELTA5_REPORT keeps this unclamped value even if IMA_DELTA5 is clamped
                    // below.
                    this.IMA_DELTA5 = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE];
                    this.IMA_DELTA5_REPORT = this.IMA_DELTA5;
                    bool codingLimited = ConstantTable.cvd(2) != 0;
                    // Coding runs only for injectors flagged in CODIFICA_INJ. Manufacturer must be
                    // non-null for ToUpper, and a name matching none of the three strings skips
                    // coding.
                    if (this.CODIFICA_INJ[this.INIETTORE_DA_TESTARE])
                    {
                        Form1.PrintLog(StringTable.cva(47336) + Form1.datiiniettore[this.INIETTORE_DA_TESTARE].Manufacturer);
                        Form1.PrintLog(StringTable.cva(47874) + this.IMA_DELTA5.ToString());
                        string manufacturer = Form1.datiiniettore[this.INIETTORE_DA_TESTARE].Manufacturer.ToUpper();
                        if (manufacturer == StringTable.cva(47886))
                        {
                            // When CodingFlowRange is above dfi(31), the optimal bounds are
                            // nominal plus or minus CodingFlowRange. Otherwise they are nominal
                            // plus or minus (FlowRange / dfi(10)) times nominal, which the else
                            // branch computes in two steps per bound.
                            if (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodingFlowRange > ConstantTable.dfi(31))
                            {
                                this.ottimalemin = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodingFlowRange;
                                this.ottimalemax = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow + Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodingFlowRange;
                            }
                            else
                            {
                                this.ottimalemin = (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].FlowRange / ConstantTable.dfi(10)) * Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow;
                                this.ottimalemin = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.ottimalemin;
                                this.ottimalemax = (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].FlowRange / ConstantTable.dfi(10)) * Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow;
                                this.ottimalemax = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow + this.ottimalemax;
                            }
                            Form1.PrintLog(StringTable.cva(47909) + this.ottimalemin.ToString());
                            Form1.PrintLog(StringTable.cva(47932) + this.ottimalemax.ToString());
                            // Clamping needs both an absolute delta beyond CodingFlowRange and a
                            // CodingFlowRange above dfi(8). SetOptimalFlowBounds runs before the
                            // clamp.
                            if ((Math.Abs(this.IMA_DELTA5) > Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodingFlowRange) && (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodingFlowRange > ConstantTable.dfi(8)))
                            {
                                this.SetOptimalFlowBounds();
                                // The codifica text for this injector's report row is stored
                                // before clamping, so it keeps the raw delta.
                                Form1.datatest[this.INIETTORE_DA_TESTARE, Form1.riga_report[this.INIETTORE_DA_TESTARE]].codifica = this.IMA_DELTA5.ToString(StringTable.cva(47563));
                                // The sign is chosen by comparing the delta with dfi(8). For
                                // example, with delta 1.5 and CodingFlowRange 1.0, IMA_DELTA5
                                // becomes 1.0 when 1.5 is above dfi(8), otherwise -1.0.
                                if (this.IMA_DELTA5 > ConstantTable.dfi(8))
                                {
                                    this.IMA_DELTA5 = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodingFlowRange;
                                }
                                else
                                {
                                    this.IMA_DELTA5 = -Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodingFlowRange;
                                }
                                // codingLimited is reassigned only here. The save step below uses
                                // it to choose between its two SaveTestRecord calls.
                                codingLimited = ConstantTable.cvd(4) != 0;
                            }
                            else
                            {
                                Form1.datatest[this.INIETTORE_DA_TESTARE, Form1.riga_report[this.INIETTORE_DA_TESTARE]].codifica = this.IMA_DELTA5.ToString(StringTable.cva(47563));
                            }
                            // Stores the possibly clamped delta, not the report copy.
                            this.StoreBoschMeasurement(this.IMA_DELTA5);
                            this.stato_test[this.INDICE_TEST] = StringTable.cva(47262);
                            this.listView1.Items[this.INDICE_TEST].BackColor = Color.Gainsboro;
                            // The coding verdict uses the optimal bounds, not the
                            // sogliamin/sogliamax limits. An out-of-range result also sets
                            // CODING_IMPOSSIBLE for this injector.
                            if ((this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] >= this.ottimalemin) && (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] <= this.ottimalemax))
                            {
                                this.STEP_ATTUALE = ConstantTable.cvd(2);
                                this.stato_test[this.INDICE_TEST] = StringTable.cva(47262);
                                this.listView1.Items[this.INDICE_TEST].BackColor = Color.Gainsboro;
                                this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(1)].Text = Form1.FLUSSO_INJ.ToString(StringTable.cva(47563));
                                this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(6)].Text = StringTable.cva(47958);
                                Form1.PrintLog(StringTable.cva(47965) + Form1.FLUSSO_INJ.ToString(StringTable.cva(47563)));
                            }
                            else
                            {
                                this.CODING_IMPOSSIBLE[this.INIETTORE_DA_TESTARE] = ConstantTable.cvd(4) != 0;
                                this.STEP_ATTUALE = ConstantTable.cvd(2);
                                this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(1)].Text = Form1.FLUSSO_INJ.ToString(StringTable.cva(47563));
                                this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(6)].Text = StringTable.cva(47984);
                                Form1.PrintLog(StringTable.cva(47993) + Form1.FLUSSO_INJ.ToString(StringTable.cva(47563)));
                            }
                        }
                        else if (manufacturer == StringTable.cva(47892))
                        {
                            // This branch does not compute ottimalemin or ottimalemax, so it
                            // compares against whatever those fields already hold.
                            if ((this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] >= this.ottimalemin) && (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] <= this.ottimalemax))
                            {
                                this.stato_test[this.INDICE_TEST] = StringTable.cva(47262);
                                this.listView1.Items[this.INDICE_TEST].BackColor = Color.Gainsboro;
                                this.STEP_ATTUALE = ConstantTable.cvd(2);
                                this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(1)].Text = Form1.FLUSSO_INJ.ToString(StringTable.cva(47563));
                                this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(6)].Text = StringTable.cva(47958);
                                Form1.PrintLog(StringTable.cva(47965) + Form1.FLUSSO_INJ.ToString(StringTable.cva(47563)));
                            }
                            else
                            {
                                // After UpdateTestResult, the state marker and grey colour are
                                // re-applied only when STEP_ATTUALE ends above cvd(6).
                                this.UpdateTestResult();
                                if (this.STEP_ATTUALE > ConstantTable.cvd(6))
                                {
                                    this.stato_test[this.INDICE_TEST] = StringTable.cva(47262);
                                    this.listView1.Items[this.INDICE_TEST].BackColor = Color.Gainsboro;
                                }
                            }
                        }
                        else if (manufacturer == StringTable.cva(47901))
                        {
                            // For the third manufacturer, the whole coding decision is left to
                            // EvaluateTestResult.
                            this.EvaluateTestResult();
                        }
                    }
                    // The non-coding record writes the verdict column again. The range text is
                    // min, a separator, max and a unit suffix; the measured text comes from column
                    // cvd(1); the delta argument is empty.
                    if (!this.CODIFICA_INJ[this.INIETTORE_DA_TESTARE])
                    {
                        if ((this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] >= this.sogliamin) && (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] <= this.sogliamax))
                        {
                            this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(5)].Text = StringTable.cva(47283);
                        }
                        else
                        {
                            this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(5)].Text = StringTable.cva(47273);
                        }
                        this.SaveTestRecord(this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(4)].Text, this.sogliamin.ToString(StringTable.cva(47563)) + StringTable.cva(48014) + this.sogliamax.ToString(StringTable.cva(47563)) + StringTable.cva(48018), this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(1)].Text + StringTable.cva(48018), this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(5)].Text, "");
                    }
                    else if (this.stato_test[this.INDICE_TEST] == StringTable.cva(47262))
                    {
                        // The clamped variant appends an extra suffix to the unclamped delta text.
                        if (!codingLimited)
                        {
                            this.SaveTestRecord(this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(4)].Text, this.sogliamin.ToString(StringTable.cva(47563)) + StringTable.cva(48014) + this.sogliamax.ToString(StringTable.cva(47563)) + StringTable.cva(48018), this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(1)].Text + StringTable.cva(48018), this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(6)].Text, this.IMA_DELTA5_REPORT.ToString(StringTable.cva(47563)));
                        }
                        else
                        {
                            this.SaveTestRecord(this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(4)].Text, this.sogliamin.ToString(StringTable.cva(47563)) + StringTable.cva(48014) + this.sogliamax.ToString(StringTable.cva(47563)) + StringTable.cva(48018), this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(1)].Text + StringTable.cva(48018), this.listView1.Items[this.INDICE_TEST].SubItems[ConstantTable.cvd(6)].Text, this.IMA_DELTA5_REPORT.ToString(StringTable.cva(47563)) + StringTable.cva(48026));
                        }
                    }
                    // Puts the switch back on case 0 before the database update and teardown.
                    this.FASE_TEST = ConstantTable.cvd(4);
                    // Receives the pass/fail text from the soglia check and the unclamped delta.
                    this.UpdateOnLocalDB((byte) ConstantTable.cvd(5), result, this.IMA_DELTA5_REPORT);
                    this.SetPilotingActive(ConstantTable.cvd(2) != 0);
                    // Uses the same condition as the pulser branch of case 2, so only a
                    // pulser-driven test is stopped here.
                    if (Form1.impulsatore && (Form1.PiezoBoardChannel == this.INIETTORE_DA_TESTARE))
                    {
                        this.StopInjectionTest();
                    }
                    this.procedi_col_test = ConstantTable.cvd(2) != 0;
                    return;
                }

                default:
                    return;
            }

            // Setup for the current injector and test, reached only from case 0.
            this.STEP_ATTUALE = ConstantTable.cvd(2);
            this.listView1.Items[this.INDICE_TEST].BackColor = Color.LightGreen;
            this.label_testincorso.Text = StringTable.cva(47535) + this.INIETTORE_DA_TESTARE.ToString() + StringTable.cva(47538);
            Form1.PrintLog(this.label_testincorso.Text);
            this.label_nominal.Text = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow.ToString(StringTable.cva(47563)) + StringTable.cva(47567);
            // The tolerance is nominal times FlowRange divided by dfi(10), the same width the
            // coding branch uses when CodingFlowRange is small.
            flowTolerance = (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow * Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].FlowRange) / ConstantTable.dfi(10);
            this.label_range.Text = StringTable.cva(47559) + flowTolerance.ToString(StringTable.cva(47563)) + StringTable.cva(47567);
            // These limits persist in fields and are what case 4 and both save calls judge and
            // print.
            this.sogliamin = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - flowTolerance;
            this.sogliamax = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow + flowTolerance;
            this.SetPilotingActive(ConstantTable.cvd(2) != 0);
            this.PressureSettled = ConstantTable.cvd(4) != 0;
            // totalTime is passed together with speed and pressure, and it is the same sum the
            // wait checks measure against.
            this.ApplyVelocityAndPressure(Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MotorSpeed, Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].SettedPressure, totalTime);
            // Four one-shot commands are queued in this order: the EVD valve on, EVR off, start
            // the injector measurement, then EVF off.
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
            Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
            // The divisor is dfi(36) over the test's InjectionRate, so the rate must be nonzero.
            // The current rate is also published globally.
            Form1.TEST_FLOWDIVISOR = ConstantTable.dfi(36) / Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].InjectionRate;
            Form1.INJECTIONRATE_ATTUALE = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].InjectionRate;
            this.chart1.Visible = ConstantTable.cvd(2) != 0;
            Form1.AGGIORNA_GRAFICO_INIETTORE = ConstantTable.cvd(2) != 0;
            // Shows the pulse time only for injectors flagged in MOSTRA_TEMPO_DI_APERTURA,
            // otherwise a placeholder.
            if (this.MOSTRA_TEMPO_DI_APERTURA[this.INIETTORE_DA_TESTARE])
            {
                this.label_tempoapertura.Text = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].TotalPulseTime.ToString(StringTable.cva(47578));
            }
            else
            {
                this.label_tempoapertura.Text = StringTable.cva(47574);
            }
            // The simulator always shows the pulse time, overriding the flag above.
            if (Form1.SIMULATORE)
            {
                this.label_tempoapertura.Text = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].TotalPulseTime.ToString(StringTable.cva(47578));
            }
            this.statusLabel.Text = StringTable.cva(47580);
            // Both counters are incremented each time setup runs, including a rerun after a
            // pressure timeout.
            Form1.Counters.test_iniettori += ConstantTable.cvd(4);
            Form1.Counters.numero_tests += ConstantTable.cvd(4);
            // Leaves the case-0 value, so the next call runs the phase that cvd(1) maps to rather
            // than repeating setup.
            this.FASE_TEST = ConstantTable.cvd(1);
        }
    }
}
