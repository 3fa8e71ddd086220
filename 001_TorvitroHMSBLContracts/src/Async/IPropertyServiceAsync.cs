/*
 * Declares the Task-based client view of the property service. It inherits IPropertyService and
 * adds awaitable twins for rooms, statistics, the dashboard, key cards, repair requests, night
 * audit, cleaning assignments and service item release. Each twin has an Action and ReplyAction
 * under the IPropertyService prefix, so it sends the sync operation's message. The audit calls fit
 * together by type: RunPreAuditChecksAsync returns PreAuditCheckResult items, and RunAuditAsync
 * takes a list of that same type as its confirmations. Repair and cleaning calls mostly send a
 * list and receive a list back.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Quirco.Common.Infrastructure.Confirmations;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.BL.Contracts.Audit;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.RepairRequests;
using Torvitro.HMS.BL.Contracts.ServiceItems;

namespace Torvitro.HMS.BL.Contracts.Async
{

    /// <summary>
    /// Inheriting IPropertyService keeps the sync property operations available on a channel built
    /// for this interface.
    /// </summary>
    [ServiceContract()]
    public interface IPropertyServiceAsync : IPropertyService
    {

        /// <summary>
        /// Sends one RoomStateRequest and receives an array of Room, so one reply can carry several
        /// rooms.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/SetRoomState", ReplyAction = "http://services.example/IPropertyService/SetRoomStateResponse")]
        Task<Room[]> SetRoomStateAsync(RoomStateRequest request);

        /// <summary>
        /// Room ids are sent as a list and the tags as one pre-serialized string. The deleteTags
        /// flag is sent with them, and the call returns no data.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/SetRoomsTags", ReplyAction = "http://services.example/IPropertyService/SetRoomsTagsResponse")]
        Task SetRoomsTagsAsync(List<long> roomIds, string serializedTags, bool deleteTags);

        /// <summary>
        /// Sends one filter and receives a list of DailyPropertyStats.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/GetDailyPropertyStatistics", ReplyAction = "http://services.example/IPropertyService/GetDailyPropertyStatisticsResponse")]
        Task<List<DailyPropertyStats>> GetDailyPropertyStatisticsAsync(DailyPropertyStatsFilter filter);

        /// <summary>
        /// Sends one DashboardRequest and receives a single PropertyDashboardContents.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/GetDashboardContents", ReplyAction = "http://services.example/IPropertyService/GetDashboardContentsResponse")]
        Task<PropertyDashboardContents> GetDashboardContentsAsync(DashboardRequest request);

        /// <summary>
        /// The createNew flag is sent with the card, and the reply is a ReservationKeyCard in
        /// either case.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/CreateKeyCard", ReplyAction = "http://services.example/IPropertyService/CreateKeyCardResponse")]
        Task<ReservationKeyCard> CreateKeyCardAsync(ReservationKeyCard keyCard, bool createNew);

        /// <summary>
        /// Filtered list query; GetRepairRequestByIdAsync is the single-item lookup.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/GetRepairRequests", ReplyAction = "http://services.example/IPropertyService/GetRepairRequestsResponse")]
        Task<List<RepairRequest>> GetRepairRequestsAsync(RepairRequestFilter filter);

        [OperationContract(Action = "http://services.example/IPropertyService/GetRepairRequestById", ReplyAction = "http://services.example/IPropertyService/GetRepairRequestByIdResponse")]
        Task<RepairRequest> GetRepairRequestByIdAsync(long id);

        /// <summary>
        /// Sends one template RepairRequest, a property id, and three id lists for rooms, room
        /// types and locations. The reply is a list, so one call can yield several repair requests.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/CreateGroupRepairRequest", ReplyAction = "http://services.example/IPropertyService/CreateGroupRepairRequestResponse")]
        Task<List<RepairRequest>> CreateGroupRepairRequestAsync(RepairRequest repairRequest, long propertyId, List<long> roomIds, List<long> roomTypeIds, List<long> locationIds);

        /// <summary>
        /// Sends the requests together with a NotificationContainer and receives a list of
        /// RepairRequest in the same round trip.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/SaveRepairRequest", ReplyAction = "http://services.example/IPropertyService/SaveRepairRequestResponse")]
        Task<List<RepairRequest>> SaveRepairRequestAsync(List<RepairRequest> repairRequests, NotificationContainer notificationContainer);

        /// <summary>
        /// Unlike the save and delete calls, this takes repair request ids as long[] plus a
        /// property id, and it also takes a comment.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/CompleteRepairRequests", ReplyAction = "http://services.example/IPropertyService/CompleteRepairRequestsResponse")]
        Task<List<RepairRequest>> CompleteRepairRequestsAsync(long[] repairRequests, long propertyId, string comment);

        /// <summary>
        /// Reopen counterpart of CompleteRepairRequestsAsync: it takes the same ids and property id
        /// but no comment.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/ReopenRepairRequests", ReplyAction = "http://services.example/IPropertyService/ReopenRepairRequestsResponse")]
        Task<List<RepairRequest>> ReopenRepairRequestsAsync(long[] repairRequests, long propertyId);

        /// <summary>
        /// Returns the assignees for one property as an array.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/GetRepairRequestsAssignees", ReplyAction = "http://services.example/IPropertyService/GetRepairRequestsAssigneesResponse")]
        Task<ServiceRequestAssignee[]> GetRepairRequestsAssigneesAsync(long propertyId);

        /// <summary>
        /// Takes whole RepairRequest objects rather than ids, unlike complete and reopen, and
        /// returns no data.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/DeleteRepairRequests", ReplyAction = "http://services.example/IPropertyService/DeleteRepairRequestsResponse")]
        Task DeleteRepairRequestsAsync(List<RepairRequest> repairRequests);

        /// <summary>
        /// Запускает ночной аудит
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/RunAudit", ReplyAction = "http://services.example/IPropertyService/RunAuditResponse")]
        Task<NightAuditResult> RunAuditAsync(long propertyId, List<PreAuditCheckResult> confirmations);

        /// <summary>
        /// Перезапускает аудит завершившийся с ошибкой
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/RerunAudit", ReplyAction = "http://services.example/IPropertyService/RerunAuditResponse")]
        Task<NightAuditResult> RerunAuditAsync(long propertyId);

        /// <summary>
        /// Reads the last PropertyAuditLog for one property.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/GetLastAuditLog", ReplyAction = "http://services.example/IPropertyService/GetLastAuditLogResponse")]
        Task<PropertyAuditLog> GetLastAuditLogAsync(long propertyId);

        /// <summary>
        /// Запускает проверки ночного аудита перед его выполнением
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/RunPreAuditChecks", ReplyAction = "http://services.example/IPropertyService/RunPreAuditChecksResponse")]
        Task<List<PreAuditCheckResult>> RunPreAuditChecksAsync(long propertyId);

        /// <summary>
        /// Получает детальную информацию о контентах Ночного аудита
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/GetAuditContentInfo", ReplyAction = "http://services.example/IPropertyService/GetAuditContentInfoResponse")]
        Task<List<PropertyAuditContent>> GetAuditContentInfoAsync(long propertyId, DateTime date, bool errorsOnly);

        /// <summary>
        /// Filtered read of cleaning assignments, returned as DTOs.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/GetCleaningAssignments", ReplyAction = "http://services.example/IPropertyService/GetCleaningAssignmentsResponse")]
        Task<List<CleaningAssignmentDto>> GetCleaningAssignmentsAsync(CleaningInfoFilter filter);

        /// <summary>
        /// Sends the user ids together with the assignment list and receives the assignment list
        /// back.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/AutoAssignCleaningAssignments", ReplyAction = "http://services.example/IPropertyService/AutoAssignCleaningAssignmentsResponse")]
        Task<List<CleaningAssignmentDto>> AutoAssignCleaningAssignmentsAsync(List<long> userIds, List<CleaningAssignmentDto> cleaningAssignmentsList);

        /// <summary>
        /// Saves the given assignment DTOs and returns a list of the same type.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/SaveCleaningAssignments", ReplyAction = "http://services.example/IPropertyService/SaveCleaningAssignmentsResponse")]
        Task<List<CleaningAssignmentDto>> SaveCleaningAssignmentsAsync(List<CleaningAssignmentDto> cleaningAssignmentsList);

        /// <summary>
        /// Returns no data, so the Task only reports completion or a fault.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/MarkAssignmentsComplete", ReplyAction = "http://services.example/IPropertyService/MarkAssignmentsCompleteResponse")]
        Task MarkAssignmentsCompleteAsync(List<CleaningAssignmentDto> completeAssignments);

        /// <summary>
        /// Filtered read of service item release facts.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/GetServiceItemsReleaseInfo", ReplyAction = "http://services.example/IPropertyService/GetServiceItemsReleaseInfoResponse")]
        Task<List<ServiceItemReleaseFactDto>> GetServiceItemsReleaseInfoAsync(ServiceItemReleaseFactFilter filter);

        /// <summary>
        /// A release request returns a List of facts, while RevertReleaseAsync returns an array of
        /// the same DTO type.
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/ServiceItemRelease", ReplyAction = "http://services.example/IPropertyService/ServiceItemReleaseResponse")]
        Task<List<ServiceItemReleaseFactDto>> ServiceItemReleaseAsync(ServiceItemReleaseRequest request);

        /// <summary>
        /// Takes a revert request and returns the affected facts as ServiceItemReleaseFactDto[].
        /// </summary>
        [OperationContract(Action = "http://services.example/IPropertyService/RevertRelease", ReplyAction = "http://services.example/IPropertyService/RevertReleaseResponse")]
        Task<ServiceItemReleaseFactDto[]> RevertReleaseAsync(ServiceItemRevertReleaseRequest request);
    }
}
