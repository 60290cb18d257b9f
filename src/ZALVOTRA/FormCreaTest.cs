/*
 * Lets the user define a new test for the injector selected in Form1 and appends it to that
 * injector's parameter text file. A caller fills the public fields (the flow, pulse and label
 * strings) before the form loads. Load copies those strings into the gold labels, and the spinner
 * turns flussonominale into an allowed flow interval. Save checks the name against
 * Form1.customdatitest and derives the inrush and hold times from totalpulsedelta. It then writes
 * a block of lines and moves panel1 back into Form1.fc. Form1.INIETTORE_SELEZIONATO picks both the
 * row of customdatitest and the entry of datiiniettore used throughout.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
namespace ZALVOTRA
{
	public class FormCreaTest : Form
	{
		/// <summary>
		/// Nominal flow that numericUpDown1_ValueChanged widens into a lower and upper bound.
		/// </summary>
		public float flussonominale;
		public float totalpulse;
		/// <summary>
		/// Pulse length, in the units of MaxInRushTime and OnTime, that the save handler splits
		/// into inrush and hold times.
		/// </summary>
		public float totalpulsedelta;
		public float inrush;
		public float hold;
		public int motore;
		public int pressione;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelBarra5;
		private System.Windows.Forms.Button buttonSalva;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelIntervallo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.TextBox textBox1;
		public System.Windows.Forms.NumericUpDown numericUpDown1;
		public System.Windows.Forms.Label label_pilotaggio;
		public System.Windows.Forms.Label label_pressione;
		public System.Windows.Forms.Label label_speed;
		public System.Windows.Forms.Label label_portata;
		public System.Windows.Forms.Label label_tipomisura;
		public System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonIndietro;
		private System.Windows.Forms.Label labelBarra1;
		private System.Windows.Forms.Label labelBarra2;
		private System.Windows.Forms.Label labelBarra3;
		private System.Windows.Forms.Label labelBarra4;
		/// <summary>
		/// These strings start as bare prefixes; Load displays them and save writes them, so
		/// whatever the caller appends before the form loads is what gets persisted. inrushtime and
		/// holdtime are overwritten during save.
		/// </summary>
		public string testname = "";
		public string measurement = "MEASUREMENT: ";
		public string adjustingtime = "#ADJUSTING_TIME: ";
		public string measurementtime = "#MEASURING_TIME: 60 s";
		public string flowdivisor = "#FLOW_DIVISOR: ";
		public string injectionrate = "#INJECTING_RATE: 5s";
		public string nominalflow = "#NOMINAL_FLOW: ";
		public string flowrange = "#FLOW_RANGE: 105%";
		public string motorspeed = "#MOTOR_SPEED: ";
		public string settedpressure = "#SETTED_PRESSURE: ";
		public string inrushtime = "#INRUSH_TIME: ";
		public string holdtime = "#HOLD_TIME: ";
		public string totalpulsetime = "#TOTAL_PULSE_TIME: ";
		
		public FormCreaTest()
		{
			InitializeComponent();
		}
		public void FormCreaTest_Load(object sender, System.EventArgs e)
		{
			// Each label shows the matching field as it stands when the form loads; later changes
			// to the fields are not reflected on screen.
			label_tipomisura.Text = this.measurement + StringVault.GetString(68345) + this.flowdivisor;
			label_portata.Text = this.nominalflow;
			label_speed.Text = this.motorspeed;
			label_pressione.Text = this.settedpressure;
			label_pilotaggio.Text = this.totalpulsetime;
		}
		//clicco il pulsante per salvare il test
		private void buttonSalva_Click(object sender,System.EventArgs e)
		{
			//controllo che almeno il nome test non sia vuoto
			if(textBox1.Text.Length>0)
			{
				// The name must be non-empty and must not equal, with exact case-sensitive
				// comparison, the Name of any slot in the selected injector's row of
				// customdatitest.
				testname = textBox1.Text;
				//faccio un ciclo su tutti i test presenti nella matrice
				for(int x=0;x<IntConstants.cvd(54);x++)
				{
					if (Form1.customdatitest[Form1.INIETTORE_SELEZIONATO, x].Name == this.testname)
					{
						MessageBox.Show("ATTENTION: TEST NAME: " + this.testname + " EXISTS ALREADY!" );
						return;
					}
				}
			}
			else
			{
				MessageBox.Show("ATTENTION: TEST NAME IS EMPTY" );
				return;
			}
			//controllo se l'iniettore è solenoide o piezoelettrico
			int sf;
			// The string match is exact, so only "Solenoid" gets the inrush/hold split below.
			if(Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].InjectorType == "Solenoid")
			{
				sf=0;
			}
			else
			{
				sf=1;
			}
			//se è un solenoide calcolo inrush time e hold time
			if(sf == 0)
			{
				float onenergizing;
				float onholdtime;
				//calcolo il valore di onenergizing
				if(totalpulsedelta >= Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].MaxInRushTime)
				{
					onenergizing=Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].MaxInRushTime;
					onholdtime=totalpulsedelta - onenergizing;
				}
				else
				{
					onenergizing=totalpulsedelta;
					onholdtime=0;
				}
				this.inrushtime=StringVault.GetString(70975)+onenergizing.ToString("0.000")+" ms";
				this.holdtime=StringVault.GetString(70975)+onholdtime.ToString("0.000")+" ms";
			}
			//se invece è un piezo calcolo l'hold time togliendo l'on time dal total pulse
			int ea;
			if(Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].InjectorType=="Piezo")
			{
				ea=0;
			}
			else
			{
				ea=1;
			}
			if(ea == 0)
			{
				// Nothing clamps the difference, so a pulse shorter than OnTime yields a negative
				// hold time.
				float onholdtime = totalpulsedelta - (Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].OnTime);
				this.holdtime=StringVault.GetString(70975)+onholdtime.ToString("0.000")+" ms";
			}
			//apro lo stream di scrittura col nome del file che fa riferimento a: STARTUP PATH + \PARAMETRI\ + MARCA INIETTORE + COD. INIETTORE
			StreamWriter sw=new StreamWriter((Application.StartupPath+@"\PARAMETRI\"+Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].Manufacturer+" "+Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].InjectorCode+".txt").Replace(StringVault.GetString(70975),""),true);
			//se è un solenoide scrivo una linea vuota e poi tutte le linee del test
			if(Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].InjectorType=="Solenoid")
			{
				// The writer appends, so each save adds a block to the existing file; the blank
				// line separates this block from the previous one, and Close flushes whatever
				// remains.
				sw.WriteLine();
				sw.AutoFlush=true;
				sw.WriteLine("#Test:"+this.testname);
				sw.WriteLine(StringVault.GetString(70662)+this.measurement);
				sw.WriteLine(StringVault.GetString(71058)+this.adjustingtime);
				sw.WriteLine(StringVault.GetString(71159)+this.measurementtime);
				sw.WriteLine(StringVault.GetString(71116)+this.flowdivisor);
				// Only some values go through SostituisciCarattere and the trailing Replace;
				// motorspeed, settedpressure and the fixed strings are written as they are.
				sw.WriteLine(StringVault.GetString(71047)+this.SostituisciCarattere(this.nominalflow).Replace(StringVault.GetString(71028),""));
				sw.WriteLine(StringVault.GetString(71034)+this.SostituisciCarattere(this.flowrange).Replace(StringVault.GetString(71028),""));
				sw.WriteLine(StringVault.GetString(71147)+this.motorspeed);
				sw.WriteLine(StringVault.GetString(71131)+this.settedpressure);
				sw.WriteLine(StringVault.GetString(71087)+this.injectionrate);
				sw.WriteLine(StringVault.GetString(71075)+this.SostituisciCarattere(this.inrushtime).Replace(StringVault.GetString(71028),""));
				sw.WriteLine(StringVault.GetString(71018)+this.SostituisciCarattere(this.holdtime).Replace(StringVault.GetString(71028),""));
				sw.WriteLine(StringVault.GetString(71100)+this.SostituisciCarattere(this.totalpulsetime).Replace(StringVault.GetString(71028),""));
				sw.Close();
				MessageBox.Show("ATTENTION: ANY CHANGE TO THE TEST WILL NOT CONSIDERED UNLESS YOU SAVE THE TEST");
				//faccio ritornare indietro le proprietà nel form decepa
				this.buttonIndietro_Click(null,null);
			}
			//se è un piezo scrivo tutte le linee del test senza l'inrush time
			if(Form1.datiiniettore[Form1.INIETTORE_SELEZIONATO].InjectorType=="Piezo")
			{
				// Unlike the solenoid block there is no leading blank line and no inrush line, and
				// flowdivisor is passed through SostituisciCarattere here.
				sw.WriteLine("#Test:"+this.testname);
				sw.WriteLine(StringVault.GetString(70662)+this.measurement);
				sw.WriteLine(StringVault.GetString(71058)+this.adjustingtime);
				sw.WriteLine(StringVault.GetString(71159)+this.measurementtime);
				sw.WriteLine(StringVault.GetString(71116)+this.SostituisciCarattere(this.flowdivisor));
				sw.WriteLine(StringVault.GetString(71047)+this.SostituisciCarattere(this.nominalflow).Replace(StringVault.GetString(71028),""));
				sw.WriteLine(StringVault.GetString(71034)+this.SostituisciCarattere(this.flowrange).Replace(StringVault.GetString(71028),""));
				sw.WriteLine(StringVault.GetString(71147)+this.motorspeed);
				sw.WriteLine(StringVault.GetString(71131)+this.settedpressure);
				sw.WriteLine(StringVault.GetString(71087)+this.injectionrate);
				sw.WriteLine(StringVault.GetString(71018)+this.SostituisciCarattere(this.holdtime).Replace(StringVault.GetString(71028),""));
				sw.WriteLine(StringVault.GetString(71100)+this.SostituisciCarattere(this.totalpulsetime).Replace(StringVault.GetString(71028),""));
				sw.Close();
				MessageBox.Show("ATTENTION: ANY CHANGE TO THE TEST WILL NOT CONSIDERED UNLESS YOU SAVE THE TEST");
				//faccio ritornare indietro le proprietà nel form decepa
				this.buttonIndietro_Click(null,null);
			}
		}
		//al cambio del valore calcolo l'intervallo di portata ammesso
		private void numericUpDown1_ValueChanged(object sender,System.EventArgs e)
		{
			float per;
			float recovery;
			// The spinner value acts as a whole-number rate; per scales flussonominale by that
			// rate over a constant divisor, and the interval is nominal minus and plus per.
			int rate =Convert.ToInt32(numericUpDown1.Value);
			per=flussonominale/IntConstants.dfi(10)*rate;
			// If per exceeds the nominal flow the lower bound is clamped to 0, so the label never
			// shows a negative minimum.
			if(flussonominale-per<0)
			{
				recovery=0;
			}
			else
			{
				recovery=flussonominale-per;
			}
			float totalflux = flussonominale + per;
			labelIntervallo.Text = recovery.ToString("0.0")+" < Q < "+totalflux.ToString("0.0")+StringVault.GetString(70685);
		}
		//cliccando sul bottone riporto il pannello nel form fc
		private void buttonIndietro_Click(object sender,System.EventArgs e)
		{
			// Reparenting moves the whole UI, every control of this form, into Form1.fc; the
			// control leaves this form's Controls collection.
			panel1.Parent = (Control)Form1.fc;
		}
		//funzione che sostituisce un carattere del testo con un altro
		private string SostituisciCarattere(string testo)
		{
			// Scans the text one character at a time and swaps every occurrence of one character
			// code for another. Empty input gives an empty result, and a null argument throws on
			// testo.Length.
			string risultato="";
			char sostituto=(char)IntConstants.cvd(63);
			for(int i=0;i<testo.Length;i++)
			{
				if(testo[i]==IntConstants.cvd(52))
				{
					risultato+=sostituto;
				}
				else
				{
					risultato+=testo[i];
				}
			}
			return risultato;
		}
		/// <summary>
		/// components is disposed only when disposing is true and it is not null; base.Dispose runs
		/// in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			int us;
			if(disposing)
			{
				us=0;
			}
			else
			{
				us=1;
			}
			if(us == 0)
			{
				int wt;
				if(components != null)
				{
					wt=0;
				}
				else
				{
					wt=1;
				}
				if(wt == 0)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds every control inside panel1 rather than on the form directly, which is what lets
		/// buttonIndietro_Click move the whole screen as one control. BeginInit and EndInit bracket
		/// the spinner setup so its Maximum is applied before ValueChanged can fire on load.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCreaTest));
			panel1 = new System.Windows.Forms.Panel();
			labelBarra1 = new System.Windows.Forms.Label();
			labelBarra2 = new System.Windows.Forms.Label();
			labelBarra3 = new System.Windows.Forms.Label();
			labelBarra4 = new System.Windows.Forms.Label();
			buttonIndietro = new System.Windows.Forms.Button();
			label_pilotaggio = new System.Windows.Forms.Label();
			buttonSalva = new System.Windows.Forms.Button();
			label_pressione = new System.Windows.Forms.Label();
			label_speed = new System.Windows.Forms.Label();
			label_portata = new System.Windows.Forms.Label();
			label_tipomisura = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			labelIntervallo = new System.Windows.Forms.Label();
			numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			label7 = new System.Windows.Forms.Label();
			textBox1 = new System.Windows.Forms.TextBox();
			labelBarra5 = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			panel1.BackColor = System.Drawing.Color.Transparent;
			panel1.BackgroundImage = ZALVOTRA.Properties.Resources.blu1;
			panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(labelBarra1);
			panel1.Controls.Add(labelBarra2);
			panel1.Controls.Add(labelBarra3);
			panel1.Controls.Add(labelBarra4);
			panel1.Controls.Add(buttonIndietro);
			panel1.Controls.Add(label_pilotaggio);
			panel1.Controls.Add(buttonSalva);
			panel1.Controls.Add(label_pressione);
			panel1.Controls.Add(label_speed);
			panel1.Controls.Add(label_portata);
			panel1.Controls.Add(label_tipomisura);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(label2);
			panel1.Controls.Add(label3);
			panel1.Controls.Add(labelIntervallo);
			panel1.Controls.Add(numericUpDown1);
			panel1.Controls.Add(label4);
			panel1.Controls.Add(label5);
			panel1.Controls.Add(label6);
			panel1.Controls.Add(label7);
			panel1.Controls.Add(textBox1);
			panel1.Controls.Add(labelBarra5);
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = StringVault.GetString(70693);
			panel1.Size = new System.Drawing.Size(IntConstants.cvd(1000), IntConstants.cvd(1012));
			panel1.TabIndex = IntConstants.cvd(42);
			// 
			// labelBarra1
			// 
			labelBarra1.BackColor = System.Drawing.Color.Transparent;
			labelBarra1.Font = new System.Drawing.Font(StringVault.GetString(70698), IntConstants.dfi(29), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelBarra1.ForeColor = System.Drawing.Color.Black;
			labelBarra1.Image = ZALVOTRA.Properties.Resources.barra_verde;
			labelBarra1.Location = new System.Drawing.Point(-1, IntConstants.cvd(785));
			labelBarra1.Name = StringVault.GetString(70788);
			labelBarra1.Size = new System.Drawing.Size(IntConstants.cvd(1149), 2);
			labelBarra1.TabIndex = IntConstants.cvd(61);
			labelBarra1.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(0);
			// 
			// labelBarra2
			// 
			labelBarra2.BackColor = System.Drawing.Color.Transparent;
			labelBarra2.Font = new System.Drawing.Font(StringVault.GetString(70698), IntConstants.dfi(29), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelBarra2.ForeColor = System.Drawing.Color.Black;
			labelBarra2.Image = ZALVOTRA.Properties.Resources.barra_verde;
			labelBarra2.Location = new System.Drawing.Point(-1, IntConstants.cvd(218));
			labelBarra2.Name = StringVault.GetString(70847);
			labelBarra2.Size = new System.Drawing.Size(IntConstants.cvd(1149), 2);
			labelBarra2.TabIndex = IntConstants.cvd(59);
			labelBarra2.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(0);
			// 
			// labelBarra3
			// 
			labelBarra3.BackColor = System.Drawing.Color.Transparent;
			labelBarra3.Font = new System.Drawing.Font(StringVault.GetString(70698), IntConstants.dfi(29), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelBarra3.ForeColor = System.Drawing.Color.Black;
			labelBarra3.Image = ZALVOTRA.Properties.Resources.barra_verde;
			labelBarra3.Location = new System.Drawing.Point(0, IntConstants.cvd(266));
			labelBarra3.Name = StringVault.GetString(70855);
			labelBarra3.Size = new System.Drawing.Size(IntConstants.cvd(1149), 2);
			labelBarra3.TabIndex = IntConstants.cvd(57);
			labelBarra3.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(0);
			// 
			// labelBarra4
			// 
			labelBarra4.BackColor = System.Drawing.Color.Transparent;
			labelBarra4.Font = new System.Drawing.Font(StringVault.GetString(70698), IntConstants.dfi(29), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelBarra4.ForeColor = System.Drawing.Color.Black;
			labelBarra4.Image = ZALVOTRA.Properties.Resources.barra_verde;
			labelBarra4.Location = new System.Drawing.Point(0, IntConstants.cvd(34));
			labelBarra4.Name = StringVault.GetString(70907);
			labelBarra4.Size = new System.Drawing.Size(IntConstants.cvd(1149), 2);
			labelBarra4.TabIndex = IntConstants.cvd(56);
			labelBarra4.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(0);
			// 
			// buttonIndietro
			// 
			buttonIndietro.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringVault.GetString(70739))));
			buttonIndietro.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			buttonIndietro.Font = new System.Drawing.Font(StringVault.GetString(70698), IntConstants.dfi(29), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			buttonIndietro.Location = new System.Drawing.Point(IntConstants.cvd(299), IntConstants.cvd(843));
			buttonIndietro.Name = "Button4_2";
			buttonIndietro.Size = new System.Drawing.Size(IntConstants.cvd(338), IntConstants.cvd(38));
			buttonIndietro.TabIndex = IntConstants.cvd(55);
			buttonIndietro.Text = StringVault.GetString(70733);
			buttonIndietro.UseVisualStyleBackColor = true;
			buttonIndietro.Click += new System.EventHandler(buttonIndietro_Click);
			// 
			// label_pilotaggio
			// 
			label_pilotaggio.ForeColor = System.Drawing.Color.Gold;
			label_pilotaggio.Location = new System.Drawing.Point(IntConstants.cvd(1150), IntConstants.cvd(518));
			label_pilotaggio.Name = StringVault.GetString(70860);
			label_pilotaggio.Size = new System.Drawing.Size(IntConstants.cvd(627), IntConstants.cvd(31));
			label_pilotaggio.TabIndex = IntConstants.cvd(53);
			label_pilotaggio.Text = StringVault.GetString(70785);
			label_pilotaggio.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(18);
			// 
			// buttonSalva
			// 
			buttonSalva.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringVault.GetString(70879))));
			buttonSalva.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			buttonSalva.Font = new System.Drawing.Font(StringVault.GetString(70698), IntConstants.dfi(29), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			buttonSalva.Location = new System.Drawing.Point(IntConstants.cvd(223), IntConstants.cvd(843));
			buttonSalva.Name = StringVault.GetString(70796);
			buttonSalva.Size = new System.Drawing.Size(IntConstants.cvd(338), IntConstants.cvd(38));
			buttonSalva.TabIndex = IntConstants.cvd(27);
			buttonSalva.Text = StringVault.GetString(70808);
			buttonSalva.UseVisualStyleBackColor = true;
			buttonSalva.Click += new System.EventHandler(buttonSalva_Click);
			// 
			// label_pressione
			// 
			label_pressione.ForeColor = System.Drawing.Color.Gold;
			label_pressione.Location = new System.Drawing.Point(IntConstants.cvd(497), IntConstants.cvd(473));
			label_pressione.Name = StringVault.GetString(71563);
			label_pressione.Size = new System.Drawing.Size(IntConstants.cvd(627), IntConstants.cvd(31));
			label_pressione.TabIndex = IntConstants.cvd(51);
			label_pressione.Text = StringVault.GetString(70785);
			label_pressione.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(18);
			// 
			// label_speed
			// 
			label_speed.ForeColor = System.Drawing.Color.Gold;
			label_speed.Location = new System.Drawing.Point(IntConstants.cvd(497), IntConstants.cvd(140));
			label_speed.Name = StringVault.GetString(71579);
			label_speed.Size = new System.Drawing.Size(IntConstants.cvd(627), IntConstants.cvd(31));
			label_speed.TabIndex = IntConstants.cvd(49);
			label_speed.Text = StringVault.GetString(70785);
			label_speed.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(18);
			// 
			// label_portata
			// 
			label_portata.ForeColor = System.Drawing.Color.Gold;
			label_portata.Location = new System.Drawing.Point(IntConstants.cvd(842), IntConstants.cvd(118));
			label_portata.Name = StringVault.GetString(71606);
			label_portata.Size = new System.Drawing.Size(IntConstants.cvd(627), IntConstants.cvd(31));
			label_portata.TabIndex = IntConstants.cvd(39);
			label_portata.Text = StringVault.GetString(70785);
			label_portata.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(18);
			// 
			// label_tipomisura
			// 
			label_tipomisura.ForeColor = System.Drawing.Color.Gold;
			label_tipomisura.Location = new System.Drawing.Point(IntConstants.cvd(497), IntConstants.cvd(118));
			label_tipomisura.Name = StringVault.GetString(70766);
			label_tipomisura.Size = new System.Drawing.Size(IntConstants.cvd(627), IntConstants.cvd(31));
			label_tipomisura.TabIndex = IntConstants.cvd(47);
			label_tipomisura.Text = StringVault.GetString(70785);
			label_tipomisura.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(18);
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.ForeColor = System.Drawing.Color.White;
			label1.Location = new System.Drawing.Point(IntConstants.cvd(245), IntConstants.cvd(140));
			label1.Name = StringVault.GetString(71665);
			label1.Size = new System.Drawing.Size(IntConstants.cvd(118), IntConstants.cvd(31));
			label1.TabIndex = IntConstants.cvd(46);
			label1.Text = StringVault.GetString(71670);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.ForeColor = System.Drawing.Color.White;
			label2.Location = new System.Drawing.Point(IntConstants.cvd(13), IntConstants.cvd(473));
			label2.Name = StringVault.GetString(71173);
			label2.Size = new System.Drawing.Size(IntConstants.cvd(125), IntConstants.cvd(31));
			label2.TabIndex = IntConstants.cvd(0);
			label2.Text = StringVault.GetString(71620);
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.ForeColor = System.Drawing.Color.White;
			label3.Location = new System.Drawing.Point(IntConstants.cvd(13), IntConstants.cvd(140));
			label3.Name = StringVault.GetString(71639);
			label3.Size = new System.Drawing.Size(IntConstants.cvd(1151), IntConstants.cvd(31));
			label3.TabIndex = IntConstants.cvd(32);
			label3.Text = StringVault.GetString(71644);
			// 
			// labelIntervallo
			// 
			labelIntervallo.ForeColor = System.Drawing.Color.Gold;
			labelIntervallo.Location = new System.Drawing.Point(IntConstants.cvd(221), IntConstants.cvd(473));
			labelIntervallo.Name = StringVault.GetString(71451);
			labelIntervallo.Size = new System.Drawing.Size(IntConstants.cvd(206), IntConstants.cvd(31));
			labelIntervallo.TabIndex = IntConstants.cvd(42);
			labelIntervallo.Text = StringVault.GetString(71473);
			// 
			// numericUpDown1
			// 
			numericUpDown1.Location = new System.Drawing.Point(IntConstants.cvd(681), IntConstants.cvd(473));
			numericUpDown1.Maximum = new decimal(new int[] { IntConstants.cvd(321), 0, 0, 0 });
			numericUpDown1.Name = StringVault.GetString(71485);
			numericUpDown1.Size = new System.Drawing.Size(IntConstants.cvd(24), IntConstants.cvd(42));
			numericUpDown1.TabIndex = IntConstants.cvd(40);
			numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			numericUpDown1.ValueChanged += new System.EventHandler(numericUpDown1_ValueChanged);
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.ForeColor = System.Drawing.Color.White;
			label4.Location = new System.Drawing.Point(IntConstants.cvd(245), IntConstants.cvd(473));
			label4.Name = StringVault.GetString(71498);
			label4.Size = new System.Drawing.Size(IntConstants.cvd(273), IntConstants.cvd(31));
			label4.TabIndex = IntConstants.cvd(38);
			label4.Text = StringVault.GetString(71507);
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.ForeColor = System.Drawing.Color.White;
			label5.Location = new System.Drawing.Point(IntConstants.cvd(245), IntConstants.cvd(118));
			label5.Name = StringVault.GetString(70815);
			label5.Size = new System.Drawing.Size(IntConstants.cvd(266), IntConstants.cvd(31));
			label5.TabIndex = IntConstants.cvd(37);
			label5.Text = StringVault.GetString(70820);
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.ForeColor = System.Drawing.Color.White;
			label6.Location = new System.Drawing.Point(IntConstants.cvd(10), IntConstants.cvd(118));
			label6.Name = StringVault.GetString(70838);
			label6.Size = new System.Drawing.Size(IntConstants.cvd(634), IntConstants.cvd(31));
			label6.TabIndex = IntConstants.cvd(35);
			label6.Text = StringVault.GetString(71525);
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.ForeColor = System.Drawing.Color.White;
			label7.Location = new System.Drawing.Point(IntConstants.cvd(13), IntConstants.cvd(51));
			label7.Name = StringVault.GetString(71543);
			label7.Size = new System.Drawing.Size(IntConstants.cvd(72), IntConstants.cvd(31));
			label7.TabIndex = IntConstants.cvd(33);
			label7.Text = StringVault.GetString(71548);
			// 
			// textBox1
			// 
			textBox1.Location = new System.Drawing.Point(IntConstants.cvd(344), IntConstants.cvd(47));
			textBox1.Name = StringVault.GetString(71591);
			textBox1.Size = new System.Drawing.Size(IntConstants.cvd(1152), IntConstants.cvd(42));
			textBox1.TabIndex = IntConstants.cvd(31);
			// 
			// labelBarra5
			// 
			labelBarra5.BackColor = System.Drawing.Color.Transparent;
			labelBarra5.Font = new System.Drawing.Font(StringVault.GetString(70698), IntConstants.dfi(29), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			labelBarra5.ForeColor = System.Drawing.Color.Black;
			labelBarra5.Image = ZALVOTRA.Properties.Resources.barra_verde;
			labelBarra5.Location = new System.Drawing.Point(0, IntConstants.cvd(629));
			labelBarra5.Name = StringVault.GetString(71598);
			labelBarra5.Size = new System.Drawing.Size(IntConstants.cvd(1149), IntConstants.cvd(35));
			labelBarra5.TabIndex = IntConstants.cvd(25);
			labelBarra5.Text = StringVault.GetString(71424);
			labelBarra5.TextAlign = (System.Drawing.ContentAlignment)IntConstants.cvd(0);
			// 
			// FormCreaTest
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(IntConstants.dfi(102), IntConstants.dfi(24));
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(IntConstants.cvd(1149), IntConstants.cvd(572));
			this.Controls.Add(panel1);
			this.Font = new System.Drawing.Font(StringVault.GetString(70698), IntConstants.dfi(25), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "FormCreaTest";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "New Sink Test";
			Load += new System.EventHandler(FormCreaTest_Load);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(numericUpDown1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
