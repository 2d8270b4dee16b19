// Stand-in for the IbanValidator library, which can't be had here: only the member that
// ConversionLib calls, handing the IBAN check-digit test on to the IbanNet package.
using IbanNet;

namespace IbanValidator
{
    public class Validator
    {
        readonly IbanNet.IbanValidator _validator = new IbanNet.IbanValidator();

        /// <summary>
        /// True when the text is an IBAN whose check digits are right.
        /// </summary>
        public bool CheckDigitAccountIBAN(string input)
        {
            return _validator.Validate(input).IsValid;
        }
    }
}
