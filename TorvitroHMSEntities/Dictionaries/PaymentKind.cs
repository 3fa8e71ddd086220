namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Method of calculation of a payment for fiscal receipts.
    /// </summary>
    public enum PaymentKind
    {
        FullPaid,
        FSV,
        FRV,
        FR,
        PartialPayment,
        ReceiptCredit,
        PostFiscalization,
        CorrectionIncome,
        BalanceTransfer,
        MealTicket
    }
}
