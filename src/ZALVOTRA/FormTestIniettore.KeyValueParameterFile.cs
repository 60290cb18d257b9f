/*
 * Reads an injector parameter file into the shared static tables on Form1. The file is first
 * passed through StreamCipher.RewriteTextEntry into a memory buffer, which is then read line by
 * line as key;value pairs. Each key is compared with strings from StringVault: configuration keys
 * fill the record Form1.datiiniettore[0], and test keys fill Form1.datitest[0, n], where n
 * advances each time a test-name key appears. Before parsing, three fields of the first nine
 * injector records and the Form1.INVALID_PAR flag are reset. An exception stops parsing at the
 * failing line and is shown in a message box, and every field set up to that line keeps its value.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace ZALVOTRA
{
    public partial class FormTestIniettore : Form
    {
        /// <summary>
        /// Everything it loads goes into Form1's static arrays and nothing is returned. A caller
        /// sees the result only by reading those arrays, and by checking Form1.INVALID_PAR after
        /// the call.
        /// </summary>
        private void LoadInjectorData(string path)
        {
            // Declared outside the try so that the buffer filled inside the using block can still
            // be read after the file stream is closed.
            MemoryStream memoryStream = null;
            StreamReader reader = null;
            char separator;
            // Counts the test-name keys seen so far. It is the second index into Form1.datitest
            // for every test key.
            int testIndex;
            StreamCipher cipher = new StreamCipher();
            // Clears these three fields on records 0 through 8. Parsing below fills only record 0,
            // so each of these fields that the file lacks is left empty or zero rather than
            // keeping an earlier value.
            for (byte k = 0; k < 9; k++)
            {
                Form1.datiiniettore[k].QR_SubscriptionNeeded = "";
                Form1.datiiniettore[k].MaxRequiredPressure = 0;
                Form1.datiiniettore[k].G3P_Kit = "";
            }
            // Reset before parsing. Only the serial check further down can set it to true.
            Form1.INVALID_PAR = false;
            try
            {
                // The file is opened read-only and closed as soon as its content has been written
                // into memoryStream. The lines are parsed from that buffer, not from the file.
                using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    memoryStream = new MemoryStream();
                    cipher.RewriteTextEntry(file, memoryStream);
                }
                reader = new StreamReader(memoryStream);
                string line;
                string[] fields;
                string key;
                string value;
                string testName;
                // Each line is split on ';'. The key is the first field and the value is the
                // second field, trimmed. Any later fields are ignored.
                separator = ';';
                // Starts at 0, so test keys that come before the first test-name key are written
                // into slot 0. The first named test goes into slot 1.
                testIndex = 0;
                while (!reader.EndOfStream)
                {
                    line = reader.ReadLine();
                    fields = line.Split(separator);
                    // key and value are reset for every line, so an empty line does not reuse the
                    // previous pair.
                    key = null;
                    value = null;
                    if (line.Length > 0)
                    {
                        // A non-empty line with no ';' has only one field. In that case fields[1]
                        // throws IndexOutOfRangeException, and the catch block ends parsing at
                        // that line.
                        key = fields[0];
                        value = fields[1].Trim();
                        // This value is swapped for the other vault string before filtering. The
                        // test-info branch later treats that other string the same as an empty
                        // value.
                        if (value == StringVault.GetString(42644))
                        {
                            value = StringVault.GetString(42646);
                        }
                        value = FilterString(value);
                    }

                    /*CONFIGURATION TAG*/
                    if (key == StringVault.GetString(42651))
                    {
                        Form1.datiiniettore[0].PulseFileName = value.Trim();
                    }
                    else if (key == StringVault.GetString(42665))
                    {
                        Form1.datiiniettore[0].NewPulseFileName = value.Trim();
                    }
                    else if (key == StringVault.GetString(42680))
                    {
                        // The first character of the value is compared with a vault string. An
                        // empty value makes Substring throw, which ends parsing.
                        if (value.Substring(0, 1) == StringVault.GetString(41779))
                        {
                            // Replace with null removes every occurrence of that string in the
                            // value, not only the leading one.
                            value = value.Replace(StringVault.GetString(41779), null);
                        }
                        Form1.datiiniettore[0].Serial = value.Trim();
                        // The comparison ignores letter case because both sides are upper-cased. A
                        // serial that matches Form1.SERIAL leaves INVALID_PAR unchanged.
                        if (Form1.datiiniettore[0].Serial.ToUpper() != Form1.SERIAL.ToUpper())
                        {
                            Form1.INVALID_PAR = false;
                            // A mismatched serial still counts as valid when it equals this vault
                            // string. Any other mismatch sets the flag and shows a message, but
                            // parsing continues.
                            if (Form1.datiiniettore[0].Serial != StringVault.GetString(41781))
                            {
                                Form1.INVALID_PAR = true;
                                System.Windows.Forms.MessageBox.Show(StringVault.GetString(41787));
                            }
                        }
                    }
                    else if (key == StringVault.GetString(42695))
                    {
                        Form1.datiiniettore[0].Model = value.Trim();
                    }
                    else if (key == StringVault.GetString(42701))
                    {
                        Form1.datiiniettore[0].Calibration_Id = value.Trim();
                    }
                    else if (key == StringVault.GetString(42714))
                    {
                        Form1.datiiniettore[0].Release = value.Trim();
                    }
                    else if (key == StringVault.GetString(42722))
                    {
                        // Convert.ToInt16 throws FormatException on text that is not a number. It
                        // throws OverflowException outside -32768 to 32767, for example on 40000.
                        // Either one ends parsing through the catch block.
                        Form1.datiiniettore[0].ResponseTime = Convert.ToInt16(value);
                    }
                    else if (key == StringVault.GetString(42737))
                    {
                        Form1.datiiniettore[0].MaxRequiredPressure = Convert.ToInt16(value);
                    }
                    else if (key == StringVault.GetString(41221))
                    {
                        // This branch reads Manufacturer as it stands when this line is reached.
                        // That field is set by a separate key, so its result depends on where the
                        // manufacturer line sits in the file. If Manufacturer is null, ToUpper
                        // throws.
                        if (Form1.datiiniettore[0].Manufacturer.ToUpper() == StringVault.GetString(41806))
                        {
                            // For the manufacturer that matches, the file's value is ignored and a
                            // fixed vault string is stored instead.
                            Form1.datiiniettore[0].TestForResponseTime = StringVault.GetString(41812);
                        }
                        else
                        {
                            Form1.datiiniettore[0].TestForResponseTime = value.Trim();
                        }
                    }
                    else if (key == StringVault.GetString(41241))
                    {
                        Form1.datiiniettore[0].N1 = value;
                    }
                    else if (key == StringVault.GetString(41242))
                    {
                        Form1.datiiniettore[0].N2 = value;
                    }
                    else if (key == StringVault.GetString(41247))
                    {
                        Form1.datiiniettore[0].N3 = value;
                    }
                    else if (key == StringVault.GetString(41248))
                    {
                        Form1.datiiniettore[0].N4 = value;
                    }
                    else if (key == StringVault.GetString(41253))
                    {
                        Form1.datiiniettore[0].N5 = value;
                    }
                    else if (key == StringVault.GetString(41254))
                    {
                        Form1.datiiniettore[0].N6 = value;
                    }
                    else if (key == StringVault.GetString(41259))
                    {
                        Form1.datiiniettore[0].N7 = value;
                    }
                    else if (key == StringVault.GetString(41260))
                    {
                        Form1.datiiniettore[0].N8 = value;
                    }
                    else if (key == StringVault.GetString(41265))
                    {
                        Form1.datiiniettore[0].N9 = value;
                    }
                    else if (key == StringVault.GetString(41266))
                    {
                        Form1.datiiniettore[0].N10 = value;
                    }
                    else if (key == StringVault.GetString(41270))
                    {
                        Form1.datiiniettore[0].QR_SubscriptionNeeded = value;
                    }
                    else if (key == StringVault.GetString(41292))
                    {
                        Form1.datiiniettore[0].CodeType = value.Trim();
                    }
                    else if (key == StringVault.GetString(41303))
                    {
                        Form1.datiiniettore[0].CheckSum_M = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41312))
                    {
                        Form1.datiiniettore[0].NumberOfCodeChars = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41330))
                    {
                        Form1.datiiniettore[0].ImageFileName = value;
                    }
                    else if (key == StringVault.GetString(41344))
                    {
                        Form1.datiiniettore[0].K_Coefficient = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41358))
                    {
                        Form1.datiiniettore[0].Manufacturer = value.Trim();
                    }
                    else if (key == StringVault.GetString(41373))
                    {
                        Form1.datiiniettore[0].InjectorCode = value.Trim();
                    }
                    else if (key == StringVault.GetString(41384))
                    {
                        Form1.datiiniettore[0].G3P_Kit = value.Trim();
                    }
                    else if (key == StringVault.GetString(41392))
                    {
                        Form1.datiiniettore[0].InjectorType = value.Trim();
                    }
                    else if (key == StringVault.GetString(41407))
                    {
                        Form1.datiiniettore[0].CharsMap = value.Trim();
                    }
                    else if (key == StringVault.GetString(41414))
                    {
                        // Convert.ToByte accepts only 0 to 255. A value such as 300 throws
                        // OverflowException and ends parsing.
                        Form1.datiiniettore[0].NominalClass = Convert.ToByte(value);
                    }
                    else if (key == StringVault.GetString(41429))
                    {
                        // Decimal values go through Form1.convertipunti instead of a Convert call.
                        Form1.datiiniettore[0].SlopeUp = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41437))
                    {
                        Form1.datiiniettore[0].SlopeDown = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41447))
                    {
                        Form1.datiiniettore[0].InRushLevel = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41459))
                    {
                        Form1.datiiniettore[0].HoldLevel = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41469))
                    {
                        Form1.datiiniettore[0].HighVoltage = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(40969))
                    {
                        Form1.datiiniettore[0].OnTime = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(40974))
                    {
                        Form1.datiiniettore[0].OffTime = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(40982))
                    {
                        Form1.datiiniettore[0].MaxInRushTime = Convert.ToInt32(value);
                    }
                    /*TEST TAG*/
                    else if (key == StringVault.GetString(40996))
                    {
                        // Each occurrence of this key opens a new test slot. For example, three
                        // such lines put the tests at indices 1, 2 and 3, and every later test key
                        // writes to the most recently opened slot.
                        testName = value.Trim();
                        // testIndex is never checked against the size of Form1.datitest. More test
                        // names than the array holds make the indexer throw, and parsing stops
                        // there.
                        testIndex += 1;
                        Form1.datitest[0, testIndex].Name = testName;
                    }
                    else if (key == StringVault.GetString(41006))
                    {
                        // Info becomes empty both for a blank value and for the swapped string
                        // from the earlier substitution.
                        if ((value.Trim() != "") && (value.Trim() != StringVault.GetString(42646)))
                        {
                            Form1.datitest[0, testIndex].Info = value.Trim();
                        }
                        else
                        {
                            Form1.datitest[0, testIndex].Info = "";
                        }
                    }
                    else if (key == StringVault.GetString(41013))
                    {
                        Form1.datitest[0, testIndex].TestTime = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41020))
                    {
                        Form1.datitest[0, testIndex].MotorSpeed = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41033))
                    {
                        Form1.datitest[0, testIndex].SettedPressure = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41046))
                    {
                        Form1.datitest[0, testIndex].Measurement = value;
                    }
                    else if (key == StringVault.GetString(41058))
                    {
                        Form1.datitest[0, testIndex].AdjustingTime = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41072))
                    {
                        Form1.datitest[0, testIndex].MeasurementTime = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41088))
                    {
                        Form1.datitest[0, testIndex].FlowDivisor = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41100))
                    {
                        Form1.datitest[0, testIndex].NominalFlow = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41112))
                    {
                        Form1.datitest[0, testIndex].FlowRange = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41122))
                    {
                        // Also overwrites NominalFlow. For nominal flow the last matching line in
                        // the file wins, whether it is the direct key or the plain one.
                        Form1.datitest[0, testIndex].DirectNominalFlow = Form1.convertipunti(value);
                        Form1.datitest[0, testIndex].NominalFlow = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41140))
                    {
                        // FlowRange is overwritten the same way, so for flow range too the last
                        // matching line wins.
                        Form1.datitest[0, testIndex].DirectFlowRange = Form1.convertipunti(value);
                        Form1.datitest[0, testIndex].FlowRange = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41156))
                    {
                        Form1.datitest[0, testIndex].InjectionRate = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41170))
                    {
                        Form1.datitest[0, testIndex].InRushTime = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41183))
                    {
                        Form1.datitest[0, testIndex].HoldTime = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41190))
                    {
                        Form1.datitest[0, testIndex].TotalPulseTime = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41207))
                    {
                        Form1.datitest[0, testIndex].CodingFlowRange = Form1.convertipunti(value);
                    }
                    else if (key == StringVault.GetString(41735))
                    {
                        Form1.datitest[0, testIndex].MaxCorrection = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41749))
                    {
                        Form1.datitest[0, testIndex].CodeField = value.Trim();
                    }
                    else if (key == StringVault.GetString(41759))
                    {
                        Form1.datitest[0, testIndex].Position = Convert.ToInt32(value);
                    }
                    else if (key == StringVault.GetString(41766))
                    {
                        Form1.datitest[0, testIndex].Resolution = Form1.convertipunti(value);
                    }
                }
            }
            catch (System.Exception excep)
            {
                // Shows the full exception text. The method then returns normally with whatever
                // fields were filled before the failing line.
                System.Windows.Forms.MessageBox.Show(excep.ToString());
            }
        }
    }
}
