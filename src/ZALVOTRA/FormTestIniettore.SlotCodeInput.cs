/*
 * Handles per-slot injector setup on the test form for slots 1 to 6: entering and checking an
 * injector code, clearing an encoding flag, opening a serial-number dialog, and writing a result
 * row to the database. Code entry goes through the shared InputCodeForm dialog and then
 * CONTROLLACODICE. The accepted or cleared code is written into the static Form1.datiiniettore
 * array, which the rest of the program shares. Code-entry handlers do nothing while
 * Form1.TESTINCORSO is set.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Windows.Forms;

namespace ZALVOTRA
{
	public partial class FormTestIniettore : Form
	{
		/// <summary>
		/// Builds a command text from StringVault fragments, the current short time, the slot
		/// number INIETTORE_DA_TESTARE, that slot's Manufacturer and InjectorCode, and the five
		/// values in the order given. It then runs the command on this.conn. INIETTORE_DA_TESTARE
		/// must be a valid index into Form1.datiiniettore.
		/// </summary>
		private void SaveTestRecord(string value1 , string value2 , string value3 , string value4 , string value5)
		{
			string g = "";
			// The connection is opened here and closed after the command, so it must be closed on
			// entry. OleDbConnection.Open throws if the connection is already open.
			this.conn.Open();
			g = StringVault.GetString(38209);
			g = g + DateTime.Now.ToShortTimeString() + StringVault.GetString(38190)
				+ this.INIETTORE_DA_TESTARE.ToString() + StringVault.GetString(38198)
				+ Form1.datiiniettore[this.INIETTORE_DA_TESTARE].Manufacturer + StringVault.GetString(38202)
				+ Form1.datiiniettore[this.INIETTORE_DA_TESTARE].InjectorCode + StringVault.GetString(38198);
			// Each value is appended as given, with the same fragment between values and a
			// different closing fragment after value5.
			g = g + value1 + StringVault.GetString(38198)
				+ value2 + StringVault.GetString(38198)
				+ value3 + StringVault.GetString(38198)
				+ value4 + StringVault.GetString(38198)
				+ value5 + StringVault.GetString(38204);
			new OleDbCommand(g, this.conn).ExecuteNonQuery();
			this.conn.Close();
		}

		/// <summary>
		/// Code entry for slot 1; ValidateCode2 to ValidateCode6 repeat this flow for their own
		/// text box and slot index. With a test running, the handler returns before any dialog
		/// appears.
		/// </summary>
		private void ValidateCode1(object sender, EventArgs e)
		{
			if (Form1.TESTINCORSO)
			{
				return;
			}

			// ShowDialog blocks until the dialog closes, so the code is read only after the user
			// has finished.
			this.InputCodeForm.ShowDialog();
			this.textBox1.Text = this.InputCodeForm.code;
			// An empty entry leaves the text box blank but keeps the slot's stored CODICE and
			// OLD_CODICE unchanged.
			if (this.textBox1.Text.Length <= 0)
			{
				return;
			}

			this.textBox1.Text = this.textBox1.Text.ToUpper();
			// The slot's original response time is reset to 0 before the check, whether or not the
			// code is accepted.
			this.TEMPO_RISPOSTA_ORIGINALE[1] = 0;
			if (CONTROLLACODICE(this.textBox1.Text, 1))
			{
				// An accepted code is stored both as CODICE and as OLD_CODICE, so the two match
				// right after entry.
				Form1.datiiniettore[1].CODICE = this.textBox1.Text;
				Form1.datiiniettore[1].OLD_CODICE = this.textBox1.Text;
				return;
			}

			// On a rejected code, the slot's message is shown, then the box and both stored fields
			// are set to an empty string.
			MessageBox.Show(StringVault.GetString(38364));
			this.textBox1.Text = "";
			Form1.datiiniettore[1].CODICE = this.textBox1.Text;
			Form1.datiiniettore[1].OLD_CODICE = this.textBox1.Text;
		}

		/// <summary>
		/// Same flow as ValidateCode1 for slot 2, with its own rejection message.
		/// </summary>
		private void ValidateCode2(object sender, EventArgs e)
		{
			if (Form1.TESTINCORSO)
			{
				return;
			}

			this.InputCodeForm.ShowDialog();
			this.textBox2.Text = this.InputCodeForm.code;
			if (this.textBox2.Text.Length <= 0)
			{
				return;
			}

			this.textBox2.Text = this.textBox2.Text.ToUpper();
			this.TEMPO_RISPOSTA_ORIGINALE[2] = 0;
			if (CONTROLLACODICE(this.textBox2.Text, 2))
			{
				Form1.datiiniettore[2].CODICE = this.textBox2.Text;
				Form1.datiiniettore[2].OLD_CODICE = this.textBox2.Text;
				return;
			}

			MessageBox.Show(StringVault.GetString(38379));
			this.textBox2.Text = "";
			Form1.datiiniettore[2].CODICE = this.textBox2.Text;
			Form1.datiiniettore[2].OLD_CODICE = this.textBox2.Text;
		}

		/// <summary>
		/// Same flow for slot 3.
		/// </summary>
		private void ValidateCode3(object sender, EventArgs e)
		{
			if (Form1.TESTINCORSO)
			{
				return;
			}

			this.InputCodeForm.ShowDialog();
			this.textBox3.Text = this.InputCodeForm.code;
			if (this.textBox3.Text.Length <= 0)
			{
				return;
			}

			this.textBox3.Text = this.textBox3.Text.ToUpper();
			this.TEMPO_RISPOSTA_ORIGINALE[3] = 0;
			if (CONTROLLACODICE(this.textBox3.Text, 3))
			{
				Form1.datiiniettore[3].CODICE = this.textBox3.Text;
				Form1.datiiniettore[3].OLD_CODICE = this.textBox3.Text;
				return;
			}

			MessageBox.Show(StringVault.GetString(38390));
			this.textBox3.Text = "";
			Form1.datiiniettore[3].CODICE = this.textBox3.Text;
			Form1.datiiniettore[3].OLD_CODICE = this.textBox3.Text;
		}

		/// <summary>
		/// Same flow for slot 4.
		/// </summary>
		private void ValidateCode4(object sender, EventArgs e)
		{
			if (Form1.TESTINCORSO)
			{
				return;
			}

			this.InputCodeForm.ShowDialog();
			this.textBox4.Text = this.InputCodeForm.code;
			if (this.textBox4.Text.Length <= 0)
			{
				return;
			}

			this.textBox4.Text = this.textBox4.Text.ToUpper();
			this.TEMPO_RISPOSTA_ORIGINALE[4] = 0;
			if (CONTROLLACODICE(this.textBox4.Text, 4))
			{
				Form1.datiiniettore[4].CODICE = this.textBox4.Text;
				Form1.datiiniettore[4].OLD_CODICE = this.textBox4.Text;
				return;
			}

			MessageBox.Show(StringVault.GetString(37893));
			this.textBox4.Text = "";
			Form1.datiiniettore[4].CODICE = this.textBox4.Text;
			Form1.datiiniettore[4].OLD_CODICE = this.textBox4.Text;
		}

		/// <summary>
		/// Same flow for slot 5.
		/// </summary>
		private void ValidateCode5(object sender, EventArgs e)
		{
			if (Form1.TESTINCORSO)
			{
				return;
			}

			this.InputCodeForm.ShowDialog();
			this.textBox5.Text = this.InputCodeForm.code;
			if (this.textBox5.Text.Length <= 0)
			{
				return;
			}

			this.textBox5.Text = this.textBox5.Text.ToUpper();
			this.TEMPO_RISPOSTA_ORIGINALE[5] = 0;
			if (CONTROLLACODICE(this.textBox5.Text, 5))
			{
				Form1.datiiniettore[5].CODICE = this.textBox5.Text;
				Form1.datiiniettore[5].OLD_CODICE = this.textBox5.Text;
				return;
			}

			MessageBox.Show(StringVault.GetString(37904));
			this.textBox5.Text = "";
			Form1.datiiniettore[5].CODICE = this.textBox5.Text;
			Form1.datiiniettore[5].OLD_CODICE = this.textBox5.Text;
		}

		/// <summary>
		/// Same flow for slot 6.
		/// </summary>
		private void ValidateCode6(object sender, EventArgs e)
		{
			if (Form1.TESTINCORSO)
			{
				return;
			}

			this.InputCodeForm.ShowDialog();
			this.textBox6.Text = this.InputCodeForm.code;
			if (this.textBox6.Text.Length <= 0)
			{
				return;
			}

			this.textBox6.Text = this.textBox6.Text.ToUpper();
			this.TEMPO_RISPOSTA_ORIGINALE[6] = 0;
			if (CONTROLLACODICE(this.textBox6.Text, 6))
			{
				Form1.datiiniettore[6].CODICE = this.textBox6.Text;
				Form1.datiiniettore[6].OLD_CODICE = this.textBox6.Text;
				return;
			}

			MessageBox.Show(StringVault.GetString(37919));
			this.textBox6.Text = "";
			Form1.datiiniettore[6].CODICE = this.textBox6.Text;
			Form1.datiiniettore[6].OLD_CODICE = this.textBox6.Text;
		}

		/// <summary>
		/// Only sets procedi_col_test to true; nothing here sets it back to false.
		/// </summary>
		private void OnProceedTestChanged(object sender, EventArgs e)
		{
			this.procedi_col_test = true;
		}

		/// <summary>
		/// Clears the encoding flag at CODIFICA_INJ[1] and removes the image from EncodingPicture4.
		/// The index does not follow the control number: ToggleEncoding4 uses 1, 3 uses 2, 5 uses
		/// 3, 2 uses 4, 1 uses 5 and 6 uses 6.
		/// </summary>
		private void ToggleEncoding4(object sender, EventArgs e)
		{
			if ( this.CODIFICA_INJ[1] )
			{
				this.CODIFICA_INJ[1] = false;
				this.EncodingPicture4.BackgroundImage = null;
			}
			// The check box is unchecked even when the flag was already false.
			this.EncodingCheckBox4.Checked = false;
		}

		private void ToggleEncoding3(object sender, EventArgs e)
		{
			if ( this.CODIFICA_INJ[2] )
			{
				this.CODIFICA_INJ[2] = false;
				this.EncodingPicture3.BackgroundImage = null;
			}
			this.EncodingCheckBox3.Checked = false;
		}

		private void ToggleEncoding5(object sender, EventArgs e)
		{
			if ( this.CODIFICA_INJ[3] )
			{
				this.CODIFICA_INJ[3] = false;
				this.EncodingPicture5.BackgroundImage = null;
			}
			this.EncodingCheckBox5.Checked = false;
		}

		private void ToggleEncoding2(object sender, EventArgs e)
		{
			if ( this.CODIFICA_INJ[4] )
			{
				this.CODIFICA_INJ[4] = false;
				this.EncodingPicture2.BackgroundImage = null;
			}
			this.EncodingCheckBox2.Checked = false;
		}

		private void ToggleEncoding1(object sender, EventArgs e)
		{
			if ( this.CODIFICA_INJ[5] )
			{
				this.CODIFICA_INJ[5] = false;
				this.EncodingPicture1.BackgroundImage = null;
			}
			this.EncodingCheckBox1.Checked = false;
		}

		private void ToggleEncoding6(object sender, EventArgs e)
		{
			if ( this.CODIFICA_INJ[6] )
			{
				this.CODIFICA_INJ[6] = false;
				this.EncodingPicture6.BackgroundImage = null;
			}
			this.EncodingCheckBox6.Checked = false;
		}

		/// <summary>
		/// Opens the serial dialog for slot 1. Handler names and slots differ: OpenSerialInput4
		/// opens slot 1, 1 opens 2, 5 opens 3, 6 opens 4, 7 opens 5 and 8 opens 6.
		/// </summary>
		private void OpenSerialInput4(object sender, EventArgs e)
		{
			FormInputSerial inputSerialForm =
				new FormInputSerial() {iniettore = 1};
			inputSerialForm.ShowDialog();
		}

		private void OpenSerialInput1(object sender, EventArgs e)
		{
			FormInputSerial inputSerialForm =
				new FormInputSerial() {iniettore = 2};
			inputSerialForm.ShowDialog();
		}

		private void OpenSerialInput5(object sender, EventArgs e)
		{
			FormInputSerial inputSerialForm =
				new FormInputSerial() {iniettore = 3};
			inputSerialForm.ShowDialog();
		}

		private void OpenSerialInput6(object sender, EventArgs e)
		{
			FormInputSerial inputSerialForm =
				new FormInputSerial() {iniettore = 4};
			inputSerialForm.ShowDialog();
		}

		private void OpenSerialInput7(object sender, EventArgs e)
		{
			FormInputSerial inputSerialForm =
				new FormInputSerial() {iniettore = 5};
			inputSerialForm.ShowDialog();
		}

		private void OpenSerialInput8(object sender, EventArgs e)
		{
			FormInputSerial inputSerialForm =
				new FormInputSerial() {iniettore = 6};
			inputSerialForm.ShowDialog();
		}

		/// <summary>
		/// Returns true when value lies outside the range from c3i_tim_negativo to
		/// c3i_tim_positivo, and false inside it. The clamping changes only the local parameter and
		/// the logged text, never the caller's value. Example with limits -2 and 2: an input of -3
		/// logs -2 and returns true, while an input of 1 logs nothing and returns false.
		/// </summary>
		private bool IsTimingWithinLimits(float value)
		{
			bool flag = false;
			if (value < this.c3i_tim_negativo)
			{
				value = this.c3i_tim_negativo;
				Form1.PrintLog(StringVault.GetString(37942) + value.ToString());
				Form1.PrintLog(StringVault.GetString(37930) + this.c3i_tim_negativo.ToString());
				flag = true;
			}
			// This check also runs after the lower one has clamped value. Once value is raised to
			// c3i_tim_negativo, this branch fires only if c3i_tim_negativo is greater than
			// c3i_tim_positivo.
			if (value > this.c3i_tim_positivo)
			{
				value = this.c3i_tim_positivo;
				Form1.PrintLog(StringVault.GetString(37942) + value.ToString());
				Form1.PrintLog(StringVault.GetString(37966) + this.c3i_tim_negativo.ToString());
				flag = true;
			}
			return flag;
		}
	}
}
