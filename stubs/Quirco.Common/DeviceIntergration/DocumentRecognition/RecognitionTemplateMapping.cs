// Stand-in for the Quirco device integration library: which recognition template to use for a
// document type and which recognized field goes to which property of the card, read from XML:
// <Mapping EngineTemplateId="..."><Field Name="recognized field" Property="property name" /></Mapping>
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace Quirco.Common.DeviceIntergration.DocumentRecognition
{
    public class RecognitionTemplateMapping
    {
        public string EngineTemplateId { get; set; }

        /// <summary>
        /// Recognized field name to target property name.
        /// </summary>
        public Dictionary<string, string> Fields { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Throws when the XML is not a mapping.
        /// </summary>
        public static RecognitionTemplateMapping FromXml(string xml)
        {
            var root = XElement.Parse(xml);
            if (root.Name.LocalName != "Mapping")
                throw new FormatException("The mapping must be a <Mapping> element");
            var mapping = new RecognitionTemplateMapping { EngineTemplateId = (string)root.Attribute("EngineTemplateId") };
            foreach (var field in root.Elements("Field"))
                mapping.Fields[(string)field.Attribute("Name")] = (string)field.Attribute("Property");
            return mapping;
        }

        /// <summary>
        /// Sets the mapped properties of the target from the recognized fields, converting the
        /// text to the property type; returns the problems met, one line each.
        /// </summary>
        public List<string> MapRecognitionResult(RecognitionResult result, object target)
        {
            var errors = new List<string>();
            foreach (var field in result.Fields.Where(f => Fields.ContainsKey(f.Name)))
            {
                var propertyName = Fields[field.Name];
                var property = target.GetType().GetProperty(propertyName);
                if (property == null || !property.CanWrite)
                {
                    errors.Add($"{propertyName}: no such property");
                    continue;
                }
                try
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    var value = string.IsNullOrEmpty(field.Value) ? null : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(field.Value);
                    property.SetValue(target, value);
                }
                catch (Exception ex)
                {
                    errors.Add($"{propertyName}: {ex.Message}");
                }
            }
            return errors;
        }
    }
}
