/*
 * Shows two local ReportViewer reports, one for a pump test and one for the injector test at a
 * chosen position, both fed from the same db_reportDataSet and from static values on Form1.
 * Entering either tab, picking an injector position with the six picture boxes, deleting a report
 * or closing the customer dialog all end in refresh, which rebuilds both parameter lists, refills
 * the four tables and re-renders both viewers. POSIZIONE_INJ is the state these handlers share:
 * the selector handlers set it, refresh reads it, and the injector delete passes it on.
 */
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Collections.Generic;
using System;

namespace ZALVOTRA {
public class FormReports : Form
	{

        /// <summary>
        /// Injector position whose data fills the injector report, expected to be 1 to 6 as set by
        /// the six selector handlers; it starts at 1, which matches button_i1 being the only
        /// picture box given the apply image in InitializeComponent.
        /// </summary>
        public int POSIZIONE_INJ = 1;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Panel panel_main;
		private Microsoft.Reporting.WinForms.ReportViewer reportViewer2;
		private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button_delete;
        private System.Windows.Forms.Button button_clienti;
		/// <summary>
		/// Single dataset behind every binding source, so both viewers render from the same four
		/// tables; refresh and FormReports_Load refill it in place.
		/// </summary>
		private db_reportDataSet db_reportDataSet;
		private System.Windows.Forms.BindingSource testiniettoriBindingSource;
		private ZALVOTRA.db_reportDataSetTableAdapters.test_iniettoriTableAdapter test_iniettoriTableAdapter;
		private System.Windows.Forms.BindingSource codificheBindingSource;
		private ZALVOTRA.db_reportDataSetTableAdapters.codificheTableAdapter codificheTableAdapter;
		private System.Windows.Forms.BindingSource testpompeBindingSource;
		private ZALVOTRA.db_reportDataSetTableAdapters.test_pompeTableAdapter test_pompeTableAdapter;
		private System.Windows.Forms.BindingSource generaleBindingSource;
		private ZALVOTRA.db_reportDataSetTableAdapters.generaleTableAdapter generaleTableAdapter;
		private System.Windows.Forms.BindingSource testiniettoriBindingSource1;
		private System.Windows.Forms.Button button_delete_clienti;
        private System.Windows.Forms.Button button_first;
        public System.Windows.Forms.TabPage tabPage_pompa;
        public System.Windows.Forms.TabPage tabPage_inj;
        public System.Windows.Forms.TabControl tabControl1;
        public System.Windows.Forms.PictureBox button_i5;
        public System.Windows.Forms.PictureBox button_i6;
        public System.Windows.Forms.PictureBox button_i4;
        public System.Windows.Forms.PictureBox button_i3;
        public System.Windows.Forms.PictureBox button_i2;
        public System.Windows.Forms.PictureBox button_i1;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label label2;

		/// <summary>
		/// Disposing components also disposes the binding sources, since each was constructed with
		/// that container; the child controls are disposed by the base Form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	    /// <summary>
	    /// Builds the two-tab layout and binds both viewers to the same four binding sources under
	    /// the names DataSet1, DataSet2, DataSet3 and generale, which the report definitions look
	    /// up by name. It also hooks the tab Enter, Click and Print events, so it must run before
	    /// any handler or refresh touches a control.
	    /// </summary>
	    private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource4 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource5 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource6 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource7 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource8 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.testiniettoriBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.db_reportDataSet = new ZALVOTRA.db_reportDataSet();
            this.codificheBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.testpompeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.generaleBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel_main = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_pompa = new System.Windows.Forms.TabPage();
            this.button_delete_clienti = new System.Windows.Forms.Button();
            this.button_clienti = new System.Windows.Forms.Button();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.tabPage_inj = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_delete = new System.Windows.Forms.Button();
            this.button_first = new System.Windows.Forms.Button();
            this.button_i5 = new System.Windows.Forms.PictureBox();
            this.button_i6 = new System.Windows.Forms.PictureBox();
            this.button_i4 = new System.Windows.Forms.PictureBox();
            this.button_i3 = new System.Windows.Forms.PictureBox();
            this.button_i2 = new System.Windows.Forms.PictureBox();
            this.button_i1 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.reportViewer2 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.test_iniettoriTableAdapter = new ZALVOTRA.db_reportDataSetTableAdapters.test_iniettoriTableAdapter();
            this.codificheTableAdapter = new ZALVOTRA.db_reportDataSetTableAdapters.codificheTableAdapter();
            this.test_pompeTableAdapter = new ZALVOTRA.db_reportDataSetTableAdapters.test_pompeTableAdapter();
            this.generaleTableAdapter = new ZALVOTRA.db_reportDataSetTableAdapters.generaleTableAdapter();
            this.testiniettoriBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.testiniettoriBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.db_reportDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codificheBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testpompeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generaleBindingSource)).BeginInit();
            this.panel_main.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage_pompa.SuspendLayout();
            this.tabPage_inj.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.button_i5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testiniettoriBindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // testiniettoriBindingSource
            // 
            this.testiniettoriBindingSource.DataMember = "test_iniettori";
            this.testiniettoriBindingSource.DataSource = this.db_reportDataSet;
            // 
            // db_reportDataSet
            // 
            this.db_reportDataSet.DataSetName = "db_reportDataSet";
            this.db_reportDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // codificheBindingSource
            // 
            this.codificheBindingSource.DataMember = "codifiche";
            this.codificheBindingSource.DataSource = this.db_reportDataSet;
            // 
            // testpompeBindingSource
            // 
            this.testpompeBindingSource.DataMember = "test_pompe";
            this.testpompeBindingSource.DataSource = this.db_reportDataSet;
            // 
            // generaleBindingSource
            // 
            this.generaleBindingSource.DataMember = "generale";
            this.generaleBindingSource.DataSource = this.db_reportDataSet;
            // 
            // panel_main
            // 
            this.panel_main.BackColor = System.Drawing.Color.Black;
            this.panel_main.Controls.Add(this.tabControl1);
            this.panel_main.Location = new System.Drawing.Point(0, 0);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(584, 264);
            this.panel_main.TabIndex = 4;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_pompa);
            this.tabControl1.Controls.Add(this.tabPage_inj);
            this.tabControl1.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(574, 230);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage_pompa
            // 
            this.tabPage_pompa.BackColor = System.Drawing.Color.Transparent;
            this.tabPage_pompa.Controls.Add(this.button_clienti);
            this.tabPage_pompa.Controls.Add(this.button_delete_clienti);
            this.tabPage_pompa.Controls.Add(this.reportViewer1);
            this.tabPage_pompa.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage_pompa.Location = new System.Drawing.Point(4, 38);
            this.tabPage_pompa.Name = "tabPage_pompa";
            this.tabPage_pompa.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_pompa.Size = new System.Drawing.Size(572, 204);
            this.tabPage_pompa.TabIndex = 0;
            this.tabPage_pompa.Text = "PUMP REPORT";
            this.tabPage_pompa.Enter += new System.EventHandler(this.tabPage_pompa_enter);
            //
            // button_delete_clienti
            //
            this.button_delete_clienti.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_delete_clienti.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_delete_clienti.ForeColor = System.Drawing.Color.Black;
            this.button_delete_clienti.Location = new System.Drawing.Point(470, 8);
            this.button_delete_clienti.Name = "button_delete_clienti";
            this.button_delete_clienti.Size = new System.Drawing.Size(95, 26);
            this.button_delete_clienti.TabIndex = 122;
            this.button_delete_clienti.Text = "CANCEL";
            this.button_delete_clienti.UseVisualStyleBackColor = true;
            this.button_delete_clienti.Click += new System.EventHandler(this.button_delete2_Click);
            //
            // button_clienti
            //
            this.button_clienti.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_clienti.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_clienti.ForeColor = System.Drawing.Color.Black;
            this.button_clienti.Location = new System.Drawing.Point(357, 8);
            this.button_clienti.Name = "button_clienti";
            this.button_clienti.Size = new System.Drawing.Size(107, 26);
            this.button_clienti.TabIndex = 123;
            this.button_clienti.Text = "CUSTOMERS";
            this.button_clienti.UseVisualStyleBackColor = true;
            this.button_clienti.Click += new System.EventHandler(this.button_clienti_Click);
            // 
            // reportViewer1
            // 
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.testiniettoriBindingSource;
            reportDataSource2.Name = "DataSet2";
            reportDataSource2.Value = this.codificheBindingSource;
            reportDataSource3.Name = "DataSet3";
            reportDataSource3.Value = this.testpompeBindingSource;
            reportDataSource4.Name = "generale";
            reportDataSource4.Value = this.generaleBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource3);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource4);
            this.reportViewer1.LocalReport.EnableExternalImages = true;
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "ZALVOTRA.report_pump.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(6, 6);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ShowBackButton = false;
            this.reportViewer1.ShowContextMenu = false;
            this.reportViewer1.ShowCredentialPrompts = false;
            this.reportViewer1.ShowDocumentMapButton = false;
            this.reportViewer1.Size = new System.Drawing.Size(555, 191);
            this.reportViewer1.ShowFindControls = false;
            this.reportViewer1.ShowParameterPrompts = false;
            this.reportViewer1.ShowProgress = false;
            this.reportViewer1.ShowPromptAreaButton = false;
            this.reportViewer1.ShowStopButton = false;
            this.reportViewer1.TabIndex = 0;
            this.reportViewer1.Print += new Microsoft.Reporting.WinForms.ReportPrintEventHandler(this.Reportviewer1_PreviewPrinted);
            // 
            // tabPage_inj
            // 
            this.tabPage_inj.BackColor = System.Drawing.Color.Transparent;
            this.tabPage_inj.Controls.Add(this.panel1);
            this.tabPage_inj.Controls.Add(this.reportViewer2);
            this.tabPage_inj.Location = new System.Drawing.Point(4, 38);
            this.tabPage_inj.Name = "tabPage_inj";
            this.tabPage_inj.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_inj.Size = new System.Drawing.Size(572, 204);
            this.tabPage_inj.TabIndex = 1;
            this.tabPage_inj.Text = "INJECTOR_TEST_REPORT";
            this.tabPage_inj.Enter += new System.EventHandler(this.tabPage_inj_enter);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::ZALVOTRA.Properties.Resources.blu1;
            this.panel1.Controls.Add(this.button_first);
            this.panel1.Controls.Add(this.button_delete);
            this.panel1.Controls.Add(this.button_i5);
            this.panel1.Controls.Add(this.button_i6);
            this.panel1.Controls.Add(this.button_i4);
            this.panel1.Controls.Add(this.button_i3);
            this.panel1.Controls.Add(this.button_i2);
            this.panel1.Controls.Add(this.button_i1);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(5, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(560, 65);
            this.panel1.TabIndex = 2;
            // 
            // button_first
            // 
            this.button_first.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_first.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_first.ForeColor = System.Drawing.Color.Black;
            this.button_first.Location = new System.Drawing.Point(456, 3);
            this.button_first.Name = "button2";
            this.button_first.Size = new System.Drawing.Size(95, 26);
            this.button_first.TabIndex = 204;
            this.button_first.Text = "CUSTOMERS";
            this.button_first.UseVisualStyleBackColor = true;
            this.button_first.Click += new System.EventHandler(this.button_clienti_Click);
            // 
            // button_delete
            // 
            this.button_delete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_delete.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_delete.ForeColor = System.Drawing.Color.Black;
            this.button_delete.Location = new System.Drawing.Point(470, 6);
            this.button_delete.Name = "button_delete";
            this.button_delete.Size = new System.Drawing.Size(95, 26);
            this.button_delete.TabIndex = 188;
            this.button_delete.Text = "CANCEL";
            this.button_delete.UseVisualStyleBackColor = true;
            this.button_delete.Click += new System.EventHandler(this.button_delete_Click);
            // 
            // button_i5
            // 
            this.button_i5.BackColor = System.Drawing.Color.Black;
            this.button_i5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_i5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.button_i5.Location = new System.Drawing.Point(498, 25);
            this.button_i5.Name = "button_i5";
            this.button_i5.Size = new System.Drawing.Size(35, 33);
            this.button_i5.TabIndex = 87;
            this.button_i5.TabStop = false;
            this.button_i5.Click += new System.EventHandler(this.button_i5_Click);
            // 
            // button_i6
            // 
            this.button_i6.BackColor = System.Drawing.Color.Black;
            this.button_i6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_i6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.button_i6.Location = new System.Drawing.Point(590, 25);
            this.button_i6.Name = "button_i6";
            this.button_i6.Size = new System.Drawing.Size(35, 33);
            this.button_i6.TabIndex = 45;
            this.button_i6.TabStop = false;
            this.button_i6.Click += new System.EventHandler(this.button_i6_Click);
            // 
            // button_i4
            // 
            this.button_i4.BackColor = System.Drawing.Color.Black;
            this.button_i4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_i4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.button_i4.Location = new System.Drawing.Point(591, 25);
            this.button_i4.Name = "button_i4";
            this.button_i4.Size = new System.Drawing.Size(35, 33);
            this.button_i4.TabIndex = 82;
            this.button_i4.TabStop = false;
            this.button_i4.Click += new System.EventHandler(this.button_i4_Click);
            // 
            // button_i3
            // 
            this.button_i3.BackColor = System.Drawing.Color.Black;
            this.button_i3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_i3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.button_i3.Location = new System.Drawing.Point(136, 25);
            this.button_i3.Name = "button_i3";
            this.button_i3.Size = new System.Drawing.Size(35, 33);
            this.button_i3.TabIndex = 36;
            this.button_i3.TabStop = false;
            this.button_i3.Click += new System.EventHandler(this.button_i3_Click);
            // 
            // button_i2
            // 
            this.button_i2.BackColor = System.Drawing.Color.Black;
            this.button_i2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_i2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.button_i2.Location = new System.Drawing.Point(138, 27);
            this.button_i2.Name = "button_i2";
            this.button_i2.Size = new System.Drawing.Size(35, 33);
            this.button_i2.TabIndex = 89;
            this.button_i2.TabStop = false;
            this.button_i2.Click += new System.EventHandler(this.button_i2_Click);
            // 
            // button_i1
            // 
            this.button_i1.BackColor = System.Drawing.Color.Black;
            this.button_i1.BackgroundImage = global::ZALVOTRA.Properties.Resources.apply;
            this.button_i1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_i1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.button_i1.Location = new System.Drawing.Point(49, 25);
            this.button_i1.Name = "button_i1";
            this.button_i1.Size = new System.Drawing.Size(35, 33);
            this.button_i1.TabIndex = 30;
            this.button_i1.TabStop = false;
            this.button_i1.Click += new System.EventHandler(this.button_i1_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(592, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 27);
            this.label6.TabIndex = 121;
            this.label6.Text = "pic6";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(593, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 27);
            this.label5.TabIndex = 80;
            this.label5.Text = "pic5";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(594, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 27);
            this.label4.TabIndex = 113;
            this.label4.Text = "pic4";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(544, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 27);
            this.label3.TabIndex = 117;
            this.label3.Text = "pic3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(595, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 27);
            this.label2.TabIndex = 113;
            this.label2.Text = "pic2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 27);
            this.label1.TabIndex = 95;
            this.label1.Text = "pic1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // reportViewer2
            // 
            reportDataSource5.Name = "DataSet1";
            reportDataSource5.Value = this.testiniettoriBindingSource;
            reportDataSource6.Name = "DataSet2";
            reportDataSource6.Value = this.codificheBindingSource;
            reportDataSource7.Name = "DataSet3";
            reportDataSource7.Value = this.testpompeBindingSource;
            reportDataSource8.Name = "generale";
            reportDataSource8.Value = this.generaleBindingSource;
            this.reportViewer2.LocalReport.DataSources.Add(reportDataSource5);
            this.reportViewer2.LocalReport.DataSources.Add(reportDataSource6);
            this.reportViewer2.LocalReport.DataSources.Add(reportDataSource7);
            this.reportViewer2.LocalReport.DataSources.Add(reportDataSource8);
            this.reportViewer2.LocalReport.ReportEmbeddedResource = "ZALVOTRA.report_injtestrailres.rdlc";
            this.reportViewer2.Location = new System.Drawing.Point(6, 94);
            this.reportViewer2.Name = "reportViewer2";
            this.reportViewer2.ShowBackButton = false;
            this.reportViewer2.ShowContextMenu = false;
            this.reportViewer2.ShowCredentialPrompts = false;
            this.reportViewer2.ShowDocumentMapButton = false;
            this.reportViewer2.ShowFindControls = false;
            this.reportViewer2.ShowParameterPrompts = false;
            this.reportViewer2.ShowProgress = false;
            this.reportViewer2.ShowPromptAreaButton = false;
            this.reportViewer2.ShowZoomControl = false;
            this.reportViewer2.Size = new System.Drawing.Size(555, 105);
            this.reportViewer2.TabIndex = 1;
            this.reportViewer2.Print += new Microsoft.Reporting.WinForms.ReportPrintEventHandler(this.Reportviewer2_PreviewPrinted);
            // 
            // test_iniettoriTableAdapter
            // 
            this.test_iniettoriTableAdapter.ClearBeforeFill = true;
            // 
            // codificheTableAdapter
            // 
            this.codificheTableAdapter.ClearBeforeFill = true;
            // 
            // test_pompeTableAdapter
            // 
            this.test_pompeTableAdapter.ClearBeforeFill = true;
            // 
            // generaleTableAdapter
            // 
            this.generaleTableAdapter.ClearBeforeFill = true;
            // 
            // testiniettoriBindingSource1
            // 
            this.testiniettoriBindingSource1.DataMember = "test_iniettori";
            this.testiniettoriBindingSource1.DataSource = this.db_reportDataSet;
            // 
            // FormReports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(21F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(590, 247);
            this.Controls.Add(this.panel_main);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormReports";
            this.Text = "REPORTS";
            this.Load += new System.EventHandler(this.FormReports_Load);
            ((System.ComponentModel.ISupportInitialize)(this.testiniettoriBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.db_reportDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codificheBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testpompeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generaleBindingSource)).EndInit();
            this.panel_main.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_pompa.ResumeLayout(false);
            this.tabPage_inj.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.button_i5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.button_i1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testiniettoriBindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Parameters for the injector report in reportViewer2; parameters_pompa feeds the pump
        /// report in reportViewer1. refresh clears and rebuilds both on every call.
        /// </summary>
        public List<ReportParameter> parameters = new List<ReportParameter>();
        public List<ReportParameter> parameters_pompa = new List<ReportParameter>();

        /// <summary>
        /// Appends translated label parameters to both lists, so refresh must clear them first or
        /// duplicate names would build up across calls.
        /// </summary>
        private void SetLanguageParameters()
        {
            // Only FRA and PTG add labels; for any other value no label parameters are sent.
            // LABEL_03 goes only to the pump list, LABEL_08 to LABEL_12 only to the injector list,
            // and the rest go to both.
            switch (Form1.LINGUA)
            {
                case "FRA":
                    parameters_pompa.Add(new ReportParameter("LABEL_01", "LABEL_01_FRA"));
                    parameters_pompa.Add(new ReportParameter("LABEL_02", "LABEL_02_FRA"));
                    parameters_pompa.Add(new ReportParameter("LABEL_03", "LABEL_03_FRA"));
                    parameters_pompa.Add(new ReportParameter("LABEL_04", "LABEL_04_FRA"));
                    parameters_pompa.Add(new ReportParameter("LABEL_05", "LABEL_05_FRA"));
                    parameters_pompa.Add(new ReportParameter("LABEL_06", "LABEL_06_FRA"));
                    parameters_pompa.Add(new ReportParameter("LABEL_07", "LABEL_07_FRA"));
                    parameters.Add(new ReportParameter("LABEL_01", "LABEL_01_FRA"));
                    parameters.Add(new ReportParameter("LABEL_02", "LABEL_02_FRA"));
                    parameters.Add(new ReportParameter("LABEL_08", "LABEL_08_FRA"));
                    parameters.Add(new ReportParameter("LABEL_09", "LABEL_09_FRA"));
                    parameters.Add(new ReportParameter("LABEL_10", "LABEL_10_FRA"));
                    parameters.Add(new ReportParameter("LABEL_11", "LABEL_11_FRA"));
                    parameters.Add(new ReportParameter("LABEL_04", "LABEL_04_FRA"));
                    parameters.Add(new ReportParameter("LABEL_05", "LABEL_05_FRA"));
                    parameters.Add(new ReportParameter("LABEL_06", "LABEL_06_FRA"));
                    parameters.Add(new ReportParameter("LABEL_07", "LABEL_07_FRA"));
                    parameters.Add(new ReportParameter("LABEL_12", "LABEL_12_FRA"));
                    break;
                case "PTG":
                    parameters_pompa.Add(new ReportParameter("LABEL_01", "LABEL_01_PTG"));
                    parameters_pompa.Add(new ReportParameter("LABEL_02", "LABEL_02_PTG"));
                    parameters_pompa.Add(new ReportParameter("LABEL_03", "LABEL_03_PTG"));
                    parameters_pompa.Add(new ReportParameter("LABEL_04", "LABEL_04_PTG"));
                    parameters_pompa.Add(new ReportParameter("LABEL_05", "LABEL_05_PTG"));
                    parameters_pompa.Add(new ReportParameter("LABEL_06", "LABEL_06_PTG"));
                    parameters_pompa.Add(new ReportParameter("LABEL_07", "LABEL_07_PTG"));
                    parameters.Add(new ReportParameter("LABEL_01", "LABEL_01_PTG"));
                    parameters.Add(new ReportParameter("LABEL_02", "LABEL_02_PTG"));
                    parameters.Add(new ReportParameter("LABEL_08", "LABEL_08_PTG"));
                    parameters.Add(new ReportParameter("LABEL_09", "LABEL_09_PTG"));
                    parameters.Add(new ReportParameter("LABEL_10", "LABEL_10_PTG"));
                    parameters.Add(new ReportParameter("LABEL_11", "LABEL_11_PTG"));
                    parameters.Add(new ReportParameter("LABEL_04", "LABEL_04_PTG"));
                    parameters.Add(new ReportParameter("LABEL_05", "LABEL_05_PTG"));
                    parameters.Add(new ReportParameter("LABEL_06", "LABEL_06_PTG"));
                    parameters.Add(new ReportParameter("LABEL_07", "LABEL_07_PTG"));
                    parameters.Add(new ReportParameter("LABEL_12", "LABEL_12_PTG"));
                    break;
            }
        }

        public void refresh()
        {
            // Both lists are emptied first because every path into this method reuses them, and
            // SetLanguageParameters appends rather than replaces.
            parameters.Clear();
            parameters_pompa.Clear();

            reportViewer1.ZoomMode = ZoomMode.PageWidth;
            // Report definitions are read from .rdlc files in the application's startup folder, so
            // those files must ship next to the executable.
            reportViewer1.LocalReport.ReportPath = Application.StartupPath + "\\report_pump.rdlc";
            reportViewer2.ZoomMode = ZoomMode.PageWidth;
            reportViewer2.LocalReport.ReportPath = Application.StartupPath + "\\report_injtestrailres.rdlc";

            // Each adapter has ClearBeforeFill set, so each call replaces the table's rows instead
            // of appending to what FormReports_Load or an earlier refresh loaded.
            generaleTableAdapter.Fill(db_reportDataSet.generale);
            test_pompeTableAdapter.Fill(db_reportDataSet.test_pompe);
            codificheTableAdapter.Fill(db_reportDataSet.codifiche);
            test_iniettoriTableAdapter.Fill(db_reportDataSet.test_iniettori);

            parameters.Add(new ReportParameter("POSITION", POSIZIONE_INJ.ToString()));

            // Starts as a single space and is reused below as the DATE value for both reports;
            // with no expired ticket both reports get DATE equal to " ".
            string intestazione = " ";

            if (Form1.TicketExpired)
                intestazione += Form1.ticket_exp_warn;

            // Unless F3_DISABLED is set, the pump's N2 is also appended to the injector header,
            // before the space and warning text held in intestazione.
            if (!Form1.F3_DISABLED)
                parameters.Add(new ReportParameter("INTESTAZIONE", Form1.datiiniettore[POSIZIONE_INJ].Manufacturer + " " + Form1.datiiniettore[POSIZIONE_INJ].InjectorCode + Form1.datiiniettore[POSIZIONE_INJ].estensione_parametro + " "+ Form1.datiiniettore[POSIZIONE_INJ].N2 + " " + Form1.datipompa.N2 + intestazione));
            else
                parameters.Add(new ReportParameter("INTESTAZIONE", Form1.datiiniettore[POSIZIONE_INJ].Manufacturer + " " + Form1.datiiniettore[POSIZIONE_INJ].InjectorCode + Form1.datiiniettore[POSIZIONE_INJ].estensione_parametro + " "+ Form1.datiiniettore[POSIZIONE_INJ].N2 + intestazione));

            parameters.Add(new ReportParameter("OLD_INJECTOR_CODE", Form1.datiiniettore[POSIZIONE_INJ].OLD_CODICE));

            parameters.Add(new ReportParameter("HW_CODE", Form1.datiiniettore[POSIZIONE_INJ].CODICE));
            parameters.Add(new ReportParameter("VERSION", Form1.datiiniettore[POSIZIONE_INJ].Release));
            // The null check comes first in the && chain, so ToUpper is never called on a null
            // Manufacturer. A response time is sent only for a CharsMap of "Verasonics" or a
            // manufacturer of "DELPHI" in any case; a measured value of 0 or below is sent as "".
            if (Form1.datiiniettore[POSIZIONE_INJ].Manufacturer != null
            && ((Form1.datiiniettore[POSIZIONE_INJ].CharsMap == "Verasonics")
                || (Form1.datiiniettore[POSIZIONE_INJ].Manufacturer.ToUpper() == "DELPHI")))
            {
                if (Form1.InjectorTestForm.TEMPO_RISPOSTA_RILEVATO[POSIZIONE_INJ] > 0)
                    parameters.Add(new ReportParameter("RESPONSE_TIME", Form1.InjectorTestForm.TEMPO_RISPOSTA_RILEVATO[POSIZIONE_INJ].ToString()));
                else
                    parameters.Add(new ReportParameter("RESPONSE_TIME", ""));
            }
            else
                parameters.Add(new ReportParameter("RESPONSE_TIME", ""));

            parameters.Add(new ReportParameter("SERIAL_NUMBER", Form1.datiiniettore[POSIZIONE_INJ].SN));

            // HEADER and DATE carry the same values in both lists; PUMPINTESTAZIONE joins the
            // pump's N2 and date with a space.
            parameters.Add(new ReportParameter("HEADER", Form1.INTESTAZIONE));
            parameters_pompa.Add(new ReportParameter("HEADER", Form1.INTESTAZIONE));
            parameters.Add(new ReportParameter("DATE", intestazione));
            parameters_pompa.Add(new ReportParameter("DATE", intestazione));
            parameters_pompa.Add(new ReportParameter("PUMPINTESTAZIONE", Form1.datipompa.N2 + " " + Form1.datipompa.date));

            // Runs after the data parameters, so the language labels are added at the end of both
            // lists.
            SetLanguageParameters();

            reportViewer2.LocalReport.EnableExternalImages = true;
            // Parameters are set before RefreshReport so that rendering uses the values built
            // above for the current position.
            reportViewer2.LocalReport.SetParameters(parameters);

            reportViewer1.LocalReport.SetParameters(parameters_pompa);
            reportViewer1.RefreshReport();

            reportViewer2.RefreshReport();

            // All six position selectors are enabled after every refresh, whichever handler
            // started it.
            button_i1.Enabled = true;
            button_i2.Enabled = true;
            button_i3.Enabled = true;
            button_i4.Enabled = true;
            button_i5.Enabled = true;
            button_i6.Enabled = true;
        }
        
		/// <summary>
		/// InitializeComponent must run first, since every field used by the handlers is created
		/// there.
		/// </summary>
		public FormReports()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Initial load of the four tables; refresh loads them again each time a tab is entered.
        /// </summary>
        private void FormReports_Load(object sender, EventArgs e)
		{
		    this.generaleTableAdapter.Fill(this.db_reportDataSet.generale);

		    this.test_iniettoriTableAdapter.Fill(this.db_reportDataSet.test_iniettori);

		    this.codificheTableAdapter.Fill(this.db_reportDataSet.codifiche);

		    this.test_pompeTableAdapter.Fill(this.db_reportDataSet.test_pompe);
		}

		/// <summary>
		/// Entering either tab refreshes both reports, not just the one on that tab.
		/// </summary>
		private void tabPage_pompa_enter(object sender, EventArgs e)
		{
			refresh();
		}

		private void tabPage_inj_enter(object sender, EventArgs e)
		{
			refresh();
		}

	/// <summary>
	/// One-character string whose only character has code 2, used as the separator between
	/// Form1.SERIAL and the timestamp in the pump print handler.
	/// </summary>
	public string format = ((char)(2))+"";


        /// <summary>
        /// Passes the current position as text to the injector test form's delete method, then
        /// refreshes so the viewer stops showing the removed data.
        /// </summary>
        private void button_delete_Click(object sender, EventArgs e)
        {
            Form1.InjectorTestForm.cancella_report_singolo(POSIZIONE_INJ.ToString());
            refresh();
        }

        /// <summary>
        /// Wired to the CUSTOMERS buttons on the injector and pump tabs. Refreshes after the modal dialog
        /// closes so that any change made there is shown.
        /// </summary>
        private void button_clienti_Click(object sender, EventArgs e)
        {
            FormDaticliente f11 = new FormDaticliente();
            f11.ShowDialog();
            refresh();
        }


        /// <summary>
        /// Builds the serial, the separator and the print time; month and day are written without
        /// zero padding, and any exception is swallowed so it does not leave the Print event.
        /// </summary>
        private void Reportviewer1_PreviewPrinted(object sender, ReportPrintEventArgs e)
        {
            try
            {
                DateTime acquisition= System.DateTime.Now;
                string log = Form1.SERIAL+ format + acquisition.Year.ToString() + "/" + acquisition.Month.ToString() + "/" + acquisition.Day.ToString() + "," + acquisition.ToShortTimeString();
            }
            catch
            {

            }
        }
		private void Reportviewer2_PreviewPrinted(object sender, ReportPrintEventArgs e)
        {

        }
        /// <summary>
        /// Selection pattern shared by all six picture boxes: only the clicked box keeps the apply
        /// image, POSIZIONE_INJ takes its number, and refresh rebuilds both reports for that
        /// injector before the injector viewer is set back to page-width zoom.
        /// </summary>
        private void button_i1_Click(object sender, EventArgs e)
        {
            button_i1.BackgroundImage = global::ZALVOTRA.Properties.Resources.apply;
            button_i2.BackgroundImage = null;
            button_i3.BackgroundImage = null;
            button_i4.BackgroundImage = null;
            button_i5.BackgroundImage = null;
            button_i6.BackgroundImage = null;
            parameters.Clear();
            POSIZIONE_INJ = 1;
            refresh();
            reportViewer2.ZoomMode = ZoomMode.PageWidth;
        }

        /// <summary>
        /// Same selection steps as button_i1_Click, for position 2.
        /// </summary>
        private void button_i2_Click(object sender, EventArgs e)
        {
            button_i1.BackgroundImage = null;
            button_i2.BackgroundImage = global::ZALVOTRA.Properties.Resources.apply;
            button_i3.BackgroundImage = null;
            button_i4.BackgroundImage = null;
            button_i5.BackgroundImage = null;
            button_i6.BackgroundImage = null;
            parameters.Clear();
            POSIZIONE_INJ = 2;
            refresh();
            reportViewer2.ZoomMode = ZoomMode.PageWidth;
        }

        /// <summary>
        /// Same selection steps, for position 3.
        /// </summary>
        private void button_i3_Click(object sender, EventArgs e)
        {
            button_i1.BackgroundImage = null;
            button_i2.BackgroundImage = null;
            button_i3.BackgroundImage = global::ZALVOTRA.Properties.Resources.apply;
            button_i4.BackgroundImage = null;
            button_i5.BackgroundImage = null;
            button_i6.BackgroundImage = null;
            parameters.Clear();
            POSIZIONE_INJ = 3;
            refresh();
            reportViewer2.ZoomMode = ZoomMode.PageWidth;
        }

        /// <summary>
        /// Same selection steps, for position 4.
        /// </summary>
        private void button_i4_Click(object sender, EventArgs e)
        {
            button_i1.BackgroundImage = null;
            button_i2.BackgroundImage = null;
            button_i3.BackgroundImage = null;
            button_i4.BackgroundImage = global::ZALVOTRA.Properties.Resources.apply;
            button_i5.BackgroundImage = null;
            button_i6.BackgroundImage = null;
            parameters.Clear();
            POSIZIONE_INJ = 4;
            refresh();
            reportViewer2.ZoomMode = ZoomMode.PageWidth;
        }

        /// <summary>
        /// Same selection steps, for position 5.
        /// </summary>
        private void button_i5_Click(object sender, EventArgs e)
        {
            button_i1.BackgroundImage = null;
            button_i2.BackgroundImage = null;
            button_i3.BackgroundImage = null;
            button_i4.BackgroundImage = null;
            button_i5.BackgroundImage = global::ZALVOTRA.Properties.Resources.apply;
            button_i6.BackgroundImage = null;
            parameters.Clear();
            POSIZIONE_INJ = 5;
            refresh();
            reportViewer2.ZoomMode = ZoomMode.PageWidth;
        }

        /// <summary>
        /// Same selection steps, for position 6, the highest position any selector sets.
        /// </summary>
        private void button_i6_Click(object sender, EventArgs e)
        {
            button_i1.BackgroundImage = null;
            button_i2.BackgroundImage = null;
            button_i3.BackgroundImage = null;
            button_i4.BackgroundImage = null;
            button_i5.BackgroundImage = null;
            button_i6.BackgroundImage = global::ZALVOTRA.Properties.Resources.apply;
            parameters.Clear();
            POSIZIONE_INJ = 6;
            refresh();
            reportViewer2.ZoomMode = ZoomMode.PageWidth;
        }

        /// <summary>
        /// Wired to the CANCEL button on the pump tab; it asks the pump test form to delete its
        /// report, then refreshes both viewers.
        /// </summary>
        private void button_delete2_Click(object sender, EventArgs e)
        {
            Form1.PumpTestForm.cancella_report();
            refresh();
        }

        /// <summary>
        /// Not wired to any control in this form. It opens FormDaticliente with the
        /// pump-report delete question in the current language. Any language not listed falls back
        /// to English. The dialog's answer is not read here; the reports are refreshed once it
        /// closes.
        /// </summary>
        private void button_delete_clienti_Click(object sender, EventArgs e)
        {
            FormDaticliente f11 = new FormDaticliente();
            
            switch (Form1.LINGUA)
            {
                case "ITA":
                    f11.label0.Text = "SEI SICURO DI VOLER ELIMINARE QUESTO REPORT POMPA ?";
                    f11.label1.Text = "SI";
                    f11.label2.Text = "NO";
                    f11.label3.Text = "OK";
                    break;
                case "ENG":
                    f11.label0.Text = "ARE YOU SURE TO DELETE THIS PUMP REPORT ?";
                    f11.label1.Text = "YES";
                    f11.label2.Text = "NO";
                    f11.label3.Text = "OK";
                    break;
                case "FRA":
                    f11.label0.Text = "ÊTES-VOUS SÛR DE VOULOIR SUPPRIMER CE RAPPORT DE PUMP ?";
                    f11.label1.Text = "OUI";
                    f11.label2.Text = "NON";
                    f11.label3.Text = "OK";
                    break;
                case "ESP":
                    f11.label0.Text = "¿ESTÁ SEGURO DE QUE DESEA ELIMINAR ESTE INFORME DE BOMBA ?";
                    f11.label1.Text = "SI";
                    f11.label2.Text = "NO";
                    f11.label3.Text = "OK";
                    break;
                case "PTG":
                    f11.label0.Text = "TEM A CERTEZA QUE DESEJA ELIMINAR O RELATÓRIO?";
                    f11.label1.Text = "SIM";
                    f11.label2.Text = "NÃO";
                    f11.label3.Text = "OK";
                    break;
                default:
                    f11.label0.Text = "ARE YOU SURE TO DELETE THIS PUMP REPORT ?";
                    f11.label1.Text = "YES";
                    f11.label2.Text = "NO";
                    f11.label3.Text = "OK";
                    break;
            }

            f11.ShowDialog();
            refresh();
        }
		}
}
