using System;
using System.Windows.Forms;

namespace ZALVOTRA
{
	public partial class FormTestFree : Form
	{
		/// <summary>
		/// Only the pulse board is stopped; gauge readings and the file list stay untouched.
		/// </summary>
		private void StopPulserInjection()
		{
			PulserBoard.StopInjection();
		}

		/// <summary>
		/// Callers send the pulse time only when the pulser channel is the injector under test.
		/// </summary>
		private void SendPulseTime(uint a)
		{
			PulserBoard.SetPulseTime(a);
		}

		private void OnResetClick(object sender, EventArgs e)
		{
			SaveGaugeValues();
		}

		private void OnRefreshClick(object sender, EventArgs e)
		{
			SaveGaugeValues();
		}

		private void OnStartTestClick(object sender, EventArgs e)
		{
			// The saved-file list is reloaded before the current readings are stored.
			LoadFileList();
			SaveGaugeValues();
		}

		private void OnClearClick(object sender, EventArgs e)
		{
			SaveGaugeValues();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			LoadFileList();
		}

		private void OnConfirmClick(object sender, EventArgs e)
		{
			SyncGaugeNeedles();
		}

		/// <summary>
		/// Each readout takes the value of its knob, as Form1 does on every tick while F6 is on.
		/// </summary>
		private void SyncGaugeNeedles()
		{
			label_rpm.NumericIndicators[0].Value = gaugerpm.CircularGauges[0].Knobs[0].Value;
			label_bar.NumericIndicators[0].Value = gaugerailbar.CircularGauges[0].Knobs[0].Value;
			labeldrvp.NumericIndicators[0].Value = gaugedrvp.CircularGauges[0].Knobs[0].Value;
			label_rpm2.NumericIndicators[0].Value = gaugerpm2.CircularGauges[0].Knobs[0].Value;
			label_bar2.NumericIndicators[0].Value = gaugerailbar2.CircularGauges[0].Knobs[0].Value;
			label_pilot.NumericIndicators[0].Value = gaugepilot.CircularGauges[0].Knobs[0].Value;
		}
	}
}
