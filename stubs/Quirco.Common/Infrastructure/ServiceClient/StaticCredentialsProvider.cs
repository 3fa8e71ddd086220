// Stand-in for the Quirco service client framework: credentials typed in by the user (or set in
// the configuration as "Login"/"Password") and kept for the session.
using Quirco.Common.Infrastructure.Configuration;

namespace Quirco.Common.Infrastructure.ServiceClient
{
    public class StaticCredentialsProvider : IUserCredentialsProvider
    {
        private UserCredentials _credentials;

        public StaticCredentialsProvider()
        {
            var login = ConfigurationManager.Get<string>("Login", null);
            if (login != null)
                _credentials = new UserCredentials(login, ConfigurationManager.Get<string>("Password", null));
        }

        public virtual void SetCredentials(string login, string password)
        {
            _credentials = new UserCredentials(login, password);
        }

        public virtual UserCredentials GetCredentials()
        {
            return _credentials;
        }
    }
}
