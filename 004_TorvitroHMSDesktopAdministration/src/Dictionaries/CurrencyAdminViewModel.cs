/*
 * Admin-side currency view model. It saves one currency synchronously through the administration
 * service and exposes a preview string of how the currency's rounding and formatting render a
 * sample amount.
 */
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CurrencyAdminViewModel : CurrencyViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        /// <summary>
        /// The task is built with its constructor, so it is not yet running. SaveCurrencies runs
        /// only when the task is started. The result is the first saved currency, or null if the
        /// call returns none.
        /// </summary>
        protected override Operation<Currency> GetSaveOperation(NotificationContainer notifications)
        {
            return new Operation<Currency>(
                "Saving".Loc(),
                new Task<Currency>(() =>
                    AdministrationService.SaveCurrencies(new[] {Model}).FirstOrDefault()));
        }

        /// <summary>
        /// Lists the properties whose changes should make the preview be re-read.
        /// </summary>
        [AffectedByProperties("NlsCode", "RoundTo", "CurrencyRoundingMode")]
        public string ValueExample
        {
            get
            {
                // A fixed sample with four decimals, so the model's rounding rule has something to
                // round.
                return Format(Model.Round(100.6666m));
            }
        }

        public CurrencyAdminViewModel(
            Currency model,
            ViewModelContext context,
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
