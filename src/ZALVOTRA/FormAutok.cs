/*
 * Computes a calibration factor K from a distance typed in centimetres and a count reading held on
 * Form1, shows it to three decimals, and on confirmation stores it in Form1.KRDS. The Ok button
 * runs the calculation; the second button, labelled "Acquisisci K", commits Result and closes, so
 * nothing is stored unless the calculation ran first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public class FormAutoK : Form
    {
        public double Result;
        private IContainer components;
        private Button Annulla;
        private Label label1;
        private Label label2;
        private TextBox textBoxAuto;
        private Label label4;
        private Label LabelK;
        private Button Ok;

        /// <summary>
        /// A fresh NumberFormatInfo is culture-independent, so COUNTS_RDS is parsed with "." as the
        /// decimal separator.
        /// </summary>
        public System.Globalization.NumberFormatInfo BoardDecimalFormat = new System.Globalization.NumberFormatInfo();


        public FormAutoK()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Result = distance / (counts - Form1.ZRDS); e.g. 100 cm with counts 1250 and ZRDS 1000
        /// gives 100 / 250, shown as "0.400". Input shorter than two characters, counts equal to
        /// ZRDS, or a parse error leaves Result and the label unchanged.
        /// </summary>
        private void Calcola_K(object sender, EventArgs e)
        {
            double counts = 0.0;
            int distance = 0;
            try
            {
                if (this.textBoxAuto.Text.Length > 1)
                {
                    distance = Convert.ToInt16(this.textBoxAuto.Text);
                    counts = double.Parse(Form1.COUNTS_RDS, this.BoardDecimalFormat);
                    if (counts == Form1.ZRDS)
                        return;
                    this.Result = distance / (counts - Form1.ZRDS);
                    this.LabelK.Text = this.Result.ToString("F3");
                    return;
                }
                return;
            }
            catch
            {
            }
        }

        private void K_Ok(object sender, EventArgs e)
        {
            if (this.Result > 0.0)
                Form1.KRDS = (float) this.Result;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.Ok = new Button();
            this.Annulla = new Button();
            this.label4 = new Label();
            this.LabelK = new Label();
            this.textBoxAuto = new TextBox();
            this.label2 = new Label();
            this.SuspendLayout();
            this.label1.BackColor = System.Drawing.Color.Black;
            System.Drawing.Bitmap background = ZALVOTRA.Properties.Resources.barra_rossa;
            this.Annulla.BackgroundImage = (System.Drawing.Image) background;
            this.Annulla.Font = new System.Drawing.Font("Microsoft Sans Serif", 29f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
            this.Annulla.Location = new System.Drawing.Point(310, 282);
            this.Annulla.Name = "Ok";
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 23f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
            this.label1.ForeColor = System.Drawing.Color.Orange;
            this.label1.Location = new System.Drawing.Point(4, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(472, 51);
            this.label1.TabIndex = 1;
            this.label1.Text = "";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 27f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(473, 94);
            this.label4.Name = "label1";
            this.label4.Size = new System.Drawing.Size(48, 51);
            this.label4.TabIndex = 1;
            this.label4.Text = "K:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelK.BackColor = System.Drawing.Color.LightGray;
            this.LabelK.Font = new System.Drawing.Font("Microsoft Sans Serif", 25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
            this.LabelK.ForeColor = System.Drawing.Color.Black;
            this.LabelK.Location = new System.Drawing.Point(474, 124);
            this.LabelK.Name = "LabelK";
            this.LabelK.Size = new System.Drawing.Size(475, 51);
            this.LabelK.TabIndex = 7;
            this.LabelK.Text = "";
            this.LabelK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBoxAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
            this.textBoxAuto.Location = new System.Drawing.Point(474, 99);
            this.textBoxAuto.Name = "textBoxAuto";
            this.textBoxAuto.Size = new System.Drawing.Size(116, 42);
            this.textBoxAuto.TabIndex = 3;
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 27f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(473, 127);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 51);
            this.label2.TabIndex = 6;
            this.label2.Text = "Valore effettivo (in cm):";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 29f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
            this.Ok.Location = new System.Drawing.Point(456, 99);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(41, 42);
            this.Ok.TabIndex = 8;
            this.Ok.Text = "Ok";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new EventHandler(this.Calcola_K);
            this.Annulla.Size = new System.Drawing.Size(141, 42);
            this.Annulla.TabIndex = 0;
            this.Annulla.Text = "Acquisisci K";
            this.Annulla.UseVisualStyleBackColor = true;
            this.Annulla.Click += new EventHandler(this.K_Ok);
            this.AutoScaleDimensions = new System.Drawing.SizeF(21f, 22f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(476, 477);
            this.Controls.Add((Control) this.Ok);
            this.Controls.Add((Control) this.LabelK);
            this.Controls.Add((Control) this.label2);
            this.Controls.Add((Control) this.textBoxAuto);
            this.Controls.Add((Control) this.label4);
            this.Controls.Add((Control) this.label1);
            this.Controls.Add((Control) this.Annulla);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInserisciK";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Calcolo K";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
