/*
 * Drives the Clients module in the shell: it supplies the module's name, icon and hot key, its
 * main commands for creating guest and company profiles, and its navigation sections, each passed
 * with the permission that gates it. Sections build their view models lazily through lambdas. The
 * methods marked as navigation methods open a company or guest profile card, new or existing, and
 * then try to move it to a named anchor. All of them draw services from the shared
 * BookingModuleViewModelContext.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.ClientsModule.Commands;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Accounting;
using Torvitro.HMS.Desktop.Common.Accounting.BankExchangeImport;
using Torvitro.HMS.Desktop.Common.Accounting.Invoices;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Security;
using Unity;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.ClientsModule
{
	public class ClientsModuleViewModel : TorvitroModuleViewModel
	{
		private readonly BookingModuleViewModelContext _context;
		private readonly IFiscalizationServiceAsync _fiscalizationService;
		private readonly IUnityContainer _container;

		public BookingModuleViewModelContext Context
		{
			get { return _context; }
		}

		/// <summary>
		/// The base class takes the region manager and event aggregator from the context rather
		/// than from separate parameters.
		/// </summary>
		public ClientsModuleViewModel(
			IClientContext clientContext,
			IRecentItemsModel recent,
			BookingModuleViewModelContext context,
			IModalDialogService modalDialogService, IFiscalizationServiceAsync fiscalizationService, IUnityContainer container)
			: base(clientContext, recent, context.RegionManager, context.EventAggregator, modalDialogService)
		{
			_context = context;
			_fiscalizationService = fiscalizationService;
			_container = container;
		}

		#region TorvitroModuleBase Overrides

		public override Key HotKey
		{
			// Key.D5 is the digit 5 on the main keyboard row.
			get { return Key.D5; }
		}

		public override string ModuleIcon
		{
			get { return "\xF0B1"; }
		}

		public override string ModuleName
		{
			get { return "Clients".Loc(); }
		}

		protected override ObservableCollection<IModuleCommand> InitializeMainCommands()
		{
			// The base commands come first, and the two creation commands are appended after them,
			// each carrying the permissions it is given.
			ObservableCollection<IModuleCommand> commands = base.InitializeMainCommands();
			commands.Add(new CreateGuestProfileCommand(this, "Create guest profile".Loc(),TorvitroPermission.Clients_Module_GuestProfileCreate));
			commands.Add(new CreateCompanyProfileCommand(this, "Create company profile".Loc(),TorvitroPermission.Clients_Module_CompanyProfileEdit, TorvitroPermission.Clients_Module_CompanyProfileChange));
			return commands;
		}

		protected override ObservableCollection<NavigationIntent> InitializeSections()
		{
			ObservableCollection<NavigationIntent> sections = base.InitializeSections();
			// The lambda builds the list view model only when the section is navigated to, not
			// here. The guest section below receives a clients-module context converted from
			// Context.
			AddSectionWithPermissionCheck(sections, new ViewNavigationIntent(this, "Companies".Loc(), "CompanyProfilesListView",
					() => new CompanyProfilesListViewModel(this, Context, ModalDialogService)){Icon = "\xF0F2"}, TorvitroPermission.Clients_Module_CompanyProfileAccess);
			AddSectionWithPermissionCheck(sections, new ViewNavigationIntent(this, "GuestsList".Loc(), "GuestProfileListView",
					() => new GuestProfileListViewModel(this, Context.ToClientsModuleViewModelContext(), ModalDialogService)) { Icon = "\xF007" }, TorvitroPermission.Clients_Module_GuestProfilesAccess);
			AddSectionWithPermissionCheck(sections, new ViewNavigationIntent(this, "Import bank exchange".Loc(), "BankExchangeImportView",
					() => new BankExchangeImportViewModel(Context, ModalDialogService, Context.FolioService, false)) { Icon = "\xF019" }, TorvitroPermission.Clients_Module_ImportBankExchangeData);
			AddSectionWithPermissionCheck(sections, new ViewNavigationIntent(this, "Documents".Loc(), "InvoicesListView",
					() => new InvoicesViewModel(Context, Context.FolioService, new InvoiceFilterViewModel(Context), false)) { Icon = "\xF016" }
				, TorvitroPermission.Clients_Module_Invoice);
			// The fiscalizer resolved here is the singleton that ClientsModule registers only for
			// principals allowed Folio_BackgroundFiscalization, the same permission passed for
			// this section.
			AddSectionWithPermissionCheck(sections, new ViewNavigationIntent(this, "Fiscalization queue".Loc(), "FiscalizationQueueView",
					() =>  new FiscalizationQueueViewModel(Context, _fiscalizationService, _container.Resolve<BackgroundFiscalizer>())) {Icon = "\xF145"},
				TorvitroPermission.Folio_BackgroundFiscalization);
			return sections;
		}

		#endregion

		#region Navigation methods

		[NavigationMethod]
		protected void CreateCompany(string name, bool isAgent, bool isPayer, bool isSeller, string anchorName = null)
		{
			// Starts an unsaved company profile in Open status. A null or empty name leaves Name
			// at its default, and the three flags are copied as given.
			var company = new CompanyProfile {Status = ProfileStatus.Open};
			if (!string.IsNullOrEmpty(name))
			{
				company.Name = name;
			}
			company.IsAgent = isAgent;
			company.IsPayer = isPayer;
			company.IsSeller = isSeller;
			// The false flag marks the card as new, while the open methods below pass true with a
			// profile that holds only an Id or a GenericNo.
			var companyView = new EditCompanyProfileViewModel(Context, company, false);
			new CardActivationIntent(this, "CmdCreateCompanyProfile", "CompanyProfileView", companyView).Execute();
			// The anchor is tried only after the card intent has executed; a null or empty anchor
			// name skips it.
			if (!string.IsNullOrEmpty(anchorName))
			{
				companyView.TryNavigateToAnchor(anchorName);
			}
		}

		[NavigationMethod]
		protected void OpenCompanyProfile(long id, string anchorName = null)
		{
			var company = new CompanyProfile {Id = id};
			var companyView = new EditCompanyProfileViewModel(Context, company, true);
			new CardActivationIntent(this, "CmdOpenCompanyProfile", "CompanyProfileView", companyView).Execute();
			if (!string.IsNullOrEmpty(anchorName))
			{
				companyView.TryNavigateToAnchor(anchorName);
			}
		}

		[NavigationMethod]
		protected void OpenCompanyProfileByGenericNo(string genericNo, string anchorName = null)
		{
			var company = new CompanyProfile {GenericNo = genericNo};
			var companyView = new EditCompanyProfileViewModel(Context, company, true);
			new CardActivationIntent(this, "CmdOpenCompanyProfile", "CompanyProfileView", companyView).Execute();
			if (!string.IsNullOrEmpty(anchorName))
			{
				companyView.TryNavigateToAnchor(anchorName);
			}
		}

		[NavigationMethod]
		protected void OpenGuestProfile(long id, string anchorName = null)
		{
			var guest = new GuestProfile {Id = id};
			var guestView = new EditGuestProfileViewModel(this, Context.ToClientsModuleViewModelContext(), guest, true);
			new CardActivationIntent(this, "CmdOpenGuestProfile", "GuestProfileView", guestView).Execute();
			if (!string.IsNullOrEmpty(anchorName))
			{
				guestView.TryNavigateToAnchor(anchorName);
			}
		}

		[NavigationMethod]
		protected void OpenGuestProfileByGenericNo(string genericNo, string anchorName = null)
		{
			// Unlike OpenGuestProfile, which passes a stub holding only the Id, this waits for the
			// client service to return the full profile by generic number before the card is
			// built.
			GuestProfile guest = Context.ClientService.GetGuestProfile(new BL.Contracts.GetGuestProfileRequest(genericNo));
			var guestView = new EditGuestProfileViewModel(this, Context.ToClientsModuleViewModelContext(), guest, true);
			new CardActivationIntent(this, "CmdOpenGuestProfile", "GuestProfileView", guestView).Execute();
			if (!string.IsNullOrEmpty(anchorName))
			{
				guestView.TryNavigateToAnchor(anchorName);
			}
		}	
		#endregion
	}
}
