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

		private void OnResetClick(object a, EventArgs b)
		{
			SaveGaugeValues();
		}

		private void OnRefreshClick(object a, EventArgs b)
		{
			SaveGaugeValues();
		}

		private void OnStartTestClick(object a, EventArgs b)
		{
			// The saved-file list is reloaded before the current readings are stored.
			LoadFileList();
			SaveGaugeValues();
		}

		private void OnClearClick(object a, EventArgs b)
		{
			SaveGaugeValues();
		}

		private void OnCancelClick(object a, EventArgs b)
		{
			LoadFileList();
		}

		private void OnConfirmClick(object a, EventArgs b)
		{
			SyncGaugeNeedles();
		}
	}
}
