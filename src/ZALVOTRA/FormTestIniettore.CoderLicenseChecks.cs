/*
 * Resets the state of injector slots 2 to 6 and checks coder connection and license state before
 * an injector may be encoded. The reset handlers do nothing while a test is running. Otherwise
 * they clear the slot's flags, test list, text box, encoding picture and labels, then let
 * UpdateInjectorControlsEnabled recompute which controls are enabled. ValidateInjectorLicense,
 * ApplyInjectorLicense and LoadInjectorData each read static flags on Form1. On failure they set
 * CODIFICA_INJ[injector] to false, blank that slot's encoding picture and show a warning. Slot
 * numbers map to pictures with different numbers: 1→EncodingPicture4, 2→3, 3→5, 4→2, 5→1, 6→6.
 */
namespace ZALVOTRA
{
    using System;
    using System.Windows.Forms;

    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Resets slot 2, but only when Form1.TESTINCORSO is false, so the state of a running test
        /// is never torn down. CODICE and OLD_CODICE are blanked on datiiniettore[0], which is the
        /// entry every reset handler here clears.
        /// </summary>
        private void HandleInjector2Reset(object sender, EventArgs e)
        {
            if (!Form1.TESTINCORSO)
            {
                Form1.FreeTestForm.radio_inj2.Enabled = false;
                this.CODIFICA_INJ[2] = false;
                this.MOSTRA_TEMPO_DI_APERTURA[2] = false;
                Form1.datiiniettore[0].OLD_CODICE = "";
                Form1.datiiniettore[0].CODICE = "";
                this.INIETTORE_INSTALLATO[2] = false;
                this.listBox_test2.Items.Clear();
                this.textBox2.Text = "";
                this.EncodingPicture3.BackgroundImage = null;
                // The same string id is written to both the slot label and its summary label, so
                // the two always show the same text after a reset.
                this.label_inj2.Text = StringVault.GetString(44975);
                this.SummaryLabel2.Text = StringVault.GetString(44975);
                // This call runs after INIETTORE_INSTALLATO[2] has been cleared, so it sees the
                // slot as not installed.
                this.UpdateInjectorControlsEnabled();
                this.EncodingCheckBox3.Checked = false;
            }
        }

        /// <summary>
        /// Resets slot 3 with the same steps as slot 2, using EncodingPicture5 and its own string
        /// id.
        /// </summary>
        private void HandleInjector3Reset(object sender, EventArgs e)
        {
            if (!Form1.TESTINCORSO)
            {
                Form1.FreeTestForm.radio_inj3.Enabled = false;
                this.CODIFICA_INJ[3] = false;
                this.MOSTRA_TEMPO_DI_APERTURA[3] = false;
                Form1.datiiniettore[0].OLD_CODICE = "";
                Form1.datiiniettore[0].CODICE = "";
                this.INIETTORE_INSTALLATO[3] = false;
                this.listBox_test3.Items.Clear();
                this.textBox3.Text = "";
                this.EncodingPicture5.BackgroundImage = null;
                this.label_inj3.Text = StringVault.GetString(44978);
                this.SummaryLabel3.Text = StringVault.GetString(44978);
                // This call comes after INIETTORE_INSTALLATO[3] is cleared, so the recomputed
                // control states treat slot 3 as empty.
                this.UpdateInjectorControlsEnabled();
                this.EncodingCheckBox5.Checked = false;
            }
        }

        /// <summary>
        /// Resets slot 4 with the same steps, using EncodingPicture2 and its own string id.
        /// </summary>
        private void HandleInjector4Reset(object sender, EventArgs e)
        {
            if (!Form1.TESTINCORSO)
            {
                Form1.FreeTestForm.radio_inj4.Enabled = false;
                this.CODIFICA_INJ[4] = false;
                this.MOSTRA_TEMPO_DI_APERTURA[4] = false;
                // The two codes are cleared in the opposite order to the other handlers. Both end
                // empty, so the order has no effect.
                Form1.datiiniettore[0].CODICE = "";
                Form1.datiiniettore[0].OLD_CODICE = "";
                this.INIETTORE_INSTALLATO[4] = false;
                this.listBox_test4.Items.Clear();
                this.textBox4.Text = "";
                this.EncodingPicture2.BackgroundImage = null;
                this.label_inj4.Text = StringVault.GetString(44985);
                this.SummaryLabel4.Text = StringVault.GetString(44985);
                this.UpdateInjectorControlsEnabled();
                this.EncodingCheckBox2.Checked = false;
            }
        }

        /// <summary>
        /// Resets slot 5 with the same steps, using EncodingPicture1 and its own string id.
        /// </summary>
        private void HandleInjector5Reset(object sender, EventArgs e)
        {
            if (!Form1.TESTINCORSO)
            {
                Form1.FreeTestForm.radio_inj5.Enabled = false;
                this.CODIFICA_INJ[5] = false;
                this.MOSTRA_TEMPO_DI_APERTURA[5] = false;
                Form1.datiiniettore[0].OLD_CODICE = "";
                Form1.datiiniettore[0].CODICE = "";
                this.INIETTORE_INSTALLATO[5] = false;
                this.listBox_test5.Items.Clear();
                this.textBox5.Text = "";
                this.EncodingPicture1.BackgroundImage = null;
                this.label_inj5.Text = StringVault.GetString(44988);
                this.SummaryLabel5.Text = StringVault.GetString(44988);
                this.UpdateInjectorControlsEnabled();
                this.EncodingCheckBox1.Checked = false;
            }
        }

        /// <summary>
        /// Resets slot 6 with the same steps, using EncodingPicture6 and its own string id.
        /// </summary>
        private void HandleInjector6Reset(object sender, EventArgs e)
        {
            if (!Form1.TESTINCORSO)
            {
                Form1.FreeTestForm.radio_inj6.Enabled = false;
                this.CODIFICA_INJ[6] = false;
                this.MOSTRA_TEMPO_DI_APERTURA[6] = false;
                Form1.datiiniettore[0].OLD_CODICE = "";
                Form1.datiiniettore[0].CODICE = "";
                this.INIETTORE_INSTALLATO[6] = false;
                this.listBox_test6.Items.Clear();
                this.textBox6.Text = "";
                this.EncodingPicture6.BackgroundImage = null;
                this.label_inj6.Text = StringVault.GetString(44995);
                this.SummaryLabel6.Text = StringVault.GetString(44995);
                this.UpdateInjectorControlsEnabled();
                this.EncodingCheckBox6.Checked = false;
            }
        }

        /// <summary>
        /// Returns true only when Form1.IICCODER_CONNESSO and Form1.LICENZA_IIC_OK are both true.
        /// The connection is tested first and the else-if chain stops at the first failure, so one
        /// call shows at most one warning. On failure the slot is cleared before the message box
        /// appears.
        /// </summary>
        private bool ValidateInjectorLicense(int injector)
        {
            bool flag = true;
            if (!Form1.IICCODER_CONNESSO)
            {
                this.ClearInjectorImage(injector);
                MessageBox.Show(StringVault.GetString(44998), resources.GetString("string_attenzione"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                flag = false;
            }
            else if (!Form1.LICENZA_IIC_OK)
            {
                this.ClearInjectorImage(injector);
                MessageBox.Show(resources.GetString("string_servizio_fs_scaduto"), resources.GetString("string_attenzione"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Clears the encoding flag for the slot and blanks the picture mapped to it. For example,
        /// injector 4 blanks EncodingPicture2. A value outside 1 to 6 matches no case, so only
        /// CODIFICA_INJ is changed.
        /// </summary>
        private void ClearInjectorImage(int injector)
        {
            this.CODIFICA_INJ[injector] = false;
            switch (injector)
            {
                case 1:
                    this.EncodingPicture4.BackgroundImage = null;
                    break;

                case 2:
                    this.EncodingPicture3.BackgroundImage = null;
                    break;

                case 3:
                    this.EncodingPicture5.BackgroundImage = null;
                    break;

                case 4:
                    this.EncodingPicture2.BackgroundImage = null;
                    break;

                case 5:
                    this.EncodingPicture1.BackgroundImage = null;
                    break;

                case 6:
                    this.EncodingPicture6.BackgroundImage = null;
                    break;
            }
        }

        /// <summary>
        /// Returns nothing; callers see the outcome only through CODIFICA_INJ[injector] and the
        /// pictures. Only license versions 2 and 0 are acted on, and any other value leaves the
        /// state unchanged.
        /// </summary>
        private void ApplyInjectorLicense(int injector)
        {
            int versione_LICENZA = Form1.VERSIONE_LICENZA;
            // For version 2 the three checks are separate ifs, not an else-if chain. A
            // disconnected QR coder, a wrong coder license and an expired date together produce
            // three message boxes in a row, each repeating the same clear.
            if (versione_LICENZA == 2)
            {
                if (!Form1.QRCODER_CONNESSO)
                {
                    this.CODIFICA_INJ[injector] = false;
                    switch (injector)
                    {
                        case 1:
                            this.EncodingPicture4.BackgroundImage = null;
                            break;

                        case 2:
                            this.EncodingPicture3.BackgroundImage = null;
                            break;

                        case 3:
                            this.EncodingPicture5.BackgroundImage = null;
                            break;

                        case 4:
                            this.EncodingPicture2.BackgroundImage = null;
                            break;

                        case 5:
                            this.EncodingPicture1.BackgroundImage = null;
                            break;

                        case 6:
                            this.EncodingPicture6.BackgroundImage = null;
                            break;
                    }
                    MessageBox.Show(resources.GetString("string_licenza_QR_mancante"));
                }
                // This check does not depend on the QR coder check above it, so it runs even after
                // the missing-QR message has already been shown.
                if (Form1.CODER_LICENZA_ERRATA)
                {
                    this.CODIFICA_INJ[injector] = false;
                    switch (injector)
                    {
                        case 1:
                            this.EncodingPicture4.BackgroundImage = null;
                            break;

                        case 2:
                            this.EncodingPicture3.BackgroundImage = null;
                            break;

                        case 3:
                            this.EncodingPicture5.BackgroundImage = null;
                            break;

                        case 4:
                            this.EncodingPicture2.BackgroundImage = null;
                            break;

                        case 5:
                            this.EncodingPicture1.BackgroundImage = null;
                            break;

                        case 6:
                            this.EncodingPicture6.BackgroundImage = null;
                            break;
                    }
                    MessageBox.Show(resources.GetString("string_licenza_CODER_errata"));
                }
                // The license counts as expired when DATA_LICENZA_QR is earlier than
                // Form1.Realdatetime. A license date of the 10th against a current date of the
                // 11th fails, while equal values pass.
                if (Form1.DATA_LICENZA_QR < Form1.Realdatetime)
                {
                    this.CODIFICA_INJ[injector] = false;
                    switch (injector)
                    {
                        case 1:
                            this.EncodingPicture4.BackgroundImage = null;
                            break;

                        case 2:
                            this.EncodingPicture3.BackgroundImage = null;
                            break;

                        case 3:
                            this.EncodingPicture5.BackgroundImage = null;
                            break;

                        case 4:
                            this.EncodingPicture2.BackgroundImage = null;
                            break;

                        case 5:
                            this.EncodingPicture1.BackgroundImage = null;
                            break;

                        case 6:
                            this.EncodingPicture6.BackgroundImage = null;
                            break;
                    }
                    MessageBox.Show(resources.GetString("string_licenza_sevizio_FS_scaduta"));
                }
            }
            // For version 0 this block is entered only when the slot's QR_SubscriptionNeeded is
            // exactly "No" (the comparison is case-sensitive) and the QR license date has passed.
            // The date test is the same comparison used above.
            if ((Form1.VERSIONE_LICENZA == 0) && (Form1.datiiniettore[injector].QR_SubscriptionNeeded == "No") && (Form1.DATA_LICENZA_QR < Form1.Realdatetime))
            {
                // Within this block the missing-QR check is the only conditional step. Its clear
                // and message are followed by the steps below in every case.
                if (!Form1.QRCODER_CONNESSO)
                {
                    this.CODIFICA_INJ[injector] = false;
                    switch (injector)
                    {
                        case 1:
                            this.EncodingPicture4.BackgroundImage = null;
                            break;

                        case 2:
                            this.EncodingPicture3.BackgroundImage = null;
                            break;

                        case 3:
                            this.EncodingPicture5.BackgroundImage = null;
                            break;

                        case 4:
                            this.EncodingPicture2.BackgroundImage = null;
                            break;

                        case 5:
                            this.EncodingPicture1.BackgroundImage = null;
                            break;

                        case 6:
                            this.EncodingPicture6.BackgroundImage = null;
                            break;
                    }
                    MessageBox.Show(resources.GetString("string_licenza_QR_mancante"));
                }
                // This clear runs unconditionally inside the block, so entering it always disables
                // the slot and always shows the expiry message. That includes cases where the
                // missing-QR message has just been shown.
                this.CODIFICA_INJ[injector] = false;
                switch (injector)
                {
                    case 1:
                        this.EncodingPicture4.BackgroundImage = null;
                        break;

                    case 2:
                        this.EncodingPicture3.BackgroundImage = null;
                        break;

                    case 3:
                        this.EncodingPicture5.BackgroundImage = null;
                        break;

                    case 4:
                        this.EncodingPicture2.BackgroundImage = null;
                        break;

                    case 5:
                        this.EncodingPicture1.BackgroundImage = null;
                        break;

                    case 6:
                        this.EncodingPicture6.BackgroundImage = null;
                        break;
                }
                MessageBox.Show(resources.GetString("string_licenza_sevizio_FS_scaduta"));
            }
        }

        /// <summary>
        /// Returns true when the slot may be encoded, and false after clearing its picture and
        /// warning. Delphi injectors need the "CODER_DCR3_PDA_BOSCH" option with unexpired options.
        /// Other injectors pass freely unless QR_SubscriptionNeeded is "YES", in which case the
        /// options must contain "YES" and be unexpired.
        /// </summary>
        private bool LoadInjectorData(int injector)
        {
            bool flag = false;
            // ToUpper makes the type test case-insensitive, so "Delphi" and "delphi" both take
            // this branch.
            if (Form1.datiiniettore[injector].InjectorType.ToUpper() == "DELPHI")
            {
                // The bosch_ fields are zeroed for every Delphi injector before the license test,
                // so they are reset even when the test then fails.
                this.bosch_VL = 0f;
                this.bosch_LL = 0f;
                this.bosch_EM = 0f;
                this.bosch_VE = 0f;
                this.bosch_VE2 = 0f;
                this.bosch_TP2 = 0f;
                this.bosch_TP4 = 0f;
                this.bosch_TP6 = 0f;
                this.bosch_TP7 = 0f;
                // Both conditions are needed: an option list that contains the code is still
                // refused when Form1.LIC_OPZIONI_SCADUTA is true.
                if (Form1.opzioniLicenza.Contains("CODER_DCR3_PDA_BOSCH") && !Form1.LIC_OPZIONI_SCADUTA)
                {
                    flag = true;
                }
                else
                {
                    this.ClearInjectorImage(injector);
                    MessageBox.Show(resources.GetString("string_servizio_codifica_bosch_scaduto"), resources.GetString("string_attenzione"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else if (Form1.datiiniettore[injector].QR_SubscriptionNeeded != "YES")
            {
                // The "YES" comparison is case-sensitive, so "No", an empty string or "yes" all
                // reach this branch and pass without any license check.
                flag = true;
            }
            else if (Form1.opzioniLicenza.Contains("YES") && !Form1.LIC_OPZIONI_SCADUTA)
            {
                // This branch is reached only for injectors marked "YES". They are allowed when
                // the license options include "YES" and are not expired.
                flag = true;
            }
            else
            {
                // On this failure path the flag stays false, so the caller receives false after
                // the slot is cleared and the missing-QR warning has been shown.
                this.ClearInjectorImage(injector);
                MessageBox.Show(resources.GetString("string_licenza_QR_mancante"), resources.GetString("string_attenzione"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return flag;
        }
    }
}
