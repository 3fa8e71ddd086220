namespace Torvitro.HMS.BL.Contracts.PrintableDtos.User
{
    /// <summary>
    /// Login and names of a user for printed documents; a missing user leaves them null.
    /// </summary>
    public class UserDto
    {
        // For xml seriazation
        protected UserDto() { }

        public UserDto(Quirco.Common.Entities.Security.User user)
        {
            if (user == null)
                return;
            this.Login = user.Login;
            this.FirstName = user.FirstName;
            this.MiddleName = user.MiddleName;
            this.LastName = user.LastName;
        }

        public string Login { get; private set; }

        public string FirstName { get; private set; }

        public string MiddleName { get; private set; }

        public string LastName { get; private set; }
    }
}
