// Stand-in for the DaData.Client company name data: the full name and the short one with the legal form.
namespace DaData.Client
{
    public class PartyNameData
    {
        public string full { get; set; }

        public string short_with_opf { get; set; }
    }
}
