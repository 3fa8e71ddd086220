/*
 * A serializable data-contract model names a package on a booking with an optional count and three
 * flags; equality and hashing use PackageId alone, so sets and dictionaries treat two models with
 * the same id as one.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Booking.Services
{
    [DataContract]
    [DebuggerDisplay(nameof(PackageId) + "={" + nameof(PackageId) + "}, " + nameof(IsDefault) + "={" + nameof(IsDefault) + "}")]
    public class BookingPackageModel
    {
        [DataMember]
        public long PackageId { get; set; }

        [DataMember]
        public int? Count { get; set; }

        [DataMember]
        public bool IsForced { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        public BookingPackageModel()
        {
        }

        /// <summary>
        /// Count stays null when only the id is given.
        /// </summary>
        public BookingPackageModel(long packageId) : this(packageId, null)
        {
        }

        public BookingPackageModel(long packageId, int? count)
        {
            PackageId = packageId;
            Count = count;
        }

        protected bool Equals(BookingPackageModel other)
        {
            return PackageId == other.PackageId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime-type check, so an instance of a subclass never equals a base instance,
            // even with the same PackageId.
            if (obj.GetType() != GetType())
                return false;
            return Equals((BookingPackageModel)obj);
        }

        public override int GetHashCode()
        {
            return PackageId.GetHashCode();
        }

        /// <summary>
        /// Only PackageId and Count are copied; the clone's IsForced, IsDefault and IsDeleted are
        /// all false.
        /// </summary>
        public BookingPackageModel Clone()
        {
            return new BookingPackageModel(this.PackageId, this.Count);
        }
    }
}
