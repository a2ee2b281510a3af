/*
 * Reduces an incoming signal for browsing at three zoom levels. Each InternalUpdate call passes
 * new input to Buffer1, which cuts it into blocks of Increment samples. The maximum and minimum of
 * each block are appended as a pair to Data1, and Buffer2 cuts Data1 into blocks whose max/min
 * pairs go to Data2. StoreBuffer1 keeps the raw samples and StoreBuffer2 keeps the Data1 pairs,
 * and OverviewLevel selects whether StoreBuffer1, StoreBuffer2 or Data2 is copied to the output.
 * The level only rises, from 0 to 1 when the raw store passes SpanLimit and from 1 to 2 when the
 * pair store passes twice SpanLimit, and only Reset returns it to 0.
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
	[ToolboxBitmap(typeof(TSignalBrowseBuffer), "TSignalBrowseBuffer.bmp")]
	[ToolboxItem(true)]
	public partial class TSignalBrowseBuffer : TSignal
	{
		/// <summary>
		/// Selects the output source: 0 is raw samples, 1 the first max/min reduction and 2 the
		/// second. InternalUpdate raises it and Reset clears it.
		/// </summary>
		internal int OverviewLevel;
		/// <summary>
		/// Allocated capacity of Data2, which is larger than the in-use length exposed through its
		/// sub-range. A value of 0 forces the next IncreaseData2 to reallocate.
		/// </summary>
		internal int Data2Len = 0;
		internal int Data1Len = 0;
		internal bool FIsOverview = false;
		internal int FSpanLimit = 0;
		internal TSignalBuffer Buffer1 = null;
		internal TSignalBuffer Buffer2 = null;
		internal TSignalStoreBuffer StoreBuffer1 = null;
		internal TSignalStoreBuffer StoreBuffer2 = null;
		internal TSignal Data1 = null;
		internal TSignal Data2 = null;
		internal int FIncrement = 0;
		
		/// <summary>
		/// Makes room for one more max/min pair at the end of Data2. When two extra slots exceed
		/// the capacity, the full range is restored and the vector is resized to 1.5 times its
		/// length, but at least 20: from empty it becomes 20, and from 20 it becomes 30. The
		/// sub-range then exposes the old length plus 2, so the caller writes the pair at Length-2
		/// and Length-1.
		/// </summary>
		internal void IncreaseData2()
		{
			int temp = Data2.Length + 2;
			if (temp > Data2Len)
			{
				Data2.Data.SetFullRange();
				Data2.Data.Resize(Zalveria.Math.Single.Units.Math387.Max((int) System.Math.Round(Data2.Length * 1.5), 20), false);
				Data2Len = Data2.Length;
			}
			Data2.Data.SetSubRange(0, temp);
		}
		
		/// <summary>
		/// Same growth rule as IncreaseData2, applied to Data1 and Data1Len.
		/// </summary>
		internal void IncreaseData1()
		{
			int temp_1 = Data1.Length + 2;
			if (temp_1 > Data1Len)
			{
				Data1.Data.SetFullRange();
				Data1.Data.Resize(Zalveria.Math.Single.Units.Math387.Max((int) System.Math.Round(Data1.Length * 1.5), 20), false);
				Data1Len = Data1.Length;
			}
			Data1.Data.SetSubRange(0, temp_1);
		}
		
		internal void SetIncrement([In] int Value)
		{
			FIncrement = Value;
		}
		
		internal void SetSpanLimit([In] int Value)
		{
			FSpanLimit = Value;
		}
		
		protected override PA37_1 InternalUpdate()
		{
			PA37_1 Result;
			int l1 = 0;
			PA37_1 temp = default(PA37_1);
			float t = default(float);
			float t_1 = default(float);
			bool[] f = new bool[]{false, false, false};
			PA27 t_2 = default(PA27);
			float t_3 = default(float);
			float t_4 = default(float);
			PA27 t_5 = default(PA27);
			// Buffer1 and StoreBuffer1 read the same input. Block length is taken from Increment
			// on every call, so a changed Increment affects the next blocks.
			Buffer1.Input = Input;
			StoreBuffer1.Input = Input;
			Buffer1.Length = Increment;
			Buffer2.Length = Increment;
			Buffer1.Write();
			// Each complete block yields its maximum and minimum in Data1, and f[1] records that a
			// block was reduced. Data1's rate is the input rate divided by Increment: 1000 Hz with
			// Increment 40 gives 25 Hz.
			while (Buffer1.Read())
			{
				f[1] = true;
				t_2 = Buffer1.Data as PA27;
				t_2.MaxMin(out t, out t_1);
				IncreaseData1();
				l1 = Data1.Length;
				Data1.set_Values(l1 - 2, t);
				Data1.set_Values(l1 - 1, t_1);
				Data1.SamplingFrequency = (float) ((double) Buffer1.SamplingFrequency / Increment);
			}
			// StoreBuffer2 reads Data1, so it must be updated before Data1 is cleared below. From
			// level 2 on it is emptied instead.
			if (OverviewLevel < 2)
			{
				StoreBuffer2.Update();
			}
			else
			{
				StoreBuffer2.Reset();
			}
			Buffer2.Write();
			// Buffer2 has already taken Data1's pairs, so Data1 is emptied and its capacity
			// counter is zeroed. The next call then appends only new pairs, and IncreaseData1
			// reallocates.
			Data1.Data.Reset();
			Data1Len = 0;
			// Second reduction: each Increment values of Data1 give a max/min pair in Data2. Only
			// Reset empties Data2. Continuing the example, Data2's rate is 25/40 = 0.625 Hz.
			while (Buffer2.Read())
			{
				f[2] = true;
				t_5 = Buffer2.Data as PA27;
				t_5.MaxMin(out t_3, out t_4);
				IncreaseData2();
				l1 = Data2.Length;
				Data2.set_Values(l1 - 2, t_3);
				Data2.set_Values(l1 - 1, t_4);
				Data2.SamplingFrequency = (float) ((double) Buffer2.SamplingFrequency / Increment);
			}
			// Raw samples are stored only while the store is below SpanLimit and no overview has
			// been reached. Otherwise the store is emptied.
			if (StoreBuffer1.Length < FSpanLimit)
			{
				if (!IsOverview())
				{
					f[0] = true;
					StoreBuffer1.Update();
				}
				else
				{
					StoreBuffer1.Reset();
				}
			}
			else
			{
				StoreBuffer1.Reset();
			}
			// Stays pipeStream unless the source of the current level received new data in this
			// call.
			temp = PA37_1.pipeStream;
			switch (OverviewLevel)
			{
				case 0:
					Data.Copy(StoreBuffer1.Data);
					SamplingFrequency = StoreBuffer1.SamplingFrequency;
					if (f[0])
					{
						temp = PA37_1.pipeOK;
					}
					// Passing SpanLimit switches to the first reduction. The raw store is dropped
					// because level 1 reads StoreBuffer2.
					if (StoreBuffer1.Length > FSpanLimit)
					{
						OverviewLevel = 1;
						FIsOverview = true;
						StoreBuffer1.Reset();
					}
					break;
				case 1:
					Data.Copy(StoreBuffer2.Data);
					SamplingFrequency = StoreBuffer2.SamplingFrequency;
					if (f[1])
					{
						temp = PA37_1.pipeOK;
					}
					// The first reduction switches at twice SpanLimit, which is 65572 values with
					// the default SpanLimit.
					if (StoreBuffer2.Length > (FSpanLimit << 1))
					{
						OverviewLevel = 2;
						FIsOverview = true;
						StoreBuffer2.Reset();
					}
					break;
				case 2:
					Data.Copy(Data2.Data);
					// The output rate is twice Data2's rate, so 0.625 Hz is reported as 1.25 Hz.
					SamplingFrequency = (float) (Data2.SamplingFrequency * 2d);
					if (f[2])
					{
						temp = PA37_1.pipeOK;
					}
					break;
			}
			Result = temp;
			return Result;
			
		}
		
		public bool IsOverview()
		{
			bool Result;
			Result = FIsOverview;
			return Result;
		}
		
		public override void Reset()
		{
			OverviewLevel = 0;
			FIsOverview = false;
			Data1Len = (int)0;
			Data2Len = (int)0;
			Buffer1.Reset();
			Buffer2.Reset();
			Data1.Data.Reset();
			Data2.Data.Reset();
			StoreBuffer1.Reset();
			StoreBuffer2.Reset();
		}
		
		/// <summary>
		/// Buffer2 and StoreBuffer2 take Data1 as input, chaining the first reduction into the
		/// second. Reset then starts at level 0 with all helpers empty.
		/// </summary>
		public TSignalBrowseBuffer(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			FSpanLimit = ((int) 32786);
			FIncrement = ((int) 40);
			this.Buffer1 = new TSignalBuffer((System.ComponentModel.Component) null);
			this.Buffer1.BufferSizeLimit = ((int) 2000000);
			this.Buffer2 = new TSignalBuffer((System.ComponentModel.Component) null);
			this.Data1 = new TSignal((System.ComponentModel.Component) null);
			this.Data2 = new TSignal((System.ComponentModel.Component) null);
			this.StoreBuffer1 = new TSignalStoreBuffer((System.ComponentModel.Component) null);
			this.StoreBuffer2 = new TSignalStoreBuffer((System.ComponentModel.Component) null);
			this.StoreBuffer2.Input = Data1;
			this.Buffer2.Input = Data1;
			this.Reset();
		}
		
		/// <summary>
		/// Frees each owned helper once; Disposed_ makes repeated calls do nothing.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				Buffer1.Free();
				Buffer2.Free();
				Data1.Free();
				Data2.Free();
				StoreBuffer1.Free();
				StoreBuffer2.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		[DefaultValue(32786)]
		[Description("Defines the samples count at which an overview is computed, reducing the data count by Increment.")]
		[Browsable(true)]
		[Category("Behavior")]
		public int SpanLimit
		{
			get
			{
				int Result;
				Result = FSpanLimit;
				return Result;
			}
			set
			{
				SetSpanLimit(value);
			}
		}
		
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(40)]
		[Description("Defines the increment at which the overview is sampled.")]
		public int Increment
		{
			get
			{
				int Result;
				Result = FIncrement;
				return Result;
			}
			set
			{
				SetIncrement(value);
			}
		}
		
		public TSignalBrowseBuffer() : this((System.ComponentModel.Component) null)
		{
			this.Site = null;
		}
		
		public TSignalBrowseBuffer(System.ComponentModel.IContainer Container) : this()
		{
			Container.Add(this);
		}
		
		/// <summary>
		/// Runs the SignalAnalysis unit's class constructor before this type is first used.
		/// </summary>
		static TSignalBrowseBuffer()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalAnalysis).TypeHandle);
		}
		
	}
	
}
