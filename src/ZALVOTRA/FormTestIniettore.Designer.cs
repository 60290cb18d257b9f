using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public partial class FormTestIniettore
    {
        // Designer-style manager over this form's own resources (FormTestIniettore.resx).
        private System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTestIniettore));

        /// <summary>
        /// Creates the controls the code uses. Form1 moves panel_main into its own panel. tabPage1
        /// holds the file list and the six slots (testPanel), tabPage2 the results, chart and start
        /// button, tabPage3 the labels that only receive Form1's language texts, tabPageCoding the
        /// response-time sliders. Slot n uses EncodingCheckBox/EncodingPicture 4, 3, 5, 2, 1, 6.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_main = new Panel { Name = "panel_main", Location = new Point(0, 0), Size = new Size(1000, 620) };
            this.tabControl = new TabControl { Name = "tabControl", Dock = DockStyle.Fill };
            this.tabPage1 = new TabPage { Name = "tabPage1", Text = "Setup" };
            this.tabPage2 = new TabPage { Name = "tabPage2", Text = "Test result" };
            this.tabPage3 = new TabPage { Name = "tabPage3", Text = "Cleaning test" };
            this.tabPageCoding = new TabPage { Name = "tabPageCoding", Text = "Coding" };

            // tabPage1: manufacturer folders, parameter files, picture and the six slots
            this.CodeComboBox = new ComboBox { Name = "CodeComboBox", Location = new Point(10, 10), Size = new Size(200, 24) };
            this.textBox_inj = new TextBox { Name = "textBox_inj", Location = new Point(10, 40), Size = new Size(200, 24) };
            this.InjectorListBox = new ListBox { Name = "InjectorListBox", Location = new Point(10, 70), Size = new Size(200, 300) };
            this.InjectorImageBox = new PictureBox { Name = "InjectorImageBox", Location = new Point(10, 375), Size = new Size(200, 130), BackgroundImageLayout = ImageLayout.Zoom };
            this.ReleaseLabel = new Label { Name = "ReleaseLabel", Location = new Point(10, 510), Size = new Size(200, 20) };
            this.InjectorTypeLabel = new Label { Name = "InjectorTypeLabel", Location = new Point(10, 530), Size = new Size(200, 20) };
            this.PilotReleaseLabel = new Label { Name = "PilotReleaseLabel", Location = new Point(10, 550), Size = new Size(200, 20) };
            this.label2 = new Label { Name = "label2", Location = new Point(220, 10), Size = new Size(500, 20) };
            this.testPanel = new Panel { Name = "testPanel", Location = new Point(220, 30), Size = new Size(770, 490) };
            this.button_last = new Button { Name = "button_last", Text = "LAST", Location = new Point(220, 525), Size = new Size(150, 40) };
            this.label7 = new Label { Name = "label7", Location = new Point(380, 525), Size = new Size(610, 40) };
            this.button_p1 = new Button { Name = "button_p1", Text = "P1", Location = new Point(0, 5), Size = new Size(60, 30) };
            this.button_erase_p1 = new Button { Name = "button_erase_p1", Text = "X", Location = new Point(65, 5), Size = new Size(30, 30) };
            this.label_inj1 = new Label { Name = "label_inj1", Location = new Point(100, 5), Size = new Size(160, 20) };
            this.SummaryLabel1 = new Label { Name = "SummaryLabel1", Location = new Point(100, 27), Size = new Size(160, 40) };
            this.textBox1 = new TextBox { Name = "textBox1", Location = new Point(265, 5), Size = new Size(210, 24) };
            this.buttonS1 = new Button { Name = "buttonS1", Text = "S/N", Location = new Point(265, 35), Size = new Size(50, 26) };
            this.EncodingCheckBox4 = new CheckBox { Name = "EncodingCheckBox4", Location = new Point(480, 5), Size = new Size(20, 24) };
            this.EncodingPicture4 = new PictureBox { Name = "EncodingPicture4", Location = new Point(505, 5), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Zoom };
            this.label15 = new Label { Name = "label15", Location = new Point(540, 5), Size = new Size(160, 15) };
            this.listBox_test1 = new CheckedListBox { Name = "listBox_test1", Location = new Point(540, 20), Size = new Size(160, 60) };
            this.button_addall1 = new Button { Name = "button_addall1", Text = "+", Location = new Point(705, 5), Size = new Size(60, 35) };
            this.button_removeall1 = new Button { Name = "button_removeall1", Text = "-", Location = new Point(705, 43), Size = new Size(60, 35) };
            this.button_p2 = new Button { Name = "button_p2", Text = "P2", Location = new Point(0, 85), Size = new Size(60, 30) };
            this.button_erase_p2 = new Button { Name = "button_erase_p2", Text = "X", Location = new Point(65, 85), Size = new Size(30, 30) };
            this.label_inj2 = new Label { Name = "label_inj2", Location = new Point(100, 85), Size = new Size(160, 20) };
            this.SummaryLabel2 = new Label { Name = "SummaryLabel2", Location = new Point(100, 107), Size = new Size(160, 40) };
            this.textBox2 = new TextBox { Name = "textBox2", Location = new Point(265, 85), Size = new Size(210, 24) };
            this.buttonS2 = new Button { Name = "buttonS2", Text = "S/N", Location = new Point(265, 115), Size = new Size(50, 26) };
            this.EncodingCheckBox3 = new CheckBox { Name = "EncodingCheckBox3", Location = new Point(480, 85), Size = new Size(20, 24) };
            this.EncodingPicture3 = new PictureBox { Name = "EncodingPicture3", Location = new Point(505, 85), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Zoom };
            this.label16 = new Label { Name = "label16", Location = new Point(540, 85), Size = new Size(160, 15) };
            this.listBox_test2 = new CheckedListBox { Name = "listBox_test2", Location = new Point(540, 100), Size = new Size(160, 60) };
            this.button_addall2 = new Button { Name = "button_addall2", Text = "+", Location = new Point(705, 85), Size = new Size(60, 35) };
            this.button_removeall2 = new Button { Name = "button_removeall2", Text = "-", Location = new Point(705, 123), Size = new Size(60, 35) };
            this.button_p3 = new Button { Name = "button_p3", Text = "P3", Location = new Point(0, 165), Size = new Size(60, 30) };
            this.button_erase_p3 = new Button { Name = "button_erase_p3", Text = "X", Location = new Point(65, 165), Size = new Size(30, 30) };
            this.label_inj3 = new Label { Name = "label_inj3", Location = new Point(100, 165), Size = new Size(160, 20) };
            this.SummaryLabel3 = new Label { Name = "SummaryLabel3", Location = new Point(100, 187), Size = new Size(160, 40) };
            this.textBox3 = new TextBox { Name = "textBox3", Location = new Point(265, 165), Size = new Size(210, 24) };
            this.buttonS3 = new Button { Name = "buttonS3", Text = "S/N", Location = new Point(265, 195), Size = new Size(50, 26) };
            this.EncodingCheckBox5 = new CheckBox { Name = "EncodingCheckBox5", Location = new Point(480, 165), Size = new Size(20, 24) };
            this.EncodingPicture5 = new PictureBox { Name = "EncodingPicture5", Location = new Point(505, 165), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Zoom };
            this.label17 = new Label { Name = "label17", Location = new Point(540, 165), Size = new Size(160, 15) };
            this.listBox_test3 = new CheckedListBox { Name = "listBox_test3", Location = new Point(540, 180), Size = new Size(160, 60) };
            this.button_addall3 = new Button { Name = "button_addall3", Text = "+", Location = new Point(705, 165), Size = new Size(60, 35) };
            this.button_removeall3 = new Button { Name = "button_removeall3", Text = "-", Location = new Point(705, 203), Size = new Size(60, 35) };
            this.button_p4 = new Button { Name = "button_p4", Text = "P4", Location = new Point(0, 245), Size = new Size(60, 30) };
            this.button_erase_p4 = new Button { Name = "button_erase_p4", Text = "X", Location = new Point(65, 245), Size = new Size(30, 30) };
            this.label_inj4 = new Label { Name = "label_inj4", Location = new Point(100, 245), Size = new Size(160, 20) };
            this.SummaryLabel4 = new Label { Name = "SummaryLabel4", Location = new Point(100, 267), Size = new Size(160, 40) };
            this.textBox4 = new TextBox { Name = "textBox4", Location = new Point(265, 245), Size = new Size(210, 24) };
            this.buttonS4 = new Button { Name = "buttonS4", Text = "S/N", Location = new Point(265, 275), Size = new Size(50, 26) };
            this.EncodingCheckBox2 = new CheckBox { Name = "EncodingCheckBox2", Location = new Point(480, 245), Size = new Size(20, 24) };
            this.EncodingPicture2 = new PictureBox { Name = "EncodingPicture2", Location = new Point(505, 245), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Zoom };
            this.label23 = new Label { Name = "label23", Location = new Point(540, 245), Size = new Size(160, 15) };
            this.listBox_test4 = new CheckedListBox { Name = "listBox_test4", Location = new Point(540, 260), Size = new Size(160, 60) };
            this.button_addall4 = new Button { Name = "button_addall4", Text = "+", Location = new Point(705, 245), Size = new Size(60, 35) };
            this.button_removeall4 = new Button { Name = "button_removeall4", Text = "-", Location = new Point(705, 283), Size = new Size(60, 35) };
            this.button_p5 = new Button { Name = "button_p5", Text = "P5", Location = new Point(0, 325), Size = new Size(60, 30) };
            this.button_erase_p5 = new Button { Name = "button_erase_p5", Text = "X", Location = new Point(65, 325), Size = new Size(30, 30) };
            this.label_inj5 = new Label { Name = "label_inj5", Location = new Point(100, 325), Size = new Size(160, 20) };
            this.SummaryLabel5 = new Label { Name = "SummaryLabel5", Location = new Point(100, 347), Size = new Size(160, 40) };
            this.textBox5 = new TextBox { Name = "textBox5", Location = new Point(265, 325), Size = new Size(210, 24) };
            this.buttonS5 = new Button { Name = "buttonS5", Text = "S/N", Location = new Point(265, 355), Size = new Size(50, 26) };
            this.EncodingCheckBox1 = new CheckBox { Name = "EncodingCheckBox1", Location = new Point(480, 325), Size = new Size(20, 24) };
            this.EncodingPicture1 = new PictureBox { Name = "EncodingPicture1", Location = new Point(505, 325), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Zoom };
            this.label25 = new Label { Name = "label25", Location = new Point(540, 325), Size = new Size(160, 15) };
            this.listBox_test5 = new CheckedListBox { Name = "listBox_test5", Location = new Point(540, 340), Size = new Size(160, 60) };
            this.button_addall5 = new Button { Name = "button_addall5", Text = "+", Location = new Point(705, 325), Size = new Size(60, 35) };
            this.button_removeall5 = new Button { Name = "button_removeall5", Text = "-", Location = new Point(705, 363), Size = new Size(60, 35) };
            this.button_p6 = new Button { Name = "button_p6", Text = "P6", Location = new Point(0, 405), Size = new Size(60, 30) };
            this.button_erase_p6 = new Button { Name = "button_erase_p6", Text = "X", Location = new Point(65, 405), Size = new Size(30, 30) };
            this.label_inj6 = new Label { Name = "label_inj6", Location = new Point(100, 405), Size = new Size(160, 20) };
            this.SummaryLabel6 = new Label { Name = "SummaryLabel6", Location = new Point(100, 427), Size = new Size(160, 40) };
            this.textBox6 = new TextBox { Name = "textBox6", Location = new Point(265, 405), Size = new Size(210, 24) };
            this.buttonS6 = new Button { Name = "buttonS6", Text = "S/N", Location = new Point(265, 435), Size = new Size(50, 26) };
            this.EncodingCheckBox6 = new CheckBox { Name = "EncodingCheckBox6", Location = new Point(480, 405), Size = new Size(20, 24) };
            this.EncodingPicture6 = new PictureBox { Name = "EncodingPicture6", Location = new Point(505, 405), Size = new Size(30, 30), BackgroundImageLayout = ImageLayout.Zoom };
            this.label26 = new Label { Name = "label26", Location = new Point(540, 405), Size = new Size(160, 15) };
            this.listBox_test6 = new CheckedListBox { Name = "listBox_test6", Location = new Point(540, 420), Size = new Size(160, 60) };
            this.button_addall6 = new Button { Name = "button_addall6", Text = "+", Location = new Point(705, 405), Size = new Size(60, 35) };
            this.button_removeall6 = new Button { Name = "button_removeall6", Text = "-", Location = new Point(705, 443), Size = new Size(60, 35) };

            // tabPage2: results, chart, progress and start
            this.listView1 = new ListView { Name = "listView1", Location = new Point(10, 10), Size = new Size(560, 380) };
            this.chart1 = new Dundas.Charting.WinControl.Chart { Name = "chart1", Location = new Point(580, 10), Size = new Size(400, 380) };
            this.label_testincorso = new Label { Name = "label_testincorso", Location = new Point(10, 395), Size = new Size(560, 20) };
            this.label_nominal = new Label { Name = "label_nominal", Location = new Point(10, 420), Size = new Size(180, 20) };
            this.label_range = new Label { Name = "label_range", Location = new Point(200, 420), Size = new Size(180, 20) };
            this.label_tempoapertura = new Label { Name = "label_tempoapertura", Location = new Point(390, 420), Size = new Size(180, 20) };
            this.label_oldcode = new Label { Name = "label_oldcode", Location = new Point(10, 445), Size = new Size(275, 20) };
            this.label_newcode = new Label { Name = "label_newcode", Location = new Point(295, 445), Size = new Size(275, 20) };
            this.statusLabel = new Label { Name = "statusLabel", Location = new Point(10, 470), Size = new Size(560, 20) };
            this.progressBar1 = new ProgressBar { Name = "progressBar1", Location = new Point(10, 495), Size = new Size(460, 20) };
            this.label_time = new Label { Name = "label_time", Location = new Point(480, 495), Size = new Size(90, 20) };
            this.button_START_TEST = new Button { Name = "button_START_TEST", Text = "START TEST", Location = new Point(580, 400), Size = new Size(200, 50) };
            this.button_continue = new Button { Name = "button_continue", Text = "CONTINUE", Location = new Point(790, 400), Size = new Size(190, 50), Visible = false };
            Timer testTimer = new Timer(this.components) { Interval = 1000, Enabled = true };

            // tabPage3: labels that only receive Form1's language texts
            this.label52 = new Label { Name = "label52", Location = new Point(10, 10), Size = new Size(300, 20) };
            this.label50 = new Label { Name = "label50", Location = new Point(10, 35), Size = new Size(300, 20) };
            this.label3 = new Label { Name = "label3", Location = new Point(10, 60), Size = new Size(300, 20) };
            this.label49 = new Label { Name = "label49", Location = new Point(10, 85), Size = new Size(300, 20) };
            this.label5 = new Label { Name = "label5", Location = new Point(10, 110), Size = new Size(300, 20) };
            this.label18 = new Label { Name = "label18", Location = new Point(10, 135), Size = new Size(300, 20) };
            this.label21 = new Label { Name = "label21", Location = new Point(10, 160), Size = new Size(300, 20) };
            this.label8 = new Label { Name = "label8", Location = new Point(10, 185), Size = new Size(300, 20) };
            this.label13 = new Label { Name = "label13", Location = new Point(10, 210), Size = new Size(300, 20) };
            this.label22 = new Label { Name = "label22", Location = new Point(10, 235), Size = new Size(300, 20) };
            this.label24 = new Label { Name = "label24", Location = new Point(10, 260), Size = new Size(300, 20) };

            // tabPageCoding: per slot the unit, the response-time slider, the percentage and three presets
            this.label_c1 = new Label { Name = "label_c1", Location = new Point(10, 10), Size = new Size(80, 20) };
            this.trackBar1 = new TrackBar { Name = "trackBar1", Location = new Point(100, 10), Size = new Size(300, 45) };
            this.label_p1 = new Label { Name = "label_p1", Location = new Point(410, 10), Size = new Size(60, 20) };
            this.buttonInj1 = new Button { Name = "buttonInj1", Text = "A", Location = new Point(480, 10), Size = new Size(60, 30) };
            this.buttonInj2 = new Button { Name = "buttonInj2", Text = "B", Location = new Point(545, 10), Size = new Size(60, 30) };
            this.buttonInj3 = new Button { Name = "buttonInj3", Text = "C", Location = new Point(610, 10), Size = new Size(60, 30) };
            this.label_c2 = new Label { Name = "label_c2", Location = new Point(10, 80), Size = new Size(80, 20) };
            this.trackBar2 = new TrackBar { Name = "trackBar2", Location = new Point(100, 80), Size = new Size(300, 45) };
            this.label_p2 = new Label { Name = "label_p2", Location = new Point(410, 80), Size = new Size(60, 20) };
            this.buttonInj4 = new Button { Name = "buttonInj4", Text = "A", Location = new Point(480, 80), Size = new Size(60, 30) };
            this.buttonInj5 = new Button { Name = "buttonInj5", Text = "B", Location = new Point(545, 80), Size = new Size(60, 30) };
            this.buttonInj6 = new Button { Name = "buttonInj6", Text = "C", Location = new Point(610, 80), Size = new Size(60, 30) };
            this.label_c3 = new Label { Name = "label_c3", Location = new Point(10, 150), Size = new Size(80, 20) };
            this.trackBar3 = new TrackBar { Name = "trackBar3", Location = new Point(100, 150), Size = new Size(300, 45) };
            this.label_p3 = new Label { Name = "label_p3", Location = new Point(410, 150), Size = new Size(60, 20) };
            this.buttonCoding1 = new Button { Name = "buttonCoding1", Text = "A", Location = new Point(480, 150), Size = new Size(60, 30) };
            this.buttonCoding2 = new Button { Name = "buttonCoding2", Text = "B", Location = new Point(545, 150), Size = new Size(60, 30) };
            this.buttonCoding3 = new Button { Name = "buttonCoding3", Text = "C", Location = new Point(610, 150), Size = new Size(60, 30) };
            this.label_c4 = new Label { Name = "label_c4", Location = new Point(10, 220), Size = new Size(80, 20) };
            this.trackBar4 = new TrackBar { Name = "trackBar4", Location = new Point(100, 220), Size = new Size(300, 45) };
            this.label_p4 = new Label { Name = "label_p4", Location = new Point(410, 220), Size = new Size(60, 20) };
            this.buttonCoding4 = new Button { Name = "buttonCoding4", Text = "A", Location = new Point(480, 220), Size = new Size(60, 30) };
            this.buttonCoding5 = new Button { Name = "buttonCoding5", Text = "B", Location = new Point(545, 220), Size = new Size(60, 30) };
            this.buttonCoding6 = new Button { Name = "buttonCoding6", Text = "C", Location = new Point(610, 220), Size = new Size(60, 30) };
            this.label_c5 = new Label { Name = "label_c5", Location = new Point(10, 290), Size = new Size(80, 20) };
            this.trackBar5 = new TrackBar { Name = "trackBar5", Location = new Point(100, 290), Size = new Size(300, 45) };
            this.label_p5 = new Label { Name = "label_p5", Location = new Point(410, 290), Size = new Size(60, 20) };
            this.buttonPoint1 = new Button { Name = "buttonPoint1", Text = "A", Location = new Point(480, 290), Size = new Size(60, 30) };
            this.buttonPoint2 = new Button { Name = "buttonPoint2", Text = "B", Location = new Point(545, 290), Size = new Size(60, 30) };
            this.buttonPoint3 = new Button { Name = "buttonPoint3", Text = "C", Location = new Point(610, 290), Size = new Size(60, 30) };
            this.label_c6 = new Label { Name = "label_c6", Location = new Point(10, 360), Size = new Size(80, 20) };
            this.trackBar6 = new TrackBar { Name = "trackBar6", Location = new Point(100, 360), Size = new Size(300, 45) };
            this.label_p6 = new Label { Name = "label_p6", Location = new Point(410, 360), Size = new Size(60, 20) };
            this.buttonPoint4 = new Button { Name = "buttonPoint4", Text = "A", Location = new Point(480, 360), Size = new Size(60, 30) };
            this.buttonPoint5 = new Button { Name = "buttonPoint5", Text = "B", Location = new Point(545, 360), Size = new Size(60, 30) };
            this.buttonPoint6 = new Button { Name = "buttonPoint6", Text = "C", Location = new Point(610, 360), Size = new Size(60, 30) };

            this.chart1.ChartAreas.Add(StringVault.GetString(65166));
            this.testPanel.Controls.AddRange(new Control[] {
                this.button_p1, this.button_erase_p1, this.label_inj1, this.SummaryLabel1, this.textBox1, this.buttonS1,
                this.EncodingCheckBox4, this.EncodingPicture4, this.label15, this.listBox_test1, this.button_addall1,
                this.button_removeall1, this.button_p2, this.button_erase_p2, this.label_inj2, this.SummaryLabel2,
                this.textBox2, this.buttonS2, this.EncodingCheckBox3, this.EncodingPicture3, this.label16,
                this.listBox_test2, this.button_addall2, this.button_removeall2, this.button_p3, this.button_erase_p3,
                this.label_inj3, this.SummaryLabel3, this.textBox3, this.buttonS3, this.EncodingCheckBox5,
                this.EncodingPicture5, this.label17, this.listBox_test3, this.button_addall3, this.button_removeall3,
                this.button_p4, this.button_erase_p4, this.label_inj4, this.SummaryLabel4, this.textBox4, this.buttonS4,
                this.EncodingCheckBox2, this.EncodingPicture2, this.label23, this.listBox_test4, this.button_addall4,
                this.button_removeall4, this.button_p5, this.button_erase_p5, this.label_inj5, this.SummaryLabel5,
                this.textBox5, this.buttonS5, this.EncodingCheckBox1, this.EncodingPicture1, this.label25,
                this.listBox_test5, this.button_addall5, this.button_removeall5, this.button_p6, this.button_erase_p6,
                this.label_inj6, this.SummaryLabel6, this.textBox6, this.buttonS6, this.EncodingCheckBox6,
                this.EncodingPicture6, this.label26, this.listBox_test6, this.button_addall6, this.button_removeall6 });
            this.tabPage1.Controls.AddRange(new Control[] {
                this.CodeComboBox, this.textBox_inj, this.InjectorListBox, this.InjectorImageBox, this.ReleaseLabel,
                this.InjectorTypeLabel, this.PilotReleaseLabel, this.label2, this.testPanel, this.button_last,
                this.label7 });
            this.tabPage2.Controls.AddRange(new Control[] {
                this.listView1, this.chart1, this.label_testincorso, this.label_nominal, this.label_range,
                this.label_tempoapertura, this.label_oldcode, this.label_newcode, this.statusLabel, this.progressBar1,
                this.label_time, this.button_START_TEST, this.button_continue });
            this.tabPage3.Controls.AddRange(new Control[] {
                this.label52, this.label50, this.label3, this.label49, this.label5, this.label18, this.label21,
                this.label8, this.label13, this.label22, this.label24 });
            this.tabPageCoding.Controls.AddRange(new Control[] {
                this.label_c1, this.trackBar1, this.label_p1, this.buttonInj1, this.buttonInj2, this.buttonInj3,
                this.label_c2, this.trackBar2, this.label_p2, this.buttonInj4, this.buttonInj5, this.buttonInj6,
                this.label_c3, this.trackBar3, this.label_p3, this.buttonCoding1, this.buttonCoding2,
                this.buttonCoding3, this.label_c4, this.trackBar4, this.label_p4, this.buttonCoding4,
                this.buttonCoding5, this.buttonCoding6, this.label_c5, this.trackBar5, this.label_p5, this.buttonPoint1,
                this.buttonPoint2, this.buttonPoint3, this.label_c6, this.trackBar6, this.label_p6, this.buttonPoint4,
                this.buttonPoint5, this.buttonPoint6 });
            this.tabControl.TabPages.AddRange(new TabPage[] { this.tabPage1, this.tabPage2, this.tabPage3, this.tabPageCoding });
            this.panel_main.Controls.Add(this.tabControl);

            this.CodeComboBox.SelectedIndexChanged += new EventHandler(this.RefreshFileList);
            this.InjectorListBox.SelectedIndexChanged += new EventHandler(this.OpenInjectorFile);
            this.textBox_inj.TextChanged += new EventHandler(this.SelectInjectorItemByText);
            this.button_last.Click += new EventHandler(this.OnTestStateChanged);
            this.button_p1.Click += new EventHandler(this.HandleInjectorSlot1Click);
            this.button_erase_p1.Click += new EventHandler(this.UpdateTestControls);
            this.textBox1.Click += new EventHandler(this.ValidateCode1);
            this.buttonS1.Click += new EventHandler(this.OpenSerialInput4);
            this.EncodingCheckBox4.Click += new EventHandler(this.OnCheckBox1CodeClick);
            this.EncodingPicture4.Click += new EventHandler(this.OnInjector4Clicked);
            this.EncodingPicture4.DoubleClick += new EventHandler(this.ToggleEncoding4);
            this.button_addall1.Click += new EventHandler(this.RefreshTestList1);
            this.button_removeall1.Click += new EventHandler(this.ApplyTestList1);
            this.button_p2.Click += new EventHandler(this.HandleInjectorSlot2Click);
            this.button_erase_p2.Click += new EventHandler(this.HandleInjector2Reset);
            this.textBox2.Click += new EventHandler(this.ValidateCode2);
            this.buttonS2.Click += new EventHandler(this.OpenSerialInput1);
            this.EncodingCheckBox3.Click += new EventHandler(this.OnCheckBox2CodeClick);
            this.EncodingPicture3.Click += new EventHandler(this.OnInjector1Clicked);
            this.EncodingPicture3.DoubleClick += new EventHandler(this.ToggleEncoding3);
            this.button_addall2.Click += new EventHandler(this.RefreshTestList2);
            this.button_removeall2.Click += new EventHandler(this.ApplyTestList2);
            this.button_p3.Click += new EventHandler(this.HandleInjectorSlot3Click);
            this.button_erase_p3.Click += new EventHandler(this.HandleInjector3Reset);
            this.textBox3.Click += new EventHandler(this.ValidateCode3);
            this.buttonS3.Click += new EventHandler(this.OpenSerialInput5);
            this.EncodingCheckBox5.Click += new EventHandler(this.OnCode3Validate);
            this.EncodingPicture5.Click += new EventHandler(this.OnInjector5Clicked);
            this.EncodingPicture5.DoubleClick += new EventHandler(this.ToggleEncoding5);
            this.button_addall3.Click += new EventHandler(this.RefreshTestList3);
            this.button_removeall3.Click += new EventHandler(this.ApplyTestList3);
            this.button_p4.Click += new EventHandler(this.HandleInjectorSlot4Click);
            this.button_erase_p4.Click += new EventHandler(this.HandleInjector4Reset);
            this.textBox4.Click += new EventHandler(this.ValidateCode4);
            this.buttonS4.Click += new EventHandler(this.OpenSerialInput6);
            this.EncodingCheckBox2.Click += new EventHandler(this.OnCode4Validate);
            this.EncodingPicture2.Click += new EventHandler(this.OnInjector6Clicked);
            this.EncodingPicture2.DoubleClick += new EventHandler(this.ToggleEncoding2);
            this.button_addall4.Click += new EventHandler(this.RefreshTestList4);
            this.button_removeall4.Click += new EventHandler(this.ApplyTestList4);
            this.button_p5.Click += new EventHandler(this.HandleInjectorSlot5Click);
            this.button_erase_p5.Click += new EventHandler(this.HandleInjector5Reset);
            this.textBox5.Click += new EventHandler(this.ValidateCode5);
            this.buttonS5.Click += new EventHandler(this.OpenSerialInput7);
            this.EncodingCheckBox1.Click += new EventHandler(this.OnCode5Validate);
            this.EncodingPicture1.Click += new EventHandler(this.OnInjector7Clicked);
            this.EncodingPicture1.DoubleClick += new EventHandler(this.ToggleEncoding1);
            this.button_addall5.Click += new EventHandler(this.RefreshTestList5);
            this.button_removeall5.Click += new EventHandler(this.ApplyTestList5);
            this.button_p6.Click += new EventHandler(this.HandleInjectorSlot6Click);
            this.button_erase_p6.Click += new EventHandler(this.HandleInjector6Reset);
            this.textBox6.Click += new EventHandler(this.ValidateCode6);
            this.buttonS6.Click += new EventHandler(this.OpenSerialInput8);
            this.EncodingCheckBox6.Click += new EventHandler(this.OnCode6Validate);
            this.EncodingPicture6.Click += new EventHandler(this.OnInjector8Clicked);
            this.EncodingPicture6.DoubleClick += new EventHandler(this.ToggleEncoding6);
            this.button_addall6.Click += new EventHandler(this.RefreshTestList6);
            this.button_removeall6.Click += new EventHandler(this.ApplyTestList6);
            this.button_START_TEST.Click += new EventHandler(this.OnStartTestClicked);
            this.button_continue.Click += new EventHandler(this.OnProceedTestChanged);
            testTimer.Tick += new EventHandler(this.OnTestTick);
            this.buttonInj1.Click += new EventHandler(this.SyncTrackBar1WithLabel);
            this.buttonInj2.Click += new EventHandler(this.SyncTrackBar1WithLabelVariantB);
            this.buttonInj3.Click += new EventHandler(this.SyncTrackBar1WithLabelVariantC);
            this.trackBar1.MouseUp += new MouseEventHandler(this.RefreshTrackBar1);
            this.buttonInj4.Click += new EventHandler(this.SyncTrackBar2WithLabel);
            this.buttonInj5.Click += new EventHandler(this.SyncTrackBar2WithLabelVariantB);
            this.buttonInj6.Click += new EventHandler(this.SyncTrackBar2WithLabelVariantC);
            this.trackBar2.MouseUp += new MouseEventHandler(this.RefreshTrackBar2);
            this.buttonCoding1.Click += new EventHandler(this.SyncTrackBar3WithLabel);
            this.buttonCoding2.Click += new EventHandler(this.SyncTrackBar3WithLabelVariantB);
            this.buttonCoding3.Click += new EventHandler(this.SyncTrackBar3WithLabelVariantC);
            this.trackBar3.MouseUp += new MouseEventHandler(this.RefreshTrackBar3);
            this.buttonCoding4.Click += new EventHandler(this.SyncTrackBar4WithLabel);
            this.buttonCoding5.Click += new EventHandler(this.SyncTrackBar4WithLabelVariantB);
            this.buttonCoding6.Click += new EventHandler(this.SyncTrackBar4WithLabelVariantC);
            this.trackBar4.MouseUp += new MouseEventHandler(this.RefreshTrackBar4);
            this.buttonPoint1.Click += new EventHandler(this.SyncTrackBar5WithLabel);
            this.buttonPoint2.Click += new EventHandler(this.SyncTrackBar5WithLabelVariantB);
            this.buttonPoint3.Click += new EventHandler(this.SyncTrackBar5WithLabelVariantC);
            this.trackBar5.MouseUp += new MouseEventHandler(this.RefreshTrackBar5);
            this.buttonPoint4.Click += new EventHandler(this.SyncTrackBar6WithLabel);
            this.buttonPoint5.Click += new EventHandler(this.SyncTrackBar6WithLabelVariantB);
            this.buttonPoint6.Click += new EventHandler(this.SyncTrackBar6WithLabelVariantC);
            this.trackBar6.MouseUp += new MouseEventHandler(this.RefreshTrackBar6);
            this.chart1.ContextMenuStrip = new ContextMenuStrip(this.components);
            this.chart1.ContextMenuStrip.Items.Add("POINT", null, new EventHandler(this.OnSeriesTypeOne));
            this.chart1.ContextMenuStrip.Items.Add("BUBBLE", null, new EventHandler(this.OnSeriesTypeTwo));
            this.chart1.ContextMenuStrip.Items.Add("LINE", null, new EventHandler(this.OnSeriesTypeThree));
            this.chart1.ContextMenuStrip.Items.Add("STACKED COLUMN", null, new EventHandler(this.OnSeriesTypeFour));
            this.chart1.ContextMenuStrip.Items.Add("3D", null, new EventHandler(this.OnArea3DEnabled));
            this.chart1.ContextMenuStrip.Items.Add("2D", null, new EventHandler(this.OnArea3DDisabled));
            this.chart1.ContextMenuStrip.Items.Add("X +", null, new EventHandler(this.RotateChartXUp));
            this.chart1.ContextMenuStrip.Items.Add("X -", null, new EventHandler(this.RotateChartXDown));
            this.chart1.ContextMenuStrip.Items.Add("Y +", null, new EventHandler(this.RotateChartYUp));
            this.chart1.ContextMenuStrip.Items.Add("Y -", null, new EventHandler(this.RotateChartYDown));

            this.ClientSize = new Size(1000, 620);
            this.Controls.Add(this.panel_main);
            this.Name = "FormTestIniettore";
            this.Text = "FormTestIniettore";
        }

        private bool RunInjectorTest(string segment) {
            float c3i_dirigiTemp = 0;
            bool continua = true;
            bool codificaSpeciale = false;

            segment = ExtractSegment(segment);

            // ---- Aggiusta Codifica ----
            if (this.STEP_ATTUALE == 0)
            {

                // ---- Correct CoderCorrection ----
                {
                    if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] < this.ottimalemin)
                    {
                        this.animazione_correzione = "+";
                        switch (segment)
                        {

                            case "P1_I":
                                c3i_dirigiTemp = (int)this.c3i_P1_positivo;
                                break;
                            case "P2_L":
                                c3i_dirigiTemp = (int)this.c3i_P2_positivo;
                                codificaSpeciale = true;
                                break;
                            case "P3_L":
                                c3i_dirigiTemp = (int)this.c3i_P3_positivo;
                                codificaSpeciale = true;
                                break;
                            case "P4_L":
                                c3i_dirigiTemp = (int)this.c3i_P4_positivo;
                                break;
                            case "P5_L":
                                c3i_dirigiTemp = (int)this.c3i_P5_positivo;
                                break;
                            case "P6_L":
                                c3i_dirigiTemp = (int)this.c3i_P6_positivo;
                                break;
                            case "P7_L":
                                c3i_dirigiTemp = (int)this.c3i_P7_positivo;
                                break;
                            case "P8_L":
                                c3i_dirigiTemp = (int)this.c3i_P8_positivo;
                                break;
                            case "P9_R":
                                c3i_dirigiTemp = (int)this.c3i_P9_positivo;
                                codificaSpeciale = true;
                                break;
                            case "P10_R":
                                c3i_dirigiTemp = (int)this.c3i_P10_positivo;
                                break;
                            case "P11_R":
                                c3i_dirigiTemp = (int)this.c3i_P11_positivo;
                                break;
                            case "P12_R":
                                c3i_dirigiTemp = (int)this.c3i_P12_positivo;
                                break;
                            case "P13_R":
                                c3i_dirigiTemp = (int)this.c3i_P13_positivo;
                                break;
                            case "P14_R":
                                c3i_dirigiTemp = (int)this.c3i_P14_positivo;
                                break;
                            case "P15_R":
                                c3i_dirigiTemp = (int)this.c3i_P15_positivo;
                                codificaSpeciale = true;
                                break;
                        }
                        Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection = (int)c3i_dirigiTemp;
                        if (codificaSpeciale)
                        {

                            if (segment == "P3_L")
                            {
                                this.CORREZIONE_OFFSET = this.granularita;// aggiorno il valore da sommare alla codifica
                            }
                            else
                            {
                                if (segment == "P9_R")
                                {

                                    this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_normale);// 
                                }
                                else
                                {
                                    this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_piezo);// 
                                }
                            }
                        }
                        else
                        {
                            this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_normale);// 
                        }
                    }
                    if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] > this.ottimalemax)
                    {
                        this.animazione_correzione = "-";
                        switch (segment)
                        {

                            case "P1_I":
                                c3i_dirigiTemp = (int)this.c3i_P1_negativo;
                                break;
                            case "P2_L":
                                c3i_dirigiTemp = (int)this.c3i_P2_negativo;
                                codificaSpeciale = true;
                                break;
                            case "P3_L":
                                c3i_dirigiTemp = (int)this.c3i_P3_negativo;
                                codificaSpeciale = true;
                                break;
                            case "P4_L":
                                c3i_dirigiTemp = (int)this.c3i_P4_negativo;
                                break;
                            case "P5_L":
                                c3i_dirigiTemp = (int)this.c3i_P5_negativo;
                                break;
                            case "P6_L":
                                c3i_dirigiTemp = (int)this.c3i_P6_negativo;
                                break;
                            case "P7_L":
                                c3i_dirigiTemp = (int)this.c3i_P7_negativo;
                                break;
                            case "P8_L":
                                c3i_dirigiTemp = (int)this.c3i_P8_negativo;
                                break;
                            case "P9_R":
                                c3i_dirigiTemp = (int)this.c3i_P9_negativo;
                                codificaSpeciale = true;
                                break;
                            case "P10_R":
                                c3i_dirigiTemp = (int)this.c3i_P10_negativo;
                                break;
                            case "P11_R":
                                c3i_dirigiTemp = (int)this.c3i_P11_negativo;
                                break;
                            case "P12_R":
                                c3i_dirigiTemp = (int)this.c3i_P12_negativo;
                                break;
                            case "P13_R":
                                c3i_dirigiTemp = (int)this.c3i_P13_negativo;
                                break;
                            case "P14_R":
                                c3i_dirigiTemp = (int)this.c3i_P14_negativo;
                                break;
                            case "P15_R":
                                c3i_dirigiTemp = (int)this.c3i_P15_negativo;
                                codificaSpeciale = true;
                                break;
                        }
                        Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection = (int)c3i_dirigiTemp;
                        if (codificaSpeciale)
                        {
                            if (segment == "P3_L")
                            {
                                this.CORREZIONE_OFFSET = this.granularita;// aggiorno il valore da sommare alla codifica
                            }
                            else
                            {
                                if (segment == "P9_R")
                                {
                                    this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_normale);// 
                                }
                                else
                                {
                                    this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_piezo);// 
                                }
                            }
                        }
                        else
                        {
                            this.CORREZIONE_OFFSET = (int)Math.Ceiling(c3i_dirigiTemp / sncf_normale);// 
                        }
                        this.CORREZIONE_OFFSET = this.CORREZIONE_OFFSET * -1;
                    }
                }
            }

            // ---- elaborazione correzione codice ----
            else
            {
                // ---- Correct CoderCorrection ----
                if ((flowTable[this.STEP_ATTUALE] > flowTable[this.STEP_ATTUALE - 1]) && (limitValues[this.STEP_ATTUALE] < limitValues[this.STEP_ATTUALE - 1]) || (limitValues[this.STEP_ATTUALE] < 0.1))
                {
                    this.CORREZIONE_OFFSET = flowTable[this.STEP_ATTUALE] + 1;
                    Form1.PrintLog("Forced CoderCorrection");
                }
                else
                {
                    double interpolatedOffset = FlowCalculator.qf(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow, limitValues[this.STEP_ATTUALE - 1], limitValues[this.STEP_ATTUALE], flowTable[this.STEP_ATTUALE - 1], flowTable[this.STEP_ATTUALE]);

                    this.CORREZIONE_OFFSET = (int)(Math.Ceiling(interpolatedOffset));

                    Form1.PrintLogReserved("Flow: " + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow + " " + limitValues[this.STEP_ATTUALE - 1] + " " + limitValues[this.STEP_ATTUALE] + " " + flowTable[this.STEP_ATTUALE - 1] + " " + flowTable[this.STEP_ATTUALE] + " Calculated CoderCorrection: " + this.CORREZIONE_OFFSET);
                }
                //De-allargamento
                int offsetMagnitude = 0;
                int currentMagnitude = 0;
                if (this.CORREZIONE_OFFSET < 0)
                {
                    offsetMagnitude = this.CORREZIONE_OFFSET * -1;
                    currentMagnitude = this.CORREZIONE_ATTUALE * -1;
                }
                else
                {
                    offsetMagnitude = this.CORREZIONE_OFFSET;
                    currentMagnitude = this.CORREZIONE_ATTUALE;
                }
                if (offsetMagnitude > Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MaxCorrection || this.STEP_ATTUALE >= 8)
                {
                    if (this.STEP_ATTUALE >= 8) continua = false; // Termina il test se ci vogliono più di 8 step
                    else
                    {
                        if (currentMagnitude == Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MaxCorrection)
                        {
                            continua = false;
                        }
                        else
                        {
                            if (this.CORREZIONE_OFFSET < 0)
                            {
                                this.CORREZIONE_OFFSET = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MaxCorrection;
                                this.CORREZIONE_OFFSET = this.CORREZIONE_OFFSET * -1;
                            }
                            else
                            {
                                this.CORREZIONE_OFFSET = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MaxCorrection;
                            }
                        }
                    }
                }
            }

            if (continua)
            {
                this.STEP_ATTUALE = this.STEP_ATTUALE + 1;
                this.stato_test[this.INDICE_TEST] = "Running";

                // ---- Total Correction ----
                Form1.PrintLogReserved("Coding" + segment + " Correction: " + this.CORREZIONE_OFFSET.ToString());
                if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] < this.ottimalemin)
                {
                    this.CORREZIONE_ATTUALE = this.CORREZIONE_OFFSET;
                    this.animazione_correzione = "+";
                    RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
                }
                if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] > this.ottimalemax)
                {
                    this.CORREZIONE_ATTUALE = this.CORREZIONE_OFFSET;
                    this.animazione_correzione = "-";
                }
                return continua;
            }

            // ---- End string ----
            Form1.PrintLog("Correction limit reached");
            listView1.Items[this.INDICE_TEST].SubItems[4].Text = "Failed";
            this.stato_test[this.INDICE_TEST] = "Failed";
            CODING_IMPOSSIBLE[this.INIETTORE_DA_TESTARE] = true;
            listView1.Items[this.INDICE_TEST].BackColor = System.Drawing.Color.LightSkyBlue;
            listView1.Items[this.INDICE_TEST].SubItems[2].Text = this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].ToString("N2");
            Form1.PrintLog("Out Of Set in " + listView1.Items[this.INDICE_TEST].SubItems[2].Text);
            SaveTestRecord((listView1.Items[this.INDICE_TEST].SubItems[1].Text),
                (this.sogliamin.ToString("N2") + " - " + this.sogliamax.ToString("N2")),
                this.portate_rilevate, "Failed", Form1.datatest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].codifica);
            StoreCorrection(segment);
            this.STEP_ATTUALE = 0;
            RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
            this.procedi_col_test = false;
            return continua;
        }

        /// <summary>
        /// Calcola i limiti della portata ottimale rispetto a quella dichiarata
        /// </summary>
        private void SetOptimalFlowBounds()
        {
            // Definisce il margine di errore consentito rispetto al nominale
            this.ottimalemin = ((Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].FlowRange / 10) * Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow);
            // Applica una tara alla portata minore
            this.ottimalemin = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow - this.ottimalemin;
            // Definisce il margine di errore consentito rispetto al nominale
            this.ottimalemax = ((Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].FlowRange / 10) * Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow);
            // Applica una tara alla portata maggiore
            this.ottimalemax = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow + this.ottimalemax;
        }

        /// <summary>
        /// Ruota il grafico tridimensionale sull'asse X
        /// </summary>
        private void RotateChartXUp(object sender, EventArgs e)
        {
            bool test_pause;
            test_pause = this.chart1.Visible;

            while (test_pause == true)
            {
                if (((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.XAngle + 10 <= 115)
                {
                    ((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.XAngle += 10;
                }
                break;
            }
        }

        /// <summary>
        /// Ruota il grafico tridimensionale sull'asse X
        /// </summary>
        private void RotateChartXDown(object sender, EventArgs e)
        {
            bool test_pause;
            test_pause = this.chart1.Visible;

            while (test_pause == true)
            {
                if (((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.XAngle - 10 >= 0)
                {
                    ((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.XAngle -= 10;
                }
                break;
            }
        }

        /// <summary>
        /// Ruota il grafico tridimensionale sull'asse Y
        /// </summary>
        private void RotateChartYUp(object sender, EventArgs e)
        {
            bool test_pause;
            test_pause = this.chart1.Visible;

            while (test_pause == true)
            {
                if (((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.YAngle + 10 <= 115)
                {
                    ((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.YAngle += 10;
                }
                break;
            }
        }

        /// <summary>
        /// Ruota il grafico tridimensionale sull'asse Y
        /// </summary>
        private void RotateChartYDown(object sender, EventArgs e)
        {
            bool test_pause;
            test_pause = this.chart1.Visible;

            while (test_pause == true)
            {
                if (((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.YAngle - 10 >= 0)
                {
                    ((Dundas.Charting.WinControl.ChartArea3D)this.chart1.ChartAreas[0]).Area3DStyle.YAngle -= 10;
                }
                break;
            }
        }

        /// <summary>
        /// Canella un singolo report
        /// </summary>
        public void cancella_report_singolo(string P)
        {
            this.conn.Open();
            OleDbCommand eliminare_dawrExecute1 = new OleDbCommand("DELETE FROM dawrExecute1 WHERE idexec = ? and dsthdr = 'I' and recty = 'D'", this.conn);
            eliminare_dawrExecute1.Parameters.AddWithValue("idexec", Convert.ToInt32(P));
            eliminare_dawrExecute1.ExecuteNonQuery();
            TEMPO_RISPOSTA_RILEVATO[Convert.ToInt32(P)] = 0;
            this.conn.Close();
        }

        /// <summary>
        /// Cancella tutti i report
        /// </summary>
        public void cancella_reports()
        {
            this.conn.Open();
            OleDbCommand eliminare_dawrExecute1 = new OleDbCommand("DELETE FROM dawrExecute1 WHERE recty = 'D' and dsthdr = 'I'", this.conn);
            eliminare_dawrExecute1.ExecuteNonQuery();
            this.conn.Close();
        }
    }
}
