using System.Data;
using System.Data.OleDb;

namespace ZALVOTRA
{
    /// <summary>
    /// The report tables of db_report.accdb; their columns come from the database when filled.
    /// </summary>
    public class db_reportDataSet : DataSet
    {
        public readonly DataTable generale, test_pompe, codifiche, test_iniettori;

        public db_reportDataSet()
        {
            generale = Tables.Add("generale");
            test_pompe = Tables.Add("test_pompe");
            codifiche = Tables.Add("codifiche");
            test_iniettori = Tables.Add("test_iniettori");
        }
    }
}

namespace ZALVOTRA.db_reportDataSetTableAdapters
{
    /// <summary>
    /// Fills a report table with the rows of the database table of the same name
    /// (Settings.db_reportConnectionString).
    /// </summary>
    public class ReportTableAdapter
    {
        public bool ClearBeforeFill;

        public int Fill(DataTable dataTable)
        {
            if (ClearBeforeFill)
            {
                dataTable.Clear();
            }
            using (OleDbConnection connection = new OleDbConnection(Properties.Settings.Default.db_reportConnectionString))
            {
                connection.Open();
                using (IDataReader reader = new OleDbCommand("SELECT * FROM [" + dataTable.TableName + "]", connection).ExecuteReader())
                {
                    dataTable.Load(reader);
                }
                return dataTable.Rows.Count;
            }
        }
    }

    public class generaleTableAdapter : ReportTableAdapter { }

    public class test_pompeTableAdapter : ReportTableAdapter { }

    public class codificheTableAdapter : ReportTableAdapter { }

    public class test_iniettoriTableAdapter : ReportTableAdapter { }
}
