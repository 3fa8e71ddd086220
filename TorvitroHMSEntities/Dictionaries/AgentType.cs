namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Agent role of a business unit in fiscal receipts.
    /// </summary>
    public enum AgentType
    {
        None,
        Agent,
        Commissioner,
        Attorney,
        PaymentAgent,
        PaymentSubagent,
        BankPaymentAgent,
        BankPaymentSubagent
    }
}
