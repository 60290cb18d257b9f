/*
 * Holds the application-wide state shared by Form1 and the other forms as static fields, so every
 * instance and form reads and writes the same values. Most fields take their starting value from
 * ConstantTable, StringTable, StringVault or IntConstants by index, and many fields share an index
 * so that they start equal. These initializers run once, in the order they appear in this file,
 * when Form1's static fields initialize. The shared form instances and the connection object are
 * also created at that point, before any of them is used. DataFormat supplies a separately built
 * shared number format. LangText turns chains of indexer keys into dotted text paths.
 */
using System.Runtime.Remoting.Messaging;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;

using log4net;
using System.Management;

using Connections;
using ZALVOTRA.Properties;
using System.Security.Cryptography;

using CommunicationMember = Connections.CommunicationMember;
using Timer = System.Windows.Forms.Timer;

namespace ZALVOTRA
{
    public partial class Form1 : Form, CommunicationMember
    {
        /// <summary>
        /// Supplies one shared NumberFormatInfo whose separators come from StringTable; the static
        /// constructor runs once before UniTestNumbersFormat is first read, so callers always get
        /// the separators already set.
        /// </summary>
        public static class DataFormat
        {
            /// <summary>
            /// A new NumberFormatInfo starts with culture-independent defaults and is writable, so
            /// only the three separators set in the constructor differ from those defaults.
            /// </summary>
            private static NumberFormatInfo cultureNumberFormat = new NumberFormatInfo();

            static DataFormat()
            {
                // The number and currency group separators both use index 79560, so they always
                // match each other, while the decimal separator comes from a different index.
                DataFormat.cultureNumberFormat.NumberGroupSeparator = StringTable.cva(79560);
                DataFormat.cultureNumberFormat.CurrencyGroupSeparator = StringTable.cva(79560);
                DataFormat.cultureNumberFormat.NumberDecimalSeparator = StringTable.cva(79562);
            }

            /// <summary>
            /// Returns the same instance on every call rather than a copy, so a caller that changes
            /// a separator on it changes it for every later user of this property.
            /// </summary>
            public static NumberFormatInfo UniTestNumbersFormat
            {
                get
                {
                    return DataFormat.cultureNumberFormat;
                }
            }
        }

        /// <summary>
        /// One flag per alarm source; as a struct, default(ALLARMI) has every flag false, and
        /// copying Form1.allarme into a local copies the flags, so writes made to the copy are not
        /// seen elsewhere.
        /// </summary>
        public struct ALLARMI
        {
            public bool EMERGENZA;

            public bool LOCK;

            public bool PRESSOSTATO;

            public bool TERMOSTATO;

            public bool INVERTER1;

            public bool INVERTER2;

            public bool COVER;

            public bool OILMIN;

            public bool OILMAX;

            public bool PRESS_AIR;

            public bool MAGNETO;

            public bool F2;
            
            public bool F3;

            public bool LAN_MBB2008;

            public bool U20;

            public bool U26;

            public bool U65;
            
            public bool U17;

            public bool U52;

            public bool U69;

            public bool DRIVER_HV;

            public bool ENCODER_READY;

            public bool USCITE_POTENZA_ESTERNE;

            public bool CHILLER;
        }

        /// <summary>
        /// The VERSIONE property near the end reads this field each time it is called, so
        /// reassigning VERSIONE_SOFTWARE also changes what VERSIONE returns.
        /// </summary>
        public static string VERSIONE_SOFTWARE = StringTable.cva(79812);

        /// <summary>
        /// The (short) cast is unchecked by default, so a lookup value outside -32768..32767 wraps:
        /// for example, 40000 becomes -25536. INTERNET_VER uses the same cast.
        /// </summary>
        public static short CURRENT_VER = (short)ConstantTable.cvd(1072);

        /// <summary>
        /// VERSIONE_FIRMWARE and MATRICOLA_SCHEDA start from the same index 79369 and so hold equal
        /// text; strings are immutable, so reassigning one leaves the other unchanged.
        /// </summary>
        public static string VERSIONE_FIRMWARE = StringTable.cva(79369);

        public static string MATRICOLA_SCHEDA = StringTable.cva(79369);

        public static string SERIAL = StringTable.cva(79372);

        public static string PAYOFF = StringTable.cva(79378);


        public static string OLD_OPERAZIONE_CORRENTE = "";

        /// <summary>
        /// Index 79507 also seeds OP_CORRENTE and T0_ATTESA_START, so all three begin with the same
        /// text.
        /// </summary>
        public static string OPERAZIONE_CORRENTE = StringTable.cva(79507);

        public static string log_operazione = "";

        public static int MAX_SPEED = ConstantTable.cvd(609);

        public static int MAX_BAR = ConstantTable.cvd(780);



        /// <summary>
        /// Each bool field here is true only when ConstantTable.cvd returns non-zero for its index;
        /// many flags and counters in this file use index 2, so they all start from the same value.
        /// </summary>
        public static bool verifica_chiusura = ConstantTable.cvd(2) != 0;

        public static string CODICE_PROGRAMMA_TEST = "";

        public static string CPU_INFO = "";

        public static string HDD_INFO = "";

        public static string ID_INFO = "";


        /// <summary>
        /// Index 4 also seeds chiedi_magic, COMANDO_CICLICO_CODER, iniettore_C3I and
        /// PiezoBoardChannel, so these start from one shared value.
        /// </summary>
        public static bool COMUNICA_VIA_LAN = ConstantTable.cvd(4) != 0;

        public static string INTESTAZIONE = "";


        public static string MACHINE = StringTable.cva(79536);

        public static string LINGUA = StringTable.cva(79545);

        public static string RELEASE_PARAMETRI = "";

        public static int VER_C = ConstantTable.cvd(2);

        public static string RELEASE_BOSCH = "";

        public static string RELEASE_DELPHI = "";

        public static string RELEASE_DENSO = "";

        public static string RELEASE_CATERPILLAR = "";

        public static string RELEASE_SIEMENS = "";

        public static string INDIRIZZO_IP = "";

        public static string LOGIN = StringTable.cva(79362);



        public static bool SIMULATORE_INJ = ConstantTable.cvd(2) != 0;



        public static int ReadCycleBase = ConstantTable.cvd(2);

        public static bool LOGGA_PORTATE = ConstantTable.cvd(2) != 0;





        public static bool RICHIEDI_PRESSIONE = ConstantTable.cvd(2) != 0;

        public static bool F1_DISABLED = ConstantTable.cvd(2) != 0;





        public static bool F6_DISABLED = ConstantTable.cvd(2) != 0;

        public static bool F7_DISABLED = ConstantTable.cvd(2) != 0;

        public static bool F8_DISABLED = ConstantTable.cvd(2) != 0;

        public static int ticktick = ConstantTable.cvd(2);





        public static float KP_TP = ConstantTable.dfi(118);

        public static int ZP_TP = ConstantTable.cvd(2);

        public static float KP_IP = ConstantTable.dfi(119);

        public static float IP_IP = ConstantTable.dfi(31);

        /// <summary>
        /// Created once when Form1's static fields initialize, so every reference to fss reaches
        /// the same splash form.
        /// </summary>
        public static FormSplashScreen fss = new FormSplashScreen();




        public static int TEMPO_RISPOSTA_RILEVATO = ConstantTable.cvd(2);

        public static int OFFSET_TEMPO_RISPOSTA = ConstantTable.cvd(17);






        public static float KDivisor = ConstantTable.dfi(120);

        public static int COMANDO_CICLICO_CODER = ConstantTable.cvd(4);

        public static int iID_TelemetriaInizio = ConstantTable.cvd(2);

        /// <summary>
        /// This array and the six iID_TestTestata_Allarmi_* arrays take their length from the same
        /// index 9, so they have equal length and one position addresses matching entries in each;
        /// every element starts at 0.
        /// </summary>
        public static int[] iID_TestTestata = new int[ConstantTable.cvd(9)];

        public static int iID_TestTestataPompa = ConstantTable.cvd(2);

        public static int iID_TelemCom2 = ConstantTable.cvd(2);

        public static bool ATTIVA_TELEMETRIA = ConstantTable.cvd(2) != 0;

        public static string operazione_telemetria = "";

        public static bool ABILITA_HP0 = ConstantTable.cvd(2) != 0;

        public static bool ABILITA_HP2 = ConstantTable.cvd(2) != 0;

        public static int[] iID_TestTestata_Allarmi_TERMOSTATO = new int[ConstantTable.cvd(9)];

        public static int[] iID_TestTestata_Allarmi_PRESSOSTATO = new int[ConstantTable.cvd(9)];

        public static int[] iID_TestTestata_Allarmi_INVERTER1 = new int[ConstantTable.cvd(9)];

        public static int[] iID_TestTestata_Allarmi_INVERTER2 = new int[ConstantTable.cvd(9)];

        public static int[] iID_TestTestata_Allarmi_MINOIL = new int[ConstantTable.cvd(9)];

        public static int[] iID_TestTestata_Allarmi_SPORTELLO = new int[ConstantTable.cvd(9)];

        public static int iId_TipoTest = ConstantTable.cvd(2);

        public static int riga = ConstantTable.cvd(2);

        public static str_PressureRamp currPressureRamp = default(str_PressureRamp);




        /// <summary>
        /// A single connection object is created at type initialization, so every form that reaches
        /// it through Form1 shares its state.
        /// </summary>
        public static C3iConnection Conn_C3I = new C3iConnection();

        public static bool chiedi_magic = ConstantTable.cvd(4) != 0;

        public static bool invia_risposta_magic = ConstantTable.cvd(2) != 0;

        public static bool invia_attivazione_coder = ConstantTable.cvd(2) != 0;

        public static bool blocca_invio_release = ConstantTable.cvd(2) != 0;


        public static int iniettore_C3I = ConstantTable.cvd(4);





        public static string fase_coder = "";

        public static string bytes_letti_dll = StringTable.cva(79829);

        /// <summary>
        /// TRIGGER_DA_INVIARE and TRIGGER2_DA_INVIARE start from the same index 736.
        /// </summary>
        public static int TRIGGER_DA_INVIARE = ConstantTable.cvd(736);

        public static int TRIGGER2_DA_INVIARE = ConstantTable.cvd(736);


        public static int bytes_attesi = ConstantTable.cvd(2);

        public static int tick5sec = ConstantTable.cvd(2);

        public static int tick60sec = ConstantTable.cvd(2);

        public static int secondi_in_allarme_pressostato = ConstantTable.cvd(2);





        /// <summary>
        /// NumberFormat and DecimalNumberFormat start null, so any read before they are assigned
        /// gets null, unlike DataFormat.UniTestNumbersFormat, which is ready on first access.
        /// </summary>
        public static NumberFormatInfo NumberFormat = null;

        public static NumberFormatInfo DecimalNumberFormat = null;

        public static string SEPARATORE_DECIMALE = StringTable.cva(79823);


        /// <summary>
        /// TEMPO_RISPOSTA, TEMPO_RISPOSTA_CODICE_ORIGINALE, TEMPERATURA_RICIRCOLO and the FLUSSO_*
        /// fields all start from dfi(8).
        /// </summary>
        public static float TEMPO_RISPOSTA = ConstantTable.dfi(8);

        public static float TEMPO_RISPOSTA_CODICE_ORIGINALE = ConstantTable.dfi(8);

        public static float TEMPERATURA_RICIRCOLO = ConstantTable.dfi(8);



        public static short INTERNET_VER = (short)ConstantTable.cvd(2);

        public static string INTERNET_VERSION = "";

        public static string NUOVA_VERSIONE_PARAMETRI_SUL_SITO = "";


        public static bool PREMUTO_NO = ConstantTable.cvd(2) != 0;

        public static int SOGLIA_RAFFREDDAMENTO_HI = ConstantTable.cvd(74);

        public static int SOGLIA_RAFFREDDAMENTO_LO = ConstantTable.cvd(99);

        public static int COOLING_PRESSURE = ConstantTable.cvd(164);

        public static int COOLING_PULSETIME = ConstantTable.cvd(1073);


        public static SlotTable delphicoding = new SlotTable();

        public static LicenseValidator densocoding = new LicenseValidator();


        public static string LICENZA_ID = "";

        public static string LICENZA_MATRICOLA = "";

        public static int VERSIONE_LICENZA = ConstantTable.cvd(2);



        public static string LICENZA_CODER = "";

        public static string LICENZA_QRCODER = "";

        public static string SN_LIC_IIC_CODER = "";

        public static string opzioniLicenza = "";

        public static bool BLOCCO_TEST_AUTOMATICI_POMPA = ConstantTable.cvd(2) != 0;

        public static bool ERRORE2732 = ConstantTable.cvd(2) != 0;

        public static int LICENZA_MAX_INIETTORI_UTILIZZABILI = ConstantTable.cvd(23);







        public static int comunicazioni_fallite = ConstantTable.cvd(2);













        /// <summary>
        /// Built once from Application.StartupPath. string.Concat inserts no path separator, so any
        /// separator between the folder and the rest must come from the looked-up text.
        /// </summary>
        public static string urlscheda = string.Concat(Application.StartupPath, StringTable.cva(79549));




        public static int QUANTOMANCA = ConstantTable.cvd(2);

        public static int INIETTORE_SELEZIONATO = ConstantTable.cvd(2);

        public static int VELOCITA_ATTUALE = ConstantTable.cvd(2);

        public static int PRESSIONE_ATTUALE = ConstantTable.cvd(2);

        public static int current_pressure = ConstantTable.cvd(2);

        public static int VELOCITA_SETTATA = ConstantTable.cvd(2);

        public static int PRESSIONE_SETTATA = ConstantTable.cvd(2);

        /// <summary>
        /// T1_ATTUALE, T2_ATTUALE, T3_ATTUALE and the TENSIONE_HV and TEMPERATURA_OLIO doubles all
        /// start from dfj(0).
        /// </summary>
        public static double T1_ATTUALE = ConstantTable.dfj(0);

        public static double T2_ATTUALE = ConstantTable.dfj(0);

        public static double T3_ATTUALE = ConstantTable.dfj(0);













        public static bool visualizza_comunicazioni = ConstantTable.cvd(2) != 0;


        public static string INVERTER_UTILIZZATO = StringTable.cva(79825);


        public static string iniettore_corrente = "";



        /// <summary>
        /// All twenty STATO_* fields start from index 79819, so every state text begins the same
        /// until it is updated one by one.
        /// </summary>
        public static string STATO_MOTORE = StringTable.cva(79819);

        public static string STATO_EV1 = StringTable.cva(79819);

        public static string STATO_EV2 = StringTable.cva(79819);

        public static string STATO_EV3 = StringTable.cva(79819);

        public static string STATO_EV4 = StringTable.cva(79819);

        public static string STATO_EV5 = StringTable.cva(79819);

        public static string STATO_EV6 = StringTable.cva(79819);

        public static string STATO_EVD = StringTable.cva(79819);

        public static string STATO_EVR = StringTable.cva(79819);

        public static string STATO_EVFLUX = StringTable.cva(79819);

        public static string STATO_EVGLASS = StringTable.cva(79819);

        public static string STATO_PUMP = StringTable.cva(79819);

        public static string STATO_FAN = StringTable.cva(79819);

        public static string STATO_RESISTANCE = StringTable.cva(79819);

        public static string STATO_VACUUM = StringTable.cva(79819);

        public static string STATO_LS2 = StringTable.cva(79819);

        public static string STATO_RELE1 = StringTable.cva(79819);

        public static string STATO_RELE2 = StringTable.cva(79819);

        public static string STATO_RELE3 = StringTable.cva(79819);

        public static string STATO_RELE4 = StringTable.cva(79819);



        public static string AZIENDA = "";

        public static string EMAIL = "";



        public static float KRDS = ConstantTable.dfi(121);

        public static int ZRDS = ConstantTable.cvd(215);

        public static float KTEMP = ConstantTable.dfi(122);

        public static int ZTEMP = ConstantTable.cvd(1074);

        public static int DEFAULT_GRADI = ConstantTable.cvd(56);

        public static int MIN_TEMP_TEST = ConstantTable.cvd(42);

        /// <summary>
        /// Computed once from the three fields above, which are already set because they appear
        /// earlier in this file; reassigning them later does not recompute it. KTEMP is a float, so
        /// the division is a float division, and (int) truncates toward zero. For example, 45 / 0.4
        /// + 100 = 212.5 becomes 212.
        /// </summary>
        public static int DEFAULT_TEMPERATURA = (int)(DEFAULT_GRADI / KTEMP + ZTEMP);

        /// <summary>
        /// KT2/ZT2 and KT3/ZT3 use the same indices as KTEMP/ZTEMP, so all three scale and offset
        /// pairs start identical.
        /// </summary>
        public static float KT2 = ConstantTable.dfi(122);

        public static int ZT2 = ConstantTable.cvd(1074);

        public static float KT3 = ConstantTable.dfi(122);

        public static int ZT3 = ConstantTable.cvd(1074);

        public static float KSPEED = ConstantTable.dfi(123);

        public static int KF_INJ = ConstantTable.cvd(1075);

        public static int KF_PUMP = ConstantTable.cvd(1076);

        public static int TEMPERATURA_TEST = ConstantTable.cvd(56);

        public static bool resistenza_attiva = ConstantTable.cvd(2) != 0;

        public static bool ventola_attiva = ConstantTable.cvd(2) != 0;

        public static float TEST_FLOWDIVISOR = ConstantTable.dfi(9);

        public static int INJECTIONRATE_ATTUALE = ConstantTable.cvd(24);

        // Valori NUOVA SCHEDA


        public static string comando_oneshot_dainviare = "";




        // Parametri test produzione
        public static float FLUSSO_INJ = ConstantTable.dfi(8);
        public static float FLUSSO_PUMP = ConstantTable.dfi(8);
        public static float FLUSSO_BACKFLOW_PUMP = ConstantTable.dfi(8);
        public static string messaggio = "";












        public static string OP_CORRENTE = StringTable.cva(79507);

        public static string FASETEST_CORRENTE = StringTable.cva(79515);

        public static string METODO_CORRENTE = StringTable.cva(79519);

        public static double TENSIONE_HV1 = ConstantTable.dfj(0);

        public static double TENSIONE_HV2 = ConstantTable.dfj(0);

        public static double TEMPERATURA_OLIO = ConstantTable.dfj(0);

        /// <summary>
        /// Each form field names a single shared instance, constructed during static initialization
        /// whether or not it is ever shown.
        /// </summary>
        public static FormTestPompa PumpTestForm = new FormTestPompa();

        public static FormTestIniettore InjectorTestForm = new FormTestIniettore();

        public static FormTestFree FreeTestForm = new FormTestFree();

        public static FormTestDRV DRVTestForm = new FormTestDRV();

        public static FormDiag DiagnosticsForm = new FormDiag();

        public static FormReports ReportsForm = new FormReports();


        public static FormTaratura calibrationForm = new FormTaratura();

        public static FormTaraturaScheda fBoardSetting = new FormTaraturaScheda();
        
        public static FormComs fboard = new FormComs();

        public static FormAutoK formautok = new FormAutoK();


        public static FormNews fnews = new FormNews();

        public static FormLicense formlicense = new FormLicense();


        public static FormInjLimit formlimit = new FormInjLimit();




        public static FormCT formct = new FormCT();

        public static FormRawData formrawdata = new FormRawData();

        public static string IP_Address = StringTable.cva(79836);

        public static string PortNumber = StringTable.cva(79853);

        public static string MAC_Address = StringTable.cva(79856);

        /// <summary>
        /// The STEPS_* and CURRENT_* counters all start from index 2.
        /// </summary>
        public static int STEPS_TEST_LOWSPEED = ConstantTable.cvd(2);

        public static int STEPS_TEST_EFFICIENCY = ConstantTable.cvd(2);

        public static int STEPS_TEST_PRESSURELOST = ConstantTable.cvd(2);

        public static int STEPS_TEST_REGULATOR = ConstantTable.cvd(2);

        public static int STEPS_TEST_DENSOEXT = ConstantTable.cvd(2);

        public static int STEPS_TEST_AIRCLEANING = ConstantTable.cvd(2);

        public static int STEPS_TEST_CALIBRATION = ConstantTable.cvd(2);

        public static int STEPS_TESTDRV_FUNCTIONALITYUP = ConstantTable.cvd(2);

        public static int STEPS_TESTDRV_FUNCTIONALITYDOWN = ConstantTable.cvd(2);

        public static int STEPS_TESTDRV_CONTINUITY = ConstantTable.cvd(2);

        public static int CURRENT_TEST_REGULATOR = ConstantTable.cvd(2);

        public static int CURRENT_TEST_PRESSURELOST = ConstantTable.cvd(2);

        public static int CURRENT_TEST_LOWSPEED = ConstantTable.cvd(2);

        public static int CURRENT_TEST_EFFICIENCY = ConstantTable.cvd(2);

        public static int CURRENT_TEST_DENSOEXT = ConstantTable.cvd(2);

        public static int CURRENT_TEST_CALIBRATION = ConstantTable.cvd(2);

        /// <summary>
        /// Because allarme is a static struct field, a member write such as Form1.allarme.COVER =
        /// true changes the shared value in place.
        /// </summary>
        public static ALLARMI allarme = default(ALLARMI);

        public static DATIPOMPA datipompa = default(DATIPOMPA);




        public static DATIDRV datidrv = default(DATIDRV);










        public static COMANDI comando = default(COMANDI);


        public static int INJCNF = ConstantTable.cvd(2);

        /// <summary>
        /// The (byte) cast keeps only the low eight bits, so a lookup value of 260 would become 4;
        /// info_cr uses the same cast.
        /// </summary>
        public static byte PiezoBoardChannel = (byte)ConstantTable.cvd(4);

        public static string IsaLetter = "";





        public static int number_of_channel = ConstantTable.cvd(8);


        public static byte info_cr = (byte)ConstantTable.cvd(2);

        // Names the test forms use for values that Form1 builds from the same lookups
        // (STOP_MACCHINA, OPERAZIONE_CORRENTE, VERSIONE_SOFTWARE).
        public static string VERSIONE { get { return VERSIONE_SOFTWARE; } }

        /// <summary>
        /// PARAMETER_SEPARATOR and INVERTER_ABB come from StringVault, and OPTI_HEADS comes from
        /// IntConstants, so their indices refer to those tables rather than to StringTable or
        /// ConstantTable.
        /// </summary>
        public static string PARAMETER_SEPARATOR = StringVault.GetString(64744);

        public static string INVERTER_ABB = StringVault.GetString(64746);

        public static int OPTI_HEADS = IntConstants.cvd(608);

        public static string T0_ATTESA_START = StringTable.cva(79507);

        /// <summary>
        /// Copies Strings.FLOW_UNIT once at initialization, so later changes to what that property
        /// returns are not reflected here.
        /// </summary>
        public static string MISURA_PORTATA = Strings.FLOW_UNIT;

        /// <summary>
        /// Has no initializer, so it is false until assigned.
        /// </summary>
        public static bool ELSANEX_SENSOR;

        /// <summary>
        /// Message texts by path, e.g. lang["print"]["warn"]["coding_not_possible"]. Their table is
        /// not in the repository, so each text is its own path ("print.warn.coding_not_possible").
        /// </summary>
        public static readonly LangText lang = new LangText(null);

        /// <summary>
        /// Immutable path builder: each indexer step creates a new instance and leaves its parent
        /// unchanged, so a partial path such as lang["a"] can be kept and reused as a prefix.
        /// </summary>
        public class LangText
        {
            private readonly string path;

            public LangText(string path) { this.path = path; }

            /// <summary>
            /// The root path is null, so the first key becomes the whole path; later keys are
            /// joined with a dot, so lang["a"]["b"] gives "a" and then "a.b". A null key at the
            /// root keeps the path null, while below the root it gives "a.", because + treats null
            /// as empty.
            /// </summary>
            public LangText this[string key] { get { return new LangText(path == null ? key : path + "." + key); } }

            /// <summary>
            /// Returns the path unchanged, so converting the root lang object itself yields null
            /// rather than an empty string.
            /// </summary>
            public static implicit operator string(LangText text) { return text.path; }

            public override string ToString() { return path; }
        }
    }
}
