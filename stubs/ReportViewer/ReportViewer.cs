// Stand-in for Microsoft ReportViewer (Microsoft.Reporting.WinForms), a report renderer that can't
// be had here and is not rebuilt. Only what src/ZALVOTRA/FormReports.cs calls. A plain control that
// lists, on RefreshReport, which report it was given, its parameters and the rows of its data
// sources; its Print button raises the Print event before printing that listing (on a machine with no
// printer the listing says so).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum ZoomMode { PageWidth }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class LocalReport
    {
        internal readonly Dictionary<string, string> Parameters = new Dictionary<string, string>();

        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
        public bool EnableExternalImages { get; set; }
        public string ReportEmbeddedResource { get; set; }
        public string ReportPath { get; set; }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter p in parameters)
                Parameters[p.Name] = p.Value;
        }
    }

    public class ReportPrintEventArgs : CancelEventArgs
    {
    }

    public delegate void ReportPrintEventHandler(object sender, ReportPrintEventArgs e);

    public class ReportViewer : UserControl
    {
        private readonly TextBox listing = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
        private readonly Button printButton = new Button { Text = "Print", Dock = DockStyle.Top };

        public ReportViewer()
        {
            printButton.Click += (s, e) => PrintReport();
            Controls.Add(listing);
            Controls.Add(printButton);
        }

        public event ReportPrintEventHandler Print;

        public LocalReport LocalReport { get; } = new LocalReport();
        public ZoomMode ZoomMode { get; set; }
        public bool ShowBackButton { get; set; }
        public bool ShowContextMenu { get; set; }
        public bool ShowCredentialPrompts { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowFindControls { get; set; }
        public bool ShowParameterPrompts { get; set; }
        public bool ShowProgress { get; set; }
        public bool ShowPromptAreaButton { get; set; }
        public bool ShowStopButton { get; set; }
        public bool ShowZoomControl { get; set; }

        public void RefreshReport()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Report: " + (LocalReport.ReportPath ?? LocalReport.ReportEmbeddedResource));
            foreach (KeyValuePair<string, string> p in LocalReport.Parameters)
                text.AppendLine(p.Key + " = " + p.Value);
            foreach (ReportDataSource source in LocalReport.DataSources)
            {
                text.AppendLine("[" + source.Name + "]");
                if (source.Value is IEnumerable)
                    foreach (object row in (IEnumerable)source.Value)
                        text.AppendLine(row is DataRowView ? string.Join(" | ", ((DataRowView)row).Row.ItemArray) : Convert.ToString(row));
            }
            listing.Text = text.ToString();
        }

        // As the viewer's print button: Print is raised first and may cancel the printing.
        private void PrintReport()
        {
            ReportPrintEventArgs e = new ReportPrintEventArgs();
            if (Print != null)
                Print(this, e);
            if (e.Cancel)
                return;
            PrintDocument document = new PrintDocument();
            document.PrintPage += (s, p) => p.Graphics.DrawString(listing.Text, Font, Brushes.Black, p.MarginBounds);
            try
            {
                document.Print();
            }
            catch (InvalidPrinterException ex)
            {
                // as the viewer's print dialog tells it: no printer, nothing printed
                listing.AppendText(Environment.NewLine + ex.Message);
            }
        }
    }
}
