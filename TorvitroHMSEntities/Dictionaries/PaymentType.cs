/*
 * Payment kinds numbered implicitly from Cash = 0. CreditCard is an alias that shares the value of
 * CrediCard, so both names store the same number, and inserting a member shifts every later value.
 */
namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Kind of payment a transaction code posts.
    /// </summary>
    public enum PaymentType
    {
        Cash,
        CrediCard,
        NonCash,
        BankStatement,
        Exchange,
        BalanceTransfer,
        LoyaltySystemPayment,
        ToBeInvestigated,
        Card,
        CheckBank,
        Manual,
        QRCode,
        NominalDirective,
        Voucher,
        Invoice,
        OnInvoice,
        DebiterTransfer,
        InhouseCollection,
        Prepayment,
        CreditCard = CrediCard
    }
}
