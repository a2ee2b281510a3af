using System;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
using Zalveria.Signal.Single.Native;
using MtxVec = Zalveria.Math.Single.Units.MtxVec;

namespace Zalveria.Signal.Single.Units
{
	public sealed partial class SignalUtils
	{
		//-------------------------
		// native FIR and IIR states (MtxVec.Spls5.dll); complex taps and data go over as (re, im) pairs

		public static IppStatus ippsFirInitAlloc(ref IntPtr State, float[] Taps, int TapsIndex, int TapsLen)
		{
			return NativeMethods.FIRInitAlloc_32f(ref State, Taps, TapsIndex, TapsLen, null, 0);
		}

		public static IppStatus ippsFirInitAlloc(ref IntPtr State, TCplx[] Taps, int TapsIndex, int TapsLen)
		{
			return NativeMethods.FIRInitAlloc_32fc(ref State, Native.IppProxies.Pack(Taps, TapsIndex, TapsLen), 0, TapsLen, null, 0);
		}

		/// <summary>Multirate FIR state: the input is up-sampled by UpFactor, filtered and down-sampled by DownFactor.</summary>
		public static IppStatus ippsFirMRInitAlloc(ref IntPtr State, float[] Taps, int TapsIndex, int TapsLen, int UpFactor, int UpPhase, int DownFactor, int DownPhase)
		{
			return NativeMethods.FIRMRInitAlloc_32f(ref State, Taps, TapsIndex, TapsLen, UpFactor, UpPhase, DownFactor, DownPhase, null, 0);
		}

		public static IppStatus ippsFirMRInitAlloc(ref IntPtr State, TCplx[] Taps, int TapsIndex, int TapsLen, int UpFactor, int UpPhase, int DownFactor, int DownPhase)
		{
			return NativeMethods.FIRMRInitAlloc_32fc(ref State, Native.IppProxies.Pack(Taps, TapsIndex, TapsLen), 0, TapsLen, UpFactor, UpPhase, DownFactor, DownPhase, null, 0);
		}

		public static void ippsFirFree(IntPtr State)
		{
			NativeMethods.FIRFree_32f(State);
		}

		public static void ippsFirFreeC(IntPtr State)
		{
			NativeMethods.FIRFree_32fc(State);
		}

		public static void ippsFirOne(float Src, out float Dst, IntPtr State)
		{
			Dst = 0;
			NativeMethods.FIROne_32f(Src, ref Dst, State);
		}

		public static void ippsFirOneC(ref TCplx Src, out TCplx Dst, IntPtr State)
		{
			Dst = new TCplx();
			NativeMethods.FIROne_32fc(ref Src, ref Dst, State);
		}

		/// <summary>NumIters filter iterations: NumIters*DownFactor samples in, NumIters*UpFactor out.</summary>
		public static void ippsFirMany(float[] Src, int SrcIndex, float[] Dst, int DstIndex, int NumIters, IntPtr State)
		{
			NativeMethods.FIR_32f(Src, SrcIndex, Dst, DstIndex, NumIters, State);
		}

		/// <summary>As ippsFirMany; the in and out counts depend on the state's factors, so the arrays
		/// are passed on from the indexes to their ends.</summary>
		public static void ippsFirManyC(TCplx[] Src, int SrcIndex, TCplx[] Dst, int DstIndex, int NumIters, IntPtr State)
		{
			float[] d = Native.IppProxies.Pack(Dst, DstIndex, -1);
			NativeMethods.FIR_32fc(Native.IppProxies.Pack(Src, SrcIndex, -1), 0, d, 0, NumIters, State);
			Native.IppProxies.Unpack(d, Dst, DstIndex, -1);
		}

		/// <summary>Direct-form IIR state of the given order from Order+1 numerator and Order+1
		/// denominator coefficients.</summary>
		public static IppStatus ippsIIRInitAlloc(ref IntPtr State, float[] Taps, int TapsIndex, int Order)
		{
			return NativeMethods.IIRInitAlloc_32f(ref State, Taps, TapsIndex, Order, null, 0);
		}

		public static IppStatus ippsIIRInitAllocc(ref IntPtr State, TCplx[] Taps, int TapsIndex, int Order)
		{
			return NativeMethods.IIRInitAlloc_32fc(ref State, Native.IppProxies.Pack(Taps, TapsIndex, 2 * (Order + 1)), 0, Order, null, 0);
		}

		public static void ippsIIRFree(IntPtr State)
		{
			NativeMethods.IIRFree_32f(State);
		}

		public static void ippsIIRFreec(IntPtr State)
		{
			NativeMethods.IIRFree_32fc(State);
		}

		//-------------------------
		// median filter and integer delay on streams; the state keeps the tail of the previous block

		/// <summary>Median of the MaskSize samples centred on each of Data[Index..Index+Len), in place;
		/// samples outside the vector count as 0 and an even mask is shortened by one. Len = -1 goes to the end.</summary>
		public static void MedianFilter(TVec Data, int MaskSize, int Index, int Len)
		{
			if (Data.Complex) Math387.ERaise("MedianFilter: Data.Complex = true");
			if (Len < 0) Len = Data.Length - Index;
			if (Len == 0) return;
			IppStatus status = NativeMethods.FilterMedian_32f_I(Data.SData, Data.SDataIndex(Index), Len, MaskSize);
			if (status != IppStatus.ippStsNoErr) Math387.ERaise("ippsFilterMedian failed with error " + (int)status);
		}

		/// <summary>Prepares a running median over MaskSize samples (an even size is shortened by one).</summary>
		public static void MedianInit(int MaskSize, ref TMedianState State)
		{
			if (MaskSize < 1) Math387.ERaise("MedianInit: MaskSize < 1");
			State.Length = MaskSize - 1 + (MaskSize & 1);
			MtxVec.CreateIt(out State.History);
			State.History.Size(State.Length - 1, false);
			State.History.SetZero();
		}

		/// <summary>Running median: Dst[i] is the median of the MaskSize input samples up to and including
		/// Src[i], the earlier blocks (zeros before the first) supplying the samples before Src[0].</summary>
		public static void MedianFilter(TVec Src, TVec Dst, TMedianState State)
		{
			if (Src.Complex) Math387.ERaise("MedianFilter: Src.Complex = true");
			int n = Src.Length, h = State.Length - 1;
			Dst.Size(n, false);
			if (n == 0) return;
			float[] buf = new float[h + n], med = new float[h + n];
			Array.Copy(State.History.SData, State.History.SDataIndex(0), buf, 0, h);
			Array.Copy(Src.SData, Src.SDataIndex(0), buf, h, n);
			IppStatus status = NativeMethods.FilterMedian_32f(buf, 0, med, 0, h + n, State.Length);
			if (status != IppStatus.ippStsNoErr) Math387.ERaise("ippsFilterMedian failed with error " + (int)status);
			Array.Copy(med, h / 2, Dst.SData, Dst.SDataIndex(0), n);
			Array.Copy(buf, n, State.History.SData, State.History.SDataIndex(0), h);
		}

		public static void MedianFree(ref TMedianState State)
		{
			DelayFree(ref State);
		}

		/// <summary>Prepares a delay line of Delay samples, initially zero.</summary>
		public static void DelayInit(int Delay, ref TMedianState State)
		{
			if (Delay < 0) Math387.ERaise("DelayInit: Delay < 0");
			State.Length = Delay;
			MtxVec.CreateIt(out State.History);
			State.History.Size(Delay, false);
			State.History.SetZero();
		}

		/// <summary>Dst is Src delayed by the state's delay, continuing the stream of the earlier blocks.</summary>
		public static void DelayFilter(TVec Src, TVec Dst, TMedianState State)
		{
			int n = Src.Length, d = State.Length;
			TVec all, hist = State.History;
			if (hist.Complex != Src.Complex)
			{
				hist.Size(d, Src.Complex);
				hist.SetZero();
			}
			MtxVec.CreateIt(out all);
			try
			{
				all.Size(d + n, Src.Complex);
				all.Copy(hist, 0, 0, d);
				all.Copy(Src, 0, d, n);
				Dst.Size(n, Src.Complex);
				Dst.Copy(all, 0, 0, n);
				hist.Copy(all, n, 0, d);
			}
			finally
			{
				MtxVec.FreeIt(ref all);
			}
		}

		public static void DelayFree(ref TMedianState State)
		{
			MtxVec.FreeIt(ref State.History);
			State.Length = 0;
		}
	}
}
