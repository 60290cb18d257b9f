using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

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
        /// Date from the network time servers. The code names no server and there is no network here, so
        /// the result is the failure value 1/1/1980 that LicenseValidator2.SaveActivation checks.
        /// </summary>
        public static DateTime GetFastestNISTDate()
        {
            return new DateTime(1980, 1, 1);
        }
    }
}
