// Stand-in for the DaData.Client SuggestAddressResponse: the address suggestions found.
using System.Collections.Generic;

namespace DaData.Client
{
    public class SuggestAddressResponse
    {
        public List<Suggestions> suggestions { get; set; }

        public class Suggestions : DaData.Client.Suggestions
        {
        }
    }
}
