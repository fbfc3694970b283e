/*
 * Serializable payment card record in plain public fields. It holds the cardholder's name, contact
 * details and billing address, plus the card number, expiry month and year, and CCV.
 */
using System;

namespace SELVILOR.SDK.Models.Internal
{
    [Serializable]
    public class PmtCardItem
    {
        public string Id;
        public string FirstName;
        public string LastName;
        public string CompanyName;
        public string Email;
        public string Phone;
        public string Address1;
        public string Address2;
        public string City;
        public string State;
        public string Zip;
        public string Country;
        public string CardNumber;
        public int ExpireMonth;
        public int ExpireYear;
        public string CCV;
    }
}
