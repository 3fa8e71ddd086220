/*
 * A value object that pairs a type name with a key. Instances with equal strings compare equal and
 * hash alike, so an Identity can serve as a dictionary key.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Type and key of an object, such as ("ReservationGuest", guid).
    /// </summary>
    public class Identity
    {
        public Identity(string identityType, string identityValue)
        {
            IdentityType = identityType;
            IdentityValue = identityValue;
        }

        public string IdentityType { get; }

        public string IdentityValue { get; }

        public override bool Equals(object obj)
        {
            var other = obj as Identity;
            return other != null && other.IdentityType == IdentityType && other.IdentityValue == IdentityValue;
        }

        public override int GetHashCode()
        {
            // Null parts hash as 0. XOR gives swapped type and value the same hash, and Equals
            // still tells them apart.
            return (IdentityType?.GetHashCode() ?? 0) ^ (IdentityValue?.GetHashCode() ?? 0);
        }

        public override string ToString()
        {
            return IdentityType + ":" + IdentityValue;
        }
    }
}
