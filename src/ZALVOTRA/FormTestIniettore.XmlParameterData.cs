/*
 * Fills the shared static injector tables in Form1 from parsed parameter data, keeps Form1's
 * coding counters, and reads custom test definitions from a colon-separated text file.
 * LoadInjectorData first blanks the injector records and the test rows of slot 0. It then copies
 * ParamDataInj.current_InjectorData and current_InjectorTestDataList into slot 0 and sets
 * Form1.INVALID_PAR from a serial check. CountCodesByManufacturer reads the record picked by
 * INIETTORE_DA_TESTARE, so its result depends on what was loaded there beforehand.
 * ImportCustomTests writes into Form1.customdatitest row by row as it reads, without clearing the
 * table first.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Text;
using System.Windows.Forms;
using log4net;
using ZALVOTRA.Properties;

namespace ZALVOTRA
{
	public partial class FormTestIniettore : Form
	{
		/// <summary>
		/// Rebuilds slot 0 of Form1.datiiniettore and row set 0 of Form1.datitest from the current
		/// ParamDataInj data. Blanking everything first means a field the new data leaves unset
		/// never keeps a value from an earlier injector. Callers read Form1.INVALID_PAR afterwards
		/// to see whether the loaded serial was accepted.
		/// </summary>
		private void LoadInjectorData()
		{
			Form1.DATIINIETTORE[] injectors = Form1.datiiniettore;
			// Clears slots 0 through 6, not only slot 0, so every record in that range starts
			// empty even though only slot 0 is refilled below.
			for (int i = 0; i < 7; i++)
			{
				// A ref local to the array slot, so each assignment changes the element stored in
				// the array rather than a local copy of it.
				ref Form1.DATIINIETTORE injector = ref injectors[i];
				injector.Calibration_Id = "";
				injector.CharsMap = "";
				injector.CheckSum_M = 0;
				injector.CODICE = "";
				injector.CodeType = "";
				injector.estensione_parametro = "";
				injector.G3P_Kit = "";
				injector.Manufacturer = "";
				injector.MaxRequiredPressure = 0;
				injector.MaxInRushTime = 0.0F;
				injector.Model = "";
				injector.N10 = "";
				injector.N1 = "";
				injector.N2 = "";
				injector.N3 = "";
				injector.N4 = "";
				injector.N5 = "";
				injector.N6 = "";
				injector.N7 = "";
				injector.N8 = "";
				injector.N9 = "";
				injector.NewPulseFileName = "";
				injector.NominalClass = 0;
				injector.NumberOfCodeChars = 0;
				injector.IsaVMP = "";
				injector.IsaVNP = "";
				injector.K_Coefficient = 0;
				injector.OLD_CODICE = "";
				injector.family = "";
				injector.HighVoltage = 0.0F;
				injector.HoldLevel = 0.0F;
				injector.ImageFileName = "";
				injector.SlopeDown = 0.0F;
				injector.SlopeUp = 0.0F;
				injector.SN = "";
				injector.InjectorCode = "";
				injector.InjectorType = "";
				injector.InRushLevel = 0.0F;
				injector.OnTime = 0.0F;
				injector.OffTime = 0.0F;
				injector.Release = "";
				injector.ResponseTime = 0;
				injector.Serial = "";
				injector.TestForResponseTime = "";
				injector.Points = 0;
				injector.PulseFileName = "";
				injector.QR_SubscriptionNeeded = "";
				injector.IsaL = "";
				injector.IsaV = "";
				injector.IsaVLP = "";
				injector.TotalPulseTime = 0.0F;
			}
			// Field-by-field copy of the current parameter record into slot 0.
			Form1.datiiniettore[0].Calibration_Id = ParamDataInj.current_InjectorData.Calibration_Id;
			Form1.datiiniettore[0].CharsMap = ParamDataInj.current_InjectorData.CharsMap;
			Form1.datiiniettore[0].CheckSum_M = ParamDataInj.current_InjectorData.CheckSum_M;
			Form1.datiiniettore[0].CODICE = ParamDataInj.current_InjectorData.CODICE;
			Form1.datiiniettore[0].CodeType = ParamDataInj.current_InjectorData.CodeType;
			Form1.datiiniettore[0].estensione_parametro = ParamDataInj.current_InjectorData.estensione_parametro;
			Form1.datiiniettore[0].G3P_Kit = ParamDataInj.current_InjectorData.G3P_Kit;
			Form1.datiiniettore[0].Manufacturer = ParamDataInj.current_InjectorData.Manufacturer;
			Form1.datiiniettore[0].MaxRequiredPressure = ParamDataInj.current_InjectorData.MaxRequiredPressure;
			Form1.datiiniettore[0].MaxInRushTime = ParamDataInj.current_InjectorData.MaxInRushTime;
			Form1.datiiniettore[0].Model = ParamDataInj.current_InjectorData.Model;
			Form1.datiiniettore[0].N10 = ParamDataInj.current_InjectorData.N10;
			Form1.datiiniettore[0].N1 = ParamDataInj.current_InjectorData.N1;
			Form1.datiiniettore[0].N2 = ParamDataInj.current_InjectorData.N2;
			Form1.datiiniettore[0].N3 = ParamDataInj.current_InjectorData.N3;
			Form1.datiiniettore[0].N4 = ParamDataInj.current_InjectorData.N4;
			Form1.datiiniettore[0].N5 = ParamDataInj.current_InjectorData.N5;
			Form1.datiiniettore[0].N6 = ParamDataInj.current_InjectorData.N6;
			Form1.datiiniettore[0].N7 = ParamDataInj.current_InjectorData.N7;
			Form1.datiiniettore[0].N8 = ParamDataInj.current_InjectorData.N8;
			Form1.datiiniettore[0].N9 = ParamDataInj.current_InjectorData.N9;
			Form1.datiiniettore[0].NewPulseFileName = ParamDataInj.current_InjectorData.NewPulseFileName;
			Form1.datiiniettore[0].NominalClass = ParamDataInj.current_InjectorData.NominalClass;
			Form1.datiiniettore[0].NumberOfCodeChars = ParamDataInj.current_InjectorData.NumberOfCodeChars;
			Form1.datiiniettore[0].IsaVMP = ParamDataInj.current_InjectorData.IsaVMP;
			Form1.datiiniettore[0].IsaVNP = ParamDataInj.current_InjectorData.IsaVNP;
			Form1.datiiniettore[0].K_Coefficient = ParamDataInj.current_InjectorData.K_Coefficient;
			Form1.datiiniettore[0].OLD_CODICE = ParamDataInj.current_InjectorData.OLD_CODICE;
			Form1.datiiniettore[0].family = ParamDataInj.current_InjectorData.OLD_CODICE;
			Form1.datiiniettore[0].OnTime = ParamDataInj.current_InjectorData.OnTime;
			Form1.datiiniettore[0].OffTime = ParamDataInj.current_InjectorData.OffTime;
			Form1.datiiniettore[0].HighVoltage = ParamDataInj.current_InjectorData.HighVoltage;
			Form1.datiiniettore[0].HoldLevel = ParamDataInj.current_InjectorData.HoldLevel;
			Form1.datiiniettore[0].ImageFileName = ParamDataInj.current_InjectorData.ImageFileName;
			Form1.datiiniettore[0].SlopeDown = ParamDataInj.current_InjectorData.SlopeDown;
			Form1.datiiniettore[0].SlopeUp = ParamDataInj.current_InjectorData.SlopeUp;
			Form1.datiiniettore[0].SN = ParamDataInj.current_InjectorData.SN;
			Form1.datiiniettore[0].InjectorCode = ParamDataInj.current_InjectorData.InjectorCode;
			Form1.datiiniettore[0].InjectorType = ParamDataInj.current_InjectorData.InjectorType;
			Form1.datiiniettore[0].InRushLevel = ParamDataInj.current_InjectorData.InRushLevel;
			Form1.datiiniettore[0].Release = ParamDataInj.current_InjectorData.Release;
			Form1.datiiniettore[0].ResponseTime = ParamDataInj.current_InjectorData.ResponseTime;
			Form1.datiiniettore[0].Serial = ParamDataInj.current_InjectorData.Serial;
			Form1.datiiniettore[0].TestForResponseTime = ParamDataInj.current_InjectorData.TestForResponseTime;
			Form1.datiiniettore[0].Points = ParamDataInj.current_InjectorData.Points;
			Form1.datiiniettore[0].PulseFileName = ParamDataInj.current_InjectorData.PulseFileName;
			Form1.datiiniettore[0].QR_SubscriptionNeeded = ParamDataInj.current_InjectorData.QR_SubscriptionNeeded;
			Form1.datiiniettore[0].IsaL = ParamDataInj.current_InjectorData.IsaL;
			Form1.datiiniettore[0].IsaV = ParamDataInj.current_InjectorData.IsaV;
			Form1.datiiniettore[0].IsaVLP = ParamDataInj.current_InjectorData.IsaVLP;
			// Starts as valid; only the serial mismatch branch below can set it to true.
			Form1.INVALID_PAR = false;
			// A null serial skips the check and leaves the data valid. The comparison ignores
			// case, so "ab12" matches a Form1.SERIAL of "AB12".
			if (Form1.datiiniettore[0].Serial != null && Form1.datiiniettore[0].Serial.ToUpper() != Form1.SERIAL.ToUpper())
			{
				Form1.INVALID_PAR = false;
				// A serial equal to Resources.JE36ZZ is accepted even when it differs from
				// Form1.SERIAL. This comparison is case-sensitive, unlike the one above.
				if (Form1.datiiniettore[0].Serial != Resources.JE36ZZ)
				{
					Form1.INVALID_PAR = true;
					MessageBox.Show(Resources.SERIAL_invalid_);
				}
			}
			// Both slopes are forced to zero after the copy, so the values copied from the
			// parameter data above never reach slot 0.
			Form1.datiiniettore[0].SlopeDown = 0.0F;
			Form1.datiiniettore[0].SlopeUp = 0.0F;
			Form1.datiiniettore[0].SN = ParamDataInj.current_InjectorData.SN;
			Form1.datiiniettore[0].TestForResponseTime = ParamDataInj.current_InjectorData.TestForResponseTime;
			// Resets all 2120 test rows of slot 0. Any row the parameter list does not overwrite
			// keeps these defaults.
			int index = 0;
			do
			{
				Form1.datitest[0, index].AdjustingTime = 0;
				Form1.datitest[0, index].CodeField = "";
				Form1.datitest[0, index].CodingFlowRange = 0.0F;
				Form1.datitest[0, index].DirectFlowRange = 0.0F;
				Form1.datitest[0, index].DirectNominalFlow = 0.0F;
				Form1.datitest[0, index].FlowDivisor = 0.0F;
				Form1.datitest[0, index].FlowRange = 0.0F;
				Form1.datitest[0, index].HoldTime = 0.0F;
				Form1.datitest[0, index].Info = "";
				// These are the only non-zero defaults: InjectionRate is 24 and Pulser_HV is -1,
				// while every other field is zero or empty.
				Form1.datitest[0, index].InjectionRate = 24;
				Form1.datitest[0, index].InRushTime = 0.0F;
				Form1.datitest[0, index].MaxCorrection = 0;
				Form1.datitest[0, index].Measurement = "";
				Form1.datitest[0, index].MeasurementTime = 0;
				Form1.datitest[0, index].MotorSpeed = 0;
				Form1.datitest[0, index].Name = "";
				Form1.datitest[0, index].NominalFlow = 0.0F;
				Form1.datitest[0, index].Position = 0;
				Form1.datitest[0, index].priorita = 0;
				Form1.datitest[0, index].Pulser_HV = -1;
				Form1.datitest[0, index].Resolution = 0.0F;
				Form1.datitest[0, index].SettedPressure = 0;
				Form1.datitest[0, index].TestPressure = 0;
				Form1.datitest[0, index].TestTime = 0;
				Form1.datitest[0, index].TotalPulseTime = 0.0F;
				index++;
			}
			while (index < 2120);
			// Copies the parameter tests in list order into rows 0, 1, 2 and so on. A list of 5
			// tests fills rows 0 to 4 and leaves rows 5 onward at their defaults.
			int testIndex = 0;
			using List<ParamDataInj.InjectorData.TestData>.Enumerator enumerator = ParamDataInj.current_InjectorTestDataList.GetEnumerator();
			while (enumerator.MoveNext())
			{
				ParamDataInj.InjectorData.TestData testData = enumerator.Current;
				Form1.datitest[0, testIndex].TestPressure = testData.TestPressure;
				Form1.datitest[0, testIndex].TestTime = testData.TestTime;
				Form1.datitest[0, testIndex].Measurement = testData.Measurement;
				Form1.datitest[0, testIndex].MeasurementTime = testData.MeasurementTime;
				Form1.datitest[0, testIndex].TotalPulseTime = testData.TotalPulseTime;
				Form1.datitest[0, testIndex].MotorSpeed = testData.MotorSpeed;
				Form1.datitest[0, testIndex].Name = testData.Name;
				Form1.datitest[0, testIndex].priorita = testData.priorita;
				Form1.datitest[0, testIndex].Pulser_HV = testData.Pulser_HV;
				Form1.datitest[0, testIndex].Info = testData.Info;
				Form1.datitest[0, testIndex].InjectionRate = testData.InjectionRate;
				Form1.datitest[0, testIndex].FlowRange = testData.FlowRange;
				Form1.datitest[0, testIndex].HoldTime = testData.HoldTime;
				Form1.datitest[0, testIndex].AdjustingTime = testData.AdjustingTime;
				Form1.datitest[0, testIndex].CodeField = testData.CodeField;
				Form1.datitest[0, testIndex].CodingFlowRange = testData.CodingFlowRange;
				Form1.datitest[0, testIndex].DirectFlowRange = testData.DirectFlowRange;
				Form1.datitest[0, testIndex].Resolution = testData.Resolution;
				Form1.datitest[0, testIndex].SettedPressure = testData.SettedPressure;
				Form1.datitest[0, testIndex].InRushTime = testData.InRushTime;
				Form1.datitest[0, testIndex].MaxCorrection = testData.MaxCorrection;
				Form1.datitest[0, testIndex].NominalFlow = testData.NominalFlow;
				Form1.datitest[0, testIndex].Position = testData.Position;
				Form1.datitest[0, testIndex].DirectNominalFlow = testData.DirectNominalFlow;
				Form1.datitest[0, testIndex].FlowDivisor = testData.FlowDivisor;
				// Ends the copy once testIndex reaches 2120, the same row count the reset loop
				// clears. Any list entries past that point are not copied.
				if (testIndex >= 2120)
				{
					break;
				}
				testIndex++;
			}
		}

		/// <summary>
		/// Adds one to the total coding count on every call, and at most one manufacturer counter.
		/// A manufacturer that matches none of the three resource names is counted only in the
		/// total.
		/// </summary>
		private void CountCodesByManufacturer()
		{
			Form1.Counters.numero_codifiche += 1;
			// Upper-casing before the comparisons makes "bosch" and "Bosch" fall into the same
			// branch, provided the resource strings are upper case. A null Manufacturer throws
			// here, after the total has already been incremented.
			string manufacturer = Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper();
			if (manufacturer == Resources.BOSCH)
			{
				Form1.Counters.codifiche_bosch += 1;
			}
			else if (manufacturer == Resources.DELPHI)
			{
				Form1.Counters.codifiche_delphi += 1;
			}
			else if (manufacturer == Resources.DENSO)
			{
				Form1.Counters.codifiche_denso += 1;
			}
		}

		/// <summary>
		/// Reads custom test fields from a text file of "key:value" lines and stores them in row
		/// set 0 of Form1.customdatitest. A line whose key is the test-name key starts a new row;
		/// the lines after it fill that row.
		/// </summary>
		private void ImportCustomTests(string sNomeFile)
		{
			char separator = ':';
			// Row index for the test being filled. It stays at 0 until the first name line
			// appears, so field lines that come before any name are written to row 0.
			int testIndex = 0;
			string[] fields = null;
			string key = null;
			string value = null;
			// Throws if the file cannot be opened. An exception later in the loop, such as a
			// failed number conversion, leaves the reader unclosed, because Close is reached only
			// at the end.
			StreamReader streamReader = new StreamReader(sNomeFile);
			while (!streamReader.EndOfStream)
			{
				string line = streamReader.ReadLine();
				// Only the first two parts of the split are used. "Name: A:B" therefore gives the
				// key "Name" and the value "A", and the ":B" part is dropped.
				fields = line.Split(separator);
				key = null;
				value = null;
				// An empty line, or a line with no colon, leaves key null.
				if (fields.Length > 1)
				{
					// The key is not trimmed, so a line with a space before the colon fails every
					// key comparison below and is ignored.
					key = fields[0];
					value = fields[1].Trim();
					// The value is trimmed both before and after FilterString, so leading and
					// trailing spaces are removed around the filtered text.
					value = FilterString(value);
					value = value.Trim();
				}
				// Keys are compared exactly, including case, with strings from StringTable. A line
				// whose key matches none of them is skipped without error.
				if (key == StringTable.GetString(42071))
				{
					// The row index is incremented before the name is stored, so the first test in
					// the file lands in row 1 and row 0 gets only the fields that appear before
					// the first name.
					testIndex += 1;
					Form1.customdatitest[0, testIndex].Name = value;
				}
				else if (key == StringTable.GetString(42081))
				{
					Form1.customdatitest[0, testIndex].Measurement = value;
				}
				else if (key == StringTable.GetString(42093))
				{
					// Convert.ToInt32 throws FormatException on text that is not an integer, so
					// one malformed numeric line aborts the whole import.
					Form1.customdatitest[0, testIndex].AdjustingTime = Convert.ToInt32(value);
				}
				else if (key == StringTable.GetString(42107))
				{
					Form1.customdatitest[0, testIndex].MeasurementTime = Convert.ToInt32(value);
				}
				else if (key == StringTable.GetString(42123))
				{
					Form1.customdatitest[0, testIndex].FlowDivisor = Convert.ToInt32(value);
				}
				else if (key == StringTable.GetString(42135))
				{
					// Convert.ToSingle parses with the current culture, so a decimal point or
					// comma in the file is read according to the machine's locale.
					Form1.customdatitest[0, testIndex].NominalFlow = Convert.ToSingle(value);
				}
				else if (key == StringTable.GetString(42147))
				{
					Form1.customdatitest[0, testIndex].FlowRange = Convert.ToSingle(value);
				}
				else if (key == StringTable.GetString(42157))
				{
					Form1.customdatitest[0, testIndex].MotorSpeed = Convert.ToInt32(value);
				}
				else if (key == StringTable.GetString(42166))
				{
					Form1.customdatitest[0, testIndex].SettedPressure = Convert.ToInt32(value);
				}
				else if (key == StringTable.GetString(42183))
				{
					Form1.customdatitest[0, testIndex].InjectionRate = Convert.ToInt32(value);
				}
				else if (key == StringTable.GetString(42197))
				{
					Form1.customdatitest[0, testIndex].InRushTime = Convert.ToSingle(value);
				}
				else if (key == StringTable.GetString(42206))
				{
					Form1.customdatitest[0, testIndex].HoldTime = Convert.ToSingle(value);
				}
				else if (key == StringTable.GetString(42217))
				{
					Form1.customdatitest[0, testIndex].TotalPulseTime = Convert.ToSingle(value);
				}
			}
			// Reached only when the whole file was read without an exception.
			streamReader.Close();
		}
	}
}
