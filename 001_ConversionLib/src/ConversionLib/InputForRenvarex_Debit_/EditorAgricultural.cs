/*
 * Builds XML files for direct-debit collections and for standalone mandates from view-model
 * records, serializes them with XmlSerializer into a DIASMDDFH envelope and validates the written
 * file. GenerateXML and GenerateAssignmentsXML are the two entry points. Each first builds a group
 * header, then the per-record body (GeneratePmntInf or GenerateMndtInf), wraps both with a
 * HeaderType into the envelope, writes it under a date- and counter-based file name and passes
 * that path to XsdValidate.ValidateXml. Both body builders raise ReportProgress once per record.
 * Mandate account numbers go through GenerateIBAN, which can compute an IBAN with CreateNBGIBAN
 * and Right.
 */
using ConversionLib.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Serialization;

namespace ConversionLib.InputForRenvarex_Debit_
{
    public class EditorAgricultural
    {
        /// <summary>
        /// Initialized with an empty delegate so RaiseProgressChanged can invoke it without a null
        /// check even when no handler is attached.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ReportProgress = delegate { };
        protected void RaiseProgressChanged(int percent)
        {
            // Callers pass a percentage between 0 and 100, computed from a running record count,
            // and no user state is attached.
            ReportProgress(this, new ProgressChangedEventArgs(percent, null));
        }
        
        /// <summary>
        /// Builds the collection group header: a message id from a fixed prefix, orgId and the
        /// current time to the second, the transaction count as text, the control sum, and an
        /// initiating party identified by orgId under a proprietary scheme.
        /// </summary>
        protected GroupHeader39 GenerateGrpHdr(string ttlRecs, decimal ttlAmt, string orgId)
        {
            var grpHdr = new GroupHeader39();
            // Two files built for the same orgId within the same second get the same MsgId.
            // CreDtTm reads the clock again on the next line, so the two times can differ
            // slightly.
            grpHdr.MsgId = "SEPY" + orgId + DateTime.Now.ToString("yyyyMMddHHmmss");
            grpHdr.CreDtTm = DateTime.Now;
            grpHdr.NbOfTxs = ttlRecs;
            grpHdr.CtrlSum = ttlAmt;
            // XmlSerializer writes CtrlSum only when this flag is true.
            grpHdr.CtrlSumSpecified = true;
            grpHdr.InitgPty = new PartyIdentification323();
            grpHdr.InitgPty.Id = new Party6Choice3();
            grpHdr.InitgPty.Id.Item = new PersonIdentification54();
            GenericPersonIdentification14 o = new GenericPersonIdentification14();
            o.Id = orgId;
            o.SchmeNm = new PersonIdentificationSchemeName1Choice4();
            o.SchmeNm.ItemElementName = ItemChoiceType45.Prtry;
            o.SchmeNm.Item = "SEPA";
            ((PersonIdentification54)grpHdr.InitgPty.Id.Item).Othr = new[] { o};
            return grpHdr;
        }
        
        /// <summary>
        /// Builds one payment-information block per distinct SequenceType, in the order each type
        /// first appears, holding every record of that type. For example, records typed RCUR, FRST,
        /// RCUR give two blocks: RCUR with two transactions, then FRST with one.
        /// </summary>
        protected List<PaymentInstructionInformation4> GeneratePmntInf(InstantPaymentVM vm)
        {
            // count runs across all groups, so progress climbs once through the whole list instead
            // of restarting for each group.
            var count = 0;
            var allRecs = vm.TransList.Count;
            List<PaymentInstructionInformation4> ret = new List<PaymentInstructionInformation4>();
            foreach (var item in vm.TransList.GroupBy(x => x.SequenceType).Select(grp => new { SeqType = grp.Key, Instances = grp.ToList() }))
            {
                
                PaymentInstructionInformation4 instr = new PaymentInstructionInformation4();
                instr.PmtInfId = Guid.NewGuid().ToString("N");
                instr.PmtMtd = PaymentMethod2Code1.DD;
                instr.PmtTpInf = new PaymentTypeInformation20();
                instr.PmtTpInf.SvcLvl = new ServiceLevel8Choice3();
                instr.PmtTpInf.SvcLvl.ItemElementName = ItemChoiceType48.Cd;
                instr.PmtTpInf.SvcLvl.Item = "SEPA";
                instr.PmtTpInf.LclInstrm = new LocalInstrument2Choice3();
                instr.PmtTpInf.LclInstrm.ItemElementName = ItemChoiceType49.Cd;
                instr.PmtTpInf.LclInstrm.Item = vm.Hdr.ProductCd;

                // The initial value is only a placeholder: each listed case assigns seq, and any
                // other sequence type throws, which aborts the file before anything is written.
                SequenceType1Code3 seq = SequenceType1Code3.FRST;
                switch (item.SeqType)
                {
                    case "FRST":
                        seq = SequenceType1Code3.FRST;
                        break;
                    case "OOFF":
                        seq = SequenceType1Code3.OOFF;
                        break;
                    case "RCUR":
                        seq = SequenceType1Code3.RCUR;
                        break;
                    case "FNAL":
                        seq = SequenceType1Code3.FNAL;
                        break;
                    default:
                        throw new Exception($"Η τιμή που δόθηκε στο πεδίο sequence type δεν υπστηρίζεται:{item.SeqType}");
                }
                instr.PmtTpInf.SeqTp = seq;
                instr.PmtTpInf.SeqTpSpecified = true;
                instr.ReqdColltnDt = vm.Hdr.DueDate.Value;
                instr.Cdtr = new PartyIdentification323();
                instr.Cdtr.Nm = vm.Hdr.OrgName;
                instr.CdtrAcct = new CashAccount163();
                instr.CdtrAcct.Id = new AccountIdentification4Choice4();
                // Spaces are stripped from the creditor account, so "GR12 3456" becomes
                // "GR123456".
                instr.CdtrAcct.Id.Item = vm.Hdr.OrgAccount.Replace(" ","");
                instr.CdtrAgt = new BranchAndFinancialInstitutionIdentification43();
                instr.CdtrAgt.FinInstnId = new FinancialInstitutionIdentification73();
                instr.CdtrAgt.FinInstnId.BIC = "ETHNGRAA";
                instr.CdtrSchmeId = new PartyIdentification323();
                instr.CdtrSchmeId.Id = new Party6Choice3();
                instr.CdtrSchmeId.Id.Item = new PersonIdentification54();
                GenericPersonIdentification14 o = new GenericPersonIdentification14();
                o.Id = vm.Hdr.OrgCd;
                ((PersonIdentification54)instr.CdtrSchmeId.Id.Item).Othr = new[] { o };
                var trans = new List<DirectDebitTransactionInformation9>();
                foreach(var inst in item.Instances)
                {
                    count++;
                    // With 3 records the reported values are 33, 67 and 100. An empty TransList
                    // never enters this loop, so allRecs is never zero here.
                    RaiseProgressChanged((int)Math.Round((decimal)count / allRecs * 100));
                    DirectDebitTransactionInformation9 p = new DirectDebitTransactionInformation9();
                    p.PmtId = new PaymentIdentification1();
                    // Each transaction gets its own 32-hex-digit end-to-end id from a new Guid.
                    p.PmtId.EndToEndId = Guid.NewGuid().ToString("N");
                    p.InstdAmt = new ActiveOrHistoricCurrencyAndAmount3();
                    // Uses the same Convert.ToDecimal as the control sum in GenerateXML, so
                    // CtrlSum matches the sum of these amounts.
                    p.InstdAmt.Value = Convert.ToDecimal(inst.Amount);
                    p.InstdAmt.Ccy = "EUR";
                    p.DrctDbtTx = new DirectDebitTransaction6();
                    p.DrctDbtTx.MndtRltdInf = new MandateRelatedInformation62();
                    p.DrctDbtTx.MndtRltdInf.MndtId = inst.AFM;
                    p.DrctDbtTx.MndtRltdInf.DtOfSgntr = new DateTime(2016,2,1);
                    p.DrctDbtTx.MndtRltdInf.DtOfSgntrSpecified = true;
                    p.DrctDbtTx.MndtRltdInf.AmdmntInd = false;
                    p.DrctDbtTx.MndtRltdInf.AmdmntIndSpecified = true;
                    p.DbtrAgt = new BranchAndFinancialInstitutionIdentification43();
                    p.DbtrAgt.FinInstnId = new FinancialInstitutionIdentification73();
                    p.DbtrAgt.FinInstnId.BIC = "ETHNGRAA";
                    p.Dbtr = new PartyIdentification323();
                    p.Dbtr.Nm = inst.MandatorName;
                    p.DbtrAcct = new CashAccount163();
                    p.DbtrAcct.Id = new AccountIdentification4Choice4();
                    p.DbtrAcct.Id.Item = "GR5701109990000099999999999";
                    p.RmtInf = new RemittanceInformation52();
                    // RmtInf is created for every transaction, but Ustrd is filled only when
                    // Reason is non-empty.
                    if (!string.IsNullOrEmpty(inst.Reason))
                    {
                        p.RmtInf.Ustrd = new[] { inst.Reason };
                    }
                    trans.Add(p);
                }
                
                instr.DrctDbtTxInf = trans.ToArray();
                ret.Add(instr);
            }
            
            return ret;
        }

        /// <summary>
        /// Entry point for a collection file. The header gets the record count and the sum of all
        /// amounts, the body comes from GeneratePmntInf, and both go into a DIASMDDFH envelope with
        /// a single CstmrDrctDbtInitn entry.
        /// </summary>
        public void GenerateXML(string targetPath, InstantPaymentVM vm)
        {
            CustomerDirectDebitInitiationV02 xmlDoc = new CustomerDirectDebitInitiationV02();
            xmlDoc.GrpHdr = GenerateGrpHdr(vm.TransList.Count.ToString(), vm.TransList.Select(x => Convert.ToDecimal(x.Amount)).Sum(), vm.Hdr.OrgCd);
            xmlDoc.PmtInf = GeneratePmntInf(vm).ToArray();
            HeaderType hdr = new HeaderType();
            hdr.Sndr = vm.Hdr.OrgCd;
            hdr.Rcvr = "ETHNGRAA";
            // PadRight only extends the value. A 3-character OrgCd plus the 12-digit timestamp
            // gives 15 characters, so one "0" is appended; a longer value is left as it is.
            hdr.FileRef = $"{vm.Hdr.OrgCd}{DateTime.Now.ToString("yyMMddHHmmss")}".PadRight(16, '0');
            hdr.SrvcID = "ΣΑΧ";
            hdr.TstCode = "P";
            hdr.FType = "XDD";
            hdr.NumGrp = "1";
            DIASMDDFH grp = new DIASMDDFH();
            grp.CstmrDrctDbtInitn = new[] { xmlDoc };
            grp.DIASFileHdr = hdr;
            XmlSerializer s = new XmlSerializer(typeof(DIASMDDFH));
            // The name is DDD, OrgCd, the date as yyMMdd and FileCounter padded to two digits, so
            // counter 5 ends in "05.XMI" and counter 123 keeps all three digits.
            var path = Path.Combine(targetPath, $"DDD{vm.Hdr.OrgCd}{DateTime.Now.ToString("yyMMdd")}{vm.FileCounter.ToString().PadLeft(2,'0')}.XMI");
            // FileMode.Create replaces an existing file of the same name, so reusing a counter on
            // the same day overwrites the earlier file.
            FileStream fs = File.Open(path, FileMode.Create, FileAccess.ReadWrite);
            try
            {
                // UTF8Encoding(false) writes no byte-order mark. Disposing the writer also closes
                // fs; the Close in finally then has no further effect, but it still runs if the
                // writer was never created.
                using (StreamWriter file = new StreamWriter(fs, new UTF8Encoding(false)))
                {
                    s.Serialize(file, grp);
                }
            }
            catch (Exception ex)
            {
                // A serialization error is rethrown with the original as InnerException. A failure
                // in File.Open above is outside the try and propagates unwrapped.
                throw new Exception("Something went wrong during serialization :", ex);
            }
            finally
            {
                fs.Close();
            }

            // Validation runs only after the stream is closed, so it reads the complete file.
            XsdValidate.ValidateXml(path);
        }
        
        #region DDD Environmental

        /// <summary>
        /// Builds the mandate-file group header: MsgId from a prefix, orgId and the time, a fixed
        /// clearing-system item, the initiating party under a proprietary scheme, a fixed
        /// debtor-agent BIC, transaction code MAND, and product as the local instrument code.
        /// </summary>
        protected GroupHeader34 GenerateAssignmentsGrpHdr(string orgId, string product)
        {
            var grpHdr = new GroupHeader34();
            grpHdr.MsgId = "SEPA" + orgId + DateTime.Now.ToString("yyyyMMddHHmmss");
            grpHdr.CreDtTm = DateTime.Now;
            grpHdr.ClrSys = new ClearingSystemIdentification1Choice();
            grpHdr.ClrSys.Item = "RENVAREX";
            grpHdr.InitgPty = new PartyIdentification32();
            grpHdr.InitgPty.Id = new Party6Choice();
            grpHdr.InitgPty.Id.Item = new PersonIdentification51();
            GenericPersonIdentification11 o = new GenericPersonIdentification11();
            o.Id = orgId;
            o.SchmeNm = new PersonIdentificationSchemeName1Choice1();
            o.SchmeNm.ItemElementName = ItemChoiceType17.Prtry;
            o.SchmeNm.Item = "SEPA";
            ((PersonIdentification51)grpHdr.InitgPty.Id.Item).Othr = new[] { o };
            grpHdr.DbtrAgt = new BranchAndFinancialInstitutionIdentification4();
            grpHdr.DbtrAgt.FinInstnId = new FinancialInstitutionIdentification7();
            grpHdr.DbtrAgt.FinInstnId.BIC = "ETHNGRAA";
            grpHdr.TxCd = GroupHeader34TxCd.MAND;
            grpHdr.PmtTpInf = new PaymentTypeInformation22();
            grpHdr.PmtTpInf.SvcLvl = new ServiceLevel8Choice();
            grpHdr.PmtTpInf.SvcLvl.ItemElementName = ItemChoiceType20.Cd;
            grpHdr.PmtTpInf.SvcLvl.Item = "SEPA";
            grpHdr.PmtTpInf.LclInstrm = new LocalInstrument2Choice();
            grpHdr.PmtTpInf.LclInstrm.ItemElementName = ItemChoiceType21.Cd;
            grpHdr.PmtTpInf.LclInstrm.Item = product;
            return grpHdr;
        }
        /// <summary>
        /// Builds one mandate per record in list order, with no grouping. A bad sequence type,
        /// signing date or account aborts the whole list with an exception.
        /// </summary>
        protected List <MandateInformation20> GenerateMndtInf(AssignmentsVM vm, string orgId)
        {
            var count = 0;
            var allRecs = vm.TransList.Count;
            List<MandateInformation20> ret = new List<MandateInformation20>();
            foreach (var item in vm.TransList)
            {
                count++;
                RaiseProgressChanged((int)Math.Round((decimal)count / allRecs * 100));
                MandateInformation20 p = new MandateInformation20();
                // TxId joins the fixed prefix, orgId, the running count padded to four digits and
                // the current time. The third record gets 0003; counts above 9999 keep all their
                // digits.
                p.TxId = "RENVAREX" + orgId + count.ToString().PadLeft(4, '0') + DateTime.Now.ToString("yyyyMMddHHmmss");
                p.PmtMtd = PaymentMethod2Code.DD;
                // Only OOFF and RCUR are accepted here; FRST and FNAL, which GeneratePmntInf
                // allows, throw.
                SequenceType1Code seq = SequenceType1Code.RCUR;
                switch (item.SequenceType)
                {
                    case "OOFF":
                        seq = SequenceType1Code.OOFF;
                        break;
                    case "RCUR":
                        seq = SequenceType1Code.RCUR;
                        break;
                    default:
                        throw new Exception($"Η τιμή που δόθηκε στο πεδίο sequence type δεν υπστηρίζεται:{item.SequenceType}");
                }
                p.SeqTp = seq;
                p.SeqTpSpecified = true;
                var culture = System.Globalization.CultureInfo.InvariantCulture;
                DateTime tmpDate;
                // Requires a two-digit day, a two-digit month and a four-digit year separated by
                // slashes, under the invariant culture. A day without its leading zero, or a null
                // or empty value, fails and throws.
                if (!DateTime.TryParseExact(item.SigningDate, "dd/MM/yyyy", culture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal,
                    out tmpDate))
                {
                    throw new Exception($"Η τιμή που δόθηκε στο πεδίο Ημερομηνία Υπογραφής δεν είναι αποδεκτή:{item.SigningDate}");
                }
                p.DtOfSgntr =  tmpDate;
                p.DtOfSgntrSpecified = true;
                p.MndtId = item.RefCd;
                p.Dbtr = new PartyIdentification32();
                p.Dbtr.Nm = item.MandatorName;
                // The debtor Id is added only for a non-empty AFM, with scheme code TXID;
                // otherwise only the name is written.
                if(item.AFM != null && item.AFM.Length>0)
                {
                    p.Dbtr.Id = new Party6Choice();
                    p.Dbtr.Id.Item = new PersonIdentification51();
                    GenericPersonIdentification11 o = new GenericPersonIdentification11();
                    o.Id = item.AFM;
                    o.SchmeNm = new PersonIdentificationSchemeName1Choice1();
                    o.SchmeNm.Item = "TXID";
                    o.SchmeNm.ItemElementName = ItemChoiceType17.Cd;
                    ((PersonIdentification51)p.Dbtr.Id.Item).Othr = new[] { o };
                }
                
                p.DbtrAcct = new CashAccount16();
                p.DbtrAcct.Id = new AccountIdentification4Choice1();
                p.DbtrAcct.Id.Item = GenerateIBAN(item.DebitAccount);

                ret.Add(p);
            }
            return ret;
        }

        /// <summary>
        /// Returns a 27-character value unchanged, converts an 11-character one with CreateNBGIBAN,
        /// and throws for any other length. The 27-character form is not checked further.
        /// </summary>
        protected string GenerateIBAN(string accountNo)
        {
            if (accountNo.Length == 27)
            {
                return accountNo;
            }
            else if (accountNo.Length == 11)
            {
                return CreateNBGIBAN(accountNo);
                
            }
            else
            {
                throw new Exception($"Η τιμή που δόθηκε στο πεδίο Λογαριασμός Χρέωσης δεν υποστηρίζεται:{accountNo}");
            }
        }

        /// <summary>
        /// Builds an IBAN from an 11-character account. "0" plus the first three characters forms a
        /// four-digit code, the whole value is left-padded to 16 digits, and the check digits come
        /// from a mod-97 over a digit string. Null, blank or wrong-length input returns an empty
        /// string.
        /// </summary>
        protected string CreateNBGIBAN(string value)
        {
            string mod97 = string.Empty;
            string numToProc = string.Empty;
            // Any non-empty seed makes the loop run at least once; this value is never read.
            numToProc = "test";
            string splitCd;
            string accNo;
            // Chunks of at most nine digits keep each Int64 parse small. A remainder has at most
            // two digits, so each later chunk adds at most seven new digits.
            Int32 SplitLength = 9;
            Int64 ModResult = 0;
            Int64 checkDigits = 0;
            if (value == null || value.Trim() == string.Empty || value.Length != 11)
            {
                return "";
            }

            splitCd = "0" + value.Substring(0, 3);
            accNo = value.PadLeft(16, '0');

            // The string has 3 + 4 + 16 + 6 = 29 digits; "12345678901" gives "011" + "0123" +
            // "0000012345678901" + "162700".
            mod97 = "011" + splitCd + accNo + "162700";
            // Each pass reduces the leftmost chunk mod 97 and puts the remainder in front of the
            // rest, which keeps the overall remainder unchanged. Once nine or fewer digits remain,
            // the chunk takes the whole string, Right returns empty, and ModResult holds the final
            // remainder.
            while (numToProc.Length > 0)
            {
                if (mod97.Length < SplitLength)
                {
                    SplitLength = mod97.Length;
                }
                string ProcI = mod97.Substring(0, SplitLength);
                numToProc = Right(mod97, mod97.Length - SplitLength);
                // Leading zeros in a chunk are harmless: "011012300" parses as 11012300.
                ModResult = Convert.ToInt64(ProcI) % 97;
                mod97 = ModResult.ToString() + numToProc;
            }

            // A final remainder of 95 gives 3, padded to "03"; a remainder of 1 gives 97.
            checkDigits = 98 - ModResult;
            return "GR" + checkDigits.ToString().PadLeft(2, '0') + "011" + splitCd + accNo;
        }
        /// <summary>
        /// Returns the last length characters: Right("12345", 3) is "345". A length at or above the
        /// string length returns the whole string, and length 0 returns empty for a non-empty
        /// value.
        /// </summary>
        protected string Right(string value, int length)
        {
            if (String.IsNullOrEmpty(value))
                return string.Empty;
            else if (value.Length > length)
                return value.Substring(value.Length - length);
            else
                return value;
        }
        /// <summary>
        /// Entry point for a mandate file. It uses the same envelope, header values and file-name
        /// pattern as GenerateXML, but fills MndtInfrm instead of CstmrDrctDbtInitn. For the same
        /// OrgCd, day and counter, the two kinds of file therefore overwrite each other.
        /// </summary>
        public void GenerateAssignmentsXML(string targetPath, AssignmentsVM vm)
        {

            StndAlnMndtV20 xmlDoc = new StndAlnMndtV20();
            xmlDoc.GrpHdr = GenerateAssignmentsGrpHdr(vm.Hdr.OrgCd, vm.Hdr.ProductCd);
            xmlDoc.MndtInf = GenerateMndtInf(vm, vm.Hdr.OrgCd).ToArray();
            HeaderType hdr = new HeaderType();
            hdr.Sndr = vm.Hdr.OrgCd;
            hdr.Rcvr = "ETHNGRAA";
            hdr.FileRef = $"{vm.Hdr.OrgCd}{DateTime.Now.ToString("yyMMddHHmmss")}".PadRight(16, '0');
            hdr.SrvcID = "ΣΑΧ";
            hdr.TstCode = "P";
            hdr.FType = "XDD";
            hdr.NumGrp = "1";
            DIASMDDFH grp = new DIASMDDFH();
            grp.MndtInfrm = new[] { xmlDoc };
            grp.DIASFileHdr = hdr;
            XmlSerializer s = new XmlSerializer(typeof(DIASMDDFH));
            var path = Path.Combine(targetPath, $"DDD{vm.Hdr.OrgCd}{DateTime.Now.ToString("yyMMdd")}{vm.FileCounter.ToString().PadLeft(2,'0')}.XMI");
            FileStream fs = File.Open(path, FileMode.Create, FileAccess.ReadWrite);
            try
            {
                using (StreamWriter file = new StreamWriter(fs, new UTF8Encoding(false)))
                {
                    s.Serialize(file, grp);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Something went wrong during serialization :", ex);
            }
            finally
            {
                fs.Close();
            }

            XsdValidate.ValidateXml(path);
        }
        #endregion
    }
}
