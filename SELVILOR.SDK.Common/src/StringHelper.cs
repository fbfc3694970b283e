using System;
using System.Linq;
using System.Text;

namespace SELVILOR.SDK.Common
{
    public static class StringHelper
    {
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        private static readonly Random random = new Random();

        //! Random text for file and folder names; safe to call from several threads.
        public static string GenerateRandomString(int length, GenerationStyle style)
        {
            var chars = style == GenerationStyle.Alpha ? Letters : Letters + "0123456789";
            var sb = new StringBuilder(length);
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    sb.Append(chars[random.Next(chars.Length)]);
                }
            }
            return sb.ToString();
        }

        //! A North American number (10 digits, or 11 with a leading 1) as "(NPA) NXX-XXXX",
        //! with "+1 " in front when withCountryCode is set. Any other text is returned as it is.
        public static string GetDisplayPhoneNumber(string number, bool withCountryCode = false)
        {
            var digits = Digits(number);
            if (digits.Length != 10)
            {
                return number;
            }
            return (withCountryCode ? "+1 " : "") + "(" + digits.Substring(0, 3) + ") " + digits.Substring(3, 3) + "-" + digits.Substring(6);
        }

        //! North American numbering plan check: 10 digits (spaces, dashes, dots, brackets and a
        //! leading + or 1 allowed), area code (NPA) and exchange (NXX) each starting with 2-9.
        //! On failure Result is false and Exception says why.
        public static FFResult<bool> CheckNpaNxxNumberStrict(string number)
        {
            string error = null;
            var text = (number ?? "").Trim();
            var digits = Digits(text);
            if (text == "" || text.Any(c => !char.IsWhiteSpace(c) && "0123456789-.()+".IndexOf(c) < 0) || digits.Length != 10)
            {
                error = "The fax number must have 10 digits: area code and number.";
            }
            else if (digits[0] < '2')
            {
                error = "The area code must start with a digit from 2 to 9.";
            }
            else if (digits[3] < '2')
            {
                error = "The exchange (the 3 digits after the area code) must start with a digit from 2 to 9.";
            }
            return error == null ? new FFResult<bool>(true) : new FFResult<bool>(false, new FormatException(error));
        }

        //! "First Last", leaving out a blank part.
        public static string FormatPersonName(string firstName, string lastName)
        {
            return string.Join(" ", new[] { firstName, lastName }.Where(i => !string.IsNullOrWhiteSpace(i)).Select(i => i.Trim()));
        }

        //! The digits of a number, without a leading 1 country code on an 11-digit number.
        private static string Digits(string number)
        {
            var digits = new string((number ?? "").Where(c => c >= '0' && c <= '9').ToArray());
            return digits.Length == 11 && digits[0] == '1' ? digits.Substring(1) : digits;
        }
    }
}
