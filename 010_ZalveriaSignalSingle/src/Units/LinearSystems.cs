/*
 * Converts linear time-invariant systems among zero-pole-gain, state-space, transfer-function and
 * second-order-section forms. It maps analog lowpass prototypes to lowpass, highpass, bandpass and
 * bandstop designs in both the s and z planes, and discretizes with the bilinear and matched-z
 * transforms. Most public routines overwrite their TVec and TMtx arguments in place, and create
 * their scratch objects with MtxVec.CreateIt and release them with MtxVec.FreeIt in a finally
 * block. The z-plane band transformations build a first- or second-order rational mapping and pass
 * it to one of the two RationalSubstitution overloads, and the zero-pole variants then reset the
 * gain with ComputeGain at a reference point. StateSpaceToZeroPole takes poles from eigenvalues
 * and zeros from LTIZeros, which runs LTIZeros2 on jagged-array copies; LTIZeros2 reduces the
 * system with RDUCE, which is built from the Householder helpers HOUSH, TR1, TR2 and PIVOT.
 */
#pragma warning disable 1717,219,162,168,164
using System;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
namespace Zalveria.Signal.Single.Units
{
    using Math = global::System.Math;

    /// <summary>Linear system construction and conversion
    /// </summary>
    /// <remarks>
    /// This unit provides several math routines that are commonly used in the development of signal processing systems.
    ///  These
    /// routines include z-p-k system descriptions, state-space system descriptions, transfer functions, filter transformations, system conversions,
    /// frequency warping, etc.
    /// </remarks>
    public sealed class LinearSystems
    {
    /// <summary>
    /// Scratch vectors for kk, passed by reference so that both kk calls in
    /// RationalSubstitution(num, den, Nz, Dz) reuse the same four allocations.
    /// </summary>
    internal struct SubstitutionBuffers
    {
      /// <summary>
      /// bz accumulates the substituted polynomial, pln and pld hold the running powers of Nz1 and
      /// Dz1, and a is the temporary used as convolution input and as each scaled term.
      /// </summary>
      public TVec bz, pln, pld, a;
    }

    /// <summary>
    /// Maps a normalized digital frequency to the analog axis as 2*FS*tan(pi*Freq/2); for example
    /// Freq = 0.5 with FS = 2 gives 4*tan(pi/4) = 4.
    /// </summary>
    public static float BilinearPrewarp(float Freq, [DefaultParameterValue(2f)] float FS/* = 2*/)
    {
            float result = 0;
      result = (float)(2 * FS * Math387.Tan((float)(Math387.PI * Freq / 2)));
      return result;
    }

    /// <summary>
    /// Inverse of BilinearPrewarp for the same FS: 2/pi*atan(Freq/(2*FS)), so Freq = 4 with FS = 2
    /// gives (2/pi)*atan(1) = 0.5, the input of the prewarp example.
    /// </summary>
    public static float BilinearUnwarp(float Freq, [DefaultParameterValue(2f)] float FS/* = 2*/)
    {
            float result = 0;
      result = (float)(2 / Math387.PI * Borland.Delphi.Units.System.ArcTan(Freq / (2d * FS)));
      return result;
    }

    /// <summary>
    /// Builds a cascade realization: an optional first- or second-order head section, then one
    /// second-order block per zero pair, then one per leftover pole pair. Each block feeds on the
    /// output of everything before it. z.Length must not exceed p.Length, and both z and p are
    /// sorted and made complex in place.
    /// </summary>
    public static void ZeroPoleToStateSpace(TMtx A, TVec B, TVec C, out float D, TVec z, TVec p, float k)
    {
    
      if (z.Length > p.Length) throw new Exception("Z.Lenght > P.Length");
      int ppairptr, pzero, pidx;
      int i;
      float d;
      float SqrtK;
      TMtx Eye = null; 
  
      TVec Numpol, Respol, Dummy, Reszer, auxz;
      MtxVec.CreateIt(out Numpol, out Respol);
      MtxVec.CreateIt(out Dummy, out Reszer, out auxz);
      MtxVec.CreateIt(out Eye);
  
      try
      {
        // The counts are taken before sorting and are then decremented as roots are consumed, so
        // the later loops only see the roots not used by the head section.
        int npolos = p.Length;
        int nzeros = z.Length;
        // The sort tolerance grows with count and norm: for 4 poles with NormL2 = 2 it is
        // (4*2*100+1)*1.192093e-07, about 9.55e-05. The pair loops below rely on the sort leaving
        // each pair at indices i and i+1.
        SignalUtils.SortConj(p, (float)(((Double)npolos * (Double)p.NormL2() * 100 + 1) * 1.192093e-07));
        SignalUtils.SortConj(z, (float)(((Double)nzeros * (Double)z.NormL2() * 100 + 1) * 1.192093e-07));
 
        // A starts at zero, so any entry that no section writes stays zero; B and C take one entry
        // per state.
        A.Size(p.Length, p.Length, false, false);
        A.SetZero();

        B.Length = p.Length;
	      C.Length = p.Length;

        // The code below reads CValues unconditionally, so real inputs are widened to complex here
        // first.
        z.ExtendToComplex(true);
        p.ExtendToComplex(true);

        // pidx offsets the loop index i to the state index of the current pair, pzero counts the
        // states already placed (the columns that feed the next block), and D is the feedthrough
        // of the cascade built so far.
        pidx = 0; pzero = 0; D = 1;
        
		    //Caso polos y zeros impares
        if (((npolos & 1) != 0) && ((nzeros & 1) != 0))
        {
          // siempre se toma el ultimo polo y el ultimo cero reales
          A.Values.set_Items(0, 0, p.CValues.get_Items(npolos - 1).Re);
          // Realizes (s - z)/(s - p) = 1 + (p - z)/(s - p) with a single state: x' = p*x + u and y
          // = (p - z)*x + u, hence B = 1, C = p - z and D = 1.
          B.Values.set_Items(0, 1);
          C.Values.set_Items(0, (float)(p.CValues.get_Items(npolos - 1).Re - z.CValues.get_Items(nzeros - 1).Re));
          D = 1;
          // One pole and one zero are consumed; pidx = 1 shifts every later pair one state down,
          // and pzero = 1 marks that one state already exists.
          npolos--;
          nzeros--;
          pzero = 1;
          pidx = 1;
        }
        else if ((npolos & 1) != 0) //caso polos impares zeros pares
        {
          //siempre se toma el polo real
          A.Values.set_Items(0, 0, p.CValues.get_Items(npolos - 1).Re);
          // The lone pole gives 1/(s - p), which has no direct path, so D = 0.
          B.Values.set_Items(0, 1);
          C.Values.set_Items(0, 1);
          D = 0;
          npolos--;
          pidx = 1;
          pzero = 1;
        }
        else if ((nzeros & 1) != 0) //caso polos pares y zeros impares
        {
          // siempre se toma el zero real
          Numpol.Size(2, false);
          Numpol.Values.set_Items(0, 1);
          Numpol.Values.set_Items(1, -z.CValues.get_Items(nzeros - 1).Re);
          // Denominator from the last two poles: Respol receives [1, a1, a2] of (s - p1)(s - p2).
          Reszer.SetCplx(new TCplx[] { p.CValues.get_Items(npolos - 2), p.CValues.get_Items(npolos - 1) });
          Polynoms.PolyCoeff(Reszer, Dummy);
          Respol.RealPart(Dummy);  // aqui respol contiene los coeficientes del polinomio del denominador
          // SqrtK = sqrt(|p1|*|p2|) balances the companion block: A = [[-a1, -a2/SqrtK], [SqrtK,
          // 0]]. For poles -1 ± j, Respol = [1, 2, 2] and SqrtK = sqrt(2).
          auxz.Abs(Reszer);
          auxz.Product(out d);
          SqrtK = (float)Math.Sqrt(d);
          // A pole at the origin makes the product zero; using 1 then avoids dividing by zero
          // below.
          if (SqrtK == 0) SqrtK = 1;
          Eye.SetIt(2, 2, false, new float[] { -Respol.get_DefaultArray(1), -Respol.get_DefaultArray(2) / SqrtK, SqrtK, 0 });
          A.Copy(Eye, 0, 0, 0, 0, 2, 2, false);
          B.Values.set_Items(0, 1);
          B.Values.set_Items(1, 0);
          C.Values.set_Items(0, 1);
          // With B = [1, 0], the second state equals SqrtK*x1/s, so C = [1, -z/SqrtK] gives y = (s
          // - z)/(s^2 + a1*s + a2)*u.
          C.Values.set_Items(1, (float)(Numpol.get_DefaultArray(1) / SqrtK));
          nzeros--;
          npolos -= 2;
          pidx = 2;
          pzero = 2;
          D = 0;
        }
        
        // Each zero pair i, i+1 is matched with the pole pair of the same indices, giving (s^2 +
        // b1*s + b2)/(s^2 + a1*s + a2) = 1 + ((b1 - a1)*s + (b2 - a2))/(s^2 + a1*s + a2), a block
        // with feedthrough 1.
        i = 0;
        while (i < nzeros)
        {
          Reszer.SetCplx(new TCplx[] { z.CValues.get_Items(i), z.CValues.get_Items(i + 1) });
          Polynoms.PolyCoeff(Reszer, Dummy);
          Numpol.RealPart(Dummy); // aqui Numpol contiene el polinomio del 
          //numerador del par de ceros i:i+1
          Reszer.SetCplx(new TCplx[] { p.CValues.get_Items(i), p.CValues.get_Items(i + 1) });
          Polynoms.PolyCoeff(Reszer, Dummy);
          Respol.RealPart(Dummy);
          auxz.Abs(Reszer);
          auxz.Product(out d);
          SqrtK = (float)Math.Sqrt(d);
          if (SqrtK == 0) SqrtK = 1;
          Eye.SetIt(2, 2, false, new float[] { -Respol.get_DefaultArray(1), -Respol.get_DefaultArray(2) / SqrtK, SqrtK, 0 });
          // d is the feedthrough of this block, and it scales both the earlier outputs and the
          // cascade D.
          d = 1;
          ppairptr = pidx + i;
          // Copies the current output row C (its first pzero entries) into the new block's
          // first-state row of A. This makes the earlier cascade output the block's input, so it
          // must run before C is rescaled or extended below.
          A.CopyVec(C, 0, pzero, ppairptr, 0);
          A.SetZero(ppairptr + 1, 0, ppairptr + 1, pzero);
          // Places the balanced 2x2 companion block on the diagonal at the pair's state position.
          A.Copy(Eye, 0, 0, ppairptr, ppairptr, Eye.Rows, Eye.Cols, false);
          // The new output is d times the earlier output plus this block's strictly proper part;
          // with d = 1 the earlier C entries keep their values.
          C.Scale(d, 0, i + 1);
          // The C entries b1 - a1 and (b2 - a2)/SqrtK realize the strictly proper remainder, using
          // the same second-state scaling as in the head section.
          C.Values.set_Items(ppairptr, (float)(Numpol.get_DefaultArray(1) - Respol.get_DefaultArray(1)));
          C.Values.set_Items(ppairptr + 1, (float)((Numpol.get_DefaultArray(2) - Respol.get_DefaultArray(2)) / SqrtK));
          // The earlier feedthrough D enters the block's first state through B, together with the
          // state coupling written into A.
          B.Values.set_Items(ppairptr, D);
          B.Values.set_Items(ppairptr + 1, 0);
          // Once d is folded in, D is the direct gain of the cascade through this block.
          D = (float)(d * D);   
          i += 2;
          pzero += 2;
        }


        // Leftover pole pairs become blocks 1/(s^2 + a1*s + a2) with no feedthrough.
        while (i < npolos)
        {
          Reszer.SetCplx(new TCplx[] { p.CValues.get_Items(i), p.CValues.get_Items(i + 1) });
          Polynoms.PolyCoeff(Reszer, Dummy);
          Respol.RealPart(Dummy);
          auxz.Abs(Reszer);
          auxz.Product(out d);
          SqrtK = (float)Math.Sqrt(d);
          if (SqrtK == 0) SqrtK = 1;
          Eye.SetIt(2, 2, false, new float[] { -Respol.get_DefaultArray(1), -Respol.get_DefaultArray(2) / SqrtK, SqrtK, 0 });
          // d = 0 because a pole-only block has no direct path.
          d = 0;
          ppairptr = pidx + i;
          A.CopyVec(C, 0, pzero, ppairptr, 0);
          A.SetZero(pidx + i + 1, 0, ppairptr + 1, pzero);
          A.Copy(Eye, 0, 0, ppairptr, ppairptr, Eye.Rows, Eye.Cols, false);
          // Scaling by zero clears the earlier output entries, since after a pole-only block the
          // output depends only on its own states.
          C.Scale(d, 0, pzero);
          C.Values.set_Items(ppairptr, 0);
          // With C = [0, 1/SqrtK] the output is x2/SqrtK = x1/s = u/(s^2 + a1*s + a2).
          C.Values.set_Items(ppairptr + 1, (float)(1 / SqrtK));
          B.Values.set_Items(ppairptr, D);
          B.Values.set_Items(ppairptr + 1, 0);
          D = (float)(d * D);
          i += 2;
          pzero += 2;
        }
        
        // The overall gain k goes into C and D only; B stays as built, so the transfer function is
        // multiplied by exactly k.
        C.Scale(k);
        D = (float)(D * k);

      }
      finally
      {
        MtxVec.FreeIt(ref Eye);
        MtxVec.FreeIt(ref Numpol, ref Respol);
        MtxVec.FreeIt(ref Reszer, ref auxz, ref Dummy);
      }
    }
    
    /// <summary>
    /// Returns only k = D for an empty A and leaves z and p untouched. Otherwise p is filled with
    /// the eigenvalues of A, and z and k come from LTIZeros.
    /// </summary>
    public static void StateSpaceToZeroPole(TVec z, TVec p, out float k, TMtx A, TVec B, TVec C, float D)
    {
      
      if ((A.Rows * A.Cols) == 0) k = D; else
      {
        A.Eig(p, TMtxType.mtGeneral);
        LTIZeros(z, out k, A, B, C, D);
      }
    }

    
    /// <summary>
    /// Discretizes (a, b, c, d) in place with TS = 1/FS. For a = -1, b = c = 1, d = 0 and FS = 2 it
    /// yields a = 0.6, b = c ≈ 0.566 and d = 0.2. That gives 0.2 + 0.32/(z - 0.6) = 0.2*(z + 1)/(z
    /// - 0.6), the bilinear image of 1/(s + 1).
    /// </summary>
    public static void Bilinear(TMtx a, TVec b, TVec c, ref float d, [DefaultParameterValue(2f)] float FS/* = 2.0f*/)
    {
            float TS;
      TMtx Eye = null; TMtx auxA = null; TMtx auxB = null;
      TVec auxb, auxc;
      MtxVec.CreateIt(out Eye, out auxA, out auxB);
      MtxVec.CreateIt(out auxb, out auxc);
        try
        {
        TS = (float)(1/ FS );

        // Every later step uses the scaled matrix a' = a*TS/2, so this must come first.
        a.Scale((float)(TS/ 2.0f));

        Eye.Eye(a.Rows, a.Cols, a.Complex);

        // auxA = I + a' and auxB = I - a'; auxB is the matrix solved against in every LUSolve
        // below.
        auxA.Copy(Eye);
        auxA.Add(a);
        auxB.Copy(Eye);
        auxB.Sub(a);

        // The new a is (I - a')^-1 (I + a').
        auxB.LUSolve(auxA, a, TMtxType.mtGeneral, TMtxOperation.opNone);
      
        // The solves use the original b and c; these are overwritten only at the end, after d has
        // been updated with the original b.
        auxB.LUSolve(b, auxb, TMtxType.mtGeneral, TMtxOperation.opNone);
        auxB.LUSolve(c, auxc, TMtxType.mtGeneral, TMtxOperation.opTran);
        // The feedthrough gains c^T (I - a')^-1 b * TS/2; in the example this is 0.8*1*0.25 = 0.2.
        d += (float)(auxc.DotProd(b) * TS / 2.0f);
        // b and c each take a factor sqrt(TS) (TS/sqrt(TS) equals sqrt(TS)), which splits the TS
        // in their product evenly between them.
        auxc.Scale((float)Math.Sqrt((Double)TS));
        c.Copy(auxc);
        auxb.Scale((float)(TS / Math.Sqrt((Double)TS)));
        b.Copy(auxb);

        }
      finally
      {
        
        MtxVec.FreeIt(ref Eye, ref auxA, ref auxB);
        MtxVec.FreeIt(ref auxb, ref auxc);
      }

    }
    
    /// <summary>
    /// Bilinear transform (as defined in. Oppenheim and Ronald W Schafer <br/> <i>Discrete-Time Signal Processing, Prentice-Hall</i>).<br/>
    /// In order to get correct frequency mapping, it is necessary to prewarp the cut off frequencies.<br/>
    /// The optional parameter FS should be 2.0 for dummy prewarping and 2/TS for corrected prewarp.
    /// This parameter is normally provided by DSP functions.<br/>
    /// Since the bilinear transform always creates as many zeros as poles, it is possible, in order to
    /// cancel them, to add FS as zeros or poles if the filter is anticausal or causal respectively. The
    /// default should be TRUE.
    /// </summary>
    /// <param name="z">Normalized s-domain zeros that must be sorted. See Note 1.</param>
    /// <param name="p">Normalized s-domain poles that must be sorted and have at least as many items as z.
    /// See Note 2.</param>
    /// <param name="k">s-domain gain.</param>
    /// <param name="FS">FS or sampling rate.</param>
    /// <param name="AddZeros">Optional cancellation of extra ZERO</param>
    /// <remarks>
    /// Note 1: Since z already considers natural frequencies to be (BW)*z, then FS corrects the true gain (BW)*FS.
    /// <br/>
    /// Note 2: Large z vectors with complex values do not offer guaranteed accuracy for poles and zeros because of the restriction to
    /// the fact that z must be sorted. The Eig function does not consider the special but rather common case of
    /// similar matrices and in most cases does not order complex values. Since the accuracy of Eig's results depends
    /// on matrix norm (large coefs), the given results may be inaccurate for
    /// the sort function might give unordered vectors.<br/>
    /// It is convenient to say that
    /// it's very rare that accurate z-poles and zeros with large number of conjugate values are needed, but try to load
    /// little filter and make the default analysis of frequency response and zn poles. Remember: it's easier to calculate
    /// the coefficients of a huge filter than it is to get back their poles and zeros.
    /// </remarks>
    public static void Bilinear(TVec z, TVec p, ref float k, [DefaultParameterValue(2f)] float FS/* = 2.0f*/, [DefaultParameterValue(true)] bool AddZeros/* = True*/)
    {
      // Checks the precondition that there are no more zeros than poles before anything is
      // allocated or changed.
      int n; TVec auxNumerator, auxDenominator;
      if (z.Length > p.Length) throw new Exception("z.Length > p.Length");
      MtxVec.CreateIt(out auxNumerator, out auxDenominator);
      try
      {
      
      // From here on FS holds twice the sampling rate, the constant of s = 2*FS*(z - 1)/(z + 1).
      FS *= 2.0f;

      // Sign and then Offset turn each zero r into FS - r; the product gives prod(2FS - z_i), and
      // the pole product is formed the same way.
      auxNumerator.Copy(z);
      auxNumerator.Sign();
      auxNumerator.Offset(FS);
      auxNumerator.Product(out TCplx z1);
      auxDenominator.Copy(p);
      auxDenominator.Sign();
      auxDenominator.Offset(FS);
      auxDenominator.Product(out TCplx p1);
      // Only the real part of the ratio is applied to k.
      z1 = Math387.CDiv(z1, p1);
      k = k * z1.Re;

      // Each pole r maps to (1 + r/(2FS))/(1 - r/(2FS)); for r = -1 and a sampling rate of 2 this
      // is 0.75/1.25 = 0.6.
      p.Scale((float)(1.0 / FS));
      auxNumerator.Copy(p);
      auxDenominator.Copy(p);
      auxNumerator.Offset(1);
      auxDenominator.Sign();
      auxDenominator.Offset(1);
      p.Divide(auxNumerator, auxDenominator);

      // Zeros use the same mapping as poles.
      z.Scale((float)(1.0 / FS));
      auxNumerator.Copy(z);
      auxDenominator.Copy(z);
      auxNumerator.Offset(1);
      auxDenominator.Sign();
      auxDenominator.Offset(1);
      z.Divide(auxNumerator, auxDenominator);
      
      // Pads z up to the pole count with zeros at -1, the image of s at infinity; the value type
      // follows whether z is complex.
      if (AddZeros)
      {
        if (z.Complex)
        {
          n = z.Length;
          z.Resize(p.Length, false);
          z.SetVal(Math387.Cplx(-1.0f, 0), n, p.Length - n); 
        }
        else
        {
          n = z.Length;
          z.Resize(p.Length, false);
          z.SetVal(-1.0f, n, p.Length - n);
        }
      }

      }
      finally
      {
        MtxVec.FreeIt(ref auxNumerator, ref auxDenominator);
      }
    }

    /// <summary>
    /// Substitutes s -&gt; s/Freq: roots scale by Freq, and k gains Freq^(poles - zeros) so the
    /// response shape is kept, e.g. 1/(s + 1) with Freq = 10 becomes 10/(s + 10).
    /// </summary>
    public static void LowpassToLowpass(TVec z, TVec p, ref float k, float Freq)
    {
      p.Scale(Freq);
      z.Scale(Freq);
      k = (float)(k * Math387.Power(Freq, (float)(p.Length - z.Length)));
    }
    
    /// <summary>
    /// Substitutes s -&gt; Freq/s, so every root r becomes Freq/r; for one pole at -1 and Freq = 10
    /// the new pole is -10.
    /// </summary>
    public static void LowpassToHighpass(TVec z, TVec p, ref float k, float Freq)
    {
      p.Inv();
      p.Scale(Freq);
      z.Inv();
      z.Scale(Freq);
      p.Product(out TCplx p1);
      z.Product(out TCplx z1);
      // The gain uses the root products formed before z is padded, so zeros added below do not
      // enter it.
      k = (float)(k * Math.Abs(p1.Re / z1.Re) * 1.0 / Math387.Power(Freq, (float)(p.Length - z.Length)));
      // With no prototype zeros, the highpass gets one zero at the origin per pole.
      if (z.Length == 0)
      {
        z.Size(p.Length, false);
        z.SetZero();  
      }
      else if ((p.Length & 1) != 0)
      {
        // Otherwise, when the pole count is odd, z is resized to the pole count.
        z.Resize(p.Length, true);
      }
    }
    
    /// <summary>
    /// Substitutes s -&gt; (s^2 + W0^2)/(Bw*s) with W0 = CenterFreq, so each prototype factor (s -
    /// r) becomes (s^2 - Bw*r*s + W0^2)/(Bw*s). Every root therefore splits into two and the vector
    /// lengths double.
    /// </summary>
    public static void LowpassToBandpass(TVec z, TVec p, ref float k, float CenterFreq, float Bw)
    {
            int i, pdim, zdim;

            pdim = p.Length;
      // The first half of the doubled vector receives the '+' roots and the second half the '-'
      // roots, so index i and i + pdim come from the same prototype root.
      p.Resize(pdim << 1, true);
      for (i = 0; i <= pdim - 1; i += 1)
      {
        // The roots of s^2 - Bw*r*s + W0^2 are a*(1 ± sqrt(1 - (W0/a)^2)) with a = Bw*r/2. For r =
        // -1 and Bw = W0 = 1, a = -0.5 and the roots are -0.5 ∓ j0.866, the roots of s^2 + s + 1.
        TCplx a = Math387.CMul(0.5f * Bw, p.CValues.get_Items(i));
        TCplx b = Math387.CSqrt(Math387.CSub(1.0f, Math387.CSqr(Math387.CDiv(CenterFreq, a))));
        p.CValues.set_Items(i, Math387.CMul(a, Math387.CAdd(1.0f, b)));
        p.CValues.set_Items(i + pdim, Math387.CMul(a, Math387.CSub(1.0f, b)));
      };
      // Each factor contributes 1/(Bw*s), so the result has poles - zeros zeros at the origin and
      // gain Bw^(poles - zeros).
      if (z.Length > 0)
      {
        zdim = z.Length;
        z.Resize(zdim << 1, true);
        z.ExtendToComplex(true);
        for (i = 0; i <= zdim - 1; i += 1)
        {
          TCplx a = Math387.CMul(0.5f * Bw, z.CValues.get_Items(i));
          TCplx b = Math387.CSqrt(Math387.CSub(1.0f, Math387.CSqr(Math387.CDiv(CenterFreq, a))));
          z.CValues.set_Items(i, Math387.CMul(a, Math387.CAdd(1.0f, b)));
          z.CValues.set_Items(i + zdim, Math387.CMul(a, Math387.CSub(1.0f, b)));
        };
        // When half the doubled pole count is odd, z gets one more entry.
        if (((p.Length / 2) & 1) != 0)
        {
          z.Resize((zdim << 1) + 1, true);
        }

        k = (float)(k * Math387.Power(Bw, (float)(p.Length - z.Length)));
      }
      else {
        // With no prototype zeros, every pole leaves one zero at the origin and the gain grows by
        // Bw^pdim.
        z.Size(pdim, false);
        z.SetZero();
        
        k = (float)(k * Math387.Power(Bw, (float)pdim));
      }
    }
    
    /// <summary>
    /// Substitutes s -&gt; Bw*s/(s^2 + W0^2). A prototype root r then gives roots of s^2 - (Bw/r)*s
    /// + W0^2, with a = Bw/(2r) in the same split formula as the bandpass version.
    /// </summary>
    public static void LowpassToBandstop(TVec z, TVec p, ref float k, float CenterFreq, float Bw)
    {
            int i, pdim, zdim;

            pdim = p.Length;
      p.Resize(pdim << 1, true);
      for (i = 0; i <= (p.Length / 2) - 1; i += 1)
      {
        // Division instead of multiplication is the only change from the bandpass root formula.
        TCplx a = Math387.CDiv(0.5f * Bw, p.CValues.get_Items(i));
        TCplx b = Math387.CSqrt(Math387.CSub(1.0f, Math387.CSqr(Math387.CDiv(CenterFreq, a))));
        p.CValues.set_Items(i, Math387.CMul(a, Math387.CAdd(1.0f, b)));
        p.CValues.set_Items(i + pdim, Math387.CMul(a, Math387.CSub(1.0f, b)));
      };
      // Prototype zeros split into pairs just like poles.
      if (z.Length > 0)
      {
        zdim = z.Length;
        z.Resize(zdim << 1, true);
        z.ExtendToComplex(true);
        for (i = 0; i <= zdim - 1; i += 1)
        {
          TCplx a = Math387.CDiv(0.5f * Bw, z.CValues.get_Items(i));
          TCplx b = Math387.CSqrt(Math387.CSub(1.0f, Math387.CSqr(Math387.CDiv(CenterFreq, a))));
          z.CValues.set_Items(i, Math387.CMul(a, Math387.CAdd(1.0f, b)));
          z.CValues.set_Items(i + zdim, Math387.CMul(a, Math387.CSub(1.0f, b)));
        };
        // When half the pole count is odd, z is resized to the pole count and its last two entries
        // become the notch pair ±j*CenterFreq.
        if (((p.Length / 2) & 1) != 0)
        {
          z.Resize(p.Length, false);
          z.CValues.set_Items(z.Length - 1, Math387.Cplx(0, CenterFreq));
          z.CValues.set_Items(z.Length - 2, Math387.Cplx(0, -CenterFreq));
        }
        
      }
      else {
        // Without prototype zeros, every pole gets a notch zero pair at ±j*CenterFreq, stored as
        // +j in the first half and -j in the second half.
        z.Size(pdim << 1, true);
        zdim = z.Length / 2;
        for (i = 0; i <= zdim - 1; i += 1)
        {
          z.CValues.set_Items(i, Math387.Cplx(0, CenterFreq));
          z.CValues.set_Items(i + zdim, Math387.Cplx(0, -CenterFreq));
        };
      }
      // The gain is set to 1 whatever k was on entry.
      k = 1;
    }
    
    
    /// <summary>
    /// Evaluates the gain at the real point Val through the complex overload.
    /// </summary>
    public static float ComputeGain(TVec z, TVec p, [DefaultParameterValue(1f)] float Val/* = 1*/)
    {
            float result = 0;
      result = ComputeGain(z, p, Math387.Cplx(Val, 0));
      return result;
    }
    /// <summary>
    /// Evaluates prod(Val - z_i) and prod(Val - p_i) and returns the ratio of their real parts
    /// only, not the complex quotient. For example, z = {-1}, p = {-2} and Val = 1 give 2/3.
    /// </summary>
    public static float ComputeGain(TVec z, TVec p, TCplx Val)
    {
            float result = 0;
      TVec NumEval = null;
      TVec DenEval = null;
      MtxVec.CreateIt(out NumEval, out DenEval);
      try
      {
      // Sign and Offset together form Val - r for each root r.
      NumEval.Copy(z);
      NumEval.Sign();
      NumEval.Offset(Val);
      NumEval.Product(out TCplx auxNumerator);
      DenEval.Copy(p);
      DenEval.Sign();
      DenEval.Offset(Val);
      DenEval.Product(out TCplx auxDenominator);
      result = auxNumerator.Re / auxDenominator.Re;
      }
      finally
      {
        MtxVec.FreeIt(ref NumEval, ref DenEval);
      }
      return result;
    }
    
    /// <summary>
    /// Maps each root r to exp(r/FS) in place, e.g. a pole at -1 with FS = 2 becomes e^-0.5 ≈
    /// 0.607; no gain is passed or changed.
    /// </summary>
    public static void MatchedZTransform(TVec z, TVec p,  [DefaultParameterValue(1f)] float FS/* = 1*/)
    {
      z.Scale((float)(1.0 / FS));
      p.Scale((float)(1.0 / FS));
      z.Exp();
      p.Exp();
    }
    
    /// <summary>
    /// Substitutes s -&gt; Bw*s/(s^2 + W0^2) in state space, doubling the order. The result is A =
    /// [[Bw*a^-1, W0*I], [-W0*I, 0]], b = [-Bw*a^-1*b; 0], c = [c*a^-1; 0] and d = d - c*a^-1*b; a
    /// must be invertible.
    /// </summary>
    public static void LowpassToBandstop(TMtx a, TVec b, TVec c, ref float d, float CenterFreq, float Bw)
    {
            int i, j, n;
      TMtx A1 = null;
      TMtx auxA = null;
      TVec t1 = null;
      TVec t2 = null;
      MtxVec.CreateIt(out A1, out auxA);
      MtxVec.CreateIt(out t1, out t2);
      try
      {
      // auxA is first Bw*a^-1 for the upper-left block, then rescaled to a^-1 for c.
      auxA.Copy(a);
      auxA.Inv();
      auxA.Scale(Bw);
      A1.Size(b.Length << 1, b.Length << 1, false, false);
      A1.SetZero();
      A1.Copy(auxA, 0, 0, 0, 0, auxA.Rows, auxA.Cols, false);
      n = a.Rows;
      // The two loops write -W0 on the lower-left diagonal block and +W0 on the upper-right one.
      for (i = 0; i <= n - 1; i += 1)
      {
        j = i + n;
        A1.Values.set_Items(j, i, -CenterFreq);
      };
      for (i = 0; i <= n - 1; i += 1)
      {
        j = i + n;
        A1.Values.set_Items(i, j, CenterFreq);
      };
      // t1 = a^-1*b, then scaled by -Bw.
      a.LUSolve(b, t1, TMtxType.mtGeneral, TMtxOperation.opNone);
      t1.Scale((float)(-(Double) Bw));
      // Undoing the Bw factor gives plain a^-1, which the new c needs.
      auxA.Scale((float)(1.0/ Bw));
      t2.TensorProd(c, auxA, TMtxType.mtGeneral, TMtxOperation.opNone);
      // d is updated with the original b before b is doubled and overwritten below.
      d = (float)(d - t2.DotProd(b));
      // The second halves of b and c stay zero, so only the first n states connect to input and
      // output.
      c.Length = 2 * c.Length;
      c.SetZero();
      c.Copy(t2, 0, 0, t2.Length);
      b.Length = 2 * b.Length;
      b.SetZero();
      b.Copy(t1, 0, 0, t1.Length);
      // a is overwritten last, because the LUSolve above still needs the original a.
      a.Copy(A1);
      }
      finally
      {
        MtxVec.FreeIt(ref t1, ref t2);
        MtxVec.FreeIt(ref A1, ref auxA);
      }
    }

    /// <summary>
    /// Substitutes s -&gt; Freq/s in state space: a = Freq*a^-1, b = -Freq*a^-1*b, c = c*a^-1, d =
    /// d - c*a^-1*b. For a = -1, b = c = 1, d = 0 and Freq = 10 this gives 1 - 10/(s + 10) = s/(s +
    /// 10).
    /// </summary>
    public static void LowpassToHighpass(TMtx a, TVec b, TVec c, ref float d, float Freq)
    {
            
      TMtx auxA = null;
      TVec t1 = null;
      TVec t2 = null;
      MtxVec.CreateIt(out auxA);
      MtxVec.CreateIt(out t1, out t2);
      try
      {
      auxA.Copy(a);
      auxA.Inv();

      // The solve uses the original a, which is replaced only at the end.
      a.LUSolve(b, t1, TMtxType.mtGeneral, TMtxOperation.opNone);
      t1.Scale((float)(-(Double) Freq));
      // t2 is formed from the unscaled inverse, so the scaling by Freq has to come after it.
      t2.TensorProd(c, auxA, TMtxType.mtGeneral, TMtxOperation.opNone);
      d = (float)(d - b.DotProd(t2));
      auxA.Scale(Freq);
      a.Copy(auxA);
      b.Copy(t1);
      c.Copy(t2);
      }
      finally
      {
        MtxVec.FreeIt(ref t1, ref t2);
        MtxVec.FreeIt(ref auxA);
      }
    }
    
    /// <summary>
    /// Substitutes s -&gt; s/Freq by scaling a and b; c and the ref parameter d are left as they
    /// are.
    /// </summary>
    public static void LowpassToLowpass(TMtx a, TVec b, TVec c, ref float d, float Freq)
    {
      a.Scale(Freq);
      b.Scale(Freq);
    }
    
    /// <summary>
    /// Substitutes s -&gt; (s^2 + W0^2)/(BW*s), doubling the order. The result is A = [[BW*a,
    /// -W0*I], [W0*I, 0]], b = [BW*b; 0] and c = [c; 0]. For a = -1 and b = c = BW = W0 = 1 it
    /// gives s/(s^2 + s + 1).
    /// </summary>
    public static void LowpassToBandpass(TMtx a, TVec b, TVec c, ref float d, float CenterFreq, float BW)
    {
            int i, n, j;
      TMtx A1 = null;
      TVec auxb, auxc;
      MtxVec.CreateIt(out A1);
      MtxVec.CreateIt(out auxb, out auxc);
        try
        {
        n = a.Rows;
        // a is scaled before it is copied into the upper-left block of A1.
        a.Scale(BW);
        A1.Size(2 * n, 2 * n, a.Complex, false);
        A1.SetZero();
        A1.Copy(a, 0, 0, 0, 0, a.Rows, a.Cols, false);
        // The lower-left identity block gets +W0 and the upper-right gets -W0, the opposite signs
        // to the bandstop version.
        for (i = 0; i <= n - 1; i += 1)
        {
          j = i + n;
          A1.Values.set_Items(j, i, CenterFreq);
        };
        for (i = 0; i <= n - 1; i += 1)
        {
          j = i + n;
          A1.Values.set_Items(i, j, -CenterFreq);
        };
        b.Scale(BW);
        // The top halves of auxb and auxc receive b and c, and the bottom halves are zeroed, so
        // the added states do not connect to input or output.
        auxb.Size(2 * b.Length, false);
        auxb.SetZero(b.Length, b.Length);
        auxb.Copy(b, 0, 0, b.Length);
        auxc.Size(2 * c.Length, false);
        auxc.SetZero(c.Length, c.Length);
        auxc.Copy(c, 0, 0, c.Length);
        a.Copy(A1);
        b.Copy(auxb);
        c.Copy(auxc);
        }
      finally
      {
        MtxVec.FreeIt(ref A1);
        MtxVec.FreeIt(ref auxb, ref auxc);
      }
    }
    
    /// <summary>
    /// Replaces each root r by the n - 1 roots of Nz - r*Dz, with n the longer coefficient length,
    /// so every old root becomes n - 1 new ones. k is not changed here; the z-plane callers
    /// recompute it afterwards with ComputeGain.
    /// </summary>
    public static void RationalSubstitution(TVec z, TVec p, ref float k, TVec Nz, TVec Dz)
    {
      int krec, foldi;
      // n sets how many new roots each old root yields, n - 1.
      int n = Math387.Max(Dz.Length, Nz.Length);
      TVec pol = null; TVec pole = null; TVec pdummy = null;
      TVec zz, pp, nz, dz;
      zz = pp = nz = dz = null;
      TVec Dummy = null;
      MtxVec.CreateIt(out pole, out pdummy, out Dummy, out pol);
      MtxVec.CreateIt(out zz, out pp, out nz, out dz);
      try
      {
      // Complex copies are made so that complex roots and coefficients work even when the inputs
      // are real.
      zz.ExtendToComplex(z, true);
      pp.ExtendToComplex(p, true);
      nz.ExtendToComplex(Nz, true);
      dz.ExtendToComplex(Dz, true);
      // The result vectors hold n - 1 roots per input root, stored in blocks of n - 1 starting at
      // foldi*(n - 1).
      pole.Size(z.Length * (n - 1), true);
      pdummy.Size(p.Length * (n - 1), true);
      Dummy.Size(n, true);
      for (foldi = 0; foldi <= z.Length - 1; foldi += 1)
      {
        // Dummy becomes Nz - r*Dz, which is -r times Dz plus Nz.
        Dummy.Copy(dz, 0, 0, dz.Length);
        Dummy.Scale(Math387.Neg(zz.CValues.get_Items(foldi)));
        Dummy.Add(nz, 0, 0, nz.Length);
        Polynoms.PolyRoots(pol, Dummy);
        for (krec = 0; krec <= pol.Length - 1; krec += 1)
        {
          pole.CValues.set_Items(foldi * (n - 1) + krec, pol.CValues.get_Items(krec));
        };
      };
      // Poles go through the same substitution as zeros.
      for (foldi = 0; foldi <= p.Length - 1; foldi += 1)
      {
        Dummy.Copy(dz, 0, 0, dz.Length);
        Dummy.Scale(Math387.Neg(pp.CValues.get_Items(foldi)));
        Dummy.Add(nz, 0, 0, nz.Length);
        Polynoms.PolyRoots(pol, Dummy);
        for (krec = 0; krec <= pol.Length - 1; krec += 1)
        {
          pdummy.CValues.set_Items(foldi * (n - 1) + krec, pol.CValues.get_Items(krec));
        };
      };
      z.Copy(pole);
      p.Copy(pdummy);
      }
      finally
      {
        MtxVec.FreeIt(ref pole, ref pdummy, ref Dummy, ref pol);
        MtxVec.FreeIt(ref zz, ref pp, ref nz, ref dz);
      }
    }

    /// <summary>
    /// Replaces num1 by the sum over k of num1[k]*Nz1^k*Dz1^(m - k), with m = num1.Length - 1. For
    /// num1 = [b0, b1] the result is b0*Dz1 + b1*Nz1. The size of bz is computed from Nz1.Length
    /// alone.
    /// </summary>
    internal static void kk([In] ref SubstitutionBuffers work, TVec num1, TVec Nz1, TVec Dz1)
    {
      int kk1, kk2, kmax, kk;
      kmax = num1.Length - 1;
      // Degree m times the mapping degree, plus one, is the result length; for a 3-coefficient
      // num1 and a 3-coefficient Nz1 this gives 2*2 + 1 = 5 entries.
      kk = (num1.Length - 1) * (Nz1.Length - 1);
      work.bz.Size(kk + 1);
      work.bz.SetZero();
      // Each term starts from the constant [1] and convolves in the needed powers of Nz1 and Dz1.
      for (kk1 = 0; kk1 <= kmax; kk1 += 1)
      {
        work.pln.SetIt(false, new float[] { 1f });
        for (kk2 = 0; kk2 <= (kk1 - 1); kk2 += 1)
        {
          work.a.Copy(work.pln);
          work.pln.Convolve(work.a, Nz1);
        };
        // The power of Dz1 is m - k, so every term has the same total degree and the terms add
        // coefficient by coefficient.
        work.pld.SetIt(false, new float[] { 1f });
        for (kk2 = 0; kk2 <= (kmax - kk1 - 1); kk2 += 1)
        {
          work.a.Copy(work.pld);
          work.pld.Convolve(work.a, Dz1);
        };
        // work.a is overwritten by the product of the two powers only after both loops have
        // finished using it as scratch.
        work.a.Convolve(work.pln, work.pld);
        work.a.Scale(num1.Values.get_Items(kk1));
        work.bz.Add(work.a);
      };
      // num1 is replaced in place by the substituted coefficients.
      num1.Copy(work.bz);
    }
    /// <summary>
    /// Substitutes a rational mapping into a transfer function with real coefficients, and leaves
    /// den[0] = 1 afterwards.
    /// </summary>
    public static void RationalSubstitution(TVec num, TVec den, TVec Nz, TVec Dz)
    {
      // Only real vectors are handled by kk.
      if (num.Complex || den.Complex || Nz.Complex || Dz.Complex) Math387.ERaise("Complex not suported!");
      // Equal lengths give num and den the same power of Dz, so the common Dz factors cancel in
      // the ratio.
      if (num.Length != den.Length) Math387.ERaise("num.Length <> den.Length");
      SubstitutionBuffers work = new SubstitutionBuffers();
      MtxVec.CreateIt(out work.bz, out work.pln, out work.pld, out work.a);
      try
      {
      // num and den go through the same scratch buffers, one after the other.
      kk(ref work, num, Nz, Dz);
      kk(ref work, den, Nz, Dz);
      // num is scaled first, because after den is scaled den[0] is 1 and could no longer normalize
      // num.
      num.Scale((float)(1.0/den.Values.get_Items(0)));
      den.Scale((float)(1.0/den.Values.get_Items(0)));
      }
      finally
      {
        MtxVec.FreeIt(ref work.bz, ref work.pln, ref work.pld, ref work.a);
      }
    }


      /// <summary>
      /// Frequencies are normalized so that 1 means pi rad/sample. The lowpass edge moves from
      /// PrototypeFreq to Freq through a first-order mapping, and the old k is replaced so the gain
      /// at z = 1 is one.
      /// </summary>
      public static void LowpassToLowpassZ(TVec z, TVec p,
         ref float k, float Freq, float PrototypeFreq)
      {
        float Alfa;
        float LPPrototypeFreq = (float)(PrototypeFreq * Math387.PI);
        Freq = (float)(Freq * Math387.PI);
        TVec Numerator = null;
        TVec Denominator = null;
        MtxVec.CreateIt(out Numerator, out Denominator);
        try
        {
        // Alfa = sin((Wp - Wc)/2)/sin((Wp + Wc)/2); for PrototypeFreq = 0.5 and Freq = 0.25 this
        // is sin(pi/8)/sin(3*pi/8) ≈ 0.414, and equal frequencies give 0.
        Alfa = (float)((Math.Sin((LPPrototypeFreq - Freq) * 0.5) / Math.Sin((LPPrototypeFreq + Freq) * 0.5)));
        Numerator.SetIt(false, new float[] { (float)(-(Double)Alfa), 1});
        Denominator.SetIt(false, new float[] { 1, (float)(-(Double) Alfa) });
        // The zero-pole overloads reverse the coefficient order before substitution; the
        // transfer-function overloads below do not.
        Numerator.Reverse();
        Denominator.Reverse();
        RationalSubstitution(z, p, ref k, Numerator, Denominator);
        // The mapped filter is set to unity gain at z = 1 (DC).
        k = (float)(1.0/ComputeGain(z, p, 1f));
        }
        finally
        {
          MtxVec.FreeIt(ref Numerator, ref Denominator);
        }
      }
      
      /// <summary>
      /// Turns a lowpass with edge PrototypeFreq into a highpass with edge Freq, then sets the gain
      /// at z = -1 (Nyquist) to one.
      /// </summary>
      public static void LowpassToHighpassZ(TVec z, TVec p, ref float k,
         float Freq, float PrototypeFreq)
      {
        float Alfa;
              float LPPrototypeFreq = (float)(PrototypeFreq * Math387.PI);
        Freq = (float)(Freq * Math387.PI);
        TVec Numerator = null;
        TVec Denominator = null;
        MtxVec.CreateIt(out Numerator, out Denominator);
        try
        {
        // Alfa = -cos((Wp + Wc)/2)/cos((Wp - Wc)/2); for Wp = Wc = pi/2 it is 0, and the mapping
        // reduces to a sign flip.
        Alfa = (float)(-(Math.Cos((LPPrototypeFreq + Freq) * 0.5) / Math.Cos
           ((LPPrototypeFreq - Freq) * 0.5)));
        Numerator.SetIt(false, new float[] { (float)(-(Double)Alfa), -1 });
        Denominator.SetIt(false, new float[] { 1, Alfa });
        Numerator.Reverse();
        Denominator.Reverse();
        RationalSubstitution(z, p, ref k, Numerator, Denominator);
        k = (float)(1.0/ComputeGain(z, p, -1f));
        }
        finally
        {
          MtxVec.FreeIt(ref Numerator, ref Denominator);
        }
      }
      
      /// <summary>
      /// Builds a bandpass around center Freq with width BW from a lowpass prototype by a
      /// second-order mapping, so every root yields two roots; the gain is then set to one near the
      /// center.
      /// </summary>
      public static void LowpassToBandPassZ(TVec z, TVec p,
         ref float k, float Freq, float BW, float PrototypeFreq)
      {
        float W1, W2, X, Y, Omega0, Delta0;
        TVec Numerator = null;
        TVec Denominator = null;
        float LPPrototypeFreq = (float)(PrototypeFreq * Math387.PI);
        // W1 solves W1^2 + BW*W1 - Freq^2 = 0, so W2 = W1 + BW and W1*W2 = Freq^2: the edges lie
        // geometrically around Freq. For Freq = 0.4 and BW = 0.3, W1 ≈ 0.277 and W2 ≈ 0.577.
        W1 = (float)(-0.5 * BW + 0.5 * Math.Sqrt((Double)BW * BW + (Double)4 * ((Double)Freq * Freq)));
        W2 = (float)(W1 + BW);
        // The edges are then converted to radians for the trigonometric terms.
        W1 = (float)(W1 * Math387.PI);
        W2 = (float)(W2 * Math387.PI);
        MtxVec.CreateIt(out Numerator, out Denominator);
        try
        {
        // X = cot((W2 - W1)/2)*tan(Wp/2) and Omega0 = cos((W1 + W2)/2)/cos((W2 - W1)/2) set the
        // mapping coefficients Y = 2*Omega0*X/(X + 1) and Delta0 = (X - 1)/(X + 1).
        X = (float)(Math387.Cot((float)((W2 - W1) / 2)) * Math387.Tan((float)(LPPrototypeFreq / 2)));
        Omega0 = (float)(Math.Cos((W1 + W2) / 2) / Math.Cos((W2 - W1) / 2));
        Y = (float)(2.0* Omega0 * X / (X + 1.0));
        Delta0 = (float)((X - 1.0)/ (X + 1.0));
        Numerator.SetIt(false, new float[] { (float)(-(Double)Delta0), Y, -1 });
        Denominator.SetIt(false, new float[] { 1, (float)(-(Double)Y), Delta0 });
        Numerator.Reverse();
        Denominator.Reverse();
        RationalSubstitution(z, p, ref k, Numerator, Denominator);
        // The band edges are prewarped, their geometric mean taken and unwarped back, which gives
        // the point on the unit circle where the gain is normalized.
        W1 = BilinearPrewarp((float)(W1/ Math387.PI), 2);
        W2 = BilinearPrewarp((float)(W2/ Math387.PI), 2);
        Freq = (float)(Math.Sqrt((Double)W1 * W2));
        // k is chosen so that the gain at exp(j*pi*f) for that center point is one, using the
        // real-part ratio of ComputeGain.
        k = (float)(1.0/ComputeGain(z, p, Math387.Expj((float)(Math387.PI * BilinearUnwarp(Freq, 2)))));
        }
        finally
        {
          MtxVec.FreeIt(ref Numerator, ref Denominator);
        }
      }
      
      /// <summary>
      /// Bandstop counterpart of LowpassToBandPassZ, using the same edge placement; the gain is
      /// normalized to one at z = 1.
      /// </summary>
      public static void LowpassToBandStopZ(TVec z, TVec p, ref float k,
         float Freq, float BW, float PrototypeFreq)
      {
        float W1, W2, X, Y, Omega0, Delta0;
        TVec Numerator = null;
        TVec Denominator = null;
        float LPPrototypeFreq = (float)(PrototypeFreq * Math387.PI);
        W1 = (float)(-0.5 * BW + 0.5 * Math.Sqrt((Double)BW * BW + (Double)4 * ((Double)Freq * Freq)));
        W2 = (float)(W1 + BW);
        W1 = (float)(W1 * Math387.PI);
        W2 = (float)(W2 * Math387.PI);
        MtxVec.CreateIt(out Numerator, out Denominator);
        try
        {
        // X uses tan where the bandpass uses cot, and Y and Delta0 change to 2*Omega0/(X + 1) and
        // (1 - X)/(1 + X).
        X = (float)(Math387.Tan((float)((W2 - W1) / 2)) * Math387.Tan((float)(LPPrototypeFreq / 2)));
        Omega0 = (float)(Math.Cos((W1 + W2) / 2) / Math.Cos((W2 - W1) / 2));
        Y = (float)(2.0* Omega0 / (X + 1.0));
        Delta0 = (float)((1.0- X)/ (X + 1.0));
        // The numerator is Delta0, -Y, 1 and the denominator is the same three coefficients in
        // reverse order.
        Numerator.SetIt(false, new float[] { Delta0, (float)(-(Double)Y), 1});
        Denominator.SetIt(false, new float[] { 1, (float)(-(Double)Y), Delta0 });
        Numerator.Reverse();
        Denominator.Reverse();
        RationalSubstitution(z, p, ref k, Numerator, Denominator);
        k = (float)(1.0/ComputeGain(z, p, 1f));
        }
        finally
        {
          MtxVec.FreeIt(ref Numerator, ref Denominator);
        }
      }
      
      /// <summary>
      /// Transfer-function form of LowpassToLowpassZ: the same Alfa mapping, applied directly to
      /// num and den without reversing the coefficients, and with den normalized to den[0] = 1
      /// instead of a gain reset.
      /// </summary>
      public static void LowpassToLowpassZ(TVec num, TVec den, float Freq,
         float PrototypeFreq)
      {
        float Alfa;
        float LPPrototypeFreq = (float)(PrototypeFreq * Math387.PI);
        Freq = (float)(Freq * Math387.PI);
        TVec Numerator = null;
        TVec Denominator = null;
        MtxVec.CreateIt(out Numerator, out Denominator);
        try
        {
        Alfa = (float)((Math.Sin((LPPrototypeFreq - Freq) * 0.5) / Math.Sin((LPPrototypeFreq + Freq) * 0.5)));
        Numerator.SetIt(false, new float[] { (float)(-(Double)Alfa), 1});
        Denominator.SetIt(false, new float[] { 1, (float)(-(Double) Alfa) });
        RationalSubstitution(num, den, Numerator, Denominator);
        }
        finally
        {
          MtxVec.FreeIt(ref Numerator, ref Denominator);
        }
      }
      
      /// <summary>
      /// Transfer-function form of LowpassToHighpassZ, with the same unreversed-coefficient
      /// convention.
      /// </summary>
      public static void LowpassToHighpassZ(TVec num, TVec den, float Freq,
         float PrototypeFreq)
      {
        float Alfa;
              float LPPrototypeFreq = (float)(PrototypeFreq * Math387.PI);
        Freq = (float)(Freq * Math387.PI);
        TVec Numerator = null;
        TVec Denominator = null;
        MtxVec.CreateIt(out Numerator, out Denominator);
        try
        {
        Alfa = (float)(-(Math.Cos((LPPrototypeFreq + Freq) * 0.5) / Math.Cos
           ((LPPrototypeFreq - Freq) * 0.5)));
        Numerator.SetIt(false, new float[] { (float)(-(Double)Alfa), -1 });
        Denominator.SetIt(false, new float[] { 1, Alfa });
        RationalSubstitution(num, den, Numerator, Denominator);
        }
        finally
        {
          MtxVec.FreeIt(ref Numerator, ref Denominator);
        }
      }
      
      /// <summary>
      /// Transfer-function form of LowpassToBandPassZ; no gain renormalization is done after the
      /// substitution.
      /// </summary>
      public static void LowpassToBandPassZ(TVec num, TVec den, float Freq,
         float BW, float PrototypeFreq)
      {
        float W1, W2, X, Y, Omega0, Delta0;
        TVec Numerator = null;
        TVec Denominator = null;
        float LPPrototypeFreq = (float)(PrototypeFreq * Math387.PI);
        W1 = (float)(-0.5 * BW + 0.5 * Math.Sqrt((Double)BW * BW + (Double)4 * ((Double)Freq * Freq)));
        W2 = (float)(W1 + BW);
        W1 = (float)(W1 * Math387.PI);
        W2 = (float)(W2 * Math387.PI);
        MtxVec.CreateIt(out Numerator, out Denominator);
        try
        {
        X = (float)(Math387.Cot((float)((W2 - W1) / 2)) * Math387.Tan((float)(LPPrototypeFreq / 2)));
        Omega0 = (float)(Math.Cos((W1 + W2) / 2) / Math.Cos((W2 - W1) / 2));
        Y = (float)(2.0* Omega0 * X / (X + 1.0));
        Delta0 = (float)((X - 1.0)/ (X + 1.0));
        Numerator.SetIt(false, new float[] { (float)(-(Double)Delta0), Y, -1 });
        Denominator.SetIt(false, new float[] { 1, (float)(-(Double)Y), Delta0 });
        RationalSubstitution(num, den, Numerator, Denominator);
        }
        finally
        {
          MtxVec.FreeIt(ref Numerator, ref Denominator);
        }
      }
      
      /// <summary>
      /// Transfer-function form of LowpassToBandStopZ, with the same coefficients passed
      /// unreversed.
      /// </summary>
      public static void LowpassToBandStopZ(TVec num, TVec den, float Freq,
         float BW, float PrototypeFreq)
      {
        float W1, W2, X, Y, Omega0, Delta0;
        TVec Numerator = null;
        TVec Denominator = null;
        float LPPrototypeFreq = (float)(PrototypeFreq * Math387.PI);
        W1 = (float)(-0.5 * BW + 0.5 * Math.Sqrt((Double)BW * BW + (Double)4 * ((Double)Freq * Freq)));
        W2 = (float)(W1 + BW);
        W1 = (float)(W1 * Math387.PI);
        W2 = (float)(W2 * Math387.PI);
        MtxVec.CreateIt(out Numerator, out Denominator);
        try
        {
        X = (float)(Math387.Tan((float)((W2 - W1) / 2)) * Math387.Tan((float)(LPPrototypeFreq / 2)));
        Omega0 = (float)(Math.Cos((W1 + W2) / 2) / Math.Cos((W2 - W1) / 2));
        Y = (float)(2.0* Omega0 / (X + 1.0));
        Delta0 = (float)((1.0- X)/ (X + 1.0));
        Numerator.SetIt(false, new float[] { Delta0, (float)(-(Double)Y), 1});
        Denominator.SetIt(false, new float[] { 1, (float)(-(Double)Y), Delta0 });
        RationalSubstitution(num, den, Numerator, Denominator);
        }
        finally
        {
          MtxVec.FreeIt(ref Numerator, ref Denominator);
        }
      }
    
    // Represent Linear System in state space.
    public static void TransferFunToStateSpace(TMtx a, TVec b, TVec c,
       out float d, TVec num, TVec den)
    {
      // Builds the controllable companion form: for num = [1, 2, 3] and den = [1, 3, 2] it gives d
      // = 1, a = [[-3, -2], [1, 0]], b = [1, 0] and c = [-1, 1].
      TVec TP = null; TVec NumResized = null; TVec DenTail = null;
      // Equal lengths line up num[i] with den[i], so d is num[0]/den[0].
      if (num.Length != den.Length) throw new Exception("Num.Lenght <> Den.Length");
      // Two empty vectors give an empty system with zero feedthrough.
      if ((num.Length == 0) && (den.Length == 0))
      {
        a.Size(0, 0);
        b.Size(0);
        c.Size(0);
        d = 0;
      }
      else 
      {
        MtxVec.CreateIt(out NumResized, out TP, out DenTail);
        try
        {
          NumResized.Copy(num);
          TP.Copy(den);
          // Every coefficient is divided by den[0], so den[0] must be nonzero.
          NumResized.Scale((float)(1.0 / TP.Values.get_Items(0)));
          d = NumResized.Values.get_Items(0);
          // Only indices 1 onward are scaled here, so TP[0] keeps the original den[0] as the
          // divisor.
          TP.Scale((float)(1.0 / TP.Values.get_Items(0)), 1, TP.Length - 1);
          DenTail.Size(TP.Length - 1, false);
          DenTail.Copy(TP, 1, 0, TP.Length - 1);
          // TP takes the normalized tail and is negated below, while DenTail keeps the unnegated
          // values that c still needs.
          TP.Copy(DenTail);
          a.Size(TP.Length, TP.Length, false, false);
          a.SetZero();
          
          // The first row of a is -den[1..]/den[0], and the subdiagonal of ones shifts each state
          // into the next.
          TP.Sign();
          a.SetRow(TP, 0);
          int lastRow = a.Rows - 1;
          for (int i1 = 1; i1 <= lastRow; i1 += 1)
          {
            a.Values.set_Items(i1, i1 - 1, (float)1);
          };
          
          // The input enters only the first state.
          b.Size(DenTail.Length, false);
          b.SetZero();
          b.Values.set_Items(0, 1);
          
          // c = num[1..] - d*den[1..] removes the direct part; for num = [0, 1] and den = [1, 1]
          // this gives c = [1].
          c.Size(DenTail.Length, false);
          c.Copy(NumResized, 1, 0, TP.Length);
          DenTail.Scale(NumResized.Values.get_Items(0));
          c.Sub(DenTail);
        }
        finally
        {
          MtxVec.FreeIt(ref TP, ref NumResized, ref DenTail);
        }
      }
    }
    
    /// <summary>
    /// Splits a transfer function into roots and gain. num may not be longer than den or empty,
    /// den[0] may not be near zero, and both must have the same complex kind.
    /// </summary>
    public static void TransferFunToZeroPole(TVec z, TVec p, out float k,TVec num, TVec den)
    {
      float d;
      TCplx dc; TVec N, D;
      if ( num.Length > den.Length) throw new Exception("num.Length > den.Length");
      if (num.Length == 0) throw new Exception("num.Length = 0");
      if (Math.Abs((double)den.Values.get_Items(0)) < 1.192093e-07) throw new Exception("abs(den[0]) < EPS");
      if (num.Complex != den.Complex) throw new Exception("num.Complex <> den.Complex");
      MtxVec.CreateIt(out N, out D);
      try
      {
        N.Copy(num);
        // N is resized to the length of den before normalizing.
        N.Resize(den.Length, true);
        D.Copy(den);
        // Both polynomials are divided by den[0], with real or complex arithmetic to match the
        // data.
        if (!D.Complex)
        {
          d = (float)(1.0 / D.Values.get_Items(0));
          D.Scale(d);
          N.Scale(d);
        }
        else
        {
          dc = Math387.CDiv(Math387.Cplx(1, 0), D.CValues.get_Items(0));
          D.Scale(dc);
          N.Scale(dc);
        }
        // z temporarily holds N without its leading zeros, so its first entry is the leading
        // numerator coefficient (its magnitude when complex). For num = [0, 3] and den = [1, 1], k
        // = 3.
        Polynoms.StripLeadZeros(N, z);
        if (!z.Complex)
        {
          k = z.Values.get_Items(0);
        }
        else
        {
          k = Math387.CAbs(z.CValues.get_Items(0));
        }
        // z is overwritten with the roots only after k has been read from it.
        Polynoms.PolyRoots(p, D);
        Polynoms.PolyRoots(z, N);
      }
      finally
      {
        MtxVec.FreeIt(ref N, ref D);
      }
    }
    
    /// <summary>
    /// Packs roots into second-order sections of six coefficients, numerator three then denominator
    /// three, one section per pair of roots. Requires equal, nonzero zero and pole counts, and the
    /// system gain goes into the last section's numerator.
    /// </summary>
    public static void ZeroPoleToSOS(TVec sos, TVec z, TVec p, float k)
  {
    if (p.Length == 0) Math387.ERaise("p.Length = 0");
    if (z.Length != p.Length) Math387.ERaise("z.Length <> p.Length");

    // The sorting makes indices 2i and 2i+1 the pairs that are multiplied together.
    SignalUtils.SortConj(p, (float)(((double)p.Length * p.NormL2() * 100 + 1) * 1.192093e-07));
    SignalUtils.SortConj(z, (float)(((double)z.Length * z.NormL2() * 100 + 1) * 1.192093e-07));

    int i;
    int last;
    TVec sosDummy, p1, z1;
    MtxVec.CreateIt(out p1, out z1);
   MtxVec.CreateIt(out sosDummy);
    
    
    try {
    // With an odd count, the last zero and pole form a separate first-order section at the end.
    if ((z.Length & 1) != 0)
    {
      // (count + 1)/2 sections of six entries each; the zeroing leaves the unused third
      // coefficient of the final first-order section at zero.
      sos.Size((z.Length + 1) * 3, true);
      sos.SetZero();
      // The do-while runs i from 0 to last inclusive, and the guard skips it when there is a
      // single root (last = -1).
      i = 0; last = (z.Length / 2) - 1; if (i <= last) do
      {
        z1.SetSubRange(z, i * 2, 2);
        Polynoms.PolyCoeff(z1, sosDummy);
        sosDummy.ExtendToComplex(true);
        // Section i starts at offset 6*i: numerator at 6*i and denominator at 6*i + 3.
        sos.Copy(sosDummy, 0, 3 * 2 * i, 3);
        p1.SetSubRange(p, i * 2, 2);
        Polynoms.PolyCoeff(p1, sosDummy);
        sosDummy.ExtendToComplex(true);
        sos.Copy(sosDummy, 0, 3 * (2 * i + 1), 3);
      } while (i++ != last);
      
      // ultimo zero
      z1.SetSubRange(z, z.Length - 1, 1);
      // The two coefficients of the last zero's first-order factor go into the final section's
      // numerator slots; the last pole's go into its denominator slots below.
      Polynoms.PolyCoeff(z1, sosDummy);
      sosDummy.ExtendToComplex(true);
      sos.Copy(sosDummy, 0, sos.Length - 6, 2);
      // último polo
      p1.SetSubRange(p, p.Length - 1, 1);
      Polynoms.PolyCoeff(p1, sosDummy);
      sosDummy.ExtendToComplex(true);
      sos.Copy(sosDummy, 0, sos.Length - 3, 2);
      // Taking the real part drops the imaginary residue left after multiplying conjugate pairs.
      sosDummy.RealPart(sos);
    }
    else
    { 
      // With an even count every one of the count/2 sections writes all six entries, so no zeroing
      // is needed.
      sosDummy.Size(z.Length * 3, true);
      sos.Size(z.Length * 3, true);
      i = 0;
      last = (z.Length / 2) - 1;
      if (0 <= last) do
        {
          z1.SetSubRange(z, i * 2, 2);
        Polynoms.PolyCoeff(z1, sosDummy);
        sosDummy.ExtendToComplex(true);
        sos.Copy(sosDummy, 0, 2 * (i * 3), 3);
        p1.SetSubRange(p, i * 2, 2);
        Polynoms.PolyCoeff(p1, sosDummy);
        sosDummy.ExtendToComplex(true);
        sos.Copy(sosDummy, 0, (2 * i + 1) * 3, 3);
      } while (i++ != last);
      // Desempaquetamos los coefs
      sosDummy.RealPart(sos);
    }

    // sos is replaced by the real coefficients, ordered [b0 b1 b2 a0 a1 a2] per section.
    sos.Copy(sosDummy);
    // Incluimos la ganancia del sistema en el último segundo orden
    sos.Scale(k, sos.Length - 6, 3);
    }
    finally
    {
     MtxVec.FreeIt(ref p1, ref z1); MtxVec.FreeIt(ref sosDummy);
    }
  }

    /// <summary>
    /// Expands roots into polynomials, with the numerator right-aligned to the denominator length.
    /// For z = {-1}, p = {-2, -3} and k = 2 the result is den = [1, 5, 6] and num = [0, 2, 2].
    /// </summary>
    public static void ZeroPoleToTransferFun(TVec num, TVec den, TVec z, TVec p, float k)
    {
      TVec Num, Den;
      if (p.Length == 0) Math387.ERaise("p.Length = 0");
      if (z.Length > p.Length) Math387.ERaise("z.Length > p.Length");
      MtxVec.CreateIt(out Num, out Den);
      try
      {
        // Only the real part of the pole polynomial is kept.
        Polynoms.PolyCoeff(p, Den);
        den.RealPart(Den);
        // With no zeros the numerator is the constant k in the last slot.
        if (z.Length == 0)
        {
          num.Size(den.Length, false);
          num.SetZero();
          num.Values.set_Items(num.Length - 1, k);
        }
        else
        {
          // The buffer Den is reused to hold the real numerator coefficients scaled by k.
          Polynoms.PolyCoeff(z, Num);
          Den.RealPart(Num);
          Den.Scale(k);
          num.Size(den.Length, false);
          num.SetZero();
          // Leading zeros pad the numerator so num and den have equal length.
          num.Copy(Den, 0, num.Length - Den.Length, Den.Length);
          
        }
      }
      finally
      {
        MtxVec.FreeIt(ref Num, ref Den);
      }
    }


    /// <summary>
    /// Reading den as det(sI - a), the identity det(sI - a + b*c) = den*(1 + c*(sI - a)^-1*b) gives
    /// num = charpoly(a - b*c) + (d - 1)*den. For a = -1 and b = c = 1, d = 0, this yields den =
    /// [1, 1] and num = [1, 2] - [1, 1] = [0, 1].
    /// </summary>
    public static void StateSpaceToTransferFun(TVec num, TVec den, TMtx a, TVec b,
       TVec c, float d)
    {
      TMtx TP, Diff; TVec wk5 = null;
      MtxVec.CreateIt(out Diff, out TP);
      MtxVec.CreateIt(out wk5);
      try
      {
      Polynoms.PolyCoeff(a, den);
      // Without b and c the system is the constant d.
      if ((b.Length == 0) && (c.Length == 0))
      {
        num.Size(1, false);
        num.set_DefaultArray(0, d);
      }
      else 
      {
        // TP is the outer product of b and c.
        TP.TensorProd(b, c);
        Diff.Sub(a, TP);
        Polynoms.PolyCoeff(Diff, num);
        wk5.Copy(den);
        // Adding (d - 1)*den removes the copy of den contained in charpoly(a - b*c) and adds the
        // feedthrough d*den.
        wk5.Scale((float)(d - 1.0));
        num.Add(wk5);
      }
      }
      finally
      {
        MtxVec.FreeIt(ref Diff, ref TP);
        MtxVec.FreeIt(ref wk5);
      }
    }

    

    /// <summary>
    /// Forms a Householder vector from the first K entries of DUMMY with pivot position J
    /// (1-based), for the reflection I - S*u*u^T. For [3, 4] with J = 1 it gives u = [8, 4] and S =
    /// 1/40, which maps [3, 4] to [-5, 0].
    /// </summary>
    internal static void HOUSH(ref float[] DUMMY, int K, int J, float EPS, ref bool ZERO, ref float S)
    {
      int i;
      float SQS;
      float V;

      // If the norm is at most EPS, ZERO stays true and S is left as the sum of squares, with
      // DUMMY unchanged.
      ZERO = true;
      S = 0;
      for (i = 0; i <= (K - 1); i += 1)
      {
        S += (float)(DUMMY[i] * DUMMY[i]);
      };
      SQS = (float)Math.Sqrt((Double)S);
      if (SQS <= EPS) return;
      ZERO = false;
      V = DUMMY[J - 1];
      // The sign of SQS is chosen opposite to the pivot, so V - SQS adds magnitudes instead of
      // cancelling.
      if (V > 0) SQS = -SQS;
      DUMMY[J - 1] = V - SQS;
      // S = 1/(|x|^2 - SQS*V), the normalization for applying the reflection as x - S*(u.x)*u.
      S = (float)(1.0 / (S - SQS * V));
    }
    
    /// <summary>
    /// Finds the largest NORM entry in the 1-based range I1..I2. A strict comparison keeps the
    /// first of equal values: [2, 5, 5] gives IBAR = 2 and MAX = 5.
    /// </summary>
    internal static void PIVOT(ref float[] NORM, ref float MAX, ref int IBAR, int I1, int I2)
    {
      int I;
      IBAR = I1;
      MAX = NORM[I1 - 1];
      if ( (I1 + 1) <= I2) for (I = I1 + 1; I <= I2; I += 1)
      {
        if (!(MAX >= NORM[I - 1]))
        {
          MAX = NORM[I - 1];
          IBAR = I;
        }
      };
    }
    
    /// <summary>
    /// Applies the reflection from the left: for each 1-based column J1..J2, the I2 rows starting
    /// at 0-based row I1 become col - u*(S*(u.col)).
    /// </summary>
    internal static void TR1(ref float[][] A, int MDIMA, ref float[] U, ref float S, int I1, ref int I2,
       int J1, ref int J2)
    {
      int i;
      float sum, fold;
      int e;
      for (e = J1 - 1; e <= (J2 - 1); e += 1)
      {
        sum = 0;
        for (i = 0; i <= (I2 - 1); i += 1)
        {
          sum += (float)(U[i] * A[i + I1][e]);
        };
        fold = (float)(sum * S);
        for (i = 0; i <= (I2 - 1); i += 1)
        {
          A[i + I1][e] = (float)(A[i + I1][e] - U[i] * fold);
        };
      };
    }
    
    /// <summary>
    /// Applies the reflection from the right: for each 1-based row I1..I2, the J2 columns starting
    /// at 0-based column J1 become row - (S*(row.u))*u.
    /// </summary>
    internal static void TR2(ref float[][] A, int MDIMA, ref float[] U, ref float S, int I1,
       ref int I2, ref int J1, ref int J2)
    {
      int i;
      float sum, fold;
      int e;
      for (e = I1 - 1; e <= (I2 - 1); e += 1)
      {
        sum = 0;
        for (i = 0; i <= (J2 - 1); i += 1)
        {
          sum += (float)(U[i] * A[e][i + J1]);
        };
        fold = (float)(sum * S);
        for (i = 0; i <= (J2 - 1); i += 1)
        {
          A[e][i + J1] = (float)(A[e][i + J1] - U[i] * fold);
        };
      };
    }
    
    /// <summary>
    /// Reduces a system pencil held in ABCD, with M input columns followed by NU state columns and
    /// NU state rows above MU output rows. Each pass first compresses the input columns of the
    /// lower rows with column-pivoted reflections from the left, giving TAU, then compresses those
    /// rows over the state columns with reflections applied on both sides of the state block. NU
    /// and MU are reduced until no rank is found, NU reaches zero or a reflection vector falls
    /// below EPS.
    /// </summary>
    internal static void RDUCE(ref float[][] ABCD, ref int MDIMA, ref int M, ref int N, ref int P,
       float EPS, ref int RO, ref int SIGMA, ref int MU, ref int NU, ref float[] SUM, ref float[] DUMMY)
    {
      int I, K, NCOL, ROW, J, TAU, OFFSET, FIRSTCOL, NK, IROW, LASTCOL, a, b;
      int IBAR = 0;
      float S1 = 0, GAM = 0;
      bool ZERO = false;

      MU = P;
      NU = N;
      // Each pass works on the MU rows below the NU state rows.
      while (MU != 0)
      {
        K = RO;
        NCOL = M + NU;
        I = NU + MU;
        if (M != 0)
        {
          K += 1;
          ROW = NU;
          // Columns before SIGMA were pivoted in an earlier pass, and here they are
          // re-triangularized without pivoting.
          if (SIGMA > 1)
          {
            for (J = 1; J <= SIGMA - 1; J += 1)
            {
              for (a = 0; a <= K - 1; a += 1)
              {
                DUMMY[a] = ABCD[ROW + a][J - 1];
              }
              HOUSH(ref DUMMY, K, 1, EPS, ref ZERO, ref S1);
              TR1(ref ABCD, MDIMA, ref DUMMY, ref S1, ROW, ref K, J, ref NCOL);
              ROW += 1;
            }
          }
          if (SIGMA == 0)
          {
            SIGMA = 1;
            K -= 1;
          }
          // SUM holds the squared norms of the remaining columns over the active rows and serves
          // as the pivot key.
          if (SIGMA != M)
          {
            for (J = SIGMA - 1; J <= M - 1; J += 1)
            {
              GAM = 0;
              for (a = 0; a <= K - 1; a += 1)
              {
                GAM += (float)(ABCD[ROW + a][J] * ABCD[ROW + a][J]);
              }
              SUM[J] = GAM;
            }
          }
          for (J = SIGMA; J <= M; J += 1)
          {
            if (J != M)
            {
              PIVOT(ref SUM, ref GAM, ref IBAR, J, M);
              if (IBAR != J)
              {
                SUM[IBAR - 1] = SUM[J - 1];
                SUM[J - 1] = GAM;
                for (b = 1; b <= I; b += 1)
                {
                  GAM = ABCD[b - 1][J - 1];
                  ABCD[b - 1][J - 1] = ABCD[b - 1][IBAR - 1];
                  ABCD[b - 1][IBAR - 1] = GAM;
                }
              }
            }
            for (b = 0; b <= K - 1; b += 1)
            {
              DUMMY[b] = ABCD[ROW + b][J - 1];
            }
            // A column below EPS ends the compression; TAU is then the number of rows still
            // active.
            HOUSH(ref DUMMY, K, 1, EPS, ref ZERO, ref S1);
            if (ZERO) break;
            // With one active row left the routine returns immediately, with NU and MU as they
            // stood.
            if (K == 1) return;
            TR1(ref ABCD, MDIMA, ref DUMMY, ref S1, ROW, ref K, J, ref NCOL);
            ROW += 1;
            K -= 1;
            // The norms are downdated by subtracting the square of the entry just moved into the
            // finished row, instead of being recomputed.
            for (a = J - 1; a <= M - 1; a += 1)
            {
              SUM[a] = (float)(SUM[a] - ABCD[ROW - 1][a] * ABCD[ROW - 1][a]);
            }
          }
        }
        // TAU rows keep full rank, and SIGMA is the number of rows already reduced to zero in the
        // input columns.
        TAU = K;
        SIGMA = MU - TAU;
        if (NU <= 0)
        {
          MU = SIGMA;
          NU = 0;
          break;
        }
        // The next rows to handle start at OFFSET and are swept from the bottom up over the state
        // columns M+1..NCOL.
        OFFSET = NU + SIGMA;
        FIRSTCOL = M + 1;
        NK = NU;
        if (TAU != 1)
        {
          for (b = 0; b <= TAU - 1; b += 1)
          {
            GAM = 0;
            for (a = FIRSTCOL - 1; a <= NCOL - 1; a += 1)
            {
              GAM += (float)(ABCD[OFFSET + b][a] * ABCD[OFFSET + b][a]);
            }
            SUM[b] = GAM;
          }
        }
        for (K = 1; K <= TAU; K += 1)
        {
          RO = K - 1;
          b = TAU - RO;
          IROW = b + OFFSET;
          if (b != 1)
          {
            // Rows are pivoted by their remaining norm over the state columns.
            PIVOT(ref SUM, ref GAM, ref IBAR, 1, b);
            if (IBAR != b)
            {
              SUM[IBAR - 1] = SUM[b - 1];
              SUM[b - 1] = GAM;
              for (a = FIRSTCOL - 1; a <= NCOL - 1; a += 1)
              {
                GAM = ABCD[IROW - 1][a];
                ABCD[IROW - 1][a] = ABCD[IBAR + OFFSET - 1][a];
                ABCD[IBAR + OFFSET - 1][a] = GAM;
              }
            }
          }
          for (a = 0; a <= NK - 1; a += 1)
          {
            DUMMY[a] = ABCD[IROW - 1][M + a];
          }
          // Pivoting on the last of NK entries pushes the weight of the row into its last state
          // column.
          HOUSH(ref DUMMY, NK, NK, EPS, ref ZERO, ref S1);
          if (ZERO) break;
          if (NK != 1)
          {
            // The same reflection is applied from the right to the state columns of the rows above
            // and from the left to the first NK rows. This keeps the operation a similarity on the
            // state block, so the zeros are preserved.
            TR2(ref ABCD, MDIMA, ref DUMMY, ref S1, 1, ref IROW, ref M, ref NK);
            LASTCOL = M + NK;
            TR1(ref ABCD, MDIMA, ref DUMMY, ref S1, 0, ref NK, 1, ref LASTCOL);
            // Norms are downdated as above, and each finished row shrinks the active column range
            // by one.
            for (a = 0; a <= b - 1; a += 1)
            {
              SUM[a] = (float)(SUM[a] - ABCD[OFFSET + a][LASTCOL - 1] * ABCD[OFFSET + a][LASTCOL - 1]);
            }
            NCOL -= 1;
          }
          NK -= 1;
        }
        // A full sweep sets RO to TAU; an early break keeps the count of rows already done.
        if (!ZERO) RO = TAU;
        NU = NU - RO;
        MU = SIGMA + RO;
        // A pass that reduces nothing ends the loop.
        if (RO == 0) break;
      }
    }

    /// <summary>
    /// Stacks the system as BF = [[B, A], [D, C]] (N + P rows, M + N columns) and reduces it with
    /// RDUCE. If states remain, it reduces the reversed transpose again in AF, then leaves the
    /// leading NU x NU blocks of AF and BF as the pencil whose generalized eigenvalues LTIZeros
    /// reads as the zeros.
    /// </summary>
    internal static void LTIZeros2(ref float[][] A, ref float[][] B, ref float[][] C, ref float[][] D, int M, int NMAX, int N,
       int PMAX, int P, int MAX, float EPS, ref float[][] BF, ref float[][] AF, ref int NU, ref int RANK, ref float[] SUM, ref float[] DUMMY)
    {

      int i, j, k, n, f, h, rho, sigma, col, MDIMA;
      int mu = 0;
      bool ZERO = false;
      float S1 = 0;

      k = M;
      n = N;
      f = P;
      
      // The input columns come first, then the state columns.
      if (k != 0)
      {
        for (i = 0; i <= (n - 1); i += 1)
        {
          for (j = 0; j <= (k - 1); j += 1)
          {
            BF[i][j] = B[i][j];
          };
        };
      }
      for (i = 0; i <= (n - 1); i += 1)
      {
        for (j = 0; j <= (n - 1); j += 1)
        {
          BF[i][j + k] = A[i][j];
        }
      };
      // Output rows go below the state rows, with D under B and C under A.
      if (f != 0)
      {
        if (k != 0)
        {
          for (i = 0; i <= (f - 1); i += 1)
          {
            for (j = 0; j <= (k - 1); j += 1)
            {
              BF[i + n][j] = D[i][j];
            };
          };
        }
        for (i = 0; i <= (f - 1); i += 1)
        {
          for (j = 0; j <= (n - 1); j += 1)
          {
            BF[i + n][j + k] = C[i][j];
          };
        }
      }
      
      // RO starts at the output count and SIGMA at 0 for the first reduction.
      h = f;
      i = 0;

      RDUCE(ref BF, ref MAX, ref k, ref n, ref f, EPS, ref h, ref i, ref mu, ref NU, ref SUM, ref DUMMY);
      RANK = mu;
      // RANK is the rank found in the output block; NU is the remaining state order.
      if (NU != 0)
      {

        // The copy reverses both row and column order while transposing, which swaps the roles of
        // inputs and outputs for the second reduction.
        rho = NU + mu;
        sigma = k + NU;
        for (i = 1; i <= rho; i += 1)
        {
          for (j = 1; j <= sigma; j += 1)
          {
            AF[sigma - j][rho - i] = BF[i - 1][j - 1];
          };
        };
        // Only when the rank is below the input count is a second reduction needed.
        if (mu != k)
        {
          f = k;
          n = NU;
          k = mu;
          h = f - k;
          i = k;
          RDUCE(ref AF, ref MAX, ref k, ref n, ref f, EPS, ref h, ref i, ref mu, ref NU, ref SUM, ref DUMMY);
          if (NU == 0) return;
          sigma = k + NU;
        }
        // BF becomes [0 | I] over the NU remaining rows, the identity half of the pencil.
        for (i = 0; i <= (NU - 1); i += 1)
        {
          for (j = 0; j <= (sigma - 1); j += 1)
          {
            BF[i][j] = 0;
          };
          BF[i][i + k] = 1;
        };
        // Reflections from the right over NU + 1 columns clear the trailing rows of AF. Each one
        // is applied to BF too, so both halves of the pencil see the same transformation.
        if (RANK != 0)
        {
          MDIMA = NU + 1;
          rho = NU + mu;
          col = k;
          for (j = 1; j <= k; j += 1)
          {
            col -= 1;
            for (i = 0; i <= (MDIMA - 1); i += 1)
            {
              DUMMY[i] = AF[rho - 1][col + i];
            };
            HOUSH(ref DUMMY, MDIMA, MDIMA, EPS, ref ZERO, ref S1);
            TR2(ref AF, MAX, ref DUMMY, ref S1, 1, ref rho, ref col, ref MDIMA);
            TR2(ref BF, MAX, ref DUMMY, ref S1, 1, ref NU, ref col, ref MDIMA);
            rho -= 1;
          };
        }
      }
    }
    
    /// <summary>
    /// Single-input single-output only: B is one column, C one row and D a scalar. With empty B and
    /// C there are no zeros and the gain is D.
    /// </summary>
    public static void LTIZeros(TVec z, out float gain, TMtx A, TVec B, TVec C, float D)
    {

      int i, j, k, f, l, rho;
      float norm, eps;
      TMtx auxaf = null; TMtx auxbf = null; TMtx auxres = null;
      TMtx auxa = null; TMtx auxb = null;
      TMtx matB = null; TMtx matC = null; TMtx matD = null;
      TVec wk7 = null; TVec wk8 = null;
      float[][] _a = null; float[][] _b = null; float[][] _c = null; float[][] _d = null;
      float[][] DummyBF, DummyAF;
      float[] _wk7 = null, _wk8 = null;
      int nu = 0, mu = 0;

      // A, B and C must have matching dimensions.
      if (A.Rows != B.Length) throw new Exception("a.Rows <> b.Length");
      if (B.Length != C.Length) throw new Exception("b.Length <> c.Length");

      if ((B.Length == 0) && (C.Length == 0))
      {
        z.Length = 0;
        gain = D;
      }
      else 
      {
        MtxVec.CreateIt(out auxaf, out auxbf, out auxres);
        MtxVec.CreateIt(out auxa, out auxb);
        MtxVec.CreateIt(out matB, out matC, out matD);
        MtxVec.CreateIt(out wk8, out wk7);
        try
        {
        // The vectors are wrapped as n x 1, 1 x n and 1 x 1 matrices to match the jagged-array
        // interface.
        matB.Size(B.Length, 1, false, false); matB.SetCol(B, 0, 0, 0, B.Length);
        matC.Size(1, C.Length, false, false); matC.SetRow(C, 0, 0, 0, C.Length);
        matD.Size(1, 1, false, false); matD.Values.set_Items(0, 0, D);

        // The rank threshold scales with the Frobenius norm of A; a norm of 10 gives eps ≈
        // 2.38e-06.
        norm = A.NormFro(); eps = (float)(2.384186e-07 * norm);
        // One input, one output and A.Rows states, so the work pencils are (n + 1) x (n + 1).
        k = 1; j = A.Rows; f = 1; l = C.Length; rho = A.Rows;
        i = j + f;
        wk7.Length = Math387.Max(k, f); wk8.Length = Math387.Max(k + j, j + f);
        auxaf.Size(j + f, k + j, false, false);
        auxbf.Size(j + f, k + j, false, false);

        // Jagged views of the matrices are made for LTIZeros2 and dismissed in finally before
        // auxbf and auxaf are read again.
        MtxVec.Enlist(A, matB, matC, matD, ref _a, ref _b, ref _c, ref _d);
        MtxVec.EnlistIt(auxbf, auxaf, out DummyBF, out DummyAF);
        MtxVec.EnlistIt(wk7, wk8, out _wk7, out _wk8);
          try
          {
        LTIZeros2(ref _a, ref _b, ref _c, ref _d, k, rho, j, l, f, i,
           eps, ref DummyBF, ref DummyAF, ref nu, ref mu, ref _wk7, ref _wk8);
          }
          finally
          {
        MtxVec.DismissIt(ref _a, ref _b, ref _c, ref _d);
        MtxVec.DismissIt(auxbf, auxaf, ref DummyBF, ref DummyAF);
        MtxVec.DismissIt(wk8, ref _wk8);
        MtxVec.DismissIt(ref _wk7);
          }
        // The zeros are the eigenvalues of AF * BF^-1 over the leading nu x nu blocks.
        if (nu > 0)
        {
          auxb.Size(nu, nu, false, false); auxa.Size(nu, nu, false, false);
          auxb.Copy(auxbf, 0, 0, 0, 0, nu, nu, false);
          auxa.Copy(auxaf, 0, 0, 0, 0, nu, nu, false);
          auxb.Inv();
          auxres.Mul(auxa, auxb);
          auxres.Eig(z, TMtxType.mtGeneral);
        }
        // The gain is entry (nu, 0) of auxbf, multiplied by the diagonal entries of auxbf from nu
        // + 1 on when nu is below the state count. For n = 3 and nu = 1 those are diagonal entries
        // 2 and 3.
        if (nu == A.Rows) gain = (float)(auxbf.get_DefArray(nu, 0)); else
        {
          wk8.Diag(auxbf, 0);
          wk8.Product(out float scalar, nu + 1, wk8.Length - (nu + 1));
          gain = (float)(auxbf.get_DefArray(nu, 0) * scalar);
        }

        }
        finally
        {
        MtxVec.FreeIt(ref auxaf, ref auxbf, ref auxres);
        MtxVec.FreeIt(ref auxa, ref auxb);
        MtxVec.FreeIt(ref matB, ref matC, ref matD);
        MtxVec.FreeIt(ref wk8, ref wk7);
        }
      }
    }
  }
  }
