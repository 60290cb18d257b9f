/*
 * Windows Forms screen for injector testing that holds test state, limits and correction tables as
 * fields, and whose constructor prepares the controls and data sources. On construction the field
 * initializers run first: they read several strings from StringVault by number and create one
 * FormYesNo and one FormInputCode for each instance. InitializeComponent then builds the controls.
 * The constructor body then fills CodeComboBox with the subfolder names of a folder under the
 * startup path, sets the OleDb connection string and the lookup strings, and writes the static
 * Cal, Trg and Pending paths. Most arrays are sized 9 in their first dimension, and the static
 * fields are shared by every instance, so building a second form rewrites the paths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using log4net;
using Dundas.Charting.WinControl;
using System.Data.OleDb;
using Microsoft.Reporting.WinForms;

using BoschCoding;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form 
    {
        
        public bool oscillazione;
        public BoschCode codice_bosch;
        private FrameCodec codeMapper;
        public int fase_standby;
        public int velocita_vecchio_test;
        /// <summary>
        /// Nine int slots, as in most of the arrays below, all starting at zero until something
        /// assigns them.
        /// </summary>
        public int[] INJ_MaxInRushtime = new int[9];
        public int[] INJ_microsecondi_da_togliere = new int[9];
        public bool foto_trovata;
        public bool auto_trovata;
        public bool correggi_tempo_risposta;
        public bool procedi_col_test;
        /// <summary>
        /// Being a const, 150 is copied at compile time into every assembly that reads it, so
        /// changing the value means rebuilding those readers too.
        /// </summary>
        public const int TOTALPULSETIME_MIN = 150;
        /// <summary>
        /// Static, so a single flag is shared by every instance of this form and keeps its value
        /// when one form is closed and another is opened; it starts false once per process.
        /// </summary>
        public static bool RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
        public string connectionString;
        /// <summary>
        /// Built in the constructor from connectionString but not opened there; an OleDbConnection
        /// must be opened before a command can run on it.
        /// </summary>
        public OleDbConnection conn;
        public Dundas.Charting.WinControl.Chart chart1;
        /// <summary>
        /// Field initializer, so a separate FormYesNo is built for each instance of this form, and
        /// this happens before InitializeComponent runs.
        /// </summary>
        public FormYesNo fyn = new FormYesNo();
        public float sogliamin;
        public float sogliamax;
        public float ottimalemin;
        public float ottimalemax;
        public bool reimposta_inj;
        public int FASE_TEST;
        /// <summary>
        /// Starts at 1, while FASE_TEST is left at the default 0.
        /// </summary>
        public int FASE_COOLING = 1;
        /// <summary>
        /// 104 values for each of the 9 first-index slots, 936 floats in all, every one starting at
        /// 0.0.
        /// </summary>
        public float[,] RISULTATO_TEST = new float[9, 104];
        /// <summary>
        /// The explicit list of false values matches the default of a new bool array. It must hold
        /// exactly nine entries to match the declared size, or the compiler rejects the
        /// initializer; the same applies to the lists below.
        /// </summary>
        public bool[] CODING_IMPOSSIBLE = new bool[9] { false, false, false, false, false, false, false, false, false };
        public bool[] ILLEGAL_RT = new bool[9] {false, false, false, false, false, false, false, false, false};
        public bool[] MOSTRA_TEMPO_DI_APERTURA = new bool[9];
        /// <summary>
        /// Three parallel nine-slot int arrays, indexed the same way and all starting at zero.
        /// </summary>
        public int[] TEMPO_RISPOSTA_ORIGINALE = new int[9] {0, 0, 0, 0, 0, 0, 0, 0, 0};
        public int[] TEMPO_RISPOSTA_RILEVATO = new int[9] { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        public int[] TEMPO_RISPOSTA_PERCENTUALE = new int[9] { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        public string TEST_AUTOMATICI_DENSO;
        public FormInputCode InputCodeForm = new FormInputCode();
        // The code dialog of positions 3 to 6 (OnCode3..6Validate) is the same InputCodeForm.
        FormInputCode fic => InputCodeForm;
        // Login that also sees the pulser high voltage: the same lookup as the same check in
        // RunInjectorTest() (INJCTRL).
        public string DITTA = StringVault.GetString(45622);
        /// <summary>
        /// Like the other string fields without an initializer, this stays null until assigned,
        /// while portate_rilevate below starts as an empty string instead.
        /// </summary>
        public string portata_iniziale;
        public string[] portata_step = new string[12];
        public string portate_rilevate = "";
        public bool applica_la_meta;
        public bool IMPOSTAZIONE_DEFAULT_VACUUM = true;
        public float SIMULAZIONE_PORTATA_INJ;
        /// <summary>
        /// A plain instance field, not a const, so its value of 12 can be changed at run time.
        /// </summary>
        public int PUNTI_DENSO = 12;
        public bool STATO_STANDBY;
        public string estensione = StringVault.GetString(23304);
        public string animazione_correzione = StringVault.GetString(23310);
        /// <summary>
        /// 9 by 530 ints, 4770 in all, every one starting at zero.
        /// </summary>
        public int[,] correzione = new int[9, 530];
        int[] pointCounts = new int[9];
        public int[] punti_PL1 = new int[9];
        public int[] punti_PL2 = new int[9];
        public int[] punti_PL3 = new int[9];
        public int[] punti_PL4 = new int[9];
        public int[] punti_PL5 = new int[9];
        public int[] punti_PL6 = new int[9];
        public int[] punti_PL7 = new int[9];
        public int[] punti_PL8 = new int[9];
        public int[] punti_PL9 = new int[9];
        /// <summary>
        /// Nine string tables, each 9 by 11, so 99 entries apiece that start null.
        /// </summary>
        public string[,] PL1 = new string[9, 11];
        public string[,] PL2 = new string[9, 11];
        public string[,] PL3 = new string[9, 11];
        public string[,] PL4 = new string[9, 11];
        public string[,] PL5 = new string[9, 11];
        public string[,] PL6 = new string[9, 11];
        public string[,] PL7 = new string[9, 11];
        public string[,] PL8 = new string[9, 11];
        public string[,] PL9 = new string[9, 11];
        /// <summary>
        /// TEST_DA_ESEGUIRE and INDICE_TEST start at -1, a value that no zero-based index takes,
        /// while INIETTORE_DA_TESTARE gets the default 0.
        /// </summary>
        public int TEST_DA_ESEGUIRE = -1;
        public int INIETTORE_DA_TESTARE;
        public int OLD_INIETTORE_DA_TESTARE;
        public int INDICE_TEST = -1;
        public bool[] INIETTORE_INSTALLATO = new bool[9];
        public int INIETTORE_IN_QUESTIONE;

        /// <summary>
        /// Twelve slots each, not nine like most arrays in this class.
        /// </summary>
        public bool[] EFFETTUA_RICIRC2 = new bool[12];
        public bool[] EFFETTUA_PREINIEZ2 = new bool[12];

        public string[] stato_test;
        public string[] da_cercare = new string[10];
        public float IMA_DELTA;
        public float IMA_DELTA1;
        public float IMA_DELTA2;
        public float IMA_DELTA3;
        public float IMA_DELTA4;
        public float IMA_DELTA5;
        public float IMA_DELTA_REPORT;
        public float IMA_DELTA1_REPORT;
        public float IMA_DELTA2_REPORT;
        public float IMA_DELTA3_REPORT;
        public float IMA_DELTA4_REPORT;
        public float IMA_DELTA5_REPORT;
        public string[] OLD_IMA = new string[9];
        public string[] NEW_IMA = new string[9];
        public float bosch_VL;
        public float bosch_LL;
        public float bosch_EM;
        public float bosch_VE;
        public float bosch_VE2;
        public float bosch_TP2;
        public float bosch_TP4;
        public float bosch_TP6;
        public float bosch_TP7;
        public bool bosch_VL_enabled;
        public bool bosch_VE_enabled;
        public bool bosch_VE2_enabled;
        public bool bosch_LL_enabled;
        public bool bosch_EM_enabled;
        public bool bosch_TP2_enabled;
        public bool bosch_TP4_enabled;
        public bool bosch_TP6_enabled;
        public bool bosch_TP7_enabled;

        /// <summary>
        /// Bounds grouped by test number, with the negative value first and the positive one
        /// second. For TEST2 they are 0.1 and 0.5, and in every one of the four pairs the positive
        /// bound is the larger.
        /// </summary>
        public float delphi_TEST1_MAX_CORREZIONE_NEGATIVO = 0.05f;
        public float delphi_TEST1_MAX_CORREZIONE_POSITIVO = 0.2f;
        public float delphi_TEST2_MAX_CORREZIONE_NEGATIVO = 0.1f;
        public float delphi_TEST2_MAX_CORREZIONE_POSITIVO = 0.5f;
        public float delphi_TEST3_MAX_CORREZIONE_NEGATIVO = 0.05f;
        public float delphi_TEST3_MAX_CORREZIONE_POSITIVO = 0.1f;
        public float delphi_TEST4_MAX_CORREZIONE_NEGATIVO = 0.05f;
        public float delphi_TEST4_MAX_CORREZIONE_POSITIVO = 0.7f;
        /// <summary>
        /// The Delphi limit of 6 is the same as MAX_STEPS_CORREZIONE_DENSO further down;
        /// STEP_ATTUALE starts at 0 and DIVISORE_CORREZIONE at 1.
        /// </summary>
        public int MAX_STEPS_CORREZIONE_DELPHI = 6;
        public int STEP_ATTUALE = 0;
        public int DIVISORE_CORREZIONE = 1;
        public int CORREZIONE_ATTUALE = 0;
        public int CORREZIONE_OFFSET = 0;
        /// <summary>
        /// C3I correction step (RunInjectorTest(string)): first offset of P3_L, and the divisors
        /// of the other points. Declared nowhere in the repository, and their values are not in it.
        /// </summary>
        public int granularita;
        public float sncf_normale;
        public float sncf_piezo;
        public int delphi_STEP_HOLDTIME_PLUS;
        public int delphi_STEP_HOLDTIME_MINUS;
        public int CORREZIONE_TEST1 = 0;
        public int CORREZIONE_TEST2 = 0;
        public int CORREZIONE_TEST3 = 0;
        public int CORREZIONE_TEST4 = 0;
        public int CORREZIONE_TEST5 = 0;
        public int CORREZIONE_TEST6 = 0;
        public int CORREZIONE_TEST7 = 0;
        public int CORREZIONE_TEST8 = 0;
        /// <summary>
        /// Negative bounds for p1 to p8 range from 0.01 (p5) to 0.03 (p7). Positive bounds range
        /// from 0.1 (p7) to 1 (p6 and p8).
        /// </summary>
        public float delphi_p1_negativo = 0.02f;
        public float delphi_p1_positivo = 0.7f;
        public float delphi_p2_negativo = 0.02f;
        public float delphi_p2_positivo = 0.5f;
        public float delphi_p3_negativo = 0.02f;
        public float delphi_p3_positivo = 0.7f;
        public float delphi_p4_negativo = 0.02f;
        public float delphi_p4_positivo = 0.5f;
        public float delphi_p5_negativo = 0.01f;
        public float delphi_p5_positivo = 0.2f;
        public float delphi_p6_negativo = 0.02f;
        public float delphi_p6_positivo = 1;
        public float delphi_p7_negativo = 0.03f;
        public float delphi_p7_positivo = 0.1f;
        public float delphi_p8_negativo = 0.02f;
        public float delphi_p8_positivo = 1;
        /// <summary>
        /// Unlike the Delphi pairs, three C3I pairs have a negative bound larger than the positive
        /// one: P13 (0.25 against 0.23), P5 (0.25 against 0.05) and P1 (0.25 against 0.05).
        /// </summary>
        public float c3i_tim_negativo = 0.05f;
        public float c3i_tim_positivo = 0.7f;
        public float c3i_P15_negativo = 0.06f;
        public float c3i_P15_positivo = 0.65f;
        public float c3i_P14_negativo = 0.04f;
        public float c3i_P14_positivo = 0.57f;
        public float c3i_P13_negativo = 0.25f;
        public float c3i_P13_positivo = 0.23f;
        public float c3i_P12_negativo = 0.03f;
        public float c3i_P12_positivo = 0.49f;
        /// <summary>
        /// Has no initializer, so it is 0.0f, the only zero bound among the C3I pairs.
        /// </summary>
        public float c3i_P11_negativo;
        public float c3i_P11_positivo = 0.25f;
        public float c3i_P10_negativo = 0.02f;
        public float c3i_P10_positivo = 0.45f;
        public float c3i_P9_negativo = 0.17f;
        public float c3i_P9_positivo = 0.18f;
        public float c3i_P8_negativo = 0.01f;
        public float c3i_P8_positivo = 0.2f;
        public float c3i_P7_negativo = 0.01f;
        public float c3i_P7_positivo = 0.2f;
        public float c3i_P6_negativo = 0.07f;
        public float c3i_P6_positivo = 0.2f;
        public float c3i_P5_negativo = 0.25f;
        public float c3i_P5_positivo = 0.05f;
        public float c3i_P4_negativo = 0.05f;
        public float c3i_P4_positivo = 0.3f;
        public float c3i_P3_negativo = 0.01f;
        public float c3i_P3_positivo = 0.1f;
        public float c3i_P2_negativo = 0.03f;
        public float c3i_P2_positivo = 0.41f;
        public float c3i_P1_negativo = 0.25f;
        public float c3i_P1_positivo = 0.05f;
        /// <summary>
        /// One value per C3I point plus the tim value of 0.5. The point values run from 0.15 (P3,
        /// P7, P8) to 0.45 (P14).
        /// </summary>
        public float risoluz_c3i_tim = 0.5f;
        public float risoluz_P15_c3i = 0.25f;
        public float risoluz_P14_c3i = 0.45f;
        public float risoluz_P13_c3i = 0.2f;
        public float risoluz_P12_c3i = 0.2f;
        public float risoluz_P11_c3i = 0.2f;
        public float risoluz_P10_c3i = 0.2f;
        public float risoluz_P9_c3i = 0.35f;
        public float risoluz_P8_c3i = 0.15f;
        public float risoluz_P7_c3i = 0.15f;
        public float risoluz_P6_c3i = 0.25f;
        public float risoluz_P5_c3i = 0.35f;
        public float risoluz_P4_c3i = 0.3f;
        public float risoluz_P3_c3i = 0.15f;
        public float risoluz_P2_c3i = 0.25f;
        public float risoluz_P1_c3i = 0.35f;
        /// <summary>
        /// The Denso hold-time steps are both 2, and the Denso step limit of 6 is the same as the
        /// Delphi one.
        /// </summary>
        public int denso_STEP_HOLDTIME_PLUS = 2;
        public int denso_STEP_HOLDTIME_MINUS = 2;
        public int MAX_STEPS_CORREZIONE_DENSO = 6;
        public string CORREZIONE_PRECEDENTE = "";
        public int denso_STEP_CORRECTION = 1;
        public bool[] CODIFICA_INJ = new bool[9] { false, false, false, false, false, false, false, false, false };
        private const bool DefaultFlag = false;
        bool PressureSettled;
        float[] limitValues;
        int[] flowTable;
        /// <summary>
        /// A byte const of 8, next to arrays that mostly hold nine slots.
        /// </summary>
        private const byte MaxSlots = 8;
        /// <summary>
        /// Null until the constructor allocates it with 69 elements; currentIndex and totalCount
        /// start at zero.
        /// </summary>
        float[] sampleValues;
        private const int SampleLimit = 50;
        int currentIndex;
        int totalCount;
        private const int TimeoutMs = 300;
        double StrokeTolerance;

        private System.ComponentModel.IContainer components;
        public Panel panel_main;
        private TabControl tabControl;
        private Panel panelTop;
        private ComboBox CodeComboBox;
        private ListBox InjectorListBox;
        private Panel panelInfo;
        private Label ReleaseLabel;
        private Label labelInfo2;
        private Label InjectorTypeLabel;
        private Label PilotReleaseLabel;
        private Panel panelChart;
        private Report currentReport;
        public byte phase_isa;
        private string[] isaParts;
        private string[] pendingNames;
        private byte phaseCode;
        /// <summary>
        /// Static and rewritten each time the constructor runs, so every instance sees the paths
        /// that the most recently built form wrote. fileTrg is not set here and stays null until
        /// something assigns it.
        /// </summary>
        public static string pathTrg;
        public static string pathCal;
        public static string pathPending;
        public static string fileTrg;
        /// <summary>
        /// In these literals each doubled backslash becomes a single backslash, giving relative
        /// folder names that each end in a separator.
        /// </summary>
        private const string TrgFolder = "Data\\Trg\\";
        private const string CalFolder = "Data\\Cal\\";
        private const string PendingFolder = "Data\\Pending\\";
        public civdata[] data_points;
        private bool isRunning;
        /// <summary>
        /// Static, so it starts false once per process and is shared by all instances rather than
        /// reset for each form.
        /// </summary>
        private static bool isInitialized;
        private Panel testPanel;
        private Label SummaryLabel5;
        private Panel panelInj1;
        private Panel panelInj2;
        private Panel panelInj3;
        private Panel panelInj4;
        private Panel panelInj5;
        private Label SummaryLabel6;
        private Label SummaryLabel4;
        private Label SummaryLabel1;
        private Label SummaryLabel2;
        private Label SummaryLabel3;
        public CheckedListBox listBox_test5;
        public CheckedListBox listBox_test4;
        public CheckedListBox listBox_test2;
        public CheckedListBox listBox_test1;
        public CheckedListBox listBox_test3;
        private PictureBox pictureInj1;
        private PictureBox pictureInj2;
        private PictureBox pictureInj3;
        private PictureBox pictureInj4;
        private PictureBox pictureInj5;
        private PictureBox pictureInj6;
        private PictureBox EncodingPicture1;
        private PictureBox EncodingPicture2;
        private PictureBox EncodingPicture3;
        private PictureBox EncodingPicture4;
        private PictureBox EncodingPicture5;
        private PictureBox EncodingPicture6;
        public ProgressBar progressBar1;
        private Label labelProgress;
        public Label label_tempoapertura;
        public Label label_nominal;
        public Label label22;
        public Label label_range;
        public Label label24;
        private PictureBox pictureResult1;
        private PictureBox pictureResult2;
        public Label label_testincorso;
        private PictureBox InjectorImageBox;
        public Label label_newcode;
        public Label label13;
        public Label label_oldcode;
        public Label label8;
        public TabPage tabPage1;
        public TabPage tabPage3;
        public TabPage tabPage2;
        public Label label21;
        public Label label18;
        public Label label49;
        public Label label50;
        public Label label52;
        public Label label5;
        public Label label2;
        public Label label3;
        public Button button_removeall5;
        public Button button_addall5;
        public Label label25;
        public Button button_removeall4;
        public Button button_addall4;
        public Label label23;
        public Button button_removeall2;
        public Button button_addall2;
        public Label label16;
        public Button button_removeall1;
        public Button button_addall1;
        public Label label15;
        public Button button_removeall3;
        public Button button_addall3;
        public Label label17;
        public Button button_removeall6;
        public Button button_addall6;
        public Label label26;
        public Button button_START_TEST;
        public Label label7;
        public Label label_inj6;
        public Label label_inj5;
        public Label label_inj4;
        public Label label_inj3;
        public Label label_inj2;
        public Label label_inj1;
        public TextBox textBox6;
        public TextBox textBox5;
        public TextBox textBox4;
        public TextBox textBox3;
        public TextBox textBox2;
        public TextBox textBox1;
        public Button button_erase_p6;
        public Button button_erase_p5;
        public Button button_erase_p4;
        public Button button_erase_p3;
        public Button button_erase_p2;
        public Button button_erase_p1;
        public Button button_p6;
        public Button button_p5;
        public Button button_p4;
        public Button button_p3;
        public Button button_p2;
        public Button button_p1;
        public Button button_continue;
        public Label label_time;
        public Button button1;
        private PictureBox pictureNav1;
        private PictureBox pictureNav2;
        public Button button3;
        public Button button2;
        public CheckedListBox listBox_test6;
        private PictureBox pictureTest1;
        private PictureBox pictureTest2;
        private PictureBox pictureTest3;
        private PictureBox pictureTest4;
        private PictureBox pictureTest5;
        public Button buttonS6;
        public Button buttonS5;
        public Button buttonS4;
        public Button buttonS3;
        public Button buttonS2;
        public Button buttonS1;
        public ListView listView1;
        public Label label_cable;
        private TabPage tabPageCoding;
        private PictureBox pictureCoding1;
        private PictureBox pictureCoding2;
        private PictureBox pictureCoding3;
        private PictureBox pictureCoding4;
        private PictureBox pictureCoding5;
        private PictureBox pictureCoding6;
        private Label labelCodingOld;
        private Label labelCodingNew;
        public Label label_c6;
        public Label label_c5;
        public Label label_c4;
        public Label label_c3;
        public Label label_c2;
        public Label label_c1;
        public Label label_p6;
        public Label label_p5;
        public Label label_p4;
        public Label label_p3;
        public Label label_p2;
        public Label label_p1;
        public TrackBar trackBar6;
        public TrackBar trackBar5;
        public TrackBar trackBar4;
        public TrackBar trackBar3;
        public TrackBar trackBar2;
        public TrackBar trackBar1;
        private Button buttonInj1;
        private Button buttonInj2;
        private Button buttonInj3;
        private Button buttonInj4;
        private Button buttonInj5;
        private Button buttonInj6;
        private Button buttonCoding1;
        private Button buttonCoding2;
        private Button buttonCoding3;
        private Button buttonCoding4;
        private Button buttonCoding5;
        private Button buttonCoding6;
        private Button buttonPoint1;
        private Button buttonPoint2;
        private Button buttonPoint3;
        private Button buttonPoint4;
        private Button buttonPoint5;
        private Button buttonPoint6;
        private Label labelPoint1;
        private Label labelPoint2;
        private Label labelPoint3;
        private Label labelPoint4;
        private Label labelPoint5;
        private Label labelPoint6;
        public Label label30;
        public TextBox textBox_inj;
        private ToolTip toolTipHelp;
        private PictureBox pictureHelp1;
        private PictureBox pictureHelp2;
        public Button button_last;
        private PictureBox pictureHelp3;
        private CheckBox EncodingCheckBox1;
        private CheckBox EncodingCheckBox2;
        private CheckBox EncodingCheckBox3;
        private CheckBox EncodingCheckBox4;
        private CheckBox EncodingCheckBox5;
        CheckBox EncodingCheckBox6;
        Panel panelCheckBoxes;
        Label statusLabel;

        /// <summary>
        /// Order matters here: the field initializers have already run, InitializeComponent builds
        /// the controls, and only then can the body touch CodeComboBox, tabControl and
        /// tabPageCoding. Any exception thrown below stops construction of the form.
        /// </summary>
        public FormTestIniettore()
        {
            // Must come first, because the controls used below are created here and are null
            // before this call.
            InitializeComponent();

            #region "INTESTAZIONE"//Preparare FILE TEST INIETTORE
            // The base folder is the startup path followed by a StringVault string. f holds its
            // length so that this prefix can be cut off each subfolder path.
            string path1 = Application.StartupPath + StringVault.GetString(23326);
            int f = path1.Length;
            // Directory.GetDirectories throws DirectoryNotFoundException when the folder does not
            // exist, which makes the constructor fail; an existing but empty folder simply returns
            // no entries.
            string[] dir = Directory.GetDirectories(path1);
            Directory.GetFiles(path1);
            foreach (string dirr in dir)
            {
                // Each returned path begins with path1, so Substring(f) keeps only what follows
                // it. For a base of C:\App\Tests\ and an entry C:\App\Tests\ABC, the item added is
                // ABC.
                CodeComboBox.Items.Add(dirr.Substring(f));
            }
            // Setting SelectedIndex to 0 on an empty list throws ArgumentOutOfRangeException, so
            // the first folder is selected only when at least one was found.
            if (CodeComboBox.Items.Count > 0)
            {
                CodeComboBox.SelectedIndex = 0;
            }
            #endregion "INTESTAZIONE"//Preparare FILE TEST INIETTORE
            #region "CONNECTION STRING"//Settare il FILE EXCEL
            #region checks
            {
                // Set before the connection is built below, because the OleDbConnection takes its
                // string when it is constructed.
                connectionString = StringVault.GetString(23457);
            }
            #endregion 

            // Slots 0, 1, 2, 4, 5, 8 and 9 are filled, in no particular order, and slots 3, 6 and
            // 7 of the ten stay null.
            da_cercare[0] = StringVault.GetString(23341);
            da_cercare[1] = StringVault.GetString(23352);
            da_cercare[2] = StringVault.GetString(23363);
            da_cercare[5] = StringVault.GetString(23380);
            da_cercare[8] = StringVault.GetString(23416);
            da_cercare[4] = StringVault.GetString(23429);
            da_cercare[9] = StringVault.GetString(23440);

            // Only constructs the connection object and does not open it.
            conn = new OleDbConnection(connectionString);
            // These three paths use AppDomain.CurrentDomain.BaseDirectory, which normally ends
            // with a separator, whereas path1 above uses Application.StartupPath, which does not.
            // The appended StringVault strings therefore do not build paths in the same way for
            // both bases.
            pathCal = (AppDomain.CurrentDomain.BaseDirectory + StringVault.GetString(23370));
            pathTrg = (AppDomain.CurrentDomain.BaseDirectory + StringVault.GetString(23392));
            pathPending = (AppDomain.CurrentDomain.BaseDirectory  + StringVault.GetString(23402));
            
            // Allocated here with 69 elements rather than at its declaration.
            sampleValues = new float[69];
            // Removing the page detaches it from the tab strip so the user cannot select it, but
            // the TabPage object and its controls still exist and can be added back to
            // tabControl.TabPages later.
            tabControl.TabPages.Remove(tabPageCoding);
            tabPageCoding.Hide();

            #endregion "CONNECTION STRING"//Settare il FILE EXCEL
        }
    }
}
