/*
 * Reads the installation's encrypted license file and a counter file of injector models into the
 * form's shared static license fields, and builds a 16-character machine ID from the processor ID
 * and a disk serial number. It also provides a decimal parser that accepts either separator, a
 * guard that allows only one running instance, and a closing handler that saves usage counters to
 * disk and then kills the process. The two decrypting loaders share one line format: each line is
 * "KEY^value", split on '^', with the key choosing the target field.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Connections;
using ZALVOTRA.Properties;

#endregion

namespace ZALVOTRA
{
    public partial class Form1 : Form, CommunicationMember
    {
        #region Methods

        /// <summary>
        /// Returns false only when the license file is absent, after setting LICENZA_NON_TROVATA.
        /// Once the file exists the result is true even if reading fails, so callers must check the
        /// LICENZA_* flags rather than the return value.
        /// </summary>
        private bool LoadLicense()
        {
            var r = true;
            var cript = new StreamCipher();
            var path = "";
            if (File.Exists(Application.StartupPath + "\\CALDEBEX_LICENCE_" + TorteviaBC.CRYPT_NSERIE + ".txt"))
                path = Application.StartupPath + "\\CALDEBEX_LICENCE_" + TorteviaBC.CRYPT_NSERIE + ".txt";
            if (path == "")
            {
                LICENZA_NON_TROVATA = true;
                r = false;
                return r;
            }
            try
            {
                // Gives the payment date a default before parsing, so that it has a value when the
                // file has no CODERDTP line.
                LICENZA_DATAPAGAMENTO = DateTime.Now.AddYears(IntConstants.cvd(56));
                var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                var ms = new MemoryStream();
                if (path == Application.StartupPath + "\\CALDEBEX_LICENCE_" + TorteviaBC.CRYPT_NSERIE + ".txt")
                    cript.DecryptStreamWithKeyFour(fs, ms);
                var sr = new StreamReader(ms);
                char c = '^';
                var line = "";
                // The loop runs until ReadLine returns null; the null check skips processing for
                // that final pass. Unknown keys are ignored and a repeated key overwrites the
                // earlier value.
                while (line != null)
                {
                    line = sr.ReadLine();
                    if (line == null)
                        continue;
                    // A recognised key on a line with no '^' makes parse[1] throw. The catch below
                    // then ends parsing, so the remaining lines are not read.
                    var parse = line.Split(c);
                    string idx;
                    // Only the key is upper-cased. Values are trimmed and keep their case.
                    switch (idx = parse[0].ToUpper())
                    {
                        case "VERLIC":
                            VERSIONE_LICENZA = Convert.ToInt32(parse[1].Trim());
                            break;
                        case "MATRIC":
                            LICENZA_MATRICOLA = parse[1].Trim();
                            break;
                        case "CODER":
                            LICENZA_CODER = parse[1].Trim();
                            break;
                        case "QRCODE":
                            LICENZA_QRCODER = parse[1].Trim();
                            break;
                        case "CODERSN0":
                            SN_LIC_IIC_CODER = parse[1].Trim();
                            break;
                        case "IIC":
                            DATA_LICENZA_IIC = Convert.ToDateTime(parse[1].Trim(), culture);
                            break;
                        case "SCADENZA":
                            LICENZA_DATA = Convert.ToDateTime(parse[1].Trim(), culture);
                            // Compares the expiry date against today. An expiry set further ahead
                            // than the IntConstants.cvd(862) day limit marks the license invalid,
                            // and a past expiry marks it expired and blocks coding. The two checks
                            // are independent.
                            var diff = LICENZA_DATA - DateTime.Today;
                            if (diff.Days > IntConstants.cvd(862))
                            {
                                MessageBox.Show("Il sistema non è stato aggiornato negli ultimi mesi. Il sistema non funzionerà se non viene aggiornato.");
                                LICENZA_INVALIDA = true;
                            }
                            if (LICENZA_DATA < DateTime.Today)
                            {
                                LICENZA_SCADUTA = true;
                                BLOCCA_CODIFICA = true;
                            }
                            break;
                        case "CODERDTP":
                            LICENZA_DATAPAGAMENTO = Convert.ToDateTime(parse[1].Trim(), culture);
                            // Strictly later than the payment date, so the payment date itself
                            // still counts as paid.
                            if (DateTime.Today > LICENZA_DATAPAGAMENTO)
                                LICENZA_PAGAMENTO_SCADUTA = true;
                            break;
                        case "ID":
                            LICENZA_ID = parse[1].Trim();
                            break;
                        case "C3I":
                            LICENZA_C3I = Convert.ToDateTime(parse[1].Trim(), culture);
                            break;
                        case "QRCODEDTP":
                            DATA_LICENZA_QR = Convert.ToDateTime(parse[1].Trim(), culture);
                            break;
                        case "ABILHPPSH":
                            // Matching is exact and case-sensitive: only "SI" enables the feature,
                            // and any other text disables it.
                            if (parse[1].Trim() == "SI")
                                ABILITA_HPP_SHARP = true;
                            else
                                ABILITA_HPP_SHARP = false;
                            break;
                        case "MAXINJ":
                            LICENZA_MAX_INIETTORI_UTILIZZABILI = Convert.ToInt32(parse[1].Trim());
                            break;
                    }
                }
                sr.Close();
                sr.Dispose();
                ms.Close();
                ms.Dispose();
                fs.Close();
                fs.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show("Errore di lettura file licenzaSTART");
            }
            return r;
        }

        /// <summary>
        /// Tries a comma decimal separator first and, if parsing throws, retries with a dot. A
        /// second failure, including null input, propagates to the caller. An empty string becomes
        /// "0,000", which yields 0. The shared NumberFormat keeps whichever separator was set last,
        /// and every call sets it to a comma before parsing.
        /// </summary>
        public static float convertipunti(string numero)
        {
            float r;
            METODO_CORRENTE = "convertipunti::convertipunti";
            if (numero == "")
            {
                numero = "0,000";
            }
            try
            {
                NumberFormat.NumberDecimalSeparator = ",";
                r = float.Parse(numero, NumberFormat);
            }
            catch (Exception ex1)
            {
                ex1.ToString();
                NumberFormat.NumberDecimalSeparator = ".";
                r = float.Parse(numero, NumberFormat);
            }
            return r;
        }

        private void LoadHardwareInfo(string drive)
        {
            // With no drive given, takes the root of the first ready drive and then strips its
            // trailing backslash.
            if (drive == string.Empty)
            {
                var allDrives = DriveInfo.GetDrives();
                for (var i = 0; i < allDrives.Length; i++)
                {
                    var d = allDrives[i];
                    if (d.IsReady)
                    {
                        drive = d.RootDirectory.ToString();
                        break;
                    }
                }
            }
            if (drive.EndsWith("\\"))
                drive = drive.Substring(0, drive.Length - 1);
            try
            {
                var mc = new ManagementClass("Win32_Processor");
                var moc = mc.GetInstances();
                // With several processors, each iteration overwrites CPU_INFO, so the last
                // processor's ID is kept.
                foreach (ManagementObject mo in moc)
                {
                    CPU_INFO = mo.Properties["ProcessorId"].Value.ToString().ToUpper();
                }
            }
            catch
            {
                // Any WMI failure falls back to a fixed 12-character ID, so the 8-character
                // substring taken below still works.
                CPU_INFO = "000000000000";
            }
            // Collects each disk's model and interface type, so that the physical-media entries
            // below can be matched to them by position.
            var al = new ArrayList();
            var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            foreach (ManagementObject share in searcher.Get())
            {
                var hdd = new StringHolder();
                hdd.FirstText = share["Model"].ToString();
                hdd.SecondText = share["InterfaceType"].ToString();
                al.Add(hdd);
            }
            var searcher1 = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            int counter = 0;
            // Pairs the Nth physical-media entry with the Nth disk drive and skips USB disks. Each
            // non-USB disk that has a serial overwrites HDD_INFO, so the last one wins. A missing
            // serial only tags the holder with "none" and leaves HDD_INFO unchanged.
            foreach (ManagementObject wmi_HD in searcher1.Get())
            {
                if (counter < al.Count)
                {
                    StringHolder hdd = (StringHolder)al[counter];
                    if (hdd.SecondText != "USB")
                    {
                        if (wmi_HD["SerialNumber"] == null)
                            hdd.ThirdText = "none";
                        else
                            HDD_INFO = wmi_HD["SerialNumber"].ToString();
                    }
                }
                counter += 1;
            }
            HDD_INFO = HDD_INFO.ToUpper();
            HDD_INFO = HDD_INFO.Trim();
            // Pads short serials on the right with 'A' so that the last 8 characters always exist.
            // For example, "WD-123" becomes "WD-123AA".
            if (HDD_INFO.Length < 8)
            {
                var ef = 8 - HDD_INFO.Length;
                for (var j = 0; j < ef; j++)
                    HDD_INFO += "A";
            }
            // For example, CPU "BFEBFBFF000906EA" and HDD "WD-123AA" give ID_INFO
            // "BFEBFBFFWD-123AA".
            ID_INFO = CPU_INFO.Substring(0, 8) + HDD_INFO.Substring(HDD_INFO.Length - 8, 8);
        }

        private void CheckRunningInstance()
        {
            // The list of processes with this name includes the current one, so a count above one
            // means another copy is already running, and this new copy kills itself.
            var AllProcesses = Process.GetProcessesByName("ZALVOTRA");
            if (AllProcesses.Length > 1)
            {
                MessageBox.Show(Resources.VariabiliGestite_Process_AllProcesses__IMPOSSIBILE_AVVIARE_DUE_APPLICAZIONI);
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Does nothing if the counter file does not exist in the roaming application-data folder.
        /// Otherwise it decrypts the file with key three and fills the inct array in file order.
        /// </summary>
        private void LoadInjectorModels()
        {
            var cript = new StreamCipher();
            var filesystem = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (File.Exists(filesystem + "\\TORTEVIA_LICENCE_COUNTER" + ".BIN"))
            {
                try
                {
                    var fs = new FileStream(filesystem + "\\TORTEVIA_LICENCE_COUNTER" + ".BIN", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    var ms = new MemoryStream();
                    cript.DecryptStreamWithKeyThree(fs, ms);
                    var sr = new StreamReader(ms);
                    var c = '^';
                    // The index starts at -1 so that the first LICCNT line fills slot 0. Each
                    // LICCNT line opens a new entry, and each TIPO line sets the model of the
                    // latest entry. A TIPO line before any LICCNT, or more entries than inct
                    // holds, throws and lands in the catch.
                    var x = -1;
                    var line = "";
                    while (line != null)
                    {
                        line = sr.ReadLine();
                        if (line == null)
                            continue;
                        var parse = line.Split(c);
                        // Unlike LoadLicense, this switch trims the key but does not upper-case
                        // it, so keys must match case exactly.
                        switch (parse[0].Trim())
                        {
                            case "LICCNT":
                                x += 1;
                                inct[x].Manufacturer = parse[1].Trim();
                                break;
                            case "TIPO":
                                inct[x].Model = parse[1].Trim();
                                break;
                        }
                    }
                    sr.Close();
                    sr.Dispose();
                    ms.Close();
                    ms.Dispose();
                    fs.Close();
                    fs.Dispose();
                }
                catch (Exception)
                {
                    MessageBox.Show("Errore di lettura file licenzaSTART");
                }
            }
        }

        /// <summary>
        /// Has the CancelEventHandler signature for use as a closing handler. It ends by killing
        /// the process, so it never returns and e is never consulted.
        /// </summary>
        private void SaveCountersAndExit(object sender, CancelEventArgs e)
        {
            try
            {
                // Overwrites temp.txt in the startup folder each time, writing the counters in the
                // same "KEY^value" line format the loaders read.
                var writer = new StreamWriter(Application.StartupPath + "\\temp.txt", false);
                // The hh\-mm\-ss format shows only the hours component of the TimeSpan, so whole
                // days are dropped. For example, 1 h 5 m 9 s is written as "01-05-09".
                writer.WriteLine("TESTTIME" + "^" + Counters.time_test.ToString(@"hh\-mm\-ss"));
                writer.WriteLine("CODTIME" + "^" + Counters.time_codifiche.ToString(@"hh\-mm\-ss"));
                writer.WriteLine("TEST" + "^" + Counters.numero_tests.ToString());
                writer.WriteLine("COD" + "^" + Counters.numero_codifiche.ToString());
                writer.WriteLine("TESTPOMPA" + "^" + Counters.test_pompe.ToString());
                writer.WriteLine("TESTINIETTORI" + "^" + Counters.test_iniettori.ToString());
                writer.WriteLine("TESTPOMPABOSCH" + "^" + Counters.test_pompe_bosch.ToString());
                writer.WriteLine("TESTPOMPADELPH" + "^" + Counters.test_pompe_delphi.ToString());
                writer.WriteLine("TESTPOMPADENSO" + "^" + Counters.test_pompe_denso.ToString());
                writer.WriteLine("TESTPOMPASIEMENS" + "^" + Counters.test_pompe_siemens.ToString());
                writer.WriteLine("CODPOMPABOSCH" + "^" + Counters.codifiche_bosch.ToString());
                writer.WriteLine("CODPOMPADELPH" + "^" + Counters.codifiche_delphi.ToString());
                writer.WriteLine("CODPOMPADENSO" + "^" + Counters.codifiche_denso.ToString());
                writer.WriteLine("LICPOMPA" + "^" + Counters.free_pompa.ToString());
                writer.WriteLine("LICINIETTORI" + "^" + Counters.free_iniettori.ToString());
                writer.Close();
            }
            catch { }
            // Disconnects the pulser board only when impulsatore is set, and does so before the
            // kill, because nothing runs after it.
            if (impulsatore)
                PulserBoard.DisconnectBoard();
            Process.GetCurrentProcess().Kill();
        }
        #endregion
    }
}
