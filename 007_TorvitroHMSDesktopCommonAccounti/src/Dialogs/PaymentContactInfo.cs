/*
 * Holds one guest's contact for a payment: the guest's name, the kind of contact and the contact
 * string.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
	public class PaymentContactInfo
	{
		public string GuestFullName { get; }

		public PaymentContactType ContactType { get; }

		public string Contact { get; }

		public PaymentContactInfo(string guestName, PaymentContactType type, string contact)
		{
			this.GuestFullName = guestName;
			this.ContactType = type;
			this.Contact = contact;
		}

		/// <summary>
		/// Lists that show the object without a template display only the contact string.
		/// </summary>
		public override string ToString()
		{
			return this.Contact;
		}
	}
}
