// The pump test (F3, FormTestPompa) behind the licence gate: its pump list, the display of a chosen pump, a
// missing pump file, the RPO current read from an RPO table, and a test plan run by the dispatcher through
// its phases to the result rows. Pump files are read through StreamCipher with hidden keys, so no pump's
// data can be made here: the run takes the values an import would have put in Form1 (its pump data and
// step tables), and does for the bench what it would do each second (the countdown, the pressure ramp,
// the pressure and flow readings).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZALVOTRA;

public class PumpTests
{
    public PumpTests() { Bench.ShipData(); }

    // Made by Form1's static initializers, which the main window's first use runs
    static FormTestPompa Pump => Bench.Main != null ? Form1.PumpTestForm : null;

    // Form1's static values (numbers, flags, texts, structures such as the pump data) and the one-shot
    // command queue as they are now; the returned action puts them back.
    static Action Keep()
    {
        var fields = typeof(Form1).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
            .Where(f => !f.IsInitOnly && !f.IsLiteral && (f.FieldType.IsValueType || f.FieldType == typeof(string)))
            .ToDictionary(f => f, f => f.GetValue(null));
        var buffer = (string[])Form1.buffer_oneshot.Clone();
        return () =>
        {
            foreach (var kept in fields) kept.Key.SetValue(null, kept.Value);
            buffer.CopyTo(Form1.buffer_oneshot, 0);
        };
    }

    static string[] Row(ListView list, int i)
    {
        return list.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
    }

    // Runs action while a timer closes the message boxes it shows; returns their texts.
    static List<string> ClosingMessages(Action action)
    {
        return Bench.WithDialogs(action).Select(f =>
        {
            var field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field != null ? (string)field.GetValue(f) : f.Text;
        }).ToList();
    }

    // The RPO tables are looked for at the AppDomain base directory + "defaultRPO_Tables\\": in the program
    // its folder, where the shipped one lies; in the test host this test folder, named without a closing
    // separator, so the table goes where that name points.
    static string ShipRpoTable()
    {
        var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", "Data", "program", "defaultRPO_Tables", "SAMPLE.xml");
        var folder = AppDomain.CurrentDomain.BaseDirectory + "defaultRPO_Tables";
        Directory.CreateDirectory(folder);
        File.Copy(shipped, Path.Combine(folder, "SAMPLE.xml"), true);
        return folder;
    }

    [Fact]
    public void ThePumpsOfAFamilyAreListedAndTheChosenOneIsShown()
    {
        var pump = Pump;
        var families = Bench.Get<ComboBox>(pump, "comboBoxPumpType");
        var pumps = Bench.Get<ListBox>(pump, "listBoxPumps");
        var restore = Keep();
        bool vacuum = Form1.InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM;
        try
        {
            Assert.Contains("SAMPLE", families.Items.Cast<string>());
            families.SelectedItem = "SAMPLE";
            pump.comboBox2_SelectedIndexChanged(null, EventArgs.Empty);
            Assert.Equal(new[] { "SAMPLE.Sharp" }, pumps.Items.Cast<string>());

            // Typing the start of a name selects it; the pump is then read and shown. The sample pump file
            // is empty (its content can't be written here), so it gives no data and no error.
            pump.textBox_pump.Text = "sam";
            Assert.Equal(0, pumps.SelectedIndex);
            var messages = ClosingMessages(() => Bench.Call(pump, "RefreshPumpDisplay"));
            // The import leaves the pump file open until its stream is collected
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Empty(messages);
            var summary = Bench.Get<Label>(pump, "labelPumpSummary").Text;
            Assert.StartsWith("SAMPLE", summary);
            Assert.EndsWith("SAMPLE.Sharp", summary);
            Assert.Equal("", Form1.datipompa.CalibrationTests);
            // No picture of the pump: the placeholder logo
            Assert.NotNull(Bench.Get<PictureBox>(pump, "pictureBoxBackground").BackgroundImage);
        }
        finally
        {
            restore();
            Form1.InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM = vacuum;
        }
    }

    [Fact]
    public void AMissingPumpFileIsReportedAndChangesNothingElse()
    {
        var pump = Pump;
        var restore = Keep();
        try
        {
            Form1.datipompa.Manufacturer = "BEFORE";
            var messages = ClosingMessages(() => Bench.Call(pump, "ImportPumpTestFile", Path.Combine(Application.StartupPath, "PUMPFAMILY", "SAMPLE", "MISSING.Sharp")));
            Assert.Single(messages);
            Assert.Contains("FileNotFoundException", messages[0]);
            Assert.Equal("BEFORE", Form1.datipompa.Manufacturer);
        }
        finally { restore(); }
    }

    [Fact]
    public void TheRpoCurrentIsReadFromThePumpsRpoTable()
    {
        var pump = Pump;
        var restore = Keep();
        var folder = ShipRpoTable();
        try
        {
            Form1.datipompa.RPO_Table = "SAMPLE.xml";
            // Only a "QN" pump converts through its table; the reading may use ',' or '.'
            Form1.datipompa.estensione = "QN";
            Assert.Equal("0.625", pump.GetRPOFromTable("0,5"));
            Assert.Equal("2", pump.GetRPOFromTable("1.5"));
            Form1.datipompa.estensione = "";
            Assert.Equal("0,5", pump.GetRPOFromTable("0,5"));
        }
        finally
        {
            restore();
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void TheStartIsRefusedWhileTheLicenceIsExpired()
    {
        var pump = Pump;
        var restore = Keep();
        try
        {
            Form1.LICENZA_SCADUTA = true;
            Form1.TESTINCORSO = false;
            var messages = ClosingMessages(() => Bench.Call(pump, "StartPumpTestButtonClick", null, EventArgs.Empty));
            Assert.Equal(new[] { "TEST STAND UNCALIBRATED. PLEASE INSERT ACTIVATION CODE IN ORDER TO START THE TESTS" }, messages);
            Assert.False(Form1.TESTINCORSO);
        }
        finally { restore(); }
    }

    [Fact]
    public void TheStartIsRefusedWhileThePumpIsOff()
    {
        var pump = Pump;
        var restore = Keep();
        try
        {
            // Behind the licence gate: the licence flag as a valid licence leaves it
            Form1.LICENZA_SCADUTA = false;
            Form1.temperature_sensor_install = false;
            Form1.MACHINE = "BENCH-TEST";   // as the shipped settings file gives it
            Form1.TERMOREGOLAZIONE = false;
            Form1.TESTINCORSO = false;
            var messages = ClosingMessages(() => Bench.Call(pump, "StartPumpTestButtonClick", null, EventArgs.Empty));
            Assert.Equal(new[] { "TEST CALIBRATION MUST BE EXECUTED BEFORE" }, messages);
            Assert.False(Form1.TESTINCORSO);
            Assert.NotEqual("TEST IN PROGRESS!!", Bench.Get<Button>(pump, "button_STARTTESTPOMPA").Text);

            // A running test is still stopped by the button while the room is below the test temperature
            Form1.temperature_sensor_install = Form1.TESTINCORSO = Form1.TERMOREGOLAZIONE = true;
            Form1.T1_ATTUALE = Form1.MIN_TEMP_TEST - 1;
            Bench.Call(Bench.Main, "AssignCommandNames");
            for (int i = 0; i < Form1.buffer_oneshot.Length; i++) Form1.buffer_oneshot[i] = "";
            Assert.Empty(ClosingMessages(() => Bench.Call(pump, "StartPumpTestButtonClick", null, EventArgs.Empty)));
            Assert.False(Form1.TESTINCORSO);
        }
        finally { restore(); }
    }

    [Fact]
    public void PlannedTestsRunThroughTheirPhasesToTheirResultRows()
    {
        var pump = Pump;
        Bench.Call(Bench.Main, "AssignCommandNames");
        var results = Bench.Get<ListView>(pump, "resultsList");
        var restore = Keep();
        var air = Form1.test_aircleaning[1];
        var eff = Form1.test_efficiency[1];
        var format = Form1.NumberFormat;
        var folder = ShipRpoTable();
        try
        {
            // As the import of a "QN" pump with one air-cleaning and one efficiency step leaves them
            Form1.datipompa.Manufacturer = "SAMPLE";
            Form1.datipompa.PumpDirection = "LEFT";
            Form1.datipompa.PumpEquipment = "DRV and PS";
            Form1.datipompa.estensione = "QN";
            Form1.datipompa.RPO_Table = "SAMPLE.xml";
            Form1.datipompa.CalibrationTests = Form1.datipompa.PressureLostTest = null;
            Form1.STEPS_TEST_AIRCLEANING = Form1.STEPS_TEST_EFFICIENCY = 1;
            Form1.STEPS_TEST_LOWSPEED = Form1.STEPS_TEST_REGULATOR = Form1.STEPS_TEST_DENSOEXT = 0;
            Form1.test_aircleaning[1] = new Form1.TEST_AIRCLEANING { Vacuum = "ON", TestTime = 3, MotorSpeed = 1000, SettedPressure = 100, I_RegulatorCurrent = 0.5f };
            Form1.test_efficiency[1] = new Form1.TEST_EFFICIENCY { Vacuum = "OFF", AdjustingTime = 2, TestTime = 3, MotorSpeed = 1500, SettedPressure = 200, MinFlow = 10, MaxFlow = 15, I_RegulatorCurrent = 1.5f };
            results.Items.Clear();
            Bench.Call(pump, "FillTestList");
            Assert.Equal(new[] { "CALIBMAXFL_1", "-", "-" }, Row(results, 0));
            Assert.Equal(new[] { "CALIBMODEF_01", "-", "-" }, Row(results, 1));

            // What the start-up sets (the number format) and what the start sets past its checks: the start
            // itself stops at its report database (cancella_report), before its rows are marked.
            Form1.NumberFormat = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            for (int i = 0; i < Form1.buffer_oneshot.Length; i++) Form1.buffer_oneshot[i] = "";
            Form1.TESTINCORSO = Form1.TESTINCORSO_POMPA = true;
            Form1.RICHIEDI_VELOCITA = Form1.pid_gia_attivato = false;
            Form1.QUANTOMANCA = 0;
            Form1.StopRampPressure();
            pump.TESTPOMPA_DAESEGUIRE = pump.FASE_TEST = 0;
            pump.TESTS_DENSO_PROGRAMMATI = false;
            pump.stato_test = new[] { "DA ESEGUIRE", "DA ESEGUIRE" };

            // The program's simulator mode: the board's readings are not taken, the main timer sets the
            // pressure to the set one
            Form1.SIMULATORE = true;
            var reportErrors = new List<string>();
            Action second = () =>
            {
                // The bench gives a flow; the second timer counts down while the pressure ramp is idle and
                // runs the ramp; the main timer sets the simulated pressure and calls the dispatcher.
                Form1.FLUSSO_PUMP = 12.5f;
                if (Form1.QUANTOMANCA > 0 && Form1.currPressureRamp.state == 0) Form1.QUANTOMANCA--;
                Form1.RunRampPressure();
                Form1.PRESSIONE_ATTUALE = Form1.PRESSIONE_SETTATA;
                try { pump.GESTIONE_TESTS_POMPA(); }
                catch (ArgumentException e) { reportErrors.Add(e.Message); }
            };
            Func<string[]> queued = () => Form1.buffer_oneshot.Where(c => c != "").ToArray();

            // A phase that stops the run shows a message box: closed, and failing the test
            Assert.Empty(ClosingMessages(() =>
            {
                for (int i = 0; i < 30 && Row(results, 0)[1] == "-"; i++) second();
                for (int i = 0; i < 30 && Row(results, 1)[2] == "-"; i++) second();
            }));
            Assert.Equal(new[] { "CALIBMAXFL_1", 12.5f.ToString("F1") + " l/h", "-" }, Row(results, 0));
            // The RPO current from the pump's table (0.5 -> 0.625), the speed, the pressure ramp
            Assert.Equal(new[] { Form1.comando.KOBOLD_MISURA_POMPA, Form1.comando.SET_EVF_OFF, Form1.comando.SET_CORRENTE_RPO + ":0.625",
                Form1.comando.SET_TENSIONE_INVERTER + "|" + Form1.calcola_velocita(1000), Form1.comando.SET_START_MOTORE_KEB_LEFT,
                Form1.comando.SET_IMPOSTA_PRESSIONE + "," + Form1.calcola_pressione(100) }, queued().Take(6));
            Assert.Equal(new[] { "CALIBMODEF_01", 12.5f.ToString("0.00") + " l/min", "PASSED" }, Row(results, 1));
            // Neither row can be stored in the report table (its connection string is a hidden value)
            Assert.Equal(2, reportErrors.Count(e => e.Contains("initialization string")));
            Assert.Contains(Form1.comando.SET_CORRENTE_RPO + ":2", queued());
            // The flow chart is asked of the second timer, which plots it
            Assert.True(Form1.AGGIORNA_GRAFICO_POMPA);
        }
        finally
        {
            restore();
            Form1.test_aircleaning[1] = air;
            Form1.test_efficiency[1] = eff;
            Form1.NumberFormat = format;
            pump.FASE_TEST = 0;
            pump.NOME_TEST_DAESEGUIRE = "";
            Directory.Delete(folder, true);
        }
    }
}
