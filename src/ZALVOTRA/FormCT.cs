using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Calibration-table panel: Form1 moves panel1 into its panel_main and calls refresh(), which
    // lists the points of the speed table (SpeedTuning.xml) that calcola_velocita interpolates.
    public class FormCT : Form
    {
        public Panel panel1;
        private ListBox listBox1;

        public FormCT()
        {
            this.InitializeComponent();
        }

        public void refresh()
        {
            CalibrationTable table = new CalibrationTable();
            table.LoadSpeedTable();
            this.listBox1.Items.Clear();
            System.Collections.IEnumerator points = table.GetPointsEnumerator();
            while (points.MoveNext())
            {
                CalibrationPoint point = (CalibrationPoint) points.Current;
                this.listBox1.Items.Add(point.Measured + "  ->  " + point.Programmed);
            }
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.listBox1 = new ListBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.listBox1.Location = new Point(8, 8);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(400, 420);
            this.panel1.Controls.Add(this.listBox1);
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(416, 436);
            this.ClientSize = new Size(420, 440);
            this.Controls.Add(this.panel1);
            this.Name = "FormCT";
            this.Text = "FormCT";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
