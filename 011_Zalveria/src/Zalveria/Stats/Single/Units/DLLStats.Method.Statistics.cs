/*
 * Computes exact small-sample cumulative probabilities for two rank statistics by counting
 * outcomes, a classical multidimensional-scaling embedding, and Latin hypercube sample generation
 * and scoring. It also fits beta, binomial and Cauchy parameters to data. Methods that need
 * working vectors or matrices get them from CreateIt and release them with FreeIt in a finally
 * block, so temporaries are freed even when a step throws. Most public fits reject complex input
 * through ERaise and rewrap later exceptions with a prefix naming the method. The beta and Cauchy
 * fits seed a Simplex search over a likelihood function with closed-form starting values, and the
 * interval overloads call the point fits first.
 */
using System;


namespace Zalveria.Stats.Single.Units
{
    using Zalveria.Math.Single;
    using static Zalveria.Math.Single.Units.Math387;
    using static Zalveria.Math.Single.Units.Probabilities;
    using static Zalveria.Math.Single.Units.MtxVec;
    using static Zalveria.Math.Single.Units.Optimization;

    public sealed partial class Statistics
    {
        /// <summary>
        /// Returns the cumulative probability at x of a count statistic over all arrangements of
        /// two samples, whose values run 0..size1*size2, or NaN when x exceeds that maximum. It
        /// builds the frequency table for the smaller sample grown one observation at a time,
        /// scales it to sum 1, takes the running sum and reads index round(x). Example: size1 = 1,
        /// size2 = 3 leaves the loop idle, row stays [1,1,1,1], becomes [0.25,0.5,0.75,1], and x =
        /// 1 gives 0.5.
        /// </summary>
        internal static float MannWhitneyCdfRecurrence(int size1, int size2, float x)
        {
            float result;

            int i, j, k;

            if (x <= size1 * size2)
            {
                float tmpVal;
                TVec row, newrow;

                CreateIt(out row, out newrow);
                try
                {
                    i = (int)Min(size1, size2);
                    j = (int)Max(size1, size2);
                    // k counts every possible statistic value 0..size1*size2.
                    k = size1 * size2 + 1;

                    int column, newcolumn;
                    // With one observation in the smaller sample each value 0..j occurs once, so
                    // the first j+1 counts are 1 and the rest are zero.
                    column = j + 1;
                    row.Size(k);
                    row.SetVal(1, 0, column);
                    row.SetZero(column, k - column);

                    // The inner loop writes newrow up to index l + add/2, and this size, (k+1)/2 +
                    // i rounded down, covers that for every pass because add never exceeds k-1 and
                    // l never exceeds i.
                    newrow.Size((int)Floor((float)((k + 1) * 0.5 + i)));
                    newrow.SetZero();

                    int add = j;
                    // Pass l turns counts for a smaller sample of l-1 into counts for l; add = l*j
                    // is the new largest value.
                    for (int l = 2; l <= i; ++l)
                    {
                        add += j;

                        newcolumn = add + 2;
                        // The slot the previous pass left at index l-1 starts this pass empty.
                        newrow.Values[l - 1] = 0;

                        // Only the lower half, indices 0..add/2, is computed, and each result is
                        // also written to its mirror index add-(o-1), since the count table is
                        // symmetric about add/2; newrow carries, l slots ahead, the term the sum
                        // at that later index needs within the same pass.
                        for (int n = 1 + add / 2, m = l, o = 1; o <= n; ++o)
                        {
                            ++m;
                            --newcolumn;

                            tmpVal = row.Values[o - 1] + newrow.Values[o - 1];
                            row.Values[o - 1] = tmpVal;
                            // The old mirror count is read here before the next line overwrites it
                            // with the new value.
                            newrow.Values[m - 1] = tmpVal - row.Values[newcolumn - 1];
                            row.Values[newcolumn - 1] = tmpVal;
                        }
                    }

                    // Scaling happens before the running sum so the last cumulative entry is 1.
                    row.Mul((float)(1 / row.Sum()));
                    row.CumSum();

                    // A fractional x selects the nearest integer statistic value.
                    result = row.Values[(int)System.Math.Round(x)];
                }
                finally
                {
                    FreeIt(ref row, ref newrow);
                }
            }
            else
            {
                result = NAN;
            }

            return result;
        }

        /// <summary>
        /// Computes the same kind of cumulative probability by brute force: it enumerates every
        /// nonzero bit pattern of length size1+size2, keeps those with exactly min(size1,size2)
        /// ones, and for each one in a pattern counts the zeros to its right. Time and memory grow
        /// with 2^(size1+size2). Returns NaN when x exceeds size1*size2. Example: sizes 1 and 2
        /// keep 001, 010, 100 with counts 0, 1, 2, frequencies [1,1,1] and cumulative [1/3,2/3,1].
        /// </summary>
        internal static float MannWhitneyCdfMatrix(int size1, int size2, float x)
        {
            float result = NAN;

            if (x <= size1 * size2)
            {
                int i, j, k, numcomb;
                TMtx subset;
                CreateIt(out subset);
                TVec existence, zeroones, xj, eachrow, eachrun;
                CreateIt(out eachrow, out zeroones, out xj, out eachrun);
                CreateIt(out existence);
                try
                {
                    i = (int)Min(size1, size2);
                    // The j rows hold the patterns for 1..2^k-1; the all-zero pattern is left out.
                    j = (int)System.Math.Round(Exp2((float)(size1 + size2))) - 1;
                    k = size1 + size2;
                    subset.Size(j, k);

                    for (int row = 0, rows = subset.Rows; row < rows; row++)
                    {
                        for (int col = 0, cols = subset.Cols; col < cols; col++)
                        {
                            // Row r stores the binary digits of r+1, most significant first, as
                            // the character codes '0' and '1' in float cells.
                            if (((row + 1) >> (subset.Cols - col - 1)) % 2 == 0)
                            {
                                subset.Values[row, col] = '0';
                            }
                            else
                            {
                                subset.Values[row, col] = '1';
                            }
                        }
                    }

                    numcomb = 0;
                    xj.Length = subset.Rows;
                    for (int row = 0, rows = subset.Rows; row < rows; row++)
                    {
                        eachrow.GetRow(subset, row);
                        // Subtracting k*'0' from the row sum turns the character codes into the
                        // number of ones, since '1' - '0' is 1.
                        if (eachrow.Sum() - k * '0' == i)
                        {
                            // xj serves as an integer list of qualifying row indices and is then
                            // shrunk to the number found.
                            xj.IValues[numcomb] = row;
                            numcomb++;
                        }
                    }
                    xj.Resize(numcomb);

                    numcomb = eachrun.Length = 0;
                    for (int row = 0, rows = xj.Length; row < rows; row++)
                    {
                        eachrow.GetRow(subset, xj.IValues[row]);
                        // existence receives the positions of the '1' entries of the pattern.
                        zeroones.FindAndGather(eachrow, "=", '1', existence);

                        int addThis = default;
                        for (int col = 0, cols = existence.Length; col < cols; col++)
                        {
                            // zeroones holds the part of the pattern after the current one; its
                            // zeros are counted and added to this pattern's statistic.
                            zeroones.Length = eachrow.Length - existence.IValues[col] - 1;
                            zeroones.Copy(eachrow, existence.IValues[col] + 1, 0, zeroones.Length);

                            int numzero = 0;
                            for (int l = 0, ll = zeroones.Length; l < ll; l++)
                            {
                                if (zeroones.Values[l] == '0')
                                {
                                    numzero++;
                                }
                            }
                            addThis += numzero;
                        }
                        eachrun.Resize(eachrun.Length + 1);
                        eachrun.Values[eachrun.Length - 1] = addThis;
                    }

                    /* Get W statistics frequency functions. */
                    eachrun.SortAscend();
                    // xj is reused as a frequency table indexed by statistic value 0..max.
                    xj.Length = (int)System.Math.Round(eachrun.Max()) + 1;
                    for (int row = 0, rows = xj.Length; row < rows; row++)
                    {
                        float repetitions = default;
                        for (int col = 0, cols = eachrun.Length; col < cols; col++)
                        {
                            if (eachrun.Values[col] == row)
                            {
                                repetitions += 1;
                            }
                        }
                        xj.Values[row] = repetitions;
                    }

                    /* Now find the cum sum of the frequency function. */
                    existence.CumSum(xj);
                    existence.Mul((float)(1 / xj.Sum()));
                    result = existence.Values[(int)System.Math.Round(x)];
                }
                finally
                {
                    FreeIt(ref subset);
                    FreeIt(ref eachrow, ref zeroones, ref xj, ref eachrun);
                    FreeIt(ref existence);
                }
            }

            return result;
        }

        /* Ranks is the vector of the rank of each observation in the sample.
           W is the uncorrected test statistic.
           Ties identifies existence of ties in the sample.
           Result is the value of the CDF for the given W statistics. */
        internal static float WilcoxonSignCDF(TVec Ranks, float W, bool Ties)
        {
            float result;

            int size_all, iter, j, temp, ntemp;
            TVec p, temprank, indT;
            CreateIt(out temprank, out p, out indT);
            try
            {
                // Computes the probability that a subset of the ranks sums to at most S, by
                // counting subsets for every sum 0..S and scaling by 2^-n; the caller's Ranks
                // vector is sorted ascending here.
                Ranks.SortAscend();
                size_all = Ranks.Length * (Ranks.Length + 1) / 2;
                // size_all is the largest possible sum n(n+1)/2; a W above half of it is reflected
                // to size_all - W, so the table only covers the lower side.
                if (W > (int)(size_all / 2))
                {
                    W = size_all - W;
                }

                temprank.Copy(Ranks);
                int S = (int)System.Math.Round(W);
                // Tied ranks can be half-integers, so ranks and W are doubled and rounded to keep
                // every sum an integer index; S then counts half-units.
                if (Ties)
                {
                    S = (int)(System.Math.Round(2 * W));
                    temprank.Mul(2);
                    temprank.Round();
                }
                // p[s] counts subsets whose rank sum is s, starting from the empty subset at sum
                // 0.
                p.Size(S + 1);
                p.SetZero(); /* point mass */
                p.SetVal(1, 0, 1);

                // Ranks above S cannot contribute to sums up to S and are dropped.
                indT.FindAndGather(temprank, "<=", S);
                temp = 1;

                // Each rank r adds p[t] into p[t+r] for every t reached so far, truncated at S,
                // and temp tracks one past the largest sum reached. Example: ranks [1,2] and W = 1
                // give S = 1, only rank 1 is kept, p goes from [1,0] to [1,1], and the sum times
                // 2^-2 is 0.5.
                for (int iM = 0, m = indT.Length; iM < m; iM++)
                {
                    ntemp = (int)(System.Math.Round(indT.Values[iM]));
                    j = Min(S + 1, temp + ntemp);
                    iter = j - Min(S + 1, ntemp);
                    temprank.Size(iter);
                    // The source block is copied out first because source and target ranges
                    // overlap; adding in place would let one rank count twice.
                    temprank.Copy(p, 0, 0, iter);
                    // SetSubRange limits the Add to p[j-iter..j-1]; the call without arguments
                    // restores the full vector.
                    p.SetSubRange(j - iter, iter);
                    p.Add(temprank);
                    p.SetSubRange();
                    temp = j;
                }

                p.Mul(Exp2(-Ranks.Length));
                result = p.Sum();
            }
            finally
            {
                FreeIt(ref temprank, ref p, ref indT);
            }

            return result;
        }

        /// <summary>
        /// Embeds n points in NumDim coordinates from the distance matrix D. It double-centres -0.5
        /// times the squared distances with I - 1/n on both sides and symmetrizes the result. It
        /// then takes eigenvectors for the largest real eigenvalues and scales each by the square
        /// root of its eigenvalue. EigenValues returns the leading sorted values and Y the n by
        /// NumDim coordinates.
        /// </summary>
        internal static void MultDimScaleMetricInt(TMtx D, TMtx Y, TVec EigenValues, int NumDim)
        {
            int n = D.Rows, c = D.Cols;
            TMtx matrix, temp, product, vectors;
            TVec _EigenValues, temp2, position;

            CreateIt(out matrix, out temp, out product, out vectors);
            CreateIt(out _EigenValues, out temp2, out position);
            try
            {
                // matrix becomes the centring matrix: the identity minus 1/n in every cell.
                matrix.Eye(n, c, false);
                matrix.Sub((float)(1 / (float)n));
                // Sqr squares each distance element by element.
                temp.Sqr(D);
                temp.Mul(-0.5f);
                vectors.Mul(matrix, temp);
                product.Mul(vectors, matrix);
                // Averaging product with its transpose forces exact symmetry before Eig.
                vectors.Transp(product);
                product.Add(vectors);
                product.Mul(0.5f);
                product.Eig(temp, _EigenValues);
                EigenValues.RealPart(_EigenValues);
                vectors.RealPart(temp);
                // temp2 receives the original positions of the sorted values, which pick the
                // matching eigenvector columns below.
                EigenValues.SortDescend(temp2);
                EigenValues.Resize(NumDim);
                position.Abs(EigenValues);
                temp.Size(n, NumDim, false, false);
                product.Size(NumDim, NumDim);
                product.SetZero();
                for (int i = 0; i < NumDim; ++i)
                {
                    position.GetCol(vectors, temp2.IValues[i]);
                    product.Values[i, i] = (float)(System.Math.Sqrt(EigenValues.Values[i]));
                    temp.SetCol(position, i);
                }
                Y.Mul(temp, product);
            }
            finally
            {
                FreeIt(ref matrix, ref temp, ref product, ref vectors);
                FreeIt(ref _EigenValues, ref temp2, ref position);
            }
        }

        /// <summary>
        /// Returns the smallest Euclidean distance between any two rows of Data, each row treated
        /// as a point whose coordinates are its column values.
        /// </summary>
        internal static float LHCScore(TMtx Data, TLHCImprove IterCriteria)
        {
            float result;

            int j, dimen;
            TVec ind, jz, temp;
            CreateIt(out ind, out jz, out temp);
            CreateIt(out TVec temp1, out TVec temp2, out TVec temp3);
            try
            {
                dimen = Data.Rows;
                int samples = Data.Cols;

                // ind and jz list every row pair i < j, dimen(dimen-1)/2 of them, built as step
                // sequences whose running sums give the indices.
                ind.Size(dimen * (dimen - 1) / 2);
                jz.Size(ind);
                ind.SetZero();
                jz.SetVal(1);
                ind.Values[0] = 1;
                jz.Values[0] = 2;
                temp.Size(ind);
                temp.SetZero();
                j = 0;
                // Example dimen = 3: ind [1,0,1] and jz [2,1,0] sum to [1,1,2] and [2,3,3], giving
                // zero-based pairs (0,1), (0,2), (1,2).
                for (int i = 1, m = dimen - 2; i <= m; ++i)
                {
                    j = j + dimen - i;
                    ind.Values[j] = 1;
                    jz.Values[j] = 2 - (dimen - i);
                }
                ind.CumSum();
                jz.CumSum();

                ind.IsInteger = jz.IsInteger = true;

                for (int i = 0, m = ind.Length - 1; i <= m; ++i)
                {
                    ind.IValues[i] = (int)System.Math.Round(ind.Values[i] - 1);
                    jz.IValues[i] = (int)System.Math.Round(jz.Values[i] - 1);
                }

                // Each column adds the squared coordinate difference of every pair, so temp ends
                // as squared pair distances.
                for (int m = 0; m < samples; ++m)
                {
                    temp1.GetCol(Data, m);
                    temp2.GatherByIndex(temp1, ind);
                    temp3.GatherByIndex(temp1, jz);
                    temp1.Sub(temp2, temp3);
                    temp1.Sqr();
                    temp.Add(temp1);
                }

                result = (float)System.Math.Sqrt(temp.Min());
            }
            finally
            {
                FreeIt(ref ind, ref jz, ref temp);
                FreeIt(ref temp1, ref temp2, ref temp3);
            }

            return result;
        }

        /// <summary>
        /// Fills X with an n by p Latin hypercube sample: each column's uniform draws are replaced
        /// by their ranks, then shifted down by 0.5 or, when smooth, by a fresh uniform draw per
        /// cell, and divided by n. With ranks 1..n each column holds one value per interval of
        /// width 1/n; for example, rank 3 with n = 4 and smooth false gives (3-0.5)/4 = 0.625.
        /// </summary>
        internal static void LHCGenerateSample(TMtx X, int n, int p, bool smooth)
        {
            TVec v1, v2;
            TMtx v3;
            CreateIt(out v1, out v2);
            CreateIt(out v3);
            try
            {
                X.Size(n, p, false, false);
                X.RandUniform();

                for (int i = 0, m = X.Cols - 1; i <= m; ++i)
                {
                    v1.GetCol(X, i);
                    Ranks(v1, v2);
                    X.SetCol(v2, i);
                }

                if (smooth)
                {
                    v3.Size(X);
                    v3.RandUniform();
                    X.Sub(v3);
                }
                else
                {
                    X.Sub(0.5f);
                }

                X.Mul((float)(1 / (float)n));
            }
            finally
            {
                FreeIt(ref v1, ref v2);
                FreeIt(ref v3);
            }
        }

        /// <summary>
        /// Fits beta shape parameters A and B by a Simplex search over BetaLike, started from
        /// values built from geometric means; temp is handed to BetaLike as a working vector.
        /// </summary>
        public static void BetaFit(TVec X, out float A, out float B, int MaxIter = 500, float Tolerance = 1e-8f)
        {
            if (X.Complex)
            {
                ERaise("BetaFit: X.Complex=True");
            }
            A = 0;
            B = 0;
            try
            {
                float SHAT;
                TVec temp;
                CreateIt(out temp);
                try
                {
                    int n = X.Length;
                    float a1 = (float)(1 / (float)n);
                    // Normalize(X, 1, -1) gives 1-X; raising each value to 1/n and taking the
                    // product yields the geometric mean of 1-X as D1hat, and the same steps on X
                    // give D2hat.
                    temp.Normalize(X, 1, -1);
                    temp.Power(a1);
                    temp.Product(out float D1hat);
                    temp.Copy(X);
                    temp.Power(a1);
                    temp.Product(out float D2hat);

                    // Example X = [0.2, 0.8]: both geometric means are 0.4, SHAT = 0.2, and the
                    // start is A = B = 0.5*0.6/0.2 = 1.5.
                    SHAT = (float)(1 - D1hat - D2hat);
                    A = (float)(0.5 * (1 - D1hat) / SHAT);
                    B = (float)(0.5 * (1 - D2hat) / SHAT);

                    float[] guess = { A, B };
                    // Simplex updates guess in place, and its final values replace the starting
                    // ones.
                    Simplex(BetaLike, ref guess, new float[] { }, new object[] { X, temp }, out float FuncOut, out TOptStopReason _, MaxIter, Tolerance);
                    A = guess[0];
                    B = guess[1];
                }
                finally
                {
                    FreeIt(ref temp);
                }
            }
            catch (Exception E)
            {
                // Any failure inside the fit is rethrown through ERaise with the method name
                // prefixed.
                ERaise("BetaFit : " + E.Message);
            }
        }

        /// <summary>
        /// Runs the point fit, then gives each parameter a two-sided interval from a normal
        /// distribution centred on the estimate. The two values BetaLike writes into Avector serve
        /// as the standard deviations. PCIA and PCIB need room for two entries: the lower limit at
        /// index 0 and the upper limit at index 1. For example, alpha = 0.05 uses the 0.025 and
        /// 0.975 quantiles.
        /// </summary>
        public static void BetaFit(TVec X, out float A, out float B, ref float[] PCIA, ref float[] PCIB, int MaxIter = 500, float Tolerance = 1e-8f, float alpha = 0.05f)
        {
            if (X.Complex)
            {
                ERaise("BetaFit: X.Complex=True");
            }
            A = 0;
            B = 0;
            try
            {
                float[] Avector = new float[2];
                TVec temp, temp1;
                CreateIt(out temp, out temp1);
                try
                {
                    BetaFit(X, out A, out B, MaxIter, Tolerance);
                    temp1.Size(2);
                    temp1[0] = A;
                    temp1[1] = B;
                    BetaLike(temp1, new float[] { }, new object[] { X, temp }, ref Avector);
                    PCIA[0] = NormalCDFInv((float)(0.5 * alpha), A, Avector[0]);
                    PCIB[0] = NormalCDFInv((float)(0.5 * alpha), B, Avector[1]);
                    PCIA[1] = NormalCDFInv((float)(1 - 0.5 * alpha), A, Avector[0]);
                    PCIB[1] = NormalCDFInv((float)(1 - 0.5 * alpha), B, Avector[1]);
                }
                finally
                {
                    FreeIt(ref temp, ref temp1);
                }
            }
            catch (Exception E)
            {
                ERaise("BetaFit : " + E.Message);
            }
        }

        /**
        \brief Binomial distribution fit 

        \param X Counts of successes in several experiments.
        \param n Number of citrials for each experiment.
        \param p Output, fitted values of p parameter.

        \image html Stt_BinomFit.gif "Fitting a binomial distribution."

        \sa BinomFit(TVec X, TVec n, TVec p), BinomFit(TVec X, float n, TVec p,
        TVec Low,TVec High,float alpha)
        */
        public static void BinomFit(TVec X, float n, TVec p)
        {
            // Each p element is the success count over n, e.g. 3 of 10 gives 0.3; n of zero is
            // rejected before dividing.
            if (n == 0)
            {
                ERaise("BinomFit: n cannot be zero!");
            }
            if (X.Complex)
            {
                ERaise("BinomFit: X.Complex=True");
            }
            try
            {
                p.Normalize(X, 0, n);
            }
            catch (Exception E)
            {
                ERaise("BinomFit : " + E.Message);
            }
        }

        /**
        \brief Binomial distribution fit 

        \param X Counts of successes in several experiments.
        \param n Number of citrials for each experiment.
        \param p Output, fitted values of p parameter.

        \sa BinomFit(TVec X, float n, TVec p), BinomFit(TVec X, float n, TVec p, TVec Low, TVec High, float alpha)
        */
        public static void BinomFit(TVec X, TVec n, TVec p)
        {
            // Element-wise form, p[i] = X[i]/n[i]; a complex X or n raises the same size message
            // as a length mismatch.
            if (X.Length != n.Length || X.Complex || n.Complex)
            {
                ERaise("BinomFit: X and n must match in size!");
            }
            try
            {
                p.Divide(X, n);
            }
            catch (Exception E)
            {
                ERaise("BinomFit : " + E.Message);
            }
        }

        /**
        \brief Binomial distribution fit 

        \param X Counts of successes in several experiments.
        \param n Number of citrials for each experiment.
        \param p Output, fitted values of p parameter.
        \param Low Output, low limit for confidence interval of p.
        \param High Output, high limit for confidence interval of p.
        \param alpha optional  Significance level, default 0.05 (5%).

        \sa BinomFit(TVec X, float n, TVec p), BinomFit(TVec X, TVec n, TVec p)
        */
        public static void BinomFit(TVec X, float n, TVec p, TVec Low, TVec High, float alpha = 0.05f)
        {
            // Limits follow the F-distribution form: Low = 2x·F / (2(n-x+1) + 2x·F) with F the
            // alpha/2 quantile for (2x, 2(n-x+1)) degrees of freedom, and High is the same form
            // with (2(x+1), 2(n-x)) and the 1-alpha/2 quantile.
            try
            {
                if (X.Complex)
                {
                    ERaise("BinomFit: X.Complex=True");
                }
                // The point fit runs first, so n of zero is rejected before any limit is built.
                BinomFit(X, n, p);
                Low.Size(X);
                High.Size(X);

                TVec v1, v2, v3, v4;
                CreateIt(out v1, out v2, out v3, out v4);
                try
                {
                    // v1 = 2x and v2 = 2(n-x+1) are the degrees of freedom for the lower limit.
                    v1.Normalize(X, 0, 0.5f);
                    v2.Normalize(X, n + 1, -1);
                    v2.Mul(2);
                    FCDFInv((float)(0.5 * alpha), v1, v2, v3);
                    v4.Mul(v1, v3);
                    v3.Add(v2, v4);
                    Low.Divide(v4, v3);
                    // Shifting by +2 and -2 gives the upper-limit degrees of freedom 2(x+1) and
                    // 2(n-x); Low is already stored, so v1 and v2 can be reused.
                    v1.Add(2);
                    v2.Add(-2);
                    FCDFInv((float)(1 - 0.5 * alpha), v1, v2, v3);
                    v4.Mul(v1, v3);
                    v3.Add(v2, v4);
                    High.Divide(v4, v3);
                    // At x = n the F quantile has 0 degrees of freedom (NaN); the limit there is 1.
                    for (int i = 0; i < X.Length; i++) if (X.Values[i] == n) High.Values[i] = 1;
                }
                finally
                {
                    FreeIt(ref v1, ref v2, ref v3, ref v4);
                }
            }
            catch (Exception E)
            {
                ERaise("BinomFit : " + E.Message);
            }
        }

        /**
        \brief Bernoulli distribution fit 

        \param X Counts of successes in several experiments.
        \param N Output, fitted values of N parameter.
        \param p Output, fitted value of p parameter.

        \sa BinomFit(TVec X, float n, TVec p)
        */
        public static void BinomFit(TVec X, out int N, out float p)
        {
            // Moment estimates: p = 1 - variance/mean and N = round(mean/p). Example: mean 6 and
            // standard deviation 2 give p = 1 - 4/6 ≈ 0.333 and N = round(18) = 18. Errors here
            // are not rewrapped with a prefix.
            float Mean;
            double b = 1;
            double StdDev;

            if (X.Complex)
            {
                ERaise("BinomFit: X.Complex=True");
            }
            Mean = X.Mean();
            StdDev = X.StdDev(Mean);
            p = (float)(b - StdDev * StdDev / Mean);
            N = (int)System.Math.Round(Mean / p);
        }

        /**
        \brief Cauchy fit 

        \param X The observed data.
        \param m Output, parameter estimate.
        \param b  Output, parameter estimate.
        \param MaxIter Optional, maximum number of iterations accepted.
        \param Tolerance Optional, low tolerance for error in parameter estimates.

        */
        public static void CauchyFit(TVec X, out float m, out float b, int MaxIter = 500, float Tolerance = 1e-8f)
        {
            // Fits location m and scale b by a bounded Simplex search over CauchyLike, started at
            // the median and at 0.1 times the standard deviation but no less than 0.2. The bounds
            // leave m free and hold b at or above a small positive floor. _temp and _temp2 receive
            // the final function value and stop reason, which are discarded.
            float _temp = 0;
            if (X.Complex)
            {
                ERaise("CauchyFit: X.Complex=True");
            }
            TOptStopReason _temp2 = default;
            m = 0;
            b = 0;
            try
            {
                TVec temp;
                CreateIt(out temp);
                try
                {
                    m = X.Median();
                    b = Max(0.2f, (float)(0.1 * X.StdDev()));
                    float[] guess = new float[] { m, b },
                        low_interval = new float[] { -INF, 1.192093e-07f },
                        high_interval = new float[] { INF, INF };
                    Simplex(CauchyLike, ref guess, new float[] { }, new object[] { X, temp }, low_interval, high_interval, ref _temp, ref _temp2, MaxIter, Tolerance);
                    m = guess[0];
                    b = guess[1];
                }
                finally
                {
                    FreeIt(ref temp);
                }
            }
            catch (Exception E)
            {
                ERaise("CauchyFit : " + E.Message);
            }
        }
    }
}
