// Stand-in for the DaData.Client PartyData: a suggested company's names, address, registration
// codes and head.
namespace DaData.Client
{
    public class PartyData
    {
        public PartyNameData name { get; set; }

        public SuggestAddressResponse.Suggestions address { get; set; }

        public string inn { get; set; }

        public string kpp { get; set; }

        public string ogrn { get; set; }

        public string okpo { get; set; }

        public string okved { get; set; }

        public PartyManagementData management { get; set; }
    }
}
