/*
 * Declares the WCF contract for tasks: fetching, saving, searching, deleting, read marks,
 * subscriptions, links and statistics. The using alias binds Task to the task entity type. As a
 * result, every Task in this file is that entity, and none of these operations is asynchronous.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Tasks;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.Infrastructure.WCF;
using Task = Torvitro.HMS.Entities.Tasks.Task;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
	[FaultContractBehavior]
	[ServiceContract(Namespace = "http://jalbebex.com")]
	public interface ITaskService
	{
		[OperationContract, LogOperation]	
		Task GetById(long id);

		/// <summary>
		/// Save can fault with a ValidationFault on the task or a KnownFault.
		/// </summary>
		[OperationContract, LogOperation]
		[FaultContract(typeof(ValidationFault<Task>))]
		[FaultContract(typeof(KnownFault))]
		Task Save(Task task);

		[OperationContract, LogOperation]
		List<Task> FindTasks(TaskFilter filter);

		/// <summary>
		/// MarkRead, Subscribe and Unsubscribe take only a task id and name no user.
		/// </summary>
		[OperationContract, LogOperation]
		void MarkRead(long taskId);

		[OperationContract, LogOperation]
		void Subscribe(long taskId);

		[OperationContract, LogOperation]
		void Unsubscribe(long taskId);

		[OperationContract, LogOperation]
		List<TaskSubscriber> GetTaskSubscribers(long taskId);

		
		[OperationContract, LogOperation]
		Task UpdateLinks(Task task);

		[OperationContract, LogOperation]
		TasksStatistics GetStatistics(TaskFilter taskFilter);

		[OperationContract, LogOperation]
		void Delete(long taskId);




	}
}
