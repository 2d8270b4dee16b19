/*
 * Checks form-field text for the view model: every override returns a ValidationEventArgs whose
 * Result says pass or fail and whose ErrorCd names the field, and null input fails in each one.
 * Free-text fields are checked with regular expressions, account numbers and IBANs with
 * check-digit arithmetic, AFM with a powers-of-two check digit, and dates against today.
 * DebitAccount and IBAN filter on length first, then hand off to the private check helpers and the
 * IbanValidator library.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using IbanValidator;

namespace ConversionLib.ViewModel
{
    public class BasicValidator : AbstractVMvalidator
    {
        /// <summary>
        /// One library validator instance is reused for every IBAN check.
        /// </summary>
        Validator _ibanVal = new Validator();

        public BasicValidator()
            : base()
        {
            this.PopulateErrorMessages();
        }

        public override AbstractVMvalidator.ValidationEventArgs OrgCd(string input)
        {
            if (input == null)
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.OrgCd };
            }

            // Requires exactly four ASCII digits: 0006 passes, while 006 and 00A6 fail.
            Match match = Regex.Match(input, @"^[0-9]{4}$", RegexOptions.IgnoreCase);

            return new AbstractVMvalidator.ValidationEventArgs { Result = match.Success, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.OrgCd };
        }

        public override AbstractVMvalidator.ValidationEventArgs OrgName(string input)
        {
            if (input == null)
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.OrgName };
            }

            // Allows 1 to 70 characters drawn from Latin letters, digits, whitespace, the Greek
            // and Coptic Unicode block and the punctuation in the class; empty text fails.
            Match match = Regex.Match(input, @"^[a-zA-Z0-9-()/\s\p{IsGreekandCoptic}]{1,70}$", RegexOptions.IgnoreCase);

            return new AbstractVMvalidator.ValidationEventArgs { Result = match.Success, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.OrgName };
        }

        public override AbstractVMvalidator.ValidationEventArgs IBAN(string input)
        {
            if (input == null || String.IsNullOrEmpty(input)) 
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.IBAN };
            // Only 11-character account numbers and 27-character IBANs reach the library check;
            // other lengths fail early.
            if (input.Length != 11 && input.Length != 27)
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.IBAN };
            var result = _ibanVal.CheckDigitAccountIBAN(input);            
            return new AbstractVMvalidator.ValidationEventArgs { Result = result, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.IBAN };
        }

        public override AbstractVMvalidator.ValidationEventArgs DebitAccount(string input)
        {
            if (input == null || String.IsNullOrEmpty(input))
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.DebitAccount };

            if (input.Length != 11 && input.Length != 27) 
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.DebitAccount };

            bool result = false;
            // A 27-character value gets the full IBAN rule set, and an 11-character one gets only
            // the account check digits.
            if (input.Length == 27)//IBAN
                result = ValidateIBAN(input);
            else if (input.Length == 11)//Account
                result = ValidateCheckDigit(input);            

            return new AbstractVMvalidator.ValidationEventArgs { Result = result, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.DebitAccount };
        }

        /// <summary>
        /// The checks run left to right and stop at the first failure; together they require GR,
        /// two characters, 011, four characters, then 0 or 1, then 0000, and finally an
        /// 11-character account that must pass ValidateCheckDigit.
        /// </summary>
        bool ValidateIBAN(string input)
        {
            return _ibanVal.CheckDigitAccountIBAN(input)
                && CheckIBAN_AccountNoValidity(input)
                && CheckIBAN_CountryCode(input)
                && CheckIBAN_SystemCode(input)
                && CheckIBAN_Digit12(input)
                && CheckIBAN_ZeroDigits(input);
        }

        bool CheckIBAN_AccountNoValidity(string input)
        {
            // Zero-based characters 16 to 26 are the account number, checked like an 11-digit
            // debit account.
            string account = input.Substring(16, 11);
            return ValidateCheckDigit(account);
        }

        bool CheckIBAN_CountryCode(string input)
        {
            bool result = true;
            if (input.Substring(0, 2) != "GR")
            {
                result = false;
            }            
            return result;
        }

        bool CheckIBAN_SystemCode(string input)
        {
            bool result = true;
            if (input.Substring(4, 3) != "011")
            {
                result = false;
            }
            return result;
        }

        bool CheckIBAN_Digit12(string input)
        {
            bool result = true;
            var digit12 = input.Substring(11, 1);
            if (digit12 != "0" && digit12 != "1")
            {
                result = false;
            }
            return result;
        }

        bool CheckIBAN_ZeroDigits(string input)
        {
            bool result = true;
            if (input.Substring(12, 4) != "0000")
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// An account passes only if its tenth character equals the mod-11 digit of characters four
        /// to nine and its eleventh equals the mod-10 digit of the first ten; a non-digit makes a
        /// generator return null, and the check then fails.
        /// </summary>
        bool ValidateCheckDigit(string input)
        {
            bool result = false;
            // Input shorter than ten characters makes Substring throw; the callers here pass
            // exactly 11.
            string account_WO_CD = input.Substring(0, 10);
            string chkDigit = GenerateCheckDigit(account_WO_CD);
            string accGenerated = account_WO_CD + chkDigit;
            if (String.IsNullOrEmpty(accGenerated) || String.IsNullOrEmpty(chkDigit) || !ValidateCheckDigit2(account_WO_CD))
                return false;
            if (accGenerated.Equals(input)) 
                result = true;

            return result;
        }

        protected bool ValidateCheckDigit2(string account_WO_CD)
        {
            // For a ten-character input, index is 9, so the six digits at zero-based 3 to 8 are
            // weighed and the digit at 9 must match.
            int index = account_WO_CD.Length - 1;
            // Fewer than seven characters leaves no room for six digits plus a check digit.
            if (index < 6) 
                return false;
            int from = index - 6;
            string acc2 = account_WO_CD.Substring(from, 6);
            string checkDigit = account_WO_CD.Substring(index, 1);
            string acc2Generated = GenerateCheckDigit2(acc2);
            return acc2Generated == checkDigit;
        }

        protected string GenerateCheckDigit2(string acc2)
        {
            int digit;
            int result = 0;
            for (int i = 0; i < 6; i++)
            {
                if (!int.TryParse(acc2.Substring(i, 1), out digit)) 
                    return null;
                // Weights run 7, 6, 5, 4, 3, 2; for 123456 the sum is 77.
                result += digit * (7 - i);
            }
            // 77 % 11 is 0, which gives 11, and 11 becomes 0 just as 10 does; for 000001 the sum
            // is 2, which gives 9.
            int stepB = (11 - (result % 11));
            if (stepB > 9) 
                stepB = 0;
            return stepB.ToString();
        }

        protected string GenerateCheckDigit(string account_WO_CD)
        {
            int digit, ps2, acPs;
            int sum = 0;
            // Positions are counted from the left starting at 1; even positions are doubled, and 9
            // is subtracted from any result above 9.
            for (int i = account_WO_CD.Length; i > 0; i--)
            {
                if (!int.TryParse(account_WO_CD.Substring(i - 1, 1), out digit)) 
                    return null;
                ps2 = ((i % 2 == 0) ? digit * 2 : digit);
                acPs = ((ps2 > 9) ? ps2 - 9 : ps2);
                sum += acPs;
            }
            // For 1234567890 the adjusted digits sum to 47, so the digit is 10 - 7 = 3; a sum
            // ending in 0 gives 0.
            int t1 = 10 - (sum % 10);
            if (t1 > 9) t1 = 0;
            return t1.ToString();
        }

        public override AbstractVMvalidator.ValidationEventArgs Product(string input)
        {
            
            if (input == null)
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.Product };
            }
            
            // Case is ignored, so core and b2b also pass.
            Match match = Regex.Match(input, @"^(CORE|B2B)$", RegexOptions.IgnoreCase);

            return new AbstractVMvalidator.ValidationEventArgs { Result = match.Success, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.Product };
        }

        public override AbstractVMvalidator.ValidationEventArgs Amount(string input)
        {
            if (input == null)
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.Amount };
            }

            // Rejects a leading zero; allows up to nine plain digits, or 1 to 3 digits followed by
            // one or two dot-separated groups of three, then an optional comma with one or two
            // decimals. 1500, 1.500,5 and 1.500.000,25 pass; 0,50, 1500.00 and 1,234 fail.
            Match match = Regex.Match(input, @"^(?!0)(?:\d{1,9}|\d{1,3}(?:\.\d{3}){1,2})(?:\,\d{1,2})?$", RegexOptions.IgnoreCase);

            return new AbstractVMvalidator.ValidationEventArgs { Result = match.Success, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.Amount };
        }

        public override AbstractVMvalidator.ValidationEventArgs RefCd(string input)
        {
            // Null and empty both fail before the regex, which allows 1 to 35 characters from the
            // same set as OrgName.
            if (string.IsNullOrEmpty(input))
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.RefCd };
            }

            Match match = Regex.Match(input, @"^[a-zA-Z0-9-()/\s\p{IsGreekandCoptic}]{1,35}$", RegexOptions.IgnoreCase);

            return new AbstractVMvalidator.ValidationEventArgs { Result = match.Success, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.RefCd };
        }

        public override AbstractVMvalidator.ValidationEventArgs AFM(string input)
        {            
            if (string.IsNullOrEmpty(input))
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.AFM };
            }

            bool result = false;            
            // Only nine digits reach the arithmetic, and the all-zero value is rejected even
            // though its check digit would match.
            if (Regex.Match(input, @"^\d{9}$", RegexOptions.IgnoreCase).Success && input != "000000000")
            {
                char[] chars = input.ToCharArray();
                double power = 0;
                double checkDigit, digit;
                double sum = 0;
                // The loop walks from the last character; power 0 skips the check digit itself, so
                // the eighth digit is weighed by 2, the seventh by 4, and so on up to the first by
                // 256.
                for (var len = chars.Length; len >= 1; len--)
                {
                    if (!power.Equals(0))
                    {
                        digit = int.Parse(chars[len - 1].ToString());
                        sum += digit * Math.Pow(2, power);
                    }
                    power++;
                }
                checkDigit = int.Parse(chars[chars.Length - 1].ToString());
                // For 12345678 followed by the check digit, the sum is 1004, 1004 % 11 = 3 and 3 %
                // 10 = 3, so only a last digit of 3 passes.
                if ((sum % 11 % 10) == checkDigit)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }

            return new AbstractVMvalidator.ValidationEventArgs { Result = result, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.AFM };
        }

        public override AbstractVMvalidator.ValidationEventArgs MandatorName(string input)
        {
            if (input == null)
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.MandatorName };
            }

            // Uses the same character set and 1 to 70 length as OrgName.
            Match match = Regex.Match(input, @"^[a-zA-Z0-9-()/\s\p{IsGreekandCoptic}]{1,70}$", RegexOptions.IgnoreCase);

            return new AbstractVMvalidator.ValidationEventArgs { Result = match.Success, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.MandatorName };
        }

        public override AbstractVMvalidator.ValidationEventArgs RemitanceInfo(string input)
        {
            if (input == null)
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.RemitanceInfo };
            }

            // Zero length is allowed, so empty text passes while null fails.
            Match match = Regex.Match(input, @"^[a-zA-Z0-9-()/\s\p{IsGreekandCoptic}]{0,140}$", RegexOptions.IgnoreCase);

            return new AbstractVMvalidator.ValidationEventArgs { Result = match.Success, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.RemitanceInfo };
        }

        public override AbstractVMvalidator.ValidationEventArgs SigningDate(string input)
        {
            if (input == null)
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.SigningDate };
            }

            // The regex allows -, space, / or . as separators and years 1900 to 2099, but the
            // parse below accepts only slashes.
            Match match = Regex.Match(input, @"^(0[1-9]|[12][0-9]|3[01])[- /.](0[1-9]|1[012])[- /.](19|20)\d\d$", RegexOptions.IgnoreCase);

            bool tmpResult = true;
            if (match.Success)
            {
                var culture = System.Globalization.CultureInfo.InvariantCulture;
                DateTime dt = System.DateTime.MaxValue;
                // A failed parse leaves MaxValue, which lies after today, so 01.02.2020 or
                // 31/02/2020 fails even though the regex matched.
                if (!System.DateTime.TryParseExact(input, "dd/MM/yyyy", culture, System.Globalization.DateTimeStyles.None, out dt))
                    dt = System.DateTime.MaxValue;
                // The date may be today or earlier, judged by the local clock.
                if (dt.Date <= System.DateTime.Now.Date)
                {
                    tmpResult = true;
                }
                else
                {
                    tmpResult = false;
                }
            }
            // tmpResult stays true when the regex fails, so the regex result alone decides that
            // case.
            return new AbstractVMvalidator.ValidationEventArgs { Result = (match.Success & tmpResult), ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.SigningDate };
        }

        public override AbstractVMvalidator.ValidationEventArgs DueDate(string input)
        {
            // Same dd/MM/yyyy parse as SigningDate, but the date must be today or later.
            DateTime dt;
            // With no regex step here, the accepted year range is whatever TryParseExact accepts.
            bool result = input != null && System.DateTime.TryParseExact(input, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt) && dt.Date >= System.DateTime.Now.Date;
            return new AbstractVMvalidator.ValidationEventArgs { Result = result, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.DueDate };
        }

        public override AbstractVMvalidator.ValidationEventArgs SequenceType(string input)
        {
            if (input == null)
            {
                return new AbstractVMvalidator.ValidationEventArgs { Result = false, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.SequenceType };
            }

            // There is no IgnoreCase here, so only the four upper-case codes pass; frst fails.
            Match match = Regex.Match(input, @"^(FRST|OOFF|RCUR|FNAL)$");

            return new AbstractVMvalidator.ValidationEventArgs { Result = match.Success, ErrorCd = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.SequenceType };
        }
    }
}
