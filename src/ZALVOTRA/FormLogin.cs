using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // User login: the caller sets selezione (the user to log in as). OK makes it the current LOGIN
    // and sets cambiauser, so that Form1 updates the menu access on its next second tick.
    public class FormLogin : Form
    {
        public string selezione = "";
        private Label label_user;
        private Button button_ok;
        private Button button_cancel;

        public FormLogin()
        {
            this.InitializeComponent();
        }

        private void FormLogin_Load(object sender, EventArgs e)
        {
            this.label_user.Text = this.selezione;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            Form1.LOGIN = this.selezione;
            Form1.cambiauser = true;
            this.Close();
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_user = new Label();
            this.button_ok = new Button();
            this.button_cancel = new Button();
            this.SuspendLayout();
            this.label_user.Location = new Point(8, 8);
            this.label_user.Name = "label_user";
            this.label_user.Size = new Size(304, 24);
            this.button_ok.Location = new Point(104, 44);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new Size(100, 32);
            this.button_ok.Text = "OK";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            this.button_cancel.Location = new Point(212, 44);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new Size(100, 32);
            this.button_cancel.Text = "CANCEL";
            this.button_cancel.Click += new EventHandler(this.button_cancel_Click);
            this.AcceptButton = this.button_ok;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new Size(320, 84);
            this.Controls.Add(this.label_user);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LOGIN";
            this.Load += new EventHandler(this.FormLogin_Load);
            this.ResumeLayout(false);
        }
    }
}
