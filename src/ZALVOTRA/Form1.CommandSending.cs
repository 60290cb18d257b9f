/*
 * Switches the main window between the panels opened by function keys F6, F7 and F8, and turns
 * incoming device messages into shared static status fields. Each key handler flips its STATO flag
 * and calls RefreshFunctionButtons, which returns every borrowed panel to its own form. When the
 * flag ends up true, the handler moves one form's panel into this window's panel_main and clears
 * the other STATO flags, so only one of these modes is on. HandleIncomingMessage logs a received
 * message, passes it to the communication object when LAN mode is on, and then calls
 * UpdateStatusFromMessage.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Connections;
using ZALVOTRA.Properties;

namespace ZALVOTRA
{
	public partial class Form1 : Form, CommunicationMember
	{
		/// <summary>
		/// RefreshFunctionButtons runs before the branch, so all panels are already back on their
		/// own forms and the enabled buttons show their normal images; the on branch then only has
		/// to set its own image and borrow one panel.
		/// </summary>
		private void HandleF6Event(object sender, EventArgs e)
		{
			Form1.METODO_CORRENTE = StringTable.GetString(61738);
			Form1.STATO_F6 = !Form1.STATO_F6;
			this.RefreshFunctionButtons();
			if (!Form1.STATO_F6)
			{
				this.F6ButtonBox.BackgroundImage = Resources.f6;
				Form1.FreeTestForm.panel_main.Parent = Form1.FreeTestForm;
				return;
			}
			// SetLimitsDevice is called before the panel is shown, and only when the mode turns
			// on.
			Form1.FreeTestForm.SetLimitsDevice();
			this.F6ButtonBox.BackgroundImage = Resources.f6_on;
			Form1.FreeTestForm.panel_main.Parent = this.panel_main;
			Form1.FreeTestForm.panel_main.BringToFront();
			Form1.STATO_F3 = false;
			Form1.STATO_F4 = false;
			Form1.STATO_F5 = false;
			Form1.STATO_F7 = false;
			Form1.STATO_F8 = false;
			Form1.STATO_F9 = false;
			// Only for these three MACHINE values is radio_inj1 preselected, and only when
			// INIETTORE_INSTALLATO[1] is true; that array needs at least two entries.
			if (Form1.MACHINE == StringTable.GetString(61764) || Form1.MACHINE == StringTable.GetString(61773) || Form1.MACHINE == StringTable.GetString(61781))
			{
				if (Form1.InjectorTestForm.INIETTORE_INSTALLATO[1])
				{
					Form1.FreeTestForm.radio_inj1.Checked = true;
				}
			}
		}

		/// <summary>
		/// Same toggle pattern as F6. Turning F7 on also clears STATO_F6, so each mode's flag is
		/// reset when another mode is switched on.
		/// </summary>
		private void HandleF7Event(object sender, EventArgs e)
		{
			Form1.METODO_CORRENTE = StringTable.GetString(61789);
			Form1.STATO_F7 = !Form1.STATO_F7;
			this.RefreshFunctionButtons();
			if (!Form1.STATO_F7)
			{
				this.F7ButtonBox.BackgroundImage = Resources.f7;
				Form1.DiagnosticsForm.panel1.Parent = Form1.DiagnosticsForm;
				return;
			}
			this.F7ButtonBox.BackgroundImage = Resources.f7_on;
			Form1.DiagnosticsForm.panel1.Parent = this.panel_main;
			Form1.DiagnosticsForm.panel1.BringToFront();
			Form1.STATO_F3 = false;
			Form1.STATO_F4 = false;
			Form1.STATO_F5 = false;
			Form1.STATO_F6 = false;
			Form1.STATO_F8 = false;
			Form1.STATO_F9 = false;
		}

		private void HandleF8Event(object sender, EventArgs e)
		{
			Form1.METODO_CORRENTE = StringTable.GetString(61815);
			Form1.STATO_F8 = !Form1.STATO_F8;
			this.RefreshFunctionButtons();
			if (!Form1.STATO_F8)
			{
				this.F8ButtonBox.BackgroundImage = Resources.f8;
				Form1.ReportsForm.panel_main.Parent = Form1.ReportsForm;
				return;
			}
			this.F8ButtonBox.BackgroundImage = Resources.f8_on;
			Form1.ReportsForm.panel_main.Parent = this.panel_main;
			Form1.ReportsForm.panel_main.BringToFront();
			Form1.STATO_F3 = false;
			Form1.STATO_F4 = false;
			Form1.STATO_F5 = false;
			Form1.STATO_F6 = false;
			Form1.STATO_F7 = false;
			Form1.STATO_F9 = false;
			// The reports view is refreshed only after its panel is in place and only when
			// switching on, not when switching off.
			Form1.ReportsForm.refresh();
		}

		/// <summary>
		/// Returns all seven borrowed panels to their owning forms. Only enabled buttons get their
		/// normal image back, so a disabled button keeps whatever image it already has. F5 and F9
		/// images are not touched here.
		/// </summary>
		private void RefreshFunctionButtons()
		{
			Form1.METODO_CORRENTE = StringTable.GetString(61841);
			Form1.PumpTestForm.panel_main.Parent = Form1.PumpTestForm;
			Form1.InjectorTestForm.panel_main.Parent = Form1.InjectorTestForm;
			Form1.FreeTestForm.panel_main.Parent = Form1.FreeTestForm;
			Form1.DiagnosticsForm.panel1.Parent = Form1.DiagnosticsForm;
			Form1.ReportsForm.panel_main.Parent = Form1.ReportsForm;
			Form1.fnews.panel1.Parent = Form1.fnews;
			Form1.formct.panel1.Parent = Form1.formct;
			if (!Form1.F3_DISABLED)
			{
				this.F3ButtonBox.BackgroundImage = Resources.f3;
			}
			if (!Form1.F4_DISABLED)
			{
				this.F4ButtonBox.BackgroundImage = Resources.f4;
			}
			if (!Form1.F6_DISABLED)
			{
				this.F6ButtonBox.BackgroundImage = Resources.f6;
			}
			if (!Form1.F7_DISABLED)
			{
				this.F7ButtonBox.BackgroundImage = Resources.f7;
			}
			if (!Form1.F8_DISABLED)
			{
				this.F8ButtonBox.BackgroundImage = Resources.f8;
			}
		}

		private void RunCommunicationCycle()
		{
			string s = StringTable.GetString(61862);
			Form1.METODO_CORRENTE = s;
			string command = "";
			// Without LAN nothing is registered, and the existing cyclic buffer is left as it is.
			if (!Form1.COMUNICA_VIA_LAN)
			{
				return;
			}
			// The buffer is cleared before the three cyclic commands are added in a fixed order,
			// each with this form as the member that receives the replies.
			this.communication.ClearCyclicalBuffer();
			command = StringTable.GetString(61898);
			this.communication.SetCyclicalCommand(command, this);
			command = StringTable.GetString(61906);
			this.communication.SetCyclicalCommand(command, this);
			command = StringTable.GetString(61890);
			this.communication.SetCyclicalCommand(command, this);
		}

		private void ParseFrameHeader(string frame)
		{
			// Frames shorter than ConstantTable value 5 are ignored.
			if (frame.Length < ConstantTable.GetValue(5))
			{
				return;
			}
			frame.Substring(0, ConstantTable.GetValue(5));
		}

		private void HandleIncomingMessage(string message, int index)
		{
			// In this hardware mode the message goes only to ParseFrameHeader. Logging, the LAN
			// hand-off and the status updates are all skipped.
			if (Form1.HW_LL_BRD)
			{
				this.ParseFrameHeader(message);
				return;
			}
			Form1.METODO_CORRENTE = StringTable.GetString(61914);
			// An empty message leaves the one-shot flag and its buffer slot unchanged.
			if (message.Length <= 0)
			{
				return;
			}
			// Clears the pending one-shot flag and the slot at index. Index must be within
			// buffer_oneshot.
			Form1.invia_comando_oneshot = false;
			Form1.buffer_oneshot[index] = "";
			if (Form1.fboard.loggacomandi)
			{
				// Once the item count is above ConstantTable value 54, the list is emptied before
				// new lines are added, so it cannot grow without limit.
				if (ConstantTable.GetValue(54) - Form1.fboard.listBox3.Items.Count < 0)
				{
					Form1.fboard.listBox3.Items.Clear();
				}
				// A pending operation name is logged once, before the message. Emptying
				// log_operazione keeps it from being repeated before every later message.
				if (Form1.log_operazione != "")
				{
					ListBox.ObjectCollection items = Form1.fboard.listBox3.Items;
					object item = string.Concat(new object[]
					{
						DateTime.Now.ToLongTimeString(),
						StringTable.GetString(61942),
						Form1.OPERAZIONE_CORRENTE
					});
					items.Add(item);
					// Selecting the last item scrolls the newest line into view.
					Form1.fboard.listBox3.SelectedIndex = Form1.fboard.listBox3.Items.Count - 1;
					Form1.log_operazione = "";
				}
				Form1.fboard.listBox3.Items.Add(string.Concat(new object[]
				{
					DateTime.Now.ToLongTimeString(),
					StringTable.GetString(61942),
					message
				}));
				Form1.fboard.listBox3.SelectedIndex = Form1.fboard.listBox3.Items.Count - 1;
			}
			if (Form1.COMUNICA_VIA_LAN)
			{
				this.communication.SetOnRequestCommand(message, this);
			}
			this.UpdateStatusFromMessage(message);
		}

		/// <summary>
		/// Each message is compared by exact string equality, and the first match wins. Pairs of
		/// texts set one status field to one of the same two StringTable values. A message that
		/// matches none leaves every field unchanged.
		/// </summary>
		private void UpdateStatusFromMessage(string message)
		{
			if (message == StringTable.GetString(61946))
			{
				Form1.STATO_MOTORE = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61442))
			{
				Form1.STATO_MOTORE = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61450))
			{
				Form1.STATO_EV1 = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61458))
			{
				Form1.STATO_EV1 = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61466))
			{
				Form1.STATO_EV2 = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61474))
			{
				Form1.STATO_EV2 = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61482))
			{
				Form1.STATO_EV3 = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61490))
			{
				Form1.STATO_EV3 = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61498))
			{
				Form1.STATO_EV4 = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61506))
			{
				Form1.STATO_EV4 = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61514))
			{
				Form1.STATO_EV5 = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61522))
			{
				Form1.STATO_EV5 = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61530))
			{
				Form1.STATO_EV6 = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61541))
			{
				Form1.STATO_EV6 = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61548))
			{
				Form1.STATO_EVD = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61556))
			{
				Form1.STATO_EVD = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61564))
			{
				Form1.STATO_EVR = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61572))
			{
				Form1.STATO_EVR = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61580))
			{
				Form1.STATO_PUMP = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61588))
			{
				Form1.STATO_PUMP = StringTable.GetString(61648);
			}
			else if (message == StringTable.GetString(61632))
			{
				Form1.STATO_LS2 = StringTable.GetString(61644);
			}
			else if (message == StringTable.GetString(61638))
			{
				Form1.STATO_LS2 = StringTable.GetString(61648);
			}
		}
	}
}
