// Stand-in for the Quirco framework (Quirco.Common): the launcher's self-update contract.
using System.ServiceModel;

namespace Quirco.Common.Launcher.Shared
{
    [ServiceContract(Namespace = "http://hotel-services.example")]
    public interface IAutoUpdateService
    {
        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/GetCurrentVersion", ReplyAction = "http://hotel-services.example/IAutoUpdateService/GetCurrentVersionResponse")]
        string GetCurrentVersion();

        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/CheckSourceAvailability", ReplyAction = "http://hotel-services.example/IAutoUpdateService/CheckSourceAvailabilityResponse")]
        void CheckSourceAvailability();

        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/GetFiles", ReplyAction = "http://hotel-services.example/IAutoUpdateService/GetFilesResponse")]
        FileUpdateInfo[] GetFiles();

        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/GetFileContents", ReplyAction = "http://hotel-services.example/IAutoUpdateService/GetFileContentsResponse")]
        byte[] GetFileContents(string fullFileName);

        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/GetZippedFileContents", ReplyAction = "http://hotel-services.example/IAutoUpdateService/GetZippedFileContentsResponse")]
        byte[] GetZippedFileContents(string fullFileName);
    }
}
