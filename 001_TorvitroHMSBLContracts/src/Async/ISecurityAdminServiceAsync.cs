/*
 * Declares awaitable versions of the security administration operations: reading and saving user
 * profiles, users and roles, deleting users and roles, and listing permissions. The interface
 * inherits ISecurityAdminService. Each method's Action and ReplyAction use that base contract's
 * name and the operation name without Async. Save calls take a list or a sequence and complete
 * with a List, while deletes take the whole entity and return nothing.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface ISecurityAdminServiceAsync : ISecurityAdminService
    {
        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/GetProfiles", ReplyAction = "http://jalbebex.com/ISecurityAdminService/GetProfilesResponse")]
        Task<List<UserProfile>> GetProfilesAsync(ProfileFilter filter);

        /// <summary>
        /// Takes a List despite the singular parameter name and completes with a List of profiles.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/SaveProfiles", ReplyAction = "http://jalbebex.com/ISecurityAdminService/SaveProfilesResponse")]
        Task<List<UserProfile>> SaveProfilesAsync(List<UserProfile> profile);

        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/GetUsers", ReplyAction = "http://jalbebex.com/ISecurityAdminService/GetUsersResponse")]
        Task<List<User>> GetUsersAsync();

        /// <summary>
        /// Searches by last, first and middle name, passed as three separate strings.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/GetUsersByFio", ReplyAction = "http://jalbebex.com/ISecurityAdminService/GetUsersByFioResponse")]
        Task<List<User>> GetUsersByFioAsync(string lastName, string firstName, string middleName);

        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/SaveUsers", ReplyAction = "http://jalbebex.com/ISecurityAdminService/SaveUsersResponse")]
        Task<List<User>> SaveUsersAsync(IEnumerable<User> user);

        /// <summary>
        /// Takes the User object rather than an id, so the caller passes the entity it already
        /// holds.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/DeleteUser", ReplyAction = "http://jalbebex.com/ISecurityAdminService/DeleteUserResponse")]
        Task DeleteUserAsync(User user);

        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/GetRoles", ReplyAction = "http://jalbebex.com/ISecurityAdminService/GetRolesResponse")]
        Task<List<Role>> GetRolesAsync();

        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/SaveRoles", ReplyAction = "http://jalbebex.com/ISecurityAdminService/SaveRolesResponse")]
        Task<List<Role>> SaveRolesAsync(IEnumerable<Role> roles);

        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/DeleteRole", ReplyAction = "http://jalbebex.com/ISecurityAdminService/DeleteRoleResponse")]
        Task DeleteRoleAsync(Role role);

        /// <summary>
        /// Takes no filter argument and returns the permissions as a List.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/ISecurityAdminService/GetAllPermissions", ReplyAction = "http://jalbebex.com/ISecurityAdminService/GetAllPermissionsResponse")]
        Task<List<Permission>> GetAllPermissionsAsync();
    }
}
