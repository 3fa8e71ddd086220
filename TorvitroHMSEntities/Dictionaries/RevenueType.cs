/*
 * Property-specific revenue type dictionary; the string constants give fixed codes for the system
 * revenue types, such as room, food, drink, tax and commission.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RevenueType : PropertySpecificDictionary
    {
        public const string SysRoom = "ROOM";

        public const string SysLodge = "LODGE";

        public const string SysFood = "FOOD";

        public const string SysDrink = "DRINK";

        public const string SysOther = "OTHER";

        public const string SysTax = "TAX";

        public const string SysComission = "COMISS";
    }
}
