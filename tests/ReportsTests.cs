// Reports: the report store (StoreData over the db4o stand-in, in the file the code names) as the injector
// test and the start-up fill it, and the F8 reports panel, which reads the report database.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Db4objects.Db4o;
using Xunit;
using ZALVOTRA;

public class ReportsTests : IDisposable
{
    readonly string kept = StoreData.path_db + ".kept";

    // The store file is the program's own: a copy already there is put back afterwards.
    public ReportsTests()
    {
        Bench.ShipData();
        if (File.Exists(StoreData.path_db)) File.Move(StoreData.path_db, kept);
    }

    public void Dispose()
    {
        File.Delete(StoreData.path_db);
        if (File.Exists(kept)) File.Move(kept, StoreData.path_db);
    }

    // As the injector test's phase 1 starts the report of the injector under test, then the run counts a failure or not
    static void StoreInjectorReport(FormTestIniettore inj, string serial, byte failures)
    {
        var report = new Report();
        report.StartReport(Form1.MATRICOLA_SCHEDA, "CODE1", (byte)inj.INIETTORE_DA_TESTARE, Form1.SERIAL, serial, 2, 0);
        report.AddTestData(1, 1000, 500, 12.0f, 2.0f, 0.5f, 100);
        report.AddResult(1, 12.34f, 0.1f, "OK", 40f);
        report.final_result = failures;
        Bench.Set(inj, "currentReport", report);
        inj.StoreOnLocalDB();
    }

    static Identity[] StoredIdentities()
    {
        IObjectContainer db = Db4oFactory.OpenFile(StoreData.path_db);
        try { return db.QueryByExample(typeof(Identity)).Cast<Identity>().ToArray(); }
        finally { db.Close(); }
    }

    [Fact]
    public void InjectorTestReportsAreStoredInTheNamedFileAndListedWithTheirResult()
    {
        var inj = Form1.InjectorTestForm;
        string code = Form1.datiiniettore[inj.INIETTORE_DA_TESTARE].CODICE;
        Form1.datiiniettore[inj.INIETTORE_DA_TESTARE].CODICE = "NEWCODE";
        try
        {
            StoreInjectorReport(inj, "SN-GOOD", 0);
            StoreInjectorReport(inj, "SN-BAD", 1);
        }
        finally
        {
            Bench.Set(inj, "currentReport", null);
            Form1.datiiniettore[inj.INIETTORE_DA_TESTARE].CODICE = code;
        }

        Assert.True(File.Exists(StoreData.path_db));
        var store = new StoreData();
        var reports = store.GetReportItem();
        Assert.Equal(new[] { "SN-GOOD GOOD NEWCODE", "SN-BAD BAD NEWCODE" }, reports.Select(r => r.injSN + " " + r.inj_result + " " + r.inj_coding));
        Assert.Equal(12.3f, reports[0].value[1]);
        Assert.Equal(0.3f, reports[0].delta_target[1], 3);
        Assert.True(store.DataOnDB());
    }

    [Fact]
    public void StartUpKeepsOneIdentityWithTheLatestLicenceDate()
    {
        DateTime licence = Form1.LICENZA_DATA;
        try
        {
            Form1.LICENZA_DATA = new DateTime(2030, 1, 31);
            Bench.Call(Bench.Main, "UpdateDBInfo");
            Form1.LICENZA_DATA = new DateTime(2031, 6, 30);
            Bench.Call(Bench.Main, "UpdateDBInfo");
        }
        finally { Form1.LICENZA_DATA = licence; }

        Assert.Equal(new DateTime(2031, 6, 30), Assert.Single(StoredIdentities()).expLicDate);
    }

    [Fact]
    public void WithNoReportStartedNothingIsStoredAndAnEmptyStoreListsNothing()
    {
        Form1.InjectorTestForm.StoreOnLocalDB();

        var store = new StoreData();
        Assert.Empty(store.GetReportItem());
        Assert.False(store.DataOnDB());
        Assert.False(File.Exists(StoreData.path_db));
    }

    // SQL run on the shipped report database (db_report.accdb, shipped anew for each test) through the program's
    // database stand-in, with the connection string of the program's settings. Reached by reflection: its types
    // share their names with System.Data's, and the settings class is internal.
    static void RunOnReportDatabase(string sql, params object[] values)
    {
        var program = typeof(Form1).Assembly;
        object settings = Bench.Get<object>(program.GetType("ZALVOTRA.Properties.Settings"), "Default");
        object db = Activator.CreateInstance(program.GetType("System.Data.OleDb.OleDbConnection"), Bench.Get<string>(settings, "db_reportConnectionString"));
        Bench.Call(db, "Open");
        object command = Activator.CreateInstance(program.GetType("System.Data.OleDb.OleDbCommand"), sql, db);
        foreach (var value in values)
            Bench.Call(Bench.Get<object>(command, "Parameters"), "AddWithValue", "value", value);
        Bench.Call(command, "ExecuteNonQuery");
        Bench.Call(db, "Close");
    }

    [Fact]
    public void F8ListsTheRowsOfTheReportDatabase()
    {
        var main = Bench.Main;
        var reports = Form1.ReportsForm;
        bool shown = Form1.STATO_F8;
        Form1.STATO_F8 = false;
        try
        {
            RunOnReportDatabase("INSERT INTO [test_iniettori] VALUES (?)", 101L);
            RunOnReportDatabase("INSERT INTO [test_iniettori] VALUES (?)", 102L);
            Bench.Call(main, "HandleF8Event", null, EventArgs.Empty);

            Assert.Same(Bench.Get<Panel>(main, "panel_main"), reports.panel_main.Parent);
            var tables = Bench.Get<db_reportDataSet>(reports, "db_reportDataSet");
            Assert.Equal(new[] { 101L, 102L }, tables.test_iniettori.Rows.Cast<DataRow>().Select(r => (long)r["id"]));
            Assert.Empty(tables.test_pompe.Rows);
            // What the injector report's viewer is handed as its DataSet1
            var viewer = Bench.Get<Microsoft.Reporting.WinForms.ReportViewer>(reports, "reportViewer2");
            var rows = (IEnumerable)viewer.LocalReport.DataSources.Single(d => d.Name == "DataSet1").Value;
            Assert.Equal(new object[] { 101L, 102L }, rows.Cast<DataRowView>().Select(r => r["id"]));
        }
        finally
        {
            Form1.STATO_F8 = shown;
            reports.panel_main.Parent = reports;
        }
    }
}
