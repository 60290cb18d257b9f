/*
 * Configures the pump panel of the free-test form from the pump data held on Form1, and stops a
 * running test by resetting Form1's test state and queueing stop commands. setta_pannello_pompa
 * reads equipment, regulator type, extension, pressure control and pump type from Form1.datipompa
 * and sets the Dundas gauges, labels and buttons to match. DISATTIVAZIONE_TEST clears Form1's test
 * flags, counters and one-shot buffer, then calls STOP_MACCHINA, which passes commands to
 * Form1.aggiungicomando_oneshot in a fixed order. The two click handlers act only while their test
 * flag is set, and both end in DISATTIVAZIONE_TEST. Every number and text here is read from
 * ConstantTable or StringTable by index.
 */
using System;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;

namespace ZALVOTRA {

    public partial class FormTestFree : System.Windows.Forms.Form {

        /// <summary>
        /// Each call reads every setting again from Form1.datipompa and the tables, so the result
        /// depends only on the current pump data. Order matters: the common settings come first,
        /// the equipment chain adjusts them, and the PumpType and estensione blocks at the end
        /// override both, for example panel visibility, LIMITA_0_100 and the Drvp buttons.
        /// </summary>
        public void setta_pannello_pompa() {
            // Each gauge part (circular gauge, scale, knob, numeric indicator) is looked up by
            // ConstantTable.GetInt(2) boxed as an object key, so the same key selects the element
            // on every gauge in this file.
            PumpPanel.Visible = ConstantTable.GetInt(2) != 0;
            LIMITA_0_100 = ConstantTable.GetInt(2) != 0;
            radio_mod_standard.Enabled = ConstantTable.GetInt(4) != 0;
            ((Dundas.Gauges.WinControl.TickMark)gaugerpo1
            .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
            ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(2);
            ((PointerBase)gaugerpo1
            .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
            ConstantTable.GetInt(2)]).Interactive = ConstantTable.GetInt(4) != 0;
            // gaugerpo1 and gaugerpo2 get the same tick interval, knob interactivity and
            // out-of-range text, so the two regulator gauges start from matching settings before
            // any equipment branch changes them.
            label_rpo1
            .NumericIndicators[(object)ConstantTable.GetInt(2)].OutOfRangeString
            = StringTable.GetString(18844);
            ((Dundas.Gauges.WinControl.TickMark)gaugerpo2
            .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
            ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(2);
            ((PointerBase)gaugerpo2
            .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
            ConstantTable.GetInt(2)]).Interactive = ConstantTable.GetInt(4) != 0;
            label_rpo2
            .NumericIndicators[(object)ConstantTable.GetInt(2)].OutOfRangeString
            = StringTable.GetString(18844);
            // Both densoext flags come from the same constant, so they always start equal here.
            rpo1_hp2_densoext_enabled = ConstantTable.GetInt(4) != 0;
            rpo2_hp2_densoext_enabled = ConstantTable.GetInt(4) != 0;
            // Both action buttons get the same text and visibility. No later step in this method
            // changes them.
            Rpo2ActionButton.Text = StringTable.GetString(18848);
            Rpo1ActionButton.Text = StringTable.GetString(18848);
            Rpo2ActionButton.Visible = ConstantTable.GetInt(2) != 0;
            Rpo1ActionButton.Visible = ConstantTable.GetInt(2) != 0;
            ((ScaleBase)
            gaugedrvp.CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
            ConstantTable.GetInt(2)]).Maximum = System.Math.Round((double)
            Form1.datidrv.NominalCurrent, ConstantTable.GetInt(1));
            // The drive gauge maximum above is NominalCurrent cast to double and rounded with
            // Math.Round to ConstantTable.GetInt(1) decimals. For instance, a precision of 2 turns
            // 12.347 into 12.35.
            labeldrvp
            .NumericIndicators[(object)ConstantTable.GetInt(2)].OutOfRangeString
            = StringTable.GetString(18844);

            // The gauges take the first setting only when both PumpEquipment and estensione match
            // their table strings. A mismatch in either one falls to the else branch.
            if (Form1.datipompa.PumpEquipment == StringTable.GetString(18830)
                && Form1.datipompa.estensione == StringTable.GetString(18852))
            {
                ((Control)gaugerpo1).Enabled = ConstantTable.GetInt(2) != 0;
                ((Control)gaugerpo2).Enabled = ConstantTable.GetInt(2) != 0;
            }
            else
            {
                ((Control)gaugerpo1).Enabled = ConstantTable.GetInt(4) != 0;
                ((Control)gaugerpo2).Enabled = ConstantTable.GetInt(4) != 0;
            }

            // These four calls set only visibility. The equipment chain below sets the same
            // buttons' Enabled state.
            Rpo1ConfirmButton.Visible = ConstantTable.GetInt(2) != 0;
            Rpo1Button.Visible = ConstantTable.GetInt(2) != 0;
            Rpo2ConfirmButton.Visible = ConstantTable.GetInt(2) != 0;
            Rpo2Button.Visible = ConstantTable.GetInt(2) != 0;
            ((Dundas.Charting.WinControl
            .ChartArea3D)chart1.ChartAreas[(object)ConstantTable.GetInt(2)])
            .Area3DStyle.Enable3D = ConstantTable.GetInt(4) != 0;

            // equipment is read once and compared against four StringTable entries. If none
            // matches, no branch runs: the Rpo and Drvp buttons keep whatever Enabled state they
            // already had, and PumpStatusLabel keeps its text.
            string equipment = Form1.datipompa.PumpEquipment;
            // In this branch both regulator groups and both Drvp buttons get identical settings.
            // The status label gets a fixed text, and no gauge MouseUp handler is called.
            if (equipment == StringTable.GetString(18858))
            {
                Rpo1ConfirmButton.Enabled = ConstantTable.GetInt(2) != 0;
                Rpo1Button.Enabled = ConstantTable.GetInt(2) != 0;
                pictureBox_rpo1_NO.Visible = ConstantTable.GetInt(4) != 0;
                PumpStatusLabel.Text = StringTable.GetString(18909);
                ((ScaleBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)]).Minimum = ConstantTable.GetDouble(0);
                ((Dundas.Gauges.WinControl.TickMark)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(2);
                ((PointerBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)])
                .Interactive = ConstantTable.GetInt(4) != 0;
                Rpo2ConfirmButton.Enabled = ConstantTable.GetInt(2) != 0;
                Rpo2Button.Enabled = ConstantTable.GetInt(2) != 0;
                pictureBox_rpo2_NO.Visible = ConstantTable.GetInt(4) != 0;
                DrvpButton1.Enabled = ConstantTable.GetInt(2) != 0;
                DrvpButton2.Enabled = ConstantTable.GetInt(2) != 0;
            }
            else if (equipment == StringTable.GetString(18830))
            {
                Rpo1ConfirmButton.Enabled = ConstantTable.GetInt(4) != 0;
                Rpo1Button.Enabled = ConstantTable.GetInt(4) != 0;
                pictureBox_rpo1_NO.Visible = ConstantTable.GetInt(2) != 0;
                // When RegulatorType differs from entry 18915, the status text is entry 18925
                // followed by the type itself. Otherwise it is the same fixed text as the first
                // branch.
                if (Form1.datipompa.RegulatorType != StringTable.GetString(18915)) {
                    PumpStatusLabel.Text = string.Concat(StringTable.GetString(18925), Form1.datipompa.RegulatorType);
                }
                else
                {
                    PumpStatusLabel.Text = StringTable.GetString(18909);
                }
                ((ScaleBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)]).Minimum = ConstantTable.GetDouble(0);
                ((Dundas.Gauges.WinControl.TickMark)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(2);
                ((PointerBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)])
                .Interactive = ConstantTable.GetInt(4) != 0;
                Rpo2ConfirmButton.Enabled = ConstantTable.GetInt(2) != 0;
                Rpo2Button.Enabled = ConstantTable.GetInt(2) != 0;
                pictureBox_rpo2_NO.Visible = ConstantTable.GetInt(4) != 0;
                // Only DrvpButton1 follows estensione here. DrvpButton2 gets the same value
                // whatever the extension.
                if (Form1.datipompa.estensione == StringTable.GetString(18852)) {
                    DrvpButton1.Enabled = ConstantTable.GetInt(4) != 0;
                }
                else
                {
                    DrvpButton1.Enabled = ConstantTable.GetInt(2) != 0;
                }
                DrvpButton2.Enabled = ConstantTable.GetInt(2) != 0;
                // The handler is called with null sender and arguments, so any use of those
                // parameters there must allow null. It runs after the gauge scale and knob are
                // set, so it sees the new values.
                gaugerpo1_MouseUp(null, null);
            }
            else if (equipment == StringTable.GetString(18873))
            {
                // This branch sets rpo1 as the previous branch does. It also sets the rpo2 group
                // like rpo1 and fills RegulatorStatusLabel.
                Rpo1ConfirmButton.Enabled = ConstantTable.GetInt(4) != 0;
                Rpo1Button.Enabled = ConstantTable.GetInt(4) != 0;
                pictureBox_rpo1_NO.Visible = ConstantTable.GetInt(2) != 0;
                if (Form1.datipompa.RegulatorType != StringTable.GetString(18915)) {
                    PumpStatusLabel.Text = string.Concat(StringTable.GetString(18925), Form1.datipompa.RegulatorType);
                }
                else
                {
                    PumpStatusLabel.Text = StringTable.GetString(18909);
                }
                ((ScaleBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)]).Minimum = ConstantTable.GetDouble(0);
                ((Dundas.Gauges.WinControl.TickMark)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(2);
                ((PointerBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)])
                .Interactive = ConstantTable.GetInt(4) != 0;
                // RegulatorStatusLabel follows the same RegulatorType rule as PumpStatusLabel,
                // with its own prefix (18932) and default text (18943).
                if (Form1.datipompa.RegulatorType != StringTable.GetString(18915)) {
                    RegulatorStatusLabel.Text = string.Concat(StringTable.GetString(18932), Form1.datipompa.RegulatorType);
                }
                else
                {
                    RegulatorStatusLabel.Text = StringTable.GetString(18943);
                }
                Rpo2ConfirmButton.Enabled = ConstantTable.GetInt(4) != 0;
                Rpo2Button.Enabled = ConstantTable.GetInt(4) != 0;
                pictureBox_rpo2_NO.Visible = ConstantTable.GetInt(2) != 0;
                // Here estensione drives both Drvp buttons together rather than only the first.
                if (Form1.datipompa.estensione == StringTable.GetString(18852)) {
                    DrvpButton1.Enabled = ConstantTable.GetInt(4) != 0;
                    DrvpButton2.Enabled = ConstantTable.GetInt(4) != 0;
                }
                else
                {
                    DrvpButton1.Enabled = ConstantTable.GetInt(2) != 0;
                    DrvpButton2.Enabled = ConstantTable.GetInt(2) != 0;
                }
                // Both MouseUp handlers run with null arguments, rpo1 first, after both gauges are
                // configured.
                gaugerpo1_MouseUp(null, null);
                gaugerpo2_MouseUp(null, null);
            }
            else if (equipment == StringTable.GetString(18886))
            {
                // This branch sets a different scale minimum (GetDouble(3)) and tick interval
                // (GetDouble(34)) on gaugerpo1. It reads knob interactivity from the other
                // constant, and it writes the rpo1 indicator value.
                Rpo1ConfirmButton.Enabled = ConstantTable.GetInt(4) != 0;
                Rpo1Button.Enabled = ConstantTable.GetInt(4) != 0;
                pictureBox_rpo1_NO.Visible = ConstantTable.GetInt(2) != 0;
                PumpStatusLabel.Text = StringTable.GetString(18437);
                ((ScaleBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)]).Minimum = ConstantTable.GetDouble(3);
                ((Dundas.Gauges.WinControl.TickMark)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(34);
                ((PointerBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)])
                .Interactive = ConstantTable.GetInt(2) != 0;
                // The indicator value uses the same constant as the scale Minimum just set, so the
                // readout starts at the lower end of the scale.
                label_rpo1
                .NumericIndicators[(object)ConstantTable.GetInt(2)].Value = ConstantTable.GetDouble(3);
                Rpo2ConfirmButton.Enabled = ConstantTable.GetInt(2) != 0;
                Rpo2Button.Enabled = ConstantTable.GetInt(2) != 0;
                pictureBox_rpo2_NO.Visible = ConstantTable.GetInt(4) != 0;
                DrvpButton1.Enabled = ConstantTable.GetInt(2) != 0;
                DrvpButton2.Enabled = ConstantTable.GetInt(2) != 0;
            }

            // Visibility and stacking order of picturedrvp_no depend on PressureControl.
            // SendToBack and BringToFront change its z-order only among its sibling controls.
            if (Form1.datipompa.PressureControl == StringTable.GetString(18440))
            {
                picturedrvp_no.Visible = ConstantTable.GetInt(2) != 0;
                picturedrvp_no.SendToBack();
            }
            else
            {
                picturedrvp_no.Visible = ConstantTable.GetInt(4) != 0;
                picturedrvp_no.BringToFront();
            }

            // This block runs after the equipment chain and overrides parts of it.
            // PILOTAGGIO_DENSO must be assigned before ApplyDensoMode, because that method tests
            // the flag before doing anything.
            if (Form1.datipompa.PumpType == StringTable.GetString(18461))
            {
                PILOTAGGIO_DENSO = ConstantTable.GetInt(4) != 0;
                ApplyDensoMode(null, null);
                radio_mod_denso.Checked = ConstantTable.GetInt(4) != 0;
                ((PointerBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)]).Value = ConstantTable.GetDouble(4);
                ((PointerBase)gaugerpo2
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)]).Value = ConstantTable.GetDouble(4);
                // After the mode change, both gauges get their knob value, interval and
                // interactivity from the same constants, and standard mode is set from GetInt(2).
                radio_mod_standard.Enabled = ConstantTable.GetInt(2) != 0;
                LIMITA_0_100 = ConstantTable.GetInt(4) != 0;
                ((Dundas.Gauges.WinControl.TickMark)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(4);
                ((PointerBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)]).Interactive = ConstantTable.GetInt(2) != 0;
                ((Dundas.Gauges.WinControl.TickMark)gaugerpo2
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(4);
                ((PointerBase)gaugerpo2
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)]).Interactive = ConstantTable.GetInt(2) != 0;
                // These assignments replace whatever Enabled state the equipment branch gave the
                // Drvp buttons.
                DrvpButton1.Enabled = ConstantTable.GetInt(2) != 0;
                DrvpButton2.Enabled = ConstantTable.GetInt(2) != 0;
            }

            // This check is independent of the previous PumpType block. It does not call
            // ApplyDensoMode, so no regulator commands are issued from here.
            if (Form1.datipompa.PumpType == StringTable.GetString(18465))
            {
                PumpPanel.Visible = ConstantTable.GetInt(4) != 0;
                PILOTAGGIO_DENSO = ConstantTable.GetInt(2) != 0;
                radio_mod_standard.Checked = ConstantTable.GetInt(4) != 0;
                LIMITA_0_100 = ConstantTable.GetInt(4) != 0;
                ((PointerBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)]).Value = ConstantTable.GetDouble(4);
                ((Dundas.Gauges.WinControl.TickMark)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(4);
                ((PointerBase)gaugerpo1
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)]).Interactive = ConstantTable.GetInt(2) != 0;
                ((PointerBase)gaugerpo2
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)]).Value = ConstantTable.GetDouble(4);
                ((Dundas.Gauges.WinControl.TickMark)gaugerpo2
                .CircularGauges[(object)ConstantTable.GetInt(2)].Scales[(object)
                ConstantTable.GetInt(2)].MajorTickMark).Interval = ConstantTable.GetDouble(4);
                ((PointerBase)gaugerpo2
                .CircularGauges[(object)ConstantTable.GetInt(2)].Knobs[(object)
                ConstantTable.GetInt(2)]).Interactive = ConstantTable.GetInt(2) != 0;
                DrvpButton1.Enabled = ConstantTable.GetInt(2) != 0;
                DrvpButton2.Enabled = ConstantTable.GetInt(2) != 0;
            }

            // This check comes last. When estensione matches entry 18469, its visibility and
            // BringToFront replace the result of the PressureControl block above.
            if (Form1.datipompa.estensione == StringTable.GetString(18469))
            {
                picturedrvp_no.Visible = ConstantTable.GetInt(4) != 0;
                picturedrvp_no.BringToFront();
            }
        }

        /// <summary>
        /// Handler of radio_mod_denso. With PILOTAGGIO_DENSO set, the regulators are set again,
        /// so impostaregolatori sends the Denso piloting currents.
        /// </summary>
        private void ApplyDensoMode(object sender, System.EventArgs e) {
            // When PILOTAGGIO_DENSO is false the method does nothing. Because it never reads
            // sender or e, setta_pannello_pompa can call it directly with nulls.
            if (PILOTAGGIO_DENSO)
            {
                impostaregolatori();
            }
        }

        /// <summary>
        /// The shared test flags, the remaining-time counter and the pressure and speed set points
        /// on Form1 are cleared before the stop sequence is queued.
        /// </summary>
        public void DISATTIVAZIONE_TEST() {
            Form1.TESTINCORSO = ConstantTable.GetInt(2) != 0;
            Form1.TESTINCORSO_FREEPUMP = ConstantTable.GetInt(2) != 0;
            Form1.TESTINCORSO_FREEINJ = ConstantTable.GetInt(2) != 0;
            Form1.QUANTOMANCA = ConstantTable.GetInt(2);
            Form1.AGGIORNA_GRAFICO_POMPA = ConstantTable.GetInt(2) != 0;
            Form1.PRESSIONE_SETTATA = ConstantTable.GetInt(2);
            Form1.VELOCITA_SETTATA = ConstantTable.GetInt(2);

            // The loop runs from GetInt(2) up to, but not including, GetInt(42), stepping by
            // GetInt(4), and writes StringTable entry 25 into each slot. buffer_oneshot must be
            // long enough for that upper bound, since an index past its end throws.
            for (int i = ConstantTable.GetInt(2); i < ConstantTable.GetInt(42); i += ConstantTable.GetInt(4))
            {
                Form1.buffer_oneshot[i] = StringTable.GetString(25);
            }
            // The machine stop is issued only after all Form1 flags and the buffer are reset.
            STOP_MACCHINA();
        }

        /// <summary>
        /// Stops the bench by passing commands to Form1.aggiungicomando_oneshot in the order
        /// written below. The pressure ramp, the 5-second tick and the PID start flag are reset
        /// before any command is queued.
        /// </summary>
        public void STOP_MACCHINA() {
            string compConver;
            Form1.StopRampPressure();
            Form1.tick5sec = ConstantTable.GetInt(2);
            Form1.partenza_pid = ConstantTable.GetInt(2) != 0;
            Form1.aggiungicomando_oneshot(StringTable.GetString(18478));
            Form1.aggiungicomando_oneshot(StringTable.GetString(18472));
            // The pulser injection is stopped here for every bench. It is stopped a second time
            // below when the pulser is driving the injector under test.
            StopPulserInjection();
            Form1.aggiungicomando_oneshot(StringTable.GetString(18489));
            Form1.aggiungicomando_oneshot(Form1.comando.SET_DISABILITAZIONE_REGOLATORI);
            // The inverter voltage command joins SET_TENSIONE_INVERTER, the separator from entry
            // 18495, and the string that calcola_velocita returns for GetInt(2).
            compConver = Form1.calcola_velocita(ConstantTable.GetInt(2));
            Form1.aggiungicomando_oneshot(string
            .Concat(Form1.comando.SET_TENSIONE_INVERTER,
            StringTable.GetString(18495), compConver));

            // The motor stop depends on the bench. Evolution benches send SET_STOP_PUMP_CR.
            // Otherwise the ABB command is sent when INVERTER_UTILIZZATO matches entry 18497, and
            // the two KEB commands are sent right then left when it does not.
            if (Form1.bench_evolution)
            {
                Form1.aggiungicomando_oneshot(Form1.comando
                .SET_STOP_PUMP_CR);
            }
            else if (Form1.INVERTER_UTILIZZATO == StringTable.GetString(18497))
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_ABB);
            }
            else
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_KEB_RIGHT);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_STOP_MOTORE_KEB_LEFT);
            }
            // Only non-evolution benches get the extra command from entry 18501.
            if (!Form1.bench_evolution)
            {
                Form1.aggiungicomando_oneshot(StringTable.GetString(18501));
            }
            Form1.aggiungicomando_oneshot(Form1.comando
            .SET_EVF_OFF);
            Form1.aggiungicomando_oneshot(Form1.comando.DISABLE_KIT);
            // The vacuum flag and the current-operation text are set only after the stop commands
            // have been queued.
            Form1.disattiva_vacuum = ConstantTable.GetInt(4) != 0;
            Form1.OPERAZIONE_CORRENTE = StringTable.GetString(18508);

            // A second StopPulserInjection runs when the pulser is present and its board channel
            // equals INIETTORE_DA_TESTARE.
            if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
            {
                StopPulserInjection();
            }
            // InitGauge is called after the stop commands so the gauges are reset for the next
            // test.
            InitGauge();

            // The RPO-off command is sent only when the licensed injector count equals
            // ConstantTable.GetInt(608). Its value comes from Form1.PumpTestForm.GetRPOFromTable,
            // so PumpTestForm must be set when this runs.
            if (Form1.LICENZA_MAX_INIETTORI_UTILIZZABILI == ConstantTable.GetInt(608))
            {
                Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_CORRENTE_RPO,
                StringTable.GetString(18495),
                Form1.PumpTestForm.GetRPOFromTable(Form1.pump_rpo_value_off)));
            }
        }

        /// <summary>
        /// Clicks are ignored unless an injector free test is running. Otherwise the handler clears
        /// the flags, re-enables both injector buttons, runs DISATTIVAZIONE_TEST, and enables
        /// TestEnableButton once the stop has been queued.
        /// </summary>
        private void OnInjectorTestClick(object sender, System.EventArgs e) {
            if (Form1.TESTINCORSO_FREEINJ)
            {
                Form1.TESTINCORSO = ConstantTable.GetInt(2) != 0;
                Form1.TESTINCORSO_FREEINJ = ConstantTable.GetInt(2) != 0;
                InjectorTestButton1.Enabled = ConstantTable.GetInt(4) != 0;
                InjectorTestButton2.Enabled = ConstantTable.GetInt(4) != 0;
                DISATTIVAZIONE_TEST();
                TestEnableButton.Enabled = ConstantTable.GetInt(4) != 0;
            }
        }

        /// <summary>
        /// This handler matches the injector handler but is gated on TESTINCORSO_FREEPUMP. It also
        /// re-enables the injector test buttons.
        /// </summary>
        private void OnPumpTestClick(object sender, System.EventArgs e) {
            if (Form1.TESTINCORSO_FREEPUMP)
            {
                Form1.TESTINCORSO = ConstantTable.GetInt(2) != 0;
                Form1.TESTINCORSO_FREEPUMP = ConstantTable.GetInt(2) != 0;
                InjectorTestButton1.Enabled = ConstantTable.GetInt(4) != 0;
                InjectorTestButton2.Enabled = ConstantTable.GetInt(4) != 0;
                DISATTIVAZIONE_TEST();
                TestEnableButton.Enabled = ConstantTable.GetInt(4) != 0;
            }
        }

        /// <summary>
        /// The rate is sent only when the pulser drives the injector under test. The cast to ushort
        /// keeps the low 16 bits, so 70000 becomes 4464 and -1 becomes 65535.
        /// </summary>
        private void SetInjectorRate(int a) {
            if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
            {
                PulserBoard.SetInjRate((ushort)a);
            }
        }
    }
}
