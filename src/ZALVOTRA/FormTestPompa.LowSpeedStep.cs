/*
 * Runs one low-speed pump test as a phase machine. Each call to RunPumpTest reads FASE_TEST, does
 * the work for that phase, stores the next phase and returns, so the test only advances when the
 * method is called again. Setup shows the limits of the current Form1.test_lowspeed[SUBTEST] entry
 * and queues machine commands. It then either starts the motor itself or waits for
 * button_continue. The later phases load the countdown Form1.QUANTOMANCA with adjusting plus test
 * time, wait out the adjusting part, then wait out the rest before judging pressure or flow. State
 * is shared through Form1's static fields and this form's resultsList, chart1 and stato_test.
 */
using Dundas.Charting.WinControl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
	public partial class FormTestPompa : Form
	{
		/// <summary>
		/// Every branch ends in a return, so exactly one phase runs per call. The phase values are
		/// 0, IntConstants.cvd(4), cvd(104), cvd(1) and 3. Any other value makes the call do
		/// nothing.
		/// </summary>
		private void RunPumpTest()
		{
			// Setup phase: log the test, highlight its row in resultsList, show the limits,
			// configure vacuum, current and speed, then pick the automatic or the operator-driven
			// path.
			if (FASE_TEST == 0)
			{
				Form1.log_operazione = StringVault.GetString(66789) + Form1.test_lowspeed[SUBTEST].Test;
				Form1.PrintLog(StringVault.GetString(66794) + Form1.datipompa.Model + StringVault.GetString(66809) + Form1.log_operazione);
				resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.LightGreen;
				// The label shows a ranged flow, a single flow limit or a minimum pressure. A flow
				// limit below the dfi(8) threshold counts as not set.
				if (Form1.datipompa.estensione == StringVault.GetString(66811))
				{
					// The 66811 extension is always labelled by minimum pressure, whatever flow
					// limits the entry holds.
					label_nominal.Text = StringVault.GetString(66814) + Form1.test_lowspeed[SUBTEST].MinPressure + StringVault.GetString(67331);
				}
				else if (Form1.test_lowspeed[SUBTEST].MinFlow >= IntConstants.dfi(8) && Form1.test_lowspeed[SUBTEST].MaxFlow >= IntConstants.dfi(8))
				{
					label_nominal.Text = Form1.test_lowspeed[SUBTEST].MinFlow.ToString(StringVault.GetString(67334)) + StringVault.GetString(67340) + Form1.test_lowspeed[SUBTEST].MaxFlow.ToString(StringVault.GetString(67334)) + StringVault.GetString(67344);
				}
				else
				{
					// These three ifs are mutually exclusive, so at most one writes the label.
					if (Form1.test_lowspeed[SUBTEST].MinFlow < IntConstants.dfi(8) && Form1.test_lowspeed[SUBTEST].MaxFlow >= IntConstants.dfi(8))
					{
						label_nominal.Text = StringVault.GetString(67353) + Form1.test_lowspeed[SUBTEST].MaxFlow.ToString(StringVault.GetString(67334));
					}
					if (Form1.test_lowspeed[SUBTEST].MinFlow >= IntConstants.dfi(8) && Form1.test_lowspeed[SUBTEST].MaxFlow < IntConstants.dfi(8))
					{
						label_nominal.Text = StringVault.GetString(67355) + Form1.test_lowspeed[SUBTEST].MinFlow.ToString(StringVault.GetString(67334));
					}
					if (Form1.test_lowspeed[SUBTEST].MinFlow < IntConstants.dfi(8) && Form1.test_lowspeed[SUBTEST].MaxFlow < IntConstants.dfi(8))
					{
						label_nominal.Text = StringVault.GetString(66814) + Form1.test_lowspeed[SUBTEST].MinPressure + StringVault.GetString(67331);
					}
				}
				chart1.Visible = false;
				// The comparison upper-cases Vacuum, so its casing in the test data does not
				// matter. A null Vacuum would throw here.
				if (Form1.test_lowspeed[SUBTEST].Vacuum.ToUpper() == StringVault.GetString(67357))
				{
					// This sets only one of the two force flags and leaves the other as it was.
					Form1.forza_stato_vacuum_on = (IntConstants.cvd(4) != 0);
				}
				else
				{
					Form1.forza_stato_vacuum_off = (IntConstants.cvd(4) != 0);
				}
				Form1.aggiungicomando_oneshot(Form1.comando.KOBOLD_MISURA_POMPA);
				Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_OFF);
				// For the 66811 extension the driver current comes from
				// Form1.datidrv.NominalCurrent instead of the test's DRV_Current. Both regulator
				// currents always come from the test entry.
				if (Form1.datipompa.estensione == StringVault.GetString(66811))
				{
					ApplyCurrentSettings(Convert.ToString(Form1.datidrv.NominalCurrent, Form1.NumberFormat), Convert.ToString(Form1.test_lowspeed[SUBTEST].I_RegulatorCurrent, Form1.NumberFormat), Convert.ToString(Form1.test_lowspeed[SUBTEST].II_RegulatorCurrent, Form1.NumberFormat));
				}
				else
				{
					ApplyCurrentSettings(Convert.ToString(Form1.test_lowspeed[SUBTEST].DRV_Current, Form1.NumberFormat), Convert.ToString(Form1.test_lowspeed[SUBTEST].I_RegulatorCurrent, Form1.NumberFormat), Convert.ToString(Form1.test_lowspeed[SUBTEST].II_RegulatorCurrent, Form1.NumberFormat));
				}
				CountPumpTestByManufacturer();
				// Set before the branch because both paths read it: the automatic path logs it,
				// and the manual path puts it in the status text.
				Form1.VELOCITA_SETTATA = Form1.test_lowspeed[SUBTEST].MotorSpeed;
				// Automatic path: the speed is sent now and the motor is started without waiting
				// for the operator.
				if (!Form1.RICHIEDI_VELOCITA)
				{
					// The command text is the command plus the 66809 separator plus the formatted
					// value. The same pattern is used for the pressure command below.
					string speedValue = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
					Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + StringVault.GetString(66809) + speedValue);
					// One inverter type takes the direction and the start as separate commands.
					// The other type uses a start command that already encodes left or right.
					if (Form1.INVERTER_UTILIZZATO == StringVault.GetString(67358))
					{
						if (Form1.datipompa.PumpDirection.ToUpper() == StringVault.GetString(67362))
						{
							Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_SINISTRA_ABB);
						}
						else
						{
							Form1.aggiungicomando_oneshot(Form1.comando.SET_ROTAZIONE_DESTRA_ABB);
						}
						Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_ABB);
					}
					else if (Form1.datipompa.PumpDirection.ToUpper() == StringVault.GetString(67362))
					{
						Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_LEFT);
					}
					else
					{
						Form1.aggiungicomando_oneshot(Form1.comando.SET_START_MOTORE_KEB_RIGHT);
					}
					// Seeds a short countdown. Phase cvd(4) does nothing until QUANTOMANCA drops
					// below cvd(4).
					Form1.QUANTOMANCA = 3;
					Form1.PrintLog(StringVault.GetString(67369) + Form1.VELOCITA_SETTATA);
					FASE_TEST = IntConstants.cvd(4);
					return;
				}
				// Manual path: pressure is set to 0 and the form waits for the operator before any
				// test pressure is applied.
				Form1.PRESSIONE_SETTATA = 0;
				string pressureValue = Form1.calcola_pressione(Form1.PRESSIONE_SETTATA);
				Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + StringVault.GetString(66809) + pressureValue);
				StatusLabel.Text = StringVault.GetString(67391) + Form1.VELOCITA_SETTATA + StringVault.GetString(67400) + Form1.test_lowspeed[SUBTEST].Vacuum;
				// Cleared so that phase cvd(104) keeps returning until procedi_col_test becomes
				// true again.
				procedi_col_test = false;
				button_continue.Visible = (IntConstants.cvd(4) != 0);
				FASE_TEST = IntConstants.cvd(104);
				return;
			}
			if (FASE_TEST == IntConstants.cvd(4))
			{
				// Still counting down from the value seeded in setup, so try again on the next
				// call.
				if (Form1.QUANTOMANCA >= IntConstants.cvd(4))
				{
					return;
				}
				SetTargetPressure(Form1.test_lowspeed[SUBTEST].SettedPressure);
				// The countdown covers both stages. For example, TestTime 20 and AdjustingTime 10
				// give 30, and the progress bar spans the same 30.
				Form1.QUANTOMANCA = Form1.test_lowspeed[SUBTEST].TestTime + Form1.test_lowspeed[SUBTEST].AdjustingTime;
				progressBar1.Value = 0;
				progressBar1.Maximum = Form1.QUANTOMANCA;
				// Only starts the PID if it is not already running. tick5sec is zeroed at the same
				// moment it starts.
				if (!Form1.pid_gia_attivato)
				{
					Form1.partenza_pid = (IntConstants.cvd(4) != 0);
					Form1.tick5sec = 0;
				}
				StatusLabel.Text = StringVault.GetString(67417);
				Form1.PrintLog(StringVault.GetString(67432) + Form1.test_lowspeed[SUBTEST].SettedPressure);
				FASE_TEST = IntConstants.cvd(1);
				return;
			}
			// Operator-driven equivalent of phase cvd(4). It also sends SET_EVF_ON, which the
			// automatic path never does, and hides button_continue.
			if (FASE_TEST == IntConstants.cvd(104))
			{
				if (!procedi_col_test)
				{
					return;
				}
				SetTargetPressure(Form1.test_lowspeed[SUBTEST].SettedPressure);
				Form1.QUANTOMANCA = Form1.test_lowspeed[SUBTEST].TestTime + Form1.test_lowspeed[SUBTEST].AdjustingTime;
				progressBar1.Value = 0;
				progressBar1.Maximum = Form1.QUANTOMANCA;
				if (!Form1.pid_gia_attivato)
				{
					Form1.partenza_pid = (IntConstants.cvd(4) != 0);
					Form1.tick5sec = 0;
				}
				Form1.aggiungicomando_oneshot(Form1.comando.SET_EVF_ON);
				StatusLabel.Text = StringVault.GetString(67417);
				button_continue.Visible = false;
				Form1.PrintLog(StringVault.GetString(67432) + Form1.test_lowspeed[SUBTEST].SettedPressure);
				FASE_TEST = IntConstants.cvd(1);
				return;
			}
			// The chart series and strip line are rebuilt on every call while this phase waits.
			// Updates are requested through Form1.AGGIORNA_GRAFICO_POMPA, and the chart stays
			// hidden.
			if (FASE_TEST == IntConstants.cvd(1))
			{
				chart1.Visible = false;
				chart1.Series.Clear();
				chart1.Series.Add(StringVault.GetString(67459));
				chart1.Series[StringVault.GetString(67459)].ChartType = StringVault.GetString(67467);
				chart1.ChartAreas[0].AxisY.StripLines.Add(new StripLine());
				if (Form1.datipompa.estensione == StringVault.GetString(66811))
				{
					chart1.ChartAreas[StringVault.GetString(67459)].AxisY.StripLines[0].IntervalOffset = Form1.test_lowspeed[SUBTEST].MinPressure;
					chart1.ChartAreas[StringVault.GetString(67459)].AxisY.StripLines[0].StripWidth = IntConstants.dfj(65);
				}
				else if (Form1.test_lowspeed[SUBTEST].MaxFlow > Form1.test_lowspeed[SUBTEST].MinFlow && Form1.test_lowspeed[SUBTEST].MinFlow > IntConstants.dfi(8))
				{
					chart1.ChartAreas[StringVault.GetString(67459)].AxisY.StripLines[0].IntervalOffset = Form1.test_lowspeed[SUBTEST].MinFlow;
					chart1.ChartAreas[StringVault.GetString(67459)].AxisY.StripLines[0].StripWidth = Form1.test_lowspeed[SUBTEST].MaxFlow - Form1.test_lowspeed[SUBTEST].MinFlow;
				}
				else
				{
					chart1.ChartAreas[StringVault.GetString(67459)].AxisY.StripLines[0].IntervalOffset = Form1.test_lowspeed[SUBTEST].MinPressure;
					chart1.ChartAreas[StringVault.GetString(67459)].AxisY.StripLines[0].StripWidth = IntConstants.dfj(65);
				}
				chart1.ChartAreas[StringVault.GetString(67459)].AxisY.StripLines[0].BackColor = Color.LightGreen;
				Form1.AGGIORNA_GRAFICO_POMPA = (IntConstants.cvd(4) != 0);
				// Waits until only the test time is left, meaning the adjusting time has run out.
				// With TestTime 20 and AdjustingTime 10, this phase waits until the count goes
				// from 30 down to 20 or less.
				if (Form1.QUANTOMANCA > Form1.test_lowspeed[SUBTEST].TestTime)
				{
					return;
				}
				StatusLabel.Text = "";
				FASE_TEST = 3;
				return;
			}
			if (FASE_TEST != 3)
			{
				return;
			}
			// Measurement phase: the chart is shown while the remaining test time runs down, and
			// the result is read once QUANTOMANCA falls below cvd(4).
			chart1.Visible = (IntConstants.cvd(4) != 0);
			if (Form1.QUANTOMANCA >= IntConstants.cvd(4))
			{
				return;
			}
			if (Form1.datipompa.estensione == StringVault.GetString(66811))
			{
				// The measured value goes in SubItems[cvd(4)] and the verdict in SubItems[cvd(1)].
				// SaveReportEntry then reads both back from the list, so the report always matches
				// what is displayed.
				resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text = Form1.PRESSIONE_ATTUALE + StringVault.GetString(67331);
				if (Form1.PRESSIONE_ATTUALE >= Form1.test_lowspeed[SUBTEST].MinPressure)
				{
					resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67470);
					Form1.PrintLog(StringVault.GetString(67475) + Form1.PRESSIONE_ATTUALE);
				}
				else
				{
					resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67509);
					Form1.PrintLog(StringVault.GetString(67512) + Form1.PRESSIONE_ATTUALE);
				}
				SaveReportEntry(StringVault.GetString(67548), StringVault.GetString(67559) + Form1.test_lowspeed[SUBTEST].MinPressure, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text);
			}
			// Flow limits below the threshold are skipped, giving one-sided checks. When both are
			// below it, the pump is judged on pressure instead. These ifs are exclusive and
			// together cover every combination of limits.
			if (Form1.datipompa.estensione == StringVault.GetString(67563))
			{
				if (Form1.test_lowspeed[SUBTEST].MinFlow >= IntConstants.dfi(8) && Form1.test_lowspeed[SUBTEST].MaxFlow >= IntConstants.dfi(8))
				{
					resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text = Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)) + StringVault.GetString(67344);
					// Both bounds are inclusive. With limits 2.0 to 3.5, a flow of 3.5 passes and
					// 3.6 fails.
					if (Form1.FLUSSO_PUMP >= Form1.test_lowspeed[SUBTEST].MinFlow && Form1.FLUSSO_PUMP <= Form1.test_lowspeed[SUBTEST].MaxFlow)
					{
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67470);
						Form1.PrintLog(StringVault.GetString(67569) + Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)));
					}
					else
					{
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67509);
						Form1.PrintLog(StringVault.GetString(67090) + Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)));
					}
					SaveReportEntry(StringVault.GetString(67548), Form1.test_lowspeed[SUBTEST].MinFlow.ToString(StringVault.GetString(67334)) + StringVault.GetString(67340) + Form1.test_lowspeed[SUBTEST].MaxFlow.ToString(StringVault.GetString(67334)), resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text);
				}
				if (Form1.test_lowspeed[SUBTEST].MinFlow < IntConstants.dfi(8) && Form1.test_lowspeed[SUBTEST].MaxFlow >= IntConstants.dfi(8))
				{
					resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text = Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)) + StringVault.GetString(67344);
					if (Form1.FLUSSO_PUMP <= Form1.test_lowspeed[SUBTEST].MaxFlow)
					{
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67470);
						Form1.PrintLog(StringVault.GetString(67569) + Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)));
					}
					else
					{
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67509);
						Form1.PrintLog(StringVault.GetString(67090) + Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)));
					}
					SaveReportEntry(StringVault.GetString(67548), StringVault.GetString(67129) + Form1.test_lowspeed[SUBTEST].MaxFlow.ToString(StringVault.GetString(67334)), resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text);
				}
				if (Form1.test_lowspeed[SUBTEST].MinFlow >= IntConstants.dfi(8) && Form1.test_lowspeed[SUBTEST].MaxFlow < IntConstants.dfi(8))
				{
					resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text = Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)) + StringVault.GetString(67344);
					if (Form1.FLUSSO_PUMP >= Form1.test_lowspeed[SUBTEST].MinFlow)
					{
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67470);
						Form1.PrintLog(StringVault.GetString(67569) + Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)));
					}
					else
					{
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67509);
						Form1.PrintLog(StringVault.GetString(67090) + Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)));
					}
					SaveReportEntry(StringVault.GetString(67548), StringVault.GetString(66814) + Form1.test_lowspeed[SUBTEST].MinFlow.ToString(StringVault.GetString(67334)), resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text);
				}
				if (Form1.test_lowspeed[SUBTEST].MinFlow < IntConstants.dfi(8) && Form1.test_lowspeed[SUBTEST].MaxFlow < IntConstants.dfi(8))
				{
					// With no usable flow limit, the pressure reading and MinPressure decide the
					// verdict, as for the 66811 extension.
					resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text = Form1.PRESSIONE_ATTUALE + StringVault.GetString(67331);
					if (Form1.PRESSIONE_ATTUALE >= Form1.test_lowspeed[SUBTEST].MinPressure)
					{
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67470);
						Form1.PrintLog(StringVault.GetString(67569) + Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)));
					}
					else
					{
						resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text = StringVault.GetString(67509);
						Form1.PrintLog(StringVault.GetString(67090) + Form1.FLUSSO_PUMP.ToString(StringVault.GetString(67334)));
					}
					SaveReportEntry(StringVault.GetString(67548), StringVault.GetString(67559) + Form1.test_lowspeed[SUBTEST].MinPressure, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(4)].Text, resultsList.Items[TESTPOMPA_DAESEGUIRE].SubItems[IntConstants.cvd(1)].Text);
				}
			}
			// Reached whether or not a verdict was written. If estensione matches neither string,
			// the row is still closed without a result.
			resultsList.Items[TESTPOMPA_DAESEGUIRE].BackColor = Color.Gainsboro;
			stato_test[TESTPOMPA_DAESEGUIRE] = StringVault.GetString(67130);
			// Returning to 0 means the next call starts setup again, using whatever SUBTEST and
			// TESTPOMPA_DAESEGUIRE hold at that time.
			FASE_TEST = 0;
		}
	}
}
