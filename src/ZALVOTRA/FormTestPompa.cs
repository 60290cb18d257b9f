/*
 * Lets the operator pick a pump family and a pump from folders on disk, shows the loaded pump data
 * with status icons and a picture, and builds the rows of the pump result lists. The constructor
 * fills the family combo box from the subfolders of PUMPFAMILY under the startup path, and the
 * family-change handler rebuilds the pump list from the *.Sharp files in the chosen folder.
 * RefreshPumpDisplay imports the chosen file through ImportPumpTestFile into the shared
 * Form1.datipompa object and then reads every displayed value back from it, so the import has to
 * finish before the labels are filled. FillTestList reads step counts and flags from static fields
 * on Form1 and appends rows to resultsList and PumpListView. Much of the state is shared through
 * Form1 statics; for example, datipompa.estensione is overwritten per file by both the listing
 * code and the display code.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using Dundas.Charting.WinControl;
using log4net;
using System.Globalization;

namespace ZALVOTRA
{
    public partial class FormTestPompa : Form
    {
        public int TESTPOMPA_DAESEGUIRE;
        public string NOME_TEST_DAESEGUIRE;
        public int FASE_TEST;

        public int SUBTEST;


        public String connectionString;
        public OleDbConnection conn;

        public Boolean procedi_col_test;
        public bool TESTS_DENSO_PROGRAMMATI;

        public NumberFormatInfo BoardDecimalFormat;

        FormRTB rtbForm = new FormRTB();

        
        public float RISULTATOTEST;


        /// <summary>
        /// Holds five entries, and each one is null until it is assigned.
        /// </summary>
        public String[] stato_test = new String[5];
        public Boolean ESEGUI_PRESSURELOST;

        public String denso_piloting_string1;
        public String denso_piloting_string2;

        public String tipo_di_risultato;

        /// <summary>
        /// Starts false for every new form.
        /// </summary>
        public bool test_pompa_partiti = false;

        private float RpoCurrentSetpoint;
        private float FlowAtFirstReading;
        private float FlowAtSecondReading;
        private float CalculatedFlowValue;

        #region definisco programma di test
        public PROGRAMMA_DI_TEST[] programma_di_test;
        #endregion


        private System.ComponentModel.IContainer components;

        #region variabili componenti grafici

       public Panel panel_main;
       private TabControl tabControlMain;
       public TabPage tabPage2;        
       private PictureBox pictureBoxHeader;
       public Label label7;
       public Label label5;
       public Button button_STARTTESTPOMPA;
       public ProgressBar progressBar1;
       public Label label_time;
       private ListView PumpListView;
       public Button button_continue;
       public Dundas.Charting.WinControl.Chart chart1;
       public Label label_nominal;
       public Label label22;
       private ListView resultsList;
       private Button buttonNext;
       private Button buttonBack;
       private Button buttonSkip;
       private Button buttonReset;
       private ToolTip toolTipMain;
       public TabPage tabPage1;       
       public TextBox textBox_pump;
       private PictureBox pictureBoxIndicator1;
       private PictureBox DeleteIconTop;
       private PictureBox pictureBoxIndicator2;       
       private Label labelVacuumStatus;
       private PictureBox pictureBoxIndicator3;
       private PictureBox DeleteIconBottom;
       private PictureBox pictureBoxIndicator4;
       private Label labelIndicator4;
       private PictureBox DeleteIconMiddle;
       private ListBox listBoxPumps;
       private Label labelPumpName;
       private ComboBox comboBoxPumpType;
       private Label labelPumpType;
       private PictureBox DeleteIconLow;
       private PictureBox pictureBoxIndicator5;
       private PictureBox pictureBoxIndicator6;
       public Button button1;
       private PictureBox pictureBoxBackground;
       private Panel panelPump;
       private Label labelPumpDirectionValue;
       public Label label3;
       private Label labelPumpSummary;
       private Label labelN2Value;
       private Label labelDateValue;
       public Label label1;
       public Label label6;
       public Label label4;
       private Label labelTestModeValue;
       public Label label13;
       public Label label_RPO2;
       public Label label16;
       public Label label_RPO1;
       public Label label14;
       private Label labelRegulatorTypeValue;
       private Label labelRegulatorSecondValue;
       private Label labelVacuumValue;
       public Label label15;
       public Label label_PS;
       public Label label17;
       public Label label_DRVP;
       public Label label19;
       public Button button_last;
        #endregion
        private Label StatusLabel;

        /// <summary>
        /// Builds the controls, the number format for the board values and the report connection
        /// (the one the injector test form opens), then lists the pump families, the folders
        /// under PUMPFAMILY, and selects the first one, which lists its pumps.
        /// </summary>
        public FormTestPompa()
        {
            InitializeComponent();
            // A NumberFormatInfo built with the parameterless constructor is culture-independent,
            // with '.' as the decimal separator, so values formatted with it read the same
            // whatever the Windows regional setting is.
            BoardDecimalFormat = new NumberFormatInfo();
            connectionString = StringVault.GetString(23457);
            // The connection is only constructed here; the constructor does not open it.
            conn = new OleDbConnection(connectionString);

            String path_family = Application.StartupPath + "\\PUMPFAMILY\\";
            if (Directory.Exists(path_family))
            {
                // GetDirectories returns full paths, and GetFileName keeps only the last segment,
                // so "...\PUMPFAMILY\X" appears in the combo as "X". Entries are added in the
                // order the file system returns them, with no sorting.
                foreach (string dir in Directory.GetDirectories(path_family))
                {
                    comboBoxPumpType.Items.Add(Path.GetFileName(dir));
                }
                if (comboBoxPumpType.Items.Count > 0)
                {
                    // Moving SelectedIndex from -1 to 0 raises SelectedIndexChanged, so the first
                    // family's pumps get listed at startup. If PUMPFAMILY has no subfolders,
                    // nothing is selected and the pump list stays empty.
                    comboBoxPumpType.SelectedIndex = 0;
                }
            }
        }



        #region Pompa

        /// <summary>
        /// Builds a new string one character at a time, copying each character and turning every
        /// ',' into '.'. For example, "12,5" becomes "12.5", and existing periods pass through
        /// unchanged. An empty input returns "", and a null input throws at v.Length.
        /// </summary>
        public String convertivirgoleinpunti(String v)
        {

            String appoggio = "";

            char pv = '.';

            // sostituisco tutte le virgole con i punti
            for (int i = 0; i < v.Length; i++)
            {
                if (v[i] == ',')
                {
                    appoggio = appoggio + pv;
                }
                else
                {
                    appoggio = appoggio + v[i];
                }
            }

            return appoggio;
        }



        //tipo di grafico della curva
        private void OnSeriesTypeOneClicked(Object a, EventArgs b)
        {
            // These three handlers switch only the first series of chart1, so that series must
            // exist when they run.
            chart1.Series[0].Type = SeriesChartType.Column;
        }
        //tipo di grafico della curva
        private void OnSeriesTypeTwoClicked(Object a, EventArgs b)
        {
            chart1.Series[0].Type = SeriesChartType.Spline;
        }
        //tipo di grafico della curva
        private void OnSeriesTypeThreeClicked(Object a, EventArgs b)
        {
            chart1.Series[0].Type = SeriesChartType.Line;
        }



        //cambia la tipologia di pompa e ricarica la lista delle pompe di quella famiglia
        public void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            String PUMP_FAMILY = comboBoxPumpType.Text;
            // If the combo text is empty, this path is the PUMPFAMILY folder itself.
            String path_eff = Application.StartupPath + "\\PUMPFAMILY\\" + PUMP_FAMILY;

            // Used to cut the folder off each full path: Substring(starting_eff + 1) also skips
            // the backslash. For example, if the folder path is 30 characters long, the file name
            // starts at index 31.
            int starting_eff = path_eff.Length;

                  listBoxPumps.Items.Clear();

                  // The handler is detached while items are added and reattached after the loop.
                  // Pairing -= with += keeps repeated family changes from attaching it more than
                  // once.
                  listBoxPumps.SelectedIndexChanged -= OnPumpListIndexChanged;

                  try
                  {
                      // The pattern is matched against the file's extension without regard to
                      // case, and the results come back unsorted.
                      string[] files1 = System.IO.Directory.GetFiles(path_eff, "*.Sharp");

                      for (int i= 0; i < files1.Length; i += 1)
                      {
                          string s1 = files1[i];

                          // estensione is reset for every file and switched only when the file
                          // name's last character matches, so the value left on Form1.datipompa is
                          // the one set for the last file in the folder.
                          Form1.datipompa.estensione = StringTable.cva(78146);

                          if (s1.Substring(s1.Length - 1, 1) == StringTable.cva(78153))
                          {
                              Form1.datipompa.estensione = StringTable.cva(78155);
                          }

                          // With ABILITA_HPP_SHARP set, every matching file is listed. Otherwise
                          // only files whose estensione stayed at the default value are listed.
                          if (Form1.ABILITA_HPP_SHARP)
                          {
                              listBoxPumps.Items.Add((Object)(s1.Substring(starting_eff + 1)).Trim());
                          }
                          else
                          {
                              if (Form1.datipompa.estensione == StringTable.cva(78146))
                              {
                                  listBoxPumps.Items.Add((Object)(s1.Substring(starting_eff + 1)).Trim());
                              }
                          }
                      }
                  }
                  catch (Exception ec)
                  {

                  }

            

            listBoxPumps.SelectedIndexChanged += OnPumpListIndexChanged; 
            
            // Clears the pump text box after every family change, whether or not any files were
            // found.
            textBox_pump.Clear();


        }


        private void OnPumpListIndexChanged(Object sender, EventArgs e)
        {
        }


        public void LoadTellevexPump(string filename)
        {
            // Passes the given path straight to ImportPumpTestFile. Unlike RefreshPumpDisplay, it
            // does not set datipompa.estensione first.
            ImportPumpTestFile(filename);
        }

        //carica i dati della pompa scelta, li visualizza e carica l'immagine
        private void RefreshPumpDisplay()
        {
            // Runs before the file import and before any label is read from Form1.datipompa.
            ResetPumpData();

            #region Seleziona il file da caricare
            // When no pump is selected, no file is imported, but the labels below are still filled
            // from whatever Form1.datipompa currently holds.
            if (listBoxPumps.Text.Length > 0)
            {
                String path_file_dati_pompa = Application.StartupPath + "\\PUMPFAMILY\\" + comboBoxPumpType.Text + "\\" + listBoxPumps.Text;

                // Applies the same last-character rule as the family listing. The estensione
                // chosen here is what gets replaced by ".jpg" when the picture path is built
                // further down.
                Form1.datipompa.estensione = StringTable.cva(78174);

                if (path_file_dati_pompa.Substring(path_file_dati_pompa.Length - 1, 1) == StringTable.cva(78181))
                {
                    Form1.datipompa.estensione = StringTable.cva(78183);
                }

                ImportPumpTestFile(path_file_dati_pompa);
            }
            #endregion

            labelPumpSummary.Text = comboBoxPumpType.Text + StringTable.cva(78189) + listBoxPumps.Text;

            labelPumpDirectionValue.Text = Form1.datipompa.PumpDirection;
            labelDateValue.Text = Form1.datipompa.date;
            labelVacuumValue.Text = Form1.datipompa.VacuumPressure;
            labelN2Value.Text = Form1.datipompa.N2;

            // The test-mode label reflects the vacuum default flag on the injector test form, not
            // anything in the pump file.
            if (Form1.InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM)
            {
                labelTestModeValue.Text = StringTable.cva(78191);
            }
            else
            {
                labelTestModeValue.Text = StringTable.cva(78192);
            }

            String equipaggiamento = Form1.datipompa.PumpEquipment;

            // Five equipment values are recognised. Any other value leaves the icons and both
            // regulator labels as they were set for the previous pump.
            if (equipaggiamento == StringTable.cva(78196))
            {
                SetRegulatorIcons();
                SetStatusIcon(false);
                labelRegulatorTypeValue.Text = StringTable.cva(78268);
                labelRegulatorSecondValue.Text = StringTable.cva(78268);
            }
            else if (equipaggiamento == StringTable.cva(78211))
            {
                SetVacuumIcons();
                SetStatusIcon(false);

                // A regulator type of "FA" is shown as "FIXED"; any other value is shown as
                // stored.
                if (Form1.datipompa.RegulatorType != "FA") labelRegulatorTypeValue.Text = Form1.datipompa.RegulatorType;
                else labelRegulatorTypeValue.Text = "FIXED";

                labelRegulatorSecondValue.Text = StringTable.cva(78268);
            }
            else if (equipaggiamento == StringTable.cva(78225))
            {
                SetPressureIcons();
                SetStatusIcon(false);

                // In this branch both regulator labels are filled from the same RegulatorType
                // value.
                if (Form1.datipompa.RegulatorType != "FA") labelRegulatorTypeValue.Text = Form1.datipompa.RegulatorType;
                else labelRegulatorTypeValue.Text = "FIXED";

                if (Form1.datipompa.RegulatorType != "FA") labelRegulatorSecondValue.Text = Form1.datipompa.RegulatorType;
                else labelRegulatorSecondValue.Text = "FIXED";
            }
            else if (equipaggiamento == StringTable.cva(78238))
            {
                SetRegulatorIcons();
                SetStatusIcon(true);
                labelRegulatorTypeValue.Text = StringTable.cva(78268);
                labelRegulatorSecondValue.Text = StringTable.cva(78268);
            }
            else if (equipaggiamento == StringTable.cva(78261))
            {
                SetRegulatorIcons();
                SetStatusIcon(false);
                labelRegulatorTypeValue.Text = StringTable.cva(78268);
                labelRegulatorSecondValue.Text = StringTable.cva(78268);
            }

            #region Image pompa
            String percorso_immagine_pompa = "";
            String percorso_immagine_pompa_vac = "";

            percorso_immagine_pompa = Application.StartupPath + StringTable.cva(78289) + listBoxPumps.Text.Replace(Form1.datipompa.estensione, ".jpg");
            percorso_immagine_pompa_vac = Application.StartupPath + StringTable.cva(78289) + listBoxPumps.Text.Replace(Form1.datipompa.estensione, "2.jpg");

            percorso_immagine_pompa = percorso_immagine_pompa.Replace(StringTable.cva(78189), "");
            percorso_immagine_pompa_vac = percorso_immagine_pompa_vac.Replace(StringTable.cva(78189), "");

            labelPumpSummary.Text = comboBoxPumpType.Text + StringTable.cva(78189) + listBoxPumps.Text;

            // The lookup tries the ".jpg" picture first, then the "2.jpg" picture, and finally
            // falls back to the built-in NEWLOGO resource. An image loaded with Image.FromFile
            // keeps its file locked while the image is in use.
            if (File.Exists(percorso_immagine_pompa))
            {
                pictureBoxBackground.BackgroundImage = System.Drawing.Image.FromFile(percorso_immagine_pompa);
            }
            else
            {
                if (File.Exists(percorso_immagine_pompa_vac))
                {
                    pictureBoxBackground.BackgroundImage = System.Drawing.Image.FromFile(percorso_immagine_pompa_vac);
                }
                else
                {
                    pictureBoxBackground.BackgroundImage = ZALVOTRA.Properties.Resources.NEWLOGO;
                }
            }
            #endregion
        }

        #region carico la tabella dei risultati
        /// <summary>
        /// Rows are only appended, never cleared, so each call adds another full set of rows. Every
        /// loop runs from 0 to count - 1, so a step count of 3 yields rows 1 to 3, and a count of
        /// zero or less adds none. Each row gets two "-" sub-items that fill the result columns
        /// until values are written.
        /// </summary>
        private void FillTestList()
        {
            Int32 q;

            // Set to false at the start of every build.
            TESTS_DENSO_PROGRAMMATI = false;

            if (Form1.STEPS_TEST_AIRCLEANING > 0)
            {
                for (q = 0; q <= Form1.STEPS_TEST_AIRCLEANING - 1; q += 1)
                {
                    // Rows are numbered from 1 and named as GESTIONE_TESTS_POMPA dispatches them:
                    // a ten-character kind, '_', the step. The calibration, low-speed, efficiency
                    // and regulator names put a literal "0" before the step, so step 10 reads
                    // "CALIBRATIN_010".
                    resultsList.Items.Add(@"" + "CALIBMAXFL_" + (q + 1), null);

                    resultsList.Items[resultsList.Items.Count - 1].Checked = true;

                    resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");

                    resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");
                }
            }

            // Calibration rows are added only when CalibrationTests is non-null and its
            // upper-cased value equals the same table string used for the pressure-lost check
            // below.
            if (Form1.datipompa.CalibrationTests != null)
            {
                if (Form1.datipompa.CalibrationTests.ToUpper() == StringTable.cva(78322))
                {
                    for (q = 0; q <= Form1.STEPS_TEST_CALIBRATION - 1; q += 1)
                    {
                        resultsList.Items.Add(@"" + "CALIBRATIN_0" + (q + 1), null);
                        resultsList.Items[resultsList.Items.Count - 1].Checked = true;

                        resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");

                        resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");
                    }
                }
            }

            if (Form1.STEPS_TEST_LOWSPEED > 0)
            {
                for (q = 0; q <= Form1.STEPS_TEST_LOWSPEED - 1; q += 1)
                {
                    resultsList.Items.Add(@"" + "CALIBFLOWD_0" + (q + 1), null);

                    resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");

                    resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");
                    resultsList.Items[resultsList.Items.Count - 1].Checked = true;
                }
            }


            if (Form1.STEPS_TEST_EFFICIENCY > 0)
            {
                for (q = 0; q <= Form1.STEPS_TEST_EFFICIENCY - 1; q += 1)
                {
                    resultsList.Items.Add(@"" + "CALIBMODEF_0" + (q + 1), null);

                    resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");
                    resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");
                    resultsList.Items[resultsList.Items.Count - 1].Checked = true;
                }
            }

            if (Form1.STEPS_TEST_REGULATOR > 0)
            {
                for (q = 0; q <= Form1.STEPS_TEST_REGULATOR - 1; q += 1)
                {
                    resultsList.Items.Add(@"" + "CALIBRATIO_0" + (q + 1), null);

                    resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");
                    resultsList.Items[resultsList.Items.Count - 1].SubItems.Add("-");
                    resultsList.Items[resultsList.Items.Count - 1].Checked = true;
                }
            }

            if (Form1.STEPS_TEST_DENSOEXT > 0)
            {
                for (q = 0; q <= Form1.STEPS_TEST_DENSOEXT - 1; q += 1)
                {
                    // test_densoext is read from index 1 upward, so index 0 is never used here.
                    // When DENSO_EXT_ABSENT is set, the loop runs but adds nothing.
                    if (!Form1.DENSO_EXT_ABSENT)
                    {
                        // These rows go into PumpListView, not resultsList, and they are left
                        // unchecked.
                        PumpListView.Items.Add(Form1.test_densoext[q + 1].Test, null);
                        PumpListView.Items[PumpListView.Items.Count - 1].SubItems.Add("-");
                        PumpListView.Items[PumpListView.Items.Count - 1].SubItems.Add("-");
                    }
                }
            }

            if (Form1.datipompa.PressureLostTest != null)
            {
                if (Form1.datipompa.PressureLostTest.ToUpper() == StringTable.cva(78322))
                {
                    // A single pressure-lost row is added for any positive step count, not one row
                    // per step.
                    if (Form1.STEPS_TEST_PRESSURELOST > 0)
                    {
                        PumpListView.Items.Add(@"" + "PressureLostTest", null);
                        PumpListView.Items[PumpListView.Items.Count - 1].SubItems.Add("-");
                        PumpListView.Items[PumpListView.Items.Count - 1].SubItems.Add("-");
                    }
                }
            }
        }
        #endregion

        #region icone di stato
        /// <summary>
        /// The low icon always shows apply and the bottom icon always shows delete; only the top
        /// icon depends on PressureControl.
        /// </summary>
        private void SetVacuumIcons()
        {
            if (Form1.datipompa.PressureControl == StringTable.cva(77879))
            {
                DeleteIconLow.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                DeleteIconBottom.BackgroundImage = ZALVOTRA.Properties.Resources.ICON_DELETE;
                DeleteIconTop.BackgroundImage = ZALVOTRA.Properties.Resources.ICON_DELETE;
            }
            else
            {
                DeleteIconLow.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                DeleteIconBottom.BackgroundImage = ZALVOTRA.Properties.Resources.ICON_DELETE;
                DeleteIconTop.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
            }
        }

        /// <summary>
        /// The low and bottom icons always show apply; only the top icon depends on
        /// PressureControl.
        /// </summary>
        private void SetPressureIcons()
        {
            if (Form1.datipompa.PressureControl == StringTable.cva(77892))
            {
                DeleteIconTop.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                DeleteIconBottom.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                DeleteIconLow.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
            }
            else
            {
                DeleteIconLow.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                DeleteIconBottom.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                DeleteIconTop.BackgroundImage = ZALVOTRA.Properties.Resources.ICON_DELETE;
            }
        }

        /// <summary>
        /// Changes the icons only when PressureControl matches. Otherwise all three keep the images
        /// they had for the previous pump.
        /// </summary>
        private void SetRegulatorIcons()
        {
            if (Form1.datipompa.PressureControl == StringTable.cva(77913))
            {
                DeleteIconTop.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                DeleteIconLow.BackgroundImage = ZALVOTRA.Properties.Resources.ICON_DELETE;
                DeleteIconBottom.BackgroundImage = ZALVOTRA.Properties.Resources.ICON_DELETE;
            }
        }

        /// <summary>
        /// Sets only the middle icon: apply when true, delete when false.
        /// </summary>
        private void SetStatusIcon(bool a)
        {
            if (a)
            {
                DeleteIconMiddle.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
            }
            else
            {
                DeleteIconMiddle.BackgroundImage = ZALVOTRA.Properties.Resources.ICON_DELETE;
            }
        }
        #endregion
        #endregion
    }
}
