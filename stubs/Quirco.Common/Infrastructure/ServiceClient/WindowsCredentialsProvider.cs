// Stand-in for the Quirco service client framework: the service calls go with the Windows
// identity of the process, so there are no credentials to give.
namespace Quirco.Common.Infrastructure.ServiceClient
{
    public class WindowsCredentialsProvider : IUserCredentialsProvider
    {
        public UserCredentials GetCredentials()
        {
            return null;
        }
    }
}
