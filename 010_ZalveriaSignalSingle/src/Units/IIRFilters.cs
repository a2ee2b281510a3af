using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;

namespace Zalveria.Signal.Single.Units
{
    /// <summary>
    /// Stateless collection of static routines; every member works only on its arguments and the
    /// MaxIirOrder constant.
    /// </summary>
    public sealed class IIRFilters
    {
        /// <summary>
        /// Upper bound on filter order checked by EllipticAnalog and by the state-space Chebyshev
        /// and elliptic designs; EllipticAnalog also reuses it as the iteration cap for its two
        /// minimisations. Being a byte constant, it is widened implicitly when compared with int
        /// orders.
        /// </summary>
        public const byte MaxIirOrder = 50;
        /// <summary>
        /// Maps a method value to a display name; a value not matched by the switch leaves result
        /// at its default, so null is returned.
        /// </summary>
        public static string IirFilterMethodToString(TIirFilterMethod IirFilterMethod)
        {
            string result = default;
            switch (IirFilterMethod)
            {
                case TIirFilterMethod.fimButter:
                    result = "Butterworth";
                    break;
                case TIirFilterMethod.fimChebyshevI:
                    result = "Chebyshev type I";
                    break;
                case TIirFilterMethod.fimChebyshevII:
                    result = "Chebyshev type II";
                    break;
                case TIirFilterMethod.fimElliptic:
                    result = "Elliptic filter";
                    break;
                case TIirFilterMethod.fimDC:
                    result = "DC filter";
                    break;
                case TIirFilterMethod.fimNotch:
                    result = "Notch filter";
                    break;
                case TIirFilterMethod.fimBessel:
                    result = "Bessel filter";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Fills p with the Order poles of the unit-cutoff Butterworth prototype, equally spaced on
        /// the left half of the unit circle, and leaves z empty. Conjugate pairs are stored side by
        /// side at indices 2(m-1) and 2(m-1)+1, and an odd order puts its real pole in the last
        /// slot.
        /// </summary>
        public static void ButterAnalog(int Order, TVec z, TVec p, out float k)
        {
            z.Length = 0;
            // p is switched to complex storage before sizing so that Length counts complex
            // entries.
            p.Complex = true;
            p.Length = Order;
            int start_M;
            int ub_M;
            start_M = 1;
            int i;
            ub_M = Order / 2;
            if (ub_M >= start_M)
            {
                ub_M++;
                do
                {
                    i = 2 * start_M - 1;
                    // The angle for pair m is π(2m-1)/(2·Order) + π/2; for Order = 2 and m = 1
                    // that is 3π/4, giving -0.707+0.707j, with its conjugate written next.
                    p.CValues[2 * (start_M - 1)] = Math387.Expj((float)(Math387.PI * i) / (2 * Order) + (float)(Math387.PI / 2));
                    p.CValues[2 * (start_M - 1) + 1] = Math387.Conj(p.CValues[2 * (start_M - 1)]);
                    start_M++;
                } while (start_M != ub_M);
            }
            // Integer division by 2 in the loop bound leaves the last slot unset for odd orders;
            // it receives the real pole -1.
            if ((Order & 1) != 0) p.CValues[Order - 1] = Math387.Cplx(-1, 0);
            // Sign, Product and the second Sign compute Re(∏(-p_i)) and then restore p; that value
            // makes k·∏(s-z)/∏(s-p) equal one at s = 0. Since every pole has magnitude one, k is
            // one up to rounding: for Order = 2, (0.707-0.707j)(0.707+0.707j) = 1.
            p.Sign();
            TCplx tmp;
            p.Product(out tmp);
            k = tmp.Re;
            p.Sign();
        }
        public static void ChebyshevIAnalog(int Order, float PassRipple, TVec z, TVec p, out float k)
        {
            z.Length = 0;
            p.Complex = true;
            p.Length = Order;
            int start_M;
            int i;
            int ub_M;
            float sh, ch;
            TCplx pro;

            // eps is the ripple factor sqrt(10^(Rp/10) - 1); for Rp = 3 dB it is about 0.998.
            float eps = (float)System.Math.Sqrt(Math387.Exp10((float)(0.1 * PassRipple)) - 1);
            // nu = asinh(1/eps)/Order sets the ellipse; with Rp = 3 dB and Order = 1, nu ≈ 0.883
            // and sinh(nu) ≈ 1.002.
            float nu = (float)(Math387.ArcSinh((float)(1 / eps)) / Order);
            ch = Math387.Cosh(nu);
            sh = Math387.Sinh(nu);
            start_M = 1;
            ub_M = Order;
            if (ub_M >= start_M)
            {
                ub_M++;
                do
                {
                    i = 2 * start_M - 1;
                    // Same angles as the Butterworth prototype, with the real part scaled by
                    // sinh(nu) and the imaginary part by cosh(nu). Every pole, conjugates
                    // included, is computed directly, so no pairing step is needed. With Order = 1
                    // the angle is π and the single pole is about -1.002.
                    p.CValues[start_M - 1] = Math387.Cplx((float)(sh * System.Math.Cos((float)(Math387.PI * i) / (2 * Order) + (float)(Math387.PI / 2))), (float)(ch * System.Math.Sin((float)(Math387.PI * i) / (2 * Order) + (float)(Math387.PI / 2))));
                    start_M++;
                } while (start_M != ub_M);
            }
            // k = Re(∏(-p_i)) gives unit response at s = 0, and the second Sign restores p; for
            // the Order = 1 case above k ≈ 1.002.
            p.Sign();
            p.Product(out pro);
            k = pro.Re;
            p.Sign();
            // For even orders k is divided by sqrt(1 + eps²), so the response at s = 0 equals
            // 1/sqrt(1 + eps²), the bottom of the ripple band.
            if ((Order & 1) == 0) k = (float)(k / System.Math.Sqrt(1 + (float)eps * (float)eps));
        }
        public static void ChebyshevIIAnalog(int Order, float StopRipple, TVec z, TVec p, out float k)
        {
            int start_M;
            int ub_M;
            int i, kappa;
            TCplx zero, pole;

            int j;
            // Here eps is the reciprocal of sqrt(10^(Rs/10) - 1), so the 1/eps inside nu is
            // sqrt(10^(Rs/10) - 1); for Rs = 40 dB that is about 99.99.
            float eps = (float)(1 / System.Math.Sqrt(Math387.Exp10((float)(0.1 * StopRipple)) - 1));
            float nu = (float)(Math387.ArcSinh((float)(1 / eps)) / Order);
            float ch, sh;
            ch = Math387.Cosh(nu);
            sh = Math387.Sinh(nu);

            // Size with true makes p complex and Order entries long; z is sized per parity below.
            p.Size(Order, true);
            if ((Order & 1) != 0)
            {
                /* odd order */
                z.Size(Order - 1, true);
                // For odd orders the middle index i = Order would need cos(π/2) = 0, an infinite
                // zero, so only Order - 1 zeros are made. Indices i and 2·Order - i have cosines
                // of opposite sign, so each pass writes a ± pair: for Order = 3 the single pass
                // uses i = 1 and 5 and gives zeros ±j·1.1547.
                start_M = 0;
                // Order/2 - 1 is the last pair index; for Order = 1 it is -1, the guard skips the
                // loop and z stays empty.
                ub_M = Order / 2 - 1;
                if (ub_M >= start_M)
                {
                    ub_M++;
                    do
                    {
                        i = 2 * start_M + 1;
                        j = 2 * Order - i;
                        z.CValues[2 * start_M] = Math387.Cplx(0, (float)(1 / System.Math.Cos(i * (float)Math387.PI / (2 * Order))));
                        z.CValues[2 * start_M + 1] = Math387.Cplx(0, (float)(1 / System.Math.Cos(j * (float)Math387.PI / (2 * Order))));
                        start_M++;
                    } while (start_M != ub_M);
                }
            }
            else
            {
                /* even order */
                z.Size(Order, true);
                // Even orders have no middle index, so all Order zeros are finite; indices m and
                // Order + 1 - m give cosines of opposite sign and therefore ± pairs.
                start_M = 1;
                ub_M = Order;
                if (ub_M >= start_M)
                {
                    ub_M++;
                    do
                    {
                        z.CValues[start_M - 1] = Math387.Cplx(0, (float)(1 / System.Math.Cos((2 * start_M - 1) * (float)Math387.PI / (2 * Order))));
                        start_M++;
                    } while (start_M != ub_M);
                }
            }
            start_M = 1;
            ub_M = Order;
            if (ub_M >= start_M)
            {
                ub_M++;
                do
                {
                    kappa = 2 * start_M - 1;
                    p.CValues[start_M - 1] = Math387.CInv(Math387.Cplx((float)(sh * System.Math.Cos((float)(Math387.PI * kappa) / (2 * Order) + (float)(Math387.PI / 2))), (float)(ch * System.Math.Sin((float)(Math387.PI * kappa) / (2 * Order) + (float)(Math387.PI / 2)))));
                    start_M++;
                } while (start_M != ub_M);
            }
            // k = Re(∏(-p)/∏(-z)), the value that makes the response one at s = 0; both Sign calls
            // are undone afterwards.
            z.Sign();
            z.Product(out zero);
            p.Sign();
            p.Product(out pole);
            zero = Math387.CDiv(pole, zero);
            k = zero.Re;
            p.Sign();
            z.Sign();
        }

        /// <summary>
        /// Objective for MinBrent in EllipticAnalog: returns |K(m)/K(1-m) - ratio[0]| for the
        /// candidate parameter m, with K from SpecialFuncs.EllipComplete. A minimum of zero marks
        /// the parameter whose complete-integral ratio equals the requested value.
        /// </summary>
        internal static float KParam(TVec ns, [In] float[] ratio, [In] params object[] p)
        {
            float result, ri, R1, R2, dum = default;
            // Only the first element of ns is read; the search is over a single scalar.
            float m = ns.DefaultArray[0];
            /* ar0 is the kappa parameter (sin(phi) ) */
            m = Math387.EnsureRange(0, m, 1);
            // Within machine epsilon of 0 or 1 one of the two integrals becomes singular; the two
            // branches below handle those ends without calling EllipComplete.
            if ((System.Math.Abs(m) > 1.192093e-07) && (System.Math.Abs(m) + 1.192093e-07 < 1))
            {
                R1 = SpecialFuncs.EllipComplete(m, 1.192093e-07f, ref dum);
                R2 = SpecialFuncs.EllipComplete(1 - m, 1.192093e-07f, ref dum);
                /* Ri uses the singularity theorem in order to evaluate the quality of mu0 */
                ri = (float)(R1 / R2 - ratio[0]);

                /* the kappa parameter can be extreme small */
            }
            else if (System.Math.Abs(m) <= 1.192093e-07)
            {
                // Near m = 0 the integral ratio is taken as zero, so the residual is just
                // -ratio[0].
                ri = (float)-ratio[0];
            }
            else
            {
                // Near m = 1 the residual is the largest float, which pushes the minimiser away
                // from that end.
                ri = 3.402823e+38f;
            }
            result = (float)System.Math.Abs(ri);
            return result;
        }

        /// <summary>
        /// Objective for the Simplex call in EllipticAnalog: for the candidate argument u and
        /// parameter y[1], returns |y[0] - sn/cn|, which is zero where the Jacobi ratio sn(u)/cn(u)
        /// equals the target y[0].
        /// </summary>
        internal static float VParam(TVec u, [In] float[] y, [In] params object[] p)
        {
            float result, SN = default, CN = default, DN = default;

            /* SN/CN berechnen */
            SpecialFuncs.EllipJacoby(u.DefaultArray[0], y[1], 1.192093e-07f, ref SN, ref CN, ref DN);
            result = (float)System.Math.Abs(y[0] - SN / CN);
            return result;
        }

        /// <summary>
        /// Builds the elliptic prototype with PassRipple dB passband ripple and StopRipple dB
        /// stopband attenuation. Order 1 has a closed form; higher orders solve two scalar
        /// equations numerically (a parameter via MinBrent, an argument via Simplex) and then place
        /// zeros and poles from Jacobi elliptic functions.
        /// </summary>
        public static void EllipticAnalog(int Order, float PassRipple, float StopRipple, TVec z, TVec p, out float k)
        {
            // Out-of-range orders raise through ERaise before any vector is touched.
            if (!Math387.CheckRange(1, Order, MaxIirOrder)) Math387.ERaise("not (1 < Order < MaxIirOrder)");
            int start_M;
            float h, b, c, Kk, Kk1, uu, Capi, Capi1, SN = default, CN = default, DN = default, g, f = default, CN1 = default, DN1 = default, du;
            int outdim, l, ub_M;
            TCplx zero, pole;
            TOptStopReason reason;
            float[] arr;

            if (Order == 1)
            {
                z.Length = 0;
                p.Size(1, true);
                // Order 1 has no zeros and one real pole at -1/eps with eps = sqrt(10^(Rp/10) -
                // 1); for Rp = 1 dB, eps ≈ 0.509 and the pole is about -1.965.
                p.CValues[0] = Math387.Cplx((float)(-System.Math.Sqrt(1 / (Math387.Exp10((float)(PassRipple / 10)) - 1))), 0);
                // k is the negated real value of that pole, so k/(s - p) is one at s = 0.
                k = (float)-p.Values[0];
            }
            else
            {
                // h is the passband ripple factor and b = h / sqrt(10^(Rs/10) - 1) is the ratio of
                // the passband and stopband ripple factors.
                h = (float)System.Math.Sqrt(Math387.Exp10((float)(0.1 * PassRipple)) - 1);
                b = (float)(h / System.Math.Sqrt(Math387.Exp10((float)(0.1 * StopRipple)) - 1));
                c = (float)System.Math.Sqrt(1 - b * b);
                // If b² is lost next to one, c rounds to exactly one, K(c²) would be singular, and
                // the design raises.
                if (c == 1) Math387.ERaise("Ripple out of range!");
                // EllipComplete is given the parameter (the squared modulus), so Kk = K(b²) and
                // Kk1 = K(1 - b²).
                Kk = SpecialFuncs.EllipComplete(b * b);
                Kk1 = SpecialFuncs.EllipComplete(c * c);
                // du = Order·K(b²)/K(1 - b²) is the target ratio; MinBrent then searches [0, 1]
                // with KParam for the parameter uu where K(uu)/K(1 - uu) equals du, allowing up to
                // MaxIirOrder iterations.
                du = (float)(Order * Kk / Kk1);
                int iters = MaxIirOrder;
                Optimization.MinBrent(0, 1, KParam, new[] { du }, new object[] { }, out uu, iters, 1.192093e-07f, null);
                // Capi = K(uu) is the quarter period that spaces the arguments of both loops
                // below.
                Capi = SpecialFuncs.EllipComplete(uu);
                outdim = 0;
                l = 0;
                z.Size(Order, true);
                p.Size(Order, true);
                iters = MaxIirOrder;
                // Capi1 starts at K(1 - uu) as the simplex starting point and is replaced by the
                // solution written back into arr.
                Capi1 = SpecialFuncs.EllipComplete(1 - uu);
                arr = new[] { Capi1 };
                // Simplex minimises VParam with targets 1/h and parameter c², so the result v
                // satisfies sn(v)/cn(v) = 1/h for parameter c².
                Optimization.Simplex(VParam, ref arr, new[] { (float)(1 / h), (float)(c * c) }, new object[] { }, out du, out reason, iters, 1.192093e-07f, null);
                Capi1 = arr[0];
                // g rescales that solution by Capi/(Order·Kk); SN, CN and DN of g with parameter 1
                // - uu are shared by every pole formula in both loops.
                g = (float)(Capi * Capi1 / (Order * Kk));
                SpecialFuncs.EllipJacoby(g, 1 - uu, 1.192093e-07f, ref SN, ref CN, ref DN);
                if ((Order & 1) != 0)
                {
                    /* Order is odd */
                    start_M = 0;
                    // Odd orders use arguments 2m·Capi/Order for m = 0 … (Order-1)/2. At m = 0 sn
                    // is zero, so no zero is added and the pole's imaginary part is zero, giving
                    // the single real pole; later steps add a zero pair and normally a pole pair.
                    // For Order = 3 that is one real pole, one complex pair and two zeros.
                    ub_M = (Order - 1) / 2;
                    if (ub_M >= start_M)
                    {
                        ub_M++;
                        do
                        {
                            SpecialFuncs.EllipJacoby((2 * start_M) * (float)(Capi / Order), uu, 1.192093e-07f, ref f, ref CN1, ref DN1);
                            /* Zero has to be computed */
                            if (System.Math.Abs(f) > 1.192093e-07)
                            {
                                // Each finite zero sits on the imaginary axis at ±j/(sqrt(uu)·sn),
                                // written as two consecutive entries; outdim counts the zeros
                                // written so far.
                                z.CValues[outdim] = Math387.Cplx(0, (float)(1 / (System.Math.Sqrt(uu) * f)));
                                outdim++;
                                z.CValues[outdim] = Math387.Cplx(0, -z.CValues[outdim - 1].Im);
                                outdim++;
                            }
                            // Pole from the Jacobi addition formulas: real part -cn1·dn1·sn·cn/(1
                            // - dn1²·sn²) and imaginary part -f·dn/(1 - dn1²·sn²), where f, cn1
                            // and dn1 belong to the loop argument and sn, cn and dn to g.
                            p.CValues[l] = Math387.Cplx((float)(-(CN1 * DN1 * SN * CN) / (1 - DN1 * DN1 * SN * SN)), (float)((-f * DN) / (1 - (float)(DN1 * SN) * (float)(DN1 * SN))));
                            // An imaginary part above about two float epsilons marks a complex
                            // pole, whose conjugate is written only while p still has room.
                            // Otherwise the tiny imaginary part is cleared so the pole is purely
                            // real.
                            if (System.Math.Abs(p.CValues[l].Im) > 2.384186e-07)
                            {
                                /* a pole is complex */
                                l++;
                                if (l < (p.Length)) p.CValues[l] = Math387.Conj(p.CValues[l - 1]);
                            }
                            else p.CValues[l] = Math387.Cplx(p.CValues[l].Re, 0);
                            l++;
                            start_M++;
                        } while (start_M != ub_M);
                    }
                }
                else
                {
                    /* Order is even */
                    start_M = 0;
                    // Even orders use odd multiples (2m+1)·Capi/Order with the same upper index
                    // (Order-1)/2, so Order = 4 runs m = 0 and 1; every step writes a conjugate
                    // pole pair, without the room check of the odd branch.
                    ub_M = (Order - 1) / 2;
                    if (ub_M >= start_M)
                    {
                        ub_M++;
                        do
                        {
                            SpecialFuncs.EllipJacoby((2 * start_M + 1) * (float)(Capi / Order), uu, 1.192093e-07f, ref f, ref CN1, ref DN1);
                            /* Zero has to be computed */
                            if (System.Math.Abs(f) > 1.192093e-07)
                            {
                                z.CValues[outdim] = Math387.Cplx(0, (float)(1 / (System.Math.Sqrt(uu) * f)));
                                outdim++;
                                z.CValues[outdim] = Math387.Conj(z.CValues[outdim - 1]);
                                outdim++;
                            }
                            p.CValues[l] = Math387.Cplx((float)(-(CN1 * DN1 * SN * CN) / (1 - DN1 * DN1 * SN * SN)), (float)((-f * DN) / (1 - (float)(DN1 * SN) * (float)(DN1 * SN))));
                            l++;
                            p.CValues[l] = Math387.Conj(p.CValues[l - 1]);
                            l++;
                            start_M++;
                        } while (start_M != ub_M);
                    }
                }
                // Both vectors were sized for Order entries and are cut to the counts actually
                // written.
                z.Resize(outdim, false);
                p.Resize(l, false);
                // k = Re(∏(-p)/∏(-z)) gives unit response at s = 0; the Sign pairs restore both
                // vectors.
                p.Sign();
                z.Sign();
                p.Product(out pole);
                z.Product(out zero);
                zero = Math387.CDiv(pole, zero);
                k = zero.Re;
                p.Sign();
                z.Sign();
                if ((Order & 1) == 0) k = (float)(k / System.Math.Sqrt(1 + (float)h * (float)h));
            }
        }

        /// <summary>
        /// Builds the Bessel prototype by expanding the Bessel polynomial of degree Order with its
        /// three-term recurrence, taking its roots as poles and dividing them by sc. z is emptied
        /// and k is fixed at one.
        /// </summary>
        public static void BesselAnalog(int Order, TVec z, TVec p, out float k)
        {
            k = 1;
            z.Length = 0;
            // sc starts as the product (Order+1)(Order+2)…(2·Order), which equals
            // (2·Order)!/Order!; for Order = 3 it is 4·5·6 = 120.
            double sc = Order + 1;
            int start_M;
            for (int K = Order + 2, ub_M = 2 * Order; K <= ub_M; ++K)
            {
                sc *= K;
            }
            // The polynomial's constant term is (2N)!/(2^N·N!), so sc becomes its Order-th root:
            // 120^(1/3)/2 = 15^(1/3) ≈ 2.466 for Order = 3. After division by sc the product of
            // the negated poles is one, which with k = 1 gives unit response at s = 0.
            sc = Math387.Power((float)sc, (float)(1d / Order)) / 2;
            TVec den = null, nd1 = null, tt = null, vz = null;
            MtxVec.CreateIt(out den, out nd1, out tt, out vz);
            try
            {
                // Coefficient vectors run from the highest power down, so {1, 3, 3} is s² + 3s +
                // 3.
                switch (Order)
                {
                    case 0:
                        den.Size(0, false);
                        break;
                    case 1:
                        den.SetIt(false, new float[] { 1, 1 });
                        break;
                    case 2:
                        den.SetIt(false, new float[] { 1, 3, 3 });
                        break;
                    default:
                        // nd1 holds θ(n-1) and tt holds θ(n-2); each pass forms θ(n) =
                        // (2n-1)·θ(n-1) + s²·θ(n-2).
                        nd1.SetIt(false, new float[] { 1, 3, 3 });
                        tt.SetIt(false, new float[] { 1, 1 });
                        start_M = 2;
                        if (start_M < Order)
                        {
                            do
                            {
                                ++start_M;
                                vz.Copy(nd1);
                                vz.Scale(2 * start_M - 1);
                                // Growing tt by two trailing entries multiplies θ(n-2) by s², and
                                // vz = (2n-1)·θ(n-1) is added into the last vz.Length entries of
                                // den. For n = 3, {1,1,0,0} plus 5·{1,3,3} at offset 1 gives
                                // {1,6,15,15}.
                                tt.Resize(tt.Length + 2, true);
                                den.Copy(tt);
                                den.Add(vz, 0, den.Length - vz.Length, vz.Length);
                                // Shifts the window so θ(n-1) becomes the next θ(n-2) and θ(n) the
                                // next θ(n-1); orders 1 and 2 set den directly and skip the loop.
                                tt.Copy(nd1);
                                nd1.Copy(den);
                            } while (start_M < Order);
                        }
                        break;
                }
                // PolyRoots fills p with the roots of den, which are then divided by sc.
                Polynoms.PolyRoots(p, den);
                p.Scale((float)(1 / sc));
            }
            finally
            {
                // The four work vectors obtained with CreateIt are returned with FreeIt even when
                // root finding throws.
                MtxVec.FreeIt(ref den, ref nd1, ref tt, ref vz);
            }
        }

        /// <summary>
        /// Objective for the band-stop edge search in LowPassBase2. y packs [edge index 1 or 2,
        /// passband edge 0, passband edge 1, stopband edge 0, stopband edge 1, R, s, method]; the
        /// candidate in wpc replaces the chosen passband edge, and the result is the unrounded
        /// order the method would need. LowPassBase2 packs StopRipple into R and PassRipple into s.
        /// </summary>
        internal static float BsParam(TVec wpc, [In] float[] y, [In] params object[] p)
        {
            float result;
            int I;
            TIirFilterMethod IirType;
            float s, R, b, h, c, Kc, Kc1, Kh, Kh1;
            float[] A = new float[2];
            float[] wp = new float[2];
            float[] D = new float[2];
            result = 0;
            // The edge index arrives as 1 or 2 in a float and is rounded to 0 or 1.
            I = (int)(System.Math.Round(y[0]) - 1);
            wp[0] = y[1];
            wp[1] = y[2];
            D[0] = y[3];
            D[1] = y[4];
            R = y[5];
            s = y[6];
            // The method arrives as its byte value stored in a float.
            IirType = (TIirFilterMethod)(byte)(System.Math.Round(y[7]));
            wp[I] = wpc.DefaultArray[0];
            // Maps each stopband edge D through |D·(wp0 - wp1)/(D² - wp0·wp1)|; the smaller result
            // is kept in A[0] and drives the order formula.
            A[0] = (D[0] * (float)(wp[0] - wp[1])) / (float)(D[0] * D[0] - (float)(wp[0] * wp[1]));
            A[1] = (D[1] * (float)(wp[0] - wp[1])) / (float)(D[1] * D[1] - (float)(wp[0] * wp[1]));
            A[0] = (float)System.Math.Abs(A[0]);
            A[1] = (float)System.Math.Abs(A[1]);
            if (A[0] > A[1]) Math387.Swap(ref A[0], ref A[1]);
            // Methods not listed in the switch, such as Bessel, leave result at 0.
            switch (IirType)
            {
                case TIirFilterMethod.fimButter:
                    // Butterworth order log10((10^(R/10)-1)/(10^(s/10)-1)) / (2·log10 A0), not
                    // rounded up.
                    result = (float)(Math387.Log10((float)((Math387.Exp10((float)(0.1 * System.Math.Abs(R))) - 1) / (Math387.Exp10((float)(0.1 * System.Math.Abs(s))) - 1))) / (2 * Math387.Log10(A[0])));
                    break;
                case TIirFilterMethod.fimChebyshevI:
                case TIirFilterMethod.fimChebyshevII:
                    // Both Chebyshev kinds share acosh(sqrt((10^(R/10)-1)/(10^(s/10)-1))) /
                    // acosh(A0).
                    result = (float)(Math387.ArcCosh((float)System.Math.Sqrt((float)((Math387.Exp10((float)(0.1 * System.Math.Abs(R))) - 1) / (Math387.Exp10((float)(0.1 * System.Math.Abs(s))) - 1)))) / Math387.ArcCosh(A[0]));
                    break;
                case TIirFilterMethod.fimElliptic:
                    // Elliptic order K(c²)·K(1-h²)/(K(1-c²)·K(h²)) with c = 1/A0 and h the ratio
                    // of ripple factors, the same expression EllipticOrder rounds up.
                    b = (float)System.Math.Sqrt(Math387.Exp10((float)(0.1 * s)) - 1);
                    h = (float)(b / System.Math.Sqrt(Math387.Exp10((float)(0.1 * R)) - 1));
                    c = (float)(1 / A[0]);
                    Kc = SpecialFuncs.EllipComplete(c * c);
                    Kc1 = SpecialFuncs.EllipComplete(1 - c * c);
                    Kh = SpecialFuncs.EllipComplete(h * h);
                    Kh1 = SpecialFuncs.EllipComplete(1 - h * h);
                    result = (float)((Kc * Kh1) / (Kc1 * Kh));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Replaces each normalised digital edge f in place by tan(π·f/2), the bilinear frequency
        /// warp; 0.5 becomes 1. A null or empty array is left as it is.
        /// </summary>
        internal static void Prewarp(ref float[] BEdg)
        {
            int start_M;
            int ub_M;
            start_M = 0;
            ub_M = (BEdg?.Length ?? 0) - 1;
            if (ub_M >= start_M)
            {
                ub_M++;
                do
                {
                    BEdg[start_M] = Math387.Tan((float)(Math387.PI * BEdg[start_M]) / 2);
                    start_M++;
                } while (start_M != ub_M);
            }
        }

        /// <summary>
        /// Inverse of Prewarp: writes (2/π)·atan(w) for each WSrc entry into CutoffFreq, so 1 maps
        /// back to 0.5. Callers pass one array as both arguments to convert in place, which works
        /// because each entry is read before it is written; differing lengths raise.
        /// </summary>
        internal static void Unwarp(ref float[] CutoffFreq, ref float[] WSrc)
        {
            int start_M, ub_M;
            if ((CutoffFreq?.Length ?? 0) - 1 != (WSrc?.Length ?? 0) - 1)
            {
                Math387.ERaise("High(Wp) <> High(Wsrc)");
            }
            start_M = 0;
            ub_M = (WSrc?.Length ?? 0) - 1;
            if (ub_M >= start_M)
            {
                ub_M++;
                do
                {
                    CutoffFreq[start_M] = (float)(2 / Math387.PI * System.Math.Atan(WSrc[start_M]));
                    start_M++;
                } while (start_M != ub_M);
            }
        }

        /// <summary>
        /// Turns user cutoffs into the prototype's scaling: centre or cutoff frequency Wc and, for
        /// band filters, bandwidth BW. Digital cutoffs are first prewarped with BilinearPrewarp at
        /// a sample-rate argument of 2; analog cutoffs are used as given.
        /// </summary>
        internal static void LowPassBase1(ref float BW, ref float Wc, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog)
        {
            int start_M, ub_M, ub_M1;
            float[] Wp = new float[2];
            switch (FilterType)
            {
                case TFilterType.ftLowPass:
                case TFilterType.ftHighPass:
                    // Low- and high-pass need one cutoff, band-pass and band-stop two; other
                    // filter types are not checked.
                    if ((CutoffFreq?.Length ?? 0) != 1) Math387.ERaise("(Length(CutoffFreq) <> 1)");
                    break;
                case TFilterType.ftBandPass:
                case TFilterType.ftBandStop:
                    if ((CutoffFreq?.Length ?? 0) != 2) Math387.ERaise("(Length(CutoffFreq) <> 2)");
                    break;
            }
            if (!Analog)
            {
                start_M = 0;
                ub_M = (CutoffFreq?.Length ?? 0) - 1;
                if (ub_M >= start_M)
                {
                    ub_M++;
                    do
                    {
                        Wp[start_M] = LinearSystems.BilinearPrewarp(CutoffFreq[start_M], 2f);
                        start_M++;
                    } while (start_M != ub_M);
                }
            }
            else
            {
                start_M = 0;
                ub_M1 = (CutoffFreq?.Length ?? 0) - 1;
                if (ub_M1 >= start_M)
                {
                    ub_M1++;
                    do
                    {
                        Wp[start_M] = CutoffFreq[start_M];
                        start_M++;
                    } while (start_M != ub_M1);
                }
            }
            // BW stays 0 for low- and high-pass. For bands, Wc is the geometric mean of the two
            // edges: analog cutoffs {1, 4} give BW = 3 and Wc = 2.
            BW = 0;
            switch (FilterType)
            {
                case TFilterType.ftLowPass:
                    Wc = Wp[0];
                    break;
                case TFilterType.ftBandPass:
                    BW = Wp[1] - Wp[0];
                    Wc = (float)System.Math.Sqrt(Wp[0] * Wp[1]);
                    break;
                case TFilterType.ftHighPass:
                    Wc = Wp[0];
                    break;
                case TFilterType.ftBandStop:
                    BW = Wp[1] - Wp[0];
                    Wc = (float)System.Math.Sqrt(Wp[0] * Wp[1]);
                    break;
            }
        }

        /// <summary>
        /// Reduces the reordered, and for digital designs prewarped, band edges to the low-pass
        /// stop-to-pass ratio WA[0]; band types also leave the larger mapped ratio in WA[1].
        /// BEdg[0..1] are read as the passband pair and BEdg[2..3] as the other pair, and the
        /// band-stop branch also rewrites BEdg[0] and BEdg[1].
        /// </summary>
        internal static void LowPassBase2(ref float[] WA, ref float[] BEdg, float PassRipple, float StopRipple, TFilterType FilterType, TIirFilterMethod IirType)
        {
            int I;
            switch (FilterType)
            {
                case TFilterType.ftLowPass:
                    // Low-pass ratio BEdg[1]/BEdg[0]; analog edges {0.2, 0.3} give 1.5.
                    WA[0] = BEdg[1] / BEdg[0];
                    break;
                case TFilterType.ftHighPass:
                    WA[0] = BEdg[0] / BEdg[1];
                    break;
                case TFilterType.ftBandStop:
                    // For band-stop, MinBrent runs on BsParam for each of the first two edges in
                    // turn, moving it to the value that minimises the order estimate: BEdg[0]
                    // within [BEdg[0], BEdg[2]], then BEdg[1] within [BEdg[3], BEdg[1]], each
                    // limited to 50 iterations.
                    I = 50; /* max. iter*/
                    float f0 = (BEdg[0]);
                    float f = (BEdg[2] - 1e-12f);
                    float h = (BEdg[3] + 1e-12f);
                    float f2 = (BEdg[1]);
                    float[] p = new float[] { 1, BEdg[0], BEdg[1], BEdg[2], BEdg[3], StopRipple, PassRipple, (float)(byte)(IirType) };
                    object[] b = new object[] { };
                    float z;
                    Optimization.MinBrent(f0, f, BsParam, p, b, out z, I, 1.192093e-07f, null);
                    BEdg[0] = (float)z;
                    I = 50; /* max. iter*/
                    float tmp = 0;
                    // Second search: index 2 selects the other edge, and the first edge is already
                    // updated to its optimised value.
                    p[0] = 2;
                    p[1] = BEdg[0];
                    Optimization.MinBrent(h, f2, BsParam, p, b, out tmp, I, 1.192093e-07f, null);
                    BEdg[1] = (float)tmp;
                    // The same mapping as in BsParam, now with the optimised edges; the absolute
                    // values are ordered so WA[0] is the smaller.
                    WA[0] = BEdg[2] * (float)(BEdg[0] - BEdg[1]) / (float)(BEdg[2] * BEdg[2] - BEdg[0] * BEdg[1]);
                    WA[1] = BEdg[3] * (float)(BEdg[0] - BEdg[1]) / (float)(BEdg[3] * BEdg[3] - BEdg[0] * BEdg[1]);
                    WA[0] = (float)System.Math.Abs(WA[0]);
                    WA[1] = (float)System.Math.Abs(WA[1]);
                    if (WA[0] > WA[1]) Math387.Swap(ref WA[0], ref WA[1]);
                    break;
                case TFilterType.ftBandPass:
                    // Band-pass mapping |(D² - wp0·wp1)/(D·(wp0 - wp1))| for each other edge D,
                    // smaller first.
                    WA[0] = (float)((BEdg[2] * BEdg[2] - BEdg[0] * BEdg[1]) / (float)(BEdg[2] * (BEdg[0] - BEdg[1])));
                    WA[1] = (float)((BEdg[3] * BEdg[3] - BEdg[0] * BEdg[1]) / (float)(BEdg[3] * (BEdg[0] - BEdg[1])));
                    WA[0] = (float)System.Math.Abs(WA[0]);
                    WA[1] = (float)System.Math.Abs(WA[1]);
                    if (WA[0] > WA[1]) Math387.Swap(ref WA[0], ref WA[1]);
                    break;
            }
        }

        /// <summary>
        /// Copies Src into a resized Dst and permutes it so Dst[0..1] hold the pair LowPassBase2
        /// reads as BEdg[0..1]. Traced: low-pass keeps [a, b]; high-pass gives [b, a]; band-pass
        /// turns [a, b, c, d] into [b, c, a, d]; band-stop into [a, d, b, c]. Lengths are checked
        /// after the copy, and wrong ones raise.
        /// </summary>
        internal static void BEdgToBands([In] float[] Src, ref float[] Dst, TFilterType FilterType)
        {
            int start_M, ub_M;
            System.Array.Resize(ref Dst, Src?.Length ?? 0);
            start_M = 0;
            ub_M = (Src?.Length ?? 0) - 1;
            if (ub_M >= start_M)
            {
                ub_M++;
                do
                {
                    Dst[start_M] = Src[start_M];
                    start_M++;
                } while (start_M != ub_M);
            }
            switch (FilterType)
            {
                case TFilterType.ftLowPass:
                    if ((Src?.Length ?? 0) != 2) Math387.ERaise("Length(Src) <> 2");
                    break;
                case TFilterType.ftHighPass:
                    if ((Src?.Length ?? 0) != 2) Math387.ERaise("Length(Src) <> 2");
                    Math387.Swap(ref Dst[0], ref Dst[1]);
                    break;
                case TFilterType.ftBandPass:
                    if ((Src?.Length ?? 0) != 4) Math387.ERaise("Length(Src) <> 4");
                    Math387.Swap(ref Dst[1], ref Dst[2]);
                    Math387.Swap(ref Dst[0], ref Dst[2]);
                    break;
                case TFilterType.ftBandStop:
                    if ((Src?.Length ?? 0) != 4) Math387.ERaise("Length(Src) <> 4");
                    Math387.Swap(ref Dst[1], ref Dst[2]);
                    Math387.Swap(ref Dst[1], ref Dst[3]);
                    break;
            }
        }

        /// <summary>
        /// Returns the lowest Butterworth order meeting the edges and ripples and writes the
        /// cutoff, or two cutoffs, at which that order gives exactly StopRipple dB at the stop
        /// edge. CutoffFreq must already be allocated with half as many entries as BEdges.
        /// </summary>
        public static int ButterOrder([In] float[] BEdges, float PassRipple, float StopRipple, TFilterType FilterType, ref float[] CutoffFreq, bool Analog = false)
        {
            float test;
            int result;
            float[] WA = new float[2];
            float[] BEdg = null;
            // Two edges need a one-entry CutoffFreq and four edges a two-entry one; a mismatch
            // raises before anything else runs.
            if ((CutoffFreq?.Length ?? 0) << 1 != (BEdges?.Length ?? 0)) Math387.ERaise("(Length(CuttoffFreq)*2) <> Length(BEdges)");
            BEdgToBands(BEdges, ref BEdg, FilterType);
            if (!Analog) Prewarp(ref BEdg);
            LowPassBase2(ref WA, ref BEdg, PassRipple, StopRipple, FilterType, TIirFilterMethod.fimButter);
            // Order = ceil(log10((10^(Rs/10)-1)/(10^(Rp/10)-1)) / (2·log10 WA0)). Analog low-pass
            // edges {0.2, 0.3} with Rp = 1 and Rs = 40 give log10(38620) ≈ 4.587 over 0.352, about
            // 13.02, so order 14. Abs makes the sign of the ripple arguments irrelevant.
            result = (int)Math387.Ceil((float)(Math387.Log10((float)((Math387.Exp10((float)(0.1 * System.Math.Abs(StopRipple))) - 1) / (Math387.Exp10((float)(0.1 * System.Math.Abs(PassRipple))) - 1))) / (2 * Math387.Log10(WA[0]))));
            // For low-pass, test·BEdg[0] equals BEdg[1]/(10^(Rs/10)-1)^(1/(2N)), the cutoff at
            // which the rounded-up order reaches exactly Rs dB at the stop edge.
            test = (float)(WA[0] / Math387.Power((float)(Math387.Exp10((float)(0.1 * System.Math.Abs(StopRipple))) - 1), (float)(1d / (2 * result))));
            switch (FilterType)
            {
                case TFilterType.ftLowPass:
                    CutoffFreq[0] = (float)(test * BEdg[0]);
                    break;
                case TFilterType.ftHighPass:
                    CutoffFreq[0] = (float)(BEdg[0] / test);
                    break;
                case TFilterType.ftBandStop:
                    // Band-stop cutoffs are the magnitudes of the two roots of a quadratic whose
                    // product has magnitude BEdg[0]·BEdg[1], sorted ascending.
                    CutoffFreq[0] = (float)((float)(BEdg[1] - BEdg[0]) + System.Math.Sqrt((BEdg[1] - BEdg[0]) * (BEdg[1] - BEdg[0]) + 4 * Math387.Power(test, 2) * BEdg[0] * BEdg[1])) / (2 * test);
                    CutoffFreq[1] = (float)((float)(BEdg[1] - BEdg[0]) - System.Math.Sqrt((BEdg[1] - BEdg[0]) * (BEdg[1] - BEdg[0]) + 4 * Math387.Power(test, 2) * BEdg[0] * BEdg[1])) / (2 * test);
                    CutoffFreq[0] = (float)System.Math.Abs(CutoffFreq[0]);
                    CutoffFreq[1] = (float)System.Math.Abs(CutoffFreq[1]);
                    if (CutoffFreq[0] > CutoffFreq[1]) Math387.Swap(ref CutoffFreq[0], ref CutoffFreq[1]);
                    break;
                case TFilterType.ftBandPass:
                    // Band-pass cutoffs are two positive values whose difference is test·(BEdg[1]
                    // - BEdg[0]) and whose product is BEdg[0]·BEdg[1], sorted ascending.
                    CutoffFreq[0] = (float)((test * (BEdg[1] - BEdg[0])) / 2 + System.Math.Sqrt(
                        (float)(Math387.Power(test, 2) * (BEdg[1] - BEdg[0]) * (BEdg[1] - BEdg[0])) / 4 + (float)(BEdg[0] * BEdg[1])));
                    CutoffFreq[1] = (float)((-test * (BEdg[1] - BEdg[0])) / 2 + System.Math.Sqrt(
                        (float)(Math387.Power(test, 2) * (BEdg[1] - BEdg[0]) * (BEdg[1] - BEdg[0])) / 4 + (float)(BEdg[0] * BEdg[1])));
                    CutoffFreq[0] = (float)System.Math.Abs(CutoffFreq[0]);
                    CutoffFreq[1] = (float)System.Math.Abs(CutoffFreq[1]);
                    if (CutoffFreq[0] > CutoffFreq[1]) Math387.Swap(ref CutoffFreq[0], ref CutoffFreq[1]);
                    break;
            }
            // Digital designs convert the cutoffs back from warped frequencies in place.
            if (!Analog) Unwarp(ref CutoffFreq, ref CutoffFreq);
            return result;
        }

        public static int ChebyshevIOrder([In] float[] BEdges, float PassRipple, float StopRipple, TFilterType FilterType, ref float[] CutoffFreq, bool Analog = false)
        {
            float[] BEdg = null, WA = new float[2];
            int start_M, ub_M, result;

            if ((CutoffFreq?.Length ?? 0) << 1 != (BEdges?.Length ?? 0)) Math387.ERaise("(Length(CuttoffFreq) div 2) <> Length(BEdges)");
            BEdgToBands(BEdges, ref BEdg, FilterType);
            if (!Analog) Prewarp(ref BEdg);
            LowPassBase2(ref WA, ref BEdg, PassRipple, StopRipple, FilterType, TIirFilterMethod.fimChebyshevI);
            // Order = ceil(acosh(sqrt((10^(Rs/10)-1)/(10^(Rp/10)-1))) / acosh WA0); the low-pass
            // example {0.2, 0.3} with 1 dB and 40 dB gives 5.974/0.962 ≈ 6.21, so order 7.
            result = (int)Math387.Ceil((float)(Math387.ArcCosh((float)System.Math.Sqrt((Math387.Exp10((float)(0.1 * System.Math.Abs(StopRipple))) - 1) / (Math387.Exp10((float)(0.1 * System.Math.Abs(PassRipple))) - 1))) / Math387.ArcCosh(WA[0])));
            // WA is reused to hold the first two reordered edges; one or two are copied out
            // depending on the band type.
            WA[0] = BEdg[0];
            WA[1] = BEdg[1];
            switch (FilterType)
            {
                case TFilterType.ftLowPass:
                case TFilterType.ftHighPass:
                    CutoffFreq[0] = WA[0];
                    break;
                case TFilterType.ftBandPass:
                case TFilterType.ftBandStop:
                    start_M = 0;
                    do
                    {
                        CutoffFreq[start_M] = WA[start_M];
                        start_M++;
                    } while (start_M != 2);
                    break;
            }
            // Digital cutoffs are unwarped in place; analog ones are taken straight from BEdg.
            if (!Analog) Unwarp(ref CutoffFreq, ref CutoffFreq);
            else
            {
                start_M = 0;
                ub_M = (CutoffFreq?.Length ?? 0) - 1;
                if (ub_M >= start_M)
                {
                    ub_M++;
                    do
                    {
                        CutoffFreq[start_M] = BEdg[start_M];
                        start_M++;
                    } while (start_M != ub_M);
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same order formula as type I, then moves the cutoffs from the passband edges by
        /// the factor test, which depends on the rounded-up order.
        /// </summary>
        public static int ChebyshevIIOrder([In] float[] BEdges, float PassRipple, float StopRipple, TFilterType FilterType, ref float[] CutoffFreq, bool Analog = false)
        {
            float test;
            int result = default;
            float[] WA = new float[2];
            float[] BEdg = null;
            if ((CutoffFreq?.Length ?? 0) << 1 != (BEdges?.Length ?? 0)) Math387.ERaise("(Length(CuttoffFreq) div 2) <> Length(BEdges)");
            BEdgToBands(BEdges, ref BEdg, FilterType);
            if (!Analog) Prewarp(ref BEdg);
            LowPassBase2(ref WA, ref BEdg, PassRipple, StopRipple, FilterType, TIirFilterMethod.fimChebyshevII);
            result = (int)Math387.Ceil((float)(Math387.ArcCosh((float)System.Math.Sqrt((Math387.Exp10((float)(0.1 * System.Math.Abs(StopRipple))) - 1) / (Math387.Exp10((float)(0.1 * System.Math.Abs(PassRipple))) - 1))) / Math387.ArcCosh(WA[0])));
            // test = 1/cosh(acosh(sqrt(...))/N) is at most one; low-pass divides the edge by it
            // and high-pass multiplies, so the low-pass cutoff lies at or above the edge.
            test = (float)(1 / Math387.Cosh((float)(1d / result * Math387.ArcCosh((float)System.Math.Sqrt((Math387.Exp10((float)(0.1 * System.Math.Abs(StopRipple))) - 1) / (Math387.Exp10((float)(0.1 * System.Math.Abs(PassRipple))) - 1))))));
            switch (FilterType)
            {
                case TFilterType.ftLowPass:
                    CutoffFreq[0] = (float)(BEdg[0] / test);
                    break;
                case TFilterType.ftHighPass:
                    CutoffFreq[0] = (float)(BEdg[0] * test);
                    break;
                case TFilterType.ftBandStop:
                    // Band cutoffs come from a quadratic: the first root is computed and the
                    // second is BEdg[0]·BEdg[1] divided by it, so their geometric mean matches
                    // that of the two edges.
                    CutoffFreq[0] = (float)((BEdg[0] - BEdg[1]) * test / 2 + System.Math.Sqrt(
                        (float)((BEdg[0] - BEdg[1]) * (BEdg[0] - BEdg[1]) * test * test / 4 + BEdg[0] * BEdg[1])));
                    CutoffFreq[1] = (float)(BEdg[0] * BEdg[1] / CutoffFreq[0]);
                    break;
                case TFilterType.ftBandPass:
                    CutoffFreq[0] = (float)((BEdg[0] - BEdg[1]) / (2 * test) + System.Math.Sqrt(
                        (float)((BEdg[0] - BEdg[1]) * (BEdg[0] - BEdg[1]) / (4 * test * test) + BEdg[0] * BEdg[1])));
                    CutoffFreq[1] = (float)(BEdg[0] * BEdg[1] / CutoffFreq[0]);
                    break;
            }
            if (!Analog) Unwarp(ref CutoffFreq, ref CutoffFreq);
            return result;
        }

        /// <summary>
        /// Returns the elliptic order from a ratio of complete elliptic integrals and, like
        /// ChebyshevIOrder, reports the passband edges as cutoffs.
        /// </summary>
        public static int EllipticOrder([In] float[] BEdges, float PassRipple, float StopRipple, TFilterType FilterType, ref float[] CutoffFreq, bool Analog = false)
        {
            float[] BEdg = null;
            float[] WA = new float[2];
            float h, b, Kk = default, Kk1, Kh = default, Kh1, bmax;
            int result;
            int start_M, ub_M;
            if ((CutoffFreq?.Length ?? 0) << 1 != (BEdges?.Length ?? 0)) Math387.ERaise("(Length(CuttoffFreq) div 2) <> Length(BEdges)");
            BEdgToBands(BEdges, ref BEdg, FilterType);
            if (!Analog) Prewarp(ref BEdg);
            LowPassBase2(ref WA, ref BEdg, PassRipple, StopRipple, FilterType, TIirFilterMethod.fimElliptic);
            // bmax is the passband ripple factor, h its ratio to the stopband ripple factor, and b
            // = 1/WA0 the reciprocal of the low-pass stop-to-pass ratio.
            bmax = (float)System.Math.Sqrt(Math387.Exp10((float)(0.1 * PassRipple)) - 1);
            h = (float)(bmax / System.Math.Sqrt(Math387.Exp10((float)(0.1 * StopRipple)) - 1));
            b = (float)(1 / WA[0]);
            Kk = SpecialFuncs.EllipComplete(b * b);
            Kk1 = SpecialFuncs.EllipComplete(1 - b * b);
            Kh = SpecialFuncs.EllipComplete(h * h);
            Kh1 = SpecialFuncs.EllipComplete(1 - h * h);
            // Order = ceil(K(b²)·K(1-h²)/(K(1-b²)·K(h²))), the expression BsParam evaluates
            // unrounded.
            result = (int)Math387.Ceil((float)(Kk * Kh1 / (Kk1 * Kh)));
            // h and b are overwritten with 1 - h² and b² for the checks: h² rounding to zero or
            // WA0 equal to one means an unbounded order, and these raise after the order has been
            // computed.
            h = 1 - h * h;
            b = (float)(b * b);
            if (h == 1) Math387.ERaise("Order = Inf");
            if (b == 1) Math387.ERaise("Order = Inf");
            WA[0] = BEdg[0];
            WA[1] = BEdg[1];
            switch (FilterType)
            {
                case TFilterType.ftLowPass:
                case TFilterType.ftHighPass:
                    CutoffFreq[0] = WA[0];
                    break;
                case TFilterType.ftBandPass:
                case TFilterType.ftBandStop:
                    start_M = 0;
                    do
                    {
                        CutoffFreq[start_M] = WA[start_M];
                        start_M++;
                    } while (start_M != 2);
                    break;
            }
            // Same cutoff handling as ChebyshevIOrder: unwarp in place for digital designs, copy
            // the passband edges for analog ones.
            if (!Analog) Unwarp(ref CutoffFreq, ref CutoffFreq);
            else
            {
                start_M = 0;
                ub_M = (CutoffFreq?.Length ?? 0) - 1;
                if (ub_M >= start_M)
                {
                    ub_M++;
                    do
                    {
                        CutoffFreq[start_M] = WA[start_M];
                        start_M++;
                    } while (start_M != ub_M);
                }
            }
            return result;
        }

        /// <summary>
        /// Overwrites z with the closed-form zeros of a band-transformed prototype that has no
        /// finite zeros: none, at s = 0, or at ±jWc in the analog case, and at z = ±1 or on the
        /// unit circle in the digital case.
        /// </summary>
        public static void ExactIirZeros(int Order, float Wc, TFilterType FilterType, bool Analog, TVec z)
        {
            if (Analog)
            {
                switch (FilterType)
                {
                    /* Analog 'exact' zeros */
                    case TFilterType.ftLowPass:
                        z.Length = 0;
                        break;
                    case TFilterType.ftBandPass:
                    case TFilterType.ftHighPass:
                        // Analog high-pass and band-pass get Order real zeros at the origin.
                        z.Size(Order, false);
                        z.SetVal(0);
                        break;
                    case TFilterType.ftBandStop:
                        // Analog band-stop gets Order interleaved pairs +jWc, -jWc, 2·Order
                        // entries in all.
                        z.Size(Order << 1, true);
                        int start_M;
                        int ub_M;
                        start_M = 0;
                        ub_M = Order - 1;
                        if (ub_M >= start_M)
                        {
                            ub_M++;
                            do
                            {
                                z.CValues[2 * start_M] = Math387.Cplx(0, Wc);
                                z.CValues[2 * start_M + 1] = Math387.Cplx(0, -Wc);
                                start_M++;
                            } while (start_M != ub_M);
                        }
                        break;
                }
            }
            else
            {
                z.Complex = false;
                switch (FilterType)
                {
                    /* Digital 'exact' zeros */
                    case TFilterType.ftLowPass:
                        // Digital low-pass puts Order zeros at -1; high-pass puts them at +1.
                        z.Length = Order;
                        z.SetVal(-1);
                        break;
                    case TFilterType.ftBandPass:
                        // Digital band-pass fills the first Order entries with +1 and the last
                        // Order with -1.
                        z.Length = Order << 1;
                        z.SetVal(1);
                        z.SetVal(-1, Order, Order);
                        break;
                    case TFilterType.ftHighPass:
                        z.Length = Order;
                        z.SetVal(1);
                        break;
                    case TFilterType.ftBandStop:
                        // Band-stop entries start at 2·atan(Wc/4), the digital angle that a
                        // bilinear transform at sample rate 2 gives Wc; the Complex toggle with
                        // Conj runs before Expj turns the stored angles into unit-circle points.
                        z.Length = Order << 1;
                        z.SetVal((float)(2 * Math387.ArcTan2(Wc, 4)));
                        z.Complex = true;
                        z.Conj();
                        z.Complex = false;
                        z.Expj();
                        break;
                }
            }
        }

        /// <summary>
        /// Evaluates the digital filter's gain with LinearSystems.ComputeGain at a point chosen by
        /// band type: z = 1 for low-pass and band-stop, z = -1 for high-pass, and e^(jπ·f) at the
        /// unwarped centre frequency f for band-pass. Any other type raises.
        /// </summary>
        internal static float ComputeGain(TVec z, TVec p, TFilterType FilterType, float WC)
        {
            float result;
            result = 0;
            switch (FilterType)
            {
                case TFilterType.ftHighPass:
                    result = LinearSystems.ComputeGain(z, p, -1);
                    break;
                case TFilterType.ftBandPass:
                    result = LinearSystems.ComputeGain(z, p, Math387.Expj((float)(Math387.PI * LinearSystems.BilinearUnwarp(WC, 2f))));
                    break;
                case TFilterType.ftLowPass:
                case TFilterType.ftBandStop:
                    result = LinearSystems.ComputeGain(z, p, 1);
                    break;
                default:
                    Math387.ERaise("FilterType not suported!");
                    break;
            }
            return result;
        }

        #region Butter

        /// <summary>
        /// Designs a Butterworth filter as zeros z, poles p and gain k, and returns the Wc that
        /// LowPassBase1 computed for the chosen path. The three transform modes differ in where the
        /// band conversion happens: on a state-space model, on analog zeros and poles, or on
        /// digital zeros and poles after the bilinear step.
        /// </summary>
        public static float ButterFilter(int Order, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec z, TVec p, out float k, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float wc = default, BW = default, result;
            k = 0;
            switch (IirFrequencyTransform)
            {
                case TIirFrequencyTransform.ftStateSpaceAnalog:
                    float k_in;
                    TMtx A = null;
                    TVec B = null, C = null;
                    MtxVec.CreateIt(out A);
                    MtxVec.CreateIt(out B, out C);
                    try
                    {
                        // State-space path: builds A, B, C and d with the state-space overload,
                        // converts them to zero-pole form, then replaces the computed zeros with
                        // the closed-form set from ExactIirZeros at the returned Wc.
                        wc = ButterFilter(Order, CutoffFreq, FilterType, Analog, A, B, C, out k_in);
                        LinearSystems.StateSpaceToZeroPole(z, p, out k, A, B, C, k_in); // достаем zp из stsp
                        ExactIirZeros(Order, wc, FilterType, Analog, z);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref A);
                        MtxVec.FreeIt(ref B, ref C);
                    }
                    break;
                case TIirFrequencyTransform.ftZeroPoleAnalog: // Analog zero-pole
                    // Analog zero-pole path: the unit prototype is moved to Wc (and BW for bands)
                    // with the s-domain transforms, then mapped to z by the bilinear transform at
                    // sample rate 2 for digital designs.
                    LowPassBase1(ref BW, ref wc, CutoffFreq, FilterType, Analog);
                    ButterAnalog(Order, z, p, out k);
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpass(z, p, ref k, wc);
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandpass(z, p, ref k, wc, BW);

                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpass(z, p, ref k, wc);
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandstop(z, p, ref k, wc, BW);
                            break;
                    }
                    if (!Analog) LinearSystems.Bilinear(z, p, ref k, 2, true); // только если Analog=false
                    break;
                case TIirFrequencyTransform.ftZeroPoleDiscrete: // Discrete zero-pole
                    // Discrete path: the cutoffs are passed as analog so LowPassBase1 does not
                    // prewarp them. The prototype is made digital first, and the z-domain
                    // transforms receive BilinearUnwarp(1, 2), the digital frequency of the
                    // prototype's unit cutoff at sample rate 2.
                    LowPassBase1(ref BW, ref wc, CutoffFreq, FilterType, true);
                    ButterAnalog(Order, z, p, out k);
                    LinearSystems.Bilinear(z, p, ref k, 2, true); // Прототип в дискретную zero-pole фортму
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpassZ(z, p, ref k, wc, LinearSystems.BilinearUnwarp(1, 2)); // Трансформация в новую дискретную zero-pole
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandPassZ(z, p, ref k, wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpassZ(z, p, ref k, wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandStopZ(z, p, ref k, wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                    }
                    break;
            }
            // Every path reports Wc; on the state-space path it is the value returned by that
            // overload.
            result = wc;
            return result;
        }

        /// <summary>
        /// Transfer-function form: designs through the zero-pole overload, expands with
        /// ZeroPoleToTransferFun, and keeps only the real parts of the coefficients in num and den.
        /// </summary>
        public static float ButterFilter(int Order, [In] float[] CutoffFreq,
            TFilterType FilterType, bool Analog, TVec num, TVec den, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, k_in;
            TVec V1 = null, V2 = null, p0 = null, z0 = null;
            MtxVec.CreateIt(out V1, out V2, out p0, out z0);
            try
            {
                result = ButterFilter(Order, CutoffFreq, FilterType, Analog, p0, z0, out k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToTransferFun(num, den, p0, z0, k_in); // zeropole to transfer function
                // RealPart writes the real parts into temporaries, which are copied back so num
                // and den end up real.
                V1.RealPart(num); V2.RealPart(den); // Restore only the real part.
                num.Copy(V1); den.Copy(V2);
            }
            finally
            {
                MtxVec.FreeIt(ref V1, ref V2, ref p0, ref z0);
            }
            return result;
        }

        /// <summary>
        /// Second-order-section form, built from the zero-pole design with ZeroPoleToSOS.
        /// </summary>
        public static float ButterFilter(int Order, [In] float[] CutoffFreq,
            TFilterType FilterType, bool Analog, TVec sos, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, k_in;
            TVec pol = null, zer = null;
            MtxVec.CreateIt(out pol, out zer);
            try
            {
                result = ButterFilter(Order, CutoffFreq, FilterType, Analog, pol, zer, out k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToSOS(sos, pol, zer, k_in);
            }
            finally
            {
                MtxVec.FreeIt(ref pol, ref zer);
            }
            return result;
        }

        /// <summary>
        /// State-space form: the unit prototype is converted to A, B, C and d, then moved to Wc
        /// (and BW) by state-space band transforms and, for digital designs, passed through a
        /// bilinear step at sample rate 2. Returns Wc.
        /// </summary>
        public static float ButterFilter(int Order, [In] float[] CutoffFreq, TFilterType FilterType,
            bool Analog, TMtx A, TVec B, TVec C, out float d)
        {
            TVec p_in = null, z_in = null;
            float BW = default, wc = default, k_in, result;
            MtxVec.CreateIt(out p_in, out z_in);
            try
            {
                LowPassBase1(ref BW, ref wc, CutoffFreq, FilterType, Analog);
                ButterAnalog(Order, p_in, z_in, out k_in);
                LinearSystems.ZeroPoleToStateSpace(A, B, C, out d, p_in, z_in, k_in);

                switch (FilterType)
                {
                    /* transform to new domain */
                    case TFilterType.ftLowPass:
                        LinearSystems.LowpassToLowpass(A, B, C, ref d, wc);
                        break;
                    case TFilterType.ftBandPass:
                        LinearSystems.LowpassToBandpass(A, B, C, ref d, wc, BW);
                        break;
                    case TFilterType.ftHighPass:
                        LinearSystems.LowpassToHighpass(A, B, C, ref d, wc);
                        break;
                    case TFilterType.ftBandStop:
                        LinearSystems.LowpassToBandstop(A, B, C, ref d, wc, BW);
                        break;
                }
                if (!Analog) LinearSystems.Bilinear(A, B, C, ref d, 2f); // для DGT, only in [Analog=false]
                result = wc;
            }
            finally
            {
                MtxVec.FreeIt(ref p_in, ref z_in);
            }
            return result;
        }

        #endregion

        #region ChebyshevI

        public static float ChebyshevIFilter(int Order, float PassRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec num, TVec den, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, k_in;
            TVec V1 = null, V2 = null, p0 = null, z0 = null;
            MtxVec.CreateIt(out V1, out V2, out p0, out z0);
            try
            {
                result = ChebyshevIFilter(Order, PassRipple, CutoffFreq, FilterType, Analog, p0, z0, out k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToTransferFun(num, den, p0, z0, k_in);
                V1.RealPart(num);
                V2.RealPart(den);
                num.Copy(V1);
                den.Copy(V2);
            }
            finally
            {
                MtxVec.FreeIt(ref V1, ref V2, ref p0, ref z0);
            }
            return result;
        }

        public static float ChebyshevIFilter(int Order, float PassRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec sos, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, k_in;
            TVec pol = null, zer = null;
            MtxVec.CreateIt(out pol, out zer);
            try
            {
                result = ChebyshevIFilter(Order, PassRipple, CutoffFreq, FilterType, Analog, pol, zer, out k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToSOS(sos, pol, zer, k_in);
            }
            finally
            {
                MtxVec.FreeIt(ref pol, ref zer);
            }
            return result;
        }

        public static float ChebyshevIFilter(int Order, float PassRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec z, TVec p, out float k, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, BW = default, Wc = default;
            k = 0;
            switch (IirFrequencyTransform)
            {
                case TIirFrequencyTransform.ftStateSpaceAnalog:
                    float k_in;
                    TMtx A = null;
                    TVec B = null, C = null;
                    MtxVec.CreateIt(out A);
                    MtxVec.CreateIt(out B, out C);
                    try
                    {
                        Wc = ChebyshevIFilter(Order, PassRipple, CutoffFreq, FilterType, Analog, A, B, C, out k_in);
                        LinearSystems.StateSpaceToZeroPole(z, p, out k, A, B, C, k_in); // достаем zp из stsp
                        ExactIirZeros(Order, Wc, FilterType, Analog, z);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref A);
                        MtxVec.FreeIt(ref B, ref C);
                    }
                    break;
                case TIirFrequencyTransform.ftZeroPoleAnalog: // zero-pole analog
                    LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, Analog);
                    ChebyshevIAnalog(Order, PassRipple, z, p, out k);
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpass(z, p, ref k, Wc);
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandpass(z, p, ref k, Wc, BW);
                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpass(z, p, ref k, Wc);
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandstop(z, p, ref k, Wc, BW);
                            break;
                    }
                    if (!Analog)
                    {
                        LinearSystems.Bilinear(z, p, ref k, 2, true);
                        // After the bilinear step, a digital band-stop has k reset to 1/gain at z
                        // = 1, which makes its DC response one.
                        if (FilterType == TFilterType.ftBandStop) k = (float)(1 / ComputeGain(z, p, FilterType, Wc));
                    }

                    break;
                case TIirFrequencyTransform.ftZeroPoleDiscrete: // zero-pole digital
                    // The discrete path produces only digital filters, so an analog request
                    // raises.
                    if (Analog) Math387.ERaise("Analog not supported with ftZeroPoleDiscrete");
                    LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, true);
                    ChebyshevIAnalog(Order, PassRipple, z, p, out k);
                    LinearSystems.Bilinear(z, p, ref k, 2, true);
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpassZ(z, p, ref k, Wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandPassZ(z, p, ref k, Wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpassZ(z, p, ref k, Wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandStopZ(z, p, ref k, Wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                    }

                    break;
            }
            result = Wc;
            return result;
        }

        public static float ChebyshevIFilter(int Order, float PassRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TMtx A, TVec B, TVec C, out float d)
        {
            float result;
            if (Order > MaxIirOrder) Math387.ERaise("Order > MaxIirOrder");
            float BW = default, Wc = default;
            float k_out;
            TVec p_in = null, z_in = null;
            MtxVec.CreateIt(out p_in, out z_in);
            try
            {
                LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, Analog);
                ChebyshevIAnalog(Order, PassRipple, p_in, z_in, out k_out);
                LinearSystems.ZeroPoleToStateSpace(A, B, C, out d, p_in, z_in, k_out);
                switch (FilterType)
                {
                    case TFilterType.ftLowPass:
                        LinearSystems.LowpassToLowpass(A, B, C, ref d, Wc);
                        break;
                    case TFilterType.ftBandPass:
                        LinearSystems.LowpassToBandpass(A, B, C, ref d, Wc, BW);
                        break;
                    case TFilterType.ftHighPass:
                        LinearSystems.LowpassToHighpass(A, B, C, ref d, Wc);
                        break;
                    case TFilterType.ftBandStop:
                        LinearSystems.LowpassToBandstop(A, B, C, ref d, Wc, BW);
                        break;
                }
                if (!Analog) LinearSystems.Bilinear(A, B, C, ref d, 2f); // DGT transform
                result = Wc;
            }
            finally
            {
                MtxVec.FreeIt(ref p_in, ref z_in);
            }
            return result;
        }

        #endregion

        #region ChebyshevII

        /// <summary>
        /// Zero-pole Chebyshev type II design. The state-space path does not call ExactIirZeros and
        /// keeps the zeros from StateSpaceToZeroPole, since the type II prototype has finite zeros
        /// outside the closed-form set.
        /// </summary>
        public static float ChebyshevIIFilter(int Order, float StopRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec z, TVec p, out float k, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result = 0, BW = default, Wc = default;
            k = 0;

            switch (IirFrequencyTransform)
            {
                case TIirFrequencyTransform.ftStateSpaceAnalog:
                    float k_in;
                    TMtx A = null;
                    TVec B = null, C = null;
                    MtxVec.CreateIt(out A);
                    MtxVec.CreateIt(out B, out C);
                    try
                    {
                        result = ChebyshevIIFilter(Order, StopRipple, CutoffFreq, FilterType, Analog, A, B, C, out k_in);
                        LinearSystems.StateSpaceToZeroPole(z, p, out k, A, B, C, k_in);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref A);
                        MtxVec.FreeIt(ref B, ref C);
                    }
                    break;
                case TIirFrequencyTransform.ftZeroPoleAnalog:
                    TVec denominator = null;
                    MtxVec.CreateIt(out denominator);
                    try
                    {
                        // Same analog zero-pole sequence as the other designs; result is set to Wc
                        // inside this path.
                        LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, Analog);
                        ChebyshevIIAnalog(Order, StopRipple, z, p, out k);
                        switch (FilterType)
                        {
                            case TFilterType.ftLowPass:
                                LinearSystems.LowpassToLowpass(z, p, ref k, Wc);
                                break;
                            case TFilterType.ftBandPass:
                                LinearSystems.LowpassToBandpass(z, p, ref k, Wc, BW);
                                break;
                            case TFilterType.ftHighPass:
                                LinearSystems.LowpassToHighpass(z, p, ref k, Wc);
                                break;
                            case TFilterType.ftBandStop:
                                LinearSystems.LowpassToBandstop(z, p, ref k, Wc, BW);
                                break;
                        }
                        if (!Analog) LinearSystems.Bilinear(z, p, ref k, 2, true);
                        result = Wc;
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref denominator);
                    }
                    break;
                case TIirFrequencyTransform.ftZeroPoleDiscrete:
                    // The discrete path produces only digital filters, so an analog request
                    // raises.
                    if (Analog) Math387.ERaise("Analog not supported with ftZeroPoleDiscrete");
                    LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, true);
                    ChebyshevIIAnalog(Order, StopRipple, z, p, out k);
                    LinearSystems.Bilinear(z, p, ref k, 2, true);
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpassZ(z, p, ref k, Wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandPassZ(z, p, ref k, Wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpassZ(z, p, ref k, Wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandStopZ(z, p, ref k, Wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Transfer-function form of the type II design, reduced to real coefficients.
        /// </summary>
        public static float ChebyshevIIFilter(int Order, float StopRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec num, TVec den, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, k_in;
            TVec V1 = null, V2 = null, p0 = null, z0 = null;
            MtxVec.CreateIt(out V1, out V2, out p0, out z0);
            try
            {
                result = ChebyshevIIFilter(Order, StopRipple, CutoffFreq, FilterType, Analog, p0, z0, out k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToTransferFun(num, den, p0, z0, k_in);
                V1.RealPart(num);
                V2.RealPart(den);
                num.Copy(V1);
                den.Copy(V2);
            }
            finally
            {
                MtxVec.FreeIt(ref V1, ref V2, ref p0, ref z0);
            }
            return result;
        }

        /// <summary>
        /// Second-order-section form of the type II design.
        /// </summary>
        public static float ChebyshevIIFilter(int Order, float StopRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec sos, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, k_in;
            TVec pol = null, zer = null;
            MtxVec.CreateIt(out pol, out zer);
            try
            {
                result = ChebyshevIIFilter(Order, StopRipple, CutoffFreq, FilterType, Analog, pol, zer, out k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToSOS(sos, pol, zer, k_in);
            }
            finally
            {
                MtxVec.FreeIt(ref pol, ref zer);
            }
            return result;
        }

        /// <summary>
        /// State-space type II design; raises for orders above MaxIirOrder or for three or more
        /// cutoffs.
        /// </summary>
        public static float ChebyshevIIFilter(int Order, float StopRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TMtx A, TVec B, TVec C, out float d)
        {
            float result;
            if (Order > MaxIirOrder) Math387.ERaise("Order > MaxIirOrder");
            if ((CutoffFreq?.Length ?? 0) - 1 > 1) Math387.ERaise("CutoffFreq.Length > 2");
            float BW = default, WC = default;
            float k_in;
            TVec p_out = null, z_out = null;
            MtxVec.CreateIt(out p_out, out z_out);
            try
            {
                LowPassBase1(ref BW, ref WC, CutoffFreq, FilterType, Analog);
                ChebyshevIIAnalog(Order, StopRipple, p_out, z_out, out k_in);
                LinearSystems.ZeroPoleToStateSpace(A, B, C, out d, p_out, z_out, k_in);
                switch (FilterType)
                {
                    case TFilterType.ftLowPass:
                        LinearSystems.LowpassToLowpass(A, B, C, ref d, WC);
                        break;
                    case TFilterType.ftBandPass:
                        LinearSystems.LowpassToBandpass(A, B, C, ref d, WC, BW);
                        break;
                    case TFilterType.ftHighPass:
                        LinearSystems.LowpassToHighpass(A, B, C, ref d, WC);
                        break;
                    case TFilterType.ftBandStop:
                        LinearSystems.LowpassToBandstop(A, B, C, ref d, WC, BW);
                        break;
                }
                if (!Analog) LinearSystems.Bilinear(A, B, C, ref d, 2);
                result = WC;
            }
            finally
            {
                MtxVec.FreeIt(ref p_out, ref z_out);
            }
            return result;
        }

        #endregion

        #region Elliptic

        /// <summary>
        /// Zero-pole elliptic design. k is passed by reference and is overwritten on each of the
        /// three listed paths; the state-space path keeps the converted zeros as they are.
        /// </summary>
        public static float EllipticFilter(int Order, float PassRipple, float StopRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec z, TVec p, ref float k, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result = 0, BW = default, Wc = default;
            switch (IirFrequencyTransform)
            {
                case TIirFrequencyTransform.ftStateSpaceAnalog:
                    float k_in;
                    TMtx A = null;
                    TVec B = null, C = null;
                    MtxVec.CreateIt(out A);
                    MtxVec.CreateIt(out B, out C);
                    try
                    {
                        result = EllipticFilter(Order, PassRipple, StopRipple, CutoffFreq, FilterType, Analog, A, B, C, out k_in);
                        LinearSystems.StateSpaceToZeroPole(z, p, out k, A, B, C, k_in);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref A);
                        MtxVec.FreeIt(ref B, ref C);
                    }
                    break;
                case TIirFrequencyTransform.ftZeroPoleAnalog:
                    LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, Analog);
                    EllipticAnalog(Order, PassRipple, StopRipple, z, p, out k);
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpass(z, p, ref k, Wc);
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandpass(z, p, ref k, Wc, BW);
                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpass(z, p, ref k, Wc);
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandstop(z, p, ref k, Wc, BW);
                            break;
                    }
                    if (!Analog)
                    {
                        LinearSystems.Bilinear(z, p, ref k, 2, true);
                        // As for type I, a digital band-stop has k reset to 1/gain at z = 1.
                        if (FilterType == TFilterType.ftBandStop) k = (float)(1 / ComputeGain(z, p, FilterType, Wc));
                    }
                    result = Wc;
                    break;
                case TIirFrequencyTransform.ftZeroPoleDiscrete:
                    // The discrete path produces only digital filters, so an analog request
                    // raises.
                    if (Analog) Math387.ERaise("Analog not supported with ftZeroPoleDiscrete");
                    LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, true);
                    EllipticAnalog(Order, PassRipple, StopRipple, z, p, out k);
                    LinearSystems.Bilinear(z, p, ref k, 2, true);
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpassZ(z, p, ref k, Wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandPassZ(z, p, ref k, Wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpassZ(z, p, ref k, Wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandStopZ(z, p, ref k, Wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Transfer-function form of the elliptic design; k_in is initialised because the zero-pole
        /// overload takes it by reference.
        /// </summary>
        public static float EllipticFilter(int Order, float PassRipple, float StopRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec num, TVec den, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, k_in = 0;
            TVec V1 = null, V2 = null, p0 = null, z0 = null;
            MtxVec.CreateIt(out V1, out V2, out p0, out z0);
            try
            {
                result = EllipticFilter(Order, PassRipple, StopRipple, CutoffFreq, FilterType, Analog, p0, z0, ref k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToTransferFun(num, den, p0, z0, k_in);
                V1.RealPart(num); V2.RealPart(den);
                num.Copy(V1); den.Copy(V2);
            }
            finally
            {
                MtxVec.FreeIt(ref V1, ref V2, ref p0, ref z0);
            }
            return result;
        }

        /// <summary>
        /// Second-order-section form of the elliptic design, with k_in initialised for the
        /// by-reference call.
        /// </summary>
        public static float EllipticFilter(int Order, float PassRipple, float StopRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec sos, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, k_in = 0;
            TVec pol = null, zer = null;
            MtxVec.CreateIt(out pol, out zer);
            try
            {
                result = EllipticFilter(Order, PassRipple, StopRipple, CutoffFreq, FilterType, Analog, pol, zer, ref k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToSOS(sos, pol, zer, k_in);
            }
            finally
            {
                MtxVec.FreeIt(ref pol, ref zer);
            }
            return result;
        }

        /// <summary>
        /// State-space elliptic design; raises for orders above MaxIirOrder or for three or more
        /// cutoffs.
        /// </summary>
        public static float EllipticFilter(int Order, float PassRipple, float StopRipple, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TMtx A, TVec B, TVec C, out float d)
        {
            float result;
            if (Order > MaxIirOrder) Math387.ERaise("Order > MaxIirOrder");
            if ((CutoffFreq?.Length ?? 0) - 1 > 1) Math387.ERaise("CutoffFreq.Length > 2");
            float BW = default, WC = default;
            float k_in;
            TVec p_out = null, z_out = null;
            MtxVec.CreateIt(out p_out, out z_out);
            try
            {
                LowPassBase1(ref BW, ref WC, CutoffFreq, FilterType, Analog);
                EllipticAnalog(Order, PassRipple, StopRipple, p_out, z_out, out k_in);
                LinearSystems.ZeroPoleToStateSpace(A, B, C, out d, p_out, z_out, k_in);

                switch (FilterType)
                {
                    case TFilterType.ftLowPass:
                        LinearSystems.LowpassToLowpass(A, B, C, ref d, WC);
                        break;
                    case TFilterType.ftBandPass:
                        LinearSystems.LowpassToBandpass(A, B, C, ref d, WC, BW);
                        break;
                    case TFilterType.ftHighPass:
                        LinearSystems.LowpassToHighpass(A, B, C, ref d, WC);
                        break;
                    case TFilterType.ftBandStop:
                        LinearSystems.LowpassToBandstop(A, B, C, ref d, WC, BW);
                        break;
                }
                if (!Analog) LinearSystems.Bilinear(A, B, C, ref d, 2);
                result = WC;
            }
            finally
            {
                MtxVec.FreeIt(ref p_out, ref z_out);
            }
            return result;
        }
        #endregion

        #region Bessel

        /// <summary>
        /// Zero-pole Bessel design with the same three transform paths; the state-space path
        /// replaces the zeros with ExactIirZeros as ButterFilter does, and k is passed by
        /// reference.
        /// </summary>
        public static float BesselFilter(int Order, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec z, TVec p, ref float k, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result, BW = default, Wc = default;
            switch (IirFrequencyTransform)
            {
                case TIirFrequencyTransform.ftStateSpaceAnalog:
                    float k_in;
                    TMtx A = null;
                    TVec B = null, C = null;
                    MtxVec.CreateIt(out A);
                    MtxVec.CreateIt(out B, out C);
                    try
                    {
                        Wc = BesselFilter(Order, CutoffFreq, FilterType, Analog, A, B, C, out k_in);
                        LinearSystems.StateSpaceToZeroPole(z, p, out k, A, B, C, k_in); // StSp -> Z/p
                        ExactIirZeros(Order, Wc, FilterType, Analog, z);
                    }
                    finally
                    {
                        MtxVec.FreeIt(ref A);
                        MtxVec.FreeIt(ref B, ref C);
                    }
                    break;
                case TIirFrequencyTransform.ftZeroPoleAnalog:
                    LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, Analog);
                    BesselAnalog(Order, z, p, out k);
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpass(z, p, ref k, Wc);
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandpass(z, p, ref k, Wc, BW);
                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpass(z, p, ref k, Wc);
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandstop(z, p, ref k, Wc, BW);
                            break;
                    }
                    if (!Analog) LinearSystems.Bilinear(z, p, ref k, 2, true);
                    break;
                case TIirFrequencyTransform.ftZeroPoleDiscrete:
                    LowPassBase1(ref BW, ref Wc, CutoffFreq, FilterType, true);
                    BesselAnalog(Order, z, p, out k);
                    LinearSystems.Bilinear(z, p, ref k, 2, true);
                    switch (FilterType)
                    {
                        case TFilterType.ftLowPass:
                            LinearSystems.LowpassToLowpassZ(z, p, ref k, Wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandPass:
                            LinearSystems.LowpassToBandPassZ(z, p, ref k, Wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftHighPass:
                            LinearSystems.LowpassToHighpassZ(z, p, ref k, Wc, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                        case TFilterType.ftBandStop:
                            LinearSystems.LowpassToBandStopZ(z, p, ref k, Wc, BW, LinearSystems.BilinearUnwarp(1, 2));
                            break;
                    }
                    break;
            }
            result = Wc;
            return result;
        }

        /// <summary>
        /// Transfer-function form of the Bessel design, reduced to real coefficients.
        /// </summary>
        public static float BesselFilter(int Order, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TVec num, TVec den, TIirFrequencyTransform IirFrequencyTransform = TIirFrequencyTransform.ftStateSpaceAnalog)
        {
            float result;
            TVec V1 = null, V2 = null, p0 = null, z0 = null;
            MtxVec.CreateIt(out V1, out V2, out p0, out z0);
            float k_in = 0;
            try
            {
                result = BesselFilter(Order, CutoffFreq, FilterType, Analog, p0, z0, ref k_in, IirFrequencyTransform);
                LinearSystems.ZeroPoleToTransferFun(num, den, p0, z0, k_in);
                V1.RealPart(num); V2.RealPart(den); // Restore only the real part.
                num.Copy(V1); den.Copy(V2);
            }
            finally
            {
                MtxVec.FreeIt(ref V1, ref V2, ref p0, ref z0);
            }
            return result;
        }

        /// <summary>
        /// State-space Bessel design: prototype to A, B, C and d, band transform at WC and BW, then
        /// a bilinear step at sample rate 2 for digital designs.
        /// </summary>
        public static float BesselFilter(int Order, [In] float[] CutoffFreq, TFilterType FilterType, bool Analog, TMtx A, TVec B, TVec C, out float d)
        {
            float result;
            TVec p_out = null, z_out = null;
            MtxVec.CreateIt(out p_out, out z_out);
            float k_in, BW = default, WC = default;
            try
            {
                LowPassBase1(ref BW, ref WC, CutoffFreq, FilterType, Analog);
                BesselAnalog(Order, p_out, z_out, out k_in);
                LinearSystems.ZeroPoleToStateSpace(A, B, C, out d, p_out, z_out, k_in);
                switch (FilterType)
                {
                    /* transform to new domain */
                    case TFilterType.ftLowPass:
                        LinearSystems.LowpassToLowpass(A, B, C, ref d, WC);
                        break;
                    case TFilterType.ftBandPass:
                        LinearSystems.LowpassToBandpass(A, B, C, ref d, WC, BW);
                        break;
                    case TFilterType.ftHighPass:
                        LinearSystems.LowpassToHighpass(A, B, C, ref d, WC);
                        break;
                    case TFilterType.ftBandStop:
                        LinearSystems.LowpassToBandstop(A, B, C, ref d, WC, BW);
                        break;
                }
                if (!Analog) LinearSystems.Bilinear(A, B, C, ref d, 2f); // for DGT
                result = WC;
            }
            finally
            {
                MtxVec.FreeIt(ref p_out, ref z_out);
            }
            return result;
        }
        #endregion
    }
}
