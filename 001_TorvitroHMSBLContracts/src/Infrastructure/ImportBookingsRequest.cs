/*
 * Serializable booking import request carrying the raw file bytes with its name, text encoding and
 * date-time format. It also holds the target property code, the ImportBookingMapping dictionaries,
 * an optional arrival cut-off date and several default codes. ExistingBookingAction starts as Skip
 * when the object is built through its constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure
{
	[DataContract]
	[KnownType(typeof(ExistingBookingImportAction))]
	public class ImportBookingsRequest
	{
		public ImportBookingsRequest()
		{
			// This default applies to instances created in code. The data-contract serializer
			// builds objects without running constructors, so a received request takes this value
			// from its payload.
			this.ExistingBookingAction = ExistingBookingImportAction.Skip;
		}

		[DataMember]
		public string PropertyCode { get; set; }

		[DataMember]
		public string DefaultChargeUnitCode { get; set; }

		/// <summary>
		/// The whole file travels inside the message as a byte array. Encoding and DateTimeFormat
		/// stay plain strings and are not parsed by this class.
		/// </summary>
		[DataMember]
		public byte[] File { get; set; }

		[DataMember]
		public string FileName { get; set; }

		[DataMember]
		public ExistingBookingImportAction ExistingBookingAction { get; set; }

		[DataMember]
		public string CrsIdFormat { get; set; }

		[DataMember]
		public ImportBookingMapping Mappings { get; set; }

		[DataMember]
		public DateTime? ArrivalDateTo { get; set; }

		[DataMember]
		public string FixStayPriceCode { get; set; }

		[DataMember]
		public string PaymentCode { get; set; }

		[DataMember]
		public string RevenueCode { get; set; }

		[DataMember]
		public bool SetStayPriceToZero { get; set; }

		[DataMember]
		public string Encoding { get; set; }

		[DataMember]
		public string DateTimeFormat { get; set; }
		
		[DataMember]
		public string[] DontSplitRates { get; set; } 
		
		[DataMember]
		public string DefaultServiceCode { get; set; } 
	}
}
