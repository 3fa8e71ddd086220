// Stand-in for the DaData.Client AddressData: the parts of a suggested address (as the service
// names them), also used to restrict a query to a country.
namespace DaData.Client
{
    public class AddressData
    {
        public string postal_code { get; set; }

        public string country { get; set; }

        public string region { get; set; }

        public string area { get; set; }

        public string city { get; set; }

        public string city_type_full { get; set; }

        public string settlement { get; set; }

        public string settlement_type_full { get; set; }

        public string street { get; set; }

        public string street_type { get; set; }

        public string street_with_type { get; set; }

        public string street_fias_id { get; set; }

        public string house { get; set; }

        public string block { get; set; }

        public string flat { get; set; }

        public string fias_id { get; set; }
    }
}
