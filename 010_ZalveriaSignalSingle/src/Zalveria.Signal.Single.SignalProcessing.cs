/*
 * Four pipeline signal components reshape their input data when they are updated. One takes a
 * single channel out of an interleaved multichannel input. One interleaves several inputs into one
 * multichannel output. One pairs two real inputs into one complex signal. One grows a buffer block
 * by block up to a multiple of the input length and then keeps the most recent blocks. Each
 * derives from TSignal, marks itself as using inputs and does its work in InternalUpdate, which
 * sets Length or ChannelCount, fills Data and returns pipeOK; every static constructor first
 * forces the SignalProcessing unit's class constructor to run.
 */
namespace Zalveria.Signal.Single
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Borland.Delphi;
	using Zalveria.Math.Single;
	using Zalveria.Math.Single.Units;
	using Zalveria;

	[TUnitName("Zalveria.Signal.Single.SignalProcessing")]
	[ToolboxBitmap(typeof(TSignalDemux), "TSignalDemux.bmp")]
	public class TSignalDemux : TSignal
	{
		public TSignalDemux(Component AOwner) : base(AOwner)
		{
			this.UsesInputs = true;
		}

		public TSignalDemux() : this((Component)null)
		{
			this.Site = null;
		}

		public TSignalDemux(IContainer Container) : this()
		{
			Container.Add(this);
		}

		[SpecialName()]
		new public TSignal get_Input()
		{
			TSignal Result = null;
			Result = base.Input;
			return Result;
		}

		[SpecialName()]
		new public void set_Input([In()] TSignal Value)
		{
			base.Input = Value;
		}

		new public bool stored_Input()
		{
			bool Result = false;
			Result = base.stored_Input();
			return Result;
		}

		[Description("Specifies the channel number to be demultiplexed from the Input.")]
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(0)]
		public int Channel
		{
			get
			{
				int Result = 0;
				Result = this.FChannel;
				return Result;
			}

			[param: In()]
			set
			{
				this.SetChannel(value);
			}
		}

		internal void SetChannel([In()] int Value)
		{
			this.FChannel = Value;
		}

		/// <summary>
		/// The output is always one channel. DownSample gets the input's channel count as its step
		/// and Channel as its start, so with a 4-channel input and Channel 2 the samples taken
		/// start at index 2 and advance by 4. SetChannel does not check the range of Channel.
		/// </summary>
		protected override TPipeState InternalUpdate()
		{
			TPipeState Result = default(TPipeState);
			this.ChannelCount = 1;
			this.Data.DownSample(this.Input.Data, this.Input.ChannelCount, this.Channel);
			Result = TPipeState.pipeOK;
			return Result;
		}

		static TSignalDemux()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
		}

		/// <summary>
		/// Backing field for Channel; it starts at 0, which matches the DefaultValue attribute.
		/// </summary>
		internal int FChannel;
	} //TSignalDemux

	[TUnitName("Zalveria.Signal.Single.SignalProcessing")]
	[ToolboxBitmap(typeof(TSignalMux), "TSignalMux.bmp")]
	public class TSignalMux : TSignal
	{
		public TSignalMux(Component AOwner) : base(AOwner)
		{
			// MultiChannel is set because the output carries one channel per input.
			this.MultiChannel = true;
			this.UsesInputs = true;
		}

		public TSignalMux() : this((Component)null)
		{
			this.Site = null;
		}

		public TSignalMux(IContainer Container) : this()
		{
			Container.Add(this);
		}

		[SpecialName()]
		new public TSignal get_Input()
		{
			TSignal Result = null;
			Result = base.Input;
			return Result;
		}

		[SpecialName()]
		new public void set_Input([In()] TSignal Value)
		{
			base.Input = Value;
		}

		new public bool stored_Input()
		{
			bool Result = false;
			Result = base.stored_Input();
			return Result;
		}

		[SpecialName()]
		new public TSignalCollection get_Inputs()
		{
			TSignalCollection Result = null;
			Result = base.Inputs;
			return Result;
		}

		[SpecialName()]
		new public void set_Inputs([In()] TSignalCollection Value)
		{
			base.Inputs = Value;
		}

		new public bool stored_Inputs()
		{
			bool Result = false;
			Result = base.stored_Inputs();
			return Result;
		}

		/// <summary>
		/// Source list for MatchInputs; when it is assigned, Inputs is rebuilt from it before every
		/// pull.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(true)]
		[Category("Behavior")]
		[Description("List of input products.")]
		public TAnalysisList InputList
		{
			[SpecialName()]
			get
			{
				TAnalysisList Result = null;
				Result = this.FInputList;
				return Result;
			}

			[SpecialName()]
			[param: In()]
			set
			{
				this.SetInputList(value);
			}
		}

		/// <summary>
		/// Whether InputList is persisted follows the same rule as the inputs, through
		/// InputsStored.
		/// </summary>
		[SpecialName()]
		public bool stored_InputList()
		{
			bool Result = false;
			Result = this.InputsStored();
			return Result;
		}

		internal void SetInputList([In()] TAnalysisList Value)
		{
			this.FInputList = Value;
		}

		protected override TPipeState InternalUpdate()
		{
			int I = 0;
			TVec Signal = null;
			TPipeState Result = default(TPipeState);
			this.Length = this.Inputs[0].Input.Length * this.Inputs.Count;
			this.ChannelCount = this.Inputs.Count;
			{
				I = 0;
				int stop = this.Inputs.Count - 1;
				if (I <= stop)
				{
					do
					{
						Signal = this.Inputs[I].Input.Data;
						// Every input must share this signal's Complex setting, or an exception is
						// thrown.
						if (Signal.Complex != this.Complex)
						{
							throw new Exception("Inputs[i].Input.Complex <> Self.Complex!");
						}
						// Length / ChannelCount equals input 0's length, so an input of 5 samples
						// next to inputs of 4 samples fails here (12 / 3 = 4).
						if (Signal.Length != this.Length / this.ChannelCount)
						{
							throw new Exception("(Inputs[" + Math387.IntToStr(I) + "].Input.Length (" + Math387.IntToStr(this.Inputs[I].Input.Length) + ") * ChannelCount) <> Self.Length (" + Math387.IntToStr(this.Length) + ")!");
						}
						this.Data.Scatter(Signal, null, TIndexType.indIncrement, this.ChannelCount, I);
						I++;
					}
					while (I <= stop);
				}
			}
			Result = TPipeState.pipeOK;
			return Result;
		}

		virtual public void MatchInputs()
		{
			int I = 0;
			if (this.InputList != null)
			{
				this.InputList.MatchInputs();
				{
					I = this.Inputs.Count - 1;
					int stop = this.InputList.Count;
					if (I >= stop)
					{
						do
						{
							this.Inputs.Delete(I);
							I--;
						}
						while (I >= stop);
					}
				}
				{
					I = this.Inputs.Count;
					int stop = this.InputList.Count - 1;
					if (I <= stop)
					{
						do
						{
							this.Inputs.Add();
							I++;
						}
						while (I <= stop);
					}
				}
				{
					I = 0;
					int stop = this.InputList.Count - 1;
					if (I <= stop)
					{
						do
						{
							this.Inputs[I].Input = this.InputList[I] as TSignal;
							I++;
						}
						while (I <= stop);
					}
				}
			}
		}

		/// <summary>
		/// MatchInputs runs before the base pull so that the update sees inputs matching InputList;
		/// the returned state is also kept in PipeState.
		/// </summary>
		override public TPipeState InternalPull()
		{
			TPipeState Result = default(TPipeState);
			this.MatchInputs();
			Result = base.InternalPull();
			this.PipeState = Result;
			return Result;
		}

		/// <summary>
		/// Returns 0 instead of asking the base when there is no Inputs collection.
		/// </summary>
		protected override int GetChannelCount()
		{
			int Result = 0;
			if (this.Inputs != null)
			{
				Result = base.GetChannelCount();
			}
			else
			{
				Result = 0;
			}
			return Result;
		}

		static TSignalMux()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
		}

		internal TAnalysisList FInputList;
	} //TSignalMux

	[TUnitName("Zalveria.Signal.Single.SignalProcessing")]
	[ToolboxBitmap(typeof(TSignalToComplex), "TSignalToComplex.bmp")]
	public class TSignalToComplex : TSignal
	{
		public TSignalToComplex(Component AOwner) : base(AOwner)
		{
			this.MultiChannel = true;
			this.UsesInputs = true;
			// Two input slots are created up front because RealInput and ImagInput index Inputs[0]
			// and Inputs[1] directly.
			this.Inputs.Count = 2;
		}

		public TSignalToComplex() : this((Component)null)
		{
			this.Site = null;
		}

		public TSignalToComplex(IContainer Container) : this()
		{
			Container.Add(this);
		}

		[Category("Data")]
		[Description("Real component of the complex signal.")]
		[Browsable(true)]
		public TSignal RealInput
		{
			get
			{
				TSignal Result = null;
				Result = this.GetRealInput();
				return Result;
			}

			[param: In()]
			set
			{
				this.SetRealInput(value);
			}
		}

		[Category("Data")]
		[Browsable(true)]
		[Description("Imaginary component of the complex signal.")]
		public TSignal ImagInput
		{
			get
			{
				TSignal Result = null;
				Result = this.GetImagInput();
				return Result;
			}

			[param: In()]
			set
			{
				this.SetImagInput(value);
			}
		}

		internal void SetImagInput([In()] TSignal Value)
		{
			this.Inputs[1].Input = Value;
		}

		internal void SetRealInput([In()] TSignal Value)
		{
			this.Inputs[0].Input = Value;
		}

		internal TSignal GetRealInput()
		{
			TSignal Result = null;
			Result = this.Inputs[0].Input;
			return Result;
		}

		internal TSignal GetImagInput()
		{
			TSignal Result = null;
			Result = this.Inputs[1].Input;
			return Result;
		}

		/// <summary>
		/// Both inputs must be assigned, of equal length and real-valued. The result is one channel
		/// of the same length, built by RealToCplx with RealInput as the real part and ImagInput as
		/// the imaginary part.
		/// </summary>
		protected override TPipeState InternalUpdate()
		{
			TPipeState Result = default(TPipeState);
			if (this.RealInput == null)
			{
				Math387.ERaise("TSignalToComplex: RealInput not assigned!");
			}
			if (this.ImagInput == null)
			{
				Math387.ERaise("TSignalToComplex: ImagInput not assigned!");
			}
			if (this.RealInput.Length != this.ImagInput.Length)
			{
				throw new Exception("RealInput.Length <> ImagInput.Length");
			}
			if (this.RealInput.Complex || this.ImagInput.Complex)
			{
				throw new Exception("RealInput.Complex or ImagInput.Complex");
			}
			this.Length = this.RealInput.Length;
			this.ChannelCount = 1;
			this.Data.RealToCplx(this.RealInput.Data, this.ImagInput.Data);
			Result = TPipeState.pipeOK;
			return Result;
		}

		override public TPipeState InternalPull()
		{
			TPipeState Result = default(TPipeState);
			Result = base.InternalPull();
			this.PipeState = Result;
			return Result;
		}

		static TSignalToComplex()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
		}
	} //TSignalToComplex

	[ToolboxBitmap(typeof(TSignalIncBuffer), "TSignalIncBuffer.bmp")]
	[TUnitName("Zalveria.Signal.Single.SignalProcessing")]
	public class TSignalIncBuffer : TSignal
	{
		public TSignalIncBuffer(Component AOwner) : base(AOwner)
		{
			this.UsesInputs = true;
			// Factor starts at 1 and Length at 0, so the first update allocates exactly one block.
			this.Factor = 1;
			this.Length = 0;
		}

		public TSignalIncBuffer() : this((Component)null)
		{
			this.Site = null;
		}

		public TSignalIncBuffer(IContainer Container) : this()
		{
			Container.Add(this);
		}

		[SpecialName()]
		new public TSignal get_Input()
		{
			TSignal Result = null;
			Result = base.Input;
			return Result;
		}

		[SpecialName()]
		new public void set_Input([In()] TSignal Value)
		{
			base.Input = Value;
		}

		new public bool stored_Input()
		{
			bool Result = false;
			Result = base.stored_Input();
			return Result;
		}

		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(1)]
		[Description("Defines the factor by which to increase the data block.")]
		public int Factor
		{
			get
			{
				int Result = 0;
				Result = this.FFactor;
				return Result;
			}

			[param: In()]
			set
			{
				this.SetFactor(value);
			}
		}

		/// <summary>
		/// Values below 1 are raised to 1, so a Factor of 0 or -3 behaves as 1.
		/// </summary>
		internal void SetFactor([In()] int Value)
		{
			this.FFactor = Math387.Max(Value, 1);
		}

		/// <summary>
		/// Grows the output by one input block per update until it reaches Input.Length * Factor,
		/// then keeps that size: Rotate is called with the negated block length and the new block
		/// goes into the last Input.Length samples. With 4 input samples and Factor 3, Length goes
		/// 0, 4, 8, 12 and stays at 12. If Length already exceeds the target, for example after
		/// Factor is lowered, the buffer restarts from empty.
		/// </summary>
		protected override TPipeState InternalUpdate()
		{
			int LNewLength = 0;
			TPipeState Result = default(TPipeState);
			LNewLength = this.Input.Length * this.FFactor;
			if (this.Length > LNewLength)
			{
				this.Length = 0;
			}
			if (this.Length < LNewLength)
			{
				this.Data.Resize(this.Length + this.Input.Length, false);
			}
			else
			{
				this.Data.Rotate(-this.Input.Length);
			}
			// The offset Length - Input.Length addresses the last block, whether the buffer just
			// grew or was rotated.
			this.Data.Copy(this.Input.Data, 0, this.Length - this.Input.Length, this.Input.Length);
			Result = TPipeState.pipeOK;
			return Result;
		}

		/// <summary>
		/// With Length emptied, the next update starts growing again from a single block.
		/// </summary>
		public override void Reset()
		{
			this.Length = 0;
		}

		static TSignalIncBuffer()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Zalveria.Signal.Single.Units.SignalProcessing).TypeHandle);
		}

		internal int FFactor;
	} //TSignalIncBuffer
}
