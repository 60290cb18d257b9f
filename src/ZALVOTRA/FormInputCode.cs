using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Asks for an injector code: after ShowDialog the caller reads code, which stays empty unless
    // the user confirms with OK.
    public class FormInputCode : Form
    {
        public string code = "";
        private TextBox textBox_code;
        private Button button_ok;

        public FormInputCode()
        {
            this.InitializeComponent();
        }

        // The one instance is shown again for each code: every showing starts empty.
        private void FormInputCode_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.code = "";
                this.textBox_code.Text = "";
            }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            this.code = this.textBox_code.Text;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.textBox_code = new TextBox();
            this.button_ok = new Button();
            this.SuspendLayout();
            this.textBox_code.Location = new Point(8, 8);
            this.textBox_code.Name = "textBox_code";
            this.textBox_code.Size = new Size(304, 24);
            this.button_ok.Location = new Point(212, 40);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new Size(100, 32);
            this.button_ok.Text = "OK";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            this.AcceptButton = this.button_ok;
            this.ClientSize = new Size(320, 80);
            this.Controls.Add(this.textBox_code);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormInputCode";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CODE";
            this.VisibleChanged += new EventHandler(this.FormInputCode_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
