/*
 * A list-row view model wrapping one group booking summary DTO. It resolves dictionary ids for
 * guarantee kind, tax schema and property through the registry, and exposes counts, balance and an
 * HTML quota link. Tags, guarantee kind, tax schema and balance are built on first read and
 * cached. Property and Status are recomputed on every read. GetGroupBookingProxy builds a minimal
 * GroupBooking entity from the summary for callers that need a GroupBookingModel.
 */
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Formulas;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList
{
	public sealed class GroupBookingInfoViewModel : DictionariesAwareViewModel<GroupBookingDto>
	{
		private readonly IClientSecurityContext _securityContext;

		/// <summary>
		/// The security context is kept only to construct the tags view model on demand.
		/// </summary>
		public GroupBookingInfoViewModel(GroupBookingDto model, DictionaryRegistry dictionaryRegistry, IClientSecurityContext securityContext) : base(dictionaryRegistry)
		{
			_securityContext = securityContext;
			this.UpdateModel(model);
		}

		public string Name
		{
			get
			{
				return Model.Name;
			}
		}

		private TagsViewModel _tags;

		public TagsViewModel Tags
		{
			get
			{
				return _tags ?? (_tags = new TagsViewModel(Dictionaries, Model, _securityContext));
			}
		}

		public string CompanyName
		{
			get
			{
				return Model.CompanyName;
			}
		}

		public string PayingCompanyName
		{
			get
			{
				return Model.PayingCompanyName;
			}
		}

		public long GroupBookingId
		{
			get
			{
				return Model.GroupBookingId;
			}
		}

		public DateRange Range
		{
			get
			{
				return Model.Range;
			}
		}

		private GuaranteeKindViewModel _guaranteeKind;

		public GuaranteeKindViewModel GuaranteeKind
		{
			get
			{
				return _guaranteeKind ?? (_guaranteeKind = Dictionaries.GuaranteeKind.Get(Model.GuaranteeKindId));
			}
		}

		public GroupBookingStatus Status
		{
			get
			{
				// The status string in the DTO is parsed on each read, so this property never goes
				// stale relative to the model.
				return GroupBookingStatus.Parse(Model.Status);
			}
		}

		private TaxSchemaViewModel _taxSchema;

		public TaxSchemaViewModel TaxSchema
		{
			// Model?. guards only a null model, so Folio must be present whenever a model is set.
			get { return _taxSchema ?? (_taxSchema = Dictionaries.TaxSchema.Get(Model?.Folio.TaxSchemaId)); }
		}

		public string GenericNo
		{
			get
			{
				return Model.GenericNo;
			}
			set
			{
				if (Model.GenericNo == value)
					return;

				Model.GenericNo = value;
				OnPropertyChanged(nameof(GenericNo));
			}
		}

		public int LodgingsCount
		{
			get { return Model.LodgingsCount; }
		}

		public int ContractsCount
		{
			get { return Model.ContractsCount; }
		}

		public int BookingsCount
		{
			get { return Model.BookingsCount; }
		}

		private MoneyViewModel _balance;

		public MoneyViewModel Balance
		{
			// Without a balance currency the money view model gets a null price. Otherwise the
			// balance amount is paired with its currency id.
			get { return _balance ?? (_balance = new MoneyViewModel(Dictionaries, Model.BalanceCurrencyId == null ? (Price?) null : new Price(Model.Balance, Model.BalanceCurrencyId.Value))); }
		}

		public PropertyViewModel Property
		{
			get { return Dictionaries.Property.Get(Model.PropertyId); }
		}

		/// <summary>
		/// The proxy carries only the name, id, quota property and range, and status. Every other
		/// GroupBooking field keeps its default.
		/// </summary>
		public GroupBookingModel GetGroupBookingProxy()
		{
			var groupBooking = new GroupBooking { Name = Name };
			groupBooking.Id = GroupBookingId;

			groupBooking.Quota = new Quota()
			{
				PropertyId = Model.PropertyId,
				Range = Model.Range
			};
			// The parsed status is cast back to its string form, so the round trip matches
			// Model.Status.
			groupBooking.Status = (string)Status;
			return new GroupBookingModel(groupBooking);
		}

		public string Notes
		{
			get
			{
				return Model.Notes;
			}
		}

		public string QuotaName
		{
			get
			{
				return Model.Quota?.Name;
			}
		}

		public string QuotaNameHtml
		{
			get
			{
				if (Model?.Quota == null) return null;
				var quota = Model.Quota;
				if (quota == null) return string.Empty;
				var link = string.Empty;
				// A company profile link takes priority over a group booking link. When neither id
				// is set, the anchor is rendered with an empty href.
				if (quota.CompanyProfileId.HasValue)
				{
					link = HyperlinkGenerator.OpenCompanyProfile(quota.CompanyProfileId.Value);
				}
				else if (quota.GroupBookingId.HasValue)
				{
					link = HyperlinkGenerator.OpenGroupBooking(quota.GroupBookingId.Value);
				}
				// Only the displayed quota name is HTML-encoded.
				return "<a href='" + link + "'>" + System.Net.WebUtility.HtmlEncode(QuotaName) + "</a>";
			}
		}

		public System.DateTime CreatedDate
		{
			get
			{
				return Model.CreatedDate;
			}
		}

		public System.DateTime ModifiedDate
		{
			get
			{
				return Model.ModifiedDate;
			}
		}
	}
}
