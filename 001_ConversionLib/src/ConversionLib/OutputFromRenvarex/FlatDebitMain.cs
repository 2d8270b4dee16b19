/*
 * Builds the flat debit response from the deserialized DIAS envelope held in _doc. It writes a
 * header record carrying the response date, one detail record per rejected status-report
 * transaction and per notification transaction, and a trailer with counts and the amount total.
 * The three overrides are hooks of FlatResponse; GenerateTrl reads the Details list, so it depends
 * on the detail records being produced first. Each hook wraps any failure in an exception naming
 * the record it was building and keeps the original as the inner exception. The record classes
 * join their fields by plain concatenation, so every width comes from the values set here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConversionLib.OutputFromRenvarex
{
    /// <summary>
    /// Flat debit response from the status reports (pain.002) and debit notifications (camt.054)
    /// of a DIAS response. Every record is 250 characters; the detail columns match the flat debit
    /// file that Flat2Pain008MainALU reads.
    /// </summary>
    public class FlatDebitMain : FlatResponse
    {
        /// <summary>
        /// The processing date is the creation date of the first status report, else of the first
        /// notification; without either it stays blank.
        /// </summary>
        protected override FlatResponse.Hdr GenerateHdr()
        {
            try
            {
                // DATE_SYSTEM starts as 10 blanks, the width of a dd.MM.yyyy date, so the record
                // keeps 250 characters when no message supplies a date.
                HdrDbt hdrDbt = new HdrDbt
                {
                    KWD_REC = "01",
                    FILLER1 = " ",
                    KWD_TRAP = "11",
                    FILLER2 = " ",
                    DATE_SYSTEM = new string(' ', 10),
                    FILLER3 = new string(' ', 234),
                };
                // A null or empty status-report array falls through to the notifications; a
                // message without GrpHdr throws here and the catch below wraps it.
                if (_doc.CstmrPmtStsRpt != null && _doc.CstmrPmtStsRpt.Length > 0)
                    hdrDbt.DATE_SYSTEM = _doc.CstmrPmtStsRpt[0].GrpHdr.CreDtTm.ToString("dd.MM.yyyy");
                else if (_doc.BkToCstmrDbtCdtNtfctn != null && _doc.BkToCstmrDbtCdtNtfctn.Length > 0)
                    hdrDbt.DATE_SYSTEM = _doc.BkToCstmrDbtCdtNtfctn[0].GrpHdr.CreDtTm.ToString("dd.MM.yyyy");
                return hdrDbt;
            }
            catch (Exception ex)
            {
                throw new Exception($"There was an error generating the header of the flat response debit file: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Header record: 2 + 1 + 2 + 1 + 10 + 234 = 250 characters and a line break.
        /// </summary>
        public class HdrDbt : FlatResponse.Hdr
        {
            public string KWD_REC { get; set; }
            public string FILLER1 { get; set; }
            public string KWD_TRAP { get; set; }
            public string FILLER2 { get; set; }
            public string DATE_SYSTEM { get; set; }
            public string FILLER3 { get; set; }

            public override string ToString()
            {
                // Environment.NewLine makes the break "\r\n" on Windows and "\n" elsewhere.
                return $"{KWD_REC}{FILLER1}{KWD_TRAP}{FILLER2}{DATE_SYSTEM}{FILLER3}{Environment.NewLine}";
            }
        }

        /// <summary>
        /// One line per rejected transaction of the status reports (result "1"), then one per
        /// transaction of the notifications: "0" for a SUCCESSFUL entry, "1" for any other.
        /// </summary>
        protected override List<FlatResponse.Dtl> GenerateDtls()
        {
            try
            {
                List<FlatResponse.Dtl> dtls = new List<FlatResponse.Dtl>();
                // Only the envelope arrays are null-checked and the inner arrays are iterated
                // directly. A report lacking OrgnlPmtInfAndSts or TxInfAndSts therefore throws a
                // NullReferenceException that the catch wraps.
                if (_doc.CstmrPmtStsRpt != null) foreach (CustomerPaymentStatusReportV03 pain002 in _doc.CstmrPmtStsRpt)
                        foreach (OriginalPaymentInformation1 orgnlPmtInf in pain002.OrgnlPmtInfAndSts)
                            foreach (PaymentTransactionInformation25 tx in orgnlPmtInf.TxInfAndSts)
                            {
                                // Accepted and pending transactions produce no line; only RJCT
                                // ones are written, all with result "1".
                                if (tx.TxSts != TransactionIndividualStatus3Code.RJCT)
                                    continue;
                                OriginalTransactionReference13 txRef = tx.OrgnlTxRef;
                                // Each ?. yields null at the first absent level, and CreateDtl
                                // turns null into blanks. The amount is null too when the choice's
                                // Item is not an ActiveOrHistoricCurrencyAndAmount3.
                                dtls.Add(CreateDtl(
                                    txRef?.MndtRltdInf?.MndtId,
                                    (txRef?.Amt?.Item as ActiveOrHistoricCurrencyAndAmount3)?.Value,
                                    "1",
                                    txRef?.RmtInf?.Ustrd?.FirstOrDefault(),
                                    tx.OrgnlEndToEndId));
                            }
                // Notification lines follow all status-report lines, so the file lists the
                // pain.002 rejections first.
                if (_doc.BkToCstmrDbtCdtNtfctn != null) foreach (BankToCustomerDebitCreditNotificationV03 camt054 in _doc.BkToCstmrDbtCdtNtfctn)
                        foreach (AccountNotification5 ntfctn in camt054.Ntfctn)
                            foreach (ReportEntry3 ntry in ntfctn.Ntry)
                                foreach (EntryDetails2 ntryDtl in ntry.NtryDtls)
                                    foreach (EntryTransaction3 txDtl in ntryDtl.TxDtls)
                                    {
                                        // The code comparison is ordinal and case-sensitive, so
                                        // "successful" or a missing BkTxCd gives "1". Every
                                        // transaction under one entry shares that entry's result.
                                        dtls.Add(CreateDtl(
                                            txDtl.Refs?.MndtId,
                                            txDtl.AmtDtls?.TxAmt?.Amt?.Value,
                                            ntry.BkTxCd?.Prtry?.Cd == "SUCCESSFUL" ? "0" : "1",
                                            txDtl.RmtInf?.Ustrd?.FirstOrDefault(),
                                            txDtl.Refs?.EndToEndId));
                                    }
                return dtls;
            }
            catch (Exception ex)
            {
                throw new Exception($"There was an error generating the details of the flat response debit file: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// An absent value is written as blanks of its field's width.
        /// </summary>
        DtlDbt CreateDtl(string mandateId, decimal? amount, string result, string remittance, string endToEndId)
        {
            // Mandate id and remittance are padded and then cut, e.g. a 20-character id keeps its
            // first 15. END_TO_END is only padded, so an id over 35 characters lengthens the line
            // past 250.
            return new DtlDbt
            {
                KWD_REC = "03",
                FILLER1 = " ",
                KWD_PAG_ENTOL = (mandateId ?? "").PadRight(15).Substring(0, 15),
                FILLER2 = " ",
                POSO = FormatAmount(amount),
                FILLER3 = " ",
                KWD_ERG = result,
                FILLER4 = " ",
                AITIOLOGIA = (remittance ?? "").PadRight(140).Substring(0, 140),
                FILLER5 = " ",
                END_TO_END = (endToEndId ?? "").PadRight(35),
                FILLER6 = new string(' ', 37),
            };
        }

        /// <summary>
        /// Right-aligned in 15 characters with a dot and two decimals, e.g. "        1234.50".
        /// </summary>
        string FormatAmount(decimal? amount)
        {
            // Formatting follows GetNumberFormat's group separator and decimal digits. A null
            // amount becomes 15 blanks, and text longer than 15 characters is not cut.
            return (amount.HasValue ? amount.Value.ToString("N", GetNumberFormat()) : "").PadLeft(15);
        }

        /// <summary>
        /// Detail record: 2 + 1 + 15 + 1 + 15 + 1 + 1 + 1 + 140 + 1 + 35 + 37 = 250 characters and
        /// a line break.
        /// </summary>
        public class DtlDbt : FlatResponse.Dtl
        {
            /// <summary>
            /// KWD_REC and KWD_ERG are inherited from FlatResponse.Dtl, which lets GenerateTrl
            /// count results on the base type without casting.
            /// </summary>
            public string FILLER1 { get; set; }
            public string KWD_PAG_ENTOL { get; set; }
            public string FILLER2 { get; set; }
            public string POSO { get; set; }
            public string FILLER3 { get; set; }
            public string FILLER4 { get; set; }
            public string AITIOLOGIA { get; set; }
            public string FILLER5 { get; set; }
            public string END_TO_END { get; set; }
            public string FILLER6 { get; set; }

            public override string ToString()
            {
                return $"{KWD_REC}{FILLER1}{KWD_PAG_ENTOL}{FILLER2}{POSO}{FILLER3}{KWD_ERG}{FILLER4}{AITIOLOGIA}{FILLER5}{END_TO_END}{FILLER6}{Environment.NewLine}";
            }
        }

        /// <summary>
        /// Counts and total are taken from Details, so the trailer comes after the detail lines.
        /// </summary>
        protected override FlatResponse.Trl GenerateTrl()
        {
            try
            {
                // The cast needs every detail to be a DtlDbt, as GenerateDtls builds them. Blank
                // amounts are skipped and the rest are parsed with the same format they were
                // written in, e.g. "10.00", blank and "2.50" total 12.50.
                decimal total = Details.Cast<DtlDbt>().Where(x => x.POSO.Trim().Length > 0).Sum(x => decimal.Parse(x.POSO, GetNumberFormat()));
                // Counts are zero-padded to nine digits, e.g. 3 becomes "000000003". Since each
                // line carries "0" or "1", TEM_EXOF plus TEM_ANEX equals SYNOLIKA_TEM.
                return new TrlDbt
                {
                    KWD_REC = "05",
                    FILLER1 = " ",
                    SYNOLIKA_TEM = Details.Count.ToString().PadLeft(9, '0'),
                    FILLER2 = " ",
                    SYNOLIKO_POSO = FormatAmount(total),
                    FILLER3 = " ",
                    TEM_EXOF = Details.Count(x => x.KWD_ERG == "0").ToString().PadLeft(9, '0'),
                    FILLER4 = " ",
                    TEM_ANEX = Details.Count(x => x.KWD_ERG == "1").ToString().PadLeft(9, '0'),
                    FILLER5 = new string(' ', 202),
                };
            }
            catch (Exception ex)
            {
                throw new Exception($"There was an error generating the trailer of the flat response debit file: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Trailer record: 2 + 1 + 9 + 1 + 15 + 1 + 9 + 1 + 9 + 202 = 250 characters, with no line
        /// break.
        /// </summary>
        public class TrlDbt : FlatResponse.Trl
        {
            public string KWD_REC { get; set; }
            public string FILLER1 { get; set; }
            public string SYNOLIKA_TEM { get; set; }
            public string FILLER2 { get; set; }
            public string SYNOLIKO_POSO { get; set; }
            public string FILLER3 { get; set; }
            public string TEM_EXOF { get; set; }
            public string FILLER4 { get; set; }
            public string TEM_ANEX { get; set; }
            public string FILLER5 { get; set; }

            public override string ToString()
            {
                // There is no line break, so the file ends right after the trailer's filler.
                return $"{KWD_REC}{FILLER1}{SYNOLIKA_TEM}{FILLER2}{SYNOLIKO_POSO}{FILLER3}{TEM_EXOF}{FILLER4}{TEM_ANEX}{FILLER5}";
            }
        }
    }
}
