using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Linq.Expressions;
using System.Linq;
namespace Apex
{
    /// <summary>
    /// A polynomial with range -Inf to +Inf, used as the basis for mapping 
    /// </summary>
    public class Polynomial
    {
        /// <summary>
        /// A null or empty array is treated everywhere as the zero polynomial. Trailing zero
        /// entries are allowed and are ignored by Degree.
        /// </summary>
        private double[] coefficients; //ascending powers of t: 0=constant,1=t,2=t^2 etc

        /// <summary>
        /// New, given the ascending powers of the variable t
        /// </summary>
        /// <param name="coeffsAscendingPowers"></param>
        public Polynomial(params double[] coeffsAscendingPowers)
        {
            // The array is stored by reference. The + and - operators can return a polynomial that
            // shares an operand's array.
            coefficients = coeffsAscendingPowers;
        }

        #region debug output

        /// <summary>
        /// create a pretty string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Terms are written highest power first, and zero coefficients are skipped. Example:
            // {1,0,-2} gives "-2x^2+1".
            int n = coefficients?.Length ?? 0;
            if (n == 0)
                return "0"; // zero polynomial

            var result = new StringBuilder();

            for (int i = n - 1; i >= 0; i--)
            {
                if (coefficients[i] < 0)
                    result.Append("-");
                else if (coefficients[i] > 0)
                {
                    if (result.Length > 0)
                        result.Append("+");
                }
                else
                    continue;

                result.Append(String.Format("{0}", Math.Abs(coefficients[i])));
                switch (i)
                {
                    case 0:
                            break;
                    case 1:
                        result.Append("x");
                            break;
                    default:
                        result.Append(String.Format("x^{0}", i));
                        break;
                }
               
            }
            // All coefficients were zero.
            if (result.Length == 0)
                return "0";
            return result.ToString();
        }


        #endregion

        /// <summary>
        /// Return a new polynomial that is the sum of a and b
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Polynomial operator +(Polynomial a, Polynomial b)
        {
            // If one side is empty, the result wraps the other side's array without copying it.
            int a1 = a?.coefficients?.Length ?? 0;
            if (a1 == 0)
                return new Polynomial(b?.coefficients);
            int b1 = b?.coefficients?.Length ?? 0;
            if (b1 == 0)
                return new Polynomial(a?.coefficients);
            // The result has the longer length. The shared low powers are combined, then the tail
            // of whichever operand is longer is copied. For -, that tail is negated when it comes
            // from b.
            int n = Math.Max(a1, b1);

            int i, max = Math.Min(a1, b1);
            var result = new double[n];
            for (i = 0; i < max; i++)
                result[i] = a.coefficients[i] + b.coefficients[i];

            for (; i < a1; i++)
                result[i] = a.coefficients[i];

            for (; i < b1; i++)
                result[i] = b.coefficients[i];

            return new Polynomial(result);
        }

        /// <summary>
        /// Return a new polynomial that is the difference between a and b
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Polynomial operator -(Polynomial a, Polynomial b)
        {
            int a1 = a?.coefficients?.Length ?? 0 ;
            if (a1 == 0)
                return new Polynomial(b?.coefficients?.Select(c => -c).ToArray());
            int b1 = b?.coefficients?.Length ?? 0;
            if (b1 == 0)
                return new Polynomial(a?.coefficients);
            int n = Math.Max(a1, b1);
            int i, max = Math.Min(a1, b1);
            var result = new double[n];
            for (i = 0; i < max; i++)
                result[i] = a.coefficients[i] - b.coefficients[i];

            for (; i < a1; i++)
                result[i] = a.coefficients[i];

            for (; i < b1; i++)
                result[i] = -b.coefficients[i];

            return new Polynomial(result);
        }

        /// <summary>
        /// Return a new polynomial that is a multiplied by b
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Polynomial operator *(Polynomial a, Polynomial b)
        {
            
             int a1 = a?.coefficients?.Length ?? 0;
            if (a1 == 0)
                return new Polynomial(null);
            int b1 = b?.coefficients?.Length ?? 0;
            if (b1 == 0)
                return new Polynomial(null);
            // A product of lengths a1 and b1 has length a1+b1-1. Example: (1+t)*(1+t) = {1,2,1}.
            var result = new double[ a1 + b1 -1];
            for (int i = 0; i < a1; i++)
            {
                for(int j=0; j < b1; j++)
                {
                    result[i + j] += a.coefficients[i] * b.coefficients[j];
                }
            }

                return new Polynomial(result);
        }
        /// <summary>
        /// divide one polynomial by another, yielding quotient and remainder
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static (Polynomial, Polynomial) operator /(Polynomial a, Polynomial b)
        {
            var q = new Polynomial(null);
            // The remainder is cloned, so the repeated subtraction below never changes a's array.
            var remainder = new Polynomial((double[])a.coefficients?.Clone());

            var divisorDegree = b.Degree;
            var divisorLeadingCoefficient = b.LeadingCoefficient;
            // Each pass cancels the remainder's leading term, using a single term whose power is
            // the degree difference. Example: (t^2-1)/(t-1) adds t, then 1, giving quotient t+1
            // and remainder 0, whose Degree is -1.
            while (remainder.Degree >= divisorDegree)
            {
                var degreeDifference = remainder.Degree - divisorDegree;
                double[] constantCoeff = new double[degreeDifference + 1];
                constantCoeff[degreeDifference] = remainder.LeadingCoefficient / divisorLeadingCoefficient;

                var constantDivisor = new Polynomial(constantCoeff);
                q = q + constantDivisor;
                remainder = remainder - (constantDivisor * b);
            }
            return (q, remainder);
        }

        /// <summary>
        /// The highest index with a nonzero coefficient, or -1 for the zero polynomial.
        /// </summary>
        private int Degree
        {
            get
            {
                int r = coefficients?.Length ?? 0;
                while (--r >= 0)
                {
                    if (coefficients[r] != 0)
                        break;
                }
                return r;
            }
        }
        /// <summary>
        /// The coefficient at Degree, or 0 for the zero polynomial.
        /// </summary>
        private double LeadingCoefficient
        {
            get
            {
                int r = coefficients?.Length ?? 0;
                while (--r >= 0)
                {
                    if (coefficients[r] != 0)
                        return coefficients[r];
                }
                return 0;
            }
        }


        /// <summary>
        /// Return a new polynomial that is this *this
        /// </summary>
        /// <returns></returns>
        public Polynomial Squared => this * this;

        /// <summary>
        /// Return a new polynomial that is the derivative of this by t
        /// </summary>
        /// <returns></returns>
        public Polynomial Differentiated
        {
            get
            {
                int c = coefficients?.Length ?? 0;
                if (c < 1)
                    return new Polynomial(null);
                // {c0,c1,c2} becomes {c1,2*c2}. A constant gives an empty array, which is zero.
                var r = new double[c - 1];
                for (int ic = 1; ic < c; ic++)
                {
                    r[ic - 1] = coefficients[ic] * ic;
                }
                return new Polynomial(r);
            }
        }

        /// <summary>
        /// Return a new polynomial that is the indefinite integral of this with respect to t
        /// </summary>
        /// <returns></returns>
        public Polynomial Integrated
        {
            get
            {
                int c = coefficients?.Length ?? 0;
                if (c < 1)
                    return new Polynomial(null);
                // The constant of integration is left at 0. Example: {2,6} becomes {0,2,3}.
                var r = new double[c + 1];
                for (int ic = 0; ic < c; ic++)
                {
                    r[ic + 1] = coefficients[ic] / (ic + 1);
                }
                return new Polynomial(r);
            }
        }

        /// <summary>
        /// Compute the value of the polynomial for the given t
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public double Evaluate(double t) => Evaluate(coefficients, t);
        /// <summary>
        /// Compute the value of the polynomial with the given ascending powers coefficients of t, for given t
        /// </summary>
        /// <param name="coefficients"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static double Evaluate(double[] coefficients, double t)
        {
            int count = coefficients?.Length ?? 0;
            if (count < 1)
                return 0; // zero polynomial
            // Horner's rule, one multiply-add per power. Example: {1,2,3} at t=2 gives (3*2+2)*2+1
            // = 17.
            int r = count - 1; // final power of t (descending)
            double v = coefficients[r];
            while (--r >= 0)
                v = (v * t) + coefficients[r];
            return v;
        }

        /// <summary>
        /// Builds the same Horner chain as an expression tree and compiles it. Adds for zero
        /// coefficients are left out.
        /// </summary>
        private System.Func<double, double> CompiledExpression()
        {
            //run through the coefficients
            var t = Expression.Parameter(typeof(double));
            Expression ex;
            if ((coefficients?.Length ?? 0) == 0)
                ex = Expression.Constant(0d);
            else
            {
                ex = Expression.Constant(coefficients.Last());
                foreach (var f in coefficients.Reverse().Skip(1))
                {
                    ex = Expression.Multiply(t, ex);
                    if (f != 0)
                        ex = Expression.Add(ex, Expression.Constant(f));
                }
            }

            var l = Expression.Lambda(ex, t);
            return l.Compile() as Func<double, double>;

        }

    }
}
