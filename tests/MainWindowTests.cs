// The main window's start (Load, settings) and its own jobs: F-keys, simulator, dashboard, alarms, language,
// closing. Behind the licence gate: Form1 as Bench.Main builds it, the start-up steps its constructor runs past
// the gate, then its handlers raised as the designer wires them (clicks, keys, menu items, ticks, Load,
// FormClosing). Commands go to the board stand-in (stubs/devices.sh) over the link Connect() opens.
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Connections;
using Microsoft.CSharp;
using Xunit;
using ZALVOTRA;

public class MainWindowTests : IDisposable
{
    static readonly FieldInfo[] statics = typeof(Form1).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
    readonly object[] saved;
    readonly string[] savedBuffer;
    bool linked;

    public MainWindowTests()
    {
        Bench.ShipData();
        Start();
        saved = statics.Select(f => f.GetValue(null)).ToArray();
        savedBuffer = (string[])((string[])typeof(Form1).GetField("buffer_oneshot").GetValue(null)).Clone();
    }

    // Form1's state is shared by the whole run: its statics, the link, the F keys and panels go back as they were.
    public void Dispose()
    {
        var main = Bench.Main;
        if (linked)
        {
            Bench.Get<Communication>(main, "communication").Disconnect();
            Bench.Set(main, "communication", null);
        }
        Bench.Call(main, "RefreshFunctionButtons");
        foreach (var name in new[] { "F1ButtonBox", "F2ButtonBox", "F3ButtonBox", "F4ButtonBox", "F6ButtonBox", "F7ButtonBox", "F8ButtonBox" })
            Box(name).Enabled = true;
        Form1.fboard.loggacomandi = false;
        for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, saved[i]);
        savedBuffer.CopyTo(Form1.buffer_oneshot, 0);
    }

    static bool started;

    // The constructor's steps past the licence gate that these jobs read (Form1.Constructor.cs), once per run.
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void Start()
    {
        if (started) return;
        var main = Bench.Main;
        var worker = Bench.Get<BackgroundWorker>(main, "backgroundWorkerUpdate");
        worker.WorkerReportsProgress = true;
        worker.WorkerSupportsCancellation = true;
        Bench.Call(main, "LoadSettings");
        Bench.Call(main, "AssignCommandNames");
        for (int i = 0; i < 100; i++) Form1.buffer_oneshot[i] = "";
        started = true;
    }

    // The board link as the constructor opens it when the calibration names the MAIN board (the shipped one
    // does). Commands are logged as with the LOG box of the board communications panel ticked.
    Form1 Linked()
    {
        var main = Bench.Main;
        Bench.Call(main, "Connect");
        linked = true;
        Form1.fboard.loggacomandi = true;
        Form1.fboard.listBox3.Items.Clear();
        Form1.messaggio = "";
        return main;
    }

    static string[] Sent()
    {
        string mark = StringTable.GetString(61942);
        return Form1.fboard.listBox3.Items.Cast<object>().Select(i => i.ToString()).Select(s => s.Substring(s.IndexOf(mark) + mark.Length)).ToArray();
    }

    // The board's answer to the last command sent came back through AnswerReady
    static void Answered(string command)
    {
        for (int i = 0; i < 60 && !Form1.messaggio.StartsWith(command); i++) Thread.Sleep(50);
        Assert.StartsWith(command, Form1.messaggio);
    }

    static PictureBox Box(string name) => Bench.Get<PictureBox>(Bench.Main, name);
    static T Control<T>(string name) => Bench.Get<T>(Bench.Main, name);
    static void Click(Control control) => Bench.Call(control, "OnClick", EventArgs.Empty);
    static void Key(Keys key) => Bench.Call(Bench.Main, "OnKeyDown", new KeyEventArgs(key));
    static void MainTick() => Bench.Call(Control<System.Windows.Forms.Timer>("refreshTimer"), "OnTick", EventArgs.Empty);
    static void SecondTick() => Bench.Call(Bench.Main, "OnSecondTimerTick", Control<System.Windows.Forms.Timer>("timer1sec"), EventArgs.Empty);

    // What a main tick does besides the job under test, with flags that the start-up or another job may have
    // left set: start the pump, add or remove the DRV cyclic commands, switch the vacuum off, step a test.
    static void QuietTick()
    {
        Form1.accendi_pompa = Form1.aggiungi_comandi_drv = Form1.rimuovi_comandi_drv = Form1.disattiva_vacuum = false;
        Form1.TESTINCORSO_POMPA = Form1.TESTINCORSO_INIETTORE = Form1.TESTINCORSO_DRV = false;
    }

    [Fact]
    public void MainWindowLoadsOnTheShippedFiles()
    {
        var main = Bench.Main;
        main.WindowState = FormWindowState.Minimized;
        main.ShowInTaskbar = false;

        Bench.Call(main, "OnLoad", EventArgs.Empty);

        Assert.Equal(FormWindowState.Normal, main.WindowState);
        Assert.True(main.ShowInTaskbar);
        Assert.True(Control<BackgroundWorker>("backgroundWorkerUpdate").CancellationPending);
    }

    [Fact]
    public void SettingsLineWithoutSeparatorIsAReadErrorAndTheFileIsNotRewritten()
    {
        string path = Application.StartupPath + StringTable.cva(59656), shipped = File.ReadAllText(path);
        char separator = (char)ConstantTable.cvd(79);
        // No pulser port line: read without error, the file would be rewritten from the fields
        string settings = "59678" + separator + "BENCH-TEST\n59703\n59686" + separator + "SERIAL-2\n";
        try
        {
            File.WriteAllText(path, settings);

            Assert.True((bool)Bench.Call(Bench.Main, "LoadSettings"));

            Assert.Equal(settings, File.ReadAllText(path));
            Assert.Equal("SERIAL-2", Form1.SERIAL);
        }
        finally { File.WriteAllText(path, shipped); }
    }

    [Fact]
    public void F1SwitchesPumpAndThermoregulationAndTheBoardAnswers()
    {
        Linked();
        Form1.STATO_F1 = false;
        Form1.allarme = default(Form1.ALLARMI);

        Click(Box("F1ButtonBox"));

        Assert.True(Form1.STATO_F1);
        Assert.True(Form1.TERMOREGOLAZIONE);
        var c = Form1.comando;
        Assert.Equal(new[] { c.SET_SETPOINT_TEMPERATURA + "=" + Form1.DEFAULT_TEMPERATURA, c.SET_POMPA_ON, c.TERMOREGOLAZIONE_ON }, Sent());
        Answered(c.TERMOREGOLAZIONE_ON);

        Form1.fboard.listBox3.Items.Clear();
        Click(Box("F1ButtonBox"));

        Assert.False(Form1.STATO_F1);
        Assert.False(Form1.TERMOREGOLAZIONE);
        Assert.Equal(new[] { c.SET_POMPA_OFF, c.TERMOREGOLAZIONE_OFF }, Sent());
        Answered(c.TERMOREGOLAZIONE_OFF);
    }

    [Fact]
    public void F1IsRefusedWhileTheEmergencyAlarmIsSet()
    {
        Linked();
        Form1.STATO_F1 = Form1.TERMOREGOLAZIONE = false;
        Form1.allarme = new Form1.ALLARMI { EMERGENZA = true };

        Click(Box("F1ButtonBox"));

        Assert.False(Form1.STATO_F1);
        Assert.False(Form1.TERMOREGOLAZIONE);
        Assert.Empty(Sent());
    }

    [Fact]
    public void F2RequestsTheVacuumThatApplyVacuumStateSends()
    {
        var main = Linked();
        Form1.STATO_F2 = Form1.forza_stato_vacuum_on = Form1.forza_stato_vacuum_off = false;
        Form1.TESTINCORSO_INIETTORE = Form1.TESTINCORSO_POMPA = false;

        Click(Box("F2ButtonBox"));

        Assert.True(Form1.STATO_F2);
        Assert.True(Form1.forza_stato_vacuum_on);
        Assert.False(Form1.forza_stato_vacuum_off);
        Assert.Empty(Sent());

        // The next tick hands the request to ApplyVacuumState with StringVault.GetString(62260), a hidden value
        // that is not "ON" here: nothing goes out and the request stays set for the next tick.
        QuietTick();
        Form1.ticktick = IntConstants.cvd(2);
        MainTick();
        Assert.Empty(Sent());
        Assert.True(Form1.forza_stato_vacuum_on);

        Bench.Call(main, "ApplyVacuumState", "ON");

        var c = Form1.comando;
        Assert.Equal(new[] { c.SET_VACUUM_ON1, c.SET_VACUUM_ON2 }, Sent());
        Assert.Equal("ON", Form1.STATO_VACUUM);
        Assert.False(Form1.forza_stato_vacuum_on);
        Answered(c.SET_VACUUM_ON2);
    }

    [Fact]
    public void F2IsRefusedWhileAPumpTestRuns()
    {
        Form1.STATO_F2 = Form1.forza_stato_vacuum_on = Form1.forza_stato_vacuum_off = false;
        Form1.TESTINCORSO_INIETTORE = false;
        Form1.TESTINCORSO_POMPA = true;

        Click(Box("F2ButtonBox"));

        Assert.False(Form1.STATO_F2);
        Assert.False(Form1.forza_stato_vacuum_on);
        Assert.False(Form1.forza_stato_vacuum_off);
    }

    [Fact]
    public void F3F4F6F7F8MoveTheirPanelIntoTheMainPanelAndBack()
    {
        var host = Control<Panel>("panel_main");
        var keys = new[]
        {
            Tuple.Create("F3ButtonBox", Form1.PumpTestForm.panel_main, (Form)Form1.PumpTestForm),
            Tuple.Create("F4ButtonBox", Form1.InjectorTestForm.panel_main, (Form)Form1.InjectorTestForm),
            Tuple.Create("F6ButtonBox", Form1.FreeTestForm.panel_main, (Form)Form1.FreeTestForm),
            Tuple.Create("F7ButtonBox", Form1.DiagnosticsForm.panel1, (Form)Form1.DiagnosticsForm),
            Tuple.Create("F8ButtonBox", Form1.ReportsForm.panel_main, (Form)Form1.ReportsForm),
        };
        Form1.STATO_F3 = Form1.STATO_F4 = Form1.STATO_F6 = Form1.STATO_F7 = Form1.STATO_F8 = false;
        foreach (var key in keys)
        {
            Click(Box(key.Item1));
            Assert.Same(host, key.Item2.Parent);

            Click(Box(key.Item1));
            Assert.Same(key.Item3, key.Item2.Parent);
        }
        // One panel at a time: F4 sends the pump panel home; with coding blocked (licence) the code fields are off
        Form1.BLOCCA_CODIFICA = true;
        Click(Box("F3ButtonBox"));
        Click(Box("F4ButtonBox"));
        Assert.Same(Form1.PumpTestForm, Form1.PumpTestForm.panel_main.Parent);
        Assert.False(Form1.STATO_F3);
        Assert.False(Form1.InjectorTestForm.textBox1.Enabled);
        Form1.InjectorTestForm.textBox1.Enabled = true;
    }

    [Fact]
    public void SimulatorKeysChangeTheSimulatedValuesThatTheGaugesShow()
    {
        var simulator = Control<ToolStripMenuItem>("SimulatorMenuItem");
        simulator.Checked = false;
        simulator.Enabled = true;   // as UpdateMenuAccess leaves it for the login that may simulate
        Form1.SIMULATORE = false;
        double t1 = Form1.T1_ATTUALE;
        Key((Keys)ConstantTable.cvd(112));
        Assert.Equal(t1, Form1.T1_ATTUALE);

        simulator.PerformClick();

        Assert.True(Form1.SIMULATORE);
        Assert.False(Form1.ALLARMI_BLOCCANTI);
        Form1.FLUSSO_PUMP = Form1.FLUSSO_INJ = 10;
        Form1.PRESSIONE_INPUT_POMPA = 0;
        Key((Keys)ConstantTable.cvd(112));
        Key((Keys)ConstantTable.cvd(46));
        Key((Keys)ConstantTable.cvd(99));
        Assert.Equal(t1 + ConstantTable.dfj(1), Form1.T1_ATTUALE);
        Assert.Equal(10 + ConstantTable.dfi(98), Form1.FLUSSO_PUMP);
        Assert.Equal(10 + ConstantTable.dfi(98), Form1.FLUSSO_INJ);
        Assert.Equal(ConstantTable.dfj(40), Form1.PRESSIONE_INPUT_POMPA);

        // The dashboard refresh of the main tick (every cvd(7) ticks) shows them while a test runs
        QuietTick();
        Form1.TESTINCORSO = true;
        Form1.PRESSIONE_SETTATA = 500;
        Form1.ticktick = IntConstants.cvd(7) - IntConstants.cvd(4);
        var stop = Record.Exception(MainTick);
        Assert.Equal(500, Form1.PRESSIONE_ATTUALE);
        Assert.Equal(Form1.T1_ATTUALE, Control<Dundas.Gauges.WinControl.GaugeContainer>("gaugeDial3").NumericIndicators[0].Value);
        Assert.Equal(Form1.FLUSSO_PUMP, Control<Dundas.Gauges.WinControl.GaugeContainer>("gaugeDial1").NumericIndicators[0].Value);
        Assert.Equal(500, Control<Dundas.Gauges.WinControl.GaugeContainer>("gaugeRAIL").CircularGauges[0].Pointers[1].Value);
        // The rail reading is shown without its last digit, read with a decimal point in any culture
        Assert.Equal(50, Control<Dundas.Gauges.WinControl.GaugeContainer>("gaugeRAIL").CircularGauges[0].Pointers[0].Value);
        // UpdateDashboard goes on to the alarm lamps through fad, null here (its designer stops at hidden values)
        Assert.IsType<NullReferenceException>(stop);
        // So it does on a bench whose name is shorter than "PCR-EV"
        Form1.MACHINE = "BENCH";
        Form1.ticktick = IntConstants.cvd(7) - IntConstants.cvd(4);
        Assert.IsType<NullReferenceException>(Record.Exception(MainTick));
    }

    // A reading as the link hands it over: the command, eight raw counts, the input word (hex), each closed by
    // SplitTokens' separator, then the frame's closing byte.
    static string Reading(int rail, int t1, string inputs)
    {
        string s = ((char)ConstantTable.cvd(0)).ToString();
        return string.Join(s, StringTable.GetString(61898), rail, t1, 1, 2, 3, 40, 5, 6, inputs) + s + "X";
    }

    [Fact]
    public void BoardAnswersReachTheDashboardAndAnswersWithABadStatusAreDropped()
    {
        var main = Linked();
        // The stand-in answers the version and serial reads the constructor sends
        Bench.Call(main, "HandleIncomingMessage", Form1.comando.READ_VERSIONE, 0);
        Bench.Call(main, "HandleIncomingMessage", Form1.comando.READ_MATRICOLA, 0);
        for (int i = 0; i < 60 && Form1.MATRICOLA_SCHEDA != "0001"; i++) Thread.Sleep(50);
        Assert.Equal("1.00", Form1.VERSIONE_FIRMWARE);
        Assert.Equal("0001", Form1.MATRICOLA_SCHEDA);

        Form1.SIMULATORE = false;
        Form1.scheda_risponde = false;
        main.AnswerReady(ConnectionStatus.OK, 0, Reading(Form1.ZRDS + 5, Form1.ZTEMP + 30, "401"));

        Assert.True(Form1.scheda_risponde);
        Assert.Equal((int)(5 * Form1.KRDS), Form1.PRESSIONE_ATTUALE);
        Assert.Equal(30 * Form1.KTEMP, Form1.T1_ATTUALE, 3);
        Assert.Equal(40f / Form1.KF_PUMP, Form1.FLUSSO_PUMP);
        Assert.True(Form1.allarme.EMERGENZA && Form1.allarme.MAGNETO);
        Assert.False(Form1.allarme.LOCK || Form1.allarme.COVER);

        var answer = Form1.messaggio;
        main.AnswerReady(ConnectionStatus.Timeout, 0, Reading(Form1.ZRDS + 9, Form1.ZTEMP + 9, "0"));
        Assert.Equal(answer, Form1.messaggio);
        Assert.Equal(30 * Form1.KTEMP, Form1.T1_ATTUALE, 3);
        Assert.True(Form1.allarme.EMERGENZA);

        QuietTick();
        Form1.TESTINCORSO = true;
        Form1.ticktick = IntConstants.cvd(7) - IntConstants.cvd(4);
        var stop = Record.Exception(MainTick);
        Assert.Equal((Form1.ZTEMP + 30).ToString(), Form1.formrawdata.label_counts_t1.Text);
        Assert.Equal(Form1.T1_ATTUALE, Control<Dundas.Gauges.WinControl.GaugeContainer>("gaugeDial3").NumericIndicators[0].Value);
        Assert.Equal(Form1.FLUSSO_PUMP, Control<Dundas.Gauges.WinControl.GaugeContainer>("gaugeDial1").NumericIndicators[0].Value, 3);
        Assert.IsType<NullReferenceException>(stop);   // at fad, as above
    }

    [Fact]
    public void WithoutBoardAnswersTheLinkAlarmTurnsTheConnectionCaptionsRed()
    {
        Form1.SIMULATORE = false;
        Form1.allarme = default(Form1.ALLARMI);
        Form1.scheda_risponde = false;
        Form1.comunicazioni_fallite = IntConstants.cvd(23);
        QuietTick();
        Form1.ticktick = IntConstants.cvd(2);

        MainTick();

        Assert.True(Form1.allarme.LAN_MBB2008);

        Form1.tick5sec = 0;
        SecondTick();

        var caption = Control<Label>("captionLabel15");
        Assert.Equal(StringTable.GetString(63820), caption.Text);
        Assert.Equal(Color.Red, caption.ForeColor);
        Assert.Equal(Color.Red, Control<Label>("captionLabel16").ForeColor);
    }

    [Fact]
    public void BlockingAlarmStopsTheMachineWithTheShutdownCommands()
    {
        var main = Bench.Main;
        Form1.SIMULATORE = false;
        Form1.ALLARMI_BLOCCANTI = true;
        Form1.programma_bloccato_per_allarme = false;
        Form1.allarme = new Form1.ALLARMI { MAGNETO = true };
        Form1.TERMOREGOLAZIONE = false;
        Form1.tick5sec = 0;

        SecondTick();

        Assert.Equal(StringTable.GetString(63846), Control<Label>("captionLabel15").Text);
        Assert.True(Form1.programma_bloccato_per_allarme);
        Assert.False(Box("F2ButtonBox").Enabled);
        Assert.False(Form1.TESTINCORSO);
        var c = Form1.comando;
        string tension = (string)Bench.Call(typeof(Form1), "calcola_velocita", 0);
        var stops = Form1.INVERTER_UTILIZZATO == StringVault.GetString(64746) ? new[] { c.SET_STOP_MOTORE_ABB } : new[] { c.SET_STOP_MOTORE_KEB_RIGHT, c.SET_STOP_MOTORE_KEB_LEFT };
        var expected = new[] { StringVault.GetString(64732), StringVault.GetString(64738), c.SET_DISABILITAZIONE_REGOLATORI, c.SET_TENSIONE_INVERTER + StringVault.GetString(64744) + tension }
            .Concat(stops).Concat(new[] { c.SET_EVF_OFF, c.SET_EVD_OFF, c.SET_EVR_OFF, c.SET_EV1_OFF, c.SET_EV2_OFF, c.SET_EV3_OFF, c.SET_EV4_OFF, c.SET_EV5_OFF, c.SET_EV6_OFF, c.SET_EVF_OFF, c.DISABLE_KIT });
        Assert.Equal(expected, Form1.buffer_oneshot.TakeWhile(b => b != ""));
        Assert.True(Form1.disattiva_vacuum);
    }

    [Fact]
    public void LanguageMenuItemsSetTheCodesTheTextsAreChosenBy()
    {
        var login = Control<ToolStripMenuItem>("Menu_Login");

        // Each case goes on to the sub-form fip, null here (its designer stops at hidden values)
        var stop = Record.Exception(() => Control<ToolStripMenuItem>("menuItemLanguage1").PerformClick());
        Assert.Equal("IT", Form1.LINGUA);
        Assert.Equal("Accesso Utente", login.Text);
        Assert.IsType<NullReferenceException>(stop);

        Record.Exception(() => Control<ToolStripMenuItem>("menuItemLanguage2").PerformClick());
        Assert.Equal("EN", Form1.LINGUA);
        Assert.Equal("User Login", login.Text);
    }

    // Closing ends the process, so it runs in a process of its own: the main window behind the licence gate, a
    // few counters, then the FormClosing event as closing the window raises it.
    const string ClosingRun = @"
using System; using System.Reflection; using System.Windows.Forms; using ZALVOTRA;
static class ClosingRun {
    static void Main() { Bench.ShipData(); Close(); Environment.Exit(3); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void Close() {
        Form1 main = Bench.Main;
        Form1.Counters.numero_tests = 7;
        Form1.Counters.time_test = new TimeSpan(1, 2, 3);
        typeof(Form).GetMethod(""OnFormClosing"", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(FormClosingEventArgs) }, null)
            .Invoke(main, new object[] { new FormClosingEventArgs(CloseReason.UserClosing, false) });
    }
}";

    [Fact]
    public void ClosingSavesTheCountersAndEndsTheProgram()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(dir, "closing-run.exe");
        string counters = Path.Combine(dir, "temp.txt"), leftOver = Path.Combine(dir, "left-over.tmp");
        var options = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", "System.Drawing.dll", Path.Combine(dir, "ZALVOTRA.exe"), typeof(Bench).Assembly.Location }, exe) { GenerateExecutable = true };
        var build = new CSharpCodeProvider().CompileAssemblyFromSource(options, ClosingRun);
        Assert.Empty(build.Errors.Cast<CompilerError>().Where(e => !e.IsWarning));
        File.Delete(counters);
        File.WriteAllText(leftOver, "");

        var run = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });

        Assert.True(run.WaitForExit(90000));
        Assert.Equal(137, run.ExitCode);   // killed (SIGKILL), not past the closing
        var lines = File.ReadAllLines(counters);
        Assert.Equal(15, lines.Length);
        Assert.Contains("TESTTIME^01-02-03", lines);
        Assert.Contains("TEST^7", lines);
        Assert.False(File.Exists(leftOver));
    }
}
