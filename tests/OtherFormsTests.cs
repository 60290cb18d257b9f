// The smaller forms (FormBack, FormAutoK, FormDaticliente) and the custom test reader, behind the
// licence gate (Bench.Main). Modal dialogs are answered from the test by a WinForms timer that clicks a button.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALVOTRA;

public class OtherFormsTests
{
    public OtherFormsTests() { Bench.ShipData(); }

    // Clicks the named button of each modal window the call opens; a window still open at the next tick is closed
    // and seen again, so a broken button fails the test instead of hanging it
    static List<Form> Clicking(string button, Action call)
    {
        var clicked = new HashSet<Form>();
        return Bench.WithDialogs(call, f => { if (clicked.Add(f)) Bench.Get<Button>(f, button).PerformClick(); else f.Close(); });
    }

    [Fact]
    public void TicketExpiredScreenBlinksTheCountdownAndClosesAtZero()
    {
        var main = Bench.Main;
        Bench.Call(main, "LoadSettings");
        Bench.Call(main, "AssignCommandNames");
        var lingua = Form1.LINGUA; var simulatore = Form1.SIMULATORE;
        var back = new FormBack();
        Bench.Set(main, "backForm", back);          // as its declaration creates it (the constructor is behind the gate)
        try
        {
            Form1.SIMULATORE = false;               // the simulator's alarm reset stops at a hidden frame length
            Form1.TicketExpired = true;
            Form1.timer_show_message = 2;
            Form1.LINGUA = StringTable.cva(10734);  // the first language the screen knows, as the stand-in names it
            back.Show();                            // as the end of start-up shows it (Form1.Constructor.cs)
            var message = Bench.Get<Label>(back, "lblMessage");
            Assert.Equal(StringTable.cva(10258) + "2", message.Text);
            Bench.Call(back, "tmrClosingForm_Tick", null, EventArgs.Empty);
            Bench.Call(back, "tmrClosingForm_Tick", null, EventArgs.Empty);
            Assert.Equal("", message.Text);
            Bench.Call(main, "OnSecondTimerTick", null, EventArgs.Empty);
            Assert.True(back.Visible);
            Bench.Call(main, "OnSecondTimerTick", null, EventArgs.Empty);
            Assert.True(back.IsDisposed);
        }
        finally
        {
            Form1.TicketExpired = false;
            Form1.timer_show_message = Form1.TIMEOUT_MSG_TICKET;
            Form1.LINGUA = lingua; Form1.SIMULATORE = simulatore;
            back.Dispose();
        }
    }

    [Fact]
    public void AutoKComputesKFromTheRealDistanceAndStoresIt()
    {
        var k = Form1.KRDS; var z = Form1.ZRDS; var counts = Form1.COUNTS_RDS;
        var form = new FormAutoK();
        try
        {
            Form1.COUNTS_RDS = "1250";
            Form1.ZRDS = 1000;
            Bench.Get<TextBox>(form, "textBoxAuto").Text = "150";
            Bench.Call(form, "Calcola_K", null, EventArgs.Empty);        // "Ok"
            Assert.Equal(0.6.ToString("F3"), Bench.Get<Label>(form, "LabelK").Text);
            Bench.Call(form, "K_Ok", null, EventArgs.Empty);             // "Acquisisci K"
            Assert.Equal(0.6f, Form1.KRDS);
        }
        finally { Form1.KRDS = k; Form1.ZRDS = z; Form1.COUNTS_RDS = counts; form.Dispose(); }
    }

    [Fact]
    public void AutoKIgnoresAOneCharacterEntryAndKeepsK()
    {
        var k = Form1.KRDS; var counts = Form1.COUNTS_RDS;
        var form = new FormAutoK();
        try
        {
            Form1.COUNTS_RDS = "1250";
            Bench.Get<TextBox>(form, "textBoxAuto").Text = "5";
            Bench.Call(form, "Calcola_K", null, EventArgs.Empty);
            Assert.Equal("", Bench.Get<Label>(form, "LabelK").Text);
            Bench.Call(form, "K_Ok", null, EventArgs.Empty);
            Assert.Equal(k, Form1.KRDS);
        }
        finally { Form1.KRDS = k; Form1.COUNTS_RDS = counts; form.Dispose(); }
    }

    // The INSERT into [InformazioniPompa] goes to the pump test's report database, whose connection string is a
    // hidden value: its error is swallowed, as written
    [Fact]
    public void CustomerDataDialogTakesTheDataAndClosesOnOk()
    {
        var main = Bench.Main;
        var form = new FormDaticliente();
        Bench.Get<TextBox>(form, "tbNome").Text = "Mario Rossi";
        Bench.Get<TextBox>(form, "tbRagioneSociale").Text = "Officina Rossi";
        Bench.Get<TextBox>(form, "tbPartitaIva").Text = "01234567890";
        Assert.Same(form, Assert.Single(Clicking("OKBTN", () => form.ShowDialog())));   // as FormReports opens it
        form.Dispose();

        // The pump reports' CUSTOMERS button opens it as it is, as the injector reports' one does
        var opened = Clicking("OKBTN", () => Bench.Call(Bench.Get<Button>(Form1.ReportsForm, "button_clienti"), "OnClick", EventArgs.Empty));
        Assert.Equal("NOME DEL CLIENTE PER I REPORT :", Bench.Get<Label>(Assert.Single(opened), "label0").Text);
    }

    // FormCreaTest can't be built (its designer stops at a hidden value) and writes elsewhere; this is the reader
    [Fact]
    public void CustomTestFileIsReadIntoTheCustomTests()
    {
        var main = Bench.Main;
        var file = Path.GetTempFileName();
        // A title line, then key:value lines, keys as the stand-in of StringTable gives them (name, measurement, nominal
        // flow, speed)
        File.WriteAllLines(file, new[] { "CUSTOM TESTS", "42071: SINK 1", "42081: DIRECT", "42135: 12", "42157: 1500", "", "42071: SINK 2", "42157: 800" });
        try
        {
            Bench.Call(Form1.InjectorTestForm, "ImportCustomTests", file);
            Assert.Equal("SINK 1", Form1.customdatitest[0, 1].Name);
            Assert.Equal("DIRECT", Form1.customdatitest[0, 1].Measurement);
            Assert.Equal(12f, Form1.customdatitest[0, 1].NominalFlow);
            Assert.Equal(1500, Form1.customdatitest[0, 1].MotorSpeed);
            Assert.Equal("SINK 2", Form1.customdatitest[0, 2].Name);
            Assert.Equal(800, Form1.customdatitest[0, 2].MotorSpeed);
        }
        finally
        {
            File.Delete(file);
            Form1.customdatitest[0, 1] = default(Form1.DATITEST);
            Form1.customdatitest[0, 2] = default(Form1.DATITEST);
        }
    }
}
