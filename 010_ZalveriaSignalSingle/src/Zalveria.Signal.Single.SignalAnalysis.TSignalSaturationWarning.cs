/*
 * Watches a signal for values that reach the converter limits and keeps three clip flags, but
 * passes no data on. The limits follow from PrecisionBits and Signed through UpdateRange, which
 * each of those setters calls only when the value changes. Each InternalUpdate takes the max and
 * min of the input block and sets the current flag. It latches the overall flag until Reset and
 * holds the short-term flag for ShortTermWindow seconds.
 */
namespace Zalveria.Signal.Single
{
	using Zalveria.Math.Single;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using Borland.Delphi;
	using PA27 = Zalveria.Math.Single.TDenseMtxVec;
	using PA37_1 = Zalveria.Signal.Single.TPipeState;
	
	[TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	[ToolboxBitmap(typeof(TSignalSaturationWarning), "TSignalSaturationWarning.bmp")]
	[ToolboxItem(true)]
	public partial class TSignalSaturationWarning : TSignal
	{
		/// <summary>
		/// Seconds of input accumulated since the short-term flag was last set or re-evaluated.
		/// </summary>
		internal float Timer = (float) 0;
		internal bool FSigned = false;
		internal float FShortTermWindow = 0;
		internal int FPrecisionBits = 0;
		internal bool fClipped = false;
		internal bool fClippedShort = false;
		internal bool fClippedCurrent = false;
		internal float FTopLimit = 0;
		internal float FBottomLimit = 0;
		
		/// <summary>
		/// Signed limits are 99% of 2^(bits-1). For 16 bits the top is 32440.32 and the bottom is
		/// -32439.32. Unsigned limits are 0 and 2^bits - 1, which is 65535 for 16 bits.
		/// </summary>
		internal void UpdateRange()
		{
			if (FSigned)
			{
				FTopLimit = (float) ((double) (float) ((double) ((float) (Zalveria.Math.Single.Units.Math387.Exp2(FPrecisionBits - 1))) * 0.99));
				FBottomLimit = (float) (-(double) FTopLimit + 1);
			}
			else
			{
				FTopLimit = (float) (Zalveria.Math.Single.Units.Math387.Exp2(FPrecisionBits) - 1);
				FBottomLimit = (float) 0;
			}
		}
		
		internal void SetPrecisionBits([In] int Value)
		{
			if (FPrecisionBits != Value)
			{
				FPrecisionBits = Value;
				UpdateRange();
			}
		}
		
		internal void SetShortTermWindow([In] float Value)
		{
			FShortTermWindow = Value;
		}
		
		internal void SetSigned([In] bool Value)
		{
			if (FSigned != Value)
			{
				FSigned = Value;
				UpdateRange();
			}
		}
		
		protected override PA37_1 InternalUpdate()
		{
			PA37_1 Result;
			fClippedCurrent = false;
			PA27 t = default(PA27);
			PA37_1 temp = default(PA37_1);
			float t_1 = default(float);
			float t_2 = default(float);
			t = Input.Data as PA27;
			t.MaxMin(out t_1, out t_2);
			// A value equal to a limit already counts as clipped.
			if ((t_1 >= FTopLimit) || (t_2 <= FBottomLimit))
			{
				fClippedCurrent = true;
			}
			// While the short-term flag is set it is held, and each block adds its duration to
			// Timer. Once Timer passes the window, the flag takes the current block's state. With
			// a 5 s window and 2 s blocks, a clip in the first block keeps the flag set through
			// timer values 2 and 4, and the flag is re-evaluated at 6.
			if (fClippedShort)
			{
				Timer = (float) (Timer + Input.SamplingTime);
				if (Timer > FShortTermWindow)
				{
					Timer = (float) 0;
					fClippedShort = fClippedCurrent;
				}
			}
			else
			{
				// While the flag is clear, it follows the current block at once and the hold timer
				// restarts.
				fClippedShort = fClippedCurrent;
				Timer = (float) 0;
			}
			if (fClippedCurrent)
			{
				fClipped = true;
			}
			// No samples are output, and every call reports pipeOK.
			Data.Size(0);
			temp = PA37_1.pipeOK;
			Result = temp;
			return Result;
			
		}
		
		/// <summary>
		/// Clears the flags and the timer; the limits stay as set.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			Timer = (float) 0;
			fClipped = false;
			fClippedShort = false;
			fClippedCurrent = false;
		}
		
		public float LowerLimit()
		{
			float Result;
			Result = FBottomLimit;
			return Result;
		}
		
		public float UpperLimit()
		{
			float Result;
			Result = FTopLimit;
			return Result;
		}
		
		public bool Clipped()
		{
			bool Result;
			Result = fClipped;
			return Result;
		}
		
		public bool ClippedShort()
		{
			bool Result;
			Result = fClippedShort;
			return Result;
		}
		
		public bool ClippedCurrent()
		{
			bool Result;
			Result = fClippedCurrent;
			return Result;
		}
		
		/// <summary>
		/// PrecisionBits is set directly, and then Signed goes through SetSigned. Because FSigned
		/// starts false, that call runs UpdateRange and computes the 16-bit signed limits.
		/// </summary>
		public TSignalSaturationWarning(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			this.FPrecisionBits = 16;
			this.Signed = true;
			this.FShortTermWindow = 5f;
		}

		public TSignalSaturationWarning() : this((System.ComponentModel.Component) null)
		{
			this.Site = null;
		}
		
		public TSignalSaturationWarning(System.ComponentModel.IContainer Container) : this()
		{
			Container.Add(this);
		}
		
		[DefaultValue(16)]
		[Browsable(true)]
		[Description("Defines the dynamic range of the A/D and data.")]
		[Category("Behavior")]
		public int PrecisionBits
		{
			get
			{
				int Result;
				Result = FPrecisionBits;
				return Result;
			}
			set
			{
				SetPrecisionBits(value);
			}
		}
		
		[Category("Behavior")]
		[Description("Signal is signed, if approximately centered around zero.")]
		[DefaultValue(true)]
		[Browsable(true)]
		public bool Signed
		{
			get
			{
				bool Result;
				Result = FSigned;
				return Result;
			}
			set
			{
				SetSigned(value);
			}
		}
		
		[Description("Defines the \"clipp-hold\" time in seconds after which the ClippedShort flag is reset.")]
		[DefaultValue(5d)]
		[Category("Behavior")]
		[Browsable(true)]
		public float ShortTermWindow
		{
			get
			{
				float Result;
				Result = FShortTermWindow;
				return Result;
			}
			set
			{
				SetShortTermWindow(value);
			}
		}
		
		static TSignalSaturationWarning()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
		}
		
	}
	
}
