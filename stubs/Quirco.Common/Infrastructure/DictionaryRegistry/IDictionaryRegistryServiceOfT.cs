// Stand-in for the Quirco framework (Quirco.Common): generic dictionary lookups by type name.
using System.ServiceModel;
using Quirco.Common.EF;

namespace Quirco.Common.Infrastructure.DictionaryRegistry
{
    [ServiceContract(Name = "IDictionaryRegistryService", Namespace = "http://jalbebex.com")]
    public interface IDictionaryRegistryService<T> where T : IEntity<long>
    {
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetAllDefinitions", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetAllDefinitionsResponse")]
        string[] GetAllDefinitions();

        /// <summary>Null asks for every dictionary.</summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaries", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDictionariesResponse")]
        DictionaryDefinition<T>[] GetDictionaries(string[] dictionaryTypes);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaryValue", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaryValueResponse")]
        T GetDictionaryValue(string dictionaryType, long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaryValueByCode", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaryValueByCodeResponse")]
        T GetDictionaryValueByCode(string dictionaryType, string code);
    }
}
