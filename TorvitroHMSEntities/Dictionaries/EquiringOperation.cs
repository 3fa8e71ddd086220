namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Card processing operation run when a payment with the transaction code is posted.
    /// </summary>
    public enum EquiringOperation
    {
        None,
        Undefined,
        Payment,
        Sale,
        OnlinePayment,
        Financial,
        Authorization,
        AuthorizeOnly,
        AuthPreauth,
        Preauthorization,
        PreauthConfirm,
        Capture,
        PostByAuthorize,
        SumAuthorize,
        CorrectSummary,
        IncreaseDebit,
        OnlyDebit,
        CommissionToTransaction,
        PreAuthorization = Preauthorization
    }
}
