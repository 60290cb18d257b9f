using System.Windows.Forms;
using System.Drawing;
namespace ZALVOTRA
{
    public class FormRTB : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox rtb_nfo;
        private System.Windows.Forms.MenuStrip menuStrip_nfo;
        public System.Windows.Forms.Panel panel_rtb;
        private System.Windows.Forms.ToolStripMenuItem info_test_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem close_info_ToolStripMenuItem;
        public FormRTB()
        {
            InitializeComponent();
        }
        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            panel_rtb = new System.Windows.Forms.Panel();
            rtb_nfo = new System.Windows.Forms.RichTextBox();
            menuStrip_nfo = new System.Windows.Forms.MenuStrip();
            info_test_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            close_info_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            panel_rtb.SuspendLayout();
            menuStrip_nfo.SuspendLayout();
            SuspendLayout();
            panel_rtb.BackColor = System.Drawing.Color.Transparent;
            panel_rtb.Controls.Add(rtb_nfo);
            panel_rtb.Controls.Add(menuStrip_nfo);
            panel_rtb.Location = new System.Drawing.Point(2, 2);
            panel_rtb.Name = "panel_rtb";
            panel_rtb.Size = new System.Drawing.Size(794, 594);
            panel_rtb.TabIndex = 27;
            rtb_nfo.BackColor = System.Drawing.Color.White;
            rtb_nfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, ((System.Drawing.FontStyle) (System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit) (System.Drawing.GraphicsUnit.Point)), ((byte) (0)));
            rtb_nfo.Location = new System.Drawing.Point(4, 35);
            rtb_nfo.Name = "rtb_nfo";
            rtb_nfo.Size = new System.Drawing.Size(1155, 1156);
            rtb_nfo.TabIndex = 2;
            rtb_nfo.Text = "";
            menuStrip_nfo.BackgroundImage = global::ZALVOTRA.Properties.Resources.barra_azzurra3;
            menuStrip_nfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            menuStrip_nfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            info_test_ToolStripMenuItem,
            close_info_ToolStripMenuItem});
            menuStrip_nfo.Location = new System.Drawing.Point(2, 2);
            menuStrip_nfo.Name = "menuStrip_nfo";
            menuStrip_nfo.Size = new System.Drawing.Size(794, 37);
            menuStrip_nfo.TabIndex = 4;
            menuStrip_nfo.Text = "menuStrip1";
            info_test_ToolStripMenuItem.Font = new System.Drawing.Font("Arial", 14.25F, ((System.Drawing.FontStyle) (System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit) (System.Drawing.GraphicsUnit.Point)), ((byte) (0)));
            info_test_ToolStripMenuItem.Name = "info_test_ToolStripMenuItem";
            info_test_ToolStripMenuItem.Size = new System.Drawing.Size(84, 29);
            info_test_ToolStripMenuItem.Text = "Tu m\'aimes??";
            close_info_ToolStripMenuItem.Font = new System.Drawing.Font("Arial", 14.25F, ((System.Drawing.FontStyle) (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)), ((System.Drawing.GraphicsUnit) (System.Drawing.GraphicsUnit.Point)), ((byte) (0)));
            close_info_ToolStripMenuItem.Name = "close_info_ToolStripMenuItem";
            close_info_ToolStripMenuItem.Size = new System.Drawing.Size(59, 29);
            close_info_ToolStripMenuItem.Text = "Fermer";
            this.AutoScaleDimensions = new System.Drawing.SizeF(21F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 833);
            this.Controls.Add(panel_rtb);
            this.Name = "FormRTB";
            this.Text = "INFORMATIONS SU DEV-ZALVOTRA ( INFO )";
            panel_rtb.ResumeLayout(false);
            panel_rtb.PerformLayout();
            menuStrip_nfo.ResumeLayout(false);
            menuStrip_nfo.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
