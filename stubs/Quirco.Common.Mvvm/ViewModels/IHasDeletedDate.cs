// Stand-in for the Quirco MVVM framework: an entry deleted softly at a date.
using System;

namespace Quirco.Common.Entities
{
    public interface IHasDeletedDate
    {
        DateTime? DeletedDate { get; }
    }
}
