using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace ZALVOTRA
{
    /// <summary>
    /// XML (de)serialisation of the program's records, parameter values and the network date.
    /// </summary>
    public static class Util
    {
        public static object DeserializeObject<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
                return new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static string SerializeObject(object data)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(data.GetType()).Serialize(writer, data);
                return writer.ToString();
            }
        }

        public static object DeserializeFileObject<T>(string path)
        {
            return DeserializeObject<T>(File.ReadAllText(path));
        }

        /// <summary>
        /// Parameter files write numbers with either a comma or a point as decimal mark.
        /// </summary>
        public static float ConvParamValue(string value)
        {
            return Convert.ToSingle(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Every text standing between begin and the next end, in order.
        /// </summary>
        public static IEnumerable<string> EnclosedStrings(string text, string begin, string end)
        {
            return Regex.Matches(text, Regex.Escape(begin) + "(.*?)" + Regex.Escape(end)).Cast<Match>().Select(m => m.Groups[1].Value);
        }

        /// <summary>
        /// UTC date from the first NIST daytime server (port 13) that answers; the servers are the
        /// ';'-separated names in the registry value NIST_SERVERS of HKCU\Software\DENSO. Without an
        /// answer the result is 1/1/1980.
        /// </summary>
        public static DateTime GetFastestNISTDate()
        {
            string servers = Convert.ToString(Registry.GetValue(@"HKEY_CURRENT_USER\Software\DENSO", "NIST_SERVERS", ""));
            foreach (string server in servers.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    using (TcpClient client = new TcpClient(server, 13))
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    {
                        // "JJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *"
                        string[] fields = reader.ReadToEnd().Trim().Split(' ');
                        return DateTime.ParseExact(fields[1] + " " + fields[2], "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception)
                {
                }
            }
            return new DateTime(1980, 1, 1);
        }
    }
}
