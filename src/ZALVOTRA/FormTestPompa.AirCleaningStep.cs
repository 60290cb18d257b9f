/*
 * Runs one air-cleaning pump test as a state machine kept in FASE_TEST: each call to RunTestPhase
 * runs the step for the current phase and may switch to another. Phase 0 queues vacuum, current,
 * speed and inverter commands on Form1's one-shot queue, then waits either for the QUANTOMANCA
 * countdown (phase 1) or for the procedi_col_test flag (phase 102). Both paths set the target
 * through SetTargetPressure, arm the PID if it is not yet active and wait in phase 4 for pressure.
 * Phase 6 then samples FLUSSO_PUMP until the countdown ends and writes the result to the list and
 * report. CountPumpTestByManufacturer updates Form1's shared statistics counters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Dundas.Charting.WinControl;

namespace ZALVOTRA
{
	public partial class FormTestPompa : Form
	{
		/// <summary>
		/// Always bumps the total pump-test and test counters, then at most one manufacturer
		/// counter; a manufacturer not among the four checked names adds only to the totals.
		/// </summary>
		void CountPumpTestByManufacturer()
		{
			Form1.Counters.test_pompe += 1;
			Form1.Counters.numero_tests += 1;
					
			// ToUpper makes the match case-insensitive, so "Bosch" and "BOSCH" both count here.
			if(Form1.datipompa.Manufacturer.ToUpper()==("BOSCH"))
			{
				Form1.Counters.test_pompe_bosch += 1;
			}
			else if(Form1.datipompa.Manufacturer.ToUpper()==("DELPHI"))
			{
				Form1.Counters.test_pompe_delphi += 1;
			}
			else if(Form1.datipompa.Manufacturer.ToUpper()==("DENSO"))
			{
				Form1.Counters.test_pompe_denso += 1;
			}
			else if(Form1.datipompa.Manufacturer.ToUpper()==("SIEMENS"))
			{
				Form1.Counters.test_pompe_siemens += 1;
			}
		
		}

		
		/// <summary>
		/// Stores the target in Form1.PRESSIONE_SETTATA before starting the ramp. A target up to
		/// 190 passes the same value as all three ramp arguments. A higher target passes 190 as the
		/// second argument and a quarter of the target, by integer division, as the third; for
		/// example, 250 gives (250, 190, 62).
		/// </summary>
		void SetTargetPressure(int abassa)
		{
			Form1.PRESSIONE_SETTATA = abassa;
			
			// impostazione della rampa
			if(abassa <= 190)
				Form1.StartRampPressure(Form1.PRESSIONE_SETTATA,Form1.PRESSIONE_SETTATA,Form1.PRESSIONE_SETTATA);
			else if (abassa < 130)
				Form1.StartRampPressure(Form1.PRESSIONE_SETTATA,190,Form1.PRESSIONE_SETTATA);
			else
				Form1.StartRampPressure(Form1.PRESSIONE_SETTATA,190,Form1.PRESSIONE_SETTATA/4);	// /4
		}
		
		
		/// <summary>
		/// Runs only the step for the current FASE_TEST value. Progress across phases relies on the
		/// method being called again.
		/// </summary>
		void RunTestPhase()
		{
			string stato="", log="";
			
			switch(FASE_TEST)
			{
				case 0:
					Form1.log_operazione = "TESTPOMP";
					
					label_nominal.Text = "";
					
					Form1.PrintLog("inizio test pompa "+Form1.datipompa.Model+" "+Form1.log_operazione);
					
					resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor=System.Drawing.Color.LightGreen;
					chart1.Visible = false;
					
					// Any Vacuum value other than "ON", in any letter case, forces the vacuum off.
					if(Form1.test_aircleaning[SUBTEST].Vacuum.ToUpper()=="ON")
						Form1.forza_stato_vacuum_on = true;
					else
						Form1.forza_stato_vacuum_off = true;
					
					Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_POMPA);
					Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
					
					// richiesta corrente
					if(Form1.datipompa.estensione == "STD")
						ApplyCurrentSettings(Form1.datidrv.NominalCurrent.ToString("F1"),
						                                        Convert.ToString(Form1.test_aircleaning[SUBTEST].I_RegulatorCurrent,Form1.NumberFormat),
						                                        Convert.ToString(Form1.test_aircleaning[SUBTEST].II_RegulatorCurrent,Form1.NumberFormat));
					else
						ApplyCurrentSettings(Form1.test_aircleaning[SUBTEST].DRV_Current.ToString("F1"),
						                                        Convert.ToString(Form1.test_aircleaning[SUBTEST].I_RegulatorCurrent,Form1.NumberFormat),
						                                        Convert.ToString(Form1.test_aircleaning[SUBTEST].II_RegulatorCurrent,Form1.NumberFormat));
					
					Form1.VELOCITA_SETTATA=Form1.test_aircleaning[SUBTEST].MotorSpeed;

					// When the speed is not requested here, the branch below skips the inverter
					// start and phase 1, and instead waits for the operator with the target
					// pressure forced to 0.
					if(!Form1.RICHIEDI_VELOCITA)
					{
						stato = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
						// The inverter voltage string from calcola_velocita is appended to the
						// command after a '|' separator, the same form later used for the pressure
						// command.
						Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER+'|'+stato);

						if(Form1.INVERTER_UTILIZZATO == "ABB")
						{
							if(Form1.datipompa.PumpDirection.ToUpper()=="LEFT")
								Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_SINISTRA_ABB);
							else
								Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_DESTRA_ABB);

							Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_ABB);
						}
						else
						{
							if(Form1.datipompa.PumpDirection.ToUpper()=="LEFT")
								Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_LEFT);
							else
								Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_RIGHT);
						}

						// Phase 1 waits for this five-count countdown before setting the pressure.
						Form1.QUANTOMANCA = 5;
						Form1.PrintLog("richiedo velocita': "+Form1.VELOCITA_SETTATA);

						FASE_TEST=1;
						break;
					}
					else
					{
						Form1.PRESSIONE_SETTATA=0;
					}
					
					stato = "dati richiesti\nMotor speed: "+Form1.VELOCITA_SETTATA.ToString()+" rpm\nVacuum: "+Form1.test_aircleaning[SUBTEST].Vacuum;
					StatusLabel.Text = stato;
					Application.DoEvents();
					
					log = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
					Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE+'|'+log);
					
					chart1.Visible = false;
					button_continue.Visible = true;
					// Phase 102 does nothing until procedi_col_test becomes true again, so
					// clearing it here holds the test at that step.
					procedi_col_test = false;
					
					FASE_TEST=102;
					break;
					
				case 1:
					if(Form1.QUANTOMANCA<=0)
					{
						// qui imposto la pressione e partono i 5 secondi
						
						SetTargetPressure(Form1.test_aircleaning[SUBTEST].SettedPressure);
						// The countdown is reloaded with the test time, which is then both the
						// progress-bar range and the time allowed to reach the pressure in phase
						// 4.
						Form1.QUANTOMANCA=Form1.test_aircleaning[SUBTEST].TestTime;
						
						progressBar1.Value=0;
						progressBar1.Maximum = Form1.QUANTOMANCA;
						
						// impostazione del pid
						if(!Form1.pid_gia_attivato)
						{
							// Arms the PID start only once; if it is already active, the running
							// PID is left as it is.
							Form1.partenza_pid=true;
							Form1.tick5sec=0;
						}
						
						StatusLabel.Text = "Attendo pressione";
						
						FASE_TEST=4;
						Form1.PrintLog(string.Concat("richiesta pressione ", Form1.test_aircleaning[SUBTEST].SettedPressure.ToString()));
					}
						
					break;
					
				case 102:
					if(procedi_col_test)
					{
						Form1.QUANTOMANCA=Form1.test_aircleaning[SUBTEST].TestTime;
						
						SetTargetPressure(Form1.test_aircleaning[SUBTEST].SettedPressure);
						
						Form1.QUANTOMANCA=Form1.test_aircleaning[SUBTEST].TestTime;
						
						progressBar1.Value=0;
						progressBar1.Maximum = Form1.QUANTOMANCA;
					
						// impostazione del pid
						if(!Form1.pid_gia_attivato)
						{
							Form1.partenza_pid=true;
							Form1.tick5sec=0;
						}
					
						// Unlike phase 1, this path also switches the EVF on, the counterpart of
						// SET_EVF_OFF in phase 0.
						Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_ON);
					
						StatusLabel.Text = "Attendo depressione";
						button_continue.Visible=false;
						
						FASE_TEST=4;
						
						Form1.PrintLog("richiesta pressione "+Form1.test_aircleaning[SUBTEST].SettedPressure.ToString());
					}
					break;
					
				case 4:
					// attendo la depressione
					if(Form1.PRESSIONE_ATTUALE > Form1.PRESSIONE_SETTATA-2 && Form1.PRESSIONE_ATTUALE < Form1.PRESSIONE_SETTATA+2)
					{
						// Pressure counts as reached only strictly inside ±2 of the target; for a
						// target of 100, readings 99 to 101 pass and 98 or 102 do not.
						FASE_TEST++;
						break;
					}
					else if(Form1.QUANTOMANCA<=1)
					{
						FASE_TEST=6;
						// On timeout, the countdown is set to 1, so phase 6 still samples a flow
						// reading before it finishes.
						Form1.QUANTOMANCA=1;
						StartPumpTestButtonClick(null,null);
						MessageBox.Show("Non ho raggiunto le condizioni di pressione!");
						Form1.PrintLog("Non ho raggiunto le condizioni di pressione!");
					}
					break;
					
				case 5:
					// Moves on once the countdown is at or below the configured test time.
					if(Form1.QUANTOMANCA<=Form1.test_aircleaning[SUBTEST].TestTime)
						FASE_TEST=6;
					break;
					
				case 6:
					
					// Overwritten on every call, so the result kept is the last flow reading taken
					// before the countdown reaches zero.
					RISULTATOTEST = Form1.FLUSSO_PUMP;
					
					if(Form1.QUANTOMANCA<=0)
					{
						StatusLabel.Text = "";
						
						// stampo i dati di test
						Form1.PrintLog("risultato test : "+RISULTATOTEST.ToString("F1")+" l/h");
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text = RISULTATOTEST.ToString("F1")+" l/h";
						
						// rimetto a posto il colore della lista esami
						resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = System.Drawing.Color.Gainsboro;
						
						// Resetting to 0 lets the next call start a fresh test from the setup
						// step.
						FASE_TEST=0;
						
						stato_test[TESTPOMPA_DAESEGUIRE]="IN_CORSO";
						
						// The report row gets the list's first column, a blank field, the
						// formatted flow value and the third column, in that order.
						SaveReportEntry(
							resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[0].Text,
							" ",
							resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[1].Text,
							resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[2].Text);
					}
					break;
					
			}
		}
	}
}
