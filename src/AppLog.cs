/*
 * Sets up log4net in code and writes messages through it. EnsureLogFolder creates a "log" folder
 * under the application base directory and passes it to ConfigureFileLogger. ConfigureFileLogger
 * attaches one rolling file appender, built by CreateAppender, to the root logger and marks the
 * repository configured. LogInfo, LogError and LogDebug write through loggers named INFO, ERROR
 * and DEBUG. Those loggers get no appenders here, so their events reach the root appender only
 * through additivity, which SetLoggerAdditivity can switch off per logger name.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

using ZALVOTRA;

internal partial class AppLog
{
    public const string ProductName = "Zalvotra";

    /// <summary>
    /// Size in log4net's text form, parsed by MaximumFileSize; once the current file grows past it,
    /// the file rolls to a numbered backup.
    /// </summary>
    public const string MaxFileSizeText = "10MB";

    /// <summary>
    /// Number of size-rolled backups kept before the oldest is deleted.
    /// </summary>
    public const int MaxBackupFiles = 10;

    #region Variabili di tipo struttura

    /// <summary>
    /// Each property only reads and writes one backing field, with no checks, and the property and
    /// field names differ (Compress stores LogShowInConsole, MaxSize stores LogColumn).
    /// </summary>
    public struct LogOptions
    {
        private string LogType;

        private bool LogFileStatus;

        private object LogValue;

        private bool LogSimAtv;
     
        private bool LogShowInConsole;
     
        private string LogPath;
     
        private int LogColumn;

        public string Title
        {
            get
            {
                return this.LogType;
            }
            set
            {
                this.LogType = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.LogFileStatus;
            }
            set
            {
                this.LogFileStatus = value;
            }
        }

        public object Payload
        {
            get
            {
                return this.LogValue;
            }
            set
            {
                this.LogValue = value;
            }
        }
    
        public bool Verbose
        {
            get
            {
                return this.LogSimAtv;
            }
            set
            {
                this.LogSimAtv = value;
            }
        }

        public bool Compress
        {
            get
            {
                return this.LogShowInConsole;
            }
            set
            {
                this.LogShowInConsole = value;
            }
        }
   
        public string Directory
        {
            get
            {
                return this.LogPath;
            }
            set
            {
                this.LogPath = value;
            }
        }

        public int MaxSize
        {
            get
            {
                return this.LogColumn;
            }
            set
            {
                this.LogColumn = value;
            }
        }
    }
    #endregion Variabili di tipo struttura

    #region Metodi privati statici

    private static IAppender CreateAppender(string sInstance, string sPath, AppenderType AppenderType, bool bIncludeLocation, bool bIncludeDate, string sBackupMaxFileSize, int iBackupsMaxFiles)
    {
        //Appender di tipo RollingFileAppender()
        //- File appender.
        //- Appends log events to files that rotate when they reach a size
        //  or a date (e.g., daily)
        RollingFileAppender rollingFileAppender = new RollingFileAppender();

        // Instance "Alpha" with DEBUG gives the appender name "Alpha_DEBUG".
        rollingFileAppender.Name = string.Format("{0}_{1}", sInstance, AppenderType.ToString());

        // The backslash is hard-coded, so "C:\app\log" with instance "Alpha" gives
        // "C:\app\log\Zalvotra_Alpha_.log".
        rollingFileAppender.File = string.Format("{0}\\Zalvotra_{1}.log", sPath, string.Concat(sInstance, "_"));

        rollingFileAppender.DatePattern = "yyyy-MM-dd";

        rollingFileAppender.Encoding = System.Text.Encoding.UTF8;

        // Composite rolls both when the date changes and when MaximumFileSize is passed; the size
        // backups within one date are limited by MaxSizeRollBackups.
        rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;

        rollingFileAppender.MaxSizeRollBackups = iBackupsMaxFiles;

        rollingFileAppender.MaximumFileSize = sBackupMaxFileSize;

        // With a non-static name, log4net appends the current date in the DatePattern form to the
        // file name, so each day writes a new file.
        rollingFileAppender.StaticLogFileName = false;

        rollingFileAppender.AppendToFile = true;

        // ALERT maps to Fatal, so that appender passes only Fatal events; a type that matches no
        // branch keeps the default threshold, which lets every level through.
        if (AppenderType == AppenderType.INFO)
        {
            rollingFileAppender.Threshold = Level.Info;
        }
        else if (AppenderType == AppenderType.DEBUG)
        {
            rollingFileAppender.Threshold = Level.Debug;
        }
        else if (AppenderType == AppenderType.WARNING)
        {
            rollingFileAppender.Threshold = Level.Warn;
        }
        else if (AppenderType == AppenderType.ALERT)
        {
            rollingFileAppender.Threshold = Level.Fatal;
        }
        else if (AppenderType == AppenderType.ERROR)
        {
            rollingFileAppender.Threshold = Level.Error;
        }

        PatternLayout patternLayout = new PatternLayout();

        // Fields are separated by semicolons; with the date only, the pattern becomes
        // "%thread;%level;%logger;%date;%message%newline". %location makes log4net inspect the
        // call stack for each event.
        string printIconFileLogMessage = "%thread;%level;%logger;";
        if (bIncludeDate)
        {
            printIconFileLogMessage += "%date;";
        }
        if (bIncludeLocation)
        {
            printIconFileLogMessage += "%location;";
        }
        printIconFileLogMessage += "%message%newline";

        patternLayout.ConversionPattern = printIconFileLogMessage;
        // ActivateOptions has to run after the properties are set, and the layout must be active
        // before it is handed to the appender, which is activated last.
        patternLayout.ActivateOptions();

        rollingFileAppender.Layout = patternLayout;
        rollingFileAppender.ActivateOptions();

        return rollingFileAppender;
    }
    #endregion Metodi privati statici

    #region Metodi pubblici statici

    /// <summary>
    /// The casts assume the repository is log4net's default Hierarchy. Setting false keeps that
    /// logger's events away from the root appender, so they are not written anywhere.
    /// </summary>
    public static void SetLoggerAdditivity(bool AdditivitySetting, string sName)
    {
        ((Logger)((Hierarchy)LogManager.GetRepository()).GetLogger(sName)).Additivity = AdditivitySetting;
    }

    public static void EnsureLogFolder(string sInstance)
    {
        // BaseDirectory normally ends with a separator, so "C:\app\" becomes "C:\app\log".
        string text = string.Concat(AppDomain.CurrentDomain.BaseDirectory, "log");

        // Does nothing if the folder already exists.
        Directory.CreateDirectory(text);

        ConfigureFileLogger(sInstance, text, true);
    }

    /// <summary>
    /// Sends every logger of the repository to one rolling log file "Zalvotra_{sInstance}_.log"
    /// in sPath, from Debug level up.
    /// </summary>
    public static void ConfigureFileLogger(string sInstance, string sPath, bool bIncludeDate)
    {
        Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
        // Debug threshold and no location, so every event from Debug up is written, with the date
        // included when asked.
        hierarchy.Root.AddAppender(CreateAppender(sInstance, sPath, AppenderType.DEBUG, false, bIncludeDate, MaxFileSizeText, MaxBackupFiles));
        // Marks the repository as configured so log4net treats it as set up without a config file.
        hierarchy.Configured = true;
    }
    #endregion Metodi pubblici statici

    #region Utilities - Accesso al Log

    public static void LogInfo(string sMessage)
    {
        // The logger name also fills the %logger field, so a line reads "thread;INFO;INFO;...".
        ILog log = LogManager.GetLogger("INFO");
        log.Info(sMessage);
    }

    public static void LogError(string sMessage)
    {
        ILog log = LogManager.GetLogger("ERROR");
        log.Error(sMessage);
    }

    public static void LogDebug(string sMessage)
    {
        ILog log = LogManager.GetLogger("DEBUG");
        log.Debug(sMessage);
    }
    #endregion Utilities - Accesso al Log    
}
