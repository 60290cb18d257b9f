/*
 * Averages pulser response times, writes C3I frames to the serial port, builds the window title,
 * and checks an update server for newer software and parameter releases. Each response time
 * arrives through PulserResponseTime, gets the board offset added, and joins list_rt, whose
 * running mean is published in TEMPO_RISPOSTA_RILEVATO until ClearRTList empties it.
 * CheckInternetVersion and GetLastVersion both read infoupdate.xml to set NUOVA_VERSIONE and
 * NUOVA_VERSIONE_PARAMETRI. LaunchUpdater and CheckOnlineLicense start an external executable and
 * then call SaveCountersAndExit. Exceptions in the network methods are caught and ignored.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.IO.Ports;
using System.Xml.Serialization;
using Db4objects.Db4o;
using System.Windows.Forms;
using Connections;

namespace ZALVOTRA
{
    public partial class Form1 : Form, CommunicationMember
    {
        public void PulserResponseTime(object Sender, PulserEventArgs e)
        {
            int tempo_risposta = e.ResponseTime;

            // The offset is added before storing, so the average already includes the correction;
            // a reading of 120 with offset_rt -5 is stored as 115.
            tempo_risposta += FormTaraturaScheda.current_boardSetting.offset_rt;

            list_rt.Add(tempo_risposta);

            PrintLogDetail("Tempo di risposta rilevato: " + tempo_risposta);

            // The mean covers every sample since the last ClearRTList, and the cast truncates:
            // samples 100 and 103 give 101.5, stored as 101. The list is never empty here because
            // a sample was just added.
            TEMPO_RISPOSTA_RILEVATO = (int)list_rt.Average();

            PrintLogDetail("Tempo di risposta medio: " + TEMPO_RISPOSTA_RILEVATO);
        }

        #region Response Time
        public static void ClearRTList()
        {
            list_rt.Clear();
        }

        /// <summary>
        /// Empties the response-time buffer and clears the request that asked for it.
        /// </summary>
        public static void svuota_buffer_tempo_di_risposta()
        {
            // Zeroes every element but keeps the array's length.
            Array.Clear(buffer_tempo_risposta, 0, buffer_tempo_risposta.Length);
            azzera_tempo_risposta = false;
        }
        #endregion

        #region SERIAL SEND

        private void SendBytes(byte[] msg, int start, int length)
        {
            // Only the first byte is logged, whatever start is, and it is read outside the try, so
            // msg must hold at least one byte.
            PrintLog("Richiesta vialibera %: " + msg[0]);

            try
            {
                // A failed write is logged and not rethrown, so the caller carries on as if the
                // frame was sent.
                serialPort.Write(msg, start, length);
            }

            catch (Exception ex)
            {
                PrintLogError("Invio messaggio fallito: " + ex.Message);
            }
        }

        private void SendCoderFrame()
        {
            // ViaLibera is recorded before the whole ready frame is written.
            vialibera_coder = C3iConnection.ViaLibera;

            SendBytes(Conn_C3I.message_from_c3i.msgstready_to_send, 0, Conn_C3I.message_from_c3i.msgstready_to_send.Length);
        }
        #endregion

        private void UpdateTitle()
        {
            if (infoByte == 1)
            {
                LicenseValidator2 zinfo = new LicenseValidator2();

                deviceId = zinfo.GetMachineId();
            }

            else
            {
                int itemp = 0;

                deviceId = ID_INFO;

                // ID_INFO must hold at least 16 characters or Insert throws. Each insert shifts
                // the later ones: a 16-character ID becomes 19 characters with '0' at indexes 6,
                // 11 and 18.
                deviceId = deviceId.Insert(16, itemp.ToString());
                deviceId = deviceId.Insert(6, itemp.ToString());
                deviceId = deviceId.Insert(11, itemp.ToString());
            }

            Text = "ZalvoTra " + VERSIONE_SOFTWARE;

            Text += " Lic.: " + LICENZA_DATA.ToShortDateString();
            Text += " C3I: (" + RELEASE_PARAMETRI + ")";
            Text += " - ID: " + deviceId;

            Text += " Lic. C3I: " + LICENZA_C3I.ToShortDateString();

            // INTESTAZIONE is taken before machine and serial are appended, so it leaves them out.
            INTESTAZIONE = Text;

            Text += " - Machine: " + MACHINE.ToUpper() + " " + "Seriale:" + SERIAL;
        }

        #region INTERNET CONNECTION

        public void RequestStop()
        {
            runningFlag = true;
        }
        #endregion

        private void FetchPublicIp()
        {
            try
            {
                if (INTERNET == true)
                {
                    System.Net.WebClient wc = new System.Net.WebClient();

                    // The whole response body is stored, not just the address. If INTERNET is
                    // false or the request fails, INDIRIZZO_IP keeps its previous value.
                    INDIRIZZO_IP = new System.IO.StreamReader(wc.OpenRead("http://checkip.dyndns.org")).ReadToEnd();
                }
            }

            catch
            {
            }
        }

        private void CheckInternetVersion()
        {
            bool _vers = false;

            bool _dat = false;

            try
            {
                XmlTextReader reader = new XmlTextReader("https://update-server.example/update/infoupdate.xml");

                reader.DtdProcessing = DtdProcessing.Ignore;

                // Opening VERSIONE or DATA raises a flag, and the next text node is read as that
                // element's value.
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:

                            if (reader.Name == "VERSIONE")
                                _vers = true;

                            else if (reader.Name == "CODICEVERSIONE")
                            {
                                // CODICEVERSIONE moves straight to its text node with an extra
                                // Read, so that text never reaches the Text case. A non-numeric
                                // value throws and ends the whole check.
                                reader.Read();

                                lastKnownVersion = Convert.ToInt16(reader.Value);
                            }

                            else if (reader.Name == "DATA")
                                _dat = true;
                            break;

                        case XmlNodeType.Text:

                            if (_vers == true)
                            {
                                INTERNET_VER = Convert.ToInt16(reader.Value);

                                INTERNET_VERSION = reader.Value;

                                // Each flag is cleared once its value is used, so later text nodes
                                // are ignored.
                                _vers = false;
                            }

                            else if (_dat == true)
                            {
                                INTERNET_PAR = Convert.ToDateTime(reader.Value);

                                NUOVA_VERSIONE_PARAMETRI_SUL_SITO = reader.Value;

                                _dat = false;
                            }
                            break;
                    }
                }

                if (CURRENT_VER < INTERNET_VER)
                    NUOVA_VERSIONE = true;

                // A "default" parameter release always counts as outdated. Any other value must
                // parse as a date, or the exception ends the check.
                if (RELEASE_PARAMETRI != "default")
                {
                    if (Convert.ToDateTime(RELEASE_PARAMETRI) < INTERNET_PAR)
                        NUOVA_VERSIONE_PARAMETRI = true;
                }

                else
                    NUOVA_VERSIONE_PARAMETRI = true;
            }

            catch
            {
            }
        }

        public void GetLastVersion()
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                doc.XmlResolver = null;

                doc.Load("https://update-server.example/update/infoupdate.xml");

                // Dots are removed before parsing: "1.2.3" becomes 123. Because of this, "1.10"
                // (110) ranks above "1.9" (19).
                int nversione = int.Parse(doc.DocumentElement.SelectSingleNode("Versione_Software").Attributes["number"].Value.Replace(".", ""));

                int cversione = int.Parse(doc.DocumentElement.SelectSingleNode("Parametri").Attributes["number"].Value.Replace(".", ""));

                if (CURRENT_VER < nversione)
                    NUOVA_VERSIONE = true;

                // A RELEASE_PARAMETRI of "default" makes int.Parse throw here, so this method
                // leaves the parameter flag unset in that case.
                if (int.Parse(RELEASE_PARAMETRI.Replace(".", "")) < cversione)
                    NUOVA_VERSIONE_PARAMETRI = true;
            }

            catch (Exception)
            {
            }
        }

        private void LaunchUpdater()
        {
            // The updater receives the online version between the words "CurrentVersion" and "END"
            // as one argument string.
            var x = "CurrentVersion " + INTERNET_VERSION + " END";

            System.Diagnostics.Process.Start(Application.StartupPath + @"\AggiornamentoZalvoTra.exe", x);

            // Counters are saved and the application exits right after the updater starts.
            SaveCountersAndExit(null, null);
        }

        private void CheckOnlineLicense()
        {
            string s = SERIAL;

            if (s.Length >= 4 && s.Substring(s.Length - 4, 4) == "-F19")
                s = (s.Substring(0, s.Length - 4) + "-F19");

            // The serial number, the parameter date read from the site, and an empty Versione=
            // value form the request path.
            var serial_number = s + " Version=" + NUOVA_VERSIONE_PARAMETRI_SUL_SITO + " Versione=";

            try
            {
                var httpRequest = (HttpWebRequest)WebRequest.Create(new Uri("https://update-server.example/@download=" + serial_number));

                // GetResponse throws for error statuses; that exception is caught, so nothing is
                // launched.
                var result = httpRequest.GetResponse() as HttpWebResponse;

                if (result.StatusCode != HttpStatusCode.OK)
                    return;

                // With an expired license, the installer is not started even when the server
                // answered OK.
                if (LICENZA_SCADUTA == true)
                    return;

                System.Diagnostics.Process.Start(Application.StartupPath + @"\DownloadInstaller.exe", serial_number);

                SaveCountersAndExit(null, null);
            }

            catch
            {
            }
        }

        #region TIMER

        private void ApplyLicenseState()
        {
            // The refresh timer is stopped first, then the function buttons and StatusLight3 are
            // disabled. Nothing in this method enables them again.
            refreshTimer.Stop();

            F2ButtonBox.Enabled = false;
            F6ButtonBox.Enabled = false;
            StatusLight3.Enabled = false;
            F4ButtonBox.Enabled = false;
            F8ButtonBox.Enabled = false;
            F1ButtonBox.Enabled = false;
            F7ButtonBox.Enabled = false;
            F3ButtonBox.Enabled = false;
        }
        #endregion
    }
}
