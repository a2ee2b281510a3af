/*
 * Holds one trace of spectral data as four vectors (amplitude, frequency, time and phase) together
 * with the timing of the spectra it came from. Setting SpectralSamplingFrequency derives
 * SpectralDt and SpectralSamplingTime from it and from Freq's length. Those two read-only values
 * change only through that setter or through Assign. The vectors are created in the constructor
 * and freed once in Dispose.
 */
namespace Zalveria.Signal.Single
{
	using Zalveria.Math.Single;
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Borland.Delphi;
	
	[TUnitName("Zalveria.Signal.Single.SignalAnalysis")]
	public partial class TTraceItem : MarshalByRefObject, IDisposable
	{
		/// <summary>
		/// Public fields created by the constructor and owned by this item; Dispose frees them.
		/// </summary>
		public TVec Amplt = null, Freq = null, Time = null, Phase;
		internal int FMarkIndex = 0;
		internal float FSpectralDt;
		internal float FSpectralSamplingFrequency;
		internal float FSpectralSamplingTime;
		internal float FSpectralTimeOffset;
		protected internal bool Disposed_;
		
		internal void SetMarkIndex([In] int Value)
		{
			FMarkIndex = Value;
		}
		
		/// <summary>
		/// The derivation runs only when the value changes. With 10 Hz and 50 frequency points,
		/// SpectralDt is 0.1 s and SpectralSamplingTime is 5 s. A value of 0 gives an infinite Dt.
		/// A later change in Freq's length is not reflected until the frequency changes again.
		/// </summary>
		internal void SetSpectralSamplingFrequency([In] float Value)
		{
			if (Value != FSpectralSamplingFrequency)
			{
				FSpectralSamplingFrequency = Value;
				FSpectralDt = (float) (1d / SpectralSamplingFrequency);
				FSpectralSamplingTime = (float) ((double) Freq.Length * FSpectralDt);
			}
		}
		
		internal void SetSpectralTimeOffset([In] float Value)
		{
			FSpectralTimeOffset = Value;
		}
		
		[Browsable(false)]
		public int MarkIndex
		{
			get
			{
				int Result;
				Result = FMarkIndex;
				return Result;
			}
			set
			{
				SetMarkIndex(value);
			}
		}
		
		[Browsable(false)]
		public float SpectralTimeOffset
		{
			get
			{
				float Result;
				Result = FSpectralTimeOffset;
				return Result;
			}
			set
			{
				SetSpectralTimeOffset(value);
			}
		}
		
		[Browsable(false)]
		public float SpectralSamplingTime
		{
			get
			{
				float Result;
				Result = FSpectralSamplingTime;
				return Result;
			}
		}
		
		/// <summary>
		/// Only the vectors are allocated here, and the timing fields start at 0.
		/// </summary>
		public TTraceItem() : base()
		{
			Amplt = new TVec();
			Freq = new TVec();
			Time = new TVec();
			Phase = new TVec();
		}
		
		/// <summary>
		/// Frees the four vectors once; Disposed_ makes further calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Borland.Delphi.TObjectHelper.Free(Amplt);
				Borland.Delphi.TObjectHelper.Free(Phase);
				Borland.Delphi.TObjectHelper.Free(Time);
				Borland.Delphi.TObjectHelper.Free(Freq);
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Vectors are copied before the sampling frequency so that the derived sampling time uses
		/// the copied Freq length; the sampling time is copied too, as an unchanged frequency does not
		/// derive it again. A source of any other type is ignored.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Src)
		{
			if (Src is TTraceItem)
			{
				TTraceItem temp = Src as TTraceItem;
				Amplt.Copy(temp.Amplt);
				Freq.Copy(temp.Freq);
				Time.Copy(temp.Time);
				Phase.Copy(temp.Phase);
				SpectralTimeOffset = temp.SpectralTimeOffset;
				SpectralSamplingFrequency = temp.SpectralSamplingFrequency;
				FSpectralSamplingTime = temp.FSpectralSamplingTime;
			}
		}
		
		[Category("Behavior")]
		[Description("Sampling frequency with which the spectrums are being sampled.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(true)]
		[DefaultValue(1d)]
		public float SpectralSamplingFrequency
		{
			get
			{
				float Result;
				Result = FSpectralSamplingFrequency;
				return Result;
			}
			set
			{
				SetSpectralSamplingFrequency(value);
			}
		}
		
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Time in seconds between consecutive spectrums.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(1d)]
		public float SpectralDt
		{
			get
			{
				float Result;
				Result = FSpectralDt;
				return Result;
			}
		}

		/// <summary>
		/// Runs the SignalAnalysis unit's class constructor before this type is first used.
		/// </summary>
		static TTraceItem()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
		}
		
	}
	
}
