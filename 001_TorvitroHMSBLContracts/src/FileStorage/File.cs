/*
 * Carries one file through a WCF message contract, with its metadata in a SOAP header the receiver
 * must understand and its content as the streamed body. Dispose closes the stream and then clears
 * the property.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace Torvitro.HMS.BL.Contracts.FileStorage
{
    [MessageContract(WrapperNamespace = "http://jalbebex.com")]
    public class File : IDisposable
    {
        [MessageHeader(MustUnderstand = true)]
        public FileMetaData Metadata { get; set; }

        [MessageBodyMember(Order = 1)]
        public Stream FileData { get; set; }

        public void Dispose() {
            if (FileData == null)
                return;
            FileData.Close();
            // Clearing the reference makes any later Dispose call return early instead of closing
            // the stream a second time.
            FileData = null;
        }
    }
}
