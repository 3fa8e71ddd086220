// Stand-in for the Quirco service client framework: a login and password pair.
namespace Quirco.Common.Infrastructure.ServiceClient
{
    public class UserCredentials
    {
        public UserCredentials(string login, string password)
        {
            Login = login;
            Password = password;
        }

        public string Login { get; }

        public string Password { get; }
    }
}
