/*
 * Tests the editor side in two ways. Drafts are deserialized from XML data files, run through
 * EditorAgricultural's GenerateXML or GenerateAssignmentsXML, and the one written file is read
 * back as DIASMDDFH to check its name, totals and fields. Other tests drive the per-field HasError
 * properties and BasicValidator rules directly. The view models keep their validator in static
 * state, so each test puts a BasicValidator in place before any check runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ConversionLib.InputForRenvarex_Debit_;
using ConversionLib.ViewModel;
using Xunit;

namespace ConversionLib.Tests
{
    public class EditorTests
    {
        static T ReadDraft<T>(string name)
        {
            // Both static validators are set before deserializing, because XmlSerializer builds
            // the view models through parameterless constructors and setters, not through the
            // constructor that takes a validator.
            InstantPaymentVM.Validator = AssignmentsVM.Validator = new BasicValidator();
            using (var reader = new StreamReader(TestFiles.Data(name)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        [Fact]
        public void Payments_WriteOnePaymentBlockPerSequenceType()
        {
            var vm = ReadDraft<InstantPaymentVM>("payments-draft.xml");
            // The counter becomes the last two digits of the file name, so 1 gives "01".
            vm.FileCounter = 1;
            string folder = TestFiles.NewFolder();

            new EditorAgricultural().GenerateXML(folder, vm);

            string file = TestFiles.SingleFile(folder);
            Assert.Equal($"DDD1234{DateTime.Now:yyMMdd}01.XMI", Path.GetFileName(file));
            var msg = TestFiles.ReadXml(file).CstmrDrctDbtInitn.Single();
            // The control sum is 1234.50 + 15.05 in the RCUR block plus 20.00 in the one-row FRST
            // block: 1269.55 over three rows.
            Assert.Equal("3", msg.GrpHdr.NbOfTxs);
            Assert.Equal(1269.55m, msg.GrpHdr.CtrlSum);
            Assert.Equal("RCUR FRST", string.Join(" ", msg.PmtInf.Select(p => p.PmtTpInf.SeqTp)));
            // Amounts typed as Greek text come out as decimals, two of them in the first block.
            Assert.Equal(new[] { 1234.50m, 15.05m }, msg.PmtInf[0].DrctDbtTxInf.Select(t => t.InstdAmt.Value));
            Assert.Equal(new DateTime(2026, 12, 20), msg.PmtInf[0].ReqdColltnDt);
            Assert.Equal("ΔΗΜΟΣ ΤΕΣΤ", msg.PmtInf[0].Cdtr.Nm);
            Assert.Equal("CORE", msg.PmtInf[0].PmtTpInf.LclInstrm.Item);
            var first = msg.PmtInf[0].DrctDbtTxInf[0];
            Assert.Equal("ΠΑΠΑΔΟΠΟΥΛΟΣ", first.Dbtr.Nm);
            Assert.Equal("REF001", first.DrctDbtTx.MndtRltdInf.MndtId);
            Assert.Equal("Συνδρομή Δεκεμβρίου", first.RmtInf.Ustrd.Single());
        }

        [Fact]
        public void Payments_RefuseAnUnknownSequenceType()
        {
            var vm = ReadDraft<InstantPaymentVM>("payments-draft.xml");
            // Only the second row is given an unsupported code, and that alone makes the whole
            // generation throw.
            vm.TransList[1].SequenceType = "XXXX";

            var ex = Assert.Throws<Exception>(() => new EditorAgricultural().GenerateXML(TestFiles.NewFolder(), vm));

            // The check uses Contains on the exact Greek wording, so rewording the message breaks
            // this test.
            Assert.Contains("sequence type δεν υπστηρίζεται:XXXX", ex.Message);
        }

        [Fact]
        public void Mandates_WriteOneMandatePerRow()
        {
            var vm = ReadDraft<AssignmentsVM>("mandates-draft.xml");
            // Counter 2 gives the "02" suffix.
            vm.FileCounter = 2;
            string folder = TestFiles.NewFolder();

            new EditorAgricultural().GenerateAssignmentsXML(folder, vm);

            string file = TestFiles.SingleFile(folder);
            Assert.Equal($"DDD1234{DateTime.Now:yyMMdd}02.XMI", Path.GetFileName(file));
            var msg = TestFiles.ReadXml(file).MndtInfrm.Single();
            Assert.Equal(GroupHeader34TxCd.MAND, msg.GrpHdr.TxCd);
            Assert.Equal("B2B", msg.GrpHdr.PmtTpInf.LclInstrm.Item);
            // GR + 98 - (0110040000000401234560116 2700 mod 97) + the BBAN, worked out by hand.
            Assert.Equal("GR5901100400000004012345601", msg.MndtInf[0].DbtrAcct.Id.Item);
            // The second row's account also leaves as a full 27-character Greek IBAN.
            Assert.Equal("GR1601101250000000012300695", msg.MndtInf[1].DbtrAcct.Id.Item);
            Assert.Equal(new DateTime(2026, 12, 1), msg.MndtInf[0].DtOfSgntr);
            // Each mandate keeps its own sequence type, one per row, in row order.
            Assert.Equal("RCUR OOFF", string.Join(" ", msg.MndtInf.Select(m => m.SeqTp)));
            Assert.Equal("090000045", ((PersonIdentification51)msg.MndtInf[0].Dbtr.Id.Item).Othr[0].Id);
            // A row with no AFM gets no debtor identification at all, rather than an empty one.
            Assert.Null(msg.MndtInf[1].Dbtr.Id);
        }

        [Fact]
        public void Mandates_RefuseAWrongSigningDateOrAccount()
        {
            var vm = ReadDraft<AssignmentsVM>("mandates-draft.xml");
            // An ISO-style date is refused; signing dates are written as dd/MM/yyyy.
            vm.TransList[0].SigningDate = "2024-01-05";
            Assert.Contains("Ημερομηνία Υπογραφής δεν είναι αποδεκτή:2024-01-05",
                Assert.Throws<Exception>(() => new EditorAgricultural().GenerateAssignmentsXML(TestFiles.NewFolder(), vm)).Message);

            // The date is first made valid again, so the second failure can come only from the
            // 12-digit account, while the 11-digit form in the tests below is accepted.
            vm.TransList[0].SigningDate = "05/01/2024";
            vm.TransList[0].DebitAccount = "040123456012";
            Assert.Contains("Λογαριασμός Χρέωσης δεν υποστηρίζεται:040123456012",
                Assert.Throws<Exception>(() => new EditorAgricultural().GenerateAssignmentsXML(TestFiles.NewFolder(), vm)).Message);
        }

        [Fact]
        public void OrganisationAccount_NeedsRightIbanCheckDigits()
        {
            // The view model is built with a BasicValidator and dropped before the header is made,
            // so the header's error checks have a validator to call.
            new InstantPaymentVM(new BasicValidator());
            var hdr = new InstantPaymentVM.Header { OrgAccount = "GR1601101250000000012300695" };
            Assert.False(hdr.HasErrorOrgAccount);

            // Only the check digits change, from 16 to 17, which is enough to fail the IBAN check.
            hdr.OrgAccount = "GR1701101250000000012300695";
            Assert.True(hdr.HasErrorOrgAccount);
        }

        [Fact]
        public void DueDateAndSequenceType_FollowTheirRules()
        {
            var validator = new BasicValidator();

            // Invariant culture keeps "/" as a literal slash whatever the machine's culture. Today
            // passes, yesterday fails, and a far-future ISO date fails on its format.
            Assert.True(validator.DueDate(DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)).Result);
            Assert.False(validator.DueDate(DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)).Result);
            Assert.False(validator.DueDate("2099-12-20").Result);
            Assert.Equal(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.DueDate, validator.DueDate(null).ErrorCd);

            // Exactly these four codes pass; null fails with the SequenceType error code.
            Assert.All(new[] { "FRST", "OOFF", "RCUR", "FNAL" }, s => Assert.True(validator.SequenceType(s).Result));
            Assert.False(validator.SequenceType("XXXX").Result);
            Assert.Equal(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.SequenceType, validator.SequenceType(null).ErrorCd);
        }

        [Fact]
        public void MandateRow_ChecksAfmAccountAndSigningDate()
        {
            new AssignmentsVM(new BasicValidator());
            var tx = new AssignmentsVM.Transactions { AFM = "090000045", DebitAccount = "04012345601" };
            Assert.False(tx.HasErrorAFM);
            Assert.False(tx.HasErrorDebitAccount);

            // Changing only the last digit makes the AFM fail, so that digit is checked.
            tx.AFM = "090000046";
            Assert.True(tx.HasErrorAFM);
            // A blank AFM is taken as absent, not as wrong.
            tx.AFM = " ";
            Assert.False(tx.HasErrorAFM);

            // The short account form is checked too: one changed digit fails.
            tx.DebitAccount = "04012345602";
            Assert.True(tx.HasErrorDebitAccount);
            tx.DebitAccount = "GR5901100400000004012345601";
            Assert.False(tx.HasErrorDebitAccount);
            // Each differs from the accepted IBAN above, in check digits, in the digits after
            // them, or in country, and each is refused.
            foreach (string iban in new[] { "GR5801100400000004012345601", "GR6301400400000004012345601", "IT60X0542811101000000123456" })
            {
                tx.DebitAccount = iban;
                Assert.True(tx.HasErrorDebitAccount, iban);
            }

            // A signing date in the future is an error.
            tx.SigningDate = DateTime.Now.AddDays(1).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            Assert.True(tx.HasErrorSigningDate);
        }

        [Fact]
        public void PaymentRow_AcceptsGreekAmountsOnly()
        {
            new InstantPaymentVM(new BasicValidator());
            // Greek amount format: dot for thousands, comma for decimals.
            var tx = new InstantPaymentVM.Transactions { Amount = "1.234,50" };
            Assert.False(tx.HasErrorAmount);

            // A dot decimal, "0,50" and a third decimal place are all refused.
            foreach (string amount in new[] { "1234.50", "0,50", "1.234,505" })
            {
                tx.Amount = amount;
                Assert.True(tx.HasErrorAmount, amount);
            }
        }

        [Fact]
        public void ReferenceCode_FollowsTheAfmCheckSwitch()
        {
            var vm = new AssignmentsVM(new BasicValidator());
            vm.TransList.Add(new AssignmentsVM.Transactions { RefCd = "REF001" });
            Assert.False(vm.TransList[0].HasErrorRefCd);
            try
            {
                // With the static AFM switch on, a reference code must itself pass the AFM check.
                vm.EnableAFMcheck = true;
                Assert.True(vm.TransList[0].HasErrorRefCd);
                vm.TransList[0].RefCd = "090000045";
                Assert.False(vm.TransList[0].HasErrorRefCd);
            }
            finally
            {
                // The switch is static, so it is reset here or it would leak into later tests.
                vm.EnableAFMcheck = false;
            }
        }

        [Fact]
        public void RunnerStats_ReadBackWhatWasSaved()
        {
            string path = Path.Combine(TestFiles.NewFolder(), "runnerstats");
            var stats = new Dictionary<string, int> { { "20261212", 4 }, { "20261213", 1 } };

            // Stats are saved and read back as day keys mapped to counts; the round trip must give
            // back an equal dictionary.
            RunnerStats.Serialize(path, stats);

            Assert.Equal(stats, RunnerStats.Deserialize(path));
        }
    }
}
