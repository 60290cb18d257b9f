/*
 * Builds and queues the bench setpoints for an injector test, and handles starting, stopping and
 * bookkeeping around it. ApplyVelocityAndPressure is the central step: it rejects pressures above
 * Form1.MAX_BAR, queues rotation, regulator current (through ApplyPumpCurrentCommands), inverter
 * speed and motor start, then ramps or directly sets the pressure, flags vacuum, valves and PID
 * start, and restarts the progress countdown. INVIA_VALORI_PWM looks up trigger timing in
 * Form1.sogliola and arms the coder. ConfirmAndStopTest asks the operator, then either returns to
 * standby or sets the test-in-progress flags and phase counters. All of them share state through
 * static fields on Form1 and one-shot commands queued with Form1.aggiungicomando_oneshot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Win32;
using log4net;
using System.Management;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Chooses the regulator current commands from the pump equipment string. Each command is a
        /// command code, a StringVault separator and a value formatted with Form1.NumberFormat. An
        /// equipment value that matches none of the three compared strings queues no regulator
        /// command in the first block. The pressure-control check at the end still runs.
        /// </summary>
        private void ApplyPumpCurrentCommands()
        {
            // FilterString is applied to the driver nominal current text, which is only used in
            // the DRVP command at the end.
            string correnteDriver = FilterString(Form1.datidrv.NominalCurrent.ToString());
            string equipaggiamento = Form1.datipompa.PumpEquipment;

            if (equipaggiamento == StringVault.GetString(46443))
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + StringVault.GetString(46493) + Convert.ToString(Form1.datipompa.I_RegulatorCurrentForInjTests, Form1.NumberFormat));
            }
            else if (equipaggiamento == StringVault.GetString(46462))
            {
                // For this equipment, an RPO value taken from the pump test table replaces the
                // per-test regulator current when Form1.pump_rpo_value is non-empty and either the
                // bench is an evolution bench or the license limit equals the constant. Both of
                // those branches queue the same command. In every other case the configured
                // current is used.
                if (Form1.bench_evolution && Form1.pump_rpo_value != "")
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + StringVault.GetString(46493) + Form1.PumpTestForm.GetRPOFromTable(Form1.pump_rpo_value));
                }
                else if (Form1.LICENZA_MAX_INIETTORI_UTILIZZABILI == IntConstants.cvd(608) && Form1.pump_rpo_value != "")
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + StringVault.GetString(46493) + Form1.PumpTestForm.GetRPOFromTable(Form1.pump_rpo_value));
                }
                else
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + StringVault.GetString(46493) + Convert.ToString(Form1.datipompa.I_RegulatorCurrentForInjTests, Form1.NumberFormat));
                }
            }
            else if (equipaggiamento == StringVault.GetString(46476))
            {
                // This equipment queues two commands: the first regulator current goes to DRVP and
                // the second goes to RPO.
                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + StringVault.GetString(46493) + Convert.ToString(Form1.datipompa.I_RegulatorCurrentForInjTests, Form1.NumberFormat));
                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + StringVault.GetString(46493) + Convert.ToString(Form1.datipompa.II_RegulatorCurrentForInjTests, Form1.NumberFormat));
            }

            // This check is independent of the equipment branch. A DRVP command carrying the
            // driver current can therefore be queued after one already queued above.
            if (Form1.datipompa.PressureControl == StringVault.GetString(46495))
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + StringVault.GetString(46493) + correnteDriver);
            }
        }
        /// <summary>
        /// Picks trigger delays and an offset for the coder by matching marca and the test pressure
        /// in the first 100 entries of Form1.sogliola, then arms the coder through vialibera_coder
        /// and fase_coder. Matching against sogliola[i].test is case-sensitive. The only exception
        /// is "RPO", which is recognised in any case and replaced by a table key.
        /// </summary>
        public void INVIA_VALORI_PWM(string marca, int pressione_test)
        {
            if (marca.ToUpper() == "RPO")
            {
                // Injector CodeType "1" or "2" selects the "COMPLETO" rows; any other code type
                // selects "TABELLA".
                if (Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "1"
                    || Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "2")
                {
                    marca = "COMPLETO";
                    Form1.PrintLog("RPO SPECIAL INJECTOR CODE");
                }
                else
                {
                    marca = "TABELLA";
                    Form1.PrintLog("STANDARD INJECTOR CODE");
                }
            }


            // The first matching entry wins and returns at once. Every non-matching entry before
            // it writes the default triggers, offset and coder flags. If none of the 100 entries
            // match, the defaults stay and the coder is still armed.
            for (int i = 0; i < 100; i++)
            {
                if (Form1.sogliola[i].test == marca && Form1.sogliola[i].pressione == pressione_test)
                {
                    Form1.TRIGGER_DA_INVIARE = Form1.sogliola[i].trigger;
                    Form1.TRIGGER2_DA_INVIARE = Form1.sogliola[i].trigger2;
                    Form1.Conn_C3I.ada = Form1.sogliola[i].offset;
                    Form1.vialibera_coder = true;
                    Form1.fase_coder = StringVault.GetString(46575);
                    Form1.PrintLog("CODER ENABLED. TRIGGER 1/TRIGGER2= " + Form1.TRIGGER_DA_INVIARE + " μsec / " + Form1.TRIGGER2_DA_INVIARE);
                    return;
                }
                else
                {
                    Form1.TRIGGER_DA_INVIARE = IntConstants.cvd(736);
                    Form1.TRIGGER2_DA_INVIARE = IntConstants.cvd(736);
                    Form1.Conn_C3I.ada = IntConstants.cvd(12);
                    Form1.vialibera_coder = true;
                    Form1.fase_coder = StringVault.GetString(46575);
                    Form1.PrintLog("TriggerDelay = " + Form1.TRIGGER_DA_INVIARE + " μsec / " + Form1.TRIGGER2_DA_INVIARE);
                }
            }
        }
        /// <summary>
        /// Order matters: the MAX_BAR guard runs before any command is queued, so an over-limit
        /// request only deactivates the test, clears procedi_col_test and shows the message. A
        /// pressure equal to MAX_BAR is accepted. Speed and motor commands are queued before the
        /// pressure logic, and the progress countdown is restarted last.
        /// </summary>
        private void ApplyVelocityAndPressure(int VELOCITAMOTORE, int PRESSIONEMOTORE, int QUANTI_SEC_AZZERA_FLOW)
        {
            if (PRESSIONEMOTORE > Form1.MAX_BAR)
            {
                DISATTIVAZIONE_TEST(true);
                this.procedi_col_test = false;
                MessageBox.Show(StringVault.GetString(46131) + Form1.MAX_BAR.ToString() + StringVault.GetString(46181));
                return;
            }

            #region gestione velocità e pressione
            // On NAPOLI and NAPOLI EVOLUTION machines (compared in upper case), no rotation,
            // current, speed or start command is queued. Only the pressure, vacuum, valve and PID
            // steps below run.
            if (Form1.MACHINE.ToUpper() != "NAPOLI" && Form1.MACHINE.ToUpper() != "NAPOLI EVOLUTION")
            {
                //GESTIONE MODIFICA VELOCITA'
                if (Form1.INVERTER_UTILIZZATO == "ABB")
                {
                    // The ABB rotation direction is queued before the start command. Any direction
                    // other than "COUNTERCLOCKWISE" (any case) is treated as clockwise.
                    if (Form1.datipompa.PumpDirection.ToUpper() == "COUNTERCLOCKWISE")
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_SINISTRA_ABB);
                    }
                    else
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_DESTRA_ABB);
                    }
                }

                if (Form1.MACHINE.ToUpper() != "NAPOLI")
                    ApplyPumpCurrentCommands();

                // The speed is stored on Form1 first, then converted by calcola_velocita into the
                // inverter value sent after a space.
                Form1.VELOCITA_SETTATA = VELOCITAMOTORE;
                string valore_velocita_inverter = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + " " + valore_velocita_inverter);
                // Evolution benches use a single pump start command. Other benches start through
                // ABB, or through KEB left or right using the same direction test as above.
                if (Form1.bench_evolution)
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_START_PUMP_CR);
                }
                else
                {
                    if (Form1.INVERTER_UTILIZZATO == "ABB")
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_ABB);
                    }
                    else
                    {
                        if (Form1.datipompa.PumpDirection.ToUpper() == "COUNTERCLOCKWISE")
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_LEFT);
                        }
                        else
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_RIGHT);
                        }
                    }
                }
            }

            Form1.PRESSIONE_SETTATA = PRESSIONEMOTORE;

            // PressureSettled is cleared on both branches. The actual pressure counts as close
            // when it lies strictly within 1 bar of the setpoint: for a setpoint of 100, 100.5
            // passes and 101 does not. When it is close, no pressure command is sent at all.
            // Otherwise piloting stops and a ramp starts.
            if (PressureSettled)
            {
                if (Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA - 1
                    &&
                    Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA + 1
                    )
                {
                    PressureSettled = false;
                }
                else
                {
                    SetPilotingActive(false);
                    // The injection test is stopped only when no pulse generator is in use and the
                    // piezo board channel is the injector under test.
                    if (!Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE) StopInjectionTest();

                    // Ramp arguments depend on the setpoint. Up to 40, all three are the setpoint.
                    // Up to 80, the middle one is 40. Above 80, the middle is 40 and the last is
                    // half the setpoint, e.g. 150 gives (150, 40, 75).
                    if (Form1.PRESSIONE_SETTATA <= 40) { Form1.StartRampPressure(Form1.PRESSIONE_SETTATA, Form1.PRESSIONE_SETTATA, Form1.PRESSIONE_SETTATA); }
                    else if (Form1.PRESSIONE_SETTATA <= 80) { Form1.StartRampPressure(Form1.PRESSIONE_SETTATA, 40, Form1.PRESSIONE_SETTATA); }
                    else { Form1.StartRampPressure(Form1.PRESSIONE_SETTATA, 40, Form1.PRESSIONE_SETTATA / 2); }
                    PressureSettled = false;
                }
            }
            else
            {
                // Without a pending settle, the setpoint is converted by calcola_pressione and
                // sent directly as a pressure command.
                string valore_pressione = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + " " + valore_pressione);
            }

            // Only one of the two vacuum request flags is raised per call, and neither is cleared
            // here.
            if (IMPOSTAZIONE_DEFAULT_VACUUM)
                Form1.setta_vacuum_on = true;
            else
                Form1.setta_vacuum_off = true;

            SetSolenoidValves();

            // A PID start is requested only when the PID is not already active. Resetting tick5sec
            // restarts its five-second count.
            if (!Form1.pid_gia_attivato)
            {
                Form1.partenza_pid = true;
                Form1.tick5sec = 0;
            }
            #endregion

            // The flow-zeroing countdown in seconds also becomes the progress bar range. The value
            // is reset to 0 so the bar starts empty.
            Form1.QUANTOMANCA = QUANTI_SEC_AZZERA_FLOW;
            this.progressBar1.Value = 0;
            this.progressBar1.Maximum = Form1.QUANTOMANCA;
        }
        /// <summary>
        /// The test is deactivated before the question is asked, in a message chosen by
        /// Form1.LINGUA. On No, the button goes back to START TEST, every row is marked NOT TESTED
        /// and standby is left. On Yes, the test is deactivated again with false, the kit command
        /// is queued, and the sequence is primed at phase 1, step 0 with the button reading STOP
        /// TEST.
        /// </summary>
        private void ConfirmAndStopTest()
        {
            string messaggio = "";

            this.DISATTIVAZIONE_TEST(true);

            string lingua = Form1.LINGUA;
            if (lingua == StringVault.GetString(46213))
            {
                messaggio = StringVault.GetString(46217);
            }
            else
            {
                messaggio = StringVault.GetString(46243);
            }

            FormYesNo richiesta = new FormYesNo();
            richiesta.label1.Text = messaggio;
            richiesta.ShowDialog();
            // The answer is read from the static Form1.PREMUTO_YES after the modal dialog closes,
            // not from the ShowDialog return value.
            if (Form1.PREMUTO_YES == false)
            {
                this.button_START_TEST.Text = "START TEST";
                // stato_test is indexed by result-view row, so it needs at least as many entries
                // as listView1 has rows.
                for (int i = 0; i < this.listView1.Items.Count; i++)
                {
                    this.stato_test[i] = "NOT TESTED";
                }
                this.STATO_STANDBY = false;
                return;
            }
            else
            {
                this.STATO_STANDBY = false;

                this.DISATTIVAZIONE_TEST(false);

                // The kit is enabled only on an evolution bench whose injector has G3P_Kit "1".
                // Every other case queues DISABLE_KIT.
                if (Form1.bench_evolution && Form1.datiiniettore[INIETTORE_DA_TESTARE].G3P_Kit == "1")
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.ENABLE_KIT);
                }
                else
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.DISABLE_KIT);
                }
                this.label_time.Focus();
                this.button_START_TEST.Text = "STOP TEST";
                Form1.pid_gia_attivato = false;
                Form1.TESTINCORSO = true;
                Form1.TESTINCORSO_INIETTORE = true;
                Form1.accendi_pompa = true;
                this.procedi_col_test = false;
                this.button_continue.Visible = false;
                // Phase 1, step 0 restarts the test sequence from its beginning. The in-progress
                // flags are set both before and after this.
                this.FASE_TEST = 1;
                this.STEP_ATTUALE = 0;
                Form1.TESTINCORSO_INIETTORE = true;
                Form1.TESTINCORSO = true;
                return;
            }
        }
        /// <summary>
        /// Rebuilds columns and rows from scratch. Rows follow the checked items of lists 1 to 6 in
        /// that order, each with five cells. The first cell is the slot number, which the test
        /// start and GESTIONE_TESTS_INIETTORE read back as the injector to test.
        /// </summary>
        private void PopulateResultsView()
        {
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.GridLines = true;
            this.listView1.Columns.Clear();
            this.listView1.Items.Clear();
            this.listView1.Columns.Add("Stroke [mm]", 39, System.Windows.Forms.HorizontalAlignment.Left);
            this.listView1.Columns.Add("SPRAY NUMBER", 72, System.Windows.Forms.HorizontalAlignment.Left);
            this.listView1.Columns.Add(" ", 24, System.Windows.Forms.HorizontalAlignment.Center);
            this.listView1.Columns.Add(" ", 84, System.Windows.Forms.HorizontalAlignment.Center);
            this.listView1.Columns.Add("Phases", 84, System.Windows.Forms.HorizontalAlignment.Center);
            // The six loops differ only in source list and slot text "1" to "6". Each loop appends
            // a row and fills its subitems through the last index, Count - 1.
            for (int i = 0; i < this.listBox_test1.Items.Count; i++)
            {
                if (this.listBox_test1.GetItemChecked(i))
                {
                    this.listView1.Items.Add("1");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(this.listBox_test1.Items[i].ToString());
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                }
            }
            for (int i = 0; i < this.listBox_test2.Items.Count; i++)
            {
                if (this.listBox_test2.GetItemChecked(i))
                {
                    this.listView1.Items.Add("2");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(this.listBox_test2.Items[i].ToString());
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                }
            }
            for (int i = 0; i < this.listBox_test3.Items.Count; i++)
            {
                if (this.listBox_test3.GetItemChecked(i))
                {
                    this.listView1.Items.Add("3");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(this.listBox_test3.Items[i].ToString());
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                }
            }
            for (int i = 0; i < this.listBox_test4.Items.Count; i++)
            {
                if (this.listBox_test4.GetItemChecked(i))
                {
                    this.listView1.Items.Add("4");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(this.listBox_test4.Items[i].ToString());
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                }
            }

            for (int i = 0; i < this.listBox_test5.Items.Count; i++)
            {
                if (this.listBox_test5.GetItemChecked(i))
                {
                    this.listView1.Items.Add("5");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(this.listBox_test5.Items[i].ToString());
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                }
            }
            for (int i = 0; i < this.listBox_test6.Items.Count; i++)
            {
                if (this.listBox_test6.GetItemChecked(i))
                {
                    this.listView1.Items.Add("6");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(this.listBox_test6.Items[i].ToString());
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                    this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add("NOT EXECUTED");
                }
            }
        }

        /// <summary>
        /// While no test is running, each tick rebuilds the view, so changes to checked items
        /// appear. Any result text in the rows is reset to NOT EXECUTED until TESTINCORSO becomes
        /// true.
        /// </summary>
        private void OnTestTick(object sender, EventArgs e)
        {
            if (!Form1.TESTINCORSO)
            {
                PopulateResultsView();
            }
        }

        /// <summary>
        /// Returns true in several cases: when coding is off for this injector, when the tolerance
        /// is below the threshold, when there are no stroke samples, or when an exception occurs.
        /// Otherwise, both max minus average and average minus min must be strictly below
        /// StrokeTolerance. Example: average 10, tolerance 2, max 11.9, min 8.5 gives true; max 12
        /// gives a difference of 2, which fails. On failure, Form1.RemoveOldSample is called before
        /// returning false.
        /// </summary>
        private bool IsStrokeStable()
        {
            if (!CODIFICA_INJ[INIETTORE_DA_TESTARE])
                return true;

            if (!(StrokeTolerance >= IntConstants.dfj(40)))
                return true;

            try
            {
                List<double> pressioni = Form1.GetListStroke();
                // The average comes from GetAverageStroke, not from the list just read, so the two
                // come from separate calls.
                double studiaQuesta = GetAverageStroke();
                if (pressioni.Count <= 0)
                {
                    return true;
                }
                if (!(pressioni.Max() - studiaQuesta < StrokeTolerance))
                {
                    Form1.RemoveOldSample();
                    return false;
                }
                if (!(studiaQuesta - pressioni.Min() < StrokeTolerance))
                {
                    Form1.RemoveOldSample();
                    return false;
                }
                return true;
            }
            catch (Exception es)
            {
                // Any exception is logged and treated as stable, so the test is not held back by a
                // failed check.
                Form1.PrintLogError("CHECK_PRESSIONE_SOPRA_SOGLIA causing exception: " + es.Message);
                return true;
            }
        }
        /// <summary>
        /// Does nothing when currentReport is null. A final_result of 0 becomes GOOD and any other
        /// value becomes BAD. The report is finalized with the injector code before saving. A save
        /// failure is logged and swallowed, and the finalization is kept.
        /// </summary>
        public void StoreOnLocalDB()
        {
            if (currentReport != null)
            {
                string res = "BAD";
                if (currentReport.final_result == 0)
                    res = "GOOD";

                currentReport.FinalResult(res, Form1.datiiniettore[INIETTORE_DA_TESTARE].CODICE);
                try
                {
                    StoreData sd = new StoreData();
                    sd.AddOnDB(currentReport);
                }
                catch (Exception e)
                {
                    Form1.PrintLogError("ERROR SAVING REPORT ON LOCAL DATABASE. " + e.Message);
                }
            }
        }

    }
}
