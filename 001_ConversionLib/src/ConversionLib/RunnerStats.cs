/*
 * Saves and loads a date-to-count dictionary as an XML array under a RunnerStats root, with one
 * element per entry and date and counter as attributes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;



namespace ConversionLib
{
    public class RunnerStats
    {
        [XmlAttribute]       
        public string date;
        [XmlAttribute]
        public int counter;

        public static void Serialize(string path, Dictionary<string, int> stats)
        {
            // Serialize and Deserialize must use the same root name for files to round-trip.
            var xmlSer = new XmlSerializer(typeof(RunnerStats[]), new XmlRootAttribute { ElementName = "RunnerStats" });
            // The file is overwritten and written as UTF-8 without a byte-order mark.
            using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                xmlSer.Serialize(writer, stats.Select(
                            kv => new RunnerStats
                            {
                                date = kv.Key,
                                counter = kv.Value
                            }).ToArray());
            }
        }

        public static Dictionary<string,int> Deserialize(string path)
        {
            var xmlSer = new XmlSerializer(typeof(RunnerStats[]), new XmlRootAttribute { ElementName = "RunnerStats" });
            using (StreamReader reader = new StreamReader(path, new UTF8Encoding(false)))
            {
                // ToDictionary throws if the file holds the same date twice, and a missing file
                // makes StreamReader throw.
                return ((RunnerStats[])xmlSer.Deserialize(reader)).ToDictionary(i => i.date, i => i.counter);
            }
        }
    }
}
