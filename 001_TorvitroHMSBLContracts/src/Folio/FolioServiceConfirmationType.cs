/*
 * Long-valued codes, consecutive from 1000 to 1011, for confirmations and options in folio service
 * operations, from saving and fiscalization to credit card and payment-amount handling.
 */
namespace Torvitro.HMS.BL.Contracts.Folio
{
    public enum FolioServiceConfirmationType : long
    {
        WillSaveFolio = 1000L,
        WillSaveFolioForFiscalization = 1001L,
        NoPostingRules = 1002L,
        TaxedPostingsNotAllowed = 1003L,
        DoNotShowErrors = 1004L,
        DoNotLogTransaction = 1005L,
        RegisterCreditCardOperation = 1006L,
        ProcessingCreditCard = 1007L,
        ReenterPaymentAmount = 1008L,
        LogUnmatchedPaymentAmount = 1009L,
        IncorrectReloadOfCreditCardAuthorization = 1010L,
        CanNotFindRevokedOrigTransactions = 1011L
    }
}
