// Stand-in for Prism 6: an object told when it becomes active or inactive (its view shown or
// hidden in a region).
using System;

namespace Prism
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
