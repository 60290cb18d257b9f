/*
 * Drives the main form's periodic housekeeping: a timer tick handler that blinks a caption, counts
 * test time, paces once-every-N-ticks work, advances test progress bars and appends chart points,
 * plus a license check, a release-parameter loader and alarm label helpers. The tick handler reads
 * and writes many form fields that other code sets as one-shot requests (vacuum, PID start, user
 * change, sensor visibility) and clears each request once acted on. License flags set elsewhere
 * decide both the status text in CheckLicenseStatus and whether the tick handler saves counters
 * and exits. LoadReleaseParameters reads a parameter file from the startup folder, trying two
 * encodings in turn.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using CryptoLib;
using Connections;
using System.Management;
using System.Globalization;
using Dundas.Charting.WinControl;

namespace ZALVOTRA
{
    public partial class Form1 : Form, CommunicationMember
    {
        #region Metodi privati

        /// <summary>
        /// Checks the identity values first and, only when they match, the serial; either mismatch,
        /// or the last-version error, shows a box and ends the process after a pause. The status
        /// label is then written several times, so the last matching rule wins: the last-version
        /// text overrides every earlier one.
        /// </summary>
        private void CheckLicenseStatus()
        {
            // Both sides are upper-cased, so the comparison ignores letter case.
            if ((LICENZA_ID.ToUpper() != ID_INFO.ToUpper()))
            {
                if ((MessageBox.Show((StringVault.GetString(65337) + ID_INFO), StringVault.GetString(65368), MessageBoxButtons.OK) == DialogResult.OK))
                {
                    LICENZA_INVALIDA = true;
                    Thread.Sleep(IntConstants.cvd(984));
                    Environment.Exit(0);
                }
            }
            else
            {
                // Reached only when the identity matched, so a wrong identity is reported on its
                // own and the serial is never checked.
                if ((LICENZA_MATRICOLA.ToUpper() != SERIAL.ToUpper()))
                {
                    if ((MessageBox.Show((StringVault.GetString(65376) + SERIAL), StringVault.GetString(65368), MessageBoxButtons.OK) == DialogResult.OK))
                    {
                        MessageBox.Show(StringVault.GetString(65419));
                        LICENZA_INVALIDA = true;
                        Thread.Sleep(IntConstants.cvd(984));
                        Environment.Exit(0);
                    }
                }
            }
            if ((ERRORE_ULTIMA_VERSIONE == true))
            {
                if ((MessageBox.Show((StringVault.GetString(65440)), StringVault.GetString(65368), MessageBoxButtons.OK) == DialogResult.OK))
                {
                    LICENZA_INVALIDA = true;
                    Thread.Sleep(IntConstants.cvd(984));
                    Environment.Exit(0);
                }
            }
            if ((LICENZA_INVALIDA == true))
            {
                captionLabel57.Text = StringVault.GetString(65471);
            }
            // Payment-expired or not-found takes the else branch; only when both are false do the
            // expiry and system-date flags choose the text.
            if (((LICENZA_PAGAMENTO_SCADUTA == false)
                        && (LICENZA_NON_TROVATA == false)))
            {
                if ((LICENZA_SCADUTA == true))
                {
                    captionLabel57.Text = (StringVault.GetString(65504));
                }
                else
                {
                    // With no expiry and no date error this branch changes no label, so any
                    // earlier text stays.
                    if ((ERRORE_DATA_SISTEMA == true))
                    {
                        captionLabel57.Text = (StringVault.GetString(65523));
                    }
                    else
                    {
                        new CultureInfo(StringVault.GetString(65025));
                    }

                }

            }
            else
            {
                captionLabel57.Text = StringVault.GetString(65487);
            }
            if ((ERRORE_ULTIMA_VERSIONE == true))
            {
                captionLabel57.Text = StringVault.GetString(65031);
            }
        }

        /// <summary>
        /// Runs once per timer tick and does every step in order on the UI thread; later steps read
        /// flags that earlier steps and other handlers set.
        /// </summary>
        private void OnSecondTimerTick(object sender, EventArgs e)
        {
            // Swapping between two texts on each tick makes the caption blink with a period of two
            // ticks.
            if ((captionLabel47.Text == StringVault.GetString(65045)))
            {
                captionLabel47.Text = StringVault.GetString(65062);
            }
            else
            {
                captionLabel47.Text = StringVault.GetString(65045);
            }
            // The flag is not cleared here, so the buffer is emptied on every tick for as long as
            // it stays set.
            if ((azzera_tempo_risposta == true))
            {
                svuota_buffer_tempo_di_risposta();
            }
            // While the clock reads earlier than the start date the function buttons and login
            // menu are disabled; nothing in this handler enables them again.
            if ((System.DateTime.Now < DATA_START_SOFTWARE))
            {
                F1ButtonBox.Enabled = (1 == 0);
                F2ButtonBox.Enabled = (1 == 0);
                F3ButtonBox.Enabled = (1 == 0);
                F4ButtonBox.Enabled = (1 == 0);
                F6ButtonBox.Enabled = (1 == 0);
                F7ButtonBox.Enabled = (1 == 0);
                F8ButtonBox.Enabled = (1 == 0);
                Menu_Login.Enabled = (1 == 0);

                this.captionLabel57.Text = StringVault.GetString(65079);
            }
            if ((TERMOREGOLAZIONE == true))
            {
                // A fixed span is added per tick, so the totals grow by tick count, not by
                // measured wall-clock time.
                System.TimeSpan delta = System.TimeSpan.FromSeconds(IntConstants.dfj(1));
                Counters.time_test = Counters.time_test.Add(delta);
                bool any_found = false;
                for (int index = 0; (index 
                            < IntConstants.cvd(9)); index = (index + 1))
                {
                    if ((InjectorTestForm.CODIFICA_INJ[index] == true))
                    {
                        any_found = true;
                    }

                }
                // Coding time grows only while at least one of the checked injector coding flags
                // is set, so it never exceeds the test time.
                if ((any_found == true))
                {
                    Counters.time_codifiche = Counters.time_codifiche.Add(delta);
                }

            }
            // The counter resets to 0 once it passes the threshold, so the block below runs once
            // every threshold-plus-one ticks.
            tick5sec = (tick5sec + 1);
            if ((tick5sec > IntConstants.cvd(7)))
            {
                tick5sec = 0;
                if (((LICENZA_PAGAMENTO_SCADUTA == true)
                            || (ERRORE_DATA_SISTEMA == true)
                            || (LICENZA_NON_TROVATA == true)))
                {
                    // Any of the three license faults closes the program through the
                    // counter-saving path at the next paced check.
                    SaveCountersAndExit(null, null);
                }
                // A one-shot request: the command is queued once and the flag cleared, with
                // pid_gia_attivato recording that it was sent.
                if ((partenza_pid == true))
                {
                    aggiungicomando_oneshot(comando.SET_CONTROLLO_PRESSIONE_ON);
                    partenza_pid = (1 == 0);
                    pid_gia_attivato = true;
                }
            }
            if ((TicketExpired == true))
            {
                // Counts down one per tick; the form closes only on the tick that reaches exactly
                // 0, after which the count goes negative and Close is not called again.
                timer_show_message -= 1;
                if ((timer_show_message == 0))
                {
                    this.backForm.Close();
                }
            }
            // Shows the read cycles counted since the previous tick, then resets the count so the
            // next tick shows a fresh per-tick figure.
            formrawdata.label_current_cmd.Text = ReadCycleBase.ToString();
            ReadCycleBase = 0;
            if (cambiauser == true)
            {
                UpdateMenuAccess();
                cambiauser = false;
            }
            // The bar shows elapsed time as Maximum minus the remaining count, e.g. Maximum 60
            // with 45 left gives a value of 15; the count only falls while the pressure ramp state
            // is 0.
            if (QUANTOMANCA > 0)
            {
                if (((TESTINCORSO_POMPA == true)
                            && (currPressureRamp.state == 0)))
                {
                    QUANTOMANCA = (QUANTOMANCA - 1);
                    PumpTestForm.progressBar1.Value = (PumpTestForm.progressBar1.Maximum - QUANTOMANCA);
                }
            }
            // Checked separately from the pump block and reads QUANTOMANCA again, so the injector
            // countdown also updates its remaining-time label.
            if (QUANTOMANCA > 0)
            {
                if (((TESTINCORSO_INIETTORE == true)
                            && (currPressureRamp.state == 0)))
                {
                    QUANTOMANCA = (QUANTOMANCA - 1);
                    InjectorTestForm.label_time.Text = QUANTOMANCA.ToString();
                    InjectorTestForm.progressBar1.Value = (InjectorTestForm.progressBar1.Maximum - QUANTOMANCA);
                }
            }
            // For three machine types vacuum requests are ignored; for all others each request
            // becomes a forced state and the request flag is cleared.
            if ((MACHINE.ToUpper() != StringVault.GetString(65090)))
            {
                if ((MACHINE.ToUpper() != StringVault.GetString(65099)))
                {
                    if ((MACHINE.ToUpper() != StringVault.GetString(65107)))
                    {
                        if ((setta_vacuum_off == true))
                        {
                            forza_stato_vacuum_off = true;
                            setta_vacuum_off = (1 == 0);
                        }
                        if ((setta_vacuum_on == true))
                        {
                            forza_stato_vacuum_on = true;
                            setta_vacuum_on = (1 == 0);
                        }
                    }
                }
            }
            this.volteuscito1secondo = (this.volteuscito1secondo + 1);
            // A locked alarm is offered a restore consent while the path is clear; with the pulse
            // generator present the piezo board must also be ready.
            if ((allarme.LOCK == true))
            {
                if ((this.vialibera == true))
                {
                    if ((impulsatore == true))
                    {
                        if ((Piezoboard_ok == true))
                        {
                            HandleIncomingMessage(comando.SET_CONSENSO_RIPRISTINO, 0);
                        }
                    }
                    else
                    {
                        HandleIncomingMessage(comando.SET_CONSENSO_RIPRISTINO, 0);
                    }
                }
            }
            ProcessAlarms();
            // When the injector limit equals a specific value, a nonzero error code is used as a
            // countdown and the regulator-disable command is sent once, on the tick it reaches 0.
            if (((LICENZA_MAX_INIETTORI_UTILIZZABILI == IntConstants.cvd(608))
                        && (this.lastErrorCode > 0)))
            {
                this.lastErrorCode -= 1;
                if ((this.lastErrorCode == 0))
                {
                    HandleIncomingMessage((comando.SET_DISABILITAZIONE_REGOLATORI + StringVault.GetString(65115)), 0);
                }
            }
            // The remainder of the tick count chooses the phase: remainder 0 sets
            // DUESECONDI_PASSATI and runs the injector label update and pressure ramp, remainder 1
            // clears the flag, other remainders leave it unchanged.
            int rem = (this.volteuscito1secondo % IntConstants.cvd(1));
            if ((rem == 0))
            {
                DUESECONDI_PASSATI = true;
                // The labels come from the record of the injector currently chosen for test; with
                // none installed both labels get the same fallback text.
                if ((HasInstalledInjector() == true))
                {
                    this.label_iniettore_corrente.Text = ((datiiniettore[FreeTestForm.INIETTORE_DA_TESTARE].Manufacturer + (StringVault.GetString(65116) + datiiniettore[FreeTestForm.INIETTORE_DA_TESTARE].InjectorCode)));
                    if ((datiiniettore[FreeTestForm.INIETTORE_DA_TESTARE].InjectorType.ToUpper() == StringVault.GetString(65118)))
                    {
                        this.label_injtype.Text = StringVault.GetString(65124);
                    }
                    else
                    {
                        this.label_injtype.Text = StringVault.GetString(65147);
                    }
                }
                else
                {
                    this.label_iniettore_corrente.Text = StringVault.GetString(65163);
                    this.label_injtype.Text = StringVault.GetString(65163);
                }
                RunRampPressure();
            }
            else if ((rem == 1))
            {
                DUESECONDI_PASSATI = false;
            }
            // Appends one flow point per tick; small flows keep a fixed axis maximum, larger ones
            // scale the maximum from the current flow so the new point fits.
            if ((AGGIORNA_GRAFICO_INIETTORE == true))
            {
                InjectorTestForm.chart1.Series[StringVault.GetString(65166)].ChartArea = StringVault.GetString(65166);
                // Axis errors are swallowed so a chart failure does not stop the point from being
                // added or the rest of the tick.
                try
                {
                    if ((FLUSSO_INJ < IntConstants.dfi(35)))
                    {
                        ((AxisScale)(InjectorTestForm.chart1.ChartAreas[StringVault.GetString(65166)].AxisY)).Maximum = IntConstants.dfj(29);
                    }
                    else
                    {
                        ((AxisScale)(InjectorTestForm.chart1.ChartAreas[StringVault.GetString(65166)].AxisY)).Maximum = ((FLUSSO_INJ * IntConstants.dfi(99)) 
                                    + IntConstants.dfi(9));
                    }

                }
                catch
                {
                }
                InjectorTestForm.chart1.Series[StringVault.GetString(65166)].Points.AddY(FLUSSO_INJ);
            }
            if ((AGGIORNA_GRAFICO_POMPA == true))
            {
                // Two named pump tests plot pressure; any other non-empty test name plots pump
                // flow, and an empty name plots nothing.
                if (((PumpTestForm.NOME_TEST_DAESEGUIRE == StringVault.GetString(65174))
                            || (PumpTestForm.NOME_TEST_DAESEGUIRE == StringVault.GetString(65185))))
                {
                    PumpTestForm.chart1.Series[StringVault.GetString(65166)].ChartArea = StringVault.GetString(65166);
                    ((AxisScale)(PumpTestForm.chart1.ChartAreas[0].AxisY)).Maximum = ((PRESSIONE_ATTUALE * IntConstants.dfj(58)) 
                                + IntConstants.dfj(1));
                    PumpTestForm.chart1.Series[StringVault.GetString(65166)].Points.AddY(PRESSIONE_ATTUALE);
                }
                else
                {
                    if ((PumpTestForm.NOME_TEST_DAESEGUIRE != ""))
                    {
                        PumpTestForm.chart1.Series[StringVault.GetString(65166)].ChartArea = StringVault.GetString(65166);
                        ((AxisScale)(PumpTestForm.chart1.ChartAreas[0].AxisY)).Maximum = ((FLUSSO_PUMP * IntConstants.dfi(34)) 
                                    + IntConstants.dfi(9));
                        PumpTestForm.chart1.Series[StringVault.GetString(65166)].Points.AddY(FLUSSO_PUMP);
                    }

                }

            }
            // The free tests scroll: each tick moves the offset on, and once it passes the
            // threshold the X minimum follows it so only the latest points stay in view.
            if ((TESTINCORSO_FREEPUMP == true))
            {
                FreeTestForm.chart1.Series[StringVault.GetString(65166)].ChartArea = StringVault.GetString(65166);
                FreeTestForm.offset_axisx++;
                try
                {
                    if ((FreeTestForm.offset_axisx > IntConstants.cvd(15)))
                    {
                        ((AxisScale)(FreeTestForm.chart1.ChartAreas[StringVault.GetString(65166)].AxisX)).Minimum = (FreeTestForm.offset_axisx - IntConstants.cvd(14));
                    }
                    FreeTestForm.chart1.Series[StringVault.GetString(65166)].ChartArea = StringVault.GetString(65166);
                    ((AxisScale)(FreeTestForm.chart1.ChartAreas[0].AxisY)).Maximum = ((FLUSSO_PUMP * IntConstants.dfi(34)) 
                                + IntConstants.dfi(9));
                    FreeTestForm.chart1.Series[StringVault.GetString(65166)].Points.AddY(FLUSSO_PUMP);
                }
                catch (Exception)
                {
                }
            }
            if ((TESTINCORSO_FREEINJ == true))
            {
                // Shares offset_axisx with the free pump block, so with both tests running the
                // offset moves two steps per tick.
                FreeTestForm.offset_axisx++;
                if ((FreeTestForm.offset_axisx > IntConstants.cvd(15)))
                {
                    ((AxisScale)(FreeTestForm.chart2.ChartAreas[StringVault.GetString(65166)].AxisX)).Minimum = (FreeTestForm.offset_axisx - IntConstants.cvd(14));
                }
                ((AxisScale)(FreeTestForm.chart2.ChartAreas[StringVault.GetString(65166)].AxisX)).Maximum = (FreeTestForm.offset_axisx + 1);
                FreeTestForm.chart2.Series[0].ChartArea = StringVault.GetString(65166);
                try
                {
                    if ((FLUSSO_INJ < IntConstants.dfi(35)))
                    {
                        ((AxisScale)(FreeTestForm.chart2.ChartAreas[0].AxisY)).Maximum = IntConstants.dfj(29);
                    }
                    else
                    {
                        ((AxisScale)(FreeTestForm.chart2.ChartAreas[0].AxisY)).Maximum = ((FLUSSO_INJ * IntConstants.dfj(59)) 
                                    + IntConstants.dfj(1));
                    }
                }
                catch
                {
                }
                FreeTestForm.chart2.Series[0].Points.AddY(FLUSSO_INJ);
            }

            // Status labels refresh only while the F7 view flag is set.
            if ((STATO_F7 == true))
            {
                this.UpdateStatusLabels();
            }
            // One-shot requests: each shows its pair of sensor labels once and clears the flag.
            if ((visualizza_sensore_pompa_interna == true))
            {
                visualizza_sensore_pompa_interna = false;
                captionLabel51.Visible = true;
                captionLabel52.Visible = true;
            }
            if ((visualizza_sensore_pompa_input == true))
            {
                visualizza_sensore_pompa_input = false;
                captionLabel50.Visible = true;
                captionLabel49.Visible = true;
            }
        }

        /// <summary>
        /// Without the parameter file a default release value is used and VER_C and info_cr are
        /// left unchanged.
        /// </summary>
        private void LoadReleaseParameters()
        {
            if ((File.Exists((Application.StartupPath + StringVault.GetString(65196))) == true))
            {
                this.ReadParameterFile((Application.StartupPath + StringVault.GetString(65196)));
            }
            else
            {
                RELEASE_PARAMETRI = StringVault.GetString(65218);
            }

        }

        /// <summary>
        /// Tries the compressed format first; any exception, including a bad line, retries the same
        /// file with the second decryption. Each line holds a name and a value split on a separator
        /// character; names that match no known key are ignored.
        /// </summary>
        private void ReadParameterFile(string percorso)
        {
            try
            {
                FileStream fileStream = new FileStream(percorso, FileMode.Open, FileAccess.Read);
                MemoryStream key = new MemoryStream();
                new StreamCipher(IntConstants.cvd(128), 0).ExtractCompressedFile(fileStream, key);
                StreamReader streamReader = new StreamReader(key);
                char separatore_testuale = (char)IntConstants.cvd(79);
                string stringa;
                while (((stringa = streamReader.ReadLine()) != null))
                {
                    string[] tempLine = stringa.Split(separatore_testuale);
                    string nome = null;
                    string valore = null;
                    // An empty line leaves the name null so it matches no key; a non-empty line
                    // with no separator throws on the second field and moves to the fallback
                    // format.
                    if ((stringa.Length > 0))
                    {
                        nome = tempLine[0].Trim();
                        valore = tempLine[1];
                    }

                    if ((nome == StringVault.GetString(65232)))
                    {
                        RELEASE_PARAMETRI = valore;
                    }
                    else if ((nome == StringVault.GetString(65252)))
                    {
                        // The value is parsed in the base that the constant returns; text that is
                        // not valid in that base throws and triggers the fallback.
                        VER_C = System.Convert.ToInt32(valore, IntConstants.cvd(12));
                    }
                    else if ((nome == StringVault.GetString(65274)))
                    {
                        info_cr = System.Convert.ToByte(valore);
                    }
                }

                streamReader.Close();
                new StreamCipher(VER_C, info_cr);
            }
            catch
            {
                try
                {
                    FileStream filetrecor = new FileStream(percorso, FileMode.Open, FileAccess.Read);
                    MemoryStream myKey = new MemoryStream();
                    // The fallback format sets only the release text and VER_C; info_cr keeps its
                    // previous value.
                    new StreamCipher(0).DecryptStreamWithKeyOne(filetrecor, myKey);
                    StreamReader myStreamReader = new StreamReader(myKey);
                    char myseparatore_testuale = (char)IntConstants.cvd(79);
                    string riga;
                    while (((riga = myStreamReader.ReadLine()) != null))
                    {
                        string[] campi = riga.Split(myseparatore_testuale);
                        string nome = null;
                        string valore = null;
                        if ((riga.Length > 0))
                        {
                            nome = campi[0].Trim();
                            valore = campi[1];
                        }

                        if ((nome == StringVault.GetString(65232)))
                        {
                            RELEASE_PARAMETRI = valore;
                        }
                        else if ((nome == StringVault.GetString(65252)))
                        {
                            VER_C = System.Convert.ToInt32(valore, IntConstants.cvd(TIMEOUT_MSG_TICKET));
                        }
                    }

                    myStreamReader.Close();
                }
                catch (Exception ex)
                {
                    // When both formats fail the error is logged and the fields keep whatever
                    // values they held before the call.
                    AppLog.LogError((StringVault.GetString(63747) + ex.ToString()));
                }

            }

        }

        /// <summary>
        /// One specific message means no alarm and shows both labels in green; any other text is
        /// shown as the alarm in red beside a fixed caption.
        /// </summary>
        private void ReportAlarm(string msg)
        {
            if ((msg == (StringVault.GetString(63767))))
            {
                this.captionLabel15.ForeColor = Color.PaleGreen;
                this.captionLabel15.Text = StringVault.GetString(63767);
                this.captionLabel16.Text = (StringVault.GetString(63768));
                this.captionLabel16.ForeColor = Color.PaleGreen;
            }
            else
            {
                this.captionLabel16.ForeColor = Color.Red;
                this.captionLabel15.ForeColor = Color.Red;
                this.captionLabel16.Text = (StringVault.GetString(63774));
                this.captionLabel15.Text = msg;
            }

        }

        /// <summary>
        /// Returns true only while the pressure-switch alarm and thermoregulation are both on, and
        /// in that case also reports the alarm and sets the alarm flags.
        /// </summary>
        private bool IsAlarmSuppressed()
        {
            bool allarme_attivo = false;
            if ((allarme.PRESSOSTATO == true))
            {
                if ((TERMOREGOLAZIONE == true))
                {
                    allarme_settato = true;
                    allarme_ok = true;
                    // Counts consecutive calls in alarm; a block is requested once the count
                    // reaches the threshold, and any call where either condition is off resets the
                    // count to 0.
                    secondi_in_allarme_pressostato = (secondi_in_allarme_pressostato + 1);
                    if ((secondi_in_allarme_pressostato < IntConstants.cvd(7)))
                    {
                        richiesta_blocco = (1 == 0);
                    }
                    else
                    {
                        richiesta_blocco = true;
                    }
                    this.ReportAlarm(StringVault.GetString(63780));
                    allarme_attivo = true;
                }
                else
                {
                    secondi_in_allarme_pressostato = 0;
                }
            }
            else
            {
                secondi_in_allarme_pressostato = 0;
            }
            return allarme_attivo;
        }

           #endregion
    }
}
