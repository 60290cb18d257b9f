/*
 * Partial of the main form that holds maintenance helpers, dialog handlers and a static
 * pressure-ramp state machine. StartRampPressure loads the targets into currPressureRamp and sets
 * state 1, StopRampPressure sets state 0, and each RunRampPressure call moves the ramp forward by
 * at most one step. Each step sends a pressure command through aggiungicomando_oneshot. The stroke
 * helpers share the static list_stroke, and CollStroke controls whether AddStroke records
 * anything. Other members purge the dump folder, show pump and injector data, set the language
 * code, and write a row through an OleDb connection that InitializeConnection must create first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Connections;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using ZALVOTRA;

namespace ZALVOTRA
{
	public partial class Form1 : Form, CommunicationMember
	{		
		/// <summary>
		/// Purges files in the dump folder using the configured retention in days, then measures
		/// the folder size. While the size is above the scaled limit, it shortens the retention by
		/// one day and purges again. Starting from 7 days with the folder still too large, it
		/// purges at 6, 5, 4, 3, 2 and finally 1 day, then stops even if the folder is still over
		/// the limit. Any exception is only logged by its message.
		/// </summary>
		private void ExportDiagnostics()
		{
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "dump";
                int days = DeviceInfo.GetDumpRetentionDays();
                string regValueName = DeviceInfo.GetDumpDeleteRegistryValue();
                bool regValueStored = DeviceInfo.IsDumpDeleteStored();
                // The configured limit is multiplied by 60 before it is compared with the size
                // from ComputeDirectorySize.
                double sizeLimit = DeviceInfo.GetDumpSizeLimit() * 60.0;
                FilePurger.PurgeOldFiles(path, (double)days, regValueName, regValueStored);
                double dirSize = DirectorySizer.ComputeDirectorySize(new DirectoryInfo(path), false);
                while (dirSize > sizeLimit && days > 1)
                {
                    days--;
                    PrintLog(StringVault.GetString(74975) + path + StringVault.GetString(74994) + days.ToString() + StringVault.GetString(75537));
                    FilePurger.PurgeOldFiles(path, (double)days, regValueName, regValueStored);
                    dirSize = DirectorySizer.ComputeDirectorySize(new DirectoryInfo(path), false);
                }
            }
            catch (Exception ex)
            {
                PrintLog(ex.Message);
            }
		}

		/// <summary>
		/// Does nothing unless a pump is selected. A null or empty RegulatorType is shown as "NON
		/// IMPOSTATO", and the fields N3 through N10 each follow the same repeated vault label.
		/// </summary>
		private void ShowPumpInfo(object sender, EventArgs e)
		{
			if (Form1.POMPA_SELEZIONATA)
			{
				string text = Form1.datipompa.RegulatorType;
				if (text == "" || text == null)
				{
					text = "NON IMPOSTATO";
				}
				MessageBox.Show(string.Concat(new object[]
				{
					"PUMP STATUS"+ Environment.NewLine + "RELEASE: ",
					Form1.datipompa.Release,
					Environment.NewLine + "Manufacturer: ",
					Form1.datipompa.Manufacturer,
					Environment.NewLine + "Pump type(N2): ",
					Form1.datipompa.N2,
					Environment.NewLine + "Output Pressure(N3): ",
					Form1.datipompa.MaxRequiredPressure,
					Environment.NewLine + "Regulation mode(N11): ",
					text,
					Environment.NewLine + StringVault.GetString(75616) + Environment.NewLine + StringVault.GetString(75622),
					Form1.datipompa.N3,
					Environment.NewLine + StringVault.GetString(75622),
					Form1.datipompa.N4,
					Environment.NewLine + StringVault.GetString(75622),
					Form1.datipompa.N5,
					Environment.NewLine + StringVault.GetString(75622),
					Form1.datipompa.N6,
					Environment.NewLine + StringVault.GetString(75622),
					Form1.datipompa.N7,
					Environment.NewLine + StringVault.GetString(75622),
					Form1.datipompa.N8,
					Environment.NewLine + StringVault.GetString(75622),
					Form1.datipompa.N9,
					Environment.NewLine + StringVault.GetString(75622),
					Form1.datipompa.N10
				}), "VALUE", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Scans injector slots 1 to 6, which leaves index 0 unused. It shows a dialog only for the
		/// first installed slot. The code-type line uses one vault string by default and another
		/// when CodeType is non-empty.
		/// </summary>
		private void ShowInjectorInfo(object sender, EventArgs e)
		{
			for (byte b2 = 1; b2 < 7; b2 += 1)
			{
				if (Form1.InjectorTestForm.INIETTORE_INSTALLATO[(int)b2])
				{
					string text = StringVault.GetString(75655);
					if (Form1.datiiniettore[(int)b2].CodeType != "")
					{
						text = StringVault.GetString(75656);
					}
					MessageBox.Show(string.Concat(new object[]
					{
						 "INJ. STATUS"	+ Environment.NewLine + "RELEASE: ",
						Form1.datiiniettore[(int)b2].Release,
						Environment.NewLine + "Manufacturer: ",
						Form1.datiiniettore[(int)b2].Manufacturer,
						Environment.NewLine + "Type(N2): ",
						Form1.datiiniettore[(int)b2].N2,
						Environment.NewLine + "Location(N3): ",
						Form1.datiiniettore[(int)b2].MaxRequiredPressure,
						Environment.NewLine + "Code type(N11): ",
						text,
						Environment.NewLine + StringVault.GetString(75718) + Environment.NewLine + StringVault.GetString(75724),
						Form1.datiiniettore[(int)b2].N3,
						Environment.NewLine + StringVault.GetString(75724),
						Form1.datiiniettore[(int)b2].N4,
						Environment.NewLine + StringVault.GetString(75724),
						Form1.datiiniettore[(int)b2].N5,
						Environment.NewLine + StringVault.GetString(75724),
						Form1.datiiniettore[(int)b2].N6,
						Environment.NewLine + StringVault.GetString(75724),
						Form1.datiiniettore[(int)b2].N7,
						Environment.NewLine + StringVault.GetString(75724),
						Form1.datiiniettore[(int)b2].N8,
						Environment.NewLine + StringVault.GetString(75724),
						Form1.datiiniettore[(int)b2].N9,
						Environment.NewLine + StringVault.GetString(75724),
						Form1.datiiniettore[(int)b2].N10
					}), "INJ.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Stops after the first installed injector, so at most one dialog appears per
					// call.
					break;
				}
			}
		}

		/// <summary>
		/// Returns true as soon as any slot from 1 to 6 is marked installed, and false when all six
		/// are empty.
		/// </summary>
		private bool HasInstalledInjector()
		{
			bool result = false;
			for (byte b = 1; b < 7; b += 1)
			{
				if (Form1.InjectorTestForm.INIETTORE_INSTALLATO[(int)b])
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Stores the three targets and arms the ramp by setting state 1. Nothing is sent to the
		/// device here; the first command goes out on the next RunRampPressure call.
		/// </summary>
		public static void StartRampPressure(int dest_pressure, int start_pressure, int intermediate_pressure)
		{
			object obj = new object();
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				Form1.currPressureRamp.dest_pressure = dest_pressure;
				Form1.currPressureRamp.start_pressure = start_pressure;
				Form1.currPressureRamp.state = 1;
				Form1.currPressureRamp.intermediate_pressure = intermediate_pressure;
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Setting state 0 makes later RunRampPressure calls fall into the default branch and do
		/// nothing. A pressure command that was already queued is not withdrawn.
		/// </summary>
		public static void StopRampPressure()
		{
			object obj = new object();
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				Form1.currPressureRamp.state = 0;
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// State 1 commands the start pressure. State 2 waits until the actual pressure is within
		/// 20 of that start, then commands the intermediate pressure. State 3 waits until the
		/// actual pressure is within the IntConstants 69 margin of the intermediate, then commands
		/// the destination and ends the ramp. For example, with a start of 300, state 2 moves on
		/// only once PRESSIONE_ATTUALE exceeds 280.
		/// </summary>
		public static void RunRampPressure()
		{
			switch (Form1.currPressureRamp.state)
			{
			case 1:
			{
				string pressure = Form1.calcola_pressione(Form1.currPressureRamp.start_pressure);
				// PRESSIONE_SETTATA is updated together with each queued command, so it always
				// holds the last target that was sent.
				Form1.PRESSIONE_SETTATA = Form1.currPressureRamp.start_pressure;
				Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + "," + pressure);
				Form1.currPressureRamp.state = 2;
				return;
			}
			case 2:
				if (Form1.PRESSIONE_ATTUALE > Form1.currPressureRamp.start_pressure - 20)
				{
					Form1.currPressureRamp.state = 3;
					string pressure = Form1.calcola_pressione(Form1.currPressureRamp.intermediate_pressure);
					Form1.PRESSIONE_SETTATA = Form1.currPressureRamp.intermediate_pressure;
					Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + "," + pressure);
					return;
				}
				break;
			case 3:
				if (Form1.PRESSIONE_ATTUALE > Form1.currPressureRamp.intermediate_pressure - IntConstants.GetValue(69))
				{
					string pressure = Form1.calcola_pressione(Form1.currPressureRamp.dest_pressure);
					Form1.PRESSIONE_SETTATA = Form1.currPressureRamp.dest_pressure;
					Form1.aggiungicomando_oneshot(Form1.comando.SET_IMPOSTA_PRESSIONE + "," + pressure);
					Form1.currPressureRamp.state = 0;
				}
				break;
			default:
				return;
			}
		}

		private void HandleNoOp(object sender, EventArgs e)
		{
		}

		public void RestoreFocus(object obj, EventArgs ev)
		{
			base.Focus();
		}

		/// <summary>
		/// Recurses depth-first through owned forms so that nested children are minimized too. The
		/// parent passed in keeps its own window state.
		/// </summary>
		public void MinimizeAllChildForms(Form parent)
		{
			foreach (Form form in parent.OwnedForms)
			{
				form.WindowState = FormWindowState.Minimized;
				this.MinimizeAllChildForms(form);
			}
		}

		/// <summary>
		/// Only indicator 0 is changed, and only while the coder is connected. It turns green when
		/// the licence check passes and red when it fails. When the coder is not connected, the
		/// indicator keeps its previous colours.
		/// </summary>
		private void UpdateStateIndicators()
		{
			if (Form1.IICCODER_CONNESSO)
			{
				if (Form1.LICENZA_IIC_OK)
				{
					this.gaugeContainer.StateIndicators[0].FillColor = Color.LawnGreen;
					this.gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.DarkGreen;
				}
				else
				{
					this.gaugeContainer.StateIndicators[0].FillColor = Color.Red;
					this.gaugeContainer.StateIndicators[0].FillGradientEndColor = Color.DarkRed;
				}
			}
		}

        /// <summary>
        /// Each language handler stores its code in LINGUA and then calls ApplyLanguageTexts, so
        /// the new texts appear right away.
        /// </summary>
        private void SelectLanguageOption1(object sender, EventArgs e)
		{
			Form1.LINGUA = "IT";
			this.ApplyLanguageTexts();
		}

		private void SelectLanguageOption2(object sender, EventArgs e)
		{
			Form1.LINGUA = "EN";
			this.ApplyLanguageTexts();
		}

		private void SelectLanguageOption3(object sender, EventArgs e)
		{
			Form1.LINGUA = "D";
			this.ApplyLanguageTexts();
		}

		private void SelectLanguageOption4(object sender, EventArgs e)
		{
			Form1.LINGUA = "FR";
			this.ApplyLanguageTexts();
		}

		private void SelectLanguageOption5(object sender, EventArgs e)
		{
			Form1.LINGUA = "SL";
			this.ApplyLanguageTexts();
		}

		private void SelectLanguageOption6(object sender, EventArgs e)
		{
			Form1.LINGUA = "CN";
			this.ApplyLanguageTexts();
		}

		private void SelectLanguageOption7(object sender, EventArgs e)
		{
			Form1.LINGUA = "BR";
			this.ApplyLanguageTexts();
		}

		private void SelectLanguageOption8(object sender, EventArgs e)
		{
			Form1.LINGUA = "P";
			this.ApplyLanguageTexts();
		}

		private void SelectLanguageOption9(object sender, EventArgs e)
		{
			Form1.LINGUA = "T";
			this.ApplyLanguageTexts();
		}

		private static bool StrokeSuspended
		{
			get
			{
				return Form1.startupDone;
			}
			set
			{
				Form1.startupDone = value;
			}
		}

		/// <summary>
		/// Passing true empties list_stroke and suspends collection. Passing false resumes
		/// collection without clearing the list, so new samples are appended to whatever is already
		/// there.
		/// </summary>
		public static void CollStroke(bool status)
		{
			if (status)
			{
				Form1.list_stroke.Clear();
			}
			Form1.StrokeSuspended = status;
		}

		/// <summary>
		/// Values are stored widened to double and are dropped while collection is suspended.
		/// </summary>
		public static void AddStroke(float value)
		{
			if (!Form1.StrokeSuspended)
			{
				Form1.list_stroke.Add((double)value);
			}
		}

		/// <summary>
		/// Returns the shared list itself, so the caller sees, and can change, the same samples
		/// that AddStroke and RemoveOldSample work on.
		/// </summary>
		public static List<double> GetListStroke()
		{
			return Form1.list_stroke;
		}

		/// <summary>
		/// Acts only when there are more than 10 samples, and then removes the 10 oldest ones from
		/// the front. For example, 15 samples become 5, while exactly 10 samples are left
		/// unchanged.
		/// </summary>
		public static void RemoveOldSample()
		{
			if (Form1.list_stroke.Count > 10)
			{
				for (byte b = 0; b < 10; b += 1)
				{
					Form1.list_stroke.RemoveAt(0);
				}
			}
		}

		public static bool IsTecpump()
		{
			// The comparison ignores case because MACHINE is upper-cased before it is checked
			// against the three names.
			return Form1.MACHINE.ToUpper() == "TECPUMP" || Form1.MACHINE.ToUpper() == "XT-TECPUMP" || Form1.MACHINE.ToUpper() == "TP-NANO";
		}

		private void InitializeConnection()
		{
			this.connectionString = StringVault.GetString(75305);
			this.dbConnection = new OleDbConnection(this.connectionString);
		}

		/// <summary>
		/// The connection from InitializeConnection is opened here and closed in the finally block,
		/// even if the command fails; any exception still reaches the caller. Each field has its
		/// quotes doubled, the fields are joined with "', '", and the current short time is
		/// appended as the last value.
		/// </summary>
		private void ExecuteLoggedQuery(string field1, string field2, string field3, string field4, string field5)
		{
			this.dbConnection.Open();
			try
			{
				string text = StringVault.GetString(73993);
				text = string.Concat(new string[]
				{
					text,
					Form1.EscapeSqlText(field1),
					"', '",
					Form1.EscapeSqlText(field2),
					"', '",
					Form1.EscapeSqlText(field3),
					"', '",
					Form1.EscapeSqlText(field4),
					"', '",
					Form1.EscapeSqlText(field5),
					"', '"
				});
				text = text + DateTime.Now.ToShortTimeString() + "') ";
				new OleDbCommand(text, this.dbConnection).ExecuteNonQuery();
			}
			finally
			{
				this.dbConnection.Close();
			}
		}

		/// <summary>
		/// Doubles every single quote, so it's becomes it''s. A null value stays null, and
		/// string.Concat then adds it as an empty string.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Disposes the designer components only on an explicit dispose, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
