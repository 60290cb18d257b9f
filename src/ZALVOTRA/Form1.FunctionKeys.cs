/*
 * Turns key presses on the main form into actions and carries the function-key handlers they
 * reach. HandleKeyDown sends F1–F8 to their handlers only while the matching button box is
 * enabled; in simulator mode, other keys nudge the shared static readings (pressure, temperature,
 * flows, counters, emergency flag). ToggleF1 sends pump and thermoregulation commands through
 * HandleIncomingMessage. ToggleF2 only sets the vacuum force flags, while ApplyVacuumState sends
 * the vacuum commands and clears those flags. ToggleF3 and ToggleF4 move the pump or injector test
 * panel into this form's panel_main and clear the other STATO_F flags. SplitTokens splits a reply
 * string on a single separator character.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows.Forms;
using Connections;
using log4net;

namespace ZALVOTRA
{
	public partial class Form1 : Form, CommunicationMember
	{
		private void HandleKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				int key = (int)e.KeyCode;
				// Key codes are sorted into ranges by comparing them with ConstantTable values,
				// not with Keys constants. The branches test the upper range first, then the
				// middle range, then one exact match, and finally an offset switch for the lowest
				// codes.
				if (key > ConstantTable.cvd(105))
				{
					if (key <= ConstantTable.cvd(112))
					{
						if (key == ConstantTable.cvd(106))
						{
							// The temperature is lowered only while it is still above the dfi(8)
							// floor. It can still end up below that floor if the step is larger
							// than the remaining gap.
							if (Form1.SIMULATORE && Form1.TEMPERATURA_RICIRCOLO > ConstantTable.dfi(8))
							{
								Form1.TEMPERATURA_RICIRCOLO -= ConstantTable.dfi(9);
							}
						}
						else if (key == ConstantTable.cvd(112))
						{
							if (Form1.SIMULATORE)
							{
								Form1.T1_ATTUALE += ConstantTable.dfj(1);
							}
						}
					}
					else if (key == ConstantTable.cvd(75))
					{
						if (Form1.SIMULATORE)
						{
							Form1.QUANTOMANCA += 1;
						}
					}
					else if (key == ConstantTable.cvd(115))
					{
						if (Form1.SIMULATORE)
						{
							Form1.QUANTOMANCA -= 1;
						}
					}
					else
					{
						// Codes that match none of the table values fall through to these Keys
						// cases, so the plus and minus keys and F1–F8 are handled only in this
						// upper range.
						switch (e.KeyCode)
						{
							case Keys.Add:
								// Returning here leaves the whole handler, which in this switch
								// has the same effect as break.
								if (!Form1.SIMULATORE)
								{
									return;
								}
								Form1.PRESSIONE_ATTUALE += ConstantTable.cvd(23);
								// Each press adds one step and clamps at MAX_BAR. The setpoint is
								// then copied from the actual value, so both always match after a
								// simulated change.
								if (Form1.PRESSIONE_ATTUALE > Form1.MAX_BAR)
								{
									Form1.PRESSIONE_ATTUALE = Form1.MAX_BAR;
								}
								Form1.PRESSIONE_SETTATA = Form1.PRESSIONE_ATTUALE;
								break;
							case Keys.Subtract:
								if (!Form1.SIMULATORE)
								{
									return;
								}
								Form1.PRESSIONE_ATTUALE -= ConstantTable.cvd(23);
								// This clamps at 0 so that repeated presses cannot drive the
								// simulated pressure negative.
								if (Form1.PRESSIONE_ATTUALE < 0)
								{
									Form1.PRESSIONE_ATTUALE = 0;
								}
								Form1.PRESSIONE_SETTATA = Form1.PRESSIONE_ATTUALE;
								break;
							case Keys.F1:
								if (this.F1ButtonBox.Enabled)
								{
									this.ToggleF1(null, null);
								}
								break;
							case Keys.F2:
								if (this.F2ButtonBox.Enabled)
								{
									this.ToggleF2(null, null);
								}
								break;
							case Keys.F3:
								if (this.F3ButtonBox.Enabled)
								{
									this.ToggleF3(null, null);
								}
								break;
							case Keys.F4:
								if (this.F4ButtonBox.Enabled)
								{
									this.ToggleF4(null, null);
								}
								break;
							case Keys.F5:
								if (this.StatusLight3.Enabled)
								{
									this.HandleUnusedButton(null, null);
								}
								break;
							case Keys.F6:
								if (this.F6ButtonBox.Enabled)
								{
									this.HandleF6Event(null, null);
								}
								break;
							case Keys.F7:
								if (this.F7ButtonBox.Enabled)
								{
									this.HandleF7Event(null, null);
								}
								break;
							case Keys.F8:
								if (this.F8ButtonBox.Enabled)
								{
									this.HandleF8Event(null, null);
								}
								break;
						}
					}
				}
				else if (key > ConstantTable.cvd(84))
				{
					if (key == ConstantTable.cvd(94))
					{
						if (Form1.SIMULATORE)
						{
							Form1.allarme.EMERGENZA = !Form1.allarme.EMERGENZA;
						}
					}
					else if (key == ConstantTable.cvd(99))
					{
						if (Form1.SIMULATORE)
						{
							Form1.PRESSIONE_INPUT_POMPA += ConstantTable.dfj(40);
						}
					}
					else if (key == ConstantTable.cvd(105))
					{
						if (Form1.SIMULATORE)
						{
							Form1.TEMPERATURA_RICIRCOLO += ConstantTable.dfi(9);
						}
					}
				}
				else if (key == ConstantTable.cvd(84))
				{
					if (Form1.SIMULATORE)
					{
						AddStroke(Form1.FLUSSO_INJ);
					}
				}
				else
				{
					// The switch uses the key's offset from cvd(46). Offsets 0 and 3 raise both
					// flows, 1 and 2 lower them by two different steps, and 5 resets the injector
					// flow to the nominal value of the selected test. Offset 4 and every other
					// offset do nothing.
					switch (key - ConstantTable.cvd(46))
					{
						case 0:
							if (!Form1.SIMULATORE)
							{
								return;
							}
							Form1.FLUSSO_INJ += ConstantTable.dfi(98);
							Form1.FLUSSO_PUMP += ConstantTable.dfi(98);
							break;
						case 1:
							if (!Form1.SIMULATORE)
							{
								return;
							}
							// The injector flow and the pump flow are checked separately against
							// the floor. One can decrease while the other stays put if only one of
							// them has room.
							if (Form1.FLUSSO_INJ - ConstantTable.dfi(98) >= ConstantTable.dfi(8))
							{
								Form1.FLUSSO_INJ -= ConstantTable.dfi(98);
							}
							if (Form1.FLUSSO_PUMP - ConstantTable.dfi(98) >= ConstantTable.dfi(8))
							{
								Form1.FLUSSO_PUMP -= ConstantTable.dfi(98);
							}
							break;
						case 2:
							if (!Form1.SIMULATORE)
							{
								return;
							}
							if (Form1.FLUSSO_INJ - ConstantTable.dfi(97) >= ConstantTable.dfi(8))
							{
								Form1.FLUSSO_INJ -= ConstantTable.dfi(97);
							}
							if (Form1.FLUSSO_PUMP - ConstantTable.dfi(97) >= ConstantTable.dfi(8))
							{
								Form1.FLUSSO_PUMP -= ConstantTable.dfi(97);
							}
							break;
						case 3:
							if (!Form1.SIMULATORE)
							{
								return;
							}
							Form1.FLUSSO_INJ += ConstantTable.dfi(97);
							Form1.FLUSSO_PUMP += ConstantTable.dfi(97);
							break;
						case 5:
							if (!Form1.SIMULATORE)
							{
								return;
							}
							// This reads the test table using the injector and test indices
							// currently selected on InjectorTestForm.
							Form1.FLUSSO_INJ = Form1.datitest[Form1.InjectorTestForm.INIETTORE_DA_TESTARE, Form1.InjectorTestForm.TEST_DA_ESEGUIRE].NominalFlow;
							break;
					}
				}
			}
			catch
			{
			}
		}

		private static ArrayList SplitTokens(string rispostapumpcomm)
		{
			ArrayList arrayList = new ArrayList();
			int num;
			// The loop trims the input, then repeatedly takes the text before the first separator
			// as a token and keeps the trimmed rest. For input "aXbXc" with separator X it returns
			// [a, b]: text after the last separator is never added. An empty input returns an
			// empty list, and two adjacent separators produce an empty token.
			for (rispostapumpcomm = rispostapumpcomm.Trim(), num = rispostapumpcomm.IndexOfAny(new char[]
			{
			(char)ConstantTable.cvd(0)
			}); num != -1; num = rispostapumpcomm.IndexOfAny(new char[]
			{
			(char)ConstantTable.cvd(0)
			}))
			{
				arrayList.Add(rispostapumpcomm.Substring(0, num));
				rispostapumpcomm = rispostapumpcomm.Substring(num + 1).Trim();
			}
			return arrayList;
		}

		private void ApplyVacuumState(string la)
		{
			// The machine name is compared case-insensitively. These three models skip vacuum
			// handling completely, so the button image and state stay unchanged.
			if (Form1.MACHINE.ToUpper() == "BASIC" || Form1.MACHINE.ToUpper() == "MT3000-2003" || Form1.MACHINE.ToUpper() == "MT3000P-2003")
			{
				return;
			}
			// Only the exact strings "ON" and "OFF" act. Each one sends its two commands in order,
			// updates STATO_VACUUM and STATO_F2, and clears both force flags so the request is not
			// applied again.
			if (la == "ON")
			{
				this.F2ButtonBox.BackgroundImage = ZALVOTRA.Properties.Resources.f2_on;
				HandleIncomingMessage(Form1.comando.SET_VACUUM_ON1, 0);
				HandleIncomingMessage(Form1.comando.SET_VACUUM_ON2, 0);
				Form1.STATO_VACUUM = "ON";
				Form1.STATO_F2 = true;
				Form1.forza_stato_vacuum_on = false;
				Form1.forza_stato_vacuum_off = false;
			}
			if (la == "OFF")
			{
				this.F2ButtonBox.BackgroundImage = ZALVOTRA.Properties.Resources.f2;
				HandleIncomingMessage(Form1.comando.SET_VACUUM_OFF1, 0);
				HandleIncomingMessage(Form1.comando.SET_VACUUM_OFF2, 0);
				Form1.STATO_VACUUM = "OFF";
				Form1.STATO_F2 = false;
				Form1.forza_stato_vacuum_off = false;
				Form1.forza_stato_vacuum_on = false;
			}
		}

		private void ToggleF1(object sender, System.EventArgs e)
		{
			if (Form1.allarme.EMERGENZA)
			{
				return;
			}
			if (Form1.allarme.OILMIN)
			{
				return;
			}
			// For this licence value, an open cover also blocks the toggle. The emergency and
			// low-oil alarms block it for every licence.
			if (Form1.LICENZA_MAX_INIETTORI_UTILIZZABILI == ConstantTable.cvd(608) && Form1.allarme.COVER)
			{
				return;
			}
			Form1.STATO_F1 = !Form1.STATO_F1;
			// TERMOREGOLAZIONE always follows the F1 state after a successful toggle.
			Form1.TERMOREGOLAZIONE = Form1.STATO_F1;
			if (Form1.STATO_F1)
			{
				this.F1ButtonBox.BackgroundImage = ZALVOTRA.Properties.Resources.f1_on;
				// The temperature setpoint, and the RPO current for the matching licence, are sent
				// before the pump-on command so the pump starts with them already set.
				HandleIncomingMessage(Form1.comando.SET_SETPOINT_TEMPERATURA + "=" + Form1.DEFAULT_TEMPERATURA, 0);
				if (Form1.LICENZA_MAX_INIETTORI_UTILIZZABILI == ConstantTable.cvd(608))
				{
					HandleIncomingMessage(Form1.comando.SET_CORRENTE_RPO + "=" + Form1.PumpTestForm.GetRPOFromTable(Form1.pump_rpo_value_off), 0);
				}
				HandleIncomingMessage(Form1.comando.SET_POMPA_ON, 0);
				HandleIncomingMessage(Form1.comando.TERMOREGOLAZIONE_ON, 0);
			}
			else
			{
				this.F1ButtonBox.BackgroundImage = ZALVOTRA.Properties.Resources.f1;
				if (Form1.LICENZA_MAX_INIETTORI_UTILIZZABILI == ConstantTable.cvd(608))
				{
					this.lastErrorCode = 3;
				}
				HandleIncomingMessage(Form1.comando.SET_POMPA_OFF, 0);
				HandleIncomingMessage(Form1.comando.TERMOREGOLAZIONE_OFF, 0);
			}
		}

		private void ToggleF2(object sender, System.EventArgs e)
		{
			if (Form1.TESTINCORSO_INIETTORE)
			{
				return;
			}
			if (Form1.TESTINCORSO_POMPA)
			{
				return;
			}
			Form1.METODO_CORRENTE = "AIR";
			// F2 does not touch the button image or send any commands here. It only sets exactly
			// one of the two force flags to match the new state. The toggle is refused while an
			// injector or pump test is running.
			Form1.STATO_F2 = !Form1.STATO_F2;
			if (Form1.STATO_F2)
			{
				Form1.forza_stato_vacuum_on = true;
				Form1.forza_stato_vacuum_off = false;
			}
			else
			{
				Form1.forza_stato_vacuum_off = true;
				Form1.forza_stato_vacuum_on = false;
			}
		}

		private void ToggleF3(object sender, System.EventArgs e)
		{
			Form1.METODO_CORRENTE = "TEST1";
			Form1.STATO_F3 = !Form1.STATO_F3;
			// RefreshFunctionButtons runs after the flag flips and before the other STATO flags
			// are cleared, so it sees the new F3 state with the previous flags still set.
			RefreshFunctionButtons();
			if (Form1.STATO_F3)
			{
				this.F3ButtonBox.BackgroundImage = ZALVOTRA.Properties.Resources.f3_on;
				// Setting the parent moves the pump test panel into this form. Turning F3 off
				// returns the panel to PumpTestForm.
				Form1.PumpTestForm.panel_main.Parent = this.panel_main;
				Form1.PumpTestForm.panel_main.BringToFront();
				Form1.STATO_F4 = false;
				Form1.STATO_F5 = false;
				Form1.STATO_F6 = false;
				Form1.STATO_F7 = false;
				Form1.STATO_F8 = false;
				Form1.STATO_F9 = false;
			}
			else
			{
				this.F3ButtonBox.BackgroundImage = ZALVOTRA.Properties.Resources.f3;
				Form1.PumpTestForm.panel_main.Parent = Form1.PumpTestForm;
			}
		}

		private void ToggleF4(object sender, System.EventArgs e)
		{
			Form1.METODO_CORRENTE = "TEST2";
			Form1.STATO_F4 = !Form1.STATO_F4;
			RefreshFunctionButtons();
			// When BLOCCA_CODIFICA is set, the six coding text boxes are disabled on every toggle,
			// on or off. Nothing in this handler enables them again.
			if (Form1.BLOCCA_CODIFICA)
			{
				Form1.InjectorTestForm.textBox1.Enabled = false;
				Form1.InjectorTestForm.textBox2.Enabled = false;
				Form1.InjectorTestForm.textBox3.Enabled = false;
				Form1.InjectorTestForm.textBox4.Enabled = false;
				Form1.InjectorTestForm.textBox5.Enabled = false;
				Form1.InjectorTestForm.textBox6.Enabled = false;
			}
			if (Form1.STATO_F4)
			{
				this.F4ButtonBox.BackgroundImage = ZALVOTRA.Properties.Resources.f4_on;
				Form1.InjectorTestForm.panel_main.Parent = this.panel_main;
				Form1.InjectorTestForm.panel_main.BringToFront();
				Form1.STATO_F3 = false;
				Form1.STATO_F5 = false;
				Form1.STATO_F6 = false;
				Form1.STATO_F7 = false;
				Form1.STATO_F8 = false;
				Form1.STATO_F9 = false;
			}
			else
			{
				this.F4ButtonBox.BackgroundImage = ZALVOTRA.Properties.Resources.f4;
				Form1.InjectorTestForm.panel_main.Parent = Form1.InjectorTestForm;
			}
		}

		private void HandleUnusedButton(object sender, System.EventArgs e)
		{
		}
	}
}
