/*
 * Declares awaitable versions of the revenue-management operations: load analysis, approving and
 * saving load segments, settings, and the property and property-management calendars. Each method
 * mirrors an operation of the inherited IRevenueManagementService and carries an Async suffix. Its
 * Action and ReplyAction are built from the base contract's name and the operation name without
 * the suffix, not from this interface's name as WCF would otherwise derive them. The contract
 * itself imposes no call order.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.PropertyCalendars;
using Torvitro.HMS.BL.Contracts.RevenueManagement;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Async
{
    /// <summary>
    /// Extends IRevenueManagementService, so a proxy typed by this interface offers both the
    /// inherited members and these Task-returning ones.
    /// </summary>
    [ServiceContract]
    public interface IRevenueManagementServiceAsync : IRevenueManagementService
    {
        #region [ Load Analysis ]

        /// <summary>
        /// Completes with no result, so a caller learns of a failure only through a faulted task.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/AnalyzeLoad", ReplyAction = "http://jalbebex.com/IRevenueManagementService/AnalyzeLoadResponse")]
        Task AnalyzeLoadAsync();

        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/GetLoadSegments", ReplyAction = "http://jalbebex.com/IRevenueManagementService/GetLoadSegmentsResponse")]
        Task<PropertyCalendarLoadSegment[]> GetLoadSegmentsAsync(PropertyCalendarLoadSegmentsFilter filter);

        /// <summary>
        /// Approving and saving both take the whole segment array, so one call carries every
        /// segment to change.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/ApproveSegments", ReplyAction = "http://jalbebex.com/IRevenueManagementService/ApproveSegmentsResponse")]
        Task ApproveSegmentsAsync(PropertyCalendarLoadSegment[] segments);

        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/SaveSegments", ReplyAction = "http://jalbebex.com/IRevenueManagementService/SaveSegmentsResponse")]
        Task SaveSegmentsAsync(PropertyCalendarLoadSegment[] segments);
        #endregion

        #region [ Settings ]

        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/SaveSettings", ReplyAction = "http://jalbebex.com/IRevenueManagementService/SaveSettingsResponse")]
        Task SaveSettingsAsync(RevenueManagementSettings settings);


        /// <summary>
        /// Takes no argument, so settings are read without any property id, unlike the calendar
        /// calls below.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/GetSettings", ReplyAction = "http://jalbebex.com/IRevenueManagementService/GetSettingsResponse")]
        Task<RevenueManagementSettings> GetSettingsAsync();


        #endregion

        #region [ Schedule ]

        /// <summary>
        /// Either date bound may be sent as null, while the property id is a required plain long.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/GetPropertyCalendar", ReplyAction = "http://jalbebex.com/IRevenueManagementService/GetPropertyCalendarResponse")]
        Task<List<PropertyCalendar>> GetPropertyCalendarAsync(long propertyId, DateTime? dateFrom, DateTime? dateTo);        
        /// <summary>
        /// Returns the same result type as the call above, with the criteria packed into one filter
        /// object.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/GetPropertyCalendarByFilter", ReplyAction = "http://jalbebex.com/IRevenueManagementService/GetPropertyCalendarByFilterResponse")]
        Task<List<PropertyCalendar>> GetPropertyCalendarByFilterAsync(PropertyCalendarFilter filter);
        
        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/SavePropertyCalendar", ReplyAction = "http://jalbebex.com/IRevenueManagementService/SavePropertyCalendarResponse")]
        Task<List<PropertyCalendar>> SavePropertyCalendarAsync(List<PropertyCalendar> entities);

        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/GetPropertyManagementCalendar", ReplyAction = "http://jalbebex.com/IRevenueManagementService/GetPropertyManagementCalendarResponse")]
        Task<List<PropertyManagementCalendar>> GetPropertyManagementCalendarAsync(PropertyManagementCalendarFilter filter);

        /// <summary>
        /// Like SavePropertyCalendarAsync, it takes a list of entities and completes with a list of
        /// the same type.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IRevenueManagementService/SavePropertyManagementCalendar", ReplyAction = "http://jalbebex.com/IRevenueManagementService/SavePropertyManagementCalendarResponse")]
        Task<List<PropertyManagementCalendar>> SavePropertyManagementCalendarAsync(
            List<PropertyManagementCalendar> propertyManagementCalendars);

        #endregion
    }
}
