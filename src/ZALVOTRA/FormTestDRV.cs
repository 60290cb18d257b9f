/*
 * Runs a set of functionality tests on a DRV unit as small state machines inside a Windows Forms
 * window: a continuity check, plus pump runs "Up" and "Down" at the motor speeds listed in Form1's
 * step tables. caricaTEST_DRV fills the list with one row per test. button1_Click marks the
 * checked rows READY and raises Form1's run flags. Each call to GESTIONE_TESTS_DRV then picks the
 * first READY row and advances its phase method by one step, keeping progress in FASE_TEST between
 * calls. Phases queue device commands through Form1.aggiungicomando_oneshot, wait on flags or the
 * one-shot StepTimer, judge the 69 values in campione, and mark the row done. When no READY row is
 * left, or Stop is pressed, DISATTIVAZIONE_TEST clears the queued commands, stops the machine and
 * resets the shared state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Dundas.Charting.WinControl;

namespace ZALVOTRA
{
    /// <summary>
    /// Progress between calls lives in public fields here and in Form1's static fields, so the
    /// order in which those are set and cleared matters more than any single method.
    /// </summary>
    public class FormTestDRV : Form
    {
        public bool ESEGUI_UP500;
        public bool ESEGUI_UP1000;
        public bool ESEGUI_UP1500;
        public bool ESEGUI_DOWN500;
        public bool ESEGUI_DOWN1000;
        public bool ESEGUI_DOWN1500;
        /// <summary>
        /// Set true on every call of the continuity phase method and set false when that test ends,
        /// so it reads true only while continuity is running.
        /// </summary>
        public bool ESEGUI_CONTINUITA;

        //fasi del test
        public int FASE_TEST = 0;
        public int VELOCITA_DRV = 0;
        /// <summary>
        /// A 1-based index into Form1.testdrv_functionalityup or testdrv_functionalitydown, chosen
        /// by GESTIONE_TESTS_DRV from the row text rather than from the row position.
        /// </summary>
        public int SUBTEST = 0;


        /// <summary>
        /// One entry per list row, in row order: "READY" for a checked row, "NOT SELECTED"
        /// otherwise, and "OK" once the test has run, whether it passed or failed.
        /// </summary>
        public string[] stato_test;
        public string NOME_TEST_DAESEGUIRE = "";
        /// <summary>
        /// Row index of the running test; every phase method uses it to colour the row and write
        /// its result.
        /// </summary>
        public int TESTDRV_DAESEGUIRE = 0;
        /// <summary>
        /// The Up test waits in phase 2 until this becomes true, and phase 0 clears it so a value
        /// left over from an earlier run cannot skip that wait.
        /// </summary>
        public bool pid_saturo = false;
        /// <summary>
        /// Each phase method waits on this before reading campione and clears it afterwards, and
        /// each phase 0 clears it too, so only an acquisition requested by the current test ends
        /// the wait.
        /// </summary>
        public bool campioni_acquisiti = false;
        /// <summary>
        /// Only indices 0 to 68 are read, so the array needs at least 69 entries before a test
        /// reaches its last phase.
        /// </summary>
        public int[] campione;

        public System.Windows.Forms.Timer StepTimer;

        /// <summary>
        /// StepTimer is the designer's timer1: each pause stops it at its first tick, as the STOP
        /// menu item does by hand.
        /// </summary>
        public FormTestDRV()
        {
            InitializeComponent();
            // The phase methods use StepTimer as a pause: they start it, then poll Enabled until
            // the Tick handler has stopped it.
            StepTimer = timer1;
            timer1.Tick += new System.EventHandler(this.STOPToolStripMenuItem_Click_1);
        }

        public void caricaTEST_DRV()
        {

            // Rebuilds the list from nothing, so calling this again drops earlier results and
            // check marks.
            listView1.View = View.Details;
            listView1.Items.Clear();
            listView1.Columns.Clear();

            listView1.Columns.Add("Type Of Test", 643, HorizontalAlignment.Center);
            listView1.Columns.Add("Status", -2, HorizontalAlignment.Center);

            listView1.GridLines = true;



            // Row order is Continuity, then every Up step, then every Down step; stato_test
            // indices follow this same order.
            if (Form1.STEPS_TESTDRV_CONTINUITY > 0)
            {
                listView1.Items.Add("Continuity");
                // Two subitems are added so that SubItems[1] (the Status column) and SubItems[2]
                // both exist; button1_Click writes to both.
                listView1.Items[listView1.Items.Count - 1].SubItems.Add("READY");
                listView1.Items[listView1.Items.Count - 1].SubItems.Add("READY");
            }

            if (Form1.STEPS_TESTDRV_FUNCTIONALITYUP > 0)
            {
                // The step tables are read from index 1 up to and including the step count, so
                // index 0 is never used.
                for (int i = 1; i <= Form1.STEPS_TESTDRV_FUNCTIONALITYUP; i += 1)
                {
                    // The row text becomes the switch key in GESTIONE_TESTS_DRV after ToUpper: a
                    // speed of 1000 gives "Up 1000 RPM", which matches "UP 1000 RPM" and selects
                    // SUBTEST 2.
                    listView1.Items.Add("Up " + Form1.testdrv_functionalityup[i].MotorSpeed.ToString() + " RPM");
                    listView1.Items[listView1.Items.Count - 1].SubItems.Add("READY");
                    listView1.Items[listView1.Items.Count - 1].SubItems.Add("READY");

                }
            }
            if (Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN > 0)
            {
                for (int i = 1; i <= Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN; i += 1)
                {
                    listView1.Items.Add("Down " + Form1.testdrv_functionalitydown[i].MotorSpeed.ToString() + " RPM");
                    listView1.Items[listView1.Items.Count - 1].SubItems.Add("READY");
                    listView1.Items[listView1.Items.Count - 1].SubItems.Add("READY");

                }
            }

        }

        public void GESTIONE_TESTS_DRV()
        {
            // Finds the first row still marked READY. If there is none, the name stays empty and
            // the switch falls to default, which ends the run.
            NOME_TEST_DAESEGUIRE = "";
            for (int i = 0; i < listView1.Items.Count; i += 1)
            {
                if (stato_test[i] == "READY")
                {
                    // The upper-cased first column text is what the switch below compares against.
                    NOME_TEST_DAESEGUIRE = listView1.Items[i].SubItems[0].Text.ToUpper();
                    TESTDRV_DAESEGUIRE = i;
                    break;
                }
            }
            Form1.OPERAZIONE_CORRENTE = "start test " + NOME_TEST_DAESEGUIRE;

            string stringa;

            stringa = NOME_TEST_DAESEGUIRE;

            // Only the seven texts listed here start a test. Any other text, including an Up or
            // Down row whose speed is not 500, 1000 or 1500, ends the whole run through default.
            switch (stringa)
            {
                case "CONTINUITY":

                    SUBTEST = 1;
                    fase_test_ContinuityDRV();
                    return;

                case "UP 500 RPM":

                    SUBTEST = 1;
                    fase_test_UpDRV();
                    return;

                case "UP 1000 RPM":

                    SUBTEST = 2;
                    fase_test_UpDRV();
                    return;

                case "UP 1500 RPM":

                    SUBTEST = 3;
                    fase_test_UpDRV();
                    return;

                case "DOWN 500 RPM":

                    SUBTEST = 1;
                    fase_test_DownDRV();
                    return;

                case "DOWN 1000 RPM":

                    SUBTEST = 2;
                    fase_test_DownDRV();
                    return;

                case "DOWN 1500 RPM":

                    SUBTEST = 3;
                    fase_test_DownDRV();
                    return;

                // Reached when every selected row has been run, because each finished row is
                // marked "OK" and is no longer READY.
                default:
                    DISATTIVAZIONE_TEST();
                    break;

            }


        }


        private void fase_test_ContinuityDRV()
        {
            int fuori_range = 0;

            // Set before the switch, so it is true on every call, including the waiting calls of
            // phase 1.
            ESEGUI_CONTINUITA = true;

            switch (FASE_TEST)
            {
                case 0:
                    listView1.Items[TESTDRV_DAESEGUIRE].BackColor = Color.LightGreen;
                    campioni_acquisiti = false;
                    Form1.aggiungi_comandi_drv = true;
                    chart1.Visible = false;
                    // Phase 0 queues the start and the sample request together, then returns;
                    // phase 1 only waits for the samples.
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_ATTIVA_FUNZ_START_DRV);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_ACQUISIZIONE_CAMPIONI_DRV);
                    FASE_TEST += 1;
                    return;
                case 1:
                    // Returning here leaves FASE_TEST at 1, so each later call checks the flag
                    // again until the samples arrive.
                    if (!campioni_acquisiti)
                    {
                        return;
                    }

                    Form1.rimuovi_comandi_drv = true;
                    campioni_acquisiti = false;

                    // Marks the row as done before the result is known, so GESTIONE_TESTS_DRV
                    // moves on whether the test passes or fails.
                    stato_test[TESTDRV_DAESEGUIRE] = "OK";

                    // Counts samples outside 334 to 689. For example, values 300, 500 and 700 give
                    // two out of range.
                    for (int i = 0; i < 69; i += 1)
                    {
                        if (campione[i] < 334 || campione[i] > 689)
                        {
                            fuori_range += 1;
                        }
                    }

                    // Up to 7 samples out of range still pass; 8 or more fail.
                    if (fuori_range < 8)
                    {
                        listView1.Items[TESTDRV_DAESEGUIRE].SubItems[1].Text = "OK";
                    }
                    else
                    {
                        listView1.Items[TESTDRV_DAESEGUIRE].SubItems[1].Text = "FAIL";
                    }

                    break;
                default:
                    return;

            }
         
           
            // Only reached through the break in case 1; every other path returns earlier, so the
            // row colour, the flag and FASE_TEST are reset only after a completed check.
            listView1.Items[TESTDRV_DAESEGUIRE].BackColor = Color.White;

            ESEGUI_CONTINUITA = false;


            FASE_TEST = 0;

        }


        private void fase_test_UpDRV()
        {
            string valore = "";
            string esito;

            switch (FASE_TEST)
            {
                case 0:
                    listView1.Items[TESTDRV_DAESEGUIRE].BackColor = Color.LightGreen;

                    // The Up test runs with DRVP current "0"; the Down test sends the nominal
                    // current instead.
                    AggiornaCorrenteRegolatoreRPO("0");

                    // The Up test uses the step's MaxPressure as set point, and only Up turns
                    // pressure control on below.
                    Form1.PRESSIONE_SETTATA = Form1.testdrv_functionalityup[SUBTEST].MaxPressure;
                    valore = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + " " + valore);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CONTROLLO_PRESSIONE_ON);

                    Form1.VELOCITA_SETTATA = Form1.testdrv_functionalityup[SUBTEST].MotorSpeed;
                    valore = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + " " + valore);

                    // Only "ABB" takes the first branch; any other inverter value gets the KEB
                    // commands, and the rotation direction is folded into the start command.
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

                    pid_saturo = false;
                    campioni_acquisiti = false;

                    chart1.Visible = false;
                    chart1.Series.Clear();
                    chart1.Series.Add("sensore");
                    chart1.Series["sensore"].ChartType = "Line";
                    chart1.ChartAreas[0].AxisX.Title = "ms";
                    chart1.ChartAreas[0].AxisY.Title = "mA";

                    // Starts a pause of about 690 ms. The Tick handler stops the timer on its
                    // first tick, which is what releases phase 1.
                    StepTimer.Interval = 690;
                    StepTimer.Enabled = true;
                    StepTimer.Start();

                    FASE_TEST += 1;
                    break;
                case 1:
                    // While the pause runs, each call returns here without changing the phase.
                    if (StepTimer.Enabled)
                    {
                        return;
                    }
                    // Set only after the pause, so Form1 starts adding DRV commands once the motor
                    // and pressure commands have had time to act.
                    Form1.aggiungi_comandi_drv = true;
                    FASE_TEST += 1;
                    break;
                case 2:
                    if (!pid_saturo)
                    {
                        return;
                    }
                    // Sampling is requested only after pid_saturo has become true.
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_ACQUISIZIONE_CAMPIONI_DRV);
                    FASE_TEST += 1;
                    break;
                case 3:
                    if (!campioni_acquisiti)
                    {
                        return;
                    }

                    chart1.Visible = true;
                    Form1.rimuovi_comandi_drv = true;

                    esito = "OK";
                    // Plots the 69 samples at 67 ms spacing: i = 68 is placed at x = 4556 ms. At
                    // the same time, any sample of 691 or more makes the test fail.
                    for (int i = 0; i < 69; i += 1)
                    {
                        chart1.Series["sensore"].Points.AddXY((double)(i * 67F), (double)campione[i]);
                        chart1.ChartAreas[0].AxisY.Maximum = 46;
                        if (campione[i] >= 691)
                        {
                            esito = "FAIL";
                        }
                    }

                    campioni_acquisiti = false;
                    // Marks the row done; esito holds the pass or fail shown in the Status column.
                    stato_test[TESTDRV_DAESEGUIRE] = "OK";

                    listView1.Items[TESTDRV_DAESEGUIRE].SubItems[1].Text = esito;
                    listView1.Items[TESTDRV_DAESEGUIRE].BackColor = Color.White;

                    FASE_TEST = 0;
                    break;
                default:
                    return;
            }
        }


        private void fase_test_DownDRV()
        {
            string valore = "";

            switch (FASE_TEST)
            {
                case 0:
                    listView1.Items[TESTDRV_DAESEGUIRE].BackColor = Color.LightGreen;

                    // ToString("0") sends the nominal current as a whole number, so 1.6 is sent as
                    // "2".
                    AggiornaCorrenteRegolatoreRPO(Form1.datidrv.NominalCurrent.ToString("0"));

                    // The Down test starts from the step's InitialPressure and, unlike Up, does
                    // not send the pressure-control-on command.
                    Form1.PRESSIONE_SETTATA = Form1.testdrv_functionalitydown[SUBTEST].InitialPressure;
                    valore = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + " " + valore);

                    Form1.VELOCITA_SETTATA = Form1.testdrv_functionalitydown[SUBTEST].MotorSpeed;
                    valore = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + " " + valore);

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

                    // Stays true until STOP_MACCHINA clears it, which happens when the run ends or
                    // Stop is pressed.
                    Form1.partenza_pid = true;
                    Form1.tick5sec = 0;
                    campioni_acquisiti = false;

                    chart1.Visible = false;
                    chart1.Series.Clear();
                    chart1.Series.Add("sensore");
                    chart1.Series["sensore"].ChartType = "Line";
                    chart1.ChartAreas[0].AxisX.Title = "ms";
                    chart1.ChartAreas[0].AxisY.Title = "mA";
                    chart1.ChartAreas[0].AxisY.Maximum = 46;

                    StepTimer.Interval = 690;
                    StepTimer.Enabled = true;
                    StepTimer.Start();

                    FASE_TEST += 1;
                    break;
                case 1:
                    if (StepTimer.Enabled)
                    {
                        return;
                    }
                    Form1.aggiungi_comandi_drv = true;
                    FASE_TEST += 1;
                    break;
                case 2:
                    // Waits until the pressure is within 20 of the set point: with a set point of
                    // 300 this returns until the reading is at least 280.
                    if (Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA - 20)
                    {
                        return;
                    }
                    // A second pause of about 690 ms after the pressure is reached, so that
                    // sampling starts only once the pressure has had time to settle.
                    StepTimer.Interval = 690;
                    StepTimer.Enabled = true;
                    StepTimer.Start();
                    FASE_TEST += 1;
                    break;
                case 3:
                    if (StepTimer.Enabled)
                    {
                        return;
                    }
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_ACQUISIZIONE_CAMPIONI_DRV);
                    FASE_TEST += 1;
                    break;
                case 4:
                    if (!campioni_acquisiti)
                    {
                        return;
                    }

                    Form1.rimuovi_comandi_drv = true;

                    // The Down samples are only plotted; the pass or fail result comes from a
                    // single sample below.
                    for (int i = 0; i < 69; i += 1)
                    {
                        chart1.Series["sensore"].Points.AddXY((double)(i * 67F), (double)campione[i]);
                    }

                    campioni_acquisiti = false;
                    stato_test[TESTDRV_DAESEGUIRE] = "OK";

                    // The result rests on sample 67 alone: below 321 passes, 321 or more fails.
                    if (campione[67] < 321)
                    {
                        listView1.Items[TESTDRV_DAESEGUIRE].SubItems[1].Text = "OK";
                    }
                    else
                    {
                        listView1.Items[TESTDRV_DAESEGUIRE].SubItems[1].Text = "FAIL";
                    }

                    listView1.Items[TESTDRV_DAESEGUIRE].BackColor = Color.White;

                    FASE_TEST = 0;
                    break;
                default:
                    return;
            }
        }


        private void button1_Click(object sender, System.EventArgs e)
        {
            // A second press while a run is in progress stops it: PID start is cleared first, then
            // DISATTIVAZIONE_TEST stops the machine.
            if (Form1.TESTINCORSO)
            {
                Form1.partenza_pid = false;
                button1.Text = "START TEST";
                DISATTIVAZIONE_TEST();
                return;
            }

            for (int i = 0; i < listView1.Items.Count; i += 1)
            {
                // Clears the old results from both subitems, so a new run starts with a blank
                // Status column.
                listView1.Items[i].SubItems[1].Text = "";
                listView1.Items[i].SubItems[2].Text = "";
            }

            // A new array sized to the current rows, so a row count changed by caricaTEST_DRV is
            // picked up on each start.
            stato_test = new string[listView1.Items.Count];
            for (int i = 0; i < listView1.Items.Count; i += 1)
            {
                if (listView1.Items[i].Checked)
                {
                    stato_test[i] = "READY";
                }
                else
                {
                    stato_test[i] = "NOT SELECTED";
                }
            }

            // No phase method is called here; the run only begins once GESTIONE_TESTS_DRV is
            // called after these flags are set.
            Form1.TESTINCORSO = true;
            Form1.TESTINCORSO_DRV = true;
            button1.Text = "STOP TEST";
            Form1.accendi_pompa = true;
        }


        private void AggiornaCorrenteRegolatoreRPO(string corrente)
        {
            // GMP265 and X3G 534 get both the DRVP current and the RPO regulator current; X3 534
            // gets only the DRVP current. Any other equipment gets neither command.
            if (Form1.datipompa.PumpEquipment == "GMP265")
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + " " + corrente);

                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + " " + Form1.datipompa.I_RegulatorCurrentForInjTests);
            }
            else
            {
                if (Form1.datipompa.PumpEquipment == "X3G 534")
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + " " + corrente);

                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + " " + Form1.datipompa.I_RegulatorCurrentForInjTests);

                }
                else if (Form1.datipompa.PumpEquipment == "X3 534")
                {

                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + " " + corrente);

                }



            }


        }



        public void DISATTIVAZIONE_TEST()
        {

            // Clears entries 0 to 41 of the one-shot buffer first, so the stop commands queued by
            // STOP_MACCHINA afterwards are not wiped out with the pending test commands.
            for (int i = 0; i < 42; i += 1)
            {
                Form1.buffer_oneshot[i] = "";
            }
            Form1.QUANTOMANCA = 0;
            STOP_MACCHINA();
            Form1.TESTINCORSO = false;
            Form1.TESTINCORSO_DRV = false;
            Form1.OPERAZIONE_CORRENTE = "no tests";
            FASE_TEST = 0;
            // Leaves the chart in front and visible after a run, since the Continuity and Up
            // phases hide it while they work.
            chart1.BringToFront();
            button1.Text = "START TEST";
            Form1.AGGIORNA_GRAFICO_POMPA = false;
            chart1.Visible = true;
            Form1.PRESSIONE_SETTATA = 0;
            Form1.VELOCITA_SETTATA = 0;
            // stato_test and the row colours are left as they are, so a stopped run shows the
            // status reached so far.
            NOME_TEST_DAESEGUIRE = "";

        }

        public void STOP_MACCHINA()
        {
            Form1.tick5sec = 0;
            String tensionebyte = "";

            // Cleared before the reset commands are queued, matching the true value the Down test
            // sets in its phase 0.
            Form1.partenza_pid = false;

            Form1.aggiungicomando_oneshot(Form1.comando.SET_RESET_PID);

            Form1.aggiungicomando_oneshot(Form1.comando.SET_RESET_FUNZ_RETE);

            Form1.aggiungicomando_oneshot(Form1.comando.SET_DISABILITAZIONE_REGOLATORI);

            // Speed 0 is run through the same conversion as a test speed, so the inverter gets a
            // zero-speed value in its own scale.
            tensionebyte = Form1.calcola_velocita(0);
            Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + " " + tensionebyte);

            if (Form1.INVERTER_UTILIZZATO == "ABB")
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_ABB);
            }
            else
            {
                // The KEB branch queues both stop commands, so the stop does not depend on the
                // pump's rotation direction.
                Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_KEB_RIGHT);

                Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_KEB_LEFT);
            }
            Form1.disattiva_vacuum = true;
        }


        #region delegati chart1

        void ToolStripMenuItem4_Click(object sender, System.EventArgs e)
        {
            // Series[0] is the designer's series until a test runs, then the "sensore" series that
            // phase 0 rebuilds.
            chart1.Series[0].Type = SeriesChartType.Pie;

        }
        void ToolStripMenuItem5_Click(object sender, System.EventArgs e)
        {
            chart1.Series[0].Type = SeriesChartType.Bar;
        }
        void ToolStripMenuItem6_Click(object sender, System.EventArgs e)
        {
            chart1.Series[0].Type = SeriesChartType.Line;
        }
        void ToolStripMenuItem7_Click(object sender, System.EventArgs e)
        {
            chart1.Series[0].Type = SeriesChartType.Column;
        }


        void RUOTAXPIUTOOLStripMenuItem_Click(object sender, System.EventArgs e)
        {

            // Tilts in steps of 10 only while the result stays in 0 to 90: starting from the
            // designer's XAngle 5 it climbs to 85, and another +10 (giving 95) is refused.
            if (chart1.Visible == true)
            {
                if (chart1.ChartAreas[0].Area3DStyle.XAngle + 10 <= 90)
                {
                    chart1.ChartAreas[0].Area3DStyle.XAngle += 10;
                }
            }

        }
        void RUSOTAXMENOTOOLStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (chart1.Visible == true)
            {
                // From 5, a -10 step would give -5, so the angle stays at 5.
                if (chart1.ChartAreas[0].Area3DStyle.XAngle - 10 >= 0)
                {
                    chart1.ChartAreas[0].Area3DStyle.XAngle -= 10;
                }
            }

        }
        void RUOTAYPIUTOOLStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (chart1.Visible == true)
            {
                if (chart1.ChartAreas[0].Area3DStyle.YAngle + 10 <= 90)
                {
                    chart1.ChartAreas[0].Area3DStyle.YAngle += 10;
                }
            }
        }
        void RUOTAYMENOTOOLStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (chart1.Visible == true)
            {
                if (chart1.ChartAreas[0].Area3DStyle.YAngle - 10 >= 0)
                {
                    chart1.ChartAreas[0].Area3DStyle.YAngle -= 10;
                }
            }
        }


        void DRAWGRAPH3DToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            chart1.ChartAreas[0].Area3DStyle.Enable3D = true;
        }
        void DRAWGRAPH2DToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            chart1.ChartAreas[0].Area3DStyle.Enable3D = false;
        }
        void STOPToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            // Called by the menu and by every timer tick, so each start of StepTimer gives exactly
            // one tick before it stops.
            StepTimer.Stop();
            StepTimer.Enabled = false;
        }

        #endregion
        private void listView1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // Unchecks every other row while a row's check changes, so choosing a test clears the
            // check mark of the previously chosen one.
            for (int x = 0; x < listView1.Items.Count; x++)
            {
                if (x != e.Index)
                {
                    listView1.Items[x].Checked = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: the chart is placed over the list and has a context menu wired to the
        /// handlers above, and the list uses check boxes and runs listView1_ItemCheck when a check
        /// changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series series1 = new Dundas.Charting.WinControl.Series();
            Dundas.Charting.WinControl.DataPoint dataPoint1 = new Dundas.Charting.WinControl.DataPoint(0, 1);
            Dundas.Charting.WinControl.DataPoint dataPoint2 = new Dundas.Charting.WinControl.DataPoint(1, 29);
            Dundas.Charting.WinControl.DataPoint dataPoint3 = new Dundas.Charting.WinControl.DataPoint(24, 48);
            Dundas.Charting.WinControl.DataPoint dataPoint4 = new Dundas.Charting.WinControl.DataPoint(35, 49);
            Dundas.Charting.WinControl.DataPoint dataPoint5 = new Dundas.Charting.WinControl.DataPoint(37, 2);
            Dundas.Charting.WinControl.Title title1 = new Dundas.Charting.WinControl.Title();
            this.panel_main = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.chart1 = new Dundas.Charting.WinControl.Chart();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_main
            // 
            this.panel_main.BackColor = System.Drawing.Color.Black;
            this.panel_main.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel_main.Controls.Add(this.pictureBox2);
            this.panel_main.Controls.Add(this.pictureBox3);
            this.panel_main.Controls.Add(this.listView1);
            this.panel_main.Controls.Add(this.label1);
            this.panel_main.Controls.Add(this.label16);
            this.panel_main.Controls.Add(this.button1);
            this.panel_main.Controls.Add(this.chart1);
            this.panel_main.Location = new System.Drawing.Point(0, 0);
            this.panel_main.Name = "Panel_ID";
            this.panel_main.Size = new System.Drawing.Size(693, 260);
            this.panel_main.TabIndex = 3;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::ZALVOTRA.Properties.Resources.cornice_grigia_vert;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox2.Location = new System.Drawing.Point(626, -1);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(10, 260);
            this.pictureBox2.TabIndex = 290;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.BackgroundImage = global::ZALVOTRA.Properties.Resources.cornice_grigia;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox3.Location = new System.Drawing.Point(0, 46);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(700, 9);
            this.pictureBox3.TabIndex = 138;
            this.pictureBox3.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.CheckBoxes = true;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(7, 18);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(575, 523);
            this.listView1.TabIndex = 274;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.SlateBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(639, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(451, 16);
            this.label1.TabIndex = 275;
            this.label1.Text = "";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.SlateBlue;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(1, 1);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(464, 16);
            this.label16.TabIndex = 280;
            this.label16.Text = "FUNCTIONALITY TESTS";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(76, 228);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(142, 16);
            this.button1.TabIndex = 168;
            this.button1.Text = "START TEST";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // chart1
            // 
            this.chart1.AlwaysRecreateHotregions = true;
            this.chart1.BackColor = System.Drawing.Color.Black;
            chartArea1.Area3DStyle.Enable3D = true;
            chartArea1.Area3DStyle.Light = Dundas.Charting.WinControl.LightStyle.Realistic;
            chartArea1.Area3DStyle.WallWidth = 10;
            chartArea1.Area3DStyle.XAngle = 5;
            chartArea1.AxisX.LabelsAutoFit = false;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisX.LabelStyle.FontColor = System.Drawing.Color.White;
            chartArea1.AxisX.LabelStyle.Format = "0.#";
            chartArea1.AxisX.Margin = false;
            chartArea1.AxisX.TitleColor = System.Drawing.Color.White;
            chartArea1.AxisY.LabelsAutoFit = false;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.LabelStyle.FontColor = System.Drawing.Color.White;
            chartArea1.AxisY.TitleColor = System.Drawing.Color.White;
            chartArea1.BorderColor = System.Drawing.Color.Empty;
            chartArea1.Name = "risposta";
            this.chart1.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "risposta";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(450, 18);
            this.chart1.Name = "chart1";
            this.chart1.Palette = Dundas.Charting.WinControl.ChartColorPalette.Excel;
            series1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(3)))), ((int)(((byte)(3)))), ((int)(((byte)(3)))));
            series1.ChartType = "SplineArea";
            series1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            series1.FontColor = System.Drawing.Color.White;
            series1.Name = "sensore";
            series1.PaletteCustomColors = new System.Drawing.Color[0];
            series1.Points.Add(dataPoint1);
            series1.Points.Add(dataPoint2);
            series1.Points.Add(dataPoint3);
            series1.Points.Add(dataPoint4);
            series1.Points.Add(dataPoint5);
            series1.ShadowOffset = 1;
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(693, 346);
            this.chart1.TabIndex = 294;
            this.chart1.Text = "chart1";
            title1.Color = System.Drawing.Color.Transparent;
            title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title1.Name = "Title1";
            this.chart1.Titles.Add(title1);
            this.chart1.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.chart1.ContextMenuStrip.Items.Add("PIE", null, new System.EventHandler(this.ToolStripMenuItem4_Click));
            this.chart1.ContextMenuStrip.Items.Add("BAR", null, new System.EventHandler(this.ToolStripMenuItem5_Click));
            this.chart1.ContextMenuStrip.Items.Add("LINE", null, new System.EventHandler(this.ToolStripMenuItem6_Click));
            this.chart1.ContextMenuStrip.Items.Add("COLUMN", null, new System.EventHandler(this.ToolStripMenuItem7_Click));
            this.chart1.ContextMenuStrip.Items.Add("RUOTA X +", null, new System.EventHandler(this.RUOTAXPIUTOOLStripMenuItem_Click));
            this.chart1.ContextMenuStrip.Items.Add("RUOTA X -", null, new System.EventHandler(this.RUSOTAXMENOTOOLStripMenuItem_Click));
            this.chart1.ContextMenuStrip.Items.Add("RUOTA Y +", null, new System.EventHandler(this.RUOTAYPIUTOOLStripMenuItem_Click));
            this.chart1.ContextMenuStrip.Items.Add("RUOTA Y -", null, new System.EventHandler(this.RUOTAYMENOTOOLStripMenuItem_Click));
            this.chart1.ContextMenuStrip.Items.Add("DRAW GRAPH 3D", null, new System.EventHandler(this.DRAWGRAPH3DToolStripMenuItem_Click));
            this.chart1.ContextMenuStrip.Items.Add("DRAW GRAPH 2D", null, new System.EventHandler(this.DRAWGRAPH2DToolStripMenuItem_Click));
            this.chart1.ContextMenuStrip.Items.Add("STOP", null, new System.EventHandler(this.STOPToolStripMenuItem_Click_1));
            // 
            // FormTestDRV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(14F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 333);
            this.Controls.Add(this.panel_main);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTestDRV";
            this.Text = "[ZALVOTRA v 5.0.1.3] FUNCTIONALITY TESTS";
            this.panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Panel panel_main;
        /// <summary>
        /// Created with the components container, so Dispose releases it along with the context
        /// menu.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listView1;
        public System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox pictureBox3;
        public System.Windows.Forms.Label label16;
        public Dundas.Charting.WinControl.Chart chart1;
        private System.Windows.Forms.PictureBox pictureBox2;

    }
}
