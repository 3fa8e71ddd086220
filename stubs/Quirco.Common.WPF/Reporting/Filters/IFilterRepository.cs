// Stand-in for the Quirco reporting UI: named values report filters can default to ("today",
// "monthStart"...).
namespace Quirco.Common.Reporting.Wpf.Filters.Contracts
{
    public interface IFilterRepository
    {
    }
}
