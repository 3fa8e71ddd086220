/*
 * Extends the auto-update contract with Task-returning calls that a caller can await: the current
 * version string, a source check, the list of FileUpdateInfo entries, and the raw or zipped bytes
 * of one file. Each Action and ReplyAction names IAutoUpdateService rather than this derived
 * interface, so the messages are addressed as operations of the base contract. The contract itself
 * sets no order between these calls.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using Quirco.Common.Launcher.Shared;

namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface IAutoUpdateServiceAsync:IAutoUpdateService
    {
        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/GetCurrentVersion", ReplyAction = "http://hotel-services.example/IAutoUpdateService/GetCurrentVersionResponse")]
        Task<string> GetCurrentVersionAsync();

        /// <summary>
        /// Returns a plain Task, so awaiting it only completes or rethrows a fault from the reply;
        /// no data comes back.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/CheckSourceAvailability", ReplyAction = "http://hotel-services.example/IAutoUpdateService/CheckSourceAvailabilityResponse")]
        Task CheckSourceAvailabilityAsync();

        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/GetFiles", ReplyAction = "http://hotel-services.example/IAutoUpdateService/GetFilesResponse")]
        Task<FileUpdateInfo[]> GetFilesAsync();

        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/GetFileContents", ReplyAction = "http://hotel-services.example/IAutoUpdateService/GetFileContentsResponse")]
        Task<byte[]> GetFileContentsAsync(string fullFileName);

        /// <summary>
        /// Takes the same string as GetFileContentsAsync, but the action URI alone decides which of
        /// the two service operations runs, and the whole byte array arrives in one reply message.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IAutoUpdateService/GetZippedFileContents", ReplyAction = "http://hotel-services.example/IAutoUpdateService/GetZippedFileContentsResponse")]
        Task<byte[]> GetZippedFileContentsAsync(string fullFileName);
    }
}
