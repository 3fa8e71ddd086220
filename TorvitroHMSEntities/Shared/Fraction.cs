/*
 * Arithmetic works directly on the integer numerator and denominator. The decimal conversion finds
 * continued-fraction convergents, and the + and - operators cross-multiply. Each of these results
 * is reduced by the greatest common divisor before it is returned. Reduce changes the instance it
 * is called on.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// A share expressed as numerator/denominator (for example a payment share of 1/3); mapped as
    /// a complex type. Equality is by reference, as for any class.
    /// </summary>
    [DataContract]
    public class Fraction
    {
        private const int MaxDenominator = 10000;

        public Fraction()
        {
            Denominator = 1;
        }

        public Fraction(int numerator, int denominator)
        {
            // The Denominator setter does no such check, which is why ToDecimal still guards
            // against zero.
            if (denominator == 0)
                throw new DivideByZeroException();
            Numerator = numerator;
            Denominator = denominator;
        }

        [DataMember]
        public int Numerator { get; set; }

        [DataMember]
        public int Denominator { get; set; }

        public decimal ToDecimal()
        {
            return Denominator == 0 ? 0m : (decimal)Numerator / Denominator;
        }

        /// <summary>
        /// Nearest fraction with a denominator up to 10000, found by continued fractions; 0.5
        /// gives 1/2, 0.3333 gives 1/3.
        /// </summary>
        public static explicit operator Fraction(decimal value)
        {
            var sign = value < 0 ? -1 : 1;
            var x = Math.Abs(value);
            // The h values are numerators and the k values denominators of successive convergents,
            // seeded so that the first step gives a/1.
            long h0 = 0, h1 = 1, k0 = 1, k1 = 0;
            var rest = x;
            for (var i = 0; i < 32; i++)
            {
                var a = (long)decimal.Floor(rest);
                var h2 = a * h1 + h0;
                var k2 = a * k1 + k0;
                // When the next denominator would pass the limit, the previous convergent is kept.
                if (k2 > MaxDenominator)
                    break;
                h0 = h1; h1 = h2; k0 = k1; k1 = k2;
                var frac = rest - a;
                // For 0.5, a=0 gives 0/1 and rest=2; then a=2 gives 1/2, and frac 0 ends the loop.
                if (frac == 0 || Math.Abs(x - (decimal)h1 / k1) < 0.000001m)
                    break;
                rest = 1 / frac;
            }
            return new Fraction((int)(sign * h1), (int)k1).Reduce();
        }

        public static Fraction operator -(Fraction a, Fraction b)
        {
            // For example, 1/2 - 1/3 gives (3-2)/6, which is 1/6.
            return new Fraction(a.Numerator * b.Denominator - b.Numerator * a.Denominator, a.Denominator * b.Denominator).Reduce();
        }

        public static Fraction operator +(Fraction a, Fraction b)
        {
            return new Fraction(a.Numerator * b.Denominator + b.Numerator * a.Denominator, a.Denominator * b.Denominator).Reduce();
        }

        public Fraction Reduce()
        {
            // Absolute values keep the gcd positive, so signs stay in place; 0/5 reduces to 0/1.
            var gcd = Gcd(Math.Abs(Numerator), Math.Abs(Denominator));
            if (gcd > 1)
            {
                Numerator /= gcd;
                Denominator /= gcd;
            }
            return this;
        }

        private static int Gcd(int a, int b)
        {
            while (b != 0)
            {
                var t = a % b;
                a = b;
                b = t;
            }
            return a;
        }

        public override string ToString()
        {
            return string.Format("{0}/{1}", Numerator, Denominator);
        }
    }
}
