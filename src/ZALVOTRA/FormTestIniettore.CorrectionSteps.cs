/*
 * Runs a stepwise correction search for the injector and test picked by INIETTORE_DA_TESTARE and
 * TEST_DA_ESEGUIRE, as two routines of the injector test form. Each call compares RISULTATO_TEST
 * with ottimalemin and ottimalemax and sets CORREZIONE_OFFSET for the next step. It then either
 * advances STEP_ATTUALE and returns true, or marks the test as impossible to code and returns
 * false. Step 0 picks a starting offset, and later steps take it from FlowCalculator.qf over
 * adjacent limitValues and flowTable entries. On the false path both routines update the list view
 * row, save the record, call StoreCorrection, reset STEP_ATTUALE to 0 and clear procedi_col_test,
 * so the next call starts a fresh search.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
	public partial class FormTestIniettore : Form
	{
		/// <summary>
		/// Later steps here clamp an oversized offset to MaxCorrection instead of stopping. The
		/// search ends only when the step count reaches 8 or the current correction already sits at
		/// the limit.
		/// </summary>
		private bool TryAdjustCorrection(string segment)
		{
			bool continua = true;
			// Stays in effect when the segment matches none of the eight strings compared below.
			float correctionLimit = IntConstants.dfi(8);
			// The reduced segment is what gets compared, logged and passed to StoreCorrection.
			segment = this.ExtractSegment(segment);
			if (this.STEP_ATTUALE == 0)
			{
				// Below ottimalemin a positive limit is chosen and above ottimalemax a negative
				// one. A result inside the band runs neither branch, so CORREZIONE_OFFSET keeps
				// whatever value it already held.
				if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] < this.ottimalemin)
				{
					this.animazione_correzione = StringVault.GetString(34900);
					if (segment == StringVault.GetString(34916))
					{
						correctionLimit = this.delphi_p1_positivo;
					}
					else if (segment == StringVault.GetString(34920))
					{
						correctionLimit = this.delphi_p2_positivo;
					}
					else if (segment == StringVault.GetString(34924))
					{
						correctionLimit = this.delphi_p3_positivo;
					}
					else if (segment == StringVault.GetString(34928))
					{
						correctionLimit = this.delphi_p4_positivo;
					}
					else if (segment == StringVault.GetString(34932))
					{
						correctionLimit = this.delphi_p5_positivo;
					}
					else if (segment == StringVault.GetString(34936))
					{
						correctionLimit = this.delphi_p6_positivo;
					}
					else if (segment == StringVault.GetString(34940))
					{
						correctionLimit = this.delphi_p7_positivo;
					}
					else if (segment == StringVault.GetString(34944))
					{
						correctionLimit = this.delphi_p8_positivo;
					}
					// Later steps read MaxCorrection as their clamp. The cast drops the fraction,
					// so 12.7 becomes 12.
					Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection = (int)correctionLimit;
					// Ceiling rounds the first step up, so a quotient of 2.5 gives 3.
					this.CORREZIONE_OFFSET = (int)Math.Ceiling((double)(correctionLimit / IntConstants.dfi(34)));
				}
				if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] > this.ottimalemax)
				{
					this.animazione_correzione = StringVault.GetString(34948);
					if (segment == StringVault.GetString(34916))
					{
						correctionLimit = this.delphi_p1_negativo;
					}
					else if (segment == StringVault.GetString(34920))
					{
						correctionLimit = this.delphi_p2_negativo;
					}
					else if (segment == StringVault.GetString(34924))
					{
						correctionLimit = this.delphi_p3_negativo;
					}
					else if (segment == StringVault.GetString(34928))
					{
						correctionLimit = this.delphi_p4_negativo;
					}
					else if (segment == StringVault.GetString(34932))
					{
						correctionLimit = this.delphi_p5_negativo;
					}
					else if (segment == StringVault.GetString(34936))
					{
						correctionLimit = this.delphi_p6_negativo;
					}
					else if (segment == StringVault.GetString(34940))
					{
						correctionLimit = this.delphi_p7_negativo;
					}
					else if (segment == StringVault.GetString(34944))
					{
						correctionLimit = this.delphi_p8_negativo;
					}
					Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection = (int)correctionLimit;
					this.CORREZIONE_OFFSET = (int)Math.Ceiling((double)(correctionLimit / IntConstants.dfi(34)));
					// The magnitude is rounded up as in the low branch and then negated, so a
					// quotient of 2.5 gives -3.
					this.CORREZIONE_OFFSET *= -1;
				}
			}
			else
			{
				// Reads index STEP_ATTUALE - 1 and STEP_ATTUALE. STEP_ATTUALE can reach 8 before
				// the step limit stops the run, so both arrays are read up to index 8.
				double interpolatedOffset = FlowCalculator.qf((double)Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow, (double)this.limitValues[this.STEP_ATTUALE - 1], (double)this.limitValues[this.STEP_ATTUALE], (double)this.flowTable[this.STEP_ATTUALE - 1], (double)this.flowTable[this.STEP_ATTUALE]);
				// Ceiling rounds negatives toward zero: -2.3 gives -2, while 2.3 gives 3.
				this.CORREZIONE_OFFSET = (int)Math.Ceiling(interpolatedOffset);
				Form1.PrintLogReserved(StringVault.GetString(34967) + Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow.ToString() + StringVault.GetString(34895) + this.limitValues[this.STEP_ATTUALE - 1].ToString() + StringVault.GetString(34895) + this.limitValues[this.STEP_ATTUALE].ToString() + StringVault.GetString(34895) + this.flowTable[this.STEP_ATTUALE - 1].ToString() + StringVault.GetString(34895) + this.flowTable[this.STEP_ATTUALE].ToString() + StringVault.GetString(34974) + this.CORREZIONE_OFFSET.ToString());
				int offsetMagnitude;
				int currentMagnitude;
				// Comparing magnitudes lets one check serve both directions. The current
				// correction is flipped with the offset's sign, so a current value of the opposite
				// sign turns negative and can never equal MaxCorrection.
				if (this.CORREZIONE_OFFSET >= 0)
				{
					offsetMagnitude = this.CORREZIONE_OFFSET;
					currentMagnitude = this.CORREZIONE_ATTUALE;
				}
				else
				{
					offsetMagnitude = this.CORREZIONE_OFFSET * -1;
					currentMagnitude = this.CORREZIONE_ATTUALE * -1;
				}
				if (offsetMagnitude > Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection || this.STEP_ATTUALE >= 8)
				{
					if (this.STEP_ATTUALE >= 8)
					{
						continua = false;
					}
					else if (currentMagnitude == Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection)
					{
						continua = false;
					}
					else if (this.CORREZIONE_OFFSET < 0)
					{
						this.CORREZIONE_OFFSET = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection;
						this.CORREZIONE_OFFSET *= -1;
					}
					else
					{
						this.CORREZIONE_OFFSET = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection;
					}
				}
			}
			if (continua)
			{
				// The step only advances on this path; the failure path below resets it to 0.
				this.STEP_ATTUALE++;
				this.stato_test[this.INDICE_TEST] = StringVault.GetString(34982);
				Form1.PrintLogReserved(StringVault.GetString(34994) + segment + StringVault.GetString(35021) + this.CORREZIONE_OFFSET.ToString());
				// CORREZIONE_ATTUALE takes the new offset only when the result is outside the
				// band. Only the low side clears the piezo limit flag.
				if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] < this.ottimalemin)
				{
					this.CORREZIONE_ATTUALE = this.CORREZIONE_OFFSET;
					this.animazione_correzione = StringVault.GetString(34900);
					RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
				}
				if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] > this.ottimalemax)
				{
					this.CORREZIONE_ATTUALE = this.CORREZIONE_OFFSET;
					this.animazione_correzione = StringVault.GetString(34948);
				}
				return continua;
			}
			// Failure path: records that no correction fits and ends the search for this test.
			Form1.PrintLog(StringVault.GetString(35026));
			this.listView1.Items[this.INDICE_TEST].SubItems[4].Text = StringVault.GetString(35063);
			this.stato_test[this.INDICE_TEST] = StringVault.GetString(35068);
			// Set per injector, not per test.
			this.CODING_IMPOSSIBLE[this.INIETTORE_DA_TESTARE] = true;
			this.listView1.Items[this.INDICE_TEST].BackColor = Color.LightSkyBlue;
			this.listView1.Items[this.INDICE_TEST].SubItems[2].Text = this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].ToString(StringVault.GetString(35591));
			Form1.PrintLog(StringVault.GetString(35599) + this.listView1.Items[this.INDICE_TEST].SubItems[2].Text);
			// Saves under the row's label with the sogliamin and sogliamax range and the measured
			// flows.
			this.SaveTestRecord(this.listView1.Items[this.INDICE_TEST].SubItems[1].Text, this.sogliamin.ToString(StringVault.GetString(35591)) + StringVault.GetString(35595) + this.sogliamax.ToString(StringVault.GetString(35591)), this.portate_rilevate, StringVault.GetString(35063), Form1.datatest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].codifica);
			this.StoreCorrection(segment);
			// Resetting here lets the next call on this form start again from the step-0 branch.
			this.STEP_ATTUALE = 0;
			RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
			this.procedi_col_test = false;
			return continua;
		}

		/// <summary>
		/// Has no per-segment limits and no clamping: any offset larger than MaxCorrection, or
		/// reaching step 8, ends the search. The segment is used only for logging and
		/// StoreCorrection.
		/// </summary>
		private bool EvaluateCorrectionStep(string segment)
		{
			bool continua = true;
			string testLabel;
			// The label includes Info only when Info is non-empty. It is used only when the failed
			// record is saved.
			if (Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].Info != "")
			{
				testLabel = this.listView1.Items[this.INDICE_TEST].SubItems[1].Text + StringVault.GetString(35620) + Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].Info + StringVault.GetString(35625) + Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].SettedPressure.ToString() + StringVault.GetString(35628);
			}
			else
			{
				testLabel = this.listView1.Items[this.INDICE_TEST].SubItems[1].Text + StringVault.GetString(35635) + Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].SettedPressure.ToString() + StringVault.GetString(35628);
			}
			if (this.STEP_ATTUALE == 0)
			{
				bool lowResult = false;
				// The low-result test uses the IntConstants value, not ottimalemin.
				if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] < IntConstants.dfi(35))
				{
					lowResult = true;
				}
				// Only ottimalemax decides the sign, so a result inside the band also gets the
				// positive MaxCorrection.
				if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] > this.ottimalemax)
				{
					this.CORREZIONE_OFFSET = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection * -1;
				}
				else
				{
					this.CORREZIONE_OFFSET = Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection;
				}
				if (this.CORREZIONE_OFFSET < 0)
				{
					if (lowResult)
					{
						// Integer division truncates toward zero: MaxCorrection 20 gives -20 / 6 =
						// -3.
						this.CORREZIONE_OFFSET /= 6;
					}
				}
				else
				{
					if (lowResult)
					{
						// A positive start is halved, so 21 becomes 10.
						this.CORREZIONE_OFFSET /= 2;
					}
				}
			}
			else
			{
				// Same lookup as the adjusting routine: the arrays are read at STEP_ATTUALE - 1
				// and STEP_ATTUALE.
				double interpolatedOffset = FlowCalculator.qf((double)Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow, (double)this.limitValues[this.STEP_ATTUALE - 1], (double)this.limitValues[this.STEP_ATTUALE], (double)this.flowTable[this.STEP_ATTUALE - 1], (double)this.flowTable[this.STEP_ATTUALE]);
				this.CORREZIONE_OFFSET = (int)Math.Ceiling(interpolatedOffset);
				Form1.PrintLogReserved(StringVault.GetString(35639) + Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].NominalFlow.ToString() + StringVault.GetString(35646) + this.limitValues[this.STEP_ATTUALE - 1].ToString() + StringVault.GetString(35646) + this.limitValues[this.STEP_ATTUALE].ToString() + StringVault.GetString(35646) + this.flowTable[this.STEP_ATTUALE - 1].ToString() + StringVault.GetString(35646) + this.flowTable[this.STEP_ATTUALE].ToString() + StringVault.GetString(35648) + this.CORREZIONE_OFFSET.ToString());
				int offsetMagnitude;
				if (this.CORREZIONE_OFFSET >= 0)
				{
					offsetMagnitude = this.CORREZIONE_OFFSET;
				}
				else
				{
					offsetMagnitude = this.CORREZIONE_OFFSET * -1;
				}
				// An oversized offset is not clamped here; it stops the search.
				if (offsetMagnitude > Form1.datitest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].MaxCorrection || this.STEP_ATTUALE >= 8)
				{
					continua = false;
				}
			}
			if (continua)
			{
				this.STEP_ATTUALE++;
				this.stato_test[this.INDICE_TEST] = StringVault.GetString(35672);
				Form1.PrintLogReserved(StringVault.GetString(35684) + segment + StringVault.GetString(35713) + this.CORREZIONE_OFFSET.ToString());
				if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] < this.ottimalemin)
				{
					this.CORREZIONE_ATTUALE = this.CORREZIONE_OFFSET;
					this.animazione_correzione = StringVault.GetString(35656);
					RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
				}
				if (this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE] > this.ottimalemax)
				{
					this.CORREZIONE_ATTUALE = this.CORREZIONE_OFFSET;
					this.animazione_correzione = StringVault.GetString(35718);
				}
				return continua;
			}
			// The status text depends on whether the piezo coding limit flag was set. The flag is
			// cleared only on this branch, while the adjusting routine clears it unconditionally.
			if (RAGGIUNTO_LIMITE_CODIFICA_PIEZO)
			{
				RAGGIUNTO_LIMITE_CODIFICA_PIEZO = false;
				this.listView1.Items[this.INDICE_TEST].SubItems[4].Text = StringVault.GetString(35737);
			}
			else
			{
				this.listView1.Items[this.INDICE_TEST].SubItems[4].Text = StringVault.GetString(35745);
			}
			this.stato_test[this.INDICE_TEST] = StringVault.GetString(35750);
			this.CODING_IMPOSSIBLE[this.INIETTORE_DA_TESTARE] = true;
			this.listView1.Items[this.INDICE_TEST].BackColor = Color.LightSkyBlue;
			this.listView1.Items[this.INDICE_TEST].SubItems[2].Text = this.RISULTATO_TEST[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].ToString(StringVault.GetString(35761));
			Form1.PrintLog(StringVault.GetString(35765) + this.listView1.Items[this.INDICE_TEST].SubItems[2].Text);
			// Unlike the adjusting routine, this saves under testLabel instead of the bare row
			// text.
			this.SaveTestRecord(testLabel, this.sogliamin.ToString(StringVault.GetString(35761)) + StringVault.GetString(35635) + this.sogliamax.ToString(StringVault.GetString(35761)), this.portate_rilevate, StringVault.GetString(35745), Form1.datatest[this.INIETTORE_DA_TESTARE, this.TEST_DA_ESEGUIRE].codifica);
			this.StoreCorrection(segment);
			this.STEP_ATTUALE = 0;
			this.procedi_col_test = false;
			return continua;
		}
	}
}
