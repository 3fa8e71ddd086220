// Stand-in for the Quirco service client framework: gives the credentials service calls are made
// with.
namespace Quirco.Common.Infrastructure.ServiceClient
{
    public interface IUserCredentialsProvider
    {
        /// <summary>
        /// Null when no credentials are known.
        /// </summary>
        UserCredentials GetCredentials();
    }
}
