/*
 * Evaluates the machine's alarm flags in a fixed priority order and shows the result in the form's
 * shared state and its function-key buttons. ProcessAlarms picks at most one alarm condition per
 * call. The matching branch sets the shared fields allarme_settato, allarme_ok and
 * richiesta_blocco from ConstantTable comparisons and, in most branches, calls ReportAlarm with a
 * StringTable message. Afterwards it may call UpdateMachineState. When no alarm is left set and
 * allarme_ok holds, or SIMULATORE is on, it runs a reset sequence that can reassign
 * programma_bloccato_per_allarme and call UpdateButtonStates. UpdateButtonStates picks a button
 * layout by exact match on MACHINE and ends by calling InitializeHardwareState. Several steps run
 * inside loops whose switch value is XORed with a table entry on each pass, so the table values,
 * not the order of the cases, decide which steps run and in what order.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using log4net;
using System.Security.Principal;
using Dundas.Gauges.WinControl;
using System.Management;
using ZALVOTRA.Properties;
using System.Runtime.CompilerServices;

namespace ZALVOTRA
{
    public partial class Form1 : Form, Connections.CommunicationMember
    {
        /// <summary>
        /// The top-level branches form one if/else-if chain, tested in the order LOCK, COVER,
        /// LAN_MBB2008, EMERGENZA, MAGNETO, then the machine-dependent group. A higher alarm
        /// therefore hides every lower one for this call: with LOCK and MAGNETO both raised, only
        /// the LOCK branch runs. The flags left behind by the chain decide whether the method stops
        /// at the early return or goes on to the reset sequence.
        /// </summary>
        private void ProcessAlarms()
        {
            // This is the value kept when no alarm branch matches. Every branch that takes an
            // alarm flag overwrites it with the entry-4 comparison, but the IsAlarmSuppressed path
            // leaves it as assigned here.
            allarme_settato = ConstantTable.GetValue(2) != 0;

            if (allarme.LOCK)
            {
                // This is assigned before the loop, so it holds whatever steps the loop below goes
                // on to take.
                allarme_settato = ConstantTable.GetValue(4) != 0;
                int lockState = ConstantTable.GetValue(23);
                bool lockDone = false;
                // The loop ends only through case 145. Any switch value that matches no case sends
                // default back to the start value from entry 23, and the chain is walked again.
                while (!lockDone)
                {
                    // The stored state is XORed with entry 336 at the top of every pass. For
                    // example, after case 142 stores 10, the next switch value is 10 XOR entry
                    // 336.
                    lockState ^= ConstantTable.GetValue(336);
                    switch (lockState)
                    {
                        case 142:
                            // Reports the lock message (StringTable entry 63792). Whether this
                            // step runs, and in what order, depends on the XOR chain.
                            ReportAlarm(StringTable.GetString(63792));
                            lockState = 10;
                            break;
                        case 143:
                            allarme_ok = ConstantTable.GetValue(4) != 0;
                            lockState = 11;
                            break;
                        case 144:
                            // In this branch richiesta_blocco comes from entry 2, while the COVER
                            // branch and most later branches use entry 4.
                            richiesta_blocco = ConstantTable.GetValue(2) != 0;
                            lockState = 21;
                            break;
                        case 145:
                            lockDone = true;
                            break;
                        default:
                            // Restarts the chain from its initial value when the XOR result is not
                            // one of the handled cases.
                            lockState = ConstantTable.GetValue(23);
                            break;
                    }
                }
            }
            else if (MACHINE.ToUpper() != StringTable.GetString(63806) && allarme.COVER)
            {
                allarme_settato = ConstantTable.GetValue(4) != 0;
                int coverState = ConstantTable.GetValue(31);
                bool coverDone = false;
                // This has the same loop shape as the LOCK branch. It starts from entry 31, XORs
                // with entry 627 on each pass and exits only through case 154.
                while (!coverDone)
                {
                    // For example, after case 151 stores 23, the next switch value is 23 XOR entry
                    // 627.
                    coverState ^= ConstantTable.GetValue(627);
                    switch (coverState)
                    {
                        case 151:
                            allarme_ok = ConstantTable.GetValue(4) != 0;
                            coverState = 23;
                            break;
                        case 152:
                            // Unlike the LOCK branch, richiesta_blocco here comes from entry 4.
                            richiesta_blocco = ConstantTable.GetValue(4) != 0;
                            coverState = 22;
                            break;
                        case 153:
                            ReportAlarm(StringTable.GetString(63814));
                            coverState = 21;
                            break;
                        case 154:
                            coverDone = true;
                            break;
                        default:
                            coverState = ConstantTable.GetValue(31);
                            break;
                    }
                }
            }
            else if (allarme.LAN_MBB2008)
            {
                // LAN_MBB2008 has no machine filter. It sets all three flags from entry 4 and
                // reports StringTable entry 63836's neighbour message 63820.
                allarme_settato = ConstantTable.GetValue(4) != 0;
                allarme_ok = ConstantTable.GetValue(4) != 0;
                richiesta_blocco = ConstantTable.GetValue(4) != 0;
                ReportAlarm(StringTable.GetString(63820));
            }
            else if (MACHINE.ToUpper() != StringTable.GetString(63806)
                && MACHINE.ToUpper().Substring(ConstantTable.GetValue(2), ConstantTable.GetValue(6)) != StringTable.GetString(63833)
                && allarme.EMERGENZA)
            {
                allarme_settato = ConstantTable.GetValue(4) != 0;
                allarme_ok = ConstantTable.GetValue(4) != 0;
                richiesta_blocco = ConstantTable.GetValue(4) != 0;
                ReportAlarm(StringTable.GetString(63836));
            }
            else if (allarme.MAGNETO)
            {
                // MAGNETO is tested for every machine name, but only when none of the earlier
                // alarms matched.
                allarme_settato = ConstantTable.GetValue(4) != 0;
                allarme_ok = ConstantTable.GetValue(4) != 0;
                richiesta_blocco = ConstantTable.GetValue(4) != 0;
                ReportAlarm(StringTable.GetString(63846));
            }
            else
            {
                // The blocks below are separate ifs rather than else-ifs. This flag carries the
                // first match forward, so a thermostat or inverter report, or a suppression, stops
                // the OILMIN, F2/F3 and bench_evolution checks in the same call.
                bool handled = false;

                // Unlike the upper-cased tests elsewhere, these three comparisons use MACHINE as
                // it is. String == is ordinal, so the letter case of MACHINE matters here.
                if (MACHINE != StringTable.GetString(63854)
                    && MACHINE != StringTable.GetString(63806)
                    && MACHINE != StringTable.GetString(63863))
                {
                    // When IsAlarmSuppressed returns true, handled is set without touching any
                    // alarm field. This skips every later block, including the bench_evolution
                    // thermostat check.
                    if (IsAlarmSuppressed())
                    {
                        handled = true;
                    }
                    else if (allarme.TERMOSTATO)
                    {
                        allarme_settato = ConstantTable.GetValue(4) != 0;
                        allarme_ok = ConstantTable.GetValue(4) != 0;
                        richiesta_blocco = ConstantTable.GetValue(4) != 0;
                        ReportAlarm(StringTable.GetString(63871));
                        handled = true;
                    }
                    else if (MACHINE.ToUpper().Substring(ConstantTable.GetValue(2), ConstantTable.GetValue(6)) != StringTable.GetString(63833))
                    {
                        if (allarme.INVERTER1)
                        {
                            allarme_settato = ConstantTable.GetValue(4) != 0;
                            allarme_ok = ConstantTable.GetValue(4) != 0;
                            richiesta_blocco = ConstantTable.GetValue(4) != 0;
                            ReportAlarm(StringTable.GetString(63880));
                            handled = true;
                        }
                        else if (allarme.INVERTER2)
                        {
                            allarme_settato = ConstantTable.GetValue(4) != 0;
                            allarme_ok = ConstantTable.GetValue(4) != 0;
                            richiesta_blocco = ConstantTable.GetValue(4) != 0;
                            ReportAlarm(StringTable.GetString(63892));
                            handled = true;
                        }
                    }
                }

                // OILMIN is guarded only by the case-insensitive 63806 test and the Substring
                // test. It can therefore also fire for the 63854 and 63863 machines that the
                // filter above excludes.
                if (!handled
                    && MACHINE.ToUpper() != StringTable.GetString(63806)
                    && MACHINE.ToUpper().Substring(ConstantTable.GetValue(2), ConstantTable.GetValue(6)) != StringTable.GetString(63833)
                    && allarme.OILMIN)
                {
                    allarme_settato = ConstantTable.GetValue(4) != 0;
                    allarme_ok = ConstantTable.GetValue(4) != 0;
                    richiesta_blocco = ConstantTable.GetValue(4) != 0;
                    ReportAlarm(StringTable.GetString(63904));
                    handled = true;
                }

                // F2 and F3 apply only to the machine equal to entry 63854 when bench_evolution is
                // off. F2 wins when both are raised.
                if (!handled && MACHINE == StringTable.GetString(63854) && !bench_evolution)
                {
                    if (allarme.F2)
                    {
                        allarme_settato = ConstantTable.GetValue(4) != 0;
                        allarme_ok = ConstantTable.GetValue(4) != 0;
                        // Here richiesta_blocco takes entry 2 rather than entry 4, as it also does
                        // for CHILLER below.
                        richiesta_blocco = ConstantTable.GetValue(2) != 0;
                        ReportAlarm(StringTable.GetString(63916));
                        handled = true;
                    }
                    else if (allarme.F3)
                    {
                        allarme_settato = ConstantTable.GetValue(4) != 0;
                        allarme_ok = ConstantTable.GetValue(4) != 0;
                        richiesta_blocco = ConstantTable.GetValue(2) != 0;
                        ReportAlarm(StringTable.GetString(63927));
                        handled = true;
                    }
                }

                // TERMOSTATO is tested here without consulting IsAlarmSuppressed, while PRESS_AIR
                // and CHILLER are tested only when it returns false. handled is not updated in
                // this block because nothing after it reads the flag.
                if (!handled && bench_evolution)
                {
                    if (allarme.TERMOSTATO)
                    {
                        allarme_settato = ConstantTable.GetValue(4) != 0;
                        allarme_ok = ConstantTable.GetValue(4) != 0;
                        richiesta_blocco = ConstantTable.GetValue(4) != 0;
                        ReportAlarm(StringTable.GetString(63871));
                    }
                    else if (!IsAlarmSuppressed())
                    {
                        if (allarme.PRESS_AIR)
                        {
                            allarme_settato = ConstantTable.GetValue(4) != 0;
                            allarme_ok = ConstantTable.GetValue(4) != 0;
                            richiesta_blocco = ConstantTable.GetValue(4) != 0;
                            ReportAlarm(StringTable.GetString(63934));
                        }
                        else if (allarme.CHILLER)
                        {
                            allarme_settato = ConstantTable.GetValue(4) != 0;
                            allarme_ok = ConstantTable.GetValue(4) != 0;
                            richiesta_blocco = ConstantTable.GetValue(2) != 0;
                            ReportAlarm(StringTable.GetString(63949));
                        }
                    }
                }
            }

            // UpdateMachineState is called only when blocking alarms are enabled, a branch left
            // richiesta_blocco set and programma_bloccato_per_allarme is false. Once that field is
            // set, later calls with the same alarm skip this step.
            if (ALLARMI_BLOCCANTI && richiesta_blocco && !programma_bloccato_per_allarme)
            {
                UpdateMachineState();
            }
            // Exits early while an alarm is still set or allarme_ok is false. With SIMULATORE on,
            // the reset sequence below runs whatever these flags say.
            if ((allarme_settato || !allarme_ok) && !SIMULATORE)
                return;

            // Passes the READ_VERSIONE command and the entry-2 value to HandleIncomingMessage
            // before any reset step runs.
            HandleIncomingMessage(comando.READ_VERSIONE, ConstantTable.GetValue(2));
            int resetState = ConstantTable.GetValue(71);
            // The loop starts from entry 71 and XORs with entry 623 on each pass. It leaves only
            // by return, through case 160 or case 163, and default restarts from entry 71.
            while (true)
            {
                // For example, after case 159 stores 48, the next switch value is 48 XOR entry
                // 623.
                resetState ^= ConstantTable.GetValue(623);
                switch (resetState)
                {
                    case 159:
                        allarme_ok = ConstantTable.GetValue(2) != 0;
                        resetState = 48;
                        break;
                    case 160:
                        // Returns here when programma_bloccato_per_allarme is false. Otherwise the
                        // next value is read from ConstantTable entry 69 instead of a literal.
                        if (!programma_bloccato_per_allarme)
                            return;
                        resetState = ConstantTable.GetValue(69);
                        break;
                    case 161:
                        richiesta_blocco = ConstantTable.GetValue(2) != 0;
                        resetState = 49;
                        break;
                    case 162:
                        // Reports the reset message, StringTable entry 63957.
                        ReportAlarm(StringTable.GetString(63957));
                        resetState = 14;
                        break;
                    case 163:
                        // Assigns the block flag and then rebuilds the buttons, so the layout
                        // matches the new state before the method returns.
                        programma_bloccato_per_allarme = ConstantTable.GetValue(2) != 0;
                        UpdateButtonStates();
                        return;
                    default:
                        resetState = ConstantTable.GetValue(71);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads MACHINE once into a local and compares it with ordinal, case-sensitive == against
        /// StringTable entries. The first match sets Enabled and BackgroundImage on its buttons,
        /// sets temperature_sensor_install, and in two branches sets TERMOREGOLAZIONE. Buttons a
        /// branch does not mention keep their previous state; no branch touches F5, and the first
        /// three branches leave F2 and F3 alone. If MACHINE matches nothing, no button changes, but
        /// InitializeHardwareState still runs.
        /// </summary>
        private void UpdateButtonStates()
        {
            string machine = MACHINE;

            if (machine == StringTable.GetString(63958))
            {
                F1ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                // The F1 image follows STATO_F1: f1_on when it is set, f1 otherwise. Every branch
                // except the three-name one repeats this rule.
                if (STATO_F1)
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1_on;
                else
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1;
                F4ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F4ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f4;
                F6ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F6ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f6;
                F7ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F7ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f7;
                F8ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F8ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f8;
                // In this branch temperature_sensor_install comes from entry 4. The next two
                // branches use entry 2.
                temperature_sensor_install = ConstantTable.GetValue(4) != 0;
            }
            else if (machine == StringTable.GetString(63967))
            {
                // Here F1's Enabled comes from entry 2, while the first branch uses entry 4.
                F1ButtonBox.Enabled = ConstantTable.GetValue(2) != 0;
                if (STATO_F1)
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1_on;
                else
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1;
                // TERMOREGOLAZIONE is assigned only here and in the three-name branch.
                TERMOREGOLAZIONE = ConstantTable.GetValue(4) != 0;
                F4ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F4ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f4;
                F6ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F6ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f6;
                F7ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F7ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f7;
                F8ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F8ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f8;
                temperature_sensor_install = ConstantTable.GetValue(2) != 0;
            }
            else if (machine == StringTable.GetString(63975))
            {
                F1ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                if (STATO_F1)
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1_on;
                else
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1;
                F4ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F4ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f4;
                F6ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F6ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f6;
                F7ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F7ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f7;
                F8ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F8ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f8;
                temperature_sensor_install = ConstantTable.GetValue(2) != 0;
            }
            else if (machine == StringTable.GetString(63983) || machine == StringTable.GetString(63995))
            {
                F1ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                if (STATO_F1)
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1_on;
                else
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1;
                F2ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                int state = ConstantTable.GetValue(9);
                bool done = false;
                // Starts from entry 9, XORs with entry 795 on each pass and exits only through
                // case 165. Default restarts from entry 9.
                while (!done)
                {
                    // For example, after case 155 stores 0, the next switch value is entry 795
                    // itself, since 0 XOR x equals x.
                    state ^= ConstantTable.GetValue(795);
                    switch (state)
                    {
                        case 153:
                            F7ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 5;
                            break;
                        case 154:
                            F6ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 2;
                            break;
                        case 155:
                            F6ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f6;
                            state = 0;
                            break;
                        case 156:
                            F7ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f7;
                            state = 58;
                            break;
                        case 157:
                            temperature_sensor_install = ConstantTable.GetValue(4) != 0;
                            state = 60;
                            break;
                        case 158:
                            F2ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f2;
                            state = 56;
                            break;
                        case 159:
                            F3ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f3;
                            state = 61;
                            break;
                        case 160:
                            F4ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f4;
                            state = 3;
                            break;
                        case 161:
                            F3ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 6;
                            break;
                        case 162:
                            F8ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f8;
                            // The next value here is read from ConstantTable entry 6 instead of a
                            // literal.
                            state = ConstantTable.GetValue(6);
                            break;
                        case 163:
                            F8ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 59;
                            break;
                        case 164:
                            F4ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 57;
                            break;
                        case 165:
                            done = true;
                            break;
                        default:
                            state = ConstantTable.GetValue(9);
                            break;
                    }
                }
            }
            else if (machine == StringTable.GetString(63488))
            {
                F1ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                if (STATO_F1)
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1_on;
                else
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1;
                F2ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                int state = ConstantTable.GetValue(22);
                bool done = false;
                // Same loop shape as above, but it starts from entry 22, XORs with entry 595 and
                // exits only through case 171.
                while (!done)
                {
                    // For example, after case 160 stores 50, the next switch value is 50 XOR entry
                    // 595.
                    state ^= ConstantTable.GetValue(595);
                    switch (state)
                    {
                        case 159:
                            F7ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f7;
                            state = 51;
                            break;
                        case 160:
                            F4ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f4;
                            state = 50;
                            break;
                        case 161:
                            F6ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f6;
                            state = 52;
                            break;
                        case 162:
                            F2ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f2;
                            state = 62;
                            break;
                        case 163:
                            F7ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 8;
                            break;
                        case 164:
                            F8ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 49;
                            break;
                        case 165:
                            F6ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 54;
                            break;
                        case 166:
                            F8ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f8;
                            state = 63;
                            break;
                        case 167:
                            F3ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f3;
                            state = 61;
                            break;
                        case 168:
                            temperature_sensor_install = ConstantTable.GetValue(4) != 0;
                            state = 60;
                            break;
                        case 169:
                            F3ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            // The next value here is read from ConstantTable entry 66 instead of a
                            // literal.
                            state = ConstantTable.GetValue(66);
                            break;
                        case 170:
                            F4ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = 55;
                            break;
                        case 171:
                            done = true;
                            break;
                        default:
                            state = ConstantTable.GetValue(22);
                            break;
                    }
                }
            }
            else if (machine == StringTable.GetString(63501) || machine == StringTable.GetString(63506) || machine == StringTable.GetString(63517))
            {
                TERMOREGOLAZIONE = ConstantTable.GetValue(4) != 0;
                int state = FlagSource.DecodeSwitchValue(141);
                bool done = false;
                // The start value and the restart value come from
                // FlagSource.DecodeSwitchValue(141) rather than ConstantTable. They are XORed with
                // entry 632, so the handled cases are negative, and the loop exits only through
                // case -129.
                while (!done)
                {
                    state ^= ConstantTable.GetValue(632);
                    switch (state)
                    {
                        case -144:
                            temperature_sensor_install = ConstantTable.GetValue(2) != 0;
                            state = -22;
                            break;
                        case -143:
                            F8ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = -31;
                            break;
                        case -142:
                            F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1_disabled;
                            state = -24;
                            break;
                        case -141:
                            F6ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = -19;
                            break;
                        case -140:
                            F8ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f8;
                            state = -27;
                            break;
                        case -139:
                            F4ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = -18;
                            break;
                        case -138:
                            F3ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f3;
                            state = -32;
                            break;
                        case -137:
                            F2ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f2_disabled;
                            state = -23;
                            break;
                        case -136:
                            F6ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f6;
                            state = -20;
                            break;
                        case -135:
                            F7ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = -17;
                            break;
                        case -134:
                            F7ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f7;
                            state = -28;
                            break;
                        case -133:
                            F4ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f4;
                            state = -26;
                            break;
                        case -132:
                            F3ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                            state = -29;
                            break;
                        case -131:
                            F2ButtonBox.Enabled = ConstantTable.GetValue(2) != 0;
                            state = -30;
                            break;
                        case -130:
                            F1ButtonBox.Enabled = ConstantTable.GetValue(2) != 0;
                            // The next value here is read from NumberTable entry 113 instead of a
                            // literal.
                            state = NumberTable.GetValue(113);
                            break;
                        case -129:
                            done = true;
                            break;
                        default:
                            state = FlagSource.DecodeSwitchValue(141);
                            break;
                    }
                }
            }
            else if (machine == StringTable.GetString(63529))
            {
                // Sets F1, F2, F3, F6, F7 and F8 directly, without a state loop. F4 is left as it
                // was.
                F1ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                if (STATO_F1)
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1_on;
                else
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1;
                F2ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F2ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f2;
                F3ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F3ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f3;
                F6ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F6ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f6;
                F7ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F7ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f7;
                F8ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F8ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f8;
                temperature_sensor_install = ConstantTable.GetValue(4) != 0;
            }
            else if (machine == StringTable.GetString(63537) || machine == StringTable.GetString(63545))
            {
                // Matches either of two names and uses the same direct setup as the previous
                // branch, again leaving F4 untouched.
                F1ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                if (STATO_F1)
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1_on;
                else
                    F1ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f1;
                F2ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F2ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f2;
                F3ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F3ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f3;
                F6ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F6ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f6;
                F7ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F7ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f7;
                F8ButtonBox.Enabled = ConstantTable.GetValue(4) != 0;
                F8ButtonBox.BackgroundImage = global::ZALVOTRA.Properties.Resources.f8;
                temperature_sensor_install = ConstantTable.GetValue(4) != 0;
            }

            // Runs after every branch and also when MACHINE matched none of them.
            InitializeHardwareState();
        }

    }
}
