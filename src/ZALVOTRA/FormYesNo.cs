/*
 * A yes/no prompt whose question callers set through the public label1. Each button writes the
 * answer to the shared static Form1.PREMUTO_YES and closes the form, leaving DialogResult unset.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZALVOTRA
{
    public class FormYesNo : Form
    {
        private IContainer components;
        private Button yesBtn;
        private Button noBtn;
        public Label label1;

        public FormYesNo()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The flag is set before Close, so it already holds the answer once the form is gone.
        /// </summary>
        private void yesBtn_Click(object sender, EventArgs e)
        {
            Form1.PREMUTO_YES = true;
            this.Close();
        }

        private void noBtn_Click(object sender, EventArgs e)
        {
            Form1.PREMUTO_YES = false;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.yesBtn = new Button();
            this.noBtn = new Button();
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(487, 488);
            this.label1.Location = new System.Drawing.Point(18, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(486, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 29f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
            this.Controls.Add((Control) this.label1);
            this.noBtn.Location = new System.Drawing.Point(152, 99);
            this.noBtn.Name = "noBtn";
            this.noBtn.Size = new System.Drawing.Size(236, 71);
            this.noBtn.TabIndex = 3;
            this.noBtn.TabStop = false;
            this.noBtn.Text = "NO";
            this.noBtn.UseVisualStyleBackColor = true;
            this.noBtn.Click += new EventHandler(this.noBtn_Click);
            this.yesBtn.Location = new System.Drawing.Point(18, 99);
            this.yesBtn.Name = "yesBtn";
            this.yesBtn.Size = new System.Drawing.Size(236, 71);
            this.yesBtn.TabIndex = 1;
            this.yesBtn.TabStop = false;
            this.yesBtn.Text = "SI";
            this.yesBtn.UseVisualStyleBackColor = true;
            this.yesBtn.Click += new EventHandler(this.yesBtn_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(21f, 22f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.Controls.Add((Control)this.noBtn);
            this.Controls.Add((Control)this.yesBtn);
            this.Name = "";
            this.MinimizeBox = false;
            this.ResumeLayout(false);
        }
    }
}
