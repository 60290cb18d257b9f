/*
 * Runs the exchange with an external coder device over serial, and queues the commands that stop
 * the bench. The coder code is a small state machine: the phase string in fase_coder picks which
 * request buffer from Conn_C3I.Buffers to send. vialibera_coder gates each pass, and bytes_attesi
 * holds the reply size. Each request that waits for a reply clears vialibera_coder, and
 * serialPort.ReceivedBytesThreshold is set to bytes_attesi so that the port's DataReceived event
 * fires once that many bytes are buffered. STOP_MACCHINA resets the static test state and fills
 * buffer_oneshot through aggiungicomando_oneshot. UpdateMenuAccess enables menu items according to
 * LOGIN.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Management;
using System.IO.Ports;
using System.Net.NetworkInformation;


using Db4objects.Db4o;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.Reflection.Emit;

using Connections;

namespace ZALVOTRA
{
    public partial class Form1 : Form, CommunicationMember
    {
        #region //---------------- CODER ----------------

        /// <summary>
        /// Sends the request for the current phase, one per call. Nothing happens unless
        /// vialibera_coder is true. Branches that clear the flag block any further phase until it
        /// is true again. Branches that leave it set let the next call move straight on.
        /// </summary>
        private void ProcessCoderPhase()
        {
            // A licence error only updates the label and returns, so no serial traffic takes place
            // in that state.
            if (CODER_LICENZA_ERRATA)
            {
                captionLabel40.Text = StringVault.GetString(64775) + Conn_C3I.TextPartTwo;
                return;
            }

            try
            {
                if (vialibera_coder)
                {
                    // When a QR coder is connected, the label shows that exact text and no phase
                    // is pending, the phase is seeded with the one handled at the end of the
                    // chain. That branch sends aek, so an idle connected device still gets polled.
                    if ((QRCODER_CONNESSO) && (captionLabel40.Text == StringVault.GetString(64806)) && (fase_coder == ""))
                    {
                        fase_coder = StringVault.GetString(64823);
                    }

                    PrintLogReserved(StringVault.GetString(64839) + fase_coder);

                    // The chain compares this snapshot, so setting fase_coder inside a branch
                    // takes effect only on the next call.
                    string fase = fase_coder;

                    if (fase == StringVault.GetString(64863))
                    {
                        // This branch sends two buffers with a pause between them and leaves
                        // bytes_attesi untouched, so the threshold keeps its earlier value.
                        vialibera_coder = false;
                        SendBytes(Conn_C3I.Buffers.aeh, 0, Conn_C3I.Buffers.aeh.Length);
                        Thread.Sleep(IntConstants.cvd(164));
                        SendBytes(Conn_C3I.Buffers.adx, 0, Conn_C3I.Buffers.adx.Length);
                    }
                    else if (fase == StringVault.GetString(64878))
                    {
                        vialibera_coder = false;
                        bytes_attesi = IntConstants.cvd(51);
                        SendBytes(Conn_C3I.Buffers.adz, 0, Conn_C3I.Buffers.adz.Length);
                    }
                    else if (fase == StringVault.GetString(64894))
                    {
                        vialibera_coder = false;
                        bytes_attesi = IntConstants.cvd(8);
                        SendBytes(Conn_C3I.Buffers.ady, 0, Conn_C3I.Buffers.ady.Length);
                    }
                    else if (fase == StringVault.GetString(64906))
                    {
                        vialibera_coder = false;
                        // Clearing the phase before sending makes this request run once, not on
                        // every call.
                        fase_coder = "";
                        bytes_attesi = IntConstants.cvd(11);
                        SendBytes(Conn_C3I.Buffers.adw, 0, Conn_C3I.Buffers.adw.Length);
                    }
                    else if (fase == StringVault.GetString(64918))
                    {
                        // Off an evolution bench this starts a three-call chain: aed (plus aek
                        // when a QR coder is connected), then PWM1 in the 64966 branch, then PWM2
                        // in the 64976 branch, which ends with an empty phase. vialibera_coder
                        // stays set, so each step runs on the next call without waiting. On an
                        // evolution bench the phase is simply dropped.
                        if (!bench_evolution)
                        {
                            bytes_attesi = IntConstants.cvd(9);
                            fase_coder = StringVault.GetString(64966);
                            PrintLog(StringVault.GetString(64986));
                            SendBytes(Conn_C3I.Buffers.aed, 0, Conn_C3I.Buffers.aed.Length);
                            if (QRCODER_CONNESSO)
                            {
                                SendBytes(Conn_C3I.Buffers.aek, 0, Conn_C3I.Buffers.aek.Length);
                            }
                        }
                        else
                        {
                            fase_coder = "";
                        }
                    }
                    else if (fase == StringVault.GetString(64934))
                    {
                        vialibera_coder = false;
                        // WorkBuffer is replaced and StepCount zeroed before the request. Whatever
                        // uses them then starts from a fresh buffer and a zero count for this
                        // reply.
                        Conn_C3I.WorkBuffer = new byte[IntConstants.cvd(447)];
                        Conn_C3I.StepCount = 0;
                        bytes_attesi = IntConstants.cvd(983);
                        SendBytes(Conn_C3I.Buffers.aee, 0, Conn_C3I.Buffers.aee.Length);
                    }
                    else if (fase == StringVault.GetString(64948))
                    {
                        // This phase leaves vialibera_coder set and keeps fase_coder, so it
                        // resends aef on every call. It stops only after rimuove_ACK is true on
                        // some call; that call clears both the phase and the flag.
                        bytes_attesi = IntConstants.cvd(983);
                        captionLabel40.ForeColor = Color.White;
                        SendBytes(Conn_C3I.Buffers.aef, 0, Conn_C3I.Buffers.aef.Length);
                        if (rimuove_ACK)
                        {
                            fase_coder = "";
                            rimuove_ACK = false;
                        }
                    }
                    else if (fase == StringVault.GetString(64952))
                    {
                        vialibera_coder = false;
                        // The red label colour here contrasts with the white colour set in the aef
                        // phase.
                        captionLabel40.ForeColor = Color.Red;
                        SendBytes(Conn_C3I.Buffers.aeg, 0, Conn_C3I.Buffers.aeg.Length);
                    }
                    else if (fase == StringVault.GetString(64959))
                    {
                        vialibera_coder = false;
                        fase_coder = "";
                        bytes_attesi = IntConstants.cvd(33);
                        SendBytes(Conn_C3I.Buffers.aec, 0, Conn_C3I.Buffers.aec.Length);
                        PrintLog(StringVault.GetString(65009));
                    }
                    else if (fase == StringVault.GetString(64966))
                    {
                        // The first PWM step moves the phase to the second PWM step. The second
                        // step sends PWM2 and empties the phase, so the two values always go out
                        // in that order.
                        fase_coder = StringVault.GetString(64976);
                        invia_PWM1(TRIGGER_DA_INVIARE);
                        PrintLog(StringVault.GetString(64516) + TRIGGER_DA_INVIARE.ToString());
                    }
                    else if (fase == StringVault.GetString(64976))
                    {
                        fase_coder = "";
                        invia_PWM2(TRIGGER2_DA_INVIARE);
                        PrintLog(StringVault.GetString(64529) + TRIGGER2_DA_INVIARE.ToString());
                    }
                    else if (fase == StringVault.GetString(64823))
                    {
                        vialibera_coder = false;
                        fase_coder = "";
                        bytes_attesi = IntConstants.cvd(9);
                        SendBytes(Conn_C3I.Buffers.aek, 0, Conn_C3I.Buffers.aek.Length);
                    }

                    // This runs after every pass, even when no branch matched; in that case it
                    // reapplies the previous bytes_attesi. Any exception in the block, including
                    // one from this assignment, is swallowed. fase_coder and the flag then stay as
                    // they were at that moment.
                    serialPort.ReceivedBytesThreshold = bytes_attesi;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles a second set of phase strings in the same way as ProcessCoderPhase. Only
        /// IOException is caught here, so any other exception reaches the caller.
        /// </summary>
        private void ProcessCoderReply()
        {
            try
            {
                if (vialibera_coder)
                {
                    string fase = fase_coder;

                    if (fase == StringVault.GetString(64538))
                    {
                        vialibera_coder = false;
                        fase_coder = "";
                        bytes_attesi = IntConstants.cvd(11);
                        SendBytes(Conn_C3I.Buffers.adw, 0, Conn_C3I.Buffers.adw.Length);
                    }
                    else if (fase == StringVault.GetString(64550))
                    {
                        // The aed request and its expected size apply only off an evolution bench.
                        // Either way the phase ends empty.
                        if (!bench_evolution)
                        {
                            vialibera_coder = false;
                            bytes_attesi = IntConstants.cvd(9);
                            fase_coder = "";
                            SendBytes(Conn_C3I.Buffers.aed, 0, Conn_C3I.Buffers.aed.Length);
                        }
                        else
                        {
                            fase_coder = "";
                        }
                    }
                    else if (fase == StringVault.GetString(64566))
                    {
                        // PWM1 is sent without clearing vialibera_coder, so the next call can
                        // start another phase at once.
                        fase_coder = "";
                        invia_PWM1(TRIGGER_DA_INVIARE);
                    }
                    else if (fase == StringVault.GetString(64576))
                    {
                        fase_coder = "";
                        SendBytes(Conn_C3I.Buffers.aej, 0, Conn_C3I.Buffers.aej.Length);
                    }

                    // The positive check matters because SerialPort rejects a
                    // ReceivedBytesThreshold below 1. A branch that leaves bytes_attesi at zero
                    // therefore keeps the current threshold.
                    if (bytes_attesi > 0)
                    {
                        serialPort.ReceivedBytesThreshold = bytes_attesi;
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// A variant of ProcessCoderPhase that returns as soon as one phase is handled. When
        /// fase_coder matches none of its phase strings, it falls through to a cyclic poll instead
        /// of doing nothing.
        /// </summary>
        private void AdvanceCoderPhase()
        {
            if (CODER_LICENZA_ERRATA)
            {
                captionLabel40.Text = StringVault.GetString(64586) + Conn_C3I.TextPartTwo;
                return;
            }

            if (!vialibera_coder)
                return;

            if (fase_coder == StringVault.GetString(64625))
            {
                vialibera_coder = false;
                bytes_attesi = IntConstants.cvd(51);
                SendBytes(Conn_C3I.Buffers.adz, 0, Conn_C3I.Buffers.adz.Length);
                serialPort.ReceivedBytesThreshold = bytes_attesi;
                return;
            }

            if (fase_coder == StringVault.GetString(64641))
            {
                vialibera_coder = false;
                bytes_attesi = IntConstants.cvd(8);
                SendBytes(Conn_C3I.Buffers.ady, 0, Conn_C3I.Buffers.ady.Length);
                serialPort.ReceivedBytesThreshold = bytes_attesi;
                return;
            }

            if (fase_coder == StringVault.GetString(64653))
            {
                vialibera_coder = false;
                // Unlike the other request branches, this one sets the next phase rather than
                // clearing it. Once the reply has arrived and vialibera_coder is true again, the
                // following calls send PWM1, then PWM2, and then leave the phase empty.
                fase_coder = StringVault.GetString(64665);
                bytes_attesi = IntConstants.cvd(11);
                SendBytes(Conn_C3I.Buffers.adw, 0, Conn_C3I.Buffers.adw.Length);
                serialPort.ReceivedBytesThreshold = bytes_attesi;
                return;
            }

            if (fase_coder == StringVault.GetString(64665))
            {
                fase_coder = StringVault.GetString(64675);
                invia_PWM1(TRIGGER_DA_INVIARE);
                PrintLog(StringVault.GetString(64685) + TRIGGER_DA_INVIARE.ToString());
                return;
            }

            if (fase_coder == StringVault.GetString(64675))
            {
                invia_PWM2(TRIGGER2_DA_INVIARE);
                PrintLog(StringVault.GetString(64694) + TRIGGER2_DA_INVIARE.ToString());
                // fase_coder is cleared after PWM2, so the next call with an empty phase reaches
                // the cyclic poll below.
                fase_coder = "";
                return;
            }

            // The counter advances on each poll and wraps back to 1 once it passes cvd(1). When
            // visualizza_tempo_risposta is false it is pinned to 1, so only the aek poll is ever
            // sent.
            COMANDO_CICLICO_CODER += 1;
            if (COMANDO_CICLICO_CODER > IntConstants.cvd(1))
                COMANDO_CICLICO_CODER = 1;

            if (!visualizza_tempo_risposta)
                COMANDO_CICLICO_CODER = 1;

            int comandoCiclico = COMANDO_CICLICO_CODER;
            // The value 1 is tested first, so a counter of 1 always selects aek. aed is sent only
            // for the other value.
            if (comandoCiclico == 1)
            {
                vialibera_coder = false;
                fase_coder = "";
                bytes_attesi = IntConstants.cvd(9);
                SendBytes(Conn_C3I.Buffers.aek, 0, Conn_C3I.Buffers.aek.Length);
            }
            else if (comandoCiclico == IntConstants.cvd(1))
            {
                vialibera_coder = false;
                bytes_attesi = IntConstants.cvd(9);
                fase_coder = "";
                SendBytes(Conn_C3I.Buffers.aed, 0, Conn_C3I.Buffers.aed.Length);
            }

            serialPort.ReceivedBytesThreshold = bytes_attesi;
        }

        #endregion

        #region //---------------- STOP MACCHINA ----------------

        /// <summary>
        /// Static and callable without an instance. It stops the pressure ramp, clears every
        /// running-test flag, the timers and the setpoints, and resets the test forms. It then
        /// queues the stop commands in the exact order the bench should receive them.
        /// </summary>
        public static void STOP_MACCHINA()
        {
            StopRampPressure();

            partenza_pid = false;
            TESTINCORSO = false;
            TESTINCORSO_CODIFICABOSCH = false;
            TESTINCORSO_CODIFICADELPHI = false;
            TESTINCORSO_CODIFICADENSO = false;
            TESTINCORSO_DRV = false;
            TESTINCORSO_FREEINJ = false;
            TESTINCORSO_FREEPUMP = false;
            TESTINCORSO_POMPA = false;
            TESTINCORSO_INIETTORE = false;
            tick5sec = 0;
            QUANTOMANCA = 0;
            AGGIORNA_GRAFICO_POMPA = false;
            AGGIORNA_GRAFICO_INIETTORE = false;
            PRESSIONE_SETTATA = 0;
            VELOCITA_SETTATA = 0;

            // The slots are emptied before anything is queued. aggiungicomando_oneshot fills the
            // first empty slot, so the stop commands then occupy the lowest slots in the order
            // written below, and any stale commands are discarded.
            for (int i = 0; i < IntConstants.cvd(42); i++)
            {
                buffer_oneshot[i] = "";
            }

            // The pump form's chart, phase, progress and time label are reset only while that form
            // is not disposed.
            if (!PumpTestForm.IsDisposed)
            {
                PumpTestForm.chart1.Visible = true;
                PumpTestForm.chart1.BringToFront();
                PumpTestForm.FASE_TEST = 0;
                PumpTestForm.NOME_TEST_DAESEGUIRE = "";
                PumpTestForm.progressBar1.Value = 0;
                PumpTestForm.label_time.Text = StringVault.GetString(64707);

                // With Denso tests programmed, an extra command is queued. The second one is
                // skipped on an evolution bench.
                if (PumpTestForm.TESTS_DENSO_PROGRAMMATI)
                {
                    aggiungicomando_oneshot(StringVault.GetString(64708));
                    if (!bench_evolution)
                    {
                        aggiungicomando_oneshot(StringVault.GetString(64719));
                    }
                }
            }

            InjectorTestForm.FASE_TEST = 0;
            InjectorTestForm.progressBar1.Value = 0;
            InjectorTestForm.chart1.Visible = true;
            PumpTestForm.button_STARTTESTPOMPA.Text = StringVault.GetString(64726);
            InjectorTestForm.button_START_TEST.Text = StringVault.GetString(64726);

            aggiungicomando_oneshot(StringVault.GetString(64732));

            if (impulsatore)
            {
                PulserBoard.StopInjection();
            }

            aggiungicomando_oneshot(StringVault.GetString(64738));
            aggiungicomando_oneshot(comando.SET_DISABILITAZIONE_REGOLATORI);

            // The RPO current command is queued only when the licence injector limit equals
            // cvd(608) and temperature control is on. Its value comes from the pump form's table
            // for pump_rpo_value_off.
            if ((LICENZA_MAX_INIETTORI_UTILIZZABILI == IntConstants.cvd(608)) && (TERMOREGOLAZIONE))
            {
                aggiungicomando_oneshot(comando.SET_CORRENTE_RPO + StringVault.GetString(64744) + PumpTestForm.GetRPOFromTable(pump_rpo_value_off));
            }

            // The inverter voltage string for speed 0 is built by calcola_velocita and appended to
            // the voltage command.
            string tensione = calcola_velocita(0);
            aggiungicomando_oneshot(comando.SET_TENSIONE_INVERTER + StringVault.GetString(64744) + tensione);

            // The motor stop depends on the hardware. An evolution bench uses SET_STOP_PUMP_CR.
            // Otherwise the ABB stop is used when INVERTER_UTILIZZATO matches that string, and
            // both the KEB right and left stops are queued in any other case.
            if (bench_evolution)
            {
                aggiungicomando_oneshot(comando.SET_STOP_PUMP_CR);
            }
            else
            {
                if (INVERTER_UTILIZZATO == StringVault.GetString(64746))
                {
                    aggiungicomando_oneshot(comando.SET_STOP_MOTORE_ABB);
                }
                else
                {
                    aggiungicomando_oneshot(comando.SET_STOP_MOTORE_KEB_RIGHT);
                    aggiungicomando_oneshot(comando.SET_STOP_MOTORE_KEB_LEFT);
                }
            }

            // Each valve-off command is queued separately, followed by DISABLE_KIT, so they reach
            // the bench in this order after the motor stop.
            aggiungicomando_oneshot(comando.SET_EVF_OFF);

            aggiungicomando_oneshot(comando.SET_EVD_OFF);
            aggiungicomando_oneshot(comando.SET_EVR_OFF);
            aggiungicomando_oneshot(comando.SET_EV1_OFF);
            aggiungicomando_oneshot(comando.SET_EV2_OFF);
            aggiungicomando_oneshot(comando.SET_EV3_OFF);
            aggiungicomando_oneshot(comando.SET_EV4_OFF);
            aggiungicomando_oneshot(comando.SET_EV5_OFF);
            aggiungicomando_oneshot(comando.SET_EV6_OFF);
            aggiungicomando_oneshot(comando.SET_EVF_OFF);
            aggiungicomando_oneshot(comando.DISABLE_KIT);

            // These flags are set only after every stop command is queued.
            disattiva_vacuum = true;
            OPERAZIONE_CORRENTE = StringVault.GetString(64750);
        }

        /// <summary>
        /// Rewrites one substring in the command and logs it. It then stores the command in the
        /// first empty slot among the first cvd(39) entries of buffer_oneshot. If every slot is
        /// taken, the command is dropped without any error.
        /// </summary>
        public static void aggiungicomando_oneshot(string comando)
        {
            comando = comando.Replace(StringVault.GetString(64758), StringVault.GetString(64760));

            PrintLog(StringVault.GetString(65306) + comando);
            METODO_CORRENTE = StringVault.GetString(64762);

            for (int i = 0; i < IntConstants.cvd(39); i++)
            {
                if (buffer_oneshot[i].Length == 0)
                {
                    buffer_oneshot[i] = comando;
                    return;
                }
            }
        }

        #endregion

        #region //---------------- ABILITAZIONE MENU ----------------

        /// <summary>
        /// Three cases follow. The first login value enables both menu items. The second disables
        /// only the simulator item and leaves loginMenuItem as it was. Any other value, including
        /// an empty one, disables both.
        /// </summary>
        private void UpdateMenuAccess()
        {
            string login = LOGIN;

            if (login == StringVault.GetString(65316))
            {
                loginMenuItem.Enabled = true;
                SimulatorMenuItem.Enabled = true;
                return;
            }

            if (login == StringVault.GetString(65324))
            {
                SimulatorMenuItem.Enabled = false;
                return;
            }

            loginMenuItem.Enabled = false;
            SimulatorMenuItem.Enabled = false;
        }

        #endregion
    }
}
