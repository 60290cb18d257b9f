using System;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;
using ZALVOTRA.Properties;

namespace ZALVOTRA
{
    public partial class Form1
    {
        // Controls the code uses that Form1.cs does not declare.
        private Label box;
        private ToolStripMenuItem menuItemExtra19;
        private ToolStripMenuItem menuItemExtra20;
        private ToolStripMenuItem menuItemExtra21;
        private ToolStripMenuItem menuItemExtra22;
        private ToolStripMenuItem menuItemLanguage1;
        private ToolStripMenuItem menuItemLanguage2;
        private ToolStripMenuItem menuItemLanguage3;
        private ToolStripMenuItem menuItemLanguage4;
        private ToolStripMenuItem menuItemLanguage5;
        private ToolStripMenuItem menuItemLanguage6;
        private ToolStripMenuItem menuItemLanguage7;
        private ToolStripMenuItem menuItemLanguage8;
        private ToolStripMenuItem menuItemLanguage9;

        /// <summary>
        /// Creates the controls the code uses and wires the handlers nothing else wires. The
        /// gauges' elements (circular gauge, pointers, scales, ranges, indicators) are created by
        /// the gauge control where the code indexes them; only the dials' readouts are placed here.
        /// timer1sec is set up by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1sec = new System.Windows.Forms.Timer(this.components);
            this.refreshTimer = new System.Windows.Forms.Timer(this.components) { Interval = 100 };
            this.backgroundWorkerUpdate = new System.ComponentModel.BackgroundWorker();
            this.serialPort = new System.IO.Ports.SerialPort(this.components);

            // menu
            this.mainMenu = new MenuStrip { Name = "mainMenu" };
            this.Menu_Login = new ToolStripMenuItem { Name = "Menu_Login", Text = "Login" };
            this.menuItemExtra1 = new ToolStripMenuItem { Name = "menuItemExtra1", Text = "User Login" };
            this.menuItemExtra8 = new ToolStripMenuItem { Name = "menuItemExtra8", Text = "Login 2" };
            this.menuItemExtra10 = new ToolStripMenuItem { Name = "menuItemExtra10", Text = "Change user" };
            this.Menu_Opzioni = new ToolStripMenuItem { Name = "Menu_Opzioni", Text = "Options" };
            this.SimulatorMenuItem = new ToolStripMenuItem { Name = "SimulatorMenuItem", Text = "Simulator", CheckOnClick = true };
            this.BoardMenuItem = new ToolStripMenuItem { Name = "BoardMenuItem", Text = "Board communications", CheckOnClick = true };
            this.SensorMenuItem = new ToolStripMenuItem { Name = "SensorMenuItem", Text = "Rail pressure sensor", CheckOnClick = true };
            this.menuItemExtra2 = new ToolStripMenuItem { Name = "menuItemExtra2", Text = "Pump information" };
            this.menuItemExtra3 = new ToolStripMenuItem { Name = "menuItemExtra3", Text = "Injector information" };
            this.menuItemExtra9 = new ToolStripMenuItem { Name = "menuItemExtra9", Text = "License Status" };
            this.menuItemExtra11 = new ToolStripMenuItem { Name = "menuItemExtra11", Text = "Controls" };
            this.menuItemExtra7 = new ToolStripMenuItem { Name = "menuItemExtra7", Text = "Updates" };
            this.menuItemFile = new ToolStripMenuItem { Name = "menuItemFile", Text = "Language" };
            this.Menu_Settaggi = new ToolStripMenuItem { Name = "Menu_Settaggi", Text = "Setup" };
            this.loginMenuItem = new ToolStripMenuItem { Name = "loginMenuItem", Text = "Calibration" };
            this.menuItemExtra12 = new ToolStripMenuItem { Name = "menuItemExtra12", Text = "Board settings" };
            this.menuItemExtra13 = new ToolStripMenuItem { Name = "menuItemExtra13", Text = "Raw data" };
            this.menuItemExtra14 = new ToolStripMenuItem { Name = "menuItemExtra14", Text = "Reset coder phase" };
            this.menuItemTools = new ToolStripMenuItem { Name = "menuItemTools", Text = "Help" };
            this.menuItemExtra15 = new ToolStripMenuItem { Name = "menuItemExtra15", Text = "Manual" };
            this.menuItemExtra20 = new ToolStripMenuItem { Name = "menuItemExtra20", Text = "Manual (check again)" };
            this.menuItemExtra16 = new ToolStripMenuItem { Name = "menuItemExtra16", Text = "Browser" };
            this.menuItemExtra17 = new ToolStripMenuItem { Name = "menuItemExtra17", Text = "www.rail.it" };
            this.menuItemExtra18 = new ToolStripMenuItem { Name = "menuItemExtra18", Text = "www.zalvotra.it" };
            this.menuItemExtra19 = new ToolStripMenuItem { Name = "menuItemExtra19", Text = "Testimonials" };
            this.menuItemExtra21 = new ToolStripMenuItem { Name = "menuItemExtra21", Text = "BSN" };
            this.menuItemExtra22 = new ToolStripMenuItem { Name = "menuItemExtra22", Text = "BSM" };
            this.menuItemLanguage1 = new ToolStripMenuItem { Name = "menuItemLanguage1", Text = "I" };
            this.menuItemLanguage2 = new ToolStripMenuItem { Name = "menuItemLanguage2", Text = "E" };
            this.menuItemLanguage3 = new ToolStripMenuItem { Name = "menuItemLanguage3", Text = "D" };
            this.menuItemLanguage4 = new ToolStripMenuItem { Name = "menuItemLanguage4", Text = "F" };
            this.menuItemLanguage5 = new ToolStripMenuItem { Name = "menuItemLanguage5", Text = "S" };
            this.menuItemLanguage6 = new ToolStripMenuItem { Name = "menuItemLanguage6", Text = "C" };
            this.menuItemLanguage7 = new ToolStripMenuItem { Name = "menuItemLanguage7", Text = "B" };
            this.menuItemLanguage8 = new ToolStripMenuItem { Name = "menuItemLanguage8", Text = "P" };
            this.menuItemLanguage9 = new ToolStripMenuItem { Name = "menuItemLanguage9", Text = "T" };
            this.mainMenu.Items.AddRange(new ToolStripItem[] { this.Menu_Login, this.Menu_Opzioni, this.Menu_Settaggi, this.menuItemTools });
            this.Menu_Login.DropDownItems.AddRange(new ToolStripItem[] { this.menuItemExtra1, this.menuItemExtra8, this.menuItemExtra10 });
            this.Menu_Opzioni.DropDownItems.AddRange(new ToolStripItem[] { this.SimulatorMenuItem, this.BoardMenuItem, this.SensorMenuItem, this.menuItemExtra2, this.menuItemExtra3, this.menuItemExtra9, this.menuItemExtra11, this.menuItemExtra7, this.menuItemFile });
            this.menuItemFile.DropDownItems.AddRange(new ToolStripItem[] { this.menuItemLanguage1, this.menuItemLanguage2, this.menuItemLanguage3, this.menuItemLanguage4, this.menuItemLanguage5, this.menuItemLanguage6, this.menuItemLanguage7, this.menuItemLanguage8, this.menuItemLanguage9 });
            this.Menu_Settaggi.DropDownItems.AddRange(new ToolStripItem[] { this.loginMenuItem, this.menuItemExtra12, this.menuItemExtra13, this.menuItemExtra14 });
            this.menuItemTools.DropDownItems.AddRange(new ToolStripItem[] { this.menuItemExtra15, this.menuItemExtra20, this.menuItemExtra16, this.menuItemExtra17, this.menuItemExtra18, this.menuItemExtra19, this.menuItemExtra21, this.menuItemExtra22 });

            // left column: dials, band lamps and readouts
            this.gaugeRAIL = new GaugeContainer { Name = "gaugeRAIL", Location = new Point(5, 30), Size = new Size(260, 110) };
            this.StatusLabel = new Label { Name = "StatusLabel", Location = new Point(5, 30), Size = new Size(260, 16) };
            this.PressureBandGauge1 = new GaugeContainer { Name = "PressureBandGauge1", Location = new Point(5, 142), Size = new Size(24, 14) };
            this.PressureBandGauge2 = new GaugeContainer { Name = "PressureBandGauge2", Location = new Point(31, 142), Size = new Size(24, 14) };
            this.PressureBandGauge3 = new GaugeContainer { Name = "PressureBandGauge3", Location = new Point(57, 142), Size = new Size(24, 14) };
            this.PressureBandGauge4 = new GaugeContainer { Name = "PressureBandGauge4", Location = new Point(83, 142), Size = new Size(24, 14) };
            this.PressureBandGauge5 = new GaugeContainer { Name = "PressureBandGauge5", Location = new Point(109, 142), Size = new Size(24, 14) };
            this.PressureBandGauge6 = new GaugeContainer { Name = "PressureBandGauge6", Location = new Point(135, 142), Size = new Size(24, 14) };
            this.PressureBandGauge7 = new GaugeContainer { Name = "PressureBandGauge7", Location = new Point(161, 142), Size = new Size(24, 14) };
            this.PressureBandGauge8 = new GaugeContainer { Name = "PressureBandGauge8", Location = new Point(187, 142), Size = new Size(24, 14) };
            this.PressureBandGauge9 = new GaugeContainer { Name = "PressureBandGauge9", Location = new Point(213, 142), Size = new Size(24, 14) };
            this.PressureBandGauge10 = new GaugeContainer { Name = "PressureBandGauge10", Location = new Point(239, 142), Size = new Size(24, 14) };
            this.gaugeDial2 = new GaugeContainer { Name = "gaugeDial2", Location = new Point(5, 160), Size = new Size(260, 90) };
            this.captionLabel30 = new Label { Name = "captionLabel30", Location = new Point(5, 160), Size = new Size(260, 16) };
            this.SpeedBandGauge1 = new GaugeContainer { Name = "SpeedBandGauge1", Location = new Point(5, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge2 = new GaugeContainer { Name = "SpeedBandGauge2", Location = new Point(31, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge3 = new GaugeContainer { Name = "SpeedBandGauge3", Location = new Point(57, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge4 = new GaugeContainer { Name = "SpeedBandGauge4", Location = new Point(83, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge5 = new GaugeContainer { Name = "SpeedBandGauge5", Location = new Point(109, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge6 = new GaugeContainer { Name = "SpeedBandGauge6", Location = new Point(135, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge7 = new GaugeContainer { Name = "SpeedBandGauge7", Location = new Point(161, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge8 = new GaugeContainer { Name = "SpeedBandGauge8", Location = new Point(187, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge9 = new GaugeContainer { Name = "SpeedBandGauge9", Location = new Point(213, 252), Size = new Size(24, 14) };
            this.SpeedBandGauge10 = new GaugeContainer { Name = "SpeedBandGauge10", Location = new Point(239, 252), Size = new Size(24, 14) };
            this.gaugeDial3 = new GaugeContainer { Name = "gaugeDial3", Location = new Point(5, 270), Size = new Size(260, 90) };
            this.captionLabel33 = new Label { Name = "captionLabel33", Location = new Point(5, 270), Size = new Size(260, 16) };
            this.gaugeDial1 = new GaugeContainer { Name = "gaugeDial1", Location = new Point(5, 364), Size = new Size(260, 90) };
            this.captionLabel31 = new Label { Name = "captionLabel31", Location = new Point(5, 364), Size = new Size(260, 16) };
            this.gaugeDial4 = new GaugeContainer { Name = "gaugeDial4", Location = new Point(5, 458), Size = new Size(260, 90) };
            this.gaugepcr_temptank = new GaugeContainer { Name = "gaugepcr_temptank", Location = new Point(5, 552), Size = new Size(125, 40) };
            this.gaugepcr_temppump = new GaugeContainer { Name = "gaugepcr_temppump", Location = new Point(140, 552), Size = new Size(125, 40) };
            this.captionLabel44 = new Label { Name = "captionLabel44", Text = "T TANK", Location = new Point(5, 594), Size = new Size(125, 16) };
            this.captionLabel45 = new Label { Name = "captionLabel45", Text = "T PUMP", Location = new Point(140, 594), Size = new Size(125, 16) };
            this.gaugeDial1.NumericIndicators.Add(new NumericIndicator { Location = new GaugeLocation { Y = 60 } });
            this.gaugeDial2.NumericIndicators.Add(new NumericIndicator { Location = new GaugeLocation { Y = 60 } });
            this.gaugeDial3.NumericIndicators.Add(new NumericIndicator { Location = new GaugeLocation { Y = 60 } });
            this.gaugeDial4.NumericIndicators.Add(new NumericIndicator { Location = new GaugeLocation { Y = 60 } });
            this.gaugeRAIL.NumericIndicators.Add(new NumericIndicator { Location = new GaugeLocation { Y = 60 } });
            this.indicatorPicture18 = new PictureBox { Name = "indicatorPicture18", Location = new Point(240, 274), Size = new Size(20, 20), BackgroundImage = Resources.ventola_on, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.indicatorPicture19 = new PictureBox { Name = "indicatorPicture19", Location = new Point(240, 298), Size = new Size(20, 20), BackgroundImage = Resources.on, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.indicatorPicture45 = new PictureBox { Name = "indicatorPicture45", Location = new Point(110, 556), Size = new Size(18, 18), BackgroundImage = Resources.ventola_on, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.indicatorPicture46 = new PictureBox { Name = "indicatorPicture46", Location = new Point(245, 556), Size = new Size(18, 18), BackgroundImage = Resources.on, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel50 = new Label { Name = "captionLabel50", Text = "P IN", Location = new Point(5, 614), Size = new Size(85, 16) };
            this.captionLabel49 = new Label { Name = "captionLabel49", Location = new Point(90, 614), Size = new Size(90, 16) };
            this.captionLabel41 = new Label { Name = "captionLabel41", Location = new Point(180, 614), Size = new Size(85, 16) };
            this.captionLabel51 = new Label { Name = "captionLabel51", Text = "P INT", Location = new Point(5, 632), Size = new Size(85, 16) };
            this.captionLabel52 = new Label { Name = "captionLabel52", Location = new Point(90, 632), Size = new Size(90, 16) };
            this.captionLabel56 = new Label { Name = "captionLabel56", Text = "BACKFLOW", Location = new Point(5, 650), Size = new Size(85, 16) };
            this.captionLabel55 = new Label { Name = "captionLabel55", Location = new Point(90, 650), Size = new Size(90, 16) };
            this.captionLabel53 = new Label { Name = "captionLabel53", Text = "T RECIRC", Location = new Point(5, 668), Size = new Size(85, 16) };
            this.captionLabel54 = new Label { Name = "captionLabel54", Location = new Point(90, 668), Size = new Size(90, 16) };
            this.captionLabel48 = new Label { Name = "captionLabel48", Location = new Point(5, 686), Size = new Size(85, 16) };
            this.captionLabel42 = new Label { Name = "captionLabel42", Location = new Point(90, 686), Size = new Size(90, 16) };
            this.captionLabel46 = new Label { Name = "captionLabel46", Location = new Point(5, 704), Size = new Size(85, 16) };
            this.captionLabel47 = new Label { Name = "captionLabel47", Location = new Point(90, 704), Size = new Size(90, 16) };
            this.captionLabel7 = new Label { Name = "captionLabel7", Location = new Point(5, 722), Size = new Size(85, 16) };
            this.label123 = new Label { Name = "label123", Location = new Point(90, 722), Size = new Size(90, 16) };
            this.label_iniettore_corrente = new Label { Name = "label_iniettore_corrente", Location = new Point(5, 740), Size = new Size(260, 16) };
            this.label_injtype = new Label { Name = "label_injtype", Location = new Point(5, 758), Size = new Size(260, 16) };
            this.captionLabel12 = new Label { Name = "captionLabel12", Location = new Point(5, 776), Size = new Size(260, 16) };

            // sub-form host
            this.panel_main = new Panel { Name = "panel_main", Location = new Point(270, 30), Size = new Size(1015, 625) };

            // alarm lamps and their captions
            this.gaugeDial9 = new GaugeContainer { Name = "gaugeDial9", Location = new Point(298, 660), Size = new Size(20, 20) };
            this.captionLabel18 = new Label { Name = "captionLabel18", Text = "EMERGENZA", Location = new Point(270, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial6 = new GaugeContainer { Name = "gaugeDial6", Location = new Point(376, 660), Size = new Size(20, 20) };
            this.captionLabel17 = new Label { Name = "captionLabel17", Text = "LOCK", Location = new Point(348, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial7 = new GaugeContainer { Name = "gaugeDial7", Location = new Point(454, 660), Size = new Size(20, 20) };
            this.captionLabel25 = new Label { Name = "captionLabel25", Text = "COVER", Location = new Point(426, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial8 = new GaugeContainer { Name = "gaugeDial8", Location = new Point(532, 660), Size = new Size(20, 20) };
            this.captionLabel24 = new Label { Name = "captionLabel24", Text = "OILMIN", Location = new Point(504, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial5 = new GaugeContainer { Name = "gaugeDial5", Location = new Point(610, 660), Size = new Size(20, 20) };
            this.captionLabel26 = new Label { Name = "captionLabel26", Text = "MAGNETO", Location = new Point(582, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial11 = new GaugeContainer { Name = "gaugeDial11", Location = new Point(688, 660), Size = new Size(20, 20) };
            this.captionLabel19 = new Label { Name = "captionLabel19", Text = "PRESSOSTATO", Location = new Point(660, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial12 = new GaugeContainer { Name = "gaugeDial12", Location = new Point(766, 660), Size = new Size(20, 20) };
            this.captionLabel20 = new Label { Name = "captionLabel20", Text = "TERMOSTATO", Location = new Point(738, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial13 = new GaugeContainer { Name = "gaugeDial13", Location = new Point(844, 660), Size = new Size(20, 20) };
            this.captionLabel22 = new Label { Name = "captionLabel22", Text = "INVERTER1", Location = new Point(816, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial14 = new GaugeContainer { Name = "gaugeDial14", Location = new Point(922, 660), Size = new Size(20, 20) };
            this.captionLabel21 = new Label { Name = "captionLabel21", Text = "INVERTER2", Location = new Point(894, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial10 = new GaugeContainer { Name = "gaugeDial10", Location = new Point(1000, 660), Size = new Size(20, 20) };
            this.captionLabel23 = new Label { Name = "captionLabel23", Text = "CHILLER", Location = new Point(972, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial17 = new GaugeContainer { Name = "gaugeDial17", Location = new Point(1078, 660), Size = new Size(20, 20) };
            this.captionLabel29 = new Label { Name = "captionLabel29", Text = "F2", Location = new Point(1050, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial16 = new GaugeContainer { Name = "gaugeDial16", Location = new Point(1156, 660), Size = new Size(20, 20) };
            this.captionLabel28 = new Label { Name = "captionLabel28", Text = "F3", Location = new Point(1128, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.gaugeDial15 = new GaugeContainer { Name = "gaugeDial15", Location = new Point(1234, 660), Size = new Size(20, 20) };
            this.captionLabel27 = new Label { Name = "captionLabel27", Text = "LAN", Location = new Point(1206, 682), Size = new Size(76, 16), TextAlign = ContentAlignment.MiddleCenter };

            // coder, pulser board and link status
            this.gaugeContainer = new GaugeContainer { Name = "gaugeContainer", Location = new Point(270, 705), Size = new Size(20, 20) };
            this.box = new Label { Name = "box", Location = new Point(295, 706), Size = new Size(150, 18) };
            this.captionLabel40 = new Label { Name = "captionLabel40", Location = new Point(450, 706), Size = new Size(300, 18) };
            this.progressBar = new ProgressBar { Name = "progressBar", Location = new Point(760, 706), Size = new Size(250, 18) };
            this.gaugeDial18 = new GaugeContainer { Name = "gaugeDial18", Location = new Point(1020, 705), Size = new Size(20, 20) };
            this.captionLabel15 = new Label { Name = "captionLabel15", Location = new Point(1045, 706), Size = new Size(120, 18) };
            this.captionLabel16 = new Label { Name = "captionLabel16", Location = new Point(1170, 706), Size = new Size(110, 18) };

            // function keys F1..F8 (StatusLight3 is F5) and their captions
            this.F1ButtonBox = new PictureBox { Name = "F1ButtonBox", Location = new Point(270, 730), Size = new Size(120, 60), BackgroundImage = Resources.f1, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel1 = new Label { Name = "captionLabel1", Location = new Point(270, 792), Size = new Size(120, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.F2ButtonBox = new PictureBox { Name = "F2ButtonBox", Location = new Point(397, 730), Size = new Size(120, 60), BackgroundImage = Resources.f2, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel13 = new Label { Name = "captionLabel13", Location = new Point(397, 792), Size = new Size(120, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.F3ButtonBox = new PictureBox { Name = "F3ButtonBox", Location = new Point(524, 730), Size = new Size(120, 60), BackgroundImage = Resources.f3, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel4 = new Label { Name = "captionLabel4", Location = new Point(524, 792), Size = new Size(120, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.F4ButtonBox = new PictureBox { Name = "F4ButtonBox", Location = new Point(651, 730), Size = new Size(120, 60), BackgroundImage = Resources.f4, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel3 = new Label { Name = "captionLabel3", Location = new Point(651, 792), Size = new Size(120, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.StatusLight3 = new PictureBox { Name = "StatusLight3", Location = new Point(778, 730), Size = new Size(120, 60), BackgroundImage = Resources.f5, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel11 = new Label { Name = "captionLabel11", Location = new Point(778, 792), Size = new Size(120, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.F6ButtonBox = new PictureBox { Name = "F6ButtonBox", Location = new Point(905, 730), Size = new Size(120, 60), BackgroundImage = Resources.f6, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel2 = new Label { Name = "captionLabel2", Location = new Point(905, 792), Size = new Size(120, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.F7ButtonBox = new PictureBox { Name = "F7ButtonBox", Location = new Point(1032, 730), Size = new Size(120, 60), BackgroundImage = Resources.f7, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel10 = new Label { Name = "captionLabel10", Location = new Point(1032, 792), Size = new Size(120, 16), TextAlign = ContentAlignment.MiddleCenter };
            this.F8ButtonBox = new PictureBox { Name = "F8ButtonBox", Location = new Point(1159, 730), Size = new Size(120, 60), BackgroundImage = Resources.f8, BackgroundImageLayout = ImageLayout.Stretch, BorderStyle = BorderStyle.FixedSingle };
            this.captionLabel14 = new Label { Name = "captionLabel14", Location = new Point(1159, 792), Size = new Size(120, 16), TextAlign = ContentAlignment.MiddleCenter };

            this.captionLabel57 = new Label { Name = "captionLabel57", Location = new Point(270, 815), Size = new Size(500, 18) };
            this.captionLabel36 = new Label { Name = "captionLabel36", Location = new Point(780, 815), Size = new Size(390, 18) };
            this.buttonAction2 = new Button { Name = "buttonAction2", Location = new Point(1180, 812), Size = new Size(100, 24) };

            // events
            this.Load += new EventHandler(this.OnMainFormLoad);
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.KeyDown += new KeyEventHandler(this.HandleKeyDown);
            this.refreshTimer.Tick += new EventHandler(this.OnMainTimerTick);
            // The main tick reads what the constructor sets up (the board link, the command names), so it starts
            // once the window is shown, after the constructor's licence checks.
            this.Shown += (sender, e) => this.refreshTimer.Start();
            this.backgroundWorkerUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnPollingDoWork);
            this.serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.OnSerialDataReceived);
            this.F1ButtonBox.Click += new EventHandler(this.ToggleF1);
            this.F2ButtonBox.Click += new EventHandler(this.ToggleF2);
            this.F3ButtonBox.Click += new EventHandler(this.ToggleF3);
            this.F4ButtonBox.Click += new EventHandler(this.ToggleF4);
            this.StatusLight3.Click += new EventHandler(this.HandleUnusedButton);
            this.F6ButtonBox.Click += new EventHandler(this.HandleF6Event);
            this.F7ButtonBox.Click += new EventHandler(this.HandleF7Event);
            this.F8ButtonBox.Click += new EventHandler(this.HandleF8Event);
            this.menuItemExtra1.Click += new EventHandler(this.OnFirstLoginClick);
            this.menuItemExtra8.Click += new EventHandler(this.OnSecondLoginClick);
            this.menuItemExtra10.Click += new EventHandler(this.OnUserChangeClick);
            this.SimulatorMenuItem.Click += new EventHandler(this.OnSimulatorToggled);
            this.BoardMenuItem.Click += new EventHandler(this.OnBoardViewToggled);
            this.SensorMenuItem.Click += new EventHandler(this.OnStatusLabelToggled);
            this.menuItemExtra2.Click += new EventHandler(this.ShowPumpInfo);
            this.menuItemExtra3.Click += new EventHandler(this.ShowInjectorInfo);
            this.menuItemExtra9.Click += new EventHandler(this.OnLicenseFormShown);
            this.menuItemExtra11.Click += new EventHandler(this.OnCtFormShown);
            this.menuItemExtra7.Click += new EventHandler(this.OnNewsViewToggled);
            this.loginMenuItem.Click += new EventHandler(this.RefreshCalibrationControls);
            calibrationForm.button_close.Click += new EventHandler(this.SaveCalibration);
            this.menuItemExtra12.Click += new EventHandler(this.ShowBoardSettings);
            this.menuItemExtra13.Click += new EventHandler(this.OpenRawDataForm);
            this.menuItemExtra14.Click += new EventHandler(this.OnSetFaseCoderClick);
            this.menuItemExtra15.Click += new EventHandler(this.OnCheckProcessesClick);
            this.menuItemExtra20.Click += new EventHandler(this.OnRecheckProcessesClick);
            this.menuItemExtra16.Click += new EventHandler(this.OnOpenBrowserClick);
            this.menuItemExtra17.Click += new EventHandler(this.OnOpenBrowserWithNavigationClick);
            this.menuItemExtra18.Click += new EventHandler(this.OnOpenBrowserWithSecondUrlClick);
            this.menuItemExtra19.Click += new EventHandler(this.OnOpenBrowserWithThirdUrlClick);
            this.menuItemExtra21.Click += new EventHandler(this.OnRunBsnClick);
            this.menuItemExtra22.Click += new EventHandler(this.OnRunBsmClick);
            this.menuItemLanguage1.Click += new EventHandler(this.SelectLanguageOption1);
            this.menuItemLanguage2.Click += new EventHandler(this.SelectLanguageOption2);
            this.menuItemLanguage3.Click += new EventHandler(this.SelectLanguageOption3);
            this.menuItemLanguage4.Click += new EventHandler(this.SelectLanguageOption4);
            this.menuItemLanguage5.Click += new EventHandler(this.SelectLanguageOption5);
            this.menuItemLanguage6.Click += new EventHandler(this.SelectLanguageOption6);
            this.menuItemLanguage7.Click += new EventHandler(this.SelectLanguageOption7);
            this.menuItemLanguage8.Click += new EventHandler(this.SelectLanguageOption8);
            this.menuItemLanguage9.Click += new EventHandler(this.SelectLanguageOption9);

            // form
            this.Name = "Form1";
            this.Text = "ZALVOTRA";
            this.BackColor = Color.Black;
            this.ForeColor = Color.White;
            this.ClientSize = new Size(1290, 840);
            this.MainMenuStrip = this.mainMenu;
            this.Controls.AddRange(new Control[]
            {
                this.gaugeRAIL, this.StatusLabel, this.PressureBandGauge1, this.PressureBandGauge2, this.PressureBandGauge3,
                this.PressureBandGauge4, this.PressureBandGauge5, this.PressureBandGauge6, this.PressureBandGauge7, this.PressureBandGauge8,
                this.PressureBandGauge9, this.PressureBandGauge10, this.gaugeDial2, this.captionLabel30, this.SpeedBandGauge1,
                this.SpeedBandGauge2, this.SpeedBandGauge3, this.SpeedBandGauge4, this.SpeedBandGauge5, this.SpeedBandGauge6,
                this.SpeedBandGauge7, this.SpeedBandGauge8, this.SpeedBandGauge9, this.SpeedBandGauge10, this.gaugeDial3,
                this.captionLabel33, this.gaugeDial1, this.captionLabel31, this.gaugeDial4, this.gaugepcr_temptank,
                this.gaugepcr_temppump, this.captionLabel44, this.captionLabel45, this.indicatorPicture18, this.indicatorPicture19,
                this.indicatorPicture45, this.indicatorPicture46, this.captionLabel50, this.captionLabel49, this.captionLabel41,
                this.captionLabel51, this.captionLabel52, this.captionLabel56, this.captionLabel55, this.captionLabel53,
                this.captionLabel54, this.captionLabel48, this.captionLabel42, this.captionLabel46, this.captionLabel47,
                this.captionLabel7, this.label123, this.label_iniettore_corrente, this.label_injtype, this.captionLabel12,
                this.panel_main, this.gaugeDial9, this.captionLabel18, this.gaugeDial6, this.captionLabel17,
                this.gaugeDial7, this.captionLabel25, this.gaugeDial8, this.captionLabel24, this.gaugeDial5,
                this.captionLabel26, this.gaugeDial11, this.captionLabel19, this.gaugeDial12, this.captionLabel20,
                this.gaugeDial13, this.captionLabel22, this.gaugeDial14, this.captionLabel21, this.gaugeDial10,
                this.captionLabel23, this.gaugeDial17, this.captionLabel29, this.gaugeDial16, this.captionLabel28,
                this.gaugeDial15, this.captionLabel27, this.gaugeContainer, this.box, this.captionLabel40,
                this.progressBar, this.gaugeDial18, this.captionLabel15, this.captionLabel16, this.F1ButtonBox,
                this.captionLabel1, this.F2ButtonBox, this.captionLabel13, this.F3ButtonBox, this.captionLabel4,
                this.F4ButtonBox, this.captionLabel3, this.StatusLight3, this.captionLabel11, this.F6ButtonBox,
                this.captionLabel2, this.F7ButtonBox, this.captionLabel10, this.F8ButtonBox, this.captionLabel14,
                this.captionLabel57, this.captionLabel36, this.buttonAction2, this.mainMenu
            });
        }
    }
}
