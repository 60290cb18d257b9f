/*
 * Part of the injector test form that handles several tasks: it toggles the simulator speed flag
 * and restores a saved code, injector and slot selection from a file under the startup folder. It
 * writes the current selection and the six slot states to a file, and decides whether the loaded
 * injector may be used. It also averages stroke readings, sets the pulser high voltage from the
 * injector's IsaV data, and asks for codes for slots 1 and 2. The flag reimposta_inj is true only
 * while LoadInjectorConfig replays the slot click handlers.
 */
namespace ZALVOTRA
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	public partial class FormTestIniettore : Form
	{
		/// <summary>
		/// Each click flips velocizza_test, but only in simulator mode; otherwise the click does
		/// nothing.
		/// </summary>
		private void OnSimulatorVelocityClick(object sender, EventArgs e)
		{
			if (Form1.SIMULATORE)
			{
				Form1.velocizza_test = !Form1.velocizza_test;
			}
		}

		/// <summary>
		/// The saved configuration is reloaded only when no test is running and INVALID_PAR is
		/// clear.
		/// </summary>
		private void OnTestStateChanged(object sender, EventArgs e)
		{
			if (Form1.TESTINCORSO)
			{
				return;
			}
			if (!Form1.INVALID_PAR)
			{
				LoadInjectorConfig();
			}
		}

		/// <summary>
		/// This only ever enables the two selectors, and only when none of slots 1 to 6 is
		/// installed; it never disables them.
		/// </summary>
		private void UpdateInjectorControlsEnabled()
		{
			bool anyInstalled = false;
			for (int slot = 1; slot < 7; slot++)
			{
				if (INIETTORE_INSTALLATO[slot])
				{
					anyInstalled = true;
				}
			}
			if (!anyInstalled)
			{
				CodeComboBox.Enabled = true;
				InjectorListBox.Enabled = true;
			}
		}

		private void WriteTestReport()
		{
			// Passing false overwrites any existing file; each slot writes one of two fixed lines
			// depending on its installed state.
			StreamWriter writer = new StreamWriter(string.Concat(Application.StartupPath, StringVault.GetString(38898)), false);
			writer.WriteLine(string.Concat(StringVault.GetString(38400), CodeComboBox.Text));
			writer.WriteLine(string.Concat(StringVault.GetString(38411), InjectorListBox.Text));
			if (INIETTORE_INSTALLATO[1])
			{
				writer.WriteLine(StringVault.GetString(38422));
			}
			else
			{
				writer.WriteLine(StringVault.GetString(38433));
			}
			if (INIETTORE_INSTALLATO[2])
			{
				writer.WriteLine(StringVault.GetString(38441));
			}
			else
			{
				writer.WriteLine(StringVault.GetString(38448));
			}
			if (INIETTORE_INSTALLATO[3])
			{
				writer.WriteLine(StringVault.GetString(38456));
			}
			else
			{
				writer.WriteLine(StringVault.GetString(38467));
			}
			if (INIETTORE_INSTALLATO[4])
			{
				writer.WriteLine(StringVault.GetString(38475));
			}
			else
			{
				writer.WriteLine(StringVault.GetString(38482));
			}
			if (INIETTORE_INSTALLATO[5])
			{
				writer.WriteLine(StringVault.GetString(38490));
			}
			else
			{
				writer.WriteLine(StringVault.GetString(38501));
			}
			if (INIETTORE_INSTALLATO[6])
			{
				writer.WriteLine(StringVault.GetString(38509));
			}
			else
			{
				writer.WriteLine(StringVault.GetString(38516));
			}
			writer.Flush();
			writer.Close();
		}

		/// <summary>
		/// Reads the saved file line by line, restores the code and injector selections, and
		/// replays the click handler for each slot marked with the 38618 value, subject to the
		/// machine gates below.
		/// </summary>
		private void LoadInjectorConfig()
		{
			reimposta_inj = true;
			bool allowMiddleSlots = false;
			bool allowLastSlot = false;
			// Slots 2 to 5 are allowed unless the machine matches one of three names; slot 6 also
			// needs one of two further names. For example, a machine matching 38549 allows both,
			// while one matching 38524 leaves slots 2 to 6 untouched.
			if (Form1.MACHINE.ToUpper() != StringVault.GetString(38524)
				&& Form1.MACHINE.ToUpper() != StringVault.GetString(38532)
				&& Form1.MACHINE.ToUpper() != StringVault.GetString(38540))
			{
				allowMiddleSlots = true;
				if (Form1.MACHINE.ToUpper() == StringVault.GetString(38549) || Form1.MACHINE.ToUpper() == StringVault.GetString(38554))
				{
					allowLastSlot = true;
				}
			}
			// With no file, the selections stay as they are and only reimposta_inj is set and then
			// reset.
			if (File.Exists(string.Concat(Application.StartupPath, StringVault.GetString(38566))))
			{
				StreamReader reader = new StreamReader(string.Concat(Application.StartupPath, StringVault.GetString(38566)));
				char separator = (char)IntConstants.cvd(79);
				// The line is seeded non-null so the loop runs at least once.
				string line = StringVault.GetString(38580);
				while (line != null)
				{
					try
					{
						line = reader.ReadLine();
						// The first empty line ends reading, so any lines after it are ignored.
						if (line == null || line == "")
						{
							reader.Close();
							break;
						}
					}
					catch (Exception)
					{
						break;
					}
					// Recognised keys read parts[1], so such a line needs at least one separator.
					string[] parts = line.Split(new char[] { separator });
					string key = parts[0].Trim();
					if (key == StringVault.GetString(38584))
					{
						string code = parts[1].Trim();
						for (int i = 0; i < CodeComboBox.Items.Count; i++)
						{
							// The text is set only when the saved value exists among the items;
							// otherwise the current selection is kept.
							if (CodeComboBox.Items[i].ToString() == code)
							{
								CodeComboBox.Text = code;
							}
						}
					}
					else if (key == StringVault.GetString(38590))
					{
						string injector = parts[1].Trim();
						for (int i = 0; i < InjectorListBox.Items.Count; i++)
						{
							if (InjectorListBox.Items[i].ToString() == injector)
							{
								InjectorListBox.Text = injector;
							}
						}
					}
					else if (key == StringVault.GetString(38600))
					{
						// Slot 1 is restored on any machine, with no gate.
						if (parts[1].Trim() == StringVault.GetString(38618))
						{
							HandleInjectorSlot1Click(null, null);
						}
					}
					else if (key == StringVault.GetString(38605))
					{
						if (allowMiddleSlots && parts[1].Trim() == StringVault.GetString(38618))
						{
							HandleInjectorSlot2Click(null, null);
						}
					}
					else if (key == StringVault.GetString(38606))
					{
						if (allowMiddleSlots && parts[1].Trim() == StringVault.GetString(38618))
						{
							HandleInjectorSlot3Click(null, null);
						}
					}
					else if (key == StringVault.GetString(38611))
					{
						if (allowMiddleSlots && parts[1].Trim() == StringVault.GetString(38618))
						{
							HandleInjectorSlot4Click(null, null);
						}
					}
					else if (key == StringVault.GetString(38612))
					{
						if (allowMiddleSlots && parts[1].Trim() == StringVault.GetString(38618))
						{
							HandleInjectorSlot5Click(null, null);
						}
					}
					else if (key == StringVault.GetString(38617))
					{
						if (allowLastSlot && parts[1].Trim() == StringVault.GetString(38618))
						{
							HandleInjectorSlot6Click(null, null);
						}
					}
				}
			}
			reimposta_inj = false;
		}

		/// <summary>
		/// Reads the limit from the injector data at index 0. A pressure at or under the cvd(780)
		/// limit allows use, and so do two machine names or MAX_BAR equal to cvd(608). Either
		/// bench_evolution or the licence value also forces true.
		/// </summary>
		private bool CanUseInjector()
		{
			bool canUse = false;
			int maxRequiredPressure = Form1.datiiniettore[0].MaxRequiredPressure;
			if (maxRequiredPressure <= IntConstants.cvd(780))
			{
				canUse = true;
			}
			else if (Form1.MACHINE == StringVault.GetString(38622)
				|| Form1.MACHINE == StringVault.GetString(38634)
				|| Form1.MAX_BAR == IntConstants.cvd(608))
			{
				canUse = true;
			}
			if (Form1.bench_evolution)
			{
				canUse = true;
			}
			if (Form1.LICENZA_MAX_INIETTORI_UTILIZZABILI == IntConstants.cvd(608))
			{
				canUse = true;
			}
			return canUse;
		}

		/// <summary>
		/// Returns dfi(8) when no strokes are listed; otherwise each stroke is logged and their
		/// mean is returned.
		/// </summary>
		private float GetAverageStroke()
		{
			float average = IntConstants.dfi(8);
			List<double> strokes = Form1.GetListStroke();
			if (strokes.Count > 0)
			{
				foreach (double stroke in strokes)
				{
					Form1.PrintLogReserved(StringVault.GetString(38646) + stroke.ToString());
				}
				average = (float)strokes.Average();
			}
			return average;
		}

		private void ApplyInjectorSettings(int value)
		{
			// Only one manufacturer and injector type pass these checks; all others leave the
			// voltage unchanged.
			if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() != StringVault.GetString(37122))
			{
				return;
			}
			if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType.ToUpper() != StringVault.GetString(37128))
			{
				return;
			}
			string isaValue = Form1.datiiniettore[INIETTORE_DA_TESTARE].IsaV;
			// The trailing segment is dropped and the rest reversed into isaParts, so segments
			// A,B,C,D give C,B,A and the voltage comes from C.
			string[] parts = isaValue.Split(new char[] { (char)IntConstants.cvd(52) });
			List<string> partList = new List<string>(parts);
			partList.RemoveAt(partList.Count - 1);
			parts = partList.ToArray();
			isaParts = new string[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				isaParts[i] = parts[parts.Length - (1 + i)];
			}
			// Convert.ToByte throws on non-numeric text or values above 255, and a zero value
			// skips the pulser.
			byte voltage = Convert.ToByte(isaParts[0]);
			if (voltage == 0)
			{
				return;
			}
			// The value returned by SetHighVoltage, not the requested one, is shown, and only for
			// one login.
			voltage = PulserBoard.SetHighVoltage(voltage, true, true);
			if (Form1.LOGIN == StringVault.GetString(37134))
			{
				label_testincorso.Text = string.Concat(label_testincorso.Text, StringVault.GetString(37142), voltage.ToString());
			}
		}

		/// <summary>
		/// EncodingCheckBox4 drives slot 1 and acts only when it becomes checked. A bad calibration
		/// file or a rejected code unchecks it. An accepted code, with length cvd(23) and passing
		/// CONTROLLACODICE for slot 1, is stored uppercased and clears CODIFICA_INJ[1] and the slot
		/// icon.
		/// </summary>
		private void OnCheckBox1CodeClick(object sender, EventArgs e)
		{
			if (!EncodingCheckBox4.Checked)
			{
				return;
			}
			if (!ValidateCalibrationFile())
			{
				EncodingCheckBox4.Checked = false;
				return;
			}
			InputCodeForm.ShowDialog();
			textBox1.Text = InputCodeForm.code;
			if (textBox1.Text.Length == IntConstants.cvd(23) && CONTROLLACODICE(textBox1.Text, 1))
			{
				textBox1.Text = textBox1.Text.ToUpper();
				Form1.datiiniettore[1].OLD_CODICE = textBox1.Text;
				CODIFICA_INJ[1] = false;
				ClearIcon((byte)1);
				EncodingCheckBox4.Checked = true;
				return;
			}
			// A rejected code also wipes any code stored earlier for slot 1.
			textBox1.Text = "";
			Form1.datiiniettore[1].OLD_CODICE = textBox1.Text;
			MessageBox.Show(StringVault.GetString(37150));
			EncodingCheckBox4.Checked = false;
		}

		/// <summary>
		/// Same flow as for slot 1, with EncodingCheckBox3, textBox2 and slot index 2.
		/// </summary>
		private void OnCheckBox2CodeClick(object sender, EventArgs e)
		{
			if (!EncodingCheckBox3.Checked)
			{
				return;
			}
			if (!ValidateCalibrationFile())
			{
				EncodingCheckBox3.Checked = false;
				return;
			}
			InputCodeForm.ShowDialog();
			textBox2.Text = InputCodeForm.code;
			if (textBox2.Text.Length == IntConstants.cvd(23) && CONTROLLACODICE(textBox2.Text, 2))
			{
				textBox2.Text = textBox2.Text.ToUpper();
				Form1.datiiniettore[2].OLD_CODICE = textBox2.Text;
				CODIFICA_INJ[2] = false;
				ClearIcon((byte)2);
				EncodingCheckBox3.Checked = true;
				return;
			}
			textBox2.Text = "";
			Form1.datiiniettore[2].OLD_CODICE = textBox2.Text;
			MessageBox.Show(StringVault.GetString(37165));
			EncodingCheckBox3.Checked = false;
		}
	}
}
