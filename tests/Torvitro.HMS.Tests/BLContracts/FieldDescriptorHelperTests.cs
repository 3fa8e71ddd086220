/*
 * Tests FieldDescriptorHelper. Properties marked ManagedRequirementField on a small nested type
 * tree must become field descriptors, each carrying the validation kind stored for its key.
 * Class-level condition attributes must become a map of validation kinds. The nested card classes
 * are fixtures whose attributes drive the expected output.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Shared;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities.DataAnnotations;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class FieldDescriptorHelperTests
    {
        /// <summary>
        /// The two class-level conditions are what GetValidationKindsForType returns, keyed by
        /// condition name and mapped to their text.
        /// </summary>
        [DisplayName("Guest")]
        [ManagedRequirementFieldCondition("InHouse", "On check-in")]
        [ManagedRequirementFieldCondition("DirectBill", "On direct bill")]
        public class GuestCard
        {
            [ManagedRequirementField, DisplayName("Phone number")]
            public string Phone { get; set; }

            [ManagedRequirementField]
            public int? Age { get; set; }

            [ManagedRequirementField]
            public AddressCard Address { get; set; }

            /// <summary>
            /// Documents, with AtLeastOneIsNotNull, appears in the expected list as its own
            /// descriptor. Visas, a plain array of the same card type, gets no descriptor of its
            /// own, and DocumentCard.Number appears only once.
            /// </summary>
            [ManagedRequirementField(AtLeastOneIsNotNull = true)]
            public List<DocumentCard> Documents { get; set; }

            [ManagedRequirementField]
            public DocumentCard[] Visas { get; set; }

            /// <summary>
            /// Has no attribute, so it yields no descriptor.
            /// </summary>
            public string Note { get; set; }
        }

        [DisplayName("Address")]
        public class AddressCard
        {
            [ManagedRequirementField]
            public string City { get; set; }
        }

        [DisplayName("Document")]
        public class DocumentCard
        {
            [ManagedRequirementField]
            public string Number { get; set; }
        }

        private const string Prefix = FieldDescriptorHelper.KeyPrefix;

        [Fact]
        public void Managed_fields_become_descriptors_with_their_stored_validation_kind()
        {
            // The stored value for Prefix + "Phone" becomes Phone's validation kind. Fields with
            // no stored setting get an empty kind.
            var settings = new List<KeyValueStorage> { new KeyValueStorage { Key = Prefix + "Phone", Value = "InHouse" } };

            var descriptors = FieldDescriptorHelper.GenerateFieldDescriptors(Prefix, typeof(GuestCard), settings);

            // Each entry is FieldName|DisplayName|ValidationKind. A nested field is keyed by its
            // declaring type and property name (AddressCard.City), but displayed through the
            // parent's DisplayName path (Guest.Address.City).
            Assert.Equal(new[]
            {
                Prefix + "Phone|Guest.Phone number|InHouse",
                Prefix + "Age|Guest.Age|",
                Prefix + "AddressCard.City|Guest.Address.City|",
                Prefix + "Documents|Guest.Document|",
                Prefix + "DocumentCard.Number|Guest.Document.Number|"
            }, descriptors.Select(d => d.FieldName + "|" + d.DisplayName + "|" + d.ValidationKind));
            // A null type yields null rather than an empty list.
            Assert.Null(FieldDescriptorHelper.GenerateFieldDescriptors(Prefix, null, settings));
        }

        [Fact]
        public void Validation_kinds_map_each_condition_name_to_its_code()
        {
            var kinds = FieldDescriptorHelper.GetValidationKindsForType(typeof(GuestCard));

            Assert.Equal("On check-in", kinds["InHouse"]);
            Assert.Equal("On direct bill", kinds["DirectBill"]);
            // AddressCard declares no conditions, so its map is empty.
            Assert.Empty(FieldDescriptorHelper.GetValidationKindsForType(typeof(AddressCard)));
        }
    }
}
