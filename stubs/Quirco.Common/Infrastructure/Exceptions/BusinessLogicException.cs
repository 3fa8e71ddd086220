// Stand-in for the Quirco framework (Quirco.Common): an operation broke a business rule; the user
// reads the title and message.
namespace Quirco.Common.Infrastructure.Exceptions
{
    public class BusinessLogicException : KnownException
    {
        public BusinessLogicException(string title, string message)
            : base(title, message)
        {
        }
    }
}
