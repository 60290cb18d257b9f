/*
 * Adds up the byte lengths of the files in a folder and, when recursive is true, of every
 * subfolder below it by calling itself once per subfolder.
 */
using System.IO;
using log4net;

internal class DirectorySizer
{
    public static double ComputeDirectorySize(DirectoryInfo parentDirectory, bool recursive)
    {
        // Add file sizes.
        FileInfo[] fis = parentDirectory.GetFiles();
        // Sizes are summed into a double, so an empty folder returns 0.
        double size = 0;
        for (int i = 0; i < fis.Length; i++)
        {
            FileInfo fi = fis[i];
            size += fi.Length;
        }
        // Add subdirectory sizes.

        if (recursive == true)
        {
            DirectoryInfo[] dis = parentDirectory.GetDirectories();
            for (int i = 0; i < dis.Length; i++)
            {
                DirectoryInfo di = dis[i];
                size += ComputeDirectorySize(di, true);
            }
        }
        return size;
    }

    
}
