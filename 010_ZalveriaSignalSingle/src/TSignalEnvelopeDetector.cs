namespace Zalveria.Signal.Single
{
	using Zalveria.Math.Single;
	using Zalveria.Math.Single.Controls;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	public partial class TSignalEnvelopeDetector : TSignalDecimator
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class bo : TSignalDecimator.bg
		{
			public static bo hh;
			/// <summary>
			/// Points this class reference at TSignalEnvelopeDetector and chains it to the
			/// TSignalDecimator reference gz.
			/// </summary>
			public bo()
			{
				FInstanceTypeHandle = typeof(TSignalEnvelopeDetector).TypeHandle;
				FClassParent = TSignalDecimator.bg.gz;
			}

			/// <summary>
			/// Publishes the shared reference in hh, then runs the TSignalEnvelopeDetector static
			/// constructor so the class is initialized ahead of its first instance.
			/// </summary>
			static bo()
			{
				hh = new TSignalEnvelopeDetector.bo();
                RuntimeHelpers.RunClassConstructor(typeof(TSignalEnvelopeDetector).TypeHandle);
			}

			/// <summary>
			/// Factory overloads for an owned, parameterless or container-hosted
			/// TSignalEnvelopeDetector.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
			    object result;
				result = new TSignalEnvelopeDetector(AOwner);
				return result;
			}

			public virtual object __n44d8890f883820620ec58307()
			{
			    object result;
				result = new TSignalEnvelopeDetector();
				return result;
			}

			public virtual object __n44d8890f883820620ec58307(System.ComponentModel.IContainer Container)
			{
			    object result;
				result = new TSignalEnvelopeDetector(Container);
				return result;
			}
		}
	}
}
