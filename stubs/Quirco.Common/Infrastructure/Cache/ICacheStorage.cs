// Stand-in for the Quirco framework (Quirco.Common.Infrastructure.Cache): holds one cached list per entity type.
using System;
using System.Collections.Generic;

namespace Quirco.Common.Infrastructure.Cache
{
    public interface ICacheStorage
    {
        /// <summary>The cached list of T, or null when none is cached or it has expired.</summary>
        IList<T> Get<T>();

        void Put<T>(IList<T> items);

        void Remove<T>();

        /// <summary>Lets the cached list of T expire after the given time.</summary>
        void Expire<T>(TimeSpan after);
    }
}
