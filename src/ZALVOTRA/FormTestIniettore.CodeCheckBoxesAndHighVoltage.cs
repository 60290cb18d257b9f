/*
 * Handles four injector-code checkboxes and sets the pulser high voltage for the injector under
 * test. Each code handler runs when its checkbox is checked and ValidateCalibrationFile passes. It
 * reads a code from the fic dialog, checks it, and writes it into the shared Form1.datiiniettore
 * entry for its slot. On success it also resets that slot's CODIFICA_INJ flag and icon.
 * ConfigureInjector, for Hyundai piezo injectors only, gets a byte from InterpolateVoltage, built
 * from the injector's level tables and the lastValue field, and sends it through
 * PulserBoard.SetHighVoltage. The remaining helpers switch piloting with a Form1 one-shot command,
 * cut a three-character prefix and dispose designer components.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Collections;
using log4net;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        #region IniettoreSelection

        /// <summary>
        /// Slot 3 is tied to EncodingCheckBox5 and textBox3. The other three handlers repeat this
        /// flow with their own checkbox, text box and slot index, so a change here usually belongs
        /// in all four.
        /// </summary>
        private void OnCode3Validate(object sender, EventArgs e)
        {
            // Acts only while the box is checked; unchecking leaves the text box and the stored
            // code as they are.
            if (EncodingCheckBox5.Checked == true)
            {
                if (ValidateCalibrationFile() == true)
                {
                    // The dialog is modal, so fic.code is read only after it closes.
                    fic.ShowDialog();
                    textBox3.Text = fic.code;

                    // Both the length test and CONTROLLACODICE must pass. A 23-character code that
                    // fails the check is cleared the same way as one of the wrong length.
                    if (textBox3.Text.Length == 23)
                    {
                        if (CONTROLLACODICE(textBox3.Text, 3))
                        {
                            // Upper-casing comes after the check, so on success the stored
                            // OLD_CODICE is upper case.
                            textBox3.Text = textBox3.Text.ToUpper();
                            Form1.datiiniettore[3].OLD_CODICE = textBox3.Text;
                            EncodingCheckBox5.Checked = true;
                            // Once the code is accepted, the slot's CODIFICA_INJ flag is reset and
                            // its icon cleared.
                            CODIFICA_INJ[3] = false;
                            ClearIcon(3);
                        }
                        else
                        {
                            // The shared OLD_CODICE is blanked as well, so a code from an earlier
                            // entry does not remain for this slot.
                            textBox3.Text = "";
                            Form1.datiiniettore[3].OLD_CODICE = textBox3.Text;
                            MessageBox.Show("Invalid code length");
                            EncodingCheckBox5.Checked = false;
                        }
                    }
                    else
                    {
                        textBox3.Text = "";
                        Form1.datiiniettore[3].OLD_CODICE = textBox3.Text;
                        MessageBox.Show("Invalid code length");
                        EncodingCheckBox5.Checked = false;
                    }
                }
                else
                {
                    // When ValidateCalibrationFile fails, the box is unchecked and neither the
                    // text box nor the code is touched.
                    EncodingCheckBox5.Checked = false;
                }
            }
        }

        /// <summary>
        /// Same flow as OnCode3Validate for slot 4, driven by EncodingCheckBox2 and textBox4.
        /// </summary>
        private void OnCode4Validate(object sender, EventArgs e)
        {
            if (EncodingCheckBox2.Checked == true)
            {
                if (ValidateCalibrationFile() == true)
                {
                    fic.ShowDialog();
                    textBox4.Text = fic.code;

                    if (textBox4.Text.Length == 23)
                    {
                        if (CONTROLLACODICE(textBox4.Text, 4))
                        {
                            textBox4.Text = textBox4.Text.ToUpper();
                            Form1.datiiniettore[4].OLD_CODICE = textBox4.Text;
                            EncodingCheckBox2.Checked = true;
                            CODIFICA_INJ[4] = false;
                            ClearIcon(4);
                        }
                        else
                        {
                            textBox4.Text = "";
                            Form1.datiiniettore[4].OLD_CODICE = textBox4.Text;
                            MessageBox.Show("Invalid code length");
                            EncodingCheckBox2.Checked = false;
                        }
                    }
                    else
                    {
                        textBox4.Text = "";
                        Form1.datiiniettore[4].OLD_CODICE = textBox4.Text;
                        MessageBox.Show("Invalid code length");
                        EncodingCheckBox2.Checked = false;
                    }
                }
                else
                {
                    EncodingCheckBox2.Checked = false;
                }
            }
        }

        /// <summary>
        /// Same flow as OnCode3Validate for slot 5, driven by EncodingCheckBox1 and textBox5.
        /// </summary>
        private void OnCode5Validate(object sender, EventArgs e)
        {
            if (EncodingCheckBox1.Checked == true)
            {
                if (ValidateCalibrationFile() == true)
                {
                    fic.ShowDialog();
                    textBox5.Text = fic.code;

                    if (textBox5.Text.Length == 23)
                    {
                        if (CONTROLLACODICE(textBox5.Text, 5))
                        {
                            textBox5.Text = textBox5.Text.ToUpper();
                            Form1.datiiniettore[5].OLD_CODICE = textBox5.Text;
                            EncodingCheckBox1.Checked = true;
                            CODIFICA_INJ[5] = false;
                            ClearIcon(5);
                        }
                        else
                        {
                            textBox5.Text = "";
                            Form1.datiiniettore[5].OLD_CODICE = textBox5.Text;
                            MessageBox.Show("Invalid code length");
                            EncodingCheckBox1.Checked = false;
                        }
                    }
                    else
                    {
                        textBox5.Text = "";
                        Form1.datiiniettore[5].OLD_CODICE = textBox5.Text;
                        MessageBox.Show("Invalid code length");
                        EncodingCheckBox1.Checked = false;
                    }
                }
                else
                {
                    EncodingCheckBox1.Checked = false;
                }
            }
        }

        /// <summary>
        /// Same flow as OnCode3Validate for slot 6, driven by EncodingCheckBox6 and textBox6.
        /// </summary>
        private void OnCode6Validate(object sender, EventArgs e)
        {
            if (EncodingCheckBox6.Checked == true)
            {
                if (ValidateCalibrationFile() == true)
                {
                    fic.ShowDialog();
                    textBox6.Text = fic.code;

                    if (textBox6.Text.Length == 23)
                    {
                        if (CONTROLLACODICE(textBox6.Text, 6))
                        {
                            textBox6.Text = textBox6.Text.ToUpper();
                            Form1.datiiniettore[6].OLD_CODICE = textBox6.Text;
                            EncodingCheckBox6.Checked = true;
                            CODIFICA_INJ[6] = false;
                            ClearIcon(6);
                        }
                        else
                        {
                            textBox6.Text = "";
                            Form1.datiiniettore[6].OLD_CODICE = textBox6.Text;
                            MessageBox.Show("Invalid code length");
                            EncodingCheckBox6.Checked = false;
                        }
                    }
                    else
                    {
                        textBox6.Text = "";
                        Form1.datiiniettore[6].OLD_CODICE = textBox6.Text;
                        MessageBox.Show("Invalid code length");
                        EncodingCheckBox6.Checked = false;
                    }
                }
                else
                {
                    EncodingCheckBox6.Checked = false;
                }
            }
        }

        #endregion

        #region sendcommands

        /// <summary>
        /// Only injectors whose manufacturer and type match HYUNDAI and PIEZO after ToUpper get a
        /// high-voltage setting; for any other injector the method returns without calling the
        /// pulser.
        /// </summary>
        private void ConfigureInjector(int milliampere, bool multiboard)
        {
            if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "HYUNDAI" && Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType.ToUpper() == "PIEZO")
            {
                byte setvalue = InterpolateVoltage(milliampere);

                // Zero is what InterpolateVoltage returns when no column matches or lastValue is
                // empty, and any zero result skips the pulser call.
                if (setvalue != 0)
                {
                    byte valore = PulserBoard.SetHighVoltage(setvalue, false, false);

                    // The value returned by SetHighVoltage, not the requested one, is appended to
                    // the status label, and only for the guest login.
                    if (Form1.LOGIN == "guest")
                        label_testincorso.Text = label_testincorso.Text + "    HV set to " + valore;
                }
            }
        }

        /// <summary>
        /// Picks a column from the semicolon list in IsaL by matching lastValue. It then reads the
        /// IsaVLP, IsaVMP and IsaVNP sections, each as a level followed by a semicolon list of
        /// values. It returns that column's value at, or computed between, the levels around the
        /// scaled current.
        /// </summary>
        private byte InterpolateVoltage(int milliampere)
        {
            string[] isaTypes;
            byte column = 0;
            bool found = false;
            string[] lowValues;
            string[] highValues;
            byte retval = 0;

            // Integer division scales the input before it is compared with the levels, e.g. 1755
            // becomes 175 and the remainder is dropped.
            milliampere /= 10;

            isaTypes = Form1.datiiniettore[INIETTORE_DA_TESTARE].IsaL.Split(Constants.SEMICOLON);

            // When the first two entries are equal and match lastValue, column 4 is used instead
            // of 0; this test needs IsaL to split into at least two entries.
            if (isaTypes[0] == isaTypes[1] && lastValue == isaTypes[0])
            {
                column = 4;
                found = true;
            }
            else
            {
                // Otherwise column ends as the index of the first entry equal to lastValue, e.g.
                // entries A;B;C with lastValue B give column 1.
                for (int index = 0; index < isaTypes.Length; index++)
                {
                    if (isaTypes[index] == lastValue)
                    {
                        found = true;
                        break;
                    }

                    column++;
                }
            }

            // A miss or an empty lastValue returns 0, which ConfigureInjector treats as nothing to
            // set.
            if (!found || lastValue == "")
                return retval;

            IEnumerable<string> lowSection = Util.EnclosedStrings(Form1.datiiniettore[INIETTORE_DA_TESTARE].IsaVLP, "", "");
            IEnumerable<string> mainSection = Util.EnclosedStrings(Form1.datiiniettore[INIETTORE_DA_TESTARE].IsaVMP, "", "");
            IEnumerable<string> highSection = Util.EnclosedStrings(Form1.datiiniettore[INIETTORE_DA_TESTARE].IsaVNP, "", "");

            byte lowLevel = 0;
            byte mainLevel = 0;
            byte highLevel = 0;
            string[] lowParts = new string[2];
            string[] mainParts = new string[2];
            string[] highParts = new string[2];
            byte count = 0;

            // Each section must yield at most two strings, the level and its value list, because
            // the part arrays hold only two.
            foreach (string part in lowSection)
            {
                lowParts[count] = part;
                count++;
            }

            lowLevel = Convert.ToByte(lowParts[0]);
            lowValues = lowParts[1].Split(Constants.SEMICOLON);

            count = 0;
            foreach (string part in mainSection)
            {
                mainParts[count] = part;
                count++;
            }

            // An empty main level leaves mainLevel at 0, which later sends every current between
            // lowLevel and highLevel to the low and high points.
            if (mainParts[0] != "")
                mainLevel = Convert.ToByte(mainParts[0]);

            string[] mainValues = mainParts[1].Split(Constants.SEMICOLON);

            count = 0;
            foreach (string part in highSection)
            {
                highParts[count] = part;
                count++;
            }

            highLevel = Convert.ToByte(highParts[0]);
            highValues = highParts[1].Split(Constants.SEMICOLON);

            // Branch order matters. At or below lowLevel the column's low value is returned
            // directly. At or above highLevel the low and high points go to FlowCalculator.qf, and
            // only after both tests is the main level considered.
            if (milliampere <= lowLevel)
            {
                retval = Convert.ToByte(lowValues[column]);
                return retval;
            }

            if (milliampere >= highLevel)
            {
                retval = (byte)Math.Round(FlowCalculator.qf(milliampere, lowLevel, highLevel, Convert.ToByte(lowValues[column]), Convert.ToByte(highValues[column])));
                return retval;
            }

            if (milliampere == mainLevel)
            {
                retval = Convert.ToByte(mainValues[column]);
                return retval;
            }

            // Example with levels 100, 150 and 200: a scaled current of 120 uses the low and main
            // points, 150 returns the main value directly, and 175 uses the main and high points.
            if (milliampere > lowLevel && milliampere < mainLevel)
            {
                retval = (byte)Math.Round(FlowCalculator.qf(milliampere, lowLevel, mainLevel, Convert.ToByte(lowValues[column]), Convert.ToByte(mainValues[column])));
                return retval;
            }

            if (milliampere > mainLevel && milliampere < highLevel && mainLevel != 0)
            {
                retval = (byte)Math.Round(FlowCalculator.qf(milliampere, mainLevel, highLevel, Convert.ToByte(mainValues[column]), Convert.ToByte(highValues[column])));
                return retval;
            }

            // With no main level, every current strictly between lowLevel and highLevel is
            // computed from the low and high points alone.
            if (mainLevel == 0)
            {
                retval = (byte)Math.Round(FlowCalculator.qf(milliampere, lowLevel, highLevel, Convert.ToByte(lowValues[column]), Convert.ToByte(highValues[column])));
            }

            return retval;
        }

        #endregion

        #region utils

        /// <summary>
        /// Stores the requested state in isInitialized first, then passes the activate or
        /// deactivate piloting command to Form1.aggiungicomando_oneshot.
        /// </summary>
        private void SetPilotingActive(bool attiva)
        {
            isInitialized = attiva;

            if (attiva)
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_ATTIVA_PILOTAGGIO);
            }
            else
            {
                Form1.aggiungicomando_oneshot(Form1.comando.SET_DISATTIVA_PILOTAGGIO);
            }
        }

        /// <summary>
        /// Restituisce i primi 3 caratteri della stringa passata
        /// </summary>
        /// <param name="text">stringa estesa</param>
        /// <returns>stringa tagliata</returns>
        private string ExtractSegment(string text)
        {

            // Substring throws ArgumentOutOfRangeException for text shorter than three characters
            // such as "AB"; longer text such as "ABCDEF" gives "ABC".
            return text.Substring(0, 3);
        }

        #endregion

        /// <summary>
        /// The designer components are released only when disposing is true and they exist, and
        /// base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
