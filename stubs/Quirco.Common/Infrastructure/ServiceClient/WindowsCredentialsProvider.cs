// Stand-in for the Quirco service client framework: the service calls go with the Windows
// identity of the process until a login is set (the sign-in and lock screens set the typed one
// through StaticCredentialsProvider). It is registered transient, so the credentials are kept for
// every instance: a login set on the screen's provider is the one each service client's gives.
namespace Quirco.Common.Infrastructure.ServiceClient
{
    public class WindowsCredentialsProvider : StaticCredentialsProvider
    {
        private static UserCredentials _credentials;

        /// <summary>
        /// Without a login (the lock screen in Windows mode) the calls go on with the Windows identity.
        /// </summary>
        public override void SetCredentials(string login, string password)
        {
            _credentials = login == null ? null : new UserCredentials(login, password);
        }

        public override UserCredentials GetCredentials()
        {
            return _credentials;
        }
    }
}
