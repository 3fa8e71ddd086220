/*
 * Declares awaitable versions of the task operations: fetch by id, save, search, mark read,
 * subscribe and unsubscribe, list subscribers, update links, get statistics and delete. Two
 * aliases settle the clashing name Task. Task means the awaitable System.Threading.Tasks.Task and
 * TaskEntity means the domain entity, so Task<TaskEntity> is an awaitable that yields a task
 * entity. Every method pins its Action to ITaskService and the operation name without Async.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Tasks;
using Torvitro.HMS.Entities.Tasks;
using Task = System.Threading.Tasks.Task;
using TaskEntity = Torvitro.HMS.Entities.Tasks.Task;

namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface ITaskServiceAsync : ITaskService
    {
        [OperationContract(Action = "http://jalbebex.com/ITaskService/GetById", ReplyAction = "http://jalbebex.com/ITaskService/GetByIdResponse")]
        Task<TaskEntity> GetByIdAsync(long id);

        [OperationContract(Action = "http://jalbebex.com/ITaskService/Save", ReplyAction = "http://jalbebex.com/ITaskService/SaveResponse")]
        Task<TaskEntity> SaveAsync(TaskEntity task);

        [OperationContract(Action = "http://jalbebex.com/ITaskService/FindTasks", ReplyAction = "http://jalbebex.com/ITaskService/FindTasksResponse")]
        Task<List<TaskEntity>> FindTasksAsync(TaskFilter filter);

        /// <summary>
        /// This call and the two that follow act on one task by its id and return no value.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/ITaskService/MarkRead", ReplyAction = "http://jalbebex.com/ITaskService/MarkReadResponse")]
        Task MarkReadAsync(long taskId);

        [OperationContract(Action = "http://jalbebex.com/ITaskService/Subscribe", ReplyAction = "http://jalbebex.com/ITaskService/SubscribeResponse")]
        Task SubscribeAsync(long taskId);

        [OperationContract(Action = "http://jalbebex.com/ITaskService/Unsubscribe", ReplyAction = "http://jalbebex.com/ITaskService/UnsubscribeResponse")]
        Task UnsubscribeAsync(long taskId);

        [OperationContract(Action = "http://jalbebex.com/ITaskService/GetTaskSubscribers", ReplyAction = "http://jalbebex.com/ITaskService/GetTaskSubscribersResponse")]
        Task<List<TaskSubscriber>> GetTaskSubscribersAsync(long taskId);

        /// <summary>
        /// Takes and returns a whole TaskEntity, as SaveAsync does.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/ITaskService/UpdateLinks", ReplyAction = "http://jalbebex.com/ITaskService/UpdateLinksResponse")]
        Task<TaskEntity> UpdateLinksAsync(TaskEntity task);

        /// <summary>
        /// Reuses the TaskFilter type from FindTasksAsync, so statistics can be scoped by the same
        /// criteria as a search.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/ITaskService/GetStatistics", ReplyAction = "http://jalbebex.com/ITaskService/GetStatisticsResponse")]
        Task<TasksStatistics> GetStatisticsAsync(TaskFilter taskFilter);

        [OperationContract(Action = "http://jalbebex.com/ITaskService/Delete", ReplyAction = "http://jalbebex.com/ITaskService/DeleteResponse")]
        Task DeleteAsync(long taskId);
    }
}
