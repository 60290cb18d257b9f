/*
 * Loads one injector's parameter set into two static holders: an InjectorData header and a list of
 * TestData records, one per test step. It reads four input layouts. The first is a tab-separated
 * key/value text file passed through StreamCipher. The others are ParamData XML (ciphered or
 * plain) and ParamInj XML (ciphered or plain), which already carries both holders. Every Read
 * method resets both holders before filling them, and returns true when it caught an exception and
 * false otherwise. The text path also derives the point count from test names and prunes unusable
 * rows, while the ParamData paths translate numeric codes into the labels the text layout uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Db4objects.Db4o;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZALVOTRA
{
    /// <summary>
    /// The class is not static, but all parsed results live in static members. Every instance reads
    /// into and overwrites the same shared state, so the last Read call decides what the whole
    /// process sees.
    /// </summary>
    public class ParamDataInj
    {
        /// <summary>
        /// Header values for one injector. The text reader fills them from keyed lines, the
        /// ParamData readers copy or translate them, and the ParamInj readers take the struct
        /// whole.
        /// </summary>
        public struct InjectorData
        {            
            public string PulseFileName;
            public string NewPulseFileName;            
            /// <summary>
            /// Taken from SERIAL_N. When the value starts with PLMJ, every PLMJ occurrence in it is
            /// removed.
            /// </summary>
            public string Serial;            
            public string Release; 
            /// <summary>
            /// The text reader derives this with calc_points, defaulting to 2. The ParamData
            /// readers copy Points, cast to a byte.
            /// </summary>
            public byte Points;   
            public string Manufacturer;            
            public string InjectorCode;           
            public string G3P_Kit;            
            public string InjectorType;
            public string CharsMap;
            /// <summary>
            /// The text reader parses this with Convert.ToByte, so any value outside 0–255, or any
            /// non-number, throws and fails the whole read.
            /// </summary>
            public byte   NominalClass;            
            public string Model;
            public string estensione_parametro;
            public string Calibration_Id;
            public string QR_SubscriptionNeeded;
            public string CODICE;
            public string OLD_CODICE;
            public string SN;
            
            /// <summary>
            /// Filled from INJECTION_CIRCULATING_TIME through Convert.ToInt16, so the text value
            /// must fit in -32768..32767 even though the field is an int.
            /// </summary>
            public int ResponseTime;
            public int MaxRequiredPressure;
            /// <summary>
            /// Comes from CALIBRATION_ONLY in the text layout, but is forced to NO when
            /// Manufacturer is DENSO in any letter case. ReadFileXML ends with YES here.
            /// </summary>
            public string TestForResponseTime;
            /// <summary>
            /// Ten free-text fields, filled from keys N1..N10 in the text layout or from
            /// Note1..Note10 in ParamData XML. Unlike most text values, these are stored without a
            /// second Trim.
            /// </summary>
            public string N1;
            public string N2;
            public string N3;
            public string N4;
            public string N5;
            public string N6;
            public string N7;
            public string N8;
            public string N9;
            public string N10;
            public string IsaL;
            public string IsaV;
            public string IsaVLP;
            public string IsaVMP;
            public string IsaVNP;
            /// <summary>
            /// Holds a label such as TYPE 0 or NO CODING. The ParamData mapping in ReadFileXMLPiezo
            /// sets NumberOfCodeChars to match, while ReadFileXML writes IACKTF.
            /// </summary>
            public string CodeType;
            public int CheckSum_M;
            public int NumberOfCodeChars;
            public string ImageFileName;
            public int K_Coefficient;
            public float HighVoltage, HoldLevel, InRushLevel, MaxInRushTime, OffTime, OnTime, SlopeDown, SlopeUp;

            /// <summary>
            /// One test step. In the text layout a NAME line opens a new record, and the keys after
            /// it fill that record until the next NAME. In ParamData XML each TestData element
            /// becomes one record.
            /// </summary>
            public struct TestData
            {                
                /// <summary>
                /// Records whose Name stays null are dropped by del. A five-character quoted name
                /// such as '100' also sets the point count.
                /// </summary>
                public string Name;                
                public string Info;
                /// <summary>
                /// Copied raw in the text layout. ParamData readers map it to COMPENSATION,
                /// INSTANTANEOUS or TOTAL FLOW.
                /// </summary>
                public string Measurement;                
                public int AdjustingTime;                
                public int MeasurementTime;                
                /// <summary>
                /// Comes from RESO5 in text, or is computed as 36000 divided by InjectionRate in
                /// XML; a rate of 1000 gives 36.
                /// </summary>
                public float FlowDivisor;                
                /// <summary>
                /// DIRECT_FLOW_N also writes here, so whichever of FLOW_NOMI and DIRECT_FLOW_N
                /// comes later in the file decides NominalFlow. FlowRange behaves the same way with
                /// DIRECT_FLOWR.
                /// </summary>
                public float NominalFlow;                
                public float FlowRange;                
                public float DirectNominalFlow;                
                public float DirectFlowRange;                
                public int MotorSpeed;                
                /// <summary>
                /// After a text read, a value of -1 makes del remove this step.
                /// </summary>
                public int SettedPressure;                
                public int TestPressure;                
                public int InjectionRate;                
                public float InRushTime;                
                public float HoldTime;                
                public float TotalPulseTime;                
                public int priorita;                
                public float CodingFlowRange;                
                /// <summary>
                /// The text layout fills this from IAC_STEP_RATE.
                /// </summary>
                public int MaxCorrection;                
                public string CodeField;
                /// <summary>
                /// ParamData readers set this to TimeAdj, the same value as AdjustingTime. The text
                /// layout uses the separate TIME key.
                /// </summary>
                public int TestTime;
                public int Position;
                public float Resolution;
                public int Pulser_HV;                
            }            
        }

        /// <summary>
        /// Backing field for current_InjectorData, replaced wholesale by each Read method.
        /// </summary>
        private static InjectorData injectorData;
        /// <summary>
        /// Backing list for the test steps. Each Read method assigns a fresh list before parsing,
        /// and ReadFile appends to it while it reads.
        /// </summary>
        private static List<ParamDataInj.InjectorData.TestData> injectorTestDataList;

        /// <summary>
        /// Callers receive the list itself, not a copy. A later Read swaps in a new list rather
        /// than clearing this one, so an old reference keeps the old steps.
        /// </summary>
        public static System.Collections.Generic.List<ParamDataInj.InjectorData.TestData> current_InjectorTestDataList
        {
            get
            {
                return injectorTestDataList;
            }
            set
            {
                injectorTestDataList = value;
            }
        }

        /// <summary>
        /// The getter yields a copy of the static struct, so a change must be made by assigning a
        /// whole InjectorData back through the setter.
        /// </summary>
        public static InjectorData current_InjectorData
        {
            get
            {
                return injectorData;
            }
            set
            {
                injectorData = value;
            }
        }
        /// <summary>
        /// Parses the text layout. StreamCipher rewrites the file into a memory stream, which is
        /// read line by line as key, tab, value. Header keys fill a local InjectorData; test keys
        /// fill cur, which is pushed into the static list each time a new NAME starts and once more
        /// at the end. Afterwards calc_points sets Points, the header is published and del prunes
        /// rows. Data parsed before a failure is still published.
        /// </summary>
        public bool ReadFile(string filename, int offset)
        {
            // The header is built locally and published only at the end, so current_InjectorData
            // stays empty while parsing runs.
            InjectorData data = new InjectorData();
            Boolean err = false;            
            // Resetting both holders first means no read leaves the previous file's data visible,
            // even when it fails.
            current_InjectorData = new InjectorData();
            current_InjectorTestDataList = new System.Collections.Generic.List<InjectorData.TestData> ();
            InjectorData.TestData cur;
            cur = new InjectorData.TestData();
            // The offset parameter goes to StreamCipher unchanged. RewriteTextEntry below then
            // writes from the file stream into the memory stream that str_reader reads.
            StreamCipher dec = new StreamCipher(offset);                
            try
            {
                FileStream stream_file = new FileStream(filename, FileMode.Open, FileAccess.Read);
                MemoryStream stream = new MemoryStream();
                StreamReader str_reader = new StreamReader(stream);
                dec.RewriteTextEntry(stream_file, stream);
                string line = "";                
                char delimiter = '\t';
                // Keys that no case in the switch matches are ignored.
                while (!str_reader.EndOfStream)
                {                       
                    line = str_reader.ReadLine();
                    string[] cols;
                    string cmd = null, data_1 = null;
                    // Lines of two characters or fewer are skipped because cmd stays null. A
                    // longer line without a tab has no cols[1], so it throws and the read ends in
                    // the catch.
                    if (line.Length > 2)
                    {
                        cols = line.Split(delimiter);
                        // The value is trimmed but the key is not, so a key with surrounding
                        // spaces matches no case.
                        data_1 = cols[1].Trim();
                        cmd = cols[0];
                    }
                    if (cmd != null)
                    {
                        // Together with the next line, *** becomes ´ and then every ´ becomes an
                        // apostrophe. A value written as ´100´ therefore reads as '100', which
                        // calc_points recognises.
                        if (data_1 == "***")
                        {
                            data_1 = "´";
                        }
                        data_1 = data_1.Replace("´", "'");
                        // Header keys write into data, and the NAME..RESOLUTION group writes into
                        // cur. A value that fails numeric conversion throws out to the catch.
                        switch (cmd)
                        {
                            #region colonne1
                            case "NEW_PULSE_FILE_NAME":
                                {
                                    data.NewPulseFileName = data_1.Trim();
                                    break;
                                }
                            case "RELEASE":
                                {
                                    data.Release = data_1.Trim();
                                    break;
                                }
                            case "PULSE_FILE_NAME":
                                {
                                    data.PulseFileName = data_1.Trim();
                                    break;
                                }
                            case "SERIAL_N":
                                {
                                    // Substring(0, 4) needs at least four characters, so a shorter
                                    // serial throws and fails the read.
                                    if (data_1.Substring(0, 4) == "PLMJ")
                                    {
                                        data_1 = data_1.Replace("PLMJ", null);
                                    }
                                    data.Serial = data_1.Trim();                                        
                                    break;
                                }
                            case "INJECTOR_MODEL":
                                {
                                    data.Model = data_1.Trim();
                                    break;
                                }
                            #endregion
                            #region colonne2
                            case "CALIBRATION_ID":
                                {
                                   data.Calibration_Id = data_1.Trim();
                                    break;
                                }
                            case "INJECTION_CIRCULATING_TIME":
                                {
                                    // Convert.ToInt16 limits the value to -32768..32767; anything
                                    // larger throws OverflowException.
                                    data.ResponseTime = Convert.ToInt16(data_1);                             
                                    break;
                                }
                            case "REQUIRED_PRESSURE":
                                {
                                    // Uses the same Int16 conversion and range as
                                    // INJECTION_CIRCULATING_TIME.
                                    data.MaxRequiredPressure = Convert.ToInt16(data_1);
                                    break;
                                }
                            case "CALIBRATION_ONLY":
                                {
                                    // This reads the Manufacturer set by an earlier MANUFACTURER
                                    // line. If that line comes later, Manufacturer is still null,
                                    // ToUpper throws and the read fails, so MANUFACTURER must
                                    // precede CALIBRATION_ONLY.
                                    if (data.Manufacturer.ToUpper() == "DENSO")
                                    {
                                        data.TestForResponseTime = "NO";
                                    }
                                    else
                                    {
                                        data.TestForResponseTime = data_1.Trim();
                                    }
                                    break;
                                }
                            #endregion
                            #region colonne 3                                
                            case "N1":
                                {
                                    data.N1 = data_1;
                                    break;
                                }
                            case "N2":
                                {
                                    data.N2 = data_1;
                                    break;
                                }
                            case "N3":
                                {
                                    data.N3 = data_1;
                                    break;
                                }
			                case "N4":
                                 {
                                     data.N4 = data_1;
                                     break;
                                 }
                             case "N5":
                                 {
                                     data.N5 = data_1;
                                     break;
                                 }
                             case "N6":
                                 {
                                     data.N6 = data_1;
                                     break;
                                 }
                             case "N7":
                                 {
                                     data.N7 = data_1;
                                     break;
                                 }
                             case "N8":
                                 {
                                     data.N8 = data_1;
                                     break;
                                 }
                             case "N9":
                                 {
                                     data.N9 = data_1;
                                     break;
                                 }
                             case "N10":
                                 {
                                     data.N10 = data_1;
                                     break;
                                 }
                        
                            #endregion
                            #region colonne4
                            case "QR_SUBSCRIPTION_NEEDED":
                                {
                                    data.QR_SubscriptionNeeded = data_1;
                                    break;

                                }
                            case "CODE_TYPE":
                                {
                                    data.CodeType = data_1.Trim();
                                    break;
                                }
                            case "CHECKSUM_M":
                                {
                                    data.CheckSum_M = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "NUMBER_OF_CODE_CHARS":
                                {
                                    data.NumberOfCodeChars = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "IMAGE_FILE_NAME":
                                {
                                    data.ImageFileName = data_1;
                                    break;
                                }
                            case "K_COEFFICIENT":
                                {
                                    data.K_Coefficient = Convert.ToInt32(data_1);
                                    break;
                                }
			                case "MANUFACTURER":
                                {
                                    data.Manufacturer = data_1.Trim();
                                    break;
                                }
                            case "INJECTOR":
                                {
                                    data.InjectorCode = data_1.Trim();
                                    break;
                                }
                            case "G3P_KIT":
                                {
                                    data.G3P_Kit = data_1.Trim();
                                    break;
                                }
                            case "INJECTOR_TYPE":
                                {
                                    data.InjectorType = data_1.Trim();
                                    break;
                                }
                            case "CHARS_MAP":
                                {
                                    data.CharsMap = data_1.Trim();
                                    break;
                                }
                            case "NOMINAL_CLASS":
                                {
                                    data.NominalClass = Convert.ToByte(data_1);
                                    break;
                                }
                            #endregion
                            #region colonne 5
                             // A NAME line closes the current step: if cur already has a name it
                             // is stored and a fresh record is started. Keys that appear before
                             // the first NAME stay in cur and become part of the first step.
                             case "NAME":
                                {
                                    if (cur.Name != null)
                                    {
                                        current_InjectorTestDataList.Add(cur);                                            
                                        cur = new InjectorData.TestData();
                                    }
                                    data_1 = data_1.Trim();
                                    cur.Name = data_1;
                                    break;
                                }
                            case "INFO":
                                {
                                    // A blank value is stored as an empty string rather than left
                                    // null.
                                    if (data_1.Trim() == "" || data_1.Trim() == "´" )
                                    {
                                        cur.Info = "";
                                    }
                                    else
                                    {
                                        cur.Info = data_1.Trim();
                                    }
                                    break;
                                }
                            case "TIME":
                                {
                                    cur.TestTime = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "RPM":
                                {
                                    cur.MotorSpeed = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "SET_PRESSURE":
                                {
                                    cur.SettedPressure = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "MEASUREMENT":
                                {
                                    cur.Measurement = data_1;
                                    break;
                                }
                            case "TIME_ADJ":
                                {
                                    cur.AdjustingTime = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "TIME_MEAS":
                                {
                                    cur.MeasurementTime = Convert.ToInt32(data_1);
                                    break;
                                }
			               case "RESO5":
                                {
                                    // Float-valued keys go through Util.ConvParamValue, while
                                    // integer keys use Convert.
                                    cur.FlowDivisor = Util.ConvParamValue(data_1);
                                    break;
                                }
                            case "FLOW_NOMI":
                                {
                                    cur.NominalFlow = Util.ConvParamValue(data_1);
                                    break;
                                }
                            case "FLOWRANG":
                                {
                                    cur.FlowRange = Util.ConvParamValue(data_1);
                                    break;
                                }
                            // Writes both the direct and the plain nominal flow, so a later
                            // FLOW_NOMI line would overwrite only NominalFlow.
                            case ("DIRECT_FLOW_N"):
                                {
                                    cur.DirectNominalFlow = Util.ConvParamValue(data_1);
                                    cur.NominalFlow = Util.ConvParamValue(data_1);
                                    break;
                                }
                            // Writes both the direct and the plain range, on the same rule as
                            // DIRECT_FLOW_N.
                            case ("DIRECT_FLOWR"):
                                {
                                    cur.DirectFlowRange = Util.ConvParamValue(data_1);
                                    cur.FlowRange = Util.ConvParamValue(data_1);
                                    break;
                                }
                            case "INJ_RATE":
                                {
                                    cur.InjectionRate = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "CA_IN_RUSH_TIME":
                                {
                                    cur.InRushTime = Util.ConvParamValue(data_1);
                                    break;
                                }
                            case "CA_HOLD_TIME":
                                {
                                    cur.HoldTime = Util.ConvParamValue(data_1);
                                    break;
                                }
                            case "TOTAL_PULSE_TIME":
                                {
                                    cur.TotalPulseTime = Util.ConvParamValue(data_1);
                                    break;
                                }
                            case "CODING_FLOW_RANGE":
                                {
                                    cur.CodingFlowRange = Util.ConvParamValue(data_1);
                                    break;
                                 }
                            case "IAC_STEP_RATE":
                                {
                                    cur.MaxCorrection = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "CODE":
                                {
                                    cur.CodeField = data_1.Trim();
                                    break;

                                }
                            case "POSITION":
                                {
                                    cur.Position = Convert.ToInt32(data_1);
                                    break;
                                }
                            case "RESOLUTION":
                                {
                                    cur.Resolution = Util.ConvParamValue(data_1);
                                    break;
                                }
                            #endregion

                        }
                        
                    }                        
                }    
                // Stores the last step, which has no following NAME to flush it. If the file had
                // no NAME at all, this adds a nameless record that del removes later.
                current_InjectorTestDataList.Add(cur);
            }
            catch (Exception)
            {
               
                // Only marks the failure. data keeps the fields parsed so far and is still
                // published below with this marker in InjectorType.
                err = true;
                data.InjectorType = "TEST FALLITO";

            }

            // Points is computed before del prunes the list. Nameless rows do not affect it,
            // because calc_points skips empty names.
            data.Points = this.calc_points();
            current_InjectorData = data;
            // del runs after the header is published and changes the static list in place.
            del();
            return err;
        }

        /// <summary>
        /// Scans test names for the point count. A name that starts with an apostrophe and is
        /// exactly five characters, such as '100', has its quotes trimmed and is parsed, giving
        /// 100. With no such name the result is 2, and when several match, the last one that parses
        /// wins. A value that is not a number or exceeds 255, such as '300', is swallowed by the
        /// empty catch and leaves the previous value.
        /// </summary>
        private byte calc_points()
        {
            byte pts = (byte)2;
            foreach (InjectorData.TestData  data in current_InjectorTestDataList)
            {
                string str = data.Name;

                if (!string.IsNullOrEmpty(str) && str[0] == '\'')
                {
                    if (str.Length == 5)
                    {
                        str = str.Trim('\'');
                        try
                        {  
                            pts = Convert.ToByte(str);
                        }
                        catch { }
                    }
                }
                
            }
            return pts;
        }

        /// <summary>
        /// Prunes the static list in two passes: first steps with no name, then steps whose
        /// SettedPressure is -1.
        /// </summary>
        private void del()
        {
            //elimina linee inutili
            for (int i = 0; i < current_InjectorTestDataList.Count; i++)
            {
                InjectorData.TestData tes = current_InjectorTestDataList[i];
                if (tes.Name == null)
                {
                    // List.Remove compares the struct by value and removes the first equal entry.
                    // The i-- makes the loop recheck the slot that the next element shifts into.
                    current_InjectorTestDataList.Remove(tes);
                    i--;
                }
            }
            for (int i = 0; i < current_InjectorTestDataList.Count; i++)
            {
                InjectorData.TestData tes = current_InjectorTestDataList[i];
                // Uses the same remove-and-step-back pattern for the -1 pressure marker.
                if (tes.SettedPressure == -1)
                {
                    current_InjectorTestDataList.Remove(tes);
                    i--;
                }
            } 
        }

        /// <summary>
        /// XmlSerializer reads a ParamData document from the stream's current position and throws
        /// on malformed XML, which the callers catch.
        /// </summary>
        public ParamData DeserializeStreamParam(MemoryStream stream)
        {
            XmlSerializer mySerializer2 = new XmlSerializer(typeof(ParamData));
            return (ParamData)mySerializer2.Deserialize(stream);
        }


        /// <summary>
        /// Works like DeserializeStreamParam but for the ParamInj layout, which already holds an
        /// InjectorData and a test list.
        /// </summary>
        public ParamInj DeserializeStreamParam2(MemoryStream stream)
        {
            XmlSerializer mySerializer2 = new XmlSerializer(typeof(ParamInj));
            return (ParamInj)mySerializer2.Deserialize(stream);
        }

        /// <summary>
        /// Reads a ciphered ParamData XML file and maps it into the text layout's shapes.
        /// StreamCipher rewrites the file into memory, XmlSerializer builds ParamData, and the
        /// header fields and each TestData are copied or translated into the holders. Cipher and
        /// deserialization failures only set err, so mapping then runs on whatever paramData holds.
        /// A missing file returns false with both holders empty. No pruning or point derivation is
        /// applied.
        /// </summary>
        public bool ReadFileXMLPiezo(string filename, int offset)
        {
            bool err = false;
            // data is published after the try, so a failure still stores the fields mapped before
            // it, tagged TEST FALLITO in InjectorType.
            InjectorData data = new InjectorData();               
            ParamDataInj.current_InjectorData = new InjectorData();
            current_InjectorTestDataList = new List<InjectorData.TestData>();     
            try
            {
                if (File.Exists(filename))
                {
                    InjectorData.TestData cur;
                    cur = new InjectorData.TestData();
                    StreamCipher dec = new StreamCipher(offset);
                    FileStream stream_file = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    MemoryStream stream = new MemoryStream();
                    try
                    {
                        dec.RewriteTextEntry(stream_file, stream);
                    }
                    catch (Exception)
                    {
                        err = true;
                    }

                    // Starts from an empty ParamData so that the mapping below has an object even
                    // when deserialization fails.
                    ParamData paramData = new ParamData();
                    try
                    {
                        paramData = DeserializeStreamParam(stream);
                    }
                    catch (Exception)
                    {
                        err = true;
                    }
                    data.InjectorCode = paramData.Injname;
                    data.NewPulseFileName = paramData.NewProfile;
                    data.Release = paramData.DataParam;
                    data.Model = paramData.Model;
                    data.PulseFileName = paramData.Profile;
                    data.Manufacturer = paramData.Manufacturer;
                    data.Points = (byte)paramData.Points;
                    // Only kit code 5 sets G3P_Kit, to NO; every other code leaves it null.
                    if ((int)paramData.RequiredKit == 5)
                    {
                        data.G3P_Kit = "NO";
                    }
                    data.QR_SubscriptionNeeded = paramData.SubscriptionNeeded;

                    // Only InjType 0 and 4 get labels; any other value leaves InjectorType null.
                    if ((byte)paramData.InjType == 0)
                    {
                        data.InjectorType = "NORMAL INJECTOR";
                    }
                    else if ((byte)paramData.InjType == 4)
                    {
                        data.InjectorType = "PIEZO INJECTOR";
                    }

                    // Each coding type fixes the code length; for example, TYPE 2 gives 9
                    // characters. NO_CODING and any unlisted type leave NumberOfCodeChars at 0.
                    EncodingType tmpvar = paramData.CodeType;
                    if (tmpvar == EncodingType.NO_CODING)
                    {
                        data.CodeType = "NO CODING";
                    }
                    else if (tmpvar == EncodingType.TYPE_0)
                    {
                        data.CodeType = "TYPE 0";
                        data.NumberOfCodeChars = 11;
                    }
                    else if (tmpvar == EncodingType.TYPE_1)
                    {
                        data.CodeType = "TYPE 1";
                        data.NumberOfCodeChars = 8;
                    }
                    else if (tmpvar == EncodingType.TYPE_2)
                    {
                        data.CodeType = "TYPE 2";
                        data.NumberOfCodeChars = 9;
                    }
                    else if (tmpvar == EncodingType.TYPE_3)
                    {
                        data.CodeType = "TYPE 3";
                        data.NumberOfCodeChars = 10;
                    }
                    else if (tmpvar == EncodingType.TYPE_4)
                    {
                        data.CodeType = "TYPE 4";
                        data.NumberOfCodeChars = 11;
                    }
                    else if (tmpvar == EncodingType.TYPE_5)
                    {
                        data.CodeType = "TYPE 5";
                        data.NumberOfCodeChars = 9;
                    }
                    else if (tmpvar == EncodingType.TYPE_6)
                    {
                        data.CodeType = "TYPE 6";
                        data.NumberOfCodeChars = 12;
                    }
                    else if (tmpvar == EncodingType.TYPE_7)
                    {
                        data.CodeType = "TYPE 7";
                        data.NumberOfCodeChars = 12;
                    }
                    data.ResponseTime = paramData.ResponseTime;
                    data.N1 = paramData.Note1;
                    data.N2 = paramData.Note2;
                    data.N3 = paramData.Note3;
                    data.N4 = paramData.Note4;
                    data.N5 = paramData.Note5;
                    data.N6 = paramData.Note6;
                    data.N7 = paramData.Note7;
                    data.N8 = paramData.Note8;
                    data.N9 = paramData.Note9;
                    data.N10 = paramData.Note10;
                    data.TestForResponseTime = paramData.TestForResponseTime;
                    data.MaxRequiredPressure = paramData.MaxRequiredPressure;
                    data.IsaVLP = paramData.IsaVlp;
                    data.IsaVMP = paramData.IsaVmp;
                    data.CharsMap = paramData.CharsMap;
                    data.IsaVNP = paramData.IsaVnp;
                    data.CheckSum_M = paramData.Checksum_M;
                    // The numeric calibration id is stored as its decimal text.
                    data.Calibration_Id = paramData.Calibration_Id.ToString();
                    data.K_Coefficient = paramData.K_Coefficient;
                    data.IsaV = paramData.IsaVolume;
                    data.ImageFileName = paramData.ImageFileName;
                    data.IsaL = paramData.IsaLow;
                    data.NominalClass = (byte)paramData.NominalClass;

                    // Each TestData becomes one step. cur is added to the list and then replaced,
                    // so records never share values.
                    foreach (TestData testparam in paramData.ListTestData)
                    {
                        cur.Info = testparam.NameTest;
                        // A TP that already contains a slash or backslash becomes the name as is,
                        // with Info cleared. Otherwise the name is TP, a backslash and NameTest,
                        // so TP A and NameTest B give A\B.
                        if ((testparam.TP.Contains(@"\")) || (testparam.TP.Contains("/")))
                        {
                            cur.Info = "";
                            cur.Name = testparam.TP;
                        }
                        else
                        {
                            cur.Name = testparam.TP + @"\" + cur.Info;
                        }
                        // TestTime gets the adjusting time, and TimeMeas goes only to
                        // MeasurementTime.
                        cur.TestTime = testparam.TimeAdj;
                        cur.AdjustingTime = testparam.TimeAdj;
                        cur.MeasurementTime = testparam.TimeMeas;

                        // Measurement code 1 maps to COMPENSATION, 4 to INSTANTANEOUS, and any
                        // other value to TOTAL FLOW.
                        if ((byte)testparam.Measurement == 1)
                        {
                            cur.Measurement = "COMPENSATION";
                        }
                        else if ((byte)testparam.Measurement == 4)
                        {
                            cur.Measurement = "INSTANTANEOUS";
                        }
                        else
                        {
                            cur.Measurement = "TOTAL FLOW";
                        }
                        
                        // The codes 0, 1, 4, 5, 6 and 9–13 map to labels. Any other code, such as
                        // 2, 3, 7 or 8, leaves CodeField null.
                        if ((int)testparam.CodeField == 0)
                        {
                            cur.CodeField = "TABLE";
                        }
                        else if ((int)testparam.CodeField == 4)
                        {
                            cur.CodeField = "OPTIMAL";                        
                        }
                        else if ((int)testparam.CodeField == 5)
                        {
                            cur.CodeField = "OPTIMAL 1500";
                        }
                        else if ((int)testparam.CodeField == 6)
                        {
                            cur.CodeField = "FLT 4X";
                        }
                        else if ((int)testparam.CodeField == 1)
                        {
                            cur.CodeField = "FLT 2X";
                        }
                        else if ((int)testparam.CodeField == 9)
                        {
                            cur.CodeField = "NORMALIZED";
                        }
                        else if ((int)testparam.CodeField == 11)
                        {
                            cur.CodeField = "PIEZO 100%";
                        }
                        else if ((int)testparam.CodeField == 10)
                        {
                            cur.CodeField = "PIEZO 50%";
                        }
                        else if ((int)testparam.CodeField == 12)
                        {
                            cur.CodeField = "ZERO OFFSET";
                        }
                        else if ((int)testparam.CodeField == 13)
                        {
                            cur.CodeField = "FLITE DI PIEZO";
                        }
                        cur.MotorSpeed = testparam.RPM;
                        cur.MaxCorrection = testparam.MaxCorrection;
                        cur.Resolution = testparam.Resolution;
                        cur.SettedPressure = testparam.Pressure;
                        cur.DirectNominalFlow = testparam.Target;
                        cur.InjectionRate = testparam.InjectionRate;
                        cur.DirectFlowRange = testparam.Tolerance;
                        cur.FlowRange = testparam.Tolerance;
                        cur.TotalPulseTime = testparam.Pulse;
                        cur.Position = testparam.Position;
                        // This is float division: a rate of 1000 gives 36, and a rate of 0 gives
                        // positive infinity instead of throwing.
                        cur.FlowDivisor = 36000f / testparam.InjectionRate;
                        cur.CodingFlowRange = testparam.CodingFlowRange;
                        // NominalFlow and DirectNominalFlow both take Target, as FlowRange and
                        // DirectFlowRange both take Tolerance. This matches the text layout, where
                        // the direct keys fill both fields.
                        cur.NominalFlow = testparam.Target;
                        cur.Pulser_HV = testparam.Pulser_HV;

                        current_InjectorTestDataList.Add(cur);
                        cur = new InjectorData.TestData();
                    }

                }

            }
            catch (Exception)
            {
                // An exception anywhere in reading or mapping lands here. Inner failures will
                // already have set err.
                err = true;
                data.InjectorType = "TEST FALLITO";

            }

            ParamDataInj.current_InjectorData = data;
            return err;
        }

        /// <summary>
        /// Reads a plain ParamData XML file through Util.DeserializeFileObject and maps it much as
        /// ReadFileXMLPiezo does. Several header fields get fixed values instead of file values,
        /// and a slash in TP forces INSTANTANEOUS. Deserialization errors are not caught locally,
        /// so they reach the outer catch and mark InjectorType TEST FALLITO. A missing file returns
        /// false with empty holders.
        /// </summary>
        public bool ReadFileXML(string filename)
        {
            bool err = false;
            InjectorData data = new InjectorData();
            ParamDataInj.current_InjectorData = new InjectorData();
            current_InjectorTestDataList = new List<InjectorData.TestData>();
            try
            {              
                if (File.Exists(filename))
                {
                    InjectorData.TestData cur;
                    cur = new InjectorData.TestData();               
                    ParamData paramData = new ParamData();
                    paramData = (ParamData)Util.DeserializeFileObject<ParamData>(filename);

                    data.InjectorCode = paramData.Injname;
                    // Both pulse file names come from Profile; NewProfile is not read in this
                    // path.
                    data.NewPulseFileName = paramData.Profile;
                    data.Release = paramData.DataParam;
                    data.Model = paramData.Model;
                    data.PulseFileName = paramData.Profile;
                    data.Points = (byte)paramData.Points;
                    data.Manufacturer = paramData.Manufacturer;
                    data.Manufacturer = "UNKNOWN";
                    if ((int)paramData.RequiredKit == 5)
                    {
                        data.G3P_Kit = "NO";
                    }
                    data.QR_SubscriptionNeeded = paramData.SubscriptionNeeded;

                    if ((byte)paramData.InjType == 0)
                    {
                        data.InjectorType = "NORMAL INJECTOR";
                    }
                    else if ((byte)paramData.InjType == 4)
                    {
                        data.InjectorType = "PIEZO INJECTOR";
                    }

                    // This path writes a fixed CodeType of IACKTF and leaves NumberOfCodeChars at
                    // 0, so no length is derived from the coding type.
                    data.CodeType = "IACKTF";
                    data.IsaVMP = paramData.IsaVmp;
                    data.IsaVNP = paramData.IsaVnp;                                      
                    data.N10 = paramData.Note10;
                    data.IsaL = paramData.IsaLow;                   
                    data.CharsMap = paramData.CharsMap;
                    data.N1 = paramData.Note1;                   
                    data.IsaV = paramData.IsaVolume;
                    data.IsaVLP = paramData.IsaVlp;                   
                    data.K_Coefficient = paramData.K_Coefficient;
                    data.CheckSum_M = paramData.Checksum_M;
                    data.N2 = paramData.Note2;
                    data.N3 = paramData.Note3;
                    data.N8 = paramData.Note8;
                    data.N9 = paramData.Note9;
                    data.CodeType = "IACKTF";
                    data.ResponseTime = paramData.ResponseTime;
                    data.ResponseTime = 121;
                    data.TestForResponseTime = paramData.TestForResponseTime;
                    int tt = paramData.Calibration_Id;
                    data.Calibration_Id = tt.ToString();
                    data.NominalClass = (byte)paramData.NominalClass;
                    // This is the only reader that sets OLD_CODICE; the text and ciphered
                    // ParamData readers leave it null.
                    data.OLD_CODICE = "Y";
                    data.ImageFileName = paramData.ImageFileName;
                    data.N6 = paramData.Note6;
                    data.N7 = paramData.Note7;
                    data.N4 = paramData.Note4;
                    data.N5 = paramData.Note5;
                    data.TestForResponseTime = "YES";
                    data.MaxRequiredPressure = paramData.MaxRequiredPressure;
                   
                    // Applies the same per-step mapping as ReadFileXMLPiezo, including the TP
                    // naming rule and the 36000 / InjectionRate divisor.
                    foreach (TestData testparam in paramData.ListTestData)
                    {
                        cur.Info = testparam.NameTest;
                        if ((testparam.TP.Contains("/")) || (testparam.TP.Contains("\\")))
                        {
                            cur.Info = "";
                            cur.Name = testparam.TP;
                        }
                        else
                        {
                            cur.Name = testparam.TP + "\\" + cur.Info;
                        }

                        cur.AdjustingTime = testparam.TimeAdj;
                        cur.MeasurementTime = testparam.TimeMeas;
                        cur.TestTime = testparam.TimeAdj;
                        if ((byte)testparam.Measurement == 1)
                        {
                            cur.Measurement = "COMPENSATION";
                        }
                        else if ((byte)testparam.Measurement == 4)
                        {
                            cur.Measurement = "INSTANTANEOUS";
                        }
                        else
                        {
                            cur.Measurement = "TOTAL FLOW";
                        }


                        // A slash in TP overrides the measurement code and forces INSTANTANEOUS; a
                        // backslash alone does not.
                        if (testparam.TP.Contains("/"))
                        { cur.Measurement = "INSTANTANEOUS"; }

                        if ((int)testparam.CodeField == 0)
                        {
                            cur.CodeField = "TABLE";
                        }
                        else if ((int)testparam.CodeField == 4)
                        {
                            cur.CodeField = "OPTIMAL";
                        }
                        else if ((int)testparam.CodeField == 5)
                        {
                            cur.CodeField = "OPTIMAL 1500";
                        }
                        else if ((int)testparam.CodeField == 6)
                        {
                            cur.CodeField = "FLT 4X";
                        }
                        else if ((int)testparam.CodeField == 1)
                        {
                            cur.CodeField = "FLT 2X";
                        }
                        else if ((int)testparam.CodeField == 9)
                        {
                            cur.CodeField = "NORMALIZED";
                        }
                        else if ((int)testparam.CodeField == 11)
                        {
                            cur.CodeField = "PIEZO 100%";
                        }
                        else if ((int)testparam.CodeField == 10)
                        {
                            cur.CodeField = "PIEZO 50%";
                        }
                        else if ((int)testparam.CodeField == 12)
                        {
                            cur.CodeField = "ZERO OFFSET";
                        }
                        else if ((int)testparam.CodeField == 13)
                        {
                            cur.CodeField = "FLITE DI PIEZO";
                        }
                        cur.MotorSpeed = testparam.RPM;
                        cur.DirectNominalFlow = testparam.Target;                      
                        cur.InjectionRate = testparam.InjectionRate;                        
                        cur.DirectFlowRange = testparam.Tolerance;                       
                        cur.FlowRange = testparam.Tolerance;                        
                        cur.TotalPulseTime = testparam.Pulse;                        
                        cur.Position = testparam.Position;                        
                        cur.FlowDivisor = 36000f / testparam.InjectionRate;
                        cur.SettedPressure = testparam.Pressure;                        
                        cur.CodingFlowRange = testparam.CodingFlowRange;
                        cur.NominalFlow = testparam.Target;                        
                        cur.Pulser_HV = testparam.Pulser_HV;
                        cur.MaxCorrection = testparam.MaxCorrection;
                        cur.Resolution = testparam.Resolution;                        
                        current_InjectorTestDataList.Add(cur);                       
                        cur = new InjectorData.TestData();                       

                    }
                }
            }

            catch (Exception)
            {
                err = true;
                data.InjectorType = "TEST FALLITO";
            }
            // Published even after a failure, carrying whatever was mapped plus the TEST FALLITO
            // marker.
            ParamDataInj.current_InjectorData = data;
            return err;
        }

        /// <summary>
        /// Reads a ciphered ParamInj XML file whose content already matches the two holders, so no
        /// mapping is done and the deserialized header and list are assigned directly. If
        /// deserialization fails, the holders keep the empty values set at the start. A missing
        /// file returns false.
        /// </summary>
        public bool ReadFileXMLNew(string filename, int offset)
        {
            bool err = false;
            ParamDataInj.current_InjectorData = new InjectorData();
            current_InjectorTestDataList = new List<InjectorData.TestData>();
            try
            {
                if (File.Exists(filename))
                {
                    StreamCipher dec = new StreamCipher(offset);
                    FileStream stream_file = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    MemoryStream stream = new MemoryStream();
                    try
                    {
                        // A cipher failure only sets err, and deserialization is still attempted
                        // on whatever the memory stream holds.
                        dec.RewriteTextEntry(stream_file, stream);
                    }
                    catch (Exception)
                    {
                        err = true;
                    }
                    ParamInj paramInj = new ParamInj();

                    try
                    {

                        // The holders are assigned only after deserialization returns, so a
                        // failure leaves both at their reset values rather than one of them
                        // updated.
                        paramInj = DeserializeStreamParam2(stream);
                        current_InjectorData = paramInj.injectorData;
                        current_InjectorTestDataList = paramInj.InjectorTestDataList;


                    }
                    catch (Exception)
                    {
                        err = true;
                    }
                }
            }
            catch (Exception)
            {
                err = true;
            }
            return err;
        }

        /// <summary>
        /// Plain-file counterpart of ReadFileXMLNew. Util.DeserializeFileObject reads the ParamInj
        /// file, CharsMap is overwritten, and both holders are replaced. Any failure leaves the
        /// reset holders and returns true.
        /// </summary>
        public bool ReadFileXMLOpen(string filename)
        {
            bool err = false;
            ParamDataInj.current_InjectorData = new InjectorData();
            current_InjectorTestDataList = new List<InjectorData.TestData>();

            try
            {
                
                if (File.Exists(filename))
                {
                    ParamInj paramInj = new ParamInj();

                    try
                    {
                        paramInj = (ParamInj)Util.DeserializeFileObject<ParamInj>(filename);
                        // Every file read here ends with CharsMap set to TESTTOOL, whatever it
                        // contained. The value is set on paramInj before its header is copied into
                        // the static holder.
                        paramInj.injectorData.CharsMap = "TESTTOOL";
                        current_InjectorData = paramInj.injectorData;
                        current_InjectorTestDataList = paramInj.InjectorTestDataList;

                    }
                    catch (Exception)
                    {
                        err = true;
                    }
                }
            }
            catch (Exception)
            {
                err = true;
            }
            return err;
        }
    }

    
}
