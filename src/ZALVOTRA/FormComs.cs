using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Board communications panel: Form1 moves panel1 into its panel_main (BoardMenuItem) and logs
    // the board answers in listBox1 and, while loggacomandi is set, the commands sent in listBox3.
    public class FormComs : Form
    {
        public Panel panel1;
        public ListBox listBox1;
        public ListBox listBox3;
        private CheckBox checkBox_log;
        public bool loggacomandi;

        // The last board answer, which Form1.AnswerReady stores in Form1.messaggio.
        public string messaggio
        {
            get { return Form1.messaggio; }
        }

        public FormComs()
        {
            this.InitializeComponent();
        }

        private void checkBox_log_CheckedChanged(object sender, EventArgs e)
        {
            this.loggacomandi = this.checkBox_log.Checked;
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.listBox1 = new ListBox();
            this.listBox3 = new ListBox();
            this.checkBox_log = new CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.listBox1.Location = new Point(8, 8);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(480, 420);
            this.listBox3.Location = new Point(496, 8);
            this.listBox3.Name = "listBox3";
            this.listBox3.Size = new Size(480, 420);
            this.checkBox_log.Location = new Point(496, 436);
            this.checkBox_log.Name = "checkBox_log";
            this.checkBox_log.Size = new Size(300, 24);
            this.checkBox_log.Text = "LOG";
            this.checkBox_log.CheckedChanged += new EventHandler(this.checkBox_log_CheckedChanged);
            this.panel1.Controls.Add(this.listBox1);
            this.panel1.Controls.Add(this.listBox3);
            this.panel1.Controls.Add(this.checkBox_log);
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(984, 468);
            this.ClientSize = new Size(988, 472);
            this.Controls.Add(this.panel1);
            this.Name = "FormComs";
            this.Text = "FormComs";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
