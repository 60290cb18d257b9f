using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Web page window opened from the menu (Form1.LicenseInfoPanel.cs): the caller navigates webBrowser1.
    public class FormBrowser : Form
    {
        public WebBrowser webBrowser1;

        public FormBrowser()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new WebBrowser();
            this.SuspendLayout();
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            this.ClientSize = new Size(1024, 700);
            this.Controls.Add(this.webBrowser1);
            this.Name = "FormBrowser";
            this.Text = "FormBrowser";
            this.ResumeLayout(false);
        }
    }
}
