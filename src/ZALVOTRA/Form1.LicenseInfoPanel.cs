/*
 * Builds and sends a serial trigger frame with an XOR checksum, and fills the license panel from
 * form-level license, coder and injector values. It also moves the license and controls panels
 * between their own forms and the main panel, opens a help document and browser windows, and sets
 * hardware flags by machine type. InitializeLogging configures log4net and sets detailLogEnabled
 * and reservedLogEnabled. PrintLogDetail and PrintLogReserved read those two flags, so what they
 * write depends on that method having run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using ZALVOTRA.Properties;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;

namespace ZALVOTRA
{
    public partial class Form1 : Form, Connections.CommunicationMember
	{
		/// <summary>
		/// Sends the first trigger in the same frame as invia_PWM2.
		/// </summary>
		public void invia_PWM1(int pwm1)
		{
			invia_PWM2(pwm1);
		}

		public void invia_PWM2(int pwm2)
		{
            // The checksum starts at 0, the neutral value for XOR, so it ends up as the XOR of the
            // seven bytes that the loop reads.
            byte CRC = 0;

            #region Componi il frame

            // Frame[3] takes the quotient by 128 and Frame[4] the remainder by 128; for example
            // pwm2 = 300 gives Frame[3] = 2 and Frame[4] = 44. Both are cast to byte, so a
            // quotient above 255 (pwm2 of 32768 or more) wraps.
            Conn_C3I.Buffers.Frame[3] = (byte)(pwm2 / 128);
            Conn_C3I.Buffers.Frame[4] = (byte)(pwm2 % 128);
            // Byte 5 is cleared before the XOR so its old checksum does not feed into the new one.
            // For example, bytes 0 to 6 of 1, 2, 3, 2, 44, 0, 0 give 1^2^3^2^44 = 46, which is
            // then stored back in byte 5.
            Conn_C3I.Buffers.Frame[5] = 0;
            
            // The loop reads bytes 0 to 6, so the frame must hold at least seven bytes. Byte 6 is
            // part of the checksum but is not set here.
            for (byte i = 0; i < 7; i++)
            {
                CRC ^= Conn_C3I.Buffers.Frame[i];
            }

            Conn_C3I.Buffers.Frame[5] = CRC;
            #endregion

            //Scrivo nella seriale
            SendBytes(Conn_C3I.Buffers.Frame, 0, Conn_C3I.Buffers.Frame.Length);
		}

        void HandlePlaceholder(object sender, EventArgs e)
        {
        }
		
        //Cambia pannello Info a FormLicense
        void OnLicenseFormShown(object sender, EventArgs e)
        {
        	// Each call moves the panel to the other place: back onto formlicense, or into
        	// panel_main, where BringToFront puts it above the main panel's other controls.
        	if(formlicense.panel1.Parent != formlicense)
        	{
		        formlicense.panel1.Parent = formlicense;
        	}
        	else
        	{
		        formlicense.panel1.Parent = panel_main;
		        formlicense.panel1.BringToFront();
        	}

			// <--------------------------------------------	NUMERO DI LICENZA
			#region read_license_serial

	        ID_INFO.Insert(4,"#").Insert(9,"#").Insert(14,"#");
	        formlicense.label_pcid.Text=LICENZA_ID;
	        #endregion
	        formlicense.label_versionlicense.Text="Ver."+VERSIONE_LICENZA.ToString();
	        formlicense.label_license.Text=LICENZA_DATA.ToShortDateString();
			// The overall license is checked against DateTime.Now, while the C3I, QR, IIC and C4I
			// dates are checked against Realdatetime. An expired date turns its label OrangeRed,
			// and nothing here sets it back.
			if (LICENZA_DATA<DateTime.Now) 
			{
				formlicense.label_license.ForeColor=Color.OrangeRed;
			}
	        formlicense.label_serial.Text=LICENZA_MATRICOLA;
	        formlicense.label_version.Text=VERSIONE_SOFTWARE;

	        //data liceza C3i
	        formlicense.label_c3i.Text=LICENZA_C3I.ToShortDateString();
	        if (LICENZA_C3I<Realdatetime)
	        {
	            formlicense.label_c3i.ForeColor=Color.OrangeRed;
	        }	

            //data licenza QR coder
            formlicense.label_qr.Text = DATA_LICENZA_QR.ToShortDateString();
            if (DATA_LICENZA_QR < Realdatetime)
            {
                formlicense.label_qr.ForeColor = Color.OrangeRed;
            }	

            //label_board_serial
            formlicense.label_board_serial.Text = MATRICOLA_SCHEDA;
            formlicense.label_board_fw.Text = VERSIONE_FIRMWARE;
            //label_qrcoder_serial
            formlicense.label_qrcoder_serial.Text = LICENZA_QRCODER;
            formlicense.label_IIC_SN.Text = SN_LIC_IIC_CODER;
            formlicense.label_datapar.Text = RELEASE_PARAMETRI;
            //label_coder_serial
            formlicense.label_coder_serial.Text = LICENZA_CODER;

            //licenza IIC data
            if (DATA_LICENZA_IIC < Realdatetime)
            {
                formlicense.label_IIC_Exp.ForeColor = Color.OrangeRed;
            }	
            formlicense.label_IIC_Exp.Text=DATA_LICENZA_IIC.ToShortDateString();

            // Any exception while reading the injector entries is logged, and the rest of the
            // panel is still filled. Empty names are skipped.
            try
            {
	            if (injectorList !=null)
	            {
		            if (injectorList.inj1 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj1);
		            if (injectorList.inj2 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj2);
		            if (injectorList.inj3 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj3);
		            if (injectorList.inj4 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj4);
		            if (injectorList.inj5 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj5);
		            if (injectorList.inj6 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj6);
		            if (injectorList.inj7 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj7);
		            if (injectorList.inj8 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj8);
		            if (injectorList.inj9 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj9);
		            if (injectorList.inj10 != "")
		                formlicense.listBox_inj.Items.Add(injectorList.inj10);
	            }
            }
            catch (Exception)
            {
            	PrintLogError("injector list read failed!");
            }
            
	        // A year of 1900 or earlier, such as the default DateTime year 1, counts as "no
	        // ticket", and the labels keep their previous text.
	        if (DataTicket.Year > 1900)
	        {
	            formlicense.label_ticketExec.Text = DataTicket.ToShortDateString();
	            formlicense.label_ticketExp.Text = DataScadenzaTicket.ToShortDateString();
	        }
	        
	        if (scadenzaOpzioni.Year > 1900)
	        {
                formlicense.label_Option.Text = opzioniLicenza;
                formlicense.label_ExpOption.Text = scadenzaOpzioni.ToShortDateString();
	        }

	        // Both coder labels are cleared first so that no old text stays when no coder matches.
	        // The branches are tried in order (QR, locked connection, IIC, ANSWER), and only the
	        // first match fills them.
	        formlicense.label_coder_version.Text = "";
	        formlicense.label_coder_sn.Text = "";
            //Caso QR
            if (QRCODER_CONNESSO)
            {
                formlicense.label_coder_version.Text = "Qr: " + Conn_C3I.TextPartOne;
                formlicense.label_coder_sn.Text = Conn_C3I.TextPartTwo;
            }
            //Caso ANSWER
            else if (Conn_C3I.IsLocked)
            {
                formlicense.label_coder_version.Text = "ANW: " + Conn_C3I.TextPartOne;
                formlicense.label_coder_sn.Text = Conn_C3I.TextPartTwo;
            }
            //Caso IIC
            else if (IICCODER_CONNESSO)
            {
                formlicense.label_coder_version.Text = "IIC: " + IIC_CODER_VERSION;
                formlicense.label_coder_sn.Text = IIC_SERIAL_NUMBER;
            }
            else if (ANSWER_CONNESSO)
            {
                formlicense.label_coder_sn.Text = "SN: " + Conn_C3I.TextPartTwo;
                formlicense.label_coder_sn.Text = Conn_C3I.TextPartTwo;
            }

			formlicense.label_maxinj.Text = LICENZA_MAX_INIETTORI_UTILIZZABILI.ToString();

			if (ABILITA_HPP_SHARP==true)
				formlicense.label_hpp.Text="ON";
			else
				formlicense.label_hpp.Text="OFF";

	        formlicense.label_ExpC4I.Text = LICENZA_C4I.ToShortDateString();
			if (LICENZA_C4I<Realdatetime) 
			{
	            formlicense.label_ExpC4I.ForeColor = Color.OrangeRed;
			}	
        }

        		
        //Cambia pannello Controlli a FormCT
        void OnCtFormShown(object sender, EventArgs e)
        {
        	// This handler toggles the panel like the license one, but refresh runs only when the
        	// panel goes into panel_main.
        	if(formct.panel1.Parent != formct)
        	{
		        formct.panel1.Parent = formct;
        	}
        	else
        	{
		        formct.panel1.Parent = panel_main;
		        formct.panel1.BringToFront();
        		
		        formct.refresh();
        	}
        }

        private void OnCheckProcessesClick(object sender, EventArgs e)
        {
            // find becomes true if any process with that name is running. The manual is opened
            // only when none is running and the file exists; Process.Start on a document path
            // opens it with its associated program.
            Process[] pname = Process.GetProcessesByName("acrord32");
            bool find = false;
            for(int i=0; i < pname.Length; i++)
            {
                Process process = pname[i];
                find = true;
            }

            if (find == false)
            {
                if (System.IO.File.Exists(Application.StartupPath + @"\\manuale U1.pdf") == true)
                {
                    Process.Start(Application.StartupPath + @"\\manuale U1.pdf");
                }
            }
        }

		void OnMainFormLoad(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Normal;
			ShowInTaskbar=true;
			// This only requests cancellation; the worker stops when its loop next checks
			// CancellationPending.
			backgroundWorkerUpdate.CancelAsync();
			#region workaround_interfaccia
			// ToUpper makes the comparison case-insensitive, so the interface call runs for every
			// machine except RP02, RP03 and RP04.
			if (MACHINE.ToUpper() != "RP02")
			{
				if (MACHINE.ToUpper() != "RP03")
				{
					if (MACHINE.ToUpper() != "RP04")
					{
						//fix for Interfaces
						PumpTestForm.comboBox2_SelectedIndexChanged(null,null);
					}
				}
			}
			#endregion
			
	        #region LEDs_fix
			indicatorPicture18.BringToFront();

			indicatorPicture19.BringToFront();
			// The three "NO" indicator pictures are made visible and raised above the controls
			// that overlap them.
			FreeTestForm.pictureBox_rpo1_NO.Visible=true;
			FreeTestForm.pictureBox_rpo2_NO.Visible=true;
			FreeTestForm.picturedrvp_no.Visible = true;
			FreeTestForm.pictureBox_rpo1_NO.BringToFront();
			FreeTestForm.pictureBox_rpo2_NO.BringToFront();
			FreeTestForm.picturedrvp_no.BringToFront();
			#endregion

		}
		
		void OnPollingDoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;
			// The loop does no work of its own: it sleeps 321 ms at a time, so cancellation is
			// noticed about three times a second.
			while(!worker.CancellationPending)
			{
				Thread.Sleep(321);
			}
		}

		void OnOpenBrowserClick(object sender, EventArgs e)
		{
			// Each click opens a new, independent browser window; none are reused.
			FormBrowser f = new FormBrowser();
			f.Show();
		}
		
		void OnOpenBrowserWithNavigationClick(object sender, EventArgs e)
		{
			FormBrowser f = new FormBrowser();
			// Navigation is started before the window is shown, so the page begins loading as the
			// window opens.
			f.webBrowser1.Navigate("http://www.rail.it");
			f.Show();
		}
		
		void OnOpenBrowserWithSecondUrlClick(object sender, EventArgs e)
		{
			FormBrowser f = new FormBrowser();
			f.webBrowser1.Navigate("http://www.zalvotra.it/index_it.htm");
			f.Show();
		}
		
		void OnOpenBrowserWithThirdUrlClick(object sender, EventArgs e)
		{
			FormBrowser f = new FormBrowser();
			f.webBrowser1.Navigate("http://www.zalvotra.it/testimonials.htm");
			f.Show();
		}

        void OnSetFaseCoderClick(object sender, EventArgs e)
        {
        	// Only fase_coder is reset to an empty string; nothing else changes.
        	fase_coder="";
        	
        }
		
		void OnRecheckProcessesClick(object sender, EventArgs e)
		{
   			OnCheckProcessesClick(null,null);
		}

		void OnRunBsnClick(object sender, EventArgs e)
		{
			PlaceholderTwo();
		}

		void OnRunBsmClick(object sender, EventArgs e)
		{
			PlaceholderOne();
		}

		void InitializeHardwareState()
		{
			string machine = MACHINE;

			// The machine value is matched against three groups. A machine in none of them leaves
			// the sensor flag, the thermoregulation flag and the buttons as they were.
			if (machine == StringVault.GetString(75167) ||
			    machine == StringVault.GetString(75175) ||
			    machine == StringVault.GetString(75183) ||
			    machine == StringVault.GetString(75195) ||
			    machine == StringVault.GetString(75204) ||
			    machine == StringVault.GetString(75213) ||
			    machine == StringVault.GetString(75218))
			{
				temperature_sensor_install = true;
			}
			else if (machine == StringVault.GetString(75230) ||
			         machine == StringVault.GetString(75238))
			{
				temperature_sensor_install = false;
			}
			else if (machine == StringVault.GetString(75246) ||
			         machine == StringVault.GetString(75255) ||
			         machine == StringVault.GetString(75262))
			{
				// For this group, the F1 and F2 buttons are disabled and show their disabled
				// images. Thermoregulation is switched on and the temperature sensor is marked as
				// not installed.
				F1ButtonBox.Enabled = false;
				F2ButtonBox.Enabled = false;
				F1ButtonBox.BackgroundImage = Resources.f1_disabled;
				F2ButtonBox.BackgroundImage = Resources.f2_disabled;
				TERMOREGOLAZIONE = true;
				temperature_sensor_install = false;
			}
		}

		void InitializeLogging()
		{
			string logFolder = string.Concat(AppDomain.CurrentDomain.BaseDirectory, StringVault.GetString(74762));
			// CreateDirectory does not fail when the folder already exists, and it must run before
			// the file logger is configured so that the logger has a folder to write into.
			Directory.CreateDirectory(logFolder);
			AppLog.ConfigureFileLogger(StringVault.GetString(74781), logFolder, true);
			Directory.CreateDirectory(string.Concat(AppDomain.CurrentDomain.BaseDirectory, StringVault.GetString(74769)));

			ILog log = LogManager.GetLogger(StringVault.GetString(74781));
			// Both flags are read only once, here. PrintLogDetail and PrintLogReserved check them
			// on every call.
			detailLogEnabled = DeviceInfo.IsDetailLogEnabled();
			// The version line is logged between two identical separator lines.
			log.Info(StringVault.GetString(74790));
			log.Info(string.Concat(StringVault.GetString(74893), VERSIONE_SOFTWARE));
			log.Info(StringVault.GetString(74790));

			reservedLogEnabled = DeviceInfo.GetLogMode() == IntConstants.Get(999);
		}
		
		public static void PrintLog(string str_val)
		{
			// log4net returns the same logger for the same name, so fetching it on each call still
			// writes to one logger.
			ILog log = LogManager.GetLogger("Loggino");
            log.Info(str_val);

		}
		
		public static void PrintLogError(string str_val)
		{
			ILog log = LogManager.GetLogger("Loggino");
            log.Error(str_val);			
		}
		public static void PrintLogDebug(string str_val)
		{
			ILog log = LogManager.GetLogger("Loggino");
            log.Debug(str_val);			
		}

        public static void PrintLogDetail(string str_val)
        {
            // When detail logging is off, the message is dropped.
            if (detailLogEnabled)
            {
                ILog log = LogManager.GetLogger("Loggino");
                log.Info(str_val);
            }
        }

        public static void PrintLogReserved(string str_val)
        {
            if (reservedLogEnabled)
            {
                // Reserved messages go to a separate logger at debug level, and only when the
                // reserved mode matched in InitializeLogging.
                ILog log = LogManager.GetLogger("Reserved_Debug");
                log.Debug(str_val);
            }
        }
	}
	
	
}
