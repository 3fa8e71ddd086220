/*
 * Flattens a guest record into printable strings and dates. Dictionary ids for countries, document
 * and visa types, language, checkpoint, entry goal, tags and custom fields are resolved through an
 * IDictionaryRegistry. Both public constructors go through InitGuest, which reads GuestInfoBase
 * members, plus the profile number when the guest is a ReservationGuest. The ReservationGuest
 * constructor then adds stay dates, visit purpose, previous address and vehicle info, falling back
 * to reservation dates. Several pairs of properties are filled from one value each:
 * HomeAddress/Address, DocumentType/DocumentTypeName, VisaType/VisaTypeName and
 * TravelPurpose/VisitPurpose.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Events;
using Torvitro.HMS.BL.Contracts.PrintableDtos.Shared;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Tags;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Clients
{
	public class PrintableGuestDto
	{
		/// <summary>
		/// Protected so derived types can be created without running InitGuest; the private
		/// constructor of PrintableGuestExtDto chains to it.
		/// </summary>
		protected PrintableGuestDto()
		{
		}

		public string HomeAddress { get; set; }

		public object Region { get; set; }

		public string FlatNo { get; set; }

		public string BuildingNo { get; set; }

		public string Structure { get; set; }

		public string HouseNo { get; set; }

		public string Street { get; set; }

		public string District { get; set; }

		/// <summary>
		/// The guest entity's own Id; the profile's number goes into GuestProfileGenericNo instead.
		/// </summary>
		public long UniqueId { get; set; }

		public string GuestProfileGenericNo { get; set; }

		public string VehicleInfo { get; set; }

		public string SettlmentType { get; set; }

		public string City { get; set; }

		public string FullName { get; set; }

		public string FullNameWithTitle { get; set; }

		public string LastName { get; set; }

		public string FirstName { get; set; }

		public string MiddleName { get; set; }

		public string Sex { get; set; }

		public int? Age { get; set; }

		public string LanguageCode { get; set; }

		public string Notes { get; set; }

		public string NameWithInitials { get; set; }

		public string Phone { get; set; }

		public string Email { get; set; }

		public string CountryCode { get; set; }

		public string CountryName { get; set; }

		public string Address { get; set; }

		public string DocumentType { get; set; }

		public string DocumentTypeCode { get; set; }

		public string DocumentTypeName { get; set; }

		public string DocumentNumber { get; set; }

		public string DocumentSeries { get; set; }

		public string DocumentDepartmentCode { get; set; }

		public string DocumentIssuerInfo { get; set; }

		public DateTime? DocumentIssueDate { get; set; }

		public DateTime? DocumentExpirationDate { get; set; }

		public DateTime? DocumentRegistrationDate { get; set; }

		public DateTime? BirthDate { get; set; }

		public string BirthCountry { get; set; }

		public string BirthCity { get; set; }

		public string BirthPlaceString { get; set; }

		public string BirthSettlementType { get; set; }

		public string BirthRegion { get; set; }

		public string BirthDistrict { get; set; }

		public string BirthAddress { get; set; }

		public string VisaTypeCode { get; set; }

		public string VisaTypeName { get; set; }

		public int? VisaKind { get; set; }

		public string VisaNumber { get; set; }

		public string VisaSeries { get; set; }

		public DateTime? VisaIssueDate { get; set; }

		public DateTime? VisaExpirationDate { get; set; }

		public DateTime? VisaDecisionDate { get; set; }

		public string VisaTerritory { get; set; }

		public string MigrationCardSeries { get; set; }

		public string MigrationCardNumber { get; set; }

		public DateTime? MigrationCardArrivalDate { get; set; }

		public DateTime? MigrationCardDepartureDate { get; set; }

		/// <summary>
		/// Filled only by the ReservationGuest constructor, with the same visit purpose name as
		/// VisitPurpose.
		/// </summary>
		public string TravelPurpose { get; set; }

		public DateTime? CrossBoardPassDate { get; set; }

		public string CrossBoard { get; set; }

		public string EntryGoal { get; set; }

		public CustomFieldDto[] CustomFields { get; set; }

		public PrintableTagDto[] Tags { get; set; }

		public string Citizenship { get; set; }
		/// <summary>
		/// VisitPurpose, PreviousVisitAddress, ArrivalDate and DepartureDate are set only by the
		/// ReservationGuest constructor, so they stay null when a guest is built through the
		/// GuestInfoBase overload.
		/// </summary>
		public string VisitPurpose { get; set; }
		public string PreviousVisitAddress { get; set; }
		public DateTime? ArrivalDate { get; set; }
		public DateTime? DepartureDate { get; set; }

		public string CitizenshipCode { get; set; }
		public string CitizenshipName { get; set; }
		public string TaxNumber { get; set; }
		public string VisaType { get; set; }


		/// <summary>
		/// Overload resolution uses the static type, so a ReservationGuest passed as GuestInfoBase
		/// lands here and gets no stay dates or visit purpose, only its profile number.
		/// </summary>
		public PrintableGuestDto(IDictionaryRegistry dictionaries, GuestInfoBase guest)
		{
			InitGuest(dictionaries, guest);
		}

		public PrintableGuestDto(IDictionaryRegistry dictionaries, ReservationGuest guest, Entities.Reservation reservation = null)
		{
			InitGuest(dictionaries, guest);

			// An explicit reservation takes precedence over guest.Reservation. If both are null, r
			// is null and the fallbacks below yield null.
			var r = reservation ?? guest.Reservation;
			// Order of precedence: the guest's own date, then the reservation's actual date, then
			// its planned date. For example, a guest date of null, an actual arrival of null and a
			// planned arrival that is set give the planned arrival.
			ArrivalDate = guest.ArrivalDate ?? r?.ActualArrivalDate ?? r?.ArrivalDate;
			DepartureDate = guest.DepartureDate ?? r?.ActualDepartureDate ?? r?.DepartureDate;
			TravelPurpose = VisitPurpose = dictionaries.GetName<VisitPurpose>(guest.VisitPurposeId);
			PreviousVisitAddress = guest.PreviousVisitAddress;
			VehicleInfo = guest.VehicleInfo;
		}

		/// <summary>
		/// guest must not be null. Some registry lookups run with no null check on the id, for
		/// example BirthCountryId and LanguageId.
		/// </summary>
		private void InitGuest(IDictionaryRegistry dictionaries, GuestInfoBase guest)
		{
			UniqueId = guest.Id;
			// as yields null for any other GuestInfoBase subtype, which leaves
			// GuestProfileGenericNo null. It is also null when the reservation guest has no linked
			// profile.
			var reservationGuest = guest as ReservationGuest;
			GuestProfileGenericNo = reservationGuest?.GuestProfile?.GenericNo;

			// FullName comes from the no-title helper, while FullNameWithTitle uses GetFullName.
			FullName = guest.GetFullNameNoTitle();
			FullNameWithTitle = guest.GetFullName();
			NameWithInitials = guest.GetNameWithInitials();

			LastName = guest.LastName;
			FirstName = guest.FirstName;
			MiddleName = guest.MiddleName;

			Sex = guest.Sex;

			BirthDate = guest.BirthDate;
			Age = guest.GetAge();

			// Citizenship code and name are looked up only when an id exists; otherwise both stay
			// null.
			if (guest.CitizenshipCountryId != null)
			{
				CitizenshipCode = dictionaries.GetCode<Country>(guest.CitizenshipCountryId);
				CitizenshipName = dictionaries.GetName<Country>(guest.CitizenshipCountryId);
			}


			// With a country id, the result is the country name, then "; ", then the full address.
			// Without one it is the full address alone. HomeAddress and Address receive the same
			// string.
			HomeAddress = Address = guest.CountryId != null
				? dictionaries.GetName<Country>(guest.CountryId) + "; " + guest.GetFullAddress()
				: guest.GetFullAddress();
			District = guest.District;
			Region = guest.Region;
			SettlmentType = guest.SettlementType;
			City = guest.City;
			Street = guest.Street;
			HouseNo = guest.HouseNo;
			BuildingNo = guest.BuildingNo;
			FlatNo = guest.FlatNo;
			Structure = guest.Structure;
			BirthAddress = guest.GetBirthAddress();
			BirthPlaceString = guest.GetBirthPlace();
			BirthCountry = dictionaries.GetName<Country>(guest.BirthCountryId);
			BirthCity = guest.BirthCity;
			BirthRegion = guest.BirthRegion;
			BirthSettlementType = guest.BirthSettlementType;
			BirthDistrict = guest.BirthDistrict;

			TaxNumber = guest.TaxNumber;
			Notes = guest.Notes;
			// Only the first phone is printed, and a null or empty collection leaves Phone null.
			if (guest.Phones != null && guest.Phones.Any())
			{
				Phone = guest.Phones.First().PhoneNumber;
			}

			Email = guest.Email;

			LanguageCode = dictionaries.GetCode<Language>(guest.LanguageId);

			// Migration card fields need only VisaData to be present; the visa details further
			// down also need a VisaTypeId.
			if (guest.VisaData != null)
			{
				MigrationCardSeries = guest.VisaData.MigrationCardSeries;
				MigrationCardNumber = guest.VisaData.MigrationCardNumber;
				CrossBoardPassDate = guest.VisaData.CrossBoardPassDate;
				MigrationCardArrivalDate = guest.VisaData.MigrationCardArrivalDate;
				MigrationCardDepartureDate = guest.VisaData.MigrationCardDepartureDate;
				// The null-conditional ?.Name leaves CrossBoard null when the checkpoint lookup
				// returns null.
				if (guest.VisaData.EntranceCheckpointId != null)
				{
					CrossBoard = dictionaries.GetById<EntranceCheckpoint>(guest.VisaData.EntranceCheckpointId.Value)?.Name;
				}
			}

			if (guest.CountryId != null)
			{
				CountryCode = dictionaries.GetCode<Country>(guest.CountryId);
				CountryName = dictionaries.GetName<Country>(guest.CountryId);
			}

			// Without DocumentData, every document field, including the type code and name, stays
			// null.
			if (guest.DocumentData != null)
			{
				DocumentTypeName = DocumentType = dictionaries.GetName<DocumentType>(guest.DocumentData.DocumentTypeId);
				DocumentTypeCode = dictionaries.GetCode<DocumentType>(guest.DocumentData.DocumentTypeId);

				DocumentNumber = guest.DocumentData.DocumentNumber;
				DocumentSeries = guest.DocumentData.DocumentSeries;
				DocumentIssuerInfo = guest.DocumentData.IssuerInfo;
				DocumentIssueDate = guest.DocumentData.IssueDate;
				DocumentExpirationDate = guest.DocumentData.ExpirationDate;
				DocumentRegistrationDate = guest.DocumentData.RegistrationDate;
				DocumentDepartmentCode = guest.DocumentData.AuthorityOrganCode;
			}

			// Visa details are filled only when a visa type is set, so a VisaData with a number
			// and dates but no type leaves them null.
			if (guest.VisaData?.VisaTypeId != null)
			{
				VisaTypeCode = dictionaries.GetCode<VisaType>(guest.VisaData?.VisaTypeId);
				VisaType = VisaTypeName = dictionaries.GetName<VisaType>(guest.VisaData?.VisaTypeId);

				// Unlike the checkpoint lookup, the VisaType result is dereferenced directly, so
				// the id must resolve in the registry.
				VisaKind = (int?)dictionaries.GetById<VisaType>(guest.VisaData.VisaTypeId.Value).VisaKind;
				VisaNumber = guest.VisaData.VisaNumber;
				VisaSeries = guest.VisaData.VisaSeries;
				VisaIssueDate = guest.VisaData.VisaIssueDate;
				VisaExpirationDate = guest.VisaData.VisaExpireDate;
				EntryGoal = dictionaries.GetName<EntryGoal>(guest.VisaData.EntryGoalId);
				VisaDecisionDate = guest.VisaData.DecisionDate;
				VisaTerritory = guest.VisaData.Territory;
			}

			// Here the dictionary value is fetched from the registry by id, unlike
			// PrintableCompanyDto, which searches the field's own CustomValues. An empty list
			// gives an empty array.
			if (guest.CustomFieldValues != null)
			{
				CustomFields = guest.CustomFieldValues.Select(
					cf =>
					{
						// conf is dereferenced below without a null check, so each CustomFieldId
						// must resolve in the registry.
						var conf = dictionaries.GetById<CustomField>(cf.CustomFieldId);
						var customDictionaryValue = cf.CustomDictionaryValueId.HasValue
							? dictionaries.GetById<CustomDictionaryValue>(cf.CustomDictionaryValueId.Value)
							: null;

						return new CustomFieldDto
						{
							Code = conf.Code,
							Value = cf.GetValueBasedOnFieldType(conf, customDictionaryValue)?.ToString(),
							ValueCode = customDictionaryValue?.Code
						};
					}).ToArray();
			}

			// A null or empty tag string leaves Tags null. Otherwise each deserialized id is
			// looked up as a Tag, in the order returned.
			if (!string.IsNullOrEmpty(guest.SerializedTags))
			{
				var tags = new TagsStringSerializer().Deserialize(guest.SerializedTags);
				Tags = tags.Select(t =>
				{
					// tag is dereferenced directly, while a missing TagGroup only makes GroupCode
					// null.
					var tag = dictionaries.GetById<Tag>(t);
					return new PrintableTagDto()
					{
						GroupCode = dictionaries.GetById<TagGroup>(tag.TagGroupId)?.Code,
						Code = tag.Code,
						Name = tag.Name,
						Color = tag.Color,
					};
				}).ToArray();
			}
		}
	}
}
