/*
 * Public payment card model holding the cardholder, contact, billing address and card details. The
 * internal constructor copies all sixteen fields from a PmtCardItem, and ToPmtCardItem copies the
 * same sixteen into a new one, so the two types round trip field for field.
 */
namespace SELVILOR.SDK.Models
{
    public class PmtCard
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
        /// <summary>
        /// Stored as given, with no range check on month or year.
        /// </summary>
        public int ExpireMonth;
        public int ExpireYear;
        public string CCV;

        public PmtCard() { }

		/// <summary>
		/// A field added to the class has to be copied here and in ToPmtCardItem, or it is lost in
		/// one direction.
		/// </summary>
		internal PmtCard(SELVILOR.SDK.Models.Internal.PmtCardItem card)
		{
			this.Address1 = card.Address1;
			this.Address2 = card.Address2;
			this.CardNumber = card.CardNumber;
			this.CCV = card.CCV;
			this.City = card.City;
			this.CompanyName = card.CompanyName;
			this.Country = card.Country;
			this.Email = card.Email;
			this.ExpireMonth = card.ExpireMonth;
			this.ExpireYear = card.ExpireYear;
			this.FirstName = card.FirstName;
			this.Id = card.Id;
			this.LastName = card.LastName;
			this.Phone = card.Phone;
			this.State = card.State;
			this.Zip = card.Zip;
		}

		internal Internal.PmtCardItem ToPmtCardItem()
		{
			// A new item is built on each call, so later changes to this card do not reach it.
			Internal.PmtCardItem card = new Internal.PmtCardItem();
			card.Address1 = this.Address1;
			card.Address2 = this.Address2;
			card.CardNumber = this.CardNumber;
			card.CCV = this.CCV;
			card.City = this.City;
			card.CompanyName = this.CompanyName;
			card.Country = this.Country;
			card.Email = this.Email;
			card.ExpireMonth = this.ExpireMonth;
			card.ExpireYear = this.ExpireYear;
			card.FirstName = this.FirstName;
			card.Id = this.Id;
			card.LastName = this.LastName;
			card.Phone = this.Phone;
			card.State = this.State;
			card.Zip = this.Zip;

			return card;
		}
    }
}
