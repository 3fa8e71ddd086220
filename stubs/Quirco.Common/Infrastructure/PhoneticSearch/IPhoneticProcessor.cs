// Stand-in for the Quirco framework (Quirco.Common.Infrastructure.PhoneticSearch): turns a name into its phonetic key.
namespace Quirco.Common.Infrastructure.PhoneticSearch
{
    public interface IPhoneticProcessor
    {
        /// <summary>The phonetic key of the text; names that sound alike get the same key. Null stays null.</summary>
        string Process(string text);
    }
}
