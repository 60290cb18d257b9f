/*
 * Runs a pump test session for a test stand. The start button handler toggles the session. To
 * start, it checks the license, ambient temperature and thermoregulation gates, resets the UI and
 * shared Form1 flags, and builds stato_test with one "DA ESEGUIRE" or "DA RIMUOVERE" entry per row
 * of whichever list drives the run. On a second click it stops the session. GESTIONE_TESTS_POMPA
 * and GESTIONE_TESTS_POMPA_DENSO depend on that stato_test: each call picks the first pending
 * entry, dispatches it by name to a phase routine, and ends the session once nothing is pending.
 * ApplyCurrentSettings turns flow values into current commands queued on Form1, chosen by the
 * pump's equipment type.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Resources;
using System.Runtime;
using System.Linq;
using log4net;
using System.Diagnostics.Eventing.Reader;




namespace ZALVOTRA
{
    public partial class FormTestPompa : System.Windows.Forms.Form
    {
        #region

        /// <summary>
        /// Works as a start/stop toggle. The calibration rows are ticked before any gate runs, so
        /// they stay ticked even when the start is refused. The license and thermoregulation gates
        /// return before the stop branch, so they also block a click made while a test is running.
        /// </summary>
        private void StartPumpTestButtonClick(object sender, EventArgs e)
        {
          
            // SELEZIONO SEMPRE I TEST DI CALIBRAZIONE MAX RPO
            for (int i = 0; i < resultsList.Items.Count; i++)
            {
                // Contains, not equality, so every row whose text includes the phrase anywhere is
                // ticked.
                if (resultsList.Items[i].Text.Contains("CALIBRATION MAX RPO"))
                {
                    resultsList.Items[i].Checked = true;
                }
            }

            // SE L'APPLICAZIONE E' BLOCCATA PER LICENZA SCADUTA
            if (Form1.LICENZA_SCADUTA == true)
            {
                // Returns before any session state is touched.
                System.Windows.Forms.MessageBox.Show("TEST STAND UNCALIBRATED. PLEASE INSERT ACTIVATION CODE IN ORDER TO START THE TESTS");
                return;
            }

            // SE IL LOCALE E' SOTTO LA TEMPERATURA MINIMA
            if (Form1.T1_ATTUALE < Form1.MIN_TEMP_TEST && Form1.temperature_sensor_install == true && Form1.TESTINCORSO == false)
            {
                // Applies only with a sensor installed and no test running, so a click meant to
                // stop a run never reaches this gate. Every branch returns, and the default branch
                // covers any unlisted language code with the English text.
                switch (Form1.LINGUA)
                {
                    // ITALIAN
                    case "I":
                        MessageBox.Show("TEMPERATURA LOCALE TROPPO BASSA'. ATTENDERE CHE RAGGIUNGE I 20 GRADI PER LANCIARE I TEST", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    // USA
                    case "E":
                        MessageBox.Show("LOCAL TEMP TOO LOW. WAIT 20 DEGREE TO RUN THE SELECTED TESTS", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    case "R":
                        MessageBox.Show("TEMPERATURA LOCALE TROPPO BASSA'. ATTENDERE CHE RAGGIUNGE I 20 GRADI PER LANCIARE I TEST SELEZIONATI", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    // PORTUGUESE
                    case "P":
                        MessageBox.Show("TEMPERATURA LOCALE TROPPO BAIXA'. ESPERAR ATE A TEMPERATURA CHEGAR A 20 GRAUS PARA LANÇAR OS TESTES SELECIONADOS", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    default:
                        MessageBox.Show("LOCAL TEMP TOO LOW. WAIT 20 DEGREE TO RUN THE SELECTED TESTS", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                }
            }// FINE SE E' SOTTO LA TEMPERATURA MINIMA

            // SE LA MACCHINA NON E' NUOVA
            if (Form1.TERMOREGOLAZIONE == false)
            {
                // Machines whose name starts with "DENSO-" skip the thermoregulation requirement.
                if (!Form1.MACHINE.ToUpper().StartsWith("DENSO-"))
                {
                    // Reached only when TERMOREGOLAZIONE is false and the uppercased machine name
                    // lacks the prefix, so the prefix test ignores case. Every branch returns, so
                    // the click does nothing more.
                    switch (Form1.LINGUA)
                    {
                        case "I":
                            MessageBox.Show("ATTENZIONE IL TEST TERMOREGOLATORE DEVE ESSERE GIA' STATO FATTO PER POTER ESEGUIRE I TEST DENSO");
                            return;
                        case "E":
                            MessageBox.Show("WARNING THIS TERMOREGULATOR TEST MUST BE DONE BEFORE TO PERFORM THE DENSO TESTS");
                            return;
                        case "R":
                            MessageBox.Show("ATENÃ‡ÃƒO O TESTE TERMOREGOLADOR DEVE TER SIDO FEITO ANTES DE PODER EXECUTAR OS TESTES DENSO");
                            return;
                        case "P":
                            MessageBox.Show("ATTENZIONE IL TEST TERMOREGOLATORE DEVE ESSERE GIA' STATO FATTO PER POTER ESEGUIRE I TEST DENSO");
                            return;
                        // IL BOTTONE NON DEVE PARTIRE
                        default:
                            MessageBox.Show("TEST CALIBRATION MUST BE EXECUTED BEFORE");
                            return;
                    }
                }
            }// FINE SE NON E' UNA MACCHINA NUOVA
            
            // SE I TEST NON SONO STATI AVVIATI E CI SONO DEI TEST SELEZIONATI E QUINDI NON E' SCATTATO UN ALLARME DURANTE IL TEST
            if ((Form1.TESTINCORSO == false) && (resultsList.Items.Count > 0) && (Form1.programma_bloccato_per_allarme == false))
            {
                // Start path. It needs no test running, at least one row in resultsList and no
                // alarm lock. For example, with an empty resultsList the click falls into the stop
                // branch below.
                this.button_STARTTESTPOMPA.Text = "TEST IN PROGRESS!!";

                //AZZERO LA BARRA DEI PROGRESS
                this.progressBar1.Value = 0;
                // ACCENDO LA POMPA
                Form1.accendi_pompa = true;

                //AZZERO IL FLOW DIVISOR
                Form1.TEST_FLOWDIVISOR = 0;

                // Once this is set, the next click takes the stop branch.
                Form1.TESTINCORSO = true;

                // SCELGO TEST DA ESEGUIRE
                TESTPOMPA_DAESEGUIRE = 0;
                //FASE ZERO DI AVVIO DEL TEST
                FASE_TEST = 0;
                Form1.TESTINCORSO_POMPA = true;

                this.label_nominal.Text = "0.0";
                this.label_time.Text = "--:--";

                // Clears sub-items 1 and 4 in both lists, so every row must have at least five
                // sub-items.
                for (int j = 0; j < resultsList.Items.Count; j++)
                {
                    resultsList.Items[j].SubItems[4].Text = "0.0";
                    resultsList.Items[j].SubItems[1].Text = "0.0";
                }
                for (int j = 0; j < PumpListView.Items.Count; j++)
                {
                    PumpListView.Items[j].SubItems[4].Text = "0.0";
                    PumpListView.Items[j].SubItems[1].Text = "0.0";
                }
                cancella_report();
                Form1.INIZIO_TEST = System.DateTime.Now;
                Form1.pid_gia_attivato = false;
                // Exact match after uppercasing: only these four names request speed. Any other
                // name, even one with the same prefix, sets RICHIEDI_VELOCITA to false.
                switch (Form1.MACHINE.ToUpper())
                {
                    case "DENSO-9500L":
                        Form1.RICHIEDI_VELOCITA = true;
                        break;
                    case "DENSO-11500L":
                        Form1.RICHIEDI_VELOCITA = true;
                        break;
                    case "DENSO-9500H":
                        Form1.RICHIEDI_VELOCITA = true;
                        break;
                    case "DENSO-19500H":
                        Form1.RICHIEDI_VELOCITA = true;
                        break;
                    default:
                        Form1.RICHIEDI_VELOCITA = false;
                        break;
                }

                // One checked row in PumpListView is enough to drive the session from that list,
                // and the ticks in resultsList are then ignored.
                this.TESTS_DENSO_PROGRAMMATI = false;

                //CONTROLLO SE ESISTE ALMENO UN TEST DENSO SELEZIONATO

                for (int a = 0; a < PumpListView.Items.Count; a++)
                {
                    if (PumpListView.Items[a].Checked == true)
                    {
                        TESTS_DENSO_PROGRAMMATI = true;
                    }
                }

                // SE ESISTONO TEST DI TIPO "STANDARD"
                if (TESTS_DENSO_PROGRAMMATI == false)
                {
                    // stato_test has one slot per row at the same index as the row, and the
                    // dispatch methods read it by that index.
                    stato_test = new string[resultsList.Items.Count];
                    for (int b = 0; b < resultsList.Items.Count; b++)
                    {
                        if (resultsList.Items[b].Checked == true)
                        {                              
                            stato_test[b] = "DA ESEGUIRE";

                            // A checked row named exactly "STATORE TEST" also ticks the row above
                            // it and marks it pending. That row was already visited, so its "DA
                            // RIMUOVERE" is overwritten.
                            if (resultsList.Items[b].Text == "STATORE TEST")
                            {
                                stato_test[b-1] = "DA ESEGUIRE";
                                resultsList.Items[b-1].Checked = true;
                            }
                        }//checked
                        else
                        {
                            stato_test[b] = "DA RIMUOVERE";
                        }
                    }//for test da spuntare
                }

                // ALTRIMENTI ESEGUO I TEST PER DENSO
                else
                {
                    stato_test = new string[PumpListView.Items.Count];
                    for (int b = 0; b < PumpListView.Items.Count; b++)
                    {
                        if (PumpListView.Items[b].Checked == true)
                        {                                
                            stato_test[b] = "DA ESEGUIRE";
                        }//checked
                        else
                        {
                            stato_test[b] = "DA RIMUOVERE";
                        }
                    }//for test da spuntare
                }
            }//if testincorso
            // FERMO IL TEST
            else
            {
                // Stop path: clears the selection and phase, then calls EndTestSession before
                // Form1.STOP_MACCHINA.
                this.button_STARTTESTPOMPA.Text = "START TEST";
                TESTPOMPA_DAESEGUIRE = 0;
                NOME_TEST_DAESEGUIRE = "";
                FASE_TEST = 0;
                EndTestSession();
                Form1.STOP_MACCHINA();
            }
          
        }

        /// <summary>
        /// Picks the first "DA ESEGUIRE" entry in list order and hands it to a phase routine by
        /// name family. The same entry is picked again on every call until its state changes from
        /// "DA ESEGUIRE". stato_test must already be built by the start handler.
        /// </summary>
        public void GESTIONE_TESTS_POMPA()
        {
            int y;
            char x;

            this.label_time.Text = Form1.QUANTOMANCA.ToString();
            NOME_TEST_DAESEGUIRE = "";
            // PRENDEO IL PRIMO TEST NON PASSATO
            for (y = 0; y < resultsList.Items.Count; y++)
            {
                if (stato_test[y] == "DA ESEGUIRE")
                {
                    NOME_TEST_DAESEGUIRE = resultsList.Items[y].SubItems[0].Text.ToUpper();
                    //NOME TEST E NUMERO
                    TESTPOMPA_DAESEGUIRE = y;
                    break;
                }
            }
            // Overrides any picked name. Its first ten characters, "PRESSURE L", match no case
            // below, so this path ends in EndTestSession.
            if (ESEGUI_PRESSURELOST == true)
            {
                NOME_TEST_DAESEGUIRE = "PRESSURE LOST";
            }


            string variabile = "";
            String[] teststep = new String[5];
            if (NOME_TEST_DAESEGUIRE != "")
            {
                // The first ten characters choose the family, so a name shorter than ten
                // characters throws. For example, "CALIBMAXFLOW_3" gives "CALIBMAXFL" and
                // teststep[1] "3". "CALIBRATIO" and "CALIBRATIN" differ only in the tenth
                // character.
                variabile = NOME_TEST_DAESEGUIRE.Substring(0, 10).ToUpper();

                x = '_';
                teststep = NOME_TEST_DAESEGUIRE.Split(x);
                Form1.OPERAZIONE_CORRENTE = "STEP IN ESECUZIONE: " + NOME_TEST_DAESEGUIRE;
            }

            // With no pending entry, variabile stays empty and the default branch ends the
            // session, which is how a completed run finishes.
            switch (variabile)
            {
                case "CALIBMAXFL":
                    // teststep[1] is the text between the first and second underscore.
                    // Convert.ToInt16 throws if it is missing or not numeric.
                    SUBTEST = Convert.ToInt16(teststep[1]);
                    RunTestPhase();

                    break;

                case "CALIBFLOWD":
                    SUBTEST = Convert.ToInt16(teststep[1]);
                    RunPumpTest();

                    break;

                case "CALIBMODEF":
                    SUBTEST = Convert.ToInt16(teststep[1]);
                    RunTestPhase2();
                    break;

                case "CALIBRATIO":
                    SUBTEST = Convert.ToInt16(teststep[1]);
                    RunPumpTest2();
                    break;

                case "CALIBRATIN":
                    SUBTEST = Convert.ToInt16(teststep[1]);
                    ExecuteTestPhase();
                    break;

                default:
                    EndTestSession();
                    break;

            }

        }// gestione test standard


        // QUESTA FUNZIONE SELEZIONA QUALE TEST DENSO ESEGUIRE, IN BASE ALLO STATO DEL CAMPO "DA ESEGUIRE"
        public void GESTIONE_TESTS_POMPA_DENSO()
        {
            // Same selection as GESTIONE_TESTS_POMPA but over PumpListView, and here the
            // uppercased row text must equal a case label exactly.
            int i;

            this.label_time.Text = Form1.QUANTOMANCA.ToString();
            NOME_TEST_DAESEGUIRE = "";

            // RICERCO I TEST DA ESEGUIRE
            for (i = 0; i < PumpListView.Items.Count; i++)
            {
                if (stato_test[i] == "DA ESEGUIRE")
                {
                    NOME_TEST_DAESEGUIRE = PumpListView.Items[i].SubItems[0].Text.ToUpper();
                    // NOME TEST E NUMERO
                    TESTPOMPA_DAESEGUIRE = i;
                    Form1.OPERAZIONE_CORRENTE = "STEP IN ESECUZIONE: " + NOME_TEST_DAESEGUIRE;
                    break;
                }
            }

            switch (NOME_TEST_DAESEGUIRE)
            {

                case "PRESSURE TRANSDUCER TEST 0-70MPA":
                    // Scans slots 1 through 7 of Form1.test_densoext; slot 0 is never checked. The
                    // last matching slot wins, and with no match SUBTEST keeps its previous value.
                    for (i = 1; i < 8; i++)
                    {
                        if (Form1.test_densoext[i].Test == "PRESSURE TRANSDUCER TEST 0-70MPA")
                        {
                            SUBTEST = i;
                        }
                    }

                    ExecuteTestStep();
                    break;
                case "PRESSURE TRANSDUCER TEST 70-180MPA":
                    for (i = 1; i < 8; i++)
                    {
                        if (Form1.test_densoext[i].Test == "PRESSURE TRANSDUCER TEST 70-180MPA")
                        {
                            SUBTEST = i;
                        }
                    }
                    ExecuteTestStep();
                    break;
                case "PRESSURE TRANSDUCER TEST 180-250MPA":
                    for (i = 1; i < 8; i++)
                    {
                        if (Form1.test_densoext[i].Test == "PRESSURE TRANSDUCER TEST 180-250MPA")
                        {
                            SUBTEST = i;
                        }
                    }
                    ExecuteTestStep();
                    break;
                case "PRESSURE TRANSDUCER TEST 250-300MPA":
                    for (i = 1; i < 8; i++)
                    {
                        if (Form1.test_densoext[i].Test == "PRESSURE TRANSDUCER TEST 250-300MPA")
                        {
                            SUBTEST = i;
                        }
                    }
                    ExecuteTestStep();
                    break;
                case "SYSTEM DELIVERY TEST":
                    for (i = 1; i < 8; i++)
                    {
                        if (Form1.test_densoext[i].Test == "SYSTEM DELIVERY TEST")
                        {
                            SUBTEST = i;
                        }
                    }
                    ExecuteTestStep();
                    break;

                // Also reached when no entry is pending, because the name stays empty, so the
                // session ends.
                default:
                    EndTestSession();
                    break;
            }

        }//gestione test DENSO


        // QUESTA FUNZIONE CONTROLLA I DATI DA INVIARE ALLA POMPA
        private void ApplyCurrentSettings(string parametro1, string parametro2, string parametro3)
        {
            // parametro1 feeds the DRVP command when pressure control is off, while parametro2 and
            // parametro3 feed the equipment-specific commands. Values are sent as the caller's
            // strings.
            float flow;

            // NOTIFICA DI CHE IL PUNTO DECIMALE E' UN PUNTO
            this.BoardDecimalFormat.NumberDecimalSeparator = ".";

            System.Convert.ToSingle(parametro1, this.BoardDecimalFormat);
            flow = System.Convert.ToSingle(parametro2, this.BoardDecimalFormat);
            // Reset first, so after this call only the labels of the current equipment type show
            // values.
            this.label_RPO1.Text = "---";
            this.label_RPO2.Text = "---";
            this.label_PS.Text = "---";
            this.label_DRVP.Text = "---";

            // RICERCO SE LA POMPA E' RPO O DRV OPPURE RPO+DRV
            switch (Form1.datipompa.PumpEquipment)
            {
                // PRESSURE AMPLIFIER FA SEMPRE RIFERIMENTO AL CIRCUITO RPO
                case "Pressure Amplifier":
                    // The raw parametro2 is sent as the RPO current. For the label the boundary is
                    // inclusive: 250 or 300 gives "< MAX >", 249.9 gives "< MIN >". Labels change
                    // only when estensione is "PC".
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + parametro2);

                    if (Form1.datipompa.estensione == "PC")
                    {

                        // SE IL FLOW E' MAGGIORE DI 250 CAMBIO LABEL
                        if (flow >= 250)
                        {
                            this.label_PS.Text = "< MAX >";//pressure amplifier mode on
                        }
                        else
                        {
                            this.label_PS.Text = "< MIN >";//pressure amplifier mode on
                        }

                    }
                    break;

                case "DRV and PS":
                    // The value sent is the one GetRPOFromTable returns for parametro2, while the
                    // label shows parametro2 as given.
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + GetRPOFromTable(parametro2));

                    if (Form1.datipompa.estensione == "PC")
                    {

                        this.label_RPO1.Text = parametro2 + "mA";//mA  
                    }
                    break;

                case "DRV and RPO":
                    // The DRVP command is queued before the RPO command. An equipment type not
                    // listed queues nothing in this switch.
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ":" + parametro2);
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_RPO + ":" + parametro3);

                    if (Form1.datipompa.estensione == "PC")
                    {
                        this.label_RPO1.Text = parametro2 + "mA";
                        this.label_RPO2.Text = parametro3 + "mA";

                    }
                    break;
            }//switch

            // Runs for every equipment type. With "DRV and RPO" this queues a second DRVP command,
            // carrying parametro1 after parametro2.
            if (Form1.datipompa.PressureControl == "OFF")
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_CORRENTE_DRVP + ":" + parametro1);

                if (Form1.datipompa.estensione == "PC")
                {
                    // Shows a comma decimal, for example "12.5" becomes "12,5mA".
                    this.label_DRVP.Text = parametro1.Replace(".", ",") + "mA";// mA
                }
            }

        }//set flusso

        #endregion

    }
}
