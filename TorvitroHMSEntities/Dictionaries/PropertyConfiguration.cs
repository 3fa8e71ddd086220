/*
 * Keeps a property's settings in four setting groups and an SMS flag, and converts the whole
 * object to and from one XML string with DataContractSerializer. ToXml writes every data member
 * without an XML declaration. FromXml parses that text back, then replaces any group the XML left
 * null with a default instance, so code that reads nested settings can rely on each group being
 * present. Blank text gives an object with all defaults.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Settings of a property, stored as XML in Property.ConfigurationXml.
    /// </summary>
    [DataContract]
    public class PropertyConfiguration
    {
        [DataMember]
        public BookingSettings BookingSettings { get; set; } = new BookingSettings();

        [DataMember]
        public FolioSettings FolioSettings { get; set; } = new FolioSettings();

        [DataMember]
        public SharedBookingSettings SharedBookingSettings { get; set; } = new SharedBookingSettings();

        [DataMember]
        public KeyLockSettings KeyLockSettings { get; set; } = new KeyLockSettings();

        [DataMember]
        public bool EnableSmsNotifications { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();
            // The writer is disposed before sb is read, which flushes any buffered output into the
            // builder; with OmitXmlDeclaration the result starts directly at the root element.
            using (var writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new DataContractSerializer(typeof(PropertyConfiguration)).WriteObject(writer, this);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the settings; no XML gives the defaults. Groups missing from the XML get their defaults too.
        /// </summary>
        public static PropertyConfiguration FromXml(string xml)
        {
            // Null, empty or whitespace-only text returns defaults here, because reading an empty
            // document would throw.
            if (string.IsNullOrWhiteSpace(xml))
                return new PropertyConfiguration();
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                var configuration = (PropertyConfiguration)new DataContractSerializer(typeof(PropertyConfiguration)).ReadObject(reader);
                // DataContractSerializer builds the object without running its constructor or
                // property initializers, so a group absent from the XML would stay null; each of
                // these lines puts a default group in its place.
                configuration.BookingSettings = configuration.BookingSettings ?? new BookingSettings();
                configuration.FolioSettings = configuration.FolioSettings ?? new FolioSettings();
                configuration.SharedBookingSettings = configuration.SharedBookingSettings ?? new SharedBookingSettings();
                configuration.KeyLockSettings = configuration.KeyLockSettings ?? new KeyLockSettings();
                return configuration;
            }
        }
    }
}
