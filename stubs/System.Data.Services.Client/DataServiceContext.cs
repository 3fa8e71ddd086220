// Stand-in for the WCF Data Services client (System.Data.Services.Client) DataServiceContext: the
// client of one OData service. A query reads an entity set with GET {serviceRoot}/{entitySet}
// asking for JSON, and accepts the OData JSON shapes ({"value": [...]}, {"d": [...]},
// {"d": {"results": [...]}}, or a bare array). Added objects are kept for a later save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;

namespace System.Data.Services.Client
{
    public class DataServiceContext
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly List<KeyValuePair<string, object>> _added = new List<KeyValuePair<string, object>>();

        public DataServiceContext(Uri serviceRoot)
        {
            BaseUri = serviceRoot;
        }

        public Uri BaseUri { get; }

        public DataServiceQuery<T> CreateQuery<T>(string entitySetName)
        {
            return new DataServiceQuery<T>(this, new Uri(BaseUri.AbsoluteUri.TrimEnd('/') + "/" + entitySetName));
        }

        public void AddObject(string entitySetName, object entity)
        {
            _added.Add(new KeyValuePair<string, object>(entitySetName, entity));
        }

        internal IEnumerable<T> Execute<T>(Uri requestUri)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, requestUri))
            {
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                using (var response = Http.Send(request))
                {
                    response.EnsureSuccessStatusCode();
                    using (var reader = new StreamReader(response.Content.ReadAsStream()))
                        return Entries(JToken.Parse(reader.ReadToEnd())).Select(e => e.ToObject<T>()).ToList();
                }
            }
        }

        private static IEnumerable<JToken> Entries(JToken payload)
        {
            if (payload is JObject obj)
            {
                var inner = obj["value"] ?? obj["d"];
                if (inner is JObject wrapper)
                    inner = wrapper["results"];
                return inner as JArray ?? new JArray();
            }
            return payload as JArray ?? new JArray();
        }
    }
}
