/*
 * Loads the two files that describe an injector into the static tables that Form1 shares with the
 * rest of the program. LoadInjectorFile first resets the injector entries and the per-test ranges,
 * then deciphers the parameter file into a memory buffer and deserializes it as a ParamData. It
 * copies the header fields into Form1.datiiniettore and each TestData into the next row of
 * Form1.datitest, turning coded enum values into display strings taken from StringVault.
 * LoadInjectorFile2 reads a separate ciphered "field;value" piloting file line by line. Both
 * methods write shared state, so any code reading those tables sees whatever a partial load left
 * behind.
 */
namespace ZALVOTRA {
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Text;
    using System.Windows.Forms;

    public partial class FormTestIniettore : Form {
        /// <summary>
        /// Returns cvd(4) != 0 unless something outside the two inner try blocks throws, in which
        /// case the outer catch shows a message and returns cvd(2) != 0. The two inner catches only
        /// show a message, so a file that fails to decipher or deserialize still reaches the copy
        /// code and does not change the result. A missing file skips all reading and keeps the
        /// starting result, leaving only the reset values.
        /// </summary>
        private bool LoadInjectorFile(string fileName) {
            bool result = IntConstants.cvd(4) != 0;
            byte num = (byte)IntConstants.cvd(2);
            // num is a byte, so IntConstants.cvd(9) must stay at or below 255; a larger bound
            // could never be reached because num wraps, and the loop would not end. The reset runs
            // before the file is read so that fields the file leaves unset do not keep values from
            // an earlier injector.
            while(num < IntConstants.cvd(9)) {
                Form1.datiiniettore[num].QR_SubscriptionNeeded = "";
                Form1.datiiniettore[num].N8 = "";
                Form1.datiiniettore[num].N4 = "";
                Form1.datiiniettore[num].MaxRequiredPressure = IntConstants.cvd(695);
                Form1.datiiniettore[IntConstants.cvd(2)].TestForResponseTime = "";
                Form1.datiiniettore[num].N7 = "";
                Form1.datiiniettore[num].N5 = "";
                Form1.datiiniettore[IntConstants.cvd(2)].ResponseTime = IntConstants.cvd(2);
                Form1.datiiniettore[num].N2 = "";
                Form1.datiiniettore[num].N6 = "";
                Form1.datiiniettore[num].N3 = "";
                Form1.datiiniettore[IntConstants.cvd(2)].CharsMap = "";
                Form1.datiiniettore[num].N1 = "";
                Form1.datiiniettore[num].G3P_Kit = "";
                Form1.datiiniettore[num].N10 = "";
                Form1.datiiniettore[IntConstants.cvd(2)].NominalClass = (byte)IntConstants.cvd(2);
                Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23085);
                Form1.datiiniettore[num].N9 = "";
                Form1.datiiniettore[IntConstants.cvd(2)].Calibration_Id = "";
                num = (byte)(num + IntConstants.cvd(4));
            }
            byte testIndex = (byte)IntConstants.cvd(2);
            // testIndex is also a byte, so the same bound rule applies to IntConstants.cvd(530).
            while(testIndex < IntConstants.cvd(530)) {
                // Only CodingFlowRange and Resolution are reset for each row. Name, Info,
                // Measurement, CodeField and the other test fields keep their old values until a
                // TestData overwrites that row.
                Form1.datitest[IntConstants.cvd(2), testIndex].CodingFlowRange = IntConstants.dfi(8);
                Form1.datitest[IntConstants.cvd(2), testIndex].Resolution = IntConstants.dfi(8);
                Form1.datitest[IntConstants.cvd(2), testIndex].Resolution = IntConstants.dfi(8);
                testIndex = (byte)(testIndex + IntConstants.cvd(4));
            }
            try {
                if(File.Exists(fileName)) {
                    StreamCipher cipher = new StreamCipher();
                    // The stream is read by RewriteTextEntry, which writes the deciphered bytes
                    // into buffer; DeserializeStreamParam then works only on buffer, not on the
                    // file.
                    FileStream stream = new FileStream(fileName, (FileMode)IntConstants.cvd(5), (FileAccess)IntConstants.cvd(4));
                    MemoryStream buffer = new MemoryStream();
                    try {
                        cipher.RewriteTextEntry(stream, buffer);
                    } catch(Exception) {
                        // A deciphering failure shows this message and carries on with whatever
                        // buffer holds, so the deserialization below usually fails next and shows
                        // its own message.
                        MessageBox.Show(StringVault.GetString(23095), StringVault.GetString(23108), (MessageBoxButtons)IntConstants.cvd(2), (MessageBoxIcon)IntConstants.cvd(18));
                    }
                    // datr is constructed before the try so that, if deserialization throws, the
                    // copy code below still has an object and fills the tables from a freshly
                    // constructed ParamData instead of throwing on null.
                    ParamData datr = new ParamData();
                    try {
                        datr = DeserializeStreamParam(buffer);
                    } catch(Exception) {
                        MessageBox.Show(StringVault.GetString(23116), StringVault.GetString(23108), (MessageBoxButtons)IntConstants.cvd(2), (MessageBoxIcon)IntConstants.cvd(18));
                    }
                    Form1.datiiniettore[IntConstants.cvd(2)].InjectorCode = datr.Injname;
                    Form1.datiiniettore[IntConstants.cvd(2)].PulseFileName = datr.Profile;
                    Form1.datiiniettore[IntConstants.cvd(2)].NewPulseFileName = datr.NewProfile;
                    Form1.datiiniettore[IntConstants.cvd(2)].Release = datr.DataParam;
                    Form1.datiiniettore[IntConstants.cvd(2)].Points = (byte) datr.Points;
                    Form1.datiiniettore[IntConstants.cvd(2)].Manufacturer = datr.Manufacturer;
                    Form1.datiiniettore[IntConstants.cvd(2)].Model = datr.Model;
                    // G3P_Kit is written at index INIETTORE_DA_TESTARE, while the other fields use
                    // IntConstants.cvd(2). When RequiredKit is not cvd(4), G3P_Kit keeps what it
                    // held before.
                    if((int) datr.RequiredKit == IntConstants.cvd(4)) {
                        Form1.datiiniettore[INIETTORE_DA_TESTARE].G3P_Kit = StringVault.GetString(23146);
                    }
                    Form1.datiiniettore[IntConstants.cvd(2)].QR_SubscriptionNeeded = datr.SubscriptionNeeded;
                    // Only InjType values 0 and cvd(4) set a text. Any other value leaves
                    // InjectorType unchanged, and the reset loop above does not clear this field.
                    if((byte) datr.InjType == 0) {
                        Form1.datiiniettore[IntConstants.cvd(2)].InjectorType = StringVault.GetString(23150);
                    }
                    else if((byte) datr.InjType == IntConstants.cvd(4)) {
                        Form1.datiiniettore[IntConstants.cvd(2)].InjectorType = StringVault.GetString(23159);
                    }
                    EncodingType codeType = datr.CodeType;
                    // Each coding type sets a display string and the number of code characters.
                    // For example, TYPE_1 gives NumberOfCodeChars = cvd(8). NO_CODING sets only
                    // the string, and a value not listed here sets nothing, so CodeType keeps the
                    // reset value (the same string as NO_CODING) and NumberOfCodeChars keeps its
                    // old value.
                    switch(codeType) {
                        case EncodingType.NO_CODING:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23085);
                            break;

                        case EncodingType.TYPE_0:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23165);
                            Form1.datiiniettore[IntConstants.cvd(2)].NumberOfCodeChars = IntConstants.cvd(11);
                            break;

                        case EncodingType.TYPE_1:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23167);
                            Form1.datiiniettore[IntConstants.cvd(2)].NumberOfCodeChars = IntConstants.cvd(8);
                            break;

                        case EncodingType.TYPE_2:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23169);
                            Form1.datiiniettore[IntConstants.cvd(2)].NumberOfCodeChars = IntConstants.cvd(9);
                            break;

                        case EncodingType.TYPE_3:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23171);
                            Form1.datiiniettore[IntConstants.cvd(2)].NumberOfCodeChars = IntConstants.cvd(10);
                            break;

                        case EncodingType.TYPE_4:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23173);
                            Form1.datiiniettore[IntConstants.cvd(2)].NumberOfCodeChars = IntConstants.cvd(11);
                            break;

                        case EncodingType.TYPE_5:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23175);
                            Form1.datiiniettore[IntConstants.cvd(2)].NumberOfCodeChars = IntConstants.cvd(9);
                            break;

                        case EncodingType.TYPE_6:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23177);
                            Form1.datiiniettore[IntConstants.cvd(2)].NumberOfCodeChars = IntConstants.cvd(12);
                            break;

                        case EncodingType.TYPE_7:
                            Form1.datiiniettore[IntConstants.cvd(2)].CodeType = StringVault.GetString(23179);
                            Form1.datiiniettore[IntConstants.cvd(2)].NumberOfCodeChars = IntConstants.cvd(12);
                            break;
                    }
                    Form1.datiiniettore[IntConstants.cvd(2)].ResponseTime = datr.ResponseTime;
                    Form1.datiiniettore[IntConstants.cvd(2)].CheckSum_M = datr.Checksum_M;
                    // Calibration_Id is stored as text, converted with Convert.ToString, so the
                    // table field is a string whatever type ParamData uses.
                    Form1.datiiniettore[IntConstants.cvd(2)].Calibration_Id = Convert.ToString(datr.Calibration_Id);
                    Form1.datiiniettore[IntConstants.cvd(2)].IsaVNP = datr.IsaVnp;
                    // INDICE_TEST is a form field and is raised before each row is written. The
                    // first TestData therefore goes to row cvd(4) + cvd(4), and after the loop the
                    // field holds the row of the last test. A list longer than the second
                    // dimension of datitest allows throws here, which the outer catch reports.
                    INDICE_TEST = IntConstants.cvd(4);
                    Form1.datiiniettore[IntConstants.cvd(2)].N3 = datr.Note3;
                    Form1.datiiniettore[IntConstants.cvd(2)].N4 = datr.Note4;
                    Form1.datiiniettore[IntConstants.cvd(2)].N9 = datr.Note9;
                    Form1.datiiniettore[IntConstants.cvd(2)].N10 = datr.Note10;
                    Form1.datiiniettore[IntConstants.cvd(2)].N5 = datr.Note5;
                    Form1.datiiniettore[IntConstants.cvd(2)].N6 = datr.Note6;
                    Form1.datiiniettore[IntConstants.cvd(2)].IsaVLP = datr.IsaVlp;
                    Form1.datiiniettore[IntConstants.cvd(2)].IsaVMP = datr.IsaVmp;
                    Form1.datiiniettore[IntConstants.cvd(2)].IsaL = datr.IsaLow;
                    Form1.datiiniettore[IntConstants.cvd(2)].IsaV = datr.IsaVolume;
                    Form1.datiiniettore[IntConstants.cvd(2)].N7 = datr.Note7;
                    Form1.datiiniettore[IntConstants.cvd(2)].N8 = datr.Note8;
                    Form1.datiiniettore[IntConstants.cvd(2)].NominalClass = (byte) datr.NominalClass;
                    Form1.datiiniettore[IntConstants.cvd(2)].CharsMap = datr.CharsMap;
                    Form1.datiiniettore[IntConstants.cvd(2)].N1 = datr.Note1;
                    Form1.datiiniettore[IntConstants.cvd(2)].N2 = datr.Note2;
                    Form1.datiiniettore[IntConstants.cvd(2)].ImageFileName = datr.ImageFileName;
                    Form1.datiiniettore[IntConstants.cvd(2)].K_Coefficient = datr.K_Coefficient;
                    Form1.datiiniettore[IntConstants.cvd(2)].TestForResponseTime = datr.TestForResponseTime;
                    Form1.datiiniettore[IntConstants.cvd(2)].MaxRequiredPressure = datr.MaxRequiredPressure;
                    foreach(TestData current in datr.ListTestData) {
                        INDICE_TEST += IntConstants.cvd(4);
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Info = current.NameTest;
                        if(current.TP.Contains(StringVault.GetString(23181)) || current.TP.Contains(StringVault.GetString(23185))) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Info = "";
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Name = current.TP;
                        }
                        else {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Name = string.Concat(current.TP, StringVault.GetString(23188), Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Info);
                        }
                        // TestTime and AdjustingTime both come from TimeAdj; TimeMeas feeds only
                        // MeasurementTime.
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].TestTime = current.TimeAdj;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].AdjustingTime = current.TimeAdj;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].MeasurementTime = current.TimeMeas;
                        // Only the Measurement values cvd(1) and cvd(4) have their own text. Every
                        // other value falls through to the string with key 23223, so this field
                        // always gets some text.
                        if((byte) current.Measurement == IntConstants.cvd(1)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Measurement = StringVault.GetString(23190);
                        }
                        else if((byte) current.Measurement == IntConstants.cvd(4)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Measurement = StringVault.GetString(23213);
                        }
                        else {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Measurement = StringVault.GetString(23223);
                        }
                        // Unlike Measurement, this chain has no final else. A CodeField value
                        // matching none of the ten cases leaves the CodeField text that the row
                        // held before, because the reset loop does not touch it.
                        if((int) current.CodeField == 0) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23228);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(4)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23233);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(5)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23234);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(6)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23239);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(1)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23243);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(9)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23244);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(11)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23248);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(10)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23252);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(12)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23256);
                        }
                        else if((int) current.CodeField == IntConstants.cvd(13)) {
                            Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodeField = StringVault.GetString(23260);
                        }
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].MotorSpeed = current.RPM;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].NominalFlow = current.Target;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].InjectionRate = current.InjectionRate;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].TotalPulseTime = current.Pulse;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].SettedPressure = current.Pressure;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].CodingFlowRange = current.CodingFlowRange;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].MaxCorrection = current.MaxCorrection;
                        // FlowDivisor is computed as the constant dfi(36) divided by the test's
                        // InjectionRate. The result therefore depends on InjectionRate being
                        // nonzero in the file.
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].FlowDivisor = IntConstants.dfi(36) / current.InjectionRate;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].FlowRange = current.Tolerance;
                        // DirectNominalFlow and DirectFlowRange get the same Target and Tolerance
                        // as NominalFlow and FlowRange, so both sets of fields start out equal
                        // after a load.
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].DirectNominalFlow = current.Target;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Resolution = current.Resolution;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Pulser_HV = current.Pulser_HV;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].Position = current.Position;
                        Form1.datitest[IntConstants.cvd(2), INDICE_TEST].DirectFlowRange = current.Tolerance;
                    }
                }
            } catch(Exception) {
                result = IntConstants.cvd(2) != 0;
                MessageBox.Show(StringVault.GetString(23264), StringVault.GetString(23108), (MessageBoxButtons)IntConstants.cvd(2), (MessageBoxIcon)IntConstants.cvd(18));
            }
            return result;
        }

        /// <summary>
        /// Reads the injector piloting file (PulseFileName) into Form1.pilotaggio_inj[0]. It is the
        /// same ciphered "field;value" file as the pump piloting file (FormTestPompa.LoadPilotingData):
        /// the piloting values, in file order, make Form1.STRINGA_DI_PILOTAGGIO[0], which SET_PONTE1
        /// and SET_PONTE2 send to the bench. A failure leaves what was read so far.
        /// </summary>
        private void LoadInjectorFile2(string fileName) {
            // Holds the StringVault keys of the field names whose values are added to the piloting
            // string. A line contributes once for each key whose string equals its field, so the
            // piloting string follows line order, not array order. A field repeated in the file is
            // appended again. Keys 81732 through 81789 also appear in the tslopeup through
            // tslopedw assignments, so those fields both set a number and join the string.
            int[] pilotaggio = { 81134, 81151, 81678, 81692, 81703, 81710, 81716, 81726, 81732, 81749, 81764, 81778, 81789,
                                 81796, 81802, 81812, 81818, 81841, 81862, 81882, 81894, 81906, 81917, 81416, 81481 };
            StreamCipher cipher = new StreamCipher();
            // The string is cleared before the try, so an open or decipher failure leaves it empty
            // rather than keeping the previous injector's sequence.
            Form1.STRINGA_DI_PILOTAGGIO[0] = "";
            try {
                FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                MemoryStream buffer = new MemoryStream();
                StreamReader reader = new StreamReader(buffer);
                // Deciphering writes into buffer, and reader reads buffer back line by line. The
                // file stream itself is never read as text.
                cipher.DecryptStreamWithKeyOne(stream, buffer);
                while(!reader.EndOfStream) {
                    string line = reader.ReadLine();
                    // Lines no longer than IntConstants.GetValue(2) characters are skipped, so
                    // short or blank lines never reach Split and indexing.
                    if(line.Length <= IntConstants.GetValue(2)) {
                        continue;
                    }
                    // A line without the separator character yields a single part, and indexing
                    // parts with GetValue(4) then throws. The empty catch ends the whole read at
                    // that line, keeping everything gathered before it.
                    string[] parts = line.Split((char)IntConstants.GetValue(79));
                    string field = parts[IntConstants.GetValue(2)];
                    string value = parts[IntConstants.GetValue(4)].Trim();
                    // An empty value, or one equal to the string with key 81102, is replaced by
                    // the string with key 81104 before any assignment. Integer fields therefore
                    // parse that replacement text.
                    if(value == StringVault.GetString(81102) || value == "") {
                        value = StringVault.GetString(81104);
                    }
                    // Each field is compared against every name with plain if statements, not
                    // else-if. A field that matches several names is handled by each of them,
                    // which is how the tslope fields both set a number and feed the loop below.
                    if(field == StringVault.GetString(81113)) Form1.pilotaggio_inj[0].Release = value;
                    if(field == StringVault.GetString(81121)) Form1.pilotaggio_inj[0].N1 = value;
                    if(field == StringVault.GetString(81122)) Form1.pilotaggio_inj[0].N2 = value;
                    if(field == StringVault.GetString(81127)) Form1.pilotaggio_inj[0].N3 = value;
                    if(field == StringVault.GetString(81128)) Form1.pilotaggio_inj[0].N4 = value;
                    if(field == StringVault.GetString(81133)) Form1.pilotaggio_inj[0].N5 = value;
                    // Convert.ToInt32 throws on text that is not an integer. That exception goes
                    // to the silent catch, so the read stops there without any message.
                    if(field == StringVault.GetString(81732)) Form1.pilotaggio_inj[0].tslopeup = Convert.ToInt32(value);
                    if(field == StringVault.GetString(81749)) Form1.pilotaggio_inj[0].tinrush1 = Convert.ToInt32(value);
                    if(field == StringVault.GetString(81764)) Form1.pilotaggio_inj[0].tboost = Convert.ToInt32(value);
                    if(field == StringVault.GetString(81778)) Form1.pilotaggio_inj[0].tinrush2 = Convert.ToInt32(value);
                    if(field == StringVault.GetString(81789)) Form1.pilotaggio_inj[0].tslopedw = Convert.ToInt32(value);
                    foreach(int key in pilotaggio) {
                        if(field == StringVault.GetString(key)) {
                            // Each matched value is added with the separator string (key 81493) in
                            // front of it. The finished string therefore starts with a separator,
                            // and there is one separator before each value.
                            Form1.STRINGA_DI_PILOTAGGIO[0] += StringVault.GetString(81493) + value;
                        }
                    }
                }
            } catch(Exception) {
            }
        }
    }
}
