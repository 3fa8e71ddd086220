// Stand-in for the DaData.Client SuggestClient: asks the DaData suggestions service (POST
// {url}/suggest/{kind} with the query as JSON, authorized by the API token) for addresses,
// companies and full names.
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace DaData.Client
{
    public class SuggestClient
    {
        private static readonly HttpClient Http = new HttpClient();
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        private readonly string _token;
        private readonly string _url;

        public SuggestClient(string token, string url)
        {
            _token = token;
            _url = url.TrimEnd('/');
        }

        public SuggestAddressResponse QueryAddress(AddressSuggestQuery query)
        {
            return Query<SuggestAddressResponse>("address", query);
        }

        public SuggestPartyResponse QueryParty(PartySuggestQuery query)
        {
            return Query<SuggestPartyResponse>("party", query);
        }

        public SuggestFioResponse QueryFio(string query)
        {
            return Query<SuggestFioResponse>("fio", new SuggestQuery(query));
        }

        private T Query<T>(string kind, SuggestQuery query)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, _url + "/suggest/" + kind))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Token", _token);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                request.Content = new StringContent(JsonConvert.SerializeObject(query, Settings), Encoding.UTF8, "application/json");
                using (var response = Http.Send(request))
                {
                    response.EnsureSuccessStatusCode();
                    using (var reader = new StreamReader(response.Content.ReadAsStream()))
                        return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
                }
            }
        }
    }
}
