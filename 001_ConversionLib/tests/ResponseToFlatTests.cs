/*
 * Tests the response converters. Mandate and debit response XML from data files is turned into
 * fixed-width flat files by FlatInstrMain, FlatDebitMain and FlatDebitAluminum. FNameHndlr is set
 * before ParseFile, and the output name comes from its FlatType together with the organisation
 * digits in the input file name. The single output file is read back in code page 1253 and checked
 * column by column.
 */
using System;
using System.IO;
using System.Linq;
using ConversionLib.OutputFromRenvarex;
using Xunit;

namespace ConversionLib.Tests
{
    public class ResponseToFlatTests
    {
        static string[] Convert(FlatResponse converter, FlatFileNameHandler.FlatType type, string responseFile, string expectedName)
        {
            string folder = TestFiles.NewFolder();
            // The handler must be set before ParseFile. Its FlatType gives the "Instr" or "Debit"
            // prefix, and the 1234 in "DDD1234..." goes into the output name.
            converter.FNameHndlr = new FlatFileNameHandler { FType = type };
            converter.ParseFile(responseFile, folder);
            string file = TestFiles.SingleFile(folder);
            Assert.Equal(expectedName, Path.GetFileName(file));
            // No trailing newline; ReadFlat splits on '\n', so one would add an empty last line.
            Assert.False(File.ReadAllText(file).EndsWith("\n"));
            return TestFiles.ReadFlat(file);
        }

        [Fact]
        public void ResponseFile_DeserializesTheIsoElements()
        {
            // The response files must deserialize into the ISO types before any flat conversion
            // can be checked.
            DIASMDDFH mandates = TestFiles.ReadXml(TestFiles.Data("mandate-response.xml"));
            DIASMDDFH debits = TestFiles.ReadXml(TestFiles.Data("debit-response.xml"));

            Assert.Equal(GroupHeader34TxCd.MANA, mandates.MndtInfrm[0].GrpHdr.TxCd);
            Assert.Equal(new DateTime(2026, 12, 5), mandates.MndtInfrm[1].MndtInf[0].RvctnDt);
            var tx = debits.CstmrPmtStsRpt[0].OrgnlPmtInfAndSts[0].TxInfAndSts[0];
            Assert.Equal(TransactionIndividualStatus3Code.RJCT, tx.TxSts);
            Assert.Equal(new DateTime(2026, 12, 20), tx.OrgnlTxRef.ReqdColltnDt);
            Assert.Equal(1234.50m, ((ActiveOrHistoricCurrencyAndAmount3)tx.OrgnlTxRef.Amt.Item).Value);
            var ntry = debits.BkToCstmrDbtCdtNtfctn[0].Ntfctn[0].Ntry[0];
            Assert.Equal("SUCCESSFUL", ntry.BkTxCd.Prtry.Cd);
            Assert.Equal(new DateTime(2026, 12, 20), ntry.NtryDtls[0].TxDtls[0].RltdDts.Prtry[0].Dt.Item);
        }

        [Fact]
        public void MandateResponse_WritesOneLinePerMandate()
        {
            string input = TestFiles.CopyData("mandate-response.xml", "DDD1234MND.XML");

            string[] lines = Convert(new FlatInstrMain(), FlatFileNameHandler.FlatType.Instr, input, $"Instr1234{DateTime.Now:yyMMdd}.TXT");

            // Every instruction line, header and trailer included, is exactly 100 characters.
            Assert.All(lines, l => Assert.Equal(100, l.Length));
            Assert.StartsWith("01 11 10.12.2026", lines[0]);
            // Detail columns: reference in 15 at 3, a status digit at 19, the name padded to 30 at
            // 21, then a space and a dd.MM.yyyy date at 52. 62 characters plus 38 blanks make 100.
            Assert.Equal("03 REF001          2 " + "ΠΑΠΑΔΟΠΟΥΛΟΥ ΜΑΡΙΑ".PadRight(30) + " 01.11.2026" + new string(' ', 38), lines[1]);
            // This row carries one more character, 9, straight after the date, leaving 37 blanks.
            Assert.Equal("03 REF002          2 " + "ΝΙΚΟΛΑΟΥ ΕΛΕΝΗ".PadRight(30) + " 02.11.20269" + new string(' ', 37), lines[2]);
            // The third mandate shows the 05.12.2026 revocation date read in the test above.
            Assert.StartsWith("03 REF003          1 " + "ΙΩΑΝΝΟΥ ΚΩΣΤΑΣ".PadRight(30) + " 05.12.2026", lines[3]);
            // The trailer's first count is the three detail rows.
            Assert.StartsWith("05 00003 00002 00001 ", lines[4]);
        }

        [Fact]
        public void MandateResponseWithoutMandates_StillWritesHeaderAndTrailer()
        {
            // The input name has no organisation digits, so the output falls back to the fixed
            // Aluminium file name.
            string input = Path.Combine(TestFiles.NewFolder(), "DDDXY00.XML");
            File.WriteAllText(input, "<DIASMDDFH xmlns=\"urn:DMDDfh:xsd:$DIASMDDFH\" />");

            string[] lines = Convert(new FlatInstrMain(), FlatFileNameHandler.FlatType.Instr, input, Constants.ALUMINUM_FNAME);

            // With no mandates, the header has no date and the trailer counts are all zero, each
            // padded to 100.
            Assert.Equal(new[] { "01 11" + new string(' ', 95), "05 00000 00000 00000" + new string(' ', 80) }, lines);
        }

        [Fact]
        public void UnsupportedTransactionCode_IsRefused()
        {
            // The transaction code is rewritten to MAND, which instruction responses refuse, and
            // the message names the code.
            string input = TestFiles.CopyData("mandate-response.xml", "DDD1234MND.XML", "<TxCd>MANI</TxCd>", "<TxCd>MAND</TxCd>");
            var converter = new FlatInstrMain { FNameHndlr = new FlatFileNameHandler() };

            var ex = Assert.Throws<Exception>(() => converter.ParseFile(input, TestFiles.NewFolder()));

            Assert.Contains("The specified TxCd MAND is not supported.", ex.Message);
        }

        [Fact]
        public void DebitResponse_WritesRejectionsThenNotifications()
        {
            string input = TestFiles.CopyData("debit-response.xml", "DDD1234DBT.XML");

            string[] lines = Convert(new FlatDebitMain(), FlatFileNameHandler.FlatType.Debit, input, $"Debit1234{DateTime.Now:yyMMdd}.TXT");

            // Debit lines are 250 wide.
            Assert.All(lines, l => Assert.Equal(250, l.Length));
            Assert.StartsWith("01 11 12.12.2026 ", lines[0]);
            Assert.Equal(new[] { "MND001", "MND002", "MND003", "MND004" }, lines.Skip(1).Take(4).Select(l => l.Substring(3, 15).Trim()));
            // Amounts are right-aligned in 15 characters at column 19, with a dot and two
            // decimals, for example "0.10".
            Assert.Equal(new[] { "1234.50", "500.00", "0.10", "20.00" }, lines.Skip(1).Take(4).Select(l => l.Substring(19, 15).TrimStart()));
            // A one-character flag at column 35, one per detail row.
            Assert.Equal("1001", string.Concat(lines.Skip(1).Take(4).Select(l => l[35])));
            // Remittance sits in 140 characters at 37 and is blank when absent; the end-to-end id
            // takes 35 at 178.
            Assert.Equal("Συνδρομή Δεκεμβρίου", lines[1].Substring(37, 140).Trim());
            Assert.Equal("", lines[3].Substring(37, 140).Trim());
            Assert.Equal("E2E-1", lines[1].Substring(178, 35).Trim());
            // Trailer total 1754.60 is 1234.50 + 500.00 + 0.10 + 20.00 over four rows.
            Assert.StartsWith("05 000000004         1754.60 000000002 000000002 ", lines[5]);
        }

        [Fact]
        public void AluminiumDebitResponse_CarriesTheCollectionDate()
        {
            string input = TestFiles.CopyData("debit-response.xml", "DDD1234DBT.XML");

            string[] lines = Convert(new FlatDebitAluminum(), FlatFileNameHandler.FlatType.Debit, input, $"Debit1234{DateTime.Now:yyMMdd}.TXT");

            // The Aluminium header carries the collection date, here 20.12.2026 from ReqdColltnDt.
            Assert.Equal("01 11 20.12.2026" + new string(' ', 234), lines[0]);
            Assert.Equal(6, lines.Length);
        }

        [Fact]
        public void AluminiumDebitResponse_RefusesSeveralCollectionDates()
        {
            // Only the date just before MND009's mandate is moved a day, so the file holds two
            // collection dates, which the Aluminium converter refuses.
            string input = TestFiles.CopyData("debit-response.xml", "DDD1234DBT.XML", "<ReqdColltnDt>2026-12-20</ReqdColltnDt><MndtRltdInf><MndtId>MND009", "<ReqdColltnDt>2026-12-21</ReqdColltnDt><MndtRltdInf><MndtId>MND009");
            var converter = new FlatDebitAluminum { FNameHndlr = new FlatFileNameHandler() };

            var ex = Assert.Throws<Exception>(() => converter.ParseFile(input, TestFiles.NewFolder()));

            Assert.Contains("multiple collection dates", ex.Message);
        }

        [Fact]
        public void ExistingOutputFile_IsNotOverwritten()
        {
            string input = TestFiles.CopyData("debit-response.xml", "DDD1234DBT.XML");
            string folder = TestFiles.NewFolder();
            var converter = new FlatDebitMain { FNameHndlr = new FlatFileNameHandler { FType = FlatFileNameHandler.FlatType.Debit } };
            converter.ParseFile(input, folder);

            // A second run into the same folder throws instead of overwriting the first output.
            var ex = Assert.Throws<Exception>(() => converter.ParseFile(input, folder));

            // The expected text begins with a Latin Y, so Contains matches only if the message
            // uses that same letter.
            Assert.Contains("Yπάρχει ήδη", ex.Message);
        }
    }
}
