using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Start-up picture: Form1 shows it first and closes it when its start-up work is done.
    public class FormSplashScreen : Form
    {
        public FormSplashScreen()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackgroundImage = ZALVOTRA.Properties.Resources.splashscreen;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(600, 400);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormSplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormSplashScreen";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
