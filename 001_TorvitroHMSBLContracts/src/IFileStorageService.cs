/*
 * WCF contract for stored files: adding, filtered listing, renaming, deleting and reading content.
 * After a file is added, every other operation addresses it by long id or by filter. Only AddFile
 * declares a fault, KnownFault.
 */
using System.IO;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.FileStorage;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    [ServiceContract(Namespace = "http://jalbebex.com")]
    [FaultContractBehavior]
    public interface IFileStorageService
    {
        #region Code

        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        void AddFile(FileStorage.File file);

        [OperationContract]
        [LogOperation]
        void DeleteFileById(long fileId);

        [OperationContract]
        [LogOperation]
        FileStorage.File[] GetFiles(FileStorageFilter filter);

        [OperationContract]
        [LogOperation]
        void RenameFileById(long fileId, string newName);

        /// <summary>
        /// Content comes back as a Stream rather than a byte array, so large files need not be
        /// buffered whole.
        /// </summary>
        [OperationContract]
        [LogOperation]
        Stream GetFileContent(long fileId);

        #endregion
    }
}
