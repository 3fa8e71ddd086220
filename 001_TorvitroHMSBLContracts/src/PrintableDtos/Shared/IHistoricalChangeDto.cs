/*
 * Printable change record giving the initiating user and the date of the change.
 */
using Torvitro.HMS.BL.Contracts.PrintableDtos.User;

namespace Torvitro.HMS.BL.Contracts.PrintableDtos.Shared
{
    public interface IHistoricalChangeDto
    {
        UserDto Initiator { get; }
        System.DateTime Date { get; }
    }
}
