/*
 * Holds one property's documentation text and XmlResourceType kind, with its name and
 * PropertyInfo.
 */
using System.Reflection;

namespace Torvitro.HMS.DAL.EF.Documentation
{
    public class ObjectDocumentation
    {
        public string PropertyName { get; set; }
        public string Documentation { get; set; }
        public XmlResourceType Type { get; set; }
        public PropertyInfo Info { get; set; }
    }
}
