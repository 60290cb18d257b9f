using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Shown when the chosen manufacturer-model pair is not among the licensed ones: label_domanda
    // tells which pair, the list shows the licensed pairs (Form1.inct). procedi is left as the
    // caller set it.
    public class FormInjLimit : Form
    {
        public Label labela;
        public Label label_domanda;
        private ListBox listBox1;
        private Button button_ok;
        public string marca = "";
        public string modello = "";
        public bool procedi;

        public FormInjLimit()
        {
            this.InitializeComponent();
        }

        public void riempie_listbox()
        {
            this.listBox1.Items.Clear();
            foreach (Form1.INCT inct in Form1.inct)
            {
                if (!string.IsNullOrEmpty(inct.Manufacturer))
                    this.listBox1.Items.Add(inct.Manufacturer + " - " + inct.Model);
            }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labela = new Label();
            this.label_domanda = new Label();
            this.listBox1 = new ListBox();
            this.button_ok = new Button();
            this.SuspendLayout();
            this.labela.Location = new Point(8, 8);
            this.labela.Name = "labela";
            this.labela.Size = new Size(464, 24);
            this.label_domanda.Location = new Point(8, 40);
            this.label_domanda.Name = "label_domanda";
            this.label_domanda.Size = new Size(464, 48);
            this.listBox1.Location = new Point(8, 96);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(464, 160);
            this.button_ok.Location = new Point(372, 264);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new Size(100, 32);
            this.button_ok.Text = "OK";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            this.AcceptButton = this.button_ok;
            this.ClientSize = new Size(480, 304);
            this.Controls.Add(this.labela);
            this.Controls.Add(this.label_domanda);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormInjLimit";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormInjLimit";
            this.ResumeLayout(false);
        }
    }
}
