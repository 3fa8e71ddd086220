using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// How a repair takes the room out of use; repair requests keep its code (none for a minor repair).
    /// </summary>
    [DataContract]
    public class OutOfOrderType : EntityEnum<OutOfOrderType>
    {
        public static readonly OutOfOrderType OutOfOrder = new OutOfOrderType("OOO", "Out of order");
        public static readonly OutOfOrderType OutOfService = new OutOfOrderType("OOS", "Out of service");

        public OutOfOrderType()
        {
        }

        public OutOfOrderType(string code, string name)
            : base(code, name)
        {
        }
    }
}
