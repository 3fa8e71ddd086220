/*
 * Reads and saves UserProfile entities together with their User, roles, permissions, properties
 * and custom field values. A login lookup prefers an active, undeleted user and falls back to an
 * inactive one. Filtering combines a name-prefix search with tag matching on the user's serialized
 * tags. After any save that changes rows, the cached User set is cleared so that later reads see
 * the change.
 */
namespace Torvitro.HMS.DAL.EF.Repositories
{
  using System;
  using System.Collections.Generic;
  using System.Data.Entity;
  using System.Linq;
  using Torvitro.HMS.BL.Contracts.Security;
  using DAL.Repositories;
  using Entities;
  using Torvitro.HMS.BL.Contracts.Clients;
  using Quirco.Common.Entities.Security;
  using Quirco.Common.DAL;
  using Quirco.Common.DAL.EF;
  using Quirco.Common.DAL.Merging;

  public class UserProfileRepository : TorvitroRepository<UserProfile>, IUserProfileRepository
  {
    public UserProfileRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(
      repositoryContext,
      merger,
      contextFactory,
      genericNumberGenerator)
    {
    }

    /// <summary>
    /// Clears the User cache only when the save affected at least one row, then lets the base run
    /// its own after-save steps.
    /// </summary>
    protected override void OnAfterSave(IList<UserProfile> entityList, int affectedEntries)
    {
      if (affectedEntries > 0)
      {
        Context.CacheStorage.Remove<User>();
      }

      base.OnAfterSave(entityList, affectedEntries);
    }

    /// <summary>
    /// The four ToList results are discarded; they run only to load those tables into the context
    /// before the profiles are read.
    /// </summary>
    public override IEnumerable<UserProfile> GetAll()
    {
      // Предзагрузка кешей.
      Context.Set<Role>().ToList();
      Context.Set<UserRole>().ToList();
      Context.Set<UserPermission>().ToList();
      Context.Set<RolePermission>().ToList();

      return Data.ToList();
    }

    public UserProfile GetByLogin(string login)
    {
      UserProfile result = Data
        .FirstOrDefault(up => up.User.Login == login && up.User.IsActive && up.User.DeletedDate == null && up.DeletedDate == null);

      // This second pass drops the IsActive condition, so an undeleted but inactive user is still
      // returned when no active one has that login.
      if (result == null)
      {
        result = Data
          .FirstOrDefault(up => up.User.Login == login && up.User.DeletedDate == null && up.DeletedDate == null);
      }

      // Related data is loaded explicitly after the lookup. The User reference must be loaded
      // before its permissions and roles can be reached through result.User.
      if (result != null)
      {
        Context.Entry(result).Collection(u => u.Properties).Load();
        Context.Entry(result).Reference(u=>u.User).Load();
        Context.Entry(result.User).Collection(u=>u.UserPermissions).Load();
        Context.Entry(result.User).Collection(u => u.Roles).Load();
        Context.Entry(result).Collection(u => u.CustomFieldValues).Load();
      }

      return result;
    }

    public IEnumerable<UserProfile> GetByFilter(ProfileFilter filter)
    {
      IQueryable<UserProfile> userProfiles =
        Data
        .Include(up => up.User.UserPermissions)
        .Include(up => up.Properties)
        .Include(up => up.User.Roles)
        .Include(a=>a.CustomFieldValues);

      // The text is matched as a prefix of login, last, middle or first name, and a match on any
      // one of them keeps the profile.
      if (!string.IsNullOrEmpty(filter.Query))
      {
        userProfiles = userProfiles.Where(u => u.User.Login.StartsWith(filter.Query) ||
                                               u.User.LastName.StartsWith(filter.Query) ||
                                               u.User.MiddleName.StartsWith(filter.Query) ||
                                               u.User.FirstName.StartsWith(filter.Query));
      }

      if (filter.TagIds != null && filter.TagIds.Any())
      {
        // Each tag id becomes a slash-wrapped fragment, so 7 gives "/7/", and a profile matches if
        // its SerializedTags contain any fragment. With the slashes, "/7/" does not match "/17/".
        var likeTexts = filter.TagIds.Select(tagId => "/" + tagId + "/");

        userProfiles = userProfiles.Where(up => likeTexts.Any(lt=>up.User.SerializedTags.Contains(lt)));
      }



      return userProfiles.ToList();
    }

    /// <summary>
    /// Looks up the single audit user by its fixed login, and ignores propertyId.
    /// </summary>
    public long? GetAuditUserId(long propertyId)
    {
      // No need for propertyId as user is global
      var result =
        Context.Users.Where(a => a.Login == UserProfile.SysAuditLogin).Select(a => a.Id).FirstOrDefault();

      // FirstOrDefault on the id yields 0 when no user has that login, and that case is returned
      // as null.
      if (result != 0)
      {
        return result;
      }

      return null;
    }
  } 
}
