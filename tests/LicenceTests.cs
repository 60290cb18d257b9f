// The machine licence (LicenseValidator2), the injector code checks (LicenseValidator, SlotTable), the coder
// link on Form1.serialPort and the CIV coding server, behind the licence gate. Licence files are made here with
// a key pair of the test's own, set into a LicenseValidator2 instance (the program's keys are placeholders),
// written where the code reads them (AppDomain BaseDirectory + name) and removed after. The coder and the CIV server are the stand-ins that
// stubs/devices.sh starts (stubs/coder, stubs/civ). MessageBoxes are closed by a WinForms timer (Shown).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CryptoLib;
using Xunit;
using ZALVOTRA;

public class LicenceTests
{
    const string CoderPort = "/tmp/zalvotra-coder";
    const int CivPort = 5030;
    static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
    static readonly string Key = NewKey();

    public LicenceTests() { Bench.ShipData(); }

    static string NewKey()
    {
        using (var rsa = new RSACryptoServiceProvider(1024)) return rsa.ToXmlString(true);
    }

    // The texts of the message boxes shown while action runs; each is closed as it comes up
    static List<string> Shown(Action action)
    {
        return Bench.WithDialogs(action).Select(f => f.Text + "|" + string.Join("|", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
            .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f)))).ToList();
    }

    // A licence file as the licence maker writes it: the record's XML encrypted with the public key, in Base64
    static void Write(string file, object record)
    {
        var data = Encoding.UTF8.GetBytes(Util.SerializeObject(record));
        File.WriteAllText(Dir + file, Convert.ToBase64String(new RabCrypto(Key, 16).Encrypt(data, true, false)));
    }

    static void Remove(params string[] files)
    {
        foreach (var f in files) File.Delete(Dir + f);
    }

    static LicenseValidator2 WithTestKey()
    {
        var v = new LicenseValidator2();
        Bench.Set(v, "secondKey", Key);
        return v;
    }

    static DataLicense Licence(string id, int days)
    {
        return new DataLicense { Code = "LIC-7", id = id, ExipedDateLic = DateTime.Today.AddDays(days), num_parameter = 6 };
    }

    static string MachineId { get { return new LicenseValidator2().GetMachineId(); } }

    [Fact]
    public void NoLicenceFileIsReportedWithTheMachineCode()
    {
        Assert.False(File.Exists(Dir + "rm.lgk"));
        int status = 0;
        var texts = Shown(() => status = new LicenseValidator2().GetRemainingDays());
        Assert.Equal(-1, status);
        Assert.Contains(texts, t => t.Contains("tidak tersedia") && t.Contains("Kode mesin anda adalah:\n" + MachineId));
    }

    [Fact]
    public void LicenceMadeForThisMachineIsRead()
    {
        try
        {
            Write("rm.lgk", Licence(MachineId, 40));
            Write("rm.lgk2", new DataOption { ID_options = MachineId, id_opt2 = "LIC-7", id_opt9 = "201109" });
            Write("rm.lgk3", new InjectorList { inj1 = "0445110", inj2 = "095000" });
            var v = WithTestKey();
            Assert.Equal(40, v.GetRemainingDays());
            Assert.Equal("LIC-7", LicenseValidator2.LicenseCode);
            Assert.Equal(DateTime.Today.AddDays(40), v.LoadLicense().ExipedDateLic);
            Assert.Equal("201109", v.LoadOptions().id_opt9);
            Assert.Equal("095000", v.LoadInjectorList().inj2);
        }
        finally { Remove("rm.lgk", "rm.lgk2", "rm.lgk3"); }
    }

    [Fact]
    public void LicenceForAnotherMachineIsRefused()
    {
        try
        {
            Write("rm.lgk", Licence("OTHERDISK*00:11:22:33", 40));
            int status = 0;
            var texts = Shown(() => status = WithTestKey().GetRemainingDays());
            Assert.Equal(-1, status);
            Assert.Contains(texts, t => t.Contains("tidak cocok dengan komputer ini"));
        }
        finally { Remove("rm.lgk"); }
    }

    [Fact]
    public void ExpiredLicenceIsRefused()
    {
        try
        {
            Write("rm.lgk", Licence(MachineId, -3));
            int status = -1;
            var texts = Shown(() => status = WithTestKey().GetRemainingDays());
            Assert.Equal(0, status);
            Assert.Contains(texts, t => t.Contains("kadaluarsa"));
        }
        finally { Remove("rm.lgk"); }
    }

    [Fact]
    public void LicenceNotMadeWithTheProgramsKeyIsRefused()
    {
        try
        {
            Write("rm.lgk", Licence(MachineId, 40));
            int status = 0;
            var texts = Shown(() => status = new LicenseValidator2().GetRemainingDays());
            Assert.Equal(-1, status);
            Assert.Contains(texts, t => t.Contains("License tidak valid"));
        }
        finally { Remove("rm.lgk"); }
    }

    // SaveActivation takes the date from the network time, which fails here (year 1980): no activation is made
    [Fact]
    public void NoActivationWithoutNetworkTime()
    {
        var v = new LicenseValidator2();
        Assert.False(v.IsActivated(true, "LIC-7"));
        Assert.False(File.Exists(Dir + "min.out"));
        Assert.False(v.UpdateLastExecution());
        Assert.False(File.Exists(Dir + "traverser.sera"));
    }

    // Runs body with injector i of the given maker and code type, then puts the injector's record back
    static void WithInjector(int i, string manufacturer, string codeType, string calibrationId, Action<FormTestIniettore> body)
    {
        var kept = Form1.datiiniettore[i];
        Form1.datiiniettore[i].Manufacturer = manufacturer;
        Form1.datiiniettore[i].CodeType = codeType;
        Form1.datiiniettore[i].Calibration_Id = calibrationId;
        try { body(Form1.InjectorTestForm); }
        finally { Form1.datiiniettore[i] = kept; }
    }

    // Hex bytes followed by their XOR with start
    static string WithControl(int start, params byte[] bytes)
    {
        return string.Concat(bytes.Select(b => b.ToString("X2"))) + bytes.Aggregate(start, (x, b) => x ^ b).ToString("X2");
    }

    // A dongle code's control byte starts from the injector's key mask (its Calibration_Id)
    [Fact]
    public void DensoDongleCodeIsCheckedFromTheInjectorsKeyMask()
    {
        string dongle = WithControl(0x5A, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0x10);
        WithInjector(1, "DENSO", "Dongle", "5A", form =>
        {
            Assert.True(form.CONTROLLACODICE(dongle, 1));
            Assert.False(form.CONTROLLACODICE(dongle + "00", 1));
        });
        WithInjector(1, "DENSO", "Dongle", "5B", form => Assert.False(form.CONTROLLACODICE(dongle, 1)));
    }

    [Fact]
    public void DensoCorrectionCodeIsMadeFromTheCorrections()
    {
        byte[] corrections = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x18, 0x29, 0x3A, 0x4B, 0x5C };
        WithInjector(2, "DENSO", "Dongle", "5A", form =>
        {
            int injector = form.INIETTORE_DA_TESTARE, points = form.PUNTI_DENSO;
            form.INIETTORE_DA_TESTARE = 2;
            form.PUNTI_DENSO = 12;
            for (int i = 1; i <= 12; i++) form.correzione[2, i] = corrections[i - 1];
            try
            {
                Bench.Call(form, "BuildCorrectionCode", 2);
                // Key mask, the corrections from the last back to the first, the XOR of all
                Assert.Equal("5A" + WithControl(0x5A, Enumerable.Reverse(corrections).ToArray()), Form1.datiiniettore[2].CODICE);
                Assert.Equal(Form1.datiiniettore[2].CODICE, form.label_newcode.Text);
            }
            finally { form.INIETTORE_DA_TESTARE = injector; form.PUNTI_DENSO = points; }
        });
    }

    [Fact]
    public void DelphiCodeIsCheckedAndGivesTheResponseTime()
    {
        WithInjector(3, "Delphi", "Standard", "", form =>
        {
            Assert.True(form.CONTROLLACODICE(WithControl(0, 0x01, 0x2C, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88), 3));
            Assert.Equal(0x012C, form.TEMPO_RISPOSTA_ORIGINALE[3]);
            Assert.False(form.CONTROLLACODICE(WithControl(1, 0x02, 0x2C, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88), 3));
            Assert.Equal(0x012C, form.TEMPO_RISPOSTA_ORIGINALE[3]);
            form.TEMPO_RISPOSTA_ORIGINALE[3] = 0;
        });
    }

    // The coder state (flags, phase, port), put back on Dispose
    class CoderState : IDisposable
    {
        readonly bool[] flags = { Form1.Conn_C3I.IsLocked, Form1.QRCODER_CONNESSO, Form1.ANSWER_CONNESSO, Form1.IICCODER_CONNESSO, Form1.vialibera_coder };
        readonly string portName;
        public readonly SerialPort Port = Bench.Get<SerialPort>(Bench.Main, "serialPort");

        public CoderState() { portName = Port.PortName; }

        public virtual void Dispose()
        {
            Port.Close();
            Port.PortName = portName;
            Form1.Conn_C3I.IsLocked = flags[0]; Form1.QRCODER_CONNESSO = flags[1]; Form1.ANSWER_CONNESSO = flags[2];
            Form1.IICCODER_CONNESSO = flags[3]; Form1.vialibera_coder = flags[4]; Form1.fase_coder = "";
        }
    }

    // The coder link: the flags as the FTDI scan leaves them for one coder, Form1.serialPort opened on the
    // coder stand-in. The program's baud rate is a hidden value (cvd(167)) that the pseudo-terminal refuses.
    sealed class CoderLink : CoderState
    {
        public CoderLink(bool c3i = false, bool qr = false, bool iic = false)
        {
            Form1.Conn_C3I.IsLocked = c3i; Form1.QRCODER_CONNESSO = qr; Form1.ANSWER_CONNESSO = false; Form1.IICCODER_CONNESSO = iic;
            Form1.CODER_LICENZA_ERRATA = false;
            Port.PortName = CoderPort;
            Port.BaudRate = 9600;
            Port.Open();
            Port.DiscardInBuffer();
        }

        // Sends a request through Form1.SendBytes, waits for n reply bytes and hands them to the program's
        // handler (Mono's SerialPort never raises DataReceived)
        public void Ask(byte[] request, int n)
        {
            if (request != null) Bench.Call(Bench.Main, "SendBytes", request, 0, request.Length);
            for (int i = 0; i < 60 && Port.BytesToRead < n; i++) Thread.Sleep(50);
            Assert.Equal(n, Port.BytesToRead);
            Bench.Call(Bench.Main, "OnSerialDataReceived", null, null);
        }

        // The test's own word to the coder stand-in: its next licence answer says "not expired"
        public void Valid()
        {
            Port.Write("VALID");
            for (int i = 0; i < 60 && Port.BytesToRead < 2; i++) Thread.Sleep(50);
            Assert.Equal("OK", Port.ReadExisting());
        }
    }

    [Fact]
    public void FtdiScanTakesTheCoderPort()
    {
        var main = Bench.Main;
        // The scan looks at list entry 2 only (its loop bounds are hidden values: from cvd(2), step cvd(4))
        Environment.SetEnvironmentVariable("ZALVOTRA_FTDI_DEVICES", "USB A=;USB B=;62190=" + CoderPort);
        using (var coder = new CoderState())
        try
        {
            Form1.IICCODER_CONNESSO = false;
            Bench.Call(main, "ScanFtdiDevices");
            Assert.Equal(CoderPort, coder.Port.PortName);
            Assert.True(Form1.IICCODER_CONNESSO);
            Assert.Equal("62200", Bench.Get<Label>(main, "box").Text);
        }
        finally { Environment.SetEnvironmentVariable("ZALVOTRA_FTDI_DEVICES", null); }
    }

    [Fact]
    public void IicCoderSerialIsCheckedAgainstTheLicence()
    {
        string sn = Form1.SN_LIC_IIC_CODER;
        DateTime date = Form1.DATA_LICENZA_IIC, now = Form1.Realdatetime;
        using (var link = new CoderLink(iic: true))
        try
        {
            Form1.DATA_LICENZA_IIC = DateTime.Today.AddDays(10);
            Form1.Realdatetime = DateTime.Today;
            Form1.SN_LIC_IIC_CODER = "264";
            link.Ask(new byte[] { 1 }, 8);
            Assert.True(Form1.LICENZA_IIC_OK);
            Assert.Equal("264", Form1.IIC_SERIAL_NUMBER);
            Form1.SN_LIC_IIC_CODER = "265";
            var texts = Shown(() => link.Ask(new byte[] { 1 }, 8));
            Assert.False(Form1.LICENZA_IIC_OK);
            Assert.Contains(texts, t => t.Contains("55720"));
        }
        finally { Form1.SN_LIC_IIC_CODER = sn; Form1.DATA_LICENZA_IIC = date; Form1.Realdatetime = now; }
    }

    // The start's date with the network time failing (as it always does here) against the IIC coder licence date
    [Theory]
    [InlineData(-1, false)]
    [InlineData(1, true)]
    public void IicCoderLicenceDateIsCheckedAgainstTheStartsDate(int days, bool accepted)
    {
        string sn = Form1.SN_LIC_IIC_CODER;
        DateTime date = Form1.DATA_LICENZA_IIC, now = Form1.Realdatetime;
        using (var link = new CoderLink(iic: true))
        try
        {
            Form1.Realdatetime = (DateTime)Bench.Call(typeof(Form1), "ReadRealDate");
            Form1.DATA_LICENZA_IIC = DateTime.Now.AddDays(days);
            Form1.SN_LIC_IIC_CODER = "264";
            Form1.LICENZA_IIC_OK = !accepted;
            var texts = Shown(() => link.Ask(new byte[] { 1 }, 8));
            Assert.Equal(accepted, Form1.LICENZA_IIC_OK);
            Assert.Equal(accepted, !texts.Any(t => t.Contains("licenza scaduta")));
        }
        finally { Form1.SN_LIC_IIC_CODER = sn; Form1.DATA_LICENZA_IIC = date; Form1.Realdatetime = now; }
    }

    // One IIC coding of injector 4: the request to the coder, its licence answer, the code stored
    static void IicCoding(CoderLink link)
    {
        var main = Bench.Main;
        Bench.Set(main, "iicNodeId", (byte)0);
        Form1.fase_coder = StringVault.GetString(61969);
        Bench.Call(main, "ProcessIicCode");
        Bench.Call(main, "ProcessIicCode");
        Assert.Equal(StringVault.GetString(61985), Form1.fase_coder);
        // The program sends the request from offset cvd(2) (a hidden value); here it goes whole
        link.Ask(Form1.Conn_C3I.Buffers.ael, 8);
        Assert.True(Form1.result_iic);
        Bench.Call(main, "ProcessIicCode");
        Assert.Equal("", Form1.fase_coder);
        Assert.EndsWith("0302FF000000", Form1.datiiniettore[4].CODICE);
        Assert.Equal(Form1.datiiniettore[4].CODICE.ToUpper(), Form1.InjectorTestForm.label_newcode.Text);
    }

    [Fact]
    public void IicCodingStoresTheCodeTheCoderConfirms()
    {
        var codec = new FrameCodec();
        codec.ApplyCode(3, "");
        codec.jh(1, 10f, 11.0, 0.5f);
        codec.jh(2, 10f, 9.5, 0.5f);
        codec.LoadTable(4);
        using (var link = new CoderLink(iic: true))
        {
            // The coder's own answer: its licence has expired, which the program reports
            Assert.Contains(Shown(() => IicCoding(link)), t => t.Contains("licenza scaduta"));
            link.Valid();
            Assert.Empty(Shown(() => IicCoding(link)));
        }
    }

    [Fact]
    public void TriggerFrameReachesTheCoderAndItsReplyComesBack()
    {
        var main = Bench.Main;
        int trigger = Form1.TRIGGER_DA_INVIARE;
        using (var link = new CoderLink(qr: true))
        try
        {
            Form1.TRIGGER_DA_INVIARE = 300;
            Form1.vialibera_coder = true;
            Form1.fase_coder = StringVault.GetString(64665);
            Bench.Call(main, "AdvanceCoderPhase");
            Assert.Equal(StringVault.GetString(64675), Form1.fase_coder);
            // Trigger 300 in bytes 3 (300 / 128) and 4 (300 % 128), their XOR in byte 5; the coder sends it back
            link.Ask(null, 7);
            Assert.Equal("00-00-00-02-2C-2E-00", main.risposta_seriale);
            Form1.TRIGGER_DA_INVIARE = 250;
            Form1.vialibera_coder = true;
            Form1.fase_coder = StringVault.GetString(64665);
            Bench.Call(main, "AdvanceCoderPhase");
            link.Ask(null, 7);
            Assert.Equal("00-00-00-01-7A-7B-00", main.risposta_seriale);
        }
        finally { Form1.TRIGGER_DA_INVIARE = trigger; }
    }

    // One main tick. Its later steps need the board link, which these tests don't open, and stop there.
    static void Tick()
    {
        try { Bench.Call(Bench.Main, "OnMainTimerTick", null, EventArgs.Empty); } catch (NullReferenceException) { }
    }

    // A request (its command bytes are hidden: nothing goes out) takes the coder path; with no answer the
    // main tick frees it again after its limit
    [Fact]
    public void CoderThatDoesNotAnswerIsLeftAfterTheTickLimit()
    {
        var main = Bench.Main;
        using (new CoderLink(c3i: true))
        {
            Form1.vialibera_coder = true;
            Form1.fase_coder = StringVault.GetString(64878);
            Bench.Call(main, "ProcessCoderPhase");
            Assert.False(Form1.vialibera_coder);
            main.tick_coder = 2;
            // Away from the ticks that poll the coder and check its port (ticktick multiple of 7, of 69)
            Form1.ticktick = 4;
            for (int i = 0; i < 3; i++) Tick();
            Assert.False(Form1.vialibera_coder);
            Tick();
            Assert.True(Form1.vialibera_coder);
        }
    }

    static void CivServer(string ip, int port)
    {
        FormTaraturaScheda.current_boardSetting.ip_addr = ip;
        FormTaraturaScheda.current_boardSetting.port = port;
    }

    // Nothing in the program sets the server's address (BoardSetting.ip_addr, port): the test does
    [Fact]
    public void AekcCodeIsCheckedByTheCodingServer()
    {
        WithInjector(5, "Delphi", "AEKC Denso", "", form =>
        {
            try
            {
                CivServer("127.0.0.1", CivPort);
                Assert.True(form.CONTROLLACODICE("0A1B2C3D", 5));
                var texts = Shown(() => Assert.False(form.CONTROLLACODICE("ZZ-NO-CODE", 5)));
                Assert.Contains(texts, t => t.Contains("Scanning C3I Interface failed"));
                CivServer(null, 0);
                texts = Shown(() => Assert.False(form.CONTROLLACODICE("0A1B2C3D", 5)));
                Assert.Contains(texts, t => t.Contains("C3I Interface not connected"));
            }
            finally { CivServer(null, 0); }
        });
    }

    // The program's path to these (FormTestIniettore.ProcessCodeAssignment) stops first at the CIV data files,
    // which CryptoHelper.Decrypt can't read with the hidden-value stand-ins
    [Fact]
    public void TargetAndInjectionGoThroughTheCodingServer()
    {
        Assert.True(CivClient.TrySetServer("127.0.0.1", CivPort));
        c_result res = CivClient.SendTargetCommand("BENCH-1", new trgdata { rt = 7 }, new civdata[0], new civfam(), 7);
        Assert.True(res.result);
        Assert.Equal(@"07\0", res.code);
        Assert.Equal("CODE_CALCULATE", CivClient.SendInjection("BENCH-1", "0A1B", new civfam(), new civdata[0], 9));
        Assert.Equal(9, CivClient.GetLastTarget().rt);
        Assert.True(CivClient.TrySetServer("127.0.0.1", CivPort + 1));
        Assert.Null(CivClient.SendCheckedCommand("BENCH-1", "0A1B"));
    }
}
