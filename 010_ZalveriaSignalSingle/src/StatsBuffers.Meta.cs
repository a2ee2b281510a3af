/*
 * Builds class descriptors for TStatsBuffer and its two subclasses, TSignalStatsBuffer and
 * TSpectrumStatsBuffer. The descriptors form their own chain: MetaTStatsBuffer links to
 * MetaTSignal, and both subclass descriptors inherit from MetaTStatsBuffer and link to it.
 * MetaTStatsBuffer introduces the parameterless and IContainer factories as virtual, and the
 * subclass descriptors override all three overloads. As a result, the object made depends on which
 * descriptor receives the call, not on the reference type the caller holds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;

namespace Zalveria.Signal.Single
{
	public partial class TStatsBuffer: TSignal
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTStatsBuffer: TSignal.MetaTSignal
		{
			public static new MetaTStatsBuffer Instance;
			
			// Methods
			public MetaTStatsBuffer(){
				this.FInstanceTypeHandle = typeof(TStatsBuffer).TypeHandle;
				// When a subclass descriptor is constructed, this base constructor runs first and
				// sets these fields to TStatsBuffer and MetaTSignal; the subclass constructor then
				// overwrites both.
				this.FClassParent = TSignal.MetaTSignal.Instance;
			}
			
			static MetaTStatsBuffer(){
				Instance = new TStatsBuffer.MetaTStatsBuffer();
				RuntimeHelpers.RunClassConstructor(typeof(TStatsBuffer).TypeHandle);
			}

			/// <summary>
			/// Base factory, which subclasses override with their own versions. This one creates a
			/// plain TStatsBuffer.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(){
				return new TStatsBuffer();
			}
			
			/// <summary>
			/// Passes the container to TStatsBuffer's IContainer constructor; subclass descriptors
			/// override this overload as well.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(IContainer Container){
				return new TStatsBuffer(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TStatsBuffer(AOwner);
			}
		}
	}

	public partial class TSignalStatsBuffer: TStatsBuffer
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSignalStatsBuffer: TStatsBuffer.MetaTStatsBuffer
		{
			public static new MetaTSignalStatsBuffer Instance;
			
			// Methods
			public MetaTSignalStatsBuffer(){
				this.FInstanceTypeHandle = typeof(TSignalStatsBuffer).TypeHandle;
				// Example: following FClassParent from MetaTSignalStatsBuffer.Instance reaches
				// MetaTStatsBuffer.Instance, and one more step reaches MetaTSignal.Instance.
				this.FClassParent = TStatsBuffer.MetaTStatsBuffer.Instance;
			}
			
			static MetaTSignalStatsBuffer(){
				Instance = new TSignalStatsBuffer.MetaTSignalStatsBuffer();
				RuntimeHelpers.RunClassConstructor(typeof(TSignalStatsBuffer).TypeHandle);
			}

			/// <summary>
			/// When called through a MetaTStatsBuffer reference that holds this Instance, this
			/// override returns a TSignalStatsBuffer rather than the base's plain TStatsBuffer.
			/// </summary>
			public override object __n44d8890f883820620ec58307(){
				return new TSignalStatsBuffer();
			}
			
			public override object __n44d8890f883820620ec58307(IContainer Container){
				return new TSignalStatsBuffer(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSignalStatsBuffer(AOwner);
			}
		}
	}
	
	public partial class TSpectrumStatsBuffer: TStatsBuffer
	{
		[CLSCompliantAttribute(false), ComVisibleAttribute(false)]
		public partial class MetaTSpectrumStatsBuffer: TStatsBuffer.MetaTStatsBuffer
		{
			public static new MetaTSpectrumStatsBuffer Instance;
			
			// Methods
			public MetaTSpectrumStatsBuffer(){
				this.FInstanceTypeHandle = typeof(TSpectrumStatsBuffer).TypeHandle;
				this.FClassParent = TStatsBuffer.MetaTStatsBuffer.Instance;
			}
			
			static MetaTSpectrumStatsBuffer(){
				Instance = new TSpectrumStatsBuffer.MetaTSpectrumStatsBuffer();
				RuntimeHelpers.RunClassConstructor(typeof(TSpectrumStatsBuffer).TypeHandle);
			}

			/// <summary>
			/// Dispatches the same way as the signal buffer descriptor: a TSpectrumStatsBuffer
			/// comes back even when the caller holds a MetaTStatsBuffer.
			/// </summary>
			public override object __n44d8890f883820620ec58307(){
				return new TSpectrumStatsBuffer();
			}
			
			public override object __n44d8890f883820620ec58307(IContainer Container){
				return new TSpectrumStatsBuffer(Container);
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TSpectrumStatsBuffer(AOwner);
			}
		}
	}
}
