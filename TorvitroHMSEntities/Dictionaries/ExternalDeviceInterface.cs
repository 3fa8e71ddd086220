/*
 * Dictionary entry for a device interface, made of a display name and the ExternalDeviceType it
 * drives, with five reserved codes for demo interfaces.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Driver through which devices of one kind are reached.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ExternalDeviceInterface : DictionaryEntity
    {
        public const string SysDemoFiscal = "DEMOFISC";

        public const string SysDemoFiscal2 = "DEMOFIS2";

        public const string SysDemoKeyCardDevice = "DEMOKEY";

        public const string SysDemoCreditCardTerminal = "DEMOCCT";

        public const string SysDemoDocumentRecognition = "DEMODOCR";

        [DataMember]
        public string DeviceInterfaceName { get; set; }

        /// <summary>
        /// ExternalDeviceType aliases share values, so for example CardTerminal and
        /// CreditCardDevice are stored as the same number.
        /// </summary>
        [DataMember]
        public ExternalDeviceType Type { get; set; }
    }
}
