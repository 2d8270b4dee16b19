/*
 * Holds the editable state of a batch of assignments for data binding: one Header with
 * organisation code and product, and an observable list of Transactions rows. Each validated
 * string setter runs the shared static validator on the new value and stores the value whatever
 * the outcome. It then raises PropertyChanged and sets a matching HasError flag to the negated
 * result. The nested setters use the static validator directly, so it must be set through a
 * constructor or the static Validator property before any field is assigned. EnableAFMcheck
 * switches the rule every row's RefCd is checked against and rechecks the rows already in the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ConversionLib.ViewModel
{
    [Serializable]
    public class AssignmentsVM : INotifyPropertyChanged
    {
        /// <summary>
        /// IsModified and HasNoError are only stored and announced here; no code in this class
        /// derives them from the row flags.
        /// </summary>
        private bool _IsModified = false;
        private bool _HasNoError;
        private bool _EnableAFMcheck;
        private DateTime _CurrentDate;
        private int _FileCounter;
        private string _FilePathOutput;
        /// <summary>
        /// Static, so every instance shares it, and so do the nested Header and Transactions
        /// setters. Constructing another view model with a validator replaces it for all of them.
        /// </summary>
        private static AbstractVMvalidator _Validator;

        /// <summary>
        /// Like the other setters, this one notifies only when the value actually changes, so
        /// assigning the current value raises no PropertyChanged.
        /// </summary>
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
        /// Toggling this recomputes HasErrorRefCd for every row. When on, RefCd must pass the AFM
        /// rule; when off, it must pass the plain RefCd rule.
        /// </summary>
        public bool EnableAFMcheck
        {
            get { return _EnableAFMcheck; }
            set
            {
                if (value != _EnableAFMcheck)
                {
                    // The static row flag is set first, so RefCd values entered after this switch
                    // are checked by the same rule the loop applies below.
                    Transactions.EnableAFMcheck = value;
                    AbstractVMvalidator.ValidationEventArgs e;

                    // A row revalidates only when its RefCd changes, so existing rows must be
                    // rechecked here or they would keep flags from the old rule. For example, a
                    // RefCd that passes the RefCd rule but fails the AFM rule goes from unflagged
                    // to flagged when the check is switched on.
                    foreach (Transactions trans in TransList)
                    {
                        if (value)
                        {
                            e = _Validator.AFM(trans.RefCd);
                            // Equivalent to !e.Result: a failed check marks the row as having an
                            // error.
                            trans.HasErrorRefCd = (e.Result == true) ? false : true;
                        }
                        else
                        {
                            e = _Validator.RefCd(trans.RefCd);
                            trans.HasErrorRefCd = (e.Result == true) ? false : true;
                        }
                    }

                    // The static row flag holds one value for all Transactions of every
                    // AssignmentsVM, while this field belongs to this view model alone.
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

        //---------------- EVENTS ----------------
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Bindings match the given string against property names, so it must equal the property
        /// name exactly for the view to refresh.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        // =================================================

        public Header Hdr { get; set; }
        /// <summary>
        /// Both constructors create it, and the EnableAFMcheck setter iterates it directly, so a
        /// caller that replaces it must not leave it null.
        /// </summary>
        public ObservableCollection<Transactions> TransList { get; set; }

        /// <summary>
        /// Leaves the static validator as it is. Field setters then use whatever validator an
        /// earlier instance or the Validator property supplied.
        /// </summary>
        public AssignmentsVM()
        {
            TransList = new ObservableCollection<Transactions>();
        }

        /// <summary>
        /// Overwrites the static validator for every AssignmentsVM and its nested rows, not just
        /// this instance.
        /// </summary>
        public AssignmentsVM(AbstractVMvalidator validator)
        {
            _Validator = validator;
            TransList = new ObservableCollection<Transactions>();
        }

        ~AssignmentsVM()
        {}


        /// <summary>
        /// Gives static access to the same field the constructor sets, so a validator can be
        /// supplied before any instance exists.
        /// </summary>
        public static AbstractVMvalidator Validator
        {
            get { return _Validator; }
            set { _Validator = value; }
        }

        // ---------------- INNER CLASS ---------------
        public class Header : INotifyPropertyChanged
        {
            /// <summary>
            /// Both fields start null while their error flags start true, so a new header reports
            /// both fields as invalid until valid values are set.
            /// </summary>
            private string _OrgCd;
            private string _ProductCd;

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
                        // Validation runs before the value is stored, but a failing value is still
                        // kept; only HasErrorOrgCd records the outcome. Throws
                        // NullReferenceException if no validator has been set.
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = AssignmentsVM._Validator.OrgCd(value);
                        _OrgCd = value;
                        this.NotifyPropertyChanged("OrgCd");
                        // The flag is set after the OrgCd notification, so a listener reacting to
                        // OrgCd still sees the flag for the previous value.
                        this.HasErrorOrgCd = (e.Result == true) ? false : true;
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
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = AssignmentsVM._Validator.Product(value);
                        _ProductCd = value;
                        this.NotifyPropertyChanged("ProductCd");
                        this.HasErrorProductCd = (e.Result == true) ? false : true;
                    }
                }
            }

            /// <summary>
            /// Builds a new list of new option objects on every read. ID and Description carry the
            /// same text.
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

            // ---------------- EVENT ---------------

            public event PropertyChangedEventHandler PropertyChanged;
            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            /// <summary>
            /// These start true, so an untouched header reports both fields as errors, and the
            /// flags change and notify only once a passing value arrives.
            /// </summary>
            private bool _HasErrorOrgCd = true;
            private bool _HasErrorProductCd = true;

            public class ProductCdOption
            {
                public string ID { get; set; }
                public string Description { get; set; }
            }
        }

        public class Transactions : INotifyPropertyChanged
        {
            /// <summary>
            /// Static, so one flag serves every Transactions row of every AssignmentsVM. It is set
            /// through the outer EnableAFMcheck, which also rechecks existing rows.
            /// </summary>
            private static bool _EnableAFMcheck;
            private int _RecordPosition;
            private string _UniqueId;
            /// <summary>
            /// The default is one of the two SequenceTypeList IDs, so a bound selector starts with
            /// an entry chosen. SequenceType itself is never validated.
            /// </summary>
            private string _SequenceType = "RCUR";
            private string _RefCd;
            private string _DebitAccount;
            private string _MandatorName;
            /// <summary>
            /// Today's date as two-digit day, two-digit month and four-digit year. InvariantCulture
            /// keeps '/' as the separator, because in a custom format '/' otherwise becomes the
            /// current culture's date separator.
            /// </summary>
            private string _SigningDate = DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            /// <summary>
            /// RefCd, DebitAccount and MandatorName start flagged because they start null.
            /// SigningDate and AFM start unflagged: SigningDate already holds today's date, and the
            /// AFM setter accepts empty input.
            /// </summary>
            private bool _HasErrorRefCd = true;
            private bool _HasErrorDebitAccount = true;
            private bool _HasErrorMandatorName = true;
            private bool _HasErrorSigningDate;
            private bool _HasErrorAFM;
            private string _AFM;

            /// <summary>
            /// The setter only stores the value and raises nothing, since a static property has no
            /// instance PropertyChanged to raise.
            /// </summary>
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
            /// <summary>
            /// RecordPosition and UniqueId are stored and announced without any validation.
            /// </summary>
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

            public bool HasErrorRefCd
            {
                get { return _HasErrorRefCd; }
                set
                {
                    if (value != _HasErrorRefCd)
                    {
                        _HasErrorRefCd = value;
                        this.NotifyPropertyChanged("HasErrorRefCd");
                    }
                }
            }
            public string RefCd
            {
                get { return _RefCd; }
                set
                {
                    if (value != _RefCd)
                    {
                        // Reads the static flag at the moment of assignment. A RefCd entered while
                        // the check is off is rechecked against the AFM rule only when the outer
                        // EnableAFMcheck is switched on.
                        if (AssignmentsVM.Transactions._EnableAFMcheck)
                        {
                            ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = AssignmentsVM._Validator.AFM(value);             
                            _RefCd = value;
                            this.NotifyPropertyChanged("RefCd");
                            this.HasErrorRefCd = (e.Result == true) ? false : true;
                        }
                        else
                        {
                            // Both branches store and notify in the same order; only the validator
                            // method differs, AFM when the check is on and RefCd otherwise.
                            ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = AssignmentsVM._Validator.RefCd(value);
                            _RefCd = value;
                            this.NotifyPropertyChanged("RefCd");
                            this.HasErrorRefCd = (e.Result == true) ? false : true;
                        }
                    }
                }
            }

            public bool HasErrorDebitAccount
            {
                get { return _HasErrorDebitAccount; }
                set
                {
                    if (value != _HasErrorDebitAccount)
                    {
                        _HasErrorDebitAccount = value;
                        this.NotifyPropertyChanged("HasErrorDebitAccount");
                    }
                }
            }
            public string DebitAccount
            {
                get { return _DebitAccount; }
                set
                {
                    if (value != _DebitAccount)
                    {
                        // DebitAccount, MandatorName and SigningDate follow the same order:
                        // validate, store regardless of outcome, notify, then update the flag.
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = AssignmentsVM._Validator.DebitAccount(value);
                        _DebitAccount = value;
                        this.NotifyPropertyChanged("DebitAccount");
                        this.HasErrorDebitAccount = (e.Result == true) ? false : true;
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
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = AssignmentsVM._Validator.MandatorName(value);
                        _MandatorName = value;
                        this.NotifyPropertyChanged("MandatorName");
                        this.HasErrorMandatorName = (e.Result == true) ? false : true;
                    }
                }
            }

            public bool HasErrorSigningDate
            {
                get { return _HasErrorSigningDate; }
                set
                {
                    if (value != _HasErrorSigningDate)
                    {
                        _HasErrorSigningDate = value;
                        this.NotifyPropertyChanged("HasErrorSigningDate");
                    }
                }
            }
            public string SigningDate
            {
                get { return _SigningDate; }
                set
                {
                    if (value != _SigningDate)
                    {
                        // The text is validated as typed and never parsed into a DateTime here, so
                        // text in another format is stored and only flagged.
                        ConversionLib.ViewModel.AbstractVMvalidator.ValidationEventArgs e = AssignmentsVM._Validator.SigningDate(value);
                        _SigningDate = value;
                        this.NotifyPropertyChanged("SigningDate");
                        this.HasErrorSigningDate = (e.Result == true) ? false : true;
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
                        // The change check runs before trimming. Replacing "123" with " 123"
                        // therefore passes it, is trimmed back to "123" and is announced again. A
                        // null value throws NullReferenceException at Trim.
                        value = value.Trim();
                        // Blank or all-space input trims to empty and counts as valid: "   "
                        // becomes "" with HasErrorAFM false. Only non-empty text reaches the AFM
                        // validator.
                        if (!String.IsNullOrEmpty(value))
                        {
                            AbstractVMvalidator.ValidationEventArgs e = AssignmentsVM._Validator.AFM(value);
                            HasErrorAFM = (e.Result == true) ? false : true;
                        }
                        else
                        {
                            HasErrorAFM = false;
                        }
                        // Here the flag is updated before the value is stored and announced, so a
                        // listener reacting to the AFM change already sees the new flag.
                        _AFM = value;
                        this.NotifyPropertyChanged("AFM");
                    }
                }
            }

            /// <summary>
            /// Offers only OOFF and RCUR and is rebuilt on every read.
            /// </summary>
            public List<SequenceTypeOption> SequenceTypeList
            {
                get
                {
                    return new List<SequenceTypeOption>() 
                    {
                        new SequenceTypeOption() {ID="OOFF", Description="OOFF"},
                        new SequenceTypeOption() {ID="RCUR", Description="RCUR"}
                    };
                }
            }
            // ---------------- EVENTS ---------------
            public event PropertyChangedEventHandler PropertyChanged;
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
