using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Raw-data window (one login only): Form1 writes the raw counts of the sensors and the last
    // board message into its labels.
    public class FormRawData : Form
    {
        public Label label_counts_inj, label_counts_pump, label_counts_p1, label_counts_p2;
        public Label label_counts_rds, label_counts_t1, label_counts_t2, label_counts_t3, label_current_cmd;

        public FormRawData()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            int y = 8;
            // A caption with the name of the value, then the value label.
            Label Row(string name)
            {
                Label value = new Label { Name = name, Location = new Point(158, y), Size = new Size(420, 24) };
                this.Controls.Add(new Label { Text = name.Substring(6).ToUpper(), Location = new Point(8, y), Size = new Size(140, 24) });
                this.Controls.Add(value);
                y += 30;
                return value;
            }
            this.label_counts_rds = Row("label_counts_rds");
            this.label_counts_t1 = Row("label_counts_t1");
            this.label_counts_t2 = Row("label_counts_t2");
            this.label_counts_t3 = Row("label_counts_t3");
            this.label_counts_inj = Row("label_counts_inj");
            this.label_counts_pump = Row("label_counts_pump");
            this.label_counts_p1 = Row("label_counts_p1");
            this.label_counts_p2 = Row("label_counts_p2");
            this.label_current_cmd = Row("label_current_cmd");
            this.ClientSize = new Size(590, y + 8);
            this.Name = "FormRawData";
            this.Text = "FormRawData";
            this.ResumeLayout(false);
        }
    }
}
