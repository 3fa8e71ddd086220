/*
 * Declares the WCF contract for revenue management: load analysis, reading, approving and saving
 * load segments, reading and saving settings, and property and property-management calendars.
 * Every operation is logged and declares KnownFault. SavePropertyCalendar also declares a
 * ValidationFault on PropertyCalendar.
 */
using Torvitro.HMS.BL.Contracts.PropertyCalendars;
using Torvitro.HMS.BL.Contracts.RevenueManagement;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Torvitro.HMS.BL.Contracts
{
	[FaultContractBehavior]
	[ServiceContract(Namespace = "http://jalbebex.com")]
	public interface IRevenueManagementService
	{
		/// <summary>
		/// Takes no arguments and returns nothing, so nothing in this contract scopes the analysis
		/// to a property or date range.
		/// </summary>
		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		void AnalyzeLoad();

		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		PropertyCalendarLoadSegment[] GetLoadSegments (PropertyCalendarLoadSegmentsFilter filter);


		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		void ApproveSegments(PropertyCalendarLoadSegment[] segments);

		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		void SaveSegments(PropertyCalendarLoadSegment[] segments);

		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		void SaveSettings (RevenueManagementSettings settings);

		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		RevenueManagementSettings GetSettings();

		/// <summary>
		/// Either date may be null. GetPropertyCalendarByFilter below reads the same calendar
		/// through a filter object instead.
		/// </summary>
		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		List<PropertyCalendar> GetPropertyCalendar(long propertyId, DateTime? dateFrom, DateTime? dateTo);


		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		List<PropertyCalendar> GetPropertyCalendarByFilter(PropertyCalendarFilter filter);

		/// <summary>
		/// The only operation in this contract with two declared faults, validation and known.
		/// </summary>
		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (ValidationFault<PropertyCalendar>))]
		[FaultContract(typeof(KnownFault))]
		List<PropertyCalendar> SavePropertyCalendar(List<PropertyCalendar> entities);

		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		List<PropertyManagementCalendar> GetPropertyManagementCalendar(PropertyManagementCalendarFilter filter);

		[OperationContract]
		[LogOperation]
		[FaultContract(typeof (KnownFault))]
		List<PropertyManagementCalendar> SavePropertyManagementCalendar(List<PropertyManagementCalendar> propertyManagementCalendars);
	}
}
