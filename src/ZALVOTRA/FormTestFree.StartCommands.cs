/*
 * Starts a free-run test on the bench: either an injector test, a pump test, or both, depending on
 * the Form1.TESTINCORSO_FREEINJ and Form1.TESTINCORSO_FREEPUMP flags. RunInjectorTest sends a
 * fixed series of commands through Form1.aggiungicomando_oneshot, reading targets from the form's
 * gauge knobs and radio buttons. The order of the calls matters. Valves go to a known state first.
 * Then come motor direction, speed and start, then the regulators, injector valve selection and
 * pressure, then flow settings and PID start-up flags. Injection programming comes last. Shared
 * state on Form1, such as TEST_FLOWDIVISOR and OPERAZIONE_CORRENTE, is written here for other code
 * to read.
 */
namespace ZALVOTRA
{
    using System;
    using System.Windows.Forms;
    using Dundas.Gauges.WinControl;

    public partial class FormTestFree : Form
    {
        private void RunInjectorTest()
        {
            // Both values are only computed in the injector branch further down; they stay 0 when
            // only a pump test runs.
            float CURRENT_INJ_TIME = 0;
            float CURRENT_INJ_DWELL = 0;
            // Start logic
            string sSET_MODALITA_TEC = Form1.comando.SET_MODALITA_TEC;
            // EVR and EVD are forced off before anything else, so each run starts from the same
            // valve state. The injector branch later switches one of them back on according to
            // radio_ricircolo.
            Form1.aggiungicomando_oneshot(sSET_MODALITA_TEC);
            string sSET_EVR_OFF = Form1.comando.SET_EVR_OFF;
            Form1.aggiungicomando_oneshot(sSET_EVR_OFF);
            string sSET_EVD_OFF = Form1.comando.SET_EVD_OFF;
            Form1.aggiungicomando_oneshot(sSET_EVD_OFF);
            // For a pump test the measurement command and EVF_ON are sent before any motor
            // command.
            if (Form1.TESTINCORSO_FREEPUMP)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_POMPA);
                Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_ON);
            }
            // When Form1.MACHINE (upper-cased) matches either of the two strings checked here, the
            // whole rotation, kit, speed and motor-start block is skipped. impostaregolatori and
            // everything after it still run.
            if (Form1.MACHINE.ToUpper() != StringVault.GetString(19481))
            {
                if (Form1.MACHINE.ToUpper() != StringVault.GetString(19489))
                {
                    // Only the inverter selected by this string gets an explicit rotation command.
                    // This happens even on a bench_evolution machine, where the start command
                    // below is SET_START_PUMP_CR instead.
                    if (Form1.INVERTER_UTILIZZATO == StringVault.GetString(19497))
                    {
                        if (Form1.datipompa.PumpDirection.ToUpper() == StringVault.GetString(19501))
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_SINISTRA_ABB);
                        }
                        else
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_DESTRA_ABB);
                        }
                    }
                    if (Form1.TESTINCORSO_FREEINJ)
                    {
                        // The kit is enabled only when both conditions hold. Every other case,
                        // including any bench that is not bench_evolution, sends DISABLE_KIT.
                        if (Form1.bench_evolution &&
                            Form1.datiiniettore[this.INIETTORE_DA_TESTARE].G3P_Kit == StringVault.GetString(19504))
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.ENABLE_KIT);
                        }
                        else
                        {
                            Form1.aggiungicomando_oneshot(Form1.comando.DISABLE_KIT);
                        }
                        // The knob value is truncated toward zero by the int cast, so a reading of
                        // 1234.9 gives a speed of 1234. The injector test reads gaugerpm2, while
                        // the pump test below reads gaugerpm.
                        int value = (int)((this.gaugerpm2
                                .CircularGauges[IntConstants.cvd(2)]
                                .Knobs[IntConstants.cvd(2)] as PointerBase).Value);
                        this.StartPumpSpeedTest(value);
                    }
                    // If both test flags are set, StartPumpSpeedTest runs twice, and the pump
                    // gauge value is the one sent last.
                    if (Form1.TESTINCORSO_FREEPUMP)
                    {
                        int num8 = (int)((this.gaugerpm
                            .CircularGauges[IntConstants.cvd(2)]
                            .Knobs[IntConstants.cvd(2)] as PointerBase).Value);
                        this.StartPumpSpeedTest(num8);
                    }
                    // The start command is chosen by priority. bench_evolution wins, then the
                    // inverter string, then the pump direction picks the left or right KEB start.
                    if (Form1.bench_evolution)
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_START_PUMP_CR);
                    }
                    else if (Form1.INVERTER_UTILIZZATO == StringVault.GetString(19497))
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_ABB);
                    }
                    else if (Form1.datipompa.PumpDirection.ToUpper() == StringVault.GetString(19501))
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_LEFT);
                    }
                    else
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_RIGHT);
                    }
                }
            }
            // Called on every path, including machines that skipped the motor block above.
            this.impostaregolatori();
            if (Form1.TESTINCORSO_FREEINJ)
            {
                // Exactly one of EVR/EVD is turned on here, undoing the earlier blanket OFF for
                // whichever path radio_ricircolo selects.
                if (this.radio_ricircolo.Checked)
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_ON);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_OFF);
                }
                else
                {
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
                }
                Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
                int iNIETTORE_DA_TESTARE = this.INIETTORE_DA_TESTARE;
                // The offset of INIETTORE_DA_TESTARE from IntConstants.cvd(4) picks the single EV
                // output to switch on, with the other five forced off. An offset of 2, for
                // example, turns on EV3 and turns off EV1, EV2, EV4, EV5 and EV6. An offset
                // outside 0 to 5 matches no case, so no EV command is sent.
                switch (iNIETTORE_DA_TESTARE - IntConstants.cvd(4))
                {
                    case 0:
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_ON);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                        break;
                    case 1:
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_ON);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                        break;
                    case 2:
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_ON);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                        break;
                    case 3:
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_ON);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                        break;
                    case 4:
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_ON);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_OFF);
                        break;
                    case 5:
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV1_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV2_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV3_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV4_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV5_OFF);
                        Form1.aggiungicomando_oneshot(Form1.comando.SET_EV6_ON);
                        break;
                }
            }
            if (Form1.TESTINCORSO_FREEINJ)
            {
                // The pressure target is the rail gauge knob, truncated to int.
                int value2 = (int)((this.gaugerailbar2
                    .CircularGauges[IntConstants.cvd(2)]
                    .Knobs[IntConstants.cvd(2)] as PointerBase).Value);
                // Below the threshold all three arguments are the target itself. At or above it,
                // the second argument is fixed and the third is the target divided by a constant.
                if (value2 < IntConstants.cvd(130))
                {
                    Form1.StartRampPressure(value2, value2, value2);
                }
                else
                {
                    Form1.StartRampPressure(value2, IntConstants.cvd(565), value2 / IntConstants.cvd(1));
                }
            }
            if (Form1.TESTINCORSO_FREEPUMP)
            {
                int value3 = (int)((this.gaugerailbar
                    .CircularGauges[IntConstants.cvd(2)]
                    .Knobs[IntConstants.cvd(2)] as PointerBase).Value);
                // The pump test sets pressure directly through SetPressure instead of the Form1
                // ramp used for injectors.
                this.SetPressure(value3);
            }
            // These checks run in sequence, so if more than one radio button is checked, the last
            // matching one decides INJRATE_DAUSARE and TEST_FLOWDIVISOR. If none is checked, both
            // keep their previous values.
            if (this.radio_ricircolo.Checked || this.radio_diretta1.Checked)
            {
                this.INJRATE_DAUSARE = IntConstants.cvd(24);
                Form1.TEST_FLOWDIVISOR = IntConstants.dfi(9);
            }
            if (this.radio_raddoppia.Checked)
            {
                this.INJRATE_DAUSARE = IntConstants.cvd(80);
                Form1.TEST_FLOWDIVISOR = IntConstants.dfi(52);
            }
            if (this.radio_diretta2.Checked)
            {
                this.INJRATE_DAUSARE = IntConstants.cvd(42);
                Form1.TEST_FLOWDIVISOR = IntConstants.dfi(34);
            }
            if (this.radio_diretta3.Checked)
            {
                this.INJRATE_DAUSARE = IntConstants.cvd(23);
                Form1.TEST_FLOWDIVISOR = IntConstants.dfi(53);
            }
            if (this.radio_diretta4.Checked)
            {
                this.INJRATE_DAUSARE = IntConstants.cvd(17);
                Form1.TEST_FLOWDIVISOR = IntConstants.dfi(54);
            }
            // A pump test overrides any divisor chosen by the radio buttons with the same value
            // used for recirculation and direct1.
            if (Form1.TESTINCORSO_FREEPUMP)
            {
                Form1.TEST_FLOWDIVISOR = IntConstants.dfi(9);
            }
            // The PID start flags are only reset when Form1.pid_gia_attivato is false, so a PID
            // that is already running is left alone.
            if (!Form1.pid_gia_attivato)
            {
                Form1.partenza_pid = IntConstants.cvd(4) != 0;
                Form1.tick5sec = IntConstants.cvd(2);
            }
            if (Form1.TESTINCORSO_FREEINJ)
            {
                // The current operation label is built by appending the injector index to a fixed
                // string.
                Form1.OPERAZIONE_CORRENTE = StringVault.GetString(19508) + this.INIETTORE_DA_TESTARE.ToString();
                // Both values start from the same scaled pilot-gauge reading. The time subtracts
                // the per-injector INJ_microsecondi_da_togliere, while the dwell subtracts that
                // injector's tslopeup.
                CURRENT_INJ_TIME = (float)(((this.gaugepilot
                    .CircularGauges[IntConstants.cvd(2)]
                    .Knobs[IntConstants.cvd(2)] as PointerBase).Value * IntConstants.dfj(29)) -
                    Form1.InjectorTestForm.INJ_microsecondi_da_togliere[this.INIETTORE_DA_TESTARE]);
                CURRENT_INJ_DWELL = (float)(((this.gaugepilot
                    .CircularGauges[IntConstants.cvd(2)]
                    .Knobs[IntConstants.cvd(2)] as PointerBase).Value * IntConstants.dfj(29)) -
                    Form1.pilotaggio_inj[this.INIETTORE_DA_TESTARE].tslopeup);
                // A corrected time below the limit blocks the test unless the injector type
                // matches this string. In that case only a message is shown, and neither
                // SendPulseTime nor ProgramInjection is called.
                if (CURRENT_INJ_TIME < IntConstants.dfi(8) &&
                    Form1.datiiniettore[this.INIETTORE_DA_TESTARE].InjectorType != StringVault.GetString(19525))
                {
                    // The number shown to the user is the per-injector subtraction divided by a
                    // constant, not the computed time.
                    int number = Form1.InjectorTestForm.INJ_microsecondi_da_togliere[this.INIETTORE_DA_TESTARE] / IntConstants.cvd(12);
                    MessageBox.Show(StringVault.GetString(19531) + number.ToString() + StringVault.GetString(19569));
                }
                else if (Form1.impulsatore && Form1.PiezoBoardChannel == this.INIETTORE_DA_TESTARE)
                {
                    // When the pulse board channel is the injector under test, the raw knob value
                    // is sent as a uint, without the scaling or subtractions applied to
                    // CURRENT_INJ_TIME.
                    uint stime = (uint)(this.gaugepilot
                        .CircularGauges[IntConstants.cvd(2)]
                        .Knobs[IntConstants.cvd(2)] as PointerBase).Value;
                    this.SendPulseTime(stime);
                }
                else
                {
                    // Default path: programs injection with the rate picked by the radio buttons
                    // and the corrected time and dwell.
                    this.ProgramInjection(this.INJRATE_DAUSARE, CURRENT_INJ_TIME, CURRENT_INJ_DWELL);
                }
            }
            // Stop logic
            if (Form1.TESTINCORSO_FREEPUMP)
            {
                // The pump label is set after any injector label, so when both tests run it is the
                // value left in OPERAZIONE_CORRENTE.
                Form1.OPERAZIONE_CORRENTE = StringVault.GetString(19572);
                if (this.PILOTAGGIO_DENSO)
                {
                    // The Denso piloting sequence runs last, after pressure, flow divisor and PID
                    // flags are already set for the pump test.
                    this.RunDensoPilotingSequence();
                }
            }
        }
    }
}
