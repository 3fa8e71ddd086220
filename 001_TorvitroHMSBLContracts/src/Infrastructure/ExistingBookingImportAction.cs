/*
 * Import choice for a booking that already exists: Skip is 1 and Cancel is 2.
 */
namespace Torvitro.HMS.BL.Contracts.Infrastructure
{
    public enum ExistingBookingImportAction
    {
        Skip = 1,
        Cancel = 2
    }
}
