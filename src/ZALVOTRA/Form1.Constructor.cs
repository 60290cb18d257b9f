/*
 * The main form's constructor runs the whole program startup on the UI thread. It shows the
 * splash, starts the update worker, loads calibration, hardware and injector data, then checks the
 * licence, ticket, C3i and QR coder dates through LicenseValidator2 and sets the static licence
 * flags. If the calibration file failed to load, it exits the process. Otherwise it connects to
 * the board, sends the first commands, starts the timer, configures the views and the pulser, and
 * closes the splash. LoadLicenseData has to run before the ticket and option checks, because it
 * fills DataScadenzaTicket, LICENZA_ID and LICENZA_MATRICOLA, which CanCoding and those checks
 * then read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;
using Dundas.Gauges.WinControl;
using Connections;

namespace ZALVOTRA
{
    public partial class Form1 : Form, CommunicationMember
    {
        public Form1()
        {
            // With KeyPreview set, the form receives key events before the focused control does.
            this.KeyPreview = true;
            InitializeComponent();
            // Both flags are set before RunWorkerAsync. BackgroundWorker throws
            // InvalidOperationException on ReportProgress or CancelAsync when the matching flag is
            // false.
            backgroundWorkerUpdate.WorkerReportsProgress = true;
            backgroundWorkerUpdate.WorkerSupportsCancellation = true;

            // RunWorkerAsync throws if the worker is already running, so it is only started when
            // the worker is idle.
            if (!backgroundWorkerUpdate.IsBusy)
            {
                // DoEvents lets the splash paint while the constructor keeps the UI thread busy.
                // The main form is minimized and kept out of the taskbar, so the splash is the
                // visible window during startup.
                fss.Show();
                Application.DoEvents();
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;

                backgroundWorkerUpdate.RunWorkerAsync();
            }
            Application.DoEvents();


            CheckRunningInstance();
            InitializeLogging();
            ExportDiagnostics();

            // The board format always uses "." as the decimal separator, whatever the machine
            // culture is.
            BoardDecimalFormat.NumberDecimalSeparator = ".";

            this.curr_calib = new Calibration();
            // GetData returns the Calibration that replaces the empty instance. Any machine value
            // other than "MAIN" marks a low-level board, and HW_LL_BRD then skips Connect and
            // RunCommunicationCycle further down.
            this.curr_calib = curr_calib.GetData();
            if (curr_calib.machine != "MAIN")
            {
                HW_LL_BRD = true;
                this.testSettings = new InjectionTester(true);
                this.testSettings.StartWorker();
            }

            LoadHardwareInfo("STARTING LOW LIVEL GENERIC PROTOCOL DRIVER...");
            LoadInjectorModels();

            // The result is only acted on after all licence messages have been shown: a false
            // value ends the process with exit code 1.
            this.file_taratura_ok = LoadSettings();

            // infoByte stays 0 unless the validator is enabled. The string a collects the status
            // text that PrintLog writes once the licence checks are done.
            infoByte = (byte)0;
            string a = "";
            LicenseValidator2 b = new LicenseValidator2();
            if (b.IsEnabled())
            {
                infoByte = (byte)1;
                LICENZA_PAGAMENTO_SCADUTA = false;
                ERRORE_DATA_SISTEMA = false;
                LICENZA_NON_TROVATA = false;


                // -1 means no key was found, 0 means expired, and any value below 30 gives a
                // warning. For example, 12 shows "less than 12 days". Anything 30 or above passes
                // silently.
                int status = b.GetRemainingDays();
                if (status != -1)
                {
                    // This fills the static licence fields that the activation, ticket and option
                    // checks below depend on.
                    LoadLicenseData();

                    // When activation fails, the program is treated as locked because the system
                    // date changed, and ERRORE_DATA_SISTEMA is set.
                    if (b.IsActivated(true, LicenseValidator2.LicenseCode))     // controllo validitą licenza
                    {
                        if (status == 0)
                        {
                            LICENZA_SCADUTA = true;
                            LoadInjectorModels();
                            MessageBox.Show("License expired ...\nContact Tortevia Elettronica or Tortevia Hi-Tech Distribution !", "License", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            a = "LICENSE EXPIRED !";
                            injectorList = b.LoadInjectorList();
                        }

                        else if (status < 30)
                        {
                            MessageBox.Show("Your license will expire in less than " + status.ToString() + " days !\rContact Tortevia Elettronica or Tortevia Hi-Tech Distribution !", "License", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // This assignment runs on every activated path, including status 0, so it
                        // replaces the "LICENSE EXPIRED !" text set just above.
                        a = "LICENSE ENABLED ... ";

                        // A year of 2000 or earlier counts as no ticket, the same test CanCoding
                        // uses. Example: a ticket 10 days away gives 10 and a warning. A ticket 3
                        // days past gives -3, and only the non-Synevik path then marks it expired.
                        if (DataScadenzaTicket.Year > 2000)
                        {
                            TimeSpan vtempo = DataScadenzaTicket - DateTime.Today;
                            int daysToExpiration = vtempo.Days;

                            // Only the non-Synevik branch sets TicketExpired, so only that path
                            // shows backForm at the end of startup.
                            if (IsSynevik())
                            {
                                if (daysToExpiration >= 0 & daysToExpiration <= 30)
                                    MessageBox.Show("Enabling ticket will expire in " + daysToExpiration.ToString() +" days !\nFor ticket renewal contact Tortevia Elettronica !", "License", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else if (daysToExpiration < 0)
                                    MessageBox.Show("Enabling ticket will expire in " + daysToExpiration.ToString() + "  days !\nPlease contact Tortevia Elettronica !", "License", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (daysToExpiration >= 0 & daysToExpiration <= 30)
                                    MessageBox.Show("Enabling ticket will expire in " + daysToExpiration.ToString() + " days !\nFor ticket renewal contact Tortevia Hi-Tech Distribution !", "License", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else if (daysToExpiration < 0)
                                {
                                    MessageBox.Show("Ticket EXPIRED ! Please contact Tortevia Hi-Tech Distribution !", "License", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    // This flag makes the end of the constructor show backForm.
                                    TicketExpired = true;
                                }
                            }
                        }

                        // Both flags start false and are only set when the options record belongs
                        // to this licence, which means its ID_options equals LICENZA_ID.
                        XML_ENABLED = false;
                        workerBusy = false;
                        cur_lic_option = b.LoadOptions();       // lettura elenco codici opzioni attivi
                        if (cur_lic_option != null)
                        {
                            if (cur_lic_option.ID_options == LICENZA_ID)
                            {
                                LICENZA_C4I = cur_lic_option.DataExpC4I;
                                // XML support is switched on only by this exact id_opt9 value.
                                if (cur_lic_option.id_opt9 == "201109")
                                { XML_ENABLED = true; }
                                // Both sides are trimmed, so padding in the stored codes does not
                                // block the match.
                                if (cur_lic_option.id_opt2.Trim() == LICENZA_MATRICOLA.Trim())
                                {
                                    workerBusy = true;
                                    PrintLog("C3I ON BOARD ENABLED !");
                                }
                            }
                        }
                    }
                    else
                    {
                        // The validator is enabled but does not confirm activation here, so the
                        // date is reported as changed and ERRORE_DATA_SISTEMA locks the program.
                        MessageBox.Show("System date is changed !\nProgram is LOCKED !", "WARNING !!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ERRORE_DATA_SISTEMA = true;
                        a = "SYSTEM DATE CHANGED ! ";
                    }

                }
                else
                {
                    LICENZA_NON_TROVATA = true;
                    a = "SECURITY KEY NOT FOUND ! ";
                }
            }

            // This runs whether or not the validator was enabled.
            CheckLicenseStatus();

            if (!file_taratura_ok)
            {
                MessageBox.Show("Please make a board calibration !", "WARNING !!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                a += "Please make a board calibration !";
                // Environment.Exit ends the process at once, so no board connection, timer or
                // later setup ever happens.
                System.Environment.Exit(1);
            }
            // The QR and coder expiry checks use this time, while the C3i check uses the local
            // DateTime.Today.
            Realdatetime = ReadRealDate();
            // This logs the status text gathered by the licence checks, plus the calibration note
            // when that applies.
            PrintLog(a);


            // IsSynevik always returns false, so both coder checks always run.
            if (!IsSynevik())
            {
                // The values "6850", "" and ":" skip the check. Example: if LICENZA_C3I is 5 days
                // from today, the message reads "5 days".
                if (LICENZA_CODER != "6850")
                {
                    if (LICENZA_CODER != "")
                    {
                        if (LICENZA_CODER != ":")
                        {
                            TimeSpan vtempo = LICENZA_C3I - System.DateTime.Today;
                            int daysToExpiration = vtempo.Days;
                            if (daysToExpiration >= 0 & daysToExpiration <= 30)             // msg da 30 a 0
                                MessageBox.Show("C3i license will expire in " + daysToExpiration.ToString() + " days !");
                            else if (daysToExpiration < 0)
                                MessageBox.Show("C3i LICENSE EXPIRED ! \nNo coding available !",
                                "License", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }

                if (LICENZA_QRCODER != "6850")
                {
                    if (LICENZA_QRCODER != "")
                    {
                        if (LICENZA_QRCODER != ":")
                        {
                            {
                                // Besides the values skipped by the C3i check, "00000" also skips
                                // this check. Days are counted from Realdatetime, not from the
                                // local date.
                                if (LICENZA_QRCODER != "00000")
                                {
                                    TimeSpan vtempo = DATA_LICENZA_QR - Realdatetime;
                                    int daysToExpiration = vtempo.Days;
                                    if (daysToExpiration >= 0 & daysToExpiration <= 30)             // msg da 30 a 0
                                        MessageBox.Show("QR license will expire in " + daysToExpiration.ToString() + " days !");
                                    else if (daysToExpiration < 0)
                                        MessageBox.Show("QR LICENSE EXPIRED ! \nNo coding available !",
                                    "License", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                    }
                }
            }

            DeleteTempFiles();

            ResetLedStates();

            // Both labels show OFFLINE before the server ping. Nothing in this constructor changes
            // them later.
            captionLabel16.Text = "OFFLINE";
            captionLabel16.ForeColor = Color.White;
            captionLabel15.Text = "OFFLINE";
            captionLabel15.ForeColor = Color.PaleGreen;
            PrintLog("OFFLINE MODE ACTIVATED ...");

            // This ping result decides both the version lookup below and the system-info worker at
            // the end.
            INTERNET = b.CanPingServer();


            // ReadConfigFile only runs when ENABLEVACUUM.TXT is in the startup folder.
            if (File.Exists(Application.StartupPath + @"\ENABLEVACUUM.TXT"))
            {
                ReadConfigFile();
            }
            captionLabel36.Text = PAYOFF;

            if (INTERNET)
            {
                GetLastVersion();
                PrintLog("GETTING LAST SOFT VERSION ...");
            }
            else
            {
                PrintLog("NO INTERNET CONNECTION ...");
            }
            // LoadLicenseFile needs USERDEFAULTQR.XML and a QR coder serial other than "", "00000"
            // and "6850". Any exception is swallowed, so a failed load does not stop startup.
            if (File.Exists(Application.StartupPath + @"\USERDEFAULTQR.XML"))
            {
                if (LICENZA_QRCODER != "")
                {
                    if (LICENZA_QRCODER != "00000")
                    {
                        if (LICENZA_QRCODER != "6850")
                        {
                            try
                            {
                                LoadLicenseFile();
                            }
                            catch { }
                        }
                    }
                }
            }
            // Evolution benches skip the threshold file.
            if (!bench_evolution)
            {
                LoadThresholdFile();
            }
            // Low-level boards, flagged by the calibration machine value, are not connected here.
            if (!HW_LL_BRD)
            {
                Connect();
                RunCommunicationCycle();
            }
            AssignCommandNames();

            // This clears the first 100 one-shot reply slots before the version and serial
            // requests are sent.
            for (int i = 0; i < 100; i++)
            {
                buffer_oneshot[i] = "";
            }
            HandleIncomingMessage(comando.READ_VERSIONE, 0);

            HandleIncomingMessage(comando.READ_MATRICOLA, 0);
            memorizza_risposta_oneshot = true;
            // This converts degrees to the board value as DEFAULT_GRADI / KTEMP + ZTEMP, and the
            // int cast truncates. For example, 40 / 0.5 + 10.3 = 90.3, which is sent as 90. The
            // setpoint is sent first, then thermoregulation is turned off.
            DEFAULT_TEMPERATURA = (int)((DEFAULT_GRADI / (double)KTEMP) + (double)ZTEMP);
            HandleIncomingMessage(comando.SET_SETPOINT_TEMPERATURA + ":" + DEFAULT_TEMPERATURA, 0);
            HandleIncomingMessage(comando.TERMOREGOLAZIONE_OFF, 0);

            // The timer ticks every 800 ms and calls OnSecondTimerTick.
            this.timer1sec.Interval = 800;
            this.timer1sec.Tick += new EventHandler(this.OnSecondTimerTick);
            this.timer1sec.Enabled = true;

            // The culture's NumberFormat may be read-only, so it is cloned before being changed.
            // SEPARATORE_DECIMALE keeps the system separator, and the clone is then forced to ".".
            NumberFormat = (NumberFormatInfo)CultureInfo.InstalledUICulture.NumberFormat.Clone();
            SEPARATORE_DECIMALE = NumberFormat.NumberDecimalSeparator;
            NumberFormat.NumberDecimalSeparator = ".";

            PumpTestForm.scrividatigenerali();

            ApplyLanguageTexts();
            System.Threading.Thread.Sleep(400);

            ConfigureMachineView();

            try
            {
                // An unparsable RELEASE_PARAMETRI leaves dtPar at DateTime.MinValue.
                dtPar = Convert.ToDateTime(RELEASE_PARAMETRI);
            }
            catch { dtPar = DateTime.MinValue; }

            // If a newer version exists and lastKnownVersion is above CURRENT_VER, the updater is
            // launched. ans then stays "ATTENTION ! ", and that short message is still shown.
            if (NUOVA_VERSIONE || NUOVA_VERSIONE_PARAMETRI)
            {
                string ans = "ATTENTION ! ";
                if (NUOVA_VERSIONE)
                {
                    if (lastKnownVersion > CURRENT_VER)
                        LaunchUpdater();          // update apllicativo automatico
                    else
                    {
                        ans += "RM version is a BETA version and No more supported !\r\nPlease update to the last version !";
                        if (NUOVA_VERSIONE_PARAMETRI == true)
                            ans += "\r And Configuration File (Program.zip) !";
                        else
                            ans += "\r\n";
                        ans += "\r\nPlease Contact Tortevia Elettronica\r\nwww.tortevia.example";
                    }
                }
                else
                { 
                    // This branch is reached only when the parameters alone are out of date.
                    ans += "\r\nCONFIGURATION FILE IS NOT UP TO DATE !\r\nPlease Contact Tortevia Elettronica\r\nwww.tortevia.example !";
                }
                MessageBox.Show(ans, "Caution!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            fnews.refresh();

            // This clears any chart series so the test forms start empty.
            PumpTestForm.chart1.Series.Clear();
            InjectorTestForm.chart1.Series.Clear();
            FreeTestForm.chart1.Series.Clear();
            FreeTestForm.chart2.Series.Clear();

            datidrv.NominalCurrent = 20.0F;

            disattiva_vacuum = true;

            if (bench_evolution)
            {
                // On evolution benches, the pump file and its timing values are loaded only if the
                // file exists. Otherwise the user is asked for Program.zip, and the fan button is
                // shown either way.
                string vfileTellevex = DeviceInfo.GetPumpDataFile();
                if (File.Exists(vfileTellevex))
                {
                    PumpTestForm.LoadTellevexPump(vfileTellevex);
                    OFFSET_TEMPO_RISPOSTA = DeviceInfo.GetResponseTimeOffset();
                    TRIGGER_RT = DeviceInfo.GetTriggerRt();
                    pump_rpo_value = DeviceInfo.GetPumpRpoValue();
                }
                else
                    MessageBox.Show("Please Insert Program.zip Data File !", "WARNING !!", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                FreeTestForm.btn_fan1.Visible = true;
            }
            else
            {
                // A licence for 3 injectors also loads the pump data, including the off RPO value.
                if (LICENZA_MAX_INIETTORI_UTILIZZABILI == 3)
                {
                    string vfileTellevex = DeviceInfo.GetPumpDataFile();
                    PumpTestForm.LoadTellevexPump(vfileTellevex);
                    pump_rpo_value = DeviceInfo.GetPumpRpoValue();
                    pump_rpo_value_off = DeviceInfo.GetPumpRpoValueOff();
                }
            }

            // The response-time buffer is sized from DeviceInfo and then emptied by
            // svuota_buffer_tempo_di_risposta.
            BUF_RT_LEN = DeviceInfo.GetResponseBufferLength();
            buffer_tempo_risposta = new int[BUF_RT_LEN];
            svuota_buffer_tempo_di_risposta();

            InitializeHardwareState();
            // The pulser indicator stays dark gray until CurrentPulser_StatusChanged reports a
            // status.
            this.gaugeDial18.StateIndicators[0].FillColor = Color.DarkGray;
            this.gaugeDial18.StateIndicators[0].FillGradientEndColor = Color.Black;

            if (impulsatore)
            {
                PiezoBoardChannel = FormTaraturaScheda.current_boardSetting.piezo_channel;          // setta il canale di pilotaggio

                // The status and response-time callbacks are registered on connect. The RT
                // threshold is sent only when the connection succeeds.
                if (!PulserBoard.ConnectBoard(com_impulsatore, this.CurrentPulser_StatusChanged, this.PulserResponseTime))
                    MessageBox.Show("ATTENTION ! Pulser Board does not be connected !", "WARNING !!", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                else
                    PulserBoard.SetRTThreshold(FormTaraturaScheda.current_boardSetting.RT_threshold);
            }

            // Only the expired-ticket path shows backForm.
            if (TicketExpired)
                this.backForm.Show();

            fss.Close();

            this.UpdateTitle();
            // This shows the latest diagnostic data that has already been acquired, if there is
            // any.
            UpdateDBInfo();             // visualizza gli utlimi dari di diagnostica eventualmente gičč acquisiti
            if (INTERNET)
            {
                // The mail goes out on a separate BackgroundWorker, so sending it does not block
                // the UI thread.
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(SaveSystemInfo);
                backgroundWorker.RunWorkerAsync();
            }

            if (LICENZA_MAX_INIETTORI_UTILIZZABILI == 3)
            {
                MAX_BAR = 8000;
                // A licence for 3 injectors raises the rail gauge to 8000 bar with a major
                // interval of 8000 / 8 = 1000. The minor tick interval is a tenth of gaugeDial2's
                // interval, truncated, so 250 gives 25. Range 1 ends at the new maximum.
                this.gaugeRAIL.CircularGauges[0].Scales[0].Maximum = MAX_BAR;
                ((Dundas.Gauges.WinControl.TickMark)this.gaugeRAIL.CircularGauges[0].Scales[0].MinorTickMark).Interval = (double)((int)(gaugeDial2.CircularGauges[0].Scales[0].Interval / 10.0));
                this.gaugeRAIL.CircularGauges[0].Scales[0].Interval = (double)(MAX_BAR / 8);
                this.gaugeRAIL.CircularGauges[0].Ranges[1].EndValue = (double)MAX_BAR;
            }

            // The news panel is moved into panel_main and brought to the front, so it appears over
            // the main view.
            fnews.panel1.Parent = this.panel_main;
            fnews.panel1.BringToFront();
        }

        /// <summary>
        /// The network time. A result in 1980, the value GetFastestNISTDate gives when the read
        /// fails, is taken as a failed read, and the local clock is used instead.
        /// </summary>
        static DateTime ReadRealDate()
        {
            DateTime date = Util.GetFastestNISTDate();
            if (date.Year == 1980)
                date = System.DateTime.Now;
            return date;
        }

        /// <summary>
        /// This runs on the worker thread started at the end of the constructor. It mails the
        /// serial, the software version, the current time and the licence date, and passes
        /// StoreData.path_db along.
        /// </summary>
        private void SaveSystemInfo(object a, DoWorkEventArgs b)
        {
            MailSender.SendMail(SERIAL + " Ver." + VERSIONE_SOFTWARE, " E.O.L. -> " + DateTime.Now.ToString() + " TO " + LICENZA_DATA.ToShortDateString(), StoreData.path_db);
        }

        /// <summary>
        /// This copies the licence record into the static fields. Expiry and payment dates in the
        /// past set LICENZA_SCADUTA with BLOCCA_CODIFICA and LICENZA_PAGAMENTO_SCADUTA, and nothing
        /// here resets them to false. The ISA coder date becomes the ticket expiry and the IQA
        /// coder date becomes the ticket date.
        /// </summary>
        private void LoadLicenseData()
        {
            DataLicense a = new LicenseValidator2().LoadLicense();

            VERSIONE_LICENZA = 1;
            LICENZA_MATRICOLA = a.Code;
            LICENZA_CODER = a.CoderSN;
            LICENZA_QRCODER = a.QRcoderSN;
            SN_LIC_IIC_CODER = a.IICcoderSN;
            DATA_LICENZA_IIC = a.ExiredDateIICCoder;
            LICENZA_DATA = a.ExipedDateLic;

            if (LICENZA_DATA < DateTime.Today)
            {
                LICENZA_SCADUTA = true;
                BLOCCA_CODIFICA = true;
            }

            LICENZA_DATAPAGAMENTO = a.DateLockProgram;
            if (LICENZA_DATAPAGAMENTO < DateTime.Today)
            {
                LICENZA_PAGAMENTO_SCADUTA = true;
            }
            LICENZA_ID = a.id;
            LICENZA_C3I = a.ExiredDateCoder; 
            DATA_LICENZA_QR = a.ExiredDateQRCoder; 
            LICENZA_MAX_INIETTORI_UTILIZZABILI = Convert.ToInt16(a.num_parameter); 
            ABILITA_HPP_SHARP = true;
            SetTicketDates(a.ExiredDateISACoder, a.ExiredDateIQACoder);
            opzioniLicenza = a.RFUcoderSN; 
            scadenzaOpzioni = a.ExiredDateRFUCoder;

            // Unlike the other flags, this one is set in both directions each time the data is
            // loaded.
            if (scadenzaOpzioni < DateTime.Today)
                LIC_OPZIONI_SCADUTA = true;
            else
                LIC_OPZIONI_SCADUTA = false;
        }



        private void SetTicketDates(DateTime a, DateTime b)
        {
            DataScadenzaTicket = a;
            DataTicket = b;
        }

        /// <summary>
        /// Returns false only when a ticket date after 2000 exists and lies in the past. With a
        /// ticket dated yesterday, Days is -1 and the result is false. With a ticket dated today,
        /// Days is 0 and the result is true. With no ticket, the result is true.
        /// </summary>
        public static bool CanCoding()
        {
            TimeSpan vtempo = default(TimeSpan);
            bool a = true;

            if (DataScadenzaTicket.Year > 2000)
            {
                vtempo = DataScadenzaTicket - DateTime.Today;
                if (vtempo.Days < 0)
                {
                    a = false;
                }
            }

            return a;
        }

        /// <summary>
        /// Nothing in the program marks a Synevik bench, so every bench takes the non-Synevik path
        /// with its ticket and coder licence checks.
        /// </summary>
        private bool IsSynevik()
        {
            return false;
        }

        // GESTIONE IMPULSATORE =====================================================================================>

        public void CurrentPulser_StatusChanged(Object Sender, PulserEventArgs e)
        {
            ConnectionStatusPulser newStatus = e.NewStatus;

            switch (newStatus)
            {
                case ConnectionStatusPulser.OK:
                    this.gaugeDial18.StateIndicators[0].FillColor = Color.LawnGreen;
                    this.gaugeDial18.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
                    Piezoboard_ok = true;
                    return;

                case ConnectionStatusPulser.OPEN:
                    gaugeDial18.StateIndicators[0].FillColor = Color.Red;
                    this.gaugeDial18.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                    Piezoboard_ok = false;
                    return;

                case ConnectionStatusPulser.RT_LESS_THRESHOLD:
                    gaugeDial18.StateIndicators[0].FillColor = Color.Red;
                    this.gaugeDial18.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
                    Piezoboard_ok = false;
                    return;

                default:
                    return;
            }
        }
    }
}
