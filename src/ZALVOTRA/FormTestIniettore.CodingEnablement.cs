/*
 * Helpers for the injector test form that reset shared injector state and decide whether each
 * injector's encoding controls can be used. Injector, drive and test data live in static arrays on
 * Form1, which these methods read and overwrite in place. UpdateInjectorControls calls
 * IsInjectorEnabled. That method first disables all six encoding check boxes, then checks the
 * injector's manufacturer and code type against license dates or flags. For one code type it also
 * re-enables a single check box and calls BuildTargetFilePath. CheckInjectorLimit matches the two
 * selectors against licensed manufacturer-model pairs. The path helpers check that a file exists
 * and show a message box when it does not.
 */
using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using ZALVOTRA.Properties;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Copies the input one character at a time, putting the ConstantTable.cvd(63) character
        /// wherever a character equals ConstantTable.cvd(52). An empty input gives "", and a null
        /// input throws on Length.
        /// </summary>
        string FilterString(string stringa)
        {
            string nuovaAppoggio = "";
            // The replacement character is computed once, before the loop, rather than on every
            // match.
            char carattereSostituto = (char)ConstantTable.cvd(63);
            int j;
            char appoggioCar;

            for (j = 0; j < stringa.Length; j += 1)
            {
                appoggioCar = stringa[j];
                if (stringa[j] != ConstantTable.cvd(52))
                {
                    nuovaAppoggio += appoggioCar.ToString();
                }
                else
                {
                    nuovaAppoggio += carattereSostituto.ToString();
                }
            }
            return nuovaAppoggio;
        }


        /// <summary>
        /// Blanks Name in row 0 of both test tables for column indexes 0 to ConstantTable.cvd(530)
        /// minus one. Every other field in those entries is kept.
        /// </summary>
        void ClearTestNames()
        {
            for (int i = 0; i < ConstantTable.cvd(530); i += 1)
            {
                // The entry is read into a local, changed, then stored back, so the change reaches
                // the array whether or not DATITEST is a value type.
                Form1.DATITEST datitestAppoggio;
                datitestAppoggio = Form1.datitest[0, i];
                datitestAppoggio.Name = "";
                Form1.datitest[0, i] = datitestAppoggio;
                Form1.customdatitest[0, i].Name = "";
            }
        }


        /// <summary>
        /// Returns slot 0 of datiiniettore and pilotaggio_inj, and index 0 of the two flag arrays,
        /// to an empty state. Some text fields become "" and others null, so code that reads them
        /// later must handle both. Release is the one field set to a StringTable value rather than
        /// emptied.
        /// </summary>
        public void ResetInjectorData()
        {
            Form1.datiiniettore[0].N1 = "";
            Form1.datiiniettore[0].Release = StringTable.cva(41816);
            // Manufacturer becomes null here. IsInjectorEnabled calls ToUpper on it, so a slot
            // must get a manufacturer again before it is checked there.
            Form1.datiiniettore[0].Manufacturer = null;
            Form1.datiiniettore[0].InjectorCode = null;
            Form1.datiiniettore[0].N2 = "";
            Form1.datiiniettore[0].N3 = "";
            Form1.datiiniettore[0].N4 = "";
            Form1.datiiniettore[0].N5 = "";
            Form1.datiiniettore[0].N6 = "";
            Form1.datiiniettore[0].N7 = "";
            Form1.datiiniettore[0].N8 = "";
            Form1.datiiniettore[0].N9 = "";
            Form1.datiiniettore[0].N10 = "";
            Form1.datiiniettore[0].PulseFileName = null;
            Form1.datiiniettore[0].NewPulseFileName = null;
            Form1.datiiniettore[0].Serial = null;
            Form1.datiiniettore[0].InjectorType = null;
            Form1.datiiniettore[0].SlopeUp = 0.0F;
            Form1.datiiniettore[0].SlopeDown = 0.0F;
            Form1.datiiniettore[0].InRushLevel = 0.0F;
            Form1.datiiniettore[0].HoldLevel = 0.0F;
            Form1.datiiniettore[0].HighVoltage = 0.0F;
            Form1.datiiniettore[0].OnTime = 0.0F;
            Form1.datiiniettore[0].OffTime = 0.0F;
            Form1.datiiniettore[0].Points = 0;

            // Only index 0 of these flag arrays is cleared; the entries for injectors 1 to 6 keep
            // their values.
            EFFETTUA_RICIRC2[0] = false;
            EFFETTUA_PREINIEZ2[0] = false;

            // The drive entry follows the same pattern: Name and Release become null, the N fields
            // and the three text fields become "", and every numeric field becomes 0.
            Form1.pilotaggio_inj[0].Name = null;
            Form1.pilotaggio_inj[0].Release = null;
            Form1.pilotaggio_inj[0].N1 = "";
            Form1.pilotaggio_inj[0].N2 = "";
            Form1.pilotaggio_inj[0].N3 = "";
            Form1.pilotaggio_inj[0].N4 = "";
            Form1.pilotaggio_inj[0].N5 = "";
            Form1.pilotaggio_inj[0].cam1 = 0;
            Form1.pilotaggio_inj[0].cam2 = 0;
            Form1.pilotaggio_inj[0].cam3 = 0;
            Form1.pilotaggio_inj[0].cam4 = 0;
            Form1.pilotaggio_inj[0].cam5 = 0;
            Form1.pilotaggio_inj[0].cam6 = 0;
            Form1.pilotaggio_inj[0].rslopeup = 0;
            Form1.pilotaggio_inj[0].rboost = 0;
            Form1.pilotaggio_inj[0].rinrush1 = 0;
            Form1.pilotaggio_inj[0].rinrush2 = 0;
            Form1.pilotaggio_inj[0].rslopedw = 0;
            Form1.pilotaggio_inj[0].rhold = 0;
            Form1.pilotaggio_inj[0].rslopeend = 0;
            Form1.pilotaggio_inj[0].rstop = 0;
            Form1.pilotaggio_inj[0].tslopeup = 0;
            Form1.pilotaggio_inj[0].tinrush1 = 0;
            Form1.pilotaggio_inj[0].tboost = 0;
            Form1.pilotaggio_inj[0].tinrush2 = 0;
            Form1.pilotaggio_inj[0].tslopedw = 0;
            Form1.pilotaggio_inj[0].thold = 0;
            Form1.pilotaggio_inj[0].tslopeend = 0;
            Form1.pilotaggio_inj[0].tstop = 0;
            Form1.pilotaggio_inj[0].rcnfslopeup = 0;
            Form1.pilotaggio_inj[0].rcnfinrush1 = 0;
            Form1.pilotaggio_inj[0].rcnfboost = 0;
            Form1.pilotaggio_inj[0].rcnfinrush2 = 0;
            Form1.pilotaggio_inj[0].rcnfslopedw = 0;
            Form1.pilotaggio_inj[0].rcnfhold = 0;
            Form1.pilotaggio_inj[0].rcnfslopeend = 0;
            Form1.pilotaggio_inj[0].rcnfstop = 0;
            Form1.pilotaggio_inj[0].densoscv = 0;
            Form1.pilotaggio_inj[0].resistenza = "";
            Form1.pilotaggio_inj[0].impedenza = "";
            Form1.pilotaggio_inj[0].capacita = "";
        }

        // CONTROLLO SELEZIONE DI CASA COSTRUTTRICE E MODELLO DELL'INIETTORE
        bool CheckInjectorLimit()
        {
            // Set only when a licensed manufacturer-model pair matches both selector texts.
            bool marca_es; //test variabile di controllo passaggio

            // The selected names are copied to formlimit before any dialog opens. procedi is reset
            // so a value from an earlier call cannot carry over.
            Form1.formlimit.marca = CodeComboBox.Text;
            Form1.formlimit.modello = InjectorListBox.Text;
            Form1.formlimit.procedi = false;
            marca_es = false;

            // The scan does not stop at the first match; any matching entry gives the same result.
            for (int xx_i = 0; xx_i < Form1.LICENZA_MAX_INIETTORI_UTILIZZABILI; xx_i += 1)
            {
                if (Form1.inct[xx_i].Manufacturer == CodeComboBox.Text)
                {
                    if (Form1.inct[xx_i].Model == InjectorListBox.Text)
                    {
                        marca_es = true;
                        Form1.formlimit.procedi = true;
                    }
                }
            }

            // With no match, the result is whatever formlimit.procedi holds when the modal dialog
            // closes.
            if (!marca_es)
            {
                string[] tmpVar;
                tmpVar = new string[5];
                tmpVar[0] = "is not defined on controller";
                tmpVar[1] = CodeComboBox.Text;
                tmpVar[2] = "-";
                tmpVar[3] = InjectorListBox.Text;
                tmpVar[4] = "as a Manufacturer-Model pair";
                // Concat adds no spaces. For example, selections "A" and "B" give "is not defined
                // on controllerA-Bas a Manufacturer-Model pair".
                Form1.formlimit.label_domanda.Text = string.Concat(tmpVar);

                Form1.formlimit.riempie_listbox();
                Form1.formlimit.ShowDialog();
            }
            return Form1.formlimit.procedi;
        }


        // CONTROLLO DI EFFETTIVO INTEGRAZIONE DI INIETTORE (a.k.a. di installazione DEL CALIBRAZIONE CORRISPONDENTE) SU CENTRALINA
        bool IsInjectorInList()
        {
            // An exact, case-sensitive match of the selected injector against the ten slots inj1
            // to inj10.
            if ((InjectorListBox.Text == Form1.injectorList.inj1) || (InjectorListBox.Text == Form1.injectorList.inj2) || (InjectorListBox.Text == Form1.injectorList.inj3) || (InjectorListBox.Text == Form1.injectorList.inj4) || (InjectorListBox.Text == Form1.injectorList.inj5) || (InjectorListBox.Text == Form1.injectorList.inj6) || (InjectorListBox.Text == Form1.injectorList.inj7) || (InjectorListBox.Text == Form1.injectorList.inj8) || (InjectorListBox.Text == Form1.injectorList.inj9) || (InjectorListBox.Text == Form1.injectorList.inj10))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// The injector id maps to controls out of order: 1 to Picture4, 2 to Picture3, 3 to
        /// Picture5, 4 to Picture2, 5 to Picture1, 6 to Picture6, each with listBox_testN for the
        /// same N.
        /// </summary>
        void UpdateInjectorControls(byte idInjector)
        {
            string tipoCodifica = Form1.datiiniettore[(int)idInjector].CodeType;

            // When this injector has no usable code type, all six encoding pictures are disabled,
            // not just this injector's.
            if (tipoCodifica == StringTable.cva(41873) || tipoCodifica == null)
            {
                EncodingPicture4.Enabled = false;
                EncodingPicture3.Enabled = false;
                EncodingPicture6.Enabled = false;
                EncodingPicture5.Enabled = false;
                EncodingPicture1.Enabled = false;
                EncodingPicture2.Enabled = false;
                return;
            }

            // Called before the switch, so all six check boxes are reset even when the id is
            // outside 1 to 6 and no picture changes.
            bool abilitato = IsInjectorEnabled(idInjector);

            switch (idInjector)
            {
                case 1:
                    listBox_test1.SelectionMode = SelectionMode.One;
                    EncodingPicture4.Enabled = true;
                    CODIFICA_INJ[1] = abilitato;
                    // When not enabled, the picture stays enabled with its old background image;
                    // only CODIFICA_INJ records the refusal.
                    if (abilitato)
                    {
                        EncodingPicture4.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                    }
                    break;
                case 2:
                    listBox_test2.SelectionMode = SelectionMode.One;
                    EncodingPicture3.Enabled = true;
                    CODIFICA_INJ[2] = abilitato;
                    if (abilitato)
                    {
                        EncodingPicture3.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                    }
                    break;
                case 3:
                    listBox_test3.SelectionMode = SelectionMode.One;
                    EncodingPicture5.Enabled = true;
                    CODIFICA_INJ[3] = abilitato;
                    if (abilitato)
                    {
                        EncodingPicture5.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                    }
                    break;
                case 4:
                    listBox_test4.SelectionMode = SelectionMode.One;
                    EncodingPicture2.Enabled = true;
                    CODIFICA_INJ[4] = abilitato;
                    if (abilitato)
                    {
                        EncodingPicture2.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                    }
                    break;
                case 5:
                    listBox_test5.SelectionMode = SelectionMode.One;
                    EncodingPicture1.Enabled = true;
                    CODIFICA_INJ[5] = abilitato;
                    if (abilitato)
                    {
                        EncodingPicture1.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                    }
                    break;
                case 6:
                    listBox_test6.SelectionMode = SelectionMode.One;
                    EncodingPicture6.Enabled = true;
                    CODIFICA_INJ[6] = abilitato;
                    if (abilitato)
                    {
                        EncodingPicture6.BackgroundImage = ZALVOTRA.Properties.Resources.apply;
                    }
                    break;
            }
        }


        /// <summary>
        /// Starts as enabled, so any manufacturer that matches none of the four branches passes.
        /// Each comparison upper-cases Manufacturer first, so a branch is taken only if its
        /// StringTable value is also upper case.
        /// </summary>
        bool IsInjectorEnabled(byte idInjector)
        {
            bool abilitato = true;

            EncodingCheckBox1.Enabled = false;
            EncodingCheckBox2.Enabled = false;
            EncodingCheckBox3.Enabled = false;
            EncodingCheckBox4.Enabled = false;
            EncodingCheckBox5.Enabled = false;
            EncodingCheckBox6.Enabled = false;

            if (Form1.datiiniettore[(int)idInjector].Manufacturer.ToUpper() == StringTable.cva(41883))
            {
                // A license date earlier than Realdatetime counts as expired; a date equal to it
                // still passes. Code types of this manufacturer other than the two tested here
                // stay enabled.
                if (Form1.datiiniettore[(int)idInjector].CodeType == StringTable.cva(41888) && Form1.LICENZA_C3I < Form1.Realdatetime)
                {
                    abilitato = false;
                }
                else if (Form1.datiiniettore[(int)idInjector].CodeType == StringTable.cva(41890))
                {
                    if (Form1.LICENZA_C4I < Form1.Realdatetime)
                    {
                        abilitato = false;
                    }
                    else
                    {
                        // This injector's check box is enabled before the file check, so it stays
                        // enabled even when BuildTargetFilePath fails.
                        switch (idInjector)
                        {
                            case 1:
                                EncodingCheckBox4.Enabled = true;
                                break;
                            case 2:
                                EncodingCheckBox3.Enabled = true;
                                break;
                            case 3:
                                EncodingCheckBox5.Enabled = true;
                                break;
                            case 4:
                                EncodingCheckBox2.Enabled = true;
                                break;
                            case 5:
                                EncodingCheckBox1.Enabled = true;
                                break;
                            case 6:
                                EncodingCheckBox6.Enabled = true;
                                break;
                        }
                        // The target path comes from ParamDataInj.current_InjectorData, not from
                        // this injector's datiiniettore slot. A missing file also shows a message
                        // box.
                        if (!BuildTargetFilePath())
                        {
                            abilitato = false;
                        }
                    }
                }
            }
            else if (Form1.datiiniettore[(int)idInjector].Manufacturer.ToUpper() == StringTable.cva(41892))
            {
                if (Form1.DATA_LICENZA_QR < Form1.Realdatetime)
                {
                    abilitato = false;
                }
            }
            else if (Form1.datiiniettore[(int)idInjector].Manufacturer.ToUpper() == StringTable.cva(41898))
            {
                if (!Form1.LICENZA_IIC_OK)
                {
                    abilitato = false;
                }
            }
            else if (Form1.datiiniettore[(int)idInjector].Manufacturer.ToUpper() == StringTable.cva(41906))
            {
                // For this manufacturer the result depends only on LoadInjectorData.
                abilitato = LoadInjectorData(idInjector);
            }

            return abilitato;
        }


        /// <summary>
        /// Reads Checked whether or not a box is enabled, so a box that was checked earlier and
        /// then disabled still counts.
        /// </summary>
        bool AreOptionsChecked()
        {
            if (EncodingCheckBox4.Checked || EncodingCheckBox3.Checked || EncodingCheckBox5.Checked || EncodingCheckBox2.Checked || EncodingCheckBox1.Checked || EncodingCheckBox6.Checked)
            {
                return true;
            }
            return false;
        }


        bool BuildTargetFilePath()
        {
            // Joins the parts with no separator added, so pathTrg must end with a directory
            // separator. A null InjectorCode is treated as empty by string.Concat. For example,
            // "C:\\trg\\" with code "X" gives "C:\\trg\\X" plus the suffix. fileTrg is updated
            // even when the file is missing.
            fileTrg = string.Concat(pathTrg, ParamDataInj.current_InjectorData.InjectorCode, StringTable.cva(41912));

            if (File.Exists(fileTrg))
            {
                return true;
            }

            System.Windows.Forms.MessageBox.Show(StringTable.cva(41918), StringTable.cva(41963), MessageBoxButtons.OK, (MessageBoxIcon)ConstantTable.cvd(66));
            return false;
        }


        /// <summary>
        /// Builds the path from pathCal and the family of slot 0, joined with no separator. If the
        /// file is missing, it shows a message box and returns "", so callers must check for an
        /// empty result.
        /// </summary>
        string GetCalibrationFile()
        {
            string fileCal = "";
            string percorso = pathCal + Form1.datiiniettore[0].family;

            if (File.Exists(percorso))
            {
                fileCal = percorso;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(StringTable.cva(41975), StringTable.cva(41506), MessageBoxButtons.OK, (MessageBoxIcon)ConstantTable.cvd(66));
            }
            return fileCal;
        }
    }
}
