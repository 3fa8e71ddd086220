namespace Torvitro.HMS.DAL.EF.Documentation
{
    /// <summary>Type of member.</summary>
    public enum XmlResourceType
    {
        /// <summary>Method</summary>
        Method,

        /// <summary>Property</summary>
        Property,

        /// <summary>Field</summary>
        Field,

        /// <summary>Type</summary>
        Type
        
    }
}
