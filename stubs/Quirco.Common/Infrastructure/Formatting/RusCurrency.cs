// Stand-in for the Quirco common library: an amount of money written out in Russian words, e.g.
// "Сто двадцать один рубль 05 копеек".
using System;
using System.Collections.Generic;
using System.Text;

namespace Quirco.Common.Infrastructure.Formatting
{
    public static class RusCurrency
    {
        private static readonly string[] Hundreds = { "", "сто", "двести", "триста", "четыреста", "пятьсот", "шестьсот", "семьсот", "восемьсот", "девятьсот" };
        private static readonly string[] Tens = { "", "десять", "двадцать", "тридцать", "сорок", "пятьдесят", "шестьдесят", "семьдесят", "восемьдесят", "девяносто" };
        private static readonly string[] Teens = { "десять", "одиннадцать", "двенадцать", "тринадцать", "четырнадцать", "пятнадцать", "шестнадцать", "семнадцать", "восемнадцать", "девятнадцать" };
        private static readonly string[] UnitsMale = { "", "один", "два", "три", "четыре", "пять", "шесть", "семь", "восемь", "девять" };
        private static readonly string[] UnitsFemale = { "", "одна", "две", "три", "четыре", "пять", "шесть", "семь", "восемь", "девять" };

        /// <summary>
        /// The whole part in words with its unit (<paramref name="male"/>: the unit is of masculine
        /// gender), then the fraction (two digits) with its fractional unit; negative amounts start
        /// with "минус". Without unit names only the words of the whole part (and the fraction
        /// digits, when there is a fraction) are given.
        /// </summary>
        public static string FormatNumber(double value, bool male = true, string one = null, string two = null, string five = null,
            string fractionOne = null, string fractionTwo = null, string fractionFive = null)
        {
            var cents = (long)Math.Round(Math.Abs(value) * 100, MidpointRounding.AwayFromZero);
            var whole = cents / 100;
            var fraction = (int)(cents % 100);
            var words = new List<string>();
            if (value < 0)
                words.Add("минус");
            if (whole == 0)
                words.Add("ноль");
            var groups = new[] { (1000000000L, false, "миллиард", "миллиарда", "миллиардов"), (1000000L, true, "миллион", "миллиона", "миллионов"), (1000L, false, "тысяча", "тысячи", "тысяч") };
            foreach (var (size, groupMale, gOne, gTwo, gFive) in groups)
            {
                var count = (int)(whole / size % 1000);
                if (count == 0)
                    continue;
                words.Add(Triad(count, size == 1000000000L || groupMale));
                words.Add(Plural(count, gOne, gTwo, gFive));
            }
            if (whole % 1000 != 0)
                words.Add(Triad((int)(whole % 1000), male));
            words.Add(Plural((int)(whole % 1000), one, two, five));
            if (fractionOne != null || fraction != 0)
            {
                words.Add(fraction.ToString("00"));
                words.Add(Plural(fraction, fractionOne, fractionTwo, fractionFive));
            }
            var text = new StringBuilder(string.Join(" ", words.FindAll(w => !string.IsNullOrEmpty(w))));
            text[0] = char.ToUpper(text[0]);
            return text.ToString();
        }

        private static string Triad(int number, bool male)
        {
            var parts = new List<string> { Hundreds[number / 100] };
            var rest = number % 100;
            if (rest >= 10 && rest < 20)
                parts.Add(Teens[rest - 10]);
            else
            {
                parts.Add(Tens[rest / 10]);
                parts.Add((male ? UnitsMale : UnitsFemale)[rest % 10]);
            }
            return string.Join(" ", parts.FindAll(p => p.Length > 0));
        }

        private static string Plural(int number, string one, string two, string five)
        {
            var n = number % 100;
            if (n >= 11 && n <= 19)
                return five;
            switch (n % 10)
            {
                case 1: return one;
                case 2: case 3: case 4: return two;
                default: return five;
            }
        }
    }
}
