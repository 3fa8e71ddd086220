/*
 * Awaitable client calls for the file storage service: add a file, list files by filter, rename,
 * delete and read content. Each call is bound by its Action to the matching IFileStorageService
 * operation, and the interface inherits that contract so one channel can make either kind of call.
 */
using Torvitro.HMS.BL.Contracts.FileStorage;
using System.ServiceModel;
using System.Threading.Tasks;
using Stream = System.IO.Stream;
using File = Torvitro.HMS.BL.Contracts.FileStorage.File;

namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface IFileStorageServiceAsync : IFileStorageService
    {
        /// <summary>
        /// AddFileAsync and the other calls that return a plain Task still wait for a reply
        /// message, since each declares a ReplyAction and none is marked one-way.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IFileStorageService/AddFile", ReplyAction = "http://jalbebex.com/IFileStorageService/AddFileResponse")]
        Task AddFileAsync(File file);

        [OperationContract(Action = "http://jalbebex.com/IFileStorageService/DeleteFileById", ReplyAction = "http://jalbebex.com/IFileStorageService/DeleteFileByIdResponse")]
        Task DeleteFileByIdAsync(long fileId);

        [OperationContract(Action = "http://jalbebex.com/IFileStorageService/GetFiles", ReplyAction = "http://jalbebex.com/IFileStorageService/GetFilesResponse")]
        Task<File[]> GetFilesAsync(FileStorageFilter filter);

        [OperationContract(Action = "http://jalbebex.com/IFileStorageService/RenameFileById", ReplyAction = "http://jalbebex.com/IFileStorageService/RenameFileByIdResponse")]
        Task RenameFileByIdAsync(long fileId, string newName);

        [OperationContract(Action = "http://jalbebex.com/IFileStorageService/GetFileContent", ReplyAction = "http://jalbebex.com/IFileStorageService/GetFileContentResponse")]
        Task<Stream> GetFileContentAsync(long fileId);
    }
}
