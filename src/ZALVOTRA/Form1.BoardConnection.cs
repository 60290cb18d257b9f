/*
 * Loads two semicolon-separated settings files from the application folder, opens the Ethernet
 * link to the board and turns the board's answers into readings, alarm flags and status text held
 * on the form. Connect builds the communication object, adds a static ARP entry for the board's IP
 * and MAC, and subscribes OnStatusChanged before connecting. Answers arrive through AnswerReady,
 * which files them into one-shot or cyclic command slots on the communication object and passes
 * them to ProcessBoardMessage for parsing. The remaining helpers push shared text into the board
 * message list and the raw-data form.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Connections;

namespace ZALVOTRA
{
    public partial class Form1 : Form, CommunicationMember
    {
        private void LoadLicenseFile()
        {
            StreamReader streamReader = new StreamReader(Application.StartupPath + "\\EB1.7355608.003");
            char separator = ';';
            string str1;
            // Reads "key;value" lines until end of file, the first empty line or a read error, so
            // lines after a blank one are never seen.
            while (true)
            {
                try
                {
                    str1 = streamReader.ReadLine();
                    if (str1 == null || str1 == "")
                        return;
                }
                catch (Exception)
                {
                    return;
                }
                string[] strArray = str1.Split(new char[] { separator });
                strArray[0] = strArray[0].Trim();
                strArray[1] = strArray[1].Trim();
                // All spaces are removed from the value, so "1 2.5" becomes "12.5"; a value left
                // empty skips the line.
                strArray[1] = strArray[1].Replace(" ", "");
                if (strArray[1] == "")
                    continue;
                // Keys are compared as integers, so "007" matches "7". Every matching line
                // overwrites KDivisor, so the last match wins, and with no match KDivisor keeps
                // its value. Convert.ToSingle parses with the current culture's decimal separator.
                if (Convert.ToInt32(strArray[0].ToUpper()) == Convert.ToInt32(Form1.LICENZA_QRCODER.ToUpper()))
                {
                    Form1.KDivisor = Convert.ToSingle(strArray[1]);
                }
            }
        }

        private void LoadThresholdFile()
        {
            StreamReader streamReader = new StreamReader(Application.StartupPath + "\\EB1.7355608.203");
            char separator = ';';
            int contaID = 0;
            // contaID counts every line read, blank and comment lines included, so the third line
            // of the file fills sogliola[3] and slot 0 is never written here.
            while (!streamReader.EndOfStream)
            {
                string s1 = streamReader.ReadLine();
                contaID += 1;
                if (s1.Length == 0)
                    continue;
                string[] src = s1.Split(new char[] { separator });
                // Lines whose first field starts with "#" are skipped but still counted.
                if (src[0].Substring(0, IntConstants.cvd(1)) == "#")
                    continue;
                string s2 = src[0].Trim();
                // Convert.ToInt32 throws on a non-numeric field, and nothing here catches it, so
                // the exception reaches the caller.
                int pressione = Convert.ToInt32(src[1]);
                int trigger = Convert.ToInt32(src[IntConstants.cvd(1)]);
                int trigger2 = Convert.ToInt32(src[3]);
                int offset = Convert.ToInt32(src[IntConstants.cvd(6)]);
                Form1.sogliola[contaID].test = s2;
                Form1.sogliola[contaID].pressione = pressione;
                Form1.sogliola[contaID].trigger = trigger;
                Form1.sogliola[contaID].trigger2 = trigger2;
                Form1.sogliola[contaID].offset = offset;
            }
        }

        private void RunArpRequest(string MyIp, string mymac)
        {
            METODO_CORRENTE = "Arp()";
            // Runs at most once per session: the flag is set after the commands start, so later
            // calls return at once.
            if (ARP_EFFETTUATO)
                return;
            IPAddress parsedIp;
            // The MAC must be six hex pairs, optionally separated by '-' or ':', e.g.
            // "00-1A-2B-3C-4D-5E" or "001A2B3C4D5E"; anything else, or an unparsable IP, skips the
            // whole step.
            if (!IPAddress.TryParse(MyIp, out parsedIp) || mymac == null || !Regex.IsMatch(mymac, "^[0-9A-Fa-f]{2}([-:]?[0-9A-Fa-f]{2}){5}$"))
                return;

            Process Processo = new Process();
            Processo.StartInfo.FileName = "\\windows\\system32\\ping.exe";
            Processo.StartInfo.Arguments = StringVault.GetString(62511) + MyIp + " " + mymac;
            Processo.Start();
            NetworkInterface[] sss = NetworkInterface.GetAllNetworkInterfaces();
            Process p = new Process();
            p.StartInfo.Verb = "runas";

            // One "arp -s" is started per network interface, each using the interface name with
            // the board's IP and MAC. The same Process object is reused for every start.
            for (int jj = 0; jj < sss.Length; jj++)
            {
                string nomescheda = sss[jj].Name;
                p.StartInfo.FileName = "\\windows\\system32\\arp.exe";
                p.StartInfo.Arguments = "-s " + nomescheda + " " + MyIp + " " + mymac;
                p.Start();
            }

            ARP_EFFETTUATO = true;
            Processo.WaitForExit();
            p.WaitForExit();
        }

        private void Connect()
        {
            METODO_CORRENTE = "ConnectEth()";
            try
            {
                // A non-numeric port makes Int32.Parse throw, which the catch below logs in the
                // same way as a connection failure.
                communication = new Ethernet_Communication(Form1.IP_Address, Int32.Parse(Form1.PortNumber));
                // The ARP entry is set before connecting, so the board's address is already
                // resolved when the link opens.
                RunArpRequest(Form1.IP_Address, Form1.MAC_Address);
                // Subscribing before Connect means any status change raised while connecting still
                // reaches OnStatusChanged.
                communication.StatusChanged += OnStatusChanged;
                communication.Connect();
            }
            catch (Exception e)
            {
                PrintLog("Errore di connessione IP: " + e.Message);
            }
        }

        private void OnStatusChanged(object o, StatusChandedEventArgs e)
        {
            METODO_CORRENTE = "BkoControl1_StatusChanged()";
            // Statuses not listed here leave statolan unchanged.
            switch (e.NewStatus)
            {
                case ConnectionStatus.IDLE:
                    statolan = "Scollegato";
                    break;
                case ConnectionStatus.CONNECTION_OK:
                    statolan = "Connesso";
                    break;
                case ConnectionStatus.TRANSMISSION_ERROR:
                    statolan = "Errore di Trasmissione";
                    break;
                case ConnectionStatus.RECEIVE_ERROR:
                    statolan = "Errore in Ricezione";
                    break;
                case ConnectionStatus.CHECKSUM_ERROR:
                    statolan = "Errore di Checksum";
                    break;
            }
        }

        public void AnswerReady(ConnectionStatus st, byte Num, string s)
        {
            // Answers are handled only in LAN mode and only when the reported status is IDLE.
            if (COMUNICA_VIA_LAN)
            {
                if (st != ConnectionStatus.IDLE)
                    return;
                messaggio = s;
                // Answers of four characters or fewer are stored in messaggio but are neither
                // filed nor parsed.
                if (s.Length > 4)
                {
                    // The length check guards Substring(2, 4), which needs at least six
                    // characters. Answers without "WAIT" at offset 2 go to one-shot slot Num % 10,
                    // e.g. Num 23 lands in slot 3. Answers with it go to the cyclic slot Num, but
                    // only if Num is inside that array.
                    if (s.Length < 6 || s.Substring(2, 4) != "WAIT")
                    {
                        communication.dati_comando_oneshot[Num % 10].rx = s;
                        communication.dati_comando_oneshot[Num % 10].evaso = true;
                        numero_com_oneshot_ricevuta = Num % 10;
                    }
                    else if (Num < communication.dati_comando_ciclico.Length)
                    {
                        communication.dati_comando_ciclico[Num].rx = s;
                        communication.dati_comando_ciclico[Num].evaso = true;
                        numero_com_ciclico_ricevuta = Num;
                    }
                    // vialibera is set, and the answer is parsed, even when a WAIT answer's Num is
                    // outside the cyclic array and nothing was filed.
                    vialibera = true;
                    ProcessBoardMessage(s, Num);
                }
            }
        }

        /// <summary>
        /// Reads a board answer. The board repeats the command it answers, then its fields, each
        /// closed by the separator SplitTokens splits on. READ_VERSIONE and READ_MATRICOLA carry the
        /// firmware version and the board serial. A reading carries the eight raw counts FormRawData
        /// shows (rail pressure, T1, T2, T3, injector flow, pump flow, pump pressures P1 and P2),
        /// turned into values with the calibration of the settings file, then the input word (hex)
        /// whose bits are the ALLARMI flags in their declared order, the link alarm left out.
        /// </summary>
        private void ProcessBoardMessage(string s, byte Num)
        {
            ArrayList campi = SplitTokens(s);
            scheda_risponde = true;
            // Version and serial answers need only two fields; anything shorter than ten fields
            // stops before the reading is parsed.
            if (campi.Count < 2)
                return;
            if ((string)campi[0] == comando.READ_VERSIONE)
                VERSIONE_FIRMWARE = (string)campi[1];
            else if ((string)campi[0] == comando.READ_MATRICOLA)
                MATRICOLA_SCHEDA = (string)campi[1];
            if (campi.Count < 10)
                return;
            ReadCycleBase++;
            COUNTS_RDS = (string)campi[1];
            RawPressureRailText = (string)campi[2];
            RawT2Text = (string)campi[3];
            RawT3Text = (string)campi[4];
            FluxInjectorText = (string)campi[5];
            FluxPumpText = (string)campi[6];
            COUNTS_P1 = (string)campi[7];
            RawPumpPressureText = (string)campi[8];
            // The simulator sets the readings itself.
            if (SIMULATORE)
                return;
            // Each channel is (counts − zero) × gain. The (int) cast here drops any fractional
            // part toward zero.
            PRESSIONE_ATTUALE = (int)((Convert.ToInt32(COUNTS_RDS) - ZRDS) * KRDS);
            T1_ATTUALE = (Convert.ToInt32(RawPressureRailText) - ZTEMP) * KTEMP;
            T2_ATTUALE = (Convert.ToInt32(RawT2Text) - ZT2) * KT2;
            T3_ATTUALE = (Convert.ToInt32(RawT3Text) - ZT3) * KT3;
            // Flow readings are scaled by division instead, and the injector flow is also divided
            // by TEST_FLOWDIVISOR.
            FLUSSO_INJ = Convert.ToSingle(FluxInjectorText) / KF_INJ / TEST_FLOWDIVISOR;
            FLUSSO_PUMP = Convert.ToSingle(FluxPumpText) / KF_PUMP;
            PRESSIONE_INTERNA_POMPA = (Convert.ToInt32(COUNTS_P1) - ZP_TP) * KP_TP;
            PRESSIONE_INPUT_POMPA = (Convert.ToInt32(RawPumpPressureText) - IP_IP) * KP_IP;
            // The input word is parsed as hex, e.g. "0005" gives 5, setting EMERGENZA (bit 0) and
            // PRESSOSTATO (bit 2) and clearing all the other flags below.
            int ingressi = Convert.ToInt32((string)campi[9], 16);
            allarme.EMERGENZA = (ingressi >> 0 & 1) != 0;
            allarme.LOCK = (ingressi >> 1 & 1) != 0;
            allarme.PRESSOSTATO = (ingressi >> 2 & 1) != 0;
            allarme.TERMOSTATO = (ingressi >> 3 & 1) != 0;
            allarme.INVERTER1 = (ingressi >> 4 & 1) != 0;
            allarme.INVERTER2 = (ingressi >> 5 & 1) != 0;
            allarme.COVER = (ingressi >> 6 & 1) != 0;
            allarme.OILMIN = (ingressi >> 7 & 1) != 0;
            allarme.OILMAX = (ingressi >> 8 & 1) != 0;
            allarme.PRESS_AIR = (ingressi >> 9 & 1) != 0;
            allarme.MAGNETO = (ingressi >> 10 & 1) != 0;
            allarme.F2 = (ingressi >> 11 & 1) != 0;
            allarme.F3 = (ingressi >> 12 & 1) != 0;
            allarme.U20 = (ingressi >> 13 & 1) != 0;
            allarme.U26 = (ingressi >> 14 & 1) != 0;
            allarme.U65 = (ingressi >> 15 & 1) != 0;
            allarme.U17 = (ingressi >> 16 & 1) != 0;
            allarme.U52 = (ingressi >> 17 & 1) != 0;
            allarme.U69 = (ingressi >> 18 & 1) != 0;
            allarme.DRIVER_HV = (ingressi >> 19 & 1) != 0;
            allarme.ENCODER_READY = (ingressi >> 20 & 1) != 0;
            allarme.USCITE_POTENZA_ESTERNE = (ingressi >> 21 & 1) != 0;
            allarme.CHILLER = (ingressi >> 22 & 1) != 0;
        }

        private void UpdateMessageList()
        {
            // Once the list holds more items than the limit computed here, it is emptied before
            // the new message is added.
            int h39 = IntConstants.cvd(54) - fboard.listBox1.Items.Count;
            if (h39 < 0)
            {
                fboard.listBox1.Items.Clear();
            }
            fboard.listBox1.Items.Add(fboard.messaggio);
            // Selecting the last item keeps the newest message in view.
            fboard.listBox1.SelectedIndex = fboard.listBox1.Items.Count - 1;
        }

        private void ShowInjectionCounts()
        {
            formrawdata.label_counts_inj.Text = stringa_da_visualizzare;
            // The text is cleared after display, so the next count string starts empty.
            stringa_da_visualizzare = "";
        }

        private void ShowPumpCounts()
        {
            formrawdata.label_counts_pump.Text = stringa_da_visualizzare;
            stringa_da_visualizzare = "";
        }
    }
}
