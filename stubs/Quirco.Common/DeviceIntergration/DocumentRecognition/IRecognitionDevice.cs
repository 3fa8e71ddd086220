// Stand-in for the Quirco device integration library: a document scanner with a recognition
// engine.
using System.Collections.Generic;

namespace Quirco.Common.DeviceIntergration.DocumentRecognition
{
    public interface IRecognitionDevice : IQuircoDevice
    {
        /// <summary>
        /// Scans a document and recognizes it with the engine's template.
        /// </summary>
        RecognitionResult ScanAndRecognize(string engineTemplateId);

        /// <summary>
        /// Scanners by id and name.
        /// </summary>
        List<KeyValuePair<int, string>> GetScannersList();

        int GetCurrentScanner();

        void SetScanner(int scannerId, string settings);
    }
}
