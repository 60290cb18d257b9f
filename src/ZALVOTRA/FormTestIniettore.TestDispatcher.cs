/*
 * Picks the next pending row from the test list, runs the test it names on that row's injector,
 * and writes coding data for each injector once the run has moved past it.
 * GESTIONE_TESTS_INIETTORE is re-entered for each step and keeps its position in form fields:
 * OLD_INIETTORE_DA_TESTARE, INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE and INDICE_TEST. Coding for a
 * finished injector is chosen by its manufacturer and saved with StoreOnLocalDB. When no row is
 * left, the last injector is coded the same way. UpdateInjectorConfig sets Form1.INJCNF from the
 * current injector's number and type.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using System.Drawing;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Handles one dispatch step. It finds the first pending row, codes the previous injector
        /// if the row belongs to a higher-numbered one, and may stop for standby or a speed prompt.
        /// Otherwise it maps the row's name to a test routine and runs it, or ends the run when no
        /// row is pending.
        /// </summary>
        public void GESTIONE_TESTS_INIETTORE()
        {

            #region ordine_test
            // Stays empty when no row has state "ESEGUITO". Further down, that empty name skips
            // the test switch and leads into the end-of-run coding.
            String TEST_NAME = "";
            // Only the first matching row is used, because the break at the end of the lookup
            // leaves this loop.
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (stato_test[i] == "ESEGUITO")
                {
                    TEST_NAME = listView1.Items[i].SubItems[1].Text;
                    // Column 0 holds the injector number as text. Text that is not a number makes
                    // Convert.ToInt32 throw.
                    INIETTORE_DA_TESTARE = Convert.ToInt32(listView1.Items[i].SubItems[0].Text);
                    {
                        // Setting OLD equal to the current injector on row 0 keeps the comparison
                        // below from coding anything. When the first pending row is a later one,
                        // OLD still holds the value from earlier calls.
                        if (i == 0) OLD_INIETTORE_DA_TESTARE = INIETTORE_DA_TESTARE;
                        // The run has moved to a higher injector, so the previous one is complete
                        // and its coding data is transferred now. Example: OLD 2 and current 3
                        // code injector 2, then OLD becomes 3.
                        if (OLD_INIETTORE_DA_TESTARE < INIETTORE_DA_TESTARE)
                        {
                            #region Switch case del costruttore. trasferimento del coding_data.
                            if (CODIFICA_INJ[OLD_INIETTORE_DA_TESTARE])
                            {
                                // The manufacturer string is compared in upper case. A
                                // manufacturer with no case here leaves the injector uncoded but
                                // still stored.
                                switch (Form1.datiiniettore[OLD_INIETTORE_DA_TESTARE].Manufacturer.ToUpper())
                                {
                                    case "DENSO":
                                        BuildCorrectionCode(OLD_INIETTORE_DA_TESTARE);
                                        break;

                                    case "SIEMENS":
                                        // More than three data points go to ProcessCodeAssignment.
                                        // Otherwise a "4 Point" code type uses
                                        // ApplyInjectorTiming, and any other type falls through to
                                        // the response-time transfer below.
                                        if (data_points.Length > 3)
                                            ProcessCodeAssignment(CODIFICA_INJ[OLD_INIETTORE_DA_TESTARE], (byte)OLD_INIETTORE_DA_TESTARE);
                                        else if (Form1.datiiniettore[OLD_INIETTORE_DA_TESTARE].CodeType == "4 Point")
                                            ApplyInjectorTiming(OLD_INIETTORE_DA_TESTARE);
                                        else
                                        {
                                            // The original response time is the default. It is
                                            // replaced only when a hydraulic latency is known and
                                            // the measured total is above 70.
                                            int response_time_teorico = TEMPO_RISPOSTA_ORIGINALE[OLD_INIETTORE_DA_TESTARE];
                                            // Example: a measured total of 300 and a latency of
                                            // 120 give a theoretical response time of 180.
                                            if ((Form1.datiiniettore[OLD_INIETTORE_DA_TESTARE].ResponseTime > 0) && (TEMPO_RISPOSTA_RILEVATO[OLD_INIETTORE_DA_TESTARE] > 70))
                                                response_time_teorico = TEMPO_RISPOSTA_RILEVATO[OLD_INIETTORE_DA_TESTARE] - Form1.datiiniettore[OLD_INIETTORE_DA_TESTARE].ResponseTime;

                                            Form1.PrintLog("TEMPO DI RISPOSTA TOTALE:" + TEMPO_RISPOSTA_RILEVATO[OLD_INIETTORE_DA_TESTARE]);
                                            Form1.PrintLog("LATENZA IDRAULICA REALE:" + Form1.datiiniettore[OLD_INIETTORE_DA_TESTARE].ResponseTime);
                                            // With the board setting disable_c2i_RT on, 0 is
                                            // passed in place of the computed response time.
                                            if (FormTaraturaScheda.current_boardSetting.disable_c2i_RT == true)
                                                TRASFERIMENTO_CODING_DATA_SIEMENS_DA_C2I(OLD_INIETTORE_DA_TESTARE, 0);
                                            else
                                                TRASFERIMENTO_CODING_DATA_SIEMENS_DA_C2I(OLD_INIETTORE_DA_TESTARE, response_time_teorico);
                                        }

                                        break;

                                    case "MTU":
                                        ApplyInjectorCoding(OLD_INIETTORE_DA_TESTARE);

                                        break;


                                    case "DELPHI":
                                        Form1.PrintLogReserved("CODING DELPHI, TRASFERIMENTO DA PDF");
                                        // Delphi coding goes ahead only when
                                        // ValidateInjectorLicense returns true. Otherwise nothing
                                        // is coded for this injector.
                                        if (ValidateInjectorLicense(OLD_INIETTORE_DA_TESTARE) == true)
                                        {
                                            Form1.PrintLogReserved("CODERDATA DELPHI DECODIFICATO OK");
                                            // When coding is impossible, the stored code and the
                                            // new-code label are both cleared, so no stale code
                                            // remains.
                                            if (CODING_IMPOSSIBLE[OLD_INIETTORE_DA_TESTARE] == true)
                                            {
                                                Form1.datiiniettore[OLD_INIETTORE_DA_TESTARE].CODICE = "";
                                                label_newcode.Text = "";
                                            }
                                            else
                                            {
                                                Form1.PrintLogReserved("CODING DELPHI POSSIBILE");
                                                codeMapper.LoadTable(OLD_INIETTORE_DA_TESTARE);
                                            }
                                        }
                                        break;

                                    default:
                                        break;
                                }

                            }
                            else
                            {
                                // An injector not marked for coding still gets
                                // ProcessCodeAssignment with false, but only when
                                // IsInjectorSelected returns true.
                                if (IsInjectorSelected((byte)OLD_INIETTORE_DA_TESTARE) == true)
                                    ProcessCodeAssignment(false, (byte)OLD_INIETTORE_DA_TESTARE);
                            }

                            #endregion
                            // OLD moves forward before saving, so a later call does not code the
                            // same injector again.
                            OLD_INIETTORE_DA_TESTARE = INIETTORE_DA_TESTARE;
                            StoreOnLocalDB();
                        }

                        #region Ricerca del test.
                        // Searches all 132 test slots of the injector for the row's name. There is
                        // no break, so the last matching slot wins. With no match,
                        // TEST_DA_ESEGUIRE keeps its previous value.
                        for (byte j = 0; j < 132; j++)
                        {
                            if (Form1.datitest[INIETTORE_DA_TESTARE, j].Name == TEST_NAME)
                                TEST_DA_ESEGUIRE = j;
                        }
                        // Remembers which row was picked, so the switch below can check that row's
                        // state.
                        INDICE_TEST = i;
                        break;
                        #endregion


                    }
                }
            }
            #endregion

            // Standby returns only after the lookup and any coding transfer above have already
            // run.
            if (STATO_STANDBY == true)
                return;

            #region procedi_col_test_iniettore
            //PROCEDI COL TEST INIETTORE  se sto eseguendo test su iniettore                      
            bool WAIT_FOR_USER_SPEED_CONFIRMATION = false;
            // These conditions are the same DENSO cooling conditions that later force INIT_TEST,
            // without the FASE_TEST check. When they hold, the speed prompt below is skipped.
            if ((Form1.MACHINE.ToUpper() == "MOD_C1_A")
                && (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "DENSO")
                && (Form1.TEMPERATURA_RICIRCOLO >= Form1.SOGLIA_RAFFREDDAMENTO_HI)
                && (Form1.QRCODER_CONNESSO == true))
                WAIT_FOR_USER_SPEED_CONFIRMATION = true;

            // On the first pass, the button and the set pressure (shown only on MOD_C1_A) are
            // displayed and the method returns. While the button is visible and procedi_col_test
            // is false, each later call returns at once.
            if ((Form1.RICHIEDI_VELOCITA == true) && (procedi_col_test == false) && (this.button_continue.Visible == false) && (TEST_NAME != "INIT_TEST") && WAIT_FOR_USER_SPEED_CONFIRMATION == false)
            {
                string testo;
                if (Form1.MACHINE.ToUpper() == "MOD_C1_A")
                    testo = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure + " bar";
                else
                    testo = "";

                this.chart1.Visible = false;
                this.statusLabel.Text = testo;
                this.button_continue.Visible = true;
                return;
            }
            else if ((Form1.RICHIEDI_VELOCITA == true) && (this.button_continue.Visible) && (procedi_col_test == false))
                return;

          
            // Reached with the button visible only after procedi_col_test is set. The button is
            // hidden, and on MOD_C1_A the request stays active, so each following test prompts
            // again.
            if ((Form1.RICHIEDI_VELOCITA == true) && (this.button_continue.Visible))
            {
                this.button_continue.Visible = false;
                if (Form1.MACHINE.ToUpper() != "MOD_C1_A")
                    Form1.RICHIEDI_VELOCITA = false;
                
            }
            #endregion

            // Injectors 1 to 5 show the old code from their matching text box. Other numbers leave
            // the label unchanged.
            if (CODIFICA_INJ[INIETTORE_DA_TESTARE] == true)
            {
                switch (INIETTORE_DA_TESTARE)
                {
                    case 0 + 1:
                        label_oldcode.Text = textBox1.Text;
                        break;
                    case 1 + 1:
                        label_oldcode.Text = textBox2.Text;
                        break;
                    case 2 + 1:
                        label_oldcode.Text = textBox3.Text;
                        break;
                    case 3 + 1:
                        label_oldcode.Text = textBox4.Text;
                        break;
                    case 4 + 1:
                        label_oldcode.Text = textBox5.Text;
                        break;
                    default:
                        break;
                }
            }
            else
                label_oldcode.Text = "N/A";



            #region  determinazione della pressione che si vuole automaticamente impostare
            
            string newrail = "";
            // ACTUATORIN and SPECIAL keep their full names, so they reach their own cases in the
            // switch.
            if ((TEST_NAME == "ACTUATORIN") || (TEST_NAME == "SPECIAL"))
                newrail = TEST_NAME;
            else if (TEST_NAME.Contains("AUTOCTRL"))
            {
                // A name containing AUTOCTRL is cut to its first 4 characters when it is 9 long,
                // otherwise to its first 5. TEST_NAME is replaced, so the shortened name selects
                // the case. Any name containing AUTOCTRL is at least 8 long, so Substring cannot
                // fail.
                if (TEST_NAME.Length == 9)
                    newrail = TEST_NAME.Substring(0, 4);
                else
                    newrail = TEST_NAME.Substring(0, 5);
                TEST_NAME = newrail;
            }
            else
                newrail = TEST_NAME;
            // The #endregion directive between this if and the brace does not split them. The
            // block still runs only when a test name is present.
            if (TEST_NAME.Length > 0)
            #endregion
            {
                // Stores the nominal flow of the selected test slot for this injector.
                SIMULAZIONE_PORTATA_INJ = Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow;

                // DENSO injectors with hot recirculation and a connected QR coder run the cooling
                // step first, but only while FASE_TEST is below 1.
                if ((Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "DENSO") && (Form1.TEMPERATURA_RICIRCOLO >= Form1.SOGLIA_RAFFREDDAMENTO_HI) && (Form1.QRCODER_CONNESSO == true) && (FASE_TEST < 1))
                    TEST_NAME = "INIT_TEST";

                // Once cooling has started, every step stays on INIT_TEST until
                // Form1.TESTCOOLING_INCORSO is cleared.
                if (Form1.TESTCOOLING_INCORSO == true)
                    TEST_NAME = "INIT_TEST";


                #region selezione del test
                if (CODIFICA_INJ[INIETTORE_DA_TESTARE])
                    Form1.OPERAZIONE_CORRENTE = "CODING INIETTORE N." + INIETTORE_DA_TESTARE.ToString() + " ESECUZIONE " + TEST_NAME.ToUpper();
                else
                    Form1.OPERAZIONE_CORRENTE = "TEST INIETTORE N." + INIETTORE_DA_TESTARE.ToString() + " ESECUZIONE " + TEST_NAME.ToUpper();
                

                // Every named case except INIT_TEST repeats the state check used to pick the row
                // at INDICE_TEST. That check matches, since INDICE_TEST was set from that same
                // row.
                switch (TEST_NAME)
                {
                    #region Gestione dei test 

                    case "INIT_TEST":
                        if (TEST_NAME == "INIT_TEST")
                        {                           
                            Form1.visualizza_tempo_risposta = false;
                            // Setting the cooling flag here keeps the next calls on INIT_TEST
                            // through the check above.
                            Form1.TESTCOOLING_INCORSO = true;
                            RunCoolingStep();
                        }
                        break;
                    case "INJCTRL":
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                            RunInjectorTest();
                        break;
                    case "INJLKOF":
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                            RunInjectorTest2();
                        break;
                    case "START_AFT":
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                            RunInjectorTestSecondary();
                        break;
                    case "ACTUATORIN":
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                            RunInjectorTest3();
                        break;
                    case "SPECIAL":
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                            RunTestSequence();
                        break;
                    case "TMLKOF":
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                            RunInjectorTest4();
                        break;
                    case "INJDEL":
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                            ExecuteTestStep();
                        break;
                   
                    case "CODING":
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                            ExecuteTestPhase();
                        break;
                    #endregion
                    // An unknown name is read as one leading character followed by a number.
                    default:  // test custom personalizzati
                        if (stato_test[INDICE_TEST] == "ESEGUITO")
                        {
                            int len = TEST_NAME.Length - 1;
                            // Example: "T3" gives q = "3", which parses to 3, so SELFTEST_MODE
                            // becomes 4. A one-character name gives an empty q, and the conversion
                            // throws.
                            string q = TEST_NAME.Substring(1, len);
                            Byte SELFTEST_MODE = 0;
                            try
                            {
                                SELFTEST_MODE = Convert.ToByte(q);
                                SELFTEST_MODE += 1; //il parametro 0x01 altrimenti parte lanciato dalla procedura di default
                            }
                            catch (Exception)
                            {
                                // On a failed conversion, SELFTEST_MODE stays 0, so the check
                                // below runs nothing.
                                Form1.PrintLogError("errore conversione " + q);
                            }
                            // The +1 keeps every parsed value above 0, so RunInjectorTest is
                            // called with a nonzero mode.
                            if (SELFTEST_MODE > 0)
                                RunInjectorTest(TEST_NAME, SELFTEST_MODE);
                        }
                        break;
                }

                #endregion

            }

            #region trasferimento del coding_data dell'iniettore corrente

            // While a row is still pending the run goes on; the last injector is coded and its
            // report stored once no row is left.
            if (TEST_NAME != "")
                return;
            // Reached only when no row is pending. The report row counter of the last injector is
            // reset.
            Form1.riga_report[INIETTORE_DA_TESTARE] = 0;

            // Tests are deactivated before the final coding. The button text then reports that
            // coding has started.
            DISATTIVAZIONE_TEST(true);
            if (CODIFICA_INJ[INIETTORE_DA_TESTARE] == true)
            {
                button_START_TEST.Text = "CODING STARTED";
                // Same manufacturer dispatch as above, applied to the last injector. No higher
                // injector follows to trigger its transfer in the loop.
                switch (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper())
                {
                    case "DENSO":
                        BuildCorrectionCode(INIETTORE_DA_TESTARE);
                        break;

                    case "SIEMENS":
                        // Here the first argument is CODIFICA_INJ of the current injector, which
                        // is true inside this branch.
                        if (data_points.Length > 3)
                            ProcessCodeAssignment(CODIFICA_INJ[INIETTORE_DA_TESTARE], (byte)INIETTORE_DA_TESTARE);
                        else
                            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "4 Point")
                                ApplyInjectorTiming(INIETTORE_DA_TESTARE);
                            else
                            {
                                int response_time_teorico = TEMPO_RISPOSTA_ORIGINALE[INIETTORE_DA_TESTARE];
                                // Same rule as above: measured total minus latency when the
                                // latency is positive and the total exceeds 70, otherwise the
                                // original value.
                                if ((Form1.datiiniettore[INIETTORE_DA_TESTARE].ResponseTime > 0) && (TEMPO_RISPOSTA_RILEVATO[INIETTORE_DA_TESTARE] > 70))
                                    response_time_teorico = TEMPO_RISPOSTA_RILEVATO[INIETTORE_DA_TESTARE] - Form1.datiiniettore[INIETTORE_DA_TESTARE].ResponseTime;

                                Form1.PrintLog("TEMPO DI RISPOSTA TOTALE:" + TEMPO_RISPOSTA_RILEVATO[INIETTORE_DA_TESTARE]);
                                Form1.PrintLog("LATENZA IDRAULICA REALE:" + Form1.datiiniettore[INIETTORE_DA_TESTARE].ResponseTime);
                                if (FormTaraturaScheda.current_boardSetting.disable_c2i_RT == true)
                                    TRASFERIMENTO_CODING_DATA_SIEMENS_DA_C2I(INIETTORE_DA_TESTARE, 0);
                                else
                                    TRASFERIMENTO_CODING_DATA_SIEMENS_DA_C2I(INIETTORE_DA_TESTARE, response_time_teorico);
                            }
                        break;

                    case "MTU":
                        ApplyInjectorCoding(INIETTORE_DA_TESTARE);
                        break;

                    case "DELPHI":
                        Form1.PrintLogReserved("CODING DELPHI, TRASFERIMENTO DA PDF");
                        // As above, a failed ValidateInjectorLicense leaves the last Delphi
                        // injector uncoded.
                        if (ValidateInjectorLicense(INIETTORE_DA_TESTARE) == true)
                        {
                            Form1.PrintLogReserved("CODERDATA DELPHI DECODIFICATO OK");
                            if (CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] == true)
                            {
                                label_newcode.Text = "";
                                Form1.datiiniettore[INIETTORE_DA_TESTARE].CODICE = "";

                            }
                            else
                            {
                                Form1.PrintLogReserved("CODING DELPHI POSSIBILE");
                                codeMapper.LoadTable(INIETTORE_DA_TESTARE);
                             }
                        }
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // An uncoded injector is processed with false only when it is selected.
                if (IsInjectorSelected((byte)INIETTORE_DA_TESTARE) == true)
                    ProcessCodeAssignment(false, (byte)INIETTORE_DA_TESTARE);
            }

            // Saves after the final coding, whichever branch ran.
            StoreOnLocalDB();
            #endregion

        }

        /// <summary>
        /// Sets Form1.INJCNF from INIETTORE_DA_TESTARE, starting from 0. A base value is chosen per
        /// injector position, and an offset is added for the "VECCHIA GENERAZIONE" type.
        /// </summary>
        private void UpdateInjectorConfig()
        {
            Form1.INJCNF = 0;
            #region switch case codice STY

            // Positions 1 to 6 give bases 1, 1, 6, 10, 18 and 0. Any other number keeps 0.
            switch (INIETTORE_DA_TESTARE)
            {
                case 0 + 1:
                    Form1.INJCNF = 1;
                    break;
                case 1 + 1:
                    Form1.INJCNF = 1;
                    break;
                case 2 + 1:
                    Form1.INJCNF = 6;
                    break;
                case 3 + 1:
                    Form1.INJCNF = 10;
                    break;
                case 4 + 1:
                    Form1.INJCNF = 18;
                    break;
                case 5 + 1:
                    Form1.INJCNF = 0;
                    break;
                default:
                    break;
            }

            #endregion
            #region esecuzione codifica in base al motore
            // Offsets apply only to this injector type and only for positions 1 to 6. Example:
            // injector 3 gives 6 + 364 = 370, and injector 1 gives 1 + 128 = 129.
            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == "VECCHIA GENERAZIONE")
            {
                int iniet_fisico = INIETTORE_DA_TESTARE;
                switch (iniet_fisico)
                {
                    case 1:
                        Form1.INJCNF += 128;
                        break;
                    case 2:
                        Form1.INJCNF += 163;
                        break;
                    case 3:
                        Form1.INJCNF += 364;
                        break;
                    case 4:
                        Form1.INJCNF += 384;
                        break;
                    case 5:
                        Form1.INJCNF += 385;
                        break;
                    case 6:
                        Form1.INJCNF += 358;
                        break;
                    default:
                        break;
                }
            }
            #endregion
        }
    }
}
