// The free test (F6, FormTestFree) and the DRV test (FormTestDRV) behind the licence gate, against the board
// stand-in (stubs/devices.sh). Modal dialogs (the vacuum dialog, message boxes, the input dialog) are
// answered by a WinForms timer that runs while they are open.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Connections;
using Xunit;
using ZALVOTRA;

public class FreeDrvTests
{
    public FreeDrvTests() { Bench.ShipData(); }

    static Form1 main;
    static bool connected;
    static Form1.DATIPOMPA pump;
    static string inverter;
    static readonly string[] Flags = { "TESTINCORSO", "TESTINCORSO_FREEINJ", "TESTINCORSO_FREEPUMP", "TESTINCORSO_DRV",
        "TESTINCORSO_POMPA", "TESTINCORSO_INIETTORE", "programma_bloccato_per_allarme", "STATO_F6", "HW_LL_BRD",
        "aggiungi_comandi_drv", "rimuovi_comandi_drv", "accendi_pompa", "disattiva_vacuum", "POMPA_SELEZIONATA", "TERMOREGOLAZIONE" };
    static bool[] flags;
    static Form1.COMANDI C { get { return Form1.comando; } }

    static object Raise(object target, string method, params object[] args)
    {
        var m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        try { return m.Invoke(target, args); }
        catch (TargetInvocationException e) { throw new Exception(e.InnerException.ToString()); }
    }

    static T Field<T>(object o, string name) { return Bench.Get<T>(o, name); }

    static void Clear() { for (int i = 0; i < 100; i++) Form1.buffer_oneshot[i] = ""; }

    static List<string> Queue() { return Form1.buffer_oneshot.Take(39).Where(s => !string.IsNullOrEmpty(s)).ToList(); }

    // The program's own start-up steps, and the bench at rest whatever another job left: no test running, the
    // pump chosen and switched on.
    static void Start()
    {
        main = Bench.Main;
        Bench.Call(main, "LoadSettings");
        Bench.Call(main, "AssignCommandNames");
        flags = Flags.Select(n => Field<bool>(typeof(Form1), n)).ToArray();
        foreach (var n in Flags) Bench.Set(typeof(Form1), n, false);
        Form1.POMPA_SELEZIONATA = Form1.TERMOREGOLAZIONE = true;
        pump = Form1.datipompa;
        inverter = Form1.INVERTER_UTILIZZATO;
        Form1.datipompa.PumpDirection = "LEFT";
        Clear();
        connected = Field<object>(main, "communication") == null;
        if (connected) Bench.Call(main, "Connect");
    }

    static void Stop()
    {
        var link = Field<Ethernet_Communication>(main, "communication");
        link.ClearCyclicalBuffer();
        if (connected) { link.Disconnect(); Bench.Set(main, "communication", null); }
        for (int i = 0; i < Flags.Length; i++) Bench.Set(typeof(Form1), Flags[i], flags[i]);
        Form1.FreeTestForm.panel_main.Parent = Form1.FreeTestForm;
        Form1.datipompa = pump;
        Form1.INVERTER_UTILIZZATO = inverter;
        Clear();
    }

    // One tick of the main timer. The tick counter is set so that this tick skips the coder polling with the
    // dashboard refresh (ticktick % 7) and the port scan (% 69), which belong to other jobs.
    static void Tick()
    {
        Bench.Set(typeof(Form1), "ticktick", 0);
        Raise(main, "OnMainTimerTick", null, EventArgs.Empty);
    }

    // Main timer ticks until the board's echo of a command they sent comes back: into Form1.messaggio, or into
    // the link's answer slots where AnswerReady also keeps it (later answers overwrite messaggio at once).
    static bool Echoed(Func<string, bool> isCommand)
    {
        var link = Field<Ethernet_Communication>(main, "communication");
        Func<string, bool> echo = m => m != null && m.Length > 1 && isCommand(m.Substring(0, m.Length - 1));
        Form1.messaggio = "";
        for (int i = 0; i < 300; i++)
        {
            if (i % 30 == 0) Tick();
            if (echo(Form1.messaggio) || link.dati_comando_oneshot.Concat(link.dati_comando_ciclico).Any(c => echo(c.rx))) return true;
            Thread.Sleep(10);
        }
        return false;
    }

    [Fact]
    public void FreeInjectionStartsAndStopsWithTheCommandsItSends()
    {
        Start();
        var free = Form1.FreeTestForm;
        try
        {
            Raise(Field<PictureBox>(main, "F6ButtonBox"), "OnClick", EventArgs.Empty);
            Assert.Same(main.panel_main, free.panel_main.Parent);
            free.radio_inj1.Checked = true;
            free.radio_diretta2.Checked = true;
            free.gaugerpm2.CircularGauges[0].Knobs[0].Value = 1000;
            free.gaugepilot.CircularGauges[0].Knobs[0].Value = 10;
            int injector = Field<int>(free, "INIETTORE_DA_TESTARE");

            // START: the vacuum dialog, then the start sequence (the pulse it programs from the knobs read
            // through IntConstants.cvd(2) is too short with the stand-ins: its warning is closed too)
            var dialogs = Bench.WithDialogs(() => Raise(Field<Button>(free, "TestEnableButton"), "OnClick", EventArgs.Empty));
            var vacuum = dialogs.OfType<FormImpostaVacuum>().Single();
            Assert.StartsWith("Impostazione al wakeup : ", vacuum.label_default.Text);
            Assert.True(Form1.TESTINCORSO_FREEINJ);
            var sent = Queue();
            Assert.Equal(C.SET_MODALITA_TEC, sent[0]);
            Assert.Contains(sent, s => s.StartsWith(C.SET_TENSIONE_INVERTER));
            Assert.Equal(new[] { C.SET_EVD_ON, C.KOBOLD_MISURA_INIETTORE, C.SET_EV1_ON },
                sent.SkipWhile(s => s != C.SET_EVD_ON).Take(3));
            Assert.Equal(C.SET_EV6_OFF, sent.Last());

            // The pulse time knob: the injection is programmed on the chosen slot with the chosen mode's rate
            Clear();
            Raise(free.gaugepilot, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(new[] {
                C.SET_PONTE1 + Form1.STRINGA_DI_PILOTAGGIO[injector], C.SET_INJECTION_RATE + " 42",
                C.SET_POSIZIONE_E_TIPO_INJ + " " + Form1.INJCNF, C.SET_LS2_ON, C.SET_ATTIVA_PILOTAGGIO }, Queue());
            Assert.False(Field<Button>(free, "TestEnableButton").Enabled);
            var programmed = Queue();
            Assert.True(Echoed(programmed.Contains), "no board answer");

            // STOP
            Clear();
            Raise(Field<Button>(free, "InjectorTestButton1"), "OnClick", EventArgs.Empty);
            sent = Queue();
            Assert.Contains(C.SET_DISABILITAZIONE_REGOLATORI, sent);
            Assert.Contains(sent, s => s.StartsWith(C.SET_TENSIONE_INVERTER));
            Assert.Equal(new[] { C.SET_EVF_OFF, C.DISABLE_KIT }, sent.Where(s => s == C.SET_EVF_OFF || s == C.DISABLE_KIT));
            Assert.True(Field<Button>(free, "TestEnableButton").Enabled);
        }
        finally { Stop(); }
    }

    [Fact]
    public void FreeTestStartIsRefusedWhileThePumpIsOff()
    {
        Start();
        var free = Form1.FreeTestForm;
        try
        {
            free.radio_inj1.Checked = true;
            Form1.TERMOREGOLAZIONE = false;
            var dialogs = Bench.WithDialogs(() => Raise(Field<Button>(free, "TestEnableButton"), "OnClick", EventArgs.Empty));
            Assert.Single(dialogs);
            Assert.False(Form1.TESTINCORSO);
            Assert.Empty(Queue());
        }
        finally { Stop(); }
    }

    [Fact]
    public void RailPressureAboveThePumpLimitIsRefused()
    {
        Start();
        var free = Form1.FreeTestForm;
        try
        {
            Form1.datipompa.MaxRequiredPressure = 800;
            Raise(Field<PictureBox>(main, "F6ButtonBox"), "OnClick", EventArgs.Empty);
            Form1.TESTINCORSO = Form1.TESTINCORSO_FREEPUMP = true;
            var typed = new List<string>();
            var limits = new List<int>();
            Bench.WithDialogs(() => Raise(Field<Button>(free, "buttonBarSet"), "OnClick", EventArgs.Empty), f =>
            {
                var input = (FormInput)f;
                limits.Add(input.max);
                typed.Add(typed.Count == 0 ? "900" : "700");
                Field<TextBox>(input, "textBox_value").Text = typed.Last();
                Field<Button>(input, "button_ok").PerformClick();
            });
            Assert.Equal(new[] { "900", "700" }, typed);
            Assert.Equal(new[] { 800, 800 }, limits);
            Assert.Equal(700, Form1.PRESSIONE_SETTATA);
            Assert.Equal(700, free.gaugerailbar.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value);
            Assert.Equal(new[] { C.SET_IMPOSTA_PRESSIONE + " " + Form1.calcola_pressione(700) }, Queue());

            // The rail knob's up button stops at the pump's limit too, where it is below the bench's
            Form1.datipompa.MaxRequiredPressure = (short)(Form1.MAX_BAR - 20);
            free.SetLimitsDevice();
            var knob = Field<Dundas.Gauges.WinControl.GaugeContainer>(free, "gaugerailbar").CircularGauges[0].Knobs[0];
            knob.Value = Form1.MAX_BAR - 21;
            var up = (Button)Field<Panel>(free, "panelBar").Controls["buttonBarUp"];
            for (int i = 0; i < 3; i++) Raise(up, "OnClick", EventArgs.Empty);
            Assert.Equal(Form1.MAX_BAR - 20, knob.Value);
        }
        finally { Stop(); }
    }

    // Pump 2's pressure and speed set buttons: the value typed in the dialog reaches the knob
    [Fact]
    public void PumpTwoSetpointsTypedInTheDialogReachTheirKnobs()
    {
        Start();
        var free = Form1.FreeTestForm;
        try
        {
            Action<string, string> type = (button, text) => Bench.WithDialogs(() => Raise(Field<Button>(free, button), "OnClick", EventArgs.Empty), f =>
            {
                Field<TextBox>(f, "textBox_value").Text = text;
                Field<Button>(f, "button_ok").PerformClick();
            });
            type("Rpo2ActionButton", "20");
            Assert.Equal(20, free.gaugerpo2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value);
            Assert.Equal(20, free.label_rpo2.NumericIndicators[IntConstants.cvd(2)].Value);
            type("button_set_rpm2", Form1.MAX_SPEED.ToString());
            Assert.Equal(Form1.MAX_SPEED, free.gaugerpm2.CircularGauges[IntConstants.cvd(2)].Knobs[IntConstants.cvd(2)].Value);
        }
        finally { Stop(); }
    }

    // The regulator currents: the open loop current goes out with a point as the other currents do (Form1's
    // start sets NumberFormat so), a knob at 0 as "0"; the RPO label keeps the current it was given
    [Fact]
    public void RegulatorCurrentsGoOutWithAPointAndStayOnTheirLabels()
    {
        Start();
        var free = Form1.FreeTestForm;
        var format = Form1.NumberFormat;
        var culture = Thread.CurrentThread.CurrentCulture;
        try
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            Form1.NumberFormat = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." };
            Form1.datipompa.RegulatorType = "PILOTED_BY_CURRENT";
            Form1.datipompa.PumpEquipment = "COMMON_RAIL";
            Form1.datipompa.PressureControl = "OPEN_LOOP";
            Form1.datipompa.estensione = "OFF";
            Form1.datipompa.I_RegulatorCurrentForInjTests = 1500;
            free.PILOTAGGIO_DENSO = false;
            free.gaugerpo1.CircularGauges["gauge1"].Knobs["i"].Value = 40;
            var drvp = free.gaugedrvp.CircularGauges["gauge1"].Knobs["i"];
            drvp.Value = 12.5;
            free.impostaregolatori();
            Assert.Equal(1500, free.label_RPO1A.NumericIndicators["num1"].Value);
            Assert.Equal(C.SET_CORRENTE_DRVP + ":12.5", Queue().Last());

            drvp.Value = 0;
            Clear();
            free.impostaregolatori();
            Assert.Equal(C.SET_CORRENTE_DRVP + ":0", Queue().Last());

            // The same current while a test runs
            Form1.TESTINCORSO = true;
            drvp.Value = 12.5;
            Clear();
            Raise(free, "SendDrvpCurrentIfActive");
            Assert.Equal(new[] { C.SET_CORRENTE_DRVP + ":12.5" }, Queue());
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Form1.NumberFormat = format;
            Stop();
        }
    }

    [Fact]
    public void FilesTabListsTheLoadedParameterFilesOfTheChosenKind()
    {
        Start();
        var free = Form1.FreeTestForm;
        var dir = System.IO.Path.Combine(Application.StartupPath, "Parametri_caricati");
        var files = new[] { System.IO.Path.Combine(dir, "FREEDRV.inj1"), System.IO.Path.Combine(dir, "FREEDRV.ecu1") };
        try
        {
            System.IO.Directory.CreateDirectory(dir);
            foreach (var f in files) System.IO.File.WriteAllText(f, "");
            var list = Field<ListBox>(free, "fileList");
            Field<RadioButton>(free, "mirrorRailbar").Checked = true;
            Assert.Contains(list.Items.Cast<string>(), s => s.EndsWith("FREEDRV.inj1"));
            Assert.DoesNotContain(list.Items.Cast<string>(), s => s.EndsWith("FREEDRV.ecu1"));
            Field<RadioButton>(free, "mirrorRpm2").Checked = true;
            Assert.Contains(list.Items.Cast<string>(), s => s.EndsWith("FREEDRV.ecu1"));
        }
        finally
        {
            foreach (var f in files) System.IO.File.Delete(f);
            if (!System.IO.Directory.EnumerateFileSystemEntries(dir).Any()) System.IO.Directory.Delete(dir);
            Stop();
        }
    }

    [Fact]
    public void DrvUpStepRunsItsPhasesAndTheDrvCommandsReachTheBoard()
    {
        Start();
        var drv = Form1.DRVTestForm;
        try
        {
            Form1.STEPS_TESTDRV_CONTINUITY = 0;
            Form1.STEPS_TESTDRV_FUNCTIONALITYUP = 1;
            Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN = 0;
            Form1.testdrv_functionalityup[1].MotorSpeed = 500;
            Form1.testdrv_functionalityup[1].MaxPressure = 700;
            Form1.datipompa.PumpEquipment = "X3 534";
            Form1.INVERTER_UTILIZZATO = "ABB";
            drv.caricaTEST_DRV();
            var list = Field<ListView>(drv, "listView1");
            Assert.Equal("Up 500 RPM", list.Items.Cast<ListViewItem>().Single().Text);
            list.Items[0].Checked = true;
            Raise(drv.button1, "OnClick", EventArgs.Empty);
            Assert.True(Form1.TESTINCORSO_DRV);
            Assert.Equal("READY", drv.stato_test[0]);

            // Phase 0 on the main timer's tick: current, pressure, speed and motor, then the step timer
            Tick();
            Assert.Equal(1, drv.FASE_TEST);
            Assert.True(drv.StepTimer.Enabled);
            Assert.Equal(new[] {
                C.SET_CORRENTE_DRVP + " 0", C.SET_IMPOSTA_PRESSIONE + " " + Form1.calcola_pressione(700),
                C.SET_CONTROLLO_PRESSIONE_ON, C.SET_TENSIONE_INVERTER + " " + Form1.calcola_velocita(500),
                C.SET_ROTAZIONE_SINISTRA_ABB, C.SET_START_MOTORE_ABB }, Queue());

            // Phase 1 once the step timer has run out: the DRV commands are polled on the board
            Clear();
            for (int i = 0; i < 200 && drv.StepTimer.Enabled; i++) { Application.DoEvents(); Thread.Sleep(10); }
            Tick();
            Assert.Equal(2, drv.FASE_TEST);
            Assert.True(Echoed(s => s == StringVault.GetString(62252) || s == StringVault.GetString(62256)), "no DRV answer");

            // Phase 2 waits for the PID to saturate, which only a DRV answer could tell
            Tick();
            Assert.Equal(2, drv.FASE_TEST);
        }
        finally
        {
            drv.FASE_TEST = 0;
            Form1.STEPS_TESTDRV_FUNCTIONALITYUP = 0;
            Form1.testdrv_functionalityup[1] = default(Form1.TESTDRV_FUNCTIONALITYUP);
            Stop();
        }
    }
}
