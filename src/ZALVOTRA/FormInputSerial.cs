using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Asks for the serial number of the injector in position iniettore (set by the caller) and
    // stores it in Form1.datiiniettore[iniettore].SN, which the reports print.
    public class FormInputSerial : Form
    {
        public int iniettore;
        private TextBox textBox_serial;
        private Button button_ok;

        public FormInputSerial()
        {
            this.InitializeComponent();
        }

        private void FormInputSerial_Load(object sender, EventArgs e)
        {
            this.Text = "SN " + this.iniettore;
            this.textBox_serial.Text = Form1.datiiniettore[this.iniettore].SN;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            Form1.datiiniettore[this.iniettore].SN = this.textBox_serial.Text;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.textBox_serial = new TextBox();
            this.button_ok = new Button();
            this.SuspendLayout();
            this.textBox_serial.Location = new Point(8, 8);
            this.textBox_serial.Name = "textBox_serial";
            this.textBox_serial.Size = new Size(304, 24);
            this.button_ok.Location = new Point(212, 40);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new Size(100, 32);
            this.button_ok.Text = "OK";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            this.AcceptButton = this.button_ok;
            this.ClientSize = new Size(320, 80);
            this.Controls.Add(this.textBox_serial);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormInputSerial";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.FormInputSerial_Load);
            this.ResumeLayout(false);
        }
    }
}
