using System;
using System.Collections.Generic;
using System.Linq;

namespace ConversionLib.OutputFromRenvarex
{
    /// <summary>
    /// The procedure is as described in the "Δομή ανταποκρίσεων αρχείου εντολών κινήσεων φακέλων εγκεκριμένων πληρωμών (Πάγια Εντολή)" section of this document.
    /// </summary>
    public class FlatInstrMain : FlatInstrRoot
    {
        /// <summary>
        /// Builds the header from the first message, or leaves the date blank when there is none.
        /// </summary>
        protected override FlatResponse.Hdr GenerateHdr()
        {
            try
            {
                HdrInstr hdrInstr = new HdrInstr
                {
                    KWD_REC = "01",
                    FILLER1 = " ",
                    KWD_TRAP = "11",
                    DATE_SYSTEM = new string(' ', 10),
                    FILLER2 = " ",
                };
                // The processing date is taken only from the first message's group header. Without
                // messages, the ten blanks set above keep the field at its fixed width.
                if (_doc.MndtInfrm != null && _doc.MndtInfrm.Length > 0)
                    hdrInstr.DATE_SYSTEM = _doc.MndtInfrm[0].GrpHdr.CreDtTm.ToString("dd.MM.yyyy");
                hdrInstr.FILLER3 = new string(' ', 84);

                return hdrInstr;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, and its message is
                // repeated after the prefix.
                throw new Exception($"There was an error generating the header of the flat response instruction file: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Header record. The widths add up to 101 characters before the line break.
        /// </summary>
        public class HdrInstr : FlatResponse.Hdr
        {
            /// <summary>
            /// 2 + 1 + 2 + 1 + 10 + 1 + 84
            /// </summary>
            public HdrInstr() : base() { }

            /// <summary>
            /// ΛΕΙΤΟΥΡΓΙΚΟΣ ΚΩΔΙΚΟΣ ΑΡΧΕΙΟΥ. Πρέπει να είναι ΚΩΔ-ΕΓΓΡ=01
            /// </summary>
            public string KWD_REC { get; set; }
            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER1 { get; set; }
            /// <summary>
            /// Πρέπει να είναι ΚΩΔ-ΣΥΝ=11
            /// </summary>
            public string KWD_TRAP { get; set; }
            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER2 { get; set; }
            /// <summary>
            /// Η ημερομηνία επεξεργασίας των ανταποκρίσεων. ΕΡΓ-ΣΥΣ= ΗΗ.ΜΜ.ΕΕΕΕ. Στην περίπτωση που δε Συμπληρωθεί να είναι Bλάνκο.
            /// </summary>
            public string DATE_SYSTEM { get; set; }
            /// <summary>
            /// (Κενό) - 84
            /// </summary>
            public string FILLER3 { get; set; }

            public override string ToString()
            {
                // Header and detail lines end with a newline, but the trailer does not. The last
                // line of the file therefore has no line break.
                return $"{KWD_REC}{FILLER1}{KWD_TRAP}{FILLER2}{DATE_SYSTEM}{FILLER3}{Environment.NewLine}";
            }
        }

        /// <summary>
        /// Produces one detail line per mandate across all messages, in input order.
        /// </summary>
        protected override List<FlatResponse.Dtl> GenerateDtls()
        {
            try
            {
                List<FlatResponse.Dtl> dtls = new List<FlatResponse.Dtl>();
                // When there are no messages the list is empty. The trailer then reports zero
                // lines and zero mandates.
                if (_doc.MndtInfrm != null) foreach (StndAlnMndtV20 msg in _doc.MndtInfrm)
                        foreach (MandateInformation20 mndtInfrm in msg.MndtInf)
                        {
                            DtlInstr dtlInstr = new DtlInstr
                            {
                                /// ΛΕΙΤΟΥΡΓΙΚΟΣ ΚΩΔΙΚΟΣ ΓΡΑΜΜΗΣ. Πρέπει να είναι ΚΩΔ-ΛΓΡ=03
                                KWD_REC = "03",
                                /// (Κενό)
                                FILLER1 = " ",
                                /// Αριθμός αναφοράς Πάγιας Εντολής με αριστερή στοίχιση(ΑΡ-ΑΝΑΦ-ΠΕ-ΑΝΤ)*
                                KWD_PAG_ENTOL = mndtInfrm.MndtId.PadRight(15).Substring(0, 15),
                                /// (Κενό)
                                FILLER2 = " ",
                                /// (Κενό)
                                FILLER3 = " ",
                                /// Επωνυμία οφειλέτη (τελικός οφειλέτης αν υπάρχει) 30 θέσεις
                                NAME = (mndtInfrm.UltmtDbtr != null && !string.IsNullOrEmpty(mndtInfrm.UltmtDbtr.Nm)) ? mndtInfrm.UltmtDbtr.Nm.PadRight(30).Substring(0, 30) : mndtInfrm.Dbtr.Nm.PadRight(30).Substring(0, 30),
                                /// (Κενό)
                                FILLER4 = " ",
                            };
                            // The group header's transaction code decides the operation code and
                            // which date fills DATE_ANATH. MANA gives "2" with the signature date,
                            // and MANI gives "1" with the revocation date.
                            switch (msg.GrpHdr.TxCd)
                            {
                                case GroupHeader34TxCd.MANA:
                                    /// Ανάθεση χρεώσεως - Ημερομηνία Υπόγραφής Εντολής Πάγιας Εισπράξεως
                                    dtlInstr.KWD_ERG = "2";
                                    dtlInstr.DATE_ANATH = mndtInfrm.DtOfSgntr.ToString("dd.MM.yyyy");
                                    break;
                                case GroupHeader34TxCd.MANI:
                                    /// Ανάκληση εντολής - Ημερομηνία Ανάκλησης
                                    dtlInstr.KWD_ERG = "1";
                                    dtlInstr.DATE_ANATH = mndtInfrm.RvctnDt.ToString("dd.MM.yyyy");
                                    break;
                                default:
                                    // Any other code throws. The wrapper below turns that into a
                                    // failure of the whole detail generation, so no partial list
                                    // is returned.
                                    throw new Exception(string.Format("The specified TxCd {0} is not supported.", msg.GrpHdr.TxCd.ToString()));
                            }
                            /// (Κενό)
                            dtlInstr.FILLER5 = (!mndtInfrm.SeqTpSpecified || mndtInfrm.SeqTp == SequenceType1Code.RCUR) ? new string(' ', 38) : (mndtInfrm.SeqTp == SequenceType1Code.OOFF ? $"9{new string(' ', 37)}" : null);
                            dtls.Add(dtlInstr);
                        }
                return dtls;
            }
            catch (Exception ex)
            {
                // The inner exception is kept, so the failing TxCd or a null reference from the
                // input stays visible.
                throw new Exception($"There was an error generating the trailer of the flat response file: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Detail line for one mandate. Every field must keep its fixed width, because the bank
        /// reads columns by position.
        /// </summary>
        public class DtlInstr : FlatResponse.Dtl
        {
            /// <summary>
            /// 2[79 + 15] + (1 + 15 + 1 + 1 + 30 + 1 + 10) + (1 + 1)
            /// </summary>
            public DtlInstr() : base() { }

            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER1 { get; set; }
            /// <summary>
            /// Αριθμός αναφοράς Πάγιας Εντολής με αριστερή στοίχιση(ΑΡ-ΑΝΑΦ-ΠΕ-ΑΝΤ)*
            /// </summary>
            public string KWD_PAG_ENTOL { get; set; }
            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER2 { get; set; }
            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER3 { get; set; }
            /// <summary>
            /// Επωνυμία οφειλέτη
            /// </summary>
            public string NAME { get; set; }
            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER4 { get; set; }
            /// <summary>
            /// Ημερομηνία Υπόγραφής ή Ανάκλησης Εντολής Πάγιας Εισπράξεως
            /// </summary>
            public string DATE_ANATH { get; set; }
            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER5 { get; set; }

            public override string ToString()
            {
                // KWD_ERG is written between FILLER2 and FILLER3, not in the order the properties
                // are set. Moving it would shift every later column.
                return $"{KWD_REC}{FILLER1}{KWD_PAG_ENTOL}{FILLER2}{KWD_ERG}{FILLER3}{NAME}{FILLER4}{DATE_ANATH}{FILLER5}{Environment.NewLine}";
            }
        }

        /// <summary>
        /// Counts are taken from Details, so the trailer must be generated after the detail lines.
        /// </summary>
        protected override FlatResponse.Trl GenerateTrl()
        {
            try
            {
                // Groups the detail lines by operation code. Keys are distinct, so SingleOrDefault
                // below returns at most one group per code. A code that never occurs gives null,
                // which is then counted as 0.
                var flatMndts = Details.GroupBy(x => x.KWD_ERG).Select(grp => new { MandateType = grp.Key, Instances = grp.Count() });
                var mndtAna = flatMndts.SingleOrDefault(x => x.MandateType == "2");
                var mndtAnak = flatMndts.SingleOrDefault(x => x.MandateType == "1");


                TrlInstr trlInstr = new TrlInstr
                {
                    /// ΛΕΙΤΟΥΡΓΙΚΟΣ ΚΩΔΙΚΟΣ ΓΡΑΜΜΗΣ. Πρέπει να είναι ΚΩΔ-ΛΓΡ=05
                    KWD_REC = "05",
                    /// (Κενό)
                    FILLER1 = " ",
                    /// Σύνολο Γραμμών Καθε Αρχείου. Αριθμείται από την αρχή της επεξεργασίας με ξεχωριστό μετρητή για κάθε Πάγια Εντολή
                    SYNOLIKA_TEM = Details.Count.ToString().PadLeft(5, '0').Substring(0, 5),
                    /// Κενό
                    FILLER2 = " ",
                    /// Σύνολο Πάγιων Εντολών το οποίο καλύπτει όλα τα εισιτήρια που έχουν "ΚΩΔΙΚΟ ΑΠΟΤΕΛΕΣΜΑΤΩΝ="2" (Ανάθεση χρεώσεως)
                    TEM_ANATH = (mndtAna != null ? mndtAna.Instances : 0).ToString().PadLeft(5, '0').Substring(0, 5),
                    /// Κενό
                    FILLER3 = " ",
                    /// Σύνολο Αποευθύνσεων το οποίο καλύπτει όλα τα εισιτήρια που έχουν "ΚΩΔΙΚΟ ΑΠΟΤΕΛΕΣΜΑΤΩΝ=1" (Ανάκληση εντολής)
                    TEM_ANAKL = (mndtAnak != null ? mndtAnak.Instances : 0).ToString().PadLeft(5, '0').Substring(0, 5),
                    /// (Κενό) - 80
                    FILLER4 = new string(' ', 80),
                };
                return trlInstr;
            }
            catch (Exception ex)
            {
                // The grouping and formatting errors are wrapped with the original exception kept
                // as the inner exception.
                throw new Exception($"There was an error generating the trailer of the flat response instruction file: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Trailer record. The widths add up to 100 characters, with no line break.
        /// </summary>
        public class TrlInstr : FlatResponse.Trl
        {
            /// <summary>
            /// 2 + 1 + 5 + 1 + 5 + 1 + 5 + 80
            /// </summary>
            public TrlInstr() : base() { }

            /// <summary>
            /// ΛΕΙΤΟΥΡΓΙΚΟΣ ΚΩΔΙΚΟΣ ΓΡΑΜΜΗΣ. Πρέπει να είναι ΚΩΔ-ΛΓΡ=05
            /// </summary>
            public string KWD_REC { get; set; }
            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER1 { get; set; }
            /// <summary>
            /// Σύνολο Γραμμών Καθε Αρχείου. Αριθμείται από την αρχή της επεξεργασίας με ξεχωριστό μετρητή για κάθε Πάγια Εντολή
            /// </summary>
            public string SYNOLIKA_TEM { get; set; }
            /// <summary>
            /// Κενό
            /// </summary>
            public string FILLER2 { get; set; }
            /// <summary>
            /// Σύνολο Πάγιων Εντολών το οποίο καλύπτει όλα τα εισιτήρια που έχουν "ΚΩΔΙΚΟ ΑΠΟΤΕΛΕΣΜΑΤΩΝ="2" (Ανάθεση χρεώσεως)
            /// </summary>
            public string TEM_ANATH { get; set; }
            /// <summary>
            /// Κενό
            /// </summary>
            public string FILLER3 { get; set; }
            /// <summary>
            /// Σύνολο Αποευθύνσεων το οποίο καλύπτει όλα τα εισιτήρια που έχουν "ΚΩΔΙΚΟ ΑΠΟΤΕΛΕΣΜΑΤΩΝ=1" (Ανάκληση εντολής)
            /// </summary>
            public string TEM_ANAKL { get; set; }
            /// <summary>
            /// (Κενό)
            /// </summary>
            public string FILLER4 { get; set; }

            public override string ToString()
            {
                return $"{KWD_REC}{FILLER1}{SYNOLIKA_TEM}{FILLER2}{TEM_ANATH}{FILLER3}{TEM_ANAKL}{FILLER4}";
            }
        }
    }
}
