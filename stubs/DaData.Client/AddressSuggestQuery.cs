// Stand-in for the DaData.Client AddressSuggestQuery: a query for address suggestions.
namespace DaData.Client
{
    public class AddressSuggestQuery : SuggestQuery
    {
        public AddressSuggestQuery(string query)
            : base(query)
        {
        }
    }
}
