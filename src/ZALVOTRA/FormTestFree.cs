/*
 * Runs a free-test window: gauges for speed, rail pressure and related set points, a folder-backed
 * file list, and summary indicators that take copies of the live gauge readings. The constructor
 * sets default limits before building the controls, then resets the gauges. SetLimitsDevice reads
 * pump and injector data held on Form1 to set each rail-pressure gauge's scale, and
 * IncreaseRailBar caps at the same maxRailBar value. The step handlers change a knob only when the
 * new value stays in range, then pass the truncated integer on to SetPressure or
 * StartPumpSpeedTest. LoadFileList and SaveGaugeValues move state between radio-button choices, a
 * folder listing and the save indicators.
 */
using System;
using System.Windows.Forms;

namespace ZALVOTRA
{
	public partial class FormTestFree : global::System.Windows.Forms.Form
	{
		public int INIETTORE_DA_TESTARE = 0;

		public int offset_axisx;

		public int INJRATE_DAUSARE;

		public bool LIMITA_0_100;

		public bool PILOTAGGIO_DENSO;

		public int CURRENT_DUTYCYCLE;

		public bool rpo1_hp2_densoext_enabled;

		public bool rpo2_hp2_densoext_enabled;

		public bool injction_status;

		public string rpo1_set;

		public string rpo2_set;

		/// <summary>
		/// Upper limit for the first rail-pressure gauge. It starts at Form1.MAX_BAR and can be
		/// replaced by the pump's limit in SetLimitsDevice. IncreaseRailBar reads it as its cap,
		/// and it also becomes the gauge's scale maximum.
		/// </summary>
		private int maxRailBar;

		/// <summary>
		/// Scale maximum for the second rail-pressure gauge. It starts at Form1.MAX_BAR and can be
		/// replaced by the first installed injector's limit or by a table fallback in
		/// SetLimitsDevice.
		/// </summary>
		private int maxRailBar2;

		private bool fanOn;

		private global::System.ComponentModel.IContainer components;

		public global::System.Windows.Forms.Panel panel_main;

		private global::System.Windows.Forms.Panel panelHeader;

		private global::System.Windows.Forms.Label labelTitle;

		public global::Dundas.Charting.WinControl.Chart chart1;

		private global::System.Windows.Forms.Panel PumpPanel;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_rpm2;

		private global::System.Windows.Forms.Button buttonPrimary;

		private global::System.Windows.Forms.Button InjectorTestButton1;

		private global::System.Windows.Forms.Panel panelBar;

		private global::System.Windows.Forms.Button buttonBarSet;

		private global::System.Windows.Forms.Button InjectorTestButton2;

		public global::System.Windows.Forms.RadioButton radio_inj6;

		public global::System.Windows.Forms.RadioButton radio_inj5;

		public global::System.Windows.Forms.RadioButton radio_inj4;

		public global::System.Windows.Forms.RadioButton radio_inj3;

		public global::System.Windows.Forms.RadioButton radio_inj2;

		public global::System.Windows.Forms.RadioButton radio_inj1;

		private global::System.Windows.Forms.PictureBox pictureLed1;

		private global::System.Windows.Forms.PictureBox pictureLed2;

		private global::System.Windows.Forms.PictureBox pictureLed3;

		private global::System.Windows.Forms.PictureBox pictureLed4;

		private global::System.Windows.Forms.PictureBox pictureLed5;

		private global::System.Windows.Forms.Panel panelBar2;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_bar2;

		private global::System.Windows.Forms.Label labelBar2Value;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_pilot;

		private global::System.Windows.Forms.Label labelPilotValue;

		private global::System.Windows.Forms.Panel panelPilot;

		public global::Dundas.Gauges.WinControl.GaugeContainer gaugerpm2;

		public global::Dundas.Gauges.WinControl.GaugeContainer gaugerailbar2;

		public global::Dundas.Gauges.WinControl.GaugeContainer gaugepilot;

		private global::System.Windows.Forms.Button buttonPilotUp;

		private global::System.Windows.Forms.Button Rpo2Button;

		private global::System.Windows.Forms.Button Rpo2ConfirmButton;

		public global::Dundas.Gauges.WinControl.GaugeContainer gaugerpo2;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_rpo2;

		private global::System.Windows.Forms.Panel panelRpo2;

		private global::System.Windows.Forms.Button Rpo1Button;

		private global::System.Windows.Forms.Button Rpo1ConfirmButton;

		public global::Dundas.Gauges.WinControl.GaugeContainer gaugerpo1;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_rpo1;

		private global::System.Windows.Forms.Label PumpStatusLabel;

		private global::System.Windows.Forms.Panel panelRpo1;

		private global::System.Windows.Forms.Button buttonRpo1Set;

		public global::Dundas.Gauges.WinControl.GaugeContainer gaugerailbar;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_bar;

		private global::System.Windows.Forms.Label labelBarValue;

		private global::System.Windows.Forms.PictureBox pictureBar;

		public global::System.Windows.Forms.Label label12;

		public global::System.Windows.Forms.RadioButton radio_diretta3;

		public global::System.Windows.Forms.RadioButton radio_diretta2;

		public global::System.Windows.Forms.RadioButton radio_diretta1;

		public global::System.Windows.Forms.RadioButton radio_ricircolo;

		public global::System.Windows.Forms.RadioButton radio_raddoppia;

		public global::System.Windows.Forms.RadioButton radio_diretta4;

		public global::System.Windows.Forms.TabPage tabPage1;

		public global::System.Windows.Forms.TabPage tabPage2;

		public global::System.Windows.Forms.Label label9;

		private global::System.Windows.Forms.PictureBox pictureLed6;

		private global::System.Windows.Forms.PictureBox pictureLed7;

		private global::System.Windows.Forms.PictureBox pictureLed8;

		private global::System.Windows.Forms.PictureBox pictureLed9;

		private global::System.Windows.Forms.PictureBox pictureLed10;

		public global::System.Windows.Forms.TabControl tabControl1;

		private global::System.Windows.Forms.Panel panelRpm;

		private global::System.Windows.Forms.PictureBox pictureRpm;

		public global::Dundas.Gauges.WinControl.GaugeContainer gaugerpm;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_rpm;

		public global::System.Windows.Forms.Label label2;

		private global::System.Windows.Forms.PictureBox pictureRpmLed1;

		private global::System.Windows.Forms.PictureBox pictureRpmLed2;

		private global::System.Windows.Forms.PictureBox pictureRpmLed3;

		private global::System.Windows.Forms.PictureBox pictureRpmLed4;

		private global::System.Windows.Forms.PictureBox pictureRpmLed5;

		private global::System.Windows.Forms.PictureBox pictureRpmLed6;

		private global::System.Windows.Forms.PictureBox pictureRpmLed7;

		public global::Dundas.Charting.WinControl.Chart chart2;

		private global::System.Windows.Forms.PictureBox pictureRpmLed8;

		private global::System.Windows.Forms.PictureBox pictureRpmLed9;

		private global::System.Windows.Forms.PictureBox pictureRpmLed10;

		private global::System.Windows.Forms.PictureBox pictureRpmLed11;

		private global::System.Windows.Forms.PictureBox pictureRpmLed12;

		private global::System.Windows.Forms.PictureBox pictureRpmLed13;

		public global::System.Windows.Forms.Button button_set_rpm2;

		public global::System.Windows.Forms.Button button_set_rpm;

		public global::System.Windows.Forms.Button button_set_bar2;

		public global::System.Windows.Forms.RadioButton radio_mod_denso;

		public global::System.Windows.Forms.RadioButton radio_mod_standard;

		private global::System.Windows.Forms.Label labelDirectInfo1;

		private global::System.Windows.Forms.Label RegulatorStatusLabel;

		private global::System.Windows.Forms.PictureBox pictureDirect;

		private global::System.Windows.Forms.Button Rpo2ActionButton;

		private global::System.Windows.Forms.Button Rpo1ActionButton;

		public global::System.Windows.Forms.TabPage tabPage3;

		private global::System.Windows.Forms.PictureBox pictureLoad;

		private global::System.Windows.Forms.GroupBox groupLoadMode;

		private global::System.Windows.Forms.RadioButton mirrorRpm2;

		private global::System.Windows.Forms.Label labelLoadMode;

		private global::System.Windows.Forms.RadioButton mirrorRailbar;

		private global::System.Windows.Forms.ListBox fileList;

		private global::System.Windows.Forms.PictureBox pictureFiles;

		private global::System.Windows.Forms.GroupBox groupFileName;

		private global::System.Windows.Forms.Label labelFileName;

		private global::System.Windows.Forms.TextBox reportNameTextBox;

		private global::System.Windows.Forms.Button buttonBrowse;

		private global::System.Windows.Forms.RadioButton noReportRadio;

		private global::System.Windows.Forms.Label labelSaveMode;

		private global::System.Windows.Forms.RadioButton fullReportRadio;

		private global::System.Windows.Forms.Button buttonSaveLoad;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_load_rpm;

		private global::System.Windows.Forms.PictureBox pictureLoad1;

		private global::System.Windows.Forms.PictureBox pictureLoad2;

		private global::System.Windows.Forms.PictureBox pictureLoad3;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_load_time;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_load_rpo2;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_load_rpo1;

		private global::System.Windows.Forms.GroupBox groupLoadSettings;

		public global::System.Windows.Forms.Label label17;

		public global::System.Windows.Forms.Label label16;

		public global::System.Windows.Forms.Label label15;

		public global::System.Windows.Forms.Label label14;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_load_bar;

		public global::System.Windows.Forms.Label label13;

		public global::System.Windows.Forms.Label label11;

		private global::System.Windows.Forms.PictureBox pictureSave1;

		private global::System.Windows.Forms.PictureBox pictureSave2;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_save_time;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_save_rpm;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_save_rpo1;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_save_bar;

		private global::System.Windows.Forms.GroupBox groupSaveSettings;

		public global::System.Windows.Forms.Label label22;

		public global::System.Windows.Forms.Label label21;

		public global::System.Windows.Forms.Label label20;

		public global::System.Windows.Forms.Label label19;

		public global::System.Windows.Forms.Label label18;

		private global::System.Windows.Forms.RadioButton mirrorDiretta4;

		private global::System.Windows.Forms.RadioButton mirrorDiretta3;

		private global::System.Windows.Forms.RadioButton mirrorDiretta2;

		private global::System.Windows.Forms.RadioButton mirrorDiretta1;

		private global::System.Windows.Forms.RadioButton mirrorRaddoppia;

		private global::System.Windows.Forms.RadioButton mirrorRicircolo;

		private global::System.Windows.Forms.RadioButton headerRadio;

		private global::System.Windows.Forms.RadioButton pumpModeRadioFour;

		private global::System.Windows.Forms.RadioButton pumpModeRadioThree;

		private global::System.Windows.Forms.RadioButton pumpModeRadioTwo;

		private global::System.Windows.Forms.RadioButton pumpModeRadioOne;

		private global::System.Windows.Forms.RadioButton pumpModeRadioNone;

		public global::Dundas.Gauges.WinControl.GaugeContainer gauge_save_rpo2;

		private global::System.Windows.Forms.PictureBox pictureSaveRow1;

		private global::System.Windows.Forms.PictureBox pictureSaveRow2;

		private global::System.Windows.Forms.PictureBox pictureSaveRow3;

		private global::System.Windows.Forms.PictureBox pictureSaveRow4;

		private global::System.Windows.Forms.PictureBox pictureSaveRow5;

		private global::System.Windows.Forms.Label labelSaveRow1;

		private global::System.Windows.Forms.Label labelSaveRow2;

		private global::System.Windows.Forms.PictureBox pictureSaveRow6;

		private global::System.Windows.Forms.PictureBox pictureSaveRow7;

		private global::System.Windows.Forms.Label labelSaveRow3;

		private global::System.Windows.Forms.Label labelSaveRow4;

		private global::System.Windows.Forms.Label labelSaveRow5;

		private global::System.Windows.Forms.Label labelSaveRow6;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_RPO1A;

		private global::System.Windows.Forms.Button DrvpButton1;

		public global::Dundas.Gauges.WinControl.GaugeContainer label_RPO2A;

		private global::System.Windows.Forms.Button DrvpButton2;

		private global::System.Windows.Forms.PictureBox pictureRpmStatus1;

		private global::System.Windows.Forms.PictureBox pictureRpmStatus2;

		private global::System.Windows.Forms.PictureBox pictureRpmStatus3;

		public global::System.Windows.Forms.PictureBox pictureBox_rpo2_NO;

		public global::System.Windows.Forms.PictureBox pictureBox_rpo1_NO;

		private global::System.Windows.Forms.PictureBox pictureStatus;

		private global::System.Windows.Forms.Label labelStatus1;

		private global::System.Windows.Forms.Label labelStatus2;

		public global::Dundas.Gauges.WinControl.GaugeContainer labeldrvp;

		private global::System.Windows.Forms.Button buttonDrvp;

		public global::Dundas.Gauges.WinControl.GaugeContainer gaugedrvp;

		public global::System.Windows.Forms.PictureBox picturedrvp_no;

		private global::System.Windows.Forms.PictureBox pictureDrvpLed;

		private global::System.Windows.Forms.Button TestEnableButton;

		public global::System.Windows.Forms.PictureBox btn_fan1;

		private global::System.Windows.Forms.Button buttonFan;

		public FormTestFree()
		{
			// Plain field setup runs before InitializeComponent because it touches no controls.
			offset_axisx = 1;
			INJRATE_DAUSARE = ConstantTable.cvd(24);
			rpo1_hp2_densoext_enabled = true;
			rpo2_hp2_densoext_enabled = true;
			// Both limits start at the global maximum, so they hold a usable value even if
			// SetLimitsDevice is never called.
			maxRailBar = Form1.MAX_BAR;
			maxRailBar2 = Form1.MAX_BAR;
			InitializeComponent();
			// Must follow InitializeComponent, because InitGauge dereferences gauge controls that
			// do not exist until then.
			InitGauge();
			// Set only after the controls exist, so that TestEnableButton can be enabled here.
			injction_status = true;
			TestEnableButton.Enabled = true;
		}

		/// <summary>
		/// Puts the knobs of the speed, rail-pressure and set-point gauges back to zero. The pilot
		/// gauge gets a table value instead. It also sets the two RPO indicators' display strings
		/// and starts values. The constructor calls it, and it can be called again to reset the
		/// form.
		/// </summary>
		public void InitGauge()
		{
			gaugerpm.CircularGauges[0].Knobs[0].Value = 0.0;
			gaugerailbar.CircularGauges[0].Knobs[0].Value = 0.0;
			gaugerpo1.CircularGauges[0].Knobs[0].Value = 0.0;
			gaugerpo2.CircularGauges[0].Knobs[0].Value = 0.0;
			gaugerpm2.CircularGauges[0].Knobs[0].Value = 0.0;
			gaugerailbar2.CircularGauges[0].Knobs[0].Value = 0.0;
			// Unlike the other knobs, the pilot gauge does not start at zero; it takes its
			// starting value from the constant table.
			gaugepilot.CircularGauges[0].Knobs[0].Value = ConstantTable.dfj(26);
			// Both the out-of-range text and the off text show "999", so either state looks the
			// same on these two indicators.
			label_RPO1A.NumericIndicators[0].OutOfRangeString = 999.ToString();
			label_RPO2A.NumericIndicators[0].OutOfRangeString = 999.ToString();
			label_RPO1A.NumericIndicators[0].OffString = 999.ToString();
			label_RPO2A.NumericIndicators[0].OffString = 999.ToString();
			label_RPO1A.NumericIndicators[0].Value = ConstantTable.dfj(27);
			label_RPO2A.NumericIndicators[0].Value = ConstantTable.dfj(27);
		}

		/// <summary>
		/// Sets the scale maxima of the two rail-pressure gauges from Form1's pump and injector
		/// data. It updates maxRailBar, which IncreaseRailBar uses as its cap, so it should run
		/// before the user steps the pressure up.
		/// </summary>
		public void SetLimitsDevice()
		{
			// A pump limit of zero counts as "not given", and maxRailBar keeps its previous value.
			if (Form1.POMPA_SELEZIONATA && Form1.datipompa.MaxRequiredPressure != 0)
			{
				maxRailBar = Form1.datipompa.MaxRequiredPressure;
			}
			// i is declared outside the loop so that its value after the loop shows whether an
			// installed injector was found.
			int i;
			// Only slots 1 to 6 are checked. Slot 0 is never checked, and the first installed slot
			// found ends the search.
			for (i = 1; i < 7; i += 1)
			{
				if (Form1.InjectorTestForm.INIETTORE_INSTALLATO[i])
				{
					break;
				}
			}
			// If slots 1 and 2 are empty and slot 3 is installed, i ends at 3 and injector 3's
			// limit is used. If no slot is installed, i ends at 7 and maxRailBar2 keeps its
			// earlier value.
			if (i < 7)
			{
				maxRailBar2 = Form1.datiiniettore[i].MaxRequiredPressure;
			}
			// The table fallback applies whenever the result is zero: when the chosen injector
			// reports zero, or when nothing was found and the kept value was zero.
			if (maxRailBar2 == 0)
			{
				maxRailBar2 = ConstantTable.cvd(606);
			}
			// The scales are updated last, so they always show the limits worked out above.
			gaugerailbar.CircularGauges[0].Scales[0].Maximum = maxRailBar;
			gaugerailbar2.CircularGauges[0].Scales[0].Maximum = maxRailBar2;
		}

		/// <summary>
		/// Fills fileList with the files in the Parametri_caricati folder under the startup path.
		/// The file type depends on which load-mode radio is checked.
		/// </summary>
		private void LoadFileList()
		{
			string path;
			path = global::System.Windows.Forms.Application.StartupPath + "\\Parametri_caricati";
			string searchPattern = "";
			// mirrorRpm2 is tested second, so its pattern wins if both radios are checked.
			if (mirrorRailbar.Checked)
			{
				searchPattern = "*.inj?";
			}
			if (mirrorRpm2.Checked)
			{
				searchPattern = "*.ecu?";
			}
			// The load settings group is usable only while mirrorRpm2 is checked, whether or not
			// any files are listed.
			groupLoadSettings.Enabled = mirrorRpm2.Checked;
			// The list is cleared before the try block, so a missing folder or any other failure
			// inside it leaves an empty list with no message.
			fileList.Items.Clear();
			try
			{
				// In a search pattern, "?" matches zero or one character. So "*.inj?" picks up
				// files ending in ".inj" and also ".inj" plus one more character.
				string[] files = global::System.IO.Directory.GetFiles(path, searchPattern);
				foreach (string text in files)
				{
					// Only the folder path is removed, so each entry keeps the separator that came
					// before the file name. Trim strips whitespace, not the backslash.
					fileList.Items.Add(text.Substring(path.Length).Trim());
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies live readings into the save indicators. Which gauges are copied depends on
		/// whether fullReportRadio or noReportRadio is checked. If neither is checked, nothing
		/// changes.
		/// </summary>
		private void SaveGaugeValues()
		{
			if (fullReportRadio.Checked)
			{
				// The cast to int truncates, so a knob at 12.7 shows as 12 in the save indicator.
				gauge_save_rpm.NumericIndicators[0].Value = (int)gaugerpm.CircularGauges[0].Knobs[0].Value;
				gauge_save_rpo1.NumericIndicators[0].Value = (int)gaugerpo1.CircularGauges[0].Knobs[0].Value;
				gauge_save_bar.NumericIndicators[0].Value = (int)gaugerailbar.CircularGauges[0].Knobs[0].Value;
				gauge_save_rpo2.NumericIndicators[0].Value = (int)gaugerpo2.CircularGauges[0].Knobs[0].Value;
			}
			// This is a separate if, not an else. If both radios were checked, this block would
			// run second and overwrite the speed, rail-pressure and RPO values written above.
			if (noReportRadio.Checked)
			{
				gauge_save_rpm.NumericIndicators[0].Value = (int)gaugerpm2.CircularGauges[0].Knobs[0].Value;
				gauge_save_bar.NumericIndicators[0].Value = (int)gaugerailbar2.CircularGauges[0].Knobs[0].Value;
				// In this mode both RPO save indicators get a fixed table value instead of a
				// reading. The time indicator takes the pilot gauge reading.
				gauge_save_rpo1.NumericIndicators[0].Value = ConstantTable.dfj(4);
				gauge_save_rpo2.NumericIndicators[0].Value = ConstantTable.dfj(4);
				gauge_save_time.NumericIndicators[0].Value = (int)gaugepilot.CircularGauges[0].Knobs[0].Value;
				// Each pump-mode radio takes the checked state of its matching hydraulic-mode
				// radio, so the save tab shows the same selection.
				pumpModeRadioNone.Checked = radio_ricircolo.Checked;
				pumpModeRadioOne.Checked = radio_raddoppia.Checked;
				pumpModeRadioTwo.Checked = radio_diretta1.Checked;
				pumpModeRadioThree.Checked = radio_diretta2.Checked;
				pumpModeRadioFour.Checked = radio_diretta3.Checked;
				headerRadio.Checked = radio_diretta4.Checked;
			}
		}

		/// <summary>
		/// Raises the speed knob by one table step. The step is taken only if the result stays
		/// within the table upper limit. If a free-pump test is running, the new value is sent on.
		/// </summary>
		private void IncreaseRpm(object sender, global::System.EventArgs e)
		{
			// The step is all or nothing. If the step were 10 and the limit 100, a knob at 95
			// would stay at 95 rather than be clamped to 100.
			if (gaugerpm.CircularGauges[0].Knobs[0].Value + ConstantTable.dfj(1) <= ConstantTable.dfj(28))
			{
				gaugerpm.CircularGauges[0].Knobs[0].Value += ConstantTable.dfj(1);
			}
			// This runs even when the knob did not move, so the same speed can be sent again while
			// at the limit.
			if (Form1.TESTINCORSO_FREEPUMP)
			{
				StartPumpSpeedTest((int)gaugerpm.CircularGauges[0].Knobs[0].Value);
			}
		}

		/// <summary>
		/// Lowers the rail pressure by one step. The knob never drops below zero, and the resulting
		/// value is always sent to SetPressure.
		/// </summary>
		private void DecreaseRailBar(object sender, global::System.EventArgs e)
		{
			// Like the increase, the step is skipped entirely rather than clamped. If the step
			// were 10, a knob at 5 would stay at 5 instead of going to 0.
			if (gaugerailbar.CircularGauges[0].Knobs[0].Value - ConstantTable.dfj(1) >= 0.0)
			{
				gaugerailbar.CircularGauges[0].Knobs[0].Value -= ConstantTable.dfj(1);
			}
			// SetPressure is called even when the knob did not change, so pressing at zero sends
			// zero again.
			SetPressure((int)gaugerailbar.CircularGauges[0].Knobs[0].Value);
		}

		/// <summary>
		/// Raises the rail pressure by one step. The cap is maxRailBar, the scale maximum set by
		/// SetLimitsDevice.
		/// </summary>
		private void IncreaseRailBar(object sender, global::System.EventArgs e)
		{
			// If the step were 10 and maxRailBar 1800, a knob at 1795 would stay at 1795 because
			// 1805 is over the cap. The same test allows 1790 to reach exactly 1800.
			if (gaugerailbar.CircularGauges[0].Knobs[0].Value + ConstantTable.dfj(1) <= (double)maxRailBar)
			{
				gaugerailbar.CircularGauges[0].Knobs[0].Value += ConstantTable.dfj(1);
			}
			// As with the decrease, the pressure is sent even when the cap stopped the step. The
			// cast truncates any fractional knob value.
			SetPressure((int)gaugerailbar.CircularGauges[0].Knobs[0].Value);
		}
	}
}
