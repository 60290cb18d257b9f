/*
 * Shows a black dialog with labels, two buttons and a gauge container. Label and button texts come
 * from StringTable, and aggiorna_lingua swaps eight of them by Form1.LINGUA; nothing in this class
 * calls it. The alignment button sends a one-shot command through Form1 and closes the form only
 * when the encoder is not ready. The bypass button just closes the form.
 */
using ZALVOTRA.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
	public class FormAttrezzaggioDenso : Form
	{
		private IContainer components;

		private Label lbl_er;

		public Dundas.Gauges.WinControl.GaugeContainer gauge_er;

		public Button button_allineamento;

		private Label lbl_attendere;

		private Label label11;

		private Label label_su_nastro;

		private PictureBox pictureBox1;

		private Label label4;

		private Label label_in_macchina;

		private Label label7;

		private PictureBox pictureBox2;

		private Label label16;

		private Label label_attrezza_banco;

		private Label label8;

		public Button button_bypass;

		public FormAttrezzaggioDenso()
		{
			InitializeComponent();
		}

		/// <summary>
		/// When Form1.allarme.ENCODER_READY is true the click does nothing and the form stays open.
		/// </summary>
		private void button_allineamento_Click(object sender, EventArgs e)
		{
			if (!Form1.allarme.ENCODER_READY)
			{
				Form1.aggiungicomando_oneshot(StringTable.GetString(27190));
				Close();
			}
		}

		/// <summary>
		/// Compares Form1.LINGUA with one table string. Any other value, including null, falls to
		/// the else set.
		/// </summary>
		public void aggiorna_lingua()
		{
			string lINGUA = Form1.LINGUA;
			if (lINGUA == StringTable.GetString(27196))
			{
				label_attrezza_banco.Text = StringTable.GetString(27200);
				label16.Text = StringTable.GetString(27259);
				lbl_attendere.Text = StringTable.GetString(27299);
				label7.Text = StringTable.GetString(27386);
				label4.Text = StringTable.GetString(30011);
				button_allineamento.Text = StringTable.GetString(30117);
				label_in_macchina.Text = StringTable.GetString(30156);
				button_bypass.Text = StringTable.GetString(30201);
			}
			else
			{
				label_attrezza_banco.Text = StringTable.GetString(29726);
				button_allineamento.Text = StringTable.GetString(29799);
				button_bypass.Text = StringTable.GetString(29827);
				label_in_macchina.Text = StringTable.GetString(29862);
				lbl_attendere.Text = StringTable.GetString(29910);
				label4.Text = StringTable.GetString(30477);
				label7.Text = StringTable.GetString(30585);
				label16.Text = StringTable.GetString(30648);
			}
		}

		private void button_bypass_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The circular gauge name, the state indicator's ValueSource and the input value name all
		/// use one table string, which ties the indicator to that input.
		/// </summary>
		private void InitializeComponent()
		{
			Dundas.Gauges.WinControl.CircularGauge circularGauge = new Dundas.Gauges.WinControl.CircularGauge();
			Dundas.Gauges.WinControl.StateIndicator stateIndicator = new Dundas.Gauges.WinControl.StateIndicator();
			Dundas.Gauges.WinControl.State state = new Dundas.Gauges.WinControl.State();
			Dundas.Gauges.WinControl.InputValue inputValue = new Dundas.Gauges.WinControl.InputValue();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(FormAttrezzaggioDenso));
			lbl_er = new Label();
			gauge_er = new Dundas.Gauges.WinControl.GaugeContainer();
			button_allineamento = new Button();
			lbl_attendere = new Label();
			label11 = new Label();
			label_su_nastro = new Label();
			pictureBox1 = new PictureBox();
			label4 = new Label();
			label_in_macchina = new Label();
			label7 = new Label();
			pictureBox2 = new PictureBox();
			label16 = new Label();
			label_attrezza_banco = new Label();
			label8 = new Label();
			button_bypass = new Button();
			((ISupportInitialize)gauge_er).BeginInit();
			((ISupportInitialize)pictureBox1).BeginInit();
			((ISupportInitialize)pictureBox2).BeginInit();
			SuspendLayout();
			lbl_er.BackColor = Color.Black;
			lbl_er.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(29), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			lbl_er.ForeColor = Color.White;
			lbl_er.Location = new Point(ConstantTable.GetInt(449), ConstantTable.GetInt(14));
			lbl_er.Name = StringTable.GetString(28928);
			lbl_er.Size = new Size(ConstantTable.GetInt(90), ConstantTable.GetInt(21));
			lbl_er.TabIndex = ConstantTable.GetInt(450);
			lbl_er.Text = StringTable.GetString(28937);
			lbl_er.TextAlign = (ContentAlignment)ConstantTable.GetInt(0);
			gauge_er.AutoLayout = ConstantTable.GetInt(2) != 0;
			gauge_er.BackColor = Color.Transparent;
			gauge_er.BackFrame.FrameShape = (Dundas.Gauges.WinControl.BackFrameShape)ConstantTable.GetInt(4);
			gauge_er.BackFrame.FrameStyle = (Dundas.Gauges.WinControl.BackFrameStyle)ConstantTable.GetInt(2);
			gauge_er.BackFrame.FrameWidth = ConstantTable.GetFloat(8);
			circularGauge.BackFrame.BackColor = Color.Transparent;
			circularGauge.BackFrame.BackGradientEndColor = Color.Transparent;
			circularGauge.BackFrame.BackGradientType = (Dundas.Gauges.WinControl.GradientType)ConstantTable.GetInt(2);
			circularGauge.BackFrame.FrameColor = Color.Transparent;
			circularGauge.BackFrame.FrameGradientEndColor = Color.Black;
			circularGauge.BackFrame.FrameGradientType = (Dundas.Gauges.WinControl.GradientType)ConstantTable.GetInt(4);
			circularGauge.BackFrame.FrameShape = (Dundas.Gauges.WinControl.BackFrameShape)ConstantTable.GetInt(4);
			circularGauge.BackFrame.FrameStyle = (Dundas.Gauges.WinControl.BackFrameStyle)ConstantTable.GetInt(4);
			circularGauge.BackFrame.FrameWidth = ConstantTable.GetFloat(8);
			circularGauge.Location.X = ConstantTable.GetFloat(8);
			circularGauge.Location.Y = ConstantTable.GetFloat(38);
			circularGauge.Name = StringTable.GetString(30268);
			circularGauge.PivotPoint.X = ConstantTable.GetFloat(39);
			circularGauge.PivotPoint.Y = ConstantTable.GetFloat(40);
			circularGauge.Size.Height = ConstantTable.GetFloat(10);
			circularGauge.Size.Width = ConstantTable.GetFloat(10);
			gauge_er.CircularGauges.Add(circularGauge);
			gauge_er.InternalBackgroundPaint = ConstantTable.GetInt(2) != 0;
			gauge_er.Location = new Point(ConstantTable.GetInt(451), ConstantTable.GetInt(12));
			gauge_er.Margin = new Padding(ConstantTable.GetInt(1), ConstantTable.GetInt(5), ConstantTable.GetInt(1), ConstantTable.GetInt(5));
			gauge_er.Name = StringTable.GetString(30225);
			gauge_er.Size = new Size(ConstantTable.GetInt(123), ConstantTable.GetInt(22));
			stateIndicator.IndicatorStyle = (Dundas.Gauges.WinControl.StateIndicatorStyle)ConstantTable.GetInt(2);
			stateIndicator.Location.X = ConstantTable.GetFloat(9);
			stateIndicator.Location.Y = ConstantTable.GetFloat(41);
			stateIndicator.Name = StringTable.GetString(30232);
			stateIndicator.Parent = StringTable.GetString(30243);
			stateIndicator.Size.Height = ConstantTable.GetFloat(42);
			stateIndicator.Size.Width = ConstantTable.GetFloat(43);
			state.Name = StringTable.GetString(30264);
			stateIndicator.States.Add(state);
			stateIndicator.ValueSource = StringTable.GetString(30268);
			gauge_er.StateIndicators.Add(stateIndicator);
			gauge_er.TabIndex = ConstantTable.GetInt(452);
			inputValue.Name = StringTable.GetString(30268);
			gauge_er.Values.Add(inputValue);
			button_allineamento.BackgroundImage = (Image)componentResourceManager.GetObject(StringTable.GetString(28686));
			button_allineamento.BackgroundImageLayout = (ImageLayout)ConstantTable.GetInt(1);
			button_allineamento.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(29), (FontStyle)ConstantTable.GetInt(5), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			button_allineamento.ForeColor = Color.Black;
			button_allineamento.Location = new Point(ConstantTable.GetInt(7), ConstantTable.GetInt(453));
			button_allineamento.Name = StringTable.GetString(28722);
			button_allineamento.Size = new Size(ConstantTable.GetInt(454), ConstantTable.GetInt(42));
			button_allineamento.TabIndex = ConstantTable.GetInt(455);
			button_allineamento.Text = StringTable.GetString(29038);
			button_allineamento.UseVisualStyleBackColor = ConstantTable.GetInt(2) != 0;
			button_allineamento.Click += new EventHandler(button_allineamento_Click);
			lbl_attendere.BackColor = Color.Black;
			lbl_attendere.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(29), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			lbl_attendere.ForeColor = Color.White;
			lbl_attendere.Location = new Point(ConstantTable.GetInt(47), ConstantTable.GetInt(456));
			lbl_attendere.Name = StringTable.GetString(29066);
			lbl_attendere.Size = new Size(ConstantTable.GetInt(389), ConstantTable.GetInt(99));
			lbl_attendere.TabIndex = ConstantTable.GetInt(305);
			lbl_attendere.Text = StringTable.GetString(30308);
			lbl_attendere.TextAlign = (ContentAlignment)ConstantTable.GetInt(18);
			label11.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(28), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			label11.ForeColor = Color.FromArgb(ConstantTable.GetInt(188), ConstantTable.GetInt(169), ConstantTable.GetInt(188));
			label11.Location = new Point(ConstantTable.GetInt(2), ConstantTable.GetInt(262));
			label11.Name = StringTable.GetString(30363);
			label11.Size = new Size(ConstantTable.GetInt(38), ConstantTable.GetInt(49));
			label11.TabIndex = ConstantTable.GetInt(457);
			label11.Text = StringTable.GetString(30453);
			label11.TextAlign = (ContentAlignment)ConstantTable.GetInt(18);
			label_su_nastro.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(28), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			label_su_nastro.ForeColor = Color.FromArgb(ConstantTable.GetInt(188), ConstantTable.GetInt(169), ConstantTable.GetInt(188));
			label_su_nastro.Location = new Point(ConstantTable.GetInt(2), ConstantTable.GetInt(444));
			label_su_nastro.Name = StringTable.GetString(30454);
			label_su_nastro.Size = new Size(ConstantTable.GetInt(38), ConstantTable.GetInt(49));
			label_su_nastro.TabIndex = ConstantTable.GetInt(458);
			label_su_nastro.Text = StringTable.GetString(30463);
			label_su_nastro.TextAlign = (ContentAlignment)ConstantTable.GetInt(18);
			pictureBox1.BackColor = Color.Transparent;
			pictureBox1.BackgroundImage = Resources.cornice_grigia;
			pictureBox1.BackgroundImageLayout = (ImageLayout)ConstantTable.GetInt(5);
			pictureBox1.Location = new Point(ConstantTable.GetInt(4), ConstantTable.GetInt(90));
			pictureBox1.Name = StringTable.GetString(29026);
			pictureBox1.Size = new Size(ConstantTable.GetInt(459), ConstantTable.GetInt(12));
			pictureBox1.TabIndex = ConstantTable.GetInt(460);
			pictureBox1.TabStop = ConstantTable.GetInt(2) != 0;
			label4.BackColor = Color.Black;
			label4.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(29), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			label4.ForeColor = Color.White;
			label4.Location = new Point(ConstantTable.GetInt(47), ConstantTable.GetInt(128));
			label4.Name = StringTable.GetString(29078);
			label4.Size = new Size(ConstantTable.GetInt(389), ConstantTable.GetInt(96));
			label4.TabIndex = ConstantTable.GetInt(311);
			label4.Text = StringTable.GetString(29090);
			label4.TextAlign = (ContentAlignment)ConstantTable.GetInt(18);
			label_in_macchina.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(44), (FontStyle)ConstantTable.GetInt(1), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			label_in_macchina.ForeColor = Color.Yellow;
			label_in_macchina.Location = new Point(ConstantTable.GetInt(52), ConstantTable.GetInt(8));
			label_in_macchina.Name = StringTable.GetString(28742);
			label_in_macchina.Size = new Size(ConstantTable.GetInt(461), ConstantTable.GetInt(77));
			label_in_macchina.TabIndex = ConstantTable.GetInt(462);
			label_in_macchina.Text = StringTable.GetString(28751);
			label_in_macchina.TextAlign = (ContentAlignment)ConstantTable.GetInt(0);
			label7.BackColor = Color.Black;
			label7.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(23), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			label7.ForeColor = Color.FromArgb(ConstantTable.GetInt(188), ConstantTable.GetInt(169), ConstantTable.GetInt(188));
			label7.Location = new Point(ConstantTable.GetInt(227), ConstantTable.GetInt(80));
			label7.Name = StringTable.GetString(28799);
			label7.Size = new Size(ConstantTable.GetInt(252), ConstantTable.GetInt(213));
			label7.TabIndex = ConstantTable.GetInt(227);
			label7.Text = StringTable.GetString(28804);
			label7.TextAlign = (ContentAlignment)ConstantTable.GetInt(0);
			pictureBox2.BackgroundImage = Resources.cornice_grigia_vert;
			pictureBox2.BackgroundImageLayout = (ImageLayout)ConstantTable.GetInt(5);
			pictureBox2.Location = new Point(ConstantTable.GetInt(463), ConstantTable.GetInt(102));
			pictureBox2.Name = StringTable.GetString(30276);
			pictureBox2.Size = new Size(ConstantTable.GetInt(13), ConstantTable.GetInt(464));
			pictureBox2.TabIndex = ConstantTable.GetInt(465);
			pictureBox2.TabStop = ConstantTable.GetInt(2) != 0;
			label16.BackColor = Color.Black;
			label16.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(23), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			label16.ForeColor = Color.FromArgb(ConstantTable.GetInt(169), ConstantTable.GetInt(188), ConstantTable.GetInt(188));
			label16.Location = new Point(ConstantTable.GetInt(14), ConstantTable.GetInt(106));
			label16.Name = StringTable.GetString(28982);
			label16.Size = new Size(ConstantTable.GetInt(252), ConstantTable.GetInt(101));
			label16.TabIndex = ConstantTable.GetInt(466);
			label16.Text = StringTable.GetString(28991);
			label16.TextAlign = (ContentAlignment)ConstantTable.GetInt(0);
			label_attrezza_banco.BackColor = Color.Black;
			label_attrezza_banco.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(29), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			label_attrezza_banco.ForeColor = Color.White;
			label_attrezza_banco.Location = new Point(ConstantTable.GetInt(47), ConstantTable.GetInt(137));
			label_attrezza_banco.Name = StringTable.GetString(30368);
			label_attrezza_banco.Size = new Size(ConstantTable.GetInt(389), ConstantTable.GetInt(70));
			label_attrezza_banco.TabIndex = ConstantTable.GetInt(467);
			label_attrezza_banco.Text = StringTable.GetString(30380);
			label_attrezza_banco.TextAlign = (ContentAlignment)ConstantTable.GetInt(18);
			label8.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(28), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			label8.ForeColor = Color.FromArgb(ConstantTable.GetInt(188), ConstantTable.GetInt(169), ConstantTable.GetInt(188));
			label8.Location = new Point(ConstantTable.GetInt(2), ConstantTable.GetInt(335));
			label8.Name = StringTable.GetString(28942);
			label8.Size = new Size(ConstantTable.GetInt(38), ConstantTable.GetInt(70));
			label8.TabIndex = ConstantTable.GetInt(229);
			label8.Text = StringTable.GetString(28951);
			label8.TextAlign = (ContentAlignment)ConstantTable.GetInt(18);
			button_bypass.BackgroundImage = (Image)componentResourceManager.GetObject(StringTable.GetString(28952));
			button_bypass.BackgroundImageLayout = (ImageLayout)ConstantTable.GetInt(1);
			button_bypass.Font = new Font(StringTable.GetString(30288), ConstantTable.GetFloat(29), (FontStyle)ConstantTable.GetInt(5), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			button_bypass.ForeColor = Color.Black;
			button_bypass.Location = new Point(ConstantTable.GetInt(453), ConstantTable.GetInt(453));
			button_bypass.Name = StringTable.GetString(30684);
			button_bypass.Size = new Size(ConstantTable.GetInt(468), ConstantTable.GetInt(42));
			button_bypass.TabIndex = ConstantTable.GetInt(469);
			button_bypass.Text = StringTable.GetString(30698);
			button_bypass.UseVisualStyleBackColor = ConstantTable.GetInt(2) != 0;
			button_bypass.Click += new EventHandler(button_bypass_Click);
			AutoScaleDimensions = new SizeF(ConstantTable.GetFloat(21), ConstantTable.GetFloat(22));
			AutoScaleMode = (AutoScaleMode)ConstantTable.GetInt(4);
			BackColor = Color.Black;
			ClientSize = new Size(ConstantTable.GetInt(470), ConstantTable.GetInt(471));
			Controls.Add(button_bypass);
			Controls.Add(lbl_er);
			Controls.Add(gauge_er);
			Controls.Add(label16);
			Controls.Add(pictureBox2);
			Controls.Add(label7);
			Controls.Add(button_allineamento);
			Controls.Add(lbl_attendere);
			Controls.Add(label11);
			Controls.Add(label_su_nastro);
			Controls.Add(label8);
			Controls.Add(pictureBox1);
			Controls.Add(label_attrezza_banco);
			Controls.Add(label4);
			Controls.Add(label_in_macchina);
			MaximizeBox = ConstantTable.GetInt(2) != 0;
			MinimizeBox = ConstantTable.GetInt(2) != 0;
			Name = StringTable.GetString(28875);
			StartPosition = (FormStartPosition)ConstantTable.GetInt(4);
			((ISupportInitialize)gauge_er).EndInit();
			((ISupportInitialize)pictureBox1).EndInit();
			((ISupportInitialize)pictureBox2).EndInit();
			ResumeLayout(ConstantTable.GetInt(2) != 0);
		}
	}
}
