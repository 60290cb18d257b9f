/*
 * Turns the free-test screen's gauge knobs and start buttons into one-shot commands queued through
 * Form1.aggiungicomando_oneshot. StartTest and StartPumpTest run their guard checks, set the
 * shared Form1.TESTINCORSO flags, reset a chart and the counters, then call RunInjectorTest. Those
 * flags gate the mouse-up handlers: TESTINCORSO_FREEINJ enables the second rpm, pressure and pilot
 * gauges, and TESTINCORSO_FREEPUMP enables the first rpm gauge. Pilot changes flow from
 * ApplyPilotSettings through ProgramInjection into WriteInjectionTiming, each step keyed by
 * INIETTORE_DA_TESTARE.
 */
using log4net;
using System;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using Dundas.Gauges.WinControl;

namespace ZALVOTRA
{
    public partial class FormTestFree : Form
    {
        /// <summary>
        /// Queues a full drive setup for the injector under test: bridge and drive string,
        /// injection rate, timing writes, then activation. Commands go out in the order they are
        /// queued.
        /// </summary>
        private void ProgramInjection(int injectionRate, float i1, float i2)
        {
            // Indexes 0 to 5 use the SET_PONTE1 command and 6 and up use SET_PONTE2;
            // WriteInjectionTiming splits its write codes at the same boundary.
            if (this.INIETTORE_DA_TESTARE < 6)
            {
                Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_PONTE1, Form1.STRINGA_DI_PILOTAGGIO[INIETTORE_DA_TESTARE]));
            }
            else
            {
                Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_PONTE2, Form1.STRINGA_DI_PILOTAGGIO[INIETTORE_DA_TESTARE]));
            }
            Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_INJECTION_RATE, " ", injectionRate.ToString()));
            WriteInjectionTiming(i1, i2);
            // SelectInjectorConfig runs before Form1.INJCNF is read below.
            SelectInjectorConfig();
            // When injction_status is false, only the bridge, rate and timing are queued and drive
            // activation is skipped.
            if (injction_status)
            {
                Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_POSIZIONE_E_TIPO_INJ, " ", Form1.INJCNF.ToString()));
                Form1.aggiungicomando_oneshot(Form1.comando.SET_LS2_ON);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_ATTIVA_PILOTAGGIO);
            }
            // The test button stays disabled after any call, whether or not activation was queued.
            TestEnableButton.Enabled = false;
        }
        /// <summary>
        /// Sends the timing values for TT_CRI2 and TT_CRI3 injectors; other types queue nothing
        /// here. For indexes below 6 the codes are 42/26 (CRI2) and 39 (CRI3), otherwise 34/35 and
        /// 47.
        /// </summary>
        private void WriteInjectionTiming(float i1, float i2)
        {
            if (Form1.datiiniettore[this.INIETTORE_DA_TESTARE].InjectorType == Costanti.TT_CRI2)
            {
                // When i1 reaches tinrush2, the first value is capped at tinrush2 and the excess
                // goes into the second. Example: i1 = 300, tinrush2 = 120 gives time1 = 120 and
                // ritardo = 180.
                if(i1 >= Form1.pilotaggio_inj[this.INIETTORE_DA_TESTARE].tinrush2 )
                {
                    float time1 = 0;
                    float ritardo = 0;
                    time1 = Form1.pilotaggio_inj[this.INIETTORE_DA_TESTARE].tinrush2;
                    // Convert.ToInt32 rounds to the nearest whole number rather than truncating,
                    // so 180.6 becomes 181.
                    ritardo = Convert.ToInt32(i1 - time1);
                
                    if (this.INIETTORE_DA_TESTARE < 6)
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 42 " + Convert.ToString(time1, Form1.NumberFormat));
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 26 " + Convert.ToString(ritardo, Form1.NumberFormat));
                    }
                    else
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 34 " + time1.ToString());
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 35 " + ritardo.ToString());
                    }
                }
                else
                {
                    // Below tinrush2 the whole of i1, truncated, goes into the first value and the
                    // second is the fixed ConstantTable.dfi(8).
                    float time1 = (int)i1;
                    float ritardo = ConstantTable.dfi(8);
                    if (this.INIETTORE_DA_TESTARE < 6)
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 42 " + Convert.ToString(time1, Form1.NumberFormat));
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 26 " + Convert.ToString(ritardo, Form1.NumberFormat));
                    }
                    else
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 34 " + time1.ToString());
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 35 " + ritardo.ToString());
                    }
                }
            }
            if (Form1.datiiniettore[this.INIETTORE_DA_TESTARE].InjectorType == Costanti.TT_CRI3)
            {
                // At knob positions up to 6, i2 is shifted by knob * 25 - 345. Example: knob 4
                // gives 100 - 345 = -245, so i2 = 500 becomes 255. Above 6, i2 is sent unchanged.
                if ((this.gaugepilot.CircularGauges[0].Knobs[0]).Value <= 6)
                {
                    int temp = (int)((this.gaugepilot.CircularGauges[0].Knobs[0]).Value * 25) - 345;
                    i2 = i2 + temp;
                }
                if (this.INIETTORE_DA_TESTARE < 6)
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 39 " + i2.ToString());
                    // The early return keeps the code-47 write, meant for indexes 6 and up, from
                    // also being queued.
                    return;
                }
                Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + " 47 " + i2.ToString());
            }
        }
        /// <summary>
        /// Reacts only during a free pump test. It shows the knob value and restarts the speed test
        /// with that value truncated to an int.
        /// </summary>
        private void UpdateRpmLabel(object sender, MouseEventArgs e)
        {
            if (Form1.TESTINCORSO_FREEPUMP)
            {
                this.label_rpm.NumericIndicators[0].Value = this.gaugerpm.CircularGauges[0].Knobs[0].Value;
                this.StartPumpSpeedTest((int)this.gaugerpm.CircularGauges[0].Knobs[0].Value);
            }
        }
        /// <summary>
        /// Unlike the other gauge handlers this one has no test-flag check, so the label always
        /// updates; SetPressure itself sends nothing unless a free test is running.
        /// </summary>
        private void UpdateBarLabel(object sender, MouseEventArgs e)
        {
            this.label_bar.NumericIndicators[0].Value = this.gaugerailbar.CircularGauges[0].Knobs[0].Value;
            this.SetPressure((int)this.gaugerailbar.CircularGauges[0].Knobs[0].Value);
        }
        /// <summary>
        /// Shows the first pump gauge's value and passes it, truncated, to UpdatePump1DutyCycle.
        /// </summary>
        public void gaugerpo1_MouseUp(object sender, MouseEventArgs e)
        {
            NumericIndicator numericIndicator = this.label_rpo1.NumericIndicators[0];
            double value = this.gaugerpo1.CircularGauges[0].Knobs[0].Value;
            if (Form1.datipompa.PumpType == Costanti.T_DENSO)
            {
                // For a Denso pump with radio_mod_denso checked, the second knob is moved to
                // match. Only the knob moves: label_rpo2 and the second duty cycle are not updated
                // here.
                if (this.radio_mod_denso.Checked)
                {
                    this.gaugerpo2.CircularGauges[0].Knobs[0].Value = this.gaugerpo1.CircularGauges[0].Knobs[0].Value;
                }
            }
            // value was read before the mirroring, so the label shows this gauge's own position.
            numericIndicator.Value = value;
            this.UpdatePump1DutyCycle((int)this.gaugerpo1.CircularGauges[0].Knobs[0].Value);
        }
        /// <summary>
        /// Mirror of gaugerpo1_MouseUp with the two gauges swapped.
        /// </summary>
        public void gaugerpo2_MouseUp(object sender, MouseEventArgs e)
        {
            NumericIndicator numericIndicator = this.label_rpo2.NumericIndicators[0];
            double value = this.gaugerpo2.CircularGauges[0].Knobs[0].Value;
            if (Form1.datipompa.PumpType == Costanti.T_DENSO)
            {
                if (this.radio_mod_denso.Checked)
                {
                    this.gaugerpo1.CircularGauges[0].Knobs[0].Value = this.gaugerpo2.CircularGauges[0].Knobs[0].Value;
                }
            }
            numericIndicator.Value = value;
            this.UpdatePump2DutyCycle((int)this.gaugerpo2.CircularGauges[0].Knobs[0].Value);
        }
        /// <summary>
        /// Injector-test counterpart of UpdateRpmLabel, gated on TESTINCORSO_FREEINJ instead.
        /// </summary>
        private void UpdateRpm2Label(object sender, MouseEventArgs e)
        {
            if (Form1.TESTINCORSO_FREEINJ)
            {
                this.label_rpm2.NumericIndicators[0].Value = this.gaugerpm2.CircularGauges[0].Knobs[0].Value;
                this.StartPumpSpeedTest((int)this.gaugerpm2.CircularGauges[0].Knobs[0].Value);
            }
        }
        private void UpdateBar2Label(object sender, MouseEventArgs e)
        {
            if (Form1.TESTINCORSO_FREEINJ)
            {
                this.label_bar2.NumericIndicators[0].Value = this.gaugerailbar2.CircularGauges[0].Knobs[0].Value;
                this.SetPressure((int)this.gaugerailbar2.CircularGauges[0].Knobs[0].Value);
            }
        }

        /// <summary>
        /// Converts the pilot knob into the two timing values and programs the injector, unless the
        /// ramp check or the pulse-board path stops it first.
        /// </summary>
        private void ApplyPilotSettings(object sender, MouseEventArgs e)
        {
            if (Form1.TESTINCORSO_FREEINJ)
            {
                this.label_pilot.NumericIndicators[0].Value = this.gaugepilot.CircularGauges[0].Knobs[0].Value;

                // Knob steps are 25 units each. Example: knob 10 with 100 to remove gives i1 = 250
                // - 100 = 150; with tslopeup = 60, i2 = 190.
                float i1 = (float)(this.gaugepilot.CircularGauges[0].Knobs[0].Value * 25 - Form1.InjectorTestForm.INJ_microsecondi_da_togliere[this.INIETTORE_DA_TESTARE]);
                float i2 = (float)(this.gaugepilot.CircularGauges[0].Knobs[0].Value * 25 - Form1.pilotaggio_inj[this.INIETTORE_DA_TESTARE].tslopeup);
                if (Form1.datiiniettore[this.INIETTORE_DA_TESTARE].InjectorType != Costanti.TT_CRI2)
                {
                    // TT_CRI2 injectors skip this minimum check because WriteInjectionTiming
                    // splits i1 around tinrush2 for them instead.
                    if (i1 < ConstantTable.dfi(8))
                    {
                        // Integer division expresses the minimum in knob steps. Example: 110 / 25
                        // shows 4.
                        int x = Form1.InjectorTestForm.INJ_microsecondi_da_togliere[this.INIETTORE_DA_TESTARE] / 25;
                        MessageBox.Show(Strings.MinimumRamp + x.ToString());
                        return;
                    }
                }
                // When Form1.impulsatore is set and the piezo board channel is this injector, the
                // raw knob value goes to SendPulseTime and ProgramInjection is not called.
                if ((Form1.impulsatore) && (Form1.PiezoBoardChannel == this.INIETTORE_DA_TESTARE))
                {
                    uint value = (uint)this.gaugepilot.CircularGauges[0].Knobs[0].Value;
                    this.SendPulseTime(value);
                    return;
                }
                this.ProgramInjection(this.INJRATE_DAUSARE, i1, i2);
            }
        }

        /// <summary>
        /// Starts a free injector test. Each guard that fails returns before any state changes, so
        /// a refused start leaves the flags and counters untouched.
        /// </summary>
        private void StartTest(object sender, EventArgs e)
        {
            // For a TT_CRI3 injector from a manufacturer equal to Costanti.BOSCH on the piezo
            // board channel, only the Administrator login may continue.
            if (Form1.datiiniettore[this.INIETTORE_DA_TESTARE].InjectorType == Costanti.TT_CRI3)
            {
                if (Form1.datiiniettore[0].Manufacturer.ToUpper() == Costanti.BOSCH)
                {
                    if ((Form1.impulsatore) && (Form1.PiezoBoardChannel == this.INIETTORE_DA_TESTARE))
                    {
                        if (Form1.LOGIN != "Administrator")
                        {
                            MessageBox.Show(Strings.BoschInjectorProtectionMessage, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
            }
            // Machines whose name starts with REMAP2 may start without temperature regulation.
            if (!Form1.TERMOREGOLAZIONE && !Form1.MACHINE.ToUpper().StartsWith("REMAP2"))
            {
                MessageBox.Show(Strings.NoTermoregulationMessage);
                return;
            }
            // REVMAX9000, REVMAX10000 and MASTERBITT skip the pump-selection check; these names
            // are compared case-sensitively.
            if (!(Form1.MACHINE == "REVMAX9000"))
            {
                if (!(Form1.MACHINE == "REVMAX10000"))
                {
                    if (!(Form1.MACHINE == "MASTERBITT"))
                    {
                        if (!Form1.POMPA_SELEZIONATA)
                        {
                            MessageBox.Show(Strings.NoPressureSensorMessage);
                            return;
                        }
                    }
                }
            }
            // Indexes 0 to 3 are refused for a free test.
            if (this.INIETTORE_DA_TESTARE < 4)
            {
                MessageBox.Show(Strings.FreeTestInjectorProtectionMessage);
                return;
            }
            // A running test or an alarm lock ends the call silently, with no message.
            if (Form1.TESTINCORSO || Form1.programma_bloccato_per_allarme)
            {
                return;
            }
            // Both pump gauge knobs start at 45 on every new test.
            this.gaugerpo1.CircularGauges[0].Knobs[0].Value = 45.0;
            this.gaugerpo2.CircularGauges[0].Knobs[0].Value = 45.0;
            Form1.TESTINCORSO = true;
            // Setting FREEINJ and clearing FREEPUMP switches the gauge handlers from the pump
            // controls to the injector controls.
            Form1.TESTINCORSO_FREEINJ = true;
            Form1.TESTINCORSO_FREEPUMP = false;
            this.offset_axisx = 0;
            this.chart2.Visible = true;
            this.chart2.Series.Clear();
            this.chart2.Series.Add("DataSeries0");
            this.chart2.Series["DataSeries0"].ChartType = "Line";
            // The phase text is set only when either coder connection flag is on; otherwise it is
            // cleared.
            if (Form1.Conn_C3I.acr || Form1.QRCODER_CONNESSO)
            {
                Form1.visualizza_tempo_risposta = true;
                Form1.fase_coder = "Fase 2/5";
            }
            else
            {
                Form1.fase_coder = "";
            }
            // Other machines get the vacuum dialog, which blocks here until it is closed, before
            // the test runs.
            if (Form1.MACHINE.ToUpper() != "REVMAX9000" && Form1.MACHINE.ToUpper() != "MASTERBITT" && Form1.MACHINE.ToUpper() != "REVMAX10000")
            {
                FormImpostaVacuum formImpostaVacuum = new FormImpostaVacuum();
                if (Form1.InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM)
                {
                    formImpostaVacuum.label_default.Text = "Impostazione al wakeup : DEFAULT";
                }
                else
                {
                    formImpostaVacuum.label_default.Text = "Impostazione al wakeup : SALVATA";
                }
                formImpostaVacuum.ShowDialog();
            }
            // Each start adds 4 to both counters.
            Form1.Counters.free_iniettori += 4;
            Form1.Counters.numero_tests += 4;
            Form1.azzera_tempo_risposta = true;
            this.RunInjectorTest();
        }
        /// <summary>
        /// Starts a free pump test with fewer guards than StartTest: no injector checks and no
        /// machine exemption from pump selection.
        /// </summary>
        private void StartPumpTest(object sender, EventArgs e)
        {
            if (!Form1.TERMOREGOLAZIONE && !Form1.MACHINE.ToUpper().StartsWith("REMAP2"))
            {
                MessageBox.Show(Strings.NoTermoregulationMessage);
                return;
            }
            if (!Form1.POMPA_SELEZIONATA)
            {
                MessageBox.Show(Strings.NoPressureSensorMessage);
                return;
            }
            if (Form1.TESTINCORSO || Form1.programma_bloccato_per_allarme)
            {
                return;
            }
            Form1.TESTINCORSO = true;
            Form1.TESTINCORSO_FREEPUMP = true;
            Form1.TESTINCORSO_FREEINJ = false;
            // pid_gia_attivato is cleared so the next pump run starts with the flag reset.
            Form1.pid_gia_attivato = false;
            this.offset_axisx = 0;
            this.chart1.Visible = true;
            this.chart1.Series.Clear();
            this.chart1.Series.Add("DataSeries0");
            this.chart1.Series["DataSeries0"].ChartType = "Line";
            // The vacuum dialog is shown on every pump start, whatever the machine.
            FormImpostaVacuum formImpostaVacuum = new FormImpostaVacuum();
            if (Form1.InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM)
            {
                formImpostaVacuum.label_default.Text = "Impostazione al wakeup : DEFAULT";
            }
            else
            {
                formImpostaVacuum.label_default.Text = "Impostazione al wakeup : SALVATA";
            }
            formImpostaVacuum.ShowDialog();
            Form1.Counters.free_pompa += 4;
            Form1.Counters.numero_tests += 4;
            this.RunInjectorTest();
        }
        /// <summary>
        /// Only during a free pump or injector test does this store the pressure and queue the
        /// converted value; otherwise it does nothing.
        /// </summary>
        private void SetPressure(int pressure)
        {
            if (Form1.TESTINCORSO_FREEPUMP || Form1.TESTINCORSO_FREEINJ)
            {
                Form1.PRESSIONE_SETTATA = pressure;
                // calcola_pressione turns the stored integer pressure into the text sent with
                // SET_IMPOSTA_PRESSIONE.
                string value = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + " " + value);
            }
        }
    }
}
