/*
 * Dialog with three text boxes, labelled NOME, RAGIONE SOCIALE and PARTITA IVA. Pressing OK passes
 * their texts, in that order, to Form1.PumpTestForm.scrividaticliente and then closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public class FormDaticliente : Form
    {
        public FormDaticliente()
        {
            this.InitializeComponent();
        }

        private void OKBTN_Click(object sender, EventArgs e)
        {
            // Any exception from the hand-off is swallowed, so the dialog closes even when the
            // data was not stored, and nothing is reported.
            try
            {
                Form1.PumpTestForm.scrividaticliente(tbNome.Text, tbRagioneSociale.Text, tbPartitaIva.Text);

            }
            catch
            {
            }
            this.Close();

        
        }
    
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbNome = new System.Windows.Forms.TextBox();
            this.tbRagioneSociale = new System.Windows.Forms.TextBox();
            this.tbPartitaIva = new System.Windows.Forms.TextBox();
            this.OKBTN = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label0 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbNome
            // 
            this.tbNome.Font = new System.Drawing.Font("Impact", 25F, System.Drawing.FontStyle.Bold);
            this.tbNome.Location = new System.Drawing.Point(280, 78);
            this.tbNome.Name = "tbNome";
            this.tbNome.Size = new System.Drawing.Size(1038, 42);
            this.tbNome.TabIndex = 0;
            this.tbNome.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbRagioneSociale
            // 
            this.tbRagioneSociale.Font = new System.Drawing.Font("Impact", 25F, System.Drawing.FontStyle.Bold);
            this.tbRagioneSociale.Location = new System.Drawing.Point(280, 142);
            this.tbRagioneSociale.Name = "tbRagioneSociale";
            this.tbRagioneSociale.Size = new System.Drawing.Size(1038, 42);
            this.tbRagioneSociale.TabIndex = 1;
            this.tbRagioneSociale.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPartitaIva
            // 
            this.tbPartitaIva.Font = new System.Drawing.Font("Impact", 25F, System.Drawing.FontStyle.Bold);
            this.tbPartitaIva.Location = new System.Drawing.Point(280, 475);
            this.tbPartitaIva.Name = "tbPartitaIva";
            this.tbPartitaIva.Size = new System.Drawing.Size(1040, 42);
            this.tbPartitaIva.TabIndex = 2;
            this.tbPartitaIva.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // OKBTN
            // 
            this.OKBTN.BackgroundImage = global::ZALVOTRA.Properties.Resources.barra_gialla;
            this.OKBTN.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.OKBTN.Font = new System.Drawing.Font("Impact", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OKBTN.Location = new System.Drawing.Point(216, 219);
            this.OKBTN.Name = "OKBTN";
            this.OKBTN.Size = new System.Drawing.Size(104, 38);
            this.OKBTN.TabIndex = 83;
            this.OKBTN.Text = "OK";
            this.OKBTN.UseVisualStyleBackColor = false;
            this.OKBTN.Click += new System.EventHandler(this.OKBTN_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Impact", 28.75F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(29, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(475, 42);
            this.label1.TabIndex = 58;
            this.label1.Text = "NOME:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Impact", 28.75F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(29, 142);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(475, 42);
            this.label2.TabIndex = 84;
            this.label2.Text = "RAGIONE SOCIALE:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.Font = new System.Drawing.Font("Impact", 28.75F, System.Drawing.FontStyle.Bold);
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(29, 475);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(475, 42);
            this.label3.TabIndex = 85;
            this.label3.Text = "PARTITA IVA:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label0
            // 
            this.label0.BackColor = System.Drawing.Color.Transparent;
            this.label0.Font = new System.Drawing.Font("Impact", 28.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label0.ForeColor = System.Drawing.Color.White;
            this.label0.Location = new System.Drawing.Point(32, 11);
            this.label0.Name = "label0";
            this.label0.Size = new System.Drawing.Size(496, 65);
            this.label0.TabIndex = 24;
            this.label0.Text = "NOME DEL CLIENTE PER I REPORT :";
            this.label0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormDaticliente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::ZALVOTRA.Properties.Resources.blu1;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1175, 553);
            this.Controls.Add(this.OKBTN);
            this.Controls.Add(this.tbPartitaIva);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbRagioneSociale);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbNome);
            this.Controls.Add(this.label0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDaticliente";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormDaticliente";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components = null;
        private TextBox tbNome;
        private TextBox tbRagioneSociale;
        private TextBox tbPartitaIva;
        private Button OKBTN;
        public Label label1;
        public Label label2;
        public Label label3;
        public Label label0;
    }
}
