// Stand-in for the Quirco device integration library: the fields and page images of a scanned
// document.
using System.Collections.Generic;
using System.IO;

namespace Quirco.Common.DeviceIntergration.DocumentRecognition
{
    public class RecognitionResult
    {
        public List<RecognizedField> Fields { get; set; } = new List<RecognizedField>();

        public Stream[] Images { get; set; }
    }
}
