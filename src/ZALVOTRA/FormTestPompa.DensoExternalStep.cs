/*
 * Drives one external Denso pump test as a phased state machine, advancing one step per call
 * through FASE_TEST: 0 sets up, 2 or 100 sets the target pressure, 3 waits and checks pressure,
 * and 4 records the flow result. Each step returns quickly, so the caller must keep invoking
 * ExecuteTestStep. Progress depends on shared Form1 state that is changed outside this method,
 * mainly the QUANTOMANCA countdown, procedi_col_test and the live pressure and flow readings.
 * Hardware actions are only queued through Form1.aggiungicomando_oneshot, never executed directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;


namespace ZALVOTRA
{
    public partial class FormTestPompa : Form
    {
        private void ExecuteTestStep()
        {
            // Phase 0 runs once per subtest and prepares the display, the vacuum state, the queued
            // commands and the motor start.
            if (FASE_TEST == 0)
            {
                Form1.log_operazione = "Eseguo test: " + Form1.test_densoext[SUBTEST].Test;

                chart1.Visible = false;
                // The band half-width is NominalFlow scaled by FlowRange/10. For example,
                // NominalFlow 100 and FlowRange 10 give a half-width of 100, so the label reads
                // "000-200L/h".
                float min_quitype = Form1.test_densoext[SUBTEST].NominalFlow * (Form1.test_densoext[SUBTEST].FlowRange / 10);
                float max_quitype = Form1.test_densoext[SUBTEST].NominalFlow + min_quitype;
                float min_quitype_negativo = Form1.test_densoext[SUBTEST].NominalFlow - min_quitype;
                label_nominal.Text = min_quitype_negativo.ToString("000") + "-" + max_quitype.ToString("000") + "L/h";


                PumpListView.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.LightGreen;
                Form1.PrintLog("Datipompa.Model " + Form1.datipompa.Model + " log_operazione" + Form1.log_operazione);

                // The Vacuum match ignores case. Any value other than "YES" forces vacuum off
                // rather than leaving it unchanged.
                if (Form1.test_densoext[SUBTEST].Vacuum.ToUpper() == "YES")
                {
                    Form1.forza_stato_vacuum_on = true;
                }
                else
                {
                    Form1.forza_stato_vacuum_off = true;
                }
                Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_POMPA);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
                CountPumpTestByManufacturer();
                // This assignment selects phase 2 by default. The speed branch below keeps it, and
                // the operator-confirmation branch replaces it with 100.
                FASE_TEST = 2;



                Form1.PrintLog(Form1.log_operazione + " settata velocità " + Form1.PRESSIONE_SETTATA.ToString());

                if (Form1.DENSO_EXT_ENCODER)
                {
                    SendDensoPilotingSetup();
                }

                if (Form1.DENSO_EXT_PROXIMITY)
                {
                    SendDensoPilotingStop();
                }

                Form1.VELOCITA_SETTATA = Form1.test_densoext[SUBTEST].MotorSpeed;
                // When no speed request is configured, the motor starts immediately at the subtest
                // speed. Otherwise the pressure is zeroed and the test waits for the operator.
                if (Form1.RICHIEDI_VELOCITA == false)
                {

                    String VELOCITA_AL_CONTROLLORE = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + "=" + VELOCITA_AL_CONTROLLORE);
                    // ABB inverters take direction and start as separate commands. The other
                    // inverter type takes a single start command that already carries the
                    // direction, with "L" (any case) meaning left.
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
                    // QUANTOMANCA is not decremented here. Phase 2 waits until it falls below 2,
                    // so a value of 3 holds the test for at least two decrements after the motor
                    // start.
                    Form1.QUANTOMANCA = 3;
                    Form1.PrintLog("Settata velocità testpompa " + Form1.VELOCITA_SETTATA.ToString());
                    FASE_TEST = 2;
                }
                else
                {
                    Form1.PRESSIONE_SETTATA = 0;

                    String PRESSIONE_AL_CONTROLLORE = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + "=" + PRESSIONE_AL_CONTROLLORE);


                    StatusLabel.Text = "Vel: " + Form1.VELOCITA_SETTATA.ToString() + " Vacuum: " + Form1.test_densoext[SUBTEST].Vacuum;
                    // Phase 100 stays idle until something sets procedi_col_test to true,
                    // typically the continue button.
                    procedi_col_test = false;
                    button_continue.Visible = true;
                    FASE_TEST = 100;
                }


            }
            else
            {
                if (FASE_TEST == 2)
                {
                    // After this block sets phase 3, execution falls through to the phase 3 check
                    // in the same call, which returns because QUANTOMANCA still exceeds TestTime.
                    if (Form1.QUANTOMANCA < 2)
                    {
                        SetTargetPressure(Form1.test_densoext[SUBTEST].SettedPressure);
                        Form1.PrintLog("Settata test pressure to " + Form1.test_densoext[SUBTEST].SettedPressure.ToString());
                        // The countdown spans both periods. For example, AdjustingTime 10 and
                        // TestTime 20 give 30, and phase 3 acts once the countdown reaches 20,
                        // after the adjusting time.
                        Form1.QUANTOMANCA = Form1.test_densoext[SUBTEST].AdjustingTime + Form1.test_densoext[SUBTEST].TestTime;
                        progressBar1.Value = 0;
                        progressBar1.Maximum = Form1.QUANTOMANCA;
                        // The PID start and the tick5sec reset happen only if the PID is not
                        // already active, so a running PID is not restarted between subtests.
                        if (Form1.pid_gia_attivato == false)
                        {
                            Form1.partenza_pid = true;
                            Form1.tick5sec = 0;
                        }
                        StatusLabel.Text = "";
                        FASE_TEST = 3;
                    }
                }

                // Phase 100 repeats phase 2's setup once the operator confirms, hides the continue
                // button, and returns without falling through to phase 3.
                if (FASE_TEST == 100)
                {
                    if (procedi_col_test == false)
                    {
                        return;
                    }
                    SetTargetPressure(Form1.test_densoext[SUBTEST].SettedPressure);
                    Form1.PrintLog("Settata test pressure to " + Form1.test_densoext[SUBTEST].SettedPressure.ToString());
                    Form1.QUANTOMANCA = Form1.test_densoext[SUBTEST].AdjustingTime + Form1.test_densoext[SUBTEST].TestTime;
                    progressBar1.Value = 0;
                    progressBar1.Maximum = Form1.QUANTOMANCA;
                    if (Form1.pid_gia_attivato == false)
                    {
                        Form1.partenza_pid = true;
                        Form1.tick5sec = 0;
                    }
                    StatusLabel.Text = "";
                    button_continue.Visible = false;
                    FASE_TEST = 3;
                    return;
                }



                if (FASE_TEST == 3)
                {
                    // While the countdown is still above TestTime, the pump is settling and the
                    // step simply returns.
                    if (Form1.QUANTOMANCA <= Form1.test_densoext[SUBTEST].TestTime)
                    {

                        // The pressure must lie strictly within 100 of PRESSIONE_SETTATA. For
                        // example, a setpoint of 1000 accepts readings from just over 900 to just
                        // under 1100.
                        if (Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA - 100 && Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA + 100)
                        {
                            StatusLabel.Text = "";
                            chart1.Visible = true;
                            chart1.Series.Clear();
                            chart1.Series.Add("QuityperLEN");
                            chart1.Series["QuityperLEN"].ChartType = "FastLine";
                            chart1.ChartAreas[0].AxisY.Minimum = 0;
                            // The Y axis is scaled to 110% of the flow at this moment, so later
                            // flow readings above that value fall outside the plot.
                            chart1.ChartAreas[0].AxisY.Maximum = (double)(Form1.FLUSSO_PUMP * 1.1f);
                            chart1.ChartAreas[0].AxisY.StripLines.Add(new StripLine());
                            // The green strip starts at the subtest's MinFlow and is 200 units
                            // tall, marking the flow region shown against the plotted line.
                            chart1.ChartAreas["QuityperLEN"].AxisY.StripLines[0].IntervalOffset = (double)(Form1.test_densoext[SUBTEST].MinFlow);
                            chart1.ChartAreas["QuityperLEN"].AxisY.StripLines[0].StripWidth = 200;
                            chart1.ChartAreas["QuityperLEN"].AxisY.StripLines[0].BackColor = Color.LightGreen;
                            // This flag requests the live flow plot, which is drawn by code
                            // outside this method.
                            Form1.AGGIORNA_GRAFICO_POMPA = true;
                            FASE_TEST = 4;
                            return;

                        }
                        else
                        {
                            //Errore
                            FASE_TEST = 4;
                            // Setting the countdown to 2 makes phase 4 wait until it drops below 2
                            // before recording a result, even on this failure path.
                            Form1.QUANTOMANCA = 2;
                            StartPumpTestButtonClick(null, null);
                            MessageBox.Show("Impossibile raggiungere la pressione, pompa imballata o inverter spento?");
                            Form1.PrintLog("Impossibile raggiungere la pressione, pompa imballata o inverter spento?");
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                if (FASE_TEST == 4)
                {
                    // The flow is sampled on every phase 4 call, so the value recorded is the
                    // reading taken when the countdown first drops below 2.
                    RISULTATOTEST = Form1.FLUSSO_PUMP;
                    //Calcolo minimo e massimo flusso nominale
                    float min_quitype = Form1.test_densoext[SUBTEST].NominalFlow * (Form1.test_densoext[SUBTEST].FlowRange / 10);
                    float min_quitype_negativo = Form1.test_densoext[SUBTEST].NominalFlow - min_quitype;
                    if (Form1.QUANTOMANCA >= 2)
                    {
                        return;
                    }

                    PumpListView.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text = RISULTATOTEST.ToString("0") + " L/h";
                    // Only the lower bound is tested. A flow at or above NominalFlow minus the
                    // half-width passes, however high it is.
                    if (RISULTATOTEST >= min_quitype_negativo)
                    {
                        //Test ok
                        PumpListView.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text = "Ok";
                        Form1.PrintLog("Test Superato QUITYPE richesto:" + RISULTATOTEST.ToString("0") + " L/h");
                    }
                    else
                    {
                        //Test ko
                        PumpListView.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text = "Ko";

                        Form1.PrintLog("Test Non superato QUITYPE risultato:" + RISULTATOTEST.ToString("0") + " L/h");
                    }

                    PumpListView.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.Gainsboro;
                    stato_test[TESTPOMPA_DAESEGUIRE] = "Test executed";

                    // The report entry takes the test name, the computed lower limit, the measured
                    // flow and the Ok/Ko verdict, all read back from the list view columns just
                    // filled.
                    SaveReportEntry(PumpListView.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text, "CALCULATED RANGE: " + min_quitype_negativo.ToString("0") + " L/h", PumpListView.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text, PumpListView.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text);
                }
            }

        }
    }
}
