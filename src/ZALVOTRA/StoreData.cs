using System;
using db = Db4objects.Db4o;
using System.Collections.Generic;
using System.IO;

namespace ZALVOTRA
{
    /// <summary>
    /// Every method opens the database file, does its work and closes it again. No container stays
    /// open between calls.
    /// </summary>
    class StoreData
    {
        public Report currReport;
        /// <summary>
        /// Resolved against the executable's folder, not the current working directory.
        /// </summary>
        public static readonly string path_db = AppDomain.CurrentDomain.BaseDirectory + StringTable.GetString(91156);
        /// <summary>
        /// Keeps one stored Identity by removing the first existing one before storing the new
        /// data.
        /// </summary>
        public void UpdateIdentity(Identity data)
        {
            db.IObjectContainer con = db.Db4oFactory.OpenFile(path_db);
            try
            {
                db::IObjectSet res = con.QueryByExample(typeof(Identity));
                if (res.Count == 0)
                {
                    con.Store(data);
                }
                else if (res.Count >= 1)
                {
                    Identity dataId = (Identity)res.Next();
                    con.Delete(dataId);
                    // The delete is committed before the replacement is stored. Close in finally
                    // commits the store.
                    con.Commit();
                    con.Store(data);
                }
            }
            catch (Exception exception)
            {
                string str = exception.Message;
                // Gives the logged error a fixed text when the exception carries no message.
                if (str == null)
                {
                    str = StringTable.GetString(38071);
                }

                Form1.PrintLogError(str);
            }
            finally
            {
                // Runs even after a failure, so the file is released for the next call.
                con.Close();
            }
        }

        public void AddOnDB(Report data)
        {
            db.IObjectContainer con = db.Db4oFactory.OpenFile(path_db);
            try
            {
                con.Store(data);
            }
            catch (Exception exception)
            {
                string str = exception.Message;
                if (str == null)
                {
                    str = StringTable.GetString(38071);
                }

                Form1.PrintLogError(str);
            }
            finally
            {
                con.Close();
            }
        }

        public List<Report> GetReportItem()
        {
            List<Report> reports = new List<Report>();
            // A missing file yields an empty list without creating the database.
            if (File.Exists(path_db))
            {
                db.IObjectContainer con = db.Db4oFactory.OpenFile(path_db);
                try
                {
                    // Errors while reading are ignored, so the caller may receive only the reports
                    // read before the failure.
                    foreach (Report report in con.QueryByExample(typeof(Report)))
                        reports.Add(report);
                }

                catch (Exception)
                {
                }
                finally
                {
                    con.Close();
                }
            }

            return reports;
        }

        public bool DataOnDB()
        {
            bool res = false;
            if (File.Exists(path_db))
            {
                db::IObjectContainer con = db.Db4oFactory.OpenFile(path_db);
                db::IObjectSet set = con.QueryByExample(typeof(Report));
                try
                {
                    // Stops at the first report found. Only whether one exists matters, not how
                    // many.
                    foreach (Report rep in set)
                    {
                        res = true;
                        break;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    con.Close();
                }
            }

            return res;
        }

        public void DeleteDatabase()
        {
            DirectoryInfo info = new DirectoryInfo(path_db);
            FileInfo[] infoArray = info.GetFiles();
            for (int i = 0; i < infoArray.Length; i++)
            {
                FileInfo info2 = infoArray[i];
                info2.Delete();
            }
        }

        /// <summary>
        /// Removes every stored Report and leaves the Identity in place. Failures are ignored.
        /// </summary>
        public void DeleteItems()
        {
            db.IObjectContainer con = db.Db4oFactory.OpenFile(path_db);
            try
            {
                foreach (Report rep in con.QueryByExample(typeof(Report)))
                {
                    con.Delete(rep);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                con.Close();
            }
        }
    }
}
