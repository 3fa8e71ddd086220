// Stand-in for the Quirco framework (Quirco.Common): administration of users, roles and permissions.
using System.Collections.Generic;
using System.ServiceModel;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Infrastructure.Security
{
    [ServiceContract(Name = "ISecurityAdminService", Namespace = "http://jalbebex.com")]
    public interface ISecurityAdminService
    {
        [OperationContract]
        List<User> GetUsers();

        [OperationContract]
        List<User> GetUsersByFio(string lastName, string firstName, string middleName);

        [OperationContract]
        List<User> SaveUsers(IEnumerable<User> user);

        [OperationContract]
        void DeleteUser(User user);

        [OperationContract]
        List<Role> GetRoles();

        [OperationContract]
        List<Role> SaveRoles(IEnumerable<Role> roles);

        [OperationContract]
        void DeleteRole(Role role);

        [OperationContract]
        List<Permission> GetAllPermissions();
    }
}
