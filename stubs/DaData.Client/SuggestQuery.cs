// Stand-in for the DaData.Client suggestion query: the text to complete and, optionally, the
// locations to search in.
namespace DaData.Client
{
    public class SuggestQuery
    {
        public SuggestQuery(string query)
        {
            this.query = query;
        }

        public string query { get; set; }

        public AddressData[] locations { get; set; }
    }
}
