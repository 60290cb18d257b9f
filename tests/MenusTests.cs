// The main window's menu items and panels, clicked on the window built behind the licence gate
// (Bench.Main). Modal windows (the login form, the information boxes) are answered by a timer. Form1's state is
// static and shared: every test puts back what it changes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using ZALVOTRA;

public class MenusTests
{
    readonly Form1 main;
    readonly string settings = Application.StartupPath + StringTable.cva(59656);

    public MenusTests()
    {
        Bench.ShipData();
        main = Bench.Main;
    }

    void Click(string item) { Bench.Get<ToolStripMenuItem>(main, item).PerformClick(); }

    Control PanelMain { get { return Bench.Get<Panel>(main, "panel_main"); } }

    // Runs a call that opens a modal window, which answer closes; the test gets back the window's title and text
    // (null when no modal window opened).
    static string Modal(Action call, Action<Form> answer)
    {
        var form = Bench.WithDialogs(call, answer).FirstOrDefault();
        if (form == null) return null;
        var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        return form.Text + "|" + (text != null ? text.GetValue(form) : string.Join("|", form.Controls.Cast<Control>().Select(c => c.Text)));
    }

    // Puts back the named static fields of Form1 after the test
    static Action Keep(params string[] names)
    {
        var saved = names.Select(n => Bench.Get<object>(typeof(Form1), n)).ToArray();
        return () => { for (int i = 0; i < names.Length; i++) Bench.Set(typeof(Form1), names[i], saved[i]); };
    }

    // The settings file as the start reads it: the test's lines in place of the shipped ones, put back after
    Action Settings(params string[] lines)
    {
        var shipped = File.ReadAllBytes(settings);
        var restore = Keep("SERIAL", "LINGUA", "ZRDS", "PiezoBoardChannel", "MACHINE", "IP_Address", "PortNumber",
            "MAC_Address", "KSPEED", "KRDS", "ZTEMP", "KTEMP", "ZT2", "KT2", "ZT3", "KT3", "DEFAULT_GRADI", "MIN_TEMP_TEST",
            "datipompa", "KP_TP", "ZP_TP", "KP_IP", "IP_IP", "SOGLIA_RAFFREDDAMENTO_LO", "SOGLIA_RAFFREDDAMENTO_HI",
            "COOLING_PRESSURE", "COOLING_PULSETIME", "KDivisor", "MAX_SPEED", "PUMP_BACKFLOW", "DELTAT_CLASSICO",
            "bench_evolution", "SENSORE_PRESSIONE_POMPA_INTERNA", "SENSORE_PRESSIONE_POMPA_INPUT", "INVERTER_UTILIZZATO",
            "com_impulsatore", "impulsatore", "LOGIN");
        if (lines.Length > 0) File.WriteAllLines(settings, lines);
        return () => { File.WriteAllBytes(settings, shipped); restore(); };
    }

    [Fact]
    public void LoginMenusLogInTheChosenUserOnOkOnly()
    {
        var restore = Keep("LOGIN", "cambiauser");
        try
        {
            Form1.LOGIN = "";
            Form1.cambiauser = false;
            // Cancel refuses the login: nothing changes
            string shown = Modal(() => Click("menuItemExtra1"), f => ((Button)f.CancelButton).PerformClick());
            Assert.Equal("LOGIN|" + StringTable.GetString(55596) + "|OK|CANCEL", shown);
            Assert.Equal("", Form1.LOGIN);
            Assert.False(Form1.cambiauser);
            // OK logs the user in, and the next second tick updates the menus (UpdateMenuAccess)
            Modal(() => Click("menuItemExtra8"), f => ((Button)f.AcceptButton).PerformClick());
            Assert.Equal(StringTable.GetString(55609), Form1.LOGIN);
            Assert.True(Form1.cambiauser);
            Form1.cambiauser = false;
            // The user change goes back to the default user
            Click("menuItemExtra10");
            Assert.Equal(StringTable.GetString(55591), Form1.LOGIN);
            Assert.True(Form1.cambiauser);
        }
        finally { restore(); }
    }

    [Fact]
    public void MenuAccessFollowsTheLogin()
    {
        var restore = Keep("LOGIN");
        var calibration = Bench.Get<ToolStripMenuItem>(main, "loginMenuItem");
        var simulator = Bench.Get<ToolStripMenuItem>(main, "SimulatorMenuItem");
        try
        {
            Form1.LOGIN = StringVault.GetString(65316);
            Bench.Call(main, "UpdateMenuAccess");
            Assert.True(calibration.Enabled && simulator.Enabled);
            // This login loses the simulator only
            Form1.LOGIN = StringVault.GetString(65324);
            Bench.Call(main, "UpdateMenuAccess");
            Assert.True(calibration.Enabled);
            Assert.False(simulator.Enabled);
            // Any other login is refused both
            Form1.LOGIN = StringVault.GetString(65316) + "X";
            Bench.Call(main, "UpdateMenuAccess");
            Assert.False(calibration.Enabled || simulator.Enabled);
        }
        finally { restore(); calibration.Enabled = simulator.Enabled = true; }
    }

    [Fact]
    public void LicencePanelShowsTheLicenceWithExpiredDatesRed()
    {
        var restore = Keep("LICENZA_DATA", "LICENZA_C3I", "Realdatetime", "LICENZA_MATRICOLA", "injectorList");
        var panel = Form1.formlicense;
        try
        {
            Bench.Call(main, "LoadHardwareInfo", "");
            Form1.Realdatetime = DateTime.Now;
            Form1.LICENZA_DATA = DateTime.Today.AddDays(-1);
            Form1.LICENZA_C3I = DateTime.Today.AddDays(30);
            Form1.LICENZA_MATRICOLA = "TEST-0001";
            Bench.Set(typeof(Form1), "injectorList", new InjectorList { inj1 = "INJ-A", inj3 = "INJ-C" });
            panel.label_license.ForeColor = panel.label_c3i.ForeColor = System.Drawing.Color.White;
            panel.listBox_inj.Items.Clear();
            Click("menuItemExtra9");
            Assert.Same(PanelMain, panel.panel1.Parent);
            Assert.Equal(DateTime.Today.AddDays(-1).ToShortDateString(), panel.label_license.Text);
            Assert.Equal(System.Drawing.Color.OrangeRed, panel.label_license.ForeColor);
            Assert.Equal(DateTime.Today.AddDays(30).ToShortDateString(), panel.label_c3i.Text);
            Assert.Equal(System.Drawing.Color.White, panel.label_c3i.ForeColor);
            Assert.Equal("TEST-0001", panel.label_serial.Text);
            Assert.Equal(new object[] { "INJ-A", "INJ-C" }, panel.listBox_inj.Items.Cast<object>());
            Click("menuItemExtra9");
            Assert.Same(panel, panel.panel1.Parent);
        }
        finally { restore(); panel.panel1.Parent = panel; }
    }

    // The commands the program sends go out through HandleIncomingMessage, which tracks their states; the
    // board link itself is not needed here (no LAN link, main board).
    Action NoBoardLink()
    {
        var restore = Keep("HW_LL_BRD", "COMUNICA_VIA_LAN");
        Form1.HW_LL_BRD = false;
        Form1.COMUNICA_VIA_LAN = false;
        return restore;
    }

    [Fact]
    public void F7ShowsTheDiagnosticsThatTheSecondTickFills()
    {
        var restore = NoBoardLink() + Keep("STATO_F7", "STATO_MOTORE");
        try
        {
            Form1.STATO_F7 = false;
            Bench.Call(main, "HandleF7Event", null, EventArgs.Empty);
            Assert.Same(PanelMain, Form1.DiagnosticsForm.panel1.Parent);
            Bench.Call(main, "HandleIncomingMessage", StringTable.GetString(61946), 0);
            Bench.Call(main, "UpdateStatusLabels");
            Assert.Equal(StringTable.GetString(61644), Form1.DiagnosticsForm.label_motor.Text);
            Bench.Call(main, "HandleF7Event", null, EventArgs.Empty);
            Assert.Same(Form1.DiagnosticsForm, Form1.DiagnosticsForm.panel1.Parent);
        }
        finally { restore(); Form1.DiagnosticsForm.panel1.Parent = Form1.DiagnosticsForm; }
    }

    [Fact]
    public void BoardMenuShowsTheCommandLogToItsLoginOnly()
    {
        var restore = NoBoardLink() + Keep("LOGIN");
        var coms = Form1.fboard;
        var menu = Bench.Get<ToolStripMenuItem>(main, "BoardMenuItem");
        try
        {
            Form1.LOGIN = StringTable.GetString(55617) + "X";
            Click("BoardMenuItem");
            Assert.Same(coms, coms.panel1.Parent);
            menu.Checked = false;
            Form1.LOGIN = StringTable.GetString(55617);
            Click("BoardMenuItem");
            Assert.Same(PanelMain, coms.panel1.Parent);
            Bench.Get<CheckBox>(coms, "checkBox_log").Checked = true;
            Bench.Call(main, "HandleIncomingMessage", "TEST-COMMAND", 0);
            Assert.EndsWith("TEST-COMMAND", (string)coms.listBox3.Items[coms.listBox3.Items.Count - 1]);
            Click("BoardMenuItem");
            Assert.Same(coms, coms.panel1.Parent);
        }
        finally
        {
            restore();
            menu.Checked = false;
            Bench.Get<CheckBox>(coms, "checkBox_log").Checked = false;
            coms.listBox3.Items.Clear();
            coms.panel1.Parent = coms;
        }
    }

    [Fact]
    public void ControlsMenuListsTheSpeedTable()
    {
        string table = AppDomain.CurrentDomain.BaseDirectory + "SpeedTuning.xml";
        byte[] shipped = File.Exists(table) ? File.ReadAllBytes(table) : null;
        try
        {
            var points = new List<CalibrationPoint> { new CalibrationPoint(20, 400), new CalibrationPoint(10, 200) };
            using (var file = File.Create(table)) new System.Xml.Serialization.XmlSerializer(points.GetType()).Serialize(file, points);
            Form1.formct.panel1.Parent = Form1.formct;
            Click("menuItemExtra11");
            Assert.Same(PanelMain, Form1.formct.panel1.Parent);
            Assert.Equal(new object[] { "10  ->  200", "20  ->  400" }, Bench.Get<ListBox>(Form1.formct, "listBox1").Items.Cast<object>());
            Click("menuItemExtra11");
            Assert.Same(Form1.formct, Form1.formct.panel1.Parent);
        }
        finally
        {
            if (shipped != null) File.WriteAllBytes(table, shipped); else File.Delete(table);
            Form1.formct.panel1.Parent = Form1.formct;
        }
    }

    [Fact]
    public void RawDataMenuOpensAWindowForItsLoginOnly()
    {
        var restore = Keep("LOGIN", "formrawdata");
        var before = Form1.formrawdata;
        try
        {
            Form1.LOGIN = StringTable.GetString(63634) + "X";
            Click("menuItemExtra13");
            Assert.Same(before, Form1.formrawdata);
            Form1.LOGIN = StringTable.GetString(63634);
            Click("menuItemExtra13");
            Assert.NotSame(before, Form1.formrawdata);
            Assert.True(Form1.formrawdata.Visible);
        }
        finally
        {
            if (Form1.formrawdata != before) Form1.formrawdata.Close();
            restore();
        }
    }

    [Fact]
    public void SetupPanelShowsTheSettingsAndOkRewritesTheFileFromThem()
    {
        var restore = Settings() + Keep("LOGIN");
        var setup = Form1.calibrationForm;
        try
        {
            Bench.Call(main, "LoadSettings");
            Form1.LOGIN = StringVault.GetString(65316);
            Bench.Call(main, "UpdateMenuAccess");
            Click("loginMenuItem");
            Assert.Same(PanelMain, setup.panel3.Parent);
            Assert.Equal("TEST-0001", setup.textBox_sn.Text);
            Assert.Equal("127.0.0.2", setup.textBox_ip.Text);
            Assert.Equal("5020", setup.textBox_port.Text);
            setup.textBox_sn.Text = "test-0002";
            setup.textBox_zrds.Text = "7";
            setup.textBox_krds.Text = "0.5";
            Bench.Call(setup.button_close, "OnClick", EventArgs.Empty);
            Assert.Same(setup, setup.panel3.Parent);
            Assert.Equal("test-0002", Form1.SERIAL);
            Assert.Equal(7, Form1.ZRDS);
            // LoadSettings' rewrite, with its own (hidden) keys: what the next start reads
            var lines = File.ReadAllLines(settings);
            Assert.Equal(StringTable.cva(60274) + "BENCH-TEST", lines[0]);
            Assert.Contains(StringTable.cva(60409) + "TEST-0002", lines);
            Assert.Contains(StringTable.cva(59907) + "127.0.0.2", lines);
            Assert.Contains(StringTable.cva(60401) + "7", lines);
            // A fraction is written with the point that LoadSettings reads, whatever the culture
            Assert.Contains(StringTable.cva(60297) + "0.5", lines);
        }
        finally { restore(); setup.panel3.Parent = setup; }
    }

    [Fact]
    public void SetupPanelKeepsTheFileAndStaysOpenWhenAValueDoesNotParse()
    {
        var restore = Settings();
        var setup = Form1.calibrationForm;
        try
        {
            Bench.Call(main, "LoadSettings");
            Bench.Call(main, "RefreshCalibrationControls", null, EventArgs.Empty);
            var before = File.ReadAllText(settings);
            setup.textBox_zrds.Text = "seven";
            Assert.Throws<FormatException>(() => Bench.Call(setup.button_close, "OnClick", EventArgs.Empty));
            Assert.Equal(before, File.ReadAllText(settings));
            Assert.Same(PanelMain, setup.panel3.Parent);
        }
        finally { restore(); setup.panel3.Parent = setup; }
    }

    [Fact]
    public void SettingThatFailsToParseIsSkippedAndTheFileKept()
    {
        char separator = (char)ConstantTable.cvd(79);
        var restore = Settings(StringTable.cva(59686) + separator + "SER-9", StringTable.cva(59530) + separator + "300",
            StringTable.cva(59741) + separator + "IT");
        try
        {
            Form1.PiezoBoardChannel = 2;
            var before = File.ReadAllText(settings);
            Assert.True((bool)Bench.Call(main, "LoadSettings"));
            Assert.Equal("SER-9", Form1.SERIAL);
            Assert.Equal("IT", Form1.LINGUA);
            Assert.Equal(2, Form1.PiezoBoardChannel);
            // no pulser COM key, but a line failed: the file is not rewritten
            Assert.Equal(before, File.ReadAllText(settings));
        }
        finally { restore(); }
    }

    [Fact]
    public void BoardSettingsPanelShowsAndSetsTheChannelOfTheSettings()
    {
        char separator = (char)ConstantTable.cvd(79);
        var restore = Settings(File.ReadAllLines(settings).Concat(new[] { StringTable.cva(59530) + separator + "3" }).ToArray());
        var board = Form1.fBoardSetting;
        byte channel = FormTaraturaScheda.current_boardSetting.piezo_channel;
        try
        {
            Bench.Call(main, "LoadSettings");
            Click("menuItemExtra12");
            Assert.Same(PanelMain, board.panel3.Parent);
            Assert.Equal(3, board.numericUpDownCh.Value);
            board.numericUpDownCh.Value = 5;
            Assert.Equal(5, Form1.PiezoBoardChannel);
            Assert.Equal(5, FormTaraturaScheda.current_boardSetting.piezo_channel);
            Bench.Call(Bench.Get<Button>(board, "button_close"), "OnClick", EventArgs.Empty);
            Assert.NotSame(PanelMain, board.panel3.Parent);
        }
        finally
        {
            restore();
            board.panel3.Parent = board;
            FormTaraturaScheda.current_boardSetting.piezo_channel = channel;
        }
    }

    [Fact]
    public void NewsMenuShowsTheReleaseNotes()
    {
        Form1.fnews.refresh();
        var notes = File.ReadAllLines(Application.StartupPath + "/releaseNotes.txt", Encoding.GetEncoding(1252));
        Assert.Equal(notes, Bench.Get<ListBox>(Form1.fnews, "listBox1").Items.Cast<string>());
        Form1.fnews.panel1.Parent = Form1.fnews;
        Click("menuItemExtra7");
        Assert.Same(PanelMain, Form1.fnews.panel1.Parent);
        Click("menuItemExtra7");
        Assert.Same(Form1.fnews, Form1.fnews.panel1.Parent);
    }

    [Fact]
    public void BrowserMenuOpensABrowserWindow()
    {
        Click("menuItemExtra16");
        var browser = Application.OpenForms.OfType<FormBrowser>().Single();
        Assert.True(browser.Visible);
        browser.Close();
    }

    // Opening the manual is an attempt to start a viewer on it, which Mono here can't do (it throws): with a viewer
    // named acrord32 running, the manual items make none
    [Fact]
    public void ManualIsNotOpenedAgainWhileAViewerRuns()
    {
        string manual = Application.StartupPath + "/manuale U1.pdf";
        string dir = Path.Combine(Path.GetTempPath(), "menus-viewer");
        Directory.CreateDirectory(dir);
        File.Copy("/bin/sleep", Path.Combine(dir, "acrord32"), true);
        File.WriteAllText(manual, "%PDF-1.0");
        var viewer = Process.Start(Path.Combine(dir, "acrord32"), "30");
        try
        {
            System.Threading.Thread.Sleep(300);
            Click("menuItemExtra15");
            Click("menuItemExtra20");
            viewer.Kill();
            viewer.WaitForExit();
            Assert.Throws<System.ComponentModel.Win32Exception>(() => Click("menuItemExtra15"));
        }
        finally
        {
            if (!viewer.HasExited) viewer.Kill();
            File.Delete(manual);
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void InfoMenusShowThePumpAndTheFirstInstalledInjector()
    {
        var restore = Keep("POMPA_SELEZIONATA", "datipompa", "datiiniettore");
        var installed = (bool[])Form1.InjectorTestForm.INIETTORE_INSTALLATO.Clone();
        try
        {
            Form1.POMPA_SELEZIONATA = false;
            Assert.Null(Modal(() => Click("menuItemExtra2"), f => f.Close()));
            Form1.POMPA_SELEZIONATA = true;
            Form1.datipompa.Manufacturer = "PUMP-MAKER";
            Assert.Contains("Manufacturer: PUMP-MAKER", Modal(() => Click("menuItemExtra2"), f => f.Close()));
            Form1.datiiniettore = (Form1.DATIINIETTORE[])Form1.datiiniettore.Clone();
            Form1.datiiniettore[3].Manufacturer = "INJ-MAKER";
            Array.Clear(Form1.InjectorTestForm.INIETTORE_INSTALLATO, 0, installed.Length);
            Assert.Null(Modal(() => Click("menuItemExtra3"), f => f.Close()));
            Form1.InjectorTestForm.INIETTORE_INSTALLATO[3] = true;
            Assert.Contains("Manufacturer: INJ-MAKER", Modal(() => Click("menuItemExtra3"), f => f.Close()));
        }
        finally { restore(); installed.CopyTo(Form1.InjectorTestForm.INIETTORE_INSTALLATO, 0); }
    }

    [Fact]
    public void CoderPhaseMenuResetsThePhase()
    {
        var restore = Keep("fase_coder");
        Form1.fase_coder = "PHASE";
        Click("menuItemExtra14");
        Assert.Equal("", Form1.fase_coder);
        restore();
    }

    [Fact]
    public void SensorMenuSwitchesTheRailGaugeAndItsLabel()
    {
        var restore = Keep("CODITEC_SENSOR");
        var menu = Bench.Get<ToolStripMenuItem>(main, "SensorMenuItem");
        var rail = Bench.Get<Control>(main, "gaugeRAIL");
        var label = Bench.Get<Label>(main, "StatusLabel");
        bool wasChecked = menu.Checked;
        try
        {
            menu.Checked = false;
            Click("SensorMenuItem");
            Assert.True(Form1.CODITEC_SENSOR && rail.Enabled);
            Assert.Equal(main.Controls.Count - 1, main.Controls.GetChildIndex(label));
            Click("SensorMenuItem");
            Assert.False(Form1.CODITEC_SENSOR || rail.Enabled);
            // the label comes in front of the gauge (the window is not shown here, so Visible reads false)
            Assert.Equal(0, main.Controls.GetChildIndex(label));
        }
        finally { restore(); menu.Checked = wasChecked; }
    }

    // The update server's answer, given to the code's own WebRequest through a registered prefix
    class UpdateServer : WebRequest, IWebRequestCreate
    {
        public static string Xml;
        Uri uri;
        public WebRequest Create(Uri u) { return new UpdateServer { uri = u }; }
        public override Uri RequestUri { get { return uri; } }
        public override WebResponse GetResponse() { return new Answer(); }
        class Answer : WebResponse
        {
            public override Stream GetResponseStream() { return new MemoryStream(Encoding.UTF8.GetBytes(Xml)); }
        }
    }

    static string Dotted(int version) { return string.Join(".", version.ToString().ToCharArray()); }

    [Fact]
    public void UpdateCheckComparesTheServersVersionsWithOurs()
    {
        WebRequest.RegisterPrefix("https://update-server.example/", new UpdateServer());
        var restore = Keep("NUOVA_VERSIONE", "NUOVA_VERSIONE_PARAMETRI", "RELEASE_PARAMETRI");
        string answer = "<UPDATE><Versione_Software number=\"{0}\"/><Parametri number=\"{1}\"/></UPDATE>";
        try
        {
            Form1.RELEASE_PARAMETRI = "1.9";
            Form1.NUOVA_VERSIONE = Form1.NUOVA_VERSIONE_PARAMETRI = false;
            UpdateServer.Xml = string.Format(answer, Dotted(Form1.CURRENT_VER), "1.9");
            Bench.Call(main, "GetLastVersion");
            Assert.False(Form1.NUOVA_VERSIONE || Form1.NUOVA_VERSIONE_PARAMETRI);
            // A version that does not parse changes nothing
            UpdateServer.Xml = string.Format(answer, Dotted(Form1.CURRENT_VER + 1) + "b", "2.0");
            Bench.Call(main, "GetLastVersion");
            Assert.False(Form1.NUOVA_VERSIONE || Form1.NUOVA_VERSIONE_PARAMETRI);
            UpdateServer.Xml = string.Format(answer, Dotted(Form1.CURRENT_VER + 1), "2.0");
            Bench.Call(main, "GetLastVersion");
            Assert.True(Form1.NUOVA_VERSIONE && Form1.NUOVA_VERSIONE_PARAMETRI);
        }
        finally { restore(); }
    }
}
