// Stand-in for the Quirco framework (Quirco.Common): person names as shown to users.
using System.Linq;

namespace Quirco.Common.Infrastructure.Formatting
{
    public static class NamesFormatter
    {
        /// <summary>"Last First Middle", skipping empty parts.</summary>
        public static string GetFullName(string lastName, string firstName, string middleName)
        {
            return string.Join(" ", new[] { lastName, firstName, middleName }.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
        }

        /// <summary>"Last F. M.", skipping empty parts.</summary>
        public static string GetLastNameAndInitials(string lastName, string firstName, string middleName)
        {
            var initials = new[] { firstName, middleName }.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()[0] + ".");
            return string.Join(" ", new[] { lastName?.Trim() }.Where(p => !string.IsNullOrEmpty(p)).Concat(initials));
        }
    }
}
