/*
 * Runs one injector flow test as a state machine: each call to RunInjectorTest does the work of
 * the phase held in FASE_TEST and usually moves it on, so the caller must keep calling it. Phase 1
 * works out the tolerance bands and queues bench commands. Phase 2 waits for pressure, phase 3
 * programs the pulse timing and phase 4 starts stroke collection. Phase 5 measures flow and either
 * judges it against the bands or records a coding correction step, while phase 6 runs a
 * high-voltage sweep with its own phase_isa sub-state. Form fields and static Form1 fields carry
 * the state between calls, above all the countdown QUANTOMANCA that the phases compare against
 * timing thresholds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Dundas.Charting.WinControl;
using ZALVOTRA.Properties;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Each call takes one step for the current injector and test, indexed by
        /// INIETTORE_DA_TESTARE and TEST_DA_ESEGUIRE, and then returns. coderesponse is the test
        /// code, compared upper-case against the injector's response-time test code. forcereport is
        /// only passed on to UpdateOnLocalDB when a result is stored. When a test ends, FASE_TEST
        /// goes back to 1 so the next call starts the next run.
        /// </summary>
        private void RunInjectorTest(string coderesponse, byte forcereport)
        {
            // Cleared on every call, whatever the phase, so a response-time correction flag from
            // an earlier call never carries over.
            this.correggi_tempo_risposta=false;

            // On a repeated coding step the adjusting time is overwritten in the shared datitest
            // entry, so settingsecondi below and every later read of AdjustingTime use the
            // replaced value.
            if (STEP_ATTUALE > 0)
                Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime = IntConstants.cvd(42);

            // Total seconds of the test. For example AdjustingTime 30 and MeasurementTime 60 give
            // 90. Since settingsecondi − AdjustingTime equals MeasurementTime, phases 2 and 4 use
            // that difference as the point where the adjusting period is over.
            int settingsecondi = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime +
                                 Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime;
            string refpress;

            // Runs before the phase dispatch on every call, whatever phase is active.
            CheckInjectorCoding();
            
            switch (FASE_TEST)
            {
                // Initialisation phase. It runs once per test run and always ends by setting
                // FASE_TEST to 2.
                case 1: //1 -> INIZIALIZZA 
                    listView1.Items[INDICE_TEST].BackColor = Color.LightGreen; //evidenzio l'iniettore attuale
                    // tj is the half-width of the pass band in flow units. It stays 0 when
                    // NominalFlow is not positive, which makes sogliamin and sogliamax both equal
                    // NominalFlow.
                    float tj = 0;
                    if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow > 0)
                    {
                        label_nominal.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow.ToString("N3") +
                                             " " + Form1.MISURA_PORTATA;
                        // FlowRange is a percentage of the nominal flow. For example NominalFlow
                        // 40 and FlowRange 5 give tj = 2, shown as "+/- 2.000".
                        tj = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow *
                              Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowRange/100);
                        label_range.Text = @"+/- " + tj.ToString("N3") + @" " + Form1.MISURA_PORTATA;
                    }
                    else
                    {
                        label_nominal.Text = "-";
                        label_range.Text = "-";
                    }
                    // Pass band used when coding is off. With the figures above it runs from 38 to
                    // 42, and phase 5 compares against it inclusively.
                    sogliamin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow -
                                    tj;

                    sogliamax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow +
                                    tj;

                    // Coding target band, an absolute ± CodingFlowRange around the nominal flow.
                    // For example CodingFlowRange 1.5 gives 38.5 to 41.5. Phase 5 may recompute it
                    // for some manufacturers.
                    ottimalemin = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow -
                                  Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                    ottimalemax = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow +
                                  Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;

                    // Only the first step marks the pressure as settled. Later steps keep whatever
                    // value PressureSettled already has.
                    if (STEP_ATTUALE == 0) PressureSettled = true; //se primo step

                    ApplyVelocityAndPressure(
                        Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed,
                        Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure,
                        settingsecondi);
                
                    // Response-time tracking is off by default, and the RT list is emptied before
                    // this run can enable it again. Phase 5 reads isRunning to decide whether to
                    // copy the measured response time.
                    isRunning = false;
                    Form1.ClearRTList();
                    // coderesponse is upper-cased but TestForResponseTime is not. A match
                    // therefore needs the stored value to be upper-case.
                    if (coderesponse.ToUpper() == Form1.datiiniettore[INIETTORE_DA_TESTARE].TestForResponseTime)
                    {
                        isRunning = true;
                        Form1.PrintLog("TEST CR/CRI: " + coderesponse.ToUpper() + " CALCOLO TR NELLE PROSSIME PROVE");

                        // On this bench type, a pulser board gets its RT threshold from the
                        // current board setting and turns on the response-time display. Without a
                        // pulser board, HandleResponseTime is called instead.
                        if (Form1.bench_evolution)
                        {
                            if (Form1.impulsatore)
                            {
                                PulserBoard.SetRTThreshold(FormTaraturaScheda.current_boardSetting.RT_threshold);
                                Form1.visualizza_tempo_risposta = true;
                            }
                            else
                            {
                                HandleResponseTime();
                            }
                        }
                        else
                        {
                            // On other benches PWM values are sent only when at least one of the
                            // three coder connections is present. Otherwise a log line is written
                            // and nothing is sent.
                            if (!Form1.Conn_C3I.acr && !Form1.ANSWER_CONNESSO && !Form1.QRCODER_CONNESSO)
                                Form1.PrintLog("Questo Banco non supporta QR");
                            else
                                INVIA_VALORI_PWM(Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper(),
                                    Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure);
                        }
                       
                    }

                    // These one-shot commands are queued in this order on every initialisation,
                    // whether or not this is a response-time test.
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);

                    // The flow divisor is 360 divided by the injection rate. For example a rate of
                    // 1000 gives 0.36. The division is in float, so a rate of 0 gives infinity and
                    // no exception.
                    Form1.TEST_FLOWDIVISOR = 360f/Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                    Form1.INJECTIONRATE_ATTUALE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;

                    // The chart stays hidden and is not updated until phase 4 sets it up again for
                    // the measurement.
                    this.chart1.Visible = false;
                    Form1.AGGIORNA_GRAFICO_INIETTORE = false;


                    this.label_tempoapertura.Text = "-";
                    // Without coding enabled for this injector, every run is forced back to step
                    // 0.
                    if (!CODIFICA_INJ[INIETTORE_DA_TESTARE])
                        STEP_ATTUALE = 0;
                    // Step 0 resets the whole correction state, so phase 3 applies no pulse
                    // correction on a first run. Later steps keep the correction found by the
                    // coding logic.
                    if (STEP_ATTUALE == 0)
                    {
                        CORREZIONE_ATTUALE = 0;
                        CORREZIONE_OFFSET = 0;
                        CORREZIONE_PRECEDENTE = "";
                        DIVISORE_CORREZIONE = 1;
                        statusLabel.Text = "-";
                    }
                    else statusLabel.Text = "";

                    // In simulator mode the reading is seeded with the nominal flow, so phase 5
                    // sees a value already inside the band.
                    if (Form1.SIMULATORE)
                        Form1.FLUSSO_INJ = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow;

                    this.label_testincorso.Text = "Inizio TEST:" + INIETTORE_DA_TESTARE + " - " + coderesponse + "- STEP: " +STEP_ATTUALE;

                    Form1.PrintLog(label_testincorso.Text);

                    // Both counters go up once per initialisation, so a coding test that needs
                    // several steps is counted several times.
                    Form1.Counters.test_iniettori++;
                    Form1.Counters.numero_tests++;
                    FASE_TEST = 2;
                    break;

                // Pressure phase. Nothing here changes the pressure. It only checks the pressure
                // reading and the countdown.
                case 2: //2 -> PILOTA POMPA FINO A RAGGIUNGERE PRESSIONE

                    // On a common-rail machine without the pressure sensor, the reading is set
                    // equal to the set pressure, so the check is skipped and phase 3 follows at
                    // once.
                    if (Form1.MACHINE.ToUpper() == "COMMON_RAIL" && !Form1.CODITEC_SENSOR)
                    {
                        Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                        FASE_TEST = 3;

                    }
                    else
                    {

                        // Moves on once the reading is strictly inside ± IntConstants.cvd(69) of
                        // the test's set pressure. Until then this phase is run again on every
                        // call.
                        if (Form1.PRESSIONE_ATTUALE > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure - IntConstants.cvd(69) &&
                             Form1.PRESSIONE_ATTUALE < Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure + IntConstants.cvd(69))
                        {
                            FASE_TEST++;
                        }
                        else
                        {
                            // Gives up only after the remaining count drops below MeasurementTime,
                            // which is the same as saying the adjusting period has run out. For
                            // example, with 30 s to adjust and 60 s to measure, this triggers once
                            // QUANTOMANCA is below 60.
                            if (Form1.QUANTOMANCA < settingsecondi - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime)
                            {
                                statusLabel.Text = "";
                                if (Form1.SIMULATORE)
                                    Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;

                                // This last check uses Form1.PRESSIONE_SETTATA, not the test
                                // record. In simulator mode the line above has just made it pass.
                                if (Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA - IntConstants.cvd(69) ||
                                     Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA + IntConstants.cvd(69))
                                {
                                    stato_test[INDICE_TEST] = "ERRORE PRESSIONE";
                                    // On pressure failure the row is marked, the phase goes back
                                    // to 1 and DISATTIVAZIONE_TEST(true) runs, so the next call
                                    // starts a fresh test.
                                    FASE_TEST = 1;
                                    DISATTIVAZIONE_TEST(true);
                                    Form1.PrintLog("IMPOSSIBILE RAGGIUNGERE LA PRESSIONE IMPOSTATA");
                                    if (Form1.LINGUA != "ENGLISH")
                                        MessageBox.Show(@"IMPOSSIBILE RAGGIUNGERE LA PRESSIONE IMPOSTATA");
                                    else MessageBox.Show(@"UNPOSSIBLE TO REACH THE DEFINED PRESSURE");
                                }
                            }
                        }
                    }
                        break;

                // Timing phase. It runs once and then moves on to phase 4.
                case 3: //3 -> APRE INIETTORE PER IL TEMPO CALCOLATO
                    
                    // Pulse time minus a per-injector offset. A second value subtracts the
                    // slope-up time instead.
                    float totimp =(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime*1f) - INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE];
                    float totimp_slopeup = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * 1f) - Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup;


                    // Each correction unit adds 12 to both times. For example TotalPulseTime 800,
                    // offset 150 and CORREZIONE_ATTUALE −5 give 800 − 150 − 60 = 590.
                    totimp+= (CORREZIONE_ATTUALE*12);

                    totimp_slopeup += (CORREZIONE_ATTUALE * 12);

                    // Negative results are clamped to 0, so a large negative correction can never
                    // send a negative time.
                    if (totimp < 0)
                        totimp = 0;

                    if (totimp_slopeup < 0)
                        totimp_slopeup = 0;


                    // The pulser-board path is taken only when the board is present and its
                    // channel is the injector under test. Every other case sends totimp and
                    // totimp_slopeup through SendInjectionSettings.
                    if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                    {
                        // Injector settings are chosen from manufacturer, injector type and
                        // CodeField. Only one of the three configuration calls runs.
                        if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "DELPHI" &&
                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodeField == "EUI")
                        {
                            ApplyInjectorSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure);
                        }
                        else if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == "Piezo" &&
                                 Form1.datiiniettore[0].Manufacturer.ToUpper() == "DELPHI" &&
                                 Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Pulser_HV != -1)
                        {
                            // Pulser_HV of −1 skips this branch. The value that SetHighVoltage
                            // returns replaces the requested one, and it is shown only to the
                            // DITTA login.
                            int pulser = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Pulser_HV;

                            pulser = PulserBoard.SetHighVoltage((byte) pulser, false, false);
                            if (Form1.LOGIN == DITTA)
                                label_testincorso.Text += "HighVoltage " + pulser.ToString();
                        }
                        else
                        {
                            // The flag is true only when CodeField equals the vault string, and it
                            // is passed to ConfigureInjector.
                            bool codeFieldMatch = false;
                            if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodeField == StringVault.GetString(32985))
                                codeFieldMatch = true;
                            ConfigureInjector(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, codeFieldMatch);
                        }

                        // This path passes TotalPulseTime plus the raw correction, not scaled by
                        // 12, and no offset is subtracted. The casts to uint and ushort assume
                        // non-negative values that fit those types.
                        ConfigurePulser((uint) (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime
                                                           + CORREZIONE_ATTUALE),
                            (ushort) Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate,
                            Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType,
                            TEST_DA_ESEGUIRE);
                    }
                    else
                    {
                        SendInjectionSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate,
                            totimp, totimp_slopeup);
                    }
          
                    // Details of the opening time are shown only to the DITTA login, but they are
                    // logged for every login.
                    if (Form1.LOGIN == DITTA)
                    {
                        this.label_tempoapertura.Text = (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime + CORREZIONE_ATTUALE).ToString("N3");
                        this.label_tempoapertura.Text += " - (" + CORREZIONE_ATTUALE.ToString();
                    }
                    Form1.PrintLog("Impulso (us):" + (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime + CORREZIONE_ATTUALE).ToString("N3"));
                    Form1.PrintLog("Correzione Tempo Apertura (us): " + CORREZIONE_ATTUALE.ToString());
                    FASE_TEST++;
                    break;

                // Starts the measurement window once the adjusting time has passed.
                case 4: //4 -> APPLICA COLLETTORE STROKE
                    // The response-time display is cleared first and then turned on again only for
                    // a matching response-time test with suitable hardware.
                    Form1.visualizza_tempo_risposta = false;

                    if (coderesponse.ToUpper() == Form1.datiiniettore[INIETTORE_DA_TESTARE].TestForResponseTime)
                    {
                        if (!Form1.Conn_C3I.acr && !Form1.ANSWER_CONNESSO)
                        {
                            if (Form1.QRCODER_CONNESSO)
                            {
                                Form1.visualizza_tempo_risposta = true;
                            }
                            else
                            {
                                if (Form1.impulsatore && Form1.bench_evolution)
                                    Form1.visualizza_tempo_risposta = true;
                            }
                        }
                        else
                        {
                            Form1.visualizza_tempo_risposta = true;
                            // fase_coder is set only when it is empty, so a coder phase already
                            // under way is not overwritten.
                            if (Form1.fase_coder == "") Form1.fase_coder = "RICERCA CR";
                        }
                    }
                    // Same threshold as phase 2: the remaining count must fall below
                    // MeasurementTime before collection starts.
                    if (Form1.QUANTOMANCA < (settingsecondi - Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime))
                    {
                        this.statusLabel.Text = "";

                        chart1.Visible = true;
                        // The chart is rebuilt with a single "Qinj" line series. The Y maximum is
                        // twice the current flow plus 10, so a flow of 40 gives an axis from 0 to
                        // 90.
                        chart1.Series.Clear();
                        chart1.Series.Add("Qinj");
                        chart1.Series["Qinj"].ChartType = SeriesChartType.Line;
                        chart1.ChartAreas[0].AxisY.Minimum = (double) 0;
                        chart1.ChartAreas[0].AxisY.Maximum = (double) (Form1.FLUSSO_INJ*2 + 10);
                        Form1.AGGIORNA_GRAFICO_INIETTORE = true;
                        // Stroke collection starts here and is stopped in phase 5 or in phase 6
                        // step 3 before the average is read.
                        Form1.CollStroke(true);

                        // The same manufacturer and "EUI" check as in phase 3 sends the test to
                        // the phase 6 voltage sweep, starting at sub-phase 0. Every other test
                        // goes to phase 5.
                        if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "DELPHI" &&
                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodeField == "EUI")
                        {
                            phase_isa = 0;
                            FASE_TEST = 6;
                        }
                        else FASE_TEST = 5;
                    }
                    else
                    {
                        // This branch runs only when QUANTOMANCA is at least MeasurementTime. It
                        // can therefore equal 0 only when MeasurementTime is 0 or less. In that
                        // case the current flow reading is stored as the result and no measurement
                        // phase runs.
                        if (Form1.QUANTOMANCA == 0)
                        {
                            stato_test[INDICE_TEST] = "COMPLETATO";
                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                            RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] = Form1.FLUSSO_INJ;
                            listView1.Items[INDICE_TEST].SubItems[2].Text =
                                Form1.FLUSSO_INJ.ToString("N3");
                            statusLabel.Text = "";
                            FASE_TEST = 1;

                            // Injection is stopped through the pulser board if it drives this
                            // injector. Otherwise a stop-driving command is queued.
                            if (Form1.impulsatore && (Form1.PiezoBoardChannel == (INIETTORE_DA_TESTARE)))
                                StopInjectionTest();
                            else Form1.aggiungicomando_oneshot(Form1.comando.SET_DISATTIVA_PILOTAGGIO);

                            // Clearing procedi_col_test marks the test as finished for this
                            // injector.
                            procedi_col_test = false;
                        }
                    }
                    break;

                // Measurement phase. It waits until the stroke is stable and the countdown has
                // reached 0.
                case 5: //5 -> MISURA TEMPO IMPOSTATO, misura il flusso
                    float limiteinferiore = 0;

                    // Both conditions are needed. While either is false the else branch at the end
                    // counts timeouts.
                    if (IsStrokeStable() && Form1.QUANTOMANCA < 1)
                    {
                        Form1.CollStroke(false);
                        
                        // Collection is stopped before averaging, so the average covers only
                        // strokes gathered since phase 4.
                        Form1.FLUSSO_INJ = GetAverageStroke();
                        
                        // The result is rounded to one decimal and then shown with three. For
                        // example 40.26 becomes 40.3 and displays as "40.300".
                        RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] =
                            (float) Math.Round((double) Form1.FLUSSO_INJ, 1);
                        // portata_step is indexed by the coding step. The clearing loops below
                        // reset indices 0 to 11 only.
                        portata_step[STEP_ATTUALE] = RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3");

                        // data_points is indexed by TEST_DA_ESEGUIRE − 1, so test indices start at
                        // 1.
                        data_points[TEST_DA_ESEGUIRE - 1].press =
                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure;
                        data_points[TEST_DA_ESEGUIRE - 1].ET =
                            (int) Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime;
                        data_points[TEST_DA_ESEGUIRE - 1].Qinj = RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE];

                        // Step 0 starts the flow history and moves the report row on by one. Later
                        // steps append to it, giving for example "40.300;41.100".
                        if (STEP_ATTUALE == 0)
                        {
                            portata_iniziale =
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3");
                            portate_rilevate =
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3");
                            Form1.riga_report[INIETTORE_DA_TESTARE]++;
                            Form1.PrintLogDebug("RIGA REPORT::::" + Form1.riga_report[INIETTORE_DA_TESTARE]);
                        }
                        else
                        {
                            portate_rilevate = portate_rilevate + ";" + portata_step[STEP_ATTUALE];
                              
                        }

                        // Sub-test label made of the list's test name and the set pressure in BAR,
                        // used for every SaveTestRecord call below.
                        string subtestbrutto = "";
                        subtestbrutto += listView1.Items[INDICE_TEST].SubItems[1].Text
                                         + " - " +
                                         Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].
                                             SettedPressure.ToString() + " BAR";
                        // Stays "NG" unless a branch sets it to "PASS", and UpdateOnLocalDB
                        // receives it at the end.
                        string esito = "NG";
                        // When data_points has more than 23 entries and CharsMap is not
                        // "MORSETTIERA", the test passes without any range check.
                        if (data_points.Length > (13 + 10) &&
                            Form1.datiiniettore[INIETTORE_DA_TESTARE].CharsMap != "MORSETTIERA")
                        {
                            esito = "PASS";
                            listView1.Items[INDICE_TEST].SubItems[3].Text = "PASS";
                            //SALVA IN DATABASE
                            SaveTestRecord(subtestbrutto,
                                sogliamin.ToString("N3") + " - " + sogliamax.ToString("N3"),
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3"),
                                "PASS", "-");
                            Form1.PrintLog("CODIFICA NON NECESSARIA - PORTATA MISURATA: " + Form1.FLUSSO_INJ.ToString("N3"));
                            stato_test[INDICE_TEST] = "COMPLETATO";
                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                            listView1.Items[INDICE_TEST].SubItems[2].Text =
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3");
                        }
                        else if (!CODIFICA_INJ[INIETTORE_DA_TESTARE])
                        {
                            // Without coding, the measured flow is judged against the inclusive
                            // sogliamin–sogliamax band. For example 42.0 passes with a band of
                            // 38–42, while 42.1 fails.
                            if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= sogliamin &&
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= sogliamax)
                            {
                                esito = "PASS";
                                listView1.Items[INDICE_TEST].SubItems[3].Text = "PASS";
                                //SALVA IN DATABASE
                                SaveTestRecord(subtestbrutto,
                                    sogliamin.ToString("N3") + " - " + sogliamax.ToString("N3"),
                                     RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3"),
                                    "PASS", "-");
                                Form1.PrintLog("CODIFICA NON NECESSARIA - PORTATA MISURATA: " + Form1.FLUSSO_INJ.ToString("N3"));
                            }
                            else
                            {
                                // currentReport may be null. When present, final_result counts
                                // failures and goes up by one here.
                                if (currentReport != null)
                                    currentReport.final_result += 1;
                                listView1.Items[INDICE_TEST].SubItems[3].Text = "FAIL";
                                //SALVA IN DATABASE
                                SaveTestRecord(subtestbrutto,
                                    sogliamin.ToString("N3") + " - " + sogliamax.ToString("N3"),
                                     RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3"),
                                    "FAIL", "-");
                                Form1.PrintLog("CODIFICA NON NECESSARIA - PORTATA MISURATA: " + Form1.FLUSSO_INJ.ToString("N3"));
                            }
                            // Both outcomes finish the test: the row is completed, the step is
                            // reset and StoreCorrection runs.
                            stato_test[INDICE_TEST] = "COMPLETATO";

                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                            STEP_ATTUALE = 0;
                               
                            listView1.Items[INDICE_TEST].SubItems[2].Text =
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3");
                            StoreCorrection(coderesponse);

                            procedi_col_test = false;
                            portate_rilevate = "";
                            portata_iniziale = "";
                            // The flow history is cleared so the next test starts with empty step
                            // strings.
                            for (int c = 0; c < 12; c++)
                            {
                                portata_step[c] = "";
                            }
                        }
                        else //SE E' PASSATO FINO A QUI E IL SISTEMA E' A CODIFICA INIETTORE, CALCOLA LA CORREZIONE
                        {
                            // The step tables are allocated fresh at step 0 with 13 slots.
                            // STEP_ATTUALE must therefore stay below 13.
                            if (STEP_ATTUALE == 0)
                            {
                                limitValues = new float[13];
                                flowTable = new int[13];
                            }
                            // The step's measured flow and the correction used for it are saved
                            // side by side at the same index.
                            limitValues[STEP_ATTUALE] =
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE];
                            flowTable[STEP_ATTUALE] = CORREZIONE_ATTUALE;
                            Form1.PrintLog("CONTROLLO STEP - A: " + limitValues[STEP_ATTUALE].ToString() +
                                           " B:" + flowTable[STEP_ATTUALE].ToString());

                            // Delta is nominal minus measured. For example 40 − 41.1 gives −1.1,
                            // stored as "-1.100" in this test's codifica.
                            limiteinferiore =
                                (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow) -
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE];
                            Form1.datatest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].codifica =
                                limiteinferiore.ToString("N3");
                            Form1.PrintLog("OTTIMALE RAGGIUNTO - DELTA: " + limiteinferiore.ToString("N3"));
                            bool CORREZIONE_DELTA_ENABLE = false;
                            string produttore = Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper();
                            // This manufacturer derives IMA_DELTA and may clamp it.
                            // IMA_DELTA_REPORT keeps the unclamped delta for the report.
                            if (produttore == "DELPHI")
                            {
                                IMA_DELTA = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE];
                                IMA_DELTA_REPORT = IMA_DELTA;

                                // With a positive CodingFlowRange the band is an absolute ± range.
                                // Otherwise it is ± FlowRange percent of nominal. For example
                                // FlowRange 5 on nominal 40 gives 38 to 42.
                                if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange > 0)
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
                                Form1.PrintLog("SOGLIA MIN: " + ottimalemin.ToString());
                                Form1.PrintLog("SOGLIA MAX: " + ottimalemax.ToString());

                                // When the delta is larger than a positive CodingFlowRange, it is
                                // clamped to that range with its sign kept and the report is
                                // marked "(*)". For example a delta of −2.3 with a range of 1.5
                                // records "-2.300(*)" and sets IMA_DELTA to −1.5.
                                if (Math.Abs(IMA_DELTA) > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange && Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange > 0)
                                {
                                    SetOptimalFlowBounds();
                                    // This codifica is written at the report row counted by
                                    // riga_report, not at the TEST_DA_ESEGUIRE index used above.
                                    Form1.datatest[INIETTORE_DA_TESTARE, Form1.riga_report[INIETTORE_DA_TESTARE]].codifica = IMA_DELTA.ToString("N3") + "(*)";
                                    if (IMA_DELTA < 0)
                                        IMA_DELTA = -Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                    else
                                        IMA_DELTA = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange;
                                    CORREZIONE_DELTA_ENABLE = true;
                                }
                                else
                                {
                                    Form1.datatest[INIETTORE_DA_TESTARE, Form1.riga_report[INIETTORE_DA_TESTARE]].codifica = IMA_DELTA.ToString("N3");
                                }
                                // Stores the delta after any clamping.
                                StoreBoschMeasurement(IMA_DELTA);
                            }
                            else if (produttore == StringVault.GetString(33725))
                            {
                                // For this manufacturer, a code containing "XCALVB" raises the
                                // coding upper bound to sogliamax. Any other code keeps the phase
                                // 1 bounds.
                                if (coderesponse.Contains("XCALVB"))
                                {
                                    ottimalemax = sogliamax;
                                }
                            }
                            else if (produttore == "DENSO")
                            {
                                // Records the delta for the report without clamping it.
                                IMA_DELTA = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow - RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE];
                                IMA_DELTA_REPORT = IMA_DELTA;
                            }

                            // Inclusive check against the coding band. A result inside it
                            // completes the test as "OK".
                            if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= ottimalemin &&
                                RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= ottimalemax)
                            {
                                esito = "PASS";
                                stato_test[INDICE_TEST] = "COMPLETATO";
                                listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                                listView1.Items[INDICE_TEST].SubItems[2].Text =
                                    RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("N3");
                                listView1.Items[INDICE_TEST].SubItems[4].Text = "OK";
                                StoreCorrection(coderesponse);
                                //STAMPA A REPORT

                                if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "DELPHI")
                                {
                                    // Report errors are only logged for debugging. The test still
                                    // completes and the flow history below is still cleared.
                                    try
                                    {
                                        // "(*)" marks the range and the result in the report. The
                                        // delta gets the mark too only when it was clamped.
                                        if (!CORREZIONE_DELTA_ENABLE)
                                        {
                                            SaveTestRecord(subtestbrutto,sogliamin.ToString("N3") +
                                                 " - " + sogliamax.ToString("N3") + "(*)",
                                                  listView1.Items[INDICE_TEST].SubItems[2].Text +
                                                  "(*)",
                                                  listView1.Items[INDICE_TEST].SubItems[4].Text,
                                                  IMA_DELTA_REPORT.ToString("N3"));
                                        }
                                        else
                                        {
                                            SaveTestRecord(subtestbrutto, sogliamin.ToString("N3") +
                                                 " - " + sogliamax.ToString("N3") + "(*)",
                                                  listView1.Items[INDICE_TEST].SubItems[2].Text+"(*)",
                                                  listView1.Items[INDICE_TEST].SubItems[4].Text,
                                                  IMA_DELTA_REPORT.ToString("N3") + "(*)");
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        Form1.PrintLogDebug("ERRORE GESTIONE REPORT:"+ex.Message);

                                    }
                                }
                                else
                                {
                                     // Other manufacturers store the full step history and
                                     // codifica. IMA_DELTA_REPORT is then set to the delta, so
                                     // UpdateOnLocalDB below receives it.
                                     SaveTestRecord(subtestbrutto, sogliamin.ToString("N3") +
                                     " - " + sogliamax.ToString("N3"),
                                      portate_rilevate,
                                      "OK",
                                      Form1.datatest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].codifica);
                                     IMA_DELTA_REPORT = limiteinferiore;

                                }
                                // Only with a nonzero Position and CodeType "R" is codeMapper.jh
                                // called.
                                if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() ==
                                    "DENSO")
                                {
                                    if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Position !=
                                        0)
                                    {
                                        if (Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "R")
                                            codeMapper.jh((Byte) Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Position,
                                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow,
                                            Form1.FLUSSO_INJ,
                                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Resolution);
                                    }
                                }
                            
                                Form1.PrintLog("CORREZIONE OTTIMALE - PORTATA MISURATA: " + Form1.FLUSSO_INJ.ToString("N3"));
                                // Resetting the step and clearing procedi_col_test finish the
                                // coding run.
                                STEP_ATTUALE = 0;

                                portate_rilevate = "";
                                portata_iniziale = "";
                                for (int c = 0; c < 12; c++)
                                {
                                    portata_step[c] = "";
                                }


                                RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
                                procedi_col_test = false;
                            }
                            else //se sono fuori dalle tolleranze 
                            {
                                // Out of the coding band. The manufacturer decides whether another
                                // correction step is tried or the injector is declared impossible
                                // to code.
                                Form1.PrintLog("CORREZIONE MANCATA - PORTATA MISURATA: " + Form1.FLUSSO_INJ.ToString("N3"));
                                if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() ==
                                    "CAV")
                                {
                                    // A false result from EvaluateCorrectionStep counts as one
                                    // failure when a report exists.
                                    Boolean esito_boolean = EvaluateCorrectionStep(coderesponse);
                                    if (currentReport != null)
                                        if (!esito_boolean)
                                        {
                                            currentReport.final_result += 1;
                                        }

                                }
                                else if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == StringVault.GetString(33725))
                                {
                                    // With CodeType "R" the single-argument RunInjectorTest
                                    // overload is used, except for an "XCALVB" code whose flow is
                                    // already at or above nominal.
                                    if (Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "R")
                                    {
                                        if (coderesponse.Contains("XCALVB"))
                                        {
                                            // A measured flow at or above nominal under an
                                            // "XCALVB" code ends the test at once as "NG", with no
                                            // further step.
                                            if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow)
                                            {
                                                procedi_col_test = false;
                                                CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                                                stato_test[INDICE_TEST] = "COMPLETATO";
                                                STEP_ATTUALE = 0;
                                                listView1.Items[INDICE_TEST].SubItems[2].Text =
                                                    Form1.FLUSSO_INJ.ToString("N3");
                                                listView1.Items[INDICE_TEST].SubItems[4].Text = "NG";
                                                Form1.PrintLog("CORREZIONE MANCATA - PORTATA MISURATA: " + Form1.FLUSSO_INJ.ToString("N3"));
                                                //STAMPA A REPORT
                                                SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text,
                                                    sogliamin.ToString("N3") + " - " + sogliamax.ToString("N3"),
                                                    portate_rilevate,
                                                    "NG",
                                                    Form1.datatest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].codifica);
                                            }
                                            else
                                            {
                                                bool esito_boolean = RunInjectorTest(coderesponse);
                                                if (currentReport != null)
                                                    if (!esito_boolean)
                                                    {
                                                        currentReport.final_result += 1;
                                                    }
                                            }

                                        }
                                        else
                                        {
                                            bool esito_boolean = RunInjectorTest(coderesponse);
                                            if (currentReport != null)
                                                if (!esito_boolean)
                                                {
                                                    currentReport.final_result += 1;
                                                }
                                        }
                                    }
                                    else
                                    {
                                        // Codes that are not "R" go through TryAdjustCorrection,
                                        // and a false return counts as a failure.
                                        bool esito_boolean = TryAdjustCorrection(coderesponse);
                                        if (currentReport != null)
                                            if (!esito_boolean)
                                            {
                                                currentReport.final_result += 1;
                                            }

                                    }
                                }
                                else
                                {
                                    // Any other manufacturer gets no correction step: the injector
                                    // is marked impossible to code and saved as "NG".
                                    if (currentReport != null)
                                        currentReport.final_result += 1;
                                    procedi_col_test = false;
                                    CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                                    stato_test[INDICE_TEST] = "COMPLETATO";
                                    STEP_ATTUALE = 0;
                                    listView1.Items[INDICE_TEST].SubItems[2].Text =
                                        Form1.FLUSSO_INJ.ToString("N3");
                                    listView1.Items[INDICE_TEST].SubItems[4].Text = "NG";
                                    Form1.PrintLog("CORREZIONE MANCATA - PORTATA MISURATA: " + Form1.FLUSSO_INJ.ToString("N3"));
                                    //STAMPA A REPORT
                                    SaveTestRecord(listView1.Items[INDICE_TEST].SubItems[1].Text,
                                        sogliamin.ToString("N3") + " - " + sogliamax.ToString("N3") + "(*)",
                                        listView1.Items[INDICE_TEST].SubItems[2].Text + "(*)",
                                        listView1.Items[INDICE_TEST].SubItems[4].Text,
                                        IMA_DELTA_REPORT.ToString("N3"));
                                }
                                // Runs for every out-of-band outcome before the phase resets.
                                StoreCorrection(coderesponse);
                            }
                        }

                        // Every judged measurement returns to phase 1. Whether another coding step
                        // follows depends on procedi_col_test and STEP_ATTUALE as the branches
                        // above left them.
                        FASE_TEST = 1;

                        // These two manufacturer groups store the correction step count. All
                        // others store IMA_DELTA_REPORT.
                        if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == StringVault.GetString(33725) ||
                            Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "CAV")
                        {
                            UpdateOnLocalDB(forcereport, esito, (float) CORREZIONE_ATTUALE);
                        }
                        else
                        {
                            UpdateOnLocalDB(forcereport, esito, IMA_DELTA_REPORT);
                        }

                        // Only response-time runs started in phase 1 copy the measured response
                        // time into the per-injector array, and isRunning is then cleared.
                        if (isRunning)
                        {
                            isRunning = false;
                            TEMPO_RISPOSTA_RILEVATO[INIETTORE_DA_TESTARE] = Form1.TEMPO_RISPOSTA_RILEVATO;
                            // The run is aborted only when all four conditions hold, including
                            // IsTimingWithinLimits returning true for the measured time.
                            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == StringVault.GetString(33725) &&
                                Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "R" &&
                                FormTaraturaScheda.current_boardSetting.stop_RT_fail &&
                                IsTimingWithinLimits(Form1.TEMPO_RISPOSTA_RILEVATO))
                            {
                                FASE_TEST = 1;
                                DISATTIVAZIONE_TEST(true);
                                procedi_col_test = false;

                                CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                                stato_test[INDICE_TEST] = "COMPLETATO";
                                STEP_ATTUALE = 0;

                                MessageBox.Show("IMPOSSIBILE LEGGERE IL TEMPO DI RISPOSTA", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                    }
                    else
                    {
                        // Timeout counter for phase 5: it resets while time remains and counts
                        // calls once the countdown is at 0 and the stroke is still not stable.
                        if (Form1.QUANTOMANCA >= 1)
                        {
                            totalCount = 0;
                        }
                        else if (Form1.QUANTOMANCA == 0)
                        {
                            totalCount++;
                            // After IntConstants.cvd(164) such calls the test stops with a
                            // flow-reading error. A countdown below 0 neither resets nor moves the
                            // counter on.
                            if (totalCount >= IntConstants.cvd(164))
                            {
                                stato_test[INDICE_TEST] = "ERRORE PRESSIONE";
                                FASE_TEST = 1;
                                DISATTIVAZIONE_TEST(true);
                                Form1.PrintLog("IMPOSSIBILE LEGGERE LA PORTATA - VERIFICARE I SENSORI O FLUSSO TROPPO BASSO");
                                if (Form1.LINGUA != "ENGLISH")
                                    MessageBox.Show("IMPOSSIBILE LEGGERE LA PORTATA - VERIFICARE I SENSORI O FLUSSO TROPPO BASSO");
                                else MessageBox.Show(StringVault.GetString(33472));
                            }
                        }
                    }

                    break;

                // Voltage-sweep phase. phase_isa steps through setup, a pressure wait, setting the
                // voltage, measuring and a final pass or fail.
                case 6:
                    switch (phase_isa)
                    {
                        case 0:
                            // Sends the set pressure again as a one-shot command, built from the
                            // SET_IMPOSTA_PRESSIONE command, a vault separator and the calculated
                            // pressure.
                            Form1.PRESSIONE_SETTATA = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure;
                            refpress = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                            Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_IMPOSTA_PRESSIONE, StringVault.GetString(33510), refpress));
                            if (Form1.MACHINE.ToUpper() == "COMMON_RAIL" && !Form1.CODITEC_SENSOR)
                                Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                            // Same band rule as in phase 5: an absolute ± CodingFlowRange when it
                            // is positive, otherwise ± FlowRange percent of nominal.
                            if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange > 0)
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

                            // IsaV and IsaL are lists separated by ";" and must end with a
                            // separator. The last split element is dropped. An empty string leaves
                            // no voltages, which sends step 2 straight to the failure step.
                            char[] splitchar = { ';' };
                            string[] arrayvolt = Form1.datiiniettore[INIETTORE_DA_TESTARE].IsaV.Split(splitchar);
                            List<String> pieces = new List<string>(arrayvolt);
                            // RemoveAt throws if the list is empty. Split always returns at least
                            // one element, so a single element is the lowest case.
                            pieces.RemoveAt(pieces.Count - 1);
                            arrayvolt = pieces.ToArray();
                            string[] arrayletters = Form1.datiiniettore[INIETTORE_DA_TESTARE].IsaL.Split(splitchar);
                            pieces.Clear();
                            pieces = new List<string>(arrayletters);
                            pieces.RemoveAt(pieces.Count - 1);
                            arrayletters = pieces.ToArray();
                            isaParts = new string[arrayvolt.Length];
                            pendingNames = new string[arrayvolt.Length];


                            // Both lists are reversed. For example IsaV "100;110;120;" gives
                            // isaParts [120,110,100]. IsaL must have at least as many entries as
                            // IsaV, otherwise this loop throws.
                            for (int c = 0; c < arrayvolt.Length; c++)
                            {
                                isaParts[c] = arrayvolt[(arrayvolt.Length - 1) - c];
                                pendingNames[c] = arrayletters[(arrayvolt.Length - 1) - c];
                                Form1.PrintLogReserved("- VOLT: " + isaParts[c] + " - LETTER:  " + pendingNames[c]);
                            }

                            phase_isa = 1;
                            break;

                        case 1:
                            // Waits, calling again, until pressure is strictly inside ±
                            // IntConstants.cvd(69) of the set pressure, and then starts the sweep
                            // at the first voltage.
                            if (Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA - IntConstants.cvd(69) &&
                                Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA + IntConstants.cvd(69))
                            {
                                phase_isa = 2;
                                phaseCode = 0;
                            }
                            break;

                        case 2:
                            // Runs while voltages remain. Running out of them means every voltage
                            // gave a flow at or above nominal, and the sweep fails in step 6 with
                            // phaseCode above 0.
                            if (isaParts.Length > phaseCode)
                            {
                                try
                                {
                                    // Any parse error or exception from SetHighVoltage or from a
                                    // letter lookup jumps to step 5.
                                    byte nuova_isav = System.Convert.ToByte(isaParts[phaseCode]);

                                    nuova_isav = PulserBoard.SetHighVoltage(nuova_isav, true, true);

                                    string stringmaiuscolo = "ABCDEFGHIJKLMNO";
                                    // pendingNames holds numeric indices into the letter string.
                                    // For example "2" selects 'C'. An index above 14 throws.
                                    Form1.PrintLogReserved("VOLT: " + stringmaiuscolo[System.Convert.ToByte(pendingNames[phaseCode])] + " (" + nuova_isav);
                                    label_testincorso.Text = "VOLT: " + stringmaiuscolo[System.Convert.ToByte(pendingNames[phaseCode])];
                                    if (Form1.LOGIN == DITTA)
                                        label_testincorso.Text += "HighVoltage " + nuova_isav;
                                    phase_isa = 3;
                                    // The countdown is reloaded with the measurement time for this
                                    // voltage.
                                    Form1.QUANTOMANCA = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime;
                                }
                                catch (Exception exp)
                                {
                                    Form1.PrintLogError("CODING METHOD - ProbeOff - ERRORE:" + isaParts[phaseCode] + ":" + exp.Message);
                                    phase_isa = 5;
                                }
                            }
                            else
                            {
                                phase_isa = 6;
                                lastValue = "";
                            }
                            break;

                        case 3:
                            // Collection starts only when the countdown is exactly 6. The reading
                            // is taken once it drops below 1.
                            if (Form1.QUANTOMANCA == 6)
                            {
                                Form1.CollStroke(true);
                            }
                            if (Form1.QUANTOMANCA >= 1)
                                break;

                            Form1.CollStroke(false);
                            Form1.FLUSSO_INJ = GetAverageStroke();
                            RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] =
                                (float)Math.Round((double)Form1.FLUSSO_INJ, 1);

                            // Each voltage is measured in turn. A flow at or above nominal moves
                            // on to the next voltage. The first flow below nominal picks the
                            // letter of the voltage before it. For example, flows 45, 41 and 38
                            // against a nominal of 40 pick pendingNames[1].
                            if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] < Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow)
                            {
                                // If the very first voltage is already below nominal there is no
                                // earlier letter, so the sweep fails.
                                if (phaseCode == 0)
                                {
                                    phase_isa = 6;
                                }
                                else
                                {
                                    Form1.IsaLetter = pendingNames[phaseCode - 1];
                                    lastValue = pendingNames[phaseCode - 1];
                                    phase_isa = 4;
                                }
                            }
                            else
                            {
                                phaseCode++;
                                phase_isa = 2;
                            }
                            break;

                        // Success: injection stops and the chosen letter is appended to the flow
                        // column.
                        case 4:
                            StopInjectionTest();
                            stato_test[INDICE_TEST] = "COMPLETATO";
                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                            string rf =
                                "ABCDEFGHIJKLMNO";
                            // IsaLetter is parsed as an index into the letter string, the same way
                            // as in step 2.
                            listView1.Items[INDICE_TEST].SubItems[2].Text += rf[Convert.ToByte(Form1.IsaLetter)];
                            listView1.Items[INDICE_TEST].SubItems[4].Text = "PASS";
                            FASE_TEST = 1;
                            UpdateOnLocalDB(forcereport, "PASS");
                            PrepareRowForTest();
                            procedi_col_test = false;
                            break;

                        // Failure after an exception in step 2. The row is completed with "-" and
                        // stored as "NG".
                        case 5:
                            StopInjectionTest();
                            CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                            if (currentReport != null)
                                currentReport.final_result += 1;
                            stato_test[INDICE_TEST] = "COMPLETATO";
                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                            listView1.Items[INDICE_TEST].SubItems[2].Text = ";";
                            listView1.Items[INDICE_TEST].SubItems[4].Text = "-";
                            Form1.IsaLetter = "-";
                            FASE_TEST = 1;
                            UpdateOnLocalDB(forcereport, "NG");
                            PrepareRowForTest();
                            procedi_col_test = false;
                            break;

                        // Failure when no voltage, or the first one, gives a suitable flow. The
                        // row is stored as "NG", the test is deactivated and a warning is shown.
                        case 6:
                            StopInjectionTest();
                            CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                            if (currentReport != null)
                                currentReport.final_result += 1;
                            stato_test[INDICE_TEST] = "COMPLETATO";
                            listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                            listView1.Items[INDICE_TEST].SubItems[2].Text = ";";
                            // Both cases show "NG". Only the stored IsaLetter vault string tells
                            // the first-voltage case apart from the exhausted sweep.
                            if (phaseCode == 0)
                            {
                                listView1.Items[INDICE_TEST].SubItems[4].Text = "NG";
                                Form1.IsaLetter = StringVault.GetString(36176);
                            }
                            else
                            {
                                listView1.Items[INDICE_TEST].SubItems[4].Text = "NG";
                                Form1.IsaLetter = StringVault.GetString(36186);
                            }
                            FASE_TEST = 1;
                            UpdateOnLocalDB(forcereport, "NG");
                            PrepareRowForTest();
                            DISATTIVAZIONE_TEST(true);
                            MessageBox.Show("Errore!", @"Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            procedi_col_test = false;
                            break;
                    }
                    break;
            }
        }
    }
    
}
