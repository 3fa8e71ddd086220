/*
 * Exposes the hotel context's repositories and sets up its shared logging and metric objects. Each
 * repository property resolves its interface from Container on first read and stores the result in
 * a backing field. Later reads on the same context return that stored instance. The SQL query
 * logger and the Prometheus counter are static, so every context shares them. The explicit
 * StartTransactionScope lets callers that hold only the unit-of-work interface start the base
 * class's transaction scope.
 */
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Unity;
using Prometheus;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.EF.ConflictResolver;
using Quirco.Common.DAL.EF.Security;
using Quirco.Common.DAL.MongoLog;
using Quirco.Common.Entities.Dictionaries;
using System.Data.Entity;
using System.Transactions;
using Common.Logging;

namespace Torvitro.HMS.DAL.EF
{
	public partial class TorvitroContext : RepositoryContext, ITorvitroUnitOfWork, ISecurityDbContext
	{

		#region Derived repositories

		/// <summary>
		/// On first read the backing field is null, so Container.Resolve runs and the result is
		/// assigned and returned. Every later read returns that same object without resolving
		/// again. If Resolve throws, nothing is assigned, so the next read tries to resolve again.
		/// The other repository properties below follow this same pattern.
		/// </summary>
		public ITransactionTypeRepository TransactionTypeRepository
		{
			get
			{
				return _TransactionTypeRepository ?? (_TransactionTypeRepository = Container.Resolve<ITransactionTypeRepository>());
			}
		}

		public ITransactionTypeGroupRepository TransactionTypeGroupRepository
		{
			get
			{
				return _TransactionTypeGroupRepository ?? (_TransactionTypeGroupRepository = Container.Resolve<ITransactionTypeGroupRepository>());
			}
		}

		public IVisaTypeRepository VisaTypeRepository
		{
			get
			{
				return _VisaTypeRepository ?? (_VisaTypeRepository = Container.Resolve<IVisaTypeRepository>());
			}
		}

		public IVisitPurposeRepository VisitPurposeRepository
		{
			get
			{
				return _VisitPurposeRepository ?? (_VisitPurposeRepository = Container.Resolve<IVisitPurposeRepository>());
			}
		}

		public IWaitListRepository WaitListRepository
		{
			get
			{
				return _WaitListRepository ?? (_WaitListRepository = Container.Resolve<IWaitListRepository>());
			}
		}

		public IWorkstationRepository WorkstationRepository
		{
			get
			{
				return _WorkstationRepository ?? (_WorkstationRepository = Container.Resolve<IWorkstationRepository>());
			}
		}

		public IConsumableMaterialRepository ConsumableMaterialRepository
		{
			get
			{
				return _ConsumableMaterialRepository ?? (_ConsumableMaterialRepository = Container.Resolve<IConsumableMaterialRepository>());
			}
		}

		public IStoreRepository StoreRepository
		{
			get
			{
				return _StoreRepository ?? (_StoreRepository = Container.Resolve<IStoreRepository>());
			}
		}

		public IStoreDocumentRepository StoreDocumentRepository
		{
			get
			{
				return _StoreDocumentRepository ?? (_StoreDocumentRepository = Container.Resolve<IStoreDocumentRepository>());
			}
		}

		public IStoreRegistryRepository StoreRegistryRepository
		{
			get
			{
				return _StoreRegistryRepository ?? (_StoreRegistryRepository = Container.Resolve<IStoreRegistryRepository>());
			}
		}

		public ITaskTypeRepository TaskTypeRepository
		{
			get
			{
				return _TaskTypeRepository ?? (_TaskTypeRepository = Container.Resolve<ITaskTypeRepository>());
			}
		}

		public ITaskTypeConsumableMaterialRepository TaskTypeConsumableMaterialRepository
		{
			get
			{
				return _TaskTypeConsumableMaterialRepository ?? (_TaskTypeConsumableMaterialRepository = Container.Resolve<ITaskTypeConsumableMaterialRepository>());
			}
		}

		public ITaskRepository TaskRepository
		{
			get
			{
				return _TaskRepository ?? (_TaskRepository = Container.Resolve<ITaskRepository>());
			}
		}

		public ITaskConsumableMaterialRepository TaskConsumableMaterialRepository
		{
			get
			{
				return _TaskConsumableMaterialRepository ?? (_TaskConsumableMaterialRepository = Container.Resolve<ITaskConsumableMaterialRepository>());
			}
		}

		public ITaskSubscriberRepository TaskSubscriberRepository
		{
			// This is the same resolve-once pattern as above, written on one line.
			get { return _TaskSubscriberRepository ?? (_TaskSubscriberRepository = Container.Resolve<ITaskSubscriberRepository>()); }
		}

		public ITaskReaderRepository TaskReaderRepository
		{
			get { return _TaskReaderRepository ?? (_TaskReaderRepository = Container.Resolve<ITaskReaderRepository>()); }
		}

		

		#endregion

        #region Logging

        /// <summary>
        /// The counter is static readonly, so it is created once for the type and shared by every
        /// context, not once per instance.
        /// </summary>
        private static readonly Counter _counter =
            Metrics.CreateCounter("ef_contexts", "Count of EntityFramework contexts");

        /// <summary>
        /// This logger is static and protected, so all contexts and derived classes write to the
        /// same "EfSqlLog" logger.
        /// </summary>
        protected static ILog QueryLog = LogManager.GetLogger("EfSqlLog");


        #endregion

        /// <summary>
        /// Explicit implementation that exposes the base StartTransactionScope through
        /// ITorvitroUnitOfWork, which is how UnitOfWorkFactory reaches it.
        /// </summary>
        void ITorvitroUnitOfWork.StartTransactionScope(TransactionScopeMode transactionMode, TransactionOptions options)
        {
            // This only forwards the caller's mode and options unchanged to the base
            // implementation.
            base.StartTransactionScope(transactionMode, options);
        }
	}
}
