// Stand-in for the DaData.Client FioData: the gender the service gives a full name (MALE, FEMALE
// or UNKNOWN).
namespace DaData.Client
{
    public class FioData
    {
        public string gender { get; set; }
    }
}
