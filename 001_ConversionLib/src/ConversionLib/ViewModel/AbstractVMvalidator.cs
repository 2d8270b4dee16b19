/*
 * Defines the shared validation contract for the payment view models. Each abstract method takes
 * the raw text of one field and returns a ValidationEventArgs. Its Result says whether the text
 * passed, and its ErrorCd names the rule. Error texts live in a per-instance dictionary that stays
 * empty until PopulateErrorMessages fills it, so that call must come before any ErrorMessage
 * lookup. Subclasses can report outcomes to subscribers of ValidationOutcome through
 * RaiseValidationEvent.
 */
using System;
using System.Collections.Generic;

namespace ConversionLib.ViewModel
{
    abstract public class AbstractVMvalidator
    {
        /// <summary>
        /// Keyed by error code. Only PopulateErrorMessages fills it, since the constructor adds
        /// nothing.
        /// </summary>
        Dictionary<ValidationEventArgs.ErrorCdVals, string> _DIC_ErrMsg =
            new Dictionary<ValidationEventArgs.ErrorCdVals, string>();

        protected AbstractVMvalidator()
        {}

        abstract public ValidationEventArgs OrgCd(string input);
        abstract public ValidationEventArgs OrgName(string input);
        abstract public ValidationEventArgs IBAN(string input);
        abstract public ValidationEventArgs Product(string input);
        abstract public ValidationEventArgs DueDate(string input);
        abstract public ValidationEventArgs SigningDate(string input);
        abstract public ValidationEventArgs SequenceType(string input);
        abstract public ValidationEventArgs AFM(string input);
        abstract public ValidationEventArgs Amount(string input);
        abstract public ValidationEventArgs MandatorName(string input);
        abstract public ValidationEventArgs RemitanceInfo(string input);
        abstract public ValidationEventArgs RefCd(string input);
        abstract public ValidationEventArgs DebitAccount(string input);

        /// <summary>
        /// Throws NotSupportedException for any code not in the dictionary. Before
        /// PopulateErrorMessages runs, that is every code. After it runs, DueDate and SequenceType
        /// still throw, because PopulateErrorMessages never adds them.
        /// </summary>
        public string ErrorMessage(ValidationEventArgs.ErrorCdVals errCd)
        {
            if (_DIC_ErrMsg.ContainsKey(errCd))
            {
                return _DIC_ErrMsg[errCd];
            }
            else
            {
                throw new System.NotSupportedException(string.Format(
                    "The requested error code is not yet supported: {0}", errCd));
            }
        }

        /// <summary>
        /// Uses Dictionary.Add, so a second call on the same instance throws ArgumentException at
        /// the first key already present. An override that also calls this base method must not add
        /// these codes itself.
        /// </summary>
        public virtual void PopulateErrorMessages()
        {
            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.OrgCd,
            "Ο κωδικός οργανισμού πρέπει να αποτελείται από 4 αριθμητικά ψηφία.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.OrgName,
            "Η επωνυμία οργανισμού πρέπει να αποτελείται από 1 έως 70 αλφαριθμητικούς χαρακτήρες.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.IBAN,
            "Ο λογαριασμός Οργανισμού (ΙΒΑΝ) πρέπει να αποτελείται μέχρι 35 χαρακτήρες και να είναι έγκυρος.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.Product,
            "Αποδεκτές τιμές για το προιόν είναι μόνο CORE ή B2B.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.Amount,
            "To ποσό πρέπει να μην είναι μηδενικό και να αποτελείται από 1 έως 9 ακέραια και 2 δεκαδικά ψηφία.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.AFM,
            "Το ΑΦΜ που εισάγατε δεν είναι έγκυρο ως προς την αριθημτική ορθότητα.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.RefCd,
            "Ο κωδικός αναφοράς ανάθεσης είναι υποχρεωτικό αλφαρηθμητικό πεδίο μήκους 1 έως 35 χαρακτήρες.");

            _DIC_ErrMsg.Add(
           ValidationEventArgs.ErrorCdVals.RefCdAFM,
           "Ο κωδικός αναφοράς ανάθεσης δεν είναι έγκυρο ΑΦΜ ως προς την αριθημτική ορθότητα.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.MandatorName,
            "Η επωνυμία εντολέα πρέπει να αποτελείται από 1 έως 70 αλφαριθμητικούς χαρακτήρες.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.RemitanceInfo,
            "Η αιτιολογία είναι προαιρετική και πρέπει να αποτελείται από 0 έως 140 αλφαριθμητικούς χαρακτήρες.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.SigningDate,
            "Η Ημερομηνία Υπογραφής πρέπει να έχει τη μορφή ΗΗ/ΜΜ/ΕΕΕΕ και να αποτελεί ημερομηνία προγενέστερη ή ίση της σημερινής.");

            _DIC_ErrMsg.Add(
            ValidationEventArgs.ErrorCdVals.DebitAccount,
            "Ο Λογαριασμός Χρέωσης πρέπει να αποτελείται είτε από ακριβώς 11 αριθμούς ή από ακριβώς 27 αλφαριθμητκούς χαρακτήρες (IBAN) και να είναι έγκυρος.");
        }

        public event EventHandler<ValidationEventArgs> ValidationOutcome;

        /// <summary>
        /// Copies the delegate to a local before the null check. A handler removed on another
        /// thread between the check and the call then cannot leave a null to invoke.
        /// </summary>
        protected void RaiseValidationEvent(ValidationEventArgs e)
        {
            
            EventHandler<ValidationEventArgs> handler = ValidationOutcome;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Result true means the input passed, and the view models negate it into their HasError
        /// flags. When a validator does not set ErrorCd, it keeps the enum default, OrgCd.
        /// </summary>
        public class ValidationEventArgs : EventArgs
        {
            public bool Result { get; set; }
            public ErrorCdVals ErrorCd { get; set; }

            /// <summary>
            /// PopulateErrorMessages gives a message to twelve of these fourteen codes. RefCdAFM
            /// has a message but no validator method of its own.
            /// </summary>
            public enum ErrorCdVals
            {
                OrgCd,
                OrgName,
                IBAN,
                Amount,
                RemitanceInfo,
                AFM,
                RefCd,
                RefCdAFM,
                Product,
                DueDate,
                SigningDate,
                MandatorName,
                SequenceType,
                DebitAccount
            };
        }
    }
}
