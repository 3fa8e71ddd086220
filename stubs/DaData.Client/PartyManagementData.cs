// Stand-in for the DaData.Client company management data: the head's name and post.
namespace DaData.Client
{
    public class PartyManagementData
    {
        public string name { get; set; }

        public string post { get; set; }
    }
}
