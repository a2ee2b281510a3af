/*
 * Fills a caller-supplied real-valued dense vector with random samples from one of many
 * probability distributions, in single precision. Every public method follows the same path: it
 * checks its parameters, rejects complex Results, picks a seed, draws from a freshly initialised
 * MRG32K3A generator and releases that generator in a finally block. Any failure is re-raised
 * through Math387.ERaise with the method name added in front of the message. Some distributions
 * are built on others: chi-square, Erlang and F reuse RandomGamma; logistic, Maxwell and
 * triangular reuse RandomUniform; and Student t for V above 2 reuses RandomBeta. Methods other
 * than RandomGenPareto, RandomStudent and RandomTriangular keep no state between calls.
 */
namespace Zalveria.Stats.Single.Units
{
    using Borland.Delphi.Units;
    using Zalveria.Math.Single;
    using Zalveria.Math.Single.Units;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Only static methods; each call builds and frees its own generator, so calls share no
    /// generator state.
    /// </summary>
    public sealed class StatRandom
    {
        /// <summary>
        /// Runs the class constructors of the units this code depends on, so their static state is
        /// ready before any sampling method first runs, and then calls InitializeUnits.
        /// </summary>
        static StatRandom()
        {
            // RunClassConstructor runs a type's static constructor at most once, so calling it
            // again here for a type already being initialised does nothing more.
            RuntimeHelpers.RunClassConstructor(typeof(StatRandom).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(MtxVec).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Math387).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(AbstractMtxVec).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(RndGenerators).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Probabilities).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(MtxVecUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(MtxVecInt).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(MtxVecBase).TypeHandle);
            // InitializeUnits has an empty body, so this call adds no work beyond the constructor
            // calls above.
            InitializeUnits();
        }

        /// <summary>
        /// Beta samples for shape parameters A and B, drawn on the interval 0 to 1 (the last two
        /// arguments passed to the stream).
        /// </summary>
        public static void RandomBeta(float A, float B, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            // Both shapes must be strictly positive; the check runs before any generator is
            // created.
            if ((A <= 0f) || (B <= 0f))
            {
                Math387.ERaise("RandomBeta: (A<=0) or (B<=)");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomBeta: Results.Complex=true");
            }
            try
            {
                // Seed -1 means "pick a seed now". The value from System.Random() is scaled by
                // 4294967295 and rounded, so each such call starts from a different state. Any
                // other Seed, negative ones included, is used as given, so the same Seed gives a
                // freshly initialised generator the same start state.
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                // A new generator on each call means results never depend on earlier calls.
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    // StreamCount is set before Init, because Init builds the streams for the
                    // given base generator and seed.
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // Results is filled in place; its existing length sets the number of samples.
                    generator.get_Stream(0).RandomBeta(Results, A, B, 0f, 1f);
                }
                finally
                {
                    // Free sits in finally so the generator is released even when the draw raises.
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                // The caught exception is kept in System.__n27183e02080b4dd4d85181a9 while ERaise
                // runs and cleared on the line after it; every method in this class uses the same
                // pattern.
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                // The method name is placed in front of the original message, so an error from a
                // nested call such as RandomGamma inside RandomChiSquare reads "RandomChiSquare :
                // RandomGamma : ...".
                Math387.ERaise("RandomBeta : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Binomial counts of successes in AN trials with probability P each, converted to floats
        /// in Results.
        /// </summary>
        public static void RandomBinom(int AN, float P, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if ((P < 0f) || (P > 1f))
            {
                Math387.ERaise("RandomBinom: (p < 0) or ( p > 1)");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomBinom: Results.Complex=true");
            }
            try
            {
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                TRandomGenerator generator = new TRandomGenerator();
                // Binomial counts are integers, so they are drawn into a temporary integer vector
                // and not written straight into Results.
                TVecInt dest = new TVecInt();
                try
                {
                    // The integer buffer is sized to Results.Length as Int32 before drawing, so
                    // one count is produced for each output element.
                    dest.Size(Results.Length, TIntPrecision.prInt32);
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    generator.get_Stream(0).RandomBinomial(dest, AN, P);
                    // Copy converts the integer counts into Results' float elements.
                    Results.Copy(dest);
                }
                finally
                {
                    generator.Free();
                    // Both temporaries are released in the finally block whatever the outcome.
                    dest.Destroy();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomBinom : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Cauchy samples with m and b passed straight to the stream; b is not checked here.
        /// </summary>
        public static void RandomCauchy(float m, float b, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (Results.Complex)
            {
                Math387.ERaise("RandomCauchy: Results.Complex=true");
            }
            try
            {
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // No post-processing; the stream's output is the result.
                    generator.get_Stream(0).RandomCauchy(Results, m, b);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomCauchy : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Chi-square with ANu degrees of freedom, built as a Gamma with shape ANu/2 and scale 2;
        /// ANu = 4 gives Gamma(2, 2), whose mean is 4.
        /// </summary>
        public static void RandomChiSquare(int ANu, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (Results.Complex)
            {
                Math387.ERaise("RandomChiSquare : Results.Complex=true");
            }
            try
            {
                // Results is zeroed before RandomGamma overwrites every element.
                Results.SetZero();
                // ANu is not checked here; ANu ≤ 0 gives shape ≤ 0, which RandomGamma rejects, and
                // the error reaches the caller as "RandomChiSquare : RandomGamma : ...".
                RandomGamma((float)(0.5 * ANu), 2f, Results, Seed);
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomChiSquare : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Erlang with integer shape k and rate lambda, as a Gamma with shape k and scale 1/lambda;
        /// k = 3 and lambda = 2 give Gamma(3, 0.5), with mean 1.5.
        /// </summary>
        public static void RandomErlang(int k, float lambda, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if ((k <= 0) || (lambda <= 0f))
            {
                Math387.ERaise("RandomErlang : (k<=0) or (lambda<=0)");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomErlang : Results.Complex=true");
            }
            // The seed is resolved here, so RandomGamma always receives a concrete seed and never
            // picks its own.
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                // The rate is inverted in double and then narrowed to float for the scale
                // argument.
                RandomGamma((float)k, (float)(1.0 / lambda), Results, Seed);
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomErlang : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Exponential samples; mu must be strictly positive and is passed as the stream's last
        /// argument, with 0 before it.
        /// </summary>
        public static void RandomExponent(float mu, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (mu <= 0f)
            {
                Math387.ERaise("RandomExponent: mu <= 0!");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomExponent : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // The 0f argument is passed in the same position as the zero location in the
                    // RandomGamma and RandomWeibull calls.
                    generator.get_Stream(0).RandomExponential(Results, 0f, mu);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomExponent : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// F distribution as the ratio of two chi-square samples, each divided by its degrees of
        /// freedom: (X1/ANu1)/(X2/ANu2).
        /// </summary>
        public static void RandomF(int ANu1, int ANu2, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if ((ANu1 <= 0) || (ANu2 <= 0))
            {
                Math387.ERaise("RandomF:(ANu1<=0) or (ANu2<=0)");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomF : Results.Complex=true");
            }
            try
            {
                // CreateIt supplies the two work vectors, and FreeIt in the finally block hands
                // them back.
                MtxVec.CreateIt(out TVec vec, out TVec vec2);
                try
                {
                    // Both work vectors take Results' size, so the element-wise division below
                    // lines up.
                    vec.Size(Results);
                    vec2.Size(Results);
                    // The numerator is drawn with the caller's Seed.
                    RandomChiSquare(ANu1, vec, Seed);
                    vec.Mul((float)(1.0 / ((double)ANu1)));
                    // With a concrete Seed the denominator uses Seed+1, so the two chi-square
                    // draws do not start from the same state. unchecked lets int.MaxValue wrap to
                    // int.MinValue. Seed = -2 makes this -1, so the denominator then gets a
                    // freshly picked seed. With Seed = -1 both calls pick their own seeds.
                    RandomChiSquare(ANu2, vec2, (Seed == -1) ? Seed : unchecked(Seed + 1));
                    vec2.Mul((float)(1.0 / ((double)ANu2)));
                    // Results receives vec divided element by element by vec2; for example 3.0/1.5
                    // = 2.0.
                    Results.Divide(vec, vec2);
                }
                finally
                {
                    MtxVec.FreeIt(ref vec, ref vec2);
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomF : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Gamma samples with shape A and scale B, both strictly positive; RandomChiSquare and
        /// RandomErlang pass through here.
        /// </summary>
        public static void RandomGamma(float A, float B, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if ((A <= 0f) || (B <= 0f))
            {
                Math387.ERaise("RandomGamma: A<=0 or B<=0 ");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomGamma : Results.Complex=true");
            }
            try
            {
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // The arguments are shape A, a zero in the middle position and B as the last
                    // argument, in the same layout as the RandomWeibull call.
                    generator.get_Stream(0).RandomGamma(Results, A, 0f, B);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomGamma : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Generalized Pareto samples made by inverse transform from uniforms. Unlike most methods
        /// here, it does not check Results.Complex.
        /// </summary>
        public static void RandomGenPareto(float k, float mu, float sigma, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (sigma <= 0f)
            {
                Math387.ERaise("RandomGenPareto: sigma <= 0");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // The lower bound 1.192093E-07 keeps U above zero, so ln(U) and U^(-k) stay
                    // finite.
                    generator.get_Stream(0).RandomUniform(Results, 1.192093E-07f, 1f);
                    // This is the inverse-transform step mu + (sigma/k)·(U^(-k) - 1), written as
                    // four in-place operations, and their order matters. For example, k = 0.5,
                    // sigma = 1, mu = 0 and U = 0.25 give 0.25^-0.5 = 2, then 2 - 1 = 1, then 1·2
                    // = 2. Shape k = 0 is the exponential limit mu - sigma·ln(U).
                    if (k == 0f)
                    {
                        Results.Ln();
                        Results.Mul(-sigma);
                    }
                    else
                    {
                        Results.Power(-k);
                        Results.Sub(1f);
                        Results.Mul(sigma / k);
                    }
                    // The shift by mu applies to both branches and must come last, after scaling.
                    Results.Add(mu);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomGenPareto : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Geometric samples, counting failures before the first success, via floor(ln U / ln(1 −
        /// P)); P must lie in [0, 1).
        /// </summary>
        public static void RandomGeometric(float P, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if ((P < 0f) || (P >= 1f))
            {
                Math387.ERaise("RandomGeometric: (p < 0 ) or (p >= 1)");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomGeometric : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // The bounds keep U strictly inside (0, 1), so ln(U) is finite and negative.
                    generator.get_Stream(0).RandomUniform(Results, 1.192093E-07f, 0.9999999f);
                    Results.Ln();
                    // ln(1 − P) is computed in double and inverted once, then applied to every
                    // element; for P = 0.5 the factor is 1/(−0.693) ≈ −1.443.
                    Results.Mul((float)(1.0 / global::System.Math.Log(1.0 - P)));
                    // Truncation finishes the count; for P = 0.5 and U = 0.2, ln 0.2 = −1.609, and
                    // −1.609 × −1.443 = 2.32, which truncates to 2.
                    Results.Trunc();
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomGeometric : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Gumbel samples with location mu and scale beta, where beta must be positive; both go
        /// straight to the stream.
        /// </summary>
        public static void RandomGumbel(float mu, float beta, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (beta <= 0f)
            {
                Math387.ERaise("RandomGumbel: beta<=0");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomGumbel : Results.Complex=true");
            }
            try
            {
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    generator.get_Stream(0).RandomGumbel(Results, mu, beta);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomGumbel : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Hypergeometric samples from the integer parameters M, K and N, converted to floats in
        /// Results.
        /// </summary>
        public static void RandomHypGeometric(int M, int K, int N, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            // N may not exceed M + K; this is the only parameter check made before the draw.
            if (N > (M + K))
            {
                Math387.ERaise("RandomHypGeometric: N > M + K");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomHypGeometric : Results.Complex=true");
            }
            try
            {
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                TRandomGenerator generator = new TRandomGenerator();
                TVecInt dest = new TVecInt();
                try
                {
                    generator.StreamCount = 1;
                    dest.Size(Results.Length, TIntPrecision.prInt32);
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // Drawn into the Int32 buffer and then copied, in the same way as RandomBinom.
                    generator.get_Stream(0).RandomHypergeometric(dest, M, K, N);
                    Results.Copy(dest);
                }
                finally
                {
                    dest.Destroy();
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomHypGeometric : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Laplace samples with location m and scale b passed straight to the stream; only negative
        /// b is rejected.
        /// </summary>
        public static void RandomLaplace(float m, float b, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (b < 0f)
            {
                Math387.ERaise("RandomLaplace: b < 0");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomLaplace : Results.Complex=true");
            }
            try
            {
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    generator.get_Stream(0).RandomLaplace(Results, m, b);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomLaplace : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Logistic samples by inverse transform: uniforms are passed through the logistic inverse
        /// CDF with location m and scale b.
        /// </summary>
        public static void RandomLogistic(float m, float b, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (b <= 0f)
            {
                Math387.ERaise("RandomLogistic: b<=0");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomLogistic : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TVec vec = new TVec();
                try
                {
                    vec.Size(Results);
                    // The uniforms stay away from 0 and 1, where an inverse CDF would be infinite.
                    RandomUniform(1.192093E-07f, 0.9999999f, vec, Seed);
                    // LogisticCDFInv reads from vec and writes into Results, so vec must already
                    // hold the uniforms.
                    Probabilities.LogisticCDFInv(vec, m, b, Results);
                }
                finally
                {
                    vec.Destroy();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomLogistic : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Log-normal samples as exp(mu + sigma·Z), where Z is a standard normal.
        /// </summary>
        public static void RandomLogNormal(float mu, float sigma, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (sigma <= 0f)
            {
                Math387.ERaise("RandomLogNormal: sigma < 0");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomLogNormal : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // A standard normal is drawn first, so the scale and shift below can be
                    // applied in place.
                    generator.get_Stream(0).RandomGaussian(Results, 0f, 1f, TGaussRandMethod.grmBoxMuller);
                    Results.Mul(sigma);
                    Results.Add(mu);
                    // Exp comes after Mul and Add; for mu = 0, sigma = 1 and Z = 0 the sample is
                    // exp(0) = 1.
                    Results.Exp();
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomLogNormal : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Maxwell samples by inverse transform: uniforms inside (0, 1) go through MaxwellCDFInv
        /// with parameter a, where a must not be negative.
        /// </summary>
        public static void RandomMaxwell(float a, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (a < 0f)
            {
                Math387.ERaise("RandomMaxwell: (a < 0 )");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomMaxwell : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TVec vec = new TVec();
                try
                {
                    vec.Size(Results);
                    // The uniforms use the resolved seed, so the same Seed reproduces the same
                    // Maxwell samples.
                    RandomUniform(1.192093E-07f, 0.9999999f, vec, Seed);
                    Probabilities.MaxwellCDFInv(vec, a, Results);
                }
                finally
                {
                    vec.Destroy();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomMaxwell : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Negative binomial counts for a real R and probability p, drawn as integers and converted
        /// to floats.
        /// </summary>
        public static void RandomNegBinom(float R, float p, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            // Requires 0 ≤ p < 1 and R ≥ 1; any violation raises with the same message.
            if (((p < 0f) || (p >= 1f)) || (R < 1f))
            {
                Math387.ERaise("RandomNegBinom: (p < 0 ) or (p >= 1)");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomNegBinom : Results.Complex=true");
            }
            try
            {
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                TRandomGenerator generator = new TRandomGenerator();
                TVecInt dest = new TVecInt();
                try
                {
                    generator.StreamCount = 1;
                    dest.Size(Results.Length, TIntPrecision.prInt32);
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // R stays a float in this call; the integer output is then copied into Results
                    // as in RandomBinom.
                    generator.get_Stream(0).RandomNegbinomial(dest, R, p);
                    Results.Copy(dest);
                }
                finally
                {
                    dest.Destroy();
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomNegBinom : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Normal samples with mean mu and standard deviation sigma, using the Box–Muller method;
        /// sigma = 0 passes the check.
        /// </summary>
        public static void RandomNormal(float mu, float sigma, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (sigma < 0f)
            {
                Math387.ERaise("RandomNormal: sigma < 0");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomNormal : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // mu and sigma go straight to the stream, with no scaling afterwards.
                    generator.get_Stream(0).RandomGaussian(Results, mu, sigma, TGaussRandMethod.grmBoxMuller);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomNormal : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Poisson counts with mean lambda, drawn into an Int32 buffer with the PTPE method and
        /// converted to floats.
        /// </summary>
        public static void RandomPoisson(float lambda, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (lambda <= 0f)
            {
                Math387.ERaise("RandomPoisson: lambda <= 0");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomPoisson : Results.Complex=true");
            }
            try
            {
                if (Seed == -1)
                {
                    Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
                }
                TRandomGenerator generator = new TRandomGenerator();
                TVecInt dest = new TVecInt();
                try
                {
                    generator.StreamCount = 1;
                    dest.Size(Results.Length, TIntPrecision.prInt32);
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // Only strictly positive lambda gets here, because of the check at the top of
                    // the method.
                    generator.get_Stream(0).RandomPoisson(dest, lambda, TPoissonRandMethod.prmPTPE);
                    Results.Copy(dest);
                }
                finally
                {
                    dest.Destroy();
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomPoisson : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Rayleigh samples; B is multiplied by √2 before it is passed to the stream.
        /// </summary>
        public static void RandomRayleigh(float B, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (Results.Complex)
            {
                Math387.ERaise("RandomRayleigh : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // The location is 0 and the stream parameter is √2·B; B = 1 gives about 1.414.
                    generator.get_Stream(0).RandomRayleigh(Results, 0f, (float)(Math387.SQRT2 * B));
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomRayleigh : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Student t samples with V degrees of freedom. Each of the cases V = 1, V = 2 and V &gt; 2
        /// builds the ratio its own way.
        /// </summary>
        public static void RandomStudent(int V, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (V <= 0)
            {
                Math387.ERaise("RandomStudent: v <= 0");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomStudent : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                // Two work vectors sized like Results hold the intermediate draws; they are
                // returned in the finally block.
                MtxVec.CreateIt(out TVec vec, out TVec vec2);
                vec.Size(Results);
                vec2.Size(Results);
                // Results is cleared before a branch writes it, either in full or through
                // Normalize.
                Results.SetZero();
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    // For one degree of freedom the t distribution is the ratio of two independent
                    // standard normals.
                    if (V == 1)
                    {
                        // The two streams come from one seed, and rsiSkipAhead keeps their
                        // sequences apart; it must be set before Init.
                        generator.StreamCount = 2;
                        generator.StreamIndependence = TRngStreamIndependence.rsiSkipAhead;
                        generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                        generator.get_Stream(0).RandomGaussian(Results, 0f, 1f, TGaussRandMethod.grmBoxMuller);
                        // The denominator normals go into vec, drawn from the second stream.
                        generator.get_Stream(1).RandomGaussian(vec, 0f, 1f, TGaussRandMethod.grmBoxMuller);
                        // Results holds the numerators and is divided element by element by vec.
                        Results.Divide(vec);
                    }
                    else if (V == 2)
                    {
                        // For V = 2 a single uniform per element is transformed in closed form.
                        generator.StreamCount = 1;
                        generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                        generator.get_Stream(0).RandomUniform(vec, 0f, 1f);
                        Results.Normalize(vec, 0.5f, (float)(1.0 / System.Sqrt((double)2.0)));
                        Results.Normalize(vec, 0.5f, (float)(1.0 / System.Sqrt((double)2.0)));
                        // vec2 = u², so that after the next two lines vec becomes √(u − u²).
                        vec2.Sqr(vec);
                        vec.Sub(vec2);
                        vec.Sqrt();
                        Results.Divide(vec);
                    }
                    else
                    {
                        // For V above 2, a Beta(V/2, V/2) sample x gives t through (x − 0.5)·√V /
                        // √(x(1 − x)). RandomBeta makes its own generator from Seed.
                        RandomBeta((float)(V / 2.0), (float)(V / 2.0), vec, Seed);
                        // Results takes the Beta samples normalized with offset 0.5 and factor
                        // 1/√V, the numerator of the formula.
                        Results.Normalize(vec, 0.5f, (float)(1.0 / System.Sqrt((double)V)));
                        // vec2 = x²; the next two lines turn vec into √(x − x²) = √(x(1 − x)).
                        vec2.Mul(vec, vec);
                        vec.Sub(vec2);
                        vec.Sqrt();
                        // For V = 4 and x = 0.75: the numerator is 0.25·2 = 0.5, the denominator
                        // is √0.1875 ≈ 0.433, so t ≈ 1.155.
                        Results.Divide(vec);
                    }
                }
                finally
                {
                    generator.Free();
                    MtxVec.FreeIt(ref vec, ref vec2);
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomStudent : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Triangular samples on [a, b] with mode c, by inverse transform of uniforms drawn into a
        /// temporary vector.
        /// </summary>
        public static void RandomTriangular(float a, float b, float c, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (a > b)
            {
                Math387.ERaise("RandomTriangular: a > b");
            }
            // The mode must lie within [a, b], checked after a ≤ b.
            if ((c > b) || (c < a))
            {
                Math387.ERaise("RandomTriangular: (c>b) or (c<a)");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomTriangular : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                MtxVec.CreateIt(out TVec vec);
                try
                {
                    vec.Size(Results);
                    RandomUniform(0f, 1f, vec, Seed);
                    // num = (c − a)/(b − a) is the CDF value at the mode, which picks the branch;
                    // a = 0, b = 2 and c = 1 give 0.5.
                    float num = (float)((((double)c) - ((double)a)) / (((double)b) - ((double)a)));
                    // The loop runs over Results.Length, which equals vec's length because vec was
                    // sized from Results.
                    for (int i = 0; i <= (Results.Length - 1); i++)
                    {
                        // At or below num the left-side inverse applies: a + √(u(b − a)(c − a));
                        // with the example values, u = 0.125 gives √0.25 = 0.5.
                        if (vec.Values.get_Items(i) <= num)
                        {
                            Results.Values.set_Items(i, (float)(((double)a) + System.Sqrt((vec.Values.get_Items(i) * (((double)b) - ((double)a))) * (((double)c) - ((double)a)))));
                        }
                        else
                        {
                            // Right-side inverse b − √((1 − u)(b − a)(b − c)); with the example
                            // values, u = 0.875 gives 2 − 0.5 = 1.5.
                            Results.Values.set_Items(i, (float)(((double)b) - System.Sqrt(((1.0 - vec.Values.get_Items(i)) * (((double)b) - ((double)a))) * (((double)b) - ((double)c)))));
                        }
                    }
                }
                finally
                {
                    MtxVec.FreeIt(ref vec);
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomTriangular : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Uniform samples on [a, b], with a ≤ b required; this is also the uniform source for the
        /// logistic, Maxwell and triangular methods.
        /// </summary>
        public static void RandomUniform(float a, float b, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (a > b)
            {
                Math387.ERaise("RandomUniform: a > b");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomUniform : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // a and b go straight to the stream, with no post-processing.
                    generator.get_Stream(0).RandomUniform(Results, a, b);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomUniform : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Discrete uniform integers from 1 to N, stored as floats: uniforms inside (0, 1) are
        /// scaled by N and rounded up.
        /// </summary>
        public static void RandomUniformD(int N, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if (N < 0)
            {
                Math387.ERaise("RandomUniformD: N < 0");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomUniformD : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // A lower bound above zero keeps Ceil from giving 0, and an upper bound below
                    // one keeps it from going past N.
                    generator.get_Stream(0).RandomUniform(Results, 1.192093E-07f, 0.9999999f);
                    Results.Mul((float)N);
                    // For N = 6, u = 0.5 gives ceil(3) = 3, and u = 0.9999999 gives
                    // ceil(5.9999994) = 6. N = 0 makes every element 0.
                    Results.Ceil();
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomUniformD : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Weibull samples with a and b both strictly positive; note that a is the scale and b the
        /// shape.
        /// </summary>
        public static void RandomWeibull(float a, float b, TDenseMtxVec Results, [DefaultParameterValue(-1)] int Seed)
        {
            if ((a <= 0f) || (b <= 0f))
            {
                Math387.ERaise("RandomWeibull: (a<=0) or (b<=0)");
            }
            if (Results.Complex)
            {
                Math387.ERaise("RandomWeibull : Results.Complex=true");
            }
            if (Seed == -1)
            {
                Seed = MtxVecUtils.aRound((float)(System.Random() * 4.294967295E+09));
            }
            try
            {
                TRandomGenerator generator = new TRandomGenerator();
                try
                {
                    generator.StreamCount = 1;
                    generator.Init(TBasicRandomGenerator.brgMRG32K3A, Seed);
                    // The generator is given shape b, location 0 and scale a, so the samples follow
                    // 1 - exp(-(x/a)^b) like WeibullFit, WeibullCDF and WeibullPDF.
                    generator.get_Stream(0).RandomWeibull(Results, b, 0f, a);
                }
                finally
                {
                    generator.Free();
                }
            }
            catch (Exception exception)
            {
                System.__n27183e02080b4dd4d85181a9 = exception;
                Exception exception2 = exception;
                Math387.ERaise("RandomWeibull : " + exception2.Message);
                System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        /// <summary>
        /// Has an empty body; the static constructor calls it once, after the dependent class
        /// constructors.
        /// </summary>
        public static void InitializeUnits()
        {
        }
    }
}
