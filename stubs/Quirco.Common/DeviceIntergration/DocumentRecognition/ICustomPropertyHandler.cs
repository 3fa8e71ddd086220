// Stand-in for the Quirco framework (Quirco.Common): a receiver of recognized document fields that
// are not among its own properties, set by name.
namespace Quirco.Common.DeviceIntergration.DocumentRecognition
{
    public interface ICustomPropertyHandler
    {
        /// <summary>
        /// Sets the named property to the value; false when there is no such property to take it.
        /// </summary>
        bool SetPropertyValue(string propertyName, string value);
    }
}
