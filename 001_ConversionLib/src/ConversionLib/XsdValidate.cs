/*
 * Checks an XML file against eight XSD schemas embedded in the assembly, in two passes over the
 * file. The first pass reads every node through a validating reader; the second reads it again
 * with the same settings while XmlSerializer maps it onto DIASMDDFH and discards the result. A
 * failure in either pass is rethrown with a Greek message marked A' or B' followed by the original
 * message; on success the method only writes a line to the console.
 */
using System;
using System.Xml.Schema;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace ConversionLib
{
    public class XsdValidate
    {
        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/bb387038.aspx
        /// </summary>
        public static void ValidateXml(string fname)
        {
            // Schema locations that the file names are not followed, so no schema is read from a
            // path or host that the file chooses.
            XmlReaderSettings settings = new XmlReaderSettings();

            settings.ValidationType = ValidationType.Schema;
            // Schemas declared inline in the file are also used.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
            // With no ValidationEventHandler attached, validation errors throw, so the first error
            // ends a pass.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;

            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();

            // A name that matches no embedded resource gives a null stream; these schema-loading
            // steps run outside any try block, so their errors are not wrapped in the Greek
            // messages.
            System.IO.Stream file1 = thisExe.GetManifestResourceStream("ConversionLib.xsd.camt.054.001.03.xsd");
            System.IO.Stream file2 = thisExe.GetManifestResourceStream("ConversionLib.xsd.DIASMDDFH.xsd");
            System.IO.Stream file3 = thisExe.GetManifestResourceStream("ConversionLib.xsd.pain.009.001.03.xsd");
            System.IO.Stream file4 = thisExe.GetManifestResourceStream("ConversionLib.xsd.pain.008.001.02.xsd");
            System.IO.Stream file5 = thisExe.GetManifestResourceStream("ConversionLib.xsd.pain.007.001.02.xsd");
            System.IO.Stream file6 = thisExe.GetManifestResourceStream("ConversionLib.xsd.pain.002.001.03.xsd");
            System.IO.Stream file7 = thisExe.GetManifestResourceStream("ConversionLib.xsd.pain.011.001.03.xsd");
            System.IO.Stream file8 = thisExe.GetManifestResourceStream("ConversionLib.xsd.renvarex.002.001.01.xsd");

            // A null handler makes XmlSchema.Read throw on an invalid schema.
            XmlSchema schema1 = XmlSchema.Read(file1, null);
            XmlSchema schema2 = XmlSchema.Read(file2, null);
            XmlSchema schema3 = XmlSchema.Read(file3, null);
            XmlSchema schema4 = XmlSchema.Read(file4, null);
            XmlSchema schema5 = XmlSchema.Read(file5, null);
            XmlSchema schema6 = XmlSchema.Read(file6, null);
            XmlSchema schema7 = XmlSchema.Read(file7, null);
            XmlSchema schema8 = XmlSchema.Read(file8, null);

            settings.Schemas.Add(schema1);
            settings.Schemas.Add(schema2);
            settings.Schemas.Add(schema3);
            settings.Schemas.Add(schema4);
            settings.Schemas.Add(schema5);
            settings.Schemas.Add(schema6);
            settings.Schemas.Add(schema7);
            settings.Schemas.Add(schema8);

            try
            {
                // The empty loop only drives the reader to the end so that each node gets
                // validated.
                using (XmlReader reader = XmlReader.Create(fname, settings))
                {
                    while (reader.Read()) ;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Δεν έγινε η μετατροπή επειδή ο έλεγχος ορθότητας του XML αρχείου απέτυχε (A' έλεγχος). {0}{1}{2}",
                                                Environment.NewLine, Environment.NewLine, ex.Message), ex);
            }

            // A second reader is needed because the first was consumed and disposed; this one is
            // closed in finally.
            XmlReader reader2 = XmlReader.Create(fname, settings);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DIASMDDFH));
                serializer.Deserialize(reader2);                
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Δεν έγινε η μετατροπή επειδή ο έλεγχος ορθότητας του XML αρχείου απέτυχε (Β' έλεγχος). {0}{1}{2}",
                                                Environment.NewLine, Environment.NewLine, ex.Message), ex);
            }
            finally
            {
                reader2.Close();
            }

            System.Console.WriteLine("Schema verification completed.{0}", Environment.NewLine);

        }
    }   
}
