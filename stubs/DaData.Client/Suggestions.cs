// Stand-in for the DaData.Client address suggestion: the address as text and by its parts.
namespace DaData.Client
{
    public class Suggestions
    {
        public string value { get; set; }

        public AddressData data { get; set; }
    }
}
