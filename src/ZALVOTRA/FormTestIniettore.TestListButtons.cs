/*
 * Validates injector correction codes by manufacturer and code type, and drives the per-injector
 * test checklists. CONTROLLACODICE dispatches on Form1.datiiniettore[iniettore].Manufacturer and
 * CodeType to a local decoder, the code converter interface or a network server, and returns true
 * only for an accepted code. The ApplyTestList and RefreshTestList handlers uncheck or check the
 * six listBox_test lists, and the ApplyTestList handlers also reset the matching encoding flag,
 * checkbox and picture. UpdateTestControls clears injector 1 when no test is running, and
 * ReorderTests rebuilds one row of Form1.datitest from row 0. State is shared through Form1 static
 * fields and this form's per-injector arrays.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Threading;
using System.Net.Sockets;
using CryptoLib;

namespace ZALVOTRA
{
	public partial class FormTestIniettore : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rebuilds row indice of Form1.datitest from template row 0, scanning indices 0 to 529, so
		/// both dimensions must allow those bounds.
		/// </summary>
		private void ReorderTests(int indice)
        {
            // For each row-0 entry with an empty Name, this copies the entry into slot 0 of row
            // indice, renames it "INTACT" and blanks the Name at the same index in row indice.
            // When several entries are empty, the highest index is written last and stays in slot
            // 0.
            for (int iii = 0; iii < 530; iii++)
            {
				if (Form1.datitest[0, iii].Name == "")
                {
                    Form1.datitest[indice, 0] = Form1.datitest[0, iii];
                    Form1.datitest[indice, 0].Name = "INTACT";
                    Form1.datitest[indice, iii].Name = "";
                }
            }

            // Starts at 1 so the slot 0 set above is kept. Only named row-0 entries are copied, so
            // slots whose row-0 Name is empty keep their row-indice value with the Name blanked
            // above.
            for (int iiii = 1; iiii < 530; iiii++)
            {
				if (Form1.datitest[0, iiii].Name != "")
                {
                    Form1.datitest[indice, iiii] = Form1.datitest[0, iiii];
                }
            }
        }
		
		
		
		/// <summary>
		/// Returns true when codice is accepted for the injector's Manufacturer and CodeType, and
		/// false for any unmatched manufacturer or code type. Some branches also update
		/// per-injector state: the Delphi response time and the Bosch K coefficient.
		/// </summary>
		public bool CONTROLLACODICE(string codice, int iniettore)
		{
			bool vero=false;
            string codiceintrodotto;

            // Upper-casing first means every decoder below treats lower-case entry the same as
            // upper-case.
            codice = codice.ToUpper();

            if (Form1.datiiniettore[iniettore].Manufacturer == "Delphi")
            {
                // An 18-character Delphi code goes to the Delphi decoder whatever its CodeType. On
                // success, the decoded mf value is stored as this injector's original response
                // time, truncated to int.
                if (codice.Length == 18)
                {
                    vero = Form1.delphicoding.ki(codice, iniettore);
                    if (vero == false)
                    {
                        return vero;
                    }

                    TEMPO_RISPOSTA_ORIGINALE[iniettore] = (int)Form1.delphicoding.kf[iniettore].mf;

                    return vero;
                }

                if (Form1.datiiniettore[iniettore].CodeType == "Standard")
                {
                    // The warning does not end the method, so a 23-character code is still passed
                    // to CheckCode.
                    if (Form1.Conn_C3I.acr == false)
                    {
                        vero = false;
                        MessageBox.Show("Code converter interface not connected!");
                    }
                    // Only a length of 23 is checked. CheckCode returning 0 means the code is
                    // accepted, and the calling thread pauses one second before that result is
                    // read.
                    if (codice.Length == 23)
                    {
                        int res = Form1.CheckCode(codice, "", "");
                        System.Threading.Thread.Sleep(1000);
                        if (res == 0) { vero = true; } else { vero = false; }
                    }
                    // An empty code counts as valid for the Standard Delphi type, and any other
                    // length leaves the result false.
                    if (codice.Length <= 0)
                    {
                        vero = true;
                    }
                    return vero;
                }
                if (Form1.datiiniettore[iniettore].CodeType == "AEKC Denso")
                {

                    // Points the client at the board address saved in FormTaraturaScheda, then
                    // sends the code with Form1.SERIAL. Only the reply "CODE_CALCULATE" accepts
                    // the code; "ERRORE_NO_CODICE" also shows a warning, and any other reply gives
                    // a silent false.
                    if (CivClient.TrySetServer(FormTaraturaScheda.current_boardSetting.ip_addr, FormTaraturaScheda.current_boardSetting.port) == true)
                    {
                        codiceintrodotto = CivClient.SendCheckedCommand(Form1.SERIAL, codice);
                        if (codiceintrodotto == "CODE_CALCULATE")
                        {
                            vero = true;
                        }
                        else if (codiceintrodotto == "ERRORE_NO_CODICE")
                        {
                            MessageBox.Show("Scanning C3I Interface failed. Retry", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return vero;
                    }
                    MessageBox.Show("C3I Interface not connected!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return vero;
            }

            if (Form1.datiiniettore[iniettore].Manufacturer == "Bosch")
            {
                // A K_Coefficient of -1 is passed as 0 when building the decoder.
                codice_bosch = BoschCoding.BoschCoding.CreateInstance(Form1.datiiniettore[iniettore].CodeType, Form1.datiiniettore[iniettore].K_Coefficient == -1 ? 0 : Form1.datiiniettore[iniettore].K_Coefficient);
                if (codice_bosch == null)
                {
                    System.Windows.Forms.MessageBox.Show("Code type not supported");
                    return vero;
                }
                codice_bosch.ResetFields();
                // Both branches break, so the body runs once. K_Coefficient is overwritten with
                // the decoded "(K)Coding Version" whether or not the code is valid.
                while (true)
                {
                    BoschCoding.EnteredCodeInfo ret = codice_bosch.SetCode(codice);
                    codice_bosch.GetData("(K)Coding Version");
                    Form1.datiiniettore[iniettore].K_Coefficient = codice_bosch.GetData("(K)Coding Version");
                    if (ret == BoschCoding.EnteredCodeInfo.Valid)   // codice scritto bene
                    {
                        vero = true;
                        break;
                    }
                    else  // codice scritto male
                    {
                        vero = false;
                        break;
                    }
                }
                return vero;
            }

            /********************************************CODICE DENSO****************************************************************/
            if (Form1.datiiniettore[iniettore].Manufacturer == "DENSO")
            {
                // The manufacturer match is case-sensitive, so it is "DENSO" here but "Delphi"
                // above. The Denso decoder receives the code type and Calibration_Id along with
                // the code.
                vero = Form1.densocoding.mp(Form1.datiiniettore[iniettore].CodeType, codice, Form1.datiiniettore[iniettore].Calibration_Id);
                return vero;
            }
            if (Form1.datiiniettore[iniettore].Manufacturer == "C.R.D.I.")
            {
                // Only the Standard type is parsed, through a new FrameCodec; other types show a
                // warning and return false.
                if (Form1.datiiniettore[iniettore].CodeType == "Standard")
                {
                    vero = new FrameCodec().TryParseFrame(codice);

                    return vero;
                }
                MessageBox.Show("Code type not supported", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

			return vero;
		}
		
		

		/// <summary>
		/// Unchecks every test in list 1 and clears index 1 of CODIFICA_INJ. The checkbox and
		/// picture paired with each list are 4 for list 1, 3 for list 2, 5 for list 3, 2 for list
		/// 4, 1 for list 5 and 6 for list 6.
		/// </summary>
		private void ApplyTestList1(object sender, System.EventArgs e)
		{
		    for (int i2 = 0; i2 < listBox_test1.Items.Count; i2++)
		    {                         
		        listBox_test1.SetItemCheckState(i2, CheckState.Unchecked);
		    }
		    
		    CODIFICA_INJ[1] = false;
		    EncodingCheckBox4.Checked = false;
		    EncodingPicture4.BackgroundImage = null;
		}
		
		
		
		
		private void ApplyTestList2(object sender, System.EventArgs e)
		{
		    for (int i2 = 0; i2 < listBox_test2.Items.Count; i2++)
		    {                         
		        listBox_test2.SetItemCheckState(i2, CheckState.Unchecked);
		    }
		    
		    CODIFICA_INJ[2] = false;
		    EncodingCheckBox3.Checked = false;
		    EncodingPicture3.BackgroundImage = null;
		}
		
		
		
		
		private void ApplyTestList3(object sender, System.EventArgs e)
		{
			for(int i2=0;i2<listBox_test3.Items.Count;i2++)
			{
				listBox_test3.SetItemCheckState(i2,CheckState.Unchecked);
			}
		
			CODIFICA_INJ[3]=false;
			EncodingCheckBox5.Checked=false;
			EncodingPicture5.BackgroundImage=null;
		}
		
		
		
		
		
		private void ApplyTestList4(object sender, System.EventArgs e)
		{
		for(int i2=0;i2<listBox_test4.Items.Count;i2++)
		{
			listBox_test4.SetItemCheckState(i2,CheckState.Unchecked);
		}
		
		CODIFICA_INJ[4]=false;
		EncodingCheckBox2.Checked=false;
		EncodingPicture2.BackgroundImage=null;
		}
		
		
		
		
		private void ApplyTestList5(object sender, System.EventArgs e)
		{
		for(int i2=0;i2<listBox_test5.Items.Count;i2++)
		{
			listBox_test5.SetItemCheckState(i2,CheckState.Unchecked);
		}
		
		CODIFICA_INJ[5]=false;
		EncodingCheckBox1.Checked=false;
		EncodingPicture1.BackgroundImage=null;
		}
		
		
		
		
		private void ApplyTestList6(object sender, System.EventArgs e)
		{
		for(int i2=0;i2<listBox_test6.Items.Count;i2++)
		{
			listBox_test6.SetItemCheckState(i2,CheckState.Unchecked);
		}
		
		CODIFICA_INJ[6]=false;
		EncodingCheckBox6.Checked=false;
		EncodingPicture6.BackgroundImage=null;
		}
		
		
		
		
		//ABILITA TUTTI
		private void RefreshTestList1(object sender, System.EventArgs e)
		{	    
		    // Checks every item of list 1 except the one whose text is "CODE_INJ_1", which is
		    // always left unchecked. Lists 2 to 6 do the same with their own CODE_INJ_N item.
		    for (int i2 = 0; i2 < listBox_test1.Items.Count; i2++)
		    {                         
                if (listBox_test1.Items[i2].ToString() != "CODE_INJ_1") 
				{
					listBox_test1.SetItemCheckState(i2, CheckState.Checked);
				}
				else
				{
					listBox_test1.SetItemCheckState(i2, CheckState.Unchecked);
				}
		    }
		}
		
		
		
		
		private void RefreshTestList2(object sender, System.EventArgs e)
		{
		    for (int i2 = 0; i2 < listBox_test2.Items.Count; i2++)
            {
                if(listBox_test2.Items[i2].ToString()!="CODE_INJ_2") 
				{
					listBox_test2.SetItemCheckState(i2,CheckState.Checked);
				}
				else
				{
					listBox_test2.SetItemCheckState(i2, CheckState.Unchecked);
				}	
			}
		}
		
		
		
		
		private void RefreshTestList3(object sender, System.EventArgs e)
		{
			for(int i2=0;i2<listBox_test3.Items.Count;i2++)
			{
				if(listBox_test3.Items[i2].ToString()!="CODE_INJ_3") 
				{
					listBox_test3.SetItemCheckState(i2,CheckState.Checked);
				}
				else
				{
					listBox_test3.SetItemCheckState(i2,CheckState.Unchecked);
				}	
			}
		}
		
		
		
		
		
		private void RefreshTestList4(object sender, System.EventArgs e)
		{
			for(int i2=0;i2<listBox_test4.Items.Count;i2++)
			{
				if(listBox_test4.Items[i2].ToString()!="CODE_INJ_4") 
				{
					listBox_test4.SetItemCheckState(i2,CheckState.Checked);
				}
				else
				{
					listBox_test4.SetItemCheckState(i2,CheckState.Unchecked);
				}	
			}
		}
		
		
		
		
		
		private void RefreshTestList5(object sender, System.EventArgs e)
		{
			for(int i2=0;i2<listBox_test5.Items.Count;i2++)
			{
				if(listBox_test5.Items[i2].ToString()!="CODE_INJ_5") 
				{
					listBox_test5.SetItemCheckState(i2,CheckState.Checked);
				}
				else
				{
					listBox_test5.SetItemCheckState(i2,CheckState.Unchecked);
				}	
			}
		}
		
		
		
		
		
		private void RefreshTestList6(object sender, System.EventArgs e)
		{
		    for (int i2 = 0; i2 < listBox_test6.Items.Count; i2++)
		    {                       
                if (listBox_test6.Items[i2].ToString() != "CODE_INJ_6") 
				{
					listBox_test6.SetItemCheckState(i2, CheckState.Checked);
				}
				else
				{
					listBox_test6.SetItemCheckState(i2, CheckState.Unchecked);
				}	
		    }
		}

		/// <summary>
		/// Does nothing while Form1.TESTINCORSO is set; otherwise it removes injector 1 from the
		/// setup.
		/// </summary>
		private void UpdateTestControls(object sender, System.EventArgs e)
		{
		    if (!Form1.TESTINCORSO)
		    {
                Form1.FreeTestForm.radio_inj1.Enabled = false;
                INIETTORE_INSTALLATO[1] = false;
                MOSTRA_TEMPO_DI_APERTURA[1] = false;
                // Injector 1's code strings are cleared in slot 0 of Form1.datiiniettore, while
                // its flags use index 1 of this form's arrays.
                Form1.datiiniettore[0].CODICE = "";
                Form1.datiiniettore[0].OLD_CODICE = "";
                label_inj1.Text = "";
                textBox1.Text = "";
                // Clearing the items removes the test list entirely, whereas ApplyTestList1 only
                // unchecks it.
                listBox_test1.Items.Clear();
                CODIFICA_INJ[1] = false;
                EncodingPicture4.BackgroundImage = null;
                SummaryLabel1.Text = "";
                // Called after INIETTORE_INSTALLATO[1] has been cleared, so it sees injector 1 as
                // not installed.
                UpdateInjectorControlsEnabled();
                EncodingCheckBox4.Checked = false;
		    }
		}

	}
}
