using System;

namespace RadiationOfPlasma.UserControls
{
    /// <summary>
    /// Least-squares method: fits y ≈ a0 + a1·x + … + am·x^m to the points (x[i], y[i]).
    /// </summary>
    public class LSM
    {
        private readonly double[] _x;
        private readonly double[] _y;

        public LSM(double[] x, double[] y)
        {
            _x = x;
            _y = y;
        }

        /// <summary>
        /// Solves the normal equations by Gaussian elimination and returns a0…am.
        /// </summary>
        public double[] Polynomial(int m)
        {
            // n = m + 1 unknowns. The matrix is augmented: columns 0…m hold the normal-equation
            // coefficients and column n holds the right-hand side.
            int n = m + 1;
            double[,] a = new double[n, n + 1];
            // Empty input leaves an all-zero matrix. _y must be at least as long as _x.
            for (int i = 0; i < _x.Length; i++)
            {
                for (int row = 0; row < n; row++)
                {
                    for (int col = 0; col < n; col++)
                    {
                        // Builds the sums Σx^(row+col) and Σy·x^row. For m = 1 and x = {0, 1, 2},
                        // a[0,0] = 1+1+1 = 3 and a[1,1] = 0+1+4 = 5.
                        a[row, col] += Math.Pow(_x[i], row + col);
                    }
                    a[row, n] += _y[i] * Math.Pow(_x[i], row);
                }
            }

            for (int k = 0; k < n; k++)
            {
                // Partial pivoting brings the largest |a[row,k]| onto the diagonal to limit
                // rounding error. With fewer than n distinct x values the column can be all zero,
                // and the double division then gives Infinity or NaN without throwing.
                int pivot = k;
                for (int row = k + 1; row < n; row++)
                {
                    if (Math.Abs(a[row, k]) > Math.Abs(a[pivot, k]))
                        pivot = row;
                }
                // Columns left of k are already zero in both rows, so the swap starts at k.
                for (int col = k; col <= n; col++)
                {
                    double temp = a[k, col];
                    a[k, col] = a[pivot, col];
                    a[pivot, col] = temp;
                }
                for (int row = k + 1; row < n; row++)
                {
                    double factor = a[row, k] / a[k, k];
                    for (int col = k; col <= n; col++)
                    {
                        a[row, col] -= factor * a[k, col];
                    }
                }
            }

            double[] coefficients = new double[n];
            // The matrix is upper triangular now, so back substitution runs from the last row up.
            for (int row = n - 1; row >= 0; row--)
            {
                double sum = a[row, n];
                for (int col = row + 1; col < n; col++)
                {
                    sum -= a[row, col] * coefficients[col];
                }
                coefficients[row] = sum / a[row, row];
            }
            return coefficients;
        }
    }
}
