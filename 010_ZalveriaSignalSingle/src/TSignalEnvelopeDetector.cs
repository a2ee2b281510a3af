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
		public partial class MetaTSignalEnvelopeDetector : TSignalDecimator.MetaTSignalDecimator
		{
			public static new MetaTSignalEnvelopeDetector Instance;
			/// <summary>
			/// Points this class reference at TSignalEnvelopeDetector and chains it to the
			/// TSignalDecimator reference MetaTSignalDecimator.Instance.
			/// </summary>
			public MetaTSignalEnvelopeDetector()
			{
				FInstanceTypeHandle = typeof(TSignalEnvelopeDetector).TypeHandle;
				FClassParent = TSignalDecimator.MetaTSignalDecimator.Instance;
			}

			/// <summary>
			/// Publishes the shared reference in Instance, then runs the TSignalEnvelopeDetector static
			/// constructor so the class is initialized ahead of its first instance.
			/// </summary>
			static MetaTSignalEnvelopeDetector()
			{
				Instance = new TSignalEnvelopeDetector.MetaTSignalEnvelopeDetector();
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
