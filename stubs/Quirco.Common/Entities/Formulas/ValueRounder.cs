// Stand-in for the Quirco framework (Quirco.Common): rounding to a step such as 0.01 or 10.
using System;

namespace Quirco.Common.Entities.Formulas
{
    public static class ValueRounder
    {
        /// <summary>The nearest multiple of <paramref name="roundTo"/>; a step of 0 leaves the value as it is.</summary>
        public static decimal Round(this decimal value, decimal roundTo, RoundingMode mode)
        {
            if (roundTo == 0)
                return value;
            var midpoint = mode == RoundingMode.ToEven ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero;
            return Math.Round(value / roundTo, midpoint) * roundTo;
        }
    }
}
