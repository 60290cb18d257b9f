// Support classes, through the program's own classes: calibration table, purge of old files,
// folder size, compression and the file logger.
using System;
using System.IO;
using System.Linq;
using log4net;
using Xunit;
using ZALVOTRA;

public class SupportTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "zalvotra_support_" + Guid.NewGuid().ToString("N"));

    public SupportTests() { Directory.CreateDirectory(dir); }

    public void Dispose() { Directory.Delete(dir, true); }

    string MakeFile(string name, int bytes)
    {
        string path = Path.Combine(dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, new byte[bytes]);
        return path;
    }

    [Fact]
    public void CalibrationTableInterpolatesTheLoadedPointsAndNeverGoesBelowZero()
    {
        string path = Path.Combine(dir, "table.xml");
        File.WriteAllText(path, "<ArrayOfCalibrationPoint>"
            + "<CalibrationPoint><Measured>20</Measured><Programmed>40</Programmed></CalibrationPoint>"
            + "<CalibrationPoint><Measured>10</Measured><Programmed>20</Programmed></CalibrationPoint>"
            + "</ArrayOfCalibrationPoint>");
        var table = new CalibrationTable();
        table.LoadTable(new FileInfo(path));

        Assert.Equal(30, table.Execute(15), 6);
        Assert.Equal(40, table.Execute(20), 6);
        Assert.Equal(50, table.Execute(25), 6);
        Assert.Equal(0, table.Execute(-5), 6);
    }

    [Fact]
    public void FilePurgerDeletesOnlyFilesOlderThanTheCutOff()
    {
        string oldFile = MakeFile("old.dmp", 1), newFile = MakeFile("new.dmp", 1);
        File.SetLastWriteTime(oldFile, DateTime.Now.AddDays(-10));

        FilePurger.PurgeOldFiles(dir, 5.0, "*.dmp", false);

        Assert.False(File.Exists(oldFile));
        Assert.True(File.Exists(newFile));
    }

    [Fact]
    public void DirectorySizerSumsTheFilesWithAndWithoutSubfolders()
    {
        MakeFile("a.bin", 10);
        MakeFile(Path.Combine("sub", "b.bin"), 5);

        Assert.Equal(10, DirectorySizer.ComputeDirectorySize(new DirectoryInfo(dir), false));
        Assert.Equal(15, DirectorySizer.ComputeDirectorySize(new DirectoryInfo(dir), true));
    }

    [Fact]
    public void RpoListGivenBackKeepsItsPoints()
    {
        var rpo = new ManagRpoData();
        rpo.AddPoint(10, 20);
        rpo.SetList(rpo.GetList());
        Assert.Single(rpo.GetList());
    }

    [Fact]
    public void CompressedDataComesBackUnchanged()
    {
        byte[] data = Enumerable.Range(0, 1000).Select(i => (byte)(i % 7)).ToArray();

        Assert.Equal(data, Comp.MyDecompress(Comp.Mydeshrink(Comp.Myshrink(Comp.MyCompress(data)))));
        Assert.Equal("bench report", "bench report".CompressToBase64().DecompressFromBase64());
    }

    [Fact]
    public void ConfiguredFileLoggerWritesTheMessageToItsFile()
    {
        string instance = Guid.NewGuid().ToString("N");
        AppLog.ConfigureFileLogger(instance, dir, true);
        LogManager.GetLogger("Loggino").Info("injector test started");
        LogManager.GetRepository().ResetConfiguration();

        // The log path is written with a backslash: without MONO_IOMAP the file lands beside the folder.
        string log = Directory.GetFiles(dir).Concat(Directory.GetFiles(Path.GetTempPath()))
            .Single(f => Path.GetFileName(f).Contains("Zalvotra_" + instance));
        string text = File.ReadAllText(log);
        File.Delete(log);
        Assert.Contains("injector test started", text);
    }
}
