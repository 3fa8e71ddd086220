// Stand-in for the Quirco device integration library: one field read from a document.
namespace Quirco.Common.DeviceIntergration.DocumentRecognition
{
    public class RecognizedField
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
