// Stand-in for the Quirco device integration library: a bank card terminal.
namespace Quirco.Common.DeviceIntergration.CreditCard
{
    public interface ICreditCardProcessingDevice : IQuircoDevice, IStartStopModule
    {
        PinPadTestResult TestPinPad();

        CardAuthorizationResult AuthorizePayment(CardAuthorizationRequest request);

        CardAuthorizationResult AuthorizeRefund(CardAuthorizationRequest request);

        CardAuthorizationResult PreauthorizeCard(CardAuthorizationRequest request);

        CardAuthorizationResult ConsumePreauthorization(CardAuthorizationRequest request);

        ShiftStatistics CloseDay();

        ShiftStatistics GetShiftStatistics(bool fullReport);

        CardAuthorizationResult SuspendTransaction(CardAuthorizationResult cardOperation);

        CardAuthorizationResult CommitTransaction(CardAuthorizationResult cardOperation);

        CardAuthorizationResult RollbackTransaction(CardAuthorizationResult cardOperation);

        void AbortCurrentTransaction();
    }
}
