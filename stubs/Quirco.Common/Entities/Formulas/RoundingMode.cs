// Stand-in for the Quirco framework (Quirco.Common): how amounts are rounded to a currency's step.
namespace Quirco.Common.Entities.Formulas
{
    public enum RoundingMode
    {
        /// <summary>Halves away from zero (2.5 gives 3).</summary>
        Normal = 0,

        /// <summary>Halves to the even neighbour (2.5 gives 2).</summary>
        ToEven = 1
    }
}
