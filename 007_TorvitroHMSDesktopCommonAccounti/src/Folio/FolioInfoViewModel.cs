/*
 * Presents a folio summary, including name, number, status, balances, pockets and hyperlinks, from
 * a FolioInfo model. It can wrap an existing FolioInfo or be built from a FolioViewModel. It can
 * also start from just an id: it then shows a stub model and asks the folio service for the real
 * record in the background. When that search returns, OnModelLoaded swaps in the loaded model and
 * drops the cached balance view models so they are rebuilt from it. Hyperlinks, balances and
 * pockets are created lazily on first read and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class FolioInfoViewModel : ContextAwareViewModel<FolioInfo>, IHasDisplayName, IHyperlinkUriAware
    {
        private HyperlinkElement _hyperlink;

        private List<FolioPocketInfoViewModel> _pockets;

        private HyperlinkUri _hyperlinkUri;

        public FolioInfoViewModel(FolioInfo model, ViewModelContext context) : base(context)
        {
            this.UpdateModel(model);
        }

        public FolioInfoViewModel(FolioViewModel viewModel, ViewModelContext context)
            : this(new FolioInfo(viewModel.Model), context)
        {
        }

        public FolioInfoViewModel(long folioId, ViewModelContext context, IFolioServiceAsync folioService) 
            : this(new FolioInfo { FolioId = folioId }, context)
        {
            if (folioId <= 0) // поиск по идентификатору, если он не задан, может вернуть весь список фолио
            {
                throw new ArgumentException(
                    $"{"Incorrect receipt identifier".Loc()}: {folioId}");
            }

            // The stub model holding only FolioId is already set by the chained constructor. The
            // search asks for at most one row and includes closed folios. Its result goes to
            // OnModelLoaded and any failure to OnServiceException.
            Context.TaskManager.Execute(
                new Operation<List<FolioInfo>>(
                    "Folio information loading".Loc(),
                    folioService.SearchFoliosAsync(new SearchFolioFilter { FolioId = folioId, MaxRows = 1, IncludeClosed = true })),
                OnModelLoaded, OnServiceException);
        }

        public string FolioName => Model.Name;

        public long FolioId => Model.FolioId;

        public Torvitro.HMS.Shared.FolioType Type => Model.Type;


        public string StatusString => Model.Status;

        public string GenericNo => Model.GenericNo;

        [ChildViewModel]
        public HyperlinkUri HyperlinkUri
        {
            get
            {
                // While the type is None, no URI is made and null is returned. The check repeats
                // on each read, so the URI can still be created once a typed model is present, and
                // it stays cached after that.
                if (_hyperlinkUri == null && Model.Type != FolioType.None)
                {
                    _hyperlinkUri = new HyperlinkUri(Model.FormatFolioHyperlinkUri());
                }

                return _hyperlinkUri;
            }
        }

        [ChildViewModel]
        public HyperlinkElement Hyperlink
        {
            get
            {
                if (_hyperlink == null && Model.Type != FolioType.None)
                {
                    // The link text is DisplayName as it stands at creation, and the element is
                    // cached, so later name or balance changes do not reach it.
                    _hyperlink = new HyperlinkElement(
                            new HyperlinkUri(Model.FormatFolioHyperlinkUri()),
                            DisplayName);
                }

                return _hyperlink;
            }
        }

        private Torvitro.HMS.Desktop.Infrastructure.ViewModels.MoneyViewModel _balance;

        [UiAspect]
        public Torvitro.HMS.Desktop.Infrastructure.ViewModels.MoneyViewModel Balance
        {
            get
            {
                // Created on first read from the local currency balance and currency id;
                // OnModelLoaded clears this field so the next read uses the loaded values.
                return _balance ?? (_balance =
                    new Torvitro.HMS.Desktop.Infrastructure.ViewModels.MoneyViewModel(Dictionaries, Model.LocalCurrencyBalance, Model.LocalCurrencyId));
            }
        }

        private Torvitro.HMS.Desktop.Infrastructure.ViewModels.MoneyViewModel _balanceForecast;

        [UiAspect]
        public Torvitro.HMS.Desktop.Infrastructure.ViewModels.MoneyViewModel BalanceForecast
        {
            get
            {
                return _balanceForecast ?? (_balanceForecast =
                    new Torvitro.HMS.Desktop.Infrastructure.ViewModels.MoneyViewModel(Dictionaries, Model.LocalCurrencyBalanceForecast, Model.LocalCurrencyId));
            }
        }

        // ReSharper disable once FunctionComplexityOverflow
        // ReSharper disable once PossibleMultipleEnumeration
        [ChildViewModel]
        public List<FolioPocketInfoViewModel> Pockets
        {
            get
            {
                if (_pockets == null)
                {
                    // A null Pockets collection on the model yields an empty list rather than
                    // null, and the list is built only once.
                    _pockets = new List<FolioPocketInfoViewModel>();
                    if (Model.Pockets != null)
                    {
                        foreach (var pocketInfo in Model.Pockets)
                        {
                            _pockets.Add(new FolioPocketInfoViewModel(
                                   pocketInfo,
                                   Context.Dictionaries));
                        }
                    }
                }

                return _pockets;
            }
        }

        public string BookingStatus { get { return Model.Extra?.BookingStatus; } }

        /// <summary>
        /// For example, GenericNo A-12, name Main and a balance of 150.00 give "A-12 Main
        /// [150.00]".
        /// </summary>
        public string DisplayName => $"{GenericNo} {FolioName} [{Model.LocalCurrencyBalance}]";
        public override string ToString()
        {
            return DisplayName;
        }

        #region onPropertyChanged

        private bool OnServiceException(Exception arg)
        {
            // Reports the load failure as an error notification carrying the exception's message,
            // then returns true.
            Context.NotificationsManager.Show(NotificationLevel.Error,
                "Folio information loading error".Loc(), arg.Message);

            return true;
        }

        // ReSharper disable once PossibleMultipleEnumeration
        private  void OnModelLoaded(List<FolioInfo> obj)
        {
            // An empty result throws. FolioId in the message still comes from the stub model,
            // because UpdateModel has not run yet.
            if (!obj.Any())
            {
                throw new InvalidOperationException(
                    $"{"The account with the identifier is not found".Loc()}: {FolioId}");
            }

            UpdateModel(obj.First());
            // Each cached balance is cleared before its notification, so the bound getter builds a
            // new MoneyViewModel from the loaded model.
            _balance = null;
            OnPropertyChanged(nameof(Balance));
            _balanceForecast = null;
            OnPropertyChanged(nameof(BalanceForecast));
        }
        #endregion
    }
}
