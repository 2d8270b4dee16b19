/*
 * Tests the flat-to-XML converters. Fixed-width debit files are written in code page 1253 as a
 * header record 01, detail records 03 and a trailer 05. Each file goes through ParseFile then
 * GenerateXML on the same converter, and the one .XMI written is read back as DIASMDDFH. Other
 * tests cover the sequence-indicator mapping, the refusal of unknown record types and
 * XsdValidate's schema check.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ConversionLib.InputForRenvarex;
using Xunit;

namespace ConversionLib.Tests
{
    public class FlatToXmlTests
    {
        /// <summary>
        /// Header: record type at column 0, collection date at 6 (it becomes ReqdColltnDt) and
        /// organisation code at 17.
        /// </summary>
        static string Header(string org) => TestFiles.Line(40, (0, "01"), (6, "20.12.2026"), (17, org));
        /// <summary>
        /// Trailer: count 3 at column 3 and total 62355 cents at 13, which is 123.45 + 500 + 0.10 =
        /// 623.55.
        /// </summary>
        static string Trailer() => TestFiles.Line(40, (0, "05"), (3, "000000003"), (13, "000000000062355"));

        /// <summary>
        /// Main detail layout, 215 wide: mandate at 3, amount in cents zero-padded to 15 at 19
        /// ("12345" becomes 123.45), remittance at 37, end-to-end id at 178, sequence indicator at
        /// 213.
        /// </summary>
        static string MainDetail(string mandate, string cents, string remittance, string endToEnd, string seq) =>
            TestFiles.Line(215, (0, "03"), (3, mandate), (19, cents.PadLeft(15, '0')), (37, remittance), (178, endToEnd), (213, seq));

        static string WriteFlat(params string[] lines)
        {
            string path = Path.Combine(TestFiles.NewFolder(), "debits.txt");
            // Code page 1253 is the same encoding ReadFlat uses for flat text.
            File.WriteAllLines(path, lines, Encoding.GetEncoding(1253));
            return path;
        }

        /// <summary>
        /// OrgFormat picks the main, EAS or Aluminium behaviour. LclInstrm "1" comes out as B2B,
        /// the spaced IBAN comes out without spaces, and counter 7 gives the "07" suffix.
        /// </summary>
        static InputData Input(string orgFormat) => new InputData { OrgFormat = orgFormat, LclInstrm = "1", OrgName = "ΔΗΜΟΣ ΤΕΣΤ", IBAN = "GR16 0110 1250 0000 0001 2300 695", FileCounter = 7 };

        static DIASMDDFH Convert(Flat2Pain008MainALU converter, string flatFile, string expectedOrg)
        {
            string folder = TestFiles.NewFolder();
            // ParseFile must run before GenerateXML: the parsed rows stay in the converter until
            // it writes them.
            converter.ParseFile(flatFile);
            converter.GenerateXML(folder);
            string file = TestFiles.SingleFile(folder);
            Assert.Equal($"DDD{expectedOrg}{DateTime.Now:yyMMdd}07.XMI", Path.GetFileName(file));
            return TestFiles.ReadXml(file);
        }

        [Fact]
        public void MainLayout_WritesOnePaymentBlockPerSequenceType()
        {
            string flat = WriteFlat(Header("1234"),
                MainDetail("MND001", "12345", "Συνδρομή Δεκεμβρίου", "E2E-1", "6"),
                MainDetail("MND002", "50000", "Δόση 2", "E2E-2", "9"),
                MainDetail("MND003", "10", "", "E2E-3", " "),
                Trailer());

            DIASMDDFH doc = Convert(new Flat2Pain008MainALU(Input("0")), flat, "1234");

            Assert.Equal("1234", doc.DIASFileHdr.Sndr);
            var msg = doc.CstmrDrctDbtInitn.Single();
            Assert.StartsWith("SEPY1234", msg.GrpHdr.MsgId);
            Assert.Equal("3", msg.GrpHdr.NbOfTxs);
            Assert.Equal(623.55m, msg.GrpHdr.CtrlSum);
            Assert.Equal("1234", ((PersonIdentification54)msg.GrpHdr.InitgPty.Id.Item).Othr[0].Id);
            // One payment block per sequence type, in the rows' order here: indicator 6 gives
            // FRST, 9 gives FNAL and blank gives RCUR.
            Assert.Equal("FRST FNAL RCUR", string.Join(" ", msg.PmtInf.Select(p => p.PmtTpInf.SeqTp)));
            // Each block holds exactly one transaction, with amounts converted from cents.
            Assert.Equal(new[] { 123.45m, 500m, 0.10m }, msg.PmtInf.Select(p => p.DrctDbtTxInf.Single().InstdAmt.Value));
            var first = msg.PmtInf[0];
            Assert.Equal("B2B", first.PmtTpInf.LclInstrm.Item);
            Assert.Equal("GR1601101250000000012300695", first.CdtrAcct.Id.Item);
            Assert.Equal(new DateTime(2026, 12, 20), first.ReqdColltnDt);
            Assert.Equal("ΔΗΜΟΣ ΤΕΣΤ", first.Cdtr.Nm);
            Assert.Equal("MND001", first.DrctDbtTxInf[0].DrctDbtTx.MndtRltdInf.MndtId);
            Assert.Equal("Συνδρομή Δεκεμβρίου", first.DrctDbtTxInf[0].RmtInf.Ustrd.Single());
            // An all-blank remittance field gives a null Ustrd, not an empty one.
            Assert.Null(msg.PmtInf[2].DrctDbtTxInf[0].RmtInf.Ustrd);
        }

        [Fact]
        public void AluminiumFormat_UsesItsOwnOrganisationCode()
        {
            string flat = WriteFlat(Header("1234"), MainDetail("MND001", "12345", "Δόση", "E2E-1", " "), Trailer());

            // With OrgFormat "2" the code 0006 replaces the header's 1234 in the file name,
            // sender, message id, initiating party and creditor scheme id.
            DIASMDDFH doc = Convert(new Flat2Pain008MainALU(Input("2")), flat, "0006");

            var msg = doc.CstmrDrctDbtInitn.Single();
            Assert.Equal("0006", doc.DIASFileHdr.Sndr);
            Assert.StartsWith("SEPY0006", msg.GrpHdr.MsgId);
            Assert.Equal("0006", ((PersonIdentification54)msg.GrpHdr.InitgPty.Id.Item).Othr[0].Id);
            Assert.Equal("0006", ((PersonIdentification54)msg.PmtInf[0].CdtrSchmeId.Id.Item).Othr[0].Id);
        }

        [Fact]
        public void EasLayout_ReadsItsShiftedColumns()
        {
            // The EAS detail is 231 wide. Mandate and amount keep their columns, but remittance,
            // end-to-end id and indicator each move 16 to the right (37 to 53, 178 to 194, 213 to
            // 229).
            string detail = TestFiles.Line(231, (0, "03"), (3, "MND001"), (19, "000000000012345"), (53, "Συνδρομή"), (194, "E2E-1"), (229, "7"));
            string flat = WriteFlat(Header("1234"), detail, Trailer());

            DIASMDDFH doc = Convert(new Flat2Pain008EAS(Input("1")), flat, "1234");

            var pmtInf = doc.CstmrDrctDbtInitn.Single().PmtInf.Single();
            Assert.Equal(SequenceType1Code3.OOFF, pmtInf.PmtTpInf.SeqTp);
            var tx = pmtInf.DrctDbtTxInf.Single();
            Assert.Equal("MND001", tx.DrctDbtTx.MndtRltdInf.MndtId);
            Assert.Equal(123.45m, tx.InstdAmt.Value);
            Assert.Equal("Συνδρομή", tx.RmtInf.Ustrd.Single());
            Assert.Equal("E2E-1", tx.PmtId.EndToEndId);
        }

        [Theory]
        [InlineData("6", SequenceType1Code3.FRST)]
        [InlineData("7", SequenceType1Code3.OOFF)]
        [InlineData("9", SequenceType1Code3.FNAL)]
        [InlineData(" ", SequenceType1Code3.RCUR)]
        public void SequenceIndicator_MapsToSequenceType(string indicator, SequenceType1Code3 expected)
        {
            // Dtl parses a single detail line on its own, with no file or header around it.
            Assert.Equal(expected, new Flat2Pain008MainALU.Dtl(MainDetail("MND001", "1", "", "E2E", indicator)).SeqType);
        }

        [Fact]
        public void UnknownRecordIndicator_IsRefused()
        {
            // An unknown record type is refused during ParseFile itself, before any XML exists, so
            // no trailer is needed.
            string flat = WriteFlat(Header("1234"), TestFiles.Line(215, (0, "07")));
            var converter = new Flat2Pain008MainALU(Input("0"));

            var ex = Assert.Throws<Exception>(() => converter.ParseFile(flat));

            Assert.Contains("indicator 07 is not currently supported", ex.Message);
        }

        [Fact]
        public void SchemaCheck_RefusesMissingOrMisplacedElements()
        {
            string flat = WriteFlat(Header("1234"), MainDetail("MND001", "12345", "Δόση", "E2E-1", " "), Trailer());
            var converter = new Flat2Pain008MainALU(Input("0"));
            converter.ParseFile(flat);
            string folder = TestFiles.NewFolder();
            converter.GenerateXML(folder);
            string file = TestFiles.SingleFile(folder);
            string xml = File.ReadAllText(file);

            // Each damaged copy starts from the same valid text, so each check fails for one
            // reason only.
            File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(xml, "<NbOfTxs>.*?</NbOfTxs>", ""));
            Assert.Contains("(A' έλεγχος)", Assert.Throws<Exception>(() => XsdValidate.ValidateXml(file)).Message);

            // Swapping Sndr and Rcvr fails too, so the schema check enforces element order as well
            // as presence.
            File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(xml, "(<Sndr>.*?</Sndr>)(\\s*)(<Rcvr>.*?</Rcvr>)", "$3$2$1"));
            Assert.Contains("(A' έλεγχος)", Assert.Throws<Exception>(() => XsdValidate.ValidateXml(file)).Message);
        }

        [Fact]
        public void SchemaCheck_FollowsNoSchemaLocationTheFileNames()
        {
            // A schemaLocation hint and a Note element in another namespace are added, with
            // non-numeric text.
            string file = TestFiles.CopyData("debit-response.xml", "DDD1234RESP.XML", "<CstmrPmtStsRpt>",
                "<CstmrPmtStsRpt xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"urn:sender sender.xsd\"><Note xmlns=\"urn:sender\">Δεκέμβριος</Note>");
            // The schema next to the file declares Note as xs:int, so Note would fail if that
            // schema were loaded.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), "sender.xsd"),
                "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"urn:sender\"><xs:element name=\"Note\" type=\"xs:int\" /></xs:schema>");

            // No exception here means the validator does not follow the file's own schemaLocation.
            XsdValidate.ValidateXml(file);
        }
    }
}
