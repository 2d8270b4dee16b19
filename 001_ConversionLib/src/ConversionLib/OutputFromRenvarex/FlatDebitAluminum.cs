/*
 * Builds the fixed-width header record of a flat debit response file from the parsed document in
 * _doc. It gathers collection days from pain.002 transaction statuses and from camt.054 entries
 * marked "SUCCESSFUL", allows at most one distinct day, and writes that day into the header.
 * HdrDbtALU holds the header fields, and its ToString joins them into one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConversionLib.OutputFromRenvarex
{
    public class FlatDebitAluminum : FlatDebitMain
    {
        protected override FlatResponse.Hdr GenerateHdr()
        {
            try
            {
                HdrDbtALU hdr = new HdrDbtALU();
                hdr.KWD_REC = "01";
                hdr.FILLER1 = " ";
                hdr.KWD_TRAP = "11";
                hdr.FILLER2 = " ";
                HashSet<DateTime> collectionDates = new HashSet<DateTime>();
                // Both message sources are optional. If neither gives a date, the date field is
                // left blank rather than raising an error.
                if (_doc.CstmrPmtStsRpt != null)
                {
                    foreach (var pain002 in _doc.CstmrPmtStsRpt)
                    {
                        foreach (var orgPmtInfSts in pain002.OrgnlPmtInfAndSts)
                        {
                            foreach (var txInfAndSts in orgPmtInfSts.TxInfAndSts)
                            {
                                // A transaction whose requested collection date is not specified
                                // adds nothing to the set.
                                if (txInfAndSts.OrgnlTxRef.ReqdColltnDtSpecified)
                                {
                                    collectionDates.Add(txInfAndSts.OrgnlTxRef.ReqdColltnDt.Date);
                                }
                            }
                        }
                    }
                }
                if (_doc.BkToCstmrDbtCdtNtfctn != null)
                {
                    foreach (var camt054 in _doc.BkToCstmrDbtCdtNtfctn)
                    {
                        foreach (var ntfctn in camt054.Ntfctn)
                        {
                            foreach (var ntry in ntfctn.Ntry)
                            {
                                // Entries with any other proprietary code add no dates, so they
                                // cannot cause the multiple-dates error.
                                if (ntry.BkTxCd.Prtry.Cd != "SUCCESSFUL")
                                {
                                    continue; // Skip
                                }
                                foreach (var ntryDtl in ntry.NtryDtls)
                                {
                                    foreach (var txDtl in ntryDtl.TxDtls)
                                    {
                                        // Every proprietary related date of a transaction adds its
                                        // day, not only the first.
                                        foreach (var relatedDate in txDtl.RltdDts.Prtry)
                                        {
                                            collectionDates.Add(relatedDate.Dt.Item.Date);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The set removes repeated dates, so many transactions sharing one collection date
                // still count as one. Only the day is kept, so the same day with different times
                // counts as one.
                if (collectionDates.Count > 1)
                {
                    throw new Exception("There was an error generating the header. The CustomerPaymentStatusReportV03(pain.002.001.03) and BankToCustomerDebitCreditNotificationV03(camt.054.001.03) contain multiple collection dates.");
                }
                // The dd.MM.yyyy format always yields ten characters, so PadRight only guards the
                // width. An empty set gives ten spaces, which keeps later fields in place.
                hdr.DATE_EXOFL = collectionDates.Count == 0 ? new string(' ', 10) : collectionDates.Single().ToString("dd.MM.yyyy").PadRight(10);
                // Field widths are 2+1+2+1+10+234, so the header is 250 characters before the
                // newline.
                hdr.FILLER3 = new string(' ', 234);
                return hdr;
            }
            catch (Exception e)
            {
                // Every failure is rewrapped here, including the multiple-dates error, and the
                // original stays as the inner exception.
                throw new Exception($"There was an error generating the header of the flat response instruction file: {e.Message}", e);
            }
        }

        /// <summary>
        /// Holds the header fields, and ToString concatenates them in record order with no padding,
        /// so each value must already have its exact width.
        /// </summary>
        public class HdrDbtALU : Hdr
        {
            #region Properties

            public string KWD_REC { get; set; }
            public string FILLER1 { get; set; }
            public string KWD_TRAP { get; set; }
            public string FILLER2 { get; set; }
            public string DATE_EXOFL { get; set; }
            public string FILLER3 { get; set; }

            #endregion

            public override string ToString()
            {
                return $"{KWD_REC}{FILLER1}{KWD_TRAP}{FILLER2}{DATE_EXOFL}{FILLER3}" + Environment.NewLine;
            }
        }
    }
}
