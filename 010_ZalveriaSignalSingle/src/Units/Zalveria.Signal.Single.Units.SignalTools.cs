using System;
using System.Runtime.InteropServices;
using Zalveria.Math.Single;
using Zalveria.Math.Single.Units;
namespace Zalveria.Signal.Single.Units
{
	/// <summary>
    /// SignalTools: Tools for the Signal Package
    /// </summary>
	public sealed class SignalTools
	{
		public const string SignalEditorNamespace = "Zalveria.Signal";
		public const string SignalEditorAssembly = "Zalveria.Signal.Editors.dll";
		public static int SignalTextColumnWidth;

		static SignalTools()
		{
			// Default width of the text column.
			SignalTextColumnWidth = 18;
		}

		/*
		===

		## <a name="CopySpectrum"/>    CopySpectrum

		 Copy a range

		> **PROCEDURE CopySpectrum (Src, Dst : TSpectrum; SrcIndex, Index, Len : Integer)** 

		__Src__

		: In. Source spectum

		
		__Dst__

		: Out. Destination spectrum

		
		__SrcIndex__

		: In. Source index

		
		__Index__

		: In. Destination index

		
		__Len__

		: In. Length of range
		*/
		/// <summary>
		/// CopySpectrum* Copy a range

		/// </summary>
		public static void CopySpectrum(TSpectrum Src, TSpectrum Dst, int SrcIndex, int Index, int Len)
		{
			// Ranges are taken as they are; Src and Dst must both hold Index + Len and SrcIndex +
			// Len elements.
			Dst.Amplt.Copy(Src.Amplt, SrcIndex, Index, Len);
			// Phases are copied only when the source keeps them; otherwise Dst keeps its old phase
			// values.
			if (Src.PhaseMode != TPhaseMode.pmIgnore)
				Dst.Phase.Copy(Src.Phase, SrcIndex, Index, Len);
			// The sampling frequency is always taken over, so the copied bins keep their frequency
			// spacing.
			Dst.SamplingFrequency = Src.SamplingFrequency;
		}


		/*
		===

		## <a name="CompareFreq"/>    CompareFreq

		 Compares two marks by frequency

		> **FUNCTION CompareFreq (Item1, Item2 : TObject) : Integer** 

		__Item1__

		: In. First item

		
		__Item2__

		: In. Second item

		Function result = 1 if Item1 > Item2, 0 if equal, -1 if Item1 < Item2
		*/
		/// <summary>
		/// CompareFreq* Compares two marks by frequency

		/// </summary>
		internal static int CompareFreq(object Item1, object Item2)
		{
			int Result = 0;
			// An item that is not a TMarkRecord, or a null item, makes the cast null and raises an
			// exception.
			if ((Item1 as TMarkRecord).Freq < (Item2 as TMarkRecord).Freq)
				Result = -1;

			// NaN compares false both ways, so it counts as equal to any value, which can break a
			// sort order.
			if ((Item1 as TMarkRecord).Freq > (Item2 as TMarkRecord).Freq)
				Result = 1;
			return Result;
		}

		/*
		===

		## <a name="CompareAmplt"/>    CompareAmplt

		 Compares two marks by amplitude

		> **FUNCTION CompareAmplt (Item1, Item2 : TObject) : Integer** 

		__Item1__

		: In. First item

		
		__Item2__

		: In. Second item

		Function result = 1 if Item1 > Item2, 0 if equal, -1 if Item1 < Item2
		*/
		/// <summary>
		/// CompareAmplt* Compares two marks by amplitude

		/// </summary>
		internal static int CompareAmplt(object Item1, object Item2)
		{
			int Result = 0;
			if ((Item1 as TMarkRecord).Amplt < (Item2 as TMarkRecord).Amplt)
				Result = -1;

			if ((Item1 as TMarkRecord).Amplt > (Item2 as TMarkRecord).Amplt)
				Result = 1;
			return Result;
		}

		/*
		===

		## <a name="ComparePhase"/>    ComparePhase

		 Compares two marks by phase

		> **FUNCTION ComparePhase (Item1, Item2 : TObject) : Integer** 

		__Item1__

		: In. First item

		
		__Item2__

		: In. Second item

		Function result = 1 if Item1 > Item2, 0 if equal, -1 if Item1 < Item2
		*/
		/// <summary>
		/// ComparePhase* Compares two marks by phase

		/// </summary>
		internal static int ComparePhase(object Item1, object Item2)
		{
			int Result = 0;
			if ((Item1 as TMarkRecord).Phase < (Item2 as TMarkRecord).Phase)
				Result = -1;

			if ((Item1 as TMarkRecord).Phase > (Item2 as TMarkRecord).Phase)
				Result = 1;
			return Result;
		}

		/*
		===

		## <a name="CompareTime"/>    CompareTime

		 Compares two marks by time

		> **FUNCTION CompareTime (Item1, Item2 : TObject) : Integer** 

		__Item1__

		: In. First item

		
		__Item2__

		: In. Second item

		Function result = 1 if Item1 > Item2, 0 if equal, -1 if Item1 < Item2
		*/
		/// <summary>
		/// CompareTime* Compares two marks by time

		/// </summary>
		internal static int CompareTime(object Item1, object Item2)
		{
			int Result = 0;
			if ((Item1 as TMarkRecord).Time < (Item2 as TMarkRecord).Time)
				Result = -1;

			if ((Item1 as TMarkRecord).Time > (Item2 as TMarkRecord).Time)
				Result = 1;
			return Result;
		}

		/*
		===

		## <a name="MarkRecordsToBytes"/>    MarkRecordsToBytes

		 Transform mark array to byte array

		> **PROCEDURE MarkRecordsToBytes (Src : TMarkRecordDoubleArray; VAR Dst : TByteArray; ByteCount : Integer)** 

		__Src__

		: In. TMarkRecordDouble array

		
		__Dst__

		: Out. TByte array

		
		__ByteCount__

		: In. Size of the TMarkRecordDouble array in bytes
		*/
		/// <summary>
		/// MarkRecordsToBytes* Transform mark array to byte array

		/// </summary>
		internal static void MarkRecordsToBytes([In] TMarkRecordDouble[] Src, ref byte[] Dst, int ByteCount)
		{
			// A ByteCount of 0 copies nothing and pins nothing.
			if (ByteCount != 0)
			{
				GCHandle SrcPin = default(GCHandle);
				GCHandle DstPin = default(GCHandle);
				IntPtr pSrc, pDst;
				// Both arrays are pinned so the collector cannot move them during the native copy;
				// ByteCount must not exceed either array size in bytes.
				SrcPin = GCHandle.Alloc(Src, GCHandleType.Pinned);
				DstPin = GCHandle.Alloc(Dst, GCHandleType.Pinned);
				pSrc = Marshal.UnsafeAddrOfPinnedArrayElement(Src, 0);
				pDst = Marshal.UnsafeAddrOfPinnedArrayElement(Dst, 0);
				Ippspl.ippsCopy_8u_pp(pSrc, 0, pDst, 0, ByteCount);
				// The handles are freed only when the copy returns; an exception thrown by the
				// copy would leave both arrays pinned.
				SrcPin.Free();
				DstPin.Free();
			}
		}

		/*
		===

		## <a name="BytesToMarkRecords"/>    BytesToMarkRecords

		 Transform byte array to mark array

		> **PROCEDURE BytesToMarkRecords (Src : TByteArray; VAR Dst : TMarkRecordDoubleArray; ByteCount : Integer)** 

		__Src__

		: In. TByte array

		
		__Dst__

		: Out. TMarkRecordDouble array

		
		__ByteCount__

		: In. Size of the TMarkRecordDouble array in bytes
		*/
		/// <summary>
		/// BytesToMarkRecords* Transform byte array to mark array

		/// </summary>
		internal static void BytesToMarkRecords([In] byte[] Src, ref TMarkRecordDouble[] Dst, int ByteCount)
		{
			// Dst must already be sized to hold ByteCount bytes; it is not resized here.
			if (ByteCount != 0)
			{
				GCHandle SrcPin = default(GCHandle);
				GCHandle DstPin = default(GCHandle);
				IntPtr pSrc, pDst;
				SrcPin = GCHandle.Alloc(Src, GCHandleType.Pinned);
				DstPin = GCHandle.Alloc(Dst, GCHandleType.Pinned);
				pSrc = Marshal.UnsafeAddrOfPinnedArrayElement(Src, 0);
				pDst = Marshal.UnsafeAddrOfPinnedArrayElement(Dst, 0);
				Ippspl.ippsCopy_8u_pp(pSrc, 0, pDst, 0, ByteCount);
				SrcPin.Free();
				DstPin.Free();
			}
		}
	}
}
