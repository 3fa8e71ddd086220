// Stand-in for the DaData.Client SuggestPartyResponse: the company suggestions found.
using System.Collections.Generic;

namespace DaData.Client
{
    public class SuggestPartyResponse
    {
        public List<Suggestions> suggestions { get; set; }

        public class Suggestions
        {
            public string value { get; set; }

            public PartyData data { get; set; }
        }
    }
}
