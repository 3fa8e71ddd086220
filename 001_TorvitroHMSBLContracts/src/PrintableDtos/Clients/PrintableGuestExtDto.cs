/*
 * Extends the printable guest with a LegalRepresentative. When the guest has one, it is wrapped as
 * its own PrintableGuestDto using the same registry; when the guest has none, the property is
 * null. All the other fields come from the ReservationGuest base constructor.
 */
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Tags;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Clients
{
	public class PrintableGuestExtDto:PrintableGuestDto
	{
		private PrintableGuestExtDto()
		{

		}

		public PrintableGuestDto LegalRepresentative { get; set; }

		public PrintableGuestExtDto(IDictionaryRegistry dictionaries, ReservationGuest guest, Entities.Reservation reservation = null) : base(dictionaries, guest, reservation)
		{
			LegalRepresentative = guest.LegalRepresentative == null ? null : new PrintableGuestDto(dictionaries, guest.LegalRepresentative);
		}
	}
}
