/*
 * Converts a fixed-width direct-debit flat file into a pain.008 CustomerDirectDebitInitiationV02,
 * wrapped in a DIASMDDFH envelope, and writes it as XML. ParseText routes each line by its
 * two-character record code to the Hdr, Dtl or Trl constructors, which cut fields at fixed
 * offsets. GenerateXML then builds the group header from the detail count and amount sum, one
 * payment-information block per sequence type, and the file header, then serializes and validates
 * the file. Subclasses reuse the generic Internal methods with their own record types. A header
 * record must have been parsed before GenerateXML runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ConversionLib.InputForRenvarex
{
    public class Flat2Pain008MainALU : Raw_RecordCollection
    {
        /// <summary>
        /// SetupCulture sets the code page that ParseFile reads with, so it must run before any
        /// parsing.
        /// </summary>
        public Flat2Pain008MainALU (InputData indt)
        {
            this.SetupCulture();
            _indt = indt;
        }

        protected override void ParseText(string rawLineText)
        {
            ParseTextInternal<Hdr, Dtl, Trl>(rawLineText, 
                x => new Hdr(rawLineText),
                y => new Dtl(rawLineText),
                z => new Trl(rawLineText)
                );
        }

        /// <summary>
        /// The factories ignore their argument and capture rawLineText instead. A line shorter than
        /// two characters, including an empty line, makes Substring throw. A repeated "01" or "05"
        /// line replaces the earlier Header or Trailer, while each "03" line appends a detail.
        /// </summary>
        protected void ParseTextInternal<H, D, T>(string rawLineText, Func<string, H> h_fnc, Func<string, D> d_fnc, Func<string, T> t_fnc)
            where H : Raw_RecordHeader
            where D : Raw_RecordDetail
            where T : Raw_RecordTrailer
        {
            string IND = rawLineText.Substring(0, 2);

            switch (IND)
            {
                case "01":
                    this.Header = h_fnc(rawLineText);
                    break;

                case "03":
                    this.Details.Add(d_fnc(rawLineText));
                    break;

                case "05":
                    this.Trailer = t_fnc(rawLineText);
                    break;

                // Any other record code stops parsing with an exception naming the code and the
                // three record types in use.
                default:
                    throw new Exception(string.Format("This indicator {0} is not currently supported for this Record Type with Header: {1}, Details: {2}, Trailer {3}", IND, typeof(H), typeof(D), typeof(T)));
            }
        }

        /// <summary>
        /// ttlRecs and ttlAmt come from GenerateXMLInternal. When OrgFormat is "2",
        /// Constants.ALUMINUM_ORGCD replaces orgId in both MsgId and the initiating party id.
        /// </summary>
        protected GroupHeader39 GenerateGrpHdr(string ttlRecs, decimal ttlAmt, string orgId)
        {
            GroupHeader39 grpHdr = new GroupHeader39();
            // MsgId is "SEPY", then the organisation code, then the local time as yyyyMMddHHmmss.
            // With a 4-character code that gives 22 characters.
            grpHdr.MsgId = "SEPY" + (this._indt.OrgFormat.Trim() == "2" ? Constants.ALUMINUM_ORGCD : orgId) + DateTime.Now.ToString("yyyyMMddHHmmss");
            grpHdr.CreDtTm = DateTime.Now;
            grpHdr.NbOfTxs = ttlRecs;
            grpHdr.CtrlSum = ttlAmt;
            grpHdr.CtrlSumSpecified = true;

            grpHdr.InitgPty = new PartyIdentification323();
            grpHdr.InitgPty.Id = new Party6Choice3();
            grpHdr.InitgPty.Id.Item = new PersonIdentification54();

            var renvarexOrg = new GenericPersonIdentification14();
            renvarexOrg.Id = _indt.OrgFormat.Trim() == "2" ? Constants.ALUMINUM_ORGCD : orgId;
            renvarexOrg.SchmeNm = new PersonIdentificationSchemeName1Choice4();
            renvarexOrg.SchmeNm.ItemElementName = ItemChoiceType45.Prtry;
            renvarexOrg.SchmeNm.Item = "SEPA";
            ((PersonIdentification54)grpHdr.InitgPty.Id.Item).Othr = new GenericPersonIdentification14[] { renvarexOrg };

            return grpHdr;
        }

        /// <summary>
        /// Requires every detail to be a D and Header to be an H; otherwise a cast throws. An empty
        /// Details list yields an empty list and never divides by total.
        /// </summary>
        protected List<PaymentInstructionInformation4> GeneratePmntInf<H, D>()
            where H: Flat2Pain008MainALU.Hdr 
            where D: Flat2Pain008MainALU.Dtl
        {
            int cur = 0, total = this.Details.Count;
            List<PaymentInstructionInformation4> listPmntInf = new List<PaymentInstructionInformation4>();

            // Groups keep the order in which each sequence type first appears in the file, and
            // details keep file order within a group. Each group becomes one payment-information
            // block.
            foreach (var t in this.Details.GroupBy(x => ((D)x).SeqType).Select(grp => new { SeqType = grp.Key, Instances = grp.ToList() }))
            {
                PaymentInstructionInformation4 pmInf = new PaymentInstructionInformation4();
                
                // Formatting with "N" gives 32 hex digits without hyphens, so every block gets a
                // fresh id on every run.
                pmInf.PmtInfId = Guid.NewGuid().ToString("N");
                pmInf.PmtMtd = PaymentMethod2Code1.DD;

                pmInf.PmtTpInf = new PaymentTypeInformation20();
                pmInf.PmtTpInf.SvcLvl = new ServiceLevel8Choice3();
                pmInf.PmtTpInf.SvcLvl.ItemElementName = ItemChoiceType48.Cd;
                pmInf.PmtTpInf.SvcLvl.Item = "SEPA";

                pmInf.PmtTpInf.LclInstrm = new LocalInstrument2Choice3();
                pmInf.PmtTpInf.LclInstrm.ItemElementName = ItemChoiceType49.Cd;
                // "0" selects CORE; any other value, including null, selects B2B.
                pmInf.PmtTpInf.LclInstrm.Item = (_indt.LclInstrm == "0" ? "CORE" : "B2B");

                pmInf.PmtTpInf.SeqTp = t.SeqType;
                pmInf.PmtTpInf.SeqTpSpecified = true;

                // The header date must match dd.MM.yyyy exactly or ParseExact throws
                // FormatException.
                pmInf.ReqdColltnDt = DateTime.ParseExact(((H)this.Header).ReqCollectionDate, "dd.MM.yyyy", null);
                pmInf.Cdtr = new PartyIdentification323 { Nm = _indt.OrgName };

                pmInf.CdtrAcct = new CashAccount163();
                pmInf.CdtrAcct.Id = new AccountIdentification4Choice4();
                // Spaces are stripped so an IBAN typed in groups becomes one token.
                pmInf.CdtrAcct.Id.Item = _indt.IBAN.Replace(" ", "");

                pmInf.CdtrAgt = new BranchAndFinancialInstitutionIdentification43();
                pmInf.CdtrAgt.FinInstnId = new FinancialInstitutionIdentification73();
                pmInf.CdtrAgt.FinInstnId.BIC = "ETHNGRAA";

                pmInf.CdtrSchmeId = new PartyIdentification323();
                pmInf.CdtrSchmeId.Id = new Party6Choice3();
                pmInf.CdtrSchmeId.Id.Item = new PersonIdentification54();
                var renvarexOrg = new GenericPersonIdentification14();
                // Unlike the group header, the creditor scheme id carries no scheme name.
                renvarexOrg.Id = _indt.OrgFormat.Trim() == "2" ? Constants.ALUMINUM_ORGCD : ((H)this.Header).KWD_ORG;
                ((PersonIdentification54)pmInf.CdtrSchmeId.Id.Item).Othr = new GenericPersonIdentification14[] { renvarexOrg };

                var dt9 = new List<DirectDebitTransactionInformation9>();
                foreach (Raw_RecordDetail rd in t.Instances)
                {
                    D d = (D)rd;
                    ++cur;
                    // cur counts across all groups, so progress reaches 100 only at the last
                    // detail overall. Math.Round on decimal rounds half to even: detail 1 of 8
                    // gives 12.5, reported as 12, and 2 of 3 gives 66.67, reported as 67.
                    this.RaiseProgressChanged((int)Math.Round((decimal)cur / total * 100));

                    DirectDebitTransactionInformation9 ddt = new DirectDebitTransactionInformation9();

                    ddt.PmtId = new PaymentIdentification1
                    {
                        EndToEndId = d.EndToEndId
                    };

                    // The amount field holds whole cents: "000000000012345" converts to 12345 and
                    // divides to 123.45 EUR. Convert.ToDecimal uses the current culture.
                    ddt.InstdAmt = new ActiveOrHistoricCurrencyAndAmount3
                    {
                        Value = Convert.ToDecimal(d.InstructedAmount) / 100,
                        Ccy = "EUR"
                    };

                    ddt.DrctDbtTx = new DirectDebitTransaction6();
                    ddt.DrctDbtTx.MndtRltdInf = new MandateRelatedInformation62();

                    ddt.DrctDbtTx.MndtRltdInf.MndtId = d.MandateId;
                    // Every transaction gets the same fixed mandate signature date, debtor agent,
                    // debtor name and debtor account; only the mandate id, amount, end-to-end id
                    // and remittance text come from the record.
                    ddt.DrctDbtTx.MndtRltdInf.DtOfSgntr = new DateTime(2016, 2, 1);
                    ddt.DrctDbtTx.MndtRltdInf.DtOfSgntrSpecified = true;
                    ddt.DrctDbtTx.MndtRltdInf.AmdmntInd = false;
                    ddt.DrctDbtTx.MndtRltdInf.AmdmntIndSpecified = true;

                    ddt.DbtrAgt = new BranchAndFinancialInstitutionIdentification43();
                    ddt.DbtrAgt.FinInstnId = new FinancialInstitutionIdentification73();
                    ddt.DbtrAgt.FinInstnId.BIC = "ETHNGRAA";

                    ddt.Dbtr = new PartyIdentification323();
                    ddt.Dbtr.Nm = "NOTPROVIDED";

                    ddt.DbtrAcct = new CashAccount163();
                    ddt.DbtrAcct.Id = new AccountIdentification4Choice4();
                    ddt.DbtrAcct.Id.Item = "GR5701109990000099999999999";

                    ddt.RmtInf = new RemittanceInformation52();
                    // RmtInf is always created, but Ustrd is set only when the trimmed text is
                    // non-empty.
                    if (!string.IsNullOrEmpty(d.Unstructured))
                    {
                        ddt.RmtInf.Ustrd = new string[] { d.Unstructured };
                    }

                    dt9.Add(ddt);
                }

                pmInf.DrctDbtTxInf = dt9.ToArray();

                listPmntInf.Add(pmInf);
            }

            return listPmntInf;
        }

        public override void GenerateXML(string targetPath)
        {
            GenerateXMLInternal<Hdr, Dtl>(targetPath);
        }

        protected void GenerateXMLInternal<H, D>(string targetPath)
            where H: Flat2Pain008MainALU.Hdr
            where D: Flat2Pain008MainALU.Dtl
        {
            CustomerDirectDebitInitiationV02 pain008 = new CustomerDirectDebitInitiationV02();

            // The control sum adds the raw cent values and divides once. For amounts 12345 and
            // 655, that is 13000 / 100 = 130.00.
            pain008.GrpHdr = this.GenerateGrpHdr(Details.Count.ToString(), Details.Select(x => Convert.ToDecimal(((D)x).InstructedAmount)).Sum() / 100, this._indt.OrgFormat.Trim() == "2" ? Constants.ALUMINUM_ORGCD : ((H)this.Header).KWD_ORG);
            pain008.PmtInf = GeneratePmntInf<H, D>().ToArray();

            var hdr = new HeaderType();
            // The sender falls back to the header KWD_ORG unless OrgFormat is "2".
            hdr.Sndr = this._indt.OrgFormat.Trim() == "2" ? Constants.ALUMINUM_ORGCD : ((H)this.Header).KWD_ORG;
            hdr.Rcvr = "ETHNGRAA";
            // FileRef always uses the parsed KWD_ORG, because the header value is only overwritten
            // further down. A 4-character code plus 12 timestamp digits already fills 16
            // characters, so padding applies only to shorter codes.
            hdr.FileRef = string.Format("{0}{1}", ((H)this.Header).KWD_ORG, DateTime.Now.ToString("yyMMddHHmmss")).PadRight(16, '0');
            hdr.SrvcID = "ΣΑΧ";
            hdr.TstCode = "P";
            hdr.FType = "XDD";
            hdr.NumGrp = "1";

            var grp = new DIASMDDFH();
            grp.CstmrDrctDbtInitn = new CustomerDirectDebitInitiationV02[] { pain008 };
            grp.DIASFileHdr = hdr;

            var xs = new XmlSerializer(typeof(DIASMDDFH));

            // This overwrite comes after FileRef, so it affects only the file name below.
            if (_indt.OrgFormat.Trim() == "2")
            {
                ((H)this.Header).KWD_ORG = Constants.ALUMINUM_ORGCD;
            }

            // The name is "DDD", KWD_ORG, yyMMdd and FileCounter padded to at least two digits.
            // Counter 3 becomes "03"; PadLeft never shortens 123.
            string fname = Path.Combine(targetPath, string.Format("DDD{0}{1}{2}.XMI", ((H)this.Header).KWD_ORG, DateTime.Now.ToString("yyMMdd"), this._indt.FileCounter.ToString().PadLeft(2, '0')));
            // FileMode.Create truncates an existing file of the same name.
            using (var fs = File.Open(fname, FileMode.Create, FileAccess.ReadWrite))
            {
                try
                {
                    // UTF8Encoding(false) writes no byte-order mark.
                    using (var sw = new StreamWriter(fs, new UTF8Encoding(false)))
                    {
                        xs.Serialize(sw, grp);
                    }
                }
                catch (Exception ex)
                {
                    // The original exception is kept as InnerException. A partly written file
                    // stays on disk, and validation is skipped.
                    throw new Exception(string.Format("Something went wrong during serialization : {0}", ex.Message), ex);
                }
                finally
                {
                    fs.Close();
                }
            }

            // Validation reads the finished file by path, so it runs only after the streams are
            // closed.
            XsdValidate.ValidateXml(fname);
        }

        public class Hdr : Raw_RecordHeader
        {
            public string ReqCollectionDate { get; set; }

            public string KWD_ORG { get; set; }

            public Hdr(string text)
            {
                // Characters 6–15 hold the collection date that GeneratePmntInf parses; characters
                // 17–20 hold KWD_ORG.
                this.ReqCollectionDate = text.Substring(6, 10).Trim();
                this.KWD_ORG = text.Substring(17, 4).Trim();
            }
        }

        public class Dtl : Raw_RecordDetail
        {
            public string SequenceType { get; set; }

            public string EndToEndId { get; set; }

            public string InstructedAmount { get; set; }

            public string MandateId { get; set; }

            public string Unstructured { get; set; }

            /// <summary>
            /// Computed on each read. It throws if SequenceType is null, which can happen for a Dtl
            /// built with the parameterless constructor and never assigned.
            /// </summary>
            public SequenceType1Code3 SeqType { get { return GetSequenceType(this.SequenceType); } }

            /// <summary>
            /// "9" maps to FNAL, "7" to OOFF and "6" to FRST. Anything else, including an empty
            /// field, is treated as RCUR.
            /// </summary>
            protected SequenceType1Code3 GetSequenceType(string s)
            {
                switch (s.Trim())
                {
                    case "9":
                        return SequenceType1Code3.FNAL;

                    case "7":
                        return SequenceType1Code3.OOFF;

                    case "6":
                        return SequenceType1Code3.FRST;

                    default:
                        return SequenceType1Code3.RCUR;

                }
            }

            /// <summary>
            /// A detail line needs at least 214 characters, or Substring throws. Character 18
            /// between MandateId and the amount is skipped.
            /// </summary>
            public Dtl (string text)
            {
                this.EndToEndId = text.Substring(178, 35).Trim();
                this.InstructedAmount = text.Substring(19, 15).Trim();
                this.MandateId = text.Substring(3, 15).Trim();
                this.Unstructured = text.Substring(37, 140).Trim();

                // Indicates whether the Batch contains payments related to First-Recurring or One off Debits.
                this.SequenceType = text.Substring(213, 1).Trim();
            }

            /// <summary>
            /// Lets subclasses such as the EAS Dtl set the fields with their own offsets.
            /// </summary>
            public Dtl() { }
        }

        public class Trl : Raw_RecordTrailer
        {
            public string RecordsCount { get; set; }

            public string TotalAmount { get; set; }

            /// <summary>
            /// Characters 3–11 hold the record count and 13–27 the total amount, both kept as text.
            /// </summary>
            public Trl(string text)
            {
                this.RecordsCount = text.Substring(3, 9).Trim();
                this.TotalAmount = text.Substring(13, 15).Trim();
            }
        }
    }
}
