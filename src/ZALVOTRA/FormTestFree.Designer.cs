using System;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;

namespace ZALVOTRA
{
    public partial class FormTestFree
    {
        /// <summary>
        /// Creates the controls the code uses: the free pump test on tabPage1, the free injector
        /// test on tabPage2, the file list and the save panel on tabPage3. Form1 moves panel_main
        /// into its own panel. Each knob gauge holds the circular gauge "gauge1" with the knob "i",
        /// each readout the numeric indicator "num1", both at index 0 as the code reads them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_main = new Panel { Name = "panel_main", Location = new Point(0, 0), Size = new Size(1000, 620) };
            this.tabControl1 = new TabControl { Name = "tabControl1", Dock = DockStyle.Fill };
            this.tabPage1 = new TabPage { Name = "tabPage1", Text = "Pump" };
            this.tabPage2 = new TabPage { Name = "tabPage2", Text = "Injector" };
            this.tabPage3 = new TabPage { Name = "tabPage3", Text = "Files" };

            // tabPage1: free pump test
            this.panelRpm = new Panel { Name = "panelRpm", Location = new Point(10, 10), Size = new Size(240, 250) };
            this.gaugerpm = new GaugeContainer { Name = "gaugerpm", Location = new Point(0, 0), Size = new Size(240, 200) };
            this.label_rpm = new GaugeContainer { Name = "label_rpm", Location = new Point(0, 205), Size = new Size(110, 40) };
            this.button_set_rpm = new Button { Name = "button_set_rpm", Text = "SET", Location = new Point(115, 205), Size = new Size(60, 40) };
            Button buttonRpmUp = new Button { Name = "buttonRpmUp", Text = "+", Location = new Point(180, 205), Size = new Size(60, 40) };
            this.panelBar = new Panel { Name = "panelBar", Location = new Point(260, 10), Size = new Size(240, 250) };
            this.gaugerailbar = new GaugeContainer { Name = "gaugerailbar", Location = new Point(0, 0), Size = new Size(240, 200) };
            this.label_bar = new GaugeContainer { Name = "label_bar", Location = new Point(0, 205), Size = new Size(90, 40) };
            this.buttonBarSet = new Button { Name = "buttonBarSet", Text = "SET", Location = new Point(95, 205), Size = new Size(45, 40) };
            Button buttonBarDown = new Button { Name = "buttonBarDown", Text = "-", Location = new Point(145, 205), Size = new Size(45, 40) };
            Button buttonBarUp = new Button { Name = "buttonBarUp", Text = "+", Location = new Point(195, 205), Size = new Size(45, 40) };
            this.PumpPanel = new Panel { Name = "PumpPanel", Location = new Point(510, 10), Size = new Size(480, 250) };
            this.panelRpo1 = new Panel { Name = "panelRpo1", Location = new Point(0, 0), Size = new Size(235, 250) };
            this.gaugerpo1 = new GaugeContainer { Name = "gaugerpo1", Location = new Point(0, 0), Size = new Size(235, 160) };
            this.label_rpo1 = new GaugeContainer { Name = "label_rpo1", Location = new Point(0, 165), Size = new Size(110, 35) };
            this.label_RPO1A = new GaugeContainer { Name = "label_RPO1A", Location = new Point(115, 165), Size = new Size(120, 35) };
            this.Rpo1ConfirmButton = new Button { Name = "Rpo1ConfirmButton", Text = "-", Location = new Point(0, 205), Size = new Size(70, 40) };
            this.Rpo1Button = new Button { Name = "Rpo1Button", Text = "+", Location = new Point(75, 205), Size = new Size(70, 40) };
            this.Rpo1ActionButton = new Button { Name = "Rpo1ActionButton", Text = "SET", Location = new Point(150, 205), Size = new Size(85, 40) };
            this.pictureBox_rpo1_NO = new PictureBox { Name = "pictureBox_rpo1_NO", Location = new Point(0, 0), Size = new Size(235, 160), Visible = false };
            this.panelRpo2 = new Panel { Name = "panelRpo2", Location = new Point(245, 0), Size = new Size(235, 250) };
            this.gaugerpo2 = new GaugeContainer { Name = "gaugerpo2", Location = new Point(0, 0), Size = new Size(235, 160) };
            this.label_rpo2 = new GaugeContainer { Name = "label_rpo2", Location = new Point(0, 165), Size = new Size(110, 35) };
            this.label_RPO2A = new GaugeContainer { Name = "label_RPO2A", Location = new Point(115, 165), Size = new Size(120, 35) };
            this.Rpo2ConfirmButton = new Button { Name = "Rpo2ConfirmButton", Text = "-", Location = new Point(0, 205), Size = new Size(70, 40) };
            this.Rpo2Button = new Button { Name = "Rpo2Button", Text = "+", Location = new Point(75, 205), Size = new Size(70, 40) };
            this.Rpo2ActionButton = new Button { Name = "Rpo2ActionButton", Text = "SET", Location = new Point(150, 205), Size = new Size(85, 40) };
            this.pictureBox_rpo2_NO = new PictureBox { Name = "pictureBox_rpo2_NO", Location = new Point(0, 0), Size = new Size(235, 160), Visible = false };
            this.gaugedrvp = new GaugeContainer { Name = "gaugedrvp", Location = new Point(10, 270), Size = new Size(240, 160) };
            this.labeldrvp = new GaugeContainer { Name = "labeldrvp", Location = new Point(10, 435), Size = new Size(110, 35) };
            this.DrvpButton1 = new Button { Name = "DrvpButton1", Text = "-", Location = new Point(125, 435), Size = new Size(60, 35) };
            this.DrvpButton2 = new Button { Name = "DrvpButton2", Text = "+", Location = new Point(190, 435), Size = new Size(60, 35) };
            this.picturedrvp_no = new PictureBox { Name = "picturedrvp_no", Location = new Point(10, 270), Size = new Size(240, 160), Visible = false };
            this.radio_mod_standard = new RadioButton { Name = "radio_mod_standard", Text = "STANDARD", Location = new Point(260, 270), Size = new Size(120, 24) };
            this.radio_mod_denso = new RadioButton { Name = "radio_mod_denso", Text = "DENSO", Location = new Point(380, 270), Size = new Size(120, 24) };
            this.PumpStatusLabel = new Label { Name = "PumpStatusLabel", Location = new Point(260, 300), Size = new Size(240, 40) };
            this.RegulatorStatusLabel = new Label { Name = "RegulatorStatusLabel", Location = new Point(260, 345), Size = new Size(240, 40) };
            this.label2 = new Label { Name = "label2", Location = new Point(260, 390), Size = new Size(240, 20) };
            this.buttonPrimary = new Button { Name = "buttonPrimary", Text = "START", Location = new Point(260, 420), Size = new Size(115, 50) };
            this.InjectorTestButton2 = new Button { Name = "InjectorTestButton2", Text = "STOP", Location = new Point(385, 420), Size = new Size(115, 50) };
            this.chart1 = new Dundas.Charting.WinControl.Chart { Name = "chart1", Location = new Point(510, 270), Size = new Size(480, 300) };

            // tabPage2: free injector test
            this.panelHeader = new Panel { Name = "panelHeader", Location = new Point(10, 10), Size = new Size(980, 30) };
            this.radio_inj1 = new RadioButton { Name = "radio_inj1", Text = "INJ 1", Location = new Point(0, 3), Size = new Size(80, 24) };
            this.radio_inj2 = new RadioButton { Name = "radio_inj2", Text = "INJ 2", Location = new Point(90, 3), Size = new Size(80, 24) };
            this.radio_inj3 = new RadioButton { Name = "radio_inj3", Text = "INJ 3", Location = new Point(180, 3), Size = new Size(80, 24) };
            this.radio_inj4 = new RadioButton { Name = "radio_inj4", Text = "INJ 4", Location = new Point(270, 3), Size = new Size(80, 24) };
            this.radio_inj5 = new RadioButton { Name = "radio_inj5", Text = "INJ 5", Location = new Point(360, 3), Size = new Size(80, 24) };
            this.radio_inj6 = new RadioButton { Name = "radio_inj6", Text = "INJ 6", Location = new Point(450, 3), Size = new Size(80, 24) };
            this.gaugerpm2 = new GaugeContainer { Name = "gaugerpm2", Location = new Point(10, 50), Size = new Size(240, 200) };
            this.label_rpm2 = new GaugeContainer { Name = "label_rpm2", Location = new Point(10, 255), Size = new Size(170, 40) };
            this.button_set_rpm2 = new Button { Name = "button_set_rpm2", Text = "SET", Location = new Point(190, 255), Size = new Size(60, 40) };
            this.panelBar2 = new Panel { Name = "panelBar2", Location = new Point(260, 50), Size = new Size(240, 250) };
            this.gaugerailbar2 = new GaugeContainer { Name = "gaugerailbar2", Location = new Point(0, 0), Size = new Size(240, 200) };
            this.label_bar2 = new GaugeContainer { Name = "label_bar2", Location = new Point(0, 205), Size = new Size(170, 40) };
            this.button_set_bar2 = new Button { Name = "button_set_bar2", Text = "SET", Location = new Point(180, 205), Size = new Size(60, 40) };
            this.panelPilot = new Panel { Name = "panelPilot", Location = new Point(510, 50), Size = new Size(240, 250) };
            this.gaugepilot = new GaugeContainer { Name = "gaugepilot", Location = new Point(0, 0), Size = new Size(240, 200) };
            this.label_pilot = new GaugeContainer { Name = "label_pilot", Location = new Point(0, 205), Size = new Size(170, 40) };
            this.buttonPilotUp = new Button { Name = "buttonPilotUp", Text = "+", Location = new Point(180, 205), Size = new Size(60, 40) };
            this.radio_ricircolo = new RadioButton { Name = "radio_ricircolo", Text = "Ricircolo", Location = new Point(760, 50), Size = new Size(220, 24) };
            this.radio_raddoppia = new RadioButton { Name = "radio_raddoppia", Text = "x2", Location = new Point(760, 80), Size = new Size(220, 24) };
            this.radio_diretta1 = new RadioButton { Name = "radio_diretta1", Text = "1", Location = new Point(760, 110), Size = new Size(220, 24) };
            this.radio_diretta2 = new RadioButton { Name = "radio_diretta2", Text = "2", Location = new Point(760, 140), Size = new Size(220, 24) };
            this.radio_diretta3 = new RadioButton { Name = "radio_diretta3", Text = "3", Location = new Point(760, 170), Size = new Size(220, 24) };
            this.radio_diretta4 = new RadioButton { Name = "radio_diretta4", Text = "4", Location = new Point(760, 200), Size = new Size(220, 24) };
            this.label9 = new Label { Name = "label9", Location = new Point(10, 310), Size = new Size(240, 20) };
            this.TestEnableButton = new Button { Name = "TestEnableButton", Text = "START", Location = new Point(10, 340), Size = new Size(115, 50) };
            this.InjectorTestButton1 = new Button { Name = "InjectorTestButton1", Text = "STOP", Location = new Point(135, 340), Size = new Size(115, 50) };
            Button buttonCreaTest = new Button { Name = "buttonCreaTest", Text = "CREA TEST", Location = new Point(10, 400), Size = new Size(115, 40) };
            Button buttonHighVoltage = new Button { Name = "buttonHighVoltage", Text = "HV", Location = new Point(135, 400), Size = new Size(115, 40) };
            this.buttonFan = new Button { Name = "buttonFan", Text = "FAN", Location = new Point(10, 450), Size = new Size(115, 40) };
            this.btn_fan1 = new PictureBox { Name = "btn_fan1", Location = new Point(135, 450), Size = new Size(40, 40), Visible = false };
            this.chart2 = new Dundas.Charting.WinControl.Chart { Name = "chart2", Location = new Point(260, 310), Size = new Size(730, 260) };

            // tabPage3: parameter files and the save panel
            this.groupLoadMode = new GroupBox { Name = "groupLoadMode", Location = new Point(10, 10), Size = new Size(300, 60) };
            this.mirrorRailbar = new RadioButton { Name = "mirrorRailbar", Text = "INJ", Location = new Point(10, 25), Size = new Size(130, 24) };
            this.mirrorRpm2 = new RadioButton { Name = "mirrorRpm2", Text = "ECU", Location = new Point(150, 25), Size = new Size(130, 24) };
            this.fileList = new ListBox { Name = "fileList", Location = new Point(10, 80), Size = new Size(300, 300) };
            this.groupLoadSettings = new GroupBox { Name = "groupLoadSettings", Location = new Point(10, 390), Size = new Size(300, 60) };
            this.buttonBrowse = new Button { Name = "buttonBrowse", Text = "...", Location = new Point(10, 460), Size = new Size(145, 40) };
            this.buttonSaveLoad = new Button { Name = "buttonSaveLoad", Text = "OK", Location = new Point(165, 460), Size = new Size(145, 40) };
            this.label12 = new Label { Name = "label12", Location = new Point(10, 510), Size = new Size(300, 20) };
            this.fullReportRadio = new RadioButton { Name = "fullReportRadio", Text = "Pump", Location = new Point(330, 10), Size = new Size(150, 24) };
            this.noReportRadio = new RadioButton { Name = "noReportRadio", Text = "Injector", Location = new Point(490, 10), Size = new Size(150, 24) };
            this.groupSaveSettings = new GroupBox { Name = "groupSaveSettings", Location = new Point(330, 40), Size = new Size(650, 300) };
            this.gauge_save_rpm = new GaugeContainer { Name = "gauge_save_rpm", Location = new Point(10, 20), Size = new Size(120, 35) };
            this.gauge_save_bar = new GaugeContainer { Name = "gauge_save_bar", Location = new Point(10, 60), Size = new Size(120, 35) };
            this.gauge_save_rpo1 = new GaugeContainer { Name = "gauge_save_rpo1", Location = new Point(10, 100), Size = new Size(120, 35) };
            this.gauge_save_rpo2 = new GaugeContainer { Name = "gauge_save_rpo2", Location = new Point(10, 140), Size = new Size(120, 35) };
            this.gauge_save_time = new GaugeContainer { Name = "gauge_save_time", Location = new Point(10, 180), Size = new Size(120, 35) };
            this.pumpModeRadioNone = new RadioButton { Name = "pumpModeRadioNone", Text = "Ricircolo", Location = new Point(150, 20), Size = new Size(150, 24) };
            this.pumpModeRadioOne = new RadioButton { Name = "pumpModeRadioOne", Text = "x2", Location = new Point(150, 50), Size = new Size(150, 24) };
            this.pumpModeRadioTwo = new RadioButton { Name = "pumpModeRadioTwo", Text = "1", Location = new Point(150, 80), Size = new Size(150, 24) };
            this.pumpModeRadioThree = new RadioButton { Name = "pumpModeRadioThree", Text = "2", Location = new Point(150, 110), Size = new Size(150, 24) };
            this.pumpModeRadioFour = new RadioButton { Name = "pumpModeRadioFour", Text = "3", Location = new Point(150, 140), Size = new Size(150, 24) };
            this.headerRadio = new RadioButton { Name = "headerRadio", Text = "4", Location = new Point(150, 170), Size = new Size(150, 24) };

            foreach (GaugeContainer knobGauge in new GaugeContainer[] { this.gaugerpm, this.gaugerailbar, this.gaugerpo1, this.gaugerpo2, this.gaugedrvp, this.gaugerpm2, this.gaugerailbar2, this.gaugepilot })
            {
                CircularGauge circularGauge = new CircularGauge { Name = "gauge1" };
                circularGauge.Knobs.Add(new Knob { Name = "i" });
                knobGauge.CircularGauges.Add(circularGauge);
            }
            foreach (GaugeContainer readout in new GaugeContainer[] { this.label_rpm, this.label_bar, this.label_rpo1, this.label_rpo2, this.label_RPO1A, this.label_RPO2A, this.labeldrvp, this.label_rpm2, this.label_bar2, this.label_pilot, this.gauge_save_rpm, this.gauge_save_bar, this.gauge_save_rpo1, this.gauge_save_rpo2, this.gauge_save_time })
            {
                readout.NumericIndicators.Add(new NumericIndicator { Name = "num1" });
            }
            this.chart1.ChartAreas.Add("Default");
            this.chart2.ChartAreas.Add("Default");

            this.panelRpm.Controls.AddRange(new Control[] { this.gaugerpm, this.label_rpm, this.button_set_rpm, buttonRpmUp });
            this.panelBar.Controls.AddRange(new Control[] { this.gaugerailbar, this.label_bar, this.buttonBarSet, buttonBarDown, buttonBarUp });
            this.panelRpo1.Controls.AddRange(new Control[] { this.pictureBox_rpo1_NO, this.gaugerpo1, this.label_rpo1, this.label_RPO1A, this.Rpo1ConfirmButton, this.Rpo1Button, this.Rpo1ActionButton });
            this.panelRpo2.Controls.AddRange(new Control[] { this.pictureBox_rpo2_NO, this.gaugerpo2, this.label_rpo2, this.label_RPO2A, this.Rpo2ConfirmButton, this.Rpo2Button, this.Rpo2ActionButton });
            this.PumpPanel.Controls.AddRange(new Control[] { this.panelRpo1, this.panelRpo2 });
            this.tabPage1.Controls.AddRange(new Control[] {
                this.panelRpm, this.panelBar, this.PumpPanel, this.picturedrvp_no, this.gaugedrvp, this.labeldrvp, this.DrvpButton1, this.DrvpButton2,
                this.radio_mod_standard, this.radio_mod_denso, this.PumpStatusLabel, this.RegulatorStatusLabel, this.label2,
                this.buttonPrimary, this.InjectorTestButton2, this.chart1 });
            this.panelHeader.Controls.AddRange(new Control[] { this.radio_inj1, this.radio_inj2, this.radio_inj3, this.radio_inj4, this.radio_inj5, this.radio_inj6 });
            this.panelBar2.Controls.AddRange(new Control[] { this.gaugerailbar2, this.label_bar2, this.button_set_bar2 });
            this.panelPilot.Controls.AddRange(new Control[] { this.gaugepilot, this.label_pilot, this.buttonPilotUp });
            this.tabPage2.Controls.AddRange(new Control[] {
                this.panelHeader, this.gaugerpm2, this.label_rpm2, this.button_set_rpm2, this.panelBar2, this.panelPilot,
                this.radio_ricircolo, this.radio_raddoppia, this.radio_diretta1, this.radio_diretta2, this.radio_diretta3, this.radio_diretta4,
                this.label9, this.TestEnableButton, this.InjectorTestButton1, buttonCreaTest, buttonHighVoltage, this.buttonFan, this.btn_fan1, this.chart2 });
            this.groupLoadMode.Controls.AddRange(new Control[] { this.mirrorRailbar, this.mirrorRpm2 });
            this.groupSaveSettings.Controls.AddRange(new Control[] {
                this.gauge_save_rpm, this.gauge_save_bar, this.gauge_save_rpo1, this.gauge_save_rpo2, this.gauge_save_time,
                this.pumpModeRadioNone, this.pumpModeRadioOne, this.pumpModeRadioTwo, this.pumpModeRadioThree, this.pumpModeRadioFour, this.headerRadio });
            this.tabPage3.Controls.AddRange(new Control[] {
                this.groupLoadMode, this.fileList, this.groupLoadSettings, this.buttonBrowse, this.buttonSaveLoad, this.label12,
                this.fullReportRadio, this.noReportRadio, this.groupSaveSettings });
            this.tabControl1.TabPages.AddRange(new TabPage[] { this.tabPage1, this.tabPage2, this.tabPage3 });
            this.panel_main.Controls.Add(this.tabControl1);

            this.gaugerpm.MouseUp += new MouseEventHandler(this.UpdateRpmLabel);
            this.gaugerailbar.MouseUp += new MouseEventHandler(this.UpdateBarLabel);
            this.gaugerpo1.MouseUp += new MouseEventHandler(this.gaugerpo1_MouseUp);
            this.gaugerpo2.MouseUp += new MouseEventHandler(this.gaugerpo2_MouseUp);
            this.gaugerpm2.MouseUp += new MouseEventHandler(this.UpdateRpm2Label);
            this.gaugerailbar2.MouseUp += new MouseEventHandler(this.UpdateBar2Label);
            this.gaugepilot.MouseUp += new MouseEventHandler(this.ApplyPilotSettings);
            this.button_set_rpm.Click += new EventHandler(this.EditPumpSpeedSetpoint1);
            buttonRpmUp.Click += new EventHandler(this.IncreaseRpm);
            this.buttonBarSet.Click += new EventHandler(this.EditRailPressureSetpoint);
            buttonBarDown.Click += new EventHandler(this.DecreaseRailBar);
            buttonBarUp.Click += new EventHandler(this.IncreaseRailBar);
            this.Rpo1ConfirmButton.Click += new EventHandler(this.DecreaseGaugeRpm);
            this.Rpo1Button.Click += new EventHandler(this.IncreaseGaugeRpm);
            this.Rpo1ActionButton.Click += new EventHandler(this.EditPumpPressureSetpoint1);
            this.Rpo2ConfirmButton.Click += new EventHandler(this.DecreaseSecondaryGauge);
            this.Rpo2Button.Click += new EventHandler(this.IncreaseSecondaryGauge);
            this.Rpo2ActionButton.Click += new EventHandler(this.EditPumpPressureSetpoint2);
            this.radio_mod_denso.CheckedChanged += new EventHandler(this.ApplyDensoMode);
            this.buttonPrimary.Click += new EventHandler(this.StartPumpTest);
            this.InjectorTestButton2.Click += new EventHandler(this.OnPumpTestClick);
            this.radio_inj1.CheckedChanged += new EventHandler(this.SelectInjectorSlot4);
            this.radio_inj2.CheckedChanged += new EventHandler(this.SelectInjectorSlot1);
            this.radio_inj3.CheckedChanged += new EventHandler(this.SelectInjectorSlot5);
            this.radio_inj4.CheckedChanged += new EventHandler(this.SelectInjectorSlot6);
            this.radio_inj5.CheckedChanged += new EventHandler(this.SelectInjectorSlot7);
            this.radio_inj6.CheckedChanged += new EventHandler(this.SelectInjectorSlot8);
            this.button_set_rpm2.Click += new EventHandler(this.EditPumpSpeedSetpoint2);
            this.buttonPilotUp.Click += new EventHandler(this.UpdatePilotInjection);
            this.radio_ricircolo.CheckedChanged += new EventHandler(this.RunInjectionEvrOnSequence);
            this.radio_raddoppia.CheckedChanged += new EventHandler(this.RunInjectionEvrOffSequence);
            this.radio_diretta1.CheckedChanged += new EventHandler(this.RunInjectionEvdOnSequence);
            this.radio_diretta2.CheckedChanged += new EventHandler(this.RunInjectionEvdOnEvrOffSequence);
            this.radio_diretta3.CheckedChanged += new EventHandler(this.RunInjectionEvdOffSequence);
            this.radio_diretta4.CheckedChanged += new EventHandler(this.RunInjectionEvdOnRateSequence);
            this.TestEnableButton.Click += new EventHandler(this.StartTest);
            this.InjectorTestButton1.Click += new EventHandler(this.OnInjectorTestClick);
            buttonCreaTest.Click += new EventHandler(this.ApplyTestWhenInjectorValid);
            buttonHighVoltage.Click += new EventHandler(this.RunInjectorTest2);
            this.panel_main.ParentChanged += new EventHandler(this.UpdateButtonVisibility);
            this.tabPage3.Enter += new EventHandler(this.OnStartTestClick);
            this.mirrorRailbar.CheckedChanged += new EventHandler(this.OnCancelClick);
            this.mirrorRpm2.CheckedChanged += new EventHandler(this.OnCancelClick);
            this.fullReportRadio.CheckedChanged += new EventHandler(this.OnResetClick);
            this.noReportRadio.CheckedChanged += new EventHandler(this.OnRefreshClick);
            this.buttonBrowse.Click += new EventHandler(this.OnClearClick);
            this.buttonSaveLoad.Click += new EventHandler(this.OnConfirmClick);
            this.chart1.ContextMenuStrip = new ContextMenuStrip(this.components);
            this.chart1.ContextMenuStrip.Items.Add("X +", null, new EventHandler(this.IncreaseChartXAngle));
            this.chart1.ContextMenuStrip.Items.Add("X -", null, new EventHandler(this.DecreaseChartXAngle));
            this.chart1.ContextMenuStrip.Items.Add("Y +", null, new EventHandler(this.IncreaseChartYAngle));
            this.chart1.ContextMenuStrip.Items.Add("Y -", null, new EventHandler(this.DecreaseChartYAngle));
            this.chart2.ContextMenuStrip = new ContextMenuStrip(this.components);
            this.chart2.ContextMenuStrip.Items.Add("X +", null, new EventHandler(this.NudgeChartXAngleUp));
            this.chart2.ContextMenuStrip.Items.Add("X -", null, new EventHandler(this.NudgeChartXAngleDown));
            this.chart2.ContextMenuStrip.Items.Add("Y +", null, new EventHandler(this.NudgeChartYAngleUp));
            this.chart2.ContextMenuStrip.Items.Add("Y -", null, new EventHandler(this.NudgeChartYAngleDown));

            this.ClientSize = new Size(1000, 620);
            this.Controls.Add(this.panel_main);
            this.Name = "FormTestFree";
            this.Text = "FormTestFree";
        }
    }
}
