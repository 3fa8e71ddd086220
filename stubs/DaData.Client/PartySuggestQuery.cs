// Stand-in for the DaData.Client PartySuggestQuery: a query for company suggestions.
namespace DaData.Client
{
    public class PartySuggestQuery : SuggestQuery
    {
        public PartySuggestQuery(string query)
            : base(query)
        {
        }
    }
}
