/*
 * Creates units of work, each resolved from its own child Unity container. It sets change
 * auto-detection and, unless the mode is None, starts a ReadCommitted transaction scope. It also
 * disposes the child container when the unit of work raises OnDispose. Both public Create
 * overloads route to the explicit interface method.
 */
using System.Transactions;
using Unity;
using Quirco.Common.DAL;

namespace Torvitro.HMS.DAL.EF
{
	public class UnitOfWorkFactory : ITorvitroUnitOfWorkFactory
	{
		private readonly IUnityContainer _container;

		public UnitOfWorkFactory(IUnityContainer container)
		{
			_container = container;
		}

		ITorvitroUnitOfWork ITorvitroUnitOfWorkFactory.Create(TransactionScopeMode transactionMode, bool autoDetect)
		{
			var childContainer = _container.CreateChildContainer();
			var unitOfWork = childContainer.Resolve<ITorvitroUnitOfWork>();
			unitOfWork.SetAutoDetectChangesEnabled(autoDetect);
			// With TransactionScopeMode.None no scope is started, so the unit runs without an
			// ambient transaction from this factory.
			if (transactionMode != TransactionScopeMode.None)
			{
				var options = new TransactionOptions
				{
					IsolationLevel = IsolationLevel.ReadCommitted
				};

				unitOfWork.StartTransactionScope(transactionMode, options);
			}

			// guarantee disposing of child container
			unitOfWork.OnDispose += (sender, args) => childContainer.Dispose();
			return unitOfWork;
		}

		public IUnitOfWork Create(TransactionScopeMode transactionMode = TransactionScopeMode.None, bool autoDetect = false)
		{
			return ((ITorvitroUnitOfWorkFactory)this).Create(transactionMode, autoDetect);
		}
        /// <summary>
        /// A call such as Create(mode) binds to this overload rather than the one with an optional
        /// parameter. Either way autoDetect ends up false.
        /// </summary>
        public IUnitOfWork Create(TransactionScopeMode transactionMode)
        {
            return ((ITorvitroUnitOfWorkFactory)this).Create(transactionMode, false);
        }
    }
}
