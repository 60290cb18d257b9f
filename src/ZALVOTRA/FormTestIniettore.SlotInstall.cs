/*
 * Installs the injector chosen in the picker into one of six test slots when the operator clicks
 * that slot. Each click handler checks the picker text against the injector code on staging entry
 * 0, then calls ApplyInjectorSelection. ApplyInjectorSelection runs the confirmation and license
 * checks and resets the slot's label, test list and encoding picture. It then copies entry 0 into
 * the slot through CopyInjectorData and fills the slot's checked test list from that slot's
 * Form1.datitest rows. Entry 0 of Form1.datiiniettore and of the INJ_ arrays is the staging data
 * that CopyInjectorData copies into the chosen slot.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace ZALVOTRA
{
	public partial class FormTestIniettore : Form
	{
		#region INIEZIONE
		
		#region PRESSIONE CLICK MOUSE
		/// <summary>
		/// inj is the slot number, 1 to 6 from the click handlers, and indexes the per-slot arrays
		/// and the Form1.datitest rows. The whole install is skipped while Form1.TESTINCORSO or
		/// Form1.INVALID_PAR is set, but the reset and refresh at the end still run.
		/// </summary>
		private void ApplyInjectorSelection(int inj)
		{
			if (!Form1.TESTINCORSO && !Form1.INVALID_PAR)
			{
				// When entry 0's G3P_Kit equals the No constant, the operator must confirm.
				// Answering No returns at once, which also skips the TEMPO_RISPOSTA_ORIGINALE
				// reset and the report refresh at the end.
				if (Form1.datiiniettore[0].G3P_Kit == CylavioCommons.Global.StringsOldVersion.No) if (MessageBox.Show(CylavioCommons.Global.Strings_FormTestIniettore.Variable_FALSE, CylavioCommons.Global.Strings_FormTestIniettore.Variable_ATTENZIONE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
				// A picker text of zero or one character installs nothing, yet the report write
				// below still runs unless reimposta_inj is set.
				if (InjectorListBox.Text.Length > 1)
				{
					// messo decides whether the install goes ahead. With Form1.LICENZA_SCADUTA
					// set, IsInjectorInList alone decides and no message is shown. Otherwise
					// CanUseInjector is tested first and IsInjectorLicensed second, and the first
					// failure shows its own warning.
					bool messo = true;
					if (Form1.LICENZA_SCADUTA) messo = IsInjectorInList(); else if (CanUseInjector() == false)
					{
						MessageBox.Show(CylavioCommons.Global.Strings_FormTestIniettore.Variable_FALSE_323, CylavioCommons.Global.Strings_FormTestIniettore.Variable_ATTENZIONE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						messo = false;
					}
					else if (IsInjectorLicensed() == false)
					{
						MessageBox.Show(CylavioCommons.Global.Strings.Variable_FALSE_973_4, CylavioCommons.Global.Strings.Variable_ATTENZIONE_449, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						messo = false;
					}
					if (messo)
					{
						bool notrovato;
						// Resets the chosen slot. Its label and summary label get the combo text,
						// the Inj separator constant and the picker text, and its text box is
						// emptied. Its FreeTestForm radio button is enabled, and its test list
						// restarts with only the INACTIVE entry, checked at index 0. Slots map to
						// pictures out of order: 1→EncodingPicture4, 2→3, 3→5, 4→2, 5→1, 6→6.
						switch (inj)
						{
							case 1:
								label_inj1.Text = CodeComboBox.Text + CylavioCommons.Global.StringsIdGrid.Inj + InjectorListBox.Text;
								SummaryLabel1.Text = label_inj1.Text;
								textBox1.Text = "";
								Form1.FreeTestForm.radio_inj1.Enabled = true;
								EncodingPicture4.Enabled = false;
								EncodingPicture4.BackgroundImage = null;
								listBox_test1.Items.Clear();
								listBox_test1.Items.Add(CylavioCommons.Global.Strings_Form1.Variable_INACTIVE);
								listBox_test1.SetItemChecked(0, true);
								break;
							case 2:
								label_inj2.Text = CodeComboBox.Text + CylavioCommons.Global.StringsIdGrid.Inj + InjectorListBox.Text;
								SummaryLabel2.Text = label_inj2.Text;
								textBox2.Text = "";
								Form1.FreeTestForm.radio_inj2.Enabled = true;
								EncodingPicture3.Enabled = false;
								EncodingPicture3.BackgroundImage = null;
								listBox_test2.Items.Clear();
								listBox_test2.Items.Add(CylavioCommons.Global.Strings_Form1.Variable_INACTIVE);
								listBox_test2.SetItemChecked(0, true);
								break;
							case 3:
								label_inj3.Text = CodeComboBox.Text + CylavioCommons.Global.StringsIdGrid.Inj + InjectorListBox.Text;
								SummaryLabel3.Text = label_inj3.Text;
								textBox3.Text = "";
								Form1.FreeTestForm.radio_inj3.Enabled = true;
								EncodingPicture5.Enabled = false;
								EncodingPicture5.BackgroundImage = null;
								listBox_test3.Items.Clear();
								listBox_test3.Items.Add(CylavioCommons.Global.Strings_Form1.Variable_INACTIVE);
								listBox_test3.SetItemChecked(0, true);
								break;
							case 4:
								label_inj4.Text = CodeComboBox.Text + CylavioCommons.Global.StringsIdGrid.Inj + InjectorListBox.Text;
								SummaryLabel4.Text = label_inj4.Text;
								textBox4.Text = "";
								Form1.FreeTestForm.radio_inj4.Enabled = true;
								EncodingPicture2.Enabled = false;
								EncodingPicture2.BackgroundImage = null;
								listBox_test4.Items.Clear();
								listBox_test4.Items.Add(CylavioCommons.Global.Strings_Form1.Variable_INACTIVE);
								listBox_test4.SetItemChecked(0, true);
								break;
							case 5:
								label_inj5.Text = CodeComboBox.Text + CylavioCommons.Global.StringsIdGrid.Inj + InjectorListBox.Text;
								SummaryLabel5.Text = label_inj5.Text;
								textBox5.Text = "";
								Form1.FreeTestForm.radio_inj5.Enabled = true;
								EncodingPicture1.Enabled = false;
								EncodingPicture1.BackgroundImage = null;
								listBox_test5.Items.Clear();
								listBox_test5.Items.Add(CylavioCommons.Global.Strings_Form1.Variable_INACTIVE);
								listBox_test5.SetItemChecked(0, true);
								break;
							case 6:
								label_inj6.Text = CodeComboBox.Text + CylavioCommons.Global.StringsIdGrid.Inj + InjectorListBox.Text;
								SummaryLabel6.Text = label_inj6.Text;
								textBox6.Text = "";
								Form1.FreeTestForm.radio_inj6.Enabled = true;
								EncodingPicture6.Enabled = false;
								EncodingPicture6.BackgroundImage = null;
								listBox_test6.Items.Clear();
								listBox_test6.Items.Add(CylavioCommons.Global.Strings_Form1.Variable_INACTIVE);
								listBox_test6.SetItemChecked(0, true);
								break;
						}
						// Recomputed on every install: the flag is true only when Form1.LOGIN
						// equals the shared login constant.
						if (Form1.LOGIN == CylavioCommons.Global.Strings.Variable_Sviluppatore_478_2) MOSTRA_TEMPO_DI_APERTURA[inj] = true; else MOSTRA_TEMPO_DI_APERTURA[inj] = false;
						// The code fields of entry 0 are blanked before CopyInjectorData, so the
						// installed slot's CODICE and OLD_CODICE read empty afterwards.
						Form1.datiiniettore[0].CODICE = "";
						Form1.datiiniettore[0].OLD_CODICE = "";
						INIETTORE_INSTALLATO[inj] = true;
						// Both pickers are disabled here, and nothing in this method enables them
						// again.
						CodeComboBox.Enabled = false;
						InjectorListBox.Enabled = false;
						// Order matters. CopyInjectorData must run before the Manufacturer checks
						// below, which read Form1.datiiniettore[inj], and the scans read
						// Form1.datitest as ReorderTests leaves it. The single-slot report is
						// cleared by slot number as text, for example "3" for slot 3.
						CopyInjectorData(inj);
						ReorderTests(inj);
						cancella_report_singolo(inj.ToString());
						// notrovato starts true and turns false when the picker text contains
						// either marker string. While it is false, the first scan adds nothing and
						// only the second scan's two special branches can add rows.
						notrovato = true;
						if (InjectorListBox.Text.Contains(CylavioCommons.Global.Strings_FormTestIniettore.Variable_minus170) || InjectorListBox.Text.Contains(CylavioCommons.Global.Strings_FormTestIniettore.Variable_minus230))
						{
							notrovato = false;
						}
						// First scan: for each of the ten da_cercare names in turn, rows 1 to 529
						// are searched, never row 0. A row is added checked when its name matches,
						// notrovato is true, SettedPressure is above zero and NominalFlow or
						// DirectNominalFlow is not -1. List order follows da_cercare, so if
						// da_cercare[0] matches row 40 and da_cercare[1] matches row 12, row 40 is
						// listed first.
						for (int i = 0; i < 10; i++)
						{
							for (int y = 1; y < 530; y++)
							{
								if (Form1.datitest[inj, y].Name.Length > 0)
								{
									if (Form1.datitest[inj, y].Name == da_cercare[i] & notrovato && Form1.datitest[inj, y].SettedPressure > 0)
									{
										if (Form1.datitest[inj, y].NominalFlow != -1 || Form1.datitest[inj, y].DirectNominalFlow != -1)
										{
											switch (inj)
											{
												case 1:
													listBox_test1.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test1.SetItemChecked(listBox_test1.Items.Count - 1, true);
													break;
												case 2:
													listBox_test2.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test2.SetItemChecked(listBox_test2.Items.Count - 1, true);
													break;
												case 3:
													listBox_test3.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test3.SetItemChecked(listBox_test3.Items.Count - 1, true);
													break;
												case 4:
													listBox_test4.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test4.SetItemChecked(listBox_test4.Items.Count - 1, true);
													break;
												case 5:
													listBox_test5.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test5.SetItemChecked(listBox_test5.Items.Count - 1, true);
													break;
												case 6:
													listBox_test6.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test6.SetItemChecked(listBox_test6.Items.Count - 1, true);
													break;
											}
										}
									}
								}
							}
						}
						// Second scan, in row order. Names other than da_cercare[1] through
						// da_cercare[7] are added when their first two characters equal one of the
						// ten prefix constants tested below.
						for (int y = 1; y < 530; y++)
						{
							if (Form1.datitest[inj, y].Name.Length > 0)
							{
								if (!(Form1.datitest[inj, y].Name == da_cercare[1]))
								{
									if (!(Form1.datitest[inj, y].Name == da_cercare[2]))
									{
										if (Form1.datitest[inj, y].Name != da_cercare[3])
										{
											if (Form1.datitest[inj, y].Name != da_cercare[4])
											{
												if (Form1.datitest[inj, y].Name != da_cercare[5])
												{
													if (Form1.datitest[inj, y].Name != da_cercare[6])
													{
														if (Form1.datitest[inj, y].Name != da_cercare[7])
														{
															// Only the first two characters are compared, so any
															// name with a matching start is added, whatever
															// follows.
															if (Form1.datitest[inj, y].Name.Substring(0, 2) == CylavioCommons.Global.Strings_Form1.Variable_PWM100 || Form1.datitest[inj, y].Name.Substring(0, 2) == CylavioCommons.Global.Strings.Variable_Tempo_Chiusura_639_2 || Form1.datitest[inj, y].Name.Substring(0, 2) == CylavioCommons.Global.Strings_FormAdAttuatoreS.Variable_insectidin_663 || Form1.datitest[inj, y].Name.Substring(0, 2) == CylavioCommons.Global.Strings.Variable_Semiciclo_960 || Form1.datitest[inj, y].Name.Substring(0, 2) == CylavioCommons.Global.Strings_Rmx_Is_Nefron.Variable_Controllo_670 || Form1.datitest[inj, y].Name.Substring(0, 2) == CylavioCommons.Global.Strings_Taratura_Diesel_B0_B1_BC_B2.Variable_Trafilam_445 || Form1.datitest[inj, y].Name.Substring(0, 2) == CylavioCommons.Global.Strings_Abgleich_MEP.Variable__rpm_20 || Form1.datitest[inj, y].Name.Substring(0, 2) == StringVault.GetString(44467) || Form1.datitest[inj, y].Name.Substring(0, 2) == StringVault.GetString(44468) || Form1.datitest[inj, y].Name.Substring(0, 2) == StringVault.GetString(44473))
															{
																switch (inj)
																{
																	case 1:
																		listBox_test1.Items.Add(Form1.datitest[inj, y].Name);
																		listBox_test1.SetItemChecked(listBox_test1.Items.Count - 1, true);
																		break;
																	case 2:
																		listBox_test2.Items.Add(Form1.datitest[inj, y].Name);
																		listBox_test2.SetItemChecked(listBox_test2.Items.Count - 1, true);
																		break;
																	case 3:
																		listBox_test3.Items.Add(Form1.datitest[inj, y].Name);
																		listBox_test3.SetItemChecked(listBox_test3.Items.Count - 1, true);
																		break;
																	case 4:
																		listBox_test4.Items.Add(Form1.datitest[inj, y].Name);
																		listBox_test4.SetItemChecked(listBox_test4.Items.Count - 1, true);
																		break;
																	case 5:
																		listBox_test5.Items.Add(Form1.datitest[inj, y].Name);
																		listBox_test5.SetItemChecked(listBox_test5.Items.Count - 1, true);
																		break;
																	case 6:
																		listBox_test6.Items.Add(Form1.datitest[inj, y].Name);
																		listBox_test6.SetItemChecked(listBox_test6.Items.Count - 1, true);
																		break;
																}
															}
														}
													}
												}
											}
										}
									}
									else
									{
										// A row named da_cercare[2] is added only when notrovato
										// is false and the name also equals the Zoom2 constant.
										if (!notrovato)
										{
											if (Form1.datitest[inj, y].Name == CylavioCommons.Global.Strings_FormTestIniettore.Variable_Zoom2_473)
											{
												switch (inj)
												{
													case 1:
														listBox_test1.Items.Add(Form1.datitest[inj, y].Name);
														listBox_test1.SetItemChecked(listBox_test1.Items.Count - 1, true);
														break;
													case 2:
														listBox_test2.Items.Add(Form1.datitest[inj, y].Name);
														listBox_test2.SetItemChecked(listBox_test2.Items.Count - 1, true);
														break;
													case 3:
														listBox_test3.Items.Add(Form1.datitest[inj, y].Name);
														listBox_test3.SetItemChecked(listBox_test3.Items.Count - 1, true);
														break;
													case 4:
														listBox_test4.Items.Add(Form1.datitest[inj, y].Name);
														listBox_test4.SetItemChecked(listBox_test4.Items.Count - 1, true);
														break;
													case 5:
														listBox_test5.Items.Add(Form1.datitest[inj, y].Name);
														listBox_test5.SetItemChecked(listBox_test5.Items.Count - 1, true);
														break;
													case 6:
														listBox_test6.Items.Add(Form1.datitest[inj, y].Name);
														listBox_test6.SetItemChecked(listBox_test6.Items.Count - 1, true);
														break;
												}
											}
										}
									}
								}
								else
								{
									// Likewise, a row named da_cercare[1] is added only when
									// notrovato is false and the name also equals
									// StringVault.GetString(44487).
									if (!notrovato)
									{
										if (Form1.datitest[inj, y].Name == StringVault.GetString(44487))
										{
											switch (inj)
											{
												case 1:
													listBox_test1.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test1.SetItemChecked(listBox_test1.Items.Count - 1, true);
													break;
												case 2:
													listBox_test2.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test2.SetItemChecked(listBox_test2.Items.Count - 1, true);
													break;
												case 3:
													listBox_test3.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test3.SetItemChecked(listBox_test3.Items.Count - 1, true);
													break;
												case 4:
													listBox_test4.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test4.SetItemChecked(listBox_test4.Items.Count - 1, true);
													break;
												case 5:
													listBox_test5.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test5.SetItemChecked(listBox_test5.Items.Count - 1, true);
													break;
												case 6:
													listBox_test6.Items.Add(Form1.datitest[inj, y].Name);
													listBox_test6.SetItemChecked(listBox_test6.Items.Count - 1, true);
													break;
											}
										}
									}
								}
							}
						}
						// Defaults to the Database constant. It switches, with a message, only
						// when all three hold: the slot's upper-cased Manufacturer equals the
						// compared constant, QR_SubscriptionNeeded equals No, and
						// Form1.DATA_LICENZA_QR is earlier than Form1.Realdatetime.
						TEST_AUTOMATICI_DENSO = CylavioCommons.Global.StringsIdGrid.Database;
						if (Form1.datiiniettore[inj].Manufacturer.ToUpper() == CylavioCommons.Global.Strings_Form1.Variable_DENSO)
						{
							if (Form1.datiiniettore[inj].QR_SubscriptionNeeded == CylavioCommons.Global.StringsOldVersion.No)
							{
								if (Form1.DATA_LICENZA_QR < Form1.Realdatetime)
								{
									TEST_AUTOMATICI_DENSO = CylavioCommons.Global.Strings_Form1.TEST_AUTOMATICI_DENSO_Freccia_515;
									MessageBox.Show(CylavioCommons.Global.Strings_Form1.Variable_TEST_AUTOMATICI_DENSO);
								}
							}
						}
						// Clears the slot's picture with the same slot-to-picture mapping as the
						// reset above, then sets CODIFICA_INJ for the slot to false.
						switch (inj)
						{
							case 1:
								EncodingPicture4.BackgroundImage = null;
								break;
							case 2:
								EncodingPicture3.BackgroundImage = null;
								break;
							case 3:
								EncodingPicture5.BackgroundImage = null;
								break;
							case 4:
								EncodingPicture2.BackgroundImage = null;
								break;
							case 5:
								EncodingPicture1.BackgroundImage = null;
								break;
							case 6:
								EncodingPicture6.BackgroundImage = null;
								break;
						}
						CODIFICA_INJ[inj] = false;
						if (Form1.datiiniettore[inj].Manufacturer.ToUpper() == CylavioCommons.Global.Strings_FormTestIniettore.Variable_CRO)
						{
							// The checked cast throws OverflowException outside 0 to 255. The slot
							// numbers 1 to 6 passed by the click handlers fit.
							UpdateInjectorControls(checked((byte)inj));
						}
						else
						{
							UpdateInjectorControls(checked((byte)inj));
						}
					}
				}
				// Runs whenever the top guard passes and reimposta_inj is false, even when the
				// length or license checks refused the install.
				if (!reimposta_inj)
				{
					WriteTestReport();
				}
			}
			// Runs outside the guard, so the slot's value is zeroed and the reports form refreshed
			// even while a test runs or parameters are invalid.
			TEMPO_RISPOSTA_ORIGINALE[inj] = 0;
			Form1.ReportsForm.refresh();
		}
		
		/// <summary>
		/// With no code on entry 0, the click does nothing. Otherwise the picker text must contain
		/// that code as a substring before slot 1 is installed; code ABC, for example, accepts text
		/// XABC-1. A mismatch shows a warning and installs nothing.
		/// </summary>
		private void HandleInjectorSlot1Click(object sender, System.EventArgs e)
		{
			if (Form1.datiiniettore[0].InjectorCode != null)
			{
				if (InjectorListBox.Text.Contains(Form1.datiiniettore[0].InjectorCode))
				{
					ApplyInjectorSelection(1);
					return;
				}
				else
				{
					MessageBox.Show(CylavioCommons.Global.Strings_FormTestIniettore.Variable_FALSE_1170, CylavioCommons.Global.Strings_Taratura_Diesel.Variable_ATTENZIONE_1080, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			
		}
		
		/// <summary>
		/// Same check as slot 1, installing slot 2 with its own mismatch warning.
		/// </summary>
		private void HandleInjectorSlot2Click(object sender, System.EventArgs e)
		{
			if (Form1.datiiniettore[0].InjectorCode != null)
			{
				if (InjectorListBox.Text.Contains(Form1.datiiniettore[0].InjectorCode))
				{
					ApplyInjectorSelection(2);
					return;
				}
				else
				{
					MessageBox.Show(CylavioCommons.Global.Strings_FormTestIniettore.Variable_FALSE_1176, CylavioCommons.Global.Strings_Taratura_Diesel.Variable_ATTENZIONE_1080, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			
		}
		
		/// <summary>
		/// Same check as slot 1, installing slot 3 with its own mismatch warning.
		/// </summary>
		private void HandleInjectorSlot3Click(object sender, System.EventArgs e)
		{
			if (Form1.datiiniettore[0].InjectorCode != null)
			{
				if (InjectorListBox.Text.Contains(Form1.datiiniettore[0].InjectorCode))
				{
					ApplyInjectorSelection(3);
					return;
				}
				else
				{
					MessageBox.Show(CylavioCommons.Global.Strings_FormTestIniettore.Variable_FALSE_1182, CylavioCommons.Global.Strings_Taratura_Diesel.Variable_ATTENZIONE_1080, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			
		}
		
		/// <summary>
		/// Same check as slot 1, installing slot 4 with its own mismatch warning.
		/// </summary>
		private void HandleInjectorSlot4Click(object sender, System.EventArgs e)
		{
			if (Form1.datiiniettore[0].InjectorCode != null)
			{
				if (InjectorListBox.Text.Contains(Form1.datiiniettore[0].InjectorCode))
				{
					ApplyInjectorSelection(4);
					return;
				}
				else
				{
					MessageBox.Show(CylavioCommons.Global.Strings_FormTestIniettore.Variable_FALSE_1188, CylavioCommons.Global.Strings_Taratura_Diesel.Variable_ATTENZIONE_1080, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			
		}
		
		/// <summary>
		/// Same check as slot 1, installing slot 5 with its own mismatch warning.
		/// </summary>
		private void HandleInjectorSlot5Click(object sender, System.EventArgs e)
		{
			if (Form1.datiiniettore[0].InjectorCode != null)
			{
				if (InjectorListBox.Text.Contains(Form1.datiiniettore[0].InjectorCode))
				{
					ApplyInjectorSelection(5);
					return;
				}
				else
				{
					MessageBox.Show(CylavioCommons.Global.Strings_FormTestIniettore.Variable_FALSE_1194, CylavioCommons.Global.Strings_Taratura_Diesel.Variable_ATTENZIONE_1080, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			
		}
		
		/// <summary>
		/// Same check as slot 1, installing slot 6 with its own mismatch warning.
		/// </summary>
		private void HandleInjectorSlot6Click(object sender, System.EventArgs e)
		{
			if (Form1.datiiniettore[0].InjectorCode != null)
			{
				if (InjectorListBox.Text.Contains(Form1.datiiniettore[0].InjectorCode))
				{
					ApplyInjectorSelection(6);
					return;
				}
				else
				{
					MessageBox.Show(CylavioCommons.Global.Strings_FormTestIniettore.Variable_FALSE_1200, CylavioCommons.Global.Strings_Taratura_Diesel.Variable_ATTENZIONE_1080, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			
		}
		#endregion
		
		/// <summary>
		/// Assigns staging entry 0 to slot inj in five arrays: Form1.datiiniettore,
		/// INJ_microsecondi_da_togliere, INJ_MaxInRushtime, Form1.STRINGA_DI_PILOTAGGIO and
		/// Form1.pilotaggio_inj. Entry 0 must already hold the selected injector's data when this
		/// runs.
		/// </summary>
		private void CopyInjectorData(int inj)
		{
			Form1.datiiniettore[inj] = Form1.datiiniettore[0];
			INJ_microsecondi_da_togliere[inj] = INJ_microsecondi_da_togliere[0];
			INJ_MaxInRushtime[inj] = INJ_MaxInRushtime[0];
			Form1.STRINGA_DI_PILOTAGGIO[inj] = Form1.STRINGA_DI_PILOTAGGIO[0];
			Form1.pilotaggio_inj[inj] = Form1.pilotaggio_inj[0];
		}
		#endregion
	}
}
