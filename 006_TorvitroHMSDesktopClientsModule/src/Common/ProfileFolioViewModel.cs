/*
 * Shared folio view model for guest and company profiles, built on FolioViewModel with the clients
 * module context. It turns on pocket view, turns off future transactions, narrows payment and
 * revenue code lists by the owner's profile account type, and ties folio commands to profile folio
 * permissions. The owner exposes ProfileAccountType through IProfileFolioOwnerViewModel, and until
 * that value is set the filtered code lists stay null.
 */
using System.Collections.ObjectModel;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.ClientsModule.Common
{
    /// <summary>
    /// Базовый класс фолио профиля гостя или компании
    /// </summary>
    public abstract class ProfileFolioViewModel<TOwnerViewModel, TOwnerModel> : FolioViewModel<TOwnerViewModel, TOwnerModel>
            where TOwnerViewModel : Quirco.Common.Mvvm.ViewModels.ViewModel<TOwnerModel>, IProfileFolioOwnerViewModel
            where TOwnerModel : IHasFolio
    {
        /// <summary>
        /// The folio service is taken from the given context and passed to the base constructor
        /// along with the context itself; the two flags are set before UpdateModel loads the model.
        /// </summary>
        public ProfileFolioViewModel(TOwnerViewModel owner, Folio model, ClientsModuleViewModelContext context, PrintableFormDtoType? printableFormType, IReportFactory reportFactory, PaymentProcessorFactory paymentProcessorFactory)
            : base(owner, context.FolioService, context, printableFormType, reportFactory, paymentProcessorFactory)
        {
            HasPocketView = true;
            SupportsFutureTransactions = false;
            UpdateModel(model);
        }

        /// <summary>
        /// Hides the base Context and casts it to ClientsModuleViewModelContext, the type the
        /// constructor passes to the base class.
        /// </summary>
        public new ClientsModuleViewModelContext Context
        {
            get { return (ClientsModuleViewModelContext) base.Context; }
        }

        private ObservableCollection<TransactionCodeViewModel> _availablePaymentCodes;

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public override ObservableCollection<TransactionCodeViewModel> AvailablePaymentCodes
        {
            // Filtered once from the base list and cached; while ProfileAccountType is null the
            // getter returns null and tries again on the next read. Payment codes pass false and
            // the result of CanAcceptNonCashPayments as the last two filter arguments.
            get
            {
                // ак-тип необходимо установить после инициализации главной модели
                if (_availablePaymentCodes == null && Owner.ProfileAccountType != null)
                {
                    _availablePaymentCodes = FilterTransactionCodes(base.AvailablePaymentCodes, Owner.ProfileAccountType, false, CanAcceptNonCashPayments());
                }
                return _availablePaymentCodes;
            }
        }

        private ObservableCollection<TransactionCodeViewModel> _availableRevenueCodes;

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public override ObservableCollection<TransactionCodeViewModel> AvailableRevenueCodes
        {
            // Same caching rule as the payment codes, but both trailing filter arguments are true.
            get
            {
                // ак-тип необходимо установить после инициализации главной модели
                if (_availableRevenueCodes == null && Owner.ProfileAccountType != null)
                {
                    _availableRevenueCodes = FilterTransactionCodes(base.AvailableRevenueCodes, Owner.ProfileAccountType, true, true);
                }
                return _availableRevenueCodes;
            }
        }

        /// <summary>
        /// At transaction level only correction is restricted, and only by the correct-transaction
        /// permission.
        /// </summary>
        protected override FolioCommandPermissions GetTransactionLevelPermissions()
        {
            var permissions = new FolioCommandPermissions();
            permissions.CmdCorrectTransactionPermission = new Permission[]
            {
                TorvitroPermission.Profile_Folio_CorrectTransaction
            };
            return permissions;
        }

        /// <summary>
        /// At folio level, adding charges or payments, deleting transactions and changing comments
        /// list only the folio change permission. Correction also lists the correct-transaction
        /// permission, and fiscalization also lists cashbox access.
        /// </summary>
        protected override FolioCommandPermissions GetFolioLevelPermissions()
        {
            var permissions = new FolioCommandPermissions();
            permissions.CmdAddChargePermission = new Permission[]
            {
                TorvitroPermission.Profile_Folio_Change
            };

            permissions.CmdAddPaymentPermission = new Permission[]
            {
                TorvitroPermission.Profile_Folio_Change
            };

            permissions.CmdCorrectTransactionPermission = new Permission[]
            {
                TorvitroPermission.Profile_Folio_Change,
                TorvitroPermission.Profile_Folio_CorrectTransaction
            };

            permissions.CmdDeleteTransactionPermission = new Permission[]
            {
                TorvitroPermission.Profile_Folio_Change
            };

            permissions.CmdChangeCommentPermissions = new Permission[]
            {
                TorvitroPermission.Profile_Folio_Change
            };

            permissions.CmdFiscalizePermission = new Permission[]
            {
                TorvitroPermission.Profile_Folio_Change,
                TorvitroPermission.Cashbox_Access
            };

            return permissions;
        }
    }
}
