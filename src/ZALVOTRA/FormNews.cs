/*
 * Shows release notes in a list. refresh empties the list box, then, if releaseNotes.txt exists in
 * the application's startup folder, adds each line of the file as one item.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public class FormNews : Form
    {
        public StreamReader NewsReader;
        private IContainer components;
        private Label label1;
        private ListBox listBox1;
        public Panel panel1;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;

        public FormNews()
        {
            this.InitializeComponent();
        }

        public void refresh()
        {
            System.Windows.Forms.ListBox.ObjectCollection items = this.listBox1.Items;
            items.Clear();
            // When the file is missing, the list stays empty and no message is shown.
            if (File.Exists(Application.StartupPath + "\\releaseNotes.txt"))
            {
                // The file is decoded as code page 1252 (Windows Western European) rather than
                // UTF-8.
                this.NewsReader = new StreamReader(Application.StartupPath + "\\releaseNotes.txt",
                    Encoding.GetEncoding(1252));
                while (!this.NewsReader.EndOfStream)
                {
                    string str = this.NewsReader.ReadLine();
                    this.listBox1.Items.Add((object) str);
                }

                // The reader is closed after the last line, but the public NewsReader field still
                // refers to it.
                this.NewsReader.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.label1 = new Label();
            this.listBox1 = new ListBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this.pictureBox2).BeginInit();
            this.SuspendLayout();
            this.panel1.Controls.Add((Control) this.pictureBox1);
            this.panel1.Controls.Add((Control) this.pictureBox2);
            this.panel1.Controls.Add((Control) this.label1);
            this.panel1.Controls.Add((Control) this.listBox1);
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(479, 233);
            this.panel1.TabIndex = 0;
            this.label1.Font = new Font("Tahoma", 24f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            this.label1.ForeColor = Color.PowderBlue;
            this.label1.Location = new Point(2, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(482, 47);
            this.label1.TabIndex = 1;
            this.label1.Text = "";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pictureBox1.BackgroundImage = (System.Drawing.Image) ZALVOTRA.Properties.Resources.left3_red;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.Location = new Point(480, 14);
            this.pictureBox1.Name = "pictureBox";
            this.pictureBox1.Size = new Size(56, 42);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox2.BackgroundImage = (System.Drawing.Image) ZALVOTRA.Properties.Resources.right3_red;
            this.pictureBox2.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox2.Location = new Point(481, 15);
            this.pictureBox2.Name = "pictureBoxclose";
            this.pictureBox2.Size = new Size(56, 42);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.listBox1.BackColor = Color.Black;
            this.listBox1.BorderStyle = BorderStyle.None;
            this.listBox1.Font = new Font("Tahoma", 29f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte) 0);
            this.listBox1.ForeColor = Color.White;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 27;
            this.listBox1.Location = new Point(8, 96);
            this.listBox1.Name = "listBox";
            this.listBox1.Size = new Size(483, 474);
            this.listBox1.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(21f, 22f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(484, 485);
            this.Controls.Add((Control) this.panel1);
            this.Name = "FormNews";
            this.Text = "FormNews";
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this.pictureBox2).EndInit();
            this.ResumeLayout(false);
        }
    }
}
