/*
 * Stores one object's value for a custom field and reads it back according to the field type. The
 * owner is named both by the generic EntityTypeId and ObjectId pair and by optional direct ids for
 * accounts, reservations, group bookings and user profiles. GetValueBasedOnFieldType takes the
 * field and the dictionary value as arguments instead of using this object's own navigation
 * properties, so the caller must pass them already loaded.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Value of a custom field for one object: Account, Reservation, GroupBooking or any other by
    /// EntityTypeId and ObjectId. Only the member matching the field type is used.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CustomFieldValue : TorvitroEntity
    {
        [DataMember]
        public long CustomFieldId { get; set; }

        [DataMember]
        public virtual CustomField CustomField { get; set; }

        [DataMember]
        public long? CustomDictionaryValueId { get; set; }

        [DataMember]
        public virtual CustomDictionaryValue CustomDictionaryValue { get; set; }

        [DataMember]
        public long EntityTypeId { get; set; }

        [DataMember]
        public long ObjectId { get; set; }

        [DataMember]
        public long? AccountId { get; set; }

        [DataMember]
        public virtual Account Account { get; set; }

        [DataMember]
        public long? ReservationId { get; set; }

        [DataMember]
        public virtual Reservation Reservation { get; set; }

        [DataMember]
        public long? GroupBookingId { get; set; }

        [DataMember]
        public virtual GroupBooking GroupBooking { get; set; }

        [DataMember]
        public long? UserProfileId { get; set; }

        [DataMember]
        public string StringValue { get; set; }

        [DataMember]
        public string CodeValue { get; set; }

        [DataMember]
        public decimal? NumberValue { get; set; }

        [DataMember]
        public DateTime? DateTimeValue { get; set; }

        /// <summary>
        /// Not nullable, so an unset boolean reads as false.
        /// </summary>
        [DataMember]
        public bool BoolValue { get; set; }

        /// <summary>
        /// The stored value that the field type uses; a list field gives its value (or code) from the
        /// dictionary value.
        /// </summary>
        public object GetValueBasedOnFieldType(CustomField customField, CustomDictionaryValue customDictionaryValue, bool codeForListValue = false)
        {
            // Without a field the type is unknown, so null is returned whatever is stored.
            if (customField == null)
                return null;
            switch (customField.CustomFieldType)
            {
                case CustomFieldType.List:
                    // List fields read the dictionary value passed in, not the value columns, and
                    // a null dictionary value gives null. Example: for Code "A" and Value "Apple",
                    // the result is "A" when codeForListValue is true and "Apple" otherwise.
                    return codeForListValue ? customDictionaryValue?.Code : customDictionaryValue?.Value;
                // The number types and the three select types all return NumberValue, which is
                // null when nothing is stored.
                case CustomFieldType.Number:
                case CustomFieldType.Decimal:
                case CustomFieldType.Int:
                case CustomFieldType.SingleSelectText:
                case CustomFieldType.MultiSelectText:
                case CustomFieldType.MultiSelectWithPrices:
                    return NumberValue;
                // Date, DateTime, DateBased and Period all return DateTimeValue, so a Period
                // yields a single nullable date here.
                case CustomFieldType.Date:
                case CustomFieldType.DateTime:
                case CustomFieldType.DateBased:
                case CustomFieldType.Period:
                    return DateTimeValue;
                // Returns the boxed bool, so for these types the result is never null.
                case CustomFieldType.Logical:
                case CustomFieldType.Bool:
                    return BoolValue;
                case CustomFieldType.Code:
                    return CodeValue;
                // Text, String, Hyperlink, Reference, ExternalValue and any number outside the
                // enum all fall back to StringValue.
                default:
                    return StringValue;
            }
        }
    }
}
