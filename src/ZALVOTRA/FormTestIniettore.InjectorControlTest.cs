/*
 * Runs one injector flow test as a sequence of phases. Each call to RunInjectorTest does the work
 * of the phase held in FASE_TEST and then moves FASE_TEST on, so the test only advances if the
 * method is called again and again. In order, the phases set up speed, pressure and valves, wait
 * for the pressure, send the pulse timing and then store the measured flow. Pulse timing goes to
 * PulserBoard through ConfigurePulser when the pulser channel matches the injector, and otherwise
 * through SendInjectionSettings as queued one-shot commands. All phases share the Form1 arrays
 * indexed by INIETTORE_DA_TESTARE and TEST_DA_ESEGUIRE.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Management;
using Dundas.Charting.WinControl;
using Dundas.Gauges.WinControl;


namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
       
        








        /// <summary>
        /// Set back to an empty string each time a new set of pulse settings is sent.
        /// </summary>
        string lastValue = "";


        

        /// <summary>
        /// Queues the drive commands in a fixed order: bridge selection (only while isInitialized
        /// is false), rate, position and type, then type-specific FPGA timing, and finally LS2 on.
        /// The same index threshold, IntConstants.cvd(5), chooses between the first and second set
        /// of bridge and register strings in all three places.
        /// </summary>
        private void SendInjectionSettings(int injectionRate, float pulseTime, float holdTime)
        {
            if (!isInitialized)
            {
                if (INIETTORE_DA_TESTARE > IntConstants.cvd(5))
                {
                    Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_PONTE2, Form1.STRINGA_DI_PILOTAGGIO[INIETTORE_DA_TESTARE]));
                }
                else
                {
                    Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_PONTE1, Form1.STRINGA_DI_PILOTAGGIO[INIETTORE_DA_TESTARE]));
                }
            }

            // The rate is sent as decimal text after the separator string from StringVault.
            Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_INJECTION_RATE, StringVault.GetString(45836), injectionRate.ToString()));

            // UpdateInjectorConfig runs before Form1.INJCNF is read on the next line, so that
            // command carries whatever value this call leaves in INJCNF.
            UpdateInjectorConfig();

            Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_POSIZIONE_E_TIPO_INJ, StringVault.GetString(45836), Form1.INJCNF.ToString()));

            // For this injector type the pulse is split into an inrush part and a remainder. For
            // example, with pulseTime 1500.6 and tinrush2 300, inrush is 300 and the remainder is
            // Convert.ToInt32(1200.6) = 1201; Convert rounds to nearest, with ties going to even.
            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == StringVault.GetString(45838))
            {
                float inrushTime;
                float remainingTime;
                if (pulseTime >= Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tinrush2)
                {
                    inrushTime = Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tinrush2;
                    remainingTime = Convert.ToInt32(pulseTime - inrushTime);
                }
                else
                {
                    // When the pulse is shorter than tinrush2, the whole pulse, with its fraction
                    // cut off by the cast, becomes the inrush part and the remainder gets the
                    // fixed dfi(8) value.
                    inrushTime = (int)pulseTime;
                    remainingTime = IntConstants.dfi(8);
                }
                // Lower-index injectors write the first register pair and format with
                // Form1.NumberFormat; higher-index injectors write the second pair using the
                // default ToString formatting.
                if (INIETTORE_DA_TESTARE <= IntConstants.cvd(5))
                {
                    Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_SCRIVI_FPGA, StringVault.GetString(45847), Convert.ToString(inrushTime, (IFormatProvider) Form1.NumberFormat)));
                    Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_SCRIVI_FPGA, StringVault.GetString(45850), Convert.ToString(remainingTime, (IFormatProvider) Form1.NumberFormat)));
                }
                else
                {
                    Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_SCRIVI_FPGA, StringVault.GetString(45857), inrushTime.ToString()));
                    Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_SCRIVI_FPGA, StringVault.GetString(45860), remainingTime.ToString()));
                }
            }

            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == StringVault.GetString(45867))
            {
                // The correction applies only up to the dfi(93) pulse-time limit. The (int) cast
                // drops the fraction of the product before cvd(607) is subtracted, and the
                // adjusted holdTime is then floored at dfi(8).
                if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime <= IntConstants.dfi(93))
                {
                    int correction = (int)(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * IntConstants.dfi(94)) - IntConstants.cvd(607);
                    holdTime += correction;
                    if (holdTime < IntConstants.dfi(8))
                    {
                        holdTime = IntConstants.dfi(8);
                    }
                }
                if (INIETTORE_DA_TESTARE <= IntConstants.cvd(5))
                {
                    Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_SCRIVI_FPGA, StringVault.GetString(45873), holdTime.ToString()));
                }
                else
                {
                    Form1.aggiungicomando_oneshot(string.Concat(Form1.comando.SET_SCRIVI_FPGA, StringVault.GetString(45877), holdTime.ToString()));
                }
            }

            // LS2 on and piloting are queued after every timing command above, so they come last
            // in the sequence.
            Form1.aggiungicomando_oneshot(Form1.comando.SET_LS2_ON);
            SetPilotingActive(IntConstants.cvd(4) != 0);
        }

        /// <summary>
        /// Opens exactly one of six solenoid valves, chosen by the injector index offset from
        /// IntConstants.cvd(4): offset 0 opens EV1 and offset 5 opens EV6. Every case also queues
        /// OFF for the other five, so a valve left open earlier is closed. Any other offset queues
        /// nothing.
        /// </summary>
        private void SetSolenoidValves()
        {
            int index = INIETTORE_DA_TESTARE;
            switch (index - IntConstants.cvd(4))
            {
                case 0:
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                    return;
                case 1:
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                    return;
                case 2:
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                    return;
                case 3:
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                    return;
                case 4:
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                    return;
                case 5:
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_ON);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// The injector type string chooses one of two pulser InjType values. Type, rate and pulse
        /// time are all set before StartInjection, so the pulser starts with the new values.
        /// </summary>
        private void ConfigurePulser(uint pulseTime, ushort injectionRate, string injectorType, int testIndex)
        {
            if (injectorType == StringVault.GetString(45880))
            {
                PulserBoard.SetInjtype((PulserBoard.InjType)IntConstants.cvd(1));
            }
            else
            {
                PulserBoard.SetInjtype((PulserBoard.InjType)IntConstants.cvd(4));
            }
            PulserBoard.SetInjRate(injectionRate);
            PulserBoard.SetPulseTime(pulseTime);
            PulserBoard.StartInjection();
            Form1.PrintLogDetail(StringVault.GetString(45886));
        }

        /// <summary>
        /// Stops the pulser started by ConfigurePulser and writes a detail log entry; it is called
        /// only on the same pulser path that started it.
        /// </summary>
        private void StopInjectionTest()
        {
            PulserBoard.StopInjection();
            Form1.PrintLogDetail(StringVault.GetString(45901));
        }

        /// <summary>
        /// Handles one phase per call and returns. Waiting phases simply return without changing
        /// FASE_TEST, so the same check runs again on the next call.
        /// </summary>
        private void RunInjectorTest()
        {
            switch (FASE_TEST - IntConstants.cvd(4))
            {
                case 0:
                    {
                        // Setup phase: resets the labels, marks the test row green, fills default
                        // parameters and queues valve and flow-meter commands.
                        STEP_ATTUALE = IntConstants.cvd(2);

                        label_testincorso.Text = string.Concat(StringVault.GetString(45917), INIETTORE_DA_TESTARE.ToString(), StringVault.GetString(45920));
                        Form1.PrintLog(label_testincorso.Text);
                        label_nominal.Text = StringVault.GetString(45913);
                        label_range.Text = StringVault.GetString(45913);
                        label_newcode.Text = "";
                        listView1.Items[INDICE_TEST].BackColor = Color.LightGreen;
                        SetPilotingActive(IntConstants.cvd(2) != 0);

                        // Zero speed and pressure are replaced with defaults written back into
                        // Form1.datitest, so the pressure-band check in the next phase compares
                        // against the same defaulted SettedPressure.
                        if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed == 0)
                        {
                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed = IntConstants.cvd(360);
                        }
                        if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure == 0)
                        {
                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure = IntConstants.cvd(606);
                        }
                        // A short adjusting time is replaced only in this local copy; the stored
                        // test data keeps its original value.
                        int adjustingTime = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].AdjustingTime;
                        if (adjustingTime < IntConstants.cvd(24))
                        {
                            adjustingTime = IntConstants.cvd(80);
                        }
                        ApplyVelocityAndPressure(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MotorSpeed, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, adjustingTime);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_ON);
                        Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
                        if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowDivisor == IntConstants.dfi(8))
                        {
                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].FlowDivisor = IntConstants.dfi(9);
                        }
                        // A zero rate is defaulted before the division below, which would
                        // otherwise divide by zero.
                        if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate == 0)
                        {
                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate = IntConstants.cvd(24);
                        }
                        // TEST_FLOWDIVISOR is inversely proportional to the injection rate:
                        // doubling the rate halves it.
                        Form1.TEST_FLOWDIVISOR = IntConstants.dfi(36) / Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                        Form1.INJECTIONRATE_ATTUALE = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate;
                        chart1.Visible = IntConstants.cvd(2) != 0;
                        Form1.AGGIORNA_GRAFICO_INIETTORE = IntConstants.cvd(2) != 0;
                        // The opening time is shown only when this injector's flag allows it, but
                        // in simulator mode it is always shown.
                        if (MOSTRA_TEMPO_DI_APERTURA[INIETTORE_DA_TESTARE])
                        {
                            label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString(StringVault.GetString(45939));
                        }
                        else
                        {
                            label_tempoapertura.Text = StringVault.GetString(45913);
                        }
                        if (Form1.SIMULATORE)
                        {
                            label_tempoapertura.Text = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime.ToString(StringVault.GetString(45939));
                        }
                        statusLabel.Text = StringVault.GetString(45941);
                        Form1.Counters.test_iniettori += IntConstants.cvd(4);
                        Form1.Counters.numero_tests += IntConstants.cvd(4);
                        // FASE_TEST is assigned before CheckInjectorCoding runs, so that call
                        // already sees the next phase.
                        FASE_TEST = IntConstants.cvd(1);
                        CheckInjectorCoding();
                        return;
                    }
                case 1:
                    {
                        // On this machine without the ELSANEX sensor there is no pressure reading,
                        // so the setpoint is copied into the actual pressure and the pressure wait
                        // is skipped.
                        if (Form1.MACHINE.ToUpper() == StringVault.GetString(45961) && !Form1.ELSANEX_SENSOR)
                        {
                            Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                            FASE_TEST = IntConstants.cvd(5);
                            return;
                        }
                        // The pressure counts as reached when it lies strictly inside a ±cvd(69)
                        // band around the test's SettedPressure; in that case the phase advances
                        // at once.
                        if (Form1.PRESSIONE_ATTUALE > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure - IntConstants.cvd(69) && Form1.PRESSIONE_ATTUALE < Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure + IntConstants.cvd(69))
                        {
                            FASE_TEST += IntConstants.cvd(4);
                            return;
                        }
                        // Keeps waiting while Form1.QUANTOMANCA is still at or above cvd(42); only
                        // after that does the final check below decide.
                        if (Form1.QUANTOMANCA >= IntConstants.cvd(42))
                        {
                            return;
                        }
                        if (Form1.SIMULATORE)
                        {
                            Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                        }
                        // The final check uses Form1.PRESSIONE_SETTATA rather than the test's
                        // SettedPressure. If the pressure is outside the band, the test is marked
                        // with the failure status, the phase is reset, the test is deactivated and
                        // a message is shown in the selected language.
                        if (Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA - IntConstants.cvd(69) || Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA + IntConstants.cvd(69))
                        {
                            stato_test[INDICE_TEST] = StringVault.GetString(45969);
                            FASE_TEST = IntConstants.cvd(4);
                            DISATTIVAZIONE_TEST(IntConstants.cvd(4) != 0);
                            if (Form1.LINGUA == StringVault.GetString(45982))
                            {
                                MessageBox.Show(StringVault.GetString(45986));
                                Form1.PrintLog(StringVault.GetString(45986));
                                return;
                            }
                            MessageBox.Show(StringVault.GetString(46048));
                            Form1.PrintLog(StringVault.GetString(46077));
                            return;
                        }
                        FASE_TEST += IntConstants.cvd(4);
                        return;
                    }
                case 2:
                    {
                        // A stored pulse time equal to dfi(8) is replaced by dfi(95) and written
                        // back, so later phases and any later runs of this test use the
                        // replacement.
                        if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime == IntConstants.dfi(8))
                        {
                            Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime = IntConstants.dfi(95);
                        }
                        // Both values start from the same scaled pulse time. For example, with a
                        // scaled time of 2000, a per-injector deduction of 150 gives a pulseTime
                        // of 1850, and a tslopeup of 200 gives a holdTime of 1800.
                        float pulseTime = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * IntConstants.dfi(35) - INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE];
                        float holdTime = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime * IntConstants.dfi(35) - Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup;
                        lastValue = "";
                        // The pulser board is used only when it is enabled and its channel equals
                        // the injector under test; otherwise the settings go out as queued
                        // commands.
                        if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                        {
                            // High voltage is set only for this type and manufacturer pair, and
                            // only when Pulser_HV is not -1.
                            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == StringVault.GetString(45610)
                                && Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == StringVault.GetString(45616)
                                && Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Pulser_HV != -1)
                            {
                                int voltage = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Pulser_HV;
                                // The (byte) cast keeps only the low eight bits of Pulser_HV; for
                                // example, 300 becomes 44. The value returned by SetHighVoltage
                                // replaces it for display.
                                voltage = PulserBoard.SetHighVoltage((byte)voltage, IntConstants.cvd(2) != 0, IntConstants.cvd(2) != 0);
                                if (Form1.LOGIN == StringVault.GetString(45622))
                                {
                                    label_testincorso.Text = string.Concat(label_testincorso.Text, StringVault.GetString(45630), voltage.ToString());
                                }
                            }
                            // The pulser receives the unscaled TotalPulseTime, with its fraction
                            // dropped by the uint cast, not the scaled and reduced pulseTime used
                            // on the command path.
                            ConfigurePulser((uint)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime, (ushort)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType, TEST_DA_ESEGUIRE);
                        }
                        else
                        {
                            SendInjectionSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, pulseTime, holdTime);
                        }
                        FASE_TEST = IntConstants.cvd(6);
                        return;
                    }
                case 3:
                    {
                        // Measurement phase: it waits while Form1.QUANTOMANCA is still at or above
                        // cvd(4), then stores the result.
                        if (Form1.QUANTOMANCA >= IntConstants.cvd(4))
                        {
                            return;
                        }
                        stato_test[INDICE_TEST] = StringVault.GetString(45638);
                        listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                        // The flow is kept both in RISULTATO_TEST and, formatted, in the second
                        // column of the test row.
                        RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] = Form1.FLUSSO_INJ;
                        listView1.Items[INDICE_TEST].SubItems[IntConstants.cvd(1)].Text = Form1.FLUSSO_INJ.ToString(StringVault.GetString(45679));
                        Form1.PrintLog(string.Concat(StringVault.GetString(45649), listView1.Items[INDICE_TEST].SubItems[IntConstants.cvd(1)].Text));
                        if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == StringVault.GetString(45671))
                        {
                            // A new FrameCodec replaces any earlier codeMapper for this
                            // manufacturer. ApplyCode runs only when the code type also matches,
                            // so otherwise the new codec stays without an applied code.
                            codeMapper = new FrameCodec();
                            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == StringVault.GetString(45683))
                            {
                                codeMapper.ApplyCode(Form1.datiiniettore[INIETTORE_DA_TESTARE].NominalClass, Form1.datiiniettore[INIETTORE_DA_TESTARE].CharsMap);
                            }
                        }
                        statusLabel.Text = "";
                        FASE_TEST = IntConstants.cvd(4);
                        SetPilotingActive(IntConstants.cvd(2) != 0);
                        // This is the same condition that chose the pulser path when the settings
                        // were sent, so only a pulser that was started gets stopped.
                        if (Form1.impulsatore && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
                        {
                            StopInjectionTest();
                        }
                        // Set last, after the result is stored and the phase is reset.
                        procedi_col_test = IntConstants.cvd(2) != 0;
                        return;
                    }
                // Any other phase value does nothing, so the sequence stays put until FASE_TEST is
                // changed from outside this method.
                default:
                    return;
            }
        }
    }
}
