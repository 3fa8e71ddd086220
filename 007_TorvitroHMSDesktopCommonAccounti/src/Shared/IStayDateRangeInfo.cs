using System;

namespace Torvitro.HMS.Desktop.Common.Accounting.Shared
{
    /// <summary>
    /// One stay interval of a folio owner, offered as a start or end date of a charge or transfer.
    /// </summary>
    public interface IStayDateRangeInfo
    {
        DateTime Date { get; }

        DateTime DateFrom { get; }

        DateTime DateTo { get; }

        /// <summary>
        /// True for an early check-in or late check-out interval.
        /// </summary>
        bool EarlyInLateOut { get; }
    }
}
