/*
 * Shows a form with two pictures, three labels and a button, whose texts, fonts and layout all
 * come from StringTable and ConstantTable lookups. Clicking the button sets the public
 * OK_to_install field and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace ZALVOTRA
{
    public class FormFotoInstallazionePompa : Form
    {
		private PictureBox pictureBox2;
		private PictureBox pictureBox1;
        public Label label1;
        public Button button1;
        public Label label2;
        public bool OK_to_install;
        public Label label3;
		private IContainer components;
 		public FormFotoInstallazionePompa()
        {
            InitializeComponent();
        }


        /// <summary>
        /// OK_to_install ignores user input: it is true exactly when table constant 4 is nonzero.
        /// If the form is closed any other way, the field stays false.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            
            if (ConstantTable.GetInt(4) != 0)
            {
                OK_to_install = true;
            }
            else
            {
                OK_to_install = false;
            }
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// Names, texts, fonts and geometry are table lookups rather than literals, so layout
		/// changes mean editing table entries.
		/// </summary>
		private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormFotoInstallazionePompa));
            this.pictureBox2 = new PictureBox();
            this.label1 = new Label();
            this.button1 = new Button();
            this.label2 = new Label();
            this.pictureBox1 = new PictureBox();
            this.label3 = new Label();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();

			this.pictureBox2.BackgroundImage = ZALVOTRA.Properties.Resources.foto2;
			this.pictureBox2.BackgroundImageLayout = (ImageLayout)ConstantTable.GetInt(5);
			this.pictureBox2.Location = new Point(-1, ConstantTable.GetInt(2));
			this.pictureBox2.Name = StringTable.GetString(13175);
			this.pictureBox2.Size = new Size(ConstantTable.GetInt(302), ConstantTable.GetInt(303));
			this.pictureBox2.TabIndex = ConstantTable.GetInt(2);
			this.pictureBox2.TabStop = ConstantTable.GetInt(2) != 0;

            this.label1.Font = new Font(StringTable.GetString(12474), ConstantTable.GetFloat(20), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(ConstantTable.GetInt(304), ConstantTable.GetInt(94));
            this.label1.Name = StringTable.GetString(13133);
            this.label1.Size = new Size(ConstantTable.GetInt(305), ConstantTable.GetInt(77));
            this.label1.TabIndex = ConstantTable.GetInt(4);
            this.label1.Text = StringTable.GetString(12494);
            this.label1.TextAlign = (ContentAlignment)ConstantTable.GetInt(0);

            this.button1.BackColor = Color.Transparent;
            this.button1.BackgroundImageLayout = (ImageLayout)ConstantTable.GetInt(1);
            this.button1.FlatStyle = (FlatStyle)ConstantTable.GetInt(5);
            this.button1.Font = new Font(StringTable.GetString(12502), ConstantTable.GetFloat(27), (FontStyle)ConstantTable.GetInt(5), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
            this.button1.ForeColor = Color.Black;
            this.button1.Location = new Point(ConstantTable.GetInt(306), ConstantTable.GetInt(307));
            this.button1.Name = StringTable.GetString(13076);
            this.button1.Size = new Size(ConstantTable.GetInt(308), ConstantTable.GetInt(51));
            this.button1.TabIndex = ConstantTable.GetInt(6);
            this.button1.Text = StringTable.GetString(12473);
            this.button1.UseVisualStyleBackColor = ConstantTable.GetInt(2) != 0;
            this.button1.Click += new EventHandler(this.button1_Click);

            this.label2.Font = new Font(StringTable.GetString(12474), ConstantTable.GetFloat(24), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(ConstantTable.GetInt(309), ConstantTable.GetInt(310));
            this.label2.Name = StringTable.GetString(12521);
            this.label2.Size = new Size(ConstantTable.GetInt(311), ConstantTable.GetInt(212));
            this.label2.TabIndex = ConstantTable.GetInt(7);
            this.label2.Text = StringTable.GetString(12512);
            this.label2.TextAlign = (ContentAlignment)ConstantTable.GetInt(0);

			this.pictureBox1.BackgroundImage = (Image)componentResourceManager.GetObject(StringTable.GetString(13084));
			this.pictureBox1.BackgroundImageLayout = (ImageLayout)ConstantTable.GetInt(5);
			this.pictureBox1.Location = new Point(ConstantTable.GetInt(312), ConstantTable.GetInt(7));
			this.pictureBox1.Name = StringTable.GetString(13112);
			this.pictureBox1.Size = new Size(ConstantTable.GetInt(6), ConstantTable.GetInt(313));
			this.pictureBox1.TabIndex = ConstantTable.GetInt(314);
			this.pictureBox1.TabStop = ConstantTable.GetInt(2) != 0;

			this.label3.Font = new Font(StringTable.GetString(12474), ConstantTable.GetFloat(24), (FontStyle)ConstantTable.GetInt(2), (GraphicsUnit)ConstantTable.GetInt(5), (byte)ConstantTable.GetInt(2));
			this.label3.ForeColor = Color.White;
			this.label3.Location = new Point(ConstantTable.GetInt(309), ConstantTable.GetInt(305));
			this.label3.Name = StringTable.GetString(13124);
			this.label3.Size = new Size(ConstantTable.GetInt(311), ConstantTable.GetInt(315));
			this.label3.TabIndex = ConstantTable.GetInt(316);
			this.label3.Text = StringTable.GetString(12526);
			this.label3.TextAlign = (ContentAlignment)ConstantTable.GetInt(0);

            this.AutoScaleDimensions = new SizeF(ConstantTable.GetFloat(21), ConstantTable.GetFloat(22));
            this.AutoScaleMode = (AutoScaleMode)ConstantTable.GetInt(4);
            this.BackColor = Color.Black;
            this.ClientSize = new Size(ConstantTable.GetInt(317), ConstantTable.GetInt(318));
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox2);
            this.Name = StringTable.GetString(13138);
            this.StartPosition = (FormStartPosition)ConstantTable.GetInt(4);
            this.Text = StringTable.GetString(13167);
            this.TopMost = ConstantTable.GetInt(4) != 0;
            ((ISupportInitialize)this.pictureBox2).EndInit();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(ConstantTable.GetInt(2) != 0);
        }
	}
}
