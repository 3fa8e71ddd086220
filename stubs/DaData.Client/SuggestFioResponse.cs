// Stand-in for the DaData.Client SuggestFioResponse: the full-name suggestions found.
using System.Collections.Generic;

namespace DaData.Client
{
    public class SuggestFioResponse
    {
        public List<Suggestions> suggestions { get; set; }

        public class Suggestions
        {
            public FioData data { get; set; }
        }
    }
}
