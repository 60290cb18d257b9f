/*
 * Handles two kinds of operator input on the injector test form: the per-slot coding toggles and
 * the start/stop test button. Each of six click handlers passes a slot number from 1 to 6 to
 * CodeInjector and then unchecks its checkbox. The on/off state of each slot lives in CODIFICA_INJ
 * and is shown by an icon through ShowAppliedIcon and ClearIcon. CodeInjector uses the slot's
 * entry in Form1.datiiniettore to decide whether coding may stay on, and for accepted
 * manufacturers it refreshes that slot's test list through DispatchInjectorAction.
 * OnStartTestClicked runs a chain of bench precondition checks, then either stops a running test
 * or resets the recipe results and shared Form1 flags and queues the commands that begin a new
 * one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using ZALVOTRA.Properties;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Toggles coding for one injector slot (1 to 6) and keeps CODIFICA_INJ[a] and the slot
        /// icon in step. The early returns happen before the toggle, so a refused click leaves both
        /// unchanged. Example: a click on slot 2 whose manufacturer is accepted sets
        /// CODIFICA_INJ[2] true, shows the icon on EncodingPicture3 and refreshes test list 2. A
        /// second click sets the flag false and clears the icon.
        /// </summary>
        private void CodeInjector(byte a)
        {
            // Slots whose CodeType is "Code1" are refused with a message and are never toggled.
            bool generic_code = Form1.datiiniettore[a].CodeType == "Code1";
            if (generic_code)
            {
                MessageBox.Show(StringVault.GetString(44746));
                return;
            }
            // An empty slot, or a bench where Form1 blocks coding globally, ignores the click
            // without any message.
            bool flag = INIETTORE_INSTALLATO[a];
            if (!flag)
            {
                return;
            }
            bool BLOCCA_CODIFICA = Form1.BLOCCA_CODIFICA;
            if (BLOCCA_CODIFICA)
            {
                return;
            }
            // The flag is flipped first and validated afterwards, so the branches below must
            // switch it back off when the manufacturer is not accepted.
            this.CODIFICA_INJ[a] = !this.CODIFICA_INJ[a];
            if (this.CODIFICA_INJ[a])
            {
                this.ShowAppliedIcon(a);
                string manufacturer = Form1.datiiniettore[a].Manufacturer;
                // Coding stays on only for these three exact, case-sensitive strings, or for
                // "FEALE" with parameter extension "PF". Any other value, including "GENERIC", is
                // turned off at once.
                if (manufacturer == "BOSCH" || manufacturer == "RE" || manufacturer == "DELPHI")
                {
                    this.DispatchInjectorAction(a);
                }
                else if (manufacturer == "FEALE")
                {
                    if (Form1.datiiniettore[a].estensione_parametro == "PF")
                    {
                        this.DispatchInjectorAction(a);
                    }
                    else
                    {
                        this.CODIFICA_INJ[a] = false;
                        this.ClearIcon(a);
                    }
                }
                else
                {
                    this.CODIFICA_INJ[a] = false;
                    this.ClearIcon(a);
                }
            }
            else
            {
                this.ClearIcon(a);
            }
            // This block runs whatever the toggle direction. Any generic manufacturer was already
            // turned off in the else branch above, so these branches can only show the license
            // messages or call BuildTargetFilePath. Setting the flag false again inside them does
            // not change its value.
            if (Form1.datiiniettore[a].Manufacturer.ToUpper() == "GENERIC")
            {
                // For "Tipo1", the C3I system license flag must be set and LICENZA_C3I must not be
                // earlier than Form1.Realdatetime. Either failure shows a message and ends the
                // method.
                if (Form1.datiiniettore[a].CodeType == "Tipo1")
                {
                    if (!Form1.Conn_C3I.system_license)
                    {
                        this.CODIFICA_INJ[a] = false;
                        this.ClearIcon(a);
                        MessageBox.Show("Warning, the software is needed to enter the Ztest value");
                        return;
                    }
                    if (Form1.LICENZA_C3I < Form1.Realdatetime)
                    {
                        this.CODIFICA_INJ[a] = false;
                        this.ClearIcon(a);
                        MessageBox.Show(StringVault.GetString(43308));
                    }
                    return;
                }
                // For generic injectors, any CodeType other than "Tipo1" or "Tipo2" ends the
                // method here.
                if (!(Form1.datiiniettore[a].CodeType == "Tipo2"))
                {
                    return;
                }
                // Only machine names containing one of these two strings get this notice when the
                // system license is missing. The method then goes on to the C4I date check.
                if (Form1.MACHINE.ToUpper().Contains("CAR0001") || Form1.MACHINE.ToUpper().Contains("SOL0001"))
                {
                    if (!Form1.Conn_C3I.system_license)
                    {
                        this.CODIFICA_INJ[a] = false;
                        this.ClearIcon(a);
                        MessageBox.Show("WARNING !!  This is a Bench Mario !! Please Insert Z19 and not Z18... ", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                // If the C4I license date is earlier than Form1.Realdatetime, the method shows a
                // message and stops here.
                if (Form1.LICENZA_C4I < Form1.Realdatetime)
                {
                    this.CODIFICA_INJ[a] = false;
                    this.ClearIcon(a);
                    MessageBox.Show("Warning, the software is needed to enter the Max Cl value");
                    return;
                }
                // If BuildTargetFilePath returns true, the method returns at once; if it returns
                // false, the flag and icon are cleared.
                if (this.BuildTargetFilePath())
                {
                    return;
                }
                this.CODIFICA_INJ[a] = false;
                this.ClearIcon(a);
                return;
            }
            // These three checks compare the upper-cased manufacturer with vault strings and also
            // need the flag still on. That only happens for manufacturers accepted in the first
            // block, so each check adds a step after DispatchInjectorAction. At most one of them
            // runs, because each branch either returns or is the last.
            if (Form1.datiiniettore[a].Manufacturer.ToUpper() == StringVault.GetString(43430) && this.CODIFICA_INJ[a])
            {
                this.ApplyInjectorLicense(a);
                return;
            }
            if (Form1.datiiniettore[a].Manufacturer.ToUpper() == StringVault.GetString(43436) && this.CODIFICA_INJ[a])
            {
                this.ValidateInjectorLicense(a);
                return;
            }
            if (Form1.datiiniettore[a].Manufacturer.ToUpper() == StringVault.GetString(43444) && this.CODIFICA_INJ[a])
            {
                this.LoadInjectorData(a);
            }
        }
        /// <summary>
        /// Maps slot numbers to picture boxes in a non-sequential order (1→4, 2→3, 3→5, 4→2, 5→1,
        /// 6→6), the same order used by ClearIcon and the click handlers. Any other value does
        /// nothing.
        /// </summary>
        private void ShowAppliedIcon(byte a)
        {
            switch (a)
            {
                case 1:
                    this.EncodingPicture4.BackgroundImage = Resources.apply;
                    return;
                case 2:
                    this.EncodingPicture3.BackgroundImage = Resources.apply;
                    return;
                case 3:
                    this.EncodingPicture5.BackgroundImage = Resources.apply;
                    return;
                case 4:
                    this.EncodingPicture2.BackgroundImage = Resources.apply;
                    return;
                case 5:
                    this.EncodingPicture1.BackgroundImage = Resources.apply;
                    return;
                case 6:
                    this.EncodingPicture6.BackgroundImage = Resources.apply;
                    return;
            }
        }
        /// <summary>
        /// Removes the slot icon using the same slot-to-picture order as ShowAppliedIcon. Values
        /// outside 1 to 6 are ignored.
        /// </summary>
        private void ClearIcon(byte a)
        {
            switch (a)
            {
                case 1:
                    this.EncodingPicture4.BackgroundImage = null;
                    return;
                case 2:
                    this.EncodingPicture3.BackgroundImage = null;
                    return;
                case 3:
                    this.EncodingPicture5.BackgroundImage = null;
                    return;
                case 4:
                    this.EncodingPicture2.BackgroundImage = null;
                    return;
                case 5:
                    this.EncodingPicture1.BackgroundImage = null;
                    return;
                case 6:
                    this.EncodingPicture6.BackgroundImage = null;
                    return;
            }
        }
        /// <summary>
        /// Calls the test-list refresh handler for slot a with a null sender and null arguments.
        /// Values outside 1 to 6 do nothing.
        /// </summary>
        private void DispatchInjectorAction(byte a)
        {
            switch (a)
            {
                case 1:
                    this.RefreshTestList1(null, null);
                    return;
                case 2:
                    this.RefreshTestList2(null, null);
                    return;
                case 3:
                    this.RefreshTestList3(null, null);
                    return;
                case 4:
                    this.RefreshTestList4(null, null);
                    return;
                case 5:
                    this.RefreshTestList5(null, null);
                    return;
                case 6:
                    this.RefreshTestList6(null, null);
                    return;
            }
        }
        /// <summary>
        /// Each handler passes its own slot to CodeInjector and then unchecks its checkbox, so the
        /// box never stays ticked. The coding state is kept in CODIFICA_INJ and shown by the icon
        /// instead. The handler names, slots and checkbox numbers do not line up: this one drives
        /// slot 1 and EncodingCheckBox4.
        /// </summary>
        private void OnInjector4Clicked(object sender, EventArgs e)
        {
            this.CodeInjector(1);
            this.EncodingCheckBox4.Checked = false;
        }
        private void OnInjector1Clicked(object sender, EventArgs e)
        {
            this.CodeInjector(2);
            this.EncodingCheckBox3.Checked = false;
        }
        private void OnInjector5Clicked(object sender, EventArgs e)
        {
            this.CodeInjector(3);
            this.EncodingCheckBox5.Checked = false;
        }
        private void OnInjector6Clicked(object sender, EventArgs e)
        {
            this.CodeInjector(4);
            this.EncodingCheckBox2.Checked = false;
        }
        private void OnInjector7Clicked(object sender, EventArgs e)
        {
            this.CodeInjector(5);
            this.EncodingCheckBox1.Checked = false;
        }
        private void OnInjector8Clicked(object sender, EventArgs e)
        {
            this.CodeInjector(6);
            this.EncodingCheckBox6.Checked = false;
        }
        /// <summary>
        /// One button both starts and stops an injector test. The checks run in a fixed order, and
        /// the first one that fails shows its message and ends the click. A running test skips the
        /// temperature check, so that check cannot block a stop.
        /// </summary>
        private void OnStartTestClicked(object sender, EventArgs e)
        {
            // The stroke tolerance is reloaded from the current board setting on every click,
            // including clicks that are refused.
            this.StrokeTolerance = FormTaraturaScheda.current_boardSetting.Kobolt_tollerance;
            string str;
            // The temperature limit applies only when a sensor is installed, and not to the stop of a
            // running test.
            if (Form1.T1_ATTUALE < Form1.MIN_TEMP_TEST && Form1.temperature_sensor_install && !Form1.TESTINCORSO_INIETTORE)
            {
                // The message is chosen by the Form1.LINGUA code, with a vault string as the
                // fallback for unlisted codes.
                string message;
                switch (Form1.LINGUA)
                {
                    case "CH-ch":
                        message = StringVault.GetString(43478);
                        break;
                    case "ES-es":
                        message = StringVault.GetString(43011);
                        break;
                    case "PT-pt":
                        message = StringVault.GetString(43056);
                        break;
                    case "US-us":
                        message = StringVault.GetString(43106);
                        break;
                    case "GE-ge":
                        message = StringVault.GetString(43158);
                        break;
                    case "IT-it":
                        message = StringVault.GetString(43209);
                        break;
                    case "en-US":
                        message = StringVault.GetString(43243);
                        break;
                    default:
                        message = StringVault.GetString(43784);
                        break;
                }
                MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!Form1.TERMOREGOLAZIONE && Form1.MACHINE.ToUpper().Substring(0, 4) != StringVault.GetString(43827))
            {
                string message;
                switch (Form1.LINGUA)
                {
                    case "CH-ch":
                        message = StringVault.GetString(43830);
                        break;
                    case "ES-es":
                        message = StringVault.GetString(43856);
                        break;
                    case "PT-pt":
                        message = StringVault.GetString(43888);
                        break;
                    case "US-us":
                        message = StringVault.GetString(43910);
                        break;
                    case "GE-ge":
                        message = StringVault.GetString(43941);
                        break;
                    case "IT-it":
                        message = StringVault.GetString(43972);
                        break;
                    case "en-US":
                        message = StringVault.GetString(44001);
                        break;
                    default:
                        message = "Set that the park position has been reached before start the test.";
                        break;
                }
                MessageBox.Show(message);
            }
            else if (!Form1.POMPA_SELEZIONATA && !(Form1.MACHINE == "PES00001") && !(Form1.MACHINE == "PES00002") && !(Form1.MACHINE == "PES00003"))
            {
                string message;
                switch (Form1.LINGUA)
                {
                    case "CH-ch":
                        message = StringVault.GetString(43569);
                        break;
                    case "GE-ge":
                        message = StringVault.GetString(43597);
                        break;
                    case "ES-es":
                        message = StringVault.GetString(43888);
                        break;
                    case "PT-pt":
                        message = StringVault.GetString(43626);
                        break;
                    case "US-us":
                        message = StringVault.GetString(43649);
                        break;
                    case "IT-it":
                        message = StringVault.GetString(43670);
                        break;
                    case "en-US":
                        message = StringVault.GetString(43687);
                        break;
                    default:
                        message = "Set that the tank position has been reached before start the test.";
                        break;
                }
                MessageBox.Show(message);
            }
            else if (this.TEST_AUTOMATICI_DENSO == "Denso")
            {
                MessageBox.Show("Command not available.");
            }
            else if (Form1.TESTINCORSO_INIETTORE)
            {
                this.ConfirmAndStopTest();
            }
            else if (!Form1.TESTINCORSO && !this.STATO_STANDBY && !Form1.programma_bloccato_per_allarme)
            {
                this.tabControl.Focus();
                // An empty recipe list is refused before any state is changed.
                if (this.listView1.Items.Count == 0)
                {
                    MessageBox.Show("Can't start the test without a recipe.");
                }
                else
                {
                    this.label_time.Focus();
                    this.button_START_TEST.Text = "STOP";
                    Form1.TESTINCORSO_INIETTORE = true;
                    // The first column of the first recipe row must hold an injector number, since
                    // Convert.ToInt32 throws on non-numeric text. That number later selects which
                    // injector's G3P_Kit setting is read.
                    str = this.listView1.Items[0].SubItems[0].Text;
                    this.INIETTORE_DA_TESTARE = Convert.ToInt32(str);
                    this.TEST_DA_ESEGUIRE = 0;
                    this.FASE_TEST = 1;
                    this.FASE_COOLING = 1;
                    Form1.TESTCOOLING_INCORSO = false;
                    this.STEP_ATTUALE = 0;
                    Form1.TEMPO_RISPOSTA_RILEVATO = 0;
                    Form1.azzera_tempo_risposta = true;
                    // Clears result columns 2 to 4 of every recipe row, so values from the
                    // previous run do not stay visible.
                    for (int i = 0; i < this.listView1.Items.Count; i++)
                    {
                        this.listView1.Items[i].SubItems[2].Text = "";
                        this.listView1.Items[i].SubItems[3].Text = "";
                        this.listView1.Items[i].SubItems[4].Text = "";
                    }
                    this.label_newcode.Text = "";
                    this.label_oldcode.Text = "";
                    // stato_test gets one entry per recipe row. RISULTATO_TEST is reset for rows 0
                    // to 6 of each recipe column, so its first dimension must hold at least seven
                    // entries and its second at least the row count.
                    this.stato_test = new string[this.listView1.Items.Count];
                    for (int j = 0; j < this.listView1.Items.Count; j++)
                    {
                        this.stato_test[j] = "ESEGUITO";
                        for (int k = 0; k < 7; k++)
                        {
                            this.RISULTATO_TEST[k, j] = 0f;
                            this.CODING_IMPOSSIBLE[k] = false;
                        }
                    }
                    // Zeroes the per-injector corrections for slots 1 to 6 and indexes 1 to 99,
                    // and empties each slot's stored code.
                    for (int l = 1; l < 7; l++)
                    {
                        for (int m = 1; m < 100; m++)
                        {
                            this.correzione[l, m] = 0;
                            Form1.datiiniettore[l].CODICE = "";
                        }
                    }
                    this.cancella_reports();
                    RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
                    Form1.INIZIO_TEST = DateTime.Now;
                    // RICHIEDI_VELOCITA is set true only for these five exact machine names,
                    // compared after upper-casing.
                    str = Form1.MACHINE.ToUpper();
                    if (!(str == "CAR00001") && !(str == "PWM00001") && !(str == "PWM00002") && !(str == "PES00003") && !(str == "PES00002"))
                    {
                        Form1.RICHIEDI_VELOCITA = false;
                    }
                    else
                    {
                        Form1.RICHIEDI_VELOCITA = true;
                    }
                    // Sets the shared run flags and the pump request that other Form1 code reads,
                    // then queues the mode command before the kit command.
                    Form1.pid_gia_attivato = false;
                    Form1.TESTINCORSO = true;
                    Form1.TESTINCORSO_INIETTORE = true;
                    Form1.accendi_pompa = true;
                    this.procedi_col_test = false;
                    this.button_continue.Visible = false;
                    Form1.PrintLog("Overwrite the configuration file in Sweep mode");
                    Form1.aggiungicomando_oneshot(Form1.comando.SET_MODALITA_TEC);
                    this.PressureSettled = true;
                    // The kit is enabled only on an evolution bench when the injector under test
                    // has G3P_Kit "1". Otherwise a disable command is queued, so every start sets
                    // the kit state explicitly.
                    if (Form1.bench_evolution && Form1.datiiniettore[this.INIETTORE_DA_TESTARE].G3P_Kit == "1")
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.ENABLE_KIT);
                    }
                    else
                    {
                        Form1.aggiungicomando_oneshot(Form1.comando.DISABLE_KIT);
                    }
                    // The test panel is disabled while the run proceeds.
                    this.testPanel.Enabled = false;
                }
            }
            // Focus returns to the recipe list on every path, including refused clicks.
            this.listView1.Focus();
        }
    }
}
