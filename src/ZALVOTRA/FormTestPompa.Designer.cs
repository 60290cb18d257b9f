using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public partial class FormTestPompa
    {
        /// <summary>
        /// Creates the controls the code uses. Form1 moves panel_main into its own panel. The
        /// labels and buttons that only receive language texts from Form1 stay on this form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_main = new Panel { Name = "panel_main", Location = new Point(0, 0), Size = new Size(1000, 620) };
            this.comboBoxPumpType = new ComboBox { Name = "comboBoxPumpType", Location = new Point(10, 10), Size = new Size(200, 24) };
            this.textBox_pump = new TextBox { Name = "textBox_pump", Location = new Point(10, 40), Size = new Size(200, 24) };
            this.listBoxPumps = new ListBox { Name = "listBoxPumps", Location = new Point(10, 70), Size = new Size(200, 300) };
            this.pictureBoxBackground = new PictureBox { Name = "pictureBoxBackground", Location = new Point(10, 380), Size = new Size(200, 150), BackgroundImageLayout = ImageLayout.Zoom };
            this.labelPumpSummary = new Label { Name = "labelPumpSummary", Location = new Point(220, 10), Size = new Size(420, 20) };
            this.labelPumpDirectionValue = new Label { Name = "labelPumpDirectionValue", Location = new Point(220, 35), Size = new Size(100, 20) };
            this.labelDateValue = new Label { Name = "labelDateValue", Location = new Point(330, 35), Size = new Size(100, 20) };
            this.labelVacuumValue = new Label { Name = "labelVacuumValue", Location = new Point(440, 35), Size = new Size(100, 20) };
            this.labelN2Value = new Label { Name = "labelN2Value", Location = new Point(550, 35), Size = new Size(90, 20) };
            this.labelTestModeValue = new Label { Name = "labelTestModeValue", Location = new Point(220, 60), Size = new Size(200, 20) };
            this.labelRegulatorTypeValue = new Label { Name = "labelRegulatorTypeValue", Location = new Point(430, 60), Size = new Size(100, 20) };
            this.labelRegulatorSecondValue = new Label { Name = "labelRegulatorSecondValue", Location = new Point(540, 60), Size = new Size(100, 20) };
            this.DeleteIconTop = new PictureBox { Name = "DeleteIconTop", Location = new Point(220, 85), Size = new Size(24, 24), BackgroundImageLayout = ImageLayout.Zoom };
            this.DeleteIconMiddle = new PictureBox { Name = "DeleteIconMiddle", Location = new Point(250, 85), Size = new Size(24, 24), BackgroundImageLayout = ImageLayout.Zoom };
            this.DeleteIconBottom = new PictureBox { Name = "DeleteIconBottom", Location = new Point(280, 85), Size = new Size(24, 24), BackgroundImageLayout = ImageLayout.Zoom };
            this.DeleteIconLow = new PictureBox { Name = "DeleteIconLow", Location = new Point(310, 85), Size = new Size(24, 24), BackgroundImageLayout = ImageLayout.Zoom };
            this.tabControlMain = new TabControl { Name = "tabControlMain", Location = new Point(220, 115), Size = new Size(420, 300) };
            this.tabPage1 = new TabPage { Name = "tabPage1", Text = "Test" };
            this.tabPage2 = new TabPage { Name = "tabPage2", Text = "Denso" };
            this.resultsList = new ListView { Name = "resultsList", Dock = DockStyle.Fill, CheckBoxes = true, View = View.Details };
            this.PumpListView = new ListView { Name = "PumpListView", Dock = DockStyle.Fill, CheckBoxes = true, View = View.Details };
            this.button_STARTTESTPOMPA = new Button { Name = "button_STARTTESTPOMPA", Text = "START TEST", Location = new Point(220, 425), Size = new Size(200, 40) };
            this.button_continue = new Button { Name = "button_continue", Text = "CONTINUE", Location = new Point(440, 425), Size = new Size(200, 40), Visible = false };
            this.progressBar1 = new ProgressBar { Name = "progressBar1", Location = new Point(220, 475), Size = new Size(420, 20) };
            this.label_time = new Label { Name = "label_time", Text = "--:--", Location = new Point(220, 500), Size = new Size(100, 20) };
            this.label_nominal = new Label { Name = "label_nominal", Location = new Point(330, 500), Size = new Size(310, 20) };
            this.StatusLabel = new Label { Name = "StatusLabel", Location = new Point(220, 525), Size = new Size(420, 60) };
            this.chart1 = new Dundas.Charting.WinControl.Chart { Name = "chart1", Location = new Point(650, 10), Size = new Size(340, 420) };
            this.label_RPO1 = new Label { Name = "label_RPO1", Text = "---", Location = new Point(650, 440), Size = new Size(80, 20) };
            this.label_RPO2 = new Label { Name = "label_RPO2", Text = "---", Location = new Point(740, 440), Size = new Size(80, 20) };
            this.label_PS = new Label { Name = "label_PS", Text = "---", Location = new Point(830, 440), Size = new Size(80, 20) };
            this.label_DRVP = new Label { Name = "label_DRVP", Text = "---", Location = new Point(920, 440), Size = new Size(70, 20) };
            this.label1 = new Label { Name = "label1" };
            this.label3 = new Label { Name = "label3" };
            this.label4 = new Label { Name = "label4" };
            this.label6 = new Label { Name = "label6" };
            this.label15 = new Label { Name = "label15" };
            this.label22 = new Label { Name = "label22" };
            this.button1 = new Button { Name = "button1" };
            this.button_last = new Button { Name = "button_last" };

            this.chart1.ChartAreas.Add("FLOW");
            this.tabPage1.Controls.Add(this.resultsList);
            this.tabPage2.Controls.Add(this.PumpListView);
            this.tabControlMain.TabPages.AddRange(new TabPage[] { this.tabPage1, this.tabPage2 });
            this.panel_main.Controls.AddRange(new Control[] {
                this.comboBoxPumpType, this.textBox_pump, this.listBoxPumps, this.pictureBoxBackground, this.labelPumpSummary,
                this.labelPumpDirectionValue, this.labelDateValue, this.labelVacuumValue, this.labelN2Value, this.labelTestModeValue,
                this.labelRegulatorTypeValue, this.labelRegulatorSecondValue, this.DeleteIconTop, this.DeleteIconMiddle,
                this.DeleteIconBottom, this.DeleteIconLow, this.tabControlMain, this.button_STARTTESTPOMPA, this.button_continue,
                this.progressBar1, this.label_time, this.label_nominal, this.StatusLabel, this.chart1,
                this.label_RPO1, this.label_RPO2, this.label_PS, this.label_DRVP });

            this.comboBoxPumpType.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            this.textBox_pump.TextChanged += new EventHandler(this.SelectPumpInList);
            this.listBoxPumps.DoubleClick += new EventHandler(this.ExportPumpReport);
            this.listBoxPumps.ContextMenuStrip = new ContextMenuStrip(this.components);
            this.listBoxPumps.ContextMenuStrip.Items.Add("IMPORT", null, new EventHandler(this.LoadSettingsFile));
            this.button_STARTTESTPOMPA.Click += new EventHandler(this.StartPumpTestButtonClick);
            this.button_continue.Click += new EventHandler(this.MarkTestProceed);
            this.tabPage1.Enter += new EventHandler(this.HandlePressureLostToggle);
            this.tabPage2.Enter += new EventHandler(this.HandleTestStopped);
            this.resultsList.ContextMenuStrip = new ContextMenuStrip(this.components);
            this.resultsList.ContextMenuStrip.Items.Add("SELECT ALL", null, new EventHandler(this.UpdateDensoTestItems));
            this.resultsList.ContextMenuStrip.Items.Add("DESELECT ALL", null, new EventHandler(this.ClearSecondaryItems));
            this.resultsList.ContextMenuStrip.Items.Add("PRESSURE LOST", null, new EventHandler(this.SyncTestItemsState));
            this.PumpListView.ContextMenuStrip = new ContextMenuStrip(this.components);
            this.PumpListView.ContextMenuStrip.Items.Add("SELECT ALL", null, new EventHandler(this.UpdateDensoTestItemsAlt));
            this.PumpListView.ContextMenuStrip.Items.Add("DESELECT ALL", null, new EventHandler(this.ClearPrimaryItems));
            this.chart1.ContextMenuStrip = new ContextMenuStrip(this.components);
            this.chart1.ContextMenuStrip.Items.Add("COLUMN", null, new EventHandler(this.OnSeriesTypeOneClicked));
            this.chart1.ContextMenuStrip.Items.Add("SPLINE", null, new EventHandler(this.OnSeriesTypeTwoClicked));
            this.chart1.ContextMenuStrip.Items.Add("LINE", null, new EventHandler(this.OnSeriesTypeThreeClicked));
            this.chart1.ContextMenuStrip.Items.Add("PIE", null, new EventHandler(this.SetSeriesType));
            this.chart1.ContextMenuStrip.Items.Add("3D", null, new EventHandler(this.EnableChartArea3D));
            this.chart1.ContextMenuStrip.Items.Add("2D", null, new EventHandler(this.DisableChartArea3D));
            this.chart1.ContextMenuStrip.Items.Add("X +", null, new EventHandler(this.IncreaseXRotation));
            this.chart1.ContextMenuStrip.Items.Add("X -", null, new EventHandler(this.DecreaseXRotation));
            this.chart1.ContextMenuStrip.Items.Add("Y +", null, new EventHandler(this.IncreaseYRotation));
            this.chart1.ContextMenuStrip.Items.Add("Y -", null, new EventHandler(this.DecreaseYRotation));
            this.chart1.ContextMenuStrip.Items.Add("FLOW Y +", null, new EventHandler(this.IncreaseChartYAngle));
            this.chart1.ContextMenuStrip.Items.Add("FLOW Y -", null, new EventHandler(this.DecreaseChartYAngle));

            this.ClientSize = new Size(1000, 620);
            this.Controls.Add(this.panel_main);
            this.Controls.AddRange(new Control[] { this.label1, this.label3, this.label4, this.label6, this.label15, this.label22, this.button1, this.button_last });
            this.Name = "FormTestPompa";
            this.Text = "FormTestPompa";
        }
    }
}
