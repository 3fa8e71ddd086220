/*
 * Builds a new TorvitroContext on each CreateContext call. The cache, merger, security context,
 * number generator and behaviors are captured once in the constructor. The same instances are
 * passed to every context the factory creates, along with the factory itself.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Behaviors;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Infrastructure.Cache;
using Quirco.Common.Infrastructure.Security;

namespace Torvitro.HMS.DAL.EF
{
	/// <summary>
	/// Builds a new TorvitroContext on each call; the dependencies captured here are shared by
	/// every context it creates.
	/// </summary>
	public class TorvitroContextFactory : IDbContextFactory
	{
		private readonly ICacheStorage _cacheStorage;
		private readonly IEntityMerger _merger;
		private readonly ISecurityContext _securityContext;
		private readonly IGenericNumberGenerator _genericNumberGenerator;
		private readonly IEnumerable<IRepositoryBehavior> _behaviors;

		public TorvitroContextFactory(
			ICacheStorage cacheStorage,
			IEntityMerger merger,
			ISecurityContext securityContext,
			IGenericNumberGenerator genericNumberGenerator,
			IEnumerable<IRepositoryBehavior> behaviors)
		{
			_cacheStorage = cacheStorage;
			_merger = merger;
			_securityContext = securityContext;
			_genericNumberGenerator = genericNumberGenerator;
			_behaviors = behaviors;
		}

		public IUnitOfWork CreateContext(bool enableLazyLoading)
		{
			// The factory hands itself to the new context. The lazy-loading flag is passed
			// straight through, and the first argument is always null here.
			return new TorvitroContext(null, this, _merger, _cacheStorage, _securityContext, _genericNumberGenerator, _behaviors, enableLazyLoading);
		}
	}
}
