/*
 * Runs one of four conversions, chosen by the first argument: a flat debit file to XML, a response
 * XML to a flat file, or a serialized payments or mandates draft to XML. Each branch builds its
 * input from the arguments or the draft and raises the day's counter in a stats file beside the
 * program. It then hands the work to Run, which compares the output folder before and after to
 * report what was written. Any exception ends in one error line and exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ConversionLib;
using ConversionLib.InputForRenvarex;
using ConversionLib.InputForRenvarex_Debit_;
using ConversionLib.OutputFromRenvarex;
using ConversionLib.ViewModel;

/// <summary>
/// Starts the library's conversions from the command line, as the editors and the converter do.
/// </summary>
static class Program
{
    const string Usage = @"usage:
  flat2xml <main|eas|aluminum> <flat file> <output folder> <organisation name> <IBAN> <CORE|B2B>
  xml2flat <instr|debit|aluminum> <response xml> <output folder>
  payments <draft> <output folder>
  mandates <draft> <output folder>";

    static int Main(string[] args)
    {
        try
        {
            // With no arguments the empty command reaches default, which prints the usage and
            // returns 0. A known command with the wrong argument count also lands there but
            // returns 1.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "flat2xml" when args.Length == 7:
                    // OrgFormat is the format's position as text: "main" gives "0", "eas" "1",
                    // "aluminum" "2", and an unlisted word "-1". Any last argument other than
                    // "CORE" selects "1".
                    var indt = new InputData
                    {
                        OrgFormat = Array.IndexOf(new[] { "main", "eas", "aluminum" }, args[1]).ToString(),
                        LclInstrm = args[6] == "CORE" ? "0" : "1",
                        OrgName = args[4],
                        IBAN = args[5],
                        FileCounter = (byte)RaiseFileCounter("runnerstats"),
                    };
                    // Only "eas" gets Flat2Pain008EAS, and ParseFile must run before GenerateXML.
                    Flat2Pain008MainALU flat = args[1] == "eas" ? new Flat2Pain008EAS(indt) : new Flat2Pain008MainALU(indt);
                    return Run(args[3], () => { flat.ParseFile(args[2]); flat.GenerateXML(args[3]); });
                case "xml2flat" when args.Length == 4:
                    // "instr" and "aluminum" pick their own types, while "debit" and any other
                    // word fall to FlatDebitMain. Only "instr" gives the Instr file name.
                    FlatResponse response = args[1] == "instr" ? (FlatResponse)new FlatInstrMain() : args[1] == "aluminum" ? new FlatDebitAluminum() : new FlatDebitMain();
                    response.FNameHndlr = new FlatFileNameHandler { FType = args[1] == "instr" ? FlatFileNameHandler.FlatType.Instr : FlatFileNameHandler.FlatType.Debit };
                    return Run(args[3], () => response.ParseFile(args[2], args[3]));
                case "payments" when args.Length == 3:
                    // The validator is static, so it is set before the draft is read.
                    InstantPaymentVM.Validator = new BasicValidator();
                    var payments = (InstantPaymentVM)ReadDraft(typeof(InstantPaymentVM), args[1]);
                    payments.FileCounter = RaiseFileCounter("runnerstats");
                    return Run(args[2], () => new EditorAgricultural().GenerateXML(args[2], payments));
                case "mandates" when args.Length == 3:
                    AssignmentsVM.Validator = new BasicValidator();
                    var mandates = (AssignmentsVM)ReadDraft(typeof(AssignmentsVM), args[1]);
                    // Mandates keep their own stats file, so their count runs apart from the
                    // payments and flat2xml count.
                    mandates.FileCounter = RaiseFileCounter("assignmentsRunnerStats");
                    return Run(args[2], () => new EditorAgricultural().GenerateAssignmentsXML(args[2], mandates));
                default:
                    Console.WriteLine(Usage);
                    return args.Length == 0 ? 0 : 1;
            }
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }

    /// <summary>
    /// Runs one conversion and prints the files it wrote or overwrote in the output folder.
    /// </summary>
    static int Run(string folder, Action convert)
    {
        // Maps each existing path to its last write time; a missing folder throws here and Main
        // reports it.
        var before = Directory.GetFiles(folder).ToDictionary(f => f, File.GetLastWriteTimeUtc);
        convert();
        // A file counts as written when it is new or its write time changed; deleted files are not
        // listed.
        var written = Directory.GetFiles(folder).Where(f => !before.ContainsKey(f) || before[f] != File.GetLastWriteTimeUtc(f)).ToList();
        Console.WriteLine(written.Count == 0 ? "Nothing written." : "Written: " + string.Join(", ", written));
        return 0;
    }

    static object ReadDraft(Type vmType, string path)
    {
        using (var reader = new StreamReader(path))
            return new XmlSerializer(vmType).Deserialize(reader);
    }

    /// <summary>
    /// Today's count of converted files, kept beside the program in the editor's file and raised
    /// once a run.
    /// </summary>
    static int RaiseFileCounter(string fileName)
    {
        // Resolved against the program's base directory, not the working directory.
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        string today = DateTime.Now.Date.ToString("yyyyMMdd");
        var stats = File.Exists(path) ? RunnerStats.Deserialize(path) : new Dictionary<string, int>();
        // The first run of a day stores 1, and each later run adds 1 to that day's entry.
        stats[today] = (stats.ContainsKey(today) ? stats[today] : 0) + 1;
        RunnerStats.Serialize(path, stats);
        return stats[today];
    }
}
