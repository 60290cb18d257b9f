/*
 * Deletes files last written before a cutoff, in one folder or its whole subtree, and logs each
 * deleted path through a named log4net logger. The days overload turns a day count into a cutoff
 * date and hands it to the date overload. The pattern overload also filters files by a name
 * pattern. Each deletion increases one shared static counter.
 */
using System;
using System.IO;
using log4net;

internal class FilePurger
{
    /// <summary>
    /// Running count of deleted files, shared by all overloads and calls; nothing in this class
    /// resets it, so a logged count includes earlier runs.
    /// </summary>
    private static double filecnt;  

    public static void PurgeOldFiles(string path, double days, bool isrecursive)
    {
        //using daysback number
        ILog log = LogManager.GetLogger("ZALVOTRATRACE.LOG");
        log.Info(string.Format("removeData {0}: start days back {0}", days));

        // The cutoff is now minus days; e.g. days = 7 deletes files last written more than seven
        // days before this call.
        PurgeOldFiles(path, DateTime.Now.AddDays(-days), isrecursive);

        log.Info(string.Format("removeData {0}: end  cnt=", filecnt));
       
    }

    /// <summary>
    /// Remove all files last written before targetDay, at the root of path or in any subtree rooted at path.
    /// If isRecursive is false, just remove files in the root path.
    /// </summary>
    public static void PurgeOldFiles(string path, DateTime targetDay, bool isrecursive)
    {
        ILog log ;
        DirectoryInfo parentDirectory = new DirectoryInfo(path);

        FileInfo[] fis = parentDirectory.GetFiles();
        for (int i = 0; i < fis.Length; i++)
        {
            FileInfo fi = fis[i];
            if (fi.LastWriteTime < targetDay)
            {
                log = LogManager.GetLogger("ZALVOTRATRACE.LOG");
                log.Info(string.Format("removeData {0}:", fi.FullName));
                {
                    // The read-only flag is cleared first because FileInfo.Delete throws on a
                    // read-only file.
                    fi.IsReadOnly = false;
                    fi.Delete();
                    filecnt += 1;
                }
            }

        }

     
        if (isrecursive == true)
        {
            DirectoryInfo[] dis = parentDirectory.GetDirectories();
            for (int i = 0; i < dis.Length; i++)
                PurgeOldFiles(dis[i].FullName, targetDay, isrecursive); // is recursion here!!
        }
    }
    
    
    
    
    
    
    
    public static void PurgeOldFiles(string path, double days, string searchPattern, bool isrecursive)

    {
        ILog log = LogManager.GetLogger("ZALVOTRATRACE.LOG");

        DirectoryInfo parentDirectory = new DirectoryInfo(path);
        DateTime targetDay = DateTime.Now.AddDays(-days);
        FileInfo[] fis = parentDirectory.GetFiles(searchPattern);
        for (int i = 0; i < fis.Length; i++)
        {
            FileInfo fi = fis[i];
            if (fi.LastWriteTime < targetDay)
            {
                log.Info(string.Format("removeData {0}:", fi.FullName));
                {
                    fi.IsReadOnly = false;
                    fi.Delete();
                    filecnt += 1;
                }
                
            }
        }
        if (isrecursive == true)
        {
            DirectoryInfo[] dis = parentDirectory.GetDirectories();
            // Passes days rather than a date, so each subfolder recomputes its cutoff from the
            // current time, unlike the date overload, which keeps one cutoff for the whole tree.
            for (int i = 0; i < dis.Length; i++)
                PurgeOldFiles(dis[i].FullName, days, searchPattern, isrecursive);
        }
    
    }

   
}
