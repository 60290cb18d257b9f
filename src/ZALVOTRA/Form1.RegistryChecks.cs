/*
 * Loads stored counters and times from an ini file beside the executable, records the last run
 * date and program version in per-user registry values so that a clock set backwards or an older
 * build can be flagged, and removes some registry entries. It also fills in LED state entries,
 * passes the license expiry date to the data store, downloads an XML document over TLS 1.2, and
 * builds the code table for the coding generator. The registry check deletes the old entries
 * before it reads or writes any current values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Net;
using System.Xml.Linq;
using System.Management;
using log4net;

namespace ZALVOTRA
{
    public partial class Form1 : Form, Connections.CommunicationMember
    {
        /// <summary>
        /// Each line is split on ';'; the first field, upper-cased and trimmed, is matched against
        /// the known keys, and the second field is parsed into the matching Counters field. For
        /// example, " abc ;5" gives the key "ABC" and the value "5". Any exception (no file, a line
        /// without ';', a non-numeric count) ends reading silently, so values set from earlier
        /// lines stay and later lines are skipped.
        /// </summary>
        private void ReadConfigFile()
        {
            char[] separator = @";".ToCharArray();
            string line, key;

            try
            {
                System.IO.StreamReader fileReader = new System.IO.StreamReader(Application.StartupPath + @"\JAServer2.ini");

                while ((line = fileReader.ReadLine()) != null)
                {
                    string[] fields = line.Split(separator);
                    key = fields[0].ToUpper().Trim();
                    // When TryParse fails, it sets the out field to TimeSpan.Zero, so a bad time
                    // clears the previous value instead of keeping it.
                    if (key == StringVault.GetString(59133))
                        TimeSpan.TryParse(fields[1], out Counters.time_test);
                    else if (key == StringVault.GetString(59134))
                        TimeSpan.TryParse(fields[1], out Counters.time_codifiche);
                    else if (key == StringVault.GetString(57603))
                        Counters.numero_codifiche = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57604))
                        Counters.numero_tests = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57609))
                        Counters.test_pompe = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57610))
                        Counters.test_iniettori = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57615))
                        Counters.test_pompe_bosch = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57621))
                        Counters.test_pompe_delphi = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57627))
                        Counters.test_pompe_denso = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57633))
                        Counters.test_pompe_siemens = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57639))
                        Counters.codifiche_bosch = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57645))
                        Counters.codifiche_delphi = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57651))
                        Counters.codifiche_denso = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57657))
                        Counters.free_pompa = Convert.ToInt32(fields[1]);
                    else if (key == StringVault.GetString(57663))
                        Counters.free_iniettori = Convert.ToInt32(fields[1]);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Null entries do not equal "", so only empty strings become "rosso"; index 0 is never
        /// visited because the loop starts at 1.
        /// </summary>
        private void ResetLedStates()
        {
            
            METODO_CORRENTE = "TEST_LED";
            for (int i = 1; i < IntConstants.cvd(42); i++)
            {
               if (statoled[i] == "")
               {
                    statoled[i] = "rosso";
                }
            }
        }

        private void PlaceholderOne()
        {
        }

        private void PlaceholderTwo()
        {
        }

        /// <summary>
        /// Per-user registry values hold the last run date and the last version. A stored value
        /// ahead of today or of CURRENT_VER sets an error flag and is left as it is, so the flag
        /// comes back on every run until the real value catches up.
        /// </summary>
        private void CheckRegistryLicense()
        {
            try
            {
                DeleteLegacyRegistryKeys();
            }
            catch
            {

            }

            // A failure to open or write this key shows a message box but does not stop the date
            // and version checks.
            try
            {
                RegistryKey k_5 = Registry.CurrentUser.OpenSubKey(@"Software\DENSO", true);
                k_5.SetValue("TEST_FREE", "0");
                k_5.Close();
            }
            catch (Exception)
            {
                    System.Windows.Forms.MessageBox.Show("ERRORE APERTURA CHIAVE DI REGISTRO DENSO TEST_FREE " + "\n" + 
                        "contattare immediatamente il paesano informatico " + "\n" + 
                        "+39 000 0000000...");
            }

            try
            {
                // When the value is missing, GetValue returns null and ToString throws
                // NullReferenceException; the handler below then writes today's date.
                string last_execution = Registry.CurrentUser.OpenSubKey(@"Software\DENSO\Execution Time", true).GetValue(@"LAST_EXECUTION").ToString();
                if (last_execution != null)
                {
                    ULTIMA_ESECUZIONE = Convert.ToDateTime(last_execution);
                    if (ULTIMA_ESECUZIONE > DateTime.Today)
                    {
                            ERRORE_DATA_SISTEMA = true;
                    }
                }
                // The date is stored only when it moves forward. An equal date is not rewritten,
                // and a later date is kept so that ERRORE_DATA_SISTEMA stays set.
                if (last_execution == null || ULTIMA_ESECUZIONE < DateTime.Today)
                {
                    RegistryKey k_6 = Registry.CurrentUser.OpenSubKey(@"Software\DENSO\Execution Time", true);
                    // ToShortDateString uses the current culture, and Convert.ToDateTime reads it
                    // back with that culture, so the stored format depends on the user's settings.
                    k_6.SetValue("LAST_EXECUTION", DateTime.Now.ToShortDateString() );
                    k_6.Close(); // record last execution 
                }
            }
            catch (NullReferenceException )
            {
                RegistryKey k_6 = Registry.CurrentUser.OpenSubKey(@"Software\DENSO\Execution Time", true);
                k_6.SetValue("LAST_EXECUTION", DateTime.Now.ToShortDateString() );
                k_6.Close(); // record last execution 
            }

            try
            {
                string objLastVer = Registry.CurrentUser.OpenSubKey(@"Software\DENSO\Last_Version", true).GetValue(@"LAST_VER").ToString();
                if (objLastVer != null)
                {
                    // A non-numeric stored value throws FormatException here; it is not caught, so
                    // it leaves the method.
                    ULTIMA_VERSIONE = Convert.ToInt16(objLastVer);
                    if (ULTIMA_VERSIONE > CURRENT_VER)
                    {
                        ERRORE_ULTIMA_VERSIONE = true;
                    }
                }
                // With CURRENT_VER at 10, a stored 8 is rewritten as "10" and a stored 12 sets
                // ERRORE_ULTIMA_VERSIONE and stays 12.
                if (objLastVer == null || ULTIMA_VERSIONE < CURRENT_VER)
                {
                    RegistryKey k_7 = Registry.CurrentUser.OpenSubKey(@"Software\DENSO\Last_Version", true);
                    k_7.SetValue("LAST_VER", Convert.ToString(CURRENT_VER));
                    k_7.Close();
                }
            }
            catch (NullReferenceException )   
            {
                RegistryKey k_7 = Registry.CurrentUser.OpenSubKey(@"Software\DENSO\Last_Version", true);
                k_7.SetValue("LAST_VER", Convert.ToString(CURRENT_VER));
                k_7.Close();
            }
        }

        /// <summary>
        /// Each deletion has its own try, so a missing key or value does not stop the ones after
        /// it. The last deletion works on LocalMachine and needs write access there; any failure is
        /// ignored.
        /// </summary>
        private void DeleteLegacyRegistryKeys()
        {
            try
            {
                Registry.CurrentUser.OpenSubKey(StringVault.GetString(57351), true).DeleteSubKey(StringVault.GetString(57392));
            }
            catch
            {
            }
            try
            {
                Registry.CurrentUser.OpenSubKey(StringVault.GetString(57351), true).DeleteValue(StringVault.GetString(57398));
            }
            catch
            {
            }
            try
            {
                Registry.CurrentUser.OpenSubKey(StringVault.GetString(57351), true).DeleteValue(StringVault.GetString(57392));
            }
            catch
            {
            }
            try
            {
                Registry.CurrentUser.OpenSubKey(StringVault.GetString(57407), true).DeleteValue(StringVault.GetString(57453));
            }
            catch
            {
            }
            try
            {
                Registry.LocalMachine.OpenSubKey(StringVault.GetString(57458), true).DeleteValue(StringVault.GetString(57453));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wraps LICENZA_DATA in a new Identity and passes it to StoreData.UpdateIdentity.
        /// </summary>
        public void UpdateDBInfo()
        {
            Identity ifvvId = new Identity();

            ifvvId.expLicDate = LICENZA_DATA;

            StoreData sdsdd = new StoreData();
            sdsdd.UpdateIdentity(ifvvId);

            ifvvId.currdatetime = DateTime.Now;
            ifvvId.id_device = deviceId;
            ifvvId.serial = SERIAL;
        }

        private XDocument LoadXmlFromUrl(string uri)
        {
            // Changes the process-wide protocol setting, so every later ServicePointManager
            // connection is limited to TLS 1.2.
            System.Net.ServicePointManager.SecurityProtocol = @SecurityProtocolType.Tls12;
            var client = new WebClient();
            client.Headers[@HttpRequestHeader.ContentType] = "application/json";
            // Network errors and XML parse errors are not caught and go to the caller. The
            // response stream is disposed once XDocument.Load has read it.
            Stream ffif = client.OpenRead(uri);

            using (ffif)
            {
                return XDocument.Load (ffif);
            }
        }

        /// <summary>
        /// Fills a table of cvd(15) entries, mostly with values mapped by cvd from their own index,
        /// then passes it to densocoding.GenerateCode along with two vault strings and cvd(14).
        /// </summary>
        void LoadCodingTable()
        {
            int [ ] codes = new int [IntConstants.cvd(15)];
            codes[IntConstants.cvd(5)] = IntConstants.cvd(5);
            codes[IntConstants.cvd(11)] = IntConstants.cvd(11);
            codes[IntConstants.cvd(1)] = IntConstants.cvd(1);
            codes[IntConstants.cvd(9)] = IntConstants.cvd(9);
            // Slot 0, slot cvd(14) and slot 1 get values other than cvd of their own index.
            codes[0] = IntConstants.cvd(26);
            codes[IntConstants.cvd(13)] = IntConstants.cvd(13);
            codes[IntConstants.cvd(12)] = IntConstants.cvd(12);
            codes[IntConstants.cvd(7)] = IntConstants.cvd(7);
            codes[IntConstants.cvd(14)] = IntConstants.cvd(169);
            codes[IntConstants.cvd(10)] = IntConstants.cvd(10);
            codes[IntConstants.cvd(6)] = IntConstants.cvd(6);
            codes[IntConstants.cvd(8)] = IntConstants.cvd(8);
            codes[1] = 1;
            densocoding.GenerateCode(StringVault.GetString(57532), IntConstants.cvd(14), StringVault.GetString(57534), codes);
        }

	}
}
