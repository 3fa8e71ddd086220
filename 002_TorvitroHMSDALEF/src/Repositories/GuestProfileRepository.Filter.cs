/*
 * Turns a GuestProfileFilter into one deferred query over Data, adding a Where clause for each
 * criterion that is set so that the criteria combine with AND. Ordering and paging come last.
 * Nothing reaches the database until the caller enumerates the result.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public partial class GuestProfileRepository
    {
        /// <summary>
        /// Builds the profile query of a filter. Names match by prefix, or by phonetic key when
        /// FuzzySearch or FindMatchingProfiles is set; closed profiles are left out unless
        /// IncludeClosed. Results are ordered by name and id so that Skip and Limit page stably.
        /// </summary>
        private IQueryable<GuestProfile> GetByFilterInternal(GuestProfileFilter filter)
        {
            // With no criteria set and IncludeClosed false, the result is every open profile in
            // name order.
            IQueryable<GuestProfile> query = Data;
            if (!string.IsNullOrEmpty(filter.GenericNo))
            {
                query = query.Where(d => d.GenericNo == filter.GenericNo);
            }
            if (!filter.IncludeClosed)
            {
                // Only rows whose Status equals Open's code pass, so any status other than Open is
                // excluded, not just closed.
                query = query.Where(d => d.Status == ProfileStatus.Open.Code);
            }
            if (!string.IsNullOrEmpty(filter.FirstLetter))
            {
                query = query.Where(d => d.LastName.StartsWith(filter.FirstLetter));
            }
            if (!string.IsNullOrEmpty(filter.Query))
            {
                // Free-text search matches inside any of the three names or at the end of
                // GenericNo, so "123" finds a profile numbered "A00123".
                query = query.Where(d =>
                    d.LastName.Contains(filter.Query) ||
                    d.FirstName.Contains(filter.Query) ||
                    d.MiddleName.Contains(filter.Query) ||
                    d.GenericNo.EndsWith(filter.Query));
            }
            if (!string.IsNullOrEmpty(filter.Phone))
            {
                query = query.Where(d => d.Phones.Any(p => p.PhoneNumber.Contains(filter.Phone)));
            }
            if (filter.CompanyProfileId.HasValue)
            {
                query = query.Where(d => d.CompanyProfileId == filter.CompanyProfileId);
            }
            // In this branch the plain prefix filters on the three names are skipped, and a name
            // whose phonetic key comes out empty adds no clause.
            if (filter.FuzzySearch || filter.FindMatchingProfiles)
            {
                var lastName = _phoneticProcessor.Process(filter.LastName);
                var firstName = _phoneticProcessor.Process(filter.FirstName);
                var middleName = _phoneticProcessor.Process(filter.MiddleName);
                if (!string.IsNullOrEmpty(lastName))
                {
                    query = query.Where(d => d.PhoneticLastName == lastName);
                }
                if (!string.IsNullOrEmpty(firstName))
                {
                    query = query.Where(d => d.PhoneticFirstName == firstName);
                }
                if (!string.IsNullOrEmpty(middleName))
                {
                    query = query.Where(d => d.PhoneticMiddleName == middleName);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(filter.LastName))
                {
                    query = query.Where(d => d.LastName.StartsWith(filter.LastName));
                }
                if (!string.IsNullOrEmpty(filter.FirstName))
                {
                    query = query.Where(d => d.FirstName.StartsWith(filter.FirstName));
                }
                if (!string.IsNullOrEmpty(filter.MiddleName))
                {
                    query = query.Where(d => d.MiddleName.StartsWith(filter.MiddleName));
                }
            }
            if (filter.BirthDate.HasValue)
            {
                // Compares the full DateTime value, time of day included.
                query = query.Where(d => d.BirthDate == filter.BirthDate);
            }
            if (!string.IsNullOrEmpty(filter.DocumentNumber))
            {
                query = query.Where(d => d.DocumentData.DocumentNumber == filter.DocumentNumber);
            }
            if (filter.ModifiedSince.HasValue)
            {
                // Inclusive: a profile modified exactly at ModifiedSince is returned.
                query = query.Where(d => d.ModifiedDate >= filter.ModifiedSince.Value);
            }
            if (filter.TagIds != null && filter.TagIds.Any())
            {
                // Tags are stored as "/id/" so that tag 5 cannot match inside "/15/".
                var likeTexts = filter.TagIds.Select(tagId => "/" + tagId + "/");
                // A profile passes if it carries any listed tag, unlike the other criteria, which
                // must all hold; TagIds {5, 7} matches SerializedTags containing "/7/".
                query = query.Where(d => likeTexts.Any(lt => d.SerializedTags.Contains(lt)));
            }
            // Ordering must come before Skip and Take, since paging an unordered query gives no
            // fixed row positions.
            query = query.OrderBy(d => d.LastName).ThenBy(d => d.FirstName).ThenBy(d => d.Id);
            // Skip runs before Take, so Limit counts rows after the skipped ones: Skip 20 with
            // Limit 10 yields rows 21 to 30.
            if (filter.Skip.HasValue)
            {
                query = query.Skip(filter.Skip.Value);
            }
            if (filter.Limit.HasValue)
            {
                query = query.Take(filter.Limit.Value);
            }
            return query;
        }
    }
}
