// Stand-in for the Quirco common library: an object edited within a session of its own (an
// unsaved booking keeps its session id until saved).
using System;

namespace Quirco.Common.EF
{
    public interface IHasSession
    {
        Guid SessionId { get; }
    }
}
