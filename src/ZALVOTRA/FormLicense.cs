using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Licence information panel: Form1 moves panel1 into its panel_main (OnLicenseFormShown) and
    // fills the labels and the list of licensed injectors.
    public class FormLicense : Form
    {
        public Panel panel1;
        public ListBox listBox_inj;
        public Label label_pcid, label_versionlicense, label_license, label_serial, label_version, label_c3i, label_qr;
        public Label label_board_serial, label_board_fw, label_qrcoder_serial, label_IIC_SN, label_datapar, label_coder_serial;
        public Label label_IIC_Exp, label_ticketExec, label_ticketExp, label_Option, label_ExpOption, label_coder_version;
        public Label label_coder_sn, label_maxinj, label_hpp, label_ExpC4I;

        public FormLicense()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.listBox_inj = new ListBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            int x = 8, y = 8;
            // A caption with the name of the value, then the value label; 12 rows per column.
            Label Row(string name)
            {
                Label value = new Label { Name = name, Location = new Point(x + 150, y), Size = new Size(200, 24) };
                this.panel1.Controls.Add(new Label { Text = name.Substring(6).ToUpper(), Location = new Point(x, y), Size = new Size(140, 24) });
                this.panel1.Controls.Add(value);
                y += 30;
                if (y > 8 + 11 * 30) { y = 8; x += 370; }
                return value;
            }
            this.label_pcid = Row("label_pcid");
            this.label_serial = Row("label_serial");
            this.label_version = Row("label_version");
            this.label_versionlicense = Row("label_versionlicense");
            this.label_license = Row("label_license");
            this.label_c3i = Row("label_c3i");
            this.label_qr = Row("label_qr");
            this.label_IIC_Exp = Row("label_IIC_Exp");
            this.label_ExpC4I = Row("label_ExpC4I");
            this.label_maxinj = Row("label_maxinj");
            this.label_hpp = Row("label_hpp");
            this.label_datapar = Row("label_datapar");
            this.label_board_serial = Row("label_board_serial");
            this.label_board_fw = Row("label_board_fw");
            this.label_coder_serial = Row("label_coder_serial");
            this.label_qrcoder_serial = Row("label_qrcoder_serial");
            this.label_IIC_SN = Row("label_IIC_SN");
            this.label_coder_version = Row("label_coder_version");
            this.label_coder_sn = Row("label_coder_sn");
            this.label_ticketExec = Row("label_ticketExec");
            this.label_ticketExp = Row("label_ticketExp");
            this.label_Option = Row("label_Option");
            this.label_ExpOption = Row("label_ExpOption");
            this.listBox_inj.Location = new Point(748, 8);
            this.listBox_inj.Name = "listBox_inj";
            this.listBox_inj.Size = new Size(240, 354);
            this.panel1.Controls.Add(this.listBox_inj);
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(996, 370);
            this.ClientSize = new Size(1000, 374);
            this.Controls.Add(this.panel1);
            this.Name = "FormLicense";
            this.Text = "FormLicense";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
