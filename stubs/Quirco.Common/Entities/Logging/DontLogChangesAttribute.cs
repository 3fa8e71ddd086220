// Stand-in for the Quirco framework (Quirco.Common.Entities.Logging): marks a repository whose changes are not written to the change log.
using System;

namespace Quirco.Common.Entities.Logging
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DontLogChangesAttribute : Attribute
    {
    }
}
