/*
 * Declares the WCF service contract for property work: room state and tags, statistics and
 * occupation, dashboard contents, key cards, repair requests, night audit, cleaning assignments
 * and service item release. Every operation is marked LogOperation, and FaultContract attributes
 * list the typed faults a client may receive, such as ValidationFault or KnownFault. Operations
 * returning Task are exposed by WCF as ordinary request-reply operations, so clients see only the
 * result type. ServiceKnownType registers the generic notification container that
 * SaveRepairRequest declares as one of its faults.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Audit;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.RepairRequests;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.BL.Contracts.ServiceItems;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
	[FaultContractBehavior]
	[ServiceKnownType(typeof(NotificationContainer<List<RepairRequest>>))]
	[ServiceContract(Namespace = "http://services.example")]
	public interface IPropertyService
	{

		/// <summary>
		/// Returns the affected rooms as an array and declares
		/// ValidationFault&lt;RoomStateRequest&gt; as its typed fault.
		/// </summary>
		[OperationContract, LogOperation]
		[FaultContract(typeof(ValidationFault<RoomStateRequest>))]
		Room[] SetRoomState(RoomStateRequest request);

		/// <summary>
		/// Tags arrive as one serialized string applied to the listed room ids, with a flag that
		/// selects deletion, rather than as tag objects.
		/// </summary>
		[OperationContract, LogOperation]
		[FaultContract(typeof(ValidationFault<RoomStateRequest>))]
		void SetRoomsTags(List<long> roomIds, string serializedTags, bool deleteTags);

		[OperationContract, LogOperation]
		List<DailyPropertyStats> GetDailyPropertyStatistics(DailyPropertyStatsFilter filter);

		/// <summary>
		/// Both room queries take the same RoomFilter but return different shapes: occupation info
		/// here and current status below.
		/// </summary>
		[OperationContract, LogOperation]
		Task<List<RoomOccupationInfo>> GetRoomOccupationInfoAsync(RoomFilter filter);


		[OperationContract, LogOperation]
		Task<List<RoomInfo>> GetRoomCurrentStatusAsync(RoomFilter filter);

		[OperationContract, LogOperation]
		PropertyDashboardContents GetDashboardContents(DashboardRequest request);

		[OperationContract, LogOperation]
		ReservationKeyCard CreateKeyCard(ReservationKeyCard keyCard, bool createNew);


		#region Repair Requests
		[OperationContract, LogOperation]
		List<RepairRequest> GetRepairRequests(RepairRequestFilter filter);

		[OperationContract, LogOperation]
		RepairRequest GetRepairRequestById(long id);

		/// <summary>
		/// Takes one repair request together with room, room type and location id lists and returns
		/// a list, so a single call can yield several requests.
		/// </summary>
		[OperationContract, LogOperation]
		List<RepairRequest> CreateGroupRepairRequest(RepairRequest repairRequest,long propertyId, List<long> roomIds, List<long> roomTypeIds, List<long> locationIds);



		/// <summary>
		/// Takes a NotificationContainer alongside the requests. It can fault with a plain or
		/// repair-request-typed NotificationContainer, a list of strings or a ValidationFault, and
		/// the typed container is the one registered by ServiceKnownType on the interface.
		/// </summary>
		[OperationContract, LogOperation]
		[FaultContract(typeof(ValidationFault<RepairRequest>))]
		[FaultContract(typeof(List<string>))]
		[FaultContract(typeof(NotificationContainer))]
		[FaultContract(typeof(NotificationContainer<List<RepairRequest>>))]
		List<RepairRequest> SaveRepairRequest(List<RepairRequest> repairRequests, NotificationContainer notificationContainer);

		

		/// <summary>
		/// Completion and reopening both take repair request ids plus a property id rather than
		/// entities, and both declare a SecurityException fault.
		/// </summary>
		[OperationContract, LogOperation]
		[FaultContract(typeof(SecurityException))]
		List<RepairRequest> CompleteRepairRequests(long[] repairRequests, long propertyId, string comment);

		[OperationContract, LogOperation]
		[FaultContract(typeof(SecurityException))]
		List<RepairRequest> ReopenRepairRequests(long[] repairRequests, long propertyId);

		[LogOperation]
		[OperationContract]
		ServiceRequestAssignee[] GetRepairRequestsAssignees(long propertyId);

		[OperationContract, LogOperation]
		[FaultContract(typeof(ValidationFault<RepairRequest>))]
		void DeleteRepairRequests(List<RepairRequest> repairRequests);
		#endregion

		#region Night audit
		/// <summary>
		/// Takes pre-audit check results as confirmations and can fault with a list of the same
		/// PreAuditCheckResult type that RunPreAuditChecks returns, so check results and audit
		/// input share one shape.
		/// </summary>
		[OperationContract, LogOperation]
		[FaultContract(typeof(KnownFault))]
		[FaultContract(typeof(List<PreAuditCheckResult>))]
		NightAuditResult RunAudit(long propertyId, List<PreAuditCheckResult> confirmations);

		[OperationContract, LogOperation]
		[FaultContract(typeof(KnownFault))]
		NightAuditResult RerunAudit(long propertyId);

		[OperationContract, LogOperation]
		PropertyAuditLog GetLastAuditLog(long propertyId);

		[OperationContract, LogOperation]
		List<PreAuditCheckResult> RunPreAuditChecks(long propertyId);

		/// <summary>
		/// The errorsOnly flag narrows the audit content returned for one property and date.
		/// </summary>
		[OperationContract, LogOperation]
		List<PropertyAuditContent> GetAuditContentInfo(long propertyId, DateTime date, bool errorsOnly);
		#endregion


		#region Cleaning Management
		[OperationContract, LogOperation]
		List<CleaningAssignmentDto> GetCleaningAssignments(CleaningInfoFilter filter);

		/// <summary>
		/// Takes the user ids to assign along with the assignments and returns a list of
		/// assignments, which SaveCleaningAssignments accepts in the same form.
		/// </summary>
		[OperationContract, LogOperation]
		List<CleaningAssignmentDto> AutoAssignCleaningAssignments(List<long> userIds, List<CleaningAssignmentDto> cleaningAssignmentsList);

		[OperationContract, LogOperation]
		List<CleaningAssignmentDto> SaveCleaningAssignments(List<CleaningAssignmentDto> cleaningAssignmentsList);

		[OperationContract, LogOperation]
		[FaultContract(typeof(KnownFault))]
		void MarkAssignmentsComplete(List<CleaningAssignmentDto> completeAssignments);

		[OperationContract, LogOperation]
		[FaultContract(typeof(KnownFault))]
		Task<List<CleaningForecastModel>> GetCleaningForecastAsync(CleaningForecastRequest request);
		#endregion


		#region Service items

		[OperationContract, LogOperation]
		List<ServiceItemReleaseFactDto> GetServiceItemsReleaseInfo(ServiceItemReleaseFactFilter filter);

		/// <summary>
		/// Release returns a list of release facts, while RevertRelease below returns an array of
		/// the same DTO type; both declare KnownFault.
		/// </summary>
		[OperationContract, LogOperation]
		[FaultContract(typeof(KnownFault))]
		List<ServiceItemReleaseFactDto> ServiceItemRelease(ServiceItemReleaseRequest request);

		[OperationContract, LogOperation]
		[FaultContract(typeof(KnownFault))]
		ServiceItemReleaseFactDto[] RevertRelease(ServiceItemRevertReleaseRequest request);

		#endregion
	}
}
