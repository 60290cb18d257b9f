/*
 * Records test results into the open report and assigns new injector codes through CivClient.
 * ProcessCodeAssignment drives the flow: it decrypts a calibration-family file, points CivClient
 * at the board's address, and then takes one of two routes. With use_new set, it sends previously
 * stored target data and writes the returned code into Form1.datiiniettore and the label.
 * Otherwise it sends the old code, saves the server's last target as an encrypted file for later
 * runs, and writes a plain-text log. For some answers, the request is stored as an encrypted file
 * under pathPending.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using log4net;
using CryptoLib;
using log4net.Appender;

namespace ZALVOTRA
{
	public partial class FormTestIniettore : Form
	{
        /// <summary>
        /// Adds the test settings and the measured result for one point to currentReport. It reads
        /// them from Form1.datitest at the current injector and test indices. Nothing happens when
        /// no report is open, and any exception is discarded, so a reporting failure never reaches
        /// the caller.
        /// </summary>
        public void UpdateOnLocalDB(byte point, string result)
        {
            try
            {
                if (currentReport != null)
                {
                    // The fifth argument is the threshold band width (sogliamax - sogliamin)
                    // divided by a table constant.
                    currentReport.AddTestData(point, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, (int)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow, (sogliamax - sogliamin) / ConstantTable.GetFloat(34), Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime);
                    currentReport.AddResult(point, Form1.FLUSSO_INJ, ConstantTable.GetFloat(8), result, (float)Math.Round(Form1.T1_ATTUALE, ConstantTable.GetInt(4)));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same as the overload above, except the correction value is passed through to AddResult.
        /// </summary>
        public void UpdateOnLocalDB(byte point, string result, float correction)
        {
            try
            {
                if (currentReport != null)
                {
                    currentReport.AddTestData(point, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure, (int)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow, (sogliamax - sogliamin) / ConstantTable.GetFloat(34), Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].CodingFlowRange, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].MeasurementTime);
                    currentReport.AddResult(point, Form1.FLUSSO_INJ, ConstantTable.GetFloat(8), result, (float)Math.Round(Form1.T1_ATTUALE, ConstantTable.GetInt(4)), correction);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// PerformClick raises the start button's Click event, so this runs the same handler as a
        /// user click.
        /// </summary>
        void ClickStartButton()
        {
            button_START_TEST.PerformClick();
        }
        /// <summary>
        /// Returns the name unchanged unless it differs from two table strings and contains a third
        /// one. In that case it returns a substring whose start and length come from table
        /// constants, and Substring throws if the name is too short.
        /// </summary>
        public string GetNomeTest(string nometest)
        {
            string fs = nometest;
            if (nometest != StringTable.GetString(46910) && nometest != StringTable.GetString(46925) && nometest.Contains(StringTable.GetString(46938)))
            {
                fs = nometest.Substring(ConstantTable.GetInt(2), ConstantTable.GetInt(5));
            }

            return fs;
        }

        /// <summary>
        /// b indexes Form1.datiiniettore and TEMPO_RISPOSTA_RILEVATO. Only injectors whose CodeType
        /// equals a specific table string are processed; any other type returns at once.
        /// </summary>
        void ProcessCodeAssignment(bool use_new, byte b)
		{
			string fp = "";
			civfam fplic = default(civfam);
			if (Form1.datiiniettore[b].CodeType != StringTable.GetString(46940))
			{
				return;
			}
			// bv decides whether to go on; each failure below overwrites it from a different table
			// constant.
			bool bv = ((byte)ConstantTable.GetInt(4) != 0);
			fp = GetCalibrationFile();
			if (fp != "")
			{
				fplic = default(civfam);
				try
				{
					// The calibration file is stored encrypted, so it is decrypted before
					// deserializing; on failure fplic keeps its default value and only the log
					// records why.
					fplic = (civfam)Util.DeserializeObject<civfam>(CryptoHelper.Decrypt(File.ReadAllText(fp)));
				}
				catch (Exception v)
				{
					AppLog.LogError(StringTable.GetString(46942) + v.Message);
					bv = ((byte)ConstantTable.GetInt(2) != 0);
				}
			}
			else
			{
				MessageBox.Show(StringTable.GetString(46954), StringTable.GetString(46997), (MessageBoxButtons)ConstantTable.GetInt(2), (MessageBoxIcon)ConstantTable.GetInt(66));
				bv = ((byte)ConstantTable.GetInt(2) != 0);
			}
			if (!bv)
			{
				return;
			}
			// The server endpoint comes from the board settings; if CivClient rejects it, the user
			// is told and nothing is sent.
			if (!CivClient.TrySetServer(FormTaraturaScheda.current_boardSetting.ip_addr, FormTaraturaScheda.current_boardSetting.port))
			{
				MessageBox.Show(StringTable.GetString(46749));
				return;
			}
			// The measured response time for this injector goes with every server request and
			// every saved file.
			int rt = TEMPO_RISPOSTA_RILEVATO[b];
			if (use_new)
			{
				// The stored target file is found by the code in ParamDataInj.current_InjectorData
				// plus a table suffix.
				string trgFile = pathTrg + ParamDataInj.current_InjectorData.InjectorCode + StringTable.GetString(47003);
				trgdata datatrg = default(trgdata);
				bv = ((byte)ConstantTable.GetInt(4) != 0);
				try
				{
					datatrg = (trgdata)Util.DeserializeObject<trgdata>(CryptoHelper.Decrypt(File.ReadAllText(trgFile)));
				}
				catch (Exception ex)
				{
					AppLog.LogError(StringTable.GetString(47009) + ex.Message);
					bv = ((byte)ConstantTable.GetInt(2) != 0);
				}
				if (!bv)
				{
					MessageBox.Show(StringTable.GetString(46612), StringTable.GetString(46997), (MessageBoxButtons)ConstantTable.GetInt(2), (MessageBoxIcon)ConstantTable.GetInt(66));
					return;
				}
				// On success, the returned code is written to both the injector data and the
				// on-screen label.
				c_result res = CivClient.SendTargetCommand(Form1.SERIAL, datatrg, data_points, fplic, rt);
				if (res.result)
				{
					Form1.datiiniettore[b].CODICE = res.code;
					label_newcode.Text = res.code;
					return;
				}
				// The two reason checks run in order, and each maps a failure reason to a fixed
				// placeholder code.
				if (res.reason == ConstantTable.GetInt(104))
				{
					Form1.datiiniettore[b].CODICE = StringTable.GetString(47026);
					label_newcode.Text = StringTable.GetString(47026);
					return;
				}
				if (res.reason == ConstantTable.GetInt(4))
				{
					Form1.datiiniettore[b].CODICE = StringTable.GetString(47059);
					label_newcode.Text = StringTable.GetString(47059);
					return;
				}
				// For this answer, the whole request is saved as a pending file and the user is
				// warned.
				if (res.code == StringTable.GetString(47099))
				{
					SaveCodeDataFile(Form1.SERIAL, datatrg, data_points, fplic, rt, Form1.datiiniettore[b].InjectorCode);
					MessageBox.Show(StringTable.GetString(46595), StringTable.GetString(46997), (MessageBoxButtons)ConstantTable.GetInt(2), (MessageBoxIcon)ConstantTable.GetInt(66));
				}
				// This route returns here, so WriteLogFile runs only for the old-code route.
				return;
			}
			// The old-code route sends the previous code and compares the answer with three table
			// strings; any other answer shows no message.
			string answer = CivClient.SendInjection(Form1.SERIAL, Form1.datiiniettore[b].OLD_CODICE, fplic, data_points, rt);
			if (answer == StringTable.GetString(46651))
			{
				// The server's last target is encrypted and saved under the injector code, the
				// same path pattern a later use_new run reads from.
				trgdata lastTarget = CivClient.GetLastTarget();
				try
				{
					string fs = Util.SerializeObject(lastTarget);
					string trgFile = pathTrg + Form1.datiiniettore[b].InjectorCode + StringTable.GetString(47003);
					fs = CryptoHelper.Encrypt(fs);
					File.WriteAllText(trgFile, fs);
					MessageBox.Show(StringTable.GetString(46652), StringTable.GetString(46672), (MessageBoxButtons)ConstantTable.GetInt(2), (MessageBoxIcon)ConstantTable.GetInt(3));
				}
				catch (Exception)
				{
					MessageBox.Show(StringTable.GetString(46684), StringTable.GetString(46997), (MessageBoxButtons)ConstantTable.GetInt(2), (MessageBoxIcon)ConstantTable.GetInt(66));
				}
			}
			else if (answer == StringTable.GetString(47099))
			{
				SaveTrgDataFile(Form1.SERIAL, Form1.datiiniettore[b].OLD_CODICE, fplic, data_points, Form1.datiiniettore[b].InjectorCode, rt);
				MessageBox.Show(StringTable.GetString(46595), StringTable.GetString(46997), (MessageBoxButtons)ConstantTable.GetInt(2), (MessageBoxIcon)ConstantTable.GetInt(66));
			}
			else if (answer == StringTable.GetString(46712))
			{
				MessageBox.Show(StringTable.GetString(46717), StringTable.GetString(46997), (MessageBoxButtons)ConstantTable.GetInt(2), (MessageBoxIcon)ConstantTable.GetInt(66));
			}
			// The log is written whatever the answer was.
			WriteLogFile(Form1.SERIAL, Form1.datiiniettore[b].OLD_CODICE, fplic, data_points, Form1.datiiniettore[b].InjectorCode, rt);
		}

        /// <summary>
        /// Keeps every step-th data point, with the step read from the constant table, and copies
        /// only Qinj, press and ET. The subset, the serial, the target data, the family data and
        /// the response time are then serialized, encrypted and written to pathPending. The oldCode
        /// argument goes into the file name.
        /// </summary>
        private void SaveCodeDataFile(string serial, trgdata datatrg, civdata[] datapoints, civfam civfam_data, int rt, string oldCode)
        {
            string s = "";
            List<civdata> pdlt = new List<civdata>();
            for (int h = 0; h < datapoints.Length; h += ConstantTable.GetInt(4))
            {
                var p = new civdata();
                p.Qinj = datapoints[h].Qinj;
                p.press = datapoints[h].press;
                p.ET = datapoints[h].ET;
                pdlt.Add(p);
            }
            GenCodeData newCodeData = new GenCodeData();
            newCodeData.serial = serial;
            newCodeData.civfam_data = civfam_data;
            newCodeData.datatrg = datatrg;
            newCodeData.datapoints = pdlt;
            newCodeData.rt = rt;
            s = Util.SerializeObject(newCodeData);
            s = CryptoHelper.Encrypt(s);
            // The name is prefix, code, current time in a table format, then suffix. Two calls
            // with the same formatted time overwrite each other, since WriteAllText replaces an
            // existing file.
            string stc2 = pathPending +
                          StringTable.GetString(46780) +
                          oldCode +
                          DateTime.Now.ToString(StringTable.GetString(46792)) +
                          StringTable.GetString(46809);
            File.WriteAllText(stc2, s);
        }

        /// <summary>
        /// Same sampling and encryption as SaveCodeDataFile. This file records the original code
        /// instead of target data, and its name is built from the newInjectorCode argument with
        /// different table prefix, time format and suffix.
        /// </summary>
        private void SaveTrgDataFile(string serial, string oldCode, civfam civfam_data, civdata[] datapoints, string newInjectorCode, int rt)
        {
            string s = "";
            List<civdata> pdlt = new List<civdata>();
            for (int h = 0; h < datapoints.Length; h += ConstantTable.GetInt(4))
            {
                var p = new civdata();
                p.Qinj = datapoints[h].Qinj;
                p.press = datapoints[h].press;
                p.ET = datapoints[h].ET;
                pdlt.Add(p);
            }
            GenTrgData kggd = new GenTrgData();
            kggd.serial = serial;
            kggd.or_code = oldCode;
            kggd.civfam_data = civfam_data;
            kggd.rt = rt;
            kggd.datapoints = pdlt;
            s = Util.SerializeObject(kggd);
            s = CryptoHelper.Encrypt(s);
            string kstc1 = pathPending +
                           StringTable.GetString(46812) +
                           newInjectorCode +
                           DateTime.Now.ToString(StringTable.GetString(46825)) +
                           StringTable.GetString(46838);
            File.WriteAllText(kstc1, s);
        }

        /// <summary>
        /// Writes an unencrypted text log to pathTrg. It has header lines for serial, codes and
        /// response time, then one line per sampled point with press, ET and Qinj separated by a
        /// table string. Errors are reported through Form1.PrintLogError and not rethrown.
        /// </summary>
        private void WriteLogFile(string serial, string oldCode, civfam civfam_data, civdata[] datapoints, string newInjectorCode, int rt)
        {
            int kh;
            try
            {
                // The StreamWriter path constructor creates the file or overwrites an existing
                // one.
                StreamWriter sw = new StreamWriter(pathTrg + 
					StringTable.GetString(46845) +
					ParamDataInj.current_InjectorData.InjectorCode + 
					StringTable.GetString(45312) +
					DateTime.Now.ToString(StringTable.GetString(45314)) +
					StringTable.GetString(45331));
                sw.WriteLine(StringTable.GetString(45351) + serial);
                sw.WriteLine(StringTable.GetString(45384) + newInjectorCode);
                sw.WriteLine(StringTable.GetString(45400) + oldCode);
                sw.WriteLine(StringTable.GetString(45334) + rt.ToString());
                sw.WriteLine("");
                sw.WriteLine(StringTable.GetString(45358));
                // Sampling here starts at an index from one table constant and advances by
                // another, so the points logged need not match those in the pending files.
                for (kh = ConstantTable.GetInt(2); kh < datapoints.Length; kh += ConstantTable.GetInt(4))
                {
                    sw.Write(datapoints[kh].press.ToString() + StringTable.GetString(45416));
                    sw.Write(datapoints[kh].ET.ToString() + StringTable.GetString(45416));
                    sw.Write(datapoints[kh].Qinj.ToString() + StringTable.GetString(45416));
                    sw.WriteLine("");
                }

                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                Form1.PrintLogError(StringTable.GetString(45418) + ex.Message);
            }
        }

        /// <summary>
        /// True only when the manufacturer (compared upper-cased) and the code type match table
        /// strings, and the encoding checkbox tied to position h is checked. Six positions each map
        /// to one checkbox through table constants, and any other h gives false.
        /// </summary>
        private bool IsInjectorSelected(byte h)
        {
            bool fo = (Form1.datiiniettore[h].Manufacturer.ToUpper() == StringTable.GetString(45443) &&
                       Form1.datiiniettore[h].CodeType == StringTable.GetString(45448))
                      && ((h == ConstantTable.GetInt(4) && EncodingCheckBox4.Checked) || (h == ConstantTable.GetInt(1) && EncodingCheckBox3.Checked) ||
                          (h == ConstantTable.GetInt(5) &&
                           EncodingCheckBox5.Checked) ||
                          (h == ConstantTable.GetInt(6) && EncodingCheckBox2.Checked) || (h == ConstantTable.GetInt(7) && EncodingCheckBox1.Checked) ||
                          (h == ConstantTable.GetInt(8) && EncodingCheckBox6.Checked));

            return fo;
        }
    }
}
