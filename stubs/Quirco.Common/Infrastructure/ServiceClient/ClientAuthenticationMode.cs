// Stand-in for the Quirco service client framework: how the client signs in to the services.
namespace Quirco.Common.Infrastructure.ServiceClient
{
    public enum ClientAuthenticationMode
    {
        UserNamePassword,
        Windows,
        Certificate,
        DatabaseUser
    }
}
