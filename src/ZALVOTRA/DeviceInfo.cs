using System;
using Microsoft.Win32;

namespace ZALVOTRA
{
    /// <summary>
    /// Device values kept in the registry beside the program's other values (HKCU\Software\DENSO).
    /// A value that is not stored there gives the default written below.
    /// </summary>
    public static class DeviceInfo
    {
        private static object Get(string name, object defaultValue)
        {
            return Registry.GetValue(@"HKEY_CURRENT_USER\Software\DENSO", name, defaultValue) ?? defaultValue;
        }

        public static string GetPumpRpoValue() { return Convert.ToString(Get("PUMP_RPO_VALUE", "")); }

        public static string GetPumpRpoValueOff() { return Convert.ToString(Get("PUMP_RPO_VALUE_OFF", "")); }

        public static string GetPumpDataFile() { return Convert.ToString(Get("PUMP_DATA_FILE", "")); }

        public static int GetTriggerRt() { return Convert.ToInt32(Get("TRIGGER_RT", 0)); }

        public static int GetResponseTimeOffset() { return Convert.ToInt32(Get("RESPONSE_TIME_OFFSET", 0)); }

        // 100 is the length Form1 gives the response-time buffer before this is read.
        public static int GetResponseBufferLength() { return Convert.ToInt32(Get("RESPONSE_BUFFER_LENGTH", 100)); }

        public static bool IsDetailLogEnabled() { return Convert.ToInt32(Get("DETAIL_LOG", 0)) != 0; }

        public static int GetLogMode() { return Convert.ToInt32(Get("LOG_MODE", 0)); }

        // Dump cleanup: files matching the pattern older than the retention days are deleted (in
        // subfolders too when IsDumpDeleteStored), then older ones until the folder fits the limit.
        public static bool IsDumpDeleteStored() { return Convert.ToInt32(Get("DUMP_DELETE_RECURSIVE", 0)) != 0; }

        public static int GetDumpRetentionDays() { return Convert.ToInt32(Get("DUMP_RETENTION_DAYS", 30)); }

        public static string GetDumpDeleteRegistryValue() { return Convert.ToString(Get("DUMP_DELETE_PATTERN", "*")); }

        public static double GetDumpSizeLimit() { return Convert.ToDouble(Get("DUMP_SIZE_LIMIT", double.MaxValue)); }
    }
}
