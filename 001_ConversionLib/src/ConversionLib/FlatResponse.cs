/*
 * Turns a DIASMDDFH XML file into a fixed-text flat file. ParseFile deserializes the input into
 * _doc, then calls the subclass's GenerateHdr, GenerateDtls and GenerateTrl in that order,
 * reporting progress at 0, 20, 75 and 100 percent. The three parts are joined through their
 * ToString overrides and written under a name that FNameHndlr builds from a four-character code
 * taken from the input file name. Any failure, including an existing output file, surfaces as one
 * wrapped exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using ConversionLib.OutputFromRenvarex;


namespace ConversionLib
{
    public abstract class FlatResponse : Response
    {
        /// <summary>
        /// ParseFile sets _doc and _fname before the Generate methods run, so subclasses can read
        /// the parsed document and the input path there.
        /// </summary>
        protected DIASMDDFH _doc;
        protected string _fname;


        public abstract class Hdr
        {
        }

        public abstract class Dtl
        {
            public string KWD_ERG { get; set; }
            public string KWD_REC { get; set; }        
        }

        public abstract class Trl
        {

        }
        
        protected abstract Hdr GenerateHdr();
        protected abstract List<Dtl> GenerateDtls();
        protected abstract Trl GenerateTrl();

        protected Hdr Header { get; set; }
        protected List<Dtl> Details { get; set; }
        protected Trl Trailer { get; set; }

        public IFlatFileNameHandler FNameHndlr { get; set; }

        /// <summary>
        /// Returning false stops ParseFile before anything is written; by default that happens when
        /// GenerateDtls produced no details, so a header and trailer alone never make a file.
        /// </summary>
        protected virtual bool GenerateEmptyFile()
        {
            if (Details.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public override void ParseFile(string fullFileName, string folderOut)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DIASMDDFH));
                using (FileStream fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                {
                    _doc = (DIASMDDFH)serializer.Deserialize(fs);
                }

                _fname = fullFileName;

                RaiseProgressChanged(0);
                Header = GenerateHdr();
                RaiseProgressChanged(20);
                Details = GenerateDtls();
                RaiseProgressChanged(75);
                Trailer = GenerateTrl();
                RaiseProgressChanged(100);

                if (!GenerateEmptyFile())
                    return;

                var sb = new StringBuilder();
                sb.Append(Header.ToString());
                foreach (var item in Details)
                    sb.Append(item.ToString());
                sb.Append(Trailer.ToString());



                // Names starting with D take zero-based characters 3 to 6, others characters 9 to
                // 12; for example, DXY0123 gives 0123. A name too short for its substring throws,
                // and that exception is wrapped below.
                string cd = Path.GetFileName(_fname).StartsWith("D") ? Path.GetFileName(_fname).Substring(3, 4) : Path.GetFileName(_fname).Substring(9, 4);
                int alphaCounter = 0;
                foreach (char item in cd.ToCharArray())
                {
                    if (!char.IsDigit(item))
                        alphaCounter++;
                }
                // Any non-digit in the four characters sends the code to Constants.ALUMINUM_ORGCD.
                if (alphaCounter > 0)
                    cd = Constants.ALUMINUM_ORGCD;

                // FNameHndlr must be assigned before ParseFile runs, or this call fails.
                var fullFname = FNameHndlr.GenerateCompliantFileName(folderOut, cd);

                if (File.Exists(Path.GetFullPath(fullFname)))
                {
                    throw new Exception(string.Format("Yπάρχει ήδη ένα αρχείο με όνομα {0}. Παρακαλώ επιλέξτε διαφορετική τοποθεσία για τη μετατροπή του αρχείου", fullFname));
                }
                //save to file
                using (var writer = new StreamWriter(fullFname, false, Encoding.GetEncoding(1253)))
                {
                    // Written in Windows code page 1253; the existence check above means no
                    // earlier file is replaced.
                    writer.Write(sb.ToString());
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the duplicate-file one, is rethrown with this English
                // prefix and keeps the original as InnerException.
                throw new Exception(string.Format("There was an error parsing the flat response instruction file: {0}", ex.Message), ex);

            }
        }
    }
}
