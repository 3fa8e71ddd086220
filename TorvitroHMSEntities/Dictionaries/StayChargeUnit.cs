using System.Runtime.Serialization;
using Quirco.Common.Entities;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Unit a stay is charged by; entities keep its code.
    /// </summary>
    [DataContract]
    public class StayChargeUnit : EntityEnum<StayChargeUnit>
    {
        public static readonly StayChargeUnit Night = new StayChargeUnit("N", "Night", "nights");
        public static readonly StayChargeUnit Day = new StayChargeUnit("D", "Day", "days");
        public static readonly StayChargeUnit Hour = new StayChargeUnit("H", "Hour", "hours");
        public static readonly StayChargeUnit Month = new StayChargeUnit("M", "Month", "months");

        private readonly string _pluralName;

        public StayChargeUnit()
        {
        }

        public StayChargeUnit(string code, string name, string pluralName)
            : base(code, name)
        {
            _pluralName = pluralName;
        }

        public static implicit operator StayChargeUnit(string code)
        {
            return Parse(code);
        }

        /// <summary>
        /// The unit word for the count; with withCount the count goes before it ("3 nights").
        /// </summary>
        public string HumanReadable(int count, bool withCount)
        {
            var word = (count == 1 ? Name.ToLowerInvariant() : _pluralName).Loc();
            return withCount ? count + " " + word : word;
        }
    }
}
