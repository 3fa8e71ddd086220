/*
 * Search criteria for guest profiles, extending the tag filter with text, name, phone, document,
 * company, birth date, modification and paging fields. Name parts can be set one by one or through
 * FullName, whose setter splits one string into last, first and middle names and whose getter
 * joins them back with spaces.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    [DataContract]
    public class GuestProfileFilter : TagFilter
    {
        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public string FirstLetter { get; set; }

        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public bool IncludeClosed { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public bool FuzzySearch { get; set; }

        [DataMember]
        public long? CompanyProfileId { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public System.DateTime? BirthDate { get; set; }

        [DataMember]
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Skip and Limit are nullable, so an absent paging value stays distinct from zero.
        /// </summary>
        [DataMember]
        public int? Skip { get; set; }

        [DataMember]
        public int? Limit { get; set; }

        [DataMember]
        public System.DateTime? ModifiedSince { get; set; }

        [DataMember]
        public bool FindMatchingProfiles { get; set; }

        /// <summary>
        /// Полное имя гостя для совместимости с форм в MWinLogic
        /// </summary>
        public string FullName
        {
            get
            {
                return this.GetFullName();
            }

            set
            {
                this.SetFullName(value);
            }
        }

        /// <summary>
        /// Разбивает строку, содержащую ФИО гостя, на отдельные части: фамилию, имя и отчество
        /// </summary>
        /// <param name="guestFullName">ФИО гостя</param>
        public void SetFullName(string guestFullName)
        {
            // Null or empty input returns early and leaves the current name parts as they were, so
            // assigning such a value does not clear a previous name; whitespace-only input passes
            // this check and sets LastName to an empty string.
            if (string.IsNullOrEmpty(guestFullName)) return;

            // Splitting is on single spaces, so doubled spaces produce empty items: "A  B" gives
            // last name A, an empty first name and middle name B.
            var nameItems = guestFullName.Trim().Split(' ');
            this.LastName = nameItems.Length > 0 ? nameItems[0] : string.Empty;
            this.FirstName = nameItems.Length > 1 ? nameItems[1] : string.Empty;
            // Every item after the second goes into MiddleName: "A B C D" gives last A, first B,
            // middle "C D".
            this.MiddleName = nameItems.Length > 2 ? string.Join(" ", nameItems.Skip(2)) : string.Empty;
        }

        /// <summary>
        /// Собирает полное имя на основе фамилии, имени и отчества
        /// </summary>
        public string GetFullName()
        {
            // Missing parts become empty and Trim removes only outer spaces: last A, no first name
            // and middle C give "A  C", which SetFullName splits back into the same three parts.
            return string.Format("{0} {1} {2}", this.LastName, this.FirstName, this.MiddleName).Trim();
        }
    }
}
