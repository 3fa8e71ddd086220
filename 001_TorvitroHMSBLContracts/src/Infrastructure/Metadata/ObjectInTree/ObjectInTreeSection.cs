/*
 * Section carrying a titled JSON text, which is either stored exactly as given or produced from
 * any object.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.ObjectInTree
{
    [DataContract]
    public class ObjectInTreeSection : InfrastructureSection
    {
        public ObjectInTreeSection()
        {
        }

        public ObjectInTreeSection(string title, object obj)
        {
            Title = title;
            // Uses indented Json.NET serialization of obj. An argument statically typed as string
            // picks the other overload instead and is stored as it is.
            Json = JsonConvert.SerializeObject(obj, Formatting.Indented);
        }

        public ObjectInTreeSection(string title, string json)
        {
            Title = title;
            Json = json;
        }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Json { get; set; }
    }
}
