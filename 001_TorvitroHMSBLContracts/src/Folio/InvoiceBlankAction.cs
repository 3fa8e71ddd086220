/*
 * Four actions on an invoice blank, numbered 1 to 4.
 */
namespace Torvitro.HMS.BL.Contracts.Folio
{
    public enum InvoiceBlankAction
    {
        PutToNew = 1,

        MarkAsDefective = 2,

        LeaveBlankStatus = 3,

        ChangeBlankStatus = 4
    }
}
