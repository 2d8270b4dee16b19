/*
 * Holds the editable state of an instant payment batch for data binding. It has a Header with
 * organisation code, name, account, product and due date, and an observable list of Transactions
 * rows with amount, AFM, mandator name and reason. Each validated string setter calls the shared
 * static validator, keeps the value whatever the outcome, announces it, and sets a HasError flag
 * to the negated result. DueDate is the exception: it is flagged only when null. A validator must
 * be supplied through a constructor or the static Validator property before any field is assigned.
 * EnableAFMcheck switches the rule that checks every row's AFM field and rechecks existing rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ConversionLib.ViewModel
{
    [Serializable]
    public class InstantPaymentVM : INotifyPropertyChanged
    {
        private bool _IsModified = false;
        private bool _HasNoError;
        private bool _EnableAFMcheck;
        private DateTime _CurrentDate;
        private int _FileCounter;
        private string _FilePathOutput;
        /// <summary>
        /// Separate from AssignmentsVM's static validator, so setting one leaves the other
        /// untouched. Every InstantPaymentVM instance and nested row shares this one.
        /// </summary>
        private static AbstractVMvalidator _Validator;
        
        public bool IsModified
        {
            get { return _IsModified; }
            set
            {
                if (value != _IsModified)
                {
                    _IsModified = value;
                    this.NotifyPropertyChanged("IsModified");
                }
            }
        }

        public bool HasNoError
        {
            get { return _HasNoError; }
            set
            {
                if (value != _HasNoError)
                {
                    _HasNoError = value;
                    this.NotifyPropertyChanged("HasNoError");
                }
            }
        }

        /// <summary>
        /// Here the toggled rule applies to the AFM field. When on, each row's AFM must pass the
        /// AFM rule; when off, it is checked with the RefCd rule.
        /// </summary>
        public bool EnableAFMcheck
        {
            get { return _EnableAFMcheck; }
            set
            {
                if (value != _EnableAFMcheck)
                {
                    // Updates the static row flag before rechecking, so rows edited afterwards use
                    // the same rule. This flag belongs only to InstantPaymentVM.Transactions.
                    Transactions.EnableAFMcheck = value;
                    AbstractVMvalidator.ValidationEventArgs e;

                    // Existing rows are rechecked because a row revalidates only when its AFM
                    // changes. The row setter has already trimmed the stored AFM, so the loop
                    // checks exactly the text that is shown.
                    foreach (Transactions trans in TransList)
                    {
                        if (value)
                        {
                            e = _Validator.AFM(trans.AFM);
                            // Same as !e.Result: a failing AFM flags the row.
                            trans.HasErrorAFM = (e.Result == true) ? false : true;
                        }
                        else
                        {
                            e = _Validator.RefCd(trans.AFM);
                            trans.HasErrorAFM = (e.Result == true) ? false : true;
                        }
                    }

                    _EnableAFMcheck = value;
                    this.NotifyPropertyChanged("EnableAFMcheck");
                }
            }
        }

        public DateTime CurrentDate
        {
            get { return _CurrentDate; }
            set
            {
                if (value != _CurrentDate)
                {
                    _CurrentDate = value;
                    this.NotifyPropertyChanged("CurrentDate");
                }
            }
        }

        public int FileCounter
        {
            get { return _FileCounter; }
            set
            {
                if (value != _FileCounter)
                {
                    _FileCounter = value;
                    this.NotifyPropertyChanged("FileCounter");
                }
            }
        }

        public string FilePathOutput
        {
            get { return _FilePathOutput; }
            set
            {
                if (value != _FilePathOutput)
                {
                    _FilePathOutput = value;
                    this.NotifyPropertyChanged("FilePathOutput");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name passed here must match a property name exactly for bindings to refresh.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public Header Hdr { get; set; }
        public ObservableCollection<Transactions> TransList { get; set; }

        /// <summary>
        /// Leaves the static validator untouched, so setters rely on one supplied earlier.
        /// </summary>
        public InstantPaymentVM()
        {
            TransList = new ObservableCollection<Transactions>();
        }

        /// <summary>
        /// Overwrites the static validator for all InstantPaymentVM instances and their rows.
        /// </summary>
        public InstantPaymentVM(AbstractVMvalidator validator)
        {
            _Validator = validator;
            TransList = new ObservableCollection<Transactions>();
        }

        ~InstantPaymentVM()
        {}

        public static AbstractVMvalidator Validator
        {
            get { return _Validator; }
            set { _Validator = value; }
        }

        // ---------------- INNER CLASSES ----------------

        public class Header : INotifyPropertyChanged
        {
            /// <summary>
            /// All five fields start empty with their error flags true, so a new header reports
            /// every field invalid until it is set.
            /// </summary>
            private string _OrgCd;
            private string _OrgName;
            private string _OrgAccount;
            private string _ProductCd;
            private DateTime? _DueDate;

            public bool HasErrorOrgCd
            {
                get { return _HasErrorOrgCd; }
                set
                {
                    if (value != _HasErrorOrgCd)
                    {
                        _HasErrorOrgCd = value;
                        this.NotifyPropertyChanged("HasErrorOrgCd");
                    }
                }
            }
            public string OrgCd
            {
                get { return _OrgCd; }
                set
                {
                    if (value != _OrgCd)
                    {
                        // Validates first, stores even a failing value, notifies, then sets the
                        // flag, so OrgCd listeners see the flag of the previous value. Throws
                        // NullReferenceException if no validator is set.
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.OrgCd(value);
                        _OrgCd = value;
                        this.NotifyPropertyChanged("OrgCd");
                        this.HasErrorOrgCd = (e.Result == true) ? false : true;
                    }
                }
            }

            public bool HasErrorOrgName
            {
                get { return _HasErrorOrgName; }
                set
                {
                    if (value != _HasErrorOrgName)
                    {
                        _HasErrorOrgName = value;
                        this.NotifyPropertyChanged("HasErrorOrgName");
                    }
                }
            }
            public string OrgName
            {
                get { return _OrgName; }
                set
                {
                    if (value != _OrgName)
                    {
                        // OrgName and OrgAccount follow the same validate, store, notify, flag
                        // order.
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.OrgName(value);
                        _OrgName = value;
                        this.NotifyPropertyChanged("OrgName");
                        this.HasErrorOrgName = (e.Result == true) ? false : true;
                    }
                }
            }

            public bool HasErrorOrgAccount
            {
                get { return _HasErrorOrgAccount; }
                set
                {
                    if (value != _HasErrorOrgAccount)
                    {
                        _HasErrorOrgAccount = value;
                        this.NotifyPropertyChanged("HasErrorOrgAccount");
                    }
                }
            }
            public string OrgAccount
            {
                get { return _OrgAccount; }
                set
                {
                    if (value != _OrgAccount)
                    {
                        // The organisation account is checked with the IBAN rule.
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.IBAN(value);
                        _OrgAccount = value;
                        this.NotifyPropertyChanged("OrgAccount");
                        this.HasErrorOrgAccount = (e.Result == true) ? false : true;
                    }
                }
            }

            public bool HasErrorProductCd
            {
                get { return _HasErrorProductCd; }
                set
                {
                    if (value != _HasErrorProductCd)
                    {
                        _HasErrorProductCd = value;
                        this.NotifyPropertyChanged("HasErrorProductCd");
                    }
                }
            }
            public string ProductCd
            {
                get { return _ProductCd; }
                set
                {
                    if (value != _ProductCd)
                    {
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.Product(value);
                        _ProductCd = value;
                        this.NotifyPropertyChanged("ProductCd");
                        this.HasErrorProductCd = (e.Result == true) ? false : true;
                    }
                }
            }

            /// <summary>
            /// Builds a new list on each read with two options whose ID and Description are
            /// identical.
            /// </summary>
            public List<ProductCdOption> ProductCdList
            {
                get
                {
                    return new List<ProductCdOption>() 
                    {
                        new ProductCdOption() {ID="CORE", Description="CORE"}, 
                        new ProductCdOption() {ID="B2B", Description="B2B"}
                    };
                }
            }

            public bool HasErrorDueDate
            {
                get { return _HasErrorDueDate; }
                set
                {
                    if (value != _HasErrorDueDate)
                    {
                        _HasErrorDueDate = value;
                        this.NotifyPropertyChanged("HasErrorDueDate");
                    }
                }
            }
            /// <summary>
            /// Nullable so an unset date can be represented. No validator is called; the only rule
            /// is that a date is present.
            /// </summary>
            public DateTime? DueDate
            {
                get { return _DueDate; }
                set
                {
                    if (value != _DueDate)
                    {
                        _DueDate = value;
                        this.NotifyPropertyChanged("DueDate");

                        // Clearing a chosen date sets DueDate to null and the flag to true. Any
                        // non-null date, past or future, clears the flag.
                        if (value != null)
                        {
                            this.HasErrorDueDate = false;
                        }
                        else
                        {
                            this.HasErrorDueDate = true;
                        }

                    }
                }
            }
            // ---------------- EVENTS ----------------

            public event PropertyChangedEventHandler PropertyChanged;
            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            /// <summary>
            /// These start true, so the flags change, and notify, only once a field receives a
            /// passing value.
            /// </summary>
            private bool _HasErrorOrgCd = true;
            private bool _HasErrorOrgName = true;
            private bool _HasErrorOrgAccount = true;
            private bool _HasErrorProductCd = true;
            private bool _HasErrorDueDate = true;
            public class ProductCdOption
            {
                public string ID { get; set; }
                public string Description { get; set; }
            }
        }

        public class Transactions : INotifyPropertyChanged
        {
            /// <summary>
            /// Static and separate from the AssignmentsVM.Transactions flag; every row of every
            /// InstantPaymentVM shares it.
            /// </summary>
            private static bool _EnableAFMcheck;
            private int _RecordPosition;
            private string _UniqueId;
            private string _Amount;
            private string _AFM;
            private string _MandatorName;
            /// <summary>
            /// Defaults to RCUR, one of the four SequenceTypeList IDs.
            /// </summary>
            private string _SequenceType = "RCUR";
            /// <summary>
            /// Reason starts unflagged, while Amount, AFM and MandatorName start flagged because
            /// they start null.
            /// </summary>
            private bool _HasErrorReason;
            private string _Reason;
            private bool _HasErrorAmount = true;
            private bool _HasErrorAFM = true;
            private bool _HasErrorMandatorName = true;

            public static bool EnableAFMcheck
            {
                get { return _EnableAFMcheck; }
                set
                {
                    if (value != _EnableAFMcheck)
                    {
                        _EnableAFMcheck = value;
                    }
                }
            }

            public int RecordPosition
            {
                get { return _RecordPosition; }
                set
                {
                    if (value != _RecordPosition)
                    {
                        _RecordPosition = value;
                        this.NotifyPropertyChanged("RecordPosition");
                    }
                }
            }

            public string UniqueId
            {
                get { return _UniqueId; }
                set
                {
                    if (value != _UniqueId)
                    {
                        _UniqueId = value;
                        this.NotifyPropertyChanged("UniqueId");
                    }
                }
            }

            public string SequenceType
            {
                get { return _SequenceType; }
                set
                {
                    if (value != _SequenceType)
                    {
                        _SequenceType = value;
                        this.NotifyPropertyChanged("SequenceType");
                    }
                }
            }

            public bool HasErrorAmount
            {
                get { return _HasErrorAmount; }
                set
                {
                    if (value != _HasErrorAmount)
                    {
                        _HasErrorAmount = value;
                        this.NotifyPropertyChanged("HasErrorAmount");
                    }
                }
            }
            public string Amount
            {
                get { return _Amount; }
                set
                {
                    // The change check compares raw input with the stored, stripped text. Typing
                    // "007" over a stored "7" therefore passes, strips back to "7" and is
                    // announced again. A null value throws at Trim.
                    if (value != _Amount)
                    {
                        // Surrounding spaces are trimmed first, so " 007" becomes "007" and then "7".
                        value = value.Trim();
                        // With leading zeros stripped, "000" becomes "" and "0.50" becomes ".50".
                        // The validator sees, and the row stores, this stripped text rather than
                        // what was typed.
                        value = value.TrimStart(new Char[] { '0' });
                        
                        AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.Amount(value);
                                
                        _Amount = value;
                        this.NotifyPropertyChanged("Amount");

                        // Set after the Amount notification, so listeners on Amount still see the
                        // previous flag.
                        this.HasErrorAmount = (e.Result == true) ? false : true;
                    }
                }
            }

            public bool HasErrorAFM
            {
                get { return _HasErrorAFM; }
                set
                {
                    if (value != _HasErrorAFM)
                    {
                        _HasErrorAFM = value;
                        this.NotifyPropertyChanged("HasErrorAFM");
                    }
                }
            }
            public string AFM
            {
                get { return _AFM; }
                set
                {
                    if (value != _AFM)
                    {
                        // Trimmed before validation and storage. A null value throws
                        // NullReferenceException here.
                        value = value.Trim();

                        // Unlike the AssignmentsVM AFM setter, an empty value is not skipped here.
                        // It goes to the AFM or RefCd rule, depending on the static flag.
                        if (InstantPaymentVM.Transactions._EnableAFMcheck)
                        {
                            AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.AFM(value);

                            this.HasErrorAFM = (e.Result == true) ? false : true;
                        }
                        else
                        {
                            AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.RefCd(value);

                            this.HasErrorAFM = (e.Result == true) ? false : true;
                        }

                        // Stored and announced after the flag is set, so listeners on AFM see the
                        // flag for the new value.
                        _AFM = value;
                        this.NotifyPropertyChanged("AFM");
                    }
                }
            }

            public bool HasErrorMandatorName
            {
                get { return _HasErrorMandatorName; }
                set
                {
                    if (value != _HasErrorMandatorName)
                    {
                        _HasErrorMandatorName = value;
                        this.NotifyPropertyChanged("HasErrorMandatorName");
                    }
                }
            }
            public string MandatorName
            {
                get { return _MandatorName; }
                set
                {
                    if (value != _MandatorName)
                    {
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.MandatorName(value);
                        _MandatorName = value;
                        this.NotifyPropertyChanged("MandatorName");
                        this.HasErrorMandatorName = (e.Result == true) ? false : true;
                    }
                }
            }
            public bool HasErrorReason
            {
                get { return _HasErrorReason; }
                set
                {
                    if (value != _HasErrorReason)
                    {
                        _HasErrorReason = value;
                        this.NotifyPropertyChanged("HasErrorReason");
                    }
                }
            }
            public string Reason
            {
                get { return _Reason; }
                set
                {
                    if (value != _Reason)
                    {
                        // Reason is checked with the RemitanceInfo rule.
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = InstantPaymentVM._Validator.RemitanceInfo(value);
                        _Reason = value;
                        this.NotifyPropertyChanged("Reason");
                        this.HasErrorReason = (e.Result == true) ? false : true;
                    }
                }
            }
            

            /// <summary>
            /// Offers four sequence types, against two in AssignmentsVM, and is rebuilt on every
            /// read.
            /// </summary>
            public List<SequenceTypeOption> SequenceTypeList
            {
                get
                {
                    return new List<SequenceTypeOption>() 
                    {
                        new SequenceTypeOption() {ID="FRST", Description="FRST"}, 
                        new SequenceTypeOption() {ID="OOFF", Description="OOFF"},
                        new SequenceTypeOption() {ID="RCUR", Description="RCUR"},
                        new SequenceTypeOption() {ID="FNAL", Description="FNAL"}
                    };
                }
            }
            //---------------- EVENTS ----------------
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Bindings refresh only when the name passed here matches a property name exactly.
            /// </summary>
            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }

            public class SequenceTypeOption
            {
                public string ID { get; set; }
                public string Description { get; set; }
            }
        }
    }
}
