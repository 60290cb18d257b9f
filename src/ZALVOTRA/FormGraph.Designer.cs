using System.Windows.Forms;
using System.Drawing;
namespace ZALVOTRA
{
    public class FormGraph : Form
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Panel panelgraph;
        public FormGraph()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            panelgraph = new System.Windows.Forms.Panel();
            SuspendLayout();
            this.Controls.Add(panelgraph);
            panelgraph.Size = new System.Drawing.Size(1153, 657);
            this.AutoScaleDimensions = new System.Drawing.SizeF(21F, 22F);
            panelgraph.Name = "panelgraph";
            panelgraph.TabIndex = 2;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FormGraph";
            this.Text = "FormGraph";
            panelgraph.Location = new System.Drawing.Point(4, 4);
            ClientSize = new System.Drawing.Size(1154, 1066);
            ResumeLayout(false);
        }
    }
}
