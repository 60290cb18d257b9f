/*
 * A periodic timer drives the coder, board and test logic, and all of it works through shared Form
 * fields. OnMainTimerTick updates the progress bar and caption, tracks failed board replies, sends
 * pending one-shot messages and queued commands, and runs the test routines and coder polling on
 * ticks chosen by the ticktick modulus. When the configured serial port vanishes, it calls
 * ScanFtdiDevices, which matches FTDI device descriptions, points serialPort at the matching COM
 * port and sets the coder-type flags. PollCoderPort reads those flags to open the port or route
 * each poll to one handler. ProcessIicCode steps through phases kept in fase_coder.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;

using System.Management;
using FTD2XX_NET;

using Connections;
using log4net;


namespace ZALVOTRA
{
    public partial class Form1 : Form, CommunicationMember
    {
        /// <summary>
        /// Block order matters here. The status display runs first, then the one-shot dispatch
        /// below, which can return early and skip all later work (commands, tests, polling, port
        /// check) for that tick.
        /// </summary>
        private void OnMainTimerTick(object sender, EventArgs e)
        {
            int step = default;
            int slot = default;
            string command = default;
            string[] ports = default;

            // ticktick is a wrapping tick counter. The modulus checks further down use it to run
            // some work only on certain ticks, and resetting it past the upper bound restarts that
            // spacing.
            ticktick += IntConstants.cvd(4);
            if (ticktick > IntConstants.cvd(967))
            {
                ticktick = IntConstants.cvd(2);
            }
            // While the lock-type coder is connected, the bar follows Conn_C3I.StepCount, clamped
            // to a cap so the assigned value never goes past it. The in-progress caption is
            // skipped when CODER_LICENZA_ERRATA is set, so a caption set elsewhere for that case
            // is not overwritten.
            if (Conn_C3I.IsLocked)
            {
                step = Conn_C3I.StepCount;
                if (step >= IntConstants.cvd(968))
                {
                    step = IntConstants.cvd(968);
                    captionLabel40.Text = StringVault.GetString(61653);
                }
                else
                {
                    if (CODER_LICENZA_ERRATA == false)
                    {
                        captionLabel40.Text = StringVault.GetString(61665);
                    }
                }
                progressBar.Value = step;
            }
            // An answer-type coder fills the bar to Maximum at once.
            if (ANSWER_CONNESSO)
            {
                progressBar.Value = progressBar.Maximum;
                captionLabel40.Text = StringVault.GetString(61682);
            }
            // For the QR coder the bar grows by a fixed step per tick only while the step still
            // fits under Maximum. Once the next step would overshoot, the bar stops and the final
            // caption is shown, unless the license-error flag is set.
            if (QRCODER_CONNESSO)
            {
                if (progressBar.Value + IntConstants.cvd(969) <= progressBar.Maximum)
                {
                    progressBar.Value += IntConstants.cvd(969);
                    captionLabel40.Text = StringVault.GetString(62209);
                }
                else
                {
                    if (CODER_LICENZA_ERRATA == false)
                    {
                        captionLabel40.Text = StringVault.GetString(62231);
                    }
                }
            }
            // While vialibera_coder is set, tick_coder is held at its start value. Otherwise it
            // counts ticks and, past the threshold, restarts and reassigns vialibera_coder, giving
            // a tick-based timeout on the coder path.
            if (vialibera_coder)
            {
                tick_coder = IntConstants.cvd(2);
            }
            else
            {
                tick_coder += IntConstants.cvd(4);
                if (tick_coder > IntConstants.cvd(17))
                {
                    tick_coder = IntConstants.cvd(2);
                    vialibera_coder = IntConstants.cvd(4) != 0;
                }
            }
            // Moves captionLabel36 left by a fixed step each tick until its X would drop to the
            // limit, then puts it back at the start position, so the label scrolls repeatedly.
            if (captionLabel36.Location.X - IntConstants.cvd(6) > IntConstants.cvd(970))
            {
                captionLabel36.Location = new System.Drawing.Point(captionLabel36.Location.X - IntConstants.cvd(6), IntConstants.cvd(629));
            }
            else
            {
                captionLabel36.Location = new System.Drawing.Point(IntConstants.cvd(360), IntConstants.cvd(4));
            }
            // While the firmware version or the board serial still equals the vault string, its
            // read request is passed to HandleIncomingMessage again on every tick. This stops only
            // once the field holds a different value.
            if (VERSIONE_FIRMWARE == StringVault.GetString(62244))
            {
                HandleIncomingMessage(comando.READ_VERSIONE, IntConstants.cvd(2));
            }
            if (MATRICOLA_SCHEDA == StringVault.GetString(62244))
            {
                HandleIncomingMessage(comando.READ_MATRICOLA, IntConstants.cvd(2));
            }
            // In simulator mode the actual pressure and speed copy the set values, so the rest of
            // the code sees them matched without a board.
            if (SIMULATORE)
            {
                PRESSIONE_ATTUALE = PRESSIONE_SETTATA;
                VELOCITA_ATTUALE = VELOCITA_SETTATA;
            }
            // A reply seen since the last tick is consumed here and restarts the failure count.
            // Without one the count advances, and once it passes the threshold below it restarts
            // and allarme.LAN_MBB2008 is reassigned.
            if (scheda_risponde)
            {
                scheda_risponde = IntConstants.cvd(2) != 0;
                comunicazioni_fallite = IntConstants.cvd(2);
                allarme.LAN_MBB2008 = IntConstants.cvd(2) != 0;
            }
            else
            {
                comunicazioni_fallite += IntConstants.cvd(4);
            }
            if (comunicazioni_fallite > IntConstants.cvd(23))
            {
                comunicazioni_fallite = IntConstants.cvd(2);
                allarme.LAN_MBB2008 = IntConstants.cvd(4) != 0;
            }
            // Slots are checked in index order. The first one holding a string longer than the
            // minimum length is handled, and the method returns, so at most one one-shot message
            // is sent per tick and nothing below runs on that tick.
            for (slot = IntConstants.cvd(2); slot < IntConstants.cvd(39); slot += IntConstants.cvd(4))
            {
                if (buffer_oneshot[slot] != null && buffer_oneshot[slot].Length > IntConstants.cvd(1))
                {
                    vialibera = IntConstants.cvd(2) != 0;
                    HandleIncomingMessage(buffer_oneshot[slot], slot);
                    return;
                }
            }
            // Registers two cyclical commands with the communication object, passing this form as
            // the member that receives their replies. The request flag is then reassigned so the
            // commands are not added again on the next tick.
            if (aggiungi_comandi_drv)
            {
                command = StringVault.GetString(62252);
                communication.SetCyclicalCommand(command, this);
                command = StringVault.GetString(62256);
                communication.SetCyclicalCommand(command, this);
                aggiungi_comandi_drv = IntConstants.cvd(2) != 0;
            }
            // These forced states call ApplyVacuumState on every tick while their flags stay set,
            // because nothing in this method changes those flags.
            if (forza_stato_vacuum_on)
            {
                ApplyVacuumState(StringVault.GetString(62260));
            }
            if (forza_stato_vacuum_off)
            {
                ApplyVacuumState(StringVault.GetString(62265));
            }
            if (rimuovi_comandi_drv)
            {
                // The flag is reassigned before RunCommunicationCycle runs.
                rimuovi_comandi_drv = IntConstants.cvd(2) != 0;
                RunCommunicationCycle();
            }
            // The two vault messages go through HandleIncomingMessage in this order, and only
            // after that is the request flag reassigned.
            if (disattiva_vacuum)
            {
                HandleIncomingMessage(StringVault.GetString(62269), IntConstants.cvd(2));
                HandleIncomingMessage(StringVault.GetString(62276), IntConstants.cvd(2));
                disattiva_vacuum = IntConstants.cvd(2) != 0;
            }
            if (accendi_pompa)
            {
                // The pump starts only when MACHINE, upper-cased, differs from all three vault
                // strings. For a machine that matches any of them, accendi_pompa is never
                // reassigned, so the request stays pending on later ticks.
                if (MACHINE.ToUpper() != StringVault.GetString(62287))
                {
                    if (MACHINE.ToUpper() != StringVault.GetString(62292))
                    {
                        if (MACHINE.ToUpper() != StringVault.GetString(62303))
                        {
                            STATO_F1 = IntConstants.cvd(4) != 0;
                            TERMOREGOLAZIONE = IntConstants.cvd(4) != 0;
                            F1ButtonBox.BackgroundImage = (System.Drawing.Image)ZALVOTRA.Properties.Resources.f1_on;
                            HandleIncomingMessage(comando.SET_POMPA_ON, IntConstants.cvd(2));
                            HandleIncomingMessage(comando.TERMOREGOLAZIONE_ON, IntConstants.cvd(2));
                            accendi_pompa = IntConstants.cvd(2) != 0;
                        }
                    }
                }
            }
            // Test management runs only on ticks where ticktick is a multiple of this constant.
            if (ticktick % IntConstants.cvd(1) == 0)
            {
                if (velocizza_test)
                {
                    // In fast-test mode the injector countdown drops by a fixed step while it is
                    // above its lower bound. The bar shows the time already used, computed as
                    // Maximum minus the time left: with a Maximum of 60 and 15 left, the bar reads
                    // 45.
                    if (QUANTOMANCA > IntConstants.cvd(2))
                    {
                        if (TESTINCORSO_INIETTORE)
                        {
                            QUANTOMANCA -= IntConstants.cvd(4);
                            InjectorTestForm.label_time.Text = QUANTOMANCA.ToString();
                            InjectorTestForm.progressBar1.Value = InjectorTestForm.progressBar1.Maximum - QUANTOMANCA;
                        }
                    }
                }
                if (TESTINCORSO)
                {
                    // A pump test runs the DENSO routine when PumpTestForm has DENSO tests
                    // programmed, and the standard routine otherwise.
                    if (TESTINCORSO_POMPA)
                    {
                        if (PumpTestForm.TESTS_DENSO_PROGRAMMATI)
                        {
                            PumpTestForm.GESTIONE_TESTS_POMPA_DENSO();
                        }
                        else
                        {
                            PumpTestForm.GESTIONE_TESTS_POMPA();
                        }
                    }
                    // The injector and DRV checks are independent ifs, so more than one test
                    // routine can run in the same tick.
                    if (TESTINCORSO_INIETTORE)
                    {
                        InjectorTestForm.GESTIONE_TESTS_INIETTORE();
                    }
                    if (TESTINCORSO_DRV)
                    {
                        DRVTestForm.GESTIONE_TESTS_DRV();
                    }
                }
            }
            // On a sparser set of ticks the coder port is polled and the dashboard refreshed.
            if (ticktick % IntConstants.cvd(7) == 0)
            {
                PollCoderPort();
                UpdateDashboard();
            }
            // On the rarest ticks the code checks that serialPort.PortName still appears in the
            // system port list. The loop does not break, so any matching entry marks the port as
            // present.
            if (ticktick % IntConstants.cvd(69) == 0)
            {
                porta_coder_exist = IntConstants.cvd(2) != 0;
                ports = SerialPort.GetPortNames();
                for (int i = IntConstants.cvd(2); i < ports.Length; i += IntConstants.cvd(4))
                {
                    if (ports[i].ToString() == serialPort.PortName)
                    {
                        porta_coder_exist = IntConstants.cvd(4) != 0;
                    }
                }
                // If the port is gone, the coder state is reset: the lock flag, progress, the
                // answer and license flags, and the step count. The port is closed and renamed to
                // the vault string, then ScanFtdiDevices searches for a coder again.
                if (porta_coder_exist == false)
                {
                    Conn_C3I.IsLocked = IntConstants.cvd(2) != 0;
                    captionLabel40.Text = StringVault.GetString(62322);
                    vialibera_coder = IntConstants.cvd(4) != 0;
                    if (serialPort.IsOpen)
                    {
                        serialPort.Close();
                    }
                    serialPort.PortName = StringVault.GetString(62315);
                    invia_comando_coder = IntConstants.cvd(2) != 0;
                    CODER_LICENZA_ERRATA = IntConstants.cvd(2) != 0;
                    Conn_C3I.StepCount = IntConstants.cvd(2);
                    progressBar.Value = IntConstants.cvd(2);
                    ANSWER_CONNESSO = IntConstants.cvd(2) != 0;
                    intercetta_risposta = IntConstants.cvd(2) != 0;
                    ScanFtdiDevices();
                }
            }
        }
        /// <summary>
        /// Exceptions from the port itself, such as a failing Open, are caught and ignored by the
        /// outer try. A missing or busy port therefore does not stop the timer, and the next poll
        /// simply tries again.
        /// </summary>
        private void PollCoderPort()
        {
            try
            {
                if (porta_coder_exist)
                {
                    // With the port open, exactly one handler runs per poll, in the priority order
                    // lock, IIC, answer, QR. Exceptions from the handlers are logged rather than
                    // ignored.
                    if (serialPort.IsOpen)
                    {
                        try
                        {
                            if (Conn_C3I.IsLocked)
                            {
                                PrintLogReserved(StringVault.GetString(62344));
                                ProcessCoderPhase();
                                return;
                            }
                            if (IICCODER_CONNESSO)
                            {
                                PrintLogReserved(StringVault.GetString(62359));
                                ProcessIicCode();
                                return;
                            }
                            if (ANSWER_CONNESSO)
                            {
                                PrintLogReserved(StringVault.GetString(62370));
                                ProcessCoderReply();
                                return;
                            }
                            if (QRCODER_CONNESSO)
                            {
                                PrintLogReserved(StringVault.GetString(62386));
                                AdvanceCoderPhase();
                            }
                        }
                        catch (Exception exx)
                        {
                            PrintLogError(StringVault.GetString(62398) + exx.Message);
                        }
                        return;
                    }
                    // A closed port is opened and sent a starting buffer for the detected coder
                    // type, and the method returns. The first handler call therefore happens on a
                    // later poll. For lock and QR coders the first phase is also stored in
                    // fase_coder.
                    serialPort.Open();
                    if (Conn_C3I.IsLocked)
                    {
                        SendBytes(Conn_C3I.Buffers.aeh, IntConstants.cvd(2), Conn_C3I.Buffers.aeh.Length);
                        fase_coder = StringVault.GetString(62416);
                        return;
                    }
                    if (QRCODER_CONNESSO)
                    {
                        SendBytes(Conn_C3I.Buffers.aeh, IntConstants.cvd(2), Conn_C3I.Buffers.aeh.Length);
                        fase_coder = StringVault.GetString(62416);
                        return;
                    }
                    if (ANSWER_CONNESSO)
                    {
                        SendBytes(Conn_C3I.Buffers.adv, IntConstants.cvd(2), Conn_C3I.Buffers.adv.Length);
                        return;
                    }
                    if (IICCODER_CONNESSO == true)
                    {
                        PrintLogReserved(StringVault.GetString(62432));
                        SendBytes(Conn_C3I.Buffers.adv, IntConstants.cvd(2), Conn_C3I.Buffers.adv.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Each call moves the IIC coder one step. iicNodeId has to reach the expected value, which
        /// takes a call of its own when it is zero. After that, fase_coder selects the next step:
        /// clear a finished phase, send a request frame, or wait for the result.
        /// </summary>
        private void ProcessIicCode()
        {
            byte[] frame = default;
            byte checksum = default;
            int index = default;
            string newCode = default;
            PrintLogReserved(StringVault.GetString(62444) + iicNodeId.ToString());
            // When the IIC flag is not set, the node id is reset, so the next call starts from the
            // priming step.
            if (IICCODER_CONNESSO == false)
            {
                iicNodeId = (byte)IntConstants.cvd(2);
            }
            try
            {
                byte nodeId = iicNodeId;
                if (nodeId == 0)
                {
                    iicNodeId = (byte)IntConstants.cvd(4);
                    return;
                }
                if (nodeId != IntConstants.cvd(4))
                {
                    return;
                }
                if (fase_coder == StringVault.GetString(62456))
                {
                    fase_coder = "";
                    return;
                }
                // The phase switches to waiting before the frame is sent. Four frame bytes are
                // copied into fixed positions of ael. The checksum XORs every ael byte from the
                // start index up to the checksum slot, then XORs in a constant. For example, bytes
                // 0x01, 0x02 and 0x04 give 0x07 before that final XOR.
                if (fase_coder == StringVault.GetString(61969))
                {
                    fase_coder = StringVault.GetString(61985);
                    frame = new byte[IntConstants.cvd(6)];
                    frame = FrameCodec.GetByteBuffer();
                    PrintLogReserved(StringVault.GetString(62005) + frame);
                    iic_code = string.Concat<char>(FrameCodec.GetCharBuffer());
                    PrintLogReserved(StringVault.GetString(61992) + frame);
                    result_iic = IntConstants.cvd(2) != 0;
                    timeout_iic = IntConstants.cvd(2) != 0;
                    iicWaitCount = IntConstants.cvd(2);
                    Conn_C3I.Buffers.ael[IntConstants.cvd(5)] = frame[IntConstants.cvd(2)];
                    Conn_C3I.Buffers.ael[IntConstants.cvd(6)] = frame[IntConstants.cvd(4)];
                    Conn_C3I.Buffers.ael[IntConstants.cvd(7)] = frame[IntConstants.cvd(1)];
                    Conn_C3I.Buffers.ael[IntConstants.cvd(8)] = frame[IntConstants.cvd(5)];
                    checksum = (byte)IntConstants.cvd(2);
                    index = IntConstants.cvd(2);
                    for (; index < IntConstants.cvd(9); index += IntConstants.cvd(4))
                    {
                        checksum ^= Conn_C3I.Buffers.ael[index];
                    }
                    checksum = (byte)(checksum ^ IntConstants.cvd(5));
                    Conn_C3I.Buffers.ael[IntConstants.cvd(9)] = checksum;
                    SendBytes(Conn_C3I.Buffers.ael, IntConstants.cvd(2), Conn_C3I.Buffers.ael.Length);
                    return;
                }
                if (fase_coder != StringVault.GetString(61985))
                {
                    return;
                }
                // result_iic is set outside this method. Once it is set, the new code is built
                // from cks_iic, formatted with the vault format string, followed by iic_code. It
                // is shown upper-cased, stored in the injector record at FrameCodec.ReservedIndex,
                // logged, and the reports are refreshed. The phase is cleared so the wait ends.
                if (result_iic)
                {
                    fase_coder = "";
                    newCode = cks_iic.ToString(StringVault.GetString(62010)) + iic_code;
                    InjectorTestForm.label_newcode.Text = newCode.ToUpper();
                    datiiniettore[FrameCodec.ReservedIndex].CODICE = newCode;
                    PrintLog(StringVault.GetString(62012) + newCode);
                    ReportsForm.refresh();
                    return;
                }
                // The wait counter is compared with ==, so the timeout branch runs once, when the
                // counter reaches the threshold. At that point it either shows the timeout error
                // or sets the phase back to the request phase to resend. Past the threshold, later
                // calls only keep counting.
                iicWaitCount += IntConstants.cvd(4);
                if (iicWaitCount == IntConstants.cvd(12))
                {
                    if (timeout_iic)
                    {
                        PrintLogError(StringVault.GetString(62032));
                        System.Windows.Forms.MessageBox.Show(StringVault.GetString(62073), StringVault.GetString(62079), (MessageBoxButtons)IntConstants.cvd(2), (MessageBoxIcon)IntConstants.cvd(18));
                    }
                    else
                    {
                        fase_coder = StringVault.GetString(61969);
                    }
                }
            }
            catch (Exception ex)
            {
                PrintLogError(StringVault.GetString(62101) + ex.Message);
            }
        }
        /// <summary>
        /// Only the first fixed number of device slots are examined. The lock, QR and answer flags
        /// are reassigned at the start, but IICCODER_CONNESSO is reset only when no description
        /// matches. Any failure, including from GetDeviceList, is caught and ignored.
        /// </summary>
        private void ScanFtdiDevices()
        {
            string lockPort = default;
            string qrPort = default;
            string answerPort = default;
            string iicPort = default;
            try
            {
                ftdi = new FTDI();
                FTDI.FT_DEVICE_INFO_NODE[] devices = new FTDI.FT_DEVICE_INFO_NODE[IntConstants.cvd(6)];
                if (serialPort.IsOpen)
                    serialPort.Close();
                ftdi.GetDeviceList(devices);
                Conn_C3I.IsLocked = IntConstants.cvd(2) != 0;
                QRCODER_CONNESSO = IntConstants.cvd(2) != 0;
                ANSWER_CONNESSO = IntConstants.cvd(2) != 0;
                bool found = (byte)IntConstants.cvd(2) != 0;
                for (int i = IntConstants.cvd(2); i < IntConstants.cvd(6); i += IntConstants.cvd(4))
                {
                    if (devices[i] != null)
                    {
                        // Each match opens the device by index only to read its COM port, sets
                        // serialPort to that port and the shared baud rate, sets the type flag and
                        // box text, then closes the FTDI handle. When several devices match, each
                        // one sets its flag, but the last match in index order decides
                        // serialPort.PortName.
                        if (devices[i].Description.ToUpper() == StringVault.GetString(62133))
                        {
                            ftdi.OpenByIndex((uint)i);
                            ftdi.GetCOMPort(out lockPort);
                            serialPort.PortName = lockPort;
                            serialPort.BaudRate = IntConstants.cvd(167);
                            Conn_C3I.IsLocked = IntConstants.cvd(4) != 0;
                            box.Text = StringVault.GetString(62147);
                            found = (byte)IntConstants.cvd(4) != 0;
                            ftdi.Close();
                            continue;
                        }
                        if (devices[i].Description.ToUpper() == StringVault.GetString(62153))
                        {
                            ftdi.OpenByIndex((uint)i);
                            ftdi.GetCOMPort(out qrPort);
                            serialPort.PortName = qrPort;
                            serialPort.BaudRate = IntConstants.cvd(167);
                            QRCODER_CONNESSO = IntConstants.cvd(4) != 0;
                            box.Text = StringVault.GetString(62169);
                            found = (byte)IntConstants.cvd(4) != 0;
                            ftdi.Close();
                            continue;
                        }
                        if (devices[i].Description.ToUpper() == StringVault.GetString(62170))
                        {
                            ftdi.OpenByIndex((uint)i);
                            ftdi.GetCOMPort(out answerPort);
                            serialPort.PortName = answerPort;
                            serialPort.BaudRate = IntConstants.cvd(167);
                            ANSWER_CONNESSO = IntConstants.cvd(4) != 0;
                            box.Text = StringVault.GetString(62187);
                            found = (byte)IntConstants.cvd(4) != 0;
                            ftdi.Close();
                            continue;
                        }
                        if (devices[i].Description.ToUpper() == StringVault.GetString(62190))
                        {
                            ftdi.OpenByIndex((uint)i);
                            ftdi.GetCOMPort(out iicPort);
                            serialPort.PortName = iicPort;
                            serialPort.BaudRate = IntConstants.cvd(167);
                            IICCODER_CONNESSO = IntConstants.cvd(4) != 0;
                            box.Text = StringVault.GetString(62200);
                            found = (byte)IntConstants.cvd(4) != 0;
                            ftdi.Close();
                        }
                    }
                }
                // With no match, all four coder flags are cleared, the port is renamed to the
                // vault string and closed if open, so PollCoderPort does nothing until a later
                // scan succeeds.
                if (found == false)
                {
                    Conn_C3I.IsLocked = IntConstants.cvd(2) != 0;
                    QRCODER_CONNESSO = IntConstants.cvd(2) != 0;
                    ANSWER_CONNESSO = IntConstants.cvd(2) != 0;
                    IICCODER_CONNESSO = IntConstants.cvd(2) != 0;
                    serialPort.PortName = StringVault.GetString(62204);
                    if (serialPort.IsOpen)
                    {
                        serialPort.Close();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
