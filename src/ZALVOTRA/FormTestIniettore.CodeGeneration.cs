/*
 * Computes a new injector correction code after a bench test and records how each test step came
 * out. ApplyInjectorCoding builds a BoschCoding instance and loads the old code typed into the
 * injector's text box. It turns the shared bosch_* values into code steps, checks each enabled
 * field against that field's range, and publishes either the new code or an error text.
 * BuildCorrectionCode publishes a code built by Form1.densocoding.mp from the correzione matrix.
 * UpdateTestResult either steps CORREZIONE_ATTUALE or grades the result, and a failed grade sets
 * CODING_IMPOSSIBLE, which both coding methods check before encoding.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using BoschCoding;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
	{
        #region codici iniettore
        /// <summary>
        /// The argument a is the injector index; only 1 to 6 load a code from a text box, and any
        /// other value leaves the new instance with no code set and u true.
        /// </summary>
        private void ApplyInjectorCoding(int a)
        {
            string codice = "";
            // A new instance is made on each call from this injector's CodeType and K_Coefficient,
            // replacing the one held in codice_bosch.
            codice_bosch = BoschCoding.BoschCoding.CreateInstance(Form1.datiiniettore[a].CodeType, Form1.datiiniettore[a].K_Coefficient);
            bool u = true;
            Form1.PrintLog("<- CODING INJECTOR: " + a);
            switch (a)
            {
                // The typed code is saved in OLD_IMA before decoding; u becomes true only when the
                // injector label contains "MA", and that choice decides how the bosch_* values are
                // read below.
                case 1: OLD_IMA[1] = textBox1.Text; codice_bosch.SetCode(OLD_IMA[1]); u = (label_inj1.Text.Contains("MA")); break;
                case 2: OLD_IMA[2] = textBox2.Text; codice_bosch.SetCode(OLD_IMA[2]); u = (label_inj2.Text.Contains("MA")); break;
                case 3: OLD_IMA[3] = textBox3.Text; codice_bosch.SetCode(OLD_IMA[3]); u = (label_inj3.Text.Contains("MA")); break;
                case 4: OLD_IMA[4] = textBox4.Text; codice_bosch.SetCode(OLD_IMA[4]); u = (label_inj4.Text.Contains("MA")); break;
                case 5: OLD_IMA[5] = textBox5.Text; codice_bosch.SetCode(OLD_IMA[5]); u = (label_inj5.Text.Contains("MA")); break;
                case 6: OLD_IMA[6] = textBox6.Text; codice_bosch.SetCode(OLD_IMA[6]); u = (label_inj6.Text.Contains("MA")); break;
                default: break;
            }
            // The starting value 8 is overwritten at once; qq is the quantisation step used to
            // turn raw values into whole code units.
            float qq = 8;
            qq = (float)codice_bosch.Quantisation;
            // Without "MA", each new value is the decoded field minus the bosch_* value, in steps:
            // A=40, bosch_VL=16, qq=8 gives (40-16)/8 = 3.
            if (u == false)
            {
                int A = 0;int B = 0;int C = 0;int D = 0;int E = 0;
                // A GetData call that throws is swallowed, so that variable and every later one
                // stay 0; with A=0 the value becomes -bosch_VL/qq.
                try
                {
                    A = codice_bosch.GetData("Q.VL");
                    C = codice_bosch.GetData("Lamierino");
                    B = codice_bosch.GetData("EM");
                    D = codice_bosch.GetData("VE");
                    E = codice_bosch.GetData("VE2");

                }
                catch { };
                bosch_VL = (A - bosch_VL) / qq;
                bosch_LL = (C - bosch_LL) / qq;
                bosch_EM = (B - bosch_EM) / qq;
                bosch_VE = (D - bosch_VE) / qq;
                bosch_VE2 = (E - bosch_VE2) / qq;
            }
            // With "MA", the bosch_* values are taken as they are and only scaled: bosch_VE=-12
            // with qq=4 gives -3.
            if (u == true)
            {   
				bosch_VL /= qq;
				bosch_VE2 /= qq;
				bosch_EM /= qq;
				bosch_TP2 /= qq;
				bosch_LL /= qq;
				bosch_TP6 /= qq;
				bosch_TP4 /= qq;
				bosch_VE /= qq;
				bosch_TP7 /= qq;
			}
			// Rounding to one decimal comes before the (int) casts below, which cut toward zero,
			// so 2.7 becomes 2 and -2.7 becomes -2.
			bosch_VL = (float)Math.Round(bosch_VL, 1);
            bosch_VE = (float)Math.Round(bosch_VE, 1);
            bosch_LL = (float)Math.Round(bosch_LL, 1);
            bosch_EM = (float)Math.Round(bosch_EM, 1);
            bosch_VE2 = (float)Math.Round(bosch_VE2, 1);
            bosch_TP2 = (float)Math.Round(bosch_TP2, 1);
            bosch_TP4 = (float)Math.Round(bosch_TP4, 1);
            bosch_TP6 = (float)Math.Round(bosch_TP6, 1);
            bosch_TP7 = (float)Math.Round(bosch_TP7, 1);
            Form1.PrintLogReserved("DELTA VOL LIFT = " + bosch_VL);
            Form1.PrintLogReserved("DELTA LEAKAGE = " + bosch_VE);
            Form1.PrintLogReserved("DELTA WALL = " + bosch_LL);
            Form1.PrintLogReserved("DELTA EM N.N. OPENING = " + bosch_EM);
            Form1.PrintLogReserved("DELTA LEAK NEEDLE ON SEAT = " + bosch_VE2);
            Form1.PrintLogReserved("DELTA TARA IDRAULICA = " + bosch_TP2);
            Form1.PrintLogReserved("DELTA TARE PONDERALI = " + bosch_TP4);
            Form1.PrintLogReserved("DELTA TRIM CONSTANTE = " + bosch_TP6);
            Form1.PrintLogReserved("DELTA FUEL PRESSURE = " + bosch_TP7);
            // An injector already marked impossible by the test is not encoded; its new code
            // becomes the localized parser error text.
            if (CODING_IMPOSSIBLE[a] == true)
            {
                NEW_IMA[a] = Form1.lang["error"]["parser"];
                Form1.PrintLog(Form1.lang["print"]["warn"]["coding_not_possible"]);
            }
            else
            {
                try
                {
                    // Each enabled field is written only when its cut value lies inside the
                    // inclusive range that the coding instance reports. A field out of range marks
                    // the injector impossible but does not stop the checks, so several warnings
                    // can be logged for one injector.
                    if (bosch_VL_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("Q.VL") <= (int)bosch_VL && codice_bosch.GetMaxValue("Q.VL") >= (int)bosch_VL)
                        {
                            codice_bosch.SetData("Q.VL", (int)bosch_VL);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_not_valid"] + codice_bosch.GetMinValue("Q.VL") + "->" + codice_bosch.GetMaxValue("Q.VL"));
                        }
                    }
                    if (bosch_EM_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("EM") <= (int)bosch_EM && codice_bosch.GetMaxValue("EM") >= (int)bosch_EM)
                        {
                            codice_bosch.SetData("EM", (int)bosch_EM);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_opener"] + codice_bosch.GetMinValue("EM") + "->" + codice_bosch.GetMaxValue("EM"));
                        }

                    }
                    if (bosch_LL_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("Lamierino") <= (int)bosch_LL && codice_bosch.GetMaxValue("Lamierino") >= (int)bosch_LL)
                        {
                            codice_bosch.SetData("Lamierino", (int)bosch_LL);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_thickness"] + codice_bosch.GetMinValue("Lamierino") + "->" + codice_bosch.GetMaxValue("Lamierino"));
                        }
                    }
                    if (bosch_VE_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("VE") <= (int)bosch_VE && codice_bosch.GetMaxValue("VE") >= (int)bosch_VE)
                        {
                            codice_bosch.SetData("VE", (int)bosch_VE);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_leakage"] + codice_bosch.GetMinValue("VE") + "->" + codice_bosch.GetMaxValue("VE"));
                        }
                    }
                    // VE2 logs with the same message key as VE.
                    if (bosch_VE2_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("VE2") <= (int)bosch_VE2 && codice_bosch.GetMaxValue("VE2") >= (int)bosch_VE2)
                        {
                            codice_bosch.SetData("VE2", (int)bosch_VE2);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_leakage"] + codice_bosch.GetMinValue("VE2") + "->" + codice_bosch.GetMaxValue("VE2"));
                        }
                    }
                    // The four TP values are stored under the CONST_ field names and follow the
                    // same range rule as the fields above.
                    if (bosch_TP2_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("CONST_KTP2") <= (int)bosch_TP2 && codice_bosch.GetMaxValue("CONST_KTP2") >= (int)bosch_TP2)
                        {
                            codice_bosch.SetData("CONST_KTP2", (int)bosch_TP2);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_TP2"] + codice_bosch.GetMinValue("CONST_KTP2") + "->" + codice_bosch.GetMaxValue("CONST_KTP2"));
                        }
                    }
                    if (bosch_TP4_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("CONST_RTP4") <= (int)bosch_TP4 && codice_bosch.GetMaxValue("CONST_RTP4") >= (int)bosch_TP4)
                        {
                            codice_bosch.SetData("CONST_RTP4", (int)bosch_TP4);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_TP4"] + codice_bosch.GetMinValue("CONST_RTP4") + "->" + codice_bosch.GetMaxValue("CONST_RTP4"));
                        }
                    }
                    if (bosch_TP6_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("CONST_RTP6") <= (int)bosch_TP6 && codice_bosch.GetMaxValue("CONST_RTP6") >= (int)bosch_TP6)
                        {
                            codice_bosch.SetData("CONST_RTP6", (int)bosch_TP6);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_TP6"] + codice_bosch.GetMinValue("CONST_RTP6") + "->" + codice_bosch.GetMaxValue("CONST_RTP6"));
                        }
                    }
                    if (bosch_TP7_enabled == true)
                    {
                        if (codice_bosch.GetMinValue("CONST_RTP7") <= (int)bosch_TP7 && codice_bosch.GetMaxValue("CONST_RTP7") >= (int)bosch_TP7)
                        {
                            codice_bosch.SetData("CONST_RTP7", (int)bosch_TP7);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog(Form1.lang["print"]["warn"]["max_min_value_TP7"] + codice_bosch.GetMinValue("CONST_RTP7") + "->" + codice_bosch.GetMaxValue("CONST_RTP7"));
                        }
                    }
                    // The ISA check reads the injector type from datiiniettore[0], not from entry
                    // a. A one or two character IsaLetter such as "7" is parsed and written as the
                    // Control Word, while text that is not a number throws and is caught below.
                    if (Form1.datiiniettore[0].InjectorType == "ISA")
                    {
                        if (Form1.IsaLetter.Length == 1 || Form1.IsaLetter.Length == 2)
                        {
                            int temporary_code = Convert.ToInt32(Form1.IsaLetter);
                            codice_bosch.SetData("Control Word", temporary_code);
                        }
                        else
                        {
                            CODING_IMPOSSIBLE[a] = true;
                            NEW_IMA[a] = Form1.lang["error"]["parser"];
                            Form1.PrintLog("<-ATTENZIONE ValueISA: " + Form1.IsaLetter);
                        }

                    }

                }
                catch (Exception ex_set)
                {
                    // Any throw from GetMinValue, GetMaxValue, SetData or the parse ends here and
                    // marks the injector impossible, so no partly set code is ever read back.
                    Form1.PrintLog("<- WARNING::SetData: " + ex_set.Message);
                    CODING_IMPOSSIBLE[a] = true;
                    NEW_IMA[a] = Form1.lang["error"]["parser"];

                }
                // GetCode is called only when every check passed, so NEW_IMA holds either a full
                // new code or the error text.
                if (CODING_IMPOSSIBLE[a] == false)
                {
                    NEW_IMA[a] = codice_bosch.GetCode();
                }
            }
            // The result is stored in the injector data and shown in label_newcode, then
            // CountCodesByManufacturer runs on the updated data.
            codice = NEW_IMA[a];
            Form1.datiiniettore[a].CODICE = codice;
            label_newcode.Text = codice;
            CountCodesByManufacturer();
        }
        /// <summary>
        /// Row a of correzione, columns 1 to 14, is copied into a 15-slot array whose slot 0 stays
        /// 0. It is passed to Form1.densocoding.mp with PUNTI_DENSO and the injector's CodeType and
        /// Calibration_Id.
        /// </summary>
        private void BuildCorrectionCode(int a)
        {
            string codice = "";
            int[] CORREZIONE = new int[15];
            if (CODING_IMPOSSIBLE[a] == true)
            {
                // An injector marked impossible gets this fixed text as its code instead of a
                // built one.
                codice = "codice non valido";
            }
            else
            {
                for (int i = 1; i < 15; i++)
                {
                    CORREZIONE[i] = correzione[a, i];
                }

                codice = Form1.densocoding.mp(Form1.datiiniettore[a].CodeType, PUNTI_DENSO, Form1.datiiniettore[a].Calibration_Id, CORREZIONE);
                
                Form1.datiiniettore[a].CODICE = codice;
            }
            // Both branches publish codice to the label and the injector data before the count is
            // refreshed.
            label_newcode.Text = codice;
            Form1.datiiniettore[a].CODICE = codice;
            CountCodesByManufacturer();
        }
        /// <summary>
        /// Returns l in lowercase hex. Zero to 15 are padded to two digits (5 gives "05"), and
        /// larger values are not cut (300 gives "12c"). A negative l is shown as 128+l with no
        /// padding, so -1 gives "7f" and -128 gives "0".
        /// </summary>
        private string ToPaddedBaseString(int l)
        {
            string g = "";
            if (l < 0)
            {
                g = Convert.ToString(128 + l, 16);
                return g;
            }
            g = Convert.ToString(l, 16);
            if (g.Length == 1)
            {
                g = "0" + g;
            }
            return g;
        }
        #endregion
        #region test
        /// <summary>
        /// Until STEP_ATTUALE reaches MAX_STEPS_CORREZIONE_DELPHI, each call is a correction step
        /// that returns early with no grading and leaves procedi_col_test as it was. With
        /// STEP_ATTUALE at 0 and a limit of 3, three calls correct and the fourth grades.
        /// </summary>
        private void UpdateTestResult()
        {
            if (STEP_ATTUALE < MAX_STEPS_CORREZIONE_DELPHI)
            {
                stato_test[INDICE_TEST] = "IN CORREZ.";
                STEP_ATTUALE++;
                // The two checks are independent, and a result already inside the limits changes
                // nothing but still uses up a step. The minus step is added, not subtracted, so
                // its sign sets the direction.
                if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] < sogliamin)
                {
                    CORREZIONE_ATTUALE += delphi_STEP_HOLDTIME_PLUS;
                    animazione_correzione = "+ ";
                }
                if (RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] > sogliamax)
                {
                    CORREZIONE_ATTUALE += delphi_STEP_HOLDTIME_MINUS;
                    animazione_correzione = "-";
                }
                return;
            }
            // Both locals hold the same result, so a pass needs sogliamin <= result <= sogliamax,
            // with both limits included.
            float risultato = RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE]; float sogliaMIN = sogliamin;
            float risultato_2 = RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE]; float SogliaMax = sogliamax;
            if (risultato >= sogliaMIN)
            {
                if (risultato_2 <= SogliaMax)
                {
                    // A pass greys the row and shows the result with "0.##", so 3.456 shows as
                    // "3.46" and 2 as "2".
                    stato_test[INDICE_TEST] = "SI";
                    listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                    listView1.Items[INDICE_TEST].SubItems[2].Text = RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("0.##");
                    listView1.Items[INDICE_TEST].SubItems[3].Text = "OK";
                    listView1.Items[INDICE_TEST].SubItems[4].Text = "OK";
                    STEP_ATTUALE = 0;
                }
                else
                {
                    // A result above sogliamax is still marked done, but it flags the injector so
                    // that later coding gives the error text.
                    stato_test[INDICE_TEST] = "SI";
                    CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                    listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                    listView1.Items[INDICE_TEST].SubItems[2].Text = RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("0.##");
                    listView1.Items[INDICE_TEST].SubItems[3].Text = "***"; 
                    listView1.Items[INDICE_TEST].SubItems[4].Text = "***"; 
                    STEP_ATTUALE = 0;
                }
            }
            else
            {
                // A result below sogliamin is flagged in the same way; every graded branch resets
                // STEP_ATTUALE so the next test starts its correction count at zero.
                stato_test[INDICE_TEST] = "SI";
                CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
                listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;
                listView1.Items[INDICE_TEST].SubItems[2].Text = RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].ToString("0.##");
                listView1.Items[INDICE_TEST].SubItems[3].Text = "***";
                listView1.Items[INDICE_TEST].SubItems[4].Text = "***";
                STEP_ATTUALE = 0;
            }
            // procedi_col_test is cleared only after a grade, never during a correction step.
            procedi_col_test = false;
        }
        #endregion
    }
}
