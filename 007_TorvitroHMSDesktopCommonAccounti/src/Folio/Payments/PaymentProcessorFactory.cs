/*
 * Chooses and initializes the payment processor for a transaction code. A named registration in
 * the Unity container, taken from the code's custom processing interface, comes first. Otherwise,
 * configuration flags and the code's acquiring operation pick a built-in processor. Whichever
 * processor is chosen is initialized with the supplied context before it is returned, so callers
 * get a processor that is ready to use.
 */
using System;
using Common.Logging;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.TRPOSPayments;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.UCSPayments;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Unity;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    public class PaymentProcessorFactory
    {
        protected static ILog Log = LogManager.GetLogger<PaymentProcessorFactory>();

        private readonly IUnityContainer _container;
        private readonly ITaskManager _taskManager;
        private readonly IModalDialogService _modalDialogService;

        public PaymentProcessorFactory(ITaskManager taskManager, IModalDialogService modalDialogService, IUnityContainer container)
        {
            _taskManager = taskManager;
            _modalDialogService = modalDialogService;
            _container = container;
        }

        public IPaymentProcessor CreatePaymentProcessor(TransactionCodeViewModel tranCode, IPaymentProcessingContext context)
        {
            #region Вычисление обработчика

            IPaymentProcessor result = null;

            if (!string.IsNullOrEmpty(tranCode.CustomProcessingInterface))
            {
                try
                {
                    // A failed resolve is logged with the requested name and rethrown, so a bad
                    // custom name raises an error and gets no fallback. A null result still falls
                    // through to the built-in choice below.
                    result = _container.Resolve<IPaymentProcessor>(tranCode.CustomProcessingInterface);
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Не удалось найти обработчик платежей с типом '{0}'", ex, tranCode.CustomProcessingInterface);
                    throw;
                }
            }

            if (result == null)
            {
                // The UCS flag is checked before TRPOS, so with both set and an acquiring
                // operation other than None, the UCS processor is chosen. Codes with
                // EquiringOperation.None get GeneralPaymentProcessor whatever the flags say.
                var local_ucs = ConfigurationManager.Get<bool>("PaymentProcessorUCS");
                var local_trpos = ConfigurationManager.Get<bool>("PaymentProcessorTRPOS");

                if (local_ucs && tranCode.EquiringOperation != EquiringOperation.None)
                    result = new UCSCreditCardTerminalPaymentProcessor(_taskManager, _modalDialogService);
                else if (local_trpos && tranCode.EquiringOperation != EquiringOperation.None)
                    result = new TRPOSCreditCardTerminalPaymentProcessor(_taskManager, _modalDialogService);
                else if(tranCode.EquiringOperation != EquiringOperation.None)
                    result = new CreditCardTerminalPaymentProcessor(_taskManager, _modalDialogService);
                else
                    result = new GeneralPaymentProcessor(_taskManager, _modalDialogService);
            }

            #endregion

            // Done here for both paths, because the processor's error handling and slip printing
            // read the context.
            result.Initialize(context);

            return result;
        }
    }
}
