// The injector test (F4, FormTestIniettore) as Form1 joins it, behind the licence gate (Bench.Main), with
// the sample injector src/Data/program/{Defaults,PARFOLDER}/DENSO/SAMPLE1.parx and the device stand-ins
// running. The injector test's report database has a hidden connection string (StringVault 23457), which the
// database stand-in refuses as malformed: the steps that reach it (cancella_report_singolo when a slot is
// taken, cancella_reports at the start, SaveTestRecord after a measure) throw, and the tests go on from there
// as the program does once WinForms has shown the exception.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZALVOTRA;

public class InjectorTests : IDisposable
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
    readonly List<Action> undo = new List<Action>();
    readonly List<string> shown = new List<string>();   // title and text of each message the closer answered
    readonly Timer closer = new Timer { Interval = 100 };
    readonly string lastSlots = Application.StartupPath + "38898";   // WriteTestReport's file: StartupPath + StringVault 38898
    readonly bool lastSlotsThere;
    readonly Form1 main;
    readonly FormTestIniettore form;
    string typed = "";   // what the closer types in the code or serial dialog
    bool answerYes;

    public InjectorTests()
    {
        Bench.ShipData();
        main = Bench.Main;
        form = Form1.InjectorTestForm;
        lastSlotsThere = File.Exists(lastSlots);
        // A bench at rest, whatever another test left: no test running, no alarm.
        foreach (var flag in typeof(Form1).GetFields(All).Where(f => f.IsStatic && f.FieldType == typeof(bool) && f.Name.StartsWith("TESTINCORSO")))
            Set(flag.Name, false);
        foreach (var flag in new[] { "RICHIEDI_VELOCITA", "TESTCOOLING_INCORSO", "QRCODER_CONNESSO", "programma_bloccato_per_allarme", "LICENZA_SCADUTA", "STATO_F4" })
            Set(flag, false);
        Set("TERMOREGOLAZIONE", true);                     // F1 pressed: pump and thermoregulation on
        Set("POMPA_SELEZIONATA", true);                    // a pump chosen in F2 (its files are ciphered here)
        Set("T1_ATTUALE", (double)Form1.MIN_TEMP_TEST);    // oil warm enough to start
        var pump = Form1.datipompa;                        // the bench pump's profile comes from the hidden machine model
        pump.PumpDirection = "CLOCKWISE";
        Set("datipompa", pump);
        for (int i = 0; i < Form1.buffer_oneshot.Length; i++)
            Form1.buffer_oneshot[i] = "";                  // as the constructor leaves them
        Bench.Call(main, "AssignCommandNames");
        closer.Tick += (s, e) => Answer();
        closer.Start();
    }

    public void Dispose()
    {
        closer.Dispose();
        Form1.TESTINCORSO = false;
        Bench.Call(form, "UpdateTestControls", null, null);
        for (int slot = 2; slot <= 6; slot++)
            Bench.Call(form, "HandleInjector" + slot + "Reset", null, null);
        Bench.Set(form, "reimposta_inj", false);
        undo.Reverse();
        undo.ForEach(a => a());
        if (!lastSlotsThere)
            File.Delete(lastSlots);
    }

    void Set(string name, object value)
    {
        var field = typeof(Form1).GetField(name, All);
        object old = field.GetValue(null);
        undo.Add(() => field.SetValue(null, old));
        field.SetValue(null, value);
    }

    // Answers the modal dialogs: the code and serial dialogs get typed, FormYesNo answerYes, a message is noted and closed.
    void Answer()
    {
        foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
        {
            if (dialog is FormInputCode || dialog is FormInputSerial)
            {
                dialog.Controls.OfType<TextBox>().Single().Text = typed;
                ((Button)dialog.Controls.Find("button_ok", true)[0]).PerformClick();
            }
            else if (dialog is FormYesNo)
                ((Button)dialog.Controls.Find(answerYes ? "yesBtn" : "noBtn", true)[0]).PerformClick();
            else
            {
                var text = dialog.GetType().GetField("msgbox_text", All);
                shown.Add(dialog.Text + ": " + (text == null ? "" : text.GetValue(dialog)));
                dialog.Close();
            }
        }
    }

    ComboBox Codes { get { return Bench.Get<ComboBox>(form, "CodeComboBox"); } }
    ListBox Files { get { return Bench.Get<ListBox>(form, "InjectorListBox"); } }

    // The manufacturer chosen in the list of folders (RefreshFileList), then one of its files (OpenInjectorFile).
    void Load(string file)
    {
        Codes.SelectedIndex = -1;
        Codes.SelectedItem = Codes.Items.Cast<object>().Single(c => c.ToString().EndsWith("DENSO"));
        Files.SelectedIndex = -1;
        Files.SelectedItem = file;
    }

    void Install(int slot)
    {
        Load("SAMPLE1.parx");
        // The slot is taken up to cancella_report_singolo, the report database step
        Assert.Throws<ArgumentException>(() => Bench.Call(form, "HandleInjectorSlot" + slot + "Click", null, null));
    }

    // Slot 1 with its leak-off test as the only row. The program builds a slot's list after the database step,
    // from the test names in da_cercare (StringVault 23341...) and name prefixes that are hidden strings, so
    // here the test puts the sample's leak-off test in the list itself and ticks only that.
    void Recipe()
    {
        Install(1);
        Bench.Call(form, "ApplyTestList1", null, null);   // "-": every test of slot 1 unticked
        form.listBox_test1.Items.Add("INJLKOF", true);
        Bench.Call(form, "OnTestTick", null, null);       // the idle timer rebuilds the rows
        Assert.Equal(new[] { "1", "INJLKOF" }, form.listView1.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(2).Select(s => s.Text));
    }

    void Start()
    {
        Bench.Call(form, "OnStartTestClicked", null, null);
    }

    [Fact]
    public void F4ShowsTheInjectorTestAndLoadsTheSampleFileOfTheChosenManufacturer()
    {
        Bench.Call(main, "ToggleF4", null, null);
        try
        {
            Assert.Same(main.panel_main, form.panel_main.Parent);
            Load("SAMPLE1.parx");
            Assert.Equal(new object[] { "SAMPLE1.parx" }, Files.Items.Cast<object>());
            Assert.Equal("SAMPLE1", Form1.datiiniettore[0].InjectorCode);
            Assert.Equal("DENSO", Form1.datiiniettore[0].Manufacturer);
            Assert.Equal("INJLKOF", Form1.datitest[0, 1].Name);
            Assert.Equal(500, Form1.datitest[0, 1].SettedPressure);
            Assert.Equal("NORMAL INJECTOR", Bench.Get<Label>(form, "InjectorTypeLabel").Text);
            Assert.True(form.button_p1.Enabled);
            Assert.Empty(shown);
        }
        finally
        {
            Bench.Call(main, "ToggleF4", null, null);
        }
        Assert.Same(form, form.panel_main.Parent);
    }

    [Fact]
    public void AListedFileMissingFromTheParameterFolderIsReported()
    {
        // Listed from Defaults, read from PARFOLDER: a "key;value" parameter file (LoadInjectorData(string))
        string listed = Path.Combine(Application.StartupPath, "Defaults", "DENSO", "MISSING1.dat");
        File.WriteAllText(listed, "");
        try
        {
            // After the report the load stops: OpenInjectorFile then checks the name against no injector code
            Record.Exception(() => Load("MISSING1.dat"));
        }
        finally
        {
            File.Delete(listed);
        }
        Assert.Single(shown);
        Assert.Contains("FileNotFoundException", shown[0]);
        Assert.Contains(Path.Combine("PARFOLDER", "DENSO", "MISSING1.dat"), shown[0].Replace('\\', '/').Replace("//", "/"));
    }

    [Fact]
    public void TheLoadedInjectorGoesOnASlotAndComesOffIt()
    {
        Install(6);
        Assert.True(form.INIETTORE_INSTALLATO[6]);
        Assert.Equal("SAMPLE1", Form1.datiiniettore[6].InjectorCode);
        Assert.Equal("INJLKOF", Form1.datitest[6, 1].Name);
        Assert.EndsWith("SAMPLE1.parx", form.label_inj6.Text);
        Assert.False(Codes.Enabled);

        Bench.Call(form, "HandleInjector6Reset", null, null);
        Assert.False(form.INIETTORE_INSTALLATO[6]);
        Assert.True(Codes.Enabled);
    }

    [Fact]
    public void WithAnExpiredLicenceAnInjectorMissingFromItsListIsRefused()
    {
        Load("SAMPLE1.parx");
        Set("LICENZA_SCADUTA", true);   // its list of injectors (Form1.injectorList) lacks the sample
        // The refusal ends in the reports view's refresh
        Record.Exception(() => Bench.Call(form, "HandleInjectorSlot2Click", null, null));
        Assert.False(form.INIETTORE_INSTALLATO[2]);
        Assert.DoesNotContain("SAMPLE1", form.label_inj2.Text);
    }

    [Fact]
    public void ACorrectionCodeIsCheckedAndAWrongOneRejected()
    {
        Install(1);
        // The sample's code type MCC: 8 hex pairs, the last the XOR of the others (LicenseValidator.mp)
        typed = "0102030405060700";
        Bench.Call(form, "ValidateCode1", null, null);   // textBox1's click opens the code dialog
        Assert.Equal("0102030405060700", Form1.datiiniettore[1].CODICE);
        Assert.Empty(shown);

        typed = "0102030405060701";
        Bench.Call(form, "ValidateCode1", null, null);
        Assert.Single(shown);
        Assert.Equal("", form.textBox1.Text);
        Assert.Equal("", Form1.datiiniettore[1].CODICE);
    }

    [Fact]
    public void StopAnsweredNoEndsTheRunAndLeavesItsRowsNotTested()
    {
        Recipe();
        Assert.Throws<ArgumentException>(() => Start());   // the start's reset is a report database step
        Assert.True(Form1.TESTINCORSO_INIETTORE);
        answerYes = false;
        // The stop is taken also while the room is below the test temperature
        Set("temperature_sensor_install", true);
        Set("T1_ATTUALE", (double)Form1.MIN_TEMP_TEST - 1);
        Start();   // "STOP": FormYesNo asks whether to start again
        Assert.False(Form1.TESTINCORSO_INIETTORE);
        Assert.Equal("NOT TESTED", form.stato_test[0]);
        Assert.Equal("START TEST", form.button_START_TEST.Text);
    }

    [Fact]
    public void ATestRunsToItsResultOnTheBoardAndItsReportIsStored()
    {
        var storeData = typeof(Form1).Assembly.GetType("ZALVOTRA.StoreData");
        string db = (string)storeData.GetField("path_db").GetValue(null);
        byte[] saved = File.Exists(db) ? File.ReadAllBytes(db) : null;
        Func<IList> reports = () => (IList)storeData.GetMethod("GetReportItem").Invoke(Activator.CreateInstance(storeData), null);
        int before = reports().Count;
        Bench.Call(main, "LoadSettings");
        Bench.Call(main, "Connect");
        // The simulator takes the rail pressure as set: the board's reading commands are hidden values
        var simulator = Bench.Get<ToolStripMenuItem>(main, "SimulatorMenuItem");
        Set("SIMULATORE", false);
        Set("ALLARMI_BLOCCANTI", Form1.ALLARMI_BLOCCANTI);
        simulator.Enabled = true;
        simulator.Checked = false;
        simulator.PerformClick();
        try
        {
            Recipe();
            // Another model loaded after slot 1 was filled: the report names slot 1's
            string loaded = Form1.datiiniettore[0].InjectorCode;
            undo.Add(() => Form1.datiiniettore[0].InjectorCode = loaded);
            Form1.datiiniettore[0].InjectorCode = "OTHER1";
            // The flow reading as the start leaves it (the board's reading commands are hidden values): 8, outside
            // the sample's leak-off band of 40 +/- 5
            Set("FLUSSO_INJ", ConstantTable.dfi(8));
            typed = "SN-0001";
            Bench.Call(form, "OpenSerialInput4", null, null);   // slot 1's serial button
            Assert.Throws<ArgumentException>(() => Start());
            answerYes = true;
            Start();   // "STOP", then Yes: the run starts again, past the database step
            Assert.True(Form1.TESTINCORSO);
            // Form1's main timer drives the phases; the simulator's countdown there stops at IntConstants.cvd(2),
            // the last seconds are the one-second timer's (not run here: its alarm check loops on hidden values)
            for (int tick = 0; tick < 400 && Form1.TESTINCORSO; tick++)
            {
                Record.Exception(() => Bench.Call(main, "OnMainTimerTick", null, null));   // database and dashboard errors
                if (tick % 8 == 7 && Form1.QUANTOMANCA > 0)
                    Form1.QUANTOMANCA--;
            }
            Assert.False(Form1.TESTINCORSO);
            Assert.Equal("OK", form.stato_test[0]);
            Assert.Equal(8f.ToString("f2"), form.listView1.Items[0].SubItems[2].Text);
            Assert.Equal("Not_Passed", form.listView1.Items[0].SubItems[3].Text);

            // The board stand-in answered the run's commands on the link
            var link = main.BoardConnection;
            Func<bool> answered = () => link.dati_comando_oneshot.Any(c => c.evaso && !string.IsNullOrEmpty(c.rx));
            for (int wait = 0; wait < 30 && !answered(); wait++)
                System.Threading.Thread.Sleep(100);
            Assert.True(answered());

            IList stored = reports();
            Assert.Equal(before + 1, stored.Count);
            object report = stored[stored.Count - 1];
            Func<string, object> get = name => report.GetType().GetProperty(name).GetValue(report);
            Assert.Equal("SAMPLE1", get("test_plan_nane"));
            Assert.Equal("SN-0001", get("injSN"));
            Assert.Equal((byte)1, get("position"));
            Assert.Equal(500, ((int[])get("pressure"))[0]);
            Assert.Equal("Not_Passed", ((string[])get("result"))[0]);
            Assert.Equal("BAD", get("inj_result"));
        }
        finally
        {
            simulator.Checked = false;
            main.BoardConnection.Disconnect();
            Bench.Set(main, "communication", null);
            if (saved != null) File.WriteAllBytes(db, saved); else File.Delete(db);
        }
    }

    [Fact]
    public void TheLastSlotFileIsRestored()
    {
        Load("SAMPLE1.parx");
        // StartupPath + StringVault 38566, its keys and separator ((char)IntConstants.cvd(79)) as the stand-ins give them
        string file = Application.StartupPath + "38566";
        File.WriteAllLines(file, new[] { "38590OSAMPLE1.parx", "38600O38618" });
        try
        {
            Assert.Throws<ArgumentException>(() => Bench.Call(form, "OnTestStateChanged", null, null));
        }
        finally
        {
            File.Delete(file);
        }
        Assert.True(form.INIETTORE_INSTALLATO[1]);
        Assert.EndsWith("SAMPLE1.parx", form.label_inj1.Text);
    }
}
