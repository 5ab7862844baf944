using System;
using System.Globalization;

namespace Big
{
    /// <summary>
    /// A number kept as a mantissa and a decimal exponent (Mantissa x 10^Exponent, 1 &lt;= |Mantissa| &lt; 10),
    /// so currencies keep growing past a double's range.
    /// </summary>
    [Serializable]
    public class BigDouble
    {
        public double Mantissa;
        public long Exponent;

        public BigDouble(double value) : this(value, 0) { }

        BigDouble(double mantissa, long exponent)
        {
            if (mantissa == 0d)
                return;
            int shift = (int)Math.Floor(Math.Log10(Math.Abs(mantissa)));
            Mantissa = mantissa / Math.Pow(10d, shift);
            Exponent = exponent + shift;
            // Log10 can fall just short of a power of ten.
            if (Math.Abs(Mantissa) >= 10d)
            {
                Mantissa /= 10d;
                Exponent++;
            }
        }

        public static implicit operator BigDouble(double value) { return new BigDouble(value); }

        public static BigDouble operator *(BigDouble a, BigDouble b) { return new BigDouble(a.Mantissa * b.Mantissa, a.Exponent + b.Exponent); }

        public static BigDouble operator +(BigDouble a, BigDouble b)
        {
            if (a.Mantissa == 0d) return b;
            if (b.Mantissa == 0d) return a;
            BigDouble big = a.Exponent >= b.Exponent ? a : b;
            BigDouble small = big == a ? b : a;
            // Past 17 digits apart the smaller value is below a double's precision.
            if (big.Exponent - small.Exponent > 17) return big;
            return new BigDouble(big.Mantissa + small.Mantissa / Math.Pow(10d, big.Exponent - small.Exponent), big.Exponent);
        }

        public static BigDouble operator -(BigDouble a, BigDouble b) { return a + new BigDouble(-b.Mantissa, b.Exponent); }

        static int compare(BigDouble a, BigDouble b) { return Math.Sign((a - b).Mantissa); }

        public static bool operator <(BigDouble a, BigDouble b) { return compare(a, b) < 0; }
        public static bool operator >(BigDouble a, BigDouble b) { return compare(a, b) > 0; }
        public static bool operator <=(BigDouble a, BigDouble b) { return compare(a, b) <= 0; }
        public static bool operator >=(BigDouble a, BigDouble b) { return compare(a, b) >= 0; }

        public static BigDouble Max(BigDouble a, BigDouble b) { return a >= b ? a : b; }

        /// <summary>
        /// Rounds to a whole number while the exponent is below maxExponent; a larger value has no
        /// fraction a double could hold and stays as it is.
        /// </summary>
        public BigDouble RoundSmall(int maxExponent)
        {
            if (Exponent >= maxExponent) return this;
            return new BigDouble(Math.Round(Mantissa * Math.Pow(10d, Exponent)));
        }

        /// <summary>
        /// The value with the given decimals, e.g. "12.50"; from 1e15 on as mantissa and exponent, e.g.
        /// "1.50e400".
        /// </summary>
        public string ToString(int decimals)
        {
            string format = "F" + decimals;
            if (Exponent < 15)
                return (Mantissa * Math.Pow(10d, Exponent)).ToString(format, CultureInfo.InvariantCulture);
            // Rounding can reach 10, which the constructor carries into the exponent.
            var rounded = new BigDouble(Math.Round(Mantissa, decimals), Exponent);
            return rounded.Mantissa.ToString(format, CultureInfo.InvariantCulture) + "e" + rounded.Exponent;
        }

        public override string ToString() { return ToString(2); }
    }
}
