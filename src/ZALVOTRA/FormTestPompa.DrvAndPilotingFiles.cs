/*
 * Reads two kinds of encoded key/value .dat files into static state on Form1 for the pump test
 * form. LoadTestDrive decodes a file with StreamCipher.RewriteTextEntry and fills the driver
 * header and three step arrays (continuity, functionality up, functionality down). A section
 * marker picks the array that a new step goes to, and a shared index tells the later parameter
 * lines which step to fill. LoadPilotingData decrypts a file with DecryptStreamWithKeyOne and
 * fills Form1.pilotaggio_denso. It also rebuilds two strings that join the numeric values in the
 * order they appear in the file. Both methods split each line on the same delimiter, take the key
 * and the value from fixed positions, and stop silently on any exception.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace ZALVOTRA
{
    public partial class FormTestPompa : Form
    {
        /// <summary>
        /// Loads the driver test file at path a into Form1.datidrv and the three testdrv arrays.
        /// Any exception from opening, decoding, indexing or converting is swallowed by the empty
        /// catch, so the load just stops and every value assigned up to that point stays in place.
        /// </summary>
        private void LoadTestDrive(string a)
        {
            /* Procedura di lettura file .dat */

            MemoryStream l_StreamReadDat = null;
            StreamReader l_StreamReader;
            string l_Line;
            // Holds the value of the latest section marker line and stays in force until the next
            // marker replaces it.
            string l_Section;
            char l_Delimiter;
            string[] l_FileInput;
            string l_Field;
            string l_Value = null;
            // Index of the step that the per-step parameter lines write to. It is shared by all
            // three arrays and is only moved by a step line.
            int i;

            // Provides both the decoding into memory and, in LoadPilotingData, the decryption.
            StreamCipher objFile = new StreamCipher();
            // Resets the three step counters to the same start value as i, so the steps of this
            // load are numbered from the beginning again. This method does not clear the arrays,
            // so entries past the new count keep whatever they held before.
            Form1.STEPS_TESTDRV_CONTINUITY = IntConstants.GetValue(2);
            Form1.STEPS_TESTDRV_FUNCTIONALITYUP = IntConstants.GetValue(2);
            Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN = IntConstants.GetValue(2);
            try       //Legge il file .dat
            {
                // Opens the file read-only. A missing or locked file throws here and the catch
                // leaves all three counters at their reset value.
                FileStream fs = new FileStream(a, FileMode.Open, FileAccess.Read);
                l_StreamReadDat = new MemoryStream();
                // RewriteTextEntry writes the decoded text into the memory stream, and the reader
                // is built over that stream afterwards.
                objFile.RewriteTextEntry(fs, l_StreamReadDat);
                // Seeds l_Line with a StringVault string so that the loop condition, which is
                // tested before each read, can be entered.
                l_Line = StringVault.GetString(80901);
                l_StreamReader = new StreamReader(l_StreamReadDat);
                // The same delimiter constant is used by LoadPilotingData, so both file kinds
                // share one line layout.
                l_Delimiter = (char)IntConstants.GetValue(79);
                l_Section = "";
                i = IntConstants.GetValue(2);
                // The condition only sees the previous line, so a line is read and processed in
                // the same pass as this check.
                while (l_Line != null)
                {
                    l_Line = l_StreamReader.ReadLine();
                    // Lines no longer than IntConstants.GetValue(2) characters are skipped, which
                    // passes over blank and very short lines.
                    if (l_Line.Length > IntConstants.GetValue(2))
                    {
                        // The key and value come from fixed positions of the split. A line with
                        // too few parts throws an index exception, and the catch ends the load.
                        l_FileInput = l_Line.Split(l_Delimiter);
                        l_Value = l_FileInput[IntConstants.GetValue(4)];
                        l_Field = l_FileInput[IntConstants.GetValue(2)];
                        // The value is converted before any key test, so the numeric parses below
                        // see the converted text.
                        l_Value = convertivirgoleinpunti(l_Value);
                        if (l_Field == StringVault.GetString(80907))
                            Form1.datidrv.Manufacturer = l_Value.Trim();
                        if (l_Field == StringVault.GetString(80918))
                            Form1.datidrv.DRV_Code = l_Value.Trim();
                        if (l_Field == StringVault.GetString(80929))
                            Form1.datidrv.NominalCurrent = Form1.convertipunti(l_Value);
                        // A section line changes no counter itself. It only decides which array
                        // the next step line will add to.
                        if (l_Field == StringVault.GetString(80942))
                            l_Section = l_Value.Trim();
                        // A step line starts a new step in the current section. If the section
                        // matches none of the three markers, no counter moves and i keeps pointing
                        // at the previous step.
                        if (l_Field == StringVault.GetString(80952))
                        {
                            if (l_Section == StringVault.GetString(81053))
                            {
                                // The counter is advanced before it is used, so the first step of
                                // a section sits one increment past the start value. With start c
                                // and step d, two continuity step lines give indices c+d and c+2d.
                                Form1.STEPS_TESTDRV_CONTINUITY = Form1.STEPS_TESTDRV_CONTINUITY + IntConstants.GetValue(4);
                                i = Form1.STEPS_TESTDRV_CONTINUITY;
                                Form1.testdrv_continuity[i].test = l_Value.Trim();
                            }
                            else if (l_Section == StringVault.GetString(81062))
                            {
                                Form1.STEPS_TESTDRV_FUNCTIONALITYUP = Form1.STEPS_TESTDRV_FUNCTIONALITYUP + IntConstants.GetValue(4);
                                i = Form1.STEPS_TESTDRV_FUNCTIONALITYUP;
                                Form1.testdrv_functionalityup[i].test = l_Value.Trim();
                            }
                            else if (l_Section == StringVault.GetString(81078))
                            {
                                Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN = Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN + IntConstants.GetValue(4);
                                i = Form1.STEPS_TESTDRV_FUNCTIONALITYDOWN;
                                Form1.testdrv_functionalitydown[i].test = l_Value.Trim();
                            }
                        }
                        // The continuity parameters always go to testdrv_continuity[i], whatever
                        // the current section is. In the file they must come after their own step
                        // line, or they overwrite the previous step.
                        if (l_Field == StringVault.GetString(80959))
                            Form1.testdrv_continuity[i].DRV_Current = Form1.convertipunti(l_Value);
                        if (l_Field == StringVault.GetString(80971))
                            Form1.testdrv_continuity[i].WaitingTime = Convert.ToInt32(l_Value);
                        if (l_Field == StringVault.GetString(80983))
                            Form1.testdrv_continuity[i].MeasurementTime = Convert.ToInt32(l_Value);
                        // Motor speed goes to the up or the down array, depending on the section.
                        // In any other section it is dropped.
                        if (l_Field == StringVault.GetString(80999))
                        {
                            if (l_Section == StringVault.GetString(81062))
                                Form1.testdrv_functionalityup[i].MotorSpeed = Convert.ToInt32(l_Value);
                            else if (l_Section == StringVault.GetString(81078))
                                Form1.testdrv_functionalitydown[i].MotorSpeed = Convert.ToInt32(l_Value);
                        }
                        // MaxPressure always goes to the up array and InitialPressure always goes
                        // to the down array, both at the shared index i.
                        if (l_Field == StringVault.GetString(81008))
                            Form1.testdrv_functionalityup[i].MaxPressure = Convert.ToInt32(l_Value);
                        if (l_Field == StringVault.GetString(81020))
                            Form1.testdrv_functionalitydown[i].InitialPressure = Convert.ToInt32(l_Value);
                        // The reference graph name follows the same section rule as motor speed.
                        if (l_Field == StringVault.GetString(81036))
                        {
                            if (l_Section == StringVault.GetString(81062))
                                Form1.testdrv_functionalityup[i].ReferenceGraph = l_Value.Trim();
                            else if (l_Section == StringVault.GetString(81078))
                                Form1.testdrv_functionalitydown[i].ReferenceGraph = l_Value.Trim();
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Loads the piloting file at path a into Form1.pilotaggio_denso and rebuilds the two
        /// piloting strings. Like LoadTestDrive, it swallows every exception, so a bad line ends
        /// the load and keeps the values read before it.
        /// </summary>
        private void LoadPilotingData(string a)
        {
            /* Procedura di lettura file .dat */

            MemoryStream l_StreamReadDat = null;
            StreamReader l_StreamReader;
            string l_Line;
            char l_Delimiter;
            string[] l_FileInput;
            string l_Field;
            string l_Value = null;
            // Both strings are cleared first so that a second load does not add to the values of
            // an earlier one.
            StreamCipher objFile = new StreamCipher();
            denso_piloting_string1 = "";
            denso_piloting_string2 = "";
            try       //Legge il file .dat decifrandolo
            {
                // Opens the source file read-only. If opening fails, the two strings are left
                // empty.
                FileStream fs = new FileStream(a, FileMode.Open, FileAccess.Read);
                l_StreamReadDat = new MemoryStream();
                // The reader wraps the memory stream before DecryptStreamWithKeyOne writes the
                // decrypted content into it.
                l_StreamReader = new StreamReader(l_StreamReadDat); //Apre il file .dat in memoria
                l_Delimiter = (char)IntConstants.GetValue(79);
                objFile.DecryptStreamWithKeyOne(fs, l_StreamReadDat);
                // Unlike LoadTestDrive, this loop checks EndOfStream before reading, so ReadLine
                // is only called while data remains.
                while (!l_StreamReader.EndOfStream)
                {
                    l_Line = l_StreamReader.ReadLine();
                    // Lines no longer than IntConstants.GetValue(2) characters are skipped.
                    if (l_Line.Length > IntConstants.GetValue(2))
                    {
                        l_FileInput = l_Line.Split(l_Delimiter);
                        // Only the value is trimmed here. The key is compared exactly as it
                        // appears between delimiters.
                        l_Value = l_FileInput[IntConstants.GetValue(4)].Trim();
                        l_Field = l_FileInput[IntConstants.GetValue(2)];
                        // A value equal to the StringVault marker is treated as blank, so the next
                        // step handles it like an empty field.
                        if (l_Value == StringVault.GetString(81102))
                            l_Value = "";
                        // A blank value is replaced by the StringVault default text. Numeric
                        // fields then parse that default, and text fields store it.
                        if (l_Value == null || (l_Value != null && l_Value == ""))
                            l_Value = StringVault.GetString(81104);
                        // The value is converted before any key test, so Convert.ToInt32 and the
                        // strings both see the converted text.
                        l_Value = convertivirgoleinpunti(l_Value);
                        // Text fields (Name, Release, N1 to N5) are stored trimmed and are not
                        // added to either string.
                        if (l_Field == StringVault.GetString(81106))
                            Form1.pilotaggio_denso.Name = l_Value.Trim();
                        if (l_Field == StringVault.GetString(81113))
                            Form1.pilotaggio_denso.Release = l_Value.Trim();
                        if (l_Field == StringVault.GetString(81121))
                            Form1.pilotaggio_denso.N1 = l_Value.Trim();
                        if (l_Field == StringVault.GetString(81122))
                            Form1.pilotaggio_denso.N2 = l_Value.Trim();
                        if (l_Field == StringVault.GetString(81127))
                            Form1.pilotaggio_denso.N3 = l_Value.Trim();
                        if (l_Field == StringVault.GetString(81128))
                            Form1.pilotaggio_denso.N4 = l_Value.Trim();
                        if (l_Field == StringVault.GetString(81133))
                            Form1.pilotaggio_denso.N5 = l_Value.Trim();
                        // Each numeric field is parsed first and then appended with the separator
                        // in front. If parsing fails, nothing is appended and the load ends. The
                        // order of the result follows the order of lines in the file, not the
                        // order of these checks. A key that appears twice is appended twice.
                        if (l_Field == StringVault.GetString(81134))
                        {
                            Form1.pilotaggio_denso.rslopeup = Convert.ToInt32(l_Value);
                            // The separator comes before every value, so a non-empty string always
                            // starts with it. For example, rslopeup 5 followed by rhold 7 gives
                            // separator, 5, separator, 7.
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81151))
                        {
                            Form1.pilotaggio_denso.rinrush1 = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81678))
                        {
                            Form1.pilotaggio_denso.rboost = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81692))
                        {
                            Form1.pilotaggio_denso.rinrush2 = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81703))
                        {
                            Form1.pilotaggio_denso.rslopedw = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81710))
                        {
                            Form1.pilotaggio_denso.rhold = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81716))
                        {
                            Form1.pilotaggio_denso.rslopeend = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81726))
                        {
                            Form1.pilotaggio_denso.rstop = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        // The t fields, read after the r fields, feed the same first string.
                        if (l_Field == StringVault.GetString(81732))
                        {
                            Form1.pilotaggio_denso.tslopeup = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81749))
                        {
                            Form1.pilotaggio_denso.tinrush1 = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81764))
                        {
                            Form1.pilotaggio_denso.tboost = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81778))
                        {
                            Form1.pilotaggio_denso.tinrush2 = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81789))
                        {
                            Form1.pilotaggio_denso.tslopedw = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81796))
                        {
                            Form1.pilotaggio_denso.thold = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81802))
                        {
                            Form1.pilotaggio_denso.tslopeend = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81812))
                        {
                            Form1.pilotaggio_denso.tstop = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        // The rcnf group also goes into denso_piloting_string1, after whatever
                        // values came before it in the file.
                        if (l_Field == StringVault.GetString(81818))
                        {
                            Form1.pilotaggio_denso.rcnfslopeup = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81841))
                        {
                            Form1.pilotaggio_denso.rcnfinrush1 = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81862))
                        {
                            Form1.pilotaggio_denso.rcnfboost = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81882))
                        {
                            Form1.pilotaggio_denso.rcnfinrush2 = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81894))
                        {
                            Form1.pilotaggio_denso.rcnfslopedw = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81906))
                        {
                            Form1.pilotaggio_denso.rcnfhold = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81917))
                        {
                            Form1.pilotaggio_denso.rcnfslopeend = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81416))
                        {
                            Form1.pilotaggio_denso.rcnfstop = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        // The cam values, densoscv and scv_maxonangle are the only fields
                        // collected in denso_piloting_string2.
                        if (l_Field == StringVault.GetString(81427))
                        {
                            Form1.pilotaggio_denso.cam1 = Convert.ToInt32(l_Value);
                            denso_piloting_string2 = denso_piloting_string2 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81430))
                        {
                            Form1.pilotaggio_denso.cam2 = Convert.ToInt32(l_Value);
                            denso_piloting_string2 = denso_piloting_string2 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81437))
                        {
                            Form1.pilotaggio_denso.cam3 = Convert.ToInt32(l_Value);
                            denso_piloting_string2 = denso_piloting_string2 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81440))
                        {
                            Form1.pilotaggio_denso.cam4 = Convert.ToInt32(l_Value);
                            denso_piloting_string2 = denso_piloting_string2 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81447))
                        {
                            Form1.pilotaggio_denso.cam5 = Convert.ToInt32(l_Value);
                            denso_piloting_string2 = denso_piloting_string2 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81450))
                        {
                            Form1.pilotaggio_denso.cam6 = Convert.ToInt32(l_Value);
                            denso_piloting_string2 = denso_piloting_string2 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81457))
                        {
                            Form1.pilotaggio_denso.densoscv = Convert.ToInt32(l_Value);
                            denso_piloting_string2 = denso_piloting_string2 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        if (l_Field == StringVault.GetString(81464))
                        {
                            Form1.pilotaggio_denso.scv_maxonangle = Convert.ToInt32(l_Value);
                            denso_piloting_string2 = denso_piloting_string2 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                        // HighVoltage is checked after the cam fields but is appended to
                        // denso_piloting_string1. Its place in that string depends on where its
                        // line sits in the file.
                        if (l_Field == StringVault.GetString(81481))
                        {
                            Form1.pilotaggio_denso.HighVoltage = Convert.ToInt32(l_Value);
                            denso_piloting_string1 = denso_piloting_string1 + StringVault.GetString(81493) + l_Value.ToString();
                        }
                    }
				}
            }
            catch
            {
            }
        }
    }
}
