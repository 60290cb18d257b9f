/*
 * Declares the state of the main application window, which implements
 * Connections.CommunicationMember. Many fields are static, so all code in the process shares one
 * copy of each: a single SQL connection and command, flags for tests, licenses and attached
 * devices, short value histories, and large per-test tables built once when the type is first
 * touched. Instance fields hold the designer controls, timers, the serial port, the FTDI handle
 * and the board link that the BoardConnection property exposes. A native check routine is bound
 * from a DLL at a fixed absolute path.
 */
using Dundas.Gauges;
using Dundas.Gauges.WinControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using FTD2XX_NET;
using static ZALVOTRA.VERSIONAMENTO_FIRMWARE;
using static ZALVOTRA.ZALVOTRA_GLOBAL;

namespace ZALVOTRA
{
    public partial class Form1 : Form, Connections.CommunicationMember
    {

        //------------------------------------------- SQL Global variables ------------------------------------------- 

        public static SqlConnection conn = new SqlConnection(CONNECTION_STRING);

        //variabili di supporto per provare se può funzionare l'approccio asincrono
        public static IAsyncResult result_aggiornamento_operazione;

        /// <summary>
        /// One command object shared by every caller, next to the one shared connection. SqlCommand
        /// keeps its own text, parameters and connection, and it is not synchronized. Two callers
        /// that prepare or run it at the same time would overwrite each other's settings, so its
        /// uses must not overlap.
        /// </summary>
        static public SqlCommand comando_db = new SqlCommand();


        //------------------------------------------- FINE SQL Global variables ------------------------------------------- 

        //VARIABILI DI FORM1
        public static string VERSIONE_FIRMWARE_SERIALE;
        /// <summary>
        /// Like every static bool here, this reads false until some code assigns it, because static
        /// fields start at their default value.
        /// </summary>
        public static bool INVALID_PAR;






        /// <summary>
        /// Instance field, null until a writer is assigned. StreamWriter buffers its output, so
        /// whoever opens it must flush or close it for the text to reach the stream.
        /// </summary>
        public StreamWriter sw_service;

        public static bool rimuove_ACK; //variabile di supporto per rimuovere ack all'inizio della ricezione della risposta, in modo da non tenere conto dell'ack quando stimo il tempo di risposta utilizzando il bit di start e stop (e quindi non uso l'ACK al calcolo del tempo di risposta)
        public static bool azzera_tempo_risposta; //variabile di supporto per avere il tempo di risposta pulito dall'ack

        //VARIABILI DI FORM1



        public static DateTime INIZIO_TEST;


        /// <summary>
        /// Indices run 0..99. Each slot stays null until filled, so a reader must check for null
        /// before using a slot that may not have been written.
        /// </summary>
        public static string[] MAC_COMPUTER = new string[100];

        /// <summary>
        /// Set from DateTime.Now when the type initializer runs, that is, the first time Form1's
        /// static members are used, which need not be the moment the process started. It is local
        /// time, so a clock or time-zone change shifts its meaning.
        /// </summary>
        public static DateTime DATA_START_SOFTWARE = DateTime.Now;

        public static bool partenza_pid; //variabile di continuo test senza premere continuamente yes

        //configurazione macchina

        public static bool bench_evolution;
        public static bool impulsatore;
        public static string com_impulsatore;

        //release inizializzazioni

        //UTENZA
        public static bool cambiauser;

        //SIMULATORE
        public static bool SIMULATORE;
        public static bool BLOCCA_CODIFICA;
        public static bool velocizza_test;

        //variabile logging portate
        public static bool forza_stato_vacuum_on;
        public static bool forza_stato_vacuum_off;
        public static bool disattiva_vacuum; //variabile di memorizzazione presenza pompa, serve per disattivare il vacuum in assenza della pompa



        public static bool RICHIEDI_VELOCITA;
        public static bool F2_DISABLED;
        public static bool F3_DISABLED;
        public static bool F4_DISABLED;
        public static bool F5_DISABLED;



        //variabili bottoni attivabili




        //VARIABILI SENSORI - TEMP E PRESSIONE POMPA
        public static bool SENSORE_PRESSIONE_POMPA_INTERNA;
        public static bool SENSORE_PRESSIONE_POMPA_INPUT;
        public static bool visualizza_sensore_pompa_interna;
        public static bool visualizza_sensore_pompa_input;
        /// <summary>
        /// These start at 0.0 and nothing marks them as unread, so before the first stored reading
        /// a reader cannot tell them apart from a real zero.
        /// </summary>
        public static double PRESSIONE_INTERNA_POMPA;
        public static double PRESSIONE_INPUT_POMPA;



        //VARIABILI SENSORI - TEMP E PRESSIONE POMPA

        public static bool PUMP_BACKFLOW;
        public static bool DELTAT_CLASSICO;

        /// <summary>
        /// A byte holds 0..255. Arithmetic on it is done as int, so storing a result back needs an
        /// explicit cast, and with the default unchecked context 250 + 10 wraps to 4.
        /// </summary>
        public byte RAW_t1;
        public byte RAW_t2;

        public static bool TESTCOOLING_INCORSO;


        //Variabili test di cooling
        //Variabili test di cooling


        public static int BUF_RT_LEN;
        public static int TRIGGER_RT; //trigger del realtime sul tempo di raggiungimento del tempo di risposta


        //Variabili per conoscere le linee di comunicazione in uso
        public static bool ANSWER_CONNESSO;
        public static bool QRCODER_CONNESSO;
        public static bool IICCODER_CONNESSO;
        public static bool LICENZA_IIC_OK;
        public static string iic_code;
        public static string IIC_CODER_VERSION;
        public static string IIC_SERIAL_NUMBER;
        public static bool porta_coder_exist;
        //Variabili per conoscere le linee di comunicazione in uso






        //globali per la telemetria
        private bool sensorReadPending;
        /// <summary>
        /// These pending and done flags are private instance fields. Unlike the static flags around
        /// them, each Form1 object has its own set, and they are not visible to other classes.
        /// </summary>
        private bool coderReplyPending;
        private bool pumpCommandPending;
        private bool injectorCommandPending;
        private bool driveCommandPending;
        private bool testStepDone;
        private bool alarmAcknowledged;

        //abilita invio dati telemetria

        public static DateTime dtPar;







        //VARIABILI Directly Temperature form
        public static bool temperature_sensor_install;
        //VARIABILI Directly Temperature form


        public static INCT[] inct = new INCT[5];


        /// <summary>
        /// Created once by the type initializer and shared by all users of the class. Assigning a
        /// new object replaces it for every reader at once.
        /// </summary>
        public static COUNTERS Counters = new COUNTERS();
        private int retryCount;

        public string risposta_seriale;


        public int tick_coder;






        public static bool memorizza_codice_c3i;

        /// <summary>
        /// All 100 entries start at zero. Valid indices are 0..99, so writing at index 100 or
        /// higher throws IndexOutOfRangeException.
        /// </summary>
        public static int[] buffer_tempo_risposta = new int[100];

        public static bool vialibera_coder;
        public static bool invia_comando_coder;
        public static bool intercetta_risposta;
        public static bool CODER_LICENZA_ERRATA;






        public static bool visualizza_tempo_risposta;







        /// <summary>
        /// No instance is created here, so the field is null until code assigns one, and any call
        /// through it before then throws NullReferenceException.
        /// </summary>
        public FTDI ftdi;


        public int tick10;

        public static bool pid_gia_attivato;

        public static bool DENSO_EXT_ABSENT;
        public static bool DENSO_EXT_ENCODER;
        public static bool DENSO_EXT_PROXIMITY;

        /// <summary>
        /// Declared but not created, so it stays null until assigned.
        /// </summary>
        public static System.Globalization.DateTimeFormatInfo nd;
        public static bool CODITEC_SENSOR;
        /// <summary>
        /// Single precision keeps about seven significant digits. For example, 0.1 stored here and
        /// widened to double reads as 0.100000001490116.
        /// </summary>
        public float SAMPLE_TEMPO_RISPOSTA;


        //versionamento software
        public static bool NUOVA_VERSIONE;
        public static bool NUOVA_VERSIONE_PARAMETRI;


        /// <summary>
        /// An unset DateTime holds DateTime.MinValue, so this and the other unassigned dates below
        /// compare earlier than any real date.
        /// </summary>
        public static DateTime INTERNET_PAR;



        /// <summary>
        /// A short covers -32768..32767. It is private and static, so only Form1 code reads it, and
        /// all instances share it.
        /// </summary>
        static short lastKnownVersion;

        /// <summary>
        /// A NumberFormatInfo made with the default constructor uses culture-independent settings,
        /// including '.' as the decimal separator. Numbers parsed or formatted with it read the
        /// same whatever the user's regional settings are. Being writable, it can still be changed
        /// afterwards.
        /// </summary>
        public System.Globalization.NumberFormatInfo BoardDecimalFormat = new System.Globalization.NumberFormatInfo();


        public static bool PREMUTO_YES;


        public static bool simula_cooling;



        /// <summary>
        /// Until assigned, each license date below is DateTime.MinValue (year 1), so a check
        /// against the current date treats an unset date as long past.
        /// </summary>
        public static DateTime LICENZA_DATA;
        public static DateTime LICENZA_C3I;
        public static DateTime LICENZA_C4I;
        public static DateTime DATA_LICENZA_QR; //licenza Quick-Response Code

        public static DateTime LICENZA_DATAPAGAMENTO;



        public static bool LICENZA_NON_TROVATA;

        public static bool LICENZA_INVALIDA;

        //variabili per aggiunta coder fuori test



        public static DateTime DATA_LICENZA_IIC;

        public static byte cks_iic;

        public static bool result_iic;
        public static bool timeout_iic;

        public static DateTime Realdatetime;

        public static DateTime scadenzaOpzioni;
        public static bool LIC_OPZIONI_SCADUTA;

        //variabili utilizzo xml
        public static bool XML_ENABLED;

        public static DateTime ULTIMA_ESECUZIONE;

        public static short ULTIMA_VERSIONE;


        public static bool ABILITA_HPP_SHARP;
        public static bool LICENZA_SCADUTA;
        public static bool LICENZA_PAGAMENTO_SCADUTA;



        public static bool ERRORE_DATA_SISTEMA;
        public static bool ERRORE_ULTIMA_VERSIONE;



        /// <summary>
        /// volatile makes each read see the latest write from any thread, so a loop on another
        /// thread that polls it notices a change without a lock. A read followed by a write is
        /// still not one atomic step.
        /// </summary>
        private volatile bool runningFlag;



        //variabili led di errore
        public int led_attivo;
        public bool led_avanti; //variabile per regolare il verso della scorrere del led rosso

        public string stringa_da_visualizzare;

        public static bool scheda_risponde;



        public static bool aggiungi_comandi_drv; //variabile driver_aggiunte
        public static bool rimuovi_comandi_drv; //variabile driver_rimozione
        public static bool accendi_pompa; //variabile accensione pompa per i testdrv_funzionalità

        /// <summary>
        /// These nine flags are separate fields, each false at start. Nothing here links the
        /// general flag to the specific ones, so code that sets one has to keep the others in step
        /// itself.
        /// </summary>
        public static bool TESTINCORSO;
        public static bool TESTINCORSO_POMPA;
        public static bool TESTINCORSO_INIETTORE;
        public static bool TESTINCORSO_DRV;
        public static bool TESTINCORSO_CODIFICABOSCH;
        public static bool TESTINCORSO_CODIFICADELPHI;
        public static bool TESTINCORSO_CODIFICADENSO;
        public static bool TESTINCORSO_FREEINJ;
        public static bool TESTINCORSO_FREEPUMP;



        //inizializzare variabili di stato per la pallina VACUUM led virtuale
        public static bool setta_vacuum_off;
        /// <summary>
        /// Both start false. Each is an independent field, so setting one does not clear the other.
        /// </summary>
        public static bool setta_vacuum_on;

        public static bool POMPA_SELEZIONATA; //variabile che controlla che sia stata selezionata la pompa

        public static int PRESSIONE_POMPA_ATTUALE;



        //variabile data_storage_configurazione
        public static STORAGE storagedata = new STORAGE();

        //variabili storici pressione,portata,tempolio,presalim_pompa
        public static double[] ultimapressione = new double[10];
        /// <summary>
        /// Being const, the value 10 is compiled into each place that uses it. Being private, only
        /// Form1 reads it.
        /// </summary>
        private const int maxRetryAttempts = 10;
        /// <summary>
        /// Ten slots, indices 0..9, all 0.0 at start. The four history arrays on the following
        /// lines have the same size, so the same index bounds apply to all of them.
        /// </summary>
        public static double[] ultimoflux = new double[10];
        public static double[] ultimofluxpompa = new double[10];
        public static double[] ultimotempolio = new double[10];
        public static double[] ultimotempolio_uscita = new double[10];
        public static double[] ultimopresalim_pompa = new double[10];


        public static bool INTERNET;

        public static bool ALLARMI_BLOCCANTI;

        public static bool allarme_settato;
        public static bool allarme_ok;
        public static bool richiesta_blocco;

        //variabile mostra allarme generico
        public static bool programma_bloccato_per_allarme;


        //Variabile tabella data-test

        public static DATATEST[,] datatest = new DATATEST[125, 350];




        //************STORICO VARIABILI PER INIETTORI
        public int OLD_FREE_RPM;
        public int OLD_FREE_BAR;
        public int OLD_FREE_PILOT;


        //************STORICO VARIABILI PER INIETTORI


        //variabile setta-cilindri EDC provenienti dal database Codifica
        public static string[] OLD_CODICE = new string[20];
        /// <summary>
        /// Twenty slots, 0..19, each null until filled. OLD_CODICE has the same length, so an index
        /// that is valid for one array is valid for the other.
        /// </summary>
        public static string[] NEW_CODICE = new string[20];







        /// <summary>
        /// Thirty elements, indices 0..29. Each starts at its type's default value (null for a
        /// class, zeroed for a struct) until code fills it.
        /// </summary>
        public static SOGLIOLE[] sogliola = new SOGLIOLE[30];
        /// <summary>
        /// Nine ints, indices 0..8, all zero at start.
        /// </summary>
        public static int[] riga_report = new int[9];

        /// <summary>
        /// These strings are null until assigned. Concatenating a null string yields the other text
        /// unchanged, but calling a method on it throws NullReferenceException.
        /// </summary>
        public static string INDIRIZZO;
        public static string CITTA;
        public static string PROV;
        public static string STATO;
        public static string TELEFONO;
        public static string FAX;
        public static string WWW;
        public static string CLIENTENAME;
        public static string CLIENTEADDRESS;
        public static string CLIENTETEL;



        public static bool AGGIORNA_GRAFICO_POMPA;
        public static bool AGGIORNA_GRAFICO_INIETTORE;







        public int attesa_visualizzazione_oneshot;

        public bool vialibera;
        public static bool invia_comando_oneshot;

        /// <summary>
        /// 255 slots, indices 0..254. An index taken from a full byte range 0..255 fails only at
        /// 255, which throws IndexOutOfRangeException.
        /// </summary>
        public static string[] buffer_oneshot = new string[255];

        public static int numero_com_oneshot_ricevuta;
        public static int numero_com_ciclico_ricevuta;
        public static string tipo_com; //variabile per lettura oneshot da F3 o F4
        public static bool memorizza_risposta_oneshot;
        public static bool TERMOREGOLAZIONE;




        /// <summary>
        /// This static List&lt;double&gt; is shared by all code in the process. List&lt;T&gt; is
        /// not synchronized, so adding from one thread while another reads or enumerates needs a
        /// lock, and changing it during a foreach throws InvalidOperationException.
        /// </summary>
        public static List<double> list_stroke = new List<double>();
        public static List<double> list_rt = new List<double>();


        public static string COUNTS_RDS;
        /// <summary>
        /// Static fields with no access modifier are private, so only Form1 code can read these raw
        /// texts.
        /// </summary>
        static string RawPressureRailText;
        static string RawT2Text;
        static string RawT3Text;
        public static string COUNTS_P1;
        static string RawPumpPressureText;
        static string FluxInjectorText;
        static string FluxPumpText;


        public string statolan;
        public string statocom;

        public bool ARP_EFFETTUATO;

        public int original_X;
        public int original_Y;

        public static bool STATO_F1;
        public static bool STATO_F2;
        public static bool STATO_F3;
        public static bool STATO_F4;
        public static bool STATO_F5;
        public static bool STATO_F6;
        public static bool STATO_F7;
        public static bool STATO_F8;
        public static bool STATO_F9;



        public int volteuscito1secondo;

        public bool SECONDO_PASSATO;
        public bool DUESECONDI_PASSATI;


        public static bool ripristinavideo;

        /// <summary>
        /// Seven strings, indices 0..6, null until set.
        /// </summary>
        public static string[] statoled = new string[7];


        public int ultima_posizione_ciclo;




        // Kept from this copy, not Form1.StaticFields.cs's: see the README ("Hidden values"). The culture name and these
        // three forms' designers come from hidden values that stop the type initializer.
        public static System.Globalization.CultureInfo culture;
        /// <summary>
        /// A static reference keeps the form object reachable for as long as the process runs,
        /// unless it is set back to null. Using a form kept here after it has been disposed throws
        /// ObjectDisposedException.
        /// </summary>
        public static FormCreaTest fc;
        public static FormAttrezzaggioDenso fad;
        public static FormFotoInstallazionePompa fip;
        public string comando_singolo;


        /// <summary>
        /// Each of these three arrays has 50 elements, indices 0..49, starting at their type's
        /// default value.
        /// </summary>
        public static TESTDRV_CONTINUITY[] testdrv_continuity = new TESTDRV_CONTINUITY[50];
        public static TESTDRV_FUNCTIONALITYUP[] testdrv_functionalityup = new TESTDRV_FUNCTIONALITYUP[50];
        public static TESTDRV_FUNCTIONALITYDOWN[] testdrv_functionalitydown = new TESTDRV_FUNCTIONALITYDOWN[50];







        /// <summary>
        /// Returns whatever the private communication field currently holds, and null until it is
        /// assigned. With no setter, other code can read the link, but only Form1 can replace it.
        /// </summary>
        public Connections.Communication BoardConnection { get { return communication; } }
        
        private Connections.Communication communication;
        /// <summary>
        /// A second link field kept apart from communication. BoardConnection never returns it.
        /// </summary>
        private Connections.Communication backupBoardLink;

        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread through the message loop. Its
        /// handlers can touch controls directly, but a long handler stalls the window. The field is
        /// null until a timer is created.
        /// </summary>
        public System.Windows.Forms.Timer timer1sec;

        //INIZIO VARIABILI NUMERO DI TEST


        //FINE VARIABILI NUMERO DI TEST

        //INIZIO VARIABILI STRUTTURATE DEI TEST
        public static DATIINIETTORE[] datiiniettore = new DATIINIETTORE[20];
        /// <summary>
        /// Slot 0 (the loaded model) and the injector test's bench slots 1..6, as long as that
        /// form's own per-slot arrays.
        /// </summary>
        public static PILOTAGGIO_INJ[] pilotaggio_inj = new PILOTAGGIO_INJ[9];
        /// <summary>
        /// A single object created by the type initializer, kept apart from the nine-slot
        /// pilotaggio_inj array above.
        /// </summary>
        public static PILOTAGGIO_INJ pilotaggio_denso = new PILOTAGGIO_INJ();
        public static TEST_AIRCLEANING[] test_aircleaning = new TEST_AIRCLEANING[20];
        public static TEST_LOWSPEED[] test_lowspeed = new TEST_LOWSPEED[20];
        public static TEST_PRESSURELOST[] test_pressurelost = new TEST_PRESSURELOST[20];
        public static TEST_EFFICIENCY[] test_efficiency = new TEST_EFFICIENCY[20];
        public static TEST_REGULATOR[] test_regulator = new TEST_REGULATOR[20];
        /// <summary>
        /// Only ten slots (0..9), half the size of the neighbouring test arrays, so a loop bounded
        /// by 20 would throw here at index 10.
        /// </summary>
        public static TEST_DENSOEXT[] test_densoext = new TEST_DENSOEXT[10];
        public static TEST_CALIBRATION[] test_calibration = new TEST_CALIBRATION[20];

        /// <summary>
        /// Public const, so other assemblies copy the value into their own code at build time
        /// and keep the old number until they are rebuilt. The two tables below are sized from it,
        /// so changing it resizes both. It holds the 2120 test rows that the injector test clears
        /// when it loads a parameter file (FormTestIniettore.LoadInjectorData).
        /// </summary>
        public const int MAX_NUM_DATI_TEST = 2120;
        /// <summary>
        /// Both tables take their second dimension from MAX_NUM_DATI_TEST, so the first index runs
        /// 0..19 and the second 0..2119, allocated once when the class is first used.
        /// </summary>
        public static DATITEST[,] datitest = new DATITEST[20, MAX_NUM_DATI_TEST];
        /// <summary>
        /// This table has the same 20 by 2120 shape as datitest, which is 42,400 elements each.
        /// Both are allocated in the type initializer whether or not a test uses them.
        /// </summary>
        public static DATITEST[,] customdatitest = new DATITEST[20, MAX_NUM_DATI_TEST];

        //FINE VARIABILI STRUTTURATE DEI TEST

        //stringa di pilotaggio testdrv
        public static string[] STRINGA_DI_PILOTAGGIO = new string[8];



        public string P4095;
        static bool detailLogEnabled;
        static bool reservedLogEnabled;

        public static string pump_rpo_value;
        public static string pump_rpo_value_off;
        public static bool Piezoboard_ok;

        public static DateTime DataTicket;
        public static DateTime DataScadenzaTicket;

        public static bool HW_LL_BRD;

        /// <summary>
        /// Null until a calibration is assigned.
        /// </summary>
        public Calibration curr_calib;

        public bool file_taratura_ok;
        private InjectionTester testSettings;

        public static DataOption cur_lic_option;

        /// <summary>
        /// Created once at type initialization and shared by every form that reads
        /// Form1.injectorList.
        /// </summary>
        public static InjectorList injectorList = new InjectorList();

        public static bool TicketExpired = false;  // variabile per gestire la scadeza del Ticket
        /// <summary>
        /// The text begins with a space, so it can be appended straight after other text.
        /// </summary>
        public static string ticket_exp_warn = " Missing or Expired license. Please contact www.toolvendor.example";       // stringa per il messaggio di errore su licenza soft scaduta
        public const int TIMEOUT_MSG_TICKET = 18;        // timeout per visualizzare il messaggio di errore prima di uscire dalla form
		/// <summary>
		/// Starts at the const value 18. It is a separate static field, so counting it down leaves
		/// TIMEOUT_MSG_TICKET unchanged, and resetting it means assigning the const again.
		/// </summary>
		public static int timer_show_message = TIMEOUT_MSG_TICKET;

        /// <summary>
        /// Instance field initializers run before the constructor body, so each new Form1 creates
        /// its own FormBack before any constructor code executes.
        /// </summary>
        FormBack backForm = new FormBack();

        //Variabile che indica il reale numero di canali massimi disponibili erogabili dal circuito stampato

        static BackgroundWorker backgroundWorker;
        static bool workerBusy;


        byte infoByte;
        string deviceId;
        int lastErrorCode;

        byte iicNodeId;
        int iicWaitCount;
        byte modeByte;

        static bool startupDone;
        public string connectionString;
        public System.Data.OleDb.OleDbConnection dbConnection;

        /// <summary>
        /// The designer container. Disposing it disposes every component added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer refreshTimer;
        private MenuStrip mainMenu;
        private PictureBox logoPicture;
        private ToolStripMenuItem menuItemFile;
        private ToolStripMenuItem menuItemTools;
        private ToolStripMenuItem loginMenuItem;
        private Panel panelStatus;
        private Label captionLabel1;
        private Label captionLabel2;
        private Label captionLabel3;
        private Label captionLabel4;
        private Label captionLabel5;
        private GaugeContainer gaugeDial1;
        private GaugeContainer gaugeDial2;
        private GaugeContainer gaugeDial3;
        private GaugeContainer gaugeDial4;
        private Label captionLabel6;
        private Label captionLabel7;
        private Label captionLabel8;
        private Label captionLabel9;
        private PictureBox indicatorPicture1;
        private PictureBox indicatorPicture2;
        private PictureBox indicatorPicture3;
        private PictureBox indicatorPicture4;
        private Panel panelSection1;
        private PictureBox indicatorPicture5;
        private Label captionLabel10;
        private PictureBox StatusLight3;
        private PictureBox F4ButtonBox;
        private Label captionLabel11;
        private PictureBox F3ButtonBox;
        private Label captionLabel12;
        private PictureBox indicatorPicture9;
        private PictureBox indicatorPicture10;
        private PictureBox indicatorPicture11;
        private PictureBox indicatorPicture12;
        private PictureBox F8ButtonBox;
        private PictureBox F7ButtonBox;
        private Label captionLabel13;
        private Label captionLabel14;
        private PictureBox F1ButtonBox;
        private PictureBox F2ButtonBox;
        public ToolStripMenuItem Menu_Opzioni;
        public ToolStripMenuItem Menu_Settaggi;
        public ToolStripMenuItem Menu_Login;
        private ToolStripMenuItem menuItemExtra1;
        private ToolStripMenuItem menuItemExtra2;
        private ToolStripMenuItem menuItemExtra3;
        private ToolTip hintToolTip;
        private PictureBox indicatorPicture17;
        private PictureBox indicatorPicture18;
        private PictureBox indicatorPicture19;
        private PictureBox F6ButtonBox;
        private Label captionLabel15;
        private Label captionLabel16;
        private PictureBox indicatorPicture21;
        private PictureBox indicatorPicture22;
        private PictureBox indicatorPicture23;
        private PictureBox indicatorPicture24;
        private PictureBox indicatorPicture25;
        private PictureBox indicatorPicture26;
        private PictureBox indicatorPicture27;
        private PictureBox indicatorPicture28;
        private Label captionLabel17;
        private Label captionLabel18;
        private Label captionLabel19;
        private Label captionLabel20;
        private Label captionLabel21;
        private Label captionLabel22;
        private Label captionLabel23;
        private Label captionLabel24;
        private Label captionLabel25;
        private Label captionLabel26;
        private GaugeContainer gaugeDial5;
        private GaugeContainer gaugeDial6;
        private GaugeContainer gaugeDial7;
        private GaugeContainer gaugeDial8;
        private GaugeContainer gaugeDial9;
        private GaugeContainer gaugeDial10;
        private GaugeContainer gaugeDial11;
        private GaugeContainer gaugeDial12;
        private GaugeContainer gaugeDial13;
        private GaugeContainer gaugeDial14;
        private ToolStripMenuItem SimulatorMenuItem;
        private ToolStripMenuItem BoardMenuItem;
        private PictureBox indicatorPicture29;
        private Label captionLabel27;
        private GaugeContainer gaugeDial15;
        private PictureBox indicatorPicture30;
        private GaugeContainer gaugeDial16;
        private GaugeContainer gaugeDial17;
        private Label captionLabel28;
        private Label captionLabel29;
        private Label captionLabel30;
        private Label captionLabel31;
        private Label captionLabel32;
        private GaugeContainer gaugeDial18;
        private Label captionLabel33;
        private ToolStripMenuItem SensorMenuItem;
        private Label StatusLabel;
        private Label captionLabel34;
        private GaugeContainer gaugeContainer;
        private Label captionLabel36;
        private Label captionLabel37;
        private PictureBox indicatorPicture31;
        private PictureBox indicatorPicture32;
        private PictureBox indicatorPicture33;
        private PictureBox indicatorPicture34;
        private PictureBox indicatorPicture35;
        private PictureBox indicatorPicture36;
        private PictureBox indicatorPicture37;
        private PictureBox indicatorPicture38;
        private PictureBox indicatorPicture39;
        private PictureBox indicatorPicture40;
        private PictureBox indicatorPicture41;
        private PictureBox indicatorPicture42;
        private PictureBox indicatorPicture43;
        private Label captionLabel38;
        private Label captionLabel39;
        /// <summary>
        /// SerialPort raises DataReceived on a thread-pool thread. A handler must use Invoke or
        /// BeginInvoke before it touches any control.
        /// </summary>
        private SerialPort serialPort;
        private Label captionLabel40;
        private ProgressBar progressBar;
        private ToolStripMenuItem menuItemExtra7;
        private PictureBox indicatorPicture44;
        private Label captionLabel41;
        private Label captionLabel42;
        private Label captionLabel43;
        public Panel panel_main;
        private Label captionLabel44;
        public GaugeContainer gaugepcr_temptank;
        private Label captionLabel45;
        public GaugeContainer gaugepcr_temppump;
        private PictureBox indicatorPicture45;
        private PictureBox indicatorPicture46;
        private ToolStripMenuItem menuItemExtra8;
        private Label captionLabel46;
        private Button buttonAction1;
        private Label captionLabel47;
        /// <summary>
        /// DoWork runs on a pool thread. ProgressChanged and RunWorkerCompleted come back on the
        /// starting thread when that thread has a synchronization context, such as the UI thread.
        /// Calling RunWorkerAsync while IsBusy is true throws InvalidOperationException.
        /// </summary>
        private BackgroundWorker backgroundWorkerUpdate;
        private GaugeContainer SpeedBandGauge1;
        private GaugeContainer SpeedBandGauge2;
        private GaugeContainer SpeedBandGauge3;
        private GaugeContainer SpeedBandGauge4;
        private GaugeContainer SpeedBandGauge5;
        private GaugeContainer SpeedBandGauge6;
        private GaugeContainer SpeedBandGauge7;
        private GaugeContainer SpeedBandGauge8;
        private GaugeContainer SpeedBandGauge9;
        private GaugeContainer SpeedBandGauge10;
        private GaugeContainer PressureBandGauge1;
        private GaugeContainer PressureBandGauge2;
        private GaugeContainer PressureBandGauge3;
        private GaugeContainer PressureBandGauge4;
        private GaugeContainer PressureBandGauge5;
        private GaugeContainer PressureBandGauge6;
        private GaugeContainer PressureBandGauge7;
        private GaugeContainer PressureBandGauge8;
        private GaugeContainer PressureBandGauge9;
        private GaugeContainer PressureBandGauge10;
        private Label captionLabel48;
        private Label captionLabel49;
        private Label captionLabel50;
        private Label captionLabel51;
        private Label captionLabel52;
        private PictureBox indicatorPicture47;
        private PictureBox indicatorPicture48;
        private PictureBox indicatorPicture49;
        private PictureBox indicatorPicture50;
        private Label captionLabel53;
        private Label captionLabel54;
        public Label label123;
        private PictureBox indicatorPicture51;
        private PictureBox indicatorPicture52;
        private Label captionLabel55;
        private Label captionLabel56;
        private Button buttonAction2;
        private Button buttonAction3;
        /// <summary>
        /// These labels are public, so other forms can write to them. Writes from a non-UI thread
        /// must go through Invoke.
        /// </summary>
        public Label label_iniettore_corrente;
        public Label label_injtype;
        public GaugeContainer gaugeRAIL;
        private ToolStripMenuItem menuItemExtra9;
        private ToolStripMenuItem menuItemExtra10;
        private ToolStripMenuItem menuItemExtra11;
        private ToolStripMenuItem menuItemExtra12;
        private ToolStripMenuItem menuItemExtra13;
        private ToolStripMenuItem menuItemExtra14;
        private ToolStripMenuItem menuItemExtra15;
        private ToolStripMenuItem menuItemExtra16;
        private ToolStripMenuItem menuItemExtra17;
        private ToolStripMenuItem menuItemExtra18;
        private Label captionLabel57;

        [DllImport("c:\\Zalvotra\\Parameters\\Siemens\\5WS409x.DLL", EntryPoint = "_C3IDDAC3ICheck@12", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int CheckCode(string code, string input, string output);
	}
}
