namespace ZALVOTRA
{
    partial class FormBack
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Timer tmrClosingForm;

        protected override void Dispose(bool disposing)
        {
            if (disposing
                && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new System.Windows.Forms.Label();
            this.tmrClosingForm = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // lblMessage
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", ConstantTable.dfi(19), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(12, 2);
            this.lblMessage.Name = "label1";
            this.lblMessage.Size = new System.Drawing.Size(ConstantTable.cvd(198), ConstantTable.cvd(112));
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "...";

            // tmrClosingForm
            this.tmrClosingForm.Interval = ConstantTable.cvd(130);
            this.tmrClosingForm.Tick += new System.EventHandler(this.tmrClosingForm_Tick);

            // FormBack
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.ClientSize = new System.Drawing.Size(ConstantTable.cvd(199), ConstantTable.cvd(116));
            this.Controls.Add(this.lblMessage);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", ConstantTable.dfi(20), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Red;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormBack";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormBack";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBack_FormClosing);
            this.Load += new System.EventHandler(this.FormBack_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
