using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Xunit;

// The view models keep their validator and AFM mode in static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConversionLib.Tests
{
    static class TestFiles
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "conversionlib-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        /// <summary>
        /// A copy of a data file under the given name, with text replaced, in a new folder.
        /// </summary>
        public static string CopyData(string name, string asName, string oldText = "", string newText = "")
        {
            string path = Path.Combine(NewFolder(), asName);
            string text = File.ReadAllText(Data(name));
            File.WriteAllText(path, oldText == "" ? text : text.Replace(oldText, newText));
            return path;
        }

        public static string SingleFile(string folder)
        {
            return Directory.GetFiles(folder).Single();
        }

        public static DIASMDDFH ReadXml(string path)
        {
            using (var stream = File.OpenRead(path))
                return (DIASMDDFH)new XmlSerializer(typeof(DIASMDDFH)).Deserialize(stream);
        }

        /// <summary>
        /// A fixed-width line: blanks with each text written at its column.
        /// </summary>
        public static string Line(int width, params (int Column, string Text)[] fields)
        {
            var line = new StringBuilder(new string(' ', width));
            foreach (var field in fields)
            {
                line.Remove(field.Column, field.Text.Length);
                line.Insert(field.Column, field.Text);
            }
            return line.ToString();
        }

        public static string[] ReadFlat(string path)
        {
            return File.ReadAllText(path, Encoding.GetEncoding(1253)).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        }
    }
}
