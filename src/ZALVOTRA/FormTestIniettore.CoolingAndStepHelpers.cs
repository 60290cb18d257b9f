/*
 * Drives an injector's cooling sequence, judges a measured flow against an optimum window, checks
 * coding prerequisites, triggers a response-time measurement and stores correction values.
 * RunCoolingStep is a state machine on FASE_COOLING. Each call performs at most one phase, so it
 * only makes progress when called repeatedly. When it finishes, it puts FASE_TEST and FASE_COOLING
 * back to 1. INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE and INDICE_TEST select the injector, the test
 * and the list row that all these methods read and write, while the bench state they use lives in
 * static fields of Form1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
	public partial class FormTestIniettore : Form
	{
		#region methods

		/// <summary>
		/// Copies subitems 1, 2 and 4 of row INDICE_TEST into SaveTestRecord, passing empty strings
		/// in the second and fifth arguments, so the row must exist and have at least five
		/// subitems.
		/// </summary>
		private void PrepareRowForTest()
		{
			string instr = listView1.Items[INDICE_TEST].SubItems[1].Text;
			SaveTestRecord(instr, "", listView1.Items[INDICE_TEST].SubItems[2].Text, listView1.Items[INDICE_TEST].SubItems[4].Text, "");
		}

		/// <summary>
		/// Every call clears the time label and resets the progress maximum and QUANTOMANCA to the
		/// same table value before running the current phase.
		/// </summary>
		private void RunCoolingStep()
		{
			label_time.Text = "";
			progressBar1.Maximum = ConstantTable.cvd(359);
			Form1.QUANTOMANCA = ConstantTable.cvd(359);

			switch (FASE_COOLING)
			{
				// On RACER machines this hides the chart, shows the continue button and parks in
				// the waiting phase numbered by ConstantTable.cvd(104), which the default branch
				// handles. On other machines it goes straight to phase 2.
				case 1:
					SetPilotingActive(false);
					if (Form1.MACHINE.ToUpper() == "RACER")
					{
						chart1.Visible = false;

						statusLabel.Text = "Waiting to reach cooling pressure of " + Form1.COOLING_PRESSURE.ToString() + " MPa";
						button_continue.Visible = true;
						procedi_col_test = false;

						FASE_COOLING = ConstantTable.cvd(104);
					}
					else
					{
						FASE_COOLING = 2;
					}
					break;
				case 2:
					// Sets velocity and pressure, queues the valve and measurement commands, then
					// jumps to phase 4. Phase 3 is never entered from here.
					ApplyVelocityAndPressure(ConstantTable.cvd(360), Form1.COOLING_PRESSURE, ConstantTable.cvd(746));
					Form1.aggiungicomando_oneshot(Form1.comando.SET_EVD_ON);
					Form1.aggiungicomando_oneshot(Form1.comando.SET_EVR_OFF);
					Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_INIETTORE);
					Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
					Form1.TEST_FLOWDIVISOR = ConstantTable.dfi(9);
					Form1.INJECTIONRATE_ATTUALE = ConstantTable.cvd(24);
					chart1.Visible = false;
					Form1.AGGIORNA_GRAFICO_INIETTORE = false;
					if (MOSTRA_TEMPO_DI_APERTURA[INIETTORE_DA_TESTARE] == false)
					{
						label_tempoapertura.Text = "";
					} else {
						label_tempoapertura.Text = Form1.COOLING_PULSETIME.ToString("0");
					}
					// In the simulator the pulse time is shown even when MOSTRA_TEMPO_DI_APERTURA
					// would hide it.
					if (Form1.SIMULATORE)
					{
						label_tempoapertura.Text = Form1.COOLING_PULSETIME.ToString("0");
					}

					statusLabel.Text = "Waiting Bench to be stable";
					label_testincorso.Text = "Cooling injector #" + INIETTORE_DA_TESTARE.ToString() + StringTable.cva(36295);
					FASE_COOLING = 4;
					break;
				case 3:
					break;
				case 4:
					// Both times are the cooling pulse time times ten, minus a per-injector
					// amount. For example, a pulse time of 100 with an amount of 50 gives 950.
					float tempoimpiegosecondi = Form1.COOLING_PULSETIME * 10 - INJ_microsecondi_da_togliere[INIETTORE_DA_TESTARE];
					float tempomicrodidopfronte = Form1.COOLING_PULSETIME * 10 - Form1.pilotaggio_inj[INIETTORE_DA_TESTARE].tslopeup;

					// The pulser path is used only when a pulser is present and its channel
					// matches the injector under test. Otherwise the two computed times go to
					// SendInjectionSettings.
					if (Form1.impulsatore == true && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
						ConfigurePulser((uint)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].TotalPulseTime, (ushort)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType, TEST_DA_ESEGUIRE);
					else
						SendInjectionSettings(Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].InjectionRate, tempoimpiegosecondi, tempomicrodidopfronte);

					if (Form1.bench_evolution == true)
					{
						Form1.aggiungicomando_oneshot(Form1.comando.ATTIVA_ARIA);
					}
					FASE_COOLING++;
					break;
				case 5:
					// The sequence stays in phase 5 until the recirculation temperature drops to
					// SOGLIA_RAFFREDDAMENTO_LO or below. The air is turned off in the same call
					// that advances the phase.
					if (Form1.TEMPERATURA_RICIRCOLO <= Form1.SOGLIA_RAFFREDDAMENTO_LO)
					{
						FASE_COOLING++;
						if (Form1.bench_evolution == true)
						{
							Form1.aggiungicomando_oneshot(Form1.comando.DISATTIVA_ARIA);
						}
					}
					break;
				case 6:
					// Stops piloting, and also stops the pulser under the same condition as phase
					// 4. It then resets both phase counters and clears the cooling flags. RACER
					// machines again wait for the continue button.
					SetPilotingActive(false);
					if (Form1.impulsatore == true && Form1.PiezoBoardChannel == INIETTORE_DA_TESTARE)
						StopInjectionTest();

					FASE_TEST = 1;
					FASE_COOLING = 1;
					Form1.TESTCOOLING_INCORSO = false;
					Form1.simula_cooling = false;
					if (Form1.MACHINE.ToUpper() == "RACER")
					{
						string nomemessaggio = "Cooling End. Sending " + Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].SettedPressure.ToString() + " MPa";
						statusLabel.Text = nomemessaggio; 
						procedi_col_test = false;
						button_continue.Visible = true;
					}

					break;
				default:
					// Only the waiting phase acts here. It moves to phase 2 once the pressure lies
					// strictly within COOLING_PRESSURE plus or minus the cvd(69) value, so a
					// reading exactly on either bound keeps waiting.
					if (FASE_COOLING == ConstantTable.cvd(104))
					{
						if (Form1.PRESSIONE_ATTUALE > Form1.COOLING_PRESSURE - ConstantTable.cvd(69) && Form1.PRESSIONE_ATTUALE < Form1.COOLING_PRESSURE + ConstantTable.cvd(69)) { FASE_COOLING = 2; }
					}
					break;
			}

		}

		/// <summary>
		/// Resets the row's state and colour before judging. Any early return leaves the row grey.
		/// </summary>
		private void EvaluateTestResult()
		{
			Form1.PrintLogReserved("Database consultation");
			stato_test[INDICE_TEST] = "";
			listView1.Items[INDICE_TEST].BackColor = Color.Gainsboro;

			// The negated comparisons make the range inclusive of ottimalemin and ottimalemax.
			// They also reject a NaN result, because both comparisons are false for NaN.
			if (!(RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] >= ottimalemin) || !(RISULTATO_TEST[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE] <= ottimalemax))
			{
				CODING_IMPOSSIBLE[INIETTORE_DA_TESTARE] = true;
				STEP_ATTUALE = 0;
				listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("000.00");
				listView1.Items[INDICE_TEST].SubItems[4].Text = StringTable.cva(35872);
				Form1.PrintLog(StringTable.cva(35881) + Form1.FLUSSO_INJ.ToString("000.00"));
				return;
			}

			STEP_ATTUALE = 0;
			listView1.Items[INDICE_TEST].SubItems[2].Text = Form1.FLUSSO_INJ.ToString("000.00");
			listView1.Items[INDICE_TEST].SubItems[4].Text = "Test terminato correttamente! COD {OK}";
			Form1.PrintLog("Flusso iniettore " + Form1.FLUSSO_INJ.ToString("000.00"));

			// The D30 code mapping runs only for a nonzero Position, and Position is cast to byte.
			if (Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Position != 0 && Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "D30")
			{
				codeMapper.ProcessMeasurement((byte)Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Position, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].NominalFlow, Form1.FLUSSO_INJ, Form1.datitest[INIETTORE_DA_TESTARE, TEST_DA_ESEGUIRE].Resolution);
			}
		}

		/// <summary>
		/// Does nothing unless coding is enabled for the injector. Each failed check resets
		/// STEP_ATTUALE, clears stato_test for every list row, deactivates the test and shows a
		/// message. No check returns early, so one call can show several messages.
		/// </summary>
		private void CheckInjectorCoding()
		{
			if (!CODIFICA_INJ[INIETTORE_DA_TESTARE])
				return;

			if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "IPROCK")
			{
				if (Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "C3I")
				{
					// The path joins StartupPath with forward slashes.
					if (!System.IO.File.Exists(Application.StartupPath + "/LogisticTestFiles/LLBD_alt.ini"))
					{
						STEP_ATTUALE = 0;
						for (int i = 0; i < listView1.Items.Count; i = i + 1)
						{
							stato_test[i] = "";
						}
						DISATTIVAZIONE_TEST(true);
						statusLabel.Text = "";
						MessageBox.Show("File LLBD_alt.ini non trovato sull'unità di presa dati telemetrici.\nVerificare esistenza." +
						"\nVerificare il collegamento C3I" +
						"\nVerificare lo stato di autorizzazione." +
						"\nEseguire il programma InjectorCoder Come Amministratore");
					}
					// A missing acr on the C3I connection is reported whether or not the file
					// check above failed.
					if (!Form1.Conn_C3I.acr)
					{
						STEP_ATTUALE = 0;
						for (int i = 0; i < listView1.Items.Count; i = i + 1)
						{
							stato_test[i] = "";
						}
						DISATTIVAZIONE_TEST(true);
						statusLabel.Text = "";
						MessageBox.Show(StringTable.cva(35969));
					}
				}
				if (Form1.datiiniettore[INIETTORE_DA_TESTARE].CodeType == "C3I")
				{
					// On KRIZIA or KISIZ machines, a missing acr raises this message in addition
					// to the one at the earlier acr check.
					if ((Form1.MACHINE.ToUpper().Contains("KRIZIA")
							|| Form1.MACHINE.ToUpper().Contains("KISIZ"))
					&& !Form1.Conn_C3I.acr)
					{
						STEP_ATTUALE = 0;
						for (int i = 0; i < listView1.Items.Count; i = i + 1)
						{
							stato_test[i] = "";
						}
						DISATTIVAZIONE_TEST(true);
						statusLabel.Text = "";
						MessageBox.Show("Verificare C3l piedinato <> USB Dongle seriale <> installato Driver seriale <> CutedLDDongle.exe lanciato come Amministratore", "InjectorCoder", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}

			// This Bosch check is separate from the IPROCK branch and requires QRCODER_CONNESSO.
			if (Form1.datiiniettore[INIETTORE_DA_TESTARE].Manufacturer.ToUpper() == "BOSCH"
			&& !Form1.QRCODER_CONNESSO)
			{
				STEP_ATTUALE = 0;
				for (int i = 0; i < listView1.Items.Count; i = i + 1)
				{
					stato_test[i] = "";
				}
				DISATTIVAZIONE_TEST(true);

				statusLabel.Text = "";
				MessageBox.Show(@"Test terminato!");
			}
		}

		/// <summary>
		/// Does nothing unless the bench is an evolution bench. The PWM command carries TRIGGER_RT
		/// after a comma.
		/// </summary>
		private void HandleResponseTime()
		{
			bool biobench = Form1.bench_evolution;
			if (biobench == false)
			{
				return;
			}
			Form1.aggiungicomando_oneshot(Form1.comando.INVIA_PWM + "," + Form1.TRIGGER_RT);
			// In the simulator the injector's stored ResponseTime is copied in as the detected
			// value, after the response-time buffer is emptied.
			if (Form1.SIMULATORE == true)
			{
				Form1.visualizza_tempo_risposta = true;
				Form1.svuota_buffer_tempo_di_risposta();
				TEMPO_RISPOSTA_RILEVATO[INIETTORE_DA_TESTARE] = Form1.datiiniettore[INIETTORE_DA_TESTARE].ResponseTime;
			}
		}

		/// <summary>
		/// After ExtractSegment, each of the 15 recognised segments writes CORREZIONE_ATTUALE into
		/// columns 1 to 15 of correzione for the current injector. Columns 4, 6, 8 and 10 to 15
		/// also set PUNTI_DENSO to that column number, so the segment for column 6 gives
		/// PUNTI_DENSO 6. An unmatched segment changes nothing.
		/// </summary>
		private void StoreCorrection(string segment)
		{
			segment = ExtractSegment(segment);
			if (segment == StringTable.cva(36086))
			{
				correzione[INIETTORE_DA_TESTARE, 1] = CORREZIONE_ATTUALE;
			}
			else if (segment == StringTable.cva(36090))
			{
				correzione[INIETTORE_DA_TESTARE, 2] = CORREZIONE_ATTUALE;
			}
			else if (segment == StringTable.cva(36094))
			{
				correzione[INIETTORE_DA_TESTARE, 3] = CORREZIONE_ATTUALE;
			}
			else if (segment == StringTable.cva(36610))
			{
				correzione[INIETTORE_DA_TESTARE, 4] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 4;
			}
			else if (segment == StringTable.cva(36614))
			{
				correzione[INIETTORE_DA_TESTARE, 5] = CORREZIONE_ATTUALE;
			}
			else if (segment == StringTable.cva(36618))
			{
				correzione[INIETTORE_DA_TESTARE, 6] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 6;
			}
			else if (segment == StringTable.cva(36622))
			{
				correzione[INIETTORE_DA_TESTARE, 7] = CORREZIONE_ATTUALE;
			}
			else if (segment == StringTable.cva(36626))
			{
				correzione[INIETTORE_DA_TESTARE, 8] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 8;
			}
			else if (segment == StringTable.cva(36630))
			{
				correzione[INIETTORE_DA_TESTARE, 9] = CORREZIONE_ATTUALE;
			}
			else if (segment == StringTable.cva(36634))
			{
				correzione[INIETTORE_DA_TESTARE, 10] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 10;
			}
			else if (segment == StringTable.cva(36638))
			{
				correzione[INIETTORE_DA_TESTARE, 11] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 11;
			}
			else if (segment == StringTable.cva(36642))
			{
				correzione[INIETTORE_DA_TESTARE, 12] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 12;
			}
			else if (segment == StringTable.cva(36646))
			{
				correzione[INIETTORE_DA_TESTARE, 13] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 13;
			}
			else if (segment == StringTable.cva(36650))
			{
				correzione[INIETTORE_DA_TESTARE, 14] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 14;
			}
			else if (segment == StringTable.cva(36654))
			{
				correzione[INIETTORE_DA_TESTARE, 15] = CORREZIONE_ATTUALE;
				PUNTI_DENSO = 15;
			}
		}
		#endregion
	}
}
