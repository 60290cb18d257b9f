/*
 * These handlers turn operator setpoints from the free-test gauges into one-shot commands queued
 * through Form1.aggiungicomando_oneshot, and read and update shared Form1 state such as the
 * test-running flags, pump and injector data and PID flags. Pump speed and duty-cycle handlers act
 * only while a free pump or injector test is running, and they switch pressure control off or on
 * before sending their values. Injector timing splits one value into an inrush part and a
 * remainder before writing FPGA registers. The Denso sequence sends a fixed command chain for the
 * encoder variant, then for the proximity variant.
 */
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;
 
namespace ZALVOTRA
{
	public partial class FormTestFree : Form
	{
		private void StartPumpSpeedTest(int incremento_valore)
		{
			// Stays empty when no free test runs, so the method then queues nothing and changes no
			// state.
			string text = "";
			if (Form1.TESTINCORSO_FREEPUMP || Form1.TESTINCORSO_FREEINJ)
			{
				// Pressure control is switched off before the new speed is sent, so the queue
				// holds the mode change ahead of the voltage command.
				Form1.aggiungicomando_oneshot(Form1.comando.SET_CONTROLLO_PRESSIONE_OFF);
				Form1.VELOCITA_SETTATA = incremento_valore;
				// The stored setpoint goes through calcola_velocita, and the text it returns is
				// appended to the inverter voltage command.
				text = Form1.calcola_velocita(Form1.VELOCITA_SETTATA);
				Form1.partenza_pid = IntConstants.GetInt(4) != 0;
				Form1.aggiungicomando_oneshot(Form1.comando.SET_TENSIONE_INVERTER + StringVault.GetString(18719) + text);
				// The PID flags and tick5sec are changed only after both commands are queued.
				Form1.pid_gia_attivato = IntConstants.GetInt(2) != 0;
				Form1.tick5sec = IntConstants.GetInt(2);
			}
		}
		
		private void UpdatePump1DutyCycle(int incremento_valore)
		{
			if (Form1.TESTINCORSO_FREEINJ || Form1.TESTINCORSO_FREEPUMP)
			{
				Form1.aggiungicomando_oneshot(Form1.comando.SET_CONTROLLO_PRESSIONE_ON);
			}
			if (Form1.TESTINCORSO_FREEPUMP)
			{
				// impostaregolatori runs only in the pump test; in the injector test only the
				// pressure-control command is sent.
				impostaregolatori();
			}
			// The duty-cycle command needs all four conditions, including a pump type that matches
			// a stored string; otherwise only the indicator below changes.
			if (Form1.TESTINCORSO_FREEPUMP && PILOTAGGIO_DENSO && Form1.DENSO_EXT_ENCODER && Form1.datipompa.PumpType == StringVault.GetString(18721))
			{
				CURRENT_DUTYCYCLE = (int)((PointerBase)gaugerpo1.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value;
				Form1.aggiungicomando_oneshot(StringVault.GetString(18725) + CURRENT_DUTYCYCLE);
			}
			// The indicator mirrors the knob even when no test is running.
			label_rpo1.NumericIndicators[IntConstants.GetInt(2)].Value = ((PointerBase)gaugerpo1.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value;
		}
		
		private void UpdatePump2DutyCycle(int incremento_valore)
		{
			if (Form1.TESTINCORSO_FREEINJ || Form1.TESTINCORSO_FREEPUMP)
			{
				Form1.aggiungicomando_oneshot(Form1.comando.SET_CONTROLLO_PRESSIONE_ON);
			}
			if (Form1.TESTINCORSO_FREEPUMP)
			{
				impostaregolatori();
			}
			if (Form1.TESTINCORSO_FREEPUMP && PILOTAGGIO_DENSO && Form1.DENSO_EXT_ENCODER && Form1.datipompa.PumpType == StringVault.GetString(18728))
			{
				CURRENT_DUTYCYCLE = (int)((PointerBase)gaugerpo2.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value;
				Form1.aggiungicomando_oneshot(StringVault.GetString(18732) + CURRENT_DUTYCYCLE);
			}
			label_rpo2.NumericIndicators[IntConstants.GetInt(2)].Value = ((PointerBase)gaugerpo2.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value;
		}
		
		private void SendInjectorTiming(int incremento_valore, int pressione_sincrona)
		{
			if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType == StringVault.GetString(18739))
			{
				int tempo_inrush;
				int tempo_restante;
				// Splits the total time at the injector's maximum inrush time. Example: a total of
				// 300 with a maximum of 200 gives inrush 200 and remainder 100, while a total of
				// 150 keeps 150 as inrush and the remainder takes a constant.
				if (incremento_valore < Form1.InjectorTestForm.INJ_MaxInRushtime[INIETTORE_DA_TESTARE])
				{
					tempo_inrush = incremento_valore;
					tempo_restante = IntConstants.GetInt(2);
				}
				else
				{
					tempo_restante = Convert.ToInt32(incremento_valore - Form1.InjectorTestForm.INJ_MaxInRushtime[INIETTORE_DA_TESTARE]);
					tempo_inrush = Form1.InjectorTestForm.INJ_MaxInRushtime[INIETTORE_DA_TESTARE];
				}
				// The injector index picks which pair of FPGA register strings is written.
				if (INIETTORE_DA_TESTARE <= IntConstants.GetInt(5))
				{
					Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + StringVault.GetString(18744) + tempo_inrush);
					Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + StringVault.GetString(18751) + tempo_restante);
				}
				else
				{
					Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + StringVault.GetString(18754) + tempo_inrush);
					Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + StringVault.GetString(18761) + tempo_restante);
				}
			}
			// Checked on its own, apart from the first block; injectors of neither type return
			// here with nothing more sent.
			if (Form1.datiiniettore[INIETTORE_DA_TESTARE].InjectorType != StringVault.GetString(18764))
			{
				return;
			}
			// Only a pilot knob value at or below the threshold changes pressione_sincrona, by
			// adding the scaled knob value minus a constant; the int cast truncates the product.
			if (((PointerBase)gaugepilot.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value <= IntConstants.GetDouble(32))
			{
				pressione_sincrona += (int)(((PointerBase)gaugepilot.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value * IntConstants.GetDouble(33)) - IntConstants.GetInt(607);
			}
			if (INIETTORE_DA_TESTARE <= IntConstants.GetInt(5))
			{
				// Uses the same register string as the remainder time in the first block for low
				// indices.
				Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + StringVault.GetString(18751) + pressione_sincrona);
				return;
			}
			Form1.aggiungicomando_oneshot(Form1.comando.SET_SCRIVI_FPGA + StringVault.GetString(18761) + pressione_sincrona);
		}
		
		private void RunDensoPilotingSequence()
		{
			int posizione_pid = IntConstants.GetInt(2);
			if (Form1.DENSO_EXT_ENCODER)
			{
				Form1.aggiungicomando_oneshot(StringVault.GetString(18770));
				Form1.aggiungicomando_oneshot(StringVault.GetString(18776) + Form1.PumpTestForm.denso_piloting_string1);
				// On an evolution bench the second piloting string is sent; otherwise a fixed
				// command takes its place.
				if (Form1.bench_evolution)
				{
					Form1.aggiungicomando_oneshot(StringVault.GetString(18780) + Form1.PumpTestForm.denso_piloting_string2);
				}
				else
				{
					Form1.aggiungicomando_oneshot(StringVault.GetString(18784));
				}
				// For the matching pump type a fixed command replaces the computed duty cycle.
				if (Form1.datipompa.PumpType == StringVault.GetString(18795))
				{
					Form1.aggiungicomando_oneshot(StringVault.GetString(18799));
				}
				else
				{
					// The duty cycle is the sum of both knob values divided by a constant,
					// truncated by the int cast.
					CURRENT_DUTYCYCLE = (int)((((PointerBase)gaugerpo1.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value + ((PointerBase)gaugerpo2.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value) / IntConstants.GetDouble(24));
					Form1.aggiungicomando_oneshot(StringVault.GetString(18807) + CURRENT_DUTYCYCLE);
				}
				Form1.aggiungicomando_oneshot(StringVault.GetString(18810));
				// posizione_pid adds one constant for each knob above the threshold, so its value
				// depends on which regulators are set.
				if (((PointerBase)gaugerpo1.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value > IntConstants.GetDouble(0))
				{
					posizione_pid += IntConstants.GetInt(4);
				}
				if (((PointerBase)gaugerpo2.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value > IntConstants.GetDouble(0))
				{
					posizione_pid += IntConstants.GetInt(1);
				}
				Form1.aggiungicomando_oneshot(StringVault.GetString(18816) + posizione_pid);
			}
			if (!Form1.DENSO_EXT_PROXIMITY)
			{
				return;
			}
			// This proximity-sensor sequence runs after the encoder sequence when both flags are
			// set. posizione_pid is reset between the two, so its value does not carry over.
			posizione_pid = IntConstants.GetInt(2);
			Form1.aggiungicomando_oneshot(StringVault.GetString(18824));
			Form1.aggiungicomando_oneshot(StringVault.GetString(18776) + Form1.PumpTestForm.denso_piloting_string1);
			// Unlike the encoder branch, an evolution bench gets no extra piloting command here.
			if (!Form1.bench_evolution)
			{
				Form1.aggiungicomando_oneshot(StringVault.GetString(18784));
			}
			// Always recomputed here, with no pump-type exception as in the encoder branch.
			CURRENT_DUTYCYCLE = (int)((((PointerBase)gaugerpo1.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value + ((PointerBase)gaugerpo2.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value) / IntConstants.GetDouble(24));
			Form1.aggiungicomando_oneshot(StringVault.GetString(18807) + CURRENT_DUTYCYCLE);
			Form1.aggiungicomando_oneshot(StringVault.GetString(18810));
			if (((PointerBase)gaugerpo1.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value > IntConstants.GetDouble(0))
			{
				posizione_pid += IntConstants.GetInt(4);
			}
			if (((PointerBase)gaugerpo2.CircularGauges[IntConstants.GetInt(2)].Knobs[IntConstants.GetInt(2)]).Value > IntConstants.GetDouble(0))
			{
				posizione_pid += IntConstants.GetInt(1);
			}
			Form1.aggiungicomando_oneshot(StringVault.GetString(18816) + posizione_pid);
		}
	}
}
