// Stand-in for the Quirco common library: a number with its noun in the right plural form
// (Russian rules: 1, 21 → one; 2-4, 22-24 → few; 0, 5-20, 25... → many).
namespace Quirco.Common.Infrastructure.Formatting
{
    public static class NumbersFormatter
    {
        /// <summary>
        /// With withoutSpace the noun is put right after the number (for nouns that bring their own
        /// leading space).
        /// </summary>
        public static string GetNumberFormattedNoun(int number, string one, string few, string many, bool withoutSpace = false)
        {
            var n = System.Math.Abs(number) % 100;
            var noun = n % 10 == 1 && n != 11 ? one
                : n % 10 >= 2 && n % 10 <= 4 && (n < 12 || n > 14) ? few
                : many;
            return number + (withoutSpace ? string.Empty : " ") + noun;
        }
    }
}
