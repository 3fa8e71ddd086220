// Stand-in for the WCF Data Services client (System.Data.Services.Common) EntitySetAttribute: the
// entity set a generated client type belongs to.
namespace System.Data.Services.Common
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class EntitySetAttribute : Attribute
    {
        public EntitySetAttribute(string entitySet)
        {
            EntitySet = entitySet;
        }

        public string EntitySet { get; }
    }
}
