// Stand-in for Windows Management Instrumentation (System.Management), which Mono does not implement (its
// searchers throw NotImplementedException). Only the members the program calls. The classes Linux can tell
// are answered from this machine: disks from /sys/block, network adapters from /sys/class/net, the system
// from /etc/os-release. A class it can't tell (Win32_Processor: Linux shows no processor ID) fails as a
// missing WMI provider does. Property names are case-insensitive, as in WMI; an unknown one reads null.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection
    {
        readonly Dictionary<string, object> values;

        internal PropertyDataCollection(Dictionary<string, object> values) { this.values = values; }

        public PropertyData this[string propertyName]
        {
            get { object v; values.TryGetValue(propertyName, out v); return new PropertyData { Value = v }; }
        }
    }

    public class ManagementObject
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get { object v; values.TryGetValue(propertyName, out v); return v; }
            internal set { values[propertyName] = value; }
        }

        public PropertyDataCollection Properties { get { return new PropertyDataCollection(values); } }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        internal readonly List<ManagementObject> items = new List<ManagementObject>();

        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        internal static ManagementObjectCollection Of(string className)
        {
            var result = new ManagementObjectCollection();
            switch (className.ToLowerInvariant())
            {
                case "win32_diskdrive":
                case "win32_physicalmedia":
                    foreach (var disk in Directory.Exists("/sys/block") ? Directory.GetDirectories("/sys/block") : new string[0])
                    {
                        var device = Path.Combine(disk, "device");
                        if (!Directory.Exists(device)) continue;
                        var mo = new ManagementObject();
                        mo["Model"] = Read(Path.Combine(device, "model")) ?? Read(Path.Combine(device, "vendor")) ?? Path.GetFileName(disk);
                        mo["InterfaceType"] = Bus(disk);
                        mo["SerialNumber"] = Read(Path.Combine(device, "serial"));
                        result.items.Add(mo);
                    }
                    break;
                case "win32_networkadapter":
                case "win32_networkadapterconfiguration":
                    foreach (var net in Directory.Exists("/sys/class/net") ? Directory.GetDirectories("/sys/class/net").OrderBy(n => n) : Enumerable.Empty<string>())
                    {
                        // The loopback is no network adapter to WMI
                        if (Path.GetFileName(net) == "lo") continue;
                        var mo = new ManagementObject();
                        mo["Name"] = mo["NetConnectionID"] = Path.GetFileName(net);
                        var mac = Read(Path.Combine(net, "address"));
                        mo["MACAddress"] = mac == null ? null : mac.ToUpperInvariant();
                        result.items.Add(mo);
                    }
                    break;
                case "win32_operatingsystem":
                    var name = File.Exists("/etc/os-release") ? File.ReadAllLines("/etc/os-release").FirstOrDefault(l => l.StartsWith("PRETTY_NAME=")) : null;
                    var os = new ManagementObject();
                    os["Caption"] = name == null ? Environment.OSVersion.ToString() : name.Substring(12).Trim('"');
                    result.items.Add(os);
                    break;
                default:
                    throw new NotSupportedException("No WMI provider for " + className + " on this machine.");
            }
            return result;
        }

        static string Read(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        // The disk's bus as udev recorded it (ID_BUS=usb, ata, scsi ...), SCSI where udev says nothing
        static string Bus(string disk)
        {
            var udev = "/run/udev/data/b" + Read(Path.Combine(disk, "dev"));
            var line = File.Exists(udev) ? File.ReadAllLines(udev).FirstOrDefault(l => l.StartsWith("E:ID_BUS=")) : null;
            return line == null ? "SCSI" : line.Substring(9).ToUpperInvariant();
        }
    }

    public class ManagementClass
    {
        readonly string path;

        public ManagementClass(string path) { this.path = path; }

        public ManagementObjectCollection GetInstances() { return ManagementObjectCollection.Of(path); }
    }

    public class ManagementObjectSearcher
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString) { query = queryString; }

        public ManagementObjectCollection Get()
        {
            return ManagementObjectCollection.Of(Regex.Match(query, @"from\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value);
        }
    }
}
