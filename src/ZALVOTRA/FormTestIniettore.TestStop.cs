/*
 * Stops a bench run and returns the injector-test form to its idle state. DISATTIVAZIONE_TEST
 * clears the shared Form1 test flags, setpoints and one-shot command buffer, then calls
 * STOP_MACCHINA. STOP_MACCHINA queues the shutdown commands through Form1.aggiungicomando_oneshot.
 * Smaller handlers switch the chart's series type or 3D mode. Two helpers file the current test's
 * result under its CodeField: one stores the raw reading and sets the matching enabled flag, the
 * other stores the truncated gap from nominal flow.
 */
using System;
using log4net;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Management;
using Microsoft.Win32;
using System.Security.Permissions;
using Dundas.Charting.WinControl;



namespace ZALVOTRA
{
    public partial class FormTestIniettore : System.Windows.Forms.Form
    {
        public void STOP_MACCHINA()
        {
            // Pressure ramping and PID piloting are turned off first, before any shutdown command
            // is queued.
            Form1.StopRampPressure();

            Form1.partenza_pid = false; // LEAK TEST
            SetPilotingActive(false);
            Form1.tick5sec = 0;

            // StopInjectionTest only runs when impulse mode is on and the piezo board channel is
            // the injector under test. The same check is repeated after the valve commands.
            if (Form1.impulsatore)
            {
                if (Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                    StopInjectionTest();
            }

            Form1.aggiungicomando_oneshot("G0D0");

            string stringa_calcolo_velocita;
            // calcola_velocita(0) gives the parameter for a zero speed request. It is sent with
            // the inverter voltage command so the drive is told to stop as well as being stopped
            // by the motor commands below.
            stringa_calcolo_velocita = Form1.calcola_velocita(0);

            Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + Form1.PARAMETER_SEPARATOR + stringa_calcolo_velocita);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_DISABILITAZIONE_REGOLATORI);

            // ottimizzazione 09/2012
            if (Form1.bench_evolution)
                Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_PUMP_CR);
            else
            {
                // On benches that are not the evolution type, ABB inverters take a single stop
                // command. Any other inverter gets separate right and left KEB stop commands.
                if (Form1.INVERTER_UTILIZZATO == Form1.INVERTER_ABB)
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_ABB);
                else
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_KEB_RIGHT);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_KEB_LEFT);
                }

            }

            Form1.disattiva_vacuum = true;

            // The solenoid valves and the kit are switched off in this fixed queued order, with
            // EV3 last.
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_OFF);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
            Form1.aggiungicomando_oneshot(Form1.comando.DISABLE_KIT);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);

            // marzo 2012 cambio ciclo
            if (Form1.impulsatore)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);

                if (Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                {
                    // ottimizza comandi stop in comune per tutte le casistiche  rev.3.2.5
                    StopInjectionTest();
                }
            }

            // Only when the licence limit equals OPTI_HEADS is the RPO current set to the table
            // value for pump_rpo_value_off.
            if (Form1.LICENZA_MAX_INIETTORI_UTILIZZABILI == Form1.OPTI_HEADS)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO+Form1.PARAMETER_SEPARATOR+Form1.PumpTestForm.GetRPOFromTable(Form1.pump_rpo_value_off));
            }
        }

        /// <summary>
        /// enable_selection false leaves the operator controls untouched, as in blind test mode.
        /// true re-arms the START TEST button and re-enables the test panel.
        /// </summary>
        public void DISATTIVAZIONE_TEST(bool enable_selection)
        {
            Form1.TESTINCORSO = false;
            Form1.TESTINCORSO_INIETTORE = false;
            FASE_TEST = 0;

            Form1.VELOCITA_SETTATA = 0;
            Form1.PRESSIONE_SETTATA = 0;
            Form1.QUANTOMANCA = 0;

            Form1.AGGIORNA_GRAFICO_INIETTORE = false;

            // All 42 pending one-shot entries are wiped before STOP_MACCHINA runs, so its shutdown
            // commands are queued after the wipe.
            for (int i = 0; i < 42; i++)
                Form1.buffer_oneshot[i] = "";

            this.STOP_MACCHINA();

            // Every list row goes back to the neutral Gainsboro colour, removing any pass or fail
            // highlight.
            for (int i = 0; i < this.listView1.Items.Count; i++)
                this.listView1.Items[i].BackColor = Color.Gainsboro;

            this.statusLabel.Text = "";

            if (enable_selection)
            {
                Form1.InjectorTestForm.button_START_TEST.Text = "START TEST";
                Form1.OPERAZIONE_CORRENTE = Form1.T0_ATTESA_START;
                // The chart is made visible before RefreshTestView runs, so on an MKT3 machine it
                // is hidden again right away.
                this.chart1.Visible = true;
                Form1.QUANTOMANCA = 0;
                this.progressBar1.Value = 0;

                RefreshTestView();

                this.testPanel.Enabled = true;
            } //else blind test mode
        }


        private void RefreshTestView()
        {
            // ToUpper makes the machine name match regardless of case, so "mkt3" also hides the
            // chart and the continue button.
            if (Form1.MACHINE.ToUpper() == "MKT3")
            {
                chart1.Visible = false;
                this.statusLabel.Text = "mute nginx";
                button_continue.Visible = false;
            }
        }



        private void OnSeriesTypeOne(object sender, EventArgs e)
        {
            this.chart1.Series[0].Type = SeriesChartType.Point;

        }



        private void OnSeriesTypeTwo(object sender, EventArgs e)
        {
            this.chart1.Series[0].Type = SeriesChartType.Bubble;

        }

        private void OnSeriesTypeThree(object sender, EventArgs e)
        {
            this.chart1.Series[0].Type = SeriesChartType.Line;

        }


        private void OnSeriesTypeFour(object sender, EventArgs e)
        {
            this.chart1.Series[0].Type = SeriesChartType.StackedColumn;

        }



        private void OnArea3DEnabled(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the first chart area is not a ChartArea3D.
            ChartArea3D area = (ChartArea3D)this.chart1.ChartAreas[0];

            area.Area3DStyle.Enable3D = true;
        }



        private void OnArea3DDisabled(object sender, EventArgs e)
        {
            ChartArea3D area = (ChartArea3D)this.chart1.ChartAreas[0];

            area.Area3DStyle.Enable3D = false;


        }






        /// <summary>
        /// Stores the gap between the nominal and measured flow for the five flow codes, cast to
        /// int, which truncates toward zero. For example, nominal 50.0 minus a measured 47.6 gives
        /// 2.4, stored as 2. A measured 52.6 gives -2.6, stored as -2. The TP codes are not handled
        /// here, and the enabled flags are not changed.
        /// </summary>
        private void AssignFlowDeviation()
        {
            string codice_vale = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodeField;

            if (codice_vale == "VL")
                bosch_VL = (int)(Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE]);

            if (codice_vale == "VE")
                bosch_VE = (int)(Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE]);

            if (codice_vale == "VE2")
                bosch_VE2 = (int)(Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE]);

            if (codice_vale == "LL")
                bosch_LL = (int)(Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE]);

            if (codice_vale == "+")
                bosch_EM = (int)(Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE]);

        }


        /// <summary>
        /// Stores the raw reading under the field named by the current test's CodeField and marks
        /// that field enabled. The string switch is case-sensitive, and any unlisted code leaves
        /// every field unchanged.
        /// </summary>
        private void StoreBoschMeasurement(float valore_corrente)
        {
            string codice_vale = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].CodeField;

            switch (codice_vale)
            {
                case "VL":
                    bosch_VL = valore_corrente;
                    bosch_VL_enabled = true;
                    break;
                case "VE":
                    bosch_VE = valore_corrente;
                    bosch_VE_enabled = true;
                    break;
                case "VE2":
                    bosch_VE2 = valore_corrente;
                    bosch_VE2_enabled = true;
                    break;
                case "LL":
                    bosch_LL = valore_corrente;
                    bosch_LL_enabled = true;
                    break;
                case "+":
                    bosch_EM = valore_corrente;
                    bosch_EM_enabled = true;
                    break;
                case "TP2":
                    bosch_TP2 = valore_corrente;
                    bosch_TP2_enabled = true;
                    break;
                case "TP4":
                    bosch_TP4 = valore_corrente;
                    bosch_TP4_enabled = true;
                    break;
                case "TP6":
                    bosch_TP6 = valore_corrente;
                    bosch_TP6_enabled = true;
                    break;
                case "TP7":
                    bosch_TP7 = valore_corrente;
                    bosch_TP7_enabled = true;
                    break;
                default:
                    break;
            }


        }
    }

}
