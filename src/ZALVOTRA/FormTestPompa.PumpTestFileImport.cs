/*
 * Decodes an encoded pump test file into memory and reads it line by line as key=value pairs. Each
 * pair goes into the shared Form1.datipompa record or into one of Form1's per-section test step
 * arrays. Header keys set pump-wide fields directly. A section key picks which array the later
 * step-keyed lines fill, and each step line advances that section's counter in Form1 and makes it
 * the index for the fields after it. The parser keeps its position in two locals, the current
 * section and step, so line order in the file decides where each value lands. Any exception inside
 * the read stops the import and shows its text in a message box, and values already assigned stay
 * in place.
 */
using System;
using System.Data;

using System.Windows.Forms;
using System.IO;

using System.IO.Ports;

namespace ZALVOTRA
{
	public partial class FormTestPompa : Form {
		/// <summary>
		/// Loads Form1 state from the file at fileName. It never throws to its caller and reports a
		/// failure in a message box instead. Fields whose keys are absent from the file keep
		/// whatever they held before the call, except CalibrationTests, which is cleared first.
		/// </summary>
		private void ImportPumpTestFile(string fileName) {
			// Holds the decoded file content, so the parser reads plain text and never the encoded
			// bytes.
			MemoryStream decodedStream = null;
			StreamReader 	reader = null;
			Char separator;
			// Name of the current section, set only by the section key. Every step-keyed field is
			// routed by comparing against it, so a section line must come before the steps it
			// governs.
			string section="";
			
			// Index into the current section's test array. It changes only on a step line, so
			// fields read before any step line write to index 0. After a section change with no
			// new step line, fields still use the previous section's index.
			int step;
			
			string[] parts;
			string key, value;
			// Decodes the encoded file stream into decodedStream before any parsing starts.
			StreamCipher cipher = new StreamCipher();
			

			// Cleared outside the try, so it stays empty when the file cannot be opened or has no
			// key for it.
			Form1.datipompa.CalibrationTests="";
			try
			{
				// FileMode.Open needs an existing file. A missing path throws
				// FileNotFoundException, which the catch below reports.
				FileStream fileStream = new FileStream(fileName, (FileMode)System.IO.FileMode.Open, (FileAccess)System.IO.FileAccess.Read);
				

				
			    decodedStream = new MemoryStream();
				
				// Writes the decoded text into decodedStream. The reader created next reads that
				// stream, not the file.
				cipher.RewriteTextEntry(fileStream,decodedStream);
				

				
			    reader = new StreamReader(decodedStream);
				
		
				
				
				// Every '=' in a line splits it, not only the first one.
				separator = (char)'=';
				
				
				section = "";
				
				step = 0;
				
				String line;
				
				// EndOfStream is tested before each ReadLine, so a final line without a trailing
				// newline is still read.
				while (!reader.EndOfStream) 
				{
					
					line=reader.ReadLine();
					
					
					// Only zero-length lines are skipped. A line of spaces still goes on to be
					// split.
					if (line.Length>0)
					{
						
						// A non-empty line with no '=' yields one part, so parts[1] throws
						// IndexOutOfRangeException and the whole import ends in the catch.
						parts = line.Split(separator);
						key = parts[0];
						// Only the text between the first and second '=' is kept. For "A=B=C" the
						// value is "B" and "C" is dropped.
						value = parts[1];
						// The value goes through convertivirgoleinpunti before any key is matched,
						// so both text and numeric fields receive its result.
						value = convertivirgoleinpunti(value);
						if (value!=null)
						{			
							// A trimmed value equal to one vault string is replaced by another
							// vault string before it is stored.
							if (value.Trim()==StringVault.GetString(77936)) 
								value= StringVault.GetString(77938);
						
						}
						

						
						// Keys are matched exactly and case-sensitively without trimming. A key
						// with a space before '=' matches no branch, and like any unknown key it
						// is silently ignored.
						if (key == String.Intern(StringVault.GetString(77943)))
							Form1.datipompa.PulseFileName = value.Trim();
						
						
						else if (key== String.Intern(StringVault.GetString(77957)))
						{
							Form1.datipompa.Serial = value.Trim();
							
							// A serial equal to Form1.SERIAL, ignoring case, leaves INVALID_PAR
							// unchanged and skips to the next line.
							if (Form1.datipompa.Serial.ToUpper()==Form1.SERIAL.ToUpper()) continue;
								
							Form1.INVALID_PAR = false;
							// Any other serial first clears INVALID_PAR, and one equal to this
							// vault string is accepted as well.
							if (Form1.datipompa.Serial==StringVault.GetString(81303)) 
								continue;
						
							// Every remaining serial sets INVALID_PAR and shows a message, but
							// parsing still goes on through the rest of the file.
							Form1.INVALID_PAR = true;
							MessageBox.Show(StringVault.GetString(81309));
								
						}
						
						
						else if (key == String.Intern(StringVault.GetString(77968)))
						{
							Form1.datipompa.CalibrationTests = value.Trim();
						} 
						
						else if (key == String.Intern(StringVault.GetString(77987)))
							Form1.datipompa.Model = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(77993)))
							Form1.datipompa.PressureLostTest = value.Trim();
											
						else if (key == String.Intern(StringVault.GetString(78008)))
						{
							// One key sets both date and Release to the same trimmed text.
							Form1.datipompa.date = value.Trim();
							Form1.datipompa.Release = value.Trim();
						}
						
						else if (key == String.Intern(StringVault.GetString(78016)))
							Form1.datipompa.Manufacturer = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78031)))
							Form1.datipompa.PumpCode = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78038)))
							Form1.datipompa.MaxRequiredPressure =Convert.ToInt16(value);
						
						else if (key == String.Intern(StringVault.GetString(78058)))
							Form1.datipompa.PumpType = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78070)))
							Form1.datipompa.N2 = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78075)))
						{
							// One key sets both VacuumPressure and N3 to the same trimmed text.
							Form1.datipompa.VacuumPressure = value.Trim();
							Form1.datipompa.N3 = value.Trim();
						}
						else if (key == String.Intern(StringVault.GetString(78076)))
							Form1.datipompa.N4 = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78593)))
							Form1.datipompa.N5 = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78594)))
							Form1.datipompa.N6 = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78599)))
							Form1.datipompa.N7 = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78600)))
							Form1.datipompa.N8 = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78605)))
							Form1.datipompa.N9 = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78606)))
							Form1.datipompa.N10 = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78610)))
							Form1.datipompa.PumpEquipment = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78624)))
							Form1.datipompa.PressureControl = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78640)))
							Form1.datipompa.DRV_FileName = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78655)))
							Form1.datipompa.PumpDirection = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78669)))
							Form1.datipompa.RegulatorType = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78683)))
							Form1.datipompa.WorkingTemperature = Convert.ToInt16(value);
						else if (key == String.Intern(StringVault.GetString(78700)))
							Form1.datipompa.InnerVolume = Convert.ToInt16(value);
						
						else if (key == String.Intern(StringVault.GetString(78712)))
							Form1.datipompa.RPO_Table = value.Trim();
						
						else if (key == String.Intern(StringVault.GetString(78722)))
							Form1.datipompa.I_RegulatorCurrentForInjTests = Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(78752)))
							Form1.datipompa.II_RegulatorCurrentForInjTests = Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(78785)))
							Form1.datipompa.SwitchingCurrent = Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(78800)))
							Form1.datipompa.MaximumRegulatorCurrent = Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(78824)))
							Form1.datipompa.MinimumRegulatorCurrent = Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(78336)))
							Form1.datipompa.SCV_HighVoltage = Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(78352)))
							Form1.datipompa.SCV_CurrentLevel = Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(78371)))
							Form1.datipompa.SCV_SlopeUp =	Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(78383)))
							Form1.datipompa.SCV_SlopeMultiplier = value.Trim();
						
						
						else if (key == String.Intern(StringVault.GetString(78403)))
							section = value.Trim();
						
						
						else if (key == String.Intern(StringVault.GetString(78413)))
						{
							// Each recognised section increments its own Form1 counter and uses
							// the new count as the index. Example: with the counter at 0, the
							// first step line makes it 1 and later fields write to element 1, and
							// the next step line moves to element 2. This method never resets the
							// counters, so a second import keeps counting from where the first
							// stopped. A count past the array length throws and ends the import. A
							// step line in an unrecognised section leaves step unchanged.
							if (section == StringVault.GetString(81328))
							{
								Form1.STEPS_TEST_AIRCLEANING+=1;
								step = Form1.STEPS_TEST_AIRCLEANING;
								Form1.test_aircleaning[step].Test = value.Trim();
								// A step in the section that fills test_aircleaning clears
								// PressureLostTest and overrides any header value read earlier.
								// The header key can still set it again if it appears later in the
								// file.
								Form1.datipompa.PressureLostTest = "";
							}
							else if (section == StringVault.GetString(81340))
							{
								Form1.STEPS_TEST_LOWSPEED+=1;
								step = Form1.STEPS_TEST_LOWSPEED;
								Form1.test_lowspeed[step].Test = value.Trim();
							}
							else if (section == StringVault.GetString(81351))
							{
								Form1.STEPS_TEST_PRESSURELOST+=1;
								step = Form1.STEPS_TEST_PRESSURELOST;
								Form1.test_pressurelost[step].Test = value.Trim();
							}
							else if (section == StringVault.GetString(81362))
							{
								Form1.STEPS_TEST_EFFICIENCY+=1;
								step = Form1.STEPS_TEST_EFFICIENCY;
								Form1.test_efficiency[step].Test = value.Trim();
							}
							else if (section == StringVault.GetString(81375))
							{
								Form1.STEPS_TEST_REGULATOR+=1;
								step = Form1.STEPS_TEST_REGULATOR;
								Form1.test_regulator[step].Test = value.Trim();
							}
							else if (section == StringVault.GetString(81389))
							{
								Form1.STEPS_TEST_DENSOEXT+=1;
								step = Form1.STEPS_TEST_DENSOEXT;
								Form1.test_densoext[step].Test = value.Trim();
							}
							else if (section == StringVault.GetString(81396))
							{
								Form1.STEPS_TEST_CALIBRATION+=1;
								step = Form1.STEPS_TEST_CALIBRATION;
								Form1.test_calibration[step].Test = value.Trim();
							}
						}
						else if (key == String.Intern(StringVault.GetString(78416)))
						{
							// Vacuum goes to the current step of whichever of the seven sections
							// is active.
							if (section == StringVault.GetString(81328))
								Form1.test_aircleaning[step].Vacuum = value.Trim();
							
							else if (section == StringVault.GetString(81340))
							{
								Form1.test_lowspeed[step].Vacuum=value.Trim();
								
								// Only the first low-speed step sets IMPOSTAZIONE_DEFAULT_VACUUM.
								// It compares the upper-cased vacuum text with a vault string and
								// sets true on a match, false otherwise. Later steps leave the
								// flag alone.
								if (step==1)
								{
									if (Form1.test_lowspeed[1].Vacuum.ToUpper()==StringVault.GetString(80896))
										Form1.InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM=true;
									else										
										Form1.InjectorTestForm.IMPOSTAZIONE_DEFAULT_VACUUM=false;
								
								}
							}
							
							else if (section == StringVault.GetString(81351))
								Form1.test_pressurelost[step].Vacuum = value.Trim();
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].Vacuum = value.Trim();
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].Vacuum = value.Trim();
							
							else if (section == StringVault.GetString(81389))
								Form1.test_densoext[step].Vacuum = value.Trim();
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].Vacuum = value.Trim();
						}
						else if (key == String.Intern(StringVault.GetString(78425)))
						{
							// AdjustingTime has no branch for the test_aircleaning or
							// test_pressurelost sections, so it is ignored there. Convert.ToInt32
							// accepts surrounding whitespace, but non-numeric text throws
							// FormatException and ends the import.
							if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].AdjustingTime = Convert.ToInt32(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].AdjustingTime = Convert.ToInt32(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].AdjustingTime = Convert.ToInt32(value);
							
							else if (section == StringVault.GetString(81389))
								Form1.test_densoext[step].AdjustingTime = Convert.ToInt32(value);
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].AdjustingTime = Convert.ToInt32(value);
						}
						else if (key == String.Intern(StringVault.GetString(78439)))
						{
							// TestTime is ignored in the test_pressurelost section.
							// Convert.ToInt16 throws OverflowException outside -32768 to 32767, so
							// a value such as "40000" ends the import.
							if (section == StringVault.GetString(81328))
								Form1.test_aircleaning[step].TestTime = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].TestTime = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].TestTime = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].TestTime = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81389))
								Form1.test_densoext[step].TestTime = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].TestTime = Convert.ToInt16(value);
						}
						else if (key == String.Intern(StringVault.GetString(78446)))
						{
							// MotorSpeed is the only per-step integer stored for every one of the
							// seven sections.
							if (section == StringVault.GetString(81328))
								Form1.test_aircleaning[step].MotorSpeed = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].MotorSpeed = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81351))
								Form1.test_pressurelost[step].MotorSpeed = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].MotorSpeed = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].MotorSpeed = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81389))
								Form1.test_densoext[step].MotorSpeed = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].MotorSpeed = Convert.ToInt16(value);
						}
						else if (key == String.Intern(StringVault.GetString(78459)))
						{
							// SettedPressure is ignored in the test_pressurelost section.
							if (section == StringVault.GetString(81328))
								Form1.test_aircleaning[step].SettedPressure = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].SettedPressure = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].SettedPressure = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].SettedPressure = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81389))
								Form1.test_densoext[step].SettedPressure = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].SettedPressure = Convert.ToInt16(value);
						}
						else if (key == String.Intern(StringVault.GetString(78472)))
							Form1.test_pressurelost[step].WarningPressure = Convert.ToInt16(value);
						
						else if (key == String.Intern(StringVault.GetString(78488)))
						{
							// MinPressure applies only to the low-speed and pressure-lost
							// sections. In contrast, WarningPressure above and the keys after the
							// MaxBackFlow block each write to one fixed array at the current step,
							// whatever section is active.
							if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].MinPressure = Convert.ToInt16(value);
							
							else if (section == StringVault.GetString(81351))
								Form1.test_pressurelost[step].MinPressure = Convert.ToInt16(value);
						}
						else if (key == String.Intern(StringVault.GetString(78500)))
						{
							// The regulator and DRV currents below are stored for six sections,
							// but not for test_calibration, through Form1.convertipunti.
							if (section == StringVault.GetString(81328))
								Form1.test_aircleaning[step].I_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].I_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81351))
								Form1.test_pressurelost[step].I_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].I_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].I_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81389))
								Form1.test_densoext[step].I_RegulatorCurrent = Form1.convertipunti(value);
						}
						else if (key == String.Intern(StringVault.GetString(78521)))
						{
							if (section == StringVault.GetString(81328))
								Form1.test_aircleaning[step].II_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].II_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81351))
								Form1.test_pressurelost[step].II_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].II_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].II_RegulatorCurrent = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81389))
								Form1.test_densoext[step].II_RegulatorCurrent = Form1.convertipunti(value);
						}
						else if (key == String.Intern(StringVault.GetString(78541)))
						{
							if (section == StringVault.GetString(81328))
								Form1.test_aircleaning[step].DRV_Current = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].DRV_Current = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81351))
								Form1.test_pressurelost[step].DRV_Current = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].DRV_Current = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].DRV_Current = Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81389))
								Form1.test_densoext[step].DRV_Current = Form1.convertipunti(value);
						}
						else if (key == String.Intern(StringVault.GetString(78553)))
							Form1.test_pressurelost[step].SlopeTime = Convert.ToInt16(value);
						
						else if (key == String.Intern(StringVault.GetString(78563)))
							Form1.test_pressurelost[step].MeasurementTime = Convert.ToInt16(value);
						
						else if (key == String.Intern(StringVault.GetString(78579)))
						{
							// The four flow limits apply only to the low-speed, efficiency,
							// regulator and calibration sections and are ignored elsewhere.
							if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].MinFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].MinFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].MinFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].MinFlow	= Form1.convertipunti(value);
						}
						else if (key == String.Intern(StringVault.GetString(78587)))
						{
							if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].MinBackFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].MinBackFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].MinBackFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].MinBackFlow	= Form1.convertipunti(value);
						}
						else if (key == String.Intern(StringVault.GetString(81159)))
						{
							if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].MaxFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].MaxFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].MaxFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].MaxFlow	= Form1.convertipunti(value);
						}
						else if (key == String.Intern(StringVault.GetString(81167)))
						{
							if (section == StringVault.GetString(81340))
								Form1.test_lowspeed[step].MaxBackFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81362))
								Form1.test_efficiency[step].MaxBackFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81375))
								Form1.test_regulator[step].MaxBackFlow	= Form1.convertipunti(value);
							
							else if (section == StringVault.GetString(81396))
								Form1.test_calibration[step].MaxBackFlow	= Form1.convertipunti(value);
						}
						else if (key == String.Intern(StringVault.GetString(81179)))
							Form1.test_densoext[step].SCV1_Enable=Convert.ToBoolean(value);
						
						else if (key == String.Intern(StringVault.GetString(81191)))
							Form1.test_densoext[step].SCV2_Enable=Convert.ToBoolean(value);
						
						else if (key == String.Intern(StringVault.GetString(81203)))
							Form1.test_densoext[step].SCV_DutyCycle=Convert.ToInt16(value);
						
						else if (key == String.Intern(StringVault.GetString(81217)))
							Form1.test_densoext[step].NominalFlow=Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(81229)))
							Form1.test_densoext[step].FlowRange=Convert.ToInt16(value);
						
						else if (key == String.Intern(StringVault.GetString(81239)))
							Form1.test_calibration[step].Min_Is=Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(81244)))
							Form1.test_calibration[step].Max_Is=Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(81253)))
							Form1.test_calibration[step].I1=Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(81254)))
							Form1.test_calibration[step].I2=Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(81259)))
							Form1.test_calibration[step].Is_Offset=Form1.convertipunti(value);
						
						else if (key == String.Intern(StringVault.GetString(81269)))
							Form1.test_calibration[step].AdjustingTime_I1=Convert.ToInt32(value);
						
						else if (key == String.Intern(StringVault.GetString(81284)))
							Form1.test_calibration[step].AdjustingTime_I2=Convert.ToInt32(value);
					}
				} 

				// Reached only when every line was parsed without an exception.
				return;
			} 

			catch (Exception e)
			{
				// Shows the full exception text, including its type. Fields assigned and counters
				// incremented before the failing line keep their new values.
				MessageBox.Show(e.ToString());
			}
		}

	}
}
