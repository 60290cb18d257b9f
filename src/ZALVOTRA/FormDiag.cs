using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Diagnostics panel (F7): Form1 moves panel1 into its panel_main and writes the board states
    // into the labels every second (UpdateStatusLabels).
    public class FormDiag : Form
    {
        public Panel panel1;
        public Label label_u65, label_u69, label_u26, label_u20, label_u17, label_u52, label_extoutputs, label_driverhv;
        public Label label_ev1, label_ev2, label_ev3, label_ev4, label_ev5, label_ev6, label_evd, label_evr;
        public Label label_pump, label_fan, label_resistance, label_vacuumon, label_motor, label_hv1, label_hv2, label_ls2;

        public FormDiag()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.SuspendLayout();
            int x = 8, y = 8;
            // A caption with the name of the value, then the value label; 13 rows per column.
            Label Row(string name)
            {
                Label value = new Label { Name = name, Location = new Point(x + 150, y), Size = new Size(150, 24) };
                this.panel1.Controls.Add(new Label { Text = name.Substring(6).ToUpper(), Location = new Point(x, y), Size = new Size(140, 24) });
                this.panel1.Controls.Add(value);
                y += 30;
                if (y > 8 + 12 * 30) { y = 8; x += 320; }
                return value;
            }
            this.label_u65 = Row("label_u65");
            this.label_u69 = Row("label_u69");
            this.label_u26 = Row("label_u26");
            this.label_u20 = Row("label_u20");
            this.label_u17 = Row("label_u17");
            this.label_u52 = Row("label_u52");
            this.label_extoutputs = Row("label_extoutputs");
            this.label_driverhv = Row("label_driverhv");
            this.label_hv1 = Row("label_hv1");
            this.label_hv2 = Row("label_hv2");
            this.label_ls2 = Row("label_ls2");
            this.label_motor = Row("label_motor");
            this.label_pump = Row("label_pump");
            this.label_ev1 = Row("label_ev1");
            this.label_ev2 = Row("label_ev2");
            this.label_ev3 = Row("label_ev3");
            this.label_ev4 = Row("label_ev4");
            this.label_ev5 = Row("label_ev5");
            this.label_ev6 = Row("label_ev6");
            this.label_evd = Row("label_evd");
            this.label_evr = Row("label_evr");
            this.label_fan = Row("label_fan");
            this.label_resistance = Row("label_resistance");
            this.label_vacuumon = Row("label_vacuumon");
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(660, 420);
            this.ClientSize = new Size(664, 424);
            this.Controls.Add(this.panel1);
            this.Name = "FormDiag";
            this.Text = "FormDiag";
            this.ResumeLayout(false);
        }
    }
}
