using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Shown before a free test starts: label_default (set by the caller) tells which vacuum
    // setting the test starts with; OK lets the test go on.
    public class FormImpostaVacuum : Form
    {
        public Label label_default;
        private Button button_ok;

        public FormImpostaVacuum()
        {
            this.InitializeComponent();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_default = new Label();
            this.button_ok = new Button();
            this.SuspendLayout();
            this.label_default.Location = new Point(8, 8);
            this.label_default.Name = "label_default";
            this.label_default.Size = new Size(384, 48);
            this.button_ok.Location = new Point(292, 64);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new Size(100, 32);
            this.button_ok.Text = "OK";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            this.AcceptButton = this.button_ok;
            this.ClientSize = new Size(400, 104);
            this.Controls.Add(this.label_default);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormImpostaVacuum";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "VACUUM";
            this.ResumeLayout(false);
        }
    }
}
