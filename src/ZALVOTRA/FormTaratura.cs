using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Machine set-up panel: Form1.RefreshCalibrationControls fills the controls from the settings
    // and moves panel3 into its panel_main; Form1 wires the OK button to its SaveCalibration, which
    // stores the values and gives the panel back (Form1.chiudi_taratura).
    public class FormTaratura : Form
    {
        public Panel panel3;
        public TextBox textBox_sn, textBox_ip, textBox_port, textBox_mac, textBox_kspeed, textBox_zrds, textBox_krds;
        public TextBox textBox_zt1, textBox_kt1, textBox_zt2, textBox_kt2, textBox_zt3, textBox_kt3, textBox_temp;
        public TextBox textBoxTempMinStartTest, textBox_limitrpo, textBox_Ki, textBox_Zi, textBox_Kp, textBox_Zp;
        public TextBox textBox_lo_temp, textBox_hi_temp, textBox_pr, textBox_ti, textBox_kdiv, textBox_maxrpm;
        public Label label_kfinj, label_kfpump, label64, label65;
        public RadioButton radio_tec100, radio_tec100b, radio_tec200, radio_tec200hd, radio_unitec, radio_coditec;
        public RadioButton radio_minitec, radio_pcr, radio_tecpump, radio_tecpump2500, radio_tec200_2500, radio_tec100_2500;
        public RadioButton radio_denso_not, radio_denso_enc, radio_denso_prox, radio_abb, radio_keb, radio_deltat_100, radio_deltat_102;
        public CheckBox check_pump_internal_pressure, check_pip, checkBox_pump_back, checkBox_BE, checkBoxImpulsatore;
        public ComboBox comboBoxCom;
        public Button button_close;

        public FormTaratura()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel3 = new Panel();
            GroupBox machine = new GroupBox { Text = "MACHINE", Location = new Point(600, 8), Size = new Size(220, 340) };
            GroupBox denso = new GroupBox { Text = "DENSO", Location = new Point(830, 8), Size = new Size(220, 100) };
            GroupBox inverter = new GroupBox { Text = "INVERTER", Location = new Point(830, 116), Size = new Size(220, 74) };
            GroupBox deltat = new GroupBox { Text = "DELTA T", Location = new Point(830, 198), Size = new Size(220, 74) };
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            int x = 8, y = 8;
            T Add<T>(Control parent, T control, string name, int left, int top, int width) where T : Control
            {
                control.Name = name;
                control.Location = new Point(left, top);
                control.Size = new Size(width, 24);
                parent.Controls.Add(control);
                return control;
            }
            string Caption(string name)
            {
                return name.Substring(name.IndexOf('_') + 1).ToUpper();
            }
            // A caption and a value control per row, 14 rows per column.
            T Row<T>(T control, string name) where T : Control
            {
                Add(this.panel3, new Label { Text = Caption(name) }, "", x, y, 130);
                Add(this.panel3, control, name, x + 135, y, 140);
                y += 28;
                if (y > 8 + 13 * 28) { y = 8; x += 295; }
                return control;
            }
            RadioButton Radio(GroupBox group, string name)
            {
                return Add(group, new RadioButton { Text = Caption(name) }, name, 10, 20 + group.Controls.Count * 26, 200);
            }
            CheckBox Check(string name, int top)
            {
                return Add(this.panel3, new CheckBox { Text = Caption(name) }, name, 600, top, 450);
            }
            this.textBox_sn = Row(new TextBox(), "textBox_sn");
            this.textBox_ip = Row(new TextBox(), "textBox_ip");
            this.textBox_port = Row(new TextBox(), "textBox_port");
            this.textBox_mac = Row(new TextBox(), "textBox_mac");
            this.label_kfinj = Row(new Label(), "label_kfinj");
            this.label_kfpump = Row(new Label(), "label_kfpump");
            this.textBox_kspeed = Row(new TextBox(), "textBox_kspeed");
            this.textBox_zrds = Row(new TextBox(), "textBox_zrds");
            this.textBox_krds = Row(new TextBox(), "textBox_krds");
            this.textBox_zt1 = Row(new TextBox(), "textBox_zt1");
            this.textBox_kt1 = Row(new TextBox(), "textBox_kt1");
            this.textBox_zt2 = Row(new TextBox(), "textBox_zt2");
            this.textBox_kt2 = Row(new TextBox(), "textBox_kt2");
            this.textBox_zt3 = Row(new TextBox(), "textBox_zt3");
            this.textBox_kt3 = Row(new TextBox(), "textBox_kt3");
            this.textBox_temp = Row(new TextBox(), "textBox_temp");
            this.textBoxTempMinStartTest = Row(new TextBox(), "textBoxTempMinStartTest");
            this.textBox_limitrpo = Row(new TextBox(), "textBox_limitrpo");
            this.textBox_Ki = Row(new TextBox(), "textBox_Ki");
            this.textBox_Zi = Row(new TextBox(), "textBox_Zi");
            this.textBox_Kp = Row(new TextBox(), "textBox_Kp");
            this.textBox_Zp = Row(new TextBox(), "textBox_Zp");
            this.textBox_lo_temp = Row(new TextBox(), "textBox_lo_temp");
            this.textBox_hi_temp = Row(new TextBox(), "textBox_hi_temp");
            this.textBox_pr = Row(new TextBox(), "textBox_pr");
            this.textBox_ti = Row(new TextBox(), "textBox_ti");
            this.textBox_kdiv = Row(new TextBox(), "textBox_kdiv");
            this.textBox_maxrpm = Row(new TextBox(), "textBox_maxrpm");
            this.radio_tec100 = Radio(machine, "radio_tec100");
            this.radio_tec100b = Radio(machine, "radio_tec100b");
            this.radio_tec200 = Radio(machine, "radio_tec200");
            this.radio_tec200hd = Radio(machine, "radio_tec200hd");
            this.radio_unitec = Radio(machine, "radio_unitec");
            this.radio_coditec = Radio(machine, "radio_coditec");
            this.radio_minitec = Radio(machine, "radio_minitec");
            this.radio_pcr = Radio(machine, "radio_pcr");
            this.radio_tecpump = Radio(machine, "radio_tecpump");
            this.radio_tecpump2500 = Radio(machine, "radio_tecpump2500");
            this.radio_tec200_2500 = Radio(machine, "radio_tec200_2500");
            this.radio_tec100_2500 = Radio(machine, "radio_tec100_2500");
            // The 2500 bar choices stay disabled until Form1 finds a 2500 bar machine.
            this.radio_tec200_2500.Enabled = false;
            this.radio_tec100_2500.Enabled = false;
            this.label64 = Add(machine, new Label { Text = "2500", Enabled = false }, "label64", 150, this.radio_tec200_2500.Top, 60);
            this.label65 = Add(machine, new Label { Text = "2500", Enabled = false }, "label65", 150, this.radio_tec100_2500.Top, 60);
            this.radio_denso_not = Radio(denso, "radio_denso_not");
            this.radio_denso_enc = Radio(denso, "radio_denso_enc");
            this.radio_denso_prox = Radio(denso, "radio_denso_prox");
            this.radio_abb = Radio(inverter, "radio_abb");
            this.radio_keb = Radio(inverter, "radio_keb");
            this.radio_deltat_100 = Radio(deltat, "radio_deltat_100");
            this.radio_deltat_102 = Radio(deltat, "radio_deltat_102");
            this.check_pump_internal_pressure = Check("check_pump_internal_pressure", 356);
            this.check_pip = Check("check_pip", 384);
            this.checkBox_pump_back = Check("checkBox_pump_back", 412);
            this.checkBox_BE = Check("checkBox_BE", 440);
            this.checkBoxImpulsatore = Check("checkBoxImpulsatore", 468);
            this.checkBoxImpulsatore.Width = 220;
            this.comboBoxCom = Add(this.panel3, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "comboBoxCom", 830, 468, 120);
            this.button_close = Add(this.panel3, new Button { Text = "OK" }, "button_close", 950, 500, 100);
            this.button_close.Height = 32;
            this.panel3.Controls.Add(machine);
            this.panel3.Controls.Add(denso);
            this.panel3.Controls.Add(inverter);
            this.panel3.Controls.Add(deltat);
            this.panel3.Location = new Point(2, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1060, 540);
            this.ClientSize = new Size(1064, 544);
            this.Controls.Add(this.panel3);
            this.Name = "FormTaratura";
            this.Text = "FormTaratura";
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
