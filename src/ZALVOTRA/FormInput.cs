using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Asks for a whole number between min and max (set by the caller, with the prompt in
    // label_scritta). OK with a number in range puts it in value; otherwise value stays -1.
    public class FormInput : Form
    {
        public int min;
        public int max;
        public int value = -1;
        public Label label_scritta;
        private TextBox textBox_value;
        private Button button_ok;
        private Button button_cancel;

        public FormInput()
        {
            this.InitializeComponent();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            int number;
            if (int.TryParse(this.textBox_value.Text, out number) && number >= this.min && number <= this.max)
            {
                this.value = number;
                this.Close();
            }
            else
            {
                this.textBox_value.SelectAll();
                this.textBox_value.Focus();
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_scritta = new Label();
            this.textBox_value = new TextBox();
            this.button_ok = new Button();
            this.button_cancel = new Button();
            this.SuspendLayout();
            this.label_scritta.Location = new Point(8, 8);
            this.label_scritta.Name = "label_scritta";
            this.label_scritta.Size = new Size(304, 72);
            this.textBox_value.Location = new Point(8, 88);
            this.textBox_value.Name = "textBox_value";
            this.textBox_value.Size = new Size(304, 24);
            this.button_ok.Location = new Point(104, 120);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new Size(100, 32);
            this.button_ok.Text = "OK";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            this.button_cancel.Location = new Point(212, 120);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new Size(100, 32);
            this.button_cancel.Text = "CANCEL";
            this.button_cancel.Click += new EventHandler(this.button_cancel_Click);
            this.AcceptButton = this.button_ok;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new Size(320, 160);
            this.Controls.Add(this.label_scritta);
            this.Controls.Add(this.textBox_value);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormInput";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormInput";
            this.ResumeLayout(false);
        }
    }
}
