using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVOTRA
{
    // Pulser board settings panel: Form1.ShowBoardSettings moves panel3 into its panel_main; the
    // close button gives it back (Form1.chiudi_taraturascheda). numericUpDownCh is the piezo
    // drive channel: each time the panel moves it shows Form1.PiezoBoardChannel (the channel
    // LoadSettings reads from the settings file), and a change goes to both that field and
    // current_boardSetting, the settings that the board code reads.
    public class FormTaraturaScheda : Form
    {
        public static BoardSetting current_boardSetting = new BoardSetting();
        public Panel panel3;
        public NumericUpDown numericUpDownCh;
        private Label label_ch;
        private Button button_close;

        public FormTaraturaScheda()
        {
            this.InitializeComponent();
            this.numericUpDownCh.Value = current_boardSetting.piezo_channel;
        }

        private void numericUpDownCh_ValueChanged(object sender, EventArgs e)
        {
            current_boardSetting.piezo_channel = Form1.PiezoBoardChannel = (byte) this.numericUpDownCh.Value;
        }

        private void panel3_ParentChanged(object sender, EventArgs e)
        {
            this.numericUpDownCh.Value = Form1.PiezoBoardChannel;
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            Form1.chiudi_taraturascheda();
        }

        private void InitializeComponent()
        {
            this.panel3 = new Panel();
            this.label_ch = new Label();
            this.numericUpDownCh = new NumericUpDown();
            this.button_close = new Button();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.numericUpDownCh).BeginInit();
            this.SuspendLayout();
            this.label_ch.Location = new Point(8, 8);
            this.label_ch.Name = "label_ch";
            this.label_ch.Size = new Size(140, 24);
            this.label_ch.Text = "PIEZO CH";
            this.numericUpDownCh.Location = new Point(156, 8);
            this.numericUpDownCh.Maximum = 255;
            this.numericUpDownCh.Name = "numericUpDownCh";
            this.numericUpDownCh.Size = new Size(80, 24);
            this.numericUpDownCh.ValueChanged += new EventHandler(this.numericUpDownCh_ValueChanged);
            this.button_close.Location = new Point(156, 44);
            this.button_close.Name = "button_close";
            this.button_close.Size = new Size(80, 32);
            this.button_close.Text = "OK";
            this.button_close.Click += new EventHandler(this.button_close_Click);
            this.panel3.Controls.Add(this.label_ch);
            this.panel3.Controls.Add(this.numericUpDownCh);
            this.panel3.Controls.Add(this.button_close);
            this.panel3.Location = new Point(2, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(250, 86);
            this.ClientSize = new Size(254, 90);
            this.Controls.Add(this.panel3);
            this.panel3.ParentChanged += new EventHandler(this.panel3_ParentChanged);
            this.Name = "FormTaraturaScheda";
            this.Text = "FormTaraturaScheda";
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.numericUpDownCh).EndInit();
            this.ResumeLayout(false);
        }
    }
}
